/*
 * Lets the user pick one of two transaction lists, stacked top and bottom on a 240×320 client
 * area, by pressing a Choose button. It reuses the SplitterForm controls but hides several of its
 * buttons. The caller reads the pick from DialogResult: Cancel means the upper list and OK means
 * the lower one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using System.Drawing;
using QUAVORIX.Debug;



namespace QUAVORIX.FrontEnd.UserInterface
{
    public class PortraitChooseCorrectTableItemsForm : SplitterForm
	{
        public PosButton2 btnChooseLeftTransaction;
        public PosButton2 btnChooseRightTransaction;
        private System.ComponentModel.IContainer components;

		public PortraitChooseCorrectTableItemsForm()
		{
			InitializeComponent();

        }

        public override void SetupForm()
        {
            UserInterfaceHelper.ScaleForm(this, UserInterfaceHelper.ApplicationArea, false);

            lbTrans1.MultiSelect = true;
            lbTrans2.MultiSelect = true;

            //reset, because in tt it is sometimes true
			lbTrans1.ButtonsOnLeft = true;
			lbTrans1.ButtonsOnLeft = false;
			lbTrans2.ButtonsOnLeft = true;
			lbTrans2.ButtonsOnLeft = false;
            UserInterfaceHelper.TranslateForm(this);

            // Apply Skin
            SkinHelper.ApplySkinToForm(this);
        }

        private void btnChooseLeftTransaction_Click(object sender, EventArgs e)
        {
            Trace.Trc("***  Choose the left transaction  ****");
            // Cancel here marks the upper list as chosen, not an abort; setting DialogResult
            // closes a modal form.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnChooseRightTransaction_Click(object sender, EventArgs e)
        {
            Trace.Trc("***  Choose the right transaction  ****");
            // OK reports the lower list, lbTrans2, as chosen.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The guest buttons move from the form into pnlButtons. Each Choose button is 70 high, at
        /// y -1 and y 249, beside its list. Their own DialogResult stays None, so only the click
        /// handlers set the result.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnChooseLeftTransaction = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnChooseRightTransaction = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMoveGuestsLeft
            // 
            this.Controls.Remove(this.btnMoveGuestsLeft);            
            this.pnlButtons.Controls.Add(this.btnMoveGuestsLeft);
            // 
            // btnMoveGuestsRight
            // 
            this.Controls.Remove(this.btnMoveGuestsRight);
            this.pnlButtons.Controls.Add(this.btnMoveGuestsRight);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnChooseLeftTransaction);
            this.pnlButtons.Controls.Add(this.btnChooseRightTransaction);
            this.pnlButtons.Location = new System.Drawing.Point(1, 1);
            this.pnlButtons.Size = new System.Drawing.Size(48, 320);
            // 
            // lbTrans1
            // 
            this.lbTrans1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.lbTrans1.Location = new System.Drawing.Point(50, 1);
            this.lbTrans1.Size = new System.Drawing.Size(189, 140);
            // 
            // lbTrans2
            // 
            this.lbTrans2.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.lbTrans2.Location = new System.Drawing.Point(50, 161);
            this.lbTrans2.Size = new System.Drawing.Size(189, 140);
            // 
            // btnMoveRight
            // 
            this.btnMoveRight.Image = null;
            this.btnMoveRight.Location = new System.Drawing.Point(0, 73);
            this.btnMoveRight.Size = new System.Drawing.Size(46, 34);
            this.btnMoveRight.Text = "";
            this.btnMoveRight.Image = QUAVORIX.FrontEnd.UserInterface.SplitterFormResources.GetDown();
            // 
            // btnMoveRightAll
            // 
            this.btnMoveRightAll.Image = null;
            this.btnMoveRightAll.Location = new System.Drawing.Point(0, 107);
            this.btnMoveRightAll.Size = new System.Drawing.Size(46, 34);
            this.btnMoveRightAll.Text = "";
            this.btnMoveRightAll.Image = QUAVORIX.FrontEnd.UserInterface.SplitterFormResources.GetDownAll();
            // 
            // btnMoveLeft
            // 
            this.btnMoveLeft.Image = null;
            this.btnMoveLeft.Location = new System.Drawing.Point(0, 163);
            this.btnMoveLeft.Size = new System.Drawing.Size(46, 34);
            this.btnMoveLeft.Text = "";
            this.btnMoveLeft.Image = QUAVORIX.FrontEnd.UserInterface.SplitterFormResources.GetUp();
            // 
            // btnMovePartiallyRight
            // 
            this.btnMovePartiallyRight.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnMovePartiallyRight.Image = null;
            this.btnMovePartiallyRight.Location = new System.Drawing.Point(118, 35);
            this.btnMovePartiallyRight.Size = new System.Drawing.Size(46, 34);
            this.btnMovePartiallyRight.Visible = false;
            // 
            // btnMoveAmountRight
            // 
            this.btnMoveAmountRight.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnMoveAmountRight.Image = null;
            this.btnMoveAmountRight.Location = new System.Drawing.Point(122, 205);
            this.btnMoveAmountRight.Size = new System.Drawing.Size(46, 34);
            this.btnMoveAmountRight.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnCancel.Location = new System.Drawing.Point(116, 242);
            this.btnCancel.Size = new System.Drawing.Size(46, 37);
            this.btnCancel.Text = "C";
            this.btnCancel.Visible = false;
            // 
            // lblTotal1
            // 
            this.lblTotal1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.lblTotal1.Location = new System.Drawing.Point(104, 141);
            this.lblTotal1.Size = new System.Drawing.Size(75, 18);
            // 
            // lblItemQty1
            // 
            this.lblItemQty1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.lblItemQty1.Location = new System.Drawing.Point(50, 141);
            this.lblItemQty1.Size = new System.Drawing.Size(54, 18);
            // 
            // lblTotal2
            // 
            this.lblTotal2.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.lblTotal2.Location = new System.Drawing.Point(104, 301);
            this.lblTotal2.Size = new System.Drawing.Size(75, 18);
            // 
            // lblItemQty2
            // 
            this.lblItemQty2.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.lblItemQty2.Location = new System.Drawing.Point(50, 301);
            this.lblItemQty2.Size = new System.Drawing.Size(54, 18);
            // 
            // lblGuests1
            // 
            this.lblGuests1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.lblGuests1.Location = new System.Drawing.Point(179, 141);
            this.lblGuests1.Size = new System.Drawing.Size(60, 18);
            // 
            // lblGuests2
            // 
            this.lblGuests2.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.lblGuests2.Location = new System.Drawing.Point(179, 301);
            this.lblGuests2.Size = new System.Drawing.Size(60, 18);
            // 
            // btnMoveGuestsRight
            // 
            this.btnMoveGuestsRight.Image = null;
            this.btnMoveGuestsRight.Location = new System.Drawing.Point(119, 150);
            this.btnMoveGuestsRight.Size = new System.Drawing.Size(46, 34);
            this.btnMoveGuestsRight.Text = "Move guests down";            
            // 
            // btnMoveGuestsLeft
            // 
            this.btnMoveGuestsLeft.Image = null;
            this.btnMoveGuestsLeft.Location = new System.Drawing.Point(67, 189);
            this.btnMoveGuestsLeft.Size = new System.Drawing.Size(46, 34);
            this.btnMoveGuestsLeft.Text = "Move guests up";
            this.btnMoveGuestsLeft.Visible = false;
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnContinue.Location = new System.Drawing.Point(116, 281);
            this.btnContinue.Size = new System.Drawing.Size(46, 37);
            this.btnContinue.Text = "OK";
            this.btnContinue.Visible = false;
            // 
            // btnChooseLeftTransaction
            // 
            this.btnChooseLeftTransaction.BackColor = System.Drawing.Color.Lime;
            this.btnChooseLeftTransaction.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnChooseLeftTransaction.DisplaySkinCheckbox = false;
            this.btnChooseLeftTransaction.DoubleClickToClick = true;
            this.btnChooseLeftTransaction.DrawFocusRectangle = false;
            this.btnChooseLeftTransaction.DrawInvalid = false;
            this.btnChooseLeftTransaction.DrawPushed = false;
            this.btnChooseLeftTransaction.DrawShadow = false;
            this.btnChooseLeftTransaction.ForcedParent = null;
            this.btnChooseLeftTransaction.Image = null;
            this.btnChooseLeftTransaction.InvertedColors = false;
            this.btnChooseLeftTransaction.Location = new System.Drawing.Point(0, -1);
            this.btnChooseLeftTransaction.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnChooseLeftTransaction.Name = "btnChooseLeftTransaction";
            this.btnChooseLeftTransaction.Size = new System.Drawing.Size(46, 70);
            this.btnChooseLeftTransaction.TabIndex = 10;
            this.btnChooseLeftTransaction.Text = "Choose";
            this.btnChooseLeftTransaction.UseVisualStyleBackColor = false;
            this.btnChooseLeftTransaction.Click += new System.EventHandler(this.btnChooseLeftTransaction_Click);
            // 
            // btnChooseRightTransaction
            // 
            this.btnChooseRightTransaction.BackColor = System.Drawing.Color.Lime;
            this.btnChooseRightTransaction.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnChooseRightTransaction.DisplaySkinCheckbox = false;
            this.btnChooseRightTransaction.DoubleClickToClick = true;
            this.btnChooseRightTransaction.DrawFocusRectangle = false;
            this.btnChooseRightTransaction.DrawInvalid = false;
            this.btnChooseRightTransaction.DrawPushed = false;
            this.btnChooseRightTransaction.DrawShadow = false;
            this.btnChooseRightTransaction.ForcedParent = null;
            this.btnChooseRightTransaction.Image = null;
            this.btnChooseRightTransaction.InvertedColors = false;
            this.btnChooseRightTransaction.Location = new System.Drawing.Point(0, 249);
            this.btnChooseRightTransaction.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnChooseRightTransaction.Name = "btnChooseRightTransaction";
            this.btnChooseRightTransaction.Size = new System.Drawing.Size(46, 70);
            this.btnChooseRightTransaction.TabIndex = 11;
            this.btnChooseRightTransaction.Text = "Choose";
            this.btnChooseRightTransaction.UseVisualStyleBackColor = false;
            this.btnChooseRightTransaction.Click += new System.EventHandler(this.btnChooseRightTransaction_Click);
            // 
            // PortraitChooseCorrectTableItemsForm
            // 
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Name = "PortraitChooseCorrectTableItemsForm";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

		}
    }
}
