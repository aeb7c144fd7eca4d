/*
 * Carries the parameters of a snapshot request (database alias, shop and till codes, till date, a
 * checksum and per-table filter conditions) and lets one request be copied from another.
 */
using System;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Server
{
    [Serializable]
    public class SnapshotRequest
    {
        public List<TableSnapshotFilter> Filters = new List<TableSnapshotFilter>();

        public SnapshotRequest()
        {
            // Defaults to the local time now with its kind set to Unspecified.
            TillDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            BitmapsChecksum = -1;
        }

        public SnapshotRequest(SnapshotRequest requestBase)
            : this()
        {
            DbAlias = requestBase.DbAlias;
            ShopCode = requestBase.ShopCode;
            TillCode = requestBase.TillCode;
            TillDate = requestBase.TillDate;
            BitmapsChecksum = requestBase.BitmapsChecksum;
            // The copy gets its own list, so adding filters leaves the source alone, but the
            // TableSnapshotFilter objects are shared.
            Filters = new List<TableSnapshotFilter>(requestBase.Filters);
        }
        
        public string DbAlias { get; set; }
        public string ShopCode { get; set; }
        public string TillCode { get; set; }

        public DateTime TillDate { get; set; }

        public long BitmapsChecksum { get; set; }
    }

    [Serializable]
    public class TableSnapshotFilter
    {
        public string TableName { get; set; }
        public string FilterCondition { get; set; }

        public TableSnapshotFilter() { }

        public TableSnapshotFilter(string tableName, string condition)
        {
            // Only this constructor lower-cases the table name; the setter keeps any casing.
            TableName = tableName.ToLower();
            FilterCondition = condition;
        }        
    }
}
