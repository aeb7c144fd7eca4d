/*
 * Drives an OPOS line display: the constructor opens, claims and enables the device in that order,
 * then logs its character sets; DisplayLines writes text through the control's displayTextAt
 * method.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.Devices {
    public class OPOSDisplay : OPOSDevice {
        public OPOSDisplay(string className, string deviceName) : base(className, "Display", deviceName) {
            TryOpen();
            TryClaim();
            DeviceEnabled = true;
            QUAVORIX.Core.Debug.Trace.Log("Display charset={0}, available charsets={1}",CharacterSet,CharacterSetList);
        }

        public void DisplayLines(string line1, string line2) {
            // The two lines are joined with no separator and sent in one call starting at row 0,
            // column 0; a return code other than "0" is only traced, never thrown.
            string data = ConvertStringCharset(line1 + line2);
            string retCode = InvokeMethod("displayTextAt", new object[] {Convert.ToInt32(0),Convert.ToInt32(0),data,DISP_DT_NORMAL}).ToString();
            if (retCode!= "0") {
                QUAVORIX.Core.Debug.Trace.Trc("OPOS Display: Error {0} in DisplayTextAt", retCode);
            }
        }
        const int DISP_DT_NORMAL=0;
    }
}
