namespace X8Pro.Tests
{
    using System.IO;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// All tests share one temporary file and overwrite it before reading it.
    /// </summary>
    public class FileTests
    {
        private string stringfile = Path.Combine(Path.GetTempPath(), "x8pro-file.x8s");

        [Fact]
        public void SavedFileReadsBackUnchanged()
        {
            using (Form1 form = new Form1())
            {
                string stringsaved = "";
                // The values are 0, 4, …, 252, so they stay within the byte range a file can hold.
                for (int i = 0; i < 64; i++)
                {
                    stringsaved += (char)(i * 4);
                }
                form.SaveSettingsToFile(this.stringfile, stringsaved);
                string stringsettings = null;
                form.LoadSettingsFromFile(ref this.stringfile, ref stringsettings);
                Assert.Equal(stringsaved, stringsettings);
            }
        }

        [Fact]
        public void FileWithCharacterAbove255OrEmptyIsRefused()
        {
            using (Form1 form = new Form1())
            {
                // A character above 255 cannot be stored as one byte. Loading must refuse it with
                // one message box captioned "LoadSettingsFromFile" and return the defaults.
                form.SaveSettingsToFile(this.stringfile, form.GetDefaultSettingString().Remove(5, 1).Insert(5, "\u0141"));
                string stringsettings = null;
                Assert.Equal(new[] { "LoadSettingsFromFile" }, Ui.Answer(() => form.LoadSettingsFromFile(ref this.stringfile, ref stringsettings), DialogResult.OK));
                Assert.Equal(form.GetDefaultSettingString(), stringsettings);
                // An empty file must be refused in the same way.
                File.WriteAllBytes(this.stringfile, new byte[0]);
                stringsettings = null;
                Assert.Equal(new[] { "LoadSettingsFromFile" }, Ui.Answer(() => form.LoadSettingsFromFile(ref this.stringfile, ref stringsettings), DialogResult.OK));
                Assert.Equal(form.GetDefaultSettingString(), stringsettings);
            }
        }

        /// <summary>
        /// A legacy file gives each of the 8 buttons 4 characters, 32 in all. Loading pads each
        /// block with four zeros to 8 characters, 64 in all, and saves the widened form back.
        /// </summary>
        [Fact]
        public void LegacyFileIsWidenedAndWrittenBack()
        {
            using (Form1 form = new Form1())
            {
                string stringlegacy = "";
                string stringwide = "";
                for (int i = 0; i < 8; i++)
                {
                    string stringbutton = new string((char)(i + 1), 4);
                    stringlegacy += stringbutton;
                    stringwide += stringbutton + new string('\0', 4);
                }
                form.SaveSettingsToFile(this.stringfile, stringlegacy);
                string stringsettings = null;
                form.LoadSettingsFromFile(ref this.stringfile, ref stringsettings);
                Assert.Equal(stringwide, stringsettings);
                using (BinaryReader reader = new BinaryReader(File.OpenRead(this.stringfile)))
                {
                    // The file holds one length-prefixed string, as BinaryReader.ReadString
                    // expects.
                    Assert.Equal(stringwide, reader.ReadString());
                }
            }
        }
    }
}
