using System;
using System.Text.RegularExpressions;

namespace QUAVORIX.Utilities
{
    /// <summary>
    /// A four-part version plus an optional release-candidate number; a plain release sorts after
    /// all of its RCs.
    /// </summary>
    public class QUAVORIXVersion : IComparable<QUAVORIXVersion>, IComparable
    {
        private const String RCPattern = "[ -]RC";
        private readonly Version _mainVersion;
        private readonly int _rcPart;

        public static readonly QUAVORIXVersion UnspecifiedVersion = new QUAVORIXVersion();

        public QUAVORIXVersion()
        {
            _mainVersion = new Version(0, 0, 0, 0);
            _rcPart = int.MaxValue;
        }

        public QUAVORIXVersion(String version)
        {
            var splitResult = SplitRCPart(version);
            // Version(string) needs at least major and minor; a missing build or revision comes
            // back as -1 and is set to 0 next, so "1.2" becomes 1.2.0.0.
            _mainVersion = new Version(splitResult.Main);
            ValidateVersionNumbers(ref _mainVersion);
            _rcPart = splitResult.RC;
        }

        /// <summary>
        /// Constructs a QUAVORIXVersion Object from a Version. Negative build and revision numbers will be set to zero (0).
        /// </summary>
        /// <remarks>
        /// Using this constructor will create no RC part.
        /// RC will also always return 0!
        /// </remarks>
        public QUAVORIXVersion(Version version)
        {
            ValidateVersionNumbers(ref version);
            _mainVersion = version;
            _rcPart = int.MaxValue;
        }

        private static Version FixVersion(Version version)
        {
            return new Version(Math.Max(0, version.Major), Math.Max(0, version.Minor),
                                Math.Max(0, version.Build), Math.Max(0, version.Revision));
        }

        /// <summary>
        /// Constructs a QUAVORIXVersion Object
        /// </summary>
        /// <param name="major">the major version number</param>
        /// <param name="minor">the minor version number</param>
        /// <param name="patchLevel">the patch level</param>
        /// <param name="revision">the revision</param>
        public QUAVORIXVersion(int major, int minor, int patchLevel = 0, int revision = 0)
        {
            _mainVersion = new Version(major, minor, patchLevel, revision);
            _rcPart = int.MaxValue;
        }

        /// <summary>
        /// This value indicates a major change. </summary>
        public int Major { get { return _mainVersion.Major; } }

        /// <summary>
        /// Minor version number
        /// </summary>
        public int Minor { get { return _mainVersion.Minor; } }

        /// <summary>
        /// The patch level (build part of the version)
        /// </summary>
        public int PatchLevel { get { return _mainVersion.Build; } }

        /// <summary>
        /// The revision part of the version
        /// </summary>
        public int Revision { get { return _mainVersion.Revision; } }

        public int RC
        {
            get
            {
                if (_rcPart == int.MaxValue) return 0;
                return _rcPart;
            }
        }

        public bool IsRCVersion
        {
            get
            {
                return RC > 0;
            }
        }

        public static bool TryParse(String versionString, out QUAVORIXVersion result)
        {
            result = null;
            try
            {
                Version tmp;
                String verName = SplitRCPart(versionString).Main;

                // A malformed main part returns false here; a bad RC suffix or null input throws
                // on the line above and is caught below.
                if (!Version.TryParse(verName, out tmp))
                    return false; // if a string could not be parsed -> unsupported format

                result = new QUAVORIXVersion(versionString);
            }
            catch (Exception)
            {
                return false; //an exception (such as a parsing exception may occur) -> unsupported format
            }
            return true;
        }

        private void ValidateVersionNumbers(ref Version v)
        {
            bool needsToBeChanged = false;

            int buildReplacement;
            if (ValidateVersionNumber(v.Build, out buildReplacement))
                needsToBeChanged = true;

            int revisionReplacement;
            if (ValidateVersionNumber(v.Revision, out revisionReplacement))
                needsToBeChanged = true;

            if (needsToBeChanged)
                v = new Version(v.Major, v.Minor, buildReplacement, revisionReplacement);
        }

        private bool ValidateVersionNumber(int version, out int revised)
        {
            revised = version;

            if (revised < 0)
            {
                revised = 0;
                return true;
            }
            return false;
        }

        #region IComparable<QUAVORIXVersion> Members

