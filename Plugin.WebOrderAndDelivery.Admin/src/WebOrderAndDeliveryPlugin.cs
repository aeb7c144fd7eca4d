/*
 * Adds web order and delivery settings to the host application's admin screens. Register
 * subscribes to three plugin-manager events and adds four forms to the application. Before login,
 * the plugin asks the manager to change how its form-initialization handler is ordered relative to
 * the order and delivery admin plugin. After that, each initialized base form is routed by type to
 * a Setup method. Each Setup method injects tab pages, adds data-bound editors placed next to
 * existing controls, or enables extra image types on image grids. The subsidies setup stores its
 * check box and form in fields, which a later input check reads to reject conflicting settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;

using QUAVORIX.Core.DataClasses;

using QUAVORIX.Update.Components;

using QUAVORIX.Core.Debug;

using QUAVORIX.Translation;

using DevExpress.XtraTab;
using DevExpress.XtraEditors;
using QUAVORIX.Utilities;

namespace Plugin.WebOrderAndDelivery.Admin
{
    /// <summary>
    /// Acts as a host plugin. All of its work is driven by plugin-manager events, and it keeps
    /// per-instance state only for the subsidies form.
    /// </summary>
    public class WebOrderAndDeliveryPlugin : IPlugin, IDbUpdate
    {
        #region IPlugin Member

        /// <summary>
        /// Assigned in Register and null before it. PM_OnBeforeLogin needs it, so Register must run
        /// before any login event fires.
        /// </summary>
        private PluginManager _pm=null;
        /// <summary>
        /// Created by SetupSubsidiesForm and read by SubsidiesForm_CheckUserInput. Each new
        /// subsidies form replaces the previous check box, so only the most recently set up form is
        /// validated against it.
        /// </summary>
        private DbCheckEdit _chkSubsidiesZensaroValid = null;
        /// <summary>
        /// Assigned together with _chkSubsidiesZensaroValid, and only after that check box has been
        /// added to a tab page. The input check relies on both fields being set.
        /// </summary>
        private SubsidiesForm _subsidiesForm = null;

        /// <summary>
        /// Wires the event handlers and registers the plugin's own forms. It always returns true,
        /// so registration never reports failure here.
        /// </summary>
        public bool Register(PluginManager pm, MainForm mainForm)
        {
            _pm = pm;

            // These handlers carry all later behaviour: reordering at login, form customization on
            // initialization, and adding a transaction item description.
            _pm.OnBeforeLogin += new BeforeLoginEvent(PM_OnBeforeLogin);
            _pm.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
            _pm.OnTransactionItemsDefined += new TransactionItemsDefinedEvent(PM_TransactionItemsDefined);

            QUAVORIX.Admin.Admin.CurrentApp.AddForm(typeof(WebOrderAndDeliveryParametersForm), true);
            QUAVORIX.Admin.Admin.CurrentApp.AddForm(typeof(NewsManagementForm), true);
            QUAVORIX.Admin.Admin.CurrentApp.AddForm(typeof(TcAppPushNotificationForm), true);
            QUAVORIX.Admin.Admin.CurrentApp.AddForm(typeof(WondsDefinitionForm), true);

            return true;
        }

        /// <summary>
        /// Searches every plugin's registered event catchers for the order and delivery admin
        /// plugin, matched by its ToString text. For each match, it asks the manager to reorder the
        /// two plugins' OnFormBaseInitialized handlers.
        /// </summary>
        private void PM_OnBeforeLogin(bool relogin, ref int operatorId)
        {
            foreach (Globals.PluginInfo pluginInfo in Globals.PluginInfos.Values)
            {
                foreach (IPlugin plugin in pluginInfo.RegisteredEventCatchers)
                {
                    // The match is an exact, case-sensitive string comparison, so any other
                    // ToString result skips the reordering.
                    if (plugin.ToString() == "Plugin.OrderAndDelivery.Admin.OrderAndDeliveryAdmin")
                    {
                        try
                        {
                            _pm.ChangeEventInvocationOrder("OnFormBaseInitialized", plugin, this);
                        }
                        catch (ArgumentException ex)
                        {
                            // An ArgumentException from the reorder is only logged. Login then
                            // continues with the existing handler order.
                            Trace.LogException(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses a first-match if/else chain. A form is customized by at most one Setup method, and
        /// form types not listed pass through unchanged.
        /// </summary>
        private void PM_OnFormBaseInitialized(FormBase form)
        {
            if (form is ArticlesForm)
            {
                SetupArticlesForm((ArticlesForm)form);
            }
            else if (form is MenusForm)
            {
                SetupMenusForm((MenusForm)form);
            }
            else if (form is PopupLayersForm)
            {
                SetupPopupLayersForm((PopupLayersForm)form);
            }
            else if (form is ShopOwnersForm)
            {
                SetupShopOwnersForm((ShopOwnersForm)form);
            }
            else if (form is ShopsForm)
            {
                SetupShopsForm((ShopsForm)form);
            }
            else if (form is OperatorsForm)
            {
                SetupOperatorsForm((OperatorsForm)form);
            }
            else if (form is GroupsForm)
            {
                SetupGroupsForm((GroupsForm)form);
            }
            else if (form is CustomersForm)
            {
                SetupCustomersForm((CustomersForm)form);
            }
            else if (form is HallsForm)
            {
                SetupHallsForm((HallsForm)form);
            }
            else if (form is SubsidiesForm)
            {
                SetupSubsidiesForm((SubsidiesForm)form);
            }
            else if(form is ConceptStoresForm)
            {
                SetupConceptStoresForm((ConceptStoresForm)form);
            }
        }

        /// <summary>
        /// Adds a check box bound to ZENSARO_WEB_OPERATOR, placed directly right of chkEnabled on
        /// the same row. For example, chkEnabled at X=20 with width 100 puts the new box at X=120.
        /// Nothing is configured when chkEnabled is not found.
        /// </summary>
        private void SetupOperatorsForm(OperatorsForm operatorsForm)
        {
            DbCheckEdit chkIsWebOperator = new DbCheckEdit();
            XtraTabPage operatorsTabPage = operatorsForm.GetControlByName("tabMainDefinitions") as XtraTabPage;
            DbCheckEdit referenceControl = operatorsForm.GetControlByName("chkEnabled") as DbCheckEdit;
            if(referenceControl != null)
            {
                // When the tab page is absent, the check box is still configured but never shown,
                // because it is not added to any parent.
                operatorsTabPage?.Controls.Add(chkIsWebOperator);

                chkIsWebOperator.DbController = operatorsForm.dbController;
                chkIsWebOperator.DbFieldName = "ZENSARO_WEB_OPERATOR";
                chkIsWebOperator.Location = new Point(referenceControl.Location.X + referenceControl.Size.Width, referenceControl.Location.Y);
                chkIsWebOperator.Name = "chkIsWebOperator";
                chkIsWebOperator.Properties.Caption = Trl.T("Enabled on web");
                chkIsWebOperator.Size = new Size(167, 19);
                chkIsWebOperator.TabIndex = 43;
            }
        }

        /// <summary>
        /// Enables web image types on the images grid, then adds the invoicing shop owner combo to
        /// the address tab and injects a web tab page bound to the form's controller.
        /// </summary>
        private void SetupShopsForm(ShopsForm shopsForm)
        {
            QUAVORIXImagesGridControl grdImages = shopsForm.GetControlByName("grdImages") as QUAVORIXImagesGridControl;
            if(grdImages != null)
            {
                grdImages.SetImageTypeColumnToGrid(ImageType.WebShopIcon, true);
                grdImages.SetImageTypeColumnToGrid(ImageType.WebSplashscreen, true);
                grdImages.SetImageTypeColumnToGrid(ImageType.PreparationTimeImage, true);
            }

            DbComboBox comboBoxShopOwner = new DbComboBox();
            QUAVORIXLabelControl lblInvoiceShopOwner = new QUAVORIXLabelControl();
            XtraTabPage addressTabPage = shopsForm.GetControlByName("tabAddress") as XtraTabPage;

            // Without the address tab, the user sees an error and setup stops. The image types
            // above stay enabled, but neither the combo nor the web tab page is added.
            if(addressTabPage == null)
            {
                QUAVORIXMessageBox.Show(Trl.T("Unable to load the web order and delivery plugin on the shop."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            addressTabPage.Controls.Add(comboBoxShopOwner);
            addressTabPage.Controls.Add(lblInvoiceShopOwner);

            lblInvoiceShopOwner.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblInvoiceShopOwner.Appearance.Options.UseBackColor = true;
            lblInvoiceShopOwner.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            lblInvoiceShopOwner.Location = new System.Drawing.Point(410, 18);
            lblInvoiceShopOwner.Name = "lblInvoiceShopOwner";
            lblInvoiceShopOwner.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblInvoiceShopOwner.Size = new System.Drawing.Size(135, 26);
            lblInvoiceShopOwner.TabIndex = 34;
            lblInvoiceShopOwner.Text = Trl.T("Invoicing \nshop owner");
            lblInvoiceShopOwner.TextAlign = System.Drawing.ContentAlignment.TopLeft;

            // The SQL is given as separate text lines. It lists only shop owners that have an
            // invoice counter, shows each as its code followed by its description, and orders them
            // by code. The chosen id is stored in ZENSARO_INVOICING_SHOP_OWNER_ID.
            comboBoxShopOwner.ComboFillSql = new String[] { "SELECT id,CAST(code AS VARCHAR(30))||' '||description", "FROM shop_owners", "WHERE zensaro_invoice_counter IS NOT NULL", "ORDER BY code"};
            comboBoxShopOwner.DbController = shopsForm.dbController;
            comboBoxShopOwner.DbFieldName = "ZENSARO_INVOICING_SHOP_OWNER_ID";
            // Linking the label ties it to the combo, so the caption belongs to this field.
            comboBoxShopOwner.LabelControl = lblInvoiceShopOwner;
            comboBoxShopOwner.Location = new System.Drawing.Point(490, 18);
            comboBoxShopOwner.Name = "cbInvoiceShopOwner";
            comboBoxShopOwner.Properties.PopupSizeable = true;
            comboBoxShopOwner.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            comboBoxShopOwner.Size = new System.Drawing.Size(160, 20);
            comboBoxShopOwner.TabIndex = 35;

            InjectionShopsForm shopTabPage = null;
            // The ref overload hands back the injected page, so the page can share the shops
            // form's controller and edit the same record.
            FormBase.InjectControl<InjectionShopsForm>("pgZensaroShops", shopsForm, "tabControl", ref shopTabPage);
            shopTabPage.dbController = shopsForm.dbController;
        }

        private void SetupShopOwnersForm(ShopOwnersForm shopOwnerForm)
        {
            FormBase.InjectControl<InjectionShopOwnersForm>("pgZensaroShopOwners", shopOwnerForm, "shopOwnerTabControl");
        }

        /// <summary>
        /// Injects the web tab page, then extends the popup layers grid with a web pattern column.
        /// Image types are enabled only inside the popup-layer branch, so they are skipped when
        /// that grid is missing.
        /// </summary>
        private void SetupArticlesForm(ArticlesForm articlesForm)
        {
            FormBase.InjectControl<InjectionArticlesForm>("pgZensaroArticles", articlesForm, "tabControl");

            DbGrid grdPopuplayers = articlesForm.GetControlByName("grdPopuplayers") as DbGrid;

            if (grdPopuplayers != null)
            {
                //popuplayers grid is always a slave grid so the dbController must be detached before adding a column 
                //to prevent inconsistent entries to the grid 
                grdPopuplayers.DbController = null;
                // The extra view column gets the ORDER_NUM field name while the grid is detached
                // from its controller.
                grdPopuplayers.MainView.Columns.Add(new DevExpress.XtraGrid.Columns.GridColumn());
                grdPopuplayers.MainView.Columns[0].FieldName = "ORDER_NUM";
                //reattach the dbController
                CustomizeArticlePopuplayersGrid((articlesForm.GetControlByName("grdPopuplayers") as DbGrid)).DbController = articlesForm.dbController;

                QUAVORIXImagesGridControl grdImages = articlesForm.GetControlByName("grdImages") as QUAVORIXImagesGridControl;
                if (grdImages != null)
                {
                    grdImages.SetImageTypeColumnToGrid(ImageType.WebShopIcon, true);
                    grdImages.SetImageTypeColumnToGrid(ImageType.WebSplashscreen, true);
                    grdImages.SetImageTypeColumnToGrid(ImageType.PreparationTimeImage, true);
                }
            }
        }

        /// <summary>
        /// Returns the same grid it received so the caller can reattach its controller in one
        /// expression. A null grid comes back as null, and a grid whose table is not
        /// ARTICLE_POPUP_LAYERS (compared case-insensitively) comes back unchanged.
        /// </summary>
        private DbGrid CustomizeArticlePopuplayersGrid(DbGrid dbGridArticlePopupLayers)
        {
            int position;
            GridColumnData gridColumn;

            if (dbGridArticlePopupLayers != null)
            {
                if(string.Compare(dbGridArticlePopupLayers.DbTableName, "ARTICLE_POPUP_LAYERS", StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return dbGridArticlePopupLayers;
                }

                // Describes the ZENSARO_PATTERN_CODE column with a translated caption, Like search
                // mode, a string field type, a red highlight colour and non-temporary status.
                gridColumn = new GridColumnData("ZENSARO_PATTERN_CODE", Trl.T("Web pattern"), null, DbSearchMode.Like, null, "", null, false, Int32.MaxValue, ColumnModes.Normal, null, highlightColor: Color.Red, fType: GridColumnFieldTypes.String, temporary: false); 
                position = -1;
                // Looks for the ORDER_NUM column so the new column can sit just before it. For
                // example, with columns [A, ORDER_NUM, B], position becomes 1 and the result is
                // [A, web pattern, ORDER_NUM, B].
                for (int i = 0; i < dbGridArticlePopupLayers.DbColumns.Count; i++)
                {
                    if(string.Compare(dbGridArticlePopupLayers.DbColumns[i].DbFieldName, "ORDER_NUM", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        position = i;
                        break;
                    }
                }

                if(position >= 0)
                {
                    dbGridArticlePopupLayers.DbColumns.Insert(position, gridColumn);
                }
                else
                {
                    // When there is no ORDER_NUM column, the web pattern column is appended as the
                    // last column.
                    dbGridArticlePopupLayers.DbColumns.Add(gridColumn);
                }

                // Setup is called after the column list changes so the grid is rebuilt from the
                // updated DbColumns.
                dbGridArticlePopupLayers.Setup();
            }

            return dbGridArticlePopupLayers;
        }

        /// <summary>
        /// Injects the web tab page and enables the same three web image types used for shops,
        /// articles and groups.
        /// </summary>
        private void SetupMenusForm(MenusForm menusForm)
        {
            FormBase.InjectControl<InjectionMenusForm>("pgZensaroMenus", menusForm, "tabControl");

            QUAVORIXImagesGridControl grdImages = menusForm.GetControlByName("grdImages") as QUAVORIXImagesGridControl;
            if (grdImages != null)
            {
                grdImages.SetImageTypeColumnToGrid(ImageType.WebShopIcon, true);
                grdImages.SetImageTypeColumnToGrid(ImageType.WebSplashscreen, true);
                grdImages.SetImageTypeColumnToGrid(ImageType.PreparationTimeImage, true);
            }
        }

        /// <summary>
        /// The injected page receives the host form through InitForm. The null-conditional call
        /// skips this when no page comes back.
        /// </summary>
        private void SetupCustomersForm(CustomersForm customersForm)
        {
            InjectionCustomerForm customerTabPage = null;
            FormBase.InjectControl<InjectionCustomerForm>("pgZensaroCustomer", customersForm, "tabControl", ref customerTabPage);
            customerTabPage?.InitForm(customersForm);
        }

        /// <summary>
        /// Only acts when both the main definitions tab and chkValid exist. The new check box
        /// mirrors chkValid's size, sits to its right, and takes the next tab index.
        /// </summary>
        private void SetupSubsidiesForm(SubsidiesForm subsidiesForm)
        {
            XtraTabPage tabMainDefinitions = subsidiesForm.GetControlByName("tabMainDefinitions") as XtraTabPage;

            if (tabMainDefinitions != null)
            {
                DbCheckEdit checkEditValid = subsidiesForm.GetControlByName("chkValid") as DbCheckEdit;

                if(checkEditValid != null)
                {
                    _chkSubsidiesZensaroValid = new DbCheckEdit();
                    _chkSubsidiesZensaroValid.DbController = subsidiesForm.dbController;
                    _chkSubsidiesZensaroValid.DbFieldName = "IS_ZENSARO_VALID";
                    _chkSubsidiesZensaroValid.Location = new Point(checkEditValid.Right, checkEditValid.Location.Y);
                    _chkSubsidiesZensaroValid.Name = "chkZensaroValid";
                    _chkSubsidiesZensaroValid.Properties.Caption = Trl.T("Available on ZENSARO");
                    _chkSubsidiesZensaroValid.Size = checkEditValid.Size;
                    _chkSubsidiesZensaroValid.TabIndex = checkEditValid.TabIndex + 1;
                    tabMainDefinitions.Controls.Add(_chkSubsidiesZensaroValid);

                    // Hooks the controller's input check so that enabling ZENSARO availability can
                    // block saving when conflicting options are set.
                    subsidiesForm.dbController.CheckUserInput += SubsidiesForm_CheckUserInput;

                    _subsidiesForm = subsidiesForm;
                }
            }
        }

        /// <summary>
        /// Returns false to reject the user's input and true to accept it. Input is always accepted
        /// when no subsidies form has been set up.
        /// </summary>
        private bool SubsidiesForm_CheckUserInput()
        {
            if(_chkSubsidiesZensaroValid==null
                ||_subsidiesForm == null)
            {
                return true;
            }

            // The restrictions apply only when the subsidy is offered on ZENSARO. Checks stop at the
            // first failure, which gets focus and an error message.
            if(_chkSubsidiesZensaroValid.Checked)
            {
                // The checks stop at the first conflict. A checked 'Prompt amount' box is rejected
                // first.
                DbCheckEdit checkEditAmount = _subsidiesForm.GetControlByName("chkPromptAmount") as DbCheckEdit;

                if (checkEditAmount != null && checkEditAmount.Checked)
                {
                    checkEditAmount.Focus();
                    QUAVORIXMessageBox.Show(_subsidiesForm, Trl.T("It's not possible to use 'Prompt amount' when\nthe subsidy is used on ZENSARO."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                DbComboBox comboBoxFixedSharePopup = _subsidiesForm.GetControlByName("cbFixedSharePopup") as DbComboBox;

                // A DBNull value means no fixed share popup is selected. Any other value conflicts
                // with ZENSARO availability.
                if (comboBoxFixedSharePopup != null && comboBoxFixedSharePopup.DbValue != DBNull.Value)
                {
                    comboBoxFixedSharePopup.Focus();
                    QUAVORIXMessageBox.Show(_subsidiesForm, Trl.T("It's not possible to specify a fixed share popup when\nthe subsidy is used on ZENSARO."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                DbCheckEdit checkEditMealPopup = _subsidiesForm.GetControlByName("cbMealPopup") as DbCheckEdit;

                // The meal popup control is fetched as a check edit and treated the same way: any
                // value other than DBNull is rejected.
                if (checkEditMealPopup != null && checkEditMealPopup.DbValue != DBNull.Value)
                {
                    checkEditMealPopup.Focus();
                    QUAVORIXMessageBox.Show(_subsidiesForm, Trl.T("It's not possible to specify a meal popup when\nthe subsidy is used on ZENSARO."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
           
            return true;
        }

        /// <summary>
        /// Injects the web page for halls and passes the host form to it through InitForm, skipping
        /// that call if no page comes back.
        /// </summary>
        private void SetupHallsForm(HallsForm hallsForm)
        {
            InjectionHallsForm hallsTabPage = null;
            FormBase.InjectControl<InjectionHallsForm>("pgZensaroHalls", hallsForm, "tabControl", ref hallsTabPage);
            hallsTabPage?.InitForm(hallsForm);
        }

        /// <summary>
        /// Injects the web tab page and enables the three web image types when the images grid
        /// exists.
        /// </summary>
        private void SetupGroupsForm(GroupsForm groupsForm)
        {
            FormBase.InjectControl<InjectionGroupsForm>("pgZensaroGroups", groupsForm, "tabControl");

            var grdImages = groupsForm.GetControlByName("grdImages") as QUAVORIXImagesGridControl;
            if (grdImages != null)
            {
                grdImages.SetImageTypeColumnToGrid(ImageType.WebShopIcon, true);
                grdImages.SetImageTypeColumnToGrid(ImageType.WebSplashscreen, true);
                grdImages.SetImageTypeColumnToGrid(ImageType.PreparationTimeImage, true);
            }
        }

        /// <summary>
        /// Only injects the web tab page. Popup layer forms need no other changes.
        /// </summary>
        private void SetupPopupLayersForm(PopupLayersForm popupLayersForm)
        {
            FormBase.InjectControl<InjectionPopupLayersForm>("pgZensaroPopupLayers", popupLayersForm, "tabControl");
        }

        /// <summary>
        /// Turns off AutoResize and makes sure a tab control exists before injecting the web tab.
        /// The tab control has to exist first because the injection targets a control named
        /// "tabControl".
        /// </summary>
        private void SetupConceptStoresForm(ConceptStoresForm conceptStoresForm)
        {
            conceptStoresForm.AutoResize = false;

            XtraTabControl tabControl = conceptStoresForm.GetControlByName("tabControl") as XtraTabControl;
            if (tabControl == null)
            {
                // The tab control is built only when the form has none. It fills pnlControls, and
                // a main definitions page receives the form's code and description controls.
                tabControl = new XtraTabControl();
                tabControl.Name = "tabControl";
                tabControl.Dock = DockStyle.Fill;
                (conceptStoresForm.GetControlByName("pnlControls") as PanelControl).Controls.Add(tabControl);

                //add a main definitions tab page to move the controls
                FormBase.InjectControl<InjectionConceptStoresForm>("tabMainDefinitions", conceptStoresForm, "tabControl");
                XtraTabPage tabMainDefinitions = conceptStoresForm.GetControlByName("tabMainDefinitions") as XtraTabPage;
                if (tabMainDefinitions != null)
                {
                    MoveControl(conceptStoresForm, tabMainDefinitions, "edDescription");
                    MoveControl(conceptStoresForm, tabMainDefinitions, "lblDescription");
                    MoveControl(conceptStoresForm, tabMainDefinitions, "lblCode");
                    MoveControl(conceptStoresForm, tabMainDefinitions, "edCode");
                }
            }

            // This step runs for every concept stores form, whether the tab control already
            // existed or was just created.
            FormBase.InjectControl<InjectionConceptStoresForm>("tabWebOrderAndDelivery", conceptStoresForm, "tabControl");
        }

        /// <summary>
        /// Adding the control to the tab page's collection moves it out of its previous parent,
        /// since a Windows Forms control has only one parent. A name that is not found is ignored.
        /// </summary>
        private void MoveControl(ConceptStoresForm form, XtraTabPage tabPage, string controlName)
        {
            Control control = form.GetControlByName(controlName);
            if (control != null)
            {
                tabPage.Controls.Add(control);
            }
        }

        /// <summary>
        /// Adds the translated description for transaction item key 1022. ListDictionary.Add throws
        /// if that key is already present.
        /// </summary>
        private static void PM_TransactionItemsDefined(ListDictionary itemDescriptions)
        {
            itemDescriptions.Add(1022, Trl.T("WebOrderAndDelivery - Items to be approved"));
        }

        /// <summary>
        /// Collects every string value from the resource set for the current UI culture. The set is
        /// created if needed and falls back to parent cultures. Values that are not strings are
        /// skipped.
        /// </summary>
        public string[] GetTsxsStrings()
        {
            List<string> lWordsList = new List<string>();

            var resourceSet = Resources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);

            foreach (System.Collections.DictionaryEntry entry in resourceSet)
            {
                // Despite its name, resourceKey holds the entry's value, not its key.
                string resourceKey = entry.Value as string;
                if (resourceKey == null)
                    continue;

                lWordsList.Add(resourceKey);
            }

            return lWordsList.ToArray();
        }
      
        #endregion IPlugin Member

    }
}
