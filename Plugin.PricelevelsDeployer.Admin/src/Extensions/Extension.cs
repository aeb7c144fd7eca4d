using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace Plugin.PricelevelsDeployer.Admin.Extensions
{
	/// <summary>
	/// Extends Functionality of Class DbDataRecord
	/// </summary>
	internal static class Extension
	{
		/// <summary>
		/// Get Code of a DbDataRecord
		/// </summary>
		/// <param name="record"></param>
		/// <param name="fieldName"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public static int Code(this DbDataRecord record, string fieldName = "code", int defaultValue = 0)
		{
			// Returns the default for a missing record or a null field, so callers never get an
			// exception from those cases.
			if (record == null) { return defaultValue; }
			if (record[fieldName] == null) { return defaultValue; }
			return SafeConvert.ToInt32(record[fieldName]);
		}

		/// <summary>
		/// Get Description of a DbDataRecord
		/// </summary>
		/// <param name="record"></param>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public static string Description(this DbDataRecord record, string fieldName = "description")
		{
			// Returns an empty string, never null, for a missing record or a null field.
			if (record == null) { return string.Empty; }
			if (record[fieldName] == null) { return string.Empty; }
			return SafeConvert.ToString(record[fieldName]);
		}
	}
}
