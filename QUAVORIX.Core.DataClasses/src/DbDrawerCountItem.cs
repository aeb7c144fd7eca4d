/*
 * Represents one line of a drawer count, stored in drawer_count_items and linked to its count
 * through DrawerCountID. The CountType enum gives each line its kind. Equals and GetHashCode treat
 * two lines as the same when their type and their count, credit-card, currency and voucher ids
 * match, whatever their amounts or parent count. The old quantities and values, description,
 * manual flag and currency details have no column binding.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [DbTable("drawer_count_items")]
    [SerializationMap("DbDrawerCountItem-27baee23-580c-4796-9324-8bfdc34c183e")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrawerCountItem")]
    public class DbDrawerCountItem : LocalDBClassBase
    {
        /// <summary>
        /// The numbers are not in declaration order and have gaps: Currencies is 8 but is listed
        /// before CreditCards at 3, and 2, 6 and 7 are not used. Type is stored through count_type
        /// as this number, so changing a value changes the meaning of rows already stored.
        /// </summary>
        [SerializationMap("DbDrawerCountItem+CountType-d0322454-08ff-4dbb-bb30-6bd431d0c525")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrawerCountItem+CountType")]
        public enum CountType
        {
            CustomValue = -1, 
            TotalDrawer = 0,
            NotesCoins= 1,
            Currencies = 8,
            CreditCards = 3,
            Vouchers = 4,
            Cheques = 5,
            Avance = 9,
            BrareVik_AvanceCash = 10,
            CCStand = 11,
            CashEquivalent = 12,
            Credit = 13,
            Expense = 14,
            Money = 15,
            Money2 = 16,
            Payment = 17,
            Payment2 = 18,
            /// <summary>
            /// The names from here on are aliases that share a number with an earlier member. For
            /// an aliased value, Enum.ToString may return any one of the names that share it.
            /// </summary>
            CustomDrawerCountValue = CustomValue,
            DrawerTotal = TotalDrawer,
            Total = TotalDrawer,
            Drawer = TotalDrawer,
            Notes = NotesCoins,
            Note = NotesCoins,
            DrawerCountNote = NotesCoins,
            Cash = NotesCoins,
            Currency = Currencies,
            DrawerCountCurrency = Currencies,
            Card = CreditCards,
            CreditCard = CreditCards,
            DrawerCountCreditCard = CreditCards,
            Voucher = Vouchers,
            DrawerCountVoucher = Vouchers,
            Cheque = Cheques,
            DrawerCountCheque = Cheques
        }

        [DbField("id")]
        public int ID;

        [DbField("drawer_count_id", IsReferenceField = true)]
        public int DrawerCountID;

        [DbField("count_type")]
        public CountType Type;

        [DbField("count_ident", Nullable = true, NullValue = 0)]
        public int CountID;

        [DbField("voucher_id", Nullable = true, NullValue = 0)]
        public int VoucherID;

        [DbField("credit_card_id", Nullable = true, NullValue = 0)]
        public int CreditCardID;

        [DbField("currency_id", Nullable = true, NullValue = 0)]
        public int CurrencyID;

        [DbField("quantity")]
        public decimal NewQuantity;
        public decimal OldQuantity;

        [DbField("value")]
        public decimal NewValue;
        public decimal OldValue;

        public decimal CurrencyValue;

        /// <summary>
        /// Nullable decimal, so unlike the other amounts it can hold no value at all.
        /// </summary>
        [DbField("currency_difference")]
        public decimal? CurrencyDifference;

        public string Description = "";

        public bool IsManual = false;

        /// <summary>
        /// Starts as an empty list on each instance, so it is never null unless a caller assigns
        /// null.
        /// </summary>
        public List<DbDrawerCountItemsCurrencies> CurrenciesDetails = new List<DbDrawerCountItemsCurrencies>();

        /// <summary>
        /// Returns false for null or any object that is not a DbDrawerCountItem. ID, DrawerCountID,
        /// the quantities and the values are not compared, so matching lines from different drawer
        /// counts compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as DbDrawerCountItem;
            if (other != null)
            {
                if (other.Type != Type)
                    return false;
                if (other.CountID != CountID)
                    return false;
                if (other.CreditCardID != CreditCardID)
                    return false;
                if (other.CurrencyID != CurrencyID)
                    return false;
                if (other.VoucherID != VoucherID)
                    return false;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Hashes the same fields that Equals compares, so equal items hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Worked example: Type Currencies (8) with CurrencyID 2 and the other ids 0 goes
                // 8, 248, 7688, 238330, 7388230. Unchecked lets large products wrap around instead
                // of throwing in a checked context.
                int hash = (int)Type;
                hash = hash * 31 + CountID;
                hash = hash * 31 + CreditCardID;
                hash = hash * 31 + CurrencyID;
                hash = hash * 31 + VoucherID;
                return hash;
            }
        }
    }
}
