using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.Messaging;

/// <summary>
/// The peer to peer messaging between the nodes of a shop (tills, mobile devices, the back office).
/// A node listens on NetworkPort for TCP messages and UDP broadcasts, tells the others about itself
/// with a registration broadcast every RegistrationBroadcastInterval seconds, keeps one
/// MessageQueueManager per node that registered, and sends messages to them: asynchronous ones through
/// a queue per destination (a newer message with the same identifier replaces the one still waiting),
/// synchronous ones on their own connection, waiting for the answer.
/// A destination address may carry its port ("10.0.0.5:9000", "[fe80::1]:9000"); without one
/// NetworkPort is used.
/// </summary>
public class MessageService
{
    /// <summary>
    /// Status of the back office registration on the identity service.
    /// </summary>
    public enum IdentityStatus
    {
        REGISTERED_NOK,
        PENDING,
        OK,
        RECOVER
    }

    /// <summary>
    /// Seconds allowed to open a TCP connection to another node.
    /// </summary>
    public static int TCPConnectionTimeout = 5;

    /// <summary>
    /// Failed synchronous exchanges in a row after which a node is set inactive.
    /// </summary>
    private const int MaxSyncMessageErrors = 3;

    private const int RegistrationQueryTimeout = 5000;

    private readonly int tillID;
    private readonly string tillCode;
    private readonly string tillDescription;
    private readonly string version;
    private readonly int shopID;
    private readonly string shopCode;
    private readonly string shopDescription;
    private readonly bool isOrderTakingOnly;
    private readonly IPAddress ipAddress;

    private readonly Dictionary<string, MessageQueueManager> queues = new Dictionary<string, MessageQueueManager>();
    private readonly Dictionary<string, string> nodeInfos = new Dictionary<string, string>();
    private readonly List<MessageQueueManager> recentlyRegistered = new List<MessageQueueManager>();
    private readonly Dictionary<string, MessageQueue> outQueues = new Dictionary<string, MessageQueue>();
    private readonly HashSet<string> draining = new HashSet<string>();
    private MessageQueueManager preferredServer;
    private int[] localHallIDs = new int[0];

    private TcpMessageListener tcpListener;
    private UdpClient udpListener;
    private Timer registrationTimer;
    private bool useUdp = true;

    public event MessageNotification TcpMessageReceived;
    public event SyncMessageNotification TcpSyncMessageReceived;
    public event KeepOpenConnectionNotification KeepOpenMessageReceived;
    public event MessageNotification UdpMessageReceived;
    public event RegistrationMessageNotification NodeRegistrationReceived;
    public event UDPCommunicationExceptionNotification UDPCommunicationException;

    public MessageService(int tillID, string tillCode, string tillDescription, string version, int shopID, string shopCode, string shopDescription,
        IPAddress ipAddress, int port, IPAddress broadcastAddress, int registrationBroadcastInterval, MSPNodeType nodeType, bool isOrderTakingOnly)
    {
        this.tillID = tillID;
        this.tillCode = tillCode;
        this.tillDescription = tillDescription;
        this.version = version;
        this.shopID = shopID;
        this.shopCode = shopCode;
        this.shopDescription = shopDescription;
        this.ipAddress = ipAddress;
        this.isOrderTakingOnly = isOrderTakingOnly;
        NetworkPort = port;
        BroadcastIpAddress = broadcastAddress;
        RegistrationBroadcastInterval = registrationBroadcastInterval;
        NodeType = nodeType;
        LocalIPAddress = ipAddress?.ToString() ?? FindLocalIPAddress();
    }

    public int NetworkPort { get; set; }
    public IPAddress BroadcastIpAddress { get; set; }

    /// <summary>
    /// Seconds between two registration broadcasts; 0 sends none.
    /// </summary>
    public int RegistrationBroadcastInterval { get; set; }

    public MSPNodeType NodeType { get; set; }

    /// <summary>
    /// P2P is switched off: nothing is sent.
    /// </summary>
    public bool ForcedOffline { get; set; }

    public bool IsRunning { get; private set; }

