/*
 * Abstract presenter for media distribution list controls. Initialize builds FilePathPrefix from a
 * model's path prefix and the view's media-type folder, and CreateModel and ClearExtraControls
 * pass it to the item models, so Initialize must run first. Loading a parent record enables the
 * bulk-insert group and clearing the list disables it; both reset the group selection. Derived
 * classes supply CheckUserInput and BulkInsert, and can report results through
 * ShowBulkInsertResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
	public abstract class MediaDistrListBaseUserControlPresenter : QUAVORIXListViewUserPresenter, IMediaDistrListBaseUserControlPresenter
	{
		protected string FilePathPrefix;

		public MediaDistrListBaseUserControlPresenter(IMediaDistrListBaseUserControlView view)
			: base(view)
		{
			_view = view;
		}

		public override void Initialize(DbController dbController, IDataFactory dataFactory, IUserControlFactory userControlFactory)
		{
			base.Initialize(dbController, dataFactory, userControlFactory);

			var model = new MediaDistrItemBaseUserControlModel();
			var view = _view as IMediaDistrListBaseUserControlView;
			// The view must implement IMediaDistrListBaseUserControlView, because a null folder
			// prefix makes Path.Combine throw ArgumentNullException.
			FilePathPrefix = Path.Combine(model.GetPathPrefix(), view?.MediaTypeFolderPrefix);
		}

		public override void ClearExtraControls()
		{
			base.ClearExtraControls();

			var view = _view as IMediaDistrListBaseUserControlView;
			if (view != null)
			{
				view.GgBulkInsert.Enabled = false;
			}

			// Safe to call with a null view, because CleanBulkInsertFields returns early.
			CleanBulkInsertFields(view);

			// A model over the current table, parent and prefix is built only to clean up its temp
			// path when the list is cleared.
			var model = new MediaDistrItemBaseUserControlModel(this.DataTable, this.ParentRecord, this.FilePathPrefix);
			model.CleanUpTempPath();
		}

		public override void LoadExtraRecordData(DbDataRecord parentRecord)
		{
			base.LoadExtraRecordData(parentRecord);
			var view = _view as IMediaDistrListBaseUserControlView;
			if (view != null)
			{
				view.GgBulkInsert.Enabled = true;
			}
			CleanBulkInsertFields(view);
		}

		protected void CleanBulkInsertFields(IMediaDistrListBaseUserControlView view)
		{
			if (view == null)
			{
				return;
			}

			// Only a DbSearchComboBox is reset; setting DbValue to DBNull clears the selected
			// distribution group.
			var dbSearchComboBox = view.CbDistrGrp as DbSearchComboBox;
			if (dbSearchComboBox != null)
			{
				dbSearchComboBox.DbValue = DBNull.Value;
			}
		}

		protected override IListableItemModel CreateModel(DbDataTable dataTable, DbDataRecord parentRecord)
		{
			return new MediaDistrItemBaseUserControlModel(dataTable, parentRecord, this.FilePathPrefix);
		}

		public abstract override bool CheckUserInput();
		public abstract void BulkInsert();

		/// <summary>
		/// Outcome of one file in a bulk insert; Succeeded stays false until the caller sets it.
		/// </summary>
		internal class BulkInsertItem
		{
			public string Path { get; set; }
			public bool Succeeded { get; set; }
			public string ErrorMsg { get; set; }

			public BulkInsertItem(string path)
			{
				this.Path = path;
			}

			public string ToUserMessage => $"{this.Path} - {this.ErrorMsg}";
		}

		/// <summary>
		/// With 5 items and 2 failed, the text is "Succeeded: 3/5", a blank line, then one "path -
		/// error" line per failure; with no failures only the count line appears.
		/// </summary>
		internal void ShowBulkInsertResult(List<BulkInsertItem> bulkInsertItemCollection)
		{
			var result = bulkInsertItemCollection.Where(x => !x.Succeeded).ToList();

			var sb = new StringBuilder();
			sb.AppendLine(string.Format(Trl.T("Succeeded: {0}/{1}"), bulkInsertItemCollection.Count - result.Count, bulkInsertItemCollection.Count));

			if (result.Count > 0)
			{
				sb.AppendLine();
			}

			foreach (var item in result)
			{
				sb.AppendLine(item.ToUserMessage);
			}

			var notifyMessage = new NotifyMessage(Trl.T("Bulk insert result"), sb.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
			base.NotifyMessage(notifyMessage);
		}
	}
}
