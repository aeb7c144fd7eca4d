/*
 * Prefills and lets staff adjust the voucher and credit card rows of a till drawer count, and adds
 * a voucher summary to shift reports. Register hooks handlers onto the events of PM.
 * PM_OnDataAvailable then reads three shop settings that decide which path runs. If auto fill is
 * on, PM_OnCustomizeDrawerCountParameters builds paymentList from the day folders of transaction
 * XML files, merges in counters fetched from other queues through the communicator, and writes the
 * totals into the count items. If auto fill is off, PM_OnCustomiseForm adds a toggle button; while
 * it is on, scanned barcodes are looked up in the central database or through the ticket
 * restaurant plugin and added to the count. PM_OnUpdateReportDataset adds a VouchersEmitted table
 * that PM_OnSerializeReportTables later writes out as XML grouped two ways.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;
using Plugin.TicketRestaurantManager.FrontEnd;
using Plugin.SyneTra.SharedClasses;

namespace Plugin.SyneTra.Frontend
{
    /// <summary>
    /// Instances keep per-session state in fields: the drawer count form being customised, the
    /// voucher count mode with its captured logic and parameters, and the payment data built for
    /// the current shift.
    /// </summary>
    public class SyneTra : IPlugin
    {
        BLogic BL;
        RemoteCommunicator communicator;
        /// <summary>
        /// True only while voucher count mode is on; PM_OnBarcodeRead ignores barcodes whenever it
        /// is false.
        /// </summary>
        bool countVouchers = false;
        /// <summary>
        /// Value of BL.DevicesDisabled captured when count mode starts, restored when the mode ends
        /// or the form closes.
        /// </summary>
        bool curDevicesDisabled = false;
        /// <summary>
        /// Stays null until PM_OnCustomizeDrawerCountParameters runs past its guards; while null,
        /// scans skip the duplicate check and the reset buttons leave it alone.
        /// </summary>
        PaymentData paymentList = null;
        /// <summary>
        /// Captured from the form when count mode turns on and cleared when it turns off; barcode
        /// handling needs this and param to be non-null.
        /// </summary>
        DrawerContentsLogic DCL = null;
        DrawerContentsParameters param = null;
        DrawerContentsForm drawerCountForm = null;
        /// <summary>
        /// Found by name in the drawer form; if it is absent, the count button is never added.
        /// </summary>
        TabPage tabVouchers = null;
        /// <summary>
        /// Loaded from shop settings in PM_OnDataAvailable; each keeps its false default when BL.DB
        /// is null.
        /// </summary>
        bool autoFillCCVouchersDrawerValues = false;
        bool fillManualCreditCardsValues = false;
        bool fillManualVouchersValues = false;
        /// <summary>
        /// Resolved once after all plugins initialise; null means unknown barcodes cannot be
        /// checked against ticket data.
        /// </summary>
        Plugin.TicketRestaurantManager.FrontEnd.TicketRestaurantManager ticketManager;
        /// <summary>
        /// Only subscribes handlers and builds the communicator; no settings are read here, so the
        /// flags stay false until PM_OnDataAvailable fires.
        /// </summary>
        void IPlugin.Register(BLogic BL, PluginManager PM)
        {
            this.BL = BL;
            PM.OnCustomizeDrawerCountParameters += new CustomiseDrawerCountParametersEvent(PM_OnCustomizeDrawerCountParameters);
            PM.OnUpdateReportDataset += new UpdateReportDatasetEvent(PM_OnUpdateReportDataset);
            PM.OnSerializeReportTables += new SerializeReportTablesEvent(PM_OnSerializeReportTables);
            PM.OnBarcodeRead += new BarcodeReadEvent(PM_OnBarcodeRead);
            PM.OnCustomiseForm += new CustomiseFormEvent(PM_OnCustomiseForm);
            PM.OnAfterPluginsInitialized += new NotificationEvent(PM_OnAfterPluginsInitialized);
            PM.OnDataAvailable += new NotificationEvent(PM_OnDataAvailable);
            PM.OnShowingMessage += new ShowingMessageEvent(PM_OnShowingMessage);
            // The communicator receives this instance, so it can reach the plugin from its own
            // handlers.
            communicator = new RemoteCommunicator(BL, this);
        }

        /// <summary>
        /// Returns true and leaves suppressMessage false for every message; only the one prompt
        /// matched below has its buttons changed.
        /// </summary>
        private bool PM_OnShowingMessage(MessageBoxParameters p, ref bool suppressMessage)
        {
            // The message must equal the Trl.T result exactly, so any other text passes through
            // unchanged.
            if (p.Message == Trl.T("Do you want to stop closing?"))
            {
                // Drops the first button caption, then replaces the value list with exactly two
                // entries, "1" and "2", discarding whatever values it held.
                p.ButtonsText.RemoveAt(0);
                p.ButtonsValue = new StringCollection();
                p.ButtonsValue.Add("1");
                p.ButtonsValue.Add("2");                
            }            
            suppressMessage = false;
            return true;
        }

        private void PM_OnDataAvailable()
        {
            // Routes TCP sync messages that BL.MSP does not recognise to the communicator, which
            // answers the payment counter requests from other tills.
            BL.MSP.UnknownTCPSyncMessageHandler += new UnkownSyncMessageNotification(communicator.TcpSyncMessageHandler);

            // With no BL.DB, all three feature flags keep their false defaults, which means manual
            // count mode and no automatic prefill.
            if (BL.DB != null)
            {
                autoFillCCVouchersDrawerValues = SafeConvert.ToBoolean(BL.DB.Shop["auto_fill_drawer_values"]);
                fillManualCreditCardsValues = SafeConvert.ToBoolean(BL.DB.Shop["show_all_cc_drawer_values"]);
                fillManualVouchersValues = SafeConvert.ToBoolean(BL.DB.Shop["show_all_vc_drawer_values"]);

                // Only the auto fill flag is traced; the two manual flags only matter inside
                // ExtractTransactionsPaymentData.
                Trace.Trc("Plugin.SyneTra - autoFillCCVouchersDrawerValues {0}", autoFillCCVouchersDrawerValues);
            }
        }

        private void PM_OnAfterPluginsInitialized()
        {
            // The null check stops a repeat lookup if the event fires again after a plugin has
            // already been found.
            if (ticketManager == null)
            {
                QUAVORIX.FrontEnd.BusinessLogic.Plugins.IPlugin p = BL.PM.FindPlugin("Plugin.TicketRestaurantManager.FrontEnd.TicketRestaurantManager");
                if (p != null)
                {
                    // The found plugin is cast straight to the concrete manager type, because
                    // CheckTicketRestaurantBarcode is called on that type.
                    ticketManager = (Plugin.TicketRestaurantManager.FrontEnd.TicketRestaurantManager)p;
                    Trace.Trc("Plugin.SyneTra - TicketRestaurantManager found.");
                }
                else
                {
                    // Without the manager, barcodes missing from the central data can only be
                    // traced, not counted.
                    Trace.Trc("Plugin.SyneTra - No plugin TicketRestaurantManager found, special automatic count vouchers feature will be disabled!");

                }
            }
        }

        /// <summary>
        /// Acts only on DrawerContentsForm. Every such form gets the keep-quantity entries, and the
        /// count button is added only when auto fill is off.
        /// </summary>
        private void PM_OnCustomiseForm(Form form)
        {
            if (form is DrawerContentsForm)
            {
                drawerCountForm = (form as DrawerContentsForm);
                // Puts CCStand and Cheque into the form logic's KeepDetailDefaultQuantity map with
                // the value true.
                drawerCountForm.Dcl.KeepDetailDefaultQuantity.Add(DbDrawerCountItem.CountType.CCStand, true);
                drawerCountForm.Dcl.KeepDetailDefaultQuantity.Add(DbDrawerCountItem.CountType.Cheque, true);

                // With auto fill on, the counts come from transaction files instead, so no manual
                // count button is added.
                if (!autoFillCCVouchersDrawerValues)
                {
                    // Find with true searches all nested controls, because the tab page sits
                    // inside a tab control.
                    if (form.Controls.Find("tabVouchers", true).Length > 0)
                    {
                        tabVouchers = form.Controls.Find("tabVouchers", true)[0] as TabPage;
                    }
                    // tabVouchers is a field, so a page found on an earlier form stays set here if
                    // a later form lacks one.
                    if (tabVouchers == null)
                    {
                        return;
                    }
                    //PosButton2
                    PosButton2 btn = new PosButton2();
                    // The top-right anchor keeps the button at the form's right edge when the form
                    // is resized.
                    btn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    btn.BackColor = Color.FromArgb(192, 192, 255);
                    btn.DialogResult = DialogResult.None;
                    btn.DisplaySkinCheckbox = false;
                    btn.DoubleClickToClick = true;
                    btn.DrawFocusRectangle = false;
                    btn.DrawInvalid = false;
                    btn.DrawPushed = false;
                    btn.DrawShadow = false;
                    btn.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    btn.ForcedParent = null;
                    btn.Image = null;
                    btn.InvertedColors = false;
                    // Landscape position and size; in a portrait template, the Bounds below
                    // replace both with scaled values.
                    btn.Location = new Point(580, 50);
                    btn.MinimumSize = new Size(20, 20);
                    btn.Name = "btnCountVouchers";
                    btn.Size = new Size(71, 51);
                    btn.TabIndex = 12;
                    btn.TabStop = false;
                    btn.UseVisualStyleBackColor = false;
                    if (UserInterfaceHelper.IsPortraitTemplate)
                    {
                        // Fixed layout values, passed through UserInterfaceHelper.ScaledRectangle
                        // to suit the portrait template.
                        btn.Bounds = UserInterfaceHelper.ScaledRectangle(180, 229, 59, 25);
                    }
                    btn.Text = Trl.T("Vouchers count mode");
                    // The click handler toggles count mode; the FormClosed handler undoes that
                    // mode if the form closes while it is on.
                    btn.Click += new EventHandler(btnCountVouchers_Click);
                    form.FormClosed += new FormClosedEventHandler(form_FormClosed);
                    // Every new form starts outside count mode, even if a previous form closed
                    // while the mode was on.
                    countVouchers = false;
                    // Added directly to the form's Controls, so btnCountVouchers_Click can cast
                    // btn.Parent back to DrawerContentsForm.
                    drawerCountForm.Controls.Add(btn);

                    (drawerCountForm.Controls.Find("btnResetPage", true)[0] as PosButton2).Click += new EventHandler(btnResetPage_Click);
                    (drawerCountForm.Controls.Find("btnResetAll", true)[0] as PosButton2).Click += new EventHandler(btnResetAll_Click);
                    // Brings the new button above overlapping controls; any exception here is
                    // swallowed, so the form still opens.
                    try
                    {
                        drawerCountForm.Controls.Find("btnCountVouchers", true)[0].BringToFront();
                    }
                    catch (Exception er) { }
                }
            }
        }

        /// <summary>
        /// Restores the saved device state only if count mode was still on; the button itself is
        /// not reset because it closes with the form.
        /// </summary>
        void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (countVouchers)
            {
                countVouchers = false;
                DCL = null;
                param = null;
                BL.DevicesDisabled = curDevicesDisabled;
            }
        }

        /// <summary>
        /// Removes all Voucher and CCStand rows, then empties the used lists and rebuilds both
        /// displayed lists. The rows are gathered first and removed in a second pass, so the
        /// collection is not changed while it is being enumerated.
        /// </summary>
        private void btnResetAll_Click(object sender, EventArgs e)
        {
            List<DbDrawerCountItem> tmpList = new List<DbDrawerCountItem>();
            foreach (DbDrawerCountItem item in drawerCountForm.Parameters.DrawerCountItems)
            {
                if (item.Type == DbDrawerCountItem.CountType.Voucher || item.Type == DbDrawerCountItem.CountType.CCStand)
                {
                    tmpList.Add(item);
                }
            }

            foreach (DbDrawerCountItem item in tmpList)
            {
                drawerCountForm.Parameters.DrawerCountItems.Remove(item);
            }

            drawerCountForm.Parameters.DrawerCount.UsedVouchers.Clear();
            drawerCountForm.Parameters.DrawerCount.UsedCreditCards.Clear();
            drawerCountForm.Dcl.CreateVouchersList();
            drawerCountForm.Dcl.CreateCreditCardsList();
            // Clearing the stored barcodes lets vouchers that were already scanned be scanned
            // again after the reset.
            if (paymentList != null)
            {
                paymentList.VoucherBarcodes.Clear();
            }
        }

        /// <summary>
        /// Resets only the list shown on screen: vouchers also clear the stored barcodes, credit
        /// cards do not, and any other active list is left untouched.
        /// </summary>
        private void btnResetPage_Click(object sender, EventArgs e)
        {
            List<DbDrawerCountItem> tmpList = new List<DbDrawerCountItem>();
            if (drawerCountForm.GetActiveList() == DrawerContentsLogic.ActiveList.Vouchers)
            {
                foreach (DbDrawerCountItem item in drawerCountForm.Parameters.DrawerCountItems)
                {
                    if (item.Type == DbDrawerCountItem.CountType.Voucher)
                    {
                        tmpList.Add(item);
                    }
                }

                foreach (DbDrawerCountItem item in tmpList)
                {
                    drawerCountForm.Parameters.DrawerCountItems.Remove(item);
                }

                drawerCountForm.Parameters.DrawerCount.UsedVouchers.Clear();
                drawerCountForm.Dcl.CreateVouchersList();
                if (paymentList != null)
                {
                    paymentList.VoucherBarcodes.Clear();
                }
            }
            else if (drawerCountForm.GetActiveList() == DrawerContentsLogic.ActiveList.CreditCards)
            {
                foreach (DbDrawerCountItem item in drawerCountForm.Parameters.DrawerCountItems)
                {
                    if (item.Type == DbDrawerCountItem.CountType.CCStand)
                    {
                        tmpList.Add(item);
                    }
                }

                foreach (DbDrawerCountItem item in tmpList)
                {
                    drawerCountForm.Parameters.DrawerCountItems.Remove(item);
                }

                drawerCountForm.Parameters.DrawerCount.UsedCreditCards.Clear();
                drawerCountForm.Dcl.CreateCreditCardsList();
            }
        }

        /// <summary>
        /// Toggles count mode. Turning it on captures the form's logic and parameters, saves
        /// BL.DevicesDisabled and sets it false, and switches to the vouchers tab. Turning it off
        /// clears the captures and restores the saved flag.
        /// </summary>
        private void btnCountVouchers_Click(object sender, EventArgs e)
        {
            PosButton2 btn = sender as PosButton2;
            if (btn != null)
            {
                DrawerContentsForm form = btn.Parent as DrawerContentsForm;
                if (form != null)
                {
                    countVouchers = !countVouchers;
                    if (countVouchers)
                    {
                        DCL = form.Dcl;
                        param = form.Parameters;
                        curDevicesDisabled = BL.DevicesDisabled;
                        BL.DevicesDisabled = false;
                        // SelectTab is only called when tabVouchers was found, so forms without
                        // that page keep their current tab.
                        TabControl tabs = form.Controls.Find("tabCounts", true)[0] as TabControl;
                        if (tabs != null && tabVouchers != null)
                        {
                            tabs.SelectTab("tabVouchers");
                        }
                        btn.Text = Trl.T("Exit vouchers count mode");
                        btn.BackColor = Color.Salmon;
                    }
                    else
                    {
                        DCL = null;
                        param = null;
                        BL.DevicesDisabled = curDevicesDisabled;
                        btn.Text = Trl.T("Vouchers count mode");
                        // Same colour as the one set at creation, so the idle look is restored.
                        btn.BackColor = Color.FromArgb(192, 192, 255);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless count mode is on with DCL and param captured; then it sets processed
        /// true on every path, whether the scan was counted, rejected or declined.
        /// </summary>
        private void PM_OnBarcodeRead(BarcodeInfo info, ref bool processed)
        {
            if (countVouchers && info != null && DCL != null && param != null)
            {
                string barcode = info.Barcode;
                if (paymentList != null)
                {
                    // A false result from CheckBarcode is treated as a barcode already loaded, and
                    // the scan stops with a warning.
                    if (!paymentList.CheckBarcode(barcode))
                    {
                        BL.MsgWarning(Trl.T("The barcode '{0}' is already loaded in the system.", barcode));
                        processed = true;
                        return;
                    }
                }

                // Finds the voucher payment tied to this ticket barcode in non-deleted
                // transactions. Single quotes are doubled so the value stays one SQL literal; for
                // example, ab'c becomes 'ab''c'.
                StringBuilder queryStringVoucherInfo = new StringBuilder();
                queryStringVoucherInfo.AppendFormat(
                    @"SELECT tp.voucher_id, tp.amount voucher_amount, tp.VOUCHER_QUANTITY voucher_qty
                                  FROM trans_ticket_restaurants ttr 
                     INNER JOIN transactions t ON (t.id = ttr.transaction_id) 
                     INNER JOIN trans_payments tp ON (t.id = tp.transaction_id AND ttr.payment_hash_code = tp.hash_code) 
                    INNER JOIN operators o ON o.id = t.operator_id
                    WHERE t.delete_operator_id IS NULL AND ttr.ticket_barcode='{0}'", barcode == null ? null : barcode.Replace("'", "''"));
                // Limits the match to the captured shift window; both bounds come from param, so
                // this needs a count in progress.
                queryStringVoucherInfo.AppendFormat("AND t.trans_date BETWEEN {0} AND {1} ",
                   SqlHelper.TO_DATE(param.ShiftOpeningDate), SqlHelper.TO_DATE(param.ShiftClosingDate));
                // An ID of zero leaves that column unfiltered; the operator filter applies only
                // when a current operator exists.
                if (BL.DB.Till.ID != 0)
                {
                    queryStringVoucherInfo.AppendFormat("AND t.till_id = {0} ", BL.DB.Till.ID);
                }
                if (BL.DB.Shop.ID != 0)
                {
                    queryStringVoucherInfo.AppendFormat("AND t.shop_id = {0} ", BL.DB.Shop.ID);
                }
                if (BL.CurrentOperator != null)
                {
                    queryStringVoucherInfo.AppendFormat("AND t.operator_id = {0} ", BL.CurrentOperator.ID);
                }
                DataTable dt = BL.DB.CentralDbSelectDataTable(queryStringVoucherInfo.ToString());
                // Only the first row is used. A row with voucher_id 7, voucher_qty 1 and
                // voucher_amount 8.00 adds one 8.00 voucher of id 7.
                if (dt != null && dt.Rows.Count > 0)
                {
                    UpdateDrawerCountVouchersItem(
                        SafeConvert.ToInt32(dt.Rows[0]["voucher_id"]),
                        SafeConvert.ToInt32(dt.Rows[0]["voucher_qty"]),
                        SafeConvert.ToDecimal(dt.Rows[0]["voucher_amount"])
                        );
                }
                else if (BL.MsgQuestion(Trl.T("The barcode '{0}' is not found in the shift payment data. Do you want to process it?", barcode)))
                {
                    if (ticketManager != null)
                    {
                        // The drawer count's timestamp year is passed with the barcode; a null
                        // result is shown as an invalid barcode.
                        DbVoucher v = ticketManager.CheckTicketRestaurantBarcode(barcode, param.DrawerCount.TimeStamp.Year);
                        if (v != null)
                        {
                            // A ticket validated by the manager counts as a single voucher at its
                            // own value.
                            UpdateDrawerCountVouchersItem(v.ID, 1, v.Value);
                        }
                        else
                        {
                            BL.MsgWarning(Trl.T("The barcode '{0}' is not valid!", barcode));
                        }
                    }
                    else
                    {
                        Trace.Trc(Trl.T("No plugin TicketRestaurantManager, special automatic count vouchers feature will be disabled!"));
                    }
                }
                processed = true;
            }
        }

        /// <summary>
        /// Every Voucher row with the same voucher ID and a NewValue equal to amount gets quantity
        /// added to both NewQuantity and OldQuantity. Otherwise one new row is added with both old
        /// and new figures set. For example, scanning voucher 7 at 8.00 twice gives one row with
        /// quantity 2.
        /// </summary>
        void UpdateDrawerCountVouchersItem(int voucherID, int quantity, decimal amount)
        {
            bool hasUpdated = false;
            foreach (DbDrawerCountItem item in param.DrawerCountItems)
            {
                // Rows are matched on NewValue, so a row whose amount was edited on screen no
                // longer matches and a second row is created.
                if (item.Type == DbDrawerCountItem.CountType.Voucher && amount == item.NewValue
                    && item.VoucherID == voucherID)
                {
                    item.NewQuantity += quantity;
                    item.OldQuantity += quantity;
                    hasUpdated = true;
                }
            }
            if (!hasUpdated)
            {
                DbDrawerCountItem newItem = new DbDrawerCountItem();
                newItem.Type = DbDrawerCountItem.CountType.Voucher;
                newItem.VoucherID = voucherID;
                newItem.NewValue = amount;
                newItem.NewQuantity = quantity;
                newItem.OldValue = amount;
                newItem.OldQuantity = quantity;
                param.DrawerCountItems.Add(newItem);
            }
            // The displayed list is rebuilt after every call, so the grid shows the new quantity
            // at once.
            DCL.CreateVouchersList();
        }

        /// <summary>
        /// Adds a VouchersEmitted table with one row per issuer_code and amount, summing the
        /// voucher quantities of non-deleted transactions. The same SQL runs through cmd on the
        /// local database or on the central database, depending on UseLocalDB.
        /// </summary>
        private void PM_OnUpdateReportDataset(DataSet dataset, ReportInputParameters reportParameters, GenericDbCommand cmd)
        {
            StringBuilder queryString = new StringBuilder();

            queryString.Append(
@"SELECT ttr.issuer_code issuer_code, 
                      tp.amount voucher_amount, SUM(tp.VOUCHER_QUANTITY) voucher_qty 
                    FROM trans_ticket_restaurants ttr INNER JOIN trans_payments tp on (tp.hash_code=ttr.payment_hash_code) 
                    INNER JOIN transactions t ON (t.id = tp.transaction_id) 
                    WHERE t.delete_operator_id IS NULL ");
            // The date column is chosen by UseBookkeepingDate; both bounds are inclusive because
            // of BETWEEN.
            queryString.AppendFormat(
                (reportParameters.UseBookkeepingDate ? "AND t.bookkeeping_date BETWEEN {0} AND {1} " : "AND t.trans_date BETWEEN {0} AND {1} "),
                SqlHelper.TO_DATE(reportParameters.StartDate), SqlHelper.TO_DATE(reportParameters.EndDate));
            // A zero ID in the report parameters means no filter on that column.
            if (reportParameters.TillID != 0)
            {
                queryString.AppendFormat("AND t.till_id = {0} ", reportParameters.TillID);
            }
            if (reportParameters.ShopID != 0)
            {
                queryString.AppendFormat("AND t.shop_id = {0} ", reportParameters.ShopID);
            }
            if (reportParameters.OperatorID != 0)
            {
                queryString.AppendFormat("AND t.operator_id = {0} ", reportParameters.OperatorID);
            }
            queryString.Append(@"GROUP BY ttr.issuer_code, tp.amount ");
            // PM_OnSerializeReportTables needs rows arriving grouped by issuer and then amount;
            // this ORDER BY provides that order.
            queryString.Append(@"ORDER BY ttr.issuer_code, tp.amount ");

            DataTable dt;
            if (reportParameters.UseLocalDB)
            {
                cmd.CommandText = queryString.ToString();
                dt = cmd.ExecuteDataTable();
            }
            else
            {
                dt = BL.DB.CentralDbSelectDataTable(queryString.ToString());
            }
            dt.TableName = "VouchersEmitted";
            // A copy of the result is added under the VouchersEmitted name, which is the name the
            // serializer looks up.
            dataset.Tables.Add(dt.Copy());
        }

        /// <summary>
        /// Writes two XML sections from VouchersEmitted: issued-vouchers, grouped by issuer class
        /// and then amount, and issued-vouchers-amount, grouped by amount alone. Nothing is written
        /// when the table is missing or empty.
        /// </summary>
        private void PM_OnSerializeReportTables(XmlStringWriter writer, DataSet dataset, ReportInputParameters reportParam)
        {
            DataTable vouchersTable = dataset.Tables["VouchersEmitted"];
            if (vouchersTable == null || vouchersTable.Rows.Count == 0)
            {
                return;
            }

            //SERIALIZE AS ISSUER CODE --->>> AMOUNT
            writer.WriteStartElement("issued-vouchers");
            // MinValue sentinels mean no issuer-code or voucher-amount element is open yet.
            int intCurVoucherClass = int.MinValue;
            decimal curVoucherAmount = decimal.MinValue;
            // Class totals cover one issuer-code element; current totals cover one voucher-amount
            // element.
            decimal totalClassCount = 0, totalClassAmount = 0;
            decimal currentTotalCount = 0, currentTotalValue = 0;

            foreach (DataRow row in vouchersTable.Rows)
            {
                // The issuer class is only the first character of issuer_code as a number, so
                // "312" gives 3. A null code becomes int.MaxValue and is written as an empty code.
                int intVoucherClass = row["issuer_code"] is DBNull ? int.MaxValue : Convert.ToInt32(SafeConvert.ToString(row["issuer_code"]).Substring(0, 1));
                // A null amount maps to decimal.MaxValue, so such rows still group together.
                decimal voucherAmount = row["voucher_amount"] is DBNull ? decimal.MaxValue : Convert.ToDecimal(row["voucher_amount"]);
                // This relies on the rows arriving ordered by issuer_code, then amount (the
                // query's ORDER BY). A new amount or issuer closes the open voucher-amount element
                // before anything else, so the element nesting stays balanced. decimal.MinValue
                // means no element is open yet.
                if ((voucherAmount != curVoucherAmount || intVoucherClass != intCurVoucherClass) && curVoucherAmount != decimal.MinValue)
                {
                    //previous ticket ends;
                    writer.WriteElement("qty", currentTotalCount);
                    // Each amount element ends with its quantity and its value. Resetting the
                    // counters here keeps one element's figures out of the next.
                    writer.WriteElement("total", currentTotalValue);
                    currentTotalCount = 0;
                    currentTotalValue = 0;
                    writer.WriteEndElement();//voucher-amount
                }
                // A class change closes the open issuer element with its totals, then opens a new
                // one.
                if (intVoucherClass != intCurVoucherClass)
                {
                    if (intCurVoucherClass != int.MinValue)
                    {
                        writer.WriteElement("total-issuer-qty", totalClassCount);
                        writer.WriteElement("total-issuer-amount", totalClassAmount);
                        writer.WriteEndElement();//issuer-code
                    }
                    writer.WriteStartElement("issuer-code");
                    writer.WriteElement("code", row["issuer_code"] is DBNull ? string.Empty : intVoucherClass);
                    intCurVoucherClass = intVoucherClass;
                    // Resetting the amount sentinel makes the next check open a fresh
                    // voucher-amount element inside the new issuer.
                    curVoucherAmount = decimal.MinValue;
                    totalClassCount = 0;
                    totalClassAmount = 0;
                }
                // When the issuer changes, a new voucher-amount element is opened even if the
                // amount stays the same.
                if (voucherAmount != curVoucherAmount)
                {
                    writer.WriteStartElement("voucher-amount");
                    writer.WriteElement("amount", row["voucher_amount"]);
                    curVoucherAmount = voucherAmount;
                }

                // Both totals grow by quantity times amount; 3 vouchers at 8.50 add 3 to qty and
                // 25.50 to total. Two issuer codes with the same first digit and the same amount
                // that arrive next to each other merge into one element.
                decimal currentClassTicketCount = SafeConvert.ToDecimal(row["voucher_qty"]);
                decimal currentClassTicketValue = SafeConvert.ToDecimal(row["voucher_amount"]);
                totalClassCount += currentClassTicketCount;
                totalClassAmount += currentClassTicketCount * currentClassTicketValue;
                currentTotalCount += currentClassTicketCount;
                currentTotalValue += currentClassTicketCount * currentClassTicketValue;

            }

            // The last open amount element and issuer element are closed after the loop; the
            // sentinels show whether anything was opened.
            if (curVoucherAmount != decimal.MinValue)
            {
                //last ticket ends;
                writer.WriteElement("qty", currentTotalCount);
                writer.WriteElement("total", currentTotalValue);
                currentTotalCount = 0;
                currentTotalValue = 0;
                writer.WriteEndElement();//voucher-amount
            }

            if (intCurVoucherClass != int.MinValue)
            {
                writer.WriteElement("total-issuer-qty", totalClassCount);
                writer.WriteElement("total-issuer-amount", totalClassAmount);
                writer.WriteEndElement();//issuer-code
            }

            writer.WriteEndElement();//issued-vouchers

            //SERIALIZE AMOUNT --->>> AS ISSUER CODE
            writer.WriteStartElement("issued-vouchers-amount");
            // Restarts the running counters for the second section; class totals are not used in
            // this section.
            curVoucherAmount = decimal.MinValue;
            currentTotalCount = 0;
            currentTotalValue = 0;

            DataView dv = vouchersTable.DefaultView;
            // Sorting a copy by amount alone puts equal amounts from different issuers next to
            // each other. For example, issuer 1 with 2 at 8.00 and issuer 3 with 5 at 8.00 give
            // one element with qty 7 and total 56.00.
            dv.Sort = "voucher_amount asc";
            DataTable dtSorted = dv.ToTable();
            foreach (DataRow row in dtSorted.Rows)
            {
                decimal voucherAmount = row["voucher_amount"] is DBNull ? decimal.MaxValue : Convert.ToDecimal(row["voucher_amount"]);
                if (voucherAmount != curVoucherAmount && curVoucherAmount != decimal.MinValue)
                {
                    //previous ticket ends;
                    writer.WriteElement("qty", currentTotalCount);
                    writer.WriteElement("total", currentTotalValue);
                    currentTotalCount = 0;
                    currentTotalValue = 0;
                    writer.WriteEndElement();//voucher-amount
                }

                if (voucherAmount != curVoucherAmount)
                {
                    writer.WriteStartElement("voucher-amount");
                    writer.WriteElement("amount", row["voucher_amount"]);
                    curVoucherAmount = voucherAmount;
                }

                decimal currentClassTicketCount = SafeConvert.ToDecimal(row["voucher_qty"]);
                decimal currentClassTicketValue = SafeConvert.ToDecimal(row["voucher_amount"]);
                currentTotalCount += currentClassTicketCount;
                currentTotalValue += currentClassTicketCount * currentClassTicketValue;
            }

            // Closes the final amount element; skipped when no row opened one.
            if (curVoucherAmount != decimal.MinValue)
            {
                //last ticket ends;
                writer.WriteElement("qty", currentTotalCount);
                writer.WriteElement("total", currentTotalValue);
                writer.WriteEndElement();//voucher-amount
            }

            writer.WriteEndElement();//issued-vouchers-amount
        }

        /// <summary>
        /// Runs only with auto fill on, for a non-initial count of a shift that is closed, or still
        /// open but with a mandatory final count. It builds paymentList and writes credit card and
        /// voucher counts into the count items.
        /// </summary>
        private void PM_OnCustomizeDrawerCountParameters(DbShift shift, DrawerContentsParameters param)
        {
            if (!autoFillCCVouchersDrawerValues || shift == null
                || (shift.ClosingDate == DateTime.MinValue && !param.FinalDrawerCountMandatory) || param.DrawerCount.IsInitDrawerCount)
            {
                return;
            }

            DateTime paymentClosingShiftDate = shift.ClosingDate;

            // For an open shift, the collection window ends now.
            if (shift.ClosingDate == DateTime.MinValue && param.FinalDrawerCountMandatory)
            {
                paymentClosingShiftDate = DateTime.Now;
            }
            // not a final drawer count or an init drawer count
            paymentList = ExtractTransactionsPaymentData(shift.OpeningDate, paymentClosingShiftDate, shift.OperatorID);
            // Other tills are queried only when the local data still wants at least one counter.
            if (!paymentList.IgnoreAllCounters)
            {
                // The bag is written from parallel workers, which is why a thread-safe collection
                // is used.
                ConcurrentBag<PaymentData> paymentDataFromOtherPosList = new ConcurrentBag<PaymentData>();
                // Only GlobalManager closings gather counters from every active queue; other
                // closing types use local files alone.
                if (shift.Type == DbShift.ClosingType.GlobalManager)
                {
                    // get data from queues
                    Parallel.ForEach(BL.MSP.ActiveQueues, queue =>
                    {
                        // Each queue is asked through the communicator for the same window and
                        // operator; null answers are skipped.
                        PaymentData queueData = communicator.GetPaymentCounterData(queue.DestinationIpAddress, shift.OpeningDate, paymentClosingShiftDate, shift.OperatorID);
                        if (queueData != null)
                            paymentDataFromOtherPosList.Add(queueData);
                    });
                }
                foreach (PaymentData data in paymentDataFromOtherPosList)
                {
                    if (data != null)
                    {
                        // The ignore flags are OR-ed, so a single till that cannot count vouchers
                        // or cards turns that counter off for the merged result.
                        paymentList.IgnoreVouchers |= data.IgnoreVouchers;
                        foreach (VoucherCounter tmpVoucher in data.Vouchers)
                        {
                            paymentList.AddVoucher(tmpVoucher.ID, tmpVoucher.Amount, tmpVoucher.Quantity);
                        }

                        paymentList.IgnoreCreditCards |= data.IgnoreCreditCards;
                        foreach (CreditCardCounter tmpCC in data.CreditCards)
                        {
                            paymentList.AddCreditCard(tmpCC.ID, tmpCC.Amount);
                        }
                    }
                    // Once both counters are ignored, the remaining till data cannot change
                    // anything, so merging stops.
                    if (paymentList.IgnoreAllCounters)
                    {
                        break;
                    }
                }
            }

            // Each card ID gets one CCStand row: the first existing row with that CreditCardID, or
            // a new one with old quantity 1 and old value equal to the amount. Its new quantity
            // and value are then set from the counter.
            if (!paymentList.IgnoreCreditCards)
            {
                // Turns on the credit card detail flag so the prefilled rows are used.
                param.DrawerCreditCardsDetails = true;
                foreach (CreditCardCounter tmpCC in paymentList.CreditCards)
                {
                    DbDrawerCountItem item = null;
                    foreach (DbDrawerCountItem dci in param.DrawerCountItems)
                    {
                        if (dci.CreditCardID == tmpCC.ID)
                        {
                            item = dci;
                            break;
                        }
                    }
                    if (item == null)
                    {
                        item = new DbDrawerCountItem();
                        item.Type = DbDrawerCountItem.CountType.CCStand;
                        item.CreditCardID = tmpCC.ID;
                        item.OldQuantity = 1;
                        item.OldValue = tmpCC.Amount;
                        param.DrawerCountItems.Add(item);
                    }
                    item.NewQuantity = 1;
                    item.NewValue = tmpCC.Amount;
                }
            }

            // Voucher rows are matched on both voucher ID and OldValue, so one voucher type at two
            // amounts keeps two rows, each set to its counted quantity.
            if (!paymentList.IgnoreVouchers)
            {
                param.DrawerChequesDetails = true;
                foreach (VoucherCounter tmpVoucher in paymentList.Vouchers)
                {
                    DbDrawerCountItem item = null;
                    foreach (DbDrawerCountItem dci in param.DrawerCountItems)
                    {
                        if (dci.VoucherID == tmpVoucher.ID && dci.OldValue == tmpVoucher.Amount)
                        {
                            item = dci;
                            break;
                        }
                    }
                    if (item == null)
                    {
                        item = new DbDrawerCountItem();
                        item.Type = DbDrawerCountItem.CountType.Voucher;
                        item.VoucherID = tmpVoucher.ID;
                        item.OldQuantity = tmpVoucher.Quantity;
                        item.OldValue = tmpVoucher.Amount;
                        param.DrawerCountItems.Add(item);
                    }
                    item.NewQuantity = tmpVoucher.Quantity;
                    item.NewValue = tmpVoucher.Amount;
                }
            }
        }

        /// <summary>
        /// Walks one folder per calendar day from dateFrom to dateTo and reads every DbTrn*.xml
        /// whose file date lies within the window. Voucher and credit card payments of non-deleted
        /// transactions for the operator are added to the result. An operatorID of zero means any
        /// operator.
        /// </summary>
        internal PaymentData ExtractTransactionsPaymentData(DateTime dateFrom, DateTime dateTo, int operatorID)
        {
            Trace.Trc("Plugin.SyneTra - ExtractTransactionsPaymentData enter");
            PaymentData result = new PaymentData();
            // Days are compared without time, so a shift from day 1 at 22:00 to day 2 at 06:00
            // scans both folders; the exact times are applied per file below. The loop ends early
            // once both counters are ignored.
            for (DateTime d = dateFrom.Date; !result.IgnoreAllCounters && d <= dateTo.Date; d = d.AddDays(1))
            {
                string path = BL.DB.DbTransactionsBaseDir + @"\" + d.ToString("yyyy-MM-dd");
                Trace.Trc("Plugin.SyneTra - searching transaction files in folder '{0}'", path);
                if (Directory.Exists(path))
                {
                    string[] fileList = Directory.GetFiles(path, "DbTrn*.xml");
                    Trace.Trc("Plugin.SyneTra - found '{0}' transaction files in folder '{1}'", fileList.Length, path);
                    foreach (string file in fileList)
                    {
                        DateTime fd = BL.DB.GetDateFromFilename(file);
                        // Both bounds are inclusive, and files outside the window are skipped
                        // without being opened.
                        if (fd >= dateFrom && fd <= dateTo)
                        {
                            try
                            {
                                XmlDocument doc = new XmlDocument();
                                // With no XmlResolver, loading never fetches external entities or
                                // DTDs referenced by the file.
                                doc.XmlResolver = null;
                                doc.Load(file);
                                XmlElement xml = doc.DocumentElement;
                                if (xml == null)
                                    continue;
                                XmlNode xn = xml.SelectSingleNode("transactions");
                                if (xn == null)
                                    continue;

                                // A delete_operator_id node marks a deleted transaction, matching
                                // the IS NULL condition in the SQL queries.
                                if (xn.SelectSingleNode("delete_operator_id") != null)
                                {
                                    continue;
                                }

                                if (operatorID != 0)
                                {
                                    // A file without operator_id is not filtered out, even when an
                                    // operator is given.
                                    XmlNode opNode = xn.SelectSingleNode("operator_id");
                                    if (opNode != null)
                                    {
                                        if (Convert.ToInt32(opNode.InnerText) != operatorID)
                                        {
                                            continue;
                                        }
                                    }
                                }


                                // Payments are read from the root element, not from the
                                // transactions node.
                                XmlNodeList tmpList = xml.SelectNodes("trans_payments");
                                if (tmpList == null)
                                    continue;

                                Trace.Trc("Plugin.SyneTra - found '{0}' payments in file '{1}'", tmpList.Count, file);
                                foreach (XmlNode node in tmpList)
                                {
                                    XmlNode subNode;
                                    if (!result.IgnoreVouchers)
                                    {
                                        subNode = node.SelectSingleNode("voucher_id");
                                        if (subNode != null)
                                        {
                                            // The payment hash_code links this payment to its
                                            // ticket restaurant record; a refund barcode also
                                            // counts as a linked ticket.
                                            string hashCode = node.SelectSingleNode("hash_code").InnerText;
                                            string query = string.Format("trans_ticket_restaurants[payment_hash_code = '{0}']", hashCode);
                                            XmlNode refData = xml.SelectSingleNode(query);
                                            if (refData != null || node.SelectSingleNode("refund_voucher_barcode") != null)
                                            {
                                                Trace.Trc("Plugin.SyneTra - Found voucher by TicketRestaurantManager");
                                                decimal amount = XmlConvert.ToDecimal(node.SelectSingleNode("amount").InnerText);
                                                string barcode = (refData == null ? node.SelectSingleNode("refund_voucher_barcode") :
                                                    refData.SelectSingleNode("ticket_barcode")).InnerText;
                                                // A false result from CheckBarcode skips this
                                                // payment only, so the same ticket barcode is
                                                // counted at most once.
                                                if (!result.CheckBarcode(barcode))
                                                {
                                                    continue;
                                                }
                                                result.AddVoucher(Convert.ToInt32(subNode.InnerText), amount, 1);
                                            }
                                            else
                                            {
                                                // A payment with voucher_issue_date is counted as
                                                // one voucher. A manual voucher is counted only if
                                                // the shop allows it; otherwise all voucher counting
                                                // is turned off.
                                                if (node.SelectSingleNode("voucher_issue_date") != null)
                                                {
                                                    Trace.Trc("Plugin.SyneTra - Found voucher by VoucherManager");
                                                    decimal amount = XmlConvert.ToDecimal(node.SelectSingleNode("amount").InnerText);
                                                    result.AddVoucher(Convert.ToInt32(subNode.InnerText), amount, 1);
                                                }
                                                else
                                                {
                                                    if (this.fillManualVouchersValues)
                                                    {
                                                        Trace.Trc("Plugin.SyneTra - Found manual voucher");
                                                        decimal amount = XmlConvert.ToDecimal(node.SelectSingleNode("amount").InnerText);
                                                        result.AddVoucher(Convert.ToInt32(subNode.InnerText), amount, 1);
                                                    }
                                                    else
                                                    {
                                                        Trace.Trc("Plugin.SyneTra - IgnoreVouchers");
                                                        result.IgnoreVouchers = true;
                                                    }
                                                }
                                            }
                                            // A voucher payment is never examined as a credit card
                                            // payment.
                                            continue;
                                        }
                                    }
                                    if (!result.IgnoreCreditCards)
                                    {
                                        subNode = node.SelectSingleNode("credit_card_id");
                                        if (subNode != null)
                                        {
                                            // A credit_card_manual_input of 0 is always counted.
                                            // Manual entries are counted only if the shop allows
                                            // it; otherwise card counting is turned off.
                                            if (Convert.ToInt32(node.SelectSingleNode("credit_card_manual_input").InnerText) == 0)
                                            {
                                                Trace.Trc("Plugin.SyneTra - Found credit card");
                                                decimal amount = XmlConvert.ToDecimal(node.SelectSingleNode("amount").InnerText);
                                                result.AddCreditCard(Convert.ToInt32(subNode.InnerText), amount);
                                            }
                                            else
                                            {
                                                if (this.fillManualCreditCardsValues)
                                                {
                                                    Trace.Trc("Plugin.SyneTra - Found manual credit card");
                                                    decimal amount = XmlConvert.ToDecimal(node.SelectSingleNode("amount").InnerText);
                                                    result.AddCreditCard(Convert.ToInt32(subNode.InnerText), amount);
                                                }
                                                else
                                                {
                                                    Trace.Trc("Plugin.SyneTra - IgnoreCreditCards");
                                                    result.IgnoreCreditCards = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // A file that fails to load or parse is logged and skipped, but
                                // payments added from it before the failure stay in the result.
                                Trace.LogException(e, "Cannot parse file " + file, false);
                            }
                            // Stops reading this folder once both counters are ignored; the day
                            // loop's condition then ends the scan.
                            if (result.IgnoreAllCounters)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // Traces the final list sizes before the result is returned to the caller that merges
            // it.
            Trace.Trc("Plugin.SyneTra - ExtractTransactionsPaymentData vouchers list lenght {0}", result.Vouchers.Count);
            Trace.Trc("Plugin.SyneTra - ExtractTransactionsPaymentData credit card list lenght {0}", result.CreditCards.Count);
            return result;
        }
    }
}
