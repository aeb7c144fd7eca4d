/*
 * Delegate for handlers that receive one database record to process.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    public delegate void RecordHandlingEvent(DbDataRecord record);
}
