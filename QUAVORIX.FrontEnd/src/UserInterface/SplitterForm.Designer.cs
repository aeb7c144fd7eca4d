namespace QUAVORIX.FrontEnd.UserInterface
{
    partial class SplitterForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitterForm));
            this.lbTrans1 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnMoveAmountRight = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnContinue = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnMoveLeft = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnMovePartiallyRight = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnMoveRightAll = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnMoveRight = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lbTrans2 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.lblTotal1 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.lblItemQty1 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.lblTotal2 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.lblItemQty2 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.btnMoveGuestsLeft = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnMoveGuestsRight = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblGuests2 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.lblGuests1 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTrans1
            // 
            this.lbTrans1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lbTrans1.AutomaticScrollHandling = true;
            this.lbTrans1.BackColor = System.Drawing.SystemColors.Window;
            this.lbTrans1.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbTrans1.ButtonsOnLeft = false;
            this.lbTrans1.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbTrans1.DefaultListBackColor = System.Drawing.Color.White;
            this.lbTrans1.DisableAlternateColors = false;
            this.lbTrans1.DisplaySkinCheckbox = false;
            this.lbTrans1.DrawInvalid = false;
            this.lbTrans1.Header = null;
            this.lbTrans1.ItemHeightPercent = 130F;
            this.lbTrans1.Location = new System.Drawing.Point(0, 0);
            this.lbTrans1.MinimumSize = new System.Drawing.Size(55, 45);
            this.lbTrans1.MultiSelect = false;
            this.lbTrans1.Name = "lbTrans1";
            this.lbTrans1.ScrollButtonsPercentWidth = 13;
            this.lbTrans1.ShowCloseButton = false;
            this.lbTrans1.ShowLoadingIcon = false;
            this.lbTrans1.ShowOfflineIcon = false;
            this.lbTrans1.ShowP2POfflineIcon = null;
            this.lbTrans1.ShowPrintButton = false;
            this.lbTrans1.ShowSelectAllButton = false;
            this.lbTrans1.ShowStatusPanel = false;
            this.lbTrans1.ShowTrainingBackground = false;
            this.lbTrans1.Size = new System.Drawing.Size(280, 464);
            this.lbTrans1.SkipItemColumns = true;
            this.lbTrans1.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.Transparent;
            this.pnlButtons.Controls.Add(this.btnMoveAmountRight);
            this.pnlButtons.Controls.Add(this.btnContinue);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnMoveLeft);
            this.pnlButtons.Controls.Add(this.btnMovePartiallyRight);
            this.pnlButtons.Controls.Add(this.btnMoveRightAll);
            this.pnlButtons.Controls.Add(this.btnMoveRight);
            this.pnlButtons.Location = new System.Drawing.Point(280, 0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(96, 496);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnMoveAmountRight
            // 
            this.btnMoveAmountRight.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMoveAmountRight.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMoveAmountRight.DisplaySkinCheckbox = false;
            this.btnMoveAmountRight.DoubleClickToClick = true;
            this.btnMoveAmountRight.DrawFocusRectangle = false;
            this.btnMoveAmountRight.DrawInvalid = false;
            this.btnMoveAmountRight.DrawPushed = false;
            this.btnMoveAmountRight.DrawShadow = false;
            this.btnMoveAmountRight.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.btnMoveAmountRight.ForcedParent = null;
            this.btnMoveAmountRight.Image = SplitterFormResources.GetRightAmount();
            this.btnMoveAmountRight.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnMoveAmountRight.InvertedColors = false;
            this.btnMoveAmountRight.Location = new System.Drawing.Point(0, 288);
            this.btnMoveAmountRight.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnMoveAmountRight.Name = "btnMoveAmountRight";
            this.btnMoveAmountRight.Size = new System.Drawing.Size(96, 72);
            this.btnMoveAmountRight.TabIndex = 9;
            this.btnMoveAmountRight.TabStop = false;
            this.btnMoveAmountRight.Text = "Move amount";
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnContinue.BackColor = System.Drawing.Color.Lime;
            this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnContinue.DisplaySkinCheckbox = false;
            this.btnContinue.DoubleClickToClick = true;
            this.btnContinue.DrawFocusRectangle = false;
            this.btnContinue.DrawInvalid = false;
            this.btnContinue.DrawPushed = false;
            this.btnContinue.DrawShadow = false;
            this.btnContinue.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.btnContinue.ForcedParent = null;
            this.btnContinue.Image = null;
            this.btnContinue.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnContinue.InvertedColors = false;
            this.btnContinue.Location = new System.Drawing.Point(0, 432);
            this.btnContinue.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(96, 64);
            this.btnContinue.TabIndex = 8;
            this.btnContinue.TabStop = false;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = false;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.BackColor = System.Drawing.Color.Red;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DisplaySkinCheckbox = false;
            this.btnCancel.DoubleClickToClick = true;
            this.btnCancel.DrawFocusRectangle = false;
            this.btnCancel.DrawInvalid = false;
            this.btnCancel.DrawPushed = false;
            this.btnCancel.DrawShadow = false;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.btnCancel.ForcedParent = null;
            this.btnCancel.Image = null;
            this.btnCancel.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnCancel.InvertedColors = false;
            this.btnCancel.Location = new System.Drawing.Point(0, 368);
            this.btnCancel.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 64);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnMoveLeft
            // 
            this.btnMoveLeft.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMoveLeft.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMoveLeft.DisplaySkinCheckbox = false;
            this.btnMoveLeft.DoubleClickToClick = true;
            this.btnMoveLeft.DrawFocusRectangle = false;
            this.btnMoveLeft.DrawInvalid = false;
            this.btnMoveLeft.DrawPushed = false;
            this.btnMoveLeft.DrawShadow = false;
            this.btnMoveLeft.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.btnMoveLeft.ForcedParent = null;
            this.btnMoveLeft.Image = SplitterFormResources.GetLeft();
            this.btnMoveLeft.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnMoveLeft.InvertedColors = false;
            this.btnMoveLeft.Location = new System.Drawing.Point(0, 216);
            this.btnMoveLeft.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnMoveLeft.Name = "btnMoveLeft";
            this.btnMoveLeft.Size = new System.Drawing.Size(96, 72);
            this.btnMoveLeft.TabIndex = 6;
            this.btnMoveLeft.TabStop = false;
            this.btnMoveLeft.Text = "Move";
            // 
            // btnMovePartiallyRight
            // 
            this.btnMovePartiallyRight.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMovePartiallyRight.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMovePartiallyRight.DisplaySkinCheckbox = false;
            this.btnMovePartiallyRight.DoubleClickToClick = true;
            this.btnMovePartiallyRight.DrawFocusRectangle = false;
            this.btnMovePartiallyRight.DrawInvalid = false;
            this.btnMovePartiallyRight.DrawPushed = false;
            this.btnMovePartiallyRight.DrawShadow = false;
            this.btnMovePartiallyRight.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.btnMovePartiallyRight.ForcedParent = null;
            this.btnMovePartiallyRight.Image = SplitterFormResources.GetRightPartially();
            this.btnMovePartiallyRight.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnMovePartiallyRight.InvertedColors = false;
            this.btnMovePartiallyRight.Location = new System.Drawing.Point(0, 144);
            this.btnMovePartiallyRight.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnMovePartiallyRight.Name = "btnMovePartiallyRight";
            this.btnMovePartiallyRight.Size = new System.Drawing.Size(96, 72);
            this.btnMovePartiallyRight.TabIndex = 5;
            this.btnMovePartiallyRight.TabStop = false;
            this.btnMovePartiallyRight.Text = "Move partially";
            // 
            // btnMoveRightAll
            // 
            this.btnMoveRightAll.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMoveRightAll.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMoveRightAll.DisplaySkinCheckbox = false;
            this.btnMoveRightAll.DoubleClickToClick = true;
            this.btnMoveRightAll.DrawFocusRectangle = false;
            this.btnMoveRightAll.DrawInvalid = false;
            this.btnMoveRightAll.DrawPushed = false;
            this.btnMoveRightAll.DrawShadow = false;
            this.btnMoveRightAll.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.btnMoveRightAll.ForcedParent = null;
            this.btnMoveRightAll.Image = SplitterFormResources.GetRightAll();
            this.btnMoveRightAll.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnMoveRightAll.InvertedColors = false;
            this.btnMoveRightAll.Location = new System.Drawing.Point(0, 72);
            this.btnMoveRightAll.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnMoveRightAll.Name = "btnMoveRightAll";
            this.btnMoveRightAll.Size = new System.Drawing.Size(96, 72);
            this.btnMoveRightAll.TabIndex = 4;
            this.btnMoveRightAll.TabStop = false;
            this.btnMoveRightAll.Text = "Move all";
            // 
            // btnMoveRight
            // 
            this.btnMoveRight.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMoveRight.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMoveRight.DisplaySkinCheckbox = false;
            this.btnMoveRight.DoubleClickToClick = true;
            this.btnMoveRight.DrawFocusRectangle = false;
            this.btnMoveRight.DrawInvalid = false;
            this.btnMoveRight.DrawPushed = false;
            this.btnMoveRight.DrawShadow = false;
            this.btnMoveRight.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.btnMoveRight.ForcedParent = null;
            this.btnMoveRight.Image = SplitterFormResources.GetRight();
            this.btnMoveRight.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.Left;
            this.btnMoveRight.InvertedColors = false;
            this.btnMoveRight.Location = new System.Drawing.Point(0, 0);
            this.btnMoveRight.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnMoveRight.Name = "btnMoveRight";
            this.btnMoveRight.Size = new System.Drawing.Size(96, 72);
            this.btnMoveRight.TabIndex = 3;
            this.btnMoveRight.TabStop = false;
            this.btnMoveRight.Text = "Move";
            // 
            // lbTrans2
            // 
            this.lbTrans2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTrans2.AutomaticScrollHandling = true;
            this.lbTrans2.BackColor = System.Drawing.SystemColors.Window;
            this.lbTrans2.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbTrans2.ButtonsOnLeft = false;
            this.lbTrans2.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbTrans2.DefaultListBackColor = System.Drawing.Color.White;
            this.lbTrans2.DisableAlternateColors = false;
            this.lbTrans2.DisplaySkinCheckbox = false;
            this.lbTrans2.DrawInvalid = false;
            this.lbTrans2.Header = null;
            this.lbTrans2.ItemHeightPercent = 130F;
            this.lbTrans2.Location = new System.Drawing.Point(376, 0);
            this.lbTrans2.MinimumSize = new System.Drawing.Size(55, 45);
            this.lbTrans2.MultiSelect = false;
            this.lbTrans2.Name = "lbTrans2";
            this.lbTrans2.ScrollButtonsPercentWidth = 13;
            this.lbTrans2.ShowCloseButton = false;
            this.lbTrans2.ShowLoadingIcon = false;
            this.lbTrans2.ShowOfflineIcon = false;
            this.lbTrans2.ShowP2POfflineIcon = null;
            this.lbTrans2.ShowPrintButton = false;
            this.lbTrans2.ShowSelectAllButton = false;
            this.lbTrans2.ShowStatusPanel = false;
            this.lbTrans2.ShowTrainingBackground = false;
            this.lbTrans2.Size = new System.Drawing.Size(280, 464);
            this.lbTrans2.SkipItemColumns = true;
            this.lbTrans2.TabIndex = 2;
            // 
            // lblTotal1
            // 
            this.lblTotal1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotal1.BackColor = System.Drawing.Color.White;
            this.lblTotal1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTotal1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblTotal1.ForeColor = System.Drawing.Color.Black;
            this.lblTotal1.Location = new System.Drawing.Point(88, 464);
            this.lblTotal1.Name = "lblTotal1";
            this.lblTotal1.Size = new System.Drawing.Size(192, 32);
            this.lblTotal1.TabIndex = 3;
            this.lblTotal1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblItemQty1
            // 
            this.lblItemQty1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblItemQty1.BackColor = System.Drawing.Color.White;
            this.lblItemQty1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblItemQty1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblItemQty1.ForeColor = System.Drawing.Color.Black;
            this.lblItemQty1.Location = new System.Drawing.Point(0, 464);
            this.lblItemQty1.Name = "lblItemQty1";
            this.lblItemQty1.Size = new System.Drawing.Size(88, 32);
            this.lblItemQty1.TabIndex = 4;
            this.lblItemQty1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotal2
            // 
            this.lblTotal2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotal2.BackColor = System.Drawing.Color.White;
            this.lblTotal2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTotal2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblTotal2.ForeColor = System.Drawing.Color.Black;
            this.lblTotal2.Location = new System.Drawing.Point(464, 464);
            this.lblTotal2.Name = "lblTotal2";
            this.lblTotal2.Size = new System.Drawing.Size(192, 32);
            this.lblTotal2.TabIndex = 5;
            this.lblTotal2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblItemQty2
            // 
            this.lblItemQty2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblItemQty2.BackColor = System.Drawing.Color.White;
            this.lblItemQty2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblItemQty2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblItemQty2.ForeColor = System.Drawing.Color.Black;
            this.lblItemQty2.Location = new System.Drawing.Point(376, 464);
            this.lblItemQty2.Name = "lblItemQty2";
            this.lblItemQty2.Size = new System.Drawing.Size(88, 32);
            this.lblItemQty2.TabIndex = 6;
            this.lblItemQty2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnMoveGuestsLeft
            // 
            this.btnMoveGuestsLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveGuestsLeft.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMoveGuestsLeft.DisplaySkinCheckbox = false;
            this.btnMoveGuestsLeft.DoubleClickToClick = true;
            this.btnMoveGuestsLeft.DrawFocusRectangle = false;
            this.btnMoveGuestsLeft.DrawInvalid = false;
            this.btnMoveGuestsLeft.DrawPushed = false;
            this.btnMoveGuestsLeft.DrawShadow = false;
            this.btnMoveGuestsLeft.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.btnMoveGuestsLeft.ForcedParent = null;
            this.btnMoveGuestsLeft.Image = SplitterFormResources.GetLeft();
            this.btnMoveGuestsLeft.InvertedColors = false;
            this.btnMoveGuestsLeft.Location = new System.Drawing.Point(440, 520);
            this.btnMoveGuestsLeft.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnMoveGuestsLeft.Name = "btnMoveGuestsLeft";
            this.btnMoveGuestsLeft.Size = new System.Drawing.Size(112, 32);
            this.btnMoveGuestsLeft.TabIndex = 8;
            this.btnMoveGuestsLeft.TabStop = false;
            // 
            // btnMoveGuestsRight
            // 
            this.btnMoveGuestsRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMoveGuestsRight.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMoveGuestsRight.DisplaySkinCheckbox = false;
            this.btnMoveGuestsRight.DoubleClickToClick = true;
            this.btnMoveGuestsRight.DrawFocusRectangle = false;
            this.btnMoveGuestsRight.DrawInvalid = false;
            this.btnMoveGuestsRight.DrawPushed = false;
            this.btnMoveGuestsRight.DrawShadow = false;
            this.btnMoveGuestsRight.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.btnMoveGuestsRight.ForcedParent = null;
            this.btnMoveGuestsRight.Image = SplitterFormResources.GetRight();
            this.btnMoveGuestsRight.InvertedColors = false;
            this.btnMoveGuestsRight.Location = new System.Drawing.Point(104, 520);
            this.btnMoveGuestsRight.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnMoveGuestsRight.Name = "btnMoveGuestsRight";
            this.btnMoveGuestsRight.Size = new System.Drawing.Size(112, 32);
            this.btnMoveGuestsRight.TabIndex = 7;
            this.btnMoveGuestsRight.TabStop = false;
            // 
            // lblGuests2
            // 
            this.lblGuests2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGuests2.BackColor = System.Drawing.Color.White;
            this.lblGuests2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblGuests2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblGuests2.ForeColor = System.Drawing.Color.Black;
            this.lblGuests2.Location = new System.Drawing.Point(560, 520);
            this.lblGuests2.Name = "lblGuests2";
            this.lblGuests2.Size = new System.Drawing.Size(88, 32);
            this.lblGuests2.TabIndex = 6;
            this.lblGuests2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGuests1
            // 
            this.lblGuests1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblGuests1.BackColor = System.Drawing.Color.White;
            this.lblGuests1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblGuests1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblGuests1.ForeColor = System.Drawing.Color.Black;
            this.lblGuests1.Location = new System.Drawing.Point(8, 520);
            this.lblGuests1.Name = "lblGuests1";
            this.lblGuests1.Size = new System.Drawing.Size(88, 32);
            this.lblGuests1.TabIndex = 5;
            this.lblGuests1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SplitterForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(654, 566);
            this.ControlBox = false;
            this.Controls.Add(this.lblTotal2);
            this.Controls.Add(this.lblItemQty2);
            this.Controls.Add(this.lblTotal1);
            this.Controls.Add(this.lblItemQty1);
            this.Controls.Add(this.lbTrans2);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lbTrans1);
            this.Controls.Add(this.btnMoveGuestsLeft);
            this.Controls.Add(this.btnMoveGuestsRight);
            this.Controls.Add(this.lblGuests2);
            this.Controls.Add(this.lblGuests1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "SplitterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.VisibleChanged += new System.EventHandler(this.SplitterForm_VisibleChanged);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Panel pnlButtons;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox lbTrans1;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox lbTrans2;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveRight;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveRightAll;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMovePartiallyRight;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveLeft;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveAmountRight;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnCancel;
        public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblTotal1;
        public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblItemQty1;
        public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblTotal2;
        public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblItemQty2;
        public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblGuests1;
        public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblGuests2;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveGuestsRight;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveGuestsLeft;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnContinue;
    }
}
