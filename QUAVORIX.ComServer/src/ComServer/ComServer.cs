/*
 * Lets COM clients run SQL against named database aliases, either in-process or through .NET
 * Remoting or a WCF channel. Database.CreateSession parses a connection string and picks the
 * transport. Session forwards each call, with its alias, to an IComServer. ComServer opens a fresh
 * connection for every call and closes it before returning. Query results come back as a
 * DataTable, which Table wraps in a cursor-style API with movement, Bof/Eof and field access by
 * index or name; Session also offers a salted SHA-1 hash helper that does not touch the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using Npgsql;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.RemotingHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win.Soap;
using Trace = System.Diagnostics.Trace;

namespace QUAVORIX.ComServer
{
	/// <summary>
	/// One ComServer instance serves all WCF callers concurrently. It has no fields, so each call's
	/// connection and command live only on that call's stack.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, AddressFilterMode = AddressFilterMode.Any)]
	public class ComServer : MarshalByRefObject, IComServer
	{
		/// <summary>
		/// Returning null gives the remoting object an unlimited lease, so a hosted instance is not
		/// released while clients still hold proxies.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Opens a connection for the alias and returns a command bound to it; the caller owns both
		/// and must release them through CloseCommand. On failure the connection is closed if it
		/// was created, the exception is logged, and a plain Exception carrying only the message is
		/// thrown.
		/// </summary>
		private GenericDbCommand CreateCommand(string dbAlias)
		{
			GenericDbConnection myConnection = null;
			try
			{
				myConnection = new GenericDbConnection(dbAlias);
				myConnection.Open();
				return myConnection.CreateCommand();
			}
			catch (Exception e)
			{
				if (myConnection != null)
				{
					myConnection.Close();
				}
				QUAVORIX.Core.Debug.Trace.LogException(e, "", false);
				throw new Exception(e.Message);
			}
		}

		/// <summary>
		/// The connection is read before the command is disposed so it can still be closed
		/// afterwards; a null command, as left when CreateCommand threw, is ignored.
		/// </summary>
		private void CloseCommand(GenericDbCommand command)
		{
			if (command != null)
			{
				GenericDbConnection myConnection = command.Connection;
				command.Dispose();
				myConnection.Close();
			}
		}

		public int ExecuteNonQuery(string dbAlias, string sql)
		{
			GenericDbCommand cmd = null;

			try
			{
				cmd = CreateCommand(dbAlias);
				cmd.CommandText = sql;
				return cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				QUAVORIX.Core.Debug.Trace.LogException(e, "", false);
				// The rethrow keeps only the message text, so callers see neither the original
				// exception type nor its stack trace; those reach only the log. The Select methods
				// below follow the same create, execute, log and CloseCommand-in-finally pattern.
				throw new Exception(e.Message);
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		public DataTable SelectTable(string dbAlias, string sql)
		{
			GenericDbCommand cmd = null;

			try
			{
				cmd = CreateCommand(dbAlias);
				cmd.CommandText = sql;
				return cmd.ExecuteDataTable();
			}
			catch (Exception e)
			{
				QUAVORIX.Core.Debug.Trace.LogException(e, "", false);
				throw new Exception(e.Message);
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		/// <summary>
		/// Fetches the next value for tableName inside its own transaction. On error, the catch
		/// rolls back, closes and nulls both objects so the finally block skips them. On success,
		/// the finally block commits and closes after the return value has already been computed.
		/// </summary>
		public int SelectNextval(string dbAlias, string tableName)
		{
			GenericDbConnection myConnection = null;
			GenericDbTransaction myTransaction = null;
			try
			{
				myConnection = new GenericDbConnection(dbAlias);
				myConnection.Open();
				myTransaction = myConnection.BeginTransaction();
				return myConnection.SelectNextval(myTransaction, tableName);
			}
			catch (Exception e)
			{
				if (myTransaction != null)
				{
					myTransaction.Rollback();
					myTransaction = null;
				}
				if (myConnection != null)
				{
					myConnection.Close();
					myConnection = null;
				}
				QUAVORIX.Core.Debug.Trace.LogException(e, "", false);
				throw new Exception(e.Message);
			}
			finally
			{
				if (myTransaction != null)
				{
					myTransaction.Commit();
				}
				if (myConnection != null)
				{
					myConnection.Close();
				}
			}
		}

		public string SelectString(string dbAlias, string sql)
		{
			GenericDbCommand cmd = null;

			try
			{
				cmd = CreateCommand(dbAlias);
				cmd.CommandText = sql;
				object scalar = cmd.ExecuteScalar();
				// A null scalar, as from a query with no rows, becomes an empty string.
				return scalar == null ? "" : scalar.ToString();
			}
			catch (Exception e)
			{
				QUAVORIX.Core.Debug.Trace.LogException(e, "", false);
				throw new Exception(e.Message);
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		public double SelectNumber(string dbAlias, string sql)
		{
			GenericDbCommand cmd = null;

			try
			{
				cmd = CreateCommand(dbAlias);
				cmd.CommandText = sql;
				object scalar = cmd.ExecuteScalar();
				// A null scalar yields 0.0 instead of throwing.
				return scalar == null ? 0.0 : Convert.ToDouble(scalar);
			}
			catch (Exception e)
			{
				QUAVORIX.Core.Debug.Trace.LogException(e, "", false);
				throw new Exception(e.Message);
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		public DateTime SelectDate(string dbAlias, string sql)
		{
			GenericDbCommand cmd = null;

			try
			{
				cmd = CreateCommand(dbAlias);
				cmd.CommandText = sql;
				object scalar = cmd.ExecuteScalar();
				// A null scalar yields the fixed DateTime built here rather than
				// DateTime.MinValue.
				return scalar == null ? new DateTime(1900, 1, 1) : Convert.ToDateTime(scalar);
			}
			catch (Exception e)
			{
				QUAVORIX.Core.Debug.Trace.LogException(e, "", false);
				throw new Exception(e.Message);
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		public object SelectVariant(string dbAlias, string sql)
		{
			GenericDbCommand cmd = null;

			try
			{
				cmd = CreateCommand(dbAlias);
				cmd.CommandText = sql;
				// The raw scalar is returned, null included; Session.SelectVariant turns null into
				// DBNull.Value.
				return cmd.ExecuteScalar();
			}
			catch (Exception e)
			{
				QUAVORIX.Core.Debug.Trace.LogException(e, "", false);
				throw new Exception(e.Message);
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		/// <summary>
		/// The connection is only constructed to read its Provider and is never opened. Any
		/// provider other than DB2, SQL Server or Postgres is reported as "ORACLE".
		/// </summary>
		public string GetDatabaseType(string dbAlias)
		{
			GenericDbConnection myConnection = new GenericDbConnection(dbAlias);
			switch (myConnection.Provider)
			{
				case ProviderType.DB2:
					return "DB2";
				case ProviderType.SqlServer:
					return "SQLSERVER";
				case ProviderType.Postgres:
					return "POSTGRES";
				default:
					return "ORACLE";
			}
		}

	}

	/// <summary>
	/// COM entry point that turns a connection string into a Session. The channel and factory
	/// fields keep the transport from the most recent CreateSession call.
	/// </summary>
	[ComVisible(true)]
	[Guid("5f212eea-094c-49eb-94e3-aea21517491d")]
	public class Database : IDatabase
	{
		private System.Runtime.Remoting.Channels.IChannel channel;
		private ChannelFactory<IComServer> factory;

		public Session CreateSession(string connectionString)
		{
			ConnectionParameters parameters = new ConnectionParameters(connectionString);
			string realConnectionString, serverUri;
			bool compressed;
			int timeout;
			// Splits the input into the connection string passed on as the alias, the server URI,
			// a compression flag and a timeout. An empty URI selects the in-process server.
			DbHelper.UriHelper.NomalizeConnectionString(parameters.ConnectionString, out realConnectionString, out serverUri, out compressed, out timeout);

			if (serverUri != "")
			{
				if (serverUri.StartsWith("tcp"))
				{
					string realServerUrl = serverUri.Substring(0, serverUri.IndexOf(":", StringComparison.Ordinal));
					channel = ChannelHelper.CreateClientChannel(realServerUrl, compressed, timeout);
					factory = null;
				}
				else
				{
					// The WCF path takes its compression and encryption flags from
					// ConnectionParameters, not from the compressed value returned by the
					// normalization.
					factory = ChannelFactoryHelper.CreateChannelFactory<IComServer>(serverUri + HttpUtility.WcfComServerEndPointAddress, parameters.Compressed, parameters.Encrypted);
					// A timeout of zero or less becomes 600 seconds, which is then applied to
					// send, receive and close.
					if (timeout <= 0)
						timeout = 600;
					factory.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(timeout);
					factory.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(timeout);
					factory.Endpoint.Binding.CloseTimeout = TimeSpan.FromSeconds(timeout);

				}
			}
			// Session ignores the factory argument when serverUri is empty.
			return new Session(realConnectionString, serverUri, factory);
		}
	}

	/// <summary>
	/// COM-visible handle bound to one alias that forwards every call to the IComServer chosen in
	/// the constructor.
	/// </summary>
	[ComVisible(true)]
	public class Session : ISession
	{
		private readonly IComServer server;
		private readonly string dbAlias;
		private readonly ChannelFactory<IComServer> factory;

		/// <summary>
		/// Chooses the transport in this order: an in-process ComServer for an empty URI, then a
		/// WCF channel when a factory is given, otherwise a Remoting proxy at serverUri plus the
		/// fixed object name.
		/// </summary>
		public Session(string dbAlias, string serverUri, ChannelFactory<IComServer> factory)
		{
			this.dbAlias = dbAlias;
			if (serverUri == "")
			{
				server = new ComServer();
			}
			else if (factory != null)
			{
				this.factory = factory;
				server = factory.CreateChannel();
			}
			else
			{
				server = (ComServer) Activator.GetObject(
					typeof(ComServer),
					serverUri + "/QUAVORIX.ComServer.ComServer");
			}
		}

		/// <summary>
		/// Closes the WCF channel and then its factory, switching to Abort when Close throws. A
		/// server that is not an ICommunicationObject is skipped, and factory is null for
		/// in-process and Remoting sessions.
		/// </summary>
		public void Disconnect()
		{
			ICommunicationObject channelObject = server as ICommunicationObject;
			if (channelObject != null)
			{
				try { channelObject.Close(); }
				catch (Exception) { channelObject.Abort(); }
			}
			if (factory != null)
			{
				try { factory.Close(); }
				catch (Exception) { factory.Abort(); }
			}
		}

		public int ExecuteNonQuery(string sql)
		{
			return server.ExecuteNonQuery(dbAlias, sql);
		}

		public Table SelectTable(string sql)
		{
			// The Table returned is already positioned on its first row, if there is one.
			return new Table(server.SelectTable(dbAlias, sql));
		}

		public int SelectNextval(string tableName)
		{
			return server.SelectNextval(dbAlias, tableName);
		}

		public string SelectString(string sql)
		{
			return server.SelectString(dbAlias, sql);
		}

		public double SelectNumber(string sql)
		{
			return server.SelectNumber(dbAlias, sql);
		}

		public DateTime SelectDate(string sql)
		{
			return server.SelectDate(dbAlias, sql);
		}

		public object SelectVariant(string sql)
		{
			object value = server.SelectVariant(dbAlias, sql);
			// Null becomes DBNull.Value for COM callers.
			return value ?? DBNull.Value;
		}

		public string ToChar(object o)
		{
			return SqlHelper.ToChar(o);
		}

		public string DatabaseType
		{
			get { return server.GetDatabaseType(dbAlias); }
		}

		static readonly RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();

		public string ComputeHash(string plainText, object saltObject)
		{
			if (plainText == null)
			{
				plainText = "";
			}

			
			// The digit check runs before the salt object is appended. Null or empty text counts
			// as numeric because the loop body never runs.
			bool isNumericString = true;
			for (int i = 0; i < plainText.Length; ++i)
			{
				if (!char.IsDigit(plainText, i))
				{
					isNumericString = false; 
				}
			}
			
			if (saltObject != null)
			{
				plainText = plainText + "\u0001" + saltObject.ToString();
			}
			byte[] plainTextUTF8Bytes = Encoding.UTF8.GetBytes(plainText);
			
			byte[] saltBytes = new byte[4];
			random.GetBytes(saltBytes);
			
			// The lowest bit of the last salt byte records the digit check: it is set for
			// digit-only text and cleared otherwise, while the other 31 salt bits stay random.
			if (isNumericString)
			{
				saltBytes[saltBytes.Length - 1] |= 0x01;
			}
			else
			{
				saltBytes[saltBytes.Length - 1] &= 0xFE;
			}
	
			byte[] plainTextWithSaltBytes = new byte[plainTextUTF8Bytes.Length + saltBytes.Length];
			Array.Copy(plainTextUTF8Bytes, plainTextWithSaltBytes, plainTextUTF8Bytes.Length);
			Array.Copy(saltBytes, 0, plainTextWithSaltBytes, plainTextUTF8Bytes.Length, saltBytes.Length);
	
			SHA1 hash = SHA1.Create();
	
			byte[] hashBytes = hash.ComputeHash(plainTextWithSaltBytes);
	
			byte[] valueToStore = new byte[hashBytes.Length + saltBytes.Length];
			Array.Copy(hashBytes, valueToStore, hashBytes.Length);
			Array.Copy(saltBytes, 0, valueToStore, hashBytes.Length, saltBytes.Length);
	
			return Convert.ToBase64String(valueToStore);
		}
	}

	/// <summary>
	/// Cursor over a DataTable. recordIndex runs from -1 (Bof) to RecordCount (Eof). currentRow is
	/// the row at recordIndex, or null at either end and on an empty table.
	/// </summary>
	[ComVisible(true)]
	public class Table : ITable
	{
		private readonly DataTable table;
		private int recordIndex;
		private DataRow currentRow; 

		public Table(DataTable table)
		{
			this.table = table;
			recordIndex = -1;
			// With rows, the cursor moves to row 0. With none it stays at -1, so Bof and Eof (0 >=
			// 0) are both true.
			GoFirst();
		}

		public int FieldCount
		{
			get { return table.Columns.Count; }
		}

		public string FieldName(int index)
		{
			if (index < 0 || index >= FieldCount)
			{
				throw new System.IndexOutOfRangeException(
					string.Format("Invalid field index {0} in FieldName call!\r\nAllowed range is between 0 and {1}",
						index, FieldCount - 1));
			}
			return table.Columns[index].ColumnName;
		}

		public int RecordCount
		{
			get { return table.Rows.Count; }
		}

		public bool Eof
		{
			get { return recordIndex >= RecordCount; }
		}

		public bool Bof
		{
			get { return recordIndex < 0; }
		}

		public bool GoFirst()
		{
			if (RecordCount > 0)
			{
				RecordIndex = 0;
				return true;
			}
			recordIndex = -1;
			return false;
		}

		public bool GoLast()
		{
			if (RecordCount > 0)
			{
				RecordIndex = RecordCount - 1;
				return true;
			}
			// On an empty table the index is set to 0, which Eof reports as true because
			// RecordCount is 0.
			recordIndex = 0;
			return false;
		}

		public int RecordIndex
		{
			get { return recordIndex; }
			set
			{
				// Only assignments through this setter point currentRow at a row. The range check
				// rejects -1 and RecordCount, so the Go methods write those end positions straight
				// to the field.
				if (value < 0 || value >= RecordCount)
				{
					throw new System.IndexOutOfRangeException(
						string.Format(
							"Invalid index {0} in RecordIndex property assignment!\r\nAllowed range is between 0 and {1}",
							value, RecordCount - 1));
				}
				recordIndex = value;
				currentRow = table.Rows[recordIndex];
			}
		}

		public bool GoNext()
		{
			if (RecordIndex < RecordCount - 1)
			{
				RecordIndex++;
				return true;
			}
			// Past the last row the cursor moves to RecordCount, which makes Eof true and clears
			// currentRow so that field access throws. Example: with 3 rows at index 2, the cursor
			// moves to 3.
			recordIndex = RecordCount;
			currentRow = null;
			return false;
		}

		public bool GoPrev()
		{
			if (RecordIndex > 0)
			{
				RecordIndex--;
				return true;
			}
			// Before the first row the index is -1, Bof becomes true and currentRow is cleared.
			recordIndex = -1;
			currentRow = null;
			return false;
		}

		/// <summary>
		/// Runs before every field read or write. It rejects a column outside 0..FieldCount-1 and a
		/// cursor that is not on a row.
		/// </summary>
		private void CheckIndex(int index)
		{
			if (index < 0 || index >= FieldCount)
			{
				throw new System.IndexOutOfRangeException(
					string.Format("Invalid field index {0} in FieldValue call!\r\nAllowed range is between 0 and {1}",
						index, FieldCount - 1));
			}
			if (currentRow == null)
			{
				throw new System.ArgumentException("The current record is not set because the table contains no row, current record is EOF or current record is BOF");
			}
		}

		public object FieldValue(int index)
		{
			CheckIndex(index);
			return currentRow[index];
		}

		public object FieldValueByName(string fieldName)
		{
			int index = table.Columns.IndexOf(fieldName);
			if (index >= 0)
				return FieldValue(index);
			throw new System.IndexOutOfRangeException(
				string.Format("Invalid field name {0} in FieldValueByName call!", fieldName));
		}

		public void SetFieldValue(int index, object value)
		{
			CheckIndex(index);
			// Changes only the in-memory DataTable; Table holds no server reference, so nothing is
			// written back to the database.
			currentRow[index] = value;
		}

		public void SetFieldValueByName(string fieldName, object value)
		{
			int index = table.Columns.IndexOf(fieldName);
			if (index >= 0)
			{
				SetFieldValue(index, value);
			}
			else
			{
				throw new System.IndexOutOfRangeException(
					string.Format("Invalid field name {0} in FieldValueByName call!", fieldName));
			}

		}
	}

}
