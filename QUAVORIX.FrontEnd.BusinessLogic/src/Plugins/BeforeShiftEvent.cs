/*
 * The handler gets the shift, isForced and skipMessages, and may set ref abort.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeShiftEvent(DbShift shift, bool isForced, bool skipMessages, ref bool abort);
}
