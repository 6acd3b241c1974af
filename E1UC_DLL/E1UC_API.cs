/*
 * Wraps the libMPSSE, ftd2xx (D2XX) and ftcspi native libraries for a two-channel USB bridge.
 * libMPSSE covers channel counting, SPI open and init, framed transfers and chip-select changes.
 * D2XX covers raw byte-stream I/O, queue status, timeouts and latency. ftcspi supplies only the
 * channel name lookup. Each public method is a thin pass-through to a private extern: the SPI and
 * enumeration wrappers fold any status above 5 into 100, while the D2XX wrappers return the native
 * status as is. The class keeps no state, so the caller owns every handle and must close it with
 * the call that matches how it was opened.
 */
using System;
using System.Runtime.InteropServices;

namespace E1UC_DLL
{
    public partial class E1UC_API
    {
        #region Declaration
        /// <summary>
        /// Has no fields of its own, so a new instance per call behaves exactly like a shared one;
        /// the register helpers rely on this by creating one on every access.
        /// </summary>
        private class SD_FTDI
        {
            #region FT2232H DEFINE
            /// <summary>
            /// Two separate flag sets that reuse the same low bits. Transfer options go to
            /// SPI_Write and SPI_Read on each call, and configuration options go to SPI_InitChannel
            /// and SPI_ChangeCS, so a value must only be passed to the call it belongs to. Example:
            /// register transfers pass SIZE_IN_BITS | CHIPSELECT_ENABLE | CHIPSELECT_DISABLE = 0x7,
            /// which asserts chip select before the bits and releases it after them.
            /// </summary>
            public struct FT2232H_DEFINES
            {
                //! SPI Transfer Options (Used by BitMode Parameter)
                public const UInt32 SPI_TRANSFER_OPTIONS_SIZE_IN_BYTES = (0x00000000); //!< SPI Transfer options - data size is in bytes

                /// <summary>
                /// With this flag set, the size argument of SPI_Write and SPI_Read counts bits
                /// rather than bytes; 16 bits move two bytes of the buffer, and 32 bits move four.
                /// </summary>
                public const UInt32 SPI_TRANSFER_OPTIONS_SIZE_IN_BITS = (0x00000001); //!< SPI Transfer options - data size is in bits

                /// <summary>
                /// ENABLE without DISABLE leaves chip select asserted after the transfer, so the
                /// next transfer continues the same framed access; adding DISABLE releases it once
                /// the bits are out.
                /// </summary>
                public const UInt32 SPI_TRANSFER_OPTIONS_CHIPSELECT_ENABLE = (0x00000002); //!< SPI Transfer options - Enable chip select at transfer begining

                public const UInt32 SPI_TRANSFER_OPTIONS_CHIPSELECT_DISABLE = (0x00000004); //!< SPI Transfer options - Disable chip select at transfer end

                //! SPI Configuration Options (Used by SPI_ConfigOptions of ChannelConfig)
                public const UInt32 SPI_CONFIG_OPTIONS_MODE0 = (0x00000000); //!< SPI Config options - SPI mode 0 (-CPOL=0, CPHA=0)

                /// <summary>
                /// Clock modes fill bits 1:0, so exactly one of MODE0 to MODE3 should be ORed into
                /// a configuration value.
                /// </summary>
                public const UInt32 SPI_CONFIG_OPTIONS_MODE1 = (0x00000001); //!< SPI Config options - SPI mode 1 (-CPOL=0, CPHA=1)

                public const UInt32 SPI_CONFIG_OPTIONS_MODE2 = (0x00000002); //!< SPI Config options - SPI mode 2 (-CPOL=1, CPHA=0)

                public const UInt32 SPI_CONFIG_OPTIONS_MODE3 = (0x00000003); //!< SPI Config options - SPI mode 3 (-CPOL=1, CPHA=1)

                /// <summary>
                /// The pin selections form a 3-bit field in bits 4:2 (DBUS3 = 0, DBUS4 = 0x04 up to
                /// DBUS7 = 0x10), so only one of them may be ORed in; combining two produces a
                /// different pin.
                /// </summary>
                public const UInt32 SPI_CONFIG_OPTION_CS_DBUS3 = (0x00000000); //!< SPI Config option - Chip Select Pin = CS/DBUS3

                public const UInt32 SPI_CONFIG_OPTION_CS_DBUS4 = (0x00000004); //!< SPI Config option - Chip Select Pin = DBUS4

