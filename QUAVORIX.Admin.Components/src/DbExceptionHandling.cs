/*
 * Turns database failures reported through IDbExceptionHandling into modal UI owned by the window
 * passed to the constructor. Both kinds of record-lock failure show the same translated warning
 * box, and other database errors open a DbErrorForm filled from the exception.
 */
using System.Windows.Forms;
using QUAVORIX.Admin.Components.Extensions;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components
{
	public class DbExceptionHandling : IDbExceptionHandling
	{
		private IWin32Window _ownerForm { get; }

		public DbExceptionHandling(IWin32Window ownerForm)
		{
			this._ownerForm = ownerForm;
		}

		public void DbFaultRecordLockException(DbFaultRecordLockException e)
		{
			QUAVORIXMessageBox.Show(
				this._ownerForm, 
				Trl.T("This record was modified by somebody else.\nEnter your data again."), 
				Trl.T("Record lock error"), 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Exclamation
			);
		}
		public void DbRecordLockException(DbRecordLockException e)
		{
			QUAVORIXMessageBox.Show(
				this._ownerForm,
				Trl.T("This record was modified by somebody else.\nEnter your data again."),
				Trl.T("Record lock error"),
				MessageBoxButtons.OK,
				MessageBoxIcon.Exclamation
			);
		}
		/// <summary>
		/// Setup fills the form before it is shown, and Dispose is called by hand because closing a
		/// dialog shown with ShowDialog does not dispose it.
		/// </summary>
		public void DbException(DbHelper.DbException exception)
		{
			DbErrorForm dlg = new DbErrorForm();
			dlg.Setup(exception);
			dlg.ShowDialog(this._ownerForm);
			dlg.Dispose();
		}		
	}
}
