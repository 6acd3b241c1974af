/*
 * Replays two, three or four raw capture files to the device at the same time by merging them into
 * one output buffer per page. Each readRawFile overload resets the FIFO flags through myAPI,
 * builds a stream bitmask from the numReplayFile selectors, and opens an S2CDataQueue with that
 * mask. It then reads an equal slice from every file, wraps each 32-byte block in an 8-byte header
 * chosen by that file's selector, and queues the page. After each page it checks for an underrun,
 * moves the position display through moveCounter on the UI thread, and waits while bReplayPause is
 * set. The bReading flag and the cbReplayLoop box decide when replay stops and whether it starts
 * again from the top of the files.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Media;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using E1UC_DLL;

namespace E1UCApp
{
    public partial class E1UC : Form
    {
        /// <summary>
        /// Two-file replay. UI work goes only through Invoke, so the method can run off the UI
        /// thread. It returns when the files run out with looping off, or when bReading clears.
        /// Before returning it also waits until the queue has no pending tasks.
        /// </summary>
        public void readRawFile(IntPtr HandleControl, IntPtr HandleData, String FileOneLocation, String FileTwoLocation)
        {
            // Writes a known starting state once, before any data is queued: both error flags
            // false and both FIFO reset flags true. The same struct is reused after every page to
            // read the FIFO status back.
            E1UC_API.USB_XFIFO sXFIFO = new E1UC_API.USB_XFIFO();
            sXFIFO.S2CFifoUnderRun = false;
            sXFIFO.C2SFifoOverRun = false;
            sXFIFO.C2SFifoReset = true;
            sXFIFO.S2CFifoReset = true;
            myAPI.setE1UCXFifo(HandleControl, sXFIFO);

            // Builds the mask of streams in use. A selector value v from 0 to 3 adds bit 1 << v.
            // Example: file one on 0 and file two on 2 gives 1 + 4 = 5. A selector outside 0 to 3
            // adds nothing to the mask.
            byte stream = 0;
            if (this.numReplayFile1.Value == 0) stream += 1;
            else if (this.numReplayFile1.Value == 1) stream += 2;
            else if (this.numReplayFile1.Value == 2) stream += 4;
            else if (this.numReplayFile1.Value == 3) stream += 8;
            // File two's selector adds its bit to the same mask, using the same mapping as file
            // one.
            if (this.numReplayFile2.Value == 0) stream += 1;
            else if (this.numReplayFile2.Value == 1) stream += 2;
            else if (this.numReplayFile2.Value == 2) stream += 4;
            else if (this.numReplayFile2.Value == 3) stream += 8;
            // The queue takes both handles and the finished mask. It is disposed when this using
            // block ends, which comes after the drain wait at the bottom of the method.
            using (S2CDataQueue myS2CDataQueue = new S2CDataQueue(HandleControl, HandleData, stream))
            {
                // One pass replays both files from just past the header to the end. Another pass
                // starts only while the loop box is ticked and bReading is still set.
                do
                {
                    // Both files are reopened on every pass, so each pass starts again at offset
                    // zero before the header seek.
                    using (FileStream fs1 = File.OpenRead(FileOneLocation))
                    {
                        using (FileStream fs2 = File.OpenRead(FileTwoLocation))
                        {
                            myLog.RecordMessage("Read Raw Files begin", Log.MessageType.Informational);

                            // The remaining count is taken from file one's length only. File two
                            // is asked for the same number of bytes on each page. Its size is
                            // never compared with file one's.
                            long length = fs1.Length;
                            long totalbytes = 0;
                            long pageCount = 0;
                            // Output page size. Every full page queued is exactly this many bytes
                            // long.
                            int pageBytes = FileDetails.bufferLength;
                            // Input slice read from each file on a full page. The record loop
                            // reads 32 × (pageBytes / 80) bytes from each slice, so pageBytes must
                            // not exceed 26112 / 32 × 80 = 65280, or BlockCopy throws. The other
                            // overloads use 17408 × 3 and 13056 × 4, which gives the same 52224
                            // input bytes per page as 26112 × 2.
                            int rawPageBytes = 26112;

                            //Position X in the file
                            if (FileOne.HeaderSize > 0)
                            {
                                // Both files skip file one's header size, so both are treated as
                                // having a header of that length. The remaining count drops by the
                                // same amount.
                                fs1.Seek(FileOne.HeaderSize, SeekOrigin.Begin);
                                fs2.Seek(FileOne.HeaderSize, SeekOrigin.Begin);
                                length -= FileOne.HeaderSize;
                            }
                            // Logs the number of pending queue tasks before the page loop starts.
                            // On a second or later pass, this shows what is still queued from the
                            // pass before.
                            myLog.RecordMessage(String.Format("start of loop {0}", myS2CDataQueue._tasks.Count), Log.MessageType.Informational);
                            while (length > 0)
                            {
                                // New buffers are allocated for every page, so no bytes from one
                                // page carry into the next.
                                byte[] bytes_read1, bytes_read2, raw_data;
                                // On the last short page the buffers shrink to what is left. The
                                // output needs 2 × 40 bytes per whole 32 input bytes.
                                if (length < rawPageBytes)
                                {
                                    // Example: 100 bytes left gives raw_data of 240 bytes, so 3
                                    // records a file are built and only 96 of the 100 bytes are
                                    // sent. A trailing part-block never reaches the device.
                                    bytes_read1 = new byte[length];
                                    bytes_read2 = new byte[length];
                                    raw_data = new byte[length / 32 * 80];
                                }
                                else
                                {
                                    // A full page reads one rawPageBytes slice from each file and
                                    // fills an output buffer of pageBytes.
                                    bytes_read1 = new byte[rawPageBytes];
                                    bytes_read2 = new byte[rawPageBytes];
                                    raw_data = new byte[pageBytes];
                                }
                                // These 8-byte arrays only supply their Length, 8, as the copy
                                // count for the header copies below. Their contents are never
                                // read.
                                byte[] stream1Header = new byte[8];
                                byte[] stream2Header = new byte[8];

                                // The flag is checked after allocation and before reading.
                                // Clearing bReading ends this page loop. Because the pass
                                // condition also tests bReading, it ends the replay as well,
                                // leaving only the end log and the drain wait.
                                if (!bReading) break;

                                int numread1, numread2;
                                numread1 = numread2 = 0;
                                if (length < rawPageBytes) //if fewer than the maximum bytes remain
                                {
                                    // The cast to int holds because length is below rawPageBytes
                                    // here. Asking for exactly what remains keeps the last read
                                    // from going past file one's end.
                                    numread1 = fs1.Read(bytes_read1, 0, (int)length);
                                    numread2 = fs2.Read(bytes_read2, 0, (int)length);
                                }
                                else
                                {
                                    // FileStream.Read may return fewer bytes than requested. Only
                                    // numread1 moves the position, so a short read is simply
                                    // continued on the next page.
                                    numread1 = fs1.Read(bytes_read1, 0, rawPageBytes);
                                    numread2 = fs2.Read(bytes_read2, 0, rawPageBytes);
                                }
                                // A read of zero from either file ends this pass, even while
                                // length is still positive. FileStream.Read returns zero only at
                                // end of file.
                                if (numread1 == 0) break;
                                if (numread2 == 0) break;

                                // index counts the 40-byte records already written, so index × 40
                                // is the next record's offset. It advances once per file for each
                                // block, which interleaves the files. Example: for block l = 3,
                                // file one's record starts at 240, with its header at 240–247 and
                                // data at 248–279. File two's record starts at 280.
                                int index = 0;
                                // raw_data.Length / 80 is the number of 32-byte blocks taken from
                                // each file on this page. With the short-page sizing above, it
                                // equals length / 32 rounded down.
                                for (int l = 0; l < raw_data.Length / 80; l++)
                                {
                                    // File one's selector picks which of the four rawHeaders
                                    // arrays goes in the first 8 bytes of each record. The 32 data
                                    // bytes taken from offset l × 32 of its slice follow the
                                    // header.
                                    if (this.numReplayFile1.Value == 0)
                                    {
                                        // For selector 0 the copy count is stream1Hdr's own
                                        // length. The other branches copy 8 bytes.
                                        System.Buffer.BlockCopy(rawHeaders.stream1Hdr, 0, raw_data, index * 40, rawHeaders.stream1Hdr.Length);
                                        System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                        index++;
                                    }
                                    else if (this.numReplayFile1.Value == 1)
                                    {
                                        System.Buffer.BlockCopy(rawHeaders.stream2Hdr, 0, raw_data, index * 40, stream1Header.Length );
                                        System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                        index++;
                                    }
                                    else if (this.numReplayFile1.Value == 2)
                                    {
                                        System.Buffer.BlockCopy(rawHeaders.stream3Hdr, 0, raw_data, index * 40, stream1Header.Length);
                                        System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                        index++;
                                    }
                                    else if (this.numReplayFile1.Value == 3)
                                    {
                                        System.Buffer.BlockCopy(rawHeaders.stream4Hdr, 0, raw_data, index * 40, stream1Header.Length);
                                        System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                        index++;
                                    }

                                    // File two's record follows file one's directly. Its own
                                    // selector picks its header, so both files can carry the same
                                    // header if their selectors match.
                                    if (this.numReplayFile2.Value == 0)
                                    {
                                        System.Buffer.BlockCopy(rawHeaders.stream1Hdr, 0, raw_data, index * 40, rawHeaders.stream1Hdr.Length);
                                        System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                        index++;
                                    }
                                    else if (this.numReplayFile2.Value == 1)
                                    {
                                        System.Buffer.BlockCopy(rawHeaders.stream2Hdr, 0, raw_data, index * 40, stream2Header.Length);
                                        System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                        index++;
                                    }
                                    else if (this.numReplayFile2.Value == 2)
                                    {
                                        System.Buffer.BlockCopy(rawHeaders.stream3Hdr, 0, raw_data, index * 40, stream2Header.Length);
                                        System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                        index++;
                                    }
                                    else if (this.numReplayFile2.Value == 3)
                                    {
                                        System.Buffer.BlockCopy(rawHeaders.stream4Hdr, 0, raw_data, index * 40, stream2Header.Length);
                                        System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                        index++;
                                    }
                                }
                                // A nonzero result from EnqueueData becomes an E1UCException, so
                                // it is logged as an error. The page is not retried, and the loop
                                // goes on to the next page.
                                uint result = 9999;
                                try
                                {
                                    result = myS2CDataQueue.EnqueueData(raw_data);
                                    if (result != 0) throw new E1UCException("EnqueueData error", result);
                                }
                                catch (E1UCException ae1)
                                {
                                    myLog.RecordMessage(ae1, Log.MessageType.Error);
                                }
                                finally
                                {
                                    result = 9999;
                                }

                                // The FIFO status is read into sXFIFO after every enqueue. On an
                                // S2C underrun it beeps and logs the queue depth at that moment.
                                // It then clears only the underrun flag and writes the struct
                                // back, so the next check reports only new underruns.
                                myAPI.getE1UCXFifo(HandleControl, ref sXFIFO);
                                if (sXFIFO.S2CFifoUnderRun)
                                {
                                    SystemSounds.Beep.Play();
                                    myLog.RecordMessage("S2CFifoUnderRun", Log.MessageType.Warning);
                                    myLog.RecordMessage("Queue count: " + myS2CDataQueue._tasks.Count.ToString(), Log.MessageType.Informational);
                                    sXFIFO.S2CFifoUnderRun = false;
                                    myAPI.setE1UCXFifo(HandleControl, sXFIFO);
                                }
                                // pageCount restarts at zero on each pass. moveCounter adds it to
                                // file one's starting page to place the marker.
                                pageCount++;
                                try
                                {
                                    // moveCounter runs on the UI thread, and this thread waits
                                    // until it finishes. If Invoke throws, for example because the
                                    // form's handle no longer exists, the process exits with code
                                    // 1 rather than unwinding the replay.
                                    Invoke((MethodInvoker)delegate
                                    {
                                        moveCounter(pageCount, true, 2);
                                    });
                                }
                                catch 
                                {
                                    System.Environment.Exit(1);
                                }					
								
                                // Both counters advance by file one's actual read count. The loop
                                // ends once length reaches zero.
                                totalbytes += numread1;
                                length -= numread1;

                                while (bReplayPause) Thread.Sleep(500);
                            }
                        }
                    }
                } while (cbReplayLoop.Checked && bReading);
                // Logged once, after the last pass. That pass ends either at end of file with
                // looping off or because bReading cleared.
                myLog.RecordMessage("Read Raw Files End", Log.MessageType.Informational);
                // Sleeps at least 3 seconds, then checks every 3 seconds until the queue's task
                // list is empty. Only after that does the using block dispose the queue.
                do
                {
                    Thread.Sleep(3000);
                }
                while (myS2CDataQueue._tasks.Count > 0);
            }
        }


        /// <summary>
        /// Three-file replay, following the two-file flow with 120-byte record groups. After the
        /// last pass it logs and disposes the queue without a drain wait.
        /// </summary>
        public void readRawFile(IntPtr HandleControl, IntPtr HandleData, String FileOneLocation, String FileTwoLocation, String FileThreeLocation)
        {
            // The same starting FIFO state as the two-file overload is written before anything is
            // queued. sXFIFO is reused for status reads after each page.
            E1UC_API.USB_XFIFO sXFIFO = new E1UC_API.USB_XFIFO();
            sXFIFO.S2CFifoUnderRun = false;
            sXFIFO.C2SFifoOverRun = false;
            sXFIFO.C2SFifoReset = true;
            sXFIFO.S2CFifoReset = true;
            myAPI.setE1UCXFifo(HandleControl, sXFIFO);

            // Each of the three selectors adds bit 1 << v to the mask. Example: selectors 0, 1 and
            // 3 give 1 + 2 + 8 = 11.
            byte stream = 0;
            if (this.numReplayFile1.Value == 0) stream += 1;
            else if (this.numReplayFile1.Value == 1) stream += 2;
            else if (this.numReplayFile1.Value == 2) stream += 4;
            else if (this.numReplayFile1.Value == 3) stream += 8;
            if (this.numReplayFile2.Value == 0) stream += 1;
            else if (this.numReplayFile2.Value == 1) stream += 2;
            else if (this.numReplayFile2.Value == 2) stream += 4;
            else if (this.numReplayFile2.Value == 3) stream += 8;
            // File three's selector adds its bit the same way as files one and two.
            if (this.numReplayFile3.Value == 0) stream += 1;
            else if (this.numReplayFile3.Value == 1) stream += 2;
            else if (this.numReplayFile3.Value == 2) stream += 4;
            else if (this.numReplayFile3.Value == 3) stream += 8;
            // The queue is opened with the three-file mask. It is disposed as soon as the last
            // pass and the end log are done.
            using (S2CDataQueue myS2CDataQueue = new S2CDataQueue(HandleControl, HandleData, stream))
            {
                do
                {
                    // All three files are reopened on every pass, so each pass starts again from
                    // the top.
                    using (FileStream fs1 = File.OpenRead(FileOneLocation))
                    {
                        using (FileStream fs2 = File.OpenRead(FileTwoLocation))
                        {
                            using (FileStream fs3 = File.OpenRead(FileThreeLocation))
                            {
                                myLog.RecordMessage("Read Raw Files begin", Log.MessageType.Informational);

                                // The remaining count follows file one only. Files two and three
                                // are asked for the same amounts on each page.
                                long length = fs1.Length;
                                long totalbytes = 0;
                                long pageCount = 0;
                                int pageBytes = FileDetails.bufferLength;
                                // 17408 = 26112 × 2 / 3, so three slices total the same 52224
                                // bytes as two slices in the two-file overload. The record loop
                                // reads 32 × (pageBytes / 120) bytes per slice, so pageBytes must
                                // not exceed 17408 / 32 × 120 = 65280.
                                int rawPageBytes = 17408;

                                //Position X in the file
                                if (FileOne.HeaderSize > 0)
                                {
                                    // All three files skip file one's header size, and the
                                    // remaining count drops by that amount once.
                                    fs1.Seek(FileOne.HeaderSize, SeekOrigin.Begin);
                                    fs2.Seek(FileOne.HeaderSize, SeekOrigin.Begin);
                                    fs3.Seek(FileOne.HeaderSize, SeekOrigin.Begin);
                                    length -= FileOne.HeaderSize;
                                }
                                // Logs the pending queue task count before each pass's page loop.
                                myLog.RecordMessage(String.Format("start of loop {0}", myS2CDataQueue._tasks.Count), Log.MessageType.Informational);
                                // Each iteration sends one page. It ends early on bReading
                                // clearing or on any file returning zero bytes.
                                while (length > 0)
                                {
                                    byte[] bytes_read1, bytes_read2, bytes_read3, raw_data;
                                    if (length < rawPageBytes)
                                    {
                                        bytes_read1 = new byte[length];
                                        bytes_read2 = new byte[length];
                                        bytes_read3 = new byte[length];
                                        // 3 × 40 output bytes per whole 32 input bytes. Example: 100
                                        // bytes left gives 360 bytes, which is 3 full 120-byte
                                        // groups.
                                        raw_data = new byte[length / 32 * 120];
                                    }
                                    else
                                    {
                                        // A full page reads one 17408-byte slice from each file
                                        // into a pageBytes output buffer.
                                        bytes_read1 = new byte[rawPageBytes];
                                        bytes_read2 = new byte[rawPageBytes];
                                        bytes_read3 = new byte[rawPageBytes];
                                        raw_data = new byte[pageBytes];
                                    }
                                    // Only the Length of these arrays, 8, is used, as the header
                                    // copy count.
                                    byte[] stream1Header = new byte[8];
                                    byte[] stream2Header = new byte[8];
                                    byte[] stream3Header = new byte[8];

                                    // Clearing bReading ends this page loop, and the pass
                                    // condition then ends the replay.
                                    if (!bReading) break;

                                    int numread1, numread2, numread3;
                                    numread1 = numread2 = numread3 = 0;
                                    if (length < rawPageBytes) //if fewer than the maximum bytes remain
                                    {
                                        // The int cast holds because length is below rawPageBytes
                                        // here, so the last page stops at file one's end.
                                        numread1 = fs1.Read(bytes_read1, 0, (int)length);
                                        numread2 = fs2.Read(bytes_read2, 0, (int)length);
                                        numread3 = fs3.Read(bytes_read3, 0, (int)length);
                                    }
                                    else
                                    {
                                        numread1 = fs1.Read(bytes_read1, 0, rawPageBytes);
                                        numread2 = fs2.Read(bytes_read2, 0, rawPageBytes);
                                        numread3 = fs3.Read(bytes_read3, 0, rawPageBytes);
                                    }
                                    // Any of the three files returning zero ends this pass.
                                    if (numread1 == 0) break;
                                    if (numread2 == 0) break;
                                    if (numread3 == 0) break;

                                    // Three records are written per block, so block l of file k
                                    // (counting from zero) sits at record l × 3 + k. Example: l =
                                    // 2 puts file one at byte 240, file two at 280 and file three
                                    // at 320.
                                    int index = 0;
                                    // raw_data.Length / 120 is the block count per file on this
                                    // page. For a short page it is length / 32 rounded down.
                                    for (int l = 0; l < raw_data.Length / 120; l++)
                                    {
                                        // File one's selector picks the 8-byte header. Its 32-byte
                                        // block from offset l × 32 fills the rest of the record.
                                        if (this.numReplayFile1.Value == 0)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream1Hdr, 0, raw_data, index * 40, rawHeaders.stream1Hdr.Length);
                                            System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }
                                        else if (this.numReplayFile1.Value == 1)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream2Hdr, 0, raw_data, index * 40, stream1Header.Length);
                                            System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }
                                        else if (this.numReplayFile1.Value == 2)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream3Hdr, 0, raw_data, index * 40, stream1Header.Length);
                                            System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }
                                        else if (this.numReplayFile1.Value == 3)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream4Hdr, 0, raw_data, index * 40, stream1Header.Length);
                                            System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }

                                        // File two's record comes second in each 120-byte group,
                                        // with a header chosen by its own selector.
                                        if (this.numReplayFile2.Value == 0)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream1Hdr, 0, raw_data, index * 40, rawHeaders.stream1Hdr.Length);
                                            System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }
                                        else if (this.numReplayFile2.Value == 1)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream2Hdr, 0, raw_data, index * 40, stream2Header.Length);
                                            System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }
                                        else if (this.numReplayFile2.Value == 2)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream3Hdr, 0, raw_data, index * 40, stream2Header.Length);
                                            System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }
                                        else if (this.numReplayFile2.Value == 3)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream4Hdr, 0, raw_data, index * 40, stream2Header.Length);
                                            System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }

                                        // File three's record closes each group, so the next
                                        // block's group starts right after it.
                                        if (this.numReplayFile3.Value == 0)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream1Hdr, 0, raw_data, index * 40, rawHeaders.stream1Hdr.Length);
                                            System.Buffer.BlockCopy(bytes_read3, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }
                                        else if (this.numReplayFile3.Value == 1)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream2Hdr, 0, raw_data, index * 40, stream3Header.Length);
                                            System.Buffer.BlockCopy(bytes_read3, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }
                                        else if (this.numReplayFile3.Value == 2)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream3Hdr, 0, raw_data, index * 40, stream3Header.Length);
                                            System.Buffer.BlockCopy(bytes_read3, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }
                                        else if (this.numReplayFile3.Value == 3)
                                        {
                                            System.Buffer.BlockCopy(rawHeaders.stream4Hdr, 0, raw_data, index * 40, stream3Header.Length);
                                            System.Buffer.BlockCopy(bytes_read3, l * 32, raw_data, index * 40 + 8, 32);
                                            index++;
                                        }
                                    }
                                    // A nonzero enqueue result is logged as an E1UCException
                                    // error. The page is dropped and the loop continues.
                                    uint result = 9999;
                                    try
                                    {
                                        result = myS2CDataQueue.EnqueueData(raw_data);
                                        if (result != 0) throw new E1UCException("EnqueueData error", result);
                                    }
                                    catch (E1UCException ae1)
                                    {
                                        myLog.RecordMessage(ae1, Log.MessageType.Error);
                                    }
                                    finally
                                    {
                                        result = 9999;
                                    }

                                    // After every page the underrun flag is read. If set, it
                                    // beeps, logs the queue depth, clears only that flag and
                                    // writes the struct back.
                                    myAPI.getE1UCXFifo(HandleControl, ref sXFIFO);
                                    if (sXFIFO.S2CFifoUnderRun)
                                    {
                                        SystemSounds.Beep.Play();
                                        myLog.RecordMessage("S2CFifoUnderRun", Log.MessageType.Warning);
                                        myLog.RecordMessage("Queue count: " + myS2CDataQueue._tasks.Count.ToString(), Log.MessageType.Informational);
                                        sXFIFO.S2CFifoUnderRun = false;
                                        myAPI.setE1UCXFifo(HandleControl, sXFIFO);
                                    }
                                    // The page count restarts with each pass and is added to file
                                    // one's starting page inside moveCounter.
                                    pageCount++;
                                    try
                                    {
                                        // Passes 3 as the stream count so the elapsed time shown
                                        // suits three files. Any exception from Invoke ends the
                                        // process with exit code 1.
                                        Invoke((MethodInvoker)delegate
                                        {
                                            moveCounter(pageCount, true, 3);
                                        });
                                    }
                                    catch
                                    {
                                        System.Environment.Exit(1);
                                    }

                                    // Progress follows file one's actual read count.
                                    totalbytes += numread1;
                                    length -= numread1;

                                    while (bReplayPause) Thread.Sleep(500);
                                }
                            }
                        }
                    }
                } while (cbReplayLoop.Checked && bReading);
                // Logged after the last pass. The queue is disposed right after this line.
                myLog.RecordMessage("Read Raw Files End", Log.MessageType.Informational);
            }
        }

        /// <summary>
        /// Four-file replay, following the same flow with 160-byte record groups. After the last
        /// pass it disposes the queue without a drain wait.
        /// </summary>
        public void readRawFile(IntPtr HandleControl, IntPtr HandleData, String FileOneLocation, String FileTwoLocation, String FileThreeLocation, String FileFourLocation)
        {
            // The FIFO is reset and its error flags are cleared before any page is queued. sXFIFO
            // is reused afterwards for status reads.
            E1UC_API.USB_XFIFO sXFIFO = new E1UC_API.USB_XFIFO();
            sXFIFO.S2CFifoUnderRun = false;
            sXFIFO.C2SFifoOverRun = false;
            sXFIFO.C2SFifoReset = true;
            sXFIFO.S2CFifoReset = true;
            myAPI.setE1UCXFifo(HandleControl, sXFIFO);

            // Each of the four selectors adds bit 1 << v to the mask. Example: selectors 0, 1, 2
            // and 3 give 1 + 2 + 4 + 8 = 15.
            byte stream = 0;
            if (this.numReplayFile1.Value == 0) stream += 1;
            else if (this.numReplayFile1.Value == 1) stream += 2;
            else if (this.numReplayFile1.Value == 2) stream += 4;
            else if (this.numReplayFile1.Value == 3) stream += 8;
            if (this.numReplayFile2.Value == 0) stream += 1;
            else if (this.numReplayFile2.Value == 1) stream += 2;
            else if (this.numReplayFile2.Value == 2) stream += 4;
            else if (this.numReplayFile2.Value == 3) stream += 8;
            if (this.numReplayFile3.Value == 0) stream += 1;
            else if (this.numReplayFile3.Value == 1) stream += 2;
            else if (this.numReplayFile3.Value == 2) stream += 4;
            else if (this.numReplayFile3.Value == 3) stream += 8;
            // File four's selector adds its bit the same way as the other three.
            if (this.numReplayFile4.Value == 0) stream += 1;
            else if (this.numReplayFile4.Value == 1) stream += 2;
            else if (this.numReplayFile4.Value == 2) stream += 4;
            else if (this.numReplayFile4.Value == 3) stream += 8;
            // The queue is opened with the four-file mask and disposed right after the end log.
            using (S2CDataQueue myS2CDataQueue = new S2CDataQueue(HandleControl, HandleData, stream))
            {
                do
                {
                    // All four files are reopened on every pass and closed in reverse order when
                    // it ends.
                    using (FileStream fs1 = File.OpenRead(FileOneLocation))
                    {
                        using (FileStream fs2 = File.OpenRead(FileTwoLocation))
                        {
                            using (FileStream fs3 = File.OpenRead(FileThreeLocation))
                            {
                                using (FileStream fs4 = File.OpenRead(FileFourLocation))
                                {
                                        myLog.RecordMessage("Read Raw Files begin", Log.MessageType.Informational);

                                    // Only file one's length drives the page loop. The other three
                                    // files are read the same amounts.
                                    long length = fs1.Length;
                                    long totalbytes = 0;
                                    long pageCount = 0;
                                    int pageBytes = FileDetails.bufferLength;
                                    // 13056 = 26112 / 2, so four slices total 52224 bytes per
                                    // page, as in the other overloads. The record loop reads 32 ×
                                    // (pageBytes / 160) bytes per slice, so pageBytes must not
                                    // exceed 13056 / 32 × 160 = 65280.
                                    int rawPageBytes = 13056;

                                    //Position X in the file
                                    if (FileOne.HeaderSize > 0)
                                    {
                                        // Every file skips file one's header size, and the
                                        // remaining count drops by it once.
                                        fs1.Seek(FileOne.HeaderSize, SeekOrigin.Begin);
                                        fs2.Seek(FileOne.HeaderSize, SeekOrigin.Begin);
                                        fs3.Seek(FileOne.HeaderSize, SeekOrigin.Begin);
                                        fs4.Seek(FileOne.HeaderSize, SeekOrigin.Begin);
                                        length -= FileOne.HeaderSize;
                                    }
                                    // Logs the pending queue task count before each pass's page
                                    // loop.
                                    myLog.RecordMessage(String.Format("start of loop {0}", myS2CDataQueue._tasks.Count), Log.MessageType.Informational);
                                    // Sends one page per iteration until file one is used up, a
                                    // file returns zero bytes, or bReading clears.
                                    while (length > 0)
                                    {
                                        byte[] bytes_read1, bytes_read2, bytes_read3, bytes_read4, raw_data;
                                        if (length < rawPageBytes)
                                        {
                                            // The short last page sizes each input buffer to what
                                            // remains of file one.
                                            bytes_read1 = new byte[length];
                                            bytes_read2 = new byte[length];
                                            bytes_read3 = new byte[length];
                                            bytes_read4 = new byte[length];
                                            // 4 × 40 output bytes per whole 32 input bytes.
                                            // Example: 100 bytes left gives 480 bytes, which is 3
                                            // full 160-byte groups.
                                            raw_data = new byte[length / 32 * 160];
                                        }
                                        else
                                        {
                                            // A full page reads one 13056-byte slice from each
                                            // file into a pageBytes output buffer.
                                            bytes_read1 = new byte[rawPageBytes];
                                            bytes_read2 = new byte[rawPageBytes];
                                            bytes_read3 = new byte[rawPageBytes];
                                            bytes_read4 = new byte[rawPageBytes];
                                            raw_data = new byte[pageBytes];
                                        }
                                        // Only the Length of these arrays, 8, is used, as the
                                        // header copy count.
                                        byte[] stream1Header = new byte[8];
                                        byte[] stream2Header = new byte[8];
                                        byte[] stream3Header = new byte[8];
                                        byte[] stream4Header = new byte[8];

                                        // Clearing bReading ends the page loop, and the pass
                                        // condition then ends the replay.
                                        if (!bReading) break;

                                        int numread1, numread2, numread3, numread4;
                                        numread1 = numread2 = numread3 = numread4 = 0;
                                        if (length < rawPageBytes) //if fewer than the maximum bytes remain
                                        {
                                            // The int cast holds because length is below
                                            // rawPageBytes here.
                                            numread1 = fs1.Read(bytes_read1, 0, (int)length);
                                            numread2 = fs2.Read(bytes_read2, 0, (int)length);
                                            numread3 = fs3.Read(bytes_read3, 0, (int)length);
                                            numread4 = fs4.Read(bytes_read4, 0, (int)length);
                                        }
                                        else
                                        {
                                            numread1 = fs1.Read(bytes_read1, 0, rawPageBytes);
                                            numread2 = fs2.Read(bytes_read2, 0, rawPageBytes);
                                            numread3 = fs3.Read(bytes_read3, 0, rawPageBytes);
                                            numread4 = fs4.Read(bytes_read4, 0, rawPageBytes);
                                        }
                                        // Any of the four files returning zero ends this pass.
                                        if (numread1 == 0) break;
                                        if (numread2 == 0) break;
                                        if (numread3 == 0) break;
                                        if (numread4 == 0) break;

                                        // Four records are written per block, so block l of file k
                                        // sits at record l × 4 + k. Example: l = 1 puts the four
                                        // files at bytes 160, 200, 240 and 280.
                                        int index = 0;
                                        // raw_data.Length / 160 is the block count per file on
                                        // this page. A full 65280-byte page gives 408 blocks,
                                        // which is 408 × 32 = 13056 bytes from each file.
                                        for (int l = 0; l < raw_data.Length / 160; l++)
                                        {
                                            // File one's selector picks the header for the first
                                            // record of each group.
                                            if (this.numReplayFile1.Value == 0)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream1Hdr, 0, raw_data, index * 40, rawHeaders.stream1Hdr.Length);
                                                System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile1.Value == 1)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream2Hdr, 0, raw_data, index * 40, stream1Header.Length);
                                                System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile1.Value == 2)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream3Hdr, 0, raw_data, index * 40, stream1Header.Length);
                                                System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile1.Value == 3)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream4Hdr, 0, raw_data, index * 40, stream1Header.Length);
                                                System.Buffer.BlockCopy(bytes_read1, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }

                                            // File two's record is second in each 160-byte group.
                                            if (this.numReplayFile2.Value == 0)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream1Hdr, 0, raw_data, index * 40, rawHeaders.stream1Hdr.Length);
                                                System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile2.Value == 1)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream2Hdr, 0, raw_data, index * 40, stream2Header.Length);
                                                System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile2.Value == 2)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream3Hdr, 0, raw_data, index * 40, stream2Header.Length);
                                                System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile2.Value == 3)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream4Hdr, 0, raw_data, index * 40, stream2Header.Length);
                                                System.Buffer.BlockCopy(bytes_read2, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }

                                            // File three's record is third in each group.
                                            if (this.numReplayFile3.Value == 0)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream1Hdr, 0, raw_data, index * 40, rawHeaders.stream1Hdr.Length);
                                                System.Buffer.BlockCopy(bytes_read3, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile3.Value == 1)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream2Hdr, 0, raw_data, index * 40, stream3Header.Length);
                                                System.Buffer.BlockCopy(bytes_read3, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile3.Value == 2)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream3Hdr, 0, raw_data, index * 40, stream3Header.Length);
                                                System.Buffer.BlockCopy(bytes_read3, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile3.Value == 3)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream4Hdr, 0, raw_data, index * 40, stream3Header.Length);
                                                System.Buffer.BlockCopy(bytes_read3, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }

                                            // File four's record is last, so the next group begins
                                            // right after it.
                                            if (this.numReplayFile4.Value == 0)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream1Hdr, 0, raw_data, index * 40, rawHeaders.stream1Hdr.Length);
                                                System.Buffer.BlockCopy(bytes_read4, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile4.Value == 1)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream2Hdr, 0, raw_data, index * 40, stream4Header.Length);
                                                System.Buffer.BlockCopy(bytes_read4, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile4.Value == 2)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream3Hdr, 0, raw_data, index * 40, stream4Header.Length);
                                                System.Buffer.BlockCopy(bytes_read4, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                            else if (this.numReplayFile4.Value == 3)
                                            {
                                                System.Buffer.BlockCopy(rawHeaders.stream4Hdr, 0, raw_data, index * 40, stream4Header.Length);
                                                System.Buffer.BlockCopy(bytes_read4, l * 32, raw_data, index * 40 + 8, 32);
                                                index++;
                                            }
                                        }
                                        // A nonzero enqueue result is logged as an E1UCException
                                        // error. The page is not resent.
                                        uint result = 9999;
                                        try
                                        {
                                            result = myS2CDataQueue.EnqueueData(raw_data);
                                            if (result != 0) throw new E1UCException("EnqueueData error", result);
                                        }
                                        catch (E1UCException ae1)
                                        {
                                            myLog.RecordMessage(ae1, Log.MessageType.Error);
                                        }
                                        finally
                                        {
                                            result = 9999;
                                        }

                                        // Reads the FIFO status after each page. On an underrun it
                                        // beeps, logs the queue depth, clears only the underrun
                                        // flag and writes it back.
                                        myAPI.getE1UCXFifo(HandleControl, ref sXFIFO);
                                        if (sXFIFO.S2CFifoUnderRun)
                                        {
                                            SystemSounds.Beep.Play();
                                            myLog.RecordMessage("S2CFifoUnderRun", Log.MessageType.Warning);
                                            myLog.RecordMessage("Queue count: " + myS2CDataQueue._tasks.Count.ToString(), Log.MessageType.Informational);
                                            sXFIFO.S2CFifoUnderRun = false;
                                            myAPI.setE1UCXFifo(HandleControl, sXFIFO);
                                        }
                                        // The page count restarts with each pass and is added to
                                        // file one's starting page in moveCounter.
                                        pageCount++;
                                        try
                                        {
                                            // Passes 4 as the stream count for the elapsed time.
                                            // If Invoke throws, the process exits with code 1.
                                            Invoke((MethodInvoker)delegate
                                            {
                                                moveCounter(pageCount, true, 4);
                                            });
                                        }
                                        catch
                                        {
                                            System.Environment.Exit(1);
                                        }

                                        // Progress follows file one's actual read count.
                                        totalbytes += numread1;
                                        length -= numread1;

                                        while (bReplayPause) Thread.Sleep(500);
                                    }
                                }
                            }
                        }
                    }
                } while (cbReplayLoop.Checked && bReading);
                // Logged after the last pass. The queue is disposed right after this line.
                myLog.RecordMessage("Read Raw Files End", Log.MessageType.Informational);
            }
        }


        /// <summary>
        /// Places the replay marker and elapsed-time text for a page count within the current pass;
        /// a negative count resets both. The count is added to file one's starting page, so the
        /// marker shows the position in the whole file, not just in this pass. streams is handed to
        /// FileDetails.Duration when it turns a byte position into a time.
        /// </summary>
        private void moveCounter(long count, bool raw, int streams)
        {
            // A negative count parks the marker at -10, left of the track. The text shows the
            // duration of zero bytes for one stream.
            if (count < 0)
            {
                pbReplayCurrentPos.Left = -10;
                tbReplayCurrentPos.Text = FileDetails.Duration(0, 1).ToString();
            }
            else
            {
                MethodInvoker doCounter = null;
                MethodInvoker doCounter2 = null;
                // The track ends are read before the delegate is built, and the delegate captures
                // them. In the callers shown, moveCounter already runs on the UI thread through
                // Invoke.
                int fileBegin = this.pbReplayStart.Left;
                int fileEnd = this.pbReplayEnd.Left;

                double tmp;
                // raw chooses between two delegates whose bodies are the same, so the marker and
                // the text do not depend on it.
                if (raw)
                {
                    // tmp is the fraction of the file played so far: (starting page + count) /
                    // total pages, where a page is FileDetails.bufferLength bytes. Example:
                    // starting byte 0, count 250 and 1000 total pages give 0.25.
                    tmp = (double)((FileOne.ReturnBeginningByte() / FileDetails.bufferLength) + count) / (double)(FileOne.totalBytes / FileDetails.bufferLength); ;
                    if (doCounter == null) doCounter = delegate
                        {
                            // Marker left = 171 + (track width / total pages) × pages played.
                            // Example: a 400-pixel track with 1000 pages and 250 played gives 171
                            // + 0.4 × 250 = 271.
                            pbReplayCurrentPos.Left = 171 + (int)(((double)(fileEnd - fileBegin) / (double)(FileOne.totalBytes / FileDetails.bufferLength)) * ((double)(FileOne.ReturnBeginningByte() / FileDetails.bufferLength) + count));
                            // Elapsed time is the Duration of tmp × totalBytes for the given
                            // stream count. With tmp at 0.25, that is the time for a quarter of
                            // file one's bytes.
                            tbReplayCurrentPos.Text = FileDetails.Duration((long)(tmp * FileOne.totalBytes), streams).ToString();
                        };
                    // Control.Invoke called on the UI thread runs the delegate at once, so both
                    // controls are updated before moveCounter returns.
                    this.Invoke(doCounter);
                }
                else
                {
                    // Same fraction as the raw branch: starting page plus count, over total pages.
                    tmp = (double)((FileOne.ReturnBeginningByte() / FileDetails.bufferLength) + count) / (double)(FileOne.totalBytes / FileDetails.bufferLength); ;
                    if (doCounter2 == null) doCounter2 = delegate
                    {
                        // Same marker formula as the raw branch, offset by 171 and scaled by the
                        // track width per page.
                        pbReplayCurrentPos.Left = 171 + (int)(((double)(fileEnd - fileBegin) / (double)(FileOne.totalBytes / FileDetails.bufferLength)) * ((double)(FileOne.ReturnBeginningByte() / FileDetails.bufferLength) + count));
                        // Same elapsed-time text, built from the played fraction of totalBytes and
                        // the stream count.
                        tbReplayCurrentPos.Text = FileDetails.Duration((long)(tmp * FileOne.totalBytes), streams).ToString();
                    };
                    // Runs the delegate at once on the UI thread, so the controls are updated
                    // before the method returns.
                    this.Invoke(doCounter2);
                }
            }
        }
    }
}
