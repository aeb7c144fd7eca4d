/*
 * Keeps in-memory database records of LocalDBClassBase types, indexed by upper-cased table name,
 * then upper-cased field name, then the field value as a string. GetItemByField looks in that
 * field's index and, on a miss, loads the record through DataMgr and hands it to SetItem, which
 * files it under every index the table already has. An index comes into being the first time any
 * lookup is made on its field. Each key is read from the field whose DbField attribute matches,
 * found by reflection and cached per table, or else from the record's indexer. The Clear methods
 * drop everything, one table, or one record.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

using QUAVORIX.DbHelper;
using QUAVORIX.Debug;

namespace QUAVORIX.FrontEnd.DataClasses.Utilities
{
    /// <summary>
    /// Semplice gestione di una cache contenente dati presi dal database in locale.
    /// Un po' come se fosse un <SelectImpl>-ObjectCache<SelectImpl> però gestito solo da FrontEnd
    /// </summary>
    public class LocalDbCache
    {
        // table name, index name, index key, record reference
        ConcurrentDictionary<string, ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>>> allItemsByTableField =
            new ConcurrentDictionary<string, ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>>>();

        // table name, field name, field info
        ConcurrentDictionary<string, ConcurrentDictionary<string, FieldInfo>> allFieldInfos =
            new ConcurrentDictionary<string, ConcurrentDictionary<string, FieldInfo>>();

        /// <summary>
        /// Used only to load records from the database when a lookup misses the cache.
        /// </summary>
        DataMgr dataMgr = null;

        public LocalDbCache(DataMgr dataMgr)
        {
            this.dataMgr = dataMgr;
        }

        /// <summary>
        /// Matches fldValue exactly and case-sensitively against keys built with
        /// SafeConvert.ToString; for example, GetItemByField&lt;DbShop&gt;("CODE", "3") hits a shop
        /// cached under CODE key "3". With returnACopy true the caller gets GetACopy of the cached
        /// record. With false it gets the cached instance itself, so any change to it is seen by
        /// every later lookup that does not copy.
        /// </summary>
        public T GetItemByField<T>(string fldName, string fldValue, bool returnACopy = true) where T : LocalDBClassBase, new()
        {
            T result = null;
            string tblName = DataMgr.GetTableName<T>();
            // Creates this field's index when it is absent, so from now on SetItem also fills it
            // for every record of this table.
            ConcurrentDictionary<string, LocalDBClassBase> index = SafeGetIndex(tblName, fldName);
            LocalDBClassBase cached;
            if (!index.TryGetValue(fldValue, out cached))
            {
                // reperimento da DB
                string filterclause = string.Format(@"WHERE " + fldName + @" = {0}", SqlHelper.ToChar(fldValue));
                // Only hits are cached: when no row matches, nothing is stored and each repeat of
                // this lookup queries the database again.
                T[] records = dataMgr.SelectRecords<T>(filterclause);
                if (records != null && records.Length != 0)
                {
                    // memorizzazione in cache di tutti gli indici
                    result = records[0];
                    // With several matching rows, the first one returned is cached and the rest
                    // are ignored.
                    if (records.Length > 1)
                        Trace.Log("ObjectRepository.GetItemByField - Warning: field " + fldName + " IS NOT UNIQUE!");
                }
                // SetItem files the record under all of the table's indexes, not only this one, so
                // a later lookup on another indexed field can hit without a query.
                if (result != null)
                    SetItem(result);
            }
            else
                result = cached as T;

            if (!returnACopy)
                return result;
            else
                return (T)((LocalDBClassBase)result)?.GetACopy();
        }

        [Obsolete("Use directly GetItemByField<T>(string fldName, string fldValue, bool returnAcopy)")]
        public T GetItemByField<T>(string fldName, string fldValue) where T : LocalDBClassBase, new()
        {
            // Always asks for a copy.
            return GetItemByField<T>(fldName, fldValue, true);
        }

        /// <summary>
        /// Writes item at its current key in each existing index of its table, replacing whatever
        /// record held that key; it removes nothing, so entries under earlier key values stay. The
        /// table name comes from the DbTable attribute, and ArgumentException is thrown when T
        /// lacks it. While the table has no indexes, nothing is stored.
        /// </summary>
        public void SetItem<T>(T item) where T : LocalDBClassBase, new()
        {
            // aggiorna gli indici su tutte le chiavi note
            string tblName = GetTableName<T>();
            ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> tblIdxs = SafeGetTableIndexes(tblName);
            foreach (string idxName in tblIdxs.Keys)
            {
                ConcurrentDictionary<string, LocalDBClassBase> idx = SafeGetIndex(tblIdxs, idxName);
                FieldInfo fi = SafeGetFieldInfo<T>(tblName, idxName);
                // When T has no field whose DbField name matches the index, the key is read
                // through the item's indexer instead.
                string key = SafeConvert.ToString(fi != null ? fi.GetValue(item) : item[idxName]);
                idx[key] = item;
            }
        }

        /// <summary>
        /// Builds (index name, key) pairs the same way SetItem builds keys. It also returns the
        /// table's index dictionary through myTableIndexes, so a caller can work on those same
        /// indexes without looking them up again.
        /// </summary>
        public List<KeyValuePair<string, string>> GetAllIndexKeyValues<T>(T item, out ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes)
            where T : LocalDBClassBase, new()
        {
            List<KeyValuePair<string, string>> allIndexKeyValues = new List<KeyValuePair<string, string>>();
            string tblName = DataMgr.GetTableName<T>();
            myTableIndexes = SafeGetTableIndexes(tblName);
            foreach (string idxName in myTableIndexes.Keys)
            {
                FieldInfo fi = SafeGetFieldInfo<T>(tblName, idxName);
                string key = SafeConvert.ToString(fi != null ? fi.GetValue(item) : item[idxName]);
                allIndexKeyValues.Add(new KeyValuePair<string, string>(idxName, key));
            }
            return allIndexKeyValues;
        }

        public T GetItemById<T>(int id) where T : LocalDBClassBase, new()
        {
            // The two-argument call resolves to the overload without defaults, so the result is a
            // copy; the key is the int's string form, e.g. 42 becomes "42".
            return GetItemByField<T>("ID", id.ToString());
        }

        public T GetItemByCode<T>(string code) where T : LocalDBClassBase, new()
        {
            // The int-coded wrappers below call ToString on the code before this lookup.
            return GetItemByField<T>("CODE", code);
        }


        /// <summary>
        /// Each typed wrapper forwards to GetItemById or GetItemByCode, so all of them return
        /// copies.
        /// </summary>
        public DbArticle GetArticleById(int id)
        {
            return GetItemById<DbArticle>(id);
        }

        public DbArticle GetArticleByCode(string code)
        {
            return GetItemByCode<DbArticle>(code);
        }

        public DbShop GetShopById(int id)
        {
            return GetItemById<DbShop>(id);
        }

        public DbShop GetShopByCode(int code)
        {
            return GetItemByCode<DbShop>(code.ToString());
        }

        public DbPricelevel GetPriceLevelById(int id)
        {
            return GetItemById<DbPricelevel>(id);
        }

        public DbPricelevel GetPriceLevelByCode(int code)
        {
            return GetItemByCode<DbPricelevel>(code.ToString());
        }

        public DbPayment GetPaymentById(int id)
        {
            return GetItemById<DbPayment>(id);
        }

        public DbPayment GetPaymentByCode(int code)
        {
            return GetItemByCode<DbPayment>(code.ToString());
        }

        public DbCreditCard GetCreditCardById(int id)
        {
            return GetItemById<DbCreditCard>(id);
        }

        public DbCreditCard GetCreditCardByCode(int code)
        {
            return GetItemByCode<DbCreditCard>(code.ToString());
        }

        public DbMenu GetMenuById(int id)
        {
            return GetItemById<DbMenu>(id);
        }

        public DbMenu GetMenuByCode(int code)
        {
            return GetItemByCode<DbMenu>(code.ToString());
        }

        public DbVoucher GetVoucherById(int id)
        {
            return GetItemById<DbVoucher>(id);
        }

        public DbVoucher GetVoucherByCode(int code)
        {
            return GetItemByCode<DbVoucher>(code.ToString());
        }

        public DbCustomer GetCustomerById(int id)
        {
            return GetItemById<DbCustomer>(id);
        }

        public DbCustomer GetCustomerByCode(string code)
        {
            return GetItemByCode<DbCustomer>(code);
        }

        public DbTransactionCausal GetTransactionCausalById(int id)
        {
            return GetItemById<DbTransactionCausal>(id);
        }

        public DbTransactionCausal GetTransactionCausalByCode(int code)
        {
            return GetItemByCode<DbTransactionCausal>(code.ToString());
        }

        public DbOperator GetOperatorById(int id)
        {
            return GetItemById<DbOperator>(id);
        }

        public DbOperator GetOperatorByCode(string code)
        {
            return GetItemByCode<DbOperator>(code);
        }

        public void Clear()
        {
            // Drops the records and index names of every table, while the reflected field cache in
            // allFieldInfos is kept; each index returns only when a lookup creates it again.
            allItemsByTableField.Clear();
        }

        public void Clear(Type itemType)
        {
            // Only types derived from LocalDBClassBase count: LocalDBClassBase itself, any other
            // type, or a type whose table name is null or empty leaves the cache unchanged.
            if (itemType.IsSubclassOf(typeof(LocalDBClassBase)))
            {
                string tblName = DataMgr.GetTableName(itemType);
                if (!string.IsNullOrEmpty(tblName))
                {
                    Clear(tblName);
                }
            }
        }

        public void Clear(string tableName)
        {
            // SafeGetTableIndexes never returns null and adds an empty entry for an unknown table.
            // Clearing removes the index names as well as the records, so SetItem stores nothing
            // for this table until a GetItemByField call creates an index again.
            ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes = SafeGetTableIndexes(tableName);
            if (myTableIndexes != null)
                myTableIndexes.Clear();
        }

        /// <summary>
        /// Removes, from each index, the entry at this item's current key, whichever record that
        /// entry holds; TryRemove skips keys that have no entry.
        /// </summary>
        public void ClearItem<T>(T item) where T : LocalDBClassBase, new()
        {
            ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes;
            foreach (KeyValuePair<string, string> idxKeyValue in GetAllIndexKeyValues<T>(item, out myTableIndexes))
            {
                LocalDBClassBase removedItem;
                SafeGetIndex(myTableIndexes, idxKeyValue.Key).TryRemove(idxKeyValue.Value, out removedItem);
            }
        }

        public void ClearItem<T>(int ID) where T : LocalDBClassBase, new()
        {
            // Goes through GetItemById: an ID not yet cached is first loaded from the database and
            // cached, then removed here, and an ID with no row does nothing.
            T item = GetItemById<T>(ID);
            if (item != null)
                ClearItem(item);
        }

        private ConcurrentDictionary<string, LocalDBClassBase> SafeGetIndex(string tblName, string fldName)
        {
            // Resolves the table first and then the field index, creating either one when it is
            // missing.
            return SafeGetIndex(SafeGetTableIndexes(tblName), fldName);
        }

        /// <summary>
        /// Table names are uppercased so lookups ignore case. The dictionary is created atomically
        /// on first use.
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> SafeGetTableIndexes(string tblName)
        {
            tblName = tblName.ToUpper();
            ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes;
            myTableIndexes = allItemsByTableField.GetOrAdd(tblName, key => new ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>>());

            return myTableIndexes;
        }

        private ConcurrentDictionary<string, LocalDBClassBase> SafeGetIndex(ConcurrentDictionary<string, ConcurrentDictionary<string, LocalDBClassBase>> myTableIndexes, string fldName)
        {
            // The result is null only when myTableIndexes is null, which SafeGetTableIndexes never
            // returns.
            fldName = fldName.ToUpper();
            ConcurrentDictionary<string, LocalDBClassBase> idx = null;
            if (myTableIndexes != null)
            {
                idx = myTableIndexes.GetOrAdd(fldName, key => new ConcurrentDictionary<string, LocalDBClassBase>());
            }

            return idx;
        }

        private ConcurrentDictionary<string, FieldInfo> SafeGetTableFieldInfos(string tblName)
        {
            // The table name is upper-cased, and an empty field map is created on first use.
            tblName = tblName.ToUpper();
            ConcurrentDictionary<string, FieldInfo> myFieldInfos;
            if (allFieldInfos.ContainsKey(tblName))
            {
                myFieldInfos = allFieldInfos[tblName];
            }
            else
            {
                myFieldInfos = new ConcurrentDictionary<string, FieldInfo>();
                allFieldInfos[tblName] = myFieldInfos;
            }

            return myFieldInfos;
        }

        /// <summary>
        /// Finds T's instance field whose DbField name equals tblFldName, ignoring case. The answer
        /// is cached under the table name and tblFldName as given, including null when no field
        /// matches, so each pair is scanned once. Types mapped to the same table share these cached
        /// results.
        /// </summary>
        private FieldInfo SafeGetFieldInfo<T>(string tblName, string tblFldName) where T : LocalDBClassBase
        {
            FieldInfo fi = null;
            ConcurrentDictionary<string, FieldInfo> myFieldInfos = SafeGetTableFieldInfos(tblName);
            if (myFieldInfos.ContainsKey(tblFldName))
            {
                fi = myFieldInfos[tblFldName];
            }
            else
            {
                // GetFields does not return private fields declared in base classes, so such
                // fields are not found here and the caller falls back to the indexer.
                FieldInfo[] targetFieldInfos = typeof(T).GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                foreach (FieldInfo fieldInfo in targetFieldInfos)
                {
                    DbFieldAttribute fieldAttribute = (DbFieldAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DbFieldAttribute));
                    if (fieldAttribute != null && fieldAttribute.FieldName.ToUpper() == tblFldName.ToUpper())
                    {
                        fi = fieldInfo;
                        break;
                    }
                }
                myFieldInfos[tblFldName] = fi;
            }

            return fi;
        }

        /// <summary>
        /// Restituisce il nome di tabella della classe specificata
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        private string GetTableName<T>() where T : LocalDBClassBase, new()
        {
            // With inherit set to true, a DbTable attribute declared on a base class also supplies
            // the name.
            DbTableAttribute attribute = (DbTableAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(DbTableAttribute), true);

            if (attribute == null)
                throw new ArgumentException("The attribute DbTable is not present in class " + typeof(T).FullName);

            return attribute.TableName;
        }
    }
}
