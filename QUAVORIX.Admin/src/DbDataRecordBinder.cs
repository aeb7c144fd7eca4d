using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Binds only what a serialized DbDataRecord holds: the record, its fields and tables, their lists and
    /// dictionaries, and mscorlib's values (DBNull among them), so a file of records builds nothing else.
    /// </summary>
    internal sealed class DbDataRecordBinder : SerializationBinder
    {
        private static readonly Type[] Collections = {
            typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(object).Assembly.GetType("System.Collections.Generic.GenericEqualityComparer`1")
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed in a record file: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.IsGenericType)
            {
                return Array.IndexOf(Collections, type.GetGenericTypeDefinition()) >= 0 && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
            }
            return type == typeof(DbDataRecord) || type == typeof(DbDataField) || type == typeof(DbDataTable) || type == typeof(string) ||
                   type.Assembly == typeof(object).Assembly && (type.IsValueType || type.FullName == "System.UnitySerializationHolder");
        }
    }
}