    /// <summary>
    /// Nodes the broadcast does not reach; broadcasts go to them by TCP.
    /// </summary>
    public List<string> StaticAddresses { get; set; } = new List<string>();

    public string LocalIPAddress { get; }

    /// <summary>
    /// Halls this node manages; empty when it manages every hall.
    /// </summary>
    public int[] LocalHallIDs
    {
        set
        {
            localHallIDs = value ?? new int[0];
            lock (queues)
            {
                foreach (var queue in queues.Values)
                {
                    queue.LocalHallIDs = localHallIDs;
                }
            }
        }
    }

    /// <summary>
    /// The nodes registered and still answering.
    /// </summary>
    public MessageQueueManager[] ActiveQueues
    {
        get
        {
            lock (queues)
            {
                return queues.Values.Where(q => !q.Inactive).ToArray();
            }
        }
    }

    /// <summary>
    /// What this node tells the others about itself when it registers.
    /// </summary>
    public string XmlNodeInfo =>
        "<node-info>" + Element("till-id", tillID) + Element("till-code", tillCode) + Element("till-description", tillDescription) +
        Element("version", version) + Element("shop-id", shopID) + Element("shop-code", shopCode) + Element("shop-description", shopDescription) +
        Element("node-type", NodeType) + Element("order-taking-only", isOrderTakingOnly ? "true" : "false") +
        Element("hall-ids", string.Join(",", localHallIDs)) + "</node-info>";

    private static string Element(string name, object value) => $"<{name}>{SecurityElement.Escape(Convert.ToString(value))}</{name}>";

    #region Start and stop

    /// <summary>
    /// Starts listening and, unless silent, asks the other nodes to register (with resync they also
    /// synchronize their tables with this node again) and registers this node with them.
    /// </summary>
    public bool Start(P2PProtocolType protocolType, bool silent, bool resync)
    {
        if (IsRunning)
        {
            return true;
        }

        useUdp = protocolType != P2PProtocolType.StaticIPV4 && protocolType != P2PProtocolType.StaticIPV6;
        var listenAddress = ipAddress ?? (protocolType == P2PProtocolType.StaticIPV6 ? IPAddress.IPv6Any : IPAddress.Any);
        tcpListener = new TcpMessageListener(OnTcpMessage, OnTcpSyncMessage, OnKeepOpenMessage, listenAddress, NetworkPort);
        if (!tcpListener.IsRunning())
        {
            Trace.Trc("Message service not started: no TCP listener on port {0}", NetworkPort);
            return false;
        }
        tcpListener.Start();

        if (useUdp)
        {
            try
            {
                udpListener = new UdpClient(listenAddress.AddressFamily);
                udpListener.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                udpListener.Client.Bind(new IPEndPoint(listenAddress, NetworkPort));
                new Thread(UdpListenerProcedure) { Name = "UdpListenerThread", IsBackground = true }.Start(udpListener);
            }
            catch (Exception e)
            {
                Trace.LogException(e, "UDP listener not started", false);
                udpListener?.Close();
                udpListener = null;
                UDPCommunicationException?.Invoke(e);
            }
        }

        IsRunning = true;
        if (RegistrationBroadcastInterval > 0)
        {
            registrationTimer = new Timer(_ => RegistrationTick(), null, RegistrationBroadcastInterval * 1000, RegistrationBroadcastInterval * 1000);
        }
        if (!silent)
        {
            QueryNodes(resync);
            Broadcast("<register-node>" + XmlNodeInfo + "</register-node>", false);
        }
        Trace.Trc("Message service started on {0} port {1}, node type {2}", LocalIPAddress, NetworkPort, NodeType);
        return true;
    }

    /// <summary>
    /// Tells the other nodes this one leaves, stops listening and forgets the registered nodes.
    /// </summary>
    public void Stop()
    {
        if (!IsRunning)
        {
            return;
        }

        Broadcast("<unregister-node>" + XmlNodeInfo + "</unregister-node>", false);
        IsRunning = false;
        registrationTimer?.Dispose();
        registrationTimer = null;
        tcpListener?.Stop();
        udpListener?.Close();
        udpListener = null;
        lock (queues)
        {
            queues.Clear();
            nodeInfos.Clear();
            preferredServer = null;
        }
        lock (recentlyRegistered)
        {
            recentlyRegistered.Clear();
        }
    }

