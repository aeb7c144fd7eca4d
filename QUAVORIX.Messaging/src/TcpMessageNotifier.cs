/*
 * Declares TCP message callbacks; processed is passed by ref so a handler can report back to the
 * caller through it.
 */
using System.Collections.Specialized;
using System.Net.Sockets;
using System.Xml;

namespace QUAVORIX.Messaging;

public delegate void KeepOpenConnectionNotification(TcpClient connection, string message, ref bool processed);
public delegate void UnknownTcpMessageNotification(XmlDocument doc, StringCollection messageParts);
