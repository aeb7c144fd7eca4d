using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CustomerDisplays
{
    /// <summary>
    /// NCR 5972 customer display, set to its Epson-compatible command mode.
    /// </summary>
    public class DisplayNCR : DisplayEpson
    {
        public DisplayNCR(IniValue param) : base(param, "Display NCR 5972")
        {
        }
    }
}
