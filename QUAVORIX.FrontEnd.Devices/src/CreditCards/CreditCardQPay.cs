/*
 * Drives card payments, voids, signature confirmations and end-of-day totals against a payment
 * service reached over TCP. Each operation builds an XML request from a shared header that carries
 * the configured terminal ID. SendRequest opens a new connection, sends the request with a
 * four-digit length prefix, reads a reply prefixed the same way and parses it into an Answer,
 * whose properties read single fields from the reply XML. A Counters object keeps the current
 * operation number and the last authorized amount in an XML file, so both survive restarts:
 * Authorization and CommitAuthorization advance the number, a void is accepted only for the last
 * amount, and EndOfDay resets both. Failures in these operations reach the user as messages
 * through the owning DevManager and a result value, not as exceptions.
 */
using System;
using System.Collections.Specialized;
using System.Net.Sockets;
using System.Xml;
using System.IO;
using System.Text;
using System.Threading;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using static QUAVORIX.FrontEnd.Devices.SharedInterfaces.CreditCardAuthorization;

namespace QUAVORIX.FrontEnd.Devices.CreditCards
{
    ///
    /// Classe per effettuare le transazioni con carta di credito tramite pinpad configurato col programma QPY
    ///
	public class CreditCardQPay : ICreditCard
	{
        private int index;
        private string terminalName;
        /// <summary>
        /// Device manager that receives every user message, warning, card eject request and receipt
        /// print from this class.
        /// </summary>
        private readonly DevManager owner;
        private readonly string serverAddress;
        private readonly int port;
        private readonly string terminalID;
        /// <summary>
        /// Reply wait in seconds (default 120), applied as the socket receive timeout; EndOfDay
        /// waits five times as long.
        /// </summary>
        private readonly int timeout;
        /// <summary>
        /// When true, Authorization waits until the owner reports the chip card ejected before it
        /// sends anything.
        /// </summary>
        private readonly bool removeChipcard;
        /// <summary>
        /// Result returned when Authorization rejects the request locally, before anything is sent.
        /// </summary>
        private const AuthorizationResult terminalNotActiveResult = AuthorizationResult.NotOk;
        /// <summary>
        /// Persistent operation number and last amount, shared by Authorization,
        /// CommitAuthorization and EndOfDay.
        /// </summary>
        private readonly Counters counters;

        public event BackgroundCreditCardAuthorizationTerminatedEvent BackgroundAuthorizationTerminatedEvent;

        public CreditCardQPay(DevManager owner, IniValue param)
		{
			this.owner = owner;

            // Server, Port and TerminalID have no usable defaults: the empty string and 0 are
            // rejected by the checks below, so construction fails if any of them is missing.
            this.serverAddress = param.ValueOf("Server", "");
            // Convert.ToInt32 throws FormatException for a non-numeric Port before the range check
            // is reached.
            this.port = Convert.ToInt32(param.ValueOf("Port", "0"));
            this.terminalID = param.ValueOf("TerminalID", "");
            this.timeout = Convert.ToInt32(param.ValueOf("Timeout", "120"));
            this.removeChipcard = param.ValueOf("RemoveChipcard", "YES").Equals("YES", StringComparison.OrdinalIgnoreCase);
            this.terminalName = param.ValueOf("TerminalName", "QPay");
            if (this.serverAddress == "")
            {
                throw new ArgumentException("The IP address must be specified");
            }

            if (this.port == 0)
            {
                throw new ArgumentException("The port must be specified");
            }
            if (this.terminalID == "")
            {
                throw new ArgumentException("The terminal ID must be specified");
            }

            // Loads the counter file or falls back to an empty document; see Counters.
            this.counters = new Counters();

            // to force the backgroundAuthorizationTerminatedEvents binding
            if (this.BackgroundAuthorizationTerminatedEvent != null)
            {
                this.BackgroundAuthorizationTerminatedEvent.ToString();
            }

            Trace.Log("QPay connects at IP address {0}, port {1}, terminalID {2}", this.serverAddress, this.port, this.terminalID);
        }

        public int Index
        {
            get => this.index;
            set => this.index = value;
        }

        public string TerminalName => this.terminalName;

        public void Close()
        {
        }

        public void Login(string operatorCode)
        {
        }

        public void Logout(bool force)
        {
        }

        // Definizione della risposta del servizio QPAY
        // I valori possibili di ogni campo sono quelli descritti nel manuale QPAY Esercente, cap. 7
        private class Answer
        {
            public string ErrorMsg;
            /// <summary>
            /// Null when the parameterless constructor is used; every property below dereferences
            /// it.
            /// </summary>
            public readonly XmlDocument Data;

