/*
 * Url, Database and Module strings for the concentrator, all null until assigned because no
 * defaults are given.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class ConcentratorOptions : CoreOptionsBase
    {
        public Trackable<string> Url { get; set; }

        public Trackable<string> Database { get; set; }

        public Trackable<string> Module { get; set; }
    }
}
