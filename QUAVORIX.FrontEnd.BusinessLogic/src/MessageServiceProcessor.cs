/*
 * Connects the till's business logic (BL) to a peer-to-peer MessageService (MS) and answers the
 * requests that arrive through it. The constructor builds MS from the till and shop records in
 * BL.DB and the configured address and port, then subscribes to MS's events. Most of the public
 * properties and methods pass straight through to MS. Five custom events collect subscribers for
 * messages this class does not handle itself. TcpSyncMessageHandler splits each synchronous
 * request into XML documents and routes it by root element name to a Process… method, which
 * returns its reply through an out string. InitStaticAddresses rebuilds MS's list of peer
 * addresses from the local database, and ShowListDevicesInP2P pings peers and lists the ones that
 * answer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Serializator = QUAVORIX.Serialization.XMLs.Serializator;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class MessageServiceProcessor : ITableMessagingService
    {
        /// <summary>
        /// Set once in the constructor and used as the source of database records, configuration,
        /// UI dialogs and device managers.
        /// </summary>
        private readonly BLogic BL;
        /// <summary>
        /// Created at the end of the constructor; every pass-through member below depends on it, so
        /// none of them can be used before construction completes.
        /// </summary>
        private readonly MessageService MS;
        /// <summary>
        /// Subscriber lists behind the custom events declared below; they are replaced only under
        /// delegateLock, and keepOpenHandler is invoked with ?. so having no subscriber is allowed.
        /// </summary>
        private MessageNotification udpHandler;
        private UnknownTcpMessageNotification tcpHandler;
        private UnkownSyncMessageNotification tcpSyncHandler;
        private RegistrationMessageNotification nodeRegistrationHandler;
        private KeepOpenConnectionNotification keepOpenHandler;

        /// <summary>
        /// SplitMessage cuts multi-document messages on this exact text, newlines included; a
        /// sender that uses any other separator delivers a single part.
        /// </summary>
        private const string xmlSplitter = "\n@<<< xml documents splitter >>>>@\n";

        public const string XMLAttrDeleteLocalShiftsData = "delete-local-shifts";
        public const string XMLAttrDeleteShiftsTillIds = "delete-local-shifts-till-ids";

        private List<int> _shopsInSameLocation;

        public int NetworkPort
        {
            get { return MS.NetworkPort;}
            set { MS.NetworkPort = value; }
        }
        public IPAddress BroadcastIpAddress
        {
            get { return MS.BroadcastIpAddress; }
            set { MS.BroadcastIpAddress = value; }
        }
        public int RegistrationBroadcastInterval
        {
            get { return MS.RegistrationBroadcastInterval; }
            set { MS.RegistrationBroadcastInterval = value; }
        }

        /// <summary>
        /// Static, so the value is shared by every instance; assigning null does not clear the
        /// timeout but stores 5 in MessageService.
        /// </summary>
        public static int? TCPConnectionTimeout
        {
            get { return MessageService.TCPConnectionTimeout; }
            set
            {
                if (value.HasValue)
                    MessageService.TCPConnectionTimeout = value.Value;
                else
                    MessageService.TCPConnectionTimeout = 5;
            }
        }

        public MSPNodeType NodeType
        {
            get { return MS.NodeType; }
            set { MS.NodeType = value; }
        }

        /// <summary>
        /// Set to 5000 by the constructor.
        /// </summary>
        public int PingTimeout { get; set; }

        /// <summary>
        /// One lock shared by the add and remove accessors of all five events, so two threads
        /// subscribing at the same moment cannot both read the old delegate and lose one subscriber
        /// when they write back.
        /// </summary>
        private readonly object delegateLock = new object();

        /// <summary>
        /// Delegate.Combine and Delegate.Remove return new delegate objects, so the backing field
        /// is swapped as a whole; removing a handler that was never added leaves the field
        /// unchanged.
        /// </summary>
        public event MessageNotification UnknownUdpMessageHandler
        {
            add
            {
                lock (delegateLock)
                {
                    udpHandler = (MessageNotification) Delegate.Combine(udpHandler, value);
                }
            }
            remove
            {
                lock (delegateLock)
                {
                    udpHandler = (MessageNotification) Delegate.Remove(udpHandler, value);
                }
            }
        }

        public event UnknownTcpMessageNotification UnknownTcpMessageHandler
        {
            add
            {
                lock (delegateLock)
                {
                    tcpHandler = (UnknownTcpMessageNotification) Delegate.Combine(tcpHandler, value);
                }
            }
            remove
            {
                lock (delegateLock)
                {
                    tcpHandler = (UnknownTcpMessageNotification) Delegate.Remove(tcpHandler, value);
                }
            }
        }

        public event UnkownSyncMessageNotification UnknownTCPSyncMessageHandler
        {
            add
            {
                lock (delegateLock)
                {
                    tcpSyncHandler = (UnkownSyncMessageNotification) Delegate.Combine(tcpSyncHandler, value);
                }
            }
            remove
            {
                lock (delegateLock)
                {
                    tcpSyncHandler = (UnkownSyncMessageNotification) Delegate.Remove(tcpSyncHandler, value);
                }
            }
        }

        public event RegistrationMessageNotification NodeRegistrationHandler
        {
            add
            {
                lock (delegateLock)
                {
                    nodeRegistrationHandler = (RegistrationMessageNotification) Delegate.Combine(nodeRegistrationHandler, value);
                }
            }
            remove
            {
                lock (delegateLock)
                {
                    nodeRegistrationHandler = (RegistrationMessageNotification) Delegate.Remove(nodeRegistrationHandler, value);
                }
            }
        }

        public event KeepOpenConnectionNotification KeepOpenHandler
        {
            add
            {
                lock (delegateLock)
                {
                    keepOpenHandler = (KeepOpenConnectionNotification)Delegate.Combine(keepOpenHandler, value);
                }
            }
            remove
            {
                lock (delegateLock)
                {
                    keepOpenHandler = (KeepOpenConnectionNotification)Delegate.Remove(keepOpenHandler, value);
                }
            }
        }

        public MessageQueueManager[] ActiveQueues
        {
            get { return MS.ActiveQueues; }
        }

        /// <summary>
        /// Forwards the text to MS unchanged.
        /// </summary>
        public void SendBroadcast(string body)
        {
            MS.SendBroadcast(body);
        }

        public void SendNotification(string message, string identifier, string destinationIP)
        {
            MS.SendMessage(message, identifier, destinationIP, MSPNodeType.Any, false);
        }

        /// <summary>
        /// Forwards to MS with the flag set to false.
        /// </summary>
        public void QueryNodes()
        {
            MS.QueryNodes(false);
        }

        /// <summary>
        /// Address resolution example: when BL.MspIpAddress is null and the till's P2PIpAddress is
        /// an IPv4 address followed by ":9000", key keeps the address part and port becomes 9000. A
        /// non-numeric port part makes Convert.ToInt32 throw; the exception is traced and port
        /// keeps BL.MspNetworkPort. If TryParse fails, ipAddress stays null and is passed to MS as
        /// null.
        /// </summary>
        public MessageServiceProcessor(BLogic bl)
        {
            BL = bl;
            PingTimeout = 5000;
            IPAddress ipAddress = BL.MspIpAddress;
            string key = BL.DB.Till.P2PIpAddress;
            int port = BL.MspNetworkPort;
            if (ipAddress == null && !string.IsNullOrWhiteSpace(key))
            {
                if (key.Contains(":"))
                {
                    string[] values = key.Split(':');
                    key = values[0];
                    try
                    {
                        port = Convert.ToInt32(values[1]);
                    }
                    catch (Exception)
                    {
                        Trace.Trc("The P2P port on Till static address is not valid!");
                    }
                }
                IPAddress.TryParse(key, out ipAddress);
                // Used only when the till's static address is taken, so the broadcast address that
                // is passed to MS below becomes a fixed multicast address rather than the
                // configured one.
                BL.MspBroadcastAddress = IPAddress.Parse("239.255.255.255");
            }
            // MS receives the till's and shop's ID, code and description, the product version, the
            // resolved address and port, and the registration settings; the handlers are attached
            // right after it is built.
            MS = new MessageService(BL.DB.Till.ID, BL.DB.Till.Code, BL.DB.Till.Description, BL.GetProductVersion(), BL.DB.Shop.ID, BL.DB.Shop.Code, BL.DB.Shop.Description, ipAddress, port, BL.MspBroadcastAddress, BL.MspRegistrationBroadcastInterval, BL.NodeType, BL.DB.Till.IsOrderTakingOnly);
            MS.TcpSyncMessageReceived += MessageService_TcpSyncMessageReceived;
            MS.KeepOpenMessageReceived += KeepOpenMessageHandler;
            MS.UdpMessageReceived += MessageService_UdpMessageReceived;
            MS.NodeRegistrationReceived += MessageService_NodeRegistrationReceived;
            MS.UDPCommunicationException += UDPCommunicationExceptionHandler;
            MS.TcpMessageReceived += MessageService_TcpMessageReceived;
            // Set after construction; while true, Started reports true even when MS is not
            // running.
            MS.ForcedOffline = bl.MspForcedOffline;
        }


        /// <summary>
        /// Write-only: the hall IDs are handed to MS and cannot be read back from here.
        /// </summary>
        public int[] LocalHallIDs { set { MS.LocalHallIDs = value; } }

        /// <summary>
        /// The &amp;&amp; short-circuits, so when NetworkPort is zero or negative, MS.Start is
        /// never called and false is returned.
        /// </summary>
        public bool Start(bool resync = true)
        {
            return NetworkPort > 0 && MS.Start(BL.DB.Shop.P2PProtocolType, false, resync);
        }

        public void Stop()
        {
            Trace.Trc("Stop the message services");

            MS.Stop();
            Trace.Trc("Message services stopped");
        }

        /// <summary>
        /// Counts forced-offline mode as started, so callers do not try to start a service that has
        /// been deliberately kept offline.
        /// </summary>
        public bool Started
        {
            get { return MS.IsRunning || MS.ForcedOffline; }
        }


        /// <summary>
        /// Remembers the GUIDs of credits already sent to the drink dispenser, with the time they
        /// were sent; ProcessDrinkDispenserCredit reads, prunes and adds to it under a lock on the
        /// list itself.
        /// </summary>
        private readonly List<CreditLog> creditsList = new List<CreditLog>();

        private readonly object _lockMessageServiceTcpProcess = new object();
        private readonly object _lockMessageServiceUdpProcess = new object();

        private readonly ConcurrentQueue<TcpMessage> messageQueue = new ConcurrentQueue<TcpMessage>();

        private volatile bool processingMessages = false;

        internal DateTime startUDPPingTime = DateTime.MinValue;
        internal Dictionary<string, string> tillInUDPListening = new Dictionary<string, string>();

        /// <summary>
        /// Taken with Monitor.TryEnter rather than lock, so a call that overlaps a running rebuild
        /// returns immediately instead of waiting and rebuilding again.
        /// </summary>
        internal object InitStaticAddressesInProgress = new object();

        /// <summary>
        /// Builds the list of other tills' addresses in the same shop location and stores it in
        /// MS.StaticAddresses. The list is filled locally and assigned only at the end, so a
        /// failure partway through leaves the previous list in place.
        /// </summary>
        public void InitStaticAddresses()
        {
            if (!Monitor.TryEnter(InitStaticAddressesInProgress)) return;

            List<string> staticAdresses = new List<string>();

            try
            {
                string sStaticIp = BL.DB.Till.P2PIpAddress;
                string port = "";
                bool sUseSecurePort = false;
                // The three arguments are passed by ref and may all be rewritten; afterwards
                // sStaticIp is treated as this till's own address, and IPAddressUtils receives
                // that value.
                MessageService.SplitAddressPortString(ref sStaticIp, ref port, ref sUseSecurePort);
                IPAddressUtils.StaticIpAddress = sStaticIp;

                // The query selects every enabled till whose shop shares this shop's LocationID,
                // and that includes this till; the loop skips it below.
                string sql = string.Format("SELECT t.* FROM tills t INNER JOIN shops s ON t.shop_id = s.id WHERE t.enabled = 1 AND s.location_id = {0}", BL.DB.Shop.LocationID);
                DbTill[] tills = BL.DB.SelectObjectArray<DbTill>(sql, Int32.MaxValue, false);

                foreach (DbTill till in tills)
                {
                    String iAddress = till.P2PIpAddress;
                    // Reset before each split because the call takes them by ref, and otherwise
                    // the previous till's port and secure flag would carry over.
                    port = "";
                    sUseSecurePort = false;
                    MessageService.SplitAddressPortString(ref iAddress, ref port, ref sUseSecurePort);
                    // Extra addresses recorded for this till; they are used for validation when
                    // the till is this one, and as a fallback when another till has no static
                    // address.
                    sql = $"SELECT * FROM ad_till_ip_addresses WHERE till_id = {till.ID}";

                    DbGenericRecordNoID[] ipAddresses = BL.DB.SelectObjectArray<DbGenericRecordNoID>(sql, Int32.MaxValue, false);
                    // This till is never added to the list. Its static address is only checked
                    // against its own extra-address rows, and a row with the same address counts
                    // as a match when its port is null or equal to the split port. A mismatch is
                    // traced, not treated as an error.
                    if (till.ID == BL.DB.Till.ID)
                    {
                        if (!String.IsNullOrEmpty(iAddress) && ipAddresses != null && ipAddresses.Any())
                        {
                            bool found = false;
                            foreach (var extraAddress in ipAddresses)
                            {
                                if (extraAddress["ip_address"].ToString() != iAddress)
                                    continue;
                                if (extraAddress["port"] == null || extraAddress["port"].ToString() == port)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                Trace.Trc("Static P2P IP address {0} is not valid", till.P2PIpAddress, till.Code);
                            }
                        }
                        continue;
                    }

                    // A till's static address takes precedence; its extra-address rows are
                    // consulted only when the static address is empty after the split.
                    if (!string.IsNullOrEmpty(iAddress))
                    {
                        IPAddress nIP;
                        if (!IPAddress.TryParse(iAddress, out nIP) ||
                            ((BL.DB.Shop.P2PProtocolType == P2PProtocolType.ClassicTCP || nIP.AddressFamily != AddressFamily.InterNetworkV6) &&
                             (BL.DB.Shop.P2PProtocolType != P2PProtocolType.ClassicTCP || nIP.AddressFamily != AddressFamily.InterNetwork)))
                        {
                            // Duplicates and this till's own address are never added. When a port
                            // was split off, it must equal MS.NetworkPort, so with NetworkPort
                            // 9000 a port of "9000" is accepted, "9001" is skipped and an empty
                            // port is accepted.
                            if (!staticAdresses.Contains(iAddress) && (String.IsNullOrWhiteSpace(sStaticIp) || sStaticIp != iAddress) && (String.IsNullOrWhiteSpace(port) || MS.NetworkPort.ToString() == port))
                                staticAdresses.Add(iAddress);
                        }
                    }
                    else
                    {
                        // Extra-address rows whose ip_address does not parse as an IPAddress are
                        // skipped; the ones that parse are stored in their normalised ToString
                        // form, so two spellings of the same address deduplicate.
                        foreach (var address in ipAddresses)
                        {
                            IPAddress nIP;
                            if (IPAddress.TryParse(address["ip_address"].ToString(), out nIP))
                            {
                                if ((BL.DB.Shop.P2PProtocolType == P2PProtocolType.ClassicTCP || nIP.AddressFamily != AddressFamily.InterNetworkV6) &&
                                    (BL.DB.Shop.P2PProtocolType != P2PProtocolType.ClassicTCP || nIP.AddressFamily != AddressFamily.InterNetwork))
                                {
                                    if (!staticAdresses.Contains(nIP.ToString()) && (String.IsNullOrWhiteSpace(sStaticIp) || sStaticIp != nIP.ToString())
                                        && (String.IsNullOrWhiteSpace(port) || MS.NetworkPort.ToString() == port))
                                        staticAdresses.Add(nIP.ToString());
                                }
                            }
                        }
                    }
                }

                // The finished list replaces MS.StaticAddresses in a single reference assignment,
                // so a reader sees either the old list or the complete new one, never a partly
                // built list.
                lock (MS.StaticAddresses)
                {
                    MS.StaticAddresses = staticAdresses;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed; because the assignment is the last step, MS
                // keeps its previous addresses.
                Trace.LogException(ex);
            }
            finally
            {
                // Releases the monitor taken by TryEnter on every path, including exceptions, so
                // the next call can run.
                Monitor.Exit(InitStaticAddressesInProgress);
            }
        }

        private readonly object tableLock = new object();

        /// <summary>
        /// Shows a wait message, pings peers over UDP, then pings every active queue in parallel
        /// and lists only the queues that answered, with their node type, shop and till codes and
        /// UDP results. Each path that has nothing to show ends with a warning instead of the list.
        /// </summary>
        internal void ShowListDevicesInP2P()
        {
            ChoiceListParameters cp = new ChoiceListParameters(Trl.T("{0} - P2P Devices in listening on port:{1}", MS.LocalIPAddress, NetworkPort), true, "ShowListDevicesInP2P");

            try
            {
                BL.WarningInformation(Trl.T("Ping in progress...\nPlease wait"));

                // The result is used below as a lookup from a destination IP address to a text
                // value; an address that is missing means no UDP answer was received from it.
                var ping = UDPPing();

                if (ActiveQueues == null || ActiveQueues.Length == 0)
                {
                    BL.MsgWarning(Trl.T("There are no tills in listening"), Int32.MaxValue);
                    return;
                }

                var presentQueues = new ConcurrentBag<MessageQueueManager>();
                // The pings run concurrently, so the results are gathered in a ConcurrentBag, and
                // the rows come out in the bag's enumeration order, not in ActiveQueues order.
                Parallel.ForEach(ActiveQueues, queue =>
                {
                    if (Ping(queue.DestinationIpAddress))
                    {
                        presentQueues.Add(queue);
                    }
                });

                // Every queue failed its Ping, so a warning is shown and no list opens.
                if (presentQueues.Count == 0)
                {
                    BL.WarningClose(false);
                    BL.MsgWarning(Trl.T("There are no tills in listening"), Int32.MaxValue);
                    return;
                }

                cp.HeightPercent = 95;
                cp.CellLines = new List<ChoiceListLine>();
                cp.ListFont = new Font("Arial", 12, FontStyle.Regular);
                cp.CloseOnClick = true;
                cp.Printable = true;
                cp.PrintCaption = true;

                ChoiceListLine cell = new ChoiceListLine(null, false);
                List<int> colWidths = new List<int>();
                // The seven widths add up to 100 and are shared by the header and the data rows,
                // so the columns line up.
                colWidths.AddRange(new[] { 21, 13, 21, 21, 8, 8, 8 });

                cell.AddCell(colWidths[0], Trl.T("IP Address"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Right);
                cell.AddCell(colWidths[1], Trl.T("Node Type"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Right);
                cell.AddCell(colWidths[2], Trl.T("Shop code"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Right);
                cell.AddCell(colWidths[3], Trl.T("Till code"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Right);
                cell.AddCell(colWidths[4], Trl.T("TCP"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Right);
                cell.AddCell(colWidths[5], Trl.T("UDP"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                cell.AddCell(colWidths[6], Trl.T("Sec."), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                cp.CellLines.Add(cell);

                foreach (MessageQueueManager queue in presentQueues)
                {
                    // The queue itself is passed to the row's constructor together with true; the
                    // header row above was created with null and false.
                    cell = new ChoiceListLine(queue, true);

                    cell.AddCell(colWidths[0], queue.DestinationIpAddress, ContentAlignment.TopLeft, ChoiceListLineCellGrid.Bottom);
                    cell.AddCell(colWidths[1], queue.NodeType.ToString(), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom);
                    cell.AddCell(colWidths[2], queue.ShopCode, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom);
                    cell.AddCell(colWidths[3], queue.TillCode, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom);
                    // Always "True", because only queues whose Ping succeeded are in
                    // presentQueues.
                    cell.AddCell(colWidths[4], Trl.T("True"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom);
                    // The UDP column depends only on whether the UDP ping result has an entry for
                    // the queue's address.
                    cell.AddCell(colWidths[5], ping.ContainsKey(queue.DestinationIpAddress) ? Trl.T("True") : Trl.T("False"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom);
                    string txt;
                    ping.TryGetValue(queue.DestinationIpAddress, out txt);
                    if (!String.IsNullOrWhiteSpace(txt))
                    {
                        // The Sec. value is cut to four characters, so "0.12345" is shown as
                        // "0.12"; when there is no text or it is blank, the row gets no Sec. cell
                        // at all.
                        if (txt.Length > 4)
                            txt = txt.Substring(0, 4);
                        cell.AddCell(colWidths[6], txt, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom);
                    }
                    cp.CellLines.Add(cell);
                }
            }
            finally
            {
                // The wait message is closed on every exit, including the early returns and any
                // exception; the list opens afterwards, and only when the try block finished
                // normally.
                BL.WarningClose(false);
            }
            BL.ChoiceList(cp);
        }

        /// <summary>
        /// Splits on xmlSplitter and keeps the parts in order. For example, "A" + splitter + "B"
        /// gives ["A", "B"], text with no splitter gives one element, and a null or empty message
        /// gives an empty collection. A trailing splitter produces a final empty string, because
        /// the last search starts at the end of the text and the remaining substring is added.
        /// </summary>
        public StringCollection SplitMessage(string message)
        {
            StringCollection result = new StringCollection();
            int posi = 0;
            int len;

            do
            {
                if (string.IsNullOrEmpty(message))
                    return result;

                len = message.IndexOf(xmlSplitter, posi);
                if (len < 0)
                {
                    result.Add(message.Substring(posi));
                }
                else
                {
                    result.Add(message.Substring(posi, len - posi));
                    posi = len + xmlSplitter.Length;
                }
            } while (len >= 0);

            return result;
        }

        /// <summary>
        /// processed is passed by ref, so any subscriber can mark the message as handled; when
        /// there are several subscribers, each one sees the value left by the previous one.
        /// </summary>
        private void KeepOpenMessageHandler(TcpClient connection, string message, ref bool processed)
        {
            keepOpenHandler?.Invoke(connection, message, ref processed);
        }

        /// <summary>
        /// Precondition: the message must not be empty, because parts[0] is read unconditionally
        /// and is parsed with LoadXml. The cases that read parts[1] also need a second document.
        /// answer starts as "", so every case that does not assign it, such as the lock and
        /// delta-data cases, replies with an empty string.
        /// </summary>
        private void TcpSyncMessageHandler(Transaction transaction, string message, out string answer, string ipAddress)
        {
            answer = "";
            StringCollection parts = SplitMessage(message);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(parts[0]);
            // A null DocumentElement gives a null name, which matches no case and goes to the
            // default branch.
            switch (doc.DocumentElement?.Name)
            {
                case "get-registration":
                    ProcessSyncRegistrationMessage(ipAddress, out answer);
                    break;
                case "get-drink-dispenser-debits":
                    ProcessGetDrinkDispenserDebits(doc, out answer);
                    break;
                case "send-drink-dispenser-credit":
                    ProcessDrinkDispenserCredit(doc, parts[1], out answer);
                    break;
                case "get-print-job":
                    ProcessGetPrintJob(doc, out answer);
                    break;
                case "get-transaction-data":
                    ProcessGetTransactionData(doc, out answer);
                    break;
                case "scan-transaction-list":
                    ProcessScanTransactionList(doc, out answer);
                    break;
                case "search-last-invoice":
                    ProcessSearchLastInvoice(doc, out answer);
                    break;
                case "save-transaction":
                    ProcessSaveTransaction(doc, parts[1], out answer);
                    break;
                case "delete-transaction":
                    ProcessDeleteTransaction(doc, out answer);
                    break;
                case "delete-withdrawal":
                    ProcessDeleteWithdrawal(doc, out answer);
                    break;
                case "modify-invoice-num":
                    ModifyInvoiceNumTransaction(doc, out answer);
                    break;
                case "get-invoice-num":
                    GetNextInvoiceNum(out answer);
                    break;
                case "ping":
                    ProcessPing(out answer);
                    break;
                case "current-operator":
                    ProcessCurrentOperator(out answer);
                    break;
                case "get-report-transactions":
                    ProcessGetReportTransactions(doc, out answer);
                    break;
                case "execute-dataset-report":
                    ProcessExecuteDataSetReport(doc, out answer);
                    break;
                case "get-shift":
                    ProcessGetShift(doc, out answer);
                    break;
                case "get-all-shifts":
                    ProcessGetAllShifts(out answer);
                    break;
                case "get-local-db-timestamp":
                    ProcessGetLocalDbTimestamp(out answer);
                    break;
                case "set-local-db-data":
                    ProcessSetLocalDbData(doc, parts, out answer,transaction);
                    break;
                case "set-delta-local-db-data":
                    ProcessSetDeltaLocalDbData(doc, parts);
                    break;
                case "get-transactions-file":
                    ProcessGetTransactionsFile(doc, out answer);
                    break;
                case "close-shift":
                    ProcessCloseShift(doc,out answer);
                    break;
                case "drawer-count":
                    ProcessDrawerCount(doc, parts[1], out answer);
                    break;
                case "drawer-count-customize-parameters":
                    ProcessDrawerCountCustomizeParameters(doc, parts[1], out answer);
                    break;
                case "open-new-shift":
                    ProcessOpenNewShift(doc, out answer);
                    break;
                case "request-all-tables":
                    ProcessRequestAllTables(out answer);
                    break;
                case "deleted-tables-list":
                    // The ?. chain passes null for the GUID or the code when there is no
                    // transaction, table or data.
                    answer = ProcessDeletedTablesList(transaction?.Table?.Data?.GUID, transaction?.Table?.Table?.Code, doc);
                    break;
                case "request-table-data":
                    ProcessGetTableData(doc, out answer);
                    break;
                case "request-all-tables-data":
                    ProcessGetAllTablesData(doc, out answer);
                    break;
                case "request-suspended-table":
                    ProcessRequestSuspendedTable(doc, out answer);
                    break;
                case "is-table-present":
                    ProcessIsTablePresent(doc, out answer);
                    break;
                case "start-stop-syncronization":
                    ProcessStartStopSynchronization(doc, out answer);
                    break;
                case "connect-and-send":
                    ProcessConnectSend(doc, out answer, transaction);
                    break;
                case "print-print-job":
                    ProcessPrint(doc, out answer);
                    break;
                case "current-su-customer":
                    answer = ProcessCurrentSuCustomer(transaction);
                    break;
                case "table-lock":
                    ProcessTableLock(ipAddress, doc, true);
                    break;
                case "table-unlock":
                    ProcessTableUnlock(ipAddress, doc, true);
                    break;
                case "slave-lock-status":
                    ProcessSlaveLockStatus(doc);
                    break;
                case "table-transaction":
                    // The only case here that accepts a missing second document: it passes ""
                    // instead of reading parts[1]. The reply is a fixed ok element.
                    ProcessTableTransaction(transaction, doc, parts.Count > 1 ? parts[1] : "", ipAddress, true);
                    answer = "<ok />";
                    break;
                case "suspended-operator-transaction":
                    ProcessSuspendedOperatorTransaction(doc, parts[1]);
                    answer = "<ok />";
                    break;
                case "check-table-lock":
                    answer = ProcessCheckTableLock(transaction, doc);
                    break;
                case "get-subsidy-passages":
                    // When BL.DB.OSM is null, the call is skipped and answer stays "".
                    BL.DB.OSM?.ProcessGetSubsidiesRequest(doc, out answer);
                    break;
                case "sync-server-date":
                    ProcessSyncServerDate(doc);
                    break;
                default:
                    // Receives the original, unsplit message, so subscribers see every document
                    // and their separators.
                    ProcessUnknownTCPSyncMessage(message, ipAddress, ref answer);
                    break;
            }
        }

        /// <summary>
        /// The reply is MS's XML description of this node.
        /// </summary>
        private void ProcessSyncRegistrationMessage(string ipAddress, out string answer)
        {
            answer = MS.XmlNodeInfo;
        }

        /// <summary>
        /// Convert.ToInt32 of a null string returns 0, so a missing trans-num or invoice-num
        /// element becomes 0 rather than an error. The reply is always empty.
        /// </summary>
        private void ModifyInvoiceNumTransaction(XmlDocument doc, out string answer)
        {
            XmlNode node = doc.DocumentElement;
            if (node != null)
            {
                int jpnnr = Convert.ToInt32(node.SelectSingleNode("trans-num")?.InnerText);
                int invoiceNum = Convert.ToInt32(node.SelectSingleNode("invoice-num")?.InnerText);
                DateTime invoiceDate = SerializationHelper.StringToDate(node.SelectSingleNode("invoice-date")?.InnerText);
                DateTime oldDate = SerializationHelper.StringToDate(node.SelectSingleNode("trans-date")?.InnerText);

                BL.DB.ModifyInvoiceNumBackground(jpnnr, invoiceNum, invoiceDate, oldDate);
            }
            answer = "";
        }

        private void GetNextInvoiceNum(out string answer)
        {
            // Returns the next number of the till's invoice counter as plain text.
            answer = BL.DB.GetCounterNextNum(BL.DB.Till.InvoiceCounterID, LocalCounters.CounterType.Invoice).ToString();
        }

        private void ProcessGetLocalDbTimestamp(out string answer)
        {
            XmlStringWriter writer = new XmlStringWriter();
            writer.WriteStartElement("local-db-timestamp");
            // While BL.DBM.RefreshingLocalDB is set, a fixed far-future timestamp is reported
            // instead of LocalDBTimestamp.
            writer.WriteElement("timestamp", BL.DBM.RefreshingLocalDB ? new DateTime(2100, 01, 01) : BL.DBM.LocalDBTimestamp);
            writer.WriteEndElement();
            answer = writer.ToString();
        }

        /// <summary>
        /// The answer is null when C:\Temp cannot be created or the export leaves no file.
        /// Otherwise it is the exported file, gzip-compressed and Base64-encoded, and the file is
        /// deleted once it has been encoded.
        /// </summary>
        private void ProcessGetTransactionsFile(XmlDocument doc, out string answer)
        {
            answer = null;

            bool withBackgroundTransactions = true;
            XmlNode offlineNode = doc.DocumentElement?.SelectSingleNode("offline");
            if (offlineNode != null)
            {
                // A missing offline element keeps the default true; text that is not "true" or
                // "false" makes Convert.ToBoolean throw a FormatException.
                withBackgroundTransactions = Convert.ToBoolean(offlineNode.InnerText);
            }

            if (!Directory.Exists(@"C:\Temp"))
            {
                try
                {
                    Directory.CreateDirectory(@"C:\Temp");
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                    return;
                }
            }

            string fileName;
            BL.DB.ExportTransactionsToFile(withBackgroundTransactions, @"C:\Temp", false, out fileName);

            if (File.Exists(fileName))
            {
                answer = Convert.ToBase64String(CompressionHelper.GZipFileToArray(fileName, 0, Int32.MaxValue));
                File.Delete(fileName);
            }
        }

        private void ProcessGetDrinkDispenserDebits(XmlDocument doc, out string answer)
        {
            // Missing elements become 0 through Convert.ToInt32(null); the reply is filled in by
            // BL.DDM.GetDebits.
            int opId = Convert.ToInt32(doc.DocumentElement?.SelectSingleNode("operator-id")?.InnerText);
            int ddCode = Convert.ToInt32(doc.DocumentElement?.SelectSingleNode("dispenser-code")?.InnerText);
            BL.DDM.GetDebits(opId, ddCode, out answer);
        }

        /// <summary>
        /// Sends a credit to the drink dispenser at most once for each request GUID within a
        /// ten-minute window, and always replies with the credit serialized back to XML. Without a
        /// guid element, no duplicate check is made and nothing is logged.
        /// </summary>
        public void ProcessDrinkDispenserCredit(XmlDocument doc, string creditXml, out string answer)
        {
            Serializator xmls = new Serializator();
            DrinkDispenserCredit credit = xmls.DeserializeFromString<DrinkDispenserCredit>(creditXml);

            string guid = "";
            bool exists = false;

            XmlNode sGuid = doc.DocumentElement?.SelectSingleNode("guid");
            if (sGuid != null)
            {
                guid = sGuid.InnerText;
                lock (creditsList)
                {
                    // Runs backwards so that RemoveAt does not skip the next entry, and does not
                    // stop at a match, so expired entries are always pruned. An entry with the
                    // same GUID that is eleven minutes old still sets exists to true for this call
                    // before it is removed.
                    for (int i = creditsList.Count - 1; i >= 0; i--)
                    {
                        if (creditsList[i].Guid == guid)
                            exists = true;

                        if ((DateTime.Now - creditsList[i].Timestamp).TotalMinutes > 10)
                            creditsList.RemoveAt(i);
                    }
                }
            }
            // For a duplicate GUID, the send event is skipped, but the dispenser is still
            // activated when ErrorMessage is null, and the credit is returned as it was received.
            if (!exists)
            {
                Trace.Trc("Sending request with guid '{0}' to the drink dispenser", guid);
                BL.CoordinEvent(BLogic.BLogicEvents.SendDrinkDispenserCredit, credit, null);
                // Only sends that carry a GUID and end with no ErrorMessage are recorded, so a
                // failed request can be retried with the same GUID.
                if (guid != "" && credit.ErrorMessage == null)
                {
                    CreditLog log = new CreditLog
                    {
                        Timestamp = DateTime.Now,
                        Guid = guid
                    };

                    lock (creditsList)
                    {
                        creditsList.Add(log);
                    }
                }
            }
            // Checked after the send event, so an ErrorMessage present at this point prevents
            // activation.
            if (credit.ErrorMessage == null)
            {
                BL.DDM.ActivateDrinkDispenser(credit.DrinkDispenserCode);
            }
            answer = xmls.SerializeToString(credit);
        }

        /// <summary>
        /// Finds the transaction by trans-num, split-num and solar-date, and returns the printer
        /// serialization of that transaction. The reply is empty when the transaction cannot be
        /// found or retrieved.
        /// </summary>
        private void ProcessGetPrintJob(XmlDocument doc, out string answer)
        {
            XmlElement documentElement = doc.DocumentElement;
            int jpnnr = Convert.ToInt32(documentElement?.SelectSingleNode("trans-num")?.InnerText);
            int splitNum = Convert.ToInt32(documentElement?.SelectSingleNode("split-num")?.InnerText);
            string solarDate = documentElement?.SelectSingleNode("solar-date")?.InnerText;
            DateTime date = SerializationHelper.StringToDate(solarDate);

            answer = "";
            string transId = BL.DB.FindTransaction(jpnnr, false, 1, splitNum, date, false, DateTime.MinValue);
            if (transId == null)
                return;

            Transaction transaction = BL.DBM.Suspensions.RetrieveTransaction(transId, false);
            if (transaction == null)
                return;

            XmlStringWriter writer = new XmlStringWriter();
            // When the till prints joined, the transaction passed through BL.JoinForPrint is
            // serialized instead of the original.
            Transaction tJoined = BL.DB.Till.PrintJoined ? BL.JoinForPrint(transaction) : transaction;
            tJoined.SerializeToPrinter(BL, writer);

            string outp = writer.ToString();
            // The output is passed by ref, so BL.PM can change the serialized text before it
            // becomes the answer.
            BL.PM.AfterSerializeTransactionToPrinter(ref outp);
            answer = outp;
        }
    }
}
