namespace Plugin.BrareVik.Frontend
{
    partial class PromotionsForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PromotionsForm));
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbxActivePromotions = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.btCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lbxInactivePromotions = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.btConfirm = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblActive = new System.Windows.Forms.Label();
            this.lblInactive = new System.Windows.Forms.Label();
            this.btnActivate = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnDeactivate = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.pnlTitle.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pnlTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTitle.Controls.Add(this.lbTitle);
            this.pnlTitle.Location = new System.Drawing.Point(12, 12);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(760, 59);
            this.pnlTitle.TabIndex = 15;
            // 
            // lbTitle
            // 
            this.lbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.lbTitle.Location = new System.Drawing.Point(3, 6);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(752, 45);
            this.lbTitle.TabIndex = 15;
            this.lbTitle.Text = "Promotions";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbxActivePromotions
            // 
            this.lbxActivePromotions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbxActivePromotions.AutomaticScrollHandling = true;
            this.lbxActivePromotions.BackColor = System.Drawing.SystemColors.Window;
            this.lbxActivePromotions.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbxActivePromotions.ButtonsOnLeft = false;
            this.lbxActivePromotions.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbxActivePromotions.DefaultListBackColor = System.Drawing.Color.White;
            this.lbxActivePromotions.DisableAlternateColors = false;
            this.lbxActivePromotions.DisplaySkinCheckbox = false;
            this.lbxActivePromotions.DrawInvalid = false;
            this.lbxActivePromotions.Header = null;
            this.lbxActivePromotions.ItemHeightPercent = 130F;
            this.lbxActivePromotions.Location = new System.Drawing.Point(12, 104);
            this.lbxActivePromotions.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbxActivePromotions.MultiSelect = true;
            this.lbxActivePromotions.Name = "lbxActivePromotions";
            this.lbxActivePromotions.ScrollButtonsPercentWidth = 13;
            this.lbxActivePromotions.ShowCloseButton = false;
            this.lbxActivePromotions.ShowLoadingIcon = false;
            this.lbxActivePromotions.ShowOfflineIcon = false;
            this.lbxActivePromotions.ShowP2POfflineIcon = null;
            this.lbxActivePromotions.ShowPrintButton = false;
            this.lbxActivePromotions.ShowSelectAllButton = false;
            this.lbxActivePromotions.ShowStatusPanel = false;
            this.lbxActivePromotions.ShowTrainingBackground = false;
            this.lbxActivePromotions.Size = new System.Drawing.Size(300, 468);
            this.lbxActivePromotions.SkipItemColumns = true;
            this.lbxActivePromotions.TabIndex = 16;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btCancel.BackColor = System.Drawing.Color.Red;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btCancel.DisplaySkinCheckbox = false;
            this.btCancel.DoubleClickToClick = true;
            this.btCancel.DrawFocusRectangle = false;
            this.btCancel.DrawInvalid = false;
            this.btCancel.DrawPushed = false;
            this.btCancel.DrawShadow = false;
            this.btCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btCancel.ForcedParent = null;
            this.btCancel.Image = null;
            this.btCancel.ImagePosition = default(QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition);
            this.btCancel.InvertedColors = false;
            this.btCancel.Location = new System.Drawing.Point(3, 365);
            this.btCancel.MinimumSize = new System.Drawing.Size(30, 20);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(142, 100);
            this.btCancel.TabIndex = 20;
            this.btCancel.TabStop = false;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = false;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // lbxInactivePromotions
            // 
            this.lbxInactivePromotions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbxInactivePromotions.AutomaticScrollHandling = true;
            this.lbxInactivePromotions.BackColor = System.Drawing.SystemColors.Window;
            this.lbxInactivePromotions.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbxInactivePromotions.ButtonsOnLeft = false;
            this.lbxInactivePromotions.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbxInactivePromotions.DefaultListBackColor = System.Drawing.Color.White;
            this.lbxInactivePromotions.DisableAlternateColors = false;
            this.lbxInactivePromotions.DisplaySkinCheckbox = false;
            this.lbxInactivePromotions.DrawInvalid = false;
            this.lbxInactivePromotions.Header = null;
            this.lbxInactivePromotions.ItemHeightPercent = 130F;
            this.lbxInactivePromotions.Location = new System.Drawing.Point(472, 104);
            this.lbxInactivePromotions.MinimumSize = new System.Drawing.Size(55, 45);
            this.lbxInactivePromotions.MultiSelect = true;
            this.lbxInactivePromotions.Name = "lbxInactivePromotions";
            this.lbxInactivePromotions.ScrollButtonsPercentWidth = 13;
            this.lbxInactivePromotions.ShowCloseButton = false;
            this.lbxInactivePromotions.ShowLoadingIcon = false;
            this.lbxInactivePromotions.ShowOfflineIcon = false;
            this.lbxInactivePromotions.ShowP2POfflineIcon = null;
            this.lbxInactivePromotions.ShowPrintButton = false;
            this.lbxInactivePromotions.ShowSelectAllButton = false;
            this.lbxInactivePromotions.ShowStatusPanel = false;
            this.lbxInactivePromotions.ShowTrainingBackground = false;
            this.lbxInactivePromotions.Size = new System.Drawing.Size(300, 468);
            this.lbxInactivePromotions.SkipItemColumns = true;
            this.lbxInactivePromotions.TabIndex = 21;
            // 
            // btConfirm
            // 
            this.btConfirm.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btConfirm.BackColor = System.Drawing.Color.Lime;
            this.btConfirm.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btConfirm.DisplaySkinCheckbox = false;
            this.btConfirm.DoubleClickToClick = true;
            this.btConfirm.DrawFocusRectangle = false;
            this.btConfirm.DrawInvalid = false;
            this.btConfirm.DrawPushed = false;
            this.btConfirm.DrawShadow = false;
            this.btConfirm.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btConfirm.ForcedParent = null;
            this.btConfirm.Image = null;
            this.btConfirm.ImagePosition = default(QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition);
            this.btConfirm.InvertedColors = false;
            this.btConfirm.Location = new System.Drawing.Point(3, 259);
            this.btConfirm.MinimumSize = new System.Drawing.Size(30, 20);
            this.btConfirm.Name = "btConfirm";
            this.btConfirm.Size = new System.Drawing.Size(142, 100);
            this.btConfirm.TabIndex = 22;
            this.btConfirm.TabStop = false;
            this.btConfirm.Text = "Confirm";
            this.btConfirm.UseVisualStyleBackColor = false;
            this.btConfirm.Click += new System.EventHandler(this.btConfirm_Click);
            // 
            // lblActive
            // 
            this.lblActive.AutoSize = true;
            this.lblActive.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.lblActive.Location = new System.Drawing.Point(12, 77);
            this.lblActive.Name = "lblActive";
            this.lblActive.Size = new System.Drawing.Size(67, 24);
            this.lblActive.TabIndex = 23;
            this.lblActive.Text = "Active";
            // 
            // lblInactive
            // 
            this.lblInactive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInactive.AutoSize = true;
            this.lblInactive.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.lblInactive.Location = new System.Drawing.Point(468, 77);
            this.lblInactive.Name = "lblInactive";
            this.lblInactive.Size = new System.Drawing.Size(81, 24);
            this.lblInactive.TabIndex = 24;
            this.lblInactive.Text = "Inactive";
            // 
            // btnActivate
            // 
            this.btnActivate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnActivate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnActivate.DisplaySkinCheckbox = false;
            this.btnActivate.DoubleClickToClick = true;
            this.btnActivate.DrawFocusRectangle = false;
            this.btnActivate.DrawInvalid = false;
            this.btnActivate.DrawPushed = false;
            this.btnActivate.DrawShadow = false;
            this.btnActivate.ForcedParent = null;
            this.btnActivate.Image = ((System.Drawing.Image)(resources.GetObject("btnActivate.Image")));
            this.btnActivate.ImagePosition = default(QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition);
            this.btnActivate.InvertedColors = false;
            this.btnActivate.Location = new System.Drawing.Point(3, 109);
            this.btnActivate.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(142, 100);
            this.btnActivate.TabIndex = 26;
            this.btnActivate.TabStop = false;
            this.btnActivate.Text = "Activate";
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnDeactivate
            // 
            this.btnDeactivate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDeactivate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDeactivate.DisplaySkinCheckbox = false;
            this.btnDeactivate.DoubleClickToClick = true;
            this.btnDeactivate.DrawFocusRectangle = false;
            this.btnDeactivate.DrawInvalid = false;
            this.btnDeactivate.DrawPushed = false;
            this.btnDeactivate.DrawShadow = false;
            this.btnDeactivate.ForcedParent = null;
            this.btnDeactivate.Image = ((System.Drawing.Image)(resources.GetObject("btnDeactivate.Image")));
            this.btnDeactivate.ImagePosition = default(QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition);
            this.btnDeactivate.InvertedColors = false;
            this.btnDeactivate.Location = new System.Drawing.Point(3, 3);
            this.btnDeactivate.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnDeactivate.Name = "btnDeactivate";
            this.btnDeactivate.Size = new System.Drawing.Size(142, 100);
            this.btnDeactivate.TabIndex = 25;
            this.btnDeactivate.TabStop = false;
            this.btnDeactivate.Text = "Deactivate";
            this.btnDeactivate.Click += new System.EventHandler(this.btnDeactivate_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnDeactivate);
            this.pnlButtons.Controls.Add(this.btnActivate);
            this.pnlButtons.Controls.Add(this.btConfirm);
            this.pnlButtons.Controls.Add(this.btCancel);
            this.pnlButtons.Location = new System.Drawing.Point(318, 104);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(148, 468);
            this.pnlButtons.TabIndex = 27;
            // 
            // PromotionsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(784, 584);
            this.ControlBox = false;
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lblInactive);
            this.Controls.Add(this.lblActive);
            this.Controls.Add(this.lbxInactivePromotions);
            this.Controls.Add(this.lbxActivePromotions);
            this.Controls.Add(this.pnlTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "PromotionsForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.pnlTitle.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lbTitle;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btCancel;
        internal QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox lbxActivePromotions;
        internal QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox lbxInactivePromotions;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btConfirm;
        private System.Windows.Forms.Label lblActive;
        private System.Windows.Forms.Label lblInactive;
        internal QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnActivate;
        internal QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnDeactivate;
        private System.Windows.Forms.Panel pnlButtons;
    }
}
