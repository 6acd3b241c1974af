using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Drawing;
using E1UC_DLL;

namespace E1UCApp
{
    public partial class E1UC : Form
    {
        #region Security

        /// <summary>
        /// Sorts the access control entries of an object's DACL into canonical order
        /// </summary>
        /// <param name="objectSecurity"></param>
        private static void CanonicalizeDacl(NativeObjectSecurity objectSecurity)
        {
            // Rejects a null security object before anything reads it.
            if (objectSecurity == null)
            {
                throw new ArgumentNullException("objectSecurity");
            }
            // Already canonical, so the DACL is left exactly as it is and nothing is written back.
            if (objectSecurity.AreAccessRulesCanonical)
            {
                return;
            }

            // A canonical ACL must have ACES sorted according to the following order:
            //   1. Access-denied on the object
            //   2. Access-denied on a child or property
            //   3. Access-allowed on the object
            //   4. Access-allowed on a child or property
            //   5. All inherited ACEs 
            RawSecurityDescriptor descriptor = new RawSecurityDescriptor(objectSecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access));
            // One list per ordering bucket. Explicit ACEs are split by type, and every inherited
            // ACE goes to one list whatever its type, so inherited entries keep their relative
            // order at the end.
            List<CommonAce> implicitDenyDacl = new List<CommonAce>();
            List<CommonAce> implicitDenyObjectDacl = new List<CommonAce>();
            List<CommonAce> inheritedDacl = new List<CommonAce>();
            List<CommonAce> implicitAllowDacl = new List<CommonAce>();
            List<CommonAce> implicitAllowObjectDacl = new List<CommonAce>();
            foreach (CommonAce ace in descriptor.DiscretionaryAcl)
            {
                if ((ace.AceFlags & AceFlags.Inherited) == AceFlags.Inherited)
                {
                    inheritedDacl.Add(ace);
                }
                else
                {
                    // ACE types other than these four are in no list, so they never reach the new
                    // DACL. The count check below catches that case.
                    switch (ace.AceType)
                    {
                        case AceType.AccessAllowed:
                            implicitAllowDacl.Add(ace);
                            break;
                        case AceType.AccessDenied:
                            implicitDenyDacl.Add(ace);
                            break;
                        case AceType.AccessAllowedObject:
                            implicitAllowObjectDacl.Add(ace);
                            break;
                        case AceType.AccessDeniedObject:
                            implicitDenyObjectDacl.Add(ace);
                            break;
                    }
                }
            }
            // Shared insert position. Each ForEach adds right after the previous bucket, so the
            // buckets are written in the order deny, deny-object, allow, allow-object, inherited.
            int aceIndex = 0;
            RawAcl newDacl = new RawAcl(descriptor.DiscretionaryAcl.Revision, descriptor.DiscretionaryAcl.Count);
            implicitDenyDacl.ForEach(ace => { newDacl.InsertAce(aceIndex++, ace); });
            implicitDenyObjectDacl.ForEach(ace => { newDacl.InsertAce(aceIndex++, ace); });
            implicitAllowDacl.ForEach(ace => { newDacl.InsertAce(aceIndex++, ace); });
            implicitAllowObjectDacl.ForEach(ace => { newDacl.InsertAce(aceIndex++, ace); });
            inheritedDacl.ForEach(ace => { newDacl.InsertAce(aceIndex++, ace); });
            // If any ACE was left out of every list, the rebuilt DACL would be shorter than the
            // original. Returning here leaves the object's security unchanged rather than silently
            // dropping an entry.
            if (aceIndex != descriptor.DiscretionaryAcl.Count)
            {
                return;
            }

            descriptor.DiscretionaryAcl = newDacl;

            // Only the Access section is written back, so owner, group and audit settings stay as
            // they were.
            objectSecurity.SetSecurityDescriptorSddlForm(descriptor.GetSddlForm(AccessControlSections.Access), AccessControlSections.Access);
        }

        #endregion

        private void Form1_Load(object sender, EventArgs e)
        {
            btnChangeGroomSettings.Click += new EventHandler(btnChangeGroomSettings_Click);
        }

