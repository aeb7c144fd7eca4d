using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.DeviceManager.MettlerVCO;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CustomerDisplays
{
    /// <summary>
    /// The customer display of the Mettler VCO point of sale, written through its device library.
    /// </summary>
    public class DisplayMettlerVCO : IDisplay
    {
        public DisplayMettlerVCO(IniValue param)
        {
            param.ToString();
            Trace.Log("Mettler VCO display created");
        }

        public void Display(string line1, string line2)
        {
            int rc = Vco.UC_DisplayWrite(1, line1.PadRight(20).Substring(0, 20)) | Vco.UC_DisplayWrite(2, line2.PadRight(20).Substring(0, 20));
            Trace.Trc("Mettler VCO display written, rc={0}", rc);
        }

        public void Close()
        {
        }
    }
}
