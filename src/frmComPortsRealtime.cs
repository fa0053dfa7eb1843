namespace X8Pro
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO.Ports;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that lists the serial port names and polls them once a second, so ports that are
    /// plugged in or removed show up while it is open.
    /// </summary>
    public class frmComPortsRealtime : Form
    {
        private IContainer components;
        private Label labelports;
        private ListBox listports;
        private Button buttonclose;
        /// <summary>
        /// The timer is built with the components container, so disposing the form also disposes
        /// the timer and stops the ticks.
        /// </summary>
        private System.Windows.Forms.Timer timerrefresh;

        public frmComPortsRealtime()
        {
            this.InitializeComponent();
            // Fill the list now, because the timer's first tick only comes one second later.
            this.RefreshPorts();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelports = new Label();
            this.listports = new ListBox();
            this.buttonclose = new Button();
            this.timerrefresh = new System.Windows.Forms.Timer(this.components);
            base.SuspendLayout();
            this.labelports.AutoSize = true;
            this.labelports.Location = new Point(12, 9);
            this.labelports.Name = "labelports";
            this.labelports.Size = new Size(200, 13);
            this.labelports.TabIndex = 0;
            this.labelports.Text = "COM Ports in this computer:";
            this.listports.FormattingEnabled = true;
            this.listports.Location = new Point(12, 28);
            this.listports.Name = "listports";
            this.listports.Size = new Size(260, 160);
            this.listports.TabIndex = 1;
            this.buttonclose.DialogResult = DialogResult.OK;
            this.buttonclose.Location = new Point(197, 196);
            this.buttonclose.Name = "buttonclose";
            this.buttonclose.Size = new Size(75, 24);
            this.buttonclose.TabIndex = 2;
            this.buttonclose.Text = "&Close";
            this.buttonclose.UseVisualStyleBackColor = true;
            this.timerrefresh.Enabled = true;
            this.timerrefresh.Interval = 1000;
            this.timerrefresh.Tick += new EventHandler(this.timerrefresh_Tick);
            base.AcceptButton = this.buttonclose;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonclose;
            base.ClientSize = new Size(284, 232);
            base.Controls.Add(this.labelports);
            base.Controls.Add(this.listports);
            base.Controls.Add(this.buttonclose);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmComPortsRealtime";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "COM Ports";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void timerrefresh_Tick(object sender, EventArgs e)
        {
            this.RefreshPorts();
        }

        /// <summary>
        /// The list is rebuilt only when the names or their order change, so the once-a-second poll
        /// does not clear the user's selection. With no ports, both sides join to an empty string
        /// and the list stays empty.
        /// </summary>
        private void RefreshPorts()
        {
            string[] portnames = SerialPort.GetPortNames();
            string[] listed = new string[this.listports.Items.Count];
            this.listports.Items.CopyTo(listed, 0);
            if (string.Join("\n", portnames) != string.Join("\n", listed))
            {
                this.listports.Items.Clear();
                this.listports.Items.AddRange(portnames);
            }
        }
    }
}
