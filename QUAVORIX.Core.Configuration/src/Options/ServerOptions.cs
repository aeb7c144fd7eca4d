/*
 * Extends ValueOptions<string>, so the inherited Value holds the main server string alongside
 * Fallback, Compressed and Encrypted.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class ServerOptions : ValueOptions<string>
    {
        public Trackable<string> Fallback { get; set; }

        public Trackable<bool> Compressed { get; set; }

        public Trackable<bool> Encrypted { get; set; }
    }
}
