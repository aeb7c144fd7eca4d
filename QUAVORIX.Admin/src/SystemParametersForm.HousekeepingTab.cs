/*
 * Sets layout, captions and tooltips for the language, display-settings and housekeeping controls,
 * and binds most editors to a parameter field through the shared dbController, often with a
 * default value.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using QUAVORIX.Admin.Components;
using QUAVORIX.FrontEnd.SharedClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QUAVORIX.Admin.Server;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Update.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin {
	public partial class SystemParametersForm : FormBase {
		/// <summary>
		/// The controls are only configured here, not created, so they must already exist when this
		/// method runs.
		/// </summary>
		private void InitializeComponentPart4() {
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			this.lblArticleNumbering.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblArticleNumbering.Location = new System.Drawing.Point(11, 122);
			this.lblArticleNumbering.Name = "lblArticleNumbering";
			this.lblArticleNumbering.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblArticleNumbering.Size = new System.Drawing.Size(228, 26);
			this.lblArticleNumbering.TabIndex = 5;
			this.lblArticleNumbering.Text = "Sample: ";
			this.lblArticleNumbering.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpLanguages
			// 
			this.grpLanguages.Controls.Add(this.grpReportSettings);
			this.grpLanguages.Controls.Add(this.edTimeZone);
			this.grpLanguages.Controls.Add(this.grpCustomPalette);
			this.grpLanguages.Controls.Add(this.lblTimeZone);
			this.grpLanguages.Controls.Add(this.cbTimeZone);
			this.grpLanguages.Controls.Add(this.grdSystemLanguages);
			this.grpLanguages.Controls.Add(this.cbMultiCountry);
			this.grpLanguages.Location = new System.Drawing.Point(253, 3);
			this.grpLanguages.Name = "grpLanguages";
			this.grpLanguages.Size = new System.Drawing.Size(692, 410);
			this.grpLanguages.TabIndex = 2;
			this.grpLanguages.Text = "Languages";
			// 
			// grpReportSettings
			// 
			this.grpReportSettings.Controls.Add(this.chkReportHeaderCodeOnly);
			this.grpReportSettings.Location = new System.Drawing.Point(462, 183);
			this.grpReportSettings.Name = "grpReportSettings";
			this.grpReportSettings.Size = new System.Drawing.Size(221, 69);
			this.grpReportSettings.TabIndex = 9;
			this.grpReportSettings.Text = "Report display settings";
			// 
			// chkReportHeaderCodeOnly
			// 
			this.chkReportHeaderCodeOnly.DbController = this.dbController;
			this.chkReportHeaderCodeOnly.DbFieldName = "REP_HR_SHOW_CODE_ONLY";
			this.chkReportHeaderCodeOnly.DefaultValue = true;
			this.chkReportHeaderCodeOnly.Location = new System.Drawing.Point(6, 30);
			this.chkReportHeaderCodeOnly.Name = "chkReportHeaderCodeOnly";
			this.chkReportHeaderCodeOnly.Properties.Caption = "Show code only in report headers";
			this.chkReportHeaderCodeOnly.Size = new System.Drawing.Size(210, 20);
			this.chkReportHeaderCodeOnly.TabIndex = 0;
			// 
			// edTimeZone
			// 
			this.edTimeZone.DbController = this.dbController;
			this.edTimeZone.DbFieldName = "TIMEZONE";
			this.edTimeZone.LabelControl = this.lblTimeZone;
			this.edTimeZone.Location = new System.Drawing.Point(426, 30);
			this.edTimeZone.Name = "edTimeZone";
			this.edTimeZone.Properties.Appearance.Options.UseTextOptions = true;
			this.edTimeZone.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.edTimeZone.Properties.MaxLength = 1;
			this.edTimeZone.Size = new System.Drawing.Size(30, 20);
			this.edTimeZone.TabIndex = 5;
			this.edTimeZone.Visible = false;
			this.edTimeZone.EditValueChanged += new System.EventHandler(this.edTimeZone_EditValueChanged);
			// 
			// lblTimeZone
			// 
			this.lblTimeZone.Appearance.Options.UseTextOptions = true;
			this.lblTimeZone.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblTimeZone.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTimeZone.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblTimeZone.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblTimeZone.Location = new System.Drawing.Point(5, 52);
			this.lblTimeZone.Name = "lblTimeZone";
			this.lblTimeZone.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeZone.Size = new System.Drawing.Size(92, 26);
			this.lblTimeZone.TabIndex = 1;
			this.lblTimeZone.Text = "Time zone";
			this.lblTimeZone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpCustomPalette
			// 
			this.grpCustomPalette.CaptionImageOptions.Location = DevExpress.Utils.GroupElementLocation.AfterText;
			this.grpCustomPalette.Controls.Add(this.lblCustomPalette);
			this.grpCustomPalette.Controls.Add(this.cpCustomPalette);
			this.grpCustomPalette.Location = new System.Drawing.Point(462, 28);
			this.grpCustomPalette.Name = "grpCustomPalette";
			this.grpCustomPalette.Size = new System.Drawing.Size(221, 142);
			this.grpCustomPalette.TabIndex = 4;
			this.grpCustomPalette.Text = "Custom Palette";
			// 
			// lblCustomPalette
			// 
			this.lblCustomPalette.Appearance.Options.UseTextOptions = true;
			this.lblCustomPalette.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCustomPalette.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCustomPalette.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCustomPalette.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblCustomPalette.Location = new System.Drawing.Point(5, 24);
			this.lblCustomPalette.Name = "lblCustomPalette";
			this.lblCustomPalette.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCustomPalette.Size = new System.Drawing.Size(211, 39);
			this.lblCustomPalette.TabIndex = 0;
			this.lblCustomPalette.Text = "Select the colors for the custom palette by right-clicking on the placeholders";
			this.lblCustomPalette.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cpCustomPalette
			// 
			this.cpCustomPalette.CustomColors = new System.Drawing.Color[] {
        System.Drawing.Color.White,
        System.Drawing.Color.White,
        System.Drawing.Color.White,
        System.Drawing.Color.White,
        System.Drawing.Color.White,
        System.Drawing.Color.White,
        System.Drawing.Color.White,
        System.Drawing.Color.White,
        System.Drawing.Color.White,
        System.Drawing.Color.White};
			this.cpCustomPalette.DisplayedColors = QUAVORIX.Admin.Components.ColorPalette.ColorDisplay.Custom;
			this.cpCustomPalette.EditCustomColors = true;
			this.cpCustomPalette.Location = new System.Drawing.Point(5, 72);
			this.cpCustomPalette.Name = "cpCustomPalette";
			this.cpCustomPalette.Properties.AutoHeight = false;
			this.cpCustomPalette.Size = new System.Drawing.Size(211, 63);
			this.cpCustomPalette.TabIndex = 1;
			// 
			// cbTimeZone
			// 
			this.cbTimeZone.ComboFillSql = null;
			this.cbTimeZone.DbController = null;
			this.cbTimeZone.DbFieldName = "";
			this.cbTimeZone.LabelControl = this.lblTimeZone;
			this.cbTimeZone.Location = new System.Drawing.Point(103, 55);
			this.cbTimeZone.Name = "cbTimeZone";
			this.cbTimeZone.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbTimeZone.Properties.PopupSizeable = true;
			this.cbTimeZone.Size = new System.Drawing.Size(353, 20);
			this.cbTimeZone.TabIndex = 2;
			this.cbTimeZone.SelectedIndexChanged += new System.EventHandler(this.cbTimeZone_SelectedIndexChanged);
			// 
			// grdSystemLanguages
			// 
			this.grdSystemLanguages.Location = new System.Drawing.Point(6, 87);
			this.grdSystemLanguages.MainView = this.vwSystemLanguages;
			this.grdSystemLanguages.Name = "grdSystemLanguages";
			this.grdSystemLanguages.Size = new System.Drawing.Size(450, 317);
			this.grdSystemLanguages.TabIndex = 3;
			this.grdSystemLanguages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwSystemLanguages});
			// 
			// vwSystemLanguages
			// 
			this.vwSystemLanguages.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLanguageDescription,
            this.colEnabled,
            this.colMainLanguage});
			this.vwSystemLanguages.GridControl = this.grdSystemLanguages;
			this.vwSystemLanguages.Name = "vwSystemLanguages";
			this.vwSystemLanguages.OptionsBehavior.Editable = false;
			this.vwSystemLanguages.OptionsCustomization.AllowFilter = false;
			this.vwSystemLanguages.OptionsCustomization.AllowGroup = false;
			this.vwSystemLanguages.OptionsMenu.EnableColumnMenu = false;
			this.vwSystemLanguages.OptionsMenu.EnableFooterMenu = false;
			this.vwSystemLanguages.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwSystemLanguages.OptionsView.EnableAppearanceEvenRow = true;
			this.vwSystemLanguages.OptionsView.EnableAppearanceOddRow = true;
			this.vwSystemLanguages.OptionsView.ShowGroupPanel = false;
			this.vwSystemLanguages.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwSystemLanguages_CustomDrawCell);
			this.vwSystemLanguages.Click += new System.EventHandler(this.vwSystemLanguages_Click);
			// 
			// colLanguageDescription
			// 
			this.colLanguageDescription.Caption = "Language";
			this.colLanguageDescription.FieldName = "description";
			this.colLanguageDescription.Name = "colLanguageDescription";
			this.colLanguageDescription.Visible = true;
			this.colLanguageDescription.VisibleIndex = 0;
			this.colLanguageDescription.Width = 63;
			// 
			// colEnabled
			// 
			this.colEnabled.Caption = "Enabled";
			this.colEnabled.FieldName = "enabled";
			this.colEnabled.Name = "colEnabled";
			this.colEnabled.Visible = true;
			this.colEnabled.VisibleIndex = 1;
			this.colEnabled.Width = 83;
			// 
			// colMainLanguage
			// 
			this.colMainLanguage.Caption = "Main";
			this.colMainLanguage.FieldName = "main_language";
			this.colMainLanguage.Name = "colMainLanguage";
			this.colMainLanguage.Visible = true;
			this.colMainLanguage.VisibleIndex = 2;
			// 
			// grpDisplaySettings
			// 
			this.grpDisplaySettings.Controls.Add(this.cbSupplementsPosition);
			this.grpDisplaySettings.Controls.Add(this.quavorixLabelControl1);
			this.grpDisplaySettings.Controls.Add(this.chkAgeCheckFromCard);
			this.grpDisplaySettings.Controls.Add(this.chkDecimalsAllowed);
			this.grpDisplaySettings.Controls.Add(this.dbCustomerName);
			this.grpDisplaySettings.Controls.Add(this.chkShowCreditBalance);
			this.grpDisplaySettings.Controls.Add(this.chkShowPrepayBalance);
			this.grpDisplaySettings.Controls.Add(this.chkShowPrepayNum);
			this.grpDisplaySettings.Controls.Add(this.lblAutoRefresh);
			this.grpDisplaySettings.Controls.Add(this.edAutoRefresh);
			this.grpDisplaySettings.Controls.Add(this.chkShowCreditNum);
			this.grpDisplaySettings.Location = new System.Drawing.Point(3, 3);
			this.grpDisplaySettings.Name = "grpDisplaySettings";
			this.grpDisplaySettings.Size = new System.Drawing.Size(244, 252);
			this.grpDisplaySettings.TabIndex = 0;
			this.grpDisplaySettings.Text = "Data display settings";
			// 
			// cbSupplementsPosition
			// 
			this.cbSupplementsPosition.ComboFillSql = null;
			this.cbSupplementsPosition.DbController = this.dbController;
			this.cbSupplementsPosition.DbFieldName = "SUPPLEMENTS_TO_BOTTOM";
			this.cbSupplementsPosition.DefaultValue = 1;
			this.cbSupplementsPosition.Location = new System.Drawing.Point(121, 194);
			this.cbSupplementsPosition.Name = "cbSupplementsPosition";
			this.cbSupplementsPosition.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbSupplementsPosition.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Next to parent", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Bottom of list", 1, -1)});
			this.cbSupplementsPosition.Properties.PopupSizeable = true;
			this.cbSupplementsPosition.Size = new System.Drawing.Size(117, 20);
			this.cbSupplementsPosition.TabIndex = 10;
			this.cbSupplementsPosition.ToolTip = "Supplement position in sale list";
			// 
			// quavorixLabelControl1
			// 
			this.quavorixLabelControl1.Appearance.Options.UseTextOptions = true;
			this.quavorixLabelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.quavorixLabelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.quavorixLabelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.quavorixLabelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.quavorixLabelControl1.Location = new System.Drawing.Point(6, 194);
			this.quavorixLabelControl1.Name = "quavorixLabelControl1";
			this.quavorixLabelControl1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.quavorixLabelControl1.Size = new System.Drawing.Size(117, 16);
			this.quavorixLabelControl1.TabIndex = 9;
			this.quavorixLabelControl1.Text = "Supplements position";
			this.quavorixLabelControl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkAgeCheckFromCard
			// 
			this.chkAgeCheckFromCard.DbController = this.dbController;
			this.chkAgeCheckFromCard.DbFieldName = "AGE_CHECK_FROM_CARD";
			this.chkAgeCheckFromCard.Location = new System.Drawing.Point(6, 144);
			this.chkAgeCheckFromCard.Name = "chkAgeCheckFromCard";
			this.chkAgeCheckFromCard.Properties.Caption = "Age check from card";
			this.chkAgeCheckFromCard.Size = new System.Drawing.Size(233, 20);
			this.chkAgeCheckFromCard.TabIndex = 5;
			// 
			// chkDecimalsAllowed
			// 
			this.chkDecimalsAllowed.DbController = this.dbController;
			this.chkDecimalsAllowed.DbFieldName = "DECIMALS_ALLOWED";
			this.chkDecimalsAllowed.DefaultValue = true;
			this.chkDecimalsAllowed.Location = new System.Drawing.Point(6, 169);
			this.chkDecimalsAllowed.Name = "chkDecimalsAllowed";
			this.chkDecimalsAllowed.Properties.Caption = "Decimals Allowed";
			this.chkDecimalsAllowed.Size = new System.Drawing.Size(232, 20);
			toolTipTitleItem1.Text = "Decimals Allowed:";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "When disabled, entered prices cannot have values that aren\'t multiples of RoundFa" +
    "ctor. \r\nWhen true, a warning is shown but it is possible to continue.";
			superToolTip2.Items.Add(toolTipTitleItem1);
			superToolTip2.Items.Add(toolTipItem1);
			this.chkDecimalsAllowed.SuperTip = superToolTip2;
			this.chkDecimalsAllowed.TabIndex = 6;
			// 
			// dbCustomerName
			// 
			this.dbCustomerName.DbController = this.dbController;
			this.dbCustomerName.DbFieldName = "SHOW_CUSTOMER_NAME";
			this.dbCustomerName.DefaultValue = true;
			this.dbCustomerName.Location = new System.Drawing.Point(6, 122);
			this.dbCustomerName.Name = "dbCustomerName";
			this.dbCustomerName.Properties.Caption = "Show customer name";
			this.dbCustomerName.Size = new System.Drawing.Size(233, 20);
			this.dbCustomerName.TabIndex = 4;
			// 
			// lblAutoRefresh
			// 
			this.lblAutoRefresh.Appearance.Options.UseTextOptions = true;
			this.lblAutoRefresh.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblAutoRefresh.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblAutoRefresh.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblAutoRefresh.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblAutoRefresh.Location = new System.Drawing.Point(5, 216);
			this.lblAutoRefresh.Name = "lblAutoRefresh";
			this.lblAutoRefresh.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblAutoRefresh.Size = new System.Drawing.Size(154, 26);
			this.lblAutoRefresh.TabIndex = 7;
			this.lblAutoRefresh.Text = "Interval for automatic refresh of grids";
			this.lblAutoRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edAutoRefresh
			// 
			this.edAutoRefresh.DbController = this.dbController;
			this.edAutoRefresh.DbFieldName = "AUTO_REFRESH";
			this.edAutoRefresh.DbValue = 0;
			this.edAutoRefresh.DefaultValue = 20;
			this.edAutoRefresh.EditValue = new System.DateTime(2005, 12, 18, 0, 0, 0, 0);
			this.edAutoRefresh.LabelControl = this.lblAutoRefresh;
			this.edAutoRefresh.Location = new System.Drawing.Point(165, 220);
			this.edAutoRefresh.Name = "edAutoRefresh";
			this.edAutoRefresh.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edAutoRefresh.Properties.Mask.EditMask = "HH:mm";
			this.edAutoRefresh.Size = new System.Drawing.Size(73, 20);
			this.edAutoRefresh.TabIndex = 8;
			// 
			// tabHousekeeping
			// 
			this.tabHousekeeping.AutoScroll = true;
			this.tabHousekeeping.Controls.Add(this.grpLogSettings);
			this.tabHousekeeping.Controls.Add(this.grpHousekeeping);
			this.tabHousekeeping.Controls.Add(this.grpFiscalArchiving);
			this.tabHousekeeping.Name = "tabHousekeeping";
			this.tabHousekeeping.Size = new System.Drawing.Size(972, 564);
			this.tabHousekeeping.Text = "Log / Housekeeping";
			// 
			// grpLogSettings
			// 
			this.grpLogSettings.CaptionImageOptions.Location = DevExpress.Utils.GroupElementLocation.AfterText;
			this.grpLogSettings.Controls.Add(this.chkLogLoginLogout);
			this.grpLogSettings.Controls.Add(this.chkLogActiveOperators);
			this.grpLogSettings.Location = new System.Drawing.Point(11, 13);
			this.grpLogSettings.Name = "grpLogSettings";
			this.grpLogSettings.Size = new System.Drawing.Size(244, 95);
			this.grpLogSettings.TabIndex = 0;
			this.grpLogSettings.Text = "Log Settings";
			// 
			// chkLogLoginLogout
			// 
			this.chkLogLoginLogout.DbController = this.dbController;
			this.chkLogLoginLogout.DbFieldName = "LOG_LOGIN_LOGOUT";
			this.chkLogLoginLogout.Location = new System.Drawing.Point(15, 32);
			this.chkLogLoginLogout.Name = "chkLogLoginLogout";
			this.chkLogLoginLogout.Properties.Caption = "Log login / logout into Activity Log";
			this.chkLogLoginLogout.Size = new System.Drawing.Size(216, 20);
			this.chkLogLoginLogout.TabIndex = 0;
			// 
			// chkLogActiveOperators
			// 
			this.chkLogActiveOperators.DbController = this.dbController;
			this.chkLogActiveOperators.DbFieldName = "LOG_ACTIVE_OPERATORS";
			this.chkLogActiveOperators.Location = new System.Drawing.Point(15, 61);
			this.chkLogActiveOperators.Name = "chkLogActiveOperators";
			this.chkLogActiveOperators.Properties.Caption = "Log active operators";
			this.chkLogActiveOperators.Size = new System.Drawing.Size(216, 20);
			this.chkLogActiveOperators.TabIndex = 1;
			// 
			// grpHousekeeping
			// 
			this.grpHousekeeping.CaptionImageOptions.Location = DevExpress.Utils.GroupElementLocation.AfterText;
			this.grpHousekeeping.Controls.Add(this.edCashflowInterval);
			this.grpHousekeeping.Controls.Add(this.lblCashflowInterval);
			this.grpHousekeeping.Controls.Add(this.teHousekeepingTime);
			this.grpHousekeeping.Controls.Add(this.grpServerHousekeeping);
			this.grpHousekeeping.Controls.Add(this.grpClientHousekeeping);
			this.grpHousekeeping.Controls.Add(this.lblCashflowEnd);
			this.grpHousekeeping.Controls.Add(this.edCashflowEnd);
			this.grpHousekeeping.Controls.Add(this.lblHousekeepingTime);
			this.grpHousekeeping.Controls.Add(this.lblCashflowStart);
			this.grpHousekeeping.Controls.Add(this.edCashflowStart);
			this.grpHousekeeping.Location = new System.Drawing.Point(11, 114);
			this.grpHousekeeping.Name = "grpHousekeeping";
			this.grpHousekeeping.Size = new System.Drawing.Size(835, 363);
			this.grpHousekeeping.TabIndex = 2;
			this.grpHousekeeping.Text = "Housekeeping";
			// 
			// edCashflowInterval
			// 
			this.edCashflowInterval.DbController = this.dbController;
			this.edCashflowInterval.DbFieldName = "CASHFLOW_INTERVAL";
			this.edCashflowInterval.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.edCashflowInterval.LabelControl = this.lblCashflowInterval;
			this.edCashflowInterval.Location = new System.Drawing.Point(170, 328);
			this.edCashflowInterval.Name = "edCashflowInterval";
			this.edCashflowInterval.Properties.Appearance.Options.UseTextOptions = true;
			this.edCashflowInterval.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edCashflowInterval.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edCashflowInterval.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edCashflowInterval.Properties.MaxLength = 0;
			this.edCashflowInterval.Size = new System.Drawing.Size(69, 20);
			this.edCashflowInterval.TabIndex = 20;
			// 
			// lblCashflowInterval
			// 
			this.lblCashflowInterval.Appearance.Options.UseTextOptions = true;
			this.lblCashflowInterval.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCashflowInterval.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCashflowInterval.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCashflowInterval.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblCashflowInterval.Location = new System.Drawing.Point(23, 325);
			this.lblCashflowInterval.Name = "lblCashflowInterval";
			this.lblCashflowInterval.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCashflowInterval.Size = new System.Drawing.Size(136, 26);
			this.lblCashflowInterval.TabIndex = 21;
			this.lblCashflowInterval.Text = "Cashflow Interval (mins)";
			this.lblCashflowInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// teHousekeepingTime
			// 
			this.teHousekeepingTime.DbController = this.dbController;
			this.teHousekeepingTime.DbFieldName = "HOUSEKEEPING_TIME";
			this.teHousekeepingTime.DbValue = 0;
			this.teHousekeepingTime.DefaultValue = 10;
			this.teHousekeepingTime.EditValue = new System.DateTime(2004, 5, 31, 0, 0, 0, 0);
			this.teHousekeepingTime.LabelControl = this.lblHousekeepingTime;
			this.teHousekeepingTime.Location = new System.Drawing.Point(170, 250);
			this.teHousekeepingTime.Name = "teHousekeepingTime";
			this.teHousekeepingTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.teHousekeepingTime.Properties.Mask.EditMask = "HH:mm";
			this.teHousekeepingTime.Size = new System.Drawing.Size(69, 20);
			this.teHousekeepingTime.TabIndex = 1;
			// 
			// lblHousekeepingTime
			// 
			this.lblHousekeepingTime.Appearance.Options.UseTextOptions = true;
			this.lblHousekeepingTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblHousekeepingTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblHousekeepingTime.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblHousekeepingTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblHousekeepingTime.Location = new System.Drawing.Point(23, 244);
			this.lblHousekeepingTime.Name = "lblHousekeepingTime";
			this.lblHousekeepingTime.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblHousekeepingTime.Size = new System.Drawing.Size(136, 26);
			this.lblHousekeepingTime.TabIndex = 0;
			this.lblHousekeepingTime.Text = "Housekeeping Start Time";
			this.lblHousekeepingTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpServerHousekeeping
			// 
			this.grpServerHousekeeping.CaptionImageOptions.Location = DevExpress.Utils.GroupElementLocation.AfterText;
			this.grpServerHousekeeping.Controls.Add(this.lblCouponWhitelistDays);
			this.grpServerHousekeeping.Controls.Add(this.edCouponWhitelistDays);
			this.grpServerHousekeeping.Controls.Add(this.lblSerializedTransactionsDays);
			this.grpServerHousekeeping.Controls.Add(this.edSerializedTransactionsDays);
			this.grpServerHousekeeping.Controls.Add(this.lblPrintJobDays);
			this.grpServerHousekeeping.Controls.Add(this.edPrintJobDays);
			this.grpServerHousekeeping.Controls.Add(this.lblExpiredPlaceholderDays);
			this.grpServerHousekeeping.Controls.Add(this.edExpiredPlaceholderDays);
			this.grpServerHousekeeping.Location = new System.Drawing.Point(568, 23);
			this.grpServerHousekeeping.Name = "grpServerHousekeeping";
			this.grpServerHousekeeping.Size = new System.Drawing.Size(234, 215);
			this.grpServerHousekeeping.TabIndex = 1;
			this.grpServerHousekeeping.Text = "Server Side";
			// 
			// lblCouponWhitelistDays
			// 
			this.lblCouponWhitelistDays.Appearance.Options.UseTextOptions = true;
			this.lblCouponWhitelistDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCouponWhitelistDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCouponWhitelistDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCouponWhitelistDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblCouponWhitelistDays.Location = new System.Drawing.Point(7, 156);
			this.lblCouponWhitelistDays.Name = "lblCouponWhitelistDays";
			this.lblCouponWhitelistDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCouponWhitelistDays.Size = new System.Drawing.Size(138, 26);
			this.lblCouponWhitelistDays.TabIndex = 8;
			this.lblCouponWhitelistDays.Text = "Coupon whitelist days";
			this.lblCouponWhitelistDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edCouponWhitelistDays
			// 
			this.edCouponWhitelistDays.DbController = this.dbController;
			this.edCouponWhitelistDays.DbFieldName = "COUPON_WHITELIST_DAYS";
			this.edCouponWhitelistDays.LabelControl = this.lblCouponWhitelistDays;
			this.edCouponWhitelistDays.Location = new System.Drawing.Point(151, 159);
			this.edCouponWhitelistDays.Name = "edCouponWhitelistDays";
			this.edCouponWhitelistDays.Size = new System.Drawing.Size(69, 20);
			this.edCouponWhitelistDays.TabIndex = 9;
			this.edCouponWhitelistDays.ToolTip = "This is the number of days that serialized transaction infos are kept in the data" +
    "base before deletion.";
			// 
			// lblSerializedTransactionsDays
			// 
			this.lblSerializedTransactionsDays.Appearance.Options.UseTextOptions = true;
			this.lblSerializedTransactionsDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblSerializedTransactionsDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblSerializedTransactionsDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblSerializedTransactionsDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblSerializedTransactionsDays.Location = new System.Drawing.Point(7, 122);
			this.lblSerializedTransactionsDays.Name = "lblSerializedTransactionsDays";
			this.lblSerializedTransactionsDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblSerializedTransactionsDays.Size = new System.Drawing.Size(138, 26);
			this.lblSerializedTransactionsDays.TabIndex = 6;
			this.lblSerializedTransactionsDays.Text = "Serialized transactions days";
			this.lblSerializedTransactionsDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edSerializedTransactionsDays
			// 
			this.edSerializedTransactionsDays.DbController = this.dbController;
			this.edSerializedTransactionsDays.DbFieldName = "SERIALIZED_TRANSACTIONS_DAYS";
			this.edSerializedTransactionsDays.LabelControl = this.lblSerializedTransactionsDays;
			this.edSerializedTransactionsDays.Location = new System.Drawing.Point(151, 125);
			this.edSerializedTransactionsDays.Name = "edSerializedTransactionsDays";
			this.edSerializedTransactionsDays.Size = new System.Drawing.Size(69, 20);
			this.edSerializedTransactionsDays.TabIndex = 7;
			this.edSerializedTransactionsDays.ToolTip = "This is the number of days that serialized transaction infos are kept in the data" +
    "base before deletion.";
			// 
			// lblPrintJobDays
			// 
			this.lblPrintJobDays.Appearance.Options.UseTextOptions = true;
			this.lblPrintJobDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblPrintJobDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblPrintJobDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblPrintJobDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblPrintJobDays.Location = new System.Drawing.Point(7, 55);
			this.lblPrintJobDays.Name = "lblPrintJobDays";
			this.lblPrintJobDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblPrintJobDays.Size = new System.Drawing.Size(136, 26);
			this.lblPrintJobDays.TabIndex = 2;
			this.lblPrintJobDays.Text = "Printed data days";
			this.lblPrintJobDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edPrintJobDays
			// 
			this.edPrintJobDays.DbController = this.dbController;
			this.edPrintJobDays.DbFieldName = "PRINTOUT_DATA_DAYS";
			this.edPrintJobDays.DefaultValue = "0";
			this.edPrintJobDays.LabelControl = this.lblPrintJobDays;
			this.edPrintJobDays.Location = new System.Drawing.Point(151, 58);
			this.edPrintJobDays.Name = "edPrintJobDays";
			this.edPrintJobDays.Size = new System.Drawing.Size(69, 20);
			this.edPrintJobDays.TabIndex = 3;
			this.edPrintJobDays.ToolTip = "This is the number of days that printed data infos are kept in the database befor" +
    "e deletion.";
			// 
			// lblExpiredPlaceholderDays
			// 
			this.lblExpiredPlaceholderDays.Appearance.Options.UseTextOptions = true;
			this.lblExpiredPlaceholderDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblExpiredPlaceholderDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblExpiredPlaceholderDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblExpiredPlaceholderDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblExpiredPlaceholderDays.Location = new System.Drawing.Point(7, 87);
			this.lblExpiredPlaceholderDays.Name = "lblExpiredPlaceholderDays";
			this.lblExpiredPlaceholderDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblExpiredPlaceholderDays.Size = new System.Drawing.Size(136, 26);
			this.lblExpiredPlaceholderDays.TabIndex = 4;
			this.lblExpiredPlaceholderDays.Text = "Expired key placeholder keep days";
			this.lblExpiredPlaceholderDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edExpiredPlaceholderDays
			// 
			this.edExpiredPlaceholderDays.DbController = this.dbController;
			this.edExpiredPlaceholderDays.DbFieldName = "EXPIRED_PLACEHOLDER_CONV_DAYS";
			this.edExpiredPlaceholderDays.DefaultValue = "0";
			this.edExpiredPlaceholderDays.LabelControl = this.lblExpiredPlaceholderDays;
			this.edExpiredPlaceholderDays.Location = new System.Drawing.Point(151, 90);
			this.edExpiredPlaceholderDays.Name = "edExpiredPlaceholderDays";
			this.edExpiredPlaceholderDays.Size = new System.Drawing.Size(69, 20);
			this.edExpiredPlaceholderDays.TabIndex = 5;
			this.edExpiredPlaceholderDays.ToolTip = "Expired placeholders conversions will be kept in database for this number of days" +
    ", and then they will be automatically purged";
			// 
			// grpClientHousekeeping
			// 
			this.grpClientHousekeeping.Controls.Add(this.lblTraceDays);
			this.grpClientHousekeeping.Controls.Add(this.grpFrontendHousekeeping);
			this.grpClientHousekeeping.Controls.Add(this.grpAdminHousekeeping);
			this.grpClientHousekeeping.Controls.Add(this.edTraceDays);
			this.grpClientHousekeeping.Location = new System.Drawing.Point(8, 23);
			this.grpClientHousekeeping.Name = "grpClientHousekeeping";
			this.grpClientHousekeeping.Size = new System.Drawing.Size(545, 215);
			this.grpClientHousekeeping.TabIndex = 0;
			this.grpClientHousekeeping.Text = "Client Side";
			// 
			// lblTraceDays
			// 
			this.lblTraceDays.Appearance.Options.UseTextOptions = true;
			this.lblTraceDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblTraceDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTraceDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblTraceDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblTraceDays.Location = new System.Drawing.Point(22, 26);
			this.lblTraceDays.Name = "lblTraceDays";
			this.lblTraceDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTraceDays.Size = new System.Drawing.Size(136, 26);
			this.lblTraceDays.TabIndex = 0;
			this.lblTraceDays.Text = "Trace days";
			this.lblTraceDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpFrontendHousekeeping
			// 
			this.grpFrontendHousekeeping.CaptionImageOptions.Location = DevExpress.Utils.GroupElementLocation.AfterText;
			this.grpFrontendHousekeeping.Controls.Add(this.teDeviceCheckInterval);
			this.grpFrontendHousekeeping.Controls.Add(this.lblDeviceCheckInterval);
			this.grpFrontendHousekeeping.Controls.Add(this.lblJournalDays);
			this.grpFrontendHousekeeping.Controls.Add(this.lblAheadDownloadDays);
			this.grpFrontendHousekeeping.Controls.Add(this.edAheadDownloadDays);
			this.grpFrontendHousekeeping.Controls.Add(this.edClosedShiftsKeepDays);
			this.grpFrontendHousekeeping.Controls.Add(this.edTransactionDays);
			this.grpFrontendHousekeeping.Controls.Add(this.lblClosedShiftsKeepDays);
			this.grpFrontendHousekeeping.Controls.Add(this.lblTransactionDays);
			this.grpFrontendHousekeeping.Controls.Add(this.edJournalDays);
			this.grpFrontendHousekeeping.Location = new System.Drawing.Point(259, 23);
			this.grpFrontendHousekeeping.Name = "grpFrontendHousekeeping";
			this.grpFrontendHousekeeping.Size = new System.Drawing.Size(267, 183);
			this.grpFrontendHousekeeping.TabIndex = 3;
			this.grpFrontendHousekeeping.Text = "Frontend";
			// 
			// teDeviceCheckInterval
			// 
			this.teDeviceCheckInterval.DbController = this.dbController;
			this.teDeviceCheckInterval.DbFieldName = "DEV_CHK_SECONDS_INTERVAL";
			this.teDeviceCheckInterval.DbValue = 0;
			this.teDeviceCheckInterval.DefaultValue = 10;
			this.teDeviceCheckInterval.EditValue = new System.DateTime(2004, 5, 31, 0, 0, 0, 0);
			this.teDeviceCheckInterval.LabelControl = this.lblDeviceCheckInterval;
			this.teDeviceCheckInterval.Location = new System.Drawing.Point(157, 150);
			this.teDeviceCheckInterval.Name = "teDeviceCheckInterval";
			this.teDeviceCheckInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.teDeviceCheckInterval.Properties.Mask.EditMask = "HH:mm";
			this.teDeviceCheckInterval.Size = new System.Drawing.Size(69, 20);
			this.teDeviceCheckInterval.TabIndex = 22;
			this.teDeviceCheckInterval.ToolTip = "This is the number of seconds between each automatic device check performed on t" +
    "ills.";
			// 
			// lblDeviceCheckInterval
			// 
			this.lblDeviceCheckInterval.Appearance.Options.UseTextOptions = true;
			this.lblDeviceCheckInterval.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDeviceCheckInterval.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDeviceCheckInterval.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDeviceCheckInterval.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblDeviceCheckInterval.Location = new System.Drawing.Point(13, 146);
			this.lblDeviceCheckInterval.Name = "lblDeviceCheckInterval";
			this.lblDeviceCheckInterval.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDeviceCheckInterval.Size = new System.Drawing.Size(136, 26);
			this.lblDeviceCheckInterval.TabIndex = 8;
			this.lblDeviceCheckInterval.Text = "Interval for device check on tills";
			this.lblDeviceCheckInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblJournalDays
			// 
			this.lblJournalDays.Appearance.Options.UseTextOptions = true;
			this.lblJournalDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblJournalDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblJournalDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblJournalDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblJournalDays.Location = new System.Drawing.Point(13, 24);
			this.lblJournalDays.Name = "lblJournalDays";
			this.lblJournalDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblJournalDays.Size = new System.Drawing.Size(136, 26);
			this.lblJournalDays.TabIndex = 0;
			this.lblJournalDays.Text = "Journal days";
			this.lblJournalDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAheadDownloadDays
			// 
			this.lblAheadDownloadDays.Appearance.Options.UseTextOptions = true;
			this.lblAheadDownloadDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblAheadDownloadDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblAheadDownloadDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblAheadDownloadDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblAheadDownloadDays.Location = new System.Drawing.Point(13, 117);
			this.lblAheadDownloadDays.Name = "lblAheadDownloadDays";
			this.lblAheadDownloadDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblAheadDownloadDays.Size = new System.Drawing.Size(136, 26);
			this.lblAheadDownloadDays.TabIndex = 6;
			this.lblAheadDownloadDays.Text = "Ahead download days";
			this.lblAheadDownloadDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edAheadDownloadDays
			// 
			this.edAheadDownloadDays.DbController = this.dbController;
			this.edAheadDownloadDays.DbFieldName = "AHEAD_DOWNLOAD_DAYS";
			this.edAheadDownloadDays.DefaultValue = "0";
			this.edAheadDownloadDays.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.edAheadDownloadDays.LabelControl = this.lblAheadDownloadDays;
			this.edAheadDownloadDays.Location = new System.Drawing.Point(157, 120);
			this.edAheadDownloadDays.Name = "edAheadDownloadDays";
			this.edAheadDownloadDays.Properties.Appearance.Options.UseTextOptions = true;
			this.edAheadDownloadDays.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edAheadDownloadDays.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edAheadDownloadDays.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edAheadDownloadDays.Size = new System.Drawing.Size(69, 20);
			this.edAheadDownloadDays.TabIndex = 7;
			this.edAheadDownloadDays.ToolTip = "This is the number of days in advance for the loading in the db local of the Pric" +
    "e changes (Articles and Menus), and Key scheduling changes.";
			// 
			// lblClosedShiftsKeepDays
			// 
			this.lblClosedShiftsKeepDays.Appearance.Options.UseTextOptions = true;
			this.lblClosedShiftsKeepDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblClosedShiftsKeepDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblClosedShiftsKeepDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblClosedShiftsKeepDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblClosedShiftsKeepDays.Location = new System.Drawing.Point(13, 87);
			this.lblClosedShiftsKeepDays.Name = "lblClosedShiftsKeepDays";
			this.lblClosedShiftsKeepDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblClosedShiftsKeepDays.Size = new System.Drawing.Size(136, 26);
			this.lblClosedShiftsKeepDays.TabIndex = 4;
			this.lblClosedShiftsKeepDays.Text = "Days of retention on tills for closed shifts";
			this.lblClosedShiftsKeepDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edClosedShiftsKeepDays
			// 
			this.edClosedShiftsKeepDays.DbController = this.dbController;
			this.edClosedShiftsKeepDays.DbFieldName = "CLOSED_SHIFTS_DAYS";
			this.edClosedShiftsKeepDays.DefaultValue = "0";
			this.edClosedShiftsKeepDays.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.edClosedShiftsKeepDays.LabelControl = this.lblClosedShiftsKeepDays;
			this.edClosedShiftsKeepDays.Location = new System.Drawing.Point(157, 90);
		}
	}
}
