using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Drawers
{
    /// <summary>
    /// The drawer of a PAR Everserv terminal: the PAR drawer commands.
    /// </summary>
    public class DrawerParEverserv : DrawerPar
    {
        public DrawerParEverserv(IniValue param) : base(param, "Drawer Par Everserv")
        {
        }
    }
}
