/*
 * Answers peer requests that arrive over TCP and queues and dispatches the incoming messages. Most
 * handlers take a parsed XmlDocument request, read its child elements, call into BL, and return an
 * XML or serialized string through an out parameter. TcpMessageHandler deals with node query,
 * register, unregister and udp-data messages at once. Every other message goes into messageQueue,
 * and matching table-lock or table-unlock entries are dropped from the head first. The call that
 * finds processingMessages false then drains the queue, passing each entry to ProcessTcpMessage.
 * ProcessTcpMessage takes a timed Monitor lock on this instance before it picks a handler by the
 * request's root element name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.LocalDatabase;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Serializator = QUAVORIX.Serialization.XMLs.Serializator;

// ReSharper disable once CheckNamespace
namespace QUAVORIX.FrontEnd.BusinessLogic;

public partial class MessageServiceProcessor : ITableMessagingService
{
    #region Process Message

    #region P2P

    /// <summary>
    /// Runs the last-invoice search only when the request names this till's invoice counter or this
    /// shop. Otherwise it answers with found false, number 0 and the DateTime.MinValue date, which
    /// formats as 0001-01-01.
    /// </summary>
    private void ProcessSearchLastInvoice(XmlDocument doc, out string answer)
    {
        // The element indexer yields null for a missing child, and ?.InnerText then passes null on
        // to SafeConvert.
        int invoiceCounterId = SafeConvert.ToInt32(doc?.DocumentElement!["invoice-counter-id"]?.InnerText);
        int shopId = SafeConvert.ToInt32(doc?.DocumentElement!["shop-id"].InnerText);

        bool found = false;
        int lastInvoiceNum = 0;
        DateTime lastInvoiceBookkeepingDate = DateTime.MinValue;
        // A counter id of 0 can never match by counter, so such a request is searched only when
        // its shop-id equals this shop's ID. For example, counter 0 with a matching shop still
        // runs the search.
        if ((invoiceCounterId != 0 && BL.DB.Till.InvoiceCounterID == invoiceCounterId) || shopId == BL.DB.Shop.ID)
        {
            found = BL.DB.SearchLastInvoice(out lastInvoiceNum, out lastInvoiceBookkeepingDate);
        }

         // The date uses the invariant culture, so the yyyy-MM-dd text does not depend on the
         // machine's regional settings. The flag is written as lowercase true or false.
         answer = $@"<search-last-invoice-result>
 <found>{(found ? "true" : "false")}</found>
 <last-invoice-num>{lastInvoiceNum}</last-invoice-num>
 <last-invoice-bookkeeping-date>{lastInvoiceBookkeepingDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}</last-invoice-bookkeeping-date>
</search-last-invoice-result>";
    }

    /// <summary>
    /// Returns the raw text of the stored transaction file that FindTransaction locates. The
    /// trans-num, split-num, num-search-days and solar-date elements must be present, because
    /// InnerText is read without a null check. A missing training-mode element means not training.
    /// </summary>
    private void ProcessGetTransactionData(XmlDocument doc, out string answer)
    {
        XmlElement rootElement  = doc.DocumentElement;
        int        transNum     = Convert.ToInt32(rootElement.SelectSingleNode("trans-num").InnerText);
        int        splitNum     = Convert.ToInt32(rootElement.SelectSingleNode("split-num").InnerText);
        int        searchDays   = Convert.ToInt32(rootElement.SelectSingleNode("num-search-days").InnerText);
        DateTime   tDate        = SerializationHelper.StringToDate(rootElement.SelectSingleNode("solar-date").InnerText);
        bool       isTrainingTa = false;
        XmlNode    trainingTaS  = rootElement.SelectSingleNode("training-mode");
        if (trainingTaS != null)
        {
            isTrainingTa = Convert.ToBoolean(trainingTaS.InnerText);
        }
        // Assigned before the lookup so that the early return for a transaction that cannot be
        // found still answers with an empty string.
        answer = "";
        string fileName = BL.DB.FindTransaction(transNum, isTrainingTa, searchDays, splitNum, tDate, false, DateTime.MinValue);
        if (fileName == null)
        {
            return;
        }
        // The using block disposes the reader, which releases the file handle as soon as the
        // content has been read.
        using (StreamReader stream = new StreamReader(fileName))
        {
            answer = stream.ReadToEnd();
        }
    }

    /// <summary>
    /// Answers with a serialized TransactionListElement list built by ScanTransactions from
    /// optional filter elements. Because the parsing sits inside the try and the serialization
    /// comes after it, a malformed request still gets an answer. That answer holds whatever the
    /// list contained when the exception was thrown, usually an empty list.
    /// </summary>
    private void ProcessScanTransactionList(XmlDocument doc, out string answer)
    {
        var rootElement = doc.DocumentElement;
        answer = string.Empty;
        
        // A document without a root element gets an empty string, not an empty serialized list.
        if (rootElement == null)
        {
            return;
        }

        var ser = new Serializator();
        var tl = new List<TransactionListElement>();

        try
        {
            // A missing element passes null, which Convert.ToDateTime maps to DateTime.MinValue
            // and Convert.ToBoolean maps to false. Present dates are parsed with the current
            // culture.
            var fromDate = Convert.ToDateTime(rootElement.SelectSingleNode("solar-date-from")?.InnerText);
            var toDate = Convert.ToDateTime(rootElement.SelectSingleNode("solar-date-to")?.InnerText);
            var isTraining = Convert.ToBoolean(rootElement.SelectSingleNode("training-mode")?.InnerText);
            // The id filters are serialized int arrays nested as text. When an element is absent,
            // null reaches ScanTransactions, as it does for table-ids and trans-nums below.
            var operatorIds = rootElement.SelectSingleNode("operator-ids") != null ? ser.DeserializeFromString<int[]>(rootElement.SelectSingleNode("operator-ids").InnerText) : null;
            var hideDivide = Convert.ToBoolean(rootElement.SelectSingleNode("hide-divide-into")?.InnerText);
            var preprint = Convert.ToBoolean(rootElement.SelectSingleNode("use-preprint-numbers")?.InnerText);
            var getStorno = Convert.ToBoolean(rootElement.SelectSingleNode("get-storno-transactions")?.InnerText);
            var tableIds = rootElement.SelectSingleNode("table-ids") != null ? ser.DeserializeFromString<int[]>(rootElement.SelectSingleNode("table-ids").InnerText) : null;
            var transNums = rootElement.SelectSingleNode("trans-nums") != null ? ser.DeserializeFromString<int[]>(rootElement.SelectSingleNode("trans-nums").InnerText) : null;
            // The list is passed by ref, so ScanTransactions fills the same instance that gets
            // serialized below.
            BL.DB.ScanTransactions(ref tl, fromDate, toDate, isTraining, operatorIds, hideDivide, tableIds, transNums, preprint, getStorno);
        }
        catch (Exception ex)
        {
            Trace.LogException(ex);
        }
        
        // Runs after the catch, so a parsing or scan failure still produces a list answer instead
        // of an empty string.
        answer = ser.SerializeToString(tl);
    }

    /// <summary>
    /// Deletes a withdrawal by number and date on request and always answers with a
    /// delete-withdrawal-result element. That element is empty when the document has no root.
    /// Otherwise it holds deleted true only when BL.DeleteWithdrawal returns a non-null object.
    /// </summary>
    private void ProcessDeleteWithdrawal(XmlDocument doc, out string answer)
    {
        XmlStringWriter writer = new XmlStringWriter();
        writer.WriteStartElement("delete-withdrawal-result");
        XmlNode         rootElement = doc.DocumentElement;
        if (rootElement != null)
        {
            // Missing elements give null text, and Convert.ToInt32 turns that into 0.
            int      wdNum     = Convert.ToInt32(rootElement.SelectSingleNode("withdrawal-num")?.InnerText);
            int      opId      = Convert.ToInt32(rootElement.SelectSingleNode("delete-operator-id")?.InnerText);
            DateTime delDate   = SerializationHelper.StringToDate(rootElement.SelectSingleNode("delete-timestamp")?.InnerText);
            DateTime trDate    = SerializationHelper.StringToDate(rootElement.SelectSingleNode("withdrawal-date")?.InnerText);

            try
            {
                // A non-null return is treated as success, which is traced and written to the
                // journal. A null return or an exception both give deleted false. Exceptions here
                // are not logged.
                var delWd = BL.DeleteWithdrawal(wdNum, opId, delDate, trDate, false);
                if (delWd != null)
                {
                    Trace.Log("Admin-generated withdrawal delete, date: {0} num.: {1}", trDate, wdNum);
                    BL.JM.JournalTime(BL, Trl.TS("Withdrawal deleted through Admin, date: {0} num: {1}", trDate, wdNum));
                    writer.WriteElement("deleted", true);
                }
                else
                {
                    Trace.Log("Admin-generated withdrawal delete FAILED, date: {0} num.: {1}", trDate, wdNum);
                    writer.WriteElement("deleted", false);
                }
            }
            catch (Exception)
            {
                writer.WriteElement("deleted", false);
            }
        }

        writer.WriteEndElement();
        answer = writer.ToString();
    }

    /// <summary>
    /// Follows the same request, answer and logging pattern as ProcessDeleteWithdrawal, but reads
    /// trans-num and trans-date and calls BL.DeleteTransaction with true as the last argument.
    /// </summary>
    private void ProcessDeleteTransaction(XmlDocument doc, out string answer)
    {
        XmlStringWriter writer = new XmlStringWriter();
        writer.WriteStartElement("delete-transaction-result");
        XmlNode rootElement = doc.DocumentElement;
        if (rootElement != null)
        {
            int      transNum   = Convert.ToInt32(rootElement.SelectSingleNode("trans-num")?.InnerText);
            int      opId       = Convert.ToInt32(rootElement.SelectSingleNode("delete-operator-id")?.InnerText);
            DateTime delDate    = SerializationHelper.StringToDate(rootElement.SelectSingleNode("delete-timestamp")?.InnerText);
            DateTime trDate     = SerializationHelper.StringToDate(rootElement.SelectSingleNode("trans-date")?.InnerText);

            try
            {
                var delTran = BL.DeleteTransaction(transNum, opId, delDate, trDate, true);
                if (delTran != null)
                {
                    Trace.Log("Admin-generated transaction delete, date: {0} num.: {1}", trDate, transNum);
                    BL.JM.JournalTime(BL, Trl.TS("Transaction deleted through Admin, date: {0} num: {1}", trDate, transNum));
                    writer.WriteElement("deleted", true);
                }
                else
                {
                    Trace.Log("Admin-generated transaction delete FAILED, date: {0} num.: {1}", trDate, transNum);
                    writer.WriteElement("deleted", false);
                }
            }
            catch (Exception)
            {
                writer.WriteElement("deleted", false);
            }
        }

        writer.WriteEndElement();
        answer = writer.ToString();
    }

    /// <summary>
    /// Saves a transaction sent as separate serialized text, but only when the request's till-id
    /// equals this till's ID. Any other till id, a missing till-id or any exception leaves saved
    /// false.
    /// </summary>
    private void ProcessSaveTransaction(XmlDocument doc, string transactionData, out string answer)
    {
        bool saved = false;
        try
        {
            XmlNode tillIdNode = doc.DocumentElement?.SelectSingleNode("till-id");
            if (tillIdNode != null)
            {
                int tillId = Convert.ToInt32(tillIdNode.InnerText);
                if (tillId == BL.DB.Till.ID)
                {
                    // The deserialized object gets AfterDeserialization with BL before it is
                    // saved. The order matters because SaveTransaction receives the object after
                    // that call.
                    Transaction tr = Serializator.DeserializeString<Transaction>(transactionData);
                    tr.AfterDeserialization(BL, false);
                    BL.DB.SaveTransaction(tr, false, false);
                    // Set only after SaveTransaction returns without throwing.
                    saved = true;
                }
            }
        }
        catch (Exception ex)
        {
            Trace.LogException(ex);
        }

        // The bool is interpolated with ToString, so the element reads True or False with a
        // capital letter, unlike the lowercase flags in the other answers.
        answer = "<save-transaction>\n" +
                 $" <saved>{saved}</saved>\n" +
                 "</save-transaction>";
    }

    /// <summary>
    /// Answers a liveness check with an empty pong element and reads no request data.
    /// </summary>
    private void ProcessPing(out string answer)
    {
        XmlStringWriter writer = new XmlStringWriter();
        writer.WriteStartElement("pong");
        writer.WriteEndElement();
        answer = writer.ToString();
    }

    private void ProcessCurrentOperator(out string answer)
    {
        XmlStringWriter writer = new XmlStringWriter();
        writer.WriteStartElement("current-operator");
        // Writes 0 when no operator is logged in.
        writer.WriteElement("operator-id", BL.CurrentOperator == null ? 0 : BL.CurrentOperator.ID);
        writer.WriteEndElement();
        answer = writer.ToString();
    }

    /// <summary>
    /// Returns the transaction files ReportGenerator collects for a period, operator and training
    /// flag. Every element except file-name-override is required.
    /// </summary>
    private void ProcessGetReportTransactions(XmlDocument doc, out string answer)
    {
        XmlElement rootElement = doc.DocumentElement;
        DateTime rpStart = SerializationHelper.StringToDate(rootElement.SelectSingleNode("start-date").InnerText);
        DateTime rpEnd = SerializationHelper.StringToDate(rootElement.SelectSingleNode("end-date").InnerText);
        int opid = Convert.ToInt32(rootElement.SelectSingleNode("operator-id").InnerText);
        // The flags are true only for the exact text true, so True or 1 read as false.
        bool usebk = rootElement.SelectSingleNode("use-bookkeeping-date").InnerText == "true";
        bool isTrainingRp = rootElement.SelectSingleNode("training").InnerText == "true";
        string specFileName = null;
        XmlNode fileNameNode = rootElement.SelectSingleNode("file-name-override");
        if (fileNameNode != null)
        {
            specFileName = fileNameNode.InnerText;
        }

        ReportGenerator rg = new ReportGenerator(BL);
        // xmlSplitter is passed through to GetTransactionFiles.
        answer = rg.GetTransactionFiles(rpStart, rpEnd, usebk, opid, isTrainingRp, specFileName, xmlSplitter);
    }

    /// <summary>
    /// Builds a report DataSet with ReportGenerator.FillDataset and adds a Tills table describing
    /// the shop's tills. The answer is the DataSet's XML. All elements except language are
    /// required, and the flags again match only the exact text true.
    /// </summary>
    private void ProcessExecuteDataSetReport(XmlDocument doc, out string answer)
    {
        var rootElement = doc.DocumentElement;
        DateTime rpStart = SerializationHelper.StringToDate(rootElement.SelectSingleNode("start-date").InnerText);
        DateTime rpEnd = SerializationHelper.StringToDate(rootElement.SelectSingleNode("end-date").InnerText);
        int opid = Convert.ToInt32(rootElement.SelectSingleNode("operator-id").InnerText);
        int tillid = Convert.ToInt32(rootElement.SelectSingleNode("till-id").InnerText);
        int shopid = Convert.ToInt32(rootElement.SelectSingleNode("shop-id").InnerText);
        bool usebk = rootElement.SelectSingleNode("use-bookkeeping-date").InnerText == "true";
        bool uselocaldb = rootElement.SelectSingleNode("use-local-db").InnerText == "true";
        bool isTrainingRp = rootElement.SelectSingleNode("training").InnerText == "true";

        int language = 0;
        List<ReportGenerator.P2PTill> toBeProcessedP2PTills;
        List<ReportGenerator.P2PTill> p2pTills;

        // The language comes from the request when it is given. Otherwise it is the requesting
        // operator's language, and it stays 0 when that operator is not found.
        if (rootElement.SelectSingleNode("language") != null)
        {
            language = Convert.ToInt32(rootElement.SelectSingleNode("language").InnerText);
        }
        else
        {
            var op = BL.DB.GetOperatorByID(opid);
            if (op != null)
            {
                language = op.Language;
            }
        }
        // A request for non-local data falls back to the local database when BL.DBM is not Online.
        if (!uselocaldb && !BL.DBM.Online)
        {
            uselocaldb = true;
        }
        
        ReportGenerator rg = new ReportGenerator(BL);
        // uselocaldb is passed by ref, so FillDataset can change it. toBeProcessedP2PTills
        // receives the peer tills used to mark P2P activity below.
        DataSet dataset = rg.FillDataset(rpStart, rpEnd, usebk, tillid, shopid, opid, language, ref uselocaldb, isTrainingRp, null, QUAVORIX.FrontEnd.UserInterface.Interfaces.ReportInputParameters.ReportPurpose.Generic, out toBeProcessedP2PTills, out p2pTills);

        if (dataset == null)
        {
            Trace.Trc("GetPaymentsAmount returned Dataset is empty");
            // An empty DataSet replaces null, so the Tills table can always be added and the
            // answer is never empty.
            dataset = new DataSet();
        }

        var shopTills = GetShopTillsAndP2PStatus(shopid, toBeProcessedP2PTills);
        AddTillsP2PInfoTable(dataset, shopTills);

        answer = dataset.GetXml();
    }

    /// <summary>
    /// Appends a Tills table with one row per dictionary entry. The columns are the id, code,
    /// description, till_type and the P2P_active flag. Both id and code are unique, and id is the
    /// primary key, so a duplicate id or code makes Rows.Add throw a ConstraintException. If the
    /// DataSet already holds a table named Tills, Tables.Add throws a DuplicateNameException.
    /// </summary>
    private void AddTillsP2PInfoTable(DataSet dataSet, Dictionary<DbTill, bool> shopTills)
    {
        System.Data.DataTable tillTable = new System.Data.DataTable("Tills");

        System.Data.DataColumn column = new System.Data.DataColumn();
        column.DataType = System.Type.GetType("System.Int32");
        column.ColumnName = "id";
        column.AutoIncrement = false;
        column.ReadOnly = false;
        column.Unique = true;
        tillTable.Columns.Add(column);

        column = new System.Data.DataColumn();
        column.DataType = System.Type.GetType("System.String");
        column.ColumnName = "code";
        column.AutoIncrement = false;
        column.ReadOnly = false;
        column.Unique = true;
        tillTable.Columns.Add(column);

        column = new System.Data.DataColumn();
        column.DataType = System.Type.GetType("System.String");
        column.ColumnName = "description";
        column.AutoIncrement = false;
        column.ReadOnly = false;
        column.Unique = false;
        tillTable.Columns.Add(column);

        column = new System.Data.DataColumn();
        column.DataType = System.Type.GetType("System.Int32");
        column.ColumnName = "till_type";
        column.AutoIncrement = false;
        column.ReadOnly = false;
        column.Unique = false;
        tillTable.Columns.Add(column);

        column = new System.Data.DataColumn();
        column.DataType = System.Type.GetType("System.Boolean");
        column.ColumnName = "P2P_active";
        column.AutoIncrement = false;
        column.ReadOnly = false;
        column.Unique = false;
        tillTable.Columns.Add(column);
        // The primary key on id lets DataTable.Rows.Find and DataSet merges locate a till row by
        // its id.
        System.Data.DataColumn[] pks = new System.Data.DataColumn[1];
        pks[0] = tillTable.Columns["id"];
        tillTable.PrimaryKey = pks;
        // The table is attached before it is filled, so the rows are added to the table the
        // DataSet already references.
        dataSet.Tables.Add(tillTable);

        foreach (KeyValuePair<DbTill, bool> tillInfo in shopTills)
        {
            System.Data.DataRow tillRow = tillTable.NewRow();
            tillRow["id"] = tillInfo.Key.ID;
            tillRow["code"] = tillInfo.Key.Code;
            tillRow["description"] = tillInfo.Key.Description;
            tillRow["till_type"] = tillInfo.Key.TillType;
            tillRow["P2P_active"] = tillInfo.Value;
            tillTable.Rows.Add(tillRow);
        }
    }

    /// <summary>
    /// Maps each enabled till of the given shop to whether it counts as P2P-active. This till
    /// always counts. Another till counts when its Code equals the TillCode of some entry in
    /// p2pTills. For example, with this till's ID 3 and a list holding code B, till 3 is true, till
    /// B is true, and any other enabled till is false. Disabled tills are left out entirely.
    /// </summary>
    private Dictionary<DbTill, bool> GetShopTillsAndP2PStatus(int shopID, List<ReportGenerator.P2PTill> p2pTills)
    {
        int thisTillID = BL.DB.Till.ID;
        var tillsAdded = new Dictionary<DbTill, bool>();
        // The tills are read in code order through SelectObjectArray, with int.MaxValue as its
        // second argument. The shop id is an int interpolated into the SQL text.
        var shopTills = BL.DB.SelectObjectArray<DbTill>($"SELECT * FROM tills where shop_Id = {shopID} ORDER BY code", int.MaxValue, false);
        foreach (var till in shopTills)
        {
            if (till.Enabled == false)
            {
                continue;
            }
            bool isActive = false;
            if (till.ID == thisTillID)
            {
                isActive = true;
            }
            else
            {
                // Linear search over the peer list that stops at the first code match.
                foreach (ReportGenerator.P2PTill p2pTill in p2pTills)
                {
                    if (till.Code == p2pTill.TillCode)
                    {
                        isActive = true;
                        break;
                    }
                }
            }
            
            tillsAdded.Add(till, isActive);
        }

        return tillsAdded;
    }

    #endregion

    #region Shifts

    /// <summary>
    /// Answers with the serialized newest open shift for the requested operator and level. When no
    /// such shift is open, the answer is an empty string.
    /// </summary>
    private void ProcessGetShift(XmlDocument doc, out string answer)
    {
        answer = "";
        XmlNode rootElement = doc.DocumentElement;
        int operatorId = Convert.ToInt32(rootElement.SelectSingleNode("operator-id").InnerText);
        // Enum.Parse is called with ignoreCase true, so the shift-level text matches the enum
        // names in any letter case. An unknown name throws.
        DbShift.ShiftLevel shiftLevel = (DbShift.ShiftLevel)Enum.Parse(typeof(DbShift.ShiftLevel), rootElement.SelectSingleNode("shift-level").InnerText, true);
        DbShift[] openedShifts;
        DbShift   closedShifts;
        BL.DB.GetShifts(out openedShifts, out closedShifts);

        DbShift retVal = null;
        foreach (DbShift shift in openedShifts)
        {
            if (shift.OperatorID == operatorId && shift.Level == shiftLevel && shift.Open)
            {
                // Keeps the latest OpeningDate. For shifts opened at 08:00 and at 14:00, the 14:00
                // one wins. Because the comparison is strict, the first of two shifts with equal
                // opening times stays.
                if (retVal == null || retVal.OpeningDate < shift.OpeningDate)
                {
                    retVal = shift;
                }
            }
        }

        if (retVal != null)
        {
            answer = Serializator.SerializeString(retVal);
        }
    }

    /// <summary>
    /// Serializes the whole result of LoadShiftFile, called with excludeDeletedOperators false.
    /// </summary>
    private void ProcessGetAllShifts(out string answer)
    {
        ShiftInfos shifts = BL.DB.LoadShiftFile(excludeDeletedOperators:false);
        answer = Serializator.SerializeString(shifts);
    }

    /// <summary>
    /// Closes the stored shift that equals the one described by the request, and always answers
    /// with this till's id plus an executed flag. An end-of-day shift can be refused as too early.
    /// A shift owned by the logged-in operator is refused when that operator cannot be logged out
    /// first. In both refusal cases an error message in the requested language is added.
    /// </summary>
    private void ProcessCloseShift(XmlDocument doc, out string answer)
    {
        // The shift is built only as a search key. It is compared with each stored shift through
        // Equals and is never closed itself.
        DbShift tr = new DbShift();
        XmlNode rootElement = doc.DocumentElement;
        bool     isBS       = false;
        XmlNode  shopIdNode = rootElement.SelectSingleNode("shop-id");
        if (shopIdNode != null)
        {
            tr.ShopID = SafeConvert.ToInt32(shopIdNode.InnerText);
        }

        tr.TillID      = Convert.ToInt32(rootElement.SelectSingleNode("till-id").InnerText);
        tr.OperatorID  = Convert.ToInt32(rootElement.SelectSingleNode("operator-id").InnerText);
        // The opening date must match the format yyyyMMddTHHmmss exactly, or XmlConvert throws.
        tr.OpeningDate = XmlConvert.ToDateTime(rootElement.SelectSingleNode("opening-date").InnerText, "yyyyMMddTHHmmss");
        tr.Level       = (DbShift.ShiftLevel)Enum.Parse(typeof(DbShift.ShiftLevel), rootElement.SelectSingleNode("shift-level").InnerText, true);
        
        // Error texts default to en. A positive language id is converted to a language code
        // through Trl.HashToLanguageCode, and the result is used by Trl.TL below.
        string language = "en";
        XmlNode languageNode = rootElement.SelectSingleNode("language");
        if (languageNode != null)
        {
            int langId = SafeConvert.ToInt32(languageNode.InnerText);
            if (langId > 0)
            {
                language = Trl.HashToLanguageCode(langId);
            }
        }

        Trace.Trc("Incoming request for closing {0}", tr);

        ShiftInfos shifts = BL.DB.LoadShiftFile(excludeDeletedOperators:false);
        XmlStringWriter writer = new XmlStringWriter();
        writer.WriteStartElement("close-shift-result");
        writer.WriteElement("till-id", BL.DB.Till.ID);
        foreach (DbShift shift in shifts.Shifts)
        {
            if (shift.Equals(tr))
            {
                bool doClose = true;
                // The earliest allowed close is BookkeepingDate plus EndOfDayOffset days plus
                // MinInterval24HoursClosing minutes. For example, a bookkeeping date at 00:00 with
                // offset 1 and 360 minutes allows closing from 06:00 on the next day, and before
                // then executed is false.
                if (shift.Type == DbShift.ClosingType.EndOfDay)
                {
                    DateTime customTime;
                    customTime = BL.BookkeepingDate;
                    customTime = customTime.AddDays(BL.DB.Shop.EndOfDayOffset);
                    customTime = customTime.AddMinutes(BL.DB.Shop.MinInterval24HoursClosing);
                    if (customTime > BL.SystemTime)
                    {
                        Trace.Trc("It is not possible to close the till now.\nTill can be closed only after {0:HH:mm}", customTime);
                        doClose = false;
                        writer.WriteElement("executed", false);
                        writer.WriteElement("error-message", Trl.TL("It is not possible to close the till now.\nTill can be closed only after {0:HH:mm}", language, customTime));
                    }
                }
                if (doClose)
                {
                    if (BL.CurrentOperator != null)
                    {
                        // Logout is needed when the shift belongs to the current operator, or when
                        // it has operator 0 and belongs to this till.
                        if (shift.OperatorID == BL.CurrentOperator.ID || (shift.OperatorID == 0 && shift.TillID == BL.DB.Till.ID))
                        {
                            Trace.Trc("Try to request logout for operator {0}", BL.CurrentOperator.ID);
                            BL.CoordinEvent(BLogic.BLogicEvents.InvokeMethod, new BLogic.SimpleMethodDelegate(BL.OperatorLogout));

                            // The check runs right after CoordinEvent returns. The close goes
                            // ahead only if CurrentOperator is already null by then.
                            if (BL.CurrentOperator != null)
                            {
                                DbOperator op = BL.CurrentOperator;
                                Trace.Trc("Logout request for operator {0} {1} failed", op.Code, op.Description);
                                doClose = false;
                                writer.WriteElement("executed", false);
                                writer.WriteElement("error-message", Trl.TL("Logout request for operator {0} {1} failed", language, op.Code, op.Description));
                            }
                        }
                    }
                    if (doClose)
                    {
                        Trace.Trc("Forcing closing of {0}", shift);
                        bool result = BL.ForceShiftClosing(shift);
                        writer.WriteElement("executed", result);
                        if (!result)
                        {
                            // On a failed close, an empty error-message element follows executed
                            // false.
                            writer.WriteElement("error-message", "");
                        }
                        Trace.Trc("Result of shift closing is {0}", result.ToString());
                    }
                }
                // Marks that a matching shift was found, whatever the outcome, and stops the loop,
                // so at most one stored shift is handled per request.
                isBS = true;
                break;
            }
        }

        if (!isBS)
        {
            // Covers the case where no stored shift equals the request. The answer then has
            // executed false and no error message.
            writer.WriteElement("executed", false);
        }

        writer.WriteEndElement();
        answer = writer.ToString();
    }

    #endregion

    #region Process 03

    /// <summary>Called by thread pool when a TCP-message is received by the async TCP-listener.</summary>
    private void TcpMessageHandler(Transaction transaction, string message, string ipAddress)
    {
        string registerMessage;
        bool hideMessage = false;

        // Routing uses Contains on the whole text, so a message that only mentions one of these
        // words in its content is also routed here.
        if (message.Contains("query-nodes"))
        {
            Trace.Trc("Tcp message received from {0}, query-nodes", ipAddress);
            Task.Run(() =>
            {
                // Registration runs on the thread pool and is not awaited. It resyncs only when
                // the message text contains resync.
                MS.RegisterIfNeeded(ipAddress, message.Contains("resync"));
            });
            MS.ProcessQueryRegistrationMessage(ipAddress);
        }
        else if (message.Contains("unregister-node"))
        {
            // The tags are stripped with Replace, leaving the inner text plus any surrounding
            // whitespace as the registration data.
            registerMessage = message.Replace("<unregister-node>", "");
            registerMessage = registerMessage.Replace("</unregister-node>", "");
            Trace.Trc("Tcp message received from {0}, unregister-node, {1}", ipAddress, registerMessage);
            MS.ProcessUnregistrationMessage("UnregisterNode", ipAddress, registerMessage);
        }
        else if (message.Contains("register-node"))
        {
            registerMessage = message.Replace("<register-node>", "");
            registerMessage = registerMessage.Replace("</register-node>", "");
            Trace.Trc("Tcp message received from {0}, register-node, {1}", ipAddress, registerMessage);
            MS.ProcessRegistrationMessage("RegisterNode", ipAddress, registerMessage, true);
        }
        else if (message.Contains("udp-data"))
        {
            // The udp-data payload is unwrapped and handed to UdpMessageHandler on the thread
            // pool, so it never enters the queue or the lock.
            message = message.Replace("<udp-data>", "");
            message = message.Replace("</udp-data>", "");
            Task.Run(() => UdpMessageHandler(message, ipAddress));
        }
        else
        {
            // Every queued message also triggers a background registration check for its sender,
            // without resync.
            Task.Run(() => MS.RegisterIfNeeded(ipAddress, false));

            if (message.Contains("resend-table-lock"))
            {
                // resend-table-lock messages are kept out of the trace unless tracing is at Full
                // level.
                if (Trace.Configuration.Level != Trace.TraceLevel.Full)
                {
                    hideMessage = true;
                }
            }

            lock (messageQueue)
            {
                // The operation name keeps its angle brackets, which is why the comparisons below
                // use <table-lock> and <table-unlock>.
                GetMessageID(message, out var currentGuid, out var operationName);
                if (messageQueue.Count > 0)
                {
                    // Each pass peeks only at the head of the queue. The head is dequeued when it
                    // is a table-lock or table-unlock with the same guid and operation name. So
                    // matching entries at the front are dropped before the new copy is added,
                    // while a match behind any other entry stays queued.
                    for (int i = messageQueue.Count; i > 0; i--)
                    {
                        if (messageQueue.TryPeek(out var nextMsg))
                        {
                            if (nextMsg.CurrentGuid == currentGuid && nextMsg.OperationName == operationName)
                            {
                                if (nextMsg.OperationName == "<table-lock>" || nextMsg.OperationName == "<table-unlock>")
                                {
                                    if (messageQueue.TryDequeue(out nextMsg))
                                    {
                                        Trace.TrcFull("Removed {0} - {1} from the queue because already present", operationName, currentGuid);
                                    }
                                    else
                                    {
                                        Trace.TrcFull("Error during the tcp message removal {0} - {1}", operationName, currentGuid);
                                    }
                                }
                            }
                        }
                    }
                }

                messageQueue.Enqueue(new TcpMessage(currentGuid, operationName, message, ipAddress));
                GetTillShopCodeValue(ipAddress, out string tillCode, out string shopCode);
                string msgHeadline = "Add to queue message received from ip " + ipAddress + " (Shop: " + shopCode + " Till: " + tillCode + "):";
                // && binds tighter than ||, so Full level always logs the whole text. Otherwise a
                // visible message is logged whole below 126 characters and cut to its first 126
                // characters from there on. For example, a 300-character message logs 126
                // characters.
                if (Trace.Configuration.Level == Trace.TraceLevel.Full || message.Length < 126 && hideMessage == false)
                {
                    Trace.Trc("{0}\n{1}\n", msgHeadline, message);
                }
                else if (hideMessage == false)
                {
                    Trace.Trc("{0}\n{1}\n", msgHeadline, message.Substring(0, 126));
                }
            }

            // When another call is already draining the queue, this call leaves its message for
            // that loop and returns.
            if (processingMessages)
                return;

            try
            {
                // Drains until the queue is empty. Each entry is processed outside the queue lock,
                // so new messages can be queued while earlier ones run. The finally block clears
                // the flag even when ProcessTcpMessage throws.
                processingMessages = true;
                TcpMessage tcpMessage;
                do
                {
                    tcpMessage = null;
                    lock (messageQueue)
                    {
                        if (messageQueue.Count > 0)
                        {
                            GetTillShopCodeValue(ipAddress, out string tillCode, out string shopCode);
                            string msgHeadline;
                            if (messageQueue.TryDequeue(out tcpMessage))
                            {
                                msgHeadline = "Remove from queue message received from ip " + ipAddress + " (Shop: " + shopCode + " Till: " + tillCode + "):";
                            }
                            else
                            {
                                msgHeadline = "Error during the tcp message romoval from queue message received from ip " + ipAddress + " (Shop: " + shopCode + " Till: " + tillCode + "):";
                            }

                            if (Trace.Configuration.Level == Trace.TraceLevel.Full || message.Length < 126 && hideMessage == false)
                            {
                                Trace.Trc("{0}\n{1}\n", msgHeadline, message);
                            }
                            else if (hideMessage == false)
                            {
                                Trace.Trc("{0}\n{1}\n", msgHeadline, message.Substring(0, 126));
                            }
                        }
                    }

                    if (tcpMessage != null)
                    {
                        // Every drained entry is processed with the transaction argument of the
                        // call that runs the loop.
                        ProcessTcpMessage(transaction, tcpMessage);
                    }
                } while (tcpMessage != null);
            }
            finally
            {
                processingMessages = false;
            }
        }
    }

    /// <summary>
    /// Both codes are empty strings when MS has no queue manager for the address or when a code is
    /// null.
    /// </summary>
    public void GetTillShopCodeValue(string ipAddress, out string tillCode, out string shopCode)
    {
        var queueMng = MS.GetQueueManager(ipAddress);
        tillCode = queueMng?.TillCode ?? string.Empty;
        shopCode = queueMng?.ShopCode ?? string.Empty;
    }

    /// <summary>
    /// Looks up the id of the till whose code and shop code match the sender's queue manager. It
    /// returns true when the query ran, which does not mean a row was found. It returns false with
    /// tillId 0 when either code is empty or BL.DB is unavailable.
    /// </summary>
    public bool GetTillId(string ipAddress, out int tillId)
    {
        bool wasRead = false;
        tillId = 0;
        GetTillShopCodeValue(ipAddress, out string tillCode, out string shopCode);
        if (string.IsNullOrEmpty(tillCode) == false && string.IsNullOrEmpty(shopCode) == false)
        {
            if (BL?.DB != null)
            {
                // Both codes go through SqlHelper.Quote before being placed in the SQL text.
                tillId = SafeConvert.ToInt32(BL.DB.ExecuteScalar($"SELECT t.id FROM tills t INNER JOIN shops s ON s.id = t.shop_id WHERE t.code = {SqlHelper.Quote(tillCode)} AND s.code = {SqlHelper.Quote(shopCode)}"));
                wasRead = true;
            }
        }
        return wasRead;
    }

    /// <summary>Extracts message guid and operationName from received tcp-message.</summary>
    private static void GetMessageID(string message, out string guid, out string operationName)
    {
        // The operation name is everything from the first < to the first >, including attributes.
        // So <table-lock id="1"> would not match <table-lock> below.
        int opNameStart = message.IndexOf("<");
        int opNameLength = message.IndexOf(">") - opNameStart + 1;
        operationName = message.Substring(opNameStart, opNameLength);
        if (operationName == "<table-transaction>" || operationName == "<table-lock>" || operationName == "<table-unlock>")
        {
            // The 6 skips the <guid> tag. For <table-lock><guid>abc</guid>, the tag sits at 12,
            // the guid starts at 18, the closing tag sits at 21, and the guid is abc. Other
            // operations get an empty guid.
            int guidStart = message.IndexOf("<guid>") + 6;
            int guidLength = message.IndexOf("</guid>") - guidStart;
            guid = message.Substring(guidStart, guidLength);
        }
        else
        {
            guid = "";
        }
    }

    #endregion

    #region Process Message

    /// <summary>
    /// Processes one dequeued message under a timed lock on this instance and dispatches it by the
    /// root element name of its first split part. Later parts carry payloads for some operations.
    /// </summary>
    private void ProcessTcpMessage(Transaction transaction, TcpMessage msg)
    {
        string message = msg.Message;
        string ipAddress = msg.IpAddress;
        StringCollection splitMsg;
        XmlDocument doc;
        // The split happens before the P2P hook gets message by ref, so the parsed parts come from
        // the message as it was received. When the hook returns true, the message is considered
        // handled and nothing else runs.
        splitMsg = SplitMessage(message);
        if (BL.PM.BeforeProcessP2PAsyncMessage(ipAddress, ref message))
            return;
        doc = new XmlDocument();
        doc.LoadXml(splitMsg[0]);
        // Only names where table appears after the first character are gated. For example,
        // resend-table-lock (index 7) is dropped when TablesDefined is false, while table-lock
        // (index 0) is not gated.
        if (doc.DocumentElement.Name.IndexOf("table") > 0)
        {
            if (!BL.DB.TablesDefined)
            {
                return;
            }
        }

        // Waits up to 5 seconds for the lock, or 10 seconds on a Kds till. After a timeout the
        // message is discarded with a trace line and is not requeued.
        int waitForMs = 5000;
        if (BL.DB.Till.TillType == DbTill.Types.Kds)
        {
            waitForMs = 10000;
        }

        // Monitor.TryEnter on this blocks against any other code that locks the same instance. The
        // early return comes before the try, so Monitor.Exit runs only after the lock was taken.
        if (!Monitor.TryEnter(this, waitForMs))
        {
            Trace.Trc("Cannot obtain lock. Discarding message from ip {0} : {1}", ipAddress, doc.DocumentElement.Name);
            return;
        }

        bool hideMessage = false;
        if (message.Contains("resend-table-lock"))
        {
            if (Trace.Configuration.Level != Trace.TraceLevel.Full)
            {
                hideMessage = true;
            }
        }
        
        string msgHeadline = "Processing message from ip " + ipAddress + " : " + doc.DocumentElement.Name;
        // Uses the same Full, 126-character and hidden rule as the queue trace, but applied to the
        // first split part.
        if (Trace.Configuration.Level == Trace.TraceLevel.Full || splitMsg[0].Length < 126 && hideMessage == false)
        {
            Trace.Trc("{0}\n{1}\n", msgHeadline, splitMsg[0]);
        }
        else if (hideMessage == false)
        {
            Trace.Trc("{0}\n{1}\n", msgHeadline, splitMsg[0].Substring(0, 126));
        }

        try
        {
            switch (doc.DocumentElement.Name)
            {
                case "table-transaction":
                    // The second part is optional here and becomes an empty string when absent.
                    // new-shift-data, all-shifts-data and insert-dataset-in-localdb index
                    // splitMsg[1] directly and need a second part, because StringCollection throws
                    // ArgumentOutOfRangeException otherwise.
                    ProcessTableTransaction(transaction, doc, splitMsg.Count > 1 ? splitMsg[1] : "", ipAddress, false);
                    break;
                case "table-lock":
                    ProcessTableLock(ipAddress, doc, false);
                    break;
                case "table-unlock":
                    ProcessTableUnlock(ipAddress, doc, false);
                    break;
                case "slave-lock-status":
                    ProcessSlaveLockStatus(doc);
                    break;
                case "resend-table-lock":
                    ProcessResendTableLock(doc);
                    break;
                case "operator-group-assignment":
                    ProcessOperatorTableGroupAssignment(doc);
                    break;
                case "delete-operator-group-assignment":
                    ProcessDeleteOperatorTableGroupAssignment(doc);
                    break;
                case "get-local-db":
                    ProcessSendLocalDB(ipAddress);
                    break;
                case "operator-login":
                    ProcessOperatorLogin(doc);
                    break;
                case "operator-logout":
                    ProcessOperatorLogout(doc);
                    break;
                case "new-shift-data":
                    ProcessShiftData(splitMsg[1]);
                    break;                
                case "all-shifts-data":
                    ProcessAllShiftsData(splitMsg[0], splitMsg[1], ipAddress);
                    break;
                case "execute-sql-statements":
                    ProcessSqlStatementsExecution(doc);
                    break;
                case "shop-drawer-content-operator":
                    BL.SC.UpdateRemoteDrawerContent(doc);
                    break;
                case "insert-dataset-in-localdb":
                    // The second part is read as DataSet XML with ReadXml before it is passed to
                    // InsertDatasetInLocalDB.
                    DataSet dtSet = new DataSet();
                    dtSet.ReadXml(new StringReader(splitMsg[1]));
                    BL.DB.InsertDatasetInLocalDB(dtSet);
                    break;
                case "local-shifts-deleted":
                    ProcessShiftDeleteNotification(doc);
                    break;
                case "disabled-articles-situation":
                    BL.DEM.ProcessEnableDisableKeysSituationMsg(doc);
                    break;
                default:
                    // Any other root name goes to ProcessUnknownTCPMessage with the document and
                    // all split parts.
                    ProcessUnknownTCPMessage(doc, splitMsg);
                    break;
            }
        }
        finally
        {
            // Hidden resend-table-lock messages also skip the end trace. The lock is released in
            // finally even when a handler throws, so later messages are not blocked.
            if (hideMessage == false)
            {
                Trace.Trc("End process message from ip {0} : {1}", ipAddress, doc.DocumentElement.Name);
            }
            Monitor.Exit(this);
        }
    }

    #endregion

    #endregion
}
