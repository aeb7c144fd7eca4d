using QUAVORIX.Admin.Components;
using System;

namespace QUAVORIX.Admin
{
  public partial class TransactionsForm : FormBase
  {
    // ------------------------------------------------------------------------
    private void InitializeComponentPart2()
    {
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionsForm));
      this.lblTotalAmountTo.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblTotalAmountTo.Appearance.Options.UseBackColor = true;
      this.lblTotalAmountTo.Appearance.Options.UseTextOptions = true;
      this.lblTotalAmountTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTotalAmountTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTotalAmountTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblTotalAmountTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTotalAmountTo.Location = new System.Drawing.Point(5, 67);
      this.lblTotalAmountTo.Name = "lblTotalAmountTo";
      this.lblTotalAmountTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblTotalAmountTo.Size = new System.Drawing.Size(107, 26);
      this.lblTotalAmountTo.TabIndex = 5;
      this.lblTotalAmountTo.Text = "Search to amount";
      this.lblTotalAmountTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edTotalAmountTo
      // 
      this.edTotalAmountTo.DbController = null;
      this.edTotalAmountTo.DbFieldName = "";
      this.edTotalAmountTo.EditValue = "";
      this.edTotalAmountTo.LabelControl = this.lblTotalAmountTo;
      this.edTotalAmountTo.Location = new System.Drawing.Point(118, 70);
      this.edTotalAmountTo.Name = "edTotalAmountTo";
      this.edTotalAmountTo.Size = new System.Drawing.Size(79, 20);
      this.edTotalAmountTo.TabIndex = 6;
      // 
      // groupControl3
      // 
      this.groupControl3.Controls.Add(this.lblSplitNum);
      this.groupControl3.Controls.Add(this.lblFiscalBill);
      this.groupControl3.Controls.Add(this.lblTransNum);
      this.groupControl3.Controls.Add(this.edTransNum);
      this.groupControl3.Controls.Add(this.lblInvoice);
      this.groupControl3.Controls.Add(this.edSplitNum);
      this.groupControl3.Controls.Add(this.edInvoice);
      this.groupControl3.Controls.Add(this.lblReceipt);
      this.groupControl3.Controls.Add(this.edReceipt);
      this.groupControl3.Controls.Add(this.edFiscalBill);
      this.groupControl3.Controls.Add(this.pbPrintAvailable);
      this.groupControl3.Location = new System.Drawing.Point(10, 285);
      this.groupControl3.Name = "groupControl3";
      this.groupControl3.Size = new System.Drawing.Size(763, 69);
      this.groupControl3.TabIndex = 2;
      this.groupControl3.Text = "Document numbers";
      // 
      // lblSplitNum
      // 
      this.lblSplitNum.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblSplitNum.Appearance.Options.UseBackColor = true;
      this.lblSplitNum.Appearance.Options.UseTextOptions = true;
      this.lblSplitNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblSplitNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSplitNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblSplitNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSplitNum.Location = new System.Drawing.Point(145, 34);
      this.lblSplitNum.Name = "lblSplitNum";
      this.lblSplitNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblSplitNum.Size = new System.Drawing.Size(16, 26);
      this.lblSplitNum.TabIndex = 2;
      this.lblSplitNum.Text = "/";
      this.lblSplitNum.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lblFiscalBill
      // 
      this.lblFiscalBill.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblFiscalBill.Appearance.Options.UseBackColor = true;
      this.lblFiscalBill.Appearance.Options.UseTextOptions = true;
      this.lblFiscalBill.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.lblFiscalBill.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblFiscalBill.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblFiscalBill.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblFiscalBill.Location = new System.Drawing.Point(223, 34);
      this.lblFiscalBill.Name = "lblFiscalBill";
      this.lblFiscalBill.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblFiscalBill.Size = new System.Drawing.Size(62, 26);
      this.lblFiscalBill.TabIndex = 3;
      this.lblFiscalBill.Text = "Fiscal. num";
      this.lblFiscalBill.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblTransNum
      // 
      this.lblTransNum.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblTransNum.Appearance.Options.UseBackColor = true;
      this.lblTransNum.Appearance.Options.UseTextOptions = true;
      this.lblTransNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTransNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTransNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblTransNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTransNum.Location = new System.Drawing.Point(6, 34);
      this.lblTransNum.Name = "lblTransNum";
      this.lblTransNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblTransNum.Size = new System.Drawing.Size(71, 26);
      this.lblTransNum.TabIndex = 0;
      this.lblTransNum.Text = "Trans. num";
      this.lblTransNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edTransNum
      // 
      this.edTransNum.DbController = this.dbController;
      this.edTransNum.DbFieldName = "TRANS_NUM";
      this.edTransNum.EditValue = "";
      this.edTransNum.LabelControl = this.lblTransNum;
      this.edTransNum.Location = new System.Drawing.Point(83, 37);
      this.edTransNum.Name = "edTransNum";
      this.edTransNum.SearchMode = DbSearchMode.Like;
      this.edTransNum.Size = new System.Drawing.Size(60, 20);
      this.edTransNum.TabIndex = 1;
      // 
      // lblInvoice
      // 
      this.lblInvoice.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblInvoice.Appearance.Options.UseBackColor = true;
      this.lblInvoice.Appearance.Options.UseTextOptions = true;
      this.lblInvoice.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.lblInvoice.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblInvoice.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblInvoice.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblInvoice.Location = new System.Drawing.Point(539, 34);
      this.lblInvoice.Name = "lblInvoice";
      this.lblInvoice.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblInvoice.Size = new System.Drawing.Size(79, 26);
      this.lblInvoice.TabIndex = 8;
      this.lblInvoice.Text = "Invoice num";
      this.lblInvoice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // edSplitNum
      // 
      this.edSplitNum.DbController = null;
      this.edSplitNum.DbFieldName = "SPLIT_NUM";
      this.edSplitNum.EditValue = "";
      this.edSplitNum.Location = new System.Drawing.Point(167, 37);
      this.edSplitNum.Name = "edSplitNum";
      this.edSplitNum.SearchMode = DbSearchMode.Like;
      this.edSplitNum.Size = new System.Drawing.Size(38, 20);
      this.edSplitNum.TabIndex = 4;
      // 
      // edInvoice
      // 
      this.edInvoice.DbController = this.dbController;
      this.edInvoice.DbFieldName = "FISCAL_INVOICE";
      this.edInvoice.EditValue = "";
      this.edInvoice.LabelControl = this.lblInvoice;
      this.edInvoice.Location = new System.Drawing.Point(624, 36);
      this.edInvoice.Name = "edInvoice";
      this.edInvoice.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, new DevExpress.XtraEditors.Controls.EditorButtonImageOptions() { Image = QUAVORIX.Admin.Properties.Resources.print16x16, Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter}, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Print invoice", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
      this.edInvoice.SearchMode = DbSearchMode.Like;
      this.edInvoice.Size = new System.Drawing.Size(76, 24);
      this.edInvoice.TabIndex = 9;
      this.edInvoice.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edInvoice_PrintButtonClick);
      // 
      // lblReceipt
      // 
      this.lblReceipt.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblReceipt.Appearance.Options.UseBackColor = true;
      this.lblReceipt.Appearance.Options.UseTextOptions = true;
      this.lblReceipt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.lblReceipt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblReceipt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblReceipt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblReceipt.Location = new System.Drawing.Point(377, 34);
      this.lblReceipt.Name = "lblReceipt";
      this.lblReceipt.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblReceipt.Size = new System.Drawing.Size(73, 26);
      this.lblReceipt.TabIndex = 6;
      this.lblReceipt.Text = "Receipt num";
      this.lblReceipt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // edReceipt
      // 
      this.edReceipt.DbController = this.dbController;
      this.edReceipt.DbFieldName = "FISCAL_RECEIPT";
      this.edReceipt.EditValue = "";
      this.edReceipt.LabelControl = this.lblReceipt;
      this.edReceipt.Location = new System.Drawing.Point(454, 37);
      this.edReceipt.Name = "edReceipt";
      this.edReceipt.SearchMode = DbSearchMode.Like;
      this.edReceipt.Size = new System.Drawing.Size(60, 20);
      this.edReceipt.TabIndex = 7;
      // 
      // edFiscalBill
      // 
      this.edFiscalBill.DbController = this.dbController;
      this.edFiscalBill.DbFieldName = "FISCAL_BILL";
      this.edFiscalBill.EditValue = "";
      this.edFiscalBill.LabelControl = this.lblFiscalBill;
      this.edFiscalBill.Location = new System.Drawing.Point(291, 37);
      this.edFiscalBill.Name = "edFiscalBill";
      this.edFiscalBill.SearchMode = DbSearchMode.Like;
      this.edFiscalBill.Size = new System.Drawing.Size(60, 20);
      this.edFiscalBill.TabIndex = 5;
      // 
      // pbPrintAvailable
      // 
      this.pbPrintAvailable.BackColor = System.Drawing.Color.Transparent;
      this.pbPrintAvailable.Location = new System.Drawing.Point(706, 24);
      this.pbPrintAvailable.Name = "pbPrintAvailable";
      this.pbPrintAvailable.Size = new System.Drawing.Size(41, 40);
      this.pbPrintAvailable.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.pbPrintAvailable.TabIndex = 69;
      this.pbPrintAvailable.TabStop = false;
      // 
      // lblCommentText
      // 
      this.lblCommentText.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblCommentText.Appearance.Options.UseBackColor = true;
      this.lblCommentText.Appearance.Options.UseTextOptions = true;
      this.lblCommentText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.lblCommentText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCommentText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblCommentText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCommentText.Location = new System.Drawing.Point(10, 358);
      this.lblCommentText.Name = "lblCommentText";
      this.lblCommentText.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblCommentText.Size = new System.Drawing.Size(104, 26);
      this.lblCommentText.TabIndex = 3;
      this.lblCommentText.Text = "Comment";
      this.lblCommentText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // groupControl1
      // 
      this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupControl1.Controls.Add(this.lblShop);
      this.groupControl1.Controls.Add(this.lblTill);
      this.groupControl1.Controls.Add(this.lblOperator);
      this.groupControl1.Controls.Add(this.lblDeleteOperator);
      this.groupControl1.Controls.Add(this.cbShop);
      this.groupControl1.Controls.Add(this.cbOperator);
      this.groupControl1.Controls.Add(this.cbDeleteOperator);
      this.groupControl1.Controls.Add(this.lblTransactionCausal);
      this.groupControl1.Controls.Add(this.cbTill);
      this.groupControl1.Controls.Add(this.cbTransactionCausal);
      this.groupControl1.Controls.Add(this.lblDeletedAt);
      this.groupControl1.Controls.Add(this.cbPricelevel);
      this.groupControl1.Controls.Add(this.chkOfflineTransaction);
      this.groupControl1.Controls.Add(this.edDeleteTimestamp);
      this.groupControl1.Controls.Add(this.lblPricelevel);
      this.groupControl1.Location = new System.Drawing.Point(463, 10);
      this.groupControl1.Name = "groupControl1";
      this.groupControl1.Size = new System.Drawing.Size(310, 269);
      this.groupControl1.TabIndex = 78;
      this.groupControl1.Text = "Details";
      // 
      // lblShop
      // 
      this.lblShop.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblShop.Appearance.Options.UseBackColor = true;
      this.lblShop.Appearance.Options.UseTextOptions = true;
      this.lblShop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblShop.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblShop.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblShop.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblShop.Location = new System.Drawing.Point(10, 27);
      this.lblShop.Name = "lblShop";
      this.lblShop.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblShop.Size = new System.Drawing.Size(80, 26);
      this.lblShop.TabIndex = 39;
      this.lblShop.Text = "Shop";
      this.lblShop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblTill
      // 
      this.lblTill.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblTill.Appearance.Options.UseBackColor = true;
      this.lblTill.Appearance.Options.UseTextOptions = true;
      this.lblTill.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTill.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTill.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblTill.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTill.Location = new System.Drawing.Point(10, 57);
      this.lblTill.Name = "lblTill";
      this.lblTill.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblTill.Size = new System.Drawing.Size(80, 26);
      this.lblTill.TabIndex = 41;
      this.lblTill.Text = "Till";
      this.lblTill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblOperator
      // 
      this.lblOperator.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblOperator.Appearance.Options.UseBackColor = true;
      this.lblOperator.Appearance.Options.UseTextOptions = true;
      this.lblOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblOperator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblOperator.Location = new System.Drawing.Point(10, 87);
      this.lblOperator.Name = "lblOperator";
      this.lblOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblOperator.Size = new System.Drawing.Size(80, 26);
      this.lblOperator.TabIndex = 43;
      this.lblOperator.Text = "Operator";
      this.lblOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblDeleteOperator
      // 
      this.lblDeleteOperator.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblDeleteOperator.Appearance.Options.UseBackColor = true;
      this.lblDeleteOperator.Appearance.Options.UseTextOptions = true;
      this.lblDeleteOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDeleteOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDeleteOperator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblDeleteOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDeleteOperator.Location = new System.Drawing.Point(10, 117);
      this.lblDeleteOperator.Name = "lblDeleteOperator";
      this.lblDeleteOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDeleteOperator.Size = new System.Drawing.Size(80, 26);
      this.lblDeleteOperator.TabIndex = 51;
      this.lblDeleteOperator.Text = "Deleted by";
      this.lblDeleteOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbShop
      // 
      this.cbShop.AlphanumericSort = true;
      this.cbShop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbShop.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM shops",
        "!!ShopsFilter"};
      this.cbShop.DbController = this.dbController;
      this.cbShop.DbFieldName = "SHOP_ID";
      this.cbShop.EditWidth = 50;
      this.cbShop.LabelControl = this.lblShop;
      this.cbShop.Location = new System.Drawing.Point(95, 30);
      this.cbShop.Name = "cbShop";
      this.cbShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbShop.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbShop.SearchMode = DbSearchMode.Like;
      this.cbShop.Size = new System.Drawing.Size(203, 20);
      this.cbShop.TabIndex = 1;
      this.cbShop.ToOpenFormName = "ShopsForm";
      // 
      // cbOperator
      // 
      this.cbOperator.AlphanumericSort = true;
      this.cbOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbOperator.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
      this.cbOperator.DbController = this.dbController;
      this.cbOperator.DbFieldName = "OPERATOR_ID";
      this.cbOperator.EditWidth = 50;
      this.cbOperator.LabelControl = this.lblOperator;
      this.cbOperator.Location = new System.Drawing.Point(95, 90);
      this.cbOperator.Name = "cbOperator";
      this.cbOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbOperator.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbOperator.SearchMode = DbSearchMode.Like;
      this.cbOperator.Size = new System.Drawing.Size(202, 20);
      this.cbOperator.TabIndex = 6;
      this.cbOperator.ToOpenFormName = "OperatorsForm";
      // 
      // cbDeleteOperator
      // 
      this.cbDeleteOperator.AlphanumericSort = true;
      this.cbDeleteOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbDeleteOperator.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM operators",
        "!!PermissionProfilesLevelJoin",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
      this.cbDeleteOperator.DbController = this.dbController;
      this.cbDeleteOperator.DbFieldName = "DELETE_OPERATOR_ID";
      this.cbDeleteOperator.EditWidth = 50;
      this.cbDeleteOperator.LabelControl = this.lblDeleteOperator;
      this.cbDeleteOperator.Location = new System.Drawing.Point(95, 120);
      this.cbDeleteOperator.Name = "cbDeleteOperator";
      this.cbDeleteOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbDeleteOperator.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbDeleteOperator.SearchMode = DbSearchMode.Like;
      this.cbDeleteOperator.Size = new System.Drawing.Size(202, 20);
      this.cbDeleteOperator.TabIndex = 8;
      this.cbDeleteOperator.ToOpenFormName = "OperatorsForm";
      // 
      // lblTransactionCausal
      // 
      this.lblTransactionCausal.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblTransactionCausal.Appearance.Options.UseBackColor = true;
      this.lblTransactionCausal.Appearance.Options.UseTextOptions = true;
      this.lblTransactionCausal.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTransactionCausal.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTransactionCausal.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblTransactionCausal.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTransactionCausal.Location = new System.Drawing.Point(10, 207);
      this.lblTransactionCausal.Name = "lblTransactionCausal";
      this.lblTransactionCausal.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblTransactionCausal.Size = new System.Drawing.Size(80, 26);
      this.lblTransactionCausal.TabIndex = 65;
      this.lblTransactionCausal.Text = "Causal";
      this.lblTransactionCausal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbTill
      // 
      this.cbTill.AlphanumericSort = true;
      this.cbTill.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbTill.ComboFillSql = new string[] {
        "SELECT tills.id,",
        "tills.code, tills.description",
        "FROM shops, tills ",
        "WHERE shops.id = tills.shop_id",
        "!!ShopsFilter"};
      this.cbTill.DbController = this.dbController;
      this.cbTill.DbFieldName = "TILL_ID";
      this.cbTill.EditWidth = 50;
      this.cbTill.LabelControl = this.lblTill;
      this.cbTill.Location = new System.Drawing.Point(95, 60);
      this.cbTill.Name = "cbTill";
      this.cbTill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbTill.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbTill.SearchMode = DbSearchMode.Like;
      this.cbTill.Size = new System.Drawing.Size(203, 20);
      this.cbTill.TabIndex = 3;
      this.cbTill.ToOpenFormName = "TillsForm";
      // 
      // cbTransactionCausal
      // 
      this.cbTransactionCausal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbTransactionCausal.ComboFillSql = new string[] {
        "SELECT ",
        "tc.id,",
        "tc.code,",
        "COALESCE(loltc.description, lsltc.description, tc.description)",
        "FROM transaction_causals tc ",
        "LEFT JOIN lan_transaction_causals loltc ON (loltc.field_name = 'DESCRIPTION' AND lo" +
            "ltc.language_id = !!CurrentLanguageID AND loltc.parent_id = tc.id)",
        "LEFT JOIN lan_transaction_causals lsltc ON (lsltc.field_name = 'DESCRIPTION' AND l" +
            "sltc.language_id = !!MainLanguageID AND lsltc.parent_id = tc.id)",
        "WHERE 1=1",
        "ORDER BY tc.code"};
      this.cbTransactionCausal.DbController = this.dbController;
      this.cbTransactionCausal.DbFieldName = "TRANSACTION_CAUSAL_ID";
      this.cbTransactionCausal.EditWidth = 50;
      this.cbTransactionCausal.LabelControl = this.lblTransactionCausal;
      this.cbTransactionCausal.Location = new System.Drawing.Point(95, 210);
      this.cbTransactionCausal.Name = "cbTransactionCausal";
      this.cbTransactionCausal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbTransactionCausal.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbTransactionCausal.SearchMode = DbSearchMode.Like;
      this.cbTransactionCausal.Size = new System.Drawing.Size(202, 20);
      this.cbTransactionCausal.TabIndex = 15;
      this.cbTransactionCausal.ToOpenFormName = "TransactionCausalsForm";
      // 
      // lblDeletedAt
      // 
      this.lblDeletedAt.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblDeletedAt.Appearance.Options.UseBackColor = true;
      this.lblDeletedAt.Appearance.Options.UseTextOptions = true;
      this.lblDeletedAt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDeletedAt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDeletedAt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblDeletedAt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDeletedAt.Location = new System.Drawing.Point(10, 147);
      this.lblDeletedAt.Name = "lblDeletedAt";
      this.lblDeletedAt.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDeletedAt.Size = new System.Drawing.Size(80, 26);
      this.lblDeletedAt.TabIndex = 54;
      this.lblDeletedAt.Text = "Deleted on";
      this.lblDeletedAt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbPricelevel
      // 
      this.cbPricelevel.AlphanumericSort = true;
      this.cbPricelevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbPricelevel.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM pricelevels",
        "ORDER BY code"};
      this.cbPricelevel.DbController = this.dbController;
      this.cbPricelevel.DbFieldName = "PRICELEVEL_ID";
      this.cbPricelevel.EditWidth = 50;
      this.cbPricelevel.LabelControl = this.lblPricelevel;
      this.cbPricelevel.Location = new System.Drawing.Point(95, 180);
      this.cbPricelevel.Name = "cbPricelevel";
      this.cbPricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbPricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbPricelevel.SearchMode = DbSearchMode.Like;
      this.cbPricelevel.Size = new System.Drawing.Size(202, 20);
      this.cbPricelevel.TabIndex = 13;
      this.cbPricelevel.ToOpenFormName = "PricelevelsForm";
      // 
      // lblPricelevel
      // 
      this.lblPricelevel.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblPricelevel.Appearance.Options.UseBackColor = true;
      this.lblPricelevel.Appearance.Options.UseTextOptions = true;
      this.lblPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPricelevel.Location = new System.Drawing.Point(10, 177);
      this.lblPricelevel.Name = "lblPricelevel";
      this.lblPricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblPricelevel.Size = new System.Drawing.Size(80, 26);
      this.lblPricelevel.TabIndex = 57;
      this.lblPricelevel.Text = "Pricelevel";
      this.lblPricelevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // chkOfflineTransaction
      // 
      this.chkOfflineTransaction.DbController = this.dbController;
      this.chkOfflineTransaction.DbFieldName = "OFFLINE_TRANS";
      this.chkOfflineTransaction.Location = new System.Drawing.Point(94, 240);
      this.chkOfflineTransaction.Name = "chkOfflineTransaction";
      this.chkOfflineTransaction.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.chkOfflineTransaction.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.chkOfflineTransaction.Properties.Appearance.Options.UseBackColor = true;
      this.chkOfflineTransaction.Properties.Appearance.Options.UseFont = true;
      this.chkOfflineTransaction.Properties.Caption = "Offline transaction";
      this.chkOfflineTransaction.SearchMode = DbSearchMode.Like;
      this.chkOfflineTransaction.Size = new System.Drawing.Size(186, 20);
      this.chkOfflineTransaction.TabIndex = 18;
      // 
      // edDeleteTimestamp
      // 
      this.edDeleteTimestamp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.edDeleteTimestamp.DbController = this.dbController;
      this.edDeleteTimestamp.DbFieldName = "DELETE_TIMESTAMP";
      this.edDeleteTimestamp.DbValue = resources.GetObject("edDeleteTimestamp.DbValue");
      this.edDeleteTimestamp.EditValue = null;
      this.edDeleteTimestamp.Location = new System.Drawing.Point(95, 150);
      this.edDeleteTimestamp.Name = "edDeleteTimestamp";
      this.edDeleteTimestamp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.edDeleteTimestamp.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.edDeleteTimestamp.Properties.DisplayFormat.FormatString = "G";
      this.edDeleteTimestamp.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.edDeleteTimestamp.Properties.EditFormat.FormatString = "G";
      this.edDeleteTimestamp.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.edDeleteTimestamp.Properties.Mask.BeepOnError = true;
      this.edDeleteTimestamp.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
      this.edDeleteTimestamp.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.edDeleteTimestamp.Properties.NullDate = "";
      this.edDeleteTimestamp.Size = new System.Drawing.Size(202, 20);
      this.edDeleteTimestamp.TabIndex = 11;
      // 
      // edCommentText
      // 
      this.edCommentText.DbController = this.dbController;
      this.edCommentText.DbFieldName = "COMMENT_TEXT";
      this.edCommentText.EditValue = "";
      this.edCommentText.LabelControl = this.lblCommentText;
      this.edCommentText.Location = new System.Drawing.Point(120, 361);
      this.edCommentText.Name = "edCommentText";
      this.edCommentText.SearchMode = DbSearchMode.Like;
      this.edCommentText.Size = new System.Drawing.Size(641, 20);
      this.edCommentText.TabIndex = 4;
      // 
      // pnlTime
      // 
      this.pnlTime.Controls.Add(this.lblBookkeepingDate);
      this.pnlTime.Controls.Add(this.edDateFrom);
      this.pnlTime.Controls.Add(this.lblTransDate);
      this.pnlTime.Controls.Add(this.edDateTo);
      this.pnlTime.Controls.Add(this.lblDateTo);
      this.pnlTime.Controls.Add(this.edBookkeepingDate);
      this.pnlTime.Location = new System.Drawing.Point(10, 10);
      this.pnlTime.Name = "pnlTime";
      this.pnlTime.Size = new System.Drawing.Size(365, 140);
      this.pnlTime.TabIndex = 0;
      this.pnlTime.Text = "Time";
      // 
      // lblBookkeepingDate
      // 
      this.lblBookkeepingDate.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblBookkeepingDate.Appearance.Options.UseBackColor = true;
      this.lblBookkeepingDate.Appearance.Options.UseTextOptions = true;
      this.lblBookkeepingDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblBookkeepingDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblBookkeepingDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblBookkeepingDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblBookkeepingDate.Location = new System.Drawing.Point(3, 27);
      this.lblBookkeepingDate.Name = "lblBookkeepingDate";
      this.lblBookkeepingDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblBookkeepingDate.Size = new System.Drawing.Size(108, 26);
      this.lblBookkeepingDate.TabIndex = 0;
      this.lblBookkeepingDate.Text = "Bookkeeping date";
      this.lblBookkeepingDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edDateFrom
      // 
      this.edDateFrom.DbController = this.dbController;
      this.edDateFrom.DbFieldName = "TRANS_DATE";
      this.edDateFrom.DbValue = resources.GetObject("edDateFrom.DbValue");
      this.edDateFrom.EditValue = null;
      this.edDateFrom.LabelControl = this.lblTransDate;
      this.edDateFrom.Location = new System.Drawing.Point(116, 60);
      this.edDateFrom.Name = "edDateFrom";
      this.edDateFrom.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.edDateFrom.Properties.DisplayFormat.FormatString = "G";
      this.edDateFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.edDateFrom.Properties.EditFormat.FormatString = "G";
      this.edDateFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.edDateFrom.Properties.Mask.BeepOnError = true;
      this.edDateFrom.Properties.Mask.EditMask = "G";
      this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
      this.edDateFrom.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.edDateFrom.Properties.NullDate = "";
      this.edDateFrom.Size = new System.Drawing.Size(209, 20);
      this.edDateFrom.TabIndex = 3;
      // 
      // lblTransDate
      // 
      this.lblTransDate.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblTransDate.Appearance.ForeColor = System.Drawing.Color.Blue;
      this.lblTransDate.Appearance.Options.UseBackColor = true;
      this.lblTransDate.Appearance.Options.UseForeColor = true;
      this.lblTransDate.Appearance.Options.UseTextOptions = true;
      this.lblTransDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTransDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTransDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblTransDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTransDate.Location = new System.Drawing.Point(3, 57);
      this.lblTransDate.Name = "lblTransDate";
      this.lblTransDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblTransDate.Size = new System.Drawing.Size(108, 26);
      this.lblTransDate.TabIndex = 2;
      this.lblTransDate.Text = "Trans. date";
      this.lblTransDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edDateTo
      // 
      this.edDateTo.DbController = null;
      this.edDateTo.DbFieldName = "";
      this.edDateTo.DbValue = resources.GetObject("edDateTo.DbValue");
      this.edDateTo.EditValue = null;
      this.edDateTo.LabelControl = this.lblDateTo;
      this.edDateTo.Location = new System.Drawing.Point(116, 90);
      this.edDateTo.Name = "edDateTo";
      this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.edDateTo.Properties.DisplayFormat.FormatString = "G";
      this.edDateTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.edDateTo.Properties.EditFormat.FormatString = "G";
      this.edDateTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.edDateTo.Properties.Mask.BeepOnError = true;
      this.edDateTo.Properties.Mask.EditMask = "G";
      this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
      this.edDateTo.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.edDateTo.Properties.NullDate = "";
      this.edDateTo.Size = new System.Drawing.Size(209, 20);
      this.edDateTo.TabIndex = 5;
      this.edDateTo.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.edDateTo_CloseUp);
      // 
      // lblDateTo
      // 
      this.lblDateTo.Appearance.BackColor = System.Drawing.Color.Transparent;
    }
  }
}
