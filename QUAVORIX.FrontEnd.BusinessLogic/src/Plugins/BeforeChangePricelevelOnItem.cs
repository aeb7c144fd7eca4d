/*
 * The handler gets a single TransItem and newPricelevel and may set ref abortChange.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeChangePricelevelOnItem(TransItem transItem, DbPricelevel newPricelevel, ref bool abortChange);
}
