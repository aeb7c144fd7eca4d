/*
 * Builds the XML sections of a statistics report and gathers the dataset they are read from.
 * FillDataset either queries the central database directly or, when the till is offline, in
 * training, or after a central failure, builds a temporary SQLite file of transactions and
 * attaches it as trans_db before calling GetReportData. That file is created by
 * CreateTransactionsDatabaseFile from the column metadata in transaction_tables_fields.
 * CreateTransactionsDatabase then fills it from this till's local files and from the report
 * transactions returned by the other tills' message queues. The Add* writers each read one named
 * DataTable, or the open suspensions, and emit one element tree through the shared
 * XmlStringWriter.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
  public partial class ReportGenerator
  {
    /// <summary>
    /// Writes a num-bills element with one child group per document kind, all read from the first
    /// row of StatNumBills, so that table must have at least one row.
    /// </summary>
    private void AddNumBills(DataSet dataset, BusinessLogic.XmlStringWriter writer)
    {
      Trace.Trc("ReportGenerator.AddNumBills");
      DataTable table = dataset.Tables["StatNumBills"];
      DataRow dataRow = table.Rows[0];
      writer.WriteStartElement("num-bills");
      // Empty cells, which include DBNull because its ToString is empty, are set to 0 so the
      // Convert.ToInt32 calls below do not fail on missing aggregates.
      for (int columnIndex = 0; columnIndex < table.Columns.Count; ++columnIndex)
      {
        if (dataRow[columnIndex].ToString() == "")
          dataRow[columnIndex] = 0.0M;
      }
      writer.WriteStartElement("fiscal-bills");
      writer.WriteElement("num-fiscal-bills", (object) Convert.ToInt32(dataRow["num_fiscal"]));
      // The min and max number elements are only emitted when positive, so a period without
      // documents of a kind omits them instead of printing 0.
      if (SafeConvert.ToInt32(dataRow["num_min_fiscal"]) > 0)
        writer.WriteElement("min-num-fiscal-bills", (object) Convert.ToInt32(dataRow["num_min_fiscal"]));
      if (SafeConvert.ToInt32(dataRow["num_max_fiscal"]) > 0)
        writer.WriteElement("max-num-fiscal-bills", (object) Convert.ToInt32(dataRow["num_max_fiscal"]));
      writer.WriteElement("amount-fiscal-bills", dataRow["amount_fiscal"]);
      writer.WriteElement("notprinted-fiscal-bills", dataRow["amount_notprinted_fiscal"]);
      writer.WriteElement("prepay-amount-fiscal-bills", dataRow["amount_prepay_fiscal"]);
      writer.WriteEndElement();
      writer.WriteStartElement("fiscal-invoices");
      writer.WriteElement("num-fiscal-invoices", (object) Convert.ToInt32(dataRow["num_invoices"]));
      if (SafeConvert.ToInt32(dataRow["num_min_invoices"]) > 0)
        writer.WriteElement("min-num-fiscal-invoices", (object) Convert.ToInt32(dataRow["num_min_invoices"]));
      if (SafeConvert.ToInt32(dataRow["num_max_invoices"]) > 0)
        writer.WriteElement("max-num-fiscal-invoices", (object) Convert.ToInt32(dataRow["num_max_invoices"]));
      writer.WriteElement("amount-fiscal-invoices", dataRow["amount_invoices"]);
      writer.WriteElement("notprinted-fiscal-invoices", dataRow["amount_notprinted_invoices"]);
      writer.WriteElement("prepay-amount-fiscal-invoices", dataRow["amount_prepay_invoices"]);
      writer.WriteEndElement();
      writer.WriteStartElement("fiscal-invoices-bills");
      writer.WriteElement("num-fiscal-invoices-bills", (object) Convert.ToInt32(dataRow["num_invoicebills"]));
      if (SafeConvert.ToInt32(dataRow["num_min_invoicebills"]) > 0)
        writer.WriteElement("min-num-fiscal-invoices-bills", (object) Convert.ToInt32(dataRow["num_min_invoicebills"]));
      if (SafeConvert.ToInt32(dataRow["num_max_invoicebills"]) > 0)
        writer.WriteElement("max-num-fiscal-invoices-bills", (object) Convert.ToInt32(dataRow["num_max_invoicebills"]));
      writer.WriteElement("amount-fiscal-invoices-bills", dataRow["amount_invoicebills"]);
      writer.WriteElement("notprinted-fiscal-invoices-bills", dataRow["amount_notprinted_invoicebills"]);
      writer.WriteElement("prepay-amount-fiscal-invoices-bills", dataRow["amount_prepay_invoicebills"]);
      writer.WriteEndElement();
      writer.WriteStartElement("fiscal-receipts");
      writer.WriteElement("num-fiscal-receipts", (object) Convert.ToInt32(dataRow["num_receipts"]));
      if (SafeConvert.ToInt32(dataRow["num_min_receipts"]) > 0)
        writer.WriteElement("min-num-fiscal-receipts", (object) Convert.ToInt32(dataRow["num_min_receipts"]));
      if (SafeConvert.ToInt32(dataRow["num_max_receipts"]) > 0)
        writer.WriteElement("max-num-fiscal-receipts", (object) Convert.ToInt32(dataRow["num_max_receipts"]));
      writer.WriteElement("amount-fiscal-receipts", dataRow["amount_receipts"]);
      writer.WriteElement("notprinted-fiscal-receipts", dataRow["amount_notprinted_receipts"]);
      writer.WriteElement("prepay-amount-fiscal-receipts", dataRow["amount_prepay_receipts"]);
      writer.WriteEndElement();
      writer.WriteStartElement("nonfiscal-bills");
      writer.WriteElement("num-nonfiscal-bills", (object) Convert.ToInt32(dataRow["num_nonfiscal"]));
      if (SafeConvert.ToInt32(dataRow["num_min_nonfiscal"]) > 0)
        writer.WriteElement("min-num-nonfiscal-bills", (object) Convert.ToInt32(dataRow["num_min_nonfiscal"]));
      if (SafeConvert.ToInt32(dataRow["num_max_nonfiscal"]) > 0)
        writer.WriteElement("max-num-nonfiscal-bills", (object) Convert.ToInt32(dataRow["num_max_nonfiscal"]));
      writer.WriteElement("amount-nonfiscal-bills", dataRow["amount_nonfiscal"]);
      writer.WriteElement("notprinted-nonfiscal-bills", dataRow["amount_notprinted_nonfiscal"]);
      writer.WriteElement("prepay-amount-nonfiscal-bills", dataRow["amount_prepay_nonfiscal"]);
      writer.WriteEndElement();
      writer.WriteStartElement("table-guests");
      writer.WriteElement("num-guests", (object) Convert.ToInt32(dataRow["num_guests"]));
      writer.WriteEndElement();
      writer.WriteEndElement();
    }

    /// <summary>
    /// Emits one transaction element for each row of StatDeletedTrans, in table order; an empty
    /// table still produces an empty delete-trans element.
    /// </summary>
    private void AddDeleteTrans(DataSet dataset, BusinessLogic.XmlStringWriter writer)
    {
      Trace.Trc("ReportGenerator.AddDeleteTrans");
      writer.WriteStartElement("delete-trans");
      foreach (DataRow row in (InternalDataCollectionBase) dataset.Tables["StatDeletedTrans"].Rows)
      {
        writer.WriteStartElement("transaction");
        writer.WriteElement("trans-datetime", row["trans_date"]);
        writer.WriteElement("trans-deltime", row["delete_time"]);
        writer.WriteElement("till-code", row["till_code"]);
        // Converted to string so a null operator code is written as an empty value rather than a
        // DBNull object.
        writer.WriteElement("delete-operator-code", (object) row["delete_op_code"].ToString());
        writer.WriteElement("amount", row["sum_amount"]);
        writer.WriteElement("prepayment-amount", row["sum_prepay_amount"]);
        writer.WriteElement("trans-number", (object) Convert.ToInt32(row["trans_num"]));
        writer.WriteEndElement();
      }
      writer.WriteEndElement();
    }

    /// <summary>
    /// Emits one transaction element per row of StatReversalTrans; some columns are optional and
    /// are only written when the table defines them.
    /// </summary>
    private void AddReversalTrans(DataSet dataset, BusinessLogic.XmlStringWriter writer)
    {
      Trace.Trc("ReportGenerator.AddReversalTrans");
      writer.WriteStartElement("reversal-trans");
      DataTable table = dataset.Tables["StatReversalTrans"];
      foreach (DataRow row in (InternalDataCollectionBase) table.Rows)
      {
        writer.WriteStartElement("transaction");
        writer.WriteElement("trans-datetime", row["trans_date"]);
        writer.WriteElement("till-code", row["till_code"]);
        // The operator code and description columns are probed with Columns.Contains, so datasets
        // built without them still produce valid output, just without these elements.
        if (table.Columns.Contains("delete_operator_code"))
          writer.WriteElement("delete-operator-code", (object) row["delete_operator_code"].ToString());
        if (table.Columns.Contains("delete_operator_description"))
          writer.WriteElement("delete-operator-description", (object) row["delete_operator_description"].ToString());
        writer.WriteElement("amount", row["sum_amount"]);
        writer.WriteElement("prepayment-amount", row["sum_prepay_amount"]);
        writer.WriteElement("article-quantity", row["article_quantity"]);
        writer.WriteElement("trans-number", (object) Convert.ToInt32(row["trans_num"]));
        // Both conditions are needed: the column check avoids an exception on tables lacking it,
        // and the > 0 test leaves out reversals with no recorded original number.
        if (table.Columns.Contains("original_trans_num") && Convert.ToInt32(row["original_trans_num"]) > 0)
          writer.WriteElement("original-trans-number", (object) Convert.ToInt32(row["original_trans_num"]));
        if (table.Columns.Contains("original_split_num") && Convert.ToInt32(row["original_split_num"]) > 0)
          writer.WriteElement("original-split-number", (object) Convert.ToInt32(row["original_split_num"]));
        writer.WriteElement("original-trans-date", row["original_trans_date"]);
        writer.WriteEndElement();
      }
      writer.WriteEndElement();
    }

    /// <summary>
    /// Lists the open suspended tables returned for the report operator; a null result writes no
    /// open-tables element at all, while an empty array writes an empty one.
    /// </summary>
    private void AddOpenTables(BusinessLogic.XmlStringWriter writer, ReportInputParameters param)
    {
      Trace.Trc("ReportGenerator.AddOpenTables");
      DbSuspendedTable[] openTables = this.BL.DBM.Suspensions.GetOpenTables(param.OperatorID);
      if (openTables == null)
        return;
      writer.WriteStartElement("open-tables");
      foreach (DbSuspendedTable dbSuspendedTable in openTables)
      {
        DbTable tableById = this.BL.DB.GetTableByID(dbSuspendedTable.TableID);
        // Suspensions whose table ID no longer resolves to a table are skipped silently.
        if (tableById != null)
        {
          DbHall hallById = this.BL.DB.GetHallByID(tableById.HallID);
          string creationOperator = "";
          // The creator text is only built for a positive operator ID that resolves, e.g. code 7
          // with description Anna gives "7 - Anna"; otherwise the creation-operator element is
          // omitted.
          if (dbSuspendedTable.CreationOperatorID > 0)
          {
            DbOperator operatorById = this.BL.DB.GetOperatorByID(dbSuspendedTable.CreationOperatorID);
            if (operatorById != null)
              creationOperator = string.Format("{0} - {1}", operatorById.Code, operatorById.Description);
          }
          int guests = 0;
          // Zero or negative guest counts are written as 0.
          if (dbSuspendedTable.GuestsNum > 0)
            guests = dbSuspendedTable.GuestsNum;
          writer.WriteStartElement("table");
          writer.WriteElement("hall-code", (object) hallById.Code);
          writer.WriteElement("hall-descr", (object) hallById.Description);
          writer.WriteElement("table-code", (object) tableById.Code);
          writer.WriteElement("bill-num", (object) dbSuspendedTable.BillNum);
          writer.WriteElement("guests", (object) guests);
          writer.WriteElement("subtotal", (object) dbSuspendedTable.Subtotal);
          writer.WriteElement("promoted-subtotal", (object) dbSuspendedTable.PromotedSubtotal);
          if (!string.IsNullOrEmpty(creationOperator))
            writer.WriteElement("creation-operator", (object) creationOperator);
          writer.WriteEndElement();
        }
      }
      writer.WriteEndElement();
    }

    /// <summary>
    /// Packs the loose arguments into ReportInputParameters and delegates; UseLocalDB is copied
    /// back through the ref parameter so the caller learns whether the report fell back to local
    /// data.
    /// </summary>
    public DataSet FillDataset(
      DateTime dateTimeFrom,
      DateTime dateTimeTo,
      bool useBookkeepingDate,
      int tillID,
      int shopID,
      int operatorID,
      int operatorLanguageID,
      ref bool useLocalDB,
      bool training,
      string transactionFilePatternOverride,
      ReportInputParameters.ReportPurpose purpose,
      out List<P2PTill> p2pTills,
      out List<P2PTill> nonIncludedTills)
    {
      ReportInputParameters reportParameters = new ReportInputParameters(dateTimeFrom, dateTimeTo, tillID, shopID, operatorID, operatorLanguageID, useLocalDB);
      reportParameters.Purpose = purpose;
      DataSet dataset = this.FillDataset(reportParameters, training, transactionFilePatternOverride, out p2pTills, out nonIncludedTills);
      useLocalDB = reportParameters.UseLocalDB;
      return dataset;
    }

    /// <summary>
    /// Fills the report dataset, preferring the central database and falling back to a locally
    /// built transactions database. Training forces local mode, as does an offline central
    /// connection, which also shows a warning when messages are enabled. The loop runs at most
    /// twice: a central failure switches to local and retries, a local failure ends the loop, and
    /// dataset stays null if nothing succeeded.
    /// </summary>
    public DataSet FillDataset(
      ReportInputParameters reportParameters,
      bool training,
      string transactionFilePatternOverride,
      out List<P2PTill> p2pTills,
      out List<P2PTill> nonIncludedTills)
    {
      DataSet dataset = null;
      p2pTills = new List<P2PTill>();
      nonIncludedTills = new List<P2PTill>();
      if (training)
        reportParameters.UseLocalDB = true;
      if (!reportParameters.UseLocalDB && !this.BL.DBM.Online)
      {
        if (reportParameters.ShowMessages)
          this.BL.MsgWarning(Trl.T("The till is offline, the report will be executed\nusing the data of the other cash registers"), int.MaxValue);
        reportParameters.UseLocalDB = true;
      }
      // The plugin hook runs after the local/central decision, so it sees the final UseLocalDB
      // value before any query.
      this.BL.PM.BeforeFillReportDataSet(reportParameters, training);
      Trace.Trc("ReportGenerator.FillDataset: enter (uselocaldb = {0})", reportParameters.UseLocalDB);
      bool retry = true;
      while (retry)
      {
        GenericDbConnection conn = null;
        GenericDbCommand _cmd = null;
        try
        {
          retry = false;
          // In central mode _cmd stays null and GetReportData receives null; only local mode opens
          // a connection and attaches the built SQLite file as trans_db on that command.
          if (reportParameters.UseLocalDB)
          {
            string reportDirectory = this.CreateTransactionsDatabase(reportParameters, training, transactionFilePatternOverride, out p2pTills, out nonIncludedTills);
            conn = this.BL.DB.CreateConnection();
            _cmd = conn.CreateCommand();
            Trace.Trc("Attaching trans_db Database");
            this.BL.DBM.AttachExtraDatabase(_cmd, "trans_db", reportDirectory, null);
          }
          dataset = this.GetReportData(reportParameters, _cmd);
          this.AddSpecialDataForSweden(dataset, reportParameters.StartDate, reportParameters.EndDate, reportParameters.UseBookkeepingDate, reportParameters.TillID, reportParameters.ShopID, reportParameters.OperatorID, training);
          this.BL.PM.UpdateReportDataset(dataset, reportParameters, _cmd);
        }
        catch (Exception ex)
        {
          // A failure in local mode is final; retry is already false and continue just leaves the
          // loop after the finally block runs.
          if (reportParameters.UseLocalDB)
          {
            retry = false;
            Trace.Log("FillDataset failed using LocalDB: {0}", ex.Message);
            continue;
          }
          Trace.Log("FillDataset failed: {0}", ex.Message);
          // Switching UseLocalDB here means the next pass builds and attaches the local
          // transactions database.
          retry = true;
          reportParameters.UseLocalDB = true;
          Trace.Log("FillDataset retry using LocalDB");
          continue;
        }
        finally
        {
          // The detach runs in finally so the attached file is released whether the queries
          // succeeded or threw; a detach error is logged and does not hide the report result.
          if (reportParameters.UseLocalDB)
          {
            Trace.Trc("DETACHING trans_db at the end of FillDataset");
            if (_cmd != null)
            {
              try
              {
                _cmd.CommandText = "DETACH DATABASE trans_db";
                _cmd.ExecuteNonQuery();
              }
              catch (Exception ex)
              {
                Trace.LogException(ex, false);
              }
              _cmd.Dispose();
            }
            this.BL.DB.CloseConnection(conn);
          }
          Trace.Trc("ReportGenerator.FillDataset: exit");
        }
      }
      return dataset;
    }

    /// <summary>
    /// Returns a one-row ReportParameter table with a single boolean column use_local_db holding
    /// the flag's current value.
    /// </summary>
    private DataTable CreateReportParameterDataTable(ReportInputParameters reportParameters)
    {
      string columnName = "use_local_db";
      DataTable reportParameterDataTable = new DataTable("ReportParameter")
      {
        Columns = {
          {
            columnName,
            typeof (bool)
          }
        }
      };
      DataRow row = reportParameterDataTable.NewRow();
      row[columnName] = reportParameters.UseLocalDB;
      reportParameterDataTable.Rows.Add(row);
      return reportParameterDataTable;
    }

    /// <summary>
    /// Creates a new empty SQLite file whose tables mirror transaction_tables_fields and returns
    /// its path, or null on failure. The lock keeps concurrent report runs from sweeping or
    /// choosing the same file at the same time.
    /// </summary>
    private string CreateTransactionsDatabaseFile()
    {
      lock (this._createTransactionsDatabaseFileLockObject)
      {
        // Files not accessed for more than 300 seconds are removed first; the trailing wildcard
        // also matches side files next to each .sqlite. Files in use that cannot be deleted are
        // logged and skipped.
        foreach (string file in Directory.GetFiles(this.BL.DBM.LocalDbDirectory, "Transactions_*.sqlite*"))
        {
          try
          {
            if ((DateTime.Now - File.GetLastAccessTime(file)).TotalSeconds > 300.0)
              File.Delete(file);
          }
          catch (Exception ex)
          {
            Trace.LogException(ex, false);
          }
        }
        string databaseFile = null;
        int fileIndex = 1;
        // Picks the lowest unused index, e.g. if Transactions_1 and Transactions_2 exist the new
        // file is Transactions_3.sqlite; the directory string is concatenated directly, so it must
        // end with a path separator.
        while (true)
        {
          string candidate = string.Format("{0}Transactions_{1}.sqlite", BL.DBM.LocalDbDirectory, fileIndex);
          if (!File.Exists(candidate))
          {
            databaseFile = candidate;
            break;
          }
          ++fileIndex;
        }
        GenericDbConnection genericDbConnection = null;
        GenericDbCommand genericDbCommand = null;
        try
        {
          genericDbConnection = this.BL.DBM.CreateDirectConnection(databaseFile, true, true);
          genericDbCommand = genericDbConnection.CreateCommand();
          // The table list comes from the main database's metadata, not from the new file; with no
          // rows the file is created with no tables.
          DataTable dt = this.BL.DB.ExecuteDataTable("SELECT DISTINCT table_name FROM transaction_tables_fields");
          if (dt.Rows.Count == 0)
            Trace.Trc("WARNING - No table information loaded from transaction_tables_fields");
          foreach (DataRow row in (InternalDataCollectionBase) dt.Rows)
          {
            // Columns are read ordered by column_id so the CREATE TABLE column order matches the
            // metadata order.
            DataTable dataTable = this.BL.DB.ExecuteDataTable(string.Format("SELECT * FROM transaction_tables_fields WHERE table_name='{0}' ORDER BY column_id", row["table_name"].ToString().Replace("'", "''")));
            string tableName = row["table_name"].ToString();
            string createSql = "CREATE TABLE " + tableName + "(\n";
            foreach (DataRow dataRow in (InternalDataCollectionBase) dataTable.Rows)
            {
              string name = dataRow["column_name"].ToString();
              string columnType = dataRow["data_type"].ToString();
              int precision = SafeConvert.ToInt32(dataRow["data_precision"]);
              int scale = SafeConvert.ToInt32(dataRow["data_scale"]);
              switch (columnType)
              {
                case "NUMBER":
                case "DECIMAL":
                case "NUMERIC":
                  // && binds tighter than ||, so a column becomes REAL when its scale is positive
                  // or when its precision is at least 30 and its name lacks the I_ prefix. E.g.
                  // NUMBER(10,2) gives REAL, NUMBER(38,0) named AMOUNT gives REAL, I_COUNT
                  // NUMBER(38,0) gives INTEGER.
                  if (!name.StartsWith("I_") && precision >= 30 || scale > 0)
                    columnType = "REAL";
                  else
                    columnType = "INTEGER";
                  break;
                case "MONEY":
                case "FLOAT":
                case "REAL":
                case "DOUBLE PRECISION":
                  columnType = "REAL";
                  break;
                case "INTEGER":
                case "BIT":
                case "INT":
                  columnType = "INTEGER";
                  break;
                case "VARCHAR2":
                case "VARCHAR":
                case "NVARCHAR2":
                case "NVARCHAR":
                case "CHARACTER VARYING":
                case "CHARACTER":
                case "CLOB":
                case "TEXT":
                case "NTEXT":
                  columnType = "TEXT";
                  break;
                case "SMALLDATETIME":
                case "DATETIME":
                case "DATE":
                case "TIMESTAMP":
                case "TIMESTAMP WITHOUT TIME ZONE":
                  columnType = "DATE";
                  break;
                case "IMAGE":
                case "VARBINARY":
                case "BLOB":
                case "BYTEA":
                  columnType = "BLOB";
                  break;
                // Unknown source types are logged and passed through unchanged into the CREATE
                // statement.
                default:
                  Trace.Trc("Unknown field type {0} {1} {2}", tableName, name, columnType);
                  break;
              }
              createSql = createSql + name + " " + columnType + ",\n";
            }
            // Strips the trailing comma and newline added after the last column before closing the
            // column list.
            createSql = createSql.Substring(0, createSql.Length - 2) + "\n)";
            genericDbCommand.CommandText = createSql;
            // A failing CREATE is logged and the remaining tables are still created.
            try
            {
              genericDbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
              Trace.LogException(ex);
            }
          }
          genericDbCommand.Dispose();
          genericDbConnection.Close();
          return databaseFile;
        }
        catch (Exception ex)
        {
          Trace.LogException(ex);
          if (genericDbCommand != null)
            genericDbCommand.Dispose();
          if (genericDbConnection != null)
            genericDbConnection.Close();
        }
        return null;
      }
    }

    /// <summary>
    /// Fills the file from CreateTransactionsDatabaseFile and returns its path. The own till's
    /// local data and the other tills' data are each included only when the till filter allows
    /// them. p2pTills receives the tills that answered, and nonIncludedTills the enabled tills that
    /// did not; errors are logged, and the path is returned even if filling stopped partway.
    /// </summary>
    private string CreateTransactionsDatabase(
      ReportInputParameters reportParameters,
      bool training,
      string transactionFilePatternOverride,
      out List<P2PTill> p2pTills,
      out List<P2PTill> nonIncludedTills)
    {
      string reportDatabase = null;
      List<P2PTill> tmpP2pTills = new List<P2PTill>();
      nonIncludedTills = new List<P2PTill>();
      Trace.Log("Access to local DB by FillDataset");
      GenericDbConnection genericDbConnection = null;
      GenericDbCommand genericDbCommand = null;
      try
      {
        reportDatabase = this.CreateTransactionsDatabaseFile();
        genericDbConnection = this.BL.DBM.CreateDirectConnection(reportDatabase, false, false);
        genericDbCommand = genericDbConnection.CreateCommand();
        // All inserts share one transaction on one command so the bulk load is committed in a
        // single step.
        genericDbCommand.Transaction = genericDbConnection.BeginTransaction();
        int insertSqlCount = 0;
        // This till's own transaction files are parsed when the report covers all tills (TillID 0)
        // or exactly this till.
        if (reportParameters.TillID == 0 || this.BL.DB.Till.ID == reportParameters.TillID)
          this.ParseLocalDatabase(genericDbCommand, reportParameters.StartDate, reportParameters.EndDate, reportParameters.UseBookkeepingDate, reportParameters.OperatorID, training, transactionFilePatternOverride, ref insertSqlCount);
        ConcurrentBag<StringCollection> p2pTransactions = new ConcurrentBag<StringCollection>();
        if (reportParameters.TillID == 0 || this.BL.DB.Till.ID != reportParameters.TillID)
        {
          // Remote tills are queried in parallel, skipping order-taking-only tills and any whose
          // shop or till does not match a non-zero filter. Results are only collected here; the
          // database insert happens afterwards on this thread because the command and its
          // transaction are not shared with the workers.
          Parallel.ForEach<MessageQueueManager>(Enumerable.Where<MessageQueueManager>(this.BL.MSP.ActiveQueues, q => !q.TillIsOrderTakingOnly), queue =>
          {
            if (reportParameters.ShopID != 0 && queue.ShopID != reportParameters.ShopID || reportParameters.TillID != 0 && queue.TillID != reportParameters.TillID)
              return;
            try
            {
              StringCollection reportTransactions = this.BL.MSP.GetReportTransactions(queue.DestinationIpAddress, reportParameters.StartDate, reportParameters.EndDate, reportParameters.UseBookkeepingDate, reportParameters.OperatorID, training, transactionFilePatternOverride);
              // A null answer means the till contributed nothing, so it is not added to the
              // responding tills either.
              if (reportTransactions == null)
                return;
              P2PTill p2pTill = new P2PTill()
              {
                TillCode = queue.TillCode,
                TillDescription = queue.TillDescription,
                ShopCode = queue.ShopCode,
                ShopDescription = queue.ShopDescription
              };
              // The List is not thread-safe, so adding to it and to the bag under one lock keeps
              // the two collections growing together.
              lock (p2pTransactions)
              {
                p2pTransactions.Add(reportTransactions);
                tmpP2pTills.Add(p2pTill);
              }
            }
            catch (Exception ex)
            {
              Trace.LogException(ex, false);
            }
          });
          // Enabled tills are compared with the responding ones by till code and shop code
          // together; any that did not answer, excluding this till, are reported as not included.
          DataTable dataTable = this.BL.DB.ExecuteDataTable("SELECT tills.id as tillID, tills.code as tillCode, tills.description as tillDescription, shops.code as shopCode, shops.description as shopDescription FROM tills JOIN shops ON (tills.shop_id = shops.id) WHERE tills.enabled = 1 ");
          if (dataTable != null)
          {
            foreach (DataRow dataRow in (InternalDataCollectionBase) dataTable.Rows)
            {
              bool found = false;
              foreach (P2PTill p2pTill in tmpP2pTills)
              {
                if (SafeConvert.ToString(dataRow["tillcode"]) == p2pTill.TillCode && SafeConvert.ToString(dataRow["shopcode"]) == p2pTill.ShopCode)
                  found = true;
              }
              if (!found && SafeConvert.ToInt32(dataRow["tillID"]) != this.BL.DB.Till.ID)
                nonIncludedTills.Add(new P2PTill()
                {
                  TillCode = SafeConvert.ToString(dataRow["tillcode"]),
                  TillDescription = dataRow["tillDescription"].ToString(),
                  ShopCode = SafeConvert.ToString(dataRow["shopcode"]),
                  ShopDescription = dataRow["shopDescription"].ToString()
                });
            }
          }
        }
        // Each returned string is parsed as an XML transaction document and inserted; a document
        // that fails to parse or insert is logged with its content and the rest continue.
        foreach (StringCollection stringCollection in p2pTransactions)
        {
          for (int index = 0; index < stringCollection.Count; ++index)
          {
            try
            {
              XmlDocument xmlDocument = new XmlDocument();
              xmlDocument.LoadXml(stringCollection[index]);
              this.InsertTransactionFile(genericDbCommand, xmlDocument, reportParameters.StartDate, reportParameters.EndDate, reportParameters.UseBookkeepingDate, reportParameters.OperatorID, ref insertSqlCount);
            }
            catch (Exception ex)
            {
              Trace.LogException(ex, "Error inserting transaction " + stringCollection[index], false);
            }
          }
        }
        // The transaction is cleared after commit so the index statements below run outside it.
        genericDbCommand.Transaction.Commit();
        genericDbCommand.Transaction = null;
        // Indexes on transaction_id are created after the bulk insert, one per table whose
        // metadata has that column, to speed up the joins in the report queries.
        foreach (DataRow row in (InternalDataCollectionBase) this.BL.DB.ExecuteDataTable("SELECT table_name FROM transaction_tables_fields WHERE UPPER(column_name)='TRANSACTION_ID'").Rows)
        {
          genericDbCommand.CommandText = string.Format("CREATE INDEX idx_{0} ON {0} (transaction_id)", row["table_name"]);
          genericDbCommand.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        Trace.LogException(ex, false);
      }
      finally
      {
        if (genericDbCommand != null)
          genericDbCommand.Dispose();
        if (genericDbConnection != null)
          genericDbConnection.Close();
      }
      // The out parameter is assigned from the local list because out parameters cannot be
      // captured by the parallel lambda above.
      p2pTills = tmpP2pTills;
      return reportDatabase;
    }

    /// <summary>
    /// Adds extra counters to the dataset only when the system country is Sweden. When online it
    /// fills three cells of the first StatAdditionaInfo row from the central database, then scans
    /// each day's transaction file directory to collect print counts.
    /// </summary>
    private void AddSpecialDataForSweden(
      DataSet dataset,
      DateTime dateTimeFrom,
      DateTime dateTimeTo,
      bool useBookkeepingDate,
      int tillID,
      int shopID,
      int operatorID,
      bool training)
    {
      if (this.BL.DB.SystemParameters.Country != Core.DataClasses.DbSystemParameters.CountryCodes.SE)
        return;
      if (this.BL.DBM.Online)
      {
        // The inner UNION yields one row of drawer and incomplete counts from activity_log and one
        // row of withdrawal counts; the outer SUM collapses them into the single row checked
        // below.
        string sql = string.Format("SELECT SUM(totals.cash_drawer_openings) cash_drawer_openings, SUM(totals.with_drawer_openings) with_drawer_openings, SUM(totals.incomplete_transactions) incomplete_transactions FROM ( SELECT SUM(CASE WHEN (activity_type = 12 OR (activity_type = 6 and function_code in (1,2))) THEN 1 ELSE 0 END) cash_drawer_openings, 0 with_drawer_openings, SUM(CASE WHEN (activity_type = 3) THEN 1 ELSE 0 END) incomplete_transactions FROM activity_log where activity_timestamp BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(dateTimeFrom, false), SqlHelper.TO_DATE(dateTimeTo, false));
        if (tillID != 0)
          sql += string.Format(" AND till_id={0} ", tillID);
        if (shopID != 0)
          sql += string.Format(" AND till_id in (select id from tills where shop_id = {0}) ", shopID);
        // The operator filter applies only to the activity_log part; the withdrawal part is
        // filtered by till and shop only.
        if (operatorID != 0)
          sql += string.Format(" AND operator_id={0} ", operatorID);
        sql = sql + string.Format(" UNION SELECT 0 cash_drawer_openings, COUNT(wt.id) with_drawer_openings, 0 incomplete_transactions FROM withdrawal_transactions wt", new object[0]) + string.Format(" WHERE wt.withdrawal_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(dateTimeFrom, false), SqlHelper.TO_DATE(dateTimeTo, false));
        if (tillID != 0)
          sql += string.Format(" AND wt.till_id={0} ", tillID);
        if (shopID != 0)
          sql += string.Format(" AND wt.shop_id={0} ", shopID);
        sql = sql + "AND wt.delete_operator_id is null " + ") totals";
        DataTable dataTable = this.BL.DB.CentralDbSelectDataTable(sql);
        // The cells are only written when exactly one row comes back; otherwise the dataset keeps
        // its existing values.
        if (dataTable != null && dataTable.Rows.Count == 1)
        {
          dataset.Tables["StatAdditionaInfo"].Rows[0]["cash_drawer_openings"] = dataTable.Rows[0]["cash_drawer_openings"].ToInt32();
          dataset.Tables["StatAdditionaInfo"].Rows[0]["with_drawer_openings"] = dataTable.Rows[0]["with_drawer_openings"].ToInt32();
          dataset.Tables["StatAdditionaInfo"].Rows[0]["incomplete_transactions"] = dataTable.Rows[0]["incomplete_transactions"].ToInt32();
        }
      }
      DateTime day = dateTimeFrom.Date;
      DateTime lastDay = dateTimeTo.Date;
      // With bookkeeping dates the scan widens by one day on each side, since such transactions
      // can sit in neighbouring day folders; a range over days D to D+2 then scans D-1 to D+3.
      if (useBookkeepingDate)
      {
        day = day.AddDays(-1.0);
        lastDay = lastDay.AddDays(1.0);
      }
      while (day <= lastDay)
      {
        string path = this.BL.DB.TransactionsBaseDir + day.ToString("yyyy-MM-dd");
        if (Directory.Exists(path))
        {
          string[] files;
          // Regular Trn files are analysed only outside training, while training files are
          // analysed in both modes, each call flagged with whether the files are training ones.
          if (!training)
          {
            files = Directory.GetFiles(path, "*Trn*#*.xml");
            this.AnalizeDBTransactionFileForPrintCount(files, useBookkeepingDate, dateTimeFrom, dateTimeTo, dataset, false);
          }
          files = Directory.GetFiles(path, "*Training*#*.xml");
          this.AnalizeDBTransactionFileForPrintCount(files, useBookkeepingDate, dateTimeFrom, dateTimeTo, dataset, true);
        }
        day = day.AddDays(1.0);
      }
    }
  }
}