    private void RegistrationTick()
    {
        if (!IsRunning)
        {
            return;
        }
        Broadcast("<register-node>" + XmlNodeInfo + "</register-node>", false);
        // Messages a node did not take are tried again.
        lock (outQueues)
        {
            foreach (var destination in outQueues.Where(o => o.Value.Count > 0).Select(o => o.Key).ToList())
            {
                StartDraining(destination);
            }
        }
    }

    #endregion

    #region Receiving

    private void OnTcpMessage(string message, string ipAddress) => TcpMessageReceived?.Invoke(message, ipAddress);

    private void OnTcpSyncMessage(string message, out string answer, string ipAddress)
    {
        answer = "";
        TcpSyncMessageReceived?.Invoke(message, out answer, ipAddress);
    }

    private void OnKeepOpenMessage(TcpClient connection, string message, ref bool processed) => KeepOpenMessageReceived?.Invoke(connection, message, ref processed);

    private void UdpListenerProcedure(object state)
    {
        var udp = (UdpClient)state;
        try
        {
            while (true)
            {
                var remote = new IPEndPoint(IPAddress.Any, 0);
                var message = Encoding.UTF8.GetString(udp.Receive(ref remote));
                var address = remote.Address.IsIPv4MappedToIPv6 ? remote.Address.MapToIPv4() : remote.Address;
                var sender = address.ToString().Split('%')[0];
                if (sender == LocalIPAddress)
                {
                    continue;
                }
                ThreadPool.QueueUserWorkItem(_ => ProcessUdpMessage(message, sender));
            }
        }
        catch (Exception e)
        {
            // Closing the client in Stop ends the loop.
            if (IsRunning && udp == udpListener)
            {
                Trace.LogException(e, "UDP listener stopped", false);
                UDPCommunicationException?.Invoke(e);
            }
        }
    }

    private void ProcessUdpMessage(string message, string ipAddress)
    {
        try
        {
            if (message.StartsWith("<query-nodes"))
            {
                RegisterIfNeeded(ipAddress, message.Contains("resync"));
                ProcessQueryRegistrationMessage(ipAddress);
            }
            else if (message.StartsWith("<unregister-node>"))
            {
                ProcessUnregistrationMessage("UnregisterNode", ipAddress, message.Replace("<unregister-node>", "").Replace("</unregister-node>", ""));
            }
            else if (message.StartsWith("<register-node>"))
            {
                ProcessRegistrationMessage("RegisterNode", ipAddress, message.Replace("<register-node>", "").Replace("</register-node>", ""), true);
            }
            else
            {
                UdpMessageReceived?.Invoke(message, ipAddress);
            }
        }
        catch (Exception e)
        {
            Trace.LogException(e, "Error processing UDP message from " + ipAddress, false);
        }
    }

    #endregion

    #region Registration

    /// <summary>
    /// Asks every node to register with this one.
    /// </summary>
    public void QueryNodes(bool resync)
    {
        Broadcast(resync ? "<query-nodes resync=\"true\" />" : "<query-nodes />", false);
    }

    /// <summary>
    /// A node asked for the registration: this node registers with it.
    /// </summary>
    public void ProcessQueryRegistrationMessage(string ipAddress)
    {
        SendMessage("<register-node>" + XmlNodeInfo + "</register-node>", "register-node", ipAddress, MSPNodeType.Any, false);
    }

