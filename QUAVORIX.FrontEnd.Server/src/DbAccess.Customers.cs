/*
 * Reads a till's last-used counters and signatures, and looks up customers and cost centers, from
 * a database chosen by alias. Each public method opens one GenericDbCommand through CreateCommand,
 * reuses it for every query it runs, logs any exception together with the alias, and closes the
 * command in a finally block. A card-number lookup goes through a private overload that takes an
 * open command: it builds SQL from the customers table snapshot, tries the main card number first
 * and then the additional cards. The suspension variant passes the resolved main card number on to
 * ResumeSuspendedCustomerTransaction on the same command. Searches cap results at 500 rows, and
 * most lookups trace any call that takes longer than one second.
 */
#region Using declarations

using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting;
using System.Xml.Serialization;

using Microsoft.Data.Sqlite;

using QUAVORIX.Compression;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate.Shared;
using QUAVORIX.Serialization;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.CommonLogic;

using System.ServiceModel;
using System.Security.AccessControl;
using System.Diagnostics;
using System.Security.Principal;


using Trace = QUAVORIX.Core.Debug.Trace;
#endregion

namespace QUAVORIX.FrontEnd.Server {
public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess {

  	// GetLastCountersForTill ***************************
		public bool GetLastCountersForTill(string dbAlias, int tillID, ref LocalCountersData lastCounters) {

		// Declared before the try so the finally block can pass it to CloseCommand whether or not
		// creation succeeded.
		GenericDbCommand cmd = null;
		try {
			cmd = this.CreateCommand(dbAlias);

			// Takes the transaction with the latest trans_date for this till. Only the first row
			// of the table is read below, so if several rows share that timestamp, only one of
			// them supplies the counters.
			cmd.CommandText = "SELECT trans_num, bookkeeping_date, progressive_amount FROM transactions WHERE till_id = " + tillID.ToString() +
								" AND trans_date = (SELECT MAX(trans_date) FROM transactions WHERE till_id = " + tillID.ToString() + ")";
			DataTable dataTable = cmd.ExecuteDataTable();
			// lastCounters is passed by ref and nothing resets it. With no transactions for the
			// till, these three fields keep whatever values the caller passed in. Today's date is
			// passed to SafeConvert.ToDate as the fallback for the bookkeeping date.
			if (dataTable != null && dataTable.Rows.Count > 0) {
				lastCounters.LastTransNum = SafeConvert.ToInt32(dataTable.Rows[0]["trans_num"]);
				lastCounters.LastBookkeepingDate = SafeConvert.ToDate(dataTable.Rows[0]["bookkeeping_date"], DateTime.Today.Date);
				lastCounters.LastProgressiveAmount = SafeConvert.ToDecimal(dataTable.Rows[0]["progressive_amount"]);
			}

			// The subquery only looks at transactions that have a fiscal receipt, so later
			// transactions without a receipt do not hide the last receipt number. The invoice
			// query below works the same way.
			cmd.CommandText = "SELECT fiscal_receipt FROM transactions WHERE till_id = " + tillID.ToString() +
								" AND trans_date = (SELECT MAX(trans_date) FROM transactions WHERE till_id = " + tillID.ToString() + " AND fiscal_receipt IS NOT NULL)";
			lastCounters.LastReceiptNum = SafeConvert.ToInt32(cmd.ExecuteScalar());

			cmd.CommandText = "SELECT fiscal_invoice FROM transactions WHERE till_id = " + tillID.ToString() +
								" AND trans_date = (SELECT MAX(trans_date) FROM transactions WHERE till_id = " + tillID.ToString() + " AND fiscal_invoice IS NOT NULL)";
			lastCounters.LastInvoiceNum = SafeConvert.ToInt32(cmd.ExecuteScalar());

			// Withdrawals live in their own table and are ordered by withdrawal_date rather than
			// trans_date.
			cmd.CommandText = "SELECT withdrawal_num FROM withdrawal_transactions WHERE till_id = " + tillID.ToString() +
								" AND withdrawal_date = (SELECT MAX(withdrawal_date) FROM withdrawal_transactions WHERE till_id = " + tillID.ToString() + ")";
			lastCounters.LastWithdrawalNum = SafeConvert.ToInt32(cmd.ExecuteScalar());

			// COALESCE turns a matching transaction with a null fr_document_number into 0. When no
			// transaction of that type exists at all, the scalar is empty and the value is left to
			// SafeConvert.
			cmd.CommandText = $@"SELECT COALESCE(fr_document_number, 0) FROM transactions WHERE till_id = {tillID} AND fr_document_type = 'T' AND trans_date =
                          (SELECT MAX(trans_date) FROM transactions WHERE till_id = {tillID} AND fr_document_type = 'T')";
			lastCounters.LastSaleTicketNum = SafeConvert.ToInt32(cmd.ExecuteScalar());

			cmd.CommandText = $@"SELECT COALESCE(fr_document_number, 0) FROM transactions WHERE till_id = {tillID} AND fr_document_type = 'M' AND trans_date =
                          (SELECT MAX(trans_date) FROM transactions WHERE till_id = {tillID} AND fr_document_type = 'M')";
			lastCounters.LastTreasuryTicketNum = SafeConvert.ToInt32(cmd.ExecuteScalar());

			// Each external counter carries its own SQL text. It runs on the same command and the
			// result is stored as a string, so counters of any column type fit.
			foreach (ExternalCountersData record in lastCounters.ExternalCounters) {
				cmd.CommandText = record.CounterSql;
				record.CounterValue = SafeConvert.ToString(cmd.ExecuteScalar());
			}

			// Only transactions dated after today minus 400 days count. A till whose last T or E
			// signature is 401 days old therefore gets no signature and falls back to "0" below.
			cmd.CommandText = $@"SELECT ts.signature FROM transactions t JOIN trans_signatures ts ON ts.transaction_id = t.id WHERE t.till_id={tillID} and ts.operation_type IN ('T', 'E') AND t.trans_date=( SELECT MAX(t2.trans_date) FROM transactions t2 JOIN trans_signatures ts2 ON ts2.transaction_id=t2.id WHERE t2.till_id={tillID} and ts2.operation_type IN ('T', 'E') AND t2.trans_date > {SqlHelper.TO_DATE(DateTime.Today.AddDays(-400))})";
			lastCounters.LastTransactionSignature = SafeConvert.ToString(cmd.ExecuteScalar());
			// "0" is the marker for "no previous signature", and the check that follows compares
			// against exactly this value.
			if (string.IsNullOrEmpty(lastCounters.LastTransactionSignature)) {
				lastCounters.LastTransactionSignature = "0";
			}

			// The three signature sequence numbers are read only when a previous signature exists;
			// otherwise those fields keep the caller's values.
			if (lastCounters.LastTransactionSignature != "0") {
				// Transactions with a total of zero or more feed the sale sequence, and negative
				// totals feed the credit-note sequence on the next query. Both take MAX(trans_num)
				// over the whole 400-day window, not just the latest date.
				cmd.CommandText = @"SELECT MAX(ts.trans_num) FROM transactions t JOIN trans_signatures ts ON ts.transaction_id=t.id WHERE t.total_amount >= 0 and ts.operation_type='T' AND t.till_id=" + tillID.ToString() + " AND t.trans_date > " + SqlHelper.TO_DATE(DateTime.Today.AddDays(-400));
				lastCounters.LastSignatureTransNum = SafeConvert.ToInt32(cmd.ExecuteScalar());

				cmd.CommandText = @"SELECT MAX(ts.trans_num) FROM transactions t JOIN trans_signatures ts ON ts.transaction_id=t.id WHERE t.total_amount < 0 and ts.operation_type='T' AND t.till_id=" + tillID.ToString() + " AND t.trans_date > " + SqlHelper.TO_DATE(DateTime.Today.AddDays(-400));
				lastCounters.LastSignatureCreditNoteNum = SafeConvert.ToInt32(cmd.ExecuteScalar());

				// The same MAX over signed transactions, restricted to those with a payment of
				// payment_type 6. A transaction with several such payments joins once per payment,
				// which does not change MAX.
				cmd.CommandText = @"SELECT MAX(ts.trans_num) FROM transactions t JOIN trans_signatures ts ON ts.transaction_id=t.id JOIN trans_payments tp on tp.transaction_id=t.id JOIN payments p on p.id = tp.payment_id WHERE p.payment_type=6 and ts.operation_type='T' AND t.till_id=" + tillID.ToString() + " AND t.trans_date > " + SqlHelper.TO_DATE(DateTime.Today.AddDays(-400));
				lastCounters.LastSignatureExtTransNum = SafeConvert.ToInt32(cmd.ExecuteScalar());
			}

			// The latest total signature comes from trans_totals and uses the same 400-day window.
			// An empty result becomes "0".
			cmd.CommandText = $@"SELECT ts.signature FROM transactions t JOIN trans_totals ts ON ts.transaction_id = t.id WHERE t.till_id={tillID} AND t.trans_date=( SELECT MAX(t2.trans_date) FROM transactions t2 JOIN trans_totals ts2 ON ts2.transaction_id=t2.id WHERE t2.till_id={tillID} AND t2.trans_date > {SqlHelper.TO_DATE(DateTime.Today.AddDays(-400))})";
			lastCounters.LastTotalSignature = SafeConvert.ToString(cmd.ExecuteScalar());
			if (string.IsNullOrEmpty(lastCounters.LastTotalSignature)) {
				lastCounters.LastTotalSignature = "0";
			}

			// The latest preprint is picked by preprint_date, and only the first row's signature
			// and number are used. When there is no row, only the signature gets the "0" default;
			// LastPrePrintNum keeps the caller's value.
			cmd.CommandText = $@"SELECT DISTINCT ts.signature, ts.preprint_num FROM transactions t JOIN trans_preprints_signatures ts ON ts.transaction_id = t.id WHERE t.till_id={tillID} AND ts.preprint_date=( SELECT MAX(ts2.preprint_date) FROM transactions t2 JOIN trans_preprints_signatures ts2 ON ts2.transaction_id=t2.id WHERE t2.till_id={tillID} AND t2.trans_date > {SqlHelper.TO_DATE(DateTime.Today.AddDays(-400))})";
			DataTable prePrintSet = cmd.ExecuteDataTable();
			if (prePrintSet != null && prePrintSet.Rows.Count > 0) {
				lastCounters.LastPrePrintSignature = SafeConvert.ToString(prePrintSet.Rows[0]["signature"]);
				lastCounters.LastPrePrintNum = SafeConvert.ToInt32(prePrintSet.Rows[0]["preprint_num"]);
			}
			// The default also applies when a row came back but its signature column was empty or
			// null.
			if (string.IsNullOrEmpty(lastCounters.LastPrePrintSignature)) {
				lastCounters.LastPrePrintSignature = "0";
			}

			// Signatures of operation type D are chosen by the latest operation_date rather than
			// by transaction date.
			cmd.CommandText = $@"SELECT DISTINCT ts.signature FROM transactions t JOIN trans_signatures ts ON ts.transaction_id = t.id WHERE t.till_id={tillID} and ts.operation_type='D' AND ts.operation_date=( SELECT MAX(ts2.operation_date) FROM transactions t2 JOIN trans_signatures ts2 ON ts2.transaction_id=t2.id WHERE t2.till_id={tillID} and ts2.operation_type='D' AND t2.trans_date > {SqlHelper.TO_DATE(DateTime.Today.AddDays(-400))})";
			lastCounters.LastRePrintSignature = SafeConvert.ToString(cmd.ExecuteScalar());
			if (string.IsNullOrEmpty(lastCounters.LastRePrintSignature)) {
				lastCounters.LastRePrintSignature = "0";
			}

			// Same pattern for operation type J, which also returns its print_num. An empty result
			// leaves LastExpNoteNum at the caller's value.
			cmd.CommandText = $@"SELECT DISTINCT ts.signature, ts.print_num FROM transactions t JOIN trans_signatures ts ON ts.transaction_id = t.id WHERE t.till_id={tillID} and ts.operation_type='J' AND ts.operation_date=( SELECT MAX(ts2.operation_date) FROM transactions t2 JOIN trans_signatures ts2 ON ts2.transaction_id=t2.id WHERE t2.till_id={tillID} and ts2.operation_type='J' AND t2.trans_date > {SqlHelper.TO_DATE(DateTime.Today.AddDays(-400))})";
			DataTable expNoteSet = cmd.ExecuteDataTable();
			if (expNoteSet != null && expNoteSet.Rows.Count > 0) {
				lastCounters.LastExpNoteSignature = SafeConvert.ToString(expNoteSet.Rows[0]["signature"]);
				lastCounters.LastExpNoteNum = SafeConvert.ToInt32(expNoteSet.Rows[0]["print_num"]);
			}
			if (string.IsNullOrEmpty(lastCounters.LastExpNoteSignature)) {
				lastCounters.LastExpNoteSignature = "0";
			}

			//**********************************************
			// LAST LOG COUNTERS

			//Max id of this local till on Server
			cmd.CommandText = $@"SELECT MAX(Id) FROM audit_log WHERE till_id = {tillID}";
			// This is the highest server-side audit_log id for the till. It identifies the row
			// whose client_log_id and signature the till must continue from.
			int ServerId = SafeConvert.ToInt32(cmd.ExecuteScalar());
			
			//from that Id record I take te signature for check and the local count
			cmd.CommandText = $@"SELECT client_log_id, signature FROM audit_log WHERE id = {ServerId} ";
			DataTable LogSet = cmd.ExecuteDataTable();
			if (LogSet != null && LogSet.Rows.Count > 0) {
				// The signature goes through ToString rather than SafeConvert, so a DBNull value
				// becomes an empty string. If no row matches, both log fields keep the caller's
				// values.
				lastCounters.LastLogSignature = LogSet.Rows[0]["signature"].ToString();
				lastCounters.LastLogId = SafeConvert.ToInt32(LogSet.Rows[0]["client_log_id"]);
			}
			//**********************************************

			cmd.CommandText = $@"SELECT MAX(c.closing_num) FROM tills t JOIN shops s ON t.shop_id = s.id JOIN closings c ON (((c.till_id IS NOT NULL) AND (c.till_id = t.id)) OR (c.shop_id = s.id)) WHERE t.id = {tillID} AND c.closing_level = 1 AND c.closing_type = s.primary_closing_type AND c.closing_num IS NOT NULL AND c.closing_date = (SELECT MAX(closing_date) FROM closings WHERE (((till_id IS NOT NULL) AND (till_id = t.id)) OR (shop_id = s.id))   AND closing_level = 1 AND closing_type = s.primary_closing_type AND closing_num IS NOT NULL)";
			lastCounters.LastPrimaryClosingNum = SafeConvert.ToInt32(cmd.ExecuteScalar());
			// The same lookup for level 2 closings with the shop's secondary_closing_type.
			cmd.CommandText = $@"SELECT MAX(c.closing_num) FROM tills t JOIN shops s ON t.shop_id = s.id JOIN closings c ON (((c.till_id IS NOT NULL) AND (c.till_id = t.id)) OR (c.shop_id = s.id)) WHERE t.id = {tillID} AND c.closing_level = 2 AND c.closing_type = s.secondary_closing_type AND c.closing_num IS NOT NULL AND c.closing_date = (SELECT MAX(closing_date) FROM closings WHERE (((till_id IS NOT NULL) AND (till_id = t.id)) OR (shop_id = s.id))   AND closing_level = 2 AND closing_type = s.secondary_closing_type AND closing_num IS NOT NULL)";
			lastCounters.LastSecondaryClosingNum = SafeConvert.ToInt32(cmd.ExecuteScalar());

			// True means every query ran. On an exception the method logs and returns false
			// instead of rethrowing, and lastCounters may already be partly overwritten because
			// fields are set as each query completes.
			return true;
		} catch (Exception ex) {
			Trace.LogException(ex, "Database alias: " + dbAlias);
			return false;
		} finally {
			this.CloseCommand(cmd);
		}
	}

		/// <summary>
		/// Runs the customer lookup and the suspension lookup on one command and one connection.
		/// suspendedTransaction and suspensionShopID are cleared first, so they hold defined values
		/// even if an exception escapes.
		/// </summary>
		public DbCustomer GetCustomerAndSuspensionByCardNum(string dbAlias, string cardNum, int shopID, string visibilityList, out byte[] suspendedTransaction, out int suspensionShopID) {

		GenericDbCommand cmd = null;
		suspendedTransaction = null;
		suspensionShopID = 0;
		var sw = Stopwatch.StartNew();
		Trace.Trc("GetCustomerAndSuspensionByCardNum. Alias={0}, CardNum='{1}' start", dbAlias, cardNum);
		try {
			cmd = this.CreateCommand(dbAlias);

			// Trovo il cliente
			DbCustomer customer = GetCustomerByCardNum(cmd, cardNum, visibilityList);
			// A match through an additional card leaves customer.CardNum as the main card. For
			// example, scanning additional card "X" of a customer whose card_num is "Y" searches
			// for the suspension under "Y". When no customer is found, the scanned number is used
			// unchanged.
			if (customer != null) {
				if (customer.CardNum != cardNum) {
					//if I checked user scanning-number, I set real card number
					cardNum = customer.CardNum;
				}
			}

			// Check if the customer has a suspended transaction
			suspensionShopID = shopID;

			// The shop id goes in by ref, starting at the requesting shop, so the value the callee
			// leaves in it is what the caller receives.
			suspendedTransaction =
				ResumeSuspendedCustomerTransaction(cmd, cardNum, ref suspensionShopID);

			// Only calls slower than one second write the end trace; the start trace is always
			// written.
			if (sw.ElapsedMilliseconds > 1000) {
				Trace.Trc("GetCustomerAndSuspensionByCardNum. Alias={0}, CardNum='{1}' end in {2} ms", dbAlias, cardNum, sw.ElapsedMilliseconds);
			}
			return customer;

		} catch (Exception ex) {
			Trace.LogException(ex, "Database alias: " + dbAlias);
			// The exception is rethrown here, unlike GetLastCountersForTill, which reports failure
			// as false.
			throw;
		} finally {
			this.CloseCommand(cmd);
		}
	}

	/// <summary>
	/// An empty visibility list means the private overload adds no visibility condition.
	/// </summary>
	public DbCustomer GetCustomerByCardNum(string dbAlias, string cardNum) {
		return GetCustomerByCardNum(dbAlias, cardNum, "");
	}

	/// <summary>
	/// Each comma-separated entry is parsed as a long with the invariant culture and written back,
	/// so " 3, 12" becomes "3,12". Only integer text reaches the SQL IN list, and an entry that is
	/// not a number throws. Null or empty input is returned as is.
	/// </summary>
	private static string ToIdList(string visibilityList) {
		if (string.IsNullOrEmpty(visibilityList)) {
			return visibilityList;
		}
		return string.Join(",", visibilityList.Split(',')
			.Select(x => long.Parse(x.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
	}

	public DbCustomer GetCustomerByCardNum(string dbAlias, string cardNum, string visibilityList) {

		GenericDbCommand cmd = null;
		try {
			cmd = this.CreateCommand(dbAlias);
			return GetCustomerByCardNum(cmd, cardNum, visibilityList);

		} catch (Exception ex) {
			Trace.LogException(ex, "Database alias: " + dbAlias);
			throw;
		} finally {
			this.CloseCommand(cmd);
		}
	}
	/// <summary>
	/// Works on a command the caller owns and never closes it, so several lookups can share one
	/// connection.
	/// </summary>
	private DbCustomer GetCustomerByCardNum(GenericDbCommand cmd, string cardNum, string visibilityList) {
		var sw = Stopwatch.StartNew();
		Trace.Trc("GetCustomerByCardNum. Alias={0}, CardNum='{1}', visibilityList='{2}' start", cmd.Connection.DbAlias, cardNum, visibilityList);
		// A missing snapshot returns null, the same result as a card that is not found.
		TableSnapshotData snapshotData = this.GetLocalDbTableSnapshot(cmd.Connection.DbAlias, "customers");
		if (snapshotData == null) {
			Trace.Trc("Table snapshot data not found");
			return null;
		}
		string baseSql = snapshotData.SelectSQL;
		SqlParser parser = new SqlParser(baseSql);
		// Clearing Conditions drops the snapshot's own WHERE conditions. Only the card, visibility
		// and provider query clauses restrict this select.
		parser.Conditions = "";
		// Asking the parser for the alias makes the condition match whatever alias the snapshot
		// SQL gives the customers table.
		string condition = parser.GetTableAlias("customers") + ".card_num=" + SqlHelper.Quote(cardNum);
		string visibilityConditions = string.IsNullOrEmpty(visibilityList) ? "" : "AND " + parser.GetTableAlias("customers") + ".visibility_criteria_id in (" + ToIdList(visibilityList) + ")";
		parser.AdditionalConditions = condition + " " + visibilityConditions + " ";
		parser.AdditionalQueryClauses = snapshotData.GetQueryClausesForProvider(cmd.Connection.Provider).Select(x => x.Clause).ToList();
		cmd.CommandText = parser.ToString();
		DbCustomer customer = DbExtensions.SelectRecord<DbCustomer>(cmd);
		if (customer != null) {
			Trace.Trc("**** localDBCustomer cardnum = {0} , Description ={1}", customer.CardNum, customer.Description);
		} else {
			Trace.Trc("WARNING-CUSTOMER-NOT-FOUND", parser.AdditionalConditions);
			Trace.Trc("**** BaseSql= {0}", baseSql);
			Trace.Trc("**** parser.AdditionalConditions = {0}", parser.ToString());
		}
		long intermediateElapsedMilliseconds = sw.ElapsedMilliseconds;
		if (intermediateElapsedMilliseconds > 1000) {
			Trace.Trc("GetCustomerByCardNum. Alias={0}, CardNum='{1}' intermediate in {2} ms", cmd.Connection.DbAlias, cardNum, intermediateElapsedMilliseconds);
		}
		// The restart makes the second timing cover only the additional-card fallback.
		sw.Restart();

		// If card number is not found on customers.card_num, try to see if this is an additional card number
		if (customer == null) {
			SqlParser additionalCardParser = new SqlParser(baseSql);
			additionalCardParser.Conditions = "";

			// Matches the customer whose id is the customer_id of the additional card with this
			// number. It reuses the same visibility condition as the main lookup.
			string additionalCardCondition = additionalCardParser.GetTableAlias("customers") + ".id = (SELECT customer_id FROM customer_additional_cards WHERE card_num=" + SqlHelper.Quote(cardNum) + ") ";
			additionalCardParser.AdditionalConditions = additionalCardCondition + " " + visibilityConditions + " ";

			cmd.CommandText = additionalCardParser.ToString();
			customer = DbExtensions.SelectRecord<DbCustomer>(cmd);
			if (customer != null) {
				// AdditionalCardNumber records the scanned card, while CardNum stays the main card
				// that the suspension lookup relies on.
				customer.AdditionalCardNumber = cardNum;
				// Leggo la DbCustomerAdditionalCards per prelevare la validTo
				SqlParser sqlParser = new SqlParser($"SELECT * FROM customer_additional_cards WHERE card_num={SqlHelper.Quote(cardNum)}");
				cmd.CommandText = sqlParser.ToString();
				IExpirableCard cac = DbExtensions.SelectRecord<DbCustomerAdditionalCards>(cmd);
				if (cac.ValidTo.HasValue) {
					customer.ValidTo = cac.ValidTo.Value;
				}
			}
		}
		if (sw.ElapsedMilliseconds > 1000) {
			Trace.Trc("GetCustomerByCardNum. Alias={0}, CardNum='{1}' end in {2} ms", cmd.Connection.DbAlias, cardNum, sw.ElapsedMilliseconds);
		}
		return customer;
	}
	/// <summary>
	/// Builds the select from the customers snapshot, which may hold several statements, so
	/// SqlParserCollection is used. Every statement keeps its snapshot conditions and gets an id
	/// filter plus the provider clauses.
	/// </summary>
	public DbCustomer GetCustomerByID(string dbAlias, int customerID) {

		GenericDbCommand cmd = null;
		try {
			cmd = this.CreateCommand(dbAlias);
			TableSnapshotData snapshotData = this.GetLocalDbTableSnapshot(dbAlias, "customers");
			if (snapshotData == null) {
				Trace.Trc("Table snapshot data not found");
				return null;
			}
			string baseSql = snapshotData.SelectSQL;
			const string partialFilterName = ":PartialLocalDBCustomersFilter";
			// Replacing the :VisibilityList placeholder with the column name turns a clause such
			// as visibility_criteria_id IN (:VisibilityList) into a self-comparison that accepts
			// any non-null value.
			SqlParserCollection sqlParserCollection = new SqlParserCollection(baseSql.Replace(":VisibilityList", "visibility_criteria_id"));
			// Only the partial filter token is removed from each condition; the rest of that
			// condition text stays.
			sqlParserCollection.Items.Where(t => t.Conditions.Contains(partialFilterName)).ToList().ForEach(t => t.Conditions = t.Conditions.Replace(partialFilterName, ""));
			sqlParserCollection.Items.ToList().ForEach(t => {
				t.AdditionalConditions = string.Format("{0}.id={1} ", t.GetTableAlias("customers"), customerID);
				t.AdditionalQueryClauses = snapshotData.GetQueryClausesForProvider(cmd.Connection.Provider).Select(x => x.Clause).ToList();
			});
			cmd.CommandText = sqlParserCollection.ToString();
			return DbExtensions.SelectRecord<DbCustomer>(cmd);

		} catch (Exception ex) {
			Trace.LogException(ex, "Database alias: " + dbAlias);
			throw;
		} finally {
			this.CloseCommand(cmd);
		}
	}
	/// <summary>
	/// Returns the highest number used by automatic "AUTO-" cards, as text.
	/// </summary>
	public string GetMaxAutomaticCardNumber(string dbAlias) {

		GenericDbCommand cmd = null;
		Trace.Trc("GetMaxAutomaticCardNumber. Alias={0}", dbAlias);
		try {
			cmd = this.CreateCommand(dbAlias);

			// Seleziono da substr 6 per saltare AUTO-
			cmd.CommandText = string.Format(
				"SELECT COALESCE(MAX(SUBSTR(card_num,6,6)),{0}) FROM customers WHERE card_num LIKE {1}", SqlHelper.Quote("0"), SqlHelper.Quote("AUTO-%"));

			return (string)cmd.ExecuteScalar();

		} catch (Exception ex) {
			Trace.LogException(ex, "Database alias: " + dbAlias);
			throw;
		} finally {
			this.CloseCommand(cmd);
		}
	}

	// GetCustomerDetailsByDescription ***************************
	/// <summary>
	/// GetCustomerDetailsByDescription
	/// </summary>
	/// <param name="dbAlias">dbAlias</param>
	/// <param name="description">description</param>
	/// <param name="includeNoManualInput">include customers w no_manual_input==true</param>
	/// <param name="visibilityList">visibilityList</param>
	/// <returns></returns>
	public DbCustomer[] GetCustomerDetailsByDescription(string dbAlias, string description, bool includeNoManualInput, string visibilityList) {
		GenericDbCommand cmd = null;
		var sw = Stopwatch.StartNew();
		Trace.Trc("GetCustomerDetailsByDescription. Alias={0}, Description='{1}'", dbAlias, description);
		try {
			cmd = this.CreateCommand(dbAlias);
			// Sintesi:
			// - Search in customers.card_num , description , first_name
			// - also on fiscal_vat_number, fiscal_code
			// - also inside all their additional cards card_num (DbCustomerAdditionalCards.card_num)
			// - If the first char is a "%", the query is executed on LIKE patter of fiscal vat number and fiscal code (without %)
			string descriptionWU = description;
			// The leading "%" is removed only from the pattern used for the fiscal VAT number and
			// fiscal code. Card, name and additional-card patterns keep the original text, so
			// "%123" searches fiscal fields with "123" and the others with "%123".
			if (descriptionWU.StartsWith("%")) {
				// if the first char is a "%", then I will be search this pattern ignoring the first char, otherwise, if I search on Description with this %
				// I was taking ALL the records, giving a lot of problem
				descriptionWU = descriptionWU.Substring(1);
			}

			// Card numbers containing "?" or "*" are excluded. When includeNoManualInput is false,
			// customers flagged no_manual_input or balance_on_card are dropped too. Only customers
			// valid at the current time are kept, and ROWNUM caps the result at 500 rows.
			string sql = string.Format(@"SELECT * FROM customers WHERE (card_num LIKE {0} OR UPPER(description || CASE WHEN first_name IS NULL THEN '' ELSE ' ' || first_name END) LIKE {0} OR UPPER(fiscal_vat_number) LIKE {1} OR UPPER(fiscal_code) LIKE {1} OR id in (SELECT customer_id FROM customer_additional_cards WHERE UPPER(card_num) LIKE {0})) AND card_num NOT LIKE '%?%' AND card_num NOT LIKE '%*%' {2} " + DbExtensions.GetSQLConditionValidity(DateTime.Now) + " AND ROWNUM <= {3}",
				SqlHelper.Quote(description),
				SqlHelper.Quote(descriptionWU),
				!includeNoManualInput ? "AND no_manual_input=0 AND balance_on_card=0 " : "",
				500);
			// The visibility filter is appended after the ROWNUM condition and only when the list
			// is not exactly empty.
			if (visibilityList != "") {
				sql += " AND visibility_criteria_id IN (" + ToIdList(visibilityList) + ")";
			}

			sql += "ORDER BY description";

			// The same 500 limit is passed to SelectRecordArray as well as to the SQL.
			return DbExtensions.SelectRecordArray<DbCustomer>(cmd, sql, 500);

		} catch (Exception ex) {
			Trace.LogException(ex, "Database alias: " + dbAlias);
			throw;
		} finally {
			this.CloseCommand(cmd);
			if (sw.ElapsedMilliseconds > 1000) {
				Trace.Trc("GetCustomerDetailsByDescription. Alias={0}, Description='{1}' end in {2} ms", dbAlias, description, sw.ElapsedMilliseconds);
			}
		}
	}

	/// <summary>
	/// A null additionalConditions means the search has no extra filter.
	/// </summary>
	public DbCodeDescription[] GetCustomersByDescription(string dbAlias, string description, bool includeNoManualInput, string visibilityList) {
		return this.GetCustomersByDescriptionAndAdditionalConditions(dbAlias, description, includeNoManualInput, visibilityList, null);
	}

	public DbCodeDescription[] GetCustomersByDescriptionAndAdditionalConditions(string dbAlias, string description, bool includeNoManualInput, string visibilityList, string additionalConditions) {
		GenericDbCommand cmd = null;
		var sw = Stopwatch.StartNew();
		Trace.Trc("GetCustomersByDescription. Alias={0}, Description='{1}'", dbAlias, description);
		try {
			cmd = this.CreateCommand(dbAlias);
			// The whole statement, including the 500-row cap and the validity check against the
			// current time, comes from the DbExtensions helper.
			string sql = DbExtensions.GetSQLStatementSearchByPattern(description, includeNoManualInput, 500, visibilityList, additionalConditions, DateTime.Now);
			return DbExtensions.SelectRecordArray<DbCodeDescription>(cmd, sql, 500);

        } catch (Exception ex) {
            Trace.LogException(ex, "Database alias: " + dbAlias);
			throw;
		} finally {
			this.CloseCommand(cmd);
			if (sw.ElapsedMilliseconds > 1000) {
				Trace.Trc("GetCustomersByDescription. Alias={0}, Description='{1}' end in {2} ms", dbAlias, description, sw.ElapsedMilliseconds);
			}
		}
	}

	// GetCostCentersByDescription ***************************
	public DbCodeDescription[] GetCostCentersByDescription(string dbAlias, string description, int shopId) {
		Trace.Trc("GetCostCentersByDescription. Alias={0}, Description='{1}' shopId={2}", dbAlias, description, shopId);

		GenericDbCommand cmd = null;
		try {
			cmd = this.CreateCommand(dbAlias);
			// Only valid cost centers are returned, matched on code or upper-cased description.
			// The :VisibilityList placeholder is filled next from the shop's visibility string.
			string sql = string.Format(@"SELECT code, description FROM cost_centers WHERE (code LIKE {0} OR UPPER(description) LIKE {0}) AND is_valid=1 AND ROWNUM <= {1} AND visibility_criteria_id IN (:VisibilityList) ORDER BY code",
				SqlHelper.Quote(description),
				500);
			// The visibility string is read with the same command, before CommandText is set for
			// the search.
			var visibilityString = VisibilityRetriever.GetVisibilityString(cmd, shopId.ToString());
			SqlHelper.SubstituteVisibilityList(ref sql, visibilityString);
			cmd.CommandText = sql;
			return DbExtensions.SelectRecordArray<DbCodeDescription>(cmd, sql, 500);

		} catch (Exception ex) {
			Trace.LogException(ex, "Database alias: " + dbAlias);
			throw;
		} finally {
			this.CloseCommand(cmd);
		}
	}

	/// <summary>
	/// Obtains the spent passages and the the spent amount for the date order for the customer order
	/// </summary>
	/// <param name="subsidyID"></param>
	/// <param name="cardNum"></param>
	/// <param name="startDate"></param>
	/// <param name="numPassages"></param>
	/// <param name="amountSpent"></param>
	[Obsolete("Please use GetSubsidyPassagesSpentInTimeSlot")]
	public void GetSubsidyPassagesSpent(string dbAlias, int subsidyID, string cardNum, DateTime startDate, ref int numPassages, ref decimal amountSpent) {
		// Splits startDate into its date and its time of day in seconds, so 14:30 becomes 52200,
		// and passes 0 as the end time. The period end comes from PeriodEndFallback, applied to
		// the subsidy record read with a second command on the same alias.
		GetSubsidyPassagesSpentInTimeSlot2(dbAlias, subsidyID, cardNum, startDate.Date, DbSubsidy.PeriodEndFallback(DataMgr.SelectRecord<DbSubsidy>(new DbDataAccess(CreateCommand(dbAlias)), subsidyID),startDate), (int)startDate.TimeOfDay.TotalSeconds, 0, ref numPassages, ref amountSpent);
	}
	/// <summary>
	/// Obtains the spent passages and the the spent amount for the date order for the customer order
	/// </summary>
	/// <param name="subsidyID"></param>
	/// <param name="cardNum"></param>
	/// <param name="startDate"></param>
	/// <param name="startTimeSeconds">Obtained in seconds through TimeSpan.TotalSeconds</param>
	/// <param name="endTimeSeconds">Obtained in seconds through TimeSpan.TotalSeconds</param>
	/// <param name="numPassages"></param>
	/// <param name="amountSpent"></param>
	[Obsolete("Please use overloaded version")]
	public void GetSubsidyPassagesSpentInTimeSlot(string dbAlias, int subsidyID, string cardNum, DateTime startDate, int startTimeSeconds, int endTimeSeconds, ref int numPassages, ref decimal amountSpent) {
		// The caller's start and end seconds are passed through unchanged. Only the period end is
		// derived, from the subsidy record and startDate.
		GetSubsidyPassagesSpentInTimeSlot2(dbAlias, subsidyID, cardNum, startDate, DbSubsidy.PeriodEndFallback(DataMgr.SelectRecord<DbSubsidy>(new DbDataAccess(CreateCommand(dbAlias)), subsidyID),startDate), startTimeSeconds, endTimeSeconds, ref numPassages, ref amountSpent);
	}
}
}
