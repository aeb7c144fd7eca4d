/*
 * Shows a remote choice list with Confirm and Reject buttons that close the form with DialogResult
 * Yes or No. SetupForm does the base list setup and then shrinks the list so it sits above the two
 * buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.TerminalServer;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;

using Plugin.AdvancedCustomerManagement.FrontEnd;

using QUAVORIX.Translation;

namespace Plugin.AdvancedCustomerManagement.Frontend.RemoteForms
{
    internal class RemoteCustomerConfirmationForm : RemoteChoiceListForm, Plugin.AdvancedCustomerManagement.FrontEnd.ICustomerConfirmationForm
    {
        RemoteButton btnConfirm, btnReject;
        public RemoteCustomerConfirmationForm()
        {
            // One bold font object is shared by both buttons, and its size is scaled by
            // FontFactor.
            Font font = new Font("Tahoma", 10 * FontFactor, FontStyle.Bold);
            btnConfirm = new RemoteButton();
            btnConfirm.Font = font;
            // The buttons sit side by side at y 289: Confirm spans x 132 to 182 and Reject spans x
            // 187 to 237, all in unscaled units.
            btnConfirm.Bounds = ScaledRectangle(132, 289, 50, 30);
            btnConfirm.Click += new EventHandler(btnConfirm_Click);
            btnConfirm.Text = Trl.T("Confirm");
            btnConfirm.BackColor = SystemColors.Control;
            this.AddControl(btnConfirm);

            btnReject = new RemoteButton();
            btnReject.Font = font;
            btnReject.Bounds = ScaledRectangle(187, 289, 50, 30);
            btnReject.Click += new EventHandler(btnReject_Click);
            btnReject.Text = Trl.T("Reject");
            btnReject.BackColor = SystemColors.Control;
            this.AddControl(btnReject);
        }

        void btnConfirm_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so that the caller of ShowDialog receives Yes.
            DialogResult = DialogResult.Yes;
            Close();
        }

        void btnReject_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        public void SetupForm( BLogic bl, DbCustomer customer, ChoiceListParameters p )
        {
            base.SetupForm( p );
            // This runs after base.SetupForm, so these are the last bounds applied to the list.
            // The list spans y 42 to 285 and ends just above the buttons at 289.
            lbList.Bounds = ScaledRectangle( 3, 42, 234, 243 );
        }
    }
}
