/*
 * Drives a Sankyo ICT card reader through the native ICT3K5_6290DLL.dll, exchanging command and
 * reply structs through ExecuteCommand. The poll timer first connects to and configures the
 * reader; later polls check for a card, read its track data and raise CardEvent once per
 * insertion. Eject pushes the card out and sets waitForRemoval, so the next poll that finds the
 * slot empty raises CardEvent(null). A non-null readerSerialNumber marks an open connection, and
 * CloseReader ejects, restores the configuration and disconnects.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	public class CardReaderSankyoICT : ICardReader
	{
		// DLL WRAPPER
		private const string libraryName = "ICT3K5_6290DLL.dll";

		private const int NO_ERROR = 0;
		private const int DEVICE_NOT_CONNECTED_ERROR = 1;
		private const int CANCEL_COMMAND_SESSION_ERROR = 2;
		private const int FAILED_TO_SEND_COMMAND_ERROR = 3;
		private const int FAILED_TO_RECEIVE_REPLY_ERROR = 4;
		private const int COMMAND_CANCELED = 5;
		private const int REPLY_TIMEOUT = 6;
		private const int CANNOT_CREATE_OBJECT_ERROR = 257;
		private const int CANNOT_OPEN_DRIVER_ERROR = 258;
		private const int FAILED_TO_BEGIN_THREAD_ERROR = 259;
		private const int DEVICE_ALREADY_CONNECTED_ERROR = 260;

		[StructLayout(LayoutKind.Sequential, Pack = 8)]
		private struct DLL_INFORMATION
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string UpperDllFilename;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string UpperDllRevision;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string LowerDllFilename;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string LowerDllRevision;
		} ;

		[StructLayout(LayoutKind.Sequential, Pack = 8)]
		private struct COMMAND
		{
			public byte CommandCode;
			public byte ParameterCode;
			private int dataSize;
			private IntPtr data;

			public byte[] Data
			{
				set
				{
					if (value != null && value.Length > 0)
					{
						// Allocate unmanaged memory to store data for current and future commands.
						if (data == IntPtr.Zero)
							data = Marshal.AllocHGlobal(1024);
						// Copy managed array data to unmanaged memory.
						Marshal.Copy(value, 0, data, value.Length);
					}
					// dataSize is 0 for a null or empty array, so any bytes left in the block from
					// an earlier command are no longer counted.
					dataSize = (value != null && value.Length > 0) ? value.Length : 0;
				}
			}
		} ;

		[StructLayout(LayoutKind.Sequential, Pack = 8)]
		private struct REPLY
		{
			public enum TYPE
			{
				PositiveReply,
				NegativeReply,
				ReplyReceivingFailure,
				CommandCancellation,
				ReplyTimeout,
			} ;

			public TYPE ReplyType;
			public byte CommandCode;
			public byte ParameterCode;
			private byte status1;
			private byte status0;
			public string Status
			{
				get
				{
					// Status bytes up to 9 are turned into ASCII digits so the trace shows them as
					// characters; for example, 3 becomes '3'. The getter changes the fields of the
					// copy it is called on.
					if (status1 <= 9)
						status1 += 0x30;
					if (status0 <= 9)
						status0 += 0x30;
					return ((char)status1).ToString() + ((char)status0).ToString();
				}
			}
			public int DataSize;
			/// <summary>
			/// The native call fills this fixed 1024-byte array, and DataSize tells how many of its
			/// bytes are valid.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
			public byte[] Data;
		} ;

		[DllImport(libraryName)]
		private static extern int GetDllInformation(out DLL_INFORMATION dllInfo);

		[DllImport(libraryName, CharSet = CharSet.Ansi)]
		private static extern int ConnectDevice(string serialNumber, StringBuilder currentSerialNumber);

		[DllImport(libraryName, CharSet = CharSet.Ansi)]
		private static extern int DisconnectDevice(string serialNumber);

		[DllImport(libraryName, CharSet = CharSet.Ansi)]
		private static extern int ExecuteCommand(string serialNumber, COMMAND command, int timeout, out REPLY reply);

		// CARD READER IMPLEMENTATION

		public event CardReaderEvent CardEvent;

		private int index;
		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		private PollTimer timer;

		private bool cardPresent;
		private bool waitForRemoval;

		public CardReaderSankyoICT(QUAVORIX.Utilities.IniValue param)
		{
			// The constructor only creates the timer and logs the library versions; the first poll
			// connects the device. iniSerialNumber is the SerialNumber ini value, or null when it
			// is absent.
			timer = new PollTimer(PollReader, this, "Card Reader Sankio", 1000, 200);
			iniSerialNumber = param.ValueOf("SerialNumber", null);
			DLL_INFORMATION info;
			GetDllInformation(out info);
			Trace.Log("SankioICT reader created: UpperDll={0} Rev {1}, LowerDll={2} Rev {3}",
				info.UpperDllFilename, info.UpperDllRevision, info.LowerDllFilename, info.LowerDllRevision);
		}

		~CardReaderSankyoICT()
		{
			Close();
		}

		/// <summary>
		/// Serial number reported by ConnectDevice; it is non-null only while a connection is open,
		/// and every ExecuteCommand call addresses the reader by it.
		/// </summary>
		private string readerSerialNumber;
		private readonly string iniSerialNumber;
		/// <summary>
		/// Drops any open connection first, then connects with the configured serial number and
		/// keeps the one the library writes into the 32-character buffer.
		/// </summary>
		private bool OpenReader()
		{
			CloseReader();
			StringBuilder serialNumber = new StringBuilder(32);
			int rc = ConnectDevice(iniSerialNumber, serialNumber);
			if (rc == NO_ERROR)
			{
				readerSerialNumber = serialNumber.ToString();
				Trace.Trc("SANKIO: Device connected, rc={0}, serial={1}", rc, readerSerialNumber);
				return true;
			}
			else
			{
				Trace.Trc("SANKIO: ConnectDevice error rc={0}", rc);
				return false;
			}
		}

		/// <summary>
		/// Does nothing when no connection is open; otherwise the card is ejected before the
		/// configuration is restored and the device disconnected.
		/// </summary>
		private void CloseReader()
		{
			if (readerSerialNumber != null)
			{
				EjectCard();
				// Restore previous reader configuration
				REPLY reply;
				ExecuteCommand(0x3A, 0x31, null, out reply);
				int rc = DisconnectDevice(readerSerialNumber);
				Trace.Trc("SANKIO: Device disconnected, rc={0}", rc);
				readerSerialNumber = null;
			}
		}

		public void Close()
		{
			if (timer != null)
				timer.Dispose();
			timer = null;
			CloseReader();
		}

		public void Enable()
		{
			timer.Start();
		}

		public void Disable()
		{
			// Disable also disconnects, so the first poll after Enable connects to and configures
			// the reader again.
			timer.Stop();
			CloseReader();
		}

		/// <summary>
		/// This reader has no write support, so every call aborts with DoNotWriteAgain.
		/// </summary>
		public void CardWrite(CardInfo info)
		{
			info.WriteContinueResult = CardInfo.WriteContinue.Abort;
			info.WriteCardResult = CardInfo.WriteResult.DoNotWriteAgain;
		}

		/// <summary>
		/// Kept as a field so that its unmanaged payload block is reused by every command.
		/// </summary>
		private COMMAND cmd;
		/// <summary>
		/// Fills cmd, sends it with a 1000 ms timeout and traces both directions; replies to
		/// presence polls (0x31) that report an empty slot also go only to the full trace level.
		/// Returns true only for NO_ERROR together with a positive reply.
		/// </summary>
		private bool ExecuteCommand(byte commandCode, byte parameterCode, byte[] data, out REPLY reply)
		{
			cmd.CommandCode = commandCode;
			cmd.ParameterCode = parameterCode;
			cmd.Data = data;
			string trace = string.Format("SANKYO<-Cmd={0:X2} {1:X2}", commandCode, parameterCode);
			if (data != null)
			{
				trace += " Data";
				for (int idx = 0; idx < data.Length; idx++)
					trace += string.Format(" {0:X2}", data[idx]);
			}

			// Do not trace the polling commands
			if (commandCode == 0x31)
				Trace.TrcFull(trace);
			else
				Trace.Trc(trace);

			// Send command to reader
			int rc = ExecuteCommand(readerSerialNumber, cmd, 1000, out reply);

			trace = string.Format("SANKYO->rc={0} Reply={1} Cmd={2:X2} {3:X2} Status={4}",
				rc, reply.ReplyType, reply.CommandCode, reply.ParameterCode, reply.Status);
			if (reply.DataSize > 0)
			{
				trace += " Data";
				for (int idx = 0; idx < reply.DataSize; idx++)
					trace += string.Format(" {0:X2}", reply.Data[idx]);
			}
			// When the low four bits of the first reply byte are 0, no card is present; PollReader
			// and Eject use the same test.
			if (commandCode == 0x31 && ((reply.Data[0] & 0x0F) == 0))
				Trace.TrcFull(trace);
			else
				Trace.Trc(trace);
			return (rc == NO_ERROR && reply.ReplyType == REPLY.TYPE.PositiveReply);
		}

		private void EjectCard()
		{
			REPLY reply;
			ExecuteCommand(0x33, 0x30, null, out reply);
		}

		/// <summary>
		/// The first poll after a disconnect only connects, loads the key, sets the read threshold
		/// and ejects; checking for cards starts with the next poll.
		/// </summary>
		private void PollReader(object state)
		{
			REPLY reply;

			// Try to open reader
			if (readerSerialNumber == null)
			{
				if (OpenReader())
				{
					// Load the Master Key
					byte[] keyData = new byte[] 
					{
						0x33, 0x32, 0x34, 0x30,            // Key index in ASCII: '3','2','4','0'
						0x30, 0x30, 0x31,                  // Key version in ASCII: '0','0','1'
						0x30, 0x30, 0x30, 0x30, 0x30, 0x30 // Expiration date in ASCII: '0','0','0','0','0','0'
					};
					if (!ExecuteCommand(0x30, 0x30, keyData, out reply))
						CloseReader();

					// Configure the reader for normal operation
					//   Adjust the "read buffer" threshold from 128 (default) to 0 (immediate buffer read)
					if (!ExecuteCommand(0x3A, 0x30, new byte[] { 0x31 }, out reply))
						CloseReader();
					EjectCard();
				}
				return;
			}

			bool error = false;

			// Check if a card is present
			if (ExecuteCommand(0x31, 0x31, null, out reply))
			{
				// A card in the slot is handled only when no removal is awaited; after Eject, a
				// card still sitting there is left alone until it is taken out.
				if ((reply.Data[0] & 0x0F) > 0)
				{
					// There is a card present
					if (waitForRemoval == false)
					{
						// Move the card to the entry position
						ExecuteCommand(0x34, 0x30, null, out reply);
						// Read track data
						if (ExecuteCommand(0x36, 0x35, null, out reply))
						{
							CardInfo info = new CardInfo(index, true);
							// Track data is split on '~' (0x7E), starting at track 1; for example,
							// 'AB~CD~EF' gives Tracks[1]='AB', Tracks[2]='CD' and Tracks[3]='EF',
							// and a track that gets no bytes stays null.
							int trackIdx = 1;
							// read data bytes, parsing '~' as track separator
							for (int idx = 0; idx < reply.DataSize; idx++)
							{
								if (reply.Data[idx] == 0x7E)
									trackIdx++;
								else
								{
									if (info.Tracks[trackIdx] == null)
										info.Tracks[trackIdx] = "";
									info.Tracks[trackIdx] += ((char)reply.Data[idx]).ToString();
								}
							}

							// A read with no text in tracks 1 to 3 counts as an error and ejects
							// the card; otherwise cardPresent keeps the same card from being
							// reported on every poll.
							if (string.IsNullOrEmpty(info.Tracks[1]) && string.IsNullOrEmpty(info.Tracks[2]) && string.IsNullOrEmpty(info.Tracks[3]))
								error = true;
							else if (cardPresent == false)
							{
								cardPresent = true;
								CardEvent(info);
							}
						}
						else
							error = true;
					}
				}
				else
				{
					// No card present
					if (waitForRemoval == true)
					{
						// Removal is reported only when Eject asked for it, and both flags are
						// cleared so that the next inserted card is read and reported.
						waitForRemoval = false;
						cardPresent = false;
						Trace.Trc("SANKYO: Card removed (in polling)");
						CardEvent(null);
					}
				}
			}
			else
				error = true;

			// Something went wrong: eject card
			if (error)
			{
				Trace.Trc("SANKYO: Ejecting card because of error");
				EjectCard();
				// Only cardPresent is cleared here; waitForRemoval stays as it was, so a removal
				// event follows only if Eject set it.
				cardPresent = false;
			}
		}

		/// <summary>
		/// Pauses polling while it ejects, marks that a removal is awaited and checks the slot at
		/// once. If the slot is already empty, both flags are cleared and no CardEvent(null)
		/// follows; otherwise the next poll that finds it empty raises that event. Returns true
		/// when no card is present.
		/// </summary>
		public bool Eject()
		{
			try 
			{
				timer.Stop(true);
				EjectCard();

				// Remove the DevicePrompt at the next removal
				waitForRemoval = true;

				// Check if a card is present
				REPLY reply;
				if (ExecuteCommand(0x31, 0x31, null, out reply) && ((reply.Data[0] & 0x0F) == 0))
				{
					// No cards present
					cardPresent = false;
					waitForRemoval = false;
					Trace.Trc("SANKYO: Card removed (in Eject)");
				}
				return !cardPresent;
			}
			finally 
			{
				timer.Start();
			}
		}
	}
}
