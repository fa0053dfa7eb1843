namespace X8Pro.Tests
{
    using System.IO.Ports;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    public class ComPortsTests
    {
        [Fact]
        public void ComPortsDialogListsPortsAndPortBoxIsRefilled()
        {
            // The combo is emptied first, so the last assertion shows the dialog refilled it with
            // the listed ports.
            using (Form1 form = Ui.Start())
            {
                string[] listed = null;
                ComboBox combo = Ui.Find<ComboBox>(form, "combocomport");
                combo.Items.Clear();
                // The list is read while the dialog is still open, because its items are gone once
                // it closes.
                Ui.Answer(() => Ui.Find<Button>(form, "buttonports").PerformClick(), DialogResult.OK, box => listed = Ui.Find<ListBox>(box, "listports").Items.Cast<string>().ToArray());
                Assert.Equal(SerialPort.GetPortNames(), listed);
                Assert.Equal(listed, combo.Items.Cast<string>().ToArray());
            }
        }
    }
}
