/*
 * Lets handlers cancel a transaction delete by setting the ref abortRequest flag.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Plugins;

public delegate void BeforeDeleteTransactionEvent(bool p2pAvailable, DbDataRecord record, ref bool abortRequest);
