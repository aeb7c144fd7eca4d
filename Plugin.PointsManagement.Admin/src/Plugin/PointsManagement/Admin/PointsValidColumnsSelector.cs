/*
 * Extends the column list of a wrapped selector: it asks the inner selector for the valid columns
 * of an action type, then appends points-related column names for a few specific action type
 * codes. Any other code gets the inner list back unchanged.
 */
using QUAVORIX.Admin;

namespace Plugin.PointsManagement.Admin
{
    class PointsValidColumnsSelector : IValidColumnsSelector
    {
        IValidColumnsSelector selector;

        public PointsValidColumnsSelector(IValidColumnsSelector selector)
        {
            this.selector = selector;
        }

        public System.Collections.Specialized.StringCollection GetValidColumns(int actionType)
        {
            // Names are added to the collection the inner selector returned, not to a copy.
            // StringCollection keeps duplicates, so a name the inner selector already lists will
            // appear twice.
            System.Collections.Specialized.StringCollection collection = selector.GetValidColumns(actionType);

            switch (actionType)
            {
                case 50:
                    collection.Add("promotion_item_group_id");
                    collection.Add("assigned_points");
                    collection.Add("points_base_amount");
                    break;
                case 51:
                    collection.Add("article_id");
                    collection.Add("promotion_item_group_id");
                    collection.Add("assigned_points");
                    break;
                // Codes 53 and 55 share this case and get the same two columns.
                case 53:
                case 55:
                    collection.Add("promoted_amount");
                    collection.Add("assigned_points");
                    break;
                case 54:
                    collection.Add("assigned_points");
                    break;

            }

            return collection;
        }
    }
}
