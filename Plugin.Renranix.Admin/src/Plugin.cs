using System;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using static QUAVORIX.Core.Debug.Trace;
using static QUAVORIX.Admin.Admin;
using QUAVORIX.Admin;
using static QUAVORIX.Translation.Trl;
using Plugin.Renranix.Admin.Extensions;

namespace Plugin.Renranix.Admin
{
    /// <summary>
    /// Admin plugin that adds the Renranix service tabs to existing forms, labels the table order
    /// fields and defines the Renranix till keys.
    /// </summary>
    public class Plugin : IPlugin
    {
        #region Register method
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            // Registers the plugin under the key "renranix" so it can be deactivated as a unit.
            AddDeactivablePlugin("renranix", "Renranix Integration");

            PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;
            PM.OnKeyboardDefined += PM_OnKeyboardDefined;

            // Relabels the four table alert checkboxes as order fields; the third argument is the
            // sample or hint text shown for each field.
            PM.SetCustomisedTableText(TableContainer.TextTypes.Custom1, T("Delivery date"), DateTime.Now.ToString(LocalFormat));
            PM.SetCustomisedTableText(TableContainer.TextTypes.Custom2, T("Renranix order n."), "123");
            PM.SetCustomisedTableText(TableContainer.TextTypes.Custom3, T("Renranix customer email"), T("Customer email"));
            PM.SetCustomisedTableText(TableContainer.TextTypes.Custom4, T("Renranix customer name"), T("Customer name"));
            // Returns false even though every hook above has been attached.
            return false;
        }

        /// <summary>
        /// Runs for every form the admin opens; each branch matches one form type, injects the tab
        /// and returns, so at most one branch applies.
        /// </summary>
        private void PM_OnFormBaseInitialized(FormBase form)
        {
            if (form is ArticlesForm)
            {
                Trc("SetupArticlesForm");
                
                // add the plugin tab page to the regular ASL form
                CustomizationsForm tabArticleForm = null;
                FormBase.InjectControl("tabPageArticleRenranix", form, "tabControl", ref tabArticleForm);

                // handle the selection change event
                form.SelectionChanged += tabArticleForm.ArticleTabFormForm_SelectionChanged;

                // Keeps the injected tab in step with the host form's data refresh and save cycle.
                form.dbController.OnRefreshControls += tabArticleForm.DbController_OnRefreshArticleControls;
                form.dbController.AfterUpdate += tabArticleForm.dbController_AfterUpdateArticle;

                return;
            }

            if (form is ShopsForm)
            {
                Trc("SetupShopsForm");

                // add the plugin tab page to the regular ASL form
                CustomizationsForm renranixTabForm = null;
                FormBase.InjectControl("tabPageShopRenranix", form, "tabControl", ref renranixTabForm);

                // handle the selection change event
                form.SelectionChanged += renranixTabForm.ShopTabFormForm_SelectionChanged;

                form.dbController.OnRefreshControls += renranixTabForm.DbController_OnRefreshShopControls;
                // The shop tab also hooks BeforeDelete, which the article tab does not.
                form.dbController.BeforeDelete      += renranixTabForm.dbController_BeforeDeleteShop;
                form.dbController.AfterUpdate       += renranixTabForm.dbController_AfterUpdateShop;

                return;
            }

            // The till and price-level tabs get no selection or data events, so they do not follow
            // record changes.
            if (form is TillsForm)
            {
                Trc("SetupTillssForm");
                // add the plugin tab page to the regular ASL form
                CustomizationsForm renranixTabForm = null;
                FormBase.InjectControl("tabPageTillRenranix", form, "tabControl", ref renranixTabForm);
                return;
            }

            if (form is TransactionsForm)
            {
                Trc("SetupTillssForm");

                // add the plugin tab page to the regular ASL form
                CustomizationsForm transactionTabForm = null;
                FormBase.InjectControl("tabPageTransactionRenranix", form, "tabControl", ref transactionTabForm);

                // handle the selection change event
                form.SelectionChanged += transactionTabForm.TransactionTabForm_SelectionChanged;
                return;
            }

            if (form is PricelevelsForm pricelevelsForm)
            {
                // Targets the "tabControl" of this form through the instance call rather than the
                // static FormBase.InjectControl used by the other branches.
                pricelevelsForm.InjectControl<CustomizationsForm>("tabPriceLevels", "tabControl");
                return;
            }

            if (form is PromotionsForm)
            {
                Trc("SetupPromotionsForm");

                // add the plugin tab page to the regular ASL form
                CustomizationsForm renranixTabForm = null;
                FormBase.InjectControl("tabPagePromotionRenranix", form, "tabControl", ref renranixTabForm);

                // handle the selection change event
                form.SelectionChanged += renranixTabForm.PromotionTabForm_SelectionChanged;
                return;
            }
        }
        #endregion

        /// <summary>
        /// Codes 22010 to 22013 identify these keys under the "Renranix" group; changing a code
        /// breaks keys already assigned to keyboards.
        /// </summary>
        private void PM_OnKeyboardDefined(ParametersList keyParameters)
        {

            KeyType renranix_ordersListButton = new KeyType("Renranix", 22010, T("Renranix's orders list"));
            keyParameters.Add(renranix_ordersListButton);

            KeyType renranix_orderReadyButton = new KeyType("Renranix", 22011, T("Renranix's Order Ready"));
            keyParameters.Add(renranix_orderReadyButton);

            KeyType renranix_getTableNumberButton= new KeyType("Renranix", 22012, T("Renranix Get table number"));
            keyParameters.Add(renranix_getTableNumberButton);

            KeyType renranix_orderInfoButton= new KeyType("Renranix", 22013, T("Renranix Order Info"));
            keyParameters.Add(renranix_orderInfoButton);
        }
    }
}
