/*
 * Builds the extra search conditions for a transactions query from the form's filter controls, and
 * resets those controls between searches. The dbController events drive this:
 * dbController_AfterSetupControls adjusts label colors and tax visibility and then calls
 * dbController_ClearExtraControls, which puts the extra filters and detail fields back to their
 * defaults with today's date as the start date. dbController_CustomizeSearch later reads the same
 * controls and appends SQL fragments to sql.AdditionalConditions. Filter combos and check boxes
 * that are disabled are skipped by the search, so re-enabling them in the clear step matters. The
 * constructor sets the split layout, selects the header and payments tab and assigns the highlight
 * colors, then adjusts currency and tax display only when Globals.Operator is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Compression;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.SharedData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
  public partial class TransactionsForm : FormBase
  {

    /// <summary>
    /// Set back to false by dbController_ClearExtraControls, together with clearing the print
    /// availability image, so a cleared form starts without this permission.
    /// </summary>
    private bool printInvoicePermission;
    protected DbDateEdit edDateFrom;
    protected QUAVORIXLabelControl lblTransDate;
    protected DbDateEdit edDateTo;
    protected QUAVORIXLabelControl lblDateTo;
    protected QUAVORIXGridControl grdStornoChildren;
    protected GridView vwStornoChildren;
    private GridDateTimeEditor dateEditor;
    private GridComboBox linkTypeEditor;
    private bool stornoChildColumnPresent;
    /// <summary>
    /// Readonly, so it can only be set in the constructor, which gives it Gold (stornoParentColor
    /// gets Orange and deletedItemPresentColor Coral). That happens only outside design mode, so in
    /// the designer all three keep the default Color.Empty.
    /// </summary>
    private readonly System.Drawing.Color stornoChildColor;
    private bool stornoParentColumnPresent;
    private readonly System.Drawing.Color stornoParentColor;
    private bool deletedItemPresent;
    private readonly System.Drawing.Color deletedItemPresentColor;
    private System.Threading.Timer checkPrintDataTimer;
    private bool insideTimer;
    private bool oddImage;
    protected XtraTabControl tabControl;
    protected DbDateEdit edBookkeepingDate;
    protected QUAVORIXLabelControl lblBookkeepingDate;
    protected QUAVORIXLabelControl lblDeletedAt;
    protected DbDateEdit edDeleteTimestamp;
    protected QUAVORIXLabelControl lblDeleteOperator;
    protected DbCheckEdit chkOfflineTransaction;
    protected QUAVORIXLabelControl lblTotalAmountFrom;
    protected DbTextEdit edTotalAmountFrom;
    protected QUAVORIXLabelControl lblTransNum;
    protected DbTextEdit edTransNum;
    protected QUAVORIXLabelControl lblOperator;
    protected QUAVORIXLabelControl lblTill;
    protected QUAVORIXLabelControl lblShop;
    protected XtraTabPage tabHeaderPayments;
    protected XtraTabPage tabArticlesDiscounts;
    protected DbGrid grdArticles;
    protected GridView vwArticles;
    protected QUAVORIXLabelControl lblPricelevel;
    protected XtraTabPage tabCustomer;
    protected QUAVORIXLabelControl lblCardNum;
    protected DbSearchComboBox cbCustomer;
    protected DbComboBox cbCardType;
    protected DbTextEdit edCashAmount;
    protected DbTextEdit edVoucherAmount;
    protected DbTextEdit edBonusAmount;
    protected DbTextEdit edBonusLoad;
    protected DbTextEdit edVoucherLoad;
    protected DbTextEdit edCashLoad;
    protected DbTextEdit edBonusBalance;
    protected DbTextEdit edVoucherBalance;
    protected DbTextEdit edCashBalance;
    protected DbGrid grdDiscounts;
    protected GridView vwDiscounts;
    protected QUAVORIXLabelControl lblAmountsPaid;
    protected QUAVORIXLabelControl lblPrepayment;
    protected QUAVORIXLabelControl lblCash;
    protected QUAVORIXLabelControl lblVoucher;
    protected QUAVORIXLabelControl lblBonus;
    protected QUAVORIXLabelControl lblCardType;
    protected QUAVORIXLabelControl lblSubsidy;
    protected QUAVORIXLabelControl lblNumSubsidies;
    protected DbTextEdit edNumSubsidies;
    protected QUAVORIXLabelControl lblSubsidyAmount;
    protected DbTextEdit edSubsidyAmount;
    protected QUAVORIXLabelControl lblFixedShare;
    protected DbTextEdit edFixedShare;
    protected QUAVORIXLabelControl lblFiscalBill;
    protected DbTextEdit edFiscalBill;
    protected QUAVORIXLabelControl lblReceipt;
    protected DbTextEdit edReceipt;
    protected QUAVORIXLabelControl lblInvoice;
    protected XtraTabPage tabAdditionalInfo;
    protected DbTextEdit edBonusBalanceDelete;
    protected DbTextEdit edVoucherBalanceDelete;
    protected DbTextEdit edCashBalanceDelete;
    protected GroupControl gbDeleteBalances;
    protected DbTextEdit edCreditBalanceDelete;
    protected QUAVORIXLabelControl lblPrepayBalances;
    protected QUAVORIXLabelControl lblCreditBalance;
    protected DbTextEdit edCreditBalance;
    protected QUAVORIXLabelControl lblTransactionCausal;
    protected DbCheckEdit chkManualInput;
    protected DbCheckEdit chkBalanceOnCard;
    protected QUAVORIXLabelControl lblCostCenter;
    protected DbTextEdit edInvoice;
    protected QUAVORIXLabelControl lblCommentText;
    protected DbTextEdit edCommentText;
    protected XtraTabPage tabTables;
    protected QUAVORIXLabelControl lblHallNum;
    protected QUAVORIXLabelControl lblTableNum;
    protected DbTextEdit edTableNum;
    protected DbTextEdit edBillNum;
    protected QUAVORIXLabelControl lblBillNum;
    protected DbTextEdit edGuestsNum;
    protected QUAVORIXLabelControl lblGuestsNum;
    protected DbTextEdit edSplitNum;
    protected XtraTabPage tabStornoDetails;
    protected QUAVORIXLabelControl lblParentTransDate;
    protected DbDateEdit edParentTransDate;
    protected QUAVORIXLabelControl lblParentTill;
    protected DbSearchComboBox cbParentTillID;
    protected QUAVORIXLabelControl lblParentStornoInfo;
    protected QUAVORIXLabelControl lblChildStornoInfo;
    protected PictureBox pbParentHint;
    protected PictureBox pbChildHint;
    protected DbGrid grdPromotions;
    protected GridView vwPromotions;
    protected GroupControl pnlTransVoid;
    protected GroupControl pnlOriginalTransVoid;
    protected QUAVORIXLabelControl lblDeleteCreditBalance;
    protected QUAVORIXLabelControl lblDeletePrepaymentBalance;
    protected QUAVORIXLabelControl lblDeleteBonusBalance;
    protected QUAVORIXLabelControl lblDeleteVoucherBalance;
    protected QUAVORIXLabelControl lblDeleteCashBalance;
    protected QUAVORIXLabelControl lblOriginalOperator;
    protected DbSearchComboBox cbOriginalOperator;
    protected DbGrid grdPrintJob;
    protected GridView vwPrintJob;
    protected PictureBox pbPrintAvailable;
    protected ImageList imlPrintAvailable;
    protected QUAVORIXLabelControl lblStornoEnqueued;
    protected PictureBox pbStornoEnqueued;
    protected QUAVORIXLabelControl lblTotalAmountTo;
    protected DbTextEdit edTotalAmountTo;
    protected QUAVORIXLabelControl lblTotalAmount;
    protected DbSearchComboBox cbShop;
    protected DbSearchComboBox cbOperator;
    protected DbSearchComboBox cbDeleteOperator;
    protected DbSearchComboBox cbPricelevel;
    protected DbSearchComboBox cbTransactionCausal;
    protected DbSearchComboBox cbTill;
    protected DbSearchComboBox cbSubsidy;
    protected DbSearchComboBox cbCostCenter;
    protected DbSearchComboBox cbHallNum;
    protected DbTextEdit edAdditionlCardNum;
    protected QUAVORIXLabelControl lblAdditionalCardNum;
    private IContainer components;
    protected QUAVORIXLabelControl lblCurrency;
    protected DbFieldRepository frCurrency;
    protected DbTextEdit edService;
    protected QUAVORIXLabelControl lblService;
    protected QUAVORIXLabelControl lblTaxAmount;
    protected DbTextEdit edTaxAmount;
    protected DbGrid grdTaxes;
    protected GridView vwTaxes;
    protected internal XtraTabPage tabTaxes;
    protected BindingSource dbDataRecordBindingSource;
    protected BindingSource dbDataTableBindingSource;
    protected QUAVORIXTreeList treeTransactionElements;
    protected SplitContainerControl splitContainerControl1;
    protected ImageCollection imcTreeList;
    protected GroupControl pnlTransArticles;
    protected GroupControl pnlTransDiscounts;
    protected GroupControl pnlTransPromotions;
    protected GroupControl groupControl2;
    protected GroupControl groupControl1;
    protected GroupControl pnlTime;
    protected QUAVORIXLabelControl lblSplitNum;
    protected GroupControl groupControl3;
    protected GroupControl pnlCustomer;
    protected GroupControl pnlPrepayment;
    protected GroupControl pnlSubsidy;
    protected GroupControl pnlFiscalData;
    protected GroupControl pnlTable;
    protected GroupControl grpAdditionalFilters;
    protected DbComboBox cbFilterDeleted;
    protected QUAVORIXLabelControl lblFilterDeleted;
    protected QUAVORIXLabelControl lblFiscalData;
    protected DbComboBox cbFilterReversals;
    protected QUAVORIXLabelControl lblFilterReversals;
    protected GroupControl pnlTaxes;
    protected XtraTabPage tabPayments;
    protected GroupControl pnlPayments;
    protected DbGrid grdPayments;
    protected GridView vwPayments;
    protected PanelControl pnlBackMain;
    protected PanelControl pnlBackPayments;
    protected PanelControl pnlBackArticles;
    protected PanelControl pnlBackCustomerInfo;
    protected PanelControl pnlBackTable;
    protected PanelControl pnlBackAdditionalInfos;
    protected PanelControl pnlBackReversal;
    protected PanelControl pnlBackTaxes;
    protected DbCheckEdit dbCheckEditTransDiscount;
    protected DbCheckEdit dbCheckEditTransNegativePayment;
    protected DbCheckEdit dbCheckEditTransPromotion;
    protected DbDateEdit edTableOpening;
    protected QUAVORIXLabelControl lblTableOpening;
    protected QUAVORIXLabelControl lblTableOperator;
    protected DbSearchComboBox scbTableOperator;
    protected QUAVORIXLabelControl lblTableOwnerOperator;
    protected DbSearchComboBox scbTableOwnerOperator;
    protected DbComboBox cbFilterArticleCausal;
    protected QUAVORIXLabelControl lblFilterArticleCausal;
    protected DbComboBox cbPrepayMode;
    protected StatusBar statusBar;

    public TransactionsForm()
    {
      // Must run first, because every control used in the rest of the constructor is created here.
      InitializeComponent();
      // Reads the form size left by InitializeComponent, so the split direction matches the
      // designed shape of the form.
      this.UpdateOrientation();
      this.InitTransactionTree();
      this.MouseWheel += new MouseEventHandler(this.TransactionsForm_MouseWheel);
      // In the designer the rest of the setup is skipped, including the readonly color assignments
      // and the tab selection.
      if (this.DesignMode)
        return;
      // Each new form starts on the header and payments tab, whatever page was selected in the
      // designer.
      this.tabControl.SelectedTabPage = this.tabHeaderPayments;
      this.stornoChildColor = System.Drawing.Color.Gold;
      this.stornoParentColor = System.Drawing.Color.Orange;
      this.deletedItemPresentColor = System.Drawing.Color.Coral;
      // Without an operator the currency label and the tax tab keep their designer state.
      if (Globals.Operator == null)
        return;
      this.lblCurrency.Visible = Admin.MultiCountry;
      // When taxes are enabled the constructor ends here and the tax tab stays as designed; only
      // with taxes off is it hidden.
      if (Admin.AddTaxes)
        return;
      this.tabTaxes.PageVisible = false;
    }

    /// <summary>
    /// Lays the two halves of the detail area side by side on a wide form, one above the other on
    /// a tall one.
    /// </summary>
    private void UpdateOrientation() => this.splitContainerControl1.Horizontal = this.Width >= this.Height;

    /// <summary>
    /// Any wheel turn over the form moves focus to the currently selected tab page, away from
    /// whichever editor held it.
    /// </summary>
    private void TransactionsForm_MouseWheel(object sender, MouseEventArgs e) => this.tabControl.SelectedTabPage.Focus();

    /// <summary>
    /// Standard dispose pattern: the designer's component container is released only on explicit
    /// disposal, and the base form is disposed in both cases.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Resets the extra search and detail controls to their defaults. The start date becomes today
    /// at midnight with no end date, which dbController_CustomizeSearch turns into a one-day range.
    /// Storno hints, the enqueued indicator and the print state are hidden or cleared. The filter
    /// combos are re-enabled and set to their first entry, and the three check boxes are unchecked.
    /// dbController_CustomizeSearch ignores disabled filters, so this re-enabling is what makes
    /// them take part in the next search.
    /// </summary>
    private void dbController_ClearExtraControls()
    {
      this.lblCurrency.Text = "";
      // The controller clears the unbound controls on the customer tab. The named controls below
      // are reset one by one.
      this.dbController.ClearUnboundedControls(tabCustomer);
      this.edDateTo.DbValue = null;
      this.edDateFrom.DbValue = DateTime.Now.Date;
      this.cbCustomer.DbValue = null;
      this.cbSubsidy.DbValue = null;
      this.cbCostCenter.DbValue = null;
      this.cbHallNum.DbValue = null;
      this.edTableNum.DbValue = null;
      this.edBillNum.DbValue = null;
      this.edGuestsNum.DbValue = null;
      this.scbTableOperator.DbValue = DBNull.Value;
      this.edTableOpening.DbValue = DBNull.Value;
      this.scbTableOwnerOperator.DbValue = DBNull.Value;
      this.edParentTransDate.DbValue = null;
      this.cbParentTillID.DbValue = null;
      this.edTotalAmountTo.DbValue = null;
      this.edNumSubsidies.DbValue = null;
      this.edSubsidyAmount.DbValue = null;
      this.edFixedShare.DbValue = null;
      this.edBookkeepingDate.DbValue = null;
      this.pbParentHint.Visible = false;
      this.pbChildHint.Visible = false;
      this.lblParentStornoInfo.Visible = false;
      this.lblChildStornoInfo.Visible = false;
      this.pbStornoEnqueued.Visible = false;
      this.lblStornoEnqueued.Visible = false;
      // The permission flag and its indicator image are dropped together, so no print state from
      // the previous record remains.
      this.printInvoicePermission = false;
      this.pbPrintAvailable.Image = null;
      // Each filter combo is enabled before its index is reset, because the search reads a filter
      // only while its combo is enabled.
      this.cbFilterDeleted.Enabled = true;
      this.cbFilterDeleted.SelectedIndex = 0;
      this.cbFilterReversals.Enabled = true;
      this.cbFilterReversals.SelectedIndex = 0;
      this.cbFilterArticleCausal.Enabled = true;
      this.cbFilterArticleCausal.SelectedIndex = 0;
      this.cbPrepayMode.SelectedIndex = 0;
      this.dbCheckEditTransDiscount.Checked = false;
      this.dbCheckEditTransPromotion.Checked = false;
      this.dbCheckEditTransNegativePayment.Checked = false;
      this.edService.DbValue = null;
      // The storno children grid is unbound and the transaction tree is emptied, so no rows from
      // the last record remain visible.
      this.grdStornoChildren.DataSource = null;
      this.treeTransactionElements.ClearNodes();
      EnableControls(tabControl, true);
    }

    /// <summary>
    /// Appends SQL conditions to sql.AdditionalConditions, one per filled filter control. Almost
    /// every fragment starts with AND, so the text adds to whatever condition the controller
    /// already holds. The fragments refer to the aliases t, tc, ts and tt, which the query they are
    /// joined to has to provide.
    /// </summary>
    private void dbController_CustomizeSearch(SqlParser sql)
    {
      DateTime dateTo = this.edDateTo.DateTime;
      DateTime dateFrom = this.edDateFrom.DateTime;
      // When no shop is chosen, the literal token !!ShopsFilter is added in place of a shop
      // condition. Unlike the other fragments it has no leading AND.
      if (cbShop.DbValue == DBNull.Value)
        sql.AdditionalConditions += " !!ShopsFilter ";
      // A year above 1 counts as a set date, because DateTime.MinValue, the default, has year 1.
      // Both date bounds are inclusive.
      if (dateTo.Year > 1)
        sql.AdditionalConditions = sql.AdditionalConditions + " AND t.trans_date <= " + SqlHelper.TO_DATE(dateTo, false) + " ";
      if (dateFrom.Year > 1)
      {
        sql.AdditionalConditions = sql.AdditionalConditions + " AND t.trans_date >= " + SqlHelper.TO_DATE(dateFrom, false) + " ";
        // A start date exactly at midnight with no end date limits the search to one day. A start
        // at midnight of day D gives D <= trans_date <= D plus one day, both inclusive, so a
        // transaction stamped at the next midnight also matches. A start with a time part and no
        // end date stays open-ended.
        if (dateFrom == dateFrom.Date && dateTo.Year == 1)
          sql.AdditionalConditions = sql.AdditionalConditions + " AND t.trans_date <= " + SqlHelper.TO_DATE(dateFrom.AddDays(1.0), false) + " ";
      }
      // Amount filter. From alone means an exact amount. With To set, From defaults to
      // Decimal.MinValue, which means no lower bound. Examples: From 3 and To 8 give total_amount
      // <= 8 AND >= 3. To 8 alone gives <= 8. From 10 and To 5 clear To and search total_amount =
      // 10.
      if (this.edTotalAmountTo.DbValue != DBNull.Value)
      {
        Decimal amountFrom = Decimal.MinValue;
        if (this.edTotalAmountFrom.DbValue != DBNull.Value)
          amountFrom = Convert.ToDecimal(this.edTotalAmountFrom.DbValue);
        Decimal amountTo = Convert.ToDecimal(this.edTotalAmountTo.DbValue);
        if (amountTo < amountFrom)
        {
          // This branch is reached only when From is set, because no decimal is below
          // Decimal.MinValue. The To field is emptied on screen, and From is used as an exact
          // match.
          this.edTotalAmountTo.DbValue = null;
          sql.AdditionalConditions = sql.AdditionalConditions + " AND t.total_amount = " + SqlHelper.TO_NUMBER(Convert.ToDecimal(this.edTotalAmountFrom.DbValue)) + " ";
        }
        else
        {
          sql.AdditionalConditions = sql.AdditionalConditions + " AND t.total_amount <= " + SqlHelper.TO_NUMBER(amountTo) + " ";
          if (amountFrom > Decimal.MinValue)
            sql.AdditionalConditions = sql.AdditionalConditions + " AND t.total_amount >= " + SqlHelper.TO_NUMBER(amountFrom) + " ";
        }
      }
      else if (this.edTotalAmountFrom.DbValue != DBNull.Value)
        sql.AdditionalConditions = sql.AdditionalConditions + " AND t.total_amount = " + SqlHelper.TO_NUMBER(Convert.ToDecimal(this.edTotalAmountFrom.DbValue)) + " ";
      // The card number is matched as a substring of the typed edit text, so a partial number
      // finds every card number that contains it.
      if (this.cbCustomer.EditText != "")
        sql.AdditionalConditions = sql.AdditionalConditions + " AND t.card_num LIKE " + SqlHelper.Quote("%" + this.cbCustomer.EditText + "%") + " ";
      // Matches the first non-null of tc.cost_center_id and tc.cust_cost_center_id against the
      // chosen cost center.
      if (this.cbCostCenter.DbValue != DBNull.Value)
        sql.AdditionalConditions += string.Format(" AND COALESCE(tc.cost_center_id, tc.cust_cost_center_id) = {0} ", this.cbCostCenter.DbValue);
      // The additional card number is also matched as a substring.
      if (this.edAdditionlCardNum.DbValue != DBNull.Value)
        sql.AdditionalConditions = sql.AdditionalConditions + " AND tc.additional_card_num LIKE " + SqlHelper.Quote("%" + this.edAdditionlCardNum.DbValue?.ToString() + "%") + " ";
      if (this.cbSubsidy.DbValue != DBNull.Value)
        sql.AdditionalConditions += string.Format(" AND ts.subsidy_id = {0} ", this.cbSubsidy.DbValue);
      // The combo's value is a restaurant_halls id, while tt.hall_num is compared to that hall's
      // code, so the id is mapped through a subquery.
      if (this.cbHallNum.DbValue != DBNull.Value)
        sql.AdditionalConditions += string.Format(" AND tt.hall_num = (SELECT code FROM restaurant_halls WHERE id = {0}) ", this.cbHallNum.DbValue);
      // The table number is quoted as text. The bill number below goes in unquoted, exactly as the
      // editor holds it.
      if (this.edTableNum.DbValue != DBNull.Value)
        sql.AdditionalConditions = sql.AdditionalConditions + " AND tt.table_num=" + SqlHelper.Quote(this.edTableNum.DbValue.ToString()) + " ";
      if (this.edBillNum.DbValue != DBNull.Value)
        sql.AdditionalConditions += string.Format(" AND tt.bill_num = {0} ", this.edBillNum.DbValue);
      // Deleted filter, applied only to an enabled combo with an int value. 1 keeps transactions
      // with a delete operator, and 2 keeps those without one. 3 keeps transactions that have no
      // delete operator themselves but have at least one deleted article outside a menu, or a
      // deleted menu, and that have no link of type 1 in either direction. Any other value adds
      // nothing.
      if (this.cbFilterDeleted.Enabled && this.cbFilterDeleted.DbValue is int)
      {
        int dbValue = (int) this.cbFilterDeleted.DbValue;
        if (dbValue == 1)
          sql.AdditionalConditions += " AND t.delete_operator_id IS NOT NULL ";
        else if (dbValue == 2)
          sql.AdditionalConditions += " AND t.delete_operator_id IS NULL ";
        else if (dbValue == 3)
          sql.AdditionalConditions += " AND ((SELECT COUNT(*) FROM trans_articles ta WHERE ta.transaction_id = t.id AND ta.delete_operator_id IS NOT NULL AND ta.menu_id IS NULL AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id AND link_type = 1) AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id AND link_type = 1) AND t.delete_operator_id IS NULL) <> 0 OR (SELECT COUNT(*) FROM trans_menus tm WHERE tm.transaction_id = t.id AND tm.delete_operator_id IS NOT NULL AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id AND link_type=1) AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id AND link_type=1) AND t.delete_operator_id IS NULL) <> 0) ";
      }
      // Reversal filter on transaction_links. A link points at a transaction through
      // transaction_id, or through parent_trans_date with parent_till_id. 1 requires a type 1 link
      // by transaction_id. 2 requires a link of another type by transaction_id, or none at all. 3
      // and 4 are the same two tests on the parent columns. 5 is 1 or 3, and 6 is both 2 and 4.
      // The switch matches boxed ints only, so any other value adds nothing.
      if (this.cbFilterReversals.Enabled)
      {
        switch (this.cbFilterReversals.DbValue)
        {
          case 1:
            sql.AdditionalConditions += " AND EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id AND link_type = 1) ";
            break;
          case 2:
            sql.AdditionalConditions += " AND (EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id AND link_type != 1) OR NOT EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id) ) ";
            break;
          case 3:
            sql.AdditionalConditions += "AND EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id AND link_type = 1) ";
            break;
          case 4:
            sql.AdditionalConditions += "AND (EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id AND link_type != 1) OR NOT EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id) )";
            break;
          case 5:
            sql.AdditionalConditions += " AND (EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id AND link_type = 1) OR EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id AND link_type = 1))";
            break;
          case 6:
            sql.AdditionalConditions += " AND (EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id AND link_type != 1) OR NOT EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id) ) AND (EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id AND link_type != 1) OR NOT EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id))";
            break;
        }
      }
      // Article causal filter. 1 and 2 require an article whose causal has causal_type 1 or 2
      // respectively. 3 requires any article with a causal set.
      if (this.cbFilterArticleCausal.Enabled && this.cbFilterArticleCausal.DbValue is int)
      {
        switch ((int) this.cbFilterArticleCausal.DbValue)
        {
          case 1:
            sql.AdditionalConditions += " AND EXISTS (SELECT NULL FROM trans_articles ta INNER JOIN article_causals ac ON ac.id = ta.causal_id WHERE ta.transaction_id = t.id AND ac.causal_type = 1)";
            break;
          case 2:
            sql.AdditionalConditions += " AND EXISTS (SELECT NULL FROM trans_articles ta INNER JOIN article_causals ac ON ac.id = ta.causal_id WHERE ta.transaction_id = t.id AND ac.causal_type = 2)";
            break;
          case 3:
            sql.AdditionalConditions += " AND EXISTS (SELECT NULL FROM trans_articles ta WHERE ta.transaction_id = t.id AND ta.causal_id IS NOT NULL)";
            break;
        }
      }
      Trace.Trc("Add 'sql.AdditionalConditions' for DISCOUNTED and/or PROMOTED transactions and transactions with NEGATIVE value payments");
      // Each check box counts only while it is both enabled and checked.
      bool withDiscount = this.dbCheckEditTransDiscount.Enabled && this.dbCheckEditTransDiscount.Checked;
      bool withPromotion = this.dbCheckEditTransPromotion.Enabled && this.dbCheckEditTransPromotion.Checked;
      bool withNegativeTotal = this.dbCheckEditTransNegativePayment.Enabled && this.dbCheckEditTransNegativePayment.Checked;
      bool groupHasTerm = false;
      // With none of the three selected the method ends here, so no empty parentheses are added.
      if (!(withDiscount | withPromotion | withNegativeTotal))
        return;
      // The selected terms are combined with OR inside one parenthesized group. They widen each
      // other but still narrow the overall search. groupHasTerm places OR only between terms. For
      // example, discount plus negative total gives AND ( EXISTS discounts OR t.total_amount < 0
      // ).
      sql.AdditionalConditions += " AND (";
      if (withDiscount)
      {
        sql.AdditionalConditions += " EXISTS (SELECT NULL FROM trans_discounts WHERE transaction_id = t.id) ";
        groupHasTerm = true;
      }
      if (withPromotion)
      {
        sql.AdditionalConditions = sql.AdditionalConditions + (groupHasTerm ? " OR " : "") + " EXISTS (SELECT NULL FROM trans_promotions WHERE transaction_id = t.id) ";
        groupHasTerm = true;
      }
      if (withNegativeTotal)
        sql.AdditionalConditions = sql.AdditionalConditions + (groupHasTerm ? " OR " : "") + " t.total_amount < 0 ";
      sql.AdditionalConditions += " ) ";
    }

    /// <summary>
    /// Runs once the controller has set up the controls. The two date labels take the color of the
    /// transaction number label, and the tax amount editor is shown only when taxes are enabled.
    /// </summary>
    private void dbController_AfterSetupControls()
    {
      this.lblDateTo.ForeColor = this.lblTransNum.ForeColor;
      this.lblTransDate.ForeColor = this.lblTransNum.ForeColor;
      this.edTaxAmount.Visible = Admin.AddTaxes;
      // Clearing comes last, so the form opens with today's date as the start filter and every
      // extra filter enabled and at its default.
      this.dbController_ClearExtraControls();
    }
  }
}
