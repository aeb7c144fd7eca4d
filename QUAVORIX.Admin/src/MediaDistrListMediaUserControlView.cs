using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// The media list with the presenter of the media rows (MediaDistrListMediaUserControlPresenter).
	/// </summary>
	public class MediaDistrListMediaUserControlView : MediaDistrListBaseUserControlView
	{
		public override IListableContainerPresenter CreatePresenter(IListableContainerView view)
		{
			return new MediaDistrListMediaUserControlPresenter((IMediaDistrListBaseUserControlView)view);
		}
	}
}
