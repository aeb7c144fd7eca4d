/*
 * Lets handlers veto a storno request on a record through ref abortRequest.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Plugins;

public delegate void BeforeRequestStornoTransactionEvent(DbDataRecord record, ref bool abortRequest);
