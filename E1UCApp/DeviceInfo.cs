/*
 * Shows a device's firmware identifiers and edits its input impedance configuration through
 * E1UC_API, using a device handle handed in by receiveData. On Load the form reads the firmware
 * and configuration into two structs, fills the text boxes from the firmware and sets the
 * impedance controls to match the configuration. The check box and radio handlers then write each
 * user change straight into dev_Struct, and Save sends that struct back with
 * setE1UCDeviceConfiguration. Every API call shows any nonzero return code in a message box.
 * receiveData must run before the form loads, since Load uses HandleControl at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using E1UC_DLL;

namespace E1UCApp
{
    public class DeviceInfo : Form
    {
        E1UC_API myAPI = new E1UC_API();
        E1UC_API.DEV_CONFIGURATION dev_Struct = new E1UC_DLL.E1UC_API.DEV_CONFIGURATION();
        E1UC_API.DEV_FW firmware_Struct = new E1UC_DLL.E1UC_API.DEV_FW();
        ConvertToHex hex = new ConvertToHex();
        /// <summary>
        /// Overwritten by each API call before it is checked; zero counts as success and anything
        /// else is shown to the user.
        /// </summary>
        private uint CodeError = 9999;
        /// <summary>
        /// Device handle passed to every API call; it stays IntPtr.Zero until receiveData sets it.
        /// </summary>
        private IntPtr HandleControl;

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblPartNum;
        private TextBox tbSerNum;
        private TextBox tbVersion;
        private TextBox tbRevision;
        private Label lblRevision;
        private TextBox tbPartNum;
        private Label lblVersion;
        private Label lblSerNum;
        private CheckBox cbImpedanceHi;
        private RadioButton rbImpedance120;
        private RadioButton rbImpedance75;
        private GroupBox gbImpedanceSettings;
        private Button btnSave;
        private Button btnClose;

        public DeviceInfo()
        {
            InitializeComponent();
        }

        private void DeviceInfo_Load(object sender, EventArgs e)
        {
            CodeError = myAPI.getE1UCDeviceFirmware(HandleControl, ref firmware_Struct);
            if (CodeError != 0)
            {
                MessageBox.Show("An Error has been returned: " + CodeError, "Firmware");
            }
            // A failed read is reported, and Save cannot send the unread configuration back.
            CodeError = myAPI.getE1UCDeviceConfiguration(HandleControl, ref dev_Struct);
            if (CodeError != 0)
            {
                MessageBox.Show("An Error has been returned: " + CodeError, "Configuration");
                btnSave.Enabled = false;
            }

            tbPartNum.Text = hex.Convert(firmware_Struct.PartNum);
            lblPartNum.Text = "Part Number";

            tbRevision.Text = hex.Convert(firmware_Struct.Revision);
            lblRevision.Text = "Revision";

            tbSerNum.Text = hex.Convert(firmware_Struct.SerNum);
            lblSerNum.Text = "Serial";

            tbVersion.Text = hex.Convert(firmware_Struct.Version);
            lblVersion.Text = "Version";

            // Setting Checked here fires cbImpedanceHi_CheckedChanged, wired in
            // InitializeComponent, only when the value actually changes; that handler writes the
            // same value back, so the explicit Enabled settings cover the case where it does not
            // fire.
            if (dev_Struct.InputImpedanceHigh == true)
            {
                cbImpedanceHi.Checked = true;
                rbImpedance75.Enabled = false;
                rbImpedance120.Enabled = false;
            }
            else
            {
                cbImpedanceHi.Checked = false;
                rbImpedance120.Enabled = true;
                rbImpedance75.Enabled = true;
            }
            // Both radio buttons sit in the same group box, so checking one clears the other.
            if (dev_Struct.InputImpedance120 == true)
                rbImpedance120.Checked = true;
            else
                rbImpedance75.Checked = true;

            // Subscribed only after the initial selection so loading does not run the handler; a
            // user switch then fires it twice, once per button, and both runs read rbImpedance120
            // and store the same value.
            rbImpedance120.CheckedChanged += new EventHandler(impedanceLowChanged);
            rbImpedance75.CheckedChanged += new EventHandler(impedanceLowChanged);
        }
        public void receiveData(IntPtr hndlCntl)
        {
            HandleControl = hndlCntl;
        }

        #region form control methods
        /// <summary>
        /// High impedance only disables the 120/75 choice; InputImpedance120 keeps its last value
        /// and is still sent by Save.
        /// </summary>
        private void cbImpedanceHi_CheckedChanged(object sender, EventArgs e)
        {
            if (cbImpedanceHi.Checked)
            {
                dev_Struct.InputImpedanceHigh = true;
                rbImpedance120.Enabled = false;
                rbImpedance75.Enabled = false;
            }
            else
            {
                dev_Struct.InputImpedanceHigh = false;
                rbImpedance120.Enabled = true;
                rbImpedance75.Enabled = true;
            }
        }
        private void impedanceLowChanged(object sender, EventArgs e)
        {
            if (rbImpedance120.Checked)
                dev_Struct.InputImpedance120 = true;
            else
                dev_Struct.InputImpedance120 = false;
        }

        #endregion form control methods

        /// <summary>
        /// Sends the whole dev_Struct as edited since Load; nothing is read back from the device
        /// after saving.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
           CodeError = myAPI.setE1UCDeviceConfiguration(HandleControl, dev_Struct);
           if (CodeError != 0)
               MessageBox.Show("An Error has been returned: " + CodeError, "Configuration");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Enter presses Save through AcceptButton and Escape presses Close through CancelButton;
        /// Load is hooked to DeviceInfo_Load here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tbSerNum = new TextBox();
            this.tbVersion = new TextBox();
            this.tbRevision = new TextBox();
            this.lblRevision = new Label();
            this.lblPartNum = new Label();
            this.tbPartNum = new TextBox();
            this.lblVersion = new Label();
            this.lblSerNum = new Label();
            this.cbImpedanceHi = new CheckBox();
            this.rbImpedance120 = new RadioButton();
            this.rbImpedance75 = new RadioButton();
            this.gbImpedanceSettings = new GroupBox();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbImpedanceSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.None;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.tbSerNum, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbVersion, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbRevision, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblRevision, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblPartNum, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbPartNum, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblVersion, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblSerNum, 0, 3);
            this.tableLayoutPanel1.Location = new Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new Size(268, 120);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tbSerNum
            // 
            this.tbSerNum.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.tbSerNum.Location = new Point(151, 93);
            this.tbSerNum.Name = "tbSerNum";
            this.tbSerNum.Size = new Size(100, 20);
            this.tbSerNum.TabIndex = 7;
            // 
            // tbVersion
            // 
            this.tbVersion.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.tbVersion.Location = new Point(151, 63);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Size = new Size(100, 20);
            this.tbVersion.TabIndex = 6;
            // 
            // tbRevision
            // 
            this.tbRevision.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.tbRevision.Location = new Point(151, 33);
            this.tbRevision.Name = "tbRevision";
            this.tbRevision.Size = new Size(100, 20);
            this.tbRevision.TabIndex = 5;
            // 
            // lblRevision
            // 
            this.lblRevision.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.lblRevision.AutoSize = true;
            this.lblRevision.Location = new Point(41, 30);
            this.lblRevision.Name = "lblRevision";
            this.lblRevision.Size = new Size(51, 30);
            this.lblRevision.TabIndex = 2;
            this.lblRevision.Text = "Revision:";
            this.lblRevision.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblPartNum
            // 
            this.lblPartNum.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.lblPartNum.AutoSize = true;
            this.lblPartNum.Location = new Point(32, 0);
            this.lblPartNum.Name = "lblPartNum";
            this.lblPartNum.Size = new Size(69, 30);
            this.lblPartNum.TabIndex = 0;
            this.lblPartNum.Text = "Part Number:";
            this.lblPartNum.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tbPartNum
            // 
            this.tbPartNum.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.tbPartNum.Location = new Point(151, 3);
            this.tbPartNum.Name = "tbPartNum";
            this.tbPartNum.Size = new Size(100, 20);
            this.tbPartNum.TabIndex = 1;
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(46, 60);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(42, 30);
            this.lblVersion.TabIndex = 3;
            this.lblVersion.Text = "Version";
            this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblSerNum
            // 
            this.lblSerNum.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.lblSerNum.AutoSize = true;
            this.lblSerNum.Location = new Point(29, 90);
            this.lblSerNum.Name = "lblSerNum";
            this.lblSerNum.Size = new Size(76, 30);
            this.lblSerNum.TabIndex = 4;
            this.lblSerNum.Text = "Serial Number:";
            this.lblSerNum.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cbImpedanceHi
            // 
            this.cbImpedanceHi.AutoSize = true;
            this.cbImpedanceHi.Location = new Point(16, 23);
            this.cbImpedanceHi.Name = "cbImpedanceHi";
            this.cbImpedanceHi.Size = new Size(104, 17);
            this.cbImpedanceHi.TabIndex = 1;
            this.cbImpedanceHi.Text = "Impedance High";
            this.cbImpedanceHi.UseVisualStyleBackColor = true;
            this.cbImpedanceHi.CheckedChanged += new EventHandler(this.cbImpedanceHi_CheckedChanged);
            // 
            // rbImpedance120
            // 
            this.rbImpedance120.AutoSize = true;
            this.rbImpedance120.Location = new Point(16, 46);
            this.rbImpedance120.Name = "rbImpedance120";
            this.rbImpedance120.Size = new Size(68, 17);
            this.rbImpedance120.TabIndex = 2;
            this.rbImpedance120.TabStop = true;
            this.rbImpedance120.Text = "120 Ohm";
            this.rbImpedance120.UseVisualStyleBackColor = true;
            // 
            // rbImpedance75
            // 
            this.rbImpedance75.AutoSize = true;
            this.rbImpedance75.Location = new Point(16, 69);
            this.rbImpedance75.Name = "rbImpedance75";
            this.rbImpedance75.Size = new Size(62, 17);
            this.rbImpedance75.TabIndex = 3;
            this.rbImpedance75.TabStop = true;
            this.rbImpedance75.Text = "75 Ohm";
            this.rbImpedance75.UseVisualStyleBackColor = true;
            // 
            // gbImpedanceSettings
            // 
            this.gbImpedanceSettings.BackColor = Color.White;
            this.gbImpedanceSettings.Controls.Add(this.rbImpedance120);
            this.gbImpedanceSettings.Controls.Add(this.rbImpedance75);
            this.gbImpedanceSettings.Controls.Add(this.cbImpedanceHi);
            this.gbImpedanceSettings.Location = new Point(12, 154);
            this.gbImpedanceSettings.Name = "gbImpedanceSettings";
            this.gbImpedanceSettings.Size = new Size(143, 100);
            this.gbImpedanceSettings.TabIndex = 4;
            this.gbImpedanceSettings.TabStop = false;
            this.gbImpedanceSettings.Text = "Impedance Settings";
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(178, 188);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(178, 217);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // DeviceInfo
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightBlue;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(292, 266);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gbImpedanceSettings);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DeviceInfo";
            this.Text = "Device Info";
            this.Load += new EventHandler(this.DeviceInfo_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbImpedanceSettings.ResumeLayout(false);
            this.gbImpedanceSettings.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// Event data carrying one object of any type in Obj, which can also be replaced after
    /// construction.
    /// </summary>
    public class DataObjectEventArgs : EventArgs
    {
        private object obj;

        public object Obj
        {
            get { return obj; }
            set { obj = value; }
        }
        public DataObjectEventArgs(object obj)
        {
            this.obj = obj;
        }
    }
}
