/*
 * Sets layout, captions, numeric formats and database field bindings for the customer, prepayment,
 * fiscal-data and table panels of the transactions form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;


using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Server;

namespace QUAVORIX.Admin
{
    public partial class TransactionsForm : FormBase
    {
        /// <summary>
        /// Apart from property assignments, its one event subscription wires cbCardType's value
        /// changes to cbCardType_EditValueChanged.
        /// </summary>
        void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionsForm));
            lblFixedShare.Appearance.Options.UseBackColor = true;
            lblFixedShare.Appearance.Options.UseTextOptions = true;
            lblFixedShare.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblFixedShare.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblFixedShare.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblFixedShare.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblFixedShare.Location = new System.Drawing.Point(15, 117);
            lblFixedShare.Name = "lblFixedShare";
            lblFixedShare.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblFixedShare.Size = new System.Drawing.Size(104, 26);
            lblFixedShare.TabIndex = 6;
            lblFixedShare.Text = "Fixed share";
            lblFixedShare.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            pnlFiscalData.Controls.Add(lblFiscalData);
            pnlFiscalData.Location = new System.Drawing.Point(570, 220);
            pnlFiscalData.Name = "pnlFiscalData";
            pnlFiscalData.Size = new System.Drawing.Size(170, 171);
            pnlFiscalData.TabIndex = 3;
            pnlFiscalData.Text = "Fiscal data";

            lblFiscalData.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblFiscalData.Appearance.Options.UseBackColor = true;
            lblFiscalData.Appearance.Options.UseTextOptions = true;
            lblFiscalData.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblFiscalData.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblFiscalData.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblFiscalData.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblFiscalData.Location = new System.Drawing.Point(10, 10);
            lblFiscalData.Name = "lblFiscalData";
            lblFiscalData.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblFiscalData.Size = new System.Drawing.Size(150, 150);
            lblFiscalData.TabIndex = 0;
            lblFiscalData.TextAlign = System.Drawing.ContentAlignment.TopLeft;

            pnlPrepayment.Controls.Add(lblAmountsPaid);
            pnlPrepayment.Controls.Add(edCashAmount);
            pnlPrepayment.Controls.Add(edVoucherAmount);
            pnlPrepayment.Controls.Add(edBonusAmount);
            pnlPrepayment.Controls.Add(edCashLoad);
            pnlPrepayment.Controls.Add(edVoucherLoad);
            pnlPrepayment.Controls.Add(lblCreditBalance);
            pnlPrepayment.Controls.Add(edBonusLoad);
            pnlPrepayment.Controls.Add(edCreditBalance);
            pnlPrepayment.Controls.Add(edCashBalance);
            pnlPrepayment.Controls.Add(lblBonus);
            pnlPrepayment.Controls.Add(edVoucherBalance);
            pnlPrepayment.Controls.Add(lblVoucher);
            pnlPrepayment.Controls.Add(edBonusBalance);
            pnlPrepayment.Controls.Add(lblCash);
            pnlPrepayment.Controls.Add(lblPrepayment);
            pnlPrepayment.Controls.Add(lblPrepayBalances);
            pnlPrepayment.Location = new System.Drawing.Point(10, 220);
            pnlPrepayment.Name = "pnlPrepayment";
            pnlPrepayment.Size = new System.Drawing.Size(550, 171);
            pnlPrepayment.TabIndex = 2;
            pnlPrepayment.Text = "Prepayment";

            lblAmountsPaid.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblAmountsPaid.Appearance.Options.UseBackColor = true;
            lblAmountsPaid.Appearance.Options.UseTextOptions = true;
            lblAmountsPaid.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblAmountsPaid.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAmountsPaid.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblAmountsPaid.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblAmountsPaid.Location = new System.Drawing.Point(16, 48);
            lblAmountsPaid.Name = "lblAmountsPaid";
            lblAmountsPaid.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblAmountsPaid.Size = new System.Drawing.Size(100, 27);
            lblAmountsPaid.TabIndex = 3;
            lblAmountsPaid.Text = "Amounts paid";
            lblAmountsPaid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            edCashAmount.DbController = null;
            edCashAmount.DbFieldName = "CASH_AMOUNT";
            edCashAmount.EditType = TextEditEditTypes.Float;
            edCashAmount.EditValue = "";
            edCashAmount.Location = new System.Drawing.Point(126, 51);
            edCashAmount.Name = "edCashAmount";
            edCashAmount.Properties.Appearance.Options.UseTextOptions = true;
            edCashAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edCashAmount.Properties.DisplayFormat.FormatString = "N";
            edCashAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edCashAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edCashAmount.Size = new System.Drawing.Size(120, 20);
            edCashAmount.TabIndex = 4;

            edVoucherAmount.DbController = null;
            edVoucherAmount.DbFieldName = "VOUCHER_AMOUNT";
            edVoucherAmount.EditType = TextEditEditTypes.Float;
            edVoucherAmount.EditValue = "";
            edVoucherAmount.Location = new System.Drawing.Point(263, 51);
            edVoucherAmount.Name = "edVoucherAmount";
            edVoucherAmount.Properties.Appearance.Options.UseTextOptions = true;
            edVoucherAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edVoucherAmount.Properties.DisplayFormat.FormatString = "N";
            edVoucherAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edVoucherAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edVoucherAmount.Size = new System.Drawing.Size(120, 20);
            edVoucherAmount.TabIndex = 5;

            edBonusAmount.DbController = null;
            edBonusAmount.DbFieldName = "BONUS_AMOUNT";
            edBonusAmount.EditType = TextEditEditTypes.Float;
            edBonusAmount.EditValue = "";
            edBonusAmount.Location = new System.Drawing.Point(400, 51);
            edBonusAmount.Name = "edBonusAmount";
            edBonusAmount.Properties.Appearance.Options.UseTextOptions = true;
            edBonusAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edBonusAmount.Properties.DisplayFormat.FormatString = "N";
            edBonusAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edBonusAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edBonusAmount.Size = new System.Drawing.Size(120, 20);
            edBonusAmount.TabIndex = 6;

            edCashLoad.DbController = null;
            edCashLoad.DbFieldName = "CASH_LOAD";
            edCashLoad.EditType = TextEditEditTypes.Float;
            edCashLoad.EditValue = "";
            edCashLoad.Location = new System.Drawing.Point(126, 78);
            edCashLoad.Name = "edCashLoad";
            edCashLoad.Properties.Appearance.Options.UseTextOptions = true;
            edCashLoad.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edCashLoad.Properties.DisplayFormat.FormatString = "N";
            edCashLoad.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edCashLoad.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edCashLoad.Size = new System.Drawing.Size(120, 20);
            edCashLoad.TabIndex = 8;

            edVoucherLoad.DbController = null;
            edVoucherLoad.DbFieldName = "VOUCHER_LOAD";
            edVoucherLoad.EditType = TextEditEditTypes.Float;
            edVoucherLoad.EditValue = "";
            edVoucherLoad.Location = new System.Drawing.Point(263, 78);
            edVoucherLoad.Name = "edVoucherLoad";
            edVoucherLoad.Properties.Appearance.Options.UseTextOptions = true;
            edVoucherLoad.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edVoucherLoad.Properties.DisplayFormat.FormatString = "N";
            edVoucherLoad.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edVoucherLoad.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edVoucherLoad.Size = new System.Drawing.Size(120, 20);
            edVoucherLoad.TabIndex = 9;

            lblCreditBalance.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCreditBalance.Appearance.Options.UseBackColor = true;
            lblCreditBalance.Appearance.Options.UseTextOptions = true;
            lblCreditBalance.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCreditBalance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCreditBalance.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblCreditBalance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCreditBalance.Location = new System.Drawing.Point(16, 140);
            lblCreditBalance.Name = "lblCreditBalance";
            lblCreditBalance.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCreditBalance.Size = new System.Drawing.Size(100, 27);
            lblCreditBalance.TabIndex = 15;
            lblCreditBalance.Text = "Credit\r\nBalance";
            lblCreditBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            edBonusLoad.DbController = null;
            edBonusLoad.DbFieldName = "BONUS_LOAD";
            edBonusLoad.EditType = TextEditEditTypes.Float;
            edBonusLoad.EditValue = "";
            edBonusLoad.Location = new System.Drawing.Point(400, 78);
            edBonusLoad.Name = "edBonusLoad";
            edBonusLoad.Properties.Appearance.Options.UseTextOptions = true;
            edBonusLoad.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edBonusLoad.Properties.DisplayFormat.FormatString = "N";
            edBonusLoad.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edBonusLoad.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edBonusLoad.Size = new System.Drawing.Size(120, 20);
            edBonusLoad.TabIndex = 10;

            edCreditBalance.DbController = null;
            edCreditBalance.DbFieldName = "CREDIT_BALANCE";
            edCreditBalance.EditType = TextEditEditTypes.Float;
            edCreditBalance.EditValue = "";
            edCreditBalance.Location = new System.Drawing.Point(126, 143);
            edCreditBalance.Name = "edCreditBalance";
            edCreditBalance.Properties.Appearance.Options.UseTextOptions = true;
            edCreditBalance.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edCreditBalance.Properties.DisplayFormat.FormatString = "N";
            edCreditBalance.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edCreditBalance.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edCreditBalance.Size = new System.Drawing.Size(120, 20);
            edCreditBalance.TabIndex = 16;

            edCashBalance.DbController = null;
            edCashBalance.DbFieldName = "CASH_BALANCE";
            edCashBalance.EditType = TextEditEditTypes.Float;
            edCashBalance.EditValue = "";
            edCashBalance.Location = new System.Drawing.Point(126, 107);
            edCashBalance.Name = "edCashBalance";
            edCashBalance.Properties.Appearance.Options.UseTextOptions = true;
            edCashBalance.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edCashBalance.Properties.DisplayFormat.FormatString = "N";
            edCashBalance.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edCashBalance.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edCashBalance.Size = new System.Drawing.Size(120, 20);
            edCashBalance.TabIndex = 12;

            lblBonus.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblBonus.Appearance.Options.UseBackColor = true;
            lblBonus.Appearance.Options.UseTextOptions = true;
            lblBonus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblBonus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            lblBonus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblBonus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblBonus.Location = new System.Drawing.Point(400, 25);
            lblBonus.Name = "lblBonus";
            lblBonus.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblBonus.Size = new System.Drawing.Size(120, 21);
            lblBonus.TabIndex = 2;
            lblBonus.Text = "Bonus";
            lblBonus.TextAlign = System.Drawing.ContentAlignment.BottomRight;

            edVoucherBalance.DbController = null;
            edVoucherBalance.DbFieldName = "VOUCHER_BALANCE";
            edVoucherBalance.EditType = TextEditEditTypes.Float;
            edVoucherBalance.EditValue = "";
            edVoucherBalance.Location = new System.Drawing.Point(263, 107);
            edVoucherBalance.Name = "edVoucherBalance";
            edVoucherBalance.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            edVoucherBalance.Properties.Appearance.Options.UseFont = true;
            edVoucherBalance.Properties.Appearance.Options.UseTextOptions = true;
            edVoucherBalance.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edVoucherBalance.Properties.DisplayFormat.FormatString = "N";
            edVoucherBalance.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edVoucherBalance.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edVoucherBalance.Size = new System.Drawing.Size(120, 20);
            edVoucherBalance.TabIndex = 13;
            
            lblVoucher.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblVoucher.Appearance.Options.UseBackColor = true;
            lblVoucher.Appearance.Options.UseTextOptions = true;
            lblVoucher.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblVoucher.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            lblVoucher.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblVoucher.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblVoucher.Location = new System.Drawing.Point(263, 25);
            lblVoucher.Name = "lblVoucher";
            lblVoucher.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblVoucher.Size = new System.Drawing.Size(120, 21);
            lblVoucher.TabIndex = 1;
            lblVoucher.Text = "Voucher ";
            lblVoucher.TextAlign = System.Drawing.ContentAlignment.BottomRight;

            edBonusBalance.DbController = null;
            edBonusBalance.DbFieldName = "BONUS_BALANCE";
            edBonusBalance.EditType = TextEditEditTypes.Float;
            edBonusBalance.EditValue = "";
            edBonusBalance.Location = new System.Drawing.Point(400, 107);
            edBonusBalance.Name = "edBonusBalance";
            edBonusBalance.Properties.Appearance.Options.UseTextOptions = true;
            edBonusBalance.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edBonusBalance.Properties.DisplayFormat.FormatString = "N";
            edBonusBalance.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edBonusBalance.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edBonusBalance.Size = new System.Drawing.Size(120, 20);
            edBonusBalance.TabIndex = 14;

            lblCash.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCash.Appearance.Options.UseBackColor = true;
            lblCash.Appearance.Options.UseTextOptions = true;
            lblCash.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblCash.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            lblCash.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblCash.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCash.Location = new System.Drawing.Point(126, 25);
            lblCash.Name = "lblCash";
            lblCash.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCash.Size = new System.Drawing.Size(120, 21);
            lblCash.TabIndex = 0;
            lblCash.Text = "Cash";
            lblCash.TextAlign = System.Drawing.ContentAlignment.BottomRight;

            lblPrepayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblPrepayment.Appearance.Options.UseBackColor = true;
            lblPrepayment.Appearance.Options.UseTextOptions = true;
            lblPrepayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPrepayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPrepayment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblPrepayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPrepayment.Location = new System.Drawing.Point(16, 75);
            lblPrepayment.Name = "lblPrepayment";
            lblPrepayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblPrepayment.Size = new System.Drawing.Size(100, 27);
            lblPrepayment.TabIndex = 7;
            lblPrepayment.Text = "Prepayment";
            lblPrepayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            lblPrepayBalances.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblPrepayBalances.Appearance.Options.UseBackColor = true;
            lblPrepayBalances.Appearance.Options.UseTextOptions = true;
            lblPrepayBalances.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPrepayBalances.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPrepayBalances.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblPrepayBalances.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPrepayBalances.Location = new System.Drawing.Point(16, 104);
            lblPrepayBalances.Name = "lblPrepayBalances";
            lblPrepayBalances.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblPrepayBalances.Size = new System.Drawing.Size(100, 27);
            lblPrepayBalances.TabIndex = 11;
            lblPrepayBalances.Text = "Prepayment\r\nBalances";
            lblPrepayBalances.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            pnlCustomer.Controls.Add(cbPrepayMode);
            pnlCustomer.Controls.Add(lblCardNum);
            pnlCustomer.Controls.Add(cbCustomer);
            pnlCustomer.Controls.Add(cbCardType);
            pnlCustomer.Controls.Add(lblAdditionalCardNum);
            pnlCustomer.Controls.Add(lblCardType);
            pnlCustomer.Controls.Add(edAdditionlCardNum);
            pnlCustomer.Controls.Add(chkBalanceOnCard);
            pnlCustomer.Controls.Add(cbCostCenter);
            pnlCustomer.Controls.Add(chkManualInput);
            pnlCustomer.Controls.Add(lblCostCenter);
            pnlCustomer.Location = new System.Drawing.Point(10, 9);
            pnlCustomer.Name = "pnlCustomer";
            pnlCustomer.Size = new System.Drawing.Size(348, 206);
            pnlCustomer.TabIndex = 0;
            pnlCustomer.Text = "Customer";

            cbPrepayMode.ComboFillSql = null;
            cbPrepayMode.DbController = null;
            cbPrepayMode.DbFieldName = "PREPAY_MODE";
            cbPrepayMode.EditValue = "";
            cbPrepayMode.Location = new System.Drawing.Point(237, 90);
            cbPrepayMode.Name = "cbPrepayMode";
            cbPrepayMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbPrepayMode.Properties.PopupSizeable = true;
            cbPrepayMode.Size = new System.Drawing.Size(106, 20);
            cbPrepayMode.TabIndex = 6;
            cbPrepayMode.Visible = false;

            lblCardNum.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCardNum.Appearance.Options.UseBackColor = true;
            lblCardNum.Appearance.Options.UseTextOptions = true;
            lblCardNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCardNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCardNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblCardNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCardNum.Location = new System.Drawing.Point(9, 27);
            lblCardNum.Name = "lblCardNum";
            lblCardNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCardNum.Size = new System.Drawing.Size(100, 26);
            lblCardNum.TabIndex = 0;
            lblCardNum.Text = "Card number";
            lblCardNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            cbCustomer.AlphanumericSort = true;
            cbCustomer.AutomaticLookup = false;
            cbCustomer.ComboFillSql = new string[] {
            "SELECT id, card_num,code, description",
            "FROM customers",
            "ORDER BY card_num"};
            cbCustomer.DbController = null;
            cbCustomer.DbFieldName = null;
            cbCustomer.EditValue = "";
            cbCustomer.EditWidth = 80;
            cbCustomer.Location = new System.Drawing.Point(115, 30);
            cbCustomer.Name = "cbCustomer";
            cbCustomer.PageSize = 10023;
            cbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbCustomer.SearchColumnNames = new string[] {
            "Card number",
            "Code",
            "Description"};
            cbCustomer.SearchMode = DbSearchMode.Like;
            cbCustomer.Size = new System.Drawing.Size(228, 20);
            cbCustomer.TabIndex = 1;
            cbCustomer.ToOpenFormName = "CustomersForm";

            cbCardType.ComboFillSql = new string[] {
            "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
            "FROM tablename",
            "ORDER BY code"};
            cbCardType.DbController = null;
            cbCardType.DbFieldName = "CARD_TYPE";
            cbCardType.EditValue = "";
            cbCardType.LabelControl = lblCardType;
            cbCardType.Location = new System.Drawing.Point(115, 90);
            cbCardType.Name = "cbCardType";
            cbCardType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbCardType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Credit", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Prepayment", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Identification", 4, -1)});
            cbCardType.Properties.PopupSizeable = true;
            cbCardType.Size = new System.Drawing.Size(116, 20);
            cbCardType.TabIndex = 5;
            cbCardType.EditValueChanged += new System.EventHandler(cbCardType_EditValueChanged);

            lblCardType.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCardType.Appearance.Options.UseBackColor = true;
            lblCardType.Appearance.Options.UseTextOptions = true;
            lblCardType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCardType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCardType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblCardType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCardType.Location = new System.Drawing.Point(9, 87);
            lblCardType.Name = "lblCardType";
            lblCardType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCardType.Size = new System.Drawing.Size(100, 26);
            lblCardType.TabIndex = 4;
            lblCardType.Text = "Trans.type";
            lblCardType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            lblAdditionalCardNum.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblAdditionalCardNum.Appearance.Options.UseBackColor = true;
            lblAdditionalCardNum.Appearance.Options.UseTextOptions = true;
            lblAdditionalCardNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblAdditionalCardNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAdditionalCardNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblAdditionalCardNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblAdditionalCardNum.Location = new System.Drawing.Point(9, 57);
            lblAdditionalCardNum.Name = "lblAdditionalCardNum";
            lblAdditionalCardNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblAdditionalCardNum.Size = new System.Drawing.Size(100, 26);
            lblAdditionalCardNum.TabIndex = 2;
            lblAdditionalCardNum.Text = "Additional Card Number";
            lblAdditionalCardNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            edAdditionlCardNum.DbController = null;
            edAdditionlCardNum.DbFieldName = "ADDITIONAL_CARD_NUM";
            edAdditionlCardNum.EditValue = "";
            edAdditionlCardNum.Location = new System.Drawing.Point(115, 60);
            edAdditionlCardNum.Name = "edAdditionlCardNum";
            edAdditionlCardNum.Properties.Appearance.Options.UseTextOptions = true;
            edAdditionlCardNum.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            edAdditionlCardNum.SearchMode = DbSearchMode.Like;
            edAdditionlCardNum.Size = new System.Drawing.Size(93, 20);
            edAdditionlCardNum.TabIndex = 3;

            chkBalanceOnCard.DbController = null;
            chkBalanceOnCard.DbFieldName = "BALANCE_ON_CARD";
            chkBalanceOnCard.Location = new System.Drawing.Point(113, 150);
            chkBalanceOnCard.Name = "chkBalanceOnCard";
            chkBalanceOnCard.Properties.Appearance.Options.UseBackColor = true;
            chkBalanceOnCard.Properties.Appearance.Options.UseFont = true;
            chkBalanceOnCard.Properties.Caption = "Balance on card";
            chkBalanceOnCard.Properties.ReadOnly = true;
            chkBalanceOnCard.Size = new System.Drawing.Size(167, 20);
            chkBalanceOnCard.TabIndex = 9;

            cbCostCenter.AlphanumericSort = true;
            cbCostCenter.ComboFillSql = new string[] {
            "SELECT id, code, description ",
             "FROM cost_centers",
             "ORDER BY code"};
            cbCostCenter.DbController = null;
            cbCostCenter.DbFieldName = "";
            cbCostCenter.EditWidth = 50;
            cbCostCenter.LabelControl = lblCostCenter;
            cbCostCenter.Location = new System.Drawing.Point(115, 120);
            cbCostCenter.Name = "cbCostCenter";
            cbCostCenter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbCostCenter.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            cbCostCenter.SearchMode = DbSearchMode.Like;
            cbCostCenter.Size = new System.Drawing.Size(228, 20);
            cbCostCenter.TabIndex = 8;
            cbCostCenter.ToOpenFormName = "CostCentersForm";

            lblCostCenter.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCostCenter.Appearance.Options.UseBackColor = true;
            lblCostCenter.Appearance.Options.UseTextOptions = true;
            lblCostCenter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCostCenter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCostCenter.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblCostCenter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCostCenter.Location = new System.Drawing.Point(9, 117);
            lblCostCenter.Name = "lblCostCenter";
            lblCostCenter.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCostCenter.Size = new System.Drawing.Size(100, 26);
            lblCostCenter.TabIndex = 7;
            lblCostCenter.Text = "Cost center";
            lblCostCenter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            chkManualInput.DbController = null;
            chkManualInput.DbFieldName = "CARD_NUM_MANUAL_INPUT";
            chkManualInput.Location = new System.Drawing.Point(113, 175);
            chkManualInput.Name = "chkManualInput";
            chkManualInput.Properties.Caption = "Card manual input";
            chkManualInput.Size = new System.Drawing.Size(167, 20);
            chkManualInput.TabIndex = 10;

            tabTables.AutoScroll = true;
            tabTables.AutoScrollMargin = new System.Drawing.Size(15, 15);
            tabTables.Controls.Add(pnlBackTable);
            tabTables.Name = "tabTables";
            tabTables.Size = new System.Drawing.Size(499, 393);
            tabTables.Text = "Table";

            pnlBackTable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            pnlBackTable.Controls.Add(pnlTable);
            pnlBackTable.Location = new System.Drawing.Point(0, 0);
            pnlBackTable.MinimumSize = new System.Drawing.Size(770, 385);
            pnlBackTable.Name = "pnlBackTable";
            pnlBackTable.Size = new System.Drawing.Size(770, 395);
            pnlBackTable.TabIndex = 0;

            pnlTable.Controls.Add(lblTableOwnerOperator);
            pnlTable.Controls.Add(scbTableOwnerOperator);
            pnlTable.Controls.Add(edTableOpening);
            pnlTable.Controls.Add(lblTableOpening);
            pnlTable.Controls.Add(lblTableOperator);
            pnlTable.Controls.Add(scbTableOperator);
            pnlTable.Controls.Add(lblHallNum);
            pnlTable.Controls.Add(cbHallNum);
            pnlTable.Controls.Add(lblTableNum);
            pnlTable.Controls.Add(edGuestsNum);
            pnlTable.Controls.Add(edTableNum);
            pnlTable.Controls.Add(lblGuestsNum);
            pnlTable.Controls.Add(lblBillNum);
            pnlTable.Controls.Add(edBillNum);
            pnlTable.Location = new System.Drawing.Point(13, 14);
            pnlTable.Name = "pnlTable";
            pnlTable.Size = new System.Drawing.Size(464, 242);
            pnlTable.TabIndex = 0;
            pnlTable.Text = "Table";
            
            lblTableOwnerOperator.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblTableOwnerOperator.Appearance.Options.UseBackColor = true;
            lblTableOwnerOperator.Appearance.Options.UseTextOptions = true;
            lblTableOwnerOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblTableOwnerOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblTableOwnerOperator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblTableOwnerOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblTableOwnerOperator.Location = new System.Drawing.Point(6, 207);
            lblTableOwnerOperator.Name = "lblTableOwnerOperator";
            lblTableOwnerOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblTableOwnerOperator.Size = new System.Drawing.Size(100, 27);
            lblTableOwnerOperator.TabIndex = 12;
            lblTableOwnerOperator.Text = "Owner operator";
            lblTableOwnerOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            
            scbTableOwnerOperator.AlphanumericSort = true;
            scbTableOwnerOperator.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            scbTableOwnerOperator.ComboFillSql = new string[] {
            "SELECT id, code, description ",
            "FROM operators",
            "!!PermissionProfilesLevelJoin",
            "!!VisibilityChildFilter",
            "ORDER BY code"};
            scbTableOwnerOperator.DbController = null;
            scbTableOwnerOperator.DbFieldName = "TABLE_OPERATOR_ID";
            scbTableOwnerOperator.EditWidth = 80;
            scbTableOwnerOperator.LabelControl = lblTableOwnerOperator;
            scbTableOwnerOperator.Location = new System.Drawing.Point(111, 210);
            scbTableOwnerOperator.Name = "scbTableOwnerOperator";
            scbTableOwnerOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            scbTableOwnerOperator.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            scbTableOwnerOperator.SearchMode = DbSearchMode.Like;
            scbTableOwnerOperator.Size = new System.Drawing.Size(339, 20);
            scbTableOwnerOperator.TabIndex = 13;
            scbTableOwnerOperator.ToOpenFormName = "OperatorsForm";

            edTableOpening.DbController = null;
            edTableOpening.DbFieldName = "OPENING_TIME";
            edTableOpening.DbValue = resources.GetObject("edTableOpening.DbValue");
            edTableOpening.EditValue = null;
            edTableOpening.LabelControl = lblTableOpening;
            edTableOpening.Location = new System.Drawing.Point(111, 180);
            edTableOpening.Name = "edTableOpening";
        }
    }
}
