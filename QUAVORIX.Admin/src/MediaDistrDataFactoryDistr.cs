/*
 * Loads the distribution_groups_media rows for the distribution group whose ID the given record
 * holds, and sets DISTRIBUTION_GROUP_ID as ForeignKeyField.
 */
using System;
using System.Globalization;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
    public class MediaDistrDataFactoryDistr : IDataFactory
    {
        public DbDataTable LoadTable(DbDataRecord record)
        {
            // The query has no ORDER BY, so the row order is whatever the database returns.
            DbDataTable table = Globals.SelectTable(string.Format(CultureInfo.InvariantCulture,
                @"SELECT distribution_groups_media.* FROM distribution_groups_media
           WHERE distribution_groups_media.distribution_group_id = {0}", Convert.ToInt64(record["ID"], CultureInfo.InvariantCulture)));

            table.ForeignKeyField = "DISTRIBUTION_GROUP_ID";
            return table;
        }
    }
}
