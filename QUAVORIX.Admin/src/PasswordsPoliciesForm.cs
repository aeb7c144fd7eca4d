/*
 * Edits rows of the PASSWORD_POLICIES table: each editor is bound through the form's database
 * controller to one column, and the controller's CheckUserInput event runs
 * dbController_CheckUserInput to warn about or refuse the entered values. Soft rules ask OK/Cancel
 * and log a value the user accepts, while hard rules refuse the save and move focus to the field
 * at fault. A separate button sets the passcode expiry date of every operator linked to the
 * selected policies to one day in the past, on the local database when one exists and on the
 * server. It then logs the affected policy IDs. InitializeComponent wires the validation, click
 * and search-grid handlers, so the constructor must call it before any of them can fire.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// All editors are protected fields, so a subclass of this form can reach them directly.
    /// </summary>
    public class PasswordsPoliciesForm : FormBase
	{
		/// <summary>
		/// Released in Dispose only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected QUAVORIXLabelControl lblDescription;
		protected DbTextEdit edDescription;
		protected QUAVORIXLabelControl lblCode;
		protected DbTextEdit edCode;
		protected QUAVORIXLabelControl lblMinimumPasswordLength;
		/// <summary>
		/// Bound to PASSWORD_LENGTH with default 8, the same threshold below which the save check
		/// warns, so a new record with the default passes silently.
		/// </summary>
		protected DbTextEdit edMinimumPasswordLength;
		protected QUAVORIXLabelControl quavorixLabelControl10;
		protected QUAVORIXLabelControl lblNumberFailedAttemps;
		/// <summary>
		/// Has no default value; when it converts to 0, the unlock interval rule in the save check
		/// does not apply.
		/// </summary>
		protected DbTextEdit edNumberFailedAttemps;
		protected QUAVORIXLabelControl lblNumberDaysPasswordExpiration;
		/// <summary>
		/// Default 90 is the lowest value the save check accepts without a warning.
		/// </summary>
		protected DbTextEdit edNumberDaysPasswordExpiration;
		protected QUAVORIXLabelControl lblNumberPreviousPasswordsStored;
		/// <summary>
		/// Default 1 is the lowest value the hard 1–10 history rule accepts.
		/// </summary>
		protected DbTextEdit edNumberPreviousPasswordsStored;
		protected QUAVORIXLabelControl lblMinimumSpecialChars;
		protected DbTextEdit edMinimumSpecialChars;
		protected QUAVORIXLabelControl lblMinimumNumericChars;
		protected DbTextEdit edMinimumNumericChars;
		protected QUAVORIXLabelControl lblMinimumAlphanumericChars;
		protected DbTextEdit edMinimumAlphanumericChars;
		/// <summary>
		/// HH:mm time editor bound to UNLOCK_ACCOUNT and starting with DbValue 0, which blocks the
		/// save while the failed-attempt count is positive.
		/// </summary>
		protected DbTimeEdit edUnlockInterval;
		protected QUAVORIXLabelControl lblMinimumUppercaseChars;
		protected DbTextEdit edMinimumUppercaseChars;
		/// <summary>
		/// Its Click is wired to btForceExpirationDate_Click in InitializeComponent.
		/// </summary>
		protected DevExpress.XtraEditors.SimpleButton btForcePasswordExpiration;

        public PasswordsPoliciesForm()
		{
			// Builds the controls, binds each editor to dbController and subscribes the
			// CheckUserInput, Click and FillingSearchGrid handlers.
			InitializeComponent();
		}

		#region User functions

        /// <summary>
        /// Runs before the controller saves a record, and returning false blocks the save. Length
        /// and expiry days are only warnings: the user may accept them, and the accepted value is
        /// written to the activity log. The unlock interval and history count are hard rules with
        /// no override.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            // Example: a value of 7 brings up the warning, while 8 or more passes without any
            // prompt.
            if (SafeConvert.ToInt32(edMinimumPasswordLength.DbValue) < 8)
            {
                if (QUAVORIXMessageBox.Show(Trl.T("WARNING!!!\nThe minimum password length inserted, is not compatible with the security standards!\nThe minimum suggested length is 8 characters.\nDo you want to continue anyway?"),
                    Trl.T("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // The log records the converted integer rather than the raw field text.
                    string logDescription = string.Format("Policy minimum password length inserted {0} not compatible with the security standard", SafeConvert.ToInt32(edMinimumPasswordLength.DbValue));
                    // Written only after the user confirms; choosing Cancel logs nothing.
                    ActivityLogManager.Log(QUAVORIX.Core.DataClasses.DbActivityLog.ActivityTypes.SettingsModified, null, logDescription);
                }
                else
                {
                    edMinimumPasswordLength.Focus();
                    // Returning here also skips every later check, so the other fields are only
                    // validated once this one is accepted.
                    return false;
                }
            }
            // Outside 90–365 days only warns. An empty field converts to 0 and so also triggers
            // this warning.
            if (SafeConvert.ToInt32(edNumberDaysPasswordExpiration.DbValue) < 90 || SafeConvert.ToInt32(edNumberDaysPasswordExpiration.DbValue) > 365)
            {
                // Example: 30 or 400 brings up the prompt, while 90 and 365 themselves pass
                // because both bounds are inclusive.
                if (QUAVORIXMessageBox.Show(Trl.T("WARNING!!!\nThe number of expiration password days inserted, is not compatible with the security standard!\nA value from 90 and 365 days is better.\nDo you want to continue?"),
                        Trl.T("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // The length and expiry warnings can both appear on one save, and each
                    // accepted value is logged separately.
                    string logDescription = string.Format("Policy number of expiration password days inserted {0} not compatible with the security standard", SafeConvert.ToInt32(edNumberDaysPasswordExpiration.DbValue));
                    ActivityLogManager.Log(QUAVORIX.Core.DataClasses.DbActivityLog.ActivityTypes.SettingsModified, null, logDescription);
                }
                else
                {
                    edNumberDaysPasswordExpiration.Focus();
                    return false;
                }
            }
            // Lockout after failed attempts needs a non-zero unlock time. A failed-attempt count
            // of 0 allows any unlock time, including 0.
            if (SafeConvert.ToInt32(edNumberFailedAttemps.DbValue) > 0 && SafeConvert.ToInt32(edUnlockInterval.DbValue) == 0)
            {
                // Unlike the warnings above, this message offers only OK, so the save is refused
                // with no override.
                QUAVORIXMessageBox.Show(Trl.T("Please select an unlock interval value!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edUnlockInterval.Focus();
                return false;
            }
            // History must be 1–10. An empty field converts to 0, so it is rejected and never
            // treated as "no history".
            int maxNumberPasswordsHistory = SafeConvert.ToInt32(edNumberPreviousPasswordsStored.DbValue);
            // Example: 0 and 11 are rejected, while 1 and 10 are accepted.
            if (maxNumberPasswordsHistory <= 0 || maxNumberPasswordsHistory > 10)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The maximum number of historicized passwords must be between 1 and 10"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                edNumberPreviousPasswordsStored.Focus();
                return false;
            }
            // Reached only when each warning shown was accepted and both hard rules hold.
            return true;
        }

        /// <summary>
        /// Forces a password change for every operator linked to any selected policy. It checks the
        /// permission first, then requires a selection, then asks for confirmation twice;
        /// cancelling either dialog changes nothing and logs nothing.
        /// </summary>
        private void btForceExpirationDate_Click(object sender, EventArgs e)
        {
            // Starts with the singular word and is replaced by the plural when more than one
            // record is selected.
            string policyTag = Trl.T("policy");

            // Only the NoPermission level stops the action; any other result returned for this
            // permission lets it go on.
            if (Admin.GetPermission("admin_permissions", "ForcePasswordExpiration") == Permissions.NoPermission)
            {
                QUAVORIXMessageBox.Show(Trl.T("WARNING!\nYou do not have the permission to use this feature."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (dbController.SelectedRecords.RecordCount == 0)
            {
                QUAVORIXMessageBox.Show(Trl.T("WARNING!\nSelect at least one record"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The singular or plural word is used in both confirmation texts and in the log line.
            if (dbController.SelectedRecords.RecordCount > 1)
            {
                policyTag = Trl.T("policies");
            }

            // The policy word is passed to Trl.T as the value for the {0} placeholder in the
            // message.
            if (QUAVORIXMessageBox.Show(Trl.T("WARNING!!!\nUsing this function, you ask to reset the passwords to all operators linked to this policy {0}.\nDo you want to continue?", policyTag),
                Trl.T("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                if (QUAVORIXMessageBox.Show(Trl.T("WARNING!!!\nAre you sure you want to ask to reset the passwords to all operators linked to this policy {0}?", policyTag),
                        Trl.T("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {

                    // During this cycle, I prepare the string to log for traceability   
                    string policyIds = "(";
                    // Each policy's operators are fetched separately, so an operator linked to two
                    // selected policies is updated twice, with the same result.
                    foreach (DbDataRecord selectedPolicy in dbController.SelectedRecords)
                    {
                        var policyID = Convert.ToInt32(selectedPolicy["ID"]);
                        // Each ID is followed by a comma, so the finished list always ends with a
                        // comma before its closing bracket.
                        policyIds += policyID.ToString() + ",";
                        // And I take all the operators linked to this password policies
                        var operators = Admin.GetOperatorsLinkedToPolicy(policyID);

                        foreach (DbOperator item in operators)
                        {
                            // Setting the expiry to yesterday, not today, makes it already past
                            // whatever time the operator next logs in, so the change is forced at
                            // that login. Each operator gets its own UPDATE, so a policy with no
                            // linked operators writes nothing.
                            var command = $@"UPDATE operators SET passcode_expiry_date = {SqlHelper.TO_DATE(DateTime.Now.AddDays(-1), false)} WHERE id={item.ID}";
                            var localDb = Admin.LocalDB;
                            // The local database is optional and is skipped when absent, but the
                            // server update always runs. The two writes are not in one
                            // transaction, so a failure partway leaves earlier operators already
                            // expired.
                            localDb?.ExecuteSql(command);
                            // The server write uses Globals.DbAlias and runs after the local write
                            // for the same operator.
                            Globals.Server.ExecuteSql(Globals.DbAlias, command);

                        }
                    }
                    policyIds += ")";
                    // The ID list is cut to 750 characters before logging, so with many selected
                    // policies the log keeps only the first IDs and may end mid-number without the
                    // closing bracket. For example, "(3,7," plus ")" gives "(3,7,)", trailing
                    // comma included.
                    if (policyIds.Length > 750)
                    {
                        // Substring(0, 750) keeps characters 0 to 749, and a list of 750
                        // characters or fewer is logged whole.
                        policyIds = policyIds.Substring(0, 750);
                    }
                    // Example: selected policies 3 and 7 produce "…linked to this password
                    // policies - (3,7,)".
                    string logText = "The operator asked to reset the passwords to all operators linked to this password " + policyTag + " - " + policyIds;

                    // Logged once, after all updates; if an ExecuteSql call throws, this line is
                    // never reached and no log is written.
                    ActivityLogManager.Log(QUAVORIX.Core.DataClasses.DbActivityLog.ActivityTypes.SettingsModified, null, logText);


                }
            }

        }
        #endregion

        /// <summary>
        /// Runs when the base form raises FillingSearchGrid, which InitializeComponent subscribes
        /// to this handler.
        /// </summary>
        private void PasswordsPoliciesForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            // Replaces the search statement's ascending ORDER BY code with descending order by
            // CODE in the grid.
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose call, not from a finalizer,
            // while base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordsPoliciesForm));
            this.lblDescription = new QUAVORIXLabelControl();
            this.edDescription = new DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMinimumPasswordLength = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMinimumPasswordLength = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMinimumAlphanumericChars = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMinimumAlphanumericChars = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMinimumNumericChars = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMinimumNumericChars = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMinimumSpecialChars = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMinimumSpecialChars = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblNumberPreviousPasswordsStored = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNumberPreviousPasswordsStored = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblNumberDaysPasswordExpiration = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNumberDaysPasswordExpiration = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblNumberFailedAttemps = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNumberFailedAttemps = new QUAVORIX.Admin.Components.DbTextEdit();
            this.quavorixLabelControl10 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edUnlockInterval = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.lblMinimumUppercaseChars = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMinimumUppercaseChars = new QUAVORIX.Admin.Components.DbTextEdit();
            this.btForcePasswordExpiration = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumPasswordLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumAlphanumericChars.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumNumericChars.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumSpecialChars.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNumberPreviousPasswordsStored.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNumberDaysPasswordExpiration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNumberFailedAttemps.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUnlockInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumUppercaseChars.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.btForcePasswordExpiration);
            this.pnlControls.Controls.Add(this.lblMinimumUppercaseChars);
            this.pnlControls.Controls.Add(this.edMinimumUppercaseChars);
            this.pnlControls.Controls.Add(this.edUnlockInterval);
            this.pnlControls.Controls.Add(this.quavorixLabelControl10);
            this.pnlControls.Controls.Add(this.lblNumberFailedAttemps);
            this.pnlControls.Controls.Add(this.edNumberFailedAttemps);
            this.pnlControls.Controls.Add(this.lblNumberDaysPasswordExpiration);
            this.pnlControls.Controls.Add(this.edNumberDaysPasswordExpiration);
            this.pnlControls.Controls.Add(this.lblNumberPreviousPasswordsStored);
            this.pnlControls.Controls.Add(this.edNumberPreviousPasswordsStored);
            this.pnlControls.Controls.Add(this.lblMinimumSpecialChars);
            this.pnlControls.Controls.Add(this.edMinimumSpecialChars);
            this.pnlControls.Controls.Add(this.lblMinimumNumericChars);
            this.pnlControls.Controls.Add(this.edMinimumNumericChars);
            this.pnlControls.Controls.Add(this.lblMinimumAlphanumericChars);
            this.pnlControls.Controls.Add(this.edMinimumAlphanumericChars);
            this.pnlControls.Controls.Add(this.lblMinimumPasswordLength);
            this.pnlControls.Controls.Add(this.edMinimumPasswordLength);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edCode);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "PASSWORD_POLICIES";
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description, ",
        "FROM password_policies",
        "ORDER BY code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(40, 68);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(109, 26);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(166, 71);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(331, 20);
            this.edDescription.TabIndex = 2;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Appearance.Options.UseBackColor = true;
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(40, 27);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(109, 26);
            this.lblCode.TabIndex = 4;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(166, 32);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblMinimumPasswordLength
            // 
            this.lblMinimumPasswordLength.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMinimumPasswordLength.Appearance.Options.UseBackColor = true;
            this.lblMinimumPasswordLength.Appearance.Options.UseTextOptions = true;
            this.lblMinimumPasswordLength.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblMinimumPasswordLength.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinimumPasswordLength.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMinimumPasswordLength.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMinimumPasswordLength.Location = new System.Drawing.Point(40, 106);
            this.lblMinimumPasswordLength.Name = "lblMinimumPasswordLength";
            this.lblMinimumPasswordLength.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMinimumPasswordLength.Size = new System.Drawing.Size(326, 26);
            this.lblMinimumPasswordLength.TabIndex = 30;
            this.lblMinimumPasswordLength.Text = "Minimum length";
            this.lblMinimumPasswordLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edMinimumPasswordLength
            // 
            this.edMinimumPasswordLength.DbController = this.dbController;
            this.edMinimumPasswordLength.DbFieldName = "PASSWORD_LENGTH";
            this.edMinimumPasswordLength.DefaultValue = "8";
            this.edMinimumPasswordLength.LabelControl = this.lblMinimumPasswordLength;
            this.edMinimumPasswordLength.Location = new System.Drawing.Point(398, 110);
            this.edMinimumPasswordLength.Name = "edMinimumPasswordLength";
            this.edMinimumPasswordLength.Size = new System.Drawing.Size(99, 20);
            this.edMinimumPasswordLength.TabIndex = 3;
            this.edMinimumPasswordLength.ToolTip = "This field the minimum length of the password required";
            // 
            // lblMinimumAlphanumericChars
            // 
            this.lblMinimumAlphanumericChars.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMinimumAlphanumericChars.Appearance.Options.UseBackColor = true;
            this.lblMinimumAlphanumericChars.Appearance.Options.UseTextOptions = true;
            this.lblMinimumAlphanumericChars.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblMinimumAlphanumericChars.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinimumAlphanumericChars.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMinimumAlphanumericChars.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMinimumAlphanumericChars.Location = new System.Drawing.Point(40, 135);
            this.lblMinimumAlphanumericChars.Name = "lblMinimumAlphanumericChars";
            this.lblMinimumAlphanumericChars.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMinimumAlphanumericChars.Size = new System.Drawing.Size(326, 26);
            this.lblMinimumAlphanumericChars.TabIndex = 31;
            this.lblMinimumAlphanumericChars.Text = "Minimum number alphanumeric characters";
            this.lblMinimumAlphanumericChars.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edMinimumAlphanumericChars
            // 
            this.edMinimumAlphanumericChars.DbController = this.dbController;
            this.edMinimumAlphanumericChars.DbFieldName = "NUMBER_ALPHA_CHARACTERS";
            this.edMinimumAlphanumericChars.LabelControl = this.lblMinimumAlphanumericChars;
            this.edMinimumAlphanumericChars.Location = new System.Drawing.Point(398, 140);
            this.edMinimumAlphanumericChars.Name = "edMinimumAlphanumericChars";
            this.edMinimumAlphanumericChars.Size = new System.Drawing.Size(99, 20);
            this.edMinimumAlphanumericChars.TabIndex = 4;
            this.edMinimumAlphanumericChars.ToolTip = "Minimum number of alphanumeric characters within the password";
            // 
            // lblMinimumNumericChars
            // 
            this.lblMinimumNumericChars.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMinimumNumericChars.Appearance.Options.UseBackColor = true;
            this.lblMinimumNumericChars.Appearance.Options.UseTextOptions = true;
            this.lblMinimumNumericChars.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblMinimumNumericChars.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinimumNumericChars.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMinimumNumericChars.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMinimumNumericChars.Location = new System.Drawing.Point(40, 193);
            this.lblMinimumNumericChars.Name = "lblMinimumNumericChars";
            this.lblMinimumNumericChars.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMinimumNumericChars.Size = new System.Drawing.Size(326, 26);
            this.lblMinimumNumericChars.TabIndex = 32;
            this.lblMinimumNumericChars.Text = "Minimum number numeric characters";
            this.lblMinimumNumericChars.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edMinimumNumericChars
            // 
            this.edMinimumNumericChars.DbController = this.dbController;
            this.edMinimumNumericChars.DbFieldName = "NUMBER_NUMERIC_CHARACTERS";
            this.edMinimumNumericChars.LabelControl = this.lblMinimumNumericChars;
            this.edMinimumNumericChars.Location = new System.Drawing.Point(398, 197);
            this.edMinimumNumericChars.Name = "edMinimumNumericChars";
            this.edMinimumNumericChars.Size = new System.Drawing.Size(99, 20);
            this.edMinimumNumericChars.TabIndex = 6;
            this.edMinimumNumericChars.ToolTip = "Minimum number of numeric characters within the password";
            // 
            // lblMinimumSpecialChars
            // 
            this.lblMinimumSpecialChars.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMinimumSpecialChars.Appearance.Options.UseBackColor = true;
            this.lblMinimumSpecialChars.Appearance.Options.UseTextOptions = true;
            this.lblMinimumSpecialChars.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblMinimumSpecialChars.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinimumSpecialChars.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMinimumSpecialChars.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMinimumSpecialChars.Location = new System.Drawing.Point(40, 222);
            this.lblMinimumSpecialChars.Name = "lblMinimumSpecialChars";
            this.lblMinimumSpecialChars.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMinimumSpecialChars.Size = new System.Drawing.Size(326, 26);
            this.lblMinimumSpecialChars.TabIndex = 33;
            this.lblMinimumSpecialChars.Text = "Minimum number special characters";
            this.lblMinimumSpecialChars.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edMinimumSpecialChars
            // 
            this.edMinimumSpecialChars.DbController = this.dbController;
            this.edMinimumSpecialChars.DbFieldName = "NUMBER_SPECIAL_CHARACTERS";
            this.edMinimumSpecialChars.LabelControl = this.lblMinimumSpecialChars;
            this.edMinimumSpecialChars.Location = new System.Drawing.Point(398, 226);
            this.edMinimumSpecialChars.Name = "edMinimumSpecialChars";
            this.edMinimumSpecialChars.Size = new System.Drawing.Size(99, 20);
            this.edMinimumSpecialChars.TabIndex = 7;
            this.edMinimumSpecialChars.ToolTip = "Minimum number of special characters within the password";
            // 
            // lblNumberPreviousPasswordsStored
            // 
            this.lblNumberPreviousPasswordsStored.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNumberPreviousPasswordsStored.Appearance.Options.UseBackColor = true;
            this.lblNumberPreviousPasswordsStored.Appearance.Options.UseTextOptions = true;
            this.lblNumberPreviousPasswordsStored.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblNumberPreviousPasswordsStored.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNumberPreviousPasswordsStored.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNumberPreviousPasswordsStored.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNumberPreviousPasswordsStored.Location = new System.Drawing.Point(40, 251);
            this.lblNumberPreviousPasswordsStored.Name = "lblNumberPreviousPasswordsStored";
            this.lblNumberPreviousPasswordsStored.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNumberPreviousPasswordsStored.Size = new System.Drawing.Size(326, 26);
            this.lblNumberPreviousPasswordsStored.TabIndex = 35;
            this.lblNumberPreviousPasswordsStored.Text = "Previous passwords to store";
            this.lblNumberPreviousPasswordsStored.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNumberPreviousPasswordsStored
            // 
            this.edNumberPreviousPasswordsStored.DbController = this.dbController;
            this.edNumberPreviousPasswordsStored.DbFieldName = "PASSWORD_REUSE_HISTORY";
            this.edNumberPreviousPasswordsStored.DefaultValue = "1";
            this.edNumberPreviousPasswordsStored.LabelControl = this.lblNumberPreviousPasswordsStored;
            this.edNumberPreviousPasswordsStored.Location = new System.Drawing.Point(398, 255);
            this.edNumberPreviousPasswordsStored.Name = "edNumberPreviousPasswordsStored";
            this.edNumberPreviousPasswordsStored.Size = new System.Drawing.Size(99, 20);
            this.edNumberPreviousPasswordsStored.TabIndex = 8;
            this.edNumberPreviousPasswordsStored.ToolTip = "The number of previous passwords to store to avoid reuse";
            // 
            // lblNumberDaysPasswordExpiration
            // 
            this.lblNumberDaysPasswordExpiration.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNumberDaysPasswordExpiration.Appearance.Options.UseBackColor = true;
            this.lblNumberDaysPasswordExpiration.Appearance.Options.UseTextOptions = true;
            this.lblNumberDaysPasswordExpiration.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblNumberDaysPasswordExpiration.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNumberDaysPasswordExpiration.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNumberDaysPasswordExpiration.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNumberDaysPasswordExpiration.Location = new System.Drawing.Point(40, 280);
            this.lblNumberDaysPasswordExpiration.Name = "lblNumberDaysPasswordExpiration";
            this.lblNumberDaysPasswordExpiration.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNumberDaysPasswordExpiration.Size = new System.Drawing.Size(326, 26);
            this.lblNumberDaysPasswordExpiration.TabIndex = 36;
            this.lblNumberDaysPasswordExpiration.Text = "Number days current password expiration";
            this.lblNumberDaysPasswordExpiration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNumberDaysPasswordExpiration
            // 
            this.edNumberDaysPasswordExpiration.DbController = this.dbController;
            this.edNumberDaysPasswordExpiration.DbFieldName = "PASSWORD_EXPIRATION_DAYS";
            this.edNumberDaysPasswordExpiration.DefaultValue = "90";
            this.edNumberDaysPasswordExpiration.LabelControl = this.lblNumberDaysPasswordExpiration;
            this.edNumberDaysPasswordExpiration.Location = new System.Drawing.Point(398, 284);
            this.edNumberDaysPasswordExpiration.Name = "edNumberDaysPasswordExpiration";
            this.edNumberDaysPasswordExpiration.Size = new System.Drawing.Size(99, 20);
            this.edNumberDaysPasswordExpiration.TabIndex = 9;
            this.edNumberDaysPasswordExpiration.ToolTip = "Number of days for the current password expiration";
            // 
            // lblNumberFailedAttemps
            // 
            this.lblNumberFailedAttemps.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNumberFailedAttemps.Appearance.Options.UseBackColor = true;
            this.lblNumberFailedAttemps.Appearance.Options.UseTextOptions = true;
            this.lblNumberFailedAttemps.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblNumberFailedAttemps.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNumberFailedAttemps.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNumberFailedAttemps.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNumberFailedAttemps.Location = new System.Drawing.Point(40, 309);
            this.lblNumberFailedAttemps.Name = "lblNumberFailedAttemps";
            this.lblNumberFailedAttemps.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNumberFailedAttemps.Size = new System.Drawing.Size(326, 26);
            this.lblNumberFailedAttemps.TabIndex = 37;
            this.lblNumberFailedAttemps.Text = "Failed attempts for account locking";
            this.lblNumberFailedAttemps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNumberFailedAttemps
            // 
            this.edNumberFailedAttemps.DbController = this.dbController;
            this.edNumberFailedAttemps.DbFieldName = "FAILED_LOGIN_ATTEMPTS";
            this.edNumberFailedAttemps.LabelControl = this.lblNumberFailedAttemps;
            this.edNumberFailedAttemps.Location = new System.Drawing.Point(398, 313);
            this.edNumberFailedAttemps.Name = "edNumberFailedAttemps";
            this.edNumberFailedAttemps.Size = new System.Drawing.Size(99, 20);
            this.edNumberFailedAttemps.TabIndex = 10;
            this.edNumberFailedAttemps.ToolTip = "Number of failed attempts after which the account is automatically locked";
            // 
            // quavorixLabelControl10
            // 
            this.quavorixLabelControl10.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl10.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl10.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.quavorixLabelControl10.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl10.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.quavorixLabelControl10.Location = new System.Drawing.Point(40, 338);
            this.quavorixLabelControl10.Name = "quavorixLabelControl10";
            this.quavorixLabelControl10.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl10.Size = new System.Drawing.Size(326, 26);
            this.quavorixLabelControl10.TabIndex = 38;
            this.quavorixLabelControl10.Text = "Time after which an account should be unlocked (hh:mm)";
            this.quavorixLabelControl10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edUnlockInterval
            // 
            this.edUnlockInterval.DbController = this.dbController;
            this.edUnlockInterval.DbFieldName = "UNLOCK_ACCOUNT";
            this.edUnlockInterval.DbValue = 0;
            this.edUnlockInterval.EditValue = new System.DateTime(2004, 4, 4, 0, 0, 0, 0);
            this.edUnlockInterval.Location = new System.Drawing.Point(398, 342);
            this.edUnlockInterval.Name = "edUnlockInterval";
            this.edUnlockInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edUnlockInterval.Properties.Mask.EditMask = "HH:mm";
            this.edUnlockInterval.Size = new System.Drawing.Size(99, 20);
            toolTipTitleItem1.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            superToolTip1.Items.Add(toolTipTitleItem1);
            this.edUnlockInterval.SuperTip = superToolTip1;
            this.edUnlockInterval.TabIndex = 11;
            this.edUnlockInterval.ToolTip = "Number of minutes after which an account which was automatically locked should be" +
    " unlocked";
            // 
            // lblMinimumUppercaseChars
            // 
            this.lblMinimumUppercaseChars.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMinimumUppercaseChars.Appearance.Options.UseBackColor = true;
            this.lblMinimumUppercaseChars.Appearance.Options.UseTextOptions = true;
            this.lblMinimumUppercaseChars.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblMinimumUppercaseChars.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinimumUppercaseChars.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMinimumUppercaseChars.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMinimumUppercaseChars.Location = new System.Drawing.Point(40, 164);
            this.lblMinimumUppercaseChars.Name = "lblMinimumUppercaseChars";
            this.lblMinimumUppercaseChars.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMinimumUppercaseChars.Size = new System.Drawing.Size(326, 26);
            this.lblMinimumUppercaseChars.TabIndex = 42;
            this.lblMinimumUppercaseChars.Text = "Minimum number uppercase characters";
            this.lblMinimumUppercaseChars.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edMinimumUppercaseChars
            // 
            this.edMinimumUppercaseChars.DbController = this.dbController;
            this.edMinimumUppercaseChars.DbFieldName = "NUMBER_UPPERCASE_CHARACTERS";
            this.edMinimumUppercaseChars.LabelControl = this.lblMinimumUppercaseChars;
            this.edMinimumUppercaseChars.Location = new System.Drawing.Point(398, 169);
            this.edMinimumUppercaseChars.Name = "edMinimumUppercaseChars";
            this.edMinimumUppercaseChars.Size = new System.Drawing.Size(99, 20);
            this.edMinimumUppercaseChars.TabIndex = 5;
            this.edMinimumUppercaseChars.ToolTip = "Minimum number of uppercase characters within the password";
            // 
            // btForcePasswordExpiration
            // 
            this.btForcePasswordExpiration.Location = new System.Drawing.Point(308, 387);
            this.btForcePasswordExpiration.Name = "btForcePasswordExpiration";
            this.btForcePasswordExpiration.Size = new System.Drawing.Size(189, 35);
            toolTipTitleItem2.Text = "Force Expiration Date:";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Ask to all operators, associated with this policy, to re-enter their password at " +
    "the next time they log in";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.btForcePasswordExpiration.SuperTip = superToolTip2;
            this.btForcePasswordExpiration.TabIndex = 12;
            this.btForcePasswordExpiration.Text = "Force Password Expiration";
            this.btForcePasswordExpiration.Click += new System.EventHandler(this.btForceExpirationDate_Click);
            // 
            // PasswordsPoliciesForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Passwords policies";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "PasswordsPoliciesForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Operators";
            this.RibbonPageName = "Environment";
            this.Text = "Passwords policies definition";
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.PasswordsPoliciesForm_FillingSearchGrid);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumPasswordLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumAlphanumericChars.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumNumericChars.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumSpecialChars.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNumberPreviousPasswordsStored.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNumberDaysPasswordExpiration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNumberFailedAttemps.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUnlockInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumUppercaseChars.Properties)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion        
    }
}
