/*
 * Loads the menu_distributed_group rows for the menu whose ID the given record holds, and sets
 * MENU_ID as the table's ForeignKeyField.
 */
using System;
using System.Globalization;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin 
{
    public class MediaDistrDataFactoryMenu : IDataFactory
    {
        public DbDataTable LoadTable(DbDataRecord record)
        {
            // The join on distribution_groups supplies di.code for sorting, and is_default DESC
            // puts higher is_default values first within each code.
            DbDataTable table = Globals.SelectTable(string.Format(CultureInfo.InvariantCulture,
                @"SELECT menu_distributed_group.* FROM menu_distributed_group
            JOIN distribution_groups di ON di.id = menu_distributed_group.distribution_group_id
           WHERE menu_id = {0}
           ORDER BY di.code, menu_distributed_group.is_default DESC", Convert.ToInt64(record["ID"], CultureInfo.InvariantCulture)));

            table.ForeignKeyField = "MENU_ID";
            return table;
        }
    }
}
