using System.Data;

namespace QUAVORIX.DbHelper
{
	/// <summary>
	/// Every call reuses one shared command object. Each Execute/Select call overwrites
	/// CommandText, so two calls must not run on the same instance at the same time.
	/// </summary>
	public class DbDataAccess : IDataAccess
	{
		private GenericDbCommand _dbCommand;

		/// <summary>
		/// Returns the Database CommandObject.
		/// </summary>
		protected virtual GenericDbCommand dbCommand
		{
			get
			{
				return _dbCommand;
			}
		}

		///////////////////////////////////////////////////////////////////////
		// Constructors
		///////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Creates a new DataAccess object.
		/// </summary>
		/// <param name="command"></param>
		public DbDataAccess( GenericDbCommand command )
		{
			_dbCommand = command;
		}

		///////////////////////////////////////////////////////////////////////
		// IDataAccess implementation
		///////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Executes the query, and returns the first column of the first row in the 
		/// resultset returned by the query. 
		/// Extra columns or rows are ignored.
		/// </summary>
		/// <param name="sql">SQL-Code to execute.</param>
		/// <returns>First column of the first row. </returns>
		public object ExecuteScalar( string sql )
		{
			// Setting CommandText replaces whatever the last call left. Parameters already on the
			// command are not cleared here.
			dbCommand.CommandText = sql;
			return dbCommand.ExecuteScalar();
		}
		/// <summary>
		/// Executes an INSERT, UPDATE, or DELETE statement and returns the 
		/// number of rows affected.
		/// </summary>
		/// <param name="sql">SQL-Code to executes.</param>
		/// <returns>Number of updated rows.</returns>
		public int ExecuteSql( string sql )
		{
			dbCommand.CommandText = sql;
			return dbCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Selects the nextvalue of a sequence.
		/// </summary>
		/// <param name="tableName">Table name of the sequence to use.</param>
		/// <returns>Next number. </returns>
		public int SelectNextval( string tableName )
		{
			// The sequence lookup is left to the connection, so its SQL depends on the provider
			// behind that connection.
			return dbCommand.Connection.SelectNextval( tableName );
		}

		/// <summary>
		/// Executes an SELECT and retruns all its rows.
		/// </summary>
		/// <param name="sqlStatement">SQL select statement.</param>
		/// <returns>Recordset/DataSet.</returns>
		public DataTable SelectDataTable( string sqlStatement )
		{
			dbCommand.CommandText = sqlStatement;
			return dbCommand.ExecuteDataTable();
		}

		/// <summary>
		/// Check whether the Database Connection is open.
		/// </summary>
		/// <returns>True: Database Connection is open.</returns>
		public virtual bool IsOpenConnection()
		{
			// Checks each link in turn, so a missing command or connection reports false instead
			// of throwing.
			return dbCommand != null && dbCommand.Connection != null && dbCommand.Connection.State == ConnectionState.Open;
		}
		/// <summary>
		/// Open a Database Connection.
		/// </summary>
		public virtual void OpenConnection()
		{
			dbCommand.Connection.Open();
		}
		/// <summary>
		/// Close Database Connection.
		/// </summary>
		public virtual void CloseConnection()
		{
			dbCommand.Connection.Close();
		}

		public ProviderType DbProviderType
		{
			get
			{
				// This reads the lowercase connection member, while the rest of the class uses
				// Connection.
				return dbCommand.connection.Provider;
			}
		}
		///////////////////////////////////////////////////////////////////////
		// Transaction handling
		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Start a database transaction.
		/// </summary>
		public void BeginTransaction()
		{
			// Assigning the transaction to the shared command enlists every later statement on
			// this object in it, until Commit or Rollback clears it.
			dbCommand.Transaction = dbCommand.Connection.BeginTransaction();
		}
		/// <summary>
		/// Commit the database transaction.
		/// </summary>
		public void Commit()
		{
			// Throws when no transaction is open, because Transaction is null then.
			dbCommand.Transaction.Commit();
			// Clearing the reference is what makes IsOpenTransaction report false afterwards.
			dbCommand.Transaction = null;
		}
		/// <summary>
		/// Rollback the database transaction.
		/// </summary>
		public void Rollback()
		{
			dbCommand.Transaction.Rollback();
			dbCommand.Transaction = null;
		}

		/// <summary>
		/// Checks whether an database transaction is currently open.
		/// </summary>
		/// <returns>true is a database transaction is currently open.</returns>
		public bool IsOpenTransaction()
		{
			return dbCommand.Transaction != null;
		}
	}
}
