// Stands in for a two-line customer display: a device plug-in of the till
// (DISPLAY Type=DeviceStandIns.dll) that keeps the two lines the till shows and writes each pair
// to the trace, so a till without a display can be run and looked at.
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

namespace DeviceStandIns
{
    public class CustomerDisplayStandIn : IDisplay
    {
        /// <summary>The lines last shown by any stand-in display.</summary>
        public static string Line1 { get; private set; } = "";
        public static string Line2 { get; private set; } = "";

        public CustomerDisplayStandIn(DevManager owner, IniValue param)
        {
            Trace.Log("Customer display stand-in created");
        }

        public void Display(string line1, string line2)
        {
            Line1 = line1;
            Line2 = line2;
            Trace.Trc("Customer display: [{0}] [{1}]", line1, line2);
        }

        public void Close()
        {
        }
    }
}
