/*
 * Offers an ini value to handlers, who set ref processed once they have handled it.
 */
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Plugins;

public delegate void IniParameterEvent(IniValue param, ref bool processed);
