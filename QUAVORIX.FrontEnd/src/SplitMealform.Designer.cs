using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
namespace QUAVORIX.FrontEnd
{
	public partial class SplitMealForm 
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
            this.lbTrans1.DrawInvalid = false;
            this.lbTrans1.Header = null;
            this.lbTrans1.ItemHeightPercent = 130;
            this.lbTrans1.Location = new System.Drawing.Point(0, 0);
            this.lbTrans1.MinimumSize = new System.Drawing.Size(55, 45);
            this.lbTrans1.MultiSelect = false;
            this.lbTrans1.Name = "lbTrans1";
            this.lbTrans1.ScrollButtonsPercentWidth = 13;
            this.lbTrans1.ShowCloseButton = false;
            this.lbTrans1.ShowPrintButton = false;
            this.lbTrans1.ShowTrainingBackground = false;
            this.lbTrans1.Size = new System.Drawing.Size(280, 461);
            this.lbTrans1.SkipItemColumns = true;
            this.lbTrans1.TabIndex = 0;
            // 
            // lbTrans2
            // 
            this.lbTrans2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTrans2.AutomaticScrollHandling = true;
            this.lbTrans2.BackColor = System.Drawing.SystemColors.Window;
            this.lbTrans2.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbTrans2.ButtonsOnLeft = false;
            this.lbTrans2.DrawInvalid = false;
            this.lbTrans2.Header = null;
            this.lbTrans2.ItemHeightPercent = 130;
            this.lbTrans2.Location = new System.Drawing.Point(376, 0);
            this.lbTrans2.MinimumSize = new System.Drawing.Size(55, 45);
            this.lbTrans2.MultiSelect = false;
            this.lbTrans2.Name = "lbTrans2";
            this.lbTrans2.ScrollButtonsPercentWidth = 13;
            this.lbTrans2.ShowCloseButton = false;
            this.lbTrans2.ShowPrintButton = false;
            this.lbTrans2.ShowTrainingBackground = false;
            this.lbTrans2.Size = new System.Drawing.Size(280, 461);
            this.lbTrans2.SkipItemColumns = true;
            this.lbTrans2.TabIndex = 2;
            // 
            // lblGuests2
            // 
            this.lblGuests2.Location = new System.Drawing.Point(490, 16);
            // 
            // btnMoveGuestsLeft
            // 
            this.btnMoveGuestsLeft.Location = new System.Drawing.Point(370, 16);
            // 
            // SplitMealForm
            // 
            this.ClientSize = new System.Drawing.Size(654, 501);
            this.Name = "SplitMealForm";
            this.ResumeLayout(false);
		}
	}
}
