/*
 * Drives a card payment terminal through the native ncrclient.dll library declared with P/Invoke
 * below. The constructor starts the library, Login opens a client handle and Close releases it,
 * and Authorization runs either a new payment or a void of the last approved payment. Each request
 * fills a sequential-layout input class and calls the native function. The returned NcrClResult
 * then goes to ResultHandlingLoop, which repeats while the terminal asks the operator to pick an
 * option and records the outcome in the done and doneWithError fields. On success the result is
 * logged and confirmed with NCRCLResponse, and its receipt text is split into lines for the
 * journal and the receipt copies.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CreditCards
{
	// The only unmanaged NCR WinEPTS calls this device driver uses are not rentrant
	public class CreditCardWinEpts : ICreditCard
	{
		// Class members
		#region Data members
		[DllImport("ncrclient.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern bool NCRCLShutdown();
		/// <summary>
		/// The constructor calls NCRCLStartup with a null path, and the finalizer pairs it with
		/// NCRCLShutdown.
		/// </summary>
		[DllImport("ncrclient.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern bool NCRCLStartup(string pszINIFile);
		[DllImport("ncrclient.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern bool NCRCLClientClose(ref UInt32 hClient);
		/// <summary>
		/// NCRCLClientOpen returns the client handle, with zero meaning no client; Login passes
		/// CLIENT_PORT_NUMBER and a zero window handle.
		/// </summary>
		[DllImport("ncrclient.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern UInt32 NCRCLClientOpen(int idClient, UInt32 hWnd);
		[DllImport("ncrclient.dll")]
		private static extern bool NCRCLConfig(UInt32 hWnd);
		[DllImport("ncrclient.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern bool NCRCLResponse(UInt32 hClient, [MarshalAs(UnmanagedType.Bool)] bool fError);
		/// <summary>
		/// From here on each call takes an NcrClResult marked [In, Out], so the native side's
		/// result code, amounts and receipt text are copied back into the managed object; the bool
		/// return is checked by the callers of NCRCLVoid, NCRCLPayment, NCRCLPinpadInit and
		/// NCRCLResponse.
		/// </summary>
		[DllImport("ncrclient.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern bool NCRCLReturn(UInt32 hClient, [In, Out] NcrClResult pOut, NcrClInput pIn);
		[DllImport("ncrclient.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern bool NCRCLSendSelectedItem(UInt32 hClient, [In, Out] NcrClResult pOut, int index);
		[DllImport("ncrclient.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern bool NCRCLPayment(UInt32 hClient, [In, Out] NcrClResult pOut, NcrClInput pIn);
		[DllImport("ncrclient.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern bool NCRCLVoid(UInt32 hClient, [In, Out] NcrClResult pOut, NcrClVoid pIn);
		[DllImport("ncrclient.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false)]
		private static extern bool NCRCLPinpadInit(UInt32 hClient, [In, Out] NcrClResult pOut);
		#endregion

		#region Private constants
		/// <summary>
		/// Result codes found in NcrClResult.result. ResultHandlingLoop goes on only for
		/// NCRPOS_RES_OK and NCRPOS_RES_NEEDEDSELECTION; every other value,
		/// NCRPOS_RES_NEEDEDCARDRECON included, ends it as an error, and ErrorMsg maps each one to
		/// a translation key named after the constant.
		/// </summary>
		private const UInt32 NCRPOS_RES_OK					= 0x00000000;
		private const UInt32 NCRPOS_RES_NEEDEDSELECTION		= 0x00000003;
		private const UInt32 NCRPOS_RES_NEEDEDCARDRECON		= 0x00000006;
		private const UInt32 NCRPOS_RES_ERR_EFTFAILURE		= 0x000000FF;
		private const UInt32 NCRPOS_RES_ERR_ABORTED			= 0x000000FE;
		private const UInt32 NCRPOS_RES_ERR_INTERNAL		= 0x000000FD;
		private const UInt32 NCRPOS_RES_ERR_TIMEOUT			= 0x000000FC;
		private const UInt32 NCRPOS_RES_ERR_TOUTTALLY		= 0x000000FB;
		private const UInt32 NCRPOS_RES_ERR_BADAMOUNT		= 0x000000FA;
		private const UInt32 NCRPOS_RES_ERR_UNEXPMSG		= 0x000000F9;
		private const UInt32 NCRPOS_RES_ERR_TALLY			= 0x000000F8;
		private const UInt32 NCRPOS_RES_ERR_INVALIDHANDLE	= 0x000000F7;
		private const UInt32 NCRPOS_RES_ERR_OUTOFSEQUENCE	= 0x000000F6;
		private const UInt32 NCRPOS_RES_ERR_NODATA			= 0x000000F5;
		private const UInt32 NCRPOS_RES_ERR_BADTID			= 0x000000F4;
		private const UInt32 NCRPOS_RES_ERR_BUSY			= 0x000000F3;
		private const UInt32 NCRPOS_RES_ERR_NOCARDDATA		= 0x000000F2;
		private const UInt32 NCRPOS_RES_ERR_DISCONNECTED	= 0x000000F1;
		private const UInt32 NCRPOS_RES_ERR_NOTSUPPORTED	= 0x000000F0;
		private const UInt32 NCRPOS_RES_ERR_MASK			= 0x00000080;

		private const UInt16 NCRPOS_MAXSELROWS	= 12;
		/// <summary>
		/// Authorization always sets pIn.currencyType to NCRPOS_CURR_EURO.
		/// </summary>
		private const byte NCRPOS_CURR_EURO = 69;
		private const byte NCRPOS_CURR_USD	= 85;
		private const byte NCRPOS_CURR_UKPND = 80;

		private const byte NCRPOS_OPTYPE_NULL = 0x00;
		private const byte NCRPOS_OPTYPE_BMT = 0x01;
		/// <summary>
		/// The result's operationType is compared with NCRPOS_OPTYPE_BMT and NCRPOS_OPTYPE_CC to
		/// set CardType to "B" or "C"; any other value leaves CardType as it was.
		/// </summary>
		private const byte NCRPOS_OPTYPE_CC = 0x02;
		private const byte NCRPOS_OPTYPE_FIDNCR = 0x03;

		private const byte NCRPOS_PIN_DESPWK = 0x00;
		private const byte NCRPOS_PIN_RAW = 0x01;
		private const byte NCRPOS_PIN_X98 = 0x02;
		private const byte NCRPOS_PIN_APBMT = 0x03;
		private const byte NCRPOS_PIN_AP = 0x04;

		/// <summary>
		/// Card type sent with a keyed-in manual entry.
		/// </summary>
		private const byte NCRPP_CARDTYPE_STRIPE = 1;

		// Constants for NcrClOptionList
		private const byte NCRCLOPTION_SIZE = 21;
		#endregion

		// Private data members
		#region
		const int CLIENT_PORT_NUMBER = 1;
		/// <summary>
		/// Handle returned by NCRCLClientOpen. Zero means no open client, and Authorization and
		/// InitTerminal check for it before any terminal call.
		/// </summary>
		uint clientHandle;

		/// <summary>
		/// Outcome flags written by ResultHandlingLoop and read by Authorization right after each
		/// call to it; the loop resets both when it starts.
		/// </summary>
		private bool doneWithError;
		private bool done;
		private DevManager owner;
		/// <summary>
		/// Amount and authorization code of the last approved payment. A void is allowed only when
		/// both match the request, and both are cleared after a void so the same payment cannot be
		/// voided twice.
		/// </summary>
		private decimal lastTransAmount;
		private string lastAuthNum = "";
		private int index;
		private string terminalName;

        /// <summary>
        /// ManualCardData adds a third "Manual input" button to the card prompt; ForceSwipe skips
        /// the prompt loop and goes straight to the payment request.
        /// </summary>
        private bool enableManualCardData;
        private bool forceSwipe;
		/// <summary>
		/// When SupervisorCard is set, voids pass a null NcrClVoid; otherwise SetSupervisor fills
		/// the retailer and store codes, and a configured zero means the code is asked on the
		/// keypad.
		/// </summary>
		private bool supervisorCard;
		private int retailerCode;
		private int storeCode;

        // The number of characters left from the begin of the 
        // POSID to identify the card type. 
        private int cardIdentifierLength = 2;		
		#endregion

		// Events
		#region
		public event BackgroundCreditCardAuthorizationTerminatedEvent BackgroundAuthorizationTerminatedEvent;
		#endregion

		// Class methods
		#region Inner structure
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		class NcrClInput
		{
			/// <summary>
			/// Amounts are in hundredths: Authorization sets amount to authData.Amount times 100,
			/// so 12.34 becomes 1234. totalAmount is never set here and stays zero.
			/// </summary>
			public Int32 amount;
			public Int32 totalAmount;

			public Int32 cardType;
			public byte currencyType;

			public byte fManual;
			public byte fPackTracks;

			/// <summary>
			/// ByValTStr SizeConst counts the terminating null, so a 9-byte field carries at most 8
			/// characters.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
			public string szCashier;		// 00000...99999 max 5 digit
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
			public string szReceiptNumber;	

			public NcrClInputAtr atr;
			public NcrClInputTrack2 track2;
			public NcrClInputTrack3 track3;
			public NcrClXData xData;

			/// <summary>
			/// The nested structs are value types whose buffer arrays start null, so the
			/// constructor allocates each one at its SizeConst length before the object is
			/// marshaled.
			/// </summary>
			public NcrClInput()
			{
				atr.buffer = new byte[32];
				track2.buffer = new byte[48];
				track3.buffer = new byte[128];
				xData.buffer = new byte[100];
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		class NcrClResult
		{
			/// <summary>
			/// result holds one of the NCRPOS_RES codes; when it is NCRPOS_RES_NEEDEDSELECTION,
			/// length is the number of option records packed into extra.
			/// </summary>
			public UInt32 result;
			public UInt32 length;

			public Int32 amount;
			public Int32 residual;
			public UInt32 retailerCode;
			public UInt32 storeCode;
			public UInt32 transId;
			public UInt32 termCode;
			public byte cardType;
			public byte currencyType;
			public byte deviceID;
			public byte operationType;
			public byte pinDigits;
			public byte pinMode;
			public byte fVoucher;
			/// <summary>
			/// Date and time come as ASCII digits. Authorization reads them with CStringToStrings
			/// over the full array length, taking the day at offset 0, the month at 2 and the year
			/// at 4, then the hour at 0 and the minute at 2.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public byte[] ddmmyyyyDate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public byte[] hhmmHour;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
			public string sz2ndCurrencyAmount;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
			public string szAuthorizationCode;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
			public string szCardName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
			public string szExpDate;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
			public string szPan;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
			public string szPinPan;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
			public string szPinCCS;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
			public string szResultDescription;
			public NcrClXData xData;

			/// <summary>
			/// A nonzero posID becomes the CardIdentifier in place of cardType.
			/// </summary>
			public UInt32 posID;
			/// <summary>
			/// extra carries the receipt text of a finished transaction, or the packed option list
			/// during a selection; receipt reading stops at 513 bytes or the first null byte.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4097)]
			public byte[] extra;

			public NcrClResult()
			{
        extra = new byte[4097];
				ddmmyyyyDate = new byte[8];
				hhmmHour = new byte[4];
				xData = new NcrClXData();
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		class NcrClOptionList
		{
			/// <summary>
			/// items and count are filled only by the constructor from raw bytes, not by the
			/// marshaler.
			/// </summary>
			public NcrClOption[] items;
			public UInt32 count;

			/// <summary>
			/// Each option is an NCRCLOPTION_SIZE byte record: byte 0 is 1 when the option may be
			/// selected, and bytes 1 to 20 are its label. Option 2, for example, starts at offset
			/// 42 and its label spans offsets 43 to 62. Selectable labels get a leading '&gt;', and
			/// all 20 label bytes are copied as characters, including any zero padding.
			/// </summary>
			public NcrClOptionList(byte[] fromBytes, UInt32 length)
			{
				count = length;
				items = new NcrClOption[count];
                int i = 0;
				for (i=0; i<count; i++)
				{
					items[i].fMayBeSelected = (fromBytes[i * NCRCLOPTION_SIZE + 0] == 1);
					StringBuilder sb = new StringBuilder(NCRCLOPTION_SIZE - 1);
					if (items[i].fMayBeSelected)
						sb.Append('>');
					for (int ch=1; ch < NCRCLOPTION_SIZE; ch++)
					{
						sb.Append((char)fromBytes[i * NCRCLOPTION_SIZE + ch]);
					}
					items[i].vLabel = sb.ToString();
				}
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		struct NcrClInputAtr
		{
			public UInt32 bytes;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] buffer;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		struct NcrClInputTrack2
		{
			public UInt32 bytes;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
			public byte[] buffer;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		struct NcrClInputTrack3
		{
			public UInt32 bytes;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
			public byte[] buffer;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		struct NcrClOption
		{
			/// <summary>
			/// Managed-only view of one option, built by NcrClOptionList.
			/// </summary>
			public bool fMayBeSelected;
			public string vLabel;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		class NcrClVoid
		{
			/// <summary>
			/// Supervisor codes come from SetSupervisor; szCashier and szReceiptNumber are left
			/// unset by this class.
			/// </summary>
			public Int32 spvRetailerCode;
			public Int32 spvStoreCode;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
			public string szCashier;		// 00000...99999 max 5 digit
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
			public string szReceiptNumber;	// Original Receipt

			public NcrClXData xData;

			public NcrClVoid()
			{
				xData.buffer = new byte[100];
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		struct NcrClUpdate
		{
			Int32 amount;
			Byte currencyType;
			NcrClXData xData;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		struct NcrClXData
		{
			/// <summary>
			/// bytes counts the used bytes in buffer; a manual payment entry sets it to zero.
			/// </summary>
			public UInt32 bytes;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
			public byte[] buffer;
		}
		#endregion

		// Constructor
		public CreditCardWinEpts(DevManager owner, IniValue param)
		{
			this.owner = owner;
			// Flags are compared after ToUpper, so only "Y" or "y" enables them.
			supervisorCard = param.ValueOf("SupervisorCard", "N").ToUpper() == "Y";
			// A non-numeric retailer or store code makes Convert.ToInt32 throw and construction
			// fail; zero means the code is asked when a void is made.
			retailerCode = Convert.ToInt32(param.ValueOf("RetailerCOde", "0"));
			storeCode = Convert.ToInt32(param.ValueOf("StoreCode", "0"));
			enableManualCardData = param.ValueOf("ManualCardData", "N").ToUpper() == "Y";
            forceSwipe = param.ValueOf("ForceSwipe", "N").ToUpper() == "Y";
            terminalName = param.ValueOf("TerminalName", "WinEpts");
            
            // A negative or non-numeric CardIdentifierLength is only traced, and the default of 2
            // is kept.
            if (int.TryParse(param.ValueOf("CardIdentifierLength", "2"), out int n))
            {
                if (n >= 0)
                {
                    cardIdentifierLength = n;
                }
                else
                {
                    Trace.Trc("NCR WinEpts: Value of CerdIdentifierLength parameter must be greather than or equal to zero");
                }
            }
            else
            {
                Trace.Trc("NCR WinEpts: Value of CerdIdentifierLength parameter is not a number");
            }

            clientHandle = 0;

			// A startup failure is shown to the operator and logged, but construction goes on with
			// clientHandle still at zero.
			if (NCRCLStartup(null))
				Trace.Log("NCR WinEpts initialized.");
			else
			{
				owner.MsgError(Trl.T("Credit card authorization WinEpts initialization failed."));
				Trace.Log("NCR WinEpts initialization failed.");
			}
		}

		// Destructor
		~CreditCardWinEpts()
		{
			// Any open client is released before the library is shut down, so the handle is closed
			// while the library is still started.
			Close();
			NCRCLShutdown();
		}

		// Public methods
		#region Interface methods
		// Login to device
		public void Login(string operatorCode)
		{
			try
			{
				// An existing handle is kept, so repeated logins do not open a second client.
				if (clientHandle == 0)
					clientHandle = NCRCLClientOpen(CLIENT_PORT_NUMBER, 0);
				Trace.Log("NCR WinEpts open device, result: {0} ", clientHandle != 0);

			}
			catch
			{
				// Any exception from the native call, such as the library failing to load, leaves
				// the terminal closed and is shown to the operator.
				clientHandle = 0;
				Trace.Log("NCR WinEpts open device unexpected error");
				owner.MsgError(Trl.T("WinEpts terminal open error.\nPlease check the PinPad is connected to the right COM port."));
			}
			return;
		}

		// Logout to device
		public void Logout(bool force)
		{
			// force is ignored; logout always closes the client.
			Close();
		}

		// Close to device
		public void Close()
		{
			// The handle is passed by reference and then zeroed, so a second Close only writes the
			// log line.
			if (clientHandle != 0)
			{
				NCRCLClientClose(ref clientHandle);
				clientHandle = 0;
			}
			Trace.Log("NCR WinEpts close device.");
		}

		// Index of device
		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		// Terminal name
		public string TerminalName
		{
			get { return terminalName; }
		}

		// Try authorization
		public CreditCardAuthorization.AuthorizationResult Authorization(CreditCardAuthorization authData, bool voidTransaction)
		{
			if (clientHandle == 0)
			{
				owner.MsgError(Trl.T("Terminal is not opened!"));
				return CreditCardAuthorization.AuthorizationResult.NotOk;
			}

			// Receipt lists are cleared first, so a failed attempt never carries text from an
			// earlier transaction.
			authData.ReceiptCopy.Clear();
			authData.MerchantCopy.Clear();

			// Only Purchase is processed here: with voidTransaction it cancels the last approval,
			// otherwise it runs a new payment. Tip is rejected below and every other type returns
			// TerminalNotActive.
			if (authData.Type == CreditCardAuthorization.AuthorizationType.Purchase)
			{
				if (voidTransaction)
				{
                    // Example: after a 20.00 payment approved with code ABC, a void request must
                    // carry exactly 20.00 and ABC; any newer approved payment replaces both
                    // values.
                    if (lastTransAmount != authData.Amount ||
                        lastAuthNum != authData.AuthorizationNumber)
					{
						owner.MsgWarning(Trl.T("It is possible only to void the last transaction done with the EFT"));

						return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
					}

					Trace.Trc("NCR WinEpts - Void transaction *");
					Trace.Trc("NCR WinEpts - Amount of transaction: {0}'", authData.Amount);
					Trace.Trc("NCR WinEpts - AuthorizationNum: {0}", authData.AuthorizationNumber);
					Trace.Trc("NCR WinEpts - Card Number: {0}", MaskCardNumber(authData.CardNumber));

					NcrClResult voidResult = new NcrClResult();
					NcrClVoid pVoid = null;
					// With a supervisor card configured, pVoid stays null and is passed that way
					// to NCRCLVoid.
					if (!supervisorCard)
					{
						pVoid = new NcrClVoid();
						if (!SetSupervisor(ref pVoid))
							return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
					}

					try
					{
						owner.WarningInformation(Trl.T("Authorization in progress..."));

						// Ask the Bank for a transacion void
						if (!NCRCLVoid(clientHandle, voidResult, pVoid))
						{   // Transaction not allowed
							// A false return whose result is still OK is reported as a missing
							// supervisor card; any other result is shown through ErrorMsg.
							if (voidResult.result == NCRPOS_RES_OK)
								owner.MsgError(Trl.T("EFT Error - ") + "No supervisor card available.");
							else
								owner.MsgError(Trl.T("EFT Error - ") + ErrorMsg(voidResult));
							Trace.Log("NCR WinEpts - NCRCLVoid error:{0} {1}", voidResult.result.ToString("X4"), ErrorMsg(voidResult));
							return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
						}

						// creditTotal 0 means the amount check in ResultHandlingLoop fails only if
						// the returned amount is negative.
						ResultHandlingLoop(ref voidResult, Trl.T("Void Transaction Info"), 0);
						if (doneWithError)
						{   // Transaction not allowed
							owner.Journal("Void transaction not authorized.", true);
							owner.Journal(ErrorMsg(voidResult) + "\n", true);
							return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
						}

						Trace.Log("NCR WinEpts - Result OK");

						DumpWinEptsResult(voidResult);

						// The terminal must accept the confirmation before receipt text is used;
						// if it does not, nothing is journaled or copied.
						if (!ConfirmTransaction(authData))
							return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;

						// The first 513 bytes of extra go to the journal and the customer copy,
						// and to the merchant copy only when fVoucher is 1.
						owner.Journal(string.Join("\n", this.CStringToStrings(voidResult.extra, 513)), true);
						if (voidResult.fVoucher == 1)
							authData.MerchantCopy.AddRange(this.CStringToStrings(voidResult.extra, 513));
						authData.ReceiptCopy.AddRange(this.CStringToStrings(voidResult.extra, 513));

						lastTransAmount = 0;
						lastAuthNum = "";
					}
					finally
					{
						owner.WarningClose();
					}

					return CreditCardAuthorization.AuthorizationResult.Ok;
				}
                NcrClInput pIn = new NcrClInput();
                NcrClResult pOut = new NcrClResult();
                // isManual ends the prompt loop and is set by Swipe or by a valid keyed card;
                // fIsManual is true only in the keyed case. ForceSwipe starts isManual as true, so
                // the prompt is skipped.
                bool isManual = this.forceSwipe, fIsManual = false;
                while (!isManual)
                {
                    // The prompt repeats until the operator swipes, cancels or enters a valid
                    // card.
                    MessageBoxParameters mbp = new MessageBoxParameters(Trl.T("Read the card / Input the PIN\nTransaction amount {0:N}", authData.Amount), MessageBoxParameters.Icons.Question);
                    mbp.ButtonsText.Clear();
                    mbp.ButtonsText.Add(Trl.T("Swipe"));
                    mbp.ButtonsText.Add(Trl.T("Cancel"));
                    if (enableManualCardData)
                    {
                        mbp.ButtonsText.Add(Trl.T("Manual\ninput"));
                    }

                    // The MessageBox result is matched as button-position text: 0 Swipe, 1 Cancel,
                    // 2 Manual input. Any other result, and a manual entry that returns an error,
                    // shows the prompt again.
                    switch (owner.MessageBox(mbp).ToString())
                    {
                        case "0":
                            isManual = true;
                            break;
                        case "1":
                            return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
                        case "2":
                            {
                                DevManager.EFTManualCreditCardData ccd = owner.AskCreditCardNumToOperator(false, null, DateTime.MinValue);
                                if (!ccd.IsError)
                                {
                                    pIn.cardType = NCRPP_CARDTYPE_STRIPE;
                                    pIn.fManual = 1;
                                    pIn.fPackTracks = 1;
                                    pIn.track3.bytes = 0;
                                    pIn.xData.bytes = 0;
                                    // track2 is the card number, '=', then the expiry as yyMM; a
                                    // 16-digit number gives 16 + 1 + 4 = 21 ASCII bytes, copied
                                    // into the 48-byte buffer with bytes set to that count.
                                    string track2 = "";
                                    if (CardNumExpValid(ccd.CardNumber, ccd.ExpiryDate))
                                    {
                                        track2 = string.Format("{0}={1:yyMM}", ccd.CardNumber, ccd.ExpiryDate);
                                         
                                        pIn.track2.bytes = (uint)ASCIIEncoding.ASCII.GetByteCount(track2);
                                        ASCIIEncoding.ASCII.GetBytes(track2, 0, track2.Length, pIn.track2.buffer, 0);
                                        fIsManual = true;
                                        isManual = true;
                                    }
                                    else
                                    {
                                        owner.MsgWarning(Trl.T("Empty card number or credit card expired"));
                                    }
                                }

                                break;
                            }
                    }
                }
                // A negative amount is rejected before any payment request is sent.
                if (authData.Amount < 0)
                {
                    owner.MsgError(QUAVORIX.Translation.Trl.T("Payment amount cannot be negative"));
                    return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
                }
                else
                {
                    try
                    {
                        owner.WarningInformation(Trl.T("Authorization in progress..."));
                        // Convert.ToInt32 rounds half to even, so 12.345 becomes 1234 hundredths;
                        // a value beyond the Int32 range throws OverflowException, which leaves
                        // through the finally that closes the warning.
                        pIn.amount = Convert.ToInt32(authData.Amount * 100);
                        pIn.currencyType = NCRPOS_CURR_EURO;
                        Trace.Trc("NCR WinEpts - Auth. transaction *");
                        Trace.Trc("NCR WinEpts - Amount of trans.: {0}", pIn.amount);
                        Trace.Trc("NCR WinEpts - IsManual: {0}", fIsManual ? "true" : "false");
                        // A false return means the terminal refused the request itself; the
                        // message is built from pOut through ErrorMsg.
                        if (!NCRCLPayment(clientHandle, pOut, pIn))
                        {   // Transaction not allowed
                            owner.MsgError(Trl.T("EFT Error - ") + ErrorMsg(pOut));
                            Trace.Log("NCR WinEpts - NCRCLPayment error:{0} {1}", pOut.result.ToString("X4"), ErrorMsg(pOut));
                            return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
                        }

                        // Passing pIn.amount as creditTotal makes a partial approval an error:
                        // asking for 1234 and getting 1000 stops with "Insufficient authorized
                        // amount."
                        ResultHandlingLoop(ref pOut, "Select an option", pIn.amount);	// Here options from EFT are handled
                        if (doneWithError)
                        {   // Transaction not authorized
                            owner.Journal("Credit card transaction not authorized.", true);
                            owner.Journal(ErrorMsg(pOut) + "\n", true);
                            return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
                        }
                        Trace.Log("NCR WinEpts - Result OK");

                        DumpWinEptsResult(pOut);

                        if (!ConfirmTransaction(authData))
                            return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;

                        owner.Journal(string.Join("\n", this.CStringToStrings(pOut.extra, 513)), true);
                        if (pOut.fVoucher == 1)
                            authData.MerchantCopy.AddRange(this.CStringToStrings(pOut.extra, 513));
                        authData.ReceiptCopy.AddRange(this.CStringToStrings(pOut.extra, 513));

                        authData.AuthorizationNumber = pOut.szAuthorizationCode;
                        try
                        {
                            // CStringToStrings always returns at least one string, so index 0
                            // exists; a short or non-numeric date makes Substring or Convert throw
                            // and the catch stores DateTime.MinValue. Seconds are fixed at 1.
                            string[] ldate = this.CStringToStrings(pOut.ddmmyyyyDate, 8);
                            string[] ltime = this.CStringToStrings(pOut.hhmmHour, 4);
                            authData.AuthorizationDateTime = new DateTime(Convert.ToInt32(ldate[0].Substring(4, 4)),
                                                                          Convert.ToInt32(ldate[0].Substring(2, 2)),
                                                                          Convert.ToInt32(ldate[0].Substring(0, 2)),
                                                                          Convert.ToInt32(ltime[0].Substring(0, 2)),
                                                                          Convert.ToInt32(ltime[0].Substring(2, 2)), 1);
                        }
                        catch
                        {
                            authData.AuthorizationDateTime = DateTime.MinValue;
                        }

                        // The terminal's transId becomes the reference number, and szPan the
                        // stored card number, exactly as returned.
                        authData.ReferenceNumber = pOut.transId.ToString();
                        authData.CardNumber = pOut.szPan;
                        Trace.Trc("NCR WinEpts - CardNumber: {0}", authData.CardNumber != null ? MaskCardNumber(authData.CardNumber) : "NULL");
                        if (pOut.operationType == NCRPOS_OPTYPE_BMT)
                            authData.CardType = "B";    // Debit transaction
                        else if (pOut.operationType == NCRPOS_OPTYPE_CC)
                            authData.CardType = "C";    // Credit transaction
                        // Example: posID 7 with cardIdentifierLength 2 gives "07". PadLeft never
                        // shortens, so posID 1234 stays "1234", and a length of 0 leaves the value
                        // unpadded.
                        if (pOut.posID != 0)
                            authData.CardIdentifier = pOut.posID.ToString().Trim();
                        else
                            authData.CardIdentifier = pOut.cardType.ToString().Trim();

                        if (cardIdentifierLength > 0)
                        {
                            authData.CardIdentifier = authData.CardIdentifier.PadLeft(cardIdentifierLength, '0');
                        }

                        authData.TerminalCode = pOut.termCode.ToString();

                        // keep track of last transaction done
                        lastTransAmount = authData.Amount;
                        // Recorded only after full success, so only this approval can be voided
                        // next.
                        lastAuthNum = authData.AuthorizationNumber;

                        return CreditCardAuthorization.AuthorizationResult.Ok;
                    }
                    finally
                    {
                        owner.WarningClose();
                    }
                }
			}

			if (authData.Type == CreditCardAuthorization.AuthorizationType.Tip)
			{
                // The tip should be managed directly by the EFT/POS but in the current version only my be given by the 
                // client reader
				owner.MsgWarning(Trl.T("The tip on credit card is not managed by the EFT NCR WinEpts."));
				return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
			}
			return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
		}

		private bool CardNumExpValid(string cardNumber, DateTime expirationDate)
		{
			// Accepts only a non-empty string of the digits 0 to 9 with an expiry no earlier than
			// today; an expiry equal to today passes.
			if (string.IsNullOrEmpty(cardNumber))
				return false;
			for (int i = 0; i < cardNumber.Length; i++)
				if (cardNumber[i] < '0' || cardNumber[i] > '9')
					return false;
			return expirationDate >= DateTime.Now.Date;
		}

        // Unix Only: Abort authorization
        public bool AbortAuthorization()
        {
            // Always false; nothing is sent to the terminal.
            return false;
        }

        // Authorization commit
        public bool CommitAuthorization(CreditCardAuthorization authData)
        {
            // already done with confirmTransaction
            return true;
        }

        // Authorization rollback
        public bool RollbackAuthorization(CreditCardAuthorization authData)
        {
            // Always false; no rollback is sent to the terminal, since Authorization has already
            // confirmed the transaction.
            return false;
        }

				// End of day
		public void EndOfDay()
		{
		}
        // Init Terminal
        public void InitTerminal()
        {
			if (clientHandle == 0)
			{
				owner.MsgError(Trl.T("Terminal is not opened!"));
				return;
			}

			// raw pinpad initialization
			NcrClResult pOut = new NcrClResult();
			Trace.Trc("NCR WinEpts - Pinpad Init");
			// A failed pinpad initialization is only logged; the operator gets no message, and the
			// caller cannot tell because the method returns void.
			if (!NCRCLPinpadInit(clientHandle, pOut))
			{   // Init failed
				Trace.Log("NCR WinEpts - NCRCLPinpadInit error:{0} {1}", pOut.result.ToString("X4"), ErrorMsg(pOut));
				return;
			}
			Trace.Log("NCR WinEpts - NCRCLPinpadInit OK");
		}
		#endregion

		// Private methods
		#region
		private bool ConfirmTransaction(CreditCardAuthorization authData)
		{
			// fError false accepts the transaction on the terminal; Committed is set only when
			// that call succeeds.
			if (!NCRCLResponse(clientHandle, false))
				return false;
			authData.Committed = true;

			return true;
		}

		private void ResultHandlingLoop(ref NcrClResult pOut, string optionsTitle, int creditTotal)
		{
			uint i;
			NcrClOptionList l;
			ChoiceListParameters clp;
			int listIndex;
			object result;
			string s = "";

			// Both flags are reset here so a previous call's outcome never carries over into this
			// one.
			doneWithError = false;
			done = false;
			while (!done && !doneWithError)
			{
				switch (pOut.result)
				{
					case NCRPOS_RES_OK:
						// creditTotal is in hundredths, like pOut.amount.
						if (pOut.amount < creditTotal)
						{
							s = Trl.T("Insufficient authorized amount.");
							doneWithError = true;
						}
						else
						{
							done = true;
						}
						break;
					/* options to be presented on a list */
					case NCRPOS_RES_NEEDEDSELECTION:
						// Each NCRCLSendSelectedItem call rewrites pOut, and the next pass reads
						// its new result, so the terminal may ask for several selections in a row.
						l = new NcrClOptionList(pOut.extra, pOut.length);
						clp = new ChoiceListParameters(Trl.T(optionsTitle), true);
						// Selectable options are numbered from 1 in display order, and the others
						// are added as disabled rows with a null value, so the number sent back
						// counts only selectable options. Example: flags 1, 0, 1 give values 1,
						// null, 2.
						listIndex = 1;
						for (i=0; l.count > i; i++)
						{
							if (l.items[i].fMayBeSelected)
							{
								clp.AddItem(l.items[i].vLabel, listIndex, true);
								listIndex++;
							}
							else
								clp.AddItem(l.items[i].vLabel, null, false);
						}
						clp.HeightPercent = 200;	// Need to scroll options list
						clp.Width = 500;
						clp.Height = 400;
						clp.ScrollButtonsPercentWidth = 16;	// The scroll buttons text is very small
						result = owner.ChoiceList(clp);
						// The chosen number is sent back; closing the list without a choice sends
						// 0.
						if (result != null)
						{
							int n = (int) result;
							NCRCLSendSelectedItem(clientHandle, pOut, n);
						}
						else
							NCRCLSendSelectedItem(clientHandle, pOut, 0);
						break;
					/* Error codes */
					default:
						s = ErrorMsg(pOut);
						doneWithError = true;
						break;
				}
			}
			// s stays empty on success, so a message appears only for an insufficient amount or an
			// error code with non-empty text; the progress warning is closed first so the error is
			// visible.
			if (s.Length > 0)
			{
				owner.WarningClose();
				owner.MsgError(Trl.T("EFT Error - ") + s);
				Trace.Log("NCR WinEpts - ResultHandlingLoop error:{0} {1}", pOut.result.ToString("X4"), s);
			}
		}

		private bool SetSupervisor(ref NcrClVoid pVoid)
		{
			// A configured nonzero code is used as it is; otherwise the operator types it, and
			// cancelling the keypad returns false so the void is abandoned.
			if (retailerCode != 0)
				pVoid.spvRetailerCode = retailerCode;
			else
			{
				KeypadResult kpr;
				if (owner.NumericKeypad(new KeypadParameters(Trl.T("Retailer code"), 9), out kpr))
					pVoid.spvRetailerCode = kpr.IntValue;
				else
					return false;
			}
			if (storeCode != 0)
				pVoid.spvStoreCode = storeCode;
			else
			{
				KeypadResult kpr;
				if (owner.NumericKeypad(new KeypadParameters(Trl.T("Store code"), 9), out kpr))
					pVoid.spvStoreCode = kpr.IntValue;
				else
					return false;
			}

			return true;
		}
		
		private string ErrorMsg(NcrClResult pOut)
		{
			// The terminal's own description, trimmed, comes first; only when it is empty is the
			// code mapped to a translation key named after its constant, and unknown codes give
			// "Unexpected error."
			if (pOut.szResultDescription != "")
				return pOut.szResultDescription.Trim();
			
			switch (pOut.result)
			{
				case NCRPOS_RES_OK:
					return Trl.T("NCRPOS_RES_OK");
				case NCRPOS_RES_NEEDEDSELECTION:
					return Trl.T("NCRPOS_RES_NEEDEDSELECTION");
				case NCRPOS_RES_NEEDEDCARDRECON:
					return Trl.T("NCRPOS_RES_NEEDEDCARDRECON");
				case NCRPOS_RES_ERR_EFTFAILURE:
					return Trl.T("NCRPOS_RES_ERR_EFTFAILURE");
				case NCRPOS_RES_ERR_ABORTED:
					return Trl.T("NCRPOS_RES_ERR_ABORTED");
				case NCRPOS_RES_ERR_INTERNAL:
					return Trl.T("NCRPOS_RES_ERR_INTERNAL");
				case NCRPOS_RES_ERR_TIMEOUT:
					return Trl.T("NCRPOS_RES_ERR_TIMEOUT");
				case NCRPOS_RES_ERR_TOUTTALLY:
					return Trl.T("NCRPOS_RES_ERR_TOUTTALLY");
				case NCRPOS_RES_ERR_BADAMOUNT:
					return Trl.T("NCRPOS_RES_ERR_BADAMOUNT");
				case NCRPOS_RES_ERR_UNEXPMSG:
					return Trl.T("");
				case NCRPOS_RES_ERR_TALLY:
					return Trl.T("NCRPOS_RES_ERR_TALLY");
				case NCRPOS_RES_ERR_INVALIDHANDLE:
					return Trl.T("NCRPOS_RES_ERR_INVALIDHANDLE");
				case NCRPOS_RES_ERR_OUTOFSEQUENCE:
					return Trl.T("NCRPOS_RES_ERR_OUTOFSEQUENCE");
				case NCRPOS_RES_ERR_NODATA:
					return Trl.T("NCRPOS_RES_ERR_NODATA");
				case NCRPOS_RES_ERR_BADTID:
					return Trl.T("NCRPOS_RES_ERR_BADTID");
				case NCRPOS_RES_ERR_BUSY:
					return Trl.T("NCRPOS_RES_ERR_BUSY");
				case NCRPOS_RES_ERR_NOCARDDATA:
					return Trl.T("NCRPOS_RES_ERR_NOCARDDATA");
				case NCRPOS_RES_ERR_DISCONNECTED:
					return Trl.T("NCRPOS_RES_ERR_DISCONNECTED");
				case NCRPOS_RES_ERR_NOTSUPPORTED:
					return Trl.T("NCRPOS_RES_ERR_NOTSUPPORTED");
				case NCRPOS_RES_ERR_MASK:
					return Trl.T("NCRPOS_RES_ERR_MASK");
				default:
					return Trl.T("Unexpected error.");
			}
		}

		private void DumpWinEptsResult(NcrClResult pOut)
		{
			// Logs the fields of an approved result, with the PAN masked through MaskCardNumber
			// and the date and time arrays decoded with CStringToStrings.
			Trace.Log
				(
					"NCR WinEpts - Result:" +
					"\n+_ amount = {0}" +
					"\n+_ retailerCode = {1}" +
					"\n+_ storeCode = {2}" +
					"\n+_ transId = {3}" +
					"\n+_ termCode = {4}" +
					"\n+_ cardType = {5}" +
					"\n+_ operationType = {6}" +
					"\n+_ fVoucher = {7}" +
					"\n+_ ddmmyyyyDate = {8}" +
					"\n+_ hhmmHour = {9}" +
					"\n+_ szAuthorizationCode = {10}" +
					"\n+_ szCardName = {11}" +
					"\n+_ szExpDate = {12}" +
					"\n+_ szPan = {13}" +
					"\n+_ posID = {14}" +
					"\n",
					pOut.amount,
					pOut.retailerCode,
					pOut.storeCode,
					pOut.transId,
					pOut.termCode,
					pOut.cardType,
					pOut.operationType,
					pOut.fVoucher,
					this.CStringToStrings(pOut.ddmmyyyyDate, 8)[0],
					this.CStringToStrings(pOut.hhmmHour, 4)[0],
					pOut.szAuthorizationCode,
					pOut.szCardName,
					pOut.szExpDate,
					MaskCardNumber(pOut.szPan),
					pOut.posID
				);
		}

		private static string MaskCardNumber(string cardNumber)
		{
			// Keeps the last four characters: a 16-character number becomes 12 asterisks and its
			// last 4. Null, empty, or up to 4 characters are returned unchanged.
			if (string.IsNullOrEmpty(cardNumber) || cardNumber.Length <= 4)
				return cardNumber;
			return new string('*', cardNumber.Length - 4) + cardNumber.Substring(cardNumber.Length - 4);
		}

		string[] CStringToStrings(byte[] nullTString, uint length)
		{
			ASCIIEncoding ascii = new ASCIIEncoding();
			int i = 0;
			// Reading stops at length or at the first null byte, whichever comes first, so length
			// must not exceed the array size.
			while (((uint)i < length) && (nullTString[i] != '\0'))
				i++;
			// Line breaks become '\r' before splitting: "AB\r\nCD" turns into "AB\r\rCD" and
			// splits into "AB", "", "CD", while "\n\r" counts as one break. An empty input still
			// gives one empty string.
			return ascii.GetString(nullTString, 0, i).Replace("\n\r", "\r").Replace("\n", "\r").Split('\r');
		}
        /// <summary>
        /// Always false, so cashback is never offered with this terminal.
        /// </summary>
        public bool CashbackSupported
        {
            get { 
                return false; 
            }
        }
		#endregion
	}
}
