/*
 * Lays out the inherited SplitterForm controls for a 240×320 portrait screen: both lists stacked
 * at x 50, with item count, total and guests beneath each, and the action buttons in one column at
 * x 1.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;



namespace QUAVORIX.FrontEnd.UserInterface
{
    public class PortraitSplitterForm : SplitterForm
	{
		private System.ComponentModel.IContainer components;

		public PortraitSplitterForm()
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The guest buttons are reparented into pnlButtons after their locations are set, so those
        /// locations count from the panel's corner.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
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
            this.btnMoveRight.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnMoveRight.Image = null;
            this.btnMoveRight.Location = new System.Drawing.Point(1, 1);
            this.btnMoveRight.Size = new System.Drawing.Size(46, 34);
            this.btnMoveRight.Text = "Move down";
            // 
            // btnMoveRightAll
            // 
            this.btnMoveRightAll.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnMoveRightAll.Image = null;
            this.btnMoveRightAll.Location = new System.Drawing.Point(1, 69);
            this.btnMoveRightAll.Size = new System.Drawing.Size(46, 34);
            // 
            // btnMovePartiallyRight
            // 
            this.btnMovePartiallyRight.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnMovePartiallyRight.Image = null;
            this.btnMovePartiallyRight.Location = new System.Drawing.Point(1, 35);
            this.btnMovePartiallyRight.Size = new System.Drawing.Size(46, 34);
            // 
            // btnMoveLeft
            // 
            this.btnMoveLeft.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnMoveLeft.Image = null;
            this.btnMoveLeft.Location = new System.Drawing.Point(1, 103);
            this.btnMoveLeft.Size = new System.Drawing.Size(46, 34);
            this.btnMoveLeft.Text = "Move up";
            // 
            // btnMoveAmountRight
            // 
            this.btnMoveAmountRight.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnMoveAmountRight.Image = null;
            this.btnMoveAmountRight.Location = new System.Drawing.Point(1, 205);
            this.btnMoveAmountRight.Size = new System.Drawing.Size(46, 34);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnCancel.Location = new System.Drawing.Point(1, 242);
            this.btnCancel.Size = new System.Drawing.Size(46, 37);
            this.btnCancel.Text = "C";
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
            this.btnMoveGuestsRight.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnMoveGuestsRight.Image = null;
            this.btnMoveGuestsRight.Location = new System.Drawing.Point(1, 137);
            this.btnMoveGuestsRight.Size = new System.Drawing.Size(46, 34);
            this.btnMoveGuestsRight.Text = "Move guests down";            
            // 
            // btnMoveGuestsLeft
            // 
            this.btnMoveGuestsLeft.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnMoveGuestsLeft.Image = null;
            this.btnMoveGuestsLeft.Location = new System.Drawing.Point(1, 171);
            this.btnMoveGuestsLeft.Size = new System.Drawing.Size(46, 34);
            this.btnMoveGuestsLeft.Text = "Move guests up";
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            this.btnContinue.Location = new System.Drawing.Point(1, 281);
            this.btnContinue.Size = new System.Drawing.Size(46, 37);
            this.btnContinue.Text = "OK";

            this.Controls.Remove(this.btnMoveGuestsLeft); 
            this.pnlButtons.Controls.Add(this.btnMoveGuestsLeft);
            // 
            // btnMoveGuestsRight
            // 
            this.Controls.Remove(this.btnMoveGuestsRight);
            this.pnlButtons.Controls.Add(this.btnMoveGuestsRight);

            // 
            // PortraitSplitterForm
            // 
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Name = "PortraitSplitterForm";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
