using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.Messaging;

/// <summary>
/// Implements a communication socket, which supports structured messages.
/// </summary>
public class TcpSocket
{
    #region Types

    public enum MessageType
    {
        Async,
        Sync,
        Reply,
        KeepOpen
    }

    #endregion

    #region Constants

    private const string tcpSignature = "QUAVORIX";

    #endregion

    #region Members

    /// <summary>
    /// Socket used for communication.
    /// </summary>
    private volatile TcpClient socket;

    /// <summary>
    /// Stream used for sending and receiving messages to/from the remote end.
    /// </summary>
    private NetworkStream stream;

    /// <summary>
    /// Stores remote address property.
    /// </summary>
    private readonly string remoteAddress;

    #endregion

    #region Methods

    /// <summary>
    /// Returns the TCP client from the current communication.
    /// </summary>
    /// <returns> A <see cref="TcpClient"/> object or null.</returns>
    public TcpClient GetSocket()
    {
        stream = null;
        return socket;
    }

    #endregion

    #region Properties

    public string RemoteAddress => remoteAddress;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor for a client communication socket, connects to the server side socket.
    /// Throws a SocketException if connection can't be established.
    /// </summary>
    /// <param name="remoteAddress">IP address of the server side socket.</param>
    /// <param name="remotePort">Port of the server side socket.</param>
    public TcpSocket(string remoteAddress, int remotePort) : this(null, remoteAddress, remotePort)
    {
    }

    /// <summary>
    /// Constructor for a client communication socket with a specific local IP address, connects to the server side socket.
    /// Throws a SocketException if connection can't be established.
    /// </summary>
    /// <param name="localAddress">Local IP address for the communication socket.</param>
    /// <param name="remoteAddress">IP address of the server side socket.</param>
    /// <param name="remotePort">Port of the server side socket.</param>
    public TcpSocket(IPAddress localAddress, string remoteAddress, int remotePort) : this(localAddress, remoteAddress,
        remotePort, null)
    {
    }

    public TcpSocket(IPAddress localAddress, string remoteAddress, int remotePort, int? timeout)
    {
        if (localAddress != null)
        {
            var ipend = new IPEndPoint(localAddress, 0);
            socket = new TcpClient(ipend);
        }
        else
        {
            socket = new TcpClient();
        }

        if (timeout.HasValue && timeout.Value > 0)
        {
            var result = socket.BeginConnect(remoteAddress, remotePort, null, null);
            var success = result.AsyncWaitHandle.WaitOne(timeout.Value * 1000, true);
            if (socket.Client != null)
            {
                if (!success || !socket.Connected)
                {
                    socket.Close();
                    throw new SocketException(10060);
                }
            }

            socket.EndConnect(result);
        }
        else
        {
            try
            {
                socket.Connect(remoteAddress, remotePort);
            }
            catch
            {
                socket.Close();
                throw;
            }
        }

        stream = socket.GetStream();

        this.remoteAddress = remoteAddress;
    }

    /// <summary>
    /// Constructor for a server side communication socket.
    /// </summary>
    /// <param name="server">TCP client socket from the server for the connection.</param>
    public TcpSocket(TcpClient server)
    {
        socket = server;
        if (socket.Connected)
        {
            stream = socket.GetStream();
        }

        try
        {
            if (socket.Client.Connected)
            {
                var endpoint = (IPEndPoint)socket.Client.RemoteEndPoint;
                if (endpoint.Address.ToString().Contains("%"))
                {
                    remoteAddress = IPAddressUtils.RemoveIPV6ScopeID(endpoint.Address.ToString());
                }
                else
                {
                    remoteAddress = endpoint.Address.ToString();
                }
            }
        }
        catch (Exception exc)
        {
            Trace.LogException(exc);
        }
    }

    #endregion

    #region SendMethodsAndProperties

    public void SendMessage(string message, MessageType type)
    {
        var quiet = false;
        if (message == null)
        {
            message = "";
        }

        // Logging of message, if appropriate
        try
        {
            if (message.IndexOf("resend-table-lock", StringComparison.Ordinal) >= 0 &&
                Trace.Configuration.Level != Trace.TraceLevel.Detail)
            {
                quiet = true;
            }

            var showContext = string.Format("Sending TCP {0} message to {1}", type, RemoteAddress);

            // For async messages, we only log limited information
            if (type != MessageType.Async || Trace.Configuration.Level == Trace.TraceLevel.Detail ||
                message.Length < 127)
            {
                // Log the complete message, except for big replies from the server
                var doMsg = Trace.Configuration.Level == Trace.TraceLevel.Detail || message.Length < 1500;

                // When copying from one DB to an identical other one, there might be a huge datastring which kills the log
                if (message.Contains("<set-local-db-data>"))
                {
                    Trace.Trc("{0}\nDB Data\n", showContext);
                    quiet = true;
                    doMsg = false;
                }

                if (Trace.Configuration.Level != Trace.TraceLevel.Detail)
                {
                    if (message.StartsWith("<ping") || message.StartsWith("<pong"))
                    {
                        quiet = true;
                        doMsg = false;
                    }
                }

                if (doMsg)
                {
                    Trace.Trc("{0}\n{1}\n", showContext, message);
                }
                else if (!quiet)
                {
                    var toLog = message.Length > 1500 ? 1500 : message.Length;
                    Trace.Trc("{0}\n{1}\n", showContext, message.Substring(0, toLog));
                }
            }
            else if (!PlatformHelper.IsMonoDroid.Value && message.Contains("<new-shift-data/>") && message.Length > 720)
            {
                Trace.Trc("{0}\n{1}\n", showContext, "<new-shift-data/>" + '\n' + message.Substring(110, 590));
            }
            else if (!quiet)
            {
                var toLog = message.Length > 127 ? 127 : message.Length;
                Trace.Trc("{0}\n{1}\n", showContext, message.Substring(0, toLog));
            }
        }
        catch (Exception exc)
        {
            Trace.LogException(exc, false);
            var showContext = string.Format("Sending TCP {0} message to {1}", type, RemoteAddress);
            Trace.Trc("{0}\n{1}\n", showContext, message);
        }

        var bytes = Encoding.UTF8.GetBytes(message);

        var header = string.Format("{0},{1},{2}\n", tcpSignature, bytes.Length, type);
        var headerBytes = Encoding.UTF8.GetBytes(header);
        stream.Write(headerBytes, 0, headerBytes.Length);
        stream.Write(bytes, 0, bytes.Length);
        if (!quiet)
            Trace.Trc("TCP message sent to {0}", RemoteAddress);
    }

