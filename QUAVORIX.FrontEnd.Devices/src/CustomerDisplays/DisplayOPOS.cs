using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CustomerDisplays
{
    /// <summary>
    /// Customer display driven through an OPOS control; Class defaults to OPOS.LineDisplay.
    /// </summary>
    public class DisplayOPOS : IDisplay
    {
        private OPOSDisplay display;

        public DisplayOPOS(IniValue param)
        {
            display = new OPOSDisplay(param.ValueOf("Class", "OPOS.LineDisplay"), param.ValueOf("Name", null));
            Trace.Log("OPOS display {0}, class {1} created", display.DeviceName, display.ClassName);
        }

        /// <summary>
        /// Each line is padded or cut to 20 characters.
        /// </summary>
        public void Display(string line1, string line2)
        {
            display?.DisplayLines(line1.PadRight(20).Substring(0, 20), line2.PadRight(20).Substring(0, 20));
        }

        public void Close()
        {
            display?.ReleaseAndClose();
            display = null;
        }
    }
}
