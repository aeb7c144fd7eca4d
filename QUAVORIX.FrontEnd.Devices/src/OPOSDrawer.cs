/*
 * Drives an OPOS cash drawer: both constructors open, claim and enable it, passing an optional
 * device object (null from the two-argument form) to the base; OpenDrawer calls the control's
 * method and IsOpen reads DrawerOpened.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.Devices {
    public class OPOSDrawer : OPOSDevice {
        public OPOSDrawer(string className, string deviceName): this(className,deviceName,null) {
        }
        public OPOSDrawer(string className, string deviceName, object oposDeviceInstance):base(className, "Drawer", deviceName,oposDeviceInstance) {
            TryOpen();
            TryClaim();
            DeviceEnabled=true;
        }

        public void OpenDrawer() {
            InvokeMethod("OpenDrawer", new object[]{});
        }

        public bool IsOpen() {
            QUAVORIX.Core.Debug.Trace.Trc("Before DrawerOpened");
            object ret=GetProperty("DrawerOpened");
            QUAVORIX.Core.Debug.Trace.Trc("Opos DrawerOpened={0}", ret);
            // Any nonzero property value counts as open, zero as closed.
            return Convert.ToInt32(ret)!=0;
        }
    }
}
