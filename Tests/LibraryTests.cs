/*
 * Calls the library directly, without the form, against the two boards that the module initializer
 * sets up. The tests cover enumeration and channel pairing, register round trips and the errors
 * returned for out-of-range streams, a replay read back by capture, and the file-based send and
 * per-stream read calls. The matrix route changed here is put back, so later tests see the
 * default.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using E1UC_DLL;
using Xunit;

namespace E1UC.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void Enumeration_PairsEachBoardsControlAndDataChannels()
        {
            var api = new E1UC_API();
            Assert.Equal(0u, api.createListE1UCDevice());
            // Two systems are listed, one per board set by the E1UC_BOARDS variable.
            Assert.Equal(2, api.E1UC.Count);
            foreach (var system in api.E1UC)
            {
                // Each system has exactly one card. Its control and data channels share a serial
                // number, and only the data channel transfers data.
                var card = Assert.Single(system.CARD);
                Assert.Contains("B", card.Control.Channel);
                Assert.Contains("A", card.Data.Channel);
                Assert.False(card.Control.TransferData);
                Assert.True(card.Data.TransferData);
                Assert.Equal(card.Control.SerialNumber, card.Data.SerialNumber);
                // A serial rendered by ConvertToHex is 15 characters long.
                Assert.Equal(15, new ConvertToHex().Convert(system.SerialNumber).Length);
            }
            Assert.NotEqual(api.E1UC[0].SerialNumber, api.E1UC[1].SerialNumber);
        }

        [Fact]
        public void Registers_RoundTrip_SystemNameAndMatrix()
        {
            var board = new Board();
            string name = null;
            Assert.Equal(0u, board.Api.setE1UCSystemName(board.Control[0], "LAB RACK 2"));
            Assert.Equal(0u, board.Api.getE1UCSystemName(board.Control[0], ref name));
            // The name comes back padded to 16 characters with leading nulls, hence the TrimStart.
            Assert.Equal(16, name.Length);
            Assert.Equal("LAB RACK 2", name.TrimStart('\0'));

            var route = new E1UC_API.MATRIX_BUF { StreamDestinationE1 = 1, StreamSourceE1 = 3 };
            Assert.Equal(0u, board.Api.setE1UCMatrixControl(board.Control, route));
            var read = new E1UC_API.MATRIX_BUF { StreamDestinationE1 = 1 };
            Assert.Equal(0u, board.Api.getE1UCMatrixStatus(board.Control, ref read));
            Assert.Equal(3, read.StreamSourceE1);
            Assert.Equal(1, read.StreamDestinationE1);
            Assert.False(read.OutputDestinationEmpty);
            // Puts output 1 back on source 1, so later tests see the default route.
            board.Api.setE1UCMatrixControl(board.Control, new E1UC_API.MATRIX_BUF { StreamDestinationE1 = 1, StreamSourceE1 = 1 });

            // Streams outside the 16 a system can have, or beyond its boards, are refused.
            var beyond = new E1UC_API.MATRIX_BUF { StreamDestinationE1 = 5 };
            // Destination 5 lies past this system's single board of four streams; 16 is past the 0
            // to 15 range a system allows.
            Assert.Equal(E1UC_API.ERRORS.NOT_ENOUGH_BOARD, board.Api.getE1UCMatrixStatus(board.Control, ref beyond));
            var status = new E1UC_API.STREAM_STATUS();
            Assert.Equal(E1UC_API.ERRORS.INDEX_STREAM_OUT_OF_RANGE, board.Api.getE1UCStreamStatus(board.Control, 16, ref status));

            // With the FIFO underrun and overrun flags cleared, the signal status shows no FIFO error.
            var fifo = new E1UC_API.USB_XFIFO();
            board.Api.getE1UCXFifo(board.Control[0], ref fifo);
            // Only the two error flags are cleared; the other FIFO fields are written back as
            // read.
            fifo.S2CFifoUnderRun = fifo.C2SFifoOverRun = false;
            board.Api.setE1UCXFifo(board.Control[0], fifo);
            var signal = new E1UC_API.SIG_STATUS();
            Assert.Equal(0u, board.Api.getE1UCSignalStatus(board.Control, 0, ref signal));
            Assert.False(signal.isFIFO_ERROR);
        }

        [Fact]
        public void ReplayedStream_ComesBackInItsCapture()
        {
            var board = new Board();
            byte[] payload = Board.Payload(0x31);
            board.Replay(0x02, Enumerable.Range(0, 1632).SelectMany(i => Board.Record(1, payload)).ToArray());

            var records = board.Capture(0x02);
            Assert.Equal(1632, records.Count);
            Assert.All(records, r => Assert.Equal(Board.Record(1, payload), r));
        }

        [Fact]
        public void LibraryCalls_ForOtherCallers()
        {
            var board = new Board();
            uint streams = 0, latency = 0;
            Assert.Equal(0u, board.Api.getE1UCNumberStreamAvailable(board.Control[0], ref streams));
            // One board offers four streams.
            Assert.Equal(4u, streams);
            Assert.Equal(0u, board.Api.setLatency(board.Data, 7));
            Assert.Equal(0u, board.Api.getLatency(board.Data, ref latency));
            Assert.Equal(7u, latency);

            // sendFileToCard skips a 200-byte header and plays the rest until rReplayStop.
            string file = Path.GetTempFileName();
            byte[] payload = Board.Payload(0x70);
            // The file holds 200 zero bytes of header, then 3264 records on stream 2.
            File.WriteAllBytes(file, new byte[200].Concat(Enumerable.Range(0, 3264).SelectMany(i => Board.Record(2, payload))).ToArray());
            Assert.Equal(E1UC_API.ERRORS.FILE_NOT_FOUND, board.Api.sendFileToCard(board.Control[0], board.Data, file + ".missing"));
            Assert.Equal(0u, board.Api.sendFileToCard(board.Control[0], board.Data, file));
            Thread.Sleep(500);
            board.Api.rReplayStop();
            // Polls Idle until EndDataTransfer has released the FIFOs, which must happen before
            // the capture can start.
            Assert.True(SpinWait.SpinUntil(board.Idle, 5000));
            // Mask 0x04 captures stream 2, which carries only the file's payload.
            Assert.All(board.Capture(0x04), r => Assert.Equal(payload, r.Skip(8).ToArray()));

            // readStreamBuffer into files: each record goes to the file of its stream.
            var files = Enumerable.Range(0, 4).Select(i => new FileStream(Path.GetTempFileName(), FileMode.Create)).ToArray();
            // Mask 0x05 selects streams 0 and 2.
            board.Api.InitDataTransfer(board.Control[0], board.Data, false, 0x05);
            Assert.Equal(0u, board.Api.readStreamBuffer(board.Data, files));
            board.Api.EndDataTransfer(board.Control[0], board.Data);
            // One 1632-record block split evenly: 816 records of 40 bytes each go to files 0 and
            // 2, and none to files 1 and 3.
            Assert.Equal(new long[] { 816 * 40, 0, 816 * 40, 0 }, files.Select(f => f.Length));
            files[2].Position = 7;
            // Byte 7 of the first record is its stream number, 2.
            Assert.Equal(2, files[2].ReadByte());
            foreach (var f in files) f.Dispose();
        }
    }
}
