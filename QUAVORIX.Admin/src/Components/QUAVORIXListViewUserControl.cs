using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.DbHelper;

namespace QUAVORIX.Admin.Components
{
	/// <summary>
	/// View of a list of child records: the item controls stack in xtraScrollableControl (the upper
	/// panel of splitContainer); the lower panel is left to subclasses. The presenter comes from
	/// CreatePresenter when Initialize runs, and its messages are shown in a message box.
	/// </summary>
	public class QUAVORIXListViewUserControl : XtraUserControl, IListableContainerView
	{
		protected SplitContainer splitContainer;
		protected XtraScrollableControl xtraScrollableControl;
		protected IListableContainerPresenter _presenter;

		public QUAVORIXListViewUserControl()
		{
			splitContainer = new SplitContainer();
			xtraScrollableControl = new XtraScrollableControl();
			((System.ComponentModel.ISupportInitialize)(splitContainer)).BeginInit();
			splitContainer.SuspendLayout();
			SuspendLayout();
			splitContainer.Dock = DockStyle.Fill;
			splitContainer.Orientation = Orientation.Horizontal;
			splitContainer.Name = "splitContainer";
			splitContainer.Panel1.Controls.Add(xtraScrollableControl);
			xtraScrollableControl.Dock = DockStyle.Fill;
			xtraScrollableControl.Name = "xtraScrollableControl";
			Controls.Add(splitContainer);
			Name = "QUAVORIXListViewUserControl";
			((System.ComponentModel.ISupportInitialize)(splitContainer)).EndInit();
			splitContainer.ResumeLayout(false);
			ResumeLayout(false);
		}

		public Control ListContainerControl => xtraScrollableControl;

		public List<IListableItemView> MediaUserControls => xtraScrollableControl.Controls.OfType<IListableItemView>().ToList();

		public Control.ControlCollection ControlList => Controls;

		public void Initialize(DbController dbController, IDataFactory dataFactory, IUserControlFactory userControlFactory)
		{
			_presenter?.Dispose();
			_presenter = CreatePresenter(this);
			if (_presenter == null)
				return;
			_presenter.OnNotifyEvent += (s, m) => QUAVORIXMessageBox.Show(this, m.Text, m.Caption, m.Buttons, m.Icon);
			_presenter.Initialize(dbController, dataFactory, userControlFactory);
			xtraScrollableControl.SizeChanged += _presenter.SizeChanged;
		}

		public virtual IListableContainerPresenter CreatePresenter(IListableContainerView view)
		{
			return new QUAVORIXListViewUserPresenter(view);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_presenter?.Dispose();
				_presenter = null;
			}
			base.Dispose(disposing);
		}
	}
}
