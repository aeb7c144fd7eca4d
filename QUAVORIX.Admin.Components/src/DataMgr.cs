using System;
using System.Collections.Generic;
using System.Reflection;        // FieldInfo
using QUAVORIX.Core.DataClasses;   // LocalDBClassBase, DbFieldAttribute
using QUAVORIX.SharedData.DbData;  // DbDataRecord
using QUAVORIX.DbHelper;           // IDataAccess, ProviderType

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Implementation of DbHelper.DataMgr through AdminServer
    /// </summary>
    public class DataMgr : QUAVORIX.DbHelper.DataMgr
    {
        // cached MethodInfo of DataMgr.GetRecord<T>() for invocations with reflection
        static readonly MethodInfo tmiGetRecord = typeof(DataMgr).GetMethod(nameof(DataMgr.GetRecord),
            new Type[] { typeof(DbDataRecord) });

        /// <summary/>
        public DataMgr(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        #region MakeDbDataRecord from LocalDBClassBase

        /// <summary>
        /// Make a QUAVORIX.SharedData.DbData.DbDataRecord from a LocalDBClassBase. Actually only single record of single classes are converted
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">in case parameters are invalid</exception>
        public static DbDataRecord MakeDbDataRecord(LocalDBClassBase localDbClassBase)
        {
            List<string> fieldNames;
            List<Type> fieldTypes;

            // The field lists are discarded; only the record is returned.
            return MakeDbDataRecord(localDbClassBase, out fieldNames, out fieldTypes);
        }

        /// <summary>
        /// Make a QUAVORIX.SharedData.DbData.DbDataRecord from a LocalDBClassBase. Actually only single record of single classes are converted.
        /// </summary>
        /// <param name="localDbClassBase">LocalDBClasBase object to convert</param>
        /// <param name="fieldNames">Returned field names</param>
        /// <param name="fieldTypes">Returned field types</param>
        /// <returns></returns>
        public static DbDataRecord MakeDbDataRecord(LocalDBClassBase localDbClassBase, out List<string> fieldNames, out List<Type> fieldTypes)
        {
            fieldNames = new List<string>();
            fieldTypes = new List<Type>();

            List<string> lookupFieldNames = new List<string>();

            DbDataRecord dbDataRecord = new DbDataRecord(localDbClassBase.GetTableName());
            // ID is set from GetID and is skipped in the field loop below.
            dbDataRecord.ID = localDbClassBase.GetID();

            FieldInfo[] flds = localDbClassBase.GetType().
                GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            DbFieldAttribute[] dbAttrs = LocalDBClassBase.GetDbAttributes(flds);

            for (int i = 0; i < flds.Length; i++)
            {
                if (dbAttrs[i] != null)
                {
                    string fieldName = dbAttrs[i].FieldName.ToUpper();

                    // Fields whose name contains "_LOOKUP" are held back so they can follow the
                    // field they describe.
                    if (fieldName.ToUpper().IndexOf("_LOOKUP", StringComparison.Ordinal) < 0)
                    {
                        fieldNames.Add(fieldName);
                        fieldTypes.Add(flds[i].FieldType);
                    }
                    else
                    {
                        lookupFieldNames.Add(fieldName);
                    }
                }
            }

            // Insert the lookup fields just after the actual fields
            foreach (string fieldName in lookupFieldNames)
            {
                // E.g. "CODE_LOOKUP" is placed right after "CODE" and typed as string; a lookup
                // with no matching field is dropped.
                string actualFieldName = fieldName.Replace("_LOOKUP", "");

                int fieldNameIndex = fieldNames.IndexOf(actualFieldName);
                if (fieldNameIndex >= 0)
                {
                    int insertPosition = fieldNameIndex + 1;
                    fieldNames.Insert(insertPosition, fieldName);
                    fieldTypes.Insert(insertPosition, typeof(string));
                }
            }

            foreach (string fieldName in fieldNames)
            {
                if (fieldName != "ID")
                {
                    try
                    {
                        FieldInfo fld;
                        DbFieldAttribute dbField;

                        // Every listed field comes from a DbFieldAttribute, so lookups are matched
                        // this way too.
                        if (GetFieldData(flds, fieldName, out fld, out dbField))
                        {
                            object val = fld.GetValue(localDbClassBase);
                            // Fields the attribute treats as null are stored as DBNull; the rest
                            // keep the field value.
                            dbDataRecord[fieldName] = IsDbNullValueForField(dbField, val) ? DBNull.Value : fld.GetValue(localDbClassBase);
                        }
                    }
                    catch (Exception exc)
                    {
                        // A failing field is logged and skipped, so the record may come back
                        // without some fields.
                        Core.Debug.Trace.LogException(exc, "Could not set " + fieldName + " value: trying to continue", false);
                    }
                }
            }

            return dbDataRecord;
        }

        private static bool GetFieldData(FieldInfo[] fields, string dbFieldName, out FieldInfo fieldInfo, out DbFieldAttribute dbField)
        {
            var res = false;

            fieldInfo = null;
            dbField = null;
            foreach (var f in fields)
            {
                dbField = Attribute.GetCustomAttribute(f, typeof(DbFieldAttribute)) as DbFieldAttribute;
                // Names match without regard to case; the first matching field wins.
                if (dbField == null || (dbField.FieldName.ToUpper() != dbFieldName.ToUpper()))
                {
                    dbField = null;
                }
                else
                {
                    fieldInfo = f;
                    res = true;
                    break;
                }
            }
            return res;
        }

        #endregion
        #region GetRecord

        #region Helpers for invocation with reflection

        /// <summary>
        /// Make an instance of type T and load in it the fields indicated in the specified DbDataRecord
        /// </summary>
        /// <typeparam name="T">The type of the instantiated object</typeparam>
        /// <param name="dataRecord">Object that contain data to be decoded in the object fields</param>
        public static T GetRecord<T>(DbDataRecord dataRecord) where T : class, new()
        {
            // Getting return object fields and set data with FieldInfos

            if (null == dataRecord) return null;

            T res = new T();
            FieldInfo[] flds = typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo fld in flds)
            {
                DbFieldAttribute dbField = Attribute.GetCustomAttribute(fld, typeof(DbFieldAttribute)) as DbFieldAttribute;
                // Fields missing from the record keep their default value in the new instance.
                if (dbField != null && dataRecord.FieldPresent(dbField.FieldName))
                    SetFieldValue(res, fld, dataRecord[dbField.FieldName]); // do not use dbField.Attribute because of bool fields
            }
            return res;
        }

        /// <summary>
        /// Make an instance of type 't' and load in it the field indicated in the specified DbDataRecord
        /// </summary>
        /// <param name="t">The type of the instantiated object</param>
        /// <param name="dataRecord">Object that contain data to be decoded in the object fields</param>
        public static LocalDBClassBase GetRecord(Type t, DbDataRecord dataRecord)
        {
            // t must have a public parameterless constructor and derive from LocalDBClassBase,
            // otherwise the invoke or the cast throws.
            return (LocalDBClassBase)tmiGetRecord
                .MakeGenericMethod(t)
                .Invoke(null, new object[] { dataRecord });
        }

        #endregion

        #endregion
    }
}
