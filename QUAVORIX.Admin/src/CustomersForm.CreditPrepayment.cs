/*
 * Lays out the identification, credit and prepayment panels, binding each editor to a database
 * column through dbController.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	public partial class CustomersForm : FormBase
	{
        #region Windows Form Designer generated code

        /// <summary>
        /// Tooltips are shared: cbCreditPricelevel reuses the identification tooltip, and
        /// cbPrepayPricelevel reuses the VAT combo's.
        /// </summary>
        private void InitializeComponentPart2()
        {
            DevExpress.Utils.SuperToolTip superTipIdentPricelevel = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItemIdentPricelevel = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItemIdentPricelevel = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superTipCreditPayment = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItemCreditPayment = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItemCreditPayment = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superTipVoucherPricelevel = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem superTipToolTipTitleItemVoucherBalanceVat = new DevExpress.Utils.ToolTipTitleItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomersForm));
            DevExpress.Utils.ToolTipItem superTipToolTipItemVoucherBalanceVat = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superTipPrepayment = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem superTipToolTipTitleItemPrepayment = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem superTipToolTipItemPrepayment = new DevExpress.Utils.ToolTipItem();
            this.pnlIdentification.Appearance.Options.UseBackColor = true;
            this.pnlIdentification.Controls.Add(this.lblIdentPricelevel);
            this.pnlIdentification.Controls.Add(this.cbIdentPricelevel);
            this.pnlIdentification.Location = new System.Drawing.Point(3, 455);
            this.pnlIdentification.Name = "pnlIdentification";
            this.pnlIdentification.Size = new System.Drawing.Size(629, 59);
            this.pnlIdentification.TabIndex = 29;
            this.pnlIdentification.Text = "Identification only";
            // 
            // lblIdentPricelevel
            // 
            this.lblIdentPricelevel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblIdentPricelevel.Appearance.Options.UseBackColor = true;
            this.lblIdentPricelevel.Appearance.Options.UseTextOptions = true;
            this.lblIdentPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblIdentPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblIdentPricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblIdentPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblIdentPricelevel.Location = new System.Drawing.Point(304, 26);
            this.lblIdentPricelevel.Name = "lblIdentPricelevel";
            this.lblIdentPricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblIdentPricelevel.Size = new System.Drawing.Size(103, 26);
            this.lblIdentPricelevel.TabIndex = 0;
            this.lblIdentPricelevel.Text = "Pricelevel";
            this.lblIdentPricelevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbIdentPricelevel
            // 
            this.cbIdentPricelevel.AlphanumericSort = true;
            this.cbIdentPricelevel.ComboFillSql = new string[] {
        "SELECT ",
        "pl.id,",
        "pl.code,",
        "COALESCE(lol.description, lsl.description, pl.description) ",
        "FROM pricelevels pl",
        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = \'DESCRIPTION\' AND lol.languag" +
            "e_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language" +
            "_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        "WHERE pl.global_pricelevel = 1",
        "ORDER BY pl.code"};
            this.cbIdentPricelevel.DbController = this.dbController;
            this.cbIdentPricelevel.DbFieldName = "IDENTIFICATION_PRICELEVEL_ID";
            this.cbIdentPricelevel.EditValue = "";
            this.cbIdentPricelevel.EditWidth = 80;
            this.cbIdentPricelevel.LabelControl = this.lblIdentPricelevel;
            this.cbIdentPricelevel.Location = new System.Drawing.Point(413, 29);
            this.cbIdentPricelevel.Name = "cbIdentPricelevel";
            this.cbIdentPricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbIdentPricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbIdentPricelevel.SearchMode = DbSearchMode.Like;
            this.cbIdentPricelevel.Size = new System.Drawing.Size(206, 20);
            superTipIdentPricelevel.Items.Add(toolTipTitleItemIdentPricelevel);
            superTipIdentPricelevel.Items.Add(toolTipItemIdentPricelevel);
            this.cbIdentPricelevel.SuperTip = superTipIdentPricelevel;
            this.cbIdentPricelevel.TabIndex = 1;
            this.cbIdentPricelevel.ToOpenFormName = null;
            // 
            // toolTipTitleItemIdentPricelevel
            // 
            toolTipTitleItemIdentPricelevel.Text = "Pricelevel:";
            // 
            // toolTipItemIdentPricelevel
            // 
            toolTipItemIdentPricelevel.LeftIndent = 6;
            toolTipItemIdentPricelevel.Text = "Global pricelevel only";
            // 
            // pnlCredit
            // 
            this.pnlCredit.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlCredit.Appearance.Options.UseBackColor = true;
            this.pnlCredit.Controls.Add(this.edCreditLimit);
            this.pnlCredit.Controls.Add(this.lblCreditLimit);
            this.pnlCredit.Controls.Add(this.edCreditBalance);
            this.pnlCredit.Controls.Add(this.lblCreditBalance);
            this.pnlCredit.Controls.Add(this.lblCreditPricelevel);
            this.pnlCredit.Controls.Add(this.cbCreditPricelevel);
            this.pnlCredit.Controls.Add(this.lblCreditPayment);
            this.pnlCredit.Controls.Add(this.cbCreditPayment);
            this.pnlCredit.Location = new System.Drawing.Point(3, 375);
            this.pnlCredit.Name = "pnlCredit";
            this.pnlCredit.Size = new System.Drawing.Size(629, 90);
            this.pnlCredit.TabIndex = 28;
            this.pnlCredit.Text = "Credit";
            // 
            // edCreditLimit
            // 
            this.edCreditLimit.DbController = this.dbController;
            this.edCreditLimit.DbFieldName = "CREDIT_LIMIT";
            this.edCreditLimit.EditValue = "";
            this.edCreditLimit.LabelControl = this.lblCreditLimit;
            this.edCreditLimit.Location = new System.Drawing.Point(539, 58);
            this.edCreditLimit.Name = "edCreditLimit";
            this.edCreditLimit.Size = new System.Drawing.Size(80, 20);
            this.edCreditLimit.TabIndex = 6;
            // 
            // lblCreditLimit
            // 
            this.lblCreditLimit.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCreditLimit.Appearance.Options.UseBackColor = true;
            this.lblCreditLimit.Appearance.Options.UseTextOptions = true;
            this.lblCreditLimit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCreditLimit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCreditLimit.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCreditLimit.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCreditLimit.Location = new System.Drawing.Point(430, 55);
            this.lblCreditLimit.Name = "lblCreditLimit";
            this.lblCreditLimit.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCreditLimit.Size = new System.Drawing.Size(103, 26);
            this.lblCreditLimit.TabIndex = 5;
            this.lblCreditLimit.Text = "Balance limit high";
            this.lblCreditLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCreditBalance
            // 
            this.edCreditBalance.DbController = this.dbController;
            this.edCreditBalance.DbFieldName = "CREDIT_BALANCE";
            this.edCreditBalance.DefaultValue = "0";
            this.edCreditBalance.EditValue = "";
            this.edCreditBalance.LabelControl = this.lblCreditBalance;
            this.edCreditBalance.Location = new System.Drawing.Point(108, 58);
            this.edCreditBalance.Name = "edCreditBalance";
            this.edCreditBalance.Size = new System.Drawing.Size(80, 20);
            this.edCreditBalance.TabIndex = 4;
            // 
            // lblCreditBalance
            // 
            this.lblCreditBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCreditBalance.Appearance.Options.UseBackColor = true;
            this.lblCreditBalance.Appearance.Options.UseTextOptions = true;
            this.lblCreditBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCreditBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCreditBalance.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCreditBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCreditBalance.Location = new System.Drawing.Point(10, 55);
            this.lblCreditBalance.Name = "lblCreditBalance";
            this.lblCreditBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCreditBalance.Size = new System.Drawing.Size(90, 26);
            this.lblCreditBalance.TabIndex = 3;
            this.lblCreditBalance.Text = "Balance";
            this.lblCreditBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCreditPricelevel
            // 
            this.lblCreditPricelevel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCreditPricelevel.Appearance.Options.UseBackColor = true;
            this.lblCreditPricelevel.Appearance.Options.UseTextOptions = true;
            this.lblCreditPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCreditPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCreditPricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCreditPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCreditPricelevel.Location = new System.Drawing.Point(304, 25);
            this.lblCreditPricelevel.Name = "lblCreditPricelevel";
            this.lblCreditPricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCreditPricelevel.Size = new System.Drawing.Size(103, 26);
            this.lblCreditPricelevel.TabIndex = 1;
            this.lblCreditPricelevel.Text = "Pricelevel";
            this.lblCreditPricelevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCreditPricelevel
            // 
            this.cbCreditPricelevel.AlphanumericSort = true;
            this.cbCreditPricelevel.ComboFillSql = new string[] {
        "SELECT ",
        "pl.id,",
        "pl.code,",
        "COALESCE(lol.description, lsl.description, pl.description) ",
        "FROM pricelevels pl",
        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = \'DESCRIPTION\' AND lol.languag" +
            "e_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language" +
            "_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        "WHERE pl.global_pricelevel = 1",
        "ORDER BY pl.code"};
            this.cbCreditPricelevel.DbController = this.dbController;
            this.cbCreditPricelevel.DbFieldName = "CREDIT_PRICELEVEL_ID";
            this.cbCreditPricelevel.EditValue = "";
            this.cbCreditPricelevel.EditWidth = 80;
            this.cbCreditPricelevel.LabelControl = this.lblCreditPricelevel;
            this.cbCreditPricelevel.Location = new System.Drawing.Point(413, 28);
            this.cbCreditPricelevel.Name = "cbCreditPricelevel";
            this.cbCreditPricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCreditPricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbCreditPricelevel.SearchMode = DbSearchMode.Like;
            this.cbCreditPricelevel.Size = new System.Drawing.Size(206, 20);
            this.cbCreditPricelevel.SuperTip = superTipIdentPricelevel;
            this.cbCreditPricelevel.TabIndex = 2;
            this.cbCreditPricelevel.ToOpenFormName = null;
            // 
            // lblCreditPayment
            // 
            this.lblCreditPayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCreditPayment.Appearance.Options.UseBackColor = true;
            this.lblCreditPayment.Appearance.Options.UseTextOptions = true;
            this.lblCreditPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCreditPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCreditPayment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCreditPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCreditPayment.Location = new System.Drawing.Point(10, 25);
            this.lblCreditPayment.Name = "lblCreditPayment";
            this.lblCreditPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCreditPayment.Size = new System.Drawing.Size(90, 26);
            this.lblCreditPayment.TabIndex = 0;
            this.lblCreditPayment.Text = "Payment";
            this.lblCreditPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCreditPayment
            // 
            this.cbCreditPayment.ComboFillSql = new string[] {
        "SELECT ",
        "pay.id,",
        "CAST(pay.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, pay" +
            ".description)",
        "FROM payments pay",
        "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_i" +
            "d = !!CurrentLanguageID AND lol.parent_id = pay.id)",
        "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id" +
            " = !!MainLanguageID AND lsl.parent_id = pay.id)",
        "WHERE pay.payment_type = 2",
        "AND pay.is_valid = 1",
        "ORDER BY pay.code"};
            this.cbCreditPayment.DbController = this.dbController;
            this.cbCreditPayment.DbFieldName = "CREDIT_PAYMENT_ID";
            this.cbCreditPayment.EditValue = "";
            this.cbCreditPayment.LabelControl = this.lblCreditPayment;
            this.cbCreditPayment.Location = new System.Drawing.Point(108, 28);
            this.cbCreditPayment.Name = "cbCreditPayment";
            this.cbCreditPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCreditPayment.Properties.PopupSizeable = true;
            this.cbCreditPayment.SearchMode = DbSearchMode.Like;
            this.cbCreditPayment.Size = new System.Drawing.Size(169, 20);
            superTipCreditPayment.Items.Add(toolTipTitleItemCreditPayment);
            superTipCreditPayment.Items.Add(toolTipItemCreditPayment);
            this.cbCreditPayment.SuperTip = superTipCreditPayment;
            this.cbCreditPayment.TabIndex = 0;
            // 
            // toolTipTitleItemCreditPayment
            // 
            toolTipTitleItemCreditPayment.Text = "Payment:";
            // 
            // toolTipItemCreditPayment
            // 
            toolTipItemCreditPayment.LeftIndent = 6;
            toolTipItemCreditPayment.Text = "Use a payment of type \'Customer card\'";
            // 
            // pnlPrepayment
            // 
            this.pnlPrepayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlPrepayment.Appearance.Options.UseBackColor = true;
            this.pnlPrepayment.Controls.Add(this.lblVoucherPrepayBalanceVat);
            this.pnlPrepayment.Controls.Add(this.cbVoucherPrepayBalanceVat);
            this.pnlPrepayment.Controls.Add(this.chkBalanceOnCard);
            this.pnlPrepayment.Controls.Add(this.edWarningBalance);
            this.pnlPrepayment.Controls.Add(this.lblWarningBalance);
            this.pnlPrepayment.Controls.Add(this.edPrepayLimitHigh);
            this.pnlPrepayment.Controls.Add(this.lblPrepayLimitHigh);
            this.pnlPrepayment.Controls.Add(this.edPrepayLimitLow);
            this.pnlPrepayment.Controls.Add(this.lblPrepayLimitLow);
            this.pnlPrepayment.Controls.Add(this.edPrepayBonusBalance);
            this.pnlPrepayment.Controls.Add(this.lblPrepayBonusBalance);
            this.pnlPrepayment.Controls.Add(this.edPrepayVoucherBalance);
            this.pnlPrepayment.Controls.Add(this.lblPrepayVoucherBalance);
            this.pnlPrepayment.Controls.Add(this.edPrepayCashBalance);
            this.pnlPrepayment.Controls.Add(this.lblPrepayCashBalance);
            this.pnlPrepayment.Controls.Add(this.lblPrepayMode);
            this.pnlPrepayment.Controls.Add(this.lblPrepayPricelevel);
            this.pnlPrepayment.Controls.Add(this.cbPrepayMode);
            this.pnlPrepayment.Controls.Add(this.cbPrepayPricelevel);
            this.pnlPrepayment.Controls.Add(this.lblPrepayPayment);
            this.pnlPrepayment.Controls.Add(this.cbPrepayPayment);
            this.pnlPrepayment.Location = new System.Drawing.Point(3, 204);
            this.pnlPrepayment.Name = "pnlPrepayment";
            this.pnlPrepayment.Size = new System.Drawing.Size(629, 165);
            this.pnlPrepayment.TabIndex = 27;
            this.pnlPrepayment.Text = "Prepayment";
            // 
            // lblVoucherPrepayBalanceVat
            // 
            this.lblVoucherPrepayBalanceVat.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVoucherPrepayBalanceVat.Appearance.Options.UseBackColor = true;
            this.lblVoucherPrepayBalanceVat.Appearance.Options.UseTextOptions = true;
            this.lblVoucherPrepayBalanceVat.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVoucherPrepayBalanceVat.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVoucherPrepayBalanceVat.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblVoucherPrepayBalanceVat.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVoucherPrepayBalanceVat.Location = new System.Drawing.Point(10, 49);
            this.lblVoucherPrepayBalanceVat.Name = "lblVoucherPrepayBalanceVat";
            this.lblVoucherPrepayBalanceVat.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVoucherPrepayBalanceVat.Size = new System.Drawing.Size(90, 26);
            this.lblVoucherPrepayBalanceVat.TabIndex = 19;
            this.lblVoucherPrepayBalanceVat.Text = "Voucher balance VAT";
            this.lblVoucherPrepayBalanceVat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVoucherPrepayBalanceVat
            // 
            this.cbVoucherPrepayBalanceVat.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||CAST(vat_percent AS VARCHAR(30))||\'%\'",
        "FROM vats",
        "ORDER BY code"};
            this.cbVoucherPrepayBalanceVat.DbController = this.dbController;
            this.cbVoucherPrepayBalanceVat.DbFieldName = "VOUCHER_BALANCE_VAT_ID";
            this.cbVoucherPrepayBalanceVat.EditValue = "";
            this.cbVoucherPrepayBalanceVat.LabelControl = this.lblVoucherPrepayBalanceVat;
            this.cbVoucherPrepayBalanceVat.Location = new System.Drawing.Point(109, 55);
            this.cbVoucherPrepayBalanceVat.Name = "cbVoucherPrepayBalanceVat";
            this.cbVoucherPrepayBalanceVat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVoucherPrepayBalanceVat.Properties.PopupSizeable = true;
            this.cbVoucherPrepayBalanceVat.SearchMode = DbSearchMode.Like;
            this.cbVoucherPrepayBalanceVat.Size = new System.Drawing.Size(170, 20);
            superTipToolTipTitleItemVoucherBalanceVat.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            superTipToolTipTitleItemVoucherBalanceVat.Appearance.Options.UseImage = true;
            superTipToolTipTitleItemVoucherBalanceVat.Text = "Pricelevel:";
            superTipToolTipItemVoucherBalanceVat.LeftIndent = 6;
            superTipToolTipItemVoucherBalanceVat.Text = "Global pricelevel only";
            superTipVoucherPricelevel.Items.Add(superTipToolTipTitleItemVoucherBalanceVat);
            superTipVoucherPricelevel.Items.Add(superTipToolTipItemVoucherBalanceVat);
            this.cbVoucherPrepayBalanceVat.SuperTip = superTipVoucherPricelevel;
            this.cbVoucherPrepayBalanceVat.TabIndex = 20;
            this.cbVoucherPrepayBalanceVat.ToolTip = "The vat used when the payments is made with a voucher balance of a prepaied card" +
    "";
            // 
            // chkBalanceOnCard
            // 
            this.chkBalanceOnCard.DbController = this.dbController;
            this.chkBalanceOnCard.DbFieldName = "BALANCE_ON_CARD";
            this.chkBalanceOnCard.Location = new System.Drawing.Point(10, 82);
            this.chkBalanceOnCard.Name = "chkBalanceOnCard";
            this.chkBalanceOnCard.Properties.Caption = "Balance on card";
            this.chkBalanceOnCard.Size = new System.Drawing.Size(136, 20);
            this.chkBalanceOnCard.TabIndex = 4;
            this.chkBalanceOnCard.CheckedChanged += new System.EventHandler(this.chkBalanceOnCard_CheckedChanged);
            // 
            // edWarningBalance
            // 
            this.edWarningBalance.DbController = this.dbController;
            this.edWarningBalance.DbFieldName = "PREPAY_BALANCE_WARNING";
            this.edWarningBalance.DefaultValue = "0";
            this.edWarningBalance.EditValue = "";
            this.edWarningBalance.LabelControl = this.lblWarningBalance;
            this.edWarningBalance.Location = new System.Drawing.Point(322, 137);
            this.edWarningBalance.Name = "edWarningBalance";
            this.edWarningBalance.Size = new System.Drawing.Size(80, 20);
            this.edWarningBalance.TabIndex = 16;
            // 
            // lblWarningBalance
            // 
            this.lblWarningBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblWarningBalance.Appearance.Options.UseBackColor = true;
            this.lblWarningBalance.Appearance.Options.UseTextOptions = true;
            this.lblWarningBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWarningBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWarningBalance.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblWarningBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWarningBalance.Location = new System.Drawing.Point(212, 134);
            this.lblWarningBalance.Name = "lblWarningBalance";
            this.lblWarningBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWarningBalance.Size = new System.Drawing.Size(104, 26);
            this.lblWarningBalance.TabIndex = 15;
            this.lblWarningBalance.Text = "Warning balance";
            this.lblWarningBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPrepayLimitHigh
            // 
            this.edPrepayLimitHigh.DbController = this.dbController;
            this.edPrepayLimitHigh.DbFieldName = "PREPAY_LIMIT_HIGH";
            this.edPrepayLimitHigh.EditValue = "";
            this.edPrepayLimitHigh.LabelControl = this.lblPrepayLimitHigh;
            this.edPrepayLimitHigh.Location = new System.Drawing.Point(539, 137);
            this.edPrepayLimitHigh.Name = "edPrepayLimitHigh";
            this.edPrepayLimitHigh.Size = new System.Drawing.Size(80, 20);
            this.edPrepayLimitHigh.TabIndex = 18;
            // 
            // lblPrepayLimitHigh
            // 
            this.lblPrepayLimitHigh.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrepayLimitHigh.Appearance.Options.UseBackColor = true;
            this.lblPrepayLimitHigh.Appearance.Options.UseTextOptions = true;
            this.lblPrepayLimitHigh.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayLimitHigh.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayLimitHigh.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrepayLimitHigh.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayLimitHigh.Location = new System.Drawing.Point(430, 134);
            this.lblPrepayLimitHigh.Name = "lblPrepayLimitHigh";
            this.lblPrepayLimitHigh.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayLimitHigh.Size = new System.Drawing.Size(103, 26);
            this.lblPrepayLimitHigh.TabIndex = 17;
            this.lblPrepayLimitHigh.Text = "Balance limit high";
            this.lblPrepayLimitHigh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPrepayLimitLow
            // 
            this.edPrepayLimitLow.DbController = this.dbController;
            this.edPrepayLimitLow.DbFieldName = "PREPAY_LIMIT_LOW";
            this.edPrepayLimitLow.DefaultValue = "0";
            this.edPrepayLimitLow.EditValue = "";
            this.edPrepayLimitLow.LabelControl = this.lblPrepayLimitLow;
            this.edPrepayLimitLow.Location = new System.Drawing.Point(108, 137);
            this.edPrepayLimitLow.Name = "edPrepayLimitLow";
            this.edPrepayLimitLow.Size = new System.Drawing.Size(80, 20);
            this.edPrepayLimitLow.TabIndex = 14;
            // 
            // lblPrepayLimitLow
            // 
            this.lblPrepayLimitLow.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrepayLimitLow.Appearance.Options.UseBackColor = true;
            this.lblPrepayLimitLow.Appearance.Options.UseTextOptions = true;
            this.lblPrepayLimitLow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayLimitLow.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayLimitLow.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrepayLimitLow.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayLimitLow.Location = new System.Drawing.Point(10, 134);
            this.lblPrepayLimitLow.Name = "lblPrepayLimitLow";
            this.lblPrepayLimitLow.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayLimitLow.Size = new System.Drawing.Size(90, 26);
            this.lblPrepayLimitLow.TabIndex = 13;
            this.lblPrepayLimitLow.Text = "Balance limit low";
            this.lblPrepayLimitLow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPrepayBonusBalance
            // 
            this.edPrepayBonusBalance.DbController = this.dbController;
            this.edPrepayBonusBalance.DbFieldName = "PREPAY_BALANCE_BONUS";
            this.edPrepayBonusBalance.DefaultValue = "0";
            this.edPrepayBonusBalance.EditValue = "";
            this.edPrepayBonusBalance.LabelControl = this.lblPrepayBonusBalance;
            this.edPrepayBonusBalance.Location = new System.Drawing.Point(539, 107);
            this.edPrepayBonusBalance.Name = "edPrepayBonusBalance";
            this.edPrepayBonusBalance.Size = new System.Drawing.Size(80, 20);
            this.edPrepayBonusBalance.TabIndex = 12;
            // 
            // lblPrepayBonusBalance
            // 
            this.lblPrepayBonusBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrepayBonusBalance.Appearance.Options.UseBackColor = true;
            this.lblPrepayBonusBalance.Appearance.Options.UseTextOptions = true;
            this.lblPrepayBonusBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayBonusBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayBonusBalance.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrepayBonusBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayBonusBalance.Location = new System.Drawing.Point(431, 104);
            this.lblPrepayBonusBalance.Name = "lblPrepayBonusBalance";
            this.lblPrepayBonusBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayBonusBalance.Size = new System.Drawing.Size(102, 26);
            this.lblPrepayBonusBalance.TabIndex = 11;
            this.lblPrepayBonusBalance.Text = "Bonus balance";
            this.lblPrepayBonusBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPrepayVoucherBalance
            // 
            this.edPrepayVoucherBalance.DbController = this.dbController;
            this.edPrepayVoucherBalance.DbFieldName = "PREPAY_BALANCE_VOUCHER";
            this.edPrepayVoucherBalance.DefaultValue = "0";
            this.edPrepayVoucherBalance.EditValue = "";
            this.edPrepayVoucherBalance.LabelControl = this.lblPrepayVoucherBalance;
            this.edPrepayVoucherBalance.Location = new System.Drawing.Point(322, 107);
            this.edPrepayVoucherBalance.Name = "edPrepayVoucherBalance";
            this.edPrepayVoucherBalance.Size = new System.Drawing.Size(80, 20);
            this.edPrepayVoucherBalance.TabIndex = 10;
            // 
            // lblPrepayVoucherBalance
            // 
            this.lblPrepayVoucherBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrepayVoucherBalance.Appearance.Options.UseBackColor = true;
            this.lblPrepayVoucherBalance.Appearance.Options.UseTextOptions = true;
            this.lblPrepayVoucherBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayVoucherBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayVoucherBalance.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrepayVoucherBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayVoucherBalance.Location = new System.Drawing.Point(212, 104);
            this.lblPrepayVoucherBalance.Name = "lblPrepayVoucherBalance";
            this.lblPrepayVoucherBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayVoucherBalance.Size = new System.Drawing.Size(104, 26);
            this.lblPrepayVoucherBalance.TabIndex = 9;
            this.lblPrepayVoucherBalance.Text = "Voucher balance";
            this.lblPrepayVoucherBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPrepayCashBalance
            // 
            this.edPrepayCashBalance.DbController = this.dbController;
            this.edPrepayCashBalance.DbFieldName = "PREPAY_BALANCE_CASH";
            this.edPrepayCashBalance.DefaultValue = "0";
            this.edPrepayCashBalance.EditValue = "";
            this.edPrepayCashBalance.LabelControl = this.lblPrepayCashBalance;
            this.edPrepayCashBalance.Location = new System.Drawing.Point(108, 107);
            this.edPrepayCashBalance.Name = "edPrepayCashBalance";
            this.edPrepayCashBalance.Size = new System.Drawing.Size(80, 20);
            this.edPrepayCashBalance.TabIndex = 8;
            // 
            // lblPrepayCashBalance
            // 
            this.lblPrepayCashBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrepayCashBalance.Appearance.Options.UseBackColor = true;
            this.lblPrepayCashBalance.Appearance.Options.UseTextOptions = true;
            this.lblPrepayCashBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayCashBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayCashBalance.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrepayCashBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayCashBalance.Location = new System.Drawing.Point(10, 104);
            this.lblPrepayCashBalance.Name = "lblPrepayCashBalance";
            this.lblPrepayCashBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayCashBalance.Size = new System.Drawing.Size(90, 26);
            this.lblPrepayCashBalance.TabIndex = 7;
            this.lblPrepayCashBalance.Text = "Cash balance";
            this.lblPrepayCashBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPrepayMode
            // 
            this.lblPrepayMode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrepayMode.Appearance.Options.UseBackColor = true;
            this.lblPrepayMode.Appearance.Options.UseTextOptions = true;
            this.lblPrepayMode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayMode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayMode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrepayMode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayMode.Location = new System.Drawing.Point(304, 52);
            this.lblPrepayMode.Name = "lblPrepayMode";
            this.lblPrepayMode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayMode.Size = new System.Drawing.Size(103, 26);
            this.lblPrepayMode.TabIndex = 5;
            this.lblPrepayMode.Text = "Mode";
            this.lblPrepayMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPrepayPricelevel
            // 
            this.lblPrepayPricelevel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrepayPricelevel.Appearance.Options.UseBackColor = true;
            this.lblPrepayPricelevel.Appearance.Options.UseTextOptions = true;
            this.lblPrepayPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayPricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrepayPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayPricelevel.Location = new System.Drawing.Point(304, 26);
            this.lblPrepayPricelevel.Name = "lblPrepayPricelevel";
            this.lblPrepayPricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayPricelevel.Size = new System.Drawing.Size(103, 26);
            this.lblPrepayPricelevel.TabIndex = 2;
            this.lblPrepayPricelevel.Text = "Pricelevel";
            this.lblPrepayPricelevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPrepayMode
            // 
            this.cbPrepayMode.ComboFillSql = null;
            this.cbPrepayMode.DbController = this.dbController;
            this.cbPrepayMode.DbFieldName = "PREPAY_MODE";
            this.cbPrepayMode.EditValue = "";
            this.cbPrepayMode.LabelControl = this.lblPrepayMode;
            this.cbPrepayMode.Location = new System.Drawing.Point(413, 55);
            this.cbPrepayMode.Name = "cbPrepayMode";
            this.cbPrepayMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPrepayMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Filled in constructor", null, -1)});
            this.cbPrepayMode.Properties.PopupSizeable = true;
            this.cbPrepayMode.SearchMode = DbSearchMode.Like;
            this.cbPrepayMode.Size = new System.Drawing.Size(206, 20);
            this.cbPrepayMode.TabIndex = 6;
            // 
            // cbPrepayPricelevel
            // 
            this.cbPrepayPricelevel.AlphanumericSort = true;
            this.cbPrepayPricelevel.ComboFillSql = new string[] {
        "SELECT ",
        "pl.id,",
        "pl.code,",
        "COALESCE(lol.description, lsl.description, pl.description) ",
        "FROM pricelevels pl",
        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = \'DESCRIPTION\' AND lol.languag" +
            "e_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language" +
            "_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        "WHERE pl.global_pricelevel = 1",
        "ORDER BY pl.code"};
            this.cbPrepayPricelevel.DbController = this.dbController;
            this.cbPrepayPricelevel.DbFieldName = "PREPAY_PRICELEVEL_ID";
            this.cbPrepayPricelevel.EditValue = "";
            this.cbPrepayPricelevel.EditWidth = 80;
            this.cbPrepayPricelevel.LabelControl = this.lblPrepayPricelevel;
            this.cbPrepayPricelevel.Location = new System.Drawing.Point(413, 29);
            this.cbPrepayPricelevel.Name = "cbPrepayPricelevel";
            this.cbPrepayPricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPrepayPricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPrepayPricelevel.SearchMode = DbSearchMode.Like;
            this.cbPrepayPricelevel.Size = new System.Drawing.Size(206, 20);
            this.cbPrepayPricelevel.SuperTip = superTipVoucherPricelevel;
            this.cbPrepayPricelevel.TabIndex = 3;
            this.cbPrepayPricelevel.ToOpenFormName = null;
            // 
            // lblPrepayPayment
            // 
            this.lblPrepayPayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrepayPayment.Appearance.Options.UseBackColor = true;
            this.lblPrepayPayment.Appearance.Options.UseTextOptions = true;
            this.lblPrepayPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayPayment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrepayPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayPayment.Location = new System.Drawing.Point(10, 26);
            this.lblPrepayPayment.Name = "lblPrepayPayment";
            this.lblPrepayPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayPayment.Size = new System.Drawing.Size(90, 26);
            this.lblPrepayPayment.TabIndex = 0;
            this.lblPrepayPayment.Text = "Payment";
            this.lblPrepayPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPrepayPayment
            // 
            this.cbPrepayPayment.ComboFillSql = new string[] {
        "SELECT ",
        "pay.id,",
        "CAST(pay.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, pay" +
            ".description)",
        "FROM payments pay",
        "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_i" +
            "d = !!CurrentLanguageID AND lol.parent_id = pay.id)",
        "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id" +
            " = !!MainLanguageID AND lsl.parent_id = pay.id)",
        "WHERE pay.payment_type = 2",
        "AND pay.is_valid = 1",
        "ORDER BY pay.code"};
            this.cbPrepayPayment.DbController = this.dbController;
            this.cbPrepayPayment.DbFieldName = "PREPAY_PAYMENT_ID";
            this.cbPrepayPayment.EditValue = "";
            this.cbPrepayPayment.LabelControl = this.lblPrepayPayment;
            this.cbPrepayPayment.Location = new System.Drawing.Point(108, 29);
            this.cbPrepayPayment.Name = "cbPrepayPayment";
            this.cbPrepayPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPrepayPayment.Properties.PopupSizeable = true;
            this.cbPrepayPayment.SearchMode = DbSearchMode.Like;
            this.cbPrepayPayment.Size = new System.Drawing.Size(170, 20);
            superTipToolTipTitleItemPrepayment.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            superTipToolTipTitleItemPrepayment.Appearance.Options.UseImage = true;
            superTipToolTipTitleItemPrepayment.Text = "Payment:";
            superTipToolTipItemPrepayment.LeftIndent = 6;
            superTipToolTipItemPrepayment.Text = "Use a payment of type \'Customer card\'";
            superTipPrepayment.Items.Add(superTipToolTipTitleItemPrepayment);
            superTipPrepayment.Items.Add(superTipToolTipItemPrepayment);
            this.cbPrepayPayment.SuperTip = superTipPrepayment;
            this.cbPrepayPayment.TabIndex = 1;
            // 
            // chkNoManualInput
            // 
            this.chkNoManualInput.DbController = this.dbController;
            this.chkNoManualInput.DbFieldName = "NO_MANUAL_INPUT";
            this.chkNoManualInput.Location = new System.Drawing.Point(527, 33);
            this.chkNoManualInput.Name = "chkNoManualInput";
            this.chkNoManualInput.Properties.Caption = "Manual input not allowed";
            this.chkNoManualInput.SearchMode = DbSearchMode.Like;
            this.chkNoManualInput.Size = new System.Drawing.Size(158, 20);
            this.chkNoManualInput.TabIndex = 5;
            // 
            // chkIsValid
            // 
            this.chkIsValid.DbController = this.dbController;
            this.chkIsValid.DbFieldName = "IS_VALID";
            this.chkIsValid.DefaultValue = true;
            this.chkIsValid.Location = new System.Drawing.Point(527, 6);
            this.chkIsValid.Name = "chkIsValid";
            this.chkIsValid.Properties.Caption = "Card valid";
            this.chkIsValid.SearchMode = DbSearchMode.Like;
            this.chkIsValid.Size = new System.Drawing.Size(158, 20);
            this.chkIsValid.TabIndex = 2;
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
            this.lblValidTo.Location = new System.Drawing.Point(10, 164);
            this.lblValidTo.Name = "lblValidTo";
            this.lblValidTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblValidTo.Size = new System.Drawing.Size(112, 26);
            this.lblValidTo.TabIndex = 23;
            this.lblValidTo.Text = "Valid up to";
            this.lblValidTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edValidTo
            // 
            this.edValidTo.DbController = this.dbController;
            this.edValidTo.DbFieldName = "VALID_TO";
            this.edValidTo.DbValue = new System.DateTime(0L);
            this.edValidTo.EditValue = new System.DateTime(0L);
            this.edValidTo.LabelControl = this.lblValidTo;
            this.edValidTo.Location = new System.Drawing.Point(130, 167);
            this.edValidTo.Name = "edValidTo";
            this.edValidTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
    new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edValidTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
    new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edValidTo.Properties.Mask.BeepOnError = true;
            this.edValidTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edValidTo.Properties.NullDate = "";
            this.edValidTo.SearchMode = DbSearchMode.Like;
        }

        #endregion
    }
}
