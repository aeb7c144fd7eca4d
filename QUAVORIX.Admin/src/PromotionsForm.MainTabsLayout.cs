/*
 * Lays out promotion editors on several tabs, binding most controls to database columns.
 */
using System;

namespace QUAVORIX.Admin
{
	using Components;
	using DevExpress.XtraEditors;
	using System.Collections.Generic;
	using System.Windows.Forms;

	/// <summary>
	/// Form for promotions
	/// </summary>
	public partial class PromotionsForm : FormBase
	{
		/// <summary>
		/// Shop time rows nest under shop validity rows as a child grid.
		/// </summary>
		private void InitializeComponentPart2()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PromotionsForm));
			// 
			// chkApplyToSubsidizedCustomers
			// 
			this.chkApplyToSubsidizedCustomers.TabIndex = 10;
			this.chkApplyToSubsidizedCustomers.CheckedChanged += new System.EventHandler(this.chkApplyToSubsidizedCustomers_CheckedChanged);
			// 
			// chkApplyToRegisteredCustomers
			// 
			this.chkApplyToRegisteredCustomers.DbController = this.dbController;
			this.chkApplyToRegisteredCustomers.DbFieldName = "APPLY_TO_REGISTERED_CUSTOMERS";
			this.chkApplyToRegisteredCustomers.DefaultValue = true;
			this.chkApplyToRegisteredCustomers.Location = new System.Drawing.Point(17, 109);
			this.chkApplyToRegisteredCustomers.Name = "chkApplyToRegisteredCustomers";
			this.chkApplyToRegisteredCustomers.Properties.Caption = "Apply to registered customers";
			this.chkApplyToRegisteredCustomers.Size = new System.Drawing.Size(200, 20);
			this.chkApplyToRegisteredCustomers.TabIndex = 9;
			this.chkApplyToRegisteredCustomers.CheckedChanged += new System.EventHandler(this.chkApplyToRegisteredCustomers_CheckedChanged);
			// 
			// chkApplyToGenericCustomers
			// 
			this.chkApplyToGenericCustomers.DbController = this.dbController;
			this.chkApplyToGenericCustomers.DbFieldName = "APPLY_TO_GENERIC_CUSTOMERS";
			this.chkApplyToGenericCustomers.DefaultValue = true;
			this.chkApplyToGenericCustomers.Location = new System.Drawing.Point(17, 84);
			this.chkApplyToGenericCustomers.Name = "chkApplyToGenericCustomers";
			this.chkApplyToGenericCustomers.Properties.Caption = "Apply to generic customers";
			this.chkApplyToGenericCustomers.Size = new System.Drawing.Size(200, 20);
			this.chkApplyToGenericCustomers.TabIndex = 8;
			// 
			// cbActivationMode
			// 
			this.cbActivationMode.ComboFillSql = null;
			this.cbActivationMode.DbController = this.dbController;
			this.cbActivationMode.DbFieldName = "ACTIVATION_MODE";
			this.cbActivationMode.DefaultValue = 1;
			this.cbActivationMode.EditValue = "";
			this.cbActivationMode.LabelControl = this.lblActivationMode;
			this.cbActivationMode.Location = new System.Drawing.Point(136, 13);
			this.cbActivationMode.Name = "cbActivationMode";
			this.cbActivationMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbActivationMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Automatic", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Manual", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Barcode", 3, -1)});
			this.cbActivationMode.Properties.PopupSizeable = true;
			this.cbActivationMode.Size = new System.Drawing.Size(153, 20);
			this.cbActivationMode.TabIndex = 1;
			this.cbActivationMode.SelectedIndexChanged += new System.EventHandler(this.cbActivationMode_SelectedIndexChanged);
			// 
			// lblActivationMode
			// 
			this.lblActivationMode.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblActivationMode.Appearance.Options.UseBackColor = true;
			this.lblActivationMode.Appearance.Options.UseTextOptions = true;
			this.lblActivationMode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblActivationMode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblActivationMode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblActivationMode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblActivationMode.Location = new System.Drawing.Point(16, 13);
			this.lblActivationMode.Name = "lblActivationMode";
			this.lblActivationMode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblActivationMode.Size = new System.Drawing.Size(114, 26);
			this.lblActivationMode.TabIndex = 0;
			this.lblActivationMode.Text = "Activation mode";
			this.lblActivationMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabMainParameters
			// 
			this.tabMainParameters.Controls.Add(this.cbGroup);
			this.tabMainParameters.Controls.Add(this.lblGroup);
			this.tabMainParameters.Controls.Add(this.lblPrintoutNotes);
			this.tabMainParameters.Controls.Add(this.edPrintoutNotes);
			this.tabMainParameters.Controls.Add(this.medDescription);
			this.tabMainParameters.Controls.Add(this.chkIsValid);
			this.tabMainParameters.Controls.Add(this.edNotes2);
			this.tabMainParameters.Controls.Add(this.edNotes3);
			this.tabMainParameters.Controls.Add(this.edNotes1);
			this.tabMainParameters.Controls.Add(this.lblNotes);
			this.tabMainParameters.Controls.Add(this.edCode);
			this.tabMainParameters.Controls.Add(this.lblCode);
			this.tabMainParameters.Controls.Add(this.lblDescription);
			this.tabMainParameters.Name = "tabMainParameters";
			this.tabMainParameters.Size = new System.Drawing.Size(771, 579);
			this.tabMainParameters.Text = "Main definitions";
			// 
			// cbGroup
			// 
			this.cbGroup.AlphanumericSort = true;
			this.cbGroup.ComboFillSql = new string[] {
        "SELECT ",
        "g.id,",
        "g.code,",
        "COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id" +
            " = !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id" +
            " = !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
			this.cbGroup.DbController = this.dbController;
			this.cbGroup.DbFieldName = "GROUP_ID";
			this.cbGroup.EditValue = "";
			this.cbGroup.EditWidth = 80;
			this.cbGroup.LabelControl = this.lblGroup;
			this.cbGroup.Location = new System.Drawing.Point(120, 283);
			this.cbGroup.Name = "cbGroup";
			this.cbGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbGroup.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
			this.cbGroup.Size = new System.Drawing.Size(347, 20);
			this.cbGroup.TabIndex = 15;
			this.cbGroup.ToOpenFormName = "GroupsForm";
			// 
			// lblGroup
			// 
			this.lblGroup.Appearance.Options.UseTextOptions = true;
			this.lblGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblGroup.Location = new System.Drawing.Point(8, 279);
			this.lblGroup.Name = "lblGroup";
			this.lblGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblGroup.Size = new System.Drawing.Size(106, 26);
			this.lblGroup.TabIndex = 14;
			this.lblGroup.Text = "Group";
			this.lblGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPrintoutNotes
			// 
			this.lblPrintoutNotes.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblPrintoutNotes.Appearance.Options.UseBackColor = true;
			this.lblPrintoutNotes.Appearance.Options.UseTextOptions = true;
			this.lblPrintoutNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblPrintoutNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblPrintoutNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblPrintoutNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblPrintoutNotes.Location = new System.Drawing.Point(8, 179);
			this.lblPrintoutNotes.Name = "lblPrintoutNotes";
			this.lblPrintoutNotes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblPrintoutNotes.Size = new System.Drawing.Size(106, 26);
			this.lblPrintoutNotes.TabIndex = 9;
			this.lblPrintoutNotes.Text = "Printout notes";
			this.lblPrintoutNotes.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// edPrintoutNotes
			// 
			this.edPrintoutNotes.DbController = this.dbController;
			this.edPrintoutNotes.DbFieldName = "PRINTOUT_NOTES";
			this.edPrintoutNotes.EditValue = "";
			this.edPrintoutNotes.Location = new System.Drawing.Point(120, 179);
			this.edPrintoutNotes.MaxLineLength = null;
			this.edPrintoutNotes.Name = "edPrintoutNotes";
			this.edPrintoutNotes.Size = new System.Drawing.Size(626, 98);
			this.edPrintoutNotes.TabIndex = 10;
			// 
			// medDescription
			// 
			this.medDescription.DbController = this.dbController;
			this.medDescription.DbFieldName = "DESCRIPTION";
			this.medDescription.EditValue = "";
			this.medDescription.LabelControl = this.lblDescription;
			this.medDescription.Location = new System.Drawing.Point(120, 43);
			this.medDescription.Name = "medDescription";
			this.medDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.medDescription.Size = new System.Drawing.Size(347, 20);
			this.medDescription.TabIndex = 4;
			// 
			// lblDescription
			// 
			this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblDescription.Appearance.Options.UseBackColor = true;
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDescription.Location = new System.Drawing.Point(8, 40);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(106, 26);
			this.lblDescription.TabIndex = 3;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkIsValid
			// 
			this.chkIsValid.DbController = this.dbController;
			this.chkIsValid.DbFieldName = "IS_VALID";
			this.chkIsValid.DefaultValue = true;
			this.chkIsValid.Location = new System.Drawing.Point(305, 13);
			this.chkIsValid.Name = "chkIsValid";
			this.chkIsValid.Properties.Caption = "Promotion valid";
			this.chkIsValid.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
			this.chkIsValid.Size = new System.Drawing.Size(176, 20);
			this.chkIsValid.TabIndex = 2;
			// 
			// edNotes2
			// 
			this.edNotes2.DbController = this.dbController;
			this.edNotes2.DbFieldName = "NOTES2";
			this.edNotes2.LabelControl = this.lblNotes;
			this.edNotes2.Location = new System.Drawing.Point(120, 103);
			this.edNotes2.Name = "edNotes2";
			this.edNotes2.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edNotes2.Size = new System.Drawing.Size(347, 20);
			this.edNotes2.TabIndex = 7;
			// 
			// lblNotes
			// 
			this.lblNotes.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblNotes.Appearance.Options.UseBackColor = true;
			this.lblNotes.Appearance.Options.UseTextOptions = true;
			this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblNotes.Location = new System.Drawing.Point(8, 78);
			this.lblNotes.Name = "lblNotes";
			this.lblNotes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblNotes.Size = new System.Drawing.Size(106, 26);
			this.lblNotes.TabIndex = 5;
			this.lblNotes.Text = "Notes";
			this.lblNotes.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// edNotes3
			// 
			this.edNotes3.DbController = this.dbController;
			this.edNotes3.DbFieldName = "NOTES3";
			this.edNotes3.LabelControl = this.lblNotes;
			this.edNotes3.Location = new System.Drawing.Point(120, 129);
			this.edNotes3.Name = "edNotes3";
			this.edNotes3.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edNotes3.Size = new System.Drawing.Size(347, 20);
			this.edNotes3.TabIndex = 8;
			// 
			// edNotes1
			// 
			this.edNotes1.DbController = this.dbController;
			this.edNotes1.DbFieldName = "NOTES1";
			this.edNotes1.LabelControl = this.lblNotes;
			this.edNotes1.Location = new System.Drawing.Point(120, 78);
			this.edNotes1.Name = "edNotes1";
			this.edNotes1.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edNotes1.Size = new System.Drawing.Size(347, 20);
			this.edNotes1.TabIndex = 6;
			// 
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(120, 13);
			this.edCode.Name = "edCode";
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edCode.Size = new System.Drawing.Size(160, 20);
			this.edCode.TabIndex = 1;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblCode.Appearance.Options.UseBackColor = true;
			this.lblCode.Appearance.Options.UseTextOptions = true;
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCode.Location = new System.Drawing.Point(8, 13);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(106, 26);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabWhereWhen
			// 
			this.tabWhereWhen.Controls.Add(this.cbVisibilityCriteria);
			this.tabWhereWhen.Controls.Add(this.lblVisibilityCriteria);
			this.tabWhereWhen.Controls.Add(this.grdPromotionShopValidities);
			this.tabWhereWhen.Controls.Add(this.grdPromotionDayValidities);
			this.tabWhereWhen.Controls.Add(this.lblValidTo);
			this.tabWhereWhen.Controls.Add(this.edValidTo);
			this.tabWhereWhen.Controls.Add(this.lblValidFrom);
			this.tabWhereWhen.Controls.Add(this.edValidFrom);
			this.tabWhereWhen.Name = "tabWhereWhen";
			this.tabWhereWhen.Size = new System.Drawing.Size(771, 579);
			this.tabWhereWhen.Text = "Where and When";
			// 
			// cbVisibilityCriteria
			// 
			this.cbVisibilityCriteria.AlphanumericSort = true;
			this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id, ",
        "visibility_criteria.code, ",
        "visibility_criteria.description, ",
        "  !!ReadOnlyVisibilityTable ",
        "FROM visibility_criteria ",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id ",
        "WHERE ",
        "  COALESCE (vc.apply_articles, 1) = 1 ",
        "!!VisibilityTableFilter "};
			this.cbVisibilityCriteria.DbController = this.dbController;
			this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
			this.cbVisibilityCriteria.EditValue = "";
			this.cbVisibilityCriteria.EditWidth = 80;
			this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
			this.cbVisibilityCriteria.Location = new System.Drawing.Point(144, 17);
			this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
			this.cbVisibilityCriteria.Size = new System.Drawing.Size(358, 20);
			this.cbVisibilityCriteria.TabIndex = 1;
			this.cbVisibilityCriteria.ToOpenFormName = null;
			this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
			// 
			// lblVisibilityCriteria
			// 
			this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
			this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
			this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblVisibilityCriteria.Location = new System.Drawing.Point(8, 14);
			this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblVisibilityCriteria.Size = new System.Drawing.Size(130, 26);
			this.lblVisibilityCriteria.TabIndex = 0;
			this.lblVisibilityCriteria.Text = "Visibility criteria";
			this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grdPromotionShopValidities
			// 
			this.grdPromotionShopValidities.CanMerge = true;
			this.grdPromotionShopValidities.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {
        this.grdPromotionShopTimeVals};
			this.grdPromotionShopValidities.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SHOP_ID", "Override date for shop", new string[] {
                        "SELECT shops.id,shops.code, shops.description",
                        "FROM shops",
                        "!!ShopsFilter"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALID_FROM", "Valid from", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALID_TO", "Valid to", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdPromotionShopValidities.DbController = this.dbController;
			this.grdPromotionShopValidities.DbTableName = "PROMOTION_SHOP_VALIDITIES";
			this.grdPromotionShopValidities.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdPromotionShopValidities.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdPromotionShopValidities.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdPromotionShopValidities.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdPromotionShopValidities.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdPromotionShopValidities.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdPromotionShopValidities.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdPromotionShopValidities.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdPromotionShopValidities.ForeignKeyField = "PROMOTION_ID";
			this.grdPromotionShopValidities.Location = new System.Drawing.Point(8, 276);
			this.grdPromotionShopValidities.MainView = this.vwPromotionShopValidities;
			this.grdPromotionShopValidities.Name = "grdPromotionShopValidities";
			this.grdPromotionShopValidities.OrderBy = "shops.code, valid_from";
			this.grdPromotionShopValidities.Size = new System.Drawing.Size(748, 290);
			this.grdPromotionShopValidities.TabIndex = 7;
			this.grdPromotionShopValidities.UseEmbeddedNavigator = true;
			this.grdPromotionShopValidities.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionShopValidities});
			// 
			// grdPromotionShopTimeVals
			// 
			this.grdPromotionShopTimeVals.CanMerge = false;
			this.grdPromotionShopTimeVals.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdPromotionShopTimeVals.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("DAY_OF_WEEK", "Day of week", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
                new QUAVORIX.Admin.Components.ComboItem(10, "Everyday"),
                new QUAVORIX.Admin.Components.ComboItem(1, "Monday"),
                new QUAVORIX.Admin.Components.ComboItem(2, "Tuesday"),
                new QUAVORIX.Admin.Components.ComboItem(3, "Wednesday"),
                new QUAVORIX.Admin.Components.ComboItem(4, "Thursday"),
                new QUAVORIX.Admin.Components.ComboItem(5, "Friday"),
                new QUAVORIX.Admin.Components.ComboItem(6, "Saturday"),
                new QUAVORIX.Admin.Components.ComboItem(7, "Sunday"),
                new QUAVORIX.Admin.Components.ComboItem(8, "Monday/Friday"),
                new QUAVORIX.Admin.Components.ComboItem(9, "Weekend")}, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("START_TIME", "Start time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("END_TIME", "End time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdPromotionShopTimeVals.DbController = null;
			this.grdPromotionShopTimeVals.DbTableName = "PROMOTION_SHOP_TIMEVALS";
			this.grdPromotionShopTimeVals.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdPromotionShopTimeVals.ForeignKeyField = "PROMOTION_SHOP_VALIDITY_ID";
			this.grdPromotionShopTimeVals.Location = new System.Drawing.Point(0, 0);
			this.grdPromotionShopTimeVals.MainView = this.vwPromotionShopTimeVals;
			this.grdPromotionShopTimeVals.Name = "grdPromotionShopTimeVals";
			this.grdPromotionShopTimeVals.OrderBy = "day_of_week, start_time";
			this.grdPromotionShopTimeVals.Size = new System.Drawing.Size(400, 200);
			this.grdPromotionShopTimeVals.TabIndex = 0;
			this.grdPromotionShopTimeVals.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionShopTimeVals});
			// 
			// vwPromotionShopTimeVals
			// 
			this.vwPromotionShopTimeVals.GridControl = this.grdPromotionShopTimeVals;
			this.vwPromotionShopTimeVals.Name = "vwPromotionShopTimeVals";
			this.vwPromotionShopTimeVals.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwPromotionDayValidities_InitNewRow);
			// 
			// vwPromotionShopValidities
			// 
			this.vwPromotionShopValidities.GridControl = this.grdPromotionShopValidities;
			this.vwPromotionShopValidities.Name = "vwPromotionShopValidities";
			this.vwPromotionShopValidities.OptionsCustomization.AllowFilter = false;
			this.vwPromotionShopValidities.OptionsCustomization.AllowGroup = false;
			this.vwPromotionShopValidities.OptionsDetail.AllowExpandEmptyDetails = true;
			this.vwPromotionShopValidities.OptionsDetail.AllowZoomDetail = false;
			this.vwPromotionShopValidities.OptionsMenu.EnableColumnMenu = false;
			this.vwPromotionShopValidities.OptionsMenu.EnableFooterMenu = false;
			this.vwPromotionShopValidities.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwPromotionShopValidities.OptionsView.EnableAppearanceEvenRow = true;
			this.vwPromotionShopValidities.OptionsView.EnableAppearanceOddRow = true;
			this.vwPromotionShopValidities.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwPromotionShopValidities.OptionsView.ShowGroupPanel = false;
			// 
			// grdPromotionDayValidities
			// 
			this.grdPromotionDayValidities.CanMerge = true;
			this.grdPromotionDayValidities.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdPromotionDayValidities.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("DAY_OF_WEEK", "Validity day", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
                new QUAVORIX.Admin.Components.ComboItem(10, "Everyday"),
                new QUAVORIX.Admin.Components.ComboItem(1, "Monday"),
                new QUAVORIX.Admin.Components.ComboItem(2, "Tuesday"),
                new QUAVORIX.Admin.Components.ComboItem(3, "Wednesday"),
                new QUAVORIX.Admin.Components.ComboItem(4, "Thursday"),
                new QUAVORIX.Admin.Components.ComboItem(5, "Friday"),
                new QUAVORIX.Admin.Components.ComboItem(6, "Saturday"),
                new QUAVORIX.Admin.Components.ComboItem(7, "Sunday"),
                new QUAVORIX.Admin.Components.ComboItem(8, "Monday/Friday"),
                new QUAVORIX.Admin.Components.ComboItem(9, "Weekend")}, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("START_TIME", "Start time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("END_TIME", "End time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdPromotionDayValidities.DbController = this.dbController;
			this.grdPromotionDayValidities.DbTableName = "PROMOTION_TIME_VALIDITIES";
			this.grdPromotionDayValidities.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdPromotionDayValidities.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdPromotionDayValidities.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdPromotionDayValidities.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdPromotionDayValidities.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdPromotionDayValidities.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdPromotionDayValidities.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdPromotionDayValidities.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdPromotionDayValidities.ForeignKeyField = "PROMOTION_ID";
			this.grdPromotionDayValidities.Location = new System.Drawing.Point(256, 69);
			this.grdPromotionDayValidities.MainView = this.vwPromotionDayValidities;
			this.grdPromotionDayValidities.Name = "grdPromotionDayValidities";
			this.grdPromotionDayValidities.OrderBy = "day_of_week,start_time";
			this.grdPromotionDayValidities.Size = new System.Drawing.Size(500, 186);
			this.grdPromotionDayValidities.TabIndex = 6;
			this.grdPromotionDayValidities.UseEmbeddedNavigator = true;
			this.grdPromotionDayValidities.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionDayValidities});
			// 
			// vwPromotionDayValidities
			// 
			this.vwPromotionDayValidities.GridControl = this.grdPromotionDayValidities;
			this.vwPromotionDayValidities.Name = "vwPromotionDayValidities";
			this.vwPromotionDayValidities.OptionsCustomization.AllowFilter = false;
			this.vwPromotionDayValidities.OptionsCustomization.AllowGroup = false;
			this.vwPromotionDayValidities.OptionsMenu.EnableColumnMenu = false;
			this.vwPromotionDayValidities.OptionsMenu.EnableFooterMenu = false;
			this.vwPromotionDayValidities.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwPromotionDayValidities.OptionsView.EnableAppearanceEvenRow = true;
			this.vwPromotionDayValidities.OptionsView.EnableAppearanceOddRow = true;
			this.vwPromotionDayValidities.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwPromotionDayValidities.OptionsView.ShowGroupPanel = false;
			this.vwPromotionDayValidities.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwPromotionDayValidities_InitNewRow);
			// 
			// lblValidTo
			// 
			this.lblValidTo.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblValidTo.Appearance.Options.UseBackColor = true;
			this.lblValidTo.Appearance.Options.UseTextOptions = true;
			this.lblValidTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblValidTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblValidTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblValidTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblValidTo.Location = new System.Drawing.Point(8, 100);
			this.lblValidTo.Name = "lblValidTo";
			this.lblValidTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblValidTo.Size = new System.Drawing.Size(130, 26);
			this.lblValidTo.TabIndex = 4;
			this.lblValidTo.Text = "up to";
			this.lblValidTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edValidTo
			// 
			this.edValidTo.DbController = this.dbController;
			this.edValidTo.DbFieldName = "VALID_TO";
			this.edValidTo.DbValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edValidTo.EditValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edValidTo.LabelControl = this.lblValidTo;
			this.edValidTo.Location = new System.Drawing.Point(144, 103);
			this.edValidTo.Name = "edValidTo";
			this.edValidTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edValidTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edValidTo.Properties.Mask.BeepOnError = true;
			this.edValidTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.edValidTo.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edValidTo.Properties.NullDate = "";
			this.edValidTo.Size = new System.Drawing.Size(88, 20);
			this.edValidTo.TabIndex = 5;
			// 
			// lblValidFrom
			// 
			this.lblValidFrom.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblValidFrom.Appearance.Options.UseBackColor = true;
			this.lblValidFrom.Appearance.Options.UseTextOptions = true;
			this.lblValidFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblValidFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblValidFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblValidFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblValidFrom.Location = new System.Drawing.Point(8, 66);
			this.lblValidFrom.Name = "lblValidFrom";
			this.lblValidFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblValidFrom.Size = new System.Drawing.Size(130, 26);
			this.lblValidFrom.TabIndex = 2;
			this.lblValidFrom.Text = "Valid from";
			this.lblValidFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edValidFrom
			// 
			this.edValidFrom.DbController = this.dbController;
			this.edValidFrom.DbFieldName = "VALID_FROM";
			this.edValidFrom.DbValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edValidFrom.EditValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edValidFrom.LabelControl = this.lblValidFrom;
			this.edValidFrom.Location = new System.Drawing.Point(144, 69);
			this.edValidFrom.Name = "edValidFrom";
			this.edValidFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edValidFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edValidFrom.Properties.Mask.BeepOnError = true;
			this.edValidFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.edValidFrom.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edValidFrom.Properties.NullDate = "";
			this.edValidFrom.Size = new System.Drawing.Size(88, 20);
			this.edValidFrom.TabIndex = 3;
			// 
			// tabArticles
			// 
			this.tabArticles.Controls.Add(this.dbCheckEdit1);
			this.tabArticles.Controls.Add(this.chkApplyToMarkedArticles);
			this.tabArticles.Controls.Add(this.chkUseNetAmount);
			this.tabArticles.Controls.Add(this.xtcPriceLevels);
			this.tabArticles.Controls.Add(this.edApplyToDiscountedArticles);
			this.tabArticles.Controls.Add(this.edMinTransactionAmount);
			this.tabArticles.Controls.Add(this.lblMinTransactionAmount);
			this.tabArticles.Controls.Add(this.chkUseSimpleActions);
			this.tabArticles.Controls.Add(this.grdPromotionSimpleActions);
			this.tabArticles.Controls.Add(this.edSuggestedSaleRemainingArt);
			this.tabArticles.Controls.Add(this.lblSuggestedSaleRemainingArt);
			this.tabArticles.Controls.Add(this.edMinArticlesAmount);
			this.tabArticles.Controls.Add(this.lblMinArticlesAmount);
			this.tabArticles.Controls.Add(this.chkApplyToPromotedArticles);
			this.tabArticles.Controls.Add(this.chkApplyToCheaperArticles);
			this.tabArticles.Controls.Add(this.grdPromotionItemGroups);
			this.tabArticles.Name = "tabArticles";
			this.tabArticles.Size = new System.Drawing.Size(771, 579);
			this.tabArticles.Text = "Promoted items";
			// 
			// chkApplyToMarkedArticles
			// 
			this.chkApplyToMarkedArticles.DbController = this.dbController;
			this.chkApplyToMarkedArticles.DbFieldName = "APPLY_TO_MARKED_ARTICLES";
			this.chkApplyToMarkedArticles.Location = new System.Drawing.Point(16, 88);
			this.chkApplyToMarkedArticles.Name = "chkApplyToMarkedArticles";
			this.chkApplyToMarkedArticles.Properties.Caption = "Apply to marked articles";
			this.chkApplyToMarkedArticles.Size = new System.Drawing.Size(274, 20);
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			toolTipTitleItem1.Text = "Apply to marked articles:";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "Apply the promotions to the marked articles in the sale list";
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.chkApplyToMarkedArticles.SuperTip = superToolTip1;
			this.chkApplyToMarkedArticles.TabIndex = 3;
			// 
			// chkUseNetAmount
			// 
			this.chkUseNetAmount.DbController = this.dbController;
			this.chkUseNetAmount.DbFieldName = "USE_NET_AMOUNT";
			this.chkUseNetAmount.Location = new System.Drawing.Point(16, 138);
			this.chkUseNetAmount.Name = "chkUseNetAmount";
			this.chkUseNetAmount.Properties.Caption = "Use net amount";
			this.chkUseNetAmount.Size = new System.Drawing.Size(274, 20);
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			toolTipTitleItem2.Text = "Use net amount:";
			toolTipItem2.LeftIndent = 6;
			toolTipItem2.Text = resources.GetString("toolTipItem3.Text");
			superToolTip2.Items.Add(toolTipTitleItem2);
			superToolTip2.Items.Add(toolTipItem2);
			this.chkUseNetAmount.SuperTip = superToolTip2;
			this.chkUseNetAmount.TabIndex = 5;
			// 
			// xtcPriceLevels
			// 
			this.xtcPriceLevels.Location = new System.Drawing.Point(296, 93);
			this.xtcPriceLevels.Name = "xtcPriceLevels";
			this.xtcPriceLevels.SelectedTabPage = this.xtpPriceLevelSingle;
			this.xtcPriceLevels.Size = new System.Drawing.Size(455, 161);
			this.xtcPriceLevels.TabIndex = 12;
			this.xtcPriceLevels.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpPriceLevelSingle,
            this.xtpPriceLevelGroups});
			// 
			// xtpPriceLevelSingle
			// 
			this.xtpPriceLevelSingle.Controls.Add(this.grdPromotionPricelevelList);
			this.xtpPriceLevelSingle.Name = "xtpPriceLevelSingle";
			this.xtpPriceLevelSingle.Size = new System.Drawing.Size(453, 136);
			this.xtpPriceLevelSingle.Text = "Price Levels";
			// 
			// grdPromotionPricelevelList
			// 
			this.grdPromotionPricelevelList.CanMerge = false;
			this.grdPromotionPricelevelList.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdPromotionPricelevelList.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                        "SELECT ",
                        "pl.id,",
                        "pl.code,",
                        "COALESCE(lol.description, lsl.description, pl.description)",
                        "FROM pricelevels pl",
                        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = \'DESCRIPTION\' AND lol.langu" +
                            "age_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
                        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.langu" +
                            "age_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
                        "WHERE 1=1",
                        "ORDER BY pl.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdPromotionPricelevelList.DbController = this.dbController;
			this.grdPromotionPricelevelList.DbTableName = "PROMOTION_PRICELEVELS";
			this.grdPromotionPricelevelList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdPromotionPricelevelList.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdPromotionPricelevelList.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdPromotionPricelevelList.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdPromotionPricelevelList.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdPromotionPricelevelList.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdPromotionPricelevelList.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdPromotionPricelevelList.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdPromotionPricelevelList.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdPromotionPricelevelList.ForeignKeyField = "PROMOTION_ID";
			this.grdPromotionPricelevelList.Location = new System.Drawing.Point(0, 0);
			this.grdPromotionPricelevelList.MainView = this.vwPromotionPricelevelList;
			this.grdPromotionPricelevelList.Name = "grdPromotionPricelevelList";
			this.grdPromotionPricelevelList.Size = new System.Drawing.Size(453, 136);
			this.grdPromotionPricelevelList.TabIndex = 0;
			this.grdPromotionPricelevelList.UseEmbeddedNavigator = true;
		}
	}
}
