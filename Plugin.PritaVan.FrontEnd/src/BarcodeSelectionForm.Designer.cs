namespace Plugin.PritaVan.FrontEnd
{
    partial class BarcodeSelectionForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pblBarcodeList = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.lblCustomerText = new System.Windows.Forms.Label();
            this.lblCustomerName = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnOK = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.SuspendLayout();
            // 
            // pblBarcodeList
            // 
            this.pblBarcodeList.AutomaticScrollHandling = false;
            this.pblBarcodeList.BackColor = System.Drawing.SystemColors.Window;
            this.pblBarcodeList.ButtonsColor = System.Drawing.SystemColors.Control;
            this.pblBarcodeList.ButtonsOnLeft = false;
            this.pblBarcodeList.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.pblBarcodeList.DefaultListBackColor = System.Drawing.Color.White;
            this.pblBarcodeList.DisableAlternateColors = false;
            this.pblBarcodeList.DisplaySkinCheckbox = false;
            this.pblBarcodeList.DrawInvalid = false;
            this.pblBarcodeList.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pblBarcodeList.Header = null;
            this.pblBarcodeList.ItemHeightPercent = 130F;
            this.pblBarcodeList.Location = new System.Drawing.Point(12, 92);
            this.pblBarcodeList.MinimumSize = new System.Drawing.Size(50, 40);
            this.pblBarcodeList.MultiSelect = false;
            this.pblBarcodeList.Name = "pblBarcodeList";
            this.pblBarcodeList.ScrollButtonsPercentWidth = 10;
            this.pblBarcodeList.ShowCloseButton = false;
            this.pblBarcodeList.ShowLoadingIcon = false;
            this.pblBarcodeList.ShowOfflineIcon = false;
            this.pblBarcodeList.ShowP2POfflineIcon = null;
            this.pblBarcodeList.ShowPrintButton = false;
            this.pblBarcodeList.ShowSelectAllButton = false;
            this.pblBarcodeList.ShowStatusPanel = false;
            this.pblBarcodeList.ShowTrainingBackground = false;
            this.pblBarcodeList.Size = new System.Drawing.Size(676, 343);
            this.pblBarcodeList.TabIndex = 0;
            // 
            // lblCustomerText
            // 
            this.lblCustomerText.AutoSize = true;
            this.lblCustomerText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomerText.Location = new System.Drawing.Point(13, 59);
            this.lblCustomerText.Name = "lblCustomerText";
            this.lblCustomerText.Size = new System.Drawing.Size(86, 20);
            this.lblCustomerText.TabIndex = 1;
            this.lblCustomerText.Text = "Customer :";
            // 
            // lblCustomerName
            // 
            this.lblCustomerName.AutoSize = true;
            this.lblCustomerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomerName.Location = new System.Drawing.Point(105, 59);
            this.lblCustomerName.Name = "lblCustomerName";
            this.lblCustomerName.Size = new System.Drawing.Size(178, 20);
            this.lblCustomerName.TabIndex = 2;
            this.lblCustomerName.Text = "[CUSTOMER_NAME]";
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(676, 40);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "Sélection d\'un barcode client";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DisplaySkinCheckbox = false;
            this.btnCancel.DoubleClickToClick = true;
            this.btnCancel.DrawFocusRectangle = false;
            this.btnCancel.DrawInvalid = false;
            this.btnCancel.DrawPushed = false;
            this.btnCancel.DrawShadow = false;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForcedParent = null;
            this.btnCancel.Image = null;
            this.btnCancel.InvertedColors = false;
            this.btnCancel.Location = new System.Drawing.Point(12, 448);
            this.btnCancel.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 40);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOK.DisplaySkinCheckbox = false;
            this.btnOK.DoubleClickToClick = true;
            this.btnOK.DrawFocusRectangle = false;
            this.btnOK.DrawInvalid = false;
            this.btnOK.DrawPushed = false;
            this.btnOK.DrawShadow = false;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.ForcedParent = null;
            this.btnOK.Image = null;
            this.btnOK.InvertedColors = false;
            this.btnOK.Location = new System.Drawing.Point(588, 448);
            this.btnOK.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 40);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // BarcodeSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblCustomerName);
            this.Controls.Add(this.lblCustomerText);
            this.Controls.Add(this.pblBarcodeList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BarcodeSelectionForm";
            this.Text = "BarcodeSelectionForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox pblBarcodeList;
        private System.Windows.Forms.Label lblCustomerText;
        private System.Windows.Forms.Label lblCustomerName;
        private System.Windows.Forms.Label lblTitle;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnCancel;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnOK;
    }
}
