/*
 * The handler gets the transaction and a shared ArrayList that it can fill.
 */
using System.Collections;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void GetTransactionPaymentsEvent(Transaction transaction, ArrayList payments);
}