    #endregion

    #region ReceiveMethodsAndProperties

    /// <summary>
    /// Reads incoming messages until one is complete or an error occurs. Only available for communication instances with server sockets.
    /// </summary>
    /// <param name="message">Result argument, returns the content of the message received or null if an error occured.</param>
    /// <param name="messageType">Result argument, returns the message type of the message. If the return value or message are null (in case of an error), the message type is Async.</param> 
    /// <returns>True if a complete message could be received.</returns>
    public bool ReadMessage(string context, int timeout, out string message, out MessageType messageType)
    {
        message = null;
        messageType = MessageType.Async;

        try
        {
            socket.ReceiveTimeout = timeout;
            var header = "";
            var headerChar = 0;

            // Read header
            while (true)
            {
                headerChar = stream.ReadByte();
                if (headerChar < 32) break;
                header = header + (char)headerChar;
            }

            if (headerChar != '\n')
            {
                return false;
            }

            // Parse header
            var headerParts = header.Split(',');

            if (headerParts.Length != 3)
            {
                return false;
            }

            // Signature
            if (headerParts[0] != tcpSignature)
            {
                return false;
            }

            var length = Convert.ToInt32(headerParts[1]);
            if (length < 0)
            {
                return false;
            }

            // Message type
            switch (headerParts[2])
            {
                case "Sync": messageType = MessageType.Sync; break;
                case "KeepOpen": messageType = MessageType.KeepOpen; break;
                default: messageType = MessageType.Async; break;
            }

            // Read body in chunks, so memory only grows with the data actually received
            using (var body = new MemoryStream())
            {
                var buffer = new byte[Math.Min(length, 81920)];
                var remaining = length;

                while (remaining > 0)
                {
                    var read = stream.Read(buffer, 0, Math.Min(buffer.Length, remaining));
                    if (read <= 0)
                    {
                        return false;
                    }

                    body.Write(buffer, 0, read);
                    remaining -= read;
                }

                message = Encoding.UTF8.GetString(body.GetBuffer(), 0, (int)body.Length);
            }

            // Logging
            try
            {
                var quiet = message.IndexOf("resend-table-lock", StringComparison.Ordinal) >= 0 &&
                          !(Trace.Configuration.Level == Trace.TraceLevel.Detail);

                var showContext = string.Format("TCP {0} message received from {1}:", headerParts[2], RemoteAddress);

                // For async messages, we log only limited infos
                if (headerParts[2] != "Async" || Trace.Configuration.Level == Trace.TraceLevel.Detail ||
                    message.Length < 127)
                {
                    // Log the complete message, except for big replies from the server
                    var doMsg = Trace.Configuration.Level == Trace.TraceLevel.Detail || message.Length < 1500;

                    if (!PlatformHelper.IsMonoDroid.Value)
                    {
                        // When copying from one DB to an identical other one, there might be a huge datastring which kills the log
                        if (message.Contains("<set-local-db-data>"))
                        {
                            doMsg = false;
                        }
                    }

                    if (Trace.Configuration.Level != Trace.TraceLevel.Detail)
                    {
                        if (message.StartsWith("<ping") || message.StartsWith("<pong"))
                        {
                            quiet = true;
                            doMsg = false;
                        }
                    }

                    if (doMsg)
                    {
                        Trace.Trc("{0}\n{1}\n", showContext, message);
                    }
                    else if (!quiet)
                    {
                        var toLog = message.Length > 1500 ? 1500 : message.Length;
                        Trace.Trc("{0}\n{1}\n", showContext, message.Substring(0, toLog));
                    }
                }
                else if (!PlatformHelper.IsMonoDroid.Value && message.Contains("<new-shift-data/>") &&
                         message.Length > 720)
                {
                    Trace.Trc("{0}\n{1}\n", showContext, "<new-shift-data/>" + '\n' + message.Substring(110, 590));
                }
                else if (!quiet)
                {
                    var toLog = message.Length > 127 ? 127 : message.Length;
                    Trace.Trc("{0}\n{1}\n", showContext, message.Substring(0, toLog));
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, false);
                var showContext = string.Format("TCP {0} message received from {1}:", headerParts[2], RemoteAddress);
                Trace.Trc("{0}\n{1}\n", showContext, message);
            }

            return true;
        }
        catch (Exception exc)
        {
            Trace.LogException(exc, context, false);
            return false;
        }
    }

    #endregion

    #region Closing

    public void Close()
    {
        // Important to close the stream before the socket
        stream?.Close();
        stream = null;
        socket?.Close();
    }

    #endregion
}
