/*
 * Reads magnetic-stripe data from the Windows device "\\.\Devcard" and reports it as CardInfo
 * events. The constructor opens the device with CreateFile and creates a poll timer whose callback
 * is PollReader, while Close disposes the timer and closes the handle. On each tick PollReader
 * makes a 3-byte status read and, when its first byte is non-zero, reads up to 300 bytes, cuts
 * them at the first zero byte and splits the Windows-1252 text into tracks by their start
 * sentinels and "?" terminators. Eject writes one command byte to the device and CardWrite always
 * reports the reader as read-only.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders;

public class CardReaderPar : ICardReader
{
    /// <summary>Win32 API definitions</summary>
	static class Win32
	{
		/// <summary>
		/// The value CreateFile returns on failure; Close also stores it to mark the handle as
		/// released.
		/// </summary>
		public static readonly IntPtr INVALID_HANDLE_VALUE = new(-1);

		public const uint OPEN_EXISTING = 3;
		public const int FILE_SHARE_READ = 1;
		public const uint GENERIC_READ = 0x80000000;
		public const uint GENERIC_WRITE = 0x40000000;
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern IntPtr CreateFile(
			string lpFileName, uint dwDesiredAccess, uint dwShareMode,
			IntPtr lpSecurityAttributes, uint dwCreationDisposition,
			uint dwFlagsAndAttributes, IntPtr hTemplateFile);
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool ReadFile(
			IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToRead,
			out uint nNumberOfBytesRead, IntPtr lpOverlapped);
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool WriteFile(
			IntPtr hFile, byte[] lpBuffer, int nNumberOfBytesToWrite,
			out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool CloseHandle(IntPtr hObject);

		public static string FormatMessage()
		{
			return Win32Api.Win32.FormatMessage();
		}
	}

    /// <summary>
    /// Device handle shared by PollReader and Eject; it holds INVALID_HANDLE_VALUE after Close.
    /// </summary>
    private IntPtr handle;
    private PollTimer timer;
    /// <summary>Constructor</summary>
    public CardReaderPar(IniValue param)
	{
        handle =
			Win32.CreateFile(
				"\\\\.\\Devcard",
				Win32.GENERIC_READ | Win32.GENERIC_WRITE,
				Win32.FILE_SHARE_READ,
				IntPtr.Zero,
				Win32.OPEN_EXISTING,
				0,
				IntPtr.Zero);
		// Failure throws with the Win32 error text, so no timer is created.
		if (handle == Win32.INVALID_HANDLE_VALUE)
			throw new System.ApplicationException("Unable to open the Devcard device:" +
				Win32.FormatMessage());

        // PollReader is the callback; Enable and Disable start and stop this timer.
        timer = new PollTimer(new TimerCallback(PollReader), this, "", 1000, 100);

		Trace.Log("Par Msr reader created");
	}

    /// <summary>Destructor</summary>
	~CardReaderPar()
	{
		// Close checks both the timer and the handle, so running it again from the finalizer after
		// an explicit Close does nothing more.
		Close();
	}

    /// <summary>Enable polling</summary>
    public void Enable()
    {
        if (timer != null)
            timer.Start();
    }

    /// <summary>Disable polling</summary>
    public void Disable()
    {
        if (timer != null)
            timer.Stop();
    }

    /// <summary>Release all resources</summary>
    public void Close()
	{
        if (timer != null)
        {
            timer.Dispose();
        }
        timer = null;

		if (handle != Win32.INVALID_HANDLE_VALUE)
			Win32.CloseHandle(handle);
		// Resetting the handle makes a repeated Close skip CloseHandle.
		handle = Win32.INVALID_HANDLE_VALUE;
	}

	/// <summary>
	/// One buffer reused by both reads on every tick; a single data read returns at most 300 bytes.
	/// </summary>
	private readonly byte[] readBuffer = new byte[300];
    /// <summary>Reader Polling</summary>
	private void PollReader(object state)
	{
		// The first read asks only for the 3-byte status; its first byte tells whether card data
		// is waiting.
		uint bytesRead;
		// get status (how much data there is)
		if (!Win32.ReadFile(handle, readBuffer, 3, out bytesRead, IntPtr.Zero))
		{
			Trace.Trc("ParMsr: Error reading card count: {0}", Win32.FormatMessage());
			return;
		}
		if (readBuffer[0] == 0)
			//no data available
			return;
		// read data
		if (!Win32.ReadFile(handle, readBuffer, (uint) readBuffer.Length, out bytesRead, IntPtr.Zero))
		{
			Trace.Trc("ParMsr: Error reading card data: {0}", Win32.FormatMessage());
			return;
		}
		// The data ends at the first zero byte; everything after it is ignored.
		for (uint i = 0; i < bytesRead; ++i)
			if (readBuffer[i] == 0)
			{
				bytesRead = i;
				break;
			}
		// A zero in the first byte leaves no text, so no event is raised.
		if (bytesRead == 0)
			return;	//no data, because the zero was the first byte

		string str = Encoding.GetEncoding(1252).GetString(readBuffer, 0, (int) bytesRead);
		Trace.Trc("ParMsr->'{0}'", str);

		CardInfo info = new CardInfo(index, false);

		// Track 3 ("\r;") is split off first because its ";" would otherwise match the track 2
		// search; for "%ABC?;123?\r;456?" this gives track 3 "456", then track 2 "123", then track
		// 1 "ABC".
		int position = str.IndexOf("\r;");
		if (position >= 0)
		{
			string t = str.Substring(position + 2);
			str = str.Substring(0, position);
			position = t.IndexOf("?");
			// A "?" right after the sentinel means an empty track, which is left unset.
			if (position > 0)
				info.Tracks[3] = t.Substring(0, position);
		}
		position = str.IndexOf(";");
		if (position >= 0)
		{
			string t = str.Substring(position + 1);
			str = str.Substring(0, position);
			position = t.IndexOf("?");
			if (position > 0)
				info.Tracks[2] = t.Substring(0, position);
		}
		position = str.IndexOf("%");
		if (position >= 0)
		{
			string t = str.Substring(position + 1);
			position = t.IndexOf("?");
			if (position > 0)
				info.Tracks[1] = t.Substring(0, position);
		}
		// An event is raised for every non-empty read, even when no track sentinel was found.
		CardEvent(info);
	}

    /// <summary>Eject the card</summary>
    /// <returns>True if OK, false if card still present</returns>
	public bool Eject()
	{
		byte[] cmdData = {70};
		uint done;
		// The result of WriteFile is not checked, so Eject always reports success.
		Win32.WriteFile(handle, cmdData, 1, out done, IntPtr.Zero);
		return true;
	}

	#region ICardReader Members

    public event CardReaderEvent CardEvent;
    private int index;
    public int Index
	{
		get
		{
			return index;
		}
		set
		{
			index = value;
		}
	}

    /// <summary>
    /// Nothing is written to the card; the result is always ReadOnly.
    /// </summary>
    public void CardWrite(CardInfo info)
	{
		info.WriteCardResult = CardInfo.WriteResult.ReadOnly;
	}

	#endregion ICardReader Members

}
