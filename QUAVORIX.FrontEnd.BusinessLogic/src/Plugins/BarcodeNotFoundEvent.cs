using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before a barcode is added.
    /// </summary>
    public delegate void BarcodeNotFoundEvent(BarcodeInfo info, ref string articleCode, ref bool processed);
}
