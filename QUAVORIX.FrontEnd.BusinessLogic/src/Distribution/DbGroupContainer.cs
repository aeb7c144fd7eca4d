/*
 * Group map row that adds owner_id, the column the group queries alias from the foreign key.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public class DbGroupContainer : DbDistributionGroupMap
    {
        [DbField("owner_id")]
        public int OwnerId;
    }
}
