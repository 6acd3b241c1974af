namespace E1UCApp
{
    partial class E1UC
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(E1UC));
            this.pnlStatusBar = new System.Windows.Forms.Panel();
            this.comboxDeviceList = new System.Windows.Forms.ComboBox();
            this.cbAutohide = new System.Windows.Forms.CheckBox();
            this.cbBackground = new System.Windows.Forms.CheckBox();
            this.gbPortStatus = new System.Windows.Forms.GroupBox();
            this.lblPort4status = new System.Windows.Forms.Label();
            this.lblPort3status = new System.Windows.Forms.Label();
            this.pbPort4Status = new System.Windows.Forms.PictureBox();
            this.pbPort3Status = new System.Windows.Forms.PictureBox();
            this.pbPort2Status = new System.Windows.Forms.PictureBox();
            this.lblPort2status = new System.Windows.Forms.Label();
            this.pbPort1Status = new System.Windows.Forms.PictureBox();
            this.lblPort1status = new System.Windows.Forms.Label();
            this.gbDevice = new System.Windows.Forms.GroupBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pbPower = new System.Windows.Forms.PictureBox();
            this.pnlMainControls = new System.Windows.Forms.Panel();
            this.gbMainControls = new System.Windows.Forms.GroupBox();
            this.pbGrooming = new System.Windows.Forms.PictureBox();
            this.pbCapture = new System.Windows.Forms.PictureBox();
            this.pbReplay = new System.Windows.Forms.PictureBox();
            this.pbSwitching = new System.Windows.Forms.PictureBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutSwitchingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groomingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutGroomingToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.captureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutCaptureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutReplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.softwareInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlSwitching = new System.Windows.Forms.Panel();
            this.gbSwitching = new System.Windows.Forms.GroupBox();
            this.lblSource4 = new System.Windows.Forms.Label();
            this.lblSource3 = new System.Windows.Forms.Label();
            this.lblSource2 = new System.Windows.Forms.Label();
            this.btnSwitchingCancel = new System.Windows.Forms.Button();
            this.pnlSwitchingDisplay = new System.Windows.Forms.Panel();
            this.lblSwitchDestination = new System.Windows.Forms.Label();
            this.lblSwitchSource = new System.Windows.Forms.Label();
            this.pbPort4out = new System.Windows.Forms.PictureBox();
            this.pbPort3out = new System.Windows.Forms.PictureBox();
            this.pbPort2out = new System.Windows.Forms.PictureBox();
            this.pbPort1out = new System.Windows.Forms.PictureBox();
            this.pbPort4in = new System.Windows.Forms.PictureBox();
            this.pbPort3in = new System.Windows.Forms.PictureBox();
            this.pbPort2in = new System.Windows.Forms.PictureBox();
            this.pbPort1in = new System.Windows.Forms.PictureBox();
            this.btnSwitchingApply = new System.Windows.Forms.Button();
            this.lblSource1 = new System.Windows.Forms.Label();
            this.pnlGrooming = new System.Windows.Forms.Panel();
            this.gbGrooming = new System.Windows.Forms.GroupBox();
            this.btnSaveSettings = new System.Windows.Forms.Button();
            this.lblPort4Col = new System.Windows.Forms.Label();
            this.lblPort3Col = new System.Windows.Forms.Label();
            this.lblPort2col = new System.Windows.Forms.Label();
            this.lblport1col = new System.Windows.Forms.Label();
            this.pbPort4col = new System.Windows.Forms.PictureBox();
            this.pbPort3col = new System.Windows.Forms.PictureBox();
            this.pbPort2col = new System.Windows.Forms.PictureBox();
            this.pbPort1col = new System.Windows.Forms.PictureBox();
            this.btnChangeGroomSettings = new System.Windows.Forms.Button();
            this.lblGroomingCurrentSettings = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlCapture = new System.Windows.Forms.Panel();
            this.gbCapture = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblTimeRemaining = new System.Windows.Forms.Label();
            this.tbdisplaydifference = new System.Windows.Forms.TextBox();
            this.progbCapture = new System.Windows.Forms.ProgressBar();
            this.tbCaptureTimeElapsed = new System.Windows.Forms.TextBox();
            this.lblCaptureTimeElapsed = new System.Windows.Forms.Label();
            this.btnStopCapture = new System.Windows.Forms.Button();
            this.btnBeginCapture = new System.Windows.Forms.Button();
            this.gbCapture2 = new System.Windows.Forms.GroupBox();
            this.cbCapturePort3 = new System.Windows.Forms.CheckBox();
            this.rbRecToLength = new System.Windows.Forms.RadioButton();
            this.rbRecCont = new System.Windows.Forms.RadioButton();
            this.lbCaptureFormat = new System.Windows.Forms.Label();
            this.masktbCapture = new System.Windows.Forms.MaskedTextBox();
            this.cbCaptureSelectAll = new System.Windows.Forms.CheckBox();
            this.cbCapturePort4 = new System.Windows.Forms.CheckBox();
            this.cbCapturePort2 = new System.Windows.Forms.CheckBox();
            this.cbCapturePort1 = new System.Windows.Forms.CheckBox();
            this.lblSelectSources = new System.Windows.Forms.Label();
            this.gbCapture1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbBufferOverRunCount = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbBufferFullCount = new System.Windows.Forms.TextBox();
            this.tbCaptureFile = new System.Windows.Forms.TextBox();
            this.btnCaptureBrowseFile = new System.Windows.Forms.Button();
            this.btnCaptureClear = new System.Windows.Forms.Button();
            this.pnlReplay = new System.Windows.Forms.Panel();
            this.gbReplay = new System.Windows.Forms.GroupBox();
            this.pnlReplayBar = new System.Windows.Forms.Panel();
            this.pbReplayCurrentPos = new System.Windows.Forms.PictureBox();
            this.pbReplayEnd = new System.Windows.Forms.PictureBox();
            this.pbReplayStart = new System.Windows.Forms.PictureBox();
            this.gbReplayPlayback = new System.Windows.Forms.GroupBox();
            this.pbWarningLED = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbReplayLoop = new System.Windows.Forms.CheckBox();
            this.tbReplayEndTime = new System.Windows.Forms.TextBox();
            this.lblEndTime = new System.Windows.Forms.Label();
            this.lblStartPosition = new System.Windows.Forms.Label();
            this.tbReplayStartTime = new System.Windows.Forms.TextBox();
            this.lblReplayCurrentPos = new System.Windows.Forms.Label();
            this.tbReplayCurrentPos = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pbReplayStop = new System.Windows.Forms.PictureBox();
            this.pbReplayPlay = new System.Windows.Forms.PictureBox();
            this.pbReplayRewind = new System.Windows.Forms.PictureBox();
            this.pbReplayPause = new System.Windows.Forms.PictureBox();
            this.gbReplayFile = new System.Windows.Forms.GroupBox();
            this.btnReplayExtraFiles = new System.Windows.Forms.Button();
            this.cbReplayEnableFile2 = new System.Windows.Forms.CheckBox();
            this.numReplayFile2 = new System.Windows.Forms.NumericUpDown();
            this.cbReplayRawFile = new System.Windows.Forms.CheckBox();
            this.btnReplayCancel2 = new System.Windows.Forms.Button();
            this.numReplayFile1 = new System.Windows.Forms.NumericUpDown();
            this.btnReplayOpenFile2 = new System.Windows.Forms.Button();
            this.tbReplayFilePath2 = new System.Windows.Forms.TextBox();
            this.lblTotalBytes = new System.Windows.Forms.Label();
            this.lblStreamNumbers = new System.Windows.Forms.Label();
            this.lblNumberStreams = new System.Windows.Forms.Label();
            this.tbReplayTotalBytes = new System.Windows.Forms.TextBox();
            this.tbReplayStreamNumbers = new System.Windows.Forms.TextBox();
            this.tbReplayNumberStreams = new System.Windows.Forms.TextBox();
            this.lblReplayFileLength = new System.Windows.Forms.Label();
            this.tbReplayFileLength = new System.Windows.Forms.TextBox();
            this.btnReplayCancelFile = new System.Windows.Forms.Button();
            this.btnReplayOpenFile = new System.Windows.Forms.Button();
            this.tbReplayFilePath = new System.Windows.Forms.TextBox();
            this.pnlReplayExtraFiles = new System.Windows.Forms.Panel();
            this.cbReplayEnableFile4 = new System.Windows.Forms.CheckBox();
            this.cbReplayEnableFile3 = new System.Windows.Forms.CheckBox();
            this.numReplayFile4 = new System.Windows.Forms.NumericUpDown();
            this.numReplayFile3 = new System.Windows.Forms.NumericUpDown();
            this.btnReplayCancel4 = new System.Windows.Forms.Button();
            this.btnReplayOpenFile4 = new System.Windows.Forms.Button();
            this.tbReplayFilePath4 = new System.Windows.Forms.TextBox();
            this.btnReplayCancel3 = new System.Windows.Forms.Button();
            this.btnReplayOpenFile3 = new System.Windows.Forms.Button();
            this.tbReplayFilePath3 = new System.Windows.Forms.TextBox();
            this.timerCapture = new System.Windows.Forms.Timer(this.components);
            this.pnlStatusBar.SuspendLayout();
            this.gbPortStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort4Status)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort3Status)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort2Status)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort1Status)).BeginInit();
            this.gbDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPower)).BeginInit();
            this.pnlMainControls.SuspendLayout();
            this.gbMainControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbGrooming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCapture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSwitching)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.pnlSwitching.SuspendLayout();
            this.gbSwitching.SuspendLayout();
            this.pnlSwitchingDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort4out)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort3out)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort2out)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort1out)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort4in)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort3in)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort2in)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort1in)).BeginInit();
            this.pnlGrooming.SuspendLayout();
            this.gbGrooming.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort4col)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort3col)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort2col)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort1col)).BeginInit();
            this.pnlCapture.SuspendLayout();
            this.gbCapture.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.gbCapture2.SuspendLayout();
            this.gbCapture1.SuspendLayout();
            this.pnlReplay.SuspendLayout();
            this.gbReplay.SuspendLayout();
            this.pnlReplayBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayCurrentPos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayStart)).BeginInit();
            this.gbReplayPlayback.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarningLED)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayPlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayRewind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayPause)).BeginInit();
            this.gbReplayFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numReplayFile2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReplayFile1)).BeginInit();
            this.pnlReplayExtraFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numReplayFile4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReplayFile3)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlStatusBar
            // 
            this.pnlStatusBar.Controls.Add(this.comboxDeviceList);
            this.pnlStatusBar.Controls.Add(this.cbAutohide);
            this.pnlStatusBar.Controls.Add(this.cbBackground);
            this.pnlStatusBar.Controls.Add(this.gbPortStatus);
            this.pnlStatusBar.Controls.Add(this.gbDevice);
            resources.ApplyResources(this.pnlStatusBar, "pnlStatusBar");
            this.pnlStatusBar.Name = "pnlStatusBar";
            // 
            // comboxDeviceList
            // 
            this.comboxDeviceList.FormattingEnabled = true;
            resources.ApplyResources(this.comboxDeviceList, "comboxDeviceList");
            this.comboxDeviceList.Name = "comboxDeviceList";
            this.comboxDeviceList.SelectedIndexChanged += new System.EventHandler(this.comboxDeviceList_SelectedIndexChanged);
            // 
            // cbAutohide
            // 
            resources.ApplyResources(this.cbAutohide, "cbAutohide");
            this.cbAutohide.Name = "cbAutohide";
            this.cbAutohide.UseVisualStyleBackColor = true;
            // 
            // cbBackground
            // 
            resources.ApplyResources(this.cbBackground, "cbBackground");
            this.cbBackground.Name = "cbBackground";
            this.cbBackground.UseVisualStyleBackColor = true;
            this.cbBackground.CheckedChanged += new System.EventHandler(this.cbBackground_CheckedChanged);
            // 
            // gbPortStatus
            // 
            this.gbPortStatus.BackColor = System.Drawing.Color.White;
            this.gbPortStatus.Controls.Add(this.lblPort4status);
            this.gbPortStatus.Controls.Add(this.lblPort3status);
            this.gbPortStatus.Controls.Add(this.pbPort4Status);
            this.gbPortStatus.Controls.Add(this.pbPort3Status);
            this.gbPortStatus.Controls.Add(this.pbPort2Status);
            this.gbPortStatus.Controls.Add(this.lblPort2status);
            this.gbPortStatus.Controls.Add(this.pbPort1Status);
            this.gbPortStatus.Controls.Add(this.lblPort1status);
            resources.ApplyResources(this.gbPortStatus, "gbPortStatus");
            this.gbPortStatus.Name = "gbPortStatus";
            this.gbPortStatus.TabStop = false;
            // 
            // lblPort4status
            // 
            resources.ApplyResources(this.lblPort4status, "lblPort4status");
            this.lblPort4status.Name = "lblPort4status";
            // 
            // lblPort3status
            // 
            resources.ApplyResources(this.lblPort3status, "lblPort3status");
            this.lblPort3status.Name = "lblPort3status";
            // 
            // pbPort4Status
            // 
            resources.ApplyResources(this.pbPort4Status, "pbPort4Status");
            this.pbPort4Status.Name = "pbPort4Status";
            this.pbPort4Status.TabStop = false;
            this.pbPort4Status.Click += new System.EventHandler(this.pbPort4Status_Click);
            // 
            // pbPort3Status
            // 
            resources.ApplyResources(this.pbPort3Status, "pbPort3Status");
            this.pbPort3Status.Name = "pbPort3Status";
            this.pbPort3Status.TabStop = false;
            this.pbPort3Status.Click += new System.EventHandler(this.pbPort3Status_Click);
            // 
            // pbPort2Status
            // 
            resources.ApplyResources(this.pbPort2Status, "pbPort2Status");
            this.pbPort2Status.Name = "pbPort2Status";
            this.pbPort2Status.TabStop = false;
            this.pbPort2Status.Click += new System.EventHandler(this.pbPort2Status_Click);
            // 
            // lblPort2status
            // 
            resources.ApplyResources(this.lblPort2status, "lblPort2status");
            this.lblPort2status.Name = "lblPort2status";
            // 
            // pbPort1Status
            // 
            resources.ApplyResources(this.pbPort1Status, "pbPort1Status");
            this.pbPort1Status.Name = "pbPort1Status";
            this.pbPort1Status.TabStop = false;
            this.pbPort1Status.Click += new System.EventHandler(this.pbPort1Status_Click);
            // 
            // lblPort1status
            // 
            resources.ApplyResources(this.lblPort1status, "lblPort1status");
            this.lblPort1status.Name = "lblPort1status";
            // 
            // gbDevice
            // 
            this.gbDevice.BackColor = System.Drawing.Color.White;
            this.gbDevice.Controls.Add(this.lblStatus);
            this.gbDevice.Controls.Add(this.pbPower);
            resources.ApplyResources(this.gbDevice, "gbDevice");
            this.gbDevice.Name = "gbDevice";
            this.gbDevice.TabStop = false;
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // pbPower
            // 
            resources.ApplyResources(this.pbPower, "pbPower");
            this.pbPower.Name = "pbPower";
            this.pbPower.TabStop = false;
            this.pbPower.Click += new System.EventHandler(this.pbPower_Click);
            // 
            // pnlMainControls
            // 
            this.pnlMainControls.Controls.Add(this.gbMainControls);
            resources.ApplyResources(this.pnlMainControls, "pnlMainControls");
            this.pnlMainControls.Name = "pnlMainControls";
            // 
            // gbMainControls
            // 
            this.gbMainControls.BackColor = System.Drawing.Color.White;
            this.gbMainControls.Controls.Add(this.pbGrooming);
            this.gbMainControls.Controls.Add(this.pbCapture);
            this.gbMainControls.Controls.Add(this.pbReplay);
            this.gbMainControls.Controls.Add(this.pbSwitching);
            resources.ApplyResources(this.gbMainControls, "gbMainControls");
            this.gbMainControls.Name = "gbMainControls";
            this.gbMainControls.TabStop = false;
            // 
            // pbGrooming
            // 
            this.pbGrooming.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbGrooming, "pbGrooming");
            this.pbGrooming.Name = "pbGrooming";
            this.pbGrooming.TabStop = false;
            this.pbGrooming.Click += new System.EventHandler(this.pbGrooming_Click);
            // 
            // pbCapture
            // 
            this.pbCapture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbCapture, "pbCapture");
            this.pbCapture.Name = "pbCapture";
            this.pbCapture.TabStop = false;
            this.pbCapture.Click += new System.EventHandler(this.pbCapture_Click);
            // 
            // pbReplay
            // 
            this.pbReplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbReplay, "pbReplay");
            this.pbReplay.Name = "pbReplay";
            this.pbReplay.TabStop = false;
            this.pbReplay.Click += new System.EventHandler(this.pbReplay_Click);
            // 
            // pbSwitching
            // 
            this.pbSwitching.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbSwitching, "pbSwitching");
            this.pbSwitching.Name = "pbSwitching";
            this.pbSwitching.TabStop = false;
            this.pbSwitching.Click += new System.EventHandler(this.pbSwitching_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deviceToolStripMenuItem,
            this.switchingToolStripMenuItem,
            this.groomingToolStripMenuItem,
            this.captureToolStripMenuItem,
            this.replayToolStripMenuItem,
            this.aboutToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deviceInfoToolStripMenuItem,
            this.preferencesToolStripMenuItem,
            this.restoreDeviceToolStripMenuItem});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            resources.ApplyResources(this.deviceToolStripMenuItem, "deviceToolStripMenuItem");
            // 
            // deviceInfoToolStripMenuItem
            // 
            this.deviceInfoToolStripMenuItem.Name = "deviceInfoToolStripMenuItem";
            resources.ApplyResources(this.deviceInfoToolStripMenuItem, "deviceInfoToolStripMenuItem");
            this.deviceInfoToolStripMenuItem.Click += new System.EventHandler(this.deviceInfoToolStripMenuItem_Click);
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            resources.ApplyResources(this.preferencesToolStripMenuItem, "preferencesToolStripMenuItem");
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // restoreDeviceToolStripMenuItem
            // 
            this.restoreDeviceToolStripMenuItem.Name = "restoreDeviceToolStripMenuItem";
            resources.ApplyResources(this.restoreDeviceToolStripMenuItem, "restoreDeviceToolStripMenuItem");
            this.restoreDeviceToolStripMenuItem.Click += new System.EventHandler(this.restoreDeviceToolStripMenuItem_Click);
            // 
            // switchingToolStripMenuItem
            // 
            this.switchingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutSwitchingToolStripMenuItem});
            this.switchingToolStripMenuItem.Name = "switchingToolStripMenuItem";
            resources.ApplyResources(this.switchingToolStripMenuItem, "switchingToolStripMenuItem");
            // 
            // aboutSwitchingToolStripMenuItem
            // 
            this.aboutSwitchingToolStripMenuItem.Name = "aboutSwitchingToolStripMenuItem";
            resources.ApplyResources(this.aboutSwitchingToolStripMenuItem, "aboutSwitchingToolStripMenuItem");
            this.aboutSwitchingToolStripMenuItem.Click += new System.EventHandler(this.aboutSwitchingToolStripMenuItem_Click);
            // 
            // groomingToolStripMenuItem
            // 
            this.groomingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutGroomingToolStripMenuItem1});
            this.groomingToolStripMenuItem.Name = "groomingToolStripMenuItem";
            resources.ApplyResources(this.groomingToolStripMenuItem, "groomingToolStripMenuItem");
            // 
            // aboutGroomingToolStripMenuItem1
            // 
            this.aboutGroomingToolStripMenuItem1.Name = "aboutGroomingToolStripMenuItem1";
            resources.ApplyResources(this.aboutGroomingToolStripMenuItem1, "aboutGroomingToolStripMenuItem1");
            this.aboutGroomingToolStripMenuItem1.Click += new System.EventHandler(this.aboutGroomingToolStripMenuItem1_Click);
            // 
            // captureToolStripMenuItem
            // 
            this.captureToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutCaptureToolStripMenuItem});
            this.captureToolStripMenuItem.Name = "captureToolStripMenuItem";
            resources.ApplyResources(this.captureToolStripMenuItem, "captureToolStripMenuItem");
            // 
            // aboutCaptureToolStripMenuItem
            // 
            this.aboutCaptureToolStripMenuItem.Name = "aboutCaptureToolStripMenuItem";
            resources.ApplyResources(this.aboutCaptureToolStripMenuItem, "aboutCaptureToolStripMenuItem");
            this.aboutCaptureToolStripMenuItem.Click += new System.EventHandler(this.aboutCaptureToolStripMenuItem_Click);
            // 
            // replayToolStripMenuItem
            // 
            this.replayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutReplayToolStripMenuItem});
            this.replayToolStripMenuItem.Name = "replayToolStripMenuItem";
            resources.ApplyResources(this.replayToolStripMenuItem, "replayToolStripMenuItem");
            this.replayToolStripMenuItem.Click += new System.EventHandler(this.replayToolStripMenuItem_Click);
            // 
            // aboutReplayToolStripMenuItem
            // 
            this.aboutReplayToolStripMenuItem.Name = "aboutReplayToolStripMenuItem";
            resources.ApplyResources(this.aboutReplayToolStripMenuItem, "aboutReplayToolStripMenuItem");
            this.aboutReplayToolStripMenuItem.Click += new System.EventHandler(this.aboutReplayToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.softwareInformationToolStripMenuItem});
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            // 
            // softwareInformationToolStripMenuItem
            // 
            this.softwareInformationToolStripMenuItem.Name = "softwareInformationToolStripMenuItem";
            resources.ApplyResources(this.softwareInformationToolStripMenuItem, "softwareInformationToolStripMenuItem");
            this.softwareInformationToolStripMenuItem.Click += new System.EventHandler(this.softwareInformationToolStripMenuItem_Click);
            // 
            // pnlSwitching
            // 
            this.pnlSwitching.Controls.Add(this.gbSwitching);
            resources.ApplyResources(this.pnlSwitching, "pnlSwitching");
            this.pnlSwitching.Name = "pnlSwitching";
            // 
            // gbSwitching
            // 
            this.gbSwitching.BackColor = System.Drawing.Color.White;
            this.gbSwitching.Controls.Add(this.lblSource4);
            this.gbSwitching.Controls.Add(this.lblSource3);
            this.gbSwitching.Controls.Add(this.lblSource2);
            this.gbSwitching.Controls.Add(this.btnSwitchingCancel);
            this.gbSwitching.Controls.Add(this.pnlSwitchingDisplay);
            this.gbSwitching.Controls.Add(this.btnSwitchingApply);
            this.gbSwitching.Controls.Add(this.lblSource1);
            resources.ApplyResources(this.gbSwitching, "gbSwitching");
            this.gbSwitching.Name = "gbSwitching";
            this.gbSwitching.TabStop = false;
            // 
            // lblSource4
            // 
            resources.ApplyResources(this.lblSource4, "lblSource4");
            this.lblSource4.Name = "lblSource4";
            // 
            // lblSource3
            // 
            resources.ApplyResources(this.lblSource3, "lblSource3");
            this.lblSource3.Name = "lblSource3";
            // 
            // lblSource2
            // 
            resources.ApplyResources(this.lblSource2, "lblSource2");
            this.lblSource2.Name = "lblSource2";
            // 
            // btnSwitchingCancel
            // 
            resources.ApplyResources(this.btnSwitchingCancel, "btnSwitchingCancel");
            this.btnSwitchingCancel.Name = "btnSwitchingCancel";
            this.btnSwitchingCancel.UseVisualStyleBackColor = true;
            this.btnSwitchingCancel.Click += new System.EventHandler(this.btnSwitchingCancel_Click);
            // 
            // pnlSwitchingDisplay
            // 
            this.pnlSwitchingDisplay.Controls.Add(this.lblSwitchDestination);
            this.pnlSwitchingDisplay.Controls.Add(this.lblSwitchSource);
            this.pnlSwitchingDisplay.Controls.Add(this.pbPort4out);
            this.pnlSwitchingDisplay.Controls.Add(this.pbPort3out);
            this.pnlSwitchingDisplay.Controls.Add(this.pbPort2out);
            this.pnlSwitchingDisplay.Controls.Add(this.pbPort1out);
            this.pnlSwitchingDisplay.Controls.Add(this.pbPort4in);
            this.pnlSwitchingDisplay.Controls.Add(this.pbPort3in);
            this.pnlSwitchingDisplay.Controls.Add(this.pbPort2in);
            this.pnlSwitchingDisplay.Controls.Add(this.pbPort1in);
            resources.ApplyResources(this.pnlSwitchingDisplay, "pnlSwitchingDisplay");
            this.pnlSwitchingDisplay.Name = "pnlSwitchingDisplay";
            // 
            // lblSwitchDestination
            // 
            resources.ApplyResources(this.lblSwitchDestination, "lblSwitchDestination");
            this.lblSwitchDestination.Name = "lblSwitchDestination";
            // 
            // lblSwitchSource
            // 
            resources.ApplyResources(this.lblSwitchSource, "lblSwitchSource");
            this.lblSwitchSource.Name = "lblSwitchSource";
            // 
            // pbPort4out
            // 
            this.pbPort4out.Image = global::E1UCApp.Properties.Resources.RJ45out;
            resources.ApplyResources(this.pbPort4out, "pbPort4out");
            this.pbPort4out.Name = "pbPort4out";
            this.pbPort4out.TabStop = false;
            // 
            // pbPort3out
            // 
            this.pbPort3out.Image = global::E1UCApp.Properties.Resources.RJ45out;
            resources.ApplyResources(this.pbPort3out, "pbPort3out");
            this.pbPort3out.Name = "pbPort3out";
            this.pbPort3out.TabStop = false;
            // 
            // pbPort2out
            // 
            this.pbPort2out.Image = global::E1UCApp.Properties.Resources.RJ45out;
            resources.ApplyResources(this.pbPort2out, "pbPort2out");
            this.pbPort2out.Name = "pbPort2out";
            this.pbPort2out.TabStop = false;
            // 
            // pbPort1out
            // 
            this.pbPort1out.Image = global::E1UCApp.Properties.Resources.RJ45out;
            resources.ApplyResources(this.pbPort1out, "pbPort1out");
            this.pbPort1out.Name = "pbPort1out";
            this.pbPort1out.TabStop = false;
            // 
            // pbPort4in
            // 
            resources.ApplyResources(this.pbPort4in, "pbPort4in");
            this.pbPort4in.Image = global::E1UCApp.Properties.Resources.RJ45in;
            this.pbPort4in.Name = "pbPort4in";
            this.pbPort4in.TabStop = false;
            // 
            // pbPort3in
            // 
            resources.ApplyResources(this.pbPort3in, "pbPort3in");
            this.pbPort3in.Image = global::E1UCApp.Properties.Resources.RJ45in;
            this.pbPort3in.Name = "pbPort3in";
            this.pbPort3in.TabStop = false;
            // 
            // pbPort2in
            // 
            resources.ApplyResources(this.pbPort2in, "pbPort2in");
            this.pbPort2in.Image = global::E1UCApp.Properties.Resources.RJ45in;
            this.pbPort2in.Name = "pbPort2in";
            this.pbPort2in.TabStop = false;
            // 
            // pbPort1in
            // 
            resources.ApplyResources(this.pbPort1in, "pbPort1in");
            this.pbPort1in.BackColor = System.Drawing.Color.Transparent;
            this.pbPort1in.Image = global::E1UCApp.Properties.Resources.RJ45in;
            this.pbPort1in.Name = "pbPort1in";
            this.pbPort1in.TabStop = false;
            // 
            // btnSwitchingApply
            // 
            resources.ApplyResources(this.btnSwitchingApply, "btnSwitchingApply");
            this.btnSwitchingApply.Name = "btnSwitchingApply";
            this.btnSwitchingApply.UseVisualStyleBackColor = true;
            this.btnSwitchingApply.Click += new System.EventHandler(this.btnSwitchingApply_Click);
            // 
            // lblSource1
            // 
            resources.ApplyResources(this.lblSource1, "lblSource1");
            this.lblSource1.Name = "lblSource1";
            // 
            // pnlGrooming
            // 
            this.pnlGrooming.Controls.Add(this.gbGrooming);
            resources.ApplyResources(this.pnlGrooming, "pnlGrooming");
            this.pnlGrooming.Name = "pnlGrooming";
            // 
            // gbGrooming
            // 
            this.gbGrooming.BackColor = System.Drawing.Color.White;
            this.gbGrooming.Controls.Add(this.btnSaveSettings);
            this.gbGrooming.Controls.Add(this.lblPort4Col);
            this.gbGrooming.Controls.Add(this.lblPort3Col);
            this.gbGrooming.Controls.Add(this.lblPort2col);
            this.gbGrooming.Controls.Add(this.lblport1col);
            this.gbGrooming.Controls.Add(this.pbPort4col);
            this.gbGrooming.Controls.Add(this.pbPort3col);
            this.gbGrooming.Controls.Add(this.pbPort2col);
            this.gbGrooming.Controls.Add(this.pbPort1col);
            this.gbGrooming.Controls.Add(this.btnChangeGroomSettings);
            this.gbGrooming.Controls.Add(this.lblGroomingCurrentSettings);
            this.gbGrooming.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.gbGrooming, "gbGrooming");
            this.gbGrooming.Name = "gbGrooming";
            this.gbGrooming.TabStop = false;
            // 
            // btnSaveSettings
            // 
            resources.ApplyResources(this.btnSaveSettings, "btnSaveSettings");
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.UseVisualStyleBackColor = true;
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // lblPort4Col
            // 
            resources.ApplyResources(this.lblPort4Col, "lblPort4Col");
            this.lblPort4Col.Name = "lblPort4Col";
            // 
            // lblPort3Col
            // 
            resources.ApplyResources(this.lblPort3Col, "lblPort3Col");
            this.lblPort3Col.Name = "lblPort3Col";
            // 
            // lblPort2col
            // 
            resources.ApplyResources(this.lblPort2col, "lblPort2col");
            this.lblPort2col.Name = "lblPort2col";
            // 
            // lblport1col
            // 
            resources.ApplyResources(this.lblport1col, "lblport1col");
            this.lblport1col.Name = "lblport1col";
            // 
            // pbPort4col
            // 
            resources.ApplyResources(this.pbPort4col, "pbPort4col");
            this.pbPort4col.Name = "pbPort4col";
            this.pbPort4col.TabStop = false;
            // 
            // pbPort3col
            // 
            resources.ApplyResources(this.pbPort3col, "pbPort3col");
            this.pbPort3col.Name = "pbPort3col";
            this.pbPort3col.TabStop = false;
            // 
            // pbPort2col
            // 
            resources.ApplyResources(this.pbPort2col, "pbPort2col");
            this.pbPort2col.Name = "pbPort2col";
            this.pbPort2col.TabStop = false;
            // 
            // pbPort1col
            // 
            resources.ApplyResources(this.pbPort1col, "pbPort1col");
            this.pbPort1col.Name = "pbPort1col";
            this.pbPort1col.TabStop = false;
            // 
            // btnChangeGroomSettings
            // 
            resources.ApplyResources(this.btnChangeGroomSettings, "btnChangeGroomSettings");
            this.btnChangeGroomSettings.Name = "btnChangeGroomSettings";
            this.btnChangeGroomSettings.UseVisualStyleBackColor = true;
            // 
            // lblGroomingCurrentSettings
            // 
            resources.ApplyResources(this.lblGroomingCurrentSettings, "lblGroomingCurrentSettings");
            this.lblGroomingCurrentSettings.Name = "lblGroomingCurrentSettings";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // pnlCapture
            // 
            this.pnlCapture.Controls.Add(this.gbCapture);
            resources.ApplyResources(this.pnlCapture, "pnlCapture");
            this.pnlCapture.Name = "pnlCapture";
            // 
            // gbCapture
            // 
            this.gbCapture.BackColor = System.Drawing.Color.White;
            this.gbCapture.Controls.Add(this.groupBox4);
            this.gbCapture.Controls.Add(this.gbCapture2);
            this.gbCapture.Controls.Add(this.gbCapture1);
            resources.ApplyResources(this.gbCapture, "gbCapture");
            this.gbCapture.Name = "gbCapture";
            this.gbCapture.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.LightGray;
            this.groupBox4.Controls.Add(this.lblTimeRemaining);
            this.groupBox4.Controls.Add(this.tbdisplaydifference);
            this.groupBox4.Controls.Add(this.progbCapture);
            this.groupBox4.Controls.Add(this.tbCaptureTimeElapsed);
            this.groupBox4.Controls.Add(this.lblCaptureTimeElapsed);
            this.groupBox4.Controls.Add(this.btnStopCapture);
            this.groupBox4.Controls.Add(this.btnBeginCapture);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lblTimeRemaining
            // 
            resources.ApplyResources(this.lblTimeRemaining, "lblTimeRemaining");
            this.lblTimeRemaining.Name = "lblTimeRemaining";
            // 
            // tbdisplaydifference
            // 
            resources.ApplyResources(this.tbdisplaydifference, "tbdisplaydifference");
            this.tbdisplaydifference.Name = "tbdisplaydifference";
            // 
            // progbCapture
            // 
            resources.ApplyResources(this.progbCapture, "progbCapture");
            this.progbCapture.Name = "progbCapture";
            // 
            // tbCaptureTimeElapsed
            // 
            resources.ApplyResources(this.tbCaptureTimeElapsed, "tbCaptureTimeElapsed");
            this.tbCaptureTimeElapsed.Name = "tbCaptureTimeElapsed";
            // 
            // lblCaptureTimeElapsed
            // 
            resources.ApplyResources(this.lblCaptureTimeElapsed, "lblCaptureTimeElapsed");
            this.lblCaptureTimeElapsed.Name = "lblCaptureTimeElapsed";
            // 
            // btnStopCapture
            // 
            resources.ApplyResources(this.btnStopCapture, "btnStopCapture");
            this.btnStopCapture.Name = "btnStopCapture";
            this.btnStopCapture.UseVisualStyleBackColor = true;
            this.btnStopCapture.Click += new System.EventHandler(this.btnStopCapture_Click);
            // 
            // btnBeginCapture
            // 
            resources.ApplyResources(this.btnBeginCapture, "btnBeginCapture");
            this.btnBeginCapture.Name = "btnBeginCapture";
            this.btnBeginCapture.UseVisualStyleBackColor = true;
            this.btnBeginCapture.Click += new System.EventHandler(this.btnBeginCapture_Click);
            // 
            // gbCapture2
            // 
            this.gbCapture2.BackColor = System.Drawing.Color.LightGray;
            this.gbCapture2.Controls.Add(this.cbCapturePort3);
            this.gbCapture2.Controls.Add(this.rbRecToLength);
            this.gbCapture2.Controls.Add(this.rbRecCont);
            this.gbCapture2.Controls.Add(this.lbCaptureFormat);
            this.gbCapture2.Controls.Add(this.masktbCapture);
            this.gbCapture2.Controls.Add(this.cbCaptureSelectAll);
            this.gbCapture2.Controls.Add(this.cbCapturePort4);
            this.gbCapture2.Controls.Add(this.cbCapturePort2);
            this.gbCapture2.Controls.Add(this.cbCapturePort1);
            this.gbCapture2.Controls.Add(this.lblSelectSources);
            resources.ApplyResources(this.gbCapture2, "gbCapture2");
            this.gbCapture2.Name = "gbCapture2";
            this.gbCapture2.TabStop = false;
            // 
            // cbCapturePort3
            // 
            resources.ApplyResources(this.cbCapturePort3, "cbCapturePort3");
            this.cbCapturePort3.Name = "cbCapturePort3";
            this.cbCapturePort3.UseVisualStyleBackColor = true;
            this.cbCapturePort3.CheckedChanged += new System.EventHandler(this.cbCapturePort3_CheckedChanged);
            // 
            // rbRecToLength
            // 
            resources.ApplyResources(this.rbRecToLength, "rbRecToLength");
            this.rbRecToLength.Name = "rbRecToLength";
            this.rbRecToLength.TabStop = true;
            this.rbRecToLength.UseVisualStyleBackColor = true;
            this.rbRecToLength.CheckedChanged += new System.EventHandler(this.rbRecToLength_CheckedChanged);
            // 
            // rbRecCont
            // 
            resources.ApplyResources(this.rbRecCont, "rbRecCont");
            this.rbRecCont.Name = "rbRecCont";
            this.rbRecCont.TabStop = true;
            this.rbRecCont.UseVisualStyleBackColor = true;
            // 
            // lbCaptureFormat
            // 
            resources.ApplyResources(this.lbCaptureFormat, "lbCaptureFormat");
            this.lbCaptureFormat.Name = "lbCaptureFormat";
            // 
            // masktbCapture
            // 
            resources.ApplyResources(this.masktbCapture, "masktbCapture");
            this.masktbCapture.Name = "masktbCapture";
            this.masktbCapture.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.masktbCapture_MaskInputRejected);
            // 
            // cbCaptureSelectAll
            // 
            resources.ApplyResources(this.cbCaptureSelectAll, "cbCaptureSelectAll");
            this.cbCaptureSelectAll.Name = "cbCaptureSelectAll";
            this.cbCaptureSelectAll.UseVisualStyleBackColor = true;
            this.cbCaptureSelectAll.CheckedChanged += new System.EventHandler(this.cbCaptureSelectAll_CheckedChanged);
            // 
            // cbCapturePort4
            // 
            resources.ApplyResources(this.cbCapturePort4, "cbCapturePort4");
            this.cbCapturePort4.Name = "cbCapturePort4";
            this.cbCapturePort4.UseVisualStyleBackColor = true;
            this.cbCapturePort4.CheckedChanged += new System.EventHandler(this.cbCapturePort4_CheckedChanged);
            // 
            // cbCapturePort2
            // 
            resources.ApplyResources(this.cbCapturePort2, "cbCapturePort2");
            this.cbCapturePort2.Name = "cbCapturePort2";
            this.cbCapturePort2.UseVisualStyleBackColor = true;
            this.cbCapturePort2.CheckedChanged += new System.EventHandler(this.cbCapturePort2_CheckedChanged);
            // 
            // cbCapturePort1
            // 
            resources.ApplyResources(this.cbCapturePort1, "cbCapturePort1");
            this.cbCapturePort1.Name = "cbCapturePort1";
            this.cbCapturePort1.UseVisualStyleBackColor = true;
            this.cbCapturePort1.CheckedChanged += new System.EventHandler(this.cbCapturePort1_CheckedChanged);
            // 
            // lblSelectSources
            // 
            resources.ApplyResources(this.lblSelectSources, "lblSelectSources");
            this.lblSelectSources.Name = "lblSelectSources";
            // 
            // gbCapture1
            // 
            this.gbCapture1.BackColor = System.Drawing.Color.LightGray;
            this.gbCapture1.Controls.Add(this.label2);
            this.gbCapture1.Controls.Add(this.tbBufferOverRunCount);
            this.gbCapture1.Controls.Add(this.label1);
            this.gbCapture1.Controls.Add(this.tbBufferFullCount);
            this.gbCapture1.Controls.Add(this.tbCaptureFile);
            this.gbCapture1.Controls.Add(this.btnCaptureBrowseFile);
            this.gbCapture1.Controls.Add(this.btnCaptureClear);
            resources.ApplyResources(this.gbCapture1, "gbCapture1");
            this.gbCapture1.Name = "gbCapture1";
            this.gbCapture1.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbBufferOverRunCount
            // 
            resources.ApplyResources(this.tbBufferOverRunCount, "tbBufferOverRunCount");
            this.tbBufferOverRunCount.Name = "tbBufferOverRunCount";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbBufferFullCount
            // 
            resources.ApplyResources(this.tbBufferFullCount, "tbBufferFullCount");
            this.tbBufferFullCount.Name = "tbBufferFullCount";
            // 
            // tbCaptureFile
            // 
            resources.ApplyResources(this.tbCaptureFile, "tbCaptureFile");
            this.tbCaptureFile.Name = "tbCaptureFile";
            // 
            // btnCaptureBrowseFile
            // 
            resources.ApplyResources(this.btnCaptureBrowseFile, "btnCaptureBrowseFile");
            this.btnCaptureBrowseFile.Name = "btnCaptureBrowseFile";
            this.btnCaptureBrowseFile.UseVisualStyleBackColor = true;
            this.btnCaptureBrowseFile.Click += new System.EventHandler(this.btnCaptureBrowseFile_Click);
            // 
            // btnCaptureClear
            // 
            resources.ApplyResources(this.btnCaptureClear, "btnCaptureClear");
            this.btnCaptureClear.Name = "btnCaptureClear";
            this.btnCaptureClear.UseVisualStyleBackColor = true;
            this.btnCaptureClear.Click += new System.EventHandler(this.btnCaptureClear_Click);
            // 
            // pnlReplay
            // 
            this.pnlReplay.Controls.Add(this.gbReplay);
            this.pnlReplay.Controls.Add(this.pnlReplayExtraFiles);
            resources.ApplyResources(this.pnlReplay, "pnlReplay");
            this.pnlReplay.Name = "pnlReplay";
            // 
            // gbReplay
            // 
            this.gbReplay.BackColor = System.Drawing.Color.White;
            this.gbReplay.Controls.Add(this.pnlReplayBar);
            this.gbReplay.Controls.Add(this.gbReplayPlayback);
            this.gbReplay.Controls.Add(this.gbReplayFile);
            resources.ApplyResources(this.gbReplay, "gbReplay");
            this.gbReplay.Name = "gbReplay";
            this.gbReplay.TabStop = false;
            // 
            // pnlReplayBar
            // 
            this.pnlReplayBar.AllowDrop = true;
            this.pnlReplayBar.BackgroundImage = global::E1UCApp.Properties.Resources.playbackticker;
            this.pnlReplayBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlReplayBar.Controls.Add(this.pbReplayCurrentPos);
            this.pnlReplayBar.Controls.Add(this.pbReplayEnd);
            this.pnlReplayBar.Controls.Add(this.pbReplayStart);
            resources.ApplyResources(this.pnlReplayBar, "pnlReplayBar");
            this.pnlReplayBar.Name = "pnlReplayBar";
            // 
            // pbReplayCurrentPos
            // 
            this.pbReplayCurrentPos.BackColor = System.Drawing.Color.LightBlue;
            this.pbReplayCurrentPos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbReplayCurrentPos, "pbReplayCurrentPos");
            this.pbReplayCurrentPos.Name = "pbReplayCurrentPos";
            this.pbReplayCurrentPos.TabStop = false;
            // 
            // pbReplayEnd
            // 
            this.pbReplayEnd.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.pbReplayEnd, "pbReplayEnd");
            this.pbReplayEnd.Name = "pbReplayEnd";
            this.pbReplayEnd.TabStop = false;
            // 
            // pbReplayStart
            // 
            this.pbReplayStart.BackColor = System.Drawing.Color.LawnGreen;
            resources.ApplyResources(this.pbReplayStart, "pbReplayStart");
            this.pbReplayStart.Name = "pbReplayStart";
            this.pbReplayStart.TabStop = false;
            // 
            // gbReplayPlayback
            // 
            this.gbReplayPlayback.BackColor = System.Drawing.Color.LightGray;
            this.gbReplayPlayback.Controls.Add(this.pbWarningLED);
            this.gbReplayPlayback.Controls.Add(this.label3);
            this.gbReplayPlayback.Controls.Add(this.cbReplayLoop);
            this.gbReplayPlayback.Controls.Add(this.tbReplayEndTime);
            this.gbReplayPlayback.Controls.Add(this.lblEndTime);
            this.gbReplayPlayback.Controls.Add(this.lblStartPosition);
            this.gbReplayPlayback.Controls.Add(this.tbReplayStartTime);
            this.gbReplayPlayback.Controls.Add(this.lblReplayCurrentPos);
            this.gbReplayPlayback.Controls.Add(this.tbReplayCurrentPos);
            this.gbReplayPlayback.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.gbReplayPlayback, "gbReplayPlayback");
            this.gbReplayPlayback.Name = "gbReplayPlayback";
            this.gbReplayPlayback.TabStop = false;
            // 
            // pbWarningLED
            // 
            resources.ApplyResources(this.pbWarningLED, "pbWarningLED");
            this.pbWarningLED.Name = "pbWarningLED";
            this.pbWarningLED.TabStop = false;
            this.pbWarningLED.Click += new System.EventHandler(this.pbWarningLED_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbReplayLoop
            // 
            resources.ApplyResources(this.cbReplayLoop, "cbReplayLoop");
            this.cbReplayLoop.Name = "cbReplayLoop";
            this.cbReplayLoop.UseVisualStyleBackColor = true;
            this.cbReplayLoop.CheckedChanged += new System.EventHandler(this.cbReplayLoop_CheckedChanged);
            // 
            // tbReplayEndTime
            // 
            resources.ApplyResources(this.tbReplayEndTime, "tbReplayEndTime");
            this.tbReplayEndTime.Name = "tbReplayEndTime";
            this.tbReplayEndTime.ReadOnly = true;
            // 
            // lblEndTime
            // 
            resources.ApplyResources(this.lblEndTime, "lblEndTime");
            this.lblEndTime.Name = "lblEndTime";
            // 
            // lblStartPosition
            // 
            resources.ApplyResources(this.lblStartPosition, "lblStartPosition");
            this.lblStartPosition.Name = "lblStartPosition";
            // 
            // tbReplayStartTime
            // 
            resources.ApplyResources(this.tbReplayStartTime, "tbReplayStartTime");
            this.tbReplayStartTime.Name = "tbReplayStartTime";
            this.tbReplayStartTime.ReadOnly = true;
            // 
            // lblReplayCurrentPos
            // 
            resources.ApplyResources(this.lblReplayCurrentPos, "lblReplayCurrentPos");
            this.lblReplayCurrentPos.Name = "lblReplayCurrentPos";
            // 
            // tbReplayCurrentPos
            // 
            resources.ApplyResources(this.tbReplayCurrentPos, "tbReplayCurrentPos");
            this.tbReplayCurrentPos.Name = "tbReplayCurrentPos";
            this.tbReplayCurrentPos.ReadOnly = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.pbReplayStop, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pbReplayPlay, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pbReplayRewind, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.pbReplayPause, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pbReplayStop
            // 
            resources.ApplyResources(this.pbReplayStop, "pbReplayStop");
            this.pbReplayStop.Name = "pbReplayStop";
            this.pbReplayStop.TabStop = false;
            this.pbReplayStop.Click += new System.EventHandler(this.pbReplayStop_Click);
            // 
            // pbReplayPlay
            // 
            resources.ApplyResources(this.pbReplayPlay, "pbReplayPlay");
            this.pbReplayPlay.Name = "pbReplayPlay";
            this.pbReplayPlay.TabStop = false;
            this.pbReplayPlay.Click += new System.EventHandler(this.pbReplayPlay_Click);
            // 
            // pbReplayRewind
            // 
            resources.ApplyResources(this.pbReplayRewind, "pbReplayRewind");
            this.pbReplayRewind.Name = "pbReplayRewind";
            this.pbReplayRewind.TabStop = false;
            this.pbReplayRewind.Click += new System.EventHandler(this.pbReplayRewind_Click);
            // 
            // pbReplayPause
            // 
            resources.ApplyResources(this.pbReplayPause, "pbReplayPause");
            this.pbReplayPause.Name = "pbReplayPause";
            this.pbReplayPause.TabStop = false;
            this.pbReplayPause.Click += new System.EventHandler(this.pbReplayPause_Click);
            // 
            // gbReplayFile
            // 
            resources.ApplyResources(this.gbReplayFile, "gbReplayFile");
            this.gbReplayFile.BackColor = System.Drawing.Color.LightGray;
            this.gbReplayFile.Controls.Add(this.btnReplayExtraFiles);
            this.gbReplayFile.Controls.Add(this.cbReplayEnableFile2);
            this.gbReplayFile.Controls.Add(this.numReplayFile2);
            this.gbReplayFile.Controls.Add(this.cbReplayRawFile);
            this.gbReplayFile.Controls.Add(this.btnReplayCancel2);
            this.gbReplayFile.Controls.Add(this.numReplayFile1);
            this.gbReplayFile.Controls.Add(this.btnReplayOpenFile2);
            this.gbReplayFile.Controls.Add(this.tbReplayFilePath2);
            this.gbReplayFile.Controls.Add(this.lblTotalBytes);
            this.gbReplayFile.Controls.Add(this.lblStreamNumbers);
            this.gbReplayFile.Controls.Add(this.lblNumberStreams);
            this.gbReplayFile.Controls.Add(this.tbReplayTotalBytes);
            this.gbReplayFile.Controls.Add(this.tbReplayStreamNumbers);
            this.gbReplayFile.Controls.Add(this.tbReplayNumberStreams);
            this.gbReplayFile.Controls.Add(this.lblReplayFileLength);
            this.gbReplayFile.Controls.Add(this.tbReplayFileLength);
            this.gbReplayFile.Controls.Add(this.btnReplayCancelFile);
            this.gbReplayFile.Controls.Add(this.btnReplayOpenFile);
            this.gbReplayFile.Controls.Add(this.tbReplayFilePath);
            this.gbReplayFile.Name = "gbReplayFile";
            this.gbReplayFile.TabStop = false;
            // 
            // btnReplayExtraFiles
            // 
            resources.ApplyResources(this.btnReplayExtraFiles, "btnReplayExtraFiles");
            this.btnReplayExtraFiles.Name = "btnReplayExtraFiles";
            this.btnReplayExtraFiles.UseVisualStyleBackColor = true;
            this.btnReplayExtraFiles.Click += new System.EventHandler(this.btnReplayExtraFiles_Click);
            // 
            // cbReplayEnableFile2
            // 
            resources.ApplyResources(this.cbReplayEnableFile2, "cbReplayEnableFile2");
            this.cbReplayEnableFile2.Name = "cbReplayEnableFile2";
            this.cbReplayEnableFile2.UseVisualStyleBackColor = true;
            this.cbReplayEnableFile2.CheckedChanged += new System.EventHandler(this.cbEnableFile2_CheckedChanged);
            // 
            // numReplayFile2
            // 
            resources.ApplyResources(this.numReplayFile2, "numReplayFile2");
            this.numReplayFile2.Name = "numReplayFile2";
            this.numReplayFile2.ValueChanged += new System.EventHandler(this.numReplayFile2_ValueChanged);
            // 
            // cbReplayRawFile
            // 
            resources.ApplyResources(this.cbReplayRawFile, "cbReplayRawFile");
            this.cbReplayRawFile.Name = "cbReplayRawFile";
            this.cbReplayRawFile.UseVisualStyleBackColor = true;
            this.cbReplayRawFile.CheckedChanged += new System.EventHandler(this.cbReplayRawFile_CheckedChanged);
            // 
            // btnReplayCancel2
            // 
            resources.ApplyResources(this.btnReplayCancel2, "btnReplayCancel2");
            this.btnReplayCancel2.Name = "btnReplayCancel2";
            this.btnReplayCancel2.UseVisualStyleBackColor = true;
            this.btnReplayCancel2.Click += new System.EventHandler(this.btnReplayCancel2_Click);
            // 
            // numReplayFile1
            // 
            resources.ApplyResources(this.numReplayFile1, "numReplayFile1");
            this.numReplayFile1.Name = "numReplayFile1";
            this.numReplayFile1.ValueChanged += new System.EventHandler(this.numReplayFile1_ValueChanged);
            // 
            // btnReplayOpenFile2
            // 
            resources.ApplyResources(this.btnReplayOpenFile2, "btnReplayOpenFile2");
            this.btnReplayOpenFile2.Name = "btnReplayOpenFile2";
            this.btnReplayOpenFile2.UseVisualStyleBackColor = true;
            this.btnReplayOpenFile2.Click += new System.EventHandler(this.btnReplayOpenFile2_Click);
            // 
            // tbReplayFilePath2
            // 
            resources.ApplyResources(this.tbReplayFilePath2, "tbReplayFilePath2");
            this.tbReplayFilePath2.Name = "tbReplayFilePath2";
            // 
            // lblTotalBytes
            // 
            resources.ApplyResources(this.lblTotalBytes, "lblTotalBytes");
            this.lblTotalBytes.Name = "lblTotalBytes";
            // 
            // lblStreamNumbers
            // 
            resources.ApplyResources(this.lblStreamNumbers, "lblStreamNumbers");
            this.lblStreamNumbers.Name = "lblStreamNumbers";
            // 
            // lblNumberStreams
            // 
            resources.ApplyResources(this.lblNumberStreams, "lblNumberStreams");
            this.lblNumberStreams.Name = "lblNumberStreams";
            // 
            // tbReplayTotalBytes
            // 
            resources.ApplyResources(this.tbReplayTotalBytes, "tbReplayTotalBytes");
            this.tbReplayTotalBytes.Name = "tbReplayTotalBytes";
            this.tbReplayTotalBytes.ReadOnly = true;
            // 
            // tbReplayStreamNumbers
            // 
            resources.ApplyResources(this.tbReplayStreamNumbers, "tbReplayStreamNumbers");
            this.tbReplayStreamNumbers.Name = "tbReplayStreamNumbers";
            this.tbReplayStreamNumbers.ReadOnly = true;
            this.tbReplayStreamNumbers.TextChanged += new System.EventHandler(this.tbReplayStreamNumbers_TextChanged);
            // 
            // tbReplayNumberStreams
            // 
            resources.ApplyResources(this.tbReplayNumberStreams, "tbReplayNumberStreams");
            this.tbReplayNumberStreams.Name = "tbReplayNumberStreams";
            this.tbReplayNumberStreams.ReadOnly = true;
            // 
            // lblReplayFileLength
            // 
            resources.ApplyResources(this.lblReplayFileLength, "lblReplayFileLength");
            this.lblReplayFileLength.Name = "lblReplayFileLength";
            // 
            // tbReplayFileLength
            // 
            resources.ApplyResources(this.tbReplayFileLength, "tbReplayFileLength");
            this.tbReplayFileLength.Name = "tbReplayFileLength";
            this.tbReplayFileLength.ReadOnly = true;
            // 
            // btnReplayCancelFile
            // 
            resources.ApplyResources(this.btnReplayCancelFile, "btnReplayCancelFile");
            this.btnReplayCancelFile.Name = "btnReplayCancelFile";
            this.btnReplayCancelFile.UseVisualStyleBackColor = true;
            this.btnReplayCancelFile.Click += new System.EventHandler(this.btnReplayCancelFile_Click);
            // 
            // btnReplayOpenFile
            // 
            resources.ApplyResources(this.btnReplayOpenFile, "btnReplayOpenFile");
            this.btnReplayOpenFile.Name = "btnReplayOpenFile";
            this.btnReplayOpenFile.UseVisualStyleBackColor = true;
            this.btnReplayOpenFile.Click += new System.EventHandler(this.btnReplayOpenFile_Click);
            // 
            // tbReplayFilePath
            // 
            resources.ApplyResources(this.tbReplayFilePath, "tbReplayFilePath");
            this.tbReplayFilePath.Name = "tbReplayFilePath";
            // 
            // pnlReplayExtraFiles
            // 
            this.pnlReplayExtraFiles.Controls.Add(this.cbReplayEnableFile4);
            this.pnlReplayExtraFiles.Controls.Add(this.cbReplayEnableFile3);
            this.pnlReplayExtraFiles.Controls.Add(this.numReplayFile4);
            this.pnlReplayExtraFiles.Controls.Add(this.numReplayFile3);
            this.pnlReplayExtraFiles.Controls.Add(this.btnReplayCancel4);
            this.pnlReplayExtraFiles.Controls.Add(this.btnReplayOpenFile4);
            this.pnlReplayExtraFiles.Controls.Add(this.tbReplayFilePath4);
            this.pnlReplayExtraFiles.Controls.Add(this.btnReplayCancel3);
            this.pnlReplayExtraFiles.Controls.Add(this.btnReplayOpenFile3);
            this.pnlReplayExtraFiles.Controls.Add(this.tbReplayFilePath3);
            resources.ApplyResources(this.pnlReplayExtraFiles, "pnlReplayExtraFiles");
            this.pnlReplayExtraFiles.Name = "pnlReplayExtraFiles";
            // 
            // cbReplayEnableFile4
            // 
            resources.ApplyResources(this.cbReplayEnableFile4, "cbReplayEnableFile4");
            this.cbReplayEnableFile4.Name = "cbReplayEnableFile4";
            this.cbReplayEnableFile4.UseVisualStyleBackColor = true;
            this.cbReplayEnableFile4.CheckedChanged += new System.EventHandler(this.cbReplayEnableFile4_CheckedChanged);
            // 
            // cbReplayEnableFile3
            // 
            resources.ApplyResources(this.cbReplayEnableFile3, "cbReplayEnableFile3");
            this.cbReplayEnableFile3.Name = "cbReplayEnableFile3";
            this.cbReplayEnableFile3.UseVisualStyleBackColor = true;
            this.cbReplayEnableFile3.CheckedChanged += new System.EventHandler(this.cbReplayEnableFile3_CheckedChanged);
            // 
            // numReplayFile4
            // 
            resources.ApplyResources(this.numReplayFile4, "numReplayFile4");
            this.numReplayFile4.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numReplayFile4.Name = "numReplayFile4";
            this.numReplayFile4.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // numReplayFile3
            // 
            resources.ApplyResources(this.numReplayFile3, "numReplayFile3");
            this.numReplayFile3.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numReplayFile3.Name = "numReplayFile3";
            this.numReplayFile3.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // btnReplayCancel4
            // 
            resources.ApplyResources(this.btnReplayCancel4, "btnReplayCancel4");
            this.btnReplayCancel4.Name = "btnReplayCancel4";
            this.btnReplayCancel4.UseVisualStyleBackColor = true;
            this.btnReplayCancel4.Click += new System.EventHandler(this.btnReplayCancel4_Click);
            // 
            // btnReplayOpenFile4
            // 
            resources.ApplyResources(this.btnReplayOpenFile4, "btnReplayOpenFile4");
            this.btnReplayOpenFile4.Name = "btnReplayOpenFile4";
            this.btnReplayOpenFile4.UseVisualStyleBackColor = true;
            this.btnReplayOpenFile4.Click += new System.EventHandler(this.btnReplayOpenFile4_Click);
            // 
            // tbReplayFilePath4
            // 
            resources.ApplyResources(this.tbReplayFilePath4, "tbReplayFilePath4");
            this.tbReplayFilePath4.Name = "tbReplayFilePath4";
            // 
            // btnReplayCancel3
            // 
            resources.ApplyResources(this.btnReplayCancel3, "btnReplayCancel3");
            this.btnReplayCancel3.Name = "btnReplayCancel3";
            this.btnReplayCancel3.UseVisualStyleBackColor = true;
            this.btnReplayCancel3.Click += new System.EventHandler(this.btnReplayCancel3_Click);
            // 
            // btnReplayOpenFile3
            // 
            resources.ApplyResources(this.btnReplayOpenFile3, "btnReplayOpenFile3");
            this.btnReplayOpenFile3.Name = "btnReplayOpenFile3";
            this.btnReplayOpenFile3.UseVisualStyleBackColor = true;
            this.btnReplayOpenFile3.Click += new System.EventHandler(this.btnReplayOpenFile3_Click);
            // 
            // tbReplayFilePath3
            // 
            resources.ApplyResources(this.tbReplayFilePath3, "tbReplayFilePath3");
            this.tbReplayFilePath3.Name = "tbReplayFilePath3";
            // 
            // timerCapture
            // 
            this.timerCapture.Interval = 1000;
            this.timerCapture.Tick += new System.EventHandler(this.timerCapture_Tick);
            // 
            // E1UC
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SteelBlue;
            this.Controls.Add(this.pnlReplay);
            this.Controls.Add(this.pnlCapture);
            this.Controls.Add(this.pnlGrooming);
            this.Controls.Add(this.pnlSwitching);
            this.Controls.Add(this.pnlMainControls);
            this.Controls.Add(this.pnlStatusBar);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "E1UC";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.E1UC_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.E1UC_Load);
            this.pnlStatusBar.ResumeLayout(false);
            this.pnlStatusBar.PerformLayout();
            this.gbPortStatus.ResumeLayout(false);
            this.gbPortStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort4Status)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort3Status)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort2Status)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort1Status)).EndInit();
            this.gbDevice.ResumeLayout(false);
            this.gbDevice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPower)).EndInit();
            this.pnlMainControls.ResumeLayout(false);
            this.gbMainControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbGrooming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCapture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSwitching)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlSwitching.ResumeLayout(false);
            this.gbSwitching.ResumeLayout(false);
            this.gbSwitching.PerformLayout();
            this.pnlSwitchingDisplay.ResumeLayout(false);
            this.pnlSwitchingDisplay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort4out)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort3out)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort2out)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort1out)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort4in)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort3in)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort2in)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort1in)).EndInit();
            this.pnlGrooming.ResumeLayout(false);
            this.gbGrooming.ResumeLayout(false);
            this.gbGrooming.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort4col)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort3col)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort2col)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPort1col)).EndInit();
            this.pnlCapture.ResumeLayout(false);
            this.gbCapture.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.gbCapture2.ResumeLayout(false);
            this.gbCapture2.PerformLayout();
            this.gbCapture1.ResumeLayout(false);
            this.gbCapture1.PerformLayout();
            this.pnlReplay.ResumeLayout(false);
            this.gbReplay.ResumeLayout(false);
            this.pnlReplayBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayCurrentPos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayStart)).EndInit();
            this.gbReplayPlayback.ResumeLayout(false);
            this.gbReplayPlayback.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarningLED)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayPlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayRewind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReplayPause)).EndInit();
            this.gbReplayFile.ResumeLayout(false);
            this.gbReplayFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numReplayFile2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReplayFile1)).EndInit();
            this.pnlReplayExtraFiles.ResumeLayout(false);
            this.pnlReplayExtraFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numReplayFile4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReplayFile3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
