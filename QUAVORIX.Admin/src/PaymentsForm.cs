/*
 * Edits payment definitions stored in the PAYMENTS table through a data-bound form whose
 * controller loads, searches and saves records, with descriptions translated through LAN_PAYMENTS.
 * Changing the payment type or the amount input re-runs helpers that enable, lock or preset
 * dependent controls such as amount input, printout type and immediate authorization. Before an
 * update is saved, a chain of checks can rewrite selected records or cancel the save, and it shows
 * a message box for each refusal. CanDisablePayment and HandlePaymentIsInUseError are virtual, so
 * a derived form can change the in-use check and how it is reported.
 */
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;
using QUAVORIX.SharedData.DbData;
using System.ComponentModel;
using DevExpress.XtraLayout;
using System.Linq;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.SharedData;

namespace QUAVORIX.Admin
{
    public partial class PaymentsForm : FormBase
    {
        /// <summary>
        /// Gates the in-use check in dbController_BeforeUpdate, because CanDisablePayment is called
        /// only while this is true.
        /// </summary>
        private bool _isValidPresent;
        private readonly IContainer components;

        public PaymentsForm()
        {
            // Builds the controls and attaches the controller's BeforeInsert and BeforeUpdate
            // handlers and the combo change handlers, so the logic below runs only through those
            // events.
            InitializeComponent();
        }

        /// <summary>
        /// Runs before a save and returning false cancels it. The steps run in order and stop at
        /// the first rejection: force the overtendering flag, block payment type changes, check
        /// that the payment can be disabled, check the type/use combination, then check the amount
        /// bounds.
        /// </summary>
        private bool dbController_BeforeUpdate()
        {
            // Walks every selected record by index, so a save of several records forces the flag
            // on each one, not only on the record on screen.
            for(int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                DbDataRecord record = dbController.SelectedRecords.GetRecord(i);
                // Takes the type from the record itself rather than from the combo, so each
                // selected record is judged by its own stored type.
                int paymentType = Convert.ToInt32(record["payment_type"]);

                // Types not listed fall through untouched and keep whatever the checkbox wrote.
                switch (paymentType)
                {
                    // Customer card, debtor and subsidy payments are always stored with
                    // overtendering off, whatever the checkbox shows. This write happens before
                    // any check below can cancel, so the records keep it even when the save is
                    // refused.
                    case (int)DbPayment.PaymentType.CUSTOMER:
                    case (int)DbPayment.PaymentType.DEBTOR:
                    case (int)DbPayment.PaymentType.SUBSIDY:
                        record["overtendering_allowed"] = 0;
                        break;
                }
            }
            
            // A payment's type is fixed once created. Only records that are already stored can
            // report a modified field here.
            if(dbController.SelectedRecords.FieldModified("PAYMENT_TYPE"))
            {
                // The warning is owned by this form, and the false return stops the chain before
                // any later check or message.
                QUAVORIXMessageBox.Show(this, 
                                     Trl.T("In is not possible to modify the payment type!"), 
                                     Trl.T("Warning"), 
                                     MessageBoxButtons.OK, 
                                     MessageBoxIcon.Hand);
                return false;
            }

            // CanDisablePayment shows its own message, so nothing extra is shown here when it
            // refuses.
            if (_isValidPresent)
            {
                if(!CanDisablePayment())
                    return false;
            }
            // Reads the combos rather than the records, so only the values on screen are checked,
            // whatever the other selected records hold.
            if (!CheckCombinationPaymentTypeAndPaymentUse())
            {
                QUAVORIXMessageBox.Show(this,
                                     Trl.T("The customer card accepts one payment at a time"),
                                     Trl.T("Warning"),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Hand);
                return false;
            }
            // Runs last, so its error message appears only after every other check has passed.
            return CheckValidPaymentBounds();
        }

