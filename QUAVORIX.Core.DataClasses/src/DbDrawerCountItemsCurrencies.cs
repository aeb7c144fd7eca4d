/*
 * Represents one currency detail row in drawer_count_items_curr, linked to a DbDrawerCountItem
 * through DrawerCountItemID. Equality and hashing depend only on that link and CountID.
 */
using System;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [DbTable("drawer_count_items_curr")]
    [SerializationMap("DbDrawerCountItemsCurrencies-65ffb1ea-6bd7-4312-a755-623cf49d3b42")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrawerCountItemsCurrencies")]
    public class DbDrawerCountItemsCurrencies : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("drawer_count_items_id", IsReferenceField = true)]
        public int DrawerCountItemID;

        [DbField("count_ident", Nullable = true, NullValue = 0)]
        public int CountID;

        [DbField("quantity")]
        public decimal NewQuantity;
        public decimal OldQuantity;

        [DbField("value")]
        public decimal NewValue;
        public decimal OldValue;

        /// <summary>
        /// Returns false for null or any other type. Two details are equal when they share
        /// DrawerCountItemID and CountID, even if their ID, quantities or values differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as DbDrawerCountItemsCurrencies;
            if (other != null)
            {
                if (other.DrawerCountItemID != DrawerCountItemID)
                    return false;
                if (other.CountID != CountID)
                    return false;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the parent item and CountID, the same fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            // Example: DrawerCountItemID 5 and CountID 3 give 1985 XOR 3, which is 1986.
            return unchecked(DrawerCountItemID * 397) ^ CountID;
        }
    }
}