    /// <summary>
    /// Registers the node at ipAddress from its node info. A node new (or active again, or with other
    /// data) is told to NodeRegistrationReceived and put among the recently registered ones; with
    /// replyIfAdded it gets this node's registration back.
    /// </summary>
    public void ProcessRegistrationMessage(string message, string ipAddress, string nodeInfo, bool replyIfAdded)
    {
        XmlElement root;
        try
        {
            var doc = new XmlDocument();
            doc.LoadXml(nodeInfo);
            root = doc.DocumentElement;
        }
        catch (Exception e)
        {
            Trace.LogException(e, "Invalid registration from " + ipAddress, false);
            return;
        }

        string Value(string name) => root?.SelectSingleNode(name)?.InnerText ?? "";
        int.TryParse(Value("till-id"), out var remoteTillID);
        int.TryParse(Value("shop-id"), out var remoteShopID);
        if (remoteTillID == tillID && remoteShopID == shopID)
        {
            return; // this node itself
        }

        MessageQueueManager queue;
        lock (queues)
        {
            queues.TryGetValue(ipAddress, out queue);
            nodeInfos.TryGetValue(ipAddress, out var knownInfo);
            if (queue != null && !queue.Inactive && knownInfo == nodeInfo)
            {
                return;
            }
            if (queue != null)
            {
                RemoveRecentlyRegisteredQueue(queue);
            }

            Enum.TryParse(Value("node-type"), true, out MSPNodeType remoteNodeType);
            var hallIDs = Value("hall-ids").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            queue = new MessageQueueManager(ipAddress, remoteNodeType, remoteTillID, Value("till-code"), Value("till-description"), remoteShopID,
                Value("shop-code"), Value("shop-description"), Value("order-taking-only") == "true", hallIDs, localHallIDs);
            queues[ipAddress] = queue;
            nodeInfos[ipAddress] = nodeInfo;
            if (preferredServer != null && preferredServer.DestinationIpAddress == ipAddress)
            {
                preferredServer = null;
            }
        }

        Trace.Trc("Node {0} registered: shop {1} till {2} ({3})", ipAddress, queue.ShopCode, queue.TillCode, queue.NodeType);
        AddRecentlyRegisteredQueue(queue);
        NodeRegistrationReceived?.Invoke(message, ipAddress, nodeInfo, queue, true);
        StartDraining(ipAddress);
        if (replyIfAdded)
        {
            ProcessQueryRegistrationMessage(ipAddress);
        }
    }

    /// <summary>
    /// The node at ipAddress leaves: it is forgotten with the messages still waiting for it.
    /// </summary>
    public void ProcessUnregistrationMessage(string message, string ipAddress, string nodeInfo)
    {
        MessageQueueManager queue;
        lock (queues)
        {
            if (!queues.TryGetValue(ipAddress, out queue))
            {
                return;
            }
            queues.Remove(ipAddress);
            nodeInfos.Remove(ipAddress);
            if (preferredServer == queue)
            {
                preferredServer = null;
            }
        }
        lock (outQueues)
        {
            outQueues.Remove(ipAddress);
        }
        RemoveRecentlyRegisteredQueue(queue);
        Trace.Trc("Node {0} unregistered: shop {1} till {2}", ipAddress, queue.ShopCode, queue.TillCode);
        NodeRegistrationReceived?.Invoke(message, ipAddress, nodeInfo, queue, false);
    }

    /// <summary>
    /// Makes sure the node at ipAddress is registered and active, asking it for its registration
    /// when it is not.
    /// </summary>
    public void RegisterIfNeeded(string ipAddress, bool resync)
    {
        NodeRegistrationQuery(ipAddress, true, true, resync);
    }

    /// <summary>
    /// True when the node at ipAddress is registered and active. An unknown node (with
    /// queryIfUnknown) or an inactive one (with reactivate) is asked for its registration first.
    /// With resync the node is put among the recently registered ones, so the tables are
    /// synchronized with it again.
    /// </summary>
    public bool NodeRegistrationQuery(string ipAddress, bool queryIfUnknown, bool reactivate, bool resync)
    {
        var queue = GetQueueManager(ipAddress);
        if (queue == null || queue.Inactive)
        {
            if (queue == null ? !queryIfUnknown : !reactivate)
            {
                return false;
            }
            if (!SendSynchronousMessage("<get-registration />", out string answer, ipAddress, RegistrationQueryTimeout) || string.IsNullOrEmpty(answer))
            {
                return false;
            }
            ProcessRegistrationMessage("RegisterNode", queue?.DestinationIpAddress ?? ipAddress, answer, false);
            queue = GetQueueManager(ipAddress);
            if (queue == null || queue.Inactive)
            {
                return false;
            }
        }
        if (resync)
        {
            AddRecentlyRegisteredQueue(queue);
        }
        return true;
    }

