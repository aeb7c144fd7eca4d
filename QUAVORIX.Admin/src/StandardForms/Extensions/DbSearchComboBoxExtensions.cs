/*
 * Sets up a DbSearchComboBox to pick groups: the popup sorts its CODE column alphanumerically, and
 * GroupsHelper builds the fill query from the table and field.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedLogic;

namespace QUAVORIX.Admin.StandardForms.Extensions;

public static class DbSearchComboBoxExtensions
{
    public static void SetAsComboForGroups(this DbSearchComboBox combo)
    {
        combo.PopupControl.AlphanumSortedColumns = new string[1] { "CODE" };
        combo.ComboFillSql = new string[1] { GroupsHelper.SqlGetAssociatedGroups(combo.DbController.DbTableName, combo.DbFieldName) };
    }
}
