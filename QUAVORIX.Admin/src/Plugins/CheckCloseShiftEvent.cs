/*
 * Handlers can block closing a shift by setting ref stopClosing and filling ref reason.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Plugins;

public delegate void CheckCloseShiftEvent(DbShift currentShift, DbShift[] openShifts, Dictionary<int, int> loggedOperators, ref bool stopClosing, ref string reason);
