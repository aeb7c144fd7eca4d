/*
 * Counts the rows of trans_calrafen_transactions for one till or restaurant hall whose stored
 * concept store, profit center or business channel differ from the ids held in hidden labels,
 * limited to sales from a chosen day onward, and after a confirmation overwrites those three
 * columns with the label ids. The caller fills the labels, sets dashboardEntity and calls
 * SetupForm, and any later non-empty date change recounts. Each count rebuilds
 * TransactionIdCommaSeparatedList as a side effect, and the update reads that list instead of
 * querying again. The labels must therefore be filled before the count, and the count must run
 * before Save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Valnotia.Diagnostic;
using Plugin.Calrafen.TransactionExtension.Admin.Enums;

namespace Plugin.Calrafen.TransactionExtension.Admin.Forms
{
    /// <summary>
    /// Admin form for applying the current settings retroactively to existing transactions
    /// </summary>
    public class RetroactiveTransactionsForm : XtraForm
    {
        /// <summary>
        /// Must be set before SetupForm is called. It selects which query does the counting.
        /// </summary>
        public Plugin.Calrafen.TransactionExtension.Admin.Enums.EnumDashboardEntity dashboardEntity;
        /// <summary>
        /// Written by the select method that last ran and read only by
        /// UpdateTransCalrafenTransactions. It stays empty until a count finds rows, and the
        /// default branch of SetupForm leaves it as it was.
        /// </summary>
        private string TransactionIdCommaSeparatedList = string.Empty;

        #region Constructor

        public RetroactiveTransactionsForm()
        {
            // No count runs here, so the count label starts empty and Save stays disabled until
            // SetupForm sets a non-zero number.
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        private void RetroactiveTransactionsForm_Load(object sender, EventArgs e)
        {
            // Before SetupForm has run the count label is empty, so Save is disabled when the form
            // first appears.
            ButtonToggle();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Save is enabled only after a count has been shown and it is not zero.
        /// </summary>
        private void ButtonToggle()
        {
            btnSave.Enabled = !string.IsNullOrEmpty(lblTransactionsAffectedCount.Text) && lblTransactionsAffectedCount.Text != "0";
        }

        /// <summary>
        /// Turns a label's text into a literal for the SQL text: "42" gives "42", while empty or
        /// non-numeric text gives "NULL". Only digits can reach the query this way.
        /// </summary>
        private static string SqlId(string text)
        {
            long id;
            // long.TryParse accepts a sign and surrounding whitespace, so " 12 " gives "12" and
            // "-5" gives "-5", while "3a" gives "NULL".
            return long.TryParse(text, out id) ? id.ToString() : "NULL";
        }

        /// <summary>
        /// Recounts the sales that would change for the selected till or hall and refreshes the
        /// label and the Save button. Any other entity leaves the count at 0, which keeps Save
        /// disabled.
        /// </summary>
        public void SetupForm()
        {
            // Starting at 0 makes an unhandled entity show "0", which ButtonToggle treats as
            // nothing to save.
            int count = 0;

            switch (dashboardEntity)
            {
                case EnumDashboardEntity.Till:
                    count = SelectTransCalrafenTransactionsForTill().Count;
                    break;
                case EnumDashboardEntity.RestaurantHall:
                    count = SelectTransCalrafenTransactionsForRestaurantHall().Count;
                    break;
                default:
                    break;
            }

            // The heading repeats the editor's displayed text, so it shows the date in the
            // editor's own format and not the yyyy-MM-dd form the query uses.
            lblTransactionsAffectedText.Text = Trl.T("Number of transactions to update (from date {0}):", edDateFrom.Text);
            lblTransactionsAffectedCount.Text = count.ToString();

            // The label has to be set before this call, because the enable rule reads the label
            // text and not the local count.
            ButtonToggle();
        }

        /// <summary>
        /// InitializeComponent sets EditValue before it attaches this handler, so the designer's
        /// initial date does not start a count. Any later change, including one made by the caller,
        /// recounts with whatever labels and entity are set at that moment.
        /// </summary>
        private void edDateFrom_EditValueChanged(object sender, EventArgs e)
        {
            // An empty date text is skipped, so clearing the editor keeps the previous count.
            if (!string.IsNullOrEmpty(edDateFrom.Text))
            {
                SetupForm();
            }
        }

        private void FillFormSelectingTransactions()
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and returns Cancel to the caller.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Nothing is written unless the user confirms. After confirmation the dialog returns OK
        /// even if the update reported zero rows or threw, since both cases are handled inside the
        /// update.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (AskIfRetroactiveTransactions())
            {
                // The returned row count is not used here, because the method already showed its
                // own success or error message.
                UpdateTransCalrafenTransactions();

                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns the distinct transaction ids for the till and rebuilds the quoted id list in the
        /// same pass. SetupForm uses only the list's Count. When an exception occurs part way
        /// through, the ids read before it remain in both the list and the string.
        /// </summary>
        private List<int> SelectTransCalrafenTransactionsForTill()
        {
            string trcMethod = "SelectTransCalrafenTransactions";

            // Reset before querying, because the update uses whatever list the most recent count
            // produced. The count therefore has to run after the labels are filled and before
            // Save.
            TransactionIdCommaSeparatedList = string.Empty;
            List<int> retval = new List<int>();
            try
            {
                // Returning here leaves the id string empty and the count at 0, so Save stays
                // disabled.
                if (string.IsNullOrEmpty(lblTillOrHallId.Text))
                {
                    // no till selected
                    return retval;
                }

                // An empty current id gives "IS NOT NULL", so any sale with a stored value counts
                // as differing. The three tests are ORed, so one differing column is enough to
                // select the sale.
                string conceptStore = string.IsNullOrEmpty(lblConceptStoreId.Text) ? "IS NOT NULL" : "IS NULL OR tgt.CONCEPT_STORE_ID != " + SqlId(lblConceptStoreId.Text);
                string profitCenter = string.IsNullOrEmpty(lblProfitCenterId.Text) ? "IS NOT NULL" : "IS NULL OR tgt.PROFIT_CENTER_ID != " + SqlId(lblProfitCenterId.Text);
                string businessChannel = string.IsNullOrEmpty(lblBusinessChannelId.Text) ? "IS NOT NULL" : "IS NULL OR tgt.BUSINESS_CHANNEL != " + SqlId(lblBusinessChannelId.Text);
                // Only the day is kept, so sales from midnight of the chosen date onward are
                // included.
                string dateto = edDateFrom.DateTime.ToString("yyyy-MM-dd");
                // For example, till "12", concept store "3" and empty profit center and business
                // channel give WHERE till_id = 12 AND (tgt.CONCEPT_STORE_ID IS NULL OR
                // tgt.CONCEPT_STORE_ID != 3 OR tgt.PROFIT_CENTER_ID IS NOT NULL OR
                // tgt.BUSINESS_CHANNEL IS NOT NULL). The join to transactions is needed only for
                // TRANS_DATE.
                string sql =
                    $"SELECT DISTINCT tgt.TRANSACTION_ID " +
                    $"FROM trans_calrafen_transactions tgt " +
                    $"INNER JOIN transactions t ON tgt.transaction_id = t.ID " +
                    $"WHERE till_id = {SqlId(lblTillOrHallId.Text)} " +
                    $"AND (tgt.CONCEPT_STORE_ID {conceptStore} OR tgt.PROFIT_CENTER_ID {profitCenter} OR tgt.BUSINESS_CHANNEL {businessChannel} ) " +
                    $"AND t.TRANS_DATE >= to_date('{dateto}','yyyy-MM-dd')";

                DataTable dt = Globals.SelectDataTable(sql);
                foreach (DataRow dr in dt.Rows)
                {
                    int transactionId = SafeConvert.ToInt32(dr["TRANSACTION_ID"]);
                    retval.Add(transactionId);

                    if (!string.IsNullOrEmpty(TransactionIdCommaSeparatedList))
                    {
                        TransactionIdCommaSeparatedList += ", ";
                    }

                    // Each id is quoted and comma-joined for the IN clause of the update, e.g. ids
                    // 7 and 9 give "'7', '9'".
                    TransactionIdCommaSeparatedList += "\'" + transactionId.ToString() + "\'";
                }
            }
            catch (Exception ex)
            {
                // The exception is traced and not rethrown, so the form shows the number of ids
                // collected before the failure, often 0.
                Trace.TrcException(trcMethod, ex);

            }

            return retval;
        }



        /// <summary>
        /// Works like the till variant but filters by hall. The label id is looked up in
        /// RESTAURANT_HALLS, and its code is compared with HALL_NUM in trans_tables. max(code)
        /// makes the subquery return one value, or NULL when no hall has that id, in which case no
        /// row matches.
        /// </summary>
        private List<int> SelectTransCalrafenTransactionsForRestaurantHall()
        {
            string trcMethod = "SelectTransCalrafenTransactionsForRestaurantHall";

            // Reset for the same reason as in the till variant, so a hall count never reuses ids
            // from an earlier till count.
            TransactionIdCommaSeparatedList = string.Empty;
            List<int> retval = new List<int>();
            try
            {
                if (string.IsNullOrEmpty(lblTillOrHallId.Text))
                {
                    // no hall selected
                    return retval;
                }

                string conceptStore = string.IsNullOrEmpty(lblConceptStoreId.Text) ? "IS NOT NULL" : "IS NULL OR tgt.CONCEPT_STORE_ID != " + SqlId(lblConceptStoreId.Text);
                string profitCenter = string.IsNullOrEmpty(lblProfitCenterId.Text) ? "IS NOT NULL" : "IS NULL OR tgt.PROFIT_CENTER_ID != " + SqlId(lblProfitCenterId.Text);
                string businessChannel = string.IsNullOrEmpty(lblBusinessChannelId.Text) ? "IS NOT NULL" : "IS NULL OR tgt.BUSINESS_CHANNEL != " + SqlId(lblBusinessChannelId.Text);
                string dateto = edDateFrom.DateTime.ToString("yyyy-MM-dd");
                // A sale with several trans_tables rows would appear more than once after the
                // join, and DISTINCT collapses the duplicates so the count is per transaction. The
                // space before WHERE sits at the start of the next fragment because the previous
                // one has none.
                string sql =
                    $"SELECT DISTINCT tgt.TRANSACTION_ID " +
                    $"FROM trans_calrafen_transactions tgt " +
                    $"INNER JOIN transactions t ON tgt.transaction_id = t.ID " +
                    $"INNER JOIN trans_tables tt ON tgt.transaction_id = tt.transaction_id" +
                    $" WHERE HALL_NUM = (SELECT max(code) FROM RESTAURANT_HALLS WHERE  ID = {SqlId(lblTillOrHallId.Text)}) " +
                    $"AND (tgt.CONCEPT_STORE_ID {conceptStore} OR tgt.PROFIT_CENTER_ID {profitCenter} OR tgt.BUSINESS_CHANNEL {businessChannel} ) " +
                    $"AND t.TRANS_DATE >= to_date('{dateto}','yyyy-MM-dd')";

                DataTable dt = Globals.SelectDataTable(sql);
                foreach (DataRow dr in dt.Rows)
                {
                    int transactionId = SafeConvert.ToInt32(dr["TRANSACTION_ID"]);
                    retval.Add(transactionId);

                    if (!string.IsNullOrEmpty(TransactionIdCommaSeparatedList))
                    {
                        TransactionIdCommaSeparatedList += ", ";
                    }

                    TransactionIdCommaSeparatedList += "\'" + transactionId.ToString() + "\'";
                }
            }
            catch (Exception ex)
            {
                // As in the till variant, a failure leaves whatever ids were gathered before it.
                Trace.TrcException(trcMethod, ex);

            }

            return retval;
        }

        /// <summary>
        /// Writes the label ids into every row listed by the last count and reports the outcome to
        /// the user. It returns the row count from ExecuteSql, or 0 when an exception is caught.
        /// </summary>
        private int UpdateTransCalrafenTransactions()
        {
            int retval = 0;
            string trcMethod = "UpdateTransCalrafenTransactions";

            try
            {
                // An empty current id writes NULL into the column. Otherwise the numeric id is
                // written as a quoted literal.
                string conceptStore = string.IsNullOrEmpty(lblConceptStoreId.Text)? "= NULL" : "= \'" + SqlId(lblConceptStoreId.Text) + "\'";
                string profitCenter = string.IsNullOrEmpty(lblProfitCenterId.Text)? "= NULL" : "= \'" + SqlId(lblProfitCenterId.Text) + "\'";
                string businessChannel = string.IsNullOrEmpty(lblBusinessChannelId.Text)? "= NULL" : "= \'" + SqlId(lblBusinessChannelId.Text) + "\'";

                // Uses the list from the last count, not a fresh query. Changes made since that
                // count are not seen here.
                // GetFilterList sends the ids in IN lists of at most 1000 entries each, joined with OR.
                var transactionIds = new System.Collections.Specialized.StringCollection();
                // Splitting on ", " reverses the join in the select methods, so "'7', '9'" becomes
                // the entries "'7'" and "'9'".
                transactionIds.AddRange(TransactionIdCommaSeparatedList.Split(new[] { ", " }, StringSplitOptions.None));
                string sql = $"UPDATE trans_calrafen_transactions SET CONCEPT_STORE_ID {conceptStore}, PROFIT_CENTER_ID {profitCenter}, BUSINESS_CHANNEL {businessChannel} WHERE {SqlHelper.GetFilterList(transactionIds, "TRANSACTION_ID", false, false)}";

                // The code treats this return value as the number of affected rows, and the checks
                // below depend on that.
                retval = Globals.Server.ExecuteSql(Globals.DbAlias, sql);

                // The trace records the till or hall description and id together with the result,
                // which ties each update to its selection.
                Trace.Trc(trcMethod, $"Id {lblTillOrHallCodeDescription.Text}={lblTillOrHallId.Text} trans_calrafen_transactions rows update result: {retval}");

                // Zero affected rows is reported as an error, and the form stays usable.
                if (retval == 0)
                {
                    QUAVORIXMessageBox.Show(this, "Transactions were not correctly updated", Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning here skips the information message, so only one message box is
                    // shown.
                    return retval;
                }

                // The message shows the counted number, not the number of rows the update
                // returned.
                QUAVORIXMessageBox.Show(this, $"{lblTransactionsAffectedCount.Text} rows updated", Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Trace.TrcException(trcMethod, ex);
                // Any failure while building or running the update shows the same message as the
                // zero-row case and then returns 0.
                QUAVORIXMessageBox.Show(this, "Transactions were not correctly updated", Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return retval;
        }

        /// <summary>
        /// Returns true only for Yes. Closing the box in any other way counts as No, and nothing is
        /// written.
        /// </summary>
        private bool AskIfRetroactiveTransactions()
        {
            // The count is taken from the label, so it matches the number the user saw.
            DialogResult dlgResult = QUAVORIXMessageBox.Show(string.Format(Trl.T("This will update {0} transactions. Do you want to proceed?"), $"{lblTransactionsAffectedCount.Text}\n"), Trl.T("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            return dlgResult == DialogResult.Yes;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The null check lets disposal run even when no component container was created. The base
        /// call then disposes the form and the controls it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IDE generated code

        /// <summary>
        /// Builds the layout. Each setting has three columns: a caption label, a hidden id label
        /// that the queries read, and a description label. The concept store, profit center and
        /// business channel rows also have a fourth "Old" label. The BeginInit and EndInit calls
        /// bracket the date editor's property setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDateFrom = new System.Windows.Forms.Label();
            this.lblShopText = new System.Windows.Forms.Label();
            this.lblShopId = new System.Windows.Forms.Label();
            this.lblShopCodeDescription = new System.Windows.Forms.Label();
            this.lblTillOrHallText = new System.Windows.Forms.Label();
            this.lblTillOrHallId = new System.Windows.Forms.Label();
            this.lblTillOrHallCodeDescription = new System.Windows.Forms.Label();
            this.lblConceptStoreText = new System.Windows.Forms.Label();
            this.lblConceptStoreId = new System.Windows.Forms.Label();
            this.lblConceptStoreCodeDescription = new System.Windows.Forms.Label();
            this.lblConceptStoreCodeDescriptionOld = new System.Windows.Forms.Label();
            this.lblProfitCenterText = new System.Windows.Forms.Label();
            this.lblProfitCenterId = new System.Windows.Forms.Label();
            this.lblProfitCenterCodeDescription = new System.Windows.Forms.Label();
            this.lblProfitCenterCodeDescriptionOld = new System.Windows.Forms.Label();
            this.lblBusinessChannelText = new System.Windows.Forms.Label();
            this.lblBusinessChannelId = new System.Windows.Forms.Label();
            this.lblBusinessChannelDescription = new System.Windows.Forms.Label();
            this.lblBusinessChannelDescriptionOld = new System.Windows.Forms.Label();
            this.lblTransactionsAffectedText = new System.Windows.Forms.Label();
            this.lblTransactionsAffectedCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCancel.Location = new System.Drawing.Point(543, 19);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = global::QUAVORIX.Translation.Trl.T("&Cancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(430, 19);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 25);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = global::QUAVORIX.Translation.Trl.T("&Save");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(185, 22);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edDateFrom.Size = new System.Drawing.Size(96, 22);
            this.edDateFrom.TabIndex = 1;
            this.edDateFrom.EditValueChanged += new System.EventHandler(this.edDateFrom_EditValueChanged);
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDateFrom.BackColor = System.Drawing.Color.Transparent;
            this.lblDateFrom.Font = new System.Drawing.Font("Tahoma", 7.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDateFrom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.lblDateFrom.Location = new System.Drawing.Point(12, 22);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Size = new System.Drawing.Size(167, 23);
            this.lblDateFrom.TabIndex = 0;
            this.lblDateFrom.Text = global::QUAVORIX.Translation.Trl.T("Select retroactive date");
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblShopText
            // 
            this.lblShopText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblShopText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(183)))), ((int)(((byte)(100)))));
            this.lblShopText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblShopText.Font = new System.Drawing.Font("Tahoma", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShopText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.lblShopText.Location = new System.Drawing.Point(12, 60);
            this.lblShopText.Name = "lblShopText";
            this.lblShopText.Size = new System.Drawing.Size(120, 23);
            this.lblShopText.TabIndex = 4;
            this.lblShopText.Text = global::QUAVORIX.Translation.Trl.T("Shop");
            this.lblShopText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblShopId
            // 
            this.lblShopId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblShopId.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblShopId.Font = new System.Drawing.Font("Tahoma", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShopId.Location = new System.Drawing.Point(140, 60);
            this.lblShopId.Name = "lblShopId";
            this.lblShopId.Size = new System.Drawing.Size(40, 23);
            this.lblShopId.TabIndex = 5;
            this.lblShopId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblShopId.Visible = false;
            // 
            // lblShopCodeDescription
            // 
            this.lblShopCodeDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblShopCodeDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.lblShopCodeDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblShopCodeDescription.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblShopCodeDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.lblShopCodeDescription.Location = new System.Drawing.Point(185, 60);
            this.lblShopCodeDescription.Name = "lblShopCodeDescription";
            this.lblShopCodeDescription.Size = new System.Drawing.Size(448, 23);
            this.lblShopCodeDescription.TabIndex = 6;
            this.lblShopCodeDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTillOrHallText
            // 
            this.lblTillOrHallText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTillOrHallText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(183)))), ((int)(((byte)(100)))));
            this.lblTillOrHallText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTillOrHallText.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblTillOrHallText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.lblTillOrHallText.Location = new System.Drawing.Point(12, 90);
            this.lblTillOrHallText.Name = "lblTillOrHallText";
            this.lblTillOrHallText.Size = new System.Drawing.Size(120, 23);
            this.lblTillOrHallText.TabIndex = 7;
            this.lblTillOrHallText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTillOrHallId
            // 
            this.lblTillOrHallId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTillOrHallId.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTillOrHallId.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblTillOrHallId.Location = new System.Drawing.Point(140, 90);
            this.lblTillOrHallId.Name = "lblTillOrHallId";
            this.lblTillOrHallId.Size = new System.Drawing.Size(40, 23);
            this.lblTillOrHallId.TabIndex = 8;
            this.lblTillOrHallId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTillOrHallId.Visible = false;
            // 
            // lblTillOrHallCodeDescription
            // 
            this.lblTillOrHallCodeDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTillOrHallCodeDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.lblTillOrHallCodeDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTillOrHallCodeDescription.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblTillOrHallCodeDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.lblTillOrHallCodeDescription.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTillOrHallCodeDescription.Location = new System.Drawing.Point(185, 90);
            this.lblTillOrHallCodeDescription.Name = "lblTillOrHallCodeDescription";
            this.lblTillOrHallCodeDescription.Size = new System.Drawing.Size(448, 23);
            this.lblTillOrHallCodeDescription.TabIndex = 9;
            this.lblTillOrHallCodeDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblConceptStoreText
            // 
            this.lblConceptStoreText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConceptStoreText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(122)))), ((int)(((byte)(181)))));
            this.lblConceptStoreText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblConceptStoreText.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblConceptStoreText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.lblConceptStoreText.Location = new System.Drawing.Point(12, 120);
            this.lblConceptStoreText.Name = "lblConceptStoreText";
            this.lblConceptStoreText.Size = new System.Drawing.Size(120, 23);
            this.lblConceptStoreText.TabIndex = 10;
            this.lblConceptStoreText.Text = global::QUAVORIX.Translation.Trl.T("Concept Store");
            this.lblConceptStoreText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblConceptStoreId
            // 
            this.lblConceptStoreId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConceptStoreId.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblConceptStoreId.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblConceptStoreId.Location = new System.Drawing.Point(140, 120);
            this.lblConceptStoreId.Name = "lblConceptStoreId";
            this.lblConceptStoreId.Size = new System.Drawing.Size(40, 23);
            this.lblConceptStoreId.TabIndex = 11;
            this.lblConceptStoreId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblConceptStoreId.Visible = false;
            // 
            // lblConceptStoreCodeDescription
            // 
            this.lblConceptStoreCodeDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConceptStoreCodeDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblConceptStoreCodeDescription.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblConceptStoreCodeDescription.Location = new System.Drawing.Point(185, 120);
            this.lblConceptStoreCodeDescription.Name = "lblConceptStoreCodeDescription";
            this.lblConceptStoreCodeDescription.Size = new System.Drawing.Size(216, 23);
            this.lblConceptStoreCodeDescription.TabIndex = 12;
            this.lblConceptStoreCodeDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblConceptStoreCodeDescriptionOld
            // 
            this.lblConceptStoreCodeDescriptionOld.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConceptStoreCodeDescriptionOld.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(77)))), ((int)(((byte)(47)))));
            this.lblConceptStoreCodeDescriptionOld.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblConceptStoreCodeDescriptionOld.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblConceptStoreCodeDescriptionOld.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.lblConceptStoreCodeDescriptionOld.Location = new System.Drawing.Point(417, 120);
            this.lblConceptStoreCodeDescriptionOld.Name = "lblConceptStoreCodeDescriptionOld";
            this.lblConceptStoreCodeDescriptionOld.Size = new System.Drawing.Size(216, 23);
            this.lblConceptStoreCodeDescriptionOld.TabIndex = 13;
            this.lblConceptStoreCodeDescriptionOld.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProfitCenterText
            // 
            this.lblProfitCenterText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProfitCenterText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(122)))), ((int)(((byte)(181)))));
            this.lblProfitCenterText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblProfitCenterText.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblProfitCenterText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.lblProfitCenterText.Location = new System.Drawing.Point(12, 150);
            this.lblProfitCenterText.Name = "lblProfitCenterText";
            this.lblProfitCenterText.Size = new System.Drawing.Size(120, 23);
            this.lblProfitCenterText.TabIndex = 14;
            this.lblProfitCenterText.Text = global::QUAVORIX.Translation.Trl.T("Profit Center");
            this.lblProfitCenterText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProfitCenterId
            // 
            this.lblProfitCenterId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProfitCenterId.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblProfitCenterId.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblProfitCenterId.Location = new System.Drawing.Point(140, 150);
            this.lblProfitCenterId.Name = "lblProfitCenterId";
            this.lblProfitCenterId.Size = new System.Drawing.Size(40, 23);
            this.lblProfitCenterId.TabIndex = 15;
            this.lblProfitCenterId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProfitCenterId.Visible = false;
            // 
            // lblProfitCenterCodeDescription
            // 
            this.lblProfitCenterCodeDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProfitCenterCodeDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblProfitCenterCodeDescription.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblProfitCenterCodeDescription.Location = new System.Drawing.Point(185, 150);
            this.lblProfitCenterCodeDescription.Name = "lblProfitCenterCodeDescription";
            this.lblProfitCenterCodeDescription.Size = new System.Drawing.Size(216, 23);
            this.lblProfitCenterCodeDescription.TabIndex = 16;
            this.lblProfitCenterCodeDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProfitCenterCodeDescriptionOld
            // 
            this.lblProfitCenterCodeDescriptionOld.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProfitCenterCodeDescriptionOld.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(77)))), ((int)(((byte)(47)))));
            this.lblProfitCenterCodeDescriptionOld.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblProfitCenterCodeDescriptionOld.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblProfitCenterCodeDescriptionOld.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.lblProfitCenterCodeDescriptionOld.Location = new System.Drawing.Point(417, 150);
            this.lblProfitCenterCodeDescriptionOld.Name = "lblProfitCenterCodeDescriptionOld";
            this.lblProfitCenterCodeDescriptionOld.Size = new System.Drawing.Size(216, 23);
            this.lblProfitCenterCodeDescriptionOld.TabIndex = 17;
            this.lblProfitCenterCodeDescriptionOld.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBusinessChannelText
            // 
            this.lblBusinessChannelText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBusinessChannelText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(122)))), ((int)(((byte)(181)))));
            this.lblBusinessChannelText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBusinessChannelText.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblBusinessChannelText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.lblBusinessChannelText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBusinessChannelText.Location = new System.Drawing.Point(12, 180);
            this.lblBusinessChannelText.Name = "lblBusinessChannelText";
            this.lblBusinessChannelText.Size = new System.Drawing.Size(120, 23);
            this.lblBusinessChannelText.TabIndex = 18;
            this.lblBusinessChannelText.Text = global::QUAVORIX.Translation.Trl.T("Business Channel");
            this.lblBusinessChannelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBusinessChannelId
            // 
            this.lblBusinessChannelId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBusinessChannelId.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBusinessChannelId.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblBusinessChannelId.Location = new System.Drawing.Point(140, 180);
            this.lblBusinessChannelId.Name = "lblBusinessChannelId";
            this.lblBusinessChannelId.Size = new System.Drawing.Size(40, 23);
            this.lblBusinessChannelId.TabIndex = 19;
            this.lblBusinessChannelId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBusinessChannelId.Visible = false;
            // 
            // lblBusinessChannelDescription
            // 
            this.lblBusinessChannelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBusinessChannelDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBusinessChannelDescription.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblBusinessChannelDescription.Location = new System.Drawing.Point(185, 180);
            this.lblBusinessChannelDescription.Name = "lblBusinessChannelDescription";
            this.lblBusinessChannelDescription.Size = new System.Drawing.Size(216, 23);
            this.lblBusinessChannelDescription.TabIndex = 20;
            this.lblBusinessChannelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBusinessChannelDescriptionOld
            // 
            this.lblBusinessChannelDescriptionOld.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBusinessChannelDescriptionOld.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(77)))), ((int)(((byte)(47)))));
            this.lblBusinessChannelDescriptionOld.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBusinessChannelDescriptionOld.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.lblBusinessChannelDescriptionOld.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.lblBusinessChannelDescriptionOld.Location = new System.Drawing.Point(417, 180);
            this.lblBusinessChannelDescriptionOld.Name = "lblBusinessChannelDescriptionOld";
            this.lblBusinessChannelDescriptionOld.Size = new System.Drawing.Size(216, 23);
            this.lblBusinessChannelDescriptionOld.TabIndex = 21;
            this.lblBusinessChannelDescriptionOld.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTransactionsAffectedText
            // 
            this.lblTransactionsAffectedText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTransactionsAffectedText.Font = new System.Drawing.Font("Tahoma", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTransactionsAffectedText.Location = new System.Drawing.Point(12, 210);
            this.lblTransactionsAffectedText.Name = "lblTransactionsAffectedText";
            this.lblTransactionsAffectedText.Size = new System.Drawing.Size(389, 23);
            this.lblTransactionsAffectedText.TabIndex = 22;
            this.lblTransactionsAffectedText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTransactionsAffectedCount
            // 
            this.lblTransactionsAffectedCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTransactionsAffectedCount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(183)))), ((int)(((byte)(100)))));
            this.lblTransactionsAffectedCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTransactionsAffectedCount.Font = new System.Drawing.Font("Tahoma", 7.25F, System.Drawing.FontStyle.Bold);
            this.lblTransactionsAffectedCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.lblTransactionsAffectedCount.Location = new System.Drawing.Point(563, 210);
            this.lblTransactionsAffectedCount.Name = "lblTransactionsAffectedCount";
            this.lblTransactionsAffectedCount.Size = new System.Drawing.Size(70, 23);
            this.lblTransactionsAffectedCount.TabIndex = 23;
            this.lblTransactionsAffectedCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RetroactiveTransactionsForm
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
            this.ClientSize = new System.Drawing.Size(648, 256);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.lblShopText);
            this.Controls.Add(this.lblShopId);
            this.Controls.Add(this.lblShopCodeDescription);
            this.Controls.Add(this.lblTillOrHallText);
            this.Controls.Add(this.lblTillOrHallId);
            this.Controls.Add(this.lblTillOrHallCodeDescription);
            this.Controls.Add(this.lblConceptStoreText);
            this.Controls.Add(this.lblConceptStoreId);
            this.Controls.Add(this.lblConceptStoreCodeDescription);
            this.Controls.Add(this.lblConceptStoreCodeDescriptionOld);
            this.Controls.Add(this.lblProfitCenterText);
            this.Controls.Add(this.lblProfitCenterId);
            this.Controls.Add(this.lblProfitCenterCodeDescription);
            this.Controls.Add(this.lblProfitCenterCodeDescriptionOld);
            this.Controls.Add(this.lblBusinessChannelText);
            this.Controls.Add(this.lblBusinessChannelId);
            this.Controls.Add(this.lblBusinessChannelDescription);
            this.Controls.Add(this.lblBusinessChannelDescriptionOld);
            this.Controls.Add(this.lblTransactionsAffectedText);
            this.Controls.Add(this.lblTransactionsAffectedCount);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimizeBox = false;
            this.Name = "RetroactiveTransactionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::QUAVORIX.Translation.Trl.T("Do the changes have a retroactive effect on transactions?");
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private SimpleButton btnCancel;
        private SimpleButton btnSave;
        /// <summary>
        /// This field is public so the caller can preset the date, which triggers a recount through
        /// EditValueChanged.
        /// </summary>
        public DbDateEdit edDateFrom;
        public Label lblDateFrom;
        public Label lblShopText;
        public Label lblShopId;
        public Label lblShopCodeDescription;
        public Label lblTillOrHallText;
        /// <summary>
        /// The caller fills this hidden label. Empty text means no till or hall, and both counts
        /// then return nothing.
        /// </summary>
        public Label lblTillOrHallId;
        public Label lblTillOrHallCodeDescription;
        public Label lblConceptStoreText;
        /// <summary>
        /// An empty value here, or in the other two hidden id labels, counts every sale with a
        /// stored value as differing, and the update then writes NULL.
        /// </summary>
        public Label lblConceptStoreId;
        public Label lblConceptStoreCodeDescription;
        public Label lblConceptStoreCodeDescriptionOld;
        public Label lblProfitCenterText;
        public Label lblProfitCenterId;
        public Label lblProfitCenterCodeDescription;
        public Label lblProfitCenterCodeDescriptionOld;
        public Label lblBusinessChannelText;
        public Label lblBusinessChannelId;
        public Label lblBusinessChannelDescription;
        public Label lblBusinessChannelDescriptionOld;
        public Label lblTransactionsAffectedText;
        /// <summary>
        /// Its text is the single source for the Save rule, the confirmation prompt and the success
        /// message.
        /// </summary>
        public Label lblTransactionsAffectedCount;
        private IContainer components;
        #endregion
    }
}
