/*
 * Extends the admin application through PluginManager events. It adds a keyboard key type with
 * four functions, two till permissions and one enhanced-info entry. When certain standard forms
 * finish initializing, it adds extra controls to them. On the tills, articles and production
 * centers forms, it builds a tab whose controls write extra columns through that form's own
 * dbController. The articles tab also has an unbound, read-only article ID box, which the
 * controller's clear and assign events fill in. The shared field pointing at that box is therefore
 * re-pointed before each handler runs.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using DevExpress.XtraTab;

namespace Plugin.QSRAutomations.Admin
{
    public class QSRAutomationsPlugin : IPlugin
    {
        /// <summary>
        /// Reassigned on every SetupArticlesForm call. Each form's clear and assign events point
        /// it back at that form's own box before the handlers write to it.
        /// </summary>
        private DbTextEdit edQSRAArticleID;

        /// <summary>
        /// Only subscribes the handlers; none of the setup below runs until the manager raises
        /// these events.
        /// </summary>
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            PM.OnKeyboardDefined += OnKeyboardDefined;

            PM.OnFormBaseInitialized += OnFormBaseInitialized;
            PM.OnEnhancedInfoDefined += OnEnhancedInfoDefined;
            PM.OnPermissionsDefined += PM_OnPermissionsDefined;

            return false;
        }

        private void OnEnhancedInfoDefined(List<ImageComboBoxItem> items)
        {
            // Appends to the list passed in by the event, so entries already in it keep their
            // order.
            items.Add(new ImageComboBoxItem(Trl.T("Dine Time Destination"), 332, -1));
        }
        private void PM_OnPermissionsDefined()
        {
            // Each permission is registered by its string key, and its caption goes through
            // translation.
            QUAVORIX.Admin.Admin.AddTillPermission("QSRAEnableDisablePrinters", Trl.T("Allow operator to enable/disable production centers printers"));
            QUAVORIX.Admin.Admin.AddTillPermission("QSREnableCleanNotPaiedTable", Trl.T("Allow operator to clean a table still not totally paied"));
        }

        private void OnKeyboardDefined(ParametersList keyParameters)
        {
            CodeDescriptionList functions = new CodeDescriptionList();
            // Of the four functions, only code 1 has a lookup query. Each row gives the id plus a
            // label made of the code cast to text, a space, then the description. For example,
            // code 5 with description "Grill" becomes "5 Grill".
            functions.Add(new CodeDescription(1, Trl.T("Destination"), "SELECT id, CAST(code AS VARCHAR(30))||' '||description FROM qsra_destinations ORDER BY code"));
            functions.Add(new CodeDescription(2, Trl.T("Enable/Disable production centers printers")));
            functions.Add(new CodeDescription(3, Trl.T("Clean a table still not totally paied")));
            functions.Add(new CodeDescription(4, Trl.T("Enter tent number manually")));
            // this is the dine time key configuration
            KeyType keyType = new KeyType(964, Trl.T("QSR Automations"), null, null, functions);
            // The key type goes into the list shared by the event, together with the functions
            // built above.
            keyParameters.Add(keyType);
        }

        // ------------------------------------------------- Customization of standard forms
        private void OnFormBaseInitialized(FormBase form)
        {
            // The shops branch has no return, so the other type checks still run for the same
            // form. Each later branch returns once its setup is done.
            ShopsForm shopForm = form as ShopsForm;
            if (shopForm != null)
                SetupShopsForm(shopForm);

            TillsForm terminalsForm = form as TillsForm;
            if (terminalsForm != null)
            {
                SetupTillsForm(terminalsForm);
                return;
            }

            ArticlesForm articlesForm = form as ArticlesForm;
            if (articlesForm != null)
            {
                SetupArticlesForm(articlesForm);
                return;
            }

            ProductionCentersForm productionCentersForm = form as ProductionCentersForm;
            if (productionCentersForm != null)
            {
                SetupProductionCentersForm(productionCentersForm);
                return;
            }

            HallsForm hallForm = form as HallsForm;
            if (hallForm != null)
            {
                // Halls forms get the injected component under the name "tabHallExtension", placed
                // in the form's "tabControl".
                FormBase.InjectControl<Plugin.QSRAutomations.Admin.Views.Shops.ComponentInjectingForm>("tabHallExtension", form, "tabControl");
            }
        }

        private void SetupShopsForm(ShopsForm form)
        {
            // Shops forms get the same component type as halls, but under the name
            // "xtraTabQrsAutomation".
            FormBase.InjectControl<Plugin.QSRAutomations.Admin.Views.Shops.ComponentInjectingForm>("xtraTabQrsAutomation", form, "tabControl");
        }

        private void SetupTillsForm(TillsForm form)
        {
            // Requires the form to have a control named "tabControl" of type XtraTabControl. A
            // control of another type makes the cast throw, and a null lookup makes TabPages.Add
            // fail further down.
            XtraTabControl tabControl = (XtraTabControl)form.GetControlByName("tabControl");

            XtraTabPage tab = new XtraTabPage();

            QUAVORIXLabelControl lblQSRADestination = new QUAVORIXLabelControl();
            DbComboBox cbbQSRADestination = new DbComboBox();
            QUAVORIXLabelControl lblQSRAShortDescription = new QUAVORIXLabelControl();
            DbCheckEdit cboShortDescription = new DbCheckEdit();
            // Layout and property initialization stay suspended until the matching ResumeLayout
            // and EndInit calls at the end, so the settings below apply as one batch.
            tab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbbQSRADestination.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cboShortDescription.Properties)).BeginInit();
            tabControl.TabPages.Add(tab);

            tab.Controls.Add(lblQSRADestination);
            tab.Controls.Add(cbbQSRADestination);
            tab.Controls.Add(lblQSRAShortDescription);
            tab.Controls.Add(cboShortDescription);

            tab.Name = "tabQSRAutomations";
            tab.Size = new System.Drawing.Size(671, 470);
            tab.Text = Trl.T("QSR Automations");


            lblQSRADestination.BackColor = System.Drawing.Color.Transparent;
            lblQSRADestination.Location = new System.Drawing.Point(8, 17);
            lblQSRADestination.Name = "lblQSRADestination";
            lblQSRADestination.Size = new System.Drawing.Size(112, 26);
            lblQSRADestination.TabIndex = 1;
            lblQSRADestination.Text = Trl.T("QSR Automations Default destination");

            // Fills the list with destination ids and "code description" labels, ordered by code.
            // Each piece ends with a space, so the text stays valid SQL when the pieces are joined
            // with no separator.
            cbbQSRADestination.ComboFillSql = new string[] {
                "SELECT ",
                "id,CAST(code AS VARCHAR(30))||' '||description ",
                "FROM ",
                "qsra_destinations ",
                "ORDER BY code"};
            cbbQSRADestination.DbController = form.dbController;
            // The chosen destination id is stored in the QSRA_DESTINATION_ID column of the record
            // that the tills form's controller is editing.
            cbbQSRADestination.DbFieldName = "QSRA_DESTINATION_ID";
            cbbQSRADestination.EditValue = "";
            cbbQSRADestination.LabelControl = lblQSRADestination;
            cbbQSRADestination.Location = new System.Drawing.Point(148, 17);
            cbbQSRADestination.Name = "cbQSRADestination";
            // With a single space as the null text, a till with no destination shows an
            // empty-looking box.
            cbbQSRADestination.NullDescription = " ";
            cbbQSRADestination.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbbQSRADestination.Properties.PopupSizeable = true;
            cbbQSRADestination.Size = new System.Drawing.Size(167, 26);
            cbbQSRADestination.TabIndex = 2;

            lblQSRAShortDescription.BackColor = System.Drawing.Color.Transparent;
            lblQSRAShortDescription.Location = new System.Drawing.Point(8, 60);
            lblQSRAShortDescription.Name = "lblQSRShortDescription";
            lblQSRAShortDescription.Size = new System.Drawing.Size(140, 26);
            lblQSRAShortDescription.TabIndex = 3;
            lblQSRAShortDescription.Text = Trl.T("Use short description");

            cboShortDescription.DbController = form.dbController;
            // Same controller as the combo, so both values are saved with the till record.
            cboShortDescription.DbFieldName = "USE_SHORT_DESCRIPTION";
            cboShortDescription.EditValue = "";
            cboShortDescription.LabelControl = lblQSRAShortDescription;
            cboShortDescription.Location = new System.Drawing.Point(148, 60);
            cboShortDescription.Name = "cbQSRShortDescription";
            cboShortDescription.Size = new System.Drawing.Size(200, 20);
            cboShortDescription.TabIndex = 4;
            cboShortDescription.Text = String.Empty;

            tab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cbbQSRADestination.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cboShortDescription.Properties)).EndInit();
        }

        /// <summary>
        /// Adds cook time, category and article ID controls. The cook time and category controls
        /// are bound to the article record. The article ID box has no DbController; it is filled
        /// only by the event handlers attached below.
        /// </summary>
        private void SetupArticlesForm(ArticlesForm form)
        {
            XtraTabControl tabControl = (XtraTabControl)form.GetControlByName("tabControl");

            XtraTabPage tab = new XtraTabPage();

            System.Windows.Forms.Label lblQSRACookTime = new System.Windows.Forms.Label();
            DbTimeEdit cboCookTime = new DbTimeEdit();

            QUAVORIXLabelControl lblQSRACategory = new QUAVORIXLabelControl();
            QUAVORIXLabelControl lblArticleID = new QUAVORIXLabelControl();
            DbComboBox cboCategory = new DbComboBox();

            DbTextEdit articleIdBox = new DbTextEdit();
            // The local variable is captured by the lambdas below, so each articles form keeps a
            // reference to its own box even after the shared field is reassigned.
            edQSRAArticleID = articleIdBox;

            tab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cboCookTime.Properties)).BeginInit();

            tabControl.TabPages.Add(tab);

            tab.Controls.Add(lblQSRACookTime);
            tab.Controls.Add(cboCookTime);
            tab.Controls.Add(lblArticleID);
            tab.Controls.Add(edQSRAArticleID);
            tab.Controls.Add(lblQSRACategory);
            tab.Controls.Add(cboCategory);

            tab.Name = "tabQSRAutomations";
            tab.Size = new System.Drawing.Size(671, 470);
            tab.Text = Trl.T("QSR Automations");

            lblQSRACookTime.BackColor = System.Drawing.Color.Transparent;
            lblQSRACookTime.Location = new System.Drawing.Point(8, 17);
            lblQSRACookTime.Name = "lblQSRACookTime";
            lblQSRACookTime.Size = new System.Drawing.Size(112, 26);
            lblQSRACookTime.TabIndex = 1;
            lblQSRACookTime.Text = Trl.T("QSR Automations Cook time");

            cboCookTime.DbController = form.dbController;
            cboCookTime.DbFieldName = "QSRA_COOK_TIME";
            cboCookTime.Label = lblQSRACookTime;
            cboCookTime.Location = new System.Drawing.Point(148, 17);
            cboCookTime.Name = "edQSRACookTime";
            cboCookTime.Size = new System.Drawing.Size(167, 20);
            cboCookTime.TabIndex = 2;

            lblQSRACategory.Name = "lblQSRACategory";
            lblQSRACategory.Size = lblQSRACookTime.Size;
            lblQSRACategory.Text = Trl.T("Category");
            // The category row is placed relative to the cook time row. The cook time label sits
            // at y 17 with height 26, so its bottom is 43 and the category label goes at 53.
            lblQSRACategory.Location = new System.Drawing.Point(lblQSRACookTime.Left, lblQSRACookTime.Bottom + 10);

            cboCategory.ComboFillSql = new string[] {
                "SELECT ",
                "id,CAST(code AS VARCHAR(30))||' '||description ",
                "FROM ",
                "qsra_categories ",
                "ORDER BY code"};
            cboCategory.DbController = form.dbController;
            cboCategory.DbFieldName = "QSRA_CATEGORY_ID";
            cboCategory.LabelControl = lblQSRACategory;
            // Lines the combo up with the cook time editor at x 148, on the same row as its label.
            cboCategory.Location = new System.Drawing.Point(cboCookTime.Left, lblQSRACategory.Top);
            cboCategory.Size = cboCookTime.Size;
            cboCategory.SearchMode = DbSearchMode.Like;

            lblArticleID.Name = "lblArticleID";
            lblArticleID.Size = lblQSRACookTime.Size;
            // Another 10 px gap: the category label's bottom is 53 + 26 = 79, so the article ID
            // row starts at 89.
            lblArticleID.Location = new System.Drawing.Point(lblQSRACookTime.Left, lblQSRACategory.Bottom + 10);
            lblArticleID.Text = Trl.T("Article ID");

            edQSRAArticleID.LabelControl = lblArticleID;
            edQSRAArticleID.Size = cboCookTime.Size;
            edQSRAArticleID.Location = new System.Drawing.Point(cboCookTime.Left, lblArticleID.Top);
            // Read-only because the text comes only from the loaded record's ID, never from user
            // input.
            edQSRAArticleID.ReadOnly = true;

            // Both handlers write through the shared field. The field is first set back to this
            // form's box; otherwise, with several articles forms open, it would point at the box
            // of the last form set up.
            form.dbController.AssignUnboundedControls += table => { edQSRAArticleID = articleIdBox; articlesForm_AssignUnboundedControls(table); };
            form.dbController.ClearExtraControls += () => { edQSRAArticleID = articleIdBox; articlesForm_ClearExtraControls(); };

            tab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cboCookTime.Properties)).EndInit();
        }

        private void articlesForm_ClearExtraControls()
        {
            edQSRAArticleID.Text = "";
        }

        private void articlesForm_AssignUnboundedControls(DbDataTable table)
        {
            // The ID is written only when exactly one record is loaded. With zero or several
            // records the box keeps whatever text it already had.
            if (table.RecordCount == 1)
            {
                edQSRAArticleID.Text = table.GetRecord(0).ID.ToString();
            }
        }

        /// <summary>
        /// Adds a tab holding one check box, bound to QSRA_FORCE_PRINT through the production
        /// centers form's controller.
        /// </summary>
        private void SetupProductionCentersForm(ProductionCentersForm form)
        {
            XtraTabControl tabControl = (XtraTabControl)form.GetControlByName("tabControl");

            XtraTabPage tab = new XtraTabPage();

            DbCheckEdit cboForcePrint = new DbCheckEdit();

            tab.SuspendLayout();

            tabControl.TabPages.Add(tab);

            tab.Controls.Add(cboForcePrint);

            tab.Name = "tabQSRAutomations";
            tab.Size = new System.Drawing.Size(671, 470);
            tab.Text = Trl.T("QSR Automations");

            cboForcePrint.DbController = form.dbController;
            cboForcePrint.DbFieldName = "QSRA_FORCE_PRINT";
            cboForcePrint.EditValue = "";
            cboForcePrint.Location = new System.Drawing.Point(8, 17);
            cboForcePrint.Name = "cbQSRAForcePrint";
            cboForcePrint.Size = new System.Drawing.Size(200, 20);
            cboForcePrint.TabIndex = 1;
            // The check box has no separate label, so its own Text serves as the caption.
            cboForcePrint.Text = Trl.T("QSR Automations Force production center print");

            tab.ResumeLayout(false);
        }



        #region Helpers

        /// <summary>
        /// Scans the fields of the structure returned for tableName and compares names without
        /// regard to case. For example, "qsra_cook_time" matches a field named "QSRA_COOK_TIME".
        /// Returns false once every field has been checked with no match.
        /// </summary>
        public static bool CheckColumnPresence(string tableName, string columnName)
        {
            TableStructure tableStructure = Globals.GetTableStructure(tableName);
            for (int i = 0; i < tableStructure.FieldCount; i++)
                if (tableStructure[i].Name.ToUpper() == columnName.ToUpper())
                    return true;

            return false;
        }
        #endregion


    }
}
