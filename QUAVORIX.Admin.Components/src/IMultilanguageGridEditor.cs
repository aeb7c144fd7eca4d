/*
 * Editor for one database field whose text can be kept per language in a multilanguage table, read
 * and written by language ID.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    public interface IMultilanguageGridEditor
    {
        DbDataTable MultilanguageTable { get; set; }

        bool MultilanguageEnabled { get; }

        string DbFieldName { get; }

        string GetMultilanguageDescription(int languageID, string defaultValue);

        /// <summary>
        /// Returns a second value through the out parameter besides the description.
        /// </summary>
        string GetMultilanguageDescription(int languageID, string defaultValue, out string actualValue);

        void SetMultilanguageDescription(int languageID, string description);
    }
}
