using System.Text;
using System.Threading;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	/// <summary>
	/// Implement the Axiohm A31 Card Reader
	///
	/// Note, it's a block reader and need to put in in block mode whenever
	/// it boots up!
	/// </summary>
	public class CardReaderAxiohm31A:ICardReader
	{
		#region Interface CardReader
		public int Index { get=>index; set=>index=value; }
		#endregion

		#region Events
		public event CardReaderEvent CardEvent; 
		#endregion

		#region Ctor/Dtor
		/// <summary>
		/// ctor through ini-file params
		/// Param: Port
		/// </summary>
		/// <param name="param">Ini Parameter</param>
		public CardReaderAxiohm31A(IniValue param)
		{
			port=new SerialPort(param.ValueOf("Port"),"Card reader Axiohm31A",SerialPort.Handshaking.None);
			timer=new PollTimer(new TimerCallback(PollReader),this,port.DeviceName,1000,100); 
			Trace.Log("{0} created on {1}",port.DeviceName,port.PortParameters);
		}

		/// <summary>
		/// d'tor
		/// </summary>
		~CardReaderAxiohm31A()
		{
			Close();
		}
		#endregion
                                                  
																				  
		#region Interface CardReader
		/// <summary>
		/// Close the device
		/// </summary>
		public void Close()
		{
			if (timer != null)
				timer.Dispose();
			if (port != null)
				port.Close();
			timer=null;
			port=null;
		}

		/// <summary>
		/// Enables the device
		/// </summary>
		public void Enable()
		{
			timer.Start();
		}

		/// <summary>
		/// Disables the device
		/// </summary>
		public void Disable()
		{
			timer.Stop();
		}

		/// <summary>
		/// Eject the card. 
		/// Returns NO. Use hardware button.
		/// </summary>
		/// <returns>true, if card must be removed, else false</returns>
		public bool Eject()
		{
			return true;
		}

		/// <summary>
		/// Write balances on card.
		/// Not possible --> update display and bring back read result
		/// </summary>
		/// <param name="info">Contains all balance data</param>
		public void CardWrite(CardInfo info)
		{
			info.WriteContinueResult=CardInfo.WriteContinue.Abort;
			info.WriteCardResult=CardInfo.WriteResult.ReadOnly;
		} 
		#endregion

		#region Local Functions
		/// <summary>
		/// Read the tracks from the card.
		/// If a card is read, fire the CardEvent with the tracks
		/// </summary>
		/// <param name="state">Not used, here because TimerCallBack needs it</param>
		private void PollReader(object state)
		{
			// Polling only starts reading once bytes are queued; after that, each Read waits up to
			// 100 ms, so the loop ends when the reader pauses for that long.
			if (port.BytesInRxQueue() > 0)
			{
				StringBuilder track = new StringBuilder(200);

				char ch;  
				while (port.Read(out ch, 100)) track.Append(ch);
				
				CardInfo info=new CardInfo(index,false); 
				string trackstr = track.ToString();
				int indexInString; 
				// The buffer holds records of the form marker, data, CR. A marker of '{' goes to
				// track 1, '|' to track 2 and '}' to track 3. Example: "{ABC\r|123\r" sets
				// Tracks[1]="ABC" and Tracks[2]="123".
				do 
				{ 
					indexInString = trackstr.IndexOf('\r'); 
					// A CR at position 0 (a record with no marker), or no CR at all, ends the
					// loop. Any text after the last CR is dropped.
					if (indexInString > 0) 
					{ 
						string trackdata = trackstr.Substring(1,indexInString-1);
						// Records whose marker is unknown are skipped, but the loop still moves
						// past them.
						switch (trackstr[0]) 
						{ 
							case '{' : 
								info.Tracks[1] = trackdata; 
								break; 
							case '|' : 
								info.Tracks[2] = trackdata; 
								break; 
							case '}' : 
								info.Tracks[3] = trackdata; 
								break; 
						} 
						trackstr = trackstr.Substring(indexInString+1); 
					} 
				} 
				while (indexInString > 0) ; 

                // The event fires even if no track was found, and then carries empty tracks.
                CardEvent(info);
			}
		}
		#endregion

		#region Attributes
		private SerialPort port;
		private PollTimer timer;
		private int index;
		#endregion
	}
}
