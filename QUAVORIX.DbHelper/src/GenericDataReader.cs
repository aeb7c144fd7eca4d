/*
 * Wraps a provider's IDataReader and passes most calls straight through to it.
 * GenericDbCommand.ExecuteReader creates the wrapper and sets Command, and the provider reached
 * through Command.Connection decides the extra behaviour. That extra behaviour narrows
 * integer-like decimal columns for PostgreSQL and SQL Server, and reaches FetchSize by reflection
 * on Oracle. Beyond plain delegation, the wrapper lowercases names in ordinal lookups and returns
 * -1 when a lookup fails. It turns XML text into UTF-8 bytes, and it logs a warning before
 * rethrowing when reading the schema fails with an index error.
 */
using System;
using System.Data;
using System.Reflection;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.DbHelper
{
	public class GenericDataReader:IDataReader, IDataRecord
	{

		/// <summary>
		/// The wrapped provider reader. Every pass-through member reads from it, and it is only
		/// released by an explicit Dispose.
		/// </summary>
		internal IDataReader iDataReader;
		/// <summary>
		/// Set by GenericDbCommand.ExecuteReader. _providerType reads the provider through
		/// Command.Connection, so members that depend on the provider need this link.
		/// </summary>
		public GenericDbCommand Command;

        #region IDisposable Members

        bool _disposed;
        /// <summary>
        /// The finalizer calls Dispose(false), which only sets the disposed flag and leaves the
        /// wrapped reader to its own finalization.
        /// </summary>
        ~GenericDataReader()
        {
            this.Dispose(false);
        }

        public GenericDataReader GetData(int i)
        {
            // Goes through the explicit IDataRecord.GetData, which wraps the nested reader in a
            // new GenericDataReader. That new wrapper has no Command set.
            return (GenericDataReader) ((IDataRecord) this).GetData(i);
        }

        public int RecordsAffected
        {
            get
            {
                return iDataReader.RecordsAffected;
            }
        }

        public bool IsClosed
        {
            get
            {
                return iDataReader.IsClosed;
            }
        }

        public bool NextResult()
        {
            return iDataReader.NextResult();
        }

        public void Close()
        {
            if (iDataReader != null) iDataReader.Close();
        }

        public bool Read()
        {
            return iDataReader.Read();
        }

        public int Depth
        {
            get
            {
                return iDataReader.Depth;
            }
        }

        public DataTable GetSchemaTable()
        {
            try
            {
                return iDataReader.GetSchemaTable();
            }
            catch (IndexOutOfRangeException e)
            {
                // The message is only written to the trace. The exception then rethrows with its
                // original stack, so callers still see the IndexOutOfRangeException.
                Trace.Trc("\n\n****************************************************************************************************\n\nWARNING!!! This exception can be caused by a change of the DB schema with the server services active.\nTo avoid these problems, database modifications must be performed with server services turned off.\nTo solve the problem, restart the server services.\n\n****************************************************************************************************");
                Trace.LogException(e);
                throw;                
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes repeated calls do nothing. The wrapped reader is disposed only
        /// when called from Dispose(), not from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                iDataReader.Dispose();
            }
            _disposed = true;
        }

        #endregion

        public int GetInt32(int i)
        {
            return iDataReader.GetInt32(i);
        }

        public object this[int index] 
        {
            get{return iDataReader[index];}
        }

        public object this[string name]
        {
            get{return iDataReader[name];}
        }

        #region IDataRecord Members

        object IDataRecord.this[int i]
        {
            get { return iDataReader[i]; }
        }

        public object GetValue(int i)
        {
            return iDataReader.GetValue(i);
        }

        public bool IsDBNull(int i)
        {
            return iDataReader.IsDBNull(i);
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            return iDataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }

        public byte GetByte(int i)
        {
            return iDataReader.GetByte(i);
        }

        public Type GetFieldType(int i)
        {
            return iDataReader.GetFieldType(i);
        }

        /// <summary>
        /// Returns the reader's field type, except that on PostgreSQL and SQL Server a decimal with
        /// scale 0 and nonzero precision narrows to a smaller type. Precision below 10 narrows to
        /// int, since 9 digits always fit. Precision below 19 narrows to long, so for example 18
        /// gives long. A precision of 19 or more stays decimal. The schema must be this reader's
        /// GetSchemaTable result, because row i is read as column i.
        /// </summary>
        public Type GetManagedFieldType(int i, DataTable schema)
        {
            Type mt = iDataReader.GetFieldType(i);
            if (mt==typeof(decimal) && (_providerType==ProviderType.Postgres || _providerType==ProviderType.SqlServer))
            {
                if(Convert.ToInt16(schema.Rows[i]["NumericScale"])==0 && Convert.ToInt16(schema.Rows[i]["NumericPrecision"])!=0)
                {
                    if(SafeConvert.ToInt32(schema.Rows[i]["NumericPrecision"])<10)
                    {
                        mt=typeof(int);
                    }
                    else if(SafeConvert.ToInt32(schema.Rows[i]["NumericPrecision"])<19)
                    {
                        mt=typeof(long);
                    }
                }
            }
            return mt;
        }
        
        public decimal GetDecimal(int i)
        {
            return iDataReader.GetDecimal(i);
        }

        public int GetValues(object[] values)
        {
            return iDataReader.GetValues(values);
        }

        public string GetName(int i)
        {
            return iDataReader.GetName(i);
        }

        public int FieldCount
        {
            get { return iDataReader.FieldCount; }
        }

        public long GetInt64(int i)
        {
            return iDataReader.GetInt64(i);
        }

        public double GetDouble(int i)
        {
            return iDataReader.GetDouble(i);
        }

        public bool GetBoolean(int i)
        {
            return iDataReader.GetBoolean(i);
        }

        public Guid GetGuid(int i)
        {
            return iDataReader.GetGuid(i);
        }

        public DateTime GetDateTime(int i)
        {
            return iDataReader.GetDateTime(i);
        }

        public int GetOrdinal(string name)
        {
            try
            {
                // The name is lowercased before the lookup. Any exception from the provider, such
                // as an unknown column, becomes -1 instead of being thrown.
                return iDataReader.GetOrdinal(name.ToLower());
            }
            catch { return -1; }
        }

        public string GetDataTypeName(int i)
        {
            return iDataReader.GetDataTypeName(i);
        }

        public float GetFloat(int i)
        {
            return iDataReader.GetFloat(i);
        }

        IDataReader IDataRecord.GetData(int i)
        {
            return new GenericDataReader() {iDataReader = iDataReader.GetData(i)};
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return iDataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }

        public String GetString(int i)
        {
            return iDataReader.GetString(i);
        }

        public char GetChar(int i)
        {
            return iDataReader.GetChar(i);
        }

        public short GetInt16(int i)
        {
            return iDataReader.GetInt16(i);
        }

        public byte[] GetXml(int i)
        {
            // An empty string gives null. Any other text gives its UTF-8 bytes.
            byte[] ret = null;
            string v = GetString(i);
            if(v!="") ret=System.Text.Encoding.UTF8.GetBytes(v);
            return ret;
        }

        #endregion

        /// <summary>
        /// Null-conditional access is not used here, so the getter needs Command and its Connection
        /// to be set.
        /// </summary>
        ProviderType? _providerType { get { return Command.Connection.Provider; }}

        /// <summary>
        /// Only Oracle is handled, through the reader's public FetchSize accessors found by
        /// reflection. For other providers the getter returns 0 and the setter does nothing. The
        /// getter passes the value through SafeConvert.ToInt32 before widening it to long.
        /// </summary>
        public long FetchSize
        {
            get
            {
                object ret = 0;
                if(_providerType==ProviderType.Oracle)
                {
                    ret = iDataReader.GetType().GetMethod("get_FetchSize", BindingFlags.Public | BindingFlags.Instance)?.Invoke(iDataReader, null);
                }
                return SafeConvert.ToInt32(ret);
            }
            set
            {
                if(_providerType==ProviderType.Oracle)
                {
                    iDataReader.GetType().GetMethod("set_FetchSize", BindingFlags.Public | BindingFlags.Instance)?.Invoke(iDataReader, new object[]{value});
                }
            }
        }
    }
}
