/*
 * Builds a new MediaDistrItemMediaUserControlView around each model passed to CreateUserControl.
 */
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public class MediaDistrUserControlMediaFactory : IUserControlFactory
    {
        public IListableItemView CreateUserControl(IListableItemModel model)
        {
            return new MediaDistrItemMediaUserControlView(model);
        }
    }
}
