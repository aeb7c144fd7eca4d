/*
 * Lets peer tills exchange order numbers, transaction updates, mastership and control commands as
 * small XML messages whose root element name is the command. Outgoing calls send either
 * synchronously, waiting for a string answer from one peer, or asynchronously, fire-and-forget, to
 * every peer queue. The peer queues are the messaging layer's active queues whose till ID was
 * loaded by RefreshTills, so nothing is sent until that list is filled. Incoming messages enter
 * through the two handler methods, are dispatched one at a time by ProcessP2PMessage, and reach
 * the host through the events, whose results become the answer sent back.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using Trace = QUAVORIX.Core.Debug.Trace;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public class P2PCommunicator
    {
        /// <summary>
        /// Supplies the database used by RefreshTills, the messaging layer (MSP) used for every
        /// send and split, and the pager calls used when a pager message arrives.
        /// </summary>
        readonly BLogic BL;

        /// <summary>
        /// These four events have no default handler, so the dispatcher checks them for null and
        /// leaves the answer unset when no one subscribed.
        /// </summary>
        public event Func<bool> OnIsMaster;
        public event Func<string, bool> OnNewMaster;
        public event Func<int> OnGetNextOrderNum;
        public event Func<IqsrOrderNumInfo> OnGetOrderNum;
        /// <summary>
        /// The notification events start with a no-op handler, so the dispatcher can raise them
        /// without a null check.
        /// </summary>
        public event Action<IqsrOrderNumInfo> OnSetOrderNum = (a) => { };
        public event Action<MonitorTransaction> OnRefreshTransaction = (a) => { };
        public event Action<string> OnRemoveTransaction = (a) => { };
        public event Action<DateTime, string> OnSyncTransactions = (a, b) => { };
        public event Action<bool> OnPrintersStatusChanged = (a) => { };

        /// <summary>
        /// Each name is both the root element written by the sender and the switch label read by
        /// the receiver, so renaming one changes the wire format on both sides.
        /// </summary>
        const string whoIsMaster = "iqsr-whoismaster";
        const string newMaster = "iqsr-newmaster";
        const string getNextOrderNum = "iqsr-getnextordernum";
        const string setOrderNum = "iqsr-setordernum";
        const string getOrderNum = "iqsr-getordernum";
        const string transactionRefresh = "iqsr-transactionrefresh";
        const string removeTransaction = "iqsr-removetransaction";
        const string syncTransactions = "iqsr-synctransactions";
        const string callPager = "iqsr-callpager";
        const string p2pPrintersEnabled = "iqsr-printersenabled";
        const string shutdown = "iqsr-shutdown";

        /// <summary>
        /// Makes incoming messages, sync or async, run one at a time, so event handlers never run
        /// concurrently from this class.
        /// </summary>
        object _processMessageLocker = new object();

        /// <summary>
        /// Till IDs read from the tills table; an active queue counts as a peer only if its till ID
        /// is in here.
        /// </summary>
        readonly List<int> Tills = new List<int>();
        /// <summary>
        /// Used only by SendTransactionRefresh, so concurrent refreshes go out one after another.
        /// </summary>
        readonly object lockObject = new object();

        public P2PCommunicator(BLogic BL)
        {
            this.BL = BL;
        }

        /// <summary>
        /// Replaces the whole list, so tills deleted from the table stop receiving messages after
        /// the next call.
        /// </summary>
        public void RefreshTills()
        {
            Tills.Clear();
            foreach (DbTill t in BL.DB.SelectObjectArray<DbTill>("SELECT * FROM tills", int.MaxValue, false))
                Tills.Add(t.ID);
        }

        /// <summary>
        /// Rebuilt on every read from the currently active queues, and an empty list comes back
        /// when there is no messaging layer. Example: active queues for tills 1, 2 and 5 with Tills
        /// holding {1, 2} yield the two queues for tills 1 and 2.
        /// </summary>
        List<MessageQueueManager> DestinationQueues
        {
            get
            {
                if (BL.MSP == null || BL.MSP.ActiveQueues.Length == 0)
                    return new List<MessageQueueManager>();

                List<MessageQueueManager> res = new List<MessageQueueManager>();
                foreach (MessageQueueManager q in BL.MSP.ActiveQueues)
                    if (Tills.Contains(q.TillID))
                        res.Add(q);

                return res;
            }
        }

        /// <summary>
        /// True when no active queue belongs to a known till, including before RefreshTills has
        /// run.
        /// </summary>
        public bool IsTheOnlyTill => DestinationQueues == null || DestinationQueues.Count == 0;

        /// <summary>
        /// Send failures are only traced, so callers cannot tell whether a peer received the
        /// message.
        /// </summary>
        void SendAsyncMessage(string message, string destinationIpAddress)
        {
            try
            {
                BL.MSP.SendNotification(message, "", destinationIpAddress);
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - Communication error, cannot send async message to IP {0}\n{1}", destinationIpAddress, ex.Message);
                Trace.TrcFull("   message: {0}", message);
            }

        }

        /// <summary>
        /// Waits up to 10000 for the reply; answer ends up null when the send reports failure or
        /// throws, and otherwise holds the peer's reply.
        /// </summary>
        void SendSyncMessage(string message, string destinationIpAddress, out string answer)
        {
            try
            {
                if (!BL.MSP.SendCustomSynchronousMessage(message, destinationIpAddress, 10000, out answer))
                {
                    answer = null;
                    Trace.Trc("IQSR - Communication error, cannot send sync message to IP {0}", destinationIpAddress);
                    Trace.TrcFull("   message: {0}", message);
                }
            }
            catch (Exception ex)
            {
                answer = null;
                Trace.Trc("IQSR - Communication error, cannot send sync message to IP {0}\n{1}", destinationIpAddress, ex.Message);
                Trace.TrcFull("   message: {0}", message);
            }
        }

        /// <summary>
        /// Asks only Server nodes and stops at the first that answers "OK", returning its address.
        /// A peer that is not master leaves its answer unset, so the result is null when no server
        /// claims mastership.
        /// </summary>
        public string WhoIsMaster()
        {
            string res = null;
            try
            {
                XmlStringWriter xws = new XmlStringWriter();
                xws.WriteStartElement(whoIsMaster);
                xws.WriteEndElement();
                foreach (MessageQueueManager q in DestinationQueues.Where((q) => q.NodeType == MSPNodeType.Server))
                {
                    string tmpres;
                    SendSyncMessage(xws.ToString(), q.DestinationIpAddress, out tmpres);
                    if (tmpres == "OK")
                    {
                        res = q.DestinationIpAddress;
                        break;
                    }
                }
            }
            catch (Exception ex) { Trace.LogException(ex); }

            return res;
        }

        /// <summary>
        /// Every peer must accept; the first "KO" or missing answer returns false at once, and
        /// peers already asked are not told. With no peers the loop is skipped and the result is
        /// true.
        /// </summary>
        public bool TakeMastership()
        {
            try
            {
                XmlStringWriter xws = new XmlStringWriter();
                xws.WriteStartElement(newMaster);
                xws.WriteEndElement();
                foreach (MessageQueueManager q in DestinationQueues)
                {
                    string res;
                    SendSyncMessage(xws.ToString(), q.DestinationIpAddress, out res);
                    if (res == "KO" || res == null)
                        return false;
                }
                return true;
            }
            catch (Exception ex) { Trace.LogException(ex); return false; }
        }

        /// <summary>
        /// Convert.ToInt32 turns a null answer into 0, and a non-numeric answer throws and is
        /// caught, so 0 means either "no answer" or "master returned 0".
        /// </summary>
        public int GetNextOrderNum(string masterAddress)
        {
            int res = 0;
            try
            {
                string str;
                XmlStringWriter xws = new XmlStringWriter();
                xws.WriteStartElement(getNextOrderNum);
                xws.WriteEndElement();
                SendSyncMessage(xws.ToString(), masterAddress, out str);
                res = Convert.ToInt32(str);
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - error getting next order num: {0}", ex.Message);
            }
            return res;
        }

        /// <summary>
        /// Nothing is sent when the info or its OrderNum is null. Otherwise every peer gets, for
        /// example, order-num 42 plus a bookkeeping date written as yyyy-MM-dd, which the receiver
        /// parses back through IqsrOrderNumInfo.
        /// </summary>
        public void SetOrderNum(IqsrOrderNumInfo iqsrOrderNumInfo)
        {
            if (!(iqsrOrderNumInfo?.OrderNum).HasValue)
                return;

            XmlStringWriter xws = new XmlStringWriter();
            xws.WriteStartElement(setOrderNum);

            xws.WriteElement("order-num", iqsrOrderNumInfo.OrderNum);

            if (iqsrOrderNumInfo.BookkeepingDate.HasValue)
                xws.WriteElement("bookkeeping-date", iqsrOrderNumInfo.BookkeepingDate.Value.ToString("yyyy-MM-dd"));

            xws.WriteEndElement();
            foreach (MessageQueueManager q in DestinationQueues)
                SendAsyncMessage(xws.ToString(), q.DestinationIpAddress);
        }

        /// <summary>
        /// Expects the master's reply to be an XML element carrying order-num and bookkeeping-date.
        /// An empty answer or XML that fails to load leaves the result null.
        /// </summary>
        public IqsrOrderNumInfo GetOrderNum(string masterAddress)
        {
            IqsrOrderNumInfo res = null;
            try
            {
                string str;
                XmlStringWriter xws = new XmlStringWriter();
                xws.WriteStartElement(getOrderNum);
                xws.WriteEndElement();
                SendSyncMessage(xws.ToString(), masterAddress, out str);

                if (!string.IsNullOrEmpty(str))
                {
                    XmlDocument xd = new XmlDocument();
                    xd.LoadXml(str);
                    res = new IqsrOrderNumInfo(xd.DocumentElement);
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - error getting next order info: {0}", ex.Message);
            }
            return res;
        }

        /// <summary>
        /// With destinationIpAddress set, only that peer is updated; otherwise every peer queue is.
        /// Transactions whose order number is 0 are never sent.
        /// </summary>
        public void SendTransactionRefresh(MonitorTransaction monitorTransaction, string destinationIpAddress = null)
        {
            lock (lockObject)
            {
                Trace.TrcFull("IQSR - SendTransactionRefresh '{0}'", monitorTransaction.ID);

                if (monitorTransaction.OrderNum == 0)
                {
                    Trace.TrcFull("IQSR - SendTransactionRefresh - Order number is 0, skip");
                    return;
                }

                try
                {
                    List<string> destinations = new List<string>();
                    if (destinationIpAddress != null)
                    {
                        Trace.TrcFull("IQSR - SendTransactionRefresh - Send to '{0}'", destinationIpAddress);
                        destinations.Add(destinationIpAddress);
                    }
                    else
                    {
                        Trace.TrcFull("IQSR - SendTransactionRefresh - Number of destination queues: {0}", DestinationQueues.Count);

                        foreach (MessageQueueManager q in DestinationQueues)
                        {
                            Trace.TrcFull("IQSR - SendTransactionRefresh - Send to '{0}'", q.DestinationIpAddress);
                            destinations.Add(q.DestinationIpAddress);
                        }
                    }

                    // The transaction is serialized to a string and embedded as the text of the
                    // data element; the receiver reads it back with DeserializeString.
                    foreach (var address in destinations)
                    {
                        var serializer = new Serializator();
                        XmlStringWriter xws = new XmlStringWriter();

                        xws.WriteStartElement(transactionRefresh);
                        xws.WriteElement("data", serializer.SerializeToString(monitorTransaction));
                        xws.WriteEndElement();

                        SendAsyncMessage(xws.ToString(), address);
                    }
                }
                catch (Exception ex)
                {
                    Trace.Trc("IQSR - Exception in SendTransactionRefresh");
                    Trace.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Broadcast without waiting; each peer raises OnRemoveTransaction with the ID.
        /// </summary>
        public void RemoveTransaction(string transactionID)
        {
            try
            {
                XmlStringWriter xws = new XmlStringWriter();
                xws.WriteStartElement(removeTransaction);
                xws.WriteElement("transaction-id", transactionID);
                xws.WriteEndElement();

                foreach (MessageQueueManager q in DestinationQueues)
                    SendAsyncMessage(xws.ToString(), q.DestinationIpAddress);
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - Exception in RemoveTransaction");
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Sent only to the master, with the date in invariant format so both sides parse it the
        /// same way. The receiver raises OnSyncTransactions with that date and this till's IP
        /// address.
        /// </summary>
        public void SyncTransactions(string masterAddress, DateTime dateFrom)
        {
            try
            {
                XmlStringWriter xws = new XmlStringWriter();
                xws.WriteStartElement(syncTransactions);
                xws.WriteElement("date-from", dateFrom.ToString(DateTimeFormatInfo.InvariantInfo));
                xws.WriteEndElement();

                SendAsyncMessage(xws.ToString(), masterAddress);
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - Exception in SyncTransactions");
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Only Server nodes receive it, and they act on it only if they have a pager device.
        /// </summary>
        public void CallPager(int pagerNum)
        {
            try
            {
                XmlStringWriter xws = new XmlStringWriter();
                xws.WriteStartElement(callPager);
                xws.WriteElement("pager-num", pagerNum);
                xws.WriteEndElement();

                foreach (MessageQueueManager q in DestinationQueues.Where((q) => q.NodeType == MSPNodeType.Server))
                    SendAsyncMessage(xws.ToString(), q.DestinationIpAddress);
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - Exception in CallPager");
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Goes to at most one peer, the queue whose till ID matches; an unknown or inactive till
        /// is silently skipped. The receiver raises the CS_Reload coordination event.
        /// </summary>
        public void Shutdown(int tillID)
        {
            XmlStringWriter xws = new XmlStringWriter();
            xws.WriteStartElement(shutdown);
            xws.WriteEndElement();
            var queue = DestinationQueues.FirstOrDefault(i => i.TillID == tillID);
            if (queue != null)
                SendAsyncMessage(xws.ToString(), queue.DestinationIpAddress);
        }

        /// <summary>
        /// Broadcast without waiting; each peer parses the status text with SafeConvert.ToBoolean
        /// and raises OnPrintersStatusChanged.
        /// </summary>
        public void SetPrintersEnabled(bool printersEnabled)
        {
            XmlStringWriter xws = new XmlStringWriter();
            xws.WriteStartElement(p2pPrintersEnabled);
            xws.WriteElement("status", printersEnabled);
            xws.WriteEndElement();

            foreach (MessageQueueManager q in DestinationQueues)
                SendAsyncMessage(xws.ToString(), q.DestinationIpAddress);
        }

        /// <summary>
        /// Entry point for synchronous messages the messaging layer does not recognize. The answer
        /// is replaced only when the dispatcher produced one.
        /// </summary>
        public void MSP_UnknownTCPSyncMessageHandler(string message, string ipAddress, ref string answer)
        {
            ProcessP2PMessage(true, message, ipAddress, ref answer);
        }

        /// <summary>
        /// Entry point for async messages. Standard processing is skipped only for recognized
        /// commands, and any answer built here is discarded because async senders expect none.
        /// </summary>
        public void PM_OnBeforeProcessP2PAsyncMessage(string ipAddress, ref string message, ref bool skipStandardProcessing)
        {
            string answer = string.Empty;
            if (ProcessP2PMessage(false, message, ipAddress, ref answer))
                skipStandardProcessing = true;
        }

        /// <summary>
        /// Only the first part of the split message is parsed as XML. The result is true when the
        /// root names a known command and false for a missing or unknown root; answerToReturn is
        /// copied out after the lock so answer is set only when a handler produced one.
        /// </summary>
        bool ProcessP2PMessage(bool sync, string message, string ipAddress, ref string answer)
        {
            string answerToReturn = null;

            bool result = SyncManager.ExecuteWithLock(_processMessageLocker, () =>
            {
                StringCollection splitString = BL.MSP.SplitMessage(message);
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(splitString[0]);

                XmlElement root = xd.DocumentElement;
                if (root == null)
                    return false;

                Trace.Trc("IQSR - received {0} message '{1}' from IP: {2}", sync ? "sync" : "async", root.Name, ipAddress);

                switch (root.Name)
                {
                    case whoIsMaster:
                        // "OK" only when this till is master; otherwise the answer stays unset and
                        // WhoIsMaster moves on to the next server.
                        if (OnIsMaster != null)
                            answerToReturn = OnIsMaster() ? "OK" : answerToReturn;
                        break;
                    case newMaster:
                        // Passes the requester's IP so the host can record the new master; the
                        // "KO" reply makes TakeMastership fail.
                        if (OnNewMaster != null)
                            answerToReturn = OnNewMaster(ipAddress) ? "OK" : "KO";
                        break;
                    case getNextOrderNum:
                        if (OnGetNextOrderNum != null)
                            answerToReturn = OnGetNextOrderNum().ToString();
                        break;
                    case getOrderNum:
                        if (OnGetOrderNum != null)
                        {
                            IqsrOrderNumInfo info = OnGetOrderNum();
                            if (info != null)
                            {
                                // The reply reuses the setOrderNum layout, so the requester's
                                // IqsrOrderNumInfo(XmlElement) constructor reads it back in the
                                // same way as a broadcast.
                                XmlStringWriter xws = new XmlStringWriter();
                                xws.WriteStartElement(setOrderNum);

                                xws.WriteElement("order-num", info.OrderNum);

                                if (info.BookkeepingDate.HasValue)
                                    xws.WriteElement("bookkeeping-date", info.BookkeepingDate.Value.ToString("yyyy-MM-dd"));

                                xws.WriteEndElement();
                                answerToReturn = xws.ToString();
                            }
                        }
                        break;
                    case setOrderNum:
                        // A message without order-num is accepted but ignored.
                        if (root.SelectSingleNode("order-num") != null)
                        {
                            IqsrOrderNumInfo info = new IqsrOrderNumInfo(root);
                            OnSetOrderNum(info);
                        }
                        break;
                    case transactionRefresh:
                        {
                            XmlNode n = root.SelectSingleNode("data");
                            if (n != null)
                            {
                                var dataString = n.InnerText;
                                if (!string.IsNullOrEmpty(dataString))
                                {
                                    MonitorTransaction t = Serializator.DeserializeString<MonitorTransaction>(dataString);
                                    OnRefreshTransaction(t);
                                }
                            }
                            break;
                        }
                    case removeTransaction:
                        {
                            XmlNode n = root.SelectSingleNode("transaction-id");
                            if (n != null)
                            {
                                string transactionID = n.InnerText;
                                OnRemoveTransaction(transactionID);
                            }
                            break;
                        }
                    case syncTransactions:
                        {
                            // A missing date-from element and unparsable text both end as
                            // DateTime.MinValue, since that is also default(DateTime), so the sync
                            // then runs from the earliest possible date.
                            DateTime dateFrom = DateTime.MinValue;
                            XmlNode n = root.SelectSingleNode("date-from");
                            if (n != null)
                            {
                                string dateString = n.InnerText;
                                dateFrom = SafeConvert.ToDate(dateString, default(DateTime), DateTimeFormatInfo.InvariantInfo);
                            }

                            OnSyncTransactions(dateFrom, ipAddress);
                            break;
                        }
                    case callPager:
                        {
                            XmlNode n = root.SelectSingleNode("pager-num");
                            // Without a pager device the message is still reported as handled, so
                            // standard processing is skipped anyway.
                            if (n != null && BL.IsPagerDevicePresent())
                            {
                                int pagerNum = Convert.ToInt32(n.InnerText);
                                BL.SendPagerMessage(pagerNum, 0);
                            }
                            break;
                        }
                    case p2pPrintersEnabled:
                        {
                            XmlNode n = root.SelectSingleNode("status");
                            if (n != null)
                            {
                                bool printersStatus = SafeConvert.ToBoolean(n.InnerText);
                                OnPrintersStatusChanged(printersStatus);
                            }
                            break;
                        }
                    case shutdown:
                        BL.CoordinEvent(BLogic.BLogicEvents.CS_Reload, null, null);
                        break;
                    // Returning false lets the async path fall back to standard processing for
                    // messages this class does not know.
                    default:
                        return false;
                }
                return true;
            }, -1);

            if (answerToReturn != null)
                answer = answerToReturn;
            return result;
        }

        /// <summary>
        /// Order number and bookkeeping date as sent between tills; either field may be null when
        /// the XML lacks that element.
        /// </summary>
        [DebuggerDisplay("{OrderNum}, {BookkeepingDate}")]
        public class IqsrOrderNumInfo
        {
            public int? OrderNum;
            public DateTime? BookkeepingDate;

            public IqsrOrderNumInfo() { }

            public IqsrOrderNumInfo(int orderNum, DateTime bookkeepingDate)
            {
                OrderNum = orderNum;
                BookkeepingDate = bookkeepingDate;
            }

            /// <summary>
            /// Throws on a null root; absent elements leave their field null and present ones are
            /// converted with SafeConvert.
            /// </summary>
            public IqsrOrderNumInfo(XmlElement root)
            {
                if (root == null)
                    throw new Exception("Invalid root creating IqsrOrderNumInfo");
                XmlNode n = root.SelectSingleNode("order-num");
                if (n != null)
                    OrderNum = SafeConvert.ToInt32(n.InnerText);
                XmlNode d = root.SelectSingleNode("bookkeeping-date");
                if (d != null)
                    BookkeepingDate = SafeConvert.ToNullableDate(d.InnerText);
            }
        }
    }
}
