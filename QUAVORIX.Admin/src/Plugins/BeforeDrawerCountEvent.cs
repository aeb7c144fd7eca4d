/*
 * Lets handlers cancel a drawer count for the current shift through ref abortRequest.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Plugins;

public delegate void BeforeDrawerCountEvent(DbShift currentShift, ref bool abortRequest);
