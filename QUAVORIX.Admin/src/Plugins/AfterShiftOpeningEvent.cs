/*
 * Passes the newly opened shift to handlers.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Plugins;

public delegate void AfterShiftOpeningEvent(DbShift openShift);
