/*
 * Shows promotions in two multi-select lists, active on the left and inactive on the right, with a
 * button panel between them. Activate and Deactivate move the selected items across through
 * MoveSelectedItems. Confirm and Cancel only set DialogResult. The lists are internal, so code in
 * the same assembly can read their contents. SetupForm, called after the constructor, fits the
 * form to the application area and lays out the three columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace Plugin.BrareVik.Frontend
{
    public partial class PromotionsForm : Form
    {
        public PromotionsForm()
        {
            InitializeComponent();
        }

        public void SetupForm()
        {
            this.Bounds = UserInterfaceHelper.ApplicationArea;            
            SkinHelper.ApplySkinToForm(this);
            UserInterfaceHelper.TranslateForm(this);
            UserInterfaceHelper.CenterWindow(this);
            // Centres the button panel and lets each list fill the space beside it. With width
            // 1024 and panel width 148, buttonsX = 512 - 74 = 438. The active list gets width 438,
            // and the inactive list starts at 586 with width 438. Bounds is set first because this
            // uses its width.
            int buttonsX = (this.Bounds.Width / 2) - this.pnlButtons.Width / 2;
            this.pnlButtons.Left = buttonsX;
            this.pnlButtons.Height = this.lbxActivePromotions.Height;
            this.lbxActivePromotions.Width = buttonsX;
            this.lbxInactivePromotions.Left = buttonsX + this.pnlButtons.Width;
            this.lbxInactivePromotions.Width = (this.Bounds.Width - this.lbxInactivePromotions.Left);
            lbxActivePromotions.MultiSelect = true;
            lbxInactivePromotions.MultiSelect = true;
        }

        private void btnDeactivate_Click(object sender, EventArgs e)
        {
            MoveSelectedItems(lbxActivePromotions, lbxInactivePromotions);
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            MoveSelectedItems(lbxInactivePromotions, lbxActivePromotions);
        }

        private void MoveSelectedItems(
            QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox sourceListBox,
            QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox destinationListBox
        )
        {
            var temp = new List<PosListBoxItem>();

            // Selected items are gathered before any removal, since removing while indexing would
            // shift later items down and skip some.
            for (int i = 0; i < sourceListBox.Count; i++)
            {
                if (sourceListBox[i].Selected)
                {
                    temp.Add(sourceListBox[i]);
                }
            }

            foreach (var item in temp)
            {
                sourceListBox.RemoveItem(item);
                destinationListBox.AddItem(item);
                // Clears the selection so moved items arrive unselected and are not carried back
                // by the next button press.
                item.Selected = false;
            }

            // Both lists scroll to their last item and repaint even when nothing was selected.
            sourceListBox.ShowLastItem();
            sourceListBox.Invalidate();
            destinationListBox.ShowLastItem();
            destinationListBox.Invalidate();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a form shown with ShowDialog; Confirm does the same with
            // OK.
            base.DialogResult = DialogResult.Cancel;
        }

        private void btConfirm_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
        }
    }
}
