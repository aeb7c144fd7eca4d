/*
 * Runs the menu_swaps queries used by the swap manager: looking up one exact pair, finding rows
 * whose reverse pair is missing, and listing every row that touches a menu.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.SwapManager
{
    class SwapMenu : ISwapItem
    {
        public DbDataRecord GetRecord(DbDataRecord record)
        {
            string query = string.Format(@"SELECT * FROM menu_swaps WHERE menu_id = {0} AND swap_menu_id ={1}",
                SafeConvert.ToInt32(record["MENU_ID"]), SafeConvert.ToInt32(record["SWAP_MENU_ID"]));

            var ddr = Globals.SelectRecord(query);

            return ddr;
        }

        internal DbDataTable GetOrphans(DbDataRecord record)
        {
            // Finds rows pointing at this menu whose reverse is absent: with record ID 7, row (3,
            // 7) is returned unless row (7, 3) exists.
            string query = string.Format(@"SELECT * FROM menu_swaps WHERE swap_menu_id = {0} AND ",
                record.ID) + "NOT EXISTS (SELECT * FROM menu_swaps t2 WHERE menu_swaps.menu_id = t2.swap_menu_id AND menu_swaps.swap_menu_id = t2.menu_id)";

            var table = Globals.SelectTable(query);

            return table;
        }

        public DbDataTable GetDisabled(DbDataRecord record)
        {
            // The same ID fills both slots, matching the menu on either side of a pair.
            string query = string.Format(@"SELECT * FROM menu_swaps WHERE menu_id={0} OR swap_menu_id = {1}",
                SafeConvert.ToInt32(record["ID"]), SafeConvert.ToInt32(record["ID"]));

            var table = Globals.SelectTable(query);

            return table;
        }
    }
}
