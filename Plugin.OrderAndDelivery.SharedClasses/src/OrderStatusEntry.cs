/*
 * Maps an ond_change_status_effects row that gives blink, sound and kill-order timeouts for a
 * status code, optionally scoped by filter, shop and till ids. Status and Filter are extra
 * properties without DbField attributes. GetStatusCode turns a status name into its OrderStatuses
 * value. Equals and IsContained let an entry be found in a collection by value instead of by
 * reference.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [DbTable("ond_change_status_effects")]
    public class OrderStatusEntry : LocalDBClassBase
    {
        [DbField("id")]
        public Int32 ID;

        [DbField("change_status")]
        public Int32 StatusCode;

        [DbField("blink_timeout")]
        public Int32 TimeoutBlink;

        [DbField("sound_timeout")]
        public Int32 TimeoutSound;

        [DbField("kill_order_timeout")]
        public Int32 TimeoutKillOrder;

        [DbField("filter_id")]
        public int? FilterID;

        [DbField("shop_id")]
        public int? ShopID;

        [DbField("till_id")]
        public int? TillID;

        /// <summary>
        /// These carry no DbField attribute, unlike the columns above.
        /// </summary>
        public String Status { get; set; }
        public DbOrderFilter Filter { get; set; }


        protected static string[] OrderStatusesNames { get { return Enum.GetNames(typeof(OrderStatuses)); } }
        /// <summary>
        /// Returns -1 when the name does not parse. This TryParse overload is case-sensitive and
        /// also accepts numeric strings, so "3" yields 3 even when no member has that value.
        /// </summary>
        public static Int32 GetStatusCode(string statusName)
        {
            OrderStatuses codeStatus;
            Int32 code = -1;
            if (Enum.TryParse(statusName, out codeStatus))
                code = (Int32)codeStatus;
            return code;
        }


        
   
        /// <summary>
        /// Value equality over the status code, the three timeouts and FilterID. ID, ShopID and
        /// TillID are ignored, so two rows for different shops with the same settings compare
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            OrderStatusEntry statusEntry = obj as OrderStatusEntry;
            if (statusEntry != null &&
                this.StatusCode == statusEntry.StatusCode &&
                 this.TimeoutBlink == statusEntry.TimeoutBlink &&
                 this.TimeoutSound == statusEntry.TimeoutSound &&
                 this.TimeoutKillOrder == statusEntry.TimeoutKillOrder &&
                 this.FilterID == statusEntry.FilterID)
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            // Uses only fields that Equals compares, so equal entries share a hash. Shift binds
            // tighter than ^, so this is (StatusCode << 16) ^ (TimeoutBlink ^ TimeoutSound ^
            // TimeoutKillOrder).
            return StatusCode << 16 ^ (TimeoutBlink ^ TimeoutSound ^ TimeoutKillOrder);
        }

        /// <summary>
        /// A linear scan using Equals; a null sequence gives false.
        /// </summary>
        public bool IsContained(IEnumerable<OrderStatusEntry> lose)
        {
            if (lose != null)
            {
                foreach (var item in lose)
                {
                    if (this.Equals(item))
                        return true;
                }
            }
            return false;
        }
    }
}
