/*
 * Performs card authorizations by exchanging text files with an external service in a configured
 * message directory. SendRequest deletes old files, writes the key=value request to a temporary
 * file and renames it to the input file, then polls for the output file until it appears, the
 * timeout passes or AbortAuthorization sets the abort flag; while waiting it prints the merchant
 * receipt as soon as its file appears. The reply lines are parsed into an Answer dictionary keyed
 * by numeric field codes, and Authorization copies result fields into the CreditCardAuthorization.
 * Commit only marks the data committed; rollback, end of day and terminal setup do nothing.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using static QUAVORIX.FrontEnd.Devices.SharedInterfaces.CreditCardAuthorization;

namespace QUAVORIX.FrontEnd.Devices.CreditCards
{
    public class CreditCardYespay : ICreditCard
    {
        private int index;
        /// <summary>
        /// Set by AbortAuthorization, reset at the start of each SendRequest and checked by its
        /// wait loop.
        /// </summary>
        private bool _abortAuthorization;
        private string terminalName;
        private readonly DevManager owner;
        private readonly string messageDirectory;
        /// <summary>
        /// The request is written here first and renamed to inputFile only once complete.
        /// </summary>
        private readonly string tmpInputFile;
        private readonly string inputFile;
        private readonly string outputFile;
        private readonly string customerReceiptFile;
        private readonly string mainReceiptFile;
        /// <summary>
        /// Seconds to wait for the output file; default 300.
        /// </summary>
        private readonly int timeout;
        private readonly bool askCashback;

        public event BackgroundCreditCardAuthorizationTerminatedEvent BackgroundAuthorizationTerminatedEvent;

        public CreditCardYespay(DevManager owner, IniValue param)
        {
            // MessageDirectory is the only required setting; blank or whitespace throws.
            messageDirectory = param.ValueOf("MessageDirectory", "");
            if (string.IsNullOrWhiteSpace(messageDirectory))
            {
                throw new ArgumentException("The MessageDirectory must be specified.");
            }

            this.owner = owner;

            timeout = Convert.ToInt32(param.ValueOf("Timeout", "300"));
            askCashback = param.ValueOf("AskCashback", "NO").Equals("YES", StringComparison.OrdinalIgnoreCase);
            terminalName = param.ValueOf("TerminalName", "YesPay");

            // All exchange files have fixed names inside the message directory.
            tmpInputFile = Path.Combine(messageDirectory, "input.tmp");
            inputFile = Path.Combine(messageDirectory, "input.txt");
            outputFile = Path.Combine(messageDirectory, "output.txt");
            customerReceiptFile = Path.Combine(messageDirectory, "customerReceipt.txt");
            mainReceiptFile = Path.Combine(messageDirectory, "mainReceipt.txt");

            if (this.BackgroundAuthorizationTerminatedEvent != null)
            {
                this.BackgroundAuthorizationTerminatedEvent.ToString();
            }

            Trace.Log("YesPay uses message directory {0}", messageDirectory);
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

        /// <summary>
        /// Returns true when the output file was read; on false, answer carries only ErrorMsg.
        /// </summary>
        private bool SendRequest(string command, out Answer answer)
        {
            answer = new Answer();

            // Cleared per request, so an abort requested before the request starts has no effect.
            this._abortAuthorization = false;

            try
            {
                // Deletes leftover files from an earlier exchange so an old reply or receipt is
                // not taken for this one; File.Delete does not throw when a file is absent.
                File.Delete(this.inputFile);
                File.Delete(this.outputFile);
                File.Delete(this.customerReceiptFile);
                File.Delete(this.mainReceiptFile);

                Trace.Trc("YesPay<-\n{0}", command);
                using (StreamWriter sw = new StreamWriter(tmpInputFile, false, Encoding.GetEncoding(1252)))
                {
                    sw.Write(command);
                }
                // The service sees the input file only after it has been fully written, because it
                // appears through a rename.
                File.Move(tmpInputFile, inputFile);

                // Attendo la generazione del file con la risposta
                bool merchantReceiptReady = false;
                // Holds the start time; the loop keeps waiting until timeout seconds have passed
                // since then.
                DateTime timeToWait = DateTime.Now;
                while (!File.Exists(outputFile) && timeToWait.AddSeconds(timeout) > DateTime.Now && !_abortAuthorization)
                {
                    // The merchant receipt is printed as soon as its file appears during the wait,
                    // only once. It is cleared afterwards because it is read again after the
                    // reply.
                    if (!merchantReceiptReady && answer.FillMerchantReceipt(mainReceiptFile))
                    {
                        this.owner.PrintTextFile(answer.MerchantReceipt, true);
                        merchantReceiptReady = true;
                        answer.MerchantReceipt.Clear();
                    }

                    Thread.Sleep(300);
                    // Processes pending window messages, so UI handlers on this thread can run
                    // during the wait, such as one calling AbortAuthorization.
                    Application.DoEvents();
                }

                // Abort is checked before timeout, so an abort wins even if the time has also run
                // out.
                if (_abortAuthorization)
                {
                    answer.ErrorMsg = "Authorization aborted";
                    return false;
                }

                if (!File.Exists(outputFile))
                {
                    answer.ErrorMsg = "No answer from service";
                    return false;
                }

                // Aspetta qualche secondo prima di leggere per dare il tempo al servizio di completare la scrittura
                Thread.Sleep(2000);

                // Legge il file di risposta
                using (StreamReader sr = new StreamReader(outputFile, Encoding.GetEncoding(1252)))
                {
                    string s;
                    while ((s = sr.ReadLine()) != null)
                    {
                        // Each line becomes a dictionary entry. A duplicate key makes
                        // StringDictionary.Add throw, which the outer catch turns into a false
                        // result.
                        answer.AddValue(s);
                    }
                }

                // Debug: stampa il messaggio ricevuto
                string msg = "";
                // Builds a trace of the reply, adding readable text for field codes 1, 2 and 3.
                foreach (string key in answer.Data.Keys)
                {
                    string value = answer.GetValue(key);

                    // In alcuni casi sostituisce il codice numerico con la stringa descrittiva
                    switch (key)
                    {
                        case "1":
                            msg += string.Format("{0}={1} [{2}]\n", key, value, answer.TransactionMode);
                            break;
                        case "2":
                            msg += string.Format("{0}={1} [{2}]\n", key, value, answer.TransactionTypeDescription);
                            break;
                        case "3":
                            msg += string.Format("{0}={1} [{2}]\n", key, value, answer.ResultDescription);
                            break;
                        default:
                            msg += string.Format("{0}={1}\n", key, value);
                            break;
                    }
                }
                Trace.Trc("YesPay->\n{0}", msg);

                // Both receipt files are read after the reply; each read retries briefly if the
                // file is still locked.
                answer.FillCustomerReceipt(this.customerReceiptFile);
                answer.FillMerchantReceipt(this.mainReceiptFile);
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Error during YesPay communication", false);
                // Puts a line break after each colon so long framework messages wrap in the
                // message box.
                answer.ErrorMsg = ex.Message.Replace(":", ":\n");
                return false;
            }
        }

        public AuthorizationResult Authorization(CreditCardAuthorization authData, bool voidTransaction)
        {
            // Determina il tipo di transazione
            int transactionType = 0;
            if (authData.Amount < 0 || voidTransaction)
                transactionType = 20; //20-Returns;
            else if (authData.CashBackAmount > 0)
                transactionType = 9; //9-Sale with cash disbursement

            // Compone la richiesta di autorizzazione
            StringBuilder sb = new StringBuilder();
            // Field 1 carries the transaction number, field 2 the type.
            sb.AppendFormat("1={0}\n", authData.TransNum);

            sb.AppendFormat("2={0}\n", transactionType);
            // Amounts are sent unsigned, because the sign is already in the type, with two
            // decimals and a dot in any culture. Example: -5 gives "3=5.00".
            sb.AppendFormat(CultureInfo.InvariantCulture, "3={0:0.00}\n", Math.Abs(authData.Amount));

            // Field 4 is sent only for a nonzero cashback.
            if (authData.CashBackAmount != 0)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "4={0:0.00}\n", Math.Abs(authData.CashBackAmount));
            }

            sb.AppendFormat("99=0\n");

            // Invia la richiesta e riceve la risposta
            Answer answer;
            if (!SendRequest(sb.ToString(), out answer))
            {
                // Errore di comunicazione
                this.owner.MsgError(string.Format("Communication error with YesPay server:\n{0}", answer.ErrorMsg));
                // A communication failure is reported as TerminalNotActive, while a decline gives
                // NotOk.
                return AuthorizationResult.TerminalNotActive;
            }

            // Autorizzazione negata
            if (!answer.OK)
            {
                this.owner.MsgError(string.Format("Authorization error:\n{0}", answer.ResultDescription));
                // On a decline, any receipts produced by the service are still printed.
                if (answer.MerchantReceipt != null && answer.MerchantReceipt.Count > 0)
                {
                    this.owner.PrintTextFile(answer.MerchantReceipt, true);
                }
                if (answer.CustomerReceipt != null && answer.CustomerReceipt.Count > 0)
                {
                    this.owner.PrintTextFile(answer.CustomerReceipt, true);
                }
                return AuthorizationResult.NotOk;
            }

            authData.ReferenceNumber = answer.GetValue("4");
            authData.AuthorizationNumber = answer.GetValue("4");
            authData.CardNumber = answer.GetValue("5");
            authData.CardIdentifier = answer.GetValue("6").ToUpper();

            string csOriginalAmount = answer.GetValue("39");
            string csAmount = answer.GetValue("38");
            string tip = answer.GetValue("40");

            if (tip != "")
            {
                // Reply amounts come in cents: tip "150" becomes 1.50.
                authData.TipAmount = ((decimal)int.Parse(tip)) / 100;
            }

            // When field 39 is present, the cashback and the amount are both replaced by the
            // values from fields 39 and 38, in cents.
            if (csOriginalAmount != "")
            {
                authData.CashBackAmount = ((decimal)int.Parse(csOriginalAmount)) / 100;
                authData.Amount = ((decimal)int.Parse(csAmount)) / 100;
            }

            // Se la carta di credito non è riconosciuta, prova a determinarne il circuito in base al numero
            // (in base a https://de.wikipedia.org/wiki/BIN_(Banking))
            if (authData.CardIdentifier == "" && authData.CardNumber.Length >= 2)
            {
                // Assigns a network name from the first one or two digits: prefix 4, prefix 35,
                // prefixes 34 or 37, prefixes 30, 36 or 38, and 51 to 55. Any other prefix leaves
                // the identifier empty.
                switch (authData.CardNumber[0])
                {
                    case '3':
                        switch (authData.CardNumber[1])
                        {
                            case '5':
                                authData.CardIdentifier = "JCB";
                                break;
                            case '4':
                            case '7':
                                authData.CardIdentifier = "AMEX";
                                break;
                            case '0':
                            case '6':
                            case '8':
                                authData.CardIdentifier = "DINERS";
                                break;
                        }
                        break;
                    case '4':
                        authData.CardIdentifier = "VISA";
                        break;
                    case '5':
                        if (authData.CardNumber[1] >= '1' && authData.CardNumber[1] <= '5')
                        {
                            authData.CardIdentifier = "MASTERCARD";
                        }

                        break;
                }
            }

            // This terminal never asks for a signature, so CommitAuthorization has nothing to
            // send.
            authData.AskSignature = false;
            authData.MerchantCopy = answer.MerchantReceipt;
            authData.ReceiptCopy = answer.CustomerReceipt;
            authData.CardType = "CC";

            // Autorizzazione riuscita
            return AuthorizationResult.Ok;
        }

        public bool AbortAuthorization()
        {
            // Only takes effect while SendRequest is polling; always returns true.
            this._abortAuthorization = true;
            return this._abortAuthorization;
        }

        public bool CommitAuthorization(CreditCardAuthorization authData)
        {
            // Nothing is sent to the service; the data is only marked committed.
            authData.Committed = true;
            return true;
        }

        public bool RollbackAuthorization(CreditCardAuthorization authData)
        {
            return false;
        }

        public void EndOfDay()
        {
        }

        public void InitTerminal()
        {
        }

        public bool CashbackSupported => this.askCashback;

        // Definizione della risposta del servizio YesPay
        private class Answer
        {
            /// <summary>
            /// StringDictionary stores keys in lower case; the numeric keys used here are
            /// unaffected.
            /// </summary>
            public readonly StringDictionary Data;
            public readonly StringCollection MerchantReceipt;
            public readonly StringCollection CustomerReceipt;

            public string ErrorMsg;

            public Answer()
            {
                this.Data = new StringDictionary();
                this.MerchantReceipt = new StringCollection();
                this.CustomerReceipt = new StringCollection();
            }

            public void AddValue(string line)
            {
                // Lines without "=" or starting with it are ignored; key and value are trimmed.
                int i = line.IndexOf("=");
                if (i > 0)
                {
                    string key = line.Substring(0, i).Trim();
                    string value = line.Substring(i + 1).Trim();
                    Data.Add(key, value);
                }
            }

            public string GetValue(string key)
            {
                // A missing field gives an empty string, which callers compare against instead of
                // null.
                return this.Data.ContainsKey(key) ? this.Data[key] : "";
            }

            public bool OK
            {
                get
                {
                    // Codes 1, 2 and 3 count as approved; anything else, including a missing
                    // field, is a decline.
                    string resultCode = GetValue("3");
                    return resultCode == "1" // Approved Online
                        || resultCode == "2" // Approved Offline
                        || resultCode == "3"; // Approved Manual (Referral)
                }
            }

            public string TransactionMode
            {
                get
                {
                    string txMode = GetValue("1");
                    switch (txMode)
                    {
                        case "1": return "Keyed transaction";
                        case "2": return "Stripe transaction";
                        case "5": return "Chip transaction";
                        case "81": return "Card holder not present";
                        default: return string.Format("Unknown transaction mode {0}", txMode);
                    }
                }
            }

            public string TransactionTypeDescription
            {
                get
                {
                    string txType = GetValue("2");
                    switch (txType)
                    {
                        case "0": return "Sale (Goods and Services)";
                        case "3": return "Cancel";
                        case "9": return "Sale with cash disbursement";
                        case "20": return "Returns";
                        default: return string.Format("Unknown transaction type {0}", txType);
                    }
                }
            }

            public string ResultDescription
            {
                get
                {
                    string resultCode = GetValue("3");
                    switch (resultCode)
                    {
                        case "1": return "Approved Online";
                        case "2": return "Approved Offline";
                        case "3": return "Approved Manual (Referral)";
                        case "4": return "Declined Online";
                        case "5": return "Declined Offline";
                        case "9": return "Cancelled";
                        case "16": return "Capture Card, declined online";
                        case "19": return "Transaction Aborted";
                        case "20": return "Pre sales completed";
                        case "21": return "Pre sales rejected";
                        case "22": return "Card number not matched";
                        case "23": return "Expiry date not matched";
                        case "24": return "Invalid transaction state";
                        case "25": return "Transaction not valid for requested operation";
                        case "26": return "Invalid PGTR";
                        case "27": return "Invalid Merchant";
                        case "28": return "Invalid Terminal";
                        case "29": return "Merchant status is not valid";
                        case "30": return "Invalid card number";
                        case "31": return "Expired Card";
                        case "32": return "Pre valid card";
                        case "33": return "Invalid issue number";
                        case "34": return "Invalid card expiry date";
                        case "35": return "Invalid start date";
                        case "36": return "Card not accepted";
                        case "37": return "Transaction not allowed";
                        case "38": return "Cash back not allowed";
                        case "42": return "Status Busy";
                        case "43": return "Status Not Busy";
                        case "50": return "AVS details required";
                        default: return string.Format("Unknown result code {0}", resultCode);
                    }
                }
            }

            public void FillCustomerReceipt(string fileName)
            {
                this.ReadReceiptFile(CustomerReceipt, fileName);
            }

            /// <summary>
            /// Returns whether the file was read; SendRequest's wait loop uses this to print the
            /// receipt only once.
            /// </summary>
            public bool FillMerchantReceipt(string fileName)
            {
                return this.ReadReceiptFile(MerchantReceipt, fileName);
            }

            private bool ReadReceiptFile(StringCollection lines, string fileName)
            {
                // Tento la lettura per 4 volte nell'arco di 5 secondi, in quanto se il file è in lettura da parte del
                // servizio il tentativo di apertura del file fallisce
                for (int attempt = 1; attempt < 5; attempt++)
                {
                    try
                    {
                        if (File.Exists(fileName))
                        {
                            using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding(1252)))
                            {
                                string s;
                                while ((s = sr.ReadLine()) != null)
                                {
                                    // Blank lines become a single space instead of an empty
                                    // string.
                                    lines.Add((s == "") ? " " : s);
                                }
                            }

                            return true;
                        }
                        else
                        {
                            // A file that does not exist ends the method at once, without retries.
                            lines.Clear();
                            return false;
                        }
                    }
                    catch
                    {
                        // Lines added before a read failure are dropped so the next attempt does
                        // not duplicate them.
                        lines.Clear();
                        Thread.Sleep(attempt * 500);
                    }
                }

                // Dopo 4 tentativi, normalmente senza risultato, esco
                lines.Clear();
                return false;
            }
        }
    }
}
