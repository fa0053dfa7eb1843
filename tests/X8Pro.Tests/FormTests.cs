namespace X8Pro.Tests
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    public class FormTests
    {
        /// <summary>
        /// Picking Latched Toggle marks the data as changed, which is what the "Save Changes"
        /// prompts depend on.
        /// </summary>
        private static Form1 StartAndEdit()
        {
            Form1 form = Ui.Start();
            Ui.Find<Button>(form, "buttonone").PerformClick();
            Ui.Find<RadioButton>(form, "radiolt").Checked = true;
            Assert.Equal("1: Latched Toggle", Ui.Find<Button>(form, "buttonone").Text);
            return form;
        }

        [Fact]
        public void LoadDefaultsAsksToSaveThenResets()
        {
            using (Form1 form = StartAndEdit())
            {
                // Answering No must still reset to the defaults, without saving.
                Assert.Equal(new[] { "Save Changes" }, Ui.Answer(() => Ui.Menu(form, "&Data", "Load Defaults").PerformClick(), DialogResult.No));
                Assert.Equal("1: Momentary", Ui.Find<Button>(form, "buttonone").Text);
                Assert.Equal(form.GetDefaultSettingString(), form.stringcurrentdata);
            }
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsksToSave()
        {
            Form1 form = StartAndEdit();
            // Answering No lets the close go on, and a shown form that is closed is disposed.
            Assert.Equal(new[] { "Save Changes" }, Ui.Answer(() => form.Close(), DialogResult.No));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void FileLabelShowsCurrentFile()
        {
            string stringfile = Path.Combine(Path.GetTempPath(), "x8pro-label.x8s");
            using (Form1 form = new Form1())
            {
                form.SaveSettingsToFile(stringfile, form.GetDefaultSettingString());
            }
            using (Form1 form = Ui.Start(stringfile))
            {
                Label label = Ui.Find<Label>(form, "labelfile");
                // OnClick is protected and Label has no PerformClick, so reflection is used to
                // raise the click.
                MethodInfo onclick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // Clicking shows a single box captioned "X8 Proportional Controller".
                Assert.Equal(new[] { "X8 Proportional Controller" }, Ui.Answer(() => onclick.Invoke(label, new object[] { EventArgs.Empty }), DialogResult.OK));
                Assert.Equal(stringfile, label.Text);
            }
        }

        [Fact]
        public void AboutShowsVersion()
        {
            using (Form1 form = Ui.Start())
            {
                Assert.Equal(new[] { "X8Pro Version 1.0.0.0" }, Ui.Answer(() => Ui.Menu(form, "Tools", "About X8Pro").PerformClick(), DialogResult.OK));
            }
        }
    }
}
