/*
 * Lets the till close restaurant services, replays service changes that were not exported to the
 * central database, builds basket menus that can take barcode input, adds plugin data to printed
 * items, and answers peer TCP messages about suspensions and suspended tables. A service closing
 * goes to the central database when the till is online and is always recorded locally with an
 * exported flag taken from the central result. Rows left unexported are retried by
 * CheckPendingData when the till comes back online. Service availability follows the same pattern:
 * marked unavailable on closing and reset to available for every active service when a primary
 * shift opens.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Plugin.BrareVik;
using System.Threading;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;
using Font = System.Drawing.Font;
using ArticleComment = QUAVORIX.FrontEnd.BusinessLogic.TransArticleComment;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using System.Drawing;

namespace Plugin.BrareVik.Frontend
{
	public partial class RestaurationPlugin : IPlugin
	{
		#region Services

		/// <summary>
		/// Lists the active services of the current shop from the local database and lets the
		/// operator close one after confirming. Services already marked unavailable are shown grey
		/// and cannot be picked, so a closed service cannot be closed again until a primary shift
		/// opening marks it available.
		/// </summary>
		private void ShowServices()
		{
            string q = string.Format("SELECT * FROM rest_fr_shop_services WHERE shop_id = {0} AND is_active = 1", _bl.DB.Shop.ID);
            // An empty result still shows the list with only the header line, and the operator can
            // only cancel.
            DbShopService[] shopServices = LocalDBClassBase.ConvertDataTable<DbShopService>(_bl.DB.ExecuteDataTable(q));
            ChoiceListParameters chlParams = new ChoiceListParameters(Trl.T("Services list"), true);
            chlParams.CellLines = new List<ChoiceListLine>();
            chlParams.ListFont = new Font("Arial", 21, FontStyle.Regular);
            chlParams.Printable = false;
            chlParams.CloseOnClick = true;
            chlParams.MultiSelect = false;
            ChoiceListLine chlHeaderLine = new ChoiceListLine(null, false);
            chlHeaderLine.AddCell(100, Trl.T("Service"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Resizable);
            chlParams.CellLines.Add(chlHeaderLine);
            int n = 0;
            foreach (DbShopService shopService in shopServices)
            {
                #region Composes the list of services

                n++;
                // The service object is attached to the line so that ChoiceList can hand it back
                // as the selection.
                ChoiceListLine chlLine = new ChoiceListLine(shopService, true);
                chlLine.AddCell(100, Trl.T("ServiceCode {0}: {1}", shopService.DbServiceTag.ToString(CultureInfo.InvariantCulture), shopService.DbServiceDescription), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Resizable | ChoiceListLineCellGrid.TabElement);
                if (shopService.DbIsAvailable == 0)
                {
                    chlLine.Selectable = false;
                    chlLine.ForegroundColor = Color.Gray;
                    chlLine.BackgroundColor = Color.DarkGray;
                }
                chlParams.CellLines.Add(chlLine);
                chlParams.Selectables.Add(true);

                #endregion
            }
            chlParams.Width = 500;
            chlParams.Height = 300;
            // The "as" cast gives null when the list is cancelled or returns anything other than a
            // service, and that ends the method.
            DbShopService shop = _bl.ChoiceList(chlParams) as DbShopService;
            if (shop == null)
                return;
            if (!_bl.MsgQuestion(Trl.T("Would you like to close service {0}?", shop.DbServiceDescription)))
                return;
            // The bookkeeping date comes from the primary shift and the solar date is the current
            // time, so two closings of the same service in one bookkeeping day differ by their
            // solar date.
            if (TryCloseService(shop.DbServiceTag, _bl.PrimaryShift.BookkeepingDate, DateTime.Now, _bl.PrimaryShift.ShopID, _bl.DB.Till.ID, _bl.CurrentOperator.ID, true))
                _bl.MsgInfo(Trl.T("Service {0} closed", shop.DbServiceDescription));
            // Runs whether or not the closing succeeded. The filter is "service_tag <=", so
            // closing tag 3 also marks tags 1 and 2 unavailable.
            TryUpdateService(shop.DbServiceTag, _bl.PrimaryShift.ShopID, 0, true);
        }

        /// <summary>
        /// Handles the change in connection state. Only the switch to online flushes pending rows,
        /// because offline attempts cannot reach the central database.
        /// </summary>
        private void PM_OnOnlineOffline()
        {
            if (_bl.DB.Online)
            {
                CheckPendingData();
            }
        }

        /// <summary>
        /// Retries every locally recorded change whose exported flag is still 0, passing
        /// firstAttempt false. Availability rows are replayed before closings. Any exception stops
        /// the rest of the batch and is only logged.
        /// </summary>
        private void CheckPendingData()
        {
            try
            {
                // Picks the rows whose availability was changed locally but not exported, whether
                // closed (available 0) or reopened (available 1).
                string selectServicesQuery =
                    string.Format("SELECT * FROM rest_fr_shop_services WHERE is_active = 1 AND exported = 0 ");
                DbShopService[] localShopServices = _bl.DB.SelectObjectArray<DbShopService>(selectServicesQuery, Int32.MaxValue, false);
                foreach (DbShopService localShopService in localShopServices)
                {
                    // With firstAttempt false, TryUpdateService leaves the local row untouched
                    // unless the central update succeeds, so a failed retry keeps exported at 0
                    // for the next pass.
                    TryUpdateService(localShopService.DbServiceTag, localShopService.DbShopId, localShopService.DbIsAvailable, false);
                }
                selectServicesQuery = string.Format("SELECT * FROM restauration_fr_services WHERE exported = 0 ");
                DbServiceClosing[] localServiceClosings = _bl.DB.SelectObjectArray<DbServiceClosing>(selectServicesQuery, Int32.MaxValue, false);
                foreach (DbServiceClosing localServiceClosing in localServiceClosings)
                {
                    // Feeds back the stored dates and till and operator ids, so the central row
                    // matches what was recorded when the service was first closed.
                    TryCloseService(localServiceClosing.DbServiceTag, localServiceClosing.DbBookkeepingDate, localServiceClosing.DbSolarDate, localServiceClosing.DbShopId,
                                    localServiceClosing.DbClosingTillId, localServiceClosing.DbOperatorId, false);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Records a service closing in the central database when online and then in the local
        /// database. The local row is identified by shop, tag, bookkeeping date and solar date. It
        /// returns true whenever no exception is thrown, even if the central insert failed or the
        /// till was offline; the local exported flag is what records the central outcome.
        /// </summary>
        private bool TryCloseService(int serviceTag, DateTime bookkeepingDate, DateTime solarDate, int shopId, int closingTillId, int operatorId, bool firstAttempt)
        {
            try
            {
                bool isExportSuccessfulInCentralDb = false;
                string insertQuery;
                if (_bl.DB.Online)
                {
                    #region Check if the service has not already been written to the central DB

                    string getCentralServicesQuery =
                        string.Format("SELECT * FROM restauration_fr_services " +
                                      "WHERE shop_id = {0} AND service_tag = {1} AND bookkeeping_date = {2} AND solar_date = {3} ",
                                      shopId, serviceTag, SqlHelper.TO_DATE(bookkeepingDate), SqlHelper.TO_DATE(solarDate));
                    // A retry after an earlier central insert that succeeded finds the row here
                    // and only sets the local exported flag, so the central table does not get a
                    // duplicate for the same four-part key.
                    if (_bl.DB.CentralDbSelectDataTable(getCentralServicesQuery).Rows.Count != 0)
                    {
                        Trace.Trc(
                            "Closings: service {0} has already been written in the central DB for shopID {1}, bookkeepingDate {2} and solarDate {3}",
                            serviceTag, shopId, bookkeepingDate, solarDate);
                        isExportSuccessfulInCentralDb = true;
                    }

                    #endregion
                    else
                    {
                        #region Try to write the service

                        // The central id comes from the central sequence. The local insert further
                        // down leaves id out, so local and central ids are not related.
                        int newServiceClosingId = _bl.DB.CentralDbGetNextVal("restauration_fr_services");
                        insertQuery =
                            string.Format(
                                "INSERT INTO restauration_fr_services " +
                                "(id, shop_id, service_tag, bookkeeping_date, solar_date, closing_till_id, reporting_till_id, operator_id, online_closing) " +
                                "VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8})",
                                newServiceClosingId, shopId, serviceTag, SqlHelper.TO_DATE(bookkeepingDate), SqlHelper.TO_DATE(solarDate), closingTillId, _bl.DB.Till.ID, operatorId, firstAttempt ? 1 : 0);
                        isExportSuccessfulInCentralDb = (_bl.DB.CentralDbExecuteNonQuery(insertQuery) > 0);
                        Trace.Trc(
                            isExportSuccessfulInCentralDb
                                ? "Closings: service {0} has been written in the central DB for shopID {1}, bookkeepingDate {2}, solarDate {3} and closingTillId {4}."
                                : "Closings: service {0} has NOT been written in the central DB for shopID {1}, bookkeepingDate {2}, solarDate {3} and closingTillId {4}.",
                            serviceTag, shopId, bookkeepingDate, solarDate, closingTillId);

                        #endregion
                    }
                }

                #region Mark the service closing as exported in the local database

                // The same key marks the local row as exported. The row may already exist from an
                // earlier offline attempt. This update runs even when offline or when the central
                // insert failed, so a local row that already exists gets the exported flag from
                // the central result either way.
                insertQuery =
                    string.Format("UPDATE restauration_fr_services SET exported = {4} " +
                                  "WHERE shop_id = {0} AND service_tag = {1} AND bookkeeping_date = {2} AND solar_date = {3} ",
                                  shopId, serviceTag, SqlHelper.TO_DATE(bookkeepingDate), SqlHelper.TO_DATE(solarDate), isExportSuccessfulInCentralDb ? 1 : 0);
                // When the till is offline, isExportSuccessfulInCentralDb is still false here, so
                // an existing local row is set back to exported 0.
                bool updatedLocalDb = _bl.DB.ExecuteNonQuery(insertQuery) > 0;
                if (updatedLocalDb)
                {
                    Trace.Trc("Closings: service {0} has been marked as exported in the local DB for shopID {1}, bookkeepingDate {2} and solarDate {3}", 
                        serviceTag, shopId, bookkeepingDate, solarDate);
                    _bl.MSP.ExecuteSqlStatements(new string[] { insertQuery });
                }
                #endregion

                #region Or, when the service closing does not exist in the local database, write it there

                // Reached on a first closing, when no local row matches the key. A replay from
                // CheckPendingData normally hits the update branch, since its row came from this
                // table.
                if (!updatedLocalDb)
                {
                    insertQuery =
                            string.Format(
                                "INSERT INTO restauration_fr_services " +
                                "(shop_id, service_tag, bookkeeping_date, solar_date, closing_till_id, reporting_till_id, operator_id, exported, online_closing) " +
                                "VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8})",
                                shopId, serviceTag, SqlHelper.TO_DATE(bookkeepingDate), SqlHelper.TO_DATE(solarDate), closingTillId, SqlHelper.ToCharNull(DBNull.Value), operatorId, isExportSuccessfulInCentralDb ? 1 : 0, _bl.DB.Online ? 1 : 0);
                    updatedLocalDb = _bl.DB.ExecuteNonQuery(insertQuery) > 0;
                    Trace.Trc(
                        updatedLocalDb
                            ? "Closings: service {0} has been marked as NOT exported in the local DB for shopID {1}, bookkeepingDate {2}, solarDate {3} and closingTillId {4}."
                            : "Closings: service {0} has NOT been marked as NOT exported in the local DB for shopID {1}, bookkeepingDate {2}, solarDate {3} and closingTillId {4}.",
                        serviceTag, shopId, bookkeepingDate, solarDate, closingTillId);
                    _bl.MSP.ExecuteSqlStatements(new string[] { insertQuery });
                }
                #endregion

                // Runs after the local write, so the pending row already exists when the
                // notification is handled.
                if (!_bl.DB.Online)
                {
                    #region When offline, send a notification so that pending data is checked later

                    XmlStringWriter s = new XmlStringWriter();
                    s.WriteStartElement("restauration-plugin");
                    s.WriteStartElement("check-pending-data");
                    s.WriteEndElement();
                    s.WriteEndElement();
                    _bl.MSP.SendNotification(s.ToString(), null, null);

                    #endregion
                }
                
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// Sets is_available for the shop's active services, first in the central database when
        /// online and then locally with exported set to the central result. A null serviceCode
        /// leaves out the tag filter and touches every active service of the shop. A code N touches
        /// every tag up to N. It returns false when a retry (firstAttempt false) could not update
        /// the central database, including when offline, and in that case the local table is not
        /// changed.
        /// </summary>
        private bool TryUpdateService(int? serviceCode, int shopId, int isAvailable, bool firstAttempt)
        {
            try
            {
                bool isExportSuccessfulInCentralDb = false;
                string updateQuery = "";
                string serviceCodeSqlString = serviceCode == null ? "" : string.Format("AND service_tag <= {0} ", serviceCode);
                if (_bl.DB.Online)
                {
                    #region Update the shop services in the central DB

                    updateQuery =
    string.Format("UPDATE rest_fr_shop_services SET is_available = {2} " +
                  "WHERE shop_id = {0} {1} AND is_active = 1",
                  shopId, serviceCodeSqlString, isAvailable);
                    // Success means at least one central row changed. A shop with no active
                    // services matching the filter counts as a failure even when the statement
                    // runs.
                    isExportSuccessfulInCentralDb = (_bl.DB.CentralDbExecuteNonQuery(updateQuery) > 0);
                    Trace.Trc(
                        isExportSuccessfulInCentralDb 
                            ? "Closings: shop service {0} has been marked as {2} in the central DB for shopID {1} " 
                            : "Closings: shop service {0} has NOT been marked as {2} in the central DB for shopID {1} ",
                        serviceCode == null ? "ALL" : SafeConvert.ToString(serviceCode), shopId, isAvailable == 0 ? "not available" : "available");

                    #endregion
                }
                // On a first attempt the local update below always runs, so the availability shown
                // on the till changes at once and exported 0 marks the row for CheckPendingData.
                if (!firstAttempt && !isExportSuccessfulInCentralDb)
                {
                    return false;
                }

                #region Always update the local database

                updateQuery =
                    string.Format("UPDATE rest_fr_shop_services SET is_available = {3}, exported = {2} WHERE shop_id = {0} AND is_active = 1 {1} ",
                                  shopId, serviceCodeSqlString, isExportSuccessfulInCentralDb ? 1 : 0, isAvailable);
                // ExecuteNonQuery runs inside the trace argument, so the local update depends on
                // this call; removing the trace would drop the update.
                Trace.Trc(
                    _bl.DB.ExecuteNonQuery(updateQuery) > 0
                        ? "Closings: shop service {0} has been marked as {2} in the local DB for shopID {1} "
                        : "Closings: shop service {0} has NOT been marked as {2} in the local DB for shopID {1} ",
                    serviceCode == null ? "ALL" : SafeConvert.ToString(serviceCode), shopId, isAvailable == 0 ? "not available" : "available");
                _bl.MSP.ExecuteSqlStatements(new string[] { updateQuery });

                #endregion

                return true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Only primary shift openings act here. Every active service of the shop is marked
        /// available, then the scheduled price-level work and the animations list are refreshed, in
        /// that order. abortOpening is never set.
        /// </summary>
        private void PM_OnBeforeShiftOpening(DbShift shift, bool externalRequest, ref bool abortOpening)
        {
            if (shift.Level != DbShift.ShiftLevel.PrimaryShift)
                return;
            TryUpdateService(null, shift.ShopID, 1, true);
            ManageScheduledPricelevelFallbackModifications();
            RefreshAnimationsList();
        }


        
        /// <summary>
        /// Hands the suspended tables owned by the current operator to another operator chosen on
        /// screen. The finally block writes the exit trace on every return path, including the
        /// early ones.
        /// </summary>
        private void TransferOwnTablesOwnershipToActiveOperator()
        {
            Trace.Trc("Plugin.RF.Frontend.PluginRF.TransferOwnTablesOwnershipToActiveOperator - Enter");
            try
            {
                // Without the permission the method returns silently, and no tables are read.
                if (!_permissionManager.CheckPermission((int)KeyCodes.KeyAssignTablesToLoggedOperator, Permissions.TillAssignTablesToLoggedOperator.ToString(), false))
                    return;

                DbSuspendedTable[] suspList;
                try
                {
                    // An error while reading the tables is shown to the operator and stops the
                    // method instead of propagating.
                    suspList = _shiftReport.GetOwnedSuspendedTables();
                }
                catch (Exception ex)
                {
                    _bl.MsgError(ex.Message);
                    return;
                }

                if (suspList.Length == 0)
                {
                    _bl.MsgInfo(Trl.T("Nothing to do: no transactions suspended on owned tables"));
                    return;
                }

                int opID = SelectWorkingOperator(0, null, true);
                // A value of zero or less from the selection is treated as a cancel.
                if (opID <= 0) return;
                DbOperator op = _bl.DB.GetOperatorByID(opID);
                if (op != null)
                {
                    if (!_bl.MsgQuestion(Trl.T("Confirm transfer of all tables to operator\n{0} {1}", op.Code, op.Description)))
                        return;

                    bool unused = false;

                    foreach (var susp in suspList)
                    {
                        // Only tables created by the current operator are moved, even if the owned
                        // list contains others.
                        if (susp.CreationOperatorID == _bl.CurrentOperator.ID)
                        {
                            _bl.SetTableOwnership(susp.TableID, susp.BillNum, op.ID, false, ref unused);
                        }
                    }

                    // Raised once after all transfers, not per table, and only when the selected
                    // operator exists.
                    _bl.CoordinEvent(BLogic.BLogicEvents.RefreshTableLayout);
                }
            }
            finally
            {
                Trace.Trc("Plugin.RF.Frontend.PluginRF.TransferOwnTablesOwnershipToActiveOperator - Exit");
            }
        }

        #region Basket Menu

        /// <summary>
        /// Opens the basket composition form, either for a new basket built from menuID or, when
        /// menuID is 0 and an item is selected, for the basket that item belongs to. The basket's
        /// menu id is kept in a custom field so later edits can find the menu. Barcode reads are
        /// routed to the form only while it is open, and the basket is added to the transaction
        /// only when the dialog returns OK.
        /// </summary>
        private void CreateBasket(int menuID)
        {
            TransMenu basketMenu = null;

            var selectedItem = _bl.CurrentTransaction.GetSelected();
            //Retrieve the selected basket, in case of a modification
            if (selectedItem != null && menuID == 0)
            {
                if (selectedItem.GetType() == typeof(TransMenu))
                {
                    basketMenu = selectedItem as TransMenu;
                }
                else if (selectedItem.GetType() == typeof(TransArticle))
                {
                    // An article inside a basket hangs under a menu item whose owner is the
                    // TransMenu, so the basket is two levels up.
                    TransMenuItem parentMenuItem = selectedItem.Owner as TransMenuItem;

                    if (parentMenuItem != null)
                    {
                        basketMenu = parentMenuItem.Owner as TransMenu;
                    }
                }

                if (basketMenu != null)
                {
                    menuID = SafeConvert.ToInt32(basketMenu.GetCustomField(BasketMenuIdCustomField));
                    // A menu or article outside a basket has no custom field, reads as 0, and is
                    // rejected.
                    if (menuID == 0)
                    {
                        _bl.MsgError(Trl.T("The selected item is not a legit Basket Menu or Basket item."));
                        return;
                    }
                }
                else
                {
                    _bl.MsgError(Trl.T("Unable to retrieve the Basket Menu from the selected item."));
                    return;
                }
            }
            else if (menuID == 0)
            {
                _bl.MsgError(Trl.T("No menu is associated with this function"));
                return;
            }

            if (basketMenu == null)
            {
                DbMenu menu = _bl.DB.GetMenuByID(menuID);

                if (menu == null)
                {
                    _bl.MsgError(Trl.T("Unable to find the menu associated with the button, check the configuration."));
                    Trace.Trc("Menu with ID {0} not found, check the configuration.", menuID);
                    return;
                }

                basketMenu = new TransMenu(_bl.CurrentTransaction, menu);
                basketMenu.SetCustomField(BasketMenuIdCustomField, menuID);
            }

            // The form is kept in a field so that PM_OnBarcodeRead can reach it while the dialog
            // is modal.
            form = new BasketCompositionForm(_bl, basketMenu, Parameters.BasketVisualizationType != 0);
            if (!form.Initialized)
                return;

            // Subscribed only after the form is initialized. An early return above leaves no
            // handler attached.
            _bl.PM.OnBarcodeRead += PM_OnBarcodeRead;

            if (form.ShowDialog() == DialogResult.OK)
            {
                // An existing basket being edited is already in the transaction, so it is added
                // only when new.
                if (_bl.CurrentTransaction.GetItem(basketMenu) == null)
                    _bl.CurrentTransaction.AddItem(_bl, basketMenu);
                _bl.CurrentTransaction.ClearSelection(_bl);
                _bl.RefreshTransactionItems();
            }

            // Unsubscribed before the form is disposed, so later barcodes go back to normal
            // handling.
            _bl.PM.OnBarcodeRead -= PM_OnBarcodeRead;
            form.Dispose();
        }

        #region Barcode reading

        /// <summary>
        /// Claims every barcode read while the basket form is visible, marking it processed even
        /// when no article is found, so nothing else handles it meanwhile. The barcodeProcessing
        /// flag drops reads that arrive while one is still being handled. A recognized code becomes
        /// a one-unit article added to the form.
        /// </summary>
        private void PM_OnBarcodeRead(BarcodeInfo info, ref bool processed)
        {
            processed = false;

            if (form == null || !form.Visible)
                return;

            processed = true;

            if (barcodeProcessing)
            {
                return;
            }

            barcodeProcessing = true;

            bool isMenu;

            // A code that resolves to a menu is looked up like an article below. If no article
            // comes back, nothing is added.
            string selectedItemCode = _bl.DB.GetArticleMenuCodeByBarcode(info, out isMenu);

            if (!string.IsNullOrEmpty(selectedItemCode))
            {
                DbArticle selectedArticle;
                DbPrice[] selectedArticlePrices;
                _bl.DB.GetArticleAndPricesByCode(selectedItemCode, _bl.CurrentTransaction, out selectedArticle, out selectedArticlePrices);

                if (selectedArticle != null)
                {
                    TransArticle foundArticle = new TransArticle(_bl.CurrentTransaction, selectedArticle, selectedArticlePrices);

                    foundArticle.SetQuantity(_bl, 1);

                    form.AddArticle(foundArticle);
                }
            }

            barcodeProcessing = false;
        }

        #endregion
        #endregion

        #region Animations

        /// <summary>
        /// Adds plugin elements to the printer XML for a transaction item, based on its runtime
        /// type; only the first matching branch runs. A comment gets its print style when the style
        /// is positive. A course call gets its date and time. A transaction gets several operator
        /// blocks. An article gets animation and production-centre data, plus its basket item type
        /// when that is non-zero.
        /// </summary>
        private void PM_OnSerializeToPrinterTransItemInElement(XmlStringWriter writer, TransItem item)
        {
            if (item is ArticleComment)
            {
                int printStyle =
                    SafeConvert.ToInt32(((ArticleComment)item).Data["restfr_printstyle"]);
                if (printStyle > 0)
                {
                    writer.WriteStartElement("print_style");
                    writer.WriteAttribute("hint", Trl.T("Style {0}", printStyle));
                    writer.WriteString(printStyle);
                    writer.WriteEndElement();
                }
            }
            else if (item is TransCourseCaller) //1. Called courses : display date and time of call
            {
                TransCourseCaller course = (TransCourseCaller)item;
                // A course that was never modified has ModificationTimestamp at MinValue, so the
                // creation time is printed instead.
                DateTime callDate = course.ModificationTimestamp == DateTime.MinValue ? course.CreationTimestamp : course.ModificationTimestamp;
                writer.WriteElement("called-date", callDate.ToString("d", Trl.LocalFormat));
                writer.WriteElement("called-time", callDate.ToString("t", Trl.LocalFormat));
            }
            else if (item is Transaction) //2. Operators
            {
                Transaction t = (Transaction)item;
                AddCustomOperatorInfo(writer, t.CashierID, "rf-cashier");
                AddCustomOperatorInfo(writer, t.OperatorID, "rf-opening-operator");
                if (_bl.PermissionsSupervisor != null)
                    AddCustomOperatorInfo(writer, _bl.PermissionsSupervisor.ID, "rf-supervisor");
                //This is the local operator when printing, not the current operator
                if (_bl.CurrentOperator != null)
                    AddCustomOperatorInfo(writer, _bl.CurrentOperator.ID, "rf-current-operator");
            }
            else if (item is TransArticle)
            {
                var ta = (TransArticle)item;
                SerializeAnimationToPrinter(writer, ta);
                WriteProductionCenterState(ta, writer, false);
                int basketItemType = SafeConvert.ToInt32(((TransArticle)item).GetCustomField(BasketItemTypeCustomField));
                // Articles outside a basket read 0 and skip the element.
                if (basketItemType == 0) return;
                writer.WriteElement(BasketItemTypeCustomField, basketItemType);
            }
        }

        /// <summary>
        /// Writes an operator block with code, description and the ticket description column. An
        /// unknown id writes nothing, so the printed element is simply absent rather than empty.
        /// </summary>
        public void AddCustomOperatorInfo(XmlStringWriter writer, int operatorId, string elementName)
        {
            DbOperator dbOperator = _bl.DB.GetOperatorByID(operatorId);
            if (dbOperator != null)
            {
                writer.WriteStartElement(elementName);
                writer.WriteElement("rf-code", dbOperator.Code);
                writer.WriteElement("rf-description", dbOperator.Description);
                writer.WriteElement("rf-ticket-description", SafeConvert.ToString(dbOperator["RF_TICKET_DESCRIPTION"]));
                writer.WriteEndElement();
            }
        }

        #endregion

        #region Messaging

        /// <summary>
        /// Builds the suspension query sent to another till. Each filter is written only when it
        /// has a value, and dates use the invariant culture so ParseSuspensionQueryMessage can read
        /// them on any till.
        /// </summary>
        private string ComposeSuspensionsQueryMessage(DateTime? openingDate, DateTime? bookkeepingDate, int? shopId, int? tillId, int? operatorId)
        {
            Trace.TrcFull("BrareVik: ComposeSuspensionsQueryMessage");
            XmlStringWriter s = new XmlStringWriter();
            s.WriteStartElement(msgQueryShiftSuspended);
            if (openingDate != null)
                s.WriteElement(elOpeningDate, ((DateTime)openingDate).ToString(DateTimeFormatInfo.InvariantInfo));
            if (bookkeepingDate != null)
                s.WriteElement(elBookkeepingDate, ((DateTime)bookkeepingDate).ToString(DateTimeFormatInfo.InvariantInfo));
            if (shopId != null)
                s.WriteElement(elShopId, ((int)shopId));
            if (tillId != null)
                s.WriteElement(elTillId, ((int)tillId));
            if (operatorId != null)
                s.WriteElement(elOperatorId, ((int)operatorId));
            s.WriteEndElement();
            return s.ToString();
        }

        /// <summary>
        /// Reads the query built by ComposeSuspensionsQueryMessage. Each missing element leaves its
        /// output null, meaning "no filter". The paths are absolute from the expected root name, so
        /// a document with another root yields all nulls and still returns true. Malformed XML or a
        /// bad number or date is logged and returns false.
        /// </summary>
        private bool ParseSuspensionQueryMessage(string queryMessage, out DateTime? openingDate, out DateTime? bookkeepingDate, out int? shopId, out int? tillId, out int? operatorId)
        {
            Trace.TrcFull("BrareVik: ParseSuspensionQueryMessage");
            XmlDocument xDoc = new XmlDocument();
            // Turning off the resolver stops LoadXml from fetching external DTDs or entities named
            // in a received message.
            xDoc.XmlResolver = null;
            openingDate = null;
            bookkeepingDate = null;
            shopId = null;
            tillId = null;
            operatorId = null;
            var success = false;
            try
            {
                xDoc.LoadXml(queryMessage);
                XmlNode node = xDoc.DocumentElement.SelectSingleNode(String.Format("/{0}/{1}", msgQueryShiftSuspended, elOpeningDate));
                if (node != null)
                    openingDate = DateTime.Parse(node.InnerText, DateTimeFormatInfo.InvariantInfo);
                node = xDoc.DocumentElement.SelectSingleNode(String.Format("/{0}/{1}", msgQueryShiftSuspended, elBookkeepingDate));
                if (node != null)
                    bookkeepingDate = DateTime.Parse(node.InnerText, DateTimeFormatInfo.InvariantInfo);
                node = xDoc.DocumentElement.SelectSingleNode(String.Format("/{0}/{1}", msgQueryShiftSuspended, elShopId));
                if (node != null)
                    shopId = Int32.Parse(node.InnerText);
                node = xDoc.DocumentElement.SelectSingleNode(String.Format("/{0}/{1}", msgQueryShiftSuspended, elTillId));
                if (node != null)
                    tillId = Int32.Parse(node.InnerText);
                node = xDoc.DocumentElement.SelectSingleNode(String.Format("/{0}/{1}", msgQueryShiftSuspended, elOperatorId));
                if (node != null)
                    operatorId = Int32.Parse(node.InnerText);
                success = true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Could not parse suspensions data message");
            }
            return success;
        }

        /// <summary>
        /// Numbers are written with the invariant format so a decimal amount such as 12.5 is read
        /// back the same on a till with a comma decimal separator.
        /// </summary>
        private string ComposeSuspensionsAnswerMessage(int numSuspensions, decimal amtSuspensions)
        {
            Trace.TrcFull("BrareVik: ComposeSuspensionsAnswerMessage");
            XmlStringWriter s = new XmlStringWriter();
            s.WriteStartElement(msgAnswerShiftSuspended);
            s.WriteElement(elNumSuspensions, numSuspensions.ToString(CultureInfo.InvariantCulture.NumberFormat));
            s.WriteElement(elAmtSuspensions, amtSuspensions.ToString(CultureInfo.InvariantCulture.NumberFormat));
            s.WriteEndElement();
            return s.ToString();
        }

        /// <summary>
        /// Counterpart of ComposeSuspensionsAnswerMessage. Null or empty input returns false with
        /// both outputs at 0. A missing element leaves its output at 0 while still returning true.
        /// </summary>
        private bool ParseSuspensionAnswerMessage(string answerMessage, out int numSuspensions, out decimal amtSuspensions)
        {
            numSuspensions = 0;
            amtSuspensions = 0;
            if (String.IsNullOrEmpty(answerMessage))
            {
                return false;
            }
            Trace.TrcFull("BrareVik: ParseSuspensionAnswerMessage");
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            var success = false;
            try
            {
                xDoc.LoadXml(answerMessage);
                XmlNode node = xDoc.DocumentElement.SelectSingleNode(String.Format("/{0}/{1}", msgAnswerShiftSuspended, elNumSuspensions));
                if (node != null)
                    numSuspensions = Int32.Parse(node.InnerText, NumberFormatInfo.InvariantInfo);
                node = xDoc.DocumentElement.SelectSingleNode(String.Format("/{0}/{1}", msgAnswerShiftSuspended, elAmtSuspensions));
                if (node != null)
                    amtSuspensions = Decimal.Parse(node.InnerText, NumberFormatInfo.InvariantInfo);
                success = true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Could not parse suspensions data message");
            }
            return success;
        }

        /// <summary>
        /// Answers synchronous TCP messages from other tills. The checks run in order: two plain
        /// substring matches for printer and production-centre status, then the suspension query,
        /// then a parse as XML with the root name compared. A message that matches none, or is not
        /// XML, leaves answer unchanged.
        /// </summary>
        private void MSP_UnknownTCPSyncMessageHandler(string message, string ipAddress, ref string answer)
        {
            Trace.TrcFull("BrareVik: MSP_UnknownTCPSyncMessageHandler");

            if (message.IndexOf("get-shared-printers-status") >= 0)
            {
                answer = GetSharedPrintersStatus();
                return;
            }
            if (message.IndexOf("get-production-centers-status") >= 0)
            {
                answer = GetProductionCentersStatus();
                return;
            }

            DateTime? openingDate, bookkeepingDate;
            int? shopId, tillId, operatorId;
            int numSuspensions;
            decimal amtSuspensions;
            //Are we being asked about suspensions
            if (message.IndexOf(String.Format("<{0}>", msgQueryShiftSuspended)) >= 0 && ParseSuspensionQueryMessage(message, out openingDate, out bookkeepingDate, out shopId, out tillId, out operatorId))
            {
                _shiftReport.GetTillSuspensionData(openingDate, bookkeepingDate, shopId, tillId, operatorId, out numSuspensions, out amtSuspensions);
                answer = ComposeSuspensionsAnswerMessage(numSuspensions, amtSuspensions);
                return;
            }

            //Not the message we are waiting for
            XmlElement xRoot;
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml(message);
                xRoot = xDoc.DocumentElement;
                if (xRoot == null)
                    return;
            }
            catch
            {
                return;
            }

            string root = xRoot.Name;
            if (root == "get-till-suspended-table")
            {
                DbSuspendedTable[] otl;
                try
                {
                    XmlNode opNode = xRoot.SelectSingleNode("operator-id");
                    int operatorID;
                    // A missing or non-numeric operator-id yields null, which is passed on as no
                    // operator filter.
                    operatorId = (opNode != null && int.TryParse(opNode.InnerText, out operatorID)) ? operatorID : null;

                    otl = _shiftReport.GetOwnedSuspendedTables(operatorId);
                }
                catch (Exception ex)
                {
                    _bl.MsgError(ex.Message);
                    return;
                }

                // The answer is only the number of tables as text, for example "3", not the table
                // data.
                answer = SafeConvert.ToString(otl.Length);
                return;
            }
        }

        /// <summary>
        /// Set-only property that attaches the handler the first time it is assigned. Later
        /// assignments are ignored, so the handler is attached once and a different handler cannot
        /// replace it.
        /// </summary>
        private UnknownTcpMessageNotification P2PAsyncMsgHandler
        {
            set
            {
                if (!_P2PAsyncHandlerAssigned)
                {
                    _bl.MSP.UnknownTcpMessageHandler += value;
                    _P2PAsyncHandlerAssigned = true;
                }
            }
        }

        /// <summary>
        /// Same attach-once rule as P2PAsyncMsgHandler, for synchronous messages. It has its own
        /// flag, so each event gets one handler.
        /// </summary>
        private UnkownSyncMessageNotification P2PSyncMsgHandler
        {
            set
            {
                if (!_P2PSyncHandlerAssigned)
                {
                    _bl.MSP.UnknownTCPSyncMessageHandler += value;
                    _P2PSyncHandlerAssigned = true;
                }
            }
        }
        #endregion


    }
}
