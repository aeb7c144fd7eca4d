/*
 * Database access: runs SQL text into a DataTable and reports the provider type.
 */
using System.Data;
using QUAVORIX.DbHelper;

namespace Plugin.Renranix.SharedClasses
{
    public interface IWrapperDataAccess
    {
        DataTable SelectDataTable(string sql);
        
        ProviderType GetProviderType();
    }
}
