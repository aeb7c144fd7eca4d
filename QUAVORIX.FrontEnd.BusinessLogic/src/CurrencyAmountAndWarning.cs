/*
 * Tracks the contents of a shop drawer, with a warning threshold beside each counter.
 * ShopDrawerContent holds the cash, voucher, cheque and credit card totals, plus a dictionary of
 * per-currency entries keyed by int. GlobalCashCounter adds the Amount of every currency entry to
 * CashCounter.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class CurrencyAmountAndWarning
    {
        public string Description;
        public decimal CurrencyAmount;
        public decimal Amount;
        public decimal WarningAmount;

        /// <summary>
        /// CurrencyAmount is set to 0 here, and Amount keeps its default of 0 until a caller fills
        /// it.
        /// </summary>
        public CurrencyAmountAndWarning(decimal warningAmount, string description)
        {
            CurrencyAmount = 0;
            WarningAmount = warningAmount;
            Description = description;
        }
    }

    public class ShopDrawerContent
    {
        public decimal WarningGlobalCash;
        public decimal CashCounter;
        public decimal WarningAmountCash;
        public decimal VoucherCounter;
        public decimal WarningAmountVoucher;

        public System.Collections.Generic.Dictionary<int, CurrencyAmountAndWarning> CurrencyCounter;
        public decimal ChequeCounter;
        public decimal WarningAmountCheque;
        public decimal CreditCardCounter;
        public decimal WarningAmountCreditCard;

        /// <summary>
        /// Sums Amount, not CurrencyAmount, so CurrencyCounter must be set before this is read. For
        /// example, CashCounter 100 with two currencies of Amount 20 and 30 gives 150.
        /// </summary>
        public decimal GlobalCashCounter
        {
            get
            {
                decimal tot = 0;

                foreach (CurrencyAmountAndWarning currency in CurrencyCounter.Values)
                {
                    tot += currency.Amount;
                }

                return CashCounter + tot;
            }
        }

    }
}
