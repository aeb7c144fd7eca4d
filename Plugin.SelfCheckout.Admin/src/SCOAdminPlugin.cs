/*
 * Hooks the self-checkout features into the admin application through events that the plugin
 * manager raises. Register subscribes three handlers: one adds permission entries, one adds
 * self-checkout key types, and one adds self-checkout tabs to the articles, menus, groups, shops
 * and tills forms as each form is initialized. On the tills form the injected tabs are also wired
 * to the form's data controller so they can load and save their own values. CheckColumnPresence is
 * a standalone helper for checking a table's columns.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.SharedData.DbData;
using DevExpress.XtraGrid.Views.Layout;
using System.Reflection;
using QUAVORIX.Translation;

namespace Plugin.SelfCheckout.Admin
{
    public class SCOAdminPlugin : IPlugin
    {
        // loading the plugin
        PluginManager PM;
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            PM.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
            PM.OnKeyboardDefined += new KeyboardDefinedEvent(PM_OnKeyboardDefined);
            PM.OnPermissionsDefined += new SimpleEvent(PermissionsDefined);
            this.PM = PM;

            // The handler is found by its name string, so renaming PM_OnFormBaseInitialized makes
            // this lookup return null. NonPublic with Instance matches it because it is a private
            // instance method.
            MethodInfo pm_BaseFormInit = this.GetType().GetMethod("PM_OnFormBaseInitialized",
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.ExactBinding);

            // Subscribing alone does not fix the handler's position among other subscribers, so it
            // is moved within the OnFormBaseInitialized invocation list after being added.
            PM.MoveDelegateToTopOrBottomOfEventInvocationList("OnFormBaseInitialized", pm_BaseFormInit, true);
            return false;
        }

        private static void PermissionsDefined()
        {
            QUAVORIX.Admin.Admin.AddAdminPermission("SwitchOperatorPermission", Trl.T("SCO: Switch from Web to Frontend"), true);
            QUAVORIX.Admin.Admin.AddAdminPermission("SwitchBackOperatorPermission", Trl.T("SCO: Switch from Frontend to Web"), true);
            QUAVORIX.Admin.Admin.AddAdminPermission("SwitchOperatorPermissionFromRemote", Trl.T("SCO: Switch SelfCheckout from remote"), true);
        }

        static void PM_OnKeyboardDefined(QUAVORIX.Admin.ParametersList keyParameters)
        {
            // All three key types share the same translated category label and differ only in
            // their numeric code and description.
            keyParameters.Add(new KeyType(Trl.T("Self-CheckOut"), 2301, Trl.T("Switch back to Self-Checkout mode"), null, null, null));
            keyParameters.Add(new KeyType(Trl.T("Self-CheckOut"), 4, Trl.T("Switch to Front-End mode from remote"), null, null, null));

            keyParameters.Add(new KeyType(Trl.T("Self-CheckOut"), 21360, Trl.T("SCO Random control"), null, null, null));
        }

        /// <summary>
        /// Only the first matching branch runs, so each form receives at most one of these
        /// injections.
        /// </summary>
        void PM_OnFormBaseInitialized(FormBase form)
        {
            if (form is QUAVORIX.Admin.ArticlesForm)
            {
                FormBase.InjectControl<InjectedArticlesForm>("xtpSCOArticles", form, "tabControl");
            }
            else if (form is QUAVORIX.Admin.MenusForm)
            {
                FormBase.InjectControl<InjectedMenusForm>("xtpSCOMenus", form, "tabControl");
            }
            else if (form is QUAVORIX.Admin.GroupsForm)
            {
                FormBase.InjectControl<InjectedGroupsForm>("xtpSCOGroups", form, "tabControl");
            }
            else if (form is QUAVORIX.Admin.ShopsForm)
            {
                FormBase.InjectControl<InjectedShopsForm>("xtpSCOShops", form, "tabControl");
            }
            else if (form is QUAVORIX.Admin.TillsForm)
            {
                SetupTillsForm(form as QUAVORIX.Admin.TillsForm);
            }
        }

        void SetupTillsForm(QUAVORIX.Admin.TillsForm form)
        {
            InjectedTillsForm ifrm = null;
            // Both tabs use the same control type; each ref variable stays null when its injection
            // does not produce a control, which the checks below rely on.
            FormBase.InjectControl<InjectedTillsForm>("xtpSCOConf", form, "tabControl", ref ifrm);
            InjectedTillsForm i2frm = null;
            FormBase.InjectControl<InjectedTillsForm>("xtpSCOTablet", form, "tabControl", ref i2frm);
            if (ifrm != null)
            {
                form.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(ifrm.DbController_AssignUnboundedControls);
                form.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(ifrm.DbController_SaveExtraRecordData);
            }
            // The tablet tab only fills its unbound controls and registers no save handler, unlike
            // the configuration tab.
            if (i2frm != null)
            {
                form.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(i2frm.DbController_AssignUnboundedControls);
            }
        }


        /// <summary>
        /// Scans the table's fields in order and compares names after ToUpper, so "Price" matches a
        /// field named "PRICE". Returns false when no field matches, including when the table has
        /// zero fields.
        /// </summary>
        public static bool CheckColumnPresence(string tableName, string columnName)
        {
            TableStructure ts = Globals.GetTableStructure(tableName);
            for (int i = 0; i < ts.FieldCount; i++)
            {
                if (ts[i].Name.ToUpper() == columnName.ToUpper()) return true;
            }
            return false;
        }
    }
}
