using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.Promotion.Interop
{
        /// <summary>
        /// One action of a promotion, with its own amounts, the optional discount it drives, and
        /// the items it frees, offers or activates.
        /// </summary>
        public class TmpPromotionAction
        {
                readonly IPromotionAdapter _adapter;

                public TmpPromotion Owner;

                //Promozione per la singola action
                public decimal PromotionAmount;
                public decimal PluginAmount;
                public decimal PromotionOfferedAmount;
                public decimal PromotionAutomaticAmount;
                public decimal? VoucherPromotionValue;
                //Promozione già incluse nel decimal PromotionAmount
                public decimal PromotionDiscount
                {
                        get
                        {
                                if (this.Discount == null)
                                        return 0;
                                // Include Total Discount from already added discount
                                // and the new eventual Discount that can be added
                                // To get the precise value excluding current value
                                // subract Discount.TotalDiscount - Discount.UnitDiscount
                                return this.Discount.TotalDiscount;
                        }
                }

                public IDiscount Discount;
                public readonly DbPromotionAction Action;
                public DbPromotionSimpleAction SimpleAction;
                public List<TmpPromoItem> FreeItems;
                public List<TmpPromoItem> OfferedItems;
                public readonly List<TmpPromoItem> ActivatedItems;
                public Dictionary<string, object> PluginValues = new Dictionary<string, object>();

                public TmpPromotionAction(IPromotionAdapter adapter, DbPromotionAction action, TmpPromotion owner)
                {
                        this._adapter = adapter;
                        this.Action = action;
                        this.Owner = owner;
                        this.ActivatedItems = new List<TmpPromoItem>();
                }

                /// <summary>
                /// Sets Discount.UnitDiscount from the discountable amount and quantity, and does
                /// nothing without a Discount. A Discount.Quantity of 0 throws
                /// DivideByZeroException. Example: if CalculateDiscountAmount returns 9 and
                /// Quantity is 3, the unit discount is 3 before rounding.
                /// </summary>
                public void CalculateDiscount(decimal discountableAmount, decimal discountableQuantity)
                {
                        if (this.Discount == null)
                                return;

                        var amount = this.Discount.CalculateDiscountAmount(_adapter.GetBLObj(), discountableAmount, discountableQuantity, _adapter.Round);
                        var unitDiscount = amount / (this.Discount.Quantity);
                        unitDiscount = _adapter.Round(unitDiscount);       // E' necessario arrotondare il valore di unitDiscount per evitare che dopo la moltiplicazione Discount+TotalPrice non corrisponda al CalculatedTotalPrice, creando una discrepanza tra il valore calcolato ed il valore del messaggio. This impact how the discount is calculated everywhere
                        if (Math.Abs(unitDiscount * this.Discount.Quantity) > this.Discount.MaxDiscount)
                                unitDiscount = Util.Round(this.Discount.MaxDiscount / Math.Abs(this.Discount.Quantity), _adapter.GetRoundFactor(), Util.RoundingMethod.Down) * Math.Sign(unitDiscount);

                        this.Discount.UnitDiscount = unitDiscount;

                        //Force BL-value for the discountable amount and quantity to be sure this value can be reused
                        this.Discount.ForcedDiscountableAmount = discountableAmount;
                        this.Discount.ForcedDiscountableQuantity = discountableQuantity;
                }
        }
}
