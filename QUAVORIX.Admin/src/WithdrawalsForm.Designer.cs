using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    partial class WithdrawalsForm : FormBase
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WithdrawalsForm));
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblWithdrawalType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbWithdrawalType = new QUAVORIX.Admin.Components.DbComboBox();
            this.chkCommentRequired = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblTemplate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbTemplate = new QUAVORIX.Admin.Components.DbComboBox();
            this.medDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.grdWithdrawalItems = new QUAVORIX.Admin.Components.DbGrid();
            this.vwWithdrawalItems = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWithdrawalType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCommentRequired.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdWithdrawalItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwWithdrawalItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(584, 585);
            this.pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_WITHDRAWALS";
            this.dbController.DbTableName = "WITHDRAWALS";
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "w.id,",
        "w.code,",
        "COALESCE(lol.description, lsl.description, w.description) ",
        "FROM withdrawals w ",
        "LEFT JOIN lan_withdrawals lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = w.id)",
        "LEFT JOIN lan_withdrawals lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = w.id)",
        "WHERE 1=1",
        "ORDER BY w.code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(15, 55);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(119, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(15, 20);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(119, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(140, 24);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblWithdrawalType
            // 
            this.lblWithdrawalType.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblWithdrawalType.Appearance.Options.UseBackColor = true;
            this.lblWithdrawalType.Appearance.Options.UseTextOptions = true;
            this.lblWithdrawalType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWithdrawalType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWithdrawalType.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.lblWithdrawalType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWithdrawalType.Location = new System.Drawing.Point(16, 91);
            this.lblWithdrawalType.Name = "lblWithdrawalType";
            this.lblWithdrawalType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWithdrawalType.Size = new System.Drawing.Size(119, 26);
            this.lblWithdrawalType.TabIndex = 4;
            this.lblWithdrawalType.Text = "Type";
            this.lblWithdrawalType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWithdrawalType
            // 
            this.cbWithdrawalType.ComboFillSql = null;
            this.cbWithdrawalType.DbController = this.dbController;
            this.cbWithdrawalType.DbFieldName = "WITHDRAWAL_TYPE";
            this.cbWithdrawalType.EditValue = "";
            this.cbWithdrawalType.LabelControl = this.lblWithdrawalType;
            this.cbWithdrawalType.Location = new System.Drawing.Point(140, 95);
            this.cbWithdrawalType.Name = "cbWithdrawalType";
            this.cbWithdrawalType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbWithdrawalType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Withdrawal or deposit", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Withdrawal", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Deposit", 3, -1)});
            this.cbWithdrawalType.Properties.PopupSizeable = true;
            this.cbWithdrawalType.Size = new System.Drawing.Size(248, 20);
            this.cbWithdrawalType.TabIndex = 5;
            // 
            // chkCommentRequired
            // 
            this.chkCommentRequired.DbController = this.dbController;
            this.chkCommentRequired.DbFieldName = "COMMENT_REQUIRED";
            this.chkCommentRequired.Location = new System.Drawing.Point(140, 131);
            this.chkCommentRequired.Name = "chkCommentRequired";
            this.chkCommentRequired.Properties.Caption = "Comment required";
            this.chkCommentRequired.Size = new System.Drawing.Size(165, 19);
            this.chkCommentRequired.TabIndex = 6;
            // 
            // lblTemplate
            // 
            this.lblTemplate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTemplate.Appearance.Options.UseBackColor = true;
            this.lblTemplate.Appearance.Options.UseTextOptions = true;
            this.lblTemplate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTemplate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTemplate.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.lblTemplate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTemplate.Location = new System.Drawing.Point(15, 166);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTemplate.Size = new System.Drawing.Size(119, 26);
            this.lblTemplate.TabIndex = 7;
            this.lblTemplate.Text = "Coupon template";
            this.lblTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTemplate
            // 
            this.cbTemplate.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM printout_templates",
        "WHERE template_type=7",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.cbTemplate.DbController = this.dbController;
            this.cbTemplate.DbFieldName = "TEMPLATE_ID";
            this.cbTemplate.EditValue = "";
            this.cbTemplate.LabelControl = this.lblTemplate;
            this.cbTemplate.Location = new System.Drawing.Point(140, 170);
            this.cbTemplate.Name = "cbTemplate";
            this.cbTemplate.NullDescription = "Don\'t print";
            this.cbTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTemplate.Properties.PopupSizeable = true;
            this.cbTemplate.Size = new System.Drawing.Size(248, 20);
            this.cbTemplate.TabIndex = 8;
            // 
            // medDescription
            // 
            this.medDescription.DbController = this.dbController;
            this.medDescription.DbFieldName = "DESCRIPTION";
            this.medDescription.EditValue = "";
            this.medDescription.LabelControl = this.lblDescription;
            this.medDescription.Location = new System.Drawing.Point(140, 59);
            this.medDescription.Name = "medDescription";
            this.medDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.medDescription.Size = new System.Drawing.Size(248, 20);
            this.medDescription.TabIndex = 3;
            // 
            // grdWithdrawalItems
            // 
            this.grdWithdrawalItems.CanMerge = false;
            this.grdWithdrawalItems.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdWithdrawalItems.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_ID", "Payment", new string[] {
                        "SELECT ",
                        "payments.id,",
                        "CAST(payments.code AS VARCHAR(30))||\' \'||COALESCE(lolp.description, lslp.description, payments.description)",
                        "FROM payments",
                        "LEFT JOIN lan_payments lolp ON (lolp.field_name = \'DESCRIPTION\' AND lolp.language_id = !!CurrentLanguageID AND lolp.parent_id = payments.id)",
                        "LEFT JOIN lan_payments lslp ON (lslp.field_name = \'DESCRIPTION\' AND lslp.language_id = !!MainLanguageID AND lslp.parent_id = payments.id)",
                        "WHERE payments.payment_type IN (1,3,4,5,6)",
                        "AND payments.is_valid = 1",
                        "ORDER BY payments.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CURRENCY_ID", "Currency", new string[] {
                        "SELECT currencies.ID,CAST(currencies.code AS VARCHAR(30))||\' \'||currencies.description,",
                        "FROM currencies",
                        "ORDER BY currencies.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VOUCHER_ID", "Voucher", new string[] {
                        "SELECT ",
                        "vouchers.id,",
                        "CAST(vouchers.code AS VARCHAR(30))||\' \'||COALESCE(lolv.description, lslv.description, vouchers.description)",
                        "FROM vouchers ",
                        "LEFT JOIN lan_vouchers lolv ON (lolv.field_name = \'DESCRIPTION\' AND lolv.language_id = !!CurrentLanguageID AND lolv.parent_id = vouchers.id)",
                        "LEFT JOIN lan_vouchers lslv ON (lslv.field_name = \'DESCRIPTION\' AND lslv.language_id = !!MainLanguageID AND lslv.parent_id = vouchers.id)",
                        "WHERE 1=1",
                        "!!VisibilityChildFilter",
                        "ORDER BY vouchers.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("INSERT_DETAILS", "Details", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_TYPE", "Payment Type", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "(SELECT p.payment_type",
                        "FROM payments p",
                        "WHERE p.id = withdrawal_items.payment_id",
                        "AND p.is_valid = 1) AS payment_type"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdWithdrawalItems.DbController = this.dbController;
            this.grdWithdrawalItems.DbTableName = "WITHDRAWAL_ITEMS";
            this.grdWithdrawalItems.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdWithdrawalItems.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdWithdrawalItems.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdWithdrawalItems.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdWithdrawalItems.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdWithdrawalItems.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdWithdrawalItems.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdWithdrawalItems.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdWithdrawalItems.ForeignKeyField = "WITHDRAWAL_ID";
            this.grdWithdrawalItems.Location = new System.Drawing.Point(3, 209);
            this.grdWithdrawalItems.MainView = this.vwWithdrawalItems;
            this.grdWithdrawalItems.Name = "grdWithdrawalItems";
            this.grdWithdrawalItems.OrderBy = "payments.code";
            this.grdWithdrawalItems.Size = new System.Drawing.Size(561, 313);
            this.grdWithdrawalItems.TabIndex = 9;
            this.grdWithdrawalItems.UseEmbeddedNavigator = true;
            this.grdWithdrawalItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwWithdrawalItems});
            // 
            // vwWithdrawalItems
            // 
            this.vwWithdrawalItems.GridControl = this.grdWithdrawalItems;
            this.vwWithdrawalItems.Name = "vwWithdrawalItems";
            this.vwWithdrawalItems.OptionsCustomization.AllowFilter = false;
            this.vwWithdrawalItems.OptionsCustomization.AllowGroup = false;
            this.vwWithdrawalItems.OptionsView.EnableAppearanceEvenRow = true;
            this.vwWithdrawalItems.OptionsView.EnableAppearanceOddRow = true;
            this.vwWithdrawalItems.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwWithdrawalItems.OptionsView.ShowGroupPanel = false;
            this.vwWithdrawalItems.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwWithdrawalItems_CustomDrawCell);
            this.vwWithdrawalItems.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwWithdrawalItems_ShowingEditor);
            this.vwWithdrawalItems.InitNewRow += new InitNewRowEventHandler(this.vwWithdrawalItems_InitNewRow);
            this.vwWithdrawalItems.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.vwWithdrawalItems_FocusedRowChanged);
            this.vwWithdrawalItems.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.vwWithdrawalItems_FocusedColumnChanged);
            this.vwWithdrawalItems.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwWithdrawalItems_CellValueChanged);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl.Location = new System.Drawing.Point(5, 11);
            this.tabControl.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(579, 563);
            this.tabControl.TabIndex = 18;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters});
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.grdWithdrawalItems);
            this.tabMainParameters.Controls.Add(this.cbTemplate);
            this.tabMainParameters.Controls.Add(this.lblTemplate);
            this.tabMainParameters.Controls.Add(this.medDescription);
            this.tabMainParameters.Controls.Add(this.chkCommentRequired);
            this.tabMainParameters.Controls.Add(this.cbWithdrawalType);
            this.tabMainParameters.Controls.Add(this.lblWithdrawalType);
            this.tabMainParameters.Controls.Add(this.lblCode);
            this.tabMainParameters.Controls.Add(this.edCode);
            this.tabMainParameters.Controls.Add(this.lblDescription);
            this.tabMainParameters.Margin = new System.Windows.Forms.Padding(2);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(573, 535);
            this.tabMainParameters.Text = "Main parameters";
            // 
            // WithdrawalsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(781, 585);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Withdrawals / Deposits";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "WithdrawalsForm";
            this.RibbonPageGroupName = "Drawers";
            this.RibbonPageName = "Bookkeeping";
            this.Text = "Withdrawals/Deposits definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWithdrawalType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCommentRequired.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTemplate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdWithdrawalItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwWithdrawalItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
