/*
 * The handler gets the barcode info and may set ref processed.
 */
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BarcodeReadEvent(BarcodeInfo info, ref bool processed);
}
