using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    /// <summary>
    /// This interface defines a (Distribution) DistributionGroup Repository. (DistributionGroup DataAccess between Business and Data Layers).
    /// </summary>
    public interface IDistributionGroupRepository : IDistributionRepositoryBase
    {
        /// <summary>
        /// Gets the distribution groups.
        /// </summary>
        /// <returns></returns>
        IEnumerable<DbDistributionGroup> GetDistributionGroups();
        /// <summary>
        /// Gets the media collection.
        /// </summary>
        /// <param name="mediaAttribute">The media attribute.</param>
        /// <returns></returns>
        IEnumerable<DbGroupContainer> GetMediaCollection(IDistrGroupQueryFactory mediaAttribute);
        /// <summary>
        /// Gets the distr group media collection.
        /// </summary>
        /// <param name="mediaAttribute">The media attribute.</param>
        /// <param name="distributionGroupID">The distribution group identifier.</param>
        /// <returns></returns>
        IEnumerable<DbGroupContainer> GetDistrGroupMediaCollection(IDistrGroupQueryFactory mediaAttribute, int distributionGroupID);
    }
}
