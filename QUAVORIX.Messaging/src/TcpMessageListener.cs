using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.Messaging
{
    /// <summary>
    /// A TCP/IP listener.
    /// The listener is continuously listening for incoming messages. 
    /// If a message is received it invokes an event.
    /// </summary>
    internal class TcpMessageListener
    {
        private readonly TcpListener tcpListener;

        private readonly MessageNotification messageReceived;             // event handler for received message with termination character (if used)
        private readonly SyncMessageNotification syncMessageReceived;     // event handler for synchron received message without termination character (if used)
        private readonly KeepOpenConnectionNotification keepOpenReceived; // event handler for synchron received and finished keep open

        private Thread tcpListenerThread = null;

        private readonly string LocalIpAddress = null;

        public TcpMessageListener(MessageNotification messageReceivedHandler, SyncMessageNotification syncMessageReceivedHandler, KeepOpenConnectionNotification keepOpenHandler, IPAddress ipAddress, int listenerPort)
        {
            messageReceived += messageReceivedHandler;
            syncMessageReceived += syncMessageReceivedHandler;
            keepOpenReceived += keepOpenHandler;

            try
            {
                if (tcpListener == null)
                {
                    if (ipAddress == null)
                    {
                        tcpListener = new TcpListener(IPAddress.Any, listenerPort);
                    }
                    else
                    {
                        tcpListener = new TcpListener(ipAddress, listenerPort);
                        // Stays null when bound to IPAddress.Any, so the loopback check in
                        // ProcessMessageProcedure then never matches a non-empty remote address.
                        LocalIpAddress = ipAddress.ToString();
                    }
                }
            }
            catch (SocketException exc)
            {
                if (exc.ErrorCode != 10004)
                    Trace.LogException(exc, false);
            }
            catch (Exception exc)
            {
                // Construction failures are only logged, so the object can exist with tcpListener
                // still null.
                Trace.LogException(exc, false);
            }
        }

        /// <summary>
        /// Returns true if the TCP listener if running, for example if it started successfully.
        /// </summary>
        /// <returns></returns>
        public bool IsRunning()
        {
            // This is true as soon as the listener object was created, even before Start has been
            // called.
            return tcpListener != null;
        }

        /// <summary>
        /// Start listening for incoming messages in separate thread.
        /// </summary>
        public void Start()
        {
            // A background thread does not keep the process alive once the foreground threads end.
            tcpListenerThread = new Thread(TcpListenerProcedure);
            tcpListenerThread.Name = "TcpListenerThread";
            tcpListenerThread.IsBackground = true;
            tcpListenerThread.Start();
            Trace.Trc("TCP listener started.");
        }

        /// <summary>
        /// Stop listening.
        /// </summary>
        public void Stop()
        {
            // Stopping the listener makes the blocking AcceptTcpClient throw, which ends the loop
            // in TcpListenerProcedure.
            tcpListener?.Stop();
            Trace.Trc("TCP listener stopped.");
        }

        /// <summary>
        /// The thread procedure implementing the listening loop
        /// </summary>
        private void TcpListenerProcedure()
        {
            try
            {
                // Multiple clients may connect, so keep accepting connections
                tcpListener.Start();

                // This loop only ends through an exception, normally the one raised when Stop is
                // called.
                while (true)
                {
                    // Block until a client connects
                    var tcpClient = tcpListener.AcceptTcpClient();
                    // Perform the actual work with the connected client in a separate task in order to close the current connection as soon as possible
                    Trace.TrcFull(string.Format("TcpListenerProcedure - TCP connection accepted from {0}", tcpClient.Client.RemoteEndPoint));
                    // Each client is handled on the thread pool, so the accept loop returns at
                    // once to take the next connection.
                    ThreadPool.QueueUserWorkItem(ProcessMessageProcedure, tcpClient);
                }
            }
            catch (SocketException exc)
            {
                if (exc.ErrorCode != 10004)
                    Trace.LogException(exc, false);
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, false);
            }
        }

        /// <summary>
        /// Procedure to process the message.
        /// </summary>
        /// <param name="state"></param>
        private void ProcessMessageProcedure(object state)
        {
            // The socket wrapper owns the client from here on, and the finally block closes it
            // unless ownership has been handed on.
            var tcpSocket = new TcpSocket((TcpClient) state);

            string remoteAddress = tcpSocket.RemoteAddress;
            Trace.TrcFull("TCP Message listener: receiving message from {0}", remoteAddress);

            string output = null;

            try
            {
                // Without a remote address there is nothing to reply to or compare, so the
                // connection is just closed.
                if (string.IsNullOrEmpty(remoteAddress))
                {
                    Trace.Trc("Empty remote address, TCP message processing skipped");
                    return;
                }

                // Avoid loopback
                if (remoteAddress == LocalIpAddress)
                {
                    // Returning here still runs the finally block, which closes the connection.
                    return;
                }

                // receive the message
                if (tcpSocket.ReadMessage("Get message after open socket from " + remoteAddress, 0, out string message, out TcpSocket.MessageType msgType))
                {
                    switch (msgType)
                    {
                        case TcpSocket.MessageType.Sync:
                            // Execute the sync command and send the reply
                            syncMessageReceived(message, out output, remoteAddress);
                            // The reply goes back on the same connection before it is closed in
                            // finally.
                            tcpSocket.SendMessage(output, TcpSocket.MessageType.Reply);
                            break;
                        case TcpSocket.MessageType.KeepOpen:
                            // Hand the connection over, don't close it if handled
                            TcpClient client = tcpSocket.GetSocket();
                            bool handled = false;
                            // The handler sets handled to true when it takes over the TcpClient.
                            // Clearing tcpSocket then keeps finally from closing a connection the
                            // handler now owns.
                            keepOpenReceived(client, message, ref handled);
                            if (handled)
                                tcpSocket = null;
                            break;
                        default:
                            // The connection is closed before the handler runs, so a slow handler
                            // does not hold the socket open. Clearing tcpSocket stops finally from
                            // closing it a second time.
                            tcpSocket.Close();
                            tcpSocket = null;
                            messageReceived?.Invoke(message, remoteAddress);
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                // output is logged too, so a failure after the sync handler ran shows the reply it
                // produced.
                Trace.LogException(exc, output, false);
            }
            finally
            {
                tcpSocket?.Close();
            }
        }
    }
}
