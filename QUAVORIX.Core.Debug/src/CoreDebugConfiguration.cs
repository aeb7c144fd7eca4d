/*
 * Describes a debug trace file (folder, naming, chunking limits, level and timestamp format) as a
 * value type with value equality. The integer and level fields are compared exactly, and the four
 * strings are compared case-insensitively under the invariant culture. The hash code follows the
 * same rules, so configurations that compare equal also hash alike. The == and != operators use
 * the same comparison.
 */
using Serilog.Events;
using static System.StringComparison;

namespace QUAVORIX.Core.Debug
{
    public struct CoreDebugConfiguration : System.IEquatable<CoreDebugConfiguration>
    {
        #region Fields

        /// <summary>
        /// Debug trace file path
        /// </summary>
        public string Path;

        /// <summary>
        /// Debug trace file extension
        /// </summary>
        public string Extension;

        /// <summary>
        /// Debug trace file prefix
        /// </summary>
        public string Prefix;

        /// <summary>
        /// Days tolerance for chunking process
        /// </summary>
        public int Days;

        /// <summary>
        /// Max chunk size (in MB)
        /// </summary>
        public int MaxChunkSizeMB;

        /// <summary>
        /// Debug level
        /// </summary>
        public Trace.TraceLevel Level;

        /// <summary>
        /// Trace string timestamp format
        /// </summary>
        public string TimestampFormat;

        #endregion

        /// <summary>
        /// string.Compare treats two nulls as equal and null as less than any string, so a null
        /// field matches only another null; "C:\Logs" and "c:\logs" as Path count as equal.
        /// </summary>
        public bool Equals(CoreDebugConfiguration otherConfiguration)
        {
            return otherConfiguration.Days == Days
                    && string.Compare(otherConfiguration.Extension, Extension, InvariantCultureIgnoreCase) == 0
                    && otherConfiguration.Level == Level
                    && otherConfiguration.MaxChunkSizeMB == MaxChunkSizeMB
                    && string.Compare(otherConfiguration.Path, Path, InvariantCultureIgnoreCase) == 0
                    && string.Compare(otherConfiguration.Prefix, Prefix, InvariantCultureIgnoreCase) == 0
                    && string.Compare(otherConfiguration.TimestampFormat, TimestampFormat, InvariantCultureIgnoreCase) == 0;
        }

        public override bool Equals(object other)
        {
            // Returns false for null or for a boxed value of any other type.
            return other is CoreDebugConfiguration otherConfiguration && Equals(otherConfiguration);
        }

        public override int GetHashCode()
        {
            // Combines the field hashes with XOR, hashing strings through the same invariant
            // ignore-case rule that Equals uses.
            return Days.GetHashCode()
                    ^ HashOf(Extension)
                    ^ Level.GetHashCode()
                    ^ MaxChunkSizeMB.GetHashCode()
                    ^ HashOf(Path)
                    ^ HashOf(Prefix)
                    ^ HashOf(TimestampFormat);
        }

        private static int HashOf(string value)
        {
            // Null maps to 0 because StringComparer.GetHashCode throws on a null argument.
            return value == null ? 0 : System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(value);
        }

        public static bool operator ==(CoreDebugConfiguration first, CoreDebugConfiguration last)
        {
            return first.Equals(last);
        }

        public static bool operator !=(CoreDebugConfiguration first, CoreDebugConfiguration last)
        {
            return !first.Equals(last);
        }
    }
}
