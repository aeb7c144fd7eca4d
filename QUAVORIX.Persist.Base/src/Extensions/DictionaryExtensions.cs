/*
 * Compares two dictionaries by their key/value pairs, ignoring insertion order.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.Persist.Base.Extensions
{
    public static class DictionaryExtensions
    {
        public static bool ContentEquals<TKey, TValue>(
            this Dictionary<TKey, TValue> dictionary,
            Dictionary<TKey, TValue> otherDictionary)
        {
            // Treats null as empty, so two null dictionaries are equal. Sorting needs comparable
            // keys, or OrderBy throws InvalidOperationException.
            return (otherDictionary ?? new Dictionary<TKey, TValue>()).OrderBy(kvp => kvp.Key).SequenceEqual((dictionary ?? new Dictionary<TKey, TValue>()).OrderBy(kvp => kvp.Key));
        }
    }
}
