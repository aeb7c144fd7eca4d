using QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts;
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments
{
    /// <summary>
    /// Dispose clears the amount and the card fields so the next payment input starts empty.
    /// </summary>
    public class PaymentInputContext : InputContextBase, System.IDisposable
    {
        public decimal? Amount { get; set; }
        public int? CreditCardCode { get; set; }
        public string CardNumber { get; set; }
        

        public void Dispose()
        {
            Amount = null;
            CreditCardCode = null;
            CardNumber = null;
        }
    }
}
