using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Admin.Components;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace QUAVORIX.Admin
{
    partial class SystemParametersForm
    {
        private void InitializeComponentPart3()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode4 = new DevExpress.XtraGrid.GridLevelNode();
            this.lblApplyOnPayments.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblApplyOnPayments.Size = new System.Drawing.Size(389, 21);
            this.lblApplyOnPayments.TabIndex = 5;
            this.lblApplyOnPayments.Text = "Apply for payment";
            this.lblApplyOnPayments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdApplyForPayments
            // 
            this.grdApplyForPayments.CanMerge = false;
            this.grdApplyForPayments.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdApplyForPayments.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_ID", "Payments", new string[] {
                        "SELECT ",
                        "pay.id,",
                        "CAST(pay.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, " +
                            "pay.description)",
                        "FROM payments pay",
                        "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_" +
                            "id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                        "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_i" +
                            "d = !!MainLanguageID AND lsl.parent_id = pay.id)",
                        "WHERE pay.is_valid = 1",
                        "ORDER BY pay.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdApplyForPayments.DbController = this.dbController;
            this.grdApplyForPayments.DbTableName = "SYSPARAM_ROUNDED_PAYMENTS";
            this.grdApplyForPayments.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdApplyForPayments.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdApplyForPayments.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdApplyForPayments.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdApplyForPayments.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdApplyForPayments.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdApplyForPayments.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdApplyForPayments.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            gridLevelNode4.RelationName = "Level1";
            this.grdApplyForPayments.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode4});
            this.grdApplyForPayments.Location = new System.Drawing.Point(324, 51);
            this.grdApplyForPayments.MainView = this.vwApplyForPayments;
            this.grdApplyForPayments.Name = "grdApplyForPayments";
            this.grdApplyForPayments.OrderBy = "pay.code";
            this.grdApplyForPayments.Size = new System.Drawing.Size(391, 228);
            this.grdApplyForPayments.TabIndex = 6;
            this.grdApplyForPayments.UseEmbeddedNavigator = true;
            this.grdApplyForPayments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwApplyForPayments});
            // 
            // vwApplyForPayments
            // 
            this.vwApplyForPayments.GridControl = this.grdApplyForPayments;
            this.vwApplyForPayments.Name = "vwApplyForPayments";
            this.vwApplyForPayments.OptionsCustomization.AllowFilter = false;
            this.vwApplyForPayments.OptionsCustomization.AllowGroup = false;
            this.vwApplyForPayments.OptionsMenu.EnableColumnMenu = false;
            this.vwApplyForPayments.OptionsMenu.EnableFooterMenu = false;
            this.vwApplyForPayments.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwApplyForPayments.OptionsView.EnableAppearanceEvenRow = true;
            this.vwApplyForPayments.OptionsView.EnableAppearanceOddRow = true;
            this.vwApplyForPayments.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwApplyForPayments.OptionsView.ShowGroupPanel = false;
            // 
            // gbDifferenceItem
            // 
            this.gbDifferenceItem.Controls.Add(this.chkPaymentDiffVATFree);
            this.gbDifferenceItem.Controls.Add(this.cbPaymentDifferenceDiscount);
            this.gbDifferenceItem.Controls.Add(this.lblPaymentDifferenceDiscount);
            this.gbDifferenceItem.Controls.Add(this.cbPaymentDifferenceArticle);
            this.gbDifferenceItem.Controls.Add(this.lblPaymentDifferenceArticle);
            this.gbDifferenceItem.Location = new System.Drawing.Point(9, 110);
            this.gbDifferenceItem.Name = "gbDifferenceItem";
            this.gbDifferenceItem.Size = new System.Drawing.Size(300, 117);
            this.gbDifferenceItem.TabIndex = 4;
            this.gbDifferenceItem.Text = "Apply difference";
            // 
            // chkPaymentDiffVATFree
            // 
            this.chkPaymentDiffVATFree.DbController = this.dbController;
            this.chkPaymentDiffVATFree.DbFieldName = "PAY_DIFF_ARTICLE_VAT_FREE";
            this.chkPaymentDiffVATFree.Location = new System.Drawing.Point(83, 53);
            this.chkPaymentDiffVATFree.Name = "chkPaymentDiffVATFree";
            this.chkPaymentDiffVATFree.Properties.Caption = "VAT Free Article";
            this.chkPaymentDiffVATFree.Size = new System.Drawing.Size(200, 20);
            this.chkPaymentDiffVATFree.TabIndex = 2;
            // 
            // cbPaymentDifferenceDiscount
            // 
            this.cbPaymentDifferenceDiscount.AlphanumericSort = true;
            this.cbPaymentDifferenceDiscount.ComboFillSql = new string[] {
        "SELECT ",
        "discounts.id,",
        "discounts.code,",
        "COALESCE(lol.description, lsl.description, discounts.description)",
        "FROM discounts",
        "LEFT JOIN lan_discounts lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_i" +
            "d = !!CurrentLanguageID AND lol.parent_id = discounts.id)",
        "LEFT JOIN lan_discounts lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_i" +
            "d = !!MainLanguageID AND lsl.parent_id = discounts.id)",
        "WHERE 1= 1 ",
        "ORDER BY discounts.code"};
            this.cbPaymentDifferenceDiscount.DbController = this.dbController;
            this.cbPaymentDifferenceDiscount.DbFieldName = "PAY_DIFFERENCE_DISCOUNT_ID";
            this.cbPaymentDifferenceDiscount.EditWidth = 80;
            this.cbPaymentDifferenceDiscount.LabelControl = this.lblPaymentDifferenceDiscount;
            this.cbPaymentDifferenceDiscount.Location = new System.Drawing.Point(84, 86);
            this.cbPaymentDifferenceDiscount.Name = "cbPaymentDifferenceDiscount";
            this.cbPaymentDifferenceDiscount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPaymentDifferenceDiscount.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPaymentDifferenceDiscount.Size = new System.Drawing.Size(203, 20);
            this.cbPaymentDifferenceDiscount.TabIndex = 4;
            this.cbPaymentDifferenceDiscount.ToOpenFormName = "DiscountsForm";
            this.cbPaymentDifferenceDiscount.LostFocus += new System.EventHandler(this.cbPaymentDifferenceDiscount_LostFocus);
            // 
            // lblPaymentDifferenceDiscount
            // 
            this.lblPaymentDifferenceDiscount.Appearance.Options.UseTextOptions = true;
            this.lblPaymentDifferenceDiscount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPaymentDifferenceDiscount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPaymentDifferenceDiscount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPaymentDifferenceDiscount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPaymentDifferenceDiscount.Location = new System.Drawing.Point(6, 83);
            this.lblPaymentDifferenceDiscount.Name = "lblPaymentDifferenceDiscount";
            this.lblPaymentDifferenceDiscount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPaymentDifferenceDiscount.Size = new System.Drawing.Size(72, 26);
            this.lblPaymentDifferenceDiscount.TabIndex = 3;
            this.lblPaymentDifferenceDiscount.Text = "Discount";
            this.lblPaymentDifferenceDiscount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPaymentDifferenceArticle
            // 
            this.cbPaymentDifferenceArticle.AlphanumericSort = true;
            this.cbPaymentDifferenceArticle.ComboFillSql = new string[] {
        "SELECT ",
        "a.id,",
        "a.code, ",
        "COALESCE(los.description, lol.description, lss.description, lsl.description, a" +
            ".short_description, a.description) AS description",
        "FROM articles a",
        "LEFT JOIN lan_articles lol ON (lol.field_name = \'DESCRIPTION\'  AND lol.language_" +
            "id = !!CurrentLanguageID AND lol.parent_id = a.id)",
        "LEFT JOIN lan_articles los ON (los.field_name = \'SHORT_DESCRIPTION\'  AND los.lan" +
            "guage_id = !!CurrentLanguageID AND los.parent_id = a.id)",
        "LEFT JOIN lan_articles lsl ON (lsl.field_name = \'DESCRIPTION\'  AND lsl.language_" +
            "id = !!MainLanguageID AND lsl.parent_id = a.id)",
        "LEFT JOIN lan_articles lss ON (lss.field_name = \'SHORT_DESCRIPTION\'  AND lss.lang" +
            "uage_id = !!MainLanguageID AND lss.parent_id = a.id)",
        "WHERE a.is_addition = 0 AND a.is_container = 0 ",
        "ORDER BY a.code"};
            this.cbPaymentDifferenceArticle.DbController = this.dbController;
            this.cbPaymentDifferenceArticle.DbFieldName = "PAY_DIFFERENCE_ARTICLE_ID";
            this.cbPaymentDifferenceArticle.EditWidth = 80;
            this.cbPaymentDifferenceArticle.LabelControl = this.lblPaymentDifferenceArticle;
            this.cbPaymentDifferenceArticle.Location = new System.Drawing.Point(84, 30);
            this.cbPaymentDifferenceArticle.Name = "cbPaymentDifferenceArticle";
            this.cbPaymentDifferenceArticle.PageSize = 10023;
            this.cbPaymentDifferenceArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPaymentDifferenceArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPaymentDifferenceArticle.Size = new System.Drawing.Size(203, 20);
            this.cbPaymentDifferenceArticle.TabIndex = 1;
            this.cbPaymentDifferenceArticle.ToOpenFormName = "ArticlesForm";
            this.cbPaymentDifferenceArticle.EditValueChanged += new System.EventHandler(this.cbPaymentDifferenceArticle_EditValueChanged);
            this.cbPaymentDifferenceArticle.LostFocus += new System.EventHandler(this.cbPaymentDifferenceArticle_LostFocus);
            // 
            // lblPaymentDifferenceArticle
            // 
            this.lblPaymentDifferenceArticle.Appearance.Options.UseTextOptions = true;
            this.lblPaymentDifferenceArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPaymentDifferenceArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPaymentDifferenceArticle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPaymentDifferenceArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPaymentDifferenceArticle.Location = new System.Drawing.Point(6, 27);
            this.lblPaymentDifferenceArticle.Name = "lblPaymentDifferenceArticle";
            this.lblPaymentDifferenceArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPaymentDifferenceArticle.Size = new System.Drawing.Size(72, 26);
            this.lblPaymentDifferenceArticle.TabIndex = 0;
            this.lblPaymentDifferenceArticle.Text = "Article";
            this.lblPaymentDifferenceArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPayRoundFactor
            // 
            this.lblPayRoundFactor.Appearance.Options.UseTextOptions = true;
            this.lblPayRoundFactor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPayRoundFactor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPayRoundFactor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPayRoundFactor.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPayRoundFactor.Location = new System.Drawing.Point(6, 57);
            this.lblPayRoundFactor.Name = "lblPayRoundFactor";
            this.lblPayRoundFactor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPayRoundFactor.Size = new System.Drawing.Size(112, 26);
            this.lblPayRoundFactor.TabIndex = 2;
            this.lblPayRoundFactor.Text = "Payment round factor";
            this.lblPayRoundFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDKCashRoundFactor
            // 
            this.edDKCashRoundFactor.DbController = this.dbController;
            this.edDKCashRoundFactor.DbFieldName = "PAY_ROUND_FACTOR";
            this.edDKCashRoundFactor.LabelControl = this.lblPayRoundFactor;
            this.edDKCashRoundFactor.Location = new System.Drawing.Point(124, 60);
            this.edDKCashRoundFactor.Name = "edDKCashRoundFactor";
            this.edDKCashRoundFactor.Size = new System.Drawing.Size(83, 20);
            this.edDKCashRoundFactor.TabIndex = 3;
            // 
            // lblRoundingMethod
            // 
            this.lblRoundingMethod.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRoundingMethod.Appearance.Options.UseBackColor = true;
            this.lblRoundingMethod.Appearance.Options.UseTextOptions = true;
            this.lblRoundingMethod.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRoundingMethod.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRoundingMethod.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRoundingMethod.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRoundingMethod.Location = new System.Drawing.Point(6, 27);
            this.lblRoundingMethod.Name = "lblRoundingMethod";
            this.lblRoundingMethod.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRoundingMethod.Size = new System.Drawing.Size(112, 26);
            this.lblRoundingMethod.TabIndex = 0;
            this.lblRoundingMethod.Text = "Rounding method";
            this.lblRoundingMethod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRoundingMethod
            // 
            this.cbRoundingMethod.ComboFillSql = null;
            this.cbRoundingMethod.DbController = this.dbController;
            this.cbRoundingMethod.DbFieldName = "PAY_ROUNDING_METHOD";
            this.cbRoundingMethod.DefaultValue = 1;
            this.cbRoundingMethod.EditValue = 1;
            this.cbRoundingMethod.LabelControl = this.lblRoundingMethod;
            this.cbRoundingMethod.Location = new System.Drawing.Point(124, 30);
            this.cbRoundingMethod.Name = "cbRoundingMethod";
            this.cbRoundingMethod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbRoundingMethod.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Mathematical round", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Round up", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Round down", 3, -1)});
            this.cbRoundingMethod.Properties.PopupSizeable = true;
            this.cbRoundingMethod.Size = new System.Drawing.Size(172, 20);
            this.cbRoundingMethod.TabIndex = 1;
            // 
            // grpNoteAmounts
            // 
            this.grpNoteAmounts.Controls.Add(this.grdNoteAmounts);
            this.grpNoteAmounts.Location = new System.Drawing.Point(3, 3);
            this.grpNoteAmounts.Name = "grpNoteAmounts";
            this.grpNoteAmounts.Size = new System.Drawing.Size(212, 511);
            this.grpNoteAmounts.TabIndex = 0;
            this.grpNoteAmounts.Text = "Note amounts";
            // 
            // grdNoteAmounts
            // 
            this.grdNoteAmounts.CanMerge = false;
            this.grdNoteAmounts.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdNoteAmounts.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("AMOUNT", "Note amount", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("IS_COIN", "Is coin", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.Bool, false, DbSortMode.Default)});
            this.grdNoteAmounts.DbController = this.dbController;
            this.grdNoteAmounts.DbTableName = "NOTE_AMOUNTS";
            this.grdNoteAmounts.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdNoteAmounts.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdNoteAmounts.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdNoteAmounts.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdNoteAmounts.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdNoteAmounts.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdNoteAmounts.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdNoteAmounts.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdNoteAmounts.ExtraFilter = new string[] {
        "and (region_id is null)"};
            this.grdNoteAmounts.Location = new System.Drawing.Point(2, 21);
            this.grdNoteAmounts.MainView = this.vwNoteAmounts;
            this.grdNoteAmounts.Name = "grdNoteAmounts";
            this.grdNoteAmounts.OrderBy = "amount DESC";
            this.grdNoteAmounts.Size = new System.Drawing.Size(208, 490);
            this.grdNoteAmounts.TabIndex = 0;
            this.grdNoteAmounts.UseEmbeddedNavigator = true;
            this.grdNoteAmounts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwNoteAmounts});
            // 
            // vwNoteAmounts
            // 
            this.vwNoteAmounts.GridControl = this.grdNoteAmounts;
            this.vwNoteAmounts.Name = "vwNoteAmounts";
            this.vwNoteAmounts.OptionsCustomization.AllowFilter = false;
            this.vwNoteAmounts.OptionsCustomization.AllowGroup = false;
            this.vwNoteAmounts.OptionsMenu.EnableColumnMenu = false;
            this.vwNoteAmounts.OptionsMenu.EnableFooterMenu = false;
            this.vwNoteAmounts.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwNoteAmounts.OptionsView.EnableAppearanceEvenRow = true;
            this.vwNoteAmounts.OptionsView.EnableAppearanceOddRow = true;
            this.vwNoteAmounts.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwNoteAmounts.OptionsView.ShowGroupPanel = false;
            // 
            // grpDefaults
            // 
            this.grpDefaults.Controls.Add(this.chkConsiderSeatNumber);
            this.grpDefaults.Controls.Add(this.cbSplitBalanceArticle);
            this.grpDefaults.Controls.Add(this.lblSplitBalanceArticle);
            this.grpDefaults.Controls.Add(this.cbExpenseNoteArticle);
            this.grpDefaults.Controls.Add(this.lblExpenseNoteArticle);
            this.grpDefaults.Controls.Add(this.lblIncompleteMenuArticle);
            this.grpDefaults.Controls.Add(this.lblCashbackPayment);
            this.grpDefaults.Controls.Add(this.cbCashbackPayment);
            this.grpDefaults.Controls.Add(this.cbVoucherInvoiceVat);
            this.grpDefaults.Controls.Add(this.lblVoucherInvoiceVat);
            this.grpDefaults.Controls.Add(this.cbIncompleteMenuArticle);
            this.grpDefaults.Controls.Add(this.cbVoucherDifferenceArticle);
            this.grpDefaults.Controls.Add(this.lblVoucherDifferenceArticle);
            this.grpDefaults.Location = new System.Drawing.Point(219, 4);
            this.grpDefaults.Name = "grpDefaults";
            this.grpDefaults.Size = new System.Drawing.Size(731, 213);
            this.grpDefaults.TabIndex = 0;
            this.grpDefaults.Text = "Defaults";
            // 
            // chkConsiderSeatNumber
            // 
            this.chkConsiderSeatNumber.DbController = this.dbController;
            this.chkConsiderSeatNumber.DbFieldName = "CONSIDER_SEAT_NUMBER";
            this.chkConsiderSeatNumber.Location = new System.Drawing.Point(6, 185);
            this.chkConsiderSeatNumber.Name = "chkConsiderSeatNumber";
            this.chkConsiderSeatNumber.Properties.Caption = "Consider seat number for calculate promotions";
            this.chkConsiderSeatNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkConsiderSeatNumber.Size = new System.Drawing.Size(705, 20);
            this.chkConsiderSeatNumber.TabIndex = 13;
            // 
            // cbSplitBalanceArticle
            // 
            this.cbSplitBalanceArticle.AlphanumericSort = true;
            this.cbSplitBalanceArticle.ComboFillSql = new string[] {
        "SELECT ",
        "a.id,",
        "a.code, ",
        "COALESCE(los.description, lol.description, lss.description, lsl.description, a" +
            ".short_description, a.description) AS description",
        "FROM articles a",
        "LEFT JOIN lan_articles lol ON (lol.field_name = \'DESCRIPTION\'  AND lol.language_" +
            "id = !!CurrentLanguageID AND lol.parent_id = a.id)",
        "LEFT JOIN lan_articles los ON (los.field_name = \'SHORT_DESCRIPTION\'  AND los.lan" +
            "guage_id = !!CurrentLanguageID AND los.parent_id = a.id)",
        "LEFT JOIN lan_articles lsl ON (lsl.field_name = \'DESCRIPTION\'  AND lsl.language_" +
            "id = !!MainLanguageID AND lsl.parent_id = a.id)",
        "LEFT JOIN lan_articles lss ON (lss.field_name = \'SHORT_DESCRIPTION\'  AND lss.lang" +
            "uage_id = !!MainLanguageID AND lss.parent_id = a.id)",
        "WHERE a.is_addition = 0 AND a.is_container = 0 ",
        "ORDER BY a.code"};
            this.cbSplitBalanceArticle.DbController = this.dbController;
            this.cbSplitBalanceArticle.DbFieldName = "SPLIT_BALANCE_ARTICLE_ID";
            this.cbSplitBalanceArticle.EditWidth = 80;
            this.cbSplitBalanceArticle.LabelControl = this.lblSplitBalanceArticle;
            this.cbSplitBalanceArticle.Location = new System.Drawing.Point(181, 159);
            this.cbSplitBalanceArticle.Name = "cbSplitBalanceArticle";
            this.cbSplitBalanceArticle.PageSize = 10023;
            this.cbSplitBalanceArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSplitBalanceArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbSplitBalanceArticle.Size = new System.Drawing.Size(530, 20);
            this.cbSplitBalanceArticle.TabIndex = 11;
            this.cbSplitBalanceArticle.ToOpenFormName = "ArticlesForm";
            // 
            // lblSplitBalanceArticle
            // 
            this.lblSplitBalanceArticle.Appearance.Options.UseTextOptions = true;
            this.lblSplitBalanceArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSplitBalanceArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSplitBalanceArticle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSplitBalanceArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSplitBalanceArticle.Location = new System.Drawing.Point(6, 155);
            this.lblSplitBalanceArticle.Name = "lblSplitBalanceArticle";
            this.lblSplitBalanceArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSplitBalanceArticle.Size = new System.Drawing.Size(169, 26);
            this.lblSplitBalanceArticle.TabIndex = 10;
            this.lblSplitBalanceArticle.Text = "Split balance article";
            this.lblSplitBalanceArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbExpenseNoteArticle
            // 
            this.cbExpenseNoteArticle.AlphanumericSort = true;
            this.cbExpenseNoteArticle.ComboFillSql = new string[] {
        "SELECT ",
        "a.id,",
        "a.code, ",
        "COALESCE(los.description, lol.description, lss.description, lsl.description, a" +
            ".short_description, a.description) AS description",
        "FROM articles a  ",
        "LEFT JOIN lan_articles lol ON (lol.field_name = \'DESCRIPTION\'  AND lol.language_" +
            "id = !!CurrentLanguageID AND lol.parent_id = a.id)",
        "LEFT JOIN lan_articles los ON (los.field_name = \'SHORT_DESCRIPTION\'  AND los.lan" +
            "guage_id = !!CurrentLanguageID AND los.parent_id = a.id)",
        "LEFT JOIN lan_articles lsl ON (lsl.field_name = \'DESCRIPTION\'  AND lsl.language_" +
            "id = !!MainLanguageID AND lsl.parent_id = a.id)",
        "LEFT JOIN lan_articles lss ON (lss.field_name = \'SHORT_DESCRIPTION\'  AND lss.lang" +
            "uage_id = !!MainLanguageID AND lss.parent_id = a.id)",
        "WHERE a.is_addition = 0 AND a.is_container = 0 ",
        "ORDER BY a.code"};
            this.cbExpenseNoteArticle.DbController = this.dbController;
            this.cbExpenseNoteArticle.DbFieldName = "EXPENSE_NOTE_ARTICLE_ID";
            this.cbExpenseNoteArticle.EditWidth = 80;
            this.cbExpenseNoteArticle.LabelControl = this.lblExpenseNoteArticle;
            this.cbExpenseNoteArticle.Location = new System.Drawing.Point(181, 81);
            this.cbExpenseNoteArticle.Name = "cbExpenseNoteArticle";
            this.cbExpenseNoteArticle.PageSize = 10023;
            this.cbExpenseNoteArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbExpenseNoteArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbExpenseNoteArticle.Size = new System.Drawing.Size(530, 20);
            this.cbExpenseNoteArticle.TabIndex = 5;
            this.cbExpenseNoteArticle.ToOpenFormName = "ArticlesForm";
            // 
            // lblExpenseNoteArticle
            // 
            this.lblExpenseNoteArticle.Appearance.Options.UseTextOptions = true;
            this.lblExpenseNoteArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblExpenseNoteArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblExpenseNoteArticle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblExpenseNoteArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblExpenseNoteArticle.Location = new System.Drawing.Point(6, 79);
            this.lblExpenseNoteArticle.Name = "lblExpenseNoteArticle";
            this.lblExpenseNoteArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblExpenseNoteArticle.Size = new System.Drawing.Size(169, 26);
            this.lblExpenseNoteArticle.TabIndex = 4;
            this.lblExpenseNoteArticle.Text = "Expense note article";
            this.lblExpenseNoteArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblIncompleteMenuArticle
            // 
            this.lblIncompleteMenuArticle.Appearance.Options.UseTextOptions = true;
            this.lblIncompleteMenuArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblIncompleteMenuArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblIncompleteMenuArticle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblIncompleteMenuArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblIncompleteMenuArticle.Location = new System.Drawing.Point(6, 53);
            this.lblIncompleteMenuArticle.Name = "lblIncompleteMenuArticle";
            this.lblIncompleteMenuArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblIncompleteMenuArticle.Size = new System.Drawing.Size(169, 26);
            this.lblIncompleteMenuArticle.TabIndex = 2;
            this.lblIncompleteMenuArticle.Text = "Incomplete menu filler article";
            this.lblIncompleteMenuArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCashbackPayment
            // 
            this.lblCashbackPayment.Appearance.Options.UseTextOptions = true;
            this.lblCashbackPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCashbackPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCashbackPayment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCashbackPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCashbackPayment.Location = new System.Drawing.Point(6, 130);
            this.lblCashbackPayment.Name = "lblCashbackPayment";
            this.lblCashbackPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCashbackPayment.Size = new System.Drawing.Size(169, 26);
            this.lblCashbackPayment.TabIndex = 8;
            this.lblCashbackPayment.Text = "Cashback payment";
            this.lblCashbackPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCashbackPayment
            // 
            this.cbCashbackPayment.ComboFillSql = new string[] {
        "SELECT ",
        "pay.id,",
        "CAST(pay.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, " +
            "pay.description)",
        "FROM payments pay",
        "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_" +
            "id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
        "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_i" +
            "d = !!MainLanguageID AND lsl.parent_id = pay.id)",
        "WHERE pay.payment_type = 1",
        "AND pay.is_valid = 1",
        "ORDER BY pay.code"};
            this.cbCashbackPayment.DbController = this.dbController;
            this.cbCashbackPayment.DbFieldName = "CASHBACK_PAYMENT_ID";
            this.cbCashbackPayment.LabelControl = this.lblCashbackPayment;
            this.cbCashbackPayment.Location = new System.Drawing.Point(181, 133);
            this.cbCashbackPayment.Name = "cbCashbackPayment";
            this.cbCashbackPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCashbackPayment.Properties.PopupSizeable = true;
            this.cbCashbackPayment.Size = new System.Drawing.Size(430, 20);
            this.cbCashbackPayment.TabIndex = 9;
            // 
            // cbVoucherInvoiceVat
            // 
            this.cbVoucherInvoiceVat.ComboFillSql = new string[] {
        "SELECT ",
        "v.id,",
        "CAST(v.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, v" +
            ".description, CAST(v.vat_percent AS VARCHAR(30))||\'%\')",
        "FROM vats v",
        "LEFT JOIN lan_vats lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id =" +
            " !!CurrentLanguageID AND lol.parent_id = v.id)",
        "LEFT JOIN lan_vats lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = " +
            "!!MainLanguageID AND lsl.parent_id = v.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter",
        "ORDER BY v.code"};
            this.cbVoucherInvoiceVat.DbController = this.dbController;
            this.cbVoucherInvoiceVat.DbFieldName = "VOUCHER_INVOICE_VAT_ID";
            this.cbVoucherInvoiceVat.EditValue = "dbComboBox1";
            this.cbVoucherInvoiceVat.LabelControl = this.lblVoucherInvoiceVat;
            this.cbVoucherInvoiceVat.Location = new System.Drawing.Point(181, 107);
            this.cbVoucherInvoiceVat.Name = "cbVoucherInvoiceVat";
            this.cbVoucherInvoiceVat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVoucherInvoiceVat.Properties.PopupSizeable = true;
            this.cbVoucherInvoiceVat.Size = new System.Drawing.Size(430, 20);
            this.cbVoucherInvoiceVat.TabIndex = 7;
            // 
            // lblVoucherInvoiceVat
            // 
            this.lblVoucherInvoiceVat.Appearance.Options.UseTextOptions = true;
            this.lblVoucherInvoiceVat.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVoucherInvoiceVat.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVoucherInvoiceVat.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVoucherInvoiceVat.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVoucherInvoiceVat.Location = new System.Drawing.Point(6, 104);
            this.lblVoucherInvoiceVat.Name = "lblVoucherInvoiceVat";
            this.lblVoucherInvoiceVat.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVoucherInvoiceVat.Size = new System.Drawing.Size(169, 26);
            this.lblVoucherInvoiceVat.TabIndex = 6;
            this.lblVoucherInvoiceVat.Text = "Voucher invoice VAT";
            this.lblVoucherInvoiceVat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbIncompleteMenuArticle
            // 
            this.cbIncompleteMenuArticle.AlphanumericSort = true;
            this.cbIncompleteMenuArticle.ComboFillSql = new string[] {
        "SELECT ",
        "a.id,",
        "a.code, ",
        "COALESCE(los.description, lol.description, lss.description, lsl.description, a" +
            ".short_description, a.description) AS description",
        "FROM articles a",
        "LEFT JOIN lan_articles lol ON (lol.field_name = \'DESCRIPTION\'  AND lol.language_" +
            "id = !!CurrentLanguageID AND lol.parent_id = a.id)",
        "LEFT JOIN lan_articles los ON (los.field_name = \'SHORT_DESCRIPTION\'  AND los.lan" +
            "guage_id = !!CurrentLanguageID AND los.parent_id = a.id)",
        "LEFT JOIN lan_articles lsl ON (lsl.field_name = \'DESCRIPTION\'  AND lsl.language_" +
            "id = !!MainLanguageID AND lsl.parent_id = a.id)",
        "LEFT JOIN lan_articles lss ON (lss.field_name = \'SHORT_DESCRIPTION\'  AND lss.lang" +
            "uage_id = !!MainLanguageID AND lss.parent_id = a.id)",
        "WHERE a.is_addition = 0 AND a.is_container = 0 ",
        "ORDER BY a.code"};
            this.cbIncompleteMenuArticle.DbController = this.dbController;
            this.cbIncompleteMenuArticle.DbFieldName = "INCOMPLETE_MENU_ARTICLE_ID";
            this.cbIncompleteMenuArticle.EditWidth = 80;
            this.cbIncompleteMenuArticle.LabelControl = this.lblIncompleteMenuArticle;
            this.cbIncompleteMenuArticle.Location = new System.Drawing.Point(181, 56);
            this.cbIncompleteMenuArticle.Name = "cbIncompleteMenuArticle";
            this.cbIncompleteMenuArticle.PageSize = 10023;
            this.cbIncompleteMenuArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbIncompleteMenuArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbIncompleteMenuArticle.Size = new System.Drawing.Size(530, 20);
            this.cbIncompleteMenuArticle.TabIndex = 3;
            this.cbIncompleteMenuArticle.ToOpenFormName = "ArticlesForm";
            // 
            // cbVoucherDifferenceArticle
            // 
            this.cbVoucherDifferenceArticle.AlphanumericSort = true;
            this.cbVoucherDifferenceArticle.ComboFillSql = new string[] {
        "SELECT ",
        "a.id,",
        "a.code, ",
        "COALESCE(los.description, lol.description, lss.description, lsl.description, a" +
            ".short_description, a.description) AS description",
        "FROM articles a",
        "LEFT JOIN lan_articles lol ON (lol.field_name = \'DESCRIPTION\'  AND lol.language_" +
            "id = !!CurrentLanguageID AND lol.parent_id = a.id)",
        "LEFT JOIN lan_articles los ON (los.field_name = \'SHORT_DESCRIPTION\'  AND los.lan" +
            "guage_id = !!CurrentLanguageID AND los.parent_id = a.id)",
        "LEFT JOIN lan_articles lsl ON (lsl.field_name = \'DESCRIPTION\'  AND lsl.language_" +
            "id = !!MainLanguageID AND lsl.parent_id = a.id)",
        "LEFT JOIN lan_articles lss ON (lss.field_name = \'SHORT_DESCRIPTION\'  AND lss.lang" +
            "uage_id = !!MainLanguageID AND lss.parent_id = a.id)",
        "WHERE a.is_addition = 0 AND a.is_container = 0 ",
        "ORDER BY a.code"};
            this.cbVoucherDifferenceArticle.DbController = this.dbController;
            this.cbVoucherDifferenceArticle.DbFieldName = "VOUCHER_DIFFERENCE_ARTICLE_ID";
            this.cbVoucherDifferenceArticle.EditWidth = 80;
            this.cbVoucherDifferenceArticle.LabelControl = this.lblVoucherDifferenceArticle;
            this.cbVoucherDifferenceArticle.Location = new System.Drawing.Point(181, 30);
            this.cbVoucherDifferenceArticle.Name = "cbVoucherDifferenceArticle";
            this.cbVoucherDifferenceArticle.PageSize = 10023;
            this.cbVoucherDifferenceArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVoucherDifferenceArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVoucherDifferenceArticle.Size = new System.Drawing.Size(530, 20);
            this.cbVoucherDifferenceArticle.TabIndex = 1;
            this.cbVoucherDifferenceArticle.ToOpenFormName = "ArticlesForm";
            // 
            // lblVoucherDifferenceArticle
            // 
            this.lblVoucherDifferenceArticle.Appearance.Options.UseTextOptions = true;
            this.lblVoucherDifferenceArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVoucherDifferenceArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVoucherDifferenceArticle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVoucherDifferenceArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVoucherDifferenceArticle.Location = new System.Drawing.Point(6, 27);
            this.lblVoucherDifferenceArticle.Name = "lblVoucherDifferenceArticle";
            this.lblVoucherDifferenceArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVoucherDifferenceArticle.Size = new System.Drawing.Size(169, 26);
            this.lblVoucherDifferenceArticle.TabIndex = 0;
            this.lblVoucherDifferenceArticle.Text = "Voucher difference article";
            this.lblVoucherDifferenceArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabOtherParameters
            // 
            this.tabOtherParameters.AutoScroll = true;
            this.tabOtherParameters.Controls.Add(this.grpArticlesNumbering);
            this.tabOtherParameters.Controls.Add(this.grpLanguages);
            this.tabOtherParameters.Controls.Add(this.grpDisplaySettings);
            this.tabOtherParameters.Name = "tabOtherParameters";
            this.tabOtherParameters.Size = new System.Drawing.Size(770, 564);
            this.tabOtherParameters.Text = "Other parameters";
            // 
            // grpArticlesNumbering
            // 
            this.grpArticlesNumbering.Controls.Add(this.lblArticleGroupLength);
            this.grpArticlesNumbering.Controls.Add(this.edArticleGroupLength);
            this.grpArticlesNumbering.Controls.Add(this.chkArticleUseGroup);
            this.grpArticlesNumbering.Controls.Add(this.edArticleDigits);
            this.grpArticlesNumbering.Controls.Add(this.lblArticleDigits);
            this.grpArticlesNumbering.Controls.Add(this.lblArticleNumbering);
            this.grpArticlesNumbering.Location = new System.Drawing.Point(3, 261);
            this.grpArticlesNumbering.Name = "grpArticlesNumbering";
            this.grpArticlesNumbering.Size = new System.Drawing.Size(244, 152);
            this.grpArticlesNumbering.TabIndex = 1;
            this.grpArticlesNumbering.Text = "Articles auto-numbering";
            // 
            // lblArticleGroupLength
            // 
            this.lblArticleGroupLength.Appearance.Options.UseTextOptions = true;
            this.lblArticleGroupLength.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblArticleGroupLength.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblArticleGroupLength.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblArticleGroupLength.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblArticleGroupLength.Enabled = false;
            this.lblArticleGroupLength.Location = new System.Drawing.Point(10, 84);
            this.lblArticleGroupLength.Name = "lblArticleGroupLength";
            this.lblArticleGroupLength.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblArticleGroupLength.Size = new System.Drawing.Size(132, 39);
            this.lblArticleGroupLength.TabIndex = 3;
            this.lblArticleGroupLength.Text = "Minimum length of group code";
            this.lblArticleGroupLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edArticleGroupLength
            // 
            this.edArticleGroupLength.DbController = null;
            this.edArticleGroupLength.DbFieldName = null;
            this.edArticleGroupLength.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edArticleGroupLength.Enabled = false;
            this.edArticleGroupLength.Location = new System.Drawing.Point(148, 93);
            this.edArticleGroupLength.Name = "edArticleGroupLength";
            this.edArticleGroupLength.Properties.Appearance.Options.UseTextOptions = true;
            this.edArticleGroupLength.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edArticleGroupLength.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edArticleGroupLength.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edArticleGroupLength.Properties.MaxLength = 2;
            this.edArticleGroupLength.Size = new System.Drawing.Size(91, 20);
            this.edArticleGroupLength.TabIndex = 4;
            this.edArticleGroupLength.EditValueChanged += new System.EventHandler(this.ArticleNumberingChanged);
            // 
            // chkArticleUseGroup
            // 
            this.chkArticleUseGroup.DbController = null;
            this.chkArticleUseGroup.DbFieldName = null;
            this.chkArticleUseGroup.Location = new System.Drawing.Point(9, 61);
            this.chkArticleUseGroup.Name = "chkArticleUseGroup";
            this.chkArticleUseGroup.Properties.Caption = "Include group code";
            this.chkArticleUseGroup.Size = new System.Drawing.Size(230, 20);
            this.chkArticleUseGroup.TabIndex = 2;
            this.chkArticleUseGroup.CheckedChanged += new System.EventHandler(this.chkArticleUseGroup_CheckedChanged);
            // 
            // edArticleDigits
            // 
            this.edArticleDigits.DbController = null;
            this.edArticleDigits.DbFieldName = null;
            this.edArticleDigits.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edArticleDigits.LabelControl = this.lblArticleDigits;
            this.edArticleDigits.Location = new System.Drawing.Point(148, 30);
            this.edArticleDigits.Name = "edArticleDigits";
            this.edArticleDigits.Properties.Appearance.Options.UseTextOptions = true;
            this.edArticleDigits.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edArticleDigits.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edArticleDigits.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edArticleDigits.Properties.MaxLength = 1;
            this.edArticleDigits.Size = new System.Drawing.Size(91, 20);
            this.edArticleDigits.TabIndex = 1;
            this.edArticleDigits.EditValueChanged += new System.EventHandler(this.ArticleNumberingChanged);
            this.edArticleDigits.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edArticleDigits_EditValueChanging);
            // 
            // lblArticleDigits
            // 
            this.lblArticleDigits.Appearance.Options.UseTextOptions = true;
            this.lblArticleDigits.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblArticleDigits.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblArticleDigits.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblArticleDigits.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblArticleDigits.Location = new System.Drawing.Point(10, 21);
            this.lblArticleDigits.Name = "lblArticleDigits";
            this.lblArticleDigits.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblArticleDigits.Size = new System.Drawing.Size(132, 39);
            this.lblArticleDigits.TabIndex = 0;
            this.lblArticleDigits.Text = "Number of digits (min. 3)";
            this.lblArticleDigits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblArticleNumbering
            // 
            this.lblArticleNumbering.Appearance.Options.UseTextOptions = true;
            this.lblArticleNumbering.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblArticleNumbering.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblArticleNumbering.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        }
    }
}
