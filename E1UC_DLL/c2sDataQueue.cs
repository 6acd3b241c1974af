using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace E1UC_DLL
{

    /* Class was created to set up a send buffer of data to write to disk received from the
     * device via the C2S data transfer. To Enqueue data into the buffer.
     * */
    public class c2sDataQueue : IDisposable
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
        private static extern bool PathCompactPathEx([Out] StringBuilder pszOut, string szPath, int cchMax, int dwFlags);

        private EventWaitHandle _wh = new AutoResetEvent(false);
        private Thread _worker;
        private readonly object _locker = new object();
        private Queue<byte[]> _tasks = new Queue<byte[]>();
        private E1UC_API myAPI = new E1UC_API();
        private IntPtr C2SHandleControl;        // handle for the device contorl object
        private IntPtr HandleData;              // handle of the c2s stream object.
        private string filePath;
        private byte recStreams;
        private E1UC_API.USB_XFIFO thisFIFO = new E1UC_API.USB_XFIFO();
        long curpos = 0;

        public c2sDataQueue(IntPtr HandleCntrl, IntPtr HandleDta, string FilePth, byte mask_Streams)
        {
            C2SHandleControl = HandleCntrl;
            HandleData = HandleDta;
            filePath = FilePth;
            recStreams = mask_Streams;
            myAPI.getE1UCXFifo(C2SHandleControl, ref thisFIFO);

            // The overrun flag is cleared on the device before the transfer is started, so a stale
            // overrun from an earlier run is not carried over.
            if (thisFIFO.C2SFifoOverRun)    // Reset FIFO count if last time it was left overflow
            {
                thisFIFO.C2SFifoOverRun = false;
                myAPI.setE1UCXFifo(C2SHandleControl, thisFIFO);
            }
            myAPI.InitDataTransfer(C2SHandleControl, HandleData, false, mask_Streams);
            writeHdrStart(HandleCntrl, FilePth, mask_Streams);
            _worker = new Thread(writeWork);
            _worker.Priority = ThreadPriority.Highest;
            _worker.Start();
        }
        /// <summary>
        /// Puts a Buffer of received data onto the queue.
        /// </summary>
        /// <param name="Buffer"></param>
        public void EnqueueData(byte[] Buffer)
        {            
            lock (_locker)
            {
                _tasks.Enqueue(Buffer);
            }
            _wh.Set();
        }
        /// <summary>
        /// Disposes of worker threads and connections
        /// </summary>
        public void Dispose()
        {
            // Order matters: the sentinel stops the writer, and Join lets its using block release
            // the FileShare.None handle. Only then can writeHdrStop reopen the file.
            EnqueueData(null);        // Signal the consumer to exit.
            _worker.Join();           // Wait for the consumer's thread to finish.
            _wh.Close();    // Release any OS resources.
            myAPI.EndDataTransfer(C2SHandleControl, HandleData);
            writeHdrStop(C2SHandleControl);
        }
        /// <summary>
        /// Thread which takes a buffer off the queue and writes it to the file.
        /// </summary>
        private void writeWork()
        {                        
            // Opened with FileMode.Open and positioned at the end, so writeHdrStart must already
            // have created the 200-byte header. The constructor runs it before starting this
            // thread.
            using (Stream wrStrm = File.Open(filePath, FileMode.Open,FileAccess.Write, FileShare.None))
            {
                wrStrm.Seek(0, SeekOrigin.End);                
                do
                {
                    byte[] myBuffer = null;
                    lock (_locker)
                    {
                        if (_tasks.Count > 0)
                        {
                            myBuffer = _tasks.Dequeue();
                            if (myBuffer == null)
                            {
                                return;
                            }
                        }
                    }
                    if (myBuffer != null)
                    {
                        wrStrm.Write(myBuffer, 0, myBuffer.Length);
                        // After the 200 header bytes, curpos tracks the file's end offset. For
                        // example, two 65280-byte buffers give 200 + 130560 = 130760, which the
                        // stop header records.
                        curpos += myBuffer.Length;
                    }
                    else
                        _wh.WaitOne(); // No more tasks - wait for a signal                    
                } while (true);
            }
        }
        /// <summary>
        /// Writes the app version, the root header details of the stream being recorded.
        /// </summary>
        private void writeHdrStart(IntPtr HandleCntrl, string FilePath, byte StreamByte)
        {
            int i;
            const int MAX_PATH = 24;
            IntPtr[] HandleE1UC = new IntPtr[4];
            E1UC_API.STREAM_STATUS SS = new E1UC_API.STREAM_STATUS();
            E1UC_API.DEV_FW DevFW = new E1UC_API.DEV_FW();
            // A zero mask is treated as stream 1 only, so at least one slot is filled (and ended).
            if (StreamByte == 0)
                StreamByte = recStreams = 1;

            #region Get APP Version

            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            string str_version = ((AssemblyFileVersionAttribute)attributes[0]).Version;
            byte[] APP_ver = System.Text.Encoding.Default.GetBytes(str_version);
            #endregion

            #region For device and storage header
            myAPI.getE1UCDeviceFirmware(HandleCntrl, ref DevFW);
            StringBuilder sb = new StringBuilder(MAX_PATH + 1);
            // Shortens the file name to at most 24 characters plus terminator, so it cannot run
            // into the stream slots.
            PathCompactPathEx(sb, Path.GetFileName(FilePath), MAX_PATH + 1, 0);
            #endregion

            for (i = 0; i < HandleE1UC.Length; i++)
            {
                HandleE1UC[i] = (IntPtr)0;
            }
            // Only the first entry carries the control handle; the stream index selects the
            // stream.
            HandleE1UC[0] = HandleCntrl;
            // Header layout: 200 bytes pre-filled with spaces. Then a one-byte version length, the
            // version bytes, the stream mask, and the compacted file name as a length-prefixed
            // string. From offset 40, one 40-byte slot per stream follows at 40, 80, 120 and 160.
            using (Stream wrStrm = File.Open(FilePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                long curpos = 200;
                int hdrpos = 0;
                byte[] myBuffer = new byte[curpos];
                BinaryWriter binWriter = new BinaryWriter(wrStrm);
                for (int p =0; p < myBuffer.Length; p++)
                {
                    myBuffer[p] = 0x20;
                }
                binWriter.Write(myBuffer);
                binWriter.Flush();

                binWriter.Seek(0, SeekOrigin.Begin);
                // The length is cast to a byte, so the version string must be under 256 bytes. A
                // 7-character version plus 3 prefix/mask bytes plus a name of up to 25 bytes ends
                // by about offset 35, before slot 1 at 40.
                binWriter.Write((byte)APP_ver.Length);
                binWriter.Write(APP_ver);
                binWriter.Write(StreamByte);
                binWriter.Write(sb.ToString());
                if ((StreamByte & E1UC_API.DEFINES.MASK_STREAM_0) != 0)
                {
                    hdrpos = 40; // Stream 1  position within header
                    myAPI.getE1UCStreamStatus(HandleE1UC, 0, ref SS);
                    writeStrStatus(ref binWriter, SS, curpos, hdrpos);
                }
                if ((StreamByte & E1UC_API.DEFINES.MASK_STREAM_1) != 0)
                {
                    hdrpos = 80; // Stream 2 position within header
                    myAPI.getE1UCStreamStatus(HandleE1UC, 1, ref SS);
                    writeStrStatus(ref binWriter, SS, curpos, hdrpos);
                }
                if ((StreamByte & E1UC_API.DEFINES.MASK_STREAM_2) != 0)
                {
                    hdrpos = 120; // Stream 3 position within header
                    myAPI.getE1UCStreamStatus(HandleE1UC, 2, ref SS);
                    writeStrStatus(ref binWriter, SS, curpos, hdrpos);
                }
                if ((StreamByte & E1UC_API.DEFINES.MASK_STREAM_3) != 0)
                {
                    hdrpos = 160; // Stream 4 position within header
                    myAPI.getE1UCStreamStatus(HandleE1UC, 3, ref SS);
                    writeStrStatus(ref binWriter, SS, curpos, hdrpos);
                }                
                
                binWriter.Close();
                // Starts the data offset after the 200-byte header; the worker adds to it from
                // here.
                this.curpos += 200;
            }
        }

        /// <summary>
        /// Writes the root header to the stream file for each stream.
        /// </summary>
        /// <param name="bw">Binary Writer - stream being written to. (file)</param>
        /// <param name="struct_Status">The relevant stream structure</param>
        /// <param name="startbyte">File location where data will start.</param>
        /// <param name="hdrpos">File location of the header information</param>
        private void writeStrStatus(ref BinaryWriter bw, E1UC_API.STREAM_STATUS struct_Status, 
            long startbyte, int hdrpos)
        {
            byte myByte = 0;
            DateTime time = System.DateTime.Now;
            long lfile = time.ToFileTimeUtc();

            // Slot layout from hdrpos, as FileDetails reads it: +0 stream id (2 bytes), +2 status
            // bits, +3 framing, +4 start time (8 bytes), +12 data start offset (8 bytes).
            bw.Seek(hdrpos, SeekOrigin.Begin);
            bw.Write(struct_Status.E1Stream);
            #region Status Byte Strings
            /* Stream Status byte
             * Bit0 = If the stream was turned on 1, off 0
             * Bit1 = External clocking. Internal == 0, ext == 1
             * Bit2 = Bypass 0= Off, 1= On
             * Bit3 = Data to USB -> 0 no data to USB, 1 -> Data to USB.
             * Bit4 = 0 = CrcCheckEnabled 0, disabled 1.
             * */
            #endregion
            if (struct_Status.isStreamActive) Set(ref myByte, 0, true);
            if (struct_Status.isExternalClock) Set(ref myByte, 1, true);
            if (struct_Status.isBypass) Set(ref myByte, 2, true);
            if (struct_Status.DataToUSB) Set(ref myByte, 3, true);
            // Bit 4 is set at start and cleared again by writeStrStopStatus. A file whose bit 4 is
            // still set was not closed through Dispose.
            Set(ref myByte, 4, true);           // No CRC check done.
            Set(ref myByte, 5, false);
            bw.Write(myByte);
            bw.Write(struct_Status.FramingSelected);
            bw.Write(lfile);                // Start time as a Windows file time.
            bw.Write(startbyte);
        }
        /// <summary>
        /// Writes the remain details of the stream and closes file.
        /// </summary>
        /// <param name="HandleCntrl"></param>
        private void writeHdrStop(IntPtr HandleCntrl)
        {
            using (Stream wrStrm = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                int hdrPos = 0;
                BinaryReader binReader = new BinaryReader(wrStrm);
                BinaryWriter binWriter = new BinaryWriter(wrStrm);
                // Uses the mask as writeHdrStart took it, so the slots completed here are the slots
                // it started.
                if ((recStreams & E1UC_API.DEFINES.MASK_STREAM_0) != 0)
                {
                    hdrPos = 40; // Stream 1  position within header
                    writeStrStopStatus(ref binWriter, ref binReader, hdrPos);                    
                }
                if ((recStreams & E1UC_API.DEFINES.MASK_STREAM_1) != 0)
                {
                    hdrPos = 80; // Stream 2  position within header
                    writeStrStopStatus(ref binWriter, ref binReader, hdrPos);
                }
                if ((recStreams & E1UC_API.DEFINES.MASK_STREAM_2) != 0)
                {
                    hdrPos = 120; // Stream 3  position within header
                    writeStrStopStatus(ref binWriter, ref binReader, hdrPos);
                }
                if ((recStreams & E1UC_API.DEFINES.MASK_STREAM_3) != 0)
                {
                    hdrPos = 160; // Stream 4  position within header
                    writeStrStopStatus(ref binWriter, ref binReader, hdrPos);
                }
                binWriter.Flush();
                binWriter.Close();
                binReader.Close();
            }
        }

        private void writeStrStopStatus(ref BinaryWriter bw, ref BinaryReader br, int hdrPos)
        {
            long headerSize = 200;
            byte myByte = 0;
            byte[] myBuffer = new byte[headerSize];

            bw.Seek(hdrPos + 2, SeekOrigin.Begin);
            br.Read(myBuffer, 0, 1);
            myByte = myBuffer[0];
            //Bit 4 == 1 indicates CRCError.
            Set(ref myByte, 4, false);              // no check done.
            bw.Seek(hdrPos + 2, SeekOrigin.Begin);
            bw.Write(myByte);
            // The stop fields go at +20 within the slot: stop time (8 bytes) then final end offset
            // (8 bytes). They end at +36, inside the 40-byte slot.
            hdrPos += 20;
            bw.Seek(hdrPos, SeekOrigin.Begin);
            DateTime time = System.DateTime.Now;
            long lfile = time.ToFileTimeUtc();
            bw.Write(lfile);
            // The instance field curpos: the header and the data bytes written.
            bw.Write(this.curpos);
        }

        /// <summary>
        /// changes a bit in a byte.
        /// </summary>
        /// <param name="aByte">The byte to change the bit within.</param>
        /// <param name="pos">The position of the bit</param>
        /// <param name="Value">The bit Value to set true = 1 false = 0</param>
        private static void Set(ref byte aByte, int pos, bool Value)
        {
            // Example: Set(0x01, 4, true) gives 0x11; Set(0x11, 4, false) gives 0x01 again.
            if (Value)
            {
                aByte = (byte)(aByte | (1 << pos));
            }
            else
            {
                aByte = (byte)(aByte & ~(1 << pos));
            }
        }
    }
}
