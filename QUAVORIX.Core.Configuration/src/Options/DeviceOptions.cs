/*
 * Display and start-up settings for the device. Only Orientation ("*"), AutoStart (true) and
 * FontFactor (1.333f) get defaults; the other six properties stay null until assigned.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class DeviceOptions : CoreOptionsBase
    {
        public Trackable<bool> ApplyDPI { get; set; }

        public Trackable<int> ForcedDPI { get; set; }

        public Trackable<bool> AllowSystemKeys { get; set; }

        public Trackable<string> HwAcceleration { get; set; }

        public Trackable<int> ScreenWidth { get; set; }

        public Trackable<string> Orientation { get; set; } = "*";

        public Trackable<bool> AutoStart { get; set; } = true;

        public Trackable<bool> KeepScreenOn { get; set; }

        public Trackable<float> FontFactor { get; set; } = 1.333f;
    }
}
