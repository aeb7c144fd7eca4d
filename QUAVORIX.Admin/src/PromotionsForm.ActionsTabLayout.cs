/*
 * Builds the promotion actions tab: database-bound grids and editors, tooltips, and grid event
 * wiring.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public partial class PromotionsForm : FormBase
    {
        private void InitializeComponentPart3()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            this.grdPromotionPricelevelList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionPricelevelList});
            this.vwPromotionPricelevelList.GridControl = this.grdPromotionPricelevelList;
            this.vwPromotionPricelevelList.Name = "vwPromotionPricelevelList";
            this.vwPromotionPricelevelList.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPromotionPricelevelList.OptionsView.EnableAppearanceOddRow = true;
            this.vwPromotionPricelevelList.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPromotionPricelevelList.OptionsView.ShowGroupPanel = false;
            this.xtpPriceLevelGroups.Controls.Add(this.grdPromotionGrpPriceLevelList);
            this.xtpPriceLevelGroups.Name = "xtpPriceLevelGroups";
            this.xtpPriceLevelGroups.Size = new System.Drawing.Size(453, 136);
            this.xtpPriceLevelGroups.Text = "Price Level Groups";
            this.grdPromotionGrpPriceLevelList.CanMerge = false;
            this.grdPromotionGrpPriceLevelList.ChildGrids = new DbGrid[] {
            };
            this.grdPromotionGrpPriceLevelList.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("GROUP_ID", "Price level group", new string[] {
                                "SELECT g.id,g.code,COALESCE(lol.description, lsl.description, g.description) ",
                                "FROM groups g",
                                "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND" +
                                    " lol.parent_id = g.id)",
                                "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND" +
                                    " lsl.parent_id = g.id)",
                                "WHERE EXISTS (SELECT 1 FROM group_categories grp_ctg ",
                                "  INNER JOIN grp_categories_item_types grp_ctg_itemtype on grp_ctg_itemtype.group" +
                                    "_category_id = grp_ctg.id",
                                "  WHERE grp_ctg.id = g.group_category_id ",
                                "      AND grp_ctg_itemtype.item_type_id = 17)",
                                "ORDER BY g.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdPromotionGrpPriceLevelList.DbController = this.dbController;
            this.grdPromotionGrpPriceLevelList.DbTableName = "PROMOTION_GRPPRICELEVELS";
            this.grdPromotionGrpPriceLevelList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPromotionGrpPriceLevelList.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPromotionGrpPriceLevelList.ForeignKeyField = "PROMOTION_ID";
            this.grdPromotionGrpPriceLevelList.Location = new System.Drawing.Point(0, 0);
            this.grdPromotionGrpPriceLevelList.MainView = this.vwPromotionGrpPricelevelList;
            this.grdPromotionGrpPriceLevelList.Name = "grdPromotionGrpPriceLevelList";
            this.grdPromotionGrpPriceLevelList.Size = new System.Drawing.Size(453, 136);
            this.grdPromotionGrpPriceLevelList.TabIndex = 13;
            this.grdPromotionGrpPriceLevelList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionGrpPricelevelList});
            this.vwPromotionGrpPricelevelList.GridControl = this.grdPromotionGrpPriceLevelList;
            this.vwPromotionGrpPricelevelList.Name = "vwPromotionGrpPricelevelList";
            // 
            // vwPromotionGrpPricelevelList
            // 
            this.vwPromotionGrpPricelevelList.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPromotionGrpPricelevelList.OptionsView.EnableAppearanceOddRow = true;
            this.vwPromotionGrpPricelevelList.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPromotionGrpPricelevelList.OptionsView.ShowGroupPanel = false;
            // 
            // edApplyToDiscountedArticles
            // 
            this.edApplyToDiscountedArticles.DbController = this.dbController;
            this.edApplyToDiscountedArticles.DbFieldName = "APPLY_TO_DISCOUNTED_ARTICLES";
            this.edApplyToDiscountedArticles.Location = new System.Drawing.Point(16, 62);
            this.edApplyToDiscountedArticles.Name = "edApplyToDiscountedArticles";
            this.edApplyToDiscountedArticles.Properties.Caption = "Apply to discounted items";
            this.edApplyToDiscountedArticles.Size = new System.Drawing.Size(274, 20);
            toolTipTitleItem1.Text = "Apply to discounted items:";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "If this flag is selected, also the items already manually discounted are included in the calculation of the promotion.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.edApplyToDiscountedArticles.SuperTip = superToolTip1;
            this.edApplyToDiscountedArticles.TabIndex = 2;
            // 
            // edMinTransactionAmount
            // 
            this.edMinTransactionAmount.DbController = this.dbController;
            this.edMinTransactionAmount.DbFieldName = "MIN_TRANSACTION_AMOUNT";
            this.edMinTransactionAmount.LabelControl = this.lblMinTransactionAmount;
            this.edMinTransactionAmount.Location = new System.Drawing.Point(663, 35);
            this.edMinTransactionAmount.Name = "edMinTransactionAmount";
            this.edMinTransactionAmount.Size = new System.Drawing.Size(88, 20);
            toolTipTitleItem2.Text = "Minimum transaction amount:";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "It is the minimal amount that the gross amount of transaction must reach in order to trigger the promotion.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.edMinTransactionAmount.SuperTip = superToolTip2;
            this.edMinTransactionAmount.TabIndex = 9;
            this.edMinTransactionAmount.ToolTipController = this.toolTipController;
            // 
            // lblMinTransactionAmount
            // 
            this.lblMinTransactionAmount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMinTransactionAmount.Appearance.Options.UseBackColor = true;
            this.lblMinTransactionAmount.Appearance.Options.UseTextOptions = true;
            this.lblMinTransactionAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMinTransactionAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinTransactionAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblMinTransactionAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblMinTransactionAmount.Location = new System.Drawing.Point(479, 32);
            this.lblMinTransactionAmount.Name = "lblMinTransactionAmount";
            this.lblMinTransactionAmount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMinTransactionAmount.Size = new System.Drawing.Size(178, 26);
            this.lblMinTransactionAmount.TabIndex = 8;
            this.lblMinTransactionAmount.Text = "Minimum transaction amount";
            this.lblMinTransactionAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkUseSimpleActions
            // 
            this.chkUseSimpleActions.DbController = this.dbController;
            this.chkUseSimpleActions.DbFieldName = "USE_SIMPLE_ACTIONS";
            this.chkUseSimpleActions.Location = new System.Drawing.Point(16, 113);
            this.chkUseSimpleActions.Name = "chkUseSimpleActions";
            this.chkUseSimpleActions.Properties.Caption = "Use simple actions";
            this.chkUseSimpleActions.Size = new System.Drawing.Size(274, 20);
            toolTipTitleItem3.Text = "Use simple actions:";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Enter simple promotions actions on single items.\r\nUse this mode if you want, for example, to assign a new price to each article or menu using a single promotion.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.chkUseSimpleActions.SuperTip = superToolTip3;
            this.chkUseSimpleActions.TabIndex = 4;
            this.chkUseSimpleActions.CheckedChanged += new System.EventHandler(this.chkUseSimpleActions_CheckedChanged);
            // 
            // grdPromotionSimpleActions
            // 
            this.grdPromotionSimpleActions.CanMerge = true;
            this.grdPromotionSimpleActions.ChildGrids = new DbGrid[] {
                };
            this.grdPromotionSimpleActions.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ARTICLE_ID", "Article", new string[] {
                                "SELECT ",
                                "articles.id,",
                                "articles.code, ",
                                "COALESCE(losa2.description, lola2.description, lssa2.description, lsla2.description, " +
                                    "articles.short_description, articles.description) AS description",
                                "FROM articles ", 
                                "LEFT JOIN lan_articles lola2 ON (lola2.field_name = \'DESCRIPTION\'  AND lola2.language_id " +
                                    "= !!CurrentLanguageID AND lola2.parent_id = articles.id)",
                                "LEFT JOIN lan_articles losa2 ON (losa2.field_name = \'SHORT_DESCRIPTION\'  AND losa2.langua" +
                                    "ge_id = !!CurrentLanguageID AND losa2.parent_id = articles.id)",
                                "LEFT JOIN lan_articles lsla2 ON (lsla2.field_name = \'DESCRIPTION\'  AND lsla2.language_id" +
                                    " = !!MainLanguageID AND lsla2.parent_id = articles.id)",
                                "LEFT JOIN lan_articles lssa2 ON (lssa2.field_name = \'SHORT_DESCRIPTION\'  AND lssa2.lang" +
                                    "uage_id = !!MainLanguageID AND lssa2.parent_id = articles.id)",
                                "WHERE articles.is_valid=1",
                                "!!VisibilityChildFilter",
                                "ORDER BY articles.code"}, DbSearchMode.Like, null, "", null, false, 10023, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MENU_ID", "Menu", new string[] {
                                "SELECT ",
                                "menus.id,",
                                "menus.code,",
                                "COALESCE(lolm2.description, lslm2.description, menus.description)",
                                "FROM menus ",
                                "LEFT JOIN lan_menus lolm2 ON (lolm2.field_name = \'DESCRIPTION\' AND lolm2.language_id " +
                                    "= !!CurrentLanguageID AND lolm2.parent_id = menus.id)",
                                "LEFT JOIN lan_menus lslm2 ON (lslm2.field_name = \'DESCRIPTION\' AND lslm2.language_id = " +
                                    "!!MainLanguageID AND lslm2.parent_id = menus.id)",
                                "WHERE menus.is_valid=1",
                                "!!VisibilityChildFilter",
                                "ORDER BY menus.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("GROUP_ID", "Group", new string[] {
                                "SELECT ",
                                "groups.id,",
                                "groups.code,",
                                "COALESCE(lolg2.description, lslg2.description, groups.description)",
                                "FROM groups ",
                                "LEFT JOIN lan_groups lolg2 ON (lolg2.field_name = \'DESCRIPTION\' AND lolg2.language_id " +
                                    "= !!CurrentLanguageID AND lolg2.parent_id = groups.id)",
                                "LEFT JOIN lan_groups lslg2 ON (lslg2.field_name = \'DESCRIPTION\' AND lslg2.language_id = " +
                                    "!!MainLanguageID AND lslg2.parent_id = groups.id)",
                                "WHERE 1=1"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("GROUP_LETTER", "abcd", null, DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                                new QUAVORIX.Admin.Components.ComboItem(1, "A"),
                                new QUAVORIX.Admin.Components.ComboItem(2, "B"),
                                new QUAVORIX.Admin.Components.ComboItem(3, "C"),
                                new QUAVORIX.Admin.Components.ComboItem(4, "D")}, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ITEM_COMPLEX_FILTER_ID", "Complex Filter", new string[] {
                                "SELECT ",
                                "filters.id,",
                                "filters.code,",
                                "COALESCE(lpcf1 .description, lpcf2.description, filters.description)",
                                "FROM promo_items_complex_filter filters",
                                "LEFT JOIN lan_promo_complex_filter lpcf1 ON (lpcf1 .field_name = \'DESCRIPTION\' AND lpcf" +
                                    "1 .language_id = !!CurrentLanguageID AND lpcf1 .parent_id = filters.id)",
                                "LEFT JOIN lan_promo_complex_filter lpcf2 ON (lpcf2.field_name = \'DESCRIPTION\' AND lpcf" +
                                    "2.language_id = !!MainLanguageID AND lpcf2.parent_id = filters.id)",
                                "WHERE 1=1"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ACTIVATION_ACTION", "Action", null, DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                                new QUAVORIX.Admin.Components.ComboItem(1, "New price"),
                                new QUAVORIX.Admin.Components.ComboItem(2, "Amount discount"),
                                new QUAVORIX.Admin.Components.ComboItem(3, "Percent discount")}, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ACTION_AMOUNT", "Amount/Discount", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdPromotionSimpleActions.DbController = this.dbController;
            this.grdPromotionSimpleActions.DbTableName = "PROMOTION_SIMPLE_ACTIONS";
            this.grdPromotionSimpleActions.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPromotionSimpleActions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPromotionSimpleActions.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPromotionSimpleActions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPromotionSimpleActions.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPromotionSimpleActions.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPromotionSimpleActions.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPromotionSimpleActions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPromotionSimpleActions.ForeignKeyField = "PROMOTION_ID";
            this.grdPromotionSimpleActions.Location = new System.Drawing.Point(61, 288);
            this.grdPromotionSimpleActions.MainView = this.vwPromotionSimpleActions;
            this.grdPromotionSimpleActions.Name = "grdPromotionSimpleActions";
            this.grdPromotionSimpleActions.OrderBy = "articles.code";
            this.grdPromotionSimpleActions.Size = new System.Drawing.Size(478, 199);
            this.grdPromotionSimpleActions.TabIndex = 14;
            this.grdPromotionSimpleActions.ToolTipController = this.toolTipController;
            this.grdPromotionSimpleActions.UseEmbeddedNavigator = true;
            this.grdPromotionSimpleActions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionSimpleActions});
            // 
            // vwPromotionSimpleActions
            // 
            this.vwPromotionSimpleActions.GridControl = this.grdPromotionSimpleActions;
            this.vwPromotionSimpleActions.Name = "vwPromotionSimpleActions";
            this.vwPromotionSimpleActions.OptionsCustomization.AllowFilter = false;
            this.vwPromotionSimpleActions.OptionsCustomization.AllowGroup = false;
            this.vwPromotionSimpleActions.OptionsMenu.EnableColumnMenu = false;
            this.vwPromotionSimpleActions.OptionsMenu.EnableFooterMenu = false;
            this.vwPromotionSimpleActions.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPromotionSimpleActions.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPromotionSimpleActions.OptionsView.EnableAppearanceOddRow = true;
            this.vwPromotionSimpleActions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPromotionSimpleActions.OptionsView.ShowAutoFilterRow = true;
            this.vwPromotionSimpleActions.OptionsView.ShowGroupPanel = false;
            this.vwPromotionSimpleActions.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwPromotionSimpleActions_ShowingEditor);
            this.vwPromotionSimpleActions.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwSimpleActions_InitNewRow);
            // 
            // edSuggestedSaleRemainingArt
            // 
            this.edSuggestedSaleRemainingArt.DbController = this.dbController;
            this.edSuggestedSaleRemainingArt.DbFieldName = "SUGGESTED_SALE_REMAINING_ART";
            this.edSuggestedSaleRemainingArt.LabelControl = this.lblSuggestedSaleRemainingArt;
            this.edSuggestedSaleRemainingArt.Location = new System.Drawing.Point(663, 61);
            this.edSuggestedSaleRemainingArt.Name = "edSuggestedSaleRemainingArt";
            this.edSuggestedSaleRemainingArt.Size = new System.Drawing.Size(88, 20);
            toolTipTitleItem4.Text = "Suggested sale articles:";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "A message will be displayed if the promotion can be activated adding the specified number of articles";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.edSuggestedSaleRemainingArt.SuperTip = superToolTip4;
            this.edSuggestedSaleRemainingArt.TabIndex = 11;
            this.edSuggestedSaleRemainingArt.ToolTipController = this.toolTipController;
            // 
            // lblSuggestedSaleRemainingArt
            // 
            this.lblSuggestedSaleRemainingArt.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSuggestedSaleRemainingArt.Appearance.Options.UseBackColor = true;
            this.lblSuggestedSaleRemainingArt.Appearance.Options.UseTextOptions = true;
            this.lblSuggestedSaleRemainingArt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSuggestedSaleRemainingArt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSuggestedSaleRemainingArt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSuggestedSaleRemainingArt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblSuggestedSaleRemainingArt.Location = new System.Drawing.Point(479, 58);
            this.lblSuggestedSaleRemainingArt.Name = "lblSuggestedSaleRemainingArt";
            this.lblSuggestedSaleRemainingArt.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSuggestedSaleRemainingArt.Size = new System.Drawing.Size(178, 26);
            this.lblSuggestedSaleRemainingArt.TabIndex = actionPrintText;
            this.lblSuggestedSaleRemainingArt.Text = "Suggested sale items";
            this.lblSuggestedSaleRemainingArt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edMinArticlesAmount
            // 
            this.edMinArticlesAmount.DbController = this.dbController;
            this.edMinArticlesAmount.DbFieldName = "MIN_ARTICLES_AMOUNT";
            this.edMinArticlesAmount.LabelControl = this.lblMinArticlesAmount;
            this.edMinArticlesAmount.Location = new System.Drawing.Point(663, 9);
            this.edMinArticlesAmount.Name = "edMinArticlesAmount";
            this.edMinArticlesAmount.Size = new System.Drawing.Size(88, 20);
            toolTipTitleItem5.Text = "Minimum items amount:";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "It is the minimal amount that the sum of promoted articles/menus must reach in order to trigger the promotion.";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.edMinArticlesAmount.SuperTip = superToolTip5;
            this.edMinArticlesAmount.TabIndex = 7;
            this.edMinArticlesAmount.ToolTipController = this.toolTipController;
            // 
            // lblMinArticlesAmount
            // 
            this.lblMinArticlesAmount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMinArticlesAmount.Appearance.Options.UseBackColor = true;
            this.lblMinArticlesAmount.Appearance.Options.UseTextOptions = true;
            this.lblMinArticlesAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMinArticlesAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinArticlesAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblMinArticlesAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblMinArticlesAmount.Location = new System.Drawing.Point(479, 6);
            this.lblMinArticlesAmount.Name = "lblMinArticlesAmount";
            this.lblMinArticlesAmount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMinArticlesAmount.Size = new System.Drawing.Size(178, 26);
            this.lblMinArticlesAmount.TabIndex = 6;
            this.lblMinArticlesAmount.Text = "Minimum promoted items amount";
            this.lblMinArticlesAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkApplyToPromotedArticles
            // 
            this.chkApplyToPromotedArticles.DbController = this.dbController;
            this.chkApplyToPromotedArticles.DbFieldName = "APPLY_TO_PROMOTED_ARTICLES";
            this.chkApplyToPromotedArticles.Location = new System.Drawing.Point(16, 36);
            this.chkApplyToPromotedArticles.Name = "chkApplyToPromotedArticles";
            this.chkApplyToPromotedArticles.Properties.Caption = "Apply to promoted items";
            this.chkApplyToPromotedArticles.Size = new System.Drawing.Size(274, 20);
            toolTipTitleItem6.Text = "Apply to promoted articles:";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "If this flag is selected, also the items already promoted are included in the calculation of the promotion.";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.chkApplyToPromotedArticles.SuperTip = superToolTip6;
            this.chkApplyToPromotedArticles.TabIndex = 1;
            // 
            // chkApplyToCheaperArticles
            // 
            this.chkApplyToCheaperArticles.DbController = this.dbController;
            this.chkApplyToCheaperArticles.DbFieldName = "APPLY_TO_CHEAPER_ARTICLES";
            this.chkApplyToCheaperArticles.Location = new System.Drawing.Point(16, actionPrintText);
            this.chkApplyToCheaperArticles.Name = "chkApplyToCheaperArticles";
            this.chkApplyToCheaperArticles.Properties.Caption = "Apply to cheaper items";
            this.chkApplyToCheaperArticles.Size = new System.Drawing.Size(274, 20);
            toolTipTitleItem7.Text = "Apply to cheaper items:";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "When more articles/menus can be promoted, the chosen ones are the least expensive when the flag is checked and the most expensive when not checked.";
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipItem7);
            this.chkApplyToCheaperArticles.SuperTip = superToolTip7;
            this.chkApplyToCheaperArticles.TabIndex = 0;
            //
            // grdPromotionItemGroups
            //
            this.grdPromotionItemGroups.CanMerge = false;
            this.grdPromotionItemGroups.ChildGrids = new DbGrid[] { this.grdPromotionItems };
            this.grdPromotionItemGroups.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("CODE", "Item group ", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("NO_ITEM_MIX", "No item mix", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FROM_QUANTITY", "From quantity", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TO_QUANTITY", "To quantity", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MIN_GROUP_AMOUNT", "Min.amount", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdPromotionItemGroups.DbController = this.dbController;
            this.grdPromotionItemGroups.DbTableName = "PROMOTION_ITEM_GROUPS";
            this.grdPromotionItemGroups.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPromotionItemGroups.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPromotionItemGroups.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPromotionItemGroups.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPromotionItemGroups.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPromotionItemGroups.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPromotionItemGroups.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPromotionItemGroups.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPromotionItemGroups.ForeignKeyField = "PROMOTION_ID";
            this.grdPromotionItemGroups.Location = new System.Drawing.Point(actionPrintText, 260);
            this.grdPromotionItemGroups.MainView = this.vwPromotionItemGroups;
            this.grdPromotionItemGroups.Name = "grdPromotionItemGroups";
            this.grdPromotionItemGroups.OrderBy = "promotion_item_groups.code";
            this.grdPromotionItemGroups.Size = new System.Drawing.Size(741, 303);
            this.grdPromotionItemGroups.TabIndex = 13;
            this.grdPromotionItemGroups.ToolTipController = this.toolTipController;
            this.grdPromotionItemGroups.UseEmbeddedNavigator = true;
            this.grdPromotionItemGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionItemGroups});

            this.grdPromotionItems.CanMerge = false;
            this.grdPromotionItems.ChildGrids = new DbGrid[] { };
            this.grdPromotionItems.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("EXCLUDED", "Excluded", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MULTIPLIER", "Multiplier", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("QUANTITY", "Divisor", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ARTICLE_ID", "Article", new string[] {
                                "SELECT ",
                                "articles.id,",
                                "articles.code, ",
                                "COALESCE(losa1.description, lola1.description, lssa1.description, lsla1.description, " +
                                    "articles.short_description, articles.description) AS description",
                                "FROM articles ", 
                                "LEFT JOIN lan_articles lola1 ON (lola1.field_name = \'DESCRIPTION\'  AND lola1.language_id " +
                                    "= !!CurrentLanguageID AND lola1.parent_id = articles.id)",
                                "LEFT JOIN lan_articles losa1 ON (losa1.field_name = \'SHORT_DESCRIPTION\'  AND losa1.langua" +
                                    "ge_id = !!CurrentLanguageID AND losa1.parent_id = articles.id)",
                                "LEFT JOIN lan_articles lsla1 ON (lsla1.field_name = \'DESCRIPTION\'  AND lsla1.language_id" +
                                    " = !!MainLanguageID AND lsla1.parent_id = articles.id)",
                                "LEFT JOIN lan_articles lssa1 ON (lssa1.field_name = \'SHORT_DESCRIPTION\'  AND lssa1.lang" +
                                    "uage_id = !!MainLanguageID AND lssa1.parent_id = articles.id)",
                                "WHERE articles.is_valid=1",
                                "!!VisibilityChildFilter",
                                "ORDER BY articles.code"}, DbSearchMode.Like, null, "", null, false, 10023, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("USE_WEIGHT", "Use weight", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("UOM_UNIT_ID", "UOM", new string[] {
                                "SELECT uom_units.id, uom_units.display_description",
                                "FROM uom_units",
                                "ORDER BY uom_units.is_default, uom_units.factor"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MENU_ID", "Menu", new string[] {
                                "SELECT ",
                                "menus.id,",
                                "menus.code,",
                                "COALESCE(lolm1.description, lslm1.description, menus.description)",
                                "FROM menus ",
                                "LEFT JOIN lan_menus lolm1 ON (lolm1.field_name = \'DESCRIPTION\' AND lolm1.language_id " +
                                    "= !!CurrentLanguageID AND lolm1.parent_id = menus.id)",
                                "LEFT JOIN lan_menus lslm1 ON (lslm1.field_name = \'DESCRIPTION\' AND lslm1.language_id = " +
                                    "!!MainLanguageID AND lslm1.parent_id = menus.id)",
                                "WHERE menus.is_valid=1",
                                "!!VisibilityChildFilter",
                                "ORDER BY menus.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("GROUP_ID", "Group", new string[] {
                                "SELECT ",
                                "groups.id,",
                                "groups.code,",
                                "COALESCE(lolg1.description, lslg1.description, groups.description)",
                                "FROM groups ",
                                "LEFT JOIN lan_groups lolg1 ON (lolg1.field_name = \'DESCRIPTION\' AND lolg1.language_id " +
                                    "= !!CurrentLanguageID AND lolg1.parent_id = groups.id)",
                                "LEFT JOIN lan_groups lslg1 ON (lslg1.field_name = \'DESCRIPTION\' AND lslg1.language_id = " +
                                    "!!MainLanguageID AND lslg1.parent_id = groups.id)",
                                "WHERE 1=1",
                                "ORDER BY groups.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("GROUP_LETTER", "abcd", null, DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                                new QUAVORIX.Admin.Components.ComboItem(1, "A"),
                                new QUAVORIX.Admin.Components.ComboItem(2, "B"),
                                new QUAVORIX.Admin.Components.ComboItem(3, "C"),
                                new QUAVORIX.Admin.Components.ComboItem(4, "D")}, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ITEM_COMPLEX_FILTER_ID", "Complex Filter", new string[] {
                                "SELECT ",
                                "filters.id,",
                                "filters.code,",
                                "COALESCE(lpcf1 .description, lpcf2.description, filters.description)",
                                "FROM promo_items_complex_filter filters",
                                "LEFT JOIN lan_promo_complex_filter lpcf1 ON (lpcf1 .field_name = \'DESCRIPTION\' AND lpcf" +
                                    "1 .language_id = !!CurrentLanguageID AND lpcf1 .parent_id = filters.id)",
                                "LEFT JOIN lan_promo_complex_filter lpcf2 ON (lpcf2.field_name = \'DESCRIPTION\' AND lpcf" +
                                    "2.language_id = !!MainLanguageID AND lpcf2.parent_id = filters.id)",
                                "WHERE 1=1"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdPromotionItems.DbController = null;
            this.grdPromotionItems.DbTableName = "PROMOTION_ITEMS";
            this.grdPromotionItems.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPromotionItems.ForeignKeyField = "PROMOTION_ITEM_GROUP_ID";
            this.grdPromotionItems.Location = new System.Drawing.Point(0, 0);
            this.grdPromotionItems.MainView = this.vwPromotionItems;
            this.grdPromotionItems.Name = "grdPromotionItems";
            this.grdPromotionItems.OrderBy = "promotion_items.excluded";
            this.grdPromotionItems.Size = new System.Drawing.Size(400, 200);
            this.grdPromotionItems.TabIndex = 0;
            this.grdPromotionItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionItems});
            this.vwPromotionItems.GridControl = this.grdPromotionItems;
            this.vwPromotionItems.Name = "vwPromotionItems";
            this.vwPromotionItems.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwPromotionItems_ShowingEditor);
            this.vwPromotionItems.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwPromotionItems_InitNewRow);
            this.vwPromotionItems.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.vwPromotionItems_FocusedRowChanged);
            this.vwPromotionItems.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.vwPromotionItems_FocusedColumnChanged);
            this.vwPromotionItems.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwPromotionItems_CellValueChanging);
            //
            // vwPromotionItemGroups
            //
            this.vwPromotionItemGroups.GridControl = this.grdPromotionItemGroups;
            this.vwPromotionItemGroups.Name = "vwPromotionItemGroups";
            this.vwPromotionItemGroups.OptionsCustomization.AllowFilter = false;
            this.vwPromotionItemGroups.OptionsCustomization.AllowGroup = false;
            this.vwPromotionItemGroups.OptionsDetail.AllowExpandEmptyDetails = true;
            this.vwPromotionItemGroups.OptionsDetail.AllowZoomDetail = false;
            this.vwPromotionItemGroups.OptionsMenu.EnableColumnMenu = false;
            this.vwPromotionItemGroups.OptionsMenu.EnableFooterMenu = false;
            this.vwPromotionItemGroups.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPromotionItemGroups.OptionsPrint.ExpandAllDetails = true;
            this.vwPromotionItemGroups.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPromotionItemGroups.OptionsView.EnableAppearanceOddRow = true;
            this.vwPromotionItemGroups.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPromotionItemGroups.OptionsView.ShowGroupPanel = false;
            this.vwPromotionItemGroups.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwPromotionItemGroups_InitNewRow);

            //
            // tabActions
            // 
            this.tabActions.Controls.Add(this.grdPromotionActions);
            this.tabActions.Controls.Add(this.edMaxAmount);
            this.tabActions.Controls.Add(this.lblMaxAmount);
            this.tabActions.Controls.Add(this.edMaxPromosPerMarker);
            this.tabActions.Controls.Add(this.edMaxPromosPerTransaction);
            this.tabActions.Controls.Add(this.lblMaxPromosPerMarker);
            this.tabActions.Controls.Add(this.lblMaxPromosPerTransaction);
            this.tabActions.Name = "tabActions";
            this.tabActions.Size = new System.Drawing.Size(771, 579);
            this.tabActions.Text = "Promotion actions";
            // 
            // grdPromotionActions
            // 
            this.grdPromotionActions.CanMerge = false;
            this.grdPromotionActions.ChildGrids = new DbGrid[] {
                };
            this.grdPromotionActions.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ACTIVATION_ACTION", "Promotion action", null, DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                                new QUAVORIX.Admin.Components.ComboItem(1, "Force the given amount to items sold"),
                                new QUAVORIX.Admin.Components.ComboItem(2, "Sell the cheapest item(s) at price or apply discount"),
                                new QUAVORIX.Admin.Components.ComboItem(3, "Sell the most expensive item(s) at price or apply discount"),
                                new QUAVORIX.Admin.Components.ComboItem(4, "Apply a discount on promoted items"),
                                new QUAVORIX.Admin.Components.ComboItem(5, "Apply a discount to the transaction"),
                                new QUAVORIX.Admin.Components.ComboItem(6, "Sell an article"),
                                new QUAVORIX.Admin.Components.ComboItem(7, "Offer the cheapest item(s)"),
                                new QUAVORIX.Admin.Components.ComboItem(8, "Offer the most expensive item(s)"),
                                new QUAVORIX.Admin.Components.ComboItem(9, "Print a promotion voucher"),
                                new QUAVORIX.Admin.Components.ComboItem(actionPrintText, "Print a text")}, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PROMOTED_AMOUNT", "Forced amount", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FREE_ARTICLES", "Free items", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DISCOUNT_ID", "Discount", new string[] {
                                "SELECT ",
                                "discounts.id,",
                                "discounts.code,",
                                "COALESCE(lold1.description, lsld1.description, discounts.description)",
                                "FROM discounts",
                                "LEFT JOIN lan_discounts lold1 ON (lold1.field_name = \'DESCRIPTION\' AND lold1.language_id" +
                                    " = !!CurrentLanguageID AND lold1.parent_id = discounts.id)",
                                "LEFT JOIN lan_discounts lsld1 ON (lsld1.field_name = \'DESCRIPTION\' AND lsld1.language_i" +
                                    "d = !!MainLanguageID AND lsld1.parent_id = discounts.id)",
                                "WHERE discounts.is_valid=1",
                                "AND discounts.stop_promotions=0",
                                "!!VisibilityChildFilter",
                                "ORDER BY discounts.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ARTICLE_ID", "Article", new string[] {
                                "SELECT ",
                                "articles.id,",
                                "articles.code, ",
                                "COALESCE(losa3.description, lola3.description, lssa3.description, lsla3.description, " +
                                    "articles.short_description, articles.description) AS description",
                                "FROM articles ", 
                                "LEFT JOIN lan_articles lola3 ON (lola3.field_name = \'DESCRIPTION\'  AND lola3.language_id " +
                                    "= !!CurrentLanguageID AND lola3.parent_id = articles.id)",
                                "LEFT JOIN lan_articles losa3 ON (losa3.field_name = \'SHORT_DESCRIPTION\'  AND losa3.langua" +
                                    "ge_id = !!CurrentLanguageID AND losa3.parent_id = articles.id)",
                                "LEFT JOIN lan_articles lsla3 ON (lsla3.field_name = \'DESCRIPTION\'  AND lsla3.language_id" +
                                    " = !!MainLanguageID AND lsla3.parent_id = articles.id)",
                                "LEFT JOIN lan_articles lssa3 ON (lssa3.field_name = \'SHORT_DESCRIPTION\'  AND lssa3.lang" +
                                    "uage_id = !!MainLanguageID AND lssa3.parent_id = articles.id)",
                                "WHERE articles.is_valid=1",
                                "  AND articles.is_supplement=0",
                                "!!VisibilityChildFilter",
                                "ORDER BY articles.code"}, DbSearchMode.Like, null, "", null, false, 10023, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PROMOTION_ITEM_GROUP_ID", "Promo group", new string[] {
                                "SELECT promotion_item_groups.id, promotion_item_groups.code",
                                "FROM promotion_item_groups",
                                "WHERE promotion_item_groups.promotion_id=0"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ARTICLE_CAUSAL_ID", "Offer causal", new string[] {
                                "SELECT ",
                                "article_causals.id,",
                                "CAST(article_causals.code AS VARCHAR(30))||\' \'||COALESCE(lolac1.description, lslac1.description, article_causals.description) ",
                                "FROM article_causals ",
                                "LEFT JOIN lan_article_causals lolac1 ON (lolac1.field_name = \'DESCRIPTION\' AND lolac1.lan" +
                                    "guage_id = !!CurrentLanguageID AND lolac1.parent_id = article_causals.id)",
                                "LEFT JOIN lan_article_causals lslac1 ON (lslac1.field_name = \'DESCRIPTION\' AND lslac1.lan" +
                                    "guage_id = !!MainLanguageID AND lslac1.parent_id = article_causals.id)",
                                "WHERE article_causals.causal_type=1",
                                "ORDER BY article_causals.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VOUCHER_PROMOTION_ID", "Barcode promo", new string[] {
                                "SELECT promotions.id, promotions.code, promotions.description",
                                "FROM promotions",
                                "WHERE promotions.is_valid=1 ",
                                "AND promotions.activation_mode=3",
                                "!!VisibilityChildFilter",
                                "ORDER BY promotions.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PROMOTION_TEXT", "Promotion text", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.MemoString, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PROMO_PICTURE_ID", "Picture", new string[] {
                                "SELECT promo_pictures.id, promo_pictures.code, promo_pictures.description",
                                "FROM promo_pictures",
                                "ORDER BY promo_pictures.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdPromotionActions.DbController = this.dbController;
            this.grdPromotionActions.DbLanguageTableName = "LAN_PROMOTION_ACTIONS";
            this.grdPromotionActions.DbTableName = "PROMOTION_ACTIONS";
            this.grdPromotionActions.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPromotionActions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPromotionActions.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPromotionActions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPromotionActions.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPromotionActions.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPromotionActions.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPromotionActions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPromotionActions.ForeignKeyField = "PROMOTION_ID";
            this.grdPromotionActions.Location = new System.Drawing.Point(9, 78);
            this.grdPromotionActions.MainView = this.vwPromotionActions;
            this.grdPromotionActions.Name = "grdPromotionActions";
            this.grdPromotionActions.OrderBy = "activation_action";
            this.grdPromotionActions.Size = new System.Drawing.Size(745, 488);
            this.grdPromotionActions.TabIndex = 4;
            this.grdPromotionActions.UseEmbeddedNavigator = true;
            this.grdPromotionActions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionActions});
            // 
            // vwPromotionActions
            // 
            this.vwPromotionActions.BestFitEnabled = true;
            this.vwPromotionActions.ColumnPanelRowHeight = 35;
            this.vwPromotionActions.FixedLineWidth = 1;
            this.vwPromotionActions.GridControl = this.grdPromotionActions;
            this.vwPromotionActions.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.vwPromotionActions.Name = "vwPromotionActions";
            this.vwPromotionActions.OptionsCustomization.AllowFilter = false;
            this.vwPromotionActions.OptionsCustomization.AllowGroup = false;
            this.vwPromotionActions.OptionsMenu.EnableColumnMenu = false;
            this.vwPromotionActions.OptionsMenu.EnableFooterMenu = false;
            this.vwPromotionActions.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPromotionActions.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPromotionActions.OptionsView.EnableAppearanceOddRow = true;
            this.vwPromotionActions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPromotionActions.OptionsView.RowAutoHeight = true;
        }
    }
}
