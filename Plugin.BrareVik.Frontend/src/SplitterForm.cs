/*
 * A two-pane splitting dialog that puts two list boxes on either side of a column of move buttons,
 * with item-count, total and guest labels under each list. Outside code reaches the lists, labels
 * and move buttons through the ISplitForm properties, while the form wires Click itself only for
 * Cancel and Continue, which set DialogResult. Call SetupForm after construction: until then the
 * form keeps its designer size and single-select lists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Debug;

namespace Plugin.BrareVik.Frontend
{
	public class SplitterForm : System.Windows.Forms.Form, QUAVORIX.FrontEnd.UserInterface.ISplitForm
	{
		private System.Windows.Forms.Panel pnlButtons;
		public QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox lbTrans1;
		public QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox lbTrans2;
		public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveRight;
		public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveRightAll;
		public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMovePartiallyRight;
		public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveLeft;
		private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnCancel;
		public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblTotal1;
		public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblItemQty1;
		public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblTotal2;
		public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblItemQty2;
		protected System.Windows.Forms.GroupBox gbGuests;
		public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblGuests1;
		public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveGuestsRight;
		private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnContinue;
		public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnAddBill;
		public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveBillsLeft;
		public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveBillsRight;

        protected System.Windows.Forms.GroupBox groupBox1;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveGuestsLeft;
        public QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblGuests2;
        public QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnMoveAmount;

        /// <summary>
        /// These explicit interface members hand the concrete fields out under their abstract
        /// types, so ISplitForm callers never depend on PosListBox, PosLabel or PosButton2.
        /// </summary>
        QUAVORIX.FrontEnd.UserInterface.Interfaces.IPosListBox QUAVORIX.FrontEnd.UserInterface.ISplitForm.lbTrans1 { get { return lbTrans1; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.IPosListBox QUAVORIX.FrontEnd.UserInterface.ISplitForm.lbTrans2 { get { return lbTrans2; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.ILabel QUAVORIX.FrontEnd.UserInterface.ISplitForm.lblGuests1 { get { return lblGuests1; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.ILabel QUAVORIX.FrontEnd.UserInterface.ISplitForm.lblGuests2 { get { return lblGuests2; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.IPosButton QUAVORIX.FrontEnd.UserInterface.ISplitForm.btnMoveRight { get { return btnMoveRight; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.IPosButton QUAVORIX.FrontEnd.UserInterface.ISplitForm.btnMovePartiallyRight { get { return btnMovePartiallyRight; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.IPosButton QUAVORIX.FrontEnd.UserInterface.ISplitForm.btnMoveRightAll { get { return btnMoveRightAll; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.IPosButton QUAVORIX.FrontEnd.UserInterface.ISplitForm.btnMoveLeft { get { return btnMoveLeft; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.IPosButton QUAVORIX.FrontEnd.UserInterface.ISplitForm.btnMoveGuestsRight { get { return btnMoveGuestsRight; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.ILabel QUAVORIX.FrontEnd.UserInterface.ISplitForm.lblTotal1 { get { return lblTotal1; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.ILabel QUAVORIX.FrontEnd.UserInterface.ISplitForm.lblTotal2 { get { return lblTotal2; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.ILabel QUAVORIX.FrontEnd.UserInterface.ISplitForm.lblItemQty2 { get { return lblItemQty2; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.ILabel QUAVORIX.FrontEnd.UserInterface.ISplitForm.lblItemQty1 { get { return lblItemQty1; } }
        QUAVORIX.FrontEnd.UserInterface.Interfaces.IPosButton QUAVORIX.FrontEnd.UserInterface.ISplitForm.btnMoveGuestsLeft { get { return btnMoveGuestsLeft; } }

        public SplitterForm()
        {
            // This builds only the designer layout of 655 by 574; full-screen sizing and
            // translation wait for SetupForm.
            InitializeComponent();
        }

        /// <summary>
        /// Layout is suspended on the panel, both group boxes and the form while controls are
        /// added, and resumed at the end, so layout is not recalculated after every property set.
        /// The move buttons stack at 68-pixel steps inside pnlButtons (y 1, 69, 137, 204, 272).
        /// Cancel and Continue are anchored to the panel's bottom.
        /// </summary>
        private void InitializeComponent()
        {
            pnlButtons = new System.Windows.Forms.Panel();
            btnMoveAmount = new PosButton2();
            btnContinue = new PosButton2();
            btnCancel = new PosButton2();
            btnMoveLeft = new PosButton2();
            btnMovePartiallyRight = new PosButton2();
            btnMoveRightAll = new PosButton2();
            btnMoveRight = new PosButton2();
            gbGuests = new System.Windows.Forms.GroupBox();
            btnMoveGuestsRight = new PosButton2();
            lblGuests1 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            btnAddBill = new PosButton2();
            lblTotal2 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            lblItemQty2 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            lblTotal1 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            lblItemQty1 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            lbTrans2 = new PosListBox();
            lbTrans1 = new PosListBox();
            btnMoveBillsLeft = new PosButton2();
            btnMoveBillsRight = new PosButton2();
            groupBox1 = new GroupBox();
            btnMoveGuestsLeft = new PosButton2();
            lblGuests2 = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            pnlButtons.SuspendLayout();
            gbGuests.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();

            // 
            // pnlButtons
            // 
            pnlButtons.Controls.Add(btnMoveAmount);
            pnlButtons.Controls.Add(btnContinue);
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnMoveLeft);
            pnlButtons.Controls.Add(btnMovePartiallyRight);
            pnlButtons.Controls.Add(btnMoveRightAll);
            pnlButtons.Controls.Add(btnMoveRight);
            pnlButtons.Location = new System.Drawing.Point(280, 41);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new System.Drawing.Size(96, 531);
            pnlButtons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            pnlButtons.TabIndex = 1;
            // 
            // btnMoveAmount
            // 
            btnMoveAmount.Anchor = AnchorStyles.Top;
            btnMoveAmount.DialogResult = System.Windows.Forms.DialogResult.None;
            btnMoveAmount.DisplaySkinCheckbox = false;
            btnMoveAmount.DoubleClickToClick = true;
            btnMoveAmount.DrawFocusRectangle = false;
            btnMoveAmount.DrawInvalid = false;
            btnMoveAmount.DrawPushed = false;
            btnMoveAmount.DrawShadow = false;
            btnMoveAmount.ForcedParent = null;
            btnMoveAmount.Image = SplitterFormResources.GetRightAmount();
            btnMoveAmount.ImagePosition = ImgPosition.Left;
            btnMoveAmount.InvertedColors = false;
            btnMoveAmount.Location = new System.Drawing.Point(0, 272);
            btnMoveAmount.MinimumSize = new System.Drawing.Size(30, 20);
            btnMoveAmount.Name = "btnMoveAmount";
            btnMoveAmount.Size = new System.Drawing.Size(96, 68);
            btnMoveAmount.TabIndex = 9;
            btnMoveAmount.TabStop = false;
            btnMoveAmount.Text = "Move amount";

            // 
            // btnContinue
            // 
            btnContinue.Anchor = AnchorStyles.Bottom;
            btnContinue.BackColor = System.Drawing.Color.Lime;
            btnContinue.DialogResult = System.Windows.Forms.DialogResult.None;
            btnContinue.DisplaySkinCheckbox = false;
            btnContinue.DoubleClickToClick = true;
            btnContinue.DrawFocusRectangle = false;
            btnContinue.DrawInvalid = false;
            btnContinue.DrawPushed = false;
            btnContinue.DrawShadow = false;
            btnContinue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnContinue.ForcedParent = null;
            btnContinue.Image = null;
            btnContinue.ImagePosition = ImgPosition.Left;
            btnContinue.InvertedColors = false;
            btnContinue.Location = new System.Drawing.Point(0, 471);
            btnContinue.MinimumSize = new System.Drawing.Size(30, 20);
            btnContinue.Name = "btnContinue";
            btnContinue.Size = new System.Drawing.Size(96, 60);
            btnContinue.TabIndex = 8;
            btnContinue.TabStop = false;
            btnContinue.Text = "Continue";
            btnContinue.UseVisualStyleBackColor = false;
            btnContinue.Click += new System.EventHandler(btnContinue_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom;
            btnCancel.BackColor = System.Drawing.Color.Red;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            btnCancel.DisplaySkinCheckbox = false;
            btnCancel.DoubleClickToClick = true;
            btnCancel.DrawFocusRectangle = false;
            btnCancel.DrawInvalid = false;
            btnCancel.DrawPushed = false;
            btnCancel.DrawShadow = false;
            btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnCancel.ForcedParent = null;
            btnCancel.Image = null;
            btnCancel.ImagePosition = ImgPosition.Left;
            btnCancel.InvertedColors = false;
            btnCancel.Location = new System.Drawing.Point(0, 409);
            btnCancel.MinimumSize = new System.Drawing.Size(30, 20);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(96, 60);
            btnCancel.TabIndex = 7;
            btnCancel.TabStop = false;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // btnMoveLeft
            // 
            btnMoveLeft.Anchor = AnchorStyles.Top;
            btnMoveLeft.DialogResult = System.Windows.Forms.DialogResult.None;
            btnMoveLeft.DisplaySkinCheckbox = false;
            btnMoveLeft.DoubleClickToClick = true;
            btnMoveLeft.DrawFocusRectangle = false;
            btnMoveLeft.DrawInvalid = false;
            btnMoveLeft.DrawPushed = false;
            btnMoveLeft.DrawShadow = false;
            btnMoveLeft.ForcedParent = null;
            btnMoveLeft.Image = SplitterFormResources.GetLeft();
            btnMoveLeft.ImagePosition = ImgPosition.Left;
            btnMoveLeft.InvertedColors = false;
            btnMoveLeft.Location = new System.Drawing.Point(0, 204);
            btnMoveLeft.MinimumSize = new System.Drawing.Size(30, 20);
            btnMoveLeft.Name = "btnMoveLeft";
            btnMoveLeft.Size = new System.Drawing.Size(96, 68);
            btnMoveLeft.TabIndex = 6;
            btnMoveLeft.TabStop = false;
            btnMoveLeft.Text = "Move";
            // 
            // btnMovePartiallyRight
            // 
            btnMovePartiallyRight.Anchor = AnchorStyles.Top;
            btnMovePartiallyRight.DialogResult = System.Windows.Forms.DialogResult.None;
            btnMovePartiallyRight.DisplaySkinCheckbox = false;
            btnMovePartiallyRight.DoubleClickToClick = true;
            btnMovePartiallyRight.DrawFocusRectangle = false;
            btnMovePartiallyRight.DrawInvalid = false;
            btnMovePartiallyRight.DrawPushed = false;
            btnMovePartiallyRight.DrawShadow = false;
            btnMovePartiallyRight.ForcedParent = null;
            btnMovePartiallyRight.Image = SplitterFormResources.GetRightPartially();
            btnMovePartiallyRight.ImagePosition = ImgPosition.Left;
            btnMovePartiallyRight.InvertedColors = false;
            btnMovePartiallyRight.Location = new System.Drawing.Point(0, 137);
            btnMovePartiallyRight.MinimumSize = new System.Drawing.Size(30, 20);
            btnMovePartiallyRight.Name = "btnMovePartiallyRight";
            btnMovePartiallyRight.Size = new System.Drawing.Size(96, 68);
            btnMovePartiallyRight.TabIndex = 5;
            btnMovePartiallyRight.TabStop = false;
            btnMovePartiallyRight.Text = "Move partially";
            // 
            // btnMoveRightAll
            // 
            btnMoveRightAll.Anchor = AnchorStyles.Top;
            btnMoveRightAll.DialogResult = System.Windows.Forms.DialogResult.None;
            btnMoveRightAll.DisplaySkinCheckbox = false;
            btnMoveRightAll.DoubleClickToClick = true;
            btnMoveRightAll.DrawFocusRectangle = false;
            btnMoveRightAll.DrawInvalid = false;
            btnMoveRightAll.DrawPushed = false;
            btnMoveRightAll.DrawShadow = false;
            btnMoveRightAll.ForcedParent = null;
            btnMoveRightAll.Image = SplitterFormResources.GetRightAll();
            btnMoveRightAll.ImagePosition = ImgPosition.Left;
            btnMoveRightAll.InvertedColors = false;
            btnMoveRightAll.Location = new System.Drawing.Point(0, 69);
            btnMoveRightAll.MinimumSize = new System.Drawing.Size(30, 20);
            btnMoveRightAll.Name = "btnMoveRightAll";
            btnMoveRightAll.Size = new System.Drawing.Size(96, 68);
            btnMoveRightAll.TabIndex = 4;
            btnMoveRightAll.TabStop = false;
            btnMoveRightAll.Text = "Move all";
            // 
            // btnMoveRight
            // 
            btnMoveRight.Anchor = AnchorStyles.Top;
            btnMoveRight.DialogResult = System.Windows.Forms.DialogResult.None;
            btnMoveRight.DisplaySkinCheckbox = false;
            btnMoveRight.DoubleClickToClick = true;
            btnMoveRight.DrawFocusRectangle = false;
            btnMoveRight.DrawInvalid = false;
            btnMoveRight.DrawPushed = false;
            btnMoveRight.DrawShadow = false;
            btnMoveRight.ForcedParent = null;
            btnMoveRight.Image = SplitterFormResources.GetRight();
            btnMoveRight.ImagePosition = ImgPosition.Left;
            btnMoveRight.InvertedColors = false;
            btnMoveRight.Location = new System.Drawing.Point(0, 1);
            btnMoveRight.MinimumSize = new System.Drawing.Size(30, 20);
            btnMoveRight.Name = "btnMoveRight";
            btnMoveRight.Size = new System.Drawing.Size(96, 68);
            btnMoveRight.TabIndex = 3;
            btnMoveRight.TabStop = false;
            btnMoveRight.Text = "Move";
            // 
            // gbGuests
            // 
            gbGuests.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            gbGuests.Controls.Add(btnMoveGuestsRight);
            gbGuests.Controls.Add(lblGuests1);
            gbGuests.Location = new System.Drawing.Point(0, 516);
            gbGuests.Name = "gbGuests";
            gbGuests.Size = new System.Drawing.Size(279, 56);
            gbGuests.TabIndex = 7;
            gbGuests.TabStop = false;
            gbGuests.Text = "Guests";
            // 
            // btnMoveGuestsRight
            // 
            btnMoveGuestsRight.DialogResult = System.Windows.Forms.DialogResult.None;
            btnMoveGuestsRight.DisplaySkinCheckbox = false;
            btnMoveGuestsRight.DoubleClickToClick = true;
            btnMoveGuestsRight.DrawFocusRectangle = false;
            btnMoveGuestsRight.DrawInvalid = false;
            btnMoveGuestsRight.DrawPushed = false;
            btnMoveGuestsRight.DrawShadow = false;
            btnMoveGuestsRight.ForcedParent = null;
            btnMoveGuestsRight.Image = SplitterFormResources.GetRight();
            btnMoveGuestsRight.InvertedColors = false;
            btnMoveGuestsRight.Location = new System.Drawing.Point(104, 16);
            btnMoveGuestsRight.MinimumSize = new System.Drawing.Size(30, 20);
            btnMoveGuestsRight.Name = "btnMoveGuestsRight";
            btnMoveGuestsRight.Size = new System.Drawing.Size(112, 32);
            btnMoveGuestsRight.TabIndex = 7;
            btnMoveGuestsRight.TabStop = false;
            // 
            // lblGuests1
            // 
            lblGuests1.BackColor = System.Drawing.Color.White;
            lblGuests1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblGuests1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblGuests1.ForeColor = System.Drawing.Color.Black;
            lblGuests1.Location = new System.Drawing.Point(8, 16);
            lblGuests1.Name = "lblGuests1";
            lblGuests1.Size = new System.Drawing.Size(88, 32);
            lblGuests1.TabIndex = 5;
            lblGuests1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddBill
            // 
            btnAddBill.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAddBill.DialogResult = System.Windows.Forms.DialogResult.None;
            btnAddBill.DisplaySkinCheckbox = false;
            btnAddBill.DoubleClickToClick = true;
            btnAddBill.DrawFocusRectangle = false;
            btnAddBill.DrawInvalid = false;
            btnAddBill.DrawPushed = false;
            btnAddBill.DrawShadow = false;
            btnAddBill.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAddBill.ForcedParent = null;
            btnAddBill.Image = null;
            btnAddBill.InvertedColors = false;
            btnAddBill.Location = new System.Drawing.Point(543, 4);
            btnAddBill.MinimumSize = new System.Drawing.Size(30, 20);
            btnAddBill.Name = "btnAddBill";
            btnAddBill.Size = new System.Drawing.Size(60, 32);
            btnAddBill.TabIndex = 8;
            btnAddBill.TabStop = false;
            btnAddBill.Text = "+";
            // 
            // lblTotal2
            // 
            lblTotal2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblTotal2.BackColor = System.Drawing.Color.White;
            lblTotal2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblTotal2.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTotal2.ForeColor = System.Drawing.Color.Black;
            lblTotal2.Location = new System.Drawing.Point(465, 484);
            lblTotal2.Name = "lblTotal2";
            lblTotal2.Size = new System.Drawing.Size(192, 32);
            lblTotal2.TabIndex = 5;
            lblTotal2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblItemQty2
            // 
            lblItemQty2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblItemQty2.BackColor = System.Drawing.Color.White;
            lblItemQty2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblItemQty2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblItemQty2.ForeColor = System.Drawing.Color.Black;
            lblItemQty2.Location = new System.Drawing.Point(377, 484);
            lblItemQty2.Name = "lblItemQty2";
            lblItemQty2.Size = new System.Drawing.Size(88, 32);
            lblItemQty2.TabIndex = 6;
            lblItemQty2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotal1
            // 
            lblTotal1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblTotal1.BackColor = System.Drawing.Color.White;
            lblTotal1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblTotal1.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTotal1.ForeColor = System.Drawing.Color.Black;
            lblTotal1.Location = new System.Drawing.Point(88, 484);
            lblTotal1.Name = "lblTotal1";
            lblTotal1.Size = new System.Drawing.Size(192, 32);
            lblTotal1.TabIndex = 3;
            lblTotal1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblItemQty1
            // 
            lblItemQty1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblItemQty1.BackColor = System.Drawing.Color.White;
            lblItemQty1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblItemQty1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblItemQty1.ForeColor = System.Drawing.Color.Black;
            lblItemQty1.Location = new System.Drawing.Point(0, 484);
            lblItemQty1.Name = "lblItemQty1";
            lblItemQty1.Size = new System.Drawing.Size(88, 32);
            lblItemQty1.TabIndex = 4;
            lblItemQty1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbTrans2
            // 
            lbTrans2.Anchor = AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            lbTrans2.AutomaticScrollHandling = true;
            lbTrans2.BackColor = System.Drawing.SystemColors.Window;
            lbTrans2.ButtonsColor = System.Drawing.SystemColors.Control;
            lbTrans2.ButtonsOnLeft = false;
            lbTrans2.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            lbTrans2.DefaultListBackColor = System.Drawing.Color.White;
            lbTrans2.DisableAlternateColors = false;
            lbTrans2.DisplaySkinCheckbox = false;
            lbTrans2.DrawInvalid = false;
            lbTrans2.Header = null;
            lbTrans2.ItemHeightPercent = 130F;
            lbTrans2.Location = new System.Drawing.Point(377, 41);
            lbTrans2.MinimumSize = new System.Drawing.Size(55, 45);
            lbTrans2.MultiSelect = false;
            lbTrans2.Name = "lbTrans2";
            lbTrans2.ScrollButtonsPercentWidth = 13;
            lbTrans2.ShowCloseButton = false;
            lbTrans2.ShowLoadingIcon = false;
            lbTrans2.ShowOfflineIcon = false;
            lbTrans2.ShowPrintButton = false;
            lbTrans2.ShowSelectAllButton = false;
            lbTrans2.ShowStatusPanel = false;
            lbTrans2.ShowTrainingBackground = false;
            lbTrans2.Size = new System.Drawing.Size(280, 443);
            lbTrans2.SkipItemColumns = true;
            lbTrans2.TabIndex = 2;
            // 
            // lbTrans1
            // 
            lbTrans1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
            lbTrans1.AutomaticScrollHandling = true;
            lbTrans1.BackColor = System.Drawing.SystemColors.Window;
            lbTrans1.ButtonsColor = System.Drawing.SystemColors.Control;
            lbTrans1.ButtonsOnLeft = false;
            lbTrans1.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            lbTrans1.DefaultListBackColor = System.Drawing.Color.White;
            lbTrans1.DisableAlternateColors = false;
            lbTrans1.DisplaySkinCheckbox = false;
            lbTrans1.DrawInvalid = false;
            lbTrans1.Header = null;
            lbTrans1.ItemHeightPercent = 130F;
            lbTrans1.Location = new System.Drawing.Point(0, 41);
            lbTrans1.MinimumSize = new System.Drawing.Size(55, 45);
            lbTrans1.MultiSelect = false;
            lbTrans1.Name = "lbTrans1";
            lbTrans1.ScrollButtonsPercentWidth = 13;
            lbTrans1.ShowCloseButton = false;
            lbTrans1.ShowLoadingIcon = false;
            lbTrans1.ShowOfflineIcon = false;
            lbTrans1.ShowPrintButton = false;
            lbTrans1.ShowSelectAllButton = false;
            lbTrans1.ShowStatusPanel = false;
            lbTrans1.ShowTrainingBackground = false;
            lbTrans1.Size = new System.Drawing.Size(279, 443);
            lbTrans1.SkipItemColumns = true;
            lbTrans1.TabIndex = 0;
            // 
            // btnMoveBillsLeft
            // 
            btnMoveBillsLeft.DialogResult = System.Windows.Forms.DialogResult.None;
            btnMoveBillsLeft.DisplaySkinCheckbox = false;
            btnMoveBillsLeft.DoubleClickToClick = true;
            btnMoveBillsLeft.DrawFocusRectangle = false;
            btnMoveBillsLeft.DrawInvalid = false;
            btnMoveBillsLeft.DrawPushed = false;
            btnMoveBillsLeft.DrawShadow = false;
            btnMoveBillsLeft.ForcedParent = null;
            btnMoveBillsLeft.Image = SplitterFormResources.GetLeft();
            btnMoveBillsLeft.InvertedColors = false;
            btnMoveBillsLeft.Location = new System.Drawing.Point(5, 4);
            btnMoveBillsLeft.MinimumSize = new System.Drawing.Size(30, 20);
            btnMoveBillsLeft.Name = "btnMoveBillsLeft";
            btnMoveBillsLeft.Size = new System.Drawing.Size(44, 32);
            btnMoveBillsLeft.TabIndex = 9;
            btnMoveBillsLeft.TabStop = false;
            btnMoveBillsLeft.Visible = false;
            // 
            // btnMoveBillsRight
            // 
            btnMoveBillsRight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnMoveBillsRight.DialogResult = System.Windows.Forms.DialogResult.None;
            btnMoveBillsRight.DisplaySkinCheckbox = false;
            btnMoveBillsRight.DoubleClickToClick = true;
            btnMoveBillsRight.DrawFocusRectangle = false;
            btnMoveBillsRight.DrawInvalid = false;
            btnMoveBillsRight.DrawPushed = false;
            btnMoveBillsRight.DrawShadow = false;
            btnMoveBillsRight.ForcedParent = null;
            btnMoveBillsRight.Image = SplitterFormResources.GetRight();
            btnMoveBillsRight.InvertedColors = false;
            btnMoveBillsRight.Location = new System.Drawing.Point(606, 4);
            btnMoveBillsRight.MinimumSize = new System.Drawing.Size(30, 20);
            btnMoveBillsRight.Name = "btnMoveBillsRight";
            btnMoveBillsRight.Size = new System.Drawing.Size(44, 32);
            btnMoveBillsRight.TabIndex = 10;
            btnMoveBillsRight.TabStop = false;
            btnMoveBillsRight.Visible = false;

            //groupBox1
            groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            groupBox1.Controls.Add(btnMoveGuestsLeft);
            groupBox1.Controls.Add(lblGuests2);
            groupBox1.Location = new System.Drawing.Point(377, 516);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(280, 56);
            groupBox1.TabIndex = 11;
            groupBox1.TabStop = false;
            groupBox1.Text = "Guests";
            // 
            // btnMoveGuestsLeft
            // 
            btnMoveGuestsLeft.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnMoveGuestsLeft.DialogResult = System.Windows.Forms.DialogResult.None;
            btnMoveGuestsLeft.DisplaySkinCheckbox = false;
            btnMoveGuestsLeft.DoubleClickToClick = true;
            btnMoveGuestsLeft.DrawFocusRectangle = false;
            btnMoveGuestsLeft.DrawInvalid = false;
            btnMoveGuestsLeft.DrawPushed = false;
            btnMoveGuestsLeft.DrawShadow = false;
            btnMoveGuestsLeft.ForcedParent = null;
            btnMoveGuestsLeft.Image = SplitterFormResources.GetLeft();
            btnMoveGuestsLeft.InvertedColors = false;
            btnMoveGuestsLeft.Location = new System.Drawing.Point(61, 16);
            btnMoveGuestsLeft.MinimumSize = new System.Drawing.Size(30, 20);
            btnMoveGuestsLeft.Name = "btnMoveGuestsLeft";
            btnMoveGuestsLeft.Size = new System.Drawing.Size(112, 32);
            btnMoveGuestsLeft.TabIndex = 10;
            btnMoveGuestsLeft.TabStop = false;
            // 
            // lblGuests2
            // 
            lblGuests2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblGuests2.BackColor = System.Drawing.Color.White;
            lblGuests2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblGuests2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblGuests2.ForeColor = System.Drawing.Color.Black;
            lblGuests2.Location = new System.Drawing.Point(181, 16);
            lblGuests2.Name = "lblGuests2";
            lblGuests2.Size = new System.Drawing.Size(88, 32);
            lblGuests2.TabIndex = 9;
            lblGuests2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // SplitterForm
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(655, 574);
            ControlBox = false;
            Controls.Add(groupBox1);
            Controls.Add(pnlButtons);
            Controls.Add(btnMoveBillsRight);
            Controls.Add(btnMoveBillsLeft);
            Controls.Add(btnAddBill);
            Controls.Add(gbGuests);
            Controls.Add(lblTotal2);
            Controls.Add(lblItemQty2);
            Controls.Add(lblTotal1);
            Controls.Add(lblItemQty1);
            Controls.Add(lbTrans2);
            Controls.Add(lbTrans1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            Name = "SplitterForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            TopMost = true;
			VisibleChanged += new System.EventHandler(SplitterForm_VisibleChanged);

			pnlButtons.ResumeLayout(false);
            gbGuests.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Stretches the form to the application area and splits its width around the centred
        /// button column.
        /// </summary>
        public void SetupForm()
        {
            //massive resizing to fullscreen
            Bounds = UserInterfaceHelper.ApplicationArea;
            // Integer division sets the split point. For example, a width of 1024 and a panel of
            // 96 give middle 464, so lbTrans2 starts at 560 and is 464 wide. With a width of 1023,
            // middle is 463 and the right list gets the extra pixel.
            int middle = Bounds.Width / 2 - pnlButtons.Width / 2;
            pnlButtons.Left = middle;
            lbTrans1.Width = middle;
            lbTrans2.Left = middle + pnlButtons.Width;
            lbTrans2.Width = Bounds.Width - lbTrans2.Left;
            // This overrides the designer's MultiSelect = false, so each pane allows several items
            // to be selected.
            lbTrans1.MultiSelect = true;
            lbTrans2.MultiSelect = true;

            //setting up Language
            UserInterfaceHelper.TranslateForm(this);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Trace.Trc("***  Split button 'Cancel' clicked  ****");
			// On a modal form, setting DialogResult closes it and ShowDialog returns this value.
			DialogResult = DialogResult.Cancel;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            Trace.Trc("***  Split button 'Continue' clicked  ****");
			// Closes the modal form with OK, the same way Cancel returns Cancel.
			DialogResult = DialogResult.OK;
		}

        private void SplitterForm_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on both show and hide, so the forms stack is updated in both directions.
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        /// <summary>
        /// The move-amount button is exposed under the interface name btnMoveAmountRight.
        /// </summary>
        QUAVORIX.FrontEnd.UserInterface.Interfaces.IPosButton ISplitForm.btnMoveAmountRight
        {
            get { return btnMoveAmount; }
        }
    }
}
