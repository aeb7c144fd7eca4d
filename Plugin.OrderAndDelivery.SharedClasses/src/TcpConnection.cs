/*
 * Carries XML messages over one TCP socket, either as the shop-side client that connects and
 * identifies itself or as the server side built from an accepted TcpClient. Every message is
 * framed as a header line `<header><size>N</size></header>` plus newline, followed by N UTF-8
 * bytes of `<message>…</message>`. A background Listen thread reads frames and routes each one:
 * keep-alives are echoed or matched, replies go into the request queue for a blocked WaitForAnswer
 * caller, and anything else is raised through OnMessageReceived. On the client side a keep-alive
 * thread probes the link every 20 seconds, reconnects when it is down, and follows a server
 * redirect on the next pass.
 */
namespace Plugin.OrderAndDelivery.SharedClasses
{
    using System;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Net.Sockets;
    using System.Runtime.Remoting.Lifetime;
    using System.Runtime.Remoting;
    using QUAVORIX.Core.Debug;
    using QUAVORIX.Utilities;
    using Plugin.OrderAndDelivery.SharedClasses.Connection;

    /// <summary>
    /// Holds one socket plus its listener and keep-alive threads; ShopId, TillId and ShopVersion
    /// are sent by the client in the handshake and filled from it on the server.
    /// </summary>
    public class TcpConnection
    {
        public int ShopId;
        public string ShopVersion = null;
        public TcpClient TcpClient;
        public string ServerAddress;
        public int ServerPort;
        public string version;
        private bool isClient;
        /// <summary>
        /// Tracks the identifiers of requests waiting for a reply; WaitForAnswer adds and removes
        /// entries, and Listen stores replies into it.
        /// </summary>
        private TcpRequestQueue _requestQueue = new TcpRequestQueue();
        public int TillId = 0;
        private Thread _connectionThread;
        /// <summary>
        /// The keep alive thread.
        /// </summary>
        private Thread _keepAliveThread;
        /// <summary>
        /// The manual reset event.
        /// </summary>
        private ManualResetEvent _workerWait = new ManualResetEvent(false);

        /// <summary>
        /// Static, so sends made through WaitForAnswer are serialised across all connections in the
        /// process, not just this one.
        /// </summary>
        private static readonly object _communication = new object();

        public delegate void MessageReceivedDelegate(XmlDocument doc, TcpConnection connection);
        /// <summary>
        /// Raised for incoming messages that are neither keep-alives nor replies to a pending
        /// request; each handler runs asynchronously, off the Listen thread.
        /// </summary>
        public event MessageReceivedDelegate OnMessageReceived;

        /// <summary>
        /// Gets how many messages are waiting to be sent in this connection
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfPendingRequests()
        {
            return _requestQueue.GetNumberOfSendingRequests();
        }

        /// <summary>
        /// Same as the main client constructor, with the keep-alive thread always enabled.
        /// </summary>
        public TcpConnection(string serverAddress, int serverPort,  int shopId, string version, int tillId, int invalidateTimeoutMessagesInSec) 
            : this(serverAddress, serverPort,  shopId, version, tillId, true, invalidateTimeoutMessagesInSec)
        {
        }
        /// <summary>
        /// Default reply timeout and expiry age in seconds; 60 means WaitForAnswer's short overload
        /// waits 60000 ms.
        /// </summary>
        public int InvalidateTimeoutMessagesInSec = 60;
        /// <summary>
        /// The fields must be set before ClientConnect, because the handshake message is built from
        /// ShopId, TillId and ShopVersion. A failed connect does not throw; TcpClient stays null
        /// and the keep-alive loop retries.
        /// </summary>
        public TcpConnection(string serverAddress, int serverPort, int shopId, string version, int tillId = 0, bool keepAliveEnable = true, int invalidateTimeoutMessagesInSec = 60)
        {
            this.ShopVersion = version;
            isClient = true;
            ShopId = shopId;
            this.TillId = tillId;
            ServerPort = serverPort;
            ServerAddress = serverAddress;
            this.InvalidateTimeoutMessagesInSec = invalidateTimeoutMessagesInSec;
            ClientConnect();
            if (keepAliveEnable) //initializing the keepAlive thread
            {
                _keepAliveThread = new Thread(KeepAlive);
                _keepAliveThread.Priority = ThreadPriority.Lowest;
                _keepAliveThread.Start(null);
            }
            // The queue timer uses the same seconds value that Listen uses to decide whether a
            // late reply is discarded.
            _requestQueue.StartTcpQueueClearTimer(invalidateTimeoutMessagesInSec);
        }

