using System.Collections.Generic;
using System.IO;
using QUAVORIX.Utilities;

namespace QUAVORIX.AppStarter
{
    /// <summary>
    /// Orders version folders (e.g. Executables\4.2.1-RC3) by the version in their names, oldest
    /// first; a release comes after its release candidates. Names that are no version come first.
    /// </summary>
    public class VersionComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            QUAVORIXVersion vx, vy;
            bool px = QUAVORIXVersion.TryParse(Path.GetFileName(x), out vx);
            bool py = QUAVORIXVersion.TryParse(Path.GetFileName(y), out vy);
            if (px && py)
                return ((System.IComparable<QUAVORIXVersion>)vx).CompareTo(vy);
            if (px != py)
                return px ? 1 : -1;
            return string.Compare(x, y, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
