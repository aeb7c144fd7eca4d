using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Drawers
{
    /// <summary>
    /// Aures cash drawer on its serial port: the same BEL pulse and CTS state as the PAR drawer.
    /// </summary>
    public class AuresDrawer : DrawerPar
    {
        public AuresDrawer(IniValue param) : base(param, "Drawer Aures")
        {
        }
    }
}
