/*
 * Describes a price level backed by a database record, with its code, its link to a next price
 * level, deployment flags and a copy operation.
 */
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;

namespace Plugin.PricelevelsDeployer.Admin.Interfaces
{
    public interface IDbPriceLevel
    {
        int ID { get; set; }
        int Code { get; set; }
        string Description { get; set; }
        int NextPricelevelID { get; set; }
        bool IsTotallyDeployed { get; set; }
        bool IsNextPricelevel { get; set; }
        DbDataRecord Record { get; }
        IDbPriceLevel ClonePricelevel();
    }
}
