using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Event launched before adding a menu
    /// </summary>
    /// <param name="menu">The adding menu</param>
    /// <param name="info">Optional barcode info associated to menu adding</param>
    /// <param name="skipValidityCheck">May let the caller skip validity check</param>
    /// <param name="skipValidFromToCheck">If validity check is not skipped, it will skip validfromto</param>
    /// <param name="discardMenu">Let's the caller discard</param>
    public delegate void BeforeAddMenuEvent(DbMenu menu, BarcodeInfo info, ref bool skipValidityCheck, ref bool skipValidFromToCheck, ref bool discardMenu, Transaction currentTransaction);
}
