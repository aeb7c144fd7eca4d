namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>
    /// Printer on USB, reached through its printer-class device file (Port=USB:lp0 is
    /// /dev/usb/lp0 on Linux; on Windows the name after USB: is the device path).
    /// </summary>
    public class UsbPrinterPort : StreamPort
    {
        public UsbPrinterPort(string portName, string deviceName)
            : base(portName, deviceName, "/dev/usb/")
        {
        }
    }
}
