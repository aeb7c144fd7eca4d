/*
 * Builds a WinForms admin form whose three editors all bind to the dbController inherited from
 * FormBase. Each editor names a column of MANUAL_TAXES and is linked to its label, and all of them
 * sit in the inherited pnlControls.
 */
namespace QUAVORIX.Admin {
    using DevExpress.Utils;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using QUAVORIX.Admin.Components;

    /// <summary>
    /// Admin form for manual taxes: code, per-language description and amount, all bound through
    /// dbController, whose search list falls back from current-language to main-language
    /// description, then base description, then amount text.
    /// </summary>
    public class ManualTaxesForm : FormBase {
        private IContainer components;
        private QUAVORIXLabelControl lblCode;
        private DbTextEdit edCode;
        private DbMultiLanguageEdit dbMultiLanguageEdit1;
        private QUAVORIXLabelControl lblDescription;
        private QUAVORIXLabelControl lblAmount;
        private DbTextEdit edAmount;

        public ManualTaxesForm() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposes designer components only when called from Dispose(), not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing){
            if (disposing && (this.components != null)){
                this.components.Dispose();
            }
            // The base form is disposed on both the Dispose and finalizer paths.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and editor property initialisation are suspended before controls are added and
        /// resumed at the end, so the settings apply as one batch. The RelativeItemTypeName and
        /// Ribbon names set where the form is placed in the menu.
        /// </summary>
        private void InitializeComponent(){
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualTaxesForm));
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbMultiLanguageEdit1 = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbMultiLanguageEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAmount.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.lblAmount);
            this.pnlControls.Controls.Add(this.edAmount);
            this.pnlControls.Controls.Add(this.dbMultiLanguageEdit1);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Size = new System.Drawing.Size(687, 562);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_MANUAL_TAXES";
            this.dbController.DbSearchTableAlias = "T";
            this.dbController.DbTableName = "MANUAL_TAXES";
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "t.id,",
        "t.code,",
        "COALESCE(lol.description, lsl.description, t.description, CAST(t.amount AS VARCHAR" +
            "(20)))",
        "FROM manual_taxes t",
        "LEFT JOIN lan_manual_taxes lol ON (lol.field_name = \'DESCRIPTION\' AND lol.languag" +
            "e_id = !!CurrentLanguageID AND lol.parent_id = t.id)",
        "LEFT JOIN lan_manual_taxes lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.languag" +
            "e_id = !!MainLanguageID AND lsl.parent_id = t.id)",
        "WHERE 1=1",
        "ORDER BY t.code"};
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCode.Location = new System.Drawing.Point(21, 26);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(134, 26);
            this.lblCode.TabIndex = 1;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(161, 29);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(100, 20);
            this.edCode.TabIndex = 2;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDescription.Location = new System.Drawing.Point(21, 61);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(134, 26);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbMultiLanguageEdit1
            // 
            ((QUAVORIX.Admin.Components.DbTextEdit)(this.dbMultiLanguageEdit1)).DbController = this.dbController;
            ((QUAVORIX.Admin.Components.DbTextEdit)(this.dbMultiLanguageEdit1)).DbFieldName = "DESCRIPTION";
            ((QUAVORIX.Admin.Components.DbTextEdit)(this.dbMultiLanguageEdit1)).LabelControl = this.lblDescription;
            this.dbMultiLanguageEdit1.Location = new System.Drawing.Point(161, 64);
            this.dbMultiLanguageEdit1.Name = "dbMultiLanguageEdit1";
            ((QUAVORIX.Admin.Components.DbTextEdit)(this.dbMultiLanguageEdit1)).SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbMultiLanguageEdit1.Size = new System.Drawing.Size(382, 20);
            this.dbMultiLanguageEdit1.TabIndex = 4;
            // 
            // lblAmount
            // 
            this.lblAmount.Appearance.Options.UseTextOptions = true;
            this.lblAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblAmount.Location = new System.Drawing.Point(21, 96);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAmount.Size = new System.Drawing.Size(134, 26);
            this.lblAmount.TabIndex = 5;
            this.lblAmount.Text = "Amount";
            this.lblAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edAmount
            // 
            this.edAmount.DbController = this.dbController;
            this.edAmount.DbFieldName = "AMOUNT";
            this.edAmount.LabelControl = this.lblAmount;
            this.edAmount.Location = new System.Drawing.Point(161, 99);
            this.edAmount.Name = "edAmount";
            this.edAmount.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edAmount.Size = new System.Drawing.Size(175, 20);
            this.edAmount.TabIndex = 6;
            // 
            // ManualTaxesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Manual Taxes";
            this.Name = "ManualTaxesForm";
            this.RelativeItemTypeName = "VatsForm";
            this.RibbonPageGroupName = "Sale items";
            this.RibbonPageName = "Sale items";
            this.Text = "Manual taxes definitions";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbMultiLanguageEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAmount.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
