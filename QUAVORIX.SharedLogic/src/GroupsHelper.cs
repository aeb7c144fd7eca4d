/*
 * Builds SQL text listing groups with a localized description for the item types of a table,
 * optionally narrowed to one column. Both methods share one query shape: groups join through their
 * category to item types, and groups with no category are always kept. The !!-prefixed tokens are
 * returned as they are; this code does not replace them. The column variant adds a field-name
 * match, and the table variant adds one more visibility token.
 */
using System;
using System.Text;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;

namespace QUAVORIX.SharedLogic
{
    /// <summary>
    /// Helper for table types groups
    /// </summary>
    public static class GroupsHelper
    {
        /// <summary>
        /// Sql for get all associated groups for a specific table and colmn
        /// </summary>
        public static string SqlGetAssociatedGroups(string table, string column)
        {
            // A null, empty or whitespace-only table or column throws ArgumentException instead of
            // producing a WHERE clause on blank names.
            if (!string.IsNullOrWhiteSpace(table) && !string.IsNullOrWhiteSpace(column))
            {
                // COALESCE picks the current-language description, then the main-language one,
                // then the group's own. GROUP BY collapses duplicate rows that arise when a
                // category links to several item types.
                return @"
			  SELECT g.id, g.code, COALESCE(lol.description, lsl.description, g.description) AS description
        FROM groups g 
          LEFT JOIN lan_groups lol ON (lol.field_name = " + SqlHelper.ToChar("DESCRIPTION") + @" AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)
          LEFT JOIN lan_groups lsl ON (lsl.field_name = " + SqlHelper.ToChar("DESCRIPTION") + @" AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)
          LEFT JOIN group_categories gc ON gc.id = g.group_category_id
          LEFT JOIN grp_categories_item_types gcit ON gcit.group_category_id = gc.id
          LEFT JOIN ad_item_types ait ON ait.ID = gcit.item_type_id 
			  WHERE ((ait.table_name=" + SqlHelper.ToChar(table) + " AND ait.field_name=" + SqlHelper.ToChar(column) + @")
              OR g.group_category_id IS null)
              !!VisibilityChildFilter
        GROUP BY g.id, g.code, COALESCE(lol.description, lsl.description, g.description)";
            }
            else
            {
                throw new ArgumentException("Invalid arguments in SqlGetAssociatedGroups");
            }
        }

        /// <summary>
        /// Return sql for get all associated groups for a specific table
        /// </summary>
        /// <param name="table">table name</param>
        public static string SqlGetAssociatedGroupsForTable(string table)
        {
            var sb = new StringBuilder();
            // This is the same query as SqlGetAssociatedGroups but matches the table name only, so
            // any field of that table qualifies.
            sb.Append(@"
			  SELECT g.id, g.code, COALESCE(lol.description, lsl.description, g.description) AS description
        FROM groups g 
          LEFT JOIN lan_groups lol ON (lol.field_name = " + SqlHelper.ToChar("DESCRIPTION") + @" AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)
          LEFT JOIN lan_groups lsl ON (lsl.field_name = " + SqlHelper.ToChar("DESCRIPTION") + @" AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)
          LEFT JOIN group_categories gc ON gc.id = g.group_category_id
          LEFT JOIN grp_categories_item_types gcit ON gcit.group_category_id = gc.id
          LEFT JOIN ad_item_types ait ON ait.ID = gcit.item_type_id 
			  WHERE (ait.table_name=" + SqlHelper.ToChar(table) + @"
              OR g.group_category_id IS null)
              !!VisibilityChildFilter
              !!AbcAreasVisibilityFilter
        GROUP BY g.id, g.code, COALESCE(lol.description, lsl.description, g.description)");
            return sb.ToString();
        }
    }
}
