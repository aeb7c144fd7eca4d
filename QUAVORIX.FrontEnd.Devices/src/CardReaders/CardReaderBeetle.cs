using System.Windows.Forms;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	public class CardReaderBeetle:ICardReader, IMessageFilter
	{
#pragma warning disable 67
		public event CardReaderEvent CardEvent;
#pragma warning restore 67

        public int Index { get => index;set=>index=value ;}

		#region Ctor/Dtor
		/// <summary>
		/// ctor through ini-file params
		/// </summary>
		/// <param name="param">Ini-file parameter</param>
		public CardReaderBeetle(IniValue param)
		{
			string def=param.ToString();// Not used any further
			// The filter sees every Windows message of the application thread before the forms do,
			// which is how key strokes from the keyboard-wedge reader are taken out.
			Application.AddMessageFilter(this);		// Installs Message-Preproessor
			tracks=new string[4];
			Trace.Log("Beetle MSR reader created on keyboard port");
		}

		#endregion
                                                  
																				  
		#region Interface CardReader
		public void Close()
		{
			Application.RemoveMessageFilter(this);
		}

		public void Enable()
		{}

		public void Disable()
		{}

		public bool Eject()
		{
			return true;
		}

		public void CardWrite(CardInfo info)
		{
			info.WriteContinueResult=CardInfo.WriteContinue.Abort;
			info.WriteCardResult=CardInfo.WriteResult.ReadOnly;
		} 
		#endregion

		#region Interface IMessageFilter
		/// <summary>
		/// Asynchronous Keyboard Reader (from MagStripe-Exp)
		/// 
		/// Scans application key-messages for card-reader keyboard codes
		/// Synchronous version
		/// </summary>
		/// 
		/// <returns>true if not needed by main app</returns>
		public bool PreFilterMessage(ref Message m)
		{bool blockAppKey=false;
			const int WM_KEYDOWN=0x0100;
			const int WM_KEYUP=0x0101;
			const int ScanShift=42;
			const int ScanControl=29;

			if (m.Msg==WM_KEYDOWN || m.Msg==WM_KEYUP)
			{KeyboardKey key=new KeyboardKey(ref m);

				if (m.Msg==WM_KEYDOWN)
				{	if (key.Scancode == ScanShift)
						shiftPressed=true;
					else if (key.Scancode == ScanControl)
						state = State.EXP_CTRLUP1;
				
					// During a reader sequence, key-downs are kept from the application. In the
					// idle state only the Control key-down is blocked.
					if (state!=State.EXP_CTRLUP1 || key.Scancode==ScanControl)
						blockAppKey=true;
				}
				else			// WM_KEYUP
				{	if (key.Scancode==ScanControl)
					{	if (state==State.EXP_CTRLUP1)
							state=State.EXP_CTRLUP2;
						else if (state==State.EXP_CTRLUP2)
						{	tracks[1]="";
							tracks[2]="";
							tracks[3]="";
							state=State.EXP_INDICATOR;
						}
						else
							state=State.EXP_CTRLUP1;
					}
					else if (key.Scancode == ScanShift)
					{	shiftPressed=false;
						// A Shift key-up reaches the application only when no reader sequence is
						// running.
						blockAppKey=state!=State.EXP_CTRLUP1;
					}
					else
					{	char ch=key.ScancodeToChar(shiftPressed);	// Filter Char without shift state based on WM_KEYSTATE
						if (ch!=0)
						{	CardInfo info;
							Action a=SeparateKeyboardInput(ch);
							switch (a)
							{
								case Action.KeyNotProcessed:
									break;
								case Action.KeyProcessed:
									blockAppKey=true;
									break;
								// The card event is raised from inside the message filter, so
								// handlers run on the UI thread. This key is not blocked.
								case Action.CardRead:
									info = new CardInfo(index, false);
									info.Tracks[1]=tracks[1];
									info.Tracks[2]=tracks[2];
									info.Tracks[3]=tracks[3];
									CardEvent(info);
									break;
								case Action.KeyLock:
									blockAppKey=true;
									break;
								case Action.WaiterKey:
									blockAppKey=true;
									break;
								case Action.BadTransfer:
									blockAppKey=true;
									break;
							}
						}
					}
				}
			}

			return blockAppKey;
		}
		#endregion Interface IMessageFilter

		#region Local functions
		/// <summary>
		/// Filters external reader keyboard sequence from keyboard key events
		/// </summary>
		/// <param name="chIn">Raw key character</param>
		/// <returns>Hander action</returns>
		Action SeparateKeyboardInput(char chIn)
		{
			switch (state)
			{
				case State.EXP_CTRLUP2:
					// Expect Control up 2'nd
					return Action.KeyNotProcessed;
 
				case State.EXP_CTRLUP1:
					// Expect Control up 1'st
					return Action.KeyNotProcessed;
 
				case State.EXP_INDICATOR :
					// Expect start indicator
					switch (chIn)
					{ 
						case 'k' :
							state = State.EXP_POS;      /* expecting poition information   */
							return Action.KeyProcessed;
						case 'w' :
							state = State.EXP_WKEYNUM;  /* expecting waiter key numbers    */
							waiterKeyNum = 0;
							waiterKeyDigits = 0;
							return Action.KeyProcessed;
						case 'c' :
							state = State.EXP_TRACK;    /* expecting track information     */
							return Action.KeyProcessed;
						default :
							state = State.EXP_CTRLUP1;  /* error wrong indicator  => reset */
							return Action.KeyNotProcessed;
 					}
				case State.EXP_POS:
					switch (chIn)
					{
 						case '0' :  case '1' :  case '2' : 
 						case '3' :  case '4' :  case '5' :
 						case 't' :
							/* data accepted for position #        */
							state = State.EXP_CTRLUP1;  /* reset */
							return Action.KeyLock;
						default:
							break;
					}
 					state = State.EXP_CTRLUP1;
					return Action.KeyNotProcessed;
 
				case State.EXP_WKEYNUM :  
					/* get waiter key, max 3 digits    */
					waiterKeyNum = (waiterKeyNum * 10) + (chIn - 48);
					waiterKeyDigits++;
					if (waiterKeyDigits >= 3)
					{	state = State.EXP_CTRLUP1;
						return Action.WaiterKey;
					}
					return Action.KeyProcessed;

				case State.EXP_TRACK :
					switch (chIn)
					{ case '\r' :    /* come in without specifying track */
						state = State.EXP_CTRLUP1;
						return Action.CardRead;
					case '1' :   /* track-1 expected     */
						trackNum = 1;
						state = State.EXP_STATUS;
						return Action.KeyProcessed;
					case '2' :   /* track-2 expected     */
						trackNum = 2;
						state = State.EXP_STATUS;
						return Action.KeyProcessed;
					case '3' :   /* track-3 expected     */
						trackNum = 3;
						state = State.EXP_STATUS;
						return Action.KeyProcessed;
					default :       /* some error -> recover    */
						state = State.EXP_RECOVER;
						return Action.KeyProcessed;
					}
 
				case State.EXP_STATUS :    /* check track status (stored as first char in track[x]) */
					// The LRC starts at 5 for track 1 and 11 for tracks 2 and 3. Characters are
					// XORed in after being shifted down by 32 (track 1) or by '0' (tracks 2 and
					// 3).
					trackLrc = (trackNum==1)?05:11;	/* (0x20 ^ 0x25 =05)=initial bcc       */
					switch (chIn)
					{ case '\r':    /* source or track is empty       	*/
						state = State.EXP_CTRLUP1; /* parity, frame error etc.   	*/
						return Action.BadTransfer;
					case '0':   /* track is OK    						*/
						state = State.EXP_DATA;
						return Action.KeyProcessed;
					case '1':   /* some error occured: p/f/lrc/length/missing etc   */
					case '2':   /* error occured which can't be acknowledged  */
						state = State.EXP_LRCIGNHIGH;
						return Action.KeyProcessed;
					default:    /* some error: recover    */
						state = State.EXP_RECOVER;
						return Action.KeyProcessed;
					}
 
				case State.EXP_DATA:    /* accept data bytes + Lrc computation */
					if (chIn=='\r')
					{	state=State.EXP_CTRLUP1;
						return Action.BadTransfer;
					}
					byte b=(byte)chIn;
					if (trackNum==1)
					{	if (b>=(byte)'a') 
							b-=(byte)' ';
						trackLrc ^= b - 32;	
					}
					else
						trackLrc ^= b - 48;
						  
					// The end sentinel '?' is counted in the LRC but not stored in the track.
					if(chIn == '?')
					{
						state = State.EXP_LRCHIGH;
					}
					else
					{
						tracks[trackNum]+=chIn.ToString();
					}
					return Action.KeyProcessed;
 
				case State.EXP_LRCHIGH:  /* extract LRC check high bit      */
					if (chIn=='\r')
					{	state=State.EXP_CTRLUP1;
						return Action.BadTransfer;
					}
					// The LRC comes as two hex digits, high one first. A non-hex character
					// leads to recovery.
					if (!int.TryParse(chIn.ToString(), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out lrcHi))
					{	state = State.EXP_RECOVER;
						return Action.KeyProcessed;
					}
					state = State.EXP_LRCLOW;
					return Action.KeyProcessed;
 
				case State.EXP_LRCLOW:  /* extract LRC check low bit       */
					if (chIn=='\r')
					{	state=State.EXP_CTRLUP1;
						return Action.BadTransfer;
					}
					if (!int.TryParse(chIn.ToString(), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out lrcLo))
					{	state = State.EXP_RECOVER;
						return Action.KeyProcessed;
					}
					// Once the check passes, the state goes back to waiting for the next track
					// marker. A CR there then reports the read.
					if (lrcHi*16+lrcLo==trackLrc)	// Check LRC-Value
						state = State.EXP_TRACK;
					else
					{	Trace.Log("Beetle MSR checksum error: got={0:X2}, expected={1:X2}",lrcHi*16+lrcLo,trackLrc);
						state = State.EXP_RECOVER;
					}
					return Action.KeyProcessed;
 
				// For tracks with status '1' or '2', the two LRC characters are consumed without
				// any check.
				case State.EXP_LRCIGNHIGH:  /* unconditionally skip next 2 chars */
					state = State.EXP_LRCIGNLOW;
					return Action.KeyProcessed;

				case State.EXP_LRCIGNLOW:   /* unconditionally skip next 2 chars */
					state = State.EXP_TRACK;
					return Action.KeyProcessed;

				case State.EXP_RECOVER:  /* skip all chars until '\r'         */
					if (chIn=='\r')
					{	state=State.EXP_CTRLUP1;
						return Action.BadTransfer;
					}
					return Action.KeyProcessed;
			}
	
			return Action.KeyNotProcessed;
		}
		#endregion Local functions

		#region Attributes
		private int index;
		enum State {
			EXP_CTRLUP1,EXP_CTRLUP2,EXP_INDICATOR,EXP_POS,EXP_WKEYNUM,EXP_TRACK,
			EXP_STATUS,EXP_DATA,EXP_LRCHIGH,EXP_LRCLOW,EXP_LRCIGNHIGH,EXP_LRCIGNLOW,EXP_RECOVER
		};

        const char MC_ENDSENTINEL = '?';
		const char MC_CR = '\r';
		enum Action { KeyNotProcessed,KeyProcessed,CardRead,KeyLock,WaiterKey,BadTransfer};
		State state;
		bool shiftPressed;
		int waiterKeyNum;
		int waiterKeyDigits;
        readonly string[] tracks;
		int trackNum;
		int trackLrc;
		int lrcHi;
		int lrcLo;
		#endregion Attributes
	}
}
