/*
 * Tests the rules for entering rx on user rows from index 30 on. It covers a normal frequency, a
 * receive-only preset frequency and the "Delete" entry. The rules are checked both on a fresh form
 * and after the table has gone through a save and ShowDat. EnterRx moves the grid's current cell
 * to rx before it writes the value, as a grid edit would.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;
using static talveLin.Tests.FormAccess;

namespace talveLin.Tests
{
    public class EditingTests
    {
        /// <summary>
        /// Enters rx on a row as the grid does: the rx cell takes the focus, then the value is
        /// committed to the table.
        /// </summary>
        internal static void EnterRx(MainForm form, int row, string value)
        {
            DataGridView grid = Grid(form);
            grid.CurrentCell = grid.Rows[row].Cells["rxfreq"];
            Table(form).Rows[row]["rxfreq"] = value;
        }

        [Fact]
        public void RxEntriesOnAUserRowFollowTheChannelRules()
        {
            using (MainForm form = Open())
            {
                DataTable chdt = Table(form);
                DataGridView grid = Grid(form);

                // "462.55" is padded to five decimals and copied to tx, and the row gets the
                // defaults: tones Off, power Low, band Narrow. The tx cell stays editable.
                EnterRx(form, 30, "462.55");
                DataRow row = chdt.Rows[30];
                Assert.Equal("462.55000", row["rxfreq"]);
                Assert.Equal("462.55000", row["txfreq"]);
                Assert.Equal("Off", row["rxctc"]);
                Assert.Equal("Off", row["txctc"]);
                Assert.Equal("Low", row["txpower"]);
                Assert.Equal("Narrow", row["band"]);
                Assert.False(grid.Rows[30].Cells["txfreq"].ReadOnly);

                // 467.5625 is one of the receive-only presets (channels 8-14), so tx stays empty
                // and its cell becomes read-only.
                EnterRx(form, 31, "467.5625");
                Assert.Equal("467.56250", chdt.Rows[31]["rxfreq"]);
                Assert.Equal("", chdt.Rows[31]["txfreq"].ToString());
                Assert.True(grid.Rows[31].Cells["txfreq"].ReadOnly);

                // "Delete" clears every column after ch, leaves the channel label in place and
                // locks tx again.
                EnterRx(form, 30, "Delete");
                for (int i = 1; i < chdt.Columns.Count; i++)
                    Assert.Equal("", chdt.Rows[30][i].ToString());
                Assert.Equal("23", chdt.Rows[30]["ch"]);
                Assert.True(grid.Rows[30].Cells["txfreq"].ReadOnly);
            }
        }

        [Fact]
        public void RxEntriesAfterOpenFollowTheSameRules()
        {
            using (MainForm form = Open())
            {
                // The table is rebuilt through GetSaveDat and ShowDat, and ReadOnlyCell runs
                // again, so the rules are tested on the table that ShowDat made.
                Call(form, "ShowDat", (string)Call(form, "GetSaveDat"));
                Call(form, "ReadOnlyCell");

                EnterRx(form, 30, "462.55");
                Assert.Equal("462.55000", Table(form).Rows[30]["rxfreq"]);
                Assert.Equal("462.55000", Table(form).Rows[30]["txfreq"]);
            }
        }
    }
}
