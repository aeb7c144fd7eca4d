/*
 * Single PageSizeOverride integer with no default, so it is null until assigned.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class PrintSettingsOptions : CoreOptionsBase
    {
        public Trackable<int> PageSizeOverride { get; set; }
    }
}
