/*
 * Queries and saves transactions on other tills through the messaging service, and passes received
 * TCP and UDP messages through a cancellable event before their handlers run. ScanTransactionList
 * builds one XML request and sends it in parallel to the active queues of every shop at this
 * location, merging the lists that come back. GetTransactionData and SaveTransaction talk only to
 * the first non-order-taking queue whose till ID matches. InsertDatasetInLocalDB sends a dataset,
 * with its schema, to the current shop's queues without waiting for an answer. Incoming TCP
 * messages, sync or not, share one lock and UDP messages use another, so each protocol is
 * processed one message at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization.XMLs;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class MessageServiceProcessor : ITableMessagingService
    {
        private class CreditLog
        {
            public DateTime Timestamp;

            public string Guid;

        }

        /// <summary>
        /// Subscribers of ProcessMessageReceived get this object before a received message is
        /// handled; setting Cancel stops the handler from running.
        /// </summary>
        public class MessageProcessorEventArgs : EventArgs
        {
            /// <summary>
            /// The receive methods create the args without a Transaction, so TCP handlers get a
            /// value only if a subscriber sets one.
            /// </summary>
            public Transaction Transaction { get; set; }
            public MessageType MessageType { get; set; }
            public bool Cancel { get; set; }
        }

        public enum MessageType
        {
            Unknown = -1,
            Tcp = 1000,
            Udp = 2000
        }

        /// <summary>
        /// The numeric codes are given explicitly, so reordering the members does not change them.
        /// </summary>
        public enum StartStopTableSynchronizationResults : int
        {
            SyncOK = 0,
            DestinationTillBusy = 1,
            CommunicationFailure = 2,
            SyncSkipped = 3
        }

        /// <summary>
        /// Returns the merged transaction lists of all reachable tills in this location. A queue
        /// that fails, times out after 30000 ms or answers null adds nothing, so the result can be
        /// partial. Results are collected in a ConcurrentBag from parallel sends, so their order
        /// varies between calls. With no matching queues the list is empty.
        /// </summary>
        public List<TransactionListElement> ScanTransactionList(DateTime fromBookkeepingDate, DateTime toBookkeepingDate, bool isTraining, int[] operatorIDs, bool hideDivideInto, int[] tableIDs, int[] transNums, bool usePreprintNumbers, bool getStornoTransactions)
        {
            var serializedTransactionCollection = new ConcurrentBag<TransactionListElement>();
            var ser = new Serializator();
            var xmlWriter = new XmlStringWriter();
            xmlWriter.WriteStartElement("scan-transaction-list");
            // Only the date part is sent, in invariant culture, so the time of day and the local
            // culture do not affect the request.
            xmlWriter.WriteElement("solar-date-from", fromBookkeepingDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            xmlWriter.WriteElement("solar-date-to", toBookkeepingDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            xmlWriter.WriteElement("training-mode", isTraining);

            // A null filter leaves its element out of the request; an empty array is still
            // serialized and sent.
            if (operatorIDs != null)
            {
                xmlWriter.WriteElement("operator-ids", ser.SerializeToString(operatorIDs));
            }

            xmlWriter.WriteElement("hide-divide-into", hideDivideInto);

            if (tableIDs != null)
            {
                xmlWriter.WriteElement("table-ids", ser.SerializeToString(tableIDs));
            }

            if (transNums != null)
            {
                xmlWriter.WriteElement("trans-nums", ser.SerializeToString(transNums));
            }
            
            xmlWriter.WriteElement("use-preprint-numbers", usePreprintNumbers);
            xmlWriter.WriteElement("get-storno-transactions", getStornoTransactions);
            xmlWriter.WriteEndElement();

            // The request string is built once and only read by the parallel sends.
            var message = xmlWriter.ToString();

            // The list of shops sharing this location is loaded once and cached for later calls.
            // It is assigned only after the query finishes, so a concurrent first call never sees
            // it partly built.
            if (_shopsInSameLocation == null)
            {
                var shops = new List<int> { };
                // Each row's id is converted with Convert.ToInt32 into the cached shop list.
                BL.DB.ExecuteDataTable(string.Format("SELECT id FROM shops WHERE location_id = {0}", BL.DB.Shop.LocationID))
                    .AsEnumerable().ToList().ForEach(r => shops.Add(Convert.ToInt32(r["id"])));
                _shopsInSameLocation = shops;
            }

            // Only queues whose ShopID is in the cached list are asked. They are contacted
            // concurrently, so the total wait is set by the slowest till rather than the sum of
            // all of them.
            Parallel.ForEach(ActiveQueues.Where(q => _shopsInSameLocation.Contains(q.ShopID)), queue =>
            {
                try
                {
                    // A false return means no usable answer, and that queue is skipped.
                    if (MS.SendSynchronousMessage(message, out string answer, queue.DestinationIpAddress, 30000, false))
                    {
                        // Each iteration makes its own Serializator, so no instance is shared
                        // across parallel iterations.
                        var localSer = new Serializator();
                        var transactions = localSer.DeserializeFromString<List<TransactionListElement>>(answer);
                        if (transactions != null)
                        {
                            foreach (var t in transactions)
                            {
                                serializedTransactionCollection.Add(t);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and only this queue's results are lost; the other
                    // iterations carry on.
                    Trace.LogException(ex, true);
                }
            });

            return serializedTransactionCollection.ToList();
        }

        /// <summary>
        /// Returns the raw answer from the first non-order-taking queue with the given till ID, or
        /// null when no queue matches. The training flag comes from BL.Training, not from a
        /// parameter.
        /// </summary>
        public string GetTransactionData(int tillID, DateTime transactionDate, int numSearchDays, int transNum, int splitNum)
        {
            string rv = null;
            foreach (var queue in ActiveQueues.Where(q => !q.TillIsOrderTakingOnly))
            {
                if (queue.TillID == tillID)
                {
                    var messageToSent = string.Format(
                        "<get-transaction-data>\n <num-search-days>{0}</num-search-days>\n <trans-num>{1}</trans-num>\n <split-num>{2}</split-num>\n <solar-date>{3:yyyyMMdd}</solar-date>\n <training-mode>{4}</training-mode>\n</get-transaction-data>",
                        numSearchDays, transNum, splitNum, transactionDate, BL.Training);

                    try
                    {
                        // The boolean result is ignored; rv holds whatever answer the call
                        // returned through its out parameter.
                        MS.SendSynchronousMessage(messageToSent, out rv, queue.DestinationIpAddress, 30000, false);

                        // Only the first matching queue is tried, whether the send succeeds or
                        // throws.
                        break;
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex, true);
                        break;
                    }
                }
            }

            return rv;
        }

        /// <summary>
        /// When BL.PM.MSPSaveTransaction returns false, the method reports true without contacting
        /// any till. Otherwise it returns the &lt;saved&gt; value from the till that owns the
        /// transaction. It returns false when no queue matches, the answer is null, or an error
        /// occurs.
        /// </summary>
        public bool SaveTransaction(Transaction transaction)
        {
            if (!BL.PM.MSPSaveTransaction(transaction))
                return true;

            foreach (var queue in ActiveQueues.Where(q => !q.TillIsOrderTakingOnly))
            {
                if (queue.TillID == transaction.TillID)
                {
                    var serializator = new Serializator();
                    var serializedTransaction = serializator.SerializeToString(transaction);
                    // Two XML documents go in one message: a header with the till ID, the splitter
                    // marker, then the serialized transaction.
                    var messageToSend = string.Format("<save-transaction>\n <till-id>{0}</till-id>\n</save-transaction>\n@<<< xml documents splitter >>>>@\n{1}", transaction.TillID, serializedTransaction);

                    try
                    {
                        bool answerBoolean = false;
                        MS.SendSynchronousMessage(messageToSend, out string answer, queue.DestinationIpAddress, 30000, false);

                        if (answer != null)
                        {
                            var answerXml = new XmlDocument();
                            // With the resolver cleared, loading the answer does not fetch
                            // external entities or DTDs.
                            answerXml.XmlResolver = null;
                            answerXml.LoadXml(answer);

                            // A missing root or missing <saved> element leaves answerBoolean
                            // false.
                            var savedNode = answerXml.DocumentElement?.SelectSingleNode("saved");
                            if (savedNode != null)
                            {
                                // Convert.ToBoolean accepts "True" or "false" in any case; any
                                // other text throws FormatException, which the catch below turns
                                // into false.
                                answerBoolean = Convert.ToBoolean(savedNode.InnerText);
                            }

                            return answerBoolean;
                        }

                        return false;
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex, true);
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The dataset is written with its schema, so the receiver can rebuild the table structure
        /// as well as the rows. The message goes to every active queue of the current shop,
        /// order-taking tills included. It uses SendMessage and does not wait for an answer.
        /// </summary>
        internal void InsertDatasetInLocalDB(DataSet data)
        {
            var strwriter = new StringWriter();
            data.WriteXml(strwriter, XmlWriteMode.WriteSchema);
            string serializedmessage = strwriter.ToString();

            foreach (var queue in ActiveQueues)
            {
                if (queue.ShopID == BL.DB.Shop.ID)
                {
                    // The command element and the dataset XML are separated by the same splitter
                    // marker used by SaveTransaction.
                    var messageToSend = "<insert-dataset-in-localdb/>\n@<<< xml documents splitter >>>>@\n" + serializedmessage;
                    MS.SendMessage(messageToSend, "", queue.DestinationIpAddress, QUAVORIX.Messaging.MSPNodeType.Any, false);
                }
            }
        }

        /// <summary>
        /// This method and the three after it pass straight through to the messaging service.
        /// </summary>
        public void RemoveRecentlyRegisteredQueue(MessageQueueManager queue)
        {
            this.MS.RemoveRecentlyRegisteredQueue(queue);
        }

        public void AddRecentlyRegisteredQueue(MessageQueueManager queue)
        {
            this.MS.AddRecentlyRegisteredQueue(queue);
        }
        public MessageQueueManager[] GetRecentlyRegisteredQueues()
        {
            return this.MS.GetRecentlyRegisteredQueues();
        }

        public bool IsQueueStillValid(string queueIpAddress, string errorType)
        {
            return MS.IsQueueStillValid(queueIpAddress, errorType);
        }

        /// <summary>
        /// Raised before a received TCP or UDP message is processed; handlers may cancel the processing
        /// </summary>
        public event EventHandler<MessageProcessorEventArgs> ProcessMessageReceived;

        /// <summary>
        /// The lock is shared with the synchronous TCP handler, so two TCP messages are never
        /// processed at once. Because subscribers run inside the lock, a slow subscriber delays
        /// every TCP message queued behind it.
        /// </summary>
        private void MessageService_TcpMessageReceived(string message, string ipAddress)
        {
            lock (_lockMessageServiceTcpProcess)
            {
                var args = new MessageProcessorEventArgs { MessageType = MessageType.Tcp };
                // All subscribers share one args object, so the last one to set Cancel decides
                // whether the message is processed.
                ProcessMessageReceived?.Invoke(this, args);
                if (!args.Cancel)
                {
                    this.TcpMessageHandler(args.Transaction, message, ipAddress);
                    Trace.Trc($"Processed message {args.MessageType}, sender {ipAddress}");
                }
                else
                {
                    Trace.Trc("Unprocessed TcpMessageReceived, cancel from parent container.");
                }
            }
        }

        /// <summary>
        /// UDP uses its own lock, so UDP messages can be processed while a TCP message is being
        /// handled.
        /// </summary>
        private void MessageService_UdpMessageReceived(string message, string ipAddress)
        {
            lock (_lockMessageServiceUdpProcess)
            {
                var args = new MessageProcessorEventArgs { MessageType = MessageType.Udp };
                ProcessMessageReceived?.Invoke(this, args);
                if (!args.Cancel)
                {
                    // The UDP handler gets no transaction, so a subscriber's Transaction is
                    // ignored here.
                    this.UdpMessageHandler(message, ipAddress);
                    Trace.Trc($"Processed message {args.MessageType}, sender {ipAddress}");
                }
                else
                {
                    Trace.Trc("Unprocessed UdpMessageReceived, cancel from parent container");
                }
            }
        }

        private void MessageService_TcpSyncMessageReceived(string message, out string answer, string ipAddress)
        {
            lock (_lockMessageServiceTcpProcess)
            {
                // Set before the event is raised, so a cancelled request still answers with an
                // empty string.
                answer = "";
                var args = new MessageProcessorEventArgs { MessageType = MessageType.Tcp };
                ProcessMessageReceived?.Invoke(this, args);
                if (!args.Cancel)
                {
                    this.TcpSyncMessageHandler(args.Transaction, message, out answer, ipAddress);
                    Trace.Trc($"Processed message {args.MessageType}, sender {ipAddress}");
                }
                else
                {
                    Trace.Trc("Unprocessed TcpSyncMessageReceived, cancel from parent container.");
                }
            }
        }

        /// <summary>
        /// Holds one received TCP operation, with its GUID, operation name, payload and sender
        /// address, set once in the constructor and read-only afterwards.
        /// </summary>
        private class TcpMessage
        {
            public readonly string CurrentGuid;
            public readonly string OperationName;
            public readonly string Message;
            public readonly string IpAddress;

            public TcpMessage(string currentGuid, string operationName, string message, string ipAddress)
            {
                CurrentGuid = currentGuid;
                OperationName = operationName;
                Message = message;
                IpAddress = ipAddress;
            }
        }
    }

}
