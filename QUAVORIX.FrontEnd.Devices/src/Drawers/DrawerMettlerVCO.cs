/*
 * Reports and opens a single cash drawer through the Vco calls; IsOpen treats only a return code
 * of 1 as open, and Open ignores the drawer number and only traces the return code.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.DeviceManager.MettlerVCO;

namespace QUAVORIX.FrontEnd.Devices.Drawers
{
    public class DrawerMettlerVCO : IDrawer
    {
        public DrawerMettlerVCO(IniValue param)
        {
            param.ToString();
            Trace.Log("Mettler VCO drawer created");
        }

        public void Close()
        {
        }

        public int NumDrawers
        {
            get
            {
                return 1;
            }
        }


        public bool IsOpen()
        {
            int rc = Vco.GetCashDrawer();
            Trace.Trc("Mettler VCO drawer status, rc={0}", rc); 
            // Any other code, including error codes, reads as closed.
            return rc == 1;
        }

        public void Open(int drawerNum)
        {
            int rc = Vco.OpenCashDrawer();
            Trace.Trc("Mettler VCO drawer opened, rc={0}", rc);
        }


    }
}
