/*
 * Backup location and a journals flag; neither has a default, so both stay null until set.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class BackupPathOptions : CoreOptionsBase
    {
        public Trackable<string> Path { get; set; }

        public Trackable<bool> Journals { get; set; }
    }
}
