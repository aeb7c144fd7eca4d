/*
 * Presenter for media distribution groups that loads through a DbController, takes grid cell edits
 * and sends messages through an event.
 */
using DevExpress.XtraGrid.Views.Base;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin;

public interface IMediaDistrGroupsPresenter
{
	event NotifyMessage.NotifyMessageDelegate OnNotifyEvent;

	void Load(DbController dbController);

	void CellValueChanged(object sender, CellValueChangedEventArgs e);

	bool CheckUserInput();
}
