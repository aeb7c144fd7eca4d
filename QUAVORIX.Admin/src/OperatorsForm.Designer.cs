using System;
using System.Windows.Forms;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public class OperatorsForm : Components.FormBase
    {
        bool readOnly;
        protected Components.DbTextEdit edFirstName;
        protected Components.QUAVORIXLabelControl lblFirstName;
        readonly int _operatorAccessLevel;
        private bool _hasMaxAccessLevel => _operatorAccessLevel == 9999;
        string[] _extraTableNotUpdatable = new string[] { "PERMISSION_PROFILES" };

        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
        protected DevExpress.XtraTab.XtraTabPage tabTableService;
        protected Components.DbTextEdit edWindowsUsername;
        protected Components.QUAVORIXLabelControl lblWindowsUsername;
        protected Components.DbSearchComboBox cbVisibilityCriteria;
        protected Components.QUAVORIXLabelControl lblVisibilityCriteria;
        protected Components.DbCheckEdit chkListOnLeft;
        protected Components.DbCheckEdit chkCanFastLogin;
        protected Components.DbTextEdit edCardNum;
        protected Components.QUAVORIXLabelControl lblCardNum;
        protected Components.DbComboBox cbService;
        protected Components.QUAVORIXLabelControl lblPermissionProfile;
        protected Components.DbTextEdit edCode;
        protected Components.QUAVORIXLabelControl lblCode;
        protected Components.DbTextEdit edDescription;
        protected Components.QUAVORIXLabelControl lblDescription;
        protected DevExpress.XtraEditors.LabelControl lblOperatorWarning;
        protected Components.DbGrid grdOperatorTableGroups;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwOperatorTableGroups;
        protected DevExpress.XtraEditors.SimpleButton btnDeleteTemporary;
        protected DevExpress.XtraEditors.CheckEdit chkExtendedSearch;
        protected Components.DbComboBox cbLanguage;
        protected Components.QUAVORIXLabelControl lblLanguage;
        protected Components.DbCheckEdit chkEnabled;
        protected Components.QUAVORIXLabelControl lblPasswordExpiry;
        protected Components.DbDateEdit edtPasswordExpiry;
        protected DevExpress.XtraEditors.SimpleButton btnChangePassword;
        protected Components.DbDateEdit dtValidFrom;
        protected Components.DbDateEdit dtValidTo;
        protected Components.QUAVORIXLabelControl lblValidTo;
        protected Components.QUAVORIXLabelControl lblValidFrom;
        private System.ComponentModel.IContainer components;
        public OperatorsForm()
        {
            InitializeComponent();

            var canModify = Admin.GetPermission("admin_permissions", Name) == Components.Permissions.FullAccess;

            btnChangePassword.Enabled = canModify;
            var profileId = SafeConvert.ToInt32(Components.Globals.Operator?["PERMISSION_PROFILE_ID"]);
            if (profileId == 0)
                return;

            _operatorAccessLevel = GetOperatorAccessLevel(profileId);
        }

        private int GetOperatorAccessLevel(int profileId)
        {
            var operatorAccessLevel = SafeConvert.ToInt32(Components.Globals.SelectRecord("SELECT access_level FROM permission_profiles WHERE id = " + profileId)
                .GetField("ACCESS_LEVEL").OriginalValue);
            return operatorAccessLevel;
        }

        private void OperatorsForm_Load(object sender, System.EventArgs e)
        {
            if (!DesignMode)
            {
                tabControl.SelectedTabPage = tabMainDefinitions;

                tabTableService.PageVisible = true;
                // language combo is filled with system languages
                cbLanguage.Properties.Items.Clear();
                cbLanguage.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Translation.Trl.T("System language"), 0));
                var languages = Translation.Trl.GetAvailableLanguages();
                foreach (string code in languages.Keys)
                {
                    cbLanguage.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(languages[code],
                        Translation.Trl.LanguageCodeToHash(code)));
                }
                EnableToolbarDelete = (uint)Admin.GetPermission("admin_permissions", "OperatorDelete") != 0;
            }
        }

        private void dbController_ClearExtraControls()
        {
            this.lblOperatorWarning.Visible = true;
        }

        private void dbController_AssignUnboundedControls(SharedData.DbData.DbDataTable table)
        {
            bool recordsAvailable = (table.RecordCount > 0);
            if (recordsAvailable)
                this.lblOperatorWarning.Visible = false;
        }

        private void vwOperatorTableGroups_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            vwOperatorTableGroups.GetDataRow(e.RowHandle)["TEMPORARY_OPERGROUP"] = false;
        }

        private void btnDeleteTemporary_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < vwOperatorTableGroups.RowCount; i++)
            {
                int vrow = vwOperatorTableGroups.GetVisibleRowHandle(i);
                System.Data.DataRow row = vwOperatorTableGroups.GetDataRow(vrow);
                if (row != null && Convert.ToBoolean(row["TEMPORARY_OPERGROUP"]))
                {
                    vwOperatorTableGroups.DeleteRow(vrow);
                    i--;
                }
            }

            if (vwOperatorTableGroups.RowCount > 0)
            {
                QUAVORIXMessageBox.Show(Translation.Trl.T("Base data refresh is required on the tills to have updated groups situation"),
                    Translation.Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void chkExtendedSearch_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkExtendedSearch.Checked)
                cbVisibilityCriteria.SearchMode = Components.DbSearchMode.None;
            else
                cbVisibilityCriteria.SearchMode = Components.DbSearchMode.Like;
        }

        private void dbController_CustomizeSearch(DbHelper.SqlParser sql)
        {
            sql.AdditionalConditions += " AND enabled=" + chkEnabled.DbValue;

            if (chkExtendedSearch.Checked && cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                string visibilityCriteriaId = cbVisibilityCriteria.DbValue.ToString();
                sql.AdditionalConditions += VisibilityAnalyser.GetCompatibleVisibilities(visibilityCriteriaId);
            }
        }

        private void OperatorsForm_SelectionChanged()
        {
            readOnly = ReadOnly || IsSelectionReadOnly();
            btnDeleteTemporary.Enabled = !readOnly;
            grdOperatorTableGroups.Enabled = !readOnly;

            if (dbController.SelectedRecords.RecordCount != 1)
                return;

            bool hasPermission = IsOwnPersonalData(dbController.SelectedRecords.GetRecord(0).ID) || !readOnly && HasPermissionToChangeData(dbController.SelectedRecords.GetRecord(0));
            btnChangePassword.Enabled = hasPermission;
            EnableToolbarUpdate = hasPermission;
        }

        private bool IsOwnPersonalData(int selectedRecordId)
        {
            int currentOperatorId = SafeConvert.ToInt32(Components.Globals.Operator.ID);
            return selectedRecordId == currentOperatorId;
        }

        private bool HasPermissionToChangeData(SharedData.DbData.DbDataRecord selectedRecord)
        {
            return _hasMaxAccessLevel
                || SafeConvert.ToInt32(selectedRecord.GetTable("PERMISSION_PROFILES").GetRecord(0).GetField("ACCESS_LEVEL").OriginalValue) < _operatorAccessLevel;
        }

        private string GetOperatorList(SharedData.DbData.DbDataTable selectedRecords)
        {
            string[] operatorList = new string[selectedRecords.RecordCount];
            for (int i = 0; i < selectedRecords.RecordCount; i++)
                operatorList[i] = SafeConvert.ToString(selectedRecords.GetRecord(i)["Code"]);
            return string.Join(",", operatorList);
        }

        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords.RecordCount == 0)
            {
                QUAVORIXMessageBox.Show(this, Translation.Trl.T("No operator selected"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (dbController.SelectedRecords.RecordCount != 1)
            {
                QUAVORIXMessageBox.Show(this, Translation.Trl.T("Only one operator has to be selected"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ChangePassword(dbController.SelectedRecords.GetRecord(0).ID, false);
        }

        private void ChangePassword(int operatorID, bool insert)
        {
            var form = new QUAVORIX.Admin.ChangePasswordForm();
            form.Setup(operatorID, null, insert, false);

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // update data record
                if (dbController.SelectedRecords.RecordCount > 0)
                {
                    var record = dbController.SelectedRecords.GetRecord(0);
                    var newRecord = Components.Globals.SelectRecord("OPERATORS",
                        dbController.SelectedRecords.GetRecord(0).ID);

                    var passwdField = record.GetField("PASSWD");
                    passwdField.OriginalValue = passwdField.NewValue = newRecord["PASSWD"];

                    if (record["PASSCODE_EXPIRY_DATE"] != newRecord["PASSCODE_EXPIRY_DATE"])
                    {
                        var passcodeExpiryDateField = record.GetField("PASSCODE_EXPIRY_DATE");
                        passcodeExpiryDateField.OriginalValue = passcodeExpiryDateField.NewValue = newRecord["PASSCODE_EXPIRY_DATE"];
                        edtPasswordExpiry.DbValue = newRecord["PASSCODE_EXPIRY_DATE"];
                    }
                }
            }
        }

        private void dbController_AfterInsert(SharedData.DbData.DbDataRecord record)
        {
            ChangePassword(record.ID, true);
            dbController_LoadExtraRecordData(record);
        }

        private bool dbController_BeforeUpdate()
        {
            return ManagePassword();
        }

        private bool dbController_BeforeDelete()
        {
            return (uint)Admin.GetPermission("admin_permissions", "OperatorDelete") != 0;
        }

        private bool dbController_BeforeInsert()
        {
            return ManagePassword();
        }

        private bool ManagePassword()
        {
            bool isValid = true;
            if (edtPasswordExpiry.DbValue != DBNull.Value && (DateTime)edtPasswordExpiry.DbValue <= DateTime.Today && (int)chkEnabled.DbValue > 0)
            {
                if (QUAVORIXMessageBox.Show(
                                    Translation.Trl.T("Using {0} as expiry date will force operator to immediately change password:\ndo you want to continue?", edtPasswordExpiry.Text),
                                    Translation.Trl.T("Question"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    isValid = false;
            }

            return isValid;
        }

        private void dbController_LoadExtraRecordData(SharedData.DbData.DbDataRecord record)
        {
            RenewExtraRecordData(record);
        }

        private void RenewExtraRecordData(SharedData.DbData.DbDataRecord record)
        {
            // get access level of the permission profile assigned to the operator
            string sql = $@"SELECT PP.access_level, PP.password_policy_id 
                   FROM operators OP
                      JOIN permission_profiles PP ON OP.permission_profile_id = PP.id
                   WHERE OP.id = {record.ID}";
            var table = Components.Globals.SelectTable("PERMISSION_PROFILES", sql);
            record.AddOrReplaceTable(table);
        }

        private void dbController_SaveExtraRecordData(SharedData.DbData.DbDataRecord record)
        {
            DeleteExtraTableNotUpdatable(record);
        }

        private void DeleteExtraTableNotUpdatable(SharedData.DbData.DbDataRecord record)
        {
            for (int i = 0; i < _extraTableNotUpdatable.Length; i++)
            {
                var notUpdatableTable = record.GetTable(_extraTableNotUpdatable[i]);
                notUpdatableTable?.Clear();
            }
        }

        private void chkCanFastLogin_CheckedChanged(object sender, EventArgs e)
        {
            var fastLoginWithPassword = false;
            foreach (SharedData.DbData.DbDataRecord record in dbController.SelectedRecords)
            {
                // check only if the user clicked on the checkbox
                if (chkCanFastLogin.IsModified && chkCanFastLogin.Checked)
                {
                    RenewExtraRecordData(record);
                    var selectedPolicyID = SafeConvert.ToInt32(record.GetTable("PERMISSION_PROFILES").GetRecord(0).GetField("PASSWORD_POLICY_ID").OriginalValue);
                    if (selectedPolicyID > 0)
                    {
                        fastLoginWithPassword = true;
                        break;
                    }
                }
            }
            if (fastLoginWithPassword)
            {
                QUAVORIXMessageBox.Show(Translation.Trl.T("Warning!!! One or more operators have a permissions profile associated with a policy.\n" +
                    "The policies and the 'Fast login' without password method set on tills are incompatible.\n" +
                    "If you want to use the 'Fast login' without password with these operators\n" +
                    "you need to remove the policy from the relative permissions profile.\n" +
                    "The problem does not exist if on the tills is setted the 'Fast login and password'."),
                Translation.Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperatorsForm));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            tabControl = new DevExpress.XtraTab.XtraTabControl();
            tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
            edFirstName = new Components.DbTextEdit();
            lblFirstName = new Components.QUAVORIXLabelControl();
            btnChangePassword = new DevExpress.XtraEditors.SimpleButton();
            dtValidTo = new Components.DbDateEdit();
            lblValidTo = new Components.QUAVORIXLabelControl();
            dtValidFrom = new Components.DbDateEdit();
            lblValidFrom = new Components.QUAVORIXLabelControl();
            edtPasswordExpiry = new Components.DbDateEdit();
            lblPasswordExpiry = new Components.QUAVORIXLabelControl();
            chkEnabled = new Components.DbCheckEdit();
            cbLanguage = new Components.DbComboBox();
            lblLanguage = new Components.QUAVORIXLabelControl();
            chkExtendedSearch = new DevExpress.XtraEditors.CheckEdit();
            edWindowsUsername = new Components.DbTextEdit();
            lblWindowsUsername = new Components.QUAVORIXLabelControl();
            cbVisibilityCriteria = new Components.DbSearchComboBox();
            lblVisibilityCriteria = new Components.QUAVORIXLabelControl();
            chkListOnLeft = new Components.DbCheckEdit();
            chkCanFastLogin = new Components.DbCheckEdit();
            edCardNum = new Components.DbTextEdit();
            lblCardNum = new Components.QUAVORIXLabelControl();
            cbService = new Components.DbComboBox();
            lblPermissionProfile = new Components.QUAVORIXLabelControl();
            edCode = new Components.DbTextEdit();
            lblCode = new Components.QUAVORIXLabelControl();
            edDescription = new Components.DbTextEdit();
            lblDescription = new Components.QUAVORIXLabelControl();
            tabTableService = new DevExpress.XtraTab.XtraTabPage();
            btnDeleteTemporary = new DevExpress.XtraEditors.SimpleButton();
            lblOperatorWarning = new DevExpress.XtraEditors.LabelControl();
            grdOperatorTableGroups = new Components.DbGrid();
            vwOperatorTableGroups = new DevExpress.XtraGrid.Views.Grid.GridView();

            ((System.ComponentModel.ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            tabMainDefinitions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)edFirstName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtValidTo.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtValidTo.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtValidFrom.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtValidFrom.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtPasswordExpiry.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtPasswordExpiry.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkEnabled.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbLanguage.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkExtendedSearch.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edWindowsUsername.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbVisibilityCriteria.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkListOnLeft.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkCanFastLogin.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edCardNum.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbService.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edCode.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edDescription.Properties).BeginInit();
            tabTableService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grdOperatorTableGroups).BeginInit();
            ((System.ComponentModel.ISupportInitialize)vwOperatorTableGroups).BeginInit();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(tabControl);
            pnlControls.Margin = new System.Windows.Forms.Padding(1);
            // 
            // dbController
            // 
            dbController.DbTableName = "OPERATORS";
            dbController.SearchColumnNames = new[] { "Code", "Last name", "First name" };
            dbController.SearchStatement = new[] { "SELECT id,code,description, first_name,", "!!ReadOnlyVisibility", "FROM operators", "!!PermissionProfilesLevelJoin", "!!VisibilityChildFilter", "ORDER BY code" };
            dbController.LoadExtraRecordData += new Components.RecordHandlingEvent(dbController_LoadExtraRecordData);
            dbController.SaveExtraRecordData += new Components.RecordHandlingEvent(dbController_SaveExtraRecordData);
            dbController.AssignUnboundedControls += new Components.TableHandlingEvent(dbController_AssignUnboundedControls);
            dbController.BeforeInsert += new Components.CheckUserInputEvent(dbController_BeforeInsert);
            dbController.AfterInsert += new Components.RecordHandlingEvent(dbController_AfterInsert);
            dbController.BeforeUpdate += new Components.CheckUserInputEvent(dbController_BeforeUpdate);
            dbController.BeforeDelete += new Components.CheckUserInputEvent(dbController_BeforeDelete);
            dbController.ClearExtraControls += new Components.SimpleEvent(dbController_ClearExtraControls);
            dbController.CustomizeSearch += new Components.CustomizeSearch(dbController_CustomizeSearch);
            // 
            // tabControl
            // 
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.MultiLine = DevExpress.Utils.DefaultBoolean.True;
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = tabMainDefinitions;
            tabControl.Size = new System.Drawing.Size(780, 604);
            tabControl.TabIndex = 0;
            tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tabMainDefinitions, tabTableService });
            // 
            // tabMainDefinitions
            // 
            tabMainDefinitions.Controls.Add(edFirstName);
            tabMainDefinitions.Controls.Add(lblFirstName);
            tabMainDefinitions.Controls.Add(btnChangePassword);
            tabMainDefinitions.Controls.Add(dtValidTo);
            tabMainDefinitions.Controls.Add(dtValidFrom);
            tabMainDefinitions.Controls.Add(edtPasswordExpiry);
            tabMainDefinitions.Controls.Add(chkEnabled);
            tabMainDefinitions.Controls.Add(cbLanguage);
            tabMainDefinitions.Controls.Add(lblLanguage);
            tabMainDefinitions.Controls.Add(chkExtendedSearch);
            tabMainDefinitions.Controls.Add(edWindowsUsername);
            tabMainDefinitions.Controls.Add(lblWindowsUsername);
            tabMainDefinitions.Controls.Add(cbVisibilityCriteria);
            tabMainDefinitions.Controls.Add(lblVisibilityCriteria);
            tabMainDefinitions.Controls.Add(chkListOnLeft);
            tabMainDefinitions.Controls.Add(chkCanFastLogin);
            tabMainDefinitions.Controls.Add(edCardNum);
            tabMainDefinitions.Controls.Add(lblPasswordExpiry);
            tabMainDefinitions.Controls.Add(lblCardNum);
            tabMainDefinitions.Controls.Add(cbService);
            tabMainDefinitions.Controls.Add(lblPermissionProfile);
            tabMainDefinitions.Controls.Add(edCode);
            tabMainDefinitions.Controls.Add(lblCode);
            tabMainDefinitions.Controls.Add(edDescription);
            tabMainDefinitions.Controls.Add(lblValidTo);
            tabMainDefinitions.Controls.Add(lblValidFrom);
            tabMainDefinitions.Controls.Add(lblDescription);
            tabMainDefinitions.Name = "tabMainDefinitions";
            tabMainDefinitions.Size = new System.Drawing.Size(778, 579);
            tabMainDefinitions.Text = "Main definitions";
            // 
            // edFirstName
            // 
            edFirstName.DbController = dbController;
            edFirstName.DbFieldName = "FIRST_NAME";
            edFirstName.LabelControl = lblFirstName;
            edFirstName.Location = new System.Drawing.Point(125, 95);
            edFirstName.Name = "edFirstName";
            edFirstName.SearchMode = Components.DbSearchMode.Like;
            edFirstName.Size = new System.Drawing.Size(343, 20);
            edFirstName.TabIndex = 26;
            // 
            // lblFirstName
            // 
            lblFirstName.Appearance.Options.UseTextOptions = true;
            lblFirstName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblFirstName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblFirstName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblFirstName.Location = new System.Drawing.Point(10, 89);
            lblFirstName.Name = "lblFirstName";
            lblFirstName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblFirstName.Size = new System.Drawing.Size(109, 26);
            lblFirstName.TabIndex = 25;
            lblFirstName.Text = "First name";
            lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnChangePassword
            // 
            btnChangePassword.Location = new System.Drawing.Point(346, 125);
            btnChangePassword.Name = "btnChangePassword";
            btnChangePassword.Size = new System.Drawing.Size(122, 35);
            btnChangePassword.TabIndex = 9;
            btnChangePassword.Text = "Change password";
            btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            // 
            // dtValidTo
            // 
            dtValidTo.DbController = dbController;
            dtValidTo.DbFieldName = "VALID_TO";
            dtValidTo.DbValue = resources.GetObject("dtValidTo.DbValue");
            dtValidTo.EditValue = null;
            dtValidTo.LabelControl = lblValidTo;
            dtValidTo.Location = new System.Drawing.Point(611, 92);
            dtValidTo.Name = "dtValidTo";
            dtValidTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtValidTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            dtValidTo.Properties.Mask.BeepOnError = true;
            dtValidTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            dtValidTo.Properties.NullDate = "";
            dtValidTo.Size = new System.Drawing.Size(136, 20);
            dtValidTo.TabIndex = 11;
            // 
            // lblValidTo
            // 
            lblValidTo.Appearance.Options.UseTextOptions = true;
            lblValidTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblValidTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblValidTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblValidTo.Location = new System.Drawing.Point(496, 89);
            lblValidTo.Name = "lblValidTo";
            lblValidTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblValidTo.Size = new System.Drawing.Size(109, 26);
            lblValidTo.TabIndex = 10;
            lblValidTo.Text = "Valid To";
            lblValidTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dtValidFrom
            // 
            dtValidFrom.DbController = dbController;
            dtValidFrom.DbFieldName = "VALID_FROM";
            dtValidFrom.DbValue = resources.GetObject("dtValidFrom.DbValue");
            dtValidFrom.EditValue = null;
            dtValidFrom.LabelControl = lblValidFrom;
            dtValidFrom.Location = new System.Drawing.Point(611, 54);
            dtValidFrom.Name = "dtValidFrom";
            dtValidFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtValidFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            dtValidFrom.Properties.Mask.BeepOnError = true;
            dtValidFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            dtValidFrom.Properties.NullDate = "";
            dtValidFrom.Size = new System.Drawing.Size(136, 20);
            dtValidFrom.TabIndex = 6;
            // 
            // lblValidFrom
            // 
            lblValidFrom.Appearance.Options.UseTextOptions = true;
            lblValidFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblValidFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblValidFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblValidFrom.Location = new System.Drawing.Point(496, 51);
            lblValidFrom.Name = "lblValidFrom";
            lblValidFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblValidFrom.Size = new System.Drawing.Size(109, 26);
            lblValidFrom.TabIndex = 5;
            lblValidFrom.Text = "Valid From";
            lblValidFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtPasswordExpiry
            // 
            edtPasswordExpiry.DbController = dbController;
            edtPasswordExpiry.DbFieldName = "PASSCODE_EXPIRY_DATE";
            edtPasswordExpiry.DbValue = resources.GetObject("edtPasswordExpiry.DbValue");
            edtPasswordExpiry.LabelControl = lblPasswordExpiry;
            edtPasswordExpiry.EditValue = null;
            edtPasswordExpiry.Location = new System.Drawing.Point(125, 137);
            edtPasswordExpiry.Name = "edtPasswordExpiry";
            edtPasswordExpiry.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            edtPasswordExpiry.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            edtPasswordExpiry.Properties.Mask.BeepOnError = true;
            edtPasswordExpiry.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            edtPasswordExpiry.Properties.NullDate = "";
            edtPasswordExpiry.Size = new System.Drawing.Size(136, 20);
            edtPasswordExpiry.TabIndex = 8;
            // 
            // lblPasswordExpiry
            // 
            lblPasswordExpiry.Appearance.Options.UseTextOptions = true;
            lblPasswordExpiry.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPasswordExpiry.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPasswordExpiry.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPasswordExpiry.Location = new System.Drawing.Point(10, 131);
            lblPasswordExpiry.Name = "lblPasswordExpiry";
            lblPasswordExpiry.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblPasswordExpiry.Size = new System.Drawing.Size(109, 26);
            lblPasswordExpiry.TabIndex = 7;
            lblPasswordExpiry.Text = "Password expiry";
            lblPasswordExpiry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkEnabled
            // 
            chkEnabled.DbController = dbController;
            chkEnabled.DbFieldName = "ENABLED";
            chkEnabled.DefaultValue = true;
            chkEnabled.Location = new System.Drawing.Point(279, 12);
            chkEnabled.Name = "chkEnabled";
            chkEnabled.Properties.Caption = "Operator enabled";
            chkEnabled.Size = new System.Drawing.Size(189, 20);
            chkEnabled.TabIndex = 2;
            // 
            // cbLanguage
            // 
            cbLanguage.ComboFillSql = null;
            cbLanguage.DbController = dbController;
            cbLanguage.DbFieldName = "LANGUAGE";
            cbLanguage.LabelControl = lblLanguage;
            cbLanguage.Location = new System.Drawing.Point(125, 386);
            cbLanguage.Name = "cbLanguage";
            cbLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbLanguage.Properties.PopupSizeable = true;
            cbLanguage.Properties.Sorted = true;
            cbLanguage.Size = new System.Drawing.Size(264, 20);
            toolTipTitleItem1.Appearance.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem1.Appearance.Options.UseImage = true;
            toolTipTitleItem1.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem1.Text = "Language:";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = Translation.Trl.T("The 'System language' parameter specifies to use the 'Main' language of the system parameters. If is set the parameter 'Language' in the local parameters of the application, it will be used instead of the 'Main' language of the system parameters.");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            cbLanguage.SuperTip = superToolTip1;
            cbLanguage.TabIndex = 24;
            // 
            // lblLanguage
            // 
            lblLanguage.Appearance.Options.UseTextOptions = true;
            lblLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblLanguage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblLanguage.Location = new System.Drawing.Point(10, 380);
            lblLanguage.Name = "lblLanguage";
            lblLanguage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblLanguage.Size = new System.Drawing.Size(109, 26);
            lblLanguage.TabIndex = 23;
            lblLanguage.Text = "Language";
            lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkExtendedSearch
            // 
            chkExtendedSearch.Location = new System.Drawing.Point(395, 305);
            chkExtendedSearch.Name = "chkExtendedSearch";
            chkExtendedSearch.Properties.Caption = "Extended search";
            chkExtendedSearch.Size = new System.Drawing.Size(186, 20);
            chkExtendedSearch.TabIndex = 20;
            chkExtendedSearch.CheckedChanged += chkExtendedSearch_CheckedChanged;
            // 
            // edWindowsUsername
            // 
            edWindowsUsername.DbController = dbController;
            edWindowsUsername.DbFieldName = "WINDOWS_USERNAME";
            edWindowsUsername.LabelControl = lblWindowsUsername;
            edWindowsUsername.Location = new System.Drawing.Point(125, 221);
            edWindowsUsername.Name = "edWindowsUsername";
            edWindowsUsername.Size = new System.Drawing.Size(136, 20);
            edWindowsUsername.TabIndex = 15;
            // 
            // lblWindowsUsername
            // 
            lblWindowsUsername.Appearance.Options.UseTextOptions = true;
            lblWindowsUsername.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblWindowsUsername.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblWindowsUsername.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblWindowsUsername.Location = new System.Drawing.Point(10, 215);
            lblWindowsUsername.Name = "lblWindowsUsername";
            lblWindowsUsername.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblWindowsUsername.Size = new System.Drawing.Size(109, 26);
            lblWindowsUsername.TabIndex = 14;
            lblWindowsUsername.Text = "Windows username";
            lblWindowsUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVisibilityCriteria
            // 
            cbVisibilityCriteria.AlphanumericSort = true;
            cbVisibilityCriteria.ComboFillSql = new[] { "SELECT ", "visibility_criteria.id,", "visibility_criteria.code,", "visibility_criteria.description,", "  !!ReadOnlyVisibilityTable", "FROM visibility_criteria", "LEFT OUTER JOIN visibility_categories vc ON ", "  visibility_criteria.visibility_category_id = vc.id", "WHERE", "  COALESCE (vc.apply_operators, 1) = 1", "!!VisibilityTableFilter", "" };
            cbVisibilityCriteria.DbController = dbController;
            cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            cbVisibilityCriteria.EditWidth = 80;
            cbVisibilityCriteria.LabelControl = lblVisibilityCriteria;
            cbVisibilityCriteria.Location = new System.Drawing.Point(125, 305);
            cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbVisibilityCriteria.SearchColumnNames = new[] { "Code", "Description" };
            cbVisibilityCriteria.SearchMode = Components.DbSearchMode.Like;
            cbVisibilityCriteria.Size = new System.Drawing.Size(264, 20);
            cbVisibilityCriteria.TabIndex = 19;
            cbVisibilityCriteria.ToOpenFormName = null;
            // 
            // lblVisibilityCriteria
            // 
            lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblVisibilityCriteria.Location = new System.Drawing.Point(10, 299);
            lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblVisibilityCriteria.Size = new System.Drawing.Size(109, 26);
            lblVisibilityCriteria.TabIndex = 18;
            lblVisibilityCriteria.Text = "Visibility criteria";
            lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkListOnLeft
            // 
            chkListOnLeft.DbController = dbController;
            chkListOnLeft.DbFieldName = "LIST_ON_LEFT";
            chkListOnLeft.Location = new System.Drawing.Point(210, 348);
            chkListOnLeft.Name = "chkListOnLeft";
            chkListOnLeft.Properties.Caption = "Scrollbar on left";
            chkListOnLeft.Size = new System.Drawing.Size(179, 20);
            chkListOnLeft.TabIndex = 22;
            // 
            // chkCanFastLogin
            // 
            chkCanFastLogin.DbController = dbController;
            chkCanFastLogin.DbFieldName = "CAN_FAST_LOGIN";
            chkCanFastLogin.Location = new System.Drawing.Point(10, 348);
            chkCanFastLogin.Name = "chkCanFastLogin";
            chkCanFastLogin.Properties.Caption = "Fast login enabled";
            chkCanFastLogin.Size = new System.Drawing.Size(184, 20);
            chkCanFastLogin.TabIndex = 21;
            chkCanFastLogin.CheckedChanged += chkCanFastLogin_CheckedChanged;
            // 
            // edCardNum
            // 
            edCardNum.DbController = dbController;
            edCardNum.DbFieldName = "CARD_NUM";
            edCardNum.LabelControl = lblCardNum;
            edCardNum.Location = new System.Drawing.Point(125, 179);
            edCardNum.Name = "edCardNum";
            edCardNum.SearchMode = Components.DbSearchMode.Like;
            edCardNum.Size = new System.Drawing.Size(136, 20);
            edCardNum.TabIndex = 13;
            // 
            // lblCardNum
            // 
            lblCardNum.Appearance.Options.UseTextOptions = true;
            lblCardNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCardNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCardNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCardNum.Location = new System.Drawing.Point(10, 173);
            lblCardNum.Name = "lblCardNum";
            lblCardNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCardNum.Size = new System.Drawing.Size(109, 26);
            lblCardNum.TabIndex = 12;
            lblCardNum.Text = "Card/Key number";
            lblCardNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbService
            // 
            cbService.ComboFillSql = new[] { "SELECT id,CAST(code AS VARCHAR(30))||' '||description ", "FROM permission_profiles ", "!!PermissionProfilesLevel", "!!VisibilityChildFilter", "ORDER BY code" };
            cbService.DbController = dbController;
            cbService.DbFieldName = "PERMISSION_PROFILE_ID";
            cbService.LabelControl = lblPermissionProfile;
            cbService.Location = new System.Drawing.Point(125, 263);
            cbService.Name = "cbService";
            cbService.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbService.Properties.PopupSizeable = true;
            cbService.SearchMode = Components.DbSearchMode.Like;
            cbService.Size = new System.Drawing.Size(264, 20);
            cbService.TabIndex = 17;
            // 
            // lblPermissionProfile
            // 
            lblPermissionProfile.Appearance.Options.UseTextOptions = true;
            lblPermissionProfile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPermissionProfile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPermissionProfile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPermissionProfile.Location = new System.Drawing.Point(10, 257);
            lblPermissionProfile.Name = "lblPermissionProfile";
            lblPermissionProfile.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblPermissionProfile.Size = new System.Drawing.Size(109, 26);
            lblPermissionProfile.TabIndex = 16;
            lblPermissionProfile.Text = "Permission profile";
            lblPermissionProfile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            edCode.DbController = dbController;
            edCode.DbFieldName = "CODE";
            edCode.LabelControl = lblCode;
            edCode.Location = new System.Drawing.Point(125, 11);
            edCode.Name = "edCode";
            edCode.SearchMode = Components.DbSearchMode.Like;
            edCode.Size = new System.Drawing.Size(136, 20);
            edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            lblCode.Appearance.Options.UseTextOptions = true;
            lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCode.Location = new System.Drawing.Point(10, 5);
            lblCode.Name = "lblCode";
            lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCode.Size = new System.Drawing.Size(109, 26);
            lblCode.TabIndex = 0;
            lblCode.Text = "Code";
            lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            edDescription.DbController = dbController;
            edDescription.DbFieldName = "DESCRIPTION";
            edDescription.LabelControl = lblDescription;
            edDescription.Location = new System.Drawing.Point(125, 53);
            edDescription.Name = "edDescription";
            edDescription.SearchMode = Components.DbSearchMode.Like;
            edDescription.Size = new System.Drawing.Size(343, 20);
            edDescription.TabIndex = 4;
            // 
            // lblDescription
            // 
            lblDescription.Appearance.Options.UseTextOptions = true;
            lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDescription.Location = new System.Drawing.Point(10, 47);
            lblDescription.Name = "lblDescription";
            lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDescription.Size = new System.Drawing.Size(109, 26);
            lblDescription.TabIndex = 3;
            lblDescription.Text = "Last name";
            lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabTableService
            // 
            tabTableService.Controls.Add(btnDeleteTemporary);
            tabTableService.Controls.Add(lblOperatorWarning);
            tabTableService.Controls.Add(grdOperatorTableGroups);
            tabTableService.Name = "tabTableService";
            tabTableService.Size = new System.Drawing.Size(778, 579);
            tabTableService.Text = "Table service";
            // 
            // btnDeleteTemporary
            // 
            btnDeleteTemporary.Location = new System.Drawing.Point(597, 248);
            btnDeleteTemporary.Name = "btnDeleteTemporary";
            btnDeleteTemporary.Size = new System.Drawing.Size(150, 37);
            btnDeleteTemporary.TabIndex = 2;
            btnDeleteTemporary.Text = "Delete temporary";
            btnDeleteTemporary.Click += btnDeleteTemporary_Click;
            // 
            // lblOperatorWarning
            // 
            lblOperatorWarning.Location = new System.Drawing.Point(11, 26);
            lblOperatorWarning.Name = "lblOperatorWarning";
            lblOperatorWarning.Size = new System.Drawing.Size(285, 13);
            lblOperatorWarning.TabIndex = 12;
            lblOperatorWarning.Text = "Insert the operator in the db to define table group mapping";
            lblOperatorWarning.Visible = false;
            // 
            // grdOperatorTableGroups
            // 
            grdOperatorTableGroups.CanMerge = true;
            grdOperatorTableGroups.ChildGrids = new Components.DbGrid[] { };
            grdOperatorTableGroups.DbColumns.AddRange(new Components.GridColumnData[] { new Components.GridColumnData("TABLE_GROUP_ID", "Group", new[] { "SELECT groups.id, CAST(groups.code AS VARCHAR(30))||' '||groups.description", "FROM table_groups groups", "!!VisibilityChildFilter", "ORDER BY groups.code" }, Components.DbSearchMode.Like),
                                                               new Components.GridColumnData("TEMPORARY_OPERGROUP", "Temp.", null, Components.DbSearchMode.None, null, "", null, false, int.MaxValue, default(Components.ColumnModes), null, System.Drawing.Color.Red) });
            grdOperatorTableGroups.DbController = dbController;
            grdOperatorTableGroups.DbTableName = "OPERATOR_TABLEGROUPS";
            grdOperatorTableGroups.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] { new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export") });
            grdOperatorTableGroups.ForeignKeyField = "OPERATOR_ID";
            grdOperatorTableGroups.Location = new System.Drawing.Point(10, 43);
            grdOperatorTableGroups.MainView = vwOperatorTableGroups;
            grdOperatorTableGroups.Name = "grdOperatorTableGroups";
            grdOperatorTableGroups.OrderBy = "groups.code";
            grdOperatorTableGroups.Size = new System.Drawing.Size(737, 199);
            grdOperatorTableGroups.TabIndex = 1;
            grdOperatorTableGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { vwOperatorTableGroups });
            // 
            // vwOperatorTableGroups
            // 
            vwOperatorTableGroups.GridControl = grdOperatorTableGroups;
            vwOperatorTableGroups.Name = "vwOperatorTableGroups";
            vwOperatorTableGroups.OptionsCustomization.AllowFilter = false;
            vwOperatorTableGroups.OptionsCustomization.AllowGroup = false;
            vwOperatorTableGroups.OptionsMenu.EnableColumnMenu = false;
            vwOperatorTableGroups.OptionsMenu.EnableFooterMenu = false;
            vwOperatorTableGroups.OptionsMenu.EnableGroupPanelMenu = false;
            vwOperatorTableGroups.OptionsView.EnableAppearanceEvenRow = true;
            vwOperatorTableGroups.OptionsView.EnableAppearanceOddRow = true;
            vwOperatorTableGroups.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            vwOperatorTableGroups.OptionsView.ShowGroupPanel = false;
            vwOperatorTableGroups.InitNewRow += vwOperatorTableGroups_InitNewRow;
            // 
            // OperatorsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            ClientSize = new System.Drawing.Size(974, 601);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MenuText = "&Operators";
            MinimumSize = new System.Drawing.Size(638, 510);
            Name = "OperatorsForm";
            RibbonBigButton = true;
            RibbonPageGroupName = "Operators";
            RibbonPageName = "Environment";
            Text = "Operators definition";
            SelectionChanged += new Components.FormBase.SelectionChangedEvent(OperatorsForm_SelectionChanged);
            FillingSearchGrid += new Components.FormBase.FillSearchGridEvent(this.OperatorsForm_FillingSearchGrid);
            Load += new EventHandler(OperatorsForm_Load);
            ((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            tabMainDefinitions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)edFirstName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtValidTo.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtValidTo.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtValidFrom.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtValidFrom.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtPasswordExpiry.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtPasswordExpiry.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkEnabled.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbLanguage.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkExtendedSearch.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edWindowsUsername.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbVisibilityCriteria.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkListOnLeft.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkCanFastLogin.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edCardNum.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbService.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edCode.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edDescription.Properties).EndInit();
            tabTableService.ResumeLayout(false);
            tabTableService.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)grdOperatorTableGroups).EndInit();
            ((System.ComponentModel.ISupportInitialize)vwOperatorTableGroups).EndInit();
            ResumeLayout(false);

        }
        #endregion

        private void OperatorsForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            ApplySpecialSortToSearchGrid("CODE", Components.DbSortMode.Alphanumeric);
        }
    }
}
