namespace QUAVORIX.FrontEnd.UserInterface
{
    partial class DrawerCurrencyDetailsForm
    {
        private System.Windows.Forms.Label lblMessage;
        private Interfaces.PosLabel lblTotal;
        private Controls.PosButton2 btnResetPage;
        private Controls.PosButton2 btnClose;
        private System.Windows.Forms.TabPage tabCurrencies;
        private Controls.PosListBox lbDetails;
        private System.Windows.Forms.TabControl tabDetails;
        private Controls.PosButton2 btnSavePrint;

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnSavePrint = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnResetPage = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblTotal = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.btnClose = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tabCurrencies = new System.Windows.Forms.TabPage();
            this.lbDetails = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.tabDetails = new System.Windows.Forms.TabControl();
            this.tabCurrencies.SuspendLayout();
            this.tabDetails.SuspendLayout();
            this.SuspendLayout();
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(8, 8);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(531, 40);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Currency Details - ";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSavePrint
            // 
            this.btnSavePrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSavePrint.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSavePrint.DrawInvalid = false;
            this.btnSavePrint.DrawPushed = false;
            this.btnSavePrint.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSavePrint.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSavePrint.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Center;
            this.btnSavePrint.Location = new System.Drawing.Point(206, 534);
            this.btnSavePrint.Name = "btnSavePrint";
            this.btnSavePrint.Size = new System.Drawing.Size(104, 56);
            this.btnSavePrint.TabIndex = 0;
            this.btnSavePrint.TabStop = false;
            this.btnSavePrint.Text = "Save / Print";
            this.btnSavePrint.Click += new System.EventHandler(this.btnSavePrint_Click);
            // 
            // btnResetPage
            // 
            this.btnResetPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetPage.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnResetPage.DrawInvalid = false;
            this.btnResetPage.DrawPushed = false;
            this.btnResetPage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnResetPage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnResetPage.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Center;
            this.btnResetPage.Location = new System.Drawing.Point(430, 534);
            this.btnResetPage.Name = "btnResetPage";
            this.btnResetPage.Size = new System.Drawing.Size(104, 56);
            this.btnResetPage.TabIndex = 10;
            this.btnResetPage.TabStop = false;
            this.btnResetPage.Text = "Reset Page";
            this.btnResetPage.Click += new System.EventHandler(this.btnResetPage_Click);
            // 
            // lblTotal
            // 
            this.lblTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotal.BackColor = System.Drawing.Color.White;
            this.lblTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTotal.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.ForeColor = System.Drawing.Color.Black;
            this.lblTotal.Location = new System.Drawing.Point(14, 538);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(162, 40);
            this.lblTotal.TabIndex = 7;
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.DrawInvalid = false;
            this.btnClose.DrawPushed = false;
            this.btnClose.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Center;
            this.btnClose.Location = new System.Drawing.Point(318, 534);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(104, 56);
            this.btnClose.TabIndex = 9;
            this.btnClose.TabStop = false;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // tabCurrencies
            // 
            this.tabCurrencies.Controls.Add(this.lbDetails);
            this.tabCurrencies.Location = new System.Drawing.Point(4, 49);
            this.tabCurrencies.Name = "tabCurrencies";
            this.tabCurrencies.Size = new System.Drawing.Size(519, 419);
            this.tabCurrencies.TabIndex = 1;
            this.tabCurrencies.Text = "Currencies";
            this.tabCurrencies.BackColor = System.Drawing.Color.Aqua;
            // 
            // lbDetails
            // 
            this.lbDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDetails.AutomaticScrollHandling = true;
            this.lbDetails.BackColor = System.Drawing.SystemColors.Window;
            this.lbDetails.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbDetails.ButtonsOnLeft = false;
            this.lbDetails.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbDetails.DefaultListBackColor = System.Drawing.Color.White;
            this.lbDetails.DisableAlternateColors = false;
            this.lbDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbDetails.DrawInvalid = false;
            this.lbDetails.Header = null;
            this.lbDetails.ItemHeightPercent = 130F;
            this.lbDetails.Location = new System.Drawing.Point(0, 0);
            this.lbDetails.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbDetails.MultiSelect = false;
            this.lbDetails.Name = "lbDetails";
            this.lbDetails.ScrollButtonsPercentWidth = 7;
            this.lbDetails.ShowCloseButton = false;
            this.lbDetails.ShowPrintButton = false;
            this.lbDetails.ShowSelectAllButton = false;
            this.lbDetails.ShowTrainingBackground = false;
            this.lbDetails.Size = new System.Drawing.Size(519, 419);
            this.lbDetails.TabIndex = 3;
            this.lbDetails.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbCurrencies_ListClick);
            // 
            // tabDetails
            // 
            this.tabDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabDetails.Location = new System.Drawing.Point(8, 56);
            this.tabDetails.Size = new System.Drawing.Size(527, 472);
            this.tabDetails.Controls.Add(this.tabCurrencies);
            this.tabDetails.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabDetails.ItemSize = new System.Drawing.Size(146, 45);
            this.tabDetails.Multiline = true;
            this.tabDetails.Name = "tabDetails";
            this.tabDetails.Padding = new System.Drawing.Point(12, 3);
            this.tabDetails.SelectedIndex = 0;
            this.tabDetails.TabIndex = 11;
            // 
            // DrawerCurrencyDetailsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(547, 600);
            this.ControlBox = false;
            this.Controls.Add(this.btnSavePrint);
            this.Controls.Add(this.btnResetPage);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.tabDetails);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DrawerCurrencyDetailsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "QUAVORIX FrontEnd";
            this.VisibleChanged += new System.EventHandler(this.DrawerCountsForm_VisibleChanged);
            this.tabCurrencies.ResumeLayout(false);
            this.tabDetails.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
