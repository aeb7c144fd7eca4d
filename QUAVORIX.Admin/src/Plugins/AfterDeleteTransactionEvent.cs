/*
 * Passes a deleted transaction record to handlers, with a flag saying whether the till also
 * deleted it.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Plugins;

public delegate void AfterDeleteTransactionEvent(bool deletedOnTill, DbDataRecord record);
