/*
 * Keeps article and menu swap pairs symmetrical. For each swap row attached to a record,
 * MirrorItem writes the reverse row, updating it if RecordExists finds it and inserting it
 * otherwise. DeleteOrphanRecords and DeleteDisabledRecords remove rows whose reverse is gone or
 * whose record has CAN_SWAP off, logging each failed delete and carrying on.
 */
using System;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.StandardForms.SwapManager
{
    public static class SwapManager
    {
        public static void MirrorItem(DbDataRecord record, SwapType swapType)
        {
            // These three names select the table and key columns; any type other than Article is
            // treated as Menu here.
            string mirrorTbl = swapType == SwapType.Article ? "ARTICLE_SWAPS" : "MENU_SWAPS";
            string tblIdentifier = swapType == SwapType.Article ? "ARTICLE_ID" : "MENU_ID";
            string tblSwapIdentifier = swapType == SwapType.Article ? "SWAP_ARTICLE_ID" : "SWAP_MENU_ID";

            DbDataTable table = record.GetTable(mirrorTbl);

            for (var i = 0; i < table.RecordCount; i++)
            {
                // Swaps the pair: if record 5 holds a row with SWAP_ARTICLE_ID 9, the mirror gets
                // ARTICLE_ID 9 and SWAP_ARTICLE_ID 5; a record without an ID field puts -1 on the
                // swap side.
                var mirrorRecord = new DbDataRecord(mirrorTbl)
                {
                    [tblIdentifier] = table.GetRecord(i)[tblSwapIdentifier],
                    [tblSwapIdentifier] = record.FieldPresent("ID") ? record.ID : -1
                };

                try
                {
                    // Both key fields must be set before this lookup, which matches on them; the
                    // result, an ID or -1, also decides update versus insert.
                    mirrorRecord.ID = RecordExists(swapType, mirrorRecord);

                    if (mirrorRecord.ID > 0)
                        Globals.UpdateRecord(ref mirrorRecord);
                    else
                        Globals.InsertRecord(ref mirrorRecord, true);
                }
                catch (DbHelper.DbException de)
                {
                    // A NoValue error is ignored so the remaining rows are still mirrored; any
                    // other error propagates.
                    if (de.ErrorType != DbHelper.DbException.ErrorTypes.NoValue)
                        throw;
                }
                catch (System.ServiceModel.FaultException<DbHelper.DbFaultException> sf)
                {
                    // The same rule, applied to errors that arrive as a service fault by wrapping
                    // its detail in a DbException.
                    if (new DbHelper.DbException(sf.Detail).ErrorType != DbHelper.DbException.ErrorTypes.NoValue)
                        throw;
                }
            }
        }

        public static void DeleteOrphanRecords(SwapType swapType, DbDataRecord record)
        {
            DbDataTable orphans = null;

            switch (swapType)
            {
                case SwapType.Article:
                    orphans = new SwapArticle().GetOrphans(record);
                    break;
                case SwapType.Menu:
                    orphans = new SwapMenu().GetOrphans(record);
                    break;
            }

            // A swap type with no matching case leaves orphans null, and nothing is deleted.
            if (orphans == null) return;

            for (var i = 0; i < orphans.RecordCount; i++)
                try
                {
                    Globals.DeleteRecord(orphans.GetRecord(i));
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                }
        }

        public static void DeleteDisabledRecords(SwapType swapType, DbDataRecord record)
        {
            // Continues only when CAN_SWAP converts to false, then deletes the rows GetDisabled
            // returns.
            if (Utilities.SafeConvert.ToBoolean(record["CAN_SWAP"])) return;

            DbDataTable disabled = null;

            switch (swapType)
            {
                case SwapType.Article:
                    disabled = new SwapFactory().GetInstance(SwapType.Article).GetDisabled(record);
                    break;
                case SwapType.Menu:
                    disabled = new SwapFactory().GetInstance(SwapType.Menu).GetDisabled(record);
                    break;
            }

            if (disabled == null) return;

            for (var i = 0; i < disabled.RecordCount; i++)
                try
                {
                    Globals.DeleteRecord(disabled.GetRecord(i));
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                }
        }

        private static int RecordExists(SwapType swapType, DbDataRecord mirrorRecord)
        {
            DbDataRecord ddr = null;
            switch (swapType)
            {
                case SwapType.Article:
                    ddr = new SwapFactory().GetInstance(SwapType.Article).GetRecord(mirrorRecord);
                    break;
                case SwapType.Menu:
                    ddr = new SwapFactory().GetInstance(SwapType.Menu).GetRecord(mirrorRecord);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(swapType), swapType, null);
            }

            // A missing record gives null, which fails the comparison and yields -1, as does an ID
            // of 0 or less.
            return ddr?.ID > 0 ? ddr.ID : -1;
        }
    }
}
