/*
 * Form exposing its items grid, its list view control and its list of IDbControl.
 */
using System.Collections.Generic;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin;

public interface IMediaDistributionGroupsForm
{
	DbGrid GrdItems { get; }

	QUAVORIXListViewUserControl MediaDistrListUserControlView { get; }

	List<IDbControl> DbControls { get; }
}
