/*
 * A settings form derived from FormBase whose constructor builds the editors on six tabs, each
 * editor tied through dbController to one column named by its DbFieldName. Combo editors fill from
 * their ComboFillSql queries, and Integer text edits hold counts such as days and hours. Check
 * edits hold on/off flags. The e-mail grid shares the same controller but has its own table,
 * ordering and single EMAIL column. No code in this class reads or writes values; the bindings set
 * up in InitializeComponent carry them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using w = System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using QUAVORIX.Translation;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Printing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.DXErrorProvider;

namespace QUAVORIX.App.Plugin.Admin
{
    /// <summary>
    /// Settings screen bound through dbController to the single APP_PARAMETERS row. Multiple
    /// selection and the insert, delete, clean and search toolbar buttons are off, so it only edits
    /// that row. The e-mail grid keeps its own rows in APP_EXTRAEMAIL.
    /// </summary>
    public class AppParamsForm : FormBase
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Combo and text controls with a Label set are linked to that caption; the rest are placed
        /// next to their labels only by position.
        /// </summary>
        private QUAVORIX.Admin.Components.DbSearchComboBox cbAppPayment;
        /// <summary>
        /// Its query keeps only operators with enabled=1, so a disabled operator can't be picked
        /// for ORDERS_OPERATOR_ID.
        /// </summary>
        private QUAVORIX.Admin.Components.DbSearchComboBox cbAutoOperator;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Together with cbPollTrnTill this fills the Polls tab, writing POLLS_TRN_SHOP_ID and
        /// POLLS_TRN_TILL_ID from the shops and tills lists.
        /// </summary>
        private QUAVORIX.Admin.Components.DbSearchComboBox cbPollTrnShop;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbPollTrnTill;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// An Integer edit for DAYS_PER_ORDER, shown right-aligned with numeric display and edit
        /// formats.
        /// </summary>
        private QUAVORIX.Admin.Components.DbTextEdit tbOrderNumDays;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// No Label is set, so its caption is the only text it shows.
        /// </summary>
        private QUAVORIX.Admin.Components.DbCheckEdit cbCheckTillAlive;
        private System.Windows.Forms.Label label6;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbShopOwner;
        private QUAVORIX.Admin.Components.DbCheckEdit cbAcceptAllDefault;
        /// <summary>
        /// The red background and bold font make the USE_PAYPAL_SANDBOX flag stand out on the first
        /// tab.
        /// </summary>
        private QUAVORIX.Admin.Components.DbCheckEdit cbPaypalSandbox;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        /// <summary>
        /// Shows a single EMAIL column sorted by email. PageSize is int.MaxValue, and new addresses
        /// are typed into the new-item row at the bottom of vwExtraEmail.
        /// </summary>
        private QUAVORIX.Admin.Components.DbGrid grdExtraEmail;
        /// <summary>
        /// Filtering, grouping, column moving, quick hiding and the column, footer and group-panel
        /// menus are all turned off, so the layout stays fixed.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView vwExtraEmail;
        private System.Windows.Forms.TabPage tabPage5;
        private QUAVORIX.Admin.Components.DbSearchComboBox scbCostCenter;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Writes OWW_PORTAL_PATH, captioned as the endpoint for points. tbOWWPortalPathAnagr and
        /// txtOrderEndPoint are the customer and order endpoints below and above it.
        /// </summary>
        private QUAVORIX.Admin.Components.DbTextEdit tbOWWPortalPath;
        private System.Windows.Forms.Label label8;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbPortalTrnTillID;
        private System.Windows.Forms.Label label9;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbPortalTrnShopID;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// A memo edit for APP_HELP_TEXT with MaxLineLength null. Its caption says an asterisk
        /// marks titles.
        /// </summary>
        private QUAVORIX.Admin.Components.DbMemoEdit tbAppHelp;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TabPage tabPage6;
        private QUAVORIX.Admin.Components.DbTextEdit tbNewCardStart;
        private System.Windows.Forms.Label label13;
        private QUAVORIX.Admin.Components.DbTextEdit tbNewCardLen;
        private System.Windows.Forms.Label label12;
        private QUAVORIX.Admin.Components.DbTextEdit tbPtsOnRegister;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// Sits on the same row as tbPtsOnRegister, y 128, pairing the points given at registration
        /// with the PTS_REG_POINT_CAMPAIGN_ID campaign.
        /// </summary>
        private QUAVORIX.Admin.Components.DbSearchComboBox cbPtsRegCampaign;
        private System.Windows.Forms.Label label15;
        private QUAVORIX.Admin.Components.DbTextEdit tbOWWPortalPathAnagr;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// An Integer edit for REG_LINK_VALIDITY_HOURS; its caption gives the unit as hours.
        /// </summary>
        private QUAVORIX.Admin.Components.DbTextEdit tbLinkValidity;
        private System.Windows.Forms.Label label17;
        private QUAVORIX.Admin.Components.DbSearchComboBox scbFidelityCustomerType;
        private System.Windows.Forms.Label lblFidelityCustomerType;
        private System.Windows.Forms.Label label18;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbAppCreditCard;
        /// <summary>
        /// The list holds only promotions whose activation_mode is 2.
        /// </summary>
        private QUAVORIX.Admin.Components.DbSearchComboBox cbAppPromoForDiscount;
        private System.Windows.Forms.Label label19;
        /// <summary>
        /// Holds NEW_CARD_STOP, the end value of the card number range that tbNewCardStart starts.
        /// </summary>
        private QUAVORIX.Admin.Components.DbTextEdit dbTextEdit1;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        /// <summary>
        /// Lists only comments with editable = 1 and, unlike the other combos, sorts them by
        /// description instead of code.
        /// </summary>
        private QUAVORIX.Admin.Components.DbSearchComboBox cmbArticleComment;
        private System.Windows.Forms.Label lblArticleComment;
        private QUAVORIX.Admin.Components.DbTextEdit txtOrderEndPoint;
        private System.Windows.Forms.Label lblOrdersEndPoint;

        /// <summary>
        /// dbController and pnlControls are used but not declared here, so they come from FormBase.
        /// InitializeComponent must run before any binding on them is used.
        /// </summary>
        public AppParamsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This handler is subscribed to cbPortalTrnShopID.EditValueChanged inside
        /// InitializeComponent. Renaming or removing it means changing that subscription too.
        /// </summary>
        private void cbPortalTrnShopID_EditValueChanged(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // components stays null unless the form gets container-owned components. Managed parts
            // are released only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every Properties BeginInit and SuspendLayout call here has a matching EndInit or
        /// ResumeLayout at the end, and any added control needs both. Each Db control writes to the
        /// column named by its DbFieldName. Each combo query returns id, code and description,
        /// because SearchColumnNames points at Code and Description.
        /// </summary>
        private void InitializeComponent()
        {
            QUAVORIX.Admin.Components.GridColumnData gridColumnData1 = new QUAVORIX.Admin.Components.GridColumnData();
            this.label1 = new System.Windows.Forms.Label();
            this.cbAppPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbAutoOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbPollTrnTill = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbPollTrnShop = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbOrderNumDays = new QUAVORIX.Admin.Components.DbTextEdit();
            this.cbCheckTillAlive = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.cbShopOwner = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbAcceptAllDefault = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbPaypalSandbox = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cmbArticleComment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblArticleComment = new System.Windows.Forms.Label();
            this.cbAppPromoForDiscount = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cbAppCreditCard = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.grdExtraEmail = new QUAVORIX.Admin.Components.DbGrid();
            this.vwExtraEmail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tbOWWPortalPathAnagr = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label16 = new System.Windows.Forms.Label();
            this.tbAppHelp = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.label11 = new System.Windows.Forms.Label();
            this.cbPortalTrnTillID = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbPortalTrnShopID = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbOWWPortalPath = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label8 = new System.Windows.Forms.Label();
            this.scbCostCenter = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.dbTextEdit1 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.scbFidelityCustomerType = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblFidelityCustomerType = new System.Windows.Forms.Label();
            this.tbLinkValidity = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label17 = new System.Windows.Forms.Label();
            this.cbPtsRegCampaign = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbPtsOnRegister = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label14 = new System.Windows.Forms.Label();
            this.tbNewCardStart = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label13 = new System.Windows.Forms.Label();
            this.tbNewCardLen = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label12 = new System.Windows.Forms.Label();
            this.txtOrderEndPoint = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOrdersEndPoint = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbAppPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAutoOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPollTrnTill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPollTrnShop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOrderNumDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCheckTillAlive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShopOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAcceptAllDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPaypalSandbox.Properties)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbArticleComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAppPromoForDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAppCreditCard.Properties)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdExtraEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwExtraEmail)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbOWWPortalPathAnagr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAppHelp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPortalTrnTillID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPortalTrnShopID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOWWPortalPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbCostCenter.Properties)).BeginInit();
            this.tabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbFidelityCustomerType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLinkValidity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPtsRegCampaign.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPtsOnRegister.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbNewCardStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbNewCardLen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderEndPoint.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl1);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(884, 595);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "APP_PARAMETERS";
            this.dbController.MultipleSelection = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(236, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Payment used to close transactions paid by app";
            // 
            // cbAppPayment
            // 
            this.cbAppPayment.ComboFillSql = new string[] {
        "select id, code, description",
        "from payments",
        "order by code"};
            this.cbAppPayment.DbController = this.dbController;
            this.cbAppPayment.DbFieldName = "CLOSE_PAYMENT_ID";
            this.cbAppPayment.EditWidth = 80;
            this.cbAppPayment.Label = this.label1;
            this.cbAppPayment.Location = new System.Drawing.Point(11, 79);
            this.cbAppPayment.Name = "cbAppPayment";
            this.cbAppPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAppPayment.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbAppPayment.Size = new System.Drawing.Size(580, 20);
            this.cbAppPayment.TabIndex = 2;
            this.cbAppPayment.ToOpenFormName = null;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(415, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Operator used to automatically suspend transactions if no other operator is logged in";
            // 
            // cbAutoOperator
            // 
            this.cbAutoOperator.ComboFillSql = new string[] {
        "select id, code, description",
        "from operators",
        "where enabled=1",
        "order by code"};
            this.cbAutoOperator.DbController = this.dbController;
            this.cbAutoOperator.DbFieldName = "ORDERS_OPERATOR_ID";
            this.cbAutoOperator.EditWidth = 80;
            this.cbAutoOperator.Label = this.label2;
            this.cbAutoOperator.Location = new System.Drawing.Point(11, 35);
            this.cbAutoOperator.Name = "cbAutoOperator";
            this.cbAutoOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAutoOperator.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbAutoOperator.Size = new System.Drawing.Size(580, 20);
            this.cbAutoOperator.TabIndex = 0;
            this.cbAutoOperator.ToOpenFormName = null;
            // 
            // cbPollTrnTill
            // 
            this.cbPollTrnTill.ComboFillSql = new string[] {
        "select id, code, description",
        "from tills",
        "order by code"};
            this.cbPollTrnTill.DbController = this.dbController;
            this.cbPollTrnTill.DbFieldName = "POLLS_TRN_TILL_ID";
            this.cbPollTrnTill.EditWidth = 80;
            this.cbPollTrnTill.Label = this.label4;
            this.cbPollTrnTill.Location = new System.Drawing.Point(15, 87);
            this.cbPollTrnTill.Name = "cbPollTrnTill";
            this.cbPollTrnTill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPollTrnTill.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPollTrnTill.Size = new System.Drawing.Size(568, 20);
            this.cbPollTrnTill.TabIndex = 6;
            this.cbPollTrnTill.ToOpenFormName = null;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(241, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Till used for transactions to assign points on polls";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(253, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Shop used for transactions to assign points on polls";
            // 
            // cbPollTrnShop
            // 
            this.cbPollTrnShop.ComboFillSql = new string[] {
        "select id, code, description",
        "from shops",
        "order by code"};
            this.cbPollTrnShop.DbController = this.dbController;
            this.cbPollTrnShop.DbFieldName = "POLLS_TRN_SHOP_ID";
            this.cbPollTrnShop.EditWidth = 80;
            this.cbPollTrnShop.Label = this.label3;
            this.cbPollTrnShop.Location = new System.Drawing.Point(15, 34);
            this.cbPollTrnShop.Name = "cbPollTrnShop";
            this.cbPollTrnShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPollTrnShop.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPollTrnShop.Size = new System.Drawing.Size(568, 20);
            this.cbPollTrnShop.TabIndex = 4;
            this.cbPollTrnShop.ToOpenFormName = null;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 201);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(226, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Number of days to accept orders  after today";
            // 
            // tbOrderNumDays
            // 
            this.tbOrderNumDays.DbController = this.dbController;
            this.tbOrderNumDays.DbFieldName = "DAYS_PER_ORDER";
            this.tbOrderNumDays.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.tbOrderNumDays.Label = this.label5;
            this.tbOrderNumDays.Location = new System.Drawing.Point(254, 198);
            this.tbOrderNumDays.Name = "tbOrderNumDays";
            this.tbOrderNumDays.Properties.Appearance.Options.UseTextOptions = true;
            this.tbOrderNumDays.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbOrderNumDays.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbOrderNumDays.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbOrderNumDays.Size = new System.Drawing.Size(100, 20);
            this.tbOrderNumDays.TabIndex = 7;
            // 
            // cbCheckTillAlive
            // 
            this.cbCheckTillAlive.DbController = this.dbController;
            this.cbCheckTillAlive.DbFieldName = "CHECK_TILL_ALIVE";
            this.cbCheckTillAlive.Location = new System.Drawing.Point(14, 235);
            this.cbCheckTillAlive.Name = "cbCheckTillAlive";
            this.cbCheckTillAlive.Properties.Caption = "Check for tills alive before accepting orders";
            this.cbCheckTillAlive.Size = new System.Drawing.Size(329, 19);
            this.cbCheckTillAlive.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 17);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(146, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Default shop owner for EULA";
            // 
            // cbShopOwner
            // 
            this.cbShopOwner.ComboFillSql = new string[] {
        "select id, code, description",
        "from shop_owners",
        "order by code"};
            this.cbShopOwner.DbController = this.dbController;
            this.cbShopOwner.DbFieldName = "DEFAULT_EULA_SHOP_OWNER_ID";
            this.cbShopOwner.EditWidth = 80;
            this.cbShopOwner.Location = new System.Drawing.Point(6, 40);
            this.cbShopOwner.Name = "cbShopOwner";
            this.cbShopOwner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbShopOwner.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbShopOwner.Size = new System.Drawing.Size(279, 20);
            this.cbShopOwner.TabIndex = 10;
            this.cbShopOwner.ToOpenFormName = null;
            // 
            // cbAcceptAllDefault
            // 
            this.cbAcceptAllDefault.DbController = this.dbController;
            this.cbAcceptAllDefault.DbFieldName = "EULA_ACCEPT_ALL_DEFAULT_SET";
            this.cbAcceptAllDefault.Location = new System.Drawing.Point(6, 75);
            this.cbAcceptAllDefault.Name = "cbAcceptAllDefault";
            this.cbAcceptAllDefault.Properties.Caption = "\"Accept all EULAs\" flag is set by default";
            this.cbAcceptAllDefault.Size = new System.Drawing.Size(329, 19);
            this.cbAcceptAllDefault.TabIndex = 11;
            // 
            // cbPaypalSandbox
            // 
            this.cbPaypalSandbox.DbController = this.dbController;
            this.cbPaypalSandbox.DbFieldName = "USE_PAYPAL_SANDBOX";
            this.cbPaypalSandbox.Location = new System.Drawing.Point(14, 269);
            this.cbPaypalSandbox.Name = "cbPaypalSandbox";
            this.cbPaypalSandbox.Properties.Appearance.BackColor = System.Drawing.Color.Red;
            this.cbPaypalSandbox.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbPaypalSandbox.Properties.Appearance.Options.UseBackColor = true;
            this.cbPaypalSandbox.Properties.Appearance.Options.UseFont = true;
            this.cbPaypalSandbox.Properties.Caption = "Use PayPal SandBox";
            this.cbPaypalSandbox.Size = new System.Drawing.Size(158, 19);
            this.cbPaypalSandbox.TabIndex = 12;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Location = new System.Drawing.Point(3, 27);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(878, 556);
            this.tabControl1.TabIndex = 13;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.cmbArticleComment);
            this.tabPage1.Controls.Add(this.lblArticleComment);
            this.tabPage1.Controls.Add(this.cbAppPromoForDiscount);
            this.tabPage1.Controls.Add(this.label19);
            this.tabPage1.Controls.Add(this.cbAppCreditCard);
            this.tabPage1.Controls.Add(this.label18);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cbPaypalSandbox);
            this.tabPage1.Controls.Add(this.cbAutoOperator);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.cbAppPayment);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.cbCheckTillAlive);
            this.tabPage1.Controls.Add(this.tbOrderNumDays);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(870, 530);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Order taking and processing";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cmbArticleComment
            // 
            this.cmbArticleComment.ComboFillSql = new string[] {
        "select id, code, description",
        "from comments",
        "where editable = 1",
        "order by description"};
            this.cmbArticleComment.DbController = this.dbController;
            this.cmbArticleComment.DbFieldName = "ARTICLE_COMMENT_ID";
            this.cmbArticleComment.EditWidth = 80;
            this.cmbArticleComment.Location = new System.Drawing.Point(17, 322);
            this.cmbArticleComment.Name = "cmbArticleComment";
            this.cmbArticleComment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbArticleComment.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cmbArticleComment.Size = new System.Drawing.Size(580, 20);
            this.cmbArticleComment.TabIndex = 16;
            this.cmbArticleComment.ToOpenFormName = null;
            // 
            // lblArticleComment
            // 
            this.lblArticleComment.AutoSize = true;
            this.lblArticleComment.Location = new System.Drawing.Point(19, 306);
            this.lblArticleComment.Name = "lblArticleComment";
            this.lblArticleComment.Size = new System.Drawing.Size(209, 13);
            this.lblArticleComment.TabIndex = 17;
            this.lblArticleComment.Text = "Comment to use for article user comments";
            // 
            // cbAppPromoForDiscount
            // 
            this.cbAppPromoForDiscount.ComboFillSql = new string[] {
        "select id, code, description",
        "from promotions",
        "where activation_mode=2",
        "order by code"};
            this.cbAppPromoForDiscount.DbController = this.dbController;
            this.cbAppPromoForDiscount.DbFieldName = "ORDER_DISCOUNT_PROMO_ID";
            this.cbAppPromoForDiscount.EditWidth = 80;
            this.cbAppPromoForDiscount.Location = new System.Drawing.Point(11, 167);
            this.cbAppPromoForDiscount.Name = "cbAppPromoForDiscount";
            this.cbAppPromoForDiscount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAppPromoForDiscount.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbAppPromoForDiscount.Size = new System.Drawing.Size(580, 20);
            this.cbAppPromoForDiscount.TabIndex = 6;
            this.cbAppPromoForDiscount.ToOpenFormName = null;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(11, 151);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(189, 13);
            this.label19.TabIndex = 15;
            this.label19.Text = "Promotion to apply on order discounts";
            // 
            // cbAppCreditCard
            // 
            this.cbAppCreditCard.ComboFillSql = new string[] {
        "select id, code, description",
        "from credit_cards",
        "order by code"};
            this.cbAppCreditCard.DbController = this.dbController;
            this.cbAppCreditCard.DbFieldName = "CLOSE_CREDITCARD_ID";
            this.cbAppCreditCard.EditWidth = 80;
            this.cbAppCreditCard.Location = new System.Drawing.Point(11, 121);
            this.cbAppCreditCard.Name = "cbAppCreditCard";
            this.cbAppCreditCard.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAppCreditCard.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbAppCreditCard.Size = new System.Drawing.Size(580, 20);
            this.cbAppCreditCard.TabIndex = 4;
            this.cbAppCreditCard.ToOpenFormName = null;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(11, 105);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(256, 13);
            this.label18.TabIndex = 13;
            this.label18.Text = "Credit Card to use (if payment is of type creditcard)";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.cbAcceptAllDefault);
            this.tabPage2.Controls.Add(this.cbShopOwner);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(870, 530);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "EULA";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.grdExtraEmail);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(763, 536);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Email CC for orders";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // grdExtraEmail
            // 
            this.grdExtraEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdExtraEmail.CanMerge = false;
            this.grdExtraEmail.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            gridColumnData1.ColumnCaption = "Email Address";
            gridColumnData1.ColumnMode = QUAVORIX.Admin.Components.ColumnModes.Normal;
            gridColumnData1.DbFieldName = "EMAIL";
            gridColumnData1.DbFieldSql = null;
            gridColumnData1.HighlightColor = System.Drawing.Color.Red;
            gridColumnData1.LookupSql = null;
            gridColumnData1.NullDescription = "";
            gridColumnData1.PageSize = 2147483647;
            gridColumnData1.SearchColumnNames = null;
            gridColumnData1.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            gridColumnData1.UseTreeSearchCombo = false;
            this.grdExtraEmail.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            gridColumnData1});
            this.grdExtraEmail.DbController = this.dbController;
            this.grdExtraEmail.DbTableName = "APP_EXTRAEMAIL";
            this.grdExtraEmail.Location = new System.Drawing.Point(6, 6);
            this.grdExtraEmail.MainView = this.vwExtraEmail;
            this.grdExtraEmail.Name = "grdExtraEmail";
            this.grdExtraEmail.OrderBy = "email";
            this.grdExtraEmail.Size = new System.Drawing.Size(1607, 268);
            this.grdExtraEmail.TabIndex = 8;
            this.grdExtraEmail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwExtraEmail});
            // 
            // vwExtraEmail
            // 
            this.vwExtraEmail.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.vwExtraEmail.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
            this.vwExtraEmail.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.vwExtraEmail.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
            this.vwExtraEmail.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.vwExtraEmail.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
            this.vwExtraEmail.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.vwExtraEmail.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.vwExtraEmail.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.DetailTip.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.DetailTip.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.vwExtraEmail.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.Empty.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.Empty.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.vwExtraEmail.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
            this.vwExtraEmail.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwExtraEmail.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.vwExtraEmail.Appearance.EvenRow.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.EvenRow.Options.UseFont = true;
            this.vwExtraEmail.Appearance.EvenRow.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwExtraEmail.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
            this.vwExtraEmail.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwExtraEmail.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.vwExtraEmail.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.vwExtraEmail.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
            this.vwExtraEmail.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwExtraEmail.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.FilterPanel.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.FilterPanel.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.vwExtraEmail.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.FixedLine.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.FixedLine.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.vwExtraEmail.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwExtraEmail.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.FocusedCell.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.FocusedCell.Options.UseFont = true;
            this.vwExtraEmail.Appearance.FocusedCell.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.vwExtraEmail.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.vwExtraEmail.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwExtraEmail.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.FocusedRow.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.FocusedRow.Options.UseFont = true;
            this.vwExtraEmail.Appearance.FocusedRow.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.FooterPanel.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.vwExtraEmail.Appearance.FooterPanel.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.GroupButton.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.GroupButton.Options.UseBorderColor = true;
            this.vwExtraEmail.Appearance.GroupButton.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.vwExtraEmail.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.vwExtraEmail.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.GroupFooter.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.vwExtraEmail.Appearance.GroupFooter.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.vwExtraEmail.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.GroupPanel.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.GroupPanel.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
            this.vwExtraEmail.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.GroupRow.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.GroupRow.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.vwExtraEmail.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.vwExtraEmail.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwExtraEmail.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwExtraEmail.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.HideSelectionRow.Options.UseFont = true;
            this.vwExtraEmail.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.vwExtraEmail.Appearance.HorzLine.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.HorzLine.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwExtraEmail.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.vwExtraEmail.Appearance.OddRow.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.OddRow.Options.UseFont = true;
            this.vwExtraEmail.Appearance.OddRow.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.vwExtraEmail.Appearance.Preview.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.Preview.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwExtraEmail.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.vwExtraEmail.Appearance.Row.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.Row.Options.UseFont = true;
            this.vwExtraEmail.Appearance.Row.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.vwExtraEmail.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwExtraEmail.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.vwExtraEmail.Appearance.RowSeparator.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.RowSeparator.Options.UseFont = true;
            this.vwExtraEmail.Appearance.RowSeparator.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.vwExtraEmail.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwExtraEmail.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.vwExtraEmail.Appearance.SelectedRow.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.SelectedRow.Options.UseFont = true;
            this.vwExtraEmail.Appearance.SelectedRow.Options.UseForeColor = true;
            this.vwExtraEmail.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.vwExtraEmail.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.vwExtraEmail.Appearance.VertLine.Options.UseBackColor = true;
            this.vwExtraEmail.Appearance.VertLine.Options.UseForeColor = true;
            this.vwExtraEmail.GridControl = this.grdExtraEmail;
            this.vwExtraEmail.Name = "vwExtraEmail";
            this.vwExtraEmail.OptionsBehavior.AutoExpandAllGroups = true;
            this.vwExtraEmail.OptionsCustomization.AllowColumnMoving = false;
            this.vwExtraEmail.OptionsCustomization.AllowFilter = false;
            this.vwExtraEmail.OptionsCustomization.AllowGroup = false;
            this.vwExtraEmail.OptionsCustomization.AllowQuickHideColumns = false;
            this.vwExtraEmail.OptionsMenu.EnableColumnMenu = false;
            this.vwExtraEmail.OptionsMenu.EnableFooterMenu = false;
            this.vwExtraEmail.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwExtraEmail.OptionsView.EnableAppearanceEvenRow = true;
            this.vwExtraEmail.OptionsView.EnableAppearanceOddRow = true;
            this.vwExtraEmail.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwExtraEmail.OptionsView.ShowGroupedColumns = true;
            this.vwExtraEmail.OptionsView.ShowGroupPanel = false;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.cbPollTrnTill);
            this.tabPage4.Controls.Add(this.cbPollTrnShop);
            this.tabPage4.Controls.Add(this.label4);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(870, 530);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Polls";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.txtOrderEndPoint);
            this.tabPage5.Controls.Add(this.lblOrdersEndPoint);
            this.tabPage5.Controls.Add(this.tbOWWPortalPathAnagr);
            this.tabPage5.Controls.Add(this.label16);
            this.tabPage5.Controls.Add(this.tbAppHelp);
            this.tabPage5.Controls.Add(this.label11);
            this.tabPage5.Controls.Add(this.cbPortalTrnTillID);
            this.tabPage5.Controls.Add(this.cbPortalTrnShopID);
            this.tabPage5.Controls.Add(this.label9);
            this.tabPage5.Controls.Add(this.label10);
            this.tabPage5.Controls.Add(this.tbOWWPortalPath);
            this.tabPage5.Controls.Add(this.label8);
            this.tabPage5.Controls.Add(this.scbCostCenter);
            this.tabPage5.Controls.Add(this.label7);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(870, 530);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Others";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tbOWWPortalPathAnagr
            // 
            this.tbOWWPortalPathAnagr.DbController = this.dbController;
            this.tbOWWPortalPathAnagr.DbFieldName = "OWW_PORTAL_PATH_ANAGR";
            this.tbOWWPortalPathAnagr.Label = this.label16;
            this.tbOWWPortalPathAnagr.Location = new System.Drawing.Point(221, 98);
            this.tbOWWPortalPathAnagr.Name = "tbOWWPortalPathAnagr";
            this.tbOWWPortalPathAnagr.Size = new System.Drawing.Size(580, 20);
            this.tbOWWPortalPathAnagr.TabIndex = 15;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(10, 101);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(178, 13);
            this.label16.TabIndex = 14;
            this.label16.Text = "Endpoint for customer modifications";
            // 
            // tbAppHelp
            // 
            this.tbAppHelp.DbController = this.dbController;
            this.tbAppHelp.DbFieldName = "APP_HELP_TEXT";
            this.tbAppHelp.Location = new System.Drawing.Point(10, 211);
            this.tbAppHelp.MaxLineLength = null;
            this.tbAppHelp.Name = "tbAppHelp";
            this.tbAppHelp.Size = new System.Drawing.Size(791, 313);
            this.tbAppHelp.TabIndex = 13;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(7, 195);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(222, 13);
            this.label11.TabIndex = 12;
            this.label11.Text = "Help text for app (use asterisk to mark titles)";
            // 
            // cbPortalTrnTillID
            // 
            this.cbPortalTrnTillID.ComboFillSql = new string[] {
        "select id, code, description",
        "from tills",
        "order by code"};
            this.cbPortalTrnTillID.DbController = this.dbController;
            this.cbPortalTrnTillID.DbFieldName = "PORTAL_TRN_TILL_ID";
            this.cbPortalTrnTillID.EditWidth = 80;
            this.cbPortalTrnTillID.Label = this.label9;
            this.cbPortalTrnTillID.Location = new System.Drawing.Point(221, 150);
            this.cbPortalTrnTillID.Name = "cbPortalTrnTillID";
            this.cbPortalTrnTillID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPortalTrnTillID.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPortalTrnTillID.Size = new System.Drawing.Size(580, 20);
            this.cbPortalTrnTillID.TabIndex = 11;
            this.cbPortalTrnTillID.ToOpenFormName = null;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 151);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(205, 31);
            this.label9.TabIndex = 10;
            this.label9.Text = "Till used for transactions to consume points from OWW portal";
            // 
            // cbPortalTrnShopID
            // 
            this.cbPortalTrnShopID.ComboFillSql = new string[] {
        "select id, code, description",
        "from shops",
        "order by code"};
            this.cbPortalTrnShopID.DbController = this.dbController;
            this.cbPortalTrnShopID.DbFieldName = "PORTAL_TRN_SHOP_ID";
            this.cbPortalTrnShopID.EditWidth = 80;
            this.cbPortalTrnShopID.Label = this.label10;
            this.cbPortalTrnShopID.Location = new System.Drawing.Point(221, 124);
            this.cbPortalTrnShopID.Name = "cbPortalTrnShopID";
            this.cbPortalTrnShopID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPortalTrnShopID.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPortalTrnShopID.Size = new System.Drawing.Size(580, 20);
            this.cbPortalTrnShopID.TabIndex = 9;
            this.cbPortalTrnShopID.ToOpenFormName = null;
            this.cbPortalTrnShopID.EditValueChanged += new System.EventHandler(this.cbPortalTrnShopID_EditValueChanged);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(10, 122);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(205, 29);
            this.label10.TabIndex = 8;
            this.label10.Text = "Shop used for transactions to consume points from OWW portal";
            // 
            // tbOWWPortalPath
            // 
            this.tbOWWPortalPath.DbController = this.dbController;
            this.tbOWWPortalPath.DbFieldName = "OWW_PORTAL_PATH";
            this.tbOWWPortalPath.Label = this.label8;
            this.tbOWWPortalPath.Location = new System.Drawing.Point(221, 72);
            this.tbOWWPortalPath.Name = "tbOWWPortalPath";
            this.tbOWWPortalPath.Size = new System.Drawing.Size(580, 20);
            this.tbOWWPortalPath.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 75);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(98, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Endpoint for points";
            // 
            // scbCostCenter
            // 
            this.scbCostCenter.ComboFillSql = new string[] {
        "select id, code, description",
        "from cost_centers",
        "order by code"};
            this.scbCostCenter.DbController = this.dbController;
            this.scbCostCenter.DbFieldName = "DEFAULT_COST_CENTER_ID";
            this.scbCostCenter.EditWidth = 80;
            this.scbCostCenter.Label = this.label7;
            this.scbCostCenter.Location = new System.Drawing.Point(221, 20);
            this.scbCostCenter.Name = "scbCostCenter";
            this.scbCostCenter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.scbCostCenter.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.scbCostCenter.Size = new System.Drawing.Size(580, 20);
            this.scbCostCenter.TabIndex = 5;
            this.scbCostCenter.ToOpenFormName = null;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(205, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Cost Center for newly created customers";
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.label21);
            this.tabPage6.Controls.Add(this.label20);
            this.tabPage6.Controls.Add(this.dbTextEdit1);
            this.tabPage6.Controls.Add(this.scbFidelityCustomerType);
            this.tabPage6.Controls.Add(this.lblFidelityCustomerType);
            this.tabPage6.Controls.Add(this.tbLinkValidity);
            this.tabPage6.Controls.Add(this.label17);
            this.tabPage6.Controls.Add(this.cbPtsRegCampaign);
            this.tabPage6.Controls.Add(this.label15);
            this.tabPage6.Controls.Add(this.tbPtsOnRegister);
            this.tabPage6.Controls.Add(this.label14);
            this.tabPage6.Controls.Add(this.tbNewCardStart);
            this.tabPage6.Controls.Add(this.label13);
            this.tabPage6.Controls.Add(this.tbNewCardLen);
            this.tabPage6.Controls.Add(this.label12);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(870, 530);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "App Webservice";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(151, 95);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(59, 13);
            this.label21.TabIndex = 24;
            this.label21.Text = "start value";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(340, 95);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(54, 13);
            this.label20.TabIndex = 23;
            this.label20.Text = "end value";
            // 
            // dbTextEdit1
            // 
            this.dbTextEdit1.DbController = this.dbController;
            this.dbTextEdit1.DbFieldName = "NEW_CARD_STOP";
            this.dbTextEdit1.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.dbTextEdit1.Location = new System.Drawing.Point(422, 92);
            this.dbTextEdit1.Name = "dbTextEdit1";
            this.dbTextEdit1.Properties.Appearance.Options.UseTextOptions = true;
            this.dbTextEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.dbTextEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.dbTextEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.dbTextEdit1.Size = new System.Drawing.Size(100, 20);
            this.dbTextEdit1.TabIndex = 22;
            // 
            // scbFidelityCustomerType
            // 
            this.scbFidelityCustomerType.ComboFillSql = new string[] {
        "select id, code, description",
        "from customer_types",
        "order by code"};
            this.scbFidelityCustomerType.DbController = this.dbController;
            this.scbFidelityCustomerType.DbFieldName = "FIDELITY_CUSTOMER_TYPE_ID";
            this.scbFidelityCustomerType.EditWidth = 80;
            this.scbFidelityCustomerType.Label = this.lblFidelityCustomerType;
            this.scbFidelityCustomerType.Location = new System.Drawing.Point(230, 247);
            this.scbFidelityCustomerType.Name = "scbFidelityCustomerType";
            this.scbFidelityCustomerType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.scbFidelityCustomerType.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.scbFidelityCustomerType.Size = new System.Drawing.Size(437, 20);
            this.scbFidelityCustomerType.TabIndex = 21;
            this.scbFidelityCustomerType.ToOpenFormName = null;
            // 
            // lblFidelityCustomerType
            // 
            this.lblFidelityCustomerType.AutoSize = true;
            this.lblFidelityCustomerType.Location = new System.Drawing.Point(15, 250);
            this.lblFidelityCustomerType.Name = "lblFidelityCustomerType";
            this.lblFidelityCustomerType.Size = new System.Drawing.Size(117, 13);
            this.lblFidelityCustomerType.TabIndex = 20;
            this.lblFidelityCustomerType.Text = "Fidelity Customer Type";
            // 
            // tbLinkValidity
            // 
            this.tbLinkValidity.DbController = this.dbController;
            this.tbLinkValidity.DbFieldName = "REG_LINK_VALIDITY_HOURS";
            this.tbLinkValidity.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.tbLinkValidity.Location = new System.Drawing.Point(230, 187);
            this.tbLinkValidity.Name = "tbLinkValidity";
            this.tbLinkValidity.Properties.Appearance.Options.UseTextOptions = true;
            this.tbLinkValidity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbLinkValidity.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbLinkValidity.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbLinkValidity.Size = new System.Drawing.Size(100, 20);
            this.tbLinkValidity.TabIndex = 19;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(15, 190);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(197, 13);
            this.label17.TabIndex = 18;
            this.label17.Text = "Time validity for registration link (hours)";
            // 
            // cbPtsRegCampaign
            // 
            this.cbPtsRegCampaign.ComboFillSql = new string[] {
        "select id, code, description",
        "from point_campaigns",
        "order by code"};
            this.cbPtsRegCampaign.DbController = this.dbController;
            this.cbPtsRegCampaign.DbFieldName = "PTS_REG_POINT_CAMPAIGN_ID";
            this.cbPtsRegCampaign.EditWidth = 80;
            this.cbPtsRegCampaign.Label = this.label15;
            this.cbPtsRegCampaign.Location = new System.Drawing.Point(422, 128);
            this.cbPtsRegCampaign.Name = "cbPtsRegCampaign";
            this.cbPtsRegCampaign.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPtsRegCampaign.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPtsRegCampaign.Size = new System.Drawing.Size(267, 20);
            this.cbPtsRegCampaign.TabIndex = 17;
            this.cbPtsRegCampaign.ToOpenFormName = null;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(340, 131);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(54, 13);
            this.label15.TabIndex = 16;
            this.label15.Text = "Campaign";
            // 
            // tbPtsOnRegister
            // 
            this.tbPtsOnRegister.DbController = this.dbController;
            this.tbPtsOnRegister.DbFieldName = "PTS_ON_REGISTRATION";
            this.tbPtsOnRegister.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.tbPtsOnRegister.Location = new System.Drawing.Point(230, 128);
            this.tbPtsOnRegister.Name = "tbPtsOnRegister";
            this.tbPtsOnRegister.Properties.Appearance.Options.UseTextOptions = true;
            this.tbPtsOnRegister.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbPtsOnRegister.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbPtsOnRegister.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbPtsOnRegister.Size = new System.Drawing.Size(100, 20);
            this.tbPtsOnRegister.TabIndex = 5;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 131);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(199, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "Points to assign to new registered users";
            // 
            // tbNewCardStart
            // 
            this.tbNewCardStart.DbController = this.dbController;
            this.tbNewCardStart.DbFieldName = "NEW_CARD_START";
            this.tbNewCardStart.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.tbNewCardStart.Location = new System.Drawing.Point(230, 92);
            this.tbNewCardStart.Name = "tbNewCardStart";
            this.tbNewCardStart.Properties.Appearance.Options.UseTextOptions = true;
            this.tbNewCardStart.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbNewCardStart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbNewCardStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbNewCardStart.Size = new System.Drawing.Size(100, 20);
            this.tbNewCardStart.TabIndex = 3;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 68);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(104, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Card number range:";
            // 
            // tbNewCardLen
            // 
            this.tbNewCardLen.DbController = this.dbController;
            this.tbNewCardLen.DbFieldName = "NEW_CARD_LEN";
            this.tbNewCardLen.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.tbNewCardLen.Location = new System.Drawing.Point(230, 21);
            this.tbNewCardLen.Name = "tbNewCardLen";
            this.tbNewCardLen.Properties.Appearance.Options.UseTextOptions = true;
            this.tbNewCardLen.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbNewCardLen.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbNewCardLen.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbNewCardLen.Size = new System.Drawing.Size(100, 20);
            this.tbNewCardLen.TabIndex = 1;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(15, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(197, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Length for card numbers (+ check digit)";
            // 
            // txtOrderEndPoint
            // 
            this.txtOrderEndPoint.DbController = this.dbController;
            this.txtOrderEndPoint.DbFieldName = "APP_ORDER_ENDPOINT";
            this.txtOrderEndPoint.Label = this.lblOrdersEndPoint;
            this.txtOrderEndPoint.Location = new System.Drawing.Point(221, 46);
            this.txtOrderEndPoint.Name = "txtOrderEndPoint";
            this.txtOrderEndPoint.Size = new System.Drawing.Size(580, 20);
            this.txtOrderEndPoint.TabIndex = 17;
            // 
            // lblOrdersEndPoint
            // 
            this.lblOrdersEndPoint.AutoSize = true;
            this.lblOrdersEndPoint.Location = new System.Drawing.Point(13, 49);
            this.lblOrdersEndPoint.Name = "lblOrdersEndPoint";
            this.lblOrdersEndPoint.Size = new System.Drawing.Size(102, 13);
            this.lblOrdersEndPoint.TabIndex = 16;
            this.lblOrdersEndPoint.Text = "Endpoint for Orders";
            // 
            // AppParamsForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 595);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.MenuText = "Parameters";
            this.Name = "AppParamsForm";
            this.RelativeItemTypeName = "";
            this.RibbonPageName = "Apps";
            this.Text = "App parameters";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbAppPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAutoOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPollTrnTill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPollTrnShop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOrderNumDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCheckTillAlive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShopOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAcceptAllDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPaypalSandbox.Properties)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbArticleComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAppPromoForDiscount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAppCreditCard.Properties)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdExtraEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwExtraEmail)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbOWWPortalPathAnagr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAppHelp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPortalTrnTillID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPortalTrnShopID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOWWPortalPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbCostCenter.Properties)).EndInit();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbFidelityCustomerType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLinkValidity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPtsRegCampaign.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPtsOnRegister.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbNewCardStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbNewCardLen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderEndPoint.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
