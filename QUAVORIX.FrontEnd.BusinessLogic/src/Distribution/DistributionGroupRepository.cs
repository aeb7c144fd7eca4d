/*
 * Runs the distribution SQL against the local database. It returns the groups assigned to this
 * till, and media rows through a query factory, either all rows or those of one group.
 */
using System.Collections.Generic;
using System.Dynamic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public class DistributionGroupRepository : DistributionRepositoryBase, IDistributionGroupRepository {
        public DistributionGroupRepository(LocalDB db) : base(db) { }

        public IEnumerable<DbDistributionGroup> GetDistributionGroups() {
            // A group qualifies when some item row matches this till, where a NULL till_id,
            // shop_id or till_type matches any value. For example, a row with only shop_id 5 set
            // matches every till of shop 5.
            string q = $@"SELECT dg.* 
             FROM distribution_groups dg
            WHERE EXISTS ( SELECT 1 FROM distribution_groups_items x
                             JOIN tills t ON ( x.till_id = t.id OR x.till_id IS NULL )
                                         AND ( x.shop_id = t.shop_id OR x.shop_id IS NULL )
                                         AND ( x.till_type = t.till_type OR x.till_type IS NULL )
              AND t.id = {DB.Till.ID}
		          AND x.distribution_group_id = dg.id)";
            return DB.SelectObjectArray<DbDistributionGroup>(q);
        }
        public IEnumerable<DbGroupContainer> GetMediaCollection(IDistrGroupQueryFactory mediaAttribute) {
            if (DB.TableExists(mediaAttribute.TableName)) {
                string q = mediaAttribute.MediaCollectionQuery();
                return DB.SelectObjectArray<DbGroupContainer>(q);
            }
            // Null means the factory's table is missing, and callers treat it as an error.
            return null;
        }
        public IEnumerable<DbGroupContainer> GetDistrGroupMediaCollection(IDistrGroupQueryFactory mediaAttribute, int distributionGroupID) {
            if (DB.TableExists(mediaAttribute.TableName)) {
                string q = mediaAttribute.MediaCollectionByDistrGrpQuery(distributionGroupID);
                return DB.SelectObjectArray<DbGroupContainer>(q);
            }
            return null;
        }

    }
}
