/*
 * Drives MainForm's private transfer methods over the static serial port and expects a radio to
 * answer on COM3 and none on COM9. Each test opens the port with the form's model, runs one async
 * transfer to completion, then closes the port. The tests cover a full write-then-read round trip,
 * failure with no radio attached, and how the port handles a second open and a reply that differs
 * from the expected one.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using talveLin.Class;
using Xunit;
using static talveLin.Tests.FormAccess;

namespace talveLin.Tests
{
    public class RadioTests
    {
        /// <summary>
        /// Calls a private Task&lt;bool&gt; method by name and blocks on its Result. The finally
        /// closes the static port even when the call throws, so the next test starts with it
        /// closed.
        /// </summary>
        static bool Transfer(MainForm form, string name)
        {
            MainForm.port.openPort((Model)Get(form, "model"));
            try
            {
                return ((Task<bool>)Call(form, name)).Result;
            }
            finally
            {
                MainForm.port.closePort();
            }
        }

        [Fact]
        public void ATableWrittenToTheRadioIsReadBack()
        {
            using (MainForm form = Open())
            {
                MainForm.port.ComName = "COM3";
                DataTable chdt = Table(form);
                // Row 30 is the first row whose rx cell the user may edit, labelled channel 23.
                chdt.Rows[30]["rxfreq"] = "462.57500";
                chdt.Rows[30]["rxctc"] = "67.0";
                chdt.Rows[30]["txfreq"] = "462.57500";
                chdt.Rows[30]["txctc"] = "D023I";
                chdt.Rows[30]["txpower"] = "High";
                chdt.Rows[30]["band"] = "Wide";
                Setting(form, "tot").Text = "45s";

                Assert.True(Transfer(form, "writeAsync"));
                // New resets the table and the timeout is changed, so the asserts below can only
                // pass if the read restores both.
                Call(form, "btnNew_Click", null, EventArgs.Empty);
                Setting(form, "tot").Text = "180s";
                Assert.True(Transfer(form, "readAsync"));

                // Fetched again because New or the read may put a different DataTable in chdt.
                chdt = Table(form);
                Assert.Equal("23", chdt.Rows[30]["ch"]);
                Assert.Equal("462.57500", chdt.Rows[30]["rxfreq"]);
                Assert.Equal("67.0", chdt.Rows[30]["rxctc"]);
                Assert.Equal("462.57500", chdt.Rows[30]["txfreq"]);
                Assert.Equal("D023I", chdt.Rows[30]["txctc"]);
                Assert.Equal("High", chdt.Rows[30]["txpower"]);
                Assert.Equal("Wide", chdt.Rows[30]["band"]);
                Assert.Equal("467.55000", chdt.Rows[15]["txfreq"]);
                // An empty txfreq stays an empty string, while an unprogrammed row reads back as
                // DBNull.
                Assert.Equal("", chdt.Rows[7]["txfreq"]);
                Assert.Equal(DBNull.Value, chdt.Rows[31]["rxfreq"]);
                Assert.Equal("45s", Setting(form, "tot").Text);
            }
        }

        [Fact]
        public void WithNoRadioOnThePortTheTransferFailsAndEditingGoesOn()
        {
            using (MainForm form = Open())
            {
                MainForm.port.ComName = "COM9";
                // Without a radio these return false instead of throwing.
                Assert.False(Transfer(form, "handShakeAsync"));
                Assert.False(Transfer(form, "readChannelAsync"));

                EditingTests.EnterRx(form, 30, "462.55");
                // The short entry "462.55" is stored padded to five decimals.
                Assert.Equal("462.55000", Table(form).Rows[30]["rxfreq"]);
            }
        }

        [Fact]
        public void TheOpenPortIsReusedAndAReplyThatDiffersFailsAtOnce()
        {
            using (MainForm form = Open())
            {
                MainForm.port.ComName = "COM3";
                MainForm.port.openPort((Model)Get(form, "model"));
                try
                {
                    // Opening a port that is already open must not throw.
                    MainForm.port.openPort((Model)Get(form, "model"));

                    // The radio answers 02 with eight bytes and 06 with 06, but not these.
                    Task<bool> bytes = Task.Run(() => MainForm.port.sendReceiveByte(new byte[] { 0x02 }, new byte[8], CancellationToken.None));
                    // The two-second wait checks that a wrong reply fails at once rather than
                    // after a longer timeout.
                    Assert.True(bytes.Wait(2000));
                    Assert.False(bytes.Result);
                    Task<bool> one = Task.Run(() => MainForm.port.sendReceiveByte(new byte[] { 0x06 }, (byte)0x15, CancellationToken.None));
                    Assert.True(one.Wait(2000));
                    Assert.False(one.Result);
                }
                finally
                {
                    MainForm.port.closePort();
                }
            }
        }
    }
}
