using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// The media list with the presenter of the distr rows (MediaDistrListDistrUserControlPresenter).
	/// </summary>
	public class MediaDistrListDistrUserControlView : MediaDistrListBaseUserControlView
	{
		public override IListableContainerPresenter CreatePresenter(IListableContainerView view)
		{
			return new MediaDistrListDistrUserControlPresenter((IMediaDistrListBaseUserControlView)view);
		}
	}
}
