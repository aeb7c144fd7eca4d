/*
 * Maps database rows onto LocalDBClassBase subclasses by reflection and writes them back as
 * INSERT, UPDATE and DELETE statements. Readers collect a type's fields and their DbFieldAttribute
 * entries, check the reader's column names, then fill one new instance per row through
 * AssignFieldValue. Writers walk the same field and attribute arrays, skip unattributed and
 * temporary fields, add one parameter per column, and can append OtherFields entries. A shared
 * GenericDbCommand carries text and parameters between calls. Further helpers resolve custom
 * attribute categories, price-level fallback SQL, a shop's country via its region chain, and VAT
 * change log texts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using Npgsql;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.DbHelper
{
    public static partial class DbExtensions
    {
        /// <summary>
        /// With int.MaxValue as the limit, every row of the reader is read.
        /// </summary>
        [Obsolete("Use the generic version instead")]
        public static Array SelectRecordArray(IDataReader reader, Type type)
        {
            return DbExtensions.SelectRecordArray(reader, type, int.MaxValue);
        }
        [Obsolete("Use the generic version instead")]
        public static Array SelectRecordArray(IDataReader reader, Type type, int maxRecords )
        {
            // fields and attributes are parallel arrays: attributes[i] describes fields[i], and
            // the attr != null checks elsewhere show it can be null for an unmapped field.
            FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic| BindingFlags.Instance | BindingFlags.Public);
            DbFieldAttribute[] attributes = LocalDBClassBase.GetDbAttributes(fields);
            // The reader's columns are checked against the type once, before any row is read.
            LocalDBClassBase.CheckFieldNames(type, fields, attributes, reader);

            ArrayList retVal = new ArrayList();
            while (reader.Read())
            {
                // The type must be a LocalDBClassBase subclass that Activator can construct
                // without arguments; otherwise creation or the cast throws.
                LocalDBClassBase record = (LocalDBClassBase)Activator.CreateInstance(type);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string fieldName = reader.GetName(i);

                    LocalDBClassBase.AssignFieldValue(record, fields, attributes, fieldName, reader.GetValue(i));
                }
                retVal.Add(record);
                // The limit is checked after adding a row. With maxRecords 5, reading stops right
                // after the fifth row, and the remaining rows are left unread.
                if (retVal.Count >= maxRecords)
                {
                    break;
                }
            }
            
            // ToArray(type) returns an array of the requested element type, for example DbVat[],
            // which callers can cast directly.
            return retVal.ToArray(type);
        }

        [Obsolete("Use the generic version instead")]
        public static LocalDBClassBase SelectRecord(IDataReader reader, Type type)
        {
            // Only the first row is consumed, and null is returned when the reader has no rows.
            // Reflection and the name check run only once a row exists.
            LocalDBClassBase retVal = null;
            if (reader.Read())
            {
                retVal = (LocalDBClassBase)Activator.CreateInstance(type);

                FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                DbFieldAttribute[] attributes = LocalDBClassBase.GetDbAttributes(fields);
                LocalDBClassBase.CheckFieldNames(type, fields, attributes, reader);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string fieldName = reader.GetName(i);

                    LocalDBClassBase.AssignFieldValue(retVal, fields, attributes, fieldName, reader.GetValue(i));
                }
            }
            return retVal;
        }

        /// <summary>
        /// The caller owns the reader and must dispose it. Only the first row is read, and null is
        /// returned when there are none.
        /// </summary>
        public static T SelectRecord<T>(this IDataReader reader)
        where T:LocalDBClassBase,new()
        {
            T retVal = null;
            Type type = typeof(T);
            if (reader.Read())
            {
                retVal = Activator.CreateInstance<T>();

                FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                DbFieldAttribute[] attributes = LocalDBClassBase.GetDbAttributes(fields);
                LocalDBClassBase.CheckFieldNames(type, fields, attributes, reader);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string fieldName = reader.GetName(i);

                    LocalDBClassBase.AssignFieldValue(retVal, fields, attributes, fieldName, reader.GetValue(i));
                }
            }

            return retVal;
        }
        public static T[] SelectRecordArray<T>(this GenericDbCommand cmd)
            where T : LocalDBClassBase, new()
        {
            // A null sql keeps the CommandText already set on the command, which is how the
            // component loaders call it.
            return SelectRecordArray<T>(cmd, null);
        }
        public static T[] SelectRecordArray<T>(this GenericDbCommand cmd, string sql )
            where T : LocalDBClassBase, new()
        {
            return SelectRecordArray<T>(cmd, sql, int.MaxValue);
        }

        /// <summary>
        /// The reader is opened and disposed within this call, and all rows are materialised into
        /// an array before returning.
        /// </summary>
        public static T[] SelectRecordArray<T>(this GenericDbCommand cmd, string sql, int maxRecords )
        where T:LocalDBClassBase,new()
        {
            if (sql != null)
            {
                cmd.CommandText = sql;
            }
            using (GenericDataReader reader = cmd.ExecuteReader())
            {
                Type type = typeof(T);
                FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                DbFieldAttribute[] attributes = LocalDBClassBase.GetDbAttributes(fields);
                LocalDBClassBase.CheckFieldNames(type, fields, attributes, reader);

                List<T> list = new List<T>();
                while (reader.Read())
                {
                    var record = Activator.CreateInstance<T>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string fieldName = reader.GetName(i);

                        // Exception: don't look at the timestamp type on MSSQL 2005 (we wont store the value anyway)
                        if (cmd.Connection == null || cmd.Connection.Provider != ProviderType.SqlServer || reader.GetDataTypeName(i) != "timestamp") {
                            LocalDBClassBase.AssignFieldValue(record, fields, attributes, fieldName, reader.GetValue(i));
                        }
                    }
                    list.Add(record);
                    if (list.Count >= maxRecords)
                    {
                        break;
                    }
                }

                // When no rows match, an empty array is returned rather than null.
                return list.ToArray();

            }
        }
        public static T SelectRecord<T>(this GenericDbCommand cmd)
        where T : LocalDBClassBase, new()
        {
            return SelectRecord<T>(cmd, null);
        }
        /// <summary>
        /// Delegates to the reader-based SelectRecord, so only the first row is mapped. The reader
        /// is disposed afterwards.
        /// </summary>
        public static T SelectRecord<T>(this GenericDbCommand cmd, string sql)
        where T:LocalDBClassBase,new()
        {
            if (sql != null)
            {
                cmd.CommandText = sql;
            }
            using (GenericDataReader reader = cmd.ExecuteReader())
            {
                return SelectRecord<T>(reader);
            }
        }
        /// <summary>
        /// Inserts the record with one parameter per column. getID fetches the next sequence value
        /// for the table first; insertNonStandardFields adds entries from OtherFields. ExecuteSql
        /// on the record runs after the insert.
        /// </summary>
        public static void InsertRecord(this GenericDbCommand cmd, LocalDBClassBase record, bool insertNonStandardFields, bool getID = true)
        {
            FieldInfo[] fields = record.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            DbFieldAttribute[] attributes = LocalDBClassBase.GetDbAttributes(fields);

            // A record whose type reflects exactly two fields and has no OtherFields inserts
            // nothing. Only its ExecuteSql runs, and only when it is set.
            if (fields.Length == 2
                && record.OtherFields.Count==0) //mini record -> execute sql and go
            {
                if (!string.IsNullOrEmpty(record.ExecuteSql))
                {
                    cmd.CommandText = record.ExecuteSql;
                    cmd.ExecuteNonQuery();
                }
                return;
            }

            Stopwatch sw = Stopwatch.StartNew();
            //Get the next value for ID

            if (getID
                && record.GetType().GetField("ID") != null)
            {
                // Applies only when the type declares a field named "ID". The new ID is taken
                // inside the command's transaction and set before the column list is built, so it
                // is inserted with the rest.
                record.SetID(cmd.Connection.SelectNextval(cmd.Transaction, record.GetTableName()));
                Trace.TrcFull("Select next val {0} ms", sw.ElapsedMilliseconds);
            }


            StringBuilder sql = new StringBuilder();
            StringBuilder fieldSql = new StringBuilder();
            Dictionary<string, bool> standardFields = new Dictionary<string, bool>();

            sql.AppendFormat("INSERT INTO {0}(", record.GetTableName());
            for (int i = 0; i < fields.Length; i++)
            {

                DbFieldAttribute attr = attributes[i];
                if (attr != null && !attr.IsTemporary)
                {
                    // Values that GetFieldValueOrNull turns into DBNull are left out of the column
                    // list, so the table's defaults apply to them.
                    object fieldValue = LocalDBClassBase.GetFieldValueOrNull(fields[i].GetValue(record), attr);
                    if (fieldValue != DBNull.Value)
                    {
                        // Names are stored lowercased so custom fields clash case-insensitively.
                        // Two attributed fields with the same FieldName make Dictionary.Add throw.
                        standardFields.Add(attr.FieldName.ToLower(), true);  //keep for later
                        sql.AppendFormat("{0},", attr.FieldName);
                        fieldSql.AppendFormat("{0},", cmd.MakeParamName(attr.FieldName));

                        GenericDbDataParameter par = cmd.CreateParameter();
                        // XML columns are passed through SetXmlTypeParameter with the value as a
                        // string. Other columns get a plain named parameter.
                        if (attr.IsXML)
                        {
                            par.SetXmlTypeParameter(attr.FieldName, fieldValue.ToString());
                        }
                        else
                        {
                            par.ParameterName = cmd.MakeParamName(attr.FieldName);
                            par.Value = fieldValue;
                        }
                        cmd.AddParameter(par);
                    }
                }

            }

            if (insertNonStandardFields)
            {
                foreach (NonStandardField field in record.OtherFields)
                {
                    if (field.DoSaveOnDb)
                    {
                        // A custom value that converts to an empty string is left out rather than
                        // inserted as "".
                        if (SafeConvert.ToString(field.Value) == "") continue; //skip empty strings as non-standard field
                        // A custom field whose name matches a standard column is traced and
                        // skipped, so each parameter name is added only once.
                        if (standardFields.ContainsKey(field.Name.ToLower()))
                        {
                            Trace.Trc("Skipping custom field {0} in table {1} because this name was already used for a standard field", field.Name, record.GetTableName());
                            continue;
                        }
                        sql.AppendFormat("{0},", field.Name);
                        fieldSql.AppendFormat("{0},", cmd.MakeParamName(field.Name));

                        GenericDbDataParameter par = cmd.CreateParameter();
                        par.ParameterName = cmd.MakeParamName(field.Name);
                        par.Value = field.Value;
                        cmd.AddParameter(par);
                    }
                }
            }
            // Removes the trailing comma that both loops leave after the last column name and
            // parameter name.
            sql.Length--;
            fieldSql.Length--;
            sql.Append(") VALUES (");
            sql.Append(fieldSql);
            sql.Append(")");

            cmd.CommandText = sql.ToString();
            cmd.ExecuteNonQuery();
            // Parameters are cleared so the shared command can be reused. ExecuteSql then runs
            // without parameters.
            cmd.ClearParameters();

            if (!string.IsNullOrEmpty(record.ExecuteSql))
            {
                cmd.CommandText = record.ExecuteSql;
                cmd.ExecuteNonQuery();
            }

            Trace.TrcFull("Insert record {0} ms", sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Sets the primary key of the object depending on the fields which have the attribute IsUniqueKeyMember set to true
        /// </summary>
        /// <param name="record">The filled object instance</param>
        /// <param name="fields">The fields item.</param>
        /// <param name="attributes">The attributes.</param>
        /// <param name="cmd">The command.</param>
        /// <returns>bool</returns>
        private static bool SetIdFromUniqueKey(LocalDBClassBase record, FieldInfo[] fields, DbFieldAttribute[] attributes, GenericDbCommand cmd)
        {
            // Builds "SELECT id FROM table WHERE ..." from every IsUniqueKeyMember field in field
            // order. Null values become IS NULL, and other values are inlined as literals through
            // SqlHelper.ToChar. For example, code 'X' with a null shop_id gives "WHERE code=...
            // AND shop_id IS NULL".
            string sql = "SELECT id FROM " + record.GetTableName();
            int nUniqueKeyMembers = 0;
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo field = fields[i];
                DbFieldAttribute attr = attributes[i];

                if (attr != null && attr.IsUniqueKeyMember)
                {
                    sql += ((nUniqueKeyMembers == 0) ? " WHERE " : " AND ");
                    sql += attr.FieldName;
                    object val = LocalDBClassBase.GetFieldValueOrNull(field.GetValue(record), attr);
                    if (val == DBNull.Value)
                    {
                        sql += " IS NULL";
                    }
                    else //Datatype-sensitive concatenation of value
                    {
                        sql += "=" + SqlHelper.ToChar(val);                        
                    }

                    nUniqueKeyMembers++;
                }
            }
            // A type with no unique key members cannot be matched, so this throws instead of
            // running an unfiltered SELECT.
            if (nUniqueKeyMembers == 0)
            {
                throw new ArgumentException("The class " + record.GetType().Name + " has no fields with IsPrimaryKeyMember flags");
            }
            cmd.CommandText = sql;

            // A result that converts to 0 counts as not found, and the record's ID is left
            // unchanged.
            int id = SafeConvert.ToInt32(cmd.ExecuteScalar());
            if (id == 0) return false;

            record.SetID(id);
            return true;
        }

        /// <summary>
        /// Updates every attributed, non-temporary field, keyed on the ID or GUID column. With
        /// usePrimaryKey false, the ID is first looked up from the unique key fields, and false is
        /// returned if no row is found. Otherwise the result says whether any row was affected.
        /// </summary>
        public static bool UpdateRecord(this GenericDbCommand cmd, LocalDBClassBase record, bool updateNonStandardFields, bool usePrimaryKey = true)
        {
            FieldInfo[] fields = record.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            DbFieldAttribute[] attributes = LocalDBClassBase.GetDbAttributes(fields);

            // if we don't use the primary key, then we need to find out the id from the unique keys
            // of the record instance itself
            if (!usePrimaryKey)
            {
                if (!SetIdFromUniqueKey(record, fields, attributes, cmd))
                {
                    return false;
                }
            }

            StringBuilder sql = new StringBuilder();
            Dictionary<string, bool> standardFields = new Dictionary<string, bool>();
            Stopwatch sw = Stopwatch.StartNew();

            // These hold the key found in the field loop. If the type has both an ID and a GUID
            // field, the later one in field order sets the WHERE clause.
            object ID = 0;
            string IDColumnName = "";
            sql.AppendFormat("UPDATE {0} SET ", record.GetTableName());
            for (int i = 0; i < fields.Length; i++)
            {
                DbFieldAttribute attr = attributes[i];

                if (attr != null && !attr.IsTemporary)
                {
                    object fieldValue = LocalDBClassBase.GetFieldValueOrNull(fields[i].GetValue(record), attr);
                    // The key column is kept out of the SET list and is inlined into the WHERE
                    // clause through SqlHelper.ToChar.
                    if (attr.FieldName == "ID" || attr.FieldName == "GUID")
                    {
                        ID = fieldValue;
                        IDColumnName = attr.FieldName;
                    }
                    else
                    {
                        // Unlike InsertRecord, DBNull values stay in the SET list, so null fields
                        // overwrite the stored column values.
                        standardFields.Add(attr.FieldName.ToLower(), true);//keep until reacing Non-standard fields
                        sql.AppendFormat("{0}={1},", attr.FieldName, cmd.MakeParamName(attr.FieldName));

                        GenericDbDataParameter par = cmd.CreateParameter();
                        if (attr.IsXML)
                        {
                            par.SetXmlTypeParameter(attr.FieldName, fieldValue.ToString());
                        }
                        else
                        {
                            par.ParameterName = cmd.MakeParamName(attr.FieldName);
                            par.Value = fieldValue;
                        }
                        cmd.AddParameter(par);
                    }
                }
            }
            if (updateNonStandardFields)
            {
                foreach (NonStandardField field in record.OtherFields)
                {
                    if (field.DoSaveOnDb)
                    {
                        if (standardFields.ContainsKey(field.Name.ToLower())) // if this custom column's name is the same as a standard column's name
                        {                                                     // we will skip it (to prevent doublesetting a parameter)
                            Trace.Trc("Skipping custom field {0} in table {1} because this name was already used for a standard field", field.Name, record.GetTableName());
                            continue;
                        }
                        sql.AppendFormat("{0}={1},", field.Name, cmd.MakeParamName(field.Name));
                        object value = field.Value;
                        // Null or empty custom values are written as DBNull; InsertRecord skips
                        // such fields instead.
                        if (value == null || value.ToString() == "") value = DBNull.Value;
                        GenericDbDataParameter par = cmd.CreateParameter();
                        par.ParameterName = cmd.MakeParamName(field.Name);
                        par.Value = value;
                        cmd.AddParameter(par);
                    }

                }
            }
            sql.Length -= 1;
            sql.AppendFormat(" WHERE {0}={1}", IDColumnName,  SqlHelper.ToChar(ID));
            cmd.CommandText = sql.ToString();
            // The finally block clears parameters even if ExecuteNonQuery throws, so the shared
            // command is not left holding this update's parameters.
            try
            {
                return (cmd.ExecuteNonQuery() > 0);
            }
            finally
            {
                cmd.ClearParameters();
                Trace.TrcFull("Update record {0} ms", sw.ElapsedMilliseconds);
            }
    }
        /// <summary>
        /// Updates the given object in the database. If the underlying object is not found by its unique key, it is inserted
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="record">The object.</param>
        public static bool UpdateInsertRecord(GenericDbCommand cmd, LocalDBClassBase record)
        {
            // First tries an update matched by unique key. If no row is found or none is affected,
            // the record is inserted with its custom fields and a new ID. true means updated and
            // false means inserted; an exception from the update prevents the insert.
            if (UpdateRecord(cmd, record, true,false))
            {
                return true;
            }
            InsertRecord(cmd, record, true);
            return false;
        }
        public static bool DeleteRecord(this GenericDbCommand cmd, LocalDBClassBase record)
        {
            return DeleteRecord(cmd, record, true);
        }
        /// <summary>
        /// Deletes by the first field whose attribute is named ID or GUID. Unlike the update,
        /// temporary fields are not excluded, and the raw field value is used without
        /// GetFieldValueOrNull.
        /// </summary>
        public static bool DeleteRecord(this GenericDbCommand cmd, LocalDBClassBase record, bool usePrimaryKey)
        {
            FieldInfo[] fields = record.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            DbFieldAttribute[] attributes = LocalDBClassBase.GetDbAttributes(fields);

            // if we don't use the primary key, then we need to find out the id from the unique keys
            // of the record instance itself
            if (!usePrimaryKey)
            {
                if (!SetIdFromUniqueKey(record, fields, attributes, cmd))
                {
                    return false;
                }
            }

            StringBuilder sql = new StringBuilder();
            object ID = null;
            string IDColumnName = "";
            sql.AppendFormat("DELETE FROM {0} ", record.GetTableName());
            for (int i = 0; i < fields.Length; i++)
            {
                DbFieldAttribute attr = attributes[i];
                object fieldValue = fields[i].GetValue(record);

                if (attr != null)
                {
                    if (attr.FieldName == "ID" || attr.FieldName == "GUID")
                    {
                        ID = fieldValue;
                        IDColumnName = attr.FieldName;
                        break;
                    }
                }
            }
            // Returns false without executing anything when no key field was found or its value is
            // null.
            if (ID == null) return false;
            
            sql.AppendFormat(" WHERE {0}={1}", IDColumnName, SqlHelper.ToChar(ID));
            cmd.CommandText = sql.ToString();
            bool retVal = cmd.ExecuteNonQuery() > 0;
            cmd.ClearParameters();
            return retVal;
        }

        #region A BIG PILE OF EXTENSIONS
        /// <summary>
        /// The result defaults to UserTypeToArticle. The four checks are independent, so if a
        /// category ID equals several system parameter IDs, the last match
        /// (OtherDietaryInformation) wins.
        /// </summary>
        public static string GetCategoryType(this DbCustomAttribute source, DbSystemParameters systemParameters)
        {
            string categoryType = DataMgr.DescriptionValueOfEnum(DbCustomAttribute.CustomAttributeCategoryTypes.UserTypeToArticle);

            if (source.CategoryID == systemParameters.DietaryAllergensId)
            {
                categoryType = DataMgr.DescriptionValueOfEnum(DbCustomAttribute.CustomAttributeCategoryTypes.Allergens);
            }

            if (source.CategoryID == systemParameters.DietaryPropertiesId)
            {
                categoryType = DataMgr.DescriptionValueOfEnum(DbCustomAttribute.CustomAttributeCategoryTypes.DietaryProperties);
            }

            if (source.CategoryID == systemParameters.DietaryNutrValuesId)
            {
                categoryType = DataMgr.DescriptionValueOfEnum(DbCustomAttribute.CustomAttributeCategoryTypes.NutritiveValues);
            }

            if (source.CategoryID == systemParameters.DietaryOtherInformationId)
            {
                categoryType = DataMgr.DescriptionValueOfEnum(DbCustomAttribute.CustomAttributeCategoryTypes.OtherDietaryInformation);
            }

            return categoryType;
        }

        /// <summary>
        /// Gets the SQL statement to select all fallback price levels for a target price level
        /// </summary>
        /// <returns>The SQL statement</returns>
        /// <param name="targetCountry">The target country</param>
        /// <param name="taxMode">The taxing mode to filter on, if any</param>
        /// <param name="targetPricelevelID">Target price level identifier</param>
        /// <param name="targetShopID">Target shop identifier</param>
        public static string GetSqlStatSelectFallbacks(DbSystemParameters.CountryCodes targetCountry, DbPricelevel.TaxingMode? taxMode,
                                                             int targetPricelevelID, int targetShopID)
        {
            List<DbPricelevel.TaxingMode> compliantTaxingModes;
            // Priority takes the explicit fallback priority when one exists, 0 for the target
            // level itself, and int.MinValue for other included levels such as global ones with no
            // fallback row. The join is limited to the target shop and level, and rows that point
            // back to the same level are excluded. {3} holds a tax_mode filter over the compliant
            // modes only when taxMode is given.
            return string.Format("SELECT pl99.id, COALESCE(plf99.priority, CASE WHEN pl99.id = {0} THEN 0 ELSE {2} END) priority " +
                                 "FROM pricelevels pl99 " +
                                 "LEFT JOIN pricelevel_fallbacks plf99 ON (plf99.alt_pricelevel_id = pl99.id AND plf99.shop_id = {1} AND plf99.pricelevel_id = {0} AND plf99.alt_pricelevel_id <> plf99.pricelevel_id) " +
                                 "WHERE ((pl99.id = {0} OR plf99.id IS NOT NULL OR pl99.global_pricelevel = 1) {3}) ",
                                 targetPricelevelID, targetShopID, int.MinValue,
                                 taxMode != null ? SqlHelper.GetFilterList(DbSystemParameters
                                                                .GetCompliantTaxingModes(targetCountry, taxMode.Value, out compliantTaxingModes),
                                                                 "pl99.tax_mode") : "");
        }

        /// <summary>
        /// Gets the country by shop identifier.
        /// </summary>
        /// <param name="myDataAccess">My data access.</param>
        /// <param name="shopID">The shop identifier.</param>
        public static DbSystemParameters.CountryCodes GetCountryByShopID(IDataAccess myDataAccess, int shopID)
        {
            // Finds the region of the shop's location. If it resolves to 0, the region walk below
            // finds nothing and the system-wide country is returned.
            string sql = "SELECT l.region_id region_id FROM locations l, shops s WHERE l.id = s.location_id AND s.id= " + shopID;
            int regionID = SafeConvert.ToInt32(myDataAccess.ExecuteScalar(sql));
            return GetCountryByRegionId(myDataAccess, regionID);
        }

        /// <summary>
        /// Gets the country by region identifier, walking up the owner regions.
        /// </summary>
        /// <param name="myDataAccess">My data access.</param>
        /// <param name="regionId">The region identifier.</param>
        public static DbSystemParameters.CountryCodes GetCountryByRegionId(IDataAccess myDataAccess, int regionId)
        {
            // The system_parameters country is the fallback when no region in the chain sets its
            // own country.
            int CountryCode = SafeConvert.ToInt32(DataMgr.ExecuteScalar(myDataAccess, "SELECT country FROM system_parameters"));
            List<DbRegion> listRegion = new List<DbRegion>();
            DbRegion region;
            // Walks up the owner chain until OwnerRegionID is 0 or a region is not found. Regions
            // are collected nearest first.
            do
            {
                region = DataMgr.SelectRecord<DbRegion>(myDataAccess, regionId);
                if (region != null)
                {
                    listRegion.Add(region);
                    regionId = region.OwnerRegionID;
                }
                else
                {
                    break;
                }
            } while (regionId != 0);

            // The first region in nearest-first order with a non-negative, non-Default country
            // decides. For example, a shop region set to Default under an owner region with a
            // country yields the owner's country.
            foreach (DbRegion reg in listRegion)
            {
                if (reg.Country >= 0 && reg.Country != DbSystemParameters.CountryCodes.Default)
                {
                    CountryCode = (int)reg.Country;
                    break;
                }
            }

            return (DbSystemParameters.CountryCodes)CountryCode;
        }

        public static string GetModificationLogMessage(DbVatModification source, IDataAccess myDataAccess)
        {
            // The cast selects the IVATModification overload, so no date suffix is added.
            return DbExtensions.GetModificationLogMessage((VATModificationBase.IVATModification)source, myDataAccess);
        }
        /// <summary>
        /// Gets the modification log message for scheduled vat change.
        /// </summary>
        /// <param name="myScheduledModification">My scheduled modification.</param>
        /// <param name="myDataAccess">My data access.</param>
        public static string GetModificationLogMessage(VATModificationBase.IScheduledVATModification myScheduledModification, IDataAccess myDataAccess)
        {
            // The date is appended only when the base message was produced, so a null result stays
            // null.
            string result = GetModificationLogMessage((VATModificationBase.IVATModification)myScheduledModification, myDataAccess);
            if (!string.IsNullOrEmpty(result))
            {
                result += string.Format(" on date {0}", myScheduledModification.ApplyOnDate);
            }
            return result;
        }

        public static string GetModificationMessage(DbVatOverride source, IDataAccess myDataAccess)
        {
            return DbExtensions.GetModificationLogMessage(source, myDataAccess);
        }
        /// <summary>
        /// Gets the modification log message for vat change.
        /// </summary>
        /// <param name="myModification">My modification.</param>
        /// <param name="myDataAccess">My data access.</param>
        public static string GetModificationLogMessage(VATModificationBase.IVATModification myModification, IDataAccess myDataAccess)
        {
            // Stays null when the modification is null, its VAT is not found, the replacement VAT
            // is not found, or the method is neither of the two handled cases.
            string result = null;
            if (myModification != null)
            {
                DbVat myVat = DataMgr.SelectRecord<DbVat>(myDataAccess, myModification.VATId);
                if (myVat != null)
                {
                    VATModificationBase.Method myMethod = VATModificationBase.GetModificationMethod(myModification);
                    switch (myMethod)
                    {
                        case VATModificationBase.Method.ReplacingVat:
                            // NewVATId is cast to int; a replacement that is not found leaves the
                            // result null.
                            DbVat myNewVat = DataMgr.SelectRecord<DbVat>(myDataAccess, (int)myModification.NewVATId);
                            if (myNewVat != null)
                            {
                                result = $"VAT '{myVat.Code}: {myVat.Description}' [{myVat.Percent}%] switched to\r\n" +
                                         $"VAT '{myNewVat.Code}: {myNewVat.Description}' [{myNewVat.Percent}%]";
                            }
                            break;
                        case VATModificationBase.Method.ModifiesExistingVat:
                            // Keeps the VAT code, uses the new description when it is non-empty
                            // and the old one otherwise, and always shows NewVATPercent.Value. For
                            // example, "VAT 'A1: Standard' [20%] modified to" is followed by a
                            // line such as "VAT 'A1: Standard' [22%]".
                            result = $"VAT '{myVat.Code}: {myVat.Description}' [{myVat.Percent}%] modified to\r\n" +
                                     $"VAT '{myVat.Code}: {(string.IsNullOrEmpty(myModification.NewVATDescription) ? myVat.Description : myModification.NewVATDescription)}' [{myModification.NewVATPercent.Value}%]";
                            break;
                        default:
                            // Any other method triggers a trace assertion and returns null.
                            Trace.Assert(false, "This modification should not be applied!");
                            break;
                    }
                }
            }
            return result;
        }
        #endregion
    }

}
