namespace X8Pro.Tests
{
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// Each button's settings take 8 characters of stringcurrentdata, starting at index × 8.
    /// </summary>
    public class ButtonTests
    {
        [Fact]
        public void SelectingButtonShowsItsSettings()
        {
            using (Form1 form = Ui.Start())
            {
                // Offset 48 is button seven's block (6 × 8). SetScreenFromData pushes the data to
                // the screen, and the click then loads that block into the editor.
                form.stringcurrentdata = form.GetDefaultSettingString().Remove(48, 8).Insert(48, "\u0012\u0003\u00ff\u0005\u0028\u000a\0\0");
                form.SetScreenFromData();
                Ui.Find<Button>(form, "buttonseven").PerformClick();
                Assert.True(Ui.Find<RadioButton>(form, "radioestopandfunction").Checked);
                Assert.True(Ui.Find<RadioButton>(form, "radiomur").Checked);
                Assert.Equal(1M, Ui.Find<NumericUpDown>(form, "numericminimum1").Value);
                Assert.Equal(100M, Ui.Find<NumericUpDown>(form, "numericmaximum1").Value);
                Assert.Equal(5M, Ui.Find<NumericUpDown>(form, "numericramptime1").Value);
                Assert.Equal(1.0M, Ui.Find<NumericUpDown>(form, "numericrampdelay1").Value);
                Assert.Equal(10M, Ui.Find<NumericUpDown>(form, "numericbumptime").Value);
            }
        }

        /// <summary>
        /// Every change in the editor must rewrite the selected button's block and its caption at
        /// once, with no separate apply step.
        /// </summary>
        [Fact]
        public void EditingButtonRewritesItsBytes()
        {
            using (Form1 form = Ui.Start())
            {
                Button button = Ui.Find<Button>(form, "buttonthree");
                button.PerformClick();
                Ui.Find<RadioButton>(form, "radiofunctiononly").Checked = true;
                Ui.Find<RadioButton>(form, "radiolturmin").Checked = true;
                Ui.Find<NumericUpDown>(form, "numericminimum1").Value = 20M;
                Ui.Find<NumericUpDown>(form, "numericmaximum1").Value = 80M;
                Ui.Find<NumericUpDown>(form, "numericramptime1").Value = 4M;
                Ui.Find<NumericUpDown>(form, "numericrampdelay1").Value = 1.5M;
                Ui.Find<NumericUpDown>(form, "numericbumptime").Value = 30M;
                // Offset 16 is button three's block (2 × 8).
                Assert.Equal("\u004e\u0033\u00cc\u0004\u003c\u001e\0\0", form.stringcurrentdata.Substring(16, 8));
                Assert.Equal("3: Latched Toggle Unloader Ramped - Min", button.Text);
                Ui.Find<RadioButton>(form, "radioestoponly").Checked = true;
                // Switching to E-Stop only keeps the first byte and zeroes the other seven.
                Assert.Equal("\u0010\0\0\0\0\0\0\0", form.stringcurrentdata.Substring(16, 8));
                Assert.Equal("3: E-Stop Momentary", button.Text);
            }
        }
    }
}
