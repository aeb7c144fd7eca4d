/*
 * The handler gets the ProductionCenterLists from ProductionCentersManager and may set ref
 * abortOperation.
 */
using static QUAVORIX.FrontEnd.BusinessLogic.ProductionCentersManager;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeProductionCenterPrintEvent(ProductionCenterLists productionCenterLists, ref bool abortOperation);
}
