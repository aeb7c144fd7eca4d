using QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts;
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments
{
    /// <summary>
    /// Dispose clears only the card fields, so Amount is left as it was.
    /// </summary>
    public class PaymentInputContext : InputContextBase, System.IDisposable
    {
        public decimal? Amount { get; set; }
        public int? CreditCardCode { get; set; }
        public string CardNumber { get; set; }
        

        public void Dispose()
        {
            CreditCardCode = null;
            CardNumber = null;
        }
    }
}
