/*
 * The handler gets the DbShift and the externalRequest flag and returns nothing.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterShiftEvent(DbShift shift, bool externalRequest);
}
