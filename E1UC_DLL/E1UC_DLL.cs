/*
 * Drives E1UC boards through a two-channel USB bridge: one channel runs SPI to read and write
 * 32-bit registers through the nested Registers class, and the other carries raw stream data over
 * D2XX. createListE1UCDevice pairs channels into cards by serial, reads each card's address and
 * board serial, and fills the public E1UC list with systems whose cards are in address order.
 * Register calls are serialised on the static CS_locker, and most writes first poll card-control
 * until the busy flag clears. Streams 0 to 15 map four per board, so handle arrays must follow
 * card-address order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace E1UC_DLL
{
    public partial class E1UC_API
    {
        /// <summary>
        /// SD_FTDI has no fields, so this one instance is only a way to reach its wrappers.
        /// </summary>
        private SD_FTDI _MyFtdiDevice = new SD_FTDI();
        /// <summary>
        /// Static, so one lock serialises device calls across every E1UC_API instance in the
        /// process. C# locks are re-entrant on the same thread, so a method holding it can call
        /// another that takes it again, as InitDataTransfer does through the FIFO reset routines.
        /// </summary>
        private static readonly object CS_locker = new object();
        /// <summary>
        /// Volatile so the replay worker, which checks bReading before each block, sees the write
        /// made by rReplayStop on another thread. sendFileToCard sets it before starting the
        /// worker.
        /// </summary>
        private volatile bool bReading;
        /// <summary>
        /// Read by the capture loop in writeFile on every pass and cleared by rCaptureStop;
        /// writeFile itself sets it true when it starts.
        /// </summary>
        private volatile bool bWriting;

        #region List and Strutures
        
        #region ERRORS
        /// <summary>
        /// Values 0 to 5 are the numbers the SPI wrappers pass through from libMPSSE, and other
        /// native statuses arrive as UNKNOWN (100). Calls that go through the D2XX wrappers return
        /// the native status unmapped, so a value from 6 upward can also be a D2XX code rather than
        /// one of the names below.
        /// </summary>
        public struct ERRORS
        {
            public const UInt32 SUCCESS = 0;
            public const UInt32 INVALID_HANDLE = 1;
            public const UInt32 DEVICE_NOT_FOUND = 2;
            public const UInt32 DEVICE_NOT_OPENED = 3;
            public const UInt32 IN_OUT = 4;
            public const UInt32 INSUFFICIENT_RESSOURCES = 5;
            public const UInt32 READ_REGISTER = 6;
            public const UInt32 WRITE_REGISTER = 7;
            public const UInt32 NOT_ENOUGH_BOARD = 8;
            public const UInt32 INDEX_STREAM_OUT_OF_RANGE = 9;
            public const UInt32 FILE_NOT_FOUND = 10;
            public const UInt32 REPLAY_TIMEOUT = 11;
            public const UInt32 INVALID_DATA_LENGTH = 12;
            public const UInt32 FILE_CORRUPTED = 13;
            public const UInt32 UNKNOWN = 100;
        }
        #endregion
#region E1UC_CARD
    /// <summary>
    /// One board. Control is the SPI channel used for registers, and Data is the byte-stream
    /// channel; createListE1UCDevice fills both from the two channels that share a serial key.
    /// </summary>
    public struct E1UC_CARD
        {
            public DEV_INFO Control;
            public DEV_INFO Data;
        }
#endregion
#region SYSTEM_E1UC_USB
        /// <summary>
        /// SerialNumber is the 64-bit value built from the board's high and low serial registers.
        /// CARD lists the boards sharing that serial in ascending card-address order, the order the
        /// handle arrays of the stream functions assume.
        /// </summary>
        public struct SYSTEM_E1UC_USB
        {
            public UInt64 SerialNumber;
            public List<E1UC_CARD> CARD;
        }
#endregion
#region DEV_INFO
        /// <summary>
        /// TransferData marks the data channel: true makes openE1UCDevice do a raw D2XX open, and
        /// false makes it do an SPI open and init. SerialNumber holds the first eight characters of
        /// the channel serial and is the key that pairs two channels into one card.
        /// </summary>
        public struct DEV_INFO
        {
            public string DeviceName;
            public string Channel;
            public string SerialNumber;
            public UInt32 LocationID;
            public UInt32 DeviceIndex;
            public bool TransferData;

        }
#endregion
#region DEV_FW
        /// <summary>
        /// Filled by getE1UCDeviceFirmware. Version and Revision are the two big-endian halves of
        /// register 0x01, and SerNum places the high serial register in the upper 32 bits over the
        /// low one.
        /// </summary>
        public struct DEV_FW
        {
            public UInt32 PartNum;
            public UInt16 Version;
            public UInt16 Revision;
            public UInt64 SerNum;
        }
#endregion
#region DEV_CONFIGURATION
        /// <summary>
        /// Read by getE1UCDeviceConfiguration. setE1UCDeviceConfiguration writes back only the two
        /// impedance flags and the two FIFO values; NvisBusy, isStandAlone and isMaster are state
        /// reports and are ignored on write.
        /// </summary>
        public struct DEV_CONFIGURATION
        {
            // States
            public bool NvisBusy;
            public bool isStandAlone;
            public bool InputImpedance120;
            public bool InputImpedanceHigh;
            public bool isMaster;           // calculted from the card address
            /// <summary>
            /// FIFO values are 4-bit fields (0 to 15) packed into byte 3 of card-control; higher
            /// bits are dropped on write.
            /// </summary>
            public byte HostToBoardFifo;
            public byte BoardToHostFifo;

        }
#endregion
#region USB_XFIFO
        /// <summary>
        /// Mirrors the FIFO bits of card-control. The two Reset flags share their register bits
        /// with the low bit of each FIFO nibble, which is why setE1UCXFifo also edits those
        /// nibbles.
        /// </summary>
        public struct USB_XFIFO
        {
            public bool C2SFifoFull;
            public bool C2SFifoOverRun;
            public bool C2SFifoReset;
            public bool S2CFifoEmpty;
            public bool S2CFifoUnderRun;
            public bool S2CFifoReset;
            public bool FifoS2CDir;
            public byte[] LowTideMark;
        }
#endregion
#region SIG_STATUS
        /// <summary>
        /// Built by getE1UCSignalStatus: the three line flags come from the stream's receive-status
        /// register, and isFIFO_ERROR comes from the board's card-control overrun and underrun
        /// bits.
        /// </summary>
        public struct SIG_STATUS
        {
            public bool isLOS;
            public bool isLOF;
            public bool isA1S;
            public bool isFIFO_ERROR;
        }
#endregion
#region STREAM_STATUS
        /// <summary>
        /// E1Stream is the E1 id in byte 3 of a stream-control register. isStreamActive is the
        /// inverse of the register's disable bit, and DataToUSB reports bit 4 of byte 2 as set.
        /// </summary>
        public struct STREAM_STATUS
        {
            public UInt16 E1Stream;
            public bool isStreamActive;
            public bool isExternalClock;
            public bool isBypass;
            public bool DataToUSB;
            public byte FramingSelected;
        }
#endregion
#region MATRIX_BUF
        /// <summary>
        /// StreamDestinationE1 selects both the board and the matrix register on both calls;
        /// getE1UCMatrixStatus overwrites it with the id read back from byte 3.
        /// </summary>
        public struct MATRIX_BUF
        {
            public byte StreamSourceE1;
            public byte StreamDestinationE1;
            public bool OutputDestinationEmpty;
        }
#endregion
#region GROOM_BUF
        /// <summary>
        /// TimeslotDestination selects the grooming register (0x300 plus its low five bits).
        /// SourceE1 is the E1 id held in byte 3 of that register.
        /// </summary>
        public struct GROOM_BUF
        {
            public byte TimeslotSource;
            public byte SourceE1;
            public byte TimeslotDestination;
            public bool TimeslotEmpty;
            public byte EmptyDefaultbyte;
        }
#endregion
#region TEST_SYSTEM
        /// <summary>
        /// Both flags come from card-control: TestLed from bit 7 of byte 2 and Heartbeat from bit 7
        /// of byte 0.
        /// </summary>
        public struct TEST_SYSTEM
        {
            public bool TestLed;
            public bool Heartbeat;
        }
#endregion
        #region PORT_STATUS
        public struct PORT_STATUS
        {
            public SIG_STATUS Port1Status;
            public SIG_STATUS Port2Status;
            public SIG_STATUS Port3Status;
            public SIG_STATUS Port4Status;
        }

    #endregion
        #region REPLAY_INFO
        public struct REPLAY_INFO
        {
            public Int64                                S2CBufferCount;
        }
        #endregion
        #endregion

        #region Static Strutures
        #region DEFINES
        /// <summary>
        /// Bit n of a Mask_Streams value enables the board's n-th stream in InitDataTransfer, so
        /// MASK_STREAM_0 | MASK_STREAM_2 = 0x05 enables the first and third streams of whichever
        /// board is addressed.
        /// </summary>
        public struct DEFINES
        {
            public const byte MASK_STREAM_0 = 0x01;
            public const byte MASK_STREAM_1 = 0x02;
            public const byte MASK_STREAM_2 = 0x04;
            public const byte MASK_STREAM_3 = 0x08;

            public const int MaxQueueSize = 60;
        }
        public class dBuff
        {
            public Byte[] buffer;
            public bool isData;

        }
#endregion 
        #region Registers
        /// <summary>
        /// Register map of one board, reached through the private static read and write helpers.
        /// The nested stream, receive, matrix and grooming classes build a register address in
        /// their constructors and reuse those helpers, which nesting lets them call despite being
        /// private.
        /// </summary>
        private class Registers
        {
            #region boardInterface HAL functions
            /// <summary>
            /// Reads one 32-bit register in four SPI steps. It switches chip select to DBUS4 active
            /// low, sends a 16-bit address with bit 15 clear, clocks one extra bit, then reads 32
            /// bits with chip select released at the end. Any failing step returns its status at
            /// once, and a short data read returns READ_REGISTER. On success OutputBuffer is
            /// replaced by a new 4-byte array, so the caller's own array is not written into.
            /// </summary>
            private static UInt32 read(IntPtr Handle, UInt32 Adress, ref Byte[] OutputBuffer)
            {
                // A fresh SD_FTDI works like any other instance because the class keeps no state.
                SD_FTDI _myFtdiDevice = new SD_FTDI();
                SD_FTDI.CHANNEL_CONFIG channelConfig = new SD_FTDI.CHANNEL_CONFIG();
                UInt32 ErrorCode = ERRORS.UNKNOWN;
                Byte[] tempBuffer = new Byte[2];
                Byte[] ReceiveBuffer = new Byte[4];
                UInt32 OutputTransfered = 0;
                UInt32 InputTransfered = 0;

            #region Format Setup
                // 0x04 | 0x20 = 0x24: chip select on DBUS4, active low, replacing the active-high
                // setting made by ftdi_OpenDevice.
                channelConfig.configOption = SD_FTDI.FT2232H_DEFINES.SPI_CONFIG_OPTION_CS_DBUS4 | SD_FTDI.FT2232H_DEFINES.SPI_CONFIG_OPTION_CS_ACTIVELOW;
                ErrorCode = _myFtdiDevice.ftdi_SPI_ChangeCS(Handle, channelConfig.configOption);
                if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
            #endregion
            #region Sending Write request by channel A
                // The address goes high byte first, e.g. 0x0215 is sent as 0x02, 0x15. Bit 7 of
                // the first byte stays 0 for a read, whereas write sets it. Address bits above 15
                // are dropped.
                tempBuffer[0] = (Byte)((Adress & 0xFF00) >> 8);
                tempBuffer[1] = (Byte)((Adress & 0x00FF));

                // CHIPSELECT_ENABLE without DISABLE keeps chip select asserted, so the extra bit
                // and the data read stay inside the same framed access.
                ErrorCode = _myFtdiDevice.ftdi_SPI_WriteDevice(Handle, tempBuffer, 16, ref OutputTransfered, SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_SIZE_IN_BITS | SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_CHIPSELECT_ENABLE);
                if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
            #endregion
            #region Clock "Read" cycle
                // A single clocked bit between the address and the data; its value is never
                // examined, and only the 32-bit read that follows is checked and copied.
                ErrorCode = _myFtdiDevice.ftdi_SPI_ReadDevice(Handle, ReceiveBuffer, 1, ref InputTransfered, SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_SIZE_IN_BITS | SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_CHIPSELECT_ENABLE);
                if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
            #endregion
            #region Reading Data
                // Reset so the length check below counts only the data phase.
                InputTransfered = 0;
                ErrorCode = _myFtdiDevice.ftdi_SPI_ReadDevice(Handle, ReceiveBuffer, 32, ref InputTransfered, SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_SIZE_IN_BITS | SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_CHIPSELECT_ENABLE | SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_CHIPSELECT_DISABLE);
                if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
            #endregion
            #region Check Length Read
                // The count is in bits, so anything other than 32 (four full bytes) is reported as
                // READ_REGISTER.
                if (InputTransfered != 32) return ERRORS.READ_REGISTER;
            #endregion
            #region Setting Received Array
                OutputBuffer = new Byte[4];
                Array.Copy(ReceiveBuffer, OutputBuffer, OutputBuffer.Length);
            #endregion

                return ErrorCode;
            }
            /// <summary>
            /// Writes one 32-bit register: chip select to DBUS4 active low, a 16-bit address with
            /// bit 15 set, then InputBuffer's bits with chip select released at the end. A short
            /// address phase, or a data phase that is not exactly 32 bits, returns WRITE_REGISTER,
            /// so InputBuffer must be 4 bytes. A buffer of any other length is still passed to
            /// SPI_Write before the count is checked.
            /// </summary>
            private static UInt32 write(IntPtr Handle, UInt32 Adress, Byte[] InputBuffer)
            {
                SD_FTDI _myFtdiDevice = new SD_FTDI();
                SD_FTDI.CHANNEL_CONFIG channelConfig = new SD_FTDI.CHANNEL_CONFIG();
                UInt32 ErrorCode = ERRORS.UNKNOWN;
                Byte[] tempBuffer = new Byte[2];
                UInt32 OutputTransfered = 0;

            #region Format Setup
                channelConfig.configOption = SD_FTDI.FT2232H_DEFINES.SPI_CONFIG_OPTION_CS_DBUS4 | SD_FTDI.FT2232H_DEFINES.SPI_CONFIG_OPTION_CS_ACTIVELOW;
                ErrorCode = _myFtdiDevice.ftdi_SPI_ChangeCS(Handle, channelConfig.configOption);
                if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
            #endregion
            #region Sending Write request by channel A
                // Example: address 0x0010 becomes 0x80, 0x10; the set top bit marks the access as
                // a write.
                tempBuffer[0] = (Byte)(((Adress & 0xFF00) >> 8 | 0x80));
                tempBuffer[1] = (Byte)((Adress & 0x00FF));

                ErrorCode = _myFtdiDevice.ftdi_SPI_WriteDevice(Handle, tempBuffer, 16, ref OutputTransfered, SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_SIZE_IN_BITS | SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_CHIPSELECT_ENABLE);
                if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
                // The address phase must report all 16 bits before any data is sent.
                if (OutputTransfered != 16) return ERRORS.WRITE_REGISTER;
            #endregion
            #region Writing Data
                OutputTransfered = 0;
                // Length in bits is the byte count shifted left by 3, so 4 bytes give 32.
                ErrorCode = _myFtdiDevice.ftdi_SPI_WriteDevice(Handle, InputBuffer, (UInt32)(InputBuffer.Length << 3), ref OutputTransfered, SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_SIZE_IN_BITS | SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_CHIPSELECT_ENABLE | SD_FTDI.FT2232H_DEFINES.SPI_TRANSFER_OPTIONS_CHIPSELECT_DISABLE);
                if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
            #endregion
            #region Check Length Write
                if (OutputTransfered != 32) return ERRORS.WRITE_REGISTER;
            #endregion

                return ErrorCode;
            }
            #endregion
            #region Identification
            #region getPartNumber
            /// <summary>
            /// Returns the 4 raw bytes of register 0x00; getE1UCDeviceFirmware assembles them most
            /// significant first.
            /// </summary>
            public UInt32 getPartNumber(IntPtr Handle, ref byte[] PartNumber)
            {
                return read(Handle, REGISTER_ADRESS.REG_PART_NUMBER, ref PartNumber);
            }
            #endregion
            #region getVersionNumber
            /// <summary>
            /// Reads register 0x01 once and copies its leading VersionNumber.Length bytes, so a
            /// caller array longer than 4 makes Array.Copy throw. When the read fails, the copy
            /// still runs, from the zero-filled local array.
            /// </summary>
            public UInt32 getVersionNumber(IntPtr Handle, ref byte[] VersionNumber)
            {
                byte[] tempBuff = new byte[4];
                UInt32 ReturnCode = ERRORS.UNKNOWN;

                // getting both version and revision at the same time
                ReturnCode = read(Handle, REGISTER_ADRESS.REG_VERSION_REVISION, ref tempBuff);
                Array.Copy(tempBuff, VersionNumber, VersionNumber.Length);
                return ReturnCode;
            }
            #endregion
            #region getRevisionNumber
            /// <summary>
            /// Same register as getVersionNumber, but copying from byte 2, so a 2-byte array takes
            /// bytes 2 and 3. Example: register bytes 00 01 00 05 give version 00 01 and revision
            /// 00 05.
            /// </summary>
            public UInt32 getRevisionNumber(IntPtr Handle, ref byte[] RevisionNumber)
            {
                byte[] tempBuff = new byte[4];
                UInt32 ReturnCode = ERRORS.UNKNOWN;

                ReturnCode = read(Handle, REGISTER_ADRESS.REG_VERSION_REVISION, ref tempBuff);
                Array.Copy(tempBuff, 2, RevisionNumber, 0, RevisionNumber.Length);
                return ReturnCode;
            }
            #endregion
            #region getSerialNumberLow
            /// <summary>
            /// Raw bytes of register 0x02; callers combine them most significant first into the
            /// lower 32 bits of the board serial.
            /// </summary>
            public UInt32 getSerialNumberLow(IntPtr Handle, ref byte[] SerialNumberLow)
            {
                return read(Handle, REGISTER_ADRESS.REG_LOW_SERIAL_NUMBER, ref SerialNumberLow);
            }
            #endregion
            #region getSerialNumberHigh
            /// <summary>
            /// Raw bytes of register 0x03, which form the upper 32 bits of the board serial.
            /// </summary>
            public UInt32 getSerialNumberHigh(IntPtr Handle, ref byte[] SerialNumberHigh)
            {
                return read(Handle, REGISTER_ADRESS.REG_HIGH_SERIAL_NUMBER, ref SerialNumberHigh);
            }
            #endregion
            #endregion
            #region StatesCardControls
            #region structure
            /// <summary>
            /// Decoded card-control register (0x04). ro_ fields come only from reads.
            /// setStatesCardControls encodes the test LED, the direction, the impedance flags, the
            /// rw0c flags and both FIFO nibbles. The two reset flags reach the register only
            /// through the low bit of those nibbles.
            /// </summary>
            public struct CARD_CONTROLS
            {
                #region Input Value
                // Heart Beat LED ( +- 1Hz )
                public bool ro_HeartBeat;
                // Test LED ( Fast Blinking )
                public bool rw_TestLed;
                // Bus mode enable
                public bool ro_StandAlone;
                // Not Ready ( Start up process )
                public bool ro_NvBusy;
                // Address card from switch
                public byte ro_CardAdress;

                // Input Impedance = 120 Ohm
                public bool rw_Impedance120;
                // Input Impedance = 2000 Ohm
                public bool rw_ImpedanceHi;
                // C2S AXI Fifo error - clear on write '1'
                public bool rw0c_C2SFifoOverRun;
                // C2S AXI Fifo full
                public bool ro_C2SFifoFull;
                // C2S AXI Fifo - assert and disasert reset
                public bool rw_C2SFifoReset;
                // S2C Fifo error - clear on write '1'
                public bool rw0c_S2CFifoUnderRun;
                // S2C Fifo Empty
                public bool ro_S2CFifoEmpty;
                // S2C Fifo - assert and disasert reset
                public bool rw_S2CFifoReset;

                // Buffer depth in USB FPGA resource (Control Port)
                public byte rw_BoardToHostFifo;
                // Buffer depth in USB FPGA resource (Control Port)
                public byte rw_HostToBoardFifo;
            #endregion
                #region Generic value
                // 1 : Fifo Transfert enabled
                public bool rw_usbFifoDirection;
#endregion

                /// <summary>
                /// Sets every field to false or zero, the same state a newly created struct has.
                /// </summary>
                public void Zero()
                {
                    this.ro_HeartBeat = false;
                    this.rw_TestLed = false;
                    this.ro_NvBusy = false;
                    this.ro_StandAlone = false;
                    this.ro_CardAdress = 0x00;

                    this.rw_Impedance120 = false;
                    this.rw_ImpedanceHi = false;
                    this.rw0c_C2SFifoOverRun = false;
                    this.ro_C2SFifoFull = false;
                    this.rw_C2SFifoReset = false;
                    this.rw0c_S2CFifoUnderRun = false;
                    this.ro_S2CFifoEmpty = false;
                    this.rw_S2CFifoReset = false;
                    this.rw_BoardToHostFifo = 0x00;
                    this.rw_HostToBoardFifo = 0x00;
                    this.rw_usbFifoDirection = false;
                }
            }
            #endregion
            #region methodes
            /// <summary>
            /// Raw overload: the 4 bytes of register 0x04, undecoded, in the byte order that the
            /// decoded overload's field comments use.
            /// </summary>
            public UInt32 getStatesCardControls(IntPtr Handle, ref byte[] CardControls)
            {
                return read(Handle, REGISTER_ADRESS.REG_STATE_CARD_CONTROLS, ref CardControls);
            }

            /// <summary>
            /// Decodes register 0x04; on a failed read the struct keeps its previous values.
            /// Example: bytes 80 05 44 21 give heartbeat on, card address 1, stand-alone set, busy
            /// clear, direction set, C2S full set, BoardToHostFifo 2 and HostToBoardFifo 1.
            /// </summary>
            public UInt32 getStatesCardControls(IntPtr Handle, ref CARD_CONTROLS CardControls)
            {
                byte[] Control = new byte[4];
                UInt32 ReturnCode = ERRORS.UNKNOWN;

                ReturnCode = read(Handle, REGISTER_ADRESS.REG_STATE_CARD_CONTROLS, ref Control);

                if (ReturnCode != ERRORS.SUCCESS) return ReturnCode;

                //	Byte 0:
                // bit7 : Heart beat
                CardControls.ro_HeartBeat = (((Control[0] & 0x80) == 0x00) ? false : true);

                //  Byte 1:
                // bit3 : Not ready
                // bit2 : Bus mode Ready
                // bit1..0 : Card Adress
                CardControls.ro_NvBusy          = (((Control[1] & 0x08) == 0x00) ? false : true);
                CardControls.ro_StandAlone      = (((Control[1] & 0x04) == 0x00) ? false : true);
                CardControls.ro_CardAdress      = (byte)(Control[1] & 0x03);

                //	Byte 2:
                // bit7 : Internal LED test ON/OFF
                // bit6 : Fifo transfer direction
                // bit5 : Impedance 120 Ohm
                // bit4 : Impedance high
                // bit3 : Overun happen in C2S fifo
                // bit2 : C2S fifo full
                // bit1 : Underrun happen in S2C fifo
                // bit0 : S2C fifo empty
                CardControls.rw_TestLed         = (((Control[2] & 0x80) == 0x00) ? false : true);
                CardControls.rw_usbFifoDirection		= (((Control[2] & 0x40) == 0x00) ? false : true);
                
                CardControls.rw_Impedance120            = (((Control[2] & 0x20) == 0x00) ? false : true);
                CardControls.rw_ImpedanceHi             = (((Control[2] & 0x10) == 0x00) ? false : true);

                CardControls.rw0c_C2SFifoOverRun		= (((Control[2] & 0x08) == 0x00) ? false : true);
                CardControls.ro_C2SFifoFull				= (((Control[2] & 0x04) == 0x00) ? false : true);
                // The reset flags overlap the FIFO nibbles: bit 4 of byte 3 is the low bit of
                // BoardToHostFifo and bit 0 the low bit of HostToBoardFifo, so a depth value of 3
                // also reads as reset asserted.
                CardControls.rw_C2SFifoReset			= (((Control[3] & 0x10) == 0x00) ? false : true);

                CardControls.rw0c_S2CFifoUnderRun		= (((Control[2] & 0x02) == 0x00) ? false : true);
                CardControls.ro_S2CFifoEmpty			= (((Control[2] & 0x01) == 0x00) ? false : true);
                CardControls.rw_S2CFifoReset			= (((Control[3] & 0x01) == 0x00) ? false : true);

                //	Byte 3:
                // bit7..4 : Board to host fifo
                // bit3..0 : Host to board fifo
                CardControls.rw_BoardToHostFifo			= (byte)((Control[3] & 0xF0) >> 4);
                // Example: byte 3 = 0x21 gives BoardToHostFifo 2 and HostToBoardFifo 1, with C2S
                // reset clear and S2C reset set.
                CardControls.rw_HostToBoardFifo			= (byte)((Control[3] & 0x0F));

                return ReturnCode;
            }

            /// <summary>
            /// Raw overload; BufferToWrite must be exactly 4 bytes or write returns WRITE_REGISTER.
            /// </summary>
            public UInt32 setStatesCardControls(IntPtr Handle, byte[] BufferToWrite)
            {
                return write(Handle, REGISTER_ADRESS.REG_STATE_CARD_CONTROLS, BufferToWrite);
            }

            /// <summary>
            /// Builds bytes 2 and 3 only. Bytes 0 and 1, and byte 2's read-only full and empty
            /// bits, are sent as 0. Heartbeat, stand-alone, busy, the address and the two reset
            /// flags are not encoded from their own fields.
            /// </summary>
            public UInt32 setStatesCardControls(IntPtr Handle, CARD_CONTROLS CardControls)
            {
                byte[] Control = new Byte[4];

                // A new array is already zero, so each else branch below leaves its bit at 0 and
                // only the if branches change anything.
                for (int i = 0; i < Control.Length; i++) Control[i] = 0x00;

                //	Byte 2:
                // bit7 : Test LED
                // bit6 : Fifo transfer direction
                // bit5 : Impedance 120 Ohm
                // bit4 : Impedance high
                // bit3 : C2S fifo overrun (clear)
                // bit1 : S2C fifo underrun (clear)
                if (CardControls.rw_TestLed)
                    Control[2] |= 0x80;
                else
                    Control[2] &= 0x7F;	//	Test LED



                if (CardControls.rw_usbFifoDirection)
                    Control[2] |= 0x40;
                else
                    Control[2] &= 0xBF;


                if (CardControls.rw_Impedance120)
                    Control[2] |= 0x20;
                else
                    Control[2] &= 0xDF;
                if (CardControls.rw_ImpedanceHi)
                    Control[2] |= 0x10;
                else
                    Control[2] &= 0xEF;

                // Writing back a set rw0c flag writes a 1, which the field comments describe as a
                // clear. Any caller that reads, modifies and writes this struct therefore clears a
                // latched overrun or underrun.
                if (CardControls.rw0c_C2SFifoOverRun)
                    Control[2] |= 0x08;
                else
                    Control[2] &= 0xF7;

                if (CardControls.rw0c_S2CFifoUnderRun)
                    Control[2] |= 0x02;
                else
                    Control[2] &= 0xFD;
                // Example: BoardToHostFifo 2 and HostToBoardFifo 1 give 0x21. Values above 15 lose
                // their high bits, so 17 encodes as 1.
                Control[3] = (byte)(((CardControls.rw_BoardToHostFifo << 4) & 0xF0) | (CardControls.rw_HostToBoardFifo & 0x0F));
                return write(Handle, REGISTER_ADRESS.REG_STATE_CARD_CONTROLS, Control);
            }
            #endregion
            #endregion
            #region SystemName
            // Adress register = 0x05..08
            // Control read and write
            // Char available = 4 * 4 Bytes  = 16
                #region SystemName1
            public UInt32 getSystemName1(IntPtr Handle, ref byte[] SystemName)
            {
                // Each of the four name registers holds 4 bytes; getE1UCSystemName and
                // setE1UCSystemName move them together as one 16-character name.
                return read(Handle, REGISTER_ADRESS.REG_SYSTEM_NAME_1, ref SystemName);
            }

            public UInt32 setSystemName1(IntPtr Handle, byte[] SystemName)
            {
                return write(Handle, REGISTER_ADRESS.REG_SYSTEM_NAME_1, SystemName);
            }
            #endregion
                #region SystemName2
            public UInt32 getSystemName2(IntPtr Handle, ref byte[] SystemName)
            {
                return read(Handle, REGISTER_ADRESS.REG_SYSTEM_NAME_2, ref SystemName);
            }

            public UInt32 setSystemName2(IntPtr Handle, byte[] SystemName)
            {
                return write(Handle, REGISTER_ADRESS.REG_SYSTEM_NAME_2, SystemName);
            }
            #endregion
                #region SystemName3
            public UInt32 getSystemName3(IntPtr Handle, ref byte[] SystemName)
            {
                return read(Handle, REGISTER_ADRESS.REG_SYSTEM_NAME_3, ref SystemName);
            }

            public UInt32 setSystemName3(IntPtr Handle, byte[] SystemName)
            {
                return write(Handle, REGISTER_ADRESS.REG_SYSTEM_NAME_3, SystemName);
            }
            #endregion
                #region SystemName4
            public UInt32 getSystemName4(IntPtr Handle, ref byte[] SystemName)
            {
                return read(Handle, REGISTER_ADRESS.REG_SYSTEM_NAME_4, ref SystemName);
            }

            public UInt32 setSystemName4(IntPtr Handle, byte[] SystemName)
            {
                return write(Handle, REGISTER_ADRESS.REG_SYSTEM_NAME_4, SystemName);
            }
            #endregion
            #endregion
            #region LowTideMark
            // Adress register = 0x09
            // Control read and write
            public UInt32 getLowTideMark(IntPtr Handle, ref byte[] Mark)
            {
                // Mark is replaced by the array read returns. If the read fails early, Mark
                // becomes the zero-filled local array instead of keeping the caller's.
                byte[] Control = new byte[4];
                UInt32 ReturnCode = ERRORS.UNKNOWN;
                ReturnCode = read(Handle, REGISTER_ADRESS.REG_LOW_TIDE, ref Control);
                Mark = Control;
                return ReturnCode;
            }

            /// <summary>
            /// Writes 0xFF to all four bytes of register 0x09; the API exposes this as
            /// resetLowTide.
            /// </summary>
            public UInt32 setLowTideMark(IntPtr Handle)
            {
                byte[] Control = new Byte[4];
                
                UInt32 ReturnCode = ERRORS.UNKNOWN;

                for (int i = 0; i < Control.Length; i++) Control[i] = 0xFF;

                ReturnCode = write(Handle, REGISTER_ADRESS.REG_LOW_TIDE, Control);

                return ReturnCode;
            }
#endregion
            #region StreamControls
            /// <summary>
            /// Register access for one stream's control word at 0x10 + (offset &amp; 0x0F), the
            /// REG_STREAM_CONTROL base. Example: stream 5 uses 0x15, and stream 21 wraps to 0x15 as
            /// well.
            /// </summary>
            public class StreamControls
            {
                #region index BASE et structure
                /// <summary>
                /// Starts at 0 like any unassigned field, so the ORs in the constructor build the
                /// whole address.
                /// </summary>
                private uint _adress;
                public StreamControls(byte offsetAdress)
                {
                    offsetAdress &= 0x0F;
                    _adress |= (1 << 4);
                    _adress |= offsetAdress;
                }

                public struct STRUCT_STREAM_CONTROLS
                {
                    public bool rw_ExternalClock;
                    public bool rw_Bypass;
                    public bool rw_DisableOutput;
                    public bool rw_USBEnable;
                    public byte rw_Framing;
                    public byte ro_E1NumberID;
                }
                #endregion
                #region methods
                /// <summary>
                /// Raw overload returning the register's 4 bytes undecoded.
                /// </summary>
                public UInt32 getStreamControls(IntPtr Handle, ref byte[] Stream_Controls)
                {
                    return read(Handle, _adress, ref Stream_Controls);
                }

                /// <summary>
                /// Decodes byte 3 for the E1 id and byte 2 for the control bits; on a failed read
                /// the struct keeps its previous values.
                /// </summary>
                public UInt32 getStreamControls(IntPtr Handle, ref STRUCT_STREAM_CONTROLS StreamControls)
                {
                    byte[] Control = new Byte[4];
                    UInt32 ReturnCode = ERRORS.UNKNOWN;
                    ReturnCode = read(Handle, _adress, ref Control);

                    if (ReturnCode != ERRORS.SUCCESS) return ReturnCode;

                    //	Byte 3:																	
                    // bit7 : N/A														
                    // bit6 : N/A														
                    // bit5 : N/A														
                    // bit4 : N/A														
                    // bit3..0 : E1 stream number id										
                    StreamControls.ro_E1NumberID			= (byte)(Control[3] & 0x0F);

                    //	Byte 2:																
                    // bit7 : Port E1 "External Clock"				
                    // bit6 : Port E1 "Bypass"					
                    // bit5 : Port E1 "Stream Disable"				
                    // bit4 : Port E1 "USB Capture Enable"
                    // bit3..0 : Port E1 "Default Framing format sequence"	
                    // default = 0xF. Framing selected (if available * See errors register), clic conf on panel to control a framing
                    StreamControls.rw_ExternalClock		= (((Control[2] & 0x80) == 0x00) ? false : true);
                    StreamControls.rw_Bypass			= (((Control[2] & 0x40) == 0x00) ? false : true);
                    StreamControls.rw_DisableOutput		= (((Control[2] & 0x20) == 0x00) ? false : true);

                    // 1 is Usb capture enable
                    StreamControls.rw_USBEnable       = ((Control[2] & 0x10) == 0x00);
            
                    StreamControls.rw_Framing			= (byte)(Control[2] & 0x0F);
            
                    return ReturnCode;
                }

                public UInt32 setStreamControls(IntPtr Handle, byte[] BufferToWrite)
                {
                    return write(Handle, _adress, BufferToWrite);
                }

                /// <summary>
                /// Builds byte 2 only, so byte 3, including the E1 id, is sent as 0. Here
                /// rw_USBEnable true sets bit 4, whereas getStreamControls yields true for a clear
                /// bit. Code that reads this struct, edits it and writes it back must therefore
                /// assign rw_USBEnable explicitly, as InitDataTransfer and EndDataTransfer do.
                /// </summary>
                public UInt32 setStreamControls(IntPtr Handle, STRUCT_STREAM_CONTROLS StreamControls)
                {
                    byte[] Control = new Byte[4];

                    for (int i = 0; i < Control.Length; i++) Control[i] = 0x00;

                    //	Byte 3:
                    // bit7 : N/A
                    // bit6 : N/A
                    // bit5 : N/A
                    // bit4 : N/A
                    // bit3..0 : N/A

                    //	Byte 2:
                    // bit7 : Port E1 "External Clock"
                    // bit6 : Port E1 "Bypass"
                    // bit5 : Port E1 "Stream Disable"
                    // bit4 : Port E1 "Capture USB Enable"
                    // bit3..0 : Port E1 "Framing format sequence"
                    if (StreamControls.rw_ExternalClock)
                        Control[2] |= 0x80;
                    else
                        Control[2] &= 0x7F;

                    if (StreamControls.rw_Bypass)
                        Control[2] |= 0x40;
                    else
                        Control[2] &= 0xBF;

                    if (StreamControls.rw_DisableOutput)
                        Control[2] |= 0x20;
                    else
                        Control[2] &= 0xDF;

                    if (StreamControls.rw_USBEnable)
                        Control[2] |= 0x10;
                    else
                        Control[2] &= 0xEF;

                    // Framing fills the low nibble of byte 2; e.g. external clock on with framing
                    // 0x0F gives 0x8F.
                    Control[2] |= (byte)(StreamControls.rw_Framing & 0x0F);

                    return write(Handle, _adress, Control);
                }
                #endregion
            }
            #endregion
            #region RxStatus
            /// <summary>
            /// Receive status at 0x800 + (offset &amp; 0x0F), the REG_RX_STATUS base. There is no
            /// set method, so this register is only read.
            /// </summary>
            public class RxStatus
            {
                #region index BASE et structure
                private uint _adress;
                public RxStatus(byte offsetAdress)
                {
                    offsetAdress &= 0x0F;
                    _adress |= (0x0001 << 11);
                    _adress |= offsetAdress;
                }

                public struct STRUCT_RX_STATUS
                {
                    public byte ro_FramingDetected;
                    public bool ro_A1S;
                    public bool ro_LOF;
                    public bool ro_LOS;
                    public bool ro_EnabledAndActive;
                }
                #endregion
                #region methodes

                public uint getRxStatus(IntPtr Handle, ref byte[] RxStatus)
                {
                    return read(Handle, _adress, ref RxStatus);
                }

                /// <summary>
                /// On a failed read the struct keeps its previous values. On success, byte 3 gives
                /// the line flags and the enabled bit, and byte 2 gives the framing nibble.
                /// </summary>
                public uint getRxStatus(IntPtr Handle, ref STRUCT_RX_STATUS RxStatus)
                {
                    byte[] RX = new byte[4];
                    UInt32 ReturnCode = ERRORS.UNKNOWN;
                    ReturnCode = read(Handle, _adress, ref RX);

                    if (ReturnCode != ERRORS.SUCCESS) return ReturnCode;

                    //	Byte 3:
                    // bit7 : N/A
                    // bit6 : A1S
                    // bit5 : LOF
                    // bit4 : LOS
                    RxStatus.ro_A1S				= (((RX[3] & 0x40) == 0x00) ? false : true);
                    RxStatus.ro_LOF				= (((RX[3] & 0x20) == 0x00) ? false : true);
                    RxStatus.ro_LOS				= (((RX[3] & 0x10) == 0x00) ? false : true);
                    // bit3..1 : N/A

                    // bit0 : Port E1 "Enable and active"
                    RxStatus.ro_EnabledAndActive= (((RX[3] & 0x01) == 0x00) ? false : true);

                    //	Byte 2:
                    // bit3..0 : Framing format sequence detected (see error reg to know when)
                    RxStatus.ro_FramingDetected	= (byte)(RX[2] & 0x0F);

                    // Example: byte 3 = 0x31 gives LOF and LOS set, A1S clear, and
                    // enabled-and-active set.
                    return ReturnCode;

                }
                #endregion
            }
            #endregion
            #region MatrixControl
            /// <summary>
            /// Matrix register at 0x200 + (offset &amp; 0x0F); the offset is the destination
            /// stream.
            /// </summary>
            public class MatrixControl
            {
                #region index BASE et structure
                private uint _adress;
                public MatrixControl(byte offsetAdress)
                {
                    offsetAdress &= 0x0F;
                    _adress |= (1 << 9);
                    _adress |= offsetAdress;
                }

                public struct STRUCT_MATRIX_STATUS
                {
                    public bool rw_StreamOutputEmpty;
                    public byte rw_E1NumberSource;
                    public byte ro_E1NumberID;
                }
                #endregion
                #region methods

                public UInt32 getMatrixControl(IntPtr Handle, ref byte[] MatrxControls)
                {
                    return read(Handle, _adress, ref MatrxControls);
                }

                /// <summary>
                /// Byte 3 gives the register's own E1 id, and byte 2 gives the output-empty flag
                /// and the source stream.
                /// </summary>
                public UInt32 getMatrixControl(IntPtr Handle, ref STRUCT_MATRIX_STATUS MatrixControls)
                {
                    byte[] Matrix = new Byte[4];
                    UInt32 ReturnCode = ERRORS.UNKNOWN;
                    ReturnCode = read(Handle, _adress, ref Matrix);

                    if (ReturnCode != ERRORS.SUCCESS) return ReturnCode;

                    //	Byte 3:																	
                    // bit7 : N/A														
                    // bit6 : N/A														
                    // bit5 : N/A														
                    // bit4 : N/A														
                    // bit3..0 : E1 stream number id										
                    MatrixControls.ro_E1NumberID = (byte)(Matrix[3] & 0x0F);

                    // bit7 : Port output empty stream "STREAM 16" ( data to PC )		
                    MatrixControls.rw_StreamOutputEmpty = (((Matrix[2] & 0x80) == 0x00) ? false : true);

                    // bit3..0 : select E1 number without grooming							
                    MatrixControls.rw_E1NumberSource = (byte)(Matrix[2] & 0x0F);

                    return ReturnCode;


                }

                public UInt32 setMatrixControl(IntPtr Handle, byte[] BufferToWrite)
                {
                    return write(Handle, _adress, BufferToWrite);
                }

                /// <summary>
                /// Only byte 2 is built (bit 7 for empty, bits 3..0 for the source); the other
                /// bytes stay 0 from the new array. Example: source 6 with empty off gives byte 2 =
                /// 0x06.
                /// </summary>
                public UInt32 setMatrixControl(IntPtr Handle, STRUCT_MATRIX_STATUS MatrixControls)
                {
                    byte[] Matrix = new Byte[4];
                    
                    //	Byte 3:																	
                    // bit7 : N/A														
                    // bit6 : N/A														
                    // bit5 : N/A														
                    // bit4 : N/A														
                    // bit3..0 : N/A		
                    //	Byte 2: 																
                    // bit7 : Port output empty stream		
                    if (MatrixControls.rw_StreamOutputEmpty)
                        Matrix[2] |= 0x80;
                    else
                        Matrix[2] &= 0x7F;

                    // bit3..0 : E1 number valid                   										
                    Matrix[2] |= (byte)(MatrixControls.rw_E1NumberSource & 0x0F);

                    return write(Handle, _adress, Matrix);
                }
                #endregion
            }
            #endregion
            #region GroomingControl
            /// <summary>
            /// Grooming register at 0x300 + (offset &amp; 0x1F), one per destination timeslot from
            /// 0 to 31. Offsets above 31 wrap, so 33 addresses 0x301.
            /// </summary>
            public class GroomingControl
            {
                #region index BASE et structure
                private uint _adress;
                public GroomingControl(byte offsetAdress)
                {
                    offsetAdress &= 0x1F;
                    _adress |= (3 << 8);
                    _adress |= offsetAdress;
                }

                public struct STRUCT_GROOMING_CONTROLS
                {
                    public byte rw_IdleByte;
                    public byte rw_TimeslotDestination;
                    public bool rw_TimeslotDestinationEmpty;
                    public byte rw_TimeslotSource;
                    public byte rw_E1NumberID;
                }
                #endregion

                #region methods
                public UInt32 getGroomingControl(IntPtr Handle, ref byte[] GroomingControl)
                {
                    return read(Handle, _adress, ref GroomingControl);
                }

                /// <summary>
                /// Byte 0 is the idle byte, byte 1 the destination timeslot in bits 4..0, byte 2
                /// the destination-empty flag in bit 7 and the source timeslot in bits 4..0, and
                /// byte 3 the E1 id in bits 3..0.
                /// </summary>
                public UInt32 getGroomingControl(IntPtr Handle, ref STRUCT_GROOMING_CONTROLS GroomingControl)
                {
                    byte[] Grooming = new Byte[4];
                    UInt32 ReturnCode = ERRORS.UNKNOWN;
                    ReturnCode = read(Handle, _adress, ref Grooming);

                    if (ReturnCode != ERRORS.SUCCESS) return ReturnCode;

                    //	Byte 3:																	
                    // bit7 : N/A														
                    // bit6 : N/A														
                    // bit5 : N/A														
                    // bit4 : N/A														
                    // bit3..0 : E1 stream number id										
                    GroomingControl.rw_E1NumberID			= (byte)(Grooming[3] & 0x0F);

                    //	Byte 2:																	
                    // bit7 : Destination TS empty										
                    // bit6..5 : N/A														
                    // bit4..0 : TS Source													
                    GroomingControl.rw_TimeslotSource		= (byte)(Grooming[2] & 0x1F);

                    //	Byte 1:																	
                    // bit7..5 : N/A														
                    // bit4..0 : TS Destination												
                    GroomingControl.rw_TimeslotDestinationEmpty		= (((Grooming[2] & 0x80) == 0x00) ? false : true);
                    // The empty flag is taken from bit 7 of byte 2, the same place
                    // setGroomingControl writes it.
                    GroomingControl.rw_TimeslotDestination			= (byte)(Grooming[1] & 0x1F);

                    //	Byte 0:																	
                    // bit7..0 : Idle byte													
                    GroomingControl.rw_IdleByte               = Grooming[0];

                    return ReturnCode;
                }

                public UInt32 setGroomingControl(IntPtr Handle, byte[] BufferToWrite)
                {
                    return write(Handle, _adress, BufferToWrite);
                }

                /// <summary>
                /// Example: E1 id 2, source 5, destination 9, empty off and idle 0xFF give bytes FF
                /// 09 05 02, listed from byte 0 to byte 3.
                /// </summary>
                public UInt32 setGroomingControl(IntPtr Handle, STRUCT_GROOMING_CONTROLS GroomingControl)
                {
                    byte[] Grooming = new Byte[4];

                    for (int i = 0; i < Grooming.Length; i++) Grooming[i] = 0x00;
                    //	Byte 3:																	
                    // bit7..4 : N/A														
                    // bit3..0 : E1 stream number id														
                    Grooming[3] |= (byte)(GroomingControl.rw_E1NumberID & 0x0F);

                    //	Byte 2:																	
                    // bit7 : Destination TS empty			
                    // bit6..5 : N/A														
                    // bit4..0 : TS Source				
                    Grooming[2] |= (byte)(GroomingControl.rw_TimeslotSource & 0x1F);

                    if (GroomingControl.rw_TimeslotDestinationEmpty)
                        Grooming[2] |= 0x80;
                    else
                        Grooming[2] &= 0x7F;

                    //	Byte 1:																	
                    // bit7..5 : N/A														
                    // bit4..0 : TS Destination												
                    Grooming[1] |= (byte)(GroomingControl.rw_TimeslotDestination & 0x1F);

                    //	Byte 0:																	
                    // bit7..0 : Idle byte													
                    Grooming[0] = GroomingControl.rw_IdleByte;

                    return write(Handle, _adress, Grooming);
                }
                #endregion
            }
            #endregion
            #region REGISTER_ADRESS
            /// <summary>
            /// Bases of the register map. The nested classes OR a per-stream or per-timeslot offset
            /// into the last four.
            /// </summary>
            private struct REGISTER_ADRESS
            {
                public const UInt32 REG_PART_NUMBER = 0x00;
                public const UInt32 REG_VERSION_REVISION = 0x01;
                public const UInt32 REG_LOW_SERIAL_NUMBER = 0x02;
                public const UInt32 REG_HIGH_SERIAL_NUMBER = 0x03;
                public const UInt32 REG_STATE_CARD_CONTROLS = 0x04;
                public const UInt32 REG_SYSTEM_NAME_1 = 0x05;
                public const UInt32 REG_SYSTEM_NAME_2 = 0x06;
                public const UInt32 REG_SYSTEM_NAME_3 = 0x07;
                public const UInt32 REG_SYSTEM_NAME_4 = 0x08;
                public const UInt32 REG_LOW_TIDE = 0x09;

                public const UInt32 REG_STREAM_CONTROL = 0x0010;
                public const UInt32 REG_RX_STATUS = 0x0800;
                public const UInt32 REG_MATRIX_CONTROL = 0x0200;
                public const UInt32 REG_GROOMING_CONTROL = 0x0300;
            }
            #endregion
        }
        #endregion
        #endregion
        // Function E1UC API
        #region Global Variables
        public List<SYSTEM_E1UC_USB> E1UC = new List<SYSTEM_E1UC_USB>();
        #endregion


        #region Function prototype
        #region List Management
        /// <summary>
        /// Rebuilds the E1UC list in two passes. The first scans every enumerated channel, keeps
        /// those whose name contains "E1UC", and pairs channels with the same 8-character serial
        /// into cards. The second opens each card's control port once per address from 0 to 3,
        /// reads its address and 64-bit board serial, and appends the card to the system with that
        /// serial when the address matches the pass. The first failure returns its code with the
        /// list left empty.
        /// </summary>
        public uint createListE1UCDevice()
        {
            DEV_INFO[] PORT = new DEV_INFO[2];
            List<E1UC_CARD> ListCard = new List<E1UC_CARD>();
            E1UC_CARD CARD = new E1UC_CARD();
            SD_FTDI.DEVICE_INFORMATIONS[] Device = new SD_FTDI.DEVICE_INFORMATIONS[2];
            uint ErrorCode = ERRORS.UNKNOWN;
            uint i=0, j=0;
            #region TWO PORTS : CONTROL & DATA
            uint NumDevices = 0;
            #endregion

            // Cleared first, so a failed scan leaves no systems behind.
            E1UC.Clear();
            #region Read USB port connected on the computer
                lock (CS_locker)
                {
                    // Counts libMPSSE channels; each index below is used both for the detail query
                    // and, later, to open the SPI channel.
                    ErrorCode = _MyFtdiDevice.ftdi_EnumerateDevice(ref NumDevices);
                }
            if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
            #endregion
            #region Scan Port and extract 2 port by board
            for (i = 0; i < NumDevices; i++)
            {
                lock (CS_locker)
                {
                    ErrorCode = _MyFtdiDevice.ftdi_getDeviceInformation(i, ref Device[0]);
                }
                if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
                #region Adding new port in the coputer if it has been plugged of unplugged
                // TrimEnd strips the NUL padding of the fixed 100- and 5-byte buffers.
                PORT[0].DeviceName = System.Text.Encoding.ASCII.GetString(Device[0].byteName).TrimEnd('\0');
                PORT[0].Channel = System.Text.Encoding.ASCII.GetString(Device[0].byteChannel).TrimEnd('\0');
                PORT[0].LocationID = Device[0].uiLocID;
                // The 10 serial bytes decode to 10 characters, one per byte, so Substring(0, 8)
                // always succeeds and keeps the first eight as the pairing key.
                PORT[0].SerialNumber = System.Text.Encoding.ASCII.GetString(Device[0].byteSerialNumber).Substring(0, 8);
                PORT[0].DeviceIndex = Device[0].uiDevIndex;

                // Channels whose name lacks "E1UC" are skipped; Contains compares ordinally, so
                // the match is case-sensitive.
                if (PORT[0].DeviceName.Contains("E1UC"))
                {
                    bool Exist = false;
                    // If a card already holds a port with this key, the new port fills the other
                    // slot: a match on Control makes it Data, and a match on Data makes it
                    // Control, whatever its channel letter.
                    for (j = 0; j < ListCard.Count; j++)
                    {
                        if (ListCard[(int)j].Control.SerialNumber == PORT[0].SerialNumber)
                        {
                            CARD.Control = ListCard[(int)j].Control;
                            PORT[0].TransferData = true;
                            CARD.Data = PORT[0];
                            ListCard[(int)j] = CARD;
                            Exist = true;
                            break;
                        }
                        else if (ListCard[(int)j].Data.SerialNumber == PORT[0].SerialNumber)
                        {
                            CARD.Data = ListCard[(int)j].Data;
                            PORT[0].TransferData = false;
                            CARD.Control = PORT[0];
                            ListCard[(int)j] = CARD;
                            Exist = true;
                            break;
                        }
                    }
                    if (!Exist)
                    {
                        // A port seen for the first time is placed by channel letter, B to Control
                        // and A to Data. A channel containing neither letter is added without
                        // being placed in either slot.
                        if (PORT[0].Channel.Contains("B"))
                        {
                            PORT[0].TransferData = false;
                            CARD.Control = PORT[0];
                        }
                        if (PORT[0].Channel.Contains("A"))
                        {
                            PORT[0].TransferData = true;
                            CARD.Data = PORT[0];
                        }
                        ListCard.Add(CARD);
                    }
                }
                #endregion
            }
            #endregion
            #region Scan System and order the E1UC card
            List<SYSTEM_E1UC_USB> SystemE1UC = new List<SYSTEM_E1UC_USB>();
            SYSTEM_E1UC_USB SystemUSB = new SYSTEM_E1UC_USB();

            // j is the card address being placed, from 0 to 3. Looping addresses outermost is what
            // sorts each system's CARD list by address.
            for (j = 0; j < 4; j++)
             {
                for (i = 0; i < ListCard.Count; i++)
                {
                    IntPtr Handle = new IntPtr();
                    // ftdi_OpenDevice needs non-null name and channel arrays to decode, but it
                    // opens by uiDevIndex alone.
                    Device[0].byteChannel = System.Text.Encoding.ASCII.GetBytes(ListCard[(int)i].Control.Channel);
                    Device[0].byteName = System.Text.Encoding.ASCII.GetBytes(ListCard[(int)i].Control.DeviceName);
                    Device[0].uiLocID = ListCard[(int)i].Control.LocationID;
                    Device[0].uiClockDivisor = 0x00;
                    Device[0].uiDevIndex = ListCard[(int)i].Control.DeviceIndex;
                    
                    #region Open device to get information inside system
                    // ftdi_OpenDevice also runs SPI_InitChannel, so every pass pays a full open
                    // and init, and the handle is closed again at the end of the pass.
                    ErrorCode = _MyFtdiDevice.ftdi_OpenDevice(ref Handle, Device[0]);
                    if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
                    #endregion
                    #region Get system Address by the blc
                    Registers Reg = new Registers();

                    Registers.CARD_CONTROLS RegCardControls = new Registers.CARD_CONTROLS();
#endregion
                    #region Get statecard to check the master address to confirm the order of list
                    lock (CS_locker)
                    {
                        ErrorCode = Reg.getStatesCardControls(Handle, ref RegCardControls);
                    }
                    // The handle is closed before returning, so a failing board does not keep its
                    // channel open.
                    if (ErrorCode != ERRORS.SUCCESS) { _MyFtdiDevice.ftdi_CloseDevice(Handle); return ErrorCode; }
                    #endregion
                    #region Get a serial number of BLC, each composant is reading to have a general descriptive serialnumber for the E1UC
                    byte[] OutSerialNumberHigh = new byte[4];
                    lock (CS_locker)
                    {
                        ErrorCode = Reg.getSerialNumberHigh(Handle, ref OutSerialNumberHigh);
                    }
                    if (ErrorCode != ERRORS.SUCCESS) { _MyFtdiDevice.ftdi_CloseDevice(Handle); return ErrorCode; }

                    byte[] OutSerialNumberLow = new byte[4];
                    lock (CS_locker)
                    {
                        ErrorCode = Reg.getSerialNumberLow(Handle, ref OutSerialNumberLow);
                    }
                    if (ErrorCode != ERRORS.SUCCESS) { _MyFtdiDevice.ftdi_CloseDevice(Handle); return ErrorCode; }

                    SystemUSB.SerialNumber = 0;
                    UInt32 serialHigh = 0;
                    UInt32 serialLow = 0;
                    
                    // Both registers are read most significant byte first, so bytes 00 00 12 34
                    // give 0x1234.
                    for (int n = 0; n < OutSerialNumberHigh.Length; n++)
                    {
                        serialHigh |= (UInt32)(OutSerialNumberHigh[3-n] << (n * 8));
                        serialLow |= (UInt32)(OutSerialNumberLow[3-n] << (n * 8));
                    }
                    // Example: high 0x00000001 and low 0x00000002 give 0x0000000100000002.
                    SystemUSB.SerialNumber |= ((UInt64)serialHigh) << 32;
                    SystemUSB.SerialNumber |= (UInt64)(serialLow);
#endregion
                    #region Prepare the List is
                    // Copying a stored system into SystemUSB also copies its CARD list reference,
                    // so adding to SystemUSB.CARD below changes the stored entry as well.
                    for (int k = 0; k < SystemE1UC.Count; k++)
                    {
                        if (SystemE1UC[k].SerialNumber == SystemUSB.SerialNumber)
                        {
                            SystemUSB = SystemE1UC[k];
                            break;
                        }
                    }
#endregion
                    #region Add a card by system to put them on in necessary order
                    // Only a card whose address equals the current pass is placed; the others are
                    // opened and read again on later passes.
                    if (RegCardControls.ro_CardAdress == j)
                    {
                        // Address 0 starts a new system with its own list. A second address-0 card
                        // with the same serial would add a further entry rather than join the
                        // first.
                        if (j == 0)
                        {
                            SystemUSB.CARD = new List<E1UC_CARD>();
                            SystemUSB.CARD.Add(ListCard[(int)i]);
                            SystemE1UC.Add(SystemUSB);
                        }
                        else if (SystemE1UC.Exists(s => s.SerialNumber == SystemUSB.SerialNumber))
                        {
                            // The entry was created earlier by the card at address 0 with the same
                            // serial; a card with no such entry joins no system.
                            SystemUSB.CARD.Add(ListCard[(int)i]);
                        }
                    }
#endregion
                    #region Close the device after having interogated it
                    lock (CS_locker)
                    {
                        ErrorCode = _MyFtdiDevice.ftdi_CloseDevice(Handle);
                    }
                    Handle = IntPtr.Zero;
                    if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
                    #endregion
                }
             }
#endregion
            #region Add system into the list
            // Systems appear in the order their address-0 cards were met during the channel scan.
            for (i = 0; i < SystemE1UC.Count; i++)
                E1UC.Add(SystemE1UC[(int)i]);
#endregion
            return ErrorCode;

        }
        #endregion
        #region Open & Close Device

        /// <summary>
        /// Opens one port. A data port (TransferData true) is opened as a raw D2XX device by index,
        /// and a control port as an SPI channel with ftdi_OpenDevice's 5 MHz setup. A receive-queue
        /// query follows; its status decides the result and the byte count is discarded. Any
        /// failure returns IntPtr.Zero with the status in CodeError. Close data handles with
        /// closeE1UCDataDevice and control handles with closeE1UCDevice.
        /// </summary>
        public IntPtr openE1UCDevice(DEV_INFO DeviceInfo,ref UInt32 CodeError)
        {
            UInt32 BytesAvailable = 0x00;
            SD_FTDI.DEVICE_INFORMATIONS Device = new SD_FTDI.DEVICE_INFORMATIONS();
            IntPtr FtHandle = new IntPtr();
            lock (CS_locker)
            {
                if (DeviceInfo.TransferData == true)
                    CodeError = _MyFtdiDevice.ftdi_USB_Open(DeviceInfo.DeviceIndex, ref FtHandle);
                else
                {
                    Device.byteName = System.Text.Encoding.ASCII.GetBytes(DeviceInfo.DeviceName);
                    Device.byteChannel = System.Text.Encoding.ASCII.GetBytes(DeviceInfo.Channel);
                    Device.uiLocID = DeviceInfo.LocationID;
                    Device.uiClockDivisor = 0x00;
                    Device.uiDevIndex = DeviceInfo.DeviceIndex;
                    CodeError = _MyFtdiDevice.ftdi_OpenDevice(ref FtHandle, Device);
                }
                if (CodeError != ERRORS.SUCCESS) return IntPtr.Zero;
                // Query the incomming buffer before the next read xfer
                BytesAvailable = 0x00;
                CodeError = _MyFtdiDevice.ftdi_USB_RxByteAvailable(FtHandle, ref BytesAvailable);
                if (CodeError != ERRORS.SUCCESS) return IntPtr.Zero;
            }
            return FtHandle;
        }

        /// <summary>
        /// Opens every control port of one system. The handles come back in card-address order,
        /// which the stream routing depends on: streams 4n to 4n+3 use handle n. It returns null at
        /// the first failure, after closing the handles opened before it.
        /// </summary>
        public IntPtr[] openE1UCSystem_ControlPorts(uint IndexSystem, ref uint CodeError)
        {
            SD_FTDI.DEVICE_INFORMATIONS Device = new SD_FTDI.DEVICE_INFORMATIONS();
            // The E1UC indexer throws if IndexSystem is past the end, so createListE1UCDevice must
            // have filled the list first.
            IntPtr[] FtHandle = new IntPtr[E1UC[(int)IndexSystem].CARD.Count];
            int i;
            lock (CS_locker)
            {
                for (i=0;i<E1UC[(int)IndexSystem].CARD.Count;i++)
                {
                    FtHandle[i] = new IntPtr();
                    
                    Device.byteName = System.Text.Encoding.ASCII.GetBytes(E1UC[(int)IndexSystem].CARD[i].Control.DeviceName);
                    Device.byteChannel = System.Text.Encoding.ASCII.GetBytes(E1UC[(int)IndexSystem].CARD[i].Control.Channel);
                    Device.uiLocID = E1UC[(int)IndexSystem].CARD[i].Control.LocationID;
                    Device.uiClockDivisor = 0x00;
                    Device.uiDevIndex = E1UC[(int)IndexSystem].CARD[i].Control.DeviceIndex;
                    // ftdi_OpenDevice writes the handle straight into the array slot through ref.
                    CodeError = _MyFtdiDevice.ftdi_OpenDevice(ref FtHandle[i], Device);
                    // Example: a failure at i = 2 closes handles 1 and 0, in that order, before
                    // returning null.
                    if (CodeError != ERRORS.SUCCESS)
                    {
                        while (i-- > 0) _MyFtdiDevice.ftdi_CloseDevice(FtHandle[i]);
                        return null;
                    }
                }
            }
            return FtHandle;
        }


        /// <summary>
        /// For control handles from ftdi_OpenDevice; closeE1UCDataDevice is the D2XX counterpart.
        /// </summary>
        public UInt32 closeE1UCDevice(IntPtr Handle)
        {
            UInt32 CodeError = ERRORS.UNKNOWN;
            lock (CS_locker)
            {
                CodeError = _MyFtdiDevice.ftdi_CloseDevice(Handle);
            }
            return CodeError;
        }
        #endregion
        #region E1UC Control
        /// <summary>
        /// Closes a data handle opened by openE1UCDevice with TransferData true.
        /// </summary>
        public UInt32 closeE1UCDataDevice(IntPtr Handle)
        {
            UInt32 CodeError = ERRORS.UNKNOWN;
            lock (CS_locker)
            {
                CodeError = _MyFtdiDevice.ftdi_Data_Close(Handle);
            }
            return CodeError;
        }
        #region Read
        /// <summary>
        /// Reads the identity registers.
        /// </summary>
        public UInt32 getE1UCDeviceFirmware(IntPtr Handle, ref DEV_FW DeviceFirmware)
        {
            Registers DeviceRegister = new Registers();

            UInt32 CodeError = ERRORS.UNKNOWN;
#region Create Byte
            // The two 2-byte arrays take bytes 2-3 (revision) and 0-1 (version) of register 0x01,
            // which is therefore read twice.
            Byte[] ucRevision = new byte[2];
            Byte[] ucVersion = new byte[2];
            Byte[] ucPartNum = new byte[4];
            Byte[] ucSerialNumberHigh = new byte[4];
            Byte[] ucSerialNumberLow = new byte[4];
			#endregion
            #region Read Information
                lock (CS_locker)
                {
                    // Each register read takes the lock on its own, so another thread's register
                    // access can run between them.
                    CodeError = DeviceRegister.getRevisionNumber(Handle, ref ucRevision);
                }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

                lock (CS_locker)
                {
                    // Version: bytes 0 and 1 of register 0x01.
                    CodeError = DeviceRegister.getVersionNumber(Handle, ref ucVersion);
                }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

                lock (CS_locker)
                {
                    // Register 0x00 (part number).
                    CodeError = DeviceRegister.getPartNumber(Handle, ref ucPartNum);
                }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

                lock (CS_locker)
                {
                    // Register 0x03 (high serial).
                    CodeError = DeviceRegister.getSerialNumberHigh(Handle, ref ucSerialNumberHigh);
                }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

                lock (CS_locker)
                {
                    // Register 0x02 (low serial).
                    CodeError = DeviceRegister.getSerialNumberLow(Handle, ref ucSerialNumberLow);
                }
            if (CodeError != ERRORS.SUCCESS) return CodeError;
			#endregion
            #region Set into a structure list
            DeviceFirmware.Revision = 0;
                for (int i = 0; i < ucRevision.Length; i++)
                {
                    // Big-endian pair: revision bytes 0x00, 0x05 give 5, and 0x01, 0x02 give
                    // 0x0102.
                    DeviceFirmware.Revision |= (UInt16)(ucRevision[1-i] << (i * 8));
                }
                DeviceFirmware.Version = 0;
                for (int i = 0; i < ucVersion.Length; i++)
                {
                    DeviceFirmware.Version |= (UInt16)(ucVersion[1-i] << (i * 8));
                }
                DeviceFirmware.PartNum = 0;
                for (int i = 0; i < ucPartNum.Length; i++)
                {
                    // Four bytes, most significant first, as for the two serial registers combined
                    // below.
                    DeviceFirmware.PartNum |= (UInt32)(ucPartNum[3 - i] << (i * 8));
                }
                DeviceFirmware.SerNum = 0;
                UInt32 serialHigh = 0;
                UInt32 serialLow = 0;
                for (int i = 0; i < ucSerialNumberHigh.Length; i++)
                {
                    serialHigh |= (UInt32)(ucSerialNumberHigh[3 - i] << (i * 8));
                    serialLow |= (UInt32)(ucSerialNumberLow[3 - i] << (i * 8));
                }
                DeviceFirmware.SerNum |= ((UInt64)serialHigh) << 32;
                DeviceFirmware.SerNum |= (UInt64)(serialLow);
			#endregion
            return CodeError;
        }
        /// <summary>
        /// Reads card-control once and copies the impedance, busy, stand-alone and FIFO fields;
        /// isMaster is true only for card address 0.
        /// </summary>
        public UInt32 getE1UCDeviceConfiguration(IntPtr Handle, ref DEV_CONFIGURATION DeviceConfiguration)
        {
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;
#region Read Configuration
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
                }
            if (CodeError != ERRORS.SUCCESS) return CodeError;
#endregion
            #region Set into a structure list
            DeviceConfiguration.InputImpedance120		    = Card.rw_Impedance120;
                DeviceConfiguration.InputImpedanceHigh      = Card.rw_ImpedanceHi;
                DeviceConfiguration.NvisBusy                = Card.ro_NvBusy;
                DeviceConfiguration.isStandAlone            = Card.ro_StandAlone;
                DeviceConfiguration.isMaster                = (Card.ro_CardAdress == 0x00) ? true : false;
                DeviceConfiguration.HostToBoardFifo         = Card.rw_HostToBoardFifo;
                DeviceConfiguration.BoardToHostFifo         = Card.rw_BoardToHostFifo;
            #endregion				
            return CodeError;
        }

        /// <summary>
        /// Returns the raw 4 bytes of register 0x09. On a failed read, Mark is replaced by a
        /// zero-filled array.
        /// </summary>
        public UInt32 readLowTide(IntPtr Handle, ref byte[] Mark)
        {
            Registers DeviceRegister = new Registers();
            UInt32 CodeError = ERRORS.UNKNOWN;
            lock (CS_locker)
            {
                CodeError = DeviceRegister.getLowTideMark(Handle, ref Mark);

                return CodeError;
            }
        }
        /// <summary>
        /// Writes 0xFF to all four bytes of register 0x09; no busy-flag wait comes before this
        /// write.
        /// </summary>
        public UInt32 resetLowTide(IntPtr Handle)
        {
            Registers DeviceRegister = new Registers();
            UInt32 CodeError = ERRORS.UNKNOWN;

            lock (CS_locker)
            {
                CodeError = DeviceRegister.setLowTideMark(Handle);
                return CodeError;
            }
        }

        /// <summary>
        /// Copies the FIFO bits of card-control into XilinxFifo and leaves LowTideMark as the
        /// caller had it; on a failed read XilinxFifo is not touched.
        /// </summary>
        public UInt32 getE1UCXFifo(IntPtr Handle, ref USB_XFIFO XilinxFifo)
        {
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;

            lock (CS_locker)
            {
                CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            XilinxFifo.C2SFifoFull      = Card.ro_C2SFifoFull;
            XilinxFifo.C2SFifoOverRun   = Card.rw0c_C2SFifoOverRun;
            XilinxFifo.C2SFifoReset     = Card.rw_C2SFifoReset;
            XilinxFifo.S2CFifoEmpty     = Card.ro_S2CFifoEmpty;
            XilinxFifo.S2CFifoUnderRun  = Card.rw0c_S2CFifoUnderRun;
            XilinxFifo.S2CFifoReset     = Card.rw_S2CFifoReset;
            XilinxFifo.FifoS2CDir		= Card.rw_usbFifoDirection;

            return CodeError;
        }
        #endregion
        #region Write
        /// <summary>
        /// Read-modify-write of card-control: waits until the busy bit clears, replaces the
        /// impedance bits and both FIFO nibbles, and writes the word back. Fields it does not
        /// change keep their read values, so the test LED and the transfer direction survive, and a
        /// set overrun or underrun flag is written back as 1.
        /// </summary>
        public UInt32 setE1UCDeviceConfiguration(IntPtr Handle, DEV_CONFIGURATION DeviceConfiguration)
        {
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;
            // Repeats until the busy bit reads clear; a failed read ends the wait with that error.
            // Later methods use the same wait before each write.
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);

            lock (CS_locker)
            {
                Card.rw_Impedance120		= DeviceConfiguration.InputImpedance120;
                Card.rw_ImpedanceHi = DeviceConfiguration.InputImpedanceHigh;
                // The FIFO values include bit 0, which is also each FIFO's reset bit, so an odd
                // value here asserts that FIFO's reset.
                Card.rw_BoardToHostFifo		= DeviceConfiguration.BoardToHostFifo;
                Card.rw_HostToBoardFifo		= DeviceConfiguration.HostToBoardFifo;

                CodeError = DeviceRegister.setStatesCardControls(Handle, Card);
            }

            if (CodeError != ERRORS.SUCCESS) return CodeError;
            return CodeError;
        }
        /// <summary>
        /// Read-modify-write of card-control for the FIFO flags. Because setStatesCardControls
        /// encodes the reset flags only through bit 0 of the two FIFO nibbles, each reset flag is
        /// copied into that bit as well; e.g. BoardToHostFifo 2 with C2S reset true becomes 3.
        /// </summary>
        public UInt32 setE1UCXFifo(IntPtr Handle, USB_XFIFO XilinxFifo)
        {
            UInt32 CodeError = ERRORS.UNKNOWN;
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);

            Card.rw_C2SFifoReset    = XilinxFifo.C2SFifoReset;
            // A set overrun or underrun flag is written as 1, which the field comments describe as
            // a clear.
            Card.rw0c_C2SFifoOverRun= XilinxFifo.C2SFifoOverRun;
            Card.rw_S2CFifoReset    = XilinxFifo.S2CFifoReset;
            Card.rw0c_S2CFifoUnderRun = XilinxFifo.S2CFifoUnderRun;
            
            // FifoS2CDir sets bit 6 of byte 2, the same bit InitDataTransfer sets from PCToBoard.
            Card.rw_usbFifoDirection= XilinxFifo.FifoS2CDir;

            if (XilinxFifo.C2SFifoReset)
                Card.rw_BoardToHostFifo |= 0x01;
            else
                Card.rw_BoardToHostFifo &= 0xFE;

            if (XilinxFifo.S2CFifoReset)
                Card.rw_HostToBoardFifo |= 0x01;
            else
                Card.rw_HostToBoardFifo &= 0xFE;


            lock (CS_locker)
            {
                CodeError = DeviceRegister.setStatesCardControls(Handle, Card);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            return CodeError;
        }
#endregion
        #endregion
        #region E1UC Status
        #region Read
        /// <summary>
        /// Stand-alone boards report 4 streams and all others 16, the full range the stream routing
        /// accepts.
        /// </summary>
        public UInt32 getE1UCNumberStreamAvailable(IntPtr Handle, ref UInt32 NumberStreamAvailable)
        {
            UInt32 CodeError = ERRORS.UNKNOWN;
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            
            lock (CS_locker)
            {
                CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;
            
            if (Card.ro_StandAlone == true)
                NumberStreamAvailable = 4;
            else
                NumberStreamAvailable = 16;
            
            return CodeError;
        }
        /// <summary>
        /// Routes Stream to the board that owns it: 0 to 3 use Handle[0], 4 to 7 Handle[1], 8 to 11
        /// Handle[2] and 12 to 15 Handle[3]. From 16 upward it returns INDEX_STREAM_OUT_OF_RANGE,
        /// and a handle array that is too short gives NOT_ENOUGH_BOARD. The register address keeps
        /// the low four bits of the global number, so stream 6 reads 0x16 on Handle[1].
        /// </summary>
        public UInt32 getE1UCStreamStatus(IntPtr[] Handle, UInt32 Stream, ref STREAM_STATUS StreamStatus)
        {
            Registers.StreamControls StreamRegister = new Registers.StreamControls((byte)(Stream));
            
            Registers.StreamControls.STRUCT_STREAM_CONTROLS StreamControls = new Registers.StreamControls.STRUCT_STREAM_CONTROLS();
            
            UInt32 CodeError = ERRORS.UNKNOWN;

            if ((Stream >= 0) & (Stream < 4))
            {
                if (Handle.Length < 1) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamRegister.getStreamControls(Handle[0], ref StreamControls);
                }
            }
            else if ((Stream >= 4) & (Stream < 8))
            {
                if (Handle.Length < 2) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamRegister.getStreamControls(Handle[1], ref StreamControls);
                }
            }
            else if ((Stream >= 8) & (Stream < 12))
            {
                if (Handle.Length < 3) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamRegister.getStreamControls(Handle[2], ref StreamControls);
                }
            }
            else if ((Stream >= 12) & (Stream < 16))
            {
                if (Handle.Length < 4) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamRegister.getStreamControls(Handle[3], ref StreamControls);
                }
            }
            else
                return ERRORS.INDEX_STREAM_OUT_OF_RANGE;

            // On any read error StreamStatus is left untouched.
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            StreamStatus.E1Stream               = StreamControls.ro_E1NumberID;
            StreamStatus.isExternalClock		= StreamControls.rw_ExternalClock;
            StreamStatus.isBypass				= StreamControls.rw_Bypass;
            // isStreamActive is the inverse of the disable bit. DataToUSB inverts rw_USBEnable,
            // which getStreamControls set true for a clear bit 4, so DataToUSB ends up reporting
            // bit 4 as set.
            StreamStatus.isStreamActive         = !StreamControls.rw_DisableOutput;
            StreamStatus.DataToUSB				= !StreamControls.rw_USBEnable;
            StreamStatus.FramingSelected		= StreamControls.rw_Framing;
            return CodeError;
        }
        #endregion
        #region Write
        /// <summary>
        /// Routes streams to handles as getE1UCStreamStatus does, waits for the owning board to
        /// leave busy, then writes the stream's byte 2: clock, bypass, disable, USB capture bit and
        /// framing. E1Stream is copied into the struct, but setStreamControls sends byte 3 as 0.
        /// </summary>
        public UInt32 setE1UCStreamControl(IntPtr[] Handle, UInt32 Stream, STREAM_STATUS StreamStatus)
        {
            Registers.StreamControls StreamRegister = new Registers.StreamControls((byte)(Stream));
            Registers.StreamControls.STRUCT_STREAM_CONTROLS StreamControls = new Registers.StreamControls.STRUCT_STREAM_CONTROLS();
            Registers Reg = new Registers();
            Registers.CARD_CONTROLS DeviceRegister = new Registers.CARD_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;
            StreamControls.ro_E1NumberID			= (byte)(StreamStatus.E1Stream & 0x0F);
            StreamControls.rw_ExternalClock			= StreamStatus.isExternalClock;
            StreamControls.rw_Bypass				= StreamStatus.isBypass;
            // isStreamActive false sets the disable bit.
            StreamControls.rw_DisableOutput			= !StreamStatus.isStreamActive;
            // DataToUSB true sets bit 4, which getE1UCStreamStatus then reports back as DataToUSB
            // true.
            StreamControls.rw_USBEnable				= StreamStatus.DataToUSB;
            StreamControls.rw_Framing				= StreamStatus.FramingSelected;

			if ((Stream >= 0x00000000) & (Stream < 0x00000004))
			{
				if (Handle.Length < 1) return ERRORS.NOT_ENOUGH_BOARD;
                do
                {
                    lock (CS_locker)
                    {
                        CodeError = Reg.getStatesCardControls(Handle[0], ref DeviceRegister);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (DeviceRegister.ro_NvBusy == true);
                lock (CS_locker)
                {
                    CodeError = StreamRegister.setStreamControls(Handle[0], StreamControls);
                }
			}
			else if ((Stream >= 0x00000004) & (Stream < 0x00000008))
			{
				if (Handle.Length < 2) return ERRORS.NOT_ENOUGH_BOARD;
                do
                {
                    lock (CS_locker)
                    {
                        CodeError = Reg.getStatesCardControls(Handle[1], ref DeviceRegister);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (DeviceRegister.ro_NvBusy == true);
                lock (CS_locker)
                {
                    CodeError = StreamRegister.setStreamControls(Handle[1], StreamControls);
                }
			}
			else if ((Stream >= 0x00000008) & (Stream < 0x0000000C))
			{
				if (Handle.Length < 3) return ERRORS.NOT_ENOUGH_BOARD;
                do
                {
                    lock (CS_locker)
                    {
                        CodeError = Reg.getStatesCardControls(Handle[2], ref DeviceRegister);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (DeviceRegister.ro_NvBusy == true);
                lock (CS_locker)
                {
                    CodeError = StreamRegister.setStreamControls(Handle[2], StreamControls);
                }
			}
			else if ((Stream >= 0x0000000C) & (Stream < 0x00000010))
			{
				if (Handle.Length < 4) return ERRORS.NOT_ENOUGH_BOARD;
                do
                {
                    lock (CS_locker)
                    {
                        CodeError = Reg.getStatesCardControls(Handle[3], ref DeviceRegister);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (DeviceRegister.ro_NvBusy == true);
                lock (CS_locker)
                {
                    CodeError = StreamRegister.setStreamControls(Handle[3], StreamControls);
                }
			}
			else
				return ERRORS.INDEX_STREAM_OUT_OF_RANGE;

            return CodeError;
        }
        #endregion
        #endregion
        #region Port Status
        #region Read
        /// <summary>
        /// Reads the receive status and the card control register of the board that owns the
        /// stream. The card control register is read only once the receive status has been read.
        /// </summary>
        public UInt32 getE1UCSignalStatus(IntPtr[] Handle, UInt32 Stream, ref SIG_STATUS SignalStatus)
        {
            // The receive-status address is 0x800 + (Stream & 0x0F), so stream 9 reads 0x809 on
            // Handle[2].
            Registers.RxStatus StreamRx = new Registers.RxStatus((byte)(Stream));
            Registers.RxStatus.STRUCT_RX_STATUS RxController = new Registers.RxStatus.STRUCT_RX_STATUS();
            Registers Reg = new Registers();
            Registers.CARD_CONTROLS DeviceRegister = new Registers.CARD_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;
			if ((Stream >= 0x00000000) & (Stream < 0x00000004))
			{
				if (Handle.Length < 1) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamRx.getRxStatus(Handle[0], ref RxController);
                    // Both reads run inside one lock, so no other register access comes between
                    // them; the card-control read is skipped if the first fails.
                    if (CodeError == ERRORS.SUCCESS) CodeError = Reg.getStatesCardControls(Handle[0], ref DeviceRegister);
                }
			}
			else if ((Stream >= 0x00000004) & (Stream < 0x00000008))
			{
				if (Handle.Length < 2) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamRx.getRxStatus(Handle[1], ref RxController);
                    if (CodeError == ERRORS.SUCCESS) CodeError = Reg.getStatesCardControls(Handle[1], ref DeviceRegister);
                }
			}
			else if ((Stream >= 0x00000008) & (Stream < 0x0000000C))
			{
				if (Handle.Length < 3) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamRx.getRxStatus(Handle[2], ref RxController);
                    if (CodeError == ERRORS.SUCCESS) CodeError = Reg.getStatesCardControls(Handle[2], ref DeviceRegister);
                }
			}
			else if ((Stream >= 0x0000000C) & (Stream < 0x00000010))
			{
				if (Handle.Length < 4) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamRx.getRxStatus(Handle[3], ref RxController);
                    if (CodeError == ERRORS.SUCCESS) CodeError = Reg.getStatesCardControls(Handle[3], ref DeviceRegister);
                }
			}
			else
				return ERRORS.INDEX_STREAM_OUT_OF_RANGE;

            if (CodeError != ERRORS.SUCCESS) return CodeError;

			// The FIFO error is board-wide: either the C2S overrun or the S2C underrun latch of
			// the owning board sets it for every stream on that board.
			SignalStatus.isFIFO_ERROR	= DeviceRegister.rw0c_S2CFifoUnderRun | DeviceRegister.rw0c_C2SFifoOverRun;
			SignalStatus.isLOF			= RxController.ro_LOF;
			SignalStatus.isLOS			= RxController.ro_LOS;
			SignalStatus.isA1S			= RxController.ro_A1S;
			
            return CodeError;

        }
        #endregion

        #endregion
        #region Switch Matrix
        #region Read
        /// <summary>
        /// The destination stream selects both the board (four per handle) and, through its low
        /// four bits, matrix register 0x200 + n. On success StreamDestinationE1 is replaced by the
        /// id read back from byte 3, so the caller must set it again before reusing MatrixBuf.
        /// </summary>
        public UInt32 getE1UCMatrixStatus(IntPtr[] Handle, ref MATRIX_BUF MatrixBuf)
        {
            Registers.MatrixControl StreamMatrix = new Registers.MatrixControl(MatrixBuf.StreamDestinationE1);
            Registers.MatrixControl.STRUCT_MATRIX_STATUS MatrixRegister = new Registers.MatrixControl.STRUCT_MATRIX_STATUS();
            UInt32 CodeError = ERRORS.UNKNOWN;
			if ((MatrixBuf.StreamDestinationE1 >= 0x0000000) & (MatrixBuf.StreamDestinationE1 < 0x00000004))
			{
				if (Handle.Length < 1) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamMatrix.getMatrixControl(Handle[0], ref MatrixRegister);
                }
			}
			else if ((MatrixBuf.StreamDestinationE1 >= 0x00000004) & (MatrixBuf.StreamDestinationE1 < 0x00000008))
			{
				if (Handle.Length < 2) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamMatrix.getMatrixControl(Handle[1], ref MatrixRegister);
                }
			}
			else if ((MatrixBuf.StreamDestinationE1 >= 0x00000008) & (MatrixBuf.StreamDestinationE1 < 0x0000000C))
			{
				if (Handle.Length < 3) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamMatrix.getMatrixControl(Handle[2], ref MatrixRegister);
                }
			}
			else if ((MatrixBuf.StreamDestinationE1 >= 0x0000000C) & (MatrixBuf.StreamDestinationE1 < 0x00000010))
			{
				if (Handle.Length < 4) return ERRORS.NOT_ENOUGH_BOARD;
                lock (CS_locker)
                {
                    CodeError = StreamMatrix.getMatrixControl(Handle[3], ref MatrixRegister);
                }
			}
			else
				return ERRORS.INDEX_STREAM_OUT_OF_RANGE;

            if (CodeError != ERRORS.SUCCESS) return CodeError;

			MatrixBuf.StreamDestinationE1			= MatrixRegister.ro_E1NumberID;
			MatrixBuf.OutputDestinationEmpty		= MatrixRegister.rw_StreamOutputEmpty;
			MatrixBuf.StreamSourceE1				= MatrixRegister.rw_E1NumberSource;

            return CodeError;
        }
        #endregion
        #region Write
        /// <summary>
        /// Routes by StreamDestinationE1 like getE1UCMatrixStatus, waits for the owning board to
        /// leave busy, then writes the source stream and output-empty flag into byte 2. Example:
        /// destination 5 with source 2 writes 0x02 into byte 2 of register 0x205 on Handle[1].
        /// </summary>
        public UInt32 setE1UCMatrixControl(IntPtr[] Handle, MATRIX_BUF MatrixBuf)
        {
            Registers.MatrixControl StreamMatrix = new Registers.MatrixControl(MatrixBuf.StreamDestinationE1);
            Registers.MatrixControl.STRUCT_MATRIX_STATUS MatrixRegister = new Registers.MatrixControl.STRUCT_MATRIX_STATUS();

            Registers Reg = new Registers();
            Registers.CARD_CONTROLS DeviceRegister = new Registers.CARD_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;

			MatrixRegister.rw_StreamOutputEmpty		= MatrixBuf.OutputDestinationEmpty;
			MatrixRegister.rw_E1NumberSource		= MatrixBuf.StreamSourceE1;

			if ((MatrixBuf.StreamDestinationE1 >= 0x00000000) & (MatrixBuf.StreamDestinationE1 < 0x00000004))
			{
				if (Handle.Length < 1) return ERRORS.NOT_ENOUGH_BOARD;
                do
                {
                    lock (CS_locker)
                    {
                        CodeError = Reg.getStatesCardControls(Handle[0], ref DeviceRegister);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (DeviceRegister.ro_NvBusy == true);
                lock (CS_locker)
                {
                    CodeError = StreamMatrix.setMatrixControl(Handle[0], MatrixRegister);
                }
			}
			else if ((MatrixBuf.StreamDestinationE1 >= 0x00000004) & (MatrixBuf.StreamDestinationE1 < 0x00000008))
			{
				if (Handle.Length < 2) return ERRORS.NOT_ENOUGH_BOARD;
                do
                {
                    lock (CS_locker)
                    {
                        CodeError = Reg.getStatesCardControls(Handle[1], ref DeviceRegister);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (DeviceRegister.ro_NvBusy == true);
                lock (CS_locker)
                {
                    CodeError = StreamMatrix.setMatrixControl(Handle[1], MatrixRegister);
                }
			}
			else if ((MatrixBuf.StreamDestinationE1 >= 0x00000008) & (MatrixBuf.StreamDestinationE1 < 0x0000000C))
			{
				if (Handle.Length < 3) return ERRORS.NOT_ENOUGH_BOARD;
                do
                {
                    lock (CS_locker)
                    {
                        CodeError = Reg.getStatesCardControls(Handle[2], ref DeviceRegister);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (DeviceRegister.ro_NvBusy == true);
                lock (CS_locker)
                {
                    CodeError = StreamMatrix.setMatrixControl(Handle[2], MatrixRegister);
                }
			}
			else if ((MatrixBuf.StreamDestinationE1 >= 0x0000000C) & (MatrixBuf.StreamDestinationE1 < 0x00000010))
			{
				if (Handle.Length < 4) return ERRORS.NOT_ENOUGH_BOARD;
                do
                {
                    lock (CS_locker)
                    {
                        CodeError = Reg.getStatesCardControls(Handle[3], ref DeviceRegister);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (DeviceRegister.ro_NvBusy == true);
                lock (CS_locker)
                {
                    CodeError = StreamMatrix.setMatrixControl(Handle[3], MatrixRegister);
                }
			}
			else
				return ERRORS.INDEX_STREAM_OUT_OF_RANGE;
            return CodeError;
        }
        #endregion
        #endregion
        #region Groom
        #region Read
        /// <summary>
        /// Grooming registers are always read through Handle[0], whatever the timeslot.
        /// TimeslotDestination selects register 0x300 + (timeslot &amp; 0x1F) and is then
        /// overwritten with the destination read back.
        /// </summary>
        public UInt32 getE1UCGroomStatus(IntPtr[] Handle, ref GROOM_BUF GroomBuf)
        {
            Registers.GroomingControl StreamGroom = new Registers.GroomingControl(GroomBuf.TimeslotDestination);
            Registers.GroomingControl.STRUCT_GROOMING_CONTROLS StreamRegister = new Registers.GroomingControl.STRUCT_GROOMING_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;
#region Test Handle
			if (Handle.Length < 1) return ERRORS.NOT_ENOUGH_BOARD;
#endregion
            lock (CS_locker)
            {
                CodeError = StreamGroom.getGroomingControl(Handle[0], ref StreamRegister);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

			GroomBuf.SourceE1					= StreamRegister.rw_E1NumberID;
			GroomBuf.TimeslotDestination		= StreamRegister.rw_TimeslotDestination;
			GroomBuf.TimeslotEmpty				= StreamRegister.rw_TimeslotDestinationEmpty;
			GroomBuf.EmptyDefaultbyte           = StreamRegister.rw_IdleByte;
			GroomBuf.TimeslotSource				= StreamRegister.rw_TimeslotSource;

            return CodeError;
        }
        #endregion
        #region Write
        /// <summary>
        /// Writes the grooming word of one destination timeslot on the first board after the busy
        /// wait. SourceE1 lands in bits 3..0 of byte 3, so ids above 15 lose their high bits.
        /// </summary>
        public UInt32 setE1UCGroomControl(IntPtr[] Handle, GROOM_BUF GroomBuf)
        {
            Registers.GroomingControl StreamGroom = new Registers.GroomingControl(GroomBuf.TimeslotDestination);
            Registers.GroomingControl.STRUCT_GROOMING_CONTROLS GroomController = new Registers.GroomingControl.STRUCT_GROOMING_CONTROLS();

            Registers Reg = new Registers();
            Registers.CARD_CONTROLS DeviceRegister = new Registers.CARD_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;

			GroomController.rw_E1NumberID					= GroomBuf.SourceE1;
			GroomController.rw_TimeslotDestination			= GroomBuf.TimeslotDestination;
			GroomController.rw_TimeslotDestinationEmpty		= GroomBuf.TimeslotEmpty;
			GroomController.rw_IdleByte						= GroomBuf.EmptyDefaultbyte;
			GroomController.rw_TimeslotSource				= GroomBuf.TimeslotSource;

#region Test Handle
			if (Handle.Length < 1) return ERRORS.NOT_ENOUGH_BOARD;
#endregion
            do
            {
                lock (CS_locker)
                {
                    CodeError = Reg.getStatesCardControls(Handle[0], ref DeviceRegister);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (DeviceRegister.ro_NvBusy == true);
            lock (CS_locker)
            {
                CodeError = StreamGroom.setGroomingControl(Handle[0], GroomController);
            }

            return CodeError;
        }
        #endregion
        #endregion

        #region Test/User
        #region Read
        /// <summary>
        /// Concatenates the four 4-byte name registers into a 16-character string, NUL padding
        /// included. strName is reset to empty first, so a failure part way leaves only the parts
        /// read so far.
        /// </summary>
        public UInt32 getE1UCSystemName(IntPtr	Handle, ref String strName)
        {
            Registers DeviceRegister = new Registers();

            UInt32 CodeError = ERRORS.UNKNOWN;
            Byte[] Name = new Byte[4];
            strName = "";
            lock (CS_locker)
            {
                CodeError = DeviceRegister.getSystemName1(Handle, ref Name);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;
            strName += System.Text.Encoding.ASCII.GetString(Name);

            lock (CS_locker)
            {
                CodeError = DeviceRegister.getSystemName2(Handle, ref Name);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;
            strName += System.Text.Encoding.ASCII.GetString(Name);

            lock (CS_locker)
            {
                CodeError = DeviceRegister.getSystemName3(Handle, ref Name);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;
            strName += System.Text.Encoding.ASCII.GetString(Name);

            lock (CS_locker)
            {
                CodeError = DeviceRegister.getSystemName4(Handle, ref Name);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;
            strName += System.Text.Encoding.ASCII.GetString(Name);
            return CodeError;
        }
        #endregion
        #region Write
        /// <summary>
        /// PadLeft puts NUL characters in front, so a short name is right-aligned: "ABC" becomes 13
        /// NULs followed by "ABC". A name longer than 16 is left as is, and only its first 16
        /// characters are written. Encoding.ASCII gives one byte per character, so each chunk is
        /// the 4 bytes write requires; characters outside ASCII become '?'.
        /// </summary>
        public UInt32 setE1UCSystemName(IntPtr	Handle, String strName)
        {
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;
            byte[] Name = new Byte[4];
            strName = strName.PadLeft(16, '\0');

            Name = System.Text.Encoding.ASCII.GetBytes(strName.Substring(0, 4));
            // The busy wait is repeated before each of the four register writes.
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);
            lock (CS_locker)
            {
                CodeError = DeviceRegister.setSystemName1(Handle, Name);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            Name = System.Text.Encoding.ASCII.GetBytes(strName.Substring(4, 4));
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);
            lock (CS_locker)
            {
                CodeError = DeviceRegister.setSystemName2(Handle, Name);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            Name = System.Text.Encoding.ASCII.GetBytes(strName.Substring(8, 4));
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);
            lock (CS_locker)
            {
                CodeError = DeviceRegister.setSystemName3(Handle, Name);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            Name = System.Text.Encoding.ASCII.GetBytes(strName.Substring(12, 4));
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);
            lock (CS_locker)
            {
                CodeError = DeviceRegister.setSystemName4(Handle, Name);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            return CodeError;
        }
        #endregion
        #endregion
        #region Other features
        #region Read
        /// <summary>
        /// Reads card-control once; on failure TestSystem is left untouched.
        /// </summary>
        public UInt32 getE1UCTestFeature(IntPtr	Handle, ref TEST_SYSTEM TestSystem)
        {
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;

            lock (CS_locker)
            {
                CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            TestSystem.TestLed = Card.rw_TestLed;
			TestSystem.Heartbeat = Card.ro_HeartBeat;

            return CodeError;
        }
        #endregion
        #region Write
        /// <summary>
        /// Read-modify-write of card-control after the busy wait; as with the other such writers, a
        /// set overrun or underrun flag is written back as 1.
        /// </summary>
        public UInt32 setE1UCTestFeature(IntPtr	Handle, TEST_SYSTEM TestSystem)
        {
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            UInt32 CodeError = ERRORS.UNKNOWN;
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(Handle, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);

            Card.rw_TestLed	= TestSystem.TestLed;
			Card.ro_HeartBeat = TestSystem.Heartbeat;

            lock (CS_locker)
            {
                CodeError = DeviceRegister.setStatesCardControls(Handle, Card);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            return CodeError;
        }

        /// <summary>
        /// Pulses both FIFO resets, whatever its name. After the busy wait it sets the S2C and C2S
        /// reset flags, then resets the data device and drains it in 50 ms steps until its receive
        /// queue is empty. It then waits again, clears both flags and waits for busy to clear. Its
        /// own calls lock on this rather than CS_locker, and getE1UCXFifo and setE1UCXFifo take
        /// CS_locker inside.
        /// </summary>
        public UInt32 resetS2CFifo(IntPtr	HandleControl, IntPtr	HandleData)
        {
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            USB_XFIFO XilinxFifo = new USB_XFIFO();

            UInt32 CodeError = ERRORS.UNKNOWN;
            do
            {
                lock (this)
                {
                    CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);

            UInt32 BytesAvailable = 0;

            lock (this)
            {
                CodeError = getE1UCXFifo(HandleControl, ref XilinxFifo);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            XilinxFifo.S2CFifoReset = true;
            XilinxFifo.C2SFifoReset = true;

            lock (this)
            {
                CodeError = setE1UCXFifo(HandleControl, XilinxFifo);
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            }
            // Any bytes still waiting keep the loop going; each pass resets the data device again
            // and waits 50 ms before counting.
            do
            {
                lock (this)
                {
                    CodeError = _MyFtdiDevice.ftdi_USB_ResetDevice(HandleData);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;

                // Cleanning high-speed port
                System.Threading.Thread.Sleep(50);
                lock (this)
                {
                    CodeError = _MyFtdiDevice.ftdi_USB_RxByteAvailable(HandleData, ref BytesAvailable);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (BytesAvailable != 0x00);

            do
            {
                lock (this)
                {
                    CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);
            lock (this)
            {
                CodeError = getE1UCXFifo(HandleControl, ref XilinxFifo);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            XilinxFifo.S2CFifoReset = false;
            XilinxFifo.C2SFifoReset = false;
            lock (this)
            {
                CodeError = setE1UCXFifo(HandleControl, XilinxFifo);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            do
            {
                lock (this)
                {
                    CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);
            
            return ERRORS.SUCCESS;
        }
        /// <summary>
        /// Runs the same sequence as resetS2CFifo, setting and later clearing both reset flags
        /// around the drain of the data device; only the order of the two flag assignments differs.
        /// </summary>
        public UInt32 resetC2SFifo(IntPtr	HandleControl, IntPtr	HandleData)
        {
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            USB_XFIFO XilinxFifo = new USB_XFIFO();

            UInt32 CodeError = ERRORS.UNKNOWN;
            do
            {
                lock (this)
                {
                    CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);
            lock (this)
            {
                CodeError = getE1UCXFifo(HandleControl, ref XilinxFifo);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            XilinxFifo.C2SFifoReset = true;
            XilinxFifo.S2CFifoReset = true;
            lock (this)
            {
                CodeError = setE1UCXFifo(HandleControl, XilinxFifo);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            UInt32 BytesAvailable = 0;

            do
            {
                lock (this)
                {
                    CodeError = _MyFtdiDevice.ftdi_USB_ResetDevice(HandleData);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            
                // Cleanning high-speed port
                System.Threading.Thread.Sleep(50);
                lock (this)
                {
                    CodeError = _MyFtdiDevice.ftdi_USB_RxByteAvailable(HandleData, ref BytesAvailable);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (BytesAvailable != 0x00);

            do
            {
                lock (this)
                {
                    CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);
            lock (this)
            {
                CodeError = getE1UCXFifo(HandleControl, ref XilinxFifo);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            XilinxFifo.C2SFifoReset = false;
            XilinxFifo.S2CFifoReset = false;
            lock (this)
            {
                CodeError = setE1UCXFifo(HandleControl, XilinxFifo);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            do
            {
                lock (this)
                {
                    CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);



            return ERRORS.SUCCESS;

        }

        /// <summary>
        /// Prepares one board for streaming. It sets the FIFO direction (PCToBoard true sets bit 6)
        /// and enables USB capture on the board's four streams according to Mask_Streams. It then
        /// pulses the FIFO resets for that direction and sets 5000 ms timeouts and data
        /// characteristics on the USB handle. The board's own address picks the four streams, so
        /// HandleControl alone decides which ones.
        /// </summary>
        public UInt32 InitDataTransfer(IntPtr	HandleControl, IntPtr	HandleUSB, bool PCToBoard, byte	Mask_Streams)
        {
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
        
            UInt32 CodeError = ERRORS.UNKNOWN;
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);

            Int32 cpt = 0;
            // Card still holds the values just read, so this write keeps every other field as it
            // was.
            Card.rw_usbFifoDirection		= PCToBoard;
            lock (CS_locker)
            {
                CodeError = DeviceRegister.setStatesCardControls(HandleControl, Card);
            }
            if(CodeError!=ERRORS.SUCCESS)return CodeError;

            // Example: a card at address 2 handles streams 8 to 11, at stream registers 0x18 to
            // 0x1B.
            cpt = Card.ro_CardAdress * 4;
            for (UInt32 k = (UInt32)(cpt); k < cpt + 4; k++)
            {
                // Each pass rewrites one stream register, keeping the clock, bypass, disable and
                // framing bits from the read; its E1 id byte is sent as 0.
                Registers.StreamControls StreamRegister = new Registers.StreamControls((byte)(k));
                Registers.StreamControls.STRUCT_STREAM_CONTROLS StreamControls = new Registers.StreamControls.STRUCT_STREAM_CONTROLS();
                lock (CS_locker)
                {
                    CodeError = StreamRegister.getStreamControls(HandleControl, ref StreamControls);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;

                // The mask bit index is the stream's place on this board, k - cpt, so bit 0 is the
                // board's first stream whatever its address.
                if (((Mask_Streams & (1 << (int)(k - cpt))) >> (int)(k - cpt)) == 1)
                    StreamControls.rw_USBEnable      = true;
                else
                    StreamControls.rw_USBEnable      = false;

                // Example: Mask_Streams 0x05 on a card at address 1 enables streams 4 and 6 and
                // disables 5 and 7; the busy wait runs before every stream write.
                do
                {
                    lock (CS_locker)
                    {
                        CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (Card.ro_NvBusy == true);
                lock (CS_locker)
                {
                    CodeError = StreamRegister.setStreamControls(HandleControl, StreamControls);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            }

            // FIFO Reset action

            if (PCToBoard)
            {
                // CS_locker stays held while the reset routine runs, and re-entrancy lets the
                // nested CS_locker calls inside getE1UCXFifo and setE1UCXFifo proceed on this
                // thread.
                lock (CS_locker)
                {
                    CodeError = resetS2CFifo(HandleControl, HandleUSB);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            }
            else
            {
                lock (CS_locker)
                {
                    CodeError = resetC2SFifo(HandleControl, HandleUSB);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            }

            lock (CS_locker)
            {
                // Milliseconds; these bound each readStreamBuffer and WriteStreamBuffer call on
                // this handle.
                CodeError = _MyFtdiDevice.ftdi_USB_SetTimeouts(HandleUSB, 5000, 5000);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;
            lock (CS_locker)
            {
                // Word length 8 with stop-bit and parity codes 0.
                CodeError = _MyFtdiDevice.ftdi_USB_DataCharacteristics(HandleUSB, 8, 0, 0);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;

            return ERRORS.SUCCESS;
        }
        #endregion
        #endregion

        #region Communication with USB device
        /// <summary>
        /// Stops streaming on one board. It clears USB capture on the board's four streams, with
        /// busy waits around each write, then asserts both FIFO resets. Finally it writes
        /// card-control with both FIFO nibbles set to 1 and the direction cleared. That last word
        /// leaves byte 3 = 0x11, whose bits 4 and 0 read back as both resets asserted.
        /// </summary>
        public UInt32 EndDataTransfer(IntPtr	HandleControl, IntPtr	HandleUSB)
        {
            Registers DeviceRegister = new Registers();

            Registers.CARD_CONTROLS Card = new Registers.CARD_CONTROLS();
            USB_XFIFO XilinxFifo = new USB_XFIFO();

            UInt32 CodeError = ERRORS.UNKNOWN;
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);

            UInt32 cpt = (UInt32)(Card.ro_CardAdress * 4);
            for (UInt32 k = cpt; k < cpt + 4; k++)
            {
                Registers.StreamControls StreamRegister = new Registers.StreamControls((byte)(k));
                Registers.StreamControls.STRUCT_STREAM_CONTROLS StreamControls = new Registers.StreamControls.STRUCT_STREAM_CONTROLS();
                lock (CS_locker)
                {
                    CodeError = StreamRegister.getStreamControls(HandleControl, ref StreamControls);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;

                // Setting false makes setStreamControls clear bit 4.
                StreamControls.rw_USBEnable = false;

                do
                {
                    lock (CS_locker)
                    {
                        CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (Card.ro_NvBusy == true);


                lock (CS_locker)
                {
                    CodeError = StreamRegister.setStreamControls(HandleControl, StreamControls);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
                do
                {
                    lock (CS_locker)
                    {
                        CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                    }
                    if (CodeError != ERRORS.SUCCESS) return CodeError;
                } while (Card.ro_NvBusy == true);
            }

            // FIFO Reset action
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);
            // A new USB_XFIFO has FifoS2CDir false, so this call also clears the direction bit.
            XilinxFifo.S2CFifoUnderRun = false;
            XilinxFifo.C2SFifoOverRun = false;
            XilinxFifo.C2SFifoReset = true;
            XilinxFifo.S2CFifoReset = true;
            setE1UCXFifo(HandleControl, XilinxFifo);

            // Card holds the word read before setE1UCXFifo, so this write replaces that call's
            // nibble changes: 0x01 in each nibble sets both reset bits and leaves a depth value of
            // 1.
            Card.rw_BoardToHostFifo = 0x01;
            Card.rw_HostToBoardFifo = 0x01;
            Card.rw_usbFifoDirection = false;
            lock (CS_locker)
            {
                CodeError = DeviceRegister.setStatesCardControls(HandleControl, Card);
            }
            if (CodeError != ERRORS.SUCCESS) return CodeError;
            do
            {
                lock (CS_locker)
                {
                    CodeError = DeviceRegister.getStatesCardControls(HandleControl, ref Card);
                }
                if (CodeError != ERRORS.SUCCESS) return CodeError;
            } while (Card.ro_NvBusy == true);

            return ERRORS.SUCCESS;
        }
        #region read / Write raw data
        /// <summary>
        /// Reads up to 65280 bytes of 40-byte frames and appends each frame to a file chosen by
        /// frame byte 7, which passes through indexFile. A count that is not a multiple of 40
        /// returns READ_REGISTER with nothing written. A timed-out read of 0 bytes writes nothing
        /// and still succeeds.
        /// </summary>
        public UInt32 readStreamBuffer(IntPtr Handle, FileStream[] myFiles)
        {
            UInt32 ErrorCode = ERRORS.UNKNOWN;
            UInt32 ulBytesRead = 0;
            Byte[] tx_buffer = new Byte[65280];
            int[] indexFile = new int[16];
            int count = 0;

            // Gives indexFile[k] = k % 4 (0, 1, 2, 3, 0, 1, ...), so a frame whose byte 7 is 6
            // goes to myFiles[2] and myFiles needs at least four files.
            for (int k = 0; k < 16; k++)
            {
                indexFile[k] = count;
                count++; 
                if (count == 4)
                {
                    count = 0;
                }
            }

            ErrorCode = _MyFtdiDevice.ftdi_USB_Read(Handle, tx_buffer, 65280, ref ulBytesRead);
            if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;

            // 65280 = 1632 × 40, so a full read passes; a single partial frame fails the whole
            // block.
            if ((ulBytesRead % 40) != 0)
            {
                return ERRORS.READ_REGISTER;
            }

            for (int i = 0; i < (int)ulBytesRead; i += 40)
            {
                // A fresh 40-byte copy per frame, written whole to its file.
                Byte[] temp = new Byte[40];
                Array.Copy(tx_buffer, i, temp, 0, temp.Length);

                myFiles[indexFile[tx_buffer[i + 7]]].Write(temp, 0, temp.Length);
            }
            return ERRORS.SUCCESS;
        }
        /// <summary>
        /// Writes the whole read to one file unchanged; here a length that is not a multiple of 40
        /// returns INVALID_DATA_LENGTH.
        /// </summary>
        public UInt32 readStreamBuffer(IntPtr Handle, FileStream myFile)
        {
            UInt32 ErrorCode = ERRORS.UNKNOWN;
            UInt32 ulBytesRead = 0;
            Byte[] tx_buffer = new Byte[65280];
            ErrorCode = _MyFtdiDevice.ftdi_USB_Read(Handle, tx_buffer, 65280, ref ulBytesRead);
            if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;
            
            if ((ulBytesRead % 40) != 0)
            {
                return ERRORS.INVALID_DATA_LENGTH;
            }
            myFile.Write(tx_buffer, 0, (int)ulBytesRead);
            return ERRORS.SUCCESS;
        }
        /// <summary>
        /// Hands back the bytes read: fewer than 65280, or none, when the read times out.
        /// </summary>
        public UInt32 readStreamBuffer(IntPtr Handle, ref Byte[] Buffer)
        {
            UInt32 ErrorCode = ERRORS.UNKNOWN;
            UInt32 ulBytesRead = 0;
            Byte[] tx_buffer = new Byte[65280];
            
            ErrorCode = _MyFtdiDevice.ftdi_USB_Read(Handle, tx_buffer, 65280, ref ulBytesRead);
            if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;

            if ((ulBytesRead % 40) != 0)
            {
                return ERRORS.INVALID_DATA_LENGTH;
            }

            // Resize trims to the bytes read. Buffer always receives an array allocated by this
            // call, so the array the caller passed in is never filled.
            Array.Resize(ref tx_buffer, (int)ulBytesRead);
            Buffer = tx_buffer;
            return ERRORS.SUCCESS;
        }

        /// <summary>
        /// Writes bufferSize bytes through D2XX and checks the count. A count that is not a
        /// multiple of 40 gives INVALID_DATA_LENGTH, and any other short count gives
        /// REPLAY_TIMEOUT. Example: 40000 of 65280 bytes written gives REPLAY_TIMEOUT, while 40001
        /// gives INVALID_DATA_LENGTH.
        /// </summary>
        public UInt32 WriteStreamBuffer(IntPtr HandleData, Byte[] buffer, UInt32 bufferSize)
        {
            UInt32 ErrorCode = ERRORS.UNKNOWN;
            UInt32 ulBytesWritten = 0;

            ErrorCode = _MyFtdiDevice.ftdi_USB_Write(HandleData, buffer, bufferSize, ref ulBytesWritten);
            if (ErrorCode != ERRORS.SUCCESS) return ErrorCode;

            // make sure we got the right words transferred.
            if ((ulBytesWritten % 40) != 0)
                return ERRORS.INVALID_DATA_LENGTH;

            // wasn't expecting partial transfers, frame size should be respected
            if (ulBytesWritten != bufferSize)
                return ERRORS.REPLAY_TIMEOUT;

            return ERRORS.SUCCESS;
        }
        #endregion
        #region File Functions for ReplayE1
        /// <summary>
        /// Starts a replay. It checks that the file exists, prepares the board for host-to-board
        /// transfer with all four stream bits of the mask set, then starts readFile on a new thread
        /// and returns SUCCESS at once. Errors inside the worker are not reported back; rReplayStop
        /// ends it between blocks.
        /// </summary>
        public UInt32 sendFileToCard(IntPtr HandleControl, IntPtr HandleData, String FileLoc)
        {
            UInt32 ErrorCode = ERRORS.UNKNOWN;
            
            // get file prepared
            if (!File.Exists(FileLoc))
            {
                return ERRORS.FILE_NOT_FOUND;
            }

            // Init freq
            ErrorCode = InitDataTransfer(HandleControl, HandleData, true, 0x0F);
            if(ErrorCode!=ERRORS.SUCCESS)return ErrorCode;

            // frontal processing - open / close file within

            System.Threading.Thread replayThread = new System.Threading.Thread(() =>
            {
                readFile(HandleControl, HandleData, FileLoc);
            });
            // Set before Start, so the worker's first check already sees true.
            bReading = true;
            replayThread.Start();

            return ERRORS.SUCCESS;
        
        }



        /// <summary>
        /// Only clears the flag; the worker notices before it reads its next block.
        /// </summary>
        public void rReplayStop()
        {
	        bReading = false;
	    }

        /// <summary>
        /// Worker body for replay. It skips a 200-byte header when the file is at least that long,
        /// then queues the data in 65280-byte blocks (the last one as long as what is left) until
        /// the file ends, bReading is cleared, or queuing fails. Errors end the thread silently.
        /// </summary>
        public void readFile(IntPtr HandleControl, IntPtr Handledata, String FileLocation)
        {
            UInt32 ErrorCode = ERRORS.UNKNOWN;

            using (FileStream rdFile = File.OpenRead(FileLocation))
            {
                // Get total size of file minus the 200 byte legacy header
                long fsize = rdFile.Length;
                long bufCount = 0;
                const int frameBytes = 65280;
                // Example: a 130760-byte file loses its 200 header bytes, leaving 130560, which is
                // read as two 65280-byte blocks. A file under 200 bytes is replayed whole, without
                // skipping.
                if (fsize >= 200)
                {
                    // skip the 200 byte legacy header
                    bufCount = readLegacyHeader(rdFile);
                    fsize -= 200;
                }

                // The queue is disposed when the loop ends, whether by end of data, the stop flag
                // or an enqueue error, since the early return also leaves the using block.
                using (S2CDataQueue qData = new S2CDataQueue(HandleControl, Handledata, 0x0F))
                {
                    int bytesRead = 0;
                    while (fsize > 0)
                    {
                        // allloc the block and read in the entire availble stream
                        Byte[] buffer = new Byte[frameBytes];
                        if (bReading == false)
                        {
                            break;
                        }
                        bytesRead = rdFile.Read(buffer, 0, frameBytes);
                        if (bytesRead == 0)
                            break;
                        // The last block is trimmed to the bytes read, so its length need not be a
                        // multiple of 40.
                        if (bytesRead < frameBytes)
                            Array.Resize(ref buffer, bytesRead);

                        // Queue the data for play
                        ErrorCode = qData.EnqueueData(buffer);
                        if (ErrorCode != ERRORS.SUCCESS)
                            return;

                        bufCount += bytesRead;
                        fsize -= bytesRead;
                    }
                }
            }
            return ;
        }


        /// <summary>
        /// Reads and discards up to 200 bytes and returns the count actually read, which can be
        /// less than 200.
        /// </summary>
        private int readLegacyHeader(FileStream rdFile)
        {
            int headerBytes = 200;
            Byte[] readVal = new Byte[headerBytes];
            int retVal;

            retVal = rdFile.Read(readVal, 0, headerBytes);
            return retVal;
        }



        /// <summary>
        /// The capture loop sees this only after its current read returns, which can take up to the
        /// read timeout.
        /// </summary>
        public void rCaptureStop()
        {
            bWriting = false;
        }

        /// <summary>
        /// Capture loop. It runs until rCaptureStop clears bWriting and passes every block read to
        /// the queue. readFlag is set to true on every pass; a failed read queues nothing.
        /// </summary>
        public void writeFile(IntPtr HandleControl, IntPtr HandleData, string FilePath, byte Stream_Sources,ref bool readFlag, PORT_STATUS allports)
        {
            // readStreamBuffer uses no instance state besides the stateless SD_FTDI, so calling it
            // on a new instance reads the same device.
            E1UC_API e1ucAPI = new E1UC_API();
            Byte[] rx_buffer = new Byte[65280];
            // Set here, so a rCaptureStop issued before this point is overwritten and capture
            // still starts.
            bWriting = true;

            Console.WriteLine("beginning capture");
            using (c2sDataQueue capData = new c2sDataQueue(HandleControl, HandleData, FilePath, Stream_Sources))
            {
                while (bWriting)
                {
                    readFlag = true;
                    // Each successful call replaces rx_buffer with a new, trimmed array, so every
                    // enqueued block is a separate array of whole 40-byte frames; a 0-byte timeout
                    // still enqueues an empty array.
                    if (e1ucAPI.readStreamBuffer(HandleData, ref rx_buffer) == ERRORS.SUCCESS)
                        capData.EnqueueData(rx_buffer);
                }
            }
            Console.WriteLine("End Capture");
        }
        #endregion
        #region Other Setting
        /// <summary>
        /// Latency timer in milliseconds, set through D2XX on the given handle; the status comes
        /// back unmapped.
        /// </summary>
        public UInt32 setLatency(IntPtr HandleControl, Byte ms)
        {
            UInt32 ErrorCode = ERRORS.UNKNOWN;
            lock (CS_locker)
            {
                ErrorCode = _MyFtdiDevice.ftdi_SetLatencyTimer(HandleControl, ms);
            }
            return ErrorCode;
        }

        /// <summary>
        /// The current latency timer value is written through ms; the status comes back unmapped.
        /// </summary>
        public UInt32 getLatency(IntPtr HandleControl, ref UInt32 ms)
        {
            UInt32 ErrorCode = ERRORS.UNKNOWN;
            lock (CS_locker)
            {
                ErrorCode = _MyFtdiDevice.ftdi_GetLatencyTimer(HandleControl, ref ms);
            }
            return ErrorCode;
        }
        #endregion
        #endregion
        #endregion
    }
}
