/*
 * Keeps a till's numbering counters, reuse lists and last signatures as child elements of one
 * COUNTERS XML root, loaded from a file bound to a shop/till code and rebuilt when the file is
 * missing, unreadable or bound to another till. The constructor looks up every fixed node once,
 * and all later reads and writes go through those node references under one static lock. Document
 * numbers come from GetNextNum: first the lowest value waiting in a reuse list, otherwise the
 * counter node plus one, and the Training flag switches to a separate set of nodes. Daily closing
 * numbers are preallocated first and made final by ConfirmDailyClosingNum. Most changes call Save,
 * which writes the whole XML and queues a thread-pool task that writes an RSA signature of the
 * document into a .sig file; CheckSignatureCountersFile later checks that signature.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;

using Transaction = QUAVORIX.FrontEnd.BusinessLogic.Transaction;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Manage the counters used to generate numbers for different transactions
    /// </summary>
    public class LocalCounters
    {
        /// <summary>
        /// Counter type
        /// </summary>
        public enum CounterType
        {
            /// <summary>
            /// Receipt
            /// </summary>
            Receipt,
            /// <summary>
            /// Invoice
            /// </summary>
            Invoice,
            /// <summary>
            /// Trans Num
            /// </summary>
            TransNum,
            /// <summary>
            /// Others
            /// </summary>
            Others
        }

        /// <summary>
        /// Training mode
        /// </summary>
        public bool Training;
        /// <summary>
        /// Used for the till's restart number, the SystemParameters check in Save, the PM override
        /// of new numbers, CheckLocalCounters, the audit log and the fallback system time.
        /// </summary>
        private readonly BLogic BL;
        /// <summary>
        /// Path of the counters XML; when it is null or whitespace, Save returns at once, so the
        /// counters live only in memory.
        /// </summary>
        private readonly string fileName;
        /// <summary>
        /// The single in-memory document; every node field below references an element inside it,
        /// so writing a field's InnerText changes doc directly and the next Save writes all of them
        /// together.
        /// </summary>
        private readonly XmlDocument doc;
        /// <summary>
        /// Built as the counters file's directory plus its base name with a .sig extension, e.g.
        /// Counters.xml gives Counters.sig in the same folder; it stays null when fileName is
        /// empty, and File.Exists(null) is false, so verification then returns false.
        /// </summary>
        private readonly string fileNameSign;
        /// <summary>
        /// The same instance signs in CreateSignatureFile and verifies in VerifySignature, both
        /// over doc.OuterXml.
        /// </summary>
        private RSADigitalSignatureAlghorithm2048 signatureAlgorithm;
        /// <summary>
        /// Guards every read and write of node text; being static, it is shared by all instances in
        /// the process. Monitor locks are reentrant, so public methods that take it and then call
        /// helpers that take it again do not block themselves.
        /// </summary>
        private static readonly object _syncCounterDoc = new object();
        /// <summary>
        /// Serializes reading the .sig file and the background writes of it queued by Save.
        /// </summary>
        private static readonly object _syncCounterSignatureFile = new object();
        /// <summary>
        /// Serializes writes of the XML file; Save takes it while callers usually already hold
        /// _syncCounterDoc, so keep that order when adding code.
        /// </summary>
        private static readonly object _syncSaveCounterDoc = new object();
        #region counter elements and nodes

        /// <summary>
        /// Default upper bound: GetNextNodeValue replaces any next value that reaches it with the
        /// restart value, so with the defaults 99999 is followed by 1.
        /// </summary>
        private const int MaxNodeValue = 100000;

        /// <summary>
        /// These tag strings are the element names stored in existing files; changing one makes
        /// GetNode create a new element holding 0, and the stored value is no longer read.
        /// </summary>
        private const string elementTransItemID = "TRANS-ITEM-ID";
        private readonly XmlNode transItemID;

        /// <summary>
        /// The counter element holds the last number issued; its REUSE element can appear many
        /// times, each copy holding one number given back for reuse and consumed lowest first by
        /// GetReusedNum.
        /// </summary>
        private const string elementTransNum = "TRANS-NUM";
        private const string elementReuseTransNum = "REUSE-TRANS-NUM";
        private readonly XmlNode transNum;

        private const string elementSaleTicketNum = "SALE-TICKET-NUM";
        private const string elementReuseSaleTicketNum = "REUSE-SALE-TICKET-NUM";
        private readonly XmlNode saleTicketNum;

        /// <summary>
        /// The TRAINING elements are used instead of the real ones whenever Training is true, so
        /// training documents never advance the real sequences or consume their reused numbers.
        /// </summary>
        private const string elementTrainingSaleTicketNum = "TRAINING-SALE-TICKET-NUM";
        private const string elementTrainingReuseSaleTicketNum = "TRAINING-REUSE-SALE-TICKET-NUM";
        private readonly XmlNode trainingSaleTicketNum;

        private const string elementTreasuryTicketNum = "TREASURY-TICKET-NUM";
        private const string elementReuseTreasuryTicketNum = "REUSE-TREASURY-TICKET-NUM";
        private readonly XmlNode treasuryTicketNum;

        private const string elementTrainingTreasuryTicketNum = "TRAINING-TREASURY-TICKET-NUM";
        private const string elementTrainingReuseTreasuryTicketNum = "TRAINING-REUSE-TREASURY-TICKET-NUM";
        private readonly XmlNode trainingTreasuryTicketNum;

        private const string elementTrainingTransNum = "TRAINING-TRANS-NUM";
        private const string elementReuseTrainingTransNum = "TRAINING-REUSE-TRANS-NUM";
        private readonly XmlNode trainingTransNum;

        private const string elementReceiptNum = "RECEIPT-NUM";
        private const string elementReuseReceiptNum = "REUSE-RECEIPT-NUM";
        private readonly XmlNode receiptNum;

        private const string elementTrainingReceiptNum = "TRAINING-RECEIPT-NUM";
        private const string elementReuseTrainingReceiptNum = "TRAINING-REUSE-RECEIPT-NUM";
        private readonly XmlNode trainingReceiptNum;

        private const string elementInvoiceNum = "INVOICE-NUM";
        private const string elementReuseInvoiceNum = "REUSE-INVOICE-NUM";
        private readonly XmlNode invoiceNum;

        private const string elementTrainingInvoiceNum = "TRAINING-INVOICE-NUM";
        private const string elementReuseTrainingInvoiceNum = "TRAINING-REUSE-INVOICE-NUM";
        private readonly XmlNode trainingInvoiceNum;

        /// <summary>
        /// No reuse element exists for withdrawals; their numbers come straight from
        /// GetNextNodeValue.
        /// </summary>
        private const string elementWithdrawalNum = "WITHDRAWAL-NUM";
        private readonly XmlNode withdrawalNum;

        /// <summary>
        /// Holds the last confirmed closing number; GetNextDailyClosingNum leaves it unchanged and
        /// ConfirmDailyClosingNum moves the preallocated value into it.
        /// </summary>
        private const string elementPrimaryClosingNum = "TILL-DAILY-CLOSING-NUM";
        private const string elementReusePrimaryClosingNum = "REUSE-TILL-DAILY-CLOSING-NUM";
        private readonly XmlNode primaryClosingNum;

        private const string elementSecondaryClosingNum = "TILL-SECONDARY-CLOSING-NUM";
        private const string elementReuseSecondaryClosingNum = "REUSE-TILL-SECONDARY-CLOSING-NUM";
        private readonly XmlNode secondaryClosingNum;

        /// <summary>
        /// Holds the closing number handed out but not yet confirmed, or 0 when none is pending.
        /// </summary>
        private const string elementPreallocPrimaryClosingNum = "PRE-TILL-DAILY-CLOSING-NUM";
        private readonly XmlNode preallocPrimaryClosingNum;

        private const string elementPreallocSecondaryClosingNum = "PRE-TILL-SECONDARY-CLOSING-NUM";
        private readonly XmlNode preallocSecondaryClosingNum;

        /// <summary>
        /// Latest signature text; the three nodes that follow record which signature number was
        /// last used for normal, credit-note and movements documents.
        /// </summary>
        private const string elementLastSignature = "LAST-SIGNATURE";
        private readonly XmlNode lastSignature;

        private const string elementLastSignatureTransNum = "LAST-SIGNATURE-TRANS-NUM";
        private readonly XmlNode lastSignatureTransNum;

        private const string elementLastSignatureCreditNoteNum = "LAST-SIGNATURE-CREDITNOTE-NUM";
        private readonly XmlNode lastSignatureCreditNoteNum;

        private const string elementLastExtSignatureTransNum = "LAST-SIGNATURE-EXTTRANS-NUM";
        private readonly XmlNode lastExtSignatureTransNum;

        private const string elementPrePrintNum = "PREPRINT-NUM";
        private readonly XmlNode prePrintNum;

        private const string elementLastPrePrintSignature = "LAST-PREPRINT_SIGNATURE";
        private readonly XmlNode lastPrePrintSignature;

        private const string elementLastTotalSignature = "LAST-TOTAL-SIGNATURE";
        private readonly XmlNode lastTotalSignature;

        private const string elementLastRePrintSignature = "LAST-REPRINT-SIGNATURE";
        private readonly XmlNode lastRePrintSignature;

        private const string elementLastInvoiceSignature = "LAST-INVOICE-SIGNATURE";
        private readonly XmlNode lastInvoiceSignature;

        private const string elementLastLogSignature = "LAST-LOG-SIGNATURE";
        private readonly XmlNode lastLogSignature;

        private const string elementLastLogId = "LAST-LOG-ID";
        private readonly XmlNode lastLogId;

        private const string elementExpNoteNum = "EXPNOTE-NUM";
        private readonly XmlNode expNoteNum;

        private const string elementLastExpNoteSignature = "LAST-EXPNOTE-SIGNATURE";
        private readonly XmlNode lastExpNoteSignature;

        /// <summary>
        /// Stored as "count;ddMMyyyy" by GetNextVariableBarcodeCounter, so the count can restart
        /// each day.
        /// </summary>
        private const string elementVariableBarcodeNum = "VARIABLE-BARCODE-NUM";
        private readonly XmlNode variableBarcodeNum;

        /// <summary>
        /// Stored as yyyy-MM-dd by LastBookkeepingDate.
        /// </summary>
        private const string elementLastBookDate = "LAST-BOOKEEPING-DATE";
        private readonly XmlNode lastBookDate;

        private const string elementLastProgressiveAmount = "LAST-PROGRESSIVE-AMOUNT";
        private readonly XmlNode lastProgressiveAmount;

        /// <summary>
        /// Holds a count of days since 1970-01-01, 0 meaning no date; see GetLicenseErrorDate.
        /// </summary>
        private const string elementLicenseErrorDate = "LAST-TILL-SIGNATURE-CRC";
        private readonly XmlNode licenseErrorDate;

        /// <summary>
        /// Prefix to which the counter ID is appended, e.g. ID 7 gives SHARED-COUNTER-7; such nodes
        /// are created on first access, not in the constructor.
        /// </summary>
        private const string elementSharedCounter = "SHARED-COUNTER-";

        /// <summary>
        /// Not cached in a field; PrinterBitmapsList looks the node up through GetNode on each
        /// access.
        /// </summary>
        private const string elementPrinterBitmapsList = "PRINTER-BITMAPS-LIST";
        #endregion

        /// <summary>
        /// A new counters file has been created at startup
        /// </summary>
        public bool CountersFileRecreated;

        /// <summary>
        /// Resets all the counters to the specified number
        /// </summary>
        /// <param name="billReceiptNum">Number of receipt and bill</param>
        /// <param name="resetInvoice">True to reset invoice counter</param>
        public void Reset(int billReceiptNum, bool resetInvoice)
        {
            // Sets the real transaction, receipt, sale and treasury counters to the given number,
            // so the next issued number is billReceiptNum + 1 unless a reused value is waiting.
            // Training counters, closings, withdrawals and reuse lists are not touched. Each
            // setter saves on its own, so the file is written seven or eight times.
            SetNodeValue(transNum, billReceiptNum);
            SetNodeValue(receiptNum, billReceiptNum);
            SetNodeValue(saleTicketNum, billReceiptNum);
            SetNodeValue(treasuryTicketNum, billReceiptNum);
            SetNodeValue(prePrintNum, 0);
            SetNodeValue(expNoteNum, 0);
            // Invoice goes to 0, so the next GetNextInvoiceNum yields 1 when no reused invoice
            // number is queued and PM does not override it.
            if (resetInvoice)
                SetNodeValue(invoiceNum, 0);
            // The property setter writes "0.00" and saves.
            LastProgressiveAmount = 0;
        }

        /// <summary>
        /// Gets the XmlNode object corresponding to the specified name
        /// </summary>
        /// <param name="nodeName">Node name</param>
        /// <returns>XmlNode object</returns>
        public XmlNode GetNode(string nodeName)
        {
            // Returns the first element with that tag anywhere in the document; further elements
            // with the same tag are ignored. It takes no lock itself, so callers outside the
            // constructor hold _syncCounterDoc.
            XmlNode node;
            XmlNodeList nodes = doc.GetElementsByTagName(nodeName);

            if (nodes.Count > 0)
                node = nodes[0];
            else
            {
                // A missing counter is created holding "0", so its first increment returns 1. It
                // is not saved here; it reaches the file with the next Save.
                node = doc.CreateElement(nodeName, "");
                node.InnerText = "0";
                if (doc.DocumentElement != null)
                    doc.DocumentElement.AppendChild(node);
            }

            return node;
        }

        /// <summary>
        /// Gets next number for the specified node
        /// </summary>
        /// <param name="node">Node</param>
        /// <returns>Incremented value</returns>
        public int GetNextNodeValue(XmlNode node)
        {
            // Increments and saves immediately, using restart value 1 and the default maximum.
            return GetNextNodeValue(node, true);
        }

        /// <summary>
        /// Gets next number for the specified node
        /// </summary>
        /// <param name="node">Node</param>
        /// <param name="maxNodeValue">Max allowed value</param>
        /// <returns>Incremented value</returns>
        public int GetNextNodeValue(XmlNode node, int maxNodeValue)
        {
            // Same with a caller-chosen bound; e.g. with 1000 the value after 998 is 999, and
            // after 999 comes 1.
            return GetNextNodeValue(node, true, 1, maxNodeValue);
        }

        /// <summary>
        /// Reads the text, adds one and writes it back under the counter lock. Worked: "41" becomes
        /// 42; "99999" gives 100000, which reaches the maximum and becomes resetNodeStartValue.
        /// Text that is not a number, or is too large for an int, makes Convert.ToInt32 throw
        /// before the node changes.
        /// </summary>
        private int GetNextNodeValue(XmlNode node, bool saveData, int resetNodeStartValue = 1, int maxNodeValue = MaxNodeValue)
        {
            int newNodeValue;
            lock (_syncCounterDoc)
            {
                newNodeValue = Convert.ToInt32(node.InnerText) + 1;
                // The test is >=, so the maximum itself is never issued.
                if (newNodeValue >= maxNodeValue) newNodeValue = resetNodeStartValue;
                node.InnerText = newNodeValue.ToString();
                // With saveData false the new value exists only in memory until some other Save
                // writes the whole document.
                if (saveData)
                    Save();
            }

            return newNodeValue;
        }

        /// <summary>
        /// Parses the stored text under the lock; it throws on non-numeric text, as LastLogId
        /// relies on for its OverflowException case.
        /// </summary>
        private int GetNodeValue(XmlNode node)
        {
            lock (_syncCounterDoc)
            {
                return Convert.ToInt32(node.InnerText);
            }
        }

        /// <summary>
        /// Sets the specified counter for the specified node
        /// </summary>
        public void SetNodeValue(XmlNode node, int newValue)
        {
            // Writes the value and saves at once; the value is not checked against the counter's
            // range.
            lock (_syncCounterDoc)
            {
                node.InnerText = newValue.ToString();
                Save();
            }
        }

        /// <summary>
        /// Sets the specified counter for the specified node
        /// </summary>
        public void SetNodeValue<T>(XmlNode node, T newValue)
        {
            // Stores newValue.ToString(), which follows the current culture for types that format
            // by culture, unlike the invariant formats used by LastProgressiveAmount and
            // LastBookkeepingDate.
            lock (_syncCounterDoc)
            {
                node.InnerText = newValue.ToString();
                Save();
            }
        }

        /// <summary>
        /// Instatiates a new LocalCounter object
        /// </summary>
        /// <param name="fileName">Local counters file name</param>
        /// <param name="shopCode">Shop code</param>
        /// <param name="tillCode">Till code</param>
        /// <param name="Bl">BLogic object</param>
        public LocalCounters(string fileName, string shopCode, string tillCode, BLogic Bl)
        {
            // The fields are set here before any node lookup.
            BL = Bl;

            this.fileName = fileName;
            if (!String.IsNullOrEmpty(fileName))
            {
                // Only built when a file name exists; otherwise fileNameSign stays null.
                fileNameSign =
                    Path.Combine(Path.GetDirectoryName(fileName),
                                 String.Format("{0}.sig", Path.GetFileNameWithoutExtension(fileName)));
            }
            signatureAlgorithm = new RSADigitalSignatureAlghorithm2048();

            // The code the file is bound to, e.g. shop "001" and till "03" give "001-03".
            string shopTillCode = string.Format("{0}-{1}", shopCode, tillCode);
            XmlDocument l_doc;
            try
            {
                l_doc = new XmlDocument();
                // Any failure from here on, including a malformed file or an empty path, is caught
                // below and leads to a fresh document.
                l_doc.Load(fileName);
                //If the load is successful check the shop and till code
                XmlAttribute codeAttribute = l_doc.DocumentElement.Attributes["shop-till-code"];
                // A file without the attribute is accepted and bound to the current shop/till by
                // adding it in memory; it reaches disk at the next Save.
                if (codeAttribute == null)
                {
                    codeAttribute = l_doc.CreateAttribute("shop-till-code");
                    codeAttribute.InnerText = shopTillCode;
                    l_doc.DocumentElement.Attributes.Append(codeAttribute);
                }
                // A file made by another shop/till is discarded; the fresh document replaces it on
                // disk at the first Save.
                if (codeAttribute.InnerText != shopTillCode)
                {
                    Trace.Trc("The Counters.xml file was created by shop/till {0} and is now recreated.",
                                   codeAttribute.InnerText);
                    l_doc = null;
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file is logged, and the document is rebuilt below.
                Trace.Log("***** Local counters file is missing and will be recreated *****");
                l_doc = null;
            }
            catch (Exception ex)
            {
                // Other load errors are logged as exceptions and handled the same way.
                Trace.LogException(ex, false);
                l_doc = null;
            }
            // The fresh document has only the root with the binding attribute; every counter is
            // then created by GetNode holding "0". CountersFileRecreated lets callers detect that
            // numbering restarted.
            if (l_doc == null)
            {
                l_doc = new XmlDocument();
                l_doc.LoadXml("<COUNTERS shop-till-code='" + shopTillCode + "' />");
                CountersFileRecreated = true;
            }
            // doc must be assigned before the GetNode calls, which read it.
            doc = l_doc;
            // Each node is looked up once and the references are kept for the object's lifetime;
            // nodes created here are not saved by the constructor.
            transItemID = GetNode(elementTransItemID);
            transNum = GetNode(elementTransNum);
            trainingTransNum = GetNode(elementTrainingTransNum);
            receiptNum = GetNode(elementReceiptNum);
            trainingReceiptNum = GetNode(elementTrainingReceiptNum);
            invoiceNum = GetNode(elementInvoiceNum);
            trainingInvoiceNum = GetNode(elementTrainingInvoiceNum);
            saleTicketNum = GetNode(elementSaleTicketNum);
            trainingSaleTicketNum = GetNode(elementTrainingSaleTicketNum);
            treasuryTicketNum = GetNode(elementTreasuryTicketNum);
            trainingTreasuryTicketNum = GetNode(elementTrainingTreasuryTicketNum);
            withdrawalNum = GetNode(elementWithdrawalNum);
            primaryClosingNum = GetNode(elementPrimaryClosingNum);
            secondaryClosingNum = GetNode(elementSecondaryClosingNum);
            preallocPrimaryClosingNum = GetNode(elementPreallocPrimaryClosingNum);
            preallocSecondaryClosingNum = GetNode(elementPreallocSecondaryClosingNum);
            variableBarcodeNum = GetNode(elementVariableBarcodeNum);
            lastSignature = GetNode(elementLastSignature);
            lastSignatureTransNum = GetNode(elementLastSignatureTransNum);
            lastSignatureCreditNoteNum = GetNode(elementLastSignatureCreditNoteNum);
            lastExtSignatureTransNum = GetNode(elementLastExtSignatureTransNum);
            lastPrePrintSignature = GetNode(elementLastPrePrintSignature);
            lastTotalSignature = GetNode(elementLastTotalSignature);
            lastRePrintSignature = GetNode(elementLastRePrintSignature);
            lastInvoiceSignature = GetNode(elementLastInvoiceSignature);
            lastLogSignature = GetNode(elementLastLogSignature);
            lastLogId = GetNode(elementLastLogId);
            lastExpNoteSignature = GetNode(elementLastExpNoteSignature);
            prePrintNum = GetNode(elementPrePrintNum);
            expNoteNum = GetNode(elementExpNoteNum);
            lastBookDate = GetNode(elementLastBookDate);
            lastProgressiveAmount = GetNode(elementLastProgressiveAmount);
            licenseErrorDate = GetNode(elementLicenseErrorDate);
        }

        /// <summary>
        /// Checks if the counters file has been tampered with, and sends an alert if it did
        /// </summary>
        /// <param name="transaction">Transaction in process</param>
        public void CheckSignatureCountersFile(Transaction transaction)
        {
            // Holds the signature-file lock during both the check and the reaction, so a queued
            // signature write cannot replace the .sig halfway through. The check is skipped while
            // BL.DB or its Counters are null. Any false result, including a missing .sig, a
            // missing counters file or a read error, triggers CheckLocalCounters and a warning in
            // the audit log.
            lock (_syncCounterSignatureFile)
            {
                if (BL.DB != null && BL.DB.Counters != null && !VerifySignature())
                {
                    BL.DB.CheckLocalCounters(transaction);
                    BL.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd,
                                 LogActivity.OtherSoftwareData, "WARNING! The counters file has been modified outside QUAVORIX",
                                     BL.CurrentOperator?.ID, BL.GetVersion(4, true));
                }
            }
        }

        /// <summary>
        /// Compares the stored signature with the in-memory document's OuterXml, not with the
        /// counters file's bytes; the counters file only has to exist. So it detects a .sig that
        /// does not match the document as this process holds it, e.g. after the file was edited
        /// before it was loaded.
        /// </summary>
        private bool VerifySignature()
        {
            bool result = false;

            try
            {
                // Either file missing means failure, with no exception logged.
                if (File.Exists(fileNameSign) && File.Exists(fileName))
                {
                    // Reentrant when called from CheckSignatureCountersFile, which already holds
                    // this lock.
                    lock (_syncCounterSignatureFile)
                    {
                        using (TextReader textReader = new StreamReader(new FileStream(fileNameSign, FileMode.Open), Encoding.UTF8))
                        {
                            if (textReader != TextReader.Null)
                            {
                                var sig = textReader.ReadToEnd();
                                string toBeVerified = doc.OuterXml;
                                // True only when the algorithm accepts the signature for the exact
                                // current XML text.
                                result = signatureAlgorithm.VerifyDigitalSignature(toBeVerified, sig);
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                // Read or verification errors are logged and count as a failed check.
                return false;
            }

            return result;
        }

        /// <summary>
        /// Runs on a thread-pool thread queued by Save, so the .sig is updated after Save returns.
        /// It signs the document as it is when the task runs, which can include changes made after
        /// the Save that queued it. Errors are only logged.
        /// </summary>
        private void CreateSignatureFile()
        {
            Stream signatureFileStream = null;
            try
            {
                lock (_syncCounterSignatureFile)
                {
                    // FileMode.Create replaces any existing .sig file.
                    using (signatureFileStream = new FileStream(fileNameSign, FileMode.Create))
                    using (TextWriter sigFileWriter = new StreamWriter(signatureFileStream, Encoding.UTF8))
                    {
                        string toBeSigned;
                        lock (_syncCounterDoc) toBeSigned = doc.OuterXml; // because doc is a reference type OuterXml is fresh
                        sigFileWriter.Write(signatureAlgorithm.GetDigitalSignature(toBeSigned));
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Gets the next transaction item ID
        /// </summary>
        /// <returns>Next transaction item ID</returns>
        public int GetNextTransItemID()
        {
            // Increments in memory only and persists at each multiple of 100, e.g. 100, 200, 300.
            // Any other Save also writes the current value, since it writes the whole document.
            // After a restart numbering continues from the last written value, which can repeat
            // IDs issued after it. At 100000 the value wraps to 1.
            int transItemIDRes = GetNextNodeValue(transItemID, false);
            // This Save runs under the counter lock, so the document does not change while it is written.
            if (transItemIDRes % 100 == 0) lock (_syncCounterDoc) Save();
            return transItemIDRes;
        }

        /// <summary>
        /// Checks the presence of a reusable counter value
        /// </summary>
        /// <param name="elementReuse">Element name</param>
        /// <returns>The value to be reused. int.MinValue if no value found</returns>
        private int GetReusedNum(string elementReuse)
        {
            // int.MinValue is the "nothing to reuse" result that GetNextNum and the GetReused
            // methods test for.
            int result = int.MinValue;

            lock (_syncCounterDoc)
            {
                // Finds every reuse entry for that counter anywhere in the document.
                XmlNodeList nodes = doc.GetElementsByTagName(elementReuse);
                if (nodes.Count > 0)
                {
                    // Picks the smallest entry. Worked: entries 57, 42, 60 return 42, remove it,
                    // and leave 57 and 60. With duplicates the strict < removes only the first
                    // one, so the second copy can be returned later.
                    result = int.MaxValue;
                    int less = 0;
                    for (int l = 0; l < nodes.Count; l++)
                    {
                        // Text that is not a number throws here, before anything is removed.
                        int num = int.Parse(nodes[l].InnerText);
                        if (num < result)
                        {
                            result = num;
                            less = l;
                        }
                    }
                    // Removing and saving consumes the number, so it cannot be handed out twice.
                    if (doc.DocumentElement != null)
                        doc.DocumentElement.RemoveChild(nodes[less]);
                    Save();
                }
            }

            // Logging happens after the lock is released.
            if (result != int.MinValue)
            {
                Trace.Log("______________________________________");
                Trace.Log("Reuse {0} : {1}", elementReuse, result);
                Trace.Log("______________________________________");
            }
            return result;
        }

        /// <summary>
        /// Gets next value for a specified counter
        /// </summary>
        /// <param name="elementReuse">Name of reusable element</param>
        /// <param name="newElementNode">Counter to be incremented</param>
        /// <returns>Next value (or reused value) of the specified counter</returns>
        private int GetNextNum(string elementReuse, XmlNode newElementNode, int resetNodeStartValue = 1)
        {
            // A reused number takes priority; the counter node, its wrap and the PM override are
            // used only when the reuse list is empty, and a reused number leaves the counter
            // unchanged.
            int res = GetReusedNum(elementReuse);
            if (res == int.MinValue)
            {
                // Increments and saves immediately; after the maximum the counter restarts at
                // resetNodeStartValue.
                res = GetNextNodeValue(newElementNode, true, resetNodeStartValue);
                // PM may replace the number through ref; when it returns true the counter is set
                // to that value so the sequence continues from it. Worked: the counter gives 15,
                // PM returns 120, the node becomes 120 and the next call yields 121.
                if (BL.PM != null && BL.PM.GetLocalCounterNumber(newElementNode, ref res))
                {
                    SetNodeValue(newElementNode, res);
                }
                Trace.Log("______________________________________");
                Trace.Log("Use {0} : {1}", newElementNode.Name, res);
                Trace.Log("______________________________________");
            }
            return res;
        }

        /// <summary>
        /// Gets next transaction number
        /// </summary>
        /// <returns>Next transaction number</returns>
        public int GetNextTransNum()
        {
            // After wrapping, transaction numbers restart at the till's BillRcptRestartNum instead
            // of 1. BL.DB.Till is read when the arguments are built, so it must exist even when a
            // reused number ends up being returned.
            lock (_syncCounterDoc)
            {
                return GetNextNum(Training ? elementReuseTrainingTransNum : elementReuseTransNum, Training ? trainingTransNum : transNum, BL.DB.Till.BillRcptRestartNum);
            }
        }

        /// <summary>
        /// Gets next sale ticket number
        /// </summary>
        /// <returns>Next sale ticket number</returns>
        public int GetNextSaleTicketNum()
        {
            // Sale ticket numbers take the default restart value 1.
            lock (_syncCounterDoc)
            {
                return GetNextNum(Training ? elementTrainingReuseSaleTicketNum : elementReuseSaleTicketNum, Training ? trainingSaleTicketNum : saleTicketNum);
            }
        }

        /// <summary>
        /// Gets next treasury ticket number
        /// </summary>
        /// <returns>Next treasury ticket number</returns>
        public int GetNextTreasuryTicketNum()
        {
            // Treasury ticket numbers take the default restart value 1.
            lock (_syncCounterDoc)
            {
                return GetNextNum(Training ? elementTrainingReuseTreasuryTicketNum : elementReuseTreasuryTicketNum, Training ? trainingTreasuryTicketNum : treasuryTicketNum);
            }
        }

        /// <summary>
        /// Gets the reused transaction number
        /// </summary>
        /// <returns>The reused transaction number. int.MinValue if no reused value is present</returns>
        public int GetReusedTransNum()
        {
            // Consumes the lowest queued number and returns it without falling back to the
            // counter; the caller then owns that number, and int.MinValue means none was queued.
            if (Training)
                return GetReusedNum(elementReuseTrainingTransNum);
            else
                return GetReusedNum(elementReuseTransNum);
        }

        /// <summary>
        /// Gets next receipt number
        /// </summary>
        /// <returns>Next receipt number</returns>
        public int GetNextReceiptNum()
        {
            // Receipts restart at the same till restart number as transactions; BL.DB.Till must
            // exist here too.
            lock (_syncCounterDoc)
            {
                return GetNextNum(Training ? elementReuseTrainingReceiptNum : elementReuseReceiptNum, Training ? trainingReceiptNum : receiptNum, BL.DB.Till.BillRcptRestartNum);
            }
        }

        /// <summary>
        /// Gets reused receipt number
        /// </summary>
        /// <returns>The reused receipt number if there is one, otherwise int.MinValue</returns>
        public int GetReusedReceiptNum()
        {
            // Same consuming behaviour as GetReusedTransNum, for receipt numbers.
            if (Training)
                return GetReusedNum(elementReuseTrainingReceiptNum);
            else
                return GetReusedNum(elementReuseReceiptNum);
        }

        /// <summary>
        /// Gets next invoice number
        /// </summary>
        /// <returns>Next invoice number</returns>
        public int GetNextInvoiceNum()
        {
            // Invoice numbers take the default restart value 1.
            lock (_syncCounterDoc)
            {
                return GetNextNum(Training ? elementReuseTrainingInvoiceNum : elementReuseInvoiceNum, Training ? trainingInvoiceNum : invoiceNum);
            }
        }

        /// <summary>
        /// Gets reused invoice number
        /// </summary>
        /// <returns>The reused invoice number if there is one, otherwise int.MinValue</returns>
        public int GetReusedInvoiceNum()
        {
            // Same consuming behaviour as GetReusedTransNum, for invoice numbers.
            if (Training)
                return GetReusedNum(elementReuseTrainingInvoiceNum);
            else
                return GetReusedNum(elementReuseInvoiceNum);
        }

        /// <summary>
        /// Gets next daily closing number
        /// </summary>
        /// <param name="primary">True to generate a primary closing number</param>
        /// <returns>Next daily closing number</returns>
        public int GetNextDailyClosingNum(bool primary)
        {
            // Preallocates without moving the confirmed counter. Worked: primary counter 5;
            // last=5; next=6 in memory; prealloc saved as 6; counter restored to 5 and saved. It
            // returns 6, and calling again before confirming returns 6 again. Closing numbers do
            // not read the reuse lists.
            lock (_syncCounterDoc)
            {
                int last = GetNodeValue(primary ? primaryClosingNum : secondaryClosingNum);
                int next = GetNextNodeValue(primary ? primaryClosingNum : secondaryClosingNum, false);
                SetNodeValue(primary ? preallocPrimaryClosingNum : preallocSecondaryClosingNum, next);
                SetNodeValue(primary ? primaryClosingNum : secondaryClosingNum, last);
                return next;
            }
        }

        /// <summary>
        /// Confirms the daily closing number
        /// </summary>
        /// <param name="primary">True to generate a primary closing number</param>
        public void ConfirmDailyClosingNum(bool primary)
        {
            // Runs in two separately locked steps. With nothing pending (0) it does nothing, so a
            // second confirm is harmless. Worked: prealloc 6 makes the counter 6 and prealloc 0.
            var alloc = GetNodeValue(primary ? preallocPrimaryClosingNum : preallocSecondaryClosingNum);
            if (alloc > 0)
            {
                SetNodeValue(primary ? primaryClosingNum : secondaryClosingNum, alloc);
                SetNodeValue(primary ? preallocPrimaryClosingNum : preallocSecondaryClosingNum, 0);
            }
        }

        /// <summary>
        /// Saves the daily closing number so it can be reused
        /// </summary>
        /// <param name="oldClosingNum">Daily Closing Number</param>
        /// <param name="primary">True to reuse a primary closing number, otherwise false</param>
        public void ReuseDailyClosingNum(int oldClosingNum, bool primary)
        {
            // Queues the closing number in the primary or secondary reuse list; ReuseNum skips it
            // when the same value is already queued.
            lock (_syncCounterDoc)
            {
                ReuseNum(primary ? elementReusePrimaryClosingNum : elementReuseSecondaryClosingNum, oldClosingNum);
            }
        }

        /// <summary>
        /// Gets next withdrawal number
        /// </summary>
        /// <returns>Next withdrawal number</returns>
        public int GetNextWithdrawalNum()
        {
            // Saves immediately and wraps after 99999 to 1; withdrawals have no reuse list.
            return GetNextNodeValue(withdrawalNum);
        }

        /// <summary>
        /// Gets next pre-print number
        /// </summary>
        /// <returns>Next pre-print number</returns>
        public int GetNextPrePrintNum()
        {
            // Same increment, save and wrap as withdrawals; Reset sets this counter back to 0.
            return GetNextNodeValue(prePrintNum);
        }

        /// <summary>
        /// Gets next expense notes number
        /// </summary>
        /// <returns>Next expense notes number</returns>
        public int GetNextExpNoteNum()
        {
            // Same increment, save and wrap as withdrawals; Reset sets this counter back to 0.
            return GetNextNodeValue(expNoteNum);
        }

        /// <summary>
        /// Gets the last license error occurrence
        /// </summary>
        /// <returns>Last occurence</returns>
        public DateTime? GetLicenseErrorDate()
        {
            // The stored value counts days from 1970-01-01; 0 means no error date and yields null.
            int counterValue = GetNodeValue(licenseErrorDate);
            return counterValue == 0 ? default(DateTime?) : new DateTime(1970, 1, 1).AddDays(counterValue);
        }

        /// <summary>
        /// Sets the last license error date
        /// </summary>
        /// <param name="value">Last license error date</param>
        public void SetLicenseErrorDate(DateTime? value)
        {
            // The cast drops any fraction of a day, so the time of day is lost; null stores 0. A
            // date of exactly 1970-01-01 also stores 0 and reads back as null.
            SetNodeValue(licenseErrorDate, value.HasValue ? (int)value.Value.Subtract(new DateTime(1970, 1, 1)).TotalDays : 0);
        }

        /// <summary>
        /// Saves the counters value so it can be reused
        /// </summary>
        /// <param name="element">Element name</param>
        /// <param name="number">The value to be reused</param>
        private void ReuseNum(string element, int number)
        {
            // Adds one reuse entry unless the same value is already queued, then saves; a
            // duplicate is only traced, so a number can be queued once per list.
            lock (_syncCounterDoc)
            {
                // Worked: element REUSE-RECEIPT-NUM and number 42 give
                // /COUNTERS[REUSE-RECEIPT-NUM='42'], which matches the root when any such child
                // has the text 42. The comparison is on text, so an entry "042" would not match.
                XmlNode newNode = doc.SelectSingleNode($@"/COUNTERS[{element}='{number}']");
                if (newNode == null)
                {
                    newNode = doc.CreateElement(element, "");
                    newNode.InnerText = number.ToString();
                    // The trace and append need the root; Save runs in either case.
                    if (doc.DocumentElement != null)
                    {
                        Trace.Trc("Local counters: Save {0}={1} for future reuse", element, number);
                        doc.DocumentElement.AppendChild(newNode);
                    }
                    Save();
                }
                else
                {
                    Trace.Trc("Local counters: Cannot reuse {0}={1}, value already present", element, number);
                }
            }
        }

        /// <summary>
        /// Saves the transaction counter so it can be reused
        /// </summary>
        /// <param name="oldTransNum">Transaction number</param>
        [Obsolete("Please use Transaction.ReuseDocumentNumbers")]
        public void ReuseTransNum(int oldTransNum)
        {
            lock (_syncCounterDoc)
            {
                // Picks the training or real transaction reuse list from the current Training
                // flag.
                ReuseNum(Training ? elementReuseTrainingTransNum : elementReuseTransNum, oldTransNum);
            }
        }

        /// <summary>
        /// Saves the sale ticket counter so it can be reused
        /// </summary>
        /// <param name="reusableNumber">Sale ticket number</param>
        [Obsolete("Please use Transaction.ReuseDocumentNumbers")]
        internal void ReuseSaleTicketNum(int reusableNumber)
        {
            lock (_syncCounterDoc)
            {
                // Picks the training or real sale ticket reuse list.
                ReuseNum(Training ? elementTrainingReuseSaleTicketNum : elementReuseSaleTicketNum, reusableNumber);
            }
        }

        /// <summary>
        /// Saves the treasury ticket counter so it can be reused
        /// </summary>
        /// <param name="reusableNumber">Treasury ticket number</param>
        [Obsolete("Please use Transaction.ReuseDocumentNumbers")]
        internal void ReuseTreasuryTicketNum(int reusableNumber)
        {
            lock (_syncCounterDoc)
            {
                // Picks the training or real treasury ticket reuse list.
                ReuseNum(Training ? elementTrainingReuseTreasuryTicketNum : elementReuseTreasuryTicketNum, reusableNumber);
            }
        }

        /// <summary>
        /// Saves the receipt counter so it can be reused
        /// </summary>
        /// <param name="oldReceiptNum">Receipt number</param>
        public void ReuseReceiptNum(int oldReceiptNum)
        {
            lock (_syncCounterDoc)
            {
                // Picks the training or real receipt reuse list; the receipt is queued for
                // GetNextReceiptNum.
                ReuseNum(Training ? elementReuseTrainingReceiptNum : elementReuseReceiptNum, oldReceiptNum);
            }
        }

        /// <summary>
        /// Save the invoice counter so it can be reused
        /// </summary>
        /// <param name="oldInvoiceNum">Invoice number</param>
        public void ReuseInvoiceNum(int oldInvoiceNum)
        {
            lock (_syncCounterDoc)
            {
                // Picks the training or real invoice reuse list.
                ReuseNum(Training ? elementReuseTrainingInvoiceNum : elementReuseInvoiceNum, oldInvoiceNum);
            }
        }

        /// <summary>
        /// Gets/sets the last transaction number
        /// </summary>
        public int LastTransNum
        {
            get
            {
                // Returns the last issued value, not the next one; the setter saves at once and
                // makes the next issued number value + 1, unless a reused number is queued.
                return GetNodeValue(Training ? trainingTransNum : transNum);
            }
            set
            {
                SetNodeValue(Training ? trainingTransNum : transNum, value);
            }
        }

        /// <summary>
        /// Gets/sets the last sale ticket number
        /// </summary>
        public int LastSaleTicketNum
        {
            get
            {
                // Training selects the training node, as for LastTransNum.
                return GetNodeValue(Training ? trainingSaleTicketNum : saleTicketNum);
            }
            set
            {
                SetNodeValue(Training ? trainingSaleTicketNum : saleTicketNum, value);
            }
        }

        /// <summary>
        /// Gets/sets the last treasury ticket number
        /// </summary>
        public int LastTreasuryTicketNum
        {
            get
            {
                // Training selects the training node, as for LastTransNum.
                return GetNodeValue(Training ? trainingTreasuryTicketNum : treasuryTicketNum);
            }
            set
            {
                SetNodeValue(Training ? trainingTreasuryTicketNum : treasuryTicketNum, value);
            }
        }

        /// <summary>
        /// Gets/sets the last pre-print number
        /// </summary>
        public int LastPrePrintNum
        {
            get
            {
                // Pre-print numbers have no training variant.
                return GetNodeValue(prePrintNum);
            }
            set
            {
                SetNodeValue(prePrintNum, value);
            }
        }

        /// <summary>
        /// Gets/sets the last expense notes number
        /// </summary>
        public int LastExpNoteNum
        {
            get
            {
                return GetNodeValue(expNoteNum);
            }
            set
            {
                SetNodeValue(expNoteNum, value);
            }
        }

        /// <summary>
        /// Gets/sets the last receipt number
        /// </summary>
        public int LastReceiptNum
        {
            get
            {
                // Training selects the training node; the next receipt number becomes value + 1.
                return GetNodeValue(Training ? trainingReceiptNum : receiptNum);
            }
            set
            {
                SetNodeValue(Training ? trainingReceiptNum : receiptNum, value);
            }
        }

        /// <summary>
        /// Gets/sets the last invoice number
        /// </summary>
        public int LastInvoiceNum
        {
            get
            {
                // Training selects the training node; the next invoice number becomes value + 1.
                return GetNodeValue(Training ? trainingInvoiceNum : invoiceNum);
            }
            set
            {
                SetNodeValue(Training ? trainingInvoiceNum : invoiceNum, value);
            }
        }

        /// <summary>
        /// Gets/sets the last withdrawal number
        /// </summary>
        public int LastWithdrawalNum
        {
            get
            {
                return GetNodeValue(withdrawalNum);
            }
            set
            {
                SetNodeValue(withdrawalNum, value);
            }
        }

        /// <summary>
        /// Gets/sets the last primary closing number
        /// </summary>
        public int LastPrimaryClosingNum
        {
            get
            {
                // Reads the confirmed closing number only; a pending preallocated value is not
                // included.
                return GetNodeValue(primaryClosingNum);
            }
            set
            {
                SetNodeValue(primaryClosingNum, value);
            }
        }

        /// <summary>
        /// Gets/sets the last secondary closing number
        /// </summary>
        public int LastSecondaryClosingNum
        {
            get
            {
                return GetNodeValue(secondaryClosingNum);
            }
            set
            {
                SetNodeValue(secondaryClosingNum, value);
            }
        }

        /// <summary>
        /// Gets the last signature
        /// </summary>
        public string LastSignature
        {
            get
            {
                lock (_syncCounterDoc)
                {
                    // Text shorter than 10 characters, such as the initial "0", reads as an empty
                    // signature; the other signature getters use the same rule.
                    return lastSignature.InnerText.Length < 10 ? "" : lastSignature.InnerText;
                }
            }
        }

        /// <summary>
        /// Sets last signature
        /// </summary>
        /// <param name="transaction">Current transaction</param>
        internal void SetLastSignature(Transaction transaction)
        {
            lock (_syncCounterDoc)
            {
                // Stores the signature, then records SignatureTransNum in one of three nodes. Any
                // payment of type Movements selects the movements node; otherwise a negative total
                // selects the credit-note node; otherwise the normal node. Worked: total -12.50
                // with no movements payment updates the credit-note node.
                lastSignature.InnerText = transaction.Signature;
                bool hasMovements = false;
                foreach (TransPayment p in transaction.GetItems(typeof(TransPayment), true))
                {
                    if (p.Data.Type == DbPayment.PaymentType.Movements)
                        hasMovements = true;
                }

                if (hasMovements)
                    lastExtSignatureTransNum.InnerText = transaction.SignatureTransNum.ToString();
                else if (transaction.Total < 0) // retreat to avoid gaps in the sequence
                    lastSignatureCreditNoteNum.InnerText = transaction.SignatureTransNum.ToString();
                else lastSignatureTransNum.InnerText = transaction.SignatureTransNum.ToString();
                // The signature and its number are written in one Save.
                Save();
            }
        }

        /// <summary>
        /// Last signature number of the transaction's document kind, chosen as SetLastSignature
        /// stores it: movements payments, credit notes (negative total) or normal documents.
        /// docType is the document code signed with it: NC for credit notes, FAC otherwise.
        /// </summary>
        internal int GetSignatureTransNum(Transaction transaction, out string docType)
        {
            lock (_syncCounterDoc)
            {
                bool hasMovements = false;
                foreach (TransPayment p in transaction.GetItems(typeof(TransPayment), true))
                {
                    if (p.Data.Type == DbPayment.PaymentType.Movements)
                        hasMovements = true;
                }
                // Movements take precedence over the sign of the total, so a negative movements
                // transaction reads the movements node while docType is still NC.
                XmlNode node = hasMovements ? lastExtSignatureTransNum : transaction.Total < 0 ? lastSignatureCreditNoteNum : lastSignatureTransNum;
                docType = transaction.Total < 0 ? "NC" : "FAC";
                int num;
                // Empty or non-numeric text yields 0 instead of throwing.
                return int.TryParse(node.InnerText, out num) ? num : 0;
            }
        }

        /// <summary>
        /// This will store the signature of the transaction regarding if it is a normal transaction or an movements transaction
        /// </summary>
        internal void SetLastSignature(string signature, decimal transactionAmount, int signatureTransNum, bool isExtBilledTransaction = false)
        {
            // The caller passes the movements flag instead of having the payments inspected; the
            // precedence is the same as in the Transaction overload.
            lock (_syncCounterDoc)
            {
                lastSignature.InnerText = signature;
                if (isExtBilledTransaction)
                    lastExtSignatureTransNum.InnerText = signatureTransNum.ToString();
                else if (transactionAmount < 0) // retreat to avoid gaps in the sequence
                    lastSignatureCreditNoteNum.InnerText = signatureTransNum.ToString();
                else lastSignatureTransNum.InnerText = signatureTransNum.ToString();
                Save();
            }
        }

        /// <summary>
        /// Gets/sets the last pre-print signature
        /// </summary>
        public string LastPrePrintSignature
        {
            get
            {
                lock (_syncCounterDoc)
                {
                    return lastPrePrintSignature.InnerText.Length < 10 ? "" : lastPrePrintSignature.InnerText;
                }
            }
            set
            {
                lock (_syncCounterDoc)
                {
                    // ResetLastSignatures passes null here to clear the value.
                    lastPrePrintSignature.InnerText = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Gets/sets the last total signature
        /// </summary>
        public string LastTotalSignature
        {
            get
            {
                lock (_syncCounterDoc)
                {
                    return lastTotalSignature.InnerText.Length < 10 ? "" : lastTotalSignature.InnerText;
                }
            }
            set
            {
                lock (_syncCounterDoc)
                {
                    lastTotalSignature.InnerText = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Gets/sets the last reprint signature
        /// </summary>
        public string LastRePrintSignature
        {
            get
            {
                lock (_syncCounterDoc)
                {
                    return lastRePrintSignature.InnerText.Length < 10 ? "" : lastRePrintSignature.InnerText;
                }
            }
            set
            {
                lock (_syncCounterDoc)
                {
                    lastRePrintSignature.InnerText = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Gets/sets the last invoice signature
        /// </summary>
        public string LastInvoiceSignature
        {
            get
            {
                lock (_syncCounterDoc)
                {
                    return lastInvoiceSignature.InnerText.Length < 10 ? "" : lastInvoiceSignature.InnerText;
                }
            }
            set
            {
                lock (_syncCounterDoc)
                {
                    lastInvoiceSignature.InnerText = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Gets/sets the last log signature
        /// </summary>
        public string LastLogSignature
        {
            get
            {
                lock (_syncCounterDoc)
                {
                    return lastLogSignature.InnerText.Length < 10 ? "" : lastLogSignature.InnerText;
                }
            }
            set
            {
                lock (_syncCounterDoc)
                {
                    lastLogSignature.InnerText = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Last local log entry id
        /// </summary>
        public int LastLogId
        {
            get
            {
                try
                {
                    // A stored value beyond int range, e.g. "3000000000", is traced and read as 0;
                    // other parse errors are not caught and propagate.
                    return GetNodeValue(lastLogId);
                }
                catch (OverflowException)
                {
                    Trace.Trc("Incoerent value in LAST-LOG-ID {0} reset to 0", lastLogId.InnerText);
                    return 0;
                }
            }
            set
            {
                SetNodeValue(lastLogId, value);
            }
        }

        /// <summary>
        /// Gets/sets the last expense notes signature
        /// </summary>
        public string LastExpNoteSignature
        {
            get
            {
                lock (_syncCounterDoc)
                {
                    return lastExpNoteSignature.InnerText.Length < 10 ? "" : lastExpNoteSignature.InnerText;
                }
            }
            set
            {
                lock (_syncCounterDoc)
                {
                    lastExpNoteSignature.InnerText = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Resets last signatures to "" in the counters file
        /// </summary>
        internal void ResetLastSignatures()
        {
            // lastSignature is written without its own Save, but each of the following setters
            // saves the whole document, so the change reaches the file on the next line. The
            // signature-number nodes are left unchanged.
            lastSignature.InnerText = null;
            LastExpNoteSignature = null;
            LastInvoiceSignature = null;
            LastLogSignature = null;
            LastPrePrintSignature = null;
            LastRePrintSignature = null;
            LastTotalSignature = null;
        }

        /// <summary>
        /// Gets next variable barcode counter
        /// </summary>
        /// <returns>Next variable barcode counter</returns>
        public int GetNextVariableBarcodeCounter()
        {
            // Stored as "count;ddMMyyyy". Worked: "41;" plus today's date gives 42; a count of 999
            // today wraps to 0; an earlier day restarts at 0 with today's date. The initial "0"
            // has no ';', so it is replaced by "0;" with today's date and 0 is returned.
            int result = 0;
            // The default date covers stored text that lacks the two parts.
            DateTime date = DateTime.Now.Date;
            lock (_syncCounterDoc)
            {
                string[] parts = variableBarcodeNum.InnerText?.Split(';');
                if (parts?.Length == 2)
                {
                    _ = int.TryParse(parts[0], out result);
                    // A failed parse leaves date at DateTime.MinValue, which is not today, so the
                    // count restarts at 0.
                    _ = DateTime.TryParseExact(parts[1], "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
                    if (date == DateTime.Now.Date)
                        result = (result + 1) % 1000;
                    else
                    {
                        result = 0;
                        date = DateTime.Now.Date;
                    }
                }
                // The new count is saved before it is returned.
                variableBarcodeNum.InnerText = $"{result};{date:ddMMyyyy}";
                Save();
            }
            return result;
        }

        /// <summary>
        /// Gets/sets the last bookkeping date for non fiscal system
        /// </summary>
        public DateTime LastBookkeepingDate
        {
            get
            {
                lock (_syncCounterDoc)
                {
                    try
                    {
                        // Text that does not parse, such as the initial "0", returns
                        // BL.SystemTime; that fallback is not written back.
                        return Convert.ToDateTime(lastBookDate.InnerText, DateTimeFormatInfo.InvariantInfo);
                    }
                    catch (Exception)
                    {
                        return BL.SystemTime;
                    }
                }
            }
            set
            {
                lock (_syncCounterDoc)
                {
                    // Only the date part is stored; the time of day is lost.
                    lastBookDate.InnerText = value.ToString("yyyy-MM-dd",
                                                            DateTimeFormatInfo.InvariantInfo);
                    Save();
                }
            }
        }

        /// <summary>
        /// Gets/sets the last progressive register counter
        /// </summary>
        public decimal LastProgressiveAmount
        {
            get
            {
                lock (_syncCounterDoc)
                {
                    // The initial "0" reads as 0; text that is not a number throws.
                    return Convert.ToDecimal(lastProgressiveAmount.InnerText, NumberFormatInfo.InvariantInfo);
                }
            }
            set
            {
                lock (_syncCounterDoc)
                {
                    // The invariant format keeps two to six decimals, e.g. 1234.5 becomes
                    // "1234.50" and 0.1234567 becomes "0.123457".
                    lastProgressiveAmount.InnerText = value.ToString("########0.00####",
                                                            NumberFormatInfo.InvariantInfo);
                    Save();
                }
            }
        }

        /// <summary>
        /// Gets the selected shared counter value
        /// </summary>
        /// <param name="counterID">Counter ID</param>
        /// <returns>Last value</returns>
        public bool GetSharedCounterValue(int counterID, out int counterValue)
        {
            lock (_syncCounterDoc)
            {
                // A missing counter is created holding "0" but not saved. Convert.ToInt32 throws
                // if the string overload of SaveSharedCounterValue stored non-numeric text.
                XmlNode counterNode = GetNode(elementSharedCounter + counterID.ToString());
                counterValue = Convert.ToInt32(counterNode.InnerText);
                XmlAttribute onlineAttribute = null;
                if (counterNode.Attributes != null)
                    onlineAttribute = counterNode.Attributes["online"];
                // Returns true only when an "online" attribute exists and its lower-cased text is
                // not "true", i.e. the last save passed online=false. A new node has no attribute
                // and returns false.
                if (onlineAttribute != null && onlineAttribute.InnerText.ToLower() != "true")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Gets the selected shared counter value
        /// </summary>
        /// <param name="counterID">Counter ID</param>
        /// <param name="counterValue">Last value</param>
        public bool GetSharedCounterValue(int counterID, out string counterValue)
        {
            lock (_syncCounterDoc)
            {
                XmlNode counterNode = GetNode(elementSharedCounter + counterID.ToString());
                // Returns the raw text, so values stored by either save overload can be read; the
                // return value follows the same online rule.
                counterValue = counterNode.InnerText;
                XmlAttribute onlineAttribute = null;
                if (counterNode.Attributes != null)
                    onlineAttribute = counterNode.Attributes["online"];
                if (onlineAttribute != null && onlineAttribute.InnerText.ToLower() != "true")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Saves the shared counter last value
        /// </summary>
        /// <param name="counterID">Counter ID</param>
        /// <param name="lastValue">Last value</param>
        public void SaveSharedCounterValue(int counterID, int lastValue, bool online)
        {
            lock (_syncCounterDoc)
            {
                Trace.Log("Save shared counter with ID = {0}, Last Value = {1}, Online = {2}", counterID, lastValue, online);
                string counterName = elementSharedCounter + counterID.ToString();
                // The node is created if missing, and the Save below writes it with the new value.
                XmlNode counterNode = GetNode(counterName);
                counterNode.InnerText = lastValue.ToString();
                if (counterNode.Attributes != null)
                {
                    XmlAttribute onlineAttribute = counterNode.Attributes["online"];
                    if (onlineAttribute == null)
                    {
                        onlineAttribute = doc.CreateAttribute("online");
                        counterNode.Attributes.Append(onlineAttribute);
                    }
                    // bool.ToString writes "True" or "False", which the getters compare after
                    // ToLower.
                    onlineAttribute.InnerText = online.ToString();
                }
                Save();
            }
        }

        /// <summary>
        /// Saves the shared counter last value
        /// </summary>
        /// <param name="counterID">Counter ID</param>
        /// <param name="lastValue">Last value</param>
        public void SaveSharedCounterValue(int counterID, string lastValue, bool online)
        {
            lock (_syncCounterDoc)
            {
                Trace.Log("Save shared counter with ID = {0}, Last Value = {1}, Online = {2}", counterID, lastValue, online);
                string counterName = elementSharedCounter + counterID.ToString();
                XmlNode counterNode = GetNode(counterName);
                // The string is stored as given; the int getter can only read it back if it is
                // numeric.
                counterNode.InnerText = lastValue;
                if (counterNode.Attributes != null)
                {
                    XmlAttribute onlineAttribute = counterNode.Attributes["online"];
                    if (onlineAttribute == null)
                    {
                        onlineAttribute = doc.CreateAttribute("online");
                        counterNode.Attributes.Append(onlineAttribute);
                    }
                    onlineAttribute.InnerText = online.ToString();
                }
                Save();
            }
        }

        /// <summary>
        /// Gets/sets printer's NVM bitmap (logos, etc) list
        /// </summary>
        public string PrinterBitmapsList
        {
            get
            {
                lock (_syncCounterDoc)
                {
                    // An unset list reads as "0", because GetNode creates the node with that text;
                    // the new node is saved with the next Save.
                    XmlNode node = GetNode(elementPrinterBitmapsList);
                    Trace.Log("Printer bitmaps list={0}", node.InnerText);
                    return node.InnerText;
                }
            }
            set
            {
                lock (_syncCounterDoc)
                {
                    Trace.Log("Save Printer bitmaps list={0}", value);
                    GetNode(elementPrinterBitmapsList).InnerText = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Saves the counters file
        /// </summary>
        public void Save()
        {
            // Without a file name nothing is written and no signature is queued.
            if (string.IsNullOrWhiteSpace(fileName))
                return;
            lock (_syncSaveCounterDoc)
            {
                // Up to five attempts. The loop exits early only after a successful write while
                // BL.DB.SystemParameters is not null; when it is null, each pass writes the file
                // again and no signature task is queued.
                for (int retry = 0; retry < 5; retry++)
                {
                    try
                    {
                        // Writes the whole document, so every in-memory change, including unsaved
                        // transaction item IDs, reaches the file here.
                        doc.Save(fileName);
                        if (BL.DB.SystemParameters != null)
                        {
                            // The signature is written on a pool thread after Save returns; see
                            // CreateSignatureFile.
                            ThreadPool.QueueUserWorkItem(
                             status => { CreateSignatureFile(); });
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Each failure is logged with its attempt number; after five failures Save
                        // returns without error, and the changed values remain only in memory.
                        Trace.LogException(ex, $"Retry={retry}", false);
                    }
                }
            }
        }
    }
}
