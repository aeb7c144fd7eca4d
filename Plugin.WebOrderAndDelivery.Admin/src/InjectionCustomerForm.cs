/*
 * Adds a tab page with a database-bound check box to the customer editing form and checks e-mail
 * uniqueness whenever the shared controller validates user input. InitForm must run after
 * construction: it swaps in the parent form's controller, rebinds the check box to it and
 * subscribes DbController_CheckCustomerUserInput. The handler then rejects an e-mail set on
 * several selected records at once, or one already stored for another customer.
 */
using DevExpress.XtraEditors.Repository;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.WebOrderAndDelivery.Admin
{
    public class InjectionCustomerForm : FormBase
    {


        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage pgZensaroCustomer;
        private DbCheckEdit dbZensaroValid;

        /// <summary>
        /// INITIALIZE COMPONENTS
        /// </summary>
        public InjectionCustomerForm()
        {
            InitializeComponent(); //Designer initialize
        }

        /// <summary>
        /// INITIALIZE FORM WITH PARENT
        /// </summary>
        /// <param name="customersForm">The parent customers form</param>
        internal void InitForm(CustomersForm customersForm)
        {


            // Sharing the parent's controller makes this form read and validate the same selected
            // records; the check box is rebound because InitializeComponent bound it to the form's
            // own controller.
            this.dbController = customersForm.dbController;
            dbZensaroValid.DbController = this.dbController;
            this.dbController.CheckUserInput += DbController_CheckCustomerUserInput;
        }

        /// <summary>
        /// METHOD CALLED WHEN THE USER INPUT IS CHECKED
        /// </summary>
        /// <returns>False when the e-mail cannot be assigned</returns>
        private bool DbController_CheckCustomerUserInput()
        {
            // With no selected records nothing is checked and the method returns true.
            if (dbController.SelectedRecords.RecordCount > 0)
            {
                var email = dbController.SelectedRecords["email"].ToString();

                if (!string.IsNullOrWhiteSpace(email))
                {
                    // For example, two selected customers with a non-blank e-mail give a warning
                    // and false, because one address cannot belong to both.
                    if (dbController.SelectedRecords.RecordCount > 1)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("It's not possible to assign the same email to more than one customer."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // The first record's id is excluded from the count below, so a customer
                    // keeping its own unchanged e-mail does not conflict with itself.
                    var customerId = SafeConvert.ToInt32(dbController.SelectedRecords.GetRecord(0)["id"]);

                    var sql =
                        $@"SELECT count(*) 
                          FROM customers
                          WHERE email = {SqlHelper.Quote(email)} 
                          AND id <> {customerId} ";

                    // Any count above zero means another customers row already holds this e-mail.
                    if (SafeConvert.ToInt32(Globals.Server.ExecuteScalar(Globals.DbAlias, sql)) > 0)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("The e-mail used is already associated to a customer.\nPlease use another e-mail."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// DISPOSE OF COMPONENTS
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the single tab and binds the check box to the IS_ZENSARO_VALID field with a
        /// default value of true.
        /// </summary>
        private void InitializeComponent()
        {
            tabControl = new DevExpress.XtraTab.XtraTabControl();
            pgZensaroCustomer = new DevExpress.XtraTab.XtraTabPage();
            dbZensaroValid = new DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            pgZensaroCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dbZensaroValid.Properties).BeginInit();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(tabControl);
            pnlControls.Size = new Size(687, 561);
            // 
            // dbController
            // 
            dbController.DbTableName = "CUSTOMERS";
            // 
            // tabControl
            // 
            tabControl.Location = new Point(0, 5);
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = pgZensaroCustomer;
            tabControl.Size = new Size(682, 556);
            tabControl.TabIndex = 0;
            tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { pgZensaroCustomer });
            // 
            // pgZensaroCustomer
            // 
            pgZensaroCustomer.Controls.Add(dbZensaroValid);
            pgZensaroCustomer.Name = "pgZensaroCustomer";
            pgZensaroCustomer.Size = new Size(676, 528);
            pgZensaroCustomer.Text = "Web Order And Delivery";
            // 
            // dbZensaroValid
            // 
            dbZensaroValid.DbController = dbController;
            dbZensaroValid.DbFieldName = "IS_ZENSARO_VALID";
            dbZensaroValid.DefaultValue = true;
            dbZensaroValid.Location = new Point(33, 32);
            dbZensaroValid.Name = "dbZensaroValid";
            dbZensaroValid.Properties.Caption = "Is Valid On Zensaro";
            dbZensaroValid.Size = new Size(190, 19);
            dbZensaroValid.TabIndex = 0;
            // 
            // InjectionCustomerForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(884, 561);
            Name = "InjectionCustomerForm";
            Text = "InjectionForm";
            ((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            pgZensaroCustomer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dbZensaroValid.Properties).EndInit();
            ResumeLayout(false);



        }
    }
}
