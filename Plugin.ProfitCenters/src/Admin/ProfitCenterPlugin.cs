/*
 * Adds profit center features to the admin application by subscribing to three plugin manager
 * events in Register. The keyboard event adds key types with their lookup SQL. The enhanced info
 * event adds a display choice. The form initialization event adds profit center controls to report
 * template and shops forms, binding each new editor to that form's own dbController, and hands
 * tills and promotions forms to InjectionForm. Three lazily created static properties share DbLock
 * and form a chain: the cache is built from the data manager, which is built from the remote data
 * access.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using Plugin.ProfitCenters.Shared;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Grid;

namespace Plugin.ProfitCenters.Admin
{
    public class ProfitCenterPlugin : IPlugin
    {
        /// <summary>
        /// One lock object serves all three lazy static properties below; because it is public, any
        /// other code that locks on it also waits on their creation.
        /// </summary>
        public static object DbLock = new object();
        /// <summary>
        /// Read by ChkProfitCenterMandatory_CheckedChanged, which therefore acts on whichever
        /// checkbox SetupShopsForm assigned last.
        /// </summary>
        private DbCheckEdit chkProfitCenterAskForEachArticle;

        /// <summary>
        /// Attaches the three handlers below, which then run each time the manager raises those
        /// events; the method does no other work and returns false.
        /// </summary>
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            PM.OnKeyboardDefined += OnKeyboardDefined;
            PM.OnEnhancedInfoDefined += PM_OnEnhancedInfoDefined;
            PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;
            return false;
        }

        private void PM_OnEnhancedInfoDefined(List<ImageComboBoxItem> items)
        {
            // Adds one translated entry to the enhanced info choices, with 100 as the item's
            // value.
            items.Add(new ImageComboBoxItem(Trl.T("Show profit center"), 100));
        }

        private void OnKeyboardDefined(ParametersList keyParameters)
        {
            // Builds one code/description pair for each FunctionDomain value, using the enum's
            // integer value as the code and its translated name as the text.
            CodeDescriptionList functionDomains = new CodeDescriptionList();
            foreach (FunctionDomain domain in System.Enum.GetValues(typeof(FunctionDomain)))
                functionDomains.Add(new CodeDescription((int)domain, Trl.TrlEnum(domain)));

            // Registers six key types; only the first four receive the function domain list, and
            // the last two pass null for it. This lookup casts the code to VARCHAR(30) and joins
            // it to the description with a space in one column, so code 12 with description "Bar"
            // is shown as "12 Bar".
            keyParameters.Add(new KeyType(500, Trl.TrlEnum(KeyCodes.SetProfitCenter), "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM profit_centers ORDER BY code", null, functionDomains));
            keyParameters.Add(new KeyType(501, Trl.TrlEnum(KeyCodes.ChooseProfitCenter), null, null, functionDomains));
            // The description falls back in order: the translation row for the
            // !!TillKeysCurrentLanguageID language, then the row for the !!MainLanguageID
            // language, then the activity's own description. LEFT OUTER JOINs keep activities that
            // have no translation rows, and WHERE 1=1 filters nothing.
            keyParameters.Add(new KeyType(2411, Trl.TrlEnum(KeyCodes.SetActivity), @"SELECT pa.id, pa.code, COALESCE(lo.description, lm.description, pa.description) description
            FROM profit_activities pa
	          LEFT OUTER JOIN profit_lan_activities lo ON lo.parent_id = pa.id AND lo.field_name = 'DESCRIPTION' AND lo.language_id = !!TillKeysCurrentLanguageID
	          LEFT OUTER JOIN profit_lan_activities lm ON lm.parent_id = pa.id AND lm.field_name = 'DESCRIPTION' AND lm.language_id = !!MainLanguageID
            WHERE 1=1
            ORDER BY code",
null, functionDomains));
            keyParameters.Add(new KeyType(2412, Trl.TrlEnum(KeyCodes.ChooseActivity), null, null, functionDomains));
            keyParameters.Add(new KeyType(2311, Trl.TrlEnum(KeyCodes.ChangeProfitCenter), null, null, null));
            keyParameters.Add(new KeyType(2312, Trl.TrlEnum(KeyCodes.SwitchView), null, null, null));
        }

        private void PM_OnFormBaseInitialized(FormBase form)
        {
            // Tests the form's type in a fixed order, customizes only the first match and returns;
            // any other FormBase is left unchanged.
            TillsForm tillsform = form as TillsForm;
            if (tillsform != null)
            {
                // Customization of tills and promotions forms is done by InjectionForm, while
                // report template and shops forms are set up by methods in this class.
                InjectionForm.CustomizeTillsForm(tillsform);
                return;
            }

            ReportTemplatesForm reportTemplates = form as ReportTemplatesForm;
            if (reportTemplates != null)
            {
                SetupReportTemplatesForm(form);
                return;
            }

            ShopsForm shopsForm = form as ShopsForm;
            if (shopsForm != null)
            {
                SetupShopsForm(shopsForm);
                return;
            }

            PromotionsForm promotionsForm = form as PromotionsForm;
            if (promotionsForm != null)
            {
                InjectionForm.CustomizePromotionsForm(promotionsForm);
                return;
            }
        }

        private void SetupReportTemplatesForm(FormBase form)
        {
            // Moves the existing till and shop filter checkboxes to y 82 and 59 and puts the new
            // checkbox at y 105, so the three stack 23 pixels apart at x 360. The new checkbox is
            // bound to PROFIT_CENTER_FILTER through the form's own dbController, the same
            // controller that the form's other bound editors use.
            Control pnlControls = form.GetControlByName("pnlControls");
            pnlControls.Controls["ckTillFilter"].Location = new Point(360, 82);
            pnlControls.Controls["ckShopFilter"].Location = new Point(360, 59);
            DbCheckEdit ckProfitCenter = new DbCheckEdit();
            pnlControls.Controls.Add(ckProfitCenter);
            ckProfitCenter.DbController = form.dbController;
            ckProfitCenter.DbFieldName = "PROFIT_CENTER_FILTER";
            ckProfitCenter.Location = new Point(360, 105);
            ckProfitCenter.Name = "ckProfitCenter";
            ckProfitCenter.Properties.Caption = Trl.T("Profit Center");
            ckProfitCenter.Size = new Size(104, 19);
            ckProfitCenter.TabIndex = 0xf;
        }

        private void SetupShopsForm(ShopsForm shopsForm)
        {
            // If the shops form has no control named tabControl of type XtraTabControl, the
            // problem is traced and no controls are added to the form.
            XtraTabControl tabControl = shopsForm.GetControlByName("tabControl") as XtraTabControl;
            if (tabControl == null)
            {
                Trace.Trc("Plugin " + typeof(ProfitCenterPlugin) + ": ERROR - Cannot inject fields into ShopsForm because reference to tabControl is null.");
                return;
            }
            DbCheckEdit chkProfitCenterVisible = new DbCheckEdit();
            // Kept in a field. Each shops form set up replaces it, so the mandatory handler of
            // this form is given its own checkbox below.
            chkProfitCenterAskForEachArticle = new DbCheckEdit();

            XtraTabPage tpProfitCenter = new XtraTabPage();
            QUAVORIXLabelControl lblProfitCenter = new QUAVORIXLabelControl();
            DbSearchComboBox cbProfitCenterId = new DbSearchComboBox();
            QUAVORIXLabelControl lblProfitCenterMandatory = new QUAVORIXLabelControl();
            DbCheckEdit chkProfitCenterMandatory = new DbCheckEdit();
            QUAVORIXLabelControl lblProfitCenterVisible = new QUAVORIXLabelControl();
            QUAVORIXLabelControl lblProfitCenterAskForEachArticle = new QUAVORIXLabelControl();

            // The new page is appended after the shops form's existing tabs, and each control is
            // added to it before its properties are set.
            tabControl.TabPages.Add(tpProfitCenter);
            tpProfitCenter.Controls.Add(lblProfitCenter);
            tpProfitCenter.Controls.Add(cbProfitCenterId);
            tpProfitCenter.Controls.Add(lblProfitCenterMandatory);
            tpProfitCenter.Controls.Add(chkProfitCenterMandatory);
            tpProfitCenter.Controls.Add(lblProfitCenterVisible);
            tpProfitCenter.Controls.Add(chkProfitCenterVisible);
            tpProfitCenter.Controls.Add(lblProfitCenterAskForEachArticle);
            tpProfitCenter.Controls.Add(chkProfitCenterAskForEachArticle);

            tpProfitCenter.Name = "tabProfitCenter";
            tpProfitCenter.Text = Trl.T("Profit center");

            lblProfitCenter.BackColor = Color.Transparent;
            lblProfitCenter.Location = new Point(10, 15);
            lblProfitCenter.Name = "lblDefaultProfitCenter";
            lblProfitCenter.Size = new Size(112, 26);
            lblProfitCenter.TabIndex = 0;
            lblProfitCenter.Text = Trl.T("Default profit center");
            lblProfitCenter.TextAlign = ContentAlignment.MiddleLeft;

            // The lookup returns id, the code cast to VARCHAR(30) and the description, with the
            // !!VisibilityChildFilter token between FROM and ORDER BY.
            cbProfitCenterId.ComboFillSql = new string[] {
                "SELECT id, cast(profit_centers.code as varchar(30)), profit_centers.description",
                "FROM profit_centers",
                "!!VisibilityChildFilter",
                "ORDER BY profit_centers.code"};
            cbProfitCenterId.DbController = shopsForm.dbController;
            // ToUpperInvariant gives DEFAULT_PROFIT_CENTER_ID whatever the current culture is,
            // matching the upper-case field names such as CODE used by the designer-bound editors.
            cbProfitCenterId.DbFieldName = "default_profit_center_id".ToUpperInvariant();
            cbProfitCenterId.EditValue = "";
            cbProfitCenterId.EditWidth = 80;
            cbProfitCenterId.LabelControl = lblProfitCenter;
            cbProfitCenterId.Location = new Point(131, 18);
            cbProfitCenterId.Name = "cbDefaultProfitCenter";
            // Adds a Delete button beside the combo's existing buttons.
            cbProfitCenterId.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Delete) });
            cbProfitCenterId.SearchColumnNames = new string[] {
                "Code",
                "Description"};
            cbProfitCenterId.SearchMode = DbSearchMode.Like;
            cbProfitCenterId.Size = new Size(239, 20);
            cbProfitCenterId.TabIndex = 0;

            lblProfitCenterMandatory.BackColor = Color.Transparent;
            lblProfitCenterMandatory.Location = new Point(10, 50);
            lblProfitCenterMandatory.Name = "lblProfitCenterMandatory";
            lblProfitCenterMandatory.Size = new Size(112, 26);
            lblProfitCenterMandatory.TabIndex = 2;
            lblProfitCenterMandatory.Text = Trl.T("Profit center is mandatory for every article");
            lblProfitCenterMandatory.TextAlign = ContentAlignment.MiddleLeft;

            chkProfitCenterMandatory.DbController = shopsForm.dbController;
            chkProfitCenterMandatory.DbFieldName = "profit_center_mandatory".ToUpperInvariant();
            chkProfitCenterMandatory.Location = new Point(131, 52);
            chkProfitCenterMandatory.Name = "chkProfitCenterMandatory";
            chkProfitCenterMandatory.Properties.Caption = "";
            chkProfitCenterMandatory.Size = new Size(140, 19);
            chkProfitCenterMandatory.TabIndex = 2;
            chkProfitCenterMandatory.LabelControl = lblProfitCenterMandatory;
            // Copying the field into a local makes the lambda capture this form's checkbox, so a
            // later SetupShopsForm call that replaces the field does not redirect this handler.
            DbCheckEdit chkAskForEachArticle = chkProfitCenterAskForEachArticle;
            chkProfitCenterMandatory.CheckedChanged += (s, e) => UpdateAskForEachArticle(chkProfitCenterMandatory, chkAskForEachArticle);

            lblProfitCenterAskForEachArticle.BackColor = Color.Transparent;
            lblProfitCenterAskForEachArticle.Location = new Point(10, 83);
            lblProfitCenterAskForEachArticle.Name = "lblProfitCenterAskForEachArticle";
            lblProfitCenterAskForEachArticle.Size = new Size(112, 26);
            lblProfitCenterAskForEachArticle.TabIndex = 2;
            lblProfitCenterAskForEachArticle.Text = Trl.T("Do not consider defaults");
            lblProfitCenterAskForEachArticle.TextAlign = ContentAlignment.MiddleLeft;

            chkProfitCenterAskForEachArticle.DbController = shopsForm.dbController;
            chkProfitCenterAskForEachArticle.DbFieldName = "profit_center_ask_each_art".ToUpperInvariant();
            chkProfitCenterAskForEachArticle.Location = new Point(131, 85);
            chkProfitCenterAskForEachArticle.Name = "lblProfitCenterAskForEachArticle";
            chkProfitCenterAskForEachArticle.Properties.Caption = "";
            chkProfitCenterAskForEachArticle.Size = new Size(140, 19);
            chkProfitCenterAskForEachArticle.TabIndex = 2;
            chkProfitCenterAskForEachArticle.LabelControl = lblProfitCenterAskForEachArticle;
            // Starts disabled and is enabled only by UpdateAskForEachArticle, when the mandatory
            // checkbox raises CheckedChanged while it is checked.
            chkProfitCenterAskForEachArticle.Enabled = false;

            lblProfitCenterVisible.BackColor = Color.Transparent;
            lblProfitCenterVisible.Location = new Point(10, 113);
            lblProfitCenterVisible.Name = "lblProfitCenterVisible";
            lblProfitCenterVisible.Size = new Size(112, 26);
            lblProfitCenterVisible.TabIndex = 2;
            lblProfitCenterVisible.Text = Trl.T("Show Profit center for every article");
            lblProfitCenterVisible.TextAlign = ContentAlignment.MiddleLeft;

            // Bound to PROFIT_CENTER_VISIBLE; unlike the ask-for-each-article checkbox, it does
            // not depend on the mandatory setting.
            chkProfitCenterVisible.DbController = shopsForm.dbController;
            chkProfitCenterVisible.DbFieldName = "profit_center_visible".ToUpperInvariant();
            chkProfitCenterVisible.Location = new Point(131, 116);
            chkProfitCenterVisible.Name = "chkProfitCenterVisible";
            chkProfitCenterVisible.Properties.Caption = "";
            chkProfitCenterVisible.Size = new Size(140, 19);
            chkProfitCenterVisible.TabIndex = 2;
            chkProfitCenterVisible.LabelControl = lblProfitCenterVisible;

        }

        private void ChkProfitCenterMandatory_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores any sender that is not a DbCheckEdit; otherwise applies its state to the
            // checkbox held in the field.
            if (!(sender is DbCheckEdit ckMandatory)) return;

            UpdateAskForEachArticle(ckMandatory, chkProfitCenterAskForEachArticle);
        }

        private static void UpdateAskForEachArticle(DbCheckEdit ckMandatory, DbCheckEdit ckAskForEachArticle)
        {
            // The ask checkbox can be used only while mandatory is checked. Turning mandatory off
            // disables the ask checkbox and clears it; turning mandatory on enables it and keeps
            // its current value.
            ckAskForEachArticle.Enabled = ckMandatory.Checked;

            if (!ckMandatory.Checked)
                ckAskForEachArticle.Checked = false;
        }

        /// <summary>
        /// Double-checked lazy creation: the first null test skips the lock once the cache exists,
        /// and the second test inside the lock stops two threads from each building a cache.
        /// Building it reads DataMgr, which takes DbLock again on the same thread; a C# lock can be
        /// re-entered by the thread that holds it, so this nesting does not deadlock.
        /// </summary>
        private static LocalDbCache _myCache = null;
        public static LocalDbCache DbCache
        {
            get
            {
                if (_myCache == null)
                {
                    lock (ProfitCenterPlugin.DbLock)
                    {
                        if (_myCache == null)
                            _myCache = new LocalDbCache(DataMgr);
                    }
                }
                return _myCache;
            }
        }

        /// <summary>
        /// Built on first access from DataAccess, so the first read of DataMgr also creates the
        /// remote data access if it does not exist yet.
        /// </summary>
        private static QUAVORIX.Admin.Components.DataMgr _myDataMgr = null;
        public static QUAVORIX.Admin.Components.DataMgr DataMgr
        {
            get
            {
                if (_myDataMgr == null)
                {
                    lock (ProfitCenterPlugin.DbLock)
                    {
                        if (_myDataMgr == null)
                            _myDataMgr = new QUAVORIX.Admin.Components.DataMgr(DataAccess);
                    }
                }
                return _myDataMgr;
            }
        }

        /// <summary>
        /// End of the chain: it is built once from Globals.ConnectionParameter and, since it is
        /// assigned only while null, this class never replaces it.
        /// </summary>
        private static RemoteDataAccess _myDataAccess = null;
        public static RemoteDataAccess DataAccess
        {
            get
            {
                if (_myDataAccess == null)
                {
                    lock (ProfitCenterPlugin.DbLock)
                    {
                        if (_myDataAccess == null)
                            _myDataAccess = new RemoteDataAccess(Globals.ConnectionParameter);
                    }
                }
                return _myDataAccess;
            }
        }
    }
}
