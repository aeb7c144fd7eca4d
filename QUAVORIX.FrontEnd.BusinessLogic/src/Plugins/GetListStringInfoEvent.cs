/*
 * The handler may replace or edit the ref customTexts list.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void GetListStringInfoEvent(ref List<string> customTexts);
}
