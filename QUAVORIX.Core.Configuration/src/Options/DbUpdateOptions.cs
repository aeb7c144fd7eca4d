/*
 * Single AutomaticDbUpdate flag with no default, so it is null until assigned.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class DbUpdateOptions : CoreOptionsBase
    {
        public Trackable<bool> AutomaticDbUpdate { get; set; }
    }
}
