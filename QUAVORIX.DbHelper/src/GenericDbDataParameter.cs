/*
 * Wraps a provider's IDbDataParameter, forwarding each property to the instance in
 * DbDataParameter. The Value setter normalises input first: null becomes DBNull.Value, and
 * booleans and enums are stored as Int32. The XML helpers use the wrapped parameter's runtime type
 * name to choose a type and placeholder prefix, then assign the value. SetDbTypeFromType maps a
 * CLR type's simple name to a DbType.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text;

namespace QUAVORIX.DbHelper
{
    public class GenericDbDataParameter : IDataParameter, IDbDataParameter
    {
        /// <summary>
        /// Every member reads or writes through this, so it must be assigned before use; only
        /// _providerType tolerates null, returning null.
        /// </summary>
        internal IDbDataParameter DbDataParameter;

       public byte Precision { get => DbDataParameter.Precision; set => DbDataParameter.Precision = value; }
       public byte Scale { get => DbDataParameter.Scale; set => DbDataParameter.Scale = value; }
       public int Size { get => DbDataParameter.Size; set => DbDataParameter.Size = value; }

       public ParameterDirection Direction { get => DbDataParameter.Direction; set => DbDataParameter.Direction = value; }
       public DbType DbType { get => DbDataParameter.DbType; set => DbDataParameter.DbType = value; }
       public object Value { 
            get => DbDataParameter.Value; 
            set
            {
                // Replacing null before the type checks lets GetType() below run, and the DBNull
                // then takes the final branch.
                if (value == null)
                {
                    value = DBNull.Value;
                }

                var valueType = value.GetType();
                if(valueType == typeof(bool))
                {
                    DbDataParameter.Value = Convert.ToInt32(value);
                }
                else if(valueType.BaseType == typeof(Enum))
                {
                    DbDataParameter.Value = Convert.ToInt32(value);
                }
                else if(valueType == typeof(string))
                {
                    DbDataParameter.Value = value;
               }
                else
                {
                   DbDataParameter.Value = value;
               }
            }
        }
       public bool IsNullable => DbDataParameter.IsNullable;
       public DataRowVersion SourceVersion { get => DbDataParameter.SourceVersion; set => DbDataParameter.SourceVersion = value; }
       public string ParameterName { get => DbDataParameter.ParameterName; set => DbDataParameter.ParameterName = value; }

       public string SourceColumn { get => DbDataParameter.SourceColumn; set => DbDataParameter.SourceColumn = value; }

        public void SetXmlTypeParameter(string parameterName, byte[] parameterValue)
       {
           // Skips bytes before the first '<', such as a byte-order mark; with no '<' byte the
           // scan runs past the end and throws IndexOutOfRangeException.
           int i = 0;
           while (parameterValue[i] != (char)60 /*'<'*/) i++;
           var s = Encoding.UTF8.GetString(parameterValue, i, parameterValue.Length - i);
           SetXmlTypeParameter(parameterName, s);
       }

        private ProviderType? _providerType
        {
            get
            {
                // The lowercased full type name decides the provider: any name containing
                // "oracle", or exact DB2 and Npgsql parameter class names; anything else yields
                // null.
                var fullName = DbDataParameter?.GetType()
                    .FullName
                    .ToLower();
                if (fullName?.Contains("oracle") == true) return ProviderType.Oracle;
                if (fullName == "ibm.data.db2.db2parameter") return ProviderType.DB2;
                if (fullName == "npgsql.npgsqlparameter") return ProviderType.Postgres;
                return null;
            }
        }
       public void SetXmlTypeParameter(string parameterName, string parameterValue)
       {
            var parameterType = DbDataParameter.GetType();

            // Each branch also sets the name, as prefixes differ: ":" for Oracle and Postgres,
            // positional "?" for DB2, "@" otherwise.
            var currentProviderType = _providerType;
            if (currentProviderType == ProviderType.Oracle )
            {
                // Looks up the Oracle type enum in the wrapped parameter's own assembly, trying
                // the first type name quietly and then the second, which throws if absent; "Clob"
                // is applied via the reflected OracleDbType setter, leaving DbType unchanged.
                var oracleDbType = Enum.Parse(parameterType.Assembly.GetType(GenericDbConnection.OracleConstants.ManagedDataAccessClientDbType, false) ?? parameterType.Assembly.GetType(GenericDbConnection.OracleConstants.DataAccessClientDbType, true), "Clob", true);
                parameterType.GetMethod("set_OracleDbType").Invoke(DbDataParameter, new object[] { oracleDbType });
                ParameterName = $":{parameterName}";
            }
            else if(currentProviderType == ProviderType.DB2)
            {
                DbType = DbType.String;
                ParameterName = $"?";
            }
            else if (currentProviderType == ProviderType.Postgres)
            {
                DbType = DbType.String;
                ParameterName = $":{parameterName}";
            }
            else
            {
                DbType = DbType.String;
                ParameterName = $"@{parameterName}";
            }

            // Going through the Value property means a null string is stored as DBNull.Value.
            Value = parameterValue;
        }

       /// <summary>
       /// Matches Type.Name only, so a nullable such as int?, named "Nullable`1", falls to the
       /// String default.
       /// </summary>
       public void SetDbTypeFromType(Type type)
        {
            switch (type.Name)
            {
                case "Int16":
                    DbType = DbType.Int16;
                    break;
                case "Int32":
                    DbType = DbType.Int32;
                    break;
                case "Int64":
                    DbType = DbType.Int64;
                    break;
                case "Byte":
                case "Boolean":
                    DbType = DbType.Byte;
                    break;
                case "Decimal":
                    DbType = DbType.Decimal;
                    break;
                case "Double":
                    DbType = DbType.Double;
                    break;
                case "Single":
                    DbType = DbType.Single;
                    break;
                case "DateTime":
                    DbType = DbType.DateTime;
                    break;
                case "Byte[]":
                    DbType = DbType.Binary;
                    break;
                default:
                    DbType = DbType.String;
                    break;
            }
        }

    }
}