    public MessageQueueManager GetQueueManager(string ipAddress)
    {
        if (string.IsNullOrEmpty(ipAddress))
        {
            return null;
        }
        lock (queues)
        {
            if (queues.TryGetValue(ipAddress, out var queue))
            {
                return queue;
            }
            // An address given with its port finds the node registered without it.
            string host = ipAddress, port = null;
            bool isIpv6 = false;
            SplitAddressPortString(ref host, ref port, ref isIpv6);
            queues.TryGetValue(host, out queue);
            return queue;
        }
    }

    /// <summary>
    /// The active nodes of the given type(s); with onlyCompatible only those managing hallID (or,
    /// without hall, a hall of this node); with preferredFirst the preferred server first.
    /// </summary>
    public List<MessageQueueManager> GetQueues(MSPNodeType nodeType, bool onlyCompatible, bool preferredFirst, int? hallID)
    {
        var result = ActiveQueues.Where(q => (q.NodeType & nodeType) != 0 && (!onlyCompatible || q.ManagesCompatibleHalls(hallID))).ToList();
        if (preferredFirst)
        {
            var preferred = GetPreferredServer();
            if (preferred != null && result.Remove(preferred))
            {
                result.Insert(0, preferred);
            }
        }
        return result;
    }

    /// <summary>
    /// Chooses the preferred server again: the active server node with a hall in common and the
    /// lowest till ID, so every node of the shop prefers the same one.
    /// </summary>
    public void RefreshPreferredServer()
    {
        lock (queues)
        {
            preferredServer = queues.Values.Where(q => !q.Inactive && q.NodeType == MSPNodeType.Server && q.ManagesCompatibleHalls())
                .OrderBy(q => q.ShopID != shopID).ThenBy(q => q.TillID).FirstOrDefault();
        }
        if (preferredServer != null)
        {
            Trace.Trc("Preferred server: {0} till {1}", preferredServer.DestinationIpAddress, preferredServer.TillCode);
        }
    }

    private MessageQueueManager GetPreferredServer()
    {
        var preferred = preferredServer;
        if (preferred == null || preferred.Inactive)
        {
            RefreshPreferredServer();
        }
        return preferredServer;
    }

    public void AddRecentlyRegisteredQueue(MessageQueueManager queue)
    {
        lock (recentlyRegistered)
        {
            if (!recentlyRegistered.Contains(queue))
            {
                recentlyRegistered.Add(queue);
            }
        }
    }

    public void RemoveRecentlyRegisteredQueue(MessageQueueManager queue)
    {
        lock (recentlyRegistered)
        {
            recentlyRegistered.Remove(queue);
        }
    }

    public MessageQueueManager[] GetRecentlyRegisteredQueues()
    {
        lock (recentlyRegistered)
        {
            return recentlyRegistered.ToArray();
        }
    }

    /// <summary>
    /// Counts one more failed exchange with the node; after MaxSyncMessageErrors of them the node is
    /// set inactive and false is returned (also for an unknown node).
    /// </summary>
    public bool IsQueueStillValid(string ipAddress, string errorType)
    {
        var queue = GetQueueManager(ipAddress);
        if (queue == null || queue.Inactive)
        {
            return false;
        }
        queue.SyncMessageErrors++;
        Trace.Trc("Node {0} (till {1}): {2}, error {3} of {4}", ipAddress, queue.TillCode, errorType, queue.SyncMessageErrors, MaxSyncMessageErrors);
        if (queue.SyncMessageErrors < MaxSyncMessageErrors)
        {
            return true;
        }
        queue.Inactive = true;
        Trace.Trc("Node {0} (till {1}) set inactive", ipAddress, queue.TillCode);
        return false;
    }

    #endregion

    #region Sending

    /// <summary>
    /// Sends body by UDP broadcast, and by TCP to the static addresses (inside udp-data).
    /// </summary>
    public void SendBroadcast(string body)
    {
        Broadcast(body, true);
    }

