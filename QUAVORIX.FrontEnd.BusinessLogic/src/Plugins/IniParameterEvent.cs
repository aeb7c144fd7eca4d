using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void IniParameterEvent(IniValue param, ref bool processed);
}
