/*
 * List view exposing a media folder prefix and the bulk insert and distribution group controls.
 */
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin;

public interface IMediaDistrListBaseUserControlView : IListableContainerView
{
	string MediaTypeFolderPrefix { get; }

	Control GgBulkInsert { get; }

	Control CbDistrGrp { get; }
}
