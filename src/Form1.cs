namespace X8Pro
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.IO.Ports;
    using System.Management;
    using System.Net;
    using System.Net.Mail;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public class Form1 : Form
    {
        private IContainer components;
        private Label label_file;
        private Label labelfile;
        private Label label_com;
        private Button buttonsend;
        /// <summary>
        /// Number (1 to 8) of the button whose record the option controls edit, or -1 until a
        /// button is clicked. The record starts at (intcurrentitem - 1) * 8 in stringcurrentdata,
        /// so button 3 starts at character 16 and button 8 at character 56.
        /// </summary>
        public int intcurrentitem = -1;
        private SerialPort serialPort1;
        private GroupBox groupother1;
        private Label label_maximum1;
        private Label label_minimum1;
        private Label label_ramprate1;
        private RadioButton radiolt;
        private RadioButton radiomomentary;
        private RadioButton radioestoponly;
        private Label label_functions;
        private NumericUpDown numericupdowncomport;
        private NumericUpDown numericmaximum1;
        private NumericUpDown numericminimum1;
        private NumericUpDown numericramptime1;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private RadioButton radiomur;
        private RadioButton radiolatched;
        private Button buttonone;
        private Button buttontwo;
        private Button buttonfour;
        private Button buttonthree;
        private Button buttonsix;
        private Button buttonfive;
        private Button buttoneight;
        private Button buttonseven;
        private RadioButton radiomuf;
        public bool boolitemschanged;
        private ComboBox combocomport;
        private RadioButton radiomfr;
        private Label label_updateavailable;
        private RadioButton radiolturmin;
        private RadioButton radioltfrmin;
        private RadioButton radioltfrlast;
        private RadioButton radiolturlast;
        private NumericUpDown numericrampdelay1;
        private Label label_rampdelay1;
        private Label labelbuttonselected;
        /// <summary>
        /// Set on the first Activated event so the startup work in Form1_Activated runs once, not
        /// every time the window regains focus.
        /// </summary>
        private bool boolactivated;
        /// <summary>
        /// True while DoSelection pushes a stored record into the controls. UpdateCurrent returns
        /// at once while it is set, so the change events raised by that loading do not write the
        /// half-loaded controls back into stringcurrentdata.
        /// </summary>
        private bool boolindoselection;
        private Button buttonget;
        private Button buttonports;
        private NumericUpDown numericbumptime;
        private Label label_bumptime;
        private MenuStrip menuStrip1;
        private GroupBox groupBox1;
        private ToolStripMenuItem dataToolStripMenuItem;
        private ToolStripMenuItem saveFileToolStripMenuItem;
        private ToolStripMenuItem openFileToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem loadDefaultsToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem openUsersGuideToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripMenuItem aboutXProToolStripMenuItem;
        private RadioButton radiofunctiononly;
        private RadioButton radioestopandfunction;
        private RadioButton radiohiddenestop;
        private RadioButton radioltuf;
        private Button btnLoadFile;
        private Button btnSaveFile;
        private Random random = new Random();
        /// <summary>
        /// Window title and message caption built in Form1_Load from the assembly version.
        /// </summary>
        public string stringmessagetitle = "";
        /// <summary>
        /// Path of the settings file last opened or saved; empty when there is none, which makes
        /// the file dialogs start in the Documents folder instead.
        /// </summary>
        public string stringcurrentfile = "";
        /// <summary>
        /// Working settings: 64 characters, each holding one byte value 0 to 255, eight per button.
        /// Every helper that indexes into it first checks for length 64, and UpdateCurrent and
        /// ReplaceChars keep it at that length.
        /// </summary>
        public string stringcurrentdata = "";
        /// <summary>
        /// Path chosen in the save dialog; BrowseForSaveFile clears it first and sets it only when
        /// the user confirms.
        /// </summary>
        public string stringfiletosave = "";
        /// <summary>
        /// Path chosen in the open dialog; BrowseForOpenFile sets it only for a confirmed file that
        /// exists.
        /// </summary>
        public string stringfiletoopen = "";
        /// <summary>
        /// Copy of stringcurrentdata taken whenever data is loaded, received or saved.
        /// PromptToSaveChanges treats any difference between the two strings as unsaved changes.
        /// </summary>
        public string stringnewdata = "";
        /// <summary>
        /// Bytes received from the serial port. serialPort1_DataReceived appends to it on the
        /// port's event thread while SendSettings and GetSettings poll its Length from the UI
        /// thread; each exchange resets it to empty right before writing a command so only that
        /// command's reply is counted.
        /// </summary>
        private byte[] bacomportbuffer = new byte[0];
        /// <summary>
        /// Reads one key from an INI-style file; GetAppSetting uses it with the [Main] section of
        /// the per-user settings file.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// COM port name last stored in the settings file; ActivateLastComPort selects the matching
        /// combo entry when the list is rebuilt.
        /// </summary>
        private string stringlastcomport = "";
        /// <summary>
        /// Raw text of the LastUpdateCheck setting, parsed by Form1_Activated to decide whether an
        /// automatic update check is due.
        /// </summary>
        private string stringlastupdatecheck = "";

        public delegate void DataCOMAcquired(object sender);

        /// <summary>
        /// Builds the controls, makes sure the per-user data folder exists, then migrates older
        /// settings. When the settings file in that folder is missing but an INI file sits next to
        /// the executable, named from the executable path plus a dash, the lowercased machine name
        /// and '.ini', that file is copied into the new location and then deleted.
        /// </summary>
        public Form1()
        {
            this.InitializeComponent();
            // Runs before any settings are read or written, because the settings file lives inside
            // this folder.
            this.VerifyAndCreateAppDataFolders();
            string stringoldinifile = Application.ExecutablePath + "-" + this.GetThisComputerName().ToLower() + ".ini";
            string applicationSettingsFilePath = this.GetApplicationSettingsFilePath();
            FileInfo fiexistingfile = new FileInfo(applicationSettingsFilePath);
            if (!fiexistingfile.Exists)
            {
                FileInfo fitodelete = new FileInfo(stringoldinifile);
                if (fitodelete.Exists)
                {
                    // Copied without overwriting; CopyFileInfo and DeleteFileInfo log problems and
                    // return false instead of throwing, so a failed migration does not stop the
                    // form from opening.
                    this.CopyFileInfo(fitodelete, applicationSettingsFilePath, false);
                    this.DeleteFileInfo(fitodelete);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout: creates every control, places it, wires its events and sets the
        /// numeric limits. These limits match the ranges the conversion helpers clamp to: ramp time
        /// 1 to 16, ramp delay 0 to 5 in steps of 0.5 (decimal bits {5,0,0,65536} mean 5 with one
        /// decimal place), bump time 0 to 99, speed minimum and maximum 1 to the default maximum of
        /// 100. The COM number box, the hidden E-stop radio, the update label and the
        /// selected-button label start invisible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            this.label_file = new Label();
            this.labelfile = new Label();
            this.label_com = new Label();
            this.buttonsend = new Button();
            this.serialPort1 = new SerialPort(this.components);
            this.groupother1 = new GroupBox();
            this.radioltuf = new RadioButton();
            this.radiohiddenestop = new RadioButton();
            this.numericbumptime = new NumericUpDown();
            this.label_bumptime = new Label();
            this.labelbuttonselected = new Label();
            this.numericrampdelay1 = new NumericUpDown();
            this.label_rampdelay1 = new Label();
            this.radioltfrlast = new RadioButton();
            this.radiolturlast = new RadioButton();
            this.radioltfrmin = new RadioButton();
            this.radiolturmin = new RadioButton();
            this.radiomfr = new RadioButton();
            this.numericmaximum1 = new NumericUpDown();
            this.label_maximum1 = new Label();
            this.numericminimum1 = new NumericUpDown();
            this.radiomuf = new RadioButton();
            this.numericramptime1 = new NumericUpDown();
            this.label_minimum1 = new Label();
            this.radiolatched = new RadioButton();
            this.radiomur = new RadioButton();
            this.label_ramprate1 = new Label();
            this.radiolt = new RadioButton();
            this.radiomomentary = new RadioButton();
            this.radioestoponly = new RadioButton();
            this.numericupdowncomport = new NumericUpDown();
            this.label_functions = new Label();
            this.openFileDialog1 = new OpenFileDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.buttonone = new Button();
            this.buttontwo = new Button();
            this.buttonfour = new Button();
            this.buttonthree = new Button();
            this.buttonsix = new Button();
            this.buttonfive = new Button();
            this.buttoneight = new Button();
            this.buttonseven = new Button();
            this.combocomport = new ComboBox();
            this.label_updateavailable = new Label();
            this.buttonget = new Button();
            this.buttonports = new Button();
            this.menuStrip1 = new MenuStrip();
            this.dataToolStripMenuItem = new ToolStripMenuItem();
            this.saveFileToolStripMenuItem = new ToolStripMenuItem();
            this.openFileToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.loadDefaultsToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.openUsersGuideToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.checkForUpdatesToolStripMenuItem = new ToolStripMenuItem();
            this.aboutXProToolStripMenuItem = new ToolStripMenuItem();
            this.groupBox1 = new GroupBox();
            this.radiofunctiononly = new RadioButton();
            this.radioestopandfunction = new RadioButton();
            this.btnLoadFile = new Button();
            this.btnSaveFile = new Button();
            this.groupother1.SuspendLayout();
            ((ISupportInitialize)this.numericbumptime).BeginInit();
            ((ISupportInitialize)this.numericrampdelay1).BeginInit();
            ((ISupportInitialize)this.numericmaximum1).BeginInit();
            ((ISupportInitialize)this.numericminimum1).BeginInit();
            ((ISupportInitialize)this.numericramptime1).BeginInit();
            ((ISupportInitialize)this.numericupdowncomport).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.label_file.AutoSize = true;
            this.label_file.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_file.Location = new Point(165, 38);
            this.label_file.Name = "label_file";
            this.label_file.Size = new Size(26, 13);
            this.label_file.TabIndex = 0;
            this.label_file.Text = "File:";
            this.labelfile.BackColor = SystemColors.Control;
            this.labelfile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelfile.Location = new Point(206, 38);
            this.labelfile.MinimumSize = new Size(25, 10);
            this.labelfile.Name = "labelfile";
            this.labelfile.Size = new Size(476, 21);
            this.labelfile.TabIndex = 1;
            this.labelfile.Click += new EventHandler(this.labelfile_Click);
            this.label_com.AutoSize = true;
            this.label_com.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label_com.Location = new Point(73, 477);
            this.label_com.Name = "label_com";
            this.label_com.Size = new Size(30, 13);
            this.label_com.TabIndex = 4;
            this.label_com.Text = "Port";
            this.buttonsend.Location = new Point(593, 466);
            this.buttonsend.Name = "buttonsend";
            this.buttonsend.Size = new Size(88, 24);
            this.buttonsend.TabIndex = 6;
            this.buttonsend.Text = "&Send Settings";
            this.buttonsend.UseVisualStyleBackColor = true;
            this.buttonsend.Click += new EventHandler(this.buttonsend_Click);
            this.serialPort1.DataReceived += new SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            this.groupother1.Controls.Add(this.radioltuf);
            this.groupother1.Controls.Add(this.radiohiddenestop);
            this.groupother1.Controls.Add(this.numericbumptime);
            this.groupother1.Controls.Add(this.label_bumptime);
            this.groupother1.Controls.Add(this.labelbuttonselected);
            this.groupother1.Controls.Add(this.numericrampdelay1);
            this.groupother1.Controls.Add(this.label_rampdelay1);
            this.groupother1.Controls.Add(this.radioltfrlast);
            this.groupother1.Controls.Add(this.radiolturlast);
            this.groupother1.Controls.Add(this.radioltfrmin);
            this.groupother1.Controls.Add(this.radiolturmin);
            this.groupother1.Controls.Add(this.radiomfr);
            this.groupother1.Controls.Add(this.numericmaximum1);
            this.groupother1.Controls.Add(this.label_maximum1);
            this.groupother1.Controls.Add(this.numericminimum1);
            this.groupother1.Controls.Add(this.radiomuf);
            this.groupother1.Controls.Add(this.numericramptime1);
            this.groupother1.Controls.Add(this.label_minimum1);
            this.groupother1.Controls.Add(this.radiolatched);
            this.groupother1.Controls.Add(this.radiomur);
            this.groupother1.Controls.Add(this.label_ramprate1);
            this.groupother1.Controls.Add(this.radiolt);
            this.groupother1.Controls.Add(this.radiomomentary);
            this.groupother1.Location = new Point(324, 122);
            this.groupother1.Name = "groupother1";
            this.groupother1.Size = new Size(358, 335);
            this.groupother1.TabIndex = 11;
            this.groupother1.TabStop = false;
            this.groupother1.Text = "Select Button Function: ";
            this.radioltuf.AutoSize = true;
            this.radioltuf.Location = new Point(5, 187);
            this.radioltuf.Name = "radioltuf";
            this.radioltuf.Size = new Size(179, 17);
            this.radioltuf.TabIndex = 59;
            this.radioltuf.TabStop = true;
            this.radioltuf.Text = "Latched Toggle Unloader FullOn";
            this.radioltuf.UseVisualStyleBackColor = true;
            this.radioltuf.CheckedChanged += new EventHandler(this.radioltuf_CheckedChanged);
            this.radiohiddenestop.AutoSize = true;
            this.radiohiddenestop.Location = new Point(136, 161);
            this.radiohiddenestop.Name = "radiohiddenestop";
            this.radiohiddenestop.Size = new Size(85, 17);
            this.radiohiddenestop.TabIndex = 58;
            this.radiohiddenestop.TabStop = true;
            this.radiohiddenestop.Text = "XEStop Only";
            this.radiohiddenestop.UseVisualStyleBackColor = true;
            this.radiohiddenestop.Visible = false;
            this.numericbumptime.Location = new Point(269, 171);
            this.numericbumptime.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericbumptime.Name = "numericbumptime";
            this.numericbumptime.Size = new Size(71, 20);
            this.numericbumptime.TabIndex = 57;
            this.numericbumptime.ValueChanged += new EventHandler(this.numericbumptime_ValueChanged);
            this.label_bumptime.AutoSize = true;
            this.label_bumptime.Location = new Point(269, 154);
            this.label_bumptime.Name = "label_bumptime";
            this.label_bumptime.Size = new Size(82, 13);
            this.label_bumptime.TabIndex = 56;
            this.label_bumptime.Text = "Bump Time (ms)";
            this.labelbuttonselected.AutoSize = true;
            this.labelbuttonselected.BackColor = SystemColors.HotTrack;
            this.labelbuttonselected.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelbuttonselected.ForeColor = Color.White;
            this.labelbuttonselected.Location = new Point(133, 31);
            this.labelbuttonselected.Name = "labelbuttonselected";
            this.labelbuttonselected.Size = new Size(101, 13);
            this.labelbuttonselected.TabIndex = 55;
            this.labelbuttonselected.Text = " ** BUTTON 7 **";
            this.labelbuttonselected.TextAlign = ContentAlignment.MiddleLeft;
            this.labelbuttonselected.Visible = false;
            this.numericrampdelay1.DecimalPlaces = 1;
            this.numericrampdelay1.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numericrampdelay1.Location = new Point(269, 110);
            this.numericrampdelay1.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericrampdelay1.Name = "numericrampdelay1";
            this.numericrampdelay1.Size = new Size(71, 20);
            this.numericrampdelay1.TabIndex = 25;
            this.numericrampdelay1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericrampdelay1.ValueChanged += new EventHandler(this.numericrampdelay1_ValueChanged);
            this.label_rampdelay1.AutoSize = true;
            this.label_rampdelay1.Location = new Point(269, 94);
            this.label_rampdelay1.Name = "label_rampdelay1";
            this.label_rampdelay1.Size = new Size(79, 13);
            this.label_rampdelay1.TabIndex = 24;
            this.label_rampdelay1.Text = "Ramp Delay (s)";
            this.radioltfrlast.AutoSize = true;
            this.radioltfrlast.Location = new Point(5, 291);
            this.radioltfrlast.Name = "radioltfrlast";
            this.radioltfrlast.Size = new Size(244, 17);
            this.radioltfrlast.TabIndex = 23;
            this.radioltfrlast.TabStop = true;
            this.radioltfrlast.Text = "Latched Toggle Function Ramped (Start Last):";
            this.radioltfrlast.UseVisualStyleBackColor = true;
            this.radioltfrlast.CheckedChanged += new EventHandler(this.radioltfrlast_CheckedChanged);
            this.radiolturlast.AutoSize = true;
            this.radiolturlast.Location = new Point(5, 239);
            this.radiolturlast.Name = "radiolturlast";
            this.radiolturlast.Size = new Size(246, 17);
            this.radiolturlast.TabIndex = 22;
            this.radiolturlast.TabStop = true;
            this.radiolturlast.Text = "Latched Toggle Unloader Ramped (Start Last):";
            this.radiolturlast.UseVisualStyleBackColor = true;
            this.radiolturlast.CheckedChanged += new EventHandler(this.radiolturlast_CheckedChanged);
            this.radioltfrmin.AutoSize = true;
            this.radioltfrmin.Location = new Point(5, 265);
            this.radioltfrmin.Name = "radioltfrmin";
            this.radioltfrmin.Size = new Size(241, 17);
            this.radioltfrmin.TabIndex = 21;
            this.radioltfrmin.TabStop = true;
            this.radioltfrmin.Text = "Latched Toggle Function Ramped (Start Min):";
            this.radioltfrmin.UseVisualStyleBackColor = true;
            this.radioltfrmin.CheckedChanged += new EventHandler(this.radioltfrmin_CheckedChanged);
            this.radiolturmin.AutoSize = true;
            this.radiolturmin.Location = new Point(5, 213);
            this.radiolturmin.Name = "radiolturmin";
            this.radiolturmin.Size = new Size(243, 17);
            this.radiolturmin.TabIndex = 20;
            this.radiolturmin.TabStop = true;
            this.radiolturmin.Text = "Latched Toggle Unloader Ramped (Start Min):";
            this.radiolturmin.UseVisualStyleBackColor = true;
            this.radiolturmin.CheckedChanged += new EventHandler(this.radiolturmin_CheckedChanged);
            this.radiomfr.AutoSize = true;
            this.radiomfr.Location = new Point(6, 109);
            this.radiomfr.Name = "radiomfr";
            this.radiomfr.Size = new Size(170, 17);
            this.radiomfr.TabIndex = 19;
            this.radiomfr.TabStop = true;
            this.radiomfr.Text = "Momentary Function Ramped: ";
            this.radiomfr.UseVisualStyleBackColor = true;
            this.radiomfr.CheckedChanged += new EventHandler(this.radiomfr_CheckedChanged);
            this.numericmaximum1.Location = new Point(269, 294);
            this.numericmaximum1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericmaximum1.Name = "numericmaximum1";
            this.numericmaximum1.Size = new Size(71, 20);
            this.numericmaximum1.TabIndex = 18;
            this.numericmaximum1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericmaximum1.ValueChanged += new EventHandler(this.numericmaximum1_ValueChanged);
            this.label_maximum1.AutoSize = true;
            this.label_maximum1.Location = new Point(269, 278);
            this.label_maximum1.Name = "label_maximum1";
            this.label_maximum1.Size = new Size(61, 13);
            this.label_maximum1.TabIndex = 9;
            this.label_maximum1.Text = "Speed Max";
            this.numericminimum1.Location = new Point(269, 232);
            this.numericminimum1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericminimum1.Name = "numericminimum1";
            this.numericminimum1.Size = new Size(71, 20);
            this.numericminimum1.TabIndex = 17;
            this.numericminimum1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericminimum1.ValueChanged += new EventHandler(this.numericminimum1_ValueChanged);
            this.radiomuf.AutoSize = true;
            this.radiomuf.Location = new Point(6, 57);
            this.radiomuf.Name = "radiomuf";
            this.radiomuf.Size = new Size(156, 17);
            this.radiomuf.TabIndex = 11;
            this.radiomuf.TabStop = true;
            this.radiomuf.Text = "Momentary Unloader FullOn";
            this.radiomuf.UseVisualStyleBackColor = true;
            this.radiomuf.CheckedChanged += new EventHandler(this.radiomuf_CheckedChanged);
            this.numericramptime1.Location = new Point(269, 49);
            this.numericramptime1.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.numericramptime1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericramptime1.Name = "numericramptime1";
            this.numericramptime1.Size = new Size(71, 20);
            this.numericramptime1.TabIndex = 16;
            this.numericramptime1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericramptime1.ValueChanged += new EventHandler(this.numericramptime1_ValueChanged);
            this.label_minimum1.AutoSize = true;
            this.label_minimum1.Location = new Point(269, 216);
            this.label_minimum1.Name = "label_minimum1";
            this.label_minimum1.Size = new Size(58, 13);
            this.label_minimum1.TabIndex = 7;
            this.label_minimum1.Text = "Speed Min";
            this.radiolatched.AutoSize = true;
            this.radiolatched.Location = new Point(6, 135);
            this.radiolatched.Name = "radiolatched";
            this.radiolatched.Size = new Size(174, 17);
            this.radiolatched.TabIndex = 10;
            this.radiolatched.TabStop = true;
            this.radiolatched.Text = "Latched Toggle Soft Start/Stop";
            this.radiolatched.UseVisualStyleBackColor = true;
            this.radiolatched.CheckedChanged += new EventHandler(this.radiolatched_CheckedChanged);
            this.radiomur.AutoSize = true;
            this.radiomur.Location = new Point(6, 83);
            this.radiomur.Name = "radiomur";
            this.radiomur.Size = new Size(169, 17);
            this.radiomur.TabIndex = 7;
            this.radiomur.TabStop = true;
            this.radiomur.Text = "Momentary Unloader Ramped:";
            this.radiomur.UseVisualStyleBackColor = true;
            this.radiomur.CheckedChanged += new EventHandler(this.radiomur_CheckedChanged);
            this.label_ramprate1.AutoSize = true;
            this.label_ramprate1.Location = new Point(269, 33);
            this.label_ramprate1.Name = "label_ramprate1";
            this.label_ramprate1.Size = new Size(75, 13);
            this.label_ramprate1.TabIndex = 0;
            this.label_ramprate1.Text = "Ramp Time (s)";
            this.radiolt.AutoSize = true;
            this.radiolt.Location = new Point(6, 161);
            this.radiolt.Name = "radiolt";
            this.radiolt.Size = new Size(100, 17);
            this.radiolt.TabIndex = 7;
            this.radiolt.TabStop = true;
            this.radiolt.Text = "Latched Toggle";
            this.radiolt.UseVisualStyleBackColor = true;
            this.radiolt.CheckedChanged += new EventHandler(this.radiolt_CheckedChanged);
            this.radiomomentary.AutoSize = true;
            this.radiomomentary.Location = new Point(6, 31);
            this.radiomomentary.Name = "radiomomentary";
            this.radiomomentary.Size = new Size(77, 17);
            this.radiomomentary.TabIndex = 2;
            this.radiomomentary.TabStop = true;
            this.radiomomentary.Text = "Momentary";
            this.radiomomentary.UseVisualStyleBackColor = true;
            this.radiomomentary.CheckedChanged += new EventHandler(this.radiomomentary_CheckedChanged);
            this.radioestoponly.AutoSize = true;
            this.radioestoponly.Location = new Point(6, 19);
            this.radioestoponly.Name = "radioestoponly";
            this.radioestoponly.Size = new Size(78, 17);
            this.radioestoponly.TabIndex = 9;
            this.radioestoponly.TabStop = true;
            this.radioestoponly.Text = "EStop Only";
            this.radioestoponly.UseVisualStyleBackColor = true;
            this.radioestoponly.CheckedChanged += new EventHandler(this.radioestop_CheckedChanged);
            this.numericupdowncomport.Location = new Point(142, 470);
            this.numericupdowncomport.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericupdowncomport.Name = "numericupdowncomport";
            this.numericupdowncomport.Size = new Size(116, 20);
            this.numericupdowncomport.TabIndex = 15;
            this.numericupdowncomport.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericupdowncomport.Visible = false;
            this.numericupdowncomport.ValueChanged += new EventHandler(this.numericupdowncomport_ValueChanged);
            this.label_functions.AutoSize = true;
            this.label_functions.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_functions.Location = new Point(12, 38);
            this.label_functions.Name = "label_functions";
            this.label_functions.Size = new Size(56, 13);
            this.label_functions.TabIndex = 13;
            this.label_functions.Text = "Functions:";
            this.openFileDialog1.FileName = "openFileDialog1";
            this.buttonone.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonone.Location = new Point(12, 333);
            this.buttonone.Name = "buttonone";
            this.buttonone.Size = new Size(150, 85);
            this.buttonone.TabIndex = 18;
            this.buttonone.UseVisualStyleBackColor = true;
            this.buttonone.Click += new EventHandler(this.buttonone_Click);
            this.buttontwo.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttontwo.Location = new Point(168, 333);
            this.buttontwo.Name = "buttontwo";
            this.buttontwo.Size = new Size(150, 85);
            this.buttontwo.TabIndex = 19;
            this.buttontwo.UseVisualStyleBackColor = true;
            this.buttontwo.Click += new EventHandler(this.buttontwo_Click);
            this.buttonfour.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonfour.Location = new Point(168, 242);
            this.buttonfour.Name = "buttonfour";
            this.buttonfour.Size = new Size(150, 85);
            this.buttonfour.TabIndex = 21;
            this.buttonfour.UseVisualStyleBackColor = true;
            this.buttonfour.Click += new EventHandler(this.buttonfour_Click);
            this.buttonthree.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonthree.Location = new Point(12, 242);
            this.buttonthree.Name = "buttonthree";
            this.buttonthree.Size = new Size(150, 85);
            this.buttonthree.TabIndex = 20;
            this.buttonthree.UseVisualStyleBackColor = true;
            this.buttonthree.Click += new EventHandler(this.buttonthree_Click);
            this.buttonsix.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonsix.Location = new Point(168, 153);
            this.buttonsix.Name = "buttonsix";
            this.buttonsix.Size = new Size(150, 85);
            this.buttonsix.TabIndex = 23;
            this.buttonsix.UseVisualStyleBackColor = true;
            this.buttonsix.Click += new EventHandler(this.buttonsix_Click);
            this.buttonfive.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonfive.Location = new Point(12, 153);
            this.buttonfive.Name = "buttonfive";
            this.buttonfive.Size = new Size(150, 85);
            this.buttonfive.TabIndex = 22;
            this.buttonfive.UseVisualStyleBackColor = true;
            this.buttonfive.Click += new EventHandler(this.buttonfive_Click);
            this.buttoneight.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttoneight.Location = new Point(168, 62);
            this.buttoneight.Name = "buttoneight";
            this.buttoneight.Size = new Size(150, 85);
            this.buttoneight.TabIndex = 25;
            this.buttoneight.UseVisualStyleBackColor = true;
            this.buttoneight.Click += new EventHandler(this.buttoneight_Click);
            this.buttonseven.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonseven.Location = new Point(12, 62);
            this.buttonseven.Name = "buttonseven";
            this.buttonseven.Size = new Size(150, 85);
            this.buttonseven.TabIndex = 24;
            this.buttonseven.UseVisualStyleBackColor = true;
            this.buttonseven.Click += new EventHandler(this.buttonseven_Click);
            this.combocomport.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combocomport.FormattingEnabled = true;
            this.combocomport.Location = new Point(109, 469);
            this.combocomport.Name = "combocomport";
            this.combocomport.Size = new Size(213, 21);
            this.combocomport.TabIndex = 19;
            this.combocomport.SelectedValueChanged += new EventHandler(this.combocomport_SelectedValueChanged);
            this.label_updateavailable.BackColor = Color.Yellow;
            this.label_updateavailable.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_updateavailable.Location = new Point(14, 440);
            this.label_updateavailable.Name = "label_updateavailable";
            this.label_updateavailable.Size = new Size(306, 17);
            this.label_updateavailable.TabIndex = 53;
            this.label_updateavailable.Text = "-- A Program Update is Available -- ";
            this.label_updateavailable.TextAlign = ContentAlignment.MiddleCenter;
            this.label_updateavailable.Visible = false;
            this.buttonget.Location = new Point(506, 466);
            this.buttonget.Name = "buttonget";
            this.buttonget.Size = new Size(81, 24);
            this.buttonget.TabIndex = 55;
            this.buttonget.Text = "&Get Settings";
            this.buttonget.UseVisualStyleBackColor = true;
            this.buttonget.Click += new EventHandler(this.buttonget_Click);
            this.buttonports.Location = new Point(12, 466);
            this.buttonports.Name = "buttonports";
            this.buttonports.Size = new Size(91, 24);
            this.buttonports.TabIndex = 56;
            this.buttonports.Text = "COM &Ports";
            this.buttonports.UseVisualStyleBackColor = true;
            this.buttonports.Click += new EventHandler(this.buttonports_Click);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.dataToolStripMenuItem, this.toolsToolStripMenuItem });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(690, 24);
            this.menuStrip1.TabIndex = 61;
            this.menuStrip1.Text = "menuStrip1";
            this.dataToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.saveFileToolStripMenuItem, this.openFileToolStripMenuItem, this.toolStripMenuItem1, this.loadDefaultsToolStripMenuItem });
            this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
            this.dataToolStripMenuItem.Size = new Size(43, 20);
            this.dataToolStripMenuItem.Text = "&Data";
            this.saveFileToolStripMenuItem.Name = "saveFileToolStripMenuItem";
            this.saveFileToolStripMenuItem.Size = new Size(152, 22);
            this.saveFileToolStripMenuItem.Text = "Save to File";
            this.saveFileToolStripMenuItem.Click += new EventHandler(this.saveFileToolStripMenuItem_Click);
            this.openFileToolStripMenuItem.Name = "openFileToolStripMenuItem";
            this.openFileToolStripMenuItem.Size = new Size(152, 22);
            this.openFileToolStripMenuItem.Text = "Read from File";
            this.openFileToolStripMenuItem.Click += new EventHandler(this.openFileToolStripMenuItem_Click);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(149, 6);
            this.loadDefaultsToolStripMenuItem.Name = "loadDefaultsToolStripMenuItem";
            this.loadDefaultsToolStripMenuItem.Size = new Size(152, 22);
            this.loadDefaultsToolStripMenuItem.Text = "Load Defaults";
            this.loadDefaultsToolStripMenuItem.Click += new EventHandler(this.loadDefaultsToolStripMenuItem_Click);
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.openUsersGuideToolStripMenuItem, this.toolStripMenuItem2, this.checkForUpdatesToolStripMenuItem, this.aboutXProToolStripMenuItem });
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            this.openUsersGuideToolStripMenuItem.Name = "openUsersGuideToolStripMenuItem";
            this.openUsersGuideToolStripMenuItem.Size = new Size(171, 22);
            this.openUsersGuideToolStripMenuItem.Text = "Open User's Guide";
            this.openUsersGuideToolStripMenuItem.Click += new EventHandler(this.openUsersGuideToolStripMenuItem_Click);
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(168, 6);
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new Size(171, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            this.aboutXProToolStripMenuItem.Name = "aboutXProToolStripMenuItem";
            this.aboutXProToolStripMenuItem.Size = new Size(171, 22);
            this.aboutXProToolStripMenuItem.Text = "About X8Pro";
            this.aboutXProToolStripMenuItem.Click += new EventHandler(this.aboutXProToolStripMenuItem_Click);
            this.groupBox1.Controls.Add(this.radiofunctiononly);
            this.groupBox1.Controls.Add(this.radioestopandfunction);
            this.groupBox1.Controls.Add(this.radioestoponly);
            this.groupBox1.Location = new Point(323, 62);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(358, 54);
            this.groupBox1.TabIndex = 62;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Button Type: ";
            this.radiofunctiononly.AutoSize = true;
            this.radiofunctiononly.Location = new Point(234, 19);
            this.radiofunctiononly.Name = "radiofunctiononly";
            this.radiofunctiononly.Size = new Size(90, 17);
            this.radiofunctiononly.TabIndex = 11;
            this.radiofunctiononly.TabStop = true;
            this.radiofunctiononly.Text = "Function Only";
            this.radiofunctiononly.UseVisualStyleBackColor = true;
            this.radiofunctiononly.CheckedChanged += new EventHandler(this.radiofunctiononly_CheckedChanged);
            this.radioestopandfunction.AutoSize = true;
            this.radioestopandfunction.Location = new Point(103, 19);
            this.radioestopandfunction.Name = "radioestopandfunction";
            this.radioestopandfunction.Size = new Size(107, 17);
            this.radioestopandfunction.TabIndex = 10;
            this.radioestopandfunction.TabStop = true;
            this.radioestopandfunction.Text = "EStop + Function";
            this.radioestopandfunction.UseVisualStyleBackColor = true;
            this.radioestopandfunction.CheckedChanged += new EventHandler(this.radioestopandfunction_CheckedChanged);
            this.btnLoadFile.Location = new Point(330, 466);
            this.btnLoadFile.Name = "btnLoadFile";
            this.btnLoadFile.Size = new Size(70, 24);
            this.btnLoadFile.TabIndex = 63;
            this.btnLoadFile.Text = "&Read File";
            this.btnLoadFile.UseVisualStyleBackColor = true;
            this.btnLoadFile.Click += new EventHandler(this.btnLoadFile_Click);
            this.btnSaveFile.Location = new Point(406, 466);
            this.btnSaveFile.Name = "btnSaveFile";
            this.btnSaveFile.Size = new Size(70, 24);
            this.btnSaveFile.TabIndex = 64;
            this.btnSaveFile.Text = "Save &File";
            this.btnSaveFile.UseVisualStyleBackColor = true;
            this.btnSaveFile.Click += new EventHandler(this.btnSaveFile_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(690, 518);
            base.Controls.Add(this.btnSaveFile);
            base.Controls.Add(this.btnLoadFile);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.buttonget);
            base.Controls.Add(this.combocomport);
            base.Controls.Add(this.buttoneight);
            base.Controls.Add(this.buttonseven);
            base.Controls.Add(this.buttonsix);
            base.Controls.Add(this.buttonfive);
            base.Controls.Add(this.buttonfour);
            base.Controls.Add(this.buttonthree);
            base.Controls.Add(this.numericupdowncomport);
            base.Controls.Add(this.buttontwo);
            base.Controls.Add(this.buttonone);
            base.Controls.Add(this.label_functions);
            base.Controls.Add(this.groupother1);
            base.Controls.Add(this.buttonsend);
            base.Controls.Add(this.labelfile);
            base.Controls.Add(this.label_file);
            base.Controls.Add(this.label_updateavailable);
            base.Controls.Add(this.menuStrip1);
            base.Controls.Add(this.buttonports);
            base.Controls.Add(this.label_com);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MainMenuStrip = this.menuStrip1;
            base.MaximizeBox = false;
            base.Name = "Form1";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "X8 Proportional Controller";
            base.Load += new EventHandler(this.Form1_Load);
            base.Activated += new EventHandler(this.Form1_Activated);
            base.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.groupother1.ResumeLayout(false);
            this.groupother1.PerformLayout();
            ((ISupportInitialize)this.numericbumptime).EndInit();
            ((ISupportInitialize)this.numericrampdelay1).EndInit();
            ((ISupportInitialize)this.numericmaximum1).EndInit();
            ((ISupportInitialize)this.numericminimum1).EndInit();
            ((ISupportInitialize)this.numericramptime1).EndInit();
            ((ISupportInitialize)this.numericupdowncomport).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Button shortcut for the Data menu's Read from File item; the null event arguments are
        /// not read by that handler.
        /// </summary>
        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            this.openFileToolStripMenuItem_Click(sender, null);
        }

        /// <summary>
        /// Button shortcut for the Data menu's Save to File item, with the same unsaved-changes
        /// bookkeeping.
        /// </summary>
        private void btnSaveFile_Click(object sender, EventArgs e)
        {
            this.saveFileToolStripMenuItem_Click(sender, null);
        }

        /// <summary>
        /// Each numbered button handler records which 8-byte record is being edited and calls
        /// DoSelection to show it in the option panel; the LineOut text is only a trace marker.
        /// Buttons one to eight use items 1 to 8 in the same way.
        /// </summary>
        private void buttonfive_Click(object sender, EventArgs e)
        {
            this.LineOut("<BUTTON5>");
            this.intcurrentitem = 5;
            this.DoSelection();
        }

        private void buttonfour_Click(object sender, EventArgs e)
        {
            this.LineOut("<BUTTON4>");
            this.intcurrentitem = 4;
            this.DoSelection();
        }

        /// <summary>
        /// Reads the configuration back from the device; GetSettings itself asks about unsaved
        /// changes before anything is overwritten.
        /// </summary>
        private void buttonget_Click(object sender, EventArgs e)
        {
            this.LineOut("<GET>");
            this.GetSettings();
        }

        private void buttoneight_Click(object sender, EventArgs e)
        {
            this.LineOut("<BUTTON8>");
            this.intcurrentitem = 8;
            this.DoSelection();
        }

        private void buttonone_Click(object sender, EventArgs e)
        {
            this.LineOut("<BUTTON1>");
            this.intcurrentitem = 1;
            this.DoSelection();
        }

        /// <summary>
        /// After the port dialog closes, the combo is rebuilt from the port names the system
        /// reports now and the saved port is reselected, so the list matches the ports present at
        /// this moment.
        /// </summary>
        private void buttonports_Click(object sender, EventArgs e)
        {
            new frmComPortsRealtime().ShowDialog();
            // Clearing the items drops the selection; ActivateLastComPort below restores one
            // whenever any port exists.
            this.combocomport.Items.Clear();
            foreach (string str in SerialPort.GetPortNames())
            {
                this.combocomport.Items.Add(str);
            }
            this.stringlastcomport = this.GetAppSetting("LastCOMPort", "");
            this.ActivateLastComPort();
        }

        private void buttonseven_Click(object sender, EventArgs e)
        {
            this.LineOut("<BUTTON7>");
            this.intcurrentitem = 7;
            this.DoSelection();
        }

        private void buttonsix_Click(object sender, EventArgs e)
        {
            this.LineOut("<BUTTON6>");
            this.intcurrentitem = 6;
            this.DoSelection();
        }

        /// <summary>
        /// Sends the current records to the device through the multi-step exchange in SendSettings;
        /// nothing is saved to disk here.
        /// </summary>
        private void buttonsend_Click(object sender, EventArgs e)
        {
            this.LineOut("<SEND>");
            this.SendSettings();
        }

        private void buttonthree_Click(object sender, EventArgs e)
        {
            this.LineOut("<BUTTON3>");
            this.intcurrentitem = 3;
            this.DoSelection();
        }

        private void buttontwo_Click(object sender, EventArgs e)
        {
            this.LineOut("<BUTTON2>");
            this.intcurrentitem = 2;
            this.DoSelection();
        }

        /// <summary>
        /// Selects the combo entry whose name matches the saved port, comparing case-insensitively.
        /// With no saved name or no match it falls back to the first entry, and with an empty list
        /// it does nothing. Example: saved 'com3' with items COM1 and COM3 selects index 1.
        /// Changing the selection raises SelectedValueChanged, which writes the chosen name back to
        /// the settings file.
        /// </summary>
        private void ActivateLastComPort()
        {
            if (this.combocomport.Items.Count > 0)
            {
                if (this.stringlastcomport.Length > 0)
                {
                    int intfound = -1;
                    int intindex = -1;
                    foreach (string str in this.combocomport.Items)
                    {
                        intindex++;
                        // Upper-casing both sides makes 'com3' and 'COM3' compare equal; the loop
                        // stops at the first match.
                        if (this.stringlastcomport.ToUpper().CompareTo(str.ToUpper()) == 0)
                        {
                            intfound = intindex;
                            break;
                        }
                    }
                    if (intfound > -1)
                    {
                        this.combocomport.SelectedIndex = intfound;
                    }
                    else
                    {
                        this.combocomport.SelectedIndex = 0;
                    }
                }
                else
                {
                    this.combocomport.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Startup work that needs the visible window runs on the first activation only: every
        /// option control is disabled until a button is picked, the saved port is reselected, and
        /// unless a skip-flag file exists next to the program a silent update check runs when the
        /// last check is missing, unreadable or older than 168 hours. A newer version only makes
        /// the yellow label visible.
        /// </summary>
        private void Form1_Activated(object sender, EventArgs e)
        {
            if (!this.boolactivated)
            {
                this.boolactivated = true;
                // Section 0 covers all three option groups, so the panel stays inert until a
                // numbered button enables parts of it.
                this.EnableControls(false, 0);
                this.ActivateLastComPort();
                bool boolshutdownprogram = false;
                if (!this.SkipInitialUpdateFlagFileExists())
                {
                    bool boolcheckforupdate = false;
                    this.stringlastupdatecheck = this.GetAppSetting("LastUpdateCheck", "");
                    if (this.IsDate(this.stringlastupdatecheck))
                    {
                        DateTime time = this.ReturnValidDateTime(this.stringlastupdatecheck);
                        // 168 hours is 7 days; for example, a last check at noon on day 1 makes
                        // the next automatic check due after noon on day 8.
                        if (DateTime.Now > time.AddHours(168.0))
                        {
                            boolcheckforupdate = true;
                        }
                    }
                    else
                    {
                        boolcheckforupdate = true;
                    }
                    // Silent mode: failures are only logged and no prompt appears; an empty
                    // installer prefix is passed because no download is offered here.
                    if (boolcheckforupdate && this.CheckForApplicationUpdate(true, "https://www.controls.example/SupportDocs/x8pro-version.txt", "", ref boolshutdownprogram))
                    {
                        this.label_updateavailable.Visible = true;
                    }
                }
                // The form closes during startup only if the update routine asked for shutdown.
                if (boolshutdownprogram)
                {
                    base.Close();
                }
            }
        }

        /// <summary>
        /// Asks about unsaved changes when the window closes. Answer 1 cancels this close and opens
        /// the save dialog, so the user has to close again afterwards; answer 3 cancels; answer 2
        /// lets the close continue.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            int intanswer = this.PromptToSaveChanges();
            if (1 == intanswer)
            {
                e.Cancel = true;
                this.saveFileToolStripMenuItem_Click(null, null);
            }
            else if (3 == intanswer)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Fills the port list, builds the window title from the assembly version and reopens the
        /// last file recorded in the settings. If no file is recorded or it no longer exists, the
        /// defaults are loaded instead. That path runs PromptToSaveChanges, but at this point both
        /// data strings are still empty and equal, so no prompt appears.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            this.combocomport.Items.Clear();
            foreach (string str in SerialPort.GetPortNames())
            {
                this.combocomport.Items.Add(str);
            }
            // Only reads the saved name here; selecting it waits until Form1_Activated, after the
            // form is shown.
            this.stringlastcomport = this.GetAppSetting("LastCOMPort", "");
            bool boolloaddefaults = false;
            this.stringmessagetitle = "X8 Pro Utility " + this.GetApplicationVersionString();
            this.Text = this.stringmessagetitle;
            string appSetting = this.GetAppSetting("LastFile", "");
            if (appSetting.Length > 0)
            {
                if (new FileInfo(appSetting).Exists)
                {
                    this.stringcurrentfile = appSetting;
                    // Both arguments are fields passed by reference, so the loader writes the
                    // checked data straight into stringcurrentdata.
                    this.LoadSettingsFromFile(ref this.stringcurrentfile, ref this.stringcurrentdata);
                    this.labelfile.Text = this.stringcurrentfile;
                    // SetScreenFromData also copies the loaded data into stringnewdata, so a
                    // freshly opened file counts as unchanged.
                    this.SetScreenFromData();
                }
                else
                {
                    boolloaddefaults = true;
                }
            }
            else
            {
                boolloaddefaults = true;
            }
            if (boolloaddefaults)
            {
                this.labelfile.Text = "{none}";
                this.loadDefaultsToolStripMenuItem_Click(null, null);
            }
        }

        /// <summary>
        /// Builds 64 zero characters: eight records whose function code 0 reads as Momentary and
        /// whose parameter bytes are all zero. Used as the fallback whenever data is missing or
        /// malformed.
        /// </summary>
        public string GetDefaultSettingString()
        {
            string str = "";
            for (int i = 1; i < 9; i++)
            {
                // Eight Chr(0) per pass, eight passes (i = 1 to 8), giving exactly 64 characters.
                str = str + this.Chr(0) + this.Chr(0) + this.Chr(0) + this.Chr(0) + this.Chr(0) + this.Chr(0) + this.Chr(0) + this.Chr(0);
            }
            return str;
        }

        /// <summary>
        /// Manual update check: results are shown in message boxes and the installer prefix is
        /// passed so an accepted update can be downloaded. The window closes if the user accepted
        /// the download.
        /// </summary>
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool boolshutdownprogram = false;
            this.CheckForApplicationUpdate(false, "https://www.controls.example/SupportDocs/x8pro-version.txt", "https://www.controls.example/SupportDocs/x8pro-setup.", ref boolshutdownprogram);
            if (boolshutdownprogram)
            {
                base.Close();
            }
        }

        /// <summary>
        /// Downloads a one-line version text a.b.c.d and compares it field by field with the
        /// running assembly's version, returning true when the remote one is newer. With boolsilent
        /// false the user sees the outcome and may start the installer, which sets
        /// boolshutdownprogram; with boolsilent true everything goes only to LineOut. Any
        /// exception, including a malformed version text, results in false.
        /// </summary>
        public bool CheckForApplicationUpdate(bool boolsilent, string stringversionfile, string stringinstallfile, ref bool boolshutdownprogram)
        {
            bool boolupdateavailable = false;
            try
            {
                // The check time is stored before the request, so a failed or offline check still
                // postpones the next automatic one by a week.
                this.SaveAppSetting("LastUpdateCheck", DateTime.Now.ToString());
                this.Refresh();
                Uri requestUri = new Uri(stringversionfile);
                WebRequest request = WebRequest.Create(requestUri);
                request.Credentials = CredentialCache.DefaultCredentials;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // A status description other than 'ok' ends the check with false; the two branches
                // differ only in showing a message or logging it.
                if ((response.StatusDescription.ToLower().CompareTo("ok") != 0) && !boolsilent)
                {
                    this.MsgOut("CheckForApplicationUpdate", "StatusDescription = " + response.StatusDescription);
                    response.Close();
                    return false;
                }
                if ((response.StatusDescription.ToLower().CompareTo("ok") != 0) && boolsilent)
                {
                    this.LineOut("CheckForApplicationUpdate, StatusDescription = " + response.StatusDescription);
                    response.Close();
                    return false;
                }
                Stream responseStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(responseStream);
                // Trim removes the trailing line break the version text usually carries before it
                // is split.
                string strVersionLatest = reader.ReadToEnd().Trim();
                reader.Close();
                responseStream.Close();
                response.Close();
                bool boolnewerversion = false;
                // The text must be exactly four non-empty, all-digit fields: '1.2.3' or '1.2.x.4'
                // throws FormatException, which the catch below turns into false. A digit run too
                // large for int makes int.Parse throw there as well.
                string[] stringparts = strVersionLatest.Split('.');
                if (stringparts.Length != 4)
                {
                    throw new FormatException("Unexpected version format: " + strVersionLatest);
                }
                foreach (string strPart in stringparts)
                {
                    if (strPart.Length == 0)
                    {
                        throw new FormatException("Unexpected version format: " + strVersionLatest);
                    }
                    foreach (char chPart in strPart)
                    {
                        if ((chPart < '0') || (chPart > '9'))
                        {
                            throw new FormatException("Unexpected version format: " + strVersionLatest);
                        }
                    }
                }
                int intmajor = int.Parse(stringparts[0], NumberStyles.Any);
                int intminor = int.Parse(stringparts[1], NumberStyles.Any);
                int intbuild = int.Parse(stringparts[2], NumberStyles.Any);
                int intrevision = int.Parse(stringparts[3], NumberStyles.Any);
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                if (intmajor > version.Major)
                {
                    boolnewerversion = true;
                }
                if ((intmajor == version.Major) && (intminor > version.Minor))
                {
                    boolnewerversion = true;
                }
                if ((intmajor == version.Major) && (intminor == version.Minor) && (intbuild > version.Build))
                {
                    boolnewerversion = true;
                }
                if ((intmajor == version.Major) && (intminor == version.Minor) && (intbuild == version.Build) && (intrevision > version.Revision))
                {
                    boolnewerversion = true;
                }
                if (boolnewerversion && !boolsilent)
                {
                    string text = "There is a newer version of the application available - do you want to download and install it at this time?\r\n\r\nFollow the prompts in the web browser as necessary to download and install the updated application.  A reboot may be necessary if files to be updated are in use during the install.";
                    if (MessageBox.Show(text, "Check for Application Update", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        string stringinstaller = stringinstallfile + strVersionLatest + ".msi";
                        // Line breaks are stripped so an untrimmed response cannot split the
                        // address handed to the browser.
                        stringinstaller = stringinstaller.Replace("\n", "");
                        stringinstaller = stringinstaller.Replace("\r", "");
                        Process.Start("iexplore.exe", stringinstaller);
                        this.LineOut("Check For Application Update, Shutting down the program....");
                        boolshutdownprogram = true;
                    }
                    // True is returned whether or not the user accepted the download, because an
                    // update exists either way.
                    boolupdateavailable = true;
                }
                else if (boolnewerversion && boolsilent)
                {
                    this.LineOut("Check For Application Update, There is a newer version available.");
                    boolupdateavailable = true;
                }
                else
                {
                    if (!boolsilent)
                    {
                        this.MsgOut("Check For Application Update", "Your version is up to date.");
                    }
                    boolupdateavailable = false;
                }
            }
            catch (Exception exception)
            {
                if (!boolsilent)
                {
                    this.MsgOut("Check For Application Update\r\n\r\nstringversionfile: " + stringversionfile + "\r\n\r\nstringinstallfile: " + stringinstallfile, exception);
                }
                else
                {
                    this.LineOut("CheckForApplicationUpdate, stringversionfile = " + stringversionfile + "\r\nstringinstallfile = " + stringinstallfile, exception);
                }
                boolupdateavailable = false;
            }
            return boolupdateavailable;
        }

        /// <summary>
        /// Copies a file to a new path, creating the target folder through mkDirs first. Any
        /// failure, including an existing target when booloverwrite is false, is logged and returns
        /// false instead of throwing.
        /// </summary>
        public bool CopyFileInfo(FileInfo fiexistingfile, string stringnewfile, bool booloverwrite)
        {
            try
            {
                this.LineOut("Copy " + fiexistingfile.FullName + " to " + stringnewfile);
                FileInfo fileInfo = new FileInfo(stringnewfile);
                if (!fileInfo.Directory.Exists && !this.mkDirs(fileInfo.Directory.ToString()))
                {
                    this.LineOut("CopyFileInfo ERROR: Unable to copy file, cannot create target folder ..");
                    return false;
                }
                fiexistingfile.CopyTo(stringnewfile, booloverwrite);
                return true;
            }
            catch (SecurityException exception)
            {
                this.LineOut("CopyFileInfo", exception);
                return false;
            }
            catch (ArgumentNullException exception2)
            {
                this.LineOut("CopyFileInfo", exception2);
                return false;
            }
            catch (ArgumentException exception3)
            {
                this.LineOut("CopyFileInfo", exception3);
                return false;
            }
            catch (PathTooLongException exception4)
            {
                this.LineOut("CopyFileInfo", exception4);
                return false;
            }
            catch (IOException exception5)
            {
                this.LineOut("CopyFileInfo", exception5);
                return false;
            }
            catch (NotSupportedException exception6)
            {
                this.LineOut("CopyFileInfo", exception6);
                return false;
            }
            catch (UnauthorizedAccessException exception7)
            {
                this.LineOut("CopyFileInfo", exception7);
                return false;
            }
            catch (Exception exception8)
            {
                this.LineOut("CopyFileInfoGeneric Exception", exception8);
                return false;
            }
        }

        /// <summary>
        /// Deletes the file and returns true; security, I/O and access errors are logged and give
        /// false, while other exception types reach the caller.
        /// </summary>
        public bool DeleteFileInfo(FileInfo fitodelete)
        {
            try
            {
                this.LineOut("DeleteFileInfo Delete " + fitodelete.FullName);
                fitodelete.Delete();
                return true;
            }
            catch (SecurityException exception)
            {
                this.LineOut("DeleteFileInfo", exception);
                return false;
            }
            catch (IOException exception2)
            {
                this.LineOut("DeleteFileInfo", exception2);
                return false;
            }
            catch (UnauthorizedAccessException exception3)
            {
                this.LineOut("DeleteFileInfo", exception3);
                return false;
            }
        }

        /// <summary>
        /// Maps the function code of record intitem to a caption. The codes combine flags: bit 0x10
        /// adds ESTOP, so every ESTOP entry is its plain code plus 16, for example 12 Latched
        /// Toggle and 28 ESTOP + Latched Toggle, or 130 and 146. Returns an empty string when the
        /// data is not 64 characters or the code is not listed.
        /// </summary>
        public string GetFunctionDescription(string stringdata, int intitem)
        {
            string str = "";
            // Record start: item 1 reads character 0, item 8 reads character 56.
            int intoffset = (intitem - 1) * 8;
            string stringin = "";
            if (64 == stringdata.Length)
            {
                stringin = stringdata.Substring(intoffset, 1);
                switch (this.Asc(stringin))
                {
                    case 0:
                        str = "Momentary";
                        break;

                    case 2:
                        str = "Momentary Unloader Ramped";
                        break;

                    case 3:
                        str = "Momentary Unloader FullOn";
                        break;

                    case 8:
                        str = "Latched Toggle Soft Start/Stop";
                        break;

                    case 12:
                        str = "Latched Toggle";
                        break;

                    case 15:
                        str = "Latched Toggle Unloader FullOn";
                        break;

                    case 16:
                        str = "E-Stop Momentary";
                        break;

                    case 18:
                        str = "ESTOP + Momentary Unloader Ramped";
                        break;

                    case 19:
                        str = "ESTOP + Momentary Unloader FullOn";
                        break;

                    case 24:
                        str = "ESTOP + Latched Toggle Soft Start/Stop";
                        break;

                    case 28:
                        str = "ESTOP + Latched Toggle";
                        break;

                    case 31:
                        str = "ESTOP + Latched Toggle Unloader FullOn";
                        break;

                    case 78:
                        str = "Latched Toggle Unloader Ramped - Min";
                        break;

                    case 94:
                        str = "ESTOP + Latched Toggle Unloader Ramped - Min";
                        break;

                    case 110:
                        str = "Latched Toggle Unloader Ramped - Last";
                        break;

                    case 126:
                        str = "ESTOP + Latched Toggle Unloader Ramped - Last";
                        break;

                    case 130:
                        str = "Momentary Function Ramped";
                        break;

                    case 146:
                        str = "ESTOP + Momentary Function Ramped";
                        break;

                    case 206:
                        str = "Latched Toggle Function Ramped - Min";
                        break;

                    case 222:
                        str = "ESTOP + Latched Toggle Function Ramped - Min";
                        break;

                    case 238:
                        str = "Latched Toggle Function Ramped - Last";
                        break;

                    case 254:
                        str = "ESTOP + Latched Toggle Function Ramped - Last";
                        break;

                    default:
                        this.LineOut("intcode = " + this.Asc(stringin).ToString() + "?? HOW THE HELL DID IT GET HERE");
                        break;
                }
            }
            return str;
        }

        /// <summary>
        /// XOR of every byte, the checksum the device appends to its replies. Example: {0x01, 0x02,
        /// 0x04} gives 0x07; two equal bytes cancel each other, and an empty array gives 0.
        /// </summary>
        public byte GetByteChecksumV1(byte[] sSend)
        {
            byte bytechecksum = 0;
            foreach (byte bytein in sSend)
            {
                bytechecksum = (byte)(bytechecksum ^ bytein);
            }
            return bytechecksum;
        }

        /// <summary>
        /// Returns the current button's function code with the ESTOP bit cleared, or 0 when the
        /// data is not 64 characters. The type radio handlers use it to keep the chosen function
        /// while switching the ESTOP bit on or off.
        /// </summary>
        public int GetFunctionInteger()
        {
            int intoffset = (this.intcurrentitem - 1) * 8;
            int intvalue;
            if (64 == this.stringcurrentdata.Length)
            {
                intvalue = this.Asc(this.stringcurrentdata.Substring(intoffset, 1));
            }
            else
            {
                intvalue = 0;
            }
            // Mask 0xEF clears only bit 0x10: 146 (0x92) becomes 130 (0x82), 28 becomes 12, and
            // ESTOP-only 16 becomes 0.
            return (intvalue & 0xef);
        }

        /// <summary>
        /// Ramp time display value to stored byte: clamped to 1..16 and rounded to a whole number.
        /// Example: 3.6 gives 4, 20 gives 16, 0 gives 1.
        /// </summary>
        private int GetRampTimeAscFromDisplay(decimal decimaldisplay)
        {
            int num = 0;
            decimal num3 = decimaldisplay;
            if (num3 > 16M)
            {
                num3 = 16M;
            }
            if (num3 < 1M)
            {
                num3 = 1M;
            }
            // The clamps before and after rounding keep the result in 1..16 whatever the decimal
            // input.
            num = int.Parse(num3.ToString("0"));
            if (num < 1)
            {
                num = 1;
            }
            if (num > 16)
            {
                num = 16;
            }
            return num;
        }

        /// <summary>
        /// Stored bump byte to display value: clamped to 0..99 and rounded. The byte and the
        /// displayed milliseconds are the same number, so 45 stays 45 and 200 becomes 99.
        /// </summary>
        private decimal GetBumpTimeDisplayFromAsc(decimal decimalasc)
        {
            decimal num = 0M;
            decimal num3 = decimalasc;
            if (num3 > 99M)
            {
                num3 = 99M;
            }
            if (num3 < 0M)
            {
                num3 = 0M;
            }
            num = decimal.Parse(((double)num3).ToString("0"));
            if (num < 0M)
            {
                num = 0M;
            }
            if (num > 99M)
            {
                num = 99M;
            }
            return num;
        }

        /// <summary>
        /// Display bump time to stored byte: clamped to 0..99 and rounded; 150 gives 99.
        /// </summary>
        private int GetBumpTimeAscFromDisplay(decimal decimaldisplay)
        {
            int num = 0;
            decimal num3 = decimaldisplay;
            if (num3 > 99M)
            {
                num3 = 99M;
            }
            if (num3 < 0M)
            {
                num3 = 0M;
            }
            num = int.Parse(num3.ToString("0"));
            if (num < 0)
            {
                num = 0;
            }
            if (num > 99)
            {
                num = 99;
            }
            return num;
        }

        /// <summary>
        /// Stored ramp delay byte to seconds at 40 steps per second, clamped to 0..200 and rounded
        /// to one decimal. Example: 20 gives 0.5, 60 gives 1.5, 250 is first clamped to 200 and
        /// gives 5.0.
        /// </summary>
        private decimal GetRampDelayDisplayFromAsc(decimal decimalasc)
        {
            decimal num = 0M;
            decimal num3 = decimalasc;
            if (num3 > 200M)
            {
                num3 = 200M;
            }
            if (num3 < 0M)
            {
                num3 = 0M;
            }
            // Dividing by 40 turns the 0..200 byte range into the 0..5 second range of the numeric
            // box.
            num = decimal.Parse(((double)num3 / 40.0).ToString("0.0"));
            if (num < 0M)
            {
                num = 0M;
            }
            if (num > 5M)
            {
                num = 5M;
            }
            return num;
        }

        /// <summary>
        /// Seconds to stored byte: clamped to 0..5 and multiplied by 40. Example: 0.5 s gives 20,
        /// 1.5 s gives 60, 5 s gives 200.
        /// </summary>
        private int GetRampDelayAscFromDisplay(decimal decimaldisplay)
        {
            int num = 0;
            decimal num3 = decimaldisplay;
            if (num3 > 5M)
            {
                num3 = 5M;
            }
            if (num3 < 0M)
            {
                num3 = 0M;
            }
            num = int.Parse((40.0 * (double)num3).ToString("0"));
            if (num < 0)
            {
                num = 0;
            }
            if (num > 200)
            {
                num = 200;
            }
            return num;
        }

        /// <summary>
        /// Stored speed byte 1..255 to percent 1..100; the factor is 100/255, the inverse of the
        /// 2.55 used when storing. Example: 102 gives 40, 255 gives 100, and 0 is raised to 1,
        /// whose 0.39 rounds to 0 and is raised again to 1 percent.
        /// </summary>
        private int GetMinMaxFromAsc(int intasc)
        {
            int num = 0;
            int num2 = intasc;
            if (num2 > 0xff)
            {
                num2 = 0xff;
            }
            if (num2 < 1)
            {
                num2 = 1;
            }
            // Rounding to a whole percent means nearby bytes share one display value, so a
            // read-modify-store cycle can shift the stored byte slightly.
            num = int.Parse((0.3921568627450980392156862745 * num2).ToString("0"));
            if (num < 1)
            {
                num = 1;
            }
            if (num > 100)
            {
                num = 100;
            }
            return num;
        }

        /// <summary>
        /// Percent 1..100 to stored byte: multiplied by 2.55 and rounded. Example: 40 gives 102,
        /// 100 gives 255, and 1 gives 3, which reads back as 1 percent.
        /// </summary>
        private int GetMinMaxAscFromDisplay(decimal decimaldisplay)
        {
            int num = 0;
            decimal num3 = decimaldisplay;
            if (num3 > 100M)
            {
                num3 = 100M;
            }
            if (num3 < 1M)
            {
                num3 = 1M;
            }
            num = int.Parse((2.55 * (double)num3).ToString("0"));
            if (num < 1)
            {
                num = 1;
            }
            if (num > 0xff)
            {
                num = 0xff;
            }
            return num;
        }

        /// <summary>
        /// Lowercase two-digit hex of each character followed by a space; characters with codes 65
        /// and 10 give '41 0a '.
        /// </summary>
        private string GetHexForBuffer(string stringin)
        {
            string str = "";
            foreach (char ch in stringin)
            {
                str = str + string.Format("{0:x2}", (int)ch) + " ";
            }
            return str;
        }

        /// <summary>
        /// Shows the full path in a message box, since the fixed-width label may clip a long one.
        /// </summary>
        private void labelfile_Click(object sender, EventArgs e)
        {
            if (this.labelfile.Text.Length > 0)
            {
                this.MsgOut("X8 Proportional Controller", "Current File:\r\n\r\n" + this.labelfile.Text);
            }
        }

        public void LineOut(string stringout)
        {
        }

        /// <summary>
        /// Formats an exception as a header line followed by the function name, message, inner
        /// exception, target method and source, each only when present. Every line is passed to the
        /// one-argument LineOut, and the combined text is returned so MsgOut can show it.
        /// </summary>
        public string LineOut(string stringFunction, Exception e)
        {
            string str = "ERROR ===================================== ";
            string str2 = "";
            this.LineOut(str);
            if (stringFunction != null)
            {
                str2 = "Function:  " + stringFunction;
                str = str + "\r\n" + str2;
                this.LineOut(str2);
            }
            if (e.Message != null)
            {
                str2 = "Error:  " + e.Message;
                str = str + "\r\n" + str2;
                this.LineOut(str2);
            }
            if (e.InnerException != null)
            {
                str2 = "InnerException:  " + e.InnerException.ToString();
                str = str + "\r\n" + str2;
                this.LineOut(str2);
            }
            if (e.TargetSite != null)
            {
                str2 = "TargetSite:  " + e.TargetSite.ToString();
                str = str + "\r\n" + str2;
                this.LineOut(str2);
            }
            if (e.Source != null)
            {
                str2 = "Source:  " + e.Source;
                str = str + "\r\n" + str2;
                this.LineOut(str2);
            }
            return str;
        }

        public void MsgOut(string stringFunction, Exception e)
        {
            this.MsgOut(stringFunction, e, false);
        }

        /// <summary>
        /// Shows the formatted exception text in a message box titled with the function name.
        /// </summary>
        public void MsgOut(string stringFunction, Exception e, bool boolsendemail)
        {
            string str = this.LineOut(stringFunction + "\r\n", e);
            MessageBox.Show(str, stringFunction, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Traces the message and shows it in a warning box titled with the function name.
        /// </summary>
        public void MsgOut(string stringFunction, string stringMessage)
        {
            this.LineOut(stringFunction + " " + stringMessage);
            MessageBox.Show(stringMessage, stringFunction, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        private void numericupdowncomport_ValueChanged(object sender, EventArgs e)
        {
            this.LineOut("COM " + this.numericupdowncomport.Value.ToString());
        }

        /// <summary>
        /// Overwrites the 8-character record starting at intstart in stringcurrentdata with
        /// stringnew, keeping the total at 64. Starts 0 and 56 are the first and last records,
        /// handled as a prefix or suffix splice. Expects stringcurrentdata to be 64 characters and
        /// stringnew to be 8; other lengths change the total or make Substring throw.
        /// </summary>
        public void ReplaceChars(int intstart, int intlen, string stringnew)
        {
            string str = "";
            if (0 == intstart)
            {
                // First record: the new 8 characters followed by characters 8..63 (0x38 is 56
                // characters).
                str = stringnew + this.stringcurrentdata.Substring(8, 0x38);
            }
            else if (0x38 == intstart)
            {
                str = this.stringcurrentdata.Substring(0, 0x38) + stringnew;
            }
            else
            {
                this.LineOut(this.stringcurrentdata.Length.ToString());
                this.DebugHexString(stringnew);
                // Middle record: keeps intstart characters, inserts the new record, then keeps the
                // 64 - intstart - 8 characters after it. Example: button 3 (start 16) keeps 0..15,
                // inserts 8, then keeps 24..63.
                str = this.stringcurrentdata.Substring(0, intstart) + stringnew + this.stringcurrentdata.Substring(intstart + 8, (0x40 - intstart) - 8);
                this.LineOut(str.Length.ToString());
            }
            this.stringcurrentdata = str;
            this.LineOut("CURRENT DATA FROM REPLACED CHARS - 2");
            this.DebugHexString(this.stringcurrentdata);
        }

        /// <summary>
        /// Normalises settings text received from the device: null or fewer than 64 characters
        /// becomes the default string, and anything longer is cut to its first 64 characters.
        /// </summary>
        public void LoadSettingsFromString(ref string stringsettings)
        {
            if (stringsettings == null)
            {
                stringsettings = this.GetDefaultSettingString();
                this.LineOut("SETTINGS FROM DEFAULT - 2");
                this.DebugHexString(stringsettings);
            }
            else if (stringsettings.Length >= 64)
            {
                stringsettings = stringsettings.Substring(0, 64);
                this.LineOut("SETTINGS FROM 64-BYTE LINE - 3");
                this.DebugHexString(stringsettings);
            }
            else
            {
                stringsettings = this.GetDefaultSettingString();
                this.LineOut("SETTINGS FROM DEFAULT - 4");
                this.DebugHexString(stringsettings);
            }
        }

        /// <summary>
        /// Reads one length-prefixed string written by BinaryWriter.Write(string) and turns it into
        /// a 64-character settings string. Longer text is cut to 64 and rejected as a whole if any
        /// character is outside 0..255; a 32-character file uses an older four-byte-per-button
        /// layout and is widened; any other length, or a read failure, yields the defaults. Errors
        /// opening the file are not caught here and reach the caller.
        /// </summary>
        public void LoadSettingsFromFile(ref string stringfile, ref string stringsettings)
        {
            string stringread = null;
            // BinaryReader decodes the string as UTF-8, so decoded characters can have codes above
            // 255.
            BinaryReader reader = new BinaryReader(File.Open(stringfile, FileMode.Open));
            try
            {
                stringread = reader.ReadString();
            }
            catch (Exception exception)
            {
                this.MsgOut("LoadSettingsFromFile", exception);
            }
            reader.Close();
            if (stringread == null)
            {
                stringread = this.GetDefaultSettingString();
            }
            else if (stringread.Length >= 64)
            {
                stringread = stringread.Substring(0, 64);
                string stringchecked = "";
                string stringinvalid = "";
                for (int i = 0; i < 64; i++)
                {
                    int intchar = this.Asc(stringread.Substring(i, 1));
                    // Out-of-range characters are listed and replaced by zero in a copy; any
                    // replacement makes the copy differ from the original, which rejects the whole
                    // file below.
                    if ((intchar > 255) || (intchar < 0))
                    {
                        string stringinvalidchar = "#" + i + " = " + intchar + " {Should be 0<=X<=255}";
                        this.LineOut("LoadSettingsFromFile " + stringinvalidchar);
                        stringinvalid = stringinvalid + stringinvalidchar + "\r\n";
                        stringchecked = stringchecked + this.Chr(0);
                    }
                    else
                    {
                        stringchecked = stringchecked + stringread.Substring(i, 1);
                    }
                }
                // Rejection is all or nothing: one bad character loads the defaults rather than a
                // partly corrected record set.
                if (stringchecked.CompareTo(stringread) != 0)
                {
                    this.MsgOut("LoadSettingsFromFile", "The data file has invalid data and cannot be loaded.\r\nInvalid Characters: \r\n" + stringinvalid);
                    stringread = this.GetDefaultSettingString();
                }
            }
            else if (32 == stringread.Length)
            {
                string stringwidened = "";
                for (int j = 0; j < 8; j++)
                {
                    stringwidened = stringwidened + stringread.Substring(j * 4, 4) + this.Chr(0) + this.Chr(0) + this.Chr(0) + this.Chr(0);
                }
                // The widened text is written back to the same file, so the conversion happens
                // only once.
                BinaryWriter writer = new BinaryWriter(File.Open(stringfile, FileMode.Create));
                writer.Write(stringwidened);
                writer.Close();
                stringread = stringwidened;
            }
            else
            {
                stringread = this.GetDefaultSettingString();
            }
            // When the caller passes stringcurrentdata by reference, this assignment replaces the
            // working data directly.
            stringsettings = stringread;
            this.LineOut("SETTINGS FROM LINE - 1");
            this.DebugHexString(stringsettings);
        }

        /// <summary>
        /// Writes the settings as one length-prefixed string, replacing any existing file;
        /// LoadSettingsFromFile reads the same format back.
        /// </summary>
        public void SaveSettingsToFile(string stringfile, string stringsettings)
        {
            BinaryWriter writer = new BinaryWriter(File.Open(stringfile, FileMode.Create));
            writer.Write(stringsettings);
            writer.Close();
        }

        /// <summary>
        /// Sends the settings in up to four exchanges, each opening the port, clearing
        /// bacomportbuffer, writing a command, polling for the reply and closing the port. First
        /// 'ABC' with the first four bytes of every record must be echoed as 34 bytes with a
        /// matching XOR checksum. Then 'V' probes the device: silence ends there as verified, one
        /// byte leads to 'DEF' with all 64 bytes, expected back as 66 bytes. If a stored code
        /// combines ESTOP with a function, 'Q' checks that the device supports it.
        /// </summary>
        public void SendSettings()
        {
            // Without any port in the list no selection exists, so the exchange cannot start.
            if (0 == this.combocomport.Items.Count)
            {
                this.MsgOut("Send Settings", "There are no COM ports in this computer.");
            }
            else if (this.OpenSerialPort(this.serialPort1))
            {
                // Cleared right before the command so bytes left from earlier traffic are not
                // counted as this reply.
                this.bacomportbuffer = new byte[0];
                if (!this.WriteToSerialPort("ABC"))
                {
                    this.CloseSerialPort(this.serialPort1);
                }
                else
                {
                    string stringversion1data = "";
                    for (int i = 1; i < 9; i++)
                    {
                        // Short record: only the first four characters of each 8-character record,
                        // so button 2 contributes characters 8..11, for 32 bytes in all.
                        stringversion1data = stringversion1data + this.stringcurrentdata.Substring((i - 1) * 8, 4);
                    }
                    // Written as raw bytes because codes above 127, such as 0xEE, would not
                    // survive the ASCII text encoding the SerialPort string overload uses by
                    // default.
                    byte[] batowrite = this.StringToByteArray(stringversion1data);
                    if (!this.WriteToSerialPort(batowrite, 0, batowrite.GetUpperBound(0) + 1))
                    {
                        this.CloseSerialPort(this.serialPort1);
                    }
                    else
                    {
                        int intwait = 0;
                        // Polls every 10 ms for up to 500 rounds, about 5 seconds, stopping early
                        // once 34 bytes have arrived. DoEvents keeps the window responsive while
                        // the receive handler fills the buffer on its own thread.
                        while ((intwait < 500) && (this.bacomportbuffer.Length < 0x22))
                        {
                            intwait++;
                            Application.DoEvents();
                            Thread.Sleep(10);
                            Application.DoEvents();
                        }
                        this.CloseSerialPort(this.serialPort1);
                        bool boolproceed = false;
                        // No bytes at all means the device did not answer; the later stages are
                        // skipped because boolproceed stays false.
                        if (0 == this.bacomportbuffer.Length)
                        {
                            this.MsgOut("Send Version 1 Settings", "There was no response.");
                        }
                        else
                        {
                            string stringbytes = "Bytes Sent (" + batowrite.Length + "): " + this.ByteArrayToHexStringWithPad(batowrite).ToUpper() + "\r\n\r\nBytes Received (" + this.bacomportbuffer.Length + "): " + this.ByteArrayToHexStringWithPad(this.bacomportbuffer).ToUpper() + "\r\n\r\n";
                            if (0x22 != this.bacomportbuffer.Length)
                            {
                                this.MsgOut("Send Version 1 Settings", "Incorrect Byte Count in Response!\r\n\r\n" + stringbytes);
                            }
                            else
                            {
                                // Reply layout: byte 0 is not checked, bytes 1..32 are the echoed
                                // data and byte 33 is their XOR checksum.
                                byte[] badata = this.ByteArraySubarray(this.bacomportbuffer, 1, 0x20);
                                byte[] bachecksumbyte = this.ByteArraySubarray(this.bacomportbuffer, 0x21, 1);
                                byte[] baxorchecksum = new byte[] { this.GetByteChecksumV1(badata) };
                                if (baxorchecksum[0] != bachecksumbyte[0])
                                {
                                    this.MsgOut("Send Version 1 Settings", "Checksum error: HEX(XORChecksumOfBytes)=" + this.ByteArrayToHexStringWithPad(baxorchecksum).ToUpper() + ", HEX(CheckumByte)=" + this.ByteArrayToHexStringWithPad(bachecksumbyte).ToUpper() + "\r\n\r\n" + stringbytes);
                                }
                                else
                                {
                                    boolproceed = true;
                                }
                            }
                        }
                        if (boolproceed)
                        {
                            if (!this.OpenSerialPort(this.serialPort1))
                            {
                                return;
                            }
                            this.bacomportbuffer = new byte[0];
                            if (!this.WriteToSerialPort("V"))
                            {
                                this.CloseSerialPort(this.serialPort1);
                                return;
                            }
                            intwait = 0;
                            // Up to 250 rounds of 10 ms, about 2.5 seconds, waiting for a single
                            // byte.
                            while ((intwait < 250) && (this.bacomportbuffer.Length < 1))
                            {
                                intwait++;
                                Application.DoEvents();
                                Thread.Sleep(10);
                                Application.DoEvents();
                            }
                            this.CloseSerialPort(this.serialPort1);
                            boolproceed = false;
                            // Silence after 'V' is taken as success for a device without the newer
                            // command set, and the 64-byte stage is skipped; exactly one byte
                            // moves on to it, any other count is reported.
                            if (0 == this.bacomportbuffer.Length)
                            {
                                this.MsgOut("Send Version 1 Settings", "Settings Verifed!");
                            }
                            else if (1 != this.bacomportbuffer.Length)
                            {
                                this.MsgOut("Send Version Request", "Incorrect Byte Count in Response!\r\n\r\n" + this.bacomportbuffer.Length.ToString());
                            }
                            else
                            {
                                boolproceed = true;
                            }
                        }
                        if (boolproceed)
                        {
                            if (!this.OpenSerialPort(this.serialPort1))
                            {
                                return;
                            }
                            this.bacomportbuffer = new byte[0];
                            if (!this.WriteToSerialPort("DEF"))
                            {
                                this.CloseSerialPort(this.serialPort1);
                                return;
                            }
                            // Full record set this time: all 64 characters as raw bytes, including
                            // the parameter bytes 4..7 of each record.
                            batowrite = this.StringToByteArray(this.stringcurrentdata);
                            if (!this.WriteToSerialPort(batowrite, 0, batowrite.GetUpperBound(0) + 1))
                            {
                                this.CloseSerialPort(this.serialPort1);
                                return;
                            }
                            intwait = 0;
                            // Waits for 66 bytes: one leading byte, the 64 echoed bytes and the
                            // checksum.
                            while ((intwait < 500) && (this.bacomportbuffer.Length < 0x42))
                            {
                                intwait++;
                                Application.DoEvents();
                                Thread.Sleep(10);
                                Application.DoEvents();
                            }
                            this.CloseSerialPort(this.serialPort1);
                            boolproceed = false;
                            if (0 == this.bacomportbuffer.Length)
                            {
                                this.MsgOut("Send Version 2 Settings", "There was no response.");
                            }
                            else
                            {
                                string stringbytes = "Bytes Sent (" + batowrite.Length + "): " + this.ByteArrayToHexStringWithPad(batowrite).ToUpper() + "\r\n\r\nBytes Received (" + this.bacomportbuffer.Length + "): " + this.ByteArrayToHexStringWithPad(this.bacomportbuffer).ToUpper() + "\r\n\r\n";
                                if (0x42 != this.bacomportbuffer.Length)
                                {
                                    this.MsgOut("Send Version 2 Settings", "Incorrect Byte Count in Response!\r\n\r\n" + stringbytes);
                                }
                                else
                                {
                                    // Same layout as the short reply with 64 data bytes: byte 0
                                    // unchecked, bytes 1..64 data, byte 65 the XOR of those 64.
                                    byte[] badata = this.ByteArraySubarray(this.bacomportbuffer, 1, 0x40);
                                    byte[] bachecksumbyte = this.ByteArraySubarray(this.bacomportbuffer, 0x41, 1);
                                    byte[] baxorchecksum = new byte[] { this.GetByteChecksumV1(badata) };
                                    if (baxorchecksum[0] != bachecksumbyte[0])
                                    {
                                        this.MsgOut("Send Version 2 Settings", "Checksum error: HEX(XORChecksumOfBytes)=" + this.ByteArrayToHexStringWithPad(baxorchecksum).ToUpper() + ", HEX(CheckumByte)=" + this.ByteArrayToHexStringWithPad(bachecksumbyte).ToUpper() + "\r\n\r\n" + stringbytes);
                                    }
                                    else
                                    {
                                        this.MsgOut("Send Version 2 Settings", "Settings Verifed!");
                                    }
                                }
                            }
                            bool boolestopfunction = false;
                            // Scans each record's function code in the reply at 1 + 8 * j, because
                            // byte 0 precedes the data. A code with bit 0x10 set and above 0x10 is
                            // ESTOP combined with a function, while plain 16 is ESTOP only and
                            // does not count: 146 matches, 16 and 130 do not. The loop stops early
                            // on a short reply.
                            for (int j = 0; (j < 8) && (((j * 8) + 1) < this.bacomportbuffer.Length); j++)
                            {
                                int intfunction = this.bacomportbuffer[(j * 8) + 1];
                                if (((intfunction & 0x10) > 0) && (intfunction > 0x10))
                                {
                                    boolestopfunction = true;
                                }
                            }
                            // Only devices holding a combined code are asked; otherwise the
                            // exchange ends after the verification message.
                            if (boolestopfunction)
                            {
                                if (!this.OpenSerialPort(this.serialPort1))
                                {
                                    return;
                                }
                                this.bacomportbuffer = new byte[0];
                                if (!this.WriteToSerialPort("Q"))
                                {
                                    this.CloseSerialPort(this.serialPort1);
                                    return;
                                }
                                intwait = 0;
                                while ((intwait < 250) && (this.bacomportbuffer.Length < 1))
                                {
                                    intwait++;
                                    Application.DoEvents();
                                    Thread.Sleep(10);
                                    Application.DoEvents();
                                }
                                this.CloseSerialPort(this.serialPort1);
                                // No answer to 'Q' is reported as a device that lacks the combined
                                // ESTOP functions; any answer is accepted without further checks.
                                if (0 == this.bacomportbuffer.Length)
                                {
                                    this.MsgOut("Confirm Version 3 Settings", "ESTOP Error:  At least 1 function is configured to also perform ESTOP\r\n\r\nand your X8Pro does not support the 'ESTOP + Function' settings.\r\n\r\nThe X8Pro will perform as normal, however to use the ESTOP-combined functions you must upgrade the X8 Pro.");
                                }
                            }
                        }
                        // Cleared so bytes from this exchange cannot be mistaken for the start of
                        // the next reply.
                        this.bacomportbuffer = new byte[0];
                    }
                }
            }
        }

        /// <summary>
        /// Reads the configuration from the device after the usual unsaved-changes prompt. 'W'
        /// probes the version: one byte means the newer protocol, silence means an older one, and
        /// any other count is an error. Older devices get a 'V' probe whose every outcome ends in
        /// an explanatory error message. Newer devices answer 'GHI' with 64 data bytes plus an XOR
        /// checksum byte, which replace stringcurrentdata and refresh the screen.
        /// </summary>
        public void GetSettings()
        {
            if (0 == this.combocomport.Items.Count)
            {
                this.MsgOut("Get Settings", "There are no COM ports in this computer.");
            }
            else
            {
                bool boolversion3 = false;
                bool boololderversion = false;
                bool boolproceed = false;
                string stringmessage = "";
                int intwait = 0;
                // Answer 1 saves first and continues, 2 continues, anything else ends without
                // touching the port.
                int intanswer = this.PromptToSaveChanges();
                if (1 == intanswer)
                {
                    this.saveFileToolStripMenuItem_Click(null, null);
                    boolproceed = true;
                }
                else if (2 == intanswer)
                {
                    boolproceed = true;
                }
                if (boolproceed)
                {
                    if (!this.OpenSerialPort(this.serialPort1))
                    {
                        return;
                    }
                    this.bacomportbuffer = new byte[0];
                    // Single-letter probe; only the number of reply bytes is used, not their
                    // value.
                    if (!this.WriteToSerialPort("W"))
                    {
                        this.CloseSerialPort(this.serialPort1);
                        return;
                    }
                    intwait = 0;
                    while ((intwait < 250) && (this.bacomportbuffer.Length < 1))
                    {
                        intwait++;
                        Application.DoEvents();
                        Thread.Sleep(10);
                        Application.DoEvents();
                    }
                    this.CloseSerialPort(this.serialPort1);
                    boolversion3 = false;
                    // The three reply counts choose the path: 0 sets boololderversion, 1 sets
                    // boolversion3, more than 1 is reported and neither path runs.
                    if (0 == this.bacomportbuffer.Length)
                    {
                        boololderversion = true;
                    }
                    else if (1 != this.bacomportbuffer.Length)
                    {
                        stringmessage = "Error 3501: Incorrect Byte Count in Version 3 Status Response: " + this.bacomportbuffer.Length.ToString() + " byte(s).\r\n\r\n";
                        stringmessage = stringmessage + "  " + this.ByteArrayToHexStringWithPad(this.bacomportbuffer).ToUpper();
                        this.MsgOut("Get Settings Request V3", stringmessage);
                    }
                    else
                    {
                        boolversion3 = true;
                    }
                    // Older devices cannot report settings; the 'V' probe only decides which
                    // explanation the user sees.
                    if (boololderversion)
                    {
                        if (!this.OpenSerialPort(this.serialPort1))
                        {
                            return;
                        }
                        this.bacomportbuffer = new byte[0];
                        if (!this.WriteToSerialPort("V"))
                        {
                            this.CloseSerialPort(this.serialPort1);
                            return;
                        }
                        intwait = 0;
                        while ((intwait < 250) && (this.bacomportbuffer.Length < 1))
                        {
                            intwait++;
                            Application.DoEvents();
                            Thread.Sleep(10);
                            Application.DoEvents();
                        }
                        this.CloseSerialPort(this.serialPort1);
                        boolversion3 = false;
                        if (0 == this.bacomportbuffer.Length)
                        {
                            stringmessage = "Error 2500: No Response from X8Pro .. either there is a connection problem, OR\r\nthe software in the the X8Pro does not support the 'Get Settings' command.\r\n\r\nCheck the X8Pro connections and try again.";
                            this.MsgOut("Get Settings Request V2", stringmessage);
                        }
                        else if (1 != this.bacomportbuffer.Length)
                        {
                            stringmessage = "Error 2501: Incorrect Byte Count in Version 2 Status Response: " + this.bacomportbuffer.Length.ToString() + " byte(s).\r\n\r\n";
                            stringmessage = stringmessage + "  " + this.ByteArrayToHexStringWithPad(this.bacomportbuffer).ToUpper();
                            this.MsgOut("Get Settings Request V2", stringmessage);
                        }
                        else
                        {
                            stringmessage = "Error 2502: Version 2 of the X8 Receiver does not support the 'Get Settings' command.";
                            this.MsgOut("Get Settings Request V2", stringmessage);
                        }
                    }
                    else if (boolversion3)
                    {
                        if (!this.OpenSerialPort(this.serialPort1))
                        {
                            return;
                        }
                        this.bacomportbuffer = new byte[0];
                        // Waits up to about 5 seconds for 65 bytes.
                        if (!this.WriteToSerialPort("GHI"))
                        {
                            this.CloseSerialPort(this.serialPort1);
                            return;
                        }
                        intwait = 0;
                        while ((intwait < 500) && (this.bacomportbuffer.Length < 0x41))
                        {
                            intwait++;
                            Application.DoEvents();
                            Thread.Sleep(10);
                            Application.DoEvents();
                        }
                        this.CloseSerialPort(this.serialPort1);
                        boolversion3 = false;
                        if (0 == this.bacomportbuffer.Length)
                        {
                            stringmessage = "Error 3503: There was no response to the V3 GetSettings Command.\r\n\r\nCheck the X8Pro connections and try again.";
                            this.MsgOut("Get Settings Request V3", stringmessage);
                        }
                        else if (0x41 != this.bacomportbuffer.Length)
                        {
                            stringmessage = "Error 3504: Incorrect Byte Count in Version 3 Get Settings Request: " + this.bacomportbuffer.Length.ToString() + " byte(s).\r\n\r\n";
                            stringmessage = stringmessage + "  " + this.ByteArrayToHexStringWithPad(this.bacomportbuffer).ToUpper();
                            this.MsgOut("Get Settings Request V3", stringmessage);
                        }
                        else
                        {
                            // Unlike the replies in SendSettings this one has no leading byte:
                            // data is bytes 0..63 and the checksum is byte 64.
                            byte[] badata = this.ByteArraySubarray(this.bacomportbuffer, 0, 0x40);
                            byte[] bachecksumbyte = this.ByteArraySubarray(this.bacomportbuffer, 0x40, 1);
                            byte[] baxorchecksum = new byte[] { this.GetByteChecksumV1(badata) };
                            if (baxorchecksum[0] != bachecksumbyte[0])
                            {
                                stringmessage = "Error 3505: Checksum error: HEX(XORChecksumOfBytes)=" + this.ByteArrayToHexStringWithPad(baxorchecksum).ToUpper() + ", HEX(CheckumByte)=" + this.ByteArrayToHexStringWithPad(bachecksumbyte).ToUpper();
                                this.MsgOut("Get Settings Request V3", stringmessage);
                            }
                            else
                            {
                                this.LineOut("Reading V3 Settings, please wait ..");
                                // Bytes become characters with the same codes, the form
                                // stringcurrentdata uses.
                                string stringsettings = this.ByteArrayToString(badata);
                                this.LoadSettingsFromString(ref stringsettings);
                                if (64 == stringsettings.Length)
                                {
                                    this.stringcurrentdata = stringsettings;
                                    this.LineOut("CURRENT DATA FROM RECEIVER - 3");
                                    this.DebugHexString(this.stringcurrentdata);
                                    // SetScreenFromData sets stringnewdata equal to the received
                                    // data, so the received settings count as unchanged until
                                    // edited.
                                    this.SetScreenFromData();
                                    this.MsgOut("Get Version 3 Settings", "Read Settings Complete!");
                                }
                                else
                                {
                                    stringmessage = "Error 3506: LoadSettingsFromString() Length Error";
                                    this.MsgOut("Get Version 3 Settings", stringmessage);
                                }
                            }
                        }
                    }
                    // Emptied on every path that got this far, so stale bytes do not reach the
                    // next command.
                    this.bacomportbuffer = new byte[0];
                }
            }
        }

        /// <summary>
        /// Two uppercase hex digits per byte, each followed by a space. Example: {10, 255} gives
        /// '0A FF '.
        /// </summary>
        public string ByteArrayToHexStringWithPad(byte[] data)
        {
            StringBuilder builder = new StringBuilder(data.Length * 3);
            foreach (byte num in data)
            {
                builder.Append(Convert.ToString(num, 0x10).PadLeft(2, '0').PadRight(3, ' '));
            }
            return builder.ToString().ToUpper();
        }

        /// <summary>
        /// One character per byte with a code equal to the byte value; the inverse of
        /// StringToByteArray.
        /// </summary>
        public string ByteArrayToString(byte[] byteArray)
        {
            string str = "";
            for (int i = 0; i < byteArray.Length; i++)
            {
                str = str + this.Chr(byteArray[i]);
            }
            return str;
        }

        /// <summary>
        /// New array holding all bytes of a followed by all bytes of b.
        /// </summary>
        public byte[] ByteArrayConcatenate(byte[] a, byte[] b)
        {
            byte[] dst = new byte[a.Length + b.Length];
            Buffer.BlockCopy(a, 0, dst, 0, a.Length);
            Buffer.BlockCopy(b, 0, dst, a.Length, b.Length);
            return dst;
        }

        /// <summary>
        /// Copies intlength bytes starting at intstart. If that range runs past the source, the
        /// error is logged and the zero-filled array is still returned, so callers see zeros rather
        /// than an exception.
        /// </summary>
        public byte[] ByteArraySubarray(byte[] a, int intstart, int intlength)
        {
            byte[] dst = new byte[intlength];
            try
            {
                Buffer.BlockCopy(a, intstart, dst, 0, intlength);
            }
            catch (Exception exception)
            {
                this.LineOut("ByteArraySubarray", exception);
            }
            return dst;
        }

        /// <summary>
        /// Each character code becomes one byte; a code above 255 makes byte.Parse throw
        /// OverflowException, so the input must be settings-style text.
        /// </summary>
        public byte[] StringToByteArray(string str)
        {
            byte[] buffer = new byte[str.Length];
            for (int i = 0; i < str.Length; i++)
            {
                int num2 = this.Asc(str.Substring(i, 1));
                buffer[i] = byte.Parse(num2.ToString());
            }
            return buffer;
        }

        /// <summary>
        /// Creates the per-user data folder through mkDirs when it is missing; exceptions are
        /// logged and give false.
        /// </summary>
        public bool VerifyAndCreateAppDataFolders()
        {
            try
            {
                if (!new DirectoryInfo(this.GetApplicationDataFolderPath()).Exists)
                {
                    this.mkDirs(this.GetApplicationDataFolderPath());
                }
                return true;
            }
            catch (Exception exception)
            {
                this.LineOut("VerifyAndCreateAppDataFolders", exception);
                return false;
            }
        }

        /// <summary>
        /// Creates every folder along a path by cutting it at each backslash. Example: 'C:\Data\X8'
        /// gets a trailing backslash, then the prefixes 'C:', 'C:\Data' and 'C:\Data\X8' are
        /// checked in turn and missing ones are created. A path beginning with a backslash finds it
        /// at index 0, so the loop does not run and true is returned.
        /// </summary>
        public bool mkDirs(string sPath)
        {
            if (!sPath.EndsWith(@"\"))
            {
                sPath = string.Format(@"{0}\", sPath);
            }
            try
            {
                int index = sPath.IndexOf(@"\");
                while (index > 0)
                {
                    string path = sPath.Substring(0, index);
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    // Continues searching after the current backslash, so each prefix is one
                    // folder longer than the previous.
                    index = sPath.IndexOf(@"\", index + 1);
                }
            }
            catch (Exception exception)
            {
                this.LineOut("mkDirs", exception);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reconfigures and opens the given port on the name selected in the combo: 9600 baud
        /// (0x2580), 8 data bits, no parity, one stop bit, DTR and RTS off, a 4096-byte read buffer
        /// and a receive threshold of one byte so DataReceived fires as soon as anything arrives.
        /// Returns false with a message when nothing is selected or opening fails.
        /// </summary>
        private bool OpenSerialPort(SerialPort sspport)
        {
            if (this.combocomport.SelectedItem == null)
            {
                this.MsgOut("OpenSerialPort", "NO SERIAL PORT IS SELECTED, CANNOT CONTINUE!");
                return false;
            }
            try
            {
                // An open port is closed first, because the port name cannot be changed while it
                // is open.
                if (sspport.IsOpen)
                {
                    sspport.Close();
                }
                sspport.PortName = this.combocomport.SelectedItem.ToString();
                sspport.BaudRate = 0x2580;
                sspport.Parity = Parity.None;
                sspport.DataBits = 8;
                sspport.StopBits = StopBits.One;
                sspport.ReadBufferSize = 0x1000;
                sspport.DtrEnable = false;
                sspport.RtsEnable = false;
                sspport.ReceivedBytesThreshold = 1;
                if (!sspport.IsOpen)
                {
                    sspport.Open();
                    // Drops anything already waiting in the driver so the reply buffer starts
                    // clean.
                    sspport.DiscardInBuffer();
                }
                return true;
            }
            catch (Exception exception)
            {
                this.MsgOut("OpenSerialPort() Error Opening Port " + sspport.PortName, exception);
            }
            return false;
        }

        /// <summary>
        /// Drops unread input before closing, so leftover bytes cannot reach the next exchange;
        /// errors are only logged.
        /// </summary>
        private void CloseSerialPort(SerialPort sspport)
        {
            try
            {
                if (sspport.IsOpen)
                {
                    sspport.DtrEnable = false;
                    sspport.RtsEnable = false;
                    sspport.DiscardInBuffer();
                    sspport.DiscardInBuffer();
                    if (sspport.BytesToRead > 0)
                    {
                        sspport.ReadExisting();
                    }
                    sspport.Close();
                }
            }
            catch (Exception exception)
            {
                this.LineOut("CloseSerialPort() Error Closing Port " + sspport.PortName, exception);
            }
        }

        /// <summary>
        /// Writes a short ASCII command such as 'ABC' or 'V'; returns false after showing the error
        /// if the write throws.
        /// </summary>
        private bool WriteToSerialPort(string stringtowrite)
        {
            bool flag = false;
            try
            {
                this.serialPort1.Write(stringtowrite);
                flag = true;
            }
            catch (Exception exception)
            {
                this.MsgOut("WriteToSerialPort-string .. PORT = " + this.combocomport.SelectedItem.ToString(), exception);
            }
            return flag;
        }

        /// <summary>
        /// Raw byte overload used for the settings data; writes intcount bytes starting at
        /// intoffset and returns false after showing any error.
        /// </summary>
        private bool WriteToSerialPort(byte[] batowrite, int intoffset, int intcount)
        {
            bool flag = false;
            try
            {
                this.serialPort1.Write(batowrite, intoffset, intcount);
                flag = true;
            }
            catch (Exception exception)
            {
                this.MsgOut("WriteToSerialPort-byte[] .. PORT = " + this.combocomport.SelectedItem.ToString(), exception);
            }
            return flag;
        }

        /// <summary>
        /// Stores every port change in the settings file and reads it back into stringlastcomport,
        /// so a later ActivateLastComPort picks the same port.
        /// </summary>
        private void combocomport_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this.combocomport.SelectedItem != null)
            {
                this.LineOut(this.combocomport.SelectedItem.ToString());
                this.SaveAppSetting("LastCOMPort", this.combocomport.SelectedItem.ToString());
                this.stringlastcomport = this.GetAppSetting("LastCOMPort", "");
            }
        }

        /// <summary>
        /// Sends a plain-text mail through a fixed SMTP host, authenticating with the MailLogin and
        /// MailPassword values from the settings file instead of the Windows account; failures show
        /// a message and return false.
        /// </summary>
        public bool SendEMailString(string stringfrom, string stringto, string stringsubject, string stringbody)
        {
            try
            {
                MailMessage message = new MailMessage();
                message.From = new MailAddress(stringfrom);
                message.To.Add(stringto);
                message.Subject = stringsubject;
                message.Body = stringbody;
                string username = this.GetAppSetting("MailLogin", "");
                NetworkCredential credentials = new NetworkCredential(username, this.GetAppSetting("MailPassword", ""));
                SmtpClient client = new SmtpClient("mail.controls.example");
                client.UseDefaultCredentials = false;
                client.Credentials = credentials;
                client.Send(message);
                return true;
            }
            catch (Exception exception)
            {
                this.MsgOut("Error Sending E-Mail", exception);
                return false;
            }
        }

        /// <summary>
        /// Starts a program or document with the given arguments in a maximised window; errors are
        /// shown, not thrown.
        /// </summary>
        public void ShellProgram(string stringProgram, string stringArguments)
        {
            try
            {
                Process process = new Process();
                process.EnableRaisingEvents = false;
                process.StartInfo.FileName = stringProgram;
                process.StartInfo.Arguments = stringArguments;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                process.Start();
            }
            catch (Exception exception)
            {
                this.MsgOut("ShellProgram, Program: " + stringProgram + "\r\nArguments: " + stringArguments, exception);
            }
        }

        /// <summary>
        /// Lists every byte of all eight records, one button per line, in a message box.
        /// stringtoshow must be at least 64 characters.
        /// </summary>
        public void ShowSendSettings(string stringmessage, string stringtoshow)
        {
            string str = "";
            for (int i = 1; i < 9; i++)
            {
                str = str + "Button " + i + ":";
                for (int j = 1; j < 9; j++)
                {
                    // Substring without a length returns the rest of the string, and Asc reads
                    // only its first character, so this yields the byte at (i - 1) * 8 + (j - 1).
                    int num3 = this.Asc(stringtoshow.Substring(((i - 1) * 8) + (j - 1)));
                    str = str + "ASC Byte " + j + "=" + num3 + "  ";
                }
                str = str + "\r\n";
            }
            this.MsgOut(stringmessage, str);
        }

        /// <summary>
        /// A file with this name next to the executable turns off the automatic update check at
        /// startup.
        /// </summary>
        private bool SkipInitialUpdateFlagFileExists()
        {
            return new FileInfo(this.GetApplicationFolder() + @"skipautoupdate.flagfile").Exists;
        }

        /// <summary>
        /// Character whose code equals intchar; values outside 0..255 make Convert.ToByte throw
        /// OverflowException.
        /// </summary>
        public string Chr(int intchar)
        {
            return Convert.ToString((char)Convert.ToByte(intchar));
        }

        /// <summary>
        /// Code of the first character only; an empty string throws IndexOutOfRangeException.
        /// </summary>
        public int Asc(string stringin)
        {
            return stringin[0];
        }

        /// <summary>
        /// Folder of the running assembly, ending in a backslash so file names can be appended
        /// directly.
        /// </summary>
        public string GetApplicationFolder()
        {
            return (Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\");
        }

        public string GetThisComputerName()
        {
            return Environment.MachineName;
        }

        public string GetApplicationVersionString()
        {
            return string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        public static string GetApplicationNameString()
        {
            return Assembly.GetExecutingAssembly().GetName().Name;
        }

        /// <summary>
        /// Settings file path: the per-user data folder plus the assembly name and
        /// '-settings.binx'. The file is read and written as INI text through the profile functions
        /// despite its extension.
        /// </summary>
        public string GetApplicationSettingsFilePath()
        {
            return this.GetApplicationDataFolderPath() + this.GetApplicationSettingsFileNameOnly();
        }

        public string GetApplicationSettingsFileNameOnly()
        {
            return GetApplicationNameString() + "-settings.binx";
        }

        /// <summary>
        /// Application data folder of the current user, then a fixed vendor subfolder and the
        /// product name, ending in a backslash.
        /// </summary>
        public string GetApplicationDataFolderPath()
        {
            return (Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Brivolio\\" + Application.ProductName + @"\"));
        }

        /// <summary>
        /// Reads key stringsettingname from section [Main] of the settings file and returns
        /// stringdefaultvalue when the key or the file is missing. Longer values are truncated to
        /// fit the 255-character buffer.
        /// </summary>
        public string GetAppSetting(string stringsettingname, string stringdefaultvalue)
        {
            StringBuilder retVal = new StringBuilder(0xff);
            GetPrivateProfileString("Main", stringsettingname, stringdefaultvalue, retVal, 0xff, this.GetApplicationSettingsFilePath());
            return retVal.ToString();
        }

        /// <summary>
        /// Writes one key into an INI-style file; SaveAppSetting uses it with the [Main] section.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        /// <summary>
        /// Stores a value under [Main] in the settings file and returns the raw result of the
        /// profile call.
        /// </summary>
        public long SaveAppSetting(string stringsettingname, string stringsettingvalue)
        {
            return WritePrivateProfileString("Main", stringsettingname, stringsettingvalue, this.GetApplicationSettingsFilePath());
        }

        /// <summary>
        /// Runs on the serial port's event thread whenever bytes arrive: reads everything available
        /// and appends it to bacomportbuffer, which the polling loops watch from the UI thread. If
        /// the total ever exceeds ReadBufferSize (4096 after OpenSerialPort) the buffer is emptied.
        /// Exceptions are swallowed, so a failed read shows up only as a short or missing reply.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                int bytesToRead = this.serialPort1.BytesToRead;
                byte[] buffer = new byte[bytesToRead];
                this.serialPort1.Read(buffer, 0, bytesToRead);
                // An empty buffer gets a fresh copy; otherwise a new, longer array replaces it, so
                // the field always refers to a complete array.
                if (this.bacomportbuffer.Length > 0)
                {
                    this.bacomportbuffer = this.ByteArrayConcatenate(this.bacomportbuffer, buffer);
                }
                else
                {
                    this.bacomportbuffer = new byte[bytesToRead];
                    buffer.CopyTo(this.bacomportbuffer, 0);
                }
                if (this.bacomportbuffer.Length > this.serialPort1.ReadBufferSize)
                {
                    this.bacomportbuffer = new byte[0];
                }
            }
            catch
            {
            }
        }

        private void ClearButtonCaptions()
        {
            this.buttonone.Text = "";
            this.buttontwo.Text = "";
            this.buttonthree.Text = "";
            this.buttonfour.Text = "";
            this.buttonfive.Text = "";
            this.buttonsix.Text = "";
            this.buttonseven.Text = "";
            this.buttoneight.Text = "";
        }

        /// <summary>
        /// Button numbers other than 1..8 are ignored.
        /// </summary>
        private void SetButtonCaption(int intButton, string stringcaption)
        {
            switch (intButton)
            {
                case 1:
                    this.buttonone.Text = stringcaption;
                    return;

                case 2:
                    this.buttontwo.Text = stringcaption;
                    return;

                case 3:
                    this.buttonthree.Text = stringcaption;
                    return;

                case 4:
                    this.buttonfour.Text = stringcaption;
                    return;

                case 5:
                    this.buttonfive.Text = stringcaption;
                    return;

                case 6:
                    this.buttonsix.Text = stringcaption;
                    return;

                case 7:
                    this.buttonseven.Text = stringcaption;
                    return;

                case 8:
                    this.buttoneight.Text = stringcaption;
                    return;
            }
        }

        /// <summary>
        /// Prepares the option panel for the button in intcurrentitem: only the button-type radios
        /// stay enabled, then ResetOptions and SetOptionsForItem load the stored record while
        /// boolindoselection is true, so the change events they raise do not rewrite
        /// stringcurrentdata.
        /// </summary>
        private void DoSelection()
        {
            this.LineOut("Calling EnableControls from DoSelection() ...>");
            this.EnableControls(true, 1);
            this.EnableControls(false, 2);
            this.EnableControls(false, 3);
            this.boolindoselection = true;
            this.ResetOptions();
            this.SetOptionsForItem(this.intcurrentitem);
            // Cleared afterwards, otherwise UpdateCurrent would ignore every later edit.
            this.boolindoselection = false;
        }

        /// <summary>
        /// ESTOP Only stores code 16 with zeroed parameters and leaves the function radios
        /// disabled.
        /// </summary>
        private void radioestop_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioestoponly.Checked)
            {
                this.LineOut("<E-STOP>");
                this.EnableControls(true, 1);
                this.EnableControls(false, 2);
                this.EnableControls(false, 3);
                this.UpdateCurrent(16);
                // Checking the invisible radio in the function group unchecks whichever function
                // radio was selected, because radio buttons in one container exclude each other.
                this.radiohiddenestop.Checked = true;
            }
        }

        /// <summary>
        /// Keeps the button's current function and lets UpdateCurrent add the ESTOP bit, so stored
        /// 130 becomes 146. From ESTOP Only (16) the stripped code is 0, which is stored as 16
        /// again.
        /// </summary>
        private void radioestopandfunction_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioestopandfunction.Checked)
            {
                this.LineOut("<E-STOP> + <FUNCTION>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(false, 3);
                this.UpdateCurrent(this.GetFunctionInteger());
            }
        }

        /// <summary>
        /// Keeps the current function and lets UpdateCurrent clear the ESTOP bit, so 146 becomes
        /// 130.
        /// </summary>
        private void radiofunctiononly_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiofunctiononly.Checked)
            {
                this.LineOut("<FUNCTION>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(false, 3);
                this.UpdateCurrent(this.GetFunctionInteger());
            }
        }

        /// <summary>
        /// Function radios pass their plain code and UpdateCurrent adds bit 0x10 when an ESTOP type
        /// is selected. Section 3, the ramp values, is enabled only for the ramped functions with
        /// codes 2, 130, 78, 110, 206 and 238.
        /// </summary>
        private void radiolatched_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiolatched.Checked)
            {
                this.LineOut("<LATCHED>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(false, 3);
                this.UpdateCurrent(8);
            }
        }

        private void radiolt_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiolt.Checked)
            {
                this.LineOut("<LATCHED TOGGLE>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(false, 3);
                this.UpdateCurrent(12);
            }
        }

        /// <summary>
        /// Ramped function: the numeric section is enabled because minimum, maximum, ramp time,
        /// delay and bump time are stored in bytes 1..5 of this record.
        /// </summary>
        private void radiomfr_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiomfr.Checked)
            {
                this.LineOut("<MOMENTARY FUNCTION RAMPED>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(true, 3);
                this.UpdateCurrent(130);
            }
        }

        private void radiomomentary_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiomomentary.Checked)
            {
                this.LineOut("<MOMENTARY>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(false, 3);
                this.UpdateCurrent(0);
            }
        }

        private void radiomuf_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiomuf.Checked)
            {
                this.LineOut("<MOMENTARY UNLOADER FULLON>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(false, 3);
                this.UpdateCurrent(3);
            }
        }

        private void radiomur_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiomur.Checked)
            {
                this.LineOut("<MOMENTARY UNLOADER RAMPED>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(true, 3);
                this.UpdateCurrent(2);
            }
        }

        private void radioltfrlast_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioltfrlast.Checked)
            {
                this.LineOut("<LATCHED TOGGLE FUNCTION RAMPED - LAST>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(true, 3);
                this.UpdateCurrent(0xee);
            }
        }

        private void radioltfrmin_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioltfrmin.Checked)
            {
                this.LineOut("<LATCHED TOGGLE FUNCTION RAMPED - MIN>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(true, 3);
                this.UpdateCurrent(0xce);
            }
        }

        private void radioltuf_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioltuf.Checked)
            {
                this.LineOut("<LATCHED TOGGLE UNLOADER FULLON>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(false, 3);
                this.UpdateCurrent(15);
            }
        }

        private void radiolturlast_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiolturlast.Checked)
            {
                this.LineOut("<LATCHED TOGGLE UNLOADER RAMPED - LAST>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(true, 3);
                this.UpdateCurrent(110);
            }
        }

        private void radiolturmin_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiolturmin.Checked)
            {
                this.LineOut("<LATCHED TOGGLE UNLOADER RAMPED - MIN>");
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(true, 3);
                this.UpdateCurrent(0x4e);
            }
        }

        /// <summary>
        /// Any bump time change rewrites the current record with the selected ramped function's
        /// code, so the new value is stored at once; non-ramped functions keep their zero parameter
        /// bytes. The first branch does not check boolindoselection, but UpdateCurrent checks it
        /// itself.
        /// </summary>
        private void numericbumptime_ValueChanged(object sender, EventArgs e)
        {
            if (this.radiomur.Checked)
            {
                this.LineOut("Bump Time = " + this.numericbumptime.Value.ToString() + " ms");
                this.UpdateCurrent(2);
            }
            else if (this.radiomfr.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Bump Time = " + this.numericbumptime.Value.ToString() + " ms");
                    this.UpdateCurrent(130);
                }
            }
            else if (this.radiolturmin.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Bump Time = " + this.numericbumptime.Value.ToString() + " ms");
                    this.UpdateCurrent(0x4e);
                }
            }
            else if (this.radiolturlast.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Bump Time = " + this.numericbumptime.Value.ToString() + " ms");
                    this.UpdateCurrent(110);
                }
            }
            else if (this.radioltfrmin.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Bump Time = " + this.numericbumptime.Value.ToString() + " ms");
                    this.UpdateCurrent(0xce);
                }
            }
            else if (this.radioltfrlast.Checked && !this.boolindoselection)
            {
                this.LineOut("Bump Time = " + this.numericbumptime.Value.ToString() + " ms");
                this.UpdateCurrent(0xee);
            }
        }

        /// <summary>
        /// Same dispatch as the bump time handler, storing the new maximum speed percent in byte 2
        /// of the record.
        /// </summary>
        private void numericmaximum1_ValueChanged(object sender, EventArgs e)
        {
            if (this.radiomur.Checked)
            {
                this.LineOut("Ramp Maximum = " + this.numericmaximum1.Value.ToString() + " %");
                this.UpdateCurrent(2);
            }
            else if (this.radiomfr.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Maximum = " + this.numericmaximum1.Value.ToString() + " %");
                    this.UpdateCurrent(130);
                }
            }
            else if (this.radiolturmin.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Maximum = " + this.numericmaximum1.Value.ToString() + " %");
                    this.UpdateCurrent(0x4e);
                }
            }
            else if (this.radiolturlast.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Maximum = " + this.numericmaximum1.Value.ToString() + " %");
                    this.UpdateCurrent(110);
                }
            }
            else if (this.radioltfrmin.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Maximum = " + this.numericmaximum1.Value.ToString() + " %");
                    this.UpdateCurrent(0xce);
                }
            }
            else if (this.radioltfrlast.Checked && !this.boolindoselection)
            {
                this.LineOut("Ramp Maximum = " + this.numericmaximum1.Value.ToString() + " %");
                this.UpdateCurrent(0xee);
            }
        }

        /// <summary>
        /// Same dispatch, storing the new minimum speed percent in byte 1 of the record.
        /// </summary>
        private void numericminimum1_ValueChanged(object sender, EventArgs e)
        {
            if (this.radiomur.Checked)
            {
                this.LineOut("Ramp Minimum = " + this.numericminimum1.Value.ToString() + " %");
                this.UpdateCurrent(2);
            }
            else if (this.radiomfr.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Minimum = " + this.numericminimum1.Value.ToString() + " %");
                    this.UpdateCurrent(130);
                }
            }
            else if (this.radiolturmin.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Minimum = " + this.numericminimum1.Value.ToString() + " %");
                    this.UpdateCurrent(0x4e);
                }
            }
            else if (this.radiolturlast.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Minimum = " + this.numericminimum1.Value.ToString() + " %");
                    this.UpdateCurrent(110);
                }
            }
            else if (this.radioltfrmin.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Minimum = " + this.numericminimum1.Value.ToString() + " %");
                    this.UpdateCurrent(0xce);
                }
            }
            else if (this.radioltfrlast.Checked && !this.boolindoselection)
            {
                this.LineOut("Ramp Minimum = " + this.numericminimum1.Value.ToString() + " %");
                this.UpdateCurrent(0xee);
            }
        }

        /// <summary>
        /// Same dispatch, storing the new ramp time in byte 3 of the record.
        /// </summary>
        private void numericramptime1_ValueChanged(object sender, EventArgs e)
        {
            if (this.radiomur.Checked)
            {
                this.LineOut("Ramp Time = " + this.numericramptime1.Value.ToString() + " %");
                this.UpdateCurrent(2);
            }
            else if (this.radiomfr.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Time = " + this.numericramptime1.Value.ToString() + " %");
                    this.UpdateCurrent(130);
                }
            }
            else if (this.radiolturmin.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Time = " + this.numericramptime1.Value.ToString() + " %");
                    this.UpdateCurrent(0x4e);
                }
            }
            else if (this.radiolturlast.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Time = " + this.numericramptime1.Value.ToString() + " %");
                    this.UpdateCurrent(110);
                }
            }
            else if (this.radioltfrmin.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Time = " + this.numericramptime1.Value.ToString() + " %");
                    this.UpdateCurrent(0xce);
                }
            }
            else if (this.radioltfrlast.Checked && !this.boolindoselection)
            {
                this.LineOut("Ramp Time = " + this.numericramptime1.Value.ToString() + " %");
                this.UpdateCurrent(0xee);
            }
        }

        /// <summary>
        /// Same dispatch, storing the new ramp delay in byte 4 of the record.
        /// </summary>
        private void numericrampdelay1_ValueChanged(object sender, EventArgs e)
        {
            if (this.radiomur.Checked)
            {
                this.LineOut("Ramp Delay = " + this.numericrampdelay1.Value.ToString() + " s");
                this.UpdateCurrent(2);
            }
            else if (this.radiomfr.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Delay = " + this.numericrampdelay1.Value.ToString() + " s");
                    this.UpdateCurrent(130);
                }
            }
            else if (this.radiolturmin.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Delay = " + this.numericrampdelay1.Value.ToString() + " s");
                    this.UpdateCurrent(0x4e);
                }
            }
            else if (this.radiolturlast.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Delay = " + this.numericrampdelay1.Value.ToString() + " s");
                    this.UpdateCurrent(110);
                }
            }
            else if (this.radioltfrmin.Checked)
            {
                if (!this.boolindoselection)
                {
                    this.LineOut("Ramp Delay = " + this.numericrampdelay1.Value.ToString() + " s");
                    this.UpdateCurrent(0xce);
                }
            }
            else if (this.radioltfrlast.Checked && !this.boolindoselection)
            {
                this.LineOut("Ramp Delay = " + this.numericrampdelay1.Value.ToString() + " s");
                this.UpdateCurrent(0xee);
            }
        }

        /// <summary>
        /// Rebuilds the current button's 8-byte record from the controls and refreshes all eight
        /// captions; does nothing while boolindoselection is set.
        /// </summary>
        private void UpdateCurrent(int intnewcmd)
        {
            if (!this.boolindoselection)
            {
                int intoffset = (this.intcurrentitem - 1) * 8;
                bool boolestop = false;
                if (this.radioestoponly.Checked)
                {
                    boolestop = true;
                }
                else if (this.radioestopandfunction.Checked)
                {
                    boolestop = true;
                }
                else if (!this.radiofunctiononly.Checked)
                {
                    this.LineOut("UpdateCurrent: NO BUTTON TYPE SELECTED, FIND IT");
                }
                this.LineOut("UpdateCurrent: CURRENT DATA ...");
                this.DebugHexString(this.stringcurrentdata);
                // The stored code is intnewcmd with bit 0x10 set when ESTOP Only or ESTOP +
                // Function is chosen, cleared otherwise. Example: Momentary Function Ramped (130)
                // under ESTOP + Function stores 146 (0x92).
                int intcommand = boolestop ? (intnewcmd | 0x10) : (intnewcmd & 0xef);
                if (64 == this.stringcurrentdata.Length)
                {
                    // The switch tests intnewcmd, not the stored code, so both plain and ESTOP
                    // forms are listed. Plain functions store the code and seven zero bytes;
                    // ramped ones store code, minimum, maximum, ramp time, ramp delay, bump time
                    // and two zeros.
                    switch (intnewcmd)
                    {
                        case 0:
                        case 3:
                        case 8:
                        case 12:
                        case 15:
                        case 0x10:
                        case 0x13:
                        case 0x18:
                        case 0x1c:
                        case 0x1f:
                            this.ReplaceChars(intoffset, 8, Chr(intcommand) + Chr(0) + Chr(0) + Chr(0) + Chr(0) + Chr(0) + Chr(0) + Chr(0));
                            break;

                        case 2:
                        case 0x12:
                        case 0x4e:
                        case 0x5e:
                        case 110:
                        case 0x7e:
                        case 130:
                        case 0x92:
                        case 0xce:
                        case 0xde:
                        case 0xee:
                        case 0xfe:
                        {
                            int intminimum = this.GetMinMaxAscFromDisplay(this.numericminimum1.Value);
                            int intmaximum = this.GetMinMaxAscFromDisplay(this.numericmaximum1.Value);
                            int intramptime = this.GetRampTimeAscFromDisplay(this.numericramptime1.Value);
                            int intrampdelay = this.GetRampDelayAscFromDisplay(this.numericrampdelay1.Value);
                            int intbumptime = this.GetBumpTimeAscFromDisplay(this.numericbumptime.Value);
                            // Example: minimum 40%, maximum 100%, ramp 4 s, delay 1.5 s and bump
                            // 20 ms under Function Only give bytes 130, 102, 255, 4, 60, 20, 0, 0
                            // for the record.
                            this.ReplaceChars(intoffset, 8, Chr(intcommand) + Chr(intminimum) + Chr(intmaximum) + Chr(intramptime) + Chr(intrampdelay) + Chr(intbumptime) + Chr(0) + Chr(0));
                            break;
                        }
                        default:
                            this.LineOut("intnewcmd = " + intnewcmd.ToString() + "?? HOW THE HELL DID IT GET HERE");
                            this.ReplaceChars(intoffset, 8, this.GetDefaultSettingString());
                            break;
                    }
                }
                // Captions are rebuilt from the data for all eight buttons, so the edited one
                // shows its new function name.
                this.ClearButtonCaptions();
                string str = "";
                for (int i = 1; i < 9; i++)
                {
                    str = this.GetFunctionDescription(this.stringcurrentdata, i);
                    this.SetButtonCaption(i, i.ToString() + ": " + str);
                }
            }
        }

        /// <summary>
        /// Clears the option controls before a record is shown: unchecks ESTOP Only and the
        /// function radios it lists and sets ramp time 1, delay 0, bump 0, minimum 1 and maximum
        /// 100.
        /// </summary>
        public void ResetOptions()
        {
            this.radioestoponly.Checked = false;
            this.radioestopandfunction.Enabled = false;
            this.radiofunctiononly.Enabled = false;
            this.radiomomentary.Checked = false;
            this.radiomuf.Checked = false;
            this.radiomur.Checked = false;
            this.radiomfr.Checked = false;
            this.radiolatched.Checked = false;
            this.radiolt.Checked = false;
            this.radioltuf.Checked = false;
            this.radiolturmin.Checked = false;
            this.numericramptime1.Value = 1M;
            this.numericrampdelay1.Value = 0M;
            this.numericbumptime.Value = 0M;
            this.numericminimum1.Value = 1M;
            this.numericmaximum1.Value = 100M;
        }

        /// <summary>
        /// Shows record intitem (1..8) in the controls: decodes its function code into one function
        /// radio and one type radio and, for ramped codes, converts bytes 1..5 into the five
        /// numeric boxes. Out-of-range items or data not 64 characters leave the controls as
        /// ResetOptions set them.
        /// </summary>
        public void SetOptionsForItem(int intitem)
        {
            int num;
            bool boolramped = false;
            if (intitem >= 1)
            {
                if (intitem <= 8)
                {
                    this.labelbuttonselected.Text = "** BUTTON " + intitem.ToString() + " **";
                    this.labelbuttonselected.Visible = true;
                    num = (intitem - 1) * 8;
                    string stringin = "";
                    if (64 == this.stringcurrentdata.Length)
                    {
                        stringin = this.stringcurrentdata.Substring(num, 1);
                        switch (this.Asc(stringin))
                        {
                            // Non-ramped codes only pick radios; their parameter bytes are not
                            // read.
                            case 0:
                                this.radiofunctiononly.Checked = true;
                                this.radiomomentary.Checked = true;
                                break;

                            case 2:
                                // The function radio is checked before the type radio, and the
                                // type radio's handler disables section 3, which is why ramped
                                // records re-enable it after the switch.
                                this.radiomur.Checked = true;
                                this.radiofunctiononly.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                // The ramp time byte goes into the box unchanged, since it is
                                // stored as whole seconds 1..16.
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 3:
                                this.radiomuf.Checked = true;
                                this.radiofunctiononly.Checked = true;
                                break;

                            case 8:
                                this.radiolatched.Checked = true;
                                this.radiofunctiononly.Checked = true;
                                break;

                            case 12:
                                this.radiolt.Checked = true;
                                this.radiofunctiononly.Checked = true;
                                break;

                            case 15:
                                this.radioltuf.Checked = true;
                                this.radiofunctiononly.Checked = true;
                                break;

                            case 0x10:
                                // ESTOP only: no function radio is set here; the type radio's
                                // handler checks the hidden one.
                                this.radioestoponly.Checked = true;
                                break;

                            case 0x12:
                                this.radiomur.Checked = true;
                                this.radioestopandfunction.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 0x13:
                                this.radiomuf.Checked = true;
                                this.radioestopandfunction.Checked = true;
                                break;

                            case 0x18:
                                this.radiolatched.Checked = true;
                                this.radioestopandfunction.Checked = true;
                                break;

                            case 0x1c:
                                this.radiolt.Checked = true;
                                this.radioestopandfunction.Checked = true;
                                break;

                            case 0x1f:
                                this.radioltuf.Checked = true;
                                this.radioestopandfunction.Checked = true;
                                break;

                            case 0x4e:
                                this.radiolturmin.Checked = true;
                                this.radiofunctiononly.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 0x5e:
                                this.radiolturmin.Checked = true;
                                this.radioestopandfunction.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 110:
                                this.radiolturlast.Checked = true;
                                this.radiofunctiononly.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 0x7e:
                                this.radiolturlast.Checked = true;
                                this.radioestopandfunction.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 130:
                                this.radiomfr.Checked = true;
                                this.radiofunctiononly.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 0x92:
                                this.radiomfr.Checked = true;
                                this.radioestopandfunction.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 0xce:
                                this.radioltfrmin.Checked = true;
                                this.radiofunctiononly.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 0xde:
                                this.radioltfrmin.Checked = true;
                                this.radioestopandfunction.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 0xee:
                                this.radioltfrlast.Checked = true;
                                this.radiofunctiononly.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            case 0xfe:
                                this.radioltfrlast.Checked = true;
                                this.radioestopandfunction.Checked = true;
                                stringin = this.stringcurrentdata.Substring(num + 1, 1);
                                this.numericminimum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 2, 1);
                                this.numericmaximum1.Value = (decimal)this.GetMinMaxFromAsc(this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 3, 1);
                                this.numericramptime1.Value = (decimal)this.Asc(stringin);
                                stringin = this.stringcurrentdata.Substring(num + 4, 1);
                                this.numericrampdelay1.Value = this.GetRampDelayDisplayFromAsc((decimal)this.Asc(stringin));
                                stringin = this.stringcurrentdata.Substring(num + 5, 1);
                                this.numericbumptime.Value = this.GetBumpTimeDisplayFromAsc((decimal)this.Asc(stringin));
                                boolramped = true;
                                break;

                            default:
                                this.LineOut("intcode = " + this.Asc(stringin).ToString() + "?? HOW THE HELL DID IT GET HERE");
                                break;
                        }
                    }
                }
            }
            // Re-enables every section after the type radio handlers disabled the ramp values.
            if (boolramped)
            {
                this.EnableControls(true, 1);
                this.EnableControls(true, 2);
                this.EnableControls(true, 3);
            }
        }

        /// <summary>
        /// Traces the string's length and the hex of each character; a character above 255 would
        /// make StringToByteArray throw.
        /// </summary>
        public void DebugHexString(string stringtodebug)
        {
            this.LineOut("LENGTH OF STRING: " + stringtodebug.Length.ToString());
            byte[] batowrite = this.StringToByteArray(stringtodebug);
            string str = "HEX CHARS: ";
            for (int i = 0; i < stringtodebug.Length; i++)
            {
                batowrite = this.StringToByteArray(stringtodebug.Substring(i, 1));
                str = str + this.ByteArrayToHexStringWithPad(batowrite).ToUpper();
            }
            this.LineOut(str);
        }

        /// <summary>
        /// Enables or disables one group of controls: 0 all, 1 the three button-type radios, 2 the
        /// eleven function radios, 3 the five ramp value boxes and their labels. The
        /// selected-button label follows sections 1 and 2, so whichever of them is applied last
        /// decides its visibility.
        /// </summary>
        public void EnableControls(bool boolenable, int intsection)
        {
            this.LineOut("EnableControls: " + boolenable.ToString() + " " + intsection.ToString());
            if ((0 == intsection) || (1 == intsection))
            {
                this.radioestoponly.Enabled = boolenable;
                this.radioestopandfunction.Enabled = boolenable;
                this.radiofunctiononly.Enabled = boolenable;
                this.labelbuttonselected.Visible = boolenable;
            }
            if ((0 == intsection) || (2 == intsection))
            {
                this.radiomomentary.Enabled = boolenable;
                this.radiomuf.Enabled = boolenable;
                this.radiomur.Enabled = boolenable;
                this.radiomfr.Enabled = boolenable;
                this.radiolatched.Enabled = boolenable;
                this.radiolt.Enabled = boolenable;
                this.radioltuf.Enabled = boolenable;
                this.radiolturmin.Enabled = boolenable;
                this.radiolturlast.Enabled = boolenable;
                this.radioltfrmin.Enabled = boolenable;
                this.radioltfrlast.Enabled = boolenable;
                this.labelbuttonselected.Visible = boolenable;
            }
            if ((0 == intsection) || (3 == intsection))
            {
                this.numericramptime1.Enabled = boolenable;
                this.numericrampdelay1.Enabled = boolenable;
                this.numericbumptime.Enabled = boolenable;
                this.numericminimum1.Enabled = boolenable;
                this.numericmaximum1.Enabled = boolenable;
                this.label_ramprate1.Enabled = boolenable;
                this.label_rampdelay1.Enabled = boolenable;
                this.label_bumptime.Enabled = boolenable;
                this.label_minimum1.Enabled = boolenable;
                this.label_maximum1.Enabled = boolenable;
            }
        }

        /// <summary>
        /// Refreshes the screen after whole data is loaded. Captions and options are cleared; when
        /// the data is 64 characters the file label is set, stringnewdata is made equal so no
        /// changes are pending, all option controls are disabled until a button is clicked, and the
        /// eight captions are rebuilt.
        /// </summary>
        public void SetScreenFromData()
        {
            this.ClearButtonCaptions();
            this.labelfile.Text = "<none>";
            this.ResetOptions();
            if (64 == this.stringcurrentdata.Length)
            {
                this.labelfile.Text = this.stringcurrentfile;
                this.stringnewdata = this.stringcurrentdata;
                this.EnableControls(false, 0);
                string str = "";
                for (int i = 1; i < 9; i++)
                {
                    str = this.GetFunctionDescription(this.stringcurrentdata, i);
                    this.SetButtonCaption(i, i.ToString() + ": " + str);
                }
                this.EnableControls(false, 0);
            }
        }

        /// <summary>
        /// Shows the save dialog starting at the current file, or at the Documents folder, or at
        /// C:\ if that lookup fails. Returns true and sets stringfiletosave only when the dialog is
        /// not cancelled; errors are shown and return false.
        /// </summary>
        private bool BrowseForSaveFile()
        {
            string stringFunction = "BrowseForSaveFile";
            string str2 = "";
            bool flag = false;
            this.stringfiletosave = "";
            try
            {
                str2 = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            catch
            {
                str2 = @"C:\";
            }
            try
            {
                this.saveFileDialog1.Reset();
                if (this.stringcurrentfile.Length > 0)
                {
                    FileInfo info = new FileInfo(this.stringcurrentfile);
                    this.saveFileDialog1.InitialDirectory = info.DirectoryName;
                    this.saveFileDialog1.FileName = info.Name;
                }
                else
                {
                    this.saveFileDialog1.InitialDirectory = str2;
                    this.saveFileDialog1.FileName = "";
                }
                this.saveFileDialog1.Title = "Select X8 Settings File to Save";
                this.saveFileDialog1.Filter = "X8 Settings (*.x8s)|*.x8s|All Files (*.*)|*.*";
                this.saveFileDialog1.FilterIndex = 1;
                this.saveFileDialog1.CheckFileExists = false;
                this.saveFileDialog1.AddExtension = true;
                // Any result other than Cancel counts as a confirmed choice.
                if (DialogResult.Cancel != this.saveFileDialog1.ShowDialog())
                {
                    flag = true;
                    this.stringfiletosave = this.saveFileDialog1.FileName;
                }
                return flag;
            }
            catch (Exception exception)
            {
                this.MsgOut(stringFunction, exception);
                return flag;
            }
        }

        /// <summary>
        /// Same as the save browser, but the chosen file must exist: the dialog checks it and the
        /// code checks it again before reporting success.
        /// </summary>
        private bool BrowseForOpenFile()
        {
            string stringFunction = "BrowseForOpenFile";
            string str2 = "";
            bool flag = false;
            this.stringfiletoopen = "";
            try
            {
                str2 = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            catch
            {
                str2 = @"C:\";
            }
            try
            {
                this.openFileDialog1.Reset();
                if (this.stringcurrentfile.Length > 0)
                {
                    FileInfo info = new FileInfo(this.stringcurrentfile);
                    this.openFileDialog1.InitialDirectory = info.DirectoryName;
                    this.openFileDialog1.FileName = info.Name;
                }
                else
                {
                    this.openFileDialog1.InitialDirectory = str2;
                    this.openFileDialog1.FileName = "";
                }
                this.openFileDialog1.Title = "Select X8 Settings File to Open";
                this.openFileDialog1.Filter = "X8 Settings (*.x8s)|*.x8s|All Files (*.*)|*.*";
                this.openFileDialog1.FilterIndex = 1;
                this.openFileDialog1.CheckFileExists = true;
                this.openFileDialog1.AddExtension = true;
                if (DialogResult.Cancel != this.openFileDialog1.ShowDialog())
                {
                    if (new FileInfo(this.openFileDialog1.FileName).Exists)
                    {
                        flag = true;
                        this.stringfiletoopen = this.openFileDialog1.FileName;
                    }
                }
                return flag;
            }
            catch (Exception exception)
            {
                this.MsgOut(stringFunction, exception);
                return flag;
            }
        }

        /// <summary>
        /// Returns 1 to save, 2 to continue, 3 to cancel. With no difference between
        /// stringcurrentdata and stringnewdata nothing is asked and 2 is returned; the dialog's
        /// default button is No.
        /// </summary>
        private int PromptToSaveChanges()
        {
            int intanswer = 2;
            if (this.stringcurrentdata.CompareTo(this.stringnewdata) != 0)
            {
                string text = "The settings have changed, do you want to save the current settings?";
                DialogResult result = MessageBox.Show(text, "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    intanswer = 1;
                }
                else if (result == DialogResult.No)
                {
                    intanswer = 2;
                }
                if (result == DialogResult.Cancel)
                {
                    intanswer = 3;
                }
            }
            return intanswer;
        }

        /// <summary>
        /// Lets the user pick a PDF starting in the program folder and opens it; the path is quoted
        /// so spaces in it survive.
        /// </summary>
        private void openUsersGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string applicationFolder = this.GetApplicationFolder();
            this.openFileDialog1.Reset();
            this.openFileDialog1.InitialDirectory = applicationFolder;
            this.openFileDialog1.FileName = "";
            this.openFileDialog1.Title = "Select PDF File to Open";
            this.openFileDialog1.Filter = "PDF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
            this.openFileDialog1.FilterIndex = 1;
            this.openFileDialog1.CheckFileExists = true;
            this.openFileDialog1.AddExtension = false;
            if (DialogResult.Cancel != this.openFileDialog1.ShowDialog())
            {
                this.ShellProgram("\"" + this.openFileDialog1.FileName + "\"", "");
            }
        }

        /// <summary>
        /// After the save prompt, replaces every record with the default zeros; SetScreenFromData
        /// then marks them unchanged.
        /// </summary>
        private void loadDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LineOut("<DEFAULTS>");
            bool boolproceed = false;
            int intanswer = this.PromptToSaveChanges();
            if (1 == intanswer)
            {
                this.saveFileToolStripMenuItem_Click(null, null);
                boolproceed = true;
            }
            else if (2 == intanswer)
            {
                boolproceed = true;
            }
            if (boolproceed)
            {
                this.stringcurrentdata = this.GetDefaultSettingString();
                this.LineOut("CURRENT DATA FROM DEFAULT - 4");
                this.DebugHexString(this.stringcurrentdata);
                this.SetScreenFromData();
            }
        }

        /// <summary>
        /// Writes the working data to the chosen file, makes it the current file, records it as
        /// LastFile for the next start and marks the data unchanged.
        /// </summary>
        private void saveFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LineOut("<SAVE>");
            if (this.BrowseForSaveFile())
            {
                this.LineOut("Save Settings into '" + this.stringfiletosave + "'");
                this.stringcurrentfile = this.stringfiletosave;
                this.SaveSettingsToFile(this.stringcurrentfile, this.stringcurrentdata);
                // Resetting the baseline here means PromptToSaveChanges stays quiet until the next
                // edit.
                this.stringnewdata = this.stringcurrentdata;
                this.SaveAppSetting("LastFile", this.stringcurrentfile);
                this.labelfile.Text = this.stringcurrentfile;
            }
        }

        private void aboutXProToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Brivolio X8 Proportional Controller Setup Utility\r\n" + this.GetApplicationVersionString() + "\r\n\r\nExample Controls Company\r\n100 Main St\r\nPO Box 100\r\nAnytown, USA  00000\r\n555-0100\r\n555-0101 Fax\r\nwww.controls.example\r\nsales@controls.example", "X8Pro " + this.GetApplicationVersionString());
        }

        /// <summary>
        /// After the save prompt and a confirmed file choice, loads and checks the file into
        /// stringcurrentdata, remembers it as LastFile and redraws.
        /// </summary>
        private void openFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LineOut("<OPEN>");
            bool boolproceed = false;
            int intanswer = this.PromptToSaveChanges();
            if (1 == intanswer)
            {
                this.saveFileToolStripMenuItem_Click(null, null);
                boolproceed = true;
            }
            else if (2 == intanswer)
            {
                boolproceed = true;
            }
            if (boolproceed && this.BrowseForOpenFile())
            {
                this.LineOut("Open '" + this.stringfiletoopen + "'");
                this.stringcurrentfile = this.stringfiletoopen;
                this.LoadSettingsFromFile(ref this.stringcurrentfile, ref this.stringcurrentdata);
                this.SaveAppSetting("LastFile", this.stringcurrentfile);
                this.labelfile.Text = this.stringcurrentfile;
                this.SetScreenFromData();
            }
        }

        /// <summary>
        /// True when the text parses as a date in the current culture, the same culture
        /// DateTime.Now.ToString() used when the check time was stored. Empty text gives false
        /// without an exception; parse errors are logged and give false.
        /// </summary>
        public bool IsDate(string stringin)
        {
            try
            {
                if (stringin.Length > 0)
                {
                    DateTime.Parse(stringin);
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                this.LineOut("IsDate, stringin=" + stringin, exception);
                return false;
            }
        }

        /// <summary>
        /// Parses the text as a date, falling back to the current time when it is empty or
        /// unreadable.
        /// </summary>
        public DateTime ReturnValidDateTime(string stringin)
        {
            DateTime now = DateTime.Now;
            try
            {
                if ((stringin.Length > 0) && this.IsDate(stringin))
                {
                    now = DateTime.Parse(stringin);
                }
            }
            catch (Exception exception)
            {
                this.LineOut("ReturnValidDateTime, stringin=" + stringin, exception);
            }
            return now;
        }

        /// <summary>
        /// Builds a small modal prompt with a text box and OK and Cancel buttons. The dialog is at
        /// least 300 pixels wide and grows to fit a long prompt.
        /// </summary>
        public DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox box = new TextBox();
            Button button = new Button();
            Button button2 = new Button();
            form.Text = title;
            label.Text = promptText;
            box.Text = value;
            button.Text = "OK";
            button2.Text = "Cancel";
            button.DialogResult = DialogResult.OK;
            button2.DialogResult = DialogResult.Cancel;
            label.SetBounds(9, 20, 0x174, 13);
            box.SetBounds(12, 36, 0x174, 20);
            button.SetBounds(0xe4, 0x48, 0x4b, 0x17);
            button2.SetBounds(0x135, 0x48, 0x4b, 0x17);
            label.AutoSize = true;
            box.Anchor |= AnchorStyles.Right;
            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            form.ClientSize = new Size(0x18c, 0x6b);
            form.Controls.AddRange(new Control[] { label, box, button, button2 });
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = button;
            form.CancelButton = button2;
            DialogResult result = form.ShowDialog();
            // The box text is copied back whatever the result, so callers must check the returned
            // DialogResult before using value.
            value = box.Text;
            return result;
        }
    }
}
