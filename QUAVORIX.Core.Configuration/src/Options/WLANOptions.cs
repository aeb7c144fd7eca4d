/*
 * WLAN settings, with ScanInterval starting at 15 and ToneVolume at 50.
 */
using System;
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class WLANOptions : CoreOptionsBase
    {
        /// <summary>
        /// Both Obsolete properties start at int.MaxValue and raise a compiler warning wherever
        /// they are used.
        /// </summary>
        [Obsolete]
        public Trackable<int> RoamingdBm { get; set; } = int.MaxValue;

        [Obsolete]
        public Trackable<int> MinimumRoamingdBm { get; set; } = int.MaxValue;

        public Trackable<int> ScanInterval { get; set; } = 15;

        public Trackable<int> ToneVolume { get; set; } = 50;
    }
}
