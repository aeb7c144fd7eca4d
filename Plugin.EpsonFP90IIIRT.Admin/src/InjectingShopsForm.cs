/*
 * Builds an admin form whose single tab edits values held in database fields: a service date and
 * time (RT_SERVICE), the default receipt type and an enabled flag (ERECEIPT_TYPE,
 * ERECEIPT_ENABLED), and three printable-receipt limits (RT_NEARENDRECEIPT_FE, _SCO, _VIRTUAL).
 * Each editor gets the form's dbController and a field name, and the form adds no load or save
 * logic of its own.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

using QUAVORIX.SharedData;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;

namespace Plugin.EpsonFP90IIIRT.Admin
{
    public class InjectingShopsForm : FormBase
    {
        private IContainer components;

        #region Central Injecting Shops Controls Declaration

        private XtraTabControl xtraTabControl1;
        private XtraTabPage tpRTShop;
        private QUAVORIXLabelControl lblRTShops;
        /// <summary>
        /// Null input is refused and the "G" pattern is used for display, editing and the mask, so
        /// a full date and time must be entered.
        /// </summary>
        private DbDateEdit edService;
        protected GroupControl grpRTereceipt;
        private QUAVORIXLabelControl lblereceipt;
        /// <summary>
        /// The stored values are 0 for paper, 1 for digital and 2 for both, not the display text.
        /// </summary>
        private DbComboBox cbereceiptdefault;
        private QUAVORIXLabelControl lblereceiptenabled;
        private DbComboBox cbereceiptenabled;
        protected GroupControl grpRTNearEndReceipt;
        private QUAVORIXLabelControl lblRTNearEndReceipt;
        private QUAVORIXLabelControl lblRTNearEndReceiptTouch;
        private DbTextEdit edRTNearEndReceiptTouch;
        private QUAVORIXLabelControl lblRTNearEndReceiptSelf;
        private DbTextEdit edRTNearEndReceiptSelf;
        private QUAVORIXLabelControl lblRTNearEndReceiptVirtual;
        private DbTextEdit edRTNearEndReceiptVirtual;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public InjectingShopsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tpRTShop = new DevExpress.XtraTab.XtraTabPage();
            this.lblRTShops = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edService = new QUAVORIX.Admin.Components.DbDateEdit();
            this.grpRTereceipt = new DevExpress.XtraEditors.GroupControl();
            this.lblereceipt = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbereceiptdefault = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblereceiptenabled = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbereceiptenabled = new QUAVORIX.Admin.Components.DbComboBox();
            this.grpRTNearEndReceipt = new DevExpress.XtraEditors.GroupControl();
            this.lblRTNearEndReceipt = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblRTNearEndReceiptTouch = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRTNearEndReceiptTouch = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRTNearEndReceiptSelf = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRTNearEndReceiptSelf = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRTNearEndReceiptVirtual = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRTNearEndReceiptVirtual = new QUAVORIX.Admin.Components.DbTextEdit();
            this.pnlControls.BeginInit();
            this.pnlControls.SuspendLayout();
            this.xtraTabControl1.BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.edService.Properties.CalendarTimeProperties.BeginInit();
            this.edService.Properties.BeginInit();
            this.grpRTereceipt.BeginInit();
            this.grpRTereceipt.SuspendLayout();
            this.cbereceiptdefault.Properties.BeginInit();
            this.cbereceiptenabled.Properties.BeginInit();
            this.grpRTNearEndReceipt.BeginInit();
            this.grpRTNearEndReceipt.SuspendLayout();
            this.edRTNearEndReceiptTouch.Properties.BeginInit();
            this.edRTNearEndReceiptSelf.Properties.BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
            this.pnlControls.Size = new System.Drawing.Size(687, 562);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(21, 13);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.Size = new System.Drawing.Size(451, 360);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpRTShop});
            // 
            // tpRTShop
            // 
            this.tpRTShop.Controls.Add(this.lblRTShops);
            this.tpRTShop.Controls.Add(this.edService);
            this.tpRTShop.Controls.Add(this.grpRTereceipt);
            this.tpRTShop.Controls.Add(this.grpRTNearEndReceipt);
            this.tpRTShop.Name = "tpRTShop";
            this.tpRTShop.Size = new System.Drawing.Size(445, 332);
            this.tpRTShop.Text = "RT Service";
            // 
            // lblRTShops
            // 
            this.lblRTShops.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTShops.Appearance.Options.UseBackColor = true;
            this.lblRTShops.Appearance.Options.UseTextOptions = true;
            this.lblRTShops.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTShops.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTShops.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRTShops.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRTShops.Location = new System.Drawing.Point(15, 30);
            this.lblRTShops.Name = "lblRTShops";
            this.lblRTShops.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTShops.Size = new System.Drawing.Size(70, 26);
            this.lblRTShops.TabIndex = 11;
            this.lblRTShops.Text = "RT Service";
            this.lblRTShops.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edService
            // 
            this.edService.DbController = this.dbController;
            this.edService.DbFieldName = "RT_SERVICE";
            this.edService.EditValue = null;
            this.edService.Location = new System.Drawing.Point(120, 30);
            this.edService.Name = "edService";
            this.edService.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.edService.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edService.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edService.Properties.DisplayFormat.FormatString = "G";
            this.edService.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edService.Properties.EditFormat.FormatString = "G";
            this.edService.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edService.Properties.Mask.BeepOnError = true;
            this.edService.Properties.Mask.EditMask = "G";
            this.edService.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.edService.Properties.NullDate = "";
            this.edService.Size = new System.Drawing.Size(150, 20);
            this.edService.TabIndex = 1;
            // 
            // grpRTereceipt
            // 
            this.grpRTereceipt.Controls.Add(this.lblereceipt);
            this.grpRTereceipt.Controls.Add(this.cbereceiptdefault);
            this.grpRTereceipt.Controls.Add(this.lblereceiptenabled);
            this.grpRTereceipt.Controls.Add(this.cbereceiptenabled);
            this.grpRTereceipt.Location = new System.Drawing.Point(14, 64);
            this.grpRTereceipt.Name = "grpRTereceipt";
            this.grpRTereceipt.Size = new System.Drawing.Size(463, 100);
            this.grpRTereceipt.TabIndex = 20;
            this.grpRTereceipt.Text = "RT ereceipt";
            // 
            // lblereceipt
            // 
            this.lblereceipt.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblereceipt.Appearance.Options.UseBackColor = true;
            this.lblereceipt.Appearance.Options.UseTextOptions = true;
            this.lblereceipt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblereceipt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblereceipt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblereceipt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblereceipt.Location = new System.Drawing.Point(5, 30);
            this.lblereceipt.Name = "lblereceipt";
            this.lblereceipt.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblereceipt.Size = new System.Drawing.Size(70, 26);
            this.lblereceipt.TabIndex = 15;
            this.lblereceipt.Text = "ereceipt default";
            this.lblereceipt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbereceiptdefault
            // 
            this.cbereceiptdefault.ComboFillSql = null;
            this.cbereceiptdefault.DbController = this.dbController;
            this.cbereceiptdefault.DbFieldName = "ERECEIPT_TYPE";
            this.cbereceiptdefault.LabelControl = this.lblereceipt;
            this.cbereceiptdefault.Location = new System.Drawing.Point(107, 35);
            this.cbereceiptdefault.Name = "cbereceiptdefault";
            this.cbereceiptdefault.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbereceiptdefault.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Paper Receipt", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Digital Receipt", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Paper + Digital Receipt", 2, -1)});
            this.cbereceiptdefault.Properties.PopupSizeable = true;
            this.cbereceiptdefault.Size = new System.Drawing.Size(150, 20);
            this.cbereceiptdefault.TabIndex = 2;
            // 
            // lblereceiptenabled
            // 
            this.lblereceiptenabled.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblereceiptenabled.Appearance.Options.UseBackColor = true;
            this.lblereceiptenabled.Appearance.Options.UseTextOptions = true;
            this.lblereceiptenabled.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblereceiptenabled.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblereceiptenabled.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblereceiptenabled.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblereceiptenabled.Location = new System.Drawing.Point(5, 55);
            this.lblereceiptenabled.Name = "lblereceiptenabled";
            this.lblereceiptenabled.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblereceiptenabled.Size = new System.Drawing.Size(70, 26);
            this.lblereceiptenabled.TabIndex = 15;
            this.lblereceiptenabled.Text = "ereceipt";
            this.lblereceiptenabled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbereceiptenabled
            // 
            this.cbereceiptenabled.ComboFillSql = null;
            this.cbereceiptenabled.DbController = this.dbController;
            this.cbereceiptenabled.DbFieldName = "ERECEIPT_ENABLED";
            this.cbereceiptenabled.LabelControl = this.lblereceiptenabled;
            this.cbereceiptenabled.Location = new System.Drawing.Point(107, 60);
            this.cbereceiptenabled.Name = "cbereceiptenabled";
            this.cbereceiptenabled.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbereceiptenabled.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Disabled", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Enabled", 1, -1)});
            this.cbereceiptenabled.Properties.PopupSizeable = true;
            this.cbereceiptenabled.Size = new System.Drawing.Size(150, 20);
            this.cbereceiptenabled.TabIndex = 2;
            // 
            // grpRTNearEndReceipt
            // 
            this.grpRTNearEndReceipt.Controls.Add(this.lblRTNearEndReceipt);
            this.grpRTNearEndReceipt.Controls.Add(this.lblRTNearEndReceiptTouch);
            this.grpRTNearEndReceipt.Controls.Add(this.edRTNearEndReceiptTouch);
            this.grpRTNearEndReceipt.Controls.Add(this.lblRTNearEndReceiptSelf);
            this.grpRTNearEndReceipt.Controls.Add(this.edRTNearEndReceiptSelf);
            this.grpRTNearEndReceipt.Controls.Add(this.lblRTNearEndReceiptVirtual);
            this.grpRTNearEndReceipt.Controls.Add(this.edRTNearEndReceiptVirtual);
            this.grpRTNearEndReceipt.Location = new System.Drawing.Point(14, 180);
            this.grpRTNearEndReceipt.Name = "grpRTNearEndReceipt";
            this.grpRTNearEndReceipt.Size = new System.Drawing.Size(463, 156);
            this.grpRTNearEndReceipt.TabIndex = 20;
            this.grpRTNearEndReceipt.Text = "RT Near End Receipt";
            // 
            // lblRTNearEndReceipt
            // 
            this.lblRTNearEndReceipt.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTNearEndReceipt.Appearance.Options.UseBackColor = true;
            this.lblRTNearEndReceipt.Appearance.Options.UseTextOptions = true;
            this.lblRTNearEndReceipt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTNearEndReceipt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTNearEndReceipt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRTNearEndReceipt.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblRTNearEndReceipt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRTNearEndReceipt.Location = new System.Drawing.Point(30, 23);
            this.lblRTNearEndReceipt.Name = "lblRTNearEndReceipt";
            this.lblRTNearEndReceipt.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTNearEndReceipt.Size = new System.Drawing.Size(290, 26);
            this.lblRTNearEndReceipt.TabIndex = 15;
            this.lblRTNearEndReceipt.Text = "Max number of printable receipts";
            this.lblRTNearEndReceipt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblRTNearEndReceiptTouch
            // 
            this.lblRTNearEndReceiptTouch.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTNearEndReceiptTouch.Appearance.Options.UseBackColor = true;
            this.lblRTNearEndReceiptTouch.Appearance.Options.UseTextOptions = true;
            this.lblRTNearEndReceiptTouch.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTNearEndReceiptTouch.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTNearEndReceiptTouch.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRTNearEndReceiptTouch.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRTNearEndReceiptTouch.Location = new System.Drawing.Point(5, 62);
            this.lblRTNearEndReceiptTouch.Name = "lblRTNearEndReceiptTouch";
            this.lblRTNearEndReceiptTouch.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTNearEndReceiptTouch.Size = new System.Drawing.Size(90, 26);
            this.lblRTNearEndReceiptTouch.TabIndex = 15;
            this.lblRTNearEndReceiptTouch.Text = "TouchScreen";
            this.lblRTNearEndReceiptTouch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRTNearEndReceiptTouch
            // 
            this.edRTNearEndReceiptTouch.DbController = this.dbController;
            this.edRTNearEndReceiptTouch.DbFieldName = "RT_NEARENDRECEIPT_FE";
            this.edRTNearEndReceiptTouch.LabelControl = this.lblRTNearEndReceiptTouch;
            this.edRTNearEndReceiptTouch.Location = new System.Drawing.Point(107, 65);
            this.edRTNearEndReceiptTouch.Name = "edRTNearEndReceiptTouch";
            this.edRTNearEndReceiptTouch.Size = new System.Drawing.Size(150, 20);
            this.edRTNearEndReceiptTouch.TabIndex = 13;
            // 
            // lblRTNearEndReceiptSelf
            // 
            this.lblRTNearEndReceiptSelf.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTNearEndReceiptSelf.Appearance.Options.UseBackColor = true;
            this.lblRTNearEndReceiptSelf.Appearance.Options.UseTextOptions = true;
            this.lblRTNearEndReceiptSelf.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTNearEndReceiptSelf.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTNearEndReceiptSelf.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRTNearEndReceiptSelf.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRTNearEndReceiptSelf.Location = new System.Drawing.Point(5, 89);
            this.lblRTNearEndReceiptSelf.Name = "lblRTNearEndReceiptSelf";
            this.lblRTNearEndReceiptSelf.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTNearEndReceiptSelf.Size = new System.Drawing.Size(90, 26);
            this.lblRTNearEndReceiptSelf.TabIndex = 15;
            this.lblRTNearEndReceiptSelf.Text = "Self Ordering";
            this.lblRTNearEndReceiptSelf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRTNearEndReceiptSelf
            // 
            this.edRTNearEndReceiptSelf.DbController = this.dbController;
            this.edRTNearEndReceiptSelf.DbFieldName = "RT_NEARENDRECEIPT_SCO";
            this.edRTNearEndReceiptSelf.LabelControl = this.lblRTNearEndReceiptSelf;
            this.edRTNearEndReceiptSelf.Location = new System.Drawing.Point(107, 92);
            this.edRTNearEndReceiptSelf.Name = "edRTNearEndReceiptSelf";
            this.edRTNearEndReceiptSelf.Size = new System.Drawing.Size(150, 20);
            this.edRTNearEndReceiptSelf.TabIndex = 13;
            // 
            // lblRTNearEndReceiptVirtual
            // 
            this.lblRTNearEndReceiptVirtual.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTNearEndReceiptVirtual.Appearance.Options.UseBackColor = true;
            this.lblRTNearEndReceiptVirtual.Appearance.Options.UseTextOptions = true;
            this.lblRTNearEndReceiptVirtual.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTNearEndReceiptVirtual.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTNearEndReceiptVirtual.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRTNearEndReceiptVirtual.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRTNearEndReceiptVirtual.Location = new System.Drawing.Point(5, 116);
            this.lblRTNearEndReceiptVirtual.Name = "lblRTNearEndReceiptVirtual";
            this.lblRTNearEndReceiptVirtual.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTNearEndReceiptVirtual.Size = new System.Drawing.Size(90, 26);
            this.lblRTNearEndReceiptVirtual.TabIndex = 15;
            this.lblRTNearEndReceiptVirtual.Text = "Virtual Till";
            this.lblRTNearEndReceiptVirtual.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRTNearEndReceiptVirtual
            // 
            this.edRTNearEndReceiptVirtual.DbController = this.dbController;
            this.edRTNearEndReceiptVirtual.DbFieldName = "RT_NEARENDRECEIPT_VIRTUAL";
            this.edRTNearEndReceiptVirtual.LabelControl = this.lblRTNearEndReceiptVirtual;
            this.edRTNearEndReceiptVirtual.Location = new System.Drawing.Point(107, 119);
            this.edRTNearEndReceiptVirtual.Name = "edRTNearEndReceiptVirtual";
            this.edRTNearEndReceiptVirtual.Size = new System.Drawing.Size(150, 20);
            this.edRTNearEndReceiptVirtual.TabIndex = 13;
            // 
            // InjectingShopsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.Name = "InjectingShopsForm";
            this.Text = "InjectingShopsForm";
            this.pnlControls.EndInit();
            this.pnlControls.ResumeLayout(false);
            this.xtraTabControl1.EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tpRTShop.ResumeLayout(false);
            this.grpRTereceipt.EndInit();
            this.grpRTereceipt.ResumeLayout(false);
            this.edService.Properties.CalendarTimeProperties.EndInit();
            this.edService.Properties.EndInit();
            this.cbereceiptdefault.Properties.EndInit();
            this.cbereceiptenabled.Properties.EndInit();
            this.grpRTNearEndReceipt.EndInit();
            this.grpRTNearEndReceipt.ResumeLayout(false);
            this.edRTNearEndReceiptTouch.Properties.EndInit();
            this.edRTNearEndReceiptSelf.Properties.EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
