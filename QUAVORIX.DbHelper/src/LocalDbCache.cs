/*
 * Caches LocalDBClassBase records in memory, keyed by upper-cased table name, then upper-cased
 * field name, then the field's value as a string. GetItemByField looks up a value in one field's
 * index. On a miss it loads the record through DataMgr and hands it to SetItem, which files the
 * same instance under every index the table has so far. Field values are read from
 * DbField-attributed fields by reflection, with the FieldInfo lookups cached per table, or else
 * through the item's string indexer. A set of public auxiliary caches sits alongside and is
 * emptied only by ClearAdditionalData.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using QUAVORIX.Serialization;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.DbHelper
{
    public class LocalDbCache
    {
        private readonly DataMgr _dataMgr;
        /// <summary>
        /// Maps table name to field name to value to item, with every key upper-cased except the
        /// value. One record instance is shared by all of its table's indexes, so a field index
        /// only holds records set while that index existed.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>>> allItemsByTableField = new ConcurrentDictionary<string, ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>>>();
        /// <summary>
        /// Holds, per upper-cased table, the FieldInfo for each field name, or null when no
        /// DbField-attributed field matches; the null is kept so the reflection scan runs once per
        /// name.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, FieldInfo>> allFieldInfos = new ConcurrentDictionary<string, ConcurrentDictionary<string, FieldInfo>>();
        /// <summary>
        /// These auxiliary caches are public so outside code can fill and read them; in this class
        /// only ClearAdditionalData empties them, and Clear leaves them untouched.
        /// </summary>
        public ConcurrentDictionary<string, List<DbArticleVatOverride>> CacheArtileVatOverride = new ConcurrentDictionary<string, List<DbArticleVatOverride>>();
        public ConcurrentDictionary<string, List<DbProductionCenter>> CacheProductionCenter = new ConcurrentDictionary<string, List<DbProductionCenter>>();
        public ConcurrentDictionary<int, List<DbCustomAttribute>> CacheArticlesCustomAttributes = new ConcurrentDictionary<int, List<DbCustomAttribute>>();
        public ConcurrentDictionary<int, List<DbCustomAttribute>> CacheMenusCustomAttributes = new ConcurrentDictionary<int, List<DbCustomAttribute>>();
        public ConcurrentDictionary<int, List<DbArticle>> CacheArticleSwaps = new ConcurrentDictionary<int, List<DbArticle>>();
        public ConcurrentDictionary<Type, Dictionary<int, Dictionary<int, DbCustomAttribute>>> CacheDietaryAttributes = new ConcurrentDictionary<Type, Dictionary<int, Dictionary<int, DbCustomAttribute>>>();
        public ConcurrentDictionary<string, DbArticle[]> CacheArticlesByCode = new ConcurrentDictionary<string, DbArticle[]>();
        public ConcurrentDictionary<string, DbPrice[]> CacheArticlePrices = new ConcurrentDictionary<string, DbPrice[]>();
        public ConcurrentDictionary<int, DbMeasureUnit.MeasureUnitTypes> CacheMeasureUnitType = new ConcurrentDictionary<int, DbMeasureUnit.MeasureUnitTypes>();

        public LocalDbCache(DataMgr dataMgr)
        {
            _dataMgr = dataMgr;
        }

        /// <summary>
        /// Returns one record whose fldName equals fldValue, from the index or else from the
        /// database. The index is created here even when nothing is found, so from then on SetItem
        /// also fills it. The value key is used as given, so "a1" and "A1" are separate entries,
        /// while field names are upper-cased. By default the caller gets GetACopy() of the record
        /// rather than the cached instance; returnACopy false hands back the shared instance. A
        /// null result is not cached, so each miss queries again.
        /// </summary>
        public T GetItemByField<T>(string fldName, string fldValue, bool returnACopy = true, string customSelectQuery = null) where T : LocalDBClassBase, new()
        {
            T retClass = null;
            string tableName = DataMgr.GetTableName<T>();
            ConcurrentDictionary<string, LocalDBClassBase> index = this.SafeGetIndex(tableName, fldName);
            LocalDBClassBase cached;
            if (!index.TryGetValue(fldValue, out cached))
            {
                T[] items = null;
                if (string.IsNullOrWhiteSpace(customSelectQuery))
                {
                    string whereCondition = "WHERE " + fldName + " = " + SqlHelper.ToChar(fldValue);
                    items = this._dataMgr.SelectRecords<T>(whereCondition);
                }
                else
                {
                    // The custom query replaces the WHERE clause, but SetItem files its result
                    // under the record's own field values, not under fldValue, so a row whose
                    // fldName value differs from fldValue is not found by this key next time.
                    items = this._dataMgr.SelectRecordsFullSQL<T>(customSelectQuery);
                }
                if (items != null && items.Length != 0)
                {
                    // Only the first row is used when several match; the rest are dropped after
                    // the warning.
                    retClass = items[0];
                    if (items.Length > 1)
                    {
                        QUAVORIX.Core.Debug.Trace.Log("ObjectRepository.GetItemByField - Warning: field " + fldName + " IS NOT UNIQUE!");
                    }
                }
                if (retClass != null)
                {
                    this.SetItem<T>(retClass);
                }
            }
            else
            {
                retClass = cached as T;
            }

            if (!returnACopy)
                return retClass;

            return ((LocalDBClassBase)retClass)?.GetACopy() as T;
        }

        /// <summary>
        /// Files item under every index its table has, each keyed by the item's current value for
        /// that field, replacing any earlier entry there. For example, with ID and CODE indexes, an
        /// item with ID 5 and code A1 lands at ID["5"] and CODE["A1"].
        /// </summary>
        public void SetItem<T>(T item) where T : LocalDBClassBase, new()
        {
            ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes;
            foreach (KeyValuePair<string, string> pkv in this.GetAllIndexKeyValues<T>(item, out myTableIndexes))
            {
                SafeGetIndex(myTableIndexes, pkv.Key)[pkv.Value] = item;
            }
        }

        /// <summary>
        /// Returns one (field name, value string) pair per index in the table, and passes the
        /// table's index map back through myTableIndexes so callers need not look it up again. A
        /// field is read from the matching DbField-attributed field when there is one, otherwise
        /// through the item's string indexer.
        /// </summary>
        public List<KeyValuePair<string, string>> GetAllIndexKeyValues<T>(T item, out ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes) where T : LocalDBClassBase, new()
        {
            List<KeyValuePair<string, string>> indexKeyValues = new List<KeyValuePair<string, string>>();
            string tableName = DataMgr.GetTableName<T>();
            myTableIndexes = this.SafeGetTableIndexes(tableName);
            foreach (string fieldName in myTableIndexes.Keys)
            {
                FieldInfo fieldInfo = this.SafeGetFieldInfo<T>(tableName, fieldName);
                string fldValue = SafeConvert.ToString(fieldInfo != null ? fieldInfo.GetValue(item) : ((LocalDBClassBase)item)[fieldName]);
                indexKeyValues.Add(new KeyValuePair<string, string>(fieldName, fldValue));
            }
            return indexKeyValues;
        }

        public T GetItemById<T>(int id, string customSelectQuery = null) where T : LocalDBClassBase, new()
        {
            return this.GetItemByField<T>("ID", id.ToString(), true, customSelectQuery);
        }
        public T GetItemByCode<T>(string code) where T : LocalDBClassBase, new()
        {
            return this.GetItemByField<T>("CODE", code, true, null);
        }

        /// <summary>
        /// Returns the records of T from whichever of the table's field indexes holds the most
        /// entries, as the fullest view the cache has. It returns null when the table has no entry
        /// at all, and it never queries the database. The sequence is lazy and is read from the
        /// live index only when enumerated.
        /// </summary>
        public IEnumerable<T> GetItems<T>() where T : LocalDBClassBase, new()
        {
            IEnumerable<T> items = null;
            string tableName = DataMgr.GetTableName<T>().ToUpper();

            if (this.allItemsByTableField.ContainsKey(tableName))
            {
                ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> cache = this.allItemsByTableField[tableName];
                ConcurrentDictionary<string, LocalDBClassBase> biggestIndex = null;
                foreach (string fieldName in cache.Keys)
                {
                    ConcurrentDictionary<string, LocalDBClassBase> index = cache[fieldName];
                    if (biggestIndex == null || index.Count > biggestIndex.Count)
                    {
                        biggestIndex = index;
                    }
                }
                items = biggestIndex?.Select(d => d.Value as T);
            }
            return items;
        }

        /// <summary>
        /// Empties the record indexes of every table, but not the auxiliary caches.
        /// </summary>
        public void Clear()
        {
            this.allItemsByTableField.Clear();
        }
        /// <summary>
        /// Types not derived from LocalDBClassBase, or with no table name, are ignored.
        /// </summary>
        public void Clear(Type itemType)
        {
            if (itemType.IsSubclassOf(typeof(LocalDBClassBase)))
            {
                string tableName = DataMgr.GetTableName(itemType);
                if (!string.IsNullOrEmpty(tableName))
                {
                    this.Clear(tableName);
                }
            }
        }
        /// <summary>
        /// Removes all field indexes of the table; through SafeGetTableIndexes, a table never seen
        /// before gets an empty entry created.
        /// </summary>
        public void Clear(string tableName)
        {
            ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes = this.SafeGetTableIndexes(tableName);
            myTableIndexes?.Clear();
        }

        /// <summary>
        /// Removes item from each index under the keys its current field values give; entries filed
        /// under values it held earlier stay in place.
        /// </summary>
        public void ClearItem<T>(T item) where T : LocalDBClassBase, new()
        {
            ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes;
            foreach (KeyValuePair<string, string> pkv in this.GetAllIndexKeyValues<T>(item, out myTableIndexes))
            {
                LocalDBClassBase lbase;
                SafeGetIndex(myTableIndexes, pkv.Key).TryRemove(pkv.Value, out lbase);
            }
        }

        /// <summary>
        /// Looks the record up without copying, which on a cache miss first loads and caches it
        /// from the database, and then removes it from all indexes.
        /// </summary>
        public void ClearItem<T>(int ID) where T : LocalDBClassBase, new()
        {
            T item = this.GetItemByField<T>("ID", ID.ToString(), false);
            if (item != null)
            {
                this.ClearItem<T>(item);
            }
        }
        public void ClearItemByField<T>(string fldName, string fldValue) where T : LocalDBClassBase, new()
        {
            T item = this.GetItemByField<T>(fldName, fldValue, false);
            if (item != null)
            {
                this.ClearItem<T>(item);
            }
        }

        private ConcurrentDictionary<string, LocalDBClassBase> SafeGetIndex(string tblName, string fldName)
        {
            return this.SafeGetIndex(this.SafeGetTableIndexes(tblName), fldName);
        }
        /// <summary>
        /// Upper-cases the table name, so lookups of the record indexes ignore case in table names.
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> SafeGetTableIndexes(string tblName)
        {
            tblName = tblName.ToUpper();
            ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes;
            // The map is created atomically on first use.
            myTableIndexes = this.allItemsByTableField.GetOrAdd(tblName, key => new ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>>());
            return myTableIndexes;
        }
        /// <summary>
        /// Upper-cases the field name and creates that field's index on first request; it returns
        /// null only when no table map is passed.
        /// </summary>
        private ConcurrentDictionary<string, LocalDBClassBase> SafeGetIndex(ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes, string fldName)
        {
            fldName = fldName.ToUpper();
            ConcurrentDictionary<string, LocalDBClassBase> index = null;
            if (myTableIndexes != null)
            {
                index = myTableIndexes.GetOrAdd(fldName, key => new ConcurrentDictionary<string, LocalDBClassBase>());
            }
            return index;
        }
        /// <summary>
        /// Creates the per-table FieldInfo map lazily on first use, as SafeGetTableIndexes does for
        /// record indexes.
        /// </summary>
        private ConcurrentDictionary<string, FieldInfo> SafeGetTableFieldInfos(string tblName)
        {
            tblName = tblName.ToUpper();
            ConcurrentDictionary<string, FieldInfo> myTableFieldInfos;
            if (this.allFieldInfos.ContainsKey(tblName))
            {
                myTableFieldInfos = this.allFieldInfos[tblName];
            }
            else
            {
                myTableFieldInfos = new ConcurrentDictionary<string, FieldInfo>();
                this.allFieldInfos[tblName] = myTableFieldInfos;
            }
            return myTableFieldInfos;
        }
        /// <summary>
        /// Finds the instance field of T whose DbField name matches tblFldName ignoring case,
        /// scanning both public and non-public fields. The result, found or null, is stored under
        /// tblFldName as given.
        /// </summary>
        private FieldInfo SafeGetFieldInfo<T>(string tblName, string tblFldName) where T : LocalDBClassBase
        {
            FieldInfo fieldInfo = null;
            ConcurrentDictionary<string, FieldInfo> fieldInfos = this.SafeGetTableFieldInfos(tblName);
            if (fieldInfos.ContainsKey(tblFldName))
            {
                fieldInfo = fieldInfos[tblFldName];
            }
            else
            {
                foreach (FieldInfo fi in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    DbFieldAttribute dbFieldAttrib = (DbFieldAttribute)Attribute.GetCustomAttribute(fi, typeof(DbFieldAttribute));
                    if (dbFieldAttrib != null && dbFieldAttrib.FieldName.ToUpper() == tblFldName.ToUpper())
                    {
                        fieldInfo = fi;
                        break;
                    }
                }
                fieldInfos[tblFldName] = fieldInfo;
            }
            return fieldInfo;
        }

        /// <summary>
        /// Empties every auxiliary cache and leaves the record indexes as they are.
        /// </summary>
        public void ClearAdditionalData()
        {
            CacheArtileVatOverride.Clear();
            CacheProductionCenter.Clear();
            CacheArticlesCustomAttributes.Clear();
            CacheMenusCustomAttributes.Clear();
            CacheArticleSwaps.Clear();
            CacheDietaryAttributes.Clear();
            CacheArticlesByCode.Clear();
            CacheArticlePrices.Clear();
            CacheMeasureUnitType.Clear();
        }
    }
}
