/*
 * Wraps a database record of an article priced at a price level and exposes its columns as typed
 * properties. Each property reads and writes the wrapped record directly by column name and
 * converts on read with SafeConvert, so the object keeps no state of its own beyond the record.
 * Changes made through the properties land in that record. ClonePricelevel builds a separate copy
 * from the record's field values.
 */
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global

namespace Plugin.PricelevelsDeployer.Admin.DataClasses
{
    internal sealed class DbPricelevelArticle : IDbPricelevelArticle
    {
        #region [  Fields  ]
        /// <summary>
        /// ID of the record on the Database
        /// </summary>
        public int ID
        {
            // Goes through the record's own ID rather than a named column, so, unlike the other
            // properties, it does no SafeConvert conversion.
            get { return Record.ID; }
            set { Record.ID = value; }
        }

        /// <summary>
        /// Code of the Article
        /// </summary>
        public int ArticleCode
        {
            // The getter converts whatever the column holds with SafeConvert, while the setter
            // stores the value as given, unconverted.
            get { return SafeConvert.ToInt32(Record["article_code"]); }
            set { Record["article_code"] = value; }
        }

        public string ArticleDescription
        {
            get { return SafeConvert.ToString(Record["article_description"]); }
            set { Record["article_description"] = value; }
        }

        public string ArticleType
        {
            get { return SafeConvert.ToString(Record["article_type"]); }
            set { Record["article_type"] = value; }
        }

        public string UnitMeasureCode
        {
            get { return SafeConvert.ToString(Record["measure_unit_code"]); }
            set { Record["measure_unit_code"] = value; }
        }

        public string UnitMeasureDescription
        {
            get { return SafeConvert.ToString(Record["measure_unit_description"]); }
            set { Record["measure_unit_description"] = value; }
        }

        public int GroupACode
        {
            get { return SafeConvert.ToInt32(Record["ga_code"]); }
            set { Record["ga_code"] = value; }
        }

        public string GroupADescription
        {
            get { return SafeConvert.ToString(Record["ga_description"]); }
            set { Record["ga_description"] = value; }
        }

        public int GroupBCode
        {
            get { return SafeConvert.ToInt32(Record["gb_code"]); }
            set { Record["gb_code"] = value; }
        }

        public string GroupBDescription
        {
            get { return SafeConvert.ToString(Record["gb_description"]); }
            set { Record["gb_description"] = value; }
        }

        /// <summary>
        /// PriceLevelID, PriceLevelCode and PriceLevelDescription are three independent columns, so
        /// setting one leaves the other two unchanged.
        /// </summary>
        public int PriceLevelID
        {
            get { return SafeConvert.ToInt32(Record["pricelevel_id"]); }
            set { Record["pricelevel_id"] = value; }
        }

        public int PriceLevelCode
        {
            get { return SafeConvert.ToInt32(Record["pricelevel_code"]); }
            set { Record["pricelevel_code"] = value; }
        }

        public string PriceLevelDescription
        {
            get { return SafeConvert.ToString(Record["pricelevel_description"]); }
            set { Record["pricelevel_description"] = value; }
        }

        /// <summary>
        /// Read as decimal, so the price keeps its fractional digits without floating-point
        /// rounding.
        /// </summary>
        public decimal ArticlePrice
        {
            get { return SafeConvert.ToDecimal(Record["article_price"]); }
            set { Record["article_price"] = value; }
        }

        /// <summary>
        /// Datarecord
        /// </summary>
        public DbDataRecord Record { get; private set; }
        #endregion

        #region [  Init  ]
        /// <summary>
        /// Init a DbPricelevelArticle
        /// </summary>
        /// <param name="sourceRecord"></param>
        public DbPricelevelArticle(DbDataRecord sourceRecord)
        {
            // The record is kept by reference, so writes through this wrapper show up in the
            // caller's record and in any other wrapper built on it.
            Record = sourceRecord;
        }
        #endregion

        #region [  Methods  ]
        /// <summary>
        /// Builds a new record for the same table and copies each field's OriginalValue rather than
        /// the indexer's current value. The source's record ID is not copied to the clone.
        /// </summary>
        public IDbPricelevelArticle ClonePricelevel()
        {
            DbDataRecord clonedDbDataRecord = new DbDataRecord(Record.DbTableName);
            // Fields are walked by position from 0 to FieldCount - 1, so a record with no fields
            // yields a clone with none.
            for (int i = 0; i < Record.FieldCount; i++)
            {
                DbDataField field = Record.GetField(i);
                clonedDbDataRecord[field.DbFieldName] = field.OriginalValue;
            }
            return new DbPricelevelArticle(clonedDbDataRecord);
        }
        #endregion
    }
}
