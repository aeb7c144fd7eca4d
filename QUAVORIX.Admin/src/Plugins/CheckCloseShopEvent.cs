/*
 * Handlers can block closing a shop, given the open shifts and free tills, and supply a reason.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Plugins;

public delegate void CheckCloseShopEvent(DbShift[] openShifts, int[] freeTills, Dictionary<int, int> loggedOperators, ref bool stopClosing, ref string reason);
