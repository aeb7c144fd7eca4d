/*
 * Exports a pricelevel's prices, the shops that use it and its linked pricelevels to a three-sheet
 * .xlsx workbook with NPOI, and imports such a workbook back into the prices and
 * shop_pricelevel_schedules tables. Every query runs through the injected IAdminDbAccess under one
 * database alias, with the SQL text built by string.Format. Other helpers look up pricelevels,
 * shops and tills, pick a free numeric code, and create or refresh a linked "next" pricelevel
 * whose prices AddRelatedArticles can copy from its source. On import the pricelevels sheet is
 * read first to learn which IDs to write to. Each article and shop row is then applied, its
 * outcome is marked in the workbook, and the workbook is saved as a copy, with progress reported
 * through three events.
 */
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Plugin.PricelevelsDeployer.Admin.DataClasses;
using Plugin.PricelevelsDeployer.Admin.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Valnotia.Diagnostic;
using Valnotia.Utility.Extensions;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Plugin.PricelevelsDeployer.Admin.Helpers
{
    /// <summary>
    /// Helper to manage pricelevels import / export
    /// </summary>
    internal sealed class PricelevelsHelper
    {
        #region Constants
        /// <summary>
        /// The three sheet names are written by ExportToExcel and looked up again by
        /// ImportFromExcel through GetSheet. A sheet whose name differs from these is treated as
        /// absent on import, so changing a name here stops files exported earlier from being read
        /// for that sheet.
        /// </summary>
        private const string ARTICLES_SHEET = "Pricelevel Articles";
        private const string SHOPS_SHEET = "Pricelevel Shops";
        private const string PRICELEVELS_SHEET = "Pricelevel Pricelevel";
        #endregion

        /// <summary>
        /// Database access and alias passed to every query and record operation in this helper;
        /// both are stored as given, with no null check.
        /// </summary>
        private readonly IAdminDbAccess _dbAccess;
        private readonly string _dbAlias;

        public PricelevelsHelper(IAdminDbAccess dbAccess, string dbAlias)
        {
            this._dbAccess = dbAccess;
            _dbAlias = dbAlias;
        }

        #region Public
        /// <summary>
        /// Finds the smallest numeric code, above 1, whose successor code is free, and returns that
        /// successor. For example, codes 1, 2, 3, 5 give 4. Non-numeric codes are ignored by the
        /// regexp filter, and the joined codes are compared as text, so none is read as a number.
        /// </summary>
        internal int GetNextCode(string tableName)
        {
            // Stays 0 when the query finds no gap, when its result is not an integer, or when the
            // code it found is already taken, so 0 is the result in each of those cases.
            int nextCode = 0;
            // The table name is placed straight into the SQL text, so it has to be a table with a
            // text code column. The inner subquery lists each numeric code's successor when no row
            // holds it yet, and the outer MIN picks the lowest of them.
            string sqlTemplate = string.Format(
                @"
        SELECT MIN(TO_NUMBER(new_code))
        FROM
        (
          SELECT CAST(TO_NUMBER(mainTable.code) + 1 AS VARCHAR(20)) AS new_code
          FROM {0} mainTable
          LEFT JOIN {0} mainTable1 ON CAST(TO_NUMBER(mainTable.code) + 1 AS VARCHAR(20)) = mainTable1.code
          WHERE
            regexp_like(mainTable.code, '^[[:digit:]]*$') AND
            TO_NUMBER(mainTable.code) > 1 AND mainTable1.code IS NULL
          ORDER BY TO_NUMBER(mainTable.code)
        )t
        ",
                tableName);
            // A DBNull result, returned when no row qualifies, prints as an empty string and fails
            // int.TryParse, which leaves the result at 0.
            object retValue = _dbAccess.ExecuteScalar(_dbAlias, sqlTemplate);
            int newCode;
            if (retValue != null && int.TryParse(retValue.ToString(), out newCode))
            {
                int count = 0;
                DbDataRecord rec = null;
                // The check query does not change newCode between passes. The loop either stops
                // after the first pass when no row holds the code, with count 1 and the code
                // returned, or repeats the same query until count reaches 10, after which 0 is
                // returned.
                do
                {
                    sqlTemplate = string.Format("SELECT * FROM {0} WHERE code = {1}", tableName, newCode);
                    rec = _dbAccess.SelectRecord(_dbAlias, sqlTemplate);
                    count++;
                } while (count < 10 && rec != null);

                if (count < 10)
                {
                    nextCode = newCode;
                }
            }

            return nextCode;
        }

        /// <summary>
        /// Returns the first row of pricelevels with the given ID, or null when SelectTable gives
        /// no table or a table with no rows.
        /// </summary>
        internal DbDataRecord GetPricelevelByID(int pricelevelID)
        {
            DbDataRecord record = null;
            string strSql = string.Format(@"
                SELECT *
                FROM pricelevels 
                WHERE id = {0}", pricelevelID);

            DbDataTable table = _dbAccess.SelectTable(_dbAlias, strSql, "pricelevels", false);
            if (table != null && table.RecordCount != 0)
                record = table.GetRecord(0);
            return record;
        }

        /// <summary>
        /// Same lookup by code; the code passes through SqlHelper.ToChar before it goes into the
        /// SQL text, and null is returned when nothing matches.
        /// </summary>
        internal DbDataRecord GetPricelevelByCode(string pricelevelCode)
        {
            DbDataRecord record = null;
            string strSql = string.Format(@"
                SELECT *
                FROM pricelevels 
                WHERE code = {0}", SqlHelper.ToChar(pricelevelCode));

            DbDataTable table = _dbAccess.SelectTable(_dbAlias, strSql, "pricelevels", false);
            if (table != null && table.RecordCount != 0)
                record = table.GetRecord(0);
            return record;
        }

        /// <summary>
        /// Collects the pricelevels that a shop's tills use, both as their default and through the
        /// restaurant halls linked to them. Till type 6 is excluded only from the default branch,
        /// so a hall pricelevel of such a till still counts. The LEFT JOINs yield a null pricelevel
        /// ID for a till without a linked hall, and null never matches in IN. Duplicates from UNION
        /// ALL add nothing either, since IN only tests membership.
        /// </summary>
        internal DbDataTable GetPricelevelsPerShop(int shopId)
        {
            List<int> notPriceLevel = new List<int>() { 6 };
            string strSql = string.Format(@"
                SELECT *
                FROM pricelevels 
                WHERE id IN
                (
                    SELECT DISTINCT tt.default_pricelevel_id AS pricelevel_id
                    FROM tills tt
                    WHERE tt.till_type NOT IN ({1}) AND tt.shop_id = {0}
                UNION ALL
                    SELECT DISTINCT rh.pricelevel_id
                    FROM tills tt
                    LEFT JOIN till_halls th ON tt.id = th.till_id
                    LEFT JOIN restaurant_halls rh ON th.hall_id = rh.id
                    WHERE tt.shop_id = {0}
                ) ", shopId, string.Join(",", notPriceLevel));
            return _dbAccess.SelectTable(_dbAlias, strSql, "pricelevels", false);
        }

        /// <summary>
        /// Returns the pricelevels that the shop's pricelevels point to through next_pricelevel_id.
        /// It uses the same default and hall sources as GetPricelevelsPerShop, but no till type is
        /// excluded. A source whose next_pricelevel_id is null or names no existing row adds
        /// nothing.
        /// </summary>
        internal DbDataTable GetNextPricelevelsPerShop(int shopId)
        {
            string strSql = string.Format(@"
                SELECT * FROM pricelevels
                WHERE id IN
                (
                    SELECT next_pricelevel_id
                    FROM pricelevels 
                    WHERE id IN
                    (
                        SELECT DISTINCT tt.default_pricelevel_id AS pricelevel_id
                        FROM tills tt
                        WHERE tt.shop_id = {0}
                    UNION ALL
                        SELECT DISTINCT rh.pricelevel_id
                        FROM tills tt
                        LEFT JOIN till_halls th ON tt.id = th.till_id
                        LEFT JOIN restaurant_halls rh ON th.hall_id = rh.id
                        WHERE tt.shop_id = {0}
                    ) 
                )", shopId);
            return _dbAccess.SelectTable(_dbAlias, strSql, "pricelevels", false);
        }

        /// <summary>
        /// Counts the distinct pricelevel IDs that the tills of all the given shops use, by default
        /// or through halls. For example, shops whose tills use pricelevels 3, 3 and 7 give 2. The
        /// count is the row count of the DataTable, and 0 is returned when SelectDataTable gives
        /// null.
        /// </summary>
        internal int GetPricelevelsQuantityPerShops(int[] shopIds)
        {
            int qta = 0;

            string strSql = string.Format(@"
                SELECT DISTINCT id
                FROM pricelevels 
                WHERE id IN
                (
                    SELECT DISTINCT tt.default_pricelevel_id AS pricelevel_id
                    FROM tills tt
                    WHERE tt.shop_id IN ({0})
                UNION ALL
                    SELECT DISTINCT rh.pricelevel_id
                    FROM tills tt
                    LEFT JOIN till_halls th ON tt.id = th.till_id
                    LEFT JOIN restaurant_halls rh ON th.hall_id = rh.id
                    WHERE tt.shop_id IN ({0})
                ) ", string.Join(",", shopIds.Select(z => z.ToString()).ToArray()));

            DataTable dt = _dbAccess.SelectDataTable(_dbAlias, strSql);
            if (dt != null)
                qta = dt.Rows.Count;

            return qta;
        }

        /// <summary>
        /// Works the other way from the per-shop queries: it returns each shop that has a till
        /// using one of the given pricelevels as its default, or a hall of a till using one of
        /// them. The outer IN means a shop appears once, however many tills or halls match.
        /// </summary>
        internal DbDataTable GetShopsPerPricelevels(int[] pricelevelIds)
        {
            string strSql = string.Format(@"
                SELECT *
                FROM shops
                WHERE id IN
                (
                    SELECT DISTINCT shop_id
                    FROM
                    (
                        SELECT tt.shop_id
                        FROM tills tt
                        WHERE default_pricelevel_id in ({0})
                    UNION ALL
                        SELECT tt.shop_Id
                        FROM tills tt
                        LEFT JOIN till_halls th ON tt.id = th.till_id
                        LEFT JOIN restaurant_halls rh ON th.hall_id = rh.id
                        WHERE rh.pricelevel_id in ({0})
                    )t
                )", string.Join(",", pricelevelIds));

            return _dbAccess.SelectTable(_dbAlias, strSql, "shops", false);
        }

        /// <summary>
        /// Builds the next copy of a pricelevel and saves it. When the source already has a row
        /// linked through NextPricelevelID, that row is reused; otherwise a new row with a fresh
        /// code is inserted. The source is then linked to the saved row and written back, so after
        /// the call its NextPricelevelID equals the returned pricelevel's ID. Prices are not copied
        /// here; AddRelatedArticles does that. When ClonePricelevel returns null, nothing is saved
        /// and null is returned.
        /// </summary>
        internal IDbPriceLevel CreateNextPricelevel(IDbPriceLevel sourcePricelevel)
        {
            IDbPriceLevel retValue = sourcePricelevel.ClonePricelevel();

            if (retValue != null)
            {
                // An existing next pricelevel keeps its own code and description, so running this
                // again on a source rewrites that same row with the clone's other values.
                if (sourcePricelevel.NextPricelevelID != 0)
                {
                    DbPriceLevel existingPriceLevel = new DbPriceLevel(GetPricelevelByID(sourcePricelevel.NextPricelevelID));
                    if (existingPriceLevel != null)
                    {
                        retValue.Code = existingPriceLevel.Code;
                        retValue.Description = existingPriceLevel.Description;
                    }
                }
                else
                {
                    // The code comes from the lowest gap in the numeric pricelevel codes, and a
                    // source described as Main gets the description Main NEXT.
                    retValue.Code = GetNextCode("pricelevels");
                    retValue.Description = sourcePricelevel.Description + " NEXT";
                }

                // Descriptions are limited to 40 characters here. A longer one, such as a
                // 38-character description plus " NEXT" giving 43, is offered for editing in a
                // dialog. OK or Yes takes the typed text, and any other answer cuts the text to
                // its first 40 characters.
                if (retValue.Description.Length > 40)
                {
                    DialogResult res = InputDialogForm.InputDialog("Pricelevel Next Description".T(), Trl.T("New description (max. 40) - Current: {0}", retValue.Description.Length), retValue.Description, out string newPricelevelDescription);
                    if (res == DialogResult.OK || res == DialogResult.Yes)
                        retValue.Description = newPricelevelDescription;
                    else
                        retValue.Description = retValue.Description.Substring(0, 40);
                }

                // The clone is flagged as a next pricelevel that is not yet fully deployed. It
                // takes the linked ID, which is 0 when a new row is about to be inserted.
                retValue.IsNextPricelevel = true;
                retValue.IsTotallyDeployed = false;
                retValue.ID = sourcePricelevel.NextPricelevelID;
                // Each field's OriginalValue is set to its NewValue before the record is written,
                // so the record that UpdateRecord or InsertRecord receives has matching old and
                // new values in every field.
                DbDataRecord record = retValue.Record;
                for (int i = 0; i < record.FieldCount; i++)
                {
                    DbDataField tmpField = record.GetField(i);
                    tmpField.OriginalValue = tmpField.NewValue;
                }

                // With an existing link the row is updated in place; otherwise the record is
                // inserted, and the ID that InsertRecord assigns is copied back into the returned
                // pricelevel.
                if (sourcePricelevel.NextPricelevelID != 0)
                {
                    _dbAccess.UpdateRecord(_dbAlias, 0, "Plugin.PricelevelDeployer.Admin", ref record);
                }
                else
                {
                    _dbAccess.InsertRecord(_dbAlias, 0, "Plugin.PricelevelDeployer.Admin", ref record, true);
                    retValue.ID = record.ID;
                }
                // update the source pricelevel to link to the newly created price level
                if(sourcePricelevel.NextPricelevelID == 0 || sourcePricelevel.NextPricelevelID != record.ID)
                {
                    // After an insert the source has no link yet, and after an update record.ID
                    // can still differ from the old link. In both cases the source record is
                    // rewritten with the new link; when the link already matches, the source is
                    // left untouched.
                    sourcePricelevel.NextPricelevelID = record.ID;
                    DbDataRecord sourcePricelevelRecord = sourcePricelevel.Record;
                    _dbAccess.UpdateRecord(_dbAlias, 0, "Plugin.PricelevelDeployer.Admin", ref sourcePricelevelRecord);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Replaces every price of the destination pricelevel with a copy of the source's prices.
        /// The destination rows are deleted first, so repeated calls do not pile up copies, and
        /// each copied row gets a new ID from seq_prices. The INSERT names no columns, so the
        /// selected values have to follow the column order of prices: id, article_id,
        /// pricelevel_id, uom_unit_id, price, formula. The result is the value ExecuteSql reports
        /// for the INSERT.
        /// </summary>
        internal int AddRelatedArticles(int sourcePricelevelId, int destinationPricelevelId)
        {
            string sqlTemplate = string.Format(@"DELETE FROM prices WHERE pricelevel_id = {0}", destinationPricelevelId);
            _dbAccess.ExecuteSql(_dbAlias, sqlTemplate);

            sqlTemplate = string.Format(@"
                INSERT INTO prices 
                SELECT seq_prices.nextval, article_id, {0}, uom_unit_id, price, formula 
                FROM prices 
                WHERE pricelevel_id = {1}", destinationPricelevelId, sourcePricelevelId);
            return _dbAccess.ExecuteSql(_dbAlias, sqlTemplate);
        }

        /// <summary>
        /// Wraps the raw record in a DbPriceLevel and delegates to the overload below.
        /// </summary>
        internal PricelevelShopStatus ExportToExcel(DbDataRecord pricelevel, string fileName = null)
        {
            DbPriceLevel pl = new DbPriceLevel(pricelevel);

            return ExportToExcel(pl, fileName);
        }

        /// <summary>
        /// Writes one workbook holding the articles, shops and pricelevels sheets and returns how
        /// it went. Any exception, including one raised while opening the file, is traced and
        /// turned into the Exception status, and the method trace is closed in finally on every
        /// path.
        /// </summary>
        internal PricelevelShopStatus ExportToExcel(IDbPriceLevel pricelevel, string fileName = null)
        {
            string methodName = "ExportToExcel";
            Trace.TrcStartMethod(methodName);
            PricelevelShopStatus retValue = PricelevelShopStatus.Undefined;
            try
            {
                // GetDataToExport returns null when the pricelevel has no prices; then no file is
                // created and Undefined is returned. Since all the queries run before the file is
                // opened, a database error is caught below without leaving a file behind.
                DbDataTable[] dataTable = this.GetDataToExport(pricelevel);
                if (dataTable != null)
                {
                    // Without a file name, one is built from the translated template using the
                    // code, the description and the current time formatted as yyyyMMddHHmmss. A
                    // relative name like this resolves against the current directory.
                    if (string.IsNullOrEmpty(fileName))
                        fileName = Trl.T("PRICELEVEL_CODE-{0}_DESCR-{1}_TIMESTAMP-{2:yyyyMMddHHmmss}.xlsx", pricelevel.Code, pricelevel.Description, DateTime.Now);

                    // FileMode.Create overwrites any existing file of the same name.
                    using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    {
                        // The header style centers text and sets indexed fill colours; each
                        // Populate method applies it to its sheet's header row through RowStyle.
                        IWorkbook wb = new XSSFWorkbook();
                        ICellStyle headerStyle = wb.CreateCellStyle();
                        headerStyle.Alignment = HorizontalAlignment.Center;
                        headerStyle.FillBackgroundColor = IndexedColors.BlueGrey.Index;
                        headerStyle.FillForegroundColor = IndexedColors.White.Index;

                        // All three sheets are created before any data is written, so a written
                        // workbook always has all three, even when the shops or pricelevels sheet
                        // stays empty.
                        ISheet articlesSheet = wb.CreateSheet(ARTICLES_SHEET);
                        ISheet shopsSheet = wb.CreateSheet(SHOPS_SHEET);
                        ISheet pricelevelsSheet = wb.CreateSheet(PRICELEVELS_SHEET);

                        // GetDataToExport adds the tables in the fixed order articles, shops,
                        // pricelevels. These length checks turn a shorter array into nulls, which
                        // the Populate methods skip.
                        DbDataTable articlesDbTable = dataTable.Length > 0 ? dataTable[0] : null;
                        DbDataTable shopDbTable = dataTable.Length > 1 ? dataTable[1] : null;
                        DbDataTable pricelevelDbTable = dataTable.Length > 2 ? dataTable[2] : null;

                        if (articlesDbTable == null || articlesDbTable.RecordCount < 1)
                        {
                            retValue = PricelevelShopStatus.ArticlesMissing;
                        }
                        else
                        {
                            this.PopulateArticles(articlesSheet, headerStyle, articlesDbTable);
                            this.PopulateShops(shopsSheet, headerStyle, shopDbTable);
                            this.PopulatePricelevels(pricelevelsSheet, headerStyle, pricelevelDbTable);

                            // Only this branch writes content, and the status becomes Exported
                            // only after Write has returned.
                            wb.Write(fs);
                            fs.Close();

                            retValue = PricelevelShopStatus.Exported;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
                retValue = PricelevelShopStatus.Exception;
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
            return retValue;
        }

        /// <summary>
        /// Fills the pricelevels sheet with a header row at index 0 and one row per pricelevel from
        /// index 1. The cells are declared as String, but SetCellValue with a number or a boolean
        /// stores a numeric or boolean cell, which is what GetPricelevelId reads back from columns
        /// 0 and 3 on import. The ID column is hidden. Widths are in 1/256 of a character, so 3200
        /// is 12.5 characters. Nothing is written for a null or empty table.
        /// </summary>
        private void PopulatePricelevels(ISheet pricelevelsSheet, ICellStyle headerStyle, DbDataTable pricelevels)
        {
            if (pricelevels != null && pricelevels.RecordCount != 0)
            {
                IRow headerRow = pricelevelsSheet.CreateRow(0);
                headerRow.CreateCell(0, CellType.String).SetCellValue("ID".T());
                headerRow.CreateCell(1, CellType.String).SetCellValue("Pricelevel Code".T());
                headerRow.CreateCell(2, CellType.String).SetCellValue("Pricelevel Description".T());
                headerRow.CreateCell(3, CellType.String).SetCellValue("Is Next Pricelevel".T());
                headerRow.CreateCell(4, CellType.String).SetCellValue("Next Pricelevel ID".T());

                headerRow.RowStyle = headerStyle;
                int rowIdx = 0;
                // rowIdx is incremented before it is used, so the first data row lands at index 1,
                // below the header, and the import loops start at 1 to match.
                foreach (DbDataRecord record in pricelevels)
                {
                    rowIdx++;

                    IRow pricelevelRow = pricelevelsSheet.CreateRow(rowIdx);
                    pricelevelRow.CreateCell(0, CellType.String).SetCellValue(SafeConvert.ToInt32(record["id"]));
                    pricelevelRow.CreateCell(1, CellType.String).SetCellValue(SafeConvert.ToInt32(record["code"]));
                    pricelevelRow.CreateCell(2, CellType.String).SetCellValue(SafeConvert.ToString(record["description"]));
                    pricelevelRow.CreateCell(3, CellType.String).SetCellValue(SafeConvert.ToBoolean(record["is_next_pricelevel"]));
                    pricelevelRow.CreateCell(4, CellType.String).SetCellValue(SafeConvert.ToInt32(record["next_pricelevel_id"]));
                }
                pricelevelsSheet.SetColumnHidden(0, true);
                pricelevelsSheet.SetColumnWidth(1, 3200);
                pricelevelsSheet.SetColumnWidth(2, 9600);
                pricelevelsSheet.SetColumnWidth(3, 3200);
                pricelevelsSheet.SetColumnWidth(4, 6400);
            }
        }

        /// <summary>
        /// Fills the shops sheet from the schedule query. Column 0 holds the schedule ID, which is
        /// 0 when the shop has no schedule row yet, and column 1 holds the shop ID. Both are
        /// hidden, and UpdateShopScheduling reads them back to choose between insert and update.
        /// Column 4 is a boolean cell and column 5 a date, read on import with BooleanCellValue and
        /// DateCellValue.
        /// </summary>
        private void PopulateShops(ISheet shopsSheet, ICellStyle headerStyle, DbDataTable shops)
        {
            if (shops != null && shops.RecordCount != 0)
            {
                IRow headerRow = shopsSheet.CreateRow(0);
                headerRow.CreateCell(0, CellType.String).SetCellValue("ID".T());
                headerRow.CreateCell(1, CellType.String).SetCellValue("Shop ID".T());
                headerRow.CreateCell(2, CellType.String).SetCellValue("Shop Code".T());
                headerRow.CreateCell(3, CellType.String).SetCellValue("Shop Description".T());
                headerRow.CreateCell(4, CellType.String).SetCellValue("Deploy Enabled".T());
                headerRow.CreateCell(5, CellType.String).SetCellValue("Deploy Timestamp".T());

                headerRow.RowStyle = headerStyle;
                int rowIdx = 0;
                foreach (DbDataRecord record in shops)
                {
                    rowIdx++;

                    IRow pricelevelRow = shopsSheet.CreateRow(rowIdx);
                    pricelevelRow.CreateCell(0, CellType.String).SetCellValue(SafeConvert.ToInt32(record["id"]));
                    pricelevelRow.CreateCell(1, CellType.String).SetCellValue(SafeConvert.ToInt32(record["shop_id"]));
                    pricelevelRow.CreateCell(2, CellType.String).SetCellValue(SafeConvert.ToInt32(record["code"]));
                    pricelevelRow.CreateCell(3, CellType.String).SetCellValue(SafeConvert.ToString(record["description"]));
                    pricelevelRow.CreateCell(4, CellType.String).SetCellValue(SafeConvert.ToBoolean(record["is_deploy_enabled"]));
                    // Rows without a schedule carry a null timestamp from the query, so what this
                    // column shows for them depends on how SafeConvert.ToDate handles its second
                    // argument, one day after now.
                    pricelevelRow.CreateCell(5, CellType.String).SetCellValue(SafeConvert.ToDate(record["deploy_timestamp"], DateTime.Now.AddDays(1)));
                }
                shopsSheet.SetColumnHidden(0, true);
                shopsSheet.SetColumnHidden(1, true);
                shopsSheet.SetColumnWidth(2, 3200);
                shopsSheet.SetColumnWidth(3, 9600);
                shopsSheet.SetColumnWidth(4, 6400);
                shopsSheet.SetColumnWidth(5, 6400);

                // Column 5 gets a default date style of dd/MM/yyyy HH:mm:ss. Excel stores such
                // dates as numbers, which the import reads back with DateCellValue.
                ICellStyle cellStyle = shopsSheet.Workbook.CreateCellStyle();
                cellStyle.DataFormat = shopsSheet.Workbook.CreateDataFormat().GetFormat("dd/MM/yyyy HH:mm:ss");
                shopsSheet.SetDefaultColumnStyle(5, cellStyle);
            }
        }

        /// <summary>
        /// Fills the articles sheet with one row per price of the pricelevel. Column 0 holds the
        /// price row's ID and column 10 the pricelevel ID, and both are hidden. Column 13 shows the
        /// current price as a number. Column 14, Article New Price, gets only a header, and new
        /// prices are read from there on import. UploadPrices also writes its outcome into column
        /// 15.
        /// </summary>
        private void PopulateArticles(ISheet articlesSheet, ICellStyle headerStyle, DbDataTable articles)
        {
            if (articles != null && articles.RecordCount != 0)
            {
                IRow headerRow = articlesSheet.CreateRow(0);
                headerRow.CreateCell(0, CellType.String).SetCellValue("Article ID".T());
                headerRow.CreateCell(1, CellType.String).SetCellValue("Article Code".T());
                headerRow.CreateCell(2, CellType.String).SetCellValue("Article Description".T());
                headerRow.CreateCell(3, CellType.String).SetCellValue("Article Type".T());
                headerRow.CreateCell(4, CellType.String).SetCellValue("Measure Unit Code".T());
                headerRow.CreateCell(5, CellType.String).SetCellValue("Measure Unit Description".T());
                headerRow.CreateCell(6, CellType.String).SetCellValue("Group A Code".T());
                headerRow.CreateCell(7, CellType.String).SetCellValue("Group A Description".T());
                headerRow.CreateCell(8, CellType.String).SetCellValue("Group B Code".T());
                headerRow.CreateCell(9, CellType.String).SetCellValue("Group B Description".T());
                headerRow.CreateCell(10, CellType.String).SetCellValue("Pricelevel ID".T());
                headerRow.CreateCell(11, CellType.String).SetCellValue("Pricelevel Code".T());
                headerRow.CreateCell(12, CellType.String).SetCellValue("Pricelevel Description".T());
                headerRow.CreateCell(13, CellType.String).SetCellValue("Article Price".T());
                headerRow.CreateCell(14, CellType.String).SetCellValue("Article New Price".T());

                headerRow.RowStyle = headerStyle;
                int rowIdx = 0;
                foreach (DbDataRecord record in articles)
                {
                    rowIdx++;

                    DbPricelevelArticle pricelevelArticle = new DbPricelevelArticle(record);
                    IRow pricelevelRow = articlesSheet.CreateRow(rowIdx);
                    pricelevelRow.CreateCell(0, CellType.String).SetCellValue(pricelevelArticle.ID);
                    pricelevelRow.CreateCell(1, CellType.String).SetCellValue(pricelevelArticle.ArticleCode);
                    pricelevelRow.CreateCell(2, CellType.String).SetCellValue(pricelevelArticle.ArticleDescription);
                    pricelevelRow.CreateCell(3, CellType.String).SetCellValue(pricelevelArticle.ArticleType);
                    pricelevelRow.CreateCell(4, CellType.String).SetCellValue(pricelevelArticle.UnitMeasureCode);
                    pricelevelRow.CreateCell(5, CellType.String).SetCellValue(pricelevelArticle.UnitMeasureDescription);
                    pricelevelRow.CreateCell(6, CellType.String).SetCellValue(pricelevelArticle.GroupACode);
                    pricelevelRow.CreateCell(7, CellType.String).SetCellValue(pricelevelArticle.GroupADescription);
                    pricelevelRow.CreateCell(8, CellType.String).SetCellValue(pricelevelArticle.GroupBCode);
                    pricelevelRow.CreateCell(9, CellType.String).SetCellValue(pricelevelArticle.GroupBDescription);
                    pricelevelRow.CreateCell(10, CellType.String).SetCellValue(pricelevelArticle.PriceLevelID);
                    pricelevelRow.CreateCell(11, CellType.String).SetCellValue(pricelevelArticle.PriceLevelCode);
                    pricelevelRow.CreateCell(12, CellType.String).SetCellValue(pricelevelArticle.PriceLevelDescription);
                    // Column 14 is never created on a data row, so an unchanged export holds no
                    // new price on any row.
                    pricelevelRow.CreateCell(13, CellType.String).SetCellValue(Convert.ToDouble(pricelevelArticle.ArticlePrice));
                }
                articlesSheet.SetColumnHidden(0, true);
                articlesSheet.SetColumnWidth(1, 3200);
                articlesSheet.SetColumnWidth(2, 9600);
                articlesSheet.SetColumnWidth(3, 3200);
                articlesSheet.SetColumnWidth(4, 3200);
                articlesSheet.SetColumnWidth(5, 9600);
                articlesSheet.SetColumnWidth(6, 3200);
                articlesSheet.SetColumnWidth(7, 9600);
                articlesSheet.SetColumnWidth(8, 3200);
                articlesSheet.SetColumnWidth(9, 9600);
                articlesSheet.SetColumnHidden(10, true);
                articlesSheet.SetColumnWidth(11, 3200);
                articlesSheet.SetColumnWidth(12, 9600);
                articlesSheet.SetColumnWidth(13, 6400);
                articlesSheet.SetColumnWidth(14, 6400);
            }
        }

        /// <summary>
        /// Collects the three export tables in the order articles, shops, pricelevels. When the
        /// pricelevel has no price it returns null and runs no further query. A shops or
        /// pricelevels table is added only when SelectTable returns one.
        /// </summary>
        private DbDataTable[] GetDataToExport(IDbPriceLevel pricelevel)
        {
            List<DbDataTable> retValue = new List<DbDataTable>();

            // Returns one row per price of this pricelevel, joined to its article, groups A and B
            // and measure unit. The LEFT JOINs keep a price whose article or group row is missing,
            // with nulls in those columns. Additions are labelled ADDITION and everything else
            // ARTICLE, and the rows are sorted by article code.
            string strSql = string.Format(@"
                SELECT 
	                pp.id, aa.code AS article_code, aa.description AS article_description, 
	                CASE WHEN aa.is_addition = 1 THEN 'ADDITION' ELSE 'ARTICLE' END AS article_type,
	                mu.code AS measure_unit_code, mu.short_description AS measure_unit_description,
	                ga.code AS ga_code, ga.description AS ga_description, gb.code AS gb_code, gb.description AS gb_description,
	                pl.id AS pricelevel_id, pl.code AS pricelevel_code, pl.description AS pricelevel_description,
	                pp.price AS article_price
                FROM pricelevels pl
                INNER JOIN prices pp ON pl.id = pp.pricelevel_id
                LEFT JOIN articles aa ON pp.article_id = aa.id
                LEFT JOIN groups ga ON aa.group_a_id = ga.id
                LEFT JOIN groups gb ON aa.group_b_id = gb.id
                LEFT JOIN measure_units mu ON aa.measure_unit = mu.id
                WHERE pl.id = {0}
                ORDER BY aa.code", pricelevel.ID);
            DbDataTable articles = _dbAccess.SelectTable(_dbAlias, strSql, "pricelevel_articles", false);
            if (articles == null || articles.RecordCount == 0)
            {
                return null;
            }
            retValue.Add(articles);

            // Lists the shops of the pricelevels whose next_pricelevel_id is this one, that is,
            // the sources of a next pricelevel. Each such source is paired with each shop whose
            // tills use any of them, by default or through a hall, and each pair is matched to its
            // schedule row. COALESCE keeps the schedule's ID, flag and timestamp when one exists,
            // and otherwise gives 0, 0 and null, so an unscheduled pair exports with ID 0. A
            // pricelevel that no other pricelevel points to yields no shops.
            strSql = string.Format(
             @"
        SELECT 
	        COALESCE(sps.id, aa.id) AS id,
	        aa.shop_id,
	        aa.code,
	        aa.description,
	        COALESCE(sps.is_deploy_enabled, aa.is_deploy_enabled) AS is_deploy_enabled,
	        COALESCE(sps.deploy_timestamp, aa.deploy_timestamp) AS deploy_timestamp,
	        COALESCE(sps.pricelevel_id, aa.pricelevel_id) AS pricelevel_id
        FROM
        (
	        SELECT 
		        0 AS id, 
		        ss.id AS shop_id, 
		        ss.code, 
		        ss.description, 
		        0 AS is_deploy_enabled, 
		        CAST(null AS timestamp) as deploy_timestamp ,
		        ppn.id as pricelevel_id
	        FROM 
		        shops ss 
		        , (SELECT id FROM pricelevels WHERE next_pricelevel_id IN ({0})) ppn
	        WHERE ss.id IN
	        (
	            SELECT tt.shop_id
	            FROM tills tt
	            WHERE default_pricelevel_id in (SELECT id FROM pricelevels WHERE next_pricelevel_id IN ({0}))
	        UNION ALL
	            SELECT tt.shop_Id
	            FROM tills tt
	            LEFT JOIN till_halls th ON tt.id = th.till_id
	            LEFT JOIN restaurant_halls rh ON th.hall_id = rh.id
	            WHERE rh.pricelevel_id in (SELECT id FROM pricelevels WHERE next_pricelevel_id IN ({0}))
	        )
        ) aa
        LEFT JOIN shop_pricelevel_schedules sps ON aa.shop_id = sps.shop_id AND aa.pricelevel_id = sps.pricelevel_id
", pricelevel.ID);
            DbDataTable shops = _dbAccess.SelectTable(_dbAlias, strSql, "shop_scheduling", false);
            if (shops != null)
            {
                retValue.Add(shops);
            }

            // Returns the pricelevel itself plus each pricelevel whose next_pricelevel_id points
            // to it. On import, the flagged row gives the target for prices and the unflagged row
            // the target for schedules.
            strSql = string.Format(
                @"
                SELECT * FROM pricelevels WHERE id = {0} 
                UNION ALL
                SELECT * FROM pricelevels WHERE next_pricelevel_id = {0}
                ", pricelevel.ID);
            DbDataTable pricelevels = _dbAccess.SelectTable(_dbAlias, strSql, "pricelevels", false);
            if (pricelevels != null)
            {
                retValue.Add(pricelevels);
            }

            return retValue.ToArray();
        }

        /// <summary>
        /// Reads a workbook in the export layout and applies it. Prices go to the pricelevel
        /// flagged as next in the pricelevels sheet, and schedules go to the first unflagged one.
        /// The workbook, now carrying outcome texts in column 15 and new price IDs in column 0, is
        /// saved next to the source under a name with _IMPORT added, and the source file is not
        /// written. Exceptions are not caught in this method.
        /// </summary>
        internal void ImportFromExcel(string file)
        {
            string methodName = "ImportFromExcel";
            Trace.TrcStartMethod(methodName);
            XSSFWorkbook wb = null;
            // The stream is opened for reading and writing but only read. The workbook is loaded
            // into memory, so it can still be written to the copy after this stream closes.
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.ReadWrite))
            {
                wb = new XSSFWorkbook(fs);
                if (wb != null)
                {
                    // init pricelevel id
                    int pricelevelId = 0;
                    // With no pricelevels sheet the ID stays 0, and UploadPrices then takes the
                    // pricelevel from column 10 of the articles sheet.
                    ISheet pricelevelSheet = wb.GetSheet(PricelevelsHelper.PRICELEVELS_SHEET);
                    if (pricelevelSheet != null)
                    {
                        // read data for the next pricelevel only
                        pricelevelId = this.GetPricelevelId(pricelevelSheet);
                    }

                    // upload articles and price
                    ISheet articleSheet = wb.GetSheet(PricelevelsHelper.ARTICLES_SHEET);
                    if (articleSheet == null)
                    {
                        // A missing articles sheet is only traced; the shops sheet is still
                        // processed.
                        Trace.Trc(methodName, "The article sheet is not present");
                    }
                    else
                    {
                        this.UploadPrices(articleSheet, pricelevelId);
                    }

                    // read the id of the original pricelevel
                    pricelevelId = this.GetPricelevelId(pricelevelSheet, false);

                    // update shop_scheduling
                    ISheet shopSheet = wb.GetSheet(PricelevelsHelper.SHOPS_SHEET);
                    if (shopSheet == null)
                    {
                        Trace.Trc(methodName, "The shops sheet is not present");
                    }
                    else
                    {
                        // Here pricelevelId is the unflagged original pricelevel; it is 0 when the
                        // sheet is missing or has no unflagged row.
                        this.UpdateShopScheduling(shopSheet, pricelevelId);
                    }
                }
                fs.Close();
            }

            // write the wb file into another file with the same name + _IMPORT
            using (FileStream fileWrite = new FileStream(string.Format(@"{0}\{1}{2}", Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + "_IMPORT", Path.GetExtension(file)), FileMode.Create, FileAccess.Write))
            {
                // The copy's path joins the source directory, the file name with _IMPORT added and
                // the original extension, so C:\data\pl.xlsx becomes C:\data\pl_IMPORT.xlsx; an
                // existing copy is overwritten.
                wb.Write(fileWrite);
                fileWrite.Close();
            }

            Trace.TrcEndMethod(methodName);
        }

        /// <summary>
        /// Returns the ID in column 0 of the first data row whose flag in column 3 matches the
        /// request: flagged when nextPricelevel is true, unflagged when it is false. It returns 0
        /// for a null sheet or when no row matches. Cells 1, 2 and 4 are read as well, so each
        /// non-null row needs cells 0 to 4 of the types the export writes, or reading them throws.
        /// </summary>
        private int GetPricelevelId(ISheet pricelevelsSheet, bool nextPricelevel = true)
        {
            if (pricelevelsSheet == null)
                return 0;

            for (int rowIndex = 1; rowIndex <= pricelevelsSheet.LastRowNum; rowIndex++)
            {
                IRow currentRow = pricelevelsSheet.GetRow(rowIndex);
                if (currentRow != null)
                {
                    // get row values
                    int vTmpPrevisionalID = (int)currentRow.GetCell(0).NumericCellValue;
                    double vTmpPricelevelCode = currentRow.GetCell(1).NumericCellValue;
                    string vTmpPricelevelDescription = currentRow.GetCell(2).StringCellValue;
                    bool vTmpPricelevelIsNext = currentRow.GetCell(3).BooleanCellValue;
                    double vTmpPricelevelNextID = currentRow.GetCell(4).NumericCellValue;

                    if (vTmpPricelevelIsNext && nextPricelevel)
                    {
                        return vTmpPrevisionalID;
                    }

                    if (!vTmpPricelevelIsNext && !nextPricelevel)
                    {
                        return vTmpPrevisionalID;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// For each shop row, finds the schedule to change, writes the flag, timestamp and
        /// pricelevel, and raises OnUpdatedShopScheduling. A row ID of 0 is first resolved to the
        /// newest schedule for that shop and pricelevel, and if none exists a new schedule is
        /// inserted. Otherwise a direct UPDATE runs, and when it does not change exactly one row
        /// the record is saved again through UpdateRecord. Failures of the insert and of
        /// UpdateRecord are traced and the loop goes on; other exceptions leave the method after
        /// the trace is closed.
        /// </summary>
        private void UpdateShopScheduling(ISheet shopSheet, int pricelevelId)
        {
            string methodName = "UpdateShopScheduling";
            Trace.TrcStartMethod(methodName);
            try
            {
                if (shopSheet == null)
                    return;

                string strSql = "UPDATE shop_pricelevel_schedules SET shop_id = {1}, is_deploy_enabled = {2}, deploy_timestamp = {3}, pricelevel_id = {4} WHERE id = {0}";
                for (int rowIndex = 1; rowIndex <= shopSheet.LastRowNum; rowIndex++)
                {
                    IRow currentRow = shopSheet.GetRow(rowIndex);
                    if (currentRow != null)
                    {
                        // Get Row Values
                        int vTmpIdentifier = (int)currentRow.GetCell(0).NumericCellValue;
                        double vTmpShopId = currentRow.GetCell(1).NumericCellValue;
                        // MAX picks the highest schedule ID when several exist for the pair, and a
                        // null or zero result leaves the row to be inserted.
                        if (vTmpIdentifier == 0)       // field id empty or zero
                        {
                            // try to load identifier from table for shop and pricelevel
                            object obj = _dbAccess.ExecuteScalar(_dbAlias, string.Format("SELECT MAX(id) FROM shop_pricelevel_schedules WHERE shop_id = {0} AND pricelevel_id = {1}", vTmpShopId, pricelevelId));
                            if (!obj.IsNullOrDbNull())
                            {
                                int tmp = SafeConvert.ToInt32(obj);
                                if (tmp != 0)
                                    vTmpIdentifier = tmp;
                            }
                        }
                        double vTmpShopCode = currentRow.GetCell(2).NumericCellValue;
                        string vTmpShopDescription = currentRow.GetCell(3).StringCellValue;
                        bool vTmpDeployEnabled = currentRow.GetCell(4).BooleanCellValue;
                        // DateCellValue reads the Excel date number in column 5, which the export
                        // fills from deploy_timestamp.
                        DateTime vTmpDeployTimestamp = currentRow.GetCell(5).DateCellValue;

                        DbDataRecord record = new DbDataRecord("shop_pricelevel_schedules");
                        record.ID = vTmpIdentifier;
                        record["shop_id"] = vTmpShopId;
                        record["is_deploy_enabled"] = vTmpDeployEnabled;
                        record["deploy_timestamp"] = vTmpDeployTimestamp;
                        // Without a known pricelevel the record leaves pricelevel_id unset, while
                        // the direct UPDATE below still writes the value passed in.
                        if (pricelevelId != 0)
                            record["pricelevel_id"] = pricelevelId;

                        int val = 0;
                        if (vTmpIdentifier == 0)       // field id empty or zero
                        {
                            try
                            {
                                _dbAccess.InsertRecord(_dbAlias, 0, "Plugin.PricelevelDeployer.Admin", ref record, true);
                                Trace.Trc(methodName, "Added a new record in shop_pricelevel_schedules with id {0} for shop_id {1} and pricelevel_id {2}", record.ID, vTmpShopId, pricelevelId);
                            }
                            catch (Exception ex)
                            {
                                Trace.Trc(methodName, "something went wrong adding a new record for shop_id {1} and pricelevel_id {2}", record.ID, vTmpShopId, pricelevelId);
                                Trace.TrcException(methodName, ex);
                            }
                        }
                        else
                        {
                            // The placeholders take the ID, the shop ID, the flag as 1 or 0, the
                            // timestamp through SqlHelper.TO_DATE and the pricelevel ID. The sixth
                            // argument has no placeholder, and string.Format ignores it.
                            string sql = string.Format(strSql, vTmpIdentifier, vTmpShopId, vTmpDeployEnabled ? "1" : "0", SqlHelper.TO_DATE(vTmpDeployTimestamp), pricelevelId, vTmpIdentifier);
                            
                            val = _dbAccess.ExecuteSql(_dbAlias, sql);
                            // A result other than 1, such as 0 when no schedule has that ID, falls
                            // back to saving the record with UpdateRecord.
                            if (val != 1)
                            {
                                try
                                {
                                    _dbAccess.UpdateRecord(_dbAlias, 0, "Plugin.PricelevelDeployer.Admin", ref record);
                                    Trace.Trc(methodName, "Updated a record in shop_pricelevel_schedules with id {0} for shop_id {1} and pricelevel_id {2}", record.ID, vTmpShopId, pricelevelId);
                                }
                                catch (Exception ex)
                                {
                                    Trace.Trc(methodName, "something went wrong updating a record for shop_id {1} and pricelevel_id {2}", record.ID, vTmpShopId, pricelevelId);
                                    Trace.TrcException(methodName, ex);
                                }
                            }
                            else
                            {
                                Trace.Trc(methodName, "Updated a record in shop_pricelevel_schedules with id {0} for shop_id {1} and pricelevel_id {2}", record.ID, vTmpShopId, pricelevelId);
                            }
                        }

                        // The updated flag is true only when the direct UPDATE changed exactly one
                        // row. The insert and UpdateRecord paths leave val at 0 and report false
                        // even when they succeed. The shop code is passed as the double's text, so
                        // 12 is passed as "12".
                        this.OnUpdatedShopScheduling?.Invoke(vTmpShopCode.ToString(), vTmpShopDescription, val == 1);
                    }
                }
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
        }

        /// <summary>
        /// Applies the new prices from the articles sheet to one pricelevel, row by row from index
        /// 1. Each row is matched to an article by the code in column 1, and to a price row by the
        /// ID in column 0 or, failing that, by article and pricelevel. A valid price in column 14
        /// updates that price or inserts a new one. A missing or invalid price deletes an existing
        /// one, so an export imported with column 14 left blank removes those prices. Rows with no
        /// article code or an unknown article are skipped.
        /// </summary>
        private void UploadPrices(ISheet articleSheet, int pricelevelId)
        {
            string methodName = "UploadPrices";
            Trace.TrcStartMethod(methodName);
            try
            {
                if (articleSheet == null)
                    return;

                // LastRowNum is the zero-based index of the last row, which equals the number of
                // data rows below the header when no rows are missing. OnUpdatedArticlePrice fires
                // only for rows that reach an insert, update or delete, so it can fire fewer times
                // than this count.
                OnInitializeArticlesProcess?.Invoke(articleSheet.LastRowNum);

                IRow currentRow = articleSheet.GetRow(0);
                if (currentRow != null)
                {
                    // Column 15 of the header row gets the outcome heading; the same column of
                    // each data row receives the outcome text from InsertPrice, UpdatePrice or
                    // DeletePrice.
                    ICell cell = currentRow.GetCell(15) ?? currentRow.CreateCell(15, CellType.String);
                    if (cell != null)
                    {
                        cell.SetCellValue("Esito Import");
                    }
                }

                // When the sheet named no next pricelevel, the first non-zero pricelevel ID in
                // hidden column 10 is used; if every row holds 0, nothing is uploaded.
                if (pricelevelId == 0)
                {
                    // try to get it from the file
                    // get the first pricelevel_id not empty
                    for (int rowIndex = 1; rowIndex <= articleSheet.LastRowNum; rowIndex++)
                    {
                        currentRow = articleSheet.GetRow(rowIndex);
                        pricelevelId = (int)currentRow.GetCell(10).NumericCellValue;
                        if (pricelevelId != 0)
                            break;
                    }
                }

                if (pricelevelId != 0)
                {
                    // read the list and update all the articles with the price
                    for (int rowIndex = 1; rowIndex <= articleSheet.LastRowNum; rowIndex++)
                    {
                        currentRow = articleSheet.GetRow(rowIndex);
                        if (currentRow == null)
                        {
                            Trace.TrcFull(methodName, "Row {0} not found", rowIndex);
                            continue;
                        }

                        if (currentRow.GetCell(1) == null)
                        {
                            Trace.TrcFull(methodName, "Cell 1 not found");
                            continue;
                        }
                        // The article code is read as a number and passed as text through
                        // SqlHelper.Quote for the lookup, so 1001 is searched as the code 1001.
                        int articleCode = (int)currentRow.GetCell(1).NumericCellValue;

                        // check is the article code still exists
                        DbDataRecord rec = _dbAccess.SelectRecord(_dbAlias, string.Format("SELECT * FROM articles WHERE code = {0}", SqlHelper.Quote(articleCode.ToString())));
                        if (rec == null)
                        {
                            Trace.Trc(methodName, "Article Code {0} not found", articleCode);
                            continue;
                        }

                        // if the id is set, check that it exists in the database
                        int priceId = 0;
                        // ExistPriceId checks only that the ID is present in prices, not which
                        // pricelevel it belongs to. An ID that is 0 or no longer present is
                        // replaced by the price for this article and pricelevel, which is 0 when
                        // there is none.
                        if (!currentRow.GetCell(0).IsNullOrDbNull())
                        {
                            priceId = (int)currentRow.GetCell(0).NumericCellValue;
                        }
                        // if there is no price id, try to get it from the article id and pricelevel id
                        if (priceId == 0 || !this.ExistPriceId(priceId))
                        {
                            priceId = this.GetPriceIdFromArticleIdAndPriclevelId(rec.ID, pricelevelId);
                        }

                        // check if the price cell is valid
                        if (this._isPriceValid(currentRow))
                        {
                            // if the price id is 0, insert a new record
                            if (priceId == 0)
                            {
                                this.InsertPrice(currentRow, pricelevelId);
                            }
                            else
                            {
                                this.UpdatePrice(currentRow, priceId);
                            }
                        }
                        else
                        {
                            // if the cell is empty try to delete the price if it exist
                            if (priceId != 0)
                                this.DeletePrice(currentRow, priceId);
                        }
                    }
                }
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
        }

        /// <summary>
        /// Accepts column 14 only when it holds a string or numeric value that parses as a double
        /// in the current culture. double.Parse in UpdatePrice and InsertPrice uses the same
        /// culture, so a value accepted here also parses there; under a comma-decimal culture, for
        /// example, the string 12,5 passes. Blank, boolean, formula and error cells fall to the
        /// default case and count as no price.
        /// </summary>
        private bool _isPriceValid(IRow row)
        {
            string methodName = "_isPriceValid";
            ICell cell = row.GetCell(14);
            if (cell.IsNullOrDbNull())
                return false;

            string strVal = string.Empty;
            switch (cell.CellType)
            {
                case CellType.Unknown:
                case CellType.String:
                    strVal = cell.StringCellValue;
                    break;
                case CellType.Numeric:
                    double num = cell.NumericCellValue;
                    strVal = num.ToString();
                    break;
                default:
                    Trace.TrcFull(methodName, "Invalid cell type");
                    return false;
            }

            if (string.IsNullOrEmpty(strVal))
                return false;

            if (!double.TryParse(strVal, out double dbl))
                return false;

            return true;
        }

        /// <summary>
        /// Returns the ID of a price for this article and pricelevel, or 0 when the scalar is null
        /// or DBNull.
        /// </summary>
        private int GetPriceIdFromArticleIdAndPriclevelId(int articleId, int pricelevelId)
        {
            string strSql = string.Format("SELECT id FROM prices WHERE article_id = {0} AND pricelevel_id = {1}", articleId, pricelevelId);
            object res = _dbAccess.ExecuteScalar(_dbAlias, strSql);
            if (!res.IsNullOrDbNull())
            {
                return SafeConvert.ToInt32(res);
            }
            return 0;
        }

        /// <summary>
        /// True only when the count is exactly 1; a null or DBNull scalar counts as absent.
        /// </summary>
        private bool ExistPriceId(int priceId)
        {
            string strSql = string.Format("SELECT COUNT(id) FROM prices WHERE id = {0}", priceId);
            object res = _dbAccess.ExecuteScalar(_dbAlias, strSql);
            if (!res.IsNullOrDbNull())
            {
                return SafeConvert.ToInt32(res) == 1;
            }
            return false;
        }

        /// <summary>
        /// Deletes one price row and records the outcome in column 15: CANCELLATO when exactly one
        /// row was removed, and NEGATIVO otherwise, including when ExecuteSql throws and the
        /// exception is only traced. Columns 1 and 2 have to hold a numeric code and a text
        /// description, since both are read for the event.
        /// </summary>
        private void DeletePrice(IRow row, int priceId)
        {
            string methodName = "DeletePrice";
            Trace.TrcStartMethod(methodName);
            try
            {
                string strSql = "DELETE FROM prices WHERE id = {0}";

                double articleCode = row.GetCell(1).NumericCellValue;
                string articleDescription = row.GetCell(2).StringCellValue;
                int val = 0;
                try
                {
                    string sql = string.Format(strSql, priceId);

                    val = _dbAccess.ExecuteSql(_dbAlias, sql);
                }
                catch (Exception ex)
                {
                    Trace.TrcException(methodName, ex);
                }

                ICell cell = row.GetCell(15) ?? row.CreateCell(15, CellType.String);
                if (cell != null)
                {
                    cell.SetCellValue(val == 1 ? "CANCELLATO" : "NEGATIVO");
                }

                OnUpdatedArticlePrice?.Invoke(articleCode.ToString(), articleDescription, val == 1);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
        }

        /// <summary>
        /// The price is read from a numeric cell or parsed from a string cell, as _isPriceValid
        /// accepts it. The SQL number is formatted invariantly:
        /// 12.5 becomes "12.5" rather than "12,5", which keeps the decimal separator from breaking
        /// the statement.
        /// </summary>
        private void UpdatePrice(IRow row, int priceId)
        {
            string methodName = "UploadPrices";
            Trace.TrcStartMethod(methodName);
            try
            {
                string strSql = "UPDATE prices SET price = {0} WHERE id = {1}";

                double priceToUpdate = row.GetCell(14).CellType == CellType.Numeric ? row.GetCell(14).NumericCellValue : double.Parse(row.GetCell(14).StringCellValue);
                double articleCode = row.GetCell(1).NumericCellValue;
                // A missing description cell is reported to the event as <unknown> rather than
                // making the read throw.
                string articleDescription = row.GetCell(2).IsNullOrDbNull() ? "<unknown>" : row.GetCell(2).StringCellValue;
                int val = 0;
                try
                {
                    string sql = string.Format(CultureInfo.InvariantCulture, strSql, priceToUpdate, priceId);

                    val = _dbAccess.ExecuteSql(_dbAlias, sql);
                }
                catch (Exception ex)
                {
                    Trace.TrcException(methodName, ex);
                }

                // POSITIVO is written when the UPDATE changed exactly one row, and NEGATIVO
                // otherwise, including after a traced exception.
                ICell cell = row.GetCell(15) ?? row.CreateCell(15, CellType.String);
                if (cell != null)
                {
                    cell.SetCellValue(val == 1 ? "POSITIVO" : "NEGATIVO");
                }

                OnUpdatedArticlePrice?.Invoke(articleCode.ToString(), articleDescription, val == 1);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
        }

        /// <summary>
        /// Inserts a price for the article in column 1 under the given pricelevel and writes the
        /// new price ID into column 0. The _IMPORT copy therefore carries that ID, and importing
        /// the copy again updates this row instead of inserting another. The article is looked up
        /// again here, and when it is not found nothing is written and no event fires. A failed
        /// insert is traced and reported as NEGATIVO in column 15 and as false in the event. The
        /// event's description comes from the article record, not from the sheet.
        /// </summary>
        private void InsertPrice(IRow row, int pricelevelId)
        {
            string methodName = "UploadPrices";
            Trace.TrcStartMethod(methodName);
            try
            {
                double newPrice = row.GetCell(14).CellType == CellType.Numeric ? row.GetCell(14).NumericCellValue : double.Parse(row.GetCell(14).StringCellValue);
                int articleCode = (int)row.GetCell(1).NumericCellValue;
                DbDataRecord rec = _dbAccess.SelectRecord(_dbAlias, string.Format("SELECT * FROM articles WHERE code = {0}", SqlHelper.Quote(articleCode.ToString())));
                if (rec != null)
                {
                    bool val = true;
                    string articleDescription = SafeConvert.ToString(rec["description"]);
                    try
                    {
                        DbDataRecord newPricelevel = new DbDataRecord("prices");
                        newPricelevel["article_id"] = rec.ID;
                        newPricelevel["pricelevel_id"] = pricelevelId;
                        newPricelevel["price"] = newPrice;

                        _dbAccess.InsertRecord(_dbAlias, 0, "Plugin.PricelevelDeployer.Admin", ref newPricelevel, true);
                        if (row.GetCell(0) == null)
                            row.CreateCell(0);
                        row.GetCell(0).SetCellValue(newPricelevel.ID);
                    }
                    catch (Exception ex)
                    {
                        val = false;
                        Trace.TrcException(methodName, ex);
                    }
                    ICell cell = row.GetCell(15) ?? row.CreateCell(15, CellType.String);
                    if (cell != null)
                    {
                        cell.SetCellValue(val ? "POSITIVO" : "NEGATIVO");
                    }

                    OnUpdatedArticlePrice?.Invoke(articleCode.ToString(), articleDescription, val);
                }
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
        }

        #endregion

        #region Delegates
        /// <summary>
        /// Progress callbacks: the row count before the articles loop, then one call per article
        /// price or shop schedule handled, each with its updated flag.
        /// </summary>
        public delegate void InitializeArticlesProcess(int itemCount);
        public delegate void UpdatedArticlePrice(string articleCode, string articleDescription, bool updated);
        public delegate void UpdatedShopScheduling(string shopCode, string shopDescription, bool updated);
        #endregion

        #region Events
        /// <summary>
        /// Raised once per UploadPrices call. OnUpdatedArticlePrice is then raised per insert,
        /// update or delete, and OnUpdatedShopScheduling per shop row processed. Each is invoked
        /// with ?., so none needs a subscriber.
        /// </summary>
        public event InitializeArticlesProcess OnInitializeArticlesProcess;
        public event UpdatedArticlePrice OnUpdatedArticlePrice;
        public event UpdatedShopScheduling OnUpdatedShopScheduling;
        #endregion
    }
}