            public Answer()
            {
            }

            public Answer(byte[] xmlBytes)
            {
                // Decodes with the same code page 1252 encoder that SendRequest uses to encode
                // requests.
                string data = encoder.GetString(xmlBytes);
                try
                {
                    this.Data = new XmlDocument();
                    this.Data.LoadXml(data);

                    // Saves the parsed document back to a string only to write a formatted copy to
                    // the trace.
                    StringWriter sw = new StringWriter();
                    this.Data.Save(sw);
                    Trace.Trc("QPay->{0}", sw);
                }
                catch
                {
                    // On invalid XML the raw text is traced and the exception rethrown, so
                    // SendRequest can report it as a syntax error.
                    Trace.Trc("Qpay->{0}", data);
                    throw;
                }
            }

            private string GetNodeText(string nodePath)
            {
                string result = "";
                // Paths are relative to the root element; a missing node gives an empty string
                // instead of null, so callers can Trim and compare without null checks.
                XmlNode node = this.Data.DocumentElement.SelectSingleNode(nodePath);

                if (node != null)
                    result = node.InnerText;
                return result;
            }

            // Indica se la transazione è andata a buon fine
            public bool OK => this.GetNodeText("ESITO").Trim().ToUpper() == "TRUE";

            // Descrizione in italiano dell'esito della transazione
            public string ResultDescription
            {
                get
                {
                    // Collapses runs of spaces by repeating the replace until the length stops
                    // shrinking. Example: "A    B" (four spaces) becomes "A  B", then "A B", and
                    // the third pass changes nothing, so the loop ends.
                    string descr = this.GetNodeText("DESCRIZIONE_ESITO").Trim();
                    int i;
                    do
                    {
                        i = descr.Length;
                        descr = descr.Replace("  ", " ");
                    }
                    while (i > descr.Length);
                    return descr;
                }
            }

            // Nome della carta di credito, non presente nelle transazioni di storno
            public string CardName
            {
                get
                {
                    // A missing DATI/BANCA_ACQ node, as in void replies, becomes "UNKNOWN".
                    string name = this.GetNodeText("DATI/BANCA_ACQ");
                    if (name == "")
                    {
                        name = "UNKNOWN";
                    }
                    return name;
                }
            }

            // Indica se bisogna stampare e far firmare la conferma
            public bool PrintConfirmation
            {
                get
                {
                    // Upper-cased but not trimmed; only TRUE or SI count as a request to sign.
                    string confirmation = this.GetNodeText("CONFERMA_STAMPA").ToUpper();
                    return confirmation == "TRUE" || confirmation == "SI";
                }
            }

            // Restituisce le righe della ricevuta di transazione
            public StringCollection ReceiptLines
            {
                get
                {
                    StringCollection col = new StringCollection();
                    // Takes every child element of SCONTRINO in document order, one receipt line
                    // each; no SCONTRINO gives an empty collection. Each read builds a new
                    // collection.
                    foreach (XmlNode line in this.Data.DocumentElement.SelectNodes("SCONTRINO/*"))
                    {
                        col.Add(line.InnerText);
                    }

                    return col;
                }
            }
        }

        /// <summary>
        /// Code page 1252 is single-byte, so one character maps to exactly one byte, which keeps
        /// the character-count length prefix equal to the byte count.
        /// </summary>
        private static readonly Encoding encoder = Encoding.GetEncoding(1252);

