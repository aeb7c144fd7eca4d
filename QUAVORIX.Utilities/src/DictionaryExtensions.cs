/*
 * Adds a dictionary lookup that returns a caller-given default instead of throwing when the key is
 * absent.
 */
using System.Collections.Generic;

namespace QUAVORIX.Utilities
{
	public static class DictionaryExtensions
	{
		public static TValue GetOrDefault<TKey, TValue>(
			this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
		{
			TValue value;
			if (!dictionary.TryGetValue(key, out value))
			{
				return defaultValue;
			}
			return value;
		}


	}
}
