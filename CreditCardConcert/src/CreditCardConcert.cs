/*
 * Authorizes card payments and refunds on an external payment terminal, reached over a serial port
 * when no Host is configured and over TCP otherwise. Authorization shows a modal wait dialog, and
 * the dialog's Shown event queues AuthorizationProcedure on the thread pool. That worker builds a
 * fixed-width command, sends it with ProcessCalling and decodes the answer with GetErrorMessage
 * and GetCardIdentifier. It then closes the dialog through DialogResult, which Authorization turns
 * into its return value. If the operator moves the payment to the background, the worker hands off
 * through _pendingAuthorization and the shared _dialog field and reports the outcome through
 * BackgroundAuthorizationTerminatedEvent instead.
 */
namespace CreditCardConcert
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using System.Windows.Forms;
    using System.Security.Permissions;

    using QUAVORIX.Debug;
    using QUAVORIX.FrontEnd.Devices;
    using QUAVORIX.FrontEnd.Devices.Interfaces;
    using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
    using QUAVORIX.FrontEnd.UserInterface.Interfaces;
    using QUAVORIX.FrontEnd.IO.Ports;
    using QUAVORIX.DbHelper;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;

    using QUAVORIX.FrontEnd.Templates;

    using AuthorizationResult = QUAVORIX.FrontEnd.Devices.SharedInterfaces.CreditCardAuthorization.AuthorizationResult;

    public class CreditCardConcert : ICreditCard
    {
        #region Types

        /// <summary>
        /// Chosen by the constructor: Serial when the Host setting is blank, Ip otherwise.
        /// </summary>
        public enum ModeCalling
        {
            Serial,
            Ip
        }

        /// <summary>
        /// Parsed case-insensitively from the DeviceName setting. It sets the transaction mode
        /// digit, the flag that is 1 only for Nepting, and which optional fields are appended to
        /// the command.
        /// </summary>
        public enum DeviceType
        {
            Concert,
            Ingenico,
            Nepting,
            Sagem,
            EPlus
        }

        /// <summary>
        /// Keys of _optionalValues. Each one except Mode selects a tagged field that
        /// ParseOptionalValues appends to the command; Mode instead becomes the transaction mode
        /// digit for EPlus.
        /// </summary>
        public enum OptionalParameters
        {
            /// <summary>
            /// Acquirer generated authorisation number
            /// </summary>
            T,

            /// <summary>
            /// Invoice number
            /// </summary>
            I,

            /// <summary>
            /// card Transaction data
            /// </summary>
            P,
            /// <summary>
            /// Mode E-Plus
            /// </summary>
            Mode,
            /// <summary>
            /// Delai E-Plus
            /// </summary>
            Delai,
            /// <summary>
            /// Sent as the B01 field.
            /// </summary>
            Auto
        }

        #endregion

        #region Fields

        /// <summary>
        /// Fixed at construction; ProcessCalling switches on it for both sending and reading.
        /// </summary>
        private CreditCardConcert.ModeCalling _modeCalling;
        /// <summary>
        /// Created anew for every call in ProcessCalling and disposed in that method's finally, so
        /// it is null between authorizations.
        /// </summary>
        private ConcertTcpSocket _concertTcpSocket;
        /// <summary>
        /// Opened once in serial mode and kept until Close.
        /// </summary>
        private ConcertSerialPort _concertSerialPort;
        private string _host;
        private int _port;

        /// <summary>
        /// Seconds; used both as the TCP socket timeout and as the deadline for the read loop in
        /// ProcessCalling.
        /// </summary>
        readonly private int _authTimeout;
        readonly private int? _readTimeout;
        readonly private bool _allowBackground;

        /// <summary>
        /// Result reported for internal failures (codes -1, -2, -3) and for Abort; either
        /// TerminalNotActive or NotOk, depending on the MalfunctionError setting.
        /// </summary>
        readonly private AuthorizationResult terminalNotActive;

        private int _index;
        private string _terminalName;

        /// <summary>
        /// Holds only boxed ints added by the constructor; ParseOptionalValues casts them back with
        /// (int).
        /// </summary>
        IDictionary<OptionalParameters,Object> _optionalValues = new Dictionary<OptionalParameters, Object>();

        readonly private DevManager _owner;
        readonly private DeviceType _deviceType;

        /// <summary>
        /// Written by the UI thread and polled by the worker in ProcessCalling's wait loop, so each
        /// read must see the latest value.
        /// </summary>
        volatile private Form _dialog;

        // Background authorization
        private CreditCardAuthorization _pendingAuthorization;
        /// <summary>
        /// The authorization being processed; read by ParseOptionalValues and BuildPrivateField for
        /// field values, and copied into _pendingAuthorization when the operator asks for
        /// background processing.
        /// </summary>
        private CreditCardAuthorization _currentAuthorization;

        /// <summary>
        /// Written by the worker and read by Authorization after the dialog closes, to build the
        /// error message box.
        /// </summary>
        private string _authorizationErrorMessage;
        /// <summary>
        /// Non-null only after an Ok answer; Authorization's loop ends once it is set.
        /// </summary>
        private string _authorizationCardIdentifier;

        /// <summary>
        /// Full answer kept for ticket printing, set only for Nepting answers longer than 80
        /// characters.
        /// </summary>
        private string _answerAutorization;

        #endregion

        public CreditCardConcert( DevManager owner, IniValue param )
        {
            _optionalValues.Clear();
            _owner = owner;

            _host = param.ValueOf( "Host", string.Empty );

            // On a failed parse TryParse leaves default(DeviceType), the first member, Concert.
            Enum.TryParse( param.ValueOf( "DeviceName", "Concert" ), true, out _deviceType );
            _terminalName = _deviceType.ToString();

            // A missing Timeout setting gives 300 seconds.
            _authTimeout = SafeConvert.ToInt32( param.ValueOf( "Timeout", "300" ) );

            _readTimeout = SafeConvert.ToNullableInt32( param.ValueOf( "ReadTimeout" ) );

            // Background processing is allowed only when the setting is exactly YES, ignoring
            // case.
            _allowBackground = param.ValueOf( "AllowBackground", "" ).Equals( "YES", StringComparison.OrdinalIgnoreCase );

            // Any other MalfunctionError value, including none, makes terminal failures plain
            // NotOk.
            if( param.ValueOf( "MalfunctionError", "" ).Equals( "NOTACTIVE", StringComparison.OrdinalIgnoreCase ) )
            {
                terminalNotActive = AuthorizationResult.TerminalNotActive;
            }
            else
            {
                terminalNotActive = AuthorizationResult.NotOk;
            }

            String portNumberString = param.ValueOf( "Port", string.Empty );

            // A blank Host selects serial mode, where Port is handed to the serial port as its
            // port name.
            if( string.IsNullOrWhiteSpace( _host ) )
            {               
                _modeCalling = CreditCardConcert.ModeCalling.Serial;
                _concertSerialPort = new ConcertSerialPort( portNumberString, "Credit card " + _deviceType, SerialPort.Handshaking.None, _readTimeout );
            }
            else
            {
                _modeCalling = CreditCardConcert.ModeCalling.Ip;
                // In IP mode Port is a TCP port number, and 8888 is used when it is blank.
                _port = string.IsNullOrWhiteSpace( portNumberString ) ? 8888 : SafeConvert.ToInt32( portNumberString );
                Trace.Log( "{0} TPE created on {1}:{2}", _terminalName, _host, _port );
            }

            // Customized Initial Setting
            if( _deviceType == DeviceType.Nepting )
            {
                _optionalValues.Add( OptionalParameters.T, SafeConvert.ToInt32( param.ValueOf( "T", "0" ) ) );
                _optionalValues.Add( OptionalParameters.I, SafeConvert.ToInt32( param.ValueOf( "I", "0" ) ) );
                _optionalValues.Add( OptionalParameters.P, SafeConvert.ToInt32( param.ValueOf( "P", "0" ) ) );

            }

            if( _deviceType == DeviceType.EPlus )
            {
                // Mode defaults to 1 and becomes the transaction mode digit; Delai and Auto are
                // sent as the A01 and B01 fields.
                _optionalValues.Add( OptionalParameters.Mode, SafeConvert.ToInt32( param.ValueOf( "Mode", "1" ) ) );
                _optionalValues.Add( OptionalParameters.Delai, SafeConvert.ToInt32( param.ValueOf( "Delai", "0" ) ) );
                _optionalValues.Add( OptionalParameters.Auto, SafeConvert.ToInt32( param.ValueOf( "Auto", "0" ) ) );
            }
        }

        #region Properties

        public event BackgroundCreditCardAuthorizationTerminatedEvent BackgroundAuthorizationTerminatedEvent;

        public int Index
        {
            get
            {
                return _index;
            }

            set
            {
                _index = value;
            }
        }

        public string TerminalName
        {
            get
            {
                return _terminalName;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases the port or socket if Close was never called.
        /// </summary>
        ~CreditCardConcert()
        {
            this.Close();
        }

        /// <summary>
        /// Each handle is nulled after disposal, so a second call, for example from the finalizer,
        /// does nothing.
        /// </summary>
        public void Close()
        {
            if( _concertSerialPort != null )
            {
                _concertSerialPort.Dispose();
                _concertSerialPort = null;
            }

            if( _concertTcpSocket != null )
            {
                _concertTcpSocket.Dispose();
                _concertTcpSocket = null;
            }
        }

        public void Login( string operatorCode )
        {
            // Nothing to do
        }

        public void Logout( bool force )
        {
            // Nothing to do
        }

        /// <summary>
        /// Maps the single status code from ProcessCalling to a result and an operator message;
        /// only "0" and "1" give Ok with a null message.
        /// </summary>
        private void GetErrorMessage( string errorCode, out AuthorizationResult result, out string errorMessage )
        {
            // Default failure
            result = AuthorizationResult.NotOk;

            switch( errorCode )
            {
                case "0":
                case "1":
                    result = AuthorizationResult.Ok;
                    errorMessage = null;
                    break;

                // The negative codes never come from the terminal, whose status is one character;
                // ProcessCalling sets them for send failure, timeout or exception, and a too-short
                // answer.
                case "-1":
                    errorMessage = Trl.T( "The device is not answering,\ncheck power and cables." );
                    result = this.terminalNotActive;
                    break;

                case "-2":
                    errorMessage = Trl.T( "The device is not answering." );
                    result = this.terminalNotActive;
                    break;

                case "-3":
                    errorMessage = Trl.T( "Invalid data received from the device." );
                    result = this.terminalNotActive;
                    break;

                // Terminal codes 2 to 8 keep NotOk and carry fixed message text.
                case "2":
                    errorMessage = "Appel phonique";
                    break;

                case "3":
                    errorMessage = "Transaction forcée";
                    break;

                case "4":
                    errorMessage = "Transaction refusée";
                    break;

                case "5":
                    errorMessage = "Carte interdite";
                    break;

                case "6":
                    errorMessage = "Abandon de l’opérateur";
                    break;

                case "7":
                    errorMessage = "Transaction non aboutie";
                    break;

                case "8":
                    errorMessage = "Opération impossible";
                    break;

                // Unrecognized codes keep NotOk and put the raw code in the message.
                default:
                    errorMessage = Trl.T( "Unknown error {0}", errorCode );
                    break;
            }
        }

        /// <summary>
        /// Maps the card type character taken from index 11 of an Ok answer to a display name;
        /// unknown characters return "UNKNOWN Code: " followed by the character.
        /// </summary>
        private string GetCardIdentifier( char cardID )
        {
            switch( cardID )
            {
                case '0':   return "UNKNOWN";
                case '1':   return "CARTE BANCAIRE";
                case '2':   return "AMERICAN EXPRESS";
                case '3':   return "CETELEM ENSEIGNES";
                case '4':   return "CETELEM";
                case '5':   return "COFINOGA";
                case '6':   return "DINERS CLUB";
                case '7':   return "CB-Pass	PASS";
                case '8':   return "FRANFINANCE";
                case '9':   return "JCB";
                case 'A':   return "ACCORD";
                case 'B':   return "CB SANS CONTACT";
                case 'C':   return "CHEQUE";
                case 'D':   return "AMEX SANS CONTACT";
                case 'E':   return "CMCIC-Pay TPE";
                case 'F':   return "DCC";
                case 'I':   return "CPEI";
                case 'P':   return "PINAULT";
                case 'O':   return "MONEO";
                case 'U':   return "CUP";
                case 'T':   return "CONECS";
                default:    return "UNKNOWN Code: " + cardID.ToString();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread once the wait dialog is shown. It ends either by setting
        /// the dialog's result for the foreground path or by raising the background event, and it
        /// always clears _pendingAuthorization.
        /// </summary>
        private void AuthorizationProcedure( Object param )   // Parameter list of operation object
        {
            try
            {
                Trace.Trc( "CreditCardConcert: Authorization procedure started" );

                // Expects { decimal amount, int transType } as built by Authorization; unboxing
                // fails if either element has another type.
                var authParams = (object[])param;
                // Cleared so that an identifier from an earlier run cannot end Authorization's
                // loop early.
                _authorizationCardIdentifier = null;
                _answerAutorization = null;
                var amount = (decimal)authParams[0];
                var transType = (int)authParams[1];

                int tillCode = 1;
                if( _owner.TillData != null )
                {
                    // For example CodeNumeric 1234 gives 34, and 5 gives 5, later written as "05";
                    // with no till data 1 is used.
                    tillCode = _owner.TillData.CodeNumeric % 100; // 1~2桁の整数
                }

                string transMode = "1";     // 1:manual(default), 0:auto
                switch( this._deviceType )
                {
                    case DeviceType.Sagem:
                        transMode = "0";
                        break;
                    case DeviceType.Concert:
                    case DeviceType.Ingenico:
                    case DeviceType.Nepting:
                        transMode = "1";
                        break;
                    // EPlus uses its configured Mode value, which can be more than one digit;
                    // without the key the default "1" remains.
                    case DeviceType.EPlus:
                        if( this._optionalValues.ContainsKey( OptionalParameters.Mode ) )
                        {
                            transMode = this._optionalValues[OptionalParameters.Mode].ToString();
                        }
                        break;
                }

                String currencyName = _owner.GetSystemCurrency().ToUpper();
                String currencyCode;
                // Only GBP, or the pound sign, selects 826; every other system currency sends 978.
                if( "GBP" == currencyName || "£" == currencyName )
                {
                    currencyCode = "826";
                }
                else
                {
                    currencyCode = "978";
                }

                // Example: till 34, amount 12.34, Concert, mode 1, sale, code 978 gives "34" +
                // "00001234" + the Nepting flag + "1" + "0" + "978" + ten spaces. The amount is
                // truncated, not rounded, so 12.345 also sends 00001234.
                String command = string.Format("{0}{1}{2}{3}{4}{5}{6}",
                    tillCode.ToString("D2"),
                    ((int)(amount * 100)).ToString("D8"),
                    SafeConvert.ToInt32( this._deviceType == DeviceType.Nepting ),
                    transMode,                  // Station
                    transType,
                    currencyCode,               // Currency
                    new string( ' ', 10));      // 預留碼
                Trace.Trc( "AUTHORIZATION_PROCEDURE_CCIngenico: tillcode{0}, amount{1}, transMode{2}, transType{3}, currencyCode{4}"
                           , tillCode, amount * 100, transMode, transType, currencyCode );

                // Only Nepting and EPlus append tagged optional fields after the fixed part.
                if( _deviceType == DeviceType.Nepting || _deviceType == DeviceType.EPlus)
                {
                    command += this.ParseOptionalValues();
                }

                string answer;
                string returnCode = string.Empty;
                this.ProcessCalling( command, out returnCode, out answer );

                // The part after the first 80 characters holds ticket text, so shorter answers are
                // not stored.
                if( ( this._deviceType == DeviceType.Nepting ) && ( answer?.Length > 80 ) )
                {
                    this._answerAutorization = answer;
                }

                AuthorizationResult result;
                GetErrorMessage( returnCode, out result, out _authorizationErrorMessage );

                if( result == AuthorizationResult.Ok )
                {
                    // Safe to index: an Ok result needs status "0" or "1", which ProcessCalling
                    // only returns for answers of at least 20 characters.
                    _authorizationCardIdentifier = GetCardIdentifier( answer[11] );
                }

                // Code -1 means the send failed before the read loop, so the hand-off to the
                // background never happened and the dialog is still open and waiting.
                if( _pendingAuthorization == null || ( returnCode == "-1" ) )
                {
                    // Authorization terminated in foreground.
                    switch( result )
                    {
                    case AuthorizationResult.Ok:
                        // Setting DialogResult closes the modal dialog, and Authorization then
                        // reads this value.
                        _dialog.DialogResult = DialogResult.Yes;
                        break;
                    case AuthorizationResult.NotOk:
                        _dialog.DialogResult = DialogResult.No;
                        break;
                    case AuthorizationResult.TerminalNotActive:
                        _dialog.DialogResult = DialogResult.Abort;
                        break;
                    }
                    Trace.Trc( "CreditCardConcert: Background authorization complete, closing dialog with status {0}", result );
                }
                else
                {
                    // Only a successful background authorization is marked committed with its card
                    // type; failures pass just the message to the event.
                    if( result == AuthorizationResult.Ok )
                    {
                        _pendingAuthorization.CardIdentifier = _authorizationCardIdentifier;
                        _pendingAuthorization.Committed = true;
                    }
                    Trace.Trc( "CreditCardConcert: Background authorization complete, calling event with error message={0}", _authorizationErrorMessage );
                    BackgroundAuthorizationTerminatedEvent( _pendingAuthorization, _authorizationErrorMessage, 0 );
                }
            }
            finally
            {
                // Cleared even after an exception, so the next Authorization call is not refused
                // as pending.
                _pendingAuthorization = null;
                Trace.Trc( "CreditCardConcert: Authorization procedure terminated" );
            }
        }

        /// <summary>
        /// Assumes an answer longer than 80 characters, as stored by AuthorizationProcedure. It
        /// returns the text after that header split on either ticket tag, without empty pieces.
        /// </summary>
        private IEnumerable<string> ExtractTickets(string answer)
        {
            // According to Ingenico's documentation, the transaction ticket may end
            // with two different tags (depending on configuration)
            var strings = answer.Substring( 80, answer.Length - 80 ).Split( new string[] { "{HOLDER_TICKET}", "{MERCHANT_TICKET}" }, StringSplitOptions.RemoveEmptyEntries );

            return strings  ;
        }

        private string ParseOptionalValues ()
        {
            var command = string.Empty;

            if ( this._optionalValues.ContainsKey( OptionalParameters.Delai ) )
            {
                command += string.Format("A01{0}", this._optionalValues[OptionalParameters.Delai]);
            }
            if ( this._optionalValues.ContainsKey( OptionalParameters.Auto ) )
            {
                command += string.Format("B01{0}", this._optionalValues[OptionalParameters.Auto]);
            }
            if ( this._optionalValues.ContainsKey( OptionalParameters.T ) )
            {
                command += string.Format("T01{0}", this._optionalValues[OptionalParameters.T]);
            }
            if ( this._optionalValues.ContainsKey( OptionalParameters.I ) && (int)this._optionalValues[OptionalParameters.I] != 0 )
            {
                string invoiceNumber = string.Empty;
                switch( this._optionalValues[OptionalParameters.I] )
                {
                case 1:  // client number
                    if ( this._currentAuthorization["ClientNumber"] != null )
                    {
                        invoiceNumber = this._currentAuthorization["ClientNumber"].ToString();
                    }
                    break;

                case 2:  // loyalty card number
                    if ( this._currentAuthorization["LoyaltyCardNumber"] != null )
                    {
                        invoiceNumber = this._currentAuthorization["LoyaltyCardNumber"].ToString();
                    }
                    break;

                case 3:  // table number
                    if ( this._currentAuthorization["TableNumber"] != null )
                    {
                        invoiceNumber = this._currentAuthorization["TableNumber"].ToString();
                    }
                    break;

                case 4:  // trans num
                    invoiceNumber = this._currentAuthorization.TransNum.ToString();
                    break;

                case 5:  // operator id
                    if ( this._currentAuthorization["OperatorId"] != null )
                    {
                        invoiceNumber = this._currentAuthorization["OperatorId"].ToString();
                    }
                    break;

                }

                // Cut to 12 characters, and any non-digits replaced through ReplaceNoDigitByZero.
                // Example: transaction number 4567 becomes "I044567".
                invoiceNumber = invoiceNumber.Length > 12 ? invoiceNumber.Substring( 0, 12 ) : invoiceNumber;
                if( !invoiceNumber.IsDigitsOnly() )
                {
                    invoiceNumber = new string( invoiceNumber.ReplaceNoDigitByZero().ToArray() );
                }

                command += string.Format("I{0:00}{1}", invoiceNumber.Length, invoiceNumber );
            }
            // P is a bit mask handled by BuildPrivateField. Example: P=12 sends the transaction
            // number then the client number, such as "4567|889", as "P084567|889".
            if ( this._optionalValues.ContainsKey( OptionalParameters.P ) && (int)this._optionalValues[OptionalParameters.P] != 0 )
            {
                string pRequest = string.Empty;
                var privateFields = this.BuildPrivateField( (int)this._optionalValues[OptionalParameters.P] ).ToList();
                pRequest = string.Join( "|", privateFields );

                command += string.Format("P{0:00}{1}", pRequest.Length, pRequest);
            }

            return command;
        }

        /// <summary>
        /// Splits pValue into powers of two, from 128 down to 1, and yields one value per selected
        /// bit that has a source and a non-null value. Bit 1 has no case and yields nothing.
        /// </summary>
        private IEnumerable<string> BuildPrivateField( int pValue )
        {
            int[] values = new int[] { 1, 2, 4, 8, 16, 32, 64, 128 };
            var activeValues = new List<int>();
            // Greedy subtraction: 13 gives 8, 4 and 1. Any value of 255 or more selects all eight,
            // because each step still finds the remainder large enough.
            for( int i = values.Length - 1; i >= 0; i-- )
            {
                if( pValue >= values[i] )
                {
                    activeValues.Add( values[i] );
                    pValue -= values[i];
                }
            }

            // Fields are yielded from the highest bit down, which sets their order in the joined P
            // field.
            foreach( var p in activeValues )
            {
                var response = null as string;
                switch ( p )
                {
                    case 2:
                        if( this._currentAuthorization["LoyaltyCardNumber"] != null )
                        {
                            response = this._currentAuthorization["LoyaltyCardNumber"].ToString();
                        }
                        break;

                    case 4:
                        if( this._currentAuthorization["ClientNumber"] != null )
                        {
                            response = this._currentAuthorization["ClientNumber"].ToString();
                        }
                        break;

                    case 8:
                        response = this._currentAuthorization.TransNum.ToString();
                        break;

                    case 16:
                        // Bits 16 and 32 read the till and shop codes from the owner, not from the
                        // authorization.
                        response = this._owner.TillData.Code.ToString();
                        break;

                    case 32:
                        response = this._owner.ShopData.Code.ToString();
                        break;

                    case 64:
                        if( this._currentAuthorization["OperatorId"] != null )
                        {
                            response = this._currentAuthorization["OperatorId"].ToString();
                        }
                        break;

                    case 128:
                        if( this._currentAuthorization["TableNumber"] != null )
                        {
                            response = this._currentAuthorization["TableNumber"].ToString();
                        }
                        break;
                }

                if( response != null )
                {
                    yield return response;
                }
            }
        }

        /// <summary>
        /// Sends one command and polls for the answer until a frame arrives or _authTimeout seconds
        /// pass. It returns the third character of the answer as the status, or -1, -2 or -3 for
        /// its own failures, and it hands the dialog off when the operator chooses background
        /// processing.
        /// </summary>
        private void ProcessCalling( string command, out string errorCode, out string answer )
        {
            errorCode = string.Empty;
            answer = string.Empty;

            try
            {
                bool succeeded = false;
                switch( _modeCalling )
                {
                    case ModeCalling.Serial:
                        succeeded = _concertSerialPort.SendFrame( command );
                        break;

                    case ModeCalling.Ip:
                        // A fresh TCP connection for each command; the finally block disposes it
                        // whatever the outcome.
                        _concertTcpSocket = new ConcertTcpSocket( _host, _port, _authTimeout, _readTimeout );
                        succeeded = _concertTcpSocket.SendFrame( command );
                        break;
                }

                if( !succeeded )
                {
                    // Code -1 tells AuthorizationProcedure to close the dialog in the foreground
                    // even if background processing was requested.
                    errorCode = "-1";
                    return;
                }

                // Absolute deadline; each pass also sleeps 100 ms, so with the default 300 s there
                // are at most about 3000 read attempts.
                DateTime timeout = DateTime.Now.AddSeconds( _authTimeout );
                bool succeded = false;

                do
                {
                    switch( _modeCalling )
                    {
                    case ModeCalling.Serial:
                        succeded = _concertSerialPort.ReadFrame(out answer);
                        break;

                    case ModeCalling.Ip:
                        succeded = _concertTcpSocket.ReadFrame(out answer);
                        break;
                    }

                    // Set by the dialog's background click. Retry closes the dialog, and
                    // Authorization's finally nulls _dialog; waiting for that keeps the background
                    // path from using the dialog again. Afterwards _dialog stays null, so this
                    // runs once.
                    if( _pendingAuthorization != null && _dialog != null )
                    {
                        // The CreditCardAuthorization dialog has been closed in the background.
                        _dialog.DialogResult = DialogResult.Retry;
                        Trace.Trc( "CreditCardConcert: Background authorization requested from background thread." );

                        // Wait for the dialog to exit.
                        while( _dialog != null )
                        {
                            Thread.Sleep( 100 );
                        }
                        Trace.Trc( "CreditCardConcert: Dialog closed.");
                    }

                    Thread.Sleep( 100 );
                }
                while( !succeded && timeout > DateTime.Now );

                if( !succeded )
                {
                    errorCode = "-2";
                    return;
                }

                // Fewer than 20 characters is treated as invalid; the check also keeps index 2
                // here and index 11 in the caller in range.
                if( answer.Length < 20 )
                {
                    errorCode = "-3";
                    return;
                }

                // For example an answer whose third character is "0" gives status "0", which
                // GetErrorMessage maps to Ok.
                errorCode = answer.Substring( 2, 1 );
            }
            catch( Exception ex )
            {
                // Any send or read exception is reported like a timeout.
                errorCode = "-2";
                Trace.LogException( ex );
            }
            finally
            {
                if( _concertTcpSocket != null )
                {
                    _concertTcpSocket.Dispose();
                    _concertTcpSocket = null;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread and blocks in ShowDialog while the worker talks to the terminal.
        /// It returns BackgroundAuthorization when the operator moves the payment to the
        /// background, and otherwise the final result.
        /// </summary>
        public AuthorizationResult Authorization( CreditCardAuthorization authData, bool voidTransaction )
        {
            // Check for a pending authorization
            if( _pendingAuthorization != null )
            {
                // The worker clears _pendingAuthorization when it ends, so this lasts only while a
                // background authorization is running.
                return AuthorizationResult.PendingBackgroundAuthorization;
            }

            decimal totalValue = authData.Amount;

            if( voidTransaction )
            {
                totalValue = -totalValue;
            }

            // Negative totals are sent as a positive amount with type 1. Example: amount 10 with
            // voidTransaction gives 10 and type 1, while -5 with voidTransaction gives 5 and type
            // 0.
            Int32 invoiceSignal = 0;
            if( totalValue < 0 )
            {
                totalValue = -totalValue;
                invoiceSignal = 1;
            }

            // Must be set before the worker starts, because ParseOptionalValues and the background
            // click read it.
            _currentAuthorization = authData;

            // The background button is offered only when AllowBackground is YES and the payment
            // has a nonzero TransPaymentID.
            _dialog = _owner.CreateWaitForAuthorizationForm( Trl.T("Authorization in progress..."), _allowBackground && authData.TransPaymentID != 0, 
                false, // Native dialog = false
                dialog_BackgroundAthorizationClick, null );

            // Element types must stay decimal and int (Int32) to match the unboxing in
            // AuthorizationProcedure.
            var workItemData = new object[] { totalValue, invoiceSignal };

            // The worker is started once the modal dialog is shown, so its result cannot be lost.
            EventHandler startWorker = null;
            // The handler removes itself, so showing the same dialog again in the loop below does
            // not queue a second worker.
            startWorker = ( s, e ) =>
            {
                ( (Form)s ).Shown -= startWorker;
                ThreadPool.QueueUserWorkItem( new WaitCallback( this.AuthorizationProcedure ), workItemData );
            };
            _dialog.Shown += startWorker;

            try
            {
                // Infinite loop here to allow recovering from a retry authorization.
                do
                {
                    _dialog.ShowDialog();

                    // Retry is set by the worker in ProcessCalling after the background click; the
                    // worker then continues and reports through the event.
                    if( _dialog.DialogResult == DialogResult.Retry )
                    {
                        Trace.Trc( "CreditCardConcert: Returning 'BackgroundAuthorization'" );
                        return AuthorizationResult.BackgroundAuthorization;
                    }
                    else if( _dialog.DialogResult == DialogResult.No || !string.IsNullOrWhiteSpace( _authorizationCardIdentifier ) )
                    {
                        if( !string.IsNullOrWhiteSpace( this._answerAutorization ) )
                        {
                            var tickets = this.ExtractTickets( this._answerAutorization );
                            foreach( var ticket in tickets )
                            {
                                if( !string.IsNullOrWhiteSpace( ticket ) )
                                {
                                    PrintManager printManager = new PrintManager( this._owner );
                                    printManager.PrintJobTicket( ticket );
                                }
                            }
                        }
                    }

                    // Other errors than the terminal being offline is always treated as failed authorization.
                    if( _dialog.DialogResult == DialogResult.No )
                    {
                        _owner.MsgError(Trl.T("Authorization not possible.\n{0}", _authorizationErrorMessage));
                        return AuthorizationResult.NotOk;
                    }

                    // Abort comes from the negative internal codes and from any other
                    // TerminalNotActive result.
                    if( _dialog.DialogResult == DialogResult.Abort )
                    {
                        _owner.MsgError(Trl.T("Authorization not possible.\n{0}", _authorizationErrorMessage));
                        return terminalNotActive;
                    }

                    // Reached after Yes, or after any other close. When no card identifier has
                    // arrived yet, the loop shows the dialog again while the worker keeps running.
                    Trace.Trc( "CreditCardConcert: " +
                        "Authorization terminated (foreground): DialogResult={0}, cardIdentifier='{1}'",
                        _dialog.DialogResult,
                        _authorizationCardIdentifier );
                }
                while( _authorizationCardIdentifier == null );

                // Only an Ok answer sets the identifier, so reaching this point means the
                // authorization succeeded.
                authData.CardIdentifier = _authorizationCardIdentifier;
                authData.OpenDrawer = true;
                return AuthorizationResult.Ok;
            }
            finally
            {
                // Nulling the dialog releases the worker's wait loop in ProcessCalling after a
                // background hand-off.
                _dialog = null;
            }
        }

        /// <summary>
        /// Runs on the UI thread; the worker sees the pending authorization on its next read
        /// attempt.
        /// </summary>
        private void dialog_BackgroundAthorizationClick( Object sender, EventArgs e )
        {
            Trace.Trc( "CreditCardConcert: Requesting background authorization" );
            // Non-null _pendingAuthorization also makes new Authorization calls return
            // PendingBackgroundAuthorization until the worker finishes.
            _pendingAuthorization = _currentAuthorization;
        }

        /// <summary>
        /// Always reports that nothing was aborted.
        /// </summary>
        public bool AbortAuthorization()
        {
            return false;
        }

        /// <summary>
        /// Always accepts the commit without contacting the terminal.
        /// </summary>
        public bool CommitAuthorization( CreditCardAuthorization authData )
        {
            return true;
        }

        /// <summary>
        /// Always reports that no rollback took place.
        /// </summary>
        public bool RollbackAuthorization( CreditCardAuthorization authData )
        {
            return false;
        }

        public void EndOfDay()
        {
            // Not used
        }

        public void InitTerminal()
        {
            // Not used
        }

        public bool CashbackSupported
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
