using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised before the sale list scrolls; a handler may scroll it itself and ask for a refresh of the transaction.
    /// </summary>
    public delegate void ListScrollEvent(ListBoxScrollDirection direction, ref bool refreshTransaction, ref bool processed);
}
