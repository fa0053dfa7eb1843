namespace X8Pro.Tests
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Xunit;

    public class StartTests
    {
        [Fact]
        public void StartsWithDefaultsWhenNoLastFile()
        {
            using (Form1 form = Ui.Start())
            {
                Assert.True(form.Visible);
                Assert.Equal("X8 Pro Utility Version 1.0.0.0", form.Text);
                string[] buttons = { "buttonone", "buttontwo", "buttonthree", "buttonfour", "buttonfive", "buttonsix", "buttonseven", "buttoneight" };
                for (int i = 0; i < 8; i++)
                {
                    Assert.Equal((i + 1) + ": Momentary", Ui.Find<Button>(form, buttons[i]).Text);
                }
            }
        }

        [Fact]
        public void StartsWithLastFile()
        {
            string stringfile = Path.Combine(Path.GetTempPath(), "x8pro-start.x8s");
            using (Form1 form = new Form1())
            {
                // Offset 8 is the first byte of button two's block. Changing it is expected to
                // relabel only that button.
                form.SaveSettingsToFile(stringfile, form.GetDefaultSettingString().Remove(8, 1).Insert(8, "\u000c"));
            }
            using (Form1 form = Ui.Start(stringfile))
            {
                Assert.Equal("1: Momentary", Ui.Find<Button>(form, "buttonone").Text);
                Assert.Equal("2: Latched Toggle", Ui.Find<Button>(form, "buttontwo").Text);
                Assert.Equal(stringfile, Ui.Find<Label>(form, "labelfile").Text);
            }
        }

        [Fact]
        public void MovesOldIniIntoSettingsFile()
        {
            // The old settings file sits beside the executable and is named with the lower-cased
            // machine name.
            string stringini = Application.ExecutablePath + "-" + Environment.MachineName.ToLower() + ".ini";
            using (Form1 form = new Form1())
            {
                // Deleting the current settings file first means the next Form1 can only get
                // LastCOMPort from the old file. That file must be moved in and deleted.
                File.Delete(form.GetApplicationSettingsFilePath());
                File.WriteAllText(stringini, "[Main]\nLastCOMPort=COM7\n");
            }
            using (Form1 form = new Form1())
            {
                Assert.False(File.Exists(stringini));
                Assert.Equal("COM7", form.GetAppSetting("LastCOMPort", ""));
            }
        }

        [Fact]
        public void ChosenPortIsKept()
        {
            // Setting a value that no listed port has means a matching setting afterwards can only
            // come from the selection.
            Ui.Setting("LastCOMPort", "none");
            string stringport;
            using (Form1 form = Ui.Start())
            {
                ComboBox combo = Ui.Find<ComboBox>(form, "combocomport");
                combo.SelectedIndex = combo.Items.Count - 1;
                stringport = (string)combo.SelectedItem;
            }
            using (Form1 form = new Form1())
            {
                Assert.Equal(stringport, form.GetAppSetting("LastCOMPort", ""));
            }
        }
    }
}
