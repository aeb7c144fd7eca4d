/*
 * The handler gets the KeyData and may set ref skipStandardCheck.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeCheckPermissionEvent(KeyData key, ref bool skipStandardCheck);
}
