/*
 * Runs capture and replay end to end. Data is captured through the library or the main form's
 * handlers into temporary .1UC files, or blocks and files are replayed to a board, and the bytes
 * that come back are checked. Two signals show when work is done: a TextWriter set as Console
 * output counts the library's "End Capture" lines, and the event log beside the program is scanned
 * for the lines that mark the end of a replay. A capture file is read as a 200-byte header
 * followed by 40-byte records. Form steps run inside App.Run, so message boxes and file dialogs
 * are answered there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using E1UC_DLL;
using Xunit;

namespace E1UC.Tests
{
    /// <summary>
    /// Capture and replay stay locked by the licence check; their handlers are driven directly,
    /// behind it, as the buttons would call them.
    /// </summary>
    public class CaptureReplayTests
    {
        /// <summary>
        /// The whole log is read on every call. Callers compare counts taken before and after an
        /// action, so older entries do not matter.
        /// </summary>
        static string LogText => File.ReadAllText(Path.Combine(App.Dir, "Log", "eventLog.txt"));

        /// <summary>
        /// A line counts only when the phrase is a whole comma-separated field, so longer entries
        /// that merely contain the words are not counted.
        /// </summary>
        static int Logged(string line) => LogText.Split('\n').Count(l => l.Contains("," + line + ","));

        /// <summary>
        /// Counts the captures that have ended, without opening a file a capture still writes: the
        /// library prints "End Capture" once the file is closed and its header written.
        /// </summary>
        class Output : TextWriter
        {
            /// <summary>
            /// The count is static and raised with Interlocked because captures run on threads
            /// other than the one that polls it.
            /// </summary>
            public static int Ended;
            public override Encoding Encoding => Encoding.UTF8;
            /// <summary>
            /// Only WriteLine(string) is overridden; any other output goes to TextWriter's base
            /// writes, which do nothing.
            /// </summary>
            public override void WriteLine(string line) { if (line == "End Capture") Interlocked.Increment(ref Ended); }
        }

        /// <summary>
        /// The static constructor swaps Console output before any test in this class runs, so the
        /// captures these tests start are counted.
        /// </summary>
        static CaptureReplayTests() => Console.SetOut(new Output());

        /// <summary>
        /// Splits the data after the first `from` bytes into 40-byte records, each an 8-byte prefix
        /// and a 32-byte payload as Board.Record builds them. A trailing partial record is dropped
        /// by the integer division; for example, 200 + 65280 bytes read from 200 gives 1632
        /// records.
        /// </summary>
        static List<byte[]> Records(byte[] data, int from) =>
            Enumerable.Range(0, (data.Length - from) / 40).Select(i => data.Skip(from + i * 40).Take(40).ToArray()).ToList();

        /// <summary>Captures the masked streams (1 and 2 unless told) through the library for about a second.</summary>
        static string CaptureFile(Board board, byte mask = 0x03)
        {
            string file = App.TempFile(".1UC");
            bool ready = false;
            // writeFile runs until the capture is stopped, so it gets its own thread while this
            // one sleeps.
            var capture = new Thread(() => board.Api.writeFile(board.Control[0], board.Data, file, mask, ref ready, new E1UC_API.PORT_STATUS()));
            capture.Start();
            // About 1.2 s of data is taken. The header test expects a total time between 1 and 2
            // s.
            Thread.Sleep(1200);
            // rCaptureStop ends the capture, and Join waits for writeFile to return, so the file
            // is finished before anyone reads it.
            board.Api.rCaptureStop();
            capture.Join();
            return file;
        }

        /// <summary>
        /// Builds one 65280-byte block of 1632 records, where record i carries payload i mod count
        /// on stream i mod count. With two payloads, streams 0 and 1 alternate, 816 records each.
        /// </summary>
        static byte[] Block(params byte[][] payloads) =>
            Enumerable.Range(0, 1632).SelectMany(i => Board.Record(i % payloads.Length, payloads[i % payloads.Length])).ToArray();

        [Fact]
        public void Capture_ToLengthEndsByItself_AndContinuousEndsAtStop()
        {
            // The timed file should end by itself after its set length; the continuous one should
            // end only when Stop is pressed.
            string timed = App.TempFile(".1UC"), continuous = App.TempFile(".1UC");
            App.Run(() =>
            {
                var form = App.Start();
                App.Get<CheckBox>(form, "cbCapturePort1").Checked = true;
                App.Get<CheckBox>(form, "cbCapturePort2").Checked = true;
                App.Get<CheckBox>(form, "cbCapturePort3").Checked = true;
                // The form is expected to refuse a third ticked port, leaving only ports 1 and 2.
                Assert.False(App.Get<CheckBox>(form, "cbCapturePort3").Checked);
                App.Get<MaskedTextBox>(form, "masktbCapture").Text = "00:00:00:03";
                // Cancelling the file dialog keeps the path; with no path, Begin only warns.
                App.Get<TextBox>(form, "tbCaptureFile").Text = timed;
                // A null NextFile makes the timer press Cancel in the file dialog.
                App.NextFile = null;
                App.Call(form, "btnCaptureBrowseFile_Click", null, EventArgs.Empty);
                Assert.Equal(timed, App.Get<TextBox>(form, "tbCaptureFile").Text);
                App.Get<TextBox>(form, "tbCaptureFile").Text = "";
                App.Messages.Clear();
                // Begin with an empty path must raise exactly one message box, whose text the
                // timer records.
                App.Call(form, "btnBeginCapture_Click", null, EventArgs.Empty);
                App.Pump(300);
                Assert.Equal("Please choose a file to capture to", Assert.Single(App.Messages));
                App.Get<TextBox>(form, "tbCaptureFile").Text = timed;
                // The count is taken before Begin, so only the end of this capture can satisfy the
                // wait.
                int ended = Output.Ended;
                App.Call(form, "btnBeginCapture_Click", null, EventArgs.Empty);
                Assert.True(App.WaitFor(() => Output.Ended > ended, 10000));
                // At the end of a timed capture the remaining time reads zero and the elapsed time
                // equals the requested 3 s.
                Assert.Equal("00:00:00", App.Get<TextBox>(form, "tbdisplaydifference").Text);
                Assert.Equal("00:00:03", App.Get<TextBox>(form, "tbCaptureTimeElapsed").Text);

                App.Get<RadioButton>(form, "rbRecCont").Checked = true;
                App.Get<TextBox>(form, "tbCaptureFile").Text = continuous;
                ended = Output.Ended;
                App.Call(form, "btnBeginCapture_Click", null, EventArgs.Empty);
                App.Pump(1000);
                // In continuous mode, no End Capture line may arrive during the second before
                // Stop.
                Assert.Equal(ended, Output.Ended);
                App.Call(form, "btnStopCapture_Click", null, EventArgs.Empty);
                Assert.True(App.WaitFor(() => Output.Ended > ended, 5000));
                App.Stop(form);
            });
            byte[] data = File.ReadAllBytes(timed);
            // After the 200-byte header, the file must hold whole 65280-byte blocks only.
            Assert.Equal(0, (data.Length - 200) % 65280);
            var records = Records(data, 200);
            // Dividing the records by two streams and by 8000 records per stream per second must
            // land near the 3 s asked for; the range allows for whole-block rounding.
            Assert.InRange(records.Count / 2 / 8000.0, 2.5, 4.5);
            // Record i must be exactly the prefix Board.Record builds for stream i mod 2, followed
            // by its own payload, so streams alternate with nothing lost or shifted.
            Assert.All(records.Select((r, i) => (r, i)), x => Assert.Equal(Board.Record(x.i % 2, x.r.Skip(8).ToArray()), x.r));
            // A continuous file longer than its header shows that data was written before Stop.
            Assert.True(new FileInfo(continuous).Length > 200);
            // writeHdrStop clears bit 4 of each stream's status byte once the capture has ended.
            Assert.All(new[] { timed, continuous }, f => Assert.Equal(0, File.ReadAllBytes(f)[42] & 0x10));
        }

        [Fact]
        public void Capture_ReadTimeout_WritesNothingUnread()
        {
            // With no stream sent to USB, each read times out (after 5 s) with nothing read.
            var board = new Board();
            string raw = Path.GetTempFileName();
            using (var file = new FileStream(raw, FileMode.Create))
            {
                // Mask 0x00 selects no stream, so the read can only time out.
                board.Api.InitDataTransfer(board.Control[0], board.Data, false, 0x00);
                // This readStreamBuffer overload writes into the given stream. A result of 0 with
                // an empty file shows that a read which timed out writes nothing.
                Assert.Equal(0u, board.Api.readStreamBuffer(board.Data, file));
                board.Api.EndDataTransfer(board.Control[0], board.Data);
                Assert.Equal(0, file.Length);
            }
            // A capture of no stream writes the header alone, and ends slot 1 that it started.
            byte[] data = File.ReadAllBytes(CaptureFile(board, 0x00));
            // Only the 200-byte header is present, with no records.
            Assert.Equal(200, data.Length);
            // The same status bit checked in the capture test must be clear, showing the capture
            // was ended.
            Assert.Equal(0, data[42] & 0x10);
        }

        [Fact]
        public void CaptureHeader_IsReadBackByFileDetails()
        {
            // CaptureFile's default mask 0x03 captures streams 1 and 2.
            string file = CaptureFile(new Board());
            FileDetails details = null;
            // FileDetails is built on the UI thread so that any message box it raises is recorded;
            // none is expected.
            App.Run(() => { App.Messages.Clear(); details = new FileDetails(file); });
            Assert.Empty(App.Messages);
            // The header fields are read back: type, a stream list with each number followed by a
            // space, a count of 2, and the mask used.
            Assert.Equal(("1UC", "1 2 ", 2, (byte)0x03), (details.fileType, details.streamNumbers, details.totalStreams, details.mask_Stream));
            Assert.Equal(new FileInfo(file).Length - 200, details.totalBytes);
            Assert.InRange(details.totalTime.TotalSeconds, 1, 2);
            Assert.Equal(details.totalTime, details.endTime);
            // Untrimmed, the beginning byte is the header's 200 and the end byte is totalBytes.
            Assert.Equal(200, details.ReturnBeginningByte());
            Assert.Equal(details.totalBytes, details.ReturnEndByte());
            // A trim point falls on the nearest whole block: 1 s of two streams is 9.8 blocks, 6 s 58.8.
            details.ChangeBeginningTime(1);
            details.ChangeEndTime(6);
            // The trimmed beginning is a bare block offset with no 200-byte header added, unlike
            // the untrimmed 200.
            Assert.Equal((10 * 65280L, 59 * 65280L), (details.ReturnBeginningByte(), details.ReturnEndByte()));
        }

        [Fact]
        public void Replay_OpenPlayPauseStopRewindLoopAndTrim()
        {
            var board = new Board();
            byte[] a = Board.Payload(0x10), b = Board.Payload(0x90);
            // Payload a goes to stream 0 and b to stream 1; the capture that follows records them
            // into the file.
            board.Replay(0x03, Block(a, b));
            string file = CaptureFile(board);
            // Different payloads are sent afterwards, so a and b seen later can only have come
            // from replaying the file.
            board.Replay(0x03, Block(Board.Payload(0x50), Board.Payload(0x60)));
            App.Run(() =>
            {
                var form = App.Start();
                string Text(string box) => App.Get<TextBox>(form, box).Text;
                PictureBox Box(string name) => App.Get<PictureBox>(form, name);
                App.NextFile = file;
                App.Call(form, "btnReplayOpenFile_Click", null, EventArgs.Empty);
                App.NextFile = null;
                // Opening the file fills the path, the stream count, the stream list and the data
                // bytes, which are the file length less the header.
                Assert.Equal((file, "2", "1 2 ", (new FileInfo(file).Length - 200).ToString()),
                    (Text("tbReplayFilePath"), Text("tbReplayNumberStreams"), Text("tbReplayStreamNumbers"), Text("tbReplayTotalBytes")));
                // Untrimmed, the end time shown equals the file length.
                Assert.Equal(Text("tbReplayFileLength"), Text("tbReplayEndTime"));

                int ended = Logged("Read E1 File end");
                App.Call(form, "pbReplayPlay_Click", null, EventArgs.Empty);
                // Play counts as running once the position marker has moved right of 0.
                Assert.True(App.WaitFor(() => Box("pbReplayCurrentPos").Left > 0, 3000));
                App.Call(form, "pbReplayPause_Click", null, EventArgs.Empty);
                // While paused, Play is enabled again and Stop is disabled.
                Assert.True(Box("pbReplayPlay").Enabled && !Box("pbReplayStop").Enabled);
                App.Pump(600);
                // No end line during the pause shows the replay did not carry on to its end.
                Assert.Equal(ended, Logged("Read E1 File end"));
                App.Call(form, "pbReplayPlay_Click", null, EventArgs.Empty);
                // Waits both for the end line and for EndDataTransfer to free the FIFOs; capturing
                // earlier would contend with the replay.
                Assert.True(App.WaitFor(() => Logged("Read E1 File end") > ended && board.Idle(), 10000));
                var replayed = board.Capture(0x03);
                // Byte 7 of each record holds its stream, which tells a's records from b's.
                Assert.All(replayed.Where(r => r[7] == 0), r => Assert.Equal(a, r.Skip(8).ToArray()));
                Assert.All(replayed.Where(r => r[7] == 1), r => Assert.Equal(b, r.Skip(8).ToArray()));

                App.Call(form, "pbReplayStop_Click", null, EventArgs.Empty);
                App.Call(form, "pbReplayRewind_Click", Box("pbReplayRewind"), EventArgs.Empty);
                // Rewind moves the marker to Left -10 and resets the time to zero.
                Assert.Equal((-10, "00:00:00"), (Box("pbReplayCurrentPos").Left, Text("tbReplayCurrentPos")));
                Assert.True(Box("pbReplayPlay").Enabled && Box("pbReplayEnd").Enabled);

                // With Loop ticked the file plays again and again until Stop.
                App.Get<CheckBox>(form, "cbReplayLoop").Checked = true;
                ended = Logged("Read E1 File end");
                App.Call(form, "pbReplayPlay_Click", null, EventArgs.Empty);
                App.Pump(4000);
                // With Loop ticked, four seconds, well past the file's length of about 1.2 s,
                // still log no end, since each pass starts again.
                Assert.Equal(ended, Logged("Read E1 File end"));
                App.Call(form, "pbReplayStop_Click", null, EventArgs.Empty);
                Assert.True(App.WaitFor(() => Logged("Read E1 File end") > ended && board.Idle(), 10000));
                App.Get<CheckBox>(form, "cbReplayLoop").Checked = false;

                // The end marker dragged to the middle of the bar trims the replay to half.
                var end = Box("pbReplayEnd");
                // Centres the end marker on the bar: half the bar width less half the marker
                // width.
                end.Left = App.Get<Panel>(form, "pnlReplayBar").Width / 2 - end.Width / 2;
                // MouseUp on the marker commits the drag to the file's end time.
                App.Call(form, "Replay_MouseUp", end, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                var one = App.Get<FileDetails>(form, "FileOne");
                // The end time in whole seconds must match half the total time, rounded; for
                // example, a 1.2 s total gives Math.Round(0.6) = 1.
                Assert.Equal(Math.Round(one.totalTime.TotalSeconds / 2), one.endTime.TotalSeconds, 0);
                Assert.Equal(one.endTime.ToString(), Text("tbReplayEndTime"));
                Assert.True(one.ReturnEndByte() < one.totalBytes);
                App.Stop(form);
            });
        }

        [Fact]
        public void RawReplay_OneFileThenTwo_GoToTheChosenStreams()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // Frames alternate a first byte of 0x9B and 0x40, followed by 31 bytes of fill.
            byte[] Frame(int i, byte fill) => new[] { (byte)(i % 2 == 0 ? 0x9B : 0x40) }.Concat(Enumerable.Repeat(fill, 31)).ToArray();
            // Each file ends in 243 frames of their own; after its first page 1875 frames (60000
            // bytes) are left: more than the 52224 raw bytes of one page.
            byte[] Raw(byte fill, byte tail) => Enumerable.Range(0, 3507).SelectMany(i => Frame(i, i < 3264 ? fill : tail)).ToArray();
            // Each file is 3507 frames of 32 bytes: 3264 of the main fill, then the tail fill.
            File.WriteAllBytes(Path.Combine(dir, "reca.R2D"), Raw(0xA1, 0xA3));
            File.WriteAllBytes(Path.Combine(dir, "recb.R2D"), Raw(0xB2, 0xB4));
            var board = new Board();
            App.Run(() =>
            {
                var form = App.Start();
                App.NextFile = Path.Combine(dir, "reca.R2D");
                App.Call(form, "btnReplayOpenFile_Click", null, EventArgs.Empty);
                App.NextFile = null;
                // Opening an .R2D file is expected to tick the raw-file box.
                Assert.True(App.Get<CheckBox>(form, "cbReplayRawFile").Checked);
                // File 1 goes to stream 2, which the later mask 0x04 (bit 2) captures.
                App.Get<NumericUpDown>(form, "numReplayFile1").Value = 2;
                int ended = Logged("Read Raw File end");
                App.Call(form, "pbReplayPlay_Click", null, EventArgs.Empty);
                Assert.True(App.WaitFor(() => Logged("Read Raw File end") > ended && board.Idle(), 10000));
                // Three captures are pooled so that frames from both the main part and the tail of
                // the file are seen.
                var played = Enumerable.Range(0, 3).SelectMany(i => board.Capture(0x04)).ToList();
                // Each payload must be a whole frame: its first byte picks which frame shape to
                // rebuild and its second gives the fill.
                Assert.All(played, r => Assert.Equal(Frame(r[8] == 0x9B ? 0 : 1, r[9]), r.Skip(8).ToArray()));
                Assert.Equal(new byte[] { 0xA1, 0xA3 }, played.Select(r => r[9]).Distinct().OrderBy(b => b));

                App.Call(form, "pbReplayStop_Click", null, EventArgs.Empty);
                App.Call(form, "pbReplayRewind_Click", App.Get<PictureBox>(form, "pbReplayRewind"), EventArgs.Empty);
                App.Get<CheckBox>(form, "cbReplayEnableFile2").Checked = true;
                // Enabling file 2 is expected to fill its path with the other .R2D file in the
                // folder.
                Assert.Equal(Path.Combine(dir, "recb.R2D"), App.Get<TextBox>(form, "tbReplayFilePath2").Text);
                App.Get<NumericUpDown>(form, "numReplayFile2").Value = 3;
                ended = Logged("Read Raw Files End");
                App.Call(form, "pbReplayPlay_Click", null, EventArgs.Empty);
                Assert.True(App.WaitFor(() => Logged("Read Raw Files End") > ended && board.Idle(), 10000));
                // Mask 0x0C captures streams 2 and 3, the two chosen targets.
                var records = board.Capture(0x0C);
                Assert.All(records, r => Assert.Equal(Frame(r[8] == 0x9B ? 0 : 1, r[9]), r.Skip(8).ToArray()));
                // Fills 0xA1 and 0xA3 come from reca and 0xB2 and 0xB4 from recb, so the high
                // nibble shows which file reached which stream.
                Assert.All(records, r => Assert.Equal(r[7] == 2 ? 0xA0 : 0xB0, r[9] & 0xF0));
                Assert.Equal(new[] { 2, 3 }, records.Select(r => (int)r[7]).Distinct().OrderBy(s => s));
                App.Call(form, "pbReplayStop_Click", null, EventArgs.Empty);
                App.Stop(form);
            });
        }
    }
}
