using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using E1UC_DLL;
using E1UCApp.Properties;

namespace E1UCApp
{
    public partial class E1UC : Form
    {
        #region Handle button presses for the entire form
        //These two functions update the GUI based on button events
        private void ReplayButtonEventHandler(object sender)
        {
            // Play, pause, stop and rewind each set which of the four buttons is enabled and show
            // the matching normal or greyed image. The Enabled state and the image must be kept in
            // step.
            if (sender.Equals(pbReplayPlay))
            {
                bReading = true;
                bReplayPause = false;
                pbReplayPause.Enabled = true;
                pbReplayStop.Enabled = true;
                pbReplayPlay.Enabled = false;
                pbReplayRewind.Enabled = false;
                pbReplayPause.Image = Properties.Resources.CustomPause;
                pbReplayStop.Image = Properties.Resources.CustomStop;
                pbReplayPlay.Image = Properties.Resources.CustomPlayGreyed;
                pbReplayRewind.Image = Properties.Resources.CustomRewindGreyed;
            }
            else if (sender.Equals(pbReplayPause))
            {
                bReplayPause = true;
                pbReplayPlay.Enabled = true;
                pbReplayPause.Enabled = false;
                pbReplayStop.Enabled = false;
                pbReplayRewind.Enabled = false;
                pbReplayPlay.Image = Properties.Resources.CustomPlay;
                pbReplayPause.Image = Properties.Resources.CustomPauseGreyed;
                pbReplayStop.Image = Properties.Resources.CustomStopGreyed;
                pbReplayRewind.Image = Properties.Resources.CustomRewindGreyed;
            }
            else if (sender.Equals(pbReplayStop))
            {
                // Stop clears bReading but does not change bReplayPause, so a pause set earlier
                // remains set until Play is pressed.
                bReading = false;
                pbReplayPlay.Enabled = false;
                pbReplayPause.Enabled = false;
                pbReplayStop.Enabled = false;
                pbReplayRewind.Enabled = true;
                pbReplayPlay.Image = Properties.Resources.CustomPlayGreyed;
                pbReplayPause.Image = Properties.Resources.CustomPauseGreyed;
                pbReplayStop.Image = Properties.Resources.CustomStopGreyed;
                pbReplayRewind.Image = Properties.Resources.CustomRewind;
            }
            else if (sender.Equals(pbReplayRewind))
            {
                pbReplayPlay.Enabled = true;
                pbReplayPause.Enabled = false;
                pbReplayStop.Enabled = false;
                pbReplayRewind.Enabled = false;
                // Only rewind enables the start and end buttons.
                pbReplayStart.Enabled = true;
                pbReplayEnd.Enabled = true;
                pbReplayPlay.Image = Properties.Resources.CustomPlay;
                pbReplayPause.Image = Properties.Resources.CustomPauseGreyed;
                pbReplayStop.Image = Properties.Resources.CustomStopGreyed;
                pbReplayRewind.Image = Properties.Resources.CustomRewindGreyed; 
            }
        }

        #endregion

        #region Replay Tab handling

