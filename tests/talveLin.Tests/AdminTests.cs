/*
 * Tests the admin paths: the password dialog, the admin flag that makes the frequency cells
 * editable, and the channel labels that depend on the row layout. The last two tests change static
 * state, MainForm.admin and ChannelColumnClass.rowcount, which every form and test shares. Each
 * restores that state in a finally block, so later tests start from the defaults.
 */
using System;
using System.Windows.Forms;
using talveLin.Class;
using Xunit;
using static talveLin.Tests.FormAccess;

namespace talveLin.Tests
{
    public class AdminTests
    {
        [Fact]
        public void ThePasswordDialogRefusesAWrongPasswordAndAcceptsTheRightOne()
        {
            using (password dialog = new password())
            {
                dialog.Show();
                TextBox box = (TextBox)Get(dialog, "tbxPassword");

                // The refusal is a message box: a timer closes it so that the click returns.
                Timer closer = new Timer() { Interval = 200 };
                // The tick runs on the UI thread while the click's modal loop is open. It closes
                // the first open modal form other than the dialog itself, so the click returns.
                closer.Tick += (sender, e) =>
                {
                    foreach (System.Windows.Forms.Form open in Application.OpenForms)
                    {
                        if (open.Modal && open != dialog)
                        {
                            open.Close();
                            break;
                        }
                    }
                };
                closer.Start();
                box.Text = "wrong";
                Call(dialog, "btnOK_Click", null, EventArgs.Empty);
                // Stopped once the click has returned, so the timer cannot close some later form.
                closer.Stop();
                Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
                // A refused password leaves the dialog open and its result not OK.
                Assert.True(dialog.Visible);

                box.Text = "RA86admin";
                Call(dialog, "btnOK_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void AdminUnlocksThePresetFrequencies()
        {
            using (MainForm form = Open())
            {
                try
                {
                    // The flag is static and shared by every MainForm, so the finally block must
                    // reset it to false.
                    MainForm.admin = true;
                    Call(form, "ReadOnlyCell");
                    DataGridView grid = Grid(form);
                    // Only the first 30 rows, the preset rows, are checked for editable rx and tx
                    // cells.
                    for (int i = 0; i < 30; i++)
                    {
                        Assert.False(grid.Rows[i].Cells["rxfreq"].ReadOnly);
                        Assert.False(grid.Rows[i].Cells["txfreq"].ReadOnly);
                    }
                }
                finally
                {
                    MainForm.admin = false;
                }
            }
        }

        [Fact]
        public void ReadLabelsFollowTheLayout()
        {
            using (MainForm form = Open())
            {
                try
                {
                    // The same row index 15 gives "16" under the 99-row layout and "RPTR 15" under
                    // the 107-row one.
                    ChannelColumnClass.rowcount = 99;
                    Assert.Equal("16", Call(form, "getshowch", 15));
                    ChannelColumnClass.rowcount = 107;
                    Assert.Equal("RPTR 15", Call(form, "getshowch", 15));
                }
                finally
                {
                    // Restored to 107, the row count that New's layout uses.
                    ChannelColumnClass.rowcount = 107;
                }
            }
        }
    }
}
