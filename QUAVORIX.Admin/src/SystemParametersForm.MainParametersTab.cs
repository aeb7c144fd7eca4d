/*
 * Sets up labels, group boxes and editors for the parameters form, binding each editor through
 * dbController to a named database field with its default value and combo choices, fixed in code
 * or filled by SQL.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Serialization;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
  public partial class SystemParametersForm : FormBase
  {
    private void InitializeComponentPart2()
    {
      DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
      // 
      // lbDietaryProperties
      // 
      this.lbDietaryProperties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lbDietaryProperties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lbDietaryProperties.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lbDietaryProperties.Location = new System.Drawing.Point(11, 53);
      this.lbDietaryProperties.Name = "lbDietaryProperties";
      this.lbDietaryProperties.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lbDietaryProperties.Size = new System.Drawing.Size(108, 26);
      this.lbDietaryProperties.TabIndex = 24;
      this.lbDietaryProperties.Text = "Properties";
      this.lbDietaryProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbDietaryProperties
      // 
      this.cbDietaryProperties.ComboFillSql = new string[] {
        "SELECT ",
        "id, code, description",
        "FROM custom_attr_categories",
        "ORDER BY code"};
      this.cbDietaryProperties.DbController = this.dbController;
      this.cbDietaryProperties.DbFieldName = "DIETARY_PROPERTIES_ID";
      this.cbDietaryProperties.EditWidth = 80;
      this.cbDietaryProperties.LabelControl = this.lbDietaryProperties;
      this.cbDietaryProperties.Location = new System.Drawing.Point(163, 56);
      this.cbDietaryProperties.Name = "cbDietaryProperties";
      this.cbDietaryProperties.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbDietaryProperties.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbDietaryProperties.Size = new System.Drawing.Size(254, 20);
      this.cbDietaryProperties.TabIndex = 25;
      this.cbDietaryProperties.ToOpenFormName = null;
      // 
      // lbDietaryAllergens
      // 
      this.lbDietaryAllergens.Appearance.Options.UseTextOptions = true;
      this.lbDietaryAllergens.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lbDietaryAllergens.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lbDietaryAllergens.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lbDietaryAllergens.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lbDietaryAllergens.Location = new System.Drawing.Point(11, 27);
      this.lbDietaryAllergens.Name = "lbDietaryAllergens";
      this.lbDietaryAllergens.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lbDietaryAllergens.Size = new System.Drawing.Size(108, 26);
      this.lbDietaryAllergens.TabIndex = 22;
      this.lbDietaryAllergens.Text = "Allergens";
      this.lbDietaryAllergens.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbDietaryAllergens
      // 
      this.cbDietaryAllergens.ComboFillSql = new string[] {
        "SELECT ",
        "id, code, description",
        "FROM custom_attr_categories",
        "ORDER BY code"};
      this.cbDietaryAllergens.DbController = this.dbController;
      this.cbDietaryAllergens.DbFieldName = "DIETARY_ALLERGENS_ID";
      this.cbDietaryAllergens.EditWidth = 80;
      this.cbDietaryAllergens.LabelControl = this.lbDietaryAllergens;
      this.cbDietaryAllergens.Location = new System.Drawing.Point(163, 30);
      this.cbDietaryAllergens.Name = "cbDietaryAllergens";
      this.cbDietaryAllergens.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbDietaryAllergens.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbDietaryAllergens.Size = new System.Drawing.Size(254, 20);
      this.cbDietaryAllergens.TabIndex = 23;
      this.cbDietaryAllergens.ToOpenFormName = null;
      // 
      // grpSignaturePlugin
      // 
      this.grpSignaturePlugin.Controls.Add(this.cbPluginCertificate);
      this.grpSignaturePlugin.Controls.Add(this.lblPluginCertificate);
      this.grpSignaturePlugin.Location = new System.Drawing.Point(442, 354);
      this.grpSignaturePlugin.Name = "grpSignaturePlugin";
      this.grpSignaturePlugin.Size = new System.Drawing.Size(508, 69);
      this.grpSignaturePlugin.TabIndex = 3;
      this.grpSignaturePlugin.Text = "Signature";
      // 
      // cbPluginCertificate
      // 
      this.cbPluginCertificate.ComboFillSql = null;
      this.cbPluginCertificate.DbController = this.dbController;
      this.cbPluginCertificate.DbFieldName = "CHECK_SIGNATURE_PLUGIN";
      this.cbPluginCertificate.EditValue = 0;
      this.cbPluginCertificate.LabelControl = this.lblPluginCertificate;
      this.cbPluginCertificate.Location = new System.Drawing.Point(164, 32);
      this.cbPluginCertificate.Name = "cbPluginCertificate";
      this.cbPluginCertificate.NullDescription = "";
      this.cbPluginCertificate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbPluginCertificate.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("No check", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Any certificate", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Only QUAVORIX certificate", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("All Authorized Issuers", 3, -1)});
      this.cbPluginCertificate.Properties.PopupSizeable = true;
      this.cbPluginCertificate.Size = new System.Drawing.Size(242, 20);
      this.cbPluginCertificate.TabIndex = 30;
      // 
      // lblPluginCertificate
      // 
      this.lblPluginCertificate.Appearance.Options.UseTextOptions = true;
      this.lblPluginCertificate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPluginCertificate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPluginCertificate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblPluginCertificate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblPluginCertificate.Location = new System.Drawing.Point(9, 30);
      this.lblPluginCertificate.Name = "lblPluginCertificate";
      this.lblPluginCertificate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblPluginCertificate.Size = new System.Drawing.Size(149, 26);
      this.lblPluginCertificate.TabIndex = 29;
      this.lblPluginCertificate.Text = "Plugin certificate";
      this.lblPluginCertificate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // gcDistributionGroup
      // 
      this.gcDistributionGroup.Controls.Add(this.lblDistrGrpPathPrefix);
      this.gcDistributionGroup.Controls.Add(this.edDistrGrpPathPrefix);
      this.gcDistributionGroup.Location = new System.Drawing.Point(14, 472);
      this.gcDistributionGroup.Name = "gcDistributionGroup";
      this.gcDistributionGroup.Size = new System.Drawing.Size(422, 58);
      this.gcDistributionGroup.TabIndex = 42;
      this.gcDistributionGroup.Text = "Distribution Group";
      //
      // lblDistrGrpPathPrefix
      // 
      this.lblDistrGrpPathPrefix.Appearance.Options.UseTextOptions = true;
      this.lblDistrGrpPathPrefix.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDistrGrpPathPrefix.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDistrGrpPathPrefix.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblDistrGrpPathPrefix.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblDistrGrpPathPrefix.Location = new System.Drawing.Point(11, 23);
      this.lblDistrGrpPathPrefix.Name = "lblDistrGrpPathPrefix";
      this.lblDistrGrpPathPrefix.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDistrGrpPathPrefix.Size = new System.Drawing.Size(146, 26);
      this.lblDistrGrpPathPrefix.TabIndex = 42;
      this.lblDistrGrpPathPrefix.Text = "Path prefix";
      this.lblDistrGrpPathPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // edDistrGrpPathPrefix
      //
      this.edDistrGrpPathPrefix.DbController = this.dbController;
      this.edDistrGrpPathPrefix.DbFieldName = "DISTR_GROUP_FILE_PREFIX";
      this.edDistrGrpPathPrefix.DefaultValue = "90";
      this.edDistrGrpPathPrefix.LabelControl = this.lblDistrGrpPathPrefix;
      this.edDistrGrpPathPrefix.Location = new System.Drawing.Point(163, 26);
      this.edDistrGrpPathPrefix.Name = "edDistrGrpPathPrefix";
      this.edDistrGrpPathPrefix.Size = new System.Drawing.Size(254, 20);
      this.edDistrGrpPathPrefix.TabIndex = 43;
      // 
      // btLocalConfiguration
      // 
      this.btLocalConfiguration.Location = new System.Drawing.Point(629, 354);
      this.btLocalConfiguration.Name = "btLocalConfiguration";
      this.btLocalConfiguration.Size = new System.Drawing.Size(321, 35);
      this.btLocalConfiguration.TabIndex = 39;
      this.btLocalConfiguration.Text = "Local configuration XML";
      this.btLocalConfiguration.Visible = false;
      this.btLocalConfiguration.Click += new System.EventHandler(this.btLocalConfiguration_Click);
      // 
      // grpMultiSplit
      // 
      this.grpMultiSplit.Controls.Add(this.lblMultiSplitColumns);
      this.grpMultiSplit.Controls.Add(this.edMultiSplitColumns);
      this.grpMultiSplit.Controls.Add(this.lblMultiSplitRows);
      this.grpMultiSplit.Controls.Add(this.edMultiSplitRows);
      this.grpMultiSplit.Location = new System.Drawing.Point(629, 201);
      this.grpMultiSplit.Name = "grpMultiSplit";
      this.grpMultiSplit.Size = new System.Drawing.Size(321, 147);
      this.grpMultiSplit.TabIndex = 3;
      this.grpMultiSplit.Text = "Multi Split settings";
      // 
      // lblMultiSplitColumns
      // 
      this.lblMultiSplitColumns.Appearance.Options.UseTextOptions = true;
      this.lblMultiSplitColumns.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblMultiSplitColumns.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblMultiSplitColumns.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblMultiSplitColumns.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblMultiSplitColumns.Location = new System.Drawing.Point(8, 57);
      this.lblMultiSplitColumns.Name = "lblMultiSplitColumns";
      this.lblMultiSplitColumns.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblMultiSplitColumns.Size = new System.Drawing.Size(55, 26);
      this.lblMultiSplitColumns.TabIndex = 2;
      this.lblMultiSplitColumns.Text = "Columns";
      this.lblMultiSplitColumns.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edMultiSplitColumns
      // 
      this.edMultiSplitColumns.DbController = this.dbController;
      this.edMultiSplitColumns.DbFieldName = "MULTISPLIT_COLUMNS";
      this.edMultiSplitColumns.DefaultValue = "2";
      this.edMultiSplitColumns.LabelControl = this.lblMultiSplitColumns;
      this.edMultiSplitColumns.Location = new System.Drawing.Point(69, 60);
      this.edMultiSplitColumns.Name = "edMultiSplitColumns";
      this.edMultiSplitColumns.Size = new System.Drawing.Size(92, 20);
      this.edMultiSplitColumns.TabIndex = 3;
      // 
      // lblMultiSplitRows
      // 
      this.lblMultiSplitRows.Appearance.Options.UseTextOptions = true;
      this.lblMultiSplitRows.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblMultiSplitRows.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblMultiSplitRows.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblMultiSplitRows.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblMultiSplitRows.Location = new System.Drawing.Point(8, 27);
      this.lblMultiSplitRows.Name = "lblMultiSplitRows";
      this.lblMultiSplitRows.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblMultiSplitRows.Size = new System.Drawing.Size(55, 26);
      this.lblMultiSplitRows.TabIndex = 0;
      this.lblMultiSplitRows.Text = "Rows";
      this.lblMultiSplitRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edMultiSplitRows
      // 
      this.edMultiSplitRows.DbController = this.dbController;
      this.edMultiSplitRows.DbFieldName = "MULTISPLIT_ROWS";
      this.edMultiSplitRows.DefaultValue = "2";
      this.edMultiSplitRows.LabelControl = this.lblMultiSplitRows;
      this.edMultiSplitRows.Location = new System.Drawing.Point(69, 30);
      this.edMultiSplitRows.Name = "edMultiSplitRows";
      this.edMultiSplitRows.Size = new System.Drawing.Size(92, 20);
      this.edMultiSplitRows.TabIndex = 1;
      // 
      // grpBarcodes
      // 
      this.grpBarcodes.Controls.Add(this.lblBarcodeType);
      this.grpBarcodes.Controls.Add(this.cbBarcodeType);
      this.grpBarcodes.Controls.Add(this.lblBarcodePrefix);
      this.grpBarcodes.Controls.Add(this.edBarcodePrefix);
      this.grpBarcodes.Controls.Add(this.lblNewBarcodeCounter);
      this.grpBarcodes.Controls.Add(this.edNewBarcodeCounter);
      this.grpBarcodes.Controls.Add(this.chkSubstituteBarcode);
      this.grpBarcodes.Location = new System.Drawing.Point(442, 201);
      this.grpBarcodes.Name = "grpBarcodes";
      this.grpBarcodes.Size = new System.Drawing.Size(181, 147);
      this.grpBarcodes.TabIndex = 2;
      this.grpBarcodes.Text = "Barcode settings";
      // 
      // lblBarcodeType
      // 
      this.lblBarcodeType.Appearance.Options.UseTextOptions = true;
      this.lblBarcodeType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblBarcodeType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblBarcodeType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblBarcodeType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblBarcodeType.Location = new System.Drawing.Point(8, 27);
      this.lblBarcodeType.Name = "lblBarcodeType";
      this.lblBarcodeType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblBarcodeType.Size = new System.Drawing.Size(55, 26);
      this.lblBarcodeType.TabIndex = 0;
      this.lblBarcodeType.Text = "Type";
      this.lblBarcodeType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbBarcodeType
      // 
      this.cbBarcodeType.ComboFillSql = null;
      this.cbBarcodeType.DbController = this.dbController;
      this.cbBarcodeType.DbFieldName = "BARCODE_TYPE";
      this.cbBarcodeType.DefaultValue = 1;
      this.cbBarcodeType.EditValue = 1;
      this.cbBarcodeType.LabelControl = this.lblBarcodeType;
      this.cbBarcodeType.Location = new System.Drawing.Point(69, 30);
      this.cbBarcodeType.Name = "cbBarcodeType";
      this.cbBarcodeType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbBarcodeType.Properties.DropDownRows = 2;
      this.cbBarcodeType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("EAN 13", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("EAN 8", 2, -1)});
      this.cbBarcodeType.Properties.PopupSizeable = true;
      this.cbBarcodeType.Size = new System.Drawing.Size(92, 20);
      this.cbBarcodeType.TabIndex = 1;
      // 
      // lblDateFormats
      // 
      this.lblDateFormats.Appearance.Options.UseTextOptions = true;
      this.lblDateFormats.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDateFormats.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDateFormats.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblDateFormats.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblDateFormats.Location = new System.Drawing.Point(6, 57);
      this.lblDateFormats.Name = "lblDateFormats";
      this.lblDateFormats.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDateFormats.Size = new System.Drawing.Size(108, 26);
      this.lblDateFormats.TabIndex = 2;
      this.lblDateFormats.Text = "Date format";
      this.lblDateFormats.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblBarcodePrefix
      // 
      this.lblBarcodePrefix.Appearance.Options.UseTextOptions = true;
      this.lblBarcodePrefix.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblBarcodePrefix.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblBarcodePrefix.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblBarcodePrefix.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblBarcodePrefix.Location = new System.Drawing.Point(8, 57);
      this.lblBarcodePrefix.Name = "lblBarcodePrefix";
      this.lblBarcodePrefix.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblBarcodePrefix.Size = new System.Drawing.Size(55, 26);
      this.lblBarcodePrefix.TabIndex = 2;
      this.lblBarcodePrefix.Text = "Prefix";
      this.lblBarcodePrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edBarcodePrefix
      // 
      this.edBarcodePrefix.DbController = this.dbController;
      this.edBarcodePrefix.DbFieldName = "BARCODE_PREFIX";
      this.edBarcodePrefix.DefaultValue = "90";
      this.edBarcodePrefix.LabelControl = this.lblBarcodePrefix;
      this.edBarcodePrefix.Location = new System.Drawing.Point(69, 60);
      this.edBarcodePrefix.Name = "edBarcodePrefix";
      this.edBarcodePrefix.Size = new System.Drawing.Size(92, 20);
      this.edBarcodePrefix.TabIndex = 3;
      // 
      // lblNewBarcodeCounter
      // 
      this.lblNewBarcodeCounter.Appearance.Options.UseTextOptions = true;
      this.lblNewBarcodeCounter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblNewBarcodeCounter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblNewBarcodeCounter.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblNewBarcodeCounter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblNewBarcodeCounter.Location = new System.Drawing.Point(8, 87);
      this.lblNewBarcodeCounter.Name = "lblNewBarcodeCounter";
      this.lblNewBarcodeCounter.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblNewBarcodeCounter.Size = new System.Drawing.Size(55, 26);
      this.lblNewBarcodeCounter.TabIndex = 4;
      this.lblNewBarcodeCounter.Text = "Counter";
      this.lblNewBarcodeCounter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edNewBarcodeCounter
      // 
      this.edNewBarcodeCounter.DbController = this.dbController;
      this.edNewBarcodeCounter.DbFieldName = "BARCODE_COUNTER";
      this.edNewBarcodeCounter.DefaultValue = "90";
      this.edNewBarcodeCounter.LabelControl = this.lblNewBarcodeCounter;
      this.edNewBarcodeCounter.Location = new System.Drawing.Point(69, 90);
      this.edNewBarcodeCounter.Name = "edNewBarcodeCounter";
      this.edNewBarcodeCounter.Size = new System.Drawing.Size(92, 20);
      this.edNewBarcodeCounter.TabIndex = 5;
      this.edNewBarcodeCounter.ToolTip = "This is the number of days that prited data infos are kept in the database before" +
    " deletion.";
      // 
      // chkSubstituteBarcode
      // 
      this.chkSubstituteBarcode.DbController = this.dbController;
      this.chkSubstituteBarcode.DbFieldName = "BARCODE_IS_SUBSTITUTE";
      this.chkSubstituteBarcode.Location = new System.Drawing.Point(11, 121);
      this.chkSubstituteBarcode.Name = "chkSubstituteBarcode";
      this.chkSubstituteBarcode.Properties.Caption = "Substitute existing barcode";
      this.chkSubstituteBarcode.Size = new System.Drawing.Size(165, 20);
      this.chkSubstituteBarcode.TabIndex = 6;
      // 
      // grpCentralDB
      // 
      this.grpCentralDB.Controls.Add(this.chkPriceChangeByBookkeepingDate);
      this.grpCentralDB.Controls.Add(this.chkDeleteAndResumeMultishop);
      this.grpCentralDB.Controls.Add(this.chkSaveSerializedTrans);
      this.grpCentralDB.Location = new System.Drawing.Point(14, 201);
      this.grpCentralDB.Name = "grpCentralDB";
      this.grpCentralDB.Size = new System.Drawing.Size(422, 147);
      this.grpCentralDB.TabIndex = 1;
      this.grpCentralDB.Text = "Central DB";
      // 
      // chkPriceChangeByBookkeepingDate
      // 
      this.chkPriceChangeByBookkeepingDate.DbController = this.dbController;
      this.chkPriceChangeByBookkeepingDate.DbFieldName = "PRICE_CHANGE_BY_BOOKDATE";
      this.chkPriceChangeByBookkeepingDate.Location = new System.Drawing.Point(5, 75);
      this.chkPriceChangeByBookkeepingDate.Name = "chkPriceChangeByBookkeepingDate";
      this.chkPriceChangeByBookkeepingDate.Properties.Caption = "Use bookkeeping date for price changes";
      this.chkPriceChangeByBookkeepingDate.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
      this.chkPriceChangeByBookkeepingDate.Size = new System.Drawing.Size(299, 20);
      this.chkPriceChangeByBookkeepingDate.TabIndex = 2;
      // 
      // chkDeleteAndResumeMultishop
      // 
      this.chkDeleteAndResumeMultishop.DbController = this.dbController;
      this.chkDeleteAndResumeMultishop.DbFieldName = "PARTIAL_REVERSAL_MULTISHOP";
      this.chkDeleteAndResumeMultishop.Enabled = false;
      this.chkDeleteAndResumeMultishop.Location = new System.Drawing.Point(5, 49);
      this.chkDeleteAndResumeMultishop.Name = "chkDeleteAndResumeMultishop";
      this.chkDeleteAndResumeMultishop.Properties.Caption = "Enable delete and resume functions multishop";
      this.chkDeleteAndResumeMultishop.Size = new System.Drawing.Size(314, 20);
      this.chkDeleteAndResumeMultishop.TabIndex = 1;
      // 
      // chkSaveSerializedTrans
      // 
      this.chkSaveSerializedTrans.DbController = this.dbController;
      this.chkSaveSerializedTrans.DbFieldName = "SAVE_SERIALIZED_TRANS";
      this.chkSaveSerializedTrans.Location = new System.Drawing.Point(5, 25);
      this.chkSaveSerializedTrans.Name = "chkSaveSerializedTrans";
      this.chkSaveSerializedTrans.Properties.Caption = "Save serialized transactions";
      this.chkSaveSerializedTrans.Size = new System.Drawing.Size(225, 20);
      this.chkSaveSerializedTrans.TabIndex = 0;
      this.chkSaveSerializedTrans.CheckedChanged += new System.EventHandler(this.chkSaveSerializedTrans_CheckedChanged);
      // 
      // grpLocalSettings
      // 
      this.grpLocalSettings.Controls.Add(this.cbDisplayCurrency);
      this.grpLocalSettings.Controls.Add(this.lblDisplayCurrency);
      this.grpLocalSettings.Controls.Add(this.lblSystemCurrencySymbol);
      this.grpLocalSettings.Controls.Add(this.edSystemCurrencySymbol);
      this.grpLocalSettings.Controls.Add(this.lblOptionalDecimals);
      this.grpLocalSettings.Controls.Add(this.edOptionalDecimals);
      this.grpLocalSettings.Controls.Add(this.lblKeyboardLayout);
      this.grpLocalSettings.Controls.Add(this.cbKeyboardLayout);
      this.grpLocalSettings.Controls.Add(this.lblTimeSeparator);
      this.grpLocalSettings.Controls.Add(this.edTimeSeparator);
      this.grpLocalSettings.Controls.Add(this.lblDateSeparator);
      this.grpLocalSettings.Controls.Add(this.edDateSeparator);
      this.grpLocalSettings.Controls.Add(this.lblTimeFormats);
      this.grpLocalSettings.Controls.Add(this.cbTimeFormats);
      this.grpLocalSettings.Controls.Add(this.lblDateFormats);
      this.grpLocalSettings.Controls.Add(this.cbDateFormats);
      this.grpLocalSettings.Controls.Add(this.lblCountry);
      this.grpLocalSettings.Controls.Add(this.cbCountry);
      this.grpLocalSettings.Controls.Add(this.lblSystemCurrency);
      this.grpLocalSettings.Controls.Add(this.edSystemCurrency);
      this.grpLocalSettings.Controls.Add(this.lblDecimals);
      this.grpLocalSettings.Controls.Add(this.edDecimals);
      this.grpLocalSettings.Controls.Add(this.lblDecimalSymbol);
      this.grpLocalSettings.Controls.Add(this.edDecimalSymbol);
      this.grpLocalSettings.Controls.Add(this.edThousandSeparator);
      this.grpLocalSettings.Controls.Add(this.lblThousandSeparator);
      this.grpLocalSettings.Controls.Add(this.lblRoundFactor);
      this.grpLocalSettings.Controls.Add(this.edRoundFactor);
      this.grpLocalSettings.Controls.Add(this.chkDecimalAllowed);
      this.grpLocalSettings.Location = new System.Drawing.Point(14, 9);
      this.grpLocalSettings.Name = "grpLocalSettings";
      this.grpLocalSettings.Size = new System.Drawing.Size(936, 186);
      this.grpLocalSettings.TabIndex = 0;
      this.grpLocalSettings.Text = "Local settings";
      // 
      // cbDisplayCurrency
      // 
      this.cbDisplayCurrency.ComboFillSql = null;
      this.cbDisplayCurrency.DbController = this.dbController;
      this.cbDisplayCurrency.DbFieldName = "DISPLAY_CURRENCY_SYMBOL";
      this.cbDisplayCurrency.DefaultValue = -1;
      this.cbDisplayCurrency.EditValue = 0;
      this.cbDisplayCurrency.LabelControl = this.lblDisplayCurrency;
      this.cbDisplayCurrency.Location = new System.Drawing.Point(678, 121);
      this.cbDisplayCurrency.Name = "cbDisplayCurrency";
      this.cbDisplayCurrency.NullDescription = "";
      this.cbDisplayCurrency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbDisplayCurrency.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Leading", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Trailing", 2, -1)});
      this.cbDisplayCurrency.Properties.PopupSizeable = true;
      this.cbDisplayCurrency.Size = new System.Drawing.Size(172, 20);
      this.cbDisplayCurrency.TabIndex = 27;
      // 
      // lblDisplayCurrency
      // 
      this.lblDisplayCurrency.Appearance.Options.UseTextOptions = true;
      this.lblDisplayCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDisplayCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDisplayCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblDisplayCurrency.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblDisplayCurrency.Location = new System.Drawing.Point(523, 118);
      this.lblDisplayCurrency.Name = "lblDisplayCurrency";
      this.lblDisplayCurrency.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDisplayCurrency.Size = new System.Drawing.Size(146, 26);
      this.lblDisplayCurrency.TabIndex = 26;
      this.lblDisplayCurrency.Text = "Display currency";
      this.lblDisplayCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblSystemCurrencySymbol
      // 
      this.lblSystemCurrencySymbol.Appearance.Options.UseTextOptions = true;
      this.lblSystemCurrencySymbol.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSystemCurrencySymbol.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSystemCurrencySymbol.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblSystemCurrencySymbol.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblSystemCurrencySymbol.Location = new System.Drawing.Point(525, 87);
      this.lblSystemCurrencySymbol.Name = "lblSystemCurrencySymbol";
      this.lblSystemCurrencySymbol.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblSystemCurrencySymbol.Size = new System.Drawing.Size(146, 26);
      this.lblSystemCurrencySymbol.TabIndex = 24;
      this.lblSystemCurrencySymbol.Text = "System currency symbol";
      this.lblSystemCurrencySymbol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edSystemCurrencySymbol
      // 
      this.edSystemCurrencySymbol.DbController = this.dbController;
      this.edSystemCurrencySymbol.DbFieldName = "SYSTEM_CURRENCY_SYMBOL";
      this.edSystemCurrencySymbol.LabelControl = this.lblSystemCurrencySymbol;
      this.edSystemCurrencySymbol.Location = new System.Drawing.Point(677, 90);
      this.edSystemCurrencySymbol.Name = "edSystemCurrencySymbol";
      this.edSystemCurrencySymbol.Size = new System.Drawing.Size(99, 20);
      this.edSystemCurrencySymbol.TabIndex = 25;
      // 
      // lblOptionalDecimals
      // 
      this.lblOptionalDecimals.Appearance.Options.UseTextOptions = true;
      this.lblOptionalDecimals.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblOptionalDecimals.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblOptionalDecimals.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblOptionalDecimals.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblOptionalDecimals.Location = new System.Drawing.Point(247, 87);
      this.lblOptionalDecimals.Name = "lblOptionalDecimals";
      this.lblOptionalDecimals.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblOptionalDecimals.Size = new System.Drawing.Size(146, 27);
      this.lblOptionalDecimals.TabIndex = 14;
      this.lblOptionalDecimals.Text = "Optional decimals";
      this.lblOptionalDecimals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edOptionalDecimals
      // 
      this.edOptionalDecimals.DbController = this.dbController;
      this.edOptionalDecimals.DbFieldName = "OPTIONAL_DECIMALS";
      this.edOptionalDecimals.DefaultValue = "0";
      this.edOptionalDecimals.LabelControl = this.lblOptionalDecimals;
      this.edOptionalDecimals.Location = new System.Drawing.Point(399, 90);
      this.edOptionalDecimals.Name = "edOptionalDecimals";
      this.edOptionalDecimals.Size = new System.Drawing.Size(40, 20);
      superToolTip1.Items.Add(toolTipTitleItem1);
      toolTipTitleItem1.Text = "Optional decimals:";
      toolTipItem1.LeftIndent = 6;
      superToolTip1.Items.Add(toolTipItem1);
      this.edOptionalDecimals.SuperTip = superToolTip1;
      this.edOptionalDecimals.TabIndex = 15;
      // 
      // lblKeyboardLayout
      // 
      this.lblKeyboardLayout.Appearance.Options.UseTextOptions = true;
      this.lblKeyboardLayout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblKeyboardLayout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblKeyboardLayout.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblKeyboardLayout.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblKeyboardLayout.Location = new System.Drawing.Point(525, 27);
      this.lblKeyboardLayout.Name = "lblKeyboardLayout";
      this.lblKeyboardLayout.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblKeyboardLayout.Size = new System.Drawing.Size(146, 26);
      this.lblKeyboardLayout.TabIndex = 20;
      this.lblKeyboardLayout.Text = "Keyboard layout";
      this.lblKeyboardLayout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbKeyboardLayout
      // 
      this.cbKeyboardLayout.ComboFillSql = new string[] {
        "SELECT ",
        "id, code, description",
        "FROM keyboard_layouts2",
        "ORDER BY code"};
      this.cbKeyboardLayout.DbController = this.dbController;
      this.cbKeyboardLayout.DbFieldName = "KEYBOARDLAYOUT2_ID";
      this.cbKeyboardLayout.EditWidth = 80;
      this.cbKeyboardLayout.LabelControl = this.lblKeyboardLayout;
      this.cbKeyboardLayout.Location = new System.Drawing.Point(677, 30);
      this.cbKeyboardLayout.Name = "cbKeyboardLayout";
      this.cbKeyboardLayout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbKeyboardLayout.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbKeyboardLayout.Size = new System.Drawing.Size(254, 20);
      this.cbKeyboardLayout.TabIndex = 21;
      this.cbKeyboardLayout.ToOpenFormName = null;
      // 
      // lblTimeSeparator
      // 
      this.lblTimeSeparator.Appearance.Options.UseTextOptions = true;
      this.lblTimeSeparator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTimeSeparator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTimeSeparator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblTimeSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblTimeSeparator.Location = new System.Drawing.Point(6, 147);
      this.lblTimeSeparator.Name = "lblTimeSeparator";
      this.lblTimeSeparator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblTimeSeparator.Size = new System.Drawing.Size(108, 26);
      this.lblTimeSeparator.TabIndex = 8;
      this.lblTimeSeparator.Text = "Time separator";
      this.lblTimeSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edTimeSeparator
      // 
      this.edTimeSeparator.AllowOnlySpaces = true;
      this.edTimeSeparator.DbController = this.dbController;
      this.edTimeSeparator.DbFieldName = "TIME_SEPARATOR";
      this.edTimeSeparator.DefaultValue = ":";
      this.edTimeSeparator.LabelControl = this.lblTimeSeparator;
      this.edTimeSeparator.Location = new System.Drawing.Point(120, 150);
      this.edTimeSeparator.Name = "edTimeSeparator";
      this.edTimeSeparator.Size = new System.Drawing.Size(99, 20);
      this.edTimeSeparator.TabIndex = 9;
      // 
      // lblDateSeparator
      // 
      this.lblDateSeparator.Appearance.Options.UseTextOptions = true;
      this.lblDateSeparator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDateSeparator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDateSeparator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblDateSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblDateSeparator.Location = new System.Drawing.Point(6, 87);
      this.lblDateSeparator.Name = "lblDateSeparator";
      this.lblDateSeparator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDateSeparator.Size = new System.Drawing.Size(108, 26);
      this.lblDateSeparator.TabIndex = 4;
      this.lblDateSeparator.Text = "Date separator";
      this.lblDateSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edDateSeparator
      // 
      this.edDateSeparator.AllowOnlySpaces = true;
      this.edDateSeparator.DbController = this.dbController;
      this.edDateSeparator.DbFieldName = "DATE_SEPARATOR";
      this.edDateSeparator.DefaultValue = ".";
      this.edDateSeparator.LabelControl = this.lblDateSeparator;
      this.edDateSeparator.Location = new System.Drawing.Point(120, 90);
      this.edDateSeparator.Name = "edDateSeparator";
      this.edDateSeparator.Size = new System.Drawing.Size(99, 20);
      this.edDateSeparator.TabIndex = 5;
      // 
      // lblTimeFormats
      // 
      this.lblTimeFormats.Appearance.Options.UseTextOptions = true;
      this.lblTimeFormats.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTimeFormats.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTimeFormats.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblTimeFormats.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblTimeFormats.Location = new System.Drawing.Point(6, 117);
      this.lblTimeFormats.Name = "lblTimeFormats";
      this.lblTimeFormats.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblTimeFormats.Size = new System.Drawing.Size(108, 26);
      this.lblTimeFormats.TabIndex = 6;
      this.lblTimeFormats.Text = "Time format";
      this.lblTimeFormats.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbTimeFormats
      // 
      this.cbTimeFormats.ComboFillSql = null;
      this.cbTimeFormats.DbController = this.dbController;
      this.cbTimeFormats.DbFieldName = "TIME_FORMAT";
      this.cbTimeFormats.DefaultValue = 1;
      this.cbTimeFormats.EditValue = 1;
      this.cbTimeFormats.LabelControl = this.lblTimeFormats;
      this.cbTimeFormats.Location = new System.Drawing.Point(120, 120);
      this.cbTimeFormats.Name = "cbTimeFormats";
      this.cbTimeFormats.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbTimeFormats.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("24 hours", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("AM/PM", 2, -1)});
      this.cbTimeFormats.Properties.PopupSizeable = true;
      this.cbTimeFormats.Size = new System.Drawing.Size(99, 20);
      this.cbTimeFormats.TabIndex = 7;
      // 
      // cbDateFormats
      // 
      this.cbDateFormats.ComboFillSql = null;
      this.cbDateFormats.DbController = this.dbController;
      this.cbDateFormats.DbFieldName = "DATE_FORMAT";
      this.cbDateFormats.DefaultValue = 1;
      this.cbDateFormats.EditValue = 1;
      this.cbDateFormats.LabelControl = this.lblDateFormats;
      this.cbDateFormats.Location = new System.Drawing.Point(120, 60);
      this.cbDateFormats.Name = "cbDateFormats";
      this.cbDateFormats.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbDateFormats.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("ddMMyyyy", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("MMddyyyy", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("yyyyMMdd", 3, -1)});
      this.cbDateFormats.Properties.PopupSizeable = true;
      this.cbDateFormats.Size = new System.Drawing.Size(99, 20);
      this.cbDateFormats.TabIndex = 3;
      // 
      // tabSalesParameters
      // 
      this.tabSalesParameters.AutoScroll = true;
      this.tabSalesParameters.Controls.Add(this.gbPaymentRounding);
      this.tabSalesParameters.Controls.Add(this.grpNoteAmounts);
      this.tabSalesParameters.Controls.Add(this.grpDefaults);
      this.tabSalesParameters.Name = "tabSalesParameters";
      this.tabSalesParameters.Size = new System.Drawing.Size(770, 564);
      this.tabSalesParameters.Text = "Sales parameters";
      // 
      // gbPaymentRounding
      // 
      this.gbPaymentRounding.Controls.Add(this.lblApplyOnPayments);
      this.gbPaymentRounding.Controls.Add(this.grdApplyForPayments);
      this.gbPaymentRounding.Controls.Add(this.gbDifferenceItem);
      this.gbPaymentRounding.Controls.Add(this.lblPayRoundFactor);
      this.gbPaymentRounding.Controls.Add(this.edDKCashRoundFactor);
      this.gbPaymentRounding.Controls.Add(this.lblRoundingMethod);
      this.gbPaymentRounding.Controls.Add(this.cbRoundingMethod);
      this.gbPaymentRounding.Location = new System.Drawing.Point(219, 223);
      this.gbPaymentRounding.Name = "gbPaymentRounding";
      this.gbPaymentRounding.Size = new System.Drawing.Size(731, 291);
      this.gbPaymentRounding.TabIndex = 2;
      this.gbPaymentRounding.Text = "Payment rounding";
      // 
      // lblApplyOnPayments
      // 
      this.lblApplyOnPayments.Appearance.Options.UseTextOptions = true;
      this.lblApplyOnPayments.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblApplyOnPayments.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblApplyOnPayments.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblApplyOnPayments.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblApplyOnPayments.Location = new System.Drawing.Point(326, 27);
      this.lblApplyOnPayments.Name = "lblApplyOnPayments";
    }
  }
}
