/*
 * Provides report features for a till. An operator picks a shift and a report template is run over
 * its time span; shift closing is checked and may be vetoed; and extra tables are built into the
 * report dataset and written out as XML. PM_OnBeforeShiftClose stores suspension totals on the
 * closing shift and keeps that shift in closingShift. PM_OnUpdateReportDataset later runs SQL on
 * the local command or the central database and adds named tables, which
 * PM_OnSerializeReportTables reads back by the same names to write nested elements. The
 * skipReportPluginData flag makes both report methods return early, and service statistics are
 * optional and assembled by merging many keyed aggregate queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using System.Globalization;
using System.Text;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;
using QUAVORIX.Debug;
using System.Linq;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Gestisce tutte le funzionalità relative al report e alla stampa di close
    /// </summary>
    public class ShiftReports
    {
        private BLogic _bl;
        /// <summary>
        /// Imposta i parametri del plugin.
        /// </summary>
        private DbRestaurationFRParameters _parameters;
        /// <summary>
        /// Write-only. Each assignment also rebuilds the PermissionManager, because the one made in
        /// the constructor received _parameters while it was still null. While _parameters stays
        /// null, the service statistics and the article filter in PM_OnUpdateReportDataset are
        /// skipped.
        /// </summary>
        public DbRestaurationFRParameters PluginParameters
        {
            set
            {
                _parameters = value;
                _permissionManager = new PermissionManager(_bl, _parameters);
            }
        }

        private PluginManager _pm;
        /// <summary>
        /// Replaced on every PluginParameters assignment, so permission checks use whichever
        /// parameters were set last.
        /// </summary>
        private PermissionManager _permissionManager;
        /// <summary>
        /// Service tag that the services SQL gives, through COALESCE, to transactions falling
        /// inside no recorded service. SerializeServices writes such rows as a no-service element
        /// carrying only the bookkeeping date.
        /// </summary>
        private const int NO_SERVICE = 99;

        /// <summary>
        /// Used both as keys of the DbShift indexer, filled in PM_OnBeforeShiftClose, and as column
        /// names of the shift-other-fields table. FldNameToXMLTag turns them into tags; for
        /// example, SUSPENDED_NUM becomes suspended-num.
        /// </summary>
        private const string fldNameNumSuspensions = "SUSPENDED_NUM";
        private const string fldNameAmtSuspensions = "SUSPENDED_AMT";

        /// <summary>
        /// Name of the one-row table built by AddShiftSuspensionsData and looked up by
        /// SerializeShiftSuspensionsData. The same name, converted, is also the XML wrapper element
        /// shift-other-fields.
        /// </summary>
        private const string tblNameShiftOtherFields = "SHIFT_OTHER_FIELDS";

        /// <summary>
        /// Filled by AddServicesData only when a particular plugin is found and
        /// reservations_parameters has exactly one row. Otherwise it keeps its earlier value, 0 at
        /// first, and GetSqlValidTickets uses it as the article ID for the gross_art_res and
        /// net_art_res sums.
        /// </summary>
        private int ArtResDepositArticleID;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="bl">Oggetto BusinessLogic.</param>
        public ShiftReports(BLogic bl, PluginManager pm, ArticleStatusManager articleStatusManager)
        {
            _bl = bl;
            _pm = pm;
            _articleStatusManager = articleStatusManager;
            // The turnover section builder receives the dataset in PM_OnUpdateReportDataset and
            // writes its XML in PM_OnSerializeReportTables.
            _rsbTableTurnoverArticles = new ShiftReportsTableTurnoverArtcles(bl);
            // Built with _parameters still null; setting PluginParameters replaces it.
            _permissionManager = new PermissionManager(bl, _parameters);
        }

        #region Stampa Report

        // **************************************************************
        // F22-PrintReportByShifts
        // Stampa degli eod report totalizzati per turno
        // **************************************************************
        public void PrintReportByShifts(KeyData key)
        {
            // The key's function parameter is the report template ID that is looked up further
            // down.
            int reportTemplateID = key.FunctionParameter;
            bool canOnlySeeTheirShifts;
            bool hasAccess;

            // A false result ends the function here, without any message from this method.
            if (!_permissionManager.CheckPermissionOfCurrentOperator(key, out hasAccess))
            {
                return;
            }

            // Either permission lets the function run. Holding the all-shifts permission is what
            // later lifts the restriction to the operator's own shifts.
            if (!_bl.CheckPermission("RestaurationFRPrintReportByAllShift", true) && !_bl.CheckPermission("RestaurationFRPrintOwnReportByOwnShift", true)) // Permesso non specifico
            {
                _bl.MsgError(Trl.T("You are not allowed to execute this function"));
                return;
            }
            canOnlySeeTheirShifts = !_bl.CheckPermission("RestaurationFRPrintReportByAllShift", true);

            // Seleziona i turni da visualizzare in choice list
            DbShift[] shifts;
            DbShift currentShift;
            // Fills in all shifts plus the current one; currentShift is passed on to ExecuteReport
            // together with the chosen shift.
            _bl.DB.GetShifts(out shifts, out currentShift);
            // With no shifts there is nothing to choose, so the function stops with an error.
            if (shifts.Length == 0)
            {
                _bl.MsgError(Trl.T("Unable to find any shift on the till"));
                return;
            }

            // Passa i turni per la visualizzazione
            ChoiceListParameters parameters = new ChoiceListParameters(Trl.T("Please select the shift."), false);
            parameters.CellLines = new List<ChoiceListLine>();

            // The header widths 10+25+25+10+15+15 add up to 100. Each data line below uses the
            // same widths in the same order so the columns line up.
            ChoiceListLine header = new ChoiceListLine(0, true);
            header.AddCell(10, Trl.T("Num."), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
            header.AddCell(25, Trl.T("Opening"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
            header.AddCell(25, Trl.T("Closing"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
            header.AddCell(10, Trl.T("Level"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
            header.AddCell(15, Trl.T("Operator"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
            header.AddCell(15, Trl.T("Amount"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
            header.BackgroundColor = Color.LightGray;
            parameters.Header = header;

            // Shifts of other operators are listed only when the operator holds the all-shifts
            // permission. Otherwise only shifts whose OperatorID equals the current operator's ID
            // appear, and the list may end up empty.
            foreach (DbShift shift in shifts)
            {
                // Restrizione di visibilità: l'utente va bloccato se non ha il privilegio di vedere chiusure di altri operatori e non è un suo turno
                if (!canOnlySeeTheirShifts || shift.OperatorID == _bl.CurrentOperator.ID)
                {
                    // One scalar query per listed shift fetches the operator code for the Operator
                    // column; a null result leaves the cell empty.
                    Object oMiniChecker = _bl.DB.ExecuteScalar(string.Format("SELECT code FROM operators WHERE id = {0}", shift.OperatorID));
                    string miniChecker = "";
                    if (oMiniChecker != null)
                        miniChecker = oMiniChecker.ToString();

                    // The DbShift itself is the line's value, so the object returned by ChoiceList
                    // is cast back to DbShift after selection.
                    ChoiceListLine line = new ChoiceListLine(shift, true);
                    // Reopening shifts are aqua whatever their operator, the operator's own shifts
                    // are green-yellow, and other operators' shifts are orange; orange lines only
                    // appear with the all-shifts permission.
                    if (shift.Level == DbShift.ShiftLevel.Reopening)
                        line.BackgroundColor = Color.Aqua;
                    else if (shift.OperatorID == _bl.CurrentOperator.ID)
                        line.BackgroundColor = Color.GreenYellow;
                    else
                        line.BackgroundColor = Color.Orange;
                    // Numbers and dates are rendered with the invariant culture, so the list looks
                    // the same whatever the till's regional settings.
                    line.AddCell(10, shift.ClosingNum.ToString(CultureInfo.InvariantCulture), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
                    line.AddCell(25, shift.OpeningDate.ToString(CultureInfo.InvariantCulture), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
                    line.AddCell(25, shift.ClosingDate.ToString(CultureInfo.InvariantCulture), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
                    // The level column shows the numeric value of the ShiftLevel enum, not its
                    // name.
                    line.AddCell(10, ((int)shift.Level).ToString(CultureInfo.InvariantCulture), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
                    line.AddCell(15, miniChecker, ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
                    // SafeConvert turns the grand turnover into a decimal before it is formatted.
                    line.AddCell(15, SafeConvert.ToDecimal(shift.GrandTurnoverAmount).ToString(CultureInfo.InvariantCulture), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LightGray);
                    parameters.CellLines.Add(line);
                }
            }

            parameters.HeightPercent = 180f;
            // A null result means the operator cancelled the list, and no report is made.
            Object selected = _bl.ChoiceList(parameters);
            if (selected == null)
                return;

            // Flag which disables standard create plugin report procedure call...
            skipReportPluginData = false;

            // Generazione report
            DbShift sel = (DbShift)selected;
            DateTime opening = sel.OpeningDate;
            // A shift that is still open has ClosingDate equal to DateTime.MinValue, so the report
            // runs up to the present moment. Such a report fails ShiftMatches, which needs the
            // exact closing date, so the suspension table is left out.
            DateTime closing = (sel.ClosingDate == DateTime.MinValue ? DateTime.Now : sel.ClosingDate);
            ReportGenerator engine = new ReportGenerator(_bl);

            // Selezione del report sul database centrale
            DbReportTemplate reportRow = _bl.DB.GetReportTemplateByIDOrFile(reportTemplateID, "ReportTemplate.xslt");
            // A missing template only produces an error naming the requested ID.
            if (reportRow != null)
            {
                try
                {
                    ReportInputParameters inputParameters = new ReportInputParameters();

                    // The period is fixed by the chosen shift, so editing the dates is disabled.
                    inputParameters.CanEditDate = false;
                    inputParameters.ShowMessages = true;

                    // UseLocalDB is taken from the template; PM_OnUpdateReportDataset reads it to
                    // choose between the local command and the central database for its queries.
                    inputParameters.UseLocalDB = reportRow.UseLocalDB;

                    // With solar dates, the SQL in this class filters on trans_date rather than
                    // bookkeeping_date.
                    inputParameters.UseBookkeepingDate = false;
                    inputParameters.StartDate = opening;
                    inputParameters.EndDate = closing;

                    // ExecuteReport returns the rendered report text, which is what the preview
                    // and the printer receive.
                    string result = engine.ExecuteReport(reportRow, inputParameters, sel, currentShift, _bl.Training);
                    bool printOnPrinter = true;
                    // PrintPreview lets the preview's boolean answer decide, NoPrinting never
                    // prints, and every other mode prints directly.
                    switch (reportRow.PrintMode)
                    {
                        case DbReportTemplate.PrintModes.PrintPreview:
                            printOnPrinter = (bool)_bl.CoordinEvent(BLogic.BLogicEvents.RP_ShowPrinterPreview, new PrinterPreviewParameters(result, true));
                            break;
                        case DbReportTemplate.PrintModes.NoPrinting:
                            printOnPrinter = false;
                            break;
                    }
                    // Invia il messaggio a stampare
                    if (printOnPrinter)
                    {
                        _bl.PrintBill(result, false, false);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from generation, preview or printing is reported with one
                    // generic message and logged, so the caller never sees it.
                    _bl.MsgError(Trl.T("Problem occurred processing report template"));
                    Trace.LogException(ex, true);
                }
            }
            else
            {
                _bl.MsgError(Trl.T("Report template with ID={0} not found", reportTemplateID));
            }
        }

        /// <summary>
        /// Set at shift close from the shop field dont_print_shift_report and reset by
        /// PrintReportByShifts. While it is true, PM_OnUpdateReportDataset and
        /// PM_OnSerializeReportTables return at once, so none of this class's tables reach the
        /// report.
        /// </summary>
        private bool skipReportPluginData;

        /// <summary>
        /// Checks run only for a shift at Close level and only if abort wasn't already set; each
        /// failed check sets abort and returns before the suspension totals. Otherwise the
        /// suspension count and amount are stored on the shift and the shift is kept in
        /// closingShift. This also happens for other levels and when abort was already set on
        /// entry.
        /// </summary>
        public void PM_OnBeforeShiftClose(DbShift shift, bool isForcedClose, bool skipMessages, ref bool abort)
        {
            Trace.TrcFull("BrareVik: PM_OnBeforeShiftClose");

            if (shift.Level == DbShift.ShiftLevel.Close)
            {
                if (!abort)
                {
                    // Controllo sui tavoli sospesi non dichiarati nella chiusura
                    try
                    {
                        // GetOwnedSuspendedTables retries the read up to five times and then
                        // throws. The catch turns that, or any other exception, into an aborted
                        // close that shows the error text.
                        DbSuspendedTable[] suspendedTables = GetOwnedSuspendedTables();
                        // Suspended tables of the current operator block the close unless the
                        // operator may close with suspended tables.
                        if (suspendedTables.Length > 0 && !_bl.CheckPermission("RestaurationFRCloseWithSuspenedTables", true))
                        {
                            _bl.MsgWarning(Trl.T("You suspended some transactions on tables;\nbefore closing your shift, you have to assign your tables to another active operator"));
                            abort = true;
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        _bl.MsgError(Trl.T("Could not check owned suspended tables, aborting shift close operation.\nError occurred: {0}", ex.Message));
                        abort = true;
                        return;
                    }
                    // A missing shop field counts as false; the value chosen here stays until
                    // PrintReportByShifts resets it.
                    skipReportPluginData = _bl.DB.Shop["dont_print_shift_report"] != null && SafeConvert.ToBoolean(_bl.DB.Shop["dont_print_shift_report"]);

                    // Only when the shop asks for it, every other enabled till of the same shop is
                    // checked before closing.
                    if (_bl.DB.Shop["ask_break_closing"] != null && SafeConvert.ToBoolean(_bl.DB.Shop["ask_break_closing"]))
                    {
                        List<DbTill> tillNotInList = new List<DbTill>();
                        List<DbTill> tillNotReached = new List<DbTill>();

                        // Selects the other enabled tills of this shop, ordered by code; the
                        // current till is excluded by its ID.
                        DbTill[] tillsNotShutdown = _bl.DB.SelectObjectArray<DbTill>(string.Format("SELECT * FROM tills where shop_Id = {0} AND id != {1} AND enabled = 1 ORDER BY code",
                                                            _bl.DB.Shop.ID, _bl.DB.Till.ID), int.MaxValue, false);

                        // A till with no active message queue goes into the shutdown list, and a
                        // till whose queue doesn't answer a ping goes into the offline list. Tills
                        // that answer go into neither.
                        foreach (DbTill till in tillsNotShutdown)
                        {
                            bool tillInList = false;
                            foreach (MessageQueueManager queue in _bl.MSP.ActiveQueues)
                            {
                                // The scan doesn't stop at the first matching queue; any match
                                // marks the till as present.
                                if (queue.TillID == till.ID)
                                {
                                    tillInList = true;
                                }
                            }
                            if (!tillInList)
                            {
                                tillNotInList.Add(till);
                            }
                            else
                            {
                                // Ping is called only for tills that have a queue.
                                if (!_bl.MSP.Ping(till.ID))
                                {
                                    tillNotReached.Add(till);
                                }
                            }
                        }
                        // The operator gets a question only when at least one till is missing, and
                        // the answer is logged either way.
                        if (tillNotInList.Count > 0 || tillNotReached.Count > 0)
                        {
                            // bld is the text of the question shown to the user. tillListLog holds the
                            // bare till list that goes into the activity log.
                            StringBuilder bld = new StringBuilder();
                            StringBuilder tillListLog = new StringBuilder();
                            bld.AppendLine(Trl.T("One or more tills will not be present in the report of the closing"));
                            bld.AppendLine(Trl.T("Would you like to continue?"));

                            if (tillNotInList.Count > 0)
                            {
                                bld.AppendLine(Trl.T("************ SHUTDOWN TILLS ************"));
                                foreach (DbTill till in tillNotInList)
                                {
                                    bld.AppendFormat("  {0} - {1}", till.Code, till.Description);
                                    bld.AppendLine();
                                    tillListLog.AppendFormat("{0} - {1}", till.Code, till.Description);
                                    tillListLog.AppendLine();
                                }
                            }
                            if (tillNotReached.Count > 0)
                            {
                                bld.AppendLine(Trl.T("************ OFFLINE TILLS ************"));
                                foreach (DbTill till in tillNotReached)
                                {
                                    bld.AppendFormat("  {0} - {1}", till.Code, till.Description);
                                    bld.AppendLine();
                                    tillListLog.AppendFormat("{0} - {1}", till.Code, till.Description);
                                    tillListLog.AppendLine();
                                }
                            }
                            // The activity log record is prepared before the question and inserted
                            // in both branches, with notes that tell an abort from a continue.
                            DbActivityLog log = new DbActivityLog(_bl.DB.Till.ID, _bl.CurrentOperator);
                            log.ActivityType = DbActivityLog.ActivityTypes.ClosingPrintFail;
                            if (!_bl.MsgQuestion(bld.ToString()))
                            {
                                log.Notes1 = Trl.T("Closing aborted as one or more tills were not reachable or started.");
                                _bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), log);
                                abort = true;
                                return;
                            }
                            else
                            {
                                log.Notes1 = Trl.T("Closing with not reachable or started till executed.");
                                string note2 = tillListLog.ToString();
                                // Notes2 holds at most 1000 characters; for example, a
                                // 1,250-character till list keeps its first 1000. The question
                                // text itself isn't shortened.
                                if (note2.Length > 1000)
                                {
                                    note2 = note2.Substring(0, 1000);
                                }
                                log.Notes2 = note2;
                                _bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), log);
                            }
                        }
                    }

                    // Uses the same shop flag as above. This loop pings each active queue,
                    // including queues already pinged above, and the first one that doesn't answer
                    // triggers a single question.
                    if (_bl.DB.Shop["ask_break_closing"] != null && SafeConvert.ToBoolean(_bl.DB.Shop["ask_break_closing"]))
                    {
                        foreach (MessageQueueManager queue in _bl.MSP.ActiveQueues)
                        {
                            if (!_bl.MSP.Ping(queue.TillID))
                            {
                                DbActivityLog log = new DbActivityLog(_bl.DB.Till.ID, _bl.CurrentOperator);
                                log.ActivityType = DbActivityLog.ActivityTypes.ClosingPrintFail;
                                if (!_bl.MsgQuestion(Trl.T("At least one of the tills registered in the peer to peer queue is not answering.\nWould you like to continue with the closing?")))
                                {
                                    log.Notes1 = Trl.T("Closing aborted as one or more tills were not reachable.");
                                    _bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), log);
                                    abort = true;
                                    return;
                                }
                                else
                                {
                                    log.Notes1 = Trl.T("Closing with not reachable till executed.");
                                    _bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), log);
                                    // Once the operator agrees, the loop stops, so this block
                                    // produces at most one question and one log record.
                                    break;
                                }
                            }
                        }
                    }

                    // With multiple logins enabled, the close is refused if any queue's
                    // destination reports the shift's operator as logged in. A value of zero or
                    // less counts as nobody.
                    if (_bl.DB.Shop.OperatorMultipleLogin)
                    {
                        foreach (MessageQueueManager queue in _bl.MSP.ActiveQueues)
                        {
                            int loggedInOperator = _bl.MSP.GetLoggedInOperator(queue.DestinationIpAddress);

                            if (loggedInOperator > 0 && loggedInOperator == shift.OperatorID)
                            {
                                _bl.MsgError(Trl.T("Shift closing not allowed\nOperator logged in on another till"));
                                abort = true;
                                return;
                            }
                        }
                    }
                }
            }

            DateTime? openingDate;
            DateTime? bookkeepingDate;
            int? shopId;
            int? tillId;
            int? operatorId;
            // The closing type decides which of the five filters are set; any filter left null
            // doesn't restrict the count below.
            GetSuspensionSelectConditions(shift, out openingDate, out bookkeepingDate, out shopId, out tillId, out operatorId);

            int tillNumSuspensions = 0;
            decimal tillAmtSuspensions = 0;
            // Counts and sums the suspended tables that belong to this shift according to those
            // filters.
            GetTillSuspensionData(openingDate, bookkeepingDate, shopId, tillId, operatorId, out tillNumSuspensions, out tillAmtSuspensions);

            // Stored in the shift through its indexer so that AddShiftSuspensionsData can copy the
            // values into the report table later.
            shift[fldNameNumSuspensions] = tillNumSuspensions;
            shift[fldNameAmtSuspensions] = tillAmtSuspensions;

            // Remembered so that the report built for this close finds the shift without searching
            // the shift list.
            closingShift = shift;
        }

        /// <summary>
        /// Stampa nomi articoli associati a causale di annullo e articolli non associati
        /// </summary>
        /// <param name="key"></param>
        public void PrintReportSubstitutedArticles(KeyData key)
        {
            // Same two-permission gate as PrintReportByShifts.
            int reportTemplateID = key.FunctionParameter;
            bool hasAccess;

            if (!_permissionManager.CheckPermissionOfCurrentOperator(key, out hasAccess))
            {
                return;
            }
            if (!_bl.CheckPermission("RestaurationFRPrintReportByAllShift", true) && !_bl.CheckPermission("RestaurationFRPrintOwnReportByOwnShift", true))
            {
                _bl.MsgError(Trl.T("You are not allowed to execute this function"));
                return;
            }

            bool canOnlySeeTheirShifts = !_bl.CheckPermission("RestaurationFRPrintReportByAllShift", true);

            // Generazione report
            ReportGenerator engine = new ReportGenerator(_bl);

            // Selezione del report sul database centrale
            DbReportTemplate reportRow = _bl.DB.GetReportTemplateByIDOrFile(reportTemplateID, "ReportTemplate.xslt");
            if (reportRow != null)
            {
                try
                {
                    // This overload receives only the template and the training flag, with no
                    // shift, dates or input parameters. The result isn't printed or previewed by
                    // this method.
                    engine.ExecuteReport(reportRow, _bl.Training);
                }
                catch (Exception ex)
                {
                    _bl.MsgError(Trl.T("Problem occurred processing report template"));
                    Trace.LogException(ex, true);
                }
            }
            else
            {
                _bl.MsgError(Trl.T("Report template with ID={0} not found", reportTemplateID));
            }
        }
        #endregion

        #region Tavoli sospesi

        /// <summary>
        /// Ritorna i tavoli sospesi creati dall'operatore corrente.
        /// </summary>
        public DbSuspendedTable[] GetOwnedSuspendedTables()
        {
            // Reads up to five times: attempts grows only on failure, and the loop stops on
            // success or after the fifth failure, which throws.
            int attempts = 0;
            DbSuspendedTable[] suspendedTables;
            bool retrieved;

            do
            {
                retrieved = _bl.DB.Suspensions.GetSuspendedTables(true, out suspendedTables);
                if (!retrieved)
                    attempts++;
            }
            while (!retrieved && attempts < 5);

            if (!retrieved)
                throw new BrareVikException(Trl.T("Problems retrieving local tables. Operation aborted. Please, try again"), null);

            List<DbSuspendedTable> ownedTables = new List<DbSuspendedTable>();
            foreach (DbSuspendedTable table in suspendedTables)
            {
                // A table is kept only when its creation operator is the current operator; with no
                // current operator, nothing is kept.
                if (_bl.CurrentOperator != null && table.CreationOperatorID == _bl.CurrentOperator.ID)
                    ownedTables.Add(table);
            }

            // Returns an empty array, never null, when nothing matches.
            if (ownedTables.Count != 0)
                return ownedTables.ToArray();

            return new DbSuspendedTable[0];
        }

        /// <summary>
        /// Ritorna i tavoli sospesi creati dall'operatore indicato.
        /// </summary>
        public DbSuspendedTable[] GetOwnedSuspendedTables(int? operatorId)
        {
            // Same retry and throw as the parameterless overload. The table list is read even when
            // operatorId is null, and in that case nothing matches.
            int attempts = 0;
            DbSuspendedTable[] suspendedTables;
            bool retrieved;

            do
            {
                retrieved = _bl.DB.Suspensions.GetSuspendedTables(true, out suspendedTables);
                if (!retrieved)
                    attempts++;
            }
            while (!retrieved && attempts < 5);

            if (!retrieved)
                throw new BrareVikException(Trl.T("Problems retrieving local tables. Operation aborted. Please, try again"), null);

            List<DbSuspendedTable> ownedTables = new List<DbSuspendedTable>();
            foreach (DbSuspendedTable table in suspendedTables)
            {
                if (operatorId.HasValue && table.CreationOperatorID == operatorId.Value)
                    ownedTables.Add(table);
            }

            if (ownedTables.Count != 0)
                return ownedTables.ToArray();

            return new DbSuspendedTable[0];
        }

        #endregion

        #region Serializzazione nel report

        /// <summary>
        /// Writes the shift-other-fields element only when AddShiftSuspensionsData created the
        /// table with its single row. For example, count 3 and amount 45.50 give suspended-num 3
        /// and suspended-amt 45.50 inside it.
        /// </summary>
        private void SerializeShiftSuspensionsData(DataSet dataset, XmlStringWriter writer)
        {
            Trace.TrcFull("BrareVik: SerializeShiftSuspensionsData");

            DataTable tblShiftSuspensions = dataset.Tables[tblNameShiftOtherFields];

            if (tblShiftSuspensions != null && tblShiftSuspensions.Rows.Count == 1)
            {
                writer.WriteStartElement(FldNameToXMLTag(tblShiftSuspensions.TableName));

                writer.WriteElement(FldNameToXMLTag(fldNameNumSuspensions), SafeConvert.ToInt32(tblShiftSuspensions.Rows[0][fldNameNumSuspensions]));
                writer.WriteElement(FldNameToXMLTag(fldNameAmtSuspensions), SafeConvert.ToDecimal(tblShiftSuspensions.Rows[0][fldNameAmtSuspensions]));

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Finds the shift whose dates, till, shop and operator exactly equal the report
        /// parameters, trying closingShift first and then the shift list. It then copies the
        /// suspension values that PM_OnBeforeShiftClose stored in that shift's indexer into a new
        /// one-row table.
        /// </summary>
        private void AddShiftSuspensionsData(DataSet dataset,
            DateTime fromDate, DateTime toDate, int tillId, int shopId, int operatorId)
        {
            Trace.TrcFull("BrareVik: AddShiftSuspensionsData");

            DbShift shiftToSearch = null;

            // The shift being closed is tried first, since the stored values were put on that very
            // object.
            if (ShiftMatches(closingShift, fromDate, toDate, tillId, shopId, operatorId))
            {
                shiftToSearch = closingShift;
            }
            else
            {
                DbShift[] shifts;
                DbShift current;

                // The first matching shift in the list is taken. If none matches, no table is
                // added and only a log line is written.
                _bl.DB.GetShifts(out shifts, out current);

                if (shifts != null)
                {
                    foreach (DbShift shift in shifts)
                    {
                        if (ShiftMatches(shift, fromDate, toDate, tillId, shopId, operatorId))
                        {
                            shiftToSearch = shift;
                            break;
                        }
                    }
                }
            }

            if (shiftToSearch != null)
            {
                // The table is added to the dataset before its columns are defined; the DataSet
                // doesn't depend on that order.
                DataTable tblShiftSuspensions = new DataTable(tblNameShiftOtherFields);

                dataset.Tables.Add(tblShiftSuspensions);

                // The amount column comes first and the count second, and the row array below must
                // follow this order.
                tblShiftSuspensions.Columns.Add(fldNameAmtSuspensions, typeof(decimal));
                tblShiftSuspensions.Columns.Add(fldNameNumSuspensions, typeof(int));

                tblShiftSuspensions.Rows.Add(new object[]{
                    shiftToSearch[fldNameAmtSuspensions],
                    shiftToSearch[fldNameNumSuspensions]
                });
            }
            else
            {
                // Without the table, SerializeShiftSuspensionsData writes nothing.
                Trace.Log("Could not get shift suspensions data!");
            }
        }
		/// <summary>
		/// Lowercases the name and swaps underscores for hyphens; for example, SHIFT_OTHER_FIELDS
		/// becomes shift-other-fields.
		/// </summary>
		private string FldNameToXMLTag(string fldName)
        {
            return fldName.ToLower().Replace("_", "-");
        }

        /// <summary>
        /// A null shift never matches, and every other field must be equal. So a report parameter
        /// of 0 matches only a shift whose value is also 0.
        /// </summary>
        private bool ShiftMatches(DbShift shift, DateTime fromDate, DateTime toDate, int tillId, int shopId, int operatorId)
        {
            return shift != null
                && fromDate == shift.OpeningDate
                && toDate == shift.ClosingDate
                && tillId == shift.TillID
                && shopId == shift.ShopID
                && operatorId == shift.OperatorID;
        }

        /// <summary>
        /// Serializes shift statistics data
        /// </summary>
        /// <param name="dataset">the data to be serialized in xml</param>
        /// <param name="writer">the xml string writer</param>
        private static void SerializeServices(DataSet dataset, XmlStringWriter writer)
        {
            Trace.TrcFull("BrareVik: SerializeServices");

            // Nothing is written when the services table is absent or empty. AddServicesData
            // returns before adding any of the statistics tables when it finds no services.
            DataTable tblServices = dataset.Tables["BrareVikStatServices"];

            if (tblServices == null || tblServices.Rows.Count == 0)
                return;

            // Each child table may be missing or empty, and its section is then skipped for every
            // service.
            DataTable tblDiscounts = dataset.Tables["BrareVikStatDiscounts"];
            DataTable tblPayments = dataset.Tables["BrareVikStatPayments"];
            DataTable tblVouchers = dataset.Tables["BrareVikStatVouchers"];
            DataTable tblCreditCards = dataset.Tables["BrareVikStatCreditCards"];
            DataTable tblPricelevels = dataset.Tables["BrareVikStatPricelevels"];
            DataTable tblTransCausals = dataset.Tables["BrareVikStatTransCausals"];

            writer.WriteStartElement("brarevik-stat-services");

            foreach (DataRow row in tblServices.Rows)
            {
                // shop_id, bookkeeping_date and service_tag form the key that links each service
                // row to its rows in the child tables. A null bookkeeping date falls back to today
                // for the filter.
                int shopId = SafeConvert.ToInt32(row["shop_id"]);
                DateTime bookkeepingDate = SafeConvert.ToDate(row["bookkeeping_date"], DateTime.Now.Date);
                int serviceTag = SafeConvert.ToInt32(row["service_tag"]);

                // NO_SERVICE rows have no real service bounds, so only the bookkeeping date is
                // written, in short local format. Service rows carry their opening and closing
                // dates in the general local format.
                if (serviceTag == NO_SERVICE)
                {
                    writer.WriteStartElement("no-service");
                    writer.WriteElement("bookkeeping-date", Convert.ToDateTime(row["bookkeeping_date"]).ToString("d", Trl.LocalFormat));
                }
                else
                {
                    writer.WriteStartElement("service");
                    writer.WriteElement("opening-date", Convert.ToDateTime(row["opening_date"]).ToString("G", Trl.LocalFormat));
                    writer.WriteElement("closing-date", Convert.ToDateTime(row["closing_date"]).ToString("G", Trl.LocalFormat));
                }

                // Statistiche a livello di turno:
                WriteServicesStatistics(writer, row);

                // This is a DataTable.Select expression; for example, shop 3 and tag 2 give
                // shop_id = 3 AND bookkeeping_date = #yyyy-MM-dd# AND service_tag = 2, with the
                // date filled in. The # literal stands for midnight, so child rows match only when
                // their bookkeeping date has no time part.
                string keyFilter = string.Format("shop_id = {0} AND bookkeeping_date = #{1}# AND service_tag = {2} ",
                    shopId, bookkeepingDate.ToString("yyyy-MM-dd"), serviceTag);

                // Statistiche dei Discounts:
                if (tblDiscounts != null && tblDiscounts.Rows.Count > 0)
                {
                    // Only child rows with the same key are written under this service.
                    DataRow[] discounts = tblDiscounts.Select(keyFilter);

                    if (discounts.Length > 0)
                    {
                        writer.WriteStartElement("discounts");

                        foreach (DataRow discount in discounts)
                        {
                            writer.WriteStartElement("discount");
                            writer.WriteElement("code", discount["code"]);
                            writer.WriteElement("description", discount["description"]);
                            writer.WriteElement("amount", discount["amount"]);
                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }

                // Statistiche dei metodi di pagamento:
                if (tblPayments != null && tblPayments.Rows.Count > 0)
                {
                    DataRow[] payments = tblPayments.Select(keyFilter);

                    if (payments.Length > 0)
                    {
                        writer.WriteStartElement("payments");

                        foreach (DataRow payment in payments)
                        {
                            writer.WriteStartElement("payment");
                            writer.WriteElement("code", payment["code"]);
                            writer.WriteElement("description", payment["description"]);
                            // Prepayment quantities and amounts are kept apart from ordinary
                            // payments; the same four fields are written for vouchers and credit
                            // cards.
                            writer.WriteElement("payment-qty", payment["payment_qty"]);
                            writer.WriteElement("payment-amount", payment["payment_amount"]);
                            writer.WriteElement("prepayment-qty", payment["prepayment_qty"]);
                            writer.WriteElement("prepayment-amount", payment["prepayment_amount"]);
                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }

                // Statistiche dei buoni sconto:
                if (tblVouchers != null && tblVouchers.Rows.Count > 0)
                {
                    DataRow[] vouchers = tblVouchers.Select(keyFilter);

                    if (vouchers.Length > 0)
                    {
                        writer.WriteStartElement("vouchers");

                        foreach (DataRow voucher in vouchers)
                        {
                            writer.WriteStartElement("voucher");
                            writer.WriteElement("code", voucher["code"]);
                            writer.WriteElement("description", voucher["description"]);
                            writer.WriteElement("payment-qty", voucher["payment_qty"]);
                            writer.WriteElement("payment-amount", voucher["payment_amount"]);
                            writer.WriteElement("prepayment-qty", voucher["prepayment_qty"]);
                            writer.WriteElement("prepayment-amount", voucher["prepayment_amount"]);
                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }

                // Statistiche delle carte di credito:
                if (tblCreditCards != null && tblCreditCards.Rows.Count > 0)
                {
                    DataRow[] creditCards = tblCreditCards.Select(keyFilter);

                    if (creditCards.Length > 0)
                    {
                        writer.WriteStartElement("credit-cards");

                        foreach (DataRow creditCard in creditCards)
                        {
                            writer.WriteStartElement("credit-card");
                            writer.WriteElement("code", creditCard["code"]);
                            writer.WriteElement("description", creditCard["description"]);
                            writer.WriteElement("payment-qty", creditCard["payment_qty"]);
                            writer.WriteElement("payment-amount", creditCard["payment_amount"]);
                            writer.WriteElement("prepayment-qty", creditCard["prepayment_qty"]);
                            writer.WriteElement("prepayment-amount", creditCard["prepayment_amount"]);
                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }

                // Statistiche dei listini:
                if (tblPricelevels != null && tblPricelevels.Rows.Count > 0)
                {
                    DataRow[] pricelevels = tblPricelevels.Select(keyFilter);

                    if (pricelevels.Length > 0)
                    {
                        writer.WriteStartElement("pricelevels");

                        foreach (DataRow pricelevel in pricelevels)
                        {
                            writer.WriteStartElement("pricelevel");
                            writer.WriteElement("code", pricelevel["code"]);
                            writer.WriteElement("description", pricelevel["description"]);

                            // Price level rows receive the same statistics columns through
                            // MergeToTablePricelevels, so the shared writer can read them.
                            WriteServicesStatistics(writer, pricelevel);

                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }

                // Statistiche le causali di chiusura transazione:
                if (tblTransCausals != null && tblTransCausals.Rows.Count > 0)
                {
                    DataRow[] transCausals = tblTransCausals.Select(keyFilter);

                    if (transCausals.Length > 0)
                    {
                        writer.WriteStartElement("trans-causals");

                        foreach (DataRow transCausal in transCausals)
                        {
                            writer.WriteStartElement("trans-causal");
                            writer.WriteElement("code", transCausal["code"]);
                            writer.WriteElement("description", transCausal["description"]);

                            // Transaction causal rows are handled the same way, filled by
                            // MergeToTableTransCausals.
                            WriteServicesStatistics(writer, transCausal);

                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }

                // Closes the service or no-service element opened at the top of the loop.
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a fixed list of columns, and the row must have all of them or the indexer throws
        /// an ArgumentException. Most arrive through the merges in AddServicesData, and
        /// num_admissions and num_passages may be empty added columns. The tags gross-amount and
        /// net-amount take the *_valid columns.
        /// </summary>
        private static void WriteServicesStatistics(XmlStringWriter writer, DataRow row)
        {
            writer.WriteElement("num-guests", row["num_guests"]);
            writer.WriteElement("num-admissions", row["num_admissions"]);
            writer.WriteElement("num-passages", row["num_passages"]);
            writer.WriteElement("num-tkt-valids", row["num_tkt_valids"]);
            writer.WriteElement("num-tkt-reversed", row["num_tkt_reversed"]);
            writer.WriteElement("num-tkt-reversal", row["num_tkt_reversal"]);
            writer.WriteElement("num-tkt-voided", row["num_tkt_voided"]);
            writer.WriteElement("num-tkt-offered", row["num_tkt_offered"]);
            writer.WriteElement("num-tkt-discarded", row["num_tkt_discarded"]);
            writer.WriteElement("num-tkt-zero", row["num_tkt_zero"]);
            writer.WriteElement("num-art-valids", row["num_art_valids"]);
            writer.WriteElement("num-art-reversed", row["num_art_reversed"]);
            writer.WriteElement("num-art-reversal", row["num_art_reversal"]);
            writer.WriteElement("num-art-voided", row["num_art_voided"]);
            writer.WriteElement("num-art-offered", row["num_art_offered"]);
            writer.WriteElement("num-art-discarded", row["num_art_discarded"]);
            writer.WriteElement("num-art-zero", row["num_art_zero"]);
            writer.WriteElement("gross-amount", row["gross_valid"]);
            writer.WriteElement("gross-reversed", row["gross_reversed"]);
            writer.WriteElement("gross-reversal", row["gross_reversal"]);
            writer.WriteElement("gross-voided", row["gross_voided"]);
            writer.WriteElement("gross-offered", row["gross_offered"]);
            writer.WriteElement("gross-discarded", row["gross_discarded"]);
            writer.WriteElement("gross-comp-tr", row["gross_comp_tr"]);
            writer.WriteElement("gross-art-res", row["gross_art_res"]);
            writer.WriteElement("net-amount", row["net_valid"]);
            writer.WriteElement("net-reversed", row["net_reversed"]);
            writer.WriteElement("net-reversal", row["net_reversal"]);
            writer.WriteElement("net-voided", row["net_voided"]);
            writer.WriteElement("net-offered", row["net_offered"]);
            writer.WriteElement("net-discarded", row["net_discarded"]);
            writer.WriteElement("net-comp-tr", row["net_comp_tr"]);
            writer.WriteElement("net-art-res", row["net_art_res"]);
        }

        #endregion

        #region Dataset del report

        public void PM_OnSerializeReportTables(XmlStringWriter writer, DataSet dataset, ReportInputParameters param)
        {
            // With the flag set, none of this class's XML is written, matching the dataset method,
            // which added no tables.
            if (skipReportPluginData)
            {
                return;
            }

            // Riepilogo Pagamenti per operatore/tavolo
            DataTable tblPayments = dataset.Tables["BrareVikStatTablePayments"];
            if (tblPayments != null && tblPayments.Rows.Count > 0)
            {
                // Rows come ordered by operator, table and bill, and are written as nested
                // operator, table, bill and payment elements, with a running total at each level.
                // The previous* variables hold the open group: Int64.MinValue or null means none
                // is open. Null columns are mapped to long.MaxValue or an empty string so they
                // never equal those markers.
                writer.WriteStartElement("brarevik-stat-tablepayments");

                long previousOperator = Int64.MinValue;
                string previousTable = null;
                long previousBill = Int64.MinValue;
                decimal amountOperator = 0m;
                decimal amountTable = 0m;
                decimal amountBill = 0m;
                foreach (DataRow dr in tblPayments.Rows)
                {
                    long curOperator = dr["operator_code"] is DBNull ? long.MaxValue : Convert.ToInt64(dr["operator_code"]);
                    string curTable = dr["table_num"] is DBNull ? "" : Convert.ToString(dr["table_num"]);
                    long curBill = dr["bill_num"] is DBNull ? long.MaxValue : Convert.ToInt64(dr["bill_num"]);

                    // Cambio Conto
                    if (curBill != previousBill || curTable != previousTable || curOperator != previousOperator)
                    {
                        // Any change of bill, table or operator ends the open bill with its total.
                        // The three closings run innermost first so the elements nest correctly.
                        if (previousBill != Int64.MinValue)
                        {
                            writer.WriteElement("total-bill-amount", amountBill);
                            writer.WriteEndElement();
                        }
                    }

                    // Cambio Tavolo
                    if (curTable != previousTable || curOperator != previousOperator)
                    {
                        // A new table or operator closes the open table.
                        if (previousTable != null)
                        {
                            writer.WriteElement("total-table-amount", amountTable);
                            writer.WriteEndElement();
                        }
                    }

                    // Cambio Operatore
                    if (curOperator != previousOperator)
                    {
                        if (previousOperator != Int64.MinValue)
                        {
                            writer.WriteElement("total-operator-amount", amountOperator);
                            writer.WriteEndElement();
                        }

                        // A new operator opens its own element. previousTable is cleared so the
                        // table check below always opens a fresh table under it.
                        writer.WriteStartElement("brarevik-stat-operator");
                        writer.WriteElement("operator-code", dr["operator_code"]);
                        writer.WriteElement("operator", dr["operator_description"]);
                        previousOperator = curOperator;
                        previousTable = null;
                        amountOperator = 0m;
                    }

                    // Opening a table clears previousBill, so the first bill under it always
                    // opens, even if its number equals the bill just closed under another table.
                    if (curTable != previousTable)
                    {
                        writer.WriteStartElement("brarevik-stat-table");
                        writer.WriteElement("table-num", dr["table_num"]);
                        previousTable = curTable;
                        previousBill = Int64.MinValue;
                        amountTable = 0m;
                    }

                    // For example, rows (op 1, table 5, bill 7, 10), (op 1, table 5, bill 7, 5)
                    // and (op 1, table 6, bill 7, 7) write bill 7 with total 15 and close table 5
                    // at 15. They then open table 6 with a new bill 7, and at the end close that
                    // bill and table at 7 and operator 1 at 22.
                    if (curBill != previousBill)
                    {
                        writer.WriteStartElement("brarevik-stat-bill");
                        writer.WriteElement("bill-num", dr["bill_num"]);
                        previousBill = curBill;
                        amountBill = 0m;
                    }

                    writer.WriteStartElement("brarevik-stat-payment");
                    writer.WriteElement("payment-code", dr["payment_code"]);
                    writer.WriteElement("payment", dr["payment_description"]);

                    // Each amount is added to the bill, table and operator totals at once; a null
                    // amount makes Convert.ToDecimal throw.
                    decimal am = Convert.ToDecimal(dr["amount"]);
                    writer.WriteElement("amount", am);
                    amountOperator += am;
                    amountTable += am;
                    amountBill += am;

                    writer.WriteEndElement();
                }

                // Ultimo Conto
                if (previousBill != Int64.MinValue)
                {
                    // After the loop, the last bill, table and operator are still open and are
                    // closed in that order. The guards hold because the loop ran at least once on
                    // a table with rows.
                    writer.WriteElement("total-bill-amount", amountBill);
                    writer.WriteEndElement();
                }
                // Ultimo Tavolo
                if (previousTable != null)
                {
                    writer.WriteElement("total-table-amount", amountTable);
                    writer.WriteEndElement();
                }
                // Ultimo Operatore
                if (previousOperator != Int64.MinValue)
                {
                    writer.WriteElement("total-operator-amount", amountOperator);
                    writer.WriteEndElement();
                }
                // Closes the outer payments element.
                writer.WriteEndElement();
            }

            // Riepilogo Pagamenti per data/operatore/tavolo
            DataTable tblPaymentsByDate = dataset.Tables["BrareVikStatTablePaymentsByDate"];
            if (tblPaymentsByDate != null && tblPaymentsByDate.Rows.Count > 0)
            {
                // Same grouping as above, but these rows are one per payment line, ordered by
                // transaction date first. So one operator, table or bill can form several separate
                // groups when other transactions fall in between.
                writer.WriteStartElement("brarevik-stat-tablepaymentsbydate");

                long previousOperator = Int64.MinValue;
                string previousTable = null;
                long previousBill = Int64.MinValue;
                decimal amountOperator = 0m;
                decimal amountTable = 0m;
                decimal amountBill = 0m;
                foreach (DataRow dr in tblPaymentsByDate.Rows)
                {
                    long curOperator = dr["operator_code"] is DBNull ? long.MaxValue : Convert.ToInt64(dr["operator_code"]);
                    string curTable = dr["table_num"] is DBNull ? "" : Convert.ToString(dr["table_num"]);
                    long curBill = dr["bill_num"] is DBNull ? long.MaxValue : Convert.ToInt64(dr["bill_num"]);

                    // Cambio Conto
                    if (curBill != previousBill || curTable != previousTable || curOperator != previousOperator)
                    {
                        if (previousBill != Int64.MinValue)
                        {
                            writer.WriteElement("total-bill-amount", amountBill);
                            writer.WriteEndElement();
                        }
                    }

                    // Cambio Tavolo
                    if (curTable != previousTable || curOperator != previousOperator)
                    {
                        if (previousTable != null)
                        {
                            writer.WriteElement("total-table-amount", amountTable);
                            writer.WriteEndElement();
                        }
                    }

                    // Cambio Operatore
                    if (curOperator != previousOperator)
                    {
                        if (previousOperator != Int64.MinValue)
                        {
                            writer.WriteElement("total-operator-amount", amountOperator);
                            writer.WriteEndElement();
                        }

                        writer.WriteStartElement("brarevik-stat-operator");
                        writer.WriteElement("operator-code", dr["operator_code"]);
                        writer.WriteElement("operator", dr["operator_description"]);
                        previousOperator = curOperator;
                        previousTable = null;
                        amountOperator = 0m;
                    }

                    if (curTable != previousTable)
                    {
                        writer.WriteStartElement("brarevik-stat-table");
                        writer.WriteElement("table-num", dr["table_num"]);
                        previousTable = curTable;
                        previousBill = Int64.MinValue;
                        amountTable = 0m;
                    }

                    if (curBill != previousBill)
                    {
                        writer.WriteStartElement("brarevik-stat-bill");
                        writer.WriteElement("bill-num", dr["bill_num"]);
                        previousBill = curBill;
                        amountBill = 0m;
                    }

                    writer.WriteStartElement("brarevik-stat-payment");
                    // In this custom format, the slashes become the current culture's date
                    // separator.
                    writer.WriteElement("payment-date", String.Format("{0:yyyy/MM/dd}", dr["trans_date"]));
                    writer.WriteElement("payment-time", String.Format("{0:HH:mm}", dr["trans_date"]));
                    writer.WriteElement("payment-code", dr["payment_code"]);
                    writer.WriteElement("payment", dr["payment_description"]);

                    decimal am = Convert.ToDecimal(dr["amount"]);
                    writer.WriteElement("amount", am);
                    amountOperator += am;
                    amountTable += am;
                    amountBill += am;

                    writer.WriteEndElement();
                }

                // Ultimo Conto
                if (previousBill != Int64.MinValue)
                {
                    writer.WriteElement("total-bill-amount", amountBill);
                    writer.WriteEndElement();
                }
                // Ultimo Tavolo
                if (previousTable != null)
                {
                    writer.WriteElement("total-table-amount", amountTable);
                    writer.WriteEndElement();
                }
                // Ultimo Operatore
                if (previousOperator != Int64.MinValue)
                {
                    writer.WriteElement("total-operator-amount", amountOperator);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            // Riepilogo Articoli per operatore/tavolo
            DataTable tblArticles = dataset.Tables["BrareVikStatTableArticles"];
            if (tblArticles != null && tblArticles.Rows.Count > 0)
            {
                // Same grouping again for article lines, ordered by transaction date first; the
                // amount is each article's price.
                writer.WriteStartElement("brarevik-stat-tablearticles");

                long previousOperator = Int64.MinValue;
                string previousTable = null;
                long previousBill = Int64.MinValue;
                decimal amountOperator = 0m;
                decimal amountTable = 0m;
                decimal amountBill = 0m;
                foreach (DataRow dr in tblArticles.Rows)
                {
                    long curOperator = dr["operator_code"] is DBNull ? long.MaxValue : Convert.ToInt64(dr["operator_code"]);
                    string curTable = dr["table_num"] is DBNull ? "" : Convert.ToString(dr["table_num"]);
                    long curBill = dr["bill_num"] is DBNull ? long.MaxValue : Convert.ToInt64(dr["bill_num"]);

                    // Cambio Conto
                    if (curBill != previousBill || curTable != previousTable || curOperator != previousOperator)
                    {
                        if (previousBill != Int64.MinValue)
                        {
                            writer.WriteElement("total-bill-amount", amountBill);
                            writer.WriteEndElement();
                        }
                    }

                    // Cambio Tavolo
                    if (curTable != previousTable || curOperator != previousOperator)
                    {
                        if (previousTable != null)
                        {
                            writer.WriteElement("total-table-amount", amountTable);
                            writer.WriteEndElement();
                        }
                    }

                    // Cambio Operatore
                    if (curOperator != previousOperator)
                    {
                        if (previousOperator != Int64.MinValue)
                        {
                            writer.WriteElement("total-operator-amount", amountOperator);
                            writer.WriteEndElement();
                        }

                        writer.WriteStartElement("brarevik-stat-operator");
                        writer.WriteElement("operator-code", dr["operator_code"]);
                        writer.WriteElement("operator", dr["operator_description"]);
                        previousOperator = curOperator;
                        previousTable = null;
                        amountOperator = 0m;
                    }

                    if (curTable != previousTable)
                    {
                        writer.WriteStartElement("brarevik-stat-table");
                        writer.WriteElement("table-num", dr["table_num"]);
                        previousTable = curTable;
                        previousBill = Int64.MinValue;
                        amountTable = 0m;
                    }

                    if (curBill != previousBill)
                    {
                        writer.WriteStartElement("brarevik-stat-bill");
                        writer.WriteElement("bill-num", dr["bill_num"]);
                        previousBill = curBill;
                        amountBill = 0m;
                    }

                    writer.WriteStartElement("brarevik-stat-article");
                    writer.WriteElement("article-date", String.Format("{0:yyyy/MM/dd}", dr["trans_date"]));
                    writer.WriteElement("article-time", String.Format("{0:HH:mm}", dr["trans_date"]));
                    writer.WriteElement("article-code", dr["article_code"]);
                    writer.WriteElement("article", dr["article_description"]);

                    decimal am = Convert.ToDecimal(dr["amount"]);
                    writer.WriteElement("amount", am);
                    amountOperator += am;
                    amountTable += am;
                    amountBill += am;

                    writer.WriteEndElement();
                }

                // Ultimo Conto
                if (previousBill != Int64.MinValue)
                {
                    writer.WriteElement("total-bill-amount", amountBill);
                    writer.WriteEndElement();
                }
                // Ultimo Tavolo
                if (previousTable != null)
                {
                    writer.WriteElement("total-table-amount", amountTable);
                    writer.WriteEndElement();
                }
                // Ultimo Operatore
                if (previousOperator != Int64.MinValue)
                {
                    writer.WriteElement("total-operator-amount", amountOperator);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            // Riepilogo degli articoli sostituiti
            DataTable substitutedArticlesTable = dataset.Tables["BrareVikSubstitutedArticlesTable"];  
            if (substitutedArticlesTable != null && substitutedArticlesTable.Rows.Count > 0)
            {
                // Sums totalArticles per date over consecutive rows and adds one dictionary entry
                // when the next row has a different formatted date or the last row is reached. The
                // query orders rows by bookkeeping date, and Dictionary.Add throws if one date
                // formed two separate runs.
                Dictionary<string,double> datesGroup = new Dictionary<string,double>();
                int rowNumber = substitutedArticlesTable.Rows.Count;
                double singleDateTotalArticles = 0;
                ArrayList datesCopy = new ArrayList();
                for (int i = 0; i < rowNumber; i++)
                {
                      DataRow row = substitutedArticlesTable.Rows[i];
                      string date = String.Format("{0:yyyy/MM/dd}", row["bDate"]);
                      // The running sum carries over to the next row until a date change resets
                      // it.
                      singleDateTotalArticles = singleDateTotalArticles+ Convert.ToDouble(row["totalArticles"]);
                      // For example, with rows A, A, B: row 0 keeps summing, row 1 sees B next and
                      // stores A with the two rows' total, and row 2 is last and stores B alone.
                      if(rowNumber> 1)
                      {
                         if ((i + 1) < rowNumber)
                         {
                             DataRow nextRow = substitutedArticlesTable.Rows[i + 1];
                             // Verifica se la riga successiva appartiene ad un altro giorno
                             if (!(String.Format("{0:yyyy/MM/dd}", nextRow["bDate"]) == String.Format("{0:yyyy/MM/dd}", row["bDate"])))
                             {
                                 // Salva la data per creare il gruppo nel dizionario
                                 datesCopy.Add(date);
                                 datesGroup.Add(date, singleDateTotalArticles);
                                 singleDateTotalArticles = 0;
                             }
                         }
                         else
                         {
                            datesGroup.Add(date, singleDateTotalArticles);
                         }
                     }else
                     {
                         // A single row is stored directly with its own total.
                         datesGroup.Add(date, singleDateTotalArticles);
                     }
                }
                // Scrive nel report le informazioni raggruppate per data
                writer.WriteStartElement("brarevik-stat-substituted-articles");
                
                // Each date's entry is read back by position with ElementAt, and all rows of the
                // table are scanned again to write the articles of that date.
                for (int i = 0; i < datesGroup.Count; i++)
                {
                    string keyValue = datesGroup.Keys.ElementAt(i).ToString();
                    string values = datesGroup[keyValue].ToString();
                    writer.WriteStartElement("date-choose");
                    writer.WriteAttribute("date",keyValue);
                    // A string argument ignores the format item, so the attribute holds the summed
                    // total as produced by double.ToString.
                    writer.WriteAttribute("Quantity",  String.Format("{0:yyyy/MM/dd}", values));
                    foreach (DataRow dr in substitutedArticlesTable.Rows)
                    {
                        if (String.Format("{0:yyyy/MM/dd}", dr["bDate"]).Equals(keyValue))
                        {
                            writer.WriteStartElement("article");
                            // Each article element gets its ID as an attribute, with the count and
                            // the substituted article description as children.
                            writer.WriteAttribute("id", dr["articleId"].ToString());
                            writer.WriteElement("qty", dr["qty"]);
                            writer.WriteElement("substituted-article", dr["substitutedArticle"]);
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

            }
            
            // These sections follow in a fixed order: suspensions always, services only when the
            // plugin parameters ask for them, then the turnover section.
            SerializeShiftSuspensionsData(dataset, writer);

            if (_parameters != null && _parameters.AddServicesStatistics)
                SerializeServices(dataset, writer);

            //Serializzazion Table di turn over
            if (_rsbTableTurnoverArticles != null) {
                _rsbTableTurnoverArticles.Serialize(dataset, writer);
            }

          }

        /// <summary>
        /// Builds four queries with the same transaction filters and runs each on the local command
        /// when UseLocalDB is set, or on the central database otherwise. A copy of each result is
        /// added under the table name the serializer looks for. Adding a table whose name is
        /// already in the dataset throws, so this expects a dataset without these tables.
        /// </summary>
        public void PM_OnUpdateReportDataset(DataSet dataset, ReportInputParameters reportParameters, GenericDbCommand cmd)
        {
            if (skipReportPluginData)
            {
                return;
            }

            // Sezione per il report RiepilogoPagamenti
            StringBuilder sql = new StringBuilder();
            // Payments are summed per operator, table, bill and payment method. The ORDER BY gives
            // the order that the grouping writer in PM_OnSerializeReportTables needs.
            sql.Append("SELECT   ");
            sql.Append("  o.code operator_code,   ");
            sql.Append("  o.description operator_description,   ");
            sql.Append("  tt.table_num,   ");
            sql.Append("  tt.bill_num,   ");
            sql.Append("  p.code payment_code,   ");
            sql.Append("  p.description payment_description,   ");
            sql.Append("  SUM(tp.amount) amount ");
            sql.Append("FROM   transactions t   ");
            sql.Append("  INNER JOIN operators o ON t.operator_id = o.id   ");
            sql.Append("  INNER JOIN trans_tables tt ON t.id = tt.transaction_id   ");
            sql.Append("  INNER JOIN trans_payments tp ON t.id = tp.transaction_id   ");
            sql.Append("  INNER JOIN payments p ON tp.payment_id = p.id ");
            sql.Append("WHERE   ");
            // Deleted transactions are left out.
            sql.Append("  t.delete_operator_id IS NULL ");
            // BETWEEN includes both ends, and the date column depends on UseBookkeepingDate.
            sql.AppendFormat(reportParameters.UseBookkeepingDate ? "AND t.bookkeeping_date BETWEEN {0} AND {1} " : "AND t.trans_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(reportParameters.StartDate), SqlHelper.TO_DATE(reportParameters.EndDate));
            // A zero till, shop or operator ID adds no condition, so all of them are included.
            if (reportParameters.TillID != 0)
            {
                sql.AppendFormat("AND t.till_id = {0} ", reportParameters.TillID);
            }
            if (reportParameters.ShopID != 0)
            {
                sql.AppendFormat("AND t.shop_id = {0} ", reportParameters.ShopID);
            }
            if (reportParameters.OperatorID != 0)
            {
                sql.AppendFormat("AND t.operator_id = {0} ", reportParameters.OperatorID);
            }
            sql.Append("GROUP BY o.code, o.description, tt.table_num, tt.bill_num, p.code, p.description ");
            sql.Append("ORDER BY o.code, o.description, tt.table_num, tt.bill_num, p.code, p.description ");

            DataTable tblPayments;

            if (reportParameters.UseLocalDB)
            {
                // The same command object is reused, and each query overwrites its CommandText
                // before running.
                cmd.CommandText = sql.ToString();
                tblPayments = cmd.ExecuteDataTable();
            }
            else
            {
                tblPayments = _bl.DB.CentralDbSelectDataTable(sql.ToString());
            }

            tblPayments.TableName = "BrareVikStatTablePayments";
            // The table added is a copy, which belongs to no other DataSet.
            dataset.Tables.Add(tblPayments.Copy());


            // Same joins and filters without grouping: one row per payment line, with its
            // transaction date.
            StringBuilder paymentsByDateSql = new StringBuilder();
            paymentsByDateSql.Append("SELECT   ");
            paymentsByDateSql.Append("  o.code operator_code,   ");
            paymentsByDateSql.Append("  o.description operator_description,   ");
            paymentsByDateSql.Append("  tt.table_num,   ");
            paymentsByDateSql.Append("  tt.bill_num,   ");
            paymentsByDateSql.Append("  t.trans_date trans_date,   ");
            paymentsByDateSql.Append("  p.code payment_code,   ");
            paymentsByDateSql.Append("  p.description payment_description,   ");
            paymentsByDateSql.Append("  tp.amount amount ");
            paymentsByDateSql.Append("FROM   transactions t   ");
            paymentsByDateSql.Append("  INNER JOIN operators o ON t.operator_id = o.id   ");
            paymentsByDateSql.Append("  INNER JOIN trans_tables tt ON t.id = tt.transaction_id   ");
            paymentsByDateSql.Append("  INNER JOIN trans_payments tp ON t.id = tp.transaction_id   ");
            paymentsByDateSql.Append("  INNER JOIN payments p ON tp.payment_id = p.id ");
            paymentsByDateSql.Append("WHERE   ");
            paymentsByDateSql.Append("  t.delete_operator_id IS NULL ");
            paymentsByDateSql.AppendFormat(reportParameters.UseBookkeepingDate ? "AND t.bookkeeping_date BETWEEN {0} AND {1} " : "AND t.trans_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(reportParameters.StartDate), SqlHelper.TO_DATE(reportParameters.EndDate));
            if (reportParameters.TillID != 0)
            {
                paymentsByDateSql.AppendFormat("AND t.till_id = {0} ", reportParameters.TillID);
            }
            if (reportParameters.ShopID != 0)
            {
                paymentsByDateSql.AppendFormat("AND t.shop_id = {0} ", reportParameters.ShopID);
            }
            if (reportParameters.OperatorID != 0)
            {
                paymentsByDateSql.AppendFormat("AND t.operator_id = {0} ", reportParameters.OperatorID);
            }
            paymentsByDateSql.Append("ORDER BY t.trans_date, o.code, o.description, tt.table_num, tt.bill_num ");

            DataTable tblPaymentsByDate;

            if (reportParameters.UseLocalDB)
            {
                cmd.CommandText = paymentsByDateSql.ToString();
                tblPaymentsByDate = cmd.ExecuteDataTable();
            }
            else
            {
                tblPaymentsByDate = _bl.DB.CentralDbSelectDataTable(paymentsByDateSql.ToString());
            }

            tblPaymentsByDate.TableName = "BrareVikStatTablePaymentsByDate";
            dataset.Tables.Add(tblPaymentsByDate.Copy());

            // Sezione per il report RiepilogoArticoli
            StringBuilder articlesSql = new StringBuilder();
            articlesSql.Append("SELECT   ");
            articlesSql.Append("  o.code operator_code,   ");
            articlesSql.Append("  o.description operator_description,   ");
            articlesSql.Append("  tt.table_num,   ");
            articlesSql.Append("  tt.bill_num,   ");
            articlesSql.Append("  t.trans_date trans_date,   ");
            articlesSql.Append("  a.code article_code,");
            articlesSql.Append("  a.description article_description,   ");
            articlesSql.Append("  ta.price amount ");
            articlesSql.Append("FROM   transactions t   ");
            articlesSql.Append("  INNER JOIN operators o ON t.operator_id = o.id   ");
            articlesSql.Append("  INNER JOIN trans_tables tt ON t.id = tt.transaction_id   ");
            articlesSql.Append("  INNER JOIN trans_articles ta ON t.id = ta.transaction_id");
            articlesSql.Append(" INNER JOIN articles a ON ta.article_id = a.id");
            articlesSql.Append(" WHERE   ");
            // Both deleted transactions and deleted article lines are left out.
            articlesSql.Append("  t.delete_operator_id IS NULL and ta.delete_operator_id IS NULL ");
            articlesSql.AppendFormat(reportParameters.UseBookkeepingDate ? "AND t.bookkeeping_date BETWEEN {0} AND {1} " : "AND t.trans_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(reportParameters.StartDate), SqlHelper.TO_DATE(reportParameters.EndDate));
            if (reportParameters.TillID != 0)
            {
                articlesSql.AppendFormat("AND t.till_id = {0} ", reportParameters.TillID);
            }
            if (reportParameters.ShopID != 0)
            {
                articlesSql.AppendFormat("AND t.shop_id = {0} ", reportParameters.ShopID);
            }
            if (reportParameters.OperatorID != 0)
            {
                articlesSql.AppendFormat("AND t.operator_id = {0} ", reportParameters.OperatorID);
            }
            if (_parameters != null
              && !String.IsNullOrEmpty(_parameters.TillReportArticlesFilter))
            {
                // The plugin filter is inserted as given into IN (...), so it must be a
                // comma-separated list of article IDs.
                articlesSql.AppendFormat("AND a.id IN ({0}) ", _parameters.TillReportArticlesFilter);
            }
            articlesSql.Append("ORDER BY t.trans_date, o.code, o.description, tt.table_num, tt.bill_num, a.code,  a.description ");

            DataTable tblArticles;

            if (reportParameters.UseLocalDB)
            {
                cmd.CommandText = articlesSql.ToString();
                tblArticles = cmd.ExecuteDataTable();
            }
            else
            {
                tblArticles = _bl.DB.CentralDbSelectDataTable(articlesSql.ToString());
            }

            tblArticles.TableName = "BrareVikStatTableArticles";
            dataset.Tables.Add(tblArticles.Copy());

            // Sezione per il report degli articoli sostituiti
            StringBuilder substitutedArticlesSql = new StringBuilder();
            // Counts article lines whose substituted article ID points to an existing article, per
            // bookkeeping date and article. qty and totalArticles hold the same count: one is
            // shown per article and the other is summed per date by the serializer.
            substitutedArticlesSql.Append(" SELECT t.bookkeeping_date bDate, count(ta.hash_code) qty, a.description substitutedArticle, count(ta.hash_code) totalArticles, ta.article_id articleId" );
            substitutedArticlesSql.Append(" FROM trans_articles ta");
            substitutedArticlesSql.Append(" INNER JOIN articles a on a.id = ta.article_id");
            substitutedArticlesSql.Append(" INNER JOIN articles a1 on a1.id = ta.rf_substituted_article_id");
            substitutedArticlesSql.Append(" INNER JOIN transactions t on t.id = ta.transaction_id LEFT JOIN shops s on t.shop_id = s.id WHERE 1=1 ");
            substitutedArticlesSql.AppendFormat(reportParameters.UseBookkeepingDate ? "AND t.bookkeeping_date BETWEEN {0} AND {1} " : "AND t.trans_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(reportParameters.StartDate), SqlHelper.TO_DATE(reportParameters.EndDate));
            if (reportParameters.TillID != 0)
            {
                substitutedArticlesSql.AppendFormat("AND t.till_id = {0} ", reportParameters.TillID);
            }
            if (reportParameters.ShopID != 0)
            {
                substitutedArticlesSql.AppendFormat("AND t.shop_id = {0} ", reportParameters.ShopID);
            }
            if (reportParameters.OperatorID != 0)
            {
                substitutedArticlesSql.AppendFormat("AND t.operator_id = {0} ", reportParameters.OperatorID);
            }
            if (_parameters != null
              && !String.IsNullOrEmpty(_parameters.TillReportArticlesFilter))
            {
                substitutedArticlesSql.AppendFormat("AND a.id IN ({0}) ", _parameters.TillReportArticlesFilter);
            }
            // Grouped and ordered by bookkeeping date even when the range filters on trans_date;
            // the serializer's per-date grouping needs this order.
            substitutedArticlesSql.Append(" group by t.bookkeeping_date, a.description, ta.article_id order by t.bookkeeping_date ");
           
            DataTable substitutedArticlesTable;

            if (reportParameters.UseLocalDB)
            {
                cmd.CommandText = substitutedArticlesSql.ToString();
                substitutedArticlesTable = cmd.ExecuteDataTable();
            }
            else
            {
                substitutedArticlesTable = _bl.DB.CentralDbSelectDataTable(substitutedArticlesSql.ToString());
            }

            substitutedArticlesTable.TableName = "BrareVikSubstitutedArticlesTable";
            dataset.Tables.Add(substitutedArticlesTable.Copy());

            // Sezione per il report EOD dei Turni

            AddShiftSuspensionsData(
                dataset,
				reportParameters.StartDate,
				reportParameters.EndDate,
                reportParameters.TillID, 
                reportParameters.ShopID, 
                reportParameters.OperatorID);
            
            // Services statistics are added only when the plugin parameters are set and ask for
            // them.
            if (_parameters != null && _parameters.AddServicesStatistics)
                AddServicesData(
                    dataset, 
					reportParameters.StartDate,
				    reportParameters.EndDate,
                    reportParameters.UseBookkeepingDate, 
                    reportParameters.TillID,
                    reportParameters.ShopID, 
                    reportParameters.OperatorID, 
                    reportParameters.UseLocalDB, 
                    cmd);
			
			// The turnover section adds its own data from the same parameters and command.
			if(_rsbTableTurnoverArticles != null) {
				_rsbTableTurnoverArticles.AddDataSource(dataset, reportParameters, cmd);
			}			
        }

        #endregion

        /// <summary>
        /// Reads the suspended tables once, without the retry used elsewhere, and counts those that
        /// pass every non-null filter, adding up their subtotals. A failed read or a null array
        /// leaves both outputs at zero.
        /// </summary>
        public void GetTillSuspensionData(
            DateTime? openingDate, DateTime? bookkeepingDate, int? shopId, int? tillId, int? operatorId,
            out int tillNumSuspensions, out decimal tillAmtSuspensions)
        {
            Trace.TrcFull("BrareVik: GetTillSuspensionData");

            tillNumSuspensions = 0;
            tillAmtSuspensions = 0;

            DbSuspendedTable[] ownedSuspUnderTillSusp;

            if (_bl.DB.Suspensions.GetSuspendedTables(true, out ownedSuspUnderTillSusp) && ownedSuspUnderTillSusp != null)
            {
                // filtro manuale delle sospensioni, perché non ho lock sulle transazioni di vendita,
                // quindi ci potrebbero essere delle sospensioni con timestamp minore dell'apertura turno che
                // sono state create dopo l'apertura e che comunque appartengono al turno in corso

                // NOTE: se il turno sta chiudendo correttamente, e quindi il turno non è stato riaperto, allora la data apertura
                // è la data apertura del turno appena chiuso
                foreach (DbSuspendedTable susp in ownedSuspUnderTillSusp)
                {
                    // With an opening date, only tables created at or after it count.
                    if (openingDate == null || openingDate <= susp.CreationTimestamp)
                    {
                        // The till and operator tests compare the nullable filters with the
                        // creation values, and a null filter lets everything through.
                        if (tillId == null || tillId == susp.CreationTillID)
                        {
                            if (operatorId == null || operatorId == susp.CreationOperatorID)
                            {
                                bool matchesSuspension = true;

                                if (bookkeepingDate != null)
                                {
                                    // For the bookkeeping date check, the creation time moves back
                                    // by the shop's end-of-day offset in days before the date is
                                    // taken. For example, offset 0.25 turns a table created at
                                    // 05:00 into 23:00 of the day before, so it counts for that
                                    // earlier bookkeeping date.
                                    TillInformation tillInfo = GetTillInformation(susp.CreationTillID);
									
									// matchesSuspension starts true, and each filter that is set
									// can only turn it false.
									matchesSuspension &= tillInfo != null 
                                        && susp.CreationTimestamp.AddDays(-(double)tillInfo.EndOfDayOffset).Date == bookkeepingDate.Value;
                                }

                                if (shopId != null)
                                {
                                    // The shop check goes through the shop of the table's creation
                                    // till. GetTillInformation throws when that till's shop can't
                                    // be found, and nothing here catches it.
                                    TillInformation tillInfo = GetTillInformation(susp.CreationTillID);

                                    matchesSuspension &= tillInfo != null && tillInfo.ShopId == shopId.Value;
                                }

                                if (matchesSuspension)
                                {
                                    tillNumSuspensions++;
                                    tillAmtSuspensions += susp.Subtotal;
                                }
                            }
                        }
                    }
                }
            }
        }
		
		
        /// <summary>
        /// Shop ID and end-of-day offset of one till, cached per till ID.
        /// </summary>
        private class TillInformation
        {
            public int ShopId;
            public decimal EndOfDayOffset;
        }

        /// <summary>
        /// The cache is kept for the life of this instance and never cleared, so later changes to a
        /// till's shop or offset aren't seen by it.
        /// </summary>
        private Dictionary<int, TillInformation> _tillInformations = new Dictionary<int, TillInformation>();

        /// <summary>
        /// Queries the till's shop once and caches it. Anything other than exactly one row throws
        /// an ApplicationException and caches nothing, so the query runs again next time.
        /// </summary>
        private TillInformation GetTillInformation(int tillId)
        {
            Trace.TrcFull("BrareVik: GetTillInformation");

            if (!_tillInformations.ContainsKey(tillId))
            {
                // Joins tills to shops by ID; the first column is the shop ID and the second is
                // the offset, read by position below.
                DataTable tblTillInformation = _bl.DB.ExecuteDataTable(string.Format(
@"SELECT s.id, s.end_of_day_offset
FROM shops s
  INNER JOIN tills t ON t.shop_id = s.id
WHERE t.id = {0}",
                    tillId));

                if (tblTillInformation != null && tblTillInformation.Rows.Count == 1)
                {
                    _tillInformations.Add(
                        tillId,
                        new TillInformation()
                        {
                            ShopId = SafeConvert.ToInt32(tblTillInformation.Rows[0][0]),
                            EndOfDayOffset = SafeConvert.ToDecimal(tblTillInformation.Rows[0][1])
                        });
                }
                else
                {
                    throw new ApplicationException(string.Format("Error: Could not get till informations for till id={0}: suspensions created on such till will be ignored in closing accounting!", tillId));
                }
            }

            return _tillInformations[tillId];
        }

        void GetSuspensionSelectConditions(
            DbShift shift,
            out DateTime? openingDate, out DateTime? bookkeepingDate, out int? shopId, out int? tillId, out int? operatorId)
        {
            Trace.TrcFull("BrareVik: GetSuspensionSelectConditions");

            openingDate = null;
            bookkeepingDate = null;
            shopId = null;
            tillId = null;
            operatorId = null;

            // Shop-level and end-of-day closings filter by shop and bookkeeping date, till
            // closings by till and opening date, and operator closings also add the operator. Any
            // other closing type leaves every filter null, so all suspended tables count.
            switch (shift.Type)
            {
                case DbShift.ClosingType.StandardShop:
                case DbShift.ClosingType.EndOfDay:
                    {
                        shopId = shift.ShopID;
                        bookkeepingDate = shift.BookkeepingDate;
                    }
                    break;

                case DbShift.ClosingType.StandardTill:
                    {
                        tillId = shift.TillID;
                        openingDate = shift.OpeningDate;
                    }
                    break;

                case DbShift.ClosingType.StandardOperatorTill:
                    {
                        tillId = shift.TillID;
                        operatorId = shift.OperatorID;
                        openingDate = shift.OpeningDate;
                    }
                    break;

                case DbShift.ClosingType.StandardOperatorShop:
                    {
                        shopId = shift.ShopID;
                        operatorId = shift.OperatorID;
                        openingDate = shift.OpeningDate;
                    }
                    break;
            }
        }

        #region Servizi 

        /// <summary>
        /// Builds the list of services in the period, then fills per-service, per-price-level and
        /// per-transaction-causal statistics by merging many aggregate queries into keyed tables.
        /// It adds the services, discounts, payments, vouchers, credit cards, price levels and
        /// transaction causals tables to the dataset. When no service row is found, it returns
        /// before adding any of them.
        /// </summary>
        private void AddServicesData(DataSet dataset, 
			DateTime fromDate, 
			DateTime toDate, 
			bool useBookkeepingDate, 
			int tillId, 
			int shopId, 
			int operatorId, 
			bool useLocalDb, 
			GenericDbCommand cmd)
        {
            // Period, till and shop filter on the transactions alias t; the validity conditions
            // and the operator are appended later.
            StringBuilder restrictTransParams = new StringBuilder();

            restrictTransParams.AppendFormat(useBookkeepingDate
                ? "t.bookkeeping_date BETWEEN {0} AND {1} "
                : "t.trans_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(fromDate), SqlHelper.TO_DATE(toDate));

            // A zero till or shop means no condition.
            if (tillId != 0)
                restrictTransParams.AppendFormat("AND t.till_id = {0} ", tillId);

            if (shopId != 0)
                restrictTransParams.AppendFormat("AND t.shop_id = {0} ", shopId);

            // Parametrizzazioni per uso nella query di aggregazione dei dati
            StringBuilder commonFactFilter = new StringBuilder();

            // Unaliased variant for subqueries that read the transactions table without the t
            // alias; it has no till or shop condition.
            commonFactFilter.AppendFormat(useBookkeepingDate
                ? "bookkeeping_date BETWEEN {0} AND {1} "
                : "trans_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(fromDate), SqlHelper.TO_DATE(toDate));

            StringBuilder commonFactFilterArticle = new StringBuilder();

            // Copied before the validity conditions are appended, so this filter keeps reversals
            // and reversed tickets; only deleted transactions are removed below.
            commonFactFilterArticle.Append(restrictTransParams.ToString());

            // solo transazioni eseguite
            commonFactFilter.Append(" AND delete_operator_id IS NULL ");
            commonFactFilterArticle.Append(" AND t.delete_operator_id IS NULL ");

            StringBuilder commonFactFilterArticleClose = new StringBuilder();
            // Also copied at this point, and it never gets a deletion condition, so it keeps
            // deleted transactions as well.
            commonFactFilterArticleClose.Append(restrictTransParams);

            // solo transazioni eseguite e valide
            restrictTransParams.AppendFormat(@"AND t.delete_operator_id IS NULL 
            AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id AND link_type=1) 
            AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id) ");

            // riconosco ben due categorie di statistiche: quelle che si riferiscono all'intero turno rest. fra e quelle a livello di singolo
            // turno operatore, in tal caso forzo la selezione dei dati all'operatore in questione
            if (operatorId != 0)
            {
                // With an operator ID, each of the four filters is narrowed to that operator; the
                // unaliased filter uses the bare column.
                restrictTransParams.AppendFormat(" AND t.operator_id = {0} ", operatorId);
                commonFactFilterArticleClose.AppendFormat(" AND t.operator_id = {0} ", operatorId);
                commonFactFilter.AppendFormat(" AND operator_id = {0} ", operatorId);
                commonFactFilterArticle.AppendFormat(" AND t.operator_id = {0} ", operatorId);
            }

            // N.B.: Viene utilizzato "t.delete_operator_id IS NULL" al posto di "t.charge = 1" perché il booleano FB rappresentato inizialmente con uno char(1)
            // viene memorizzato come smallint (sarebbe potuto essere integer)...

            // CMQ, questo tipo di condizione sfrutta al massimo l'indice sul solare...
            // (non è molto selettiva, ma almeno esclude le transazioni in corso, quindi dovrebbe essere un passo avanti)
            String servicesTemplate =
@"SELECT 
  t.shop_id, t.bookkeeping_date, 
  COALESCE(s.service_tag, {0}) AS service_tag,
  COALESCE(s.opening_date, MIN(t.trans_date)) AS opening_date,
  COALESCE(s.closing_date, MAX(t.trans_date)) AS closing_date
FROM transactions t
LEFT JOIN (
	SELECT 
	s.shop_id, s.bookkeeping_date, 
	COALESCE((SELECT MAX(solar_date) FROM restauration_fr_services WHERE bookkeeping_date = s.bookkeeping_date AND service_tag < s.service_tag), s.bookkeeping_date) AS opening_date, 
	s.solar_date AS closing_date, s.service_tag
	FROM restauration_fr_services s) s
	ON t.shop_id = s.shop_id AND t.bookkeeping_date = s.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date
WHERE {1} GROUP BY t.shop_id, t.bookkeeping_date, COALESCE(s.service_tag, {0}), s.opening_date, s.closing_date ";

            // The template groups transactions by shop, bookkeeping date and the service they fall
            // in. A service spans from the latest solar date of a lower tag on the same
            // bookkeeping date, or from the bookkeeping date itself, up to its own solar date. For
            // example, tag 1 at 12:00 and tag 2 at 15:00 give spans ending at 12:00 and from 12:00
            // to 15:00, so a 12:00 transaction falls in both. A 16:00 transaction gets tag
            // NO_SERVICE, with the first and last times of such transactions as bounds.
            String servicesSql = String.Format(servicesTemplate,
                NO_SERVICE,
                restrictTransParams.ToString());

            // Services list without any deletion condition, used for the service-level valid
            // tickets.
            String servicesSqlArt = String.Format(servicesTemplate,
                NO_SERVICE,
                commonFactFilterArticleClose);

            // Services list over non-deleted transactions including reversals, used for the price
            // level valid tickets.
            String servicesSqlValid = String.Format(servicesTemplate,
                NO_SERVICE,
                commonFactFilterArticle);

            // Adds the two reversal counts to each service row. These subqueries don't refer to s,
            // so every service row carries the counts for the whole filtered period.
            String servicesSqlArtRev = String.Format(
@"SELECT 
  s.shop_id, s.bookkeeping_date, s.service_tag, s.opening_date, s.closing_date,
  (SELECT COUNT(1) FROM transaction_links INNER JOIN transactions ON transaction_id = transactions.id WHERE link_type=1 AND {1}) AS num_tkt_reversal,
  (SELECT COUNT(1) FROM transaction_links INNER JOIN transactions ON parent_trans_date=transactions.trans_date AND parent_trans_num=trans_num AND parent_till_id=transactions.till_id WHERE {1}) AS num_tkt_reversed 
FROM ({0}) s ORDER BY s.opening_date, s.closing_date",
                servicesSql, commonFactFilter.ToString());
            
            DataTable tblServices;

            if (useLocalDb)
            {
                cmd.CommandText = servicesSqlArtRev;
                tblServices = cmd.ExecuteDataTable();
            }
            else
            {
                tblServices = _bl.DB.CentralDbSelectDataTable(servicesSqlArtRev);
            }
            
            // The key of shop, bookkeeping date and service tag lets each Merge below find its
            // service row. DataTable.Merge updates rows with the same key, appends the others and
            // adds missing columns.
            tblServices.PrimaryKey = new DataColumn[] { 
                    tblServices.Columns["shop_id"], tblServices.Columns["bookkeeping_date"], tblServices.Columns["service_tag"] };

            // No service means no statistics tables at all in the dataset.
            if (tblServices.Rows.Count == 0)
                return;

            // Statistiche passaggi e admissions
            string servicesSql_Adm = "";
            // Admissions and passages come from queries only when a plugin with this full name is
            // loaded. Otherwise empty columns are added so that WriteServicesStatistics still
            // finds them.
            if (_pm.FindPlugin("Plugin.CollectiviteFrance.Frontend.CollectivitePlugin") != null)
            {
                servicesSql_Adm = GetSqlAdmissions(servicesSql, restrictTransParams.ToString(), "s.shop_id, s.bookkeeping_date, s.service_tag");
                MergeToTableServices(tblServices, useLocalDb, cmd, servicesSql_Adm);

                servicesSql_Adm = GetSqlPassages(servicesSql, restrictTransParams.ToString(), "s.shop_id, s.bookkeeping_date, s.service_tag");
                MergeToTableServices(tblServices, useLocalDb, cmd, servicesSql_Adm);
            }
            else
            {
                tblServices.Columns.Add("num_admissions");
                tblServices.Columns.Add("num_passages");
            }
            
            // BUG: nella replica importa facendo fedeltà al type dei campi (invio il dump db in inglese, la replica consegna i dati
            // in italiano, per questo capita l'errore)
            // Workaround adottato: cast del service_tag a int32 (ora vengono mergiati i dati senza errori)

            #region Query gestita in PM_OnSrlzReportTables ovvero InitBillSrlz (tenendo conto se è transazione di reso, modifica o normale)
            if (_pm.FindPlugin("Plugin.ArtResNDel.FrontEnd") != null) {
                // Only when another plugin is loaded, the deposit article ID is read from the
                // reservations parameters, provided exactly one row exists.
                String sqlAtRs = "SELECT * FROM reservations_parameters";
                DataTable atRsPmd;

                if (useLocalDb)
                {
                    cmd.CommandText = sqlAtRs;
                    atRsPmd = cmd.ExecuteDataTable();
                }
                else
                {
                    atRsPmd = _bl.DB.CentralDbSelectDataTable(sqlAtRs);
                }
                if (atRsPmd != null && atRsPmd.Rows.Count == 1)
                {
                    ArtResDepositArticleID = SafeConvert.ToInt32(atRsPmd.Rows[0]["deposit_article_id"]);
                }
            }
        
        #endregion

        // IDs of measure units of type 1 become a comma list for the IN (...) tests in the ticket
        // queries. Articles in those units count by qty_weight, and all others count as 1.
        String sqlPMU_Valido = "SELECT id FROM measure_units WHERE measure_unit_type = 1";
        DataTable lPMU_Valide;
        if (useLocalDb)
        {
            cmd.CommandText = sqlPMU_Valido;
            lPMU_Valide = cmd.ExecuteDataTable();
        }
        else
        {
            lPMU_Valide = _bl.DB.CentralDbSelectDataTable(sqlPMU_Valido);
        }
        //Costruzione stringa Unità di misura valide
        String strPMU_Valide = "";
        // For example, IDs 3 and 7 build 3,7 once the trailing comma is removed. With no such unit
        // the list is 0, which keeps IN (0) valid SQL.
        if (lPMU_Valide.Rows.Count > 0)
        {
            foreach (DataRow lRow in lPMU_Valide.Rows)
            {
                strPMU_Valide += String.Format("{0},", SafeConvert.ToInt32(lRow[0]));//Aggiuge alla stringa l'id dell'unita di misura		
            }
            strPMU_Valide = strPMU_Valide.Remove(strPMU_Valide.Length - 1, 1);
        }
        else
        {
            //Ci aspettiamo sempre qualche valore, se non ritornare zero
            strPMU_Valide = "0";
        }

        // Each service-level statistics query returns the key columns plus its own statistic
        // columns, which Merge adds to the services rows.
        String statsSql;

        // Statistiche a livello di turno (servizio):
        statsSql = GetSqlNumGuests(servicesSql, restrictTransParams.ToString(), "s.shop_id, s.bookkeeping_date, s.service_tag");
        MergeToTableServices(tblServices, useLocalDb, cmd, statsSql);

        // Valid tickets at service level use the services list with no deletion condition and the
        // filter without the link exclusions, so reversals and reversed tickets can be classified.
        // Passing false keeps the ticket reversal counts uncorrelated with price levels.
        statsSql = GetSqlValidTickets(servicesSqlArt, commonFactFilterArticle.ToString(), "s.shop_id, s.bookkeeping_date, s.service_tag", false, strPMU_Valide);
        MergeToTableServices(tblServices, useLocalDb, cmd, statsSql);

        // Offered tickets, then discarded ones, fill num_tkt_offered and num_tkt_discarded.
        statsSql = GetSqlOffDiscTickets(servicesSql, restrictTransParams.ToString(), "s.shop_id, s.bookkeeping_date, s.service_tag", true);
        MergeToTableServices(tblServices, useLocalDb, cmd, statsSql);

        statsSql = GetSqlOffDiscTickets(servicesSql, restrictTransParams.ToString(), "s.shop_id, s.bookkeeping_date, s.service_tag", false);
        MergeToTableServices(tblServices, useLocalDb, cmd, statsSql);

        statsSql = GetSqlVoidedTransArticleTickets(servicesSql, restrictTransParams.ToString(), "s.shop_id, s.bookkeeping_date, s.service_tag", strPMU_Valide);
        MergeToTableServices(tblServices, useLocalDb, cmd, statsSql);

        statsSql = GetSqlVoidedTransactionsTickets(servicesSql, restrictTransParams.ToString(), "s.shop_id, s.bookkeeping_date, s.service_tag");
        MergeToTableServices(tblServices, useLocalDb, cmd, statsSql);

        // The services table is copied into the dataset only after every merge.
        tblServices.TableName = "BrareVikStatServices";
        dataset.Tables.Add(tblServices.Copy());

        // Statistiche delle discount:
        statsSql = String.Format(
@"SELECT s.shop_id, s.bookkeeping_date, s.service_tag, d.code, d.description,
  SUM(td.amount) amount
FROM ({0}) s
  INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date
  INNER JOIN trans_discounts td ON t.id = td.transaction_id
  INNER JOIN discounts d ON td.discount_id = d.id
WHERE {1}
GROUP BY s.shop_id, s.bookkeeping_date, s.service_tag, s.opening_date, s.closing_date, d.code, d.description
ORDER BY s.opening_date, s.closing_date, d.code, d.description ",
            servicesSql, restrictTransParams.ToString());

        // Discount amounts are summed per service and discount code, ordered by service bounds.
        DataTable tblDiscounts;

        if (useLocalDb)
        {
            cmd.CommandText = statsSql;
            tblDiscounts = cmd.ExecuteDataTable();
        }
        else
        {
            tblDiscounts = _bl.DB.CentralDbSelectDataTable(statsSql);
        }

        tblDiscounts.TableName = "BrareVikStatDiscounts";
        dataset.Tables.Add(tblDiscounts.Copy());

        // Statistiche dei metodi di pagamento:
        statsSql = String.Format(
@"SELECT s.shop_id, s.bookkeeping_date, s.service_tag, p.code, p.description,
  COUNT(CASE tp.is_prepayment WHEN 0 THEN 1 END) payment_qty, 
  SUM(CASE tp.is_prepayment WHEN 0 THEN tp.amount ELSE 0 END) payment_amount,
  COUNT(CASE tp.is_prepayment WHEN 1 THEN 1 END) prepayment_qty, 
  SUM(CASE tp.is_prepayment WHEN 1 THEN tp.amount ELSE 0 END) prepayment_amount
FROM ({0}) s
  INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date
  INNER JOIN trans_payments tp ON t.id = tp.transaction_id
  INNER JOIN payments p ON tp.payment_id = p.id
WHERE {1}
GROUP BY s.shop_id, s.bookkeeping_date, s.service_tag, s.opening_date, s.closing_date, p.code, p.description
ORDER BY s.opening_date, s.closing_date, p.code, p.description ",
            servicesSql, restrictTransParams.ToString());

        // In this and the next two queries, COUNT over a CASE without ELSE skips the NULLs. So
        // payment_qty counts only non-prepayment lines and prepayment_qty only prepayment lines.
        DataTable tblPayments;

        if (useLocalDb)
        {
            cmd.CommandText = statsSql;
            tblPayments = cmd.ExecuteDataTable();
        }
        else
        {
            tblPayments = _bl.DB.CentralDbSelectDataTable(statsSql);
        }

        tblPayments.TableName = "BrareVikStatPayments";
        dataset.Tables.Add(tblPayments.Copy());

        // Statistiche dei buoni sconto:
        statsSql = String.Format(
@"SELECT s.shop_id, s.bookkeeping_date, s.service_tag, v.code, v.description,
  COUNT(CASE tp.is_prepayment WHEN 0 THEN 1 END) payment_qty, 
  SUM(CASE tp.is_prepayment WHEN 0 THEN tp.amount ELSE 0 END) payment_amount,
  COUNT(CASE tp.is_prepayment WHEN 1 THEN 1 END) prepayment_qty, 
  SUM(CASE tp.is_prepayment WHEN 1 THEN tp.amount ELSE 0 END) prepayment_amount
FROM ({0}) s
  INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date
  INNER JOIN trans_payments tp ON t.id = tp.transaction_id
  INNER JOIN vouchers v ON tp.voucher_id = v.id
WHERE {1}
GROUP BY s.shop_id, s.bookkeeping_date, s.service_tag, s.opening_date, s.closing_date, v.code, v.description
ORDER BY s.opening_date, s.closing_date, v.code, v.description ",
           servicesSql, restrictTransParams.ToString());

        // The payments variable is reused for vouchers and credit cards; each result is copied
        // into the dataset before the next query replaces it.
        if (useLocalDb)
        {
            cmd.CommandText = statsSql;
            tblPayments = cmd.ExecuteDataTable();
        }
        else
        {
            tblPayments = _bl.DB.CentralDbSelectDataTable(statsSql);
        }

        tblPayments.TableName = "BrareVikStatVouchers";
        dataset.Tables.Add(tblPayments.Copy());

        // Statistiche delle carte di credito:
        statsSql = String.Format(
@"SELECT s.shop_id, s.bookkeeping_date, s.service_tag, cc.code, cc.description,
  COUNT(CASE tp.is_prepayment WHEN 0 THEN 1 END) payment_qty, 
  SUM(CASE tp.is_prepayment WHEN 0 THEN tp.amount ELSE 0 END) payment_amount,
  COUNT(CASE tp.is_prepayment WHEN 1 THEN 1 END) prepayment_qty, 
  SUM(CASE tp.is_prepayment WHEN 1 THEN tp.amount ELSE 0 END) prepayment_amount
FROM ({0}) s
  INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date
  INNER JOIN trans_payments tp ON t.id = tp.transaction_id
  INNER JOIN credit_cards cc ON tp.credit_card_id = cc.id
WHERE {1}
GROUP BY s.shop_id, s.bookkeeping_date, s.service_tag, s.opening_date, s.closing_date, cc.code, cc.description
ORDER BY s.opening_date, s.closing_date, cc.code, cc.description ",
            servicesSql, restrictTransParams.ToString());

        if (useLocalDb)
        {
            cmd.CommandText = statsSql;
            tblPayments = cmd.ExecuteDataTable();
        }
        else
        {
            tblPayments = _bl.DB.CentralDbSelectDataTable(statsSql);
        }

        tblPayments.TableName = "BrareVikStatCreditCards";
        dataset.Tables.Add(tblPayments.Copy());

        // Statistiche dei pricelevel:
        statsSql = String.Format(
@"SELECT s.shop_id, s.bookkeeping_date, s.service_tag, t.pricelevel_id, pl.code, pl.description,
(SELECT count(1) FROM transaction_links INNER JOIN transactions ON transaction_id = transactions.id WHERE link_type=1 AND {2} AND transactions.pricelevel_id = t.pricelevel_id) AS num_tkt_reversal,
(SELECT count(1) FROM transaction_links INNER JOIN transactions ON parent_trans_date=transactions.trans_date AND parent_trans_num=trans_num AND parent_till_id=transactions.till_id WHERE {2} AND transactions.pricelevel_id = t.pricelevel_id ) AS num_tkt_reversed
FROM ({0}) s
  INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date
  INNER JOIN pricelevels pl ON t.pricelevel_id = pl.id
WHERE {1}
GROUP BY s.shop_id, s.bookkeeping_date, s.service_tag, t.pricelevel_id, pl.code, pl.description
ORDER BY s.bookkeeping_date, s.service_tag, pl.code, pl.description ",
            servicesSql, restrictTransParams.ToString(), commonFactFilter.ToString());

        // Price level rows carry reversal counts correlated only on pricelevel_id and the
        // unaliased filter, not on the service. So each price level shows the same counts in every
        // service.
        DataTable tblPricelevels;

        if (useLocalDb)
        {
            cmd.CommandText = statsSql;
            tblPricelevels = cmd.ExecuteDataTable();
        }
        else
        {
            tblPricelevels = _bl.DB.CentralDbSelectDataTable(statsSql);
        }

        // The four-column key adds pricelevel_id, so the merges match rows per service and price
        // level.
        tblPricelevels.PrimaryKey = new DataColumn[] {  tblPricelevels.Columns["shop_id"], 
                tblPricelevels.Columns["bookkeeping_date"], 
                tblPricelevels.Columns["service_tag"], 
                tblPricelevels.Columns["pricelevel_id"] };

        // Statistics per price level are added only when some price level rows exist. Each query
        // adds t.pricelevel_id IS NOT NULL to its filter and groups by the four key fields.
        if (tblPricelevels.Rows.Count != 0)
        {
            if (_pm.FindPlugin("Plugin.CollectiviteFrance.Frontend.CollectivitePlugin") != null)
            {
                servicesSql_Adm = GetSqlAdmissions(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.pricelevel_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.pricelevel_id");
                MergeToTablePricelevels(tblPricelevels, useLocalDb, cmd, servicesSql_Adm);

                servicesSql_Adm = GetSqlPassages(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.pricelevel_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.pricelevel_id");
                MergeToTablePricelevels(tblPricelevels, useLocalDb, cmd, servicesSql_Adm);
            }
            else
            {
                tblPricelevels.Columns.Add("num_admissions");
                tblPricelevels.Columns.Add("num_passages");
            }

            statsSql = GetSqlNumGuests(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.pricelevel_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.pricelevel_id");
            MergeToTablePricelevels(tblPricelevels, useLocalDb, cmd, statsSql);

            statsSql = GetSqlValidTickets(servicesSqlValid, String.Concat(commonFactFilterArticle.ToString(), " AND t.pricelevel_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.pricelevel_id", true, strPMU_Valide);
            MergeToTablePricelevels(tblPricelevels, useLocalDb, cmd, statsSql);

            statsSql = GetSqlOffDiscTickets(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.pricelevel_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.pricelevel_id", true);
            MergeToTablePricelevels(tblPricelevels, useLocalDb, cmd, statsSql);

            statsSql = GetSqlOffDiscTickets(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.pricelevel_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.pricelevel_id", false);
            MergeToTablePricelevels(tblPricelevels, useLocalDb, cmd, statsSql);

            statsSql = GetSqlVoidedTransArticleTickets(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.pricelevel_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.pricelevel_id", strPMU_Valide);
            MergeToTablePricelevels(tblPricelevels, useLocalDb, cmd, statsSql);

            statsSql = GetSqlVoidedTransactionsTickets(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.pricelevel_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.pricelevel_id");
            MergeToTablePricelevels(tblPricelevels, useLocalDb, cmd, statsSql);

        }

        tblPricelevels.TableName = "BrareVikStatPricelevels";
        dataset.Tables.Add(tblPricelevels.Copy());

        // Statistiche delle causali di transazione:
        statsSql = String.Format(
@"SELECT s.shop_id, s.bookkeeping_date, s.service_tag, t.transaction_causal_id, tc.code, tc.description
FROM ({0}) s
  INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date
  INNER JOIN transaction_causals tc ON t.transaction_causal_id = tc.id
WHERE {1}
GROUP BY s.shop_id, s.bookkeeping_date, s.service_tag, t.transaction_causal_id, tc.code, tc.description
ORDER BY s.bookkeeping_date, s.service_tag, tc.code, tc.description ",
            servicesSql, restrictTransParams.ToString());

        // Transaction causal rows are keyed like price levels, but by transaction_causal_id, and
        // get the same statistics.
        DataTable tblTransCausals;
        if (useLocalDb)
        {
            cmd.CommandText = statsSql;
            tblTransCausals = cmd.ExecuteDataTable();
        }
        else
        {
            tblTransCausals = _bl.DB.CentralDbSelectDataTable(statsSql);
        }

        tblTransCausals.PrimaryKey = new DataColumn[] {  tblTransCausals.Columns["shop_id"], 
                tblTransCausals.Columns["bookkeeping_date"], 
                tblTransCausals.Columns["service_tag"], 
                tblTransCausals.Columns["transaction_causal_id"] };

        if (tblTransCausals.Rows.Count != 0)
        {
            if (_pm.FindPlugin("Plugin.CollectiviteFrance.Frontend.CollectivitePlugin") != null)
            {
                servicesSql_Adm = GetSqlAdmissions(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.transaction_causal_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.transaction_causal_id");
                MergeToTableTransCausals(tblTransCausals, useLocalDb, cmd, servicesSql_Adm);

                servicesSql_Adm = GetSqlPassages(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.transaction_causal_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.transaction_causal_id");
                MergeToTableTransCausals(tblTransCausals, useLocalDb, cmd, servicesSql_Adm);
            }
            else
            {
                tblTransCausals.Columns.Add("num_admissions");
                tblTransCausals.Columns.Add("num_passages");
            }

            statsSql = GetSqlNumGuests(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.transaction_causal_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.transaction_causal_id");
            MergeToTableTransCausals(tblTransCausals, useLocalDb, cmd, statsSql);

            // At this level, the valid-ticket query uses the services list and filter of valid
            // transactions only, unlike the service and price level levels.
            statsSql = GetSqlValidTickets(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.transaction_causal_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.transaction_causal_id", false, strPMU_Valide);
            MergeToTableTransCausals(tblTransCausals, useLocalDb, cmd, statsSql);

            statsSql = GetSqlOffDiscTickets(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.transaction_causal_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.transaction_causal_id", true);
            MergeToTableTransCausals(tblTransCausals, useLocalDb, cmd, statsSql);

            statsSql = GetSqlOffDiscTickets(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.transaction_causal_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.transaction_causal_id", false);
            MergeToTableTransCausals(tblTransCausals, useLocalDb, cmd, statsSql);

            statsSql = GetSqlVoidedTransArticleTickets(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.transaction_causal_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.transaction_causal_id", strPMU_Valide);
            MergeToTableTransCausals(tblTransCausals, useLocalDb, cmd, statsSql);

            statsSql = GetSqlVoidedTransactionsTickets(servicesSql, String.Concat(restrictTransParams.ToString(), " AND t.transaction_causal_id IS NOT NULL"), "s.shop_id, s.bookkeeping_date, s.service_tag, t.transaction_causal_id");
            MergeToTableTransCausals(tblTransCausals, useLocalDb, cmd, statsSql);
        }

        tblTransCausals.TableName = "BrareVikStatTransCausals";
        dataset.Tables.Add(tblTransCausals.Copy());

        }

        /// <summary>
        /// Runs one statistics query on the local command or the central database and forces
        /// service_tag to Int32 so its key matches the services table. It then sets the same
        /// three-column key and merges the result; the command text is set only when cmd isn't
        /// null. For example, a stats row for shop 3, tag 2 with num_guests 40 sets num_guests on
        /// that service row.
        /// </summary>
        private void MergeToTableServices(DataTable tblServices, bool useLocalDb, GenericDbCommand cmd, String sql)
        {
            if (cmd != null)
            {
                cmd.CommandText = sql;
            }

            var tblStats = useLocalDb ? cmd.ExecuteDataTable() : _bl.DB.CentralDbSelectDataTable(sql);
            tblStats.Columns["service_tag"].DataType = typeof(Int32);
            tblStats.PrimaryKey = new DataColumn[] { 
          tblStats.Columns["shop_id"], tblStats.Columns["bookkeeping_date"], tblStats.Columns["service_tag"] };

            tblServices.Merge(tblStats);
        }

        /// <summary>
        /// Same as MergeToTableServices, with pricelevel_id as the fourth key column.
        /// </summary>
        private void MergeToTablePricelevels(DataTable tblPricelevels, bool useLocalDb, GenericDbCommand cmd, String sql)
        {
            if (cmd != null)
            {
                cmd.CommandText = sql;
            }

            var tblStats = useLocalDb ? cmd.ExecuteDataTable() : _bl.DB.CentralDbSelectDataTable(sql);
            tblStats.Columns["service_tag"].DataType = typeof(Int32);
            tblStats.PrimaryKey = new DataColumn[] { 
                        tblStats.Columns["shop_id"], tblStats.Columns["bookkeeping_date"], tblStats.Columns["service_tag"], tblStats.Columns["pricelevel_id"] };

            tblPricelevels.Merge(tblStats);
        }

        /// <summary>
        /// Same as MergeToTableServices, with transaction_causal_id as the fourth key column.
        /// </summary>
        private void MergeToTableTransCausals(DataTable tblTransCausals, bool useLocalDb, GenericDbCommand cmd, String sql)
        {
            if (cmd != null)
            {
                cmd.CommandText = sql;
            }

            var tblStats = useLocalDb ? cmd.ExecuteDataTable() : _bl.DB.CentralDbSelectDataTable(sql);
            tblStats.Columns["service_tag"].DataType = typeof(Int32);
            tblStats.PrimaryKey = new DataColumn[] { 
                        tblStats.Columns["shop_id"], tblStats.Columns["bookkeeping_date"], tblStats.Columns["service_tag"], tblStats.Columns["transaction_causal_id"] };

            tblTransCausals.Merge(tblStats);
        }

        #region Tickets API

        /// <summary>
        /// Placeholders: {0} is the services list, {1} the filter, and {2} the key fields used in
        /// both SELECT and GROUP BY. Counts fixed subsidised articles of article type 1, adding
        /// qty_weight for type-1 measure units and 1 otherwise. Reversal tickets, found through a
        /// link of type 1, and deleted rows are left out.
        /// </summary>
        private String GetSqlAdmissions(String sqlServicesTable, String sqlWhereCondition, String sqlKeyFields)
        {
            return String.Format(
@"SELECT {2}, SUM(CASE WHEN mu.measure_unit_type = 1 THEN ta.qty_weight ELSE 1 END) as num_admissions FROM ({0}) s INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date LEFT OUTER JOIN transaction_links tl ON tl.transaction_id = t.id AND tl.link_type = 1 INNER JOIN trans_subsidy_fixarticles tsfa ON tsfa.transaction_id = t.id INNER JOIN trans_articles ta ON (ta.transaction_id = tsfa.transaction_id AND tsfa.article_hash_code = ta.hash_code) INNER JOIN articles a ON ta.article_id = a.id INNER JOIN measure_units mu ON (a.measure_unit_id = mu.id) WHERE {1} AND t.delete_operator_id IS NULL AND ta.delete_operator_id IS NULL AND tl.transaction_id IS NULL AND tsfa.article_type = 1 GROUP BY {2} ",
                sqlServicesTable, sqlWhereCondition, sqlKeyFields
            );

        }
        /// <summary>
        /// Sums num_subsidies of non-supplement subsidies, with the same exclusions of reversals
        /// and deleted transactions.
        /// </summary>
        private String GetSqlPassages(String sqlServicesTable, String sqlWhereCondition, String sqlKeyFields)
        {
            return String.Format(@"SELECT {2}, SUM(ts.num_subsidies) as num_passages FROM ({0}) s INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date INNER JOIN trans_subsidies ts ON ts.transaction_id = t.id LEFT OUTER JOIN transaction_links tl ON tl.transaction_id = t.id AND tl.link_type = 1 WHERE {1} AND t.delete_operator_id IS NULL AND tl.transaction_id IS NULL AND ts.is_supplement = 0 GROUP BY {2} ",
                sqlServicesTable, sqlWhereCondition, sqlKeyFields);
        }
        /// <summary>
        /// Sums the guests of non-deleted transactions per key.
        /// </summary>
        private String GetSqlNumGuests(String sqlServicesTable, String sqlWhereCondition, String sqlKeyFields)
        {
            return String.Format(
@"SELECT {2}, SUM(t.guests_num) as num_guests FROM ({0}) s INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date WHERE {1} AND t.delete_operator_id IS NULL GROUP BY {2} ",
                sqlServicesTable, sqlWhereCondition, sqlKeyFields
            );

        }

        /// <summary>
        /// Each article line is classified by two LEFT JOINs: tl_reversed finds a link naming this
        /// transaction as parent, by date and till, and tl_reversal finds one made by this
        /// transaction. Valid means neither, and ticket counts use COUNT DISTINCT because the
        /// article join repeats each transaction. Gross is discount + price + promotion_discount,
        /// with nulls as 0. Net is gross * 100 / (100 + VAT), so 122 at 22 % gives 100, rounded to
        /// the system decimals.
        /// </summary>
        private String GetSqlValidTickets(String sqlServicesTable, String sqlWhereCondition, String sqlKeyFields
            , Boolean filterByPricelevel, String sqlCountableMeasureUnitTypes)
        {
            // The ticket reversal columns are concatenated into the format string, so the filter
            // text must not contain braces or String.Format fails.
            String sql_TicketReversedReversalQuery = BuildTicketReversedReversalQuery(sqlWhereCondition, filterByPricelevel);
            // {3} is the rounding precision, {4} and {5} pick the voucher difference and deposit
            // articles for the comp and res sums, and {6} is the list of countable measure units.
            return String.Format(
@"SELECT {2}, COUNT(DISTINCT CASE WHEN tl_reversed.parent_trans_date IS NULL AND tl_reversal.transaction_id IS NULL THEN t.id END) as num_tkt_valids, " + sql_TicketReversedReversalQuery + @"COUNT(DISTINCT CASE WHEN t.total_amount = 0 THEN t.id END) as num_tkt_zero, SUM(CASE WHEN tl_reversed.parent_trans_date IS NULL AND tl_reversal.transaction_id   IS NULL THEN(CASE WHEN a.measure_unit_id IN({6}) THEN ta.qty_weight ELSE 1 END) END) as num_art_valids, SUM(CASE WHEN tl_reversed.parent_trans_date IS NOT NULL THEN ( CASE WHEN a.measure_unit_id IN({6}) THEN ta.qty_weight ELSE 1 END ) END ) as num_art_reversed, SUM(CASE WHEN tl_reversal.transaction_id IS NOT NULL THEN ( CASE WHEN a.measure_unit_id IN({6}) THEN ABS(ta.qty_weight) ELSE 1 END ) END ) as num_art_reversal, SUM(CASE WHEN ac.causal_type = 1 THEN ( CASE WHEN a.measure_unit_id IN({6}) THEN ABS(ta.qty_weight) ELSE 1 END ) END ) as num_art_offered, SUM(CASE WHEN ac.causal_type = 2 THEN(CASE WHEN a.measure_unit_id IN({6}) THEN ABS(ta.qty_weight) ELSE 1 END) END) as num_art_discarded, SUM(CASE WHEN ta.price = 0 THEN (CASE WHEN a.measure_unit_id IN({6}) THEN ABS(ta.qty_weight) ELSE 1 END) END) as num_art_zero, SUM(CASE WHEN ta.causal_id IS NULL AND tl_reversed.parent_trans_date IS NULL AND tl_reversal.transaction_id IS NULL THEN COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0) END) as gross_valid, SUM(CASE WHEN ta.causal_id IS NULL AND tl_reversed.parent_trans_date IS NOT NULL THEN COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0) END) as gross_reversed, SUM(CASE WHEN ta.causal_id IS NULL AND tl_reversal.transaction_id IS NOT NULL THEN COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0) END) as gross_reversal, ROUND(SUM(CASE WHEN ac.causal_type = 1 THEN COALESCE(COALESCE(ta.price, 0), 0) END), {3}) as gross_offered, ROUND(SUM(CASE WHEN ac.causal_type = 2 THEN COALESCE(COALESCE(ta.price, 0), 0) END), {3}) as gross_discarded, SUM(CASE WHEN ta.causal_id IS NULL AND ta.article_id = {4} THEN COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0) END) as gross_comp_tr, SUM(CASE WHEN ta.causal_id IS NULL AND ta.article_id = {5} THEN COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0) END) as gross_art_res, ROUND(SUM(CASE WHEN ta.causal_id IS NULL AND tl_reversed.parent_trans_date IS NULL AND tl_reversal.transaction_id IS NULL THEN (COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0)) * 100 / (100 + COALESCE(ta.vat_percent, 0)) END), {3}) as net_valid, ROUND(SUM(CASE WHEN ta.causal_id IS NULL AND tl_reversed.parent_trans_date IS NOT NULL THEN (COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0)) * 100 / (100 + COALESCE(ta.vat_percent, 0)) END), {3}) as net_reversed, ROUND(SUM(CASE WHEN ta.causal_id IS NULL AND tl_reversal.transaction_id IS NOT NULL THEN (COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0)) * 100 / (100 + COALESCE(ta.vat_percent, 0)) END), {3}) as net_reversal, ROUND(SUM(CASE WHEN ac.causal_type = 1 THEN COALESCE(COALESCE(ta.price, 0), 0) * 100 / (100 + COALESCE(ta.vat_percent, 0)) END), {3}) as net_offered, ROUND(SUM(CASE WHEN ac.causal_type = 2 THEN COALESCE(COALESCE(ta.price, 0), 0) * 100 / (100 + COALESCE(ta.vat_percent, 0)) END), {3}) as net_discarded, ROUND(SUM(CASE WHEN ta.causal_id IS NULL AND ta.article_id = {4} THEN (COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0)) * 100 / (100 + COALESCE(ta.vat_percent, 0)) END), {3}) as net_comp_tr, ROUND(SUM(CASE WHEN ta.causal_id IS NULL AND ta.article_id = {5} THEN (COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0)) * 100 / (100 + COALESCE(ta.vat_percent, 0)) END), {3}) as net_art_res FROM ({0}) s INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date LEFT JOIN transaction_links tl_reversed ON t.trans_date = tl_reversed.parent_trans_date AND t.till_id = tl_reversed.parent_till_id AND tl_reversed.link_type = 1 LEFT JOIN transaction_links tl_reversal ON t.id = tl_reversal.transaction_id AND tl_reversal.link_type = 1 LEFT JOIN trans_articles ta ON t.id = ta.transaction_id LEFT JOIN article_causals ac ON ta.causal_id = ac.id LEFT JOIN articles a ON ta.article_id = a.id WHERE {1} AND t.delete_operator_id IS NULL AND ta.delete_operator_id IS NULL GROUP BY {2} ",
                sqlServicesTable, sqlWhereCondition, sqlKeyFields, _bl.DB.SystemParameters.NumDecimals, _bl.DB.SystemParameters.VoucherDifferenceArticleID,
                ArtResDepositArticleID,
                sqlCountableMeasureUnitTypes);
        }

        /// <summary>
        /// Returns the two reversal count columns, ending with a comma so they slot into the SELECT
        /// list. With price level filtering, the filter is rewritten from t. to tt. so it applies
        /// to the subquery's own alias and correlates with the outer t on pricelevel_id; Replace
        /// changes every occurrence of those two characters. Without it, the subquery names its own
        /// table t, so the counts cover the whole filtered period.
        /// </summary>
        private string BuildTicketReversedReversalQuery(String sqlWhereCondition, Boolean filterByPricelevel)
        {
            string subqueryString = "";
            if (filterByPricelevel)
            {
              String sqlTime = sqlWhereCondition.Replace("t.", "tt.");
              subqueryString = string.Format(@"(SELECT COUNT(1) FROM transaction_links ttl INNER JOIN transactions tt ON transaction_id    = tt.id WHERE ttl.link_type = 1 AND {0} AND tt.pricelevel_id  = t.pricelevel_id ) AS num_tkt_reversal, 
            (SELECT COUNT(1) FROM transaction_links ttl INNER JOIN transactions tt ON parent_trans_date = tt.trans_date AND ttl.parent_trans_num = tt.trans_num AND ttl.parent_till_id = tt.till_id WHERE {0} AND tt.pricelevel_id  = t.pricelevel_id ) AS num_tkt_reversed, ", sqlTime);
          }
          else
          {
            subqueryString = string.Format(@"(SELECT COUNT(1) FROM transaction_links INNER JOIN transactions t ON transaction_id = t.id WHERE link_type=1 AND {0}) AS num_tkt_reversal, 
            (SELECT COUNT(1) FROM transaction_links INNER JOIN transactions t ON parent_trans_date=t.trans_date AND parent_trans_num=trans_num AND parent_till_id=t.till_id WHERE {0}) AS num_tkt_reversed, ", sqlWhereCondition);
          }
            return subqueryString;
        }
        /// <summary>
        /// Counts distinct transactions that have at least one non-deleted article whose causal
        /// type is 1 (offered) or 2 (discarded). The flag also names the output column so the merge
        /// fills the right one.
        /// </summary>
        private String GetSqlOffDiscTickets(String sqlServicesTable, String sqlWhereCondition, String sqlKeyFields, Boolean offered)
        {
            return String.Format(
        @"SELECT {2}, COUNT(DISTINCT t.id) as {3} FROM ({0}) s INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date INNER JOIN trans_articles ta ON t.id = ta.transaction_id WHERE {1} AND t.delete_operator_id IS NULL AND ta.delete_operator_id IS NULL AND t.id IN ( SELECT DISTINCT ta.transaction_id FROM trans_articles ta JOIN article_causals ac ON ta.causal_id = ac.id WHERE ta.delete_operator_id IS NULL AND ac.causal_type = {4}) GROUP BY {2} ",
                sqlServicesTable, sqlWhereCondition, sqlKeyFields,
                offered ? "num_tkt_offered" : "num_tkt_discarded",
                offered ? "1" : "2");
        }

        /// <summary>
        /// Reads rows where the transaction or the article line is deleted. num_art_voided counts
        /// deleted lines of non-deleted transactions, while gross and net voided sum the lines of
        /// deleted transactions. The inner join on articles drops lines without an article.
        /// </summary>
        private String GetSqlVoidedTransArticleTickets(String sqlServicesTable, String sqlWhereCondition, String sqlKeyFields, String sqlCountableMeasureUnitTypes)
        {
            return String.Format(
            @"SELECT {2}, SUM ( CASE WHEN t.delete_operator_id IS NULL AND ta.delete_operator_id IS NOT NULL THEN ( CASE WHEN art.measure_unit_id IN({4}) THEN ABS(ta.qty_weight) ELSE 1 END ) END )  as num_art_voided, SUM(CASE WHEN t.delete_operator_id IS NOT NULL THEN COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0) END) as gross_voided, ROUND(SUM(CASE WHEN t.delete_operator_id IS NOT NULL THEN (COALESCE(ta.discount, 0) + COALESCE(ta.price, 0) + COALESCE(ta.promotion_discount, 0)) * 100 / (100 + COALESCE(ta.vat_percent, 0)) END), {3}) as net_voided FROM ({0}) s INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date LEFT JOIN trans_articles ta ON t.id = ta.transaction_id INNER JOIN articles art ON art.id = ta.article_id WHERE {1} AND (t.delete_operator_id IS NOT NULL OR ta.delete_operator_id IS NOT NULL) GROUP BY {2} ",
                sqlServicesTable, sqlWhereCondition, sqlKeyFields, _bl.DB.SystemParameters.NumDecimals, sqlCountableMeasureUnitTypes);
        }

        /// <summary>
        /// Counts transactions whose article lines are all deleted, meaning at least one deleted
        /// line and none remaining.
        /// </summary>
        private String GetSqlVoidedTransactionsTickets(String sqlServicesTable, String sqlWhereCondition, String sqlKeyFields)
        {
            return String.Format(
            @"SELECT {2}, count(t.id) as num_tkt_voided FROM ({0}) s INNER JOIN transactions t ON s.shop_id = t.shop_id AND s.bookkeeping_date = t.bookkeeping_date AND t.trans_date BETWEEN s.opening_date AND s.closing_date WHERE EXISTS(SELECT transaction_id FROM trans_articles WHERE transaction_id = t.id AND delete_operator_id is not null) AND NOT EXISTS(SELECT transaction_id FROM trans_articles WHERE transaction_id = t.id AND delete_operator_id is null) AND {1} GROUP BY {2} ",
                sqlServicesTable, sqlWhereCondition, sqlKeyFields);
        }
        #endregion

        #endregion

        #region Article status
        /// <summary>
        /// The last shift passed to PM_OnBeforeShiftClose, which AddShiftSuspensionsData checks
        /// first.
        /// </summary>
        private DbShift closingShift;

        private ArticleStatusManager _articleStatusManager;
		#endregion
		#region Table Turn Over 

		/// <summary>
		/// Turnover section builder, created in the constructor and used by both report methods
		/// behind the skip flag.
		/// </summary>
		private IReportSectionBuilder _rsbTableTurnoverArticles;

		#endregion
    }
}
