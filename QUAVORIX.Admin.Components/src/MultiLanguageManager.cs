using System;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The texts of one field in the languages of the record's language table (rows LANGUAGE_ID,
    /// FIELD_NAME, DESCRIPTION; PARENT_ID is set when the record is saved).
    /// </summary>
    public class MultiLanguageManager
    {
        private string dbFieldName;

        public string DbFieldName
        {
            get { return dbFieldName; }
            set { dbFieldName = value?.ToUpper(); }
        }

        public DbDataTable MultilanguageTable { get; set; }

        private DbDataRecord Find(int languageID)
        {
            if (MultilanguageTable == null)
                return null;
            foreach (DbDataRecord record in MultilanguageTable)
                if (Convert.ToInt32(record["LANGUAGE_ID"]) == languageID && string.Equals(Convert.ToString(record["FIELD_NAME"]), DbFieldName, StringComparison.OrdinalIgnoreCase))
                    return record;
            return null;
        }

        /// <summary>
        /// The text of the language: actualValue is the stored text ("" when there is none), the
        /// result falls back to defaultValue.
        /// </summary>
        public string GetDescriptionForLanguage(int languageID, string defaultValue, out string actualValue)
        {
            DbDataRecord record = Find(languageID);
            actualValue = record == null || record["DESCRIPTION"] is DBNull ? "" : Convert.ToString(record["DESCRIPTION"]);
            return actualValue != "" ? actualValue : defaultValue;
        }

        /// <summary>
        /// Stores the text of the language; an empty text removes it.
        /// </summary>
        public void SetDescriptionForLanguage(int languageID, string description)
        {
            if (MultilanguageTable == null)
                return;
            DbDataRecord record = Find(languageID);
            if (string.IsNullOrEmpty(description))
            {
                if (record != null)
                    MultilanguageTable.DeleteRecord(record);
                return;
            }
            if (record == null)
            {
                record = DbController.EmptyRecord(MultilanguageTable);
                MultilanguageTable.AddRecord(record);
                record["LANGUAGE_ID"] = languageID;
                record["FIELD_NAME"] = DbFieldName;
            }
            if (Convert.ToString(record["DESCRIPTION"]) != description)
                record["DESCRIPTION"] = description;
        }
    }
}