    private void Broadcast(string body, bool wrapForTcp)
    {
        if (ForcedOffline)
        {
            return;
        }

        if (useUdp)
        {
            var target = BroadcastIpAddress ?? IPAddress.Broadcast;
            try
            {
                using (var udp = new UdpClient(target.AddressFamily))
                {
                    udp.EnableBroadcast = true;
                    var bytes = Encoding.UTF8.GetBytes(body);
                    udp.Send(bytes, bytes.Length, new IPEndPoint(target, NetworkPort));
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e, "UDP broadcast failed", false);
                UDPCommunicationException?.Invoke(e);
            }
        }

        List<string> addresses;
        lock (StaticAddresses)
        {
            addresses = StaticAddresses.ToList();
        }
        foreach (var address in addresses)
        {
            SendMessage(wrapForTcp ? "<udp-data>" + body + "</udp-data>" : body, "", address, MSPNodeType.Any, false);
        }
    }

    /// <summary>
    /// Sends to every active node.
    /// </summary>
    public void SendMessage(string message, string identifier)
    {
        foreach (var queue in ActiveQueues)
        {
            Enqueue(message, identifier, queue.DestinationIpAddress);
        }
    }

    /// <summary>
    /// For the thread pool: state is { message, identifier, destinationIpAddress }.
    /// </summary>
    public void SendMessage(object state)
    {
        var values = (object[])state;
        SendMessage((string)values[0], (string)values[1], (string)values[2], MSPNodeType.Any, false);
    }

    /// <summary>
    /// Sends asynchronously to destinationIpAddress, or without one to every active node of nodeType.
    /// With immediate the message goes out at once on this thread (and waits in the queue only when
    /// that fails); otherwise it waits in the destination's queue, replacing one with the same
    /// identifier that was not sent yet.
    /// </summary>
    public void SendMessage(string message, string identifier, string destinationIpAddress, MSPNodeType nodeType, bool immediate)
    {
        if (string.IsNullOrEmpty(destinationIpAddress))
        {
            foreach (var queue in GetQueues(nodeType, false, false, null))
            {
                SendMessage(message, identifier, queue.DestinationIpAddress, nodeType, immediate);
            }
            return;
        }
        if (immediate && !ForcedOffline && Deliver(destinationIpAddress, message))
        {
            return;
        }
        Enqueue(message, identifier, destinationIpAddress);
    }

    public bool SendSynchronousMessage(string message, out string answer, string destinationIpAddress, int timeout)
    {
        return SendSynchronousMessage(message, out answer, destinationIpAddress, timeout, false);
    }

    /// <summary>
    /// As the other overload, only when the node at destinationIpAddress, if registered, is of nodeType.
    /// </summary>
    public bool SendSynchronousMessage(string message, out string answer, string destinationIpAddress, int timeout, MSPNodeType nodeType)
    {
        var queue = GetQueueManager(destinationIpAddress);
        if (queue != null && (queue.NodeType & nodeType) == 0)
        {
            answer = null;
            return false;
        }
        return SendSynchronousMessage(message, out answer, destinationIpAddress, timeout, false);
    }

    /// <summary>
    /// Sends message and waits up to timeout ms (0: no limit) for the answer. With keepOpen the
    /// receiver is handed the connection (KeepOpenMessageReceived) and answers on it.
    /// False when the node cannot be reached or gives no answer.
    /// </summary>
    public bool SendSynchronousMessage(string message, out string answer, string destinationIpAddress, int timeout, bool keepOpen)
    {
        answer = null;
        if (ForcedOffline || string.IsNullOrEmpty(destinationIpAddress))
        {
            return false;
        }
        TcpSocket socket = null;
        try
        {
            socket = Connect(destinationIpAddress);
            socket.SendMessage(message, keepOpen ? TcpSocket.MessageType.KeepOpen : TcpSocket.MessageType.Sync);
            if (socket.ReadMessage("Answer from " + destinationIpAddress, timeout, out answer, out _))
            {
                return true;
            }
            answer = null;
        }
        catch (Exception e)
        {
            Trace.Trc("Synchronous message to {0} failed: {1}", destinationIpAddress, e.Message);
        }
        finally
        {
            socket?.Close();
        }
        return false;
    }

