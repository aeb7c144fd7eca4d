/*
 * Drives a serial note acceptor by polling. A PollTimer calls PollReader, which sends a STATUS
 * request through SendCommand and raises NoteEvent in one of three ways: with the configured value
 * of an escrowed note, with a hardware-problem flag when the device is jammed or full, or with
 * null once the window set by Enable has expired. Stack and Eject pause the timer and resend their
 * command until the status bits show an outcome, then restart the timer if it was running.
 * lastNoteIndex keeps one escrowed note from being reported twice until Stack or Eject has sent
 * its commands.
 */
using System;
using System.Threading;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.NoteAcceptors
{
	public class NoteAcceptorGBA : INoteAcceptor
	{
		private enum CommandReturn
		{
			AnswerTimeout,
			FrameError,
			Ok
		}

		public event NoteAcceptorEvent NoteEvent;

		/// <summary>
		/// Slots 1 to 7 hold the configured note values and slot 0 stays 0; the device's 3-bit note
		/// number indexes this array directly.
		/// </summary>
		private readonly decimal[] noteValues = new decimal[8];

		private SerialPort port;

		private PollTimer timer;

		private DateTime activityStart;

		private int secondsTimeout;

		private readonly int preDisableSeconds;

		/// <summary>
		/// Bit n-1 is set when note n has a positive value. For example, Note1Value=5 and
		/// Note3Value=20 give 1|4 = 5. The mask is sent as byte 3 of every request.
		/// </summary>
		private readonly int acceptedNotesMask;

		/// <summary>
		/// Stays nonzero after a note has been reported, so later escrow replies report nothing
		/// until Stack or Eject resets it.
		/// </summary>
		private int lastNoteIndex;

		/// <summary>
		/// Alternates between 0 and 1 and advances only on a valid reply whose echoed bit matches,
		/// so after a bad reply the next request reuses the same number.
		/// </summary>
		private byte frameNumber;

		private const int IDLE = 1;

		private const int ACCEPTING = 2;

		private const int ESCROWED = 4;

		private const int STACKING = 8;

		private const int STACKED = 16;

		private const int RETURNING = 32;

		private const int RETURNED = 64;

		private const int CHEATED = 256;

		private const int REJECTED = 512;

		private const int JAMMED = 1024;

		private const int FULL = 2048;

		/// <summary>
		/// Command codes OR'd into byte 4 of the request.
		/// </summary>
		private const int STATUS = 0;

		private const int STACK = 32;

		private const int RETURN = 64;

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

		public NoteAcceptorGBA(IniValue param)
		{
			port = new SerialPort(param.ValueOf("Port"), "Note acceptor GBA");
			noteValues[1] = Convert.ToDecimal(param.ValueOf("Note1Value", "0"));
			noteValues[2] = Convert.ToDecimal(param.ValueOf("Note2Value", "0"));
			noteValues[3] = Convert.ToDecimal(param.ValueOf("Note3Value", "0"));
			noteValues[4] = Convert.ToDecimal(param.ValueOf("Note4Value", "0"));
			noteValues[5] = Convert.ToDecimal(param.ValueOf("Note5Value", "0"));
			noteValues[6] = Convert.ToDecimal(param.ValueOf("Note6Value", "0"));
			noteValues[7] = Convert.ToDecimal(param.ValueOf("Note7Value", "0"));
			// Polling stops this many seconds before the enable window ends (see PollReader).
			preDisableSeconds = Convert.ToInt32(param.ValueOf("PreDisableSeconds", "4"));
			timer = new PollTimer(PollReader, this, port.DeviceName, 1000, 300);
			// Stopped straight away so that polling begins only with Enable.
			timer.Stop();
			Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
			acceptedNotesMask = 0;
			acceptedNotesMask |= ((noteValues[1] > 0m) ? 1 : 0);
			acceptedNotesMask |= ((noteValues[2] > 0m) ? 2 : 0);
			acceptedNotesMask |= ((noteValues[3] > 0m) ? 4 : 0);
			acceptedNotesMask |= ((noteValues[4] > 0m) ? 8 : 0);
			acceptedNotesMask |= ((noteValues[5] > 0m) ? 16 : 0);
			acceptedNotesMask |= ((noteValues[6] > 0m) ? 32 : 0);
			acceptedNotesMask |= ((noteValues[7] > 0m) ? 64 : 0);
		}

		~NoteAcceptorGBA()
		{
			Close();
		}

		public void Close()
		{
			if (timer != null)
			{
				timer.Dispose();
			}
			if (port != null)
			{
				port.Close();
			}
			timer = null;
			port = null;
		}

		/// <summary>
		/// Each call restarts the window from now, so calling it while active extends the timeout.
		/// </summary>
		public void Enable(int secondsTimeout, decimal maximumAmount)
		{
			activityStart = DateTime.Now;
			this.secondsTimeout = secondsTimeout;
			if (!timer.Active)
			{
				timer.Start();
			}
		}

		public void Disable()
		{
			timer.Stop();
		}

		/// <summary>
		/// The request is STX 2, length 8, control byte, note mask, command, 0, ETX 3 and an XOR of
		/// bytes 1 to 5. With mask 5 the checksum is 8^0x10^5^0x11^0 = 0x0C. status and noteIndex
		/// are 0 on every failure path.
		/// </summary>
		private CommandReturn SendCommand(byte command, out int status, out int noteIndex)
		{
			noteIndex = 0;
			status = 0;
			// Discards stale input so the reply parsed below belongs to this request.
			port.ClearBuffers();
			byte[] request = new byte[8]
			{
				2,
				8,
				(byte)(frameNumber | 0x10),
				(byte)acceptedNotesMask,
				(byte)(0x11u | command),
				0,
				3,
				0
			};
			for (int i = 1; i < 6; i++)
			{
				request[7] ^= request[i];
			}
			port.Send(request);
			Trace.Trc("GBA<-Command={0}", (command == 0) ? "STATUS" : ((command == 32) ? "STACK" : "RETURN"));
			byte length = default(byte);
			byte[] response = new byte[20];
			if (!port.WaitFor(out byte _, 500, 2))
			{
				Trace.Trc("GBA: STX not received");
				return CommandReturn.AnswerTimeout;
			}
			if (!port.Read(out length, 100))
			{
				Trace.Trc("GBA: Frame length not received.");
				return CommandReturn.FrameError;
			}
			// The length byte counts the whole frame, including STX and itself, and must fit the
			// 20-byte buffer.
			if (length == 0 || length > 20)
			{
				Trace.Trc("GBA: Invalid frame lenght {0}", length);
				return CommandReturn.FrameError;
			}
			response[0] = 2;
			response[1] = length;
			for (int j = 2; j < length; j++)
			{
				if (!port.Read(out response[j], 100))
				{
					string received = "";
					for (int k = 0; k < j; k++)
					{
						received += $" {response[k]:X2}";
					}
					Trace.Trc("GBA: Incomplete Frame, bytes received=" + received);
					return CommandReturn.FrameError;
				}
			}
			byte lrc = 0;
			// XORs bytes 1 through length-3, leaving out the last two bytes. For length 10, bytes
			// 1 to 7 are checked against byte 9.
			for (int l = 1; l < length - 2; l++)
			{
				lrc ^= response[l];
			}
			string traceText = "GBA->";
			for (int m = 0; m < length; m++)
			{
				traceText += $" {response[m]:X2}";
			}
			traceText += $" - {lrc:X2}";
			// Byte 3 is the low half and byte 4 the high half of the 16-bit status word tested
			// below.
			int statusBits = (response[4] << 8) | response[3];
			if ((statusBits & 1) > 0)
			{
				traceText += " Idle";
			}
			if ((statusBits & 2) > 0)
			{
				traceText += " Accepting";
			}
			if ((statusBits & 4) > 0)
			{
				traceText += " Escrowed";
			}
			if ((statusBits & 8) > 0)
			{
				traceText += " Stacking";
			}
			if ((statusBits & 0x10) > 0)
			{
				traceText += " Stacked";
			}
			if ((statusBits & 0x20) > 0)
			{
				traceText += " Returning";
			}
			if ((statusBits & 0x40) > 0)
			{
				traceText += " Returned";
			}
			if ((statusBits & 0x100) > 0)
			{
				traceText += " Cheated";
			}
			if ((statusBits & 0x200) > 0)
			{
				traceText += " Rejected";
			}
			if ((statusBits & 0x400) > 0)
			{
				traceText += " Jammed";
			}
			if ((statusBits & 0x800) > 0)
			{
				traceText += " StackFull";
			}
			CommandReturn result;
			// The reply counts only if the checksum matches and bit 0 of its control byte echoes
			// the current frame number.
			if (lrc == response[length - 1] && (response[2] & 1) == frameNumber)
			{
				frameNumber = (byte)((frameNumber + 1) & 1);
				if (command == 0)
				{
					// A note counts only on STATUS replies with the escrow bit set and the low 3
					// bits of byte 5 clear; bits 3 to 5 give the note number. For example, 0x18
					// gives (0x18>>3)&7 = 3.
					if ((response[3] & 4) > 0 && (response[5] & 7) == 0)
					{
						noteIndex = ((response[5] >> 3) & 7);
						traceText += $" Note number={noteIndex}{((lastNoteIndex > 0) ? ", Discarded" : "")}";
						if (lastNoteIndex > 0)
						{
							noteIndex = 0;
						}
						else
						{
							lastNoteIndex = noteIndex;
						}
					}
					else
					{
						noteIndex = 0;
					}
					status = statusBits;
				}
				else
				{
					status = statusBits;
				}
				result = CommandReturn.Ok;
			}
			else
			{
				traceText += " LRC error";
				result = CommandReturn.FrameError;
			}
			Trace.Trc(traceText);
			return result;
		}

		/// <summary>
		/// Sends RETURN up to 101 times. A jammed reply makes the result false; an idle bit ends
		/// the loop with true. Returns false without sending anything if the timer cannot be
		/// stopped.
		/// </summary>
		public bool Eject()
		{
			bool active = timer.Active;
			if (!timer.Stop())
			{
				return false;
			}
			try
			{
				int status = 0;
				for (int i = 0; i <= 100; i++)
				{
					if (SendCommand(64, out status, out var _) == CommandReturn.Ok)
					{
						Thread.Sleep(100);
						if ((status & 0x400) > 0)
						{
							status = 0;
							break;
						}
					}
					if ((status & 1) != 0)
					{
						break;
					}
				}
				lastNoteIndex = 0;
				return status > 0;
			}
			finally
			{
				if (active)
				{
					timer.Start();
				}
			}
		}

		/// <summary>
		/// Keeps the Jammed default if the timer cannot be stopped or no decisive status arrives.
		/// The Stacked bit is tested first, so it wins over idle or returned bits in the same
		/// reply.
		/// </summary>
		public NoteAcceptorStackResult Stack()
		{
			bool active = timer.Active;
			NoteAcceptorStackResult result = NoteAcceptorStackResult.Jammed;
			if (!timer.Stop())
			{
				return result;
			}
			try
			{
				for (int i = 0; i <= 200; i++)
				{
					if (SendCommand(32, out var status, out int _) == CommandReturn.Ok)
					{
						Thread.Sleep(100);
						if ((status & 0x10) > 0)
						{
							result = NoteAcceptorStackResult.Stacked;
							break;
						}
						if ((status & 1) > 0 || (status & 0x20) > 0 || (status & 0x40) > 0)
						{
							result = NoteAcceptorStackResult.Returned;
							break;
						}
						if ((status & 0x400) > 0 || (status & 0x100) > 0 || (status & 0x200) > 0 || (status & 0x800) > 0)
						{
							result = NoteAcceptorStackResult.Jammed;
							break;
						}
						if ((status & 8) > 0)
						{
							// Replies showing stacking in progress do not use up an attempt, so
							// the loop runs for as long as the device reports stacking.
							i--;
						}
					}
				}
				return result;
			}
			finally
			{
				lastNoteIndex = 0;
				if (active)
				{
					timer.Start();
				}
			}
		}

		/// <summary>
		/// With secondsTimeout 30 and preDisableSeconds 4, it polls during the first 26 seconds,
		/// stays silent from 26 to 30, and raises NoteEvent(null) on every tick after 30.
		/// </summary>
		private void PollReader(object state)
		{
			if (DateTime.Now > activityStart.AddSeconds(secondsTimeout))
			{
				NoteEvent(null);
				return;
			}
			if (!(DateTime.Now < activityStart.AddSeconds(secondsTimeout - preDisableSeconds)) || SendCommand(0, out var status, out var noteIndex) != CommandReturn.Ok)
			{
				return;
			}
			if (noteIndex > 0)
			{
				// Restarts the window so that the timeout counts from the last note.
				activityStart = DateTime.Now;
				NoteInfo noteInfo = new NoteInfo(Index);
				noteInfo.NoteValue = noteValues[noteIndex];
				NoteEvent(noteInfo);
			}
			else if ((status & 0x400) > 0 || (status & 0x800) > 0)
			{
				// Reported only when no note came in this tick.
				NoteInfo hardwareProblemInfo = new NoteInfo(Index);
				hardwareProblemInfo.HardwareProblems = true;
				NoteEvent(hardwareProblemInfo);
			}
		}
	}
}
