/*
 * Holds only a Path, which defaults to an empty string instead of null.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class CopyTransactionOptions : CoreOptionsBase
    {
        public Trackable<string> Path { get; set; } = "";
    }
}
