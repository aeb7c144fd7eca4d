/*
 * The handler may replace the ref backColor, given the transaction.
 */
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AssignListBoxBackColorEvent(ref Color backColor, Transaction trans);
}
