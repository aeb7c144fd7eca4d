/*
 * Data helpers: sorting a DataTable on one field through SortHelper, and turning string codes into
 * integers.
 */
using System;
using System.Data;

namespace QUAVORIX.Utilities
{
	public static class DataHelper
	{
		public static DataTable AlphanumSortDataTable(this DataTable dataTable, string sortField) { return new SortHelper().SortDataTable(dataTable, new string[] { sortField }); }

		[Obsolete("Instead of using this, you should modify the logic of the caller to work with string (alphanumeric) codes")]
		public static int MapCodeToInteger(string code)
		{
			// Numeric codes map to their own value ("42" gives 42). Other non-empty codes take the
			// absolute value of their string hash, and null or empty codes give 0.
			if (int.TryParse(code, out int result))
			{
				return result;
			}
			else if (!string.IsNullOrEmpty(code))
			{
				return Math.Abs(code.GetHashCode()); // For non Numeric will try to map to something ...
			}
			else
			{
				return 0; // For empty will return 0
			}

		}
	}
}
