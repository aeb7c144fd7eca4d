/*
 * Immutable set of web deposit settings whose get-only properties can be assigned only in the
 * constructors. The full constructor fills every value. The one-argument form sets only IsEnabled,
 * leaving ids and percent at 0, the flags false and the delete-order value at its enum default.
 * The parameterless form leaves everything at its default.
 */
using System;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public class WebDepositParameters
    {
        public int ArticleId { get; }
        public int PaymentId { get; }
        public Decimal PercentAmount { get; }
        public Boolean IsMandatory { get; }
        public Boolean IsModifiable { get; }
        public Boolean IsEnabled { get; }
        public DepositDeleteOrderEnum DepositDeleteOrder { get; }

        public WebDepositParameters() { }

        public WebDepositParameters(Boolean isEnabled, int articleId, int paymentId, decimal percentAmount, bool isMandatory, bool isModifiable, DepositDeleteOrderEnum depositDeleteOrder)
        {
            IsEnabled = isEnabled;
            ArticleId = articleId;
            PaymentId = paymentId;
            PercentAmount = percentAmount;
            IsMandatory = isMandatory;
            IsModifiable = isModifiable;
            DepositDeleteOrder = depositDeleteOrder;
        }

        public WebDepositParameters(Boolean isEnabled)
        {
            IsEnabled = isEnabled;
        }
    }
}