        /// <summary>
        /// Immediate authorization can only be switched on for credit cards. When the type is
        /// empty, the checkbox keeps its previous enabled state.
        /// </summary>
        void CheckAuthorizationImmediateEnabled()
        {
            if (cbPaymentType.DbValue == DBNull.Value)
                return;

            DbPayment.PaymentType paymentType = (DbPayment.PaymentType)SafeConvert.ToInt32(cbPaymentType.DbValue);
            // Kept as an array so more types can be allowed by adding them here instead of
            // changing the comparison.
            DbPayment.PaymentType[] authorizationImmediatePaymentType= 
            { 
                DbPayment.PaymentType.CREDITCARD
            };
            // Only Enabled changes; a box already ticked stays ticked when the type moves away
            // from credit card.
            chkAuthorizationImmediate.Enabled = authorizationImmediatePaymentType.Contains(paymentType);
        }

        /// <summary>
        /// If both limits are set, the minimum must be strictly below the maximum. For example, min
        /// 5 with max 10 passes, min 10 with max 10 is rejected, and leaving either field empty
        /// always passes.
        /// </summary>
        bool CheckValidPaymentBounds()
        {
            // The || chain short-circuits, so an empty minimum returns true before either value is
            // converted. With min 5 and max 10, the first test is false and 5 < 10 makes the
            // result true.
            bool isValid = edMinAmount.DbValue == DBNull.Value ||
                           SafeConvert.ToDecimal(edMinAmount.DbValue) < SafeConvert.ToDecimal(edMaxAmount.DbValue) ||
                           edMaxAmount.DbValue == DBNull.Value;

            if (!isValid)
            {
                // {0} appears twice, so the minimum label fills both places, and the label
                // captions are passed so the text matches what the form shows.
                string errMsg = Trl.T("When both '{0}' and '{1}' are specified, '{0}' must be smaller than '{1}'", lblMinAmount.Text, lblMaxAmount.Text);
                // Unlike the other warnings in this form, this one is shown without an owner form.
                QUAVORIXMessageBox.Show(errMsg,
                                     Trl.T("Error"),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Hand);
            }

            return isValid;
        }

