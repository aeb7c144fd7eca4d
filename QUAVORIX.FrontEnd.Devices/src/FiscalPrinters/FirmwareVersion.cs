/*
 * Parses a dotted version string into a list of integers and gives versions numeric ordering and
 * equality. Comparisons walk both lists position by position and treat missing trailing positions
 * as zero, so 1.2 equals 1.2.0. RawValue plays no part in comparing, equality or hashing. Null
 * sorts below any instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
    public class FirmwareVersion
    {
        public string RawValue { get; private set; }

        /// <summary>
        /// Version components, most significant first, compared element by element.
        /// </summary>
        List<int> digits = new List<int>();

        /// <summary>
        /// Leaves RawValue null and no components, so it compares equal to any all-zero version.
        /// </summary>
        public FirmwareVersion()
        {
        }

        public FirmwareVersion(string rawValue, string version)
        {
            RawValue = rawValue;
            // Each dot-separated piece becomes one component, so "2.10" gives 2 and 10 and ranks
            // above "2.9".
            var parts = version.Split('.');
            foreach (var part in parts)
            {
                digits.Add(Utilities.SafeConvert.ToInt32(part));
            }
        }

        public FirmwareVersion(string rawValue, List<int> digits)
        {
            RawValue = rawValue;
            // The caller's list is stored by reference, so later changes to it alter this
            // version's ordering.
            this.digits = digits;
        }

        public static bool operator >(FirmwareVersion obj1, FirmwareVersion obj2)
        {
            if ((object)obj1 == null || (object)obj2 == null)
            {
                // A non-null version is greater than null, and null is greater than nothing.
                return (object)obj1 != null;
            }
            for (int i = 0; i < Math.Max(obj1.digits.Count, obj2.digits.Count); i++)
            {
                int digit1 = obj1.digits.Count > i ? obj1.digits[i] : 0;
                int digit2 = obj2.digits.Count > i ? obj2.digits[i] : 0;
                if (digit1 > digit2)
                {
                    return true;
                }
                if (digit1 < digit2)
                {
                    return false;
                }
            }
            return false;
        }
        public static bool operator ==(FirmwareVersion obj1, FirmwareVersion obj2)
        {
            if ((object)obj1 == null && (object)obj2 == null)
            {
                return true;
            }
            else if ((object)obj1 != null && (object)obj2 != null)
            {
                for (int i = 0; i < Math.Max(obj1.digits.Count, obj2.digits.Count); i++)
                {
                    int digit1 = obj1.digits.Count > i ? obj1.digits[i] : 0;
                    int digit2 = obj2.digits.Count > i ? obj2.digits[i] : 0;
                    if (digit1 != digit2)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        public static bool operator !=(FirmwareVersion obj1, FirmwareVersion obj2)
        {
            return !(obj1 == obj2);
        }
        public static bool operator <(FirmwareVersion obj1, FirmwareVersion obj2)
        {
            // Because null is below any instance, null < v is true while null < null is false.
            return !(obj1 > obj2) && !(obj1 == obj2);
        }
        public static bool operator >=(FirmwareVersion obj1, FirmwareVersion obj2)
        {
            return (obj1 > obj2) || (obj1 == obj2);
        }
        public static bool operator <=(FirmwareVersion obj1, FirmwareVersion obj2)
        {
            return (obj1 < obj2) || (obj1 == obj2);
        }
        public override bool Equals(object o)
        {
            return this == (o as FirmwareVersion);
        }
        public override int GetHashCode()
        {
            // XOR leaves the hash unchanged for zero components, so 1.2 and 1.2.0 share a hash, as
            // == requires.
            int hash = 0;
            foreach (var i in digits)
            {
                hash ^= i;
            }
            return hash;
        }
    }
}
