/*
 * Declares P/Invoke bindings to a native DK2 library. DK2 binds to dk2win32.dll and also to two
 * exports in rdusn32.dll. DK264 binds the same dk2win32 entry points to dk2win64.dll, without the
 * rdusn32 ones. Every byte array is marshalled as LPArray, so native code gets a pointer to its
 * first element and works on the caller's array in place. Callers must therefore size each buffer
 * before the call. Many calls return void, and for those the separate Success and GetLastError
 * imports are the only status channel these declarations offer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Summary description for DK2.
/// </summary>
public class DK2
{
    /// <summary>
    /// Every member is static extern, so an instance holds no state and calls go through the class
    /// name.
    /// </summary>
    public DK2() {}

    /// <summary>
    /// A bool return is marshalled by default as a 4-byte Win32 BOOL, and any nonzero value becomes
    /// true.
    /// </summary>
    [DllImport("dk2win32.dll", EntryPoint="DK2DriverInstalled")]
    public static extern bool DriverInstalled();

    /// <summary>
    /// Both arrays reach native code as bare pointers with no length beside them, so the native
    /// side cannot check their size; allocate them at the size it uses.
    /// </summary>
    [DllImport("dk2win32.dll", EntryPoint="FindDK2")]
    public static extern UInt16 Find([MarshalAs(UnmanagedType.LPArray)] Byte [] DK2Id,
        [MarshalAs(UnmanagedType.LPArray)] Byte [] DK2PKey);

    /// <summary>
    /// ByteCout is the only size information travelling with RandBuffer, so keep it no larger than
    /// RandBuffer.Length; a count of 16 needs at least 16 bytes.
    /// </summary>
    [DllImport("dk2win32.dll", EntryPoint="DK2ReadRandomNumbers")]
    public static extern void ReadRandomNumbers(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte [] DK2Id,
        UInt16 Seed, [MarshalAs(UnmanagedType.LPArray)] Byte [] RandBuffer, UInt16 ByteCout);

    [DllImport("dk2win32.dll", EntryPoint="DK2ThroughEncryption")]
    public static extern void ThroughEncryption(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte [] DK2Id,
        UInt16 Seed, [MarshalAs(UnmanagedType.LPArray)] Byte [] EncBuffer, UInt16 ByteCout);

    /// <summary>
    /// Address and ByteCout are both UInt16, so neither can exceed 65535 in a single call.
    /// </summary>
    [DllImport("dk2win32.dll", EntryPoint="DK2ReadMemory")]
    public static extern void ReadMemory(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte [] DK2Id,
        UInt16 Seed, UInt16 Address, [MarshalAs(UnmanagedType.LPArray)] Byte [] ReadMemoryBuffer, UInt16 ByteCout);

    [DllImport("dk2win32.dll", EntryPoint="DK2WriteMemory")]
    public static extern void WriteMemory(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte [] DK2Id,
        UInt16 Seed, UInt16 Address, [MarshalAs(UnmanagedType.LPArray)] Byte [] WriteMemoryBuffer, UInt16 ByteCout,
        [MarshalAs(UnmanagedType.LPArray)] Byte [] DK2Password);

    [DllImport("dk2win32.dll", EntryPoint="DK2ReadDownCounter")]
    public static extern void ReadDownCounter(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte [] DK2Id,
        [MarshalAs(UnmanagedType.LPArray)] Byte [] DownCounter);

    [DllImport("dk2win32.dll", EntryPoint="DK2DecrementDownCounter")]
    public static extern void DecrementDownCounter(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte [] DK2Id);

    /// <summary>
    /// The counter goes in by value as 32 bits; U4 matches UInt32's default marshalling, so the
    /// attribute does not change the layout.
    /// </summary>
    [DllImport("dk2win32.dll", EntryPoint="DK2RestartDownCounter")]
    public static extern void RestartDownCounter(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte [] DK2Id,
        [MarshalAs(UnmanagedType.U4)] UInt32 DownCounter, [MarshalAs(UnmanagedType.LPArray)] Byte [] Password);

    /// <summary>
    /// Two rdusn32.dll overloads below share the name ReadDUSN, and C# tells them apart by argument
    /// count: 5 here, 4 and 7 there.
    /// </summary>
    [DllImport("dk2win32.dll", EntryPoint="DK2ReadDUSN")]
    public static extern void ReadDUSN(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte [] DK2Id,
        [MarshalAs(UnmanagedType.LPArray)] Byte [] Password, [MarshalAs(UnmanagedType.LPArray)] Byte [] RollOverCounter,
        [MarshalAs(UnmanagedType.LPArray)] Byte [] DUSN);

    [DllImport("dk2win32.dll", EntryPoint="DK2GetFlags")] 
    public static extern UInt32 GetFlags(UInt16 thePortNumber, [MarshalAs(UnmanagedType.LPArray)] Byte[] theID);

    [DllImport("dk2win32.dll", EntryPoint="DK2Success")] 
    public static extern bool Success();

    [DllImport("dk2win32.dll", EntryPoint="DK2Encode")]
    public static extern UInt16 Encode([MarshalAs(UnmanagedType.LPArray)] Byte [] lpData, UInt16 wData,
        [MarshalAs(UnmanagedType.LPArray)] Byte [] lpEncodedData, UInt16 wEncodedData);

    /// <summary>
    /// Unlike Encode, Decode receives no length at all, so both arrays must already be sized to
    /// what the native routine expects.
    /// </summary>
    [DllImport("dk2win32.dll", EntryPoint="DK2Decode")]
    public static extern UInt16 Decode([MarshalAs(UnmanagedType.LPArray)] Byte [] lpData,
        [MarshalAs(UnmanagedType.LPArray)] Byte [] lpDecode);
    
    [DllImport("dk2win32.dll", EntryPoint="DK2GetLastError")]
    public static extern UInt32 GetLastError();
            
    /// <summary>
    /// A StringBuilder marked LPStr is passed as an ANSI buffer the size of its capacity and copied
    /// back after the call. Create it with a capacity of at least usLength so the length given to
    /// native code never exceeds the real buffer.
    /// </summary>
    [DllImport("dk2win32.dll", EntryPoint="DK2FormatError")]
    public static extern UInt32 FormatError(UInt32 dwError, 
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpError, 
        UInt16 usLength);

    /// <summary>
    /// Both StringBuilders are filled in place with no length passed, so each needs a capacity
    /// large enough for whatever native code writes.
    /// </summary>
    [DllImport("dk2win32.dll", EntryPoint="DK2GetServerName")] 
    public static extern UInt16 GetServerName(UInt16 DataReg, 
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpServerName, 
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpMachineName);

    //NEW FINDS
    [DllImport("dk2win32.dll", EntryPoint="FindFirstDK2")]
    public static extern UInt16 FindFirstDK2(
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2PKey, 
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Memory, 
        UInt16 wPortType, 
        Boolean fNetworkLogout);

    /// <summary>
    /// Takes no arguments, so any search context it continues lives inside the native library from
    /// an earlier FindFirstDK2 call on the same class.
    /// </summary>
    [DllImport("dk2win32.dll", EntryPoint="FindNextDK2")]
    public static extern UInt16 FindNextDK2();

    /// <summary>
    /// Bound in rdusn32.dll rather than dk2win32.dll, and returns a UInt32 where the dk2win32
    /// ReadDUSN returns nothing.
    /// </summary>
    [DllImport("rdusn32.dll", EntryPoint = "DK2Sub_ReadDUSN_Wrapper")]
    public static extern UInt32 ReadDUSN(
        UInt16 DataReg,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2PKey,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DUSNBuffer);

    /// <summary>
    /// Seven-argument overload on a different rdusn32 export; DK264 has neither rdusn32 overload,
    /// so code that uses them must go through DK2.
    /// </summary>
    [DllImport("rdusn32.dll", EntryPoint = "DK2Sub_ExtractDUSN_Wrapper")]
    public static extern UInt32 ReadDUSN(
        UInt16 DataReg,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Password,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2PKey,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DUSNBuffer, 
        [MarshalAs(UnmanagedType.LPArray)] Byte[] RollOverCounter,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DUSN);
}
//Different name for 32 bit and 64 bit
/// <summary>
/// Summary description for DK264.
/// </summary>
public class DK264
{
    public DK264() {}

    /// <summary>
    /// Each entry point repeats its DK2 counterpart against dk2win64.dll. DllImport loads the
    /// library at first call, so a DLL whose bitness doesn't match the process fails then,
    /// typically with BadImageFormatException.
    /// </summary>
    [DllImport("dk2win64.dll", EntryPoint = "DK2DriverInstalled")]
    public static extern bool DriverInstalled();

    [DllImport("dk2win64.dll", EntryPoint = "FindDK2")]
    public static extern UInt16 Find([MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2PKey);

    [DllImport("dk2win64.dll", EntryPoint = "DK2ReadRandomNumbers")]
    public static extern void ReadRandomNumbers(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        UInt16 Seed, [MarshalAs(UnmanagedType.LPArray)] Byte[] RandBuffer, UInt16 ByteCout);

    [DllImport("dk2win64.dll", EntryPoint = "DK2ThroughEncryption")]
    public static extern void ThroughEncryption(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        UInt16 Seed, [MarshalAs(UnmanagedType.LPArray)] Byte[] EncBuffer, UInt16 ByteCout);

    [DllImport("dk2win64.dll", EntryPoint = "DK2ReadMemory")]
    public static extern void ReadMemory(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        UInt16 Seed, UInt16 Address, [MarshalAs(UnmanagedType.LPArray)] Byte[] ReadMemoryBuffer, UInt16 ByteCout);

    [DllImport("dk2win64.dll", EntryPoint = "DK2WriteMemory")]
    public static extern void WriteMemory(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        UInt16 Seed, UInt16 Address, [MarshalAs(UnmanagedType.LPArray)] Byte[] WriteMemoryBuffer, UInt16 ByteCout,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Password);

    [DllImport("dk2win64.dll", EntryPoint = "DK2ReadDownCounter")]
    public static extern void ReadDownCounter(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DownCounter);

    [DllImport("dk2win64.dll", EntryPoint = "DK2DecrementDownCounter")]
    public static extern void DecrementDownCounter(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id);

    [DllImport("dk2win64.dll", EntryPoint = "DK2RestartDownCounter")]
    public static extern void RestartDownCounter(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        [MarshalAs(UnmanagedType.U4)] UInt32 DownCounter, [MarshalAs(UnmanagedType.LPArray)] Byte[] Password);

    [DllImport("dk2win64.dll", EntryPoint = "DK2ReadDUSN")]
    public static extern void ReadDUSN(UInt16 DataReg, [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] Password, [MarshalAs(UnmanagedType.LPArray)] Byte[] RollOverCounter,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DUSN);

    [DllImport("dk2win64.dll", EntryPoint = "DK2GetFlags")]
    public static extern UInt32 GetFlags(UInt16 thePortNumber, [MarshalAs(UnmanagedType.LPArray)] Byte[] theID);

    [DllImport("dk2win64.dll", EntryPoint = "DK2Success")]
    public static extern bool Success();

    [DllImport("dk2win64.dll", EntryPoint = "DK2Encode")]
    public static extern UInt16 Encode([MarshalAs(UnmanagedType.LPArray)] Byte[] lpData, UInt16 wData,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] lpEncodedData, UInt16 wEncodedData);

    [DllImport("dk2win64.dll", EntryPoint = "DK2Decode")]
    public static extern UInt16 Decode([MarshalAs(UnmanagedType.LPArray)] Byte[] lpData,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] lpDecode);

    [DllImport("dk2win64.dll", EntryPoint = "DK2GetLastError")]
    public static extern UInt32 GetLastError();

    [DllImport("dk2win64.dll", EntryPoint = "DK2FormatError")]
    public static extern UInt32 FormatError(UInt32 dwError,
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpError,
        UInt16 usLength);

    [DllImport("dk2win64.dll", EntryPoint = "DK2GetServerName")]
    public static extern UInt16 GetServerName(UInt16 DataReg,
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpServerName,
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpMachineName);

    //NEW FINDS
    [DllImport("dk2win64.dll", EntryPoint = "FindFirstDK2")]
    public static extern UInt16 FindFirstDK2(
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Id,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2PKey,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] DK2Memory,
        UInt16 wPortType,
        Boolean fNetworkLogout);

    /// <summary>
    /// Binds to a different DLL from the DK2 version, so a search started through DK2.FindFirstDK2
    /// has no state here to continue.
    /// </summary>
    [DllImport("dk2win64.dll", EntryPoint = "FindNextDK2")]
    public static extern UInt16 FindNextDK2();
}

/// <summary>
/// Backed by ushort, so a value casts straight to the UInt16 wPortType of FindFirstDK2 without
/// narrowing.
/// </summary>
internal enum DK2PortTypes : ushort
{
    /// <summary>
    /// Values start at 1, so a wPortType of zero matches none of these names.
    /// </summary>
    PORTTYPE_LPT = 1,
    PORTTYPE_NETWORK = 2,
    PORTTYPE_SPECIAL = 3,
    PORTTYPE_USB = 4,
}
