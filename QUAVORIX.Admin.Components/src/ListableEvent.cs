/*
 * Declares four delegate signatures for list item notifications: one passes the name of a changed
 * field, the others pass the item model that was created, deleted or loaded.
 */
namespace QUAVORIX.Admin.Components
{
    public class ListableEvent
    {
        public delegate void ChangeEventHandler(object sender, string fieldName);

        public delegate void CreateEventHandler(object sender, IListableItemModel model);

        public delegate void DeleteEventHandler(object sender, IListableItemModel model);

        public delegate void LoadEventHandler(object sender, IListableItemModel model);
    }
}
