using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before a payment is added.
    /// </summary>
    public delegate void BeforeAddPaymentEvent(DbPayment payment, ref bool discardPayment);
}
