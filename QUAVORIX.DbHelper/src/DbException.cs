/*
 * Wraps provider errors in one serializable exception type. The command constructor builds the
 * base message through CreateCommandMessage, copies the SQL text and masked parameter values, then
 * uses the exception's type name and reflection to pick the provider, native code and an
 * ErrorTypes class. A fault passed over the web or a serialized stream can rebuild the same fields
 * through the other constructors, and GetObjectData writes them under the names the serialization
 * constructor reads back. For a Postgres error inside a transaction, construction also rolls the
 * command's transaction back and starts a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using QUAVORIX.Utilities;

namespace QUAVORIX.DbHelper
{
	/// <summary>
	/// Represents an error that occurred on the backend database.
	/// </summary>
	[Serializable]
	public class DbException : ApplicationException
	{
		/// <summary>
		/// Different error types of a DbException:
		/// GenericError		- any kind of error
		/// DuplicatedKey		- duplicated key error
		/// ForeignKeyViolation	- foreign key violation error
		/// ApplicationError	- business rule error
		/// </summary>
		public enum ErrorTypes
		{
			GenericError = 0,
			DuplicatedKey = 1,
			ForeignKeyViolation = 2,
			ApplicationError = 3,
			NoValue = 4,
			/// <summary>
			/// Alias with the same value as DuplicatedKey; ToString may return either name for
			/// value 1, but Enum.Parse maps both names back to the same value, so serialization
			/// round-trips.
			/// </summary>
			DuplicateKey = DuplicatedKey
		}

		private static readonly List<string> obscuringList = new List<string>( new string[] { "PIN", "PASSCODE", "PASSWD", "PASSWORD" } ); //GL#21740

		private readonly int nativeErrorCode;
		private readonly ProviderType databaseProvider;
		private readonly ErrorTypes errorType;
		/// <summary>
		/// Holds only the inner exception's own message, not the composed text passed to the base
		/// constructor.
		/// </summary>
		protected string errorMessage;
		private readonly string exceptionType;
		private readonly string sqlText;
		private readonly string parametersValue;

		/// <summary>
		/// Composes the base message from the type name and message of e, any Postgres detail
		/// lines, and the SQL and parameter sections of cmd; every line ends in a newline that the
		/// final ToString trims.
		/// </summary>
		private static string CreateCommandMessage( GenericDbCommand cmd, Exception e )
		{
			Type t = e.GetType();
			StringBuilder sb = new StringBuilder();

			//create a default user-friendly message about the cause of the exception
			sb.Append( t.Name + ": " + e.Message + "\n" );

			//GL#15734 return more information for load balancing framework
            if (t.FullName != null)
			{
				// Postgres exceptions are read by reflection, so no provider assembly is
				// referenced; Detail and Where are appended only when non-empty.
				if ( t.FullName.EndsWith( "PostgresException" ) || t.FullName.EndsWith( "NpgsqlException" ) )
				{
					string message = ( string ) t.InvokeMember(
						"Detail"
						, BindingFlags.GetProperty
						, null
						, e
						, null );

					if ( !string.IsNullOrEmpty( message ) )
					{
						sb.Append( message + "\n" );
					}

					message = ( string ) t.InvokeMember(
						"Where"
						, BindingFlags.GetProperty
						, null
						, e
						, null );

					if ( !string.IsNullOrEmpty( message ) )
					{
						sb.Append( message + "\n" );
					}
				}
			}

			//Retrieve frind information from the cmd 
			if ( cmd != null )
			{
				//add the SQL text
				if ( cmd.CommandText != "" )
				{
					sb.Append( "************ SQL Statement *************\n" );
					sb.Append( cmd.CommandText );
					sb.Append( '\n' );
				}

				//add the parameter's data
				if ( cmd.Parameters.Count > 0 )
				{
					sb.Append( "************** Parameters **************\n" );

					foreach ( IDataParameter parm in cmd.Parameters )
					{
						string parmValue;
						// Dates get a fixed day.month.year pattern with milliseconds; other values
						// use invariant formatting, so a decimal 1.5 prints with a dot whatever
						// the thread culture.
						if ( parm.Value is DateTime )
						{
							parmValue = string.Format( "{0:dd.MM.yyyy HH:mm:ss.fff}", parm.Value );
						}
						else
						{
							parmValue = string.Format( NumberFormatInfo.InvariantInfo, "{0}", parm.Value );
						}

						//GL#21740
						if ( obscuringList.Contains( parm.ParameterName.Substring( 1, parm.ParameterName.Length - 1 ) ) )
						{
							parmValue = "***********";
						}

						sb.AppendFormat( "{0}={1}\n", parm.ParameterName, parmValue );
					}
				}
			}

			// Drops the last character, which is always a newline because every appended section
			// ends in one; for example, "X: boom\n" becomes "X: boom".
			return sb.ToString( 0, sb.Length - 1 );
		}

		public int NativeErrorCode
		{
			get
			{
				return nativeErrorCode;
			}
		}

		public ProviderType DatabaseProvider
		{
			get
			{
				return databaseProvider;
			}
		}

		public ErrorTypes ErrorType
		{
			get
			{
				return errorType;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return errorMessage;
			}
		}

		public string ExceptionType
		{
			get
			{
				return exceptionType;
			}
		}

		public string SqlText
		{
			get
			{
				return sqlText;
			}
		}

		public string ParametersValue
		{
			get
			{
				return parametersValue;
			}
		}
		/// <summary>
		/// Construct an DbException.
		/// </summary>
		/// <param name="errorMessage">Message(must be simple)</param>
		public DbException( string errorMessage )
			: base( errorMessage )
		{
			sqlText = "";
			parametersValue = "";
		}

		/// <summary>
		/// Construct an DbException.
		/// </summary>
		/// <param name="errorType"></param>
		public DbException( ErrorTypes errorType )
			: base()
		{
			this.errorType = errorType;
		}

		/// <summary>
		/// Construct an DbException.
		/// </summary>
		/// <param name="cmd">GenericDbCommand object</param>
		/// <param name="e">The last exception</param>
		public DbException( GenericDbCommand cmd, Exception e )
			: base( CreateCommandMessage( cmd, e ) )
		{
			// ErrorMessage keeps the raw provider message, while Message holds the composed text
			// with SQL and parameters.
			errorMessage = e.Message;
			exceptionType = e.GetType().FullName;

			sqlText = "";
			parametersValue = "";
			// GenericError remains whenever the provider branches below find no matching code.
			errorType = ErrorTypes.GenericError;

			if ( cmd != null )
			{
				sqlText = cmd.CommandText;

				if ( cmd.Parameters.Count > 0 )
				{
					foreach ( IDataParameter parm in cmd.Parameters )
					{
						object parmValue = parm.Value;
						// Same masking as in the message, but here the raw value is formatted with
						// the current culture and each entry ends in a newline, e.g.
						// "@ID=5\n@PIN=***********\n".
						if ( obscuringList.Contains( parm.ParameterName.Substring( 1, parm.ParameterName.Length - 1 ) ) )
						{
							parmValue = "***********";
						}

						parametersValue += string.Format( "{0}={1}\n", parm.ParameterName, parmValue );
					}
				}
			}

			// The provider is chosen by the suffix of the exception's full type name; a type
			// matching none leaves the provider at its default and the native code at 0.
			if ( exceptionType.EndsWith( "SqlException" ) )
			{
				databaseProvider = ProviderType.SqlServer;
				// Number is looked up by reflection; if it is absent, the code stays 0 and the
				// type stays GenericError.
				PropertyInfo pi = e.GetType().GetProperty( "Number" );
				if ( pi != null )
				{
					nativeErrorCode = SafeConvert.ToInt32( pi.GetValue( e, null ) );

					// Only 2627, 547 and 50000 map to specific types; any other number stays
					// GenericError.
					switch ( nativeErrorCode )
					{
						case 2627:
							errorType = ErrorTypes.DuplicatedKey;
							break;

						case 547:
							errorType = ErrorTypes.ForeignKeyViolation;
							break;

						case 50000:
							errorType = ErrorTypes.ApplicationError;
							break;
					}
				}
			}
			else if ( exceptionType.EndsWith( "OracleException" ) )
			{
				databaseProvider = ProviderType.Oracle;

				// Number is tried before Code, and the value is made positive, so -1 and 1 both
				// give DuplicatedKey, and -20001 falls in the 20000 to 20999 range for
				// ApplicationError.
				object code = ( e.GetType().GetProperty( "Number" ) ?? e.GetType().GetProperty( "Code" ) ).GetValue( e, null );

				nativeErrorCode = Math.Abs( Convert.ToInt32( code ) );

				switch ( nativeErrorCode )
				{
					case 1:
						errorType = ErrorTypes.DuplicatedKey;
						break;

					case 2:
						errorType = ErrorTypes.ForeignKeyViolation;
						break;

					default:
						if ( nativeErrorCode >= 20000 && nativeErrorCode <= 20999 )
						{
							errorType = ErrorTypes.ApplicationError;
						}

						break;
				}
			}
			else if ( exceptionType.EndsWith( "SqliteException" ) )
			{
				// SQLite records only the native code; the error type stays GenericError.
				databaseProvider = ProviderType.SQLite;
				PropertyInfo pi = e.GetType().GetProperty( "ErrorCode" );
				if ( pi != null )
					nativeErrorCode = Convert.ToInt32( pi.GetValue( e, null ) );
			}
			else if ( exceptionType.EndsWith( "DB2Exception" ) )
			{
				databaseProvider = ProviderType.DB2;

				// Errors is read through its getter by reflection; if the result isn't an
				// ICollection, the constructor returns with GenericError.
				object errors = e.GetType().GetMethod( "get_Errors" ).Invoke( e, new object[] { } );

				ICollection iErrors = errors as ICollection;

				if ( iErrors == null )
				{
					return;
				}

				// Each error is checked in order, so a later match overwrites an earlier one, and
				// unmatched codes leave the current type unchanged.
				foreach ( object err in iErrors )
				{
					int NativeError = Convert.ToInt32( err.GetType().InvokeMember(
						"NativeError"
						, BindingFlags.GetProperty
						, null
						, err
						, null ) );

					string SQLState = err.GetType().InvokeMember(
						"SQLState"
						, BindingFlags.GetProperty
						, null
						, err
						, null ).ToString();

					switch ( NativeError )
					{
						case -803:
							errorType = ErrorTypes.DuplicatedKey;
							break;

						case -532:
							errorType = ErrorTypes.ForeignKeyViolation;
							break;

						// -438 is split by SQLSTATE: 23505 gives DuplicatedKey, and any other
						// state gives ApplicationError.
						case -438:
							if ( SQLState == "23505" )
							{
								errorType = ErrorTypes.DuplicatedKey;
							}
							else
							{
								errorType = ErrorTypes.ApplicationError;
							}

							break;
					}
				}
			}
			else if ( exceptionType.EndsWith( "PostgresException" ) || exceptionType.EndsWith( "NpgsqlException" ) )
			{
				databaseProvider = ProviderType.Postgres;

				// Npgsql names the SQLSTATE SqlState (null when the server sent none).
				string code = Convert.ToString( e.GetType().InvokeMember(
					"SqlState"
					, BindingFlags.GetProperty
					, null
					, e
					, null ) );

				// The native code is the SQLSTATE converted through SafeConvert, but the switch
				// below works on the string, so an alphanumeric state like P0001 still matches.
				nativeErrorCode = SafeConvert.ToInt32( code );

				switch ( code )
				{
					case "23505":
						errorType = ErrorTypes.DuplicatedKey;
						break;

					case "23503":
						errorType = ErrorTypes.ForeignKeyViolation;
						break;

					case "23502": // not-null violation: a value the row needs is missing
						errorType = ErrorTypes.NoValue;
						break;

					case "P0001": //Application error code
						errorType = ErrorTypes.ApplicationError;
						break;
				}

				// ticket #6306 - if DBproblems -> rollback previous transaction in Postgres
				if ( cmd != null && cmd.Transaction != null )
				{
					// Runs as a side effect of building the exception: the failed transaction is
					// rolled back and a fresh one is attached to the same command, so earlier work
					// in it is lost and later statements on cmd run in the new transaction.
					cmd.Transaction.Rollback();
					cmd.Transaction = cmd.Connection.BeginTransaction();
				}
			}
		}

		/// <summary>
		/// Construct an DbException.
		/// </summary>
		/// <param name="exception">An exception passed over the web.</param>
		public DbException( DbFaultException exception )
			: base( exception.Message )
		{
			// Copies every field from the fault, so the classification made where the error was
			// raised survives the trip.
			errorMessage = exception.ErrorMessage;
			exceptionType = exception.ExceptionType;
			sqlText = exception.SqlText;
			parametersValue = exception.ParametersValue;
			errorType = exception.ErrorType;
			nativeErrorCode = exception.NativeErrorCode;
			databaseProvider = exception.DatabaseProvider;
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public DbException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			// DatabaseProvider is read leniently and keeps its default when missing; the other
			// entries are read strictly and throw if absent.
			string prov = SafeGetValue<string>( info, "DatabaseProvider" );
			if ( prov != null )
			{
				databaseProvider = ( ProviderType ) Enum.Parse( typeof( ProviderType ), prov );
			}
			nativeErrorCode = info.GetInt32( "NativeErrorCode" );
			errorType = ( ErrorTypes ) Enum.Parse( typeof( ErrorTypes ), info.GetString( "ErrorType" ) );
			errorMessage = info.GetString( "ErrorMessage" );
			exceptionType = info.GetString( "ExceptionType" );
			sqlText = info.GetString( "SqlText" );
			parametersValue = info.GetString( "ParametersValue" );
		}

		/// <summary>
		/// Returns default(T), which is null for a string, instead of throwing when the entry is
		/// missing or can't be cast to T.
		/// </summary>
		private static T SafeGetValue<T>( SerializationInfo info, string name )
		{
			T val;
			try
			{
				val = ( T )info.GetValue( name, typeof( T ) );
			}
			catch ( SerializationException )
			{
				val = default( T );
			}
			catch ( InvalidCastException )
			{
				val = default( T );
			}

			return val;
		}

		/// <summary>
		///  Populates a <see cref="SerializationInfo"/> with parameters for the <see cref="DbException"/> instance.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			// Enums are stored as names and the native code as an Int32, matching the Enum.Parse
			// and GetInt32 reads in the serialization constructor.
			info.AddValue( "DatabaseProvider", databaseProvider.ToString() );
			info.AddValue( "NativeErrorCode", nativeErrorCode );
			info.AddValue( "ErrorType", errorType.ToString() );
			info.AddValue( "ErrorMessage", errorMessage );
			info.AddValue( "ExceptionType", exceptionType );
			info.AddValue( "SqlText", sqlText );
			info.AddValue( "ParametersValue", parametersValue );
		}
	}
}
