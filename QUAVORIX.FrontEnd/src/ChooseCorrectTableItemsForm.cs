/*
 * A dialog built on SplitterForm that shows two transactions side by side so the user can keep one
 * of them. The constructor hides the inherited move-amount, move-partially, cancel and continue
 * buttons. The two lime buttons close the dialog by setting DialogResult: Cancel for left and OK
 * for right. The caller reads the choice from the result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;


namespace QUAVORIX.FrontEnd
{
	public class ChooseCorrectTableItemsForm : SplitterForm
	{
		public PosButton2 btnChooseLeftTransaction;
		public PosButton2 btnChooseRightTransaction;
		public PosButton2 btnMoveLeft2;
		System.ComponentModel.IContainer components;
		Label lblMessage;

		public ChooseCorrectTableItemsForm()
		{
			InitializeComponent();

			btnMoveAmountRight.Visible = false;
			btnMovePartiallyRight.Visible = false;

			btnCancel.Visible = false;
			btnContinue.Visible = false;
		}

		private void btnChooseLeftTransaction_Click(object sender, EventArgs e)
		{
			Trace.Trc("***  Choose the left transaction  ****");

			// Cancel here means the left transaction was picked, not that the dialog was
			// abandoned. The caller has to treat Cancel as a left choice.
			DialogResult = DialogResult.Cancel;
		}

		private void btnChooseRightTransaction_Click(object sender, EventArgs e)
		{
			Trace.Trc("***  Choose the right transaction  ****");

			// OK stands for keeping the right-hand transaction.
			DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.btnChooseLeftTransaction = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.btnChooseRightTransaction = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.lblMessage = new System.Windows.Forms.Label();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Location = new System.Drawing.Point(280, 42);
			this.pnlButtons.Size = new System.Drawing.Size(96, 435);
			// 
			// lbTrans1
			// 
			this.lbTrans1.Location = new System.Drawing.Point(0, 42);
			this.lbTrans1.Size = new System.Drawing.Size(280, 400);
			// 
			// lbTrans2
			// 
			this.lbTrans2.Location = new System.Drawing.Point(376, 42);
			this.lbTrans2.Size = new System.Drawing.Size(280, 400);
			// 
			// btnMoveRight
			// 
			this.btnMoveRight.Location = new System.Drawing.Point(0, 3);
			// 
			// btnMoveRightAll
			// 
			this.btnMoveRightAll.Location = new System.Drawing.Point(0, 328);
			// 
			// btnMovePartiallyRight
			// 
			this.btnMovePartiallyRight.Location = new System.Drawing.Point(-255, 95);
			this.btnMovePartiallyRight.Visible = false;
			// 
			// btnMoveLeft
			// 
			this.btnMoveLeft.Location = new System.Drawing.Point(0, 81);
			// 
			// btnMoveAmountRight
			// 
			this.btnMoveAmountRight.Location = new System.Drawing.Point(-255, 239);
			this.btnMoveAmountRight.Visible = false;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(-255, 258);
			this.btnCancel.Visible = false;
			// 
			// lblTotal1
			// 
			this.lblTotal1.Location = new System.Drawing.Point(88, 445);
			// 
			// lblItemQty1
			// 
			this.lblItemQty1.Location = new System.Drawing.Point(0, 445);
			// 
			// lblTotal2
			// 
			this.lblTotal2.Location = new System.Drawing.Point(464, 445);
			// 
			// lblItemQty2
			// 
			this.lblItemQty2.Location = new System.Drawing.Point(376, 445);
			// 
			// lblGuests1
			// 
			this.lblGuests1.Location = new System.Drawing.Point(0, 481);
			this.lblGuests1.Size = new System.Drawing.Size(112, 32);
			// 
			// lblGuests2
			// 
			this.lblGuests2.Location = new System.Drawing.Point(544, 481);
			this.lblGuests2.Size = new System.Drawing.Size(112, 32);
			// 
			// btnMoveGuestsRight
			// 
			this.btnMoveGuestsRight.Location = new System.Drawing.Point(168, 481);
			// 
			// btnMoveGuestsLeft
			// 
			this.btnMoveGuestsLeft.Location = new System.Drawing.Point(376, 481);
			// 
			// btnContinue
			// 
			this.btnContinue.Location = new System.Drawing.Point(-255, 322);
			this.btnContinue.Visible = false;
			// 
			// btnChooseLeftTransaction
			// 
			this.btnChooseLeftTransaction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnChooseLeftTransaction.BackColor = System.Drawing.Color.Lime;
			this.btnChooseLeftTransaction.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnChooseLeftTransaction.DisplaySkinCheckbox = false;
			this.btnChooseLeftTransaction.DoubleClickToClick = true;
			this.btnChooseLeftTransaction.DrawFocusRectangle = false;
			this.btnChooseLeftTransaction.DrawInvalid = false;
			this.btnChooseLeftTransaction.DrawPushed = false;
			this.btnChooseLeftTransaction.DrawShadow = false;
			this.btnChooseLeftTransaction.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnChooseLeftTransaction.ForcedParent = null;
			this.btnChooseLeftTransaction.Image = null;
			this.btnChooseLeftTransaction.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.MIDDLE;
			this.btnChooseLeftTransaction.InvertedColors = false;
			this.btnChooseLeftTransaction.Location = new System.Drawing.Point(43, 523);
			this.btnChooseLeftTransaction.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnChooseLeftTransaction.Name = "btnChooseLeftTransaction";
			this.btnChooseLeftTransaction.Size = new System.Drawing.Size(182, 55);
			this.btnChooseLeftTransaction.TabIndex = 8;
			this.btnChooseLeftTransaction.TabStop = false;
			this.btnChooseLeftTransaction.Text = "Choose Left";
			this.btnChooseLeftTransaction.UseVisualStyleBackColor = false;
			this.btnChooseLeftTransaction.Click += new System.EventHandler(this.btnChooseLeftTransaction_Click);
			// 
			// btnChooseRightTransaction
			// 
			this.btnChooseRightTransaction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnChooseRightTransaction.BackColor = System.Drawing.Color.Lime;
			this.btnChooseRightTransaction.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnChooseRightTransaction.DisplaySkinCheckbox = false;
			this.btnChooseRightTransaction.DoubleClickToClick = true;
			this.btnChooseRightTransaction.DrawFocusRectangle = false;
			this.btnChooseRightTransaction.DrawInvalid = false;
			this.btnChooseRightTransaction.DrawPushed = false;
			this.btnChooseRightTransaction.DrawShadow = false;
			this.btnChooseRightTransaction.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnChooseRightTransaction.ForcedParent = null;
			this.btnChooseRightTransaction.Image = null;
			this.btnChooseRightTransaction.ImagePosition = QUAVORIX.FrontEnd.UserInterface.Controls.ImgPosition.MIDDLE;
			this.btnChooseRightTransaction.InvertedColors = false;
			this.btnChooseRightTransaction.Location = new System.Drawing.Point(426, 523);
			this.btnChooseRightTransaction.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnChooseRightTransaction.Name = "btnChooseRightTransaction";
			this.btnChooseRightTransaction.Size = new System.Drawing.Size(182, 55);
			this.btnChooseRightTransaction.TabIndex = 7;
			this.btnChooseRightTransaction.TabStop = false;
			this.btnChooseRightTransaction.Text = "Choose Right";
			this.btnChooseRightTransaction.UseVisualStyleBackColor = false;
			this.btnChooseRightTransaction.Click += new System.EventHandler(this.btnChooseRightTransaction_Click);
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblMessage.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMessage.Location = new System.Drawing.Point(0, 4);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(656, 35);
			this.lblMessage.TabIndex = 9;
			this.lblMessage.Text = "Please select the transaction to keep";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ChooseCorrectTableItemsForm
			// 
			this.ClientSize = new System.Drawing.Size(654, 586);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnChooseLeftTransaction);
			this.Controls.Add(this.btnChooseRightTransaction);
			this.Name = "ChooseCorrectTableItemsForm";
			this.Controls.SetChildIndex(this.lblGuests1, 0);
			this.Controls.SetChildIndex(this.lblGuests2, 0);
			this.Controls.SetChildIndex(this.btnMoveGuestsRight, 0);
			this.Controls.SetChildIndex(this.btnChooseRightTransaction, 0);
			this.Controls.SetChildIndex(this.btnMoveGuestsLeft, 0);
			this.Controls.SetChildIndex(this.btnChooseLeftTransaction, 0);
			this.Controls.SetChildIndex(this.lbTrans1, 0);
			this.Controls.SetChildIndex(this.pnlButtons, 0);
			this.Controls.SetChildIndex(this.lbTrans2, 0);
			this.Controls.SetChildIndex(this.lblItemQty1, 0);
			this.Controls.SetChildIndex(this.lblTotal1, 0);
			this.Controls.SetChildIndex(this.lblItemQty2, 0);
			this.Controls.SetChildIndex(this.lblTotal2, 0);
			this.Controls.SetChildIndex(this.lblMessage, 0);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
