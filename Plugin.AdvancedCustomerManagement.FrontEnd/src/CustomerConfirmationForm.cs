/*
 * Shows a customer's details in the inherited choice list as a modal dialog where the operator
 * confirms, rejects or edits that customer. The public SetupForm must run before the form is
 * shown: it stores the business logic object and the customer in fields, appends detail rows to
 * the given list parameters and passes them to the base form. Confirm and Reject close the dialog
 * with Yes or No. Modify keeps the dialog open: it runs the modification dialog, then clears and
 * rebuilds the list from freshly built parameters.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
    internal class CustomerConfirmationForm : ChoiceListForm, ICustomerConfirmationForm
    {
        /// <summary>
        /// Null until the public SetupForm runs; the row building and GetCustomerField read it
        /// without a check, so they fail if it was never set.
        /// </summary>
        private DbCustomer currentCustomer;
        /// <summary>
        /// Also null until the public SetupForm; btnModify_Click reads its DB and message methods
        /// through it.
        /// </summary>
        private BLogic BL = null;
        private PosButton2 btnReject;
        private PosButton2 btnModify;
        private PosButton2 btnConfirm;

        public CustomerConfirmationForm()
        {
            InitializeComponent();
            // The form takes the application area's bounds here, and the private SetupForm later
            // places the buttons from Bounds.Height.
            this.Bounds = UserInterfaceHelper.ApplicationArea;
            SkinHelper.ApplySkinToForm(this);
            UserInterfaceHelper.TranslateForm(this);
            UserInterfaceHelper.CenterWindow(this);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // btnReject
            // 
            this.btnReject = new PosButton2();
            this.btnReject.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnReject.DialogResult = DialogResult.None;
            this.btnReject.DisplaySkinCheckbox = false;
            this.btnReject.DoubleClickToClick = true;
            this.btnReject.DrawFocusRectangle = false;
            this.btnReject.DrawInvalid = false;
            this.btnReject.DrawPushed = false;
            this.btnReject.DrawShadow = false;
            this.btnReject.Font = new global::System.Drawing.Font("Arial", 21.75F, global::System.Drawing.FontStyle.Bold);
            this.btnReject.ForcedParent = null;
            this.btnReject.Image = null;
            this.btnReject.InvertedColors = false;
            this.btnReject.Location = new global::System.Drawing.Point(455, 410);
            this.btnReject.MinimumSize = new global::System.Drawing.Size(30, 20);
            this.btnReject.Name = "btnReject";
            this.btnReject.Size = new global::System.Drawing.Size(165, 50);
            this.btnReject.TabIndex = 3;
            this.btnReject.TabStop = false;
            this.btnReject.Text = "Reject";
            this.btnReject.UseVisualStyleBackColor = true;
            this.btnReject.Click += new EventHandler(this.btnReject_Click);

            // 
            // btnConfirm
            // 
            this.btnConfirm = new PosButton2();
            this.btnConfirm.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnConfirm.DialogResult = DialogResult.None;
            this.btnConfirm.DisplaySkinCheckbox = false;
            this.btnConfirm.DoubleClickToClick = true;
            this.btnConfirm.DrawFocusRectangle = false;
            this.btnConfirm.DrawInvalid = false;
            this.btnConfirm.DrawPushed = false;
            this.btnConfirm.DrawShadow = false;
            this.btnConfirm.Font = new global::System.Drawing.Font("Arial", 21.75F, global::System.Drawing.FontStyle.Bold);
            this.btnConfirm.ForcedParent = null;
            this.btnConfirm.Image = null;
            this.btnConfirm.InvertedColors = false;
            this.btnConfirm.Location = new global::System.Drawing.Point(280, 410);
            this.btnConfirm.MinimumSize = new global::System.Drawing.Size(30, 20);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new global::System.Drawing.Size(165, 50);
            this.btnConfirm.TabIndex = 3;
            this.btnConfirm.TabStop = false;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);

            // 
            // btnModify
            // 
            this.btnModify = new PosButton2();
            this.btnModify.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
            this.btnModify.DialogResult = DialogResult.None;
            this.btnModify.DisplaySkinCheckbox = false;
            this.btnModify.DoubleClickToClick = true;
            this.btnModify.DrawFocusRectangle = false;
            this.btnModify.DrawInvalid = false;
            this.btnModify.DrawPushed = false;
            this.btnModify.DrawShadow = false;
            this.btnModify.Font = new global::System.Drawing.Font("Arial", 21.75F, global::System.Drawing.FontStyle.Bold);
            this.btnModify.ForcedParent = null;
            this.btnModify.Image = null;
            this.btnModify.InvertedColors = false;
            this.btnModify.Location = new global::System.Drawing.Point(10, 410);
            this.btnModify.MinimumSize = new global::System.Drawing.Size(30, 20);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new global::System.Drawing.Size(165, 50);
            this.btnModify.TabIndex = 3;
            this.btnModify.TabStop = false;
            this.btnModify.Text = "Modif";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new EventHandler(this.btnModify_Click);

            // 
            // ChoiceListForm
            // 
            this.lbList.Size = new global::System.Drawing.Size(610, 344);
            this.ClientSize = new global::System.Drawing.Size(632, 468);
            this.Controls.Add(this.btnReject);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnModify);
            this.Name = "CustomerConfirmationForm";
            this.ResumeLayout(false);
        }


        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // The result is set before Close so the caller of ShowDialog receives Yes for a
            // confirmed customer.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btnReject_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        public void SetupForm(BLogic bl, DbCustomer customer, ChoiceListParameters p)
        {
            this.BL = bl;
            this.currentCustomer = customer;
            // The rows built below are appended after any items the caller already put into p.
            SetupForm(p);
        }

        private void SetupForm(ChoiceListParameters p)
        {
            // Billing rows whose field is missing are skipped, but the strikeout separators are
            // always added, even when nothing lies between them.
            p.AddItem("");
            // Only the date part of the anniversary is passed to the translated format string.
            p.AddItem(Trl.T("Anniversary:    {0}", currentCustomer.Anniversary.Date));
            p.AddItem("*StrikeoutLine*");
            // show billing info
            string val = GetCustomerField("BILLING_DESCRIPTION");
            if (val != null)
                p.AddItem(Trl.T("Billing description:    {0}", val));
            val = GetCustomerField("BILLING_ADDRESS");
            if (val != null)
                p.AddItem(Trl.T("Billing adddress:    {0}", val));
            val = GetCustomerField("BILLING_ZIP_CODE");
            if (val != null)
                p.AddItem(Trl.T("Billing zip code:    {0}", val));
            val = GetCustomerField("BILLING_CITY");
            if (val != null)
                p.AddItem(Trl.T("Billing city:    {0}", val));
            p.AddItem("*StrikeoutLine*");
            val = GetCustomerField("CREATION_DATE");
            if (val != null)
                p.AddItem(Trl.T("Customer creation date:    {0}", val));
            val = GetCustomerField("LAST_TRANSACTION_DATE");
            if (val != null)
                p.AddItem(Trl.T("Last transaction date:    {0}", val));
            base.SetupForm(p);
            // The designer texts, including "Modif", are replaced by translated texts each time
            // the list is set up.
            btnConfirm.Text = Trl.T("Confirm");
            btnReject.Text = Trl.T("Reject");
            btnModify.Text = Trl.T("Modify");
            // Buttons sit 32 pixels above the bottom of the form's bounds, so they follow the size
            // set from the application area rather than the designer location of 410.
            btnConfirm.Top = btnReject.Top = btnModify.Top = this.Bounds.Height - btnConfirm.Height - 32;
            // Reject is right-aligned with the list and Confirm is placed 10 pixels to its left;
            // Modify keeps its designer position on the left.
            btnReject.Left = this.lbList.Right - btnReject.Width;
            btnConfirm.Left = btnReject.Left - btnConfirm.Width - 10;
        }

        /// <summary>
        /// Looks up a non-standard field by exact, case-sensitive name and returns the first match
        /// as text, or null when no field has that name so the caller can leave the row out.
        /// </summary>
        private string GetCustomerField(string name)
        {
            foreach (NonStandardField nsf in currentCustomer.OtherFields)
            {
                if (nsf.Name == name)
                {
                    // Only the first field with a matching name is used, and its value is turned
                    // into text with ToString.
                    return nsf.Value.ToString();
                }
            }
            return null;

        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            // Editing is refused while the till is offline, and the list is left unchanged.
            if (BL.DB.Online)
            {
                CustomerModificationForm f = new CustomerModificationForm();
                f.SetupForm(BL, currentCustomer);
                f.ShowDialog();
                f.Dispose();
                // The dialog may have changed the customer, so the list parameters are rebuilt and
                // the list is cleared before it is filled again; otherwise the old rows would
                // remain.
                ChoiceListParameters p = BL.GetCustomerInfoChoiceListParameters(currentCustomer, null, null);
                // The parameters are fetched before the list is cleared, so the list is emptied
                // only after new rows are ready.
                lbList.Clear();
                SetupForm(p);
                // The repaint shows the rebuilt rows and the moved buttons while the dialog stays
                // open.
                this.Refresh();
            }
            else
            {
                // Offline, the operator only sees this error and the confirmation dialog stays
                // open with its old rows.
                BL.MsgError(Trl.T("Customer modification allowed only when till is online"));
            }
        }

        /// <summary>
        /// Explicit interface implementation so callers using the interface get the modal result of
        /// Confirm (Yes) or Reject (No).
        /// </summary>
        DialogResult ICustomerConfirmationForm.ShowDialog()
        {
            // Returns No for Reject and Yes for Confirm, because those handlers set DialogResult
            // before closing the form.
            return base.ShowDialog();
        }
    }
}
