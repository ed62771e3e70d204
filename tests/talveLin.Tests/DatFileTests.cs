/*
 * Tests the .dat path and the reader helper. The table and settings are edited, then GetSaveDat
 * gives the text and WriteDat stores it. btnNew resets the form, Deserialize reads the text back,
 * and ShowDat rebuilds the table, the settings and the grid binding from it. The other tests check
 * that files holding no serialized string read as "", that an unwritable path makes WriteDat
 * return false, and the bitmask values.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using talveLin.Class;
using talveLin.Helper;
using Xunit;
using static talveLin.Tests.FormAccess;

namespace talveLin.Tests
{
    public class DatFileTests
    {
        [Fact]
        public void ASavedTableAndSettingsComeBackWhenOpened()
        {
            string file = Path.GetTempFileName();
            try
            {
                using (MainForm form = Open())
                {
                    DataTable chdt = Table(form);
                    chdt.Rows[30]["rxfreq"] = "462.60000";
                    chdt.Rows[30]["txpower"] = "High";
                    chdt.Rows[0]["rxctc"] = "D023N";
                    // These settings are changed again after New, so the asserts below prove the
                    // values came from the file.
                    Setting(form, "tot").Text = "45s";
                    Setting(form, "repeat").Text = "Off";

                    Assert.True(ConvertHelp.WriteDat(file, (string)Call(form, "GetSaveDat")));
                    Call(form, "btnNew_Click", null, EventArgs.Empty);
                    Setting(form, "tot").Text = "180s";
                    Setting(form, "repeat").Text = "On";

                    string text = ConvertHelp.Deserialize(file);
                    // Saved text always starts with the "Walkieinte~" marker.
                    Assert.StartsWith("Walkieinte~", text);
                    Call(form, "ShowDat", text);

                    chdt = Table(form);
                    Assert.Equal(107, chdt.Rows.Count);
                    Assert.Equal("462.60000", chdt.Rows[30]["rxfreq"]);
                    Assert.Equal("High", chdt.Rows[30]["txpower"]);
                    // An untouched row reads back as DBNull, not as an empty string.
                    Assert.Equal(DBNull.Value, chdt.Rows[31]["rxfreq"]);
                    Assert.Equal("D023N", chdt.Rows[0]["rxctc"]);
                    Assert.Equal("RPTR 15", chdt.Rows[15]["ch"]);
                    Assert.Equal("45s", Setting(form, "tot").Text);
                    Assert.Equal("Off", Setting(form, "repeat").Text);
                    // ShowDat binds the grid to the very table it built.
                    Assert.Same(chdt, Grid(form).DataSource);

                    // A table of the 99-row layout, opened while New's 107 rows are in use.
                    for (int i = 0; i < 8; i++)
                        chdt.Rows.RemoveAt(chdt.Rows.Count - 1);
                    string plain = (string)Call(form, "GetSaveDat");
                    Call(form, "btnNew_Click", null, EventArgs.Empty);
                    Call(form, "ShowDat", plain);
                    Assert.Equal(99, Table(form).Rows.Count);
                    Assert.Equal(99, ChannelColumnClass.rowcount);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FilesThatHoldNoSavedTextAreRefused()
        {
            string text = Path.GetTempFileName();
            string number = Path.GetTempFileName();
            try
            {
                // Plain text is not a BinaryFormatter stream, so Deserialize fails and returns "".
                File.WriteAllText(text, "Walkieinte~ch~");
                // A serialized int deserializes but is not a string, so "as string ?? \"\""
                // returns "".
                using (FileStream fs = File.Create(number))
                    new BinaryFormatter().Serialize(fs, 42);

                Assert.Equal("", ConvertHelp.Deserialize(text));
                Assert.Equal("", ConvertHelp.Deserialize(number));
                // A path that goes through an existing file cannot be created, so WriteDat catches
                // the error and returns false.
                Assert.False(ConvertHelp.WriteDat(Path.Combine(text, "in-a-file.dat"), "Walkieinte~"));
            }
            finally
            {
                File.Delete(text);
                File.Delete(number);
            }
        }

        [Fact]
        public void TheReaderHelperGivesBitMasks()
        {
            // (1 << 1) - 1 = 1 and (1 << 2) - 1 = 3. A length of 0 is special-cased to 0xFF.
            Assert.Equal(1, ConvertHelp.bitmask(1));
            Assert.Equal(3, ConvertHelp.bitmask(2));
            Assert.Equal(0xFF, ConvertHelp.bitmask(0));
        }
    }
}
