using System;
using System.Collections.Generic;
using System.Linq;
using E1UC_DLL;

namespace E1UC.Tests
{
    /// <summary>One board of the stand-in, opened through the library as the program opens it.</summary>
    class Board
    {
        public readonly E1UC_API Api = new E1UC_API();
        public readonly IntPtr[] Control;
        public readonly IntPtr Data;

        public Board(int system = 0)
        {
            uint error = 0;
            Api.createListE1UCDevice();
            Control = Api.openE1UCSystem_ControlPorts((uint)system, ref error);
            Data = Api.openE1UCDevice(Api.E1UC[system].CARD[0].Data, ref error);
        }

        public static byte[] Record(int stream, byte[] payload) =>
            new byte[] { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0xC0, (byte)stream }.Concat(payload).ToArray();

        public static byte[] Payload(byte seed) => Enumerable.Range(0, 32).Select(i => (byte)(seed + i)).ToArray();

        /// <summary>Sends one block of records host to board, then ends the transfer.</summary>
        public void Replay(byte mask, byte[] block)
        {
            Api.InitDataTransfer(Control[0], Data, true, mask);
            Assert(Api.WriteStreamBuffer(Data, block, (uint)block.Length) == 0, "WriteStreamBuffer");
            Api.EndDataTransfer(Control[0], Data);
        }

        /// <summary>Captures one 65280-byte block board to host: 1632 records of the masked streams.</summary>
        public List<byte[]> Capture(byte mask)
        {
            byte[] block = null;
            Api.InitDataTransfer(Control[0], Data, false, mask);
            Assert(Api.readStreamBuffer(Data, ref block) == 0, "readStreamBuffer");
            Api.EndDataTransfer(Control[0], Data);
            return Enumerable.Range(0, block.Length / 40).Select(i => block.Skip(i * 40).Take(40).ToArray()).ToList();
        }

        /// <summary>True once no transfer holds the FIFOs (EndDataTransfer has run).</summary>
        public bool Idle()
        {
            var fifo = new E1UC_API.USB_XFIFO();
            Api.getE1UCXFifo(Control[0], ref fifo);
            return fifo.S2CFifoReset && fifo.C2SFifoReset && !fifo.FifoS2CDir;
        }

        /// <summary>The matrix source of one output.</summary>
        public int Source(byte output)
        {
            var route = new E1UC_API.MATRIX_BUF { StreamDestinationE1 = output };
            Api.getE1UCMatrixStatus(Control, ref route);
            return route.OutputDestinationEmpty ? -1 : route.StreamSourceE1;
        }

        public void Route(byte output, byte source) =>
            Api.setE1UCMatrixControl(Control, new E1UC_API.MATRIX_BUF { StreamDestinationE1 = output, StreamSourceE1 = source });

        static void Assert(bool ok, string what)
        {
            if (!ok) throw new Exception(what + " failed");
        }
    }
}
