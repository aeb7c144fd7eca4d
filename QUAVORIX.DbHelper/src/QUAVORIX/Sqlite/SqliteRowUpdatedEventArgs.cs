/*
 * Declares the handler signature for row-updated events, using the common RowUpdatedEventArgs.
 */
using System.Data.Common;

namespace QUAVORIX.Sqlite
{
	public delegate void SqliteRowUpdatedEventHandler(object sender, RowUpdatedEventArgs e);
}
