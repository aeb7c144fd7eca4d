/*
 * Exposes a table's stored record and suspended-table data, read-only.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
	public interface ITable
	{
		DbSuspendedTable Data { get; }
		DbTable Table { get; }
	}
}
