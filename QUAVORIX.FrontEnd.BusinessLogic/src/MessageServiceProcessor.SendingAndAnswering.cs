using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Messages this till sends to the other tills, and the answers to their synchronous requests.
    /// </summary>
    public partial class MessageServiceProcessor
    {
        /// <summary>Separates the XML header of a message from the data that follows it.</summary>
        internal const string XmlSplitter = xmlSplitter;

        public string LocalIPAddress
        {
            get { return MS.LocalIPAddress; }
        }

        private static string Message(string rootName, params object[] namesAndValues)
        {
            var writer = new XmlStringWriter();
            writer.WriteStartElement(rootName);
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                writer.WriteElement((string)namesAndValues[i], namesAndValues[i + 1]);
            writer.WriteEndElement();
            return writer.ToString();
        }

        #region Sending

        /// <summary>Sends the message to the till and waits for its answer; false when it does not come.</summary>
        public bool SendCustomSynchronousMessage(string message, string destinationIpAddress, int timeout, out string answer)
        {
            return MS.SendSynchronousMessage(message, out answer, destinationIpAddress, timeout, false);
        }

        /// <summary>Announces this till to the network now, without waiting for the registration interval.</summary>
        public void SendRegistrationMessageImmediate()
        {
            MS.SendBroadcast("<register-node>" + MS.XmlNodeInfo + "</register-node>");
        }

        /// <summary>
        /// Asks the till to start (or stop) a table synchronization with this one. When it is
        /// busy, answer names the till it is synchronizing with.
        /// </summary>
        public StartStopTableSynchronizationResults StartStopTableSynchronization(string destinationIpAddress, bool start, out string answer)
        {
            string message = Message("start-stop-syncronization", "start", start, "description", $"Till {BL.DB.Till.Code}, IP {LocalIPAddress}");
            if (!SendCustomSynchronousMessage(message, destinationIpAddress, tableRequestTimeout, out answer) || string.IsNullOrEmpty(answer))
                return StartStopTableSynchronizationResults.CommunicationFailure;
            var doc = new XmlDocument();
            doc.LoadXml(answer);
            string result = doc.DocumentElement?.SelectSingleNode("result")?.InnerText;
            answer = doc.DocumentElement?.SelectSingleNode("description")?.InnerText ?? "";
            if (result == "ok")
                return StartStopTableSynchronizationResults.SyncOK;
            return result == "skipped" ? StartStopTableSynchronizationResults.SyncSkipped : StartStopTableSynchronizationResults.DestinationTillBusy;
        }

        /// <summary>The local database timestamp of the till; MinValue when it does not answer.</summary>
        private DateTime GetLocalDbTimestamp(string ipAddress)
        {
            if (!SendCustomSynchronousMessage(Message("get-local-db-timestamp"), ipAddress, tableRequestTimeout, out string answer) || string.IsNullOrEmpty(answer))
                return DateTime.MinValue;
            var doc = new XmlDocument();
            doc.LoadXml(answer);
            string value = doc.DocumentElement?.SelectSingleNode("timestamp")?.InnerText;
            if (string.IsNullOrEmpty(value))
                return DateTime.MinValue;
            return XmlConvert.ToDateTime(value, new[] { "yyyyMMddTHHmmss.fff", "yyyyMMddTHHmmss", "yyyyMMdd" });
        }

        /// <summary>Asks the till to send its local database to this one.</summary>
        private void GetLocalDb(string ipAddress)
        {
            MS.SendMessage(Message("get-local-db"), "get-local-db", ipAddress, MSPNodeType.Any, false);
        }

        public void SendSharedCounterValue(int counterID, int lastValue, bool online)
        {
            MS.SendBroadcast(Message("set-shared-counter", "counter-id", counterID, "last-value", lastValue, "online", online));
        }

        public void SendPriceModification(int articleID, int pricelevelID, decimal newPrice)
        {
            MS.SendBroadcast(Message("change-article-price", "article-id", articleID, "pricelevel-id", pricelevelID, "new-price", XmlConvert.ToString(newPrice)));
        }

        public void SendBarcodeAssociation(DbBarcode barcode)
        {
            MS.SendBroadcast(Message("barcode-association", "barcode", barcode.Barcode, "article-code", barcode.ArticleCode));
        }

        public void SendPasswordModification(int operatorID, string newCode, DateTime? newExpiryDate)
        {
            MS.SendBroadcast(Message("change-operator-code", "operator-id", operatorID, "new-code", newCode,
                "new-expiry-date", newExpiryDate?.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)));
        }

        public void SendPasswordFailureRetry(int operatorID, int failureRetries, DateTime failureDate)
        {
            MS.SendBroadcast(Message("password-failure-retry", "operator-id", operatorID, "passwd-failure-retry", failureRetries,
                "last-passwd-failure-date", failureDate.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>Asks the tills of this shop to run a connect-and-send too.</summary>
        public void NotifyConnectSend(bool doNotDial, bool hideErrorMessages, bool checkNewVersion)
        {
            string message = Message("connect-and-send", "do-not-dial", doNotDial, "hide-error-messages", hideErrorMessages, "check-new-version", checkNewVersion);
            foreach (MessageQueueManager queue in ActiveQueues.Where(q => q.ShopID == BL.DB.Shop.ID))
                MS.SendMessage(message, "connect-and-send", queue.DestinationIpAddress, MSPNodeType.Any, false);
        }

        /// <summary>
        /// Asks the tills sharing the invoice counter (or the shop) for their last invoice; true
        /// with the highest number when one has it.
        /// </summary>
        public bool SearchLastInvoice(int invoiceCounterID, int shopID, out int lastInvoiceNum, out DateTime lastInvoiceBookkeepingDate)
        {
            lastInvoiceNum = 0;
            lastInvoiceBookkeepingDate = DateTime.MinValue;
            bool found = false;
            string message = Message("search-last-invoice", "invoice-counter-id", invoiceCounterID, "shop-id", shopID);
            foreach (MessageQueueManager queue in ActiveQueues)
            {
                if (!SendCustomSynchronousMessage(message, queue.DestinationIpAddress, 10000, out string answer) || string.IsNullOrEmpty(answer))
                    continue;
                var doc = new XmlDocument();
                doc.LoadXml(answer);
                XmlElement root = doc.DocumentElement;
                if (!SafeConvert.ToBoolean(root?.SelectSingleNode("found")?.InnerText))
                    continue;
                int num = SafeConvert.ToInt32(root.SelectSingleNode("last-invoice-num")?.InnerText);
                if (!found || num > lastInvoiceNum)
                {
                    lastInvoiceNum = num;
                    lastInvoiceBookkeepingDate = DateTime.ParseExact(root.SelectSingleNode("last-invoice-bookkeeping-date").InnerText, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    found = true;
                }
            }
            return found;
        }

        /// <summary>The till's transactions file (gzipped), offline ones too when asked; null when it does not answer.</summary>
        public byte[] GetTransactions(string ipAddress, bool offlineTransactions)
        {
            if (!SendCustomSynchronousMessage(Message("get-transactions-file", "offline", offlineTransactions), ipAddress, 5 * 60 * 1000, out string answer) || string.IsNullOrEmpty(answer))
                return null;
            return Convert.FromBase64String(answer);
        }

        /// <summary>
        /// The shifts of this till's shifts file together with those the tills of this shop
        /// report; a shift known several times is listed once.
        /// </summary>
        public DbShift[] GetAllShifts()
        {
            var shifts = new List<DbShift>(BL.DB.LoadShiftFile(false).Shifts);
            foreach (MessageQueueManager queue in ActiveQueues.Where(q => q.ShopID == BL.DB.Shop.ID))
            {
                if (!SendCustomSynchronousMessage(Message("get-all-shifts"), queue.DestinationIpAddress, 10000, out string answer) || string.IsNullOrEmpty(answer))
                    continue;
                ShiftInfos remote = Serializator.DeserializeString<ShiftInfos>(answer);
                foreach (DbShift shift in remote?.Shifts ?? new DbShift[0])
                {
                    if (!shifts.Any(s => s.TillID == shift.TillID && s.ShopID == shift.ShopID && s.OperatorID == shift.OperatorID && s.Level == shift.Level && s.OpeningDate == shift.OpeningDate))
                        shifts.Add(shift);
                }
            }
            return shifts.ToArray();
        }

        #endregion

        #region Answering

        private void ProcessStartStopSynchronization(XmlDocument doc, out string answer)
        {
            XmlElement root = doc.DocumentElement;
            bool start = SafeConvert.ToBoolean(root.SelectSingleNode("start")?.InnerText);
            string description = root.SelectSingleNode("description")?.InnerText ?? "";
            SuspensionsManager suspensions = BL.DBM.Suspensions;
            string result;
            string busyWith = "";
            if (suspensions == null)
                result = "skipped";
            else if (start)
            {
                busyWith = suspensions.StartTableSynchronization(description);
                result = busyWith == "ok" ? "ok" : "busy";
            }
            else
            {
                suspensions.StopTableSynchronization(description, true);
                result = "ok";
            }
            answer = Message("start-stop-syncronization-result", "result", result, "description", result == "busy" ? busyWith : "");
        }

        /// <summary>Removes the local tables the other till has deleted, except the one being worked on.</summary>
        private string ProcessDeletedTablesList(string currentTableGuid, string currentTableCode, XmlDocument doc)
        {
            SuspensionsManager suspensions = BL.DBM.Suspensions;
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("deleted"))
            {
                string fileName = Path.Combine(suspensions.tablesRoot, Path.GetFileName(node.InnerText));
                if (!File.Exists(fileName))
                    continue;
                DbSuspendedTable table = suspensions.ConvertFileNameToSuspendedTable(fileName);
                if (table == null || table.GUID == currentTableGuid)
                {
                    Trace.Trc("Deleted table {0} kept, it is in use ({1})", node.InnerText, currentTableCode);
                    continue;
                }
                suspensions.ClearSuspendTable(table, true, "ProcessDeletedTablesList");
            }
            return "<ok />";
        }

        private void ProcessShiftDeleteNotification(XmlDocument doc)
        {
            int tillID = SafeConvert.ToInt32(doc.DocumentElement.SelectSingleNode("till-id")?.InnerText);
            if (tillID == 0)
                return;
            BL.DB.RemoveTillShiftsFromFile(tillID);
            BL.DB.DeleteLocalShiftsTillIds?.Remove(tillID);
        }

        private void ProcessConnectSend(XmlDocument doc, out string answer, Transaction transaction)
        {
            XmlElement root = doc.DocumentElement;
            bool doNotDial = SafeConvert.ToBoolean(root.SelectSingleNode("do-not-dial")?.InnerText);
            bool checkNewVersion = SafeConvert.ToBoolean(root.SelectSingleNode("check-new-version")?.InnerText);
            BL.DBM.ConnectAndSend(BL, ref transaction, BL.DB.SystemParameters?.TimeZoneID, doNotDial, checkNewVersion, false, false);
            answer = "<ok />";
        }

        /// <summary>Prints a job another till sent to this printer server.</summary>
        private void ProcessPrint(XmlDocument doc, out string answer)
        {
            XmlElement root = doc.DocumentElement;
            string message = "";
            bool success = true;
            try
            {
                BL.CoordinEvent(BLogic.BLogicEvents.PrintJob, root.SelectSingleNode("printer-ini")?.InnerText, root.SelectSingleNode("print-job")?.InnerText);
            }
            catch (Exception ex)
            {
                success = false;
                message = ex.Message;
            }
            answer = Message("print-result", "success", success, "message", message);
        }

        /// <summary>The customer of the current sale on this till.</summary>
        private string ProcessCurrentSuCustomer(Transaction transaction)
        {
            var customer = transaction?.Customer;
            return Message("current-su-customer", "customer-id", customer?.Data?.ID ?? 0, "till-id", BL.DB.Till.ID,
                "operator-id", BL.CurrentOperator?.ID ?? 0, "suspended", !string.IsNullOrEmpty(transaction?.SuspendedCardNum));
        }

        /// <summary>Opens a shift for the operator another till asked for.</summary>
        private void ProcessOpenNewShift(XmlDocument doc, out string answer)
        {
            int operatorID = SafeConvert.ToInt32(doc.DocumentElement.SelectSingleNode("operator-id")?.InnerText);
            bool ok = BL.CheckOpening(operatorID, true, out DbShift shift);
            answer = Message("open-new-shift-result", "success", ok, "shift", shift == null ? null : new Serializator().SerializeToString(shift));
        }

        /// <summary>
        /// Stores the drawer count the Admin made on one of the shifts (the shift, with its count,
        /// follows the header) as the till stores its own counts, unless it is only to be validated;
        /// the answer tells whether it was stored and carries the shift back.
        /// </summary>
        private void ProcessDrawerCount(XmlDocument doc, string data, out string answer)
        {
            DbShift shift = Serializator.DeserializeString<DbShift>(data);
            bool save = shift != null && !SafeConvert.ToBoolean(doc.DocumentElement.SelectSingleNode("validation-only")?.InnerText);
            if (save)
                BL.DB.ChangeShiftAndSerialize(ref shift, false, File.Exists(BL.DB.ShiftsOpenOfflineFile));
            answer = Message("drawer-count-result", "executed", save) + (save ? xmlSplitter + Serializator.SerializeString(shift) : "");
        }

        /// <summary>
        /// Lets this till's plug-ins customize the drawer count of the shift the Admin sent (after the
        /// header, which names the count's type), as they do for the till's own counts; the shift is
        /// sent back.
        /// </summary>
        private void ProcessDrawerCountCustomizeParameters(XmlDocument doc, string data, out string answer)
        {
            DbShift shift = Serializator.DeserializeString<DbShift>(data);
            var type = (BLogic.DrawerCountType)SafeConvert.ToInt32(doc.DocumentElement.SelectSingleNode("drawer-count-type")?.InnerText);
            BL.PM.CustomizeDrawerCountParameters(shift, BL.InitializeParameter(shift, null, type));
            answer = Serializator.SerializeString(shift);
        }

        #endregion
    }
}
