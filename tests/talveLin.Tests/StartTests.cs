/*
 * Checks the state that MainForm's Load builds: a 107-row channel table that the grid mirrors, its
 * channel labels and default frequencies, which cells are read-only, and twelve setting boxes with
 * their defaults. A second test puts the form into a changed state, with a row removed, the static
 * row count at 99 and a cell in edit, and expects New to bring every part of it back. A third test
 * checks that the Costura assembly resolver returns only assemblies already loaded.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using talveLin.Class;
using Xunit;
using static talveLin.Tests.FormAccess;

namespace talveLin.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheDefaultChannelTableAndSettings()
        {
            using (MainForm form = Open())
            {
                DataTable chdt = Table(form);
                DataGridView grid = Grid(form);
                Assert.Equal(107, chdt.Rows.Count);
                Assert.Equal(107, grid.Rows.Count);
                Assert.Equal("1", chdt.Rows[0]["ch"]);
                Assert.Equal("15", chdt.Rows[14]["ch"]);
                Assert.Equal("RPTR 15", chdt.Rows[15]["ch"]);
                Assert.Equal("16", chdt.Rows[16]["ch"]);
                Assert.Equal("RPTR 22", chdt.Rows[29]["ch"]);
                Assert.Equal("23", chdt.Rows[30]["ch"]);
                Assert.Equal("99", chdt.Rows[106]["ch"]);
                Assert.Equal("462.55000", chdt.Rows[15]["rxfreq"]);
                Assert.Equal("467.55000", chdt.Rows[15]["txfreq"]);

                // The rx cells of rows 0–29 are read-only, and in row 30 only rx can be edited.
                for (int i = 0; i < 30; i++)
                    Assert.True(grid.Rows[i].Cells["rxfreq"].ReadOnly);
                DataGridViewRow user = grid.Rows[30];
                Assert.False(user.Cells["rxfreq"].ReadOnly);
                foreach (string column in new[] { "rxctc", "txfreq", "txctc", "txpower", "band" })
                    Assert.True(user.Cells[column].ReadOnly);

                TabPage param = (TabPage)Get(form, "tbgParam");
                int settings = 0;
                foreach (Control c in param.Controls)
                {
                    if (c is ComboBox)
                        settings++;
                }
                // Only ComboBoxes placed directly on the page are counted, so other controls on it
                // do not affect the 12.
                Assert.Equal(12, settings);
                Assert.Equal("180s", Setting(form, "tot").Text);
                Assert.Equal("5", Setting(form, "sq").Text);
                Assert.Equal("On", Setting(form, "repeat").Text);
                Assert.Equal("Dual", Setting(form, "spsw").Text);
            }
        }

        [Fact]
        public void NewBringsTheDefaultTableBack()
        {
            using (MainForm form = Open())
            {
                DataTable chdt = Table(form);
                DataGridView grid = Grid(form);
                chdt.Rows[0]["txpower"] = "High";
                chdt.Rows.RemoveAt(106);
                // As after the 99-row admin layout, with a user row's rx cell in edit.
                ChannelColumnClass.rowcount = 99;
                grid.CurrentCell = grid.Rows[30].Cells["rxfreq"];
                grid.BeginEdit(true);

                Call(form, "btnNew_Click", null, EventArgs.Empty);
                // Moving to another cell after New must not throw, even though an edit was still
                // open when New ran.
                grid.CurrentCell = grid.Rows[31].Cells["rxfreq"];

                chdt = Table(form);
                Assert.Equal(107, chdt.Rows.Count);
                Assert.Equal("Low", chdt.Rows[0]["txpower"]);
                Assert.Equal("99", chdt.Rows[106]["ch"]);
                // Rows 7 to 13 have no tx frequency in the default table.
                for (int i = 7; i <= 13; i++)
                    Assert.Equal("", chdt.Rows[i]["txfreq"].ToString());
                Assert.Equal(107, ChannelColumnClass.rowcount);
            }
        }

        [Fact]
        public void TheResolverHandsBackLoadedAssembliesOnly()
        {
            // The loader is reached by name through reflection on MainForm's assembly.
            Type loader = typeof(MainForm).Assembly.GetType("Costura.AssemblyLoader");
            MethodInfo resolve = loader.GetMethod("ResolveAssembly");

            // The resolver is static, so the sender is null, and a System.Data request returns the
            // exact assembly already loaded.
            Assembly data = (Assembly)resolve.Invoke(null, new object[] { null, new ResolveEventArgs("System.Data, Version=4.0.0.0") });
            Assert.Same(typeof(DataTable).Assembly, data);
            // For a name that matches nothing loaded, it returns null and does not throw.
            Assert.Null(resolve.Invoke(null, new object[] { null, new ResolveEventArgs("NoSuchAssembly") }));
        }
    }
}
