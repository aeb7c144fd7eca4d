/*
 * Assigns or reuses a fiscal invoice number for the selected transaction and prints its stored
 * print job, and also builds the transaction tree, links the two filter combos and turns a delete
 * into a reverse request for the till. PrintCheckTimer runs as a timer callback: it looks up
 * trans_printjobs for the single selected transaction, takes the compressed or plain XML, passes
 * it by ref through assignInvoiceNum and the PM hook, then shows PrintReceiptForm and disposes the
 * timer. assignInvoiceNum writes the number into the XML, the transactions table, the activity log
 * and the till. UpdateTreeList rebuilds the tree from the selected records and the grid views, and
 * SwitchTab maps each node's tag to a tab page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Core.Debug;
using System.Globalization;
using System.Xml;
using QUAVORIX.Compression;
using QUAVORIX.Admin.Server;

namespace QUAVORIX.Admin
{
    public partial class TransactionsForm : FormBase
    {
        /// <summary>
        /// Returns false whenever the user answers No, leaving the caller's jobData untouched, and
        /// true after the edited XML has been written back. The job's root element must contain
        /// trans-date, or reprint-invoice-trans-date as eight digits year-month-day. When a new
        /// number is stored it must also contain trans-num.
        /// </summary>
        private static bool assignInvoiceNum(DbData.DbDataRecord transaction, ref string jobData)
        {
            XmlDocument xmldocJob = new XmlDocument();
            xmldocJob.LoadXml(jobData);
            XmlNode xmlnodeSection = xmldocJob.DocumentElement;
            XmlNode nodeInvoice = xmlnodeSection.SelectSingleNode("invoice-num");
            XmlNode nodeTransaction = xmlnodeSection.SelectSingleNode("trans-num");
            XmlNode nodeReprintInvoideTransDate = xmlnodeSection.SelectSingleNode("reprint-invoice-trans-date");
            DateTime fiscalTransactionDate;
            // A reprint date in the job wins over trans-date. It is parsed exactly with the
            // invariant culture, while trans-date goes through Convert.ToDateTime and so follows
            // the current culture.
            if (nodeReprintInvoideTransDate != null) fiscalTransactionDate = DateTime.ParseExact(nodeReprintInvoideTransDate.InnerText, "yyyyMMdd", DateTimeFormatInfo.InvariantInfo);
            else fiscalTransactionDate = Convert.ToDateTime(xmlnodeSection.SelectSingleNode("trans-date").InnerText);

            // Either a positive FISCAL_INVOICE in the record or an invoice-num element in the XML
            // counts as an existing invoice. When only the XML has one, the job keeps the number
            // it already holds.
            if ((transaction.FieldPresent("FISCAL_INVOICE") && SafeConvert.ToInt32(transaction["FISCAL_INVOICE"]) > 0) || nodeInvoice != null)
            {
                if (QUAVORIXMessageBox.Show(Trl.T("An invoice number is already present in the transaction.\nDo you want to reprint the invoice?"), "QUAVORIX Admin", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return false;
                // When the database holds them, the stored FISCAL_INVOICE and INVOICE_DATE are
                // written into the job, which means a reprint shows the original number and date.
                if (transaction.FieldPresent("FISCAL_INVOICE") && SafeConvert.ToInt32(transaction["FISCAL_INVOICE"]) > 0)
                    ReceiptPrinter.modifyXmlForInvoice(transaction["FISCAL_INVOICE"].ToString(), string.Format(Trl.LocalFormat, "{0:d}", transaction["INVOICE_DATE"]), xmldocJob);
                // Both branches call modifyXmlForDateTimeInfo before the document is serialized
                // back at the end.
                ReceiptPrinter.modifyXmlForDateTimeInfo(xmldocJob);
            }
            else
            {
                int tillID;
                // Without a TILL_ID column, the till is found by the code child of the job's till
                // element, quoted into the tills lookup.
                if (transaction.FieldPresent("TILL_ID")) tillID = Convert.ToInt32(transaction["TILL_ID"]);
                else
                {
                    xmlnodeSection = xmldocJob.DocumentElement;
                    // The XmlNode string indexer returns the first child element named code of the
                    // till node.
                    XmlNode nodeTill = xmlnodeSection.SelectSingleNode("till")["code"];
                    tillID = Convert.ToInt32(Components.Globals.SelectRecord(string.Format("SELECT id FROM tills WHERE code = {0}", SqlHelper.Quote(nodeTill.InnerText)))["id"]);
                }
                DbData.DbDataRecord tillRecord = Components.Globals.SelectRecord(string.Format("SELECT invoice_counter_id FROM tills WHERE id = {0}", tillID));
                string invoiceNum = "";

                int invoiceCounter = 0;
                // A till with no linked counter asks the till itself for the next number. An empty
                // answer means none is available. If the user still continues, invoiceNum stays
                // empty, invoiceCounter stays 0 and nothing is persisted.
                if (tillRecord["invoice_counter_id"] == DBNull.Value)
                {
                    invoiceNum = ReceiptPrinter.P2PGetNextTillInvoiceNum(tillID);
                    if (invoiceNum == "" && QUAVORIXMessageBox.Show(Trl.T("It was not an invoices counter associated to the transaction till.\nThe invoice number will not be increased.\nDo you want to continue?"), "QUAVORIX Admin", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return false;
                }
                else
                {
                    // With a linked counter, the user must confirm before any number is taken. The
                    // counter id is kept so the till can be told the value later.
                    if (QUAVORIXMessageBox.Show(Trl.T("In the selected transaction is not present an invoice number.\nDo you want to assign an invoice number?"), "QUAVORIX Admin", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return false;

                    invoiceCounter = Convert.ToInt32(tillRecord["invoice_counter_id"]);
                    try
                    {
                        // The next number is the shared counter's LastValue + 1, so a LastValue of
                        // 41 gives "42". If the lookup throws, invoiceNum stays empty and the
                        // user is asked whether to continue without an invoice number.
                        invoiceNum = (Admin.FrontEndServer.GetSharedCounterByID(Components.Globals.DbAlias, invoiceCounter).LastValue + 1).ToString();
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                        if (QUAVORIXMessageBox.Show(Trl.T("It was not possible to read the invoices counter.\nThe invoice number will not be assigned.\nDo you want to continue?"), "QUAVORIX Admin", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return false;
                    }
                }
                // Only a non-empty number is persisted. It must be integer text, because
                // Convert.ToInt32 parses it for the UPDATE, the till message and the counter
                // message. The steps run in order: XML, database, activity log, till, counter.
                if (invoiceNum != "")
                {
                    DateTime now = DateTime.Now;
                    // A new invoice is dated today in the local short date format, whereas a
                    // reprint uses the stored INVOICE_DATE.
                    ReceiptPrinter.modifyXmlForInvoice(invoiceNum, now.ToString("d", Trl.LocalFormat), xmldocJob);
                    string sqlString = string.Format("UPDATE transactions SET fiscal_invoice={0} WHERE id={1}",
                        Convert.ToInt32(invoiceNum),
                        transaction["ID"]
                    );

                    Components.Globals.Server.ExecuteSql(Components.Globals.DbAlias, sqlString);
                    ActivityLogManager.Log(DbActivityLog.ActivityTypes.Document, 32, string.Format("Invoice num {0} assigned to transaction Trans-num : {1}, Trans-date : {2} by Admin ", invoiceNum, nodeTransaction.InnerText, xmlnodeSection.SelectSingleNode("trans-date").InnerText));
                    // The till receives both the invoice date (now) and the fiscal transaction
                    // date read from the job, so that it can locate the transaction by its number.
                    ReceiptPrinter.P2PModifyInvoiceNumTransaction(tillID, Convert.ToInt32(nodeTransaction.InnerText), Convert.ToInt32(invoiceNum), now, fiscalTransactionDate);
                    // The shared counter is pushed only when the till has one. After the LastValue
                    // of 41 example, the counter is sent 42, the number just used.
                    if (invoiceCounter > 0) ReceiptPrinter.P2PSendInvoiceCounterNum(invoiceCounter, Convert.ToInt32(invoiceNum));
                }
                ReceiptPrinter.modifyXmlForDateTimeInfo(xmldocJob);
            }
            // Reached only on the success paths, so the caller's string is replaced only when
            // printing is meant to go on.
            jobData = xmldocJob.InnerXml;
            return true;
        }

        /// <summary>
        /// The object parameter matches a timer callback, and a call from another thread is
        /// re-posted to the UI thread through Invoke. insideTimer keeps a tick from re-entering
        /// while an earlier tick is still showing dialogs. The finally block clears the flag on
        /// every early return too.
        /// </summary>
        private void PrintCheckTimer(object o)
        {
            if (this.InvokeRequired)
            {
                Invoke(new Action<object>(this.PrintCheckTimer), new Object[] { o });
                return;
            }
            if (insideTimer) return;
            insideTimer = true;
            try
            {
                // Works only with exactly one selected transaction. Otherwise nothing changes and
                // the next tick checks again.
                if (this.dbController.SelectedRecords.RecordCount != 1) return;
                int transID = this.dbController.SelectedRecords.GetRecord(0).ID;
                DbData.DbDataRecord printJobRecord = Components.Globals.SelectRecord("SELECT * FROM trans_printjobs WHERE transaction_id = " + transID);
                if (printJobRecord != null)
                { 
                    // Image 0 is set as soon as a job row exists, before the invoice questions are
                    // asked.
                    this.pbPrintAvailable.Image = imlPrintAvailable.Images[0];
                    string jobData = null;
                    // The compressed column is preferred. job_data is used when the compressed
                    // column is null or decompresses to an empty string.
                    if (printJobRecord["compressed_job_data"] != DBNull.Value)
                        jobData = CompressionHelper.GZipArrayToString((byte[])printJobRecord["compressed_job_data"]);
                    if (String.IsNullOrEmpty(jobData))
                        jobData = Convert.ToString(printJobRecord["job_data"]);
                    DbData.DbDataRecord recTrans = Components.Globals.SelectRecord("SELECT * FROM transactions WHERE id = " + transID);
                    // If the user declines, the method returns without disposing
                    // checkPrintDataTimer.
                    if (!assignInvoiceNum(recTrans, ref jobData)) return;

                    //Here may be changed the jobData before the print
                    if (Admin.PM.CheckPrintJobData(recTrans,ref jobData))
                        return;

                    PrintReceipt(jobData);
                    // The timer is disposed only after the print dialog has closed, so polling
                    // stops once a job has been printed. Nulling the field marks it as gone.
                    checkPrintDataTimer.Dispose();
                    checkPrintDataTimer = null;
                }
                else
                {
                    // While no job exists, each tick swaps between images 3 and 2, and oddImage
                    // records which one is showing.
                    if (this.oddImage) this.pbPrintAvailable.Image = imlPrintAvailable.Images[3];
                    else this.pbPrintAvailable.Image = imlPrintAvailable.Images[2];
                    this.oddImage = !this.oddImage;
                }
            }
            finally
            {
                insideTimer = false;
            }
        }

        /// <summary>
        /// Invoke re-posts the call to the UI thread. The transaction id is read from the first
        /// selected record when the dialog opens. The using block disposes the form after the modal
        /// ShowDialog returns.
        /// </summary>
        private void PrintReceipt(string job)
        {
            if (this.InvokeRequired)
            {
                Invoke(new PrintReceiptDelegate(this.PrintReceipt), new Object[] { job });
                return;
            }
            int transactionId = SafeConvert.ToInt32(this.dbController.SelectedRecords.GetRecord(0)["id"]);
            using (PrintReceiptForm printReceiptForm = new PrintReceiptForm())
            {
                printReceiptForm.TransactionID = transactionId;
                printReceiptForm.Setup(job, Admin.DefaultInvoiceCopies);
                printReceiptForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// The invoice button and the indicator reflect the selection. With anything other than one
        /// record, the button is disabled and the image cleared.
        /// </summary>
        private void GetPrintAvailable()
        {
            if (this.dbController.SelectedRecords.RecordCount != 1)
            {
                if (this.edInvoice.Properties.Buttons.Count > 0) this.edInvoice.Properties.Buttons[0].Enabled = false;
                this.pbPrintAvailable.Image = null;
                return;
            }
            if (this.edInvoice.Properties.Buttons.Count > 0) this.edInvoice.Properties.Buttons[0].Enabled = true;
            string jobData = null;
            // Any row in grdPrintJob counts as an available job, because Convert.ToString turns a
            // null or DBNull job_data into an empty string, not null.
            if (this.grdPrintJob.DataSource != null && this.grdPrintJob.DataSource.RecordCount > 0)
                jobData = Convert.ToString(this.grdPrintJob.DataSource.GetRecord(0)["job_data"]);
            if (jobData != null)
            {
                this.pbPrintAvailable.Image = imlPrintAvailable.Images[0];
            }
            else
            {
                // Without a job, the method counts ad_till_execfunction rows asking this till for
                // the print job data of this transaction number on the From date, taken without
                // its time. A pending request shows image 2, none shows image 1.
                DbData.DbDataRecord execfuncRecord = Components.Globals.SelectRecord(string.Format("SELECT COUNT(*) c FROM ad_till_execfunction WHERE till_id = {0} AND function_code = {1} AND function_date = {2} AND trans_num = {3} ",
                    SafeConvert.ToInt32(this.cbTill.DbValue), (int)ExecFunctionCodeEnum.GetPrintJobData,
                    SqlHelper.TO_DATE(Convert.ToDateTime(this.edDateFrom.DbValue).Date, false), SqlHelper.Quote(this.edTransNum.DbValue.ToString())));
                if (execfuncRecord != null && Convert.ToInt32(execfuncRecord["c"]) > 0)
                    this.pbPrintAvailable.Image = imlPrintAvailable.Images[2];
                else
                    this.pbPrintAvailable.Image = imlPrintAvailable.Images[1];
            }
        }

        /// <summary>
        /// An odd value in this combo disables cbFilterDeleted and an even one enables it; for
        /// example, 1 disables and 2 enables. A non-int value, such as DBNull, leaves the other
        /// combo as it is.
        /// </summary>
        private void cbFilterReversals_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((!(this.cbFilterReversals.DbValue is int)))
                return;
            if (((int)this.cbFilterReversals.DbValue % 2) != 0)
                this.cbFilterDeleted.Enabled = false;
            else
                this.cbFilterDeleted.Enabled = true;
        }
        /// <summary>
        /// Mirror of the reversal handler: an odd value here disables cbFilterReversals and an even
        /// one enables it.
        /// </summary>
        private void cbFilterDeleted_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((!(this.cbFilterDeleted.DbValue is int)))
                return;
            if (((int)this.cbFilterDeleted.DbValue % 2) != 0)
                this.cbFilterReversals.Enabled = false;
            else
                this.cbFilterReversals.Enabled = true;
        }

        /// <summary>
        /// Adds one read-only column captioned Type. The loop bound must not exceed the length of
        /// colNames.
        /// </summary>
        private void InitTransactionTree()
        {
            string[] colNames = { "Type" };

            for (int i = 0; i < (1); i++)
            {
                this.treeTransactionElements.Columns.Add();
                this.treeTransactionElements.Columns[i].Caption = colNames[i];
                this.treeTransactionElements.Columns[i].VisibleIndex = i;
                this.treeTransactionElements.Columns[i].OptionsColumn.AllowEdit = false;
                this.treeTransactionElements.Columns[i].OptionsColumn.ReadOnly = true;
            }
        }
        /// <summary>
        /// The tree is cleared first, so with zero or several selected records it stays empty.
        /// Heading counts come from the SelectedRecords tables, while the child rows are read from
        /// the grid views vwArticles, vwDiscounts, vwPromotions, vwPayments and vwTaxes.
        /// </summary>
        private void UpdateTreeList()
        {
            this.treeTransactionElements.ClearNodes();
            if (this.dbController.SelectedRecords.RecordCount != 1) return;

            DbData.DbDataRecord rTransaction = this.dbController.SelectedRecords.GetRecord(0);
            DbData.DbDataTable tblArticles = this.dbController.SelectedRecords.GetTable("trans_articles");
            DbData.DbDataTable tblPayments = this.dbController.SelectedRecords.GetTable("trans_payments");
            DbData.DbDataTable tblDiscounts = this.dbController.SelectedRecords.GetTable("trans_discounts");
            DbData.DbDataTable tblPromotions = this.dbController.SelectedRecords.GetTable("trans_promotions");
            DbData.DbDataTable tblTaxes = this.dbController.SelectedRecords.GetTable("trans_taxes");

            // BeginUnboundLoad batches the appends. Any exception while building is logged and
            // swallowed, so EndUnboundLoad below is still reached and shows a partial tree.
            this.treeTransactionElements.BeginUnboundLoad();
            try
            {
                TreeListNode node;
                // The root shows the transaction number and date. Every node gets a QUAVORIXNodes
                // tag, which SwitchTab relies on.
                node = this.treeTransactionElements.AppendNode(new object[] { string.Format("Tr.Num {0}, {1:dd/MM/yyyy HH:mm:ss}", SafeConvert.ToString(rTransaction["trans_num"]), SafeConvert.ToNullableDate(rTransaction["trans_date"])) }, null);
                node.HasChildren = true;
                node.Expanded = true;
                node.Tag = QUAVORIXNodes.Transaction;
                node.ImageIndex = 1;

                TreeListNode nodeChild;
                // The customer node is added only when a customer is set. It shows the combo's
                // Description, or its edit text when the description is empty.
                if (this.cbCustomer.DbValue != DBNull.Value)
                {
                    String strCustomer = String.IsNullOrEmpty(this.cbCustomer.Description) ? this.cbCustomer.EditText : this.cbCustomer.Description;
                    nodeChild = this.treeTransactionElements.AppendNode(new object[] { strCustomer }, node);
                    nodeChild.HasChildren = false;
                    nodeChild.Expanded = false;
                    nodeChild.Tag = QUAVORIXNodes.Transaction;
                    nodeChild.ImageIndex = 3;
                }

                // Articles, Payments and Taxes headings are always added and expanded, even with a
                // count of 0.
                nodeChild = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Articles: {0}", tblArticles.RecordCount) }, node);
                nodeChild.HasChildren = true;
                nodeChild.Expanded = true;
                nodeChild.Tag = QUAVORIXNodes.Articles;
                nodeChild.ImageIndex = 2;

                for (int i = 0; i < this.vwArticles.RowCount; i++)
                {
                    DataRow articleRow = this.vwArticles.GetDataRow(i);
                    TreeListNode listNode = this.treeTransactionElements.AppendNode(new object[] { string.Format("{0} : {1}", SafeConvert.ToString(articleRow["article_id_lookup"]), SafeConvert.ToDecimal(articleRow["price"]).ToString("N", Trl.LocalFormat)) }, nodeChild);
                    listNode.Tag = QUAVORIXNodes.Articles;
                    // A delete operator takes precedence over a causal operator, so a row with
                    // both gets image 7.
                    if (SafeConvert.ToInt32(articleRow["delete_operator_id"]) > 0)
                        listNode.ImageIndex = 7;
                    else if (SafeConvert.ToInt32(articleRow["causal_operator_id"]) > 0)
                        listNode.ImageIndex = 8;
                    else
                        listNode.ImageIndex = 2;
                }
                // Discounts and Promotions appear only when their tables have rows, and they start
                // collapsed.
                if (tblDiscounts.RecordCount > 0)
                {
                    nodeChild = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Discounts: {0}", tblDiscounts.RecordCount) }, node);
                    nodeChild.HasChildren = true;
                    nodeChild.Expanded = false;
                    nodeChild.Tag = QUAVORIXNodes.Discounts;
                    nodeChild.ImageIndex = 4;

                    for (int i = 0; i < this.vwDiscounts.RowCount; i++)
                    {
                        DataRow discountRow = this.vwDiscounts.GetDataRow(i);
                        TreeListNode listNode = this.treeTransactionElements.AppendNode(new object[] { string.Format("{0} : {1}", SafeConvert.ToString(discountRow["discount_id_lookup"]), SafeConvert.ToDecimal(discountRow["amount"]).ToString("N", Trl.LocalFormat)) }, nodeChild);
                        listNode.Tag = QUAVORIXNodes.Discounts;
                        listNode.ImageIndex = 4;
                    }
                }
                if (tblPromotions.RecordCount > 0)
                {
                    nodeChild = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Promotions: {0}", tblPromotions.RecordCount) }, node);
                    nodeChild.HasChildren = true;
                    nodeChild.Expanded = false;
                    nodeChild.Tag = QUAVORIXNodes.Promotions;
                    nodeChild.ImageIndex = 5;
                    for (int i = 0; i < this.vwPromotions.RowCount; i++)
                    {
                        DataRow promotionRow = this.vwPromotions.GetDataRow(i);
                        TreeListNode listNode = this.treeTransactionElements.AppendNode(new object[] { string.Format("{0} : {1}", SafeConvert.ToString(promotionRow["promotion_id_lookup"]), SafeConvert.ToDecimal(promotionRow["amount"]).ToString("N", Trl.LocalFormat)) }, nodeChild);
                        listNode.Tag = QUAVORIXNodes.Promotions;
                        listNode.ImageIndex = 5;
                    }
                }

                nodeChild = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Payments: {0}", tblPayments.RecordCount) }, node);
                nodeChild.HasChildren = true;
                nodeChild.Expanded = true;
                nodeChild.Tag = QUAVORIXNodes.Payments;
                nodeChild.ImageIndex = 6;

                for (int i = 0; i < this.vwPayments.RowCount; i++)
                {
                    DataRow paymentRow = this.vwPayments.GetDataRow(i);
                    TreeListNode listNode = this.treeTransactionElements.AppendNode(new object[] { string.Format("{0} : {1}", SafeConvert.ToString(paymentRow["payment_id_lookup"]), SafeConvert.ToDecimal(paymentRow["amount"]).ToString("N", Trl.LocalFormat)) }, nodeChild);
                    listNode.Tag = QUAVORIXNodes.Payments;
                    listNode.ImageIndex = 6;
                }

                nodeChild = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Taxes: {0}", tblTaxes.RecordCount) }, node);
                nodeChild.HasChildren = true;
                nodeChild.Expanded = true;
                nodeChild.Tag = QUAVORIXNodes.Taxes;
                nodeChild.ImageIndex = 6;

                for (int i = 0; i < this.vwTaxes.RowCount; i++)
                {
                    DataRow taxRow = this.vwTaxes.GetDataRow(i);
                    decimal taxable = SafeConvert.ToDecimal(taxRow["taxable_amount"]);
                    // The shown tax is the computed share plus any manual amount. For example, a
                    // taxable 100 at 22 percent with a manual 0.50 gives 100 × 22 / 100 + 0.50 =
                    // 22.50, shown as 22.00% (100.00): 22.50 when Trl.LocalFormat uses two
                    // decimals.
                    decimal taxamount =
                        SafeConvert.ToDecimal(taxRow["taxable_amount"]) *
                        SafeConvert.ToDecimal(taxRow["tax_percent"]) / 100m +
                        SafeConvert.ToDecimal(taxRow["manual_tax_amount"]);
                    TreeListNode listNode = this.treeTransactionElements.AppendNode(
                        new object[] { string.Format(Trl.LocalFormat, "{0:N}% ({1:N}): {2:N}", SafeConvert.ToDecimal(taxRow["tax_percent"]), taxable, taxamount) },
                        nodeChild);
                    listNode.Tag = QUAVORIXNodes.Taxes;
                    listNode.ImageIndex = 6;
                }
            }
            catch (Exception ex) { Trace.LogException(ex); }
            this.treeTransactionElements.EndUnboundLoad();
        }

        /// <summary>
        /// Focusing a node selects the tab for that node's kind.
        /// </summary>
        private void treeList1_AfterFocusNode(object sender, NodeEventArgs e)
        {
            this.SwitchTab(e.Node);
        }

        private void SwitchTab(TreeListNode listNode)
        {
            // Articles, Discounts and Promotions nodes open the articles and discounts tab, and
            // Payments opens the payments tab. Transaction, customer and Taxes nodes fall to the
            // default header tab. A node whose Tag is not a QUAVORIXNodes value would fail the
            // cast.
            switch ((QUAVORIXNodes)listNode.Tag)
            {
                case QUAVORIXNodes.Articles:
                case QUAVORIXNodes.Discounts:
                case QUAVORIXNodes.Promotions:
                    this.tabControl.SelectedTabPage = this.tabArticlesDiscounts;
                    break;
                case QUAVORIXNodes.Payments:
                    this.tabControl.SelectedTabPage = this.tabPayments;
                    break;
                default:
                    this.tabControl.SelectedTabPage = this.tabHeaderPayments;
                    break;
            }
        }

        private void cbCardType_EditValueChanged(object sender, EventArgs e)
        {
            // The prepay combo is visible only while the card type value converts to 2.
            this.cbPrepayMode.Visible = SafeConvert.ToInt32(this.cbCardType.DbValue) == 2;
        }

        /// <summary>
        /// Turns the delete action into a reverse request for the till and always returns false, so
        /// the record itself is never deleted here. Undo first drops pending edits. A true result
        /// from the PM hook then stops everything before any check or message.
        /// </summary>
        private bool TransactionsForm_BeforeActionDelete()
        {
            this.dbController.Undo();
            if (Admin.PM.BeforeRequestStornoTransaction(dbController.SelectedRecords.GetRecord(0)))
                return false;
            DateTime bookkeepingDate = Convert.ToDateTime(this.dbController.SelectedRecords.GetRecord(0)["bookkeeping_date"]);
            // The age limit is measured from now. With TransactionDays of 30, a bookkeeping date
            // more than 30 days back is refused.
            if (DateTime.Now.AddDays(-Admin.SystemParameters.TransactionDays) > bookkeepingDate)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The transaction is older than the {0} days limit period", Admin.SystemParameters.TransactionDays), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The user confirms before the state checks below run, so a refusal for an already
            // deleted or reversed transaction comes after the Yes.
            if (QUAVORIXMessageBox.Show(Trl.T("Are you sure you want to enqueue a reverse request\nto the till?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            if (this.cbDeleteOperator.DbValue != DBNull.Value)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The transaction has already been deleted"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (this.vwStornoChildren != null && this.vwStornoChildren.RowCount > 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("This transaction was subject to a reverse. Reverse is no more possible"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (this.cbParentTillID.DbValue != DBNull.Value)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("This transaction is a reverse transaction. Reverse is no more possible"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (this.chkBalanceOnCard.Checked)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("It is impossible to reverse a transaction with a customer with balance on card"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (this.edTransNum.DbValue is DBNull)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("It is impossible to reverse a transaction without transaction num.\nClean and select the transaction again."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Any earlier reverse request for the same till, date and transaction number is
            // deleted first, so that only the new row remains.
            String sqlStringTransExecFunction = String.Format("DELETE FROM ad_till_execfunction WHERE till_id = {0} AND function_code = {1} AND function_date = {2} AND trans_num = {3}",
                Convert.ToInt32(this.cbTill.DbValue),
                (int)ExecFunctionCodeEnum.ReverseTransactionFromAdmin,
                SqlHelper.TO_DATE(Convert.ToDateTime(this.edDateFrom.DbValue).Date, false),
                SqlHelper.Quote(this.edTransNum.DbValue.ToString())
            );
            Components.Globals.Server.ExecuteSql(Components.Globals.DbAlias, sqlStringTransExecFunction);

            // The request row carries the current operator's ID as text in parameters and the From
            // date as function_date.
            DbData.DbDataRecord requestStornoRecord = new DbData.DbDataRecord("ad_till_execfunction");
            requestStornoRecord["ID"] = -1;
            requestStornoRecord["till_id"] = Convert.ToInt32(this.cbTill.DbValue);
            requestStornoRecord["function_code"] = (int)ExecFunctionCodeEnum.ReverseTransactionFromAdmin;
            requestStornoRecord["parameters"] = Components.Globals.Operator.ID.ToString();
            requestStornoRecord["function_date"] = Convert.ToDateTime(this.edDateFrom.DbValue);
            requestStornoRecord["trans_num"] = this.edTransNum.DbValue.ToString();
            Components.Globals.InsertRecord(ref requestStornoRecord, true);
            // Reversal details are reloaded so the form shows the queued request, and then the PM
            // after hook runs.
            GetReversalDetails(this.dbController.SelectedRecords);
            Admin.PM.AfterRequestStornoTransaction(dbController.SelectedRecords.GetRecord(0));
            return false;
        }

        private void vwArticles_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Display the "Price" instead of "Vat Exempt"
            if (e.Column.Name == "colVAT_EXEMPT" && e.ListSourceRowIndex >= 0)
            {
                // Negative ListSourceRowIndex values, which are not data rows, are skipped by the
                // check above. Rows with a non-zero VAT_PERCENT keep the column's default text.
                DbData.DbDataRecord record = this.grdArticles.DataSource.GetRecord(e.ListSourceRowIndex);
                if ((record != null) && (SafeConvert.ToDecimal(record["VAT_PERCENT"]) == 0))
                    e.DisplayText = SafeConvert.ToDecimal(record["PRICE"]).ToString(Trl.AmountFormatString);
            }
        }
    }
}
