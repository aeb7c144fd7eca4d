using System;
using System.Runtime.InteropServices;
using System.Threading;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	public class CardReaderLink:ICardReader
	{
		#region Imports
		[DllImport("axreaderlink.dll",EntryPoint="LinkInitialize")]
		static extern void LinkInitialize();

		[DllImport("axreaderlink.dll",EntryPoint="LinkFinalize")]
		static extern void LinkFinalize();

		[DllImport("axreaderlink.dll",EntryPoint="LinkDetected")]
		static extern bool LinkDetected();

		[DllImport("axreaderlink.dll",EntryPoint="LinkSerialNumber")]
		static extern int LinkSerialNumber(int readCached);

		[DllImport("axreaderlink.dll",EntryPoint="LinkReadWords")]
		static extern bool LinkReadWords(int readCached, int numWords, out int word0, out uint word, out int word2, out int word3, out int word4);

		[DllImport("axreaderlink.dll",EntryPoint="LinkWriteWords")]
		static extern bool LinkWriteWords(int verifyWrite, int numWords, int word0, uint word1, int word2, int word3, int word4);
		#endregion
	
		#region Events
		/// <summary>
		/// Event announcing the reading result, or null if card read premature
		/// </summary>
		public event CardReaderEvent CardEvent;
		#endregion

		#region CardReader interface
        public int Index { get=>index; set=>index=value; }
		#endregion

		#region Ctor/Dtor
		/// <summary>
		/// ctor through ini-file params
		/// Param: ReadOnly
		/// </summary>
		/// <param name="param">Ini Parameter</param>
		public CardReaderLink(IniValue param)
		{
			// Any ReadOnly entry, whatever its value, turns on read-only mode.
			readOnly = param.ValueOf("ReadOnly")!=null;
			LinkInitialize();
			lastSerialNum=NoCard;
			timer=new PollTimer(new TimerCallback(PollReader),this,"Card Reader Link",1000,100); 
			Trace.Log("AxReaderLink created");
		}

		/// <summary>
		/// d'tor
		/// </summary>
		~CardReaderLink()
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
			if (timer!=null)
			{	timer.Dispose();
				LinkFinalize();
			}
			timer=null;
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
		/// Returns wether card removed.
		/// </summary>
		/// <returns>true, if card must be removed, else false</returns>
		public bool Eject()
		{
			return lastSerialNum==NoCard;
		}

		/// <summary>
		/// Write balances on card.
		/// </summary>
		/// <param name="info">Contains all balance data</param>
		public void CardWrite(CardInfo info)
		{if (readOnly)
			{	info.WriteCardResult=CardInfo.WriteResult.ReadOnly;
				return;
			}

			bool wasActive = timer.Active;
			try
			{	info.WriteContinueResult=CardInfo.WriteContinue.MustContinue;
				// The poll timer is stopped so PollReader cannot use the DLL during the write. The
				// finally block restarts it, if it was running, on every path, including the early
				// returns.
				if (!timer.Stop())
				{	info.WriteCardResult=CardInfo.WriteResult.GenericWriteError;
					return;
				}
				if (!LinkDetected())
				{	info.WriteCardResult=CardInfo.WriteResult.CardNotPresent;
					return;
				}
				// Only the card that was read may be written. The serial number is compared as a
				// decimal string with the CardID set in PollReader.
				if (info.CardID!=LinkSerialNumber(1).ToString())
				{	info.WriteCardResult=CardInfo.WriteResult.CardIsDifferent;
					return;
				}

				// Amounts are stored in cents. Cash uses a full 32-bit word. Voucher and bonus
				// share one word, 16 bits each, with voucher in the high half. Example: voucher
				// 12.34 and bonus 5.00 give 1234<<16 | 500. A value above 655.35 makes
				// Decimal.ToUInt16 throw.
				int newCashBalance=Decimal.ToInt32(info.NewCashBalance*100);
				uint voucherBonus=(uint)Decimal.ToUInt16(info.NewVoucherBalance*100)<<16;
				voucherBonus|=Decimal.ToUInt16(info.NewBonusBalance*100);
				int operationNum=(info.DeleteOperationNum==0)?info.OperationNum+1:info.DeleteOperationNum+1;	// delete op is next write op

				// Three words are written: cash, voucher/bonus and the operation number. The first
				// argument asks the DLL to verify the write.
				if (LinkWriteWords(1, 3, newCashBalance, voucherBonus, operationNum, 0, 0))
				{	info.WriteCardResult=CardInfo.WriteResult.WriteOk;
					// The counter is written back to whichever field produced it, so the caller
					// sees the number now on the card.
					if (info.DeleteOperationNum!=0)
						info.DeleteOperationNum=operationNum;
					else
						info.OperationNum=operationNum;
				}
				else
					info.WriteCardResult=CardInfo.WriteResult.GenericWriteError;
			}
			finally
			{	if (wasActive) timer.Start();
			}
		} 
		#endregion

		#region Local Functions
		/// <summary>
		/// Read the CardID from the card, using the card raeder DLL
		/// If a complete card is read, fire the CardEvent with the ID
		/// </summary>
		/// <param name="state">Not used, here because TimerCallBack needs it</param>
		private void PollReader(object state)
		{
			if (LinkDetected())
			{
				// Only the first detection of a card fires an event. Later polls with the same
				// card present do nothing until it is removed.
				if (lastSerialNum==NoCard)
				{	int newSerialNum=LinkSerialNumber(1);
					// A serial number of -1, or a failed read, leaves lastSerialNum at NoCard, so
					// the next poll tries again.
					if ((newSerialNum!=-1) && LinkReadWords(0, 4, out int cashBalance, out uint voucherBonus, out int operationNum, out int pricelevel, out int word4))
						{	lastSerialNum=newSerialNum;
							Trace.Trc("LINK: Card={0}, data={1},{2},{3},{4},{5}", lastSerialNum, cashBalance, voucherBonus, operationNum, pricelevel, word4);
							
							if (readOnly)
							{	var cinfo=new CardInfo(index, true);
								// The ID is zero-padded to 10 digits. Example: serial 4711 gives
								// "LINK0000004711".
								cinfo.Tracks[0]=String.Format("LINK{0:0000000000}", lastSerialNum);
								CardEvent(cinfo);
							}
							else
							{	var cinfo=new CardInfo(index, true);
								cinfo.Tracks[0]=String.Format("LINK{0:0000000000}", lastSerialNum);
								cinfo.CardID=lastSerialNum.ToString();
								cinfo.CashBalance= cashBalance / (decimal)100.0;
								cinfo.VoucherBalance= (voucherBonus >> 16) / (decimal)100.0;
								cinfo.BonusBalance= (voucherBonus & 0xFFFF) / (decimal)100.0;
								// 320 stays below the 655.35 that one 16-bit cent field can hold.
								cinfo.MaxBonusBalance=new Decimal(320);
								cinfo.MaxVoucherBalance=new Decimal(320);
								cinfo.OperationNum=operationNum;
								// Only the low byte of the fourth word is the price level.
								cinfo.CardPricelevelCode=pricelevel&0xFF;
								CardEvent(cinfo);
							}
							return;
						}
				}
			}
			else if (lastSerialNum!=NoCard)
			{
				Trace.Trc("LINK: Card removed");
				lastSerialNum=NoCard;
				// Removal is signalled with a null CardInfo, and only in read/write mode.
				if (!readOnly)
					CardEvent(null);
			}
		}
		#endregion

		#region Attributes and constants
		PollTimer timer;
		int lastSerialNum;
		/// <summary>
		/// int.MaxValue marks "no card present", which is also what Eject tests for.
		/// </summary>
		private const int NoCard=int.MaxValue;
		private readonly bool readOnly;
		private int index;
		#endregion
	}
}
