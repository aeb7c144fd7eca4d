/*
 * Holds the message names used for station messages, status requests and switching from a remote
 * front end; ScoMessage is the same text as the element MessageData.WriteXml writes.
 */
using System;
using System.Linq;

namespace Plugin.SelfCheckout.SharedClasses
{
    public static class ScoMessages
    {
        public const String ScoMessage = "sco-message";
        public const String ScoStatusRequest = "sco-status-request";
        public const String ScoSwitchToFrontEndRemote = "sco-switch-from-remote";

    }
}
