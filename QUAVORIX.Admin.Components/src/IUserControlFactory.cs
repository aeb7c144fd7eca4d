/*
 * Builds the item view for a listable item model.
 */
namespace QUAVORIX.Admin.Components
{
    public interface IUserControlFactory
    {
        IListableItemView CreateUserControl(IListableItemModel model);
    }
}
