using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace QUAVORIX.Sqlite
{
	/// <summary>
	/// The data adapter that Microsoft.Data.Sqlite lacks: fills and updates DataSets through
	/// SqliteCommands.
	/// </summary>
	public class SqliteDataAdapter : DbDataAdapter
	{
		public SqliteDataAdapter()
		{
		}

		public SqliteDataAdapter(SqliteCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public new SqliteCommand SelectCommand
		{
			get { return (SqliteCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		public event SqliteRowUpdatingEventHandler RowUpdating;

		public event SqliteRowUpdatedEventHandler RowUpdated;

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			RowUpdating?.Invoke(this, value);
		}

		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			RowUpdated?.Invoke(this, value);
		}
	}
}
