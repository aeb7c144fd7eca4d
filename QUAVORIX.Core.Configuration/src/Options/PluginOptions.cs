/*
 * Stores plugin Path and Assembly as single strings and exposes each one as a sequence by
 * splitting it on semicolons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class PluginOptions : CoreOptionsBase
    {
        // Properties

        public Trackable<string> Path { get; set; }

        public Trackable<string> Assembly { get; set; }

        public IEnumerable<string> PathList
        {
            get
            {
                var value = Path?.Value;
                // A null Path or Value gives an empty sequence. Otherwise each piece is trimmed,
                // so " a.dll; b.dll " yields "a.dll" and "b.dll"; empty pieces are kept, so "a;"
                // yields "a" and "".
                return value == null ? Enumerable.Empty<string>() : value.Split(';').Select(i => i.Trim());
            }
        }

        public IEnumerable<string> AssemblyList
        {
            get
            {
                var value = Assembly?.Value;
                // Same splitting as PathList, applied to Assembly.
                return value == null ? Enumerable.Empty<string>() : value.Split(';').Select(i => i.Trim());
            }
        }
    }
}
