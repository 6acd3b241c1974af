using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace E1UC_DLL
{
    public class S2CDataQueue : IDisposable
    {
        /* Class was created to set up a send buffer of data to be transmitted to the
         * device via the S2C data transfer. 
         * To Enqueue data into the buffer
         * */

        public Queue _tasks = new Queue();
        private Thread _sendData;
        private EventWaitHandle _ewh = new AutoResetEvent(false);
        private EventWaitHandle _dwh = new AutoResetEvent(false);
        private EventWaitHandle _pwh = new AutoResetEvent(false);
        private E1UC_API myAPI = new E1UC_API();
        private IntPtr S2CHandleControl = IntPtr.Zero;
        private IntPtr HandleD = IntPtr.Zero;
        private readonly object _locker = new object();
        private byte mask_Streams;

        public S2CDataQueue(IntPtr HandleCntrl, IntPtr HandleData, byte Mask_Strms)
        {
            S2CHandleControl = HandleCntrl;
            HandleD = HandleData;
            mask_Streams = Mask_Strms;
            myAPI.InitDataTransfer(S2CHandleControl, HandleD, true, mask_Streams);
            _sendData = new Thread(readWork);
            _sendData.Priority = ThreadPriority.Highest;
            _sendData.Start();            
        }

        public void Clear()
        {
            lock (_locker)
            {
                _tasks.Clear();
            }
        }

        public void resetPageCount()
        {
            
        }
        /// <summary>
        /// Blocks while MaxQueueSize buffers are waiting. Returns SUCCESS once queued, or
        /// REPLAY_TIMEOUT if no slot frees within one second, in which case the data is not queued.
        /// </summary>
        public UInt32 EnqueueData(byte[] data)
        {
            Boolean notEnq = false;
            do
            {
                lock (_locker)
                {
                    if (_tasks.Count < E1UC_API.DEFINES.MaxQueueSize)
                    {
                        _tasks.Enqueue(data);
                        notEnq = false;
                    }
                    else
                        notEnq = true;
                }
                if (notEnq)  // if no space. Wait for detection of empty space so it doesn't bottleneck
                {
                    Boolean signalled = false;
                    // _dwh is set after each buffer is written, so this wakes as soon as a slot
                    // may have freed; the loop then retries under the lock.
                    signalled = _dwh.WaitOne(1000, false);
                    if (signalled == false) // Timed out so probably not storing data any more
                    {
                        return E1UC_API.ERRORS.REPLAY_TIMEOUT;
                    }
                }
                else
                    _ewh.Set();                    
            } while (notEnq == true);
            return E1UC_API.ERRORS.SUCCESS;
        }

        public void Dispose()
        {
            // The null sentinel goes through the same bounded path, again until it is queued. Join
            // then waits until every earlier buffer has been written, before the transfer is ended.
            while (EnqueueData(null) != E1UC_API.ERRORS.SUCCESS) { }
            _sendData.Join();
            myAPI.EndDataTransfer(S2CHandleControl, HandleD);
            _ewh.Close();
            _dwh.Close();
        }
        /// <summary>
        /// Consumer loop: a null entry is the stop signal and makes it return, so anything queued
        /// after a null is never written.
        /// </summary>
        private void readWork()
        {
            byte[] Buffer;
            do
            {
                Buffer = null;
                // Only the dequeue is under the lock, so producers are not blocked during the
                // device write.
                lock (_locker)
                {
                    if (_tasks.Count > 0)
                    {
                        Buffer = (byte[])_tasks.Dequeue();

                        if (Buffer == null)
                        {
                            return;
                        }
                    }
                }
                if (Buffer != null)
                {
                    myAPI.WriteStreamBuffer(HandleD, Buffer, (uint)Buffer.Length);
                    _dwh.Set();
                }
                else
                    _ewh.WaitOne(); // No more tasks - wait for a signal
            } while (true);            
        }
    }
}
