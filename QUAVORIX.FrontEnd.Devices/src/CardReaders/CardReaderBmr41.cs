using System;
using System.Threading;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	public class CardReaderBmr41:ICardReader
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
		public CardReaderBmr41(IniValue param)
		{
			port=new SerialPort(param.ValueOf("Port"),"Card reader BMR41",SerialPort.Handshaking.None); 
			timer=new PollTimer(new TimerCallback(PollReader),this,port.DeviceName,1000,100);
			Trace.Log("{0} created on {1}",port.DeviceName,port.PortParameters);
		}

		/// <summary>
		/// d'tor
		/// </summary>
		~CardReaderBmr41()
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
		/// Returns always true, no eject support.
		/// Use hardware button to eject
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
		/// If a complete card is read, fire the CardEvent with the tracks
		/// </summary>
		/// <param name="state">Not used, here because TimerCallBack needs it</param>
		private void PollReader(object state)
		{
			char c;
			// Nothing is read unless STX (0x02) is waiting. A wait time of 0 keeps the timer
			// callback from blocking.
			if (!port.WaitFor(out c, 0, new char[]{'\u0002'}))		// Start sentinel ?
				return;

			var info=new CardInfo(index, false);
			// Each field after STX is read until ETX (0x03). The prefix '%' means track 1, ';'
			// track 2 and '+' track 3, and the data runs up to '?'. Any other character is
			// skipped.
			do 
			{
				// A 100 ms read timeout throws the whole card away with no event, so a partial
				// read is never reported.
				if (!port.Read(out c, 100)) 
					return;

				int y;
				switch (c)
				{
					case '%': y=1; break;
					case ';': y=2; break;
					case '+': y=3; break;
					default: y=0; break;
				}

                if(y>0 && !port.Read(out info.Tracks[y], 100, new char[]{'?'}))
					return;
			} while (c!='\u0003');

			CardEvent(info);
		}
		#endregion

		#region Attributes
		private SerialPort port;
		private PollTimer timer;
		private int index;
		#endregion
	}
}
