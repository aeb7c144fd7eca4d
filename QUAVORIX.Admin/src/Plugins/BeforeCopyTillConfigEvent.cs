/*
 * Gives handlers the destination till's parameter record before a configuration copy.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Plugins;

public delegate void BeforeCopyTillConfigEvent(DbDataRecord destTillParams);
