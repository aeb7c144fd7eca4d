/*
 * Handles incoming peer messages about tables, operators, shifts, customers and UDP broadcasts,
 * and builds the outgoing table and customer notifications. Each incoming handler reads values out
 * of an XmlDocument and passes them to the BL database, suspension and drink-dispenser managers,
 * and some work is queued on the thread pool so the caller returns sooner. On receipt of a sync
 * lock or unlock message whose node-type is BackOffice, the message is re-sent to the other nodes,
 * leaving out the sender. UDP messages are dispatched by root element name, and unknown UDP or TCP
 * messages go to optional handler delegates. Outgoing table messages are an XML header, then
 * xmlSplitter, then base64 GZip transaction data, which ProcessTableTransaction turns back into
 * text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using System.Globalization;
using System.Linq;
using System.Collections.Specialized;

using QUAVORIX.Utilities;
using QUAVORIX.Messaging;
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using Serializator = QUAVORIX.Serialization.XMLs.Serializator;


namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class MessageServiceProcessor : ITableMessagingService
    {
        #region message processing

        /// <summary>
        /// Runs the text of each "sql" child of the root as a non-query statement. A statement that
        /// throws is logged and the loop goes on, so one bad statement does not stop the ones after
        /// it.
        /// </summary>
        void ProcessSqlStatementsExecution(XmlDocument doc)
        {
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("sql"))
            {
                try
                {
                    BL.DB.ExecuteNonQuery(node.InnerText);
                }
                catch (Exception exc)
                {
                    Trace.LogException(exc, "Error executing sql code via P2P", false);
                }
            }
        }

        /// <summary>
        /// Rebuilds a DbSuspendedTable from the header document and the payload, then hands it to
        /// Suspensions.ProcessTableModifiedMessage. The guid, table-id, bill-num, online-crc,
        /// offline-crc, deleted and rescan elements are required, because a missing one makes
        /// SelectSingleNode return null and the InnerText access throw. The node-type,
        /// last-operation-till-id, confirm-closing, previous-crc and is-compressed elements are
        /// optional.
        /// </summary>
        public void ProcessTableTransaction(Transaction transaction, XmlDocument doc, string transactionData, string ipAddress, bool isSyncMessage)
        {
            // Used as the sender's type when the header has no node-type element.
            MSPNodeType sourceType = MSPNodeType.Server;
            var table = new DbSuspendedTable();
            table.TransactionData = transactionData;
            var docElem = doc.DocumentElement;
            // A document with no root element is dropped without any processing or logging.
            if (docElem == null)
            {
				return;
			}

            table.GUID = docElem.SelectSingleNode("guid").InnerText;
            table.TableID = Convert.ToInt32(docElem.SelectSingleNode("table-id").InnerText);
            table.BillNum = Convert.ToInt32(docElem.SelectSingleNode("bill-num").InnerText);
            table.OnlineCrc = Convert.ToInt64(docElem.SelectSingleNode("online-crc").InnerText);
            table.OfflineCrc = Convert.ToInt64(docElem.SelectSingleNode("offline-crc").InnerText);
            var node = docElem.SelectSingleNode("node-type");
            if (node != null)
				sourceType = (MSPNodeType) Enum.Parse(typeof (MSPNodeType), node.InnerText, true);
            node = docElem.SelectSingleNode("last-operation-till-id");
            if (node != null)
                table.LastOperationTillID = Convert.ToInt32(docElem.SelectSingleNode("last-operation-till-id").InnerText);
			node = docElem.SelectSingleNode("confirm-closing");
			if (node != null)
				table.ConfirmClosing = Convert.ToBoolean(node.InnerText);

            // handles compression of transaction data
            node = docElem.SelectSingleNode("is-compressed");
			// When is-compressed is true, the payload is base64 text of GZip bytes, as built by
			// NotifyTableModification. It is decoded and decompressed back to the transaction
			// text. When the element is missing or false, the raw payload is used as it is.
			if (node != null && Convert.ToBoolean(node.InnerText))
			{
				byte[] compressedBytes = Convert.FromBase64String(transactionData);
				table.TransactionData = CompressionHelper.GZipArrayToString(compressedBytes);
			}
			else
			{
				table.TransactionData = transactionData;
			}

			var deleted = Convert.ToBoolean(docElem.SelectSingleNode("deleted").InnerText);
			var rescan = Convert.ToBoolean(docElem.SelectSingleNode("rescan").InnerText);
            // A value of -1 stands for a header without previous-crc and is passed on to the
            // suspension manager unchanged.
            long previousTransactionCrc = -1;
            var previousCrcNode = docElem.SelectSingleNode("previous-crc");
            if (previousCrcNode != null)
                previousTransactionCrc = Convert.ToInt64(previousCrcNode.InnerText);

            // Records where the change came from: the sender's node type, its IP address and
            // whether it arrived as a sync message.
            var src = new TableNotificationSource(sourceType, ipAddress, isSyncMessage);
			// Sync messages are processed on a thread-pool thread so this method returns at once.
			// Exceptions are caught and logged inside the work item, because an unhandled
			// exception on a pool thread would end the process.
			if (isSyncMessage)
			{
                ThreadPool.QueueUserWorkItem(o =>
                {
					try
					{
						BL.DBM.Suspensions.ProcessTableModifiedMessage(transaction, table, src, previousTransactionCrc, deleted, rescan);
					}
					catch (Exception e)
					{
						Trace.LogException(e);
					}
				});
			}
			else
			{
                // Non-sync messages are processed on the caller's thread, so exceptions from the
                // suspension manager reach the caller.
                BL.DBM.Suspensions.ProcessTableModifiedMessage(transaction, table, src, previousTransactionCrc, deleted, rescan);
			}
        }

        /// <summary>
        /// Handles a table lock notice. A document without a root or a guid element is ignored.
        /// NodeType is this node's own type, while nodeType is the sender's type taken from the
        /// message. A node that is not BackOffice records the lock. A sync message whose node-type
        /// is BackOffice is then re-sent to every other node except the sender.
        /// </summary>
        public void ProcessTableLock(string ipAddress, XmlDocument doc, bool isSyncMessage)
        {
            var table = new DbSuspendedTable();
            var root = doc.DocumentElement;
            // The null-conditional operator turns a missing root into a null guidNode, so both
            // cases end at the return below.
            var guidNode = root?.SelectSingleNode("guid");
            if (guidNode == null)
				return;

            table.GUID = guidNode.InnerText;
			int? hallID = null;

			var nodeType = MSPNodeType.Server;
            var node = root.SelectSingleNode("node-type");
            if (node != null)
                nodeType = (MSPNodeType) Enum.Parse(typeof (MSPNodeType), node.InnerText, true);
            node = root.SelectSingleNode("hall-id");
            if (node != null)
                hallID = Convert.ToInt32(root.SelectSingleNode("hall-id").InnerText);

            if (NodeType != MSPNodeType.BackOffice)
            {
                if (nodeType == MSPNodeType.BackOffice)
                {
                    // When the lock comes from a BackOffice node, this till's ID and code are
                    // appended to the document. They become part of doc.InnerXml, both in the lock
                    // notification below and in any re-sent copy.
                    var newNode = doc.CreateElement("server-till-id");
	                newNode.InnerText = BL.DB.Till.ID.ToString();
                    root.AppendChild(newNode);

                    XmlElement elem = doc.CreateElement("server-till-code");
	                elem.InnerText = BL.DB.Till.Code.ToString();
                    root.AppendChild(elem);
                }

                BL.DBM.Suspensions.ProcessTableLockNotification(table, doc.InnerXml);
            }

            // handles message propagation on the backoffice node
            if (nodeType == MSPNodeType.BackOffice && isSyncMessage)
            {
                // The sender's address is excluded so the re-sent lock does not go back to the
                // node it came from.
                List<string> excludedAddresses = new List<string> { ipAddress };
                // Sending is queued on the thread pool so the receiving thread is not held up. The
                // lambda reads doc.InnerXml when it runs, after the till elements above have been
                // appended.
                ThreadPool.QueueUserWorkItem(o => { SendTableRelatedMessage("Lock-" + table.GUID, doc.InnerXml, null, excludedAddresses, 0, hallID); });
            }
        }

        /// <summary>
        /// Handles a table unlock notice in the same way as ProcessTableUnlock's counterpart for
        /// locks. The root and the guid element are required here, and a missing one throws. A node
        /// that is not BackOffice releases the lock. A sync message whose node-type is BackOffice
        /// is re-sent to the other nodes, using the same "Lock-" + guid key that lock messages use.
        /// </summary>
        public void ProcessTableUnlock(string ipAddress, XmlDocument doc, bool isSyncMessage)
        {
			int? hallID = null;
            var root = doc.DocumentElement;
            var guid = root.SelectSingleNode("guid").InnerText;

            var nodeType = MSPNodeType.Server;
            var node = root.SelectSingleNode("node-type");
            if (node != null)
                nodeType = (MSPNodeType)Enum.Parse(typeof(MSPNodeType), node.InnerText, true);
            node = root.SelectSingleNode("hall-id");
            if (node != null)
                hallID = Convert.ToInt32(root.SelectSingleNode("hall-id").InnerText);

            if (NodeType != MSPNodeType.BackOffice)
            {
	            BL.DBM.Suspensions.ProcessTableUnlockNotification(guid);
            }

			// handles message propagation on the backoffice node
			if (nodeType == MSPNodeType.BackOffice && isSyncMessage)
			{
				List<string> excludedAddresses = new List<string> { ipAddress };
                ThreadPool.QueueUserWorkItem(o => { SendTableRelatedMessage("Lock-" + guid, doc.InnerXml, null, excludedAddresses, 0, hallID); });
			}
        }

        /// <summary>
        /// Answers a request to resend a table lock. If a lock file exists for the guid and its
        /// till-id differs from the requester's till-id, the stored lock XML is sent back as a
        /// "Lock-" + guid message. For example, a stored till-id of 3 and a request with till-id 5
        /// sends the lock back, while a request with till-id 3 sends nothing.
        /// </summary>
        private void ProcessResendTableLock(XmlDocument doc)
        {
            var root = doc.DocumentElement;
			if (root == null)
				return;

			var guid = root.SelectSingleNode("guid").InnerText;
			if (string.IsNullOrEmpty(guid))
			    return;
			// The reply address is read from the ipAddress element in the message, not taken from
			// the network sender, and the element is required.
			var tablemodified = root.SelectSingleNode("ipAddress").InnerText;

			var fileName = BL.DBM.Suspensions.TablesLockFileName(guid);

			if (File.Exists(fileName))
			{
				// A request without a till-id element is compared as till 0.
				int tillId = 0;
				if (root.SelectSingleNode("till-id") != null)
					tillId = Convert.ToInt32(root.SelectSingleNode("till-id").InnerText);

				var elemDocument = new XmlDocument();
				elemDocument.Load(fileName);
				var elem = elemDocument.DocumentElement;
				// The stored lock file must contain a till-id element. The comparison uses its
				// InnerXml as an integer.
				if (elem != null && Convert.ToInt32(elem.SelectSingleNode("till-id").InnerXml) != tillId)
				{
					// send back to requesting ip address
					MS.SendMessage(elem.OuterXml, "Lock-" + guid, tablemodified, MSPNodeType.BackOffice, false);
				}
			}
        }

        /// <summary>
        /// Reads a lock status report. The literal "empty" in last-guid-released is turned into an
        /// empty string before use. Tables are unlocked for lock-till-id only when locked is false;
        /// when locked is true, nothing happens.
        /// </summary>
        public void ProcessSlaveLockStatus(XmlDocument doc)
        {
            var root = doc.DocumentElement;
            var locked = SafeConvert.ToBoolean(root.SelectSingleNode("locked").InnerText);
            var lockTill = SafeConvert.ToInt32(root.SelectSingleNode("lock-till-id").InnerText);
            var lastGUID = root.SelectSingleNode("last-guid-released").InnerText;
            if (lastGUID == "empty")
                lastGUID = "";
            if (!locked)
                BL.DBM.Suspensions.UnlockTablesByTillID(lockTill, lastGUID);
        }

        /// <summary>
        /// Records a temporary assignment of an operator to a table group, passing through the
        /// online flag from the message.
        /// </summary>
        void ProcessOperatorTableGroupAssignment(XmlDocument doc)
        {
            var aorg = new DbOperatorTableGroup();
            var root = doc.DocumentElement;
            aorg.OperatorID = Convert.ToInt32(root.SelectSingleNode("operator-id").InnerText);
            aorg.TableGroupID = Convert.ToInt32(root.SelectSingleNode("table-group-id").InnerText);
            aorg.TemporaryOperatorGroup = true;
            bool online = Convert.ToBoolean(root.SelectSingleNode("online").InnerText);
            BL.DB.InsertOperatorTableGroup(aorg, online);
        } 

        /// <summary>
        /// Removes the temporary table-group assignments of the operator, passing through the
        /// online flag.
        /// </summary>
        void ProcessDeleteOperatorTableGroupAssignment(XmlDocument doc)
        {
            var root = doc.DocumentElement;
            var opId = Convert.ToInt32(root.SelectSingleNode("operator-id").InnerText);
            bool online = Convert.ToBoolean(root.SelectSingleNode("online").InnerText);
            BL.DB.DeleteTemporaryOperatorTableGroup(opId, online);
        }

        /// <summary>
        /// Passes a remote operator login, with the till and shop codes it happened on, to the
        /// database layer.
        /// </summary>
        void ProcessOperatorLogin(XmlDocument doc)
        {
            var root = doc.DocumentElement;
            var id = Convert.ToInt32(root.SelectSingleNode("operator-id").InnerText);
            string tillCode = root.SelectSingleNode("till-code").InnerText;
            string shopCode = root.SelectSingleNode("shop-code").InnerText;
            BL.DB.ProcessLoginNotification(id, tillCode, shopCode);
        }

        /// <summary>
        /// notify a suspended operator transaction to a remote till; if the remote till does not have the operator logged in, the method returns false
        /// </summary>
        internal bool NotifySuspededOperatorTransaction(string transactionData, int operatorID, string loginTillCode, string loginShopCode)
        {
            // Only the first active queue whose till code and shop code both match is used. The
            // returned value is the result of the synchronous send with a 10000 timeout, and the
            // answer text is ignored. When no queue matches, the method returns false without
            // sending anything.
            foreach (var queue in ActiveQueues)
            {
                if (queue.TillCode == loginTillCode && queue.ShopCode == loginShopCode)
                {
                    // The message is a small XML header naming the operator, then xmlSplitter,
                    // then the transaction data unchanged.
                    string message = new XmlStringWriter().WriteStartElement("suspended-operator-transaction")
                            .WriteElement("operator-id", operatorID)
                            .WriteEndElement() +
                        xmlSplitter + transactionData;
                    string answer;
                    return MS.SendSynchronousMessage(message, out answer, queue.DestinationIpAddress, 10000, false);
                }
            }
            return false;
        }

        /// <summary>
        /// If the operator named in the message is the operator currently logged in here, the
        /// transaction is merged into the current sale. Otherwise it is deserialized and stored as
        /// a suspended transaction for that operator.
        /// </summary>
        void ProcessSuspendedOperatorTransaction(XmlDocument doc, string transactionData)
        {
            int operatorID = Convert.ToInt32(doc.DocumentElement.SelectSingleNode("operator-id").InnerText);
            if (BL.CurrentOperator != null && BL.CurrentOperator.ID == operatorID)
                BL.MergeTransaction(transactionData, true);
            else
            {
                var trans = Serializator.DeserializeString<Transaction>(transactionData);
                BL.DBM.Suspensions.SuspendOperator(operatorID, trans);
            }
        }

        /// <summary>
        /// Passes a remote operator logout for the given till and shop codes to the database layer.
        /// </summary>
        void ProcessOperatorLogout(XmlDocument doc)
        {
            var root = doc.DocumentElement;
            string tillCode = root.SelectSingleNode("till-code").InnerText;
            string shopCode = root.SelectSingleNode("shop-code").InnerText;
            BL.DB.ProcessLogoutNotification(tillCode, shopCode);
        }

        /// <summary>
        /// Appends a single serialized shift to the local shift file.
        /// </summary>
        void ProcessShiftData(string serializedData)
        {
            BL.DB.AddShiftToFile(serializedData);
        }

        /// <summary>
        /// Receives all shifts from a till. If the sender's till id is still in
        /// DeleteLocalShiftsTillIds, the data is ignored. Otherwise the header attributes give a
        /// flag to delete local shifts and a comma-separated list of till ids to add to that
        /// pending list. For example, "4,7,4" adds 4 and 7 once each, skipping ids already present
        /// and ids not above 0.
        /// </summary>
        void ProcessAllShiftsData(string msgHeader, string serializedData, string sourceIPAddress)
        {
            var deleteLocalShiftsData = false;
            var ignored = false;
            try
            {
                int tillId;
                // When GetTillId cannot resolve the sender's address, the ignore check is skipped
                // and the data is processed.
                if (GetTillId(sourceIPAddress, out tillId))
                {
                    if (BL?.DB?.DeleteLocalShiftsTillIds != null && BL.DB.DeleteLocalShiftsTillIds.Contains(tillId))
                    {
                        Trace.Trc($"Shifts from till {sourceIPAddress} ignored because they are still flagged to be deleted");
                        ignored = true;
                        // The return still runs the finally block, and the ignored flag is what
                        // keeps it from queuing the sync.
                        return;
                    }
                }

                var xDoc = new XmlDocument();
                xDoc.LoadXml(msgHeader);
                // GetAttribute returns an empty string for a missing attribute instead of null.
                deleteLocalShiftsData = SafeConvert.ToBoolean(xDoc.DocumentElement.GetAttribute(XMLAttrDeleteLocalShiftsData));

                var tillIdsToDelete = xDoc.DocumentElement.GetAttribute(XMLAttrDeleteShiftsTillIds);
                if (!string.IsNullOrEmpty(tillIdsToDelete))
                {
                    foreach (var v in tillIdsToDelete.Split(','))
                    {
                        tillId = SafeConvert.ToInt32(v);
                        if (tillId > 0 && BL != null && BL.DB != null && BL.DB.DeleteLocalShiftsTillIds != null && !BL.DB.DeleteLocalShiftsTillIds.Contains(tillId))
                        {
                            BL.DB.DeleteLocalShiftsTillIds.Add(tillId);
                        }
                    }
                }
            }
            finally
            {
                // Queuing happens in finally, so the shift sync is still queued when header
                // parsing throws. In that case deleteLocalShiftsData keeps whatever value it had
                // reached, false if parsing failed before it was read.
                if (!ignored)
                    ThreadPool.QueueUserWorkItem(AsyncSyncShifts, new object[] { serializedData, deleteLocalShiftsData });
            }
        }

        /// <summary>
        /// Thread-pool worker for ProcessAllShiftsData. The argument is an object array holding the
        /// serialized shifts and the delete flag, in that order. Local shifts are deleted first and
        /// the received list is added afterwards, so incoming shifts are not wiped by the deletion.
        /// Empty or whitespace data skips the add.
        /// </summary>
        private void AsyncSyncShifts(object parameters)
        {
            var currThread = Thread.CurrentThread;
            try
            {
                //low priority so no hang of UI ... this works at least on windows :S
                currThread.Priority = ThreadPriority.Lowest;
                var serializedData = SafeConvert.ToString(((object[])parameters)[0]);
                if (SafeConvert.ToBoolean(((object[])parameters)[1]))
                {
                    BL.DB.PerformAndNotifyLocalShiftsDeletion();
                }

                if (!string.IsNullOrWhiteSpace(serializedData))
                {
                    var serializator = new Serializator();
                    var shiftsReceived = serializator.DeserializeFromString<System.Collections.Generic.List<DbShift>>(serializedData);
                    BL.DB.AddShiftsToFile(shiftsReceived);
                }
            }
            finally
            {
                // Pool threads are reused, so the priority is set back to Normal even when the
                // work throws.
                currThread.Priority = ThreadPriority.Normal;
            }
        }

        /// <summary>
        /// When a node registers, this node broadcasts its own drink dispensers and sends its
        /// shifts to the new address. When a node is removed, the dispensers registered for that
        /// address are dropped. Either way the external registration handler is notified last.
        /// </summary>
        private void MessageService_NodeRegistrationReceived(string message, string ipAddress, string nodeInfo, MessageQueueManager queue, bool added)
        {
            if (added)
            {
                BL.DDM.BroadcastLocalDrinkDispensers();
                BL.DB.NotifyShifts(ipAddress);
            }
            else
            {
                BL.DDM.UnregisterRemoteDrinkDispenser(ipAddress);
            }

            NotifyNodeRegistration(message, ipAddress, nodeInfo, queue, added);
        }

		/// <summary>
		/// Only a SocketException with code 10049, the Windows socket error for an address not
		/// valid in its context, produces a trace. Every other exception passed here is ignored.
		/// </summary>
		private void UDPCommunicationExceptionHandler(Exception e)
		{
			if (e is SocketException se)
			{
				if (se.ErrorCode == 10049)
				{
					Trace.Trc("The P2P address is not valid in its context or the WIFI turned off.\nChange the address or the network configuration, and restarts the till.");
				}
			}
		}

		/// <summary>
		/// Parses a UDP datagram and dispatches it by the root element's name. Names that are not
		/// listed go to ProcessUnknownUDPMessage. Malformed XML and exceptions from any handler are
		/// logged here and not rethrown.
		/// </summary>
		private void UdpMessageHandler(string message, string ipAddress)
        {
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(message);
                if (doc.DocumentElement == null)
                    return;

                switch (doc.DocumentElement.Name)
                {
                    case "customer-balance":
                        ProcessCustomerBalance(doc);
                        break;

                    case "drink-dispenser-available":
                        ProcessDrinkDispenserAvailable(doc, ipAddress);
                        break;

                    case "set-shared-counter":
                        ProcessSharedCounterMessage(doc);
                        break;

                    case "change-article-price":
                        ProcessChangePriceMessage(doc);
                        break;

                    case "barcode-association":
                        ProcessBarcodeAssociation(doc);
                        break;
                    case "change-operator-code":
                        ProcessChangeOperatorPassword(doc);
                        break;
                    case "password-failure-retry":
	                    ProcessPasswordFailureRetry(doc);
                        break;
                    case "message":
                        ProcessMessage(doc);
                        break;
                    case "new-customer":
                        ProcessNewCustomer(doc);
                        break;
                    case "udp-ping":
                        ProcessUdpPing();
                        break;
                    case "udp-ping-response":
                        ProcessUdpPingResponse(doc);
                        break;
                    default:
                        ProcessUnknownUDPMessage(message, ipAddress);
                        break;
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, "Error processing UDP message", false);
            }
        }

        /// <summary>
        /// Applies a balance broadcast from SendNewCustomerBalance. The type attribute is parsed
        /// case-sensitively, and Enum.Parse also accepts the numeric form the sender writes, so "1"
        /// maps to the enum value 1. Credit cards read credit-balance; every other type needs the
        /// cash, voucher and bonus elements. XmlConvert parses the decimals in invariant format.
        /// </summary>
        void ProcessCustomerBalance(XmlDocument doc)
        {
            var customer = new DbCustomer();
            var root = doc.SelectSingleNode("/customer-balance");
            customer.CardNum = root.SelectSingleNode("@card-num").InnerText;
            customer.Type = (DbCustomer.Types) Enum.Parse(typeof (DbCustomer.Types), root.SelectSingleNode("@type").InnerText, false);
            if (customer.Type == DbCustomer.Types.Credit)
                customer.CreditBalance = XmlConvert.ToDecimal(root.SelectSingleNode("credit-balance").InnerText);
            else
            {
                customer.PrepayBalanceCash = XmlConvert.ToDecimal(root.SelectSingleNode("cash-balance").InnerText);
                customer.PrepayBalanceVoucher = XmlConvert.ToDecimal(root.SelectSingleNode("voucher-balance").InnerText);
                customer.PrepayBalanceBonus = XmlConvert.ToDecimal(root.SelectSingleNode("bonus-balance").InnerText);

                if (BL.PPM.UsePrepayCountrySpecialRules)
                {
                    // With the special prepay rules on, prepay_recharge_vat is required, while
                    // prepay_mode is optional and read as a short cast to PrepayMode.
                    customer.PrepayRechargeVat = XmlConvert.ToDecimal(root.SelectSingleNode("prepay_recharge_vat").InnerText);
                    var prepayModeNode = root.SelectSingleNode("prepay_mode");
                    if (prepayModeNode != null)
                        customer.CurrentPrepayMode = (PrepayMode)XmlConvert.ToInt16(prepayModeNode.InnerText);
                }
            }

            BL.DB.UpdateCardBalance(customer);

            // If the open transaction's customer has the same card number, its data is reloaded so
            // the sale in progress shows the new balance.
            if (BL.CurrentTransaction != null)
            {
                if (BL.CurrentTransaction.Customer?.Data?.CardNum == customer.CardNum)
                    BL.CurrentTransaction.Customer.RefreshData(BL.DB);
            }
        }

        /// <summary>
        /// The data element holds a DbCustomer serialized by SendNewCustomer. A deserialization
        /// error is not caught here and ends up in UdpMessageHandler's catch, while an insert error
        /// is logged here.
        /// </summary>
        private void ProcessNewCustomer(XmlDocument doc)
        {
            var root = doc.SelectSingleNode("/new-customer/data");
            var serializator = new Serializator();
            var customer = serializator.DeserializeFromString<DbCustomer>(root.InnerText);
            try
            {
                BL.DB.InsertCustomerInLocalDB(customer);
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, "Error inserting customer in local DB", false);
            }
        }

        /// <summary>
        /// Answers a ping by broadcasting this node's IP address instead of replying to the sender
        /// directly.
        /// </summary>
        private void ProcessUdpPing()
        {
            string message = new XmlStringWriter()
                .WriteStartElement("udp-ping-response")
                    .WriteElement("ipAddress", MS.LocalIPAddress)
                .WriteEndElement().ToString();

            MS.SendBroadcast(message);
        }

        /// <summary>
        /// Records each responding IP with the seconds elapsed since startUDPPingTime, as text
        /// formatted with the current culture. Only the first response from an IP is kept, and
        /// later ones are ignored.
        /// </summary>
        private void ProcessUdpPingResponse(XmlDocument doc)
        {
            var ipAdddressElement = doc.DocumentElement.SelectSingleNode("ipAddress");
            if (ipAdddressElement != null)
            {
                var diff = DateTime.Now - startUDPPingTime;
                if (!tillInUDPListening.ContainsKey(ipAdddressElement.InnerText))
                {
                    tillInUDPListening.Add(ipAdddressElement.InnerText, diff.TotalSeconds.ToString());
                }
            }
        }

        /// <summary>
        /// active is true when the element is missing. Otherwise only the exact text "true" counts
        /// as true, so "True" or "1" register the dispenser as inactive.
        /// </summary>
        void ProcessDrinkDispenserAvailable(XmlDocument doc, string ipAddress)
        {
            int code = Convert.ToInt32(doc.DocumentElement.SelectSingleNode("code").InnerText);
            var activeNode = doc.DocumentElement.SelectSingleNode("active");
            bool active = activeNode == null || activeNode.InnerText == "true";
            BL.DDM.RegisterRemoteDrinkDispenser(code, active, ipAddress);
        }

        /// <summary>
        /// Stores the last value of a shared counter, passing through the online flag from the
        /// message.
        /// </summary>
        void ProcessSharedCounterMessage(XmlDocument doc)
        {
            var root = doc.DocumentElement;
            int counterID = Convert.ToInt32(root.SelectSingleNode("counter-id").InnerText);
            int lastValue = Convert.ToInt32(root.SelectSingleNode("last-value").InnerText);
            bool online = Convert.ToBoolean(root.SelectSingleNode("online").InnerText);
            BL.DB.Counters.SaveSharedCounterValue(counterID, lastValue, online);
        }

        /// <summary>
        /// Applies a price change for one article and price level. The price is parsed with
        /// XmlConvert, so the text must use invariant decimal format.
        /// </summary>
        void ProcessChangePriceMessage(XmlDocument doc)
        {
            var root = doc.DocumentElement;
            int articleID = Convert.ToInt32(root.SelectSingleNode("article-id").InnerText);
            int pricelevelID = Convert.ToInt32(root.SelectSingleNode("pricelevel-id").InnerText);
            decimal newPrice = XmlConvert.ToDecimal(root.SelectSingleNode("new-price").InnerText);
            BL.DB.ChangeArticlePrice(articleID, pricelevelID, newPrice, false);
        }

        /// <summary>
        /// Adds a barcode-to-article link received from another node. Nothing is stored if the
        /// barcode is already known or the article code does not exist, so repeated messages do not
        /// insert duplicates.
        /// </summary>
        void ProcessBarcodeAssociation(XmlDocument doc)
        {
            var root = doc.DocumentElement;
            if (root == null)
            {
				return;
			}

            var barcode = new DbBarcode();
            barcode.SetTableName("barcodes");
            barcode.Barcode = root.SelectSingleNode("barcode").InnerText;
            barcode.ArticleCode = root.SelectSingleNode("article-code").InnerText;

            // Make sure the association does not exist yet
            if (BL.DB.GetBarcodeData(barcode.Barcode) != null)
				return;

			// Make sure the article-barcode does exist
			if (BL.SelectArticleByCode(barcode.ArticleCode) == null)
			{
				Trace.Trc($"Cannot associated barcode {barcode.Barcode} because article {barcode.ArticleCode} does not exist");
                return;
			}

            BL.DB.InsertRecord(barcode, false, true);

            Trace.Trc("Barcode {0} was associated to article {1}", barcode.Barcode, barcode.ArticleCode);
        }

        void ProcessChangeOperatorPassword(XmlDocument doc)
        {
            var root = doc.DocumentElement;
            // Convert.ToInt32 of a null string returns 0, so a missing operator-id becomes
            // operator 0 instead of throwing. A missing new-code is passed on as null.
            var opId = Convert.ToInt32(root?.SelectSingleNode("operator-id")?.InnerText);
            var newCode = root?.SelectSingleNode("new-code")?.InnerText;
            var newExpiryDateStr = root?.SelectSingleNode("new-expiry-date");
            DateTime? newExpiryDate = null;
            if (newExpiryDateStr != null)
                newExpiryDate = DateTime.ParseExact(newExpiryDateStr.InnerText, "yyyyMMdd", DateTimeFormatInfo.InvariantInfo);
            BL.DB.ChangeOperatorAlphanumericPassword(opId, newCode, newExpiryDate, false);
        }

		/// <summary>
		/// operator-id is required. A missing retry count becomes 0. The failure date is required
		/// in yyyyMMddHHmmss form, since ParseExact throws on null or other formats.
		/// </summary>
		void ProcessPasswordFailureRetry(XmlDocument doc)
        {
            var root = doc.DocumentElement;
			var opId = Convert.ToInt32(root.SelectSingleNode("operator-id").InnerText);
			var passwdFailureRetry = Convert.ToInt32(root?.SelectSingleNode("passwd-failure-retry")?.InnerText);
			string pwdFailureDate = root?.SelectSingleNode("last-passwd-failure-date")?.InnerText;
            var passwdFailureDate = DateTime.ParseExact(pwdFailureDate, "yyyyMMddHHmmss", DateTimeFormatInfo.InvariantInfo);

			BL.DB.ChangePasswordFailureRetry(opId, passwdFailureRetry, passwdFailureDate);
        }

        /// <summary>
        /// Sets this node's clock from a server-date element. Parse and apply errors are logged and
        /// not rethrown.
        /// </summary>
        void ProcessSyncServerDate(XmlDocument doc)
        {
            try
            {
                DateTime datetime = SerializationHelper.StringToDate(doc.DocumentElement.SelectSingleNode("server-date").InnerText);
                Trace.Trc("New datetime received by P2P");
                BL.DBM.ChangeDateTime(BL, ref datetime, null, true);
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
            }
        }

        /// <summary>
        /// A true delete attribute on the root sends the document to ProcessDeleteMessage;
        /// otherwise it goes to ProcessReceiveMessage. The trace line reads the datetime element
        /// first, so a message without it throws before dispatch and is only logged.
        /// </summary>
        void ProcessMessage(XmlDocument doc)
        {
            try
            {
                XmlNode recevedMessage = doc.DocumentElement;
                Trace.Trc("New message received by P2P, datetime = {0}", SerializationHelper.StringToDate(recevedMessage.SelectSingleNode("datetime").InnerText));
                if (recevedMessage?.Attributes["delete"] != null && Convert.ToBoolean(recevedMessage.Attributes["delete"].Value))
                {
                    BL.ProcessDeleteMessage(doc);
                }
                else
                {
                    BL.ProcessReceiveMessage(doc);
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
            }
        }

        #endregion

        /// <summary>
        /// Forwards an unrecognised UDP message to udpHandler. If no handler is subscribed, the
        /// message is dropped.
        /// </summary>
        void ProcessUnknownUDPMessage(string message, string ipAddress)
        {
            udpHandler?.Invoke(message, ipAddress);
        }

        void ProcessUnknownTCPMessage(XmlDocument doc, StringCollection messageParts)
        {
            tcpHandler?.Invoke(doc, messageParts);
        }

        /// <summary>
        /// answer is reset to an empty string first, so the caller gets "" when no handler is
        /// subscribed or the handler leaves it unchanged.
        /// </summary>
        void ProcessUnknownTCPSyncMessage(string message, string ipAddress, ref string answer)
        {
            var handler = tcpSyncHandler;
            answer = "";
            handler?.Invoke(message, ipAddress, ref answer);
        }

        void NotifyNodeRegistration(string message, string ipAddress, string nodeInfo, MessageQueueManager queue, bool added)
        {
            nodeRegistrationHandler?.Invoke(message, ipAddress, nodeInfo, queue, added);
        }

        #region notification toward external

        /// <summary>
        /// Broadcasts a card balance in the format ProcessCustomerBalance reads. The type is
        /// written as an integer. Credit cards get credit-balance and prepayment cards get the
        /// three prepay balances plus the special-rule fields. Any other type gets only the two
        /// attributes.
        /// </summary>
        public void SendNewCustomerBalance(TransCustomer customer)
        {
            var message = new XmlStringWriter()
                .WriteStartElement("customer-balance")
                    .WriteAttribute("card-num", customer.Data.CardNum)
                    .WriteAttribute("type", (int) customer.CardType);

            if (customer.CardType == DbCustomer.Types.Credit)
                message.WriteElement("credit-balance", customer.NewBalance);
            else if (customer.CardType == DbCustomer.Types.Prepayment)
            {
                message.WriteElement("cash-balance", customer.NewCashBalance)
                    .WriteElement("voucher-balance", customer.NewVoucherBalance)
                    .WriteElement("bonus-balance", customer.NewBonusBalance);

                if (BL.PPM.UsePrepayCountrySpecialRules)
                {
                    message
                        .WriteElement("prepay_recharge_vat", customer.Data.PrepayRechargeVat)
                        .WriteElement("prepay_mode", (int)customer.PrepayMode);
                }
            }

            message.WriteEndElement();
            MS.SendBroadcast(message.ToString());
        }

        public void SendNewCustomer(DbCustomer customer)
        {
            string message = new XmlStringWriter()
                .WriteStartElement("new-customer")
                     .WriteElement("data", new Serializator().SerializeToString(customer))
                .WriteEndElement().ToString();
            MS.SendBroadcast(message);
        }

		/// <summary>
		/// Builds the table-transaction header that ProcessTableTransaction parses. is-compressed
		/// is written as the inverse of deleted, so a deleted table's message carries no payload
		/// and is read back uncompressed. node-type is this node's type, which becomes the
		/// receiver's sourceType.
		/// </summary>
		public string BuildTableTransactionMessage(DbSuspendedTable table, long previousTransactionCrc, bool deleted, bool forcedRescan)
		{
            string message = new XmlStringWriter()
                .WriteStartElement("table-transaction")
                .WriteElement("guid", table.GUID)
                .WriteElement("table-id", table.TableID)
                .WriteElement("bill-num", table.BillNum)
                .WriteElement("online-crc", table.OnlineCrc)
                .WriteElement("offline-crc", table.OfflineCrc)
                .WriteElement("previous-crc", previousTransactionCrc)
                .WriteElement("saved-in-db", false)
                .WriteElement("deleted", deleted)
                .WriteElement("rescan", forcedRescan)
                .WriteElement("confirm-closing", table.ConfirmClosing)
                .WriteElement("node-type", BL.NodeType)
                .WriteElement("last-operation-till-id", table.LastOperationTillID)
                .WriteElement("is-compressed", !deleted)
                .WriteEndElement()
                .ToString();
			return message;
		}

        /// <summary>
        /// Sends a table change. The transaction text is GZip-compressed, base64-encoded and
        /// appended after xmlSplitter, except for deleted tables. The message key is the GUID
        /// followed by previousTransactionCrc, so GUID "abc" with CRC 42 gives "abc42" and with -1
        /// gives "abc-1". The method returns SendTableRelatedMessage's result.
        /// </summary>
        public bool NotifyTableModification(DbSuspendedTable table, long previousTransactionCrc, bool deleted, bool forcedRescan, string destinationIpAddress, List<string> excludedIpAddresses, int timeout)
        {
            var message = BuildTableTransactionMessage(table, previousTransactionCrc, deleted, forcedRescan);

            if (!deleted)
            {
				// Add compression of transaction data in header message
				byte[] compressedBytes = CompressionHelper.GZipStringToArray(table.TransactionData);
				message = message + xmlSplitter + Convert.ToBase64String(compressedBytes);
            }

			int? hallID = null;

			// The hall is looked up only on a node that is not BackOffice. On a BackOffice node,
			// or when the table ID is not found, hallID stays null.
			if (BL.MSP.NodeType != MSPNodeType.BackOffice)
			{
				var t = BL.DB.GetTableByID(table.TableID);
				if (t != null)
				{
					hallID = t.HallID;
				}
			}

        	return SendTableRelatedMessage(table.GUID + previousTransactionCrc.ToString(), message, destinationIpAddress, excludedIpAddresses, timeout, hallID);
        }

        #endregion notification toward external
    }
}
