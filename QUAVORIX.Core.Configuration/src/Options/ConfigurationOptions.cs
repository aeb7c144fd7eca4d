/*
 * One Path setting that starts as an empty string rather than null.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class ConfigurationOptions : CoreOptionsBase
    {
        public Trackable<string> Path { get; set; } = "";
    }
}
