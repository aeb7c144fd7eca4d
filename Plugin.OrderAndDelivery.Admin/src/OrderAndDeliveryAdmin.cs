/*
 * Hooks an order-and-delivery module into the back-office admin application. Register subscribes
 * handlers to the plugin manager's events and adds six forms. Each handler then contributes key
 * types, till permissions, enhanced-info entries or transaction item descriptions, or it adds
 * controls when a matching standard form is initialised. PM_OnFormBaseInitialized dispatches on
 * the form's runtime type to one Setup method per form. Each Setup method either builds DevExpress
 * controls by hand and binds them to the form's own DbController, or injects prebuilt tab pages by
 * name. Only the tills setup keeps state: it stores a controller and two controls in fields and
 * subscribes Load and SelectionChanged handlers that read them, while a static cache of a
 * plugin-assembly check decides which extra key type and tab appear.
 */
#region

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Plugin.OrderAndDelivery.SharedClasses;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using FormsBase = QUAVORIX.Admin.Components.FormBase;
using GridColumn = DevExpress.XtraGrid.Columns.GridColumn;

#endregion

namespace Plugin.OrderAndDelivery.Admin
{
    using Admin = QUAVORIX.Admin.Admin;

    /// <summary>
    /// Plugin entry class. It keeps no data of its own beyond the tills-form fields and the static
    /// plugin-presence cache, and all its work happens inside handlers that the plugin manager
    /// calls after Register has subscribed them.
    /// </summary>
    public class OrderAndDeliveryAdmin : IPlugin
    {
        /// <summary>
        /// Null until the first IsZensaroPluginLoaded call, then fixed to that call's result for
        /// the rest of the process. Because the field is static, every instance of this class
        /// shares the same answer.
        /// </summary>
        private static bool? _zensaroPluginPresent;

        /// <summary>
        /// Set to true by TillsForm_Load when the tills table has no OND_AUTOREFRESH_MINS column.
        /// While it is true, TillsForm_SelectionChanged no longer touches the parameters group, so
        /// the group stays hidden.
        /// </summary>
        private bool _autorefreshMinsRemoved;
        /// <summary>
        /// Controller of the most recently set-up tills form. Setting up a later tills form
        /// overwrites it, and the two control fields below are overwritten in the same way.
        /// </summary>
        private DbController _tillsFormDbController;
        /// <summary>
        /// Parameters group found by name on the tills form after injection. It stays null if the
        /// lookup fails, and both tills handlers then skip their work.
        /// </summary>
        private GroupControl _gbBlogicParams;
        /// <summary>
        /// Refresh-interval field found by name on the tills form. TillsForm_Load binds it to the
        /// stored controller or unbinds it, depending on whether the column exists.
        /// </summary>
        private DbTextEdit _edOndDbRefreshInterval;

        /// <summary>
        /// Subscribes five handlers, adds the plugin's forms and reorders one delegate. It performs
        /// no checks that could fail.
        /// </summary>
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            // Passes the plugin key "orderanddelivery" and its display text to
            // AddDeactivablePlugin before any handler is attached.
            QUAVORIX.Admin.Admin.AddDeactivablePlugin("orderanddelivery", "OrderAndDelivery plugin");
            // Each handler subscribed here runs later, when the plugin manager raises the matching
            // event. Nothing is produced during Register itself.
            PM.OnKeyboardDefined += PM_OnKeyboardDefined;
            PM.OnPermissionsDefined += PM_OnPermissionsDefined;
            PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;
            PM.OnEnhancedInfoDefined += PM_OnEnhancedInfoDefined;
            PM.OnTransactionItemsDefined += PM_TransactionItemsDefined;

            // Adds the plugin's six form types to the application, each with true as the second
            // argument.
            Admin.CurrentApp.AddForm(typeof(DeliveryZonesForm), true);
            Admin.CurrentApp.AddForm(typeof(OrderFiltersForm), true);
            Admin.CurrentApp.AddForm(typeof(OrderAndDeliveryParametersForm), true);
            Admin.CurrentApp.AddForm(typeof(TimeSlotsForm), true);
            Admin.CurrentApp.AddForm(typeof(ShowBase64ZipForm), true);
            Admin.CurrentApp.AddForm(typeof(OrderTransactionsForm), true);

            // as PluginManager Events are processed Last-in / First-out we need to ensure our OnFormBaseInitialized event as listed near the top.
            // this will ensure the transactions screen gets as few unwanted modifications as possiable.
            PM.MoveDelegateToTopOrBottomOfEventInvocationList("OnFormBaseInitialized", GetType().GetMethod(nameof(PM_OnFormBaseInitialized), BindingFlags.Instance | BindingFlags.NonPublic), true);

            // The method has no failing path, so it always reports success.
            return true;
        }

        /// <summary>
        /// Check If the Web-Delivery Plugin is present
        /// </summary>
        /// <returns></returns>
        private static bool IsZensaroPluginLoaded()
        {
            // A non-null cache means the scan already ran once, so the stored answer is returned
            // without looking at the plugin list again.
            if (_zensaroPluginPresent != null)
                return (bool)_zensaroPluginPresent;

            // Writing false before the scan fills the cache even when no plugin matches. Later
            // calls then return false straight away instead of scanning again.
            _zensaroPluginPresent = false;
            // Compares each loaded plugin's manifest module file name in upper case with the DLL
            // name. A file name in any casing therefore matches, and a single match is enough to
            // set the flag.
            if (Globals.PluginInfos.Values.Any(pluginInfo => pluginInfo.Assembly.ManifestModule.Name.ToUpper() == "PLUGIN.WEBORDERANDDELIVERY.ADMIN.DLL"))
                _zensaroPluginPresent = true;
            return (bool)_zensaroPluginPresent;
        }

        #region Events

        /// <summary>
        /// Appends two entries to the enhanced-info choice list, with the values 998 and 999 and
        /// captions passed through Trl.T.
        /// </summary>
        private void PM_OnEnhancedInfoDefined(List<ImageComboBoxItem> items)
        {
            items.Add(new ImageComboBoxItem(Trl.T("Open Orders List"), 998));
            items.Add(new ImageComboBoxItem(Trl.T("Ordered Articles List"), 999));
        }

