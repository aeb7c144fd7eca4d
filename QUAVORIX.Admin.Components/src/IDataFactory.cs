/*
 * Loads a table of related data for a given record, as passed to listable containers.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    public interface IDataFactory
    {
        DbDataTable LoadTable(DbDataRecord record);
    }
}
