/*
 * Builds a new MediaDistrItemDistrUserControlView around each model passed to CreateUserControl.
 */
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public class MediaDistrUserControlDistrFactory : IUserControlFactory
    {
        public IListableItemView CreateUserControl(IListableItemModel model)
        {
            return new MediaDistrItemDistrUserControlView(model);
        }
    }
}
