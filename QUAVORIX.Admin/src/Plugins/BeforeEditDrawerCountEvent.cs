/*
 * Passes the current shift to handlers before a drawer count is edited.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Plugins;

public delegate void BeforeEditDrawerCountEvent(DbShift currentShift);
