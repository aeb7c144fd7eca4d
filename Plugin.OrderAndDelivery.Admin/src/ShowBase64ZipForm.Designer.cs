namespace Plugin.OrderAndDelivery.Admin
{
    partial class ShowBase64ZipForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowBase64ZipForm));
            this.rbXml = new System.Windows.Forms.RichTextBox();
            this.lblBase64Zip = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnTranslate = new DevExpress.XtraEditors.SimpleButton();
            this.edBase64Zip = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edBase64Zip.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.edBase64Zip);
            this.pnlControls.Controls.Add(this.btnTranslate);
            this.pnlControls.Controls.Add(this.lblBase64Zip);
            this.pnlControls.Controls.Add(this.rbXml);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(960, 593);
            // 
            // rbXml
            // 
            this.dbController.DbPrimaryKeyFieldName = "";
            this.rbXml.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbXml.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbXml.Location = new System.Drawing.Point(23, 87);
            this.rbXml.Name = "rbXml";
            this.rbXml.Size = new System.Drawing.Size(912, 482);
            this.rbXml.TabIndex = 10;
            this.rbXml.Text = "";
            this.rbXml.WordWrap = false;
            // 
            // lblBase64Zip
            // 
            this.lblBase64Zip.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBase64Zip.Appearance.Options.UseBackColor = true;
            this.lblBase64Zip.Appearance.Options.UseTextOptions = true;
            this.lblBase64Zip.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBase64Zip.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBase64Zip.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblBase64Zip.Location = new System.Drawing.Point(20, 7);
            this.lblBase64Zip.Name = "lblBase64Zip";
            this.lblBase64Zip.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBase64Zip.Size = new System.Drawing.Size(104, 26);
            this.lblBase64Zip.TabIndex = 54;
            this.lblBase64Zip.Text = "Base64Zip String";
            this.lblBase64Zip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnTranslate
            // 
            this.btnTranslate.Location = new System.Drawing.Point(130, 42);
            this.btnTranslate.Name = "btnTranslate";
            this.btnTranslate.Size = new System.Drawing.Size(135, 33);
            this.btnTranslate.TabIndex = 2;
            this.btnTranslate.Text = "Translate";
            this.btnTranslate.Click += new System.EventHandler(this.btnTranslate_Click);
            // 
            // edBase64Zip
            // 
            this.edBase64Zip.Location = new System.Drawing.Point(130, 10);
            this.edBase64Zip.Name = "edBase64Zip";
            this.edBase64Zip.Size = new System.Drawing.Size(805, 20);
            this.edBase64Zip.TabIndex = 1;
            // 
            // ShowBase64ZipForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(960, 593);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.EnableToolbarUndo = false;
            this.HideSearchGrid = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Show Base64Zip";
            this.Name = "ShowBase64ZipForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Utilities";
            this.RibbonPageName = "Order And Delivery";
            this.Text = "Show Base64 Zip";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edBase64Zip.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.RichTextBox rbXml;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblBase64Zip;
        private DevExpress.XtraEditors.SimpleButton btnTranslate;
        private DevExpress.XtraEditors.TextEdit edBase64Zip;
    }
}
