/*
 * Loads a menu's custom attributes using the same column list and category join as the article
 * loader, but filtered on custom_attr_data.menu_id.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.DbHelper
{
    public static partial class DbExtensions
    {
        #region SPECIAL EXTENSION METHODS for MENU COMPONENT

        #region FUNCTIONS FOR MENU
        /// <summary>
        /// Loads the custom attributes of the menu into an instance of DbMenu.
        /// </summary>
        /// <param name="source">The menu.</param>        
        /// <param name="cmd">The CMD.</param>
        public static List<DbCustomAttribute> LoadCustomAttributes(this DbMenu source, GenericDbCommand cmd)
        {
            // Filtering on cd.menu_id drops attributes that have no data row for this menu, so the
            // LEFT JOIN to custom_attr_data behaves like an inner join. Rows are ordered by
            // category code.
            cmd.CommandText = string.Format("SELECT ca.id, cc.id category_id, cc.code category_code, cc.description category_desc, ca.attribute_type, ca.attribute_name, cd.custom_attribute_value attribute_value, cd.id attribute_value_id, cc.is_printable " +
                                                "FROM custom_attributes ca " +
                                                "LEFT JOIN custom_attr_data cd ON cd.custom_attribute_id = ca.id " +
                                                "LEFT JOIN custom_attr_categories cc ON cc.id = ca.category_id WHERE cd.menu_id = {0} ORDER BY cc.code", source.ID);
            var records = SelectRecordArray<DbCustomAttribute>(cmd);
            // The menu's existing list is cleared and refilled in place. The same instance is
            // returned, so any holder of that reference sees the new rows.
            source.CustomAttributes.Clear();
            source.CustomAttributes.AddRange(records);
            return source.CustomAttributes;
        }
        #endregion
        #endregion
    }
}
