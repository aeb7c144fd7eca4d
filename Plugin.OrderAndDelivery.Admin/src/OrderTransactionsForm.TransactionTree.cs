/*
 * Fills the form's tables section and address grid from the database or from an in-memory
 * Transaction, switches grids between editable and read-only, and builds a one-column tree that
 * summarizes the single selected order. The tree is built from values already loaded into the
 * form's editors, data tables and grid views, so UpdateTreeList shows current data only when it
 * runs after those are filled. InitTransactionTree adds the column the tree's node values are
 * written into. Each node carries a QUAVORIXNodes tag, and focusing a node makes SwitchTab select
 * the tab page mapped to that tag.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Data;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.OrderAndDelivery.Admin
{
    public partial class OrderTransactionsForm : FormBase
    {
        /// <summary>
        /// Assigns the tables details.
        /// </summary>
        /// <param name="trs"></param>
        /// <param name="trsRecord"></param>
        private void AssignTablesDetails(Transaction trs, DbDataRecord trsRecord)
        {
            // A database record wins: the in-memory Transaction is only read when no record is
            // passed, and nothing is assigned when both are absent.
            if (trsRecord != null)
            {
                // This is an inner join, so a transaction whose table hall number matches no hall
                // code yields no row; the hall id is selected so the hall lookup can be set by id
                // rather than code.
                var tableRecord = Globals.SelectRecord(
                    "SELECT h.id hall_id, tt.*, t.table_operator_id "
                    + "FROM transactions t "
                    + "JOIN trans_tables tt ON t.id = tt.transaction_id "
                    + "JOIN restaurant_halls h ON h.code = tt.hall_num "
                    + "WHERE transaction_id = " + trsRecord["ID"]);

                // Pushes the fetched columns into the controls hosted on the tables tab in one
                // step, instead of assigning each editor by hand as the branch below does.
                this.dbController.CopyToUnboundedControls(this.tabTables, tableRecord);

            }
            else if (trs?.Table != null)
            {
                // Hall and table are checked separately, so a missing one leaves its editor with
                // whatever value it already held.
                if (trs.Table.Hall != null)
                    this.cbHallNum.EditValue = trs.Table.Hall.ID;
                if (trs.Table.Table != null)
                    this.edTableNum.Text = trs.Table.Table.Code;
                this.edBillNum.Text = SafeConvert.ToString(trs.Table.Data.BillNum);
                this.edGuestsNum.Text = SafeConvert.ToString(trs.GuestsNum);
                // Two different operators are shown: the table's own OperatorID feeds the table
                // operator lookup, while the transaction's TableOperatorID feeds the owner lookup.
                this.scbTableOperator.EditValue = trs.Table.OperatorID;
                this.scbTableOwnerOperator.EditValue = trs.TableOperatorID;
                this.edTableOpening.DateTime = trs.Table.CreationTimestamp;
            }
        }

        /// <summary>
        /// Assigns the order addresses details.
        /// </summary>
        /// <param name="orderGuid"></param>
        private void AssignOrderAddressesDetails(string orderGuid, int ondCustomerAddressId)
        {
            // Fetches every address stored for the order, matched by its GUID, which is passed
            // through SqlHelper.Quote before being placed in the query text.
            var orderAddresses = Globals.SelectDataTable(
                "SELECT * FROM ond_order_addresses "
                + $"WHERE ond_guid = {SqlHelper.Quote(orderGuid)}");

            // Order contains at least one address.
            if (orderAddresses != null && orderAddresses.Rows.Count > 0)
            {
                foreach (var address in orderAddresses.Rows)
                {
                    // Rows are enumerated as plain objects, so anything that is not a DataRow is
                    // skipped rather than cast.
                    if (address is DataRow)
                    {
                        var dr = _addressesTable.NewRow();
                        // An address_type of 0 becomes Delivery and any other number becomes
                        // Billing; for example, a row with type 1 is listed as Billing.
                        dr["ADDRESS_TYPE"] = SafeConvert.ToInt32(
                            ((DataRow)address)["address_type"]) == 0
                            ? "Delivery" : "Billing";
                        AddAddressBase(dr, (DataRow)address);
                        _addressesTable.Rows.Add(dr);
                    }
                }
            }
            // No address associated to this particular order, try to find a default address associated to the customer.
            else if (ondCustomerAddressId > 0)
            {
                // Fallback used only when the order has no addresses of its own and a positive
                // customer address id was supplied; an id of 0 or less adds nothing.
                orderAddresses = Globals.SelectDataTable("SELECT * FROM ond_customer_addresses "
                    + $"WHERE id = {ondCustomerAddressId}");

                // Exactly one row must match; this address is always labelled Delivery, since the
                // customer table's type is not read.
                if (orderAddresses != null && orderAddresses.Rows.Count == 1)
                {
                    var dr = _addressesTable.NewRow();
                    dr["ADDRESS_TYPE"] = "Delivery";
                    AddAddressBase(dr, orderAddresses.Rows[0]);
                    _addressesTable.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Copies the eleven shared address fields from a source row with lower-case column names
        /// into an _addressesTable row with upper-case names. Both the order and customer address
        /// tables feed this, so both must expose all eleven source columns.
        /// </summary>
        private void AddAddressBase(DataRow row, DataRow address)
        {
            row["CUSTOMER_NAME"]= SafeConvert.ToString(address["customer_name"]);
            row["STREET"] = SafeConvert.ToString(address["street"]);
            row["ZIP_CODE"] = SafeConvert.ToString(address["zip_code"]);
            row["CITY"] = SafeConvert.ToString(address["city"]);
            row["STATE"] = SafeConvert.ToString(address["state"]);
            row["COUNTRY"] = SafeConvert.ToString(address["country"]);
            row["LANDMARK"] = SafeConvert.ToString(address["landmark"]);
            row["PHONE"] = SafeConvert.ToString(address["phone"]);
            row["OTHER_INFOS1"] = SafeConvert.ToString(address["other_infos1"]);
            row["OTHER_INFOS2"] = SafeConvert.ToString(address["other_infos2"]);
            row["OTHER_INFOS3"] = SafeConvert.ToString(address["other_infos3"]);
        }

        /// <summary>
        /// change mode between read an edit mode
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="enabled"></param>
        private static void EnableControls(Control owner, bool enabled)
        {
            // Only direct children are examined; the method recurses into tab pages, panels and
            // group controls, and changes nothing on other control types.
            foreach (Control c in owner.Controls)
            {
                if (c is DbGrid)
                {
                    var grid = (DbGrid)c;
                    grid.MainView.OptionsBehavior.Editable = enabled;
                    // An editable grid gets a new-item row at the bottom for adding records, while
                    // read-only mode removes that row.
                    grid.MainView.OptionsView.NewItemRowPosition = enabled
                        ? NewItemRowPosition.Bottom : NewItemRowPosition.None;
                }
                else if (c is XtraTabPage || c is PanelControl)
                {
                    EnableControls(c, enabled);
                }

                if (c is GroupControl)
                    EnableControls(c, enabled);
            }
        }

        private void InitTransactionTree()
        {
            // A single caption is defined, and the loop bound of 1 must match this array's length
            // or the indexing fails.
            string[] treeListColumns = { Trl.T("Type") };
            for (var i = 0; i < 1; i++)
            {
                this.treeTransactionElements.Columns.Add();
                this.treeTransactionElements.Columns[i].Caption = treeListColumns[i];
                this.treeTransactionElements.Columns[i].VisibleIndex = i;
                this.treeTransactionElements.Columns[i].OptionsColumn.AllowEdit = false;
                this.treeTransactionElements.Columns[i].OptionsColumn.ReadOnly = true;
            }
        }

        /// <summary>
        /// Update all elements in Transaction tree
        /// </summary>
        private void UpdateTreeList()
        {
            // The tree is emptied before the selection check, so selecting zero or several records
            // leaves it blank.
            this.treeTransactionElements.ClearNodes();
            if (this.dbController.SelectedRecords.RecordCount != 1)
                return;

            // Node additions are batched between BeginUnboundLoad and EndUnboundLoad; if an
            // exception occurs it is only logged, and the nodes added before it stay in the tree.
            this.treeTransactionElements.BeginUnboundLoad();
            try
            {
                //Order
                var orderNode = this.treeTransactionElements.AppendNode(
                    new object[] {
                        $"Order.Code {this.edCode.Text.SafeConvertToString()}, {this.edOrderDate.DateTime.SafeConvertToNullableDate():dd/MM/yyyy HH:mm:ss}"
                    }, null);
                orderNode.HasChildren = true;
                orderNode.Expanded = true;
                // Every node's Tag must be an QUAVORIXNodes value, because SwitchTab casts it
                // without a check.
                orderNode.Tag = QUAVORIXNodes.Order;
                orderNode.ImageIndex = 1;

                //Status
                if (this.cbStatus.DbValue != DBNull.Value)
                {
                    // Status, type and customer nodes are tagged as Order, so focusing them opens
                    // the header tab through SwitchTab's default case.
                    var node = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Status : {0}", cbStatus.Text) }, orderNode);
                    node.HasChildren = false;
                    node.Expanded = false;
                    node.Tag = QUAVORIXNodes.Order;
                    node.ImageIndex = 9;
                }

                // Type
                if (this.cbOrderType.DbValue != DBNull.Value && this.cbOrderType.EditValue.SafeConvertToInt32() != 0)
                {
                    // Reached only when an order type is set and its value is not 0.
                    var node = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Type : {0}", cbOrderType.Text) }, orderNode);
                    node.HasChildren = false;
                    node.Expanded = false;
                    node.Tag = QUAVORIXNodes.Order;
                    node.ImageIndex = 9;
                }

                //Customer
                if (this.cbCustomer.DbValue != DBNull.Value)
                {
                    // Uses the customer's description when present, otherwise the text typed into
                    // the editor.
                    var name = string.IsNullOrEmpty(cbCustomer.Description) ? cbCustomer.EditText : cbCustomer.Description;
                    var node = this.treeTransactionElements.AppendNode(new object[] { name }, orderNode);
                    node.HasChildren = false;
                    node.Expanded = false;
                    node.Tag = QUAVORIXNodes.Order;
                    node.ImageIndex = 3;
                }

                //Items
                var itemNode = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Articles: {0}", _itemsTransaction.Rows.Count) }, orderNode);
                itemNode.HasChildren = true;
                itemNode.Expanded = true;
                itemNode.Tag = QUAVORIXNodes.Transaction;
                itemNode.ImageIndex = 2;

                for (var i = 0; i < this.vwArticles.RowCount; i++)
                {
                    var row = this.vwArticles.GetDataRow(i);
                    // Each line shows the article and its total price in the "N" format with
                    // Trl.LocalFormat; for example, 1234.5 becomes 1,234.50 where that format uses
                    // comma grouping and two decimals.
                    var node = this.treeTransactionElements.AppendNode(
                        new[] {
                            $"{row["ARTICLE"]} : {SafeConvert.ToDecimal(row["TOTAL_PRICE"]).ToString("N", Trl.LocalFormat)}"
                        },
                        itemNode);
                    node.Tag = QUAVORIXNodes.Transaction;
                    // A positive DELETEOPERATOR marks the article with image 7 instead of 2; for
                    // example, a value of 5 gives 7, while 0 gives 2.
                    node.ImageIndex = SafeConvert.ToInt32(row["DELETEOPERATOR"]) > 0 ? 7 : 2;
                }

                // Transaction - Discounts
                if (this._discountsTable.Rows.Count > 0)
                {
                    // Discounts and promotions groups appear only when their tables have rows and
                    // start collapsed, whereas the payments and deposits groups are always added
                    // expanded, even when empty.
                    itemNode = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Discounts: {0}", _discountsTable.Rows.Count) }, orderNode);
                    itemNode.HasChildren = true;
                    itemNode.Expanded = false;
                    itemNode.Tag = QUAVORIXNodes.Transaction;
                    itemNode.ImageIndex = 4;
                    for (var i = 0; i < this.vwDiscounts.RowCount; i++)
                    {
                        var row = this.vwDiscounts.GetDataRow(i);
                        var node = this.treeTransactionElements.AppendNode(
                            new[] {
                                $"{row["discount"]} : {SafeConvert.ToDecimal(row["amount"]).ToString("N", Trl.LocalFormat)}"
                            },
                            itemNode);
                        node.Tag = QUAVORIXNodes.Transaction;
                        node.ImageIndex = 4;
                    }
                }

                // Transaction - Promotions
                if (this._promotionsTable.Rows.Count > 0)
                {
                    itemNode = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Promotions: {0}", _promotionsTable.Rows.Count) }, orderNode);
                    itemNode.HasChildren = true;
                    itemNode.Expanded = false;
                    itemNode.Tag = QUAVORIXNodes.Transaction;
                    itemNode.ImageIndex = 5;
                    for (var i = 0; i < this.vwPromotions.RowCount; i++)
                    {
                        var row = this.vwPromotions.GetDataRow(i);
                        var node = this.treeTransactionElements.AppendNode(
                            new[] {
                                $"{row["promotion"]} : {SafeConvert.ToDecimal(row["amount"]).ToString("N", Trl.LocalFormat)}"
                            },
                            itemNode);
                        node.Tag = QUAVORIXNodes.Transaction;
                        node.ImageIndex = 5;
                    }
                }

                //Transaction Payments
                itemNode = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Payments: {0}", _paymentsTable.Rows.Count) }, orderNode);
                itemNode.HasChildren = true;
                itemNode.Expanded = true;
                itemNode.Tag = QUAVORIXNodes.Payments;
                itemNode.ImageIndex = 6;
                for (var i = 0; i < this.vwPayments.RowCount; i++)
                {
                    var row = this.vwPayments.GetDataRow(i);
                    var node = this.treeTransactionElements.AppendNode(
                        new[] {
                            $"{row["payment"]} : {SafeConvert.ToDecimal(row["amount"]).ToString("N", Trl.LocalFormat)}"
                        },
                        itemNode);
                    node.Tag = QUAVORIXNodes.Payments;
                    node.ImageIndex = 6;
                }

                // Deposits reuse the Payments tag and image, so they also open the payments tab,
                // and their captions read the same payment and amount columns.
                itemNode = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Deposit: {0}", _depositsTable.Rows.Count) }, orderNode);
                itemNode.HasChildren = true;
                itemNode.Expanded = true;
                itemNode.Tag = QUAVORIXNodes.Payments;
                itemNode.ImageIndex = 6;
                for (var i = 0; i < this.vwDeposits.RowCount; i++)
                {
                    var row = this.vwDeposits.GetDataRow(i);
                    var node = this.treeTransactionElements.AppendNode(
                        new[] {
                            $"{row["payment"]} : {SafeConvert.ToDecimal(row["amount"]).ToString("N", Trl.LocalFormat)}"
                        },
                        itemNode);
                    node.Tag = QUAVORIXNodes.Payments;
                    node.ImageIndex = 6;
                }
                //Delivery
                if (this.edDeliveryDate.DbValue != DBNull.Value)
                {
                    // Added only when a delivery date is set; this is the sole node tagged
                    // Delivery.
                    var node = this.treeTransactionElements.AppendNode(new object[] { Trl.T("Delivery datetime {0}", edDeliveryDate.DateTime) }, orderNode);
                    node.HasChildren = false;
                    node.Expanded = false;
                    node.Tag = QUAVORIXNodes.Delivery;
                    node.ImageIndex = 10;
                }
            } catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            // Placed after the catch so the batched load is always ended, even after a logged
            // exception.
            this.treeTransactionElements.EndUnboundLoad();
        }

        private void treeList1_AfterFocusNode(object sender, NodeEventArgs e)
        {
            // Runs on every focus change, so both clicking and keyboard navigation in the tree
            // switch the visible tab.
            SwitchTab(e.Node);
        }

        private void SwitchTab(TreeListNode listNode)
        {
            // Transaction nodes open the articles and discounts tab, Delivery opens the delivery
            // tab, Payments opens the payments tab, and Order or any other value falls back to the
            // header tab.
            switch ((QUAVORIXNodes)listNode.Tag)
            {
                case QUAVORIXNodes.Transaction:
                    this.tabControl.SelectedTabPage = this.tabArticlesDiscounts;
                    break;
                case QUAVORIXNodes.Delivery:
                    this.tabControl.SelectedTabPage = this.tabDelivery;
                    break;
                case QUAVORIXNodes.Payments:
                    this.tabControl.SelectedTabPage = this.tabPayments;
                    break;
                default:
                    this.tabControl.SelectedTabPage = this.tabHeaderPayments;
                    break;
            }
        }
    }
}
