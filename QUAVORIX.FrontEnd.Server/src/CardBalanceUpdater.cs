/*
 * Recomputes card customers' credit and prepayment balances by replaying their card transactions
 * in date order, rewriting the running balances stored per transaction and then the totals on the
 * customer row. GetRecalcCustomersList selects the customers to process with their current
 * balances. CalculateCardBalance is then called per customer: it can start from a consolidated
 * balance snapshot found by GetConsolidatedBalance, and it finishes through UpdateCustomer.
 * Deleted transactions are replayed as reversals at their deletion time, and gaps in the operation
 * number sequence are reported as holes on the customer. The static emulate flag, set by each
 * CalculateCardBalance call, suppresses the database writes in both methods.
 */
using System;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Data;
using System.Text;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Server
{
  [Serializable]
  public class CardBalanceUpdater
  {
    /// <summary>
    /// Shared by every instance. Each CalculateCardBalance call overwrites it and UpdateCustomer
    /// reads it, so it holds the emulateOnly value of the most recent call. When true, UPDATE
    /// statements are built and traced but not executed. It starts as false.
    /// </summary>
    protected static bool emulate;

    /// <summary>
    /// One row of consolidated_cust_balances, filled by SelectRecord through the DbField column
    /// names. It is a snapshot of a customer's four balances at BalanceTimestamp, which
    /// CalculateCardBalance uses as its starting point.
    /// </summary>
    public class DbConsolidatedBalance : LocalDBClassBase
    {
      [DbField("balance_timestamp")]
      public DateTime BalanceTimestamp;
      [DbField("customer_id")]
      public int CustomerId; // ID in customers table
      [DbField("prepay_balance_cash")]
      public decimal PrepayBalanceCash;
      [DbField("prepay_balance_voucher")]
      public decimal PrepayBalanceVoucher;
      [DbField("prepay_balance_bonus")]
      public decimal PrepayBalanceBonus;
      [DbField("credit_balance")]
      public decimal CreditBalance;
    }

    /// <summary>
    /// Operation number of one replayed row, kept with its transaction ID and date so that
    /// CalculateCardBalance can sort the numbers and report gaps. Live rows supply operation_num
    /// and deleted rows supply operation_num_delete.
    /// </summary>
    public struct transactionWithOperationNum
    {
      public int TransID;
      public DateTime TransDate;
      public int OperationNum;
    }

    /// <summary>
    /// Returns one RecalcCustomer per matching customers row, with its current balances as the Old
    /// values. Returns null when DB is null or dbAlias is empty. DB is only checked, never used:
    /// the query runs on its own connection for dbAlias, which the finally block closes even when
    /// reading fails.
    /// </summary>
    public virtual List<RecalcCustomer> GetRecalcCustomersList(DbAccess DB, string dbAlias, CalcBalanceTransactionTypes transType, string visibilityCriteria, string cardNum)
    {
      if (DB == null || string.IsNullOrEmpty(dbAlias))
      {
        return null;
      }

      GenericDbConnection dbConn = null;
      GenericDataReader dr = null;

      try
      {
        dbConn = new GenericDbConnection(dbAlias);
        dbConn.Open();
        GenericDbCommand cmd = dbConn.CreateCommand();
        string cmdText = "SELECT card_num, description, visibility_criteria_id, prepay_balance_cash, prepay_balance_voucher, " +
                         "prepay_balance_bonus, credit_balance FROM customers ";
        // A non-empty cardNum selects that card alone and skips the card type, visibility and card
        // number filters below.
        if (cardNum != "")
        {
          cmdText += "WHERE card_num=" + SqlHelper.Quote(cardNum);
        }
        else
        {
          // Credit and prepayment runs keep the customer types that include that kind of balance,
          // both mixed types included. Any other run takes every type except Identification.
          if (transType == CalcBalanceTransactionTypes.Credit)
          {
            cmdText += string.Format(" WHERE card_type IN ({0},{1},{2})", (int)DbCustomer.Types.Credit, (int)DbCustomer.Types.PrepaymentAndCredit, (int)DbCustomer.Types.CreditAndPrepayment);
          }
          else if (transType == CalcBalanceTransactionTypes.Prepayment)
          {
            cmdText += string.Format(" WHERE card_type IN ({0},{1},{2})", (int)DbCustomer.Types.Prepayment, (int)DbCustomer.Types.PrepaymentAndCredit, (int)DbCustomer.Types.CreditAndPrepayment);
          }
          else
          {
            cmdText += " WHERE card_type <> " + ((int)DbCustomer.Types.Identification).ToString();
          }

          // visibilityCriteria is used as a format string whose {0} receives the prefix
          // "customers.". It is appended right after the card type condition, so it must bring its
          // own leading AND or OR, and any literal braces in it are read as format items.
          if (visibilityCriteria != "")
          {
            cmdText += string.Format(visibilityCriteria, "customers.");
          }

          // Cards whose number is null or contains ? or * are left out, and the rest come back
          // ordered by card number.
          cmdText += " AND card_num IS NOT NULL " +
                     " AND card_num NOT LIKE '%?%' " +
                     " AND card_num NOT LIKE '%*%' " +
                     " ORDER BY card_num";
        }

        List<RecalcCustomer> recalcCustomers = new List<RecalcCustomer>();

        cmd.CommandText = cmdText;
        dr = cmd.ExecuteReader();
        while (dr.Read())
        {
          // Only the card, description, visibility and Old balance fields are set here; the New
          // balances and the holes are left at their defaults for CalculateCardBalance.
          RecalcCustomer recalcCustomer = default(RecalcCustomer);
          recalcCustomer.CardNum = dr["card_num"].ToString();
          recalcCustomer.Description = dr["description"].ToString();

          // Convert.ToInt32 and Convert.ToDecimal throw on a DBNull column, so one customer with a
          // null visibility ID or balance ends the whole listing with an exception.
          recalcCustomer.VisibilityCriteriaID = Convert.ToInt32(dr["visibility_criteria_id"]);
          recalcCustomer.OldPrepayBalanceCash = Convert.ToDecimal(dr["prepay_balance_cash"]);
          recalcCustomer.OldPrepayBalanceVoucher = Convert.ToDecimal(dr["prepay_balance_voucher"]);
          recalcCustomer.OldPrepayBalanceBonus = Convert.ToDecimal(dr["prepay_balance_bonus"]);
          recalcCustomer.OldCreditBalance = Convert.ToDecimal(dr["credit_balance"]);
          recalcCustomers.Add(recalcCustomer);
        }
        // Setting dr to null after closing it keeps the finally block from closing it a second
        // time.
        dr.Close(); dr = null;
        return recalcCustomers;
      }
      finally
      {
        if (dr != null) { dr.Close(); }
        if (dbConn != null) { dbConn.Close(); }
      }
    }

    /// <summary>
    /// Replays the customer's transactions from startDate on, rewrites each stored running balance
    /// that differs, updates the customer totals, and returns customer with its New balances and
    /// any operation number holes. When DB is null or dbAlias is empty, customer is returned
    /// unchanged. emulateOnly is stored in the static emulate flag, which also governs
    /// UpdateCustomer. Reads run on a private connection, and writes go through DB.ExecuteNonQuery.
    /// </summary>
    public virtual RecalcCustomer CalculateCardBalance(DbAccess DB, string dbAlias, DateTime startDate,
                                                       CalcBalanceTransactionTypes transType,
                                                       RecalcCustomer customer, bool emulateOnly)
    {
      if (DB == null || string.IsNullOrEmpty(dbAlias))
      {
        return customer;
      }

      Trace.Log("* Recalc.balance for customer {0} {1} started {2}*", customer.CardNum, customer.Description, (emulateOnly ? "(emulation only) " : ""));
      emulate = emulateOnly;

      GenericDbConnection dbConn = null;
      // Running totals. creditBalance starts at zero unless a snapshot seeds it; the three
      // prepayment totals are seeded from the first replayed row.
      decimal creditBalance = 0.0m;
      decimal prepayBalanceCash = 0.0m, prepayBalanceVoucher = 0.0m, prepayBalanceBonus = 0.0m;

      // first stays true only when no row at all is replayed. That later decides whether the
      // customer is updated and how the New balances are filled.
      bool first = true;
      List<transactionWithOperationNum> transactionsWithOperationNum = new List<transactionWithOperationNum>();
      try
      {
        dbConn = new GenericDbConnection(dbAlias);
        dbConn.Open();
        GenericDbCommand cmd = dbConn.CreateCommand();
        // The snapshot is looked up with the caller's startDate, on the same command that is later
        // reused for the transaction query.
        DbConsolidatedBalance dbConsolidatedBalance = GetConsolidatedBalance(cmd, startDate, customer.CardNum);
        if (dbConsolidatedBalance != null)
        {
          Trace.Log($"Found a consolidated balance in date {dbConsolidatedBalance.BalanceTimestamp} for card num {customer.CardNum}");
          // A snapshot later than startDate moves the start to midnight of the day after the
          // snapshot's date. For example, a snapshot taken on day D at 18:00 gives a start at day
          // D+1, 00:00, so transactions booked on day D are not read again. A snapshot exactly at
          // startDate leaves the start unchanged.
          if (dbConsolidatedBalance.BalanceTimestamp > DateTime.MinValue && startDate < dbConsolidatedBalance.BalanceTimestamp)
          {
            startDate = dbConsolidatedBalance.BalanceTimestamp.Date.AddDays(1);
          }
        }

        //  build the WHERE criteria
        string whereCriteria = "";
        // DateTime.MinValue means no lower bound on bookkeeping_date.
        if (startDate > DateTime.MinValue)
        {
          whereCriteria += string.Format(" AND t.bookkeeping_date >= {0} ", SqlHelper.TO_DATE(startDate));
          Trace.Log("Start date {0}", startDate);
        }
        whereCriteria += string.Format(" AND t.card_num = {0} ", SqlHelper.Quote(customer.CardNum));
        // These are the card_type codes stored in trans_cards: a credit run reads only code 1, and
        // every other run reads codes 1 and 2.
        if (transType == CalcBalanceTransactionTypes.Credit)
        {
          whereCriteria += " AND tc.card_type = 1 ";
        }
        else
        {
          whereCriteria += " AND tc.card_type IN (1, 2) ";
        }
        // The first half returns every live row as booked, with deleted set to 0. The second half
        // returns each deleted transaction again, with deleted set to 1, dated by delete_timestamp
        // and carrying the _delete balance columns, so a deletion is replayed as a reversal at the
        // time it happened. Both halves share whereCriteria, so a deleted row is still selected by
        // its bookkeeping_date. UNION keeps both copies because their deleted values differ.
        string cmdText = @"
          SELECT
            t.id trans_id,
            0 deleted,
            t.trans_date trans_date,
            t.trans_num trans_num,
            t.card_num card_num,
            tc.card_type card_type,
            tc.balance_on_card,
            tc.credit_balance credit_balance,
            tc.cash_balance cash_balance,
            tc.voucher_balance voucher_balance,
            tc.bonus_balance bonus_balance,
            tc.cash_amount cash_amount,
            tc.voucher_amount voucher_amount,
            tc.bonus_amount bonus_amount,
            tc.cash_load cash_load,
            tc.voucher_load voucher_load,
            tc.bonus_load bonus_load,
            tc.operation_num operation_num,
            tc.operation_num_delete operation_num_delete
          FROM
            transactions t
            INNER JOIN trans_cards tc ON tc.transaction_id = t.id
          WHERE
            1 = 1 " + whereCriteria + @"

          UNION

          SELECT
            t.id trans_id,
            1 deleted,
            t.delete_timestamp trans_date,
            t.trans_num trans_num,
            t.card_num card_num,
            tc.card_type card_type,
            tc.balance_on_card,
            tc.credit_balance_delete credit_balance,
            tc.cash_balance_delete cash_balance,
            tc.voucher_balance_delete voucher_balance,
            tc.bonus_balance_delete bonus_balance,
            tc.cash_amount cash_amount,
            tc.voucher_amount voucher_amount,
            tc.bonus_amount bonus_amount,
            tc.cash_load cash_load,
            tc.voucher_load voucher_load,
            tc.bonus_load bonus_load,
            tc.operation_num operation_num,
            tc.operation_num_delete operation_num_delete
          FROM
            transactions t
            INNER JOIN trans_cards tc ON tc.transaction_id = t.id
          WHERE
            t.delete_timestamp IS NOT NULL " + whereCriteria + @"

          ORDER BY trans_date";

        cmd.CommandText = cmdText;
        DataTable dtDetails = cmd.ExecuteDataTable();

        // A found snapshot becomes a synthetic first row with trans_id -1, all amounts and loads
        // at zero and both operation numbers null, so it only seeds the totals. It is inserted at
        // index 0 regardless of the date order. Its credit_balance equals the seeded creditBalance
        // and it counts as the first row, so it never yields an UPDATE.
        if (dbConsolidatedBalance != null)
        {
          DataRow tmpDataRow = dtDetails.NewRow();
          tmpDataRow["trans_id"] = -1;
          tmpDataRow["deleted"] = 1;
          tmpDataRow["trans_date"] = dbConsolidatedBalance.BalanceTimestamp;
          tmpDataRow["trans_num"] = -1;
          tmpDataRow["card_num"] = customer.CardNum;
          tmpDataRow["card_type"] = (int)DbCustomer.Types.Prepayment;
          tmpDataRow["balance_on_card"] = false;
          tmpDataRow["credit_balance"] = dbConsolidatedBalance.CreditBalance;
          tmpDataRow["cash_balance"] = dbConsolidatedBalance.PrepayBalanceCash;
          tmpDataRow["voucher_balance"] = dbConsolidatedBalance.PrepayBalanceVoucher;
          tmpDataRow["bonus_balance"] = dbConsolidatedBalance.PrepayBalanceBonus;
          tmpDataRow["cash_amount"] = 0;
          tmpDataRow["voucher_amount"] = 0;
          tmpDataRow["bonus_amount"] = 0;
          tmpDataRow["cash_load"] = 0;
          tmpDataRow["voucher_load"] = 0;
          tmpDataRow["bonus_load"] = 0;
          tmpDataRow["operation_num"] = DBNull.Value;
          tmpDataRow["operation_num_delete"] = DBNull.Value;
          creditBalance = dbConsolidatedBalance.CreditBalance;
          dtDetails.Rows.InsertAt(tmpDataRow, 0);
        }

        // Voucher and bonus totals as they were before the most recent prepayment row was applied.
        // The write-out compares against them to tell whether that row changed those balances.
        decimal initialVoucher = 0;
        decimal initialBonus = 0;
        foreach (DataRow currentTransRow in dtDetails.Rows)
        {
          bool initBalanceUpdate = false;
          // The first row is taken as already correct: its stored prepayment balances seed the
          // totals and are not changed by its own amounts, though a credit row still adds its
          // credit amounts below. Without a snapshot, this row's trans_id is recorded as the first
          // analysed transaction.
          if (first)
          {
            prepayBalanceCash = SafeConvert.ToDecimal(currentTransRow["cash_balance"]);
            prepayBalanceVoucher = SafeConvert.ToDecimal(currentTransRow["voucher_balance"]);
            prepayBalanceBonus = SafeConvert.ToDecimal(currentTransRow["bonus_balance"]);
            if (dbConsolidatedBalance == null)
            {
              customer.FirstAnalizedTransactionID = SafeConvert.ToInt32(currentTransRow["trans_id"]);
              Trace.Trc("First Transaction Analized ID : ", customer.FirstAnalizedTransactionID);
            }

            initBalanceUpdate = true;
            first = false;
          }

          // Each row contributes at most one operation number: a live row its operation_num, a
          // deleted row its operation_num_delete. A row whose matching column is null is not
          // tracked.
          bool deleted = SafeConvert.ToBoolean(currentTransRow["deleted"]);
          if (!(currentTransRow["operation_num"] is DBNull) && !deleted)
          {
            transactionWithOperationNum trans;
            trans.OperationNum = SafeConvert.ToInt32(currentTransRow["operation_num"]);
            trans.TransDate = Convert.ToDateTime(currentTransRow["trans_date"]);
            trans.TransID = SafeConvert.ToInt32(currentTransRow["trans_id"]);
            transactionsWithOperationNum.Add(trans);
          }
          else if (!(currentTransRow["operation_num_delete"] is DBNull) && deleted)
          {
            transactionWithOperationNum trans;
            trans.OperationNum = SafeConvert.ToInt32(currentTransRow["operation_num_delete"]);
            trans.TransDate = Convert.ToDateTime(currentTransRow["trans_date"]);
            trans.TransID = SafeConvert.ToInt32(currentTransRow["trans_id"]);
            transactionsWithOperationNum.Add(trans);
          }

          bool balanceOnCard = SafeConvert.ToBoolean(currentTransRow["balance_on_card"]);
          // A deleted row has every amount and load negated, so replaying it undoes the original
          // effect.
          int direction = (deleted ? -1 : 1);
          int cardType = Convert.ToInt32(currentTransRow["card_type"]);
          decimal cash_amount = direction * SafeConvert.ToDecimal(currentTransRow["cash_amount"]);
          decimal voucher_amount = direction * SafeConvert.ToDecimal(currentTransRow["voucher_amount"]);
          decimal bonus_amount = direction * SafeConvert.ToDecimal(currentTransRow["bonus_amount"]);
          decimal cash_load = direction * SafeConvert.ToDecimal(currentTransRow["cash_load"]);
          decimal voucher_load = direction * SafeConvert.ToDecimal(currentTransRow["voucher_load"]);
          decimal bonus_load = direction * SafeConvert.ToDecimal(currentTransRow["bonus_load"]);

          // A credit row adds both its amount and its load to the credit total. From the second
          // row on, its load also raises the cash prepayment total.
          if (cardType == (int)DbCustomer.Types.Credit)
          {
            creditBalance += cash_amount;
            creditBalance += cash_load;
            if (!initBalanceUpdate)
            {
              prepayBalanceCash += cash_load;
            }
          }
          else if (cardType == (int)DbCustomer.Types.Prepayment)
          {
            // From the second row on, a prepayment row adds its loads and subtracts its amounts.
            // For example, cash 100 with load 50 and amount 20 gives 130 for a live row and 70
            // when the same row is replayed as deleted. Rows of any other card type leave every
            // total unchanged.
            if (!initBalanceUpdate)
            {
              initialVoucher = prepayBalanceVoucher;
              initialBonus = prepayBalanceBonus;

              prepayBalanceCash += cash_load;
              prepayBalanceVoucher += voucher_load;
              prepayBalanceBonus += bonus_load;
              prepayBalanceCash -= cash_amount;
              prepayBalanceVoucher -= voucher_amount;
              prepayBalanceBonus -= bonus_amount;
            }
          }

          // Collects ", column=value " fragments for the columns of this row that need rewriting;
          // the leading comma is removed before the statement runs.
          StringBuilder strUpdate = new StringBuilder();
          Trace.Log("Updating transaction id {0}", currentTransRow["trans_id"]);
          // The credit total is written only where it differs from the stored value. It goes to
          // credit_balance_delete for a deleted row and to credit_balance for a live one, matching
          // the column the query read for that half.
          if (SafeConvert.ToDecimal(currentTransRow["credit_balance"]) != creditBalance)
          {
            if (deleted)
            {
              strUpdate.AppendFormat(", credit_balance_delete={0} ", SqlHelper.ToChar(creditBalance));
            }
            else
            {
              strUpdate.AppendFormat(", credit_balance={0} ", SqlHelper.ToChar(creditBalance));
            }
            Trace.Log(" old credit balance {0}{1}, new credit balance {2}", (deleted ? "(del.) " : ""), SafeConvert.ToDecimal(currentTransRow["credit_balance"]), creditBalance);
          }
          //obsluha prepayment salda
          if (!initBalanceUpdate && !balanceOnCard)
          {
            // Prepayment balances are written from the second row on, and never for a row whose
            // card keeps its balance on the card. For a deleted row, the _delete columns are
            // written without comparing to the stored value: cash whenever the stored value is not
            // null, and voucher and bonus whenever the running or the previous value is nonzero.
            if (deleted)
            {
              if (!(currentTransRow["cash_balance"] is DBNull))
              {
                strUpdate.AppendFormat(", cash_balance_delete={0} ", SqlHelper.ToChar(prepayBalanceCash));
              }
              if (prepayBalanceVoucher != 0.0m || initialVoucher != 0.0m)
              {
                strUpdate.AppendFormat(", voucher_balance_delete={0} ", SqlHelper.ToChar(prepayBalanceVoucher));
              }
              if (prepayBalanceBonus != 0.0m || initialBonus != 0.0m)
              {
                strUpdate.AppendFormat(", bonus_balance_delete={0} ", SqlHelper.ToChar(prepayBalanceBonus));
              }
            }
            else
            {
              // For a live row, cash is written when the stored value is not null and differs.
              // Voucher and bonus are written when the running value differs from initialVoucher
              // or initialBonus, not when it differs from the stored column.
              if (!(currentTransRow["cash_balance"] is DBNull) && Convert.ToDecimal(currentTransRow["cash_balance"]) != prepayBalanceCash)
              {
                strUpdate.AppendFormat(", cash_balance={0} ", SqlHelper.ToChar(prepayBalanceCash));
              }
              if (initialVoucher != prepayBalanceVoucher)
              {
                if (prepayBalanceVoucher != 0.0m || initialVoucher != 0.0m)
                {
                  strUpdate.AppendFormat(", voucher_balance={0} ", SqlHelper.ToChar(prepayBalanceVoucher));
                }
              }
              if (prepayBalanceBonus != initialBonus)
              {
                if (prepayBalanceBonus != 0.0m || initialBonus != 0.0m)
                {
                  strUpdate.AppendFormat(", bonus_balance={0} ", SqlHelper.ToChar(prepayBalanceBonus));
                }
              }
            }

            if (prepayBalanceCash != 0.0m)
            {
              Trace.Log(" old cash balance {0}{1}, new cash balance {2}", (deleted ? "(del.) " : ""), currentTransRow["cash_balance"], prepayBalanceCash);
            }
            if (prepayBalanceVoucher != 0.0m || initialVoucher != 0.0m)
            {
              Trace.Log(" old voucher balance {0}{1}, new voucher balance {2}", (deleted ? "(del.) " : ""), currentTransRow["voucher_balance"], prepayBalanceVoucher);
            }
            if (prepayBalanceBonus != 0.0m || initialBonus != 0.0m)
            {
              Trace.Log(" old bonus balance {0}{1}, new bonus balance {2}", (deleted ? "(del.) " : ""), currentTransRow["bonus_balance"], prepayBalanceBonus);
            }
          }

          // In emulation nothing is executed. Otherwise the first comma is dropped and the result
          // reads like "UPDATE trans_cards SET  credit_balance=<value> , cash_balance=<value>
          // WHERE transaction_id=<id>". It touches every trans_cards row of that transaction.
          if (!emulate && strUpdate.Length > 0)
          {
            strUpdate.Remove(0, 1);
            strUpdate.Insert(0, "UPDATE trans_cards SET ");
            strUpdate.AppendFormat("WHERE transaction_id={0}", currentTransRow["trans_id"]);
            DB.ExecuteNonQuery(dbAlias, strUpdate.ToString());
          }
        }
      }
      finally
      {
        // Only the read connection is closed here. An exception from any query or update
        // propagates after the close and skips both the customer update and the hole check.
        if (dbConn != null) { dbConn.Close(); }
      }

      // With no replayed row, a prepayment or combined run leaves the customer as it is. A credit
      // run still calls UpdateCustomer and writes a credit balance of zero, because no snapshot
      // existed to seed it.
      if (first && transType != CalcBalanceTransactionTypes.Credit)
      {
        Trace.Trc("No transactions data found, card balance was not changed!");
      }
      else
      {
        UpdateCustomer(DB, dbAlias, customer, transType, creditBalance, prepayBalanceCash, prepayBalanceVoucher, prepayBalanceBonus);
      }

      // With no rows the new balances mirror the old ones, except the credit of a credit-only run,
      // which keeps the report consistent with what was (not) written.
      if (first)
      {
        customer.NewPrepayBalanceCash = customer.OldPrepayBalanceCash;
        customer.NewPrepayBalanceVoucher = customer.OldPrepayBalanceVoucher;
        customer.NewPrepayBalanceBonus = customer.OldPrepayBalanceBonus;

        customer.NewCreditBalance = (transType == CalcBalanceTransactionTypes.Credit ? creditBalance : customer.OldCreditBalance);
      }
      else
      {
        customer.NewPrepayBalanceCash = prepayBalanceCash;
        customer.NewPrepayBalanceVoucher = prepayBalanceVoucher;
        customer.NewPrepayBalanceBonus = prepayBalanceBonus;
        customer.NewCreditBalance = creditBalance;
      }

      // Gap check: the operation numbers are sorted ascending, and each must be exactly one more
      // than the one before. Any other step, a repeat included, is recorded as a hole; for
      // example, 3, 4, 7 gives one hole between 4 and 7. The comparer never returns 0, so equal
      // numbers may end up in either order.
      if (transactionsWithOperationNum.Count > 0)
      {
        transactionsWithOperationNum.Sort(delegate (transactionWithOperationNum transX, transactionWithOperationNum transY) { return (transX.OperationNum >= transY.OperationNum ? 1 : -1); });
        transactionWithOperationNum currentTrans = new transactionWithOperationNum();
        foreach (transactionWithOperationNum anyTrans in transactionsWithOperationNum)
        {
          // currentTrans starts with OperationNum 0, so the first entry only becomes the
          // reference. An entry whose own number is 0 likewise restarts the chain without a check.
          if (currentTrans.OperationNum == 0)
          {
            currentTrans = anyTrans;
            continue;
          }

          if ((anyTrans.OperationNum - currentTrans.OperationNum) != 1)
          {
            try
            {
              // Each hole opens and closes its own connection, reusing dbConn, to read the
              // transaction number and the till and shop codes of the two transactions on either
              // side.
              dbConn = new GenericDbConnection(dbAlias);
              dbConn.Open();
              GenericDbCommand dbCmd = dbConn.CreateCommand();
              dbCmd.ClearParameters();
              dbCmd.CommandText = string.Format(@"SELECT tr.ID transID, tr.trans_num, s.code shopCode,t.code tillCode FROM shops s, tills t, transactions tr WHERE s.id=t.shop_id AND t.ID = tr.till_ID AND tr.ID in ({0},{1})", currentTrans.TransID, anyTrans.TransID);
              DataTable dt = dbCmd.ExecuteDataTable();
              RecalcCustomer.TransactionHole transactionHole = default(RecalcCustomer.TransactionHole);
              transactionHole.PreviousOperationNum = currentTrans.OperationNum;
              transactionHole.PreviousTransDate = currentTrans.TransDate;
              transactionHole.NextOperationNum = anyTrans.OperationNum;
              transactionHole.NextTransDate = anyTrans.TransDate;
              // Any row not matching the previous transaction fills the Next fields. When both
              // entries share one transaction ID, only the Previous fields are filled, and a
              // transaction with no matching till or shop leaves its fields at their defaults.
              foreach (DataRow row in dt.Rows)
              {
                if (SafeConvert.ToInt32(row["transID"]) == currentTrans.TransID)
                {
                  transactionHole.PreviousTransNum = SafeConvert.ToInt32(row["trans_num"]);
                  transactionHole.PreviousTransTillCode = SafeConvert.ToString(row["tillCode"]);
                  transactionHole.PreviousTransShopCode = SafeConvert.ToString(row["shopCode"]);
                }
                else
                {
                  transactionHole.NextTransNum = SafeConvert.ToInt32(row["trans_num"]);
                  transactionHole.NextTransTillCode = SafeConvert.ToString(row["tillCode"]);
                  transactionHole.NextTransShopCode = SafeConvert.ToString(row["shopCode"]);
                }
              }
              // The list is created at the first gap, and every gap found is added to it.
              if (customer.TransactionsHole == null)
              {
                customer.TransactionsHole = new List<RecalcCustomer.TransactionHole>();
              }
              customer.TransactionsHole.Add(transactionHole);
            }
            finally
            {
              if (dbConn != null) { dbConn.Close(); }
            }
          }
          currentTrans = anyTrans;
        }
      }

      Trace.Log("* Recalc.balance for customer {0} {1} completed*", customer.CardNum, customer.Description);
      return customer;
    }

    /// <summary>
    /// Returns the customer's consolidated balance taken at or after startDate. Returns null when
    /// no such row exists, or when the user_tables lookup yields an empty or null name, meaning
    /// consolidated_cust_balances is absent. A DateTime.MinValue start is replaced by the fixed
    /// early date in the query, so every snapshot of the card matches.
    /// </summary>
    private DbConsolidatedBalance GetConsolidatedBalance(GenericDbCommand cmd,
                                                         DateTime startDate,
                                                         string cardNum)
    {
      string sql = "SELECT table_name FROM user_tables WHERE LOWER(table_name) = " + SqlHelper.Quote("consolidated_cust_balances");
      cmd.CommandText = sql;
      if (string.IsNullOrEmpty(SafeConvert.ToString(cmd.ExecuteScalar())))
      {
        return null;
      }

      sql = @"
SELECT cb.*
FROM
  consolidated_cust_balances cb
  INNER JOIN customers c ON cb.customer_id = c.id
WHERE
  c.card_num = " + SqlHelper.Quote(cardNum) + @"
  AND cb.balance_timestamp >= " + SqlHelper.TO_DATE(startDate == DateTime.MinValue ? new DateTime(1900, 1, 1) : startDate);
      cmd.CommandText = sql;
      return cmd.SelectRecord<DbConsolidatedBalance>(sql);
    }

    /// <summary>
    /// Writes the recalculated totals to the card's customers row. The credit balance is written
    /// unless the run is prepayment-only, and only for types with credit. The three prepayment
    /// balances are written unless the run is credit-only, only for types with prepayment, and only
    /// when the card does not keep its balance on the card. Nothing runs when neither part applies
    /// or emulate is set.
    /// </summary>
    protected virtual void UpdateCustomer(DbAccess DB, string dbAlias, RecalcCustomer currentCustomer, CalcBalanceTransactionTypes transType,
                                          decimal creditBalance, decimal prepayBalanceCash, decimal prepayBalanceVoucher, decimal prepayBalanceBonus)
    {
      GenericDbCommand cmd = DB.CreateCommand(dbAlias);
      // The customer is reread by card number. The balances traced as old come from this row
      // rather than from the Old values of currentCustomer, and a card deleted meanwhile is only
      // logged.
      DbCustomer customer = cmd.SelectRecord<DbCustomer>("SELECT * FROM customers WHERE card_num=" + SqlHelper.Quote(currentCustomer.CardNum));
      DB.CloseCommand(cmd);
      if (customer == null)
      {
        Trace.Log("Cannot update customer {0} - {1}, card has been deleted", currentCustomer.CardNum, currentCustomer.Description);
        return;
      }

      if (customer.Type != DbCustomer.Types.Identification)
      {
        Trace.Log("Updating customer {0} - {1}", customer.CardNum, customer.Description);

        string message = "Old balances. ";
        if (transType != CalcBalanceTransactionTypes.Prepayment)
        {
          message += string.Format("Credit: {0} ", customer.CreditBalance);
        }
        if (transType != CalcBalanceTransactionTypes.Credit)
        {
          message += string.Format("Prepayment cash: {0} ", customer.PrepayBalanceCash) +
                     string.Format("Prepayment voucher: {0} ", customer.PrepayBalanceVoucher) +
                     string.Format("Prepayment bonus: {0}", customer.PrepayBalanceBonus);
        }
        Trace.Log(message);

        message = "New balances. ";
        if (transType != CalcBalanceTransactionTypes.Prepayment)
        {
          message += string.Format("Credit: {0} ", creditBalance);
        }
        if (transType != CalcBalanceTransactionTypes.Credit)
        {
          message += string.Format("Prepayment cash: {0} ", prepayBalanceCash) +
                     string.Format("Prepayment voucher: {0} ", prepayBalanceVoucher) +
                     string.Format("Prepayment bonus: {0}", prepayBalanceBonus);
        }
        Trace.Log(message);

        // The warning is only logged; the prepayment part is left out further down by the
        // BalanceOnCard check.
        if (customer.BalanceOnCard)
        {
          Trace.Log("Card is declared as with balance on card, prepayment balance won't be updated");
        }

        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("UPDATE customers SET ");

        bool valuesWritten = false;
        bool doUpdate = false;

        //1)sluha credit/account salda
        if (transType != CalcBalanceTransactionTypes.Prepayment)
        {
          if (customer.Type == DbCustomer.Types.Credit ||
              customer.Type == DbCustomer.Types.PrepaymentAndCredit ||
              customer.Type == DbCustomer.Types.CreditAndPrepayment)
          {
            strBuilder.AppendFormat(" credit_balance = {0} ", SqlHelper.ToChar(creditBalance));
            valuesWritten = true;
            doUpdate = true;
          }
        }

        //2)sluha prepayment salda
        if (transType != CalcBalanceTransactionTypes.Credit && !customer.BalanceOnCard)
        {
          if (customer.Type == DbCustomer.Types.Prepayment ||
              customer.Type == DbCustomer.Types.PrepaymentAndCredit ||
              customer.Type == DbCustomer.Types.CreditAndPrepayment)
          {
            // valuesWritten places the comma only between the two parts, giving for example "SET
            // credit_balance = x , prepay_balance_cash = y , ...". doUpdate separately records
            // that at least one part exists, because a statement with only a WHERE clause must not
            // be executed.
            if (valuesWritten)
            {
              strBuilder.Append(",");
            }
            strBuilder.AppendFormat(" prepay_balance_cash = {0} ", SqlHelper.ToChar(prepayBalanceCash));
            strBuilder.AppendFormat(", prepay_balance_voucher = {0} ", SqlHelper.ToChar(prepayBalanceVoucher));
            strBuilder.AppendFormat(", prepay_balance_bonus = {0} ", SqlHelper.ToChar(prepayBalanceBonus));
            doUpdate = true;
          }
        }

        strBuilder.AppendFormat(" WHERE card_num={0}", SqlHelper.Quote(currentCustomer.CardNum));

        if (doUpdate && !emulate)
        {
          DB.ExecuteNonQuery(dbAlias, strBuilder.ToString());
        }
      }
    }
  }
}
