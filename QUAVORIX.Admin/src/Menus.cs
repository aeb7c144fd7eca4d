/*
 * Counts menu_items rows for a menu id, converting the id with a 0 fallback and the count to int.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public static class Menus
    {
        public static int GetMenuItems(object menuId)
        {
            return SafeConvert.ToInt32(Globals.Server.ExecuteScalar(Globals.DbAlias, string.Format("SELECT COUNT(*) FROM menu_items WHERE menu_id={0}", SafeConvert.ToInt32(menuId, 0))));
        }
    }
}
