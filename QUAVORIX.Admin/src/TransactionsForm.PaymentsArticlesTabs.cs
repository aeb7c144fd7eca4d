/*
 * Lays out the payments, articles, discounts and promotions grids; each is read-only and linked by
 * TRANSACTION_ID.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	public partial class TransactionsForm : FormBase
	{
		private void InitializeComponentPart3()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionsForm));
			this.lblDateTo.Appearance.ForeColor = System.Drawing.Color.Blue;
			this.lblDateTo.Appearance.Options.UseBackColor = true;
			this.lblDateTo.Appearance.Options.UseForeColor = true;
			this.lblDateTo.Appearance.Options.UseTextOptions = true;
			this.lblDateTo.Appearance.TextOptions.HAlignment = ((DevExpress.Utils.HorzAlignment)(DevExpress.Utils.HorzAlignment.Near));
			this.lblDateTo.Appearance.TextOptions.VAlignment = ((DevExpress.Utils.VertAlignment)(DevExpress.Utils.VertAlignment.Center));
			this.lblDateTo.Appearance.TextOptions.WordWrap = ((DevExpress.Utils.WordWrap)(DevExpress.Utils.WordWrap.Wrap));
			this.lblDateTo.AutoSizeMode = ((DevExpress.XtraEditors.LabelAutoSizeMode)(DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal));
			this.lblDateTo.Location = new System.Drawing.Point(3, 87);
			this.lblDateTo.Name = "lblDateTo";
			this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateTo.Size = new System.Drawing.Size(108, 26);
			this.lblDateTo.TabIndex = 4;
			this.lblDateTo.Text = "Search to date";
			this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edBookkeepingDate
			// 
			this.edBookkeepingDate.DbController = this.dbController;
			this.edBookkeepingDate.DbFieldName = "BOOKKEEPING_DATE";
			this.edBookkeepingDate.DbValue = resources.GetObject("edBookkeepingDate.DbValue");
			this.edBookkeepingDate.EditValue = null;
			this.edBookkeepingDate.LabelControl = this.lblBookkeepingDate;
			this.edBookkeepingDate.Location = new System.Drawing.Point(117, 30);
			this.edBookkeepingDate.Name = "edBookkeepingDate";
			this.edBookkeepingDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edBookkeepingDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edBookkeepingDate.Properties.Mask.BeepOnError = true;
			this.edBookkeepingDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edBookkeepingDate.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edBookkeepingDate.Properties.NullDate = "";
			this.edBookkeepingDate.SearchMode = DbSearchMode.Equal;
			this.edBookkeepingDate.Size = new System.Drawing.Size(208, 20);
			this.edBookkeepingDate.TabIndex = 1;
			//
			// tabPayments
			//
			this.tabPayments.AutoScroll = true;
			this.tabPayments.AutoScrollMargin = new System.Drawing.Size(15, 15);
			this.tabPayments.Controls.Add(this.pnlBackPayments);
			this.tabPayments.Name = "tabPayments";
			this.tabPayments.Size = new System.Drawing.Size(499, 393);
			this.tabPayments.Text = "Payments";
			//
			// pnlBackPayments
			//
			this.pnlBackPayments.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlBackPayments.Controls.Add(this.pnlPayments);
			this.pnlBackPayments.Location = new System.Drawing.Point(0, 0);
			this.pnlBackPayments.MinimumSize = new System.Drawing.Size(770, 385);
			this.pnlBackPayments.Name = "pnlBackPayments";
			this.pnlBackPayments.Size = new System.Drawing.Size(770, 395);
			this.pnlBackPayments.TabIndex = 0;
			//
			// pnlPayments
			//
			this.pnlPayments.Controls.Add(this.grdPayments);
			this.pnlPayments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPayments.Location = new System.Drawing.Point(0, 0);
			this.pnlPayments.Name = "pnlPayments";
			this.pnlPayments.Size = new System.Drawing.Size(770, 395);
			this.pnlPayments.TabIndex = 0;
			this.pnlPayments.Text = "Payments";
			//
			// grdPayments
			//
			this.grdPayments.CanMerge = false;
			this.grdPayments.ChildGrids = new DbGrid[] {};
			this.grdPayments.DbColumns.AddRange(
				new GridColumnData[]
				{
					new GridColumnData
					(
						 fieldName: "PAYMENT_ID",
						 caption: "Payment",
						 fillSql: new String[] { "SELECT ", "pay.id,", "pay.code, ", "COALESCE(lolp.description, lslp.description, pay.description) ", "FROM ", "payments pay", "LEFT JOIN lan_payments lolp ON (lolp.field_name = 'DESCRIPTION' AND lolp.language_id = !!CurrentLanguageID AND lolp.parent_id = pay.id)", "LEFT JOIN lan_payments lslp ON (lslp.field_name = 'DESCRIPTION' AND lslp.language_id = !!MainLanguageID AND lslp.parent_id = pay.id)",  "WHERE 1=1", "ORDER BY pay.code" },
						 searchMode: DbSearchMode.Equal,
						 comboItems: null,
						 emptyValueText: "All pricelevels",
						 color: System.Drawing.Color.Transparent
					),
					new GridColumnData
					(
						 fieldName: "AMOUNT",
						 caption: "Amount",
						 fillSql: null,
						 searchMode: DbSearchMode.Equal,
						 comboItems: null,
						 emptyValueText: "",
						 color: System.Drawing.Color.Transparent
					),
					new GridColumnData
					(
						 fieldName: "VOUCHER_ID",
						 caption: "Voucher",
						 fillSql: new String[] { "SELECT ", "v.id,", "v.code,", "COALESCE(lolv.description, lslv.description, v.description)", "FROM vouchers v ", "LEFT JOIN lan_vouchers lolv ON (lolv.field_name = 'DESCRIPTION' AND lolv.language_id = !!CurrentLanguageID AND lolv.parent_id = v.id)", "LEFT JOIN lan_vouchers lslv ON (lslv.field_name = 'DESCRIPTION' AND lslv.language_id = !!MainLanguageID AND lslv.parent_id = v.id)", "WHERE 1=1 " ,"ORDER BY v.code" },
						 searchMode: DbSearchMode.Equal,
						 comboItems: null,
						 emptyValueText: "",
						 color: System.Drawing.Color.Transparent
					),
					new GridColumnData
					(
						 fieldName: "CREDIT_CARD_ID",
						 caption: "Cred.card",
						 fillSql: new String[] { "SELECT cc.id, cc.code, cc.description ", "FROM credit_cards cc", "ORDER BY cc.code" },
						 searchMode: DbSearchMode.Equal,
						 comboItems: null,
						 emptyValueText: "",
						 color: System.Drawing.Color.Transparent
					),
					new GridColumnData
					(
						 fieldName: "CURRENCY_ID",
						 caption: "Currency",
						 fillSql: new String[] { "SELECT cu.id, cu.code", "FROM currencies cu", "ORDER BY cu.code" },
						 searchMode: DbSearchMode.Equal,
						 comboItems: null,
						 emptyValueText: "",
						 color: System.Drawing.Color.Transparent,
						 sortMode: DbSortMode.Default
					),
					new GridColumnData
					(
						 fieldName: "CURRENCY_AMOUNT",
						 caption: "Curr.Amount",
						 fillSql: null,
						 searchMode: DbSearchMode.None,
						 comboItems: null,
						 emptyValueText: "",
						 color: System.Drawing.Color.Red
					),
				new GridColumnData
					(
						 fieldName: "IS_PREPAYMENT",
						 caption: "Is Prepayment",
						 fillSql: null,
						 searchMode: DbSearchMode.None,
						 comboItems: null,
						 emptyValueText: "",
						 color: System.Drawing.Color.Transparent
					),
					new GridColumnData
					(
						 fieldName: "CREDIT_CARD_NUM",
						 caption: "Cred.card.num.",
						 fillSql: null,
						 searchMode: DbSearchMode.Like,
						 comboItems: null,
						 emptyValueText: "",
						 color: System.Drawing.Color.Red
					),
					new GridColumnData
					(
						 fieldName: "CREDIT_CARD_AUTHORIZATION_NUM",
						 caption: "Cred.card.auth.",
						 fillSql: null,
						 searchMode: DbSearchMode.Like,
						 comboItems: null,
						 emptyValueText: "",
						 color: System.Drawing.Color.Red
					),
					new GridColumnData
					(
						 fieldName: "DIGITAL_PAYMENT_ID",
						 caption: "Digital payment",
						 fillSql: new String[] { "SELECT dp.id, dp.code", "FROM digital_payments dp", "ORDER BY dp.code" },
						 searchMode: DbSearchMode.Equal,
						 comboItems: null,
						 emptyValueText: "",
						 color: System.Drawing.Color.Transparent,
						 sortMode: DbSortMode.Default
					),
					new GridColumnData
					(
						 fieldName: "DIGITAL_AUTHORIZATION_NUM",
						 caption: "Dig.pay.auth.",
						 fillSql: null,
						 searchMode: DbSearchMode.Like,
						 comboItems: null,
						 emptyValueText: "",
						 color: System.Drawing.Color.Red
					),
					new GridColumnData
					(
						 fieldName: "IS_VAT_EXEMPTED",
						 caption: "Is VAT exempted",
						 searchMode: DbSearchMode.None,
						 columnModes: (new ColumnModes()),
						 sqlPrefix: new String[] { "pay.is_vat_exempted" },
						 color: System.Drawing.Color.Red,
						 fieldType: GridColumnFieldTypes.Bool,
						 innerJoinSql: true
					)
				}
			);
			this.grdPayments.DbController = this.dbController;
			this.grdPayments.DbTableName = "TRANS_PAYMENTS";
			this.grdPayments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdPayments.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdPayments.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdPayments.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdPayments.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdPayments.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdPayments.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdPayments.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdPayments.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdPayments.ForeignKeyField = "TRANSACTION_ID";
			this.grdPayments.Location = new System.Drawing.Point(2, 23);
			this.grdPayments.MainView = this.vwPayments;
			this.grdPayments.Name = "grdPayments";
			this.grdPayments.OrderBy = "hash_code";
			this.grdPayments.PrimaryKeyField = "HASH_CODE";
			this.grdPayments.Size = new System.Drawing.Size(766, 370);
			this.grdPayments.TabIndex = 0;
			this.grdPayments.UseEmbeddedNavigator = true;
			this.grdPayments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPayments});
			//
			// vwPayments
			//
			this.vwPayments.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.vwPayments.GridControl = this.grdPayments;
			this.vwPayments.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
			this.vwPayments.Name = "vwPayments";
			this.vwPayments.OptionsBehavior.Editable = false;
			this.vwPayments.OptionsCustomization.AllowFilter = false;
			this.vwPayments.OptionsCustomization.AllowGroup = false;
			this.vwPayments.OptionsCustomization.AllowSort = false;
			this.vwPayments.OptionsMenu.EnableColumnMenu = false;
			this.vwPayments.OptionsMenu.EnableFooterMenu = false;
			this.vwPayments.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwPayments.OptionsView.EnableAppearanceEvenRow = true;
			this.vwPayments.OptionsView.EnableAppearanceOddRow = true;
			this.vwPayments.OptionsView.ShowGroupPanel = false;
			//
			// tabArticlesDiscounts
			//
			this.tabArticlesDiscounts.AutoScroll = true;
			this.tabArticlesDiscounts.AutoScrollMargin = new System.Drawing.Size(15, 15);
			this.tabArticlesDiscounts.Controls.Add(this.pnlBackArticles);
			this.tabArticlesDiscounts.Name = "tabArticlesDiscounts";
			this.tabArticlesDiscounts.Size = new System.Drawing.Size(791, 416);
			this.tabArticlesDiscounts.Text = "Articles and Discounts";
			//
			// pnlBackArticles
			//
			this.pnlBackArticles.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlBackArticles.Controls.Add(this.pnlTransPromotions);
			this.pnlBackArticles.Controls.Add(this.pnlTransDiscounts);
			this.pnlBackArticles.Controls.Add(this.pnlTransArticles);
			this.pnlBackArticles.Location = new System.Drawing.Point(0, 0);
			this.pnlBackArticles.MinimumSize = new System.Drawing.Size(770, 385);
			this.pnlBackArticles.Name = "pnlBackArticles";
			this.pnlBackArticles.Size = new System.Drawing.Size(770, 395);
			this.pnlBackArticles.TabIndex = 0;
			//
			// pnlTransPromotions
			//
			this.pnlTransPromotions.Controls.Add(this.grdPromotions);
			this.pnlTransPromotions.Location = new System.Drawing.Point(354, 254);
			this.pnlTransPromotions.Name = "pnlTransPromotions";
			this.pnlTransPromotions.Size = new System.Drawing.Size(401, 138);
			this.pnlTransPromotions.TabIndex = 2;
			this.pnlTransPromotions.Text = "Promotions";
			//
			// grdPromotions
			//
			this.grdPromotions.CanMerge = false;
			this.grdPromotions.ChildGrids = new DbGrid[] {};
			this.grdPromotions.DbColumns.AddRange(
				new GridColumnData[]
				{
					new GridColumnData
					(
						fieldName: "PROMOTION_ID",
						caption: "Promotion",
						fillSql: new String[] { "SELECT ", "promo.id,", "promo.code,", "COALESCE(lolp.description, lslp.description, promo.description)", "FROM promotions promo", "LEFT JOIN lan_promotions lolp ON (lolp.field_name = 'DESCRIPTION' AND lolp.language_id = !!CurrentLanguageID AND lolp.parent_id = promo.id)", "LEFT JOIN lan_promotions lslp ON (lslp.field_name = 'DESCRIPTION' AND lslp.language_id = !!MainLanguageID AND lslp.parent_id = promo.id)", "WHERE 1=1", "ORDER BY promo.code" },
						searchMode: DbSearchMode.Equal,
						color: System.Drawing.Color.Transparent,
						sortMode: DbSortMode.Default
					),
					new GridColumnData
					(
						fieldName: "QUANTITY",
						caption: "Quantity",
						searchMode: DbSearchMode.None,
						color: System.Drawing.Color.Red
					),
					new GridColumnData
					(
						fieldName: "AMOUNT",
						caption: "Amount",
						searchMode: DbSearchMode.Equal,
						emptyValueText: "",
						color: System.Drawing.Color.Transparent
					),					
					new GridColumnData
					(
						fieldName: "ACTIVATION_BARCODE",
						caption: "Barcode",
						searchMode: DbSearchMode.Equal,
						emptyValueText: "",
						color: System.Drawing.Color.Transparent
					)
				}
			);
			this.grdPromotions.DbController = this.dbController;
			this.grdPromotions.DbTableName = "TRANS_PROMOTIONS";
			this.grdPromotions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdPromotions.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdPromotions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdPromotions.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdPromotions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdPromotions.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdPromotions.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdPromotions.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdPromotions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdPromotions.ForeignKeyField = "TRANSACTION_ID";
			this.grdPromotions.Location = new System.Drawing.Point(2, 23);
			this.grdPromotions.MainView = this.vwPromotions;
			this.grdPromotions.Name = "grdPromotions";
			this.grdPromotions.OrderBy = "hash_code";
			this.grdPromotions.PrimaryKeyField = "HASH_CODE";
			this.grdPromotions.Size = new System.Drawing.Size(397, 113);
			this.grdPromotions.TabIndex = 0;
			this.grdPromotions.UseEmbeddedNavigator = true;
			this.grdPromotions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotions});
			//
			// vwPromotions
			//
			this.vwPromotions.GridControl = this.grdPromotions;
			this.vwPromotions.Name = "vwPromotions";
			this.vwPromotions.OptionsBehavior.Editable = false;
			this.vwPromotions.OptionsCustomization.AllowFilter = false;
			this.vwPromotions.OptionsCustomization.AllowGroup = false;
			this.vwPromotions.OptionsCustomization.AllowSort = false;
			this.vwPromotions.OptionsMenu.EnableColumnMenu = false;
			this.vwPromotions.OptionsMenu.EnableFooterMenu = false;
			this.vwPromotions.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwPromotions.OptionsView.EnableAppearanceEvenRow = true;
			this.vwPromotions.OptionsView.EnableAppearanceOddRow = true;
			this.vwPromotions.OptionsView.ShowGroupPanel = false;
			//
			// pnlTransDiscounts
			//
			this.pnlTransDiscounts.Controls.Add(this.grdDiscounts);
			this.pnlTransDiscounts.Location = new System.Drawing.Point(8, 254);
			this.pnlTransDiscounts.Name = "pnlTransDiscounts";
			this.pnlTransDiscounts.Size = new System.Drawing.Size(340, 138);
			this.pnlTransDiscounts.TabIndex = 1;
			this.pnlTransDiscounts.Text = "Discounts";
			//
			// grdDiscounts
			//
			this.grdDiscounts.CanMerge = false;
			this.grdDiscounts.ChildGrids = new DbGrid[] {};
			this.grdDiscounts.DbColumns.AddRange(
				new GridColumnData[]
				{
					new GridColumnData
					(
						fieldName: "DISCOUNT_ID",
						caption: "Discount",
						fillSql: new String[] { "SELECT ", "discounts.id,", "discounts.code,", "COALESCE(lold.description, lsld.description, discounts.description)", "FROM discounts", "LEFT JOIN lan_discounts lold ON (lold.field_name = 'DESCRIPTION' AND lold.language_id = !!CurrentLanguageID AND lold.parent_id = discounts.id)", "LEFT JOIN lan_discounts lsld ON (lsld.field_name = 'DESCRIPTION' AND lsld.language_id = !!MainLanguageID AND lsld.parent_id = discounts.id)", "WHERE 1 = 1", "ORDER BY discounts.code" },
						searchMode: DbSearchMode.Equal,
						color: System.Drawing.Color.Transparent,
						sortMode: DbSortMode.Default
					),
					new GridColumnData
					(
						fieldName: "AMOUNT",
						caption: "Amount",
						searchMode: DbSearchMode.Equal,
						color: System.Drawing.Color.Transparent
					),
					new GridColumnData
					(
						fieldName: "PROMOTION_ID",
						caption: "Promotion",
						fillSql: new String[] { "SELECT ", "p.id,", "p.code,", "COALESCE(lolp.description, lslp.description, p.description)", "FROM promotions p", "LEFT JOIN lan_promotions lolp ON (lolp.field_name = 'DESCRIPTION' AND lolp.language_id = !!CurrentLanguageID AND lolp.parent_id = p.id)", "LEFT JOIN lan_promotions lslp ON (lslp.field_name = 'DESCRIPTION' AND lslp.language_id = !!MainLanguageID AND lslp.parent_id = p.id)", "WHERE 1=1", "ORDER BY p.code" },
						searchMode: DbSearchMode.None,
						color: System.Drawing.Color.Red,
						sortMode: DbSortMode.Default
					)
				}
			);
			this.grdDiscounts.DbController = this.dbController;
			this.grdDiscounts.DbTableName = "TRANS_DISCOUNTS";
			this.grdDiscounts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdDiscounts.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdDiscounts.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdDiscounts.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdDiscounts.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdDiscounts.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdDiscounts.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdDiscounts.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdDiscounts.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdDiscounts.ForeignKeyField = "TRANSACTION_ID";
			this.grdDiscounts.Location = new System.Drawing.Point(2, 23);
			this.grdDiscounts.MainView = this.vwDiscounts;
			this.grdDiscounts.Name = "grdDiscounts";
			this.grdDiscounts.OrderBy = "hash_code";
			this.grdDiscounts.PrimaryKeyField = "HASH_CODE";
			this.grdDiscounts.Size = new System.Drawing.Size(336, 113);
			this.grdDiscounts.TabIndex = 0;
			this.grdDiscounts.UseEmbeddedNavigator = true;
			this.grdDiscounts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDiscounts});
			//
			// vwDiscounts
			//
			this.vwDiscounts.GridControl = this.grdDiscounts;
			this.vwDiscounts.Name = "vwDiscounts";
			this.vwDiscounts.OptionsBehavior.Editable = false;
			this.vwDiscounts.OptionsCustomization.AllowFilter = false;
			this.vwDiscounts.OptionsCustomization.AllowGroup = false;
			this.vwDiscounts.OptionsCustomization.AllowSort = false;
			this.vwDiscounts.OptionsMenu.EnableColumnMenu = false;
			this.vwDiscounts.OptionsMenu.EnableFooterMenu = false;
			this.vwDiscounts.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwDiscounts.OptionsView.EnableAppearanceEvenRow = true;
			this.vwDiscounts.OptionsView.EnableAppearanceOddRow = true;
			this.vwDiscounts.OptionsView.ShowGroupPanel = false;
			//
			// pnlTransArticles
			//
			this.pnlTransArticles.Controls.Add(this.grdArticles);
			this.pnlTransArticles.Controls.Add(this.edService);
			this.pnlTransArticles.Controls.Add(this.lblService);
			this.pnlTransArticles.Location = new System.Drawing.Point(8, 13);
			this.pnlTransArticles.Name = "pnlTransArticles";
			this.pnlTransArticles.Size = new System.Drawing.Size(747, 231);
			this.pnlTransArticles.TabIndex = 0;
			this.pnlTransArticles.Text = "Articles";
			//
			// grdArticles
			//
			this.grdArticles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.grdArticles.CanMerge = false;
			this.grdArticles.ChildGrids = new DbGrid[] {};
			this.grdArticles.DbColumns.AddRange(
				new GridColumnData[]
				{
					new GridColumnData
					(
						fieldName: "ARTICLE_ID",
						caption: "Article",
						fillSql: new String[] { "SELECT ", "a.id,", "a.code, ", "COALESCE(lolart.description, losart.description, lslart.description, lssart.description, a.description, a.short_description) AS description",
							"FROM articles a  ", 
							  "LEFT JOIN lan_articles lolart ON (lolart.field_name = 'DESCRIPTION'  AND lolart.language_id = !!CurrentLanguageID AND lolart.parent_id = a.id)", 
							  "LEFT JOIN lan_articles losart ON (losart.field_name = 'SHORT_DESCRIPTION'  AND losart.language_id = !!CurrentLanguageID AND losart.parent_id = a.id)", 
							  "LEFT JOIN lan_articles lslart ON (lslart.field_name = 'DESCRIPTION'  AND lslart.language_id = !!MainLanguageID AND lslart.parent_id = a.id)",
							  "LEFT JOIN lan_articles lssart ON (lssart.field_name = 'SHORT_DESCRIPTION'  AND lssart.language_id = !!MainLanguageID AND lssart.parent_id = a.id)",
							"WHERE 1=1", "ORDER BY a.code" },
						searchMode: DbSearchMode.Equal,
						columnWidth: 10023,
						color: System.Drawing.Color.Transparent,
						sortMode: DbSortMode.Default
					), // ARTICLE_ID
					new GridColumnData
					(
						fieldName: "QTY_WEIGHT",
						caption: "Quantity",
						searchMode: DbSearchMode.Equal,
						color: System.Drawing.Color.Transparent
					),
					new GridColumnData
					(
                        fieldName: "PRICE",
                        caption: "Price", 
						searchMode: DbSearchMode.Equal,
						emptyValueText: "",
						color: System.Drawing.Color.Transparent
					),
					new GridColumnData
					(
						fieldName: "DISCOUNT",
						caption: "Discount",
						searchMode: DbSearchMode.None,
						color: System.Drawing.Color.Red
					), // DISCOUNT
					new GridColumnData
					(
						fieldName: "PROMOTION_DISCOUNT",
						caption: "Promotion",
						searchMode: DbSearchMode.None,
						color: System.Drawing.Color.Red
					), // PROMOTION_DISCOUNT
					new GridColumnData	
					(
						fieldName: "VAT_PERCENT",
						caption: "Vat %",
						searchMode: DbSearchMode.None,
						color: System.Drawing.Color.Transparent
					),
					new GridColumnData
					(
						fieldName: "CONCEPT_STORE_ID",
						caption: "Concept Store",
						fillSql: new String[] { "SELECT CS.id, CS.code||' '||CS.description", "FROM concept_stores CS", "ORDER BY CS.code" },
						searchMode: DbSearchMode.None,
						color: System.Drawing.Color.Transparent,
						sortMode: DbSortMode.Default
					),
					new GridColumnData
					(
						fieldName: "MENU_ID",
						caption: "Menu",
						fillSql: new String[] { "SELECT ", "m.id,", "m.code,", "COALESCE(lolm.description, lslm.description, m.description) ", "FROM menus m ", "LEFT JOIN lan_menus lolm ON (lolm.field_name = 'DESCRIPTION' AND lolm.language_id = !!CurrentLanguageID AND lolm.parent_id = m.id)", "LEFT JOIN lan_menus lslm ON (lslm.field_name = 'DESCRIPTION' AND lslm.language_id = !!MainLanguageID AND lslm.parent_id = m.id)", "WHERE 1=1", "ORDER BY m.code" },
						searchMode: DbSearchMode.None,
						emptyValueText: "",
						color: System.Drawing.Color.Transparent,
						sortMode: DbSortMode.Default
					),
					new GridColumnData
					(
						fieldName: "UOM_ID",
						caption: "UOM",
						fillSql: new String[] { "SELECT uom.id, uom.description", "FROM uom_units uom" },
						searchMode: DbSearchMode.None,
						color: System.Drawing.Color.Transparent
					),
					new GridColumnData
					(
						fieldName: "PRICELEVEL_ID",
						caption: "Pricelevel",
						fillSql: new String[] { "SELECT ", "pl.id,", "pl.code,", "COALESCE(lolpl.description, lslpl.description, pl.description) ", "FROM pricelevels pl", "LEFT JOIN lan_pricelevels lolpl ON (lolpl.field_name = 'DESCRIPTION' AND lolpl.language_id = !!CurrentLanguageID AND lolpl.parent_id = pl.id)", "LEFT JOIN lan_pricelevels lslpl ON (lslpl.field_name = 'DESCRIPTION' AND lslpl.language_id = !!MainLanguageID AND lslpl.parent_id = pl.id)", "WHERE 1=1", "ORDER BY pl.code" },
						searchMode: DbSearchMode.None,
						emptyValueText: "Default",
						color: System.Drawing.Color.Red,
						sortMode: DbSortMode.Default
					),
					new GridColumnData
					(
						fieldName: "DELETE_OPERATOR_ID", 
						caption: "Deleted",
						searchMode: DbSearchMode.None,
						columnModes: ColumnModes.Normal, 
						sqlPrefix: new String[] { "CAST ((case when delete_operator_id is null",
						"then '0' else '1' end)",
						"as varchar(1)) delete_operator_id" }, 
						color: System.Drawing.Color.Coral 
					),
					new GridColumnData
					(
						fieldName: "CAUSAL_OPERATOR_ID", 
						caption: "Off.Disc.",
						searchMode: DbSearchMode.None,
						columnModes: ColumnModes.Normal, 
						sqlPrefix: new String[] { "CAST ((case when causal_operator_id is null",
						"then '0' else '1' end)",
						"as varchar(1)) causal_operator_id" },
						color: System.Drawing.Color.SandyBrown 
					),
					new GridColumnData
					(
						fieldName: "VAT_EXEMPT", 
						caption: "VAT Exempt",
						searchMode: DbSearchMode.None,
						sqlPrefix: new String[] { resources.GetString("grdArticles.DbColumns") },
						color: System.Drawing.Color.DarkOrange
					),
					new GridColumnData
					(
						fieldName: "SERVICE",
						caption: "Service (hidden)",
						searchMode: DbSearchMode.None,
						columnModes: ColumnModes.Hidden,
						color: System.Drawing.Color.Red
					),
					new GridColumnData
					(
						fieldName: "ARTICLE_INPUT_MODE",
						caption: "Article input mode",
						fillSql: null,
						searchMode: DbSearchMode.None,
						comboItems: new ComboItem[]
							{
								new ComboItem(0, "Scale"),
								new ComboItem(1, "Manual"),
								new ComboItem(2, "Barcode"),
								new ComboItem(3, "Barcode weight"),
							},
						color: System.Drawing.Color.Red
					)
				}
			);
			this.grdArticles.DbController = this.dbController;
			this.grdArticles.DbTableName = "TRANS_ARTICLES";
			this.grdArticles.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdArticles.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdArticles.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdArticles.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdArticles.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdArticles.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdArticles.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdArticles.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdArticles.ForeignKeyField = "TRANSACTION_ID";
			this.grdArticles.Location = new System.Drawing.Point(5, 20);
			this.grdArticles.MainView = this.vwArticles;
			this.grdArticles.Name = "grdArticles";
			this.grdArticles.OrderBy = "hash_code";
			this.grdArticles.PrimaryKeyField = "HASH_CODE";
			this.grdArticles.Size = new System.Drawing.Size(737, 180);
			this.grdArticles.TabIndex = 0;
			this.grdArticles.UseEmbeddedNavigator = true;
			this.grdArticles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwArticles});
			//
			// vwArticles
			//
			this.vwArticles.GridControl = this.grdArticles;
			this.vwArticles.Name = "vwArticles";
			this.vwArticles.OptionsBehavior.Editable = false;
			this.vwArticles.OptionsCustomization.AllowFilter = false;
			this.vwArticles.OptionsCustomization.AllowGroup = false;
			this.vwArticles.OptionsCustomization.AllowSort = false;
			this.vwArticles.OptionsMenu.EnableColumnMenu = false;
			this.vwArticles.OptionsMenu.EnableFooterMenu = false;
			this.vwArticles.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwArticles.OptionsView.EnableAppearanceEvenRow = true;
			this.vwArticles.OptionsView.EnableAppearanceOddRow = true;
			this.vwArticles.OptionsView.ShowGroupPanel = false;
			this.vwArticles.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.vwArticles_CustomColumnDisplayText);
			//
			// edService
			//
			this.edService.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.edService.DbController = null;
			this.edService.DbFieldName = null;
			this.edService.DefaultValue = "0";
			this.edService.Location = new System.Drawing.Point(642, 206);
			this.edService.Name = "edService";
			this.edService.Size = new System.Drawing.Size(100, 20);
			this.edService.TabIndex = 2;
			//
			// lblService
			//
			this.lblService.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.lblService.Appearance.Options.UseTextOptions = true;
			this.lblService.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblService.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblService.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblService.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblService.Location = new System.Drawing.Point(504, 203);
			this.lblService.Name = "lblService";
			this.lblService.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblService.Size = new System.Drawing.Size(132, 26);
			this.lblService.TabIndex = 1;
			this.lblService.Text = "Total service";
			this.lblService.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// tabCustomer
			//
			this.tabCustomer.AutoScroll = true;
			this.tabCustomer.AutoScrollMargin = new System.Drawing.Size(15, 15);
			this.tabCustomer.Controls.Add(this.pnlBackCustomerInfo);
			this.tabCustomer.Name = "tabCustomer";
			this.tabCustomer.Size = new System.Drawing.Size(499, 393);
			this.tabCustomer.Text = "Customer info";
			//
			// pnlBackCustomerInfo
			//
			this.pnlBackCustomerInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlBackCustomerInfo.Controls.Add(this.pnlSubsidy);
			this.pnlBackCustomerInfo.Controls.Add(this.pnlFiscalData);
			this.pnlBackCustomerInfo.Controls.Add(this.pnlPrepayment);
			this.pnlBackCustomerInfo.Controls.Add(this.pnlCustomer);
			this.pnlBackCustomerInfo.Location = new System.Drawing.Point(0, 0);
			this.pnlBackCustomerInfo.MinimumSize = new System.Drawing.Size(770, 385);
			this.pnlBackCustomerInfo.Name = "pnlBackCustomerInfo";
			this.pnlBackCustomerInfo.Size = new System.Drawing.Size(770, 395);
			this.pnlBackCustomerInfo.TabIndex = 0;
			//
			// pnlSubsidy
			//
			this.pnlSubsidy.Controls.Add(this.lblSubsidy);
			this.pnlSubsidy.Controls.Add(this.edNumSubsidies);
			this.pnlSubsidy.Controls.Add(this.lblNumSubsidies);
			this.pnlSubsidy.Controls.Add(this.cbSubsidy);
			this.pnlSubsidy.Controls.Add(this.edSubsidyAmount);
			this.pnlSubsidy.Controls.Add(this.lblSubsidyAmount);
			this.pnlSubsidy.Controls.Add(this.edFixedShare);
			this.pnlSubsidy.Controls.Add(this.lblFixedShare);
			this.pnlSubsidy.Location = new System.Drawing.Point(365, 10);
			this.pnlSubsidy.Name = "pnlSubsidy";
			this.pnlSubsidy.Size = new System.Drawing.Size(375, 205);
			this.pnlSubsidy.TabIndex = 1;
			this.pnlSubsidy.Text = "Subsidy";
			//
			// lblSubsidy
			//
			this.lblSubsidy.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblSubsidy.Appearance.Options.UseBackColor = true;
			this.lblSubsidy.Appearance.Options.UseTextOptions = true;
			this.lblSubsidy.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblSubsidy.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblSubsidy.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblSubsidy.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblSubsidy.Location = new System.Drawing.Point(15, 27);
			this.lblSubsidy.Name = "lblSubsidy";
			this.lblSubsidy.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblSubsidy.Size = new System.Drawing.Size(104, 26);
			this.lblSubsidy.TabIndex = 0;
			this.lblSubsidy.Text = "Subsidy";
			this.lblSubsidy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// edNumSubsidies
			//
			this.edNumSubsidies.DbController = null;
			this.edNumSubsidies.DbFieldName = "NUM_SUBSIDIES";
			this.edNumSubsidies.EditValue = "";
			this.edNumSubsidies.LabelControl = this.lblNumSubsidies;
			this.edNumSubsidies.Location = new System.Drawing.Point(125, 60);
			this.edNumSubsidies.Name = "edNumSubsidies";
			this.edNumSubsidies.Properties.Appearance.Options.UseTextOptions = true;
			this.edNumSubsidies.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edNumSubsidies.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edNumSubsidies.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edNumSubsidies.Size = new System.Drawing.Size(115, 20);
			this.edNumSubsidies.TabIndex = 3;
			//
			// lblNumSubsidies
			//
			this.lblNumSubsidies.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblNumSubsidies.Appearance.Options.UseBackColor = true;
			this.lblNumSubsidies.Appearance.Options.UseTextOptions = true;
			this.lblNumSubsidies.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblNumSubsidies.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblNumSubsidies.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblNumSubsidies.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblNumSubsidies.Location = new System.Drawing.Point(15, 57);
			this.lblNumSubsidies.Name = "lblNumSubsidies";
			this.lblNumSubsidies.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblNumSubsidies.Size = new System.Drawing.Size(104, 26);
			this.lblNumSubsidies.TabIndex = 2;
			this.lblNumSubsidies.Text = "Passages";
			this.lblNumSubsidies.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cbSubsidy
			//
			this.cbSubsidy.ComboFillSql = new String[] { "SELECT ", "s.id,", "s.code,", "COALESCE(lolsub.description, lslsub.description, s.description),  (CASE WHEN is_valid = 0 THEN 1 ELSE 0 END) readonly", "FROM subsidies s ", "LEFT JOIN lan_subsidies lolsub ON (lolsub.field_name = 'DESCRIPTION' AND lolsub.language_id = !!CurrentLanguageID AND lolsub.parent_id = s.id)", "LEFT JOIN lan_subsidies lslsub ON (lslsub.field_name = 'DESCRIPTION' AND lslsub.language_id = !!MainLanguageID AND lslsub.parent_id = s.id)", "WHERE 1=1", "ORDER BY s.code" };
			this.cbSubsidy.DbController = null;
			this.cbSubsidy.DbFieldName = "SUBSIDY_ID";
			this.cbSubsidy.EditWidth = 50;
			this.cbSubsidy.LabelControl = this.lblSubsidy;
			this.cbSubsidy.Location = new System.Drawing.Point(125, 30);
			this.cbSubsidy.Name = "cbSubsidy";
			this.cbSubsidy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbSubsidy.SearchColumnNames = new String[] { "Code", "Description" };
			this.cbSubsidy.SearchMode = DbSearchMode.Equal;
			this.cbSubsidy.Size = new System.Drawing.Size(240, 20);
			this.cbSubsidy.TabIndex = 1;
			this.cbSubsidy.ToOpenFormName = "SubsidiesForm";
			//
			// edSubsidyAmount
			//
			this.edSubsidyAmount.DbController = null;
			this.edSubsidyAmount.DbFieldName = "SUBSIDY_AMOUNT";
			this.edSubsidyAmount.EditType = TextEditEditTypes.Currency;
			this.edSubsidyAmount.EditValue = "";
			this.edSubsidyAmount.LabelControl = this.lblSubsidyAmount;
			this.edSubsidyAmount.Location = new System.Drawing.Point(125, 90);
			this.edSubsidyAmount.Name = "edSubsidyAmount";
			this.edSubsidyAmount.Properties.Appearance.Options.UseTextOptions = true;
			this.edSubsidyAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edSubsidyAmount.Properties.DisplayFormat.FormatString = "N";
			this.edSubsidyAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edSubsidyAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edSubsidyAmount.Size = new System.Drawing.Size(115, 20);
			this.edSubsidyAmount.TabIndex = 5;
			//
			// lblSubsidyAmount
			//
			this.lblSubsidyAmount.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblSubsidyAmount.Appearance.Options.UseBackColor = true;
			this.lblSubsidyAmount.Appearance.Options.UseTextOptions = true;
			this.lblSubsidyAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblSubsidyAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblSubsidyAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblSubsidyAmount.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblSubsidyAmount.Location = new System.Drawing.Point(15, 87);
			this.lblSubsidyAmount.Name = "lblSubsidyAmount";
			this.lblSubsidyAmount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblSubsidyAmount.Size = new System.Drawing.Size(104, 26);
			this.lblSubsidyAmount.TabIndex = 4;
			this.lblSubsidyAmount.Text = "Subsidized amount";
			this.lblSubsidyAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// edFixedShare
			//
			this.edFixedShare.DbController = null;
			this.edFixedShare.DbFieldName = "FIXED_SHARE";
			this.edFixedShare.EditType = TextEditEditTypes.Currency;
			this.edFixedShare.EditValue = "";
			this.edFixedShare.LabelControl = this.lblFixedShare;
			this.edFixedShare.Location = new System.Drawing.Point(125, 120);
			this.edFixedShare.Name = "edFixedShare";
			this.edFixedShare.Properties.Appearance.Options.UseTextOptions = true;
			this.edFixedShare.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edFixedShare.Properties.DisplayFormat.FormatString = "N";
			this.edFixedShare.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edFixedShare.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edFixedShare.Size = new System.Drawing.Size(115, 20);
			this.edFixedShare.TabIndex = 7;
			//
			// lblFixedShare
			//
			this.lblFixedShare.Appearance.BackColor = System.Drawing.Color.Transparent;
		}
	}
}
