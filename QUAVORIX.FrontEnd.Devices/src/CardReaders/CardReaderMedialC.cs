/*
 * Polls a Medial-C card reader through the native T1Prot32.dll, opened on a COM port at 9600 baud,
 * even parity, 8 data bits and 1 stop bit. Each PollReader call asks the reader whether a card is
 * present. A newly inserted card is read and reported once through CardEvent, with an identifier
 * built from its bytes, and its removal is reported with null. currentCardNumber links these two
 * steps and is what Eject checks; writing is always refused.
 */
using System;
using System.Runtime.InteropServices;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	public class CardReaderMedialC : ICardReader
	{
		#region T1Prot32.dll 

		[DllImport("T1Prot32.dll")]
		private static extern int TSIOpenConnection(	int port,
														int baudRate,
														char parity,
														int databits,
														int stopbits,
														int portAddr,
														int irq);

		[DllImport("T1Prot32.dll")]
		private static extern int TSICloseConnection(int handle);

		[DllImport("T1Prot32.dll")]
		private static extern uint mcReadCard(	int handle,
												int from,
												int lenmem,
												byte[] buffer,
												ref int bytesRead);


		[DllImport("T1Prot32.dll")]
		private static extern uint MedialCommand(	int handle,
													byte dad,
													byte cla,
													byte ins,
													byte p1,
													byte p2,
													byte len,
													byte[] outputData,
													int outputLength,
													byte[] inputData,
													ref int inputLength);

		#endregion

		public event CardReaderEvent CardEvent;

		private int index;
		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		private PollTimer timer;
		private int handle = -1;
		private string currentCardNumber;

		/// <summary>
		/// buffer serves both as the 5-byte output of MedialCommand and as the target of
		/// mcReadCard, while answer receives the status reply.
		/// </summary>
		private readonly byte[] buffer = new byte[100];
		private readonly byte[] answer = new byte[100];

		public CardReaderMedialC(QUAVORIX.Utilities.IniValue param)
		{
			string portName = param.ValueOf("Port", null);
			// The name must have the form 'COM3': the text after the third character is parsed, so
			// 'COM3' gives 3, and a name shorter than four characters is rejected.
			if (portName == null || portName.Length < 4)
				throw new ApplicationException("Port not defined");
			int portNum;
			if (!int.TryParse(portName.Substring(3), out portNum))
				throw new ApplicationException("Invalid port number");
			handle = TSIOpenConnection(portNum, 9600, 'E', 8, 1, 0, 0);
			// A negative handle ends construction with an exception that includes the returned
			// code.
			if (handle < 0)
				throw new ApplicationException("The Medial-C reader cannot be opened: error code is " + handle.ToString());
				
			timer = new PollTimer(PollReader, this, "Card Reader MedialC", 1000, 200);
			Trace.Log("Medial-C reader created on {0}:9600,e,8,1", portName);
		}

		~CardReaderMedialC()
		{
			Close();
		}

		public void Close()
		{
			if (timer != null)
				timer.Dispose();
			timer = null;
			if (handle >= 0)
				TSICloseConnection(handle);
			handle = -1;
		}

		public void Enable()
		{
			timer.Start();
		}

		public void Disable()
		{
			timer.Stop();
		}

		/// <summary>
		/// Moves no card and reports true once polling has seen the card removed.
		/// </summary>
		public bool Eject()
		{
			return (currentCardNumber == null);
		}

		/// <summary>
		/// This reader has no write support, so every call aborts with DoNotWriteAgain.
		/// </summary>
		public void CardWrite(CardInfo info)
		{
			info.WriteContinueResult = CardInfo.WriteContinue.Abort;
			info.WriteCardResult = CardInfo.WriteResult.DoNotWriteAgain;
		}

		void PollReader(object state)
		{
			// answerLength is reset to the buffer size before each call, because the native call
			// receives it by reference.
			int answerLength = answer.Length;
			uint rc = MedialCommand(handle, 1, 0xF0, 0xB4, 0x01, 0x00, 0x01, buffer, 5, answer, ref answerLength);
			// Only the low 16 bits of the return code are compared, and 0x9000 counts as success.
			rc &= 0xFFFF;
			if (rc == 0x9000)
			{
				// A first reply byte of 0x00 means no card and 0x01 means a card; a card already
				// recorded is not read again until it is removed.
				if (answer[0] == 0x00)
				{
					if (currentCardNumber != null)
					{
						Trace.Log("MEDIALC: Card '{0}' removed", currentCardNumber);
						currentCardNumber = null;
						CardEvent(null);
					}
				}
				else if (answer[0] == 0x01 && currentCardNumber == null)
				{
					answerLength = buffer.Length;
					rc = mcReadCard(handle, 0, 17, buffer, ref answerLength);
					// mcReadCard's result is not masked, and both 0x9000 and 0 are accepted.
					if (rc == 0x9000 || rc == 0x0000)
					{
						CardInfo info = new CardInfo(index, true);
						// The identifier is bytes 0-2 and 14-16 of the 17 read, in hex; for
						// example, 12 34 56 ... AB CD EF gives '123456ABCDEF'.
						currentCardNumber = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}", buffer[0], buffer[1], buffer[2], buffer[14], buffer[15], buffer[16]);
						info.Tracks[0] = "MEDIALC" + currentCardNumber;
						Trace.Log("MEDIALC: card '{0}' read", currentCardNumber);
						CardEvent(info);
					}
					else
						Trace.Trc("MEDIALC: Error in mcReadCard, rc={0:X4}", rc);
				}
			}
			else
				Trace.TrcFull("MEDIALC: MedialCommand, rc={0:X4}", rc);
		}
	}
}
