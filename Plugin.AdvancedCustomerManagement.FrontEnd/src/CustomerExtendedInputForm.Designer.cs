namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
    partial class CustomerExtendedInputForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbAdditionalInfo = new System.Windows.Forms.TabPage();
            this.lblAnniversary = new System.Windows.Forms.Label();
            this.btnEnterFax = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblFax = new System.Windows.Forms.Label();
            this.tbFax = new System.Windows.Forms.TextBox();
            this.btnEnterPhone = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblPhone = new System.Windows.Forms.Label();
            this.tbPhone = new System.Windows.Forms.TextBox();
            this.btnEnterC_O = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblC_O = new System.Windows.Forms.Label();
            this.tbC_O = new System.Windows.Forms.TextBox();
            this.btnEnterTitle = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.btnAnniversaryDay = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnAnniversaryMonth = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnAnniversaryYear = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.txtAnniversaryDay = new System.Windows.Forms.TextBox();
            this.lblAnniversaryDay = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.txtAnniversaryMonth = new System.Windows.Forms.TextBox();
            this.lblAnniversaryMonth = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.txtAnniversaryYear = new System.Windows.Forms.TextBox();
            this.lblAnniversaryYear = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.btnEnterEmail = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblEmail = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.btnEnterCardNumberOverriden = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tabCounts.SuspendLayout();
            this.tabMainInfo.SuspendLayout();
            this.tabAddress.SuspendLayout();
            this.tbAdditionalInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCounts
            // 
            this.tabCounts.Controls.Add(this.tbAdditionalInfo);
            this.tabCounts.Controls.SetChildIndex(this.tabAdditionalCardNum, 0);
            this.tabCounts.Controls.SetChildIndex(this.tabMainInfo, 0);
            this.tabCounts.Controls.SetChildIndex(this.tbAdditionalInfo, 0);
            this.tabCounts.Controls.SetChildIndex(this.tabAddress, 0);
            // 
            // tabMainInfo
            // 
            this.tabMainInfo.Controls.Add(this.btnEnterCardNumberOverriden);
            this.tabMainInfo.Controls.SetChildIndex(this.btnEnterCardNumber, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.btnEnterName, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.tbName, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.tbCardNumber, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.tbPayment, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.btnPaymentUp, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.btnPaymentDown, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.tbPricelevel, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.btnPricelevelUp, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.btnPricelevelDown, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.btnAutoCardNumber, 0);
            this.tabMainInfo.Controls.SetChildIndex(this.btnEnterCardNumberOverriden, 0);
            // 
            // tbCardNumber
            // 
            this.tbCardNumber.Size = new System.Drawing.Size(332, 43);
            // 
            // btnEnterCardNumber
            // 
            this.btnEnterCardNumber.Enabled = false;
            this.btnEnterCardNumber.Location = new System.Drawing.Point(573, 16);
            this.btnEnterCardNumber.Size = new System.Drawing.Size(30, 31);
            // 
            // tbAdditionalInfo
            // 
            this.tbAdditionalInfo.Controls.Add(this.lblAnniversary);
            this.tbAdditionalInfo.Controls.Add(this.btnEnterFax);
            this.tbAdditionalInfo.Controls.Add(this.lblFax);
            this.tbAdditionalInfo.Controls.Add(this.tbFax);
            this.tbAdditionalInfo.Controls.Add(this.btnEnterPhone);
            this.tbAdditionalInfo.Controls.Add(this.lblPhone);
            this.tbAdditionalInfo.Controls.Add(this.tbPhone);
            this.tbAdditionalInfo.Controls.Add(this.btnEnterC_O);
            this.tbAdditionalInfo.Controls.Add(this.lblC_O);
            this.tbAdditionalInfo.Controls.Add(this.tbC_O);
            this.tbAdditionalInfo.Controls.Add(this.btnEnterTitle);
            this.tbAdditionalInfo.Controls.Add(this.lblTitle);
            this.tbAdditionalInfo.Controls.Add(this.tbTitle);
            this.tbAdditionalInfo.Controls.Add(this.btnAnniversaryDay);
            this.tbAdditionalInfo.Controls.Add(this.btnAnniversaryMonth);
            this.tbAdditionalInfo.Controls.Add(this.btnAnniversaryYear);
            this.tbAdditionalInfo.Controls.Add(this.txtAnniversaryDay);
            this.tbAdditionalInfo.Controls.Add(this.lblAnniversaryDay);
            this.tbAdditionalInfo.Controls.Add(this.txtAnniversaryMonth);
            this.tbAdditionalInfo.Controls.Add(this.lblAnniversaryMonth);
            this.tbAdditionalInfo.Controls.Add(this.txtAnniversaryYear);
            this.tbAdditionalInfo.Controls.Add(this.lblAnniversaryYear);
            this.tbAdditionalInfo.Controls.Add(this.btnEnterEmail);
            this.tbAdditionalInfo.Controls.Add(this.lblEmail);
            this.tbAdditionalInfo.Controls.Add(this.tbEmail);
            this.tbAdditionalInfo.Location = new System.Drawing.Point(4, 49);
            this.tbAdditionalInfo.Name = "tbAdditionalInfo";
            this.tbAdditionalInfo.Size = new System.Drawing.Size(760, 452);
            this.tbAdditionalInfo.TabIndex = 3;
            this.tbAdditionalInfo.Text = "Additional Info";
            // 
            // lblAnniversary
            // 
            this.lblAnniversary.Location = new System.Drawing.Point(8, 326);
            this.lblAnniversary.Name = "lblAnniversary";
            this.lblAnniversary.Size = new System.Drawing.Size(192, 23);
            this.lblAnniversary.TabIndex = 50;
            this.lblAnniversary.Text = "Anniversary";
            // 
            // btnEnterFax
            // 
            this.btnEnterFax.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnEnterFax.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterFax.DisplaySkinCheckbox = false;
            this.btnEnterFax.DoubleClickToClick = true;
            this.btnEnterFax.DrawFocusRectangle = false;
            this.btnEnterFax.DrawInvalid = false;
            this.btnEnterFax.DrawPushed = false;
            this.btnEnterFax.DrawShadow = false;
            this.btnEnterFax.ForcedParent = null;
            this.btnEnterFax.Image = null;
            this.btnEnterFax.InvertedColors = false;
            this.btnEnterFax.Location = new System.Drawing.Point(696, 196);
            this.btnEnterFax.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterFax.Name = "btnEnterFax";
            this.btnEnterFax.Size = new System.Drawing.Size(56, 40);
            this.btnEnterFax.TabIndex = 49;
            this.btnEnterFax.TabStop = false;
            this.btnEnterFax.Text = "...";
            this.btnEnterFax.Click += new System.EventHandler(this.btnEnterFax_Click);
            // 
            // lblFax
            // 
            this.lblFax.Location = new System.Drawing.Point(8, 204);
            this.lblFax.Name = "lblFax";
            this.lblFax.Size = new System.Drawing.Size(192, 23);
            this.lblFax.TabIndex = 47;
            this.lblFax.Text = "Fax";
            // 
            // tbFax
            // 
            this.tbFax.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbFax.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbFax.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbFax.Location = new System.Drawing.Point(208, 196);
            this.tbFax.MaxLength = 20;
            this.tbFax.Name = "tbFax";
            this.tbFax.Size = new System.Drawing.Size(480, 43);
            this.tbFax.TabIndex = 48;
            // 
            // btnEnterPhone
            // 
            this.btnEnterPhone.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnEnterPhone.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterPhone.DisplaySkinCheckbox = false;
            this.btnEnterPhone.DoubleClickToClick = true;
            this.btnEnterPhone.DrawFocusRectangle = false;
            this.btnEnterPhone.DrawInvalid = false;
            this.btnEnterPhone.DrawPushed = false;
            this.btnEnterPhone.DrawShadow = false;
            this.btnEnterPhone.ForcedParent = null;
            this.btnEnterPhone.Image = null;
            this.btnEnterPhone.InvertedColors = false;
            this.btnEnterPhone.Location = new System.Drawing.Point(696, 135);
            this.btnEnterPhone.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterPhone.Name = "btnEnterPhone";
            this.btnEnterPhone.Size = new System.Drawing.Size(56, 40);
            this.btnEnterPhone.TabIndex = 46;
            this.btnEnterPhone.TabStop = false;
            this.btnEnterPhone.Text = "...";
            this.btnEnterPhone.Click += new System.EventHandler(this.btnEnterPhone_Click);
            // 
            // lblPhone
            // 
            this.lblPhone.Location = new System.Drawing.Point(8, 143);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(192, 23);
            this.lblPhone.TabIndex = 44;
            this.lblPhone.Text = "Phone";
            // 
            // tbPhone
            // 
            this.tbPhone.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbPhone.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbPhone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbPhone.Location = new System.Drawing.Point(208, 135);
            this.tbPhone.MaxLength = 20;
            this.tbPhone.Name = "tbPhone";
            this.tbPhone.Size = new System.Drawing.Size(480, 43);
            this.tbPhone.TabIndex = 45;
            // 
            // btnEnterC_O
            // 
            this.btnEnterC_O.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnEnterC_O.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterC_O.DisplaySkinCheckbox = false;
            this.btnEnterC_O.DoubleClickToClick = true;
            this.btnEnterC_O.DrawFocusRectangle = false;
            this.btnEnterC_O.DrawInvalid = false;
            this.btnEnterC_O.DrawPushed = false;
            this.btnEnterC_O.DrawShadow = false;
            this.btnEnterC_O.ForcedParent = null;
            this.btnEnterC_O.Image = null;
            this.btnEnterC_O.InvertedColors = false;
            this.btnEnterC_O.Location = new System.Drawing.Point(696, 76);
            this.btnEnterC_O.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterC_O.Name = "btnEnterC_O";
            this.btnEnterC_O.Size = new System.Drawing.Size(56, 40);
            this.btnEnterC_O.TabIndex = 43;
            this.btnEnterC_O.TabStop = false;
            this.btnEnterC_O.Text = "...";
            this.btnEnterC_O.Click += new System.EventHandler(this.btnEnterC_O_Click);
            // 
            // lblC_O
            // 
            this.lblC_O.Location = new System.Drawing.Point(8, 84);
            this.lblC_O.Name = "lblC_O";
            this.lblC_O.Size = new System.Drawing.Size(192, 23);
            this.lblC_O.TabIndex = 41;
            this.lblC_O.Text = "C/O";
            // 
            // tbC_O
            // 
            this.tbC_O.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbC_O.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbC_O.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbC_O.Location = new System.Drawing.Point(208, 76);
            this.tbC_O.MaxLength = 40;
            this.tbC_O.Name = "tbC_O";
            this.tbC_O.Size = new System.Drawing.Size(480, 43);
            this.tbC_O.TabIndex = 42;
            // 
            // btnEnterTitle
            // 
            this.btnEnterTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnEnterTitle.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterTitle.DisplaySkinCheckbox = false;
            this.btnEnterTitle.DoubleClickToClick = true;
            this.btnEnterTitle.DrawFocusRectangle = false;
            this.btnEnterTitle.DrawInvalid = false;
            this.btnEnterTitle.DrawPushed = false;
            this.btnEnterTitle.DrawShadow = false;
            this.btnEnterTitle.ForcedParent = null;
            this.btnEnterTitle.Image = null;
            this.btnEnterTitle.InvertedColors = false;
            this.btnEnterTitle.Location = new System.Drawing.Point(696, 17);
            this.btnEnterTitle.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterTitle.Name = "btnEnterTitle";
            this.btnEnterTitle.Size = new System.Drawing.Size(56, 40);
            this.btnEnterTitle.TabIndex = 40;
            this.btnEnterTitle.TabStop = false;
            this.btnEnterTitle.Text = "...";
            this.btnEnterTitle.Click += new System.EventHandler(this.btnEnterTitle_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(8, 25);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(192, 23);
            this.lblTitle.TabIndex = 38;
            this.lblTitle.Text = "Title";
            // 
            // tbTitle
            // 
            this.tbTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbTitle.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbTitle.Location = new System.Drawing.Point(208, 17);
            this.tbTitle.MaxLength = 10;
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(480, 43);
            this.tbTitle.TabIndex = 39;
            // 
            // btnAnniversaryDay
            // 
            this.btnAnniversaryDay.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAnniversaryDay.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAnniversaryDay.DisplaySkinCheckbox = false;
            this.btnAnniversaryDay.DoubleClickToClick = true;
            this.btnAnniversaryDay.DrawFocusRectangle = false;
            this.btnAnniversaryDay.DrawInvalid = false;
            this.btnAnniversaryDay.DrawPushed = false;
            this.btnAnniversaryDay.DrawShadow = false;
            this.btnAnniversaryDay.ForcedParent = null;
            this.btnAnniversaryDay.Image = null;
            this.btnAnniversaryDay.InvertedColors = false;
            this.btnAnniversaryDay.Location = new System.Drawing.Point(305, 318);
            this.btnAnniversaryDay.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAnniversaryDay.Name = "btnAnniversaryDay";
            this.btnAnniversaryDay.Size = new System.Drawing.Size(56, 40);
            this.btnAnniversaryDay.TabIndex = 37;
            this.btnAnniversaryDay.TabStop = false;
            this.btnAnniversaryDay.Text = "...";
            this.btnAnniversaryDay.Click += new System.EventHandler(this.btnAnniversaryDay_Click);
            // 
            // btnAnniversaryMonth
            // 
            this.btnAnniversaryMonth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAnniversaryMonth.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAnniversaryMonth.DisplaySkinCheckbox = false;
            this.btnAnniversaryMonth.DoubleClickToClick = true;
            this.btnAnniversaryMonth.DrawFocusRectangle = false;
            this.btnAnniversaryMonth.DrawInvalid = false;
            this.btnAnniversaryMonth.DrawPushed = false;
            this.btnAnniversaryMonth.DrawShadow = false;
            this.btnAnniversaryMonth.ForcedParent = null;
            this.btnAnniversaryMonth.Image = null;
            this.btnAnniversaryMonth.InvertedColors = false;
            this.btnAnniversaryMonth.Location = new System.Drawing.Point(492, 321);
            this.btnAnniversaryMonth.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAnniversaryMonth.Name = "btnAnniversaryMonth";
            this.btnAnniversaryMonth.Size = new System.Drawing.Size(56, 40);
            this.btnAnniversaryMonth.TabIndex = 37;
            this.btnAnniversaryMonth.TabStop = false;
            this.btnAnniversaryMonth.Text = "...";
            this.btnAnniversaryMonth.Click += new System.EventHandler(this.btnAnniversaryMonth_Click);
            // 
            // btnAnniversaryYear
            // 
            this.btnAnniversaryYear.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAnniversaryYear.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAnniversaryYear.DisplaySkinCheckbox = false;
            this.btnAnniversaryYear.DoubleClickToClick = true;
            this.btnAnniversaryYear.DrawFocusRectangle = false;
            this.btnAnniversaryYear.DrawInvalid = false;
            this.btnAnniversaryYear.DrawPushed = false;
            this.btnAnniversaryYear.DrawShadow = false;
            this.btnAnniversaryYear.ForcedParent = null;
            this.btnAnniversaryYear.Image = null;
            this.btnAnniversaryYear.InvertedColors = false;
            this.btnAnniversaryYear.Location = new System.Drawing.Point(696, 319);
            this.btnAnniversaryYear.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAnniversaryYear.Name = "btnAnniversaryYear";
            this.btnAnniversaryYear.Size = new System.Drawing.Size(56, 40);
            this.btnAnniversaryYear.TabIndex = 37;
            this.btnAnniversaryYear.TabStop = false;
            this.btnAnniversaryYear.Text = "...";
            this.btnAnniversaryYear.Click += new System.EventHandler(this.btnAnniversaryYear_Click);
            // 
            // txtAnniversaryDay
            // 
            this.txtAnniversaryDay.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtAnniversaryDay.Location = new System.Drawing.Point(267, 323);
            this.txtAnniversaryDay.MaxLength = 2;
            this.txtAnniversaryDay.Name = "txtAnniversaryDay";
            this.txtAnniversaryDay.Size = new System.Drawing.Size(32, 33);
            this.txtAnniversaryDay.TabIndex = 34;
            this.txtAnniversaryDay.Validating += new System.ComponentModel.CancelEventHandler(this.txtAnniversaryDay_Validating);
            // 
            // lblAnniversaryDay
            // 
            this.lblAnniversaryDay.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnniversaryDay.Location = new System.Drawing.Point(204, 327);
            this.lblAnniversaryDay.Name = "lblAnniversaryDay";
            this.lblAnniversaryDay.Size = new System.Drawing.Size(45, 24);
            this.lblAnniversaryDay.TabIndex = 36;
            this.lblAnniversaryDay.Text = "Day";
            // 
            // txtAnniversaryMonth
            // 
            this.txtAnniversaryMonth.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtAnniversaryMonth.Location = new System.Drawing.Point(453, 326);
            this.txtAnniversaryMonth.MaxLength = 2;
            this.txtAnniversaryMonth.Name = "txtAnniversaryMonth";
            this.txtAnniversaryMonth.Size = new System.Drawing.Size(32, 33);
            this.txtAnniversaryMonth.TabIndex = 31;
            this.txtAnniversaryMonth.Validating += new System.ComponentModel.CancelEventHandler(this.txtAnniversaryMonth_Validating);
            // 
            // lblAnniversaryMonth
            // 
            this.lblAnniversaryMonth.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnniversaryMonth.Location = new System.Drawing.Point(368, 327);
            this.lblAnniversaryMonth.Name = "lblAnniversaryMonth";
            this.lblAnniversaryMonth.Size = new System.Drawing.Size(68, 24);
            this.lblAnniversaryMonth.TabIndex = 33;
            this.lblAnniversaryMonth.Text = "Month";
            // 
            // txtAnniversaryYear
            // 
            this.txtAnniversaryYear.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtAnniversaryYear.Location = new System.Drawing.Point(628, 324);
            this.txtAnniversaryYear.MaxLength = 4;
            this.txtAnniversaryYear.Name = "txtAnniversaryYear";
            this.txtAnniversaryYear.Size = new System.Drawing.Size(62, 33);
            this.txtAnniversaryYear.TabIndex = 28;
            this.txtAnniversaryYear.Validating += new System.ComponentModel.CancelEventHandler(this.txtAnniversaryYear_Validating);
            // 
            // lblAnniversaryYear
            // 
            this.lblAnniversaryYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnniversaryYear.Location = new System.Drawing.Point(554, 325);
            this.lblAnniversaryYear.Name = "lblAnniversaryYear";
            this.lblAnniversaryYear.Size = new System.Drawing.Size(53, 24);
            this.lblAnniversaryYear.TabIndex = 30;
            this.lblAnniversaryYear.Text = "Year";
            // 
            // btnEnterEmail
            // 
            this.btnEnterEmail.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnEnterEmail.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterEmail.DisplaySkinCheckbox = false;
            this.btnEnterEmail.DoubleClickToClick = true;
            this.btnEnterEmail.DrawFocusRectangle = false;
            this.btnEnterEmail.DrawInvalid = false;
            this.btnEnterEmail.DrawPushed = false;
            this.btnEnterEmail.DrawShadow = false;
            this.btnEnterEmail.ForcedParent = null;
            this.btnEnterEmail.Image = null;
            this.btnEnterEmail.InvertedColors = false;
            this.btnEnterEmail.Location = new System.Drawing.Point(696, 256);
            this.btnEnterEmail.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterEmail.Name = "btnEnterEmail";
            this.btnEnterEmail.Size = new System.Drawing.Size(56, 40);
            this.btnEnterEmail.TabIndex = 10;
            this.btnEnterEmail.TabStop = false;
            this.btnEnterEmail.Text = "...";
            this.btnEnterEmail.Click += new System.EventHandler(this.btnEnterEmail_Click);
            // 
            // lblEmail
            // 
            this.lblEmail.Location = new System.Drawing.Point(8, 264);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(192, 23);
            this.lblEmail.TabIndex = 8;
            this.lblEmail.Text = "E-mail";
            // 
            // tbEmail
            // 
            this.tbEmail.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbEmail.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbEmail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbEmail.Location = new System.Drawing.Point(208, 256);
            this.tbEmail.MaxLength = 40;
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(480, 43);
            this.tbEmail.TabIndex = 9;
            // 
            // btnEnterCardNumberOverriden
            // 
            this.btnEnterCardNumberOverriden.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnEnterCardNumberOverriden.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterCardNumberOverriden.DisplaySkinCheckbox = false;
            this.btnEnterCardNumberOverriden.DoubleClickToClick = true;
            this.btnEnterCardNumberOverriden.DrawFocusRectangle = false;
            this.btnEnterCardNumberOverriden.DrawInvalid = false;
            this.btnEnterCardNumberOverriden.DrawPushed = false;
            this.btnEnterCardNumberOverriden.DrawShadow = false;
            this.btnEnterCardNumberOverriden.ForcedParent = null;
            this.btnEnterCardNumberOverriden.Image = null;
            this.btnEnterCardNumberOverriden.InvertedColors = false;
            this.btnEnterCardNumberOverriden.Location = new System.Drawing.Point(547, 8);
            this.btnEnterCardNumberOverriden.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterCardNumberOverriden.Name = "btnEnterCardNumberOverriden";
            this.btnEnterCardNumberOverriden.Size = new System.Drawing.Size(56, 40);
            this.btnEnterCardNumberOverriden.TabIndex = 41;
            this.btnEnterCardNumberOverriden.TabStop = false;
            this.btnEnterCardNumberOverriden.Text = "...";
            this.btnEnterCardNumberOverriden.Click += new System.EventHandler(this.btnEnterCardNumberOverriden_Click);
            // 
            // CustomerExtendedInputForm
            // 
            this.ClientSize = new System.Drawing.Size(776, 670);
            this.Name = "CustomerExtendedInputForm";
            this.Text = "CustomerExtendedInputForm";
            this.tabCounts.ResumeLayout(false);
            this.tabMainInfo.ResumeLayout(false);
            this.tabMainInfo.PerformLayout();
            this.tabAddress.ResumeLayout(false);
            this.tabAddress.PerformLayout();
            this.tbAdditionalInfo.ResumeLayout(false);
            this.tbAdditionalInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabPage tbAdditionalInfo;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterEmail;
        private System.Windows.Forms.Label lblEmail;
        protected System.Windows.Forms.TextBox tbEmail;
        internal System.Windows.Forms.TextBox txtAnniversaryDay;
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblAnniversaryDay;
        internal System.Windows.Forms.TextBox txtAnniversaryMonth;
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblAnniversaryMonth;
        internal System.Windows.Forms.TextBox txtAnniversaryYear;
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblAnniversaryYear;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnAnniversaryDay;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnAnniversaryMonth;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnAnniversaryYear;
        private System.Windows.Forms.Label lblAnniversary;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterFax;
        private System.Windows.Forms.Label lblFax;
        protected System.Windows.Forms.TextBox tbFax;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterPhone;
        private System.Windows.Forms.Label lblPhone;
        protected System.Windows.Forms.TextBox tbPhone;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterC_O;
        private System.Windows.Forms.Label lblC_O;
        protected System.Windows.Forms.TextBox tbC_O;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterTitle;
        private System.Windows.Forms.Label lblTitle;
        protected System.Windows.Forms.TextBox tbTitle;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterCardNumberOverriden;
    }
}
