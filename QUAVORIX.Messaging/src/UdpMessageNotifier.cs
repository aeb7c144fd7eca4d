/*
 * Declares callbacks for registration messages, plain messages, synchronous messages and
 * communication exceptions.
 */
using System;

namespace QUAVORIX.Messaging;

public delegate void RegistrationMessageNotification(string message, string ipAddress, string nodeInfo, MessageQueueManager queue, bool added);
public delegate void MessageNotification(string message, string ipAddress);
/// <summary>
/// answer is an out parameter here, so a handler must assign it.
/// </summary>
public delegate void SyncMessageNotification(string message, out string answer, string ipAddress);
/// <summary>
/// answer comes by ref, so a handler may leave it unchanged.
/// </summary>
public delegate void UnkownSyncMessageNotification(string message, string ipAddress, ref string answer);
public delegate void UDPCommunicationExceptionNotification(Exception e);
