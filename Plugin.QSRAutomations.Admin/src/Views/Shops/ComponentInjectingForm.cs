/*
 * Settings form whose data-aware editors each carry a field name and share the form's dbController
 * to load and store one setting. Construction runs InitializeComponent to build two tab pages,
 * then ProcessBackwardCompatibility. That second step checks the database for the tent number
 * column and either hides that editor or gives it its binding. Combo boxes fill either from SQL
 * queries or from fixed items.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using Plugin.QSRAutomations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;

namespace Plugin.QSRAutomations.Admin.Views.Shops
{
    /// <summary>
    /// Shop settings form for the kitchen order-routing link, spread over two tabs that both carry
    /// the caption "QSR Automations".
    /// </summary>
    public class ComponentInjectingForm : FormBase
    {
        public ComponentInjectingForm()
        {
            InitializeComponent();       
            // Runs after InitializeComponent because it rebinds or hides controls that must
            // already exist.
            ProcessBackwardCompatibility();
        }

        #region Private methods

        private void ProcessBackwardCompatibility()
        {
            // Skipped in the designer and when no server is set, since the column check needs a
            // live server.
            if (DesignMode || Globals.Server == null)
            {
                // Returning here keeps the tent number label and editor visible but unbound,
                // because InitializeComponent leaves its controller and field name null.
                return;
            }

            // Databases without the qsra_tentnumber_fieldname column on shops get the tent number
            // label and editor hidden, leaving the field unbound.
            if (!QSRAutomationsPlugin.CheckColumnPresence("shops", "qsra_tentnumber_fieldname"))
            {
                lblTentNumberFieldName.Visible = false;
                edTentNumberFieldName.Visible = false;
            }
            else
            {
                // The designer leaves this editor unbound (null controller and field name);
                // binding happens only here, once the column is known to exist.
                edTentNumberFieldName.DbController = dbController;
                edTentNumberFieldName.DbFieldName = "QSRA_TENTNUMBER_FIELDNAME";
            }
        }
        #endregion
        #region Dispose

        /// <summary>
        /// Disposes the components container only when disposing is true, then lets FormBase
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Stays null unless something assigns it, so the null check in Dispose is what lets
        /// disposal run without it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private XtraTabControl tabControl;
        private XtraTabPage xtraTabQrsAutomation;
        private QUAVORIXLabelControl lblQSRAMode;
        /// <summary>
        /// Its list is two fixed items rather than SQL, so ComboFillSql is null; it stores 0 for
        /// quick service and 1 for table service in QSRA_MODE.
        /// </summary>
        private DbComboBox cbQSRAMode;
        private QUAVORIXLabelControl lblQSRAGatewayAddress;
        private DbTextEdit edQSRAGatewayAddress;
        private QUAVORIXLabelControl lblQSRAGatewayPort;
        private DbTextEdit edQSRAGatewayPort;
        private QUAVORIXLabelControl lblQSRAWebServiceEvents;
        private DbCheckEdit chkQSRAWebServiceEvents;
        private QUAVORIXLabelControl lblQSRACacheTime;
        /// <summary>
        /// Edited through an HH:mm mask, with DbValue starting at 0.
        /// </summary>
        private DbTimeEdit edQSRACacheTime;
        private QUAVORIXLabelControl lblQSRAGatewayAddress2;
        private QUAVORIXLabelControl lblQSRAGatewayPort2;
        private DbTextEdit edQSRAGatewayAddress2;
        private DbTextEdit edQSRAGatewayPort2;

        private System.Windows.Forms.GroupBox groupBoxGateway2;
        private System.Windows.Forms.GroupBox groupBoxGateway1;
        private System.Windows.Forms.GroupBox groupBoxGeneral;
        private DbCheckEdit chkDineTime;
        private QUAVORIXLabelControl lblDineTime;
        /// <summary>
        /// Bound to QSRA_SEND_CHECKNUMBER and the only check box here with DefaultValue true, so it
        /// starts checked.
        /// </summary>
        private DbCheckEdit dbCheckEdit1;
        private XtraTabPage tabHallExtension;
        private System.Windows.Forms.GroupBox pnlQsrAutomationTill;
        private QUAVORIXLabelControl lblQSRAutomation;
        /// <summary>
        /// The second tab's one editor: it lists qsra_destinations by description and stores the
        /// chosen id in QSRA_DESTINATION_ID.
        /// </summary>
        private DbComboBox cmbTillQSRADestination;
        private QUAVORIXLabelControl lblTentNumberFieldName;
        private DbTextEdit edTentNumberFieldName;
        private QUAVORIXLabelControl lblOrderCounter;
        /// <summary>
        /// Fills from shared_counters, showing each id as its code followed by its description,
        /// ordered by code; AllowNullInput lets the counter be left empty.
        /// </summary>
        private DbComboBox cbOrderCounter;
        /// <summary>
        /// Bound to USE_SHORT_DESCRIPTION, the one field here without the QSRA_ prefix; its label
        /// text passes through Trl.T, while the other labels use literal strings.
        /// </summary>
        private DbCheckEdit chkQSRShortDescription;
        private QUAVORIXLabelControl lblQSRShortDescription;

        /// <summary>
        /// Layout and database bindings; the tent number editor gets its binding later in
        /// ProcessBackwardCompatibility.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabQrsAutomation = new DevExpress.XtraTab.XtraTabPage();
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.lblOrderCounter = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbOrderCounter = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblTentNumberFieldName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTentNumberFieldName = new QUAVORIX.Admin.Components.DbTextEdit();
            this.dbCheckEdit1 = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkDineTime = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblDineTime = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblQSRAMode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbQSRAMode = new QUAVORIX.Admin.Components.DbComboBox();
            this.chkQSRAWebServiceEvents = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edQSRACacheTime = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.lblQSRACacheTime = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblQSRAWebServiceEvents = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.groupBoxGateway2 = new System.Windows.Forms.GroupBox();
            this.lblQSRAGatewayAddress2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblQSRAGatewayPort2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edQSRAGatewayPort2 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edQSRAGatewayAddress2 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.groupBoxGateway1 = new System.Windows.Forms.GroupBox();
            this.lblQSRAGatewayAddress = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edQSRAGatewayAddress = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblQSRAGatewayPort = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edQSRAGatewayPort = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tabHallExtension = new DevExpress.XtraTab.XtraTabPage();
            this.pnlQsrAutomationTill = new System.Windows.Forms.GroupBox();
            this.lblQSRAutomation = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cmbTillQSRADestination = new QUAVORIX.Admin.Components.DbComboBox();
            this.chkQSRShortDescription = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblQSRShortDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();

            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.xtraTabQrsAutomation.SuspendLayout();
            this.groupBoxGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbOrderCounter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTentNumberFieldName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDineTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbQSRAMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkQSRAWebServiceEvents.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edQSRACacheTime.Properties)).BeginInit();
            this.groupBoxGateway2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edQSRAGatewayPort2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edQSRAGatewayAddress2.Properties)).BeginInit();
            this.groupBoxGateway1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edQSRAGatewayAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edQSRAGatewayPort.Properties)).BeginInit();
            this.tabHallExtension.SuspendLayout();
            this.pnlQsrAutomationTill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTillQSRADestination.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkQSRShortDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(770, 608);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(6, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.xtraTabQrsAutomation;
            this.tabControl.Size = new System.Drawing.Size(717, 584);
            this.tabControl.TabIndex = 1;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabQrsAutomation,
            this.tabHallExtension});
            // 
            // xtraTabQrsAutomation
            // 
            this.xtraTabQrsAutomation.Controls.Add(this.groupBoxGeneral);
            this.xtraTabQrsAutomation.Controls.Add(this.groupBoxGateway2);
            this.xtraTabQrsAutomation.Controls.Add(this.groupBoxGateway1);
            this.xtraTabQrsAutomation.Name = "xtraTabQrsAutomation";
            this.xtraTabQrsAutomation.Size = new System.Drawing.Size(715, 554);
            this.xtraTabQrsAutomation.Text = "QSR Automations";
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.chkQSRShortDescription);
            this.groupBoxGeneral.Controls.Add(this.lblQSRShortDescription);
            this.groupBoxGeneral.Controls.Add(this.lblOrderCounter);
            this.groupBoxGeneral.Controls.Add(this.cbOrderCounter);

            this.groupBoxGeneral.Controls.Add(this.lblTentNumberFieldName);
            this.groupBoxGeneral.Controls.Add(this.edTentNumberFieldName);
            this.groupBoxGeneral.Controls.Add(this.dbCheckEdit1);
            this.groupBoxGeneral.Controls.Add(this.chkDineTime);
            this.groupBoxGeneral.Controls.Add(this.lblDineTime);            
            this.groupBoxGeneral.Controls.Add(this.lblQSRAMode);
            this.groupBoxGeneral.Controls.Add(this.cbQSRAMode);
            this.groupBoxGeneral.Controls.Add(this.chkQSRAWebServiceEvents);
            this.groupBoxGeneral.Controls.Add(this.edQSRACacheTime);
            this.groupBoxGeneral.Controls.Add(this.lblQSRAWebServiceEvents);
            this.groupBoxGeneral.Controls.Add(this.lblQSRACacheTime);
            this.groupBoxGeneral.Location = new System.Drawing.Point(18, 15);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Size = new System.Drawing.Size(530, 261);
            this.groupBoxGeneral.TabIndex = 0;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "General";
            // 
            // lblOrderCounter
            // 
            this.lblOrderCounter.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderCounter.Appearance.Options.UseBackColor = true;
            this.lblOrderCounter.Appearance.Options.UseTextOptions = true;
            this.lblOrderCounter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderCounter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderCounter.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOrderCounter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOrderCounter.Location = new System.Drawing.Point(11, 178);
            this.lblOrderCounter.Name = "lblOrderCounter";
            this.lblOrderCounter.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderCounter.Size = new System.Drawing.Size(95, 26);
            this.lblOrderCounter.TabIndex = 110;
            this.lblOrderCounter.Text = "Order counter";
            this.lblOrderCounter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbOrderCounter
            // 
            this.cbOrderCounter.ComboFillSql = new string[] {
        "SELECT s.id, CAST(s.code AS VARCHAR(30))||' '||s.description",
        "FROM shared_counters s ",
        "WHERE 1=1",
        "!!VisibilityChildFilter",
        "ORDER BY s.code"};
            this.cbOrderCounter.DbController = this.dbController ;
            this.cbOrderCounter.DbFieldName = "QSRA_ORDER_COUNTER_ID";
            this.cbOrderCounter.LabelControl = this.lblOrderCounter;
            this.cbOrderCounter.Location = new System.Drawing.Point(217, 182);
            this.cbOrderCounter.Name = "cbOrderCounter";
            this.cbOrderCounter.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cbOrderCounter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOrderCounter.Properties.DisplayFormat.FormatString = "G";
            this.cbOrderCounter.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.cbOrderCounter.Properties.EditFormat.FormatString = "G";
            this.cbOrderCounter.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.cbOrderCounter.Size = new System.Drawing.Size(167, 22);
            this.cbOrderCounter.TabIndex = 109;
            // 
            // lblTentNumberFieldName
            // 
            this.lblTentNumberFieldName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTentNumberFieldName.Location = new System.Drawing.Point(11, 151);
            this.lblTentNumberFieldName.Name = "lblTentNumberFieldName";
            this.lblTentNumberFieldName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTentNumberFieldName.Size = new System.Drawing.Size(120, 13);
            this.lblTentNumberFieldName.TabIndex = 21;
            this.lblTentNumberFieldName.Text = "Tent Number Fieldname";
            this.lblTentNumberFieldName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edTentNumberFieldName
            // 
            this.edTentNumberFieldName.DbController = null;
            this.edTentNumberFieldName.DbFieldName = null;
            this.edTentNumberFieldName.EditType = TextEditEditTypes.Integer;
            this.edTentNumberFieldName.LabelControl = this.lblTentNumberFieldName;
            this.edTentNumberFieldName.Location = new System.Drawing.Point(217, 148);
            this.edTentNumberFieldName.Name = "edTentNumberFieldName";
            this.edTentNumberFieldName.Properties.Appearance.Options.UseTextOptions = true;
            this.edTentNumberFieldName.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edTentNumberFieldName.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTentNumberFieldName.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTentNumberFieldName.Size = new System.Drawing.Size(167, 22);
            this.edTentNumberFieldName.TabIndex = 22;
            // 
            // dbCheckEdit1
            // 
            this.dbCheckEdit1.DbController = dbController;
            this.dbCheckEdit1.DbFieldName = "QSRA_SEND_CHECKNUMBER";
            this.dbCheckEdit1.DefaultValue = true;
            this.dbCheckEdit1.Location = new System.Drawing.Point(313, 118);
            this.dbCheckEdit1.Name = "dbCheckEdit1";
            this.dbCheckEdit1.Properties.Caption = "Send Check Number";
            this.dbCheckEdit1.Properties.GlyphAlignment = HorzAlignment.Far;
            this.dbCheckEdit1.SearchMode = DbSearchMode.Like;
            this.dbCheckEdit1.Size = new System.Drawing.Size(200, 24);
            this.dbCheckEdit1.TabIndex = 12;
            // 
            // chkDineTime
            // 
            this.chkDineTime.DbController = this.dbController;
            this.chkDineTime.DbFieldName = "QSRA_DINE_TIME";
            this.chkDineTime.Location = new System.Drawing.Point(217, 119);
            this.chkDineTime.Name = "chkDineTime";
            this.chkDineTime.Properties.Caption = "";
            this.chkDineTime.Size = new System.Drawing.Size(25, 24);
            this.chkDineTime.TabIndex = 10;
            // 
            // lblDineTime
            // 
            this.lblDineTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDineTime.Location = new System.Drawing.Point(11, 121);
            this.lblDineTime.Name = "lblDineTime";
            this.lblDineTime.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDineTime.Size = new System.Drawing.Size(51, 13);
            this.lblDineTime.TabIndex = 11;
            this.lblDineTime.Text = "Dine time";
            this.lblDineTime.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblQSRAMode
            // 
            this.lblQSRAMode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQSRAMode.Location = new System.Drawing.Point(11, 31);
            this.lblQSRAMode.Name = "lblQSRAMode";
            this.lblQSRAMode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblQSRAMode.Size = new System.Drawing.Size(37, 16);
            this.lblQSRAMode.TabIndex = 1;
            this.lblQSRAMode.Text = "Mode";
            this.lblQSRAMode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbQSRAMode

            this.cbQSRAMode.ComboFillSql = null;
            this.cbQSRAMode.DbController = this.dbController;
            this.cbQSRAMode.DbFieldName = "QSRA_MODE";
            this.cbQSRAMode.EditValue = "";
            this.cbQSRAMode.LabelControl = this.lblQSRAMode;
            this.cbQSRAMode.Location = new System.Drawing.Point(217, 28);
            this.cbQSRAMode.Name = "cbQSRAMode";
            this.cbQSRAMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbQSRAMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("QSR Automations Quick service", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("QSR Automations Table service", 1, -1)});
            this.cbQSRAMode.Properties.PopupSizeable = true;
            this.cbQSRAMode.Size = new System.Drawing.Size(167, 22);
            this.cbQSRAMode.TabIndex = 2;
            // 
            // chkQSRAWebServiceEvents
            // 
            this.chkQSRAWebServiceEvents.DbController = this.dbController;
            this.chkQSRAWebServiceEvents.DbFieldName = "QSRA_WEBSERVICE_EVENTS";
            this.chkQSRAWebServiceEvents.Location = new System.Drawing.Point(217, 58);
            this.chkQSRAWebServiceEvents.Name = "chkQSRAWebServiceEvents";
            this.chkQSRAWebServiceEvents.Properties.Caption = "";
            this.chkQSRAWebServiceEvents.Size = new System.Drawing.Size(92, 24);
            this.chkQSRAWebServiceEvents.TabIndex = 3;

            // add chkQSRShortDescription 
            this.chkQSRShortDescription.DbController = this.dbController;
            this.chkQSRShortDescription.DbFieldName = "USE_SHORT_DESCRIPTION";
            this.chkQSRShortDescription.Location = new System.Drawing.Point(217, 217);
            this.chkQSRShortDescription.Name = "chkQSRShortDescription";
            this.chkQSRShortDescription.Properties.Caption = "";
            this.chkQSRShortDescription.Size = new System.Drawing.Size(92, 24);
            this.chkQSRShortDescription.TabIndex = 111;

            // 
            // edQSRACacheTime
            // 
            this.edQSRACacheTime.DbController = this.dbController;
            this.edQSRACacheTime.DbFieldName = "QSRA_CACHE_TIME";
            this.edQSRACacheTime.DbValue = 0;
            this.edQSRACacheTime.EditValue = new System.DateTime(2016, 12, 5, 0, 0, 0, 0);
            this.edQSRACacheTime.LabelControl = this.lblQSRACacheTime;
            this.edQSRACacheTime.Location = new System.Drawing.Point(217, 88);
            this.edQSRACacheTime.Name = "edQSRACacheTime";
            this.edQSRACacheTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edQSRACacheTime.Properties.Mask.EditMask = "HH:mm";
            this.edQSRACacheTime.Size = new System.Drawing.Size(167, 24);
            this.edQSRACacheTime.TabIndex = 4;
            // 
            // lblQSRACacheTime
            // 
            this.lblQSRACacheTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQSRACacheTime.Location = new System.Drawing.Point(11, 91);
            this.lblQSRACacheTime.Name = "lblQSRACacheTime";
            this.lblQSRACacheTime.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblQSRACacheTime.Size = new System.Drawing.Size(60, 13);
            this.lblQSRACacheTime.TabIndex = 9;
            this.lblQSRACacheTime.Text = "Cache time";
            this.lblQSRACacheTime.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblQSRAWebServiceEvents
            // 
            this.lblQSRAWebServiceEvents.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQSRAWebServiceEvents.Location = new System.Drawing.Point(11, 61);
            this.lblQSRAWebServiceEvents.Name = "lblQSRAWebServiceEvents";
            this.lblQSRAWebServiceEvents.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblQSRAWebServiceEvents.Size = new System.Drawing.Size(103, 13);
            this.lblQSRAWebServiceEvents.TabIndex = 7;
            this.lblQSRAWebServiceEvents.Text = "Web Service Events";
            this.lblQSRAWebServiceEvents.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblQSRShortDescription
            //
            this.lblQSRShortDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQSRShortDescription.Location = new System.Drawing.Point(11, 222);
            this.lblQSRShortDescription.Name = "lblQSRShortDescription";
            this.lblQSRShortDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblQSRShortDescription.Size = new System.Drawing.Size(103, 13);
            this.lblQSRShortDescription.TabIndex = 112;
            this.lblQSRShortDescription.Text = QUAVORIX.Translation.Trl.T("Use short description");
            this.lblQSRShortDescription.TextAlign = System.Drawing.ContentAlignment.TopLeft;
           
            // 
            // groupBoxGateway2
            // 
            this.groupBoxGateway2.CausesValidation = false;
            this.groupBoxGateway2.Controls.Add(this.lblQSRAGatewayAddress2);
            this.groupBoxGateway2.Controls.Add(this.lblQSRAGatewayPort2);
            this.groupBoxGateway2.Controls.Add(this.edQSRAGatewayPort2);
            this.groupBoxGateway2.Controls.Add(this.edQSRAGatewayAddress2);
            this.groupBoxGateway2.Location = new System.Drawing.Point(18, 408);
            this.groupBoxGateway2.Name = "groupBoxGateway2";
            this.groupBoxGateway2.Size = new System.Drawing.Size(530, 121);
            this.groupBoxGateway2.TabIndex = 40;
            this.groupBoxGateway2.TabStop = false;
            this.groupBoxGateway2.Text = "Gateway 2";
            // 
            // lblQSRAGatewayAddress2
            // 
            this.lblQSRAGatewayAddress2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQSRAGatewayAddress2.Location = new System.Drawing.Point(11, 34);
            this.lblQSRAGatewayAddress2.Name = "lblQSRAGatewayAddress2";
            this.lblQSRAGatewayAddress2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblQSRAGatewayAddress2.Size = new System.Drawing.Size(46, 13);
            this.lblQSRAGatewayAddress2.TabIndex = 11;
            this.lblQSRAGatewayAddress2.Text = "Address";
            this.lblQSRAGatewayAddress2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblQSRAGatewayPort2
            // 
            this.lblQSRAGatewayPort2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQSRAGatewayPort2.Location = new System.Drawing.Point(11, 80);
            this.lblQSRAGatewayPort2.Name = "lblQSRAGatewayPort2";
            this.lblQSRAGatewayPort2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblQSRAGatewayPort2.Size = new System.Drawing.Size(27, 13);
            this.lblQSRAGatewayPort2.TabIndex = 12;
            this.lblQSRAGatewayPort2.Text = "Port";
            this.lblQSRAGatewayPort2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edQSRAGatewayPort2
            // 
            this.edQSRAGatewayPort2.DbController = this.dbController;
            this.edQSRAGatewayPort2.DbFieldName = "QSRA_GATEWAY_PORT2";
            this.edQSRAGatewayPort2.EditType = TextEditEditTypes.Integer;
            this.edQSRAGatewayPort2.LabelControl = this.lblQSRAGatewayPort2;
            this.edQSRAGatewayPort2.Location = new System.Drawing.Point(217, 77);
            this.edQSRAGatewayPort2.Name = "edQSRAGatewayPort2";
            this.edQSRAGatewayPort2.Properties.Appearance.Options.UseTextOptions = true;
            this.edQSRAGatewayPort2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edQSRAGatewayPort2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edQSRAGatewayPort2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edQSRAGatewayPort2.Size = new System.Drawing.Size(167, 22);
            this.edQSRAGatewayPort2.TabIndex = 60;
            // 
            // edQSRAGatewayAddress2
            // 
            this.edQSRAGatewayAddress2.DbController = this.dbController;
            this.edQSRAGatewayAddress2.DbFieldName = "QSRA_GATEWAY_ADDRESS2";
            this.edQSRAGatewayAddress2.EditType = TextEditEditTypes.String;
            this.edQSRAGatewayAddress2.LabelControl = this.lblQSRAGatewayAddress2;
            this.edQSRAGatewayAddress2.Location = new System.Drawing.Point(217, 31);
            this.edQSRAGatewayAddress2.Name = "edQSRAGatewayAddress2";
            this.edQSRAGatewayAddress2.Properties.Appearance.Options.UseTextOptions = true;
            this.edQSRAGatewayAddress2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edQSRAGatewayAddress2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edQSRAGatewayAddress2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edQSRAGatewayAddress2.Size = new System.Drawing.Size(167, 22);
            this.edQSRAGatewayAddress2.TabIndex = 50;
            // 
            // groupBoxGateway1
            // 
            this.groupBoxGateway1.CausesValidation = false;
            this.groupBoxGateway1.Controls.Add(this.lblQSRAGatewayAddress);
            this.groupBoxGateway1.Controls.Add(this.edQSRAGatewayAddress);
            this.groupBoxGateway1.Controls.Add(this.lblQSRAGatewayPort);
            this.groupBoxGateway1.Controls.Add(this.edQSRAGatewayPort);
            this.groupBoxGateway1.Location = new System.Drawing.Point(18, 282);
            this.groupBoxGateway1.Name = "groupBoxGateway1";
            this.groupBoxGateway1.Size = new System.Drawing.Size(530, 120);
            this.groupBoxGateway1.TabIndex = 10;
            this.groupBoxGateway1.TabStop = false;
            this.groupBoxGateway1.Text = "Gateway 1";
            // 
            // lblQSRAGatewayAddress
            // 
            this.lblQSRAGatewayAddress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQSRAGatewayAddress.Location = new System.Drawing.Point(11, 38);
            this.lblQSRAGatewayAddress.Name = "lblQSRAGatewayAddress";
            this.lblQSRAGatewayAddress.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblQSRAGatewayAddress.Size = new System.Drawing.Size(46, 13);
            this.lblQSRAGatewayAddress.TabIndex = 3;
            this.lblQSRAGatewayAddress.Text = "Address";
            this.lblQSRAGatewayAddress.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edQSRAGatewayAddress
            // 
            this.edQSRAGatewayAddress.DbController = this.dbController;
            this.edQSRAGatewayAddress.DbFieldName = "QSRA_GATEWAY_ADDRESS";
            this.edQSRAGatewayAddress.EditType = TextEditEditTypes.String;
            this.edQSRAGatewayAddress.LabelControl = this.lblQSRAGatewayAddress;
            this.edQSRAGatewayAddress.Location = new System.Drawing.Point(217, 35);
            this.edQSRAGatewayAddress.Name = "edQSRAGatewayAddress";
            this.edQSRAGatewayAddress.Properties.Appearance.Options.UseTextOptions = true;
            this.edQSRAGatewayAddress.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edQSRAGatewayAddress.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edQSRAGatewayAddress.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edQSRAGatewayAddress.Size = new System.Drawing.Size(167, 22);
            this.edQSRAGatewayAddress.TabIndex = 20;
            // 
            // lblQSRAGatewayPort
            // 
            this.lblQSRAGatewayPort.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQSRAGatewayPort.Location = new System.Drawing.Point(11, 81);
            this.lblQSRAGatewayPort.Name = "lblQSRAGatewayPort";
            this.lblQSRAGatewayPort.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblQSRAGatewayPort.Size = new System.Drawing.Size(27, 13);
            this.lblQSRAGatewayPort.TabIndex = 5;
            this.lblQSRAGatewayPort.Text = "Port";
            this.lblQSRAGatewayPort.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edQSRAGatewayPort
            // 
            this.edQSRAGatewayPort.DbController = this.dbController;
            this.edQSRAGatewayPort.DbFieldName = "QSRA_GATEWAY_PORT";
            this.edQSRAGatewayPort.EditType = TextEditEditTypes.Integer;
            this.edQSRAGatewayPort.LabelControl = this.lblQSRAGatewayPort;
            this.edQSRAGatewayPort.Location = new System.Drawing.Point(217, 78);
            this.edQSRAGatewayPort.Name = "edQSRAGatewayPort";
            this.edQSRAGatewayPort.Properties.Appearance.Options.UseTextOptions = true;
            this.edQSRAGatewayPort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edQSRAGatewayPort.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edQSRAGatewayPort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edQSRAGatewayPort.Size = new System.Drawing.Size(167, 22);
            this.edQSRAGatewayPort.TabIndex = 30;
            // 
            // tabHallExtension
            // 
            this.tabHallExtension.Controls.Add(this.pnlQsrAutomationTill);
            this.tabHallExtension.Name = "tabHallExtension";
            this.tabHallExtension.Size = new System.Drawing.Size(715, 554);
            this.tabHallExtension.Text = "QSR Automations";
            
            // 
            // pnlQsrAutomationTill
            // 
            this.pnlQsrAutomationTill.Controls.Add(this.lblQSRAutomation);
            this.pnlQsrAutomationTill.Controls.Add(this.cmbTillQSRADestination);
            this.pnlQsrAutomationTill.Location = new System.Drawing.Point(9, 7);
            this.pnlQsrAutomationTill.Name = "pnlQsrAutomationTill";
            this.pnlQsrAutomationTill.Size = new System.Drawing.Size(696, 183);
            this.pnlQsrAutomationTill.TabIndex = 1;
            this.pnlQsrAutomationTill.TabStop = false;
            this.pnlQsrAutomationTill.Text = "General";

            // 
            // lblQSRAutomation
            // 
            this.lblQSRAutomation.Appearance.Options.UseTextOptions = true;
            this.lblQSRAutomation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblQSRAutomation.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblQSRAutomation.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblQSRAutomation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQSRAutomation.Location = new System.Drawing.Point(6, 31);
            this.lblQSRAutomation.Name = "lblQSRAutomation";
            this.lblQSRAutomation.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblQSRAutomation.Size = new System.Drawing.Size(120, 17);
            this.lblQSRAutomation.TabIndex = 3;
            this.lblQSRAutomation.Text = "Destination";
            this.lblQSRAutomation.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cmbTillQSRADestination
            // 
            this.cmbTillQSRADestination.ComboFillSql = new string[] {
        "SELECT id, description",
        "FROM  qsra_destinations",
        "ORDER BY description"};
            this.cmbTillQSRADestination.DbController = this.dbController;
            this.cmbTillQSRADestination.DbFieldName = "QSRA_DESTINATION_ID";
            this.cmbTillQSRADestination.EditValue = "";
            this.cmbTillQSRADestination.Location = new System.Drawing.Point(132, 28);
            this.cmbTillQSRADestination.Name = "cmbTillQSRADestination";
            this.cmbTillQSRADestination.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTillQSRADestination.Properties.PopupSizeable = true;
            this.cmbTillQSRADestination.Size = new System.Drawing.Size(392, 22);
            this.cmbTillQSRADestination.TabIndex = 2;

           
            // 
            // ComponentInjectingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 608);
            this.Name = "ComponentInjectingForm";
            this.Text = "ComponentInjectingForm";
            this.Controls.SetChildIndex(this.pnlControls, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.xtraTabQrsAutomation.ResumeLayout(false);
            this.groupBoxGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbOrderCounter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTentNumberFieldName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDineTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbQSRAMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkQSRAWebServiceEvents.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edQSRACacheTime.Properties)).EndInit();
            this.groupBoxGateway2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edQSRAGatewayPort2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edQSRAGatewayAddress2.Properties)).EndInit();
            this.groupBoxGateway1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edQSRAGatewayAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edQSRAGatewayPort.Properties)).EndInit();
            this.tabHallExtension.ResumeLayout(false);
            this.pnlQsrAutomationTill.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbTillQSRADestination.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkQSRShortDescription.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