        //Controls the state of the controls when Checkbox3 is pressed
        private void cbReplayEnableFile3_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReplayEnableFile3.Checked)
            {
                cbReplayEnableFile4.Enabled = true;
                tbReplayFilePath3.Enabled = true;
                btnReplayCancel3.Enabled = true;
                btnReplayOpenFile3.Enabled = true;
            }
            else
            {
                cbReplayEnableFile4.Enabled = false;
                tbReplayFilePath3.Enabled = false;
                btnReplayCancel3.Enabled = false;
                btnReplayOpenFile3.Enabled = false;

            }
        }
        //Controls the state of the controls when Checkbox4 is pressed
        private void cbReplayEnableFile4_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReplayEnableFile4.Checked)
            {
                // The file 4 controls are enabled only while both boxes are ticked. Unticking box
                // 4 leaves them in whatever state they were in.
                if (cbReplayEnableFile3.Checked)
                {
                    tbReplayFilePath4.Enabled = true;
                    btnReplayCancel4.Enabled = true;
                    btnReplayOpenFile4.Enabled = true;
                }
                else
                {
                    tbReplayFilePath4.Enabled = false;
                    btnReplayCancel4.Enabled = false;
                    btnReplayOpenFile4.Enabled = false;
                }
            }
        }
        #endregion
        #region Dataobject Update Function
        private void pbReplayRewind_Click(object sender, EventArgs e)
        {
            // Only an R2D first file passes true to moveCounter; the button states are updated
            // afterwards either way.
            if (FileOne.fileType == "R2D")
                moveCounter(-1, true, 0);
            else
                moveCounter(-1, false, 0);
            ReplayButtonEventHandler(sender);
        }
        //dataobject update function, this function, when it recieves notification that the datastream has been changed
        //will update the values of the property saved in memory and the text box on the app
        private void da_Updated(object sender, DataObjectEventArgs e)
        {
            Type t = e.Obj.GetType();
            Type tByte = numberStreamsReplay.GetType();
            Type tGroom = MainGroomclass.GetType();

            // The event object is matched by its exact runtime type against the current
            // MainGroomclass and numberStreamsReplay. Any other type is ignored, as are subclasses
            // of GroomClass.
            if (t.Equals(tGroom))
            {
                MainGroomclass = (GroomClass)e.Obj;
                // Each groom update from the data object is written straight to the device.
                writeGroomSettings();
            }
            else if (t.Equals(tByte))
            {
                numberStreamsReplay = (byte)e.Obj;
            }
        }
        #endregion
        #region Device Information Behind the Scenes
        private void deviceInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceInfo newdeviceform = new DeviceInfo();
            newdeviceform.receiveData(HandleControl[0]);
            newdeviceform.Show();
        }
        #endregion
        #region Menu Strip Options
        //This code disables each of the menu capbilities based on what part of the app they are in
        private void disableMenu(object sender)
        {
            // Each call toggles the menu item's state rather than setting it, so calls must come
            // in pairs to restore it.
            if (sender.Equals(pbSwitching))
            {
                switchingToolStripMenuItem.Enabled = !switchingToolStripMenuItem.Enabled;
            }
            else if (sender.Equals(pbGrooming))
            {
                groomingToolStripMenuItem.Enabled = !groomingToolStripMenuItem.Enabled;
            }
            else if (sender.Equals(pbCapture))
            {
                captureToolStripMenuItem.Enabled = !captureToolStripMenuItem.Enabled;
            }
            else if (sender.Equals(pbReplay))
            {
                replayToolStripMenuItem.Enabled = !replayToolStripMenuItem.Enabled;
            }
        }
        private void aboutSwitchingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About form = new About();
            
            RichTextBox Description = new RichTextBox();
            Description.Text = "Enables the Matrix functions of E1UC to be set up for retrieved.";
            Description.Width = form.Width - 12;
            Description.Location = new Point(2, 2);
            form.Controls.Add(Description);
            form.Show();
        }
        #endregion
        private void aboutGroomingToolStripMenuItem1_Click(object sender, EventArgs e)
        {
           

            About form = new About();
            RichTextBox Description = new RichTextBox();
            Description.Text = "Enables the Grooming functions of E1UC to be set up for retrieved.";
            Description.Width = form.Width - 12;
            Description.Location = new Point(2, 2);
            form.Controls.Add(Description);
            form.Show();

        }
        private void aboutCaptureToolStripMenuItem_Click(object sender, EventArgs e)
        {


            About form = new About();
            RichTextBox Description = new RichTextBox();
            Description.Text = "Enables the Capture functions of E1UC to be set up for retrieved.";
            Description.Width = form.Width - 12;
            Description.Location = new Point(2, 2);
            form.Controls.Add(Description);
            form.Show();
        }

        private void aboutReplayToolStripMenuItem_Click(object sender, EventArgs e)
        {


            About form = new About();
            RichTextBox Description = new RichTextBox();
            Description.Text = "Enables the Replay functions of E1UC to be set up for retrieved.";
            Description.Width = form.Width - 12;
            Description.Location = new Point(2, 2);
            form.Controls.Add(Description);
            form.Show();
        }

        #region Background Stream Staus updating
        //this function reads the status of the streams, their impedance, low tide mark, pulse and DK_GPL information
        //this function is only invoked when the boolean boolLightsbackground is going to be set to true
        private void backgroundStreamStatus()
        {
            //Set API settings
            E1UC_API.SIG_STATUS status = new E1UC_API.SIG_STATUS();
            E1UC_API.TEST_SYSTEM test_control_buffer = new E1UC_API.TEST_SYSTEM();
            E1UC_API.USB_XFIFO xfifo_buffer = new E1UC_API.USB_XFIFO();
            //setting a number so that we know the exception where thrown at the function call
            uint status_handle = 9999;

            //reset the low tide mark of the system and read it for the first time, this will start the timer of this device
            myAPI.resetLowTide(HandleControl[0]);
            decimal thresholdMark;
            //This loop always runs while the background lights are requested
            while (boolLightsBackground)
            {
                //get the low tide mark of the device
                status_handle = myAPI.readLowTide(HandleControl[0], ref xfifo_buffer.LowTideMark);
                int lowTide = 0;
                //read the buffer usage of the device
                lowTide += xfifo_buffer.LowTideMark[2] << 8;
                lowTide += xfifo_buffer.LowTideMark[3];
                //reset the low tide for the next run of the loop, this is run for efficiency purposes
                myAPI.resetLowTide(HandleControl[0]);
                lock (this)
                {
                    //Based on the percentage selection, get the actualy value of buffer usage percentage
                    thresholdMark = threshold * 65533 / 100;
                }
                //if the buffer usage is lower than the threshold make the warning LED flash
                if (lowTide < Math.Round(thresholdMark))
                {
                    pbWarningLED.Image = Properties.Resources.red_led_icon;
                    //Notifier flash code
                    if (bNotifiers == true)
                    {
                        // MessageBox.Show blocks this loop until the user answers, so polling of
                        // port status and heartbeat stops while the dialog is open.
                        MessageBox.Show("Computer activity has caused the buffer to fall below threshold!", "Warning");
                        //clear the low tide mark register for the next loop (this is optional for notifiers. this is only done to save some time)
                        myAPI.resetLowTide(HandleControl[0]);
                        pbWarningLED.Image = Properties.Resources.heartbeaton;
                    }

                }
                //for each of the streams, update the stream status by querying the API for data.
                //this reacts to user events and cable removal
                for (int i = 0; i < 4; i++)
                {
                    try
                    {
                        // The whole HandleControl array is passed here, while the low tide and
                        // test feature calls take only HandleControl[0].
                        status_handle = myAPI.getE1UCSignalStatus(HandleControl, (uint)i, ref status);
                        if (status_handle != 0)
                        {
                            //Error in GetE1UCstatus api
                            throw new E1UCException("getE1UCSignalStatus error", status_handle);

                        }
                        // The status is copied into allports by value of the loop index, so the
                        // index order 0 to 3 must match Port1 to Port4.
                        switch (i)
                        {
                            case 0: allports.Port1Status = status;
                                break;
                            case 1: allports.Port2Status = status;
                                break;
                            case 2: allports.Port3Status = status;
                                break;
                            case 3: allports.Port4Status = status;
                                break;
                        }
                    }
                    //There is an exception caused if there is a communication problem between the USB and the PC
                    //Alert the user to reconnect the device and press ok, the program then attempts to re-establish connection
                    catch (E1UCException e)
                    {
                        MessageBox.Show("USB has been unplugged! Please reconnect the device before pressing OK to continue");
                        myLog.RecordMessage(e, Log.MessageType.Warning);
                        myAPI.closeE1UCDevice(HandleControl[0]);
                        try
                        {
                            //attempt to re-establish the connection
                            HandleControl = myAPI.openE1UCSystem_ControlPorts(0, ref status_handle);
                            //if the re-establishment fails, throw an exception that there is no device to connect to
                            if (status_handle != 0)
                            {
                                throw new E1UCException("openE1UCSystem_ControlPorts", status_handle);
                            }
                        }
                        catch (E1UCException e2)
                        {
                            //Error in open device api 0 probably not connected anymore
                            MessageBox.Show("Application exiting");
                            myLog.RecordMessage(e2, Log.MessageType.Failure);
                            // Exit code 100 marks a failed reconnect after the signal status read;
                            // 101 is used below for a missing dongle.
                            Environment.Exit(100);
                        }
                    }
                    finally
                    {
                        //reset the status return handle for the rest of the for loop
                        status_handle = 9999;
                    }
                    //will manipulate the status' colours based on the results from the GetE1UCSignalStatus function
                    switch (i)
                    {
                        // LOS takes priority over LOF: red for loss of signal, yellow for loss of
                        // frame only, green when neither is set.
                        case 0: if (status.isLOF == true || status.isLOS == true)
                            {
                                if (status.isLOS == false)
                                    pbPort1Status.Image = Properties.Resources.led_rectangular_h_yellow;
                                else
                                    pbPort1Status.Image = Properties.Resources.led_rectangular_h_red;
                            }
                            else
                                pbPort1Status.Image = Properties.Resources.led_rectangular_h_green;
                            break;
                        case 1: if (status.isLOF == true || status.isLOS == true)
                            {
                                if (status.isLOS == false)
                                    pbPort2Status.Image = Properties.Resources.led_rectangular_h_yellow;
                                else
                                    pbPort2Status.Image = Properties.Resources.led_rectangular_h_red;
                            }
                            else
                                pbPort2Status.Image = Properties.Resources.led_rectangular_h_green;
                            break;
                        case 2: if (status.isLOF == true || status.isLOS == true)
                            {
                                if (status.isLOS == false)
                                    pbPort3Status.Image = Properties.Resources.led_rectangular_h_yellow;
                                else
                                    pbPort3Status.Image = Properties.Resources.led_rectangular_h_red;
                            }
                            else
                                pbPort3Status.Image = Properties.Resources.led_rectangular_h_green;
                            break;
                        case 3: if (status.isLOF == true || status.isLOS == true)
                            {
                                if (status.isLOS == false)
                                    pbPort4Status.Image = Properties.Resources.led_rectangular_h_yellow;
                                else
                                    pbPort4Status.Image = Properties.Resources.led_rectangular_h_red;
                            }
                            else
                                pbPort4Status.Image = Properties.Resources.led_rectangular_h_green;
                            break;
                    }
                    //get the test buffer settings, the heartbeat below is read from it
                    try
                    {
                        status_handle = myAPI.getE1UCTestFeature(HandleControl[0], ref test_control_buffer);
                        if (status_handle != 0)
                        {
                            //there is an issue with the usb connection, the user will need to physically reconnect the device
                            throw new E1UCException("getE1UCTestFeature error", status_handle);
                        }
                    }
                    //Issue with the USB connection
                    catch (E1UCException e)
                    {
                        myLog.RecordMessage(e, Log.MessageType.Warning);
                        MessageBox.Show("USB has been unplugged! Please reconnect the device before pressing OK to continue");
                        // As in the signal status handler, the device is closed before it is
                        // reopened.
                        myAPI.closeE1UCDevice(HandleControl[0]);
                        try
                        {
                            //attempt to re-establish the connection
                            HandleControl = myAPI.openE1UCSystem_ControlPorts(0, ref status_handle);
                            //if the re-establishment fails, throw an exception that there is no device to connect to
                            if (status_handle != 0)
                            {
                                throw new E1UCException("openE1UCSystem_ControlPorts", status_handle);
                            }
                        }
                        catch (E1UCException e2)
                        {
                            MessageBox.Show("Application exiting");
                            myLog.RecordMessage(e2, Log.MessageType.Failure);
                            Environment.Exit(100);
                        }
                    }
                    //check the dongle is connected
                    byte[] DK_ApplicationCodes = new byte[2] { 0x78, 0x27 };
                    //if the heartbeat has be detected update the status light for the app accordingly
                    if (test_control_buffer.Heartbeat == true)
                    {
                        pbPower.Image = Properties.Resources.heartbeaton;
                        if (isSecure == true)
                        {
                            // The dongle is only checked when security is on and capture or replay
                            // is enabled, and only while the heartbeat is present.
                            if ((isCaptureEnabled == true) || (isReplayEnabled == true))
                            {
                                DKHandle = DK2.Find(DK_ApplicationCodes, null);
                                //if the dongle is not connected and high security is on, the program needs to be restarted once its connected
                                if (DKHandle == 0)
                                {
                                    MessageBox.Show("E1UC Dongle missing - please insert into USB port and restart the application", "E1UC Device", MessageBoxButtons.OK);
                                    Environment.Exit(101);
                                    return;
                                }
                            }
                        }


                    }
                    else
                        pbPower.Image = Properties.Resources.heartbeatoff;
                }
                //this sleep is necessary to space out polling so it enables a couple of milliseconds break between reads so the lights update properly 
                System.Threading.Thread.Sleep(500);
            }
        }


        private void writeXMLFile()
        {
            //Look for the root directory of your application and store settings in the log directory
            using (XmlWriter writer = XmlWriter.Create(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Log\\applicationsettings.xml"))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Devices");
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
        /// <summary>
        /// Adds one Device entry under the root with the given serial number, the current default
        /// colours, names "Port 1" to "Port 4", threshold 20 and notifier false. It does not check
        /// for an existing entry with the same serial, so calling it twice creates a duplicate.
        /// </summary>
        public void appendXMLFile(String serialnumber)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Log\\applicationsettings.xml");
            XmlNode rootNode = doc.DocumentElement;

            XmlElement SerialRoot = doc.CreateElement("SerialNumber");
            XmlNode elementSerial = doc.CreateTextNode(serialnumber);



            XmlElement deviceRoot = doc.CreateElement("Device");
            XmlElement colourRoot = doc.CreateElement("Colours");
            XmlElement Colourone = doc.CreateElement("Port1");
            // Colours are stored as the signed 32-bit ARGB integer so that readXMLFile can rebuild
            // them with Color.FromArgb(Convert.ToInt32(...)).
            XmlNode nodeColour1 = doc.CreateTextNode(Properties.Settings.Default.Port1Colour.ToArgb().ToString());
            XmlElement Colourtwo = doc.CreateElement("Port2");
            XmlNode nodeColour2 = doc.CreateTextNode(Properties.Settings.Default.Port2Colour.ToArgb().ToString());
            XmlElement Colourthree = doc.CreateElement("Port3");
            XmlNode nodeColour3 = doc.CreateTextNode(Properties.Settings.Default.Port3Colour.ToArgb().ToString());
            XmlElement Colourfour = doc.CreateElement("Port4");
            XmlNode nodeColour4 = doc.CreateTextNode(Properties.Settings.Default.Port4Colour.ToArgb().ToString());

            XmlElement NamesRoot = doc.CreateElement("PortNames");
            XmlElement Nameone = doc.CreateElement("Port1");
            XmlNode nodeName1 = doc.CreateTextNode("Port 1");
            XmlElement Nametwo = doc.CreateElement("Port2");
            XmlNode nodeName2 = doc.CreateTextNode("Port 2");
            XmlElement Namethree = doc.CreateElement("Port3");
            XmlNode nodeName3 = doc.CreateTextNode("Port 3");
            XmlElement Namefour = doc.CreateElement("Port4");
            XmlNode nodeName4 = doc.CreateTextNode("Port 4");


            XmlElement Lowtideroot = doc.CreateElement("Lowtide");

            XmlElement Threshold = doc.CreateElement("Threshold");
            XmlNode nodeThreshold = doc.CreateTextNode("20");
            XmlElement Notifier = doc.CreateElement("Notifier");
            // Written as "False", one of the two values readXMLFile recognises.
            XmlNode nodeNotifier = doc.CreateTextNode("False");

            //add stuff inside devices node
            deviceRoot.AppendChild(SerialRoot);
            SerialRoot.AppendChild(elementSerial);

            deviceRoot.AppendChild(colourRoot);
            colourRoot.AppendChild(Colourone);
            Colourone.AppendChild(nodeColour1);
            colourRoot.AppendChild(Colourtwo);
            Colourtwo.AppendChild(nodeColour2);
            colourRoot.AppendChild(Colourthree);
            Colourthree.AppendChild(nodeColour3);
            colourRoot.AppendChild(Colourfour);
            Colourfour.AppendChild(nodeColour4);


            deviceRoot.AppendChild(NamesRoot);
            NamesRoot.AppendChild(Nameone);
            Nameone.AppendChild(nodeName1);
            NamesRoot.AppendChild(Nametwo);
            Nametwo.AppendChild(nodeName2);
            NamesRoot.AppendChild(Namethree);
            Namethree.AppendChild(nodeName3);
            NamesRoot.AppendChild(Namefour);
            Namefour.AppendChild(nodeName4);

            deviceRoot.AppendChild(Lowtideroot);

            Lowtideroot.AppendChild(Threshold);
            Threshold.AppendChild(nodeThreshold);
            Lowtideroot.AppendChild(Notifier);
            Notifier.AppendChild(nodeNotifier);
            // The Device element is attached to the root only after all its children are built;
            // the file is then saved in place at the same path it was loaded from.
            rootNode.AppendChild(deviceRoot);
            doc.Save(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Log\\applicationsettings.xml");

        }
        /// <summary>
        /// Streams the settings file looking for the Device whose SerialNumber text equals
        /// serialnumber, then fills portColours, portNames, threshold and bNotifiers from it. If no
        /// match is found, the defaults from Settings are used and a new entry is appended.
        /// </summary>
        private void readXMLFile(String serialnumber)
        {
            portColours.Clear();
            portNames.Clear();
            bool root = false;
            bool serialnode = false;
            bool colourRoot = false;
            bool NamesRoot = false;
            bool Lowtideroot = false;
            bool Found = false;
            int loopcount = 0;
            int loopcounttwo = 0;
            int loopcountthree = 0;
            //look for the exe location (root directory) and store stuff in log directory
            using (XmlReader reader = XmlReader.Create(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Log\\applicationsettings.xml"))
            {
                reader.MoveToContent();
                while (reader.Read())
                {
                    // After Found is set, the remaining nodes are still read but ignored, so only
                    // the first matching device entry is used.
                    if (Found == false)
                    {
                        if (serialnode == false)
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    //always trigger when the root device element is triggered
                                    if (reader.Name == "SerialNumber")
                                    {
                                        root = true;
                                    }
                                    break;
                                //if the root element has been found
                                //trigger Whenever there is text present inside the element
                                case XmlNodeType.Text:
                                    if (root == true)
                                    {
                                        // A non-matching serial clears root so that text inside
                                        // the other elements of that device is not taken as a
                                        // serial.
                                        if (reader.Value.Equals(serialnumber))
                                        {
                                            serialnode = true;
                                        }
                                        else
                                            root = false;
                                    }
                                    break;
                            }
                        }
                        else if (serialnode == true)
                        {
                            //always trigger when the root device element is triggered
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    //always trigger when the root device element is triggered
                                    if (reader.Name == "Colours")
                                    {
                                        colourRoot = true;

                                    }
                                    else if (reader.Name == "PortNames")
                                    {
                                        NamesRoot = true;

                                    }
                                    else if (reader.Name == "Lowtide")
                                    {
                                        Lowtideroot = true;
                                    }
                                    break;
                                //if the root element has been found
                                //trigger Whenever there is text present inside the element
                                case XmlNodeType.Text:
                                    if (colourRoot == true)
                                    {
                                        // Convert.ToInt32 throws on non-numeric text, so a
                                        // hand-edited colour value that is not a number aborts the
                                        // whole read.
                                        portColours.Add(System.Drawing.Color.FromArgb(Convert.ToInt32(reader.Value)));
                                        loopcount++;
                                        if (loopcount == 4)
                                            colourRoot = false;
                                    }
                                    else if (NamesRoot == true)
                                    {
                                        portNames.Add(reader.Value);
                                        loopcounttwo++;
                                        if (loopcounttwo == 4)
                                            NamesRoot = false;
                                    }
                                    else if (Lowtideroot == true)
                                    {
                                        if (loopcountthree == 0)
                                            lock (this)
                                            {
                                                // A non-numeric threshold also throws here.
                                                threshold = Convert.ToInt32(reader.Value);
                                            }
                                        if (loopcountthree == 1)
                                        {
                                            if (reader.Value.Equals("True"))
                                                bNotifiers = true;
                                            else if (reader.Value.Equals("False"))
                                                bNotifiers = false;
                                            // Found is set only once the notifier node is reached;
                                            // an entry without it makes the reader continue into
                                            // later devices and keep adding their colours and
                                            // names.
                                            Found = true;
                                        }
                                        loopcountthree++;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            // If the serial number was never found, the port lists are filled from the Settings
            // defaults and a new entry is appended. Any partly filled lists would already be
            // cleared at the top.
            if (serialnode == false)
            {
                portColours.Add(Settings.Default.Port1Colour);
                portColours.Add(Settings.Default.Port2Colour);
                portColours.Add(Settings.Default.Port3Colour);
                portColours.Add(Settings.Default.Port4Colour);
                portNames.Add(Settings.Default.Port1Name);
                portNames.Add(Settings.Default.Port2Name);
                portNames.Add(Settings.Default.Port3Name);
                portNames.Add(Settings.Default.Port4Name);
                // appendXMLFile loads the file, so the file must already exist, for example from
                // writeXMLFile.
                appendXMLFile(serialnumber);
            }
        }
        #endregion

        #region Restore Device
        private void restoreDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //looks at the confirm handle, asking the user if they are sure they want to restore this device to factory settings
            DialogResult result = MessageBox.Show("Are you sure you want to restore this E1UC device to its factory settings?", "Warning", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                myLog.RecordMessage("Restoring device", Log.MessageType.Informational);
                //Set up the API buffers so that it can communicate with drivers
                E1UC_API.DEV_CONFIGURATION config_buffer = new E1UC_API.DEV_CONFIGURATION();
                E1UC_API.USB_XFIFO xfifo_buffer = new E1UC_API.USB_XFIFO();
                E1UC_API.TEST_SYSTEM test_control_buffer = new E1UC_API.TEST_SYSTEM();
                E1UC_API.GROOM_BUF groom_buffer = new E1UC_API.GROOM_BUF();
                E1UC_API.MATRIX_BUF matrix_buffer = new E1UC_API.MATRIX_BUF();
                E1UC_API.STREAM_STATUS status_buffer = new E1UC_API.STREAM_STATUS();
                uint SetupReturn = 9999;

                //Sort our the device configuration section with the drivers first
                config_buffer.InputImpedance120 = true;
                config_buffer.InputImpedanceHigh = false;
                config_buffer.HostToBoardFifo = 0;
                config_buffer.BoardToHostFifo = 0;
                SetupReturn = myAPI.setE1UCDeviceConfiguration(HandleControl[0], config_buffer);
                if (SetupReturn != 0)
                {
                    myLog.RecordMessage("SetE1UCDeviceConfiguration " + SetupReturn.ToString(), Log.MessageType.Error);
                }

                else
                {
                    //Sort out the xfifo functions again so that it can communicate with the drivers
                    xfifo_buffer.C2SFifoOverRun = false;
                    xfifo_buffer.S2CFifoUnderRun = false;
                    // Both FIFO reset flags are set and both error flags cleared, so both
                    // directions start empty.
                    xfifo_buffer.C2SFifoReset = true;
                    xfifo_buffer.S2CFifoReset = true;
                    xfifo_buffer.FifoS2CDir = false;
                    SetupReturn = myAPI.setE1UCXFifo(HandleControl[0], xfifo_buffer);
                    if (SetupReturn != 0)
                    {
                        myLog.RecordMessage("setE1UCXFifo " + SetupReturn.ToString(), Log.MessageType.Error);
                    }
                    else
                    {
                        //sort out the test functions (this isnt really used anywhere but included sice you may want to expand the test features in the future)
                        test_control_buffer.TestLed = false;
                        SetupReturn = myAPI.setE1UCTestFeature(HandleControl[0], test_control_buffer);
                        if (SetupReturn != 0)
                        {
                            myLog.RecordMessage("setE1UCTestFeature " + SetupReturn.ToString(), Log.MessageType.Error);
                        }
                        else
                        {
                            // Every stream is set active with framing 1, no bypass, internal clock
                            // and no data to USB. A failure on any stream returns at once, leaving
                            // the earlier streams already changed.
                            for (uint i = 0; i < 4; i++)
                            {
                                //stream control loop for each of the four streams that are around
                                status_buffer.DataToUSB = false;
                                status_buffer.FramingSelected = 1;
                                status_buffer.isBypass = false;
                                status_buffer.isExternalClock = false;
                                status_buffer.isStreamActive = true;
                                SetupReturn = myAPI.setE1UCStreamControl(HandleControl, i, status_buffer);
                                if (SetupReturn != 0)
                                {
                                    myLog.RecordMessage("setE1UCStreamControl " + SetupReturn.ToString(), Log.MessageType.Error);
                                    return;
                                }
                            }

                            //matrix control for each of the 4 streams around, the device ID and source/dest arent related to the port number returned by getdevice
                            for (uint i = 0; i < 4; i++)
                            {
                                //matrix controls for each of the ports
                                matrix_buffer.OutputDestinationEmpty = false;
                                matrix_buffer.StreamSourceE1 = (byte)i;
                                matrix_buffer.StreamDestinationE1 = (byte)i;
                                SetupReturn = myAPI.setE1UCMatrixControl(HandleControl, matrix_buffer);
                                if (SetupReturn != 0)
                                {
                                    myLog.RecordMessage("setE1UCMatrixControl " + SetupReturn.ToString(), Log.MessageType.Error);
                                    return;
                                }
                            }
                            //grooming controls
                            groom_buffer.SourceE1 = 0;
                            groom_buffer.EmptyDefaultbyte = 0x55;
                            groom_buffer.TimeslotDestination = 0;
                            groom_buffer.TimeslotEmpty = false;
                            groom_buffer.TimeslotSource = 0;
                            SetupReturn = myAPI.setE1UCGroomControl(HandleControl, groom_buffer);
                            if (SetupReturn != 0)
                            {
                                myLog.RecordMessage("setE1UCGroomControl " + SetupReturn.ToString(), Log.MessageType.Error);
                            }
                            else
                            {
                                for (uint i = 1; i < 32; i++)
                                {
                                    //grooming controls for each of the timeslots
                                    groom_buffer.SourceE1 = 0;
                                    groom_buffer.EmptyDefaultbyte = 0x55;
                                    groom_buffer.TimeslotDestination = (byte)i;
                                    groom_buffer.TimeslotEmpty = true;
                                    groom_buffer.TimeslotSource = 0;
                                    SetupReturn = myAPI.setE1UCGroomControl(HandleControl, groom_buffer);
                                    if (SetupReturn != 0)
                                    {
                                        myLog.RecordMessage("setE1UCGroomControl " + SetupReturn.ToString(), Log.MessageType.Error);
                                        return;
                                    }
                                }
                                // The success message appears only if every step returned 0;
                                // readGroomSettings then reloads the grooming state from the
                                // device.
                                MessageBox.Show("Successfully set factory defaults");
                                myLog.RecordMessage("Successfully restored", Log.MessageType.Informational);
                                readGroomSettings();
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Stream Settings and Information Forms
        //see stream settings.cs if you need information about this event
        private void pbPort1Status_Click(object sender, EventArgs e)
        {
            StreamSettings streamsetform = new StreamSettings();
            // The first argument is the zero-based stream index, so Port1 is stream 0 through
            // Port4 as stream 3.
            streamsetform.receiveData(0, HandleControl);
            streamsetform.ShowDialog();
        }
        //see stream settings.cs if you need information about this event
        private void pbPort2Status_Click(object sender, EventArgs e)
        {
            StreamSettings streamsetform = new StreamSettings();
            streamsetform.receiveData(1, HandleControl);
            streamsetform.ShowDialog();
        }
        //see stream settings.cs if you need information about this event
        private void pbPort3Status_Click(object sender, EventArgs e)
        {
            StreamSettings streamsetform = new StreamSettings();
            streamsetform.receiveData(2, HandleControl);
            streamsetform.ShowDialog();
        }
        //see stream settings.cs if you need information about this event
        private void pbPort4Status_Click(object sender, EventArgs e)
        {
            StreamSettings streamsetform = new StreamSettings();
            streamsetform.receiveData(3, HandleControl);
            streamsetform.ShowDialog();
        }
        //Software information form displayed
        private void softwareInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SoftwareInfo softwareforminfo = new SoftwareInfo();
            softwareforminfo.Show();
        }
        //Displays the device information form when clicking the Power button
        private void pbPower_Click(object sender, EventArgs e)
        {
            DeviceInfo newdeviceform = new DeviceInfo();
            newdeviceform.receiveData(HandleControl[0]);
            newdeviceform.Show();
        }
        //Saves the grooming settings to a .xml
        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            myLog.RecordMessage("Saving Settings", Log.MessageType.Informational);
            SaveFileDialog dialog = new SaveFileDialog();
            //Set up the location for the .xml to save
            dialog.InitialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Log\\Grooming Settings";
            //Default the extension to be saved
            dialog.AddExtension = true;
            dialog.DefaultExt = ".xml";
            // Any result other than Cancel is treated as a save.
            if (dialog.ShowDialog() != DialogResult.Cancel)
            {
                //Get the location for the file
                string location = dialog.FileName;
                //Write the data to the XML
                using (XmlWriter writer = XmlWriter.Create(location))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("Timeslots");

                    // Writes all 32 timeslots as Timeslot0 to Timeslot31, each with Source, E1,
                    // Empty and EDB taken from index i of the MainGroomclass arrays. These arrays
                    // must hold at least 32 entries.
                    for (int i = 0; i < 32; i++)
                    {
                        writer.WriteStartElement(String.Format("Timeslot{0}", i));

                        writer.WriteElementString("Source", MainGroomclass.source[i].ToString());
                        writer.WriteElementString("E1", MainGroomclass.E1[i].ToString());
                        writer.WriteElementString("Empty", MainGroomclass.timeslotempty[i].ToString());
                        writer.WriteElementString("EDB", MainGroomclass.emptydefaultbyte[i].ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }

            }
        }

        #endregion

        #region Capture Tab Handling
        //controls the activation of checkboxes for capture control and sets them appropraitely
        private void cbCapturePort1_CheckedChanged(object sender, EventArgs e)
        {
            //if the ability to have all checkboxes activated is off, this function is taken AND
            //if checkbox one has been ticked THEN
            //if two AND three are ticked OR three AND four are ticked OR two AND four are ticked, OR   in this set of ANDs
            //when all are passed, ticking checkbox one causes the four to deactivate. this means 1-3-4 2-4 4-2
            if (isFourStreamRecEnabled == false)
            {
                // When four-stream recording is off, at most two ports can be ticked. A third tick
                // is undone by clearing this box, which raises CheckedChanged again with Checked
                // false and so does nothing more.
                if (cbCapturePort1.Checked == true)
                {
                    if ((cbCapturePort2.Checked == true && cbCapturePort3.Checked == true) || (cbCapturePort3.Checked == true && cbCapturePort4.Checked == true) || (cbCapturePort2.Checked == true && cbCapturePort4.Checked == true))
                        cbCapturePort1.Checked = false;
                }
            }
        }
        //controls the activation of checkboxes for capture control and sets them appropraitely
        private void cbCapturePort2_CheckedChanged(object sender, EventArgs e)
        {
            //if the ability to have all checkboxes activated is off, this function is taken AND
            //if checkbox two has been ticked THEN
            //if one AND three are ticked OR three AND four are ticked OR one AND four are ticked, OR   in this set of ANDs
            //when all are passed, ticking checkbox two causes the four to deactivate. this means 2-3-4 1-4 4-1
            if (isFourStreamRecEnabled == false)
            {
                if (cbCapturePort2.Checked == true)
                {
                    if ((cbCapturePort1.Checked == true && cbCapturePort3.Checked == true) || (cbCapturePort3.Checked == true && cbCapturePort4.Checked == true) || (cbCapturePort1.Checked == true && cbCapturePort4.Checked == true))
                        cbCapturePort2.Checked = false;
                }
            }
        }
        //controls the activation of checkboxes for capture control and sets them appropraitely
        private void cbCapturePort3_CheckedChanged(object sender, EventArgs e)
        {
            //if the ability to have all checkboxes activated is off, this function is taken AND
            //if checkbox three has been ticked THEN
            //if one AND two are ticked OR one AND four are ticked OR two AND four are ticked, OR   in this set of ANDs
            //when all are passed, ticking checkbox three causes the four to deactivate. this means 3-2-4 3-1-4 1-2
            if (isFourStreamRecEnabled == false)
            {
                if (cbCapturePort3.Checked == true)
                {
                    if ((cbCapturePort1.Checked == true && cbCapturePort2.Checked == true) || (cbCapturePort1.Checked == true && cbCapturePort4.Checked == true) || (cbCapturePort2.Checked == true && cbCapturePort4.Checked == true))
                        cbCapturePort3.Checked = false;
                }
            }
        }



        private void cbCapturePort4_CheckedChanged(object sender, EventArgs e)
        {
            //if the ability to have all checkboxes activated is off, this function is taken AND
            //if checkbox four has been ticked THEN
            //if one AND two are ticked OR one AND three are ticked OR two AND three are ticked, OR   in this set of ANDs
            //when all are passed, ticking checkbox four causes the four to deactivate. this means 4-2-3 4-1-3 1-2
            if (isFourStreamRecEnabled == false)
            {
                if (cbCapturePort4.Checked == true)
                {
                    if ((cbCapturePort1.Checked == true && cbCapturePort2.Checked == true) || (cbCapturePort1.Checked == true && cbCapturePort3.Checked == true) || (cbCapturePort2.Checked == true && cbCapturePort3.Checked == true))
                        cbCapturePort4.Checked = false;
                }
            }
        }
        #endregion


        private void E1UC_Load(object sender, EventArgs e)
        {
        }

        private void E1UC_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void cbReplayLoop_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void replayToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
