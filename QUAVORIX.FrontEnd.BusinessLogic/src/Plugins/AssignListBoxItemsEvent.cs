/*
 * The handler can edit the shared item list in place, given the transaction.
 */
using System.Collections.Generic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AssignListBoxItemsEvent(List<PosListBoxItem> items, Transaction trans);
}
