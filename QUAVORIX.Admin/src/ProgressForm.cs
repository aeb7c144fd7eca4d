#region Using Directives

using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.ComponentModel;
using QUAVORIX.Translation;
using QUAVORIX.Admin.Server;

#endregion

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Shows progress of long term operations (e.g. file download) and runs specified operation in a different thread.
	/// </summary>
	public partial class ProgressForm : Form
	{
		/// <summary>
		/// Runs on the worker thread and receives this form so it can call Increment and poll
		/// AbortPending. Its return value becomes OperationResult only on success.
		/// </summary>
		public delegate object GridOperationCallback(ProgressForm form);
		
		public ProgressForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets wether a background operation is aborting at the moment.
		/// </summary>
		public bool AbortPending
		{
			get { return this.bwThread.CancellationPending; }
		}

		private object asyncParam;
		/// <summary>
		/// Parameter being passed to the background operation.
		/// </summary>
		public object OperationParameter
		{
			get { return this.asyncParam; }
			set { this.asyncParam = value; }
		}

		private object asyncResult;
		/// <summary>
		/// Optional result of the background operation.
		/// </summary>
		public object OperationResult
		{
			get { return this.asyncResult; }
		}

		/// <summary>
		/// Hiding the control box also removes the user's only way to cancel.
		/// </summary>
		public bool AllowCancel
		{
			get { return this.ControlBox; }
			set { this.ControlBox = value; }
		}

		public ProgressForm(int upperBound, string message) : this()
		{
			this.Text= message;
			this.pbProgress.Properties.Maximum = upperBound;
		}

		/// <summary>
		/// Callback function to update progress bar with the specified value and label text.
		/// </summary>
		public void Increment(int value, string text)
		{
			// Progress is reported only while the form is visible. ReportProgress raises
			// ProgressChanged on the thread that started the worker.
			if(this.Visible)
				this.bwThread.ReportProgress(value, text);
		}

		private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Mono gives the form's own close (its result set when the work ends) as the user's too: only
			// a close while the work runs is the user's cancel.
			if(e.CloseReason == CloseReason.UserClosing && this.bwThread.IsBusy)
			{
				// CancelAsync only sets AbortPending; the operation has to check it and return.
				if(this.bwThread.IsBusy)
					this.bwThread.CancelAsync();
				this.DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// The background operation to be ran in worker thread.
		/// </summary>
		public GridOperationCallback BackgroundOperation = null;

		private void bwThread_DoWork(object sender, DoWorkEventArgs e)
		{
			// With no operation set, the form closes at once with OK and a null result.
			if(this.BackgroundOperation != null)
			{
				e.Result = this.BackgroundOperation(this);
				e.Cancel = this.bwThread.CancellationPending;
			}
		}

		private void bwThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{			
			this.Cursor = Cursors.Default;
			if(e.Cancelled)
			{
				this.DialogResult = DialogResult.Cancel;
				return;
			}
			else if(e.Error != null)
			{
				this.DialogResult = DialogResult.Abort;
				return;
			}

			// An Abort set elsewhere is kept, and OperationResult stays null.
			if(this.DialogResult != DialogResult.Abort)
			{
				this.DialogResult = DialogResult.OK;
				this.asyncResult = e.Result;
			}
		}

		/// <summary>
		/// The work starts only once the form is on screen, so ShowDialog returns after it
		/// finishes.
		/// </summary>
		private void ProgressForm_Shown(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			this.pbProgress.Position = this.pbProgress.Properties.Minimum;
			this.bwThread.RunWorkerAsync();
		}

		private void bwThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// The reported value is added to the bar position rather than replacing it.
			this.pbProgress.Increment(e.ProgressPercentage);
			string s = e.UserState as string;
			if(!string.IsNullOrEmpty(s))
				this.lblMessage.Text = s;
			else
				this.lblMessage.Text = Trl.T("Item {0} of {1}", this.pbProgress.Position, this.pbProgress.Properties.Maximum);
		}
	}
}