                public const UInt32 SPI_CONFIG_OPTION_CS_DBUS5 = (0x00000008); //!< SPI Config option - Chip Select Pin = DBUS5

                public const UInt32 SPI_CONFIG_OPTION_CS_DBUS6 = (0x0000000c); //!< SPI Config option - Chip Select Pin = DBUS6

                public const UInt32 SPI_CONFIG_OPTION_CS_DBUS7 = (0x00000010); //!< SPI Config option - Chip Select Pin = DBUS7

                /// <summary>
                /// Polarity is bit 5 and ACTIVEHIGH is 0, so ORing ACTIVEHIGH in changes nothing.
                /// MODE0 | CS_DBUS4 | CS_ACTIVELOW gives 0x24, the value the register helpers pass
                /// to SPI_ChangeCS.
                /// </summary>
                public const UInt32 SPI_CONFIG_OPTION_CS_ACTIVELOW = (0x00000020); //!< SPI Config option - Chip Select Active Low

                public const UInt32 SPI_CONFIG_OPTION_CS_ACTIVEHIGH = (0x00000000); //!< SPI Config option - Chip Select Active High
            }
	        #endregion
            #region SPI Configuration Structure
            /// <summary>
            /// SPI channel configuration.
            ///     ClockRate - Value in Hz (e.g. 3000000 - 3.0 MHz)
            ///     LatencyTimer - in mSec between default is 16
            ///     configOption - See Options Table
            ///     Pins - Default/Current Value on Pins IO(3..0) and GPO(3..0)
            ///     reserved - not implemented - set to 0000
            ///     
            /// Options Table
            ///     SPI_CONFIG_OPTIONS_MODE0..3         bit1:0  - SPI Clock POL/Phase mode
            ///     SPI_CONFIG_OPTION_CS_DBUS3..7       bit4:2  - Chip select pin
            ///     SPI_CONFIG_OPTION_CS_ACTIVEHIGH     bit5=0  - Chip Select polarity active high
            ///     SPI_CONFIG_OPTION_CS_ACTIVELOW      bit5=1  - Chip Select polarity active low
            ///
            /// </summary>
	        public struct CHANNEL_CONFIG
	        {
		        /// <summary>
		        /// CHANNEL_CONFIG is handed to SPI_InitChannel by reference, so field order and
		        /// widths are the layout the native side reads; reordering or retyping a field
		        /// changes what the library receives.
		        /// </summary>
		        public UInt32	ClockRate;
		        public Byte		LatencyTimer;
		        public UInt32	configOption;				//! see Options Table
		        public UInt32	Pins;						//! state of default value for Pins and GPIO Pins
		        public UInt16	reserved;
	        }
	        #endregion
            #region List Port
	        /// <summary>
	        /// Filled by ftdi_getDeviceInformation, which allocates the arrays at fixed sizes: 10
	        /// serial bytes, 100 name bytes and 5 channel bytes. ftdi_OpenDevice decodes byteName
	        /// and byteChannel, so both must be non-null, but only uiDevIndex selects the channel
	        /// it opens.
	        /// </summary>
	        public struct DEVICE_INFORMATIONS
	        {
		        public UInt32		uiLocID;
		        public byte[]		byteSerialNumber;
		        public byte[]		byteName;
		        public byte[]		byteChannel;
		        public UInt32		uiDevIndex;
		        public UInt32		uiType;
		        public UInt32		uiClockDivisor;
	        }
            #endregion
	        #region USB Feature
                #region FT_DEVICE_LIST_INFO_NODE
        	public struct FT_DEVICE_LIST_INFO_NODE
            {
                /// <summary>
                /// The constructor is what sizes the two byte arrays; a default-constructed node
                /// has null arrays. It assigns every field because a struct constructor must leave
                /// all fields set.
                /// </summary>
                public FT_DEVICE_LIST_INFO_NODE(int SizeDescriptionArray, int SizeSNArray)
                {
                    Description = new byte[SizeDescriptionArray];
                    SerialNumber = new byte[SizeSNArray];
                    Flags = 0;
                    ftHandle = IntPtr.Zero;
                    ID = 0;
                    LocId = 0;
                    Type = 0;
                }
                public UInt32 Flags;
                public UInt32 Type;
                public UInt32 ID;
                public UInt32 LocId;
                public byte[] SerialNumber;
                public byte[] Description;
                public IntPtr ftHandle;
            };
                #endregion
	        #endregion
            #region DLL interface
            #region libMPSSE.dll (version 3.0.2.0)
            /// <summary>
            /// Writes the number of SPI-capable channels through index. The program then treats 0
            /// up to that count minus one as the index for both FT_GetDeviceInfoDetail and
            /// SPI_OpenChannel.
            /// </summary>
            [DllImport("libMPSSE.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
            private static extern UInt32 SPI_GetNumChannels(
                        ref UInt32 index);

            /// <summary>
            /// Uses the default calling convention, unlike the libMPSSE imports that state Cdecl.
            /// The two byte arrays are caller-allocated buffers that the library writes the serial
            /// and description into.
            /// </summary>
            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_GetDeviceInfoDetail(
                        UInt32 uiIndex,
                        ref UInt32 uiFlags,
                        ref UInt32 uiType,
                        ref UInt32 uiID,
                        ref UInt32 uiLocID,
                        byte[] cSerialNumber,
                        byte[] cDescription,
                        ref IntPtr ftHandle);

		    /// <summary>
		    /// Writes the device name and channel letter into caller buffers whose sizes travel
		    /// with them, and returns the location id and device type through the refs.
		    /// </summary>
		    [DllImport("ftcspi.dll", CharSet = CharSet.Ansi)]
		    private static extern UInt32 SPI_GetHiSpeedDeviceNameLocIDChannel(
			            UInt32 deviceNameIndex,
			            byte[] pDeviceName,
			            UInt32 deviceNameBufferSize,
			            ref UInt32 locationID,
			            byte[] pChannel,
			            UInt32 channelBufferSize,
			            ref UInt32 hiSpeedDeviceType);

            [DllImport("libMPSSE.dll", CharSet = CharSet.Ansi, 
            CallingConvention = CallingConvention.Cdecl)]
            private static extern UInt32 SPI_GetChannelInfo(
                UInt32 index, 
                ref FT_DEVICE_LIST_INFO_NODE chanInfo);

            /// <summary>
            /// Writes a channel handle into pftHandle; the channel still needs SPI_InitChannel
            /// before any transfer.
            /// </summary>
            [DllImport("libMPSSE.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
            private static extern UInt32 SPI_OpenChannel(
                        UInt32 index, 
                        ref IntPtr pftHandle);

            [DllImport("libMPSSE.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
            private static extern UInt32 SPI_InitChannel(
                        IntPtr pftHandle, 
                        ref CHANNEL_CONFIG Config);

            [DllImport("libMPSSE.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
            private static extern UInt32 SPI_CloseChannel(
                        IntPtr ftHandle);

            /// <summary>
            /// sizeToTransfert is read as bytes or bits according to transferOption. sizeTransfered
            /// reports the amount actually moved in the same unit, which Registers.read and
            /// Registers.write compare against 16 and 32.
            /// </summary>
            [DllImport("libMPSSE.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
            private static extern UInt32 SPI_Write(
                    IntPtr pftHandle, 
                    byte[] buffer, 
                    UInt32 sizeToTransfert, 
                    ref UInt32 sizeTransfered, 
                    UInt32 transferOption);

            [DllImport("libMPSSE.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
            private static extern UInt32 SPI_Read(
                    IntPtr pftHandle, 
                    byte[] buffer, 
                    UInt32 sizeToTransfert, 
                    ref UInt32 sizeTransfered, 
                    UInt32 transferOption);

            /// <summary>
            /// Changes the chip-select options of an already initialised channel without reopening
            /// it.
            /// </summary>
            [DllImport("libMPSSE.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
            private static extern UInt32 SPI_ChangeCS(
                        IntPtr pftHandle, 
                        UInt32 Config);

            /// <summary>
            /// Library-wide setup and teardown, exported with no status result to check.
            /// </summary>
            [DllImport("libMPSSE.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
            public static extern void Init_libMPSSE();

            [DllImport("libMPSSE.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
            public static extern void Cleanup_libMPSSE();

            #endregion
            #region ftd2xx.dll (version 2.10.0)
            /// <summary>
            /// The D2XX imports from here on take a device handle and work on the raw byte stream
            /// rather than on SPI framing.
            /// </summary>
            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_GetQueueStatus(
                        IntPtr ftHandle,
                        ref UInt32 RxByteAvailable);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_SetDataCharacteristics(
                        IntPtr ftHandle,
                        Byte WordLength,
                        Byte StopBits,
                        Byte Parity);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_SetTimeouts(
                        IntPtr ftHandle,
                        UInt32 ReadTimeout,
                        UInt32 WriteTimeout);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_ResetDevice(
                        IntPtr ftHandle);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_Purge(
                        IntPtr ftHandle,
                        byte Mask);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_GetStatus(
                        IntPtr ftHandle,
                        ref UInt32 RxQueueLength,
                        ref UInt32 TxQueueLength,
                        ref UInt32 status);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_SetUSBParameters(
                        IntPtr ftHandle,
                        UInt32 RxBufferLength,
                        UInt32 TxBufferLength);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_SetBitMode(
                        IntPtr ftHandle,
                        byte mask,
                        byte mode);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_GetBitMode(
                        IntPtr ftHandle,
                        ref UInt32 Mode);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_GetLatencyTimer(
                        IntPtr ftHandle,
                        ref UInt32 Timer);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_SetLatencyTimer(
                        IntPtr ftHandle,
                        byte ucTimer);

            [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
            private static extern UInt32 FT_SetFlowControl(
                        IntPtr ftHandle,
                        UInt32 usFlowControl,
                        Byte uXon,
                        Byte uXoff);

		    /// <summary>
		    /// Blocks until ByteToRead bytes have arrived or the read timeout set by FT_SetTimeouts
		    /// expires; NumberByteRead then holds the count actually read, which may be zero.
		    /// </summary>
		    [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
		    private static extern UInt32 FT_Read(
						    IntPtr ftHandle,
						    byte[] Buffer,
						    UInt32 ByteToRead, 
						    ref UInt32 NumberByteRead);

		    [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
		    private static extern UInt32 FT_Write(
						    IntPtr ftHandle,
						    byte[] Buffer,
						    UInt32 ByteToWrite, 
						    ref UInt32 NumberByteWritten);

		    [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
		    private static extern UInt32 FT_Open(
						    UInt32 Index,
						    ref IntPtr ftHandle);

		    [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
		    private static extern UInt32 FT_Close(
						    IntPtr ftHandle);
		    #endregion
            #endregion
            #region Method
                #region libMPSSE.dll (version 3.0.2.0)
            #region ftdi_EnumerateDevice
                    /// <summary>
                    /// Sets the count to zero before the call, so it starts at zero whatever the
                    /// caller passed. Statuses 0 to 5 pass through and match ERRORS.SUCCESS to
                    /// ERRORS.INSUFFICIENT_RESSOURCES by number.
                    /// </summary>
                    public UInt32 ftdi_EnumerateDevice(ref UInt32  uiNumDevs)
                    {
                        uiNumDevs = 0;
                        UInt32 ReturnCode = SPI_GetNumChannels(ref uiNumDevs);

                        // Example: a native status of 6 or 32 comes back as 100 (ERRORS.UNKNOWN),
                        // while 2 comes back unchanged as ERRORS.DEVICE_NOT_FOUND.
                        if (ReturnCode > 5)
                            ReturnCode = 100;
                        return ReturnCode;
                    }

            #endregion
            #region ftdi_getDeviceInformation
                    /// <summary>
                    /// Fills the serial through D2XX and the name, channel and location through
                    /// ftcspi. The second call is made only once the first has succeeded.
                    /// </summary>
                    public UInt32 ftdi_getDeviceInformation(UInt32 uiIndex, ref DEVICE_INFORMATIONS DevInfo)
                    {
                        UInt32 ReturnCode;

                        IntPtr ftHandle = new IntPtr();
                        UInt32 uiFlags = 0;
                        UInt32 uiID = 0;
                        UInt32 uiLocID = 0;
                        UInt32 uiType = 0;

                        // The description buffer takes 64 bytes and the serial 16; only part of
                        // the serial is carried into DevInfo below.
                        Byte[] byteDescription = new Byte[64];
                        byte[] byteSerialNumber = new byte[16];

                        FT_DEVICE_LIST_INFO_NODE chanInfo = new FT_DEVICE_LIST_INFO_NODE(64, 16);

                        for (int i = 0; i < byteSerialNumber.Length; i++)
                            byteSerialNumber[i] = 0x00;

                        ReturnCode = FT_GetDeviceInfoDetail(uiIndex, ref uiFlags, ref uiType, 
                            ref uiID, ref uiLocID, byteSerialNumber, byteDescription, ref ftHandle);

                        // Keeps only the first 10 of the 16 serial bytes. createListE1UCDevice
                        // later decodes them as ASCII and keeps the first eight characters as the
                        // key that pairs two channels into one card.
                        DevInfo.byteSerialNumber = new byte[10];
                        for (int i = 0; i < DevInfo.byteSerialNumber.Length; i++)
                            DevInfo.byteSerialNumber[i] = byteSerialNumber[i];

                        // Name and channel buffers are allocated before the second call, even when
                        // the first call failed, so DevInfo always leaves with non-null 100- and
                        // 5-byte arrays.
                        DevInfo.byteName = new Byte[100];
                        DevInfo.byteChannel = new Byte[5];

                        // The ftcspi lookup runs only after the D2XX query succeeds; otherwise the
                        // D2XX status stays as the result. DevInfo.uiLocID and uiType are written
                        // only by this second call.
                        if (ReturnCode == 0)
                            ReturnCode = SPI_GetHiSpeedDeviceNameLocIDChannel(uiIndex, DevInfo.byteName, 
                                (UInt32)DevInfo.byteName.Length, ref DevInfo.uiLocID, DevInfo.byteChannel, 
                                (UInt32)DevInfo.byteChannel.Length, ref DevInfo.uiType);

                        // Set whatever the outcome; this is the value ftdi_OpenDevice later hands
                        // to SPI_OpenChannel.
                        DevInfo.uiDevIndex = uiIndex;

                        if (ReturnCode > 5)
                            ReturnCode = 100;
                        return ReturnCode;

                    }

            #endregion
            #region ftdi_OpenDevice
                    /// <summary>
                    /// Opens a libMPSSE channel by DevInfo.uiDevIndex alone and initialises it for
                    /// SPI. If the open fails, it returns at once and skips the init. Otherwise the
                    /// mapped status of SPI_InitChannel is the result. This method does not close
                    /// pftHandle when the init fails, so the caller decides what to do with it.
                    /// </summary>
                    public UInt32 ftdi_OpenDevice(ref IntPtr pftHandle, DEVICE_INFORMATIONS DevInfo)
                    {        
                        UInt32 ReturnCode;

                        CHANNEL_CONFIG channelConfig = new CHANNEL_CONFIG();

                        // Encoding.GetString throws on a null array, so a caller must fill
                        // byteName and byteChannel even though neither affects which channel
                        // opens.
                        string sDevNameA = System.Text.Encoding.ASCII.GetString(DevInfo.byteName);
                        string sDevNameB = System.Text.Encoding.ASCII.GetString(DevInfo.byteChannel);

                        ReturnCode = SPI_OpenChannel(DevInfo.uiDevIndex, ref pftHandle);
                        if (ReturnCode != ERRORS.SUCCESS)
                        {
                            if (ReturnCode > 5)
                                ReturnCode = 100;
                            return ReturnCode;
                        }

                //
                // configure standard channel port for SPI config
                //
                channelConfig.ClockRate = 5000000;  //5MHz SCLK
                channelConfig.LatencyTimer = 16;  //latency timer (ms)
                // Mode 0 with chip select on DBUS4, active high: 0x00 | 0x04 | 0x00 = 0x04.
                // Registers.read and Registers.write switch polarity to active low with
                // SPI_ChangeCS before every access, so this polarity holds only until the first
                // register transfer.
                channelConfig.configOption = SD_FTDI.FT2232H_DEFINES.SPI_CONFIG_OPTIONS_MODE0 | SD_FTDI.FT2232H_DEFINES.SPI_CONFIG_OPTION_CS_DBUS4 | SD_FTDI.FT2232H_DEFINES.SPI_CONFIG_OPTION_CS_ACTIVEHIGH;                        
                
                channelConfig.Pins = 0;  //! all zeros is default state of GPIO Pins (GPO) and chipselect set to idle/inactive for chip select (GPO/OUT) Port
                ReturnCode = SPI_InitChannel(pftHandle, ref channelConfig);

                        if (ReturnCode > 5)
                            ReturnCode = 100;
                        return ReturnCode;

                    }
            #endregion
            #region ftdi_CloseDevice
                    /// <summary>
                    /// Closes a handle from ftdi_OpenDevice; handles from ftdi_USB_Open go to
                    /// ftdi_Data_Close instead.
                    /// </summary>
                    public UInt32 ftdi_CloseDevice(IntPtr ftHandle)
                    {
                        UInt32 ReturnCode;
                        ReturnCode = SPI_CloseChannel(ftHandle);

                        if (ReturnCode > 5)
                            ReturnCode = 100;
                        return ReturnCode;
                    }
            #endregion
            #region SPI_Write
                    /// <summary>
                    /// The buffer must cover sizeToTransfert in the chosen unit, e.g. 32 bits need
                    /// 4 bytes. The caller checks sizeTransfered itself.
                    /// </summary>
                    public UInt32 ftdi_SPI_WriteDevice(IntPtr pftHandle, byte[] buffer, UInt32 sizeToTransfert, ref UInt32 sizeTransfered, UInt32 transferOption)
                    {
                        UInt32 ReturnCode;
                        ReturnCode = SPI_Write(pftHandle, buffer, sizeToTransfert, ref sizeTransfered, transferOption);

                        if (ReturnCode > 5)
                            ReturnCode = 100;
                        return ReturnCode;
                    }
            #endregion
            #region SPI_Read
                    /// <summary>
                    /// Same mapping as the write. Registers.read checks sizeTransfered against 32
                    /// bits after the data phase.
                    /// </summary>
                    public UInt32 ftdi_SPI_ReadDevice(IntPtr pftHandle, byte[] buffer, UInt32 sizeToTransfert, ref UInt32 sizeTransfered, UInt32 transferOption)
                    {

                        UInt32 ReturnCode;
                        ReturnCode = SPI_Read(pftHandle, buffer, sizeToTransfert, ref sizeTransfered, transferOption);

                        if (ReturnCode > 5)
                            ReturnCode = 100;
                        return ReturnCode;
                    }
            #endregion
            #region SPI_ChangeCS
                    /// <summary>
                    /// Registers.read and Registers.write call this before every access to select
                    /// DBUS4, active low.
                    /// </summary>
                    public UInt32 ftdi_SPI_ChangeCS(IntPtr pftHandle, UInt32 Config)
                    {

                        UInt32 ReturnCode;
                        ReturnCode = SPI_ChangeCS(pftHandle, Config);

                        if (ReturnCode > 5)
                            ReturnCode = 100;
                        return ReturnCode;
                    }
            #endregion
                #endregion
                #region ftd2xx.dll (version 2.10.0)
            #region ftdi_USB_RxByteAvailable
                    /// <summary>
                    /// Reports the bytes waiting in the receive queue. openE1UCDevice checks only
                    /// the status, while the FIFO reset routines loop until the count reaches 0.
                    /// Like every D2XX wrapper below, the native status comes back unmapped, so a
                    /// value above 5 reaches the caller as it is.
                    /// </summary>
                    public UInt32 ftdi_USB_RxByteAvailable(IntPtr ftHandle, ref UInt32 RxByteAvailable)
                    {
                        return FT_GetQueueStatus(ftHandle, ref RxByteAvailable);
                    }
            #endregion
            #region ftdi_USB_DataCharacteristics
                    public UInt32 ftdi_USB_DataCharacteristics(IntPtr ftHandle, Byte WordLength, Byte StopBits, Byte Parity)
                    {
                        return FT_SetDataCharacteristics(ftHandle, WordLength, StopBits, Parity);
                    }
            #endregion
            #region ftdi_USB_SetTimeouts
                    /// <summary>
                    /// Timeouts are in milliseconds. InitDataTransfer sets 5000 for both, which
                    /// bounds how long ftdi_USB_Read and ftdi_USB_Write can block on that handle.
                    /// </summary>
                    public UInt32 ftdi_USB_SetTimeouts(IntPtr ftHandle, UInt32 ReadTimeout,UInt32 WriteTimeout)
                    {
                        return FT_SetTimeouts(ftHandle, ReadTimeout, WriteTimeout);
                    }
            #endregion
            #region ftdi_USB_ResetDevice
                    /// <summary>
                    /// The FIFO reset routines call this repeatedly, with a 50 ms pause each time,
                    /// until the receive queue reports no bytes.
                    /// </summary>
                    public UInt32 ftdi_USB_ResetDevice(IntPtr ftHandle)
                    {
                        return FT_ResetDevice(ftHandle);
                    }
            #endregion
            #region ftdi_Purge
                    public UInt32 ftdi_Purge(IntPtr ftHandle, Byte Mask)
                    {
                        return FT_Purge(ftHandle, Mask);
                    }
            #endregion
            #region ftdi_USB_GetStatus
                    public UInt32 ftdi_USB_GetStatus(IntPtr ftHandle, ref UInt32 RxQueueLength, ref UInt32 TxQueueLength, ref UInt32 status)
                    {
                        return FT_GetStatus(ftHandle, ref RxQueueLength, ref TxQueueLength, ref status);
                    }
            #endregion
            #region ftdi_SetUSBParameters
                    public UInt32 ftdi_SetUSBParameters(IntPtr ftHandle, UInt32 RxQueueLength, UInt32 TxQueueLength)
                    {
                        return FT_SetUSBParameters(ftHandle, RxQueueLength, TxQueueLength);
                    }
            #endregion
            #region ftdi_SetBitMode
                    public UInt32 ftdi_SetBitMode(IntPtr ftHandle, Byte Mask, Byte Mode)
                    {
                        return FT_SetBitMode(ftHandle, Mask, Mode);
                    }
            #endregion
            #region ftdi_GetBitMode
                    public UInt32 ftdi_GetBitMode(IntPtr ftHandle, ref UInt32 Mode)
                    {
                        return FT_GetBitMode(ftHandle, ref Mode);
                    }
            #endregion
            #region ftdi_GetLatencyTimer
                    public UInt32 ftdi_GetLatencyTimer(IntPtr ftHandle, ref UInt32 Timer)
                    {
                        return FT_GetLatencyTimer(ftHandle, ref Timer);
                    }
            #endregion
            #region ftdi_SetLatencyTimer
                    /// <summary>
                    /// Latency timer value in milliseconds; setLatency in the API forwards here.
                    /// </summary>
                    public UInt32 ftdi_SetLatencyTimer(IntPtr ftHandle, Byte ucTimer)
                    {
                        return FT_SetLatencyTimer(ftHandle, ucTimer);
                    }
            #endregion
            #region ftdi_SetFlowControl
                    public UInt32 ftdi_SetFlowControl(IntPtr ftHandle, UInt32 usFlowControl, Byte uXon, Byte uXoff)
                    {
                        return FT_SetFlowControl(ftHandle, usFlowControl, uXon, uXoff);
                    }
            #endregion
            #region ftdi_USB_Read
                    /// <summary>
                    /// Backs every readStreamBuffer overload. Each asks for 65280 bytes and treats
                    /// a count that is not a multiple of 40 as an error.
                    /// </summary>
                    public UInt32 ftdi_USB_Read(IntPtr ftHandle, Byte[] Buffer, UInt32 ByteToRead, ref UInt32 NumberByteRead)
                    {
                        return FT_Read(ftHandle, Buffer, ByteToRead, ref NumberByteRead);
                    }
            #endregion
            #region ftdi_USB_Write
                    /// <summary>
                    /// Backs WriteStreamBuffer, which compares NumberByteWritten with the requested
                    /// size afterwards.
                    /// </summary>
                    public UInt32 ftdi_USB_Write(IntPtr ftHandle, Byte[] Buffer, UInt32 ByteToWrite, ref UInt32 NumberByteWritten)
                    {
                        return FT_Write(ftHandle, Buffer, ByteToWrite, ref NumberByteWritten);
                    }
            #endregion
            #region ftdi_USB_Open
                    /// <summary>
                    /// Opens by D2XX device index, the path openE1UCDevice takes for data ports;
                    /// close the handle with ftdi_Data_Close.
                    /// </summary>
                    public UInt32 ftdi_USB_Open(UInt32 Index, ref IntPtr ftHandle)
                    {
                        return FT_Open(Index, ref ftHandle);
                    }
            #endregion
            #region ftdi_Data_Close
                    /// <summary>
                    /// D2XX close, the counterpart of ftdi_USB_Open; libMPSSE channels close
                    /// through ftdi_CloseDevice.
                    /// </summary>
                    public UInt32 ftdi_Data_Close(IntPtr ftHandle)
                    {
				        return FT_Close(ftHandle);
                    }
		    #endregion
		    #endregion
            #endregion
        }
        #endregion
    }
}
