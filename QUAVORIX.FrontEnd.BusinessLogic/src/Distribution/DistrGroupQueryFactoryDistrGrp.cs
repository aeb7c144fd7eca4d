/*
 * Gives the distribution_groups_media table, the Medias folder prefix, the owner key column and
 * the SQL used to list that table's media rows.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution {
    public class DistrGroupQueryFactoryDistrGrp : IDistrGroupQueryFactory {

       #region IDistrGroupQueryFactory
        public string TableName { get { return "distribution_groups_media"; } }
        public string PathPrefix { get { return "Medias"; } }
        public string ForeignKeyFieldName { get { return "distribution_group_id"; } }

        public virtual string MediaCollectionQuery() {

            // Returns every row of every group. owner_id aliases the group key, and is_default is
            // fixed at 0.
            string q =
             $@"SELECT dgm.*, dgm.{ForeignKeyFieldName} as owner_id , 0 as is_default 
             FROM {TableName} dgm
            ORDER by dgm.{ForeignKeyFieldName}";

            return q;

        }
        public virtual string MediaCollectionByDistrGrpQuery(int distributionGroupID) {
            // The subquery takes each group's smallest is_valid, or 0 when the group has no rows,
            // and rows come back only when that value is 1. For example, is_valid values 1, 1, 0
            // give 0, and the whole group is skipped.
            string q =
             $@"SELECT dgm.*, dgm.{ForeignKeyFieldName} as owner_id , 0 is_default 
             FROM {TableName} dgm
             JOIN ( SELECT dg.id, COALESCE(MIN(dgm.is_valid), 0) is_valid
                      FROM distribution_groups dg
                      LEFT JOIN {TableName} dgm ON dg.id = dgm.{ForeignKeyFieldName}
                     GROUP BY dg.id ) dg ON dg.id = dgm.{ForeignKeyFieldName}
            WHERE dg.is_valid = 1
              AND dg.id = {distributionGroupID}";

            return q;
        }
       #endregion 
    }
}
