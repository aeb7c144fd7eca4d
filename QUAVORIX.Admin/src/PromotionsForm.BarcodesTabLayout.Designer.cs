using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Nodes;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
namespace QUAVORIX.Admin {
    public partial class PromotionsForm : QUAVORIX.Admin.Components.FormBase {
       private void InitializeComponentPart4() {
             this.vwPromotionActions.OptionsView.ShowGroupPanel = false;
            this.vwPromotionActions.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwPromotionActions_CustomDrawCell);
            this.vwPromotionActions.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwPromotionActions_ShowingEditor);
            this.vwPromotionActions.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.vwPromotionActions_FocusedColumnChanged);
            this.vwPromotionActions.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwPromotionActions_CellValueChanged);
            //
            // edMaxAmount
            //
            this.edMaxAmount.DbController = this.dbController;
            this.edMaxAmount.DbFieldName = "MAX_PROMOTION_AMOUNT";
            this.edMaxAmount.LabelControl = this.lblMaxAmount;
            this.edMaxAmount.Location = new System.Drawing.Point(441, 17);
            this.edMaxAmount.Name = "edMaxAmount";
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
            toolTipTitleItem9.Text = "Max amount per transaction:";
            toolTipItem14.LeftIndent = 6;
            toolTipItem14.Text = "The maximum value of the discount applied by these promotions in every transacti" +
                "on.";
            superToolTip7.Items.Add(toolTipTitleItem9);
            superToolTip7.Items.Add(toolTipItem14);
            this.edMaxAmount.SuperTip = superToolTip7;
            this.edMaxAmount.Size = new System.Drawing.Size(128, 20);
            this.edMaxAmount.TabIndex = 3;
            this.edMaxAmount.ToolTipController = this.toolTipController;
            //
            // lblMaxAmount
            //
            this.lblMaxAmount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxAmount.Appearance.Options.UseBackColor = true;
            this.lblMaxAmount.Appearance.Options.UseTextOptions = true;
            this.lblMaxAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMaxAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaxAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMaxAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaxAmount.Location = new System.Drawing.Point(325, 8);
            this.lblMaxAmount.Name = "lblMaxAmount";
            this.lblMaxAmount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMaxAmount.Size = new System.Drawing.Size(110, 39);
            this.lblMaxAmount.TabIndex = 2;
            this.lblMaxAmount.Text = "Max amount per transaction";
            this.lblMaxAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // edMaxPromosPerMarker
            //
            this.edMaxPromosPerMarker.DbController = this.dbController;
            this.edMaxPromosPerMarker.DbFieldName = "MAX_PROMOTIONS";
            this.edMaxPromosPerMarker.LabelControl = this.lblMaxPromosPerMarker;
            this.edMaxPromosPerMarker.Location = new System.Drawing.Point(167, 43);
            this.edMaxPromosPerMarker.Name = "edMaxPromosPerMarker";
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
            toolTipTitleItem10.Text = "Max promos per marker:";
            toolTipItem15.LeftIndent = 6;
            toolTipItem15.Text = "Is the maximum number of these promotions granted for each marker.";
            superToolTip8.Items.Add(toolTipTitleItem10);
            superToolTip8.Items.Add(toolTipItem15);
            this.edMaxPromosPerMarker.SuperTip = superToolTip8;
            this.edMaxPromosPerMarker.Size = new System.Drawing.Size(120, 20);
            this.edMaxPromosPerMarker.TabIndex = 1;
            this.edMaxPromosPerMarker.ToolTipController = this.toolTipController;
            //
            // lblMaxPromosPerMarker
            //
            this.lblMaxPromosPerMarker.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxPromosPerMarker.Appearance.Options.UseBackColor = true;
            this.lblMaxPromosPerMarker.Appearance.Options.UseTextOptions = true;
            this.lblMaxPromosPerMarker.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMaxPromosPerMarker.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaxPromosPerMarker.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMaxPromosPerMarker.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaxPromosPerMarker.Location = new System.Drawing.Point(9, 40);
            this.lblMaxPromosPerMarker.Name = "lblMaxPromosPerMarker";
            this.lblMaxPromosPerMarker.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMaxPromosPerMarker.Size = new System.Drawing.Size(152, 26);
            this.lblMaxPromosPerMarker.TabIndex = 0;
            this.lblMaxPromosPerMarker.Text = "Max promos per marker";
            this.lblMaxPromosPerMarker.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // edMaxPromosPerTransaction
            //
            this.edMaxPromosPerTransaction.DbController = this.dbController;
            this.edMaxPromosPerTransaction.DbFieldName = "MAX_PROMOS_PER_TRANSACTION";
            this.edMaxPromosPerTransaction.LabelControl = this.lblMaxPromosPerTransaction;
            this.edMaxPromosPerTransaction.Location = new System.Drawing.Point(167, 17);
            this.edMaxPromosPerTransaction.Name = "edMaxPromosPerTransaction";
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
            toolTipTitleItem11.Text = "Max promos per transaction:";
            toolTipItem16.LeftIndent = 6;
            toolTipItem16.Text = "Is the maximum number of these promotions granted in each transaction.";
            superToolTip9.Items.Add(toolTipTitleItem11);
            superToolTip9.Items.Add(toolTipItem16);
            this.edMaxPromosPerTransaction.SuperTip = superToolTip9;
            this.edMaxPromosPerTransaction.Size = new System.Drawing.Size(120, 20);
            this.edMaxPromosPerTransaction.TabIndex = 1;
            this.edMaxPromosPerTransaction.ToolTipController = this.toolTipController;
            //
            // lblMaxPromosPerTransaction
            //
            this.lblMaxPromosPerTransaction.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxPromosPerTransaction.Appearance.Options.UseBackColor = true;
            this.lblMaxPromosPerTransaction.Appearance.Options.UseTextOptions = true;
            this.lblMaxPromosPerTransaction.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMaxPromosPerTransaction.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaxPromosPerTransaction.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMaxPromosPerTransaction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaxPromosPerTransaction.Location = new System.Drawing.Point(9, 14);
            this.lblMaxPromosPerTransaction.Name = "lblMaxPromosPerTransaction";
            this.lblMaxPromosPerTransaction.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMaxPromosPerTransaction.Size = new System.Drawing.Size(152, 26);
            this.lblMaxPromosPerTransaction.TabIndex = 0;
            this.lblMaxPromosPerTransaction.Text = "Max promos per transaction";
            this.lblMaxPromosPerTransaction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tabPromotionBarcodes
            //
            this.tabPromotionBarcodes.Controls.Add(this.pnlVariableBarcode);
            this.tabPromotionBarcodes.Controls.Add(this.chkVariableBarcode);
            this.tabPromotionBarcodes.Controls.Add(this.grpBarcodes);
            this.tabPromotionBarcodes.Name = "tabPromotionBarcodes";
            this.tabPromotionBarcodes.Size = new System.Drawing.Size(771, 579);
            this.tabPromotionBarcodes.Text = "Promotion barcodes";
            //
            // pnlVariableBarcode
            //
            this.pnlVariableBarcode.Controls.Add(this.edBarcodeStartingDays);
            this.pnlVariableBarcode.Controls.Add(this.lblBarcodeStartingDays);
            this.pnlVariableBarcode.Controls.Add(this.lblBarcodeStartingDate);
            this.pnlVariableBarcode.Controls.Add(this.edBarcodeStartingDate);
            this.pnlVariableBarcode.Controls.Add(this.chkIncludeStarting);
            this.pnlVariableBarcode.Controls.Add(this.pnlThreshold);
            this.pnlVariableBarcode.Controls.Add(this.edBarcodeDiscountValue);
            this.pnlVariableBarcode.Controls.Add(this.lblBarcodeDiscountValue);
            this.pnlVariableBarcode.Controls.Add(this.cbBarcodeDiscountType);
            this.pnlVariableBarcode.Controls.Add(this.lblBarcodeDiscountType);
            this.pnlVariableBarcode.Controls.Add(this.chkBarcodeIncludeDiscount);
            this.pnlVariableBarcode.Controls.Add(this.edBarcodeExpirationDays);
            this.pnlVariableBarcode.Controls.Add(this.lblBarcodeExpirationDays);
            this.pnlVariableBarcode.Controls.Add(this.lblBarcodeExpirationDate);
            this.pnlVariableBarcode.Controls.Add(this.edBarcodeExpirationDate);
            this.pnlVariableBarcode.Controls.Add(this.chkIncludeExpiration);
            this.pnlVariableBarcode.Controls.Add(this.quavorixLabelControl1);
            this.pnlVariableBarcode.Controls.Add(this.cbVariablePromoType);
            this.pnlVariableBarcode.Controls.Add(this.pnlVariableBarcodeSimple);
            this.pnlVariableBarcode.Controls.Add(this.lblVariableBarcodeFixedPart);
            this.pnlVariableBarcode.Controls.Add(this.pnlVariableBarcodeQRcode);
            this.pnlVariableBarcode.Controls.Add(this.edVariableBarcodeFixedPart);
            this.pnlVariableBarcode.Location = new System.Drawing.Point(4, 202);
            this.pnlVariableBarcode.Name = "pnlVariableBarcode";
            this.pnlVariableBarcode.Size = new System.Drawing.Size(744, 363);
            this.pnlVariableBarcode.TabIndex = 118;
            //
            // edBarcodeStartingDays
            //
            this.edBarcodeStartingDays.DbController = this.dbController;
            this.edBarcodeStartingDays.DbFieldName = "BARCODE_STARTING_DAYS";
            this.edBarcodeStartingDays.LabelControl = this.lblBarcodeStartingDays;
            this.edBarcodeStartingDays.Location = new System.Drawing.Point(142, 196);
            this.edBarcodeStartingDays.Name = "edBarcodeStartingDays";
            this.edBarcodeStartingDays.Size = new System.Drawing.Size(88, 20);
            this.edBarcodeStartingDays.TabIndex = 139;
            //
            // lblBarcodeStartingDays
            //
            this.lblBarcodeStartingDays.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeStartingDays.Appearance.Options.UseBackColor = true;
            this.lblBarcodeStartingDays.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeStartingDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblBarcodeStartingDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeStartingDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBarcodeStartingDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBarcodeStartingDays.Location = new System.Drawing.Point(26, 193);
            this.lblBarcodeStartingDays.Name = "lblBarcodeStartingDays";
            this.lblBarcodeStartingDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBarcodeStartingDays.Size = new System.Drawing.Size(113, 26);
            this.lblBarcodeStartingDays.TabIndex = 138;
            this.lblBarcodeStartingDays.Text = "Start Validity Days";
            this.lblBarcodeStartingDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBarcodeStartingDays.Visible = false;
            //
            // lblBarcodeStartingDate
            //
            this.lblBarcodeStartingDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeStartingDate.Appearance.Options.UseBackColor = true;
            this.lblBarcodeStartingDate.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeStartingDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblBarcodeStartingDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeStartingDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBarcodeStartingDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBarcodeStartingDate.Location = new System.Drawing.Point(26, 165);
            this.lblBarcodeStartingDate.Name = "lblBarcodeStartingDate";
            this.lblBarcodeStartingDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBarcodeStartingDate.Size = new System.Drawing.Size(113, 26);
            this.lblBarcodeStartingDate.TabIndex = 136;
            this.lblBarcodeStartingDate.Text = "Start Validity Date";
            this.lblBarcodeStartingDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // edBarcodeStartingDate
            //
            this.edBarcodeStartingDate.DbController = this.dbController;
            this.edBarcodeStartingDate.DbFieldName = "BARCODE_STARTING_DATE";
            this.edBarcodeStartingDate.DbValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edBarcodeStartingDate.LabelControl = this.lblBarcodeStartingDate;
            this.edBarcodeStartingDate.Location = new System.Drawing.Point(142, 168);
            this.edBarcodeStartingDate.Name = "edBarcodeStartingDate";
            this.edBarcodeStartingDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edBarcodeStartingDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edBarcodeStartingDate.Properties.Mask.BeepOnError = true;
            this.edBarcodeStartingDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edBarcodeStartingDate.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edBarcodeStartingDate.Properties.NullDate = "";
            this.edBarcodeStartingDate.Size = new System.Drawing.Size(88, 20);
            this.edBarcodeStartingDate.TabIndex = 137;
            this.edBarcodeStartingDate.EditValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            //
            // chkIncludeStarting
            //
            this.chkIncludeStarting.DbController = this.dbController;
            this.chkIncludeStarting.DbFieldName = "BARCODE_START_VALIDITY";
            this.chkIncludeStarting.Location = new System.Drawing.Point(5, 143);
            this.chkIncludeStarting.Name = "chkIncludeStarting";
            this.chkIncludeStarting.Properties.Caption = "Include starting date in variable barcode";
            this.chkIncludeStarting.Size = new System.Drawing.Size(234, 20);
            this.chkIncludeStarting.TabIndex = 135;
            this.chkIncludeStarting.CheckedChanged += new System.EventHandler(this.chkIncludeStarting_CheckedChanged);
            //
            // pnlThreshold
            //
            this.pnlThreshold.Controls.Add(this.quavorixLabelControl7);
            this.pnlThreshold.Controls.Add(this.quavorixLabelControl8);
            this.pnlThreshold.Controls.Add(this.edBarcodeThreshold);
            this.pnlThreshold.Controls.Add(this.edBarcodeRepetitionsCount);
            this.pnlThreshold.Location = new System.Drawing.Point(48, 300);
            this.pnlThreshold.Name = "pnlThreshold";
            this.pnlThreshold.Size = new System.Drawing.Size(262, 54);
            this.pnlThreshold.TabIndex = 134;
            //
            // quavorixLabelControl7
            //
            this.quavorixLabelControl7.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl7.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl7.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.quavorixLabelControl7.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControl7.Location = new System.Drawing.Point(0, 0);
            this.quavorixLabelControl7.Name = "quavorixLabelControl7";
            this.quavorixLabelControl7.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl7.Size = new System.Drawing.Size(155, 20);
            this.quavorixLabelControl7.TabIndex = 129;
            this.quavorixLabelControl7.Text = "Threshold";
            this.quavorixLabelControl7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // quavorixLabelControl8
            //
            this.quavorixLabelControl8.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl8.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl8.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.quavorixLabelControl8.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControl8.Location = new System.Drawing.Point(0, 22);
            this.quavorixLabelControl8.Name = "quavorixLabelControl8";
            this.quavorixLabelControl8.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl8.Size = new System.Drawing.Size(155, 20);
            this.quavorixLabelControl8.TabIndex = 133;
            this.quavorixLabelControl8.Text = "Repetitions count";
            this.quavorixLabelControl8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // edBarcodeThreshold
            //
            this.edBarcodeThreshold.DbController = this.dbController;
            this.edBarcodeThreshold.DbFieldName = "BARCODE_DISCOUNT_TRESHOLD";
            this.edBarcodeThreshold.LabelControl = this.quavorixLabelControl7;
            this.edBarcodeThreshold.Location = new System.Drawing.Point(166, 0);
            this.edBarcodeThreshold.Name = "edBarcodeThreshold";
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            toolTipTitleItem12.Text = "Threshold";
            toolTipItem18.LeftIndent = 6;
            toolTipItem18.Text = "The threshold when discount is apply.";
            superToolTip10.Items.Add(toolTipTitleItem12);
            superToolTip10.Items.Add(toolTipItem18);
            this.edBarcodeThreshold.SuperTip = superToolTip10;
            this.edBarcodeThreshold.Size = new System.Drawing.Size(88, 20);
            this.edBarcodeThreshold.TabIndex = 130;
            //
            // edBarcodeRepetitionsCount
            //
            this.edBarcodeRepetitionsCount.DbController = this.dbController;
            this.edBarcodeRepetitionsCount.DbFieldName = "BARCODE_DISCOUNT_REPETITION";
            this.edBarcodeRepetitionsCount.Location = new System.Drawing.Point(166, 23);
            this.edBarcodeRepetitionsCount.Name = "edBarcodeRepetitionsCount";
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem20 = new DevExpress.Utils.ToolTipItem();
            toolTipTitleItem13.Text = "Repetitions count";
            toolTipItem20.LeftIndent = 6;
            toolTipItem20.Text = "Number of times the threshold can be reached.";
            superToolTip11.Items.Add(toolTipTitleItem13);
            superToolTip11.Items.Add(toolTipItem20);
            this.edBarcodeRepetitionsCount.SuperTip = superToolTip11;
            this.edBarcodeRepetitionsCount.Size = new System.Drawing.Size(88, 20);
            this.edBarcodeRepetitionsCount.TabIndex = 132;
            //
            // edBarcodeDiscountValue
            //
            this.edBarcodeDiscountValue.DbController = this.dbController;
            this.edBarcodeDiscountValue.DbFieldName = "BARCODE_DISCOUNT_VALUE";
            this.edBarcodeDiscountValue.LabelControl = this.lblBarcodeDiscountValue;
            this.edBarcodeDiscountValue.Location = new System.Drawing.Point(212, 277);
            this.edBarcodeDiscountValue.Name = "edBarcodeDiscountValue";
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem22 = new DevExpress.Utils.ToolTipItem();
            toolTipTitleItem14.Text = "Discount value";
            toolTipItem22.LeftIndent = 6;
            toolTipItem22.Text = "The discount value to apply.";
            superToolTip12.Items.Add(toolTipTitleItem14);
            superToolTip12.Items.Add(toolTipItem22);
            this.edBarcodeDiscountValue.SuperTip = superToolTip12;
            this.edBarcodeDiscountValue.Size = new System.Drawing.Size(88, 20);
            this.edBarcodeDiscountValue.TabIndex = 128;
            //
            // lblBarcodeDiscountValue
            //
            this.lblBarcodeDiscountValue.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeDiscountValue.Appearance.Options.UseBackColor = true;
            this.lblBarcodeDiscountValue.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeDiscountValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblBarcodeDiscountValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeDiscountValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBarcodeDiscountValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBarcodeDiscountValue.Location = new System.Drawing.Point(48, 274);
            this.lblBarcodeDiscountValue.Name = "lblBarcodeDiscountValue";
            this.lblBarcodeDiscountValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBarcodeDiscountValue.Size = new System.Drawing.Size(155, 20);
            this.lblBarcodeDiscountValue.TabIndex = 127;
            this.lblBarcodeDiscountValue.Text = "Discount value";
            this.lblBarcodeDiscountValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cbBarcodeDiscountType
            //
            this.cbBarcodeDiscountType.ComboFillSql = null;
            this.cbBarcodeDiscountType.DbController = this.dbController;
            this.cbBarcodeDiscountType.DbFieldName = "BARCODE_DISCOUNT_TYPE";
            this.cbBarcodeDiscountType.DefaultValue = 1;
            this.cbBarcodeDiscountType.EditValue = "";
            this.cbBarcodeDiscountType.LabelControl = this.lblBarcodeDiscountType;
            this.cbBarcodeDiscountType.Location = new System.Drawing.Point(212, 247);
            this.cbBarcodeDiscountType.Name = "cbBarcodeDiscountType";
            this.cbBarcodeDiscountType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbBarcodeDiscountType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Percentage on promoted items", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Percentage on transaction", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Amount", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Amount for threshold", 4, -1)});
            this.cbBarcodeDiscountType.Properties.PopupSizeable = true;
            this.cbBarcodeDiscountType.Size = new System.Drawing.Size(153, 20);
            this.cbBarcodeDiscountType.TabIndex = 126;
            this.cbBarcodeDiscountType.EditValueChanged += new System.EventHandler(this.cbBarcodeDiscountType_EditValueChanged);
            //
            // lblBarcodeDiscountType
            //
            this.lblBarcodeDiscountType.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeDiscountType.Appearance.Options.UseBackColor = true;
            this.lblBarcodeDiscountType.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeDiscountType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblBarcodeDiscountType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeDiscountType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBarcodeDiscountType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBarcodeDiscountType.Location = new System.Drawing.Point(48, 244);
            this.lblBarcodeDiscountType.Name = "lblBarcodeDiscountType";
            this.lblBarcodeDiscountType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBarcodeDiscountType.Size = new System.Drawing.Size(158, 26);
            this.lblBarcodeDiscountType.TabIndex = 125;
            this.lblBarcodeDiscountType.Text = "Discount type";
            this.lblBarcodeDiscountType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // chkBarcodeIncludeDiscount
            //
            this.chkBarcodeIncludeDiscount.DbController = this.dbController;
            this.chkBarcodeIncludeDiscount.DbFieldName = "DISCOUNT_IN_BARCODE";
            this.chkBarcodeIncludeDiscount.Location = new System.Drawing.Point(5, 223);
            this.chkBarcodeIncludeDiscount.Name = "chkBarcodeIncludeDiscount";
            this.chkBarcodeIncludeDiscount.Properties.Caption = "Include discount in barcode";
            this.chkBarcodeIncludeDiscount.Size = new System.Drawing.Size(362, 20);
            this.chkBarcodeIncludeDiscount.TabIndex = 124;
            this.chkBarcodeIncludeDiscount.CheckedChanged += new System.EventHandler(this.chkBarcodeIncludeDiscount_CheckedChanged);
            //
            // edBarcodeExpirationDays
            //
            this.edBarcodeExpirationDays.DbController = this.dbController;
            this.edBarcodeExpirationDays.DbFieldName = "BARCODE_EXPIRATION_DAYS";
            this.edBarcodeExpirationDays.LabelControl = this.lblBarcodeExpirationDays;
            this.edBarcodeExpirationDays.Location = new System.Drawing.Point(431, 196);
            this.edBarcodeExpirationDays.Name = "edBarcodeExpirationDays";
            this.edBarcodeExpirationDays.Size = new System.Drawing.Size(88, 20);
            this.edBarcodeExpirationDays.TabIndex = 123;
            //
            // lblBarcodeExpirationDays
            //
            this.lblBarcodeExpirationDays.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeExpirationDays.Appearance.Options.UseBackColor = true;
            this.lblBarcodeExpirationDays.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeExpirationDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblBarcodeExpirationDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeExpirationDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBarcodeExpirationDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBarcodeExpirationDays.Location = new System.Drawing.Point(315, 193);
            this.lblBarcodeExpirationDays.Name = "lblBarcodeExpirationDays";
            this.lblBarcodeExpirationDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBarcodeExpirationDays.Size = new System.Drawing.Size(115, 26);
            this.lblBarcodeExpirationDays.TabIndex = 122;
            this.lblBarcodeExpirationDays.Text = "Expiration days";
            this.lblBarcodeExpirationDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBarcodeExpirationDays.Visible = false;
            //
            // lblBarcodeExpirationDate
            //
            this.lblBarcodeExpirationDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeExpirationDate.Appearance.Options.UseBackColor = true;
            this.lblBarcodeExpirationDate.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeExpirationDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblBarcodeExpirationDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeExpirationDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBarcodeExpirationDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBarcodeExpirationDate.Location = new System.Drawing.Point(315, 165);
            this.lblBarcodeExpirationDate.Name = "lblBarcodeExpirationDate";
            this.lblBarcodeExpirationDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBarcodeExpirationDate.Size = new System.Drawing.Size(115, 26);
            this.lblBarcodeExpirationDate.TabIndex = 120;
            this.lblBarcodeExpirationDate.Text = "Expiration date";
            this.lblBarcodeExpirationDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // edBarcodeExpirationDate
            //
            this.edBarcodeExpirationDate.DbController = this.dbController;
            this.edBarcodeExpirationDate.DbFieldName = "BARCODE_EXPIRATION_DATE";
            this.edBarcodeExpirationDate.DbValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edBarcodeExpirationDate.LabelControl = this.lblBarcodeExpirationDate;
            this.edBarcodeExpirationDate.Location = new System.Drawing.Point(431, 168);
            this.edBarcodeExpirationDate.Name = "edBarcodeExpirationDate";
            this.edBarcodeExpirationDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edBarcodeExpirationDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edBarcodeExpirationDate.Properties.Mask.BeepOnError = true;
            this.edBarcodeExpirationDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edBarcodeExpirationDate.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edBarcodeExpirationDate.Properties.NullDate = "";
            this.edBarcodeExpirationDate.Size = new System.Drawing.Size(88, 20);
            this.edBarcodeExpirationDate.TabIndex = 121;
            this.edBarcodeExpirationDate.EditValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            //
            // chkIncludeExpiration
            //
            this.chkIncludeExpiration.DbController = this.dbController;
            this.chkIncludeExpiration.DbFieldName = "BARCODE_EXPIRATION";
            this.chkIncludeExpiration.Location = new System.Drawing.Point(296, 143);
            this.chkIncludeExpiration.Name = "chkIncludeExpiration";
            this.chkIncludeExpiration.Properties.Caption = "Include expiration in variable barcode";
            this.chkIncludeExpiration.Size = new System.Drawing.Size(234, 20);
            this.chkIncludeExpiration.TabIndex = 5;
            this.chkIncludeExpiration.CheckedChanged += new System.EventHandler(this.chkIncludeExpiration_CheckedChanged);
            //
            // quavorixLabelControl1
            //
            this.quavorixLabelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl1.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl1.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.quavorixLabelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControl1.Location = new System.Drawing.Point(3, 3);
            this.quavorixLabelControl1.Name = "quavorixLabelControl1";
            this.quavorixLabelControl1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl1.Size = new System.Drawing.Size(181, 20);
            this.quavorixLabelControl1.TabIndex = 118;
            this.quavorixLabelControl1.Text = "Barcode Type";
            this.quavorixLabelControl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cbVariablePromoType
            //
            this.cbVariablePromoType.ComboFillSql = null;
            this.cbVariablePromoType.DbController = this.dbController;
            this.cbVariablePromoType.DbFieldName = "VARIABLE_BDC_PROMO_TYPE";
            this.cbVariablePromoType.EditValue = "";
            this.cbVariablePromoType.Location = new System.Drawing.Point(208, 3);
            this.cbVariablePromoType.Name = "cbVariablePromoType";
            this.cbVariablePromoType.NullDescription = "Select barcode type";
            this.cbVariablePromoType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVariablePromoType.Properties.PopupSizeable = true;
            this.cbVariablePromoType.Size = new System.Drawing.Size(146, 20);
            this.cbVariablePromoType.TabIndex = 113;
            this.cbVariablePromoType.SelectedIndexChanged += new System.EventHandler(this.cbVariablePromoType_SelectedIndexChanged);
            //
            // pnlVariableBarcodeSimple
            //
            this.pnlVariableBarcodeSimple.Controls.Add(this.quavorixLabelControl6);
            this.pnlVariableBarcodeSimple.Controls.Add(this.quavorixLabelControl5);
            this.pnlVariableBarcodeSimple.Controls.Add(this.quavorixLabelControl4);
            this.pnlVariableBarcodeSimple.Controls.Add(this.quavorixLabelControl3);
            this.pnlVariableBarcodeSimple.Controls.Add(this.quavorixLabelControl2);
            this.pnlVariableBarcodeSimple.Location = new System.Drawing.Point(380, 57);
            this.pnlVariableBarcodeSimple.Name = "pnlVariableBarcodeSimple";
            this.pnlVariableBarcodeSimple.Size = new System.Drawing.Size(188, 80);
            this.pnlVariableBarcodeSimple.TabIndex = 117;
            //
            // quavorixLabelControl6
            //
            this.quavorixLabelControl6.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl6.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quavorixLabelControl6.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl6.Appearance.Options.UseFont = true;
            this.quavorixLabelControl6.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.quavorixLabelControl6.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControl6.Location = new System.Drawing.Point(12, 60);
            this.quavorixLabelControl6.Name = "quavorixLabelControl6";
            this.quavorixLabelControl6.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl6.Size = new System.Drawing.Size(160, 12);
            this.quavorixLabelControl6.TabIndex = 22;
            this.quavorixLabelControl6.Text = "Check Digit";
            this.quavorixLabelControl6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // quavorixLabelControl5
            //
            this.quavorixLabelControl5.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quavorixLabelControl5.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl5.Appearance.Options.UseFont = true;
            this.quavorixLabelControl5.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.quavorixLabelControl5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControl5.Location = new System.Drawing.Point(12, 46);
            this.quavorixLabelControl5.Name = "quavorixLabelControl5";
            this.quavorixLabelControl5.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl5.Size = new System.Drawing.Size(160, 12);
            this.quavorixLabelControl5.TabIndex = 21;
            this.quavorixLabelControl5.Text = "Sequence (3 characters)";
            this.quavorixLabelControl5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // quavorixLabelControl4
            //
            this.quavorixLabelControl4.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quavorixLabelControl4.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl4.Appearance.Options.UseFont = true;
            this.quavorixLabelControl4.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.quavorixLabelControl4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControl4.Location = new System.Drawing.Point(12, 32);
            this.quavorixLabelControl4.Name = "quavorixLabelControl4";
            this.quavorixLabelControl4.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl4.Size = new System.Drawing.Size(160, 12);
            this.quavorixLabelControl4.TabIndex = 20;
            this.quavorixLabelControl4.Text = "Day Number (4 characters)";
            this.quavorixLabelControl4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // quavorixLabelControl3
            //
            this.quavorixLabelControl3.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quavorixLabelControl3.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl3.Appearance.Options.UseFont = true;
            this.quavorixLabelControl3.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.quavorixLabelControl3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControl3.Location = new System.Drawing.Point(12, 19);
            this.quavorixLabelControl3.Name = "quavorixLabelControl3";
            this.quavorixLabelControl3.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl3.Size = new System.Drawing.Size(160, 12);
            this.quavorixLabelControl3.TabIndex = 19;
            this.quavorixLabelControl3.Text = "Till ID (3 characters)";
            this.quavorixLabelControl3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // quavorixLabelControl2
            //
            this.quavorixLabelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quavorixLabelControl2.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl2.Appearance.Options.UseFont = true;
            this.quavorixLabelControl2.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.quavorixLabelControl2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControl2.Location = new System.Drawing.Point(3, 6);
            this.quavorixLabelControl2.Name = "quavorixLabelControl2";
            this.quavorixLabelControl2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl2.Size = new System.Drawing.Size(167, actionPrintText);
            this.quavorixLabelControl2.TabIndex = 18;
            this.quavorixLabelControl2.Text = "Structure";
            this.quavorixLabelControl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblVariableBarcodeFixedPart
            //
            this.lblVariableBarcodeFixedPart.Appearance.BackColor = System.Drawing.Color.Transparent;
        }
    }
}
