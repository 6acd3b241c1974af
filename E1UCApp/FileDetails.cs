/*
 * Works out what kind of recording a file holds and how its byte offsets map to playback time,
 * with a hex formatter, a file logger and fixed frame byte patterns alongside. FileDetails'
 * constructor runs TestE1 first, which spots a 1UC header or E1 frames and records the file
 * length, and runs TestRaw only if that fails. The fileType chosen then decides whether totalBytes
 * is scaled, replaced from the 1UC header, or kept. Duration turns bytes into seconds, and
 * ReturnBeginningByte and ReturnEndByte turn the chosen start and end times back into byte offsets
 * rounded to bufferLength.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;

/// <summary>
/// Builds an uppercase hex string one digit at a time, least significant first, then reverses it;
/// zero gives "00" and values of 16 or more are not padded, so 256 gives "100".
/// </summary>
public class ConvertToHex
{
	public String Convert(UInt64 decimalnumber)
	{
		String result = null;
		Boolean lessthan16 = false;
		if (decimalnumber == 0)
			return "00";
		if (decimalnumber < 16)
			lessthan16 = true;
		while (decimalnumber != 0)
		{
			result += hexLookUpTable((decimalnumber % 16).ToString());

			decimalnumber /= 16;
		}
		// The zero appended here lands in front once the string is reversed: 10 builds "A0", which
		// reverses to "0A".
		if (lessthan16)
			result += "0";
		return ReverseString(result);
	}
	static string ReverseString(string input)
	{
		char[] letters = input.ToCharArray();
		Array.Reverse(letters);
		return new string(letters);
	}
	/// <summary>
	/// Maps the decimal text of a remainder to one hex digit; Convert only passes 0 to 15, so every
	/// call hits a case.
	/// </summary>
	private String hexLookUpTable(String number)
	{
		String result = null;

		switch (number)
		{
			case "0":
				result = "0";
				break;
			case "1":
				result = "1";
				break;
			case "2":
				result = "2";
				break;
			case "3":
				result = "3";
				break;
			case "4":
				result = "4";
				break;
			case "5":
				result = "5";
				break;
			case "6":
				result = "6";
				break;
			case "7":
				result = "7";
				break;
			case "8":
				result = "8";
				break;
			case "9":
				result = "9";
				break;
			case "10":
				result = "A";
				break;
			case "11":
				result = "B";
				break;
			case "12":
				result = "C";
				break;
			case "13":
				result = "D";
				break;
			case "14":
				result = "E";
				break;
			case "15":
				result = "F";
				break;
		}
		return result;
	}

}

#region Logging

/// <summary>
/// Carries a numeric error code alongside the message; the code defaults to 0.
/// </summary>
internal class E1UCException : System.Exception
{
	public UInt32 ErrorCode = 0;
	public E1UCException(string message, UInt32 ErrCode)
		: base(message)
	{
		ErrorCode = ErrCode;
	}
}

public abstract class Log
{
	// Abstract Logging Class

	public enum MessageType
	{
		Informational = 1, Failure = 2, Warning = 3, Error = 4
	}

	public abstract void RecordMessage(Exception Message, MessageType Severity);
	public abstract void RecordMessage(string Message, MessageType Severity);

}


/// <summary>
/// Appends one comma-separated line per message to FileLocation plus FileName, which is
/// C:\mylog.txt unless the properties are changed.
/// </summary>
public class FileLog : Log
{
	private string _FileName = "";

	public FileLog()
	{
		FileLocation = @"C:\";
		FileName = "mylog.txt";
	}

	public string FileName
	{
		get
		{
			return _FileName;
		}
		set
		{
			_FileName = value;
		}
	}

	private string _FileLocation = "";
	public string FileLocation
	{
		get
		{
			return _FileLocation;
		}
		set
		{
			// An empty value is left empty, because LastIndexOf then returns -1, which equals
			// Length - 1.
			_FileLocation = value;
			// append seperator if not found at end of string
			if (!(_FileLocation.LastIndexOf(@"\") == _FileLocation.Length - 1))
			{
				_FileLocation += @"\";
			}
		}
	}

	/// <summary>
	/// Only the exception's Message text is logged; the stack trace and inner exceptions are
	/// dropped.
	/// </summary>
	public override void RecordMessage(Exception Message, MessageType Severity)
	{
		RecordMessage(Message.Message, Severity);
	}
	/// <summary>
	/// Each call opens and closes the file, so no handle is held between messages. Any exception in
	/// the steps below, including a failure to set permissions, is reported as one event log entry
	/// instead of being rethrown.
	/// </summary>
	public override void RecordMessage(string Message, MessageType Severity)
	{
		// Once the file passes 2,000,000 bytes, its first numLines lines are dropped to make room
		// for the new one.
		int fileSizeMaxBytes = 2000000;
		int numLines = 10;

		FileStream LogFile = null;
		StreamWriter LogWriter = null;
		StringBuilder CompleteMsg = new StringBuilder();

		try
		{
			// Use a file stream to open the file
			LogFile = new FileStream(_FileLocation + _FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
			// Add Permissions to file (Windows only).
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				FileSecurity fSecure = LogFile.GetAccessControl();
				// Grants the local Users group full control over the log on every write, so other
				// accounts can append to the same file.
				FileSystemAccessRule rule = new FileSystemAccessRule(new NTAccount("BUILTIN\\Users"), FileSystemRights.FullControl, AccessControlType.Allow);
				fSecure.AddAccessRule(rule);
				File.SetAccessControl(_FileLocation + _FileName, fSecure);
			}

			// Hook a stream writer to the file stream so that we can
			// append some info to it
			LogWriter = new StreamWriter(LogFile);
			// The line looks like "<local time>,<message>, Severity: Warning"; the enum prints by
			// name.
			CompleteMsg.Append(DateTime.Now.ToString()).Append(",").Append(Message).Append(", Severity: ").Append(Severity);
			if (LogFile.Length > fileSizeMaxBytes)
			{
				
				// Rotation: everything after the first numLines lines is copied into templog.txt
				// in the same folder, the new line is appended, and the temp file then replaces
				// the log.
				FileStream copyStream = new FileStream(_FileLocation + "templog.txt", FileMode.OpenOrCreate, FileAccess.Write);
				StreamWriter copyWriter = new StreamWriter(copyStream);
				LogFile.Seek(0, SeekOrigin.Begin);
				// Each pass reads up to and including one '\n'; with fewer than ten lines,
				// Position reaches Length and the copied buffer is empty.
				for (int i = 0; i < numLines; i++)
					while (LogFile.Position < LogFile.Length && LogFile.ReadByte() != '\n') { }
				byte[] buffer = new byte[LogFile.Length - LogFile.Position];
				LogFile.Read(buffer, 0, buffer.Length);
				copyStream.Write(buffer, 0, buffer.Length);
				copyWriter.BaseStream.Seek(0, SeekOrigin.End);

				copyWriter.WriteLine(CompleteMsg.ToString());
				copyWriter.Flush();
				copyStream.Dispose();
				// Closing the writer also closes LogFile, so the log is no longer held open when
				// File.Copy overwrites it.
				LogWriter.Flush();
				if (LogWriter != null)
					LogWriter.Close();

				File.Copy(_FileLocation + "templog.txt", _FileLocation + _FileName, true);
				File.Delete(_FileLocation + "templog.txt");
			}
			else
			{
				// Position the LogWriter to the end of file:
				LogWriter.BaseStream.Seek(0, SeekOrigin.End);
				// Write out a little information in csv format
				LogWriter.WriteLine(CompleteMsg.ToString());
				LogWriter.Flush();
				if (LogWriter != null)
					LogWriter.Close();
			}
		}
		catch (Exception)
		{
			// Write a message to the event console concerning the log failure..
			using (System.Diagnostics.EventLog ev = new System.Diagnostics.EventLog("E1UCEventLog", ".", "E1UCApplication"))
			{
				ev.WriteEntry("Unable to create Log file", System.Diagnostics.EventLogEntryType.Error);
			}
		}
		finally
		{
			// The file is closed however the write ended.
			if (LogFile != null)
				LogFile.Close();
		}

	}
}
#endregion

#region rawHeaders
/// <summary>
/// Fixed 8-byte frame headers, four with 0xC0 and four with 0x20 in byte 6, each ending in a stream
/// index 0 to 3 in byte 7, the same two positions TestE1 checks; emptyFramePadding is 32 bytes of
/// 0xFF, one rawFrameLength.
/// </summary>
public class rawHeaders
{
	//Create a frame header and frame padding

	public rawHeaders()
	{

	}

	private static byte[] header = new byte[8];
	private static byte[] padding = new byte[32];

	public static byte[] stream1Hdr = { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0xC0, 0x00 };
	public static byte[] stream2Hdr = { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0xC0, 0x01 };
	public static byte[] stream3Hdr = { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0xC0, 0x02 };
	public static byte[] stream4Hdr = { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0xC0, 0x03 };

	public static byte[] stream1NoHdr = { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x20, 0x00 };
	public static byte[] stream2NoHdr = { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x20, 0x01 };
	public static byte[] stream3NoHdr = { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x20, 0x02 };
	public static byte[] stream4NoHdr = { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x20, 0x03 };

	public static byte[] emptyFramePadding = 
		{ 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF,
		  0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

};
#endregion
#region FileDetails

/// <summary>
/// Describes one recording file; all detection runs in the constructor and fills the public fields.
/// </summary>
public class FileDetails
{
	public String filePath;
	/// <summary>
	/// 200 bytes are read as the header while testing; detection resets this to 0 for E1 files and
	/// raw files starting at offset 0, or to 1024 for raw files found after a 1024-byte header.
	/// ReturnBeginningByte gives it as the offset for time zero.
	/// </summary>
	public int HeaderSize = 200;
	public String streamNumbers;
	public String fileType;
	public int totalStreams;

	private E1UCApp.DataObject dataObject = new E1UCApp.DataObject();
	/// <summary>
	/// One bit per stream found, 0x01 for stream 1 up to 0x08 for stream 4; streamNumbers lists the
	/// same streams as text such as "1 3 ".
	/// </summary>
	public byte mask_Stream = 0x00;
	/// <summary>
	/// Set to the file length by TestE1, then scaled for raw files or replaced by the header's byte
	/// range for 1UC files.
	/// </summary>
	public long totalBytes = 0;
	public TimeSpan beginningTime = new TimeSpan(0);
	public TimeSpan endTime;
	public TimeSpan totalTime;

	/// <summary>
	/// TestRaw only runs when TestE1 fails. An unrecognised file leaves fileType null and only
	/// shows a message box, so times and streams keep their defaults.
	/// </summary>
	public FileDetails(string FilePath)
	{
		filePath = FilePath;
		if (!TestE1())
		{
			if (!TestRaw())
				MessageBox.Show("The file was not recognised");
		}

		if (fileType != null)
		{
			if (fileType == "R2D")
			{
				GatherRawInfo();
				totalTime = FileDetails.Duration(totalBytes, 1);
				endTime = FileDetails.Duration(totalBytes, 1);
				totalStreams = 1;
				// streamNumbers is still null here, so this gives "1", without the trailing space
				// the other formats add.
				streamNumbers += "1";
			}
			else if (fileType == "E1")
			{
				totalTime = FileDetails.Duration(totalBytes, totalStreams);
				endTime = FileDetails.Duration(totalBytes, totalStreams);
			}
			else if (fileType == "1UC")
			{
				// Read1UCHeader sets the stream list, byte count and times itself; only its flag
				// check returns nonzero.
				if (Read1UCHeader() != 0)
					MessageBox.Show("This  file is corrupted");
			}
		}
	}

	/// <summary>
	/// Byte 0 gives the ID length, the ID follows from offset 1, then a stream descriptor byte and
	/// a length-prefixed string. A block per stream, 40 bytes apart from 0x28 to 0xA0, holds an
	/// Int16, a flags byte, a spare byte, then begin time, begin byte, end time and end byte as
	/// little-endian Int64s, the times as Windows file times.
	/// </summary>
	private UInt32 Read1UCHeader()
	{
		// Verify / Read the first BYTES to find header block length

		byte[] headerBytes = new byte[HeaderSize];
		byte[] E1UCStr = new byte[256];	// room for any length a byte can give
		byte[] descriptor = new byte[40];
		byte descriptor2;
		byte flags;
		int readIn = 0;
		Int16 CONFIGURATIONINFORMATIONOFFSET = 0;
		int Address = 0;
		String comment = "";
		byte HeaderLength = 0;
		DateTime beginning, end;
		Int64 beginbyte = 0x00, endbyte = 0x00;

		using (FileStream fs = File.OpenRead(filePath))
		{
			readIn = fs.Read(headerBytes, 0, HeaderSize);

			HeaderLength = headerBytes[0];
			BinaryReader reader = new BinaryReader(fs);
			Address = 0x01;
			reader.BaseStream.Seek(Address, SeekOrigin.Begin);
			reader.Read(E1UCStr, 0, (Int32)HeaderLength);
			Address = (int)reader.BaseStream.Seek(0, SeekOrigin.Current);
			descriptor2 = reader.ReadByte();
			// ReadString takes a 7-bit encoded length prefix, so the comment's length is set by
			// the file.
			comment = reader.ReadString();

			if (E1UCStr[0] == 0x33 && E1UCStr[1] == 0x31 && E1UCStr[2] == 0x30 && E1UCStr[3] == 0x33)
			{

				// Each set bit counts a stream, but Address keeps the last one set, so the highest
				// stream's block is read: 0x05 gives "1 3 ", mask 0x05, two streams and block
				// 0x78.
				if ((descriptor2 & 0x01) != 0)
				{
					totalStreams++;
					streamNumbers = streamNumbers + "1 ";

					mask_Stream += 0x01;
					Address = 0x28;
				}
				if ((descriptor2 & 0x02) != 0)
				{
					totalStreams++;
					streamNumbers = streamNumbers + "2 ";

					mask_Stream += 0x02;
					Address = 0x50;
				}
				if ((descriptor2 & 0x04) != 0)
				{
					totalStreams++;
					streamNumbers = streamNumbers + "3 ";

					mask_Stream += 0x04;
					Address = 0x78;
				}
				if ((descriptor2 & 0x08) != 0)
				{
					totalStreams++;
					streamNumbers = streamNumbers + "4 ";

					mask_Stream += 0x08;
					Address = 0xA0;
				}

				reader.BaseStream.Seek(Address, SeekOrigin.Begin);

				CONFIGURATIONINFORMATIONOFFSET = reader.ReadInt16();

				flags = reader.ReadByte();

				// Flag 0x10 returns 13, which the constructor reports as a corrupted file; the
				// stream fields set above stay set.
				if ((flags & 0x10) != 0)
					return 13;

				var unUsed1 = reader.ReadByte();

				Int64 baseTime = reader.ReadInt64();
				beginning = DateTime.FromFileTime(baseTime);
				beginbyte = reader.ReadInt64();
				baseTime = reader.ReadInt64();
				end = DateTime.FromFileTime(baseTime);
				TimeSpan totalDuration = end - beginning;
				// Truncates to whole seconds of 10,000,000 ticks: 12.7 s, or 127,000,000 ticks,
				// becomes 120,000,000 ticks, 12 s.
				TimeSpan totalDurationClean = new TimeSpan(totalDuration.Ticks - totalDuration.Ticks % 10000000);
				endbyte = reader.ReadInt64();

				// totalBytes becomes the header's byte span rather than the file length.
				totalBytes = endbyte - beginbyte;

				totalTime = totalDurationClean;
				endTime = totalDurationClean;
			}
		}

		// A file whose ID does not match also returns 0, leaving every time field at its default.
		return 0;
	}

	/// <summary>
	/// Two passes: the first checks that the four 40-byte frames after the 200-byte header agree in
	/// bytes 0 to 4 and that at least one has 0xC0 or 0x20 in byte 6; the second reopens the file
	/// and reads byte 7 of the same frames as stream indexes.
	/// </summary>
	private Boolean TestE1()
	{

		byte[] headerBytes = new byte[HeaderSize];
		byte[] firstFrame = new byte[E1FrameLength];
		byte[] first32 = new byte[4];
		byte[] second32 = new byte[4];
		byte[] third32 = new byte[4];
		byte[] fourth32 = new byte[4];
		byte[] type1 = new byte[4];
		byte[] nhdr_55 = new byte[4];
		int readIn = 0;

		using (FileStream fs = File.OpenRead(filePath))
		{
			// Set before any test, so GatherRawInfo works from the file length even when this
			// method returns false.
			totalBytes = fs.Length;

			readIn = fs.Read(headerBytes, 0, HeaderSize);
			// Offsets 1 to 4 are the first four ID bytes Read1UCHeader checks, since byte 0 holds
			// the ID length.
			if (headerBytes[1] == 0x33 && headerBytes[2] == 0x31 && headerBytes[3] == 0x30 && headerBytes[4] == 0x33)
			{
				fileType = "1UC";
				return true;
			}

			for (int i = 0; i < 4; i++)
			{
				fs.Read(firstFrame, 0, firstFrame.Length);

				first32[i] = firstFrame[0];
				second32[i] = firstFrame[1];
				third32[i] = firstFrame[2];
				fourth32[i] = firstFrame[3];
				type1[i] = firstFrame[4];
				nhdr_55[i] = firstFrame[6];
			}
		}

		if (fileType != "1UC")
		{
			if (!(first32[0] == first32[1] && first32[1] == first32[2] && first32[2] == first32[3])) return false;
			if (!(second32[0] == second32[1] && second32[1] == second32[2] && second32[2] == second32[3])) return false;
			if (!(third32[0] == third32[1] && third32[1] == third32[2] && third32[2] == third32[3])) return false;
			if (!(fourth32[0] == fourth32[1] && fourth32[1] == fourth32[2] && fourth32[2] == fourth32[3])) return false;
			if (!(type1[0] == type1[1] && type1[1] == type1[2] && type1[2] == type1[3])) return false;
			if (!(nhdr_55[0] == 0xc0 || nhdr_55[0] == 0x20 || nhdr_55[1] == 0xc0 || nhdr_55[1] == 0x20 || nhdr_55[2] == 0xc0 || nhdr_55[2] == 0x20 || nhdr_55[3] == 0xc0 || nhdr_55[3] == 0x20)) return false;

			using (FileStream fs = File.OpenRead(filePath))
			{
				readIn = fs.Read(headerBytes, 0, HeaderSize);

				for (int j = 0; j < 4; j++)
				{
					fs.Read(firstFrame, 0, E1FrameLength);

					// Each stream is counted once however many frames carry it: indexes 0, 1, 0, 1
					// give "1 2 ", totalStreams 2 and mask 0x03. Indexes above 3 add nothing.
					if (firstFrame[7] == 0x00)
					{
						if (streamNumbers == null || !streamNumbers.Contains("1"))
						{
							totalStreams += 1;
							streamNumbers = streamNumbers + "1 ";
							mask_Stream += 0x01;
						}
					}
					else if (firstFrame[7] == 0x01)
					{
						if (streamNumbers == null || !streamNumbers.Contains("2"))
						{
							totalStreams += 1;
							streamNumbers = streamNumbers + "2 ";
							mask_Stream += 0x02;
						}
					}
					else if (firstFrame[7] == 0x02)
					{
						if (streamNumbers == null || !streamNumbers.Contains("3"))
						{
							totalStreams += 1;
							streamNumbers = streamNumbers + "3 ";
							mask_Stream += 0x04;
						}
					}
					else if (firstFrame[7] == 0x03)
					{
						if (streamNumbers == null || !streamNumbers.Contains("4"))
						{
							totalStreams += 1;
							streamNumbers = streamNumbers + "4 ";
							mask_Stream += 0x08;
						}
					}
				}
				// No frame with an index from 0 to 3 means not E1, even though the pattern checks
				// passed.
				if (streamNumbers != null)
				{
					HeaderSize = 0;
					fileType = "E1";
					return true;
				}
				else
					return false;
			}
		}
		else
			return false;
	}

	/// <summary>
	/// Reads 32-byte frames, first from offset 0 and then from offset 1024, and matches when frame
	/// 2 starts with the same byte as frame 0 and frame 3 with the same byte as frame 1.
	/// </summary>
	private Boolean TestRaw()
	{
		int readIn = 0;
		byte[] rawFrame = new byte[rawFrameLength];
		byte SD_Hex1 = 0, SD_Hex2 = 0;
		bool repD = false, repS = false;

		using (FileStream fs = File.OpenRead(filePath))
		{
			for (int i = 0; i < 4; i++)
			{
				readIn = fs.Read(rawFrame, 0, rawFrame.Length);
				if (readIn < rawFrame.Length) break;	// too short a file matches nothing
				if (i == 0)
					SD_Hex1 = rawFrame[0];
				else if (i == 1)
					SD_Hex2 = rawFrame[0];
				else if (i == 2)
				{
					if (SD_Hex1 == rawFrame[0]) repD = true;
				}
				else if (i == 3)
				{
					if (SD_Hex2 == rawFrame[0]) repS = true;
				}
			}
		}
		if (repD && repS)
		{
			HeaderSize = 0;
			fileType = "R2D";
			return true;
		}
		else
		{
			// Retries after a 1024-byte header, where both matches must be found again.
			repD = repS = false;
			using (FileStream fs = File.OpenRead(filePath))
			{
				fs.Seek(1024, SeekOrigin.Begin);
				for (int i = 0; i < 4; i++)
				{
					readIn = fs.Read(rawFrame, 0, rawFrame.Length);
					if (readIn < rawFrame.Length) break;
					if (i == 0)
						SD_Hex1 = rawFrame[0];
					else if (i == 1)
						SD_Hex2 = rawFrame[0];
					else if (i == 2)
					{
						if (SD_Hex1 == rawFrame[0]) repD = true;
					}
					else if (i == 3)
					{
						if (SD_Hex2 == rawFrame[0]) repS = true;
					}
				}
			}
			if (repD && repS)
			{
				HeaderSize = 1024;
				fileType = "R2D";
				return true;
			}
			else
				return false;
		}
	}

	/// <summary>
	/// Multiplies the bytes after the header by 1.25, the ratio of E1FrameLength to rawFrameLength
	/// (40/32): a 1,048,576-byte file with a 1024-byte header gives 1,047,552 × 1.25 = 1,309,440.
	/// </summary>
	private void GatherRawInfo()
	{
		if (HeaderSize == 0)
			totalBytes = (long)(totalBytes * 1.25);
		else
		{
			totalBytes = (long)((totalBytes - HeaderSize) * 1.25);
		}
	}

	//UTILS Statics
	public static TimeSpan Duration(long bytes, int numberStreams)
	{
		// Seconds are bytes over 320012.5333 per stream, rounded to whole seconds: 3,200,125 bytes
		// on one stream is 9.9999 s, so 10 s.
		double time = (bytes / (320012.5333 * numberStreams));
		TimeSpan tmpDuration = new TimeSpan(0, 0, (int)Math.Round(time));
		return tmpDuration;
	}

	public void ChangeBeginningTime(int seconds)
	{
		// Whole seconds from the start; zero makes ReturnBeginningByte return HeaderSize.
		beginningTime = new TimeSpan(0, 0, seconds);
	}

	public void ChangeEndTime(int seconds)
	{
		// endTime - (endTime - s) reduces to s, so endTime becomes exactly the given seconds
		// whatever it held.
		endTime = endTime - (endTime.Subtract(new TimeSpan(0, 0, seconds)));
	}

	public long ReturnBeginningByte()
	{
		// The offset is the nearest whole multiple of 65280, bufferLength. A zero start returns
		// HeaderSize instead.
		long byteratio = Convert.ToInt64(beginningTime.TotalSeconds * 320012.5333 * totalStreams % bufferLength);
		// Worked: 1 s on one stream is 320,012.53 bytes, 4 whole buffers (261,120) with 58,892.5
		// left over; that is at least half a buffer (32640), so the result rounds up to 5 × 65280
		// = 326,400.
		long multiplier = (long)(beginningTime.TotalSeconds * 320012.5333 * totalStreams / bufferLength);
		if (byteratio >= 32640)
			multiplier = multiplier + 1;
		long finalbyte = bufferLength * multiplier;

		if (beginningTime.Equals(new TimeSpan(0)))
			return HeaderSize;
		else
			return finalbyte;
	}

	public long ReturnEndByte()
	{
		// Same rounding as ReturnBeginningByte: 2 s on two streams is 1,280,050.13 bytes, 19
		// buffers plus 39,730.13, rounded up to 20 × 65280 = 1,305,600.
		long byteratio = Convert.ToInt64(endTime.TotalSeconds * 320012.5333 * totalStreams % bufferLength);
		long multiplier = (long)(endTime.TotalSeconds * 320012.5333 * totalStreams / bufferLength);
		if (byteratio >= 32640)
			multiplier = multiplier + 1;
		long finalbyte = bufferLength * multiplier;

		// An end left at totalTime returns totalBytes unrounded, so a full-length selection
		// reaches the last byte.
		if (endTime.Equals(totalTime))
			return totalBytes;
		else
			return finalbyte;
	}

	/// <summary>
	/// Strings become empty rather than null; filePath is emptied and dataObject is kept.
	/// </summary>
	public void Clear()
	{
		filePath = "";
		streamNumbers = "";
		fileType = "";
		totalStreams = 0;
		HeaderSize = 0;
		mask_Stream = 0x00;
		totalBytes = 0;
		beginningTime = new TimeSpan(0);
		endTime = new TimeSpan(0);
		totalTime = new TimeSpan(0);
	}

	/// <summary>
	/// 65280 is 255 × 256; half of it, 32640, is the round-up threshold in ReturnBeginningByte and
	/// ReturnEndByte.
	/// </summary>
	public static int bufferLength = 65280;
	public static int E1FrameLength = 40;
	public static int rawFrameLength = 32;
}
#endregion
