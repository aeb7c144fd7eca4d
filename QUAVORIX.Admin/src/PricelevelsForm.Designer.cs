using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public partial class PricelevelsForm : FormBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PricelevelsForm));
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            this.lblDescription = new QUAVORIXLabelControl();
            this.lblCode = new QUAVORIXLabelControl();
            this.edCode = new DbTextEdit();
            this.edNotes = new DbTextEdit();
            this.lblNotes = new QUAVORIXLabelControl();
            this.lblVat = new QUAVORIXLabelControl();
            this.cbVats = new DbComboBox();
            this.edMaxAmount = new DbTextEdit();
            this.lblCalculatedPrice = new QUAVORIXLabelControl();
            this.cbVisibilityCriteria = new DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIXLabelControl();
            this.chkGlobalPricelevel = new DbCheckEdit();
            this.chkExtendedSearch = new DevExpress.XtraEditors.CheckEdit();
            this.medDescription = new DbMultiLanguageEdit();
            this.edServicePercent = new DbTextEdit();
            this.lblServicePercent = new QUAVORIXLabelControl();
            this.lblTaxModel = new QUAVORIXLabelControl();
            this.cbTaxModel = new DbComboBox();
            this.cbGroup = new DbSearchComboBox();
            this.lblGroup = new QUAVORIXLabelControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVats.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGlobalPricelevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edServicePercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTaxModel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(582, 490);
            this.pnlControls.TabIndex = 1;
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_PRICELEVELS";
            this.dbController.DbSearchTableAlias = "PL";
            this.dbController.DbTableName = "PRICELEVELS";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "pl.id,",
        "pl.code,",
        "COALESCE(lol.description, lsl.description, pl.description),",
        "!!ReadOnlyPricelevels",
        "FROM pricelevels pl",
        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = \'DESCRIPTION\' AND lol.languag" +
            "e_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language" +
            "_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter"};
            this.dbController.BeforeInsert += new CheckUserInputEvent(this.dbController_BeforeInsert);
            this.dbController.BeforeUpdate += new CheckUserInputEvent(this.dbController_BeforeUpdate);
            this.dbController.BeforeDelete += new CheckUserInputEvent(this.dbController_BeforeDelete);
            this.dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(23, 48);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(109, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(23, 16);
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
            this.edCode.Location = new System.Drawing.Point(138, 19);
            this.edCode.Name = "edCode";
            this.edCode.Properties.Mask.EditMask = "[a-zA-Z0-9_/-]*";
            this.edCode.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.edCode.SearchMode = DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(136, 20);
            this.edCode.TabIndex = 1;
            // 
            // edNotes
            // 
            this.edNotes.DbController = this.dbController;
            this.edNotes.DbFieldName = "NOTES1";
            this.edNotes.LabelControl = this.lblNotes;
            this.edNotes.Location = new System.Drawing.Point(138, 140);
            this.edNotes.Name = "edNotes";
            this.edNotes.SearchMode = DbSearchMode.Like;
            this.edNotes.Size = new System.Drawing.Size(264, 20);
            this.edNotes.TabIndex = 9;
            // 
            // lblNotes
            // 
            this.lblNotes.Appearance.Options.UseTextOptions = true;
            this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNotes.Location = new System.Drawing.Point(23, 137);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNotes.Size = new System.Drawing.Size(109, 26);
            this.lblNotes.TabIndex = 8;
            this.lblNotes.Text = "Notes";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblVat
            // 
            this.lblVat.Appearance.Options.UseTextOptions = true;
            this.lblVat.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVat.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVat.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVat.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVat.Location = new System.Drawing.Point(23, 170);
            this.lblVat.Name = "lblVat";
            this.lblVat.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVat.Size = new System.Drawing.Size(109, 26);
            this.lblVat.TabIndex = 10;
            this.lblVat.Text = "Apply VAT";
            this.lblVat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVats
            // 
            this.cbVats.ComboFillSql = null;
            this.cbVats.DbController = this.dbController;
            this.cbVats.DbFieldName = "APPLY_VAT";
            this.cbVats.LabelControl = this.lblVat;
            this.cbVats.Location = new System.Drawing.Point(138, 173);
            this.cbVats.Name = "cbVats";
            this.cbVats.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVats.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Use current", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Vat 1", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Vat 2", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Vat 3", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Vat 4", 4, -1)});
            this.cbVats.Properties.PopupSizeable = true;
            this.cbVats.Size = new System.Drawing.Size(136, 20);
            this.cbVats.TabIndex = 11;
            // 
            // edMaxAmount
            // 
            this.edMaxAmount.DbController = this.dbController;
            this.edMaxAmount.DbFieldName = "CALCULATED_PRICE_PERCENT";
            this.edMaxAmount.LabelControl = this.lblCalculatedPrice;
            this.edMaxAmount.Location = new System.Drawing.Point(138, 266);
            this.edMaxAmount.Name = "edMaxAmount";
            this.edMaxAmount.Size = new System.Drawing.Size(136, 20);
            this.edMaxAmount.TabIndex = 17;
            // 
            // lblCalculatedPrice
            // 
            this.lblCalculatedPrice.Appearance.Options.UseTextOptions = true;
            this.lblCalculatedPrice.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCalculatedPrice.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCalculatedPrice.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCalculatedPrice.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCalculatedPrice.Location = new System.Drawing.Point(23, 263);
            this.lblCalculatedPrice.Name = "lblCalculatedPrice";
            this.lblCalculatedPrice.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCalculatedPrice.Size = new System.Drawing.Size(109, 26);
            this.lblCalculatedPrice.TabIndex = 16;
            this.lblCalculatedPrice.Text = "Calculated price percent";
            this.lblCalculatedPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_pricelevels, 1) = 1",
        "!!VisibilityTableFilter",
        ""};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(138, 80);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(264, 20);
            this.cbVisibilityCriteria.TabIndex = 5;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(23, 77);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(109, 26);
            this.lblVisibilityCriteria.TabIndex = 4;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkGlobalPricelevel
            // 
            this.chkGlobalPricelevel.DbController = this.dbController;
            this.chkGlobalPricelevel.DbFieldName = "GLOBAL_PRICELEVEL";
            this.chkGlobalPricelevel.Location = new System.Drawing.Point(23, 112);
            this.chkGlobalPricelevel.Name = "chkGlobalPricelevel";
            this.chkGlobalPricelevel.Properties.Caption = "Global pricelevel";
            this.chkGlobalPricelevel.Size = new System.Drawing.Size(176, 20);
            toolTipTitleItem5.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            toolTipTitleItem5.Appearance.Options.UseImage = true;
            toolTipTitleItem5.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            toolTipTitleItem5.Text = "Global pricelevel:";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "If selected, the pricelevel is visible by all operators in all visibility but" +
    " modifiable by the master manager only.";
            superToolTip2.Items.Add(toolTipTitleItem5);
            superToolTip2.Items.Add(toolTipItem7);
            this.chkGlobalPricelevel.SuperTip = superToolTip2;
            this.chkGlobalPricelevel.TabIndex = 7;
            this.chkGlobalPricelevel.CheckedChanged += new System.EventHandler(this.chkGlobalPricelevel_CheckedChanged);
            // 
            // chkExtendedSearch
            // 
            this.chkExtendedSearch.Location = new System.Drawing.Point(408, 81);
            this.chkExtendedSearch.Name = "chkExtendedSearch";
            this.chkExtendedSearch.Properties.Caption = "Extended search";
            this.chkExtendedSearch.Size = new System.Drawing.Size(137, 20);
            superToolTip3.Items.Add(toolTipTitleItem6);
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = "B";
            toolTipTitleItem6.Text = "A";
            toolTipTitleItem7.LeftIndent = 6;
            toolTipTitleItem7.Text = "C";
            superToolTip3.Items.Add(toolTipItem8);
            superToolTip3.Items.Add(toolTipTitleItem7);
            this.chkExtendedSearch.SuperTip = superToolTip3;
            this.chkExtendedSearch.TabIndex = 6;
            this.chkExtendedSearch.CheckedChanged += new System.EventHandler(this.chkExtendedSearch_CheckedChanged);
            // 
            // medDescription
            // 
            this.medDescription.DbController = this.dbController;
            this.medDescription.DbFieldName = "DESCRIPTION";
            this.medDescription.EditValue = "";
            this.medDescription.LabelControl = this.lblDescription;
            this.medDescription.Location = new System.Drawing.Point(138, 51);
            this.medDescription.Name = "medDescription";
            this.medDescription.SearchMode = DbSearchMode.Like;
            this.medDescription.Size = new System.Drawing.Size(264, 20);
            this.medDescription.TabIndex = 3;
            // 
            // edServicePercent
            // 
            this.edServicePercent.DbController = this.dbController;
            this.edServicePercent.DbFieldName = "SERVICE_PERCENT";
            this.edServicePercent.LabelControl = this.lblServicePercent;
            this.edServicePercent.Location = new System.Drawing.Point(138, 235);
            this.edServicePercent.Name = "edServicePercent";
            this.edServicePercent.Size = new System.Drawing.Size(136, 20);
            this.edServicePercent.TabIndex = 15;
            // 
            // lblServicePercent
            // 
            this.lblServicePercent.Appearance.Options.UseTextOptions = true;
            this.lblServicePercent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblServicePercent.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblServicePercent.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblServicePercent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblServicePercent.Location = new System.Drawing.Point(23, 232);
            this.lblServicePercent.Name = "lblServicePercent";
            this.lblServicePercent.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblServicePercent.Size = new System.Drawing.Size(109, 26);
            this.lblServicePercent.TabIndex = 14;
            this.lblServicePercent.Text = "Service percent";
            this.lblServicePercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTaxModel
            // 
            this.lblTaxModel.Appearance.Options.UseTextOptions = true;
            this.lblTaxModel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTaxModel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTaxModel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTaxModel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTaxModel.Location = new System.Drawing.Point(23, 201);
            this.lblTaxModel.Name = "lblTaxModel";
            this.lblTaxModel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTaxModel.Size = new System.Drawing.Size(109, 26);
            this.lblTaxModel.TabIndex = 12;
            this.lblTaxModel.Text = "Tax model";
            this.lblTaxModel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTaxModel
            // 
            this.cbTaxModel.ComboFillSql = null;
            this.cbTaxModel.DbController = this.dbController;
            this.cbTaxModel.DbFieldName = "TAX_MODE";
            this.cbTaxModel.LabelControl = this.lblTaxModel;
            this.cbTaxModel.Location = new System.Drawing.Point(138, 204);
            this.cbTaxModel.Name = "cbTaxModel";
            this.cbTaxModel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTaxModel.Properties.PopupSizeable = true;
            this.cbTaxModel.Size = new System.Drawing.Size(136, 20);
            superToolTip4.Items.Add(toolTipTitleItem8);
            toolTipItem9.LeftIndent = 6;
            toolTipItem9.Text = resources.GetString("toolTipItem2.Text");
            toolTipTitleItem8.Text = "Tax model";
            superToolTip4.Items.Add(toolTipItem9);
            this.cbTaxModel.SuperTip = superToolTip4;
            this.cbTaxModel.TabIndex = 13;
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
            this.cbGroup.Location = new System.Drawing.Point(138, 297);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbGroup.SearchMode = DbSearchMode.Like;
            this.cbGroup.Size = new System.Drawing.Size(264, 20);
            this.cbGroup.TabIndex = 21;
            this.cbGroup.ToOpenFormName = "GroupsForm";
            // 
            // lblGroup
            // 
            this.lblGroup.Appearance.Options.UseTextOptions = true;
            this.lblGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblGroup.Location = new System.Drawing.Point(23, 294);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblGroup.Size = new System.Drawing.Size(106, 26);
            this.lblGroup.TabIndex = 20;
            this.lblGroup.Text = "Group";
            this.lblGroup.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Location = new System.Drawing.Point(5, 5);
            this.tabControl.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(565, 480);
            this.tabControl.TabIndex = 22;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters});
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.lblCode);
            this.tabMainParameters.Controls.Add(this.cbGroup);
            this.tabMainParameters.Controls.Add(this.lblGroup);
            this.tabMainParameters.Controls.Add(this.lblDescription);
            this.tabMainParameters.Controls.Add(this.edCode);
            this.tabMainParameters.Controls.Add(this.edServicePercent);
            this.tabMainParameters.Controls.Add(this.lblServicePercent);
            this.tabMainParameters.Controls.Add(this.lblNotes);
            this.tabMainParameters.Controls.Add(this.edNotes);
            this.tabMainParameters.Controls.Add(this.edMaxAmount);
            this.tabMainParameters.Controls.Add(this.medDescription);
            this.tabMainParameters.Controls.Add(this.lblCalculatedPrice);
            this.tabMainParameters.Controls.Add(this.chkGlobalPricelevel);
            this.tabMainParameters.Controls.Add(this.cbTaxModel);
            this.tabMainParameters.Controls.Add(this.chkExtendedSearch);
            this.tabMainParameters.Controls.Add(this.cbVats);
            this.tabMainParameters.Controls.Add(this.lblTaxModel);
            this.tabMainParameters.Controls.Add(this.lblVisibilityCriteria);
            this.tabMainParameters.Controls.Add(this.cbVisibilityCriteria);
            this.tabMainParameters.Controls.Add(this.lblVat);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(563, 455);
            this.tabMainParameters.Text = "Main Parameters";
            // 
            // PricelevelsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(784, 490);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Pricelevels";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "PricelevelsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Pricelists";
            this.RibbonPageName = "Sale items";
            this.Text = "Pricelevels definition";
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.PricelevelsForm_FillingSearchGrid);
            this.Load += new System.EventHandler(this.PricelevelsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVats.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGlobalPricelevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edServicePercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTaxModel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        protected QUAVORIXLabelControl lblDescription;
        protected QUAVORIXLabelControl lblCode;
        protected DbTextEdit edCode;
        protected DbTextEdit edNotes;
        protected QUAVORIXLabelControl lblNotes;
        protected QUAVORIXLabelControl lblVat;
        protected DbComboBox cbVats;
        protected QUAVORIXLabelControl lblCalculatedPrice;
        protected DbTextEdit edMaxAmount;
        protected DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIXLabelControl lblVisibilityCriteria;
        protected DbCheckEdit chkGlobalPricelevel;
        protected DevExpress.XtraEditors.CheckEdit chkExtendedSearch;
        protected DbMultiLanguageEdit medDescription;
        protected DbTextEdit edServicePercent;
        protected QUAVORIXLabelControl lblServicePercent;
        protected DbComboBox cbTaxModel;
        protected QUAVORIXLabelControl lblTaxModel;
        protected DbSearchComboBox cbGroup;
        protected QUAVORIXLabelControl lblGroup;
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainParameters;
    }
}