        private void AbortConnectionThread()
        {
            // The field is cleared before Abort, so the aborted Listen sees it no longer owns
            // _connectionThread and skips calling Terminate.
            Thread thread = _connectionThread;
            _connectionThread = null;
            if (thread != null)
                thread.Abort();
        }

        /// <summary>
        /// Returns false only when the socket cannot be opened. A failed handshake or a redirect
        /// returns true with TcpClient null, so callers check TcpClient rather than the result.
        /// </summary>
        private bool ClientConnect()
        {
            // Reconnecting first stops the old listener and closes the old socket, so two Listen
            // threads never read the same connection.
            if (this.TcpClient != null)
            {
                AbortConnectionThread();
                this.TcpClient.Close();
            }
            try
            {
                this.TcpClient = new TcpClient(ServerAddress, ServerPort);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "ClientConnect unable to instantiate the TcpClient Exception Error");
                this.TcpClient = null;
                return false;
            }

            //ask for identifying
            try
            {
                // The handshake is `<shop-info><shop-id/><till-id/><version/></shop-info>`, which
                // the server constructor parses.
                XmlDocument idMessageXml = new XmlDocument();
                XmlElement root = idMessageXml.CreateElement(string.Empty, "shop-info", string.Empty);
                idMessageXml.AppendChild(root);
                XmlElement idElement = idMessageXml.CreateElement(string.Empty, "shop-id", string.Empty);
                root.AppendChild(idElement);
                idElement.AppendChild(idMessageXml.CreateTextNode(ShopId.ToString()));
                XmlElement tillIdElement = idMessageXml.CreateElement(string.Empty, "till-id", string.Empty);
                root.AppendChild(tillIdElement);
                tillIdElement.AppendChild(idMessageXml.CreateTextNode(TillId.ToString()));
                XmlElement versionElement = idMessageXml.CreateElement(string.Empty, "version", string.Empty);
                root.AppendChild(versionElement);
                versionElement.AppendChild(idMessageXml.CreateTextNode(ShopVersion));

                if (_connectionThread != null) //if there is another thread, close it to start a new one!
                {
                    AbortConnectionThread();
                }

                // The listener must be running before the handshake is sent, because the server's
                // reply reaches WaitForAnswer only through Listen storing it in the request queue.
                _connectionThread = new Thread(Listen);
                _connectionThread.Start(null);
                XmlDocument idAnswerXml;
                // No reply within 30 s, or a reply whose root is not shop-info, drops the
                // connection; the keep-alive thread tries again on its next pass.
                if (!WaitForAnswer(idMessageXml, out idAnswerXml, 30000) || idAnswerXml == null || idAnswerXml.FirstChild.Name != "shop-info")
                {
                    AbortConnectionThread();
                    if (this.TcpClient != null)
                        this.TcpClient.Close();
                    this.TcpClient = null;
                }
                else
                {
                    // Only the first redirect child is considered; any other child of a successful
                    // shop-info reply leaves the connection as it is.
                    foreach(XmlNode child in idAnswerXml.FirstChild.ChildNodes)
                    {
                        if(child.Name == "redirect")
                        {
                            string redirectAddress = string.Empty;
                            int redirectPort = 0;
                            foreach (XmlAttribute attribute in child.Attributes)
                            {
                                if (attribute.Name == "address")
                                    redirectAddress = attribute.Value;
                                else if (attribute.Name == "port")
                                    redirectPort = SafeConvert.ToInt32(attribute.Value);
                            }

                            // A redirect without an address or with a port missing or non-numeric
                            // (0) is ignored, and the current connection is kept.
                            if (string.IsNullOrEmpty(redirectAddress) || redirectPort == 0)
                                break;

                            Trace.Trc($"ZENSARO service redirect connection to {redirectAddress}:{redirectPort}. At next keep alive Shop Service will connect to that ZENSARO.");

                            // Dropping the connection here lets the keep-alive loop, on its next
                            // pass, see a null TcpClient and call ClientConnect with the new
                            // address and port.
                            AbortConnectionThread();

                            if (this.TcpClient != null)
                                this.TcpClient.Close();                        
                            this.TcpClient = null;

                            ServerAddress = redirectAddress;
                            ServerPort = redirectPort;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "ClientConnect Exception Error");
            }
            return true;
        }

        /// <summary>
        /// server connection -- this construct is used when a new client is connected
        /// </summary>
        /// <param name="connection">The tcp client connection.</param>
        public TcpConnection(TcpClient connection, int invalidateTimeoutMessagesInSec)
        {
            // Unlike the client constructor, isClient stays false and no keep-alive thread is
            // started, so this side only answers keep-alives.
            this.TcpClient = connection;
            InvalidateTimeoutMessagesInSec = invalidateTimeoutMessagesInSec;
            _requestQueue.StartTcpQueueClearTimer(invalidateTimeoutMessagesInSec);
            QUAVORIX.Core.Debug.Trace.Log("Connection started from {0}, waiting for shop identification.", connection.Client.RemoteEndPoint.ToString());

            string msg;

            // The handshake is read synchronously, before any listener thread exists, so nothing
            // else competes for the stream. A failure throws out of the constructor.
            if (!Read(out msg))
            {
                throw new Exception("Shop info not sent after connection.");
            }

            if (!string.IsNullOrWhiteSpace(msg))
            {
                XmlDocument idMessageXml = new XmlDocument();
                idMessageXml.LoadXml(msg);

                //identify
                XmlNode shopInfoNode = idMessageXml.SelectSingleNode("shop-info");
                // If the root is not shop-info, or a child is missing, the null node causes a
                // NullReferenceException that escapes the constructor.
                XmlNode idNode = shopInfoNode.SelectSingleNode("shop-id");
                // A non-numeric shop id becomes -1, and the check below then rejects it.
                ShopId = SafeConvert.ToInt32(idNode.InnerText, -1);

                XmlNode tillIdNode = shopInfoNode.SelectSingleNode("till-id");
                TillId = SafeConvert.ToInt32(tillIdNode.InnerText, 0);

                XmlNode versionNode = shopInfoNode.SelectSingleNode("version");
                ShopVersion = versionNode.InnerText;

                QUAVORIX.Core.Debug.Trace.Log("Shop identified id:{0}, version:{1}.", this.ShopId, this.ShopVersion);

                if (ShopId >= 0)
                {
                    XmlDocument idAnswerXml = new XmlDocument();
                    XmlElement root = idAnswerXml.CreateElement(string.Empty, "shop-info", string.Empty);
                    idAnswerXml.AppendChild(root);
                    // The reply is an empty shop-info element tagged with the request's
                    // identifier, so the client's WaitForAnswer can match it.
                    XmlDocument ansXml = idAnswerXml.AddRequestIdentifier(idMessageXml);
                    Write(ansXml);
                }
                else
                {
                    throw new Exception("Shop info not sent after connection.");
                }

            }
            else
            {
                throw new Exception("Shop info not sent after connection.");
            }

            // Listening starts only after identification succeeds; a thrown exception leaves no
            // thread running.
            _connectionThread = new Thread(Listen);
            _connectionThread.Start(null);
        }

        /// <summary>
        /// Terminates this instance.
        /// </summary>
        public void Terminate()
        {
            // TcpClient is cleared first, so Write calls made during shutdown do nothing. The
            // socket is closed last, after both threads are stopped.
            TcpClient client = this.TcpClient;
            this.TcpClient = null;
            try
            {
                if (_keepAliveThread != null)
                {
                    _keepAliveThread.Interrupt();
                    _keepAliveThread.Abort();
                    _keepAliveThread = null;
                }
            }
            catch (Exception ex)
            {
                if (ex is ThreadInterruptedException || ex is ThreadAbortException)
                {
                    Trace.Log("_keepAliveThread break");
                }
                else
                    Trace.LogException(ex, "_keepAliveThread Exception Error");

            }

            try
            {
                if (_connectionThread != null)
                {
                    // When Listen calls Terminate on its own thread, that thread is not aborted;
                    // it ends by returning from Listen.
                    if (_connectionThread != Thread.CurrentThread)
                    {
                        _connectionThread.Interrupt();
                        _connectionThread.Abort();
                    }
                    _connectionThread = null;
                }
            }
            catch (Exception ex)
            {
                if (ex is ThreadInterruptedException || ex is ThreadAbortException)
                    Trace.Log("_connectionThread break");
                else
                    Trace.LogException(ex, "_connectionThread Exception Error");
            }

            if (client != null)
                client.Close();
        }

        /// <summary>
        /// Keeps the alive.
        /// </summary>
        /// <param name="state">The state.</param>
        private void KeepAlive(object state)
        {
            // Loops until interrupted or aborted. _workerWait starts unsignaled, so WaitOne
            // usually acts as a 20 s pause between probes. Other exceptions are logged and the
            // loop continues.
            Trace.Log("ENTER Keepalive procedure");
            while (true)
            {
                try
                {
                    _workerWait.WaitOne(20000);
                    // On the client side a null TcpClient means a failed handshake, a redirect or
                    // a broken keep-alive. The next probe runs only once a new connection is up.
                    if (this.TcpClient == null && isClient == true)
                    {
                        ClientConnect();
                        if (this.TcpClient == null)
                        {
                            Trace.Log("Keepalive procedure is trying to instantiate the TcpClient object.");
                            continue;
                        }
                    }

                    XmlDocument mDoc = new XmlDocument();
                    XmlElement root = mDoc.CreateElement(string.Empty, "keep-alive", string.Empty);
                    mDoc.AppendChild(root);

                    XmlDocument kaMsg;
                    // A 10 s round trip is required; a timeout or a wrong root makes a client
                    // reconnect, and ClientConnect closes the old socket first.
                    if (!WaitForAnswer(mDoc, out kaMsg, 10000) || kaMsg == null || kaMsg.FirstChild.Name != "keep-alive")
                    {
                        Trace.Log("Keepalive procedure failed to check connection.");
                        if (isClient)
                        {
                            Trace.Log("Retrying to connect to server.");
                            ClientConnect();
                        }
                    }
                    else
                    {
                        Trace.Log("connection still available");
                    }
                }
                catch (Exception ex)
                {
                    if (ex is ThreadInterruptedException || ex is ThreadAbortException)
                    {
                        Trace.Log("Keepalive break");
                        break;
                    }
                    Trace.LogException(ex, "KeepAlive Exception Error");
                }
            }
            Trace.Log("EXIT Keepalive procedure");
        }

        /// <summary>
        /// Returns true when the message is a keep-alive, so Listen skips other routing. A
        /// keep-alive that matches a pending request is our own probe's reply; any other one is the
        /// peer's probe, echoed back with its identifier so the peer can match it.
        /// </summary>
        private bool KeepAlive(XmlDocument msgDoc)
        {
            if (msgDoc.FirstChild.Name == "keep-alive")
            {
                ulong identifier = msgDoc.GetIdentifier();
                if (_requestQueue.IsASendingRequest(identifier))
                {
                    _requestQueue.SetResponse(identifier, msgDoc);
                }
                else
                {
                    Write(msgDoc);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads one frame. It returns false when the connection should end: a bad header, a
        /// negative size, the stream closing mid-body, or an exception. It returns true with msg
        /// null for frames it skips, such as a non-header root, no size node, or a non-message
        /// body.
        /// </summary>
        private bool Read(out string msg)
        {
            msg = null;
            string header = "";

            try
            {
                int b = 0;
                do
                {
                    // The header is read byte by byte up to the newline, so no body bytes are
                    // taken from the stream; each byte is appended as one char.
                    b = this.TcpClient.GetStream().ReadByte();
                    header += ((char)b).ToString();
                } while (b != 10 && b > 0); //10 is newline
                Trace.Trc("TcpConnection read - Header '{0}'", header);
            }
            catch (Exception ex)
            {
                Trace.Log("Wrong message header: {0}", header);
                if (ex is ThreadAbortException || ex is ThreadInterruptedException)
                {
                    Trace.Trc("************ MaintenanceConnection Thread was aborted or interrupted ************");
                    // ResetAbort cancels the abort, so the listener ends through the false return
                    // rather than the abort propagating.
                    Thread.ResetAbort();
                }
                else
                    Trace.LogException(ex);
                return false;
            }

            try
            {
                XmlDocument headerDoc = new XmlDocument();                
                // An unparseable header, including the partial text left when the peer closes,
                // ends the read loop.
                if (!IsValidXML(header))
                {
                    return false;
                }
                headerDoc.LoadXml(header);
                if (headerDoc.DocumentElement.Name == "header")
                {

                    XmlNode sizeNode = headerDoc.DocumentElement.SelectSingleNode("size");
                    if (sizeNode != null)
                    {
                        int size = Convert.ToInt32(sizeNode.InnerText);
                        if (size < 0)
                        {
                            Trace.Log("Wrong message size: {0}", size);
                            return false;
                        }
                        string bodyText;
                        using (MemoryStream received = new MemoryStream())
                        {
                            byte[] chunk = new byte[1000];
                            int length = 0;
                            while (length < size)
                            {
                                // Each read is capped at the bytes still owed, so the next frame's
                                // header stays in the stream. With size 2500 the requests are at
                                // most 1000, 1000 and 500 bytes.
                                int readBytes = this.TcpClient.GetStream().Read(chunk, 0, Math.Min(chunk.Length, size - length));
                                if (readBytes <= 0)
                                {
                                    Trace.Log("Connection closed while reading message body.");
                                    return false;
                                }
                                received.Write(chunk, 0, readBytes);
                                length += readBytes;
                            }
                            // Only Length bytes are decoded, because GetBuffer may return a larger
                            // backing array.
                            bodyText = Encoding.UTF8.GetString(received.GetBuffer(), 0, (int)received.Length);
                        }
                        XmlDocument body = new XmlDocument();
                        body.LoadXml(bodyText);
                        if (body.DocumentElement.Name == "message")
                        {
                            // msg is the inner XML of the message wrapper, which is the document
                            // Write was given.
                            msg = body.FirstChild.InnerXml;
                            Trace.Log("message received: {0}", msg);
                        }
                        else
                        {
                            Trace.Log("non <message> received: {0}", bodyText);
                        }
                        return true;
                    }
                    else
                    {
                        Trace.Log("Wrong message header: {0}", header);
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                if (ex is ThreadAbortException || ex is ThreadInterruptedException)
                {
                    Trace.Trc("************ MaintenanceConnection Thread was aborted or interrupted ************");
                    Thread.ResetAbort();
                }
                else
                    Trace.LogException(ex, "Read Exception Error");
                return false;
            }
        }

        /// <summary>
        /// Used only to turn a malformed header into a false return without logging an exception.
        /// </summary>
        private bool IsValidXML(string xml)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// The size is the UTF-8 byte count of the wrapped body, matching Read's byte loop. For
        /// `&lt;message&gt;é&lt;/message&gt;`, which is 20 chars, it writes 21. Errors are logged,
        /// not thrown, and a null TcpClient sends nothing.
        /// </summary>
        public void Write(XmlDocument mDoc)
        {
            try
            {
                Trace.Log("sending message: {0}", mDoc.InnerXml);
                string body = string.Format("<message>{0}</message>", mDoc.InnerXml);
                XmlDocument headerDoc = new XmlDocument();
                XmlElement headerElement = headerDoc.CreateElement(string.Empty, "header", string.Empty);
                headerDoc.AppendChild(headerElement);
                XmlElement sizeElement = headerDoc.CreateElement(string.Empty, "size", string.Empty);
                headerElement.AppendChild(sizeElement);
                sizeElement.AppendChild(headerDoc.CreateTextNode(Encoding.UTF8.GetBytes(body).Length.ToString()));
                // The header's InnerXml has no newline of its own, so the added "\n" is the only
                // terminator Read looks for.
                body = headerDoc.InnerXml + "\n" + body;
                byte[] buffer = Encoding.UTF8.GetBytes(body);
                this.TcpClient?.GetStream().Write(buffer, 0, buffer.Length);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Write Exception Error");
            }
        }

        /// <summary>
        /// Runs until Read fails, then calls Terminate only if this thread is still the registered
        /// listener. A listener replaced by ClientConnect therefore does not tear down the new
        /// connection.
        /// </summary>
        private void Listen(object state)
        {
            try
            {
                string msg;
                while (Read(out msg))
                {
                    if (!string.IsNullOrWhiteSpace(msg))
                    {
                        XmlDocument msgDoc = new XmlDocument();
                        msgDoc.LoadXml(msg);

                        // Keep-alives are handled before the identifier lookup, so they never
                        // reach OnMessageReceived.
                        if (KeepAlive(msgDoc))
                        {
                            continue;
                        }

                        ulong identifier = msgDoc.GetIdentifier();
                        if (_requestQueue.IsASendingRequest(identifier))
                        {
                            // A reply that arrives after the expiry age is removed, not delivered,
                            // even if an entry for it still exists.
                            if (_requestQueue.IsExpired(identifier, InvalidateTimeoutMessagesInSec))
                            {
                                Trace.Trc("TcpConnection: The request : " + msgDoc.DocumentElement?.InnerText + " is expired. The response of this request is discarded.");
                                _requestQueue.Delete(identifier);
                            }
                            else
                                _requestQueue.SetResponse(identifier, msgDoc);
                        }
                        else
                        {
                            // Messages that match no pending request are unsolicited and go to
                            // subscribers.
                            MessageReceived(msgDoc, this);
                        }
                    }
                    else
                    {
                        Trace.Log("wrong message received through tcp connection.");
                    }
                }
                Trace.Log("Terminating TcpConnection due to error in reading.");
                if (_connectionThread == Thread.CurrentThread)
                    this.Terminate();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Listen Exception Error");
                if (_connectionThread == Thread.CurrentThread)
                    this.Terminate();
            }
        }

        /// <summary>
        /// Each subscriber is started separately with BeginInvoke through FromAsync, so a slow or
        /// failing handler neither blocks Listen nor stops the other handlers.
        /// </summary>
        private void MessageReceived(XmlDocument msgDoc, TcpConnection connection)
        {
            // Invoke the delegate in another thread
            MessageReceivedDelegate handlers = OnMessageReceived;
            if (handlers == null)
                return;
            foreach (MessageReceivedDelegate handler in handlers.GetInvocationList())
                Task.Factory.FromAsync(
                    (asyncCallback, @object) => handler.BeginInvoke(msgDoc, connection, asyncCallback, @object),
                    handler.EndInvoke,
                    null);

        }

        /// <summary>
        /// Uses the connection's expiry setting as the timeout, converted to milliseconds.
        /// </summary>
        public bool WaitForAnswer(XmlDocument msgDoc, out XmlDocument answer)
        {
            return WaitForAnswer(msgDoc, out answer, (this.InvalidateTimeoutMessagesInSec * 1000));
        }

        /// <summary>
        /// Blocks the caller until a reply with the same identifier arrives or the timeout passes.
        /// It returns false and a null answer on timeout or error. The queue entry is always
        /// removed in the finally block.
        /// </summary>
        public bool WaitForAnswer(XmlDocument msgDoc, out XmlDocument answer, int timeout = (60 * 1000))
        {
            // AddMessageInfo returns the document that carries the identifier, so the reassigned
            // copy is the one sent and tracked.
            msgDoc = msgDoc.AddMessageInfo();
            ulong msgDocIdentifier = msgDoc.GetIdentifier();

            try
            {
                // The entry is registered before sending, so a fast reply already counts as
                // pending when Listen receives it and is not raised as an unsolicited message.
                _requestQueue.Add(msgDocIdentifier);
                lock (_communication)
                {
                    this.Write(msgDoc);
                }
                DateTime now = DateTime.Now;
                DateTime endRequestTime = now.AddMilliseconds(timeout);
                do
                {
                    XmlDocument resXml = _requestQueue.GetResponse(msgDocIdentifier);
                    if (resXml != null)
                    {
                        answer = resXml;
                        return true;
                    }
                    // The queue is polled every 100 ms; a 10000 ms timeout gives about 100 checks
                    // before giving up.
                    Thread.Sleep(100);
                    now = DateTime.Now;
                } while (now.CompareTo(endRequestTime) <= 0);

                Trace.Trc("TcpConnection: The request : " + msgDoc.DocumentElement?.InnerText + " is expired. The response of this request is discarded.");
                answer = null;
                return false;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Wait for answer Exception Error");
                answer = null;
                return false;
            }
            finally
            {
                _requestQueue.Delete(msgDocIdentifier);
            }
        }
    }
}