        int IComparable<QUAVORIXVersion>.CompareTo(QUAVORIXVersion other)
        {
            // The main version decides first; RC only breaks ties.
            var result = _mainVersion.CompareTo(other._mainVersion);
            if (result == 0)
            {
                result = _rcPart.CompareTo(other._rcPart);
            }

            return result;
        }

        #endregion

        #region IComparable Members

        int IComparable.CompareTo(object obj)
        {
            // Null and objects of other types compare as smaller, so Equals returns false for
            // them.
            QUAVORIXVersion other = obj as QUAVORIXVersion;
            if (other != null)
                return ((IComparable<QUAVORIXVersion>)this).CompareTo(other);
            //obj is not a QUAVORIXVersion -> this version is considered greater
            return 1;
        }

        #endregion

        public static (string Main, int RC) SplitRCPart(string version)
        {
            // Finds the first "-RC" or " RC", case-sensitive: "1.2.3-RC2" yields ("1.2.3", 2).
            // Without a match the whole string is the main part and RC is int.MaxValue.
            Regex regexObj = new Regex(RCPattern);
            Match r = regexObj.Match(version);

            if (!r.Success)
            {
                return (version, int.MaxValue);
            }

            String rcPart = version.Substring(r.Index + r.Length);
            String version2g = version.Substring(0, r.Index);
            int rcVersion;

            // The suffix must be a positive integer; "RC0" or "RCx" throws ArgumentException.
            if (!Int32.TryParse(rcPart, out rcVersion) || rcVersion <= 0)
            {
                throw new ArgumentException("Invalid RC part: " + rcPart);
            }

            return (version2g, rcVersion);
        }

        #region Overrides

        public override String ToString()
        {
            return ToString(4, true);
        }


        /// <summary>
        /// Converts a QUAVORIXVersion to string
        /// </summary>
        /// <param name="fieldCount">How many fields? ([MAJOR].[MINOR].[PATCH].[REVISION] = 4)</param>
        /// <param name="includeRCPart"> include the full version number string as an extended release candidate version (RC)</param>
        /// <returns>"Unknown Version" if  fieldCount &lt;= 0 or this QUAVORIXVersion object is QUAVORIXVersion.UnspecifiedVersion</returns>
        public String ToString(int fieldCount, bool includeRCPart = true)
        {
            if (this == UnspecifiedVersion || fieldCount <= 0)
            {
                return "Unknown Version";
            }

            // Clamping keeps all four fields present, so fieldCount 1 to 4 works; above 4
            // Version.ToString throws.
            string versionString = FixVersion(_mainVersion).ToString(fieldCount);

            if (includeRCPart && (RC > 0))
            {
                versionString += String.Format("-RC{0}", RC);
            }
            return versionString;
        }

        public override bool Equals(object obj)
        {
            return ((IComparable)this).CompareTo(obj) == 0;
        }

        public bool Equals(QUAVORIXVersion other, int fieldCount, bool includeRCPart = true)
        {
            return ToString(fieldCount, includeRCPart).Equals(other.ToString(fieldCount, includeRCPart));
        }

        public override int GetHashCode()
        {
            uint tmpHash = 2166136261;

            // FNV offset basis and prime over the same two fields CompareTo uses, so equal
            // versions hash equal.
            tmpHash = (tmpHash * 16777619) ^ (uint)(_mainVersion != null ? _mainVersion.GetHashCode() : 0);
            tmpHash = (tmpHash * 16777619) ^ (uint)_rcPart.GetHashCode();

            return (int)tmpHash;
        }
        #endregion

        #region Comparison-Operators
        public static bool operator ==(QUAVORIXVersion versionA, QUAVORIXVersion versionB)
        {
            // Two nulls are equal; a single null gives false because CompareTo ranks null as
            // smaller.
            if (Object.ReferenceEquals(versionA, versionB)) return true;

            return !Object.ReferenceEquals(versionA, null) && versionA.Equals(versionB);
        }

        public static bool operator !=(QUAVORIXVersion versionA, QUAVORIXVersion versionB)
        {
            return !(versionA == versionB);
        }

        public static bool operator <(QUAVORIXVersion versionA, QUAVORIXVersion versionB)
        {
            // Both operands must be non-null, otherwise this throws NullReferenceException.
            return ((IComparable<QUAVORIXVersion>)versionA).CompareTo(versionB) < 0;
        }

        public static bool operator >(QUAVORIXVersion versionA, QUAVORIXVersion versionB)
        {
            return ((IComparable<QUAVORIXVersion>)versionA).CompareTo(versionB) > 0;
        }
        #endregion
    }
}
