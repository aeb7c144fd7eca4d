/*
 * Commands for a barcode reader; the last five names are aliases sharing the values of Enable,
 * Disable and BarcodeTrigger, so they compare equal to them.
 */
namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
    public enum BarcodeReaderCommand
    {
        Beep,
        Disable,
        Enable,
        BarcodeTrigger,
        Reset,
        CancelTrigger,
        ResumeDecoding,
        SuspendDecoding,
        EnablePartialDecoding,
        DisablePartialDecoding,
        Start = Enable,
        Stop = Disable,
        EnableHardwareReader = Enable,
        DisableHardwareReader = Disable,
        ActivateTrigger = BarcodeTrigger
    }
}
