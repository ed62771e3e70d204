/*
 * Edits a radio's channel list and settings page in one window, loads and saves them as .dat
 * files, and reads or writes them through the port chosen in cmbCom. modelConfig builds the
 * DataTable chdt with 107 rows (99 numbered channels plus eight RPTR rows), binds dgvChannel's
 * columns to it by name, and adds twelve combo boxes to the param page, each tied through
 * model.ParamList to one byte of the page at ParamClass.paramAdr. Read and Write both run
 * handShakeAsync, then one page per chdt row starting at model.Startadr, then the param page, and
 * advance baseBar as they go. Chdt_RowChanged checks each row edit and then calls ReadOnlyCell,
 * which locks cells by row position, frequency and the static admin flag; code that fills chdt
 * detaches that handler first so that its own writes do not run it. ChannelColumnClass.rowcount is
 * shared state that must equal chdt's row count, because the read and write loops and getshowch
 * all use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using talveLin.Class;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.IO.Ports;
using System.Drawing;
using talveLin.Helper;
using System.Text;
using ValueType = talveLin.Class.ValueType;

namespace talveLin
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Holds the channel column list, the param list and the protocol bytes and timeouts that
        /// the read and write methods put into their frames.
        /// </summary>
        private Model model = new Model();
        Msg msg = new Msg();
        /// <summary>
        /// One static port object is shared by Read and Write; each click opens it, runs the whole
        /// exchange, then closes it again.
        /// </summary>
        public static PortCommunication port = new PortCommunication();
        /// <summary>
        /// Static flag read by ReadOnlyCell, NoRepeatReadOnlyCell and check_dgv_readonly. While
        /// false, they lock the fixed cells and paint them PowderBlue; once cmbCom_Click sets it to
        /// true, those cells stay editable and white.
        /// </summary>
        public static bool admin = false;
        /// <summary>
        /// Path of the current file, shown in the window title. It starts as a default name in the
        /// working directory and changes only after a file is opened or saved successfully.
        /// </summary>
        public static string path = Environment.CurrentDirectory;
        string modelstring = "RA86";
        int focusRow = 0;
        /// <summary>
        /// Set by dgvChannel_CellEnter to "rxfreq", "txfreq" or "". Chdt_RowChanged reads it to
        /// decide whether the change it sees came from an rx edit.
        /// </summary>
        string focusCol = "";
        /// <summary>
        /// Table bound to dgvChannel. modelConfig creates it, and ShowDat replaces it with the
        /// table loaded from a file, so hold no reference to an older instance.
        /// </summary>
        private DataTable chdt;
        /// <summary>
        /// InitializeComponent must run first because it creates the buttons. The tooltips go on a
        /// new ToolTip instance, separate from the designer's toolTip1, and show after 10 ms.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            ToolTip tip = new ToolTip()
            {
                AutomaticDelay = 5000,
                InitialDelay = 10,
                ReshowDelay = 500,
                ShowAlways = true
            };
            tip.SetToolTip(btnNew, "New");
            tip.SetToolTip(btnOpen, "Open");
            tip.SetToolTip(btnRead, "Read");
            tip.SetToolTip(btnWrite, "Write");
            tip.SetToolTip(btnSave, "Save As");
            tip.SetToolTip(btnSetting, "Setting");
            tip.SetToolTip(btnPrint, "Print");
        }

        /// <summary>
        /// modelConfig builds the table, the grid and the param page before RefreshCom fills the
        /// port list, so the form is complete before any port is chosen.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            modelConfig();
            RefreshCom();
        }

        /// <summary>
        /// Builds the whole editing surface in a fixed order: value limits, the chdt columns and
        /// default rows, the ctc lookup dictionaries, the param page controls, and finally the grid
        /// columns bound to chdt and the initial cell locks.
        /// </summary>
        private void modelConfig()
        {
            path = Environment.CurrentDirectory + "\\" + modelstring + ".dat";
            this.Text = modelstring + "        " + path;
            // These limits are read by Chdt_RowChanged, which clamps typed rx values into them,
            // and by readChannelAsync, which rejects frequencies outside them.
            ChannelColumnClass.maxfreq = 470;
            ChannelColumnClass.minfreq = 400;
            #region model parameter
            dgvChannel.Columns.Clear();
            
            // One DataColumn per ChannelColumnList entry, in list order. These names ("ch",
            // "rxfreq", "txfreq", "txctc" and so on) are the keys used throughout the form and by
            // the grid's DataPropertyName binding.
            chdt = new DataTable();
            foreach (ChannelColumnClass cla in model.ChannelColumnList)
            {
                chdt.Columns.Add(cla.Name);
            }
            // The handler is attached before the rows are filled, so it runs on each Rows.Add and
            // assignment below. dgvChannel is not bound to chdt yet, so its guard skips the row
            // logic, and ReadOnlyCell finds fewer than 30 grid rows and does nothing.
            chdt.RowChanged += Chdt_RowChanged;
            // The code is the table index as a string, so index 0 maps "0" to ctcstring[0] and
            // back again. Dictionary.Add throws on a repeated key, so every ctcstring entry must
            // be distinct.
            ChannelColumnClass.ctcsCodeToText = new Dictionary<string, string>();
            ChannelColumnClass.ctcsTextToCode = new Dictionary<string, string>();
            for (int i = 0; i < TempTable.ctcstring.Length; i++)
            {
                ChannelColumnClass.ctcsCodeToText.Add(i.ToString(), TempTable.ctcstring[i]);
                ChannelColumnClass.ctcsTextToCode.Add(TempTable.ctcstring[i], i.ToString());
            }
            // 107 rows: 99 numbered channels plus the eight RPTR rows placed between channels 15
            // and 22.
            ChannelColumnClass.rowcount = 107;
            for (int i = 0; i < ChannelColumnClass.rowcount; i++)
            {
                chdt.Rows.Add();
                // Rows 0 to 14 are labelled "1" to "15".
                if (i < 15)
                {
                    chdt.Rows[i]["ch"] = (i + 1).ToString();
                }
                else if (i < 30)
                {
                    // Rows 15 to 29 alternate labels. Odd rows get an RPTR label and even rows a
                    // plain number: 15 gives "RPTR 15", 16 gives "16", 17 gives "RPTR 16", and so
                    // on up to 29, which gives "RPTR 22".
                    switch (i)
                    {
                        case 15:
                            chdt.Rows[i]["ch"] = "RPTR 15";
                            break;
                        case 16:
                            chdt.Rows[i]["ch"] = "16";
                            break;
                        case 17:
                            chdt.Rows[i]["ch"] = "RPTR 16";
                            break;
                        case 18:
                            chdt.Rows[i]["ch"] = "17";
                            break;
                        case 19:
                            chdt.Rows[i]["ch"] = "RPTR 17";
                            break;
                        case 20:
                            chdt.Rows[i]["ch"] = "18";
                            break;
                        case 21:
                            chdt.Rows[i]["ch"] = "RPTR 18";
                            break;
                        case 22:
                            chdt.Rows[i]["ch"] = "19";
                            break;
                        case 23:
                            chdt.Rows[i]["ch"] = "RPTR 19";
                            break;
                        case 24:
                            chdt.Rows[i]["ch"] = "20";
                            break;
                        case 25:
                            chdt.Rows[i]["ch"] = "RPTR 20";
                            break;
                        case 26:
                            chdt.Rows[i]["ch"] = "21";
                            break;
                        case 27:
                            chdt.Rows[i]["ch"] = "RPTR 21";
                            break;
                        case 28:
                            chdt.Rows[i]["ch"] = "22";
                            break;
                        case 29:
                            chdt.Rows[i]["ch"] = "RPTR 22";
                            break;
                    }
                }
                else
                {
                    // Rows 30 and later are shifted back by the eight RPTR rows: row 30 gives "23"
                    // and row 106 gives "99".
                    chdt.Rows[i]["ch"] = (i - 30 + 23).ToString();
                }
                // Only the first 30 rows get default values. Later rows keep just their label and
                // an empty rxfreq, so check_dgv_readonly leaves only rxfreq editable in them.
                if (i < 30)
                {
                    if (i <= 13)
                    {
                        // Rows 7 to 13 get an rxfreq but no txfreq, and are marked Narrow.
                        if (i >= 7 && i <= 13)
                        {
                            chdt.Rows[i]["txfreq"] = "";
                            chdt.Rows[i]["band"] = "Narrow";
                        }
                        else
                        {
                            // "#0.00000" always gives five decimals, so 410 becomes "410.00000"
                            // and 462.5625 becomes "462.56250". Every frequency string in the
                            // table uses this form.
                            chdt.Rows[i]["txfreq"] = TempTable.freqtb[i].ToString("#0.00000");
                        }
                        chdt.Rows[i]["rxfreq"] = TempTable.freqtb[i].ToString("#0.00000");
                    }
                    else if (i <= 29)
                    {
                        // Integer division pairs each plain row with the RPTR row after it: rows
                        // 14 and 15 both use freqtb[14], rows 16 and 17 use freqtb[15], and rows
                        // 28 and 29 use freqtb[21].
                        chdt.Rows[i]["rxfreq"] = TempTable.freqtb[(i - 14) / 2 + 14].ToString("#0.00000");
                        chdt.Rows[i]["txfreq"] = TempTable.freqtb[(i - 14) / 2 + 14].ToString("#0.00000");
                    }
                    else
                    {
                        chdt.Rows[i]["rxfreq"] = TempTable.freqtb[i - 8].ToString("#0.00000");
                        chdt.Rows[i]["txfreq"] = TempTable.freqtb[i - 8].ToString("#0.00000");
                    }
                    // A blank txctc goes with the blank txfreq of rows 7 to 13. The other rows get
                    // ctcdefault at the same index.
                    if (i >= 7 && i <= 13)
                    {
                        chdt.Rows[i]["txctc"] = "";
                    }
                    else
                    {
                        chdt.Rows[i]["txctc"] = TempTable.ctcdefault[i];
                    }
                    chdt.Rows[i]["rxctc"] = TempTable.ctcdefault[i];
                    // Power is Low for rows 0 to 13 and High for rows 14 to 29.
                    chdt.Rows[i]["txpower"] = "Low";
                    if (i >= 14)
                    {
                        chdt.Rows[i]["txpower"] = "High";
                    }
                    if (i >= 7 && i <= 13)
                    {
                        chdt.Rows[i]["band"] = "Narrow";
                    }
                    else
                    {
                        chdt.Rows[i]["band"] = "Wide";
                    }
                }
                // This runs after the defaults, so on each odd row from 15 to 29 (the RPTR rows)
                // it replaces txfreq with the paired freqtb value plus 5. Row 17, for example,
                // keeps rxfreq freqtb[15] and gets txfreq freqtb[15] + 5.
                switch (i)
                {
                    case 15:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[14] + 5).ToString("#0.00000");
                        break;
                    case 17:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[15] + 5).ToString("#0.00000");
                        break;
                    case 19:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[16] + 5).ToString("#0.00000");
                        break;
                    case 21:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[17] + 5).ToString("#0.00000");
                        break;
                    case 23:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[18] + 5).ToString("#0.00000");
                        break;
                    case 25:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[19] + 5).ToString("#0.00000");
                        break;
                    case 27:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[20] + 5).ToString("#0.00000");
                        break;
                    case 29:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[21] + 5).ToString("#0.00000");
                        break;
                }
            }

            #endregion

            #region param
            // The param page address is sent high byte first, as in the channel frames: 14 and 0
            // give 14 × 256 = 3584. readParamAsync and writeParamAsync each move this page in a
            // single frame.
            ParamClass.paramAdr = new byte[2];
            ParamClass.paramAdr[0] = 14; ParamClass.paramAdr[1] = 0;
            // Each param below adds a Label named Name + "lb" and a ComboBox named Name. The read,
            // write, save and load code finds controls by exact name against ParamList, so only
            // the combo boxes match.
            tbgParam.Controls.Clear();
            model.ParamList = new List<ParamClass>();
            ParamClass param = new ParamClass();
            // ByteAdr is the offset in the page data after the four header bytes. BitAdr 0 with
            // ByteLength 1 means the whole byte holds the combo's SelectedIndex, so a VOX choice
            // of "5" (index 5) is stored as byte value 5.
            param.Type = ValueType.items;
            param.ShowText = "VOX";
            param.Name = "voxlevel";
            param.Point = new Point(10, 10);
            param.ByteAdr = 0;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "Off";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "Off", "1", "2", "3", "4", "5", "6", "7", "8", "9" });

            ComboBox cmb = new ComboBox();
            Label lb = new Label();
            // The label is added to the page before its Size is read, so its AutoSize width is
            // measured in the font it inherits from the page. X = 106 − width then right-aligns it
            // against the combo at X 106.
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 - lb.Size.Width, param.Point.Y + 15);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            // DropDownList accepts only listed items. Setting Text to DefaultText selects the
            // matching item, so "Off" here selects index 0.
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96, param.Point.Y + 10);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);

            // Each following param in this column sits 32 pixels lower than the one before. Key
            // Tone is byte 1, with Off at index 0 and On at index 1, and defaults to On.
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "Key Tone";
            param.Name = "keytone";
            param.Point = new Point(10, 10);
            param.ByteAdr = 1;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "On";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "Off", "On" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 - lb.Size.Width, param.Point.Y + 15 + 32);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96, param.Point.Y + 10 + 32);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);

            // Roger Beep is byte 2, third row of the left column, and defaults to Off (index 0).
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "Roger Beep";
            param.Name = "rogerbeep";
            param.Point = new Point(10, 10);
            param.ByteAdr = 2;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "Off";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "Off", "On" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 - lb.Size.Width, param.Point.Y + 15 + 64);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96, param.Point.Y + 10 + 64);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);

            // The stored value is the index, not the number shown. Call Tone's default "1" is
            // index 0, so byte 3 defaults to 0.
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "Call Tone";
            param.Name = "calltone";
            param.Point = new Point(10, 10);
            param.ByteAdr = 3;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "1";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "1", "2", "3", "4", "5" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 - lb.Size.Width, param.Point.Y + 15 + 96);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96, param.Point.Y + 10 + 96);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);

            // Byte 4 holds an index from 0 to 2 for the items "1" to "3"; the default "3" is index
            // 2.
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "Briness";
            param.Name = "brightness";
            param.Point = new Point(10, 10);
            param.ByteAdr = 4;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "3";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "1", "2", "3" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 - lb.Size.Width, param.Point.Y + 15 + 128);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96, param.Point.Y + 10 + 128);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);

            // Backlight items start at "0", so here the index equals the digit shown. The default
            // "1" writes 1 to byte 5.
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "Backlight";
            param.Name = "backlightcolor";
            param.Point = new Point(10, 10);
            param.ByteAdr = 5;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "1";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "0", "1", "2", "3", "4" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 - lb.Size.Width, param.Point.Y + 15 + 160);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96, param.Point.Y + 10 + 160);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);

            // SQUELCH starts the right column: every X is shifted by 200, so the combo sits at X
            // 306, and Y restarts at the top. It is byte 6, and its default "5" is index 5.
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "SQUELCH";
            param.Name = "sq";
            param.Point = new Point(10, 10);
            param.ByteAdr = 6;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "5";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "Off", "1", "2", "3", "4", "5", "6", "7", "8", "9" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 + 200 - lb.Size.Width, param.Point.Y + 15);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96 + 200, param.Point.Y + 10);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);

            #region 
            // Repeat is byte 8. cmbCom_Click reads its SelectedIndex to choose between layouts: 1
            // ("On") gives the 107-row table with RPTR rows, 0 ("Off") gives the 99-row table.
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "Repeat";
            param.Name = "repeat";
            param.Point = new Point(10, 10);
            param.ByteAdr = 8;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "On";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "Off", "On" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 + 200 - lb.Size.Width, param.Point.Y + 15 + 64);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96 + 200, param.Point.Y + 10 + 64);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);
            // Sleep Time is byte 9; its default "10s" is index 2.
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "Sleep Time";
            param.Name = "sleeptime";
            param.Point = new Point(10, 10);
            param.ByteAdr = 9;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "10s";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "Off", "5s", "10s", "20s", "30s", "60s" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 + 200 - lb.Size.Width, param.Point.Y + 15 + 96);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96 + 200, param.Point.Y + 10 + 96);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);

            // Byte 10 holds 0 for Base, 1 for Mic and 2 for Dual, which is the default.
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "SPeaker SW";
            param.Name = "spsw";
            param.Point = new Point(10, 10);
            param.ByteAdr = 10;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "Dual";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "Base", "Mic", "Dual" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 + 200 - lb.Size.Width, param.Point.Y + 15 + 128);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96 + 200, param.Point.Y + 10 + 128);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);

            // Mic Gain is byte 11; its default "3" is index 2.
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "Mic Gain";
            param.Name = "micgain";
            param.Point = new Point(10, 10);
            param.ByteAdr = 11;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "3";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "1", "2", "3" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 + 200 - lb.Size.Width, param.Point.Y + 15 + 160);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96 + 200, param.Point.Y + 10 + 160);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);

            // TOT is byte 12 and is added to ParamList last, so it is the twelfth value in a saved
            // file, yet it is drawn in the second row of the right column. It has thirteen items,
            // and "180s" is index 12.
            param = new ParamClass();
            param.Type = ValueType.items;
            param.ShowText = "TOT";
            param.Name = "tot";
            param.Point = new Point(10, 10);
            param.ByteAdr = 12;
            param.BitAdr = 0;
            param.ByteLength = 1;
            param.BitLength = 0;
            param.DefaultText = "180s";
            param.Items = new List<string>();
            param.Items.AddRange(new[] { "Off", "15s", "30s", "45s", "60s", "75s", "90s", "105s", "120s", "135s", "150s", "165s", "180s" });

            cmb = new ComboBox();
            lb = new Label();
            lb.Name = param.Name + "lb";
            lb.Text = param.ShowText + ":";
            lb.AutoSize = true;
            tbgParam.Controls.Add(lb);
            lb.Location = new Point(param.Point.X + 96 + 200 - lb.Size.Width, param.Point.Y + 15 + 32);
            foreach (string obj in param.Items)
            {
                cmb.Items.Add(obj);
            }
            cmb.Name = param.Name;
            cmb.Size = new Size(60, cmb.Size.Height);
            cmb.Location = new Point(param.Point.X + 96 + 200, param.Point.Y + 10 + 32);
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Text = param.DefaultText;
            tbgParam.Controls.Add(cmb);
            model.ParamList.Add(param);
            #endregion
            #endregion

            #region dgvChannel
            // The ch column is added first and bound to the "ch" field. Its width is set to 32
            // here and then to 60 below. It is read-only because its labels come from the row
            // layout, not from the user.
            DataGridViewTextBoxColumn ch = new DataGridViewTextBoxColumn()//ch插入
            {
                Name = "ch",
                HeaderText = "Ch.",
                Width = 32,
                DataPropertyName = "ch"
            };
            dgvChannel.Columns.Add(ch);
            dgvChannel.Columns["ch"].Width = 60;
            dgvChannel.Columns["ch"].ReadOnly = true;
            // The loop starts at 1 because entry 0 is covered by the ch column above. Columns are
            // added in list order, so grid column i matches list entry i; the Width line below and
            // dgvChannel_CellEnter both rely on that.
            for (int i = 1; i < model.ChannelColumnList.Count; i++)
            {
                switch (model.ChannelColumnList[i].ColumnType)
                {
                    case ColumnType.text:
                    case ColumnType.num:
                        // rxfreq is a free text box, so any value can be typed and then checked by
                        // Chdt_RowChanged. Every other text or num column becomes a drop-down of
                        // the norepeatfreqtb values, formatted to five decimals.
                        if (model.ChannelColumnList[i].Name == "rxfreq")
                        {
                            DataGridViewTextBoxColumn channel = new DataGridViewTextBoxColumn()
                            {
                                Name = model.ChannelColumnList[i].Name,
                                HeaderText = model.ChannelColumnList[i].ShowText,
                                Width = model.ChannelColumnList[i].WideSize,
                                DataPropertyName = model.ChannelColumnList[i].Name
                            };
                            dgvChannel.Columns.Add(channel);
                        }
                        else
                        {
                            DataGridViewComboBoxColumn channel = new DataGridViewComboBoxColumn()
                            {
                                Name = model.ChannelColumnList[i].Name,
                                HeaderText = model.ChannelColumnList[i].ShowText,
                                Width = model.ChannelColumnList[i].WideSize,
                                DataPropertyName = model.ChannelColumnList[i].Name,
                                Resizable = DataGridViewTriState.True,
                                SortMode = DataGridViewColumnSortMode.Automatic,
                            };
                            foreach (double freq in TempTable.norepeatfreqtb)
                            {
                                channel.Items.Add(freq.ToString("#0.00000"));
                            }
                            channel.FlatStyle = FlatStyle.Popup;
                            dgvChannel.Columns.Add(channel);
                        }
                        break;
                    // The items of a ctc column are the dictionary's text values. The table stores
                    // the text, and writeChannelAsync turns it back into a code through
                    // ctcsTextToCode.
                    case ColumnType.ctc:
                        {
                            DataGridViewComboBoxColumn channel = new DataGridViewComboBoxColumn()
                            {
                                Name = model.ChannelColumnList[i].Name,
                                HeaderText = model.ChannelColumnList[i].ShowText,
                                Width = model.ChannelColumnList[i].WideSize,
                                Resizable = DataGridViewTriState.True,
                                SortMode = DataGridViewColumnSortMode.Automatic,
                            };
                            foreach (KeyValuePair<string, string> str in ChannelColumnClass.ctcsCodeToText)
                            {
                                channel.Items.Add(str.Value);
                            }
                            channel.DataPropertyName = model.ChannelColumnList[i].Name;
                            channel.FlatStyle = FlatStyle.Popup;
                            dgvChannel.Columns.Add(channel);
                        }
                        break;
                    // The order of Items matters: readChannelAsync and writeChannelAsync use an
                    // item's position as the bit value stored on the device.
                    case ColumnType.items:
                        DataGridViewComboBoxColumn channel1 = new DataGridViewComboBoxColumn()
                        {
                            Name = model.ChannelColumnList[i].Name,
                            HeaderText = model.ChannelColumnList[i].ShowText,
                            Width = model.ChannelColumnList[i].WideSize,
                            Resizable = DataGridViewTriState.True,
                            SortMode = DataGridViewColumnSortMode.Automatic,
                        };
                        foreach (string str in model.ChannelColumnList[i].Items)
                        {
                            channel1.Items.Add(str);
                        }
                        channel1.DataPropertyName = model.ChannelColumnList[i].Name;
                        channel1.FlatStyle = FlatStyle.Popup;
                        dgvChannel.Columns.Add(channel1);
                        break;
                    // Check columns hold strings in chdt. readChannelAsync stores "true" or
                    // "false", and writeChannelAsync sets the bit only for "true".
                    case ColumnType.check:
                        DataGridViewCheckBoxColumn checkbox = new DataGridViewCheckBoxColumn()
                        {
                            Name = model.ChannelColumnList[i].Name,
                            HeaderText = model.ChannelColumnList[i].ShowText,
                            Width = model.ChannelColumnList[i].WideSize,
                            Resizable = DataGridViewTriState.True,
                            SortMode = DataGridViewColumnSortMode.Automatic,
                        };
                        checkbox.DataPropertyName = model.ChannelColumnList[i].Name;
                        checkbox.FlatStyle = FlatStyle.Popup;
                        dgvChannel.Columns.Add(checkbox);
                        break;
                }
                dgvChannel.Columns[i].Width = model.ChannelColumnList[i].WideSize;
            }
            // From this point the guard in Chdt_RowChanged passes, because the grid's DataSource
            // is chdt.
            dgvChannel.DataSource = chdt;
            // Sorting is turned off for every column, which overrides the Automatic mode set
            // above. Grid row i therefore stays chdt row i, and the fixed row ranges in
            // ReadOnlyCell and getshowch depend on that.
            foreach (DataGridViewColumn cl in dgvChannel.Columns)
            {
                cl.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            ReadOnlyCell();
            #endregion
        }

        /// <summary>
        /// Only digits and backspace (key code 8) get through; any other key is swallowed through
        /// Handled. When the box already holds four characters, the first is dropped before the key
        /// is applied, so "1234" becomes "234"; backspace triggers this too. Four digits match the
        /// four bytes that writeParamAsync splits a text box value into.
        /// </summary>
        private void Tbx_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox tbx = (TextBox)sender;
                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
                {
                    if (tbx.Text.Length >= 4)
                    {
                        tbx.Text = tbx.Text.Substring(1, 3);
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Sets the editable state and colour of every cell that depends on position or frequency.
        /// Rows 0 to 29 follow the fixed layout rules, and rows 30 and later are handed to
        /// check_dgv_readonly. A grid with fewer than 30 rows is left untouched.
        /// </summary>
        private void ReadOnlyCell()
        {
            if (dgvChannel.Rows.Count >= 30)
            {
                for (int i = 0; i < 30; i++)
                {
                    // Both branches of each assignment are written, so calling this again after
                    // admin changes moves the cells between read-only PowderBlue and editable
                    // white.
                    dgvChannel.Rows[i].Cells["rxfreq"].ReadOnly = !MainForm.admin;
                    dgvChannel.Rows[i].Cells["rxfreq"].Style.BackColor = MainForm.admin ? Color.White :  Color.PowderBlue;
                    dgvChannel.Rows[i].Cells["txfreq"].ReadOnly = !MainForm.admin;
                    dgvChannel.Rows[i].Cells["txfreq"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                    // txpower is locked only in rows 0 to 6; rows 7 to 29 keep their power
                    // editable.
                    if (i < 7)
                    {
                        dgvChannel.Rows[i].Cells["txpower"].ReadOnly = !MainForm.admin;
                        dgvChannel.Rows[i].Cells["txpower"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                    }
                    // In rows 7 to 13, band and txctc are locked as well, which goes with their
                    // blank txfreq.
                    if (i >= 7 && i <= 13)
                    {
                        dgvChannel.Rows[i].Cells["band"].ReadOnly = !MainForm.admin;
                        dgvChannel.Rows[i].Cells["band"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                        dgvChannel.Rows[i].Cells["txctc"].ReadOnly = !MainForm.admin;
                        dgvChannel.Rows[i].Cells["txctc"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                    }
                }
                // Each later row is judged by its current rxfreq and txfreq values, so these locks
                // change as frequencies are edited.
                for (int i = 30; i < dgvChannel.Rows.Count; i++)
                {
                    check_dgv_readonly(dgvChannel.Rows[i]);
                }
            }
        }

        /// <summary>
        /// Applies the same fixed rules as ReadOnlyCell to rows 0 to 22 of the 99-row layout and
        /// leaves rows 23 to 29 as they are. There is no row-count guard; its one caller runs it
        /// right after 99 rows have been built.
        /// </summary>
        private void NoRepeatReadOnlyCell()
        {
            for (int i = 0; i < 23; i++)
            {
                dgvChannel.Rows[i].Cells["rxfreq"].ReadOnly = !MainForm.admin;
                dgvChannel.Rows[i].Cells["rxfreq"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                dgvChannel.Rows[i].Cells["txfreq"].ReadOnly = !MainForm.admin;
                dgvChannel.Rows[i].Cells["txfreq"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                if (i < 7)
                {
                    dgvChannel.Rows[i].Cells["txpower"].ReadOnly = !MainForm.admin;
                    dgvChannel.Rows[i].Cells["txpower"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                }
                if (i >= 7 && i <= 13)
                {
                    dgvChannel.Rows[i].Cells["band"].ReadOnly = !MainForm.admin;
                    dgvChannel.Rows[i].Cells["band"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                    dgvChannel.Rows[i].Cells["txctc"].ReadOnly = !MainForm.admin;
                    dgvChannel.Rows[i].Cells["txctc"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                }
            }
            for (int i = 30; i < dgvChannel.Rows.Count; i++)
            {
                check_dgv_readonly(dgvChannel.Rows[i]);
            }
        }

        /// <summary>
        /// Restores the default 107-row channel table in place. The param page is left as it is,
        /// and path returns to the default file name.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            // Mono's grid keeps the edit cell of a cleared table, so the edit ends first.
            dgvChannel.EndEdit();
            // Detached so that the hundreds of cell assignments below do not each run
            // Chdt_RowChanged and ReadOnlyCell; it is attached again at the end.
            chdt.RowChanged -= Chdt_RowChanged;
            // Reset because opening a 99-row file or the admin switch may have changed rowcount.
            ChannelColumnClass.rowcount = 107;
            chdt.Rows.Clear();
            for (int i = 0; i < ChannelColumnClass.rowcount; i++)
            {
                chdt.Rows.Add();
                if (i < 15)
                {
                    chdt.Rows[i]["ch"] = (i + 1).ToString();
                }
                else if (i < 30)
                {
                    switch (i)
                    {
                        case 15:
                            chdt.Rows[i]["ch"] = "RPTR 15";
                            break;
                        case 16:
                            chdt.Rows[i]["ch"] = "16";
                            break;
                        case 17:
                            chdt.Rows[i]["ch"] = "RPTR 16";
                            break;
                        case 18:
                            chdt.Rows[i]["ch"] = "17";
                            break;
                        case 19:
                            chdt.Rows[i]["ch"] = "RPTR 17";
                            break;
                        case 20:
                            chdt.Rows[i]["ch"] = "18";
                            break;
                        case 21:
                            chdt.Rows[i]["ch"] = "RPTR 18";
                            break;
                        case 22:
                            chdt.Rows[i]["ch"] = "19";
                            break;
                        case 23:
                            chdt.Rows[i]["ch"] = "RPTR 19";
                            break;
                        case 24:
                            chdt.Rows[i]["ch"] = "20";
                            break;
                        case 25:
                            chdt.Rows[i]["ch"] = "RPTR 20";
                            break;
                        case 26:
                            chdt.Rows[i]["ch"] = "21";
                            break;
                        case 27:
                            chdt.Rows[i]["ch"] = "RPTR 21";
                            break;
                        case 28:
                            chdt.Rows[i]["ch"] = "22";
                            break;
                        case 29:
                            chdt.Rows[i]["ch"] = "RPTR 22";
                            break;
                    }
                }
                else
                {
                    chdt.Rows[i]["ch"] = (i - 30 + 23).ToString();
                }
                if (i < 30)
                {
                    if (i <= 13)
                    {
                        if (i >= 7 && i <= 13)
                        {
                            chdt.Rows[i]["txfreq"] = "";
                            chdt.Rows[i]["band"] = "Narrow";
                        }
                        else
                        {
                            chdt.Rows[i]["txfreq"] = TempTable.freqtb[i].ToString("#0.00000");
                        }
                        chdt.Rows[i]["rxfreq"] = TempTable.freqtb[i].ToString("#0.00000");
                    }
                    else if (i <= 29)
                    {
                        chdt.Rows[i]["rxfreq"] = TempTable.freqtb[(i - 14) / 2 + 14].ToString("#0.00000");
                        chdt.Rows[i]["txfreq"] = TempTable.freqtb[(i - 14) / 2 + 14].ToString("#0.00000");
                    }
                    else
                    {
                        chdt.Rows[i]["rxfreq"] = TempTable.freqtb[i - 8].ToString("#0.00000");
                        chdt.Rows[i]["txfreq"] = TempTable.freqtb[i - 8].ToString("#0.00000");
                    }
                    if (i >= 7 && i <= 13)
                    {
                        chdt.Rows[i]["txctc"] = "";
                    }
                    else
                    {
                        chdt.Rows[i]["txctc"] = TempTable.ctcdefault[i];
                    }
                    chdt.Rows[i]["rxctc"] = TempTable.ctcdefault[i];
                    chdt.Rows[i]["txpower"] = "Low";
                    if (i >= 14)
                    {
                        chdt.Rows[i]["txpower"] = "High";
                    }
                    if (i >= 7 && i <= 13)
                    {
                        chdt.Rows[i]["band"] = "Narrow";
                    }
                    else
                    {
                        chdt.Rows[i]["band"] = "Wide";
                    }
                }
                switch (i)
                {
                    case 15:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[14] + 5).ToString("#0.00000");
                        break;
                    case 17:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[15] + 5).ToString("#0.00000");
                        break;
                    case 19:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[16] + 5).ToString("#0.00000");
                        break;
                    case 21:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[17] + 5).ToString("#0.00000");
                        break;
                    case 23:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[18] + 5).ToString("#0.00000");
                        break;
                    case 25:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[19] + 5).ToString("#0.00000");
                        break;
                    case 27:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[20] + 5).ToString("#0.00000");
                        break;
                    case 29:
                        chdt.Rows[i]["txfreq"] = (TempTable.freqtb[21] + 5).ToString("#0.00000");
                        break;
                }
            }
            // After the refill, rows 30 and later are empty, so check_dgv_readonly takes its
            // empty-rxfreq branch and does not attach the handler. The single += below is
            // therefore the only subscription.
            ReadOnlyCell();
            chdt.RowChanged += Chdt_RowChanged;
            // No file backs the new table, so the title shows the default name in the working
            // directory.
            path = Environment.CurrentDirectory + "\\" + modelstring + ".dat";
            this.Text = modelstring + "        " + path;
        }

        /// <summary>
        /// OpenData may replace chdt with the loaded table. ReadOnlyCell then applies the locks to
        /// the new rows. If the dialog is cancelled, the title and table stay as they were.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenData();
            this.Text = modelstring + "        " + path;
            ReadOnlyCell();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveData();
            this.Text = modelstring + "        " + path;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintData();
        }

        /// <summary>
        /// Checks the port name, opens the port, runs readAsync and reports the outcome. readAsync
        /// turns every protocol failure into false, so the catch below mostly handles errors from
        /// openPort.
        /// </summary>
        private async void btnRead_Click(object sender, EventArgs e)
        {
            // An empty or whitespace name triggers one RefreshCom, which selects the first port
            // found. If there is still no name, the user is asked to check the port and nothing
            // else happens.
            if (String.IsNullOrEmpty(port.ComName) || port.ComName.Trim().Equals(""))
            {
                this.RefreshCom();
                if (String.IsNullOrEmpty(port.ComName) || port.ComName.Trim().Equals(""))
                {
                    MessageBox.Show(this, msg.CheckCom);
                    return;
                }
            }
            try
            {
                port.openPort(model);
                btnRead.Enabled = false;
                btnWrite.Enabled = false;
                // Thread.Sleep blocks the UI thread for 500 ms between opening the port and the
                // first handshake frame.
                Thread.Sleep(500);
                bool success = await this.readAsync();
                port.closePort();
                if (success)
                    MessageBox.Show(msg.Readcomplete);
                else
                    MessageBox.Show(msg.Connecttimeout);
                // The bar is reset and the buttons are enabled again only on this path, after the
                // message box has been closed.
                baseBar.Value = 0;
                btnRead.Enabled = true;
                btnWrite.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(msg.ComOpenFail + ex.Message);
                port.closePort();
            }
        }

        /// <summary>
        /// Mirrors btnRead_Click, but runs writeAsync. Here the 500 ms sleep comes before the
        /// buttons are disabled, and the failure message leaves out the exception text.
        /// </summary>
        private async void btnWrite_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(port.ComName) || port.ComName.Trim().Equals(""))
            {
                this.RefreshCom();
                if (String.IsNullOrEmpty(port.ComName) || port.ComName.Trim().Equals(""))
                {
                    MessageBox.Show(msg.CheckCom);
                    return;
                }
            }
            try
            {
                port.openPort(model);
                Thread.Sleep(500);
                btnRead.Enabled = false;
                btnWrite.Enabled = false;
                bool success = await this.writeAsync();
                port.closePort();
                if (success)
                    MessageBox.Show(msg.Writecomplete);
                else
                    MessageBox.Show(msg.Connecttimeout);
                baseBar.Value = 0;
                btnRead.Enabled = true;
                btnWrite.Enabled = true;
            }
            catch (Exception)
            {
                MessageBox.Show(this, msg.ComOpenFail);
                port.closePort();
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the port list only when the names from GetCom differ from the current items in
        /// count or in order. With [COM3, COM5] listed and COM5 chosen, an identical scan keeps
        /// COM5; a scan that returns [COM3] rebuilds the list and selects COM3.
        /// </summary>
        private void RefreshCom()
        {
            bool change = false;
            string[] ports = PortCommunication.GetCom();
            if (ports.Length != cmbCom.DropDownItems.Count)
            {
                change = true;
            }
            else
            {
                for (int i = 0; i < ports.Length; i++)
                {
                    if (cmbCom.DropDownItems[i].Text != ports[i])
                    {
                        change = true;
                        break;
                    }
                }
            }
            if (change)
            {
                cmbCom.DropDownItems.Clear();
                for (int i = 0; i < ports.Length; i++)
                {
                    cmbCom.DropDownItems.Add(ports[i]);
                }
                // After a rebuild, the first port is chosen and passed to port.ComName. An empty
                // scan gives "", which makes Read and Write show the check-port message.
                cmbCom.Text = ports.Length > 0 ? ports[0] : "";
                port.ComName = cmbCom.Text;
            }
        }

        /// <summary>
        /// Rescanning whenever the pointer enters keeps the list current before the drop-down is
        /// opened.
        /// </summary>
        private void cmbCom_MouseEnter(object sender, EventArgs e)
        {
            RefreshCom();
        }

        /// <summary>
        /// The clicked name becomes port.ComName, which the next openPort uses.
        /// </summary>
        private void cmbCom_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            cmbCom.Text = e.ClickedItem.Text;
            port.ComName = cmbCom.Text;
        }

        /// <summary>
        /// Only a Ctrl+click opens the password dialog. After OK, admin becomes true and chdt is
        /// rebuilt to the layout chosen by the Repeat combo, so unsaved channel edits are lost.
        /// </summary>
        private void cmbCom_Click(object sender, EventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                password passwordForm = new password();
                passwordForm.StartPosition = FormStartPosition.CenterParent;
                if (passwordForm.ShowDialog() == DialogResult.OK)
                {
                    // Mono's grid keeps the edit cell of a cleared table, so the edit ends first.
                    dgvChannel.EndEdit();
                    // From here on, ReadOnlyCell, NoRepeatReadOnlyCell and check_dgv_readonly
                    // leave the fixed cells editable and stop clearing txfreq and txctc.
                    admin = true;
                    foreach (Control c in tbgParam.Controls)
                    {
                        if (c.Name == "repeat")
                        {
                            chdt.RowChanged -= Chdt_RowChanged;
                            ComboBox cmb = (ComboBox)c;
                            // Index 1 is "On" in Repeat's items and selects the 107-row layout,
                            // which is built exactly as in modelConfig and btnNew_Click.
                            if (cmb.SelectedIndex == 1)
                            {
                                ChannelColumnClass.rowcount = 107;
                                chdt.Rows.Clear();
                                for (int i = 0; i < ChannelColumnClass.rowcount; i++)
                                {
                                    chdt.Rows.Add();
                                    if (i < 15)
                                    {
                                        chdt.Rows[i]["ch"] = (i + 1).ToString();
                                    }
                                    else if (i < 30)
                                    {
                                        switch (i)
                                        {
                                            case 15:
                                                chdt.Rows[i]["ch"] = "RPTR 15";
                                                break;
                                            case 16:
                                                chdt.Rows[i]["ch"] = "16";
                                                break;
                                            case 17:
                                                chdt.Rows[i]["ch"] = "RPTR 16";
                                                break;
                                            case 18:
                                                chdt.Rows[i]["ch"] = "17";
                                                break;
                                            case 19:
                                                chdt.Rows[i]["ch"] = "RPTR 17";
                                                break;
                                            case 20:
                                                chdt.Rows[i]["ch"] = "18";
                                                break;
                                            case 21:
                                                chdt.Rows[i]["ch"] = "RPTR 18";
                                                break;
                                            case 22:
                                                chdt.Rows[i]["ch"] = "19";
                                                break;
                                            case 23:
                                                chdt.Rows[i]["ch"] = "RPTR 19";
                                                break;
                                            case 24:
                                                chdt.Rows[i]["ch"] = "20";
                                                break;
                                            case 25:
                                                chdt.Rows[i]["ch"] = "RPTR 20";
                                                break;
                                            case 26:
                                                chdt.Rows[i]["ch"] = "21";
                                                break;
                                            case 27:
                                                chdt.Rows[i]["ch"] = "RPTR 21";
                                                break;
                                            case 28:
                                                chdt.Rows[i]["ch"] = "22";
                                                break;
                                            case 29:
                                                chdt.Rows[i]["ch"] = "RPTR 22";
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        chdt.Rows[i]["ch"] = (i - 30 + 23).ToString();
                                    }
                                    if (i < 30)
                                    {
                                        if (i <= 13)
                                        {
                                            if (i >= 7 && i <= 13)
                                            {
                                                chdt.Rows[i]["txfreq"] = "";
                                                chdt.Rows[i]["band"] = "Narrow";
                                            }
                                            else
                                            {
                                                chdt.Rows[i]["txfreq"] = TempTable.freqtb[i].ToString("#0.00000");
                                            }
                                            chdt.Rows[i]["rxfreq"] = TempTable.freqtb[i].ToString("#0.00000");
                                        }
                                        else if (i <= 29)
                                        {
                                            chdt.Rows[i]["rxfreq"] = TempTable.freqtb[(i - 14) / 2 + 14].ToString("#0.00000");
                                            chdt.Rows[i]["txfreq"] = TempTable.freqtb[(i - 14) / 2 + 14].ToString("#0.00000");
                                        }
                                        else
                                        {
                                            chdt.Rows[i]["rxfreq"] = TempTable.freqtb[i - 8].ToString("#0.00000");
                                            chdt.Rows[i]["txfreq"] = TempTable.freqtb[i - 8].ToString("#0.00000");
                                        }
                                        if (i >= 7 && i <= 13)
                                        {
                                            chdt.Rows[i]["txctc"] = "";
                                        }
                                        else
                                        {
                                            chdt.Rows[i]["txctc"] = TempTable.ctcdefault[i];
                                        }
                                        chdt.Rows[i]["rxctc"] = TempTable.ctcdefault[i];
                                        chdt.Rows[i]["txpower"] = "Low";
                                        if (i >= 14)
                                        {
                                            chdt.Rows[i]["txpower"] = "High";
                                        }
                                        if (i >= 7 && i <= 13)
                                        {
                                            chdt.Rows[i]["band"] = "Narrow";
                                        }
                                        else
                                        {
                                            chdt.Rows[i]["band"] = "Wide";
                                        }
                                    }
                                    switch (i)
                                    {
                                        case 15:
                                            chdt.Rows[i]["txfreq"] = (TempTable.freqtb[14] + 5).ToString("#0.00000");
                                            break;
                                        case 17:
                                            chdt.Rows[i]["txfreq"] = (TempTable.freqtb[15] + 5).ToString("#0.00000");
                                            break;
                                        case 19:
                                            chdt.Rows[i]["txfreq"] = (TempTable.freqtb[16] + 5).ToString("#0.00000");
                                            break;
                                        case 21:
                                            chdt.Rows[i]["txfreq"] = (TempTable.freqtb[17] + 5).ToString("#0.00000");
                                            break;
                                        case 23:
                                            chdt.Rows[i]["txfreq"] = (TempTable.freqtb[18] + 5).ToString("#0.00000");
                                            break;
                                        case 25:
                                            chdt.Rows[i]["txfreq"] = (TempTable.freqtb[19] + 5).ToString("#0.00000");
                                            break;
                                        case 27:
                                            chdt.Rows[i]["txfreq"] = (TempTable.freqtb[20] + 5).ToString("#0.00000");
                                            break;
                                        case 29:
                                            chdt.Rows[i]["txfreq"] = (TempTable.freqtb[21] + 5).ToString("#0.00000");
                                            break;
                                    }
                                }
                                // Because admin is now true, this leaves rows 0 to 29 white and
                                // editable.
                                ReadOnlyCell();
                            }
                            else
                            {
                                // rowcount drives the read and write loops, so it must change
                                // together with the row count.
                                ChannelColumnClass.rowcount = 99;
                                chdt.Rows.Clear();
                                for (int i = 0; i < ChannelColumnClass.rowcount; i++)
                                {
                                    chdt.Rows.Add();
                                    // In the 99-row layout every row is labelled with its plain
                                    // number, from 1 to 99. getshowch gives the same labels when
                                    // rowcount is 99.
                                    chdt.Rows[i]["ch"] = (i + 1).ToString();
                                    // Only rows 0 to 22 get defaults, taken from norepeatfreqtb.
                                    // Rows 7 to 13 get rxfreq only and Narrow, power is Low up to
                                    // row 13 and High from row 14 to 22, and rows 23 to 98 stay
                                    // empty.
                                    if (i < 23)
                                    {
                                        if (i >= 7 && i <= 13)
                                        {
                                            chdt.Rows[i]["txfreq"] = "";
                                            chdt.Rows[i]["txctc"] = "";
                                        }
                                        else
                                        {
                                            chdt.Rows[i]["txfreq"] = TempTable.norepeatfreqtb[i].ToString("#0.00000");
                                            chdt.Rows[i]["txctc"] = TempTable.ctcdefault[i];
                                        }
                                        chdt.Rows[i]["rxfreq"] = TempTable.norepeatfreqtb[i].ToString("#0.00000");
                                        chdt.Rows[i]["rxctc"] = TempTable.ctcdefault[i];
                                        chdt.Rows[i]["txpower"] = "Low";
                                        if (i >= 14)
                                        {
                                            chdt.Rows[i]["txpower"] = "High";
                                        }
                                        chdt.Rows[i]["band"] = "Wide";
                                        if (i >= 7 && i <= 13)
                                        {
                                            chdt.Rows[i]["txfreq"] = "";
                                            chdt.Rows[i]["band"] = "Narrow";
                                        }
                                    }
                                }
                                // Uses the 99-row variant, which covers rows 0 to 22 and rows from
                                // 30 on.
                                NoRepeatReadOnlyCell();
                            }
                            // Rows from 30 on are empty in both layouts, so check_dgv_readonly did
                            // not attach the handler, and this single += is the only subscription.
                            chdt.RowChanged += Chdt_RowChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the editable state of one row from its frequencies. It unlocks the dependent cells
        /// first, then narrows them by which listed set rxfreq and txfreq fall into; for non-admin
        /// users it may also overwrite txfreq, txctc, band or txpower.
        /// </summary>
        private void check_dgv_readonly(DataGridViewRow dvrow)
        {
            // A DBNull cell value is not null, but its ToString() is empty, so both tests are
            // needed to treat unset and blank cells as empty.
            if (dvrow != null && dvrow.Cells["rxfreq"].Value != null && dvrow.Cells["rxfreq"].Value.ToString() != "")
            {
                // Detached because the Value assignments below write into the bound row and would
                // otherwise run Chdt_RowChanged, which calls ReadOnlyCell and so this method
                // again.
                chdt.RowChanged -= Chdt_RowChanged;
                // Every dependent cell starts editable and white; the checks below lock only what
                // their case needs.
                dvrow.Cells["rxctc"].ReadOnly = false;
                dvrow.Cells["rxctc"].Style.BackColor = Color.White;
                dvrow.Cells["txfreq"].ReadOnly = false;
                dvrow.Cells["txfreq"].Style.BackColor = Color.White;
                dvrow.Cells["txctc"].ReadOnly = false;
                dvrow.Cells["txctc"].Style.BackColor = Color.White;
                dvrow.Cells["txpower"].ReadOnly = false;
                dvrow.Cells["txpower"].Style.BackColor = Color.White;
                dvrow.Cells["band"].ReadOnly = false;
                dvrow.Cells["band"].Style.BackColor = Color.White;

                if (dvrow != null && dvrow.Cells["txfreq"].Value != null && dvrow.Cells["txfreq"].Value.ToString() != "")
                {
                    // A txfreq in this seven-value set forces power Low and locks it for non-admin
                    // users. Admin users keep the cell editable and keep its value.
                    if (Convert.ToDouble(dvrow.Cells["txfreq"].Value) == 462.5625 ||
                         Convert.ToDouble(dvrow.Cells["txfreq"].Value) == 462.5875 ||
                         Convert.ToDouble(dvrow.Cells["txfreq"].Value) == 462.6125 ||
                         Convert.ToDouble(dvrow.Cells["txfreq"].Value) == 462.6375 ||
                         Convert.ToDouble(dvrow.Cells["txfreq"].Value) == 462.6625 ||
                         Convert.ToDouble(dvrow.Cells["txfreq"].Value) == 462.6875 ||
                         Convert.ToDouble(dvrow.Cells["txfreq"].Value) == 462.7125)
                    {
                        if (!MainForm.admin) dvrow.Cells["txpower"].Value = "Low"; 
                        dvrow.Cells["txpower"].ReadOnly = !MainForm.admin;
                        dvrow.Cells["txpower"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                    }
                }
                // An rxfreq in this seven-value set keeps rxfreq, txfreq, txctc and band editable.
                if (Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.5625 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.5875 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.6125 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.6375 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.6625 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.6875 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.7125)
                {
                    dvrow.Cells["rxfreq"].ReadOnly = false;
                    dvrow.Cells["rxfreq"].Style.BackColor = Color.White;
                    dvrow.Cells["txfreq"].ReadOnly = false;
                    dvrow.Cells["txfreq"].Style.BackColor = Color.White;
                    dvrow.Cells["txctc"].ReadOnly = false;
                    dvrow.Cells["txctc"].Style.BackColor = Color.White;
                    dvrow.Cells["band"].ReadOnly = false;
                    dvrow.Cells["band"].Style.BackColor = Color.White;
                }
                else if (Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 467.5625 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 467.5875 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 467.6125 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 467.6375 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 467.6625 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 467.6875 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 467.7125)
                {
                    // An rxfreq in this second set of seven values makes the row rx-only for
                    // non-admin users: txfreq and txctc are cleared, band is forced to Narrow, and
                    // all three are locked and coloured. Admin users keep their values and white
                    // cells.
                    if (!MainForm.admin) dvrow.Cells["txfreq"].Value = null; 
                    dvrow.Cells["txfreq"].ReadOnly = !MainForm.admin;
                    dvrow.Cells["txfreq"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                    if (!MainForm.admin) dvrow.Cells["txctc"].Value = null;
                    dvrow.Cells["txctc"].ReadOnly = !MainForm.admin;
                    dvrow.Cells["txctc"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                    if (!MainForm.admin) dvrow.Cells["band"].Value = "Narrow";
                    // band is locked only for non-admin users; for admin users it keeps the
                    // unlocked state set at the top.
                    if (!MainForm.admin) dvrow.Cells["band"].ReadOnly = true;
                    dvrow.Cells["band"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                }
                else if (Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.550 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.575 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.600 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.625 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.650 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.675 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.700 ||
                         Convert.ToDouble(dvrow.Cells["rxfreq"].Value) == 462.725)
                {
                    // The eight values from 462.550 to 462.725, in steps of 0.025, leave all four
                    // cells editable.
                    dvrow.Cells["rxfreq"].ReadOnly = false;
                    dvrow.Cells["rxfreq"].Style.BackColor = Color.White;
                    dvrow.Cells["txfreq"].ReadOnly = false;
                    dvrow.Cells["txfreq"].Style.BackColor = Color.White;
                    dvrow.Cells["txctc"].ReadOnly = false;
                    dvrow.Cells["txctc"].Style.BackColor = Color.White;
                    dvrow.Cells["band"].ReadOnly = false;
                    dvrow.Cells["band"].Style.BackColor = Color.White;
                }
                else
                {
                    // Any other rxfreq makes the row rx-only for non-admin users: txfreq and txctc
                    // are cleared and locked. txpower and band stay editable.
                    if (!MainForm.admin) dvrow.Cells["txfreq"].Value = null;
                    dvrow.Cells["txfreq"].ReadOnly = !MainForm.admin;
                    dvrow.Cells["txfreq"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                    if (!MainForm.admin) dvrow.Cells["txctc"].Value = null;
                    dvrow.Cells["txctc"].ReadOnly = !MainForm.admin;
                    dvrow.Cells["txctc"].Style.BackColor = MainForm.admin ? Color.White : Color.PowderBlue;
                }
                // Because of the -= above, this leaves exactly one subscription, even when the
                // caller had detached the handler. A caller that detaches around ReadOnlyCell
                // therefore finds it attached again on return.
                chdt.RowChanged += Chdt_RowChanged;
            }
            else
            {
                // With no rxfreq, only rxfreq accepts input. The other cells are locked but stay
                // white, so empty rows never show the PowderBlue colour.
                dvrow.Cells["rxfreq"].ReadOnly = false;
                dvrow.Cells["rxfreq"].Style.BackColor = Color.White;
                dvrow.Cells["rxctc"].ReadOnly = true;
                dvrow.Cells["rxctc"].Style.BackColor = Color.White;
                dvrow.Cells["txfreq"].ReadOnly = true;
                dvrow.Cells["txfreq"].Style.BackColor = Color.White;
                dvrow.Cells["txctc"].ReadOnly = true;
                dvrow.Cells["txctc"].Style.BackColor = Color.White;
                dvrow.Cells["txpower"].ReadOnly = true;
                dvrow.Cells["txpower"].Style.BackColor = Color.White;
                dvrow.Cells["band"].ReadOnly = true;
                dvrow.Cells["band"].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Checks and completes a row after an edit. What happens depends on which column was last
        /// entered (focusCol).
        /// </summary>
        private void Chdt_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // While chdt is not bound (during the refill in modelConfig), the row logic is skipped
            // and only ReadOnlyCell runs.
            if (dgvChannel.DataSource == chdt)
            {
                // Detached because each e.Row assignment below raises RowChanged again and would
                // re-enter this method.
                chdt.RowChanged -= Chdt_RowChanged;
                if (focusCol == "rxfreq")
                {
                    // Empty or "Delete" in rx clears every column from index 1 on, keeping only
                    // ch, so the channel is left empty.
                    if (e.Row["rxfreq"].ToString() == "" || e.Row["rxfreq"].ToString() == "Delete")
                    {
                        for (int i = 1; i < chdt.Columns.Count; i++)
                        {
                            e.Row[i] = null;
                        }
                    }
                    else
                    {
                        try
                        {
                            // The typed value is parsed and then clamped. "480" shows the
                            // out-of-range message and becomes 400, stored as "400.00000"; "399.9"
                            // is clamped the same way.
                            double freq = Convert.ToDouble(e.Row["rxfreq"].ToString());
                            if (freq > (double)ChannelColumnClass.maxfreq || freq < (double)ChannelColumnClass.minfreq)
                            {
                                MessageBox.Show("Freq Out Range!");
                                freq = (double)ChannelColumnClass.minfreq;
                            }
                            // An empty txfreq marks a new channel. txfreq and txctc are copied
                            // only when the rx value is found in norepeatfreqtb; the rx-side
                            // defaults Off, Low and Narrow are set either way.
                            if (e.Row["txfreq"].ToString() == "")
                            {
                                foreach (double freq1 in TempTable.norepeatfreqtb)
                                {
                                    if (freq1 == freq)
                                    {
                                        e.Row["txfreq"] = freq.ToString("#0.00000");
                                        e.Row["txctc"] = "Off";
                                        break;
                                    }
                                }
                                e.Row["rxctc"] = "Off";
                                e.Row["txpower"] = "Low";
                                e.Row["band"] = "Narrow";
                            }
                            // The stored rxfreq is rewritten in the five-decimal form, so
                            // "462.5625" becomes "462.56250", matching the values written by the
                            // other code.
                            e.Row["rxfreq"] = freq.ToString("#0.00000");
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Freq Error!");
                            e.Row["rxfreq"] = "";
                        }
                    }
                }
                else
                {
                    // Edits made with the focus on txfreq or any other column take this branch:
                    // clearing txfreq clears txctc as well.
                    if (e.Row["txfreq"].ToString() == "") e.Row["txctc"] = "";
                }
                chdt.RowChanged += Chdt_RowChanged;
            }
            // Runs whether or not the guard passed, after the handler has been attached again, so
            // the locks follow every change.
            ReadOnlyCell();
        }

        /// <summary>
        /// Records the column being entered, for Chdt_RowChanged to use. Entering an editable
        /// rxfreq or txfreq cell stores that name, and entering any other column stores "".
        /// </summary>
        private void dgvChannel_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // With fewer than three columns the grid is still being built, and the lookups below
            // would not match.
            if (dgvChannel.Columns.Count < 3) return;
            DataGridViewCell currCell = dgvChannel.Rows[e.RowIndex].Cells[e.ColumnIndex];
            Rectangle displayRect = dgvChannel.GetCellDisplayRectangle(currCell.ColumnIndex, currCell.RowIndex, true);
            // The column name comes from the model list by grid index, so this depends on the grid
            // columns being added in list order.
            if (model.ChannelColumnList[e.ColumnIndex].Name == "rxfreq")
            {
                // A read-only rx or tx cell leaves focusRow and focusCol at their previous values.
                if (!currCell.ReadOnly)
                {
                    focusRow = e.RowIndex;
                    focusCol = model.ChannelColumnList[e.ColumnIndex].Name;
                }
            }
            else if (model.ChannelColumnList[e.ColumnIndex].Name == "txfreq")
            {
                if (!currCell.ReadOnly)
                {
                    focusRow = e.RowIndex;
                    focusCol = model.ChannelColumnList[e.ColumnIndex].Name;
                }
            }
            else
            {
                // Clearing focusCol makes a later RowChanged take the non-rx branch.
                focusRow = e.RowIndex;
                focusCol = "";
            }
        }

        private void dgvChannel_Scroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Runs three send-and-wait steps in order and moves the bar to 2, 4 and then 6. Any step
        /// that returns false, or any exception including cancellation, gives false.
        /// </summary>
        private async Task<bool> handShakeAsync()
        {
            try
            {
                CancellationTokenSource cts = new CancellationTokenSource();
                // A single CancellationTokenSource is reused. Each CancelAfter restarts its
                // countdown, so every step gets the full model.Timeouttime instead of sharing one
                // budget.
                cts.CancelAfter(model.Timeouttime);
                if (await port.sendReceiveByte(model.Firstconn, model.Firstconnre, cts.Token))
                {
                    baseBar.Value = 2;
                    cts.CancelAfter(model.Timeouttime);

                    if (await port.sendReceiveByte(model.Secondconn, model.Secondconnre, cts.Token))
                    {
                        baseBar.Value = 4;
                        cts.CancelAfter(model.Timeouttime);
                        if (await port.sendReceiveByte(model.Thirdconn, model.Thirdconn, cts.Token))
                        {
                            baseBar.Value = 6;
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gives the label for a row index. With rowcount 99 every row is ch + 1, so 40 gives "41".
        /// With 107 rows, rows 0 to 14 give 1 to 15, rows 15 to 29 follow the RPTR pairing, and
        /// later rows give ch − 7, so 30 gives "23" and 106 gives "99".
        /// </summary>
        private string getshowch(int ch)
        {
            if (ch < 15 || ChannelColumnClass.rowcount == 99)
            {
                return (ch + 1).ToString();
            }
            else if (ch < 30)
            {
                switch (ch)
                {
                    case 15:
                        return "RPTR 15";
                    case 16:
                        return "16";
                    case 17:
                        return "RPTR 16";
                    case 18:
                        return "17";
                    case 19:
                        return "RPTR 17";
                    case 20:
                        return "18";
                    case 21:
                        return "RPTR 18";
                    case 22:
                        return "19";
                    case 23:
                        return "RPTR 19";
                    case 24:
                        return "20";
                    case 25:
                        return "RPTR 20";
                    case 26:
                        return "21";
                    case 27:
                        return "RPTR 21";
                    case 28:
                        return "22";
                    case 29:
                        return "RPTR 22";
                }
            }
            else
            {
                return (ch - 30 + 23).ToString();
            }
            return "";
        }

        /// <summary>
        /// Reads one page per chdt row from the device and decodes each column by type into the
        /// table, with Chdt_RowChanged detached throughout. It returns false on a missing reply or
        /// any exception; rows read before the failure keep their new values.
        /// </summary>
        private async Task<bool> readChannelAsync()
        {
            try
            {
                byte[] frame = new byte[4];
                // One reply buffer per row. rowcount must not exceed the row count of chdt, or
                // chdt.Rows[row] throws and the read fails.
                byte[][] receive_data = new byte[ChannelColumnClass.rowcount][];
                // Request frame: Readhead, address high byte, address low byte, Pagesize. The
                // reply is expected to hold Pagesize + 4 bytes, with the page data after four
                // header bytes.
                frame[0] = model.Readhead; frame[3] = model.Pagesize;
                int index = model.Startadr;
                this.chdt.RowChanged -= Chdt_RowChanged;
                for (int row = 0; row < ChannelColumnClass.rowcount; row++)//row循环
                {
                    // The address is split high byte first, so index 300 sends 1 and 44.
                    // Convert.ToByte throws when index / 256 exceeds 255, that is from 65536 on,
                    // which ends the read through the catch.
                    frame[1] = Convert.ToByte(index / 256); frame[2] = Convert.ToByte(index % 256);

                    CancellationTokenSource cts = new CancellationTokenSource();
                    cts.CancelAfter(model.Timeouttime);
                    // Channel pages move the bar from 6 to 96. With rowcount 107, row 53 gives 90 /
                    // 107 × 53 + 6 ≈ 50.6, which rounds to 51. The handshake uses 2–6, the
                    // parameter page 98 and completion 100.
                    baseBar.Value = Convert.ToInt32((96d - 6) / ChannelColumnClass.rowcount * row + 6);
                    receive_data[row] = await port.ReceiveMsg(frame, model.Pagesize + 4, cts.Token);

                    if (receive_data[row] == null) return false;
                    index += model.Pagesize;

                    // The label is rewritten from getshowch, so it follows the layout that
                    // rowcount currently selects.
                    chdt.Rows[row]["ch"] = getshowch(row);

                    bool error = false;
                    for (int i = 1; i < model.ChannelColumnList.Count; i++)
                    {
                        switch (model.ChannelColumnList[i].ColumnType)
                        {
                            case ColumnType.text:
                                // Text fields take up to 8 bytes, stop at the first zero, and turn
                                // each byte into a char.
                                List<char> chars = new List<char>();
                                for (int o = 0; o < 8; o++)
                                {
                                    if (receive_data[row][model.ChannelColumnList[i].ByteAddr + 4 + o] == 0)
                                    {
                                        break;
                                    }
                                    chars.Add(Convert.ToChar(receive_data[row][model.ChannelColumnList[i].ByteAddr + 4 + o]));
                                }
                                StringBuilder sb = new StringBuilder();
                                sb.Append(chars.ToArray());
                                chdt.Rows[row][model.ChannelColumnList[i].Name] = sb.ToString();
                                break;
                            case ColumnType.num:
                                // The bytes are read big-endian. With ByteLength 4, bytes 18 70 1A
                                // 80 give 410000000, divided by 1,000,000 that is 410, stored as
                                // "410.00000". Four 0xFF bytes add up to −1 in int arithmetic and
                                // give −0.000001.
                                decimal freq = 0;
                                for (int o = 0; o < model.ChannelColumnList[i].ByteLength; o++)
                                {
                                    freq += receive_data[row][model.ChannelColumnList[i].ByteAddr + 4 + o] << 8 * (model.ChannelColumnList[i].ByteLength - o - 1);
                                }
                                freq /= 1000000;
                                // If the first column after ch is out of range, the whole row is
                                // cleared and both loops stop for that row. An empty slot that
                                // writeChannelAsync stored as all 0xFF reads back as −0.000001 and
                                // lands here.
                                if (i == 1)
                                {
                                    if (freq > ChannelColumnClass.maxfreq || freq < ChannelColumnClass.minfreq)
                                    {
                                        error = true;
                                        for (int i1 = 1; i1 < model.ChannelColumnList.Count; i1++)
                                        {
                                            chdt.Rows[row][i1] = null;
                                        }
                                        break;
                                    }
                                }
                                // Any other num column out of range, such as a txfreq stored as
                                // 0xFF bytes, becomes "" while the rest of the row is kept.
                                if (freq <= ChannelColumnClass.maxfreq && freq >= ChannelColumnClass.minfreq)
                                    chdt.Rows[row][model.ChannelColumnList[i].Name] = freq.ToString("#0.00000");
                                else
                                {
                                    chdt.Rows[row][model.ChannelColumnList[i].Name] = "";
                                }
                                break;
                            case ColumnType.check:
                                // A check field is one bit at BitAddr of its byte.
                                bool checkbool = (Convert.ToInt32(receive_data[row][model.ChannelColumnList[i].ByteAddr + 4]) & (1 << model.ChannelColumnList[i].BitAddr)) != 0;
                                chdt.Rows[row][model.ChannelColumnList[i].Name] = checkbool ? "true" : "false";
                                break;
                            case ColumnType.ctc:
                                // A ctc code is little-endian: low byte at +4, high byte at +5, so
                                // 2C 01 gives 300.
                                int ctcc = Convert.ToInt32(receive_data[row][model.ChannelColumnList[i].ByteAddr + 5]) * 256 + Convert.ToInt32(receive_data[row][model.ChannelColumnList[i].ByteAddr + 4]);
                                try
                                {
                                    // This reads the txfreq value decoded earlier in the same
                                    // loop, so the txfreq entry must come before this one in
                                    // ChannelColumnList.
                                    if (i == 4 && chdt.Rows[row]["txfreq"].ToString() == "")//txctc
                                    {
                                        chdt.Rows[row][model.ChannelColumnList[i].Name] = null;
                                    }
                                    else
                                        chdt.Rows[row][model.ChannelColumnList[i].Name] = ChannelColumnClass.ctcsCodeToText[ctcc.ToString()];
                                }
                                catch (Exception)
                                {
                                    // A code missing from ctcsCodeToText throws
                                    // KeyNotFoundException; the cell then gets the first value the
                                    // dictionary enumerates.
                                    chdt.Rows[row][model.ChannelColumnList[i].Name] = ChannelColumnClass.ctcsCodeToText.First().Value;
                                }
                                break;
                            case ColumnType.items:
                                // The field is shifted down by BitAddr and masked to BitLength
                                // bits. An index past the end of Items throws and ends the whole
                                // read as false.
                                int itemsindex = (receive_data[row][model.ChannelColumnList[i].ByteAddr + 4] >> model.ChannelColumnList[i].BitAddr) & ConvertHelp.bitmask(model.ChannelColumnList[i].BitLength);
                                chdt.Rows[row][model.ChannelColumnList[i].Name] = model.ChannelColumnList[i].Items[itemsindex];
                                break;
                        }
                        if (error)
                        {
                            break;
                        }
                    }
                }
                // Locks are applied once all rows have been read, while the handler is still
                // detached.
                ReadOnlyCell();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Attached again however the read ends. ReadOnlyCell may have attached it already
                // through check_dgv_readonly, so it is removed first to keep a single copy.
                this.chdt.RowChanged -= Chdt_RowChanged;
                this.chdt.RowChanged += Chdt_RowChanged;
            }
        }

        /// <summary>
        /// Builds one Pagesize + 4 frame per chdt row from the table values and sends it. Each page
        /// must be acknowledged with model.Response before the address moves on. A missing
        /// acknowledgement or any exception stops the write with false.
        /// </summary>
        private async Task<bool> writeChannelAsync()
        {
            try
            {
                byte[] frame = new byte[model.Pagesize + 4];
                int index = model.Startadr;

                for (int row = 0; row < ChannelColumnClass.rowcount; row++)
                {
                    // Cleared for each row because items and check fields are ORed into their
                    // bytes and would otherwise keep bits from the previous row.
                    for (int j = 0; j < model.Pagesize + 4; j++)
                    {
                        frame[j] = 0;
                    }
                    // Same header as the read request, but starting with Writehead. The whole
                    // frame, header and data together, is sent.
                    frame[0] = model.Writehead; frame[3] = model.Pagesize;
                    frame[1] = Convert.ToByte(index / 256);
                    frame[2] = Convert.ToByte(index % 256);
                    for (int i = 1; i < model.ChannelColumnList.Count; i++)
                    {
                        switch (model.ChannelColumnList[i].ColumnType)
                        {
                            case ColumnType.text:
                                // Each case finds the DataColumn whose name matches the list
                                // entry; without a match its bytes stay zero.
                                foreach (DataColumn dc in chdt.Columns)
                                {
                                    if (dc.ColumnName == model.ChannelColumnList[i].Name)
                                    {
                                        if (chdt.Rows[row][dc.ColumnName] != null && chdt.Rows[row][dc.ColumnName].ToString().Trim() != "")
                                        {
                                            string s = chdt.Rows[row][dc.ColumnName].ToString();
                                            // At most 8 characters are used. A to Z and 0 to 9 are
                                            // copied, any other character becomes 0x30, and
                                            // positions past the end become 0. "Ab-1" gives 0x41,
                                            // 0x30, 0x30, 0x31 followed by four zeros.
                                            int l = s.ToUpper().Length;
                                            char[] ca = s.ToArray();
                                            if (l > 8) l = 8;
                                            for (int i7 = 0; i7 < 8; i7++)
                                            {
                                                if (i7 >= l || (ca[i7] >= 'A' && ca[i7] <= 'Z') || (ca[i7] >= '0' && ca[i7] <= '9'))
                                                {
                                                    if (i7 < l)
                                                        frame[4 + model.ChannelColumnList[i].ByteAddr + i7] = Convert.ToByte(ca[i7]);
                                                    else
                                                        frame[4 + model.ChannelColumnList[i].ByteAddr + i7] = 0;
                                                }
                                                else
                                                {
                                                    frame[4 + model.ChannelColumnList[i].ByteAddr + i7] = 0x30;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // An empty text field becomes 8 zero bytes, which
                                            // readChannelAsync reads back as an empty string.
                                            frame[4 + model.ChannelColumnList[i].ByteAddr] = 0x00;
                                            frame[4 + model.ChannelColumnList[i].ByteAddr + 1] = 0x00;
                                            frame[4 + model.ChannelColumnList[i].ByteAddr + 2] = 0x00;
                                            frame[4 + model.ChannelColumnList[i].ByteAddr + 3] = 0x00;
                                            frame[4 + model.ChannelColumnList[i].ByteAddr + 4] = 0x00;
                                            frame[4 + model.ChannelColumnList[i].ByteAddr + 5] = 0x00;
                                            frame[4 + model.ChannelColumnList[i].ByteAddr + 6] = 0x00;
                                            frame[4 + model.ChannelColumnList[i].ByteAddr + 7] = 0x00;
                                        }
                                        break;
                                    }
                                }
                                break;
                            case ColumnType.num:
                                decimal freqnum = 0;
                                foreach (DataColumn dc in chdt.Columns)
                                {
                                    if (dc.ColumnName == model.ChannelColumnList[i].Name)
                                    {
                                        if (chdt.Rows[row][dc.ColumnName] == null || chdt.Rows[row][dc.ColumnName].ToString().Trim() == "")
                                        {
                                            freqnum = 0;
                                        }
                                        else
                                            freqnum = Convert.ToDecimal(chdt.Rows[row][dc.ColumnName]);
                                        break;
                                    }
                                }
                                // The value is scaled by 1,000,000 and truncated. "410.00000"
                                // gives 410000000, sent as 18 70 1A 80 when ByteLength is 4.
                                freqnum *= 1000000;
                                int freqint = (int)freqnum;
                                byte freqbyte = 0;
                                for (int i2 = 0; i2 < model.ChannelColumnList[i].ByteLength; i2++)
                                {
                                    // An empty or zero frequency fills every byte with 0xFF, which
                                    // readChannelAsync decodes as −1 and treats as out of range.
                                    if (freqint == 0)
                                    {
                                        freqbyte = 0xff;
                                    }
                                    else
                                        freqbyte = (byte)(freqint >> ((model.ChannelColumnList[i].ByteLength - 1 - i2) * 8));
                                    frame[4 + model.ChannelColumnList[i].ByteAddr + i2] = freqbyte;
                                }
                                break;
                            case ColumnType.ctc:
                                byte[] ctcnum = new byte[2];
                                string ctcstring = "";
                                foreach (DataColumn dc in chdt.Columns)
                                {
                                    if (dc.ColumnName == model.ChannelColumnList[i].Name)
                                    {
                                        if (chdt.Rows[row][dc.ColumnName] != null && chdt.Rows[row][dc.ColumnName].ToString().Trim() != "")
                                        {
                                            // The text goes back to its code through
                                            // ctcsTextToCode and is sent low byte first, so code
                                            // 300 gives 2C 01. Text missing from the dictionary
                                            // throws and fails the whole write. An empty cell
                                            // gives 00 00.
                                            ctcstring = ChannelColumnClass.ctcsTextToCode[chdt.Rows[row][dc.ColumnName].ToString()];
                                            int ctc = Convert.ToInt32(ctcstring);
                                            ctcnum[0] = Convert.ToByte(ctc % 256);
                                            ctcnum[1] = Convert.ToByte(ctc / 256 % 256);
                                        }
                                        else
                                        {
                                            ctcnum[0] = 0x00;
                                            ctcnum[1] = 0x00;
                                        }
                                        break;
                                    }
                                }
                                frame[4 + model.ChannelColumnList[i].ByteAddr] = ctcnum[0];
                                frame[5 + model.ChannelColumnList[i].ByteAddr] = ctcnum[1];
                                break;
                            case ColumnType.items:
                                string itemsstring = "";
                                foreach (DataColumn dc in chdt.Columns)
                                {
                                    if (dc.ColumnName == model.ChannelColumnList[i].Name)
                                    {
                                        if (chdt.Rows[row][dc.ColumnName] != null)
                                        {
                                            itemsstring = chdt.Rows[row][dc.ColumnName].ToString();
                                        }
                                        break;
                                    }
                                }
                                // An empty or unmatched item leaves its bits at zero, the same as
                                // index 0. Index 1 with BitAddr 2 ORs in 0x04.
                                if (itemsstring != "")
                                {
                                    for (int i1 = 0; i1 < model.ChannelColumnList[i].Items.Count; i1++)
                                    {
                                        if (model.ChannelColumnList[i].Items[i1] == itemsstring)
                                        {
                                            frame[4 + model.ChannelColumnList[i].ByteAddr] |= (byte)(i1 << model.ChannelColumnList[i].BitAddr);
                                            break;
                                        }
                                    }
                                }
                                break;
                            case ColumnType.check:
                                foreach (DataColumn dc in chdt.Columns)
                                {
                                    if (dc.ColumnName == model.ChannelColumnList[i].Name)
                                    {
                                        if (chdt.Rows[row][dc.ColumnName] != null)
                                        {
                                            // Only the exact string "true", the form
                                            // readChannelAsync stores, sets the bit.
                                            if (chdt.Rows[row][dc.ColumnName].ToString() == "true")
                                            {
                                                frame[4 + model.ChannelColumnList[i].ByteAddr] |= (byte)(1 << model.ChannelColumnList[i].BitAddr);
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                        }
                    }

                    // Each page gets a fresh timeout. The bar uses the same 6 to 96 scale as the
                    // read.
                    CancellationTokenSource cts = new CancellationTokenSource();
                    cts.CancelAfter(model.Timeouttime);
                    baseBar.Value = Convert.ToInt32((96d - 6) / ChannelColumnClass.rowcount * row + 6);
                    if (!await port.sendReceiveByte(frame, model.Response, cts.Token)) return false;
                    // The address moves on only after the acknowledgement, so pages go out in row
                    // order from model.Startadr.
                    index += model.Pagesize;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the param page in one request and moves each byte into the control whose name
        /// matches a ParamList entry, then sends Exitconn. A missing reply or any exception gives
        /// false.
        /// </summary>
        private async Task<bool> readParamAsync()
        {
            try
            {
                CancellationTokenSource cts = new CancellationTokenSource();
                cts.CancelAfter(model.Timeouttime);
                byte[] frame = new byte[4];
                frame[0] = model.Readhead;
                // The address comes from ParamClass.paramAdr, set in modelConfig (14 and 0, page
                // 3584). The bar shows 98 while this page is read.
                frame[1] = ParamClass.paramAdr[0];
                frame[2] = ParamClass.paramAdr[1];
                frame[3] = model.Pagesize;
                baseBar.Value = 98;

                byte[] receive_data = await port.ReceiveMsg(frame, model.Pagesize + 4, cts.Token);
                if (receive_data == null) return false;
                for (int i = 0; i < tbgParam.Controls.Count; i++)
                {
                    if (tbgParam.Controls[i] is ComboBox)
                    {
                        ComboBox cmb = (ComboBox)tbgParam.Controls[i];
                        foreach (ParamClass param in model.ParamList)
                        {
                            if (param.Name == cmb.Name)
                            {
                                // The value is checked against the combo's item count before it is
                                // selected; a value that fails the check leaves the current
                                // selection as it was. When ByteLength is 1, the raw byte is used
                                // as the index, so for TOT's thirteen items any accepted value is
                                // 0 to 12.
                                if (((receive_data[param.ByteAdr + 4] >> param.BitAdr) & ConvertHelp.bitmask(param.BitLength)) < cmb.Items.Count)
                                {
                                    if (param.ByteLength == 1)
                                    {
                                        cmb.SelectedIndex = receive_data[param.ByteAdr + 4];
                                    }
                                    else
                                    {
                                        cmb.SelectedIndex = (receive_data[param.ByteAdr + 4] >> param.BitAdr) & ConvertHelp.bitmask(param.BitLength);
                                    }
                                }
                                break;
                            }
                        }
                    }
                    if (tbgParam.Controls[i] is CheckBox)
                    {
                        CheckBox checkbox = (CheckBox)tbgParam.Controls[i];
                        foreach (ParamClass param in model.ParamList)
                        {
                            if (param.Name == checkbox.Name)
                            {
                                checkbox.Checked = ((receive_data[param.ByteAdr + 4] >> param.BitAdr) & ConvertHelp.bitmask(param.BitLength)) == 1;
                                break;
                            }
                        }
                    }
                    if (tbgParam.Controls[i] is TextBox)
                    {
                        TextBox tbx = (TextBox)tbgParam.Controls[i];
                        foreach (ParamClass param in model.ParamList)
                        {
                            if (param.Name == tbx.Name)
                            {
                                // The decimal value of each byte is appended in turn, so bytes 1,
                                // 2, 3, 4 show as "1234", the same split that writeParamAsync
                                // produces.
                                tbx.Text = "";
                                for (int j = 0; j < param.ByteLength; j++)
                                {
                                    tbx.Text += Convert.ToInt32(receive_data[param.ByteAdr + j + 4]);
                                }
                                break;
                            }
                        }
                    }
                }
                // Exitconn follows the param page and closes the exchange; readAsync then moves
                // the bar to 100.
                port.sendbyte(model.Exitconn);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Packs every matching control into one Pagesize + 4 frame for the param page, sends it,
        /// waits for model.Response, then sends Exitconn. Any exception gives false.
        /// </summary>
        private async Task<bool> writeParamAsync()
        {
            try
            {
                byte[] frame = new byte[model.Pagesize + 4];
                for (int i1 = 0; i1 < model.Pagesize; i1++)
                {
                    frame[i1] = 0;
                }
                frame[0] = model.Writehead;
                frame[3] = model.Pagesize;
                frame[1] = ParamClass.paramAdr[0];
                frame[2] = ParamClass.paramAdr[1];
                for (int i = 0; i < tbgParam.Controls.Count; i++)
                {
                    if (tbgParam.Controls[i] is ComboBox)
                    {
                        ComboBox cmb = (ComboBox)tbgParam.Controls[i];
                        foreach (ParamClass param in model.ParamList)
                        {
                            if (param.Name == cmb.Name)
                            {
                                // The combo's SelectedIndex, shifted by BitAdr, is ORed into its
                                // byte after the four header bytes. VOX set to "5" puts 5 into the
                                // first data byte.
                                frame[param.ByteAdr + 4] |= (byte)(cmb.SelectedIndex << (param.BitAdr));
                                break;
                            }
                        }
                    }
                    if (tbgParam.Controls[i] is CheckBox)
                    {
                        CheckBox checkbox = (CheckBox)tbgParam.Controls[i];
                        foreach (ParamClass param in model.ParamList)
                        {
                            if (param.Name == checkbox.Name)
                            {
                                if (checkbox.Checked)
                                    frame[param.ByteAdr + 4] |= (byte)(1 << param.BitAdr);
                                break;
                            }
                        }
                    }
                    if (tbgParam.Controls[i] is TextBox)
                    {
                        TextBox tbx = (TextBox)tbgParam.Controls[i];
                        foreach (ParamClass param in model.ParamList)
                        {
                            if (param.Name == tbx.Name)
                            {
                                // The number is split into four decimal digits, thousands first,
                                // at ByteAdr + 4 to + 7. "56" gives 0, 0, 5, 6. Text that is not a
                                // number throws and the write returns false.
                                int tbxNum = Convert.ToInt32(tbx.Text);
                                frame[param.ByteAdr + 7] = Convert.ToByte(tbxNum % 10);
                                frame[param.ByteAdr + 6] = Convert.ToByte(tbxNum / 10 % 10);
                                frame[param.ByteAdr + 5] = Convert.ToByte(tbxNum / 100 % 10);
                                frame[param.ByteAdr + 4] = Convert.ToByte(tbxNum / 1000 % 10);
                                break;
                            }
                        }
                    }
                }
                CancellationTokenSource cts = new CancellationTokenSource();
                cts.CancelAfter(model.Timeouttime);
                baseBar.Value = 98;
                // The param write is acknowledged like a channel page before Exitconn is sent.
                if (!await port.sendReceiveByte(frame, model.Response, cts.Token)) return false;

                port.sendbyte(model.Exitconn);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each stage runs only when the previous one succeeded: handshake, channel pages, then
        /// param page. The bar reaches 100 only when all three succeed; btnRead_Click sets it back
        /// to 0 afterwards.
        /// </summary>
        private async Task<bool> readAsync()
        {
            try
            {
                if (await handShakeAsync())
                {
                    if (await readChannelAsync())
                    {
                        if (await readParamAsync())
                        {
                            baseBar.Value = 100;
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same chain as readAsync, using the write stages. No final bar value is set here, and
        /// btnWrite_Click resets the bar to 0.
        /// </summary>
        private async Task<bool> writeAsync()
        {

            try
            {
                if (await handShakeAsync())
                {
                    if (await writeChannelAsync())
                    {
                        if (await writeParamAsync())
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Loads the '~'-separated saved form: field 0 is the marker checked by OpenData, field 1
        /// the channel table, and field 2 the '$'-separated param indexes.
        /// </summary>
        private void ShowDat(string str)
        {
            string[] strArray = str.Split(new char[] { '~' });
            // The loaded table replaces the chdt reference; the previous table is no longer bound
            // to the grid.
            chdt = ConvertHelp.StringToDataTable(strArray[1]);
            for (int i = 0; i < chdt.Rows.Count; i++)
            {
                for (int j = 0; j < chdt.Columns.Count; j++)
                {
                    // Empty strings are cleared before the handler is attached, so this loop does
                    // not run Chdt_RowChanged.
                    if (chdt.Rows[i][j].ToString() == "")
                    {
                        chdt.Rows[i][j] = null;
                    }
                }
            }
            chdt.RowChanged += Chdt_RowChanged;
            // A file saved in the 99-row layout brings its own row count for Write and Read.
            ChannelColumnClass.rowcount = chdt.Rows.Count;
            dgvChannel.DataSource = chdt;
            dgvChannel.Update();
            // Values are taken in ParamList order, one per matched control. The defaults save as
            // "0$1$0$0$2$1$5$1$2$2$2$12$"; the empty entry after the last '$' is never read.
            string[] paramstr = strArray[2].Split(new char[] { '$' });
            int paramIndex = 0;
            for (int s = 0; s < model.ParamList.Count; s++)
            {
                foreach (Control c in tbgParam.Controls)
                {
                    if (c.Name == model.ParamList[s].Name)
                    {
                        if (c is ComboBox)
                        {
                            ComboBox cmb = (ComboBox)c;
                            // A combo gets the stored index directly; a value outside its items
                            // throws, which OpenData does not catch.
                            cmb.SelectedIndex = Convert.ToInt32(paramstr[paramIndex]);
                        }
                        else if (c is CheckBox)
                        {
                            CheckBox chb = (CheckBox)c;
                            chb.Checked = paramstr[paramIndex].ToLower() == "true";
                        }
                        paramIndex++;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the form that ShowDat reads: the marker, '~', the table string, '~', then each
        /// param value followed by '$', in ParamList order.
        /// </summary>
        private string GetSaveDat()
        {
            string text = "";
            text = text + "Walkieinte~";
            text = text + ConvertHelp.DataTableToString(chdt);
            text = text + "~";
            for (int i = 0; i < model.ParamList.Count; i++)
            {
                foreach (Control c in tbgParam.Controls)
                {
                    if (c.Name == model.ParamList[i].Name)
                    {
                        if (c is ComboBox)
                        {
                            ComboBox cmb = (ComboBox)c;
                            // A combo saves its SelectedIndex, not its text. A CheckBox would save
                            // "True" or "False", which ShowDat compares in lower case.
                            text += cmb.SelectedIndex;
                        }
                        else if (c is CheckBox)
                        {
                            CheckBox chb = (CheckBox)c;
                            text += chb.Checked;
                        }
                        text += "$";
                    }
                }
            }
            return text;
        }
        /// <summary>
        /// Loads a .dat file chosen by the user. The content is shown only when its first '~' field
        /// is the expected marker; otherwise a message is shown and the current table is kept.
        /// </summary>
        private void OpenData()
        {

            string TempStr = "";
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Open";
            openFileDialog.Filter = "Dat|*.dat";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                TempStr = ConvertHelp.Deserialize(openFileDialog.FileName);
                string[] parts = TempStr.Split(new char[] { '~' });
                if (parts[0] == "Walkieinte")
                {
                    ShowDat(TempStr);
                    // path changes only after the content has loaded.
                    path = openFileDialog.FileName;
                }
                else
                {
                    MessageBox.Show("Read Fail,Please Select the correct file");
                }
            }
        }

        /// <summary>
        /// Saves the current table and params to a file chosen by the user and reports whether
        /// WriteDat succeeded.
        /// </summary>
        private void SaveData()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.AddExtension = true;
            saveFileDialog.Title = "Save As";
            saveFileDialog.Filter = "Dat|*.dat";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (ConvertHelp.WriteDat(saveFileDialog.FileName, GetSaveDat()))
                {
                    // path changes only when WriteDat reports success.
                    path = saveFileDialog.FileName;
                    MessageBox.Show("Save Success !");
                }
                else
                {
                    MessageBox.Show("Save Filed !");
                }
            }

        }
        /// <summary>
        /// Opens a print preview of dgvChannel as it is shown, under the fixed title "RA86", with
        /// columns scaled to the page width and no page numbers.
        /// </summary>
        private void PrintData()
        {
            DGVPrinter printer = new DGVPrinter();
            printer.Title = "RA86";
            printer.PageNumbers = false;
            printer.PageNumberInHeader = false;
            printer.PorportionalColumns = true;
            printer.HeaderCellAlignment = StringAlignment.Center;
            printer.PrintPreviewDataGridView(dgvChannel);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The prompt appears on every exit because the form keeps no record of changes. Yes
            // runs SaveData and then closes whatever the save did; Cancel leaves the window open.
            switch (MessageBox.Show("The file has been changed. Do you want to save it?", "Warnning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
            {
                case DialogResult.Yes:
                    this.SaveData();
                    this.Close();
                    break;
                case DialogResult.No:
                    this.Close();
                    break;
                case DialogResult.Cancel:
                    break;
            }
        }
    }
}
