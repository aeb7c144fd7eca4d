/*
 * Handlers may cancel a transaction printout or rewrite its job data by ref.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Plugins;

public delegate void CheckPrintJobDataEvent(DbDataRecord transaction, ref bool abortPrintout, ref string jobData);
