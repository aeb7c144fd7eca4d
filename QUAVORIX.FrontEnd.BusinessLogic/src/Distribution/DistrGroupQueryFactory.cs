/*
 * Builds SQL text for reading a distribution-group link table, with subclasses supplying the table
 * and foreign-key column. Both queries return every column plus the foreign key again under the
 * alias owner_id, and sort by that key.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public abstract class DistrGroupQueryFactory:IDistrGroupQueryFactory
    {
        #region IDistributionQueryFactory Members

        public abstract string TableName { get; }
        public abstract string PathPrefix { get; }
        public abstract string ForeignKeyFieldName { get; }

        #endregion

      

        public virtual string MediaCollectionQuery()
        {
            return "SELECT t.*, t." + this.ForeignKeyFieldName + " as owner_id \r\n" +
                     "FROM " + this.TableName + " t\r\n" +
                     "ORDER BY t." + this.ForeignKeyFieldName;
        }

        public virtual string MediaCollectionByDistrGrpQuery(int distributionGroupID)
        {
             // Adds a filter on one distribution_group_id written into the text as a number; with
             // the article factory and group 7 this reads WHERE t.distribution_group_id = 7 before
             // ORDER BY t.article_id.
             return "SELECT t.*, t."+ ForeignKeyFieldName+" as owner_id \r\n" +
                     "FROM " + TableName + " t \r\n" +
                     "WHERE t.distribution_group_id = " + distributionGroupID + " \r\n" +
                     "ORDER BY t."+ ForeignKeyFieldName;
        }

    }
}
