/*
 * Passes the transaction record to handlers after a storno request.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Plugins;

public delegate void AfterRequestStornoTransactionEvent(DbDataRecord record);