        /// <summary>
        /// Appends the plugin's till key types. All of them sit under the translated "Order and
        /// delivery" group, except the one added only when the web assembly is present. Codes are
        /// given either as literals or as KeyCodes values cast to int. Some key types carry a SQL
        /// query that returns an id and a code-plus-description text, and some carry a
        /// CodeDescriptionList of option codes. The lists are built once here and some are shared
        /// by more than one key.
        /// </summary>
        private static void PM_OnKeyboardDefined(ParametersList keyParameters)
        {
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 800, Trl.T("Create Order")));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 818, Trl.T("Delete Order")));
            // This query also contains the condition 'WITHNULL' = 'WITHNULL', which is always true
            // and so filters no rows. The same query text, with "Don't print" as the extra
            // argument, is reused for code 810. Code 809 and the auto-printed reprint key use the
            // query without that condition.
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 802, Trl.T("Suspend Order"),
                "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type in (1, 5, 6) AND 'WITHNULL' = 'WITHNULL' ORDER BY code",
                "Don't print"));

            // -1 ("All") and -2 ("Only open") are listed next to real status codes, and 99 stands
            // for New. This one list object is passed to both code 801 and code 823.
            var orderStatuses = new CodeDescriptionList
            {
                new CodeDescription(-1, Trl.T("All")),
                new CodeDescription(-2, Trl.T("Only open")),
                new CodeDescription(0, Trl.T("Draft")),
                new CodeDescription(1, Trl.T("Ordered")),
                new CodeDescription(2, Trl.T("Ready to be prepared")),
                new CodeDescription(3, Trl.T("Prepared")),
                new CodeDescription(4, Trl.T("Ready to be delivered")),
                new CodeDescription(5, Trl.T("In delivery")),
                new CodeDescription(6, Trl.T("Delivered")),
                new CodeDescription(7, Trl.T("Contested")),
                new CodeDescription(8, Trl.T("Closed")),
                new CodeDescription(11, Trl.T("Deleted")),
                new CodeDescription(14, Trl.T("Closed Not Delivered")),
                new CodeDescription(99, Trl.T("New"))
            };

            // The two null arguments leave the query and the extra text empty, so only the status
            // list parameterises this key.
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 801, Trl.T("Search Order"), null, null, orderStatuses));

            // Selects only customers with is_valid = 1, ordered by card number. The embedded line
            // breaks and spaces only lay out the SQL text and do not change the query.
            string customerSql = "SELECT id, card_num, description\r\n" +
                                 "        FROM customers\r\n" +
                                 "        WHERE is_valid = 1\r\n        " +
                                 "ORDER BY card_num";
            // Combines the customer query, the "Any customer" text and the same orderStatuses list
            // used by code 801.
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 823, Trl.T("Search order by customer"), customerSql, Trl.T("Any customer"), orderStatuses));

            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 803, Trl.T("Search customer")));

            // Four option codes, 1 to 4, for the time-slot blocking key. Codes 3 and 4 are
            // labelled lock all and unlock all.
            var setLockAndPriceType = new CodeDescriptionList
            {
                new CodeDescription(1, Trl.T("Percent")),
                new CodeDescription(2, Trl.T("Piece")),
                new CodeDescription(3, Trl.T("Lock All")),
                new CodeDescription(4, Trl.T("Unlock All"))
            };

            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 804, Trl.T("Block Time Slot"), null, null, setLockAndPriceType));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 805, Trl.T("Create Customer Address")));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 806, Trl.T("Modify Customer Address")));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 807, Trl.T("Change Customer-Delivery Address")));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 820, Trl.T("Show Last 3 Orders")));

            // These two key types take their codes from the KeyCodes enum instead of literals.
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), (int)KeyCodes.CreatOrderAddress, Trl.T("Create Order Address")));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), (int)KeyCodes.ModifyOrderAddress, Trl.T("Modify Order Address")));

            // Codes 1 to 3 match those in orderTypes below, while 0 ("All") appears only in this
            // list used for searching by type.
            var shopAvailabilities = new CodeDescriptionList
            {
                new CodeDescription(0, Trl.T("All")),
                new CodeDescription(1, Trl.T("Dine In")),
                new CodeDescription(2, Trl.T("Take Away")),
                new CodeDescription(3, Trl.T("Order And Delivery"))
            };

            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 821, Trl.T("Search Order By Type"), null, null, shopAvailabilities));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 809, Trl.T("Reprint Order"),
                "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type in (1, 5, 6) ORDER BY code"));
            // The caption comes from Trl.TrlEnum of the enum value itself, so it follows the
            // enum's translation rather than a literal string.
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), (int)KeyCodes.ReprintOrderAutoPrinted, Trl.TrlEnum(KeyCodes.ReprintOrderAutoPrinted),
                "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type in (1, 5, 6) ORDER BY code"));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 810, Trl.T("Assign Deliver To Driver"),
                "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates WHERE template_type in (1, 5, 6) AND 'WITHNULL' = 'WITHNULL' ORDER BY code",
                "Don't print"));

            // Two options for the time slot manager key: 0 for today and 1 for asking for a date.
            var timeSlotOptions = new CodeDescriptionList
            {
                new CodeDescription(0, Trl.T("Today")),
                new CodeDescription(1, Trl.T("Ask for date"))
            };

            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 811, Trl.T("Time slot manager"), null, null, timeSlotOptions));

            // Unlike orderStatuses, this list for the change-status key omits -1, -2, Closed (8),
            // Closed Not Delivered (14) and New (99).
            var orderingStatuses = new CodeDescriptionList
            {
                new CodeDescription(0, Trl.T("Draft")),
                new CodeDescription(1, Trl.T("Ordered")),
                new CodeDescription(2, Trl.T("Ready to be prepared")),
                new CodeDescription(3, Trl.T("Prepared")),
                new CodeDescription(4, Trl.T("Ready to be delivered")),
                new CodeDescription(5, Trl.T("In delivery")),
                new CodeDescription(6, Trl.T("Delivered")),
                new CodeDescription(7, Trl.T("Contested")),
                new CodeDescription(11, Trl.T("Deleted"))
            };

            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 813, Trl.T("Change Status"), null, null, orderingStatuses));

            // The same codes 1 to 3 as in shopAvailabilities, but without the 0 "All" entry.
            var orderTypes = new CodeDescriptionList
            {
                new CodeDescription(1, Trl.T("Dine In")),
                new CodeDescription(2, Trl.T("Take Away")),
                new CodeDescription(3, Trl.T("Order And Delivery"))
            };

            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 812, Trl.T("Change Type"), null, null, orderTypes));

            // Codes 0 to 2 select add, modify or delete for the single deposit key.
            var depositOptions = new CodeDescriptionList
            {
                new CodeDescription(0, Trl.T("Add Deposit")),
                new CodeDescription(1, Trl.T("Modify Deposit")),
                new CodeDescription(2, Trl.T("Delete Deposit"))
            };

            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 814, Trl.T("Deposit"), null, null, depositOptions));

            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 815, Trl.T("Lock Articles")));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 816, Trl.T("Add comment")));
            // The partial credit note key lists only articles with is_valid = 1, ordered by code.
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 817, Trl.T("Partial credit note"),
                "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM articles WHERE is_valid = 1 ORDER BY code"));

            // 0 and 1 choose between the two closed states offered by code 822.
            var deliveryStatuses = new CodeDescriptionList
            {
                new CodeDescription(0, Trl.T("Closed Not Delivered")),
                new CodeDescription(1, Trl.T("Closed Delivered"))
            };

            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), 822, Trl.T("Set Closed delivery status"), null, null, deliveryStatuses));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), (int)KeyCodes.ShowListOfOrders, Trl.T("List of orders")));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), (int)KeyCodes.TableSuspendPrintQrCode, Trl.T("Table Print QrCode")));

            // A flat list with one entry per KeyParametersTableApprovedOperator value.
            var parametersTableApprovedOperator = CreateCodeDescriptionList<KeyParametersTableApprovedOperator>();
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), (int)KeyCodes.TableApprovedItemsByOperator, Trl.T("Approve Items"), null, null, parametersTableApprovedOperator));

            // Builds one entry per ArticlePreparationStatuses value and attaches the operator list
            // just built to every entry as its nested list. For example, with three statuses and
            // two operator values, the key gets three entries that each hold the same two-entry
            // list.
            var combo2List = CreateCodeDescriptionList<ArticlePreparationStatuses>(parametersTableApprovedOperator);
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), (int)KeyCodes.TableSetItemPreparationStatus, Trl.T("Change items preparation status"), null, null, combo2List));

            // Added only when the web assembly was found. This is the only key type here that uses
            // the KeyType constructor without a group text.
            if (IsZensaroPluginLoaded())
                keyParameters.Add(new KeyType((int)KeyCodes.WodToggleIsClosedTillbyGroup, Trl.TrlEnum(KeyCodes.WodToggleIsClosedTillbyGroup)));

            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), (int)KeyCodes.ListCustomerOrders, Trl.T("List customer orders")));
            keyParameters.Add(new KeyType(Trl.T("Order and delivery"), (int)KeyCodes.OpenCustomerOrders, Trl.T("Open all customer orders")));
        }

        /// <summary>
        /// T must be an enum type, because Enum.GetValues throws ArgumentException for any other
        /// type. Entries follow the order Enum.GetValues returns, which is ascending by underlying
        /// value. Each code goes through SafeConvert.ToInt32 and each text through Trl.TrlEnum.
        /// When combo2List is given, that same list instance is attached to every entry instead of
        /// a copy. When it is null, entries are created without a nested list.
        /// </summary>
        private static CodeDescriptionList CreateCodeDescriptionList<T>(CodeDescriptionList combo2List = null)
        {
            CodeDescriptionList combo1 = new CodeDescriptionList();
            foreach (Enum value in Enum.GetValues(typeof(T)))
            {
                combo1.Add(combo2List != null
                    ? new CodeDescription(SafeConvert.ToInt32(value), Trl.TrlEnum(value), combo2List)
                    : new CodeDescription(SafeConvert.ToInt32(value), Trl.TrlEnum(value)));
            }

            return combo1;
        }

        /// <summary>
        /// Registers 21 till permissions. Each has an internal key, a translated caption and false
        /// as the third argument. The keys are plain strings, so a permission check elsewhere must
        /// use exactly the same spelling, including the lower-case "Searchcustomer".
        /// </summary>
        private void PM_OnPermissionsDefined()
        {
            Admin.AddTillPermission("OrderAndDeliveryCreateOrder", Trl.T("Order And Delivery Create Order"), false);
            Admin.AddTillPermission("OrderAndDeliveryDeleteOrder", Trl.T("Order And Delivery Delete Order"), false);
            Admin.AddTillPermission("OrderAndDeliverySearchOrder", Trl.T("Order And Delivery Search Order"), false);
            Admin.AddTillPermission("OrderAndDeliverySearchOrderByCustomer", Trl.T("Order And Delivery Search Order by customer"), false);
            Admin.AddTillPermission("OrderAndDeliverySuspendOrder", Trl.T("Order And Delivery Suspend Order"), false);
            Admin.AddTillPermission("OrderAndDeliveryShowListOrder", Trl.T("Order And Delivery Show List Order"), false);
            Admin.AddTillPermission("OrderAndDeliverySearchcustomer", Trl.T("Order And Delivery Search customer"), false);
            Admin.AddTillPermission("OrderAndDeliveryBlockTimeSlot", Trl.T("Order And Delivery Block Time Slot"), false);
            Admin.AddTillPermission("OrderAndDeliveryCreateAddress", Trl.T("Order And Delivery Create Address"), false);
            Admin.AddTillPermission("OrderAndDeliveryModifyAddress", Trl.T("Order And Delivery Modify Address"), false);
            Admin.AddTillPermission("OrderAndDeliveryChangeDeliveryAddress", Trl.T("Order And Delivery Change Delivery Address"), false);
            Admin.AddTillPermission("OrderAndDeliveryReprintOrder", Trl.T("Order And Delivery Reprint Order"), false);
            // This caption is put together from the translated "Order And Delivery", a space and
            // the translated enum name, rather than from one translated phrase.
            Admin.AddTillPermission("OrderAndDeliveryReprintOrderAutoPrinted", Trl.T("Order And Delivery") + " " + Trl.TrlEnum(KeyCodes.ReprintOrderAutoPrinted), false);
            Admin.AddTillPermission("OrderAndDeliveryAssignDeliverToDriver", Trl.T("Order And Delivery Assign Deliver To Driver"), false);
            Admin.AddTillPermission("OrderAndDeliveryTimeSlotManager", Trl.T("Order And Delivery Time Slot Manager"), false);
            Admin.AddTillPermission("OrderAndDeliveryChangeType", Trl.T("Order And Delivery Change Type"), false);
            Admin.AddTillPermission("OrderAndDeliveryChangeStatus", Trl.T("Order And Delivery Change Status"), false);
            Admin.AddTillPermission("OrderAndDeliveryLockItems", Trl.T("Order And Delivery Lock selling items"), false);
            Admin.AddTillPermission("OrderAndDeliveryShowLast3Orders", Trl.T("Order And Delivery Show Last 3 Orders"), false);
            Admin.AddTillPermission("OrderAndDeliverySearchOrderByType", Trl.T("Order And Delivery Search Order By Type"), false);
            Admin.AddTillPermission("OrderAndDeliverySetStatusClosedNotDelivered", Trl.T("Order And Delivery Set Status Closed Not Delivered"), false);
        }

        /// <summary>
        /// Runs for every base form the admin initialises. The type patterns also match subclasses
        /// of the listed forms. Any form of another type falls through the switch unchanged.
        /// </summary>
        private void PM_OnFormBaseInitialized(FormBase form)
        {
            switch (form)
            {
                case CustomersForm customersForm:
                    SetupCustomersForm(customersForm);
                    break;

                case ShopsForm shopsForm:
                    SetupShopsForm(shopsForm);
                    break;

                case ArticlesForm articlesForm:
                    SetupArticlesForm(articlesForm);
                    break;

                case MenusForm menusForm:
                    SetupMenusForm(menusForm);
                    break;

                case TillsForm tillsForm:
                    SetupTillsForm(tillsForm);
                    break;

                case ConceptStoresForm conceptStoresForm:
                    SetupConceptStoresForm(conceptStoresForm);
                    break;
            }
        }

        /// <summary>
        /// ListDictionary.Add throws ArgumentException when 1020 or 1021 is already a key, so
        /// another handler adding the same codes first would make this handler fail.
        /// </summary>
        private static void PM_TransactionItemsDefined(ListDictionary itemDescriptions)
        {
            itemDescriptions.Add(1020, Trl.T("OrderAndDelivery - Deposit article"));
            itemDescriptions.Add(1021, Trl.T("OrderAndDelivery - Deposit payment already paid"));
        }

        /// <summary>
        /// Extends the customers form in two independent blocks: a delivery-address tab with an
        /// editable grid, and four extra fields on the address tab. Each block is looked up by
        /// control name and skipped with a trace message when its host is missing. The other block
        /// still runs in that case.
        /// </summary>
        private void SetupCustomersForm(CustomersForm form)
        {
            if (form.GetControlByName("tabControl") is DevExpress.XtraTab.XtraTabControl tabControl)
            {
                // Delivery address tab
                DbGrid deliveryAddressGrid = new DbGrid();
                // Grid, view, tab and group are all created before anything is wired, because the
                // later assignments refer to each other in both directions.
                DevExpress.XtraGrid.Views.Grid.GridView deliveryAddressView = new DevExpress.XtraGrid.Views.Grid.GridView();
                DevExpress.XtraTab.XtraTabPage deliveryAddressTab = new DevExpress.XtraTab.XtraTabPage();
                GroupControl gcDeliveryAddress = new GroupControl();

                deliveryAddressTab.Controls.Add(gcDeliveryAddress);
                deliveryAddressTab.Name = "tabPageDeliveryAddress";
                deliveryAddressTab.Size = new Size(581, 530);
                deliveryAddressTab.Text = Trl.T("Delivery Address");
                tabControl.TabPages.Add(deliveryAddressTab);

                // gcDeliveryAddress
                ((System.ComponentModel.ISupportInitialize)gcDeliveryAddress).BeginInit();
                gcDeliveryAddress.Appearance.BackColor = Color.Transparent;
                gcDeliveryAddress.Appearance.Options.UseBackColor = true;
                gcDeliveryAddress.Controls.Add(deliveryAddressGrid);
                gcDeliveryAddress.Location = new Point(5, 3);
                gcDeliveryAddress.Name = "gcDeliveryAddress";
                gcDeliveryAddress.Size = new Size(573, 524);
                gcDeliveryAddress.TabIndex = 9;
                gcDeliveryAddress.Text = Trl.T("Delivery Address");

                // grdDeliveryAddress
                deliveryAddressGrid.CanMerge = false;
                deliveryAddressGrid.ChildGrids = new DbGrid[0];
                // The area-zone column takes its choices from the listed SQL lines, which return
                // an id and a code-and-description text, and WHERE 1 = 1 leaves them unfiltered.
                // All other columns are plain text searched in Like mode.
                deliveryAddressGrid.DbColumns.AddRange(new GridColumnData[]
                {
                    new GridColumnData("OND_AREA_ZONE_ID", "Area zone", new[]
                    {
                        "SELECT oaz.id, ",
                        "CAST(oaz.code AS VARCHAR(30))||' '|| oaz.description",
                        "FROM ond_area_zones oaz",
                        "WHERE 1 = 1",
                        "ORDER BY code"
                    }, DbSearchMode.Like),
                    new GridColumnData("STREET", "Street", null, DbSearchMode.Like),
                    new GridColumnData("ZIP_CODE", "Zip code", null, DbSearchMode.Like),
                    new GridColumnData("CITY", "City", null, DbSearchMode.Like),
                    new GridColumnData("STATE", "State", null, DbSearchMode.Like),
                    new GridColumnData("COUNTRY", "Country", null, DbSearchMode.Like),
                    new GridColumnData("LANDMARK", "Landmark", null, DbSearchMode.Like),
                    new GridColumnData("PHONE", "Phone", null, DbSearchMode.Like),
                    new GridColumnData("OTHER_INFOS1", "Other info 1", null, DbSearchMode.Like),
                    new GridColumnData("OTHER_INFOS2", "Other info 2", null, DbSearchMode.Like),
                    new GridColumnData("OTHER_INFOS3", "Other info 3", null, DbSearchMode.Like)
                });
                // Shares the form's own controller and names CUSTOMER_ID as ForeignKeyField, which
                // links rows of ond_customer_addresses to the form's customer record. The rows are
                // ordered by phone.
                deliveryAddressGrid.DbController = form.dbController;
                deliveryAddressGrid.DbTableName = "ond_customer_addresses";
                deliveryAddressGrid.Dock = DockStyle.Fill;
                deliveryAddressGrid.ForeignKeyField = "CUSTOMER_ID";
                deliveryAddressGrid.Location = new Point(2, 21);
                deliveryAddressGrid.MainView = deliveryAddressView;
                deliveryAddressGrid.Name = "grdCustomerAddresses";
                deliveryAddressGrid.OrderBy = "phone";
                deliveryAddressGrid.Size = new Size(569, 501);
                deliveryAddressGrid.TabIndex = 0;
                // The view must be both MainView and a member of ViewCollection, and it points
                // back to the grid through GridControl below.
                deliveryAddressGrid.ViewCollection.AddRange(new BaseView[]
                {
                    deliveryAddressView
                });

                // grdViewDeliveryAddress
                deliveryAddressView.GridControl = deliveryAddressGrid;
                deliveryAddressView.Name = "vwCustomerAddresses";
                // Filtering, grouping and all three context menus are turned off. The new-item row
                // at the bottom is how an address gets added.
                deliveryAddressView.OptionsCustomization.AllowFilter = false;
                deliveryAddressView.OptionsCustomization.AllowGroup = false;
                deliveryAddressView.OptionsMenu.EnableColumnMenu = false;
                deliveryAddressView.OptionsMenu.EnableFooterMenu = false;
                deliveryAddressView.OptionsMenu.EnableGroupPanelMenu = false;
                deliveryAddressView.OptionsView.EnableAppearanceEvenRow = true;
                deliveryAddressView.OptionsView.EnableAppearanceOddRow = true;
                deliveryAddressView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
                deliveryAddressView.OptionsView.ShowGroupPanel = false;

                ((System.ComponentModel.ISupportInitialize)gcDeliveryAddress).EndInit();
            }
            else
            {
                Trace.Log("Unable to find componenet tabControl to add additional tab page.");
            }

            // Each new field below is placed beside an existing note field, edNotes1 to edNotes4
            // in turn. That field must exist, because its position is read directly.
            if (form.GetControlByName("tabAddress") is DevExpress.XtraTab.XtraTabPage tabAddress)
            {
                // First Name
                DbTextEdit edNotes1 = form.GetControlByName("edNotes1") as DbTextEdit;
                QUAVORIXLabelControl lblFirstName = new QUAVORIXLabelControl
                {
                    AutoSize = true,
                    Location = new Point(edNotes1.Right + 15, edNotes1.Top),
                    Name = "lblFirstName",
                    Size = new Size(100, edNotes1.Height),
                    TabIndex = 12
                };
                lblFirstName.Text = Trl.T("First name");
                lblFirstName.TextAlign = ContentAlignment.MiddleLeft;

                // Binds the FIRST_NAME column through the form's controller and links the label so
                // that the two belong together.
                DbTextEdit edFirstName = new DbTextEdit
                {
                    DbController = form.dbController,
                    DbFieldName = "FIRST_NAME",
                    LabelControl = lblFirstName,
                    Location = new Point(lblFirstName.Right, edNotes1.Top + 2),
                    Name = "edFirstName",
                    SearchMode = DbSearchMode.Like,
                    Size = new Size(200, 22),
                    TabIndex = 13
                };

                tabAddress.Controls.Add(lblFirstName);
                tabAddress.Controls.Add(edFirstName);

                // Last name
                DbTextEdit edNotes2 = form.GetControlByName("edNotes2") as DbTextEdit;
                QUAVORIXLabelControl lblLastName = new QUAVORIXLabelControl();
                lblLastName.AutoSize = true;
                lblLastName.Location = new Point(edNotes2.Right + 15, edNotes2.Top);
                lblLastName.Name = "lblLastName";
                lblLastName.Size = new Size(100, edNotes2.Height);
                lblLastName.Text = Trl.T("Last name");
                lblLastName.TextAlign = ContentAlignment.MiddleLeft;

                // The last-name editor writes to the NAME column, not to a column named after last
                // name.
                DbTextEdit edLastName = new DbTextEdit();
                edLastName.DbController = form.dbController;
                edLastName.DbFieldName = "NAME";
                edLastName.LabelControl = lblLastName;
                edLastName.Location = new Point(lblLastName.Right, edNotes2.Top + 2);
                edLastName.Name = "edLastName";
                edLastName.SearchMode = DbSearchMode.Like;
                edLastName.Size = new Size(200, 22);

                tabAddress.Controls.Add(lblLastName);
                tabAddress.Controls.Add(edLastName);

                // Gender
                DbTextEdit edNotes3 = form.GetControlByName("edNotes3") as DbTextEdit;
                // The gender label follows the same placement rule, relative to edNotes3.
                var lblGender = new QUAVORIXLabelControl
                {
                    AutoSize = true,
                    Location = new Point(edNotes3.Right + 15, edNotes3.Top),
                    Name = "lblGender",
                    Size = new Size(100, edNotes3.Height)
                };
                lblGender.Text = Trl.T("Gender");
                lblGender.TextAlign = ContentAlignment.MiddleLeft;
                // ComboFillSql is null, and the items are cleared and filled by hand. The GENDER
                // column therefore only receives 0 (not specified), 1 (male) or 2 (female).
                DbComboBox cbGender = new DbComboBox
                {
                    ComboFillSql = null,
                    DbController = form.dbController,
                    DbFieldName = "GENDER",
                    LabelControl = lblGender,
                    Location = new Point(lblGender.Right, edNotes3.Top + 2),
                    SearchMode = DbSearchMode.Like,
                    Name = "cbGender",
                    Size = new Size(200, 22)
                };
                cbGender.Properties.PopupSizeable = true;
                cbGender.Properties.Items.Clear();
                cbGender.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Not specified"), 0));
                cbGender.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Male"), 1));
                cbGender.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Female"), 2));

                tabAddress.Controls.Add(lblGender);
                tabAddress.Controls.Add(cbGender);

                // Place of birth
                DbTextEdit edNotes4 = form.GetControlByName("edNotes4") as DbTextEdit;
                QUAVORIXLabelControl lblPlaceOfBirth = new QUAVORIXLabelControl();
                lblPlaceOfBirth.AutoSize = true;
                lblPlaceOfBirth.Location = new Point(edNotes4.Right + 15, edNotes4.Top);
                lblPlaceOfBirth.Name = "lblPlaceOfBirth";
                lblPlaceOfBirth.Size = new Size(100, edNotes4.Height);
                lblPlaceOfBirth.TabIndex = 12;
                lblPlaceOfBirth.Text = Trl.T("Place of birth");
                lblPlaceOfBirth.TextAlign = ContentAlignment.MiddleLeft;

                DbTextEdit edPlaceOfBirth = new DbTextEdit();
                edPlaceOfBirth.DbController = form.dbController;
                edPlaceOfBirth.DbFieldName = "PLACE_OF_BIRTH";
                edPlaceOfBirth.LabelControl = lblPlaceOfBirth;
                edPlaceOfBirth.Location = new Point(lblPlaceOfBirth.Right, edNotes4.Top + 2);
                edPlaceOfBirth.Name = "edPlaceOfBirth";
                edPlaceOfBirth.SearchMode = DbSearchMode.Like;
                edPlaceOfBirth.Size = new Size(200, 22);
                edPlaceOfBirth.TabIndex = 13;

                tabAddress.Controls.Add(lblPlaceOfBirth);
                tabAddress.Controls.Add(edPlaceOfBirth);
            }
            else
            {
                Trace.Log("Unable to find componenet tabAddress to add additional fields.");
            }
        }

        /// <summary>
        /// Adds an order-and-delivery tab to the articles form. The tab holds three check boxes,
        /// three text fields and a shop availability grid below them, all bound to the form's
        /// controller. Nothing is added when no control named tabControl is found.
        /// </summary>
        private void SetupArticlesForm(ArticlesForm form)
        {
            if (form.GetControlByName("tabControl") is DevExpress.XtraTab.XtraTabControl tabControl)
            {
                DevExpress.XtraTab.XtraTabPage xtraTabPageOrderAndDelivery = new DevExpress.XtraTab.XtraTabPage();
                DbCheckEdit edIsDineIn = new DbCheckEdit();
                DbCheckEdit edIsTakeAway = new DbCheckEdit();
                DbCheckEdit edIsDelivery = new DbCheckEdit();
                DbTextEdit edPreparationTime = new DbTextEdit();
                QUAVORIXLabelControl lblPreparationTime = new QUAVORIXLabelControl();
                DbTextEdit edPreparationWeight = new DbTextEdit();
                QUAVORIXLabelControl lblPreparationWeight = new QUAVORIXLabelControl();
                DbTextEdit edBoxesCount = new DbTextEdit();
                QUAVORIXLabelControl lblBoxesCount = new QUAVORIXLabelControl();

                ((System.ComponentModel.ISupportInitialize)edPreparationTime.Properties).BeginInit();
                xtraTabPageOrderAndDelivery.Controls.Add(edIsDineIn);
                xtraTabPageOrderAndDelivery.Controls.Add(edIsTakeAway);
                xtraTabPageOrderAndDelivery.Controls.Add(edIsDelivery);
                xtraTabPageOrderAndDelivery.Controls.Add(edPreparationTime);
                xtraTabPageOrderAndDelivery.Controls.Add(lblPreparationTime);
                xtraTabPageOrderAndDelivery.Controls.Add(edPreparationWeight);
                xtraTabPageOrderAndDelivery.Controls.Add(lblPreparationWeight);
                xtraTabPageOrderAndDelivery.Controls.Add(lblBoxesCount);
                xtraTabPageOrderAndDelivery.Controls.Add(edBoxesCount);
                xtraTabPageOrderAndDelivery.Name = "xtraTabPageOrderAndDelivery";
                xtraTabPageOrderAndDelivery.Size = new Size(671, 464);
                xtraTabPageOrderAndDelivery.Text = Trl.T("Order and Delivery");
                tabControl.TabPages.Add(xtraTabPageOrderAndDelivery);

                // edIsDineIn
                edIsDineIn.DbController = form.dbController;
                edIsDineIn.DbFieldName = "OND_IS_FOR_DINE_IN";
                edIsDineIn.DefaultValue = false;
                edIsDineIn.Location = new Point(20, 14);
                edIsDineIn.Name = "edIsDineIn";
                edIsDineIn.SearchMode = DbSearchMode.Like;
                edIsDineIn.Size = new Size(120, 22);
                edIsDineIn.Text = Trl.T("Article for dine-in");
                edIsDineIn.TabIndex = 11;

                // edIsTakeAway
                edIsTakeAway.DbController = form.dbController;
                edIsTakeAway.DbFieldName = "OND_IS_FOR_TAKE_AWAY";
                edIsTakeAway.DefaultValue = false;
                edIsTakeAway.Location = new Point(150, 14);
                edIsTakeAway.Name = "edIsTakeAway";
                edIsTakeAway.SearchMode = DbSearchMode.Like;
                edIsTakeAway.Size = new Size(120, 22);
                edIsTakeAway.Text = Trl.T("Article for take-away");
                edIsTakeAway.TabIndex = 11;

                // Ond_Is_For_Delivery
                edIsDelivery.DbController = form.dbController;
                edIsDelivery.DbFieldName = "OND_IS_FOR_DELIVERY";
                edIsDelivery.DefaultValue = false;
                edIsDelivery.Location = new Point(280, 14);
                edIsDelivery.Name = "edIsDelivery";
                edIsDelivery.SearchMode = DbSearchMode.Like;
                edIsDelivery.Size = new Size(120, 22);
                edIsDelivery.Text = Trl.T("Article for delivery");
                edIsDelivery.TabIndex = 11;

                // Ond_Preparation_Time
                edPreparationTime.DbController = form.dbController;
                edPreparationTime.DbFieldName = "OND_PREPARATION_TIME";
                edPreparationTime.LabelControl = lblPreparationTime;
                edPreparationTime.Location = new Point(207, 42);
                edPreparationTime.Name = "edPreparationTime";
                edPreparationTime.SearchMode = DbSearchMode.Like;
                edPreparationTime.Size = new Size(73, 22);
                edPreparationTime.TabIndex = 13;

                // lblPreparationTime
                lblPreparationTime.AutoSize = true;
                lblPreparationTime.Location = new Point(14, 44);
                lblPreparationTime.Name = "lblPreparationTime";
                lblPreparationTime.Size = new Size(139, 26);
                lblPreparationTime.TabIndex = 12;
                lblPreparationTime.Text = Trl.T("Preparation time (minutes)");

                // edPreparationWeight
                edPreparationWeight.DbController = form.dbController;
                edPreparationWeight.DbFieldName = "OND_PREPARATION_WEIGHT";
                edPreparationWeight.LabelControl = lblPreparationWeight;
                edPreparationWeight.Location = new Point(207, 70);
                edPreparationWeight.Name = "edPreparationWeight";
                edPreparationWeight.SearchMode = DbSearchMode.Like;
                edPreparationWeight.Size = new Size(73, 22);
                edPreparationWeight.TabIndex = 13;

                // lblPreparationWeight
                lblPreparationWeight.AutoSize = true;
                lblPreparationWeight.Location = new Point(14, 72);
                lblPreparationWeight.Name = "lblPreparationWeight";
                lblPreparationWeight.Size = new Size(139, 26);
                lblPreparationWeight.TabIndex = 12;
                lblPreparationWeight.Text = Trl.T("Preparation weight");

                // edBoxesCount
                edBoxesCount.DbController = form.dbController;
                edBoxesCount.DbFieldName = "OND_BOXES_COUNT";
                edBoxesCount.LabelControl = lblBoxesCount;
                edBoxesCount.Location = new Point(207, 98);
                edBoxesCount.Name = "edBoxescount";
                edBoxesCount.SearchMode = DbSearchMode.Like;
                edBoxesCount.Size = new Size(73, 22);
                edBoxesCount.TabIndex = 31;

                // lblBoxesCount
                lblBoxesCount.Location = new Point(14, 100);
                lblBoxesCount.Name = "lblBoxesCount";
                lblBoxesCount.Size = new Size(139, 26);
                lblBoxesCount.TabIndex = 30;
                lblBoxesCount.Text = Trl.T("Boxes count");

                ((System.ComponentModel.ISupportInitialize)edPreparationTime.Properties).EndInit();

                // Adds the per-shop override grid after the fixed controls so that it sits below
                // them on the same tab.
                SetupArticleShopAvailabilityGrid(form, xtraTabPageOrderAndDelivery);
            }
        }

        /// <summary>
        /// Binds the shop override grid to ond_article_shop_availblty through article_id, and puts
        /// "Article" into the column captions.
        /// </summary>
        private void SetupArticleShopAvailabilityGrid(ArticlesForm form, DevExpress.XtraTab.XtraTabPage tabOrderAndDelivery)
        {
            SetupShopAvailabilityOverride(form, tabOrderAndDelivery, "ond_article_shop_availblty", "article_id", Trl.T("Article"));
        }

        /// <summary>
        /// Binds the shop override grid to ond_menu_shop_availability through menu_id, and puts
        /// "Menu" into the column captions.
        /// </summary>
        private void SetupMenuShopAvailabilityGrid(MenusForm form, DevExpress.XtraTab.XtraTabPage tabOrderAndDelivery)
        {
            SetupShopAvailabilityOverride(form, tabOrderAndDelivery, "ond_menu_shop_availability", "menu_id", Trl.T("Menu"));
        }

        /// <summary>
        /// Shared by the articles and menus forms. It builds a group at y 150 on the given tab, as
        /// wide as the tab's current Width minus 20 (671 gives 651) and 350 high. Inside is a grid
        /// of per-shop rows stored in tableName and linked by foreignKey. objectName fills the {0}
        /// in three captions, for example "Menu for dine in".
        /// </summary>
        private static void SetupShopAvailabilityOverride(FormsBase form, DevExpress.XtraTab.XtraTabPage tabOrderAndDelivery, string tableName, string foreignKey, string objectName)
        {
            DevExpress.XtraGrid.Views.Grid.GridView grdViewShopAvailability = new DevExpress.XtraGrid.Views.Grid.GridView();
            GroupControl grpShopAvailability = new GroupControl();
            DbGrid grdShopAvailability = new DbGrid();

            tabOrderAndDelivery.Controls.Add(grpShopAvailability);
            grpShopAvailability.Controls.Add(grdShopAvailability);
            grpShopAvailability.Location = new Point(10, 150);
            grpShopAvailability.Name = "grpShopAvailability";
            grpShopAvailability.Size = new Size(tabOrderAndDelivery.Width - 20, 350);
            grpShopAvailability.TabIndex = 24;
            grpShopAvailability.Text = Trl.T("Shop availability");

            // grdShopAvailability
            grdShopAvailability.ChildGrids = new DbGrid[0];
            // The shop column lists every shop by id, code and description. The delivery column
            // passes the long constructor with every argument spelled out, including Color.Red and
            // GridColumnFieldTypes.String.
            grdShopAvailability.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("SHOP_ID", "Shop", new[] { "SELECT id, code, description", "FROM shops", "WHERE 1=1", "ORDER BY code"}, DbSearchMode.Like),
                new GridColumnData("OND_IS_FOR_DINE_IN", Trl.T("{0} for dine in", objectName)),
                new GridColumnData("OND_IS_FOR_TAKE_AWAY", Trl.T("{0} for take away", objectName)),
                new GridColumnData("OND_IS_FOR_DELIVERY", Trl.T("{0} for delivery", objectName), null, DbSearchMode.Like, null, "", null, false, int.MaxValue, default(ColumnModes), null, Color.Red, GridColumnFieldTypes.String, false)
            });
            // Uses the host form's controller, so these rows are loaded and saved together with
            // the record that the form is editing.
            grdShopAvailability.DbController = form.dbController;
            grdShopAvailability.DbTableName = tableName;
            grdShopAvailability.Dock = DockStyle.Fill;
            grdShopAvailability.ForeignKeyField = foreignKey;
            grdShopAvailability.Location = new Point(2, 21);
            grdShopAvailability.MainView = grdViewShopAvailability;
            grdShopAvailability.Name = "grdViewShopAvailability";
            // Rows are ordered by shop_id, and the new-item row at the bottom adds one more shop
            // override.
            grdShopAvailability.OrderBy = "shop_id";
            grdShopAvailability.TabIndex = 5;
            grdShopAvailability.ViewCollection.AddRange(new BaseView[] { grdViewShopAvailability });

            // grdViewShopAvailability
            grdViewShopAvailability.GridControl = grdShopAvailability;
            grdViewShopAvailability.Name = "grdViewShopAvailability";
            grdViewShopAvailability.OptionsCustomization.AllowFilter = false;
            grdViewShopAvailability.OptionsCustomization.AllowGroup = false;
            grdViewShopAvailability.OptionsMenu.EnableColumnMenu = false;
            grdViewShopAvailability.OptionsMenu.EnableFooterMenu = false;
            grdViewShopAvailability.OptionsMenu.EnableGroupPanelMenu = false;
            grdViewShopAvailability.OptionsView.EnableAppearanceEvenRow = true;
            grdViewShopAvailability.OptionsView.EnableAppearanceOddRow = true;
            grdViewShopAvailability.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            grdViewShopAvailability.OptionsView.ShowGroupPanel = false;
        }

        /// <summary>
        /// Same layout as the articles tab, with menu captions and without the boxes-count field.
        /// It also ends with a shop availability grid on the same tab.
        /// </summary>
        private void SetupMenusForm(MenusForm form)
        {
            if (form.GetControlByName("tabControl") is DevExpress.XtraTab.XtraTabControl tabControl)
            {
                DevExpress.XtraTab.XtraTabPage xtraTabPageOrderAndDelivery = new DevExpress.XtraTab.XtraTabPage();
                DbCheckEdit edIsDineIn = new DbCheckEdit();
                DbCheckEdit edIsTakeAway = new DbCheckEdit();
                DbCheckEdit edIsDelivery = new DbCheckEdit();
                DbTextEdit edPreparationTime = new DbTextEdit();
                QUAVORIXLabelControl lblPreparationTime = new QUAVORIXLabelControl();
                DbTextEdit edPreparationWeight = new DbTextEdit();
                QUAVORIXLabelControl lblPreparationWeight = new QUAVORIXLabelControl();

                ((System.ComponentModel.ISupportInitialize)edPreparationTime.Properties).BeginInit();
                xtraTabPageOrderAndDelivery.Controls.Add(edIsDineIn);
                xtraTabPageOrderAndDelivery.Controls.Add(edIsTakeAway);
                xtraTabPageOrderAndDelivery.Controls.Add(edIsDelivery);
                xtraTabPageOrderAndDelivery.Controls.Add(edPreparationTime);
                xtraTabPageOrderAndDelivery.Controls.Add(lblPreparationTime);
                xtraTabPageOrderAndDelivery.Controls.Add(edPreparationWeight);
                xtraTabPageOrderAndDelivery.Controls.Add(lblPreparationWeight);
                xtraTabPageOrderAndDelivery.Name = "xtraTabPageOrderAndDelivery";
                xtraTabPageOrderAndDelivery.Size = new Size(671, 464);
                xtraTabPageOrderAndDelivery.Text = Trl.T("Order and Delivery");
                tabControl.TabPages.Add(xtraTabPageOrderAndDelivery);

                // edIsDineIn
                edIsDineIn.DbController = form.dbController;
                edIsDineIn.DbFieldName = "OND_IS_FOR_DINE_IN";
                edIsDineIn.DefaultValue = false;
                edIsDineIn.Location = new Point(20, 14);
                edIsDineIn.Name = "edIsDineIn";
                edIsDineIn.SearchMode = DbSearchMode.Like;
                edIsDineIn.Size = new Size(120, 22);
                edIsDineIn.Text = Trl.T("Menu for dine-in");
                edIsDineIn.TabIndex = 11;

                // edIsTakeAway
                edIsTakeAway.DbController = form.dbController;
                edIsTakeAway.DbFieldName = "OND_IS_FOR_TAKE_AWAY";
                edIsTakeAway.DefaultValue = false;
                edIsTakeAway.Location = new Point(150, 14);
                edIsTakeAway.Name = "edIsTakeAway";
                edIsTakeAway.SearchMode = DbSearchMode.Like;
                edIsTakeAway.Size = new Size(120, 22);
                edIsTakeAway.Text = Trl.T("Menu for take-away");
                edIsTakeAway.TabIndex = 11;

                // Ond_Is_For_Delivery
                edIsDelivery.DbController = form.dbController;
                edIsDelivery.DbFieldName = "OND_IS_FOR_DELIVERY";
                edIsDelivery.DefaultValue = false;
                edIsDelivery.Location = new Point(280, 14);
                edIsDelivery.Name = "edIsDelivery";
                edIsDelivery.SearchMode = DbSearchMode.Like;
                edIsDelivery.Size = new Size(120, 22);
                edIsDelivery.Text = Trl.T("Menu for delivery");
                edIsDelivery.TabIndex = 11;

                // Ond_Preparation_Time
                edPreparationTime.DbController = form.dbController;
                edPreparationTime.DbFieldName = "OND_PREPARATION_TIME";
                edPreparationTime.LabelControl = lblPreparationTime;
                edPreparationTime.Location = new Point(207, 42);
                edPreparationTime.Name = "edPreparationTime";
                edPreparationTime.SearchMode = DbSearchMode.Like;
                edPreparationTime.Size = new Size(73, 22);
                edPreparationTime.TabIndex = 13;

                // lblPreparationTime
                lblPreparationTime.AutoSize = true;
                lblPreparationTime.Location = new Point(14, 44);
                lblPreparationTime.Name = "lblPreparationTime";
                lblPreparationTime.Size = new Size(139, 17);
                lblPreparationTime.TabIndex = 12;
                lblPreparationTime.Text = Trl.T("Preparation time (minutes)");

                // edPreparationWeight
                edPreparationWeight.DbController = form.dbController;
                edPreparationWeight.DbFieldName = "OND_PREPARATION_WEIGHT";
                edPreparationWeight.LabelControl = lblPreparationWeight;
                edPreparationWeight.Location = new Point(207, 70);
                edPreparationWeight.Name = "edPreparationWeight";
                edPreparationWeight.SearchMode = DbSearchMode.Like;
                edPreparationWeight.Size = new Size(73, 22);
                edPreparationWeight.TabIndex = 13;

                // lblPreparationWeight
                lblPreparationWeight.AutoSize = true;
                lblPreparationWeight.Location = new Point(14, 72);
                lblPreparationWeight.Name = "lblPreparationWeight";
                lblPreparationWeight.Size = new Size(139, 17);
                lblPreparationWeight.TabIndex = 12;
                lblPreparationWeight.Text = Trl.T("Preparation weight");

                ((System.ComponentModel.ISupportInitialize)edPreparationTime.Properties).EndInit();

                // Places the menu shop override grid below the fixed controls.
                SetupMenuShopAvailabilityGrid(form, xtraTabPageOrderAndDelivery);
            }
        }

        /// <summary>
        /// Injects four InjectionShopForm tab pages by name into the shops form's tabControl. Only
        /// the last call receives the created instance through ref, and only that instance is given
        /// the form through InitForm.
        /// </summary>
        private void SetupShopsForm(ShopsForm shopsForm)
        {
            // A null form returns before any injection is attempted.
            if (shopsForm is null)
                return;
            FormBase.InjectControl<InjectionShopForm>("tabAddress", shopsForm, "tabControl");
            FormBase.InjectControl<InjectionShopForm>("tabOrderAndDelivery", shopsForm, "tabControl");
            FormBase.InjectControl<InjectionShopForm>("tabOrderDeliveryDeposit", shopsForm, "tabControl");
            InjectionShopForm injection = null;
            FormBase.InjectControl("tabOrderStatus", shopsForm, "tabControl", ref injection);
            injection.InitForm(shopsForm);
        }

        /// <summary>
        /// Injects two or three tab pages into the tills form and stores what its Load and
        /// SelectionChanged handlers need. A missing tabControl stops the method before the fields
        /// are set, so they keep any values from an earlier tills form.
        /// </summary>
        private void SetupTillsForm(TillsForm form)
        {
            if (!(form.GetControlByName("tabControl") is DevExpress.XtraTab.XtraTabControl))
                return;

            // Stored for TillsForm_SelectionChanged, which reads the selected records through it.
            _tillsFormDbController = form.dbController;
            // Both handlers depend on the fields assigned in this method, so they are subscribed
            // only after those fields are available from here.
            form.Load += TillsForm_Load;
            form.SelectionChanged += TillsForm_SelectionChanged;

            // injection is reset to null before each InjectControl call. Each InitForm then acts
            // only on the page just injected, and ?. skips it when no instance came back.
            InjectionTillsForm injection = null;
            FormBase.InjectControl("xtpOndTillsForm", form, "tabControl", ref injection);
            injection?.InitForm(form);

            // The additional tab is injected only when the web assembly is present, between the
            // two unconditional tabs.
            if (IsZensaroPluginLoaded())
            {
                injection = null;
                FormBase.InjectControl("xtpOndTillsAdditionalForm", form, "tabControl", ref injection);
                injection?.InitForm(form);
            }

            injection = null;
            FormBase.InjectControl("xtpOndStatusTill", form, "tabControl", ref injection);
            injection?.InitForm(form);

            // Both lookups run after every injection. Either may return null, and the Load and
            // SelectionChanged handlers then do nothing with them.
            _gbBlogicParams = form.GetControlByName("gbBlogicParams") as GroupControl;
            _edOndDbRefreshInterval = form.GetControlByName("edOndDbRefreshInterval") as DbTextEdit;
        }

        /// <summary>
        /// Shows the parameters group only when exactly one till is selected and that record's
        /// till_type converts to 11. With zero or several selected records the visibility stays as
        /// it was. The handler does nothing at all once Load has marked the column as missing.
        /// </summary>
        private void TillsForm_SelectionChanged()
        {
            if (_gbBlogicParams != null && !_autorefreshMinsRemoved && _tillsFormDbController.SelectedRecords.RecordCount == 1)
            {
                _gbBlogicParams.Visible = SafeConvert.ToInt32(_tillsFormDbController.SelectedRecords.GetRecord(0)["till_type"]) == 11;
            }
        }

        /// <summary>
        /// Resets the flag on every load, then checks the tills table's columns with a query whose
        /// WHERE 1 = 0 returns no rows but still carries the column schema. Column names are
        /// compared in upper case.
        /// </summary>
        private void TillsForm_Load(object sender, EventArgs e)
        {
            _autorefreshMinsRemoved = false;

            if (_gbBlogicParams != null && _edOndDbRefreshInterval != null)
            {
                // checks if field "ond_autorefresh_mins" exists in "tills" table
                //  if it does not exist remove control and related fields in PMS
                if (Globals.Server.SelectDataTable(Globals.DbAlias, "SELECT * FROM tills WHERE 1 = 0").Columns.Cast<DataColumn>().Any(c => c.ColumnName.ToUpper() == "OND_AUTOREFRESH_MINS"))
                {
                    // field "ond_autorefresh_mins" exists in db, field (via controller and gb) visibility is set on "SelectionChanged"
                    _edOndDbRefreshInterval.DbController = _tillsFormDbController;
                }
                else
                {
                    // field "ond_autorefresh_mins" don't exists in db, hide field to maintain visual integrity of the form
                    _edOndDbRefreshInterval.DbController = null;
                    // Hiding the group here also keeps SelectionChanged from showing it again,
                    // because the flag set next blocks that handler.
                    _gbBlogicParams.Visible = false;
                    _autorefreshMinsRemoved = true;
                }
            }
        }

        /// <summary>
        /// Turns off AutoResize, then makes sure a tab control exists. When none is found, it
        /// creates one docked in pnlControls, injects a main-definitions page and moves the code
        /// and description controls onto it. The order-and-delivery page is injected in both cases.
        /// </summary>
        private void SetupConceptStoresForm(ConceptStoresForm conceptStoresForm)
        {
            conceptStoresForm.AutoResize = false;

            // using InjectTabControl and tabOrderAndDelivery cause form to crash when switching tabs
            //  Workaround is to create tabControl and move controls to tabs
            if (!(conceptStoresForm.GetControlByName("tabControl") is DevExpress.XtraTab.XtraTabControl tabControl))
            {
                tabControl = new DevExpress.XtraTab.XtraTabControl();
                tabControl.Name = "tabControl";
                tabControl.Dock = DockStyle.Fill;
                (conceptStoresForm.GetControlByName("pnlControls") as PanelControl).Controls.Add(tabControl);

                // The main-definitions page must be injected before it is looked up by name on the
                // next line.
                FormBase.InjectControl<InjectionConceptStoresForm>("tabMainDefinitions", conceptStoresForm, "tabControl");

                if (conceptStoresForm.GetControlByName("tabMainDefinitions") is DevExpress.XtraTab.XtraTabPage tabMainDefinition)
                {
                    // Adding a control to the page's Controls collection takes it out of its
                    // previous parent, so these calls move the four controls rather than copy
                    // them.
                    MoveControl(conceptStoresForm, tabMainDefinition, "edDescription");
                    MoveControl(conceptStoresForm, tabMainDefinition, "lblDescription");
                    MoveControl(conceptStoresForm, tabMainDefinition, "lblCode");
                    MoveControl(conceptStoresForm, tabMainDefinition, "edCode");
                }
            }

            FormBase.InjectControl<InjectionConceptStoresForm>("tabOrderAndDelivery", conceptStoresForm, "tabControl");
        }

        /// <summary>
        /// A control name that is not found is skipped silently, so the other moves still happen.
        /// </summary>
        private void MoveControl(ConceptStoresForm form, DevExpress.XtraTab.XtraTabPage tabPage, string controlName)
        {
            Control ctrl = form.GetControlByName(controlName);
            if (ctrl != null)
                tabPage.Controls.Add(ctrl);
        }

        #endregion Events

        #region Combos

        /// <summary>
        /// Builds the order status choices in Enum.GetValues order, which is ascending by
        /// underlying value. Each ComboItem gets the status cast to int and its translated enum
        /// text. A new array is returned on every call.
        /// </summary>
        internal static ComboItem[] GetStatusItemCombo()
        {
            // remove "New" status from combobox as it is not allowed to save order with this status
            var codes = Enum.GetValues(typeof(OrderStatuses)).OfType<OrderStatuses>().ToList();
            // List.Remove drops only the first matching value and does nothing if New is absent.
            codes.Remove(OrderStatuses.New);

            var comboItems = new List<ComboItem>();
            foreach (var status in codes)
                comboItems.Add(new ComboItem((int)status, Trl.TrlEnum(status)));

            return comboItems.ToArray();
        }

        #endregion Combos
    }
}
