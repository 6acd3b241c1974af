/*
 * Drives the main window and its dialogs through their private handlers inside App.Run. Each test
 * checks what the form shows and what the board's registers hold afterwards, read back through a
 * separate Board. Status-light checks depend on App.TagImages, which gives each resource image its
 * name. Most tests put back the board settings they changed, because the two boards are shared
 * across tests that run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using E1UC_DLL;
using E1UCApp;
using Xunit;

namespace E1UC.Tests
{
    public class PanelTests
    {
        /// <summary>
        /// A single left click at 0,0, passed to the drag handlers.
        /// </summary>
        static readonly MouseEventArgs Press = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

        /// <summary>
        /// Handler names are the control's name plus _Click, and the control itself is passed as
        /// the sender.
        /// </summary>
        static void Click(Form form, string box) => App.Call(form, box + "_Click", App.Get<Control>(form, box), EventArgs.Empty);

        /// <summary>
        /// Writes only the active flag and framing of one stream; the other status fields keep
        /// their defaults.
        /// </summary>
        static void Stream(Board board, uint stream, bool active, byte framing) =>
            board.Api.setE1UCStreamControl(board.Control, stream, new E1UC_API.STREAM_STATUS { isStreamActive = active, FramingSelected = framing });

        [Fact]
        public void StatusLights_PortsHeartbeatAndLowTide_FollowTheBoard()
        {
            // Runs before the form is created, so the images it loads from the resources carry
            // their names.
            App.TagImages();
            var board = new Board();
            App.Run(() =>
            {
                var form = App.Start();
                PictureBox port1 = App.Get<PictureBox>(form, "pbPort1Status"), port2 = App.Get<PictureBox>(form, "pbPort2Status");
                // An inactive stream 0 is expected to turn port 1 red while port 2 stays green.
                Stream(board, 0, false, 15);
                Assert.True(App.WaitFor(() => App.Tag(port1) == "led_rectangular_h_red" && App.Tag(port2) == "led_rectangular_h_green", 3000));
                Stream(board, 0, true, 15);
                Assert.True(App.WaitFor(() => App.Tag(port1) == "led_rectangular_h_green", 3000));

                var beats = new HashSet<string>();
                string[] both = { "heartbeaton", "heartbeatoff" };
                // Collects the power light's images until both heartbeat images have been seen,
                // which shows that it blinks.
                Assert.True(App.WaitFor(() => { beats.Add(App.Tag(App.Get<PictureBox>(form, "pbPower"))); return beats.IsSupersetOf(both); }, 5000));

                // One block played out on one stream drains the host-to-board FIFO under the threshold.
                var warning = App.Get<PictureBox>(form, "pbWarningLED");
                // Before any transfer, the warning light shows the heartbeaton image.
                Assert.Equal("heartbeaton", App.Tag(warning));
                // Host-to-board on stream 0 only (mask 0x01), so one block drains at a single
                // stream's rate.
                board.Api.InitDataTransfer(board.Control[0], board.Data, true, 0x01);
                byte[] block = Enumerable.Range(0, 1632).SelectMany(i => Board.Record(0, Board.Payload(1))).ToArray();
                board.Api.WriteStreamBuffer(board.Data, block, (uint)block.Length);
                Assert.True(App.WaitFor(() => App.Tag(warning) == "red_led_icon", 3000));
                board.Api.EndDataTransfer(board.Control[0], board.Data);
                // Clicking the warning light resets it to its idle image.
                App.Call(form, "pbWarningLED_Click", null, EventArgs.Empty);
                Assert.Equal("heartbeaton", App.Tag(warning));
                App.Stop(form);
            });
        }

        [Fact]
        public void PanelButtons_ShowAndHidePanels_AndSizeTheWindow()
        {
            App.Run(() =>
            {
                var form = App.Start();
                Panel Panel(string name) => App.Get<Panel>(form, name);
                var background = App.Get<CheckBox>(form, "cbBackground");
                Click(form, "pbSwitching");
                Assert.True(Panel("pnlSwitching").Visible);
                // With only Switching open, the window is 461 high, the Switching menu item is
                // enabled and Background is disabled.
                Assert.Equal(461, form.Height);
                Assert.True(App.Get<ToolStripMenuItem>(form, "switchingToolStripMenuItem").Enabled);
                Assert.False(background.Enabled);
                Click(form, "pbGrooming");
                Click(form, "pbCapture");
                // With three panels open, the window is 813 high.
                Assert.Equal(813, form.Height);
                // Replay and capture are never shown together.
                Click(form, "pbReplay");
                Assert.False(Panel("pnlCapture").Visible);
                Assert.True(Panel("pnlReplay").Visible);
                Assert.Equal(813, form.Height);
                // Each panel keeps a height of 176 however many panels are shown.
                Assert.All(new[] { "pnlSwitching", "pnlGrooming", "pnlReplay" }, p => Assert.Equal(176, Panel(p).Height));
                Click(form, "pbSwitching");
                Click(form, "pbGrooming");
                Click(form, "pbReplay");
                // With every panel closed, the window is 285 high and Background is enabled again.
                Assert.Equal(285, form.Height);
                Assert.True(background.Enabled);
                background.Checked = true;
                // Background mode shrinks the window to 120; unticking it restores 285, and the
                // width stays 663.
                Assert.Equal(120, form.Height);
                background.Checked = false;
                Assert.Equal(285, form.Height);
                Assert.Equal(663, form.Width);
                App.Stop(form);
            });
        }

        [Fact]
        public void Switching_DragApplyAndCancel_WriteAndShowTheBoardsMatrix()
        {
            var board = new Board();
            App.Run(() =>
            {
                var form = App.Start();
                Click(form, "pbSwitching");
                // Dragging input 3 onto output 2 and pressing Apply must write source 2 to
                // destination 1, since the board counts from 0.
                App.Call(form, "PickUp_MouseDown", App.Get<PictureBox>(form, "pbPort3in"), Press);
                App.Call(form, "General_MouseUp", App.Get<PictureBox>(form, "pbPort2out"), Press);
                App.Call(form, "btnSwitchingApply_Click", null, EventArgs.Empty);
                Assert.Equal(2, board.Source(1));

                // Cancel clears the form's pending list but leaves the board as applied.
                App.Call(form, "btnSwitchingCancel_Click", null, EventArgs.Empty);
                Assert.All(App.Get<E1UC_API.MATRIX_BUF[]>(form, "struc_MatrixList"), m => Assert.True(m.OutputDestinationEmpty));
                Assert.Equal(2, board.Source(1));

                Click(form, "pbSwitching");
                // Closing and reopening the panel reads the matrix back from the board: outputs 0
                // to 3 show sources 0, 2, 2 and 3.
                Click(form, "pbSwitching");
                var shown = App.Get<E1UC_API.MATRIX_BUF[]>(form, "struc_MatrixList");
                Assert.Equal(new[] { 0, 2, 2, 3 }, shown.Select(m => (int)m.StreamSourceE1));
                Assert.All(shown, m => Assert.False(m.OutputDestinationEmpty));
                App.Stop(form);
            });
            // Puts output 1 back on source 1.
            board.Route(1, 1);
        }

        [Fact]
        public void Grooming_SetupApplyWritesTheBoard_AndSettingsSaveAndLoad()
        {
            var board = new Board();
            string mainSaved = App.TempFile(".xml"), setupSaved = App.TempFile(".xml");
            App.Run(() =>
            {
                var form = App.Start();
                Click(form, "pbGrooming");
                App.Call(form, "btnChangeGroomSettings_Click", null, EventArgs.Empty);
                var setup = App.Open<GroomSetup>();
                App.Pump(200);
                // Dropping the sixth source2 box on the eighth output sends timeslot 5 of E1 1 to
                // timeslot 7.
                App.Call(setup, "PickUp_MouseDown", App.Get<List<PictureBox>>(setup, "source2")[5], Press);
                App.Call(setup, "General_MouseUp", App.Get<List<PictureBox>>(setup, "groomedOutput")[7], Press);
                App.Call(setup, "btnApply_Click", null, EventArgs.Empty);

                var slot = new E1UC_API.GROOM_BUF { TimeslotDestination = 7 };
                board.Api.getE1UCGroomStatus(board.Control, ref slot);
                Assert.Equal((5, 1, false), (slot.TimeslotSource, slot.SourceE1, slot.TimeslotEmpty));
                var groom = App.Get<GroomClass>(form, "MainGroomclass");
                Assert.Equal((5, 1), (groom.source[7], groom.E1[7]));
                // The display box for slot 7 takes the colour of port index 1.
                Assert.Equal(App.Get<List<System.Drawing.Color>>(form, "portColours")[1], App.Get<List<PictureBox>>(form, "groomDisplay")[7].BackColor);

                // The main window's Save Settings writes XML that GroomSetup loads; GroomSetup saves the same.
                App.NextFile = mainSaved;
                App.Call(form, "btnSaveSettings_Click", null, EventArgs.Empty);
                App.Call(form, "btnChangeGroomSettings_Click", null, EventArgs.Empty);
                setup = App.Open<GroomSetup>();
                App.Pump(200);
                // Default clears slot 7. Load then reads mainSaved, because NextFile is still that
                // path.
                App.Call(setup, "btnDefault_Click", null, EventArgs.Empty);
                Assert.True(groom.timeslotempty[7]);
                App.Call(setup, "btnLoad_Click", null, EventArgs.Empty);

                Assert.Equal((5, 1, false), (groom.source[7], groom.E1[7], groom.timeslotempty[7]));
                App.NextFile = setupSaved;
                App.Call(setup, "btnSave_Click", null, EventArgs.Empty);
                App.NextFile = null;
                setup.Close();
                App.Stop(form);
            });
            // Both saves of the same settings must produce identical XML.
            Assert.Equal(File.ReadAllText(mainSaved), File.ReadAllText(setupSaved));
            // Returns slot 7 to itself with empty byte 0x55.
            board.Api.setE1UCGroomControl(board.Control, new E1UC_API.GROOM_BUF { TimeslotDestination = 7, TimeslotSource = 7, EmptyDefaultbyte = 0x55 });
        }

        [Fact]
        public void DeviceInfo_ShowsTheFirmware_AndSaveWritesTheImpedance()
        {
            var board = new Board();
            App.Run(() =>
            {
                var form = App.Start();
                App.Call(form, "deviceInfoToolStripMenuItem_Click", null, EventArgs.Empty);
                var info = App.Open<DeviceInfo>();
                App.Pump(200);
                string Text(string box) => App.Get<TextBox>(info, box).Text;
                // The dialog shows the board's part number, version and revision, and the serial
                // of the first system.
                Assert.Equal(("E1001", "02", "03"), (Text("tbPartNum"), Text("tbVersion"), Text("tbRevision")));
                Assert.Equal(new ConvertToHex().Convert(form.myAPI.E1UC[0].SerialNumber), Text("tbSerNum"));
                App.Get<CheckBox>(info, "cbImpedanceHi").Checked = true;
                // Save writes the ticked high-impedance setting to the board.
                App.Call(info, "btnSave_Click", null, EventArgs.Empty);
                info.Close();
                App.Stop(form);
            });
            var config = new E1UC_API.DEV_CONFIGURATION();
            board.Api.getE1UCDeviceConfiguration(board.Control[0], ref config);
            Assert.True(config.InputImpedanceHigh);
            // Clears high impedance again for later tests.
            config.InputImpedanceHigh = false;
            board.Api.setE1UCDeviceConfiguration(board.Control[0], config);
        }

        [Fact]
        public void StreamSettings_DisableOutputAndFraming_WriteTheStream_AndShowWhenReopened()
        {
            var board = new Board();
            bool disabledShown = false, framingShown = false;
            App.Run(() =>
            {
                var form = App.Start();
                // The timer calls OnDialog once the modal dialog appears; the click below returns
                // only after the dialog closes.
                App.OnDialog = d =>
                {
                    // Port 2 opens the settings for stream index 1.
                    Assert.Equal("Stream 2 Settings", d.Text);
                    App.Get<CheckBox>(d, "cbDisableOutput").Checked = true;
                    App.Get<CheckBox>(d, "cbFraming").Checked = true;
                    App.Call(d, "btnApply_Click", null, EventArgs.Empty);
                };
                App.Call(form, "pbPort2Status_Click", null, EventArgs.Empty);
                App.OnDialog = d =>
                {
                    // The second opening only reads the boxes and cancels, showing the state read
                    // back from the board.
                    disabledShown = App.Get<CheckBox>(d, "cbDisableOutput").Checked;
                    framingShown = App.Get<CheckBox>(d, "cbFraming").Checked;
                    App.Call(d, "btnCancel_Click", null, EventArgs.Empty);
                };
                App.Call(form, "pbPort2Status_Click", null, EventArgs.Empty);
                App.OnDialog = null;
                App.Stop(form);
            });
            var status = new E1UC_API.STREAM_STATUS();
            board.Api.getE1UCStreamStatus(board.Control, 1, ref status);
            // Disable Output cleared the active flag, and ticked Framing was stored as 1.
            Assert.Equal((false, (byte)1), (status.isStreamActive, status.FramingSelected));
            Assert.True(disabledShown && framingShown);
            // Stream 1 is made active again with framing 15.
            Stream(board, 1, true, 15);
        }

        [Fact]
        public void RestoreDevice_PutsBackTheFactorySettings()
        {
            var board = new Board();
            // Non-default routing, stream and groom settings are written first, so the restore has
            // something to undo.
            board.Route(0, 3);
            Stream(board, 2, false, 15);
            board.Api.setE1UCGroomControl(board.Control, new E1UC_API.GROOM_BUF { TimeslotDestination = 9, TimeslotSource = 4, SourceE1 = 2 });
            App.Run(() =>
            {
                var form = App.Start();
                App.Messages.Clear();
                // Yes answers the confirmation box; OK is put back for later tests.
                App.Answer = DialogResult.Yes;
                App.Call(form, "restoreDeviceToolStripMenuItem_Click", null, EventArgs.Empty);
                App.Answer = DialogResult.OK;
                Assert.Equal("Successfully set factory defaults", App.Messages.Last());
                // The form's own groom copy is cleared as well, so slot 9 reads empty.
                Assert.True(App.Get<GroomClass>(form, "MainGroomclass").timeslotempty[9]);
                App.Stop(form);
            });
            var config = new E1UC_API.DEV_CONFIGURATION();
            board.Api.getE1UCDeviceConfiguration(board.Control[0], ref config);
            // Factory input impedance is 120 and not high.
            Assert.True(config.InputImpedance120 && !config.InputImpedanceHigh);
            // Factory routing sends each output 0 to 3 from the input with the same number.
            Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 4).Select(d => board.Source((byte)d)));
            for (byte s = 0; s < 4; s++)
            {
                var status = new E1UC_API.STREAM_STATUS();
                board.Api.getE1UCStreamStatus(board.Control, s, ref status);
                Assert.Equal((true, (byte)1), (status.isStreamActive, status.FramingSelected));
            }
            for (byte t = 0; t < 32; t++)
            {
                var slot = new E1UC_API.GROOM_BUF { TimeslotDestination = t };
                board.Api.getE1UCGroomStatus(board.Control, ref slot);
                // Timeslot 0 is in use; every other slot is empty, with empty byte 0x55 and source
                // 0.
                Assert.Equal((t != 0, (byte)0x55, (byte)0), (slot.TimeslotEmpty, slot.EmptyDefaultbyte, slot.TimeslotSource));
            }
        }

        [Fact]
        public void AboutItems_AndSoftwareInformation_ShowTheirText()
        {
            App.Run(() =>
            {
                var form = App.Start();
                foreach (var (item, subject) in new[] { ("aboutSwitchingToolStripMenuItem_Click", "Matrix"), ("aboutGroomingToolStripMenuItem1_Click", "Grooming"),
                    ("aboutCaptureToolStripMenuItem_Click", "Capture"), ("aboutReplayToolStripMenuItem_Click", "Replay") })
                {
                    // Each About item must open an About window whose one rich text box starts
                    // with its own subject.
                    App.Call(form, item, null, EventArgs.Empty);
                    var about = App.Open<About>();
                    Assert.Equal("About", about.Text);
                    Assert.StartsWith("Enables the " + subject + " functions", about.Controls.OfType<RichTextBox>().Single().Text);
                    about.Close();
                }
                App.Call(form, "softwareInformationToolStripMenuItem_Click", null, EventArgs.Empty);
                var software = App.Open<SoftwareInfo>();
                string shown = string.Join("\n", software.Controls.OfType<Label>().Select(l => l.Text));
                Assert.Equal("E1UCApp\nVersion 3105.2.1.6\nExample Instruments Ltd\nCopyright © Example Instruments Ltd 2015", shown);
                software.Close();
                App.Stop(form);
            });
        }
    }
}
