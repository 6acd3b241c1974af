/*
 * Drives the E1UC main window through the App helpers: it starts the window, reads its controls
 * and fields by name, invokes its event handlers, and stops it, then checks what it shows, logs
 * and saves. Start is run twice so the saved settings are written once and then read back.
 * Choosing a device and applying a route is checked through Board. Preferences saved from a dialog
 * must survive a restart. FileLog is exercised on its own in a temporary folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using E1UC_DLL;
using E1UCApp;
using Xunit;

namespace E1UC.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_DefaultsToStandard_FindsTheUnit_AndKeepsItsLogAndSettings()
        {
            string log = Path.Combine(App.Dir, "Log", "eventLog.txt");
            // Deleting the settings file makes the first run create it and the second run read
            // what the first one wrote.
            File.Delete(Path.Combine(App.Dir, "Log", "applicationsettings.xml"));
            App.Run(() =>
            {
                for (int run = 0; run < 2; run++)
                {
                    App.Messages.Clear();
                    var form = App.Start();
                    // Exactly one message is expected on each run, so any extra message fails the
                    // test.
                    Assert.Equal(new[] { "No E1UC Dongle found - default to standard" }, App.Messages);
                    Assert.False(App.Get<PictureBox>(form, "pbCapture").Enabled);
                    Assert.False(App.Get<PictureBox>(form, "pbReplay").Enabled);
                    Assert.NotNull(App.Get<IntPtr[]>(form, "HandleControl"));
                    Assert.NotEqual(IntPtr.Zero, App.Get<IntPtr>(form, "HandleData"));
                    // The first unit's serial, converted to hex, must appear both as the combo box
                    // text and in the saved settings file.
                    string serial = new ConvertToHex().Convert(form.myAPI.E1UC[0].SerialNumber);
                    Assert.Equal(serial, App.Get<ComboBox>(form, "comboxDeviceList").Text);
                    Assert.Contains(serial, File.ReadAllText(Path.Combine(App.Dir, "Log", "applicationsettings.xml")));
                    Assert.Equal(new Size(663, 285), form.Size);
                    App.Stop(form);
                }
            });
            Assert.Contains("Application Launched", File.ReadAllText(log));
            Assert.Contains("openE1UCDevice (HandleData) success", File.ReadAllText(log));
        }

        [Fact]
        public void DeviceList_NamesEachSystem_AndChoosingOneOpensItsControlPorts()
        {
            App.Run(() =>
            {
                var form = App.Start();
                var list = App.Get<ComboBox>(form, "comboxDeviceList");
                var hex = new ConvertToHex();
                Assert.Equal(form.myAPI.E1UC.Select(s => hex.Convert(s.SerialNumber)), list.Items.Cast<string>());
                // The list must hold two distinct serials, so this test needs two units attached.
                Assert.Equal(2, list.Items.Cast<string>().Distinct().Count());

                // Index 1 selects the second unit. The drag from pbPort4in onto pbPort1out and the
                // apply click are then expected to leave source 3 on output 0 of Board(1).
                list.SelectedIndex = 1;
                App.Call(form, "PickUp_MouseDown", App.Get<PictureBox>(form, "pbPort4in"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                App.Call(form, "General_MouseUp", App.Get<PictureBox>(form, "pbPort1out"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                App.Call(form, "btnSwitchingApply_Click", null, EventArgs.Empty);
                App.Stop(form);
            });
            Assert.Equal(3, new Board(1).Source(0));
            // Board(0) must keep source 0, which shows the apply reached only the selected unit.
            Assert.Equal(0, new Board(0).Source(0));
            new Board(1).Route(0, 0);
        }

        [Fact]
        public void Preferences_SavedAndShownByTheMainWindow_AfterARestart()
        {
            App.Run(() =>
            {
                var form = App.Start();
                // OnDialog is set before the menu click so that the handler fills in and saves the
                // dialog that the click opens.
                App.OnDialog = dialog =>
                {
                    App.Get<TextBox>(dialog, "tbPort2Name").Text = "Trunk B";
                    App.Get<System.Collections.Generic.List<ColorComboBox>>(dialog, "cbColor")[1].Color = Color.Coral;
                    App.Get<TextBox>(dialog, "tbThreshold").Text = "35";
                    App.Call(dialog, "btnSave_Click", null, EventArgs.Empty);
                };
                App.Call(form, "preferencesToolStripMenuItem_Click", null, EventArgs.Empty);
                // Clearing the handler keeps later dialogs from being filled in with these values.
                App.OnDialog = null;
                App.Stop(form);

                form = App.Start();
                Assert.Equal("Trunk B", App.Get<Label>(form, "lblPort2col").Text);
                // The colours are compared with ToArgb because Color equality also compares names,
                // and a colour read back from settings may differ in name only.
                Assert.Equal(Color.Coral.ToArgb(), App.Get<PictureBox>(form, "pbPort2col").BackColor.ToArgb());
                Assert.Equal(35, App.Get<int>(form, "threshold"));
                App.Stop(form);
            });
        }

        [Fact]
        public void FileLog_AppendsATimestampedLine()
        {
            // A fresh folder named by a GUID keeps this log separate from files left by earlier
            // runs.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            var log = new FileLog { FileLocation = dir, FileName = "events.txt" };
            log.RecordMessage("first", Log.MessageType.Informational);
            log.RecordMessage(new Exception("second"), Log.MessageType.Warning);
            string[] lines = File.ReadAllLines(Path.Combine(dir, "events.txt"));
            Assert.Equal(2, lines.Length);
            // EndsWith skips the timestamp that begins each line. The second line shows that an
            // Exception is logged by its message.
            Assert.EndsWith(",first, Severity: Informational", lines[0]);
            Assert.EndsWith(",second, Severity: Warning", lines[1]);

            // A log file that another holds locked is passed over; the caller goes on.
            using (new FileStream(Path.Combine(dir, "events.txt"), FileMode.Open, FileAccess.Read, FileShare.None))
                log.RecordMessage("third", Log.MessageType.Informational);
        }
    }
}
