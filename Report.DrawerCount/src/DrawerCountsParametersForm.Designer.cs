using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace Report.DrawerCount
{
    partial class DrawerCountsParametersForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.btnSearch = new SimpleButton();
            this.lblShop = new QUAVORIXLabelControl();
            this.cbShop = new DbSearchComboBox();
            this.lblTill = new QUAVORIXLabelControl();
            this.cbTill = new DbSearchComboBox();
            this.grpSelection = new GroupControl();
            this.grdSelection = new GridControl();
            this.vwSelection = new GridView();
            this.grpCountType = new GroupControl();
            this.rbBoth = new CheckEdit();
            this.rbFinal = new CheckEdit();
            this.rbInitial = new CheckEdit();
            this.lblOperator = new QUAVORIXLabelControl();
            this.cbOperator = new DbComboBox();
            this.grpReferenceDate = new GroupControl();
            this.rbBookkeepingDate = new DbCheckEdit();
            this.rbSolarDate = new DbCheckEdit();
            this.lblDateTo = new QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIXLabelControl();
            this.edDateTo = new DbDateEdit();
            this.edDateFrom = new DbDateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSelection)).BeginInit();
            this.grpSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCountType)).BeginInit();
            this.grpCountType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbBoth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbFinal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbInitial.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReferenceDate)).BeginInit();
            this.grpReferenceDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbBookkeepingDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbSolarDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(467, 523);
            this.btnClose.TabIndex = 2;
            // 
            // btnStart
            // 
            this.btnStart.Appearance.Options.UseTextOptions = true;
            this.btnStart.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.btnStart.Enabled = false;
            this.btnStart.Location = new System.Drawing.Point(356, 523);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "&Print selected";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Font = new Font("Tahoma", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Appearance.ForeColor = Color.Firebrick;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.lblTitle.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblTitle.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblTitle.Size = new System.Drawing.Size(578, 63);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "Drawer count report";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(21, 513);
            this.gcPageOrientation.Size = new System.Drawing.Size(219, 45);
            this.gcPageOrientation.Visible = true;
            // 
            // rdGroupPortrait.Properties
            // 
            this.rdGroupPortrait.EditValue = true;
            this.rdGroupPortrait.Location = new System.Drawing.Point(139, 23);
            this.rdGroupPortrait.TabStop = true;
            // 
            // rdGroupLandscape.Properties
            // 
            this.rdGroupLandscape.EditValue = false;
            this.rdGroupLandscape.TabStop = false;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(17, 232);
            this.lCustomReports.Size = new System.Drawing.Size(91, 20);
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(114, 232);
            this.cbCustomReports.Size = new System.Drawing.Size(193, 20);
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(114, 233);
            this.cbReportLanguage.Size = new System.Drawing.Size(193, 20);
            this.cbReportLanguage.Visible = true;
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(17, 237);
            this.lblReportLanguage.Visible = true;
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(114, 268);
            this.cbCurrency.Size = new System.Drawing.Size(193, 20);
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblCurrency.Location = new System.Drawing.Point(17, 272);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(246, 523);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(96, 35);
            this.btnSearch.TabIndex = 0;
            this.btnSearch.Text = "&Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblShop
            // 
            this.lblShop.Appearance.Options.UseTextOptions = true;
            this.lblShop.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblShop.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblShop.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblShop.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblShop.Location = new System.Drawing.Point(17, 125);
            this.lblShop.Name = "lblShop";
            this.lblShop.Padding = new Padding(3, 0, 3, 0);
            this.lblShop.Size = new System.Drawing.Size(91, 26);
            this.lblShop.TabIndex = 8;
            this.lblShop.Text = "Shop";
            this.lblShop.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbShop
            // 
            this.cbShop.AlphanumericSort = true;
            this.cbShop.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM shops",
        "!!ShopsFilter"};
            this.cbShop.DbController = null;
            this.cbShop.DbFieldName = null;
            this.cbShop.EditWidth = 80;
            this.cbShop.LabelControl = this.lblShop;
            this.cbShop.Location = new System.Drawing.Point(114, 128);
            this.cbShop.Name = "cbShop";
            this.cbShop.NullDescription = "(none)";
            this.cbShop.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.cbShop.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.cbShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbShop.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbShop.Size = new System.Drawing.Size(193, 20);
            this.cbShop.TabIndex = 9;
            this.cbShop.ToOpenFormName = null;
            this.cbShop.EditValueChanged += new System.EventHandler(this.cbShop_EditValueChanged);
            // 
            // lblTill
            // 
            this.lblTill.Appearance.Options.UseTextOptions = true;
            this.lblTill.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblTill.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblTill.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblTill.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblTill.Location = new System.Drawing.Point(17, 160);
            this.lblTill.Name = "lblTill";
            this.lblTill.Padding = new Padding(3, 0, 3, 0);
            this.lblTill.Size = new System.Drawing.Size(91, 26);
            this.lblTill.TabIndex = 10;
            this.lblTill.Text = "Till";
            this.lblTill.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbTill
            // 
            this.cbTill.AlphanumericSort = true;
            this.cbTill.ComboFillSql = new string[] {
        "SELECT tills.id, tills.code , tills.description",
        "FROM tills",
        "INNER JOIN shops ON (shops.id = tills.shop_id)",
        "!!ShopsFilter"};
            this.cbTill.DbController = null;
            this.cbTill.DbFieldName = null;
            this.cbTill.EditWidth = 80;
            this.cbTill.LabelControl = this.lblTill;
            this.cbTill.Location = new System.Drawing.Point(114, 163);
            this.cbTill.Name = "cbTill";
            this.cbTill.NullDescription = "(none)";
            this.cbTill.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.cbTill.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.cbTill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTill.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbTill.Size = new System.Drawing.Size(193, 20);
            this.cbTill.TabIndex = 11;
            this.cbTill.ToOpenFormName = null;
            // 
            // grpSelection
            // 
            this.grpSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSelection.Controls.Add(this.grdSelection);
            this.grpSelection.Location = new System.Drawing.Point(19, 269);
            this.grpSelection.Name = "grpSelection";
            this.grpSelection.Size = new System.Drawing.Size(544, 238);
            this.grpSelection.TabIndex = 15;
            this.grpSelection.Text = "Selected drawer counts";
            // 
            // grdSelection
            // 
            this.grdSelection.Dock = DockStyle.Fill;
            this.grdSelection.Location = new System.Drawing.Point(2, 20);
            this.grdSelection.MainView = this.vwSelection;
            this.grdSelection.Name = "grdSelection";
            this.grdSelection.Size = new System.Drawing.Size(540, 216);
            this.grdSelection.TabIndex = 0;
            this.grdSelection.TabStop = false;
            this.grdSelection.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwSelection});
            // 
            // vwSelection
            // 
            this.vwSelection.GridControl = this.grdSelection;
            this.vwSelection.Name = "vwSelection";
            this.vwSelection.OptionsBehavior.Editable = false;
            this.vwSelection.OptionsCustomization.AllowColumnMoving = false;
            this.vwSelection.OptionsCustomization.AllowGroup = false;
            this.vwSelection.OptionsView.ShowGroupPanel = false;
            this.vwSelection.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.vwSelection_CustomColumnDisplayText);
            // 
            // grpCountType
            // 
            this.grpCountType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCountType.Controls.Add(this.rbBoth);
            this.grpCountType.Controls.Add(this.rbFinal);
            this.grpCountType.Controls.Add(this.rbInitial);
            this.grpCountType.Location = new System.Drawing.Point(332, 163);
            this.grpCountType.Name = "grpCountType";
            this.grpCountType.Size = new System.Drawing.Size(229, 90);
            this.grpCountType.TabIndex = 14;
            this.grpCountType.Text = "Drawer count type";
            // 
            // rbBoth
            // 
            this.rbBoth.EditValue = true;
            this.rbBoth.Location = new System.Drawing.Point(90, 24);
            this.rbBoth.Name = "rbBoth";
            this.rbBoth.Properties.Caption = "Both";
            this.rbBoth.Properties.CheckStyle = CheckStyles.Radio;
            this.rbBoth.Properties.RadioGroupIndex = 1;
            this.rbBoth.Size = new System.Drawing.Size(124, 19);
            this.rbBoth.TabIndex = 2;
            // 
            // rbFinal
            // 
            this.rbFinal.Location = new System.Drawing.Point(18, 53);
            this.rbFinal.Name = "rbFinal";
            this.rbFinal.Properties.Caption = "Final";
            this.rbFinal.Properties.CheckStyle = CheckStyles.Radio;
            this.rbFinal.Properties.RadioGroupIndex = 1;
            this.rbFinal.Size = new System.Drawing.Size(135, 19);
            this.rbFinal.TabIndex = 1;
            this.rbFinal.TabStop = false;
            // 
            // rbInitial
            // 
            this.rbInitial.Location = new System.Drawing.Point(18, 24);
            this.rbInitial.Name = "rbInitial";
            this.rbInitial.Properties.Caption = "Initial";
            this.rbInitial.Properties.CheckStyle = CheckStyles.Radio;
            this.rbInitial.Properties.RadioGroupIndex = 1;
            this.rbInitial.Size = new System.Drawing.Size(135, 19);
            this.rbInitial.TabIndex = 0;
            this.rbInitial.TabStop = false;
            // 
            // lblOperator
            // 
            this.lblOperator.Appearance.Options.UseTextOptions = true;
            this.lblOperator.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblOperator.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblOperator.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblOperator.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblOperator.Location = new System.Drawing.Point(17, 195);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.Padding = new Padding(3, 0, 3, 0);
            this.lblOperator.Size = new System.Drawing.Size(91, 26);
            this.lblOperator.TabIndex = 12;
            this.lblOperator.Text = "Operator";
            this.lblOperator.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbOperator
            // 
            this.cbOperator.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.cbOperator.DbController = null;
            this.cbOperator.DbFieldName = null;
            this.cbOperator.LabelControl = this.lblOperator;
            this.cbOperator.Location = new System.Drawing.Point(114, 198);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.NullDescription = "(none)";
            this.cbOperator.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.cbOperator.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.cbOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOperator.Properties.PopupSizeable = true;
            this.cbOperator.Size = new System.Drawing.Size(193, 20);
            this.cbOperator.TabIndex = 13;
            // 
            // grpReferenceDate
            // 
            this.grpReferenceDate.Controls.Add(this.rbBookkeepingDate);
            this.grpReferenceDate.Controls.Add(this.rbSolarDate);
            this.grpReferenceDate.Location = new System.Drawing.Point(332, 63);
            this.grpReferenceDate.Name = "grpReferenceDate";
            this.grpReferenceDate.Size = new System.Drawing.Size(229, 85);
            this.grpReferenceDate.TabIndex = 18;
            this.grpReferenceDate.Text = "Reference Date";
            // 
            // rbBookkeepingDate
            // 
            this.rbBookkeepingDate.DbController = null;
            this.rbBookkeepingDate.DbFieldName = null;
            this.rbBookkeepingDate.Location = new System.Drawing.Point(18, 24);
            this.rbBookkeepingDate.Name = "rbBookkeepingDate";
            this.rbBookkeepingDate.Properties.Caption = "Bookkeeping Date";
            this.rbBookkeepingDate.Properties.CheckStyle = CheckStyles.Radio;
            this.rbBookkeepingDate.Properties.RadioGroupIndex = 1;
            this.rbBookkeepingDate.Size = new System.Drawing.Size(128, 19);
            this.rbBookkeepingDate.TabIndex = 0;
            this.rbBookkeepingDate.TabStop = false;
            // 
            // rbSolarDate
            // 
            this.rbSolarDate.DbController = null;
            this.rbSolarDate.DbFieldName = null;
            this.rbSolarDate.DefaultValue = true;
            this.rbSolarDate.EditValue = true;
            this.rbSolarDate.Location = new System.Drawing.Point(18, 53);
            this.rbSolarDate.Name = "rbSolarDate";
            this.rbSolarDate.Properties.Caption = "Calendar Date";
            this.rbSolarDate.Properties.CheckStyle = CheckStyles.Radio;
            this.rbSolarDate.Properties.RadioGroupIndex = 1;
            this.rbSolarDate.Size = new System.Drawing.Size(116, 19);
            this.rbSolarDate.TabIndex = 1;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblDateTo.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblDateTo.Location = new System.Drawing.Point(17, 89);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(91, 26);
            this.lblDateTo.TabIndex = 21;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblDateFrom.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblDateFrom.Location = new System.Drawing.Point(17, 63);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(91, 26);
            this.lblDateFrom.TabIndex = 19;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(114, 93);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(94, 20);
            this.edDateTo.TabIndex = 22;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(114, 63);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(94, 20);
            this.edDateFrom.TabIndex = 20;
            // 
            // DrawerCountsParametersForm
            // 
            this.ClientSize = new System.Drawing.Size(578, 567);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.grpReferenceDate);
            this.Controls.Add(this.lblOperator);
            this.Controls.Add(this.cbOperator);
            this.Controls.Add(this.grpCountType);
            this.Controls.Add(this.grpSelection);
            this.Controls.Add(this.lblTill);
            this.Controls.Add(this.cbTill);
            this.Controls.Add(this.lblShop);
            this.Controls.Add(this.cbShop);
            this.Controls.Add(this.btnSearch);
            this.MenuText = "Drawer count";
            this.MinimizeBox = false;
            this.Name = "DrawerCountsParametersForm";
            this.RibbonPageGroupName = "Tasks";
            this.Text = "Drawer count report";
            this.Load += new System.EventHandler(this.DrawerCountsParametersForm_Load);
            this.Shown += new System.EventHandler(this.DrawerCountsParametersForm_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.Controls.SetChildIndex(this.cbShop, 0);
            this.Controls.SetChildIndex(this.lblShop, 0);
            this.Controls.SetChildIndex(this.cbTill, 0);
            this.Controls.SetChildIndex(this.lblTill, 0);
            this.Controls.SetChildIndex(this.grpSelection, 0);
            this.Controls.SetChildIndex(this.grpCountType, 0);
            this.Controls.SetChildIndex(this.cbOperator, 0);
            this.Controls.SetChildIndex(this.lblOperator, 0);
            this.Controls.SetChildIndex(this.grpReferenceDate, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSelection)).EndInit();
            this.grpSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCountType)).EndInit();
            this.grpCountType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbBoth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbFinal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbInitial.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReferenceDate)).EndInit();
            this.grpReferenceDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbBookkeepingDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbSolarDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private SimpleButton btnSearch;
        private QUAVORIXLabelControl lblShop;
        private DbSearchComboBox cbShop;
        private QUAVORIXLabelControl lblTill;
        private DbSearchComboBox cbTill;
        private GroupControl grpSelection;
        private GroupControl grpCountType;
        private CheckEdit rbInitial;
        private CheckEdit rbBoth;
        private CheckEdit rbFinal;
        private QUAVORIXLabelControl lblOperator;
        private DbComboBox cbOperator;
        private GridControl grdSelection;
        private GridView vwSelection;
        private GroupControl grpReferenceDate;
        private DbCheckEdit rbBookkeepingDate;
        private DbCheckEdit rbSolarDate;
        private QUAVORIXLabelControl lblDateTo;
        private QUAVORIXLabelControl lblDateFrom;
        private DbDateEdit edDateTo;
        private DbDateEdit edDateFrom;
    }
}
