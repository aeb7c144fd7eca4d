namespace Plugin.Alleria.Admin.Forms
{
    partial class CustomersCustomizationForm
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
            tabControl = new DevExpress.XtraTab.XtraTabControl();
            tabAlleria = new DevExpress.XtraTab.XtraTabPage();
            chkIsLoyalty = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            tabAlleria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkIsLoyalty.Properties).BeginInit();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(tabControl);
            pnlControls.Size = new System.Drawing.Size(674, 561);
            // 
            // tabControl
            // 
            tabControl.Location = new System.Drawing.Point(5, 5);
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = tabAlleria;
            tabControl.Size = new System.Drawing.Size(676, 551);
            tabControl.TabIndex = 2;
            tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tabAlleria });
            // 
            // tabAlleria
            // 
            tabAlleria.Controls.Add(chkIsLoyalty);
            tabAlleria.Name = "tabAlleria";
            tabAlleria.Size = new System.Drawing.Size(674, 526);
            tabAlleria.Text = "Alleria";
            // 
            // chkIsLoyalty
            // 
            chkIsLoyalty.DbController = dbController;
            chkIsLoyalty.DbFieldName = "IS_LOYALTY";
            chkIsLoyalty.Location = new System.Drawing.Point(12, 13);
            chkIsLoyalty.Name = "chkIsLoyalty";
            chkIsLoyalty.Properties.Caption = "Is loyalty";
            chkIsLoyalty.Size = new System.Drawing.Size(140, 20);
            chkIsLoyalty.TabIndex = 4117;
            // 
            // CustomersCustomizationForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(884, 561);
            Name = "CustomersCustomizationForm";
            Text = "CustomerCustomizationForm";
            ((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            tabAlleria.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)chkIsLoyalty.Properties).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabAlleria;
        private QUAVORIX.Admin.Components.DbCheckEdit chkIsLoyalty;
    }
}
