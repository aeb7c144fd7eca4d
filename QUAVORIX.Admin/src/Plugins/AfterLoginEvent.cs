/*
 * Handlers see the logged-in operator's record and can set the ref abortLogin flag.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Plugins;

public delegate void AfterLoginEvent(bool relogin, DbDataRecord loggedOperator, ref bool abortLogin);
