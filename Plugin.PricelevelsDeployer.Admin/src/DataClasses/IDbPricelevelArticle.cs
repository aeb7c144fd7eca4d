using QUAVORIX.SharedData.DbData;

namespace Plugin.PricelevelsDeployer.Admin.DataClasses
{
    /// <summary>
    /// An article price of a price level over its data record.
    /// </summary>
    public interface IDbPricelevelArticle
    {
        DbDataRecord Record { get; }
        /// <summary>
        /// Returns a copy of the article price.
        /// </summary>
        IDbPricelevelArticle ClonePricelevel();
    }
}