        // Invia il comando e riceve la risposta
        private bool SendRequest(string command, out Answer answer, int receiveTimeout)
        {
            // Created up front so every early return already has an object to put ErrorMsg into.
            answer = new Answer();

            Trace.Trc("QPay<-{0}", command);

            byte[] raw;

            // Each request uses its own connection, closed by the using block before the reply is
            // parsed.
            using (TcpClient tcp = new TcpClient())
            {
                tcp.NoDelay = true;
                // Seconds converted to milliseconds; a read that exceeds it raises IOException,
                // handled below as a receive timeout.
                tcp.ReceiveTimeout = receiveTimeout * 1000;

                NetworkStream ns;

                try
                {
                    tcp.Connect(this.serverAddress, this.port);
                    ns = tcp.GetStream();
                }
                catch (SocketException e)
                {
                    Trace.LogException(e, string.Format("Error {0}-{1} during connection with QPay server", e.ErrorCode, e.SocketErrorCode), false);
                    // Maps the common connection failures to specific user messages; any other
                    // socket error shows the framework message.
                    switch (e.SocketErrorCode)
                    {
                        case SocketError.ConnectionRefused:
                            answer.ErrorMsg = string.Format("Il servizio QPAY non é attivo sul server {0}", this.serverAddress);
                            break;
                        case SocketError.TimedOut:
                            answer.ErrorMsg = string.Format("Il server QPAY {0} non risponde", this.serverAddress);
                            break;
                        case SocketError.HostNotFound:
                            answer.ErrorMsg = string.Format("Il nome del server QPAY {0} non é valido", this.serverAddress);
                            break;
                        default:
                            answer.ErrorMsg = e.Message;
                            break;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Error during connection with QPay server", false);
                    answer.ErrorMsg = ex.Message;
                    return false;
                }

                // Pulisce le stringa da eventuali CRLF
                command = command.Replace("\n", "");

                // Il comando inizia con la lunghezza (4 byte)
                string s = string.Format("{0:0000}", command.Length + 4);

                // Aggiunge il comando vero e proprio
                raw = encoder.GetBytes(s + command);

                // Invio richiesta
                try
                {
                    ns.Write(raw, 0, raw.Length);
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Error while sending message to QPay server", false);
                    answer.ErrorMsg = ex.Message;
                    return false;
                }

                // Riceve la risposta
                try
                {
                    // La lunghezza del pacchetto è fornita nei primi 4 caratteri della stessa
                    byte[] commandLength = new byte[4];
                    // Reads the reply's four-digit length prefix, which, as in the request,
                    // includes those four digits.
                    ns.Read(commandLength, 0, commandLength.Length);
                    s = encoder.GetString(commandLength);

                    if (!int.TryParse(s, out int remainingData))
                    {
                        // Non dovrebbe mai accadere...
                        return false;
                    }

                    // Sottrae i 4 caratteri appena letti dalla lunghezza totale
                    remainingData -= 4;

                    // Riceve il resto della risposta
                    raw = new byte[remainingData];
                    int loadedData = 0;
                    // Loops because a single Read can return fewer bytes than asked.
                    while (loadedData < remainingData)
                    {
                        int read = ns.Read(raw, loadedData, remainingData - loadedData);
                        // Read returning 0 means the server closed the stream; raising IOException
                        // routes it to the same message as a timeout.
                        if (read == 0)
                        {
                            throw new IOException("Connection closed by the QPay server");
                        }
                        loadedData += read;
                    }
                }
                catch (IOException e)
                {
                    Trace.LogException(e, "Error while receiving message from QPay server", false);
                    answer.ErrorMsg = "Timeout durante la ricezione dal server QPay";
                    return false;
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Error while receiving message from QPay server", false);
                    answer.ErrorMsg = ex.Message;
                    return false;
                }
            }

            // Decodifica la risposta
            try
            {
                // Parsed outside the using block, after the connection has been closed.
                answer = new Answer(raw);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Error while parsing QPay answer", false);
                answer.ErrorMsg = "Sintassi messaggio ricevuto non corretta";
                return false;
            }

            return true;
        }

        ///
        /// Parte comune al messaggio di richiesta
        ///
        private string commandHeader => string.Format(
                "<XML_01>\n  <ID_VERSIONE>01.00.00</ID_VERSIONE>\n  <CASHID>{0}</CASHID>\n", this.terminalID);

        ///
        /// Transazione di acquisto o storno
        ///
        public AuthorizationResult Authorization(CreditCardAuthorization authData, bool voidTransaction)
        {
            // Negative amounts are rejected before any device interaction.
            if (authData.Amount < 0)
            {
                this.owner.MsgError("Non é possibile autorizzare importi negativi");
                return terminalNotActiveResult;
            }

            // A void is only accepted for the amount of the last approved payment. After a void or
            // end of day the stored amount is -1, which no amount that passed the check above can
            // equal, so a second void in a row is refused.
            if (voidTransaction && this.counters.LastTransactionAmount != authData.Amount)
            {
                this.owner.MsgError("E' possibile annullare soltanto l'ultima transazione.");
                return terminalNotActiveResult;
            }

            // Se configurato, attende che la chipcard venga rimossa dal pinpad prima di procedere
            if (this.removeChipcard)
            {
                // Polls EjectCards every 300 ms, keeping the warning on screen, until it returns
                // true; the warning is closed only if it was shown.
                if (!this.owner.EjectCards())
                {
                    do
                    {
                        this.owner.WarningError("Rimuovere la chipcard dal pinpad!");
                        Thread.Sleep(300);
                    }
                    while (!this.owner.EjectCards());

                    this.owner.WarningClose();
                }
            }

            // The progress warning stays up for the whole blocking request and is closed right
            // after it, before any result is shown.
            this.owner.WarningInformation(Trl.T("Authorization in progress"));
            string command;
            if (voidTransaction)
            {
                command = string.Format(
                    "{0}  <ID_OPERAZIONE>STORNO</ID_OPERAZIONE>\n  <DATI>\n" +
                    "    <NUMERO_OPERAZIONE>{1}</NUMERO_OPERAZIONE>\n  </DATI>\n</XML_01>",
                    this.commandHeader, this.counters.CurrentMessageNumber);
            }
            else
            {
                // The amount is sent in cents: 12.34 becomes 1234. Convert.ToInt32 rounds a
                // decimal half to even, so 12.345 becomes 1234.
                command = string.Format(
                    "{0}  <ID_OPERAZIONE>PAGAMENTO</ID_OPERAZIONE>\n  <DATI>\n" +
                    "    <NUMERO_OPERAZIONE>{1}</NUMERO_OPERAZIONE>\n    <IMPORTO>{2}</IMPORTO>\n  </DATI>\n</XML_01>",
                    this.commandHeader, this.counters.CurrentMessageNumber, Convert.ToInt32(authData.Amount * 100));
            }
            bool sendResult = this.SendRequest(command, out Answer answer, this.timeout);
            this.owner.WarningClose();

            if (!sendResult)
            {
                // Errore di comunicazione
                this.owner.MsgError("Errore di comunicazione col server QPay:\n" + answer.ErrorMsg);
                return AuthorizationResult.NotOk;
            }

            if (!answer.OK)
            {
                // Autorizzazione negata
                this.owner.PrintTextFile(answer.ReceiptLines, true);
                this.owner.MsgError(answer.ResultDescription);
                return AuthorizationResult.NotOk;
            }

            authData.CardType = "CC";
            authData.CardIdentifier = answer.CardName.Trim();
            authData.AskSignature = answer.PrintConfirmation;
            // ReceiptLines builds a new collection on each read, so the merchant and customer
            // copies are separate collections with the same lines.
            authData.MerchantCopy = answer.ReceiptLines;
            authData.ReceiptCopy = answer.ReceiptLines;

            // Se non devo richiedere una conferma, incremento il numero di messaggio ora
            if (!authData.AskSignature)
            {
                // If a signature is required, the number is left unchanged so CommitAuthorization
                // can confirm this same operation, and it is incremented there.
                this.counters.CurrentMessageNumber++;
            }

            // Remembers the amount for a later void check; after a void, -1 blocks another void.
            this.counters.LastTransactionAmount = voidTransaction ? -1 : authData.Amount;

            return AuthorizationResult.Ok;
        }

        public bool AbortAuthorization()
        {
            // QPay non gestisce l'hold
            return false;
        }

        ///
        /// Transazione di conferma per il pagamento con carta di credito o transazione non confermata
        ///
        public bool CommitAuthorization(CreditCardAuthorization authData)
        {
            // Only transactions that asked for a signature need a CONFERMA_STAMPA request; any
            // other transaction is just marked committed.
            if (authData.AskSignature)
            {
                this.owner.MsgInfo("Fare firmare la ricevuta");
                string command;
                {
                    command = string.Format(
                        "{0}  <ID_OPERAZIONE>CONFERMA_STAMPA</ID_OPERAZIONE>\n" +
                        "  <DATI>\n    <NUMERO_OPERAZIONE>{1}</NUMERO_OPERAZIONE>\n  </DATI>\n</XML_01>",
                        this.commandHeader, this.counters.CurrentMessageNumber);
                }
                if (this.SendRequest(command, out Answer answer, this.timeout))
                {
                    if (!answer.OK)
                    {
                        this.owner.MsgError(answer.ResultDescription);
                    }
                }
                else
                {
                    // Errore di comunicazione
                    this.owner.MsgError("Errore di comunicazione col server QPay:\n" + answer.ErrorMsg);
                }

                // Incremented whether or not the confirmation got through, so the next operation
                // always uses a new number; a failure is only shown to the user.
                this.counters.CurrentMessageNumber++;
            }
            // Always marks the data committed and returns true, even when the confirmation request
            // failed.
            authData.Committed = true;

            return true;
        }

        public bool RollbackAuthorization(CreditCardAuthorization authData)
        {
            // QPay non supporta il rollback di una transazione CC
            return false;
        }

        ///
        /// Operazione di chiusura contabile
        ///
        public void EndOfDay()
        {
            // Up to three attempts. A successful attempt prints the totals receipt, resets the
            // counters and returns; a failed one shows its error and tries again. After three
            // failures the method returns with the counters unchanged.
            for (int i = 0; i < 3; i++)
            {
                bool sendResult;
                Answer answer;

                try
                {
                    this.owner.WarningInformation(Trl.T("EFT balance running...\nPlease wait."));
                    string command =
                        string.Format("{0}  <ID_OPERAZIONE>TOTALI</ID_OPERAZIONE>\n  <DATI>\n" +
                                      "    <GT>1</GT>\n    <TIPO_OPERAZIONE>CHIUSURA_CONTABILE</TIPO_OPERAZIONE>\n  </DATI>\n</XML_01>", this.commandHeader);
                    // Totals can take long, so the wait is five times the configured timeout: 600
                    // seconds with the default of 120.
                    sendResult = this.SendRequest(command, out answer, this.timeout * 5);
                }
                finally
                {
                    // The finally block closes the warning even if building the request or
                    // SendRequest throws.
                    this.owner.WarningClose();
                }

                if (sendResult && answer.OK)
                {
                    this.owner.PrintTextFile(answer.ReceiptLines, true);
                    // A successful close starts numbering again at 1 and forgets the last amount,
                    // so nothing from before the close can be voided.
                    this.counters.CurrentMessageNumber = 1;
                    this.counters.LastTransactionAmount = -1;
                    return;
                }

                // A communication failure shows ErrorMsg; a negative reply shows the server's
                // description.
                this.owner.MsgError(sendResult ? answer.ResultDescription : answer.ErrorMsg);
            }
        }

        public void InitTerminal()
        {
            // Non va fatto niente
        }

        public bool CashbackSupported => false;

        ///
        /// Memorizza il numero di messaggio al Pinpad
        ///
        private class Counters
        {
            private const string counterFileName = @"DeviceData\QpayInfo.Xml";
            private const string currentMessageNode = "current-message";
            private const string lastTransactionAmountNode = "last-transaction-amount";

            private readonly XmlDocument doc;

            public Counters()
            {
                this.doc = new XmlDocument();
                try
                {
                    // A missing or unreadable file is replaced by an empty QPAY root, so counters
                    // start from their defaults.
                    this.doc.Load(counterFileName);
                }
                catch
                {
                    this.doc.LoadXml("<QPAY/>");
                }

                // The directory is created after loading so the first Save in a setter does not
                // fail.
                if (!Directory.Exists("DeviceData"))
                {
                    Directory.CreateDirectory("DeviceData");
                }
            }

            public int CurrentMessageNumber
            {
                get
                {
                    // A missing node is created with 1, but only in memory; the file is written
                    // only when a setter runs.
                    XmlNode node = this.doc.DocumentElement.SelectSingleNode(currentMessageNode);
                    if (node == null)
                    {
                        node = this.doc.CreateElement(currentMessageNode);
                        node.InnerText = "1";
                        this.doc.DocumentElement.AppendChild(node);
                    }

                    return Convert.ToInt32(node.InnerText);
                }

                set
                {
                    // Reading the getter here only ensures the node exists before
                    // SelectSingleNode; multiplying by 0 leaves the stored value equal to value.
                    int p = value + 0*CurrentMessageNumber;
                    this.doc.DocumentElement.SelectSingleNode(currentMessageNode).InnerXml = p.ToString();
                    this.doc.Save(counterFileName);
                }
            }

            public decimal LastTransactionAmount
            {
                get
                {
                    XmlNode node = this.doc.DocumentElement.SelectSingleNode(lastTransactionAmountNode);
                    if (node == null)
                    {
                        node = this.doc.CreateElement(lastTransactionAmountNode);
                        node.InnerText = "-1";
                        this.doc.DocumentElement.AppendChild(node);
                    }

                    // XmlConvert uses an invariant format, so the stored value does not depend on
                    // the current culture.
                    return XmlConvert.ToDecimal(node.InnerText);
                }

                set
                {
                    // Il termine "0 * this.LastTransactionAmount" richiama il getter, che crea il nodo se non esiste
                    value += 0 * this.LastTransactionAmount;
                    this.doc.DocumentElement.SelectSingleNode(lastTransactionAmountNode).InnerText = XmlConvert.ToString(value);
                    this.doc.Save(counterFileName);
                }
            }
        }
	}
}
