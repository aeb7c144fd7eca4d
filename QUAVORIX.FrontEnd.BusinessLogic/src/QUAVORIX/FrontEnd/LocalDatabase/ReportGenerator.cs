/*
 * Imports stored transaction files into an SQL database and builds report statistics from the
 * stored transactions. ParseLocalDatabase walks one folder per day, loads the matching transaction
 * and withdrawal XML files and passes each to InsertTransactionFile. That method uses
 * IsDateOperatorValid to drop files outside the date range or belonging to another operator, then
 * turns each child element of the file's root into one INSERT statement. A running transaction id
 * is passed by ref through all these calls, and the one command object has its parameters cleared
 * before each statement. GetReportData builds a list of named SELECT statements and runs them
 * either through that command or through the central database. It then adjusts the bill counts and
 * returns everything as one DataSet.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.ServiceModel;

using QUAVORIX.Serialization;
using QUAVORIX.SharedData;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.VatCalculators;
using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.Configuration;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;



using QUAVORIX.SharedLogic;
namespace QUAVORIX.FrontEnd.LocalDatabase
{
    // Generates reports using the stored transactions
    public partial class ReportGenerator
    {
        /// <summary>
        /// Business-logic object that gives access to the database layer: the transactions base
        /// folder, the date read from a file name, and central-database queries.
        /// </summary>
        readonly private QUAVORIX.FrontEnd.BusinessLogic.BLogic BL;

        /// <summary>
        /// Keeps the given business-logic object and creates the one VatCalculator instance this
        /// generator holds.
        /// </summary>
        public ReportGenerator(QUAVORIX.FrontEnd.BusinessLogic.BLogic bl)
        {
            BL = bl;
            vatCalculator = new VatCalculator();
        }

        #region ImportTransaction
        private readonly object _createTransactionsDatabaseFileLockObject = new object();

        /// <summary>
        /// Table and column names taken from the XML are written straight into the SQL text,
        /// because identifiers cannot be passed as parameters. Only names that start with a letter
        /// or underscore and continue with letters, digits or underscores get through:
        /// "trans_articles" passes, while "trans-articles" or a name with spaces or semicolons does
        /// not.
        /// </summary>
        private static readonly Regex sqlIdentifierRegex = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

        // Parses transactions in the local DB and imports them into the Sqlite Database
        private void ParseLocalDatabase(GenericDbCommand transCmd, DateTime dateTimeFrom, DateTime dateTimeTo, bool useBookkeepingDate, int operatorID, bool training, string transactionFilePatternOverride, ref int transactionID)
        {
            Trace.Trc("Start local database parse");

            // Only the day part drives the folder walk. The exact time bounds are applied later,
            // either to the date in the file name or to the date inside the file.
            DateTime dateOfCheck = dateTimeFrom.Date;
            DateTime lastDateOfCheck = dateTimeTo.Date;

            // With bookkeeping dates, one extra day is scanned on each side and no file-name
            // filter is applied, because the bookkeeping_date inside each file is checked later by
            // IsDateOperatorValid. For example, a range from day D to day E scans the folders for
            // D-1 through E+1.
            if (useBookkeepingDate)
            {
                dateOfCheck = dateOfCheck.AddDays(-1);
                lastDateOfCheck = lastDateOfCheck.AddDays(1);
            }

            // Visits each day inclusively, one folder per day; when the start day is after the end
            // day, nothing is read.
            for (; dateOfCheck <= lastDateOfCheck; dateOfCheck = dateOfCheck.AddDays(1))
            {
                // The base directory is concatenated with the date with no separator added, so it
                // must already end with one. Each folder is named by its day in yyyy-MM-dd form.
                string path = BL.DB.DbTransactionsBaseDir + dateOfCheck.ToString("yyyy-MM-dd");

                // A day with no folder is skipped without error.
                if (Directory.Exists(path))
                {
                    // An override pattern replaces only the transaction-file pattern; the
                    // withdrawal pass below always uses its own fixed patterns. Training mode
                    // picks files with "Training" in the name instead of "Trn".
                    string filePattern = (transactionFilePatternOverride == null)
                        ? (training ? "*Training*#*.xml" : "*Trn*#*.xml")
                        : transactionFilePatternOverride;

                    String[] filenames = Directory.GetFiles(path, filePattern);

                    foreach (string filename in filenames)
                    {
                        // Compares the date parsed from the file name with the full from/to
                        // DateTimes, including their time of day, so files outside the exact
                        // bounds are skipped before they are opened.
                        if (!useBookkeepingDate) //filter name by trans_date
                        {
                            DateTime dateFromName = BL.DB.GetDateFromFilename(filename);

                            if (dateFromName < dateTimeFrom || dateFromName > dateTimeTo)
                                continue;
                        }

                        // A file that fails to load or insert is logged and skipped, and the
                        // remaining files still run. The transaction id counter may already have
                        // been advanced by the failed file.
                        try
                        {
                            using (StreamReader reader = new StreamReader(filename))
                            {
                                XmlDocument doc = new XmlDocument();
                                doc.Load(reader);

                                InsertTransactionFile(transCmd, doc, dateTimeFrom, dateTimeTo, useBookkeepingDate, operatorID, ref transactionID);
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.LogException(ex, "Error inserting transaction file " + filename, false);
                        }
                    }

                    // Second pass over the same folder for withdrawal files. It uses the same date
                    // filter and the same insert path, where the WITHDRAWAL-TRANSACTION root name
                    // changes how ids and dates are handled.
                    filePattern = training ? "TrainWithdrawal*#*.xml" : "Withdrawal*#*.xml";
                    filenames = Directory.GetFiles(path, filePattern);

                    foreach (string filename in filenames)
                    {
                        if (!useBookkeepingDate) //filter name by trans_date
                        {
                            DateTime dateFromName = BL.DB.GetDateFromFilename(filename);

                            if (dateFromName < dateTimeFrom || dateFromName > dateTimeTo)
                                continue;
                        }

                        try
                        {
                            // The document is fully loaded and the reader closed before any
                            // database work starts.
                            XmlDocument doc = new XmlDocument();

                            using (StreamReader reader = new StreamReader(filename))
                            {
                                doc.Load(reader);
                            }

                            InsertTransactionFile(transCmd, doc, dateTimeFrom, dateTimeTo, useBookkeepingDate, operatorID, ref transactionID);
                        }
                        catch (Exception ex)
                        {
                            Trace.LogException(ex, "Error inserting transaction file " + filename, false);
                        }
                    }


                }
            }

            Trace.Trc("End local database parse");
        }

        /// <summary>
        /// Returns true only when the file has a root element, its date node lies inclusively
        /// within the range and, if an operator is given, its operator_id matches. An operatorID of
        /// 0 means any operator.
        /// </summary>
        private bool IsDateOperatorValid(XmlDocument doc, DateTime dateTimeFrom, DateTime dateTimeTo, bool useBookkeepingDate, int operatorID)
        {

            XmlNode rootNode = doc.DocumentElement;
            if (rootNode == null)
                return false;

            XmlNode operatorNode = null;

            if (operatorID != 0)
                operatorNode = rootNode.SelectSingleNode("*/operator_id");

            // Picks which date decides the range: bookkeeping_date when bookkeeping dates are
            // requested, otherwise withdrawal_date for withdrawal files and trans_date for all
            // others.
            var dateNode = rootNode.SelectSingleNode("*/trans_date");

            if (useBookkeepingDate)
                dateNode = rootNode.SelectSingleNode("*/bookkeeping_date");
            else if (rootNode.Name == "WITHDRAWAL-TRANSACTION")
                dateNode = rootNode.SelectSingleNode("*/withdrawal_date");

            if (operatorID != 0)
            {
                // When an operator filter is active, a file with no operator_id is rejected rather
                // than accepted.
                if (operatorNode == null)
                    return false;

                if (SafeConvert.ToInt32(operatorNode.InnerText) != operatorID)
                    return false;
            }

            // A file with no usable date node is always rejected.
            if (dateNode == null)
                return false;

            // The date text is parsed with the same helper used for "date" fields on insert, so
            // both paths read the same format.
            DateTime date = SerializationHelper.StringToDate(dateNode.InnerText);

            if (date < dateTimeFrom || date > dateTimeTo)
                return false;

            return true;
        }

        /// <summary>
        /// Writes one transaction file into the database: each child element of the root is a
        /// table, and each typed child of a table is a column. The first table gets the new
        /// transaction id as its id column, and later tables refer back to it. Ids are written as
        /// literal numbers, while field values go in as command parameters.
        /// </summary>
        private void InsertTransactionFile(GenericDbCommand cmd, XmlDocument doc, DateTime dateTimeFrom, DateTime dateTimeTo, bool useBookkeepingDate, int operatorID, ref int transactionID)
        {
            XmlNode rootNode = doc.DocumentElement;

            if (rootNode == null)
                return;

            // Files that fail the date or operator check insert nothing and leave the id counter
            // unchanged.
            if (!IsDateOperatorValid(doc, dateTimeFrom, dateTimeTo, useBookkeepingDate, operatorID))
                return;

            bool isWithdrawalTransaction = rootNode.Name == "WITHDRAWAL-TRANSACTION";

            // Each direct child of the root is treated as one table row, in document order; the
            // position matters because index 0 is the parent row.
            XmlNodeList tables = rootNode.SelectNodes("*");
            if (tables == null)
                return;

            StringBuilder sbSql = new StringBuilder();
            StringBuilder sbValues = new StringBuilder();

            // The counter is advanced before use, so the value passed in is the last id already
            // taken. For example, a counter of 10 gives this file the id 11.
            transactionID++;

            // Holds the opening parenthesis of the VALUES list plus the file's id, for example
            // "(11". It is built once, so every child table refers to the same parent id even when
            // the counter moves on during withdrawals.
            string transactionId = "(" + transactionID;

            for (int i = 0; i < tables.Count; i++)
            {
                XmlNode tableNode = tables[i];
                string tableName = tableNode.Name;

                // Withdrawal transactions may contain the tables execute and trans_printjobs
                if (tableName == "trans_printjobs" || tableName == "execute")
                    continue;
                // Only tables whose names start with transactions, transaction_links, trans_,
                // withdrawal_trans or activity_log, or that contain "_trans_", are imported. The
                // prefix checks ignore case under the current culture, and any other table is
                // traced and skipped.
                if (!(tableName.StartsWith("transactions", StringComparison.CurrentCultureIgnoreCase)
                    || tableName.StartsWith("transaction_links", StringComparison.CurrentCultureIgnoreCase)
                    || tableName.StartsWith("trans_", StringComparison.CurrentCultureIgnoreCase)
                    || tableName.ToLowerInvariant().Contains("_trans_") // EXTERNAL_TRANS_
                    || tableName.StartsWith("withdrawal_trans", StringComparison.CurrentCultureIgnoreCase)
                    || tableName.StartsWith("activity_log", StringComparison.CurrentCultureIgnoreCase)))
                {
                    Trace.TrcFull("ReportGenerator: Skipping table {0} while saving transaction in local DB.", tableName);
                    continue;
                }

                // The name must also pass the identifier pattern before it is concatenated into
                // the statement.
                if (!sqlIdentifierRegex.IsMatch(tableName))
                {
                    Trace.TrcFull("ReportGenerator: Skipping table {0} while saving transaction in local DB.", tableName);
                    continue;
                }

                // The command is reused for every table, so the parameters of the previous
                // statement are removed first.
                cmd.Parameters.Clear();

                sbSql.Length = 0;
                sbValues.Length = 0;

                // The table name is known here to match the identifier pattern, which is what
                // makes putting it into the text acceptable.
                sbSql.Append("INSERT INTO " + tableName + "\n");

                // The first table is the parent row and takes the transaction id as its own id.
                if (i == 0)
                {
                    sbSql.Append("(id");
                    sbValues.Append(transactionId);
                }
                else
                {
                    if (isWithdrawalTransaction)
                    {
                        string referenceField;
                        // A withdrawal child table can name its own link column through a
                        // reference_field attribute. Without any attributes, withdrawal_trans_id
                        // is used.
                        if (tableNode.Attributes != null && tableNode.Attributes.Count > 0)
                        {
                            referenceField = tableNode.Attributes["reference_field"].Value;
                        }
                        else
                        {
                            referenceField = "withdrawal_trans_id";
                        }

                        // The link column name is checked like any other identifier; if it fails,
                        // the whole table is skipped.
                        if (!sqlIdentifierRegex.IsMatch(referenceField))
                        {
                            Trace.TrcFull("ReportGenerator: Skipping table {0} while saving transaction in local DB.", tableName);
                            continue;
                        }

                        // Each withdrawal child row gets the parent id in the link column and a
                        // fresh id of its own. For example, a parent with id 11 gives the second
                        // table (withdrawal_trans_id, id) = (11, 12) and the third (11, 13),
                        // leaving the counter at 13 for the next file.
                        sbSql.Append("("
                            + referenceField + ",id ");
                        sbValues.Append(transactionId);
                        transactionID++; // WITHDRAWAL TRANSACTIONS always reference the same rowered WITHDRAWAL-TRANSACTION
                        sbValues.Append("," + transactionID);
                    }
                    else
                    {
                        // Non-withdrawal child rows only carry the parent id in transaction_id, so
                        // many of them can share the same value.
                        sbSql.Append("(transaction_id");
                        sbValues.Append(transactionId);
                    }
                }

                // Each child element of a table is one column value.
                XmlNodeList fields = tableNode.SelectNodes("*");
                if (fields != null)
                {
                    for (int j = 0; j < fields.Count; j++)
                    {
                        XmlNode row = fields[j];

                        // Elements without attributes carry no type and are ignored.
                        if (row.Attributes == null)
                            continue;

                        // This one field name is never imported, whatever its type.
                        if (row.Name == "resumed-_trans-_date")
                            continue;

                        // The type attribute decides the conversion; a field without one is
                        // skipped.
                        XmlAttribute type = row.Attributes["type"];

                        if (type == null)
                            continue;

                        string value = row.InnerText;

                        object objValue;
                        // Converts the text by declared type: int and decimal through XmlConvert,
                        // which uses invariant XML number format; date through the shared
                        // serialization helper; binary from Base64; and string as is. Text that
                        // cannot be converted throws, which ends this file in the caller's catch,
                        // and tables of the same file inserted before that point stay in the
                        // database.
                        switch (type.InnerText)
                        {
                            case "int":
                                objValue = XmlConvert.ToInt32(value);
                                break;
                            case "decimal":
                                objValue = XmlConvert.ToDecimal(value);
                                break;
                            case "string":
                                objValue = value;
                                break;
                            case "date":
                                objValue = SerializationHelper.StringToDate(value);
                                break;
                            case "binary":
                                objValue = Convert.FromBase64String(value);
                                break;
                            default:
                                // Any unrecognised type yields null, and the field is left out of
                                // the statement.
                                objValue = null;
                                break;
                        }

                        if (objValue != null)
                        {
                            string fieldName = row.Name;

                            // Column names from the XML must pass the identifier pattern; a
                            // failing column is dropped while the rest of the row is still
                            // inserted.
                            if (!sqlIdentifierRegex.IsMatch(fieldName))
                                continue;

                            // Each value is bound as a parameter named after its column through
                            // the command's own naming rule, so the statement text holds only the
                            // parameter name.
                            GenericDbDataParameter param = cmd.CreateParameter();
                            param.Value = objValue;
                            param.ParameterName = cmd.MakeParamName(fieldName);
                            cmd.AddParameter(param);

                            // Column names and parameter names are appended in the same order,
                            // which keeps the two lists aligned position by position.
                            sbSql.Append(",");
                            sbSql.Append(fieldName);

                            sbValues.Append(",");
                            sbValues.Append(param.ParameterName);
                        }
                    }


                    // Closes the column list and appends the values. For example: INSERT INTO
                    // trans_articles (transaction_id,qty,price) VALUES (11,p,q), where p and q are
                    // the names returned by MakeParamName.
                    sbSql.Append(")\nVALUES\n");
                    sbSql.Append(sbValues);
                    sbSql.Append(")");

                    cmd.CommandText = sbSql.ToString();
                    // One statement runs per table element, with no enclosing database transaction
                    // in this method.
                    cmd.ExecuteNonQuery();
                }
            }
        }

        #endregion

        /// <summary>
        /// Public string constant holding the text "StatArticleGroups".
        /// </summary>
        public const string TagStatArticleGroups = "StatArticleGroups";


        // Retrieves the report data from the transactions

        DataSet GetReportData(ReportInputParameters reportParameters, GenericDbCommand cmd)
        {
            // Builds every statistics query for the given parameters and runs them into one
            // DataSet, with each table named by its query key. It then corrects the bill-count
            // row, merges the prepayment counts into it and appends a table describing the
            // parameters.
            Trace.Trc("ReportGenerator.GetReportData: enter ");

            // Each entry pairs a result table name with its SQL text, and the list order is the
            // order in which tables are added on the local path. Offered and discarded articles
            // use the same builder with a different causal type.
            List<KeyValuePair<string, string>> queries = new List<KeyValuePair<string, string>>
            {
                GetStatArticles(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatArticlesPerPricelevel(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatArticleGroups(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatMenus(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatGroupsVats(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatOfferedDiscardedArticles(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID,
                    DbArticleCausal.Types.ToOffer),

                GetStatOfferedDiscardedArticles(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID,
                    DbArticleCausal.Types.ToDiscard),

                GetStatDeletedArticles(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatDeleteTrans(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID),

                GetStatDeletedMenus(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatReversalTrans(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID),

                GetStatDiscounts(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatPromotions(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatOperators(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID),

                GetStatPayments(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatPricelevels(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatCreditCards(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID),

                GetStatCreditCardsTerminals(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID),

                GetStatPrepayments(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatSubsidies(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatVats(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatResumedVats(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatTaxes(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatWithdrawals(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID,
                    reportParameters.OperatorLanguageID),

                GetStatService(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID),

                GetStatAdditionalInfo(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID),

                GetStatNumBills(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID),

                GetStatNumBillsPrepay(
                    reportParameters.StartDate,
                    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate,
                    reportParameters.TillID,
                    reportParameters.ShopID,
                    reportParameters.OperatorID),
            };

            Trace.Trc("ReportGenerator.GetReportData: querying data - begin");

            DataSet reportData = new DataSet();

            // On the local path each query runs through the supplied command. Otherwise, the whole
            // list is handed to the central database in one call.
            if (reportParameters.UseLocalDB)
            {
                foreach (var stats in queries)
                {
                    cmd.CommandText = stats.Value;
                    DataTable dt = cmd.ExecuteDataTable();
                    // The key becomes the table name, and because a DataSet rejects duplicate
                    // table names, every key in the list must be distinct.
                    dt.TableName = stats.Key;

                    // Only the StatTaxes table is replaced by a copy sorted by tax_percent and
                    // then tax_code.
                    if (dt.TableName == "StatTaxes")
                    {
                        // Sort by tax percent and tax code
                        reportData.Tables.Add(new SortHelper().SortDataTable(dt, "tax_percent", "tax_code"));
                    }
                    else
                    {
                        // #3442 - Get a new DataTable, not just the reference!
                        reportData.Tables.Add(dt.Copy());
                    }
                }
            }
            else
            {
                reportData = BL.DB.CentralDbSelectDataSet(queries);
            }

            Trace.Trc("ReportGenerator.GetReportData: querying data - end");

            // The StatNumBills table must have at least one row. For each of the five menu,
            // person, article, group-VAT and tax pairs, the NC count is subtracted from the
            // FATTURE count, but only when both are non-null. For example, 12 FATTURE and 2 NC
            // store 10, while a null on either side leaves the value as it is.
            DataRow row = reportData.Tables["StatNumBills"].Rows[0];

            //Calcolo manuale del numero delle fatture, TAG: MDC_NUM_BILLS
            if (row[(int)FieldNumberStatNumBills.MENUS_FATTURE] != DBNull.Value && row[(int)FieldNumberStatNumBills.MENUS_NC] != DBNull.Value)
                row[(int)FieldNumberStatNumBills.MENUS_FATTURE] = Convert.ToDecimal(row[(int)FieldNumberStatNumBills.MENUS_FATTURE]) - Convert.ToDecimal(row[(int)FieldNumberStatNumBills.MENUS_NC]);

            //Calcolo manuale del numero delle fatture, TAG: MDC_NUM_BILLS
            if (row[(int)FieldNumberStatNumBills.MENUS_SUM_OF_PERSONS_FATTURE] != DBNull.Value && row[(int)FieldNumberStatNumBills.MENUS_SUM_OF_PERSONS_NC] != DBNull.Value)
                row[(int)FieldNumberStatNumBills.MENUS_SUM_OF_PERSONS_FATTURE] = Convert.ToDecimal(row[(int)FieldNumberStatNumBills.MENUS_SUM_OF_PERSONS_FATTURE]) - Convert.ToDecimal(row[(int)FieldNumberStatNumBills.MENUS_SUM_OF_PERSONS_NC]);

            //Calcolo manuale del numero delle fatture, TAG: MDC_NUM_BILLS
            if (row[(int)FieldNumberStatNumBills.ARTICLES_FATTURE] != DBNull.Value && row[(int)FieldNumberStatNumBills.ARTICLES_NC] != DBNull.Value)
                row[(int)FieldNumberStatNumBills.ARTICLES_FATTURE] = Convert.ToDecimal(row[(int)FieldNumberStatNumBills.ARTICLES_FATTURE]) - Convert.ToDecimal(row[(int)FieldNumberStatNumBills.ARTICLES_NC]);

            //Calcolo manuale del numero delle fatture, TAG: MDC_NUM_BILLS
            if (row[(int)FieldNumberStatNumBills.GROUPVAT_FATTURE] != DBNull.Value && row[(int)FieldNumberStatNumBills.GROUPVAT_NC] != DBNull.Value)
                row[(int)FieldNumberStatNumBills.GROUPVAT_FATTURE] = Convert.ToDecimal(row[(int)FieldNumberStatNumBills.GROUPVAT_FATTURE]) - Convert.ToDecimal(row[(int)FieldNumberStatNumBills.GROUPVAT_NC]);

            //Calcolo manuale del numero delle fatture, TAG: MDC_NUM_BILLS
            if (row[(int)FieldNumberStatNumBills.TAX_FATTURE] != DBNull.Value && row[(int)FieldNumberStatNumBills.TAX_NC] != DBNull.Value)
                row[(int)FieldNumberStatNumBills.TAX_FATTURE] = Convert.ToDecimal(row[(int)FieldNumberStatNumBills.TAX_FATTURE]) - Convert.ToDecimal(row[(int)FieldNumberStatNumBills.TAX_NC]);

            // Every column of the first prepayment row is copied by name into the bill-count row,
            // so StatNumBills must have a column for each StatNumBillsPrepay column, and the
            // prepayment table needs at least one row.
            DataTable dtPrepays = reportData.Tables["StatNumBillsPrepay"];
            foreach (DataColumn c in dtPrepays.Columns)
                row[c.ColumnName] = dtPrepays.Rows[0][c.ColumnName];

            //Add report parameters as a DataTable
            DataTable reportParameterTable = CreateReportParameterDataTable(reportParameters);
            // The parameter table is added only when the helper returns one.
            if (reportParameterTable != null)
            {
                reportData.Tables.Add(reportParameterTable);
            }

            Trace.Trc("ReportGenerator.GetReportData: exit ");

            return reportData;
        }

        /// <summary>
        /// SQL condition that is true when a transaction has neither a tax amount nor a tax
        /// exemption code.
        /// </summary>
        private const string sqlCondVATLike = "t.tax_amount IS NULL AND t.tax_exempt_code IS NULL";
        /// <summary>
        /// The same test as an integer expression, 1 or 0; GetStatArticles writes it inline as
        /// i_taxes_included.
        /// </summary>
        private const string sqlExprVATLike = "CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END";

        /// <summary>
        /// Created once in the constructor for this generator.
        /// </summary>
        readonly VatCalculator vatCalculator;


        /// <summary>
        /// Builds the WHERE clause shared by the statistics queries. The date range is inclusive on
        /// bookkeeping_date or trans_date; till, shop and operator are filtered only when their
        /// value is not 0. The clause always keeps transactions whose causal has in_statistics 1 or
        /// that have no causal at all. It refers to the aliases t and tk, so every query using it
        /// must join transactions as t and transaction_causals as tk.
        /// </summary>
        string TransBaseFilter(DateTime fromDate, DateTime toDate, bool useBookkeepingDate, int tillID, int shopID, int operatorID)
        {
            string filter;

            if (useBookkeepingDate)
                filter = string.Format("WHERE t.bookkeeping_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(fromDate, false), SqlHelper.TO_DATE(toDate, false));
            else
                filter = string.Format("WHERE t.trans_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(fromDate, false), SqlHelper.TO_DATE(toDate, false));

            // The ids are integers formatted straight into the text; a value of 0 means no
            // restriction.
            if (tillID != 0)
                filter += string.Format(" AND t.till_id = {0} ", tillID);

            if (shopID != 0)
                filter += string.Format(" AND t.shop_id = {0} ", shopID);

            if (operatorID != 0)
                filter += string.Format(" AND t.operator_id = {0} ", operatorID);

            // COALESCE treats a missing causal as included, which matters because the causal is
            // joined with LEFT JOIN.
            filter += " AND COALESCE(tk.in_statistics,1) = 1 ";

            // The clause ends with a space, so callers can append "AND ..." directly.
            return filter;
        }

        string TransFilter(DateTime fromDate, DateTime toDate, bool useBookkeepingDate, int tillID, int shopID, int operatorID)
        {
            // Same filter as above, with deleted transactions (those with a delete operator) also
            // excluded.
            return TransBaseFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID) + "AND t.delete_operator_id IS NULL ";
        }

        //---- TAG:MDC_GROUP	 - GROUP PLU (output tipo n.2)
        private KeyValuePair<string, string> GetStatMenus(DateTime fromDate, DateTime toDate, bool useBookkeepingDate, int tillID, int shopID, int operatorID, int operatorLanguageID)
        {
            // One row per menu, resolved price level, group and VAT. The price level falls back
            // from the menu line, to the menu's own level, to the highest level of this menu
            // line's articles in the same transaction, and then to the transaction's level; rows
            // where none resolves are dropped by the inner join. Group text falls back from the
            // translated description, to the base description, to "No description" when the menu
            // has no subsidy group, and to "UNKNOWN" when its group id matches no group. A missing
            // VAT id or percent becomes -1, and deleted menu lines are excluded.
            string sql = string.Format(
                @"SELECT
                    m.id menu_id,
                    pl.id pricelevel_id,
                    m.code menu_code,
                    COALESCE(lm.description, m.description, {0}) menu_description,
                    m.menu_type menu_type,
                    g.code group_code,
                    COALESCE(lg.description, g.description, CASE WHEN m.subsidy_group_id IS NULL THEN {0} ELSE {2} END) group_description,
                    SUM(COALESCE(tm.qty,0)) qty,
                    SUM(COALESCE(tm.amount,0)) price,
                    SUM(COALESCE(tm.discount,0)) discount,
                    COALESCE(tm.vat_id, -1) vat_id,
                    COALESCE(tm.vat_percent, -1) f_vat_percent
                FROM 
                    trans_menus tm 
                    INNER JOIN menus m ON (tm.menu_id = m.id) 
                    INNER JOIN transactions t ON (t.id = tm.transaction_id) 
                    LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id
                    LEFT JOIN groups g ON g.id = m.subsidy_group_id
                    INNER JOIN pricelevels pl ON 
                    (pl.id = COALESCE(tm.pricelevel_id, 
                        m.pricelevel_id, 
                        (SELECT MAX(ta.pricelevel_id) 
                            FROM trans_articles ta 
                            WHERE ta.transaction_id = t.id AND ta.menu_id = tm.menu_id AND (ta.owner_hash_code IS NULL OR ta.owner_hash_code = tm.hash_code)),
                        t.pricelevel_id)) 
                    LEFT JOIN lan_groups lg ON lg.parent_id=g.id AND lg.field_name='DESCRIPTION' AND lg.language_id={1}
                    LEFT JOIN lan_menus lm ON lm.parent_id=m.id AND lm.field_name='DESCRIPTION' AND lm.language_id={1}
                " + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID) + @"
                    AND tm.delete_operator_id IS NULL
                GROUP by m.id, pl.id, m.code, lm.description, m.description, m.menu_type, g.code, COALESCE(lg.description, g.description, CASE WHEN m.subsidy_group_id IS NULL THEN {0} ELSE {2} END), tm.vat_id, tm.vat_percent
                ORDER BY m.code",
                SqlHelper.Quote(Trl.T("No description")),
                operatorLanguageID,
                SqlHelper.ToChar(Trl.T("UNKNOWN")));

            // The key names the resulting DataSet table.
            return new KeyValuePair<string, string>("StatMenus", sql);
        }

        //---- TAG:MDC_GROUP	 - GROUP PLU (output tipo n.2)
        private KeyValuePair<string, string> GetStatDeletedMenus(DateTime fromDate, DateTime toDate, bool useBookkeepingDate, int tillID, int shopID, int operatorID, int operatorLanguageID)
        {
            // Same shape as the menu query but restricted to deleted menu lines. It uses the base
            // filter, so lines in deleted transactions also count. There are no VAT columns, so
            // rows are not split by VAT.
            string sql = string.Format(
                @"SELECT
                    m.id menu_id,
                    pl.id pricelevel_id,
                    m.code menu_code,
                    COALESCE(lm.description, m.description, {0}) menu_description,
                    m.menu_type menu_type, 
                    g.code group_code,
                    COALESCE(lg.description, g.description, CASE WHEN m.subsidy_group_id IS NULL THEN {0} ELSE {2} END) group_description,
                    SUM(COALESCE(tm.qty,0)) qty,
                    SUM(COALESCE(tm.amount,0)) price,
                    SUM(COALESCE(tm.discount,0)) discount 
                FROM 
                    trans_menus tm 
                    INNER JOIN menus m ON (tm.menu_id = m.id) 
                    INNER JOIN transactions t ON (t.id = tm.transaction_id) 
                    LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id
                    LEFT JOIN groups g ON g.id = m.subsidy_group_id
                INNER JOIN pricelevels pl ON 
                    (pl.id = COALESCE(tm.pricelevel_id, 
                        m.pricelevel_id, 
                        (SELECT MAX(ta.pricelevel_id) 
                            FROM trans_articles ta 
                            WHERE ta.transaction_id = t.id AND ta.menu_id = tm.menu_id AND (ta.owner_hash_code IS NULL OR ta.owner_hash_code = tm.hash_code)),
                        t.pricelevel_id)) 
                    LEFT JOIN lan_groups lg ON lg.parent_id=g.id AND lg.field_name='DESCRIPTION' AND lg.language_id={1}
                    LEFT JOIN lan_menus lm ON lm.parent_id=m.id AND lm.field_name='DESCRIPTION' AND lm.language_id={1}
                " + TransBaseFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID) + @"
                    AND tm.delete_operator_id IS NOT NULL
                GROUP by m.id, pl.id, m.code, lm.description, m.description, m.menu_type, g.code, COALESCE(lg.description, g.description, CASE WHEN m.subsidy_group_id IS NULL THEN {0} ELSE {2} END)
                ORDER BY m.code",
                SqlHelper.Quote(Trl.T("No description")),
                operatorLanguageID,
                SqlHelper.ToChar(Trl.T("UNKNOWN")));

            // The key names the deleted-menus table in the DataSet.
            return new KeyValuePair<string, string>("StatDeletedMenus", sql);
        }

        //---- TAG: MDC_SALE	 - ART PLU	 (output tipo n.3)
        private KeyValuePair<string, string> GetStatArticles(DateTime fromDate, DateTime toDate, bool useBookkeepingDate, int tillID, int shopID, int operatorID, int operatorLanguageID)
        {

            // One row per group, menu, article, VAT, tax-included flag and not-printed flag,
            // counting only lines that are neither deleted nor carry a causal operator. The
            // taxable amount falls back to price plus discount plus promotion discount. For
            // example, a price of 10 with a discount of -2 and no promotion counts 8. Negative
            // sums take only lines with negative quantity, articles outside a menu show menu code
            // '0', and a missing article or group text becomes "N/A".
            string sql = string.Format(
                @"SELECT 
                    g.code group_code,
                    COALESCE(lg.description, g.description, CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {2} END) group_description,
                    COALESCE(CAST(m.code AS VARCHAR(20)), '0') menu_code,
                    COALESCE(lm.description, m.description, {0}) menu_description,
                    COALESCE(a.code, {0}) article_code,
                    COALESCE(la.description, a.description, {0}) article_description,
                    COALESCE(mu.measure_unit_type,1) AS measure_unit_type,
                    COALESCE(a.article_type,1) AS i_article_type,
                    COALESCE(ta.not_printed,0) AS i_not_printed,
                    SUM(ta.qty_weight) sum_qty_weight,
                    COUNT(*) num_items,     
                    SUM(ta.price) sum_amounts,
                    COALESCE(SUM(ta.discount),0) sum_discounts,
                    COALESCE(SUM(ta.promotion_discount),0) sum_promotions,
                    SUM(COALESCE(ta.taxable_amount, ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0))) sum_taxable_amounts,
                    SUM(case when ta.qty_weight < 0 then ta.qty_weight else 0 end) sum_negative_qty_weight,
                    SUM(case when ta.qty_weight < 0 then COALESCE(ta.taxable_amount, ta.price+COALESCE(ta.discount,0)+COALESCE(ta.promotion_discount,0)) else 0 end) sum_negative_amounts,
                    SUM(COALESCE(ta.service,0)) sum_service_amounts,
                    COALESCE(ta.vat_id, -1) vat_id,
                    COALESCE(ta.vat_percent, -1) f_vat_percent,
                    CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END i_taxes_included
                FROM 
                    transactions t 
                    JOIN trans_articles ta ON ta.transaction_id = t.id
                    LEFT JOIN menus m ON m.id = ta.menu_id
                    LEFT JOIN articles a ON a.id=ta.article_id
                    LEFT JOIN measure_units mu ON mu.id=a.measure_unit_id
                    LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id
                    LEFT JOIN groups g ON g.id = a.group_a_id
                    LEFT JOIN lan_articles la ON la.parent_id=a.id AND la.field_name='DESCRIPTION' AND la.language_id={1}
                    LEFT JOIN lan_groups lg ON lg.parent_id=g.id AND lg.field_name='DESCRIPTION' AND lg.language_id={1}
                    LEFT JOIN lan_menus lm ON lm.parent_id=m.id AND lm.field_name='DESCRIPTION' AND lm.language_id={1}
                " + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID) + @"
                    AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL
                GROUP BY g.code, COALESCE(lg.description, g.description, CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {2} END), m.code, lm.description, m.description, la.description, a.code, a.description, mu.measure_unit_type, a.article_type, ta.vat_id, ta.vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END, ta.not_printed 
                ORDER BY g.code,a.code,ta.vat_id,ta.vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END",
                SqlHelper.Quote(Trl.T("N/A")),
                operatorLanguageID,
                SqlHelper.ToChar(Trl.T("UNKNOWN")));

            // The key names the article statistics table in the DataSet.
            return new KeyValuePair<string, string>("StatArticles", sql);
        }
    }
}