        /// <summary>
        /// A customer card set to use mode 0 ("Multiple times and payments") is refused. Every
        /// other pairing passes.
        /// </summary>
        bool CheckCombinationPaymentTypeAndPaymentUse()
        {
            int paymentType = SafeConvert.ToInt32(cbPaymentType.EditValue);
            int paymentUse = SafeConvert.ToInt32(cbPaymentUseMode.EditValue);

            // Both values come through SafeConvert, so the pairing is compared as plain integers
            // against the enum's numeric value.
            if(paymentType == (int)DbPayment.PaymentType.CUSTOMER && paymentUse == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The dependent-control refreshes run before the empty check, so they also run when the
        /// type is cleared.
        /// </summary>
        private void cbPaymentType_SelectedValueChanged(object sender, EventArgs e)
        {
            CheckOvertenderingEnabled();
            SetMinValueEnableStatus();
            CheckAuthorizationImmediateEnabled();
            CheckIsVATExemptedEnabled();
            if (cbPaymentType.DbValue == DBNull.Value)
                return;
            DbPayment.PaymentType paymentType = (DbPayment.PaymentType)SafeConvert.ToInt32(cbPaymentType.DbValue);
            // Kept as an array so further locked types can be added without a new branch.
            DbPayment.PaymentType[] noChangePaymentType = {
                DbPayment.PaymentType.VOUCHER, DbPayment.PaymentType.SUBSIDY
            };
            // Voucher and subsidy payments force amount input 1 ("Calculate automatically") and
            // lock the combo.
            if (noChangePaymentType.Contains(paymentType))
            {
                // The value is set before the combo is disabled, so the forced value is stored
                // even though the user can no longer change it.
                cbAmountInput.DbValue = 1;
                cbAmountInput.Enabled = false;
            }
            else if(paymentType == DbPayment.PaymentType.DIGITAL)
            {
                // Digital payments preset printout 2 ("Print bill") and amount input 2 ("Ask with
                // default") but leave amount input editable, so the user can still pick another
                // option.
                cbPrintoutType.DbValue = 2;
                cbAmountInput.DbValue = 2;
                cbAmountInput.Enabled = true;
            }
            else
            {
                // Re-enables the combo in case an earlier voucher or subsidy choice locked it; the
                // value that choice forced is not reset.
                cbAmountInput.Enabled = true;
            }
        }

        /// <summary>
        /// Amount input changes whether overtendering can be edited, so the overtendering state is
        /// re-evaluated here.
        /// </summary>
        private void cbAmountInput_SelectedValueChanged(object sender, EventArgs e)
        {
            CheckOvertenderingEnabled();
        }


        /// <summary>
        /// Allows the save unless the selection is being switched to not valid. Override it to
        /// change the check or to skip it.
        /// </summary>
        protected virtual bool CanDisablePayment()
        {
            // Test only for updates
            if(dbController.SelectedRecords.RecordCount == 0)
            {
                return true;
            }

            // Test only if the valid flag has been changed
            if(!dbController.SelectedRecords.FieldModified("is_valid"))
            {
                return true;
            }

            // Test only if the valid flag is disabled
            if(SafeConvert.ToBoolean(dbController.SelectedRecords["is_valid"]))
            {
                // The flag is read from the selection as a whole, while the loop below queries
                // each selected record by its own ID.
                return true;
            }

            // Stops at the first payment still in use and reports only its code. Records after it
            // are not checked.
            foreach(DbDataRecord record in dbController.SelectedRecords)
            {
                // Counts the rows in every table that point at this payment, such as currencies,
                // customers, regions, tills and vouchers. Any count other than zero blocks the
                // disable. A new table that references payments must be added here, or disabling a
                // payment would leave it in use.
                string sql = $@"
SELECT sum(num_entries) num_entries FROM (
SELECT count(*) num_entries FROM currencies WHERE payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM customers WHERE prepay_payment_id = {record.ID} OR credit_payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM regions WHERE cashback_payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM region_payment_parameters WHERE payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM region_rounded_payments WHERE payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM subsidies WHERE payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM system_parameters WHERE cashback_payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM sysparam_rounded_payments WHERE payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM tills WHERE pat_credit_payment_id = {record.ID} OR pat_cash_payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM till_pay_printer_overrides WHERE payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM vouchers WHERE payment_id = {record.ID}
UNION
SELECT count(*) num_entries FROM withdrawal_items WHERE payment_id = {record.ID}
) x";
                // UNION drops duplicate count rows, but the zero test still holds: counts {0, 3,
                // 0} reduce to rows {0, 3}, which sum to 3, and only all-zero counts give 0.
                int numEntries = SafeConvert.ToInt32(Globals.Server.ExecuteScalar(Globals.DbAlias, sql));
                // Only zero against non-zero matters; the exact count is never shown to the user.
                if (numEntries != 0)
                {
                    // The code comes from the record that failed, so the message names that
                    // payment and no other.
                    string code = SafeConvert.ToString(record["code"]);
                    // The hook only reports, and returning false right after cancels the save
                    // whatever the hook does.
                    HandlePaymentIsInUseError(code);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Virtual so a derived form can report the conflict its own way. The caller still returns
        /// false afterwards.
        /// </summary>
        protected virtual void HandlePaymentIsInUseError(string paymentCode)
        {
            // Trl.T fills {0} with the payment code, and the \n splits the message across two
            // lines.
            QUAVORIXMessageBox.Show(Trl.T("Cannot disable payment {0} because it is in use.\nPlease remove all usages before deactivate.", paymentCode),
                                 Trl.T("Error"),
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Attached to FillingSearchGrid in InitializeComponent, so it runs each time the search
        /// grid is filled.
        /// </summary>
        private void PaymentsForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            // Codes are sorted as text, so "10" sorts before "9".
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when present, while base.Dispose runs in every case so
            // the base form releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this sets the search query, in which the COALESCE order makes a
        /// description in the current language win, then one in the main language, then
        /// payments.description. It also sets the defaults for new records: type 1, amount input 2,
        /// use mode 1, printout 1, and valid and overtendering both ticked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentsForm));
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edNotes = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblNotes = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkIsValid = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbPrintoutType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPrintoutType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMaxAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMaxAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblPaymentType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbPaymentType = new QUAVORIX.Admin.Components.DbComboBox();
            this.chkOvertenderingAllowed = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkCausalRequired = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkCommentRequired = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkAskSignature = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbAmountInput = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblAmountInput = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.medDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.cbPaymentUseMode = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPaymentUseState = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbOpenDrawer = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblOpenDrawer = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblMinAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMinAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            this.chkAuthorizationImmediate = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbIsVATExempted = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrintoutType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPaymentType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOvertenderingAllowed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCausalRequired.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCommentRequired.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAskSignature.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAmountInput.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPaymentUseMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOpenDrawer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAuthorizationImmediate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIsVATExempted.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(582, 483);
            this.pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_PAYMENTS";
            this.dbController.DbSearchTableAlias = "PAY";
            this.dbController.DbTableName = "PAYMENTS";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "pay.id,",
        "pay.code, ",
        "COALESCE(lol.description, lsl.description, pay.description) ",
        "FROM ",
        "payments pay",
        "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID A" +
            "ND lol.parent_id = pay.id)",
        "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AN" +
            "D lsl.parent_id = pay.id)",
        "WHERE 1=1",
        "ORDER BY pay.code"};
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDescription.Location = new System.Drawing.Point(10, 42);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(109, 26);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCode.Location = new System.Drawing.Point(10, 12);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(109, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(125, 15);
            this.edCode.Name = "edCode";
            this.edCode.Properties.Mask.EditMask = "[a-zA-Z0-9_/-]*";
            this.edCode.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(136, 20);
            this.edCode.TabIndex = 1;
            // 
            // edNotes
            // 
            this.edNotes.DbController = this.dbController;
            this.edNotes.DbFieldName = "NOTES1";
            this.edNotes.LabelControl = this.lblNotes;
            this.edNotes.Location = new System.Drawing.Point(125, 75);
            this.edNotes.Name = "edNotes";
            this.edNotes.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edNotes.Size = new System.Drawing.Size(264, 20);
            this.edNotes.TabIndex = 6;
            // 
            // lblNotes
            // 
            this.lblNotes.Appearance.Options.UseTextOptions = true;
            this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblNotes.Location = new System.Drawing.Point(10, 72);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNotes.Size = new System.Drawing.Size(109, 26);
            this.lblNotes.TabIndex = 5;
            this.lblNotes.Text = "Notes";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkIsValid
            // 
            this.chkIsValid.DbController = this.dbController;
            this.chkIsValid.DbFieldName = "IS_VALID";
            this.chkIsValid.DefaultValue = true;
            this.chkIsValid.Location = new System.Drawing.Point(281, 15);
            this.chkIsValid.Name = "chkIsValid";
            this.chkIsValid.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkIsValid.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkIsValid.Properties.Appearance.Options.UseBackColor = true;
            this.chkIsValid.Properties.Appearance.Options.UseFont = true;
            this.chkIsValid.Properties.Caption = "Valid";
            this.chkIsValid.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkIsValid.Size = new System.Drawing.Size(108, 20);
            this.chkIsValid.TabIndex = 2;
            // 
            // cbPrintoutType
            // 
            this.cbPrintoutType.ComboFillSql = null;
            this.cbPrintoutType.DbController = this.dbController;
            this.cbPrintoutType.DbFieldName = "PRINTOUT_TYPE";
            this.cbPrintoutType.DefaultValue = 1;
            this.cbPrintoutType.LabelControl = this.lblPrintoutType;
            this.cbPrintoutType.Location = new System.Drawing.Point(125, 135);
            this.cbPrintoutType.Name = "cbPrintoutType";
            this.cbPrintoutType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPrintoutType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Keep default", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Don\'t print", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Print bill", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Print receipt", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Print invoice", 4, -1)});
            this.cbPrintoutType.Properties.PopupSizeable = true;
            this.cbPrintoutType.Size = new System.Drawing.Size(136, 20);
            this.cbPrintoutType.TabIndex = 10;
            // 
            // lblPrintoutType
            // 
            this.lblPrintoutType.Appearance.Options.UseTextOptions = true;
            this.lblPrintoutType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblPrintoutType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrintoutType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPrintoutType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPrintoutType.Location = new System.Drawing.Point(10, 132);
            this.lblPrintoutType.Name = "lblPrintoutType";
            this.lblPrintoutType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrintoutType.Size = new System.Drawing.Size(109, 26);
            this.lblPrintoutType.TabIndex = 9;
            this.lblPrintoutType.Text = "Printout type";
            this.lblPrintoutType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edMaxAmount
            // 
            this.edMaxAmount.DbController = this.dbController;
            this.edMaxAmount.DbFieldName = "MAX_AMOUNT";
            this.edMaxAmount.EditValue = "";
            this.edMaxAmount.LabelControl = this.lblMaxAmount;
            this.edMaxAmount.Location = new System.Drawing.Point(420, 196);
            this.edMaxAmount.Name = "edMaxAmount";
            this.edMaxAmount.Size = new System.Drawing.Size(136, 20);
            this.edMaxAmount.TabIndex = 18;
            // 
            // lblMaxAmount
            // 
            this.lblMaxAmount.Appearance.Options.UseTextOptions = true;
            this.lblMaxAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMaxAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaxAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMaxAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaxAmount.Location = new System.Drawing.Point(297, 193);
            this.lblMaxAmount.Name = "lblMaxAmount";
            this.lblMaxAmount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMaxAmount.Size = new System.Drawing.Size(109, 26);
            this.lblMaxAmount.TabIndex = 17;
            this.lblMaxAmount.Text = "Maximum amount";
            this.lblMaxAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPaymentType
            // 
            this.lblPaymentType.Appearance.Options.UseTextOptions = true;
            this.lblPaymentType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblPaymentType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPaymentType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPaymentType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPaymentType.Location = new System.Drawing.Point(10, 102);
            this.lblPaymentType.Name = "lblPaymentType";
            this.lblPaymentType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPaymentType.Size = new System.Drawing.Size(109, 26);
            this.lblPaymentType.TabIndex = 7;
            this.lblPaymentType.Text = "Payment type";
            this.lblPaymentType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPaymentType
            // 
            this.cbPaymentType.ComboFillSql = null;
            this.cbPaymentType.DbController = this.dbController;
            this.cbPaymentType.DbFieldName = "PAYMENT_TYPE";
            this.cbPaymentType.DefaultValue = 1;
            this.cbPaymentType.LabelControl = this.lblPaymentType;
            this.cbPaymentType.Location = new System.Drawing.Point(125, 105);
            this.cbPaymentType.Name = "cbPaymentType";
            this.cbPaymentType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPaymentType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Cash", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Customer card", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Credit card", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Vouchers", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Cheques", 5, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Debitor", 6, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Subsidy", 7, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Digital", 8, -1)});
            this.cbPaymentType.Properties.PopupSizeable = true;
            this.cbPaymentType.Size = new System.Drawing.Size(136, 20);
            this.cbPaymentType.TabIndex = 8;
            this.cbPaymentType.SelectedValueChanged += new System.EventHandler(this.cbPaymentType_SelectedValueChanged);
            // 
            // chkOvertenderingAllowed
            // 
            this.chkOvertenderingAllowed.DbController = this.dbController;
            this.chkOvertenderingAllowed.DbFieldName = "OVERTENDERING_ALLOWED";
            this.chkOvertenderingAllowed.DefaultValue = true;
            this.chkOvertenderingAllowed.Location = new System.Drawing.Point(10, 307);
            this.chkOvertenderingAllowed.Name = "chkOvertenderingAllowed";
            this.chkOvertenderingAllowed.Properties.Caption = "Overtendering allowed";
            this.chkOvertenderingAllowed.Size = new System.Drawing.Size(168, 20);
            this.chkOvertenderingAllowed.TabIndex = 22;
            // 
            // chkCausalRequired
            // 
            this.chkCausalRequired.DbController = this.dbController;
            this.chkCausalRequired.DbFieldName = "CAUSAL_REQUIRED";
            this.chkCausalRequired.Location = new System.Drawing.Point(244, 273);
            this.chkCausalRequired.Name = "chkCausalRequired";
            this.chkCausalRequired.Properties.Caption = "Causal required";
            this.chkCausalRequired.Size = new System.Drawing.Size(169, 20);
            this.chkCausalRequired.TabIndex = 24;
            // 
            // chkCommentRequired
            // 
            this.chkCommentRequired.DbController = this.dbController;
            this.chkCommentRequired.DbFieldName = "COMMENT_REQUIRED";
            this.chkCommentRequired.Location = new System.Drawing.Point(244, 307);
            this.chkCommentRequired.Name = "chkCommentRequired";
            this.chkCommentRequired.Properties.Caption = "Comment required";
            this.chkCommentRequired.Size = new System.Drawing.Size(169, 20);
            this.chkCommentRequired.TabIndex = 25;
            // 
            // chkAskSignature
            // 
            this.chkAskSignature.DbController = this.dbController;
            this.chkAskSignature.DbFieldName = "ASK_SIGNATURE";
            this.chkAskSignature.Location = new System.Drawing.Point(10, 273);
            this.chkAskSignature.Name = "chkAskSignature";
            this.chkAskSignature.Properties.Caption = "Ask signature";
            this.chkAskSignature.Size = new System.Drawing.Size(176, 20);
            this.chkAskSignature.TabIndex = 21;
            // 
            // cbAmountInput
            // 
            this.cbAmountInput.ComboFillSql = null;
            this.cbAmountInput.DbController = this.dbController;
            this.cbAmountInput.DbFieldName = "AMOUNT_INPUT";
            this.cbAmountInput.DefaultValue = 2;
            this.cbAmountInput.LabelControl = this.lblAmountInput;
            this.cbAmountInput.Location = new System.Drawing.Point(125, 165);
            this.cbAmountInput.Name = "cbAmountInput";
            this.cbAmountInput.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAmountInput.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Calculate automatically", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Ask with default", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Ask without default", 3, -1)});
            this.cbAmountInput.Properties.PopupSizeable = true;
            this.cbAmountInput.Size = new System.Drawing.Size(224, 20);
            this.cbAmountInput.TabIndex = 12;
            this.cbAmountInput.SelectedValueChanged += new System.EventHandler(this.cbAmountInput_SelectedValueChanged);
            // 
            // lblAmountInput
            // 
            this.lblAmountInput.Appearance.Options.UseTextOptions = true;
            this.lblAmountInput.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblAmountInput.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAmountInput.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAmountInput.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblAmountInput.Location = new System.Drawing.Point(10, 162);
            this.lblAmountInput.Name = "lblAmountInput";
            this.lblAmountInput.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAmountInput.Size = new System.Drawing.Size(109, 26);
            this.lblAmountInput.TabIndex = 11;
            this.lblAmountInput.Text = "Amount input";
            this.lblAmountInput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // medDescription
            // 
            this.medDescription.DbController = this.dbController;
            this.medDescription.DbFieldName = "DESCRIPTION";
            this.medDescription.EditValue = "";
            this.medDescription.LabelControl = this.lblDescription;
            this.medDescription.Location = new System.Drawing.Point(125, 45);
            this.medDescription.Name = "medDescription";
            this.medDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.medDescription.Size = new System.Drawing.Size(264, 20);
            this.medDescription.TabIndex = 4;
            // 
            // cbPaymentUseMode
            // 
            this.cbPaymentUseMode.ComboFillSql = null;
            this.cbPaymentUseMode.DbController = this.dbController;
            this.cbPaymentUseMode.DbFieldName = "PAYMENT_USE_MODE";
            this.cbPaymentUseMode.DefaultValue = 1;
            this.cbPaymentUseMode.Location = new System.Drawing.Point(125, 225);
            this.cbPaymentUseMode.Name = "cbPaymentUseMode";
            this.cbPaymentUseMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPaymentUseMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Multiple times and payments", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("One per transaction", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Only this payment in transaction", 2, -1)});
            this.cbPaymentUseMode.Properties.PopupSizeable = true;
            this.cbPaymentUseMode.Size = new System.Drawing.Size(136, 20);
            this.cbPaymentUseMode.TabIndex = 16;
            // 
            // lblPaymentUseState
            // 
            this.lblPaymentUseState.Appearance.Options.UseTextOptions = true;
            this.lblPaymentUseState.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblPaymentUseState.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPaymentUseState.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPaymentUseState.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPaymentUseState.Location = new System.Drawing.Point(10, 222);
            this.lblPaymentUseState.Name = "lblPaymentUseState";
            this.lblPaymentUseState.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPaymentUseState.Size = new System.Drawing.Size(109, 26);
            this.lblPaymentUseState.TabIndex = 15;
            this.lblPaymentUseState.Text = "Payment Use";
            this.lblPaymentUseState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbOpenDrawer
            // 
            this.cbOpenDrawer.ComboFillSql = null;
            this.cbOpenDrawer.DbController = this.dbController;
            this.cbOpenDrawer.DbFieldName = "OPEN_DRAWER";
            this.cbOpenDrawer.Location = new System.Drawing.Point(420, 225);
            this.cbOpenDrawer.Name = "cbOpenDrawer";
            this.cbOpenDrawer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOpenDrawer.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Don\'t override drawer management", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Force drawer opening", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Don\'t open the drawer", 2, -1)});
            this.cbOpenDrawer.Properties.PopupSizeable = true;
            this.cbOpenDrawer.Size = new System.Drawing.Size(136, 20);
            this.cbOpenDrawer.TabIndex = 20;
            // 
            // lblOpenDrawer
            // 
            this.lblOpenDrawer.Appearance.Options.UseTextOptions = true;
            this.lblOpenDrawer.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblOpenDrawer.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOpenDrawer.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOpenDrawer.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOpenDrawer.Location = new System.Drawing.Point(297, 222);
            this.lblOpenDrawer.Name = "lblOpenDrawer";
            this.lblOpenDrawer.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOpenDrawer.Size = new System.Drawing.Size(117, 26);
            this.lblOpenDrawer.TabIndex = 19;
            this.lblOpenDrawer.Text = "Drawer management";
            this.lblOpenDrawer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMinAmount
            // 
            this.lblMinAmount.Appearance.Options.UseTextOptions = true;
            this.lblMinAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMinAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMinAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMinAmount.Location = new System.Drawing.Point(10, 192);
            this.lblMinAmount.Name = "lblMinAmount";
            this.lblMinAmount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMinAmount.Size = new System.Drawing.Size(109, 26);
            this.lblMinAmount.TabIndex = 13;
            this.lblMinAmount.Text = "Minimum amount";
            this.lblMinAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edMinAmount
            // 
            this.edMinAmount.DbController = this.dbController;
            this.edMinAmount.DbFieldName = "MIN_AMOUNT";
            this.edMinAmount.EditValue = "";
            this.edMinAmount.LabelControl = this.lblMinAmount;
            this.edMinAmount.Location = new System.Drawing.Point(125, 195);
            this.edMinAmount.Name = "edMinAmount";
            this.edMinAmount.Size = new System.Drawing.Size(136, 20);
            this.edMinAmount.TabIndex = 14;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(582, 483);
            this.tabControl.TabIndex = 17;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters});
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.chkAuthorizationImmediate);
            this.tabMainParameters.Controls.Add(this.cbIsVATExempted);
            this.tabMainParameters.Controls.Add(this.chkIsValid);
            this.tabMainParameters.Controls.Add(this.edCode);
            this.tabMainParameters.Controls.Add(this.chkAskSignature);
            this.tabMainParameters.Controls.Add(this.chkCommentRequired);
            this.tabMainParameters.Controls.Add(this.lblOpenDrawer);
            this.tabMainParameters.Controls.Add(this.chkCausalRequired);
            this.tabMainParameters.Controls.Add(this.lblCode);
            this.tabMainParameters.Controls.Add(this.chkOvertenderingAllowed);
            this.tabMainParameters.Controls.Add(this.cbOpenDrawer);
            this.tabMainParameters.Controls.Add(this.medDescription);
            this.tabMainParameters.Controls.Add(this.lblPaymentUseState);
            this.tabMainParameters.Controls.Add(this.lblDescription);
            this.tabMainParameters.Controls.Add(this.cbPaymentUseMode);
            this.tabMainParameters.Controls.Add(this.lblNotes);
            this.tabMainParameters.Controls.Add(this.cbAmountInput);
            this.tabMainParameters.Controls.Add(this.lblAmountInput);
            this.tabMainParameters.Controls.Add(this.edNotes);
            this.tabMainParameters.Controls.Add(this.cbPaymentType);
            this.tabMainParameters.Controls.Add(this.edMinAmount);
            this.tabMainParameters.Controls.Add(this.lblPaymentType);
            this.tabMainParameters.Controls.Add(this.lblMinAmount);
            this.tabMainParameters.Controls.Add(this.cbPrintoutType);
            this.tabMainParameters.Controls.Add(this.edMaxAmount);
            this.tabMainParameters.Controls.Add(this.lblMaxAmount);
            this.tabMainParameters.Controls.Add(this.lblPrintoutType);
            this.tabMainParameters.Margin = new System.Windows.Forms.Padding(2);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(580, 458);
            this.tabMainParameters.Text = "Main parameters";
            // 
            // chkAuthorizationImmediate
            // 
            this.chkAuthorizationImmediate.DbController = this.dbController;
            this.chkAuthorizationImmediate.DbFieldName = "AUTHORIZATION_IMMEDIATE";
            this.chkAuthorizationImmediate.Location = new System.Drawing.Point(10, 341);
            this.chkAuthorizationImmediate.Name = "chkAuthorizationImmediate";
            this.chkAuthorizationImmediate.Properties.Caption = "Authorization immediate";
            this.chkAuthorizationImmediate.Size = new System.Drawing.Size(176, 20);
            this.chkAuthorizationImmediate.TabIndex = 23;
            // 
            // cbIsVATExempted
            // 
            this.cbIsVATExempted.DbController = this.dbController;
            this.cbIsVATExempted.DbFieldName = "IS_VAT_EXEMPTED";
            this.cbIsVATExempted.Location = new System.Drawing.Point(244, 341);
            this.cbIsVATExempted.Name = "cbIsVATExempted";
            this.cbIsVATExempted.Properties.Caption = "Is VAT exempted";
            this.cbIsVATExempted.Size = new System.Drawing.Size(176, 20);
            this.cbIsVATExempted.TabIndex = 26;
            // 
            // PaymentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(784, 483);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Pa&yments";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "PaymentsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Settlements";
            this.RibbonPageName = "Sale items";
            this.Text = "Payments definition";
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.PaymentsForm_FillingSearchGrid);
            this.Controls.SetChildIndex(this.pnlControls, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrintoutType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPaymentType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOvertenderingAllowed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCausalRequired.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCommentRequired.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAskSignature.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAmountInput.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPaymentUseMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOpenDrawer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAuthorizationImmediate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIsVATExempted.Properties)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
        /// <summary>
        /// The controls are protected so a derived form can read or change them; only tabControl
        /// stays private.
        /// </summary>
        protected QUAVORIXLabelControl lblDescription;
        protected QUAVORIXLabelControl lblCode;
        protected DbTextEdit edCode;
        protected DbTextEdit edNotes;
        protected DbCheckEdit chkIsValid;
        protected QUAVORIXLabelControl lblNotes;
        protected DbTextEdit edMaxAmount;
        protected QUAVORIXLabelControl lblMaxAmount;
        protected QUAVORIXLabelControl lblPrintoutType;
        protected QUAVORIXLabelControl lblPaymentType;
        protected DbComboBox cbPaymentType;
        protected DbCheckEdit chkOvertenderingAllowed;
        protected DbCheckEdit chkCausalRequired;
        protected DbCheckEdit chkCommentRequired;
        protected DbCheckEdit chkAskSignature;
        protected DbComboBox cbAmountInput;
        protected QUAVORIXLabelControl lblAmountInput;
        protected DbComboBox cbPrintoutType;
        protected DbMultiLanguageEdit medDescription;
        protected QUAVORIXLabelControl lblPaymentUseState;
        protected DbComboBox cbPaymentUseMode;
        protected QUAVORIXLabelControl lblOpenDrawer;
        protected DbComboBox cbOpenDrawer;
        protected DbTextEdit edMinAmount;
        protected QUAVORIXLabelControl lblMinAmount;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainParameters;
        protected DbCheckEdit cbIsVATExempted;
        protected DbCheckEdit chkAuthorizationImmediate;

    }
}
