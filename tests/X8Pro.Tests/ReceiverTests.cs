namespace X8Pro.Tests
{
    using System.Windows.Forms;
    using Xunit;

    public class ReceiverTests
    {
        [Theory]
        [InlineData("buttonget", "Get Settings")]
        [InlineData("buttonsend", "Send Settings")]
        public void NoComPortsIsReported(string stringbutton, string stringcaption)
        {
            using (Form1 form = Ui.Start())
            {
                string stringbefore = form.stringcurrentdata;
                Ui.Find<ComboBox>(form, "combocomport").Items.Clear();
                Assert.Equal(new[] { stringcaption }, Ui.Answer(() => Ui.Find<Button>(form, stringbutton).PerformClick(), DialogResult.OK));
                Assert.Equal(stringbefore, form.stringcurrentdata);
            }
        }

        [Fact]
        public void FrameRules()
        {
            using (Form1 form = new Form1())
            {
                // 0x0f ^ 0xf0 = 0xff and 0xff ^ 0xa5 = 0x5a, so the expected value matches an XOR
                // of the bytes. A plain byte sum would give 0xa4.
                Assert.Equal(0x5a, form.GetByteChecksumV1(new byte[] { 0x0f, 0xf0, 0xa5 }));
                Assert.Equal(new byte[] { 2, 3 }, form.ByteArraySubarray(new byte[] { 1, 2, 3, 4 }, 1, 2));
                byte[] all = new byte[256];
                for (int i = 0; i < 256; i++)
                {
                    all[i] = (byte)i;
                }
                // Each byte must map to exactly one character for all 256 values, or the round
                // trip and the length of 256 would fail.
                string stringall = form.ByteArrayToString(all);
                Assert.Equal(256, stringall.Length);
                Assert.Equal(all, form.StringToByteArray(stringall));
                string stringsettings = null;
                // Null and any string shorter than 64 characters load the defaults.
                form.LoadSettingsFromString(ref stringsettings);
                Assert.Equal(form.GetDefaultSettingString(), stringsettings);
                stringsettings = stringall.Substring(1, 63);
                form.LoadSettingsFromString(ref stringsettings);
                Assert.Equal(form.GetDefaultSettingString(), stringsettings);
                // A longer string is cut to its first 64 characters.
                stringsettings = stringall;
                form.LoadSettingsFromString(ref stringsettings);
                Assert.Equal(stringall.Substring(0, 64), stringsettings);
            }
        }
    }
}
