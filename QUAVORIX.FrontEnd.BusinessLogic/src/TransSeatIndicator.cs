/*
 * Marks a seat in a transaction and describes it as a numbered seat when its seat number is an
 * integer. SeatComparer orders items by seat number, except that automatic items are ordered by
 * positioning, and breaks ties by original index, creation time and finally hash code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransSeatIndicator : TransItem
    {
        public TransSeatIndicator()
        {
            ItemType=TransItem.ItemTypes.TransSeatIndicator;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so the item type is set here as well.
        /// </summary>
        public TransSeatIndicator(int itemID,int tillID,DbOperator dbOperator,int creationTillID,string seatNumber)
        {
            Init(itemID,tillID,dbOperator,creationTillID);
            ItemType=TransItem.ItemTypes.TransSeatIndicator;
            SeatNumber= seatNumber;
        }

        public override string GetDescription(BLogic bl)
        {
            // TryParse normalizes the number, so "03" is shown as Seat 3; a non-numeric seat
            // number is shown as stored.
            if(Int32.TryParse(SeatNumber,out int num))
                return Trl.T("Seat {0}", num);
            else
                return SeatNumber;
        }

        public class SeatComparer : IComparer<TransItem>
        {
            public int Compare(TransItem itemX, TransItem itemY)
            {
                int result;

                // Only articles and menus contribute a seat number; other items compare as the
                // empty string, which sorts before any non-empty seat under ordinal comparison.
                string seatNumberX = string.Empty;
                if (itemX is TransArticle || itemX is TransMenu)
                {
                    seatNumberX = itemX.SeatNumber;
                }

                string seatNumberY = string.Empty;
                if (itemY is TransArticle || itemY is TransMenu)
                {
                    seatNumberY = itemY.SeatNumber;
                }

                // If either item is automatic, seat numbers are ignored and the numeric
                // Positioning values are subtracted instead.
                if (itemX.Entered == TransItem.EnterMode.Automatic || itemY.Entered == TransItem.EnterMode.Automatic)
                {
                    result = Convert.ToInt32(itemX.Positioning) - Convert.ToInt32(itemY.Positioning);
                }
                else
                {
                    result = string.Compare(seatNumberX, seatNumberY, StringComparison.OrdinalIgnoreCase);
                }

                // The original index decides only when both items have one.
                if (result == 0 && itemX.OriginalIndex != null && itemY.OriginalIndex != null)
                {
                    result = itemX.OriginalIndex.Value - itemY.OriginalIndex.Value;
                }

                if (result == 0)
                {
                    result = itemX.CreationTimestamp.CompareTo(itemY.CreationTimestamp);
                }

                if (result==0)
                {
                    // Final tie-break on hash codes gives a stable order; the comparison keeps
                    // the right sign even for far-apart hash codes.
                    result = itemX.GetHashCode().CompareTo(itemY.GetHashCode());
                }

                return result;
            }
        }
    }
}
