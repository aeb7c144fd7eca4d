/*
 * Sets up part of the shop form's layout: grids for scheduled and permanent conversions, drawer
 * tolerances and warnings, and editors bound to shop fields through dbController.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DevExpress.XtraLayout.Utils;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using System.ServiceModel;

namespace QUAVORIX.Admin
{
    public partial class ShopsForm : QUAVORIX.Admin.Components.FormBase
    {
		/// <summary>
		/// The grids, views and editors configured here must already be created, and their event
		/// handlers are attached here.
		/// </summary>
		private void InitializeComponentPart3()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShopsForm));
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.vwPricelevelConversions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPricelevelConversions.OptionsView.ShowGroupPanel = false;
            this.vwPricelevelConversions.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwPricelevelConversions_InitNewRow);
            //
            // grdSubsidyConversions
            //
            this.grdSubsidyConversions.CanMerge = true;
            this.grdSubsidyConversions.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdSubsidyConversions.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("DAY_OF_WEEK", "Day of week", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(10, "Everyday"),
                        new QUAVORIX.Admin.Components.ComboItem(1, "Monday"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "Tuesday"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Wednesday"),
                        new QUAVORIX.Admin.Components.ComboItem(4, "Thursday"),
                        new QUAVORIX.Admin.Components.ComboItem(5, "Friday"),
                        new QUAVORIX.Admin.Components.ComboItem(6, "Saturday"),
                        new QUAVORIX.Admin.Components.ComboItem(7, "Sunday"),
                        new QUAVORIX.Admin.Components.ComboItem(8, "Monday/Friday"),
                        new QUAVORIX.Admin.Components.ComboItem(9, "Weekend")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("START_TIME", "From time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("END_TIME", "To time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FROM_SUBSIDY_ID", "From subsidy", new string[] {
                        "SELECT ",
                        "subsidy_fr.id,",
                        "subsidy_fr.code,",
                        "COALESCE(lols1.description, lsls1.description, subsidy_fr.description)",
                        "FROM subsidies subsidy_fr",
                        "LEFT JOIN lan_subsidies lols1 ON (lols1.field_name = \'DESCRIPTION\' AND lols1.language_id = !!CurrentLanguageID AND lols1.parent_id = subsidy_fr.id)",
                        "LEFT JOIN lan_subsidies lsls1 ON (lsls1.field_name = \'DESCRIPTION\' AND lsls1.language_id = !!MainLanguageID AND lsls1.parent_id = subsidy_fr.id)",
                        "WHERE is_valid = 1",
                        "!!ShopSubsidyFilter",
                        "ORDER BY subsidy_fr.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TO_SUBSIDY_ID", "To subsidy", new string[] {
                        "SELECT ",
                        "subsidy_to.id,",
                        "subsidy_to.code,",
                        "COALESCE(lols2.description, lsls2.description,subsidy_to.description)",
                        "FROM subsidies subsidy_to",
                        "LEFT JOIN lan_subsidies lols2 ON (lols2.field_name = \'DESCRIPTION\' AND lols2.language_id = !!CurrentLanguageID AND lols2.parent_id = subsidy_to.id)",
                        "LEFT JOIN lan_subsidies lsls2 ON (lsls2.field_name = \'DESCRIPTION\' AND lsls2.language_id = !!MainLanguageID AND lsls2.parent_id = subsidy_to.id)",
                        "WHERE is_valid = 1",
                        "!!ShopSubsidyFilter",
                        "ORDER BY subsidy_to.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdSubsidyConversions.DbController = this.dbController;
            this.grdSubsidyConversions.DbTableName = "SUBSIDY_CONVERSIONS";
            this.grdSubsidyConversions.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdSubsidyConversions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdSubsidyConversions.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdSubsidyConversions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdSubsidyConversions.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdSubsidyConversions.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdSubsidyConversions.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdSubsidyConversions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdSubsidyConversions.ForeignKeyField = "SHOP_ID";
            this.grdSubsidyConversions.Location = new System.Drawing.Point(5, 143);
            this.grdSubsidyConversions.MainView = this.vwSubsidyConversions;
            this.grdSubsidyConversions.Name = "grdSubsidyConversions";
            this.grdSubsidyConversions.OrderBy = "day_of_week,start_time,subsidy_fr.code";
            this.grdSubsidyConversions.Size = new System.Drawing.Size(666, 133);
            this.grdSubsidyConversions.TabIndex = 1;
            this.grdSubsidyConversions.UseEmbeddedNavigator = true;
            this.grdSubsidyConversions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwSubsidyConversions});
            //
            // vwSubsidyConversions
            //
            this.vwSubsidyConversions.GridControl = this.grdSubsidyConversions;
            this.vwSubsidyConversions.Name = "vwSubsidyConversions";
            this.vwSubsidyConversions.OptionsCustomization.AllowFilter = false;
            this.vwSubsidyConversions.OptionsCustomization.AllowGroup = false;
            this.vwSubsidyConversions.OptionsMenu.EnableColumnMenu = false;
            this.vwSubsidyConversions.OptionsMenu.EnableFooterMenu = false;
            this.vwSubsidyConversions.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwSubsidyConversions.OptionsView.EnableAppearanceEvenRow = true;
            this.vwSubsidyConversions.OptionsView.EnableAppearanceOddRow = true;
            this.vwSubsidyConversions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwSubsidyConversions.OptionsView.ShowGroupPanel = false;
            this.lcgScheduledConversions.CustomizationFormText = "Scheduled conversions";
            this.lcgScheduledConversions.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgScheduledConversions.GroupBordersVisible = false;
            this.lcgScheduledConversions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPricelevelConversions,
            this.lciSubsidyConversions,
            this.lciAbcConversions});
            this.lcgScheduledConversions.Name = "lcgScheduledConversions";
            this.lcgScheduledConversions.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.lcgScheduledConversions.Size = new System.Drawing.Size(676, 418);
            this.lcgScheduledConversions.Text = "Scheduled conversions";
            this.lcgScheduledConversions.TextVisible = false;
            //
            // lciPricelevelConversions
            //
            this.lciPricelevelConversions.Control = this.grdPricelevelConversions;
            this.lciPricelevelConversions.CustomizationFormText = "Pricelevel Conversions";
            this.lciPricelevelConversions.Location = new System.Drawing.Point(0, 0);
            this.lciPricelevelConversions.Name = "lciPricelevelConversions";
            this.lciPricelevelConversions.Size = new System.Drawing.Size(670, 138);
            this.lciPricelevelConversions.Text = "Pricelevel Conversions";
            this.lciPricelevelConversions.TextSize = new System.Drawing.Size(0, 0);
            this.lciPricelevelConversions.TextVisible = false;
            //
            // lciSubsidyConversions
            //
            this.lciSubsidyConversions.Control = this.grdSubsidyConversions;
            this.lciSubsidyConversions.CustomizationFormText = "Subsidy Conversions";
            this.lciSubsidyConversions.Location = new System.Drawing.Point(0, 138);
            this.lciSubsidyConversions.Name = "lciSubsidyConversions";
            this.lciSubsidyConversions.Size = new System.Drawing.Size(670, 137);
            this.lciSubsidyConversions.Text = "Subsidy Conversions";
            this.lciSubsidyConversions.TextSize = new System.Drawing.Size(0, 0);
            this.lciSubsidyConversions.TextVisible = false;
            //
            // lciAbcConversions
            //
            this.lciAbcConversions.Control = this.grdAbcConversions;
            this.lciAbcConversions.CustomizationFormText = "Abc Conversions";
            this.lciAbcConversions.Location = new System.Drawing.Point(0, 275);
            this.lciAbcConversions.Name = "lciAbcConversions";
            this.lciAbcConversions.Size = new System.Drawing.Size(670, 137);
            this.lciAbcConversions.Text = "Abc Conversions";
            this.lciAbcConversions.TextSize = new System.Drawing.Size(0, 0);
            this.lciAbcConversions.TextVisible = false;
            //
            // tabPermanentConversions
            //
            this.tabPermanentConversions.Controls.Add(this.chkApprovePriceChange);
            this.tabPermanentConversions.Controls.Add(this.grdShopPricelevelConversions);
            this.tabPermanentConversions.Name = "tabPermanentConversions";
            this.tabPermanentConversions.Size = new System.Drawing.Size(676, 418);
            this.tabPermanentConversions.Text = "Permanent conversions";
            //
            // chkApprovePriceChange
            //
            this.chkApprovePriceChange.DbController = this.dbController;
            this.chkApprovePriceChange.DbFieldName = "APPROVE_PRICE_CHANGE";
            this.chkApprovePriceChange.Location = new System.Drawing.Point(5, 195);
            this.chkApprovePriceChange.Name = "chkApprovePriceChange";
            this.chkApprovePriceChange.Properties.Caption = "Approve price change";
            this.chkApprovePriceChange.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.chkApprovePriceChange.Size = new System.Drawing.Size(132, 20);
            this.chkApprovePriceChange.TabIndex = 1;
            //
            // grdShopPricelevelConversions
            //
            this.grdShopPricelevelConversions.CanMerge = true;
            this.grdShopPricelevelConversions.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdShopPricelevelConversions.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("FROM_PRICELEVEL_ID", "From pricelevel", new string[] {
                        "SELECT ",
                        "pricelevel_fr.id,",
                        "pricelevel_fr.code,",
                        "COALESCE(lolfr2.description, lslfr2.description, pricelevel_fr.description)",
                        "FROM pricelevels pricelevel_fr",
                        "LEFT JOIN lan_pricelevels lolfr2 ON (lolfr2.field_name = \'DESCRIPTION\' AND lolfr2.language_id = !!CurrentLanguageID AND lolfr2.parent_id = pricelevel_fr.id)",
                        "LEFT JOIN lan_pricelevels lslfr2 ON (lslfr2.field_name = \'DESCRIPTION\' AND lslfr2.language_id = !!MainLanguageID AND lslfr2.parent_id = pricelevel_fr.id)",
                        "WHERE 1=1",
                        "!!ShopPricelevelFilter"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TO_PRICELEVEL_ID", "To pricelevel", new string[] {
                        "SELECT ",
                        "pricelevel_to.id,",
                        "pricelevel_to.code,",
                        "COALESCE(lolto2.description, lslto2.description, pricelevel_to.description)",
                        "FROM pricelevels pricelevel_to",
                        "LEFT JOIN lan_pricelevels lolto2 ON (lolto2.field_name = \'DESCRIPTION\' AND lolto2.language_id = !!CurrentLanguageID AND lolto2.parent_id = pricelevel_to.id)",
                        "LEFT JOIN lan_pricelevels lslto2 ON (lslto2.field_name = \'DESCRIPTION\' AND lslto2.language_id = !!MainLanguageID AND lslto2.parent_id = pricelevel_to.id)",
                        "WHERE 1=1",
                        "!!ShopPricelevelFilter"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdShopPricelevelConversions.DbController = this.dbController;
            this.grdShopPricelevelConversions.DbTableName = "SHOP_PLEVEL_CONVERSIONS";
            this.grdShopPricelevelConversions.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdShopPricelevelConversions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdShopPricelevelConversions.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdShopPricelevelConversions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdShopPricelevelConversions.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdShopPricelevelConversions.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdShopPricelevelConversions.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdShopPricelevelConversions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdShopPricelevelConversions.ForeignKeyField = "SHOP_ID";
            this.grdShopPricelevelConversions.Location = new System.Drawing.Point(6, 13);
            this.grdShopPricelevelConversions.MainView = this.vwShopPricelevelConversions;
            this.grdShopPricelevelConversions.Name = "grdShopPricelevelConversions";
            this.grdShopPricelevelConversions.OrderBy = "pricelevel_fr.code";
            this.grdShopPricelevelConversions.Size = new System.Drawing.Size(590, 166);
            this.grdShopPricelevelConversions.TabIndex = 0;
            this.grdShopPricelevelConversions.UseEmbeddedNavigator = true;
            this.grdShopPricelevelConversions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwShopPricelevelConversions});
            //
            // vwShopPricelevelConversions
            //
            this.vwShopPricelevelConversions.GridControl = this.grdShopPricelevelConversions;
            this.vwShopPricelevelConversions.Name = "vwShopPricelevelConversions";
            this.vwShopPricelevelConversions.OptionsCustomization.AllowFilter = false;
            this.vwShopPricelevelConversions.OptionsCustomization.AllowGroup = false;
            this.vwShopPricelevelConversions.OptionsMenu.EnableColumnMenu = false;
            this.vwShopPricelevelConversions.OptionsMenu.EnableFooterMenu = false;
            this.vwShopPricelevelConversions.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwShopPricelevelConversions.OptionsView.EnableAppearanceEvenRow = true;
            this.vwShopPricelevelConversions.OptionsView.EnableAppearanceOddRow = true;
            this.vwShopPricelevelConversions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwShopPricelevelConversions.OptionsView.ShowGroupPanel = false;
            //
            // tabDrawercountAndService
            //
            this.tabDrawercountAndService.Controls.Add(this.cbCoverArticle);
            this.tabDrawercountAndService.Controls.Add(this.lblCoverArticle);
            this.tabDrawercountAndService.Controls.Add(this.lblServiceType);
            this.tabDrawercountAndService.Controls.Add(this.cbServiceType);
            this.tabDrawercountAndService.Controls.Add(this.pnlDrawerCountParameters);
            this.tabDrawercountAndService.Name = "tabDrawercountAndService";
            this.tabDrawercountAndService.Size = new System.Drawing.Size(676, 418);
            this.tabDrawercountAndService.Text = "Drawer counts and services";
            //
            // cbCoverArticle
            //
            this.cbCoverArticle.AlphanumericSort = true;
            this.cbCoverArticle.ComboFillSql = new string[] {
            "SELECT ",
            "articles.id,",
            "articles.code, ",
            "COALESCE(los.description, lol.description, lss.description, lsl.description, articles.short_description, articles.description) AS description",
            "FROM articles ",
            "LEFT JOIN lan_articles lol ON (lol.field_name = \'DESCRIPTION\'  AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = articles.id)",
            "LEFT JOIN lan_articles los ON (los.field_name = \'SHORT_DESCRIPTION\'  AND los.language_id = !!CurrentLanguageID AND los.parent_id = " +
                "articles.id)",
            "LEFT JOIN lan_articles lsl ON (lsl.field_name = \'DESCRIPTION\'  AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = articles.id)",
            "LEFT JOIN lan_articles lss ON (lss.field_name = \'SHORT_DESCRIPTION\'  AND lss.language_id = !!MainLanguageID AND lss.parent_id = art" +
                "icles.id)",
            "INNER JOIN measure_units m ON m.id = articles.measure_unit_id",
            "WHERE articles.is_valid = 1",
            "AND articles.article_type = 1",
            "AND m.measure_unit_type = 1",
            "AND articles.is_addition = 0",
            "!!ShopArticlesFilter",
            "ORDER BY articles.code"};
            this.cbCoverArticle.DbController = this.dbController;
            this.cbCoverArticle.DbFieldName = "COVER_ARTICLE_ID";
            this.cbCoverArticle.EditWidth = 80;
            this.cbCoverArticle.LabelControl = this.lblCoverArticle;
            this.cbCoverArticle.Location = new System.Drawing.Point(104, 39);
            this.cbCoverArticle.Name = "cbCoverArticle";
            this.cbCoverArticle.PageSize = 10023;
            this.cbCoverArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.cbCoverArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbCoverArticle.Size = new System.Drawing.Size(274, 20);
            this.cbCoverArticle.TabIndex = 3;
            this.cbCoverArticle.ToOpenFormName = null;
            //
            // lblCoverArticle
            //
            this.lblCoverArticle.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCoverArticle.Appearance.Options.UseBackColor = true;
            this.lblCoverArticle.Appearance.Options.UseTextOptions = true;
            this.lblCoverArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCoverArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCoverArticle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCoverArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCoverArticle.Location = new System.Drawing.Point(8, 38);
            this.lblCoverArticle.Name = "lblCoverArticle";
            this.lblCoverArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCoverArticle.Size = new System.Drawing.Size(91, 21);
            this.lblCoverArticle.TabIndex = 2;
            this.lblCoverArticle.Text = "Cover charge article";
            this.lblCoverArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblServiceType
            //
            this.lblServiceType.Appearance.Options.UseTextOptions = true;
            this.lblServiceType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblServiceType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblServiceType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblServiceType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblServiceType.Location = new System.Drawing.Point(8, 11);
            this.lblServiceType.Name = "lblServiceType";
            this.lblServiceType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblServiceType.Size = new System.Drawing.Size(91, 21);
            this.lblServiceType.TabIndex = 0;
            this.lblServiceType.Text = "Service type";
            this.lblServiceType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cbServiceType
            //
            this.cbServiceType.ComboFillSql = null;
            this.cbServiceType.DbController = this.dbController;
            this.cbServiceType.DbFieldName = "SERVICE_TYPE";
            this.cbServiceType.Location = new System.Drawing.Point(104, 13);
            this.cbServiceType.Name = "cbServiceType";
            this.cbServiceType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.cbServiceType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("No service", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Calculated on VAT net (included in price)", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Calculated on VAT gross (included in price)", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Fixed supplement", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Variable supplement", 4, -1)});
            this.cbServiceType.Properties.PopupSizeable = true;
            this.cbServiceType.Size = new System.Drawing.Size(274, 20);
            this.cbServiceType.TabIndex = 1;
            //
            // pnlDrawerCountParameters
            //
            this.pnlDrawerCountParameters.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlDrawerCountParameters.Appearance.Options.UseBackColor = true;
            this.pnlDrawerCountParameters.Controls.Add(this.lblDrawerCountJournalTemplate);
            this.pnlDrawerCountParameters.Controls.Add(this.cbDrawerCountJournalTemplate);
            this.pnlDrawerCountParameters.Controls.Add(this.pnlShopDrawerWarnings);
            this.pnlDrawerCountParameters.Controls.Add(this.lblCashInputMode);
            this.pnlDrawerCountParameters.Controls.Add(this.chkDrawerFilterUnusedPayments);
            this.pnlDrawerCountParameters.Controls.Add(this.lblDrawerCountTemplate);
            this.pnlDrawerCountParameters.Controls.Add(this.cbDrawerCountTemplate);
            this.pnlDrawerCountParameters.Controls.Add(this.cbDrawerCashMode);
            this.pnlDrawerCountParameters.Controls.Add(this.pnlTolerances);
            this.pnlDrawerCountParameters.Controls.Add(this.lblMaxCashDifference);
            this.pnlDrawerCountParameters.Controls.Add(this.edMaxCashDifference);
            this.pnlDrawerCountParameters.Controls.Add(this.edDrawerCountRetries);
            this.pnlDrawerCountParameters.Controls.Add(this.lblDrawerCountRetries);
            this.pnlDrawerCountParameters.Controls.Add(this.chkDrawerChequesDetails);
            this.pnlDrawerCountParameters.Controls.Add(this.dbFinalDrawerCountMandatory);
            this.pnlDrawerCountParameters.Controls.Add(this.dbDrawerCreditcardsDetails);
            this.pnlDrawerCountParameters.Controls.Add(this.dbInitalDrawerCountMandatory);
            this.pnlDrawerCountParameters.Location = new System.Drawing.Point(2, 65);
            this.pnlDrawerCountParameters.Name = "pnlDrawerCountParameters";
            this.pnlDrawerCountParameters.Size = new System.Drawing.Size(671, 350);
            this.pnlDrawerCountParameters.TabIndex = 4;
            this.pnlDrawerCountParameters.Text = "Drawer count parameters";
            //
            // lblDrawerCountJournalTemplate
            //
            this.lblDrawerCountJournalTemplate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDrawerCountJournalTemplate.Appearance.Options.UseBackColor = true;
            this.lblDrawerCountJournalTemplate.Appearance.Options.UseTextOptions = true;
            this.lblDrawerCountJournalTemplate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDrawerCountJournalTemplate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDrawerCountJournalTemplate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDrawerCountJournalTemplate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDrawerCountJournalTemplate.Location = new System.Drawing.Point(7, 119);
            this.lblDrawerCountJournalTemplate.Name = "lblDrawerCountJournalTemplate";
            this.lblDrawerCountJournalTemplate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDrawerCountJournalTemplate.Size = new System.Drawing.Size(122, 26);
            this.lblDrawerCountJournalTemplate.TabIndex = 15;
            this.lblDrawerCountJournalTemplate.Text = "Drawer count Journal template";
            this.lblDrawerCountJournalTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cbDrawerCountJournalTemplate
            //
            this.cbDrawerCountJournalTemplate.ComboFillSql = new string[] {
            "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
            "FROM printout_templates",
            "WHERE template_type=3",
            "ORDER BY code"};
            this.cbDrawerCountJournalTemplate.DbController = this.dbController;
            this.cbDrawerCountJournalTemplate.DbFieldName = "DRAWER_JOURNAL_TEMPLATE_ID";
            this.cbDrawerCountJournalTemplate.LabelControl = this.lblDrawerCountJournalTemplate;
            this.cbDrawerCountJournalTemplate.Location = new System.Drawing.Point(135, 122);
            this.cbDrawerCountJournalTemplate.Name = "cbDrawerCountJournalTemplate";
            this.cbDrawerCountJournalTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.cbDrawerCountJournalTemplate.Properties.PopupSizeable = true;
            this.cbDrawerCountJournalTemplate.Size = new System.Drawing.Size(250, 20);
            this.cbDrawerCountJournalTemplate.TabIndex = 16;
            //
            // pnlShopDrawerWarnings
            //
            this.pnlShopDrawerWarnings.Controls.Add(this.dbgShopCounters);
            this.pnlShopDrawerWarnings.Location = new System.Drawing.Point(341, 174);
            this.pnlShopDrawerWarnings.Name = "pnlShopDrawerWarnings";
            this.pnlShopDrawerWarnings.Size = new System.Drawing.Size(325, 170);
            this.pnlShopDrawerWarnings.TabIndex = 14;
            this.pnlShopDrawerWarnings.Text = "Drawer Warnings";
            //
            // dbgShopCounters
            //
            this.dbgShopCounters.CanMerge = false;
            this.dbgShopCounters.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.dbgShopCounters.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("COUNTER_TYPE", "Counter Type", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(1, "Cash"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "Cheques"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Credit Cards"),
                        new QUAVORIX.Admin.Components.ComboItem(4, "Vouchers"),
                        new QUAVORIX.Admin.Components.ComboItem(9, "Global")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CURRENCY_ID", "Currency", new string[] {
                        "select  c.id,CAST(c.code AS VARCHAR(30))||\' \'||c.description ",
                        "from currencies c",
                        "order by c.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("WARNING_AMOUNT", "Warning Amount", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.dbgShopCounters.DbController = this.dbController;
            this.dbgShopCounters.DbTableName = "SHOP_DRAWER_WARNINGS";
            this.dbgShopCounters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbgShopCounters.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.dbgShopCounters.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.dbgShopCounters.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.dbgShopCounters.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.dbgShopCounters.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.dbgShopCounters.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.dbgShopCounters.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.dbgShopCounters.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.dbgShopCounters.ForeignKeyField = "SHOP_ID";
            this.dbgShopCounters.Location = new System.Drawing.Point(2, 23);
            this.dbgShopCounters.MainView = this.vwShopCounters;
            this.dbgShopCounters.Name = "dbgShopCounters";
            this.dbgShopCounters.Size = new System.Drawing.Size(321, 145);
            this.dbgShopCounters.TabIndex = 0;
            this.dbgShopCounters.UseEmbeddedNavigator = true;
            this.dbgShopCounters.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwShopCounters});
            //
            // vwShopCounters
            //
            this.vwShopCounters.GridControl = this.dbgShopCounters;
            this.vwShopCounters.Name = "vwShopCounters";
            this.vwShopCounters.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwShopCounters.OptionsView.ShowGroupPanel = false;
            this.vwShopCounters.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwShopCounters_CellValueChanged);
            //
            // lblCashInputMode
            //
            this.lblCashInputMode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCashInputMode.Appearance.Options.UseBackColor = true;
            this.lblCashInputMode.Appearance.Options.UseTextOptions = true;
            this.lblCashInputMode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCashInputMode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCashInputMode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCashInputMode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCashInputMode.Location = new System.Drawing.Point(7, 145);
            this.lblCashInputMode.Name = "lblCashInputMode";
            this.lblCashInputMode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCashInputMode.Size = new System.Drawing.Size(120, 26);
            this.lblCashInputMode.TabIndex = 9;
            this.lblCashInputMode.Text = "Cash input mode";
            this.lblCashInputMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // chkDrawerFilterUnusedPayments
            //
            this.chkDrawerFilterUnusedPayments.DbController = this.dbController;
            this.chkDrawerFilterUnusedPayments.DbFieldName = "DRAWER_FILTER_PAYMENTS";
            this.chkDrawerFilterUnusedPayments.Location = new System.Drawing.Point(7, 70);
            this.chkDrawerFilterUnusedPayments.Name = "chkDrawerFilterUnusedPayments";
            this.chkDrawerFilterUnusedPayments.Properties.Caption = "Drawer count filter unused payments";
            this.chkDrawerFilterUnusedPayments.Size = new System.Drawing.Size(304, 20);
            this.chkDrawerFilterUnusedPayments.TabIndex = 4;
            //
            // lblDrawerCountTemplate
            //
            this.lblDrawerCountTemplate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDrawerCountTemplate.Appearance.Options.UseBackColor = true;
            this.lblDrawerCountTemplate.Appearance.Options.UseTextOptions = true;
            this.lblDrawerCountTemplate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDrawerCountTemplate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDrawerCountTemplate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDrawerCountTemplate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDrawerCountTemplate.Location = new System.Drawing.Point(7, 93);
            this.lblDrawerCountTemplate.Name = "lblDrawerCountTemplate";
            this.lblDrawerCountTemplate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDrawerCountTemplate.Size = new System.Drawing.Size(120, 26);
            this.lblDrawerCountTemplate.TabIndex = 5;
            this.lblDrawerCountTemplate.Text = "Drawer count template";
            this.lblDrawerCountTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cbDrawerCountTemplate
            //
            this.cbDrawerCountTemplate.ComboFillSql = new string[] {
            "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
            "FROM printout_templates",
            "WHERE template_type=10",
            "!!VisibilityChildFilter",
            "!!ShopPrintoutFilter",
            "ORDER BY code"};
            this.cbDrawerCountTemplate.DbController = this.dbController;
            this.cbDrawerCountTemplate.DbFieldName = "DRAWER_COUNT_TEMPLATE_ID";
            this.cbDrawerCountTemplate.LabelControl = this.lblDrawerCountTemplate;
            this.cbDrawerCountTemplate.Location = new System.Drawing.Point(135, 96);
            this.cbDrawerCountTemplate.Name = "cbDrawerCountTemplate";
            this.cbDrawerCountTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.cbDrawerCountTemplate.Properties.PopupSizeable = true;
            this.cbDrawerCountTemplate.Size = new System.Drawing.Size(250, 20);
            this.cbDrawerCountTemplate.TabIndex = 6;
            //
            // cbDrawerCashMode
            //
            this.cbDrawerCashMode.ComboFillSql = null;
            this.cbDrawerCashMode.DbController = this.dbController;
            this.cbDrawerCashMode.DbFieldName = "DRAWER_CASH_MODE";
            this.cbDrawerCashMode.LabelControl = this.lblCashInputMode;
            this.cbDrawerCashMode.Location = new System.Drawing.Point(135, 148);
            this.cbDrawerCashMode.Name = "cbDrawerCashMode";
            this.cbDrawerCashMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.cbDrawerCashMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Enter notes and coins", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Enter total cash amount", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Choose total or detailed cash amount", 2, -1)});
            this.cbDrawerCashMode.Properties.PopupSizeable = true;
            this.cbDrawerCashMode.Size = new System.Drawing.Size(250, 20);
            this.cbDrawerCashMode.TabIndex = 10;
            //
            // pnlTolerances
            //
            this.pnlTolerances.Controls.Add(this.grdTolerances);
            this.pnlTolerances.Location = new System.Drawing.Point(6, 174);
            this.pnlTolerances.Name = "pnlTolerances";
            this.pnlTolerances.Size = new System.Drawing.Size(325, 170);
            this.pnlTolerances.TabIndex = 13;
            this.pnlTolerances.Text = "Drawer count tolerance check";
            //
            // grdTolerances
            //
            this.grdTolerances.CanMerge = false;
            this.grdTolerances.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdTolerances.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("COUNT_TYPE", "Type", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(1, "Notes and coins"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Credit Cards"),
                        new QUAVORIX.Admin.Components.ComboItem(4, "Vouchers"),
                        new QUAVORIX.Admin.Components.ComboItem(5, "Cheques"),
                        new QUAVORIX.Admin.Components.ComboItem(8, "Foreign currencies"),
                        new QUAVORIX.Admin.Components.ComboItem(0, "Drawer total")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CURRENCY_ID", "Currency", new string[] {
                        "SELECT c.id, c.code||\' \'||c.description ",
                        "FROM currencies c",
                        "ORDER by c.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ENABLED", "Enabled", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(1, "Yes"),
                        new QUAVORIX.Admin.Components.ComboItem(0, "No")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("WARNING_TOLERANCE", "Warning", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ERROR_TOLERANCE", "Error", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdTolerances.DbController = this.dbController;
            this.grdTolerances.DbTableName = "DRAWER_COUNT_TOLERANCES";
            this.grdTolerances.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdTolerances.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdTolerances.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdTolerances.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdTolerances.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdTolerances.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdTolerances.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdTolerances.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdTolerances.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdTolerances.ForeignKeyField = "SHOP_ID";
            this.grdTolerances.Location = new System.Drawing.Point(2, 23);
            this.grdTolerances.MainView = this.vwTolerances;
            this.grdTolerances.Name = "grdTolerances";
            this.grdTolerances.OrderBy = "COUNT_TYPE, c.code";
            this.grdTolerances.Size = new System.Drawing.Size(321, 145);
            this.grdTolerances.TabIndex = 0;
            this.grdTolerances.UseEmbeddedNavigator = true;
            this.grdTolerances.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwTolerances});
            //
            // vwTolerances
            //
            this.vwTolerances.GridControl = this.grdTolerances;
            this.vwTolerances.Name = "vwTolerances";
            this.vwTolerances.OptionsCustomization.AllowColumnMoving = false;
            this.vwTolerances.OptionsCustomization.AllowGroup = false;
            this.vwTolerances.OptionsCustomization.AllowSort = false;
            this.vwTolerances.OptionsView.ShowGroupPanel = false;
            this.vwTolerances.OptionsView.ShowIndicator = false;
            this.vwTolerances.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwTolerances_CustomDrawCell);
            this.vwTolerances.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwTolerances_ShowingEditor);
            //
            // lblMaxCashDifference
            //
            this.lblMaxCashDifference.Appearance.Options.UseTextOptions = true;
            this.lblMaxCashDifference.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMaxCashDifference.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaxCashDifference.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMaxCashDifference.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaxCashDifference.Location = new System.Drawing.Point(403, 134);
            this.lblMaxCashDifference.Name = "lblMaxCashDifference";
            this.lblMaxCashDifference.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMaxCashDifference.Size = new System.Drawing.Size(132, 26);
            this.lblMaxCashDifference.TabIndex = 11;
            this.lblMaxCashDifference.Text = "Max cash difference";
            this.lblMaxCashDifference.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // edMaxCashDifference
            //
            this.edMaxCashDifference.DbController = this.dbController;
            this.edMaxCashDifference.DbFieldName = "MAX_CASH_DIFFERENCE";
            this.edMaxCashDifference.LabelControl = this.lblMaxCashDifference;
            this.edMaxCashDifference.Location = new System.Drawing.Point(540, 139);
            this.edMaxCashDifference.Name = "edMaxCashDifference";
            this.edMaxCashDifference.Size = new System.Drawing.Size(80, 20);
            toolTipTitleItem1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            toolTipTitleItem1.Text = "Max cash difference:";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "If this field is set, the drawer count tollerance check is disabled.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.edMaxCashDifference.SuperTip = superToolTip1;
            this.edMaxCashDifference.TabIndex = 12;
            this.edMaxCashDifference.EditValueChanged += new System.EventHandler(this.edMaxCashDifference_EditValueChanged);
            //
            // edDrawerCountRetries
            //
            this.edDrawerCountRetries.DbController = this.dbController;
            this.edDrawerCountRetries.DbFieldName = "DRAWER_COUNT_RETRIES";
            this.edDrawerCountRetries.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edDrawerCountRetries.LabelControl = this.lblDrawerCountRetries;
            this.edDrawerCountRetries.Location = new System.Drawing.Point(540, 109);
            this.edDrawerCountRetries.Name = "edDrawerCountRetries";
            this.edDrawerCountRetries.Properties.Appearance.Options.UseTextOptions = true;
            this.edDrawerCountRetries.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edDrawerCountRetries.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edDrawerCountRetries.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edDrawerCountRetries.Size = new System.Drawing.Size(80, 20);
            this.edDrawerCountRetries.TabIndex = 8;
            //
            // lblDrawerCountRetries
            //
            this.lblDrawerCountRetries.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDrawerCountRetries.Appearance.Options.UseBackColor = true;
            this.lblDrawerCountRetries.Appearance.Options.UseTextOptions = true;
            this.lblDrawerCountRetries.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblDrawerCountRetries.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDrawerCountRetries.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDrawerCountRetries.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDrawerCountRetries.Location = new System.Drawing.Point(403, 105);
            this.lblDrawerCountRetries.Name = "lblDrawerCountRetries";
            this.lblDrawerCountRetries.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        }
    }
}
