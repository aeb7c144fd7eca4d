/*
 * A WinForms admin form that adds two tabs to the inherited control panel and fills the second
 * with seven database lookup combos, each paired with a label. Every combo loads its choices from
 * its own SQL query (payments filtered by payment type, credit cards, or vouchers), searches Code
 * and Description with a Like match, and binds to a named field through the inherited
 * dbController.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;

namespace Plugin.WebOrderAndDelivery.Admin
{
   public class InjectionConceptStoresForm : FormBase
   {
      private System.ComponentModel.IContainer components;
      private XtraTabControl xtraTabControl1;
      private XtraTabPage tabMainDefinitions;
      private XtraTabPage tabWebOrderAndDelivery;
      private DbSearchComboBox cbZensaroCashPayment;
      private QUAVORIXLabelControl lblZensaroCashPayment;
      private DbSearchComboBox cbZensaroCCardPayment;
      private QUAVORIXLabelControl lblZensaroCCardPayment;
      private DbSearchComboBox cbZensaroChequePayment;
      private QUAVORIXLabelControl lblZensaroChequePayment;
      private DbSearchComboBox cbZensaroVoucherPayment;
      private QUAVORIXLabelControl lblZensaroVoucherPayment;
      private DbSearchComboBox cbZensaroDebitorPayment;
      private QUAVORIXLabelControl lblZensaroDebitorPayment;
      private DbSearchComboBox cbZensaroVoucher;
      private QUAVORIXLabelControl lblZensaroVoucher;
      private DbSearchComboBox cbZensaroCreditCard;
      private QUAVORIXLabelControl lblZensaroCreditCard;

      public InjectionConceptStoresForm()
      {
         InitializeComponent();
      }

      protected override void Dispose(bool disposing)
      {
         // Nothing shown assigns components, so the null check keeps Dispose from throwing.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Layout stays suspended until all controls are set, then resumes once.
      /// </summary>
      private void InitializeComponent()
      {
         this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
         this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
         this.tabWebOrderAndDelivery = new DevExpress.XtraTab.XtraTabPage();
         this.cbZensaroCashPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
         this.lblZensaroCashPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
         this.lblZensaroCCardPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
         this.cbZensaroCCardPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
         this.lblZensaroVoucherPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
         this.cbZensaroVoucherPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
         this.lblZensaroChequePayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
         this.cbZensaroChequePayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
         this.lblZensaroDebitorPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
         this.cbZensaroDebitorPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
         this.lblZensaroCreditCard = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
         this.cbZensaroCreditCard = new QUAVORIX.Admin.Components.DbSearchComboBox();
         this.lblZensaroVoucher = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
         this.cbZensaroVoucher = new QUAVORIX.Admin.Components.DbSearchComboBox();
         ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
         this.pnlControls.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
         this.xtraTabControl1.SuspendLayout();
         this.tabWebOrderAndDelivery.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroCashPayment.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroCCardPayment.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroVoucherPayment.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroChequePayment.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroDebitorPayment.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroCreditCard.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroVoucher.Properties)).BeginInit();
         this.SuspendLayout();
         //
         // pnlControls
         //
         this.pnlControls.Controls.Add(this.xtraTabControl1);
         this.pnlControls.Size = new System.Drawing.Size(840, 691);
         //
         // xtraTabControl1
         //
         this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.xtraTabControl1.Location = new System.Drawing.Point(2, 2);
         this.xtraTabControl1.Name = "xtraTabControl1";
         this.xtraTabControl1.SelectedTabPage = this.tabMainDefinitions;
         this.xtraTabControl1.Size = new System.Drawing.Size(836, 687);
         this.xtraTabControl1.TabIndex = 0;
         this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainDefinitions,
            this.tabWebOrderAndDelivery});
         //
         // tabMainDefinitions
         //
         this.tabMainDefinitions.Name = "tabMainDefinitions";
         this.tabMainDefinitions.Size = new System.Drawing.Size(834, 657);
         this.tabMainDefinitions.Text = "Main Definitions";
         //
         // tabWebOrderAndDelivery
         //
         this.tabWebOrderAndDelivery.Controls.Add(this.cbZensaroDebitorPayment);
         this.tabWebOrderAndDelivery.Controls.Add(this.lblZensaroDebitorPayment);
         this.tabWebOrderAndDelivery.Controls.Add(this.cbZensaroChequePayment);
         this.tabWebOrderAndDelivery.Controls.Add(this.lblZensaroChequePayment);
         this.tabWebOrderAndDelivery.Controls.Add(this.cbZensaroVoucherPayment);
         this.tabWebOrderAndDelivery.Controls.Add(this.lblZensaroVoucherPayment);
         this.tabWebOrderAndDelivery.Controls.Add(this.cbZensaroVoucher);
         this.tabWebOrderAndDelivery.Controls.Add(this.lblZensaroVoucher);
         this.tabWebOrderAndDelivery.Controls.Add(this.cbZensaroCreditCard);
         this.tabWebOrderAndDelivery.Controls.Add(this.lblZensaroCreditCard);
         this.tabWebOrderAndDelivery.Controls.Add(this.cbZensaroCCardPayment);
         this.tabWebOrderAndDelivery.Controls.Add(this.lblZensaroCCardPayment);
         this.tabWebOrderAndDelivery.Controls.Add(this.cbZensaroCashPayment);
         this.tabWebOrderAndDelivery.Controls.Add(this.lblZensaroCashPayment);
         this.tabWebOrderAndDelivery.Name = "tabWebOrderAndDelivery";
         this.tabWebOrderAndDelivery.Size = new System.Drawing.Size(834, 657);
         this.tabWebOrderAndDelivery.Text = "Web Order and Delivery";
         //
         // cbZensaroCashPayment
         //
         this.cbZensaroCashPayment.ComboFillSql = new string[] {
            "SELECT id,code,description",
            "FROM payments",
            "WHERE is_valid = 1 AND payment_type = 1",
            "ORDER BY code"};
         this.cbZensaroCashPayment.DbController = this.dbController;
         this.cbZensaroCashPayment.DbFieldName = "ZENSARO_CASH_PAYMENT_ID";
         this.cbZensaroCashPayment.EditWidth = 80;
         this.cbZensaroCashPayment.LabelControl = this.lblZensaroCashPayment;
         this.cbZensaroCashPayment.Location = new System.Drawing.Point(206, 16);
         this.cbZensaroCashPayment.Name = "cbZensaroCashPayment";
         this.cbZensaroCashPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cbZensaroCashPayment.SearchColumnNames = new string[] {
            "Code",
            "Description"};
         this.cbZensaroCashPayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
         this.cbZensaroCashPayment.Size = new System.Drawing.Size(289, 22);
         this.cbZensaroCashPayment.TabIndex = 36;
         this.cbZensaroCashPayment.ToOpenFormName = null;
         //
         // lblZensaroCashPayment
         //
         this.lblZensaroCashPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
         this.lblZensaroCashPayment.Location = new System.Drawing.Point(10, 13);
         this.lblZensaroCashPayment.Name = "lblZensaroCashPayment";
         this.lblZensaroCashPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.lblZensaroCashPayment.Size = new System.Drawing.Size(190, 26);
         this.lblZensaroCashPayment.TabIndex = 37;
         this.lblZensaroCashPayment.Text = "Web cash payment (default)";
         this.lblZensaroCashPayment.TextAlign = System.Drawing.ContentAlignment.TopLeft;
         //
         // lblZensaroCCardPayment
         //
         this.lblZensaroCCardPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
         this.lblZensaroCCardPayment.Location = new System.Drawing.Point(10, 43);
         this.lblZensaroCCardPayment.Name = "lblZensaroCCardPayment";
         this.lblZensaroCCardPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.lblZensaroCCardPayment.Size = new System.Drawing.Size(190, 26);
         this.lblZensaroCCardPayment.TabIndex = 37;
         this.lblZensaroCCardPayment.Text = "Web credit card payment";
         this.lblZensaroCCardPayment.TextAlign = System.Drawing.ContentAlignment.TopLeft;
         //
         // cbZensaroCCardPayment
         //
         this.cbZensaroCCardPayment.ComboFillSql = new string[] {
            "SELECT id,code,description",
            "FROM payments",
            "WHERE is_valid = 1 AND payment_type = 3",
            "ORDER BY code"};
         this.cbZensaroCCardPayment.DbController = this.dbController;
         this.cbZensaroCCardPayment.DbFieldName = "ZENSARO_CCARD_PAYMENT_ID";
         this.cbZensaroCCardPayment.EditWidth = 80;
         this.cbZensaroCCardPayment.LabelControl = this.lblZensaroCCardPayment;
         this.cbZensaroCCardPayment.Location = new System.Drawing.Point(206, 46);
         this.cbZensaroCCardPayment.Name = "cbZensaroCCardPayment";
         this.cbZensaroCCardPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cbZensaroCCardPayment.SearchColumnNames = new string[] {
            "Code",
            "Description"};
         this.cbZensaroCCardPayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
         this.cbZensaroCCardPayment.Size = new System.Drawing.Size(289, 22);
         this.cbZensaroCCardPayment.TabIndex = 36;
         this.cbZensaroCCardPayment.ToOpenFormName = null;
         //
         // lblZensaroVoucherPayment
         //
         this.lblZensaroVoucherPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
         this.lblZensaroVoucherPayment.Location = new System.Drawing.Point(10, 73);
         this.lblZensaroVoucherPayment.Name = "lblZensaroVoucherPayment";
         this.lblZensaroVoucherPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.lblZensaroVoucherPayment.Size = new System.Drawing.Size(190, 26);
         this.lblZensaroVoucherPayment.TabIndex = 37;
         this.lblZensaroVoucherPayment.Text = "Web voucher payment";
         this.lblZensaroVoucherPayment.TextAlign = System.Drawing.ContentAlignment.TopLeft;
         //
         // cbZensaroVoucherPayment
         //
         this.cbZensaroVoucherPayment.ComboFillSql = new string[] {
            "SELECT id,code,description",
            "FROM payments",
            "WHERE is_valid = 1 AND payment_type = 4",
            "ORDER BY code"};
         this.cbZensaroVoucherPayment.DbController = this.dbController;
         this.cbZensaroVoucherPayment.DbFieldName = "ZENSARO_VOUCHER_PAYMENT_ID";
         this.cbZensaroVoucherPayment.EditWidth = 80;
         this.cbZensaroVoucherPayment.LabelControl = this.lblZensaroVoucherPayment;
         this.cbZensaroVoucherPayment.Location = new System.Drawing.Point(206, 76);
         this.cbZensaroVoucherPayment.Name = "cbZensaroVoucherPayment";
         this.cbZensaroVoucherPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cbZensaroVoucherPayment.SearchColumnNames = new string[] {
            "Code",
            "Description"};
         this.cbZensaroVoucherPayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
         this.cbZensaroVoucherPayment.Size = new System.Drawing.Size(289, 22);
         this.cbZensaroVoucherPayment.TabIndex = 36;
         this.cbZensaroVoucherPayment.ToOpenFormName = null;
         //
         // lblZensaroChequePayment
         //
         this.lblZensaroChequePayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
         this.lblZensaroChequePayment.Location = new System.Drawing.Point(10, 103);
         this.lblZensaroChequePayment.Name = "lblZensaroChequePayment";
         this.lblZensaroChequePayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.lblZensaroChequePayment.Size = new System.Drawing.Size(190, 26);
         this.lblZensaroChequePayment.TabIndex = 37;
         this.lblZensaroChequePayment.Text = "Web cheque payment";
         this.lblZensaroChequePayment.TextAlign = System.Drawing.ContentAlignment.TopLeft;
         //
         // cbZensaroChequePayment
         //
         this.cbZensaroChequePayment.ComboFillSql = new string[] {
            "SELECT id,code,description",
            "FROM payments",
            "WHERE is_valid = 1 AND payment_type = 5",
            "ORDER BY code"};
         this.cbZensaroChequePayment.DbController = this.dbController;
         this.cbZensaroChequePayment.DbFieldName = "ZENSARO_CHEQUE_PAYMENT_ID";
         this.cbZensaroChequePayment.EditWidth = 80;
         this.cbZensaroChequePayment.LabelControl = this.lblZensaroChequePayment;
         this.cbZensaroChequePayment.Location = new System.Drawing.Point(206, 106);
         this.cbZensaroChequePayment.Name = "cbZensaroChequePayment";
         this.cbZensaroChequePayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cbZensaroChequePayment.SearchColumnNames = new string[] {
            "Code",
            "Description"};
         this.cbZensaroChequePayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
         this.cbZensaroChequePayment.Size = new System.Drawing.Size(289, 22);
         this.cbZensaroChequePayment.TabIndex = 36;
         this.cbZensaroChequePayment.ToOpenFormName = null;
         //
         // lblZensaroDebitorPayment
         //
         this.lblZensaroDebitorPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
         this.lblZensaroDebitorPayment.Location = new System.Drawing.Point(10, 133);
         this.lblZensaroDebitorPayment.Name = "lblZensaroDebitorPayment";
         this.lblZensaroDebitorPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.lblZensaroDebitorPayment.Size = new System.Drawing.Size(190, 26);
         this.lblZensaroDebitorPayment.TabIndex = 37;
         this.lblZensaroDebitorPayment.Text = "Web debitor payment";
         this.lblZensaroDebitorPayment.TextAlign = System.Drawing.ContentAlignment.TopLeft;
         //
         // cbZensaroDebitorPayment
         //
         this.cbZensaroDebitorPayment.ComboFillSql = new string[] {
            "SELECT id,code,description",
            "FROM payments",
            "WHERE is_valid = 1 AND payment_type = 6",
            "ORDER BY code"};
         this.cbZensaroDebitorPayment.DbController = this.dbController;
         this.cbZensaroDebitorPayment.DbFieldName = "ZENSARO_DEBITOR_PAYMENT_ID";
         this.cbZensaroDebitorPayment.EditWidth = 80;
         this.cbZensaroDebitorPayment.LabelControl = this.lblZensaroDebitorPayment;
         this.cbZensaroDebitorPayment.Location = new System.Drawing.Point(206, 136);
         this.cbZensaroDebitorPayment.Name = "cbZensaroDebitorPayment";
         this.cbZensaroDebitorPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cbZensaroDebitorPayment.SearchColumnNames = new string[] {
            "Code",
            "Description"};
         this.cbZensaroDebitorPayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
         this.cbZensaroDebitorPayment.Size = new System.Drawing.Size(289, 22);
         this.cbZensaroDebitorPayment.TabIndex = 36;
         this.cbZensaroDebitorPayment.ToOpenFormName = null;
         //
         // lblZensaroCreditCard
         //
         this.lblZensaroCreditCard.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
         this.lblZensaroCreditCard.Location = new System.Drawing.Point(533, 43);
         this.lblZensaroCreditCard.Name = "lblZensaroCreditCard";
         this.lblZensaroCreditCard.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.lblZensaroCreditCard.Size = new System.Drawing.Size(108, 26);
         this.lblZensaroCreditCard.TabIndex = 37;
         this.lblZensaroCreditCard.Text = "Credit card";
         this.lblZensaroCreditCard.TextAlign = System.Drawing.ContentAlignment.TopLeft;
         //
         // cbZensaroCreditCard
         //
         this.cbZensaroCreditCard.ComboFillSql = new string[] {
            "SELECT id,code,description",
            "FROM credit_cards",
            "ORDER BY code"};
         this.cbZensaroCreditCard.DbController = this.dbController;
         this.cbZensaroCreditCard.DbFieldName = "ZENSARO_CREDITCARD_ID";
         this.cbZensaroCreditCard.EditWidth = 80;
         this.cbZensaroCreditCard.LabelControl = this.lblZensaroCreditCard;
         this.cbZensaroCreditCard.Location = new System.Drawing.Point(648, 46);
         this.cbZensaroCreditCard.Name = "cbZensaroCreditCard";
         this.cbZensaroCreditCard.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cbZensaroCreditCard.SearchColumnNames = new string[] {
            "Code",
            "Description"};
         this.cbZensaroCreditCard.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
         this.cbZensaroCreditCard.Size = new System.Drawing.Size(289, 22);
         this.cbZensaroCreditCard.TabIndex = 36;
         this.cbZensaroCreditCard.ToOpenFormName = null;
         //
         // lblZensaroVoucher
         //
         this.lblZensaroVoucher.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
         this.lblZensaroVoucher.Location = new System.Drawing.Point(533, 73);
         this.lblZensaroVoucher.Name = "lblZensaroVoucher";
         this.lblZensaroVoucher.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.lblZensaroVoucher.Size = new System.Drawing.Size(108, 26);
         this.lblZensaroVoucher.TabIndex = 37;
         this.lblZensaroVoucher.Text = "Voucher";
         this.lblZensaroVoucher.TextAlign = System.Drawing.ContentAlignment.TopLeft;
         //
         // cbZensaroVoucher
         //
         this.cbZensaroVoucher.ComboFillSql = new string[] {
            "SELECT id,code,description",
            "FROM vouchers",
            "WHERE is_valid = 1",
            "ORDER BY code"};
         this.cbZensaroVoucher.DbController = this.dbController;
         this.cbZensaroVoucher.DbFieldName = "ZENSARO_VOUCHER_ID";
         this.cbZensaroVoucher.EditWidth = 80;
         this.cbZensaroVoucher.LabelControl = this.lblZensaroVoucher;
         this.cbZensaroVoucher.Location = new System.Drawing.Point(648, 76);
         this.cbZensaroVoucher.Name = "cbZensaroVoucher";
         this.cbZensaroVoucher.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.cbZensaroVoucher.SearchColumnNames = new string[] {
            "Code",
            "Description"};
         this.cbZensaroVoucher.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
         this.cbZensaroVoucher.Size = new System.Drawing.Size(289, 22);
         this.cbZensaroVoucher.TabIndex = 36;
         this.cbZensaroVoucher.ToOpenFormName = null;
         //
         // InjectionConceptStoresForm
         //
         this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(1102, 691);
         this.Name = "InjectionConceptStoresForm";
         this.Text = "InjectionConceptStoresForm";
         ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
         this.pnlControls.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
         this.xtraTabControl1.ResumeLayout(false);
         this.tabWebOrderAndDelivery.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroCashPayment.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroCCardPayment.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroVoucherPayment.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroChequePayment.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroDebitorPayment.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroCreditCard.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cbZensaroVoucher.Properties)).EndInit();
         this.ResumeLayout(false);

      }
   }
}
