/*
 * Provides the form's E1 switching matrix editor, the capture timer with C2S FIFO overrun
 * monitoring, and replay of recorded files to the device. Dragging from an input picture box
 * records pickupPort, and releasing on an output box stores that port as the source in the
 * matching struc_MatrixList entry. drawSwitchSettings then draws one arrow per routed output.
 * writeSwitchSettings and readSwitchSettings move all four entries to or from the device through
 * myAPI while holding a lock on the form. Replay checks the chosen files, then starts a worker
 * thread that reads pages, enqueues them on an S2CDataQueue, clears S2C underrun flags and asks
 * the UI thread to move the progress marker; bReading, bReplayPause and cbReplayLoop steer these
 * loops from outside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Timers;
using System.Media;
using E1UC_DLL;


namespace E1UCApp
{
    public partial class E1UC : Form
    {
        /// <summary>
        /// Maps the pressed input box to a zero-based port index from 0 to 3; any other sender
        /// leaves pickupPort at its previous value.
        /// </summary>
        private void setPickup(object sender)
        {
            if (sender.Equals(pbPort1in)) pickupPort = 0;
            else if (sender.Equals(pbPort2in)) pickupPort = 1;
            else if (sender.Equals(pbPort3in)) pickupPort = 2;
            else if (sender.Equals(pbPort4in)) pickupPort = 3;     
        }
        /// <summary>
        /// The output box picks matrix entry i, whose destination becomes i and whose source
        /// becomes the last pickupPort. For example, dragging from input 3 to output 1 gives entry
        /// 0 source 2 and destination 0. This only changes local state; the device is not touched
        /// until writeSwitchSettings runs.
        /// </summary>
        private void setDropOff(object sender)
        {
            if (sender.Equals(pbPort1out))
            {
                // Clearing this flag is what makes drawSwitchSettings draw a route for this
                // output.
                struc_MatrixList[0].OutputDestinationEmpty = false;
                struc_MatrixList[0].StreamSourceE1 = pickupPort;
                struc_MatrixList[0].StreamDestinationE1 = 0;
            }

            else if (sender.Equals(pbPort2out))
            {
                struc_MatrixList[1].OutputDestinationEmpty = false;
                struc_MatrixList[1].StreamSourceE1 = pickupPort;
                struc_MatrixList[1].StreamDestinationE1 = 1;
            }

            else if (sender.Equals(pbPort3out))
            {
                struc_MatrixList[2].OutputDestinationEmpty = false;
                struc_MatrixList[2].StreamSourceE1 = pickupPort;
                struc_MatrixList[2].StreamDestinationE1 = 2;
            }

            else if (sender.Equals(pbPort4out))
            {
                struc_MatrixList[3].OutputDestinationEmpty = false;
                struc_MatrixList[3].StreamSourceE1 = pickupPort;
                struc_MatrixList[3].StreamDestinationE1 = 3;
            }
            // The redraw runs for every sender, including boxes that matched no output and changed
            // nothing.
            drawSwitchSettings();
        }

        /// <summary>
        /// Starts a drag by saving the box's image and colour in sImage and painting the box gray.
        /// It also sets bMouseDown, which gates every zone enter, leave and mouse-up handler below.
        /// </summary>
        private void PickUp_MouseDown(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;

            if (sender is PictureBox)
            {
                PictureBox box = (PictureBox)sender;
                setPickup(sender);
                sImage.TransportImage = box.Image;
                sImage.TransportColor = box.BackColor;
                // The gray fill is drawn straight onto the box surface rather than in a Paint
                // handler, so it lasts only until the box repaints.
                Graphics g = box.CreateGraphics();
                g.Clear(Color.Gray);
                g.Dispose();
                box.Invalidate();
                // WinForms captures the mouse for the pressed control; releasing capture lets
                // MouseEnter, MouseLeave and MouseUp fire on the other boxes under the pointer.
                box.Capture = false;
                bMouseDown = true;
                Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// Ends a drag. Without an active drag it only restores the cursor.
        /// </summary>
        private void General_MouseUp(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Default;
            if (!bMouseDown)
                return;

            if (sender is PictureBox)
            {
                // setDropOff runs before the "Drop Off" check, so any picture box that receives
                // the release is offered to the matrix; setDropOff itself ignores boxes that are
                // not outputs.
                setDropOff(sender);
                PictureBox box = (PictureBox)sender;

                // Only boxes whose AccessibleDescription is exactly "Drop Off" take on the carried
                // image and colour.
                if (box.AccessibleDescription == "Drop Off")
                {
                    box.Image = sImage.TransportImage;
                    box.Image.Tag = sImage.TransportImage.Tag;
                    box.BackColor = sImage.TransportColor;
                }
                box.Capture = false;

            }
            bMouseDown = false;
        }

        /// <summary>
        /// Releasing over a drop-off zone that reaches this handler ends the drag without routing
        /// anything.
        /// </summary>
        private void DropOffZone_MouseUp(object sender, EventArgs e)
        {
            bMouseDown = false;
        }

        /// <summary>
        /// The "no" cursor appears only while a drag is in progress.
        /// </summary>
        private void ForbiddenZone_MouseEnter(object sender, EventArgs e)
        {
            if (!bMouseDown)
                return;
            Cursor = Cursors.No;
        }

        private void ForbiddenZone_MouseLeave(object sender, EventArgs e)
        {
            if (!bMouseDown)
                return;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Previews a drop by showing the carried colour and keeping the box's own colour in
        /// sImage.StoreColor. Only one colour is stored, so correct restoring depends on each enter
        /// being followed by its matching leave.
        /// </summary>
        private void DropOffZone_MouseEnter(object sender, EventArgs e)
        {
            if (!bMouseDown)
                return;

            if (sender is PictureBox)
            {
                PictureBox box = (PictureBox)sender;

                sImage.StoreColor = box.BackColor;

                box.BackColor = sImage.TransportColor;

                box.Capture = false;
            }
        }

        private void DropOffZone_MouseLeave(object sender, EventArgs e)
        {
            if (!bMouseDown)
                return;

            if (sender is PictureBox)
            {
                PictureBox box = (PictureBox)sender;

                box.BackColor = sImage.StoreColor;
                box.Capture = false;
            }
        }

        /// <summary>
        /// Outlines an input box in red when the pointer hovers over it without a drag. The lines
        /// are drawn on the surface, so any repaint erases them.
        /// </summary>
        private void PickUpZone_MouseEnter(object sender, EventArgs e)
        {
            if (bMouseDown)
                return;

            if (sender is PictureBox)
            {
                PictureBox box = (PictureBox)sender;
                Pen monPen = new Pen(Color.Red, 1);
                Graphics g = box.CreateGraphics();

                g.DrawLine(monPen, 0, 0, 0, box.Height);//LEFT
                // Width and Height lie one pixel outside the client area, so the bottom and right
                // lines are drawn at Height - 1 and Width - 1 to stay visible.
                g.DrawLine(monPen, 0, (box.Height - 1), box.Width, (box.Height - 1));//BOT
                g.DrawLine(monPen, (box.Width - 1), box.Height, (box.Width - 1), 0);//RIGHT
                g.DrawLine(monPen, box.Width, 0, 0, 0);//TOP
                monPen.Dispose();
                g.Dispose();
            }
        }

        /// <summary>
        /// Clears the hover outline by filling the box with white and then invalidating it, so the
        /// next paint draws the image back over the fill.
        /// </summary>
        private void PickUpZone_MouseLeave(object sender, EventArgs e)
        {
            if (bMouseDown)
                return;

            if (sender is PictureBox)
            {
                PictureBox box = (PictureBox)sender;

                Graphics g = box.CreateGraphics();

                g.Clear(Color.White);
                g.Dispose();
                box.Invalidate();
            }
        }

        /// <summary>
        /// Sends all four matrix entries one at a time. Each failing entry shows its own message
        /// box and the loop goes on, so up to four boxes can appear.
        /// </summary>
        private void writeSwitchSettings()
        {
            // The starting value is always replaced by the call's result before it is tested.
            uint e = 9999;
            for (int i = 0; i < 4; i++)
            {
                // Locking the form keeps these device calls from interleaving with other code that
                // locks the same object.
                lock (this)
                {
                    e = myAPI.setE1UCMatrixControl(HandleControl, struc_MatrixList[i]);
                }
                if (e != 0)
                    MessageBox.Show("An error has been returned, code: " + e, "Write Matrix");
            }
        }

        /// <summary>
        /// Before each read, the destination index is set to i and the entry is passed by ref, so
        /// call i refers to output i and its reply fills that same entry. The arrows are redrawn
        /// once all four reads have finished.
        /// </summary>
        private void readSwitchSettings()
        {
            uint e = 9999;
            for (int i = 0; i < 4; i++)
            {
                struc_MatrixList[i].StreamDestinationE1 = (byte)(i);
                lock (this)
                {
                    e = myAPI.getE1UCMatrixStatus(HandleControl, ref struc_MatrixList[i]);
                    if (e != 0)
                        MessageBox.Show("An error has been returned, code: " + e, "Read Matrix");
                }

            }
            drawSwitchSettings();
        }

        /// <summary>
        /// Refresh erases the panel and old arrows synchronously before drawing starts. Each routed
        /// output i runs from (200, 30·(i+1)) to (20, 30·(source+1)), with the arrowhead at the
        /// source end; for example, entry 1 with source 3 goes from (200,60) to (20,120). The lines
        /// are drawn outside Paint, so a later repaint of the panel removes them.
        /// </summary>
        private void drawSwitchSettings()
        {
            pnlSwitchingDisplay.Refresh();
            Pen p = new Pen(Color.DarkRed, 3);

            p.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
            Point p1 = new Point();
            Point p2 = new Point();

            Graphics g = pnlSwitchingDisplay.CreateGraphics();
            for (int i = 0; i < 4; i++)
            {
                if (!struc_MatrixList[i].OutputDestinationEmpty)
                {
                    p1.X = 200;
                    p1.Y = 30 * (i + 1);
                    p2.X = 20;
                    p2.Y = 30 * (struc_MatrixList[i].StreamSourceE1 + 1);
                    g.DrawLine(p, p1, p2);
                }
            }
            p.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Returns a 2×2 rectangle whose top-left corner is the given point.
        /// </summary>
        private Rectangle returnRectangle(Point point)
        {
            Size size = new Size();
            size.Width = 2;
            size.Height = 2;

            Rectangle rectangle = new Rectangle(point, size);
            return rectangle;
        }


        #region Capture Tab Code
        /// <summary>
        /// The capture-length field can be edited only while record-to-length is selected.
        /// </summary>
        private void rbRecToLength_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRecToLength.Checked)
                masktbCapture.Enabled = true;
            else
                masktbCapture.Enabled = false;

        }

        /// <summary>
        /// Each tick is counted as one second. The countdown, progress step and automatic stop run
        /// only when the length mask is completely filled. The elapsed time grows on every tick.
        /// </summary>
        private void timerCapture_Tick(object sender, EventArgs e)
        {
            if (masktbCapture.MaskFull)
            {
                timeToEnd = timeToEnd.Subtract(new TimeSpan(0, 0, 1));
                tbdisplaydifference.Text = timeToEnd.ToString();
                progbCapture.PerformStep();
                // When the countdown reaches exactly zero, the capture and the timer stop, and
                // clearing bCheckFIFO ends the polling loop in checkFIFO.
                if (timeToEnd.Equals(TimeSpan.Zero))
                {
                    myAPI.rCaptureStop();
                    timerCapture.Stop();
                    bCheckFIFO = false;
                }
            }
            timeElapsed = timeElapsed.Add(new TimeSpan(0, 0, 1));
            tbCaptureTimeElapsed.Text = timeElapsed.ToString();
        }

        private void masktbCapture_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
            MessageBox.Show("Incorrect Format");
        }
        //Run as thread in background
        private void checkFIFO(IntPtr HandleControl, IntPtr HandleData)
        {
            // Runs on its own thread in two phases. First it polls the device until the C2S FIFO
            // is no longer full and clears the overrun flag once. Then, every 200 ms while
            // bCheckFIFO is true, it clears the full and overrun flags whenever an overrun appears
            // and logs a running count.
            E1UC_API.USB_XFIFO USB_xFIFObits = new E1UC_API.USB_XFIFO();

            bool startup = true;
            int count = 0;
            // This setup loop has no pause between reads, so it keeps polling until the full flag
            // clears.
            while (startup)
            {
                //getting setting from device
                myAPI.getE1UCXFifo(HandleControl, ref USB_xFIFObits);
                //verifies if C2SFifo isnt full for next loops
                if (!USB_xFIFObits.C2SFifoFull)
                {
                    startup = false;
                    //resetting OverRun bit
                    USB_xFIFObits.C2SFifoOverRun = false;
                    myAPI.setE1UCXFifo(HandleControl, USB_xFIFObits);
                }
            }//setup

            // bCheckFIFO is cleared on the UI thread by timerCapture_Tick, and the loop notices it
            // after the current 200 ms sleep.
            while (bCheckFIFO)
            {
                Thread.Sleep(200);

                //obtain device setting
                myAPI.getE1UCXFifo(HandleControl, ref USB_xFIFObits);
                //checks for C2SFifoOvRun
                if (USB_xFIFObits.C2SFifoOverRun)
                {
                    //to clear bit C2SFifoFull
                    USB_xFIFObits.C2SFifoFull = false;
                    //resets C2SFifoOverRun bit
                    USB_xFIFObits.C2SFifoOverRun = false;

                    // The whole structure read just before is written back, so only the two flags
                    // changed above differ from the device's reported state.
                    myAPI.setE1UCXFifo(HandleControl, USB_xFIFObits);
                    // The count starts at zero on each call, so it covers only the current
                    // capture.
                    count++;
                    myLog.RecordMessage(String.Format("C2SFifoOverRun, Count: {0}", count), Log.MessageType.Warning);
                }
            }
        }

        #endregion Capture Tab Code

        #region Replay Tab Code

        /// <summary>
        /// Checks the inputs before starting replay. File 1 must be named and exist. If file 2
        /// still shows the literal placeholder "File 2", play is refused only when file 2 is
        /// enabled; any other text must name an existing file, even when file 2 is disabled.
        /// </summary>
        private void pbReplayPlay_Click(object sender, EventArgs e)
        {
            //if no file is entered then the button will not work
            string f1 = tbReplayFilePath.Text;
            string f2 = tbReplayFilePath2.Text;
            if (f1 == "")
                return;
            if (!File.Exists(f1))
                return;
            if (f2 == "File 2")
            {
                if (cbReplayEnableFile2.Checked)
                    return;
            }
            else
            {
                if (!File.Exists(f2))
                    return;
            }
            //if the files differ in length or share a stream the buttons wont function
            if (cbReplayRawFile.Checked && cbReplayEnableFile2.Checked && cbReplayEnableFile3.Checked && cbReplayEnableFile4.Checked)
            {
                // For example, totals of 1000, 1000, 1200 and 1000 bytes refuse play.
                if (FileOne.totalBytes != FileTwo.totalBytes || FileOne.totalBytes != FileThree.totalBytes || FileOne.totalBytes != FileFour.totalBytes)
                {
                    MessageBox.Show("The four files are different lengths, please choose two files with the same total bytes","Warning");
                    return;
                }
                // Stream choices are compared pairwise as numeric values, and any repeated value
                // refuses play.
                if (numReplayFile1.Value == numReplayFile2.Value || numReplayFile1.Value == numReplayFile3.Value || numReplayFile1.Value == numReplayFile4.Value
                 || numReplayFile2.Value == numReplayFile3.Value || numReplayFile2.Value == numReplayFile4.Value
                  || numReplayFile3.Value == numReplayFile4.Value )
                {
                    MessageBox.Show("The four files must be replayed through seperate streams, please choose again","Warning");
                    return;
                }
            }


            else if (cbReplayRawFile.Checked && cbReplayEnableFile2.Checked && cbReplayEnableFile3.Checked)
            {
                if (FileOne.totalBytes != FileTwo.totalBytes || FileOne.totalBytes != FileThree.totalBytes)
                {
                    MessageBox.Show("The three files are different lengths, please choose two files with the same total bytes", "Warning");
                    return;
                }
                if (numReplayFile1.Value == numReplayFile2.Value || numReplayFile1.Value == numReplayFile3.Value || numReplayFile2.Value == numReplayFile3.Value)
                {
                    MessageBox.Show("The three files must be replayed through seperate streams, please choose again","Warning");
                    return;
                }
            }
             // This is a separate if rather than an else-if, so after a three- or four-file check
             // passes, file 1 and file 2 are compared again here.
             if (cbReplayRawFile.Checked && cbReplayEnableFile2.Checked)
            {
                if (FileOne.totalBytes != FileTwo.totalBytes)
                {
                    MessageBox.Show("The two files are different lengths, please choose two files with the same total bytes","Warning");
                    return;
                }
                if (numReplayFile1.Value == numReplayFile2.Value)
                {
                    MessageBox.Show("The two files must be replayed through seperate streams, please choose again","Warning");
                    return;
                }
            }
            // A new reader starts only when none is running; ReplayButtonEventHandler is called
            // either way.
            if (!bReading)
            {
                replayPlay();
            }
            ReplayButtonEventHandler(pbReplayPlay);
        }

        /// <summary>
        /// Freezes the start and end markers, then picks a reader from the checkbox state and runs
        /// it on a new thread, which by default is a foreground thread. If raw mode is off but file
        /// 2 is enabled, no branch matches and no reader starts.
        /// </summary>
        private void replayPlay()
        {
            pbReplayStart.Enabled = false;
            pbReplayEnd.Enabled = false;

            //using raw files
            if (cbReplayRawFile.Checked && cbReplayEnableFile2.Checked && cbReplayEnableFile3.Checked && cbReplayEnableFile4.Checked)
            {
                System.Threading.Thread t = new System.Threading.Thread(() => readRawFile(HandleControl[0], this.HandleData, tbReplayFilePath.Text, tbReplayFilePath2.Text, tbReplayFilePath3.Text, tbReplayFilePath4.Text));
                t.Start();
            }
            else if (cbReplayRawFile.Checked && cbReplayEnableFile2.Checked && cbReplayEnableFile3.Checked)
            {
                System.Threading.Thread t = new System.Threading.Thread(() => readRawFile(HandleControl[0], this.HandleData, tbReplayFilePath.Text, tbReplayFilePath2.Text, tbReplayFilePath3.Text));
                t.Start();
            }
            else if (cbReplayRawFile.Checked && cbReplayEnableFile2.Checked)
            {
                System.Threading.Thread t = new System.Threading.Thread(() => readRawFile(HandleControl[0], this.HandleData, tbReplayFilePath.Text, tbReplayFilePath2.Text));
                t.Start();
            }
            //using a raw file
            else if (cbReplayRawFile.Checked && !cbReplayEnableFile2.Checked)
            {
                System.Threading.Thread t = new System.Threading.Thread(() => readRawFile(HandleControl[0], this.HandleData, tbReplayFilePath.Text));
                t.Start();
            }
            //using a regular file
            else if (!cbReplayRawFile.Checked && !cbReplayEnableFile2.Checked)
            {


                System.Threading.Thread t = new System.Threading.Thread(() => readFile(HandleControl[0], this.HandleData, tbReplayFilePath.Text));
                t.Start();

            }
        }

        private void pbReplayStop_Click(object sender, EventArgs e)
        {
            ReplayButtonEventHandler(pbReplayStop);
        }

        private void pbReplayPause_Click(object sender, EventArgs e)
        {
            ReplayButtonEventHandler(pbReplayPause);
        }

        /// <summary>
        /// Stores the pointer position relative to the marker at the moment of the press.
        /// </summary>
        private void Replay_MouseDown(object sender, MouseEventArgs e)
        {
            bReplayisDragging = true;
            currentX = e.X;
            currentY = e.Y;
        }

        /// <summary>
        /// The marker moves with the pointer, so e.X - currentX stays the distance moved since the
        /// last event. The start marker is kept between the panel's left edge and the end marker.
        /// The end marker is kept right of the start marker until its centre reaches the bar width;
        /// for example, with Left 300, width 20, bar 400 and a move of +90, the centre lands on 400
        /// and the move is allowed.
        /// </summary>
        private void Replay_MouseMove(object sender, MouseEventArgs e)
        {
            if (bReplayisDragging)
            {
                if (sender.Equals(pbReplayStart))
                {
                    if (pbReplayStart.Left + (e.X - currentX) >= 0 && pbReplayStart.Right + (e.X - currentX) <= pbReplayEnd.Left)
                    {
                        pbReplayStart.Left += (e.X - currentX);
                    }
                }

                else if (sender.Equals(pbReplayEnd))
                {
                    if (pbReplayEnd.Left + (e.X - currentX) >= pbReplayStart.Right && pbReplayEnd.Left + ((pbReplayEnd.Right - pbReplayEnd.Left)/2) + (e.X - currentX) <= pnlReplayBar.Width)
                    {
                        pbReplayEnd.Left += (e.X - currentX);
                    }
                }
            }
            
        }

        /// <summary>
        /// Turns the marker's centre into a fraction of the bar and then into whole seconds of
        /// FileOne. For example, Left 90, width 20 and bar 400 give centre 100 and 0.25; with a
        /// total of 600 s the new time is 150 s. Exceptions are swallowed, which leaves the marker
        /// where it was dropped and the time box unchanged.
        /// </summary>
        private void Replay_MouseUp(object sender, MouseEventArgs e)
        {
            bReplayisDragging = false;
            double percent;
            if (sender.Equals(pbReplayStart))
            {
                percent = ((pbReplayStart.Left) + ((double)(pbReplayStart.Right) - (double)(pbReplayStart.Left))/2) / (pnlReplayBar.Width);
                try
                {
                    FileOne.ChangeBeginningTime((int)Math.Round(FileOne.totalTime.TotalSeconds * percent));
                    tbReplayStartTime.Text = FileOne.beginningTime.ToString();
                }
                catch { }
            }
            if (sender.Equals(pbReplayEnd))
            {
                percent = ((pbReplayEnd.Left) + (((double)(pbReplayEnd.Right) - (double)(pbReplayEnd.Left))/2)) / (pnlReplayBar.Width);
                try
                {
                    FileOne.ChangeEndTime((int)Math.Round(FileOne.totalTime.TotalSeconds * percent));
                    tbReplayEndTime.Text = FileOne.endTime.ToString();
                }
                catch { }
            }
        }

        /// <summary>
        /// Every 500 ms it invokes an empty delegate on the UI thread until the queue is empty,
        /// running at least once. Invoke throws once the form can no longer take calls, and the
        /// process then exits with code 1, so this loop acts as a liveness check.
        /// </summary>
        private void checkProgress(S2CDataQueue q)
        {
            do
            {

                System.Threading.Thread.Sleep(500);
                try
                {
                    this.Invoke(new MethodInvoker(delegate
                    {

                    }));

                }
                catch
                {
                    Environment.Exit(1);
                }
            }
            while (q._tasks.Count > 0);
        }
        /// <summary>
        /// function to replay from a a regular file
        /// </summary>
        public void readFile(IntPtr HandleControl, IntPtr Handledata, string FileLocation)
        {
            //byte holder for streams 1-4
            byte s = 0;
            // Each stream number found in FileOne.streamNumbers sets one bit of the queue's stream
            // mask; for example, streams 1 and 3 give 0x05.
            if (FileOne.streamNumbers.Contains("1"))
                s += 0x01;
            if (FileOne.streamNumbers.Contains("2"))
                s += 0x02;
            if (FileOne.streamNumbers.Contains("3"))
                s += 0x04;
            if (FileOne.streamNumbers.Contains("4"))
                s += 0x08;

            myLog.RecordMessage("Read E1 File begin", Log.MessageType.Informational);

            E1UC_API.USB_XFIFO USB_xFIFObits = new E1UC_API.USB_XFIFO();
            

            // The queue is disposed only after the final wait below has seen its task count reach
            // zero.
            using(S2CDataQueue q = new S2CDataQueue(HandleControl, Handledata, s)) 
            {
                // Each pass reopens the file and starts a new checkProgress thread. Passes repeat
                // while looping is checked and replay has not been stopped.
                do
                {
                    using (FileStream fsSource = new System.IO.FileStream(FileLocation, FileMode.Open, FileAccess.Read))
                    {

                        //write the file to the dongle

                        Thread checkingProgress;

                        System.Windows.Forms.MethodInvoker progressInvoker = null;
                        checkingProgress = new Thread(() => checkProgress(q));
                        checkingProgress.Start();
                        // Only the bytes from FileOne's beginning byte up to its end byte are
                        // counted for this pass.
                        long numBytesToRead = FileOne.ReturnEndByte() - FileOne.ReturnBeginningByte();

                        long numBytesRead = 0;
                        // One enqueue never carries more than 65280 bytes; a short last read
                        // enqueues only the bytes read.
                        int pageBytes = FileDetails.bufferLength; //can only handle 65280 bytes
                        long pageCount = 0;
                        //have to move the stream if the starting position isnt 0

                        fsSource.Seek(FileOne.ReturnBeginningByte(), SeekOrigin.Begin);

                        while (numBytesToRead > 0)
                        {
                            byte[] send_data = new byte[pageBytes];

                            // Stop is checked once per page; on stop, the queued pages are dropped
                            // by q.Clear after the loop.
                            if (!bReading)
                            {
                                break;
                            }

                            int n = 0;

                            n = fsSource.Read(send_data, 0, pageBytes);
                            if (n == 0)
                            {
                                break;
                            }
                            if (n < pageBytes)
                                Array.Resize(ref send_data, n);

                            uint enqueueResult = 9999;
                            try
                            {
                                enqueueResult = q.EnqueueData(send_data);
                                // A nonzero result is logged, and replay carries on with the next
                                // page.
                                if (enqueueResult != 0)
                                    throw new E1UCException("EnqueueData error", enqueueResult);
                            }
                            catch (E1UCException e)
                            {
                                myLog.RecordMessage(e, Log.MessageType.Error);
                            }

                            // The underrun flag is read after every enqueue and cleared by writing
                            // the structure back with that flag set to false.
                            myAPI.getE1UCXFifo(HandleControl, ref USB_xFIFObits);

                            //m_S2CFifoUnderRun_indicator - check
                            if (USB_xFIFObits.S2CFifoUnderRun)
                            {
                                SystemSounds.Beep.Play();
                                myLog.RecordMessage("S2CFifoUnderRun", Log.MessageType.Warning);
                                myLog.RecordMessage("Queue count: " + q._tasks.Count, Log.MessageType.Informational);

                                //reseting the S2CFifoUnderRun bit
                                USB_xFIFObits.S2CFifoUnderRun = false;
                                myAPI.setE1UCXFifo(HandleControl, USB_xFIFObits);
                            }

                            pageCount++;
                            try
                            {

                                // The delegate is created once but captures the pageCount variable
                                // itself, so every Invoke reports the current page count.
                                if (progressInvoker == null)
                                    progressInvoker = new System.Windows.Forms.MethodInvoker(delegate
                                    {
                                        moveCounter(pageCount, false, FileOne.totalStreams);
                                    });

                                // Invoke blocks until the UI thread has moved the progress marker;
                                // if the form is gone Invoke throws and the process exits.
                                this.Invoke(progressInvoker);


                            }
                            catch
                            {
                                Environment.Exit(1);
                            }

                            numBytesRead += n;
                            numBytesToRead -= n;


                            // While paused, the thread sleeps in 500 ms steps and does not check
                            // bReading.
                            while (bReplayPause)
                            {
                                System.Threading.Thread.Sleep(500);
                            }

                        }

                        if (!bReading)
                            q.Clear();
                    }

                } while (cbReplayLoop.Checked && bReading);
                myLog.RecordMessage("Read E1 File end", Log.MessageType.Informational);
                // Waits in 3-second steps, at least once, until the queue has drained before the
                // using block disposes it.
                do
                {
                    System.Threading.Thread.Sleep(3000);

                } while (q._tasks.Count > 0);
            }

        }

        /// <summary>
        /// Resets both FIFOs and clears their error flags before replay. The raw file is treated as
        /// 32-byte blocks, and each block is sent as a 40-byte slot made of an 8-byte stream header
        /// followed by the block. The stream mask has a single bit chosen from numReplayFile1; a
        /// value outside 0 to 3 leaves the mask at 0, and then no headers or data are copied, so
        /// zero-filled pages are sent.
        /// </summary>
        public void readRawFile(IntPtr HandleControl, IntPtr Handledata, string FileLocation)
        {
            E1UC_API.USB_XFIFO USB_xFIFObits = new E1UC_API.USB_XFIFO();
            USB_xFIFObits.S2CFifoUnderRun = false;
            USB_xFIFObits.C2SFifoOverRun = false;
            USB_xFIFObits.C2SFifoReset = true;
            USB_xFIFObits.S2CFifoReset = true;
            myAPI.setE1UCXFifo(HandleControl, USB_xFIFObits);

            //byte holder for streams 1-4

            byte s = 0;
            if (numReplayFile1.Value == 0)
                s = 0x01;
            else if (numReplayFile1.Value == 1)
                s = 0x02;
            else if (numReplayFile1.Value == 2)
                s = 0x04;
            else if (numReplayFile1.Value == 3)
                s = 0x08;
            using (S2CDataQueue q = new S2CDataQueue(HandleControl, Handledata, s))
            {
                do
                {
                    using (FileStream fsSource = new System.IO.FileStream(FileLocation, FileMode.Open, FileAccess.Read))
                    {
                        System.Windows.Forms.MethodInvoker progressInvoker = null;
                        myLog.RecordMessage("Read Raw File begin", Log.MessageType.Informational);


                        // Raw replay covers the whole file and does not use the start and end
                        // times set with the markers.
                        long numBytesToRead = fsSource.Length;

                        long numBytesRead = 0;


                        //open stream and initialize variables

                        long pageCount = 0;
                        int rawHeaderInFile = 32;
                        int pageBytes = FileDetails.bufferLength; //can only handle 65280 bytes
                        // 52224 raw bytes are 1632 blocks of 32 bytes, which become 1632 × 40 =
                        // 65280 bytes once headers are added, the size given beside pageBytes.
                        int rawPageBytes = 52224;
                        //have to move the stream if the starting position isnt 0
                        if (FileOne.HeaderSize == 1024)
                        {
                            fsSource.Seek(FileOne.HeaderSize, SeekOrigin.Begin);
                            numBytesToRead -= FileOne.HeaderSize;
                        }
                        myLog.RecordMessage(String.Format("start of loop {0}", q._tasks.Count), Log.MessageType.Informational);

                        while (numBytesToRead > 0)
                        {
                            if (isDebugOnly)
                                Console.WriteLine(numBytesToRead);
                            // This array only supplies the 8-byte header length used in the copies
                            // below.
                            byte[] header1 = new byte[8];
                            byte[] raw_data;
                            byte[] send_data;
                            // Only a remainder below one page of raw bytes (52224) is a tail, so the
                            // tail buffer is never larger than a full page.
                            if (numBytesToRead  < rawPageBytes)
                            {
                                // For a short tail, every whole 32 raw bytes need 40 bytes once the
                                // header is added; e.g. 3200 raw bytes give 4000 bytes and 100
                                // slots, and a trailing part-block is not sent.
                                send_data = new byte[numBytesToRead / 32 * 40];
                                raw_data = new byte[numBytesToRead];
                            }
                            else 
                            {
                                raw_data = new byte[rawPageBytes];
                                send_data = new byte[pageBytes];
                            }

                            if (!bReading)
                            {
                                break;
                            }


                            int n = 0;
                            if (numBytesToRead < rawPageBytes)
                                n = fsSource.Read(raw_data, 0, (int)numBytesToRead);
                            else
                                n = fsSource.Read(raw_data, 0, rawPageBytes);
                            //number of bytes read
                            

                            if (n == 0)
                            {
                                break;
                            }

                            int dataArrayCount = 0;

                            // One slot is filled per 40 bytes of send_data. Block i is read from
                            // raw offset i·32 and written at i·40 + 8 after its header.
                            // dataArrayCount always equals i.
                            for (int i = 0; i < send_data.Length / 40; i++)
                            {
                                if (numReplayFile1.Value == 0)
                                {
                                    // Stream 1 copies the full length of its own header array,
                                    // while the other streams copy 8 bytes.
                                    Buffer.BlockCopy(rawHeaders.stream1Hdr, 0, send_data, dataArrayCount * 40, rawHeaders.stream1Hdr.Length);
                                    Buffer.BlockCopy(raw_data, i * rawHeaderInFile, send_data, dataArrayCount * 40 + 8, 32);
                                    dataArrayCount++;
                                }
                                else if (numReplayFile1.Value == 1)
                                {
                                    Buffer.BlockCopy(rawHeaders.stream2Hdr, 0, send_data, dataArrayCount * 40, header1.Length);
                                    Buffer.BlockCopy(raw_data, i * rawHeaderInFile, send_data, dataArrayCount * 40 + 8, 32);
                                    dataArrayCount++;
                                }
                                else if (numReplayFile1.Value == 2)
                                {
                                    Buffer.BlockCopy(rawHeaders.stream3Hdr, 0, send_data, dataArrayCount * 40, header1.Length);
                                    Buffer.BlockCopy(raw_data, i * rawHeaderInFile, send_data, dataArrayCount * 40 + 8, 32);
                                    dataArrayCount++;
                                }
                                else if (numReplayFile1.Value == 3)
                                {
                                    Buffer.BlockCopy(rawHeaders.stream4Hdr, 0, send_data, dataArrayCount * 40, header1.Length);
                                    Buffer.BlockCopy(raw_data, i * rawHeaderInFile, send_data, dataArrayCount * 40 + 8, 32);
                                    dataArrayCount++;
                                }
                            }
                            uint enqueueResult = 9999;
                            try
                            {
                                enqueueResult = q.EnqueueData(send_data);
                                if (enqueueResult != 0)
                                    throw new E1UCException("EnqueueData error", enqueueResult);
                            }
                            catch (E1UCException e)
                            {
                                myLog.RecordMessage(e, Log.MessageType.Error);
                            }
                            // The same underrun check runs as in readFile, but here the beep
                            // sounds only in debug mode.
                            myAPI.getE1UCXFifo(HandleControl, ref USB_xFIFObits);

                            //m_S2CFifoUnderRun_indicator - check
                            if (USB_xFIFObits.S2CFifoUnderRun)
                            {
                                if (isDebugOnly)
                                    SystemSounds.Beep.Play();
                                myLog.RecordMessage("S2CFifoUnderRun", Log.MessageType.Warning);
                                myLog.RecordMessage("Queue count: " + q._tasks.Count, Log.MessageType.Informational);

                                //reseting the S2CFifoUnderRun bit
                                USB_xFIFObits.S2CFifoUnderRun = false;
                                myAPI.setE1UCXFifo(HandleControl, USB_xFIFObits);
                            }

                            


                            pageCount++;
                            try
                            {
                                if (progressInvoker == null)
                                    progressInvoker = new System.Windows.Forms.MethodInvoker(delegate
                                    {
                                        // Progress is reported in raw mode for a single stream.
                                        moveCounter(pageCount, true, 1);
                                    });
                                this.Invoke(progressInvoker);
                            }
                            catch
                            {
                                Environment.Exit(1);
                            }

                            numBytesRead += n;
                            numBytesToRead -= n;


                            while (bReplayPause)
                            {
                                System.Threading.Thread.Sleep(500);
                            }

                        }
                    }

                } while (cbReplayLoop.Checked && bReading);
                // Here pending pages are dropped once, after all passes, rather than at the end of
                // each pass as in readFile.
                if (!bReading)
                    q.Clear();
                myLog.RecordMessage("Read Raw File end", Log.MessageType.Informational);
                do
                {
                    // Waits in 3-second steps until the queue drains before it is disposed.
                    System.Threading.Thread.Sleep(3000);

                } while (q._tasks.Count > 0);
            }
        }

        #endregion Replay Tab Code
    }
}
