using System;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.NoteAcceptors
{
	/// <summary>
	/// <b>ProgID</b> = DRVNAMEI.NoteAcceptorMEI.<br/>
	/// Controls a MEI validator via the meibac.dll provided by the manufacturer. Used with a BV11 with .
	/// </summary>
	public class NoteAcceptorMEI : INoteAcceptor
	{
		#region External API constants
        private struct MarsControl 
        {
			public int		iLength;					// Length of data structure in bytes
			public int		iPollInterval;				// Poll Interval used with push mode
			public int		iListenInterval;			// Listen Interval used with push mode
			public int		iInterruptMode;				// Determines whether to enable Interrupt line
			public int		iSerialPort;				// Serial port (1..99) used for communications
			public int		iDenominations;				// Denominations to enable for acceptance
			public int		iSecurity;					// Security setting
			public int		iOrientation;				// Determines possible note orientations
			public int		iEscrow;					// Determines if MARS_EVT_ESCROW event occurs
			public int		iAcceptBookmarks;			// Determines if bookmarks are accepted
			public int		iBarCode;					// Determines if bar code detection is done
			public int		iPushMode;					// Push mode
			public int		iPowerUpB;					// Powerup/reset options B
			public int		iMaxPollResponseInterval;	// Maximum amount expected between host poll 
			// command and acceptor event 
			// generated in response
			public int		iMaxNoResponseInterval;		// Maximum amount of time a command can go 
			// unanswered by acceptor  
			// when acceptor is not actively in the middle 
			// of a note acceptance
			public int		iLogLevel;					// Turn logging on with value > 0. Values > 1 
			// are for debug only
			public int		iStatus;					// Status associated with event (OUTPUT ONLY)
			public int		iModel;						// Acceptor model (OUTPUT ONLY)
			public int		iRevision;					// Application revision (OUTPUT ONLY)
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=36)]
			public String	cInfo;						// General informational string for event 
			// (OUTPUT ONLY)
			public int		iPowerUpC;					// Powerup/reset options C
			public int		iTimerType;					// Controls timer resolution
			[MarshalAs(UnmanagedType.ByValArray, SizeConst= 4)]
			public int[]	dwUserData;					// User data. Not modified by driver library. For 
			// users convenience.
			[MarshalAs(UnmanagedType.ByValArray, SizeConst= 4)]
			public int[]	dwReserved;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 128)]
			public String	cExpInfo;					// -- Expanded information for various requests.

			//	-- Read Extended Note Information -
			public int		iExtendedNoteEnable;		// Set to 1 to use extended note reporting.
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=(int)ExtendedInhibit.MARS_NUM_EXTENDED_INHIBITS)]
			public int[]	iExtendedInhibits;			// Array to hold extended inhibit bits. Initialize to 
			// "MARS_INHIBIT_NONE" to disable all
			// bill combinations, set to a valid bit to enable
			// a particular combination 1-50 (MARS_INHIBIT_...)
			// for particular bill types.
			public int		iExtendedNoteIndex;			// Note index value for prepared list of note type values
			public MarsExtendedNote ExtendedNoteData;	// Will contain note type values when Event is Note
																  // with iExtendedNoteEnable on.
																  // = MARS_EVT_EXTENDED_NOTE
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
			public int[]	iaExtData;					// Data Section - This is a transparent box 
			// into which the caller can put or to read 
			// arbitrary data.  It can be used by the 
			// caller for any purpose.  Callers are 
			// cautioned that other SW components and 
			// modules may use this space for their own
			// use.  Caller is only allowed to use his 
			// own space, and this begins at element 0.
		}

		private struct MarsCachedValue
		{
			public int		iLength;					// Length of data structure in bytes
			public int		iBillValueBits;				// Last known bill value bits
			public int		iAccumulatedStatus;			// An "accumulation" of acceptor status
			public int		iCurrentMissedPollCount;	// Number of host polls that have been missed since 
			// last response
		}

		private struct MarsExtendedNote
		{
			public int		iNoteIndex;					// ExtendedInhibits array location of last bill used.
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 4)]
			public String	caIsoCurrencyCode;			// Currency Code - see CURRENCY CODE CHART.
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 4)]
			public String	caBaseValue;				// Base Value - see BASE VALUE CHART.
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 2)]
			public String	caExponentSign;				// Exponent Sign - can be enabled to use if a bill's value is positive or not.
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 3)]
			public String	caExponent;					// Exponent Value - see EXPONENT VALUE.
			public int		iOrientation;				// Orientation of bill: 0=Unknown, 1=Face, 2=Back
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 2)]
			public String	caNoteType;					// Type of Note: Choices 1-9, A-Z: O<0x30>=Old Value;1<0x31>=New Value
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 2)]
			public String	caSeries ;					// Series Value - see SERIES VALUE CHART
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 2)]
			public String	caCompatibility ;			// Compatibility - see COMPATIBILITY VALUE CHART
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 2)]
			public String	caVersion;					// Version - see VERSION VALUE CHART
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 3)]
			public String	caSpare;					// Spare, not used
		}

		private enum ExtendedInhibit 
		{
			MARS_INHIBIT_NONE				=  0,
			MARS_INHIBIT_NOTE_INDEX1		=  1,
			MARS_INHIBIT_NOTE_INDEX2		=  2,
			MARS_INHIBIT_NOTE_INDEX3		=  3,
			MARS_INHIBIT_NOTE_INDEX4		=  4,
			MARS_INHIBIT_NOTE_INDEX5		=  5,
			MARS_INHIBIT_NOTE_INDEX6		=  6,
			MARS_INHIBIT_NOTE_INDEX7		=  7,
			MARS_INHIBIT_NOTE_INDEX8		=  8,
			MARS_INHIBIT_NOTE_INDEX9		=  9,
			MARS_INHIBIT_NOTE_INDEX10		= 10,
			MARS_INHIBIT_NOTE_INDEX11		= 11,
			MARS_INHIBIT_NOTE_INDEX12		= 12,
			MARS_INHIBIT_NOTE_INDEX13		= 13,
			MARS_INHIBIT_NOTE_INDEX14		= 14,
			MARS_INHIBIT_NOTE_INDEX15		= 15,
			MARS_INHIBIT_NOTE_INDEX16		= 16,
			MARS_INHIBIT_NOTE_INDEX17		= 17,
			MARS_INHIBIT_NOTE_INDEX18		= 18,
			MARS_INHIBIT_NOTE_INDEX19		= 19,
			MARS_INHIBIT_NOTE_INDEX20		= 20,
			MARS_INHIBIT_NOTE_INDEX21		= 21,
			MARS_INHIBIT_NOTE_INDEX22		= 22,
			MARS_INHIBIT_NOTE_INDEX23		= 23,
			MARS_INHIBIT_NOTE_INDEX24		= 24,
			MARS_INHIBIT_NOTE_INDEX25		= 25,
			MARS_INHIBIT_NOTE_INDEX26		= 26,
			MARS_INHIBIT_NOTE_INDEX27		= 27,
			MARS_INHIBIT_NOTE_INDEX28		= 28,
			MARS_INHIBIT_NOTE_INDEX29		= 29,
			MARS_INHIBIT_NOTE_INDEX30		= 30,
			MARS_INHIBIT_NOTE_INDEX31		= 31,
			MARS_INHIBIT_NOTE_INDEX32		= 32,
			MARS_INHIBIT_NOTE_INDEX33		= 33,
			MARS_INHIBIT_NOTE_INDEX34		= 34,
			MARS_INHIBIT_NOTE_INDEX35		= 35,
			MARS_INHIBIT_NOTE_INDEX36		= 36,
			MARS_INHIBIT_NOTE_INDEX37		= 37,
			MARS_INHIBIT_NOTE_INDEX38		= 38,
			MARS_INHIBIT_NOTE_INDEX39		= 39,
			MARS_INHIBIT_NOTE_INDEX40		= 40,
			MARS_INHIBIT_NOTE_INDEX41		= 41,
			MARS_INHIBIT_NOTE_INDEX42		= 42,
			MARS_INHIBIT_NOTE_INDEX43		= 43,
			MARS_INHIBIT_NOTE_INDEX44		= 44,
			MARS_INHIBIT_NOTE_INDEX45		= 45,
			MARS_INHIBIT_NOTE_INDEX46		= 46,
			MARS_INHIBIT_NOTE_INDEX47		= 47,
			MARS_INHIBIT_NOTE_INDEX48		= 48,
			MARS_INHIBIT_NOTE_INDEX49		= 49,
			MARS_INHIBIT_NOTE_INDEX50		= 50,
			MARS_NUM_EXTENDED_INHIBITS		= 51,
		}

		private enum MarsStatusName 
		{
			Stacked	= (0x0001 << 28),// If this bit is set, then event may indicate a bill was stacked
			Returning = (0x0001 << 29),// If this bit is set, then event may indicate a bill is being returned
			Returned = (0x0001 << 30),// If this bit is set, then event may indicate a bill was returned
			Idling = (0x0001 << 24),// If this bit is set, then event may indicate a start of an idling state
			Accepting = (0x0001 << 25),// If this bit is set, then event may indicate a bill is being accepted
			Escrowed = (0x0001 << 26),// If this bit is set, then event may indicate bill is being held in escrow
			Stacking = (0x0001 << 27),// If this bit is set, then event may indicate a bill is being stacked
			Lrc = (0x0001 << 20),// If this bit is set, then event may indicate a LRC was attached or removed
			Paused = (0x0001 << 21),// If this bit is set, then event may indicate the acceptor was paused
			Calibration = (0x0001 << 22),// If this bit is set, then event may indicate the acceptor is in calibration
			Cheated = (0x0001 << 16),// If this bit is set, then event may indicate a bill was detected as being cheated
			Rejected = (0x0001 << 17),// If this bit is set, then event may indicate a bill was rejected
			Jammed = (0x0001 << 18),// If this bit is set, then event may indicate the acceptor experienced a jam
			Full = (0x0001 << 19),// If this bit is set, then event may indicate the stacker is full
			PowerUp = (0x0001 << 8),// If this bit is set, then event may indicate acceptor powerup
			Invalid = (0x0001 << 9),// If this bit is set, then event may indicate an invalid command was received
			Failed = (0x0001 << 10),// If this bit is set, then event may indicate a feed, transportation, or stacker failure
			Stalled = (0x0001 << 0),// If this bit is set, then event may indicate the acceptor was stalled
			FlashMode = (0x0001 << 1),// If this bit is set, then event may indicate the acceptor is in firmware-update mode
			BillValue =((0x0007) << 11),
		}

        // Open return codes
        private const uint MARS_SUCCESS                 = 0;
        private const int MARS_COMWRITE_FAILURE         = -1;
        private const int MARS_INVALID_ARGUMENT         = -3;
        
        // Event code bit numbers
        private const int MARS_EVT_CONNECTED            = 1;    // Acceptor has connected on serial port.
        private const int MARS_EVT_DISCONNECTED         = 2;    // Acceptor has disconnected from serial port.
        private const int MARS_EVT_POWERUP              = 3;    // Acceptor has powered up.
        private const int MARS_EVT_CHEATED              = 4;    // Acceptor has detected a cheated bill.
        private const int MARS_EVT_ESCROWED             = 5;    // Acceptor has escrowed a bill.
        private const int MARS_EVT_STACKED              = 6;    // Acceptor has stacked a bill.
        private const int MARS_EVT_FAILED               = 7;    // Acceptor has detected a failure of some sort.
        private const int MARS_EVT_JAMMED               = 8;    // Acceptor has detected a jam.
        private const int MARS_EVT_CLEARED              = 9;    // Acceptor has detected that jam has been cleared.
        private const int MARS_EVT_RETURNED             = 10;   // Acceptor has returned the bill.
        private const int MARS_EVT_REJECTED             = 11;   // Acceptor has rejected a bill.
        private const int MARS_EVT_INVALID_COMMAND      = 13;   // Invalid command was sent to the acceptor
        private const int MARS_EVT_RESUMED              = 14;   // The acceptor resumed operation
        private const int MARS_EVT_PAUSED               = 15;   // The acceptor paused operation
        private const int MARS_EVT_RETURNING            = 16;   // The acceptor is returning a bill
        private const int MARS_EVT_STACKING             = 17;   // The acceptor is stacking a bill
        private const int MARS_EVT_ACCEPTING            = 18;   // The acceptor is accepting a bill
        private const int MARS_EVT_LRC_ATTACHED         = 19;   // LRC was attached
        private const int MARS_EVT_LRC_REMOVED          = 20;   // LRC was removed
        private const int MARS_EVT_ENTER_IDLING         = 21;   // Acceptor has entered idling state
        private const int MARS_EVT_STALLED              = 22;   // Acceptor is stalled. Power cycle to exit.
        private const int MARS_EVT_FLASHMODE            = 23;   // Acceptor is entering/in flashmode.
        private const int MARS_EVT_EXTENDED_MESSAGE     = 24;   // Extended message event generated
        private const int MARS_EVT_I_O_ERROR            = 25;   // I/O error has occurred in communication with acceptor port
        private const int MARS_EVT_EXTENDED_NOTE        = 26;   // Extended note event generated
        private const int MARS_EVT_INHIBITS_SET         = 27;   // Extended note inhibits have been set.
        private const int NUM_MARS_EVENTS               = 28;   // (Total # of Events)

        // Status return bit numbers
        private const int MARS_STACKED                  = (0x0001 << 28);// If this bit is set, then event may indicate a bill was stacked
        private const int MARS_RETURNING                = (0x0001 << 29);// If this bit is set, then event may indicate a bill is being returned
        private const int MARS_RETURNED                 = (0x0001 << 30);// If this bit is set, then event may indicate a bill was returned
        private const int MARS_IDLING                   = (0x0001 << 24);// If this bit is set, then event may indicate a start of an idling state
        private const int MARS_ACCEPTING                = (0x0001 << 25);// If this bit is set, then event may indicate a bill is being accepted
        private const int MARS_ESCROWED                 = (0x0001 << 26);// If this bit is set, then event may indicate bill is being held in escrow
        private const int MARS_STACKING                 = (0x0001 << 27);// If this bit is set, then event may indicate a bill is being stacked
        private const int MARS_LRC                      = (0x0001 << 20);// If this bit is set, then event may indicate a LRC was attached or removed
        private const int MARS_PAUSED                   = (0x0001 << 21);// If this bit is set, then event may indicate the acceptor was paused
        private const int MARS_CALIBRATION              = (0x0001 << 22);// If this bit is set, then event may indicate the acceptor is in calibration
        private const int MARS_CHEATED                  = (0x0001 << 16);// If this bit is set, then event may indicate a bill was detected as being cheated
        private const int MARS_REJECTED                 = (0x0001 << 17);// If this bit is set, then event may indicate a bill was rejected
        private const int MARS_JAMMED                   = (0x0001 << 18);// If this bit is set, then event may indicate the acceptor experienced a jam
        private const int MARS_FULL                     = (0x0001 << 19);// If this bit is set, then event may indicate the stacker is full
        private const int MARS_POWERUP                  = (0x0001 << 8); // If this bit is set, then event may indicate acceptor powerup
        private const int MARS_INVALID                  = (0x0001 << 9); // If this bit is set, then event may indicate an invalid command was received
        private const int MARS_FAILED                   = (0x0001 << 10);// If this bit is set, then event may indicate a feed, transportation, or stacker failure
        private const int MARS_STALLED                  = (0x0001 << 0); // If this bit is set, then event may indicate the acceptor was stalled
        private const int MARS_FLASHMODE                = (0x0001 << 1); // If this bit is set, then event may indicate the acceptor is in firmware-update mode
        private const int MARS_BILLVALUE                = ((0x0007) << 11);

        // Denomination codes
        private const uint MARS_ACCEPT_1                = 0x0001 << 0; // Enables $1 denomination bill
        private const uint MARS_ACCEPT_2                = 0x0001 << 1; // Enables $2 denomination bill
        private const uint MARS_ACCEPT_5                = 0x0001 << 2; // Enables $5 denomination bill
        private const uint MARS_ACCEPT_10               = 0x0001 << 3; // Enables $10 denomination bill
        private const uint MARS_ACCEPT_20               = 0x0001 << 4; // Enables $20 denomination bill
        private const uint MARS_ACCEPT_50               = 0x0001 << 5; // Enables $50 denomination bill
        private const uint MARS_ACCEPT_100              = 0x0001 << 6; // Enables $100 denomination bill

        // Orientation 
        private const uint MARS_ORIENTATION_1_WAY       = 0;                              // One-way note orientation
        private const uint MARS_ORIENTATION_2_WAY       = 1;                              // Two-way note orientation
        private const uint MARS_ORIENTATION_4_WAY       = 3;                              // Four-way note orientation

        // Interrupt mode codes
        private const uint MARS_ENABLE_INTERRUPTS       = 0x0001 << 0; // Interrupt mode enabled
        private const uint MARS_DISABLE_SECURITY        = 0x0001 << 1; // Security mode disabled.  (Do not change from this value)

        // Escrow code
        private const uint MARS_ENABLE_ESCROW           = 0x0001 << 0; // Enables escrow capability

        // Bill value codes
        private const uint MARS_1_DOLLAR                = 1;
        private const uint MARS_2_DOLLARS               = 2;
        private const uint MARS_5_DOLLARS               = 3;
        private const uint MARS_10_DOLLARS              = 4;
        private const uint MARS_20_DOLLARS              = 5;
        private const uint MARS_50_DOLLARS              = 6;
        private const uint MARS_100_DOLLARS             = 7;

        // Powerup options
        private const uint MARS_POWERUPC_ENABLED        = 0x0001 << 2; // Powerup into enabled state

        private const int BAD_CRC             =  0x10000;   // Bad CRC bit
        private const int BAD_REQUEST         = -1;         // Request failed due to bad format
        private const int RETRANSMIT_REQUEST  = -2;         // Request failed to due checksum error.  Please re-transmit request.
        private const int GOOD_REQUEST        =  1;         // Request succeeded. Used internally by driver
        
		private delegate void Callback(ref MarsControl pCtl, int iEvent);

		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsOpen(ref MarsControl pCtl, Callback pCallback);	
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsClose(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsQueryAcceptorStatus(ref MarsControl pCtl);		
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsQueryAcceptorModel(ref MarsControl pCtl);		
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsQueryAcceptorRevision(ref MarsControl pCtl);		
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsQueryCachedValue(ref MarsCachedValue pCachedValue);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestStack(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestReturn(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestNoteTableEntry(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestSendExtendedInhibits(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestCalibrate(ref MarsControl pCtl); 
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestCRC(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestUnitType(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestUnitSerialNumber(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestBootVersion(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestApplicationVersion(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestVariantName(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestVariantVersion(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestAuditLifetime(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestAuditPerformanceQP(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestAuditPerformanceOther(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestCashInBox(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestNumberResets(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestClearCashInBoxCounter(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsRequestSoftReset(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern int MarsSetOptions(ref MarsControl pCtl);
		[DllImport("meibac.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern void MarsFakeEvent(ref MarsControl pCtl);

		#endregion
		
		#region Members
		/// <summary>
		/// Kept in a field so the delegate passed to MarsOpen is not garbage collected while the
		/// native driver can still call it.
		/// </summary>
		private Callback marsCallback;
		private PollTimer timer;
		/// <summary>
		/// Indexed by event code; the entry at 12 fills the gap, since no event 12 is defined.
		/// </summary>
		private string[] MarsEventName =	{"","Connected","Disconnected","Powerup","Cheated","Escrowed","Stacked",
											 "Failed","Jammed","Cleared", "Returned","Rejected","N/A",
											 "Invalid Command", "Resumed","Paused","Returning","Stacking","Accepting","LRC Attached",
											 "LRC Removed","Start Idling","Stalled","Flash","Extended Msg","I/O Error",
											 "Extended Note","Inhibits Set"}; // 28
		private DateTime activityStart;
		private int secondsTimeout;
		private bool enabled;
		private int currentStatus;
		private MarsControl marsContext;
		private bool disabledOnIdle;
		private int index;
		StringCollection acceptedNoteValues = new StringCollection();
		#endregion

		#region Constructor, Destructor
		public NoteAcceptorMEI(IniValue param)
		{
			String port = param.ValueOf("Port", null);
			if (port == null)
			{
				throw new System.ArgumentException(Trl.T("COM port not specified."));
			}
			// At least one NoteNValue entry is required, since a note is only accepted if it
			// matches one of these strings.
			if (SetNoteValues(param) == 0)
			{
				throw new System.ArgumentException(Trl.T("No note value specified."));
			}

			string val = param.ValueOf("DisableOnIdle", null);
			if (val != null)
			{
				disabledOnIdle = Boolean.Parse(val);
			}

			// iLength must equal the marshalled size of the whole structure, including the
			// fixed-size arrays and strings, so the driver can check the layout it receives.
			marsContext.iLength = Marshal.SizeOf(marsContext);
			marsContext.iPollInterval = 200;
			marsContext.iListenInterval = 50;
			marsContext.iInterruptMode = (int)MARS_ENABLE_INTERRUPTS;
			// Everything after the first three characters of the configured port name is parsed,
			// so "COM3" gives port 3 and "COM12" gives port 12; a name shorter than four
			// characters throws.
			marsContext.iSerialPort = Int32.Parse(port.Substring(3));
			marsContext.iDenominations = (int)(MARS_ACCEPT_1 |MARS_ACCEPT_2 |MARS_ACCEPT_5 |
				MARS_ACCEPT_10 | MARS_ACCEPT_20 | MARS_ACCEPT_50 | MARS_ACCEPT_100);
			marsContext.iSecurity = 0;
			marsContext.iOrientation = (int)MARS_ORIENTATION_4_WAY;
			marsContext.iEscrow = (int)MARS_ENABLE_ESCROW;
			marsContext.iAcceptBookmarks = 0;
			marsContext.iBarCode = 0;
			marsContext.iPushMode = 1;
			marsContext.iMaxPollResponseInterval = 150;
			// Both intervals are in the driver's own units; this value lets a command go
			// unanswered for 30000 units while no note is being accepted before the driver reports
			// a loss of contact.
			marsContext.iMaxNoResponseInterval = 30000;        
			marsContext.iLogLevel = 0;
			marsContext.iPowerUpB = 0;
			marsContext.iPowerUpC = 0;
			marsContext.iTimerType = 1;
			// With this set the driver raises MARS_EVT_EXTENDED_NOTE and fills ExtendedNoteData,
			// the only note event ProcessAcceptorEvents acts on.
			marsContext.iExtendedNoteEnable = 1;//allows for extended notes
			marsCallback = new Callback(ProcessAcceptorEvents);

			// With DisableOnIdle the port stays closed until Enable opens it; otherwise it is
			// opened once here and kept open.
			if (!disabledOnIdle)
			{
				this.Open();
			}
		}

		private void Open()
		{
			// The timer is created and then stopped straight away; Enable starts it. Every call to
			// Open creates a fresh timer, so with DisableOnIdle each Enable replaces the previous
			// one.
			if (this.timer != null)
			{
				this.timer.Dispose();
			}
			this.timer = new PollTimer(new System.Threading.TimerCallback(this.PollReader), this, "Note acceptor MEI", 1000, 300);
			timer.Stop();
			int ret = 3;

			ret = MarsOpen(ref marsContext, marsCallback);	
			// MarsOpen returns 0 on success. Codes 1 and 2 throw with their own message; any
			// other non-zero code also throws, so Open does not continue.
			if (ret != 0)
			{	
				if (ret == 1)
				{
					throw new System.ApplicationException(Trl.T("Serial port open failed"));
				}
				else
				{
					if (ret == 2)
					{
						throw new System.ApplicationException(Trl.T("Invalid argument"));
					}
					else
					{
						throw new System.ApplicationException(Trl.T("Serial port open failed"));
					}
				}
			}
			// Any note left in escrow from an earlier session is handed back before querying the
			// unit, without waiting for the return to finish.
			this.ReturnNote(true);
			int model = NoteAcceptorMEI.MarsQueryAcceptorModel(ref this.marsContext);
			int revision = NoteAcceptorMEI.MarsQueryAcceptorRevision(ref this.marsContext);
			NoteAcceptorMEI.MarsRequestUnitType(ref this.marsContext);
			// Each Request call overwrites cExpInfo in the shared context, so the string must be
			// copied out before the next request is issued.
			String unitType = this.marsContext.cExpInfo;
			NoteAcceptorMEI.MarsRequestBootVersion(ref this.marsContext);
			String bootVersion = this.marsContext.cExpInfo;
			NoteAcceptorMEI.MarsRequestApplicationVersion(ref this.marsContext);
			String applicationVersion = this.marsContext.cExpInfo;
			NoteAcceptorMEI.MarsRequestVariantName(ref this.marsContext);
			String variantName = this.marsContext.cExpInfo;
			NoteAcceptorMEI.MarsRequestVariantVersion(ref this.marsContext);
			String variantVersion = this.marsContext.cExpInfo;
			NoteAcceptorMEI.MarsRequestUnitSerialNumber(ref this.marsContext);
			String serialNumber = this.marsContext.cExpInfo;
			Trace.Log("MEI: Model: {0} Revision: {1} Serial Number: {2} Unit type: {3}", model, revision,
							serialNumber, unitType);
			Trace.Log("MEI : Boot version: {0} Application version: {1} Variant name: {2} Variant version: {3}", 
							bootVersion, applicationVersion, variantName, variantVersion);

			// Loop bounds run from index 1 up to and including 50, so element 0 keeps its prior
			// value. Each slot receives the value of
			// MARS_INHIBIT_NOTE_INDEX1, which is 1.
			for (int bills = (int)NoteAcceptorMEI.ExtendedInhibit.MARS_INHIBIT_NOTE_INDEX1; bills <= 
				(int)NoteAcceptorMEI.ExtendedInhibit.MARS_INHIBIT_NOTE_INDEX50; bills++) 
			{
				// The array must already be allocated with MARS_NUM_EXTENDED_INHIBITS elements; as
				// a struct field it starts null, and indexing it before the driver fills it
				// throws.
				marsContext.iExtendedInhibits[bills] = (int)ExtendedInhibit.MARS_INHIBIT_NOTE_INDEX1;
			}

			// Unlike MarsOpen, this request reports success as 1 (GOOD_REQUEST), not 0, so any
			// other value aborts Open.
			ret = NoteAcceptorMEI.MarsRequestSendExtendedInhibits(ref marsContext);
			if (ret != 1)
			{
				throw new System.ApplicationException(Trl.T("Request Send Extended Inhibits failure"));
			}
		}

		/// <summary>
		/// The finalizer calls Close, which also closes the driver port when it runs on the
		/// finalizer thread.
		/// </summary>
		~NoteAcceptorMEI()
		{
			this.Close();
		}

		/// <summary>
		/// Disposes the timer first so no poll runs during shutdown. It then stacks any pending
		/// note, which can block for up to 20 seconds, and pauses 500 ms before closing the driver.
		/// </summary>
		public void Close()
		{
			if (timer != null) 
			{
				timer.Dispose();
			}
			timer = null;
			
			this.Stack();
			System.Threading.Thread.Sleep(500);
			NoteAcceptorMEI.MarsClose(ref this.marsContext);
		}
		#endregion

		#region Public Accessors
		// AcceptorIndex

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
		#endregion

		#region INoteAcceptor Members

		public event NoteAcceptorEvent NoteEvent;
		
		/// <summary>
		/// maximumAmount is not used here; only the timeout is stored. When DisableOnIdle is false,
		/// timer is only set if Open succeeded in the constructor.
		/// </summary>
		public void Enable(int secondsTimeout, decimal maximumAmount)
		{
			if (disabledOnIdle)
			{
				this.Open();
			}
			activityStart = DateTime.Now;
			this.secondsTimeout = secondsTimeout;
			timer.Start();
			enabled = true;
		}
		
		/// <summary>
		/// Runs on the poll timer. Once secondsTimeout has passed since the last activity, it
		/// reports a null note to signal the timeout. Otherwise any jam, full cassette or failure
		/// bit in the last status is reported as a hardware problem on every tick until the status
		/// changes.
		/// </summary>
		private void PollReader(Object state)
		{
			if (DateTime.Now > activityStart.AddSeconds(secondsTimeout))
			{
				enabled = false;
				// NoteEvent is raised with no subscriber check, so a handler must be attached
				// before Enable starts the timer.
				NoteEvent(null);
			}
			else
			{
				if ((currentStatus & MARS_JAMMED) > 0 ||
					(currentStatus & MARS_FULL) > 0 ||
					(currentStatus & MARS_FAILED) > 0)
				{
					NoteInfo n = new NoteInfo(Index);
					n.HardwareProblems = true;
					NoteEvent(n);
				}
			}
		}

		/// <summary>
		/// With DisableOnIdle the port is fully closed and any escrowed note stacked; otherwise
		/// only polling stops and the port stays open.
		/// </summary>
		public void Disable()
		{
			if (disabledOnIdle) 
			{
				Close();
			}
			else
			{
				timer.Stop();
			}
			enabled = false;
		}

		/// <summary>
		/// Polling is paused around the return, as in Stack. Returns false without ejecting if the
		/// timer cannot be stopped.
		/// </summary>
		public bool Eject()
		{
			bool wasActive = false;
			if (timer != null)
			{
				wasActive = timer.Active;
				if (!timer.Stop())
				{
					return false;
				}
			}
			try
			{
				return ReturnNote(false);
			}
			finally
			{
				if (wasActive)
				{
					timer.Start();
				}
			}
		}

		/// <summary>
		/// Runs on the driver's callback thread. currentStatus is updated here first because Stack,
		/// ReturnNote and PollReader spin on it from other threads.
		/// </summary>
		private void ProcessAcceptorEvents(ref MarsControl pCtl, int iEvent) 
		{
			currentStatus = pCtl.iStatus ;
			Trace.Trc("MEI: Status: {0}", GetStatusName());
			// iEvent indexes the 28-entry name table; an event code of 28 or above throws here
			// before the switch is reached.
			Trace.Trc("MEI: Event: {0}", MarsEventName[iEvent]);
			switch (iEvent)  
			{
				case MARS_EVT_CONNECTED:
				{
				// A note still in escrow when the acceptor reconnects is returned instead of being
				// reported for payment.
				if ((pCtl.iStatus & MARS_ESCROWED) > 0) 
				{
						Trace.Trc("MEI: Return Requested due to MARS_EVT_CONNECTED event while MARS_ESCROWED");
						ReturnNote(true);
				}
					//there's another problem. The note should be stacked but the event 
					//is not sent by the MEI acceptor. We get MARS_EVT_CONNECTED while it should
					//be MARS_EVT_STACKED
					break;
				}
				case MARS_EVT_EXTENDED_NOTE:
				{
					// A note arriving while disabled, for example after a timeout, is given back
					// rather than being reported.
					if (!enabled) 
					{
						Trace.Trc("MEI: Return Requested  because acceptor was not enabled");
						ReturnNote(true);
					}
					else 
					{
						// Only an escrowed note is reported; the caller then decides through Stack
						// or Eject whether to keep or return it.
						if ((currentStatus & MARS_ESCROWED) > 0) 
						{
							ProcessNote(ref pCtl);
						}
					}
					break;
				}
			}
		}

		private void ProcessNote(ref MarsControl pCtl) 
		{
			NoteInfo n = new NoteInfo(Index);
			// Value is base times ten to the exponent, parsed from the driver's text fields; base
			// "005" with exponent "1" gives 5 * 10^1 = 50. A non-numeric field throws inside the
			// driver callback.
			n.NoteValue = Convert.ToDecimal(Convert.ToInt32(pCtl.ExtendedNoteData.caBaseValue)*Math.Pow(10,Convert.ToInt32(pCtl.ExtendedNoteData.caExponent)));
			// Matching is by plain string: currency code followed by the decimal value, so a
			// configured entry must read like "USD50" to be found. The decimal produced from the
			// double has no trailing ".0", which the configured text must match too.
			if (acceptedNoteValues.IndexOf(pCtl.ExtendedNoteData.caIsoCurrencyCode + n.NoteValue.ToString()) >= 0) 
			{
				Trace.Trc("MEI: Accepted note : {0} {1}", n.NoteValue, pCtl.ExtendedNoteData.caIsoCurrencyCode);
				// Each accepted note restarts the inactivity timeout that PollReader checks.
				activityStart = DateTime.Now;
				n.Stacked = false;
				n.CurrencyCode = pCtl.ExtendedNoteData.caIsoCurrencyCode;
				NoteEvent(n);
			}
			else 
			{
				Trace.Trc("MEI: Refused note : {0} {1}", n.NoteValue, pCtl.ExtendedNoteData.caIsoCurrencyCode);
				ReturnNote(true);
			}
		}
		
		/// <summary>
		/// Stops polling while it waits, so PollReader cannot report a timeout or fault mid-stack,
		/// and restarts it only if it was running before. It then waits up to 20 seconds, checking
		/// the status every 100 ms.
		/// </summary>
		public NoteAcceptorStackResult Stack()
		{
			bool wasActive = false;
			if (timer != null)
			{
				wasActive = timer.Active;
				if (!timer.Stop())
				{
					return NoteAcceptorStackResult.Failed;
				}
			}
			
			try
			{
				// Only BAD_REQUEST counts as an immediate failure; RETRANSMIT_REQUEST (-2) is
				// treated as sent and the wait goes ahead.
				if (NoteAcceptorMEI.MarsRequestStack(ref marsContext) == BAD_REQUEST)
				{
					return NoteAcceptorStackResult.Failed;
				}
			
				DateTime start = DateTime.Now;
				do 
				{
					System.Threading.Thread.Sleep(100);
					// The order of these checks decides the result when several bits are set:
					// stacked wins over idling or returning, which win over jam and full.
					if ((currentStatus & MARS_STACKED) > 0)
					{
						return NoteAcceptorStackResult.Stacked;
					}
					if ((currentStatus & MARS_IDLING) > 0||
						(currentStatus & MARS_RETURNING) > 0||
						(currentStatus & MARS_RETURNED) > 0)
					{
						return NoteAcceptorStackResult.Returned;
					}
					if ((currentStatus & MARS_JAMMED) > 0)
					{
						return NoteAcceptorStackResult.Jammed;
					}
					if ((currentStatus & MARS_FULL) > 0)
					{
						return NoteAcceptorStackResult.StackerFull;
					}
				} while (DateTime.Now <= start.AddSeconds(20));
				return NoteAcceptorStackResult.Failed;
			}
			finally
			{
				if (wasActive)
				{
					timer.Start();
				}
			}
		}
		#endregion

		#region Other methods
		/// <summary>
		/// With noWait the result only says whether the request was accepted. Otherwise it waits up
		/// to 10 seconds, checking every 100 ms for the returned bit. It is called from the driver
		/// callback with noWait set, so that thread is not blocked.
		/// </summary>
		private bool ReturnNote(bool noWait)
		{
			if (noWait)	
			{
				return NoteAcceptorMEI.MarsRequestReturn(ref this.marsContext) != BAD_REQUEST;
			}
			if (NoteAcceptorMEI.MarsRequestReturn(ref this.marsContext) == BAD_REQUEST)
			{
				return false;
			}
			DateTime start = DateTime.Now;
			do 
			{
				System.Threading.Thread.Sleep(100);
				if ((currentStatus & MARS_RETURNED) > 0)
				{
					return true;
				}
			} while (DateTime.Now <= start.AddSeconds(10));
			return false;
		}
		
		/// <summary>
		/// Returns the name of the first set bit, in this fixed order, so a status with several
		/// bits set is logged under one name only. Returns "" when no known bit is set.
		/// </summary>
		private string GetStatusName()
		{
			if ((currentStatus & MARS_STACKED) > 0)
			{
				return "Stacked";
			}
			if ((currentStatus & MARS_RETURNING) > 0)
			{
				return "Returning";
			}
			if ((currentStatus & MARS_RETURNED) > 0)
			{
				return "Returned";
			}
			if ((currentStatus & MARS_IDLING) > 0)
			{
				return "Idling";
			}
			if ((currentStatus & MARS_ACCEPTING) > 0)
			{
				return "Accepting";
			}
			if ((currentStatus & MARS_ESCROWED) > 0)
			{
				return "Escrowed";
			}
			if ((currentStatus & MARS_STACKING) > 0)
			{
				return "Stacking";
			}
			if ((currentStatus & MARS_LRC) > 0)
			{
				return "Lrc";
			}
			if ((currentStatus & MARS_PAUSED) > 0)
			{
				return "Paused";
			}
			if ((currentStatus & MARS_CALIBRATION) > 0)
			{
				return "Calibration";
			}
			if ((currentStatus & MARS_CHEATED) > 0)
			{
				return "Cheated";
			}
			if ((currentStatus & MARS_REJECTED) > 0)
			{
				return "Rejected";
			}
			if ((currentStatus & MARS_JAMMED) > 0)
			{
				return "Jammed";
			}
			if ((currentStatus & MARS_FULL) > 0)
			{
				return "Cassette full";
			}
			if ((currentStatus & MARS_POWERUP) > 0)
			{
				return "Power Up";
			}
			if ((currentStatus & MARS_INVALID) > 0)
			{
				return "Invalid";
			}
			if ((currentStatus & MARS_FAILED) > 0)
			{
				return "Failed";
			}
			if ((currentStatus & MARS_STALLED) > 0)
			{
				return "Stalled";
			}
			if ((currentStatus & MARS_FLASHMODE) > 0)
			{
				return "Flash Mode";
			}
			// This mask covers three bits, 11 to 13, rather than a single flag.
			if ((currentStatus & MARS_BILLVALUE) > 0)
			{
				return "Bill Value";
			}
			return ""; 
		}

		private int SetNoteValues(IniValue param)
		{
			String s = null;
			// Keys Note1Value to Note49Value are read; Note50Value is never looked up. Duplicate
			// values are stored twice but only affect the count.
			for (int i = 1; i < (int)NoteAcceptorMEI.ExtendedInhibit.MARS_INHIBIT_NOTE_INDEX50; i ++)
			{
				s = param.ValueOf("Note" + i.ToString() + "Value", null);
				if (s != null)
				{
					this.acceptedNoteValues.Add(s);
				}
			}
			return this.acceptedNoteValues.Count;
		}
		#endregion
	}
}
