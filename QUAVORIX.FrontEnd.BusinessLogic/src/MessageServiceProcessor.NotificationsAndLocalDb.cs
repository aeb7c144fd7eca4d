/*
 * Builds the peer-to-peer XML messages this till sends about table locks, operator group
 * assignments, drink dispensers, system time, pings, report transactions and database copies, and
 * handles the incoming local-database and delta-database messages. Outgoing messages are built
 * with XmlStringWriter and passed to MS, either as fire-and-forget sends (often queued on the
 * thread pool) or as synchronous sends with a millisecond timeout whose boolean result is the
 * delivery outcome. Large payloads are sent as an XML header, then xmlSplitter, then the data; the
 * receive handlers read the header from the parsed document and the data from messageParts[1].
 * Database transfers are cut into 50 MB chunks that carry part numbers, CRC and timestamp, so the
 * receiver can reassemble them, and BL.DBM.RefreshingLocalDB keeps two incoming transfers from
 * being processed at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System.Xml;
using QUAVORIX.Core.Debug;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Core.DataClasses;
using System.Collections.Specialized;
using System.IO;
using Serializator = QUAVORIX.Serialization.XMLs.Serializator;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class MessageServiceProcessor : ITableMessagingService
    {
        #region Message service routines

        /// <summary>
        /// Sends a table notification either to one address or to every queue MS returns. With a
        /// destination, timeout 0 means one asynchronous send that returns true, and any other
        /// timeout returns the synchronous send's result. Without a destination, timeout 0 queues
        /// one thread-pool send per queue. Otherwise the first server queue that manages compatible
        /// halls and answers synchronously receives it synchronously, and every other eligible
        /// queue gets a thread-pool send. The queue path and any exception both end at the final
        /// return false.
        /// </summary>
        private bool SendTableRelatedMessage(string identifier, string message, string destinationIpAddress, List<string> excludedIpAddresses, int timeout, int? hallID = null)
        {
            try
            {

                // A non-null destinationIpAddress bypasses the queue list, excludedIpAddresses and
                // hallID entirely.
                if (destinationIpAddress is object)
                {
                    // if there is a specific target IP address we send just to it
                    if (timeout == 0)
                    {
                        MS.SendMessage(message, identifier, destinationIpAddress, MSPNodeType.Any, false);
                        return true;
                    }
                    else
                    {
                        return MS.SendSynchronousMessage(message, out string answer, destinationIpAddress, timeout, false);
                        // method ends
                    }
                }

                // else
                MSPNodeType targetNode;
                // On a slave the hall filter is dropped, so the server queues are requested
                // without narrowing by hall.
                if (NodeType == MSPNodeType.Slave)
                {
                    hallID = null;
                }

                // t is passed to GetQueues as well as choosing the target: a slave targets Server
                // queues, any other node type targets Any.
                var t = NodeType == MSPNodeType.Slave;
                targetNode = t ? MSPNodeType.Server : MSPNodeType.Any;

                List<MessageQueueManager> queues = MS.GetQueues(targetNode, true, t, hallID);

                bool messageWasSentSynchronously = false;

                foreach (MessageQueueManager queue in queues)
                {
                    // Exclusion compares the queue's destination string with the list entries, so
                    // an address written in a different form is not excluded.
                    if (excludedIpAddresses is object && excludedIpAddresses.Contains(queue.DestinationIpAddress))
                        continue;

                    // if we don't need to check if target is up, see next one
                    if (timeout == 0)
                    {
                        // The state array is created inside the loop body, so each queued work
                        // item captures its own destination address rather than the loop variable.
                        object[] state = new[] { message, identifier, queue.DestinationIpAddress };
                        ThreadPool.QueueUserWorkItem(o => MS.SendMessage(state));


                        continue; // so that we don't check other cases
                    }


                    // Once one server has answered synchronously, the flag is set and later server
                    // queues fall through to the asynchronous branch below instead of waiting for
                    // another timeout.
                    if (queue.NodeType == MSPNodeType.Server && queue.ManagesCompatibleHalls(hallID) && !messageWasSentSynchronously)
                    {
                        // if we need to check tha target is up, let's try online
                        if (MS.SendSynchronousMessage(message, out string answer, queue.DestinationIpAddress, timeout, false))
                        {
                            messageWasSentSynchronously = true;
                            continue;
                        }
                        // otherwise send immediately
                        object[] state = new[] { message, identifier, queue.DestinationIpAddress };
                        // Reached when a server queue did not answer within the timeout; it still
                        // gets the message, queued without waiting.
                        ThreadPool.QueueUserWorkItem(o => MS.SendMessage(state));
                    }
                    else if (NodeType != MSPNodeType.Slave || queue.NodeType != MSPNodeType.Slave)
                    {
                        object[] state = new[] { message, identifier, queue.DestinationIpAddress };
                        ThreadPool.QueueUserWorkItem(o => MS.SendMessage(state));
                    }
                    else
                    {
                        // Only the slave-to-slave combination reaches here, so slaves never notify
                        // other slaves directly.
                        Trace.TrcFull($"Table notification skipped for IP {queue.DestinationIpAddress}. " +
                            $"Current type {NodeType}, Target type {queue.NodeType}");
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                // Exception is handled: too heavy to try to send last sms if this
                // throws an exception... and we would're anyway in catch clause
            }
            return false;
        }


        /// <summary>
        /// Sends an operator-to-table-group assignment with the current online state, identified
        /// for example as "optabgroup 3-7" for operator 3 and group 7.
        /// </summary>
        public void NotifyOperatorTableGroupAssignment(int operatorID, int tableGroupID)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("operator-group-assignment");
            sb.WriteElement("operator-id", operatorID);
            sb.WriteElement("table-group-id", tableGroupID);
            sb.WriteElement("online", BL.DBM.Online);
            sb.WriteEndElement();
            var message = sb.ToString();

            var identifier = string.Format("optabgroup {0}-{1}", operatorID, tableGroupID);

            MS.SendMessage(message, identifier);
        }

        /// <summary>
        /// Sends the removal of an operator's table group assignment, identified for example as
        /// "deloptabgroup 3".
        /// </summary>
        public void NotifyDeleteOperatorTableGroupAssignment(int operatorID)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("delete-operator-group-assignment");
            sb.WriteElement("operator-id", operatorID);
            sb.WriteElement("online", BL.DBM.Online);
            sb.WriteEndElement();
            var message = sb.ToString();

            var identifier = string.Format("deloptabgroup {0}", operatorID);

            MS.SendMessage(message, identifier);
        }

        /// <summary>
        /// Builds the table-lock XML: lock owner operator, this till, the extra lock key, hall and
        /// the time of locking. lock-on-db is always written as false.
        /// </summary>
        public string BuildTableLockMessage(string GUID, string additionalLockKey, DbOperator op, int? hallID)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("table-lock");
            sb.WriteElement("guid", GUID);
            // The guid element has already been written, but the writer is abandoned, so an empty
            // GUID yields only the empty string.
            if (string.IsNullOrEmpty(GUID))
                // We must return an empty string for p2p write sql
                return "";
            sb.WriteElement("node-type", NodeType);
            sb.WriteElement("lock-on-db", false);
            sb.WriteElement("operator-id", op.ID);
            sb.WriteElement("operator-code", op.Code);
            sb.WriteElement("operator-description", op.Description);
            sb.WriteElement("till-id", BL.DB.Till.ID);
            sb.WriteElement("till-code", BL.DB.Till.Code);
            sb.WriteElement("additional-lock-key", additionalLockKey);
            sb.WriteElement("till-description", BL.DB.Till.Description);
            sb.WriteElement("hall-id", hallID);
            sb.WriteElement("lock-timestamp", BL.SystemTime);
            sb.WriteEndElement();
            return sb.ToString();
        }
        /// <summary>
        /// Builds the lock message, sends it and returns the same XML to the caller. A slave waits
        /// up to 5000 ms for a server to confirm the lock synchronously; other node types use
        /// timeout 0, which only queues asynchronous sends.
        /// </summary>
        public string NotifyTableLock(string GUID, string additionalLockKey, DbOperator op, int? hallID = null)
        {
            var message = BuildTableLockMessage(GUID, additionalLockKey, op, hallID);

            // The send result is not used; the returned message is the only output.
            int timeout = NodeType == MSPNodeType.Slave ? 5000 : 0;
            SendTableRelatedMessage($"Lock-{GUID}", message, null, null, timeout, hallID);
            return message;

        }

        /// <summary>
        /// Builds the table-unlock XML and returns through hallID the hall of the table looked up
        /// by table.TableID. If no table with that ID exists, hall-id is omitted from the XML and
        /// hallID stays null.
        /// </summary>
        public string BuildTableUnlockMessage(DbSuspendedTable table, out int? hallID)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("table-unlock");
            sb.WriteElement("guid", table.GUID);
            sb.WriteElement("node-type", NodeType);
            sb.WriteElement("unlock-on-db", false);
            hallID = null;
            var dbTable = BL.DB.GetTableByID(table.TableID);
            if (dbTable != null)
            {
                hallID = dbTable.HallID;
                sb.WriteElement("hall-id", hallID);
            }

            sb.WriteEndElement();
            return sb.ToString();
        }

        /// <summary>
        /// Tables without a GUID were never announced as locked, so nothing is sent for them.
        /// </summary>
        public void NotifyTableUnlock(DbSuspendedTable table)
        {
            if (string.IsNullOrEmpty(table.GUID)) return;
            var hallID = (int?)null;
            var message = BuildTableUnlockMessage(table, out hallID);
            // Same timeout rule as NotifyTableLock, and the same "Lock-" identifier, so lock and
            // unlock messages for one GUID share an identifier.
            int timeout = NodeType == MSPNodeType.Slave ? 5000 : 0;
            SendTableRelatedMessage($"Lock-{table.GUID}", message, null, null, timeout, hallID);
        }

        /// <summary>
        /// Sends this till's IP address and till ID to one node, keyed by the GUID, to ask it to
        /// resend the lock for that GUID.
        /// </summary>
        public void ResendTableLock(string GUID, string destinationIpAddress)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("resend-table-lock");
            sb.WriteElement("guid", GUID);
            // As in BuildTableLockMessage, the partly written XML is discarded when the GUID is
            // empty, and nothing is sent.
            if (string.IsNullOrEmpty(GUID))
                return;
            sb.WriteElement("ipAddress", MS.LocalIPAddress.ToString());
            sb.WriteElement("till-id", BL.DB.Till.ID);
            sb.WriteEndElement();
            var message = sb.ToString();

            MS.SendMessage(message, GUID, destinationIpAddress, MSPNodeType.MasterOrClient, true);
        }

        /// <summary>
        /// Builds the slave lock-status XML with this till's ID. A null or empty GUID is written as
        /// the literal text "empty", so the element never ends up empty.
        /// </summary>
        public string BuildNotifySlaveLockStatusMessage(bool isLocked, string GUID)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("slave-lock-status");
            sb.WriteElement("locked", isLocked);
            sb.WriteElement("lock-till-id", BL.DB.Till.ID);
            sb.WriteElement("last-guid-released", string.IsNullOrEmpty(GUID) ? "empty" : GUID);
            sb.WriteEndElement();
            return sb.ToString();
        }
        /// <summary>
        /// Always goes to the given address with a 5000 ms synchronous send; a null address would
        /// fall into the queue-broadcast path of SendTableRelatedMessage.
        /// </summary>
        public void NotifySlaveLockStatus(bool isLocked, string destinationIpAddress, string GUID)
        {
            var message = BuildNotifySlaveLockStatusMessage(isLocked, GUID);
            SendTableRelatedMessage($"slave-lock-status", message, destinationIpAddress, null, 5000);
        }

        /// <summary>
        /// Broadcasts a dispenser's availability through MS.SendBroadcast, not through the queues.
        /// </summary>
        public void NotifyDrinkDispenser(int drinkDispenserCode, bool active)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("drink-dispenser-available");
            sb.WriteElement("code", drinkDispenserCode);
            sb.WriteElement("active", active);
            sb.WriteEndElement();
            var message = sb.ToString();

            MS.SendBroadcast(message);
        }

        /// <summary>
        /// Tells every active queue the new server date. Task.Run returns at once, and
        /// Parallel.ForEach then sends to the queues concurrently with a 2000 ms timeout each.
        /// Failures are only traced; nothing is retried or reported to the caller.
        /// </summary>
        public void NotifyNewSystemTime(DateTime systemTime)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("sync-server-date");
            sb.WriteElement("server-date", systemTime);
            sb.WriteEndElement();
            var message = sb.ToString();

            Task.Run(() => Parallel.ForEach(ActiveQueues, queue =>
            {
                if (MS.SendSynchronousMessage(message, out _, queue.DestinationIpAddress, 2000, MSPNodeType.Any))
                {
                    Trace.Trc("SyncServerDate - Message <sync-server-date> sent to IP = {0} ", queue.DestinationIpAddress);
                }
                else
                {
                    Trace.Trc("SyncServerDate - Was not possible to send the <sync-server-date> message to IP = {0} ", queue.DestinationIpAddress);
                }
            }));
        }

        /// <summary>
        /// Asks the gateway synchronously, within 5000 ms, for the debits of one dispenser and
        /// operator. The raw reply is returned in answer, and the boolean only says whether a reply
        /// arrived.
        /// </summary>
        public bool RequestDrinkDispenserDebits(int operatorID, int drinkDispenserCode, string gatewayAddress, out string answer)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("get-drink-dispenser-debits");
            sb.WriteElement("dispenser-code", drinkDispenserCode);
            sb.WriteElement("operator-id", operatorID);
            sb.WriteEndElement();
            var message = sb.ToString();

            return MS.SendSynchronousMessage(message, out answer, gatewayAddress, 5000);
        }

        /// <summary>
        /// Copies the Messaging credit field by field into the local DrinkDispenserCredit type
        /// before sending. The ErrorMessage and RecordNum that SendDrinkDispenserCredit writes back
        /// land on this new object.
        /// </summary>
        void ITableMessagingService.SendDrinkDispenserCredit(QUAVORIX.Messaging.DrinkDispensers.DrinkDispenserCredit credit, string gatewayAddress)
        {
            SendDrinkDispenserCredit(new DrinkDispenserCredit
            {
                ArticleCode = credit.ArticleCode,
                DrinkDispenserArticleCode = credit.DrinkDispenserArticleCode,
                DrinkDispenserCode = credit.DrinkDispenserCode,
                ErrorMessage = credit.ErrorMessage,
                OperatorCode = credit.OperatorCode,
                Quantity = credit.Quantity,
                RecordNum = credit.RecordNum
            }, gatewayAddress);
        }

        /// <summary>
        /// Builds a header holding the dispenser code and a fresh GUID, then xmlSplitter, then the
        /// whole credit serialized as XML. Each call produces a different GUID, even for the same
        /// credit.
        /// </summary>
        public string BuildSendDrinkDispenserCreditMessage(DrinkDispenserCredit credit)
        {
            var sb = new XmlStringWriter();
            var guid = Guid.NewGuid();
            sb.WriteStartElement("send-drink-dispenser-credit");
            sb.WriteElement("dispenser-code", credit.DrinkDispenserCode);
            sb.WriteElement("guid", guid);
            sb.WriteEndElement();

            var message = sb.ToString() + xmlSplitter;

            var serializator = new Serializator();
            var xmlCredit = serializator.SerializeToString(credit);

            message += xmlCredit;

            return message;
        }

        /// <summary>
        /// The same message, GUID included, is reused for every attempt, so retries carry one
        /// identity.
        /// </summary>
        public void SendDrinkDispenserCredit(DrinkDispenserCredit credit, string gatewayAddress)
        {
            var message = BuildSendDrinkDispenserCreditMessage(credit);

            var serializator = new Serializator();

            // Tries up to three times with 10000 ms each, so a fully failing call blocks for about
            // 30 seconds. On a reply, ErrorMessage and RecordNum are taken from the deserialized
            // answer; after three failures ErrorMessage holds the translated network error.
            for (int i = 0; i < 3; i++)
            {
                if (MS.SendSynchronousMessage(message, out string answer, gatewayAddress, 10000))
                {
                    var dispenserCredit = serializator.DeserializeFromString<DrinkDispenserCredit>(answer);
                    credit.ErrorMessage = dispenserCredit.ErrorMessage;
                    credit.RecordNum = dispenserCredit.RecordNum;
                    break;
                }
                else
                {
                    credit.ErrorMessage = QUAVORIX.Translation.Trl.T("Network communication error");
                }
            }
        }

        /// <summary>
        /// Puts all statements into one message with one sql element each, in array order, and
        /// sends it without an identifier. An empty array sends an element with no children.
        /// </summary>
        public void ExecuteSqlStatements(string[] sqlStatements)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("execute-sql-statements");
            foreach (var sql in sqlStatements)
            {
                sb.WriteElement("sql", sql);
            }
            sb.WriteEndElement();
            var message = sb.ToString();
            MS.SendMessage(message, "");

        }

        public void RefreshPreferredServer()
        {
            MS.RefreshPreferredServer();
        }


        public void OverrideP2POnlineState(ref bool p2pOnlineState)
        {
        }


        bool ITableMessagingService.Ping(MSPNodeType nodeType, bool pingFirst, bool onlyCompatibleServer)
        {
            return Ping(nodeType, pingFirst, onlyCompatibleServer);
        }

        /// <summary>
        /// Tries the queues whose NodeType equals nodeType in the order GetQueues returns them, and
        /// returns true at the first one that answers a ping. With pingFirst only the first
        /// matching queue is tried, so one failure returns false at once.
        /// </summary>
        public virtual bool Ping(MSPNodeType nodeType, bool pingFirst, bool onlyCompatibleServer)
        {
            var queues = MS.GetQueues(nodeType, onlyCompatibleServer, true, null);
            foreach (var queue in queues)
            {
                if (queue.NodeType == nodeType)
                {
                    if (Ping(queue.DestinationIpAddress))
                        return true;

                    if (pingFirst)
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false without sending when the last IP address check failed. Otherwise only the
        /// first active queue with this till ID is pinged, and its result is returned; an unknown
        /// till ID gives false.
        /// </summary>
        public bool Ping(int tillID)
        {
            if (!IPAddressUtils.LastCheckIpAddressWasValid)
            {
                return false;
            }

            foreach (var queue in ActiveQueues)
            {
                if (queue.TillID == tillID)
                    return Ping(queue.DestinationIpAddress);
            }

            return false;
        }

        /// <summary>
        /// Sends an empty ping element and waits up to 5000 ms; the reply content is ignored, only
        /// its arrival counts.
        /// </summary>
        public bool Ping(string ipAddress)
        {
            var sb = new XmlStringWriter();
            sb.WriteStartElement("ping");
            sb.WriteEndElement();
            var message = sb.ToString();

            return MS.SendSynchronousMessage(message, out _, ipAddress, 5000);
        }

        /// <summary>
        /// Clears the shared tillInUDPListening dictionary, records startUDPPingTime, broadcasts a
        /// udp-ping and blocks the calling thread for 15 seconds. It then returns the dictionary
        /// itself, not a copy. The lock is held through the wait, so concurrent callers run one
        /// after another, each taking at least 15 seconds.
        /// </summary>
        public Dictionary<string, string> UDPPing()
        {
            lock (tillInUDPListening)
            {
                tillInUDPListening.Clear();

                var sb = new XmlStringWriter();
                sb.WriteStartElement("udp-ping");
                sb.WriteEndElement();
                var message = sb.ToString();
                startUDPPingTime = DateTime.Now;
                MS.SendBroadcast(message);
                Thread.Sleep(15 * 1000);
                return tillInUDPListening;
            }

        }


        /// <summary>
        /// Asks a node for its current operator with a 5000 ms timeout. The ID is read from the
        /// operator-id child of the reply's root element. A missing element converts to 0, and a
        /// failed send also leaves 0; a reply that cannot be parsed or converted is logged and also
        /// gives 0.
        /// </summary>
        public int GetLoggedInOperator(string ipAddress)
        {
            var ret = 0;

            var sb = new XmlStringWriter();
            sb.WriteStartElement("current-operator");
            sb.WriteEndElement();
            var message = sb.ToString();
            try
            {
                if (MS.SendSynchronousMessage(message, out string answer, ipAddress, 5000, false))
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(answer);
                    ret = Convert.ToInt32(doc?.SelectSingleNode("*/operator-id")?.InnerText);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Finds the first active queue matching both shop and till code. An unmatched pair returns
        /// 0, the same value as "no operator".
        /// </summary>
        public int GetLoggedInOperator(string shopCode, string tillCode)
        {
            foreach (var queue in ActiveQueues)
            {
                if (queue.TillCode == tillCode && queue.ShopCode == shopCode)
                {
                    return GetLoggedInOperator(queue.DestinationIpAddress);
                }
            }
            return 0;
        }


        /// <summary>
        /// Returns null without sending when NodeRegistrationQuery refuses the address. Otherwise
        /// it waits up to 300000 ms (5 minutes) for the transactions and returns the reply split by
        /// SplitMessage; a timeout also gives null.
        /// </summary>
        public StringCollection GetReportTransactions(string ipAddress, DateTime startDate, DateTime endDate, bool useBookkeepingDate, int operatorID, bool training, string transactionFilePatternOverride)
        {
            if (!MS.NodeRegistrationQuery(ipAddress, true, true, false))
            {
                Trace.Trc("WARNING: GetReportTransactions did not send request to " + ipAddress + " because of NodeRegistrationQuery failure");
                return null;
            }

            var sb = new XmlStringWriter();
            sb.WriteStartElement("get-report-transactions");
            sb.WriteElement("start-date", startDate);
            sb.WriteElement("end-date", endDate);
            sb.WriteElement("operator-id", operatorID);
            sb.WriteElement("use-bookkeeping-date", useBookkeepingDate);
            sb.WriteElement("training", training);
            sb.WriteElement("file-name-override", transactionFilePatternOverride);
            sb.WriteEndElement();
            var message = sb.ToString();

            if (MS.SendSynchronousMessage(message, out string answer, ipAddress, 300000))
            {
                return SplitMessage(answer);
            }
            return null;
        }

        /// <summary>
        /// Runs the database send on a thread-pool thread so the caller is not blocked; a null or
        /// empty address means every eligible active queue.
        /// </summary>
        internal void ProcessSendLocalDB(string ipAddress)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(ProcessSendLocalDBBackground), ipAddress);
        }

        /// <summary>
        /// Slaves never send their database, and mobile devices send it only when the shop's
        /// MobiledevicesSendDB flag is set. With no address, there must also be at least one active
        /// queue.
        /// </summary>
        private void ProcessSendLocalDBBackground(object state)
        {
            var ipAddress = state as string;
            if ((string.IsNullOrEmpty(ipAddress) && ActiveQueues.Length == 0) || NodeType == MSPNodeType.Slave || (NodeType == MSPNodeType.MobileDevice && !BL.DB.Shop.MobiledevicesSendDB))
            {
                Trace.Trc("Send Local DB Background skipped because the NodeType is Slave or\nMobile device (And flag Mobile device send DB is disabled) or there are not active queues");
                return;
            }

            var sentQueue = new List<int>();
            // Commits SQLite before the database files are read into chunks.
            BL.DB.SQLite3Commit();
            if (string.IsNullOrEmpty(ipAddress))
            {
                //If destinationIpAddress param is null, then send databse to all
                //available nodes filtered by the same shop and avoinding resend to same till

                foreach (var queue in ActiveQueues)
                {
                    // Same filters as above, applied to the targets: no slaves, mobile devices
                    // only with the shop flag, only queues of this shop, and no till whose ID is
                    // already in sentQueue.
                    if (queue.NodeType == MSPNodeType.Slave) continue;
                    if (!BL.DB.Shop.MobiledevicesSendDB && queue.NodeType == MSPNodeType.MobileDevice) continue;
                    if (queue.ShopID != BL.DB.Shop.ID) continue;
                    if (sentQueue.Contains(queue.TillID)) continue;
                    if (!SendDBMessage(queue.DestinationIpAddress))
                    {
                        sentQueue.Add(queue.TillID);
                    }
                }
            }
            else
            {
                //!!!!HERE IS THE CORRECT pATH TO SEND DB
                SendDBMessage(ipAddress);
            }
        }
        /// <summary>
        /// Sends every extra database listed by BL.DBM.ExtraDatabaseNames, then LocalDB, each in
        /// chunks of chunkSize bytes. Every chunk is a synchronous send with a 120000 ms timeout. A
        /// failed send or an answer of "false" stops the current database, and the loop moves on to
        /// the next one.
        /// </summary>
        private bool SendDBMessage(string destinationIpAddress)
        {
            const int chunkSize = 50 * 1024 * 1024;                        // Le aumento a 50 MB, cuando eran 5MB tardaba horas en enviar una DB de 500 MB
            var answer = "true";
            var timeOut = DateTime.Now;

            try
            {
                foreach (string dbName in BL.DBM.ExtraDatabaseNames)
                {
                    long startPosition = 0;
                    string message;
                    // GetDBMessage returns the empty string once startPosition is past the data,
                    // which ends the chunk loop. For example, a 120 MB file is sent as chunks
                    // starting at 0, 50 MB and 100 MB.
                    while ((message = GetDBMessage(dbName, startPosition, chunkSize)) != "")
                    {
                        answer = "true";
                        Trace.Trc("Send extra local DB name {0} to IP: {1}", dbName, destinationIpAddress);
                        timeOut = DateTime.Now;
                        var sent = MS.SendSynchronousMessage(message, out answer, destinationIpAddress, 2 * 60 * 1000, MSPNodeType.MasterOrClient);     // Le aumento a 120 segundos (2 minutos)
                        // Each chunk string can be tens of megabytes, so a collection is forced
                        // before the next chunk is built.
                        GC.Collect();
                        if (!sent || answer == "false")
                        {
                            break;
                        }
                        Trace.Trc("Extra local DB name {0} sent to IP: {1} in {2}", dbName, destinationIpAddress, (DateTime.Now - timeOut).ToString());
                        startPosition += chunkSize;
                    }
                }

                // Se envia al final el LocalDB porque es quien valida desde la Gateway el mensaje recibido en el Terminal
                long lStartPosition = 0;
                string lMessage;
                while ((lMessage = GetDBMessage("LocalDB", lStartPosition, chunkSize)) != "")
                {
                    Trace.Trc("Send local DB to IP: {0}", destinationIpAddress);
                    timeOut = DateTime.Now;
                    Trace.Trc("Entering SendLocalDb on thread {0}", Thread.CurrentThread.ManagedThreadId);
                    var lSent = MS.SendSynchronousMessage(lMessage, out answer, destinationIpAddress, 2 * 60 * 1000, MSPNodeType.MasterOrClient); // Le aumento a 120 segundos (2 minutos)
                    GC.Collect();
                    Trace.Trc("Exiting SendLocalDb on thread {0}", Thread.CurrentThread.ManagedThreadId);
                    if (!lSent || answer == "false")
                    {
                        break;
                    }
                    Trace.Trc("Local DB sent to IP: {0} in {1}", destinationIpAddress, (DateTime.Now - timeOut).ToString());
                    lStartPosition += chunkSize;
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return SafeConvert.ToBoolean(answer);
        }

        /// <summary>
        /// Builds one chunk message: a set-local-db-data header with database name, shop code,
        /// program version, timestamp, chunk position, CRC, part numbers and source till, then
        /// xmlSplitter, then the data. When an ODBC customer connection string is returned, it is
        /// appended after another xmlSplitter, encrypted. ProcessSetLocalDbData reads these same
        /// element names and parts.
        /// </summary>
        private string GetDBMessage(string dbName, long startPosition, int chunkSize)
        {
            var messageWriter = new XmlStringWriter();
            messageWriter.WriteStartElement("set-local-db-data");
            messageWriter.WriteElement("db-name", dbName);
            messageWriter.WriteElement("shop-code", BL.DB.Shop.Code);
            messageWriter.WriteElement("program-version", BL.GetVersion(2, true));
            // fix --> para que no se baje dos veces la LocalDB cuando ya viene
            var t = BL.DBM.LocalDBTimestamp;
            if (dbName != "LocalDB")
            {
                // Extra databases use the timestamp of their own .sqlite file in LocalDbDirectory;
                // LocalDB uses the timestamp BL.DBM keeps for it.
                t = StringExtension.GetFileTimestamp(BL.DBM.LocalDbDirectory + dbName + ".sqlite");
            }
            messageWriter.WriteElement("db-timestamp", t);
            string data;
            string odbcCustomerDBConnectionString;
            long fileLength;
            uint locDBCRC;

            if (dbName == "LocalDB")
            {
                data = BL.DBM.GetLocalDbString(null, startPosition, chunkSize, out fileLength, out locDBCRC, out odbcCustomerDBConnectionString);
            }
            else
            {
                lock (dbName)
                {
                    Trace.Trc("Entering GetLocalDbData for DB {0} on thread {1}", dbName, Thread.CurrentThread.ManagedThreadId);
                    data = BL.DBM.GetLocalDbString(dbName, startPosition, chunkSize, out fileLength, out locDBCRC, out odbcCustomerDBConnectionString);
                    Trace.Trc("Exiting GetLocalDbData for DB {0} on thread {1}", dbName, Thread.CurrentThread.ManagedThreadId);
                }
            }

            if (data == "")
            {
                //last chunk of last database
                return "";
            }

            // Worked example with a 50 MB chunk size and a 120 MB file: the chunk at 100 MB gets
            // partNum 100/50+1 = 3, and numParts is 120/50 = 2, raised to 3 by the 20 MB
            // remainder. A file of exactly 100 MB gives 2 parts with no remainder.
            int partNum = (int)(startPosition / chunkSize) + 1;
            int numParts = (int)(fileLength / chunkSize);

            if ((fileLength % chunkSize) > 0)
            {   // Le puse un > 0, porque si el tamaño del archivo se separa exacto dentro del chunk, huvirian mas partes de las que realmente se estaban enviando
                numParts = numParts + 1;
            }

            messageWriter.WriteElement("chunk-start-position", startPosition);
            messageWriter.WriteElement("file-crc", locDBCRC);
            messageWriter.WriteElement("part-num", partNum);
            messageWriter.WriteElement("num-parts", numParts);
            messageWriter.WriteElement("source-till-id", BL.DB.Till.ID);
            messageWriter.WriteEndElement();
            string databaseInformation;
            if (string.IsNullOrWhiteSpace(odbcCustomerDBConnectionString))
            {
                // The XmlStringWriter is turned into its string by the concatenation.
                databaseInformation = messageWriter + xmlSplitter + data;
            }
            else
            {
                databaseInformation = messageWriter + xmlSplitter + data + xmlSplitter + Encryption.EncryptString(odbcCustomerDBConnectionString, null);
            }
            return databaseInformation;
        }

        /// <summary>
        /// Sends a delta database to every active queue as a header with shop code, version and
        /// last sequence, then xmlSplitter, then the bytes as Base64. Each send is synchronous with
        /// a timeout of 10 ms per byte, for example 1000000 ms for a 100000-byte delta. Results are
        /// discarded, and the sends run one after another on the calling thread.
        /// </summary>
        public void SendDeltaDbMessage(byte[] deltaDB, long deltaDbLastSequence)
        {
            if (ActiveQueues.Length == 0) return;

            var messageWriter = new XmlStringWriter();
            messageWriter.WriteStartElement("set-delta-local-db-data");
            messageWriter.WriteElement("shop-code", BL.DB.Shop.Code);
            messageWriter.WriteElement("program-version", BL.GetVersion(2, true));
            messageWriter.WriteElement("last-sequence", deltaDbLastSequence);
            messageWriter.WriteEndElement();
            string message = messageWriter + xmlSplitter + Convert.ToBase64String(deltaDB);
            foreach (var queue in ActiveQueues)
            {
                _ = MS.SendSynchronousMessage(message, out _, queue.DestinationIpAddress, deltaDB.Length * 10);
            }
        }

        #endregion Message service routines

        #region Receiving messages

        /// <summary>
        /// A missing node yields the empty string instead of null, so the numeric helpers below can
        /// parse the result unconditionally.
        /// </summary>
        private string GetNodeText(XmlNode root, string nodeName)
        {
            XmlNode node = root.SelectSingleNode(nodeName);
            if (node is object)
                return node.InnerText;

            return "";
        }

        /// <summary>
        /// Missing or non-numeric values become 0.
        /// </summary>
        private long GetNodeLong(XmlNode root, string nodeName)
        {
            if (long.TryParse(GetNodeText(root, nodeName), out var ret))
                return ret;
            return 0;
        }

        /// <summary>
        /// Missing, non-numeric or out-of-range values become 0.
        /// </summary>
        private int GetNodeInt(XmlNode root, string nodeName)
        {
            if (int.TryParse(GetNodeText(root, nodeName), out var ret))
                return ret;
            return 0;
        }

        private DateTime GetNodeDate(XmlNode root, string nodeName)
        {
            return SerializationHelper.StringToDate(GetNodeText(root, nodeName));
        }


        /// <summary>
        /// Receives one chunk from GetDBMessage and writes it into LocalDB through
        /// ReplaceLocalDbP2P, or into an extra database through WriteExtraLocalDb. localDbReplaced
        /// is the text answer for the sender and becomes "true" only after the chunk was handled. A
        /// chunk that arrives while a refresh or local DB access is in progress, or comes from
        /// another shop, leaves it "false" without a trace.
        /// </summary>
        private void ProcessSetLocalDbData(XmlDocument doc, StringCollection messageParts, out string localDbReplaced, Transaction transaction)
        {
            var mutexGot = false;
            localDbReplaced = "false";
            try
            {
                if (!(BL.DBM.RefreshingLocalDB || BL.DBM.AccessToLocalDBInProgress))
                {
                    // mutexGot records that this call raised RefreshingLocalDB, so the finally
                    // block resets the flag only when this call set it and never clears another
                    // transfer's flag.
                    mutexGot = BL.DBM.RefreshingLocalDB = true;
                    XmlNode root = doc.DocumentElement;
                    if (root is object && BL.DB.Shop.Code == GetNodeText(root, "shop-code"))
                    {
                        var version = BL.GetVersion(3, true);
                        var remoteVersion = GetNodeText(root, "program-version");
                        // adaptor 4.3.0 versions stay the same
                        if (remoteVersion == "")
                            remoteVersion = "4.3.0";
                        // We only need to check the software version of the local DB transfer
                        if (!BL.DBM.CompareSoftwareVersions(remoteVersion, version, true))
                        {
                            Trace.Trc("The P2P remote till version {0}\ndoes not match program version {1}\nDatabase refused!", remoteVersion, version);
                            localDbReplaced = "false";
                            return;
                        }

                        var databaseName = GetNodeText(root, "db-name");
                        Trace.Trc("Start P2P update of local DB name {0} from thread {1}", databaseName, Thread.CurrentThread.ManagedThreadId);

                        var dbTimestamp = GetNodeDate(root, "db-timestamp");
                        var startPosition = GetNodeLong(root, "chunk-start-position");
                        // The CRC is written by the sender as an unsigned value and parsed as long
                        // before narrowing back to uint.
                        var locDBCRC = (uint)GetNodeLong(root, "file-crc");
                        var partNum = GetNodeInt(root, "part-num");
                        var numParts = GetNodeInt(root, "num-parts");
                        var sourceTillId = GetNodeInt(root, "source-till-id");

                        // The chunk is decoded from the second message part, then the Base64
                        // string is released so only the byte array stays in memory.
                        var data = Convert.FromBase64String(messageParts[1]);
                        messageParts[1] = null;

                        // An empty chunk writes nothing but still falls through and answers
                        // "true".
                        if (data.Length > 0)
                        {
                            if (databaseName == "LocalDB")
                            {
                                var databaseInformation = "";
                                // The third part exists only when the sender attached an encrypted
                                // ODBC connection string; without it an empty string is passed on.
                                if (messageParts.Count > 2)
                                {
                                    databaseInformation = Encryption.DecryptString(messageParts[2], out _);
                                }

                                if (!BL.P2PM.ReplaceLocalDbP2P(BL, transaction, dbTimestamp, data, startPosition, partNum, numParts, locDBCRC, sourceTillId, databaseInformation))
                                {
                                    localDbReplaced = "false";
                                    return;
                                }
                            }
                            else
                            {
                                // The name is later used to build a file path, so names with
                                // characters from Path.GetInvalidFileNameChars, such as '/', are
                                // refused before WriteExtraLocalDb.
                                if (databaseName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                                {
                                    Trace.Trc("The P2P extra local DB name {0} is not a valid file name\nDatabase refused!", databaseName);
                                    localDbReplaced = "false";
                                    return;
                                }
                                BL.DBM.WriteExtraLocalDb(dbTimestamp, databaseName, data, startPosition, partNum, numParts, locDBCRC);
                            }
                        }

                        GC.Collect();
                        localDbReplaced = "true";
                        Trace.Trc("End P2P update of local DB from thread {0}", Thread.CurrentThread.ManagedThreadId);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                if (mutexGot)
                {
                    BL.DBM.RefreshingLocalDB = false;
                }
            }
        }

        /// <summary>
        /// Applies a delta database sent by SendDeltaDbMessage. It needs at least two parts with
        /// non-empty data, the same shop code and a compatible program version. last-sequence
        /// converts to 0 when missing; any exception, including a bad Base64 part, is only logged.
        /// </summary>
        private void ProcessSetDeltaLocalDbData(XmlDocument doc, StringCollection messageParts)
        {
            try
            {
                if (messageParts.Count >= 2 && !string.IsNullOrEmpty(messageParts[1]))
                {
                    var root = doc.DocumentElement;
                    if (BL.DB.Shop.Code == root?.SelectSingleNode("shop-code")?.InnerText)
                    {
                        var version = BL.GetVersion(2, true);
                        var remoteVersion = root?.SelectSingleNode("program-version")?.InnerText;
                        // We only need to check the software version of the local DB transfer
                        if (!BL.DBM.CompareSoftwareVersions(remoteVersion, version, true))
                        {
                            Trace.Trc("The P2P remote till version {0}\ndoes not match program version {1}\nDatabase refused!", remoteVersion, version);
                            return;
                        }

                        var lastSequence = Convert.ToInt64(root?.SelectSingleNode("last-sequence")?.InnerText);
                        var data = Convert.FromBase64String(messageParts[1]);
                        messageParts[1] = null;
                        BL.DBM.UpdateDatabaseWithDeltaDbDetailed(BL, data, lastSequence, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }


        /// <summary>
        /// Asks each active queue of this shop for its local DB timestamp and downloads from the
        /// newest one when that copy is both recent enough and newer than the local one. Returns
        /// true when a download was started or a peer is already downloading. Returns false when
        /// nothing qualifies, including when there are no active queues.
        /// </summary>
        internal bool GetNewestLocalDB()
        {
            DateTime newestTimestamp = DateTime.MinValue;
            string ipAddress = null;
            foreach (var queue in ActiveQueues)
            {
                if (queue.ShopID != BL.DB.Shop.ID) continue;
                DateTime timeStamp = GetLocalDbTimestamp(queue.DestinationIpAddress);

                // A year-2100 timestamp stops the whole check at once, without querying the
                // remaining queues.
                if (timeStamp.Year == 2100)
                {
                    Trace.Trc($"Till {queue.TillCode} is downloading the local database, check skipped");
                    return true;
                }

                if (timeStamp > newestTimestamp)
                {
                    newestTimestamp = timeStamp;
                    ipAddress = queue.DestinationIpAddress;
                }
            }

            // Worked example with MaxDatabaseAge 60: a newest peer copy from 10:00, checked at
            // 10:30, passes because 11:00 is later than 10:30, and it is fetched if the local
            // timestamp is older than 10:00. The second test also ensures ipAddress was set by the
            // loop.
            if (newestTimestamp.AddMinutes(BL.DB.Till.MaxDatabaseAge) > DateTime.Now && newestTimestamp > BL.DBM.LocalDBTimestamp)
            {
                GetLocalDb(ipAddress);
                return true;
            }
            return false;
        }

        #endregion Receiving messages
    }
}
