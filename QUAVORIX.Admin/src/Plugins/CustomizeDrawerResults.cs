/*
 * Handlers may replace drawer count results by ref; a firstPass flag is included.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Plugins;

public delegate void CustomizeDrawerResults(bool initialDrawerCount, DbShift currentShift, bool firstPass, ref DrawerCountResults results);
