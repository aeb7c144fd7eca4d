/*
 * Hooks into the admin application's plugin manager and adds extra controls to several standard
 * forms as each one is initialized. Register keeps the main form and subscribes two handlers: one
 * adds the FunctionCodes key codes to the keyboard parameters, the other checks the form's
 * concrete type and picks a customization. Promotions forms get a max-usage grid column, two
 * checkboxes and a button that writes a menu-exclusion group into the selected promotion.
 * Articles, groups and shops forms are handed to CustomizationsForm, and price level forms get a
 * channel combo box.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Plugin.CALRAFEN.App.SharedClasses.Enums;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.App.Plugin.Admin.Helpers;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.App.Plugin.Admin
{
    
    public class AppPlugin : IPlugin
    {
        #region member declarations
        private MainForm mainForm;
        #endregion
        #region IPlugin Members

        public bool Register(PluginManager PM, MainForm mainForm)
        {
            this.mainForm = mainForm;
            // Both subscriptions are made here, so the customizations only run for forms
            // initialized after Register has been called.
            PM.OnKeyboardDefined += PM_OnKeyboardDefined;
            PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;
            
            return false;
        }

        /// <summary>
        /// The checks are separate ifs rather than else-ifs, so a form that matched several types
        /// would receive each matching customization; each one builds its own CustomizationsForm
        /// bound to that form's dbController.
        /// </summary>
        private void PM_OnFormBaseInitialized(FormBase form)
        {
            if(form is PromotionsForm)
            {
                CustomizePromotionsForm(form);
            }

            if (form is ArticlesForm af)
            {
                CustomizationsForm customizationsForm = new CustomizationsForm(af.dbController);
                customizationsForm.CustomizeArticlesForm(af);
            }

            if(form is GroupsForm gf)
            {
                CustomizationsForm customizationsForm = new CustomizationsForm(gf.dbController);
                customizationsForm.CustomizeGroupsForm(gf);
            }

            if(form is ShopsForm sf)
            {
                CustomizationsForm customizationsForm = new CustomizationsForm(form.dbController);
                customizationsForm.CustomizeShopsForm(sf);
            }

            if(form is PricelevelsForm plf)
            {
                _customizePriceLevelForm(plf);
            }
        }

        /// <summary>
        /// Adds a channel combo box and its label to the price level form, bound to the channel_id
        /// field.
        /// </summary>
        private void _customizePriceLevelForm(PricelevelsForm plForm)
        {
            if (plForm is null)
                return;

            Control tabToAdd = null;

            // Prefers the first page of the "tabControl" tab control and falls back to the
            // "pnlControls" panel; if neither is found the form is left unchanged.
            var tpControl = plForm.GetControlByName("tabControl") as XtraTabControl;
            if (tpControl != null)
                tabToAdd = tpControl.TabPages[0];
            else
            {
                var pnlControl = plForm.GetControlByName("pnlControls") as PanelControl;
                if (pnlControl != null)
                    tabToAdd = pnlControl;
            }

            if (tabToAdd == null)
                return;
            
            var lblChannel = new Label()
            {
                Name = "lblChannels",
                Text = "Channel",
            };
            // The label and combo use fixed coordinates inside the chosen container, so the combo
            // sits to the right of its label on almost the same row.
            lblChannel.Location = new Point(288, 197);

            var cmbChannels = new DbComboBox() 
            { 
                DbController = plForm.dbController,
                DbFieldName = "channel_id",
                Name = "cmbChannels",
            };

            cmbChannels.Location = new Point(402, 195);
            // The query's first column is the stored id and the second is the display text, built
            // with SQL string concatenation; for example code "web" with description "Online"
            // shows as "WEB - Online".
            cmbChannels.ComboFillSql = new string[]
                {
                "SELECT id, UPPER(code) ||' - '||description",
                "FROM pricelevel_channels",
                "ORDER BY code"
                };

            // Attaching the label ties it to the combo, and Like search mode controls how the
            // combo filters when the form is searched.
            cmbChannels.Label = lblChannel;
            cmbChannels.SearchMode = DbSearchMode.Like;

            tabToAdd.Controls.Add(lblChannel);
            tabToAdd.Controls.Add(cmbChannels);

        }

        /// <summary>
        /// Adds a max_usage column to the day-validity grid, then the coupon checkbox, the
        /// exclude-menus button and the web-order checkbox; the direct casts expect the named grids
        /// and tab pages to exist on the form.
        /// </summary>
        private void CustomizePromotionsForm(FormBase form)
        {
            ((DbGrid)form.GetControlByName("grdPromotionDayValidities")).DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("max_usage", Trl.T("Max usage")) 
            });

            var tabActions = (XtraTabPage)form.GetControlByName("tabActions");
            var cbDontBurnCouponIfOffline = new DbCheckEdit();
            tabActions.Controls.Add(cbDontBurnCouponIfOffline);

            var grdActions = form.GetControlByName("grdPromotionActions");
            
            // Places the checkbox 70 pixels below the bottom of the actions grid; a grid at Y=20
            // with height 200 puts it at Y=290.
            cbDontBurnCouponIfOffline.Location = new Point(7, grdActions.Location.Y + grdActions.Size.Height + 10 + 60);
            cbDontBurnCouponIfOffline.Size = new System.Drawing.Size(200, 19);
            cbDontBurnCouponIfOffline.Text = Trl.T("Don't burn coupon if till is offline");
            cbDontBurnCouponIfOffline.DbController = form.dbController;
            cbDontBurnCouponIfOffline.DbFieldName = "DONT_BURN_COUPON_IF_OFFLINE";


            //ARTICOLI
            var tabPage = (XtraTabPage)form.GetControlByName("tabArticles");
            var btnExcludeMenus = new Button();
            tabPage.Controls.Add(btnExcludeMenus);

            btnExcludeMenus.Location = new System.Drawing.Point(10, 131);
            btnExcludeMenus.Name = "btnExcludeAllMenus";
            btnExcludeMenus.Size = new System.Drawing.Size(152, 23);
            btnExcludeMenus.TabIndex = 12;
            btnExcludeMenus.Text = Trl.T("Escludi tutti i menu");
            btnExcludeMenus.UseVisualStyleBackColor = true;

            // The form is stored in Tag so the shared click handler can recover it from the sender
            // alone.
            btnExcludeMenus.Tag = form;
            btnExcludeMenus.Click += btnExcludeAllMenus_Click;


            #region Web Order
            XtraTabControl tabControl = form.GetControlByName("tabControl") as XtraTabControl;
            if(tabControl != null)
            {
                // The checkbox goes on the second tab page, so the tab control must have at least
                // two pages.
                var tp = tabControl.TabPages[1];

                var cbForWebOrder = new DbCheckEdit()
                {
                    Name = "chkForWebOrder",
                    Text = Trl.T("Add to Web Order"),
                    Location = new Point(10, 150),
                    DbController = form.dbController,
                    DbFieldName = "is_for_web_order",
                    Size = new System.Drawing.Size(200, 20),
                    SearchMode = DbSearchMode.Like,
                };
                tp.Controls.Add(cbForWebOrder);
            }
            #endregion

        }

        /// <summary>
        /// Adds an exclusion item for each valid menu to the selected promotion's MENUESCL item
        /// group, creating the group if needed, then saves the group and reloads the promotion.
        /// </summary>
        private void btnExcludeAllMenus_Click(object sender, EventArgs e)
        {
            var btn = (Button)sender;
            FormBase promotionsForm = (FormBase)btn.Tag;

            // Exactly one promotion must be selected; zero or several selections stop here.
            if(promotionsForm.dbController.SelectedRecords.RecordCount != 1)
            {
                MessageBox.Show("Selezionare una sola promozione", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            DbDataRecord selectedPromoRecord = promotionsForm.dbController.SelectedRecords.GetRecord(0);

            // An ID of zero or below means the promotion was never saved, and unsaved edits would
            // be mixed with this direct save, so both cases are refused.
            if (selectedPromoRecord.ID <= 0 || selectedPromoRecord.IsDataModified(new StringCollection()))
            {
                MessageBox.Show("Salvare le modifiche prima di procedere", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            int promoId = selectedPromoRecord.ID;


            DbDataTable items = selectedPromoRecord.GetTable("PROMOTION_ITEM_GROUPS");
            if (items == null)
            {
                MessageBox.Show("Tabella figlia non trovata", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The button shows a wait text and is disabled before the confirmation prompt; the
            // finally block restores it even when the user cancels or a save throws.
            string initialText = btn.Text;
            btn.Text = "Attendere...";
            btn.Enabled = false;
            btn.Refresh();
            try
            {
                if(MessageBox.Show("Escludere tutti i menu dalla promozione?", "Conferma", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }

                var menus = Globals.SelectDataTable("select id from menus where IS_VALID=1 order by code");

                DbDataRecord excludedMenusGroup = null;
                // Reuses the first child group whose code starts with "MENUESCL", compared
                // case-insensitively through ToUpper.
                for (int i = 0; i < items.RecordCount; i++)
                {
                    var record = items.GetRecord(i);
                    if(record["CODE"].ToString().ToUpper().StartsWith("MENUESCL"))
                    {
                        excludedMenusGroup = record;
                        break;
                    }
                }

                if(excludedMenusGroup == null)
                {
                    // An ID of 0 marks the group as new so the save step below inserts it; the
                    // quantity range 1 to 9999 and the null minimum amount are its defaults.
                    excludedMenusGroup = new DbDataRecord("PROMOTION_ITEM_GROUPS");
                    items.AddRecord(excludedMenusGroup);
                    excludedMenusGroup.ID = 0;
                    excludedMenusGroup["PROMOTION_ID"] = promoId;
                    excludedMenusGroup["CODE"] = "MENUESCL";
                    excludedMenusGroup["FROM_QUANTITY"] = 1;
                    excludedMenusGroup["TO_QUANTITY"] = 9999;
                    excludedMenusGroup["MIN_GROUP_AMOUNT"] = DBNull.Value;
                }

                var excludedMenusList = excludedMenusGroup.GetTable("PROMOTION_ITEMS");
                // A group without a PROMOTION_ITEMS table gets an empty one linked through
                // PROMOTION_ITEM_GROUP_ID.
                if (excludedMenusList == null)
                {
                    excludedMenusList = new DbDataTable("PROMOTION_ITEMS")
                    {
                        ForeignKeyField = "PROMOTION_ITEM_GROUP_ID"
                    };
                }

                foreach (DataRow menu in menus.Rows)
                {
                    int menuId = Convert.ToInt32(menu["ID"]);
                    DbDataRecord exclMenuItem = null;
                    // Searches the group's items for an excluded entry for this menu; when one
                    // exists no new item is added, so pressing the button again only adds menus
                    // that became valid since.
                    for (int i = 0; i < excludedMenusList.RecordCount; i++)
                    {
                        var rec = excludedMenusList.GetRecord(i);
                        if(Convert.ToInt32(rec["EXCLUDED"]) == 1 && Convert.ToInt32(rec["MENU_ID"]) == menuId)
                        {
                            exclMenuItem = rec;
                            break;
                        }
                    }

                    if (exclMenuItem == null)
                    {
                        // The new item excludes only the menu: the article, unit, group letter and
                        // group fields are null, and quantity and multiplier are 1.
                        exclMenuItem = new DbDataRecord("PROMOTION_ITEMS") 
                        {
                            ID = 0,
                            ["PROMOTION_ITEM_GROUP_ID"] = excludedMenusGroup.ID,
                            ["QUANTITY"] = 1,
                            ["EXCLUDED"] = 1,
                            ["ARTICLE_ID"] = DBNull.Value,
                            ["UOM_UNIT_ID"] = DBNull.Value,
                            ["GROUP_LETTER"] = DBNull.Value,
                            ["GROUP_ID"] = DBNull.Value,
                            ["MENU_ID"] = menuId,
                            ["MULTIPLIER"] = 1,
                        };

                        excludedMenusList.AddRecord(exclMenuItem);
                    }


                }
                // The items table, new or existing, is attached to the group so it is saved
                // together with the group.
                excludedMenusGroup.AddOrReplaceTable(excludedMenusList);

                // Insert is used for a group created above (ID 0) and update for one found among
                // the existing children.
                if(excludedMenusGroup.ID == 0)
                {
                    Globals.InsertRecord(ref excludedMenusGroup);
                }
                else
                {
                    Globals.UpdateRecord(ref excludedMenusGroup);
                }

                MessageBox.Show("Modifiche apportate.");

                // Clearing the selection and re-adding the promotion by its primary key makes the
                // form show the data just saved.
                int pkey = selectedPromoRecord.GetPrimaryKey(promotionsForm.dbController.DbPrimaryKeyFieldName);
                promotionsForm.dbController.SelectedRecords.Clear();
                promotionsForm.dbController.AddRecord(pkey);
            }
            finally
            {
                btn.Enabled = true;
                btn.Text = initialText;
            }

        }

        /// <summary>
        /// Registers the values of FunctionCodes as key codes in the keyboard parameter list.
        /// </summary>
        private void PM_OnKeyboardDefined(ParametersList keyParameters)
        {
            KeyCodeHelper.AddKeyCodes(keyParameters, typeof(FunctionCodes));
        }
        #endregion
    }
}
