namespace Plugin.Obrolix.Admin
{
    using System.Collections.Generic;
    using DevExpress.XtraEditors.Controls;
    using Plugin.Obrolix.Admin.Extensions;
    using Plugin.Obrolix.SharedClasses;
    using Plugin.ProfitCenters.Admin;
    using QUAVORIX.Admin;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.Admin.Plugins;
    using QUAVORIX.Core.Debug;
    using QUAVORIX.Translation;
    /// <summary>
    /// Class ObrolixPlugin.
    /// Implements the <see cref="QUAVORIX.Admin.Plugins.IPlugin" />
    /// </summary>
    /// <seealso cref="QUAVORIX.Admin.Plugins.IPlugin" />
    public class ObrolixPlugin : IPlugin
    {
        /// <summary>
        /// Called when [register] plugin is called.
        /// </summary>
        /// <param name="PM">The pm.</param>
        /// <param name="mainForm">The main form.</param>
        /// <returns>Always <c>false</c>.</returns>
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            Trace.Trc("Plugin Obrolix registered");
            PM.OnEnhancedInfoDefined += PM_OnEnhancedInfoDefined;
            PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;
            PM.OnKeyboardDefined += PM_OnKeyboardDefined;
            // Registers "Obrolix" as a plugin that can be switched off.
            QUAVORIX.Admin.Admin.AddDeactivablePlugin("Obrolix", "Obrolix", null);
            // Always returns false after wiring the handlers.
            return false;
        }

        #region Private Methods

        /// <summary>
        /// PMs the event enhanced information defined.
        /// </summary>
        /// <param name="Items">The items.</param>
        private void PM_OnEnhancedInfoDefined(List<ImageComboBoxItem> Items)
        {
            // 50020 is the identifier of the status entry added to the enhanced info list.
            Items.Add(new ImageComboBoxItem(Trl.T("Obrolix promotional engine status"), 50020, -1));
        }

        /// <summary>
        /// PMs the event keyboard defined.
        /// </summary>
        /// <param name="keyParameters">The key parameters.</param>
        private void PM_OnKeyboardDefined(ParametersList keyParameters)
        {
            keyParameters.Add(new KeyType(Trl.T("Obrolix"), (int)SharedClasses.Enums.FunctionCode.RemoveCoupon, Trl.TrlEnum(SharedClasses.Enums.FunctionCode.RemoveCoupon), null, null));
        }

        private void PM_OnFormBaseInitialized(FormBase form)
        {
            if (form is ShopOwnersForm || form is ConceptStoresForm || form is ShopsForm || form is TillsForm)
            {
                // Injects the tab as a control named "obrolixConfigurationTab" into the host's
                // "tabControl"; injectedControl stays null if injection fails, hence the check
                // below.
                form.InjectControl<Forms.EntityBaseCustomizationForm>("obrolixConfigurationTab", "tabControl", out var injectedControl);
                if (injectedControl != null)
                {
                    // Each host form maps to the column that links its record to the Obrolix
                    // settings; the four checks are independent, so one form type sets one name.
                    if (form is ShopOwnersForm)
                        injectedControl.FilterFieldName = "shop_owner_id";
                    if (form is ConceptStoresForm)
                        injectedControl.FilterFieldName = "concept_store_id";
                    if (form is ShopsForm)
                        injectedControl.FilterFieldName = "shop_id";
                    if (form is TillsForm)
                        injectedControl.FilterFieldName = "till_id";
                }
            }
            if (form is PaymentsForm)
            {
                // Payments and profit centres get dedicated tab forms instead of the shared one,
                // so no filter field name is set for them.
                FormBase.InjectControl<Forms.ObrolixPaymentsForm>("tabPaymentsObrolix", form, "tabControl");
            }

            if (form is ProfitCentersForm)
            {
                FormBase.InjectControl<Forms.ObrolixProfitCentersForm>("tabObrolixProfitCenters", form, "tabControl");
            }
        }


        #endregion
    }
}
