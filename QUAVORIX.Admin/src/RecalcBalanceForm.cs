/*
 * An admin dialog that recalculates customer card balances through the front-end server, in one of
 * two modes. Per-card mode fetches a card list from the server and calls a balance calculation for
 * each card on the UI thread, writing old and new balances into a collapsible results list. Quick
 * mode hands the whole job to a thread-pool thread and polls the server once a second for
 * progress. Both modes share totSteps and currStep with the status bar's owner-draw handler, which
 * creates, advances and removes a hosted progress bar from those two values. A disabled btnClose
 * marks a run in progress and turns Execute into a Stop button, while the check-box handlers keep
 * the void-balance, transaction-type and date options consistent.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Drawing;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Server;
using System.Collections.Generic;
using QUAVORIX.Core.Debug;
using System.Threading;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// The form's run state lives in its fields and in the Enabled state of btnClose;
	/// btnExecute_Click reads both on every click, so nothing else should enable btnClose while a
	/// run is in progress.
	/// </summary>
	public class RecalcBalanceForm : GenericAdminForm
	{
		#region "Fields"

		/// <summary>
		/// This is reset to false at the start of each run and set to true only when the user
		/// confirms the Stop prompt. The per-card loop reads it between cards, and the end of a run
		/// reads it to choose between the interrupted and completed messages.
		/// </summary>
		protected bool aborted = false;
		/// <summary>
		/// This is written from the pool thread in RecalcBackground and from the UI thread before
		/// queueing, and read by the UI polling loop in quick mode, which exits once it becomes
		/// false.
		/// </summary>
		protected bool recalcRunning;
		/// <summary>
		/// This is the progress bar maximum: the card count in per-card mode, or the
		/// server-reported total in quick mode. Zero means no bar should exist.
		/// </summary>
		protected int totSteps;
		/// <summary>
		/// This counts the steps already done, so a bar created partway through a run can be
		/// fast-forwarded to match.
		/// </summary>
		protected int currStep = 0;

		/// <summary>
		/// InitializeComponent does not create this bar; it stays null until statusBar_DrawItem
		/// builds it, which is why every use checks for null.
		/// </summary>
		protected System.Windows.Forms.ProgressBar pbCurrStep;
		protected QUAVORIX.Admin.Components.DbSearchComboBox cbCustomer;
		protected DevExpress.XtraEditors.LabelControl lblCardNum;
		protected DevExpress.XtraEditors.SimpleButton btnClose;
		protected DevExpress.XtraEditors.SimpleButton btnExecute;
		protected DevExpress.XtraEditors.GroupControl groupBox1;
		protected DevExpress.XtraEditors.CheckEdit chkPrepayment;
		protected DevExpress.XtraEditors.CheckEdit chkCredit;
		protected DevExpress.XtraEditors.SimpleButton btnDetails;
		protected DevExpress.XtraEditors.LabelControl lblFromDate;
		protected QUAVORIX.Admin.Components.DbDateEdit edFromDate;
		protected System.Windows.Forms.Panel pnlResults;
		protected DevExpress.XtraEditors.CheckEdit chkEmulate;
		/// <summary>
		/// This panel is owner-drawn and springs with the form width, and it is the panel the
		/// hosted progress bar covers.
		/// </summary>
		protected System.Windows.Forms.StatusBarPanel sbpProgress;
		protected System.Windows.Forms.StatusBarPanel sbpCurrentCard;
		protected System.Windows.Forms.StatusBar statusBar;
		protected DevExpress.XtraEditors.ListBoxControl lbResults;
		protected DevExpress.XtraEditors.CheckEdit chkEmptyBalance;
		protected DevExpress.XtraEditors.CheckEdit chkQuick;
		#endregion

		#region "Constructors"

		public RecalcBalanceForm()
		{
			InitializeComponent();
		}

		#endregion

		#region "Methods"

		#region "Events"

		/// <summary>
		/// The results panel starts collapsed, and the form shrinks by its height; btnDetails_Click
		/// adds that height back.
		/// </summary>
		protected virtual void RecalcBalanceForm_Load(object sender, System.EventArgs e)
		{
			Globals.TranslateForm(this);

			pnlResults.Hide();
			this.Height -= pnlResults.Height;
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		protected virtual void btnExecute_Click(object sender, System.EventArgs e)
		{
			// btnClose is disabled only while a recalculation runs, so a click on Execute in that
			// state is a stop request. It returns without starting a new run.
			if (!this.btnClose.Enabled)      // Operation in progress --> to stop it!
			{
				if (this.chkQuick.Checked)
				{
					// In quick mode, with no server thread left running, the stop prompt is
					// skipped because there is nothing to stop.
					Admin.FrontEndServer.GetRecalcData(false, out int steps, out int currStep, out int threadCount);
					if (threadCount == 0)
						return;
				}

				// Answering No leaves the run going, and the method still returns without touching
				// any state.
				if (QUAVORIXMessageBox.Show(
					this, 
					Trl.T("Do you want to stop the balance recalculation?"), 
					Trl.T("Stop process"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					this.aborted = true;
					// Passing true asks the server to stop the quick-mode run. The local aborted
					// flag only breaks the per-card loop, which this mode does not use.
					if (this.chkQuick.Checked)
						Admin.FrontEndServer.GetRecalcData(true, out int steps, out int currStep, out int threadCount);
				}
				return;
			}

			// Every validation below returns before any form state changes, so a refused request
			// leaves the dialog idle.
			if (!this.chkCredit.Checked && !this.chkPrepayment.Checked)
			{
				QUAVORIXMessageBox.Show(
					this, 
					Trl.T("No transaction type selected, please choose at least one"), 
					Trl.T("Error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}

			// These trace lines only record who started the run; they have no effect on it.
			if (Globals.Operator != null && Globals.Operator.ID > 0)
			{
				Trace.Trc("By operator ID : {0}", Globals.Operator.ID);
			}

			if (Globals.AuthenticatedUser != null)
			{
				Trace.Trc("\t***Remote Support*** by {0}", Globals.AuthenticatedUser.User);
			}

			DateTime minDate;

			// Voiding the credit balance uses tomorrow as the start date, so the date editor is
			// ignored. cbEmptyBalance_CheckedChanged also hides that editor and forces
			// credit-only.
			if (this.chkEmptyBalance.Checked)
				minDate = DateTime.Now.AddDays(1);
			else
			{
				if (this.edFromDate.Text == "")
				{
					QUAVORIXMessageBox.Show(
						this, 
						Trl.T("You must specify the recalculation start day"), 
						Trl.T("Error"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}

				// Taking .Date drops any time part, so the check below compares whole days against
				// today.
				minDate = this.edFromDate.DateTime.Date;

				// A start day in the future is refused, but today is accepted.
				if (minDate > DateTime.Now.Date)
				{
					QUAVORIXMessageBox.Show(
						this,
						Trl.T("Recalculation date is too high"),
						Trl.T("Error"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
			}

			// A No here also leaves before any state is changed.
			if (this.chkQuick.Checked && QUAVORIXMessageBox.Show(
					this,
					Trl.T("In the quick mode, all cards presents in the database will be analysed.\nDo you want to continue?"),
					Trl.T("Warning"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning) == DialogResult.No)
				return;

			// An empty card number is passed through as is; the server decides which cards
			// GetRecalcCustomersList returns for it.
			string custNum = this.cbCustomer.EditText;

			// The check above guarantees at least one box is ticked, so the final else can only
			// mean prepayment alone.
			CalcBalanceTransactionTypes recalcTransactionTypes;
			if (this.chkCredit.Checked && this.chkPrepayment.Checked)
				recalcTransactionTypes = CalcBalanceTransactionTypes.Both;
			else if (this.chkCredit.Checked)
				recalcTransactionTypes = CalcBalanceTransactionTypes.Credit;
			else
				recalcTransactionTypes = CalcBalanceTransactionTypes.Prepayment;

			// Reset before a run so the progress bar rebuilt in statusBar_DrawItem starts from
			// zero.
			this.lbResults.Items.Clear();
			this.currStep = 0;
			this.Cursor = Cursors.WaitCursor;

			try
			{
				// btnClose is disabled first because its Enabled state is the in-progress flag the
				// next click on Execute reads.
				this.btnClose.Enabled      = false;
				this.aborted               = false;
				this.btnExecute.Text       = Trl.T("Stop\nrecalculation");

				if (this.chkQuick.Checked)
				{
					// This is set before queueing so the do/while below cannot exit on its first
					// check before the pool thread starts.
					this.recalcRunning = true;
					// The array order must match the casts in RecalcBackground: index 0 is the
					// start date and index 1 is the transaction types.
					ThreadPool.QueueUserWorkItem(
						RecalcBackground,
						new object[] { minDate, recalcTransactionTypes });

					// Quick mode polls the server once a second while the work runs on a pool
					// thread; Application.DoEvents keeps the Stop button live. The loop ends when
					// RecalcBackground clears recalcRunning in its finally block, so a failed
					// server call also ends the wait.
					do
					{
						int totCards, lastCardPerformed, recalcThreadCount;
						Admin.FrontEndServer.GetRecalcData(false, out totCards, out lastCardPerformed, out recalcThreadCount);

						this.sbpCurrentCard.Text = Trl.T("Card {0} of {1}, {2} threads", lastCardPerformed, totCards, recalcThreadCount);
						// Until the server reports a total card count, totSteps is left unchanged.
						// This keeps the progress bar from being rebuilt with a maximum of zero.
						if (totCards != 0)
						{
							this.totSteps = totCards;
							this.currStep = lastCardPerformed;
							if (this.pbCurrStep != null)
								this.pbCurrStep.Value = this.currStep;
						}
						this.statusBar.Invalidate();
						Application.DoEvents();
						Thread.Sleep(1000);
					}
					while (this.recalcRunning);

				}
				else
				{

					// This is the same macro that the customer combo's fill SQL references through
					// its "!!" placeholder, and that quick mode passes to the server.
					string childFilter = SqlParser.Macros["FullAccessVisibilityChildFilter"];

					List<RecalcCustomer> customersToRecalc = Admin.FrontEndServer.GetRecalcCustomersList(
						dbAlias: Globals.DbAlias,
						transType: recalcTransactionTypes,
						visibilityCriteria: childFilter,
						cardNum: custNum);

					// The bar is built on the next status-bar repaint with this value as its
					// maximum. If the list is empty, the loop never runs and the completed message
					// is shown.
					this.totSteps = customersToRecalc.Count;
					// aborted is checked between cards only, so a stop takes effect after the
					// current card's CalculateCardBalance returns.
					for (int i = 0; i < customersToRecalc.Count && !this.aborted; ++i)
					{
						RecalcCustomer recalcCustomer = customersToRecalc[i];
						string row = Trl.T("Updating customer {0} - {1}", recalcCustomer.CardNum, recalcCustomer.Description);
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						// The step is counted before the server call, so the bar shows a card as
						// started. With 10 cards, the bar reads 3 of 10 while the third card is
						// being calculated.
						++this.currStep;
						if (this.pbCurrStep != null)
							this.pbCurrStep.PerformStep();

						this.sbpCurrentCard.Text = Trl.T("Cust.: {0} - {1}", recalcCustomer.CardNum, recalcCustomer.Description);
						this.statusBar.Invalidate();

						// This pumps messages before the blocking server call, so the new row and
						// status text show and a Stop click can be seen.
						Application.DoEvents();

						// This call blocks the UI thread until the server returns, so the form
						// cannot repaint or react to Stop while one card is being calculated.
						RecalcCustomer recalculatedCustomer = Admin.FrontEndServer.CalculateCardBalance(
							dbAlias: Globals.DbAlias,
							startDate: minDate,
							transType: recalcTransactionTypes,
							customer: recalcCustomer,
							emulateOnly: this.chkEmulate.Checked);

						// An ID of zero or below is traced as no transactions having been analysed
						// for the card.
						if (recalculatedCustomer.FirstAnalizedTransactionID > 0)
							Trace.Trc("First Analized Transaction ID : {0}", recalculatedCustomer.FirstAnalizedTransactionID);
						else
							Trace.Trc("No transactions found.");

						// Each row is both added to the list and traced, so the trace log mirrors
						// what the results list shows.
						row = Trl.T("Old prepay cash balance:    {0}", recalculatedCustomer.OldPrepayBalanceCash);
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						row = Trl.T("Old prepay voucher balance: {0}", recalculatedCustomer.OldPrepayBalanceVoucher);
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						row = Trl.T("Old prepay bonus balance:   {0}", recalculatedCustomer.OldPrepayBalanceBonus);
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						row = Trl.T("Old prepay credit balance:  {0}", recalculatedCustomer.OldCreditBalance);
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						row = " ";
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						row = Trl.T("New prepay cash balance:    {0}", recalculatedCustomer.NewPrepayBalanceCash);
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						row = Trl.T("New prepay voucher balance: {0}", recalculatedCustomer.NewPrepayBalanceVoucher);
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						row = Trl.T("New prepay bonus balance:   {0}", recalculatedCustomer.NewPrepayBalanceBonus);
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						row = Trl.T("New prepay credit balance:  {0}", recalculatedCustomer.NewCreditBalance);
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						row = "----------------------------------------";
						this.lbResults.Items.Add(row);
						Trace.Trc(row);

						// Transaction holes are shown only in emulation mode.
						if (this.chkEmulate.Checked && recalculatedCustomer.TransactionsHole != null )
						{
							row = "Probably there are operations number holes.";
							this.lbResults.Items.Add(row);
							Trace.Trc(row);

							// Each hole is reported as the pair of transactions around the gap:
							// the one before it and the one after it.
							foreach( RecalcCustomer.TransactionHole tr in recalculatedCustomer.TransactionsHole )
							{
								row = " ";
								this.lbResults.Items.Add(row);
								Trace.Trc(row);

								row = Trl.T("Between transaction: Trans num {0}, Trans date {1}, Till code {2}, Shop code {3}, Operation num {4}",
									tr.PreviousTransNum, tr.PreviousTransDate, tr.PreviousTransTillCode, tr.PreviousTransShopCode, tr.PreviousOperationNum);
								this.lbResults.Items.Add(row);
								Trace.Trc(row);

								row = " ";
								this.lbResults.Items.Add(row);
								Trace.Trc(row);

								row = Trl.T("And transaction       : Trans num {0}, Trans date {1}, Till code {2}, Shop code {3}, Operation num {4}",
									tr.NextTransNum, tr.NextTransDate, tr.NextTransTillCode, tr.NextTransShopCode, tr.NextOperationNum);
								this.lbResults.Items.Add(row);
								Trace.Trc(row);
							}

							row = "----------------------------------------";
							this.lbResults.Items.Add(row);
							Trace.Trc(row);
						}
					}
				}

				// Clearing the card text and zeroing totSteps happen before the message box, so
				// the status bar is already reset while the box is open.
				this.sbpCurrentCard.Text = "";
				
				// A totSteps of zero tells statusBar_DrawItem to dispose of the progress bar on
				// the next repaint.
				this.totSteps = 0;
				if (this.aborted)
				{
					QUAVORIXMessageBox.Show(
						this, 
						Trl.T("Operation interrupted"), 
						Trl.T("Information"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				else
				{
					QUAVORIXMessageBox.Show(
						this, 
						Trl.T("Operation successfully completed"), 
						Trl.T("Information"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				// The repaint is forced so the owner-drawn panel sees totSteps at zero and removes
				// the bar.
				this.statusBar.Invalidate();
			}
			finally
			{
				// This runs on both success and exception, so the form always returns to the idle
				// state that btnExecute_Click checks through btnClose.Enabled.
				this.Cursor = System.Windows.Forms.Cursors.Default;
				// Restoring Enabled is what makes the next click on Execute start a new run
				// instead of offering to stop.
				this.btnClose.Enabled  = true;
				this.btnExecute.Text   = Trl.T("Execute\nrecalculation");
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. The argument must be an object[] of { DateTime minDate,
		/// CalcBalanceTransactionTypes }, in that order.
		/// </summary>
		protected void RecalcBackground(object o)
		{
			// Also set before queueing, so the UI polling loop sees it true from its first
			// check even if this thread starts late.
			this.recalcRunning = true;
			try
			{
				// If the argument is not an object[], the cast throws; the catch traces it, and
				// the finally still clears recalcRunning, so the UI loop ends.
				object[] arg = (object[])o;

				// This single blocking call covers all cards; the UI thread reads progress
				// separately through GetRecalcData while it runs.
				Admin.FrontEndServer.CalculateCardsBalance(
					dbAlias: Globals.DbAlias,
					startDate: Convert.ToDateTime(arg[0]),
					transType: (CalcBalanceTransactionTypes)arg[1],
					visibilityCriteria: SqlParser.Macros["FullAccessVisibilityChildFilter"]);
				Trace.Trc("Background reacalculation cards executed.");
			}
			catch (Exception ex)
			{
				// The UI thread is not told of a failure; it sees only recalcRunning go false, and
				// then shows its message based on aborted.
				Trace.Trc("Background recalculation cards failed: {0}", ex.Message);
			}
			finally
			{
				this.recalcRunning = false;
			}
		}

		/// <summary>
		/// Quick mode hides the card selector, emulation and details controls, since it
		/// recalculates every card and fills no results list.
		/// </summary>
		protected void chkQuick_CheckedChanged(object sender, EventArgs e)
		{
			this.btnDetails.Visible = !this.chkQuick.Checked;
			this.chkEmulate.Visible = !this.chkQuick.Checked;
			this.cbCustomer.Visible = !this.chkQuick.Checked;
			this.lblCardNum.Visible = !this.chkQuick.Checked;

			// Collapse the results panel when the mode changes, because it is only useful for
			// per-card runs.
			if (this.pnlResults.Visible)
				this.btnDetails_Click(null, null);
		}

		/// <summary>
		/// The form grows or shrinks by the panel height on each toggle, so its height stays in
		/// step with the panel only if every show and hide goes through here.
		/// </summary>
		private void btnDetails_Click(object sender, System.EventArgs e)
		{

			if (this.pnlResults.Visible)
			{
				this.btnDetails.Text = Trl.T("Details >>");
				this.Height -= this.pnlResults.Height;
				this.pnlResults.Hide();
			}
			else
			{
				this.btnDetails.Text = Trl.T("Details <<");
				this.Height += this.pnlResults.Height;
				this.pnlResults.Show();
			}
		}

		/// <summary>
		/// Panel 0 is owner-drawn; a real ProgressBar is hosted on top of it, created or removed
		/// lazily on each repaint from totSteps.
		/// </summary>
		private void statusBar_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent)
		{
			// Index 0 is sbpProgress, the first panel added to the status bar and the only
			// owner-drawn one.
			if (sbdevent.Index == 0 )
			{
				// Disposing and nulling the bar lets the next run build a new one with a fresh
				// maximum.
				if (this.totSteps == 0 && this.pbCurrStep != null)
				{
					this.pbCurrStep.Dispose();
					this.pbCurrStep = null;
				}
				else if (this.totSteps != 0)
				{
					if (this.pbCurrStep == null)
					{
						// The bar is placed relative to the status bar. With a panel width of 461
						// and a bar height of 24, it is 457 wide and 16 high, placed at x 2, y 5.
						this.pbCurrStep     = new System.Windows.Forms.ProgressBar();
						this.pbCurrStep.Location = new System.Drawing.Point(2, 5);
						this.pbCurrStep.Size    = new Size(this.statusBar.Panels[sbdevent.Index].Width - 4, this.statusBar.Height - 8);
						this.pbCurrStep.Step    = 1;
						this.pbCurrStep.Maximum = this.totSteps;
						this.statusBar.Controls.Add(this.pbCurrStep);

						// A bar created mid-run is advanced to currStep so it matches work already
						// done. For example, with currStep 37 it gets 37 steps of 1.
						for (int i = 0; i < this.currStep; i++)
							this.pbCurrStep.PerformStep();
					}
					// The progress panel springs with the form width, so the bar is resized to
					// keep a 2-pixel margin on each side.
					if (pbCurrStep.Width + 4 != statusBar.Panels[sbdevent.Index].Width)
						pbCurrStep.Width = statusBar.Panels[sbdevent.Index].Width - 4;
				}
			}
		}

		/// <summary>
		/// Voiding the balance is credit-only, so prepayment is cleared and the date editor hidden.
		/// </summary>
		private void cbEmptyBalance_CheckedChanged(object sender, EventArgs e)
		{
			// Setting the two boxes fires chkPrepayment_CheckedChanged, but with Prepayment now
			// unchecked its condition is false, so the handlers do not loop.
			if (this.chkEmptyBalance.Checked)
			{
				this.chkCredit.Checked = true;
				this.chkPrepayment.Checked = false;
				this.edFromDate.Visible = false;
			}
			else
			{
				this.edFromDate.Visible = true;
			}
		}

		private void chkPrepayment_CheckedChanged(object sender, EventArgs e)
		{
			// Prepayment is not allowed together with voiding the balance, so choosing it turns
			// void mode off.
			if (this.chkPrepayment.Checked && this.chkEmptyBalance.Checked)
			{
				// Clearing this fires cbEmptyBalance_CheckedChanged, which also shows the date
				// editor, so the next line repeats that step.
				this.chkEmptyBalance.Checked = false;
				this.edFromDate.Visible = true;
			}
		}
		#endregion
		#endregion

		#region "Windows Forms Designer generated code"
		/// <summary>
		/// This designer code creates the controls and wires the handlers for Execute, Close,
		/// Details, the void, prepayment and quick check boxes, the status bar's DrawItem and the
		/// form's Load; chkCredit gets no handler. The customer combo's fill SQL carries the
		/// visibility macro placeholder.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecalcBalanceForm));
            this.btnExecute = new DevExpress.XtraEditors.SimpleButton();
            this.cbCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblCardNum = new DevExpress.XtraEditors.LabelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.chkPrepayment = new DevExpress.XtraEditors.CheckEdit();
            this.chkCredit = new DevExpress.XtraEditors.CheckEdit();
            this.pnlResults = new System.Windows.Forms.Panel();
            this.lbResults = new DevExpress.XtraEditors.ListBoxControl();
            this.btnDetails = new DevExpress.XtraEditors.SimpleButton();
            this.lblFromDate = new DevExpress.XtraEditors.LabelControl();
            this.edFromDate = new QUAVORIX.Admin.Components.DbDateEdit();
            this.chkEmulate = new DevExpress.XtraEditors.CheckEdit();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.sbpProgress = new System.Windows.Forms.StatusBarPanel();
            this.sbpCurrentCard = new System.Windows.Forms.StatusBarPanel();
            this.chkEmptyBalance = new DevExpress.XtraEditors.CheckEdit();
            this.chkQuick = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrepayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCredit.Properties)).BeginInit();
            this.pnlResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmulate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpCurrentCard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmptyBalance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkQuick.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExecute
            // 
            this.btnExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExecute.Location = new System.Drawing.Point(411, 434);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(136, 34);
            this.btnExecute.TabIndex = 6;
            this.btnExecute.Text = "Execute\nrecalculation";
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // cbCustomer
            // 
            this.cbCustomer.AlphanumericSort = true;
            this.cbCustomer.ComboFillSql = new string[] {
        "SELECT id, card_num,code, description"
        , "FROM customers"
        , "WHERE card_type <> 4"
        , "!!FullAccessVisibilityChildFilter"
        , "AND card_num is not null"
        , "ORDER BY card_num"};
            this.cbCustomer.DbController = null;
            this.cbCustomer.DbFieldName = null;
            this.cbCustomer.EditValue = resources.GetObject("cbCustomer.EditValue");
            this.cbCustomer.EditWidth = 80;
            this.cbCustomer.ExactMatch = false;
            this.cbCustomer.Location = new System.Drawing.Point(382, 9);
            this.cbCustomer.Name = "cbCustomer";
            this.cbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.cbCustomer.SearchColumnNames = new string[] {
        "Card number",
        "Code",
        "Description"};
            this.cbCustomer.Size = new System.Drawing.Size(250, 20);
            this.cbCustomer.TabIndex = 2;
            this.cbCustomer.ToOpenFormName = null;
            // 
            // lblCardNum
            // 
            this.lblCardNum.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCardNum.Appearance.Options.UseBackColor = true;
            this.lblCardNum.Appearance.Options.UseTextOptions = true;
            this.lblCardNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCardNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCardNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCardNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblCardNum.Location = new System.Drawing.Point(264, 6);
            this.lblCardNum.Name = "lblCardNum";
            this.lblCardNum.Size = new System.Drawing.Size(112, 26);
            this.lblCardNum.TabIndex = 39;
            this.lblCardNum.Text = "Card number";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(555, 434);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(104, 34);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Cancel";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkPrepayment);
            this.groupBox1.Controls.Add(this.chkCredit);
            this.groupBox1.Location = new System.Drawing.Point(8, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(224, 82);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "Transaction types";
            // 
            // chkPrepayment
            // 
            this.chkPrepayment.Location = new System.Drawing.Point(16, 51);
            this.chkPrepayment.Name = "chkPrepayment";
            this.chkPrepayment.Properties.Caption = "Prepayment";
            this.chkPrepayment.Size = new System.Drawing.Size(104, 19);
            this.chkPrepayment.TabIndex = 1;
            this.chkPrepayment.CheckedChanged += new System.EventHandler(this.chkPrepayment_CheckedChanged);
            // 
            // chkCredit
            // 
            this.chkCredit.Location = new System.Drawing.Point(16, 25);
            this.chkCredit.Name = "chkCredit";
            this.chkCredit.Properties.Caption = "Credit";
            this.chkCredit.Size = new System.Drawing.Size(104, 19);
            this.chkCredit.TabIndex = 0;
            // 
            // pnlResults
            // 
            this.pnlResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlResults.Controls.Add(this.lbResults);
            this.pnlResults.Location = new System.Drawing.Point(0, 123);
            this.pnlResults.Name = "pnlResults";
            this.pnlResults.Size = new System.Drawing.Size(659, 305);
            this.pnlResults.TabIndex = 43;
            // 
            // lbResults
            // 
            this.lbResults.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbResults.Location = new System.Drawing.Point(0, 0);
            this.lbResults.Name = "lbResults";
            this.lbResults.Size = new System.Drawing.Size(659, 305);
            this.lbResults.TabIndex = 7;
            // 
            // btnDetails
            // 
            this.btnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDetails.Location = new System.Drawing.Point(291, 434);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(112, 34);
            this.btnDetails.TabIndex = 5;
            this.btnDetails.Text = "Details >>";
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // lblFromDate
            // 
            this.lblFromDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFromDate.Appearance.Options.UseBackColor = true;
            this.lblFromDate.Appearance.Options.UseTextOptions = true;
            this.lblFromDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblFromDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFromDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFromDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblFromDate.Location = new System.Drawing.Point(264, 43);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Size = new System.Drawing.Size(112, 26);
            this.lblFromDate.TabIndex = 52;
            this.lblFromDate.Text = "From date";
            // 
            // edFromDate
            // 
            this.edFromDate.DbController = null;
            this.edFromDate.DbFieldName = "";
            this.edFromDate.DbValue = resources.GetObject("edFromDate.DbValue");
            this.edFromDate.EditValue = null;
            this.edFromDate.Location = new System.Drawing.Point(382, 46);
            this.edFromDate.Name = "edFromDate";
            this.edFromDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.edFromDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edFromDate.Properties.Mask.BeepOnError = true;
            this.edFromDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edFromDate.Size = new System.Drawing.Size(125, 20);
            this.edFromDate.TabIndex = 3;
            // 
            // chkEmulate
            // 
            this.chkEmulate.Location = new System.Drawing.Point(489, 91);
            this.chkEmulate.Name = "chkEmulate";
            this.chkEmulate.Properties.Caption = "Emulate";
            this.chkEmulate.Size = new System.Drawing.Size(141, 19);
            this.chkEmulate.TabIndex = 4;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 470);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sbpProgress,
            this.sbpCurrentCard});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(661, 24);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 54;
            this.statusBar.Text = "statusBar";
            this.statusBar.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar_DrawItem);
            // 
            // sbpProgress
            // 
            this.sbpProgress.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.sbpProgress.Name = "sbpProgress";
            this.sbpProgress.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.sbpProgress.Width = 461;
            // 
            // sbpCurrentCard
            // 
            this.sbpCurrentCard.Name = "sbpCurrentCard";
            this.sbpCurrentCard.Width = 200;
            // 
            // chkEmptyBalance
            // 
            this.chkEmptyBalance.Location = new System.Drawing.Point(24, 91);
            this.chkEmptyBalance.Name = "chkEmptyBalance";
            this.chkEmptyBalance.Properties.Caption = "Void Credit balance";
            this.chkEmptyBalance.Size = new System.Drawing.Size(208, 19);
            this.chkEmptyBalance.TabIndex = 1;
            this.chkEmptyBalance.CheckedChanged += new System.EventHandler(this.cbEmptyBalance_CheckedChanged);
            // 
            // chkQuick
            // 
            this.chkQuick.Location = new System.Drawing.Point(267, 91);
            this.chkQuick.Name = "chkQuick";
            this.chkQuick.Properties.Caption = "Quick mode";
            this.chkQuick.Size = new System.Drawing.Size(141, 19);
            this.chkQuick.TabIndex = 55;
            this.chkQuick.CheckedChanged += new System.EventHandler(this.chkQuick_CheckedChanged);
            // 
            // RecalcBalanceForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(661, 494);
            this.Controls.Add(this.chkQuick);
            this.Controls.Add(this.chkEmptyBalance);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.chkEmulate);
            this.Controls.Add(this.lblFromDate);
            this.Controls.Add(this.edFromDate);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.pnlResults);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.cbCustomer);
            this.Controls.Add(this.lblCardNum);
            this.Controls.Add(this.btnExecute);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MenuText = "Recalculate Card Balances";
            this.MinimizeBox = false;
            this.Name = "RecalcBalanceForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Management";
            this.RibbonPageName = "Tasks";
            this.ShowInTaskbar = false;
            this.Text = "Card Balances Recalculation";
            this.Load += new System.EventHandler(this.RecalcBalanceForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkPrepayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCredit.Properties)).EndInit();
            this.pnlResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lbResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmulate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpCurrentCard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmptyBalance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkQuick.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
