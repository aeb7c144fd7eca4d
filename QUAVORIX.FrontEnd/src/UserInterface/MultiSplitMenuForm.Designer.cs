namespace QUAVORIX.FrontEnd.UserInterface
{
    partial class MultiSplitMenuForm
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
            this.plbDestination = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.plbSource = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.lblDestination = new System.Windows.Forms.Label();
            this.lblSource = new System.Windows.Forms.Label();
            this.pnlListBox = new System.Windows.Forms.Panel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnContinue = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnMoveAllToRight = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnMoveAllToLeft = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.pnlListBox.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // plbDestination
            // 
            this.plbDestination.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.plbDestination.AutomaticScrollHandling = false;
            this.plbDestination.BackColor = System.Drawing.SystemColors.Window;
            this.plbDestination.ButtonsColor = System.Drawing.SystemColors.Control;
            this.plbDestination.ButtonsOnLeft = false;
            this.plbDestination.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.plbDestination.DefaultListBackColor = System.Drawing.Color.White;
            this.plbDestination.DisableAlternateColors = false;
            this.plbDestination.DisplaySkinCheckbox = false;
            this.plbDestination.DrawInvalid = false;
            this.plbDestination.Header = null;
            this.plbDestination.ItemHeightPercent = 130F;
            this.plbDestination.Location = new System.Drawing.Point(329, 45);
            this.plbDestination.MinimumSize = new System.Drawing.Size(50, 40);
            this.plbDestination.MultiSelect = false;
            this.plbDestination.Name = "plbDestination";
            this.plbDestination.ScrollButtonsPercentWidth = 13;
            this.plbDestination.ShowCloseButton = false;
            this.plbDestination.ShowLoadingIcon = false;
            this.plbDestination.ShowOfflineIcon = false;
            this.plbDestination.ShowP2POfflineIcon = null;
            this.plbDestination.ShowPrintButton = false;
            this.plbDestination.ShowSelectAllButton = false;
            this.plbDestination.ShowStatusPanel = false;
            this.plbDestination.ShowTrainingBackground = false;
            this.plbDestination.Size = new System.Drawing.Size(298, 496);
            this.plbDestination.TabIndex = 50;
            this.plbDestination.Text = "posListBox2";
            this.plbDestination.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.plbDestination_ListClick);
            // 
            // plbSource
            // 
            this.plbSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.plbSource.AutomaticScrollHandling = false;
            this.plbSource.BackColor = System.Drawing.SystemColors.Window;
            this.plbSource.ButtonsColor = System.Drawing.SystemColors.Control;
            this.plbSource.ButtonsOnLeft = false;
            this.plbSource.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.plbSource.DefaultListBackColor = System.Drawing.Color.White;
            this.plbSource.DisableAlternateColors = false;
            this.plbSource.DisplaySkinCheckbox = false;
            this.plbSource.DrawInvalid = false;
            this.plbSource.Header = null;
            this.plbSource.ItemHeightPercent = 130F;
            this.plbSource.Location = new System.Drawing.Point(8, 45);
            this.plbSource.MinimumSize = new System.Drawing.Size(50, 40);
            this.plbSource.MultiSelect = false;
            this.plbSource.Name = "plbSource";
            this.plbSource.ScrollButtonsPercentWidth = 13;
            this.plbSource.ShowCloseButton = false;
            this.plbSource.ShowLoadingIcon = false;
            this.plbSource.ShowOfflineIcon = false;
            this.plbSource.ShowP2POfflineIcon = null;
            this.plbSource.ShowPrintButton = false;
            this.plbSource.ShowSelectAllButton = false;
            this.plbSource.ShowStatusPanel = false;
            this.plbSource.ShowTrainingBackground = false;
            this.plbSource.Size = new System.Drawing.Size(298, 496);
            this.plbSource.TabIndex = 49;
            this.plbSource.Text = "posListBox1";
            this.plbSource.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.plbSource_ListClick);
            // 
            // lblDestination
            // 
            this.lblDestination.AutoSize = true;
            this.lblDestination.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDestination.Location = new System.Drawing.Point(324, 13);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(144, 29);
            this.lblDestination.TabIndex = 52;
            this.lblDestination.Text = "Destination";
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSource.Location = new System.Drawing.Point(3, 13);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(94, 29);
            this.lblSource.TabIndex = 51;
            this.lblSource.Text = "Source";
            // 
            // pnlListBox
            // 
            this.pnlListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.pnlListBox.Controls.Add(this.lblSource);
            this.pnlListBox.Controls.Add(this.lblDestination);
            this.pnlListBox.Controls.Add(this.plbSource);
            this.pnlListBox.Controls.Add(this.plbDestination);
            this.pnlListBox.Location = new System.Drawing.Point(12, 12);
            this.pnlListBox.Name = "pnlListBox";
            this.pnlListBox.Size = new System.Drawing.Size(648, 544);
            this.pnlListBox.TabIndex = 56;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlButtons.Controls.Add(this.btnMoveAllToLeft);
            this.pnlButtons.Controls.Add(this.btnMoveAllToRight);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnContinue);
            this.pnlButtons.Location = new System.Drawing.Point(666, 12);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(120, 544);
            this.pnlButtons.TabIndex = 57;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.Red;
            this.btnCancel.CornerRoundedBottomLeft = false;
            this.btnCancel.CornerRoundedBottomRight = false;
            this.btnCancel.CornerRoundedTopLeft = false;
            this.btnCancel.CornerRoundedTopRight = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DisplaySkinCheckbox = false;
            this.btnCancel.DoubleClickToClick = true;
            this.btnCancel.DrawFocusRectangle = false;
            this.btnCancel.DrawInvalid = false;
            this.btnCancel.DrawPushed = false;
            this.btnCancel.DrawShadow = false;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForcedParent = null;
            this.btnCancel.Image = null;
            this.btnCancel.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnCancel.InvertedColors = false;
            this.btnCancel.Location = new System.Drawing.Point(21, 435);
            this.btnCancel.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 50);
            this.btnCancel.TabIndex = 54;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContinue.BackColor = System.Drawing.Color.Lime;
            this.btnContinue.CornerRoundedBottomLeft = false;
            this.btnContinue.CornerRoundedBottomRight = false;
            this.btnContinue.CornerRoundedTopLeft = false;
            this.btnContinue.CornerRoundedTopRight = false;
            this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnContinue.DisplaySkinCheckbox = false;
            this.btnContinue.DoubleClickToClick = true;
            this.btnContinue.DrawFocusRectangle = false;
            this.btnContinue.DrawInvalid = false;
            this.btnContinue.DrawPushed = false;
            this.btnContinue.DrawShadow = false;
            this.btnContinue.Enabled = false;
            this.btnContinue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnContinue.ForcedParent = null;
            this.btnContinue.Image = null;
            this.btnContinue.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnContinue.InvertedColors = false;
            this.btnContinue.Location = new System.Drawing.Point(21, 491);
            this.btnContinue.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(96, 50);
            this.btnContinue.TabIndex = 53;
            this.btnContinue.TabStop = false;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = false;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnMoveAllToRight
            // 
            this.btnMoveAllToRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveAllToRight.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveAllToRight.CornerRoundedBottomLeft = false;
            this.btnMoveAllToRight.CornerRoundedBottomRight = false;
            this.btnMoveAllToRight.CornerRoundedTopLeft = false;
            this.btnMoveAllToRight.CornerRoundedTopRight = false;
            this.btnMoveAllToRight.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMoveAllToRight.DisplaySkinCheckbox = false;
            this.btnMoveAllToRight.DoubleClickToClick = true;
            this.btnMoveAllToRight.DrawFocusRectangle = false;
            this.btnMoveAllToRight.DrawInvalid = false;
            this.btnMoveAllToRight.DrawPushed = false;
            this.btnMoveAllToRight.DrawShadow = false;
            this.btnMoveAllToRight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMoveAllToRight.ForcedParent = null;
            this.btnMoveAllToRight.Image = null;
            this.btnMoveAllToRight.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnMoveAllToRight.InvertedColors = false;
            this.btnMoveAllToRight.Location = new System.Drawing.Point(21, 354);
            this.btnMoveAllToRight.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnMoveAllToRight.Name = "btnMoveAllToRight";
            this.btnMoveAllToRight.Size = new System.Drawing.Size(96, 50);
            this.btnMoveAllToRight.TabIndex = 54;
            this.btnMoveAllToRight.TabStop = false;
            this.btnMoveAllToRight.Text = "> Move All >";
            this.btnMoveAllToRight.UseVisualStyleBackColor = false;
            this.btnMoveAllToRight.Click += new System.EventHandler(this.btnMoveAllToRight_Click);
            // 
            // btnMoveAllToLeft
            // 
            this.btnMoveAllToLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveAllToLeft.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveAllToLeft.CornerRoundedBottomLeft = false;
            this.btnMoveAllToLeft.CornerRoundedBottomRight = false;
            this.btnMoveAllToLeft.CornerRoundedTopLeft = false;
            this.btnMoveAllToLeft.CornerRoundedTopRight = false;
            this.btnMoveAllToLeft.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMoveAllToLeft.DisplaySkinCheckbox = false;
            this.btnMoveAllToLeft.DoubleClickToClick = true;
            this.btnMoveAllToLeft.DrawFocusRectangle = false;
            this.btnMoveAllToLeft.DrawInvalid = false;
            this.btnMoveAllToLeft.DrawPushed = false;
            this.btnMoveAllToLeft.DrawShadow = false;
            this.btnMoveAllToLeft.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMoveAllToLeft.ForcedParent = null;
            this.btnMoveAllToLeft.Image = null;
            this.btnMoveAllToLeft.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnMoveAllToLeft.InvertedColors = false;
            this.btnMoveAllToLeft.Location = new System.Drawing.Point(21, 298);
            this.btnMoveAllToLeft.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnMoveAllToLeft.Name = "btnMoveAllToLeft";
            this.btnMoveAllToLeft.Size = new System.Drawing.Size(96, 50);
            this.btnMoveAllToLeft.TabIndex = 54;
            this.btnMoveAllToLeft.TabStop = false;
            this.btnMoveAllToLeft.Text = "< Move All <";
            this.btnMoveAllToLeft.UseVisualStyleBackColor = false;
            this.btnMoveAllToLeft.Click += new System.EventHandler(this.btnMoveAllToLeft_Click);
            // 
            // MultiSplitMenuForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(798, 568);
            this.ControlBox = false;
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "MultiSplitMenuForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MultiSplitMenuForm";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MultiSplitMenuForm_Paint);
            this.pnlListBox.ResumeLayout(false);
            this.pnlListBox.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox plbDestination;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox plbSource;
        private System.Windows.Forms.Label lblDestination;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Panel pnlListBox;
        private System.Windows.Forms.Panel pnlButtons;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnCancel;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnContinue;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveAllToLeft;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveAllToRight;
    }
}
