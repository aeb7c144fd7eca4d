/*
 * Adds extra data-bound fields to two admin forms once each form has been initialized.
 * Registration subscribes one handler to the plugin manager's form-initialized event. The handler
 * checks each form's runtime type and sends shops forms and payments forms to separate
 * customization methods, leaving every other form as it is. Each new editor is bound to the owning
 * form's own dbController by field name, which ties its value to that form's record. No state is
 * kept between calls, so each initialized form gets its own new controls.
 */
using System;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using System.Windows.Forms;
using DevExpress.XtraTab;
using System.Drawing;

namespace Plugin.TALTATOR.X3.Admin
{
    public class Plugin : IPlugin
    {
        /// <summary>
        /// Only hooks the initialization event; the value false is returned to the plugin manager
        /// unconditionally.
        /// </summary>
        public Boolean Register(PluginManager PM, QUAVORIX.Admin.MainForm mainForm)
        {
            PM.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
            return false;
        }

        /// <summary>
        /// Runs once per initialized form; each branch casts with as only after the is test has
        /// matched, so the argument passed on is never null.
        /// </summary>
        void PM_OnFormBaseInitialized(FormBase form)
        {
            if (form is ShopsForm)
            {
                CustomizeShopsForm(form as ShopsForm);
            }
            else if (form is PaymentsForm)
            {
                CustomizePaymentsForm(form as PaymentsForm);
            }


        }

        void CustomizeShopsForm(ShopsForm shopsForm)
        {
            // If no control has that name, or it is not an XtraTabControl, the as cast gives null
            // and the form is left unchanged.
            XtraTabControl xtraTabControl = shopsForm.GetControlByName("tabControl") as XtraTabControl;
            if (xtraTabControl != null)
            {
                // The new page is appended after the form's existing tabs.
                XtraTabPage xtraTabPage = new XtraTabPage();
                xtraTabPage.Text = Trl.T("Export to X3");
                xtraTabControl.TabPages.Add(xtraTabPage);

                // Bound to the EXTRACT_X3 field; it is the only control here that sets a
                // SearchMode.
                DbCheckEdit cbExportToX3 = new DbCheckEdit()
                {
                    DbController = shopsForm.dbController,
                    DbFieldName = "EXTRACT_X3",
                    Name = "cbExportToX3",
                    Size = new System.Drawing.Size(140, 13),
                    Location = new System.Drawing.Point(50, 50),
                    Text = Trl.T("Export to X3"),
                    TabIndex = 1,
                    SearchMode = DbSearchMode.Like
                };

                xtraTabPage.Controls.Add(cbExportToX3);

                // Labels are plain WinForms labels with no binding. Each one starts at x=50 and is
                // 140 wide, so it ends at x=190, exactly where its editor begins. The label and
                // editor rows sit at y=90, 140 and 180.
                Label lblCodeCompanyX3 = new Label()
                {
                    Name = "lblCodeCompanyX3",
                    Size = new System.Drawing.Size(140, 13),
                    Location = new System.Drawing.Point(50, 90),
                    Text = Trl.T("Code company counting X3"),
                };

                xtraTabPage.Controls.Add(lblCodeCompanyX3);
                DbTextEdit edCodeCompanyX3 = new DbTextEdit()
                {
                    DbController = shopsForm.dbController,
                    DbFieldName = "CODE_COMPANY_COUNTING",
                    Name = "edCodeCompanyX3",
                    Location = new Point(190, 90),
                    Size = new Size(140, 50),
                    TabIndex = 2,
                };
                xtraTabPage.Controls.Add(edCodeCompanyX3);

                Label lblCodeShopX3 = new Label()
                {
                    Name = "lblCodeShopX3",
                    Size = new System.Drawing.Size(140, 13),
                    Location = new System.Drawing.Point(50, 140),
                    Text = Trl.T("Code shop company X3"),
                };
                xtraTabPage.Controls.Add(lblCodeShopX3);

                DbTextEdit edCodeShopX3 = new DbTextEdit()
                {
                    DbController = shopsForm.dbController,
                    DbFieldName = "CODE_SHOP_COUNTING",
                    Name = "edCodeShopX3",
                    Location = new Point(190, 140),
                    Size = new Size(140, 50),
                    TabIndex = 3,
                };
                xtraTabPage.Controls.Add(edCodeShopX3);

                Label lblExtractFromDate = new Label()
                {
                    Name = "lblExtractFromDate",
                    Size = new System.Drawing.Size(140, 13),
                    Location = new System.Drawing.Point(50, 180),
                    Text = Trl.T("Extract from date YYYYMMDD"),
                };
                xtraTabPage.Controls.Add(lblExtractFromDate);

                // The YYYYMMDD format appears only in the label text; nothing in this method
                // checks the value that is entered.
                DbTextEdit edExtractFromDate = new DbTextEdit()
                {
                    DbController = shopsForm.dbController,
                    DbFieldName = "EXTRACT_FROM_DATE",
                    Name = "edExtractFromDate",
                    Location = new Point(190, 180),
                    Size = new Size(140, 50),
                    TabIndex = 3,
                };
                xtraTabPage.Controls.Add(edExtractFromDate);

            }
        }

        void CustomizePaymentsForm(PaymentsForm paymentsForm)
        {
            // Guards direct calls; coming from the handler the argument is already non-null.
            if (paymentsForm == null)
                return;

            // Unlike the shops form, no new page is created here: the checkbox goes onto an
            // existing page found by name, and nothing is added if that page is missing.
            XtraTabPage xtraTabPage = paymentsForm.GetControlByName("tabMainParameters") as XtraTabPage;
            if (xtraTabPage != null)
            {
                // Placed at y=400 on that page and bound to the STORNARE_DAI_CORRISPETTIVI field
                // of the payments record.
                DbCheckEdit cbStornareDaiCorrispettivi = new DbCheckEdit()
                {
                    DbController = paymentsForm.dbController,
                    DbFieldName = "STORNARE_DAI_CORRISPETTIVI",
                    Name = "cbStornareDaiCorrispettivi",
                    Size = new System.Drawing.Size(180, 13),
                    Location = new System.Drawing.Point(20, 400),
                    Text = Trl.T("Stornare Dai Corrispettivi per X3"),
                    TabIndex = 1
                };

                xtraTabPage.Controls.Add(cbStornareDaiCorrispettivi);
            }
        }

    }
}
