/*
 * Declares the handler signature for row-updating events, using the common RowUpdatingEventArgs.
 */
using System.Data.Common;

namespace QUAVORIX.Sqlite
{
	public delegate void SqliteRowUpdatingEventHandler(object sender, RowUpdatingEventArgs e);
}