        /// <summary>
        /// Whenever the form is closed I shutdown any background threads 
        /// and close the connection to the E1UC
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 9999 is only a starting value. Each close replaces it with the status the device
            // returns, and 0 means success.
            uint status = 9999;
            // Clearing the flag first lets the lights thread leave its loop. Join then waits for
            // it to finish, so it never uses a handle after the handles below are closed.
            boolLightsBackground = false;
            try
            {
                deviceLights.Join();                // Wait until the device lights thread is finished

                // The data handle is closed before the control handle. Each close has its own try,
                // so a failure on the first still lets the second run.
                status = myAPI.closeE1UCDataDevice(HandleData);
                if (status != 0)
                    throw (new E1UCException("closeE1UCDataDevice error", status));
                else
                    myLog.RecordMessage("closeE1UCDataDevice success", Log.MessageType.Informational);
            }
            catch (E1UCException except)
            {
                myLog.RecordMessage(except, Log.MessageType.Error);
            }
            finally
            {
                status = 9999;
            }
            try
            {
                status = myAPI.closeE1UCDevice(HandleControl[0]);
                if (status != 0)
                    throw (new E1UCException("closeE1UCDevice error", status));
                else
                    myLog.RecordMessage("closeE1UDevice success", Log.MessageType.Informational);
            }
            catch (E1UCException except)
            {
                myLog.RecordMessage(except, Log.MessageType.Error);
            }
        }

        /// <summary>
        /// When user clicks on the light, I change the image back to Active
        /// and reset the FIFO for TiSi, which deactivates any FIFO High lights
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbWarningLED_Click(object sender, EventArgs e)
        {
            pbWarningLED.Image = E1UCApp.Properties.Resources.heartbeaton;
            myAPI.resetLowTide(HandleControl[0]);
        }

        #region Panel button clicks

        /// <summary>
        /// Switching button, swaps click image and calls resize function 
        /// on whether or not the panel is displayed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbSwitching_Click(object sender, EventArgs e)
        {
            if (pnlSwitchingDisplay.Visible) pbSwitching.Image = E1UCApp.Properties.Resources.button_switching_unpressed;
            else pbSwitching.Image = E1UCApp.Properties.Resources.button_switching_pressed;
            resizewindow(sender);
            disableMenu(sender);
            drawSwitchSettings();
        }
        /// <summary>
        /// Grooming button, swaps click image and calls resize function 
        /// on whether or not the panel is displayed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbGrooming_Click(object sender, EventArgs e)
        {
            if (pnlGrooming.Visible) pbGrooming.Image = E1UCApp.Properties.Resources.button_grooming_unpressed;
            else pbGrooming.Image = E1UCApp.Properties.Resources.button_grooming_pressed;
            resizewindow(sender);
            disableMenu(sender);
        }
        /// <summary>
        /// Capture button, swaps click image and calls resize function 
        /// on whether or not the panel is displayed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbCapture_Click(object sender, EventArgs e)
        {
            if (pnlCapture.Visible) pbCapture.Image = E1UCApp.Properties.Resources.button_capture_unpressed;
            else
            {
                pbCapture.Image = E1UCApp.Properties.Resources.button_capture_pressed;
                // Capture and replay are never shown together. Opening capture while replay is
                // visible first fires the replay stop action, then toggles the replay panel off
                // through its own click handler so its image and size change too.
                if (pnlReplay.Visible)          // if the replay panel is already visible, fire the replay
                {                               // stop event and button 
                    ReplayButtonEventHandler(pbReplayStop);
                    pbReplay_Click(pbReplay, e);
                }
            }
            resizewindow(sender);
            disableMenu(sender);
        }
        /// <summary>
        /// Replay button, swaps click image and calls resize function 
        /// on whether or not the panel is displayed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbReplay_Click(object sender, EventArgs e)
        {
            if (pnlReplay.Visible) pbReplay.Image = E1UCApp.Properties.Resources.button_replay_unpressed;
            else
            {
                pbReplay.Image = E1UCApp.Properties.Resources.button_replay_pressed;
                // Same rule the other way round: opening replay closes the capture panel through
                // the capture click handler, which also resets the capture button image.
                if (pnlCapture.Visible)         // if the capture panel is already visible, fire the capture 
                {                               // stop event and button 
                    pbCapture_Click(pbCapture, e);
                }
            }
            resizewindow(sender);
            disableMenu(sender);
        }
        /// <summary>
        /// When the background box is ticked. This will disable the top menu to disable
        /// all panels at once. Also disables the panel selection menus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbBackground_CheckedChanged(object sender, EventArgs e)
        {
            resizewindow(sender);
            disableMenu(sender);
        }

        #endregion
        
        /// <summary>
        /// Fires whenever a different E1UC is selected in the combobox box.
        /// After the user selects a new E1UC to change the settings for i make 
        /// sure I open a control handle for that device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboxDeviceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            uint status = 9999;
            // Nothing is selected while the list is being filled or cleared.
            if (comboxDeviceList.SelectedIndex < 0) return;

            // Opens a new control handle for the chosen device, listed in the order of myAPI.E1UC.
            // Later grooming and switching calls go through this handle.
            HandleControl = myAPI.openE1UCSystem_ControlPorts((uint)comboxDeviceList.SelectedIndex, ref status);
        }

        /// <summary>
        /// Fired whenever the user clicks on "Device Preferences". Preference form is fired and
        /// prompted on what settings where recalled to display. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Preferences preferencesInstance = new Preferences();
            passPreferenceData passData = preferencesInstance.receiveData;
            ConvertToHex myHexConvert = new ConvertToHex();

            passData(portColours, portNames,myHexConvert.Convert(myAPI.E1UC[0].SerialNumber), threshold, bNotifiers);
            
            // ShowDialog blocks until the preferences form closes. Only after that are the saved
            // colours and names read back and the grooming view redrawn with them.
            preferencesInstance.ShowDialog();
            
            readXMLFile(myHexConvert.Convert(myAPI.E1UC[0].SerialNumber));

            readGroomSettings();
        }

        #region Hide or show panels and resize window accordingly

        /// <summary>
        /// Finds where the mouseclick is from and toggles whether or not the panels
        /// are visible.
        /// Then refits the window around the visible panels.
        /// </summary>
        /// <param name="sender"></param>
        private void resizewindow(object sender)
        {
            if (sender.Equals(pbSwitching)) pnlSwitching.Visible = !pnlSwitching.Visible;
            else if (sender.Equals(pbGrooming)) pnlGrooming.Visible = !pnlGrooming.Visible;
            else if (sender.Equals(pbCapture)) pnlCapture.Visible = !pnlCapture.Visible;
            else if (sender.Equals(pbReplay)) pnlReplay.Visible = !pnlReplay.Visible;

            // The background box can only be changed while every panel is hidden.
            if (panelList.Count(p => p.Visible == true) > 0) 
            { 
                cbBackground.Enabled = false;
            }
            else cbBackground.Enabled = true;

            if (sender.Equals(cbBackground))
            {
                // Background mode shrinks the window to the 120-pixel strip. Unticking it restores
                // the 285-pixel base height.
                if (cbBackground.Checked) this.Size = new Size(663, 120);
                else if (cbBackground.Checked == false) this.Size = new Size(663, 285);
            }
            if (cbBackground.Checked == false)
            {
                // Each visible panel adds 176 pixels to the 285-pixel base. For example, two
                // panels give 285 + 2 × 176 = 637.
                switch (panelList.Count(p => p.Visible == true))
                {
                    case 0: this.Size = new Size(663, 285); break;
                    case 1: this.Size = new Size(663, 461); break;
                    case 2: this.Size = new Size(663, 637); break;
                    case 3: this.Size = new Size(663, 813); break;
                    case 4: this.Size = new Size(663, 989); break;
                }
            }
            // Switch settings are re-read on every toggle, so the switching display always shows
            // what the device holds.
            readSwitchSettings();
        }
        #endregion

        #region Switching

        /// <summary>
        /// Apply button on switching panel. Takes whatever is displayed 
        /// and send it to E1UC for that selected device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSwitchingApply_Click(object sender, EventArgs e)
        {
            writeSwitchSettings();
            readSwitchSettings();
        }
        /// <summary>
        /// Cancel button on switching panel. All boxes are cleared and display
        /// is refreshed (To display red lines as follows)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSwitchingCancel_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 4; i++)
            {
                // Every output i goes back to empty, pointing at itself, with source 0. The
                // refresh then draws the cleared state.
                struc_MatrixList[i].OutputDestinationEmpty = true;
                struc_MatrixList[i].StreamDestinationE1 = (byte)i;
                struc_MatrixList[i].StreamSourceE1 = 0;
            }
            pnlSwitchingDisplay.Refresh();
        }

        #endregion

        #region Grooming

        private void btnChangeGroomSettings_Click(object sender, EventArgs e)
        {
            GroomSetup setupInstance = new GroomSetup(da);
            passGroomData passData = setupInstance.receiveData;
            passData(HandleControl, MainGroomclass, portColours, portNames);
            setupInstance.Show();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            readGroomSettings();
        }

        /// <summary>
        /// Reads the grooming of all 32 timeslots from the device
        /// and redraws the grooming display
        /// </summary>
        public void readGroomSettings()
        {
            uint status = 9999;
            E1UC_API.GROOM_BUF groomBuffer = new E1UC_API.GROOM_BUF();
            for (int i = 0; i < 32; i++)
            {
                groomBuffer.TimeslotDestination = (byte)i;
                // Device calls are serialised on the form, so this read never interleaves with a
                // grooming write or another thread's call.
                lock (this)
                {
                    status = myAPI.getE1UCGroomStatus(HandleControl, ref groomBuffer);
                    // An error is reported, but the loop carries on and stores whatever the buffer
                    // holds for that timeslot.
                    if (status != 0) MessageBox.Show("An error has been returned code: " + status.ToString());
                }
                MainGroomclass.setTimeandPort((byte)i, groomBuffer.TimeslotSource, groomBuffer.SourceE1, groomBuffer.EmptyDefaultbyte, groomBuffer.TimeslotEmpty);
            }
            addGroomImages();
            setPortColour();
        }

        /// <summary>
        /// Sends the grooming of all 32 timeslots to the device, waiting
        /// until the device has stored each one, then reads them back
        /// </summary>
        public void writeGroomSettings()
        {
            uint status = 9999;
            E1UC_API.GROOM_BUF groomBuffer = new E1UC_API.GROOM_BUF();
            E1UC_API.DEV_CONFIGURATION deviceConfig = new E1UC_API.DEV_CONFIGURATION();
            // The busy poll below needs a single handle. The first control handle is used when one
            // exists.
            if (HandleControl != null) SingleHandle = HandleControl[0];
            for (int i = 0; i < 32; i++)
            {
                groomBuffer.TimeslotDestination = (byte)i;
                groomBuffer.TimeslotSource = MainGroomclass.source[i];
                groomBuffer.SourceE1 = MainGroomclass.E1[i];
                groomBuffer.EmptyDefaultbyte = MainGroomclass.emptydefaultbyte[i];
                groomBuffer.TimeslotEmpty = MainGroomclass.timeslotempty[i];
                lock (this)
                {
                    status = myAPI.setE1UCGroomControl(HandleControl, groomBuffer);
                    if (status != 0) MessageBox.Show("An error has been returned : " + status.ToString());
                    // After each timeslot is set, the loop waits until the device reports it is no
                    // longer busy storing before the next timeslot is sent. A failed poll returns
                    // at once, which also skips the read-back.
                    do
                    {
                        status = myAPI.getE1UCDeviceConfiguration(SingleHandle, ref deviceConfig);
                        if (status != 0)
                        {
                            MessageBox.Show("An error has been returned : " + status.ToString());
                            return;
                        }
                    } while (deviceConfig.NvisBusy);
                }
            }
            // Reads back all 32 timeslots so the display shows what the device accepted, not what
            // was sent.
            readGroomSettings();
        }

        /// <summary>
        /// Shows the source timeslot image on each of the 32 grooming boxes
        /// </summary>
        private void addGroomImages()
        {
            Image[] timeslotImages = new Image[]
            {
                E1UCApp.Properties.Resources.timeslot0, E1UCApp.Properties.Resources.timeslot1,
                E1UCApp.Properties.Resources.timeslot2, E1UCApp.Properties.Resources.timeslot3,
                E1UCApp.Properties.Resources.timeslot4, E1UCApp.Properties.Resources.timeslot5,
                E1UCApp.Properties.Resources.timeslot6, E1UCApp.Properties.Resources.timeslot7,
                E1UCApp.Properties.Resources.timeslot8, E1UCApp.Properties.Resources.timeslot9,
                E1UCApp.Properties.Resources.timeslot10, E1UCApp.Properties.Resources.timeslot11,
                E1UCApp.Properties.Resources.timeslot12, E1UCApp.Properties.Resources.timeslot13,
                E1UCApp.Properties.Resources.timeslot14, E1UCApp.Properties.Resources.timeslot15,
                E1UCApp.Properties.Resources.timeslot16, E1UCApp.Properties.Resources.timeslot17,
                E1UCApp.Properties.Resources.timeslot18, E1UCApp.Properties.Resources.timeslot19,
                E1UCApp.Properties.Resources.timeslot20, E1UCApp.Properties.Resources.timeslot21,
                E1UCApp.Properties.Resources.timeslot22, E1UCApp.Properties.Resources.timeslot23,
                E1UCApp.Properties.Resources.timeslot24, E1UCApp.Properties.Resources.timeslot25,
                E1UCApp.Properties.Resources.timeslot26, E1UCApp.Properties.Resources.timeslot27,
                E1UCApp.Properties.Resources.timeslot28, E1UCApp.Properties.Resources.timeslot29,
                E1UCApp.Properties.Resources.timeslot30, E1UCApp.Properties.Resources.timeslot31
            };
            for (int i = 0; i < 32; i++)
            {
                // An empty timeslot shows no image. Source 0 on port value 4 is also shown blank.
                // A source of 32 or more leaves the previous image in place.
                if (MainGroomclass.timeslotempty[i]) groomDisplay[i].Image = null;
                else if (MainGroomclass.source[i] == 0 && MainGroomclass.E1[i] == 4) groomDisplay[i].Image = null;
                else if (MainGroomclass.source[i] < timeslotImages.Length) groomDisplay[i].Image = timeslotImages[MainGroomclass.source[i]];
            }
        }

        /// <summary>
        /// Colours the port legend and each grooming box by its source port
        /// </summary>
        private void setPortColour()
        {
            for (int i = 0; i < 32; i++)
            {
                pbPort1col.BackColor = portColours[0];
                pbPort2col.BackColor = portColours[1];
                pbPort3col.BackColor = portColours[2];
                pbPort4col.BackColor = portColours[3];
                lblport1col.Text = portNames[0];
                lblPort2col.Text = portNames[1];
                lblPort3Col.Text = portNames[2];
                lblPort4Col.Text = portNames[3];
                // Port values 0 to 3 index portColours. Value 4 is shown grey like an empty slot.
                // Values above 4 keep the old colour.
                if (MainGroomclass.timeslotempty[i]) groomDisplay[i].BackColor = Color.LightGray;
                else if (MainGroomclass.E1[i] < 4) groomDisplay[i].BackColor = portColours[MainGroomclass.E1[i]];
                else if (MainGroomclass.E1[i] == 4) groomDisplay[i].BackColor = Color.LightGray;
            }
        }
        #endregion

        #region Capturing and Replaying

        #region Capture

        /// <summary>
        /// Ticked to select all ports for capturing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbCaptureSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (cbCaptureSelectAll.Checked)
            {
                cbCapturePort1.Checked = true;
                cbCapturePort2.Checked = true;
                cbCapturePort3.Checked = true;
                cbCapturePort4.Checked = true;
            }
            else
            {
                cbCapturePort1.Checked = false;
                cbCapturePort2.Checked = false;
                cbCapturePort3.Checked = false;
                cbCapturePort4.Checked = false;
            }
        }

        /// <summary>
        /// Browse button to select filepath to send captured data to.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCaptureBrowseFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefileOne = new SaveFileDialog();
            savefileOne.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            savefileOne.Filter = "E1UC File|*1UC";
            savefileOne.Title = "Save a Captured File";
            savefileOne.FileName = "default.1UC";
            if (savefileOne.ShowDialog() == DialogResult.OK)
                tbCaptureFile.Text = savefileOne.FileName;
        }
        
        /// <summary>
        /// Clear button. Clears the filepath text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCaptureClear_Click(object sender, EventArgs e)
        {
            tbCaptureFile.Clear();
        }

        /// <summary>
        /// Starts a capture of data on whether or not the user has selected
        /// a specified time to end, or a continuous capture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBeginCapture_Click(object sender, EventArgs e)
        {
            // The drive of the file is looked up from its first three characters.
            if (tbCaptureFile.Text.Length < 3)
            {
                MessageBox.Show("Please choose a file to capture to", "Warning");
                return;
            }
            if (rbRecToLength.Checked)
            {
                if (masktbCapture.MaskFull)
                {

                    // The mask is read as four two-digit fields at offsets 0, 3, 6 and 9, passed
                    // to TimeSpan as days, hours, minutes and seconds. For example, "00:01:30:00"
                    // is 1 hour 30 minutes.
                    timeToEnd = new TimeSpan(Convert.ToInt16(masktbCapture.Text.Substring(0, 2)),
                                                Convert.ToInt16(masktbCapture.Text.Substring(3, 2)),
                                                Convert.ToInt16(masktbCapture.Text.Substring(6, 2)),
                                                Convert.ToInt16(masktbCapture.Text.Substring(9, 2)));
                    // Nothing starts unless the estimated file size fits on the target drive.
                    if (!checkSpace(timeToEnd, tbCaptureFile.Text))
                        MessageBox.Show("Insufficient space on disk for a recording of this length. Please free up more space or record for a shorter time.", "Warning");
                    else writeFileToLength();
                }
                else
                {
                    MessageBox.Show("Please enter a correct recording length in the format shown", "Warning");
                }
            }
            else if (rbRecCont.Checked)
            {
                writeFileContinuous();
            }
        }

        private void writeFileContinuous()
        {
            long totalSeconds = 0;
            long bytesAvailable = 0;
            int portsSelected = 0;

            if (cbCapturePort1.Checked) portsSelected++;
            if (cbCapturePort2.Checked) portsSelected++;
            if (cbCapturePort3.Checked) portsSelected++;
            if (cbCapturePort4.Checked) portsSelected++;

            // Calculate buffering capacity of USB to save  in
            DriveInfo fileDrive = new DriveInfo(tbCaptureFile.Text);
            // 500,000,000 bytes of the drive's free space are kept back and never counted toward
            // the recording.
            bytesAvailable = fileDrive.AvailableFreeSpace - 500000000;      //Remove 0.5GB buffering on drive, more than enough time to replace via cap off

            // Length is free bytes over 319,885.6 bytes per second per selected port. For example,
            // 10,000,000,000 spare bytes with one port give about 31,261 seconds.
            if (bytesAvailable > 0)
                totalSeconds = (long)(bytesAvailable / (319885.6 * portsSelected));
            else
                totalSeconds = 0;

            // 100 seconds are taken off the computed length, so 31,261 seconds becomes a
            // 31,161-second end time.
            timeToEnd = new TimeSpan(0, 0, (int)totalSeconds - 100);    // 100 second faff factor 

            bool readyFlag = false;
            progbCapture.Style = ProgressBarStyle.Blocks;
            Thread captureFile = new Thread(() => writeFileContinuousThread(ref readyFlag)) { Priority = ThreadPriority.AboveNormal };                                                    // Thread that writes the file
            captureFile.Start();
            timerCapture.Start();
            bCheckFIFO = true;
            Thread checkFifo = new Thread(() => { while (!readyFlag && bCheckFIFO) Thread.Sleep(10); if (readyFlag) checkFIFO(HandleControl[0], HandleData); }) { Priority = ThreadPriority.Normal };      // Thread that checks Fifo count
            checkFifo.Start();      
        }
        private void writeFileToLength()
        {
            tbBufferFullCount.Text = "0";
            tbBufferOverRunCount.Text = "0";
            bool readyFlag = false;
            timeElapsed = new TimeSpan(0);
            progbCapture.Value = 0;
            if (masktbCapture.MaskFull)
            {
                timeToEnd = new TimeSpan(Convert.ToInt16(masktbCapture.Text.Substring(0, 2)),
                                            Convert.ToInt16(masktbCapture.Text.Substring(3, 2)),
                                            Convert.ToInt16(masktbCapture.Text.Substring(6, 2)),
                                            Convert.ToInt16(masktbCapture.Text.Substring(9, 2)));
                // The bar maximum is the length in whole seconds (10,000,000 ticks per second),
                // and the bar steps once per second. 1 h 30 min gives 5,400.
                progbCapture.Maximum = (int)(timeToEnd.Ticks / 10000000);
                progbCapture.Step = 1;
                progbCapture.Style = ProgressBarStyle.Continuous;
            }

            // Writing runs on its own above-normal-priority thread so the UI stays responsive. A
            // second thread watches the FIFO count while bCheckFIFO is true.
            Thread captureFile = new Thread(() => writeFileToLengthThread(ref readyFlag)) { Name = "File Write", Priority = ThreadPriority.AboveNormal };                                                    // Thread that writes the file
            captureFile.Start();
            timerCapture.Start();
            bCheckFIFO = true;
            Thread checkFifo = new Thread(() => { while (!readyFlag && bCheckFIFO) Thread.Sleep(10); if (readyFlag) checkFIFO(HandleControl[0], HandleData); }) { Name = "Check Fifo", Priority = ThreadPriority.Normal };      // Thread that checks Fifo count
            checkFifo.Start();
        }
        /// <summary>
        /// Capture thread bodies: writeFile sets readyFlag once the transfer runs (the FIFO check
        /// waits for it) and returns once rCaptureStop is called, from the Stop button or from
        /// timerCapture at zero.
        /// </summary>
        private void writeFileContinuousThread(ref bool readyFlag)
        {
            writeFileToLengthThread(ref readyFlag);
        }
        private void writeFileToLengthThread(ref bool readyFlag)
        {
            myAPI.writeFile(HandleControl[0], HandleData, tbCaptureFile.Text, returnMaskStreamByte(), ref readyFlag, allports);
        }
        private bool checkSpace(TimeSpan recordLength, String filePath)
        {
            int portsSelected = 0;

            if (cbCapturePort1.Checked) portsSelected++;
            if (cbCapturePort2.Checked) portsSelected++;
            if (cbCapturePort3.Checked) portsSelected++;
            if (cbCapturePort4.Checked) portsSelected++;

            // Estimated size is seconds × 319,885.6 × ports. For example, 60 s on two ports is
            // 38,386,272 bytes.
            long totalSize = (long)(recordLength.TotalSeconds * 319885.6 * portsSelected);
            // The first three characters are taken as the drive root, for example "C:\" from
            // "C:\cap\rec.1UC".
            DriveInfo fileDrive = new DriveInfo(filePath.Substring(0, 3));
            if (fileDrive.AvailableFreeSpace > totalSize)
                return true;
            return false;
        }
        /// <summary>
        /// Ports 1 to 4 are bits 1, 2, 4 and 8. For example, ports 1 and 3 give 5, and no ports
        /// gives 0.
        /// </summary>
        private byte returnMaskStreamByte()
        {
            // Default mask stream bytes
            byte mask_stream = 0;
            if (cbCapturePort1.Checked) mask_stream++;
            if (cbCapturePort2.Checked) mask_stream += 2;
            if (cbCapturePort3.Checked) mask_stream += 4;
            if (cbCapturePort4.Checked) mask_stream += 8;
            return mask_stream;
        }
        
        /// <summary>
        /// Button to stop the capturing of data. Disables CAP ON on UC
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStopCapture_Click(object sender, EventArgs e)
        {

            // Clearing bCheckFIFO lets the FIFO-watching thread end after the device capture is
            // stopped.
            progbCapture.Style = ProgressBarStyle.Blocks;
            myAPI.rCaptureStop();
            timerCapture.Stop();
            bCheckFIFO = false;
        }

        #endregion

        #region Replay

        #region Replay File One

        private void btnReplayOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog open1 = new OpenFileDialog();    // display file selection dialog
            open1.Filter = "E1UC Files(*.1UC)|*.1UC|R2D Files(*.R2D)|*.R2D|Any File(*.*)|*.*";
            open1.ShowDialog();
            if (!File.Exists(open1.FileName)) return;
            FileOne = new FileDetails(open1.FileName);
            tbReplayFilePath.Text = FileOne.filePath;
            tbReplayTotalBytes.Text = FileOne.totalBytes.ToString();
            tbReplayNumberStreams.Text = FileOne.totalStreams.ToString();
            tbReplayFileLength.Text = FileOne.totalTime.ToString();
            tbReplayStartTime.Text = FileOne.beginningTime.ToString();
            tbReplayEndTime.Text = FileOne.endTime.ToString();
            pbReplayPlay.Image = E1UCApp.Properties.Resources.CustomPlay;
            pbReplayPlay.Enabled = true;
            // R2D files replay as raw files. E1 and 1UC files carry their own stream numbers,
            // which are copied into the text box.
            if (FileOne.fileType == "R2D") cbReplayRawFile.Checked = true;
            else if (FileOne.fileType == "E1" || FileOne.fileType == "1UC")
            {
                cbReplayRawFile.Checked = false;
                tbReplayStreamNumbers.Text = FileOne.streamNumbers.ToString();
            }
        }

        private void btnReplayCancelFile_Click(object sender, EventArgs e)
        {
            tbReplayFilePath.Clear();
            FileOne.Clear();
            pbReplayPlay.Enabled = false;
            pbReplayPlay.Image = E1UCApp.Properties.Resources.CustomPlayGreyed;
        }
        /// <summary>
        /// Switches the extra replay files from being shown or not
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReplayExtraFiles_Click(object sender, EventArgs e)
        {
            if (btnReplayExtraFiles.Text.Equals("+ Streams"))
            {
                pnlReplayExtraFiles.Visible = true;
                btnReplayExtraFiles.Size = new Size(23, 23);
                btnReplayExtraFiles.Text = "--";
            }
            else if (btnReplayExtraFiles.Text.Equals("--"))
            {
                pnlReplayExtraFiles.Visible = false;
                btnReplayExtraFiles.Size = new Size(68, 23);
                btnReplayExtraFiles.Text = "+ Streams";
            }
        }
        /// <summary>
        /// File 3 specified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReplayOpenFile3_Click(object sender, EventArgs e)
        {
            OpenFileDialog open1 = new OpenFileDialog();    // display file selection dialog
            open1.ShowDialog();
            if (!File.Exists(open1.FileName)) return;
            FileThree = new FileDetails(open1.FileName);
            tbReplayFilePath3.Text = FileThree.filePath;
        }
        /// <summary>
        /// Cancel file 3
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReplayCancel3_Click(object sender, EventArgs e)
        {
            tbReplayFilePath3.Clear();
            FileThree.Clear();
        }

        /// <summary>
        /// File 4 specified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReplayOpenFile4_Click(object sender, EventArgs e)
        {
            OpenFileDialog open1 = new OpenFileDialog();    // display file selection dialog
            open1.ShowDialog();
            if (!File.Exists(open1.FileName)) return;
            FileFour = new FileDetails(open1.FileName);
            tbReplayFilePath4.Text = FileFour.filePath;
        }

        /// <summary>
        /// Cancel file 4
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReplayCancel4_Click(object sender, EventArgs e)
        {
            tbReplayFilePath4.Clear();
            FileFour.Clear();
        }

        # endregion

        #region Replay File Two

        /// <summary>
        /// When the Enable/Disable File two Checkbox is ticked, it changes the 
        /// enabled properties of all buttons/labels in the file two area
        /// If the user clicks it, the textbox does not contain any text and FileOne
        /// is specified, it will automatically display the path before.R2D
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbEnableFile2_CheckedChanged(object sender, EventArgs e)
        {
            // If file 1 uses stream 0, file 2 is moved to stream 1.
            if (numReplayFile1.Value == 0) numReplayFile2.Value = 1;
            if (cbReplayEnableFile2.Checked)
            {
                tbReplayFilePath2.Enabled = true;
                numReplayFile2.Enabled = true;
                btnReplayOpenFile2.Enabled = true;
                btnReplayCancel2.Enabled = true;
                if (tbReplayFilePath.TextLength != 0)
                {
                    // Swaps the last five characters for "b.R2D", so "rec1a.R2D" leads to
                    // "rec1b.R2D". The second file is filled in only if that file exists.
                    String autoBPath = tbReplayFilePath.Text.Substring(0, tbReplayFilePath.TextLength - 5);
                    autoBPath += "b.R2D";
                    if (File.Exists(autoBPath))
                    {
                        tbReplayFilePath2.Text = autoBPath;
                        FileTwo = new FileDetails(autoBPath);
                    }
                }
            }
            else
            {
                tbReplayFilePath2.Enabled = false;
                numReplayFile2.Enabled = false;
                btnReplayOpenFile2.Enabled = false;
                btnReplayCancel2.Enabled = false;
            }
            btnReplayExtraFiles.Enabled = true;
        }

        /// <summary>
        /// Raw file check box. When Ticked, the user can input the first R2D file and stream
        /// and also enable the second file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbReplayRawFile_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReplayRawFile.Checked)
            {
                cbReplayEnableFile2.Enabled = true;
                numReplayFile1.Enabled = true;
            }
            else
            {
                cbReplayEnableFile2.Enabled = false;
                numReplayFile1.Enabled = false;
            }
            // Seeds the stream list with file 1's stream when it is empty, so the number boxes
            // have a first entry to edit.
            if (tbReplayStreamNumbers.Text == "") tbReplayStreamNumbers.Text = numReplayFile1.Value.ToString();
        }

        /// <summary>
        /// First Numberbox associated with file 1 and 2 contents
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numReplayFile1_ValueChanged(object sender, EventArgs e)
        {
            String stream = tbReplayStreamNumbers.Text;
            // The stream box holds "first second" separated by a space. An empty box is padded so
            // the split always has a second slot. For example, "3 5" with the value 7 becomes "7
            // 5".
            if (stream == "") stream = "  ";
            String[] tempFileNumbers = stream.Split(' ');
            tempFileNumbers[0] = numReplayFile1.Value.ToString();
            if (tempFileNumbers.Length == 1) stream = (tempFileNumbers[0]) + "  ";
            else stream = (tempFileNumbers[0]) + " " + (tempFileNumbers[1]);
            tbReplayStreamNumbers.Text = stream;
        }

        /// <summary>
        /// Second Numberbox associated with file 1 and 2 contents
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numReplayFile2_ValueChanged(object sender, EventArgs e)
        {
            String stream = tbReplayStreamNumbers.Text;
            // Without a space there is no second slot, so padding is added first. For example, "3"
            // with the value 2 becomes "3 2".
            if (!stream.Contains(" ")) stream += "  ";
            String[] tempFileNumbers = stream.Split(' ');
            tempFileNumbers[1] = numReplayFile2.Value.ToString();
            if (tempFileNumbers.Length == 1) stream = (tempFileNumbers[0]) + "  ";
            else stream = (tempFileNumbers[0]) + " " + (tempFileNumbers[1]);
            tbReplayStreamNumbers.Text = stream;
        }

        /// <summary>
        /// Specify path to file 2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReplayOpenFile2_Click(object sender, EventArgs e)
        {
            OpenFileDialog open1 = new OpenFileDialog();    // display file selection dialog
            open1.ShowDialog();
            if (!File.Exists(open1.FileName)) return;
            tbReplayFilePath2.Text = open1.FileName;
            FileTwo = new FileDetails(open1.FileName);
        }

        /// <summary>
        /// Clear file 2 contents
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReplayCancel2_Click(object sender, EventArgs e)
        {
            tbReplayFilePath2.Clear();
            FileTwo.Clear();
        }

        # endregion

        private void tbReplayStreamNumbers_TextChanged(object sender, EventArgs e)
        {
            int fileNumber = 0;
            // Every non-space character counts as one stream, so "3 5" gives 2. A two-digit entry
            // such as "12" also counts as 2.
            foreach (char c in tbReplayStreamNumbers.Text)
            {
                if (c != ' ') fileNumber++;
            }
            tbReplayNumberStreams.Text = fileNumber.ToString();
        }

        #endregion
        #endregion
    }
}
