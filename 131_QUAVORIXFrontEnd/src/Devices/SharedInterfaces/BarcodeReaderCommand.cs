namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
    /// <summary>
    /// Commands a barcode reader accepts from the front end.
    /// </summary>
    public enum BarcodeReaderCommand
    {
        Beep,
        Disable,
        Enable,
        BarcodeTrigger
    }
}
