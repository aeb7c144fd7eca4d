/*
 * The handler gets the DbOperator and may set ref loginValid.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeOperatorLoginEvent(DbOperator op, ref bool loginValid);
}
