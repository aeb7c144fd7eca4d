/*
 * Turns a record's OtherFields into a name-to-text dictionary, for one record or for an array of
 * records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace QUAVORIX.Persist.Base.Extensions
{
    public static class LocalDBClassBaseExtensions
    {
        public static Dictionary<string,string> OtherFieldsToDictionary(this LocalDBClassBase data)
        {
            // Names match case-insensitively, so two fields differing only in case make
            // ToDictionary throw ArgumentException.
            return data.OtherFields.ToDictionary(x => x.Name, x => SafeConvert.ToString(x.Value), StringComparer.InvariantCultureIgnoreCase);
        }
        public static List<Dictionary<string, string>> OtherFieldsToDictionaryList(this LocalDBClassBase[] data)
        {
            // A null array returns null, not an empty list.
            return data?.ToList().Select(x => x.OtherFieldsToDictionary()).ToList();
        }
    }
}
