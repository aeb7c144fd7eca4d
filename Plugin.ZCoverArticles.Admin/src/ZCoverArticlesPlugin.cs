/*
 * Hooks form initialization in the admin application so that shops and halls forms each receive an
 * extra ZCoverArticles tab. That tab also receives the host form's extra record data.
 */
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using Plugin.ZCoverArticles.Admin.FormControls;

namespace Plugin.ZCoverArticles.Admin
{
    public class ZCoverArticlesPlugin : IPlugin
    {
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            // Registration only subscribes; all UI work is deferred until each FormBase finishes
            // initializing.
            PM.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
            return false;
        }

        private void PM_OnFormBaseInitialized(FormBase form)
        {
            // ShopsForm is checked before HallsForm; any other form type passes through untouched.
            if (form is ShopsForm)
            {
                ShopsCustomizationForm shopsCustomizationControl = null;
                // InjectControl sets the ref variable to the new page placed in the host's
                // tabControl, and the next line dereferences it.
                FormBase.InjectControl<ShopsCustomizationForm>(@"tabZCoverArticles", form, @"tabControl", ref shopsCustomizationControl);
                form.dbController.LoadExtraRecordData += shopsCustomizationControl.dbController_LoadExtraRecordData;
            }
            else if (form is HallsForm)
            {
                HallsCustomizationForm hallsCustomizationControl = null;
                FormBase.InjectControl<HallsCustomizationForm>(@"tabZCoverArticles", form, @"tabControl", ref hallsCustomizationControl);
                form.dbController.LoadExtraRecordData += hallsCustomizationControl.dbController_LoadExtraRecordData;
            }
        }
    }
}
