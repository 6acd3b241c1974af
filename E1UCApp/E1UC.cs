/*
 * Builds and starts the main window for an E1UC device. The constructor first reads two values
 * from a dongle, through a 32-bit or 64-bit wrapper chosen by process bitness, and uses them to
 * set the capture and replay flags. It then builds the controls, grants standard users access to
 * the Log folder, starts the event log and waits until at least one E1UC system is attached or the
 * user cancels. Next it opens the control ports and the data port of system 0 and loads the saved
 * settings for that system's hex serial number. Finally it starts the status thread, sets button
 * images and enablement from the flags, builds the timeslot grid, wires the mouse handlers and
 * reads the switch and groom settings before calling resetLowTide on the first control port.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

namespace E1UCApp
{
    public partial class E1UC : Form
    {
        #region HIGH LEVEL DIRECTLY ACCESSED OBJECT DECLARATIONS


        //Application parameters
        private bool isReplayEnabled = false;
        /// <summary>
        /// These flags start false and are set only from the dongle values read in the constructor.
        /// They decide whether the Capture and Replay side buttons are enabled or shown with their
        /// disabled images.
        /// </summary>
        private bool isCaptureEnabled = false;
        /// <summary>
        /// Nothing in the constructor sets these two flags. The replay flag controls whether
        /// btnReplayExtraFiles is visible. While the record flag is false, the capture check boxes
        /// show the two-channel tooltip instead of "Select for recording".
        /// </summary>
        private bool isFourStreamRecEnabled = false;
        private bool isFourStreamRepEnabled = false;
        private bool isDebugOnly = false;
        /// <summary>
        /// While this is true, the constructor probes the dongle before anything else. If it were
        /// false, the probe would be skipped and capture and replay would keep their false
        /// defaults.
        /// </summary>
        private bool isSecure = true;
        /// <summary>
        /// Chooses between the DK264 and DK2 calls. It is set from IntPtr.Size, so it reflects the
        /// bitness of the running process, not of the operating system.
        /// </summary>
        private bool is64bit = false;
        /// <summary>
        /// The constructor routes this object's Updated event to da_Updated.
        /// </summary>
        private DataObject da;

        //Interface to device
        public E1UC_DLL.E1UC_API myAPI = new E1UC_DLL.E1UC_API();
        //------------------------------------------------------------------------------------------------------------------//
        //                                  NOTE - DLL DECLARATIONS ARE IN THE DLL SOURCE                                   //
        //------------------------------------------------------------------------------------------------------------------//

        //Array of handles, one handle for each operational port of the E1UC
        private IntPtr SingleHandle = new IntPtr();
        /// <summary>
        /// Assigned from openE1UCSystem_ControlPorts for system 0. Element 0 is the handle that
        /// resetLowTide receives at the end of the constructor.
        /// </summary>
        private IntPtr[] HandleControl;
        
        //Handle to the initial Grooming class
        private GroomClass MainGroomclass = new GroomClass();

        //Handle to access buffer memory
        private IntPtr HandleData = IntPtr.Zero;

        //Array of MATRIX_BUFs to store a copy of the current switching settings
        E1UC_DLL.E1UC_API.MATRIX_BUF[] struc_MatrixList = new E1UC_DLL.E1UC_API.MATRIX_BUF[4];

        //Event log
        FileLog myLog = new FileLog();
        FileLog xmlSet = new FileLog();

        //Timespan for capture and replay of 
        TimeSpan timeElapsed;
        TimeSpan timeToEnd;

          //Objects declared for purpose
        public E1UC_DLL.E1UC_API.PORT_STATUS allports = new E1UC_DLL.E1UC_API.PORT_STATUS(); // not static now as we want it to be publicised

        //Drag and drop colours
        List<Color> portColours = new List<Color>(); // port1 colour, port2 colour, port3 colour, port4 colour
        List<string> portNames = new List<string>();  // port 1 name, port2 name, port3 name, port4 name

        //GUI control lists
        List<Panel> panelList = new List<Panel>();
        List<NumericUpDown> numSwitching = new List<NumericUpDown>();

        //Groom List
        List<PictureBox> groomDisplay = new List<PictureBox>();
        #endregion

        //Lights and noitifers thread
        Thread deviceLights;
        
        //Replay progress bar structures
        #region CLASS FEATURES FOR TRACKING REPLAY FILE PROGRESS BAR WITH READ SIZE AND STREAM SIZES
        FileDetails FileOne;
        FileDetails FileTwo;
        FileDetails FileThree;
        FileDetails FileFour;
        #endregion

        //other global booleans and default differences
        byte pickupPort = 4;
        bool bCheckFIFO;
        byte numberStreamsReplay = 0;
        ImageTool sImage = new ImageTool();
        bool boolLightsBackground = true;
        bool bMouseDown = false;
        bool bReplayPause = false;
        bool bReading = false;
        bool bNotifiers;
        //Replay progress bar declarations
        private ushort DKHandle;
        int threshold;
        private bool bReplayisDragging = false;
        private int currentX;
        private int currentY;

        #region FORM CONTROLS
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlStatusBar;
        private System.Windows.Forms.CheckBox cbAutohide;
        private System.Windows.Forms.CheckBox cbBackground;
        private System.Windows.Forms.GroupBox gbPortStatus;
        private System.Windows.Forms.Label lblPort4status;
        private System.Windows.Forms.Label lblPort3status;
        private System.Windows.Forms.PictureBox pbPort4Status;
        private System.Windows.Forms.PictureBox pbPort3Status;
        private System.Windows.Forms.PictureBox pbPort2Status;
        private System.Windows.Forms.Label lblPort2status;
        private System.Windows.Forms.PictureBox pbPort1Status;
        private System.Windows.Forms.Label lblPort1status;
        private System.Windows.Forms.GroupBox gbDevice;
        private System.Windows.Forms.PictureBox pbPower;
        private System.Windows.Forms.Panel pnlMainControls;
        private System.Windows.Forms.GroupBox gbMainControls;
        private System.Windows.Forms.PictureBox pbGrooming;
        private System.Windows.Forms.PictureBox pbCapture;
        private System.Windows.Forms.PictureBox pbReplay;
        private System.Windows.Forms.PictureBox pbSwitching;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.Panel pnlSwitching;
        private System.Windows.Forms.Panel pnlGrooming;
        private System.Windows.Forms.Panel pnlCapture;
        private System.Windows.Forms.Panel pnlReplay;
        private System.Windows.Forms.GroupBox gbSwitching;
        private System.Windows.Forms.Button btnSwitchingCancel;
        private System.Windows.Forms.Panel pnlSwitchingDisplay;
        private System.Windows.Forms.Button btnSwitchingApply;
        private System.Windows.Forms.GroupBox gbGrooming;
        private System.Windows.Forms.Button btnChangeGroomSettings;
        private System.Windows.Forms.Label lblGroomingCurrentSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox gbCapture;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox tbCaptureTimeElapsed;
        private System.Windows.Forms.Label lblCaptureTimeElapsed;
        private System.Windows.Forms.Button btnStopCapture;
        private System.Windows.Forms.Button btnBeginCapture;
        private System.Windows.Forms.GroupBox gbCapture2;
        private System.Windows.Forms.CheckBox cbCaptureSelectAll;
        private System.Windows.Forms.CheckBox cbCapturePort4;
        private System.Windows.Forms.CheckBox cbCapturePort3;
        private System.Windows.Forms.CheckBox cbCapturePort2;
        private System.Windows.Forms.CheckBox cbCapturePort1;
        private System.Windows.Forms.Label lblSelectSources;
        private System.Windows.Forms.GroupBox gbCapture1;
        private System.Windows.Forms.TextBox tbCaptureFile;
        private System.Windows.Forms.Button btnCaptureBrowseFile;
        private System.Windows.Forms.Button btnCaptureClear;
        private System.Windows.Forms.GroupBox gbReplay;
        private System.Windows.Forms.GroupBox gbReplayPlayback;
        private System.Windows.Forms.TextBox tbReplayEndTime;
        private System.Windows.Forms.Label lblEndTime;
        private System.Windows.Forms.Label lblStartPosition;
        private System.Windows.Forms.TextBox tbReplayStartTime;
        private System.Windows.Forms.Label lblReplayCurrentPos;
        private System.Windows.Forms.TextBox tbReplayCurrentPos;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pbReplayStop;
        private System.Windows.Forms.PictureBox pbReplayPause;
        private System.Windows.Forms.PictureBox pbReplayPlay;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem switchingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem groomingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem captureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replayToolStripMenuItem;
        private System.Windows.Forms.Timer timerCapture;
        private System.Windows.Forms.Label lblSource1;
        private System.Windows.Forms.ToolStripMenuItem aboutSwitchingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutGroomingToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutCaptureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutReplayToolStripMenuItem;
        private System.Windows.Forms.PictureBox pbPort4out;
        private System.Windows.Forms.PictureBox pbPort3out;
        private System.Windows.Forms.PictureBox pbPort2out;
        private System.Windows.Forms.PictureBox pbPort1out;
        private System.Windows.Forms.PictureBox pbPort4in;
        private System.Windows.Forms.PictureBox pbPort3in;
        private System.Windows.Forms.PictureBox pbPort2in;
        private System.Windows.Forms.PictureBox pbPort1in;
        private System.Windows.Forms.ComboBox comboxDeviceList;
        private System.Windows.Forms.Label lblSwitchDestination;
        private System.Windows.Forms.Label lblSwitchSource;
        private System.Windows.Forms.Label lblSource4;
        private System.Windows.Forms.Label lblSource3;
        private System.Windows.Forms.Label lblSource2;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.Label lblPort4Col;
        private System.Windows.Forms.Label lblPort3Col;
        private System.Windows.Forms.Label lblPort2col;
        private System.Windows.Forms.Label lblport1col;
        private System.Windows.Forms.PictureBox pbPort4col;
        private System.Windows.Forms.PictureBox pbPort3col;
        private System.Windows.Forms.PictureBox pbPort2col;
        private System.Windows.Forms.PictureBox pbPort1col;
        private System.Windows.Forms.ToolStripMenuItem deviceInfoToolStripMenuItem;
        private System.Windows.Forms.ProgressBar progbCapture;
        private System.Windows.Forms.MaskedTextBox masktbCapture;
        private System.Windows.Forms.TextBox tbdisplaydifference;
        private System.Windows.Forms.Label lblTimeRemaining;
        private System.Windows.Forms.Label lbCaptureFormat;
        private System.Windows.Forms.PictureBox pbReplayRewind;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbBufferOverRunCount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbBufferFullCount;
        private System.Windows.Forms.PictureBox pbReplayEnd;
        private System.Windows.Forms.PictureBox pbReplayStart;
        private System.Windows.Forms.Panel pnlReplayBar;
        private System.Windows.Forms.PictureBox pbReplayCurrentPos;
        private System.Windows.Forms.CheckBox cbReplayLoop;
        private System.Windows.Forms.ToolStripMenuItem restoreDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem softwareInformationToolStripMenuItem;
        private System.Windows.Forms.RadioButton rbRecToLength;
        private System.Windows.Forms.RadioButton rbRecCont;
        private System.Windows.Forms.Button btnSaveSettings;
        private System.Windows.Forms.GroupBox gbReplayFile;
        private System.Windows.Forms.NumericUpDown numReplayFile2;
        private System.Windows.Forms.CheckBox cbReplayRawFile;
        private System.Windows.Forms.Button btnReplayCancel2;
        private System.Windows.Forms.NumericUpDown numReplayFile1;
        private System.Windows.Forms.Button btnReplayOpenFile2;
        private System.Windows.Forms.TextBox tbReplayFilePath2;
        private System.Windows.Forms.Label lblTotalBytes;
        private System.Windows.Forms.Label lblStreamNumbers;
        private System.Windows.Forms.Label lblNumberStreams;
        private System.Windows.Forms.TextBox tbReplayTotalBytes;
        private System.Windows.Forms.TextBox tbReplayStreamNumbers;
        private System.Windows.Forms.TextBox tbReplayNumberStreams;
        private System.Windows.Forms.Label lblReplayFileLength;
        private System.Windows.Forms.TextBox tbReplayFileLength;
        private System.Windows.Forms.Button btnReplayCancelFile;
        private System.Windows.Forms.Button btnReplayOpenFile;
        private System.Windows.Forms.TextBox tbReplayFilePath;
        private System.Windows.Forms.CheckBox cbReplayEnableFile2;
        private System.Windows.Forms.Panel pnlReplayExtraFiles;
        private System.Windows.Forms.Button btnReplayCancel4;
        private System.Windows.Forms.Button btnReplayOpenFile4;
        private System.Windows.Forms.TextBox tbReplayFilePath4;
        private System.Windows.Forms.Button btnReplayCancel3;
        private System.Windows.Forms.Button btnReplayOpenFile3;
        private System.Windows.Forms.TextBox tbReplayFilePath3;
        private System.Windows.Forms.Button btnReplayExtraFiles;
        private System.Windows.Forms.NumericUpDown numReplayFile4;
        private System.Windows.Forms.NumericUpDown numReplayFile3;
        private System.Windows.Forms.PictureBox pbWarningLED;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbReplayEnableFile4;
        private System.Windows.Forms.CheckBox cbReplayEnableFile3;
        private System.Windows.Forms.Label lblStatus;
        #endregion

        /// <summary>
        /// Statement order here matters. The dongle flags must be known before the side buttons are
        /// enabled. The controls must exist before the device combo box and the settings are
        /// filled. A device must be listed before its serial number can select the settings.
        /// HandleControl must be open before resetLowTide and the settings reads use it.
        /// </summary>
        public E1UC()
        {
            #region Determine if U1AC or U1LT - REMOVE ON U1LT
            // Receives the two leading bytes of each dongle slot, turned into a decimal number. It
            // stays 0 when no dongle is read.
            int U1ACparam = 0; 
            byte[] c = { 0x00, 0x00 }; // seed for XOR'd encryption/decryption key
            // Address of the first dongle slot. The loop below also resets it to this value and
            // steps it by 4.
            UInt16 offset = 0X40;
            // The buffer has five bytes. Each read fills up to lngth (4) bytes, and only the first
            // two are used.
            byte[] memb = new byte[5];
            UInt16 lngth = 4;
            // Holds the last error code from a failed dongle read. The value is not used anywhere
            // else in the constructor.
            UInt32 errNo = 0;

            //DLLImport's are available to 32bit apps only.  So if we are running as 64bit OS.....
            if (IntPtr.Size == 8) is64bit = true; 
            if (isSecure)
            {
                if (!is64bit)
                {
                    // When the driver check fails, the constructor shows the message and returns
                    // at once. None of the setup below runs: no controls, no log, no device open.
                    if (!DK2.DriverInstalled())
                    {
                        MessageBox.Show("No DK2 Driver found - reinstall from a legitimate source.?", "E1UC Device", MessageBoxButtons.OK);
                        return;
                    }
                    // Find returns the handle used for the memory reads. A value of 0 is treated
                    // as "no dongle", and capture and replay then keep their false defaults.
                    DKHandle = DK2.Find(c, null);
                }
                else
                {
                    if (!DK264.DriverInstalled())
                    {
                        MessageBox.Show("No DK2 Driver found - reinstall from a legitimate source.?", "E1UC Device", MessageBoxButtons.OK);
                        return;
                    }
                    DKHandle = DK264.Find(c, null);
                }

                // With no dongle, only the message is shown and construction continues with both
                // features off.
                if (DKHandle == 0)
                    MessageBox.Show("No E1UC Dongle found - default to standard", "E1UC Device", MessageBoxButtons.OK);
                else
                {
                    //we found the device - now try and authenticate it
                    offset = 0x40;
                    // Runs twice, for offsets 0x40 and 0x44. Each pass reads one 4-byte slot, and
                    // each slot can switch on one of the two features.
                    while (offset < 0x48)
                    {
                        if (!is64bit)
                        {
                            // On failure, only the error code is captured. The loop still decodes
                            // whatever memb holds, which is zero on the first pass or the previous
                            // slot's bytes after that.
                            DK2.ReadMemory(DKHandle, c, 47, offset, memb, lngth);
                            if (!DK2.Success())
                                errNo = DK2.GetLastError();
                        }
                        else
                        {
                            DK264.ReadMemory(DKHandle, c, 47, offset, memb, lngth);
                            if (!DK264.Success())
                                errNo = DK264.GetLastError();
                        }

                        // Builds a decimal string from the first two bytes, each zero-padded to at
                        // least two digits. For example, bytes 30 and 6 give "30" + "06" = "3006",
                        // which enables capture; bytes 30 and 7 give "3007", which enables replay.
                        string tempString = "";
                        for (int i = 0; i < 2; i++)
                        {
                            // Bytes below 10 get a leading zero so that both fields keep their
                            // width. Without it, 30 and 6 would give "306" instead of "3006".
                            if (memb[i] < 10) tempString += "0";
                            tempString += memb[i].ToString();
                        }
                        try
                        {
                            // The string holds only digits and is at most six characters long, so
                            // it fits in an Int32. The catch sets 0 for any string that cannot be
                            // parsed.
                            U1ACparam = Convert.ToInt32(tempString);
                        }
                        catch (FormatException)
                        {
                            U1ACparam = 0;
                        }
                        // Either value may appear in either slot. A slot with any other value
                        // clears only the flag tied to its own offset: capture at 0x40, replay at
                        // 0x44. So a 3007 read at 0x40 is cleared again when 0x44 holds something
                        // else.
                        switch (U1ACparam)
                        {
                            case 3006:
                                isCaptureEnabled = true;
                                break;
                            case 3007:
                                isReplayEnabled = true;
                                break;
                            default:
                                if (offset == 0x40) isCaptureEnabled = false;
                                if (offset == 0x44) isReplayEnabled = false;
                                break;
                        }
                        // Steps to the next 4-byte slot. After the second pass, offset reaches
                        // 0x48 and the loop ends.
                        offset += 4;
                    } //end while

                    
                } //end else

            }



            #endregion

            // A failure while building the controls is shown in a message box, and construction
            // then carries on with whatever controls were created.
            try
            {
                InitializeComponent();
            }
            catch(Exception e)
            {
                MessageBox.Show(e.ToString(), "Error", MessageBoxButtons.OK);
            }

            //create instance of dataobject 
            da = new DataObject();
            
            //subscribe to its event
            da.Updated += new EventHandler<DataObjectEventArgs>(da_Updated);

            //subscribe to application startup and close event handlers
            this.Load += new EventHandler(Form1_Load);
            
            //Start Logging
            myLog.FileLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Log";
            // The log folder is the Log subfolder beside the running assembly. The settings XML
            // file is kept in the same folder.
            myLog.FileName = "eventLog.txt";

            // Rights are granted only when the Log folder already exists (the build creates it),
            // and only on Windows. BUILTIN\Users gets read, write and append access that flows
            // down to child folders and files, so a standard user can write the event log and the
            // settings file.
            DirectoryInfo dInfo = new DirectoryInfo(myLog.FileLocation );
            if (dInfo.Exists && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                DirectorySecurity dSecurity = dInfo.GetAccessControl();
                FileSystemAccessRule rule = new FileSystemAccessRule(
                    new NTAccount("BUILTIN\\Users")
                    , FileSystemRights.ReadData
                    | FileSystemRights.WriteData
                    | FileSystemRights.AppendData
                    | FileSystemRights.ReadExtendedAttributes
                    | FileSystemRights.WriteExtendedAttributes
                    | FileSystemRights.ReadAttributes
                    | FileSystemRights.WriteAttributes
                    | FileSystemRights.ReadPermissions
                   , InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow
                );
                dSecurity.AddAccessRule(rule);
                CanonicalizeDacl(dSecurity);
                dInfo.SetAccessControl(dSecurity);
            }
            
            // This is the first log entry. It comes after the folder rights are set, so a standard
            // user can append to the log.
            myLog.RecordMessage("Application Launched", FileLog.MessageType.Informational);
            UInt32 errorID = 9999;
            // Fills myAPI.E1UC with the attached systems. The returned code is stored but not
            // checked. The list count alone decides whether to retry.
            errorID = myAPI.createListE1UCDevice();
            if (myAPI.E1UC.Count == 0)
            {
                
                // Loops until at least one system is listed. Retry lists the systems again. Cancel
                // ends the process with exit code 1, so no code below runs without a device.
                do
                {
                    myLog.RecordMessage("createListEvent no systems found", FileLog.MessageType.Warning);
                    if (MessageBox.Show("no E1UC systems found. Did you forget to plug it in?", "E1UC Device", MessageBoxButtons.RetryCancel) == DialogResult.Retry)
                    {
                        errorID = myAPI.createListE1UCDevice();
                    }
                    else
                    {
                        System.Environment.Exit(1);
                    }
                } while (myAPI.E1UC.Count == 0);
            }
            else myLog.RecordMessage("createListEventSuccess", FileLog.MessageType.Informational);
            // Serial numbers are shown and looked up in their hex form. Device 0's serial selects
            // the saved settings even when several systems are attached.
            ConvertToHex myHexConverter = new ConvertToHex();
            // Each system found is listed by its own serial number; the settings are read for
            // device 0's.
            string myHexSerial = myHexConverter.Convert(myAPI.E1UC[0].SerialNumber);
            // The combo box lists the systems in the same order as myAPI.E1UC. Index 0 is selected
            // so that it matches the system opened below.
            for (int i = 0; i < myAPI.E1UC.Count; i++)
            {
                comboxDeviceList.Items.Add(myHexConverter.Convert(myAPI.E1UC[i].SerialNumber));
            }
            comboxDeviceList.SelectedIndex = 0;
            errorID = 9999;
            try
            {
                // If the open fails, the error is logged and the application exits, as it does
                // when a lost device cannot be reopened.
                HandleControl = myAPI.openE1UCSystem_ControlPorts(0, ref errorID);
                // A non-zero errorID is turned into an E1UCException. That way the logging and the
                // exit with code 100 live in one catch block.
                if (errorID != 0)
                    throw new E1UCException("openE1UCSystem_ControlPorts failure", errorID);
                else myLog.RecordMessage("openE1UCSystem_ControlPorts success", FileLog.MessageType.Informational);
            }
            catch (E1UCException e)
            {
                myLog.RecordMessage(e, Log.MessageType.Failure);
                MessageBox.Show("Application exiting");
                Environment.Exit(100);
            }
            finally
            {
                // Resets errorID to a non-zero value before the data-port open, which reuses the
                // same variable.
                errorID = 9999;
            }

            try
            {
                // Opens the data handle of card 0 in system 0. Only this step's failure is logged
                // without exiting, and HandleData then stays IntPtr.Zero.
                HandleData = myAPI.openE1UCDevice(myAPI.E1UC[0].CARD[0].Data, ref errorID);
                if (errorID != 0)
                    throw new E1UCException("openE1UCDevice (HandleData)", errorID);
                else myLog.RecordMessage("openE1UCDevice (HandleData) success", FileLog.MessageType.Informational);
            }
            catch (E1UCException e)
            {
                // Construction continues after this failure. Later code that uses HandleData sees
                // the zero handle it started with.
                myLog.RecordMessage(e, Log.MessageType.Failure);
            }
            // read settings from my Settings file:
            if (!System.IO.File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Log\" + @"applicationsettings.xml"))
            {
                //write it
                writeXMLFile();
            }
            // A default settings file is written first if none exists, so this read always has a
            // file to open. The read is keyed by device 0's hex serial.
            readXMLFile(myHexSerial);

            // replay more files and filenumber sets that are uncheckable location at the start as well
            tbReplayFilePath2.Enabled = false;
            // The second-file controls and both file-number selectors start disabled.
            // numReplayFile1 and numReplayFile2 are limited to 0–3.
            numReplayFile1.Enabled = false;
            numReplayFile2.Enabled = false;
            btnReplayOpenFile2.Enabled = false;
            btnReplayCancel2.Enabled = false;
            cbReplayEnableFile2.Enabled = false;

            // Replay File NUMBERS Maximum
            numReplayFile1.Maximum = 3;
            numReplayFile2.Maximum = 3;

            //Backgrounds Thread/Processes and Timer object Init
            deviceLights = new Thread(backgroundStreamStatus);
            // Starts backgroundStreamStatus on its own thread before the images below are set. The
            // thread is not marked IsBackground, so the process stays alive while it runs.
            deviceLights.Name = "Background Status";
            deviceLights.Priority = ThreadPriority.Lowest;
            deviceLights.Start();

            // Buttons Images
            pbSwitching.Image = Properties.Resources.button_switching_unpressed;
            pbGrooming.Image = Properties.Resources.button_grooming_unpressed;
            pbCapture.Image = Properties.Resources.button_capture_unpressed;
            pbReplay.Image = Properties.Resources.button_replay_unpressed;
            pbPower.Image = Properties.Resources.green_led_icon;
            pbPort1Status.Image = Properties.Resources.led_rectangular_h_red;
            pbPort2Status.Image = Properties.Resources.led_rectangular_h_red;
            pbPort3Status.Image = Properties.Resources.led_rectangular_h_red;
            pbPort4Status.Image = Properties.Resources.led_rectangular_h_red;
            this.Icon = Properties.Resources.E1UC_Logo_icon; // used to be a bitmap until it kept jamming on a lighting.invoke

            /////// change icons if software is not available 
            if (isReplayEnabled) pbReplay.Enabled = true;
            else
            {
                // When replay is off, the button is disabled and shows its disabled image. The
                // capture button is handled the same way below.
                pbReplay.Enabled = false;
                pbReplay.Image = Properties.Resources.button_replay_disabled;
            }

            if (isCaptureEnabled) pbCapture.Enabled = true;
            else
            {
                pbCapture.Enabled = false;
                pbCapture.Image = Properties.Resources.button_capture_disabled;
            }

            // Replay uses only the first two file rows unless the four-stream replay flag is set.
            if (isFourStreamRepEnabled) btnReplayExtraFiles.Visible = true;
            else btnReplayExtraFiles.Visible = false;

            // Replay Image Buttons
            pbReplayPlay.Image = Properties.Resources.CustomPlayGreyed;
            // The transport buttons start with their greyed images.
            pbReplayPause.Image = Properties.Resources.CustomPauseGreyed;
            pbReplayStop.Image = Properties.Resources.CustomStopGreyed;
            pbReplayRewind.Image = Properties.Resources.CustomRewindGreyed;

            // for progress bar
            pbReplayStart.Image = Properties.Resources.StartBar;
            pbReplayEnd.Image = Properties.Resources.EndBar;

            //Image for Warning light - heartbeat
            pbWarningLED.Image = Properties.Resources.heartbeaton;


            //initialise start side panel selection
            pnlSwitching.Visible = false;
            // Every side panel starts hidden. panelList keeps them in the order switching,
            // grooming, capture, replay.
            pnlGrooming.Visible = false;
            pnlCapture.Visible = false;
            pnlReplay.Visible = false;

            // add panels to global list
            panelList.Add(pnlSwitching);
            panelList.Add(pnlGrooming);
            panelList.Add(pnlCapture);
            panelList.Add(pnlReplay);

            // drawning some columns and rows
            //columns timeslots 1-16
            List<Label> tlpTimeSlotColumnLabel = new List<Label>();
            // Row 0 shows the labels TS0–TS15, each font 2 points smaller than the default.
            for (int i = 0; i < 16; i++)
            {
                tlpTimeSlotColumnLabel.Add(new Label());
                tlpTimeSlotColumnLabel[i].Font = new Font(tlpTimeSlotColumnLabel[i].Font.FontFamily, tlpTimeSlotColumnLabel[i].Font.Size - 2);
                tlpTimeSlotColumnLabel[i].Text = "TS" + i.ToString();
                tableLayoutPanel2.Controls.Add(tlpTimeSlotColumnLabel[i], i, 0);
            }
            for (int i = 0; i < 16; i++)
            {
                tlpTimeSlotColumnLabel.Add(new Label());
                // Row 3 shows TS16–TS31. They copy the size of label 0, which is already reduced,
                // so both label rows match. For example, a default size of 8.25 gives 6.25 in both
                // rows.
                tlpTimeSlotColumnLabel[i + 16].Font = new Font(tlpTimeSlotColumnLabel[0].Font.FontFamily, tlpTimeSlotColumnLabel[0].Font.Size);
                tlpTimeSlotColumnLabel[i + 16].Text = "TS" + (i + 16).ToString();
                tableLayoutPanel2.Controls.Add(tlpTimeSlotColumnLabel[i + 16], i, 3);
            }

            //lights grid
            int cellIndex = 0;
            // Adds 32 picture boxes to rows 1 and 2. groomDisplay index j*16+i maps to timeslot i
            // in row 1 and to timeslot 16+i in row 2. For example, index 17 sits in column 1 of
            // row 2, under the label TS17.
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < 16; i++)
                {
                    groomDisplay.Add(new PictureBox());
                    tableLayoutPanel2.Controls.Add(groomDisplay[cellIndex], i, j + 1);
                    cellIndex++;
                }
            }

            // maskedtextbox for capture
            masktbCapture.Mask = "00:00:00:00";

            // Set controls as not active
            switchingToolStripMenuItem.Enabled = false;
            // All four feature menu items start disabled. "Record to length" is the default
            // capture mode.
            groomingToolStripMenuItem.Enabled = false;
            captureToolStripMenuItem.Enabled = false;
            replayToolStripMenuItem.Enabled = false;
            rbRecToLength.Checked = true;
            rbRecCont.Checked = false;
            // Starts the form at its compact size of 663 by 285.
            this.Size = new Size(663, 285);

            // event handlers for port panel GUI
            pbPort1in.MouseDown += PickUp_MouseDown;
            // Only the input picture boxes start a drag, through mouse-down. Mouse enter and leave
            // on them call the pick-up zone handlers.
            pbPort2in.MouseDown += PickUp_MouseDown;
            pbPort3in.MouseDown += PickUp_MouseDown;
            pbPort4in.MouseDown += PickUp_MouseDown;
            pbPort1in.MouseEnter += PickUpZone_MouseEnter;
            pbPort2in.MouseEnter += PickUpZone_MouseEnter;
            pbPort3in.MouseEnter += PickUpZone_MouseEnter;
            pbPort4in.MouseEnter += PickUpZone_MouseEnter;
            pbPort1in.MouseLeave += PickUpZone_MouseLeave;
            pbPort2in.MouseLeave += PickUpZone_MouseLeave;
            pbPort3in.MouseLeave += PickUpZone_MouseLeave;
            pbPort4in.MouseLeave += PickUpZone_MouseLeave;

            // Both input and output picture boxes share General_MouseUp, so a drag can end over
            // either kind of box.
            pbPort1in.MouseUp += General_MouseUp;
            pbPort2in.MouseUp += General_MouseUp;
            pbPort3in.MouseUp += General_MouseUp;
            pbPort4in.MouseUp += General_MouseUp;

            pbPort1out.MouseUp += General_MouseUp;
            pbPort2out.MouseUp += General_MouseUp;
            pbPort3out.MouseUp += General_MouseUp;
            pbPort4out.MouseUp += General_MouseUp;

            // The output picture boxes are the drop-off zones. The switching display panel behind
            // them is wired as the forbidden zone.
            pbPort1out.MouseEnter += DropOffZone_MouseEnter;
            pbPort2out.MouseEnter += DropOffZone_MouseEnter;
            pbPort3out.MouseEnter += DropOffZone_MouseEnter;
            pbPort4out.MouseEnter += DropOffZone_MouseEnter;
            pbPort1out.MouseLeave += DropOffZone_MouseLeave;
            pbPort2out.MouseLeave += DropOffZone_MouseLeave;
            pbPort3out.MouseLeave += DropOffZone_MouseLeave;
            pbPort4out.MouseLeave += DropOffZone_MouseLeave;

            pnlSwitchingDisplay.MouseEnter += ForbiddenZone_MouseEnter;
            pnlSwitchingDisplay.MouseLeave += ForbiddenZone_MouseLeave;

            // event handlers for replay progress bar
            pbReplayStart.MouseDown += new MouseEventHandler(Replay_MouseDown);
            // The start and end markers share the same three replay handlers, so those handlers
            // tell the markers apart by the sender.
            pbReplayStart.MouseMove += new MouseEventHandler(Replay_MouseMove);
            pbReplayStart.MouseUp += new MouseEventHandler(Replay_MouseUp);

            // Same wiring as the start marker.
            pbReplayEnd.MouseDown += new MouseEventHandler(Replay_MouseDown);
            pbReplayEnd.MouseMove += new MouseEventHandler(Replay_MouseMove);
            pbReplayEnd.MouseUp += new MouseEventHandler(Replay_MouseUp);

            // Tooltips

            ToolTip tP = new ToolTip();
            // Each control gets its own ToolTip instance.
            tP.SetToolTip(gbPortStatus, "Click on stream status lights to change settings for individual ports");
            ToolTip tP1 = new ToolTip();
            tP1.SetToolTip(pbPort1Status, "Click on stream status lights to change settings for individual ports");
            ToolTip tP2 = new ToolTip();
            tP2.SetToolTip(pbPort2Status, "Click on stream status lights to change settings for individual ports");
            ToolTip tP3 = new ToolTip();
            tP3.SetToolTip(pbPort3Status, "Click on stream status lights to change settings for individual ports");
            ToolTip tP4 = new ToolTip();
            tP4.SetToolTip(pbPort4Status, "Click on stream status lights to change settings for individual ports");
            ToolTip tD = new ToolTip();
            tD.SetToolTip(pbPower, "Click on status light to change device settings");
            ToolTip tD1 = new ToolTip();
            tD.SetToolTip(gbDevice, "Click on status light to change device settings");
            ToolTip tC = new ToolTip();
            tC.SetToolTip(cbCapturePort1, "Select for recording");
            ToolTip tC1 = new ToolTip();
            tC1.SetToolTip(cbCapturePort2, "Select for recording");
            ToolTip tC2 = new ToolTip();
            tC2.SetToolTip(cbCapturePort3, "Select for recording");
            ToolTip tC3 = new ToolTip();
            tC3.SetToolTip(cbCapturePort4, "Select for recording");
            ToolTip tC4 = new ToolTip();
            tC4.SetToolTip(btnBeginCapture, "Start capture");

            // The four-stream record flag is never set in the constructor, so this branch replaces
            // the "Select for recording" text with the two-channel notice on all four capture
            // check boxes.
            if (!isFourStreamRecEnabled)
            {
                tC.SetToolTip(cbCapturePort1, "Only two channels may be selected");
                tC1.SetToolTip(cbCapturePort2, "Only two channels may be selected");
                tC2.SetToolTip(cbCapturePort3, "Only two channels may be selected");
                tC3.SetToolTip(cbCapturePort4, "Only two channels may be selected");
            }


            // The switch settings are read after the control ports are open and the settings file
            // has been loaded.
            readSwitchSettings();

            readGroomSettings();
            // Runs last on control port 0 of system 0. Without a successful open, the process
            // would have exited earlier.
            myAPI.resetLowTide(HandleControl[0]);
        }
    }
}
