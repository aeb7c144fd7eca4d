/*
 * Gives handlers the open shifts, the last 24-hour closing, the operator and the till; ref
 * abortRequest cancels.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Plugins;

public delegate void BeforeShiftOpeningEvent(DbShift[] openShifts, DbShift last24HourClosing, int operatorID, int tillID, ref bool abortRequest);
