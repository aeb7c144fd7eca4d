/*
 * Reads a named field from a record as T, or gives default(T) when it can't.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
    public static class DbDataRecordDistrGroupExtension
    {
        public static T GetFieldValue<T>(this DbDataRecord record, string fieldName)
        {
            // A null record, an absent field and a DBNull value all return default(T), for example
            // 0 for int; any other value is cast straight to T.
            if (record == null || !record.FieldPresent(fieldName) || record[fieldName] == System.DBNull.Value)
            {
                return default(T);
            }

            return (T)record[fieldName];
        }
    }
}