    private TcpSocket Connect(string destinationIpAddress)
    {
        string host = destinationIpAddress, port = null;
        bool isIpv6 = false;
        SplitAddressPortString(ref host, ref port, ref isIpv6);
        var remotePort = string.IsNullOrEmpty(port) ? NetworkPort : Convert.ToInt32(port);
        var localAddress = ipAddress != null && IPAddress.TryParse(host, out var remote) && remote.AddressFamily == ipAddress.AddressFamily ? ipAddress : null;
        return new TcpSocket(localAddress, host, remotePort, TCPConnectionTimeout);
    }

    private bool Deliver(string destinationIpAddress, string message)
    {
        TcpSocket socket = null;
        try
        {
            socket = Connect(destinationIpAddress);
            socket.SendMessage(message, TcpSocket.MessageType.Async);
            return true;
        }
        catch (Exception e)
        {
            Trace.Trc("Message to {0} not delivered: {1}", destinationIpAddress, e.Message);
            return false;
        }
        finally
        {
            socket?.Close();
        }
    }

    private void Enqueue(string message, string identifier, string destinationIpAddress)
    {
        if (ForcedOffline)
        {
            return;
        }
        lock (outQueues)
        {
            if (!outQueues.TryGetValue(destinationIpAddress, out var queue))
            {
                outQueues[destinationIpAddress] = queue = new MessageQueue();
            }
            if (!string.IsNullOrEmpty(identifier))
            {
                queue.DeleteMessage(identifier);
            }
            queue.Enqueue(new QMessage(QMessage.LowestPriority, message, identifier));
            StartDraining(destinationIpAddress);
        }
    }

    private void StartDraining(string destinationIpAddress)
    {
        lock (outQueues)
        {
            if (outQueues.ContainsKey(destinationIpAddress) && draining.Add(destinationIpAddress))
            {
                ThreadPool.QueueUserWorkItem(Drain, destinationIpAddress);
            }
        }
    }

    /// <summary>
    /// Sends the waiting messages of one destination in order; stops at the first that does not go
    /// out, which is tried again on the next registration tick or when the node registers.
    /// </summary>
    private void Drain(object state)
    {
        var destination = (string)state;
        while (true)
        {
            QMessage message;
            MessageQueue queue;
            lock (outQueues)
            {
                if (ForcedOffline || !outQueues.TryGetValue(destination, out queue) || queue.Count == 0)
                {
                    draining.Remove(destination);
                    return;
                }
                message = queue.Peek();
            }
            if (!Deliver(destination, message.Body))
            {
                lock (outQueues)
                {
                    draining.Remove(destination);
                }
                return;
            }
            queue.Remove(message.Body);
        }
    }

    #endregion

    #region Addresses

    /// <summary>
    /// Splits "address:port" (IPv6 as "[address]:port") into the address and the port. The port is
    /// left as it is when the text has none, and is "" when the separator has nothing after it.
    /// isIpv6 is set when the address is an IPv6 one.
    /// </summary>
    public static void SplitAddressPortString(ref string address, ref string port, ref bool isIpv6)
    {
        if (string.IsNullOrWhiteSpace(address))
        {
            return;
        }
        var text = address.Trim();
        var close = text.IndexOf(']');
        if (text.StartsWith("[") && close > 0)
        {
            isIpv6 = true;
            address = text.Substring(1, close - 1);
            if (text.Length > close + 1 && text[close + 1] == ':')
            {
                port = text.Substring(close + 2);
            }
            return;
        }
        var colons = text.Count(c => c == ':');
        if (colons > 1)
        {
            isIpv6 = true;
            address = text;
        }
        else if (colons == 1)
        {
            var separator = text.IndexOf(':');
            address = text.Substring(0, separator);
            port = text.Substring(separator + 1);
        }
        else
        {
            address = text;
        }
    }

    /// <summary>
    /// The first IPv4 address of a working network card, the loopback one without any.
    /// </summary>
    private static string FindLocalIPAddress()
    {
        try
        {
            var address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            if (address != null)
            {
                return address.ToString();
            }
        }
        catch (Exception e)
        {
            Trace.LogException(e, false);
        }
        return IPAddress.Loopback.ToString();
    }

    #endregion
}
