/*
 * Shows two list boxes side by side, with a column of move buttons between them and item-quantity,
 * total and guest labels under each list. SetupForm stretches the form over the application area
 * and rebuilds the layout from the sizes the designer set, so it must run after the constructor.
 * Cancel and Continue only set DialogResult. The ISplitForm members expose the lists, labels and
 * move buttons through interfaces.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public partial class SplitterForm : Form, ISplitForm
    {
        public SplitterForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Width example: with a 1024-wide area and the 96-wide panel, buttonsWidth is 512 - 48 =
        /// 464. The panel starts at 464, and the left list is 464 wide, so it ends where the panel
        /// begins. The right list starts at 560 and is 1024 - 560 = 464 wide.
        /// </summary>
        public virtual void SetupForm()
        {
            Bounds = UserInterfaceHelper.ApplicationArea;

            int buttonsWidth = Bounds.Width / 2 - pnlButtons.Width / 2;
            pnlButtons.Left = buttonsWidth;

            pnlButtons.Height = lbTrans1.Height;
            int heightAll = 0;
            // The buttons are keyed by Top so the loop below restacks them in their designed
            // top-to-bottom order. Two buttons with the same Top would make Add throw.
            SortedDictionary<int, PosButton2> list = new SortedDictionary<int, PosButton2>();
            foreach (Control ctrl in pnlButtons.Controls)
                if (ctrl as PosButton2 != null)
                {
                    heightAll += ctrl.Height;
                    list.Add(ctrl.Top, ctrl as PosButton2);
                }
            // Buttons are resized only when their combined height exceeds the panel, and then each
            // gets an equal integer share. Example: the seven designer buttons total 5*72 + 2*64 =
            // 488. With a 400-high panel, each becomes 57 high, stacked at 0, 57, 114 and so on.
            // That leaves 1 pixel unused at the bottom.
            if (heightAll > pnlButtons.Height)
            {
                int h = pnlButtons.Height / list.Count;
                int currentTop = 0;
                foreach (int otop in list.Keys)
                {
                    list[otop].Height = h;
                    list[otop].Top = currentTop;
                    currentTop = list[otop].Bottom;
                }
            }

            lbTrans1.Width = buttonsWidth;

            lbTrans2.Left = buttonsWidth + pnlButtons.Width;
            lbTrans2.Width = Bounds.Width - lbTrans2.Left;
            // Each move button gets its skin image by identifier. The designer's default image is
            // passed along with it.
            btnMoveLeft.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Left, SplitterFormResources.GetLeft());
            btnMoveRight.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Right, SplitterFormResources.GetRight());
            btnMoveRightAll.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.RightAll, SplitterFormResources.GetRightAll());
            btnMovePartiallyRight.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Fractionate, SplitterFormResources.GetRightPartially());
            btnMoveAmountRight.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Divide, SplitterFormResources.GetRightAmount());

            // Overrides the designer's single selection for both lists.
            lbTrans1.MultiSelect = true;
            lbTrans2.MultiSelect = true;

            UserInterfaceHelper.TranslateForm(this);
            SkinHelper.ApplySkinToForm(this);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            
            QUAVORIX.Debug.Trace.Trc("***  Split button 'Cancel' clicked  ****");
            // On a form shown with ShowDialog, setting DialogResult closes it and returns this
            // value to the caller.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
          
            QUAVORIX.Debug.Trace.Trc("***  Split button 'Continue' clicked  ****");
            this.DialogResult = DialogResult.OK;

        }

        private void SplitterForm_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on every show and every hide.
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        #region ISplitForm Members

        /// <summary>
        /// These explicit implementations hand out the designer fields themselves. Cancel and
        /// Continue are not exposed.
        /// </summary>
        Interfaces.IPosListBox ISplitForm.lbTrans1
        {
            get { return lbTrans1; }
        }

        Interfaces.IPosListBox ISplitForm.lbTrans2
        {
            get { return lbTrans2; }
        }

        Interfaces.ILabel ISplitForm.lblGuests1
        {
            get { return lblGuests1; }
        }

        Interfaces.ILabel ISplitForm.lblGuests2
        {
            get { return lblGuests2; }
        }

        Interfaces.IPosButton ISplitForm.btnMoveRight
        {
            get { return btnMoveRight; }
        }

        Interfaces.IPosButton ISplitForm.btnMovePartiallyRight
        {
            get { return btnMovePartiallyRight; }
        }

        Interfaces.IPosButton ISplitForm.btnMoveRightAll
        {
            get { return btnMoveRightAll; }
        }

        Interfaces.IPosButton ISplitForm.btnMoveLeft
        {
            get { return btnMoveLeft; }
        }

        Interfaces.IPosButton ISplitForm.btnMoveGuestsRight
        {
            get { return btnMoveGuestsRight; }
        }

        Interfaces.ILabel ISplitForm.lblTotal1
        {
            get { return lblTotal1; }
        }

        Interfaces.ILabel ISplitForm.lblTotal2
        {
            get { return lblTotal2; }
        }

        Interfaces.ILabel ISplitForm.lblItemQty2
        {
            get { return lblItemQty2; }
        }

        Interfaces.ILabel ISplitForm.lblItemQty1
        {
            get { return lblItemQty1; }
        }

        Interfaces.IPosButton ISplitForm.btnMoveGuestsLeft
        {
            get { return btnMoveGuestsLeft; }
        }

        Interfaces.IPosButton ISplitForm.btnMoveAmountRight
        {
            get { return btnMoveAmountRight; }
        }

        #endregion
    }
}
