/*
 * Handlers pick a DrawerCountAction and custom data by ref, seeing the previous run's results.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Plugins;

public delegate void CheckDrawerCountEvent(bool initialDrawerCount, DbShift currentShift, DrawerCountResults previousRun, ref DrawerCountAction action, ref string customData);
