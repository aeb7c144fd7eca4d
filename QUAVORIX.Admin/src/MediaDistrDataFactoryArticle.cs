/*
 * Loads the article_distributed_group rows for the article whose ID the given record holds. It
 * sorts them by distribution group code, then by is_default descending, and sets ARTICLE_ID as the
 * table's ForeignKeyField.
 */
using System;
using System.Globalization;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
    public class MediaDistrDataFactoryArticle : IDataFactory
    {
        public DbDataTable LoadTable(DbDataRecord record)
        {
            // The record's ID is converted to long and formatted with the invariant culture before
            // it goes into the SQL text.
            DbDataTable table = Globals.SelectTable(string.Format(CultureInfo.InvariantCulture,
                @"SELECT article_distributed_group.* FROM article_distributed_group 
            JOIN distribution_groups di ON di.id = article_distributed_group.distribution_group_id
           WHERE article_id = {0}
           ORDER BY di.code, article_distributed_group.is_default DESC", Convert.ToInt64(record["ID"], CultureInfo.InvariantCulture)));

            table.ForeignKeyField = "ARTICLE_ID";
            return table;
        }
    }
}
