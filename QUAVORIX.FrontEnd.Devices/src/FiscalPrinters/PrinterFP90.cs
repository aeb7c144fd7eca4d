/*
 * Drives a fiscal receipt printer over a serial line. Each text command is framed with a two-digit
 * sequence number and a mod-100 checksum, the code waits for ACK or NAK and a checksummed reply,
 * and printer ERR replies become operator messages. The fiscal-bill hooks inherited from
 * FiscalPrinterBase share per-bill state: subtotal, last article price, collected payments and an
 * after-payment text counter. OpenFiscalBill resets that state, and CloseFiscalBill uses it to
 * print the payments and read back the bill number. The constructor runs InitPrinter, which clears
 * leftover documents and reads serial number, model and firmware, from which the reported invoice
 * capabilities follow. The same instance also acts as cash drawer, customer display and invoice
 * slip printer, and it can upload logo bitmaps as raw bytes outside the framed protocol.
 */
using System;

using System.Drawing;
using System.Text;

using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Threading;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.DeviceManager;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;
using System.IO;

namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
    /// <summary>
    ///  Print Text And Fiscal Documents on an Fp-90 Printer.
    /// </summary>
    public class PrinterFP90 : FiscalPrinterBase, IDrawer, IDisplay, ISlipPrinter
    {
        #region Class Members

        /// <summary>
        /// Serial port used to communicate with printer.
        /// </summary>
        readonly SerialPort port;

        /// <summary>
        /// Number of cash drawers connected to the printer.
        /// </summary>
        readonly int numDrawers;

        /// <summary>
        /// If true the printer support the emission of invoice.
        /// </summary>
        readonly bool invoicesEnabled;
        /// <summary>
        /// Set from the DirectInvoices setting and cleared again by InitPrinter when the detected
        /// model and firmware fall below the thresholds checked there; ManagesDirectInvoices reads
        /// it.
        /// </summary>
        bool directInvoicesEnabled;
        /// <summary>
        /// Set from ForceInvoicesOldFW. It stops firmwareNotSupportInvoiceIndirect from turning on
        /// ManagesDirectInvoices, and it makes ISlipPrinter.Print open documents with the 0000
        /// suffix that direct invoices use.
        /// </summary>
        bool invoicesForcedCompatibility;

        /// <summary>
        /// Progressive number of message sent to printer ( 1 - 99 ).
        /// </summary>
        int frameNum;

        /// <summary>
        /// Counts text lines printed after the first payment was recorded. PrintText sends it as a
        /// two-digit field, and OpenFiscalBill resets it to zero.
        /// </summary>
        int afterPaymentTextLine;

        /// <summary>
        /// Amount of current transaction, updated as items are processed.
        /// </summary>
        decimal subtotal;
        /// <summary>
        /// Signed total of the most recent article: positive for a sale, negative for a return.
        /// Once the subtotal is not positive, PrintDiscount and PrintSupplement use its sign to
        /// pick the discount type code.
        /// </summary>
        decimal lastArticlePrice;

        /// <summary>
        /// Progressive number of system transactions.
        /// </summary>
        int calculateTransNum;

        /// <summary>
        /// Lits containig the payment data.
        /// </summary>
        readonly List<TmpPayment> payments;

        /// <summary>
        /// Data class to store information about the document payments.
        /// </summary>
        class TmpPayment : IComparable
        {
            /// <summary>
            /// Payment type key that CloseFiscalBill maps to the printer's one-digit payment code.
            /// </summary>
            public readonly string Type;
            public readonly string Description;
            /// <summary>
            /// Amount in currency units; CloseFiscalBill sends it as nine digits of cents.
            /// </summary>
            public readonly decimal Amount;

            public TmpPayment( string type, string description, decimal amount )
            {
                Type = type;
                Description = description;
                Amount = amount;
            }

            public int CompareTo( object obj )
            {
                TmpPayment tp = (TmpPayment)obj;
                // Orders payments by ascending amount, so the Sort in CloseFiscalBill sends the
                // largest payment last. Convert.ToInt32 rounds the cent difference to the nearest
                // even integer, so amounts closer than half a cent compare as equal. Example:
                // 10.00 against 2.50 gives 750, a positive result.
                return Convert.ToInt32( Amount * 100M - tp.Amount * 100M );
            }
        }

        #endregion Class Members

        #region Constant Members

        /// <summary>
        /// Frame start character.
        /// </summary>
        const char STX = (char)2;

        /// <summary>
        /// Frame end character.
        /// </summary>
        const char ETX = (char)3;

        /// <summary>
        /// Acknowledge character.
        /// </summary>
        const char ACK = (char)6;

        /// <summary>
        /// Error character.
        /// </summary>
        const char NAK = (char)21;

        /// <summary>
        /// Models that InitPrinter recognises from a two-letter marker in the serial-number reply;
        /// FP90 is the fallback when no marker matches.
        /// </summary>
        enum PrinterType { FP90, FP90II, FP90III, FP81, FP81II, FPH6000 };
        /// <summary>
        /// Set once in InitPrinter. It selects the logo encoding, the invoice firmware thresholds,
        /// the credit-note rule and the invoice row limit.
        /// </summary>
        PrinterType type;

        /// <summary>
        /// Firmware Version.
        /// </summary>
        string CpuSwRelease;

        /// <summary>
        /// Printer Serial Number.
        /// </summary>
        int RegistrationNumber;

        /// <summary>
        /// True when InitPrinter found the model or firmware below the direct-invoice threshold;
        /// together with invoicesForcedCompatibility it decides ManagesDirectInvoices.
        /// </summary>
        private bool firmwareNotSupportInvoiceIndirect;

        public override int ReturnTransactionsDigits
        {
            get
            {
                // Returns 0 when invoices are enabled but managesCreditNotesAndInvoices is false,
                // and 15 in every other case, including when invoices are disabled.
                if ( invoicesEnabled && !managesCreditNotesAndInvoices() )
                {
                    return 0;
                }
                return 15;
            }
        }

        /// <summary>
        /// Returns true if the printer model or the registration number allows
        /// credit notes and invoice emission.
        /// </summary>
        internal bool managesCreditNotesAndInvoices()
        {
            // True only when invoices are enabled and either the model is FP81II or FP90III or the
            // registration number exceeds 19999. Example: an FP90II with registration number 20000
            // qualifies, while one with 19999 does not.
            if( invoicesEnabled )
            {
                if( type == PrinterType.FP81II ||
                    type == PrinterType.FP90III )
                {
                    return true;
                }
                else
                {
                    if( RegistrationNumber > 19999 )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool ManagesFiscalInvoices
        {
            get
            {
                // Mirrors the PrintInvoices setting read in the constructor and does not depend on
                // model or firmware.
                return invoicesEnabled;
            }
        }

        public override bool ManagesDirectInvoices
        {
            get
            {
                // True when direct invoices survived the firmware check, or when the firmware
                // check failed and ForceInvoicesOldFW is off. Example: an FP90II at firmware 4.005
                // with DirectInvoices=true has directInvoicesEnabled cleared but
                // firmwareNotSupportInvoiceIndirect set, so this still returns true unless
                // compatibility is forced.
                return this.directInvoicesEnabled || ( this.firmwareNotSupportInvoiceIndirect && !this.invoicesForcedCompatibility );
            }
        }

        #endregion Constant Members

        #region Communication functions

        /// <summary>
        /// Wait to receive the STX character, and read the formatted frame.
        /// </summary>
        /// <returns>true if completed, false if not completed.</returns>
        private bool GetFrame( out string answ, int timeout )
        {
            // Waits for STX and reads up to ETX. The last two characters are a decimal checksum
            // over everything before them, and the first two are the printer's frame number. The
            // returned answ has those two digits, the character after them and the checksum
            // removed. Only a matching checksum is acknowledged with ACK and returns true; every
            // false return makes SendFrameNoCheck resend the whole command.
            answ = "";
            char c;

            // Wait first text character (this is ok to wait a lot of time as
            // it is a start sequence indicator)
            if( !port.WaitFor( out c, timeout, STX ) )
            {
                Trace.Trc( "{0}: No answer (STX)", Name );

                // We ahve no response from the printer
                Owner.MsgError( "Il registratore fiscale non risponde" );
                return false; // Not completed with status error
            }

            // After STX the body must arrive within a fixed 500 timeout, whatever timeout the
            // caller passed.
            if( port.Read( out answ, 500, ETX ) )
            {
                string original = answ;

                // Extract checksum from data
                int ctrl;
                // A body shorter than five characters cannot hold a frame number, a separator
                // character and a checksum, so it is rejected before any Substring call can fail.
                if( answ.Length < 5 || !int.TryParse( answ.Substring( answ.Length - 2, 2 ), NumberStyles.None, CultureInfo.InvariantCulture, out ctrl ) )
                {
                    Trace.Trc( "{0}->ChecksumError: Unreadable checksum '{1}{2}{3}'", Name, STX, original, ETX );
                    return false;
                }
                answ = answ.Substring( 0, answ.Length - 2 );

                // Calculate checksum
                int sum = 0;
                for( int i = 0; i < answ.Length; i++ )
                {
                    sum += answ[ i ];
                }

                // Example: body characters summing to 1234 give 34, which must equal the two
                // trailing digits.
                sum %= 100;

                try
                {
                    // The printer's frame number is adopted before the checksum is checked, so the
                    // next command continues from the printer's count. A non-numeric prefix leaves
                    // frameNum as it was.
                    this.frameNum = int.Parse( answ.Substring( 0, 2 ) );
                }
                catch( Exception )
                {
                }
                // Strips the frame number and the character after it, so callers see the payload
                // starting at the echoed command code; for example, a reply to 107401 starts with
                // 1074.
                answ = answ.Substring( 3 );

                if( ctrl == sum )
                {
                    Trace.Trc( "{0}->'{1}{2}{3}'", Name, STX, original, ETX );
                    Trace.Trc( "{0}<-'{1}'", Name, ACK );
                    port.Send( ACK );
                    return true; // Complete an correct
                }
                Trace.Trc( "{0}->ChecksumError: Expected {1}, Arrived {2} '{3}{4}{5}'", Name, sum, ctrl, STX, original, ETX );
            }
            else
            {
                Trace.Trc( "{0}->Incomplete answer '{1}{2}'", Name, STX, answ );
            }
            return false;
        }

        /// <summary>
        /// Send a message without addincg STX, ETX and other tags.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="answ"></param>
        /// <param name="timeout"></param>
        private void SendFrameNoCheck( string command, out string answ, int timeout )
        {
            // Builds STX, the two-digit frameNum, 'E', the command, the checksum and ETX, and
            // repeats the exchange until a reply frame passes GetFrame. A NAK, a missing ACK or a
            // bad reply shows an operator error and resends, with no retry limit, so a silent
            // printer keeps the caller in this loop. Unlike SendFrame, it neither converts
            // characters nor interprets ERR replies, and it leaves the raw answer to the caller.
            bool exit = false;
            answ = "";
            do
            {
                char c;

                string frame = STX + String.Format( "{0:00}", this.frameNum ) + "E" + command;

                int sum = 0;
                // The checksum starts at index 1, so it covers frame number, 'E' and command but
                // not STX. Example: a character sum of 1234 is appended as "34".
                for( int i = 1; i < frame.Length; i++ )
                {
                    sum += frame[ i ];
                }

                sum %= 100;

                frame += String.Format( "{0:00}", sum ) + ETX;

                // Clearing both buffers first keeps stale bytes from an earlier exchange from
                // being taken as this frame's ACK or reply.
                port.ClearBuffers();
                Trace.Trc( "{0}<-'{1}'", Name, frame );
                port.Send( frame );

                // Wait for ack or nack
                if( port.WaitFor( out c, timeout, ACK, NAK ) )
                {
                    if( c == ACK )
                    {
                        Trace.Trc( "{0}->'{1}'", Name, ACK );
                        if( GetFrame( out answ, timeout ) )
                        {
                            // The counter advances only after a verified reply and wraps from 99
                            // to 0. Because GetFrame first copies the printer's number, the next
                            // frame uses the printer's number plus one.
                            frameNum++;
                            frameNum %= 100;
                            exit = true;  // Exit the loop if the frame was correctly received
                        }
                    }
                    else
                    {
                        Trace.Trc( "{0}->NAK received", Name );
                        Owner.MsgError( "Errore nella ricezione del comando (NAK ricevuto)" );
                    }
                }
                else
                {
                    Trace.Trc( "{0}->No answer (ACK/NAK)", Name );

                    // We ahve no response from the printer
                    Owner.MsgError( "Il registratore fiscale non risponde" );
                }
            }
            while( !exit );
        }

        /// <summary>
        /// Main send function for printer.
        /// </summary>
        /// <param name="command">Message to be sent.</param>
        /// <param name="answ">Answer from the printer.</param>
        private void SendFrame( string command, out string answ, int timeout )
        {
            // Converts the command once, sends it with SendFrameNoCheck and reads an ERR reply's
            // two-digit code at positions 5-6. Codes 1, 2 and 34 only warn, and 11 throws
            // UnrecoverableFiscalException. Code 3 reports offline and resends the same command
            // until it stops failing, and any other code shows the errorsList text or just the
            // number. Except for codes 3 and 11, the ERR answer still reaches the caller, so
            // callers that inspect answ, such as SetDateTime and ISlipPrinter.Print, also see the
            // error.
            command = ConvertString( command, false );

            while(true)
            {
                SendFrameNoCheck(command, out answ, timeout);

                if (answ.StartsWith("ERR"))
                {
                    if (answ.Length >= 7)
                    {
                        int errNum = int.Parse(answ.Substring(5, 2));
                        if (errNum == 1 || errNum == 2)
                        {
                            Owner.MsgWarning("La carta scontrino sta per finire. Sostituirla appena possibile", 300);
                            break;
                        }
                        else if (errNum == 34)
                        {
                            Owner.MsgWarning("La stampante non è abilitata alla stampa delle Fatture", 300);
                            break;
                        }
                        else if (errNum == 11)
                        {
                            // Error 11 maps to the "Sequenza errata" entry; its message is shown
                            // before the exception ends the current operation.
                            if (errNum < errorsList.Length)
                            {
                                Owner.MsgError($"Errore stampante #{errNum}\n{errorsList[errNum]}.");
                            }
                            throw new UnrecoverableFiscalException();
                        }
                        else if (errNum == 3)
                        {
                            Owner.MsgError("Stampante offline.\n" +
                                                "Controllare che il coperchio sia chiuso e che la carta non sia esaurita");
                            // continue repeats the whole send, so the command is resent after each
                            // offline message until the printer accepts it.
                            continue;
                        }

                        if (errNum < errorsList.Length)
                        {
                            Owner.MsgError(string.Format("Errore stampante #{0}\n{1}", errNum, errorsList[errNum]));
                        }
                        else
                        {
                            Owner.MsgError(string.Format("Errore stampante #{0}", errNum));
                        }
                    }
                    else
                    {
                        // An ERR reply shorter than seven characters carries no code, so only a
                        // generic message is shown.
                        Owner.MsgError(string.Format("Errore stampante #{0}", "UNKNOWN"));
                    }
                }
                break;
            }
        }
        private void SendFrame( string command, out string answ )
        {
            // The answer-returning overload defaults to a 10000 timeout, and the overload without
            // an answer defaults to 5000.
            SendFrame( command, out answ, 10000 );
        }
        private void SendFrame( string command )
        {
            string answ;
            SendFrame( command, out answ, 5000 );
        }
        private void SendFrame( string command, int timeout )
        {
            string answ;
            SendFrame( command, out answ, timeout );
        }

        #endregion Communication functions

        #region Main functions

        /// <summary>
        /// Read from the DisplayEnabled setting, where only the value "false" in any case turns it
        /// off. Display then sends nothing, although the instance is still registered as a display.
        /// </summary>
        readonly bool displayEnabled = true;
        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="owner">Device Manager descriptor class.</param>
        /// <param name="param">Param from .boot file.</param>
        public PrinterFP90( DevManager owner, IniValue param )
            : base( owner )
        {
            // Name is set before the port is created because it is part of the port description;
            // InitPrinter may later change it to FP-81.
            Name = "FP-90";
            
            payments = new();

            // The port uses hardware CTS handshaking only and encodes outgoing text as ASCII.
            port = new SerialPort( param.ValueOf( "Port" ), "Stampante " + Name, SerialPort.Handshaking.HardwareCTSOnly );
            port.TextEncoder = Encoding.ASCII;

            // Drawers defaults to 0, and a non-numeric value makes int.Parse throw and abort
            // construction. Only a positive count registers this instance as a drawer.
            numDrawers = int.Parse( param.ValueOf( "Drawers", "0" ) );
            if( numDrawers > 0 )
            {
                Trace.Log( "Added drawer on printer" );
                Owner.AddDrawer( this );
            }

            // PrintInvoices, DirectInvoices and ForceInvoicesOldFW are each enabled only by the
            // text true, compared case-insensitively; a key that is not set counts as off.
            if( param.ValueOf( "PrintInvoices", "" ).ToLower() == "true" )
            {
                Trace.Log( "Added as SlipPrinter" );
                Owner.AddSlipPrinter( this );
                invoicesEnabled = true;
            }

            if( param.ValueOf( "DirectInvoices", "" ).ToLower() == "true" )
            {
                Trace.Log( "Direct invoices enabled" );
                directInvoicesEnabled = true;
            }

            if( param.ValueOf( "ForceInvoicesOldFW", "" ).ToLower() == "true" )
            {
                invoicesForcedCompatibility = true;
            }

            if( param.ValueOf( "DisplayEnabled", "true" ).ToLower() == "false" )
            {
                displayEnabled = false;
            }

            // The 32 matches the description width that the article, discount and payment commands
            // pass to FormatString.
            CharsPerLine = 40;
            maxTextLength = 32;

            // InitPrinter exchanges frames with the printer, so the constructor blocks until the
            // printer answers. It can also throw for unsupported firmware or when the operator
            // declines the journal format.
            InitPrinter();

            // The display is registered after initialisation, whatever the value of
            // displayEnabled.
            Owner.AddDisplay( this );
        }

        ~PrinterFP90()
        {
            // Runs on the finalizer thread, closing the serial port before calling Close.
            port?.Close();
            Close();
        }

        /// <summary>
        /// Operator texts indexed by the printer error number that SendFrame parses. The 35 entries
        /// cover codes 0 to 34, an empty entry shows only the number followed by an empty text, and
        /// codes of 35 or more show the number alone.
        /// </summary>
        readonly string[] errorsList =
        {
            "",
            "Carta giornale esaurita",
            "Carta scontrino esaurita ",
            "Stampante off-line",
            "",
            "",
            "",
            "Slip guasta",
            "Tasto errato",
            "La data inviata è antecedente rispetto al valore atteso.\nNon può essere settata una data inferiore all’ultima chiusura.",
            "Data errata",
            "Sequenza errata",
            "Dati inesistenti",
            "Valore errato",
            "Progr. matricola",
            "Già esistente",
            "Non previsto",
            "Impossibile ora",
            "Non possibile",
            "Scritta invalida",
            "Supera valore",
            "Supera limite",
            "Non programmato",
            "Chiudi scontrino",
            "Chiudi pagamento",
            "Manca operatore",
            "Cassa inferiore",
            "Oltre programmaz.",
            "PC non connesso",
            "Manca modulo",
            "Checksum errato",
            "Dati inesistenti PC",
            "",
            "",
            "Stampante non abilitata alla stampa delle fatture",
        };

        #endregion Main Fnctions

        #region Printer Functions

        /// <summary>
        /// Serialises SendESCCommands, so two logo uploads on the same instance cannot interleave
        /// their raw byte streams.
        /// </summary>
        private readonly object _instanceLocker = new();

        /// <summary>
        /// Inizialization of the printer.
        /// </summary>
        private void InitPrinter()
        {
            // Stop any open fiscal
            // bill(e.g Reset powere in the middle of a transaction)
            VoidOpenBills();

            // VoidOpenBills has already run before this point. The journal check may ask the
            // operator to format the journal, or throw UnrecoverableFiscalException if the
            // operator refuses, and its outputs are discarded here.
            CheckElectronicJournal( out var _, out var _ );

            string serialAndRegNum;
            SendFrame( "321701", out serialAndRegNum );
            // SerialNumber joins reply characters 12-15 with characters 6-11, and
            // RegistrationNumber is the numeric value of the six characters taken from 6-11.
            // Example: characters 6-11 "012345" and 12-15 "99AB" give SerialNumber "99AB012345"
            // and RegistrationNumber 12345.
            SerialNumber = serialAndRegNum.Substring( 12, 4 ) + serialAndRegNum.Substring( 6, 6 );
            RegistrationNumber = Convert.ToInt32( SerialNumber.Substring( 4, 6 ) );

            type = PrinterType.FP90;
            // The model is the first of EM, EY, EO, EX and ER found anywhere in the reply, checked
            // in that order, and FP90 remains when none is found. Only FP81 also changes Name.
            if( serialAndRegNum.Contains( "EM" ) )
            {
                type = PrinterType.FP90II;
            }
            else if( serialAndRegNum.Contains( "EY" ) )
            {
                type = PrinterType.FP90III;
            }
            else if( serialAndRegNum.Contains( "EO" ) )
            {
                Name = "FP-81";
                type = PrinterType.FP81;
            }
            else if( serialAndRegNum.Contains( "EX" ) )
            {
                type = PrinterType.FP81II;
            }
            else if( serialAndRegNum.Contains( "ER" ) )
            {
                type = PrinterType.FPH6000;
            }

            Trace.Log( "{0} serial number={1}", Name, SerialNumber );

            string firmwareVersionString;
            SendFrame( "107401", out firmwareVersionString );
            // CpuSwRelease is the five characters at position 6 of the reply, and the second
            // firmware string is the five characters at 11.
            CpuSwRelease = firmwareVersionString.Substring( 6, 5 );
            string mfSwRelease = firmwareVersionString.Substring( 11, 5 );
            Trace.Log( $"{Name} CPU Firmware version={CpuSwRelease}, MF firmware version={mfSwRelease}" );

            int cpuSwReleaseMinor = Convert.ToInt32( CpuSwRelease.Substring( 0, 1 ) );
            int mfSwReleaseMajor = Convert.ToInt32( mfSwRelease.Substring( 2, 1 ) );

            // Construction fails when the first character of CpuSwRelease is below 3 while the
            // third character of the second firmware string is 1. Convert.ToInt32 throws if either
            // character is not a digit.
            if( cpuSwReleaseMinor < 3 && mfSwReleaseMajor == 1 )
            {
                throw new Exception( "Versione firmware stampante non valida.\nLa versione minima necessaria é la 3.00,\nla versione disponibile é " + CpuSwRelease );
            }

            // If CpuSwRelease does not parse as an invariant-culture decimal, the comparison below
            // uses 3.0, which is below every threshold.
            decimal printerFirmwareVersion = 3.0M;
            try
            {
                printerFirmwareVersion = Convert.ToDecimal(CpuSwRelease, CultureInfo.InvariantCulture );
            }
            catch
            {
            }
            // FP90 never supports indirect invoices, FP81 and FP90 II need 4.009, FP81 II and FP90 III need 4.001
            if( type == PrinterType.FP90 ||
                ( printerFirmwareVersion < 4.009M && ( type == PrinterType.FP81 || type == PrinterType.FP90II ) ) ||
                ( printerFirmwareVersion < 4.001M && ( type == PrinterType.FP81II || type == PrinterType.FP90III ) ) )
            {
                if( directInvoicesEnabled )
                {
                    Trace.Trc( "La stampante non ha la versione minima necessaria per stampare le fatture dirette,\nla versione disponibile é " + printerFirmwareVersion );
                    directInvoicesEnabled = false;
                }
                // Set for every model that fails the check, whether or not direct invoices were
                // configured. FPH6000 is not listed in the condition, so it is never marked.
                this.firmwareNotSupportInvoiceIndirect = true;
            }
            // defaults for header, footer, items stampabili scontrino fiscale e fattura
            //LOGO,CENTRATO,FONT 3 = invisibile,
            SendFrame("4014030");

            // These four font and layout settings are sent on every start-up, after
            // identification.
            SendFrame("4014130");

            //Italic
            SendFrame("4014260");

            //Normal
            SendFrame("4014291");
        }

        /// <summary>
        /// Uploads the converted bitmap data between a text header and footer through
        /// SendESCCommands. Only if that succeeds does it send 401509001, the command
        /// OpenFiscalBill sends for a logo index, here with index 1. FP81 gets column-ordered data
        /// from ConvertBitmapToNV, and every other model gets the raster form. Example: one 384x96
        /// raster bitmap gives 4626 bytes, so with the 28-byte header and 34-byte footer the
        /// announced length is 004688.
        /// </summary>
        public override bool StoreBitmapsFiscal(Bitmap[] bitmaps)
        {
            // Send Header
            UTF8Encoding temp = new();
            byte[] header = temp.GetBytes("AGGIORNAMENTO IMMAGINI....\n\r");
            // Each stream is created with a capacity equal to its content, because SendESCCommands
            // announces capacities and SendBuffer sends the whole underlying array.
            MemoryStream headerStream = new( header.Length );
            headerStream.Write( header, 0, header.Length );

            // Send Footer
            byte[] footer = temp.GetBytes("AGGIORNAMENTO IMMAGINI TERMINATO\n\r");
            MemoryStream footerStream = new( footer.Length );
            footerStream.Write( footer, 0, footer.Length );

            MemoryStream ms;
            // Both converters replace entries of the caller's bitmaps array in place with padded
            // copies when they resize.
            if( type == PrinterType.FP81 )
            {
                ms = ConvertBitmapToNV( bitmaps );
            }
            else
            {
                ms = ConvertBitmapToNVRaster( bitmaps );
            }

            var x = System.Diagnostics.Stopwatch.StartNew();
            if( !SendESCCommands( headerStream, ms, footerStream ) )
            {
                return false;
            }
            Trace.Trc( $"{Name} Printer logo transmitted in {x.ElapsedMilliseconds}ms" );

            SendFrame( "401509" + String.Format( "{0:000}", 1 ) );
            return true;
        }

        /// <summary>
        /// Send data to the printer.
        /// </summary>
        /// <param name="ms1"></param> Message header.
        /// <param name="buffer"></param>  Bitmap to be sent.
        /// <param name="ms2"></param> Message footer.
        /// <returns></returns>
        private bool SendESCCommands( MemoryStream ms1, MemoryStream buffer, MemoryStream ms2 )
        {
            // Opens a non-fiscal document, which first voids any open one, and announces the total
            // byte count as six digits followed by 00000. It then writes the three streams
            // unframed on the port and closes the document. The count is the sum of the Capacity
            // values, so it equals the bytes sent only while each stream's capacity matches what
            // was written. Any exception is logged and returned as false.
            lock( _instanceLocker )
            {
                try
                {
                    OpenNonFiscalBill();
                    SendFrame( "109901" + String.Format( "{0:000000}", ms1.Capacity + buffer.Capacity + ms2.Capacity ) + "00000" );
                    SendBuffer( ms1 );
                    SendBuffer( buffer );
                    SendBuffer( ms2 );
                    CloseNonFiscalBill();
                    return true;
                }
                catch( Exception ex )
                {
                    Trace.LogException( ex );
                    return false;
                }
            }
        }

        /// <summary>
        /// Used for FP81
        /// </summary>
        /// <param name="bitmaps"></param>
        private MemoryStream ConvertBitmapToNV( Bitmap[] bitmaps )
        {
            // Writes a reset, a bit-image mode selection, two command bytes and the image count.
            // Each image then gets its width and height in 8-pixel units, little-endian, followed
            // by column data. For each x there is one byte per 8 vertical pixels, with the top
            // pixel in the most significant bit.
            int size = 0;

            // Convert the bitmap in a data buffer
            for( int i = 0; i < bitmaps.Length; i++ )
            {
                Bitmap original = bitmaps[ i ];
                // An image that is not a multiple of 8 in both directions, or is wider than 512,
                // is redrawn centred on white at its size rounded up to 8 and capped at 512.
                // Example: 200x50 becomes 200x56 with the image 3 pixels down, and a
                // 600-pixel-wide image is cut to 512 with 44 pixels lost on each side.
                if( original.Width % 8 != 0 || original.Height % 8 != 0 || original.Width > 512 )
                {
                    int w = Math.Min( 512, ( original.Width + 7 ) / 8 * 8 );
                    int h = Math.Min( 512, ( original.Height + 7 ) / 8 * 8 );
                    Bitmap res = new( w, h );
                    using( Graphics g = Graphics.FromImage( res ) )
                    {
                        g.FillRectangle( Brushes.White, 0, 0, res.Width, res.Height );
                        g.DrawImageUnscaled( original, ( res.Width - original.Width ) / 2,
                            ( res.Height - original.Height ) / 2 );
                    }
                    bitmaps[ i ] = res;
                }
                // The size is computed from the final dimensions after any resize, so the
                // buffer is allocated to exactly what is written.
                size += bitmaps[ i ].Width * bitmaps[ i ].Height / 8;
            }

            // The capacity is 8 fixed bytes, plus 4 size bytes per image, plus the pixel data; for
            // one 200x56 image that is 8 + 4 + 1400 = 1412.
            MemoryStream buffer = new MemoryStream( 8 + bitmaps.Length * 4 + size );

            // Send the ESC init command
            buffer.WriteByte(0x1B); // ESC
            buffer.WriteByte(0x40); // @

            // Select bit image mode
            buffer.WriteByte(0x1B); // ESC
            buffer.WriteByte(0x3D); // =
            buffer.WriteByte(0x01); // busy signal active

            buffer.WriteByte(0x1c); // commandbyte
            buffer.WriteByte(0x71); // qNv logo
            // Convert.ToByte throws for more than 255 images.
            buffer.WriteByte( Convert.ToByte( bitmaps.Length ) );

            for( int i = 0; i < bitmaps.Length; i++ )
            {
                Bitmap original = bitmaps[ i ];
                int xBytes = original.Width / 8;
                buffer.WriteByte( (byte)( xBytes & 0xff ) ); // LSB
                buffer.WriteByte( (byte)( xBytes >> 8 ) ); // MSB
                int yBytes = original.Height / 8;
                buffer.WriteByte( (byte)( yBytes & 0xff ) ); // LSB
                buffer.WriteByte( (byte)( yBytes >> 8 ) ); // MSB

                for( int x = 0; x < original.Width; x++ )
                {
                    for( int yblock = 0; yblock < original.Height; yblock += 8 )
                    {
                        byte packet = 0;
                        for( int yb = 0; yb < 8; yb++ )
                        {
                            Color pixel = original.GetPixel( x, yblock + yb );
                            packet = (byte)( packet << 1 );
                            // A pixel becomes a black bit when its weighted luminance, 0.30R +
                            // 0.59G + 0.11B, is below 127. Example: grey 128,128,128 gives 128 and
                            // stays white, while 126,126,126 prints.
                            if( pixel.R * 0.30 + pixel.G * 0.59 + pixel.B * 0.11 < 127 )
                            {
                                packet = (byte)( packet | 1 );
                            }
                        }
                        buffer.WriteByte( packet );
                    }
                }
            }

            return buffer;
        }

        /// <summary>
        /// Used for all fiscal printer (except FP81)
        /// </summary>
        /// <param name="bitmaps"></param>
        private MemoryStream ConvertBitmapToNVRaster( Bitmap[] bitmaps )
        {
            // Uses the same resize rule as ConvertBitmapToNV, but each image is an 18-byte header
            // followed by row data. For each y there is one byte per 8 horizontal pixels, with the
            // leftmost pixel in the most significant bit. Logo numbers are ASCII digits counting
            // from '1' in array order.
            int size = 0;

            // Convert the bitmap in a data buffer
            for( int i = 0; i < bitmaps.Length; i++ )
            {
                Bitmap original = bitmaps[ i ];
                if( original.Width % 8 != 0 || original.Height % 8 != 0 || original.Width > 512 )
                {
                    int w = Math.Min( 512, ( original.Width + 7 ) / 8 * 8 );
                    int h = Math.Min( 512, ( original.Height + 7 ) / 8 * 8 );
                    Bitmap res = new( w, h );
                    using( Graphics g = Graphics.FromImage( res ) )
                    {
                        g.FillRectangle( Brushes.White, 0, 0, res.Width, res.Height );
                        g.DrawImageUnscaled( original, ( res.Width - original.Width ) / 2,
                            ( res.Height - original.Height ) / 2 );
                    }
                    bitmaps[ i ] = res;
                }
                size += bitmaps[ i ].Width * bitmaps[ i ].Height / 8;
            }

            MemoryStream buffer = new(
            size + 18 * bitmaps.Length // 18 bytes of header for each bitmap
            );

            for( int i = 0; i < bitmaps.Length; i++ )
            {
                Bitmap original = bitmaps[ i ];

                // Send prefix
                buffer.WriteByte( 0x1D );
                buffer.WriteByte( 0x38 );
                buffer.WriteByte( 0x4C );
                int width = original.Width;
                int height = original.Height;
                // The four-byte little-endian length counts the 11 header bytes after it plus the
                // pixel data. Example: 384x96 gives 11 + 4608 = 4619, written as 0B 12 00 00.
                int prefixSize = 11 + original.Width * original.Height / 8;
                buffer.WriteByte( (byte)( prefixSize & 0xff ) ); // LSB
                prefixSize = prefixSize >> 8;
                buffer.WriteByte( (byte)( prefixSize & 0xff ) ); // LSB
                prefixSize = prefixSize >> 8;
                buffer.WriteByte( (byte)( prefixSize & 0xff ) ); // LSB
                prefixSize = prefixSize >> 8;
                buffer.WriteByte( (byte)( prefixSize & 0xff ) ); // LSB
                buffer.WriteByte( 0x30 );
                buffer.WriteByte( 0x43 );
                buffer.WriteByte( 0x30 ); // 06 for nv
                buffer.WriteByte( 0x30 ); // 09 for nv
                // Convert.ToByte caps this at 255, so an array of more than 207 images throws
                // here.
                buffer.WriteByte( Convert.ToByte( 0x30 + i + 1 ) ); // logo number
                buffer.WriteByte( 1 ); // normal bitmap type
                // Unlike the column form, width and height here are in pixels, not 8-pixel units.
                buffer.WriteByte( (byte)( width & 0xff ) ); //     //LSB
                buffer.WriteByte( (byte)( width >> 8 ) ); //     //MSB
                buffer.WriteByte( (byte)( height & 0xff ) ); //    //LSB
                buffer.WriteByte( (byte)( height >> 8 ) ); //     //MSB
                buffer.WriteByte( 0x31 );

                for( int y = 0; y < original.Height; y++ )
                {
                    for( int x = 0; x < original.Width; x += 8 )
                    {
                        byte packet = 0;
                        for( int bit = 0; bit < 8; bit++ )
                        {
                            Color pixel = original.GetPixel( x + bit, y );
                            packet = (byte)( packet << 1 );
                            if( pixel.R * 0.30 + pixel.G * 0.59 + pixel.B * 0.11 < 127 )
                            {
                                packet = (byte)( packet | 1 );
                            }
                        }
                        buffer.WriteByte( packet );
                    }
                }
            }

            return buffer;
        }

        /// <summary>
        /// Very low level communication to be avoided.
        /// </summary>
        /// <param name="buffer"></param>
        private void SendBuffer( MemoryStream buffer )
        {
            // Writes the stream's whole underlying array with no framing, checksum or ACK.
            // GetBuffer returns the full allocated array, so any unused capacity would be sent as
            // trailing zero bytes.
            Trace.Trc( "{0} send buffer", Name );
            port.Send( buffer.GetBuffer() );
        }

        /// <summary>
        /// Format a string to be fixed length.
        /// </summary>
        /// <param name="strValue"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private string FormatString( string strValue, int length )
        {
            // Truncates or right-pads with spaces to exactly length characters. Examples: ("ABC",
            // 5) gives "ABC  " and ("ABCDEF", 4) gives "ABCD".
            if( strValue.Length > length )
            {
                strValue = strValue.Substring( 0, length );
            }
            else
            {
                strValue = strValue.PadRight( length, ' ' );
            }
            return strValue;
        }

        private void CheckElectronicJournal( out int numClosings, out int numLines )
        {
            // Sends 107701 and acts only on a reply that starts with 1077. Characters 7-8 are a
            // used percentage, numClosings becomes the remaining percentage, and character 6
            // selects the action; numLines is always left at 0. Example: a used value of "07"
            // gives numClosings 93, the figure shown in the status-1 warning.
            numClosings = 0;
            numLines = 0;

            string answ;
            SendFrame( "107701", out answ, 5000 );

            if( answ.Substring( 0, 4 ) == "1077" )
            {
                int percentageUsed = int.Parse( answ.Substring( 7, 2 ) );
                numClosings = 100 - percentageUsed;
                // Status 0 returns silently and status 1 warns. Status 2 asks the operator and
                // either formats through InitFiscalMemory or throws UnrecoverableFiscalException,
                // and any other value shows a warning with the raw status character.
                switch( answ[ 6 ] )
                {
                    case '0':
                    {
                        return;
                    }
                    case '1':
                    {
                        Owner.MsgWarning( string.Format( "Attenzione. Il giornale elettronico ha ancora\nil {0} % di spazio disponibile\nPrepararsi alla sostitizione.", numClosings ), 20 );
                        break;
                    }
                    case '2':
                    {
                        if( Owner.MsgQuestion( "La schede del giornale elettronico deve essere formattata.\n" +
                            "L'operazione impiegherà da 1 a 5 minuti.\n" +
                            "Vuoi continuare?" ) )
                        {
                            InitFiscalMemory();
                        }
                        else
                        {
                            throw new UnrecoverableFiscalException();
                        }
                        break;
                    }
                    default:
                    {
                        Owner.MsgWarning( $"Errore sul giornale elettronico.\nStatus = {answ[6]}" );
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Will close any open non fiscal bill even if not present.
        /// </summary>
        protected override void VoidOpenBills()
        {
            // Uses SendFrameNoCheck, so ERR replies reach this code raw instead of triggering
            // SendFrame's messages, resends or exception. It reads the state character at position
            // 19 of the 107401 reply, and does nothing when the reply does not start with 1074 or
            // is 19 characters or shorter.
            string answ;
            SendFrameNoCheck( "107401", out answ, 5000 );
            if( answ.StartsWith( "1074" ) && answ.Length > 19 )
            {
                switch( answ[ 19 ] )
                {
                    // For these states it sends 105101. An ERR reply with code 03 shows the paper
                    // or cover message. Any other reply gives a nine-digit total at position 6,
                    // four fixed-width warning lines are printed, and 10690101 with that total
                    // follows when the 102801 reply has 11 at positions 5-6. Both paths then send
                    // 108701, the command CloseFiscalBill sends after the payments.
                    case '0':
                    case '3':
                    case '5':
                    case '7':
                    {
                        SendFrameNoCheck( "105101", out answ, 5000 );

                        if( answ.Substring( 0, 3 ) == "ERR" )
                        {
                            if( answ.Substring( 5, 2 ) == "03" )
                            {
                                Owner.MsgError( "Fine carta o coperchio aperto" );
                            }
                        }
                        else
                        {
                            string totOrig = answ.Substring( 6, 9 );

                            SendFrameNoCheck( "1067011" + "Attenzione!: Scontrino non valido.      ", out answ, 5000 );
                            SendFrameNoCheck( "1067012" + "Conservarlo ed allegarlo alla           ", out answ, 5000 );
                            SendFrameNoCheck( "1067013" + "chiusura fiscale.                       ", out answ, 5000 );
                            SendFrameNoCheck( "1067014" + "Scontrino non valido per il cliente.    ", out answ, 5000 );

                            SendFrameNoCheck( "102801", out answ, 5000 );
                            if( answ.Substring( 5, 2 ) == "11" )
                            {
                                SendFrameNoCheck( "10690101" + totOrig, out answ, 5000 );
                            }
                        }
                        SendFrame( "108701", 15000 );
                        break;
                    }
                    // State 2 is closed with CloseNonFiscalBill, and state 8 sends 1097010000, the
                    // command ISlipPrinter.Print uses to commit its document; every other state is
                    // left alone.
                    case '2':
                    {
                        CloseNonFiscalBill();
                        break;
                    }
                    case '8':
                    {
                        SendFrame( "1097010000" );
                        break;
                    }
                }
            }
        }

        private void OpenNonFiscalBill()
        {
            Trace.Trc( "{0}: OpenNotFiscalBill", Name );

            // Voids open documents before opening, so callers need not check the printer state
            // first.
            VoidOpenBills();
            SendFrame( "106301" );
        }

        private void CloseNonFiscalBill()
        {
            Trace.Trc( "{0}: CloseNonFiscalBill", Name );

            SendFrame( "106501" );
        }

        private void PrintNonFiscalText( string line )
        {
            Trace.Trc( "{0}: PrintText", Name );

            string answ;
            // The text goes through ConvertString with true and is cut or padded to CharsPerLine,
            // 40, before the 1064011 prefix is added.
            string command = FormatString( ConvertString( line, true ), CharsPerLine );
            command = "1064011" + command;
            SendFrame( command, out answ );
        }

        protected override void PrintNonFiscalLines( string[] lines, int maxLen )
        {
            // Each line fully wrapped in <barcode ...>...</barcode> is parsed and printed by
            // PrintFiscalBarcode inside the same document, and every other line is printed as
            // plain text. Exceptions, including UnrecoverableFiscalException from SendFrame, are
            // logged and not rethrown, so callers get no failure signal.
            try
            {
                OpenNonFiscalBill();

                foreach( string line in lines )
                {
                    if( line.StartsWith( "<barcode" )
                        && line.EndsWith( "</barcode>" ) )
                    {
                        string barcode;
                        ParseXml( line, out var attributes, out barcode );
                        PrintFiscalBarcode( attributes, barcode );
                    }
                    else
                    {
                        PrintNonFiscalText( line );
                    }
                }

                CloseNonFiscalBill();
            }
            catch( Exception ex )
            {
                Trace.LogException( ex, $"Error during the print of not fiscal lines" );
            }
        }

        protected override void OpenFiscalBill( XmlNode node, string voidCode, int transNum, int logoIndex )
        {
            // Resets the per-bill state used by the article, discount, supplement, text and
            // payment methods. The bill counter is read into calculateTransNum before voiding,
            // giving CloseFiscalBill a fallback number. A logoIndex other than -1 is sent as three
            // digits, so 2 becomes 401509002. With a voidCode the bill starts with a PRATICA DI
            // RESO text line instead of the 108501 command.
            subtotal = 0.0M;
            lastArticlePrice = 0.0M;

            calculateTransNum = GetLastBillNumber( true );

            VoidOpenBills();

            payments.Clear();
            afterPaymentTextLine = 0;

            if( logoIndex != -1 )
            {
                SendFrame( "401509" + String.Format( "{0:000}", logoIndex ) );
            }

            if( voidCode != null )
            {
                PrintText("PRATICA DI RESO " + voidCode, FontAttributes.None);
            }
            else
            {
                SendFrame( "108501" );
            }
        }

        protected override void PrintText( string text, FontAttributes attributes )
        {
            // Builds 107801, then "2" plus a two-digit line counter once any payment is recorded,
            // or "400" before that, then "0", a font digit and 40 characters of text. The font
            // digit is 1, plus 1 for Wide, plus 2 for High, so Wide|High gives 4. Example: the
            // first Wide line after a payment gives 1078012010 2 followed by the text, without the
            // space.
            Trace.Trc( "{0}: PrintText Attributes={1}, '{2}'", Name, attributes, text );

            string answ;
            string command = "107801";
            if( payments.Count > 0 )
            {
                afterPaymentTextLine++;
                command += "2" + afterPaymentTextLine.ToString( "00" );
            }
            else
            {
                command += "400";
            }

            command += "0";

            int mult = 1;
            if( ( attributes & FontAttributes.Wide ) > 0 )
            {
                mult += 1;
            }
            if( ( attributes & FontAttributes.High ) > 0 )
            {
                mult += 2;
            }
            command += mult.ToString();

            command += FormatString( ConvertString( text, false ), 40 );
            SendFrame( command, out var _ );
        }
        /// <summary>
        /// Print an article.
        /// </summary>
        [Obsolete()]
        protected override void PrintArticle( XmlNode node, string description, string quantityDescription,
            decimal quantity, decimal weight, decimal unitAmount, decimal totalPrice,
            decimal discountAmount, decimal vatPercent )
        {
            // Prints the optional quantity text first. It then sends 108001 with a 32-character
            // description, the fixed 0001000 field, the price as nine digits of cents and 011.
            // Example: a totalPrice of 12.50 is sent as 000001250. totalPrice is added to subtotal
            // and becomes lastArticlePrice.
            Trace.Trc( "{0}: PrintArticle,{1} - {2:N}", Name, description, totalPrice );

            if( quantityDescription != "" )
            {
                PrintText( quantityDescription );
            }

            string command = "108001" +
                             FormatString( ConvertString( description, true ), 32 ) +
                             "0001000" +
                             String.Format( "{0:000000000}", totalPrice * 100 ) +
                             "011";

            SendFrame( command );

            subtotal += totalPrice;
            lastArticlePrice = totalPrice;
        }

        [Obsolete()]
        protected override void PrintReturnedArticle( XmlNode node, string description, string quantityDescription,
            decimal quantity, decimal weight,
            decimal unitAmount, decimal absoluteTotalPrice,
            decimal discountAmount, decimal vatPercent )
        {
            // Uses the PrintArticle layout under 108101, but the quantity text follows the item.
            // The amount is sent as a positive value and subtracted from subtotal, leaving
            // lastArticlePrice negative.
            Trace.Trc( "{0}: PrintReturnedArticle, {1} - {2:N}", Name, description, absoluteTotalPrice );

            string command = "108101" +
                             FormatString( ConvertString( description, true ), 32 ) +
                             "0001000" +
                             String.Format( "{0:000000000}", absoluteTotalPrice * 100 ) +
                             "011";

            SendFrame( command );

            if( quantityDescription != "" )
            {
                PrintText( quantityDescription );
            }

            subtotal -= absoluteTotalPrice;
            lastArticlePrice = -absoluteTotalPrice;
        }

        protected override void PrintDiscount( XmlNode node, string description, decimal totalPrice )
        {
            Trace.Trc( "{0}: PrintDiscount, {1} - {2:N}", Name, description, totalPrice );

            // A zero discount is sent as a zero-price article instead, which also sets
            // lastArticlePrice to 0.
            if( totalPrice == 0.0M ) // avoid 0 value discounts
            {
                PrintArticle( node, description, "", 1.0M, 0.0M, totalPrice,
                    totalPrice, 0.0M, 0.0M );
                return;
            }

            string discountType = "2";

            // Type 2 applies while the subtotal is positive. At or below zero the sign of the last
            // article decides: 5 after a return, 0 otherwise. Example: after a 5.00 return that
            // leaves the subtotal at -5.00, a 1.00 discount is sent with type 5 and leaves the
            // subtotal at -6.00.
            if( subtotal <= 0.0M )
            {
                if( lastArticlePrice < 0.0M )
                {
                    discountType = "5"; //discount on a negative article
                }
                else
                {
                    discountType = "0"; //discount on a positive article 
                }
            }

            string command = "108301" +
                             FormatString( ConvertString( description, true ), 32 ) +
                //Desc of discount
                             String.Format( "{0:000000000}", totalPrice * 100 ) +
                             discountType +
                             "011";

            //Total of discount
            SendFrame( command );
            subtotal -= totalPrice;
        }

        protected override void PrintSupplement( XmlNode node, string description, decimal totalPrice )
        {
            Trace.Trc( "{0}: PrintSupplement, {1} - {2:N}", Name, description, totalPrice );

            if( totalPrice == 0.0M ) // avoid 0 value discounts
            {
                // A zero supplement is printed as a zero-price article, as in PrintDiscount.
                this.PrintArticle( node, description, "", 1.0M, 0.0M, totalPrice,
                    totalPrice, 0.0M, 0.0M );
                return;
            }

            decimal printerFirmareVersion = 3.0M;

            try
            {
                // The firmware value is parsed again here from CpuSwRelease and falls back to 3.0
                // when parsing fails.
                printerFirmareVersion = Convert.ToDecimal(CpuSwRelease, CultureInfo.InvariantCulture );
            }
            catch
            {
            }

            // In previous versions, negative supplements were considered as discounts
            bool usePayFromBal = subtotal < 0 &&
                                 printerFirmareVersion <
                                 2.011M; // printer money paid operation only in older printers, to avoid rounding problems

            // Type 7 is used unless the subtotal is negative on firmware below 2.011. In that case
            // the last article's sign decides: 0 after a return, 5 otherwise, the reverse of
            // PrintDiscount's mapping. The supplement is added to subtotal.
            string discountType = "7";

            if( usePayFromBal )
            {
                if( lastArticlePrice < 0.0M )
                {
                    discountType = "0"; //discount on a negative article
                }
                else
                {
                    discountType = "5"; //discount on a positive article 
                }
            }

            string command = "108301" +
                             FormatString( ConvertString( description, true ), 32 ) +
                //Desc of discount
                             String.Format( "{0:000000000}", totalPrice * 100 ) +
                             discountType +
                             "011";

            //Total of discount
            SendFrame( command );
            subtotal += totalPrice;
        }

        protected override void PrintVATCode( string vatCode )
        {
            Trace.Trc( "{0}: PrintVAT", Name );

            // A code of exactly 16 characters is sent with 106101 and any other length with
            // 106001, both cut or padded to 40 characters; an 11-character code therefore takes
            // the 106001 form.
            if( vatCode.Length == 16 )
            {
                SendFrame( "106101" + FormatString( vatCode, 40 ), out var _, 5000 );
            }
            else
            {
                SendFrame( "106001" + FormatString( vatCode, 40 ), out var _, 5000 );
            }
        }

        protected override void PreprocessFiscalNode( XmlNode node )
        {
            // Fiscal VAT Code extenratio command must be send immediately after open transaction
            XmlNode vatCode = node.SelectSingleNode( "fiscal-vat-code" );
            // Moves the first fiscal-vat-code child so it precedes the first payment child, or to
            // the end when there is none. Zero payments are then removed, provided at least one
            // payment is positive.
            if( vatCode != null )
            {
                node.RemoveChild( vatCode );

                // This local payments is the XML node list and hides the field of the same name.
                XmlNodeList payments = node.SelectNodes( "payment" );
                if( payments != null && payments.Count > 0 )
                {
                    node.InsertBefore( vatCode, payments[ 0 ] );
                }
                else
                {
                    node.AppendChild( vatCode );
                }
            }

            bool anyPayment = false;
            foreach( XmlNode pay in node.SelectNodes( "*" ) )
            {
                if( pay.Name.ToLower() != "payment" )
                {
                    continue;
                }

                decimal amount = GetDecimalNodeValue( pay, "amount" );
                decimal cashGiven = GetDecimalNodeValue( pay, "cash-given" );
                // A positive cash-given replaces amount as the payment's effective value, both
                // here and in the removal loop, so the two loops agree. Example: payments of 0 and
                // 10 leave only the 10, while if all are 0 none is removed. Negative payments are
                // never removed and never count as positive.
                if( cashGiven > decimal.Zero )
                {
                    amount = cashGiven;
                }
                if( amount > decimal.Zero )
                {
                    anyPayment = true;
                    break;
                }
            }

            if( anyPayment )
            {
                foreach( XmlNode pay in node.SelectNodes( "*" ) )
                {
                    if( pay.Name.ToLower() != "payment" )
                    {
                        continue;
                    }

                    decimal amount = GetDecimalNodeValue( pay, "amount" );
                    decimal cashGiven = GetDecimalNodeValue( pay, "cash-given" );
                    if( cashGiven > decimal.Zero )
                    {
                        amount = cashGiven;
                    }
                    if( amount == decimal.Zero )
                    {
                        node.RemoveChild( pay );
                    }
                }
            }
        }

        protected override void PrintFiscalBarcode( NameValueCollection attributes, string barcode )
        {
            // Maps the type attribute to a printer code. One-character codes use the simple 107101
            // form, and two-character codes use the 107501 form with position, module width,
            // height, human-readable settings and, for Code 128, a charset prefix. The hri, pos,
            // height and hrifont attributes replace the defaults as text. alignment, dim and ecor
            // are parsed as integers for the QR layout, and int.Parse throws on non-numeric
            // values.
            string type = attributes[ "type" ];
            string alignment = "";
            string pos = "020";
            string height = "150";
            string hri = "2";
            string hriFont = "2";
            int width = 1;
            int dim = 4;
            int ecor = 2;
            int align = 1;

            if( !string.IsNullOrEmpty( attributes[ "hri" ] ) )
            {
                hri = attributes[ "hri" ];
            }
            if( !string.IsNullOrEmpty( attributes[ "pos" ] ) )
            {
                pos = attributes[ "pos" ];
            }
            if( !string.IsNullOrEmpty( attributes[ "height" ] ) )
            {
                height = attributes[ "height" ];
            }
            if( !string.IsNullOrEmpty( attributes[ "hrifont" ] ) )
            {
                hriFont = attributes[ "hrifont" ];
            }
            if( !string.IsNullOrEmpty( attributes[ "alignment" ] ) )
            {
                align = int.Parse( attributes[ "alignment" ] );
            }
            if( !string.IsNullOrEmpty( attributes[ "dim" ] ) )
            {
                dim = int.Parse( attributes[ "dim" ] );
            }
            if( !string.IsNullOrEmpty( attributes[ "ecor" ] ) )
            {
                ecor = int.Parse( attributes[ "ecor" ] );
            }

            // Unknown or absent types fall back to 4. The ean types choose by length, with more
            // than 8 characters taking the first code.
            string barType = "4"; // code26 default
            switch( type )
            {
                case "ean":
                {
                    if( barcode.Length > 8 )
                    {
                        barType = "2";
                    }
                    else
                    {
                        barType = "3";
                    }
                    break;
                }
                case "upc-a":
                case "upc":
                {
                    barType = "0";
                    break;
                }
                case "upc-e":
                {
                    barType = "1";
                    break;
                }
                case "itf":
                {
                    barType = "5";
                    break;
                }
                case "codabar":
                {
                    barType = "6";
                    break;
                }
                case "upc-aev":
                {
                    barType = "65";
                    width = 5;
                    break;
                }
                case "upc-eev":
                {
                    barType = "66";
                    width = 5;
                    break;
                }
                case "eanev":
                {
                    if( barcode.Length > 8 )
                    {
                        barType = "67";
                        width = 5;
                    }
                    else
                    {
                        barType = "68";
                        width = 8;
                    }
                    break;
                }
                // For the length-scaled types the module width shrinks as the data gets longer,
                // and data longer than the last threshold keeps the initial width of 1. Example:
                // code39ev data of 7 characters gets width 3.
                case "code39ev":
                {
                    barType = "69";
                    if( barcode.Length <= 4 )
                    {
                        width = 8;
                    }
                    else
                    {
                        if( barcode.Length <= 6 )
                        {
                            width = 5;
                        }
                        else
                        {
                            if( barcode.Length <= 9 )
                            {
                                width = 3;
                            }
                            else
                            {
                                if( barcode.Length <= 15 )
                                {
                                    width = 2;
                                }
                                else
                                {
                                    if( barcode.Length <= 30 )
                                    {
                                        width = 1;
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
                case "itfev":
                {
                    barType = "70";
                    if( barcode.Length <= 10 )
                    {
                        width = 8;
                    }
                    else
                    {
                        if( barcode.Length <= 14 )
                        {
                            width = 4;
                        }
                        else
                        {
                            if( barcode.Length <= 18 )
                            {
                                width = 3;
                            }
                            else
                            {
                                if( barcode.Length <= 30 )
                                {
                                    width = 2;
                                }
                                else
                                {
                                    if( barcode.Length <= 54 )
                                    {
                                        width = 1;
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
                case "codabarev":
                {
                    barType = "71";
                    if( barcode.Length <= 7 )
                    {
                        width = 8;
                    }
                    else
                    {
                        if( barcode.Length <= 9 )
                        {
                            width = 5;
                        }
                        else
                        {
                            if( barcode.Length <= 11 )
                            {
                                width = 4;
                            }
                            else
                            {
                                if( barcode.Length <= 15 )
                                {
                                    width = 3;
                                }
                                else
                                {
                                    if( barcode.Length <= 23 )
                                    {
                                        width = 2;
                                    }
                                    else
                                    {
                                        if( barcode.Length <= 43 )
                                        {
                                            width = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
                case "code93ev":
                case "code93":
                {
                    barType = "72";
                    if( barcode.Length <= 5 )
                    {
                        width = 8;
                    }
                    else
                    {
                        if( barcode.Length <= 7 )
                        {
                            width = 5;
                        }
                        else
                        {
                            if( barcode.Length <= 10 )
                            {
                                width = 4;
                            }
                            else
                            {
                                if( barcode.Length <= 14 )
                                {
                                    width = 3;
                                }
                                else
                                {
                                    if( barcode.Length <= 24 )
                                    {
                                        width = 2;
                                    }
                                    else
                                    {
                                        if( barcode.Length <= 52 )
                                        {
                                            width = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
                case "code128ev":
                case "code128":
                {
                    barType = "73";
                    if( !"0£1£2£3".Contains( alignment ) )
                    {
                        hri = "2";
                    }
                    // From here alignment holds the Code 128 charset prefix. A non-empty charsset
                    // found within "A£B£C", such as A, B or C, becomes "{" plus that value, and an
                    // absent one becomes {C.
                    alignment = attributes[ "charsset" ];
                    if( !string.IsNullOrEmpty( alignment ) && "A£B£C".Contains( alignment ) )
                    {
                        alignment = "{" + alignment;
                    }
                    else
                    {
                        alignment = "{C";
                    }
                    // Example: code128 data ABC123, 6 characters long, gets width 5.
                    if( barcode.Length <= 4 )
                    {
                        width = 8;
                    }
                    else
                    {
                        if( barcode.Length <= 6 )
                        {
                            width = 5;
                        }
                        else
                        {
                            if( barcode.Length <= 8 )
                            {
                                width = 4;
                            }
                            else
                            {
                                if( barcode.Length <= 12 )
                                {
                                    width = 3;
                                }
                                else
                                {
                                    if( barcode.Length <= 20 )
                                    {
                                        width = 2;
                                    }
                                    else
                                    {
                                        if( barcode.Length <= 43 )
                                        {
                                            width = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
                case "qr":
                case "qrcode1":
                {
                    barType = "91";
                    break;
                }
                case "qrcode2":
                {
                    barType = "92";
                    break;
                }
            }

            // Example: type ean with 13 digits sends 1071012 followed by the digits.
            if( barType.Length == 1 )
            {
                SendFrame( "107101" + barType + barcode );
            }
            else
            {
                // Complex barcode
                string complex;

                if( barType == "91" || barType == "92" )
                {
                    // QR codes use their own layout: 01, three-digit alignment, 0, three-digit
                    // dim, 0, ecor, 00, the type and the data. With the defaults the prefix before
                    // the data is 1075010010004020091.
                    complex = String.Format( "1075{0}{1:000}0{2:000}0{3}00{4}{5}",
                        "01", align, dim, ecor, barType, barcode );
                }
                else
                {
                    // Example: code128 ABC123 with defaults and no charsset gives 107501 020 5 150
                    // 2 2 00 73 {C ABC123, written without spaces.
                    complex = "107501" + pos +
                              width +
                              height +
                              hri +
                              hriFont +
                              "00" +
                              barType +
                              alignment +
                              barcode;
                }
                SendFrame( complex );
            }
        }

        protected override void PrintPayment( XmlNode node, string type, string description, decimal amount )
        {
            Trace.Trc( "{0}: PrintPayment", Name );

            // Negative amounts are dropped. The rest are only stored here, and CloseFiscalBill
            // sends them to the printer.
            if( amount < 0.0M )
            {
                return;
            }

            payments.Add( new TmpPayment( type, description, amount ) );
        }

        /// <summary>
        /// Ask the printer for the last system transaction number.
        /// </summary>
        /// <param name="allFiscalBills"></param>
        /// <returns>Last transaction number</returns>
        protected int GetLastBillNumber( bool allFiscalBills )
        {
            // Tries up to ten times with SendFrameNoCheck, so an ERR reply just counts as a failed
            // attempt. With allFiscalBills it returns the four digits at position 6 of the 107001
            // reply; otherwise it returns the nine digits at 19 of the 20502400 reply. After ten
            // failed attempts it logs and returns 0, which CloseFiscalBill treats as a failed
            // read.
            Trace.Trc( "{0}: GetLastBillNumber", Name );

            for( int i = 0; i < 10; i++ )
            {
                if( allFiscalBills )
                {
                    string answ;
                    SendFrameNoCheck( "107001", out answ , 5000);
                    if( answ.Substring( 0, 4 ) == "1070" )
                    {
                        return int.Parse( answ.Substring( 6, 4 ) );
                    }
                }
                else
                {
                    string answ;
                    SendFrameNoCheck( "20502400", out answ , 5000);
                    if( answ.Substring( 0, 6 ) == "205024" )
                    {
                        return int.Parse( answ.Substring( 19, 9 ) );
                    }
                }
            }

            Trace.Trc( "***** {0}: cannot get fiscal bill number. Returning 0", Name );
            return 0;
        }

        protected override int CloseFiscalBill()
        {
            Trace.Trc( "{0}: CloseFiscalBill", Name );

            // With no recorded payment, a zero cash payment labelled Contanti is added, so at
            // least one 108401 is sent. Payments are then sorted by ascending amount.
            if( payments.Count == 0 )
            {
                payments.Add( new TmpPayment( "cash", "Contanti", 0.0M ) );
            }

            payments.Sort();

            foreach( var payment in payments )
            {
                // Zero amounts and unrecognised types keep code 0. For positive amounts, cash and
                // currency map to 0, cheque to 1, creditcard to 2, and customercard, debitor,
                // subsidy and voucher to 3.
                var paymenttype = "0";
                if( payment.Amount > 0.0M )
                {
                    switch (payment.Type)
                    {
                        case "cash":
                        case "currency":
                            paymenttype = "0"; // cash
                            break;

                        case "cheque":
                            paymenttype = "1"; // cheque
                            break;

                        case "creditcard":
                            paymenttype = "2"; // creditcard
                            break;

                        case "customercard":
                        case "debitor":
                        case "subsidy":
                        case "voucher":
                            paymenttype = "3"; // otheretc
                            break;
                    }
                }

                var cmd = "108401" +
                          FormatString(ConvertString(payment.Description, true), 32) +
                          String.Format("{0:000000000}", payment.Amount * 100) +
                          paymenttype + "011"; //pay type in 6th position: 0 cash, 1 cheque, 2 cc, 3 other

                SendFrame(cmd, 5000);
            }

            // 108701 follows the payments with a longer 15000 timeout.
            SendFrame( "108701", 15000 );

            // The counter is read after closing and reduced by one to give this bill's number, so
            // a reply of 124 returns 123. When the read fails, 0 becomes -1, and the number read
            // in OpenFiscalBill is used instead.
            int lastTransNum = this.GetLastBillNumber( true ) - 1;
            if( lastTransNum == -1 )
            {
                lastTransNum = calculateTransNum;
            }

            if( lastTransNum == -1 )
            {
                lastTransNum = 0;
            }

            Trace.Trc( $"{Name}: LastBillNum={lastTransNum}" );
            return lastTransNum;
        }

        protected override void SetDateTime()
        {
            // Sends 4001 followed by the local time as ddMMyyHHmm. SendFrame has already shown its
            // own message for an ERR reply, so this warning appears in addition to it.
            Trace.Trc( "{0}: SetDateTime", Name );

            string commandBufferStr = "4001";

            commandBufferStr += DateTime.Now.ToString( "ddMMyyHHmm" );

            SendFrame( commandBufferStr, out var answ );

            if( answ.Substring( 0, 3 ) == "ERR" )
            {
                Owner.MsgWarning( "Impossibile impostare l'ora sul registratore fiscale", 20 );
            }
        }

        #endregion

        #region Interface FiscalImplement

        public override FiscalPrinterClosingData EndOfDayClosing()
        {
            // Reads the day's counters and totals, runs the closing with 300101, then reads back
            // the closing number and the journal status and sends time and header again. A reply
            // is used only when it echoes the six-character query prefix. Amounts are the ten
            // digits at position 18 divided by 100, so 0000123456 becomes 1234.56.
            Trace.Trc( $"{Name}: EndOfDayClosig" );
            string answ;
            int futureClosingNum = 0;
            FiscalPrinterClosingData closingData = new();

            closingData.SerialNumber = SerialNumber;

            SendFrame("20502700", out answ);
            // Example: a counter of 41 stored before the closing makes futureClosingNum 42.
            if (answ.Substring(0, 6) == "205027")
            {
                //Is easier to save this value from the F0 here,
                //if other frames will fail, it will be used a different number
                futureClosingNum = int.Parse(answ.Substring(19, 9)) + 1;
            }

            //Fiscal Printes Bills Number
            closingData.FiscalBillsPrinted = this.GetLastBillNumber(false);

            //Turnover Amount
            SendFrame("20502800", out answ);
            if (answ.Substring(0, 6) == "205028")
            {
                closingData.TurnoverAmount = decimal.Parse(answ.Substring(18, 10)) / 100M;
            }


            //Refunds Amount
            SendFrame("20500200", out answ);
            if (answ.Substring(0, 6) == "205002")
            {
                closingData.RefundsAmount = decimal.Parse(answ.Substring(18, 10)) / 100M;
            }

            //Discounts Amount
            SendFrame("20500600", out answ);
            if (answ.Substring(0, 6) == "205006")
            {
                closingData.DiscountsAmount = decimal.Parse(answ.Substring(18, 10)) / 100M;
            }

            //Return Transactions and  Amount
            SendFrame("20503100", out answ);
            if (answ.Substring(0, 6) == "205031")
            {
                // The count is the ten characters at position 8 and the amount the ten at position
                // 18.
                closingData.ReturnTransactions = int.Parse(answ.Substring(8, 10));
                closingData.ReturnTransactionsAmount = decimal.Parse(answ.Substring(18, 10)) / 100M;
            }

            //Collected Amount
            ////Total Payments
            closingData.CollectedAmount = 0.0M;
            // CollectedAmount is the sum of payment totals 01-05, 205017 totals 00-06, 205018
            // totals 00-10 and tax totals 00-06. This loop and the non-fiscal loop use
            // SendFrameNoCheck, so an index the printer rejects just fails the prefix check and is
            // skipped without a message.
            for( int i = 1; i <= 5; i++ )
            {
                SendFrameNoCheck("205029" + String.Format("{0:00}", i), out answ, 5000);
                if (answ.Substring(0, 6) == "205029")
                {
                    closingData.CollectedAmount += decimal.Parse(answ.Substring(18, 10)) / 100M;
                    //Payments types: 0-Cassa,1-Assegni, 2-Carta Credito, 3-Altro, 4-Ticket
                }
            }

            // This loop and the two after it use SendFrame, so an ERR reply goes through
            // SendFrame's error handling before the prefix check skips it.
            for( int i = 0; i <= 6; i++ )
            {
                SendFrame("205017" + String.Format("{0:00}", i), out answ);
                if (answ.Substring(0, 6) == "205017")
                {
                    closingData.CollectedAmount += decimal.Parse(answ.Substring(18, 10)) / 100M;
                    //rebates type: 0-Sconti, 1-re.1,2-re.2,3-re.3,4-re.4,5-re.5,6-re.6,7-re.7,
                    //8-re.8,9-re.9,10-re.10
                }
            }

            for( int i = 0; i <= 10; i++ )
            {
                SendFrame("205018" + String.Format("{0:00}", i), out answ);
                if (answ.Substring(0, 6) == "205018")
                {
                    closingData.CollectedAmount += decimal.Parse(answ.Substring(18, 10)) / 100M;
                    //Supplements type: 0-Sovrapprezzi,1-So.1,2-So.2,3-So.3,4-So.4,
                    //5-So.5,6-So.6,7-So.7,8-So.8,9-So.9,10-So.10
                }
            }

            //Taxes
            for( int i = 0; i <= 6; i++ )
            {
                SendFrame("205012" + String.Format("{0:00}", i), out answ);
                if (answ.Substring(0, 6) == "205012")
                {
                    closingData.CollectedAmount += decimal.Parse(answ.Substring(18, 10)) / 100M;
                    //taxes type: 0-No tax, 1-Iva1 - 7-Iva7
                }
            }
            //Non Fiscal Totals
            //This payments are Stored but don't belong to nothing
            closingData.NonCollectedAmount = 0.0M;
            for( int i = 1; i <= 10; i++ )
            {
                SendFrameNoCheck("205019" + String.Format("{0:00}", i), out answ, 5000);
                if (answ.Substring(0, 6) == "205019")
                {
                    closingData.NonCollectedAmount += decimal.Parse(answ.Substring(18, 10)) / 100M;
                }
            }


            // Closing Execution
            // Perform EOD closing and get returned closing data in answ
            SendFrame("300101", out answ, 15000);

            // get closing num from spParams
            for( int i = 0; i <= 5; i++ )
            {
                // Makes up to six reads of the closing counter and stops at the first positive
                // value; if none arrives, futureClosingNum is used.
                SendFrame("20502700", out answ);
                if (answ.Substring(0, 6) == "205027")
                {
                    closingData.ClosingNum = int.Parse(answ.Substring(19, 9));
                }
                //Ok, i Break here
                if (closingData.ClosingNum > 0)
                {
                    break;
                }
            }

            if( closingData.ClosingNum == 0 )
            {
                closingData.ClosingNum =
                    futureClosingNum;
            }

            // After the pause the journal check fills JournalClosingsAvailable with the remaining
            // percentage and JournalLinesAvaliable with 0. Both are passed as out arguments, which
            // C# allows only for fields.
            Thread.Sleep( TimeSpan.FromSeconds( 2 ) );
            CheckElectronicJournal( out closingData.JournalClosingsAvailable, out closingData.JournalLinesAvaliable );

            // Time and bill header are sent again after every closing.
            SetDateTime();
            SetBillHeader();

            return closingData;
        }

        public override void PrintEJByDate( DateTime dateFrom, DateTime dateTo )
        {
            Trace.Trc( "{0}: Print EJ by date", Name );

            string answ;
            // Both dates go as ddMMyy after 309901 and use the long 300000 timeout, as the fiscal
            // report commands do.
            string command = "309901" +
                             dateFrom.ToString( "ddMMyy" ) +
                             dateTo.ToString( "ddMMyy" );

            SendFrame( command, out answ, 300000 );
        }

        public override void PrintEJByClosureNumber( int numFrom, int numTo )
        {
            // Only shows an unsupported-function error; nothing is sent to the printer.
            Owner.MsgError( "Funzione non supportata dalla stampante" );
        }

        public override void PrintFiscalReportByDate( DateTime dateFrom, DateTime dateTo )
        {
            Trace.Trc( "{0}: Print fiscal report by date", Name );

            string answ;
            string command = "301301" +
                             dateFrom.ToString( "ddMMyy" ) +
                             dateTo.ToString( "ddMMyy" );

            SendFrame( command, out answ, 300000 );
        }

        /// <summary>
        /// Print the fiscal report between two closure numbers.
        /// </summary>
        /// <param name="numFrom"></param>
        /// <param name="numTo"></param>
        public override void PrintFiscalReportByClosureNum( int numFrom, int numTo )
        {
            Trace.Trc( "{0}: Print fiscal report by closure number", Name );

            string answ;
            // Closure numbers are sent as four digits each, so 5 to 12 gives 30120100050012.
            string command = "301201" +
                             numFrom.ToString( "0000" ) +
                             numTo.ToString( "0000" );

            SendFrame( command, out answ, 300000 );
        }

        protected override void InitFiscalMemory()
        {
            // The waiting notice is closed in finally, so it disappears even when SendFrame
            // throws. The format command uses a 480000 timeout.
            try
            {
                Owner.WarningInformation("Formattazione DGFE in corso.\nL'operazione puo durare da 1 a 5 minuti.\nAttendere...");
                string answ;
                SendFrame( "109701", out answ, 480000 );
            }
            finally
            {
                Owner.WarningClose();
            }
        }

        protected override void SetBillHeader()
        {
            // Splits BillHeader on newline and sends up to six lines, each as a 3016 text command
            // with its two-digit line number, followed by a 4016 font command. A line starting
            // with & takes the next digit as its font, and both characters are dropped. 301699
            // with 40 spaces and 01 ends the header.
            if( string.IsNullOrEmpty( Owner.TillData.BillHeader ) )
            {
                return;
            }

            Trace.Trc( "{0}: Set new bill header", Name );

            string command;
            var exp = Owner.TillData.BillHeader.Split( new[] { '\n' } );
            for( int i = 0; i < 6; i++ )
            {
                var m_stringExp = 0;
                string formattedToken;
                if( i < exp.Length )
                {
                    var token = exp[ i ];
                    if( token.Length > 0 && token[ 0 ] == '&' )
                    {
                        try
                        {
                            // A non-digit after & leaves the font at 0, which the check below
                            // turns into 1.
                            m_stringExp = int.Parse( token.Substring( 1, 1 ) );
                        }
                        catch( Exception )
                        {
                        }
                        token = token.Substring( 2, token.Length - 2 );
                    }

                    token = token.Replace( "\r", "" );
                    token = token.Replace( "\n", "" );

                    // Existing lines are always padded to 40 characters, so even an empty header
                    // line is sent as 40 spaces. Only indexes past the end of the split result
                    // give an empty token and are skipped.
                    formattedToken = FormatString( ConvertString( token, true ), 40 );
                }
                else
                {
                    formattedToken = "";
                }

                // Example: &2NEGOZIO on the first line sends 301601 with NEGOZIO padded to 40,
                // then 401612, while &7TEXT falls back to font 1.
                if( m_stringExp == 0 ||
                    m_stringExp > 4 ) // Font size 1-4, if 5 is printed out as default (bug in printer firmware)
                {
                    Trace.Trc( $"{Name}: Font num changed to default num: {m_stringExp}" );
                    m_stringExp = 1;
                }

                if( formattedToken != "" )
                {
                    command = "3016" +
                              String.Format( "{0:00}{1}", i + 1, formattedToken );
                    SendFrame( command );

                    command = "4016" +
                              String.Format( "{0}{1}", i + 1, m_stringExp );
                    SendFrame( command );
                }
            }

            command = "301699" + //Set header lenght
                      FormatString( "", 40 ) + // no printout
                      "01"; //Confirm header

            SendFrame( command );
        }

        #endregion

        #region Interface Drawer Implementation

        /// <summary>
        /// Number of cash drawers connected to the device.
        /// </summary>
        public int NumDrawers
        {
            get { return numDrawers; }
        }

        /// <summary>
        /// Check if drawer is open.
        /// </summary>
        /// <returns></returns>
        public bool IsOpen()
        {
            // Reuses the 107401 status reply and reports open when character 18 is 0; a reply
            // shorter than 18 characters counts as closed.
            Trace.Trc( "{0}: IsOpen (drawer)", Name );

            string answ;
            SendFrame( "107401", out answ, 5000 );
            if( answ.Length < 18 )
            {
                return false;
            }
            return answ[ 18 ] == '0';
        }

        /// <summary>
        /// Open the cash drawer, the drawerNum parameter can be ignored.
        /// </summary>
        /// <param name="drawerNum">Number of drawer to be actuated.</param>
        public void Open( int drawerNum )
        {
            // drawerNum is ignored: the same 105001 command is sent for any value.
            Trace.Trc( "{0}: Open (Drawer)", Name );

            SendFrame( "105001" );
        }

        /// <summary>
        /// Close function , unused.
        /// </summary>
        void IDrawer.Close()
        {
        }

        #endregion
        #region Interface Display - Implementation

        /// <summary>
        /// Main Display function.
        /// </summary>
        /// <param name="line1">First line to display.</param>
        /// <param name="line2">Second line to display.</param>
        public void Display( string line1, string line2 )
        {
            // The two lines are concatenated as converted, with no padding or cutting here,
            // between the 1062011 prefix and the 00 suffix.
            if( displayEnabled )
            {
                Trace.Trc( "{0}: Display", Name );

                // Convert and build the big string.
                var cmd = ConvertString( line1, false ) +
                          ConvertString( line2, false );

                // Send the command on the correct line and blink parameter.
                SendFrame( "1062011" + cmd + "00" );
            }
        }
        #endregion Interface Display - Implementation

        #region Interface SlipPrinter Implementation

        /// <summary>
        /// Interface SlipPrinter for invoice emission printout.
        /// </summary>
        /// <param name="docData">Printout content.Content.</param>
        /// <returns></returns>
        bool ISlipPrinter.Print( SlipPrinterPrinterData docData )
        {
            // Voids any open document, rejects receipt-type documents, decodes the data into
            // pagesBuffer and counts rows across all fragments. Only a positive total prints; a
            // zero or negative total returns true with nothing sent after the void.
            VoidOpenBills();
            if( docData.Type == SlipPrinterPrinterData.PrintType.Receipt )
            {
                Owner.MsgError( "La stampante non gestisce le ricevute fiscali, modificare la tipologia del documento." );
                return false;
            }

            Decode( docData.Data );

            // Every piece from Split counts, so a trailing newline adds an empty row; the same
            // pieces are printed one by one below.
            int totalRows = 0;
            foreach( var fragment in pagesBuffer )
            {
                foreach( var row in fragment.ToString().Split( '\n' ) )
                {
                    totalRows++;
                }
            }

            var printerVersion = 3.0M;
            try
            {
                printerVersion = Convert.ToDecimal( CpuSwRelease, CultureInfo.InvariantCulture );
            }
            catch
            {
            }

            // The 99-row limit applies to models other than FP81II and FP90III when the firmware
            // is below 4.005 or unparsable, in which case it is read as 3.0.
            if( this.type != PrinterType.FP81II && this.type != PrinterType.FP90III && totalRows > 99 && printerVersion < 4.005M )
            {
                Trace.Trc( "{0}: Numero massimo di righe consentite per la fattura superato (Massimo 99 Righe),\nla fattura non può essere stampata.", Name );
                Owner.MsgError("La transazione contiene troppi articoli.\nLa stampa della fattura non è possibile.");
                return false;
            }

            // A non-zero TotalTaxableAmount replaces Total as the document amount sent below.
            if( docData.TotalTaxableAmount != 0M )
            {
                docData.Total = docData.TotalTaxableAmount;
            }

            if( docData.Total > 0.0M )
            {
                // Select receipt details font
                var command = "4225"; // Font design 4032
                // The 4225 reply is compared from position 8 with 99010 plus 14 spaces, and the
                // setting is rewritten with 40250001 only when they differ. ERR 16 or 34 aborts
                // with false, and any other ERR reply differs from the expected text and so
                // triggers the rewrite.
                SendFrame( command, out string answ );
                if( answ.StartsWith( "ERR" ) )
                {
                    var errNum = int.Parse( answ.Substring( 5, 2 ) );

                    if( errNum == 16 || errNum == 34 )
                    {
                        return false;
                    }

                }

                // Select the correct receipt details font only if needed.
                var conditionalStringValue = "99010" + new string( ' ', 14 );

                if( answ.Substring( 8 ) != conditionalStringValue )
                {
                    command = "40250001" + conditionalStringValue;
                    SendFrame( command, out answ );
                }

                // Open receipt (FiscalBill=4001, Receipt.)
                // For compatibility Direct invoices must be considered as Fiscal Bills (Closings and X Report)
                if( ManagesDirectInvoices || invoicesForcedCompatibility )
                {
                    // Direct invoices, or forced compatibility, use the 0000 suffix, and other
                    // invoices use 4000. Example: a Total of 122.00 with direct invoices gives
                    // 1095010000122000000.
                    command = $"109501{String.Format( "{0:000000000}", docData.Total * 100 )}0000";
                }
                else
                {
                    command = $"109501{String.Format( "{0:000000000}", docData.Total * 100 )}4000";
                }

                SendFrame( command );

                foreach( var fragment in pagesBuffer )
                {
                    foreach( var row in fragment.ToString().Split( '\n' ) )
                    {
                        // Each row goes through PrintNonFiscalText, so it is converted and cut or
                        // padded to 40 characters.
                        this.PrintNonFiscalText( row );
                    }
                }

                // Close receipt
                command = "1096010000";
                // 1096010000 closes the document, then 1097010000 commits it with a 10000 timeout.
                SendFrame( command );

                // Commit opened document
                command = "1097010000";
                SendFrame( command, 10000 );
            }

            return true;
        }
        #endregion

        protected override void SetPosition( float pixel )
        {
            // Appends spaces, each advancing FontWidth * WidthFactor from CursorPosition, until
            // the target pixel is reached, then passes them to AddString. The 0.001 subtraction
            // stops float error from adding an extra space when the target is an exact multiple of
            // the step. Example: with step 10 and target 30, positions 0, 10 and 20 give three
            // spaces even if the running sum lands just under 30.
            var x = "";

            // Avoid round problems
            pixel -= 0.001F;

            for( var py = CursorPosition; py < pixel; py += FontWidth * WidthFactor )
            {
                x += " ";
            }

            AddString( ref x );
        }
    }
}
