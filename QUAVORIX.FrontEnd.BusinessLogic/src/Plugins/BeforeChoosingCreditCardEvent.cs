/*
 * The handler gets the transaction and terminal list and may set ref terminalIndex and processed.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeChoosingCreditCardEvent
    (
        Transaction transaction,
        IEnumerable<string> terminals,
        ref int terminalIndex,
        ref bool processed
    );
}
