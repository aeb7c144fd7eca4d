/*
 * Peer-to-peer networking settings. Port starts at 10000, Registration at 120, OnPauseDisableP2P
 * at true, NodeType and MobileDevice as empty strings, and ForcedOffline at false. Address,
 * BroadcastAddress and ScreenGrabberInterval stay null until set.
 */
using System;
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class Peer2PeerOptions : CoreOptionsBase
    {
        // Properties

        public Trackable<string> Address { get; set; }

        public Trackable<int> Port { get; set; } = 10000;

        public Trackable<string> BroadcastAddress { get; set; }

        public Trackable<bool> OnPauseDisableP2P { get; set; } = true;

        public Trackable<int> Registration { get; set; } = 120;

        public Trackable<int> ScreenGrabberInterval { get; set; }

        public Trackable<string> NodeType { get; set; } = "";

        /// <summary>
        /// The Obsolete attribute makes any use of this property raise a compiler warning.
        /// </summary>
        [Obsolete]
        public Trackable<string> MobileDevice { get; set; } = "";

        public Trackable<bool> ForcedOffline { get; set; } = false;
    }
}
