/*
 * Maps a row of app_order_promotions: a promotion code applied to an order, with an optional
 * discount amount or percent, a barcode and a coupon code. Its two static helpers return composite
 * format strings that use the same index for each column. ID is at 0 and CouponCode at 6, so one
 * argument array fills either statement.
 */
using System;
using System.Text;
using QUAVORIX.Core.DataClasses;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    [Serializable, DbTable(OrderPromotionFields.TableName)]
    public class OrderPromotion : LocalDBClassBase
    {
        [DbField(OrderPromotionFields.ID, IsUniqueKeyMember = true)]
        public Int32 ID;

        [DbField(OrderPromotionFields.OrderId, Nullable = false, IsReferenceField = true)]
        public int OrderID;

        [DbField(OrderPromotionFields.PromotionCode, Nullable = false, IsReferenceField = true)]
        public string PromotionCode;

        /// <summary>
        /// Nullable on both the column and the field, so an unset amount or percent maps to null
        /// rather than zero.
        /// </summary>
        [DbField(OrderPromotionFields.DiscountAmount, Nullable = true)]
        public decimal? DiscountAmount;

        [DbField(OrderPromotionFields.DiscountPercent, Nullable = true)]
        public decimal? DiscountPercent;

        [DbField(OrderPromotionFields.Barcode, Nullable = true)]
        public string Barcode;

        [DbField(OrderPromotionFields.CouponCode, Nullable = true)]
        public string CouponCode;

        /// <summary>
        /// Update SQL command helper method
        /// </summary>
        /// <returns></returns>
        public static string GetUpdateSqlStatement()
        {
            // Doubled braces leave literal {n} placeholders. Whatever fills them is inserted as
            // is, so values must already be SQL literals, with NULL for a missing discount.
            var sb = new StringBuilder();
            sb.AppendFormat("UPDATE {0} ", OrderPromotionFields.TableName);
            sb.Append("SET ");
            sb.AppendFormat("{0} = {{1}}, ", OrderPromotionFields.OrderId);
            sb.AppendFormat("{0} = {{2}}, ", OrderPromotionFields.PromotionCode);
            sb.AppendFormat("{0} = {{3}}, ", OrderPromotionFields.DiscountAmount);
            sb.AppendFormat("{0} = {{4}}, ", OrderPromotionFields.DiscountPercent);
            sb.AppendFormat("{0} = {{5}}, ", OrderPromotionFields.Barcode);
            sb.AppendFormat("{0} = {{6}} ", OrderPromotionFields.CouponCode);
            // Index 0 picks the row by ID, so only that row is updated.
            sb.AppendFormat(" where {0} = {{0}}", OrderPromotionFields.ID);
            return sb.ToString();
        }

        /// <summary>
        /// Insert SQL command helper method
        /// </summary>
        /// <returns></returns>
        public static string GetInsertIntoSqlStatement()
        {
            // The column list and the VALUES list share one order, so placeholder n goes to the
            // nth column, ID included.
            var sb = new StringBuilder();
            sb.AppendFormat("INSERT INTO {0} (", OrderPromotionFields.TableName);
            sb.AppendFormat("{0}, ", OrderPromotionFields.ID);
            sb.AppendFormat("{0}, ", OrderPromotionFields.OrderId);
            sb.AppendFormat("{0}, ", OrderPromotionFields.PromotionCode);
            sb.AppendFormat("{0}, ", OrderPromotionFields.DiscountAmount);
            sb.AppendFormat("{0}, ", OrderPromotionFields.DiscountPercent);
            sb.AppendFormat("{0}, ", OrderPromotionFields.Barcode);
            sb.AppendFormat("{0} ", OrderPromotionFields.CouponCode);
            sb.Append(") ");
            sb.AppendFormat("values (");
            sb.Append("{0},");
            sb.Append("{1},");
            sb.Append("{2},");
            sb.Append("{3},");
            sb.Append("{4},");
            sb.Append("{5},");
            sb.Append("{6}");
            sb.Append(") ");
            
            return sb.ToString();
        }

    }
}
