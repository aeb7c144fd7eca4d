/*
 * Static helpers for editing per-status order settings in the admin. The two Build methods rebuild
 * a table so that it holds one record per configurable status. Existing rows matched on
 * change_status are kept, and missing ones are created. For new rows, the status list takes
 * defaults from the table cached by SaveDefaultOrderStatus, so that call must come first for those
 * defaults to apply. Compare checks two setting rows field by field, and GetStatusItemCombo fills
 * status pickers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Plugin.OrderAndDelivery.SharedClasses;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.OrderAndDelivery.Admin
{
    public class OrderStatusEntryAdmin : OrderStatusEntry
    {
        /// <summary>
        /// A new array is built on each get, so a caller changing it cannot alter what later
        /// callers receive; it holds three named statuses plus the raw codes 11, 12 and 13.
        /// </summary>
        public static int[] StatusesForbiddenToKillOrder
        {
            get
            {
                return new int[] { (int)OrderStatuses.Ready,
                                   (int)OrderStatuses.ServedToCustomer,
                                   (int)OrderStatuses.CancelingWaitingForAnswerAndExecuteChangeStatus,
                                   11,
                                   12,
                                   13 };
            }
        }

        /// <summary>
        /// Rebuilds the table in the order of OrderStatusesNames, leaving out the cancel-command
        /// status and any name whose code comes back negative; till_id is written on new rows only
        /// when tillId is given.
        /// </summary>
        public static void BuildOrderStatusList(DbDataTable table, int? tillId = null)
        {
            var newStatusRecords = new List<DbDataRecord>(OrderStatusesNames.Length);

            // Read once per call; each description becomes the code and description joined by a
            // space, so code 5 with description Late shows as "5 Late".
            var filters = Globals.SelectTable("select id, cast(code as varchar(20)) || ' ' || description as description from ond_order_filters");
            // New records get IDs -1, -2, -3 and so on within one call, so each is distinct.
            var nextId = -1;
            foreach (var statusName in OrderStatusesNames)
            {
                // this should not be shown as a config option
                if (statusName == OrderStatuses.ExecuteChangeStatusCommandCancelOrder.ToString())
                    continue;

                var statusCode = GetStatusCode(statusName);
                if (statusCode < 0)
                    continue;

                // A record already stored for this status is reused unchanged, so saved settings
                // survive the rebuild.
                var rec = table.GetRecordByFieldValue("change_status", statusCode);
                if (rec == null)
                {
                    rec = new DbDataRecord(table.DbTableName);
                    rec.ID = nextId--;

                    if (tillId != null)
                        rec["till_id"] = (int)tillId;

                    rec["change_status"] = statusCode;

                    // Null when SaveDefaultOrderStatus was never called or its table has no row
                    // for this status; then all three timeouts become 0 and filter_id stays unset.
                    var defaultOrderStatus = GetDefaultOrderStatus(statusCode);
                    if (defaultOrderStatus != null)
                    {
                        rec["blink_timeout"] = defaultOrderStatus["blink_timeout"];
                        rec["sound_timeout"] = defaultOrderStatus["sound_timeout"];
                        rec["kill_order_timeout"] = defaultOrderStatus["kill_order_timeout"];
                        rec["filter_id"] = defaultOrderStatus["filter_id"];

                        if (defaultOrderStatus["filter_id"] != DBNull.Value)
                        {
                            var filterId = SafeConvert.ToInt32(defaultOrderStatus["filter_id"]);
                            rec["filter_id_lookup"] = filters.GetRecordByID(filterId)["description"];
                        }
                    }
                    else
                    {
                        rec["blink_timeout"] = 0;
                        rec["sound_timeout"] = 0;
                        rec["kill_order_timeout"] = 0;
                    }

                    // The new record goes to Globals.InsertRecord only while the table reports no
                    // deleted records; otherwise it is just kept in the rebuilt list.
                    if (table.DeletedRecordCount == 0)
                        Globals.InsertRecord(ref rec, true);
                }

                newStatusRecords.Add(rec);
            }

            // Clearing and re-adding drops any record whose status is not in the rebuilt list.
            table.ClearRecords();
            newStatusRecords.ForEach(table.AddRecord);
        }

        /// <summary>
        /// Same rebuild as the status list, but with no till or defaults; new records get
        /// exclude_status 1 for Ready, ServedToCustomer and
        /// CancelingWaitingForAnswerAndExecuteChangeStatus, and 0 for every other status.
        /// </summary>
        public static void BuildExcludeStatusList(DbDataTable table)
        {
            var newStatusRecords = new List<DbDataRecord>(OrderStatusesNames.Length);
            var nextId = -1;
            foreach (var statusName in OrderStatusesNames)
            {
                // this should not be shown as a config option
                if (statusName == OrderStatuses.ExecuteChangeStatusCommandCancelOrder.ToString())
                    continue;

                var statusCode = GetStatusCode(statusName);
                if (statusCode < 0)
                    continue;

                var rec = table.GetRecordByFieldValue("change_status", statusCode);
                if (rec == null)
                {
                    rec = new DbDataRecord(table.DbTableName);
                    rec.ID = nextId--;
                    rec["change_status"] = statusCode;
                    var statusesExclude = new List<int>() { (int)OrderStatuses.Ready,
                                                            (int)OrderStatuses.ServedToCustomer,
                                                            (int)OrderStatuses.CancelingWaitingForAnswerAndExecuteChangeStatus};
                    rec["exclude_status"] = statusesExclude.Contains(statusCode) ? 1 : 0;

                    if (table.DeletedRecordCount == 0)
                        Globals.InsertRecord(ref rec, true);
                }

                newStatusRecords.Add(rec);
            }

            table.ClearRecords();
            newStatusRecords.ForEach(table.AddRecord);
        }

        /// <summary>
        /// Shared by all callers of this class; it stays null until SaveDefaultOrderStatus sets it.
        /// </summary>
        static DbDataTable DefaultOrderStatus;

        public static DbDataRecord GetDefaultOrderStatus(int statusCode)
        {
            return DefaultOrderStatus?.GetRecordByFieldValue("change_status", statusCode);
        }

        public static void SaveDefaultOrderStatus(DbDataTable defaultTable)
        {
            DefaultOrderStatus = defaultTable;
        }

        /// <summary>
        /// Returns the first nonzero text comparison among the three timeouts and filter_id, and 0
        /// only when all four are equal as text.
        /// </summary>
        public static int Compare(DbDataRecord x, DataRow y)
        {
            if (x["blink_timeout"].ToString().CompareTo(y["blink_timeout"].ToString()) != 0)
                return x["blink_timeout"].ToString().CompareTo(y["blink_timeout"].ToString());
            if (x["sound_timeout"].ToString().CompareTo(y["sound_timeout"].ToString()) != 0)
                return x["sound_timeout"].ToString().CompareTo(y["sound_timeout"].ToString());
            if (x["kill_order_timeout"].ToString().CompareTo(y["kill_order_timeout"].ToString()) != 0)
                return x["kill_order_timeout"].ToString().CompareTo(y["kill_order_timeout"].ToString());
            if (x["filter_id"].ToString().CompareTo(y["filter_id"].ToString()) != 0)
                return x["filter_id"].ToString().CompareTo(y["filter_id"].ToString());
            return 0;
        }

        /// <summary>
        /// Covers every enum value except the cancel-command status, in Enum.GetValues order, each
        /// with its integer value and translated name.
        /// </summary>
        internal static ComboItem[] GetStatusItemCombo()
        {
            var orders = Enum.GetValues(typeof(OrderStatuses)).OfType<OrderStatuses>().ToList();
            orders.Remove(OrderStatuses.ExecuteChangeStatusCommandCancelOrder);

            List<ComboItem> items = new List<ComboItem>();
            foreach(OrderStatuses v in orders)
            {
                items.Add(new ComboItem((int)v, Trl.TrlEnum(v)));
            }

            return items.ToArray();
        }

    }
}
