/*
 * Holds dated, per-shop schedules of price-level fallback configurations and applies them.
 * ManageScheduledPricelevelFallbackModifications selects the schedules in force on a bookkeeping
 * date and picks the one that started last. For each price level in that schedule's
 * REST_FR_PLFALLBACKCONFIGS rows, it replaces the existing pricelevel_fallbacks rows with those
 * configs, then deletes the schedule if every row succeeded.
 * PurgeExpiredScheduledPriceLevelFallbackModifications separately deletes schedules whose TO_DAY
 * is already past.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.BrareVik.Frontend
{
    [DbTable("REST_FR_PLFALLBACKSCHEDULING")]
    public class DbPricelevelFallbackScheduling : LocalDBClassBase
    {
        public const string TblName = "REST_FR_PLFALLBACKSCHEDULING";
        public const string FldNameId = "ID";
        [DbField("ID")]
        public int Id;
        public const string FldNameShopId = "SHOP_ID";
        [DbField("SHOP_ID")]
        public int ShopId;
        public const string FldNameFromDay = "FROM_DAY";
        [DbField("FROM_DAY")]
        public DateTime FromDay;
        public const string FldNameToDay = "TO_DAY";
        [DbField("TO_DAY")]
        public DateTime ToDay;

        /// <summary>
        /// Dates go through ToShortDateString, so their format follows the current culture.
        /// </summary>
        public override string ToString()
        {
            return "ID: " + Id + " SHOP_ID: " + ShopId + " FROM_DAY: " + FromDay.ToShortDateString() + " TO_DAY: " + ToDay.ToShortDateString();
        }

        /// <summary>
        /// With onlyDefinitive true the TO_DAY &gt;= clause is left out, so only open-ended
        /// schedules (TO_DAY null) qualify; otherwise schedules ending on or after BookkeepingDate
        /// qualify too.
        /// </summary>
        public static void ManageScheduledPricelevelFallbackModifications(DateTime BookkeepingDate, bool onlyDefinitive, IDataAccess DbAccess)
        {
            // Get all the scheduled pricelevel fallbacks configurations that are "valid" for the current bookkeeping date (not expired and already started)
            DateTime MaximumDate = new DateTime(2222, 12, 31);
            // COALESCE gives open-ended schedules MaximumDate as their end, so they sort after
            // dated schedules with the same FROM_DAY. Example with bookkeeping day 10 and
            // onlyDefinitive false: days 1–5 is excluded, while days 1–20 and day 8 with no end
            // both qualify.
            string Where = String.Format("WHERE " +
                                         "  FROM_DAY <= {0} " +
                                         "  AND (TO_DAY IS NULL {1}) " +
                                         "ORDER BY FROM_DAY, COALESCE(TO_DAY, {2})", 
                                SqlHelper.TO_DATE(BookkeepingDate),
                                (onlyDefinitive ? "" : "OR TO_DAY >= " + SqlHelper.TO_DATE(BookkeepingDate)), 
                                SqlHelper.TO_DATE(MaximumDate));
            DbPricelevelFallbackScheduling[] AllFallbackSchedulings = DataMgr.SelectRecords<DbPricelevelFallbackScheduling>(DbAccess, Where);

            StringCollection schedulingIdsToBeDeleted = new StringCollection();
            DbPricelevelFallbackScheduling FallbackSchedulingToBeApplied = null;
            if (AllFallbackSchedulings != null)
            {
                // Walks the sorted rows backwards and keeps a row only if its FromDay is strictly
                // later, so on a FromDay tie the row sorted last wins. Example: [1–5, 8–20,
                // 8–open] gives 8–open first; 8–20 does not replace it because 8 is not later than
                // 8.
                for (int i = AllFallbackSchedulings.Length - 1; i >= 0; i--)
                {
                    schedulingIdsToBeDeleted.Add(AllFallbackSchedulings[i].Id.ToString());

                    if (FallbackSchedulingToBeApplied == null || FallbackSchedulingToBeApplied.FromDay < AllFallbackSchedulings[i].FromDay)
                    {
                        FallbackSchedulingToBeApplied = AllFallbackSchedulings[i];
                    }
                }
            }

            // apply the pricelevel fallbacks configuration with the highest FROM_DAY value
            if (FallbackSchedulingToBeApplied != null)
            {
                Trace.Log("BrareVik Scheduled Pricelevel Fallbacks: Applying configuration: " + FallbackSchedulingToBeApplied);
                // Sorting by PRICELEVEL_ID keeps all rows of one price level together, which the
                // lastConfig check below relies on.
                Where = String.Format("WHERE RESTFRPLFALLBACKSCHEDULING_ID = {0} ORDER BY PRICELEVEL_ID, PRIORITY, ALT_PRICELEVEL_ID", FallbackSchedulingToBeApplied.Id);
                DbPricelevelFallbackConfig[] PricelevelFallbackConfigs = DataMgr.SelectRecords<DbPricelevelFallbackConfig>(DbAccess, Where);

                // Determina la lista di pricelevel_ids da aggiornare
                List<int> lstPricelevelIds = new List<int>();
                foreach (DbPricelevelFallbackConfig pricelevelFallback in PricelevelFallbackConfigs)
                {
                    if (!lstPricelevelIds.Contains(pricelevelFallback.PricelevelId))
                        lstPricelevelIds.Add(pricelevelFallback.PricelevelId);
                }

                DbPricelevelFallback[] plFallbacks = DataMgr.SelectRecords<DbPricelevelFallback>(DbAccess, "ORDER BY pricelevel_id");
                List<int> availablePricelevelIds = new List<int>();
                foreach (DbPricelevelFallback currentPricelevelFallback in plFallbacks)
                {
                    if (!availablePricelevelIds.Contains(currentPricelevelFallback.PricelevelId))
                        availablePricelevelIds.Add(currentPricelevelFallback.PricelevelId);
                }

                // Every config here was selected by one scheduling id, so this list ends up
                // holding at most that one id.
                List<int> schedulingIdsApplied = new List<int>();
                DbPricelevelFallbackConfig lastConfig = null; // because the data is ordered by pricelevel_id, this is used to determine wether the record is about to be applied to another pricelevel
                foreach (DbPricelevelFallbackConfig pricelevelFallback in PricelevelFallbackConfigs)
                {
                    try
                    {
                        // The null test is needed because the catch block below sets this list to
                        // null.
                        if (schedulingIdsApplied != null && !schedulingIdsApplied.Contains(pricelevelFallback.FallbackSchedulingId))
                            schedulingIdsApplied.Add(pricelevelFallback.FallbackSchedulingId);

                        // The first row of each price level deletes that level's existing
                        // fallbacks; the rows that follow only insert. Example: (PL 1, alt 3), (PL
                        // 1, alt 4), (PL 2, alt 5) give delete 1, insert, insert, delete 2,
                        // insert. lastConfig changes only after the delete succeeds, so if the
                        // delete throws, the next row of the same level tries it again.
                        if (lastConfig == null || pricelevelFallback.PricelevelId != lastConfig.PricelevelId)
                        {
                            // because with this code we're applying a "full-replace" on the configuration, we're deleting the old one, then replacing it!
                            Where = String.Format("DELETE FROM pricelevel_fallbacks WHERE pricelevel_id = {0}", pricelevelFallback.PricelevelId);
                            DataMgr.ExecuteSql(DbAccess, Where);

                            lastConfig = pricelevelFallback;
                        }

                        // ShopId comes from the chosen schedule, not from the config row.
                        DataMgr.InsertRecord(DbAccess, new DbPricelevelFallback()
                        {
                            AltPricelevelId = pricelevelFallback.AlternativePricelevelId,
                            PricelevelId = pricelevelFallback.PricelevelId,
                            Priority = pricelevelFallback.Priority,
                            ShopId = FallbackSchedulingToBeApplied.ShopId
                        }, false);
                    }
                    catch (Exception x)
                    {
                        // A failure does not stop the loop: the remaining rows and price levels
                        // are still processed.
                        Trace.LogException(x, "BrareVik Scheduled Pricelevel Fallbacks: Could not apply configuration: " + pricelevelFallback + " [trying to apply others]");
                        schedulingIdsApplied = null; // This is used to make sure that none gets deleted if not all were applied correctly
                    }
                }

                // Schedules are deleted only when every config row was applied. After any failure
                // the schedule stays in place and can be selected again by a later call.
                if (schedulingIdsApplied != null)
                {
                    foreach (int schedulingIdApplied in schedulingIdsApplied)
                    {
                        Where = string.Format("DELETE FROM REST_FR_PLFALLBACKSCHEDULING WHERE id = {0}", schedulingIdApplied);
                        DataMgr.ExecuteSql(DbAccess, Where);
                    }
                }

                // This message is logged even when some rows failed.
                Trace.Log("BrareVik Scheduled Pricelevel Fallbacks: configuration applied.");
            }
        }

        /// <summary>
        /// E' mandatorio che questa funzione sia chiamata al termine della procedura di chiusura del giorno.
        /// La pulizia deve essere eseguita in una seconda fase e NON all'interno della transazione di chiusura,
        /// in modo da non causare inconsistenze.
        /// </summary>
        public static void PurgeExpiredScheduledPriceLevelFallbackModifications(DateTime BookkeepingDate, IDataAccess DbAccess)
        {
            // A null TO_DAY never satisfies TO_DAY < date in SQL, so open-ended schedules are
            // never purged; a schedule that ends on BookkeepingDate itself is kept.
            string query = "DELETE FROM REST_FR_PLFALLBACKSCHEDULING WHERE TO_DAY < " + SqlHelper.TO_DATE(BookkeepingDate);
            // cnt, the value ExecuteSql returns, is used only to decide whether to log.
            int cnt = DataMgr.ExecuteSql(DbAccess, query);
            if (cnt > 0)
            {
                Trace.Log("BrareVik Scheduled Pricelevel Fallbacks: " + cnt + " scheduled pricelevel fallbacks configurations expired before than " + BookkeepingDate.ToShortDateString() + " deleted from database!");
            }
        }
    }
}
