namespace QUAVORIX.FrontEnd
{
	partial class CustomerFiscalInfoSearchForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblFiscalCode = new System.Windows.Forms.Label();
			this.edFiscalCode = new System.Windows.Forms.TextBox();
			this.btnFiscalCode = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.lblVATNumber = new System.Windows.Forms.Label();
			this.edVATNumber = new System.Windows.Forms.TextBox();
			this.btnVATNumber = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.btnOk = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.btnCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.btnCustomerName = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.edCustomerName = new System.Windows.Forms.TextBox();
			this.lblCustomerName = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTitle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTitle.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(12, 9);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(718, 51);
			this.lblTitle.TabIndex = 2;
			this.lblTitle.Text = "Enter search filters";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblFiscalCode
			// 
			this.lblFiscalCode.AutoSize = true;
			this.lblFiscalCode.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblFiscalCode.Location = new System.Drawing.Point(8, 106);
			this.lblFiscalCode.Name = "lblFiscalCode";
			this.lblFiscalCode.Size = new System.Drawing.Size(108, 22);
			this.lblFiscalCode.TabIndex = 3;
			this.lblFiscalCode.Text = "Fiscal code";
			// 
			// edFiscalCode
			// 
			this.edFiscalCode.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edFiscalCode.Location = new System.Drawing.Point(160, 103);
			this.edFiscalCode.Name = "edFiscalCode";
			this.edFiscalCode.Size = new System.Drawing.Size(518, 29);
			this.edFiscalCode.TabIndex = 4;
			// 
			// btnFiscalCode
			// 
			this.btnFiscalCode.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnFiscalCode.DisplaySkinCheckbox = false;
			this.btnFiscalCode.DoubleClickToClick = true;
			this.btnFiscalCode.DrawFocusRectangle = false;
			this.btnFiscalCode.DrawInvalid = false;
			this.btnFiscalCode.DrawPushed = false;
			this.btnFiscalCode.DrawShadow = false;
			this.btnFiscalCode.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnFiscalCode.ForcedParent = null;
			this.btnFiscalCode.Image = null;
			this.btnFiscalCode.InvertedColors = false;
			this.btnFiscalCode.Location = new System.Drawing.Point(680, 94);
			this.btnFiscalCode.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnFiscalCode.Name = "btnFiscalCode";
			this.btnFiscalCode.Size = new System.Drawing.Size(50, 50);
			this.btnFiscalCode.TabIndex = 5;
			this.btnFiscalCode.TabStop = false;
			this.btnFiscalCode.Text = "...";
			this.btnFiscalCode.UseVisualStyleBackColor = true;
			this.btnFiscalCode.Click += new System.EventHandler(this.btnFiscalCode_Click);
			// 
			// lblVATNumber
			// 
			this.lblVATNumber.AutoSize = true;
			this.lblVATNumber.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblVATNumber.Location = new System.Drawing.Point(8, 238);
			this.lblVATNumber.Name = "lblVATNumber";
			this.lblVATNumber.Size = new System.Drawing.Size(115, 22);
			this.lblVATNumber.TabIndex = 9;
			this.lblVATNumber.Text = "VAT number";
			// 
			// edVATNumber
			// 
			this.edVATNumber.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edVATNumber.Location = new System.Drawing.Point(160, 233);
			this.edVATNumber.Name = "edVATNumber";
			this.edVATNumber.Size = new System.Drawing.Size(518, 29);
			this.edVATNumber.TabIndex = 10;
			// 
			// btnVATNumber
			// 
			this.btnVATNumber.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnVATNumber.DisplaySkinCheckbox = false;
			this.btnVATNumber.DoubleClickToClick = true;
			this.btnVATNumber.DrawFocusRectangle = false;
			this.btnVATNumber.DrawInvalid = false;
			this.btnVATNumber.DrawPushed = false;
			this.btnVATNumber.DrawShadow = false;
			this.btnVATNumber.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnVATNumber.ForcedParent = null;
			this.btnVATNumber.Image = null;
			this.btnVATNumber.InvertedColors = false;
			this.btnVATNumber.Location = new System.Drawing.Point(680, 226);
			this.btnVATNumber.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnVATNumber.Name = "btnVATNumber";
			this.btnVATNumber.Size = new System.Drawing.Size(50, 50);
			this.btnVATNumber.TabIndex = 11;
			this.btnVATNumber.TabStop = false;
			this.btnVATNumber.Text = "...";
			this.btnVATNumber.UseVisualStyleBackColor = true;
			this.btnVATNumber.Click += new System.EventHandler(this.btnVATNumber_Click);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnOk.DisplaySkinCheckbox = false;
			this.btnOk.DoubleClickToClick = true;
			this.btnOk.DrawFocusRectangle = false;
			this.btnOk.DrawInvalid = false;
			this.btnOk.DrawPushed = false;
			this.btnOk.DrawShadow = false;
			this.btnOk.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOk.ForcedParent = null;
			this.btnOk.Image = null;
			this.btnOk.InvertedColors = false;
			this.btnOk.Location = new System.Drawing.Point(382, 295);
			this.btnOk.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(162, 51);
			this.btnOk.TabIndex = 0;
			this.btnOk.TabStop = false;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.DisplaySkinCheckbox = false;
			this.btnCancel.DoubleClickToClick = true;
			this.btnCancel.DrawFocusRectangle = false;
			this.btnCancel.DrawInvalid = false;
			this.btnCancel.DrawPushed = false;
			this.btnCancel.DrawShadow = false;
			this.btnCancel.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.ForcedParent = null;
			this.btnCancel.Image = null;
			this.btnCancel.InvertedColors = false;
			this.btnCancel.Location = new System.Drawing.Point(568, 295);
			this.btnCancel.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(162, 51);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnCustomerName
			// 
			this.btnCustomerName.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnCustomerName.DisplaySkinCheckbox = false;
			this.btnCustomerName.DoubleClickToClick = true;
			this.btnCustomerName.DrawFocusRectangle = false;
			this.btnCustomerName.DrawInvalid = false;
			this.btnCustomerName.DrawPushed = false;
			this.btnCustomerName.DrawShadow = false;
			this.btnCustomerName.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCustomerName.ForcedParent = null;
			this.btnCustomerName.Image = null;
			this.btnCustomerName.InvertedColors = false;
			this.btnCustomerName.Location = new System.Drawing.Point(680, 159);
			this.btnCustomerName.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnCustomerName.Name = "btnCustomerName";
			this.btnCustomerName.Size = new System.Drawing.Size(50, 50);
			this.btnCustomerName.TabIndex = 8;
			this.btnCustomerName.TabStop = false;
			this.btnCustomerName.Text = "...";
			this.btnCustomerName.UseVisualStyleBackColor = true;
			this.btnCustomerName.Click += new System.EventHandler(this.btnCustomerName_Click);
			// 
			// edCustomerName
			// 
			this.edCustomerName.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edCustomerName.Location = new System.Drawing.Point(160, 167);
			this.edCustomerName.Name = "edCustomerName";
			this.edCustomerName.Size = new System.Drawing.Size(518, 29);
			this.edCustomerName.TabIndex = 7;
			// 
			// lblCustomerName
			// 
			this.lblCustomerName.AutoSize = true;
			this.lblCustomerName.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCustomerName.Location = new System.Drawing.Point(8, 171);
			this.lblCustomerName.Name = "lblCustomerName";
			this.lblCustomerName.Size = new System.Drawing.Size(145, 22);
			this.lblCustomerName.TabIndex = 6;
			this.lblCustomerName.Text = "Customer name";
			// 
			// CustomerFiscalInfoSearchForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(742, 358);
			this.ControlBox = false;
			this.Controls.Add(this.btnCustomerName);
			this.Controls.Add(this.edCustomerName);
			this.Controls.Add(this.lblCustomerName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnVATNumber);
			this.Controls.Add(this.edVATNumber);
			this.Controls.Add(this.btnFiscalCode);
			this.Controls.Add(this.lblVATNumber);
			this.Controls.Add(this.edFiscalCode);
			this.Controls.Add(this.lblFiscalCode);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "CustomerFiscalInfoSearchForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.VisibleChanged += new System.EventHandler(this.CustomerExtendedSearchForm_VisibleChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblFiscalCode;
		private System.Windows.Forms.TextBox edFiscalCode;
		private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnFiscalCode;
		private System.Windows.Forms.Label lblVATNumber;
		private System.Windows.Forms.TextBox edVATNumber;
		private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnVATNumber;
		private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnOk;
		private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnCancel;
		private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnCustomerName;
		private System.Windows.Forms.TextBox edCustomerName;
		private System.Windows.Forms.Label lblCustomerName;
	}
}
