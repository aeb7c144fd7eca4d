/*
 * Lets a till operator deactivate vouchers by moving their expiration date to yesterday.
 * RunDisableVouchers reads a barcode prefix from the alphanumeric keypad. SelectVouchers queries
 * the central database for vouchers that are currently valid and still hold value, and shows them
 * in a multi-select list through ShowChoice. After the operator confirms, DisableOneVoucher writes
 * one update per chosen row and reports whether it ran, was queued or failed. The counts are then
 * shown as a summary. The BL field is assigned at the start of each RunDisableVouchers call, and
 * both helpers read it, so they can only run inside that call.
 */
using System;
using System.Data;
using System.Collections.Generic;
using QUAVORIX.Debug;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Controls;

namespace Plugin.VoucherManager.FrontEnd
{
    class DisableVouchers
    {
        /// <summary>
        /// Set by RunDisableVouchers before SelectVouchers or DisableOneVoucher are called; both
        /// dereference it.
        /// </summary>
        private BLogic BL;

        public void RunDisableVouchers(BLogic bl)
        {
            BL = bl;

            // Listing the vouchers needs a central-database query, so the whole flow is refused
            // while offline.
            if (BL.DB.Online)
            {
                try
                {
                    KeypadResult kr;
                    KeypadParameters kp = new KeypadParameters("Voucher barcode", 40);
                    if (BL.AlphaKeypad(kp, out kr))
                    {
                        // An empty or null entry makes SelectVouchers drop the barcode filter, so
                        // every currently valid voucher is listed.
                        string sqlBarcodeFilter = kr.StringValue;
                        DataRow[] rows = SelectVouchers(sqlBarcodeFilter);
                        // The confirmation is only asked when at least one row was chosen;
                        // SelectVouchers returns null when the list closes with no selection.
                        if (rows != null && rows.Length > 0 &&
                                            BL.MsgQuestion(Trl.T("Selected {0} vouchers; press YES to deactivate them", rows.Length), 15))
                        {
                            int updatedCnt = 0;
                            int serializedCnt = 0;
                            int errorCnt = 0;
                            foreach (DataRow row in rows)
                            {
                                // DisableOneVoucher catches its own exceptions, so every chosen
                                // row is counted in exactly one of the three totals and one
                                // failure does not stop the rest.
                                switch (this.DisableOneVoucher(row))
                                {
                                    case DisableResult.Updated: updatedCnt++; break;
                                    case DisableResult.Serialized: serializedCnt++; break;
                                    case DisableResult.Error: errorCnt++; break;
                                }
                            }

                            // Only non-zero totals are added; e.g. 3 updated, 0 serialized and 1
                            // error give "Vouchers updated: 3\nErrors: 1\n". At least one row was
                            // processed, so the message is never empty.
                            string messages = "";
                            messages += updatedCnt > 0 ? string.Format(Trl.T("Vouchers updated: {0}\n"), updatedCnt) : "";
                            messages += serializedCnt > 0 ? string.Format(Trl.T("Vouchers serialized: {0}\n"), serializedCnt) : "";
                            messages += errorCnt > 0 ? string.Format(Trl.T("Errors: {0}\n"), errorCnt) : "";

                            BL.MsgInfo(messages, int.MaxValue);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Covers failures in the keypad, the selection query, the choice dialog and
                    // the summary message; per-voucher update failures are handled in
                    // DisableOneVoucher instead.
                    Trace.LogException(ex, "Error during DisableVouchers() execution", false);
                }
            }
            else
                BL.MsgWarning(Trl.T("Cannot disable vouchers when the till is offline"), int.MaxValue);
        }

        /// <summary>
        /// Builds the query for vouchers valid right now, lets the operator pick some in a
        /// multi-select list, and returns the picked DataRows, or null when nothing was picked.
        /// </summary>
        private DataRow[] SelectVouchers(string sqlBarcodeFilter = null)
        {
            DataRow[] rows = null;

            DateTime tdy = DateTime.Now;
            // Only a trailing % is appended, so this is a prefix match; e.g. input 12AB becomes
            // the quoted pattern 12AB%. A % or _ typed by the operator also acts as a LIKE
            // wildcard.
            string sql = string.IsNullOrEmpty(sqlBarcodeFilter) ? "" : 
                                string.Format(" and barcode like {0} ", SqlHelper.Quote(sqlBarcodeFilter + "%"));

            // {0} is today at midnight and {1} is the current time. A voucher expiring today is
            // still listed, and one whose issue_date is later than now is left out.
            sql = string.Format(@"
          select barcode, issue_date, expiration_date, current_value 
          from trans_voucherman_vouchers 
          where expiration_date >= {0}
            and issue_date <= {1}
            and current_value > 0
            {2}", SqlHelper.TO_DATE(tdy.Date), SqlHelper.TO_DATE(tdy), sql);

            DataTable dt = BL.DB.CentralDbSelectDataTable(sql);

            // The widths 55/25/20 add up to the full 100 percent, and only the expiration date
            // gets a date format.
            object[] choosen = ShowChoice(Trl.T("Disable vouchers"), dt,
                                    new string[] { "barcode", "expiration_date", "current_value" },
                                    new string[] { Trl.T("Barcode"), Trl.T("Date exp."), Trl.T("Value") },
                                    new int[] { 55, 25, 20 }, new string[] { null, "dd.MM.yyyy", null }, true);

            if (choosen != null && choosen.Length > 0)
            {
                // ShowChoice hands back the row IDs as object[]. Array.Copy downcasts each element
                // into the DataRow[], and it would throw InvalidCastException for an element that
                // is not a DataRow.
                rows = new DataRow[choosen.Length];
                Array.Copy(choosen, rows, choosen.Length);
            }

            return rows;
        }

        /// <summary>
        /// Expires one voucher by setting its expiration_date to yesterday. This puts it outside
        /// the "expiration_date &gt;= today" window that SelectVouchers uses. The row is matched on
        /// barcode, issue_date and current_value. If the value changed after the list was loaded,
        /// the update matches no row, but the result is still classified from the connection state
        /// alone.
        /// </summary>
        private DisableResult DisableOneVoucher(DataRow row)
        {
            try
            {
                string sql = @"
                        update trans_voucherman_vouchers
                        set expiration_date = {0}
                        where barcode = {1}
                          and issue_date = {2}
                          and current_value = {3}";

                // Run on the 10th of a month, the new expiration date is the 9th.
                sql = string.Format(sql, SqlHelper.TO_DATE(DateTime.Today.Date.AddDays(-1)),
                        SqlHelper.ToCharNull(row["barcode"]),
                        SqlHelper.ToCharNull(row["issue_date"]),
                        SqlHelper.ToCharNull(row["current_value"]));

                // The update is sent as a pre-statement of a DbComplexRecord rather than run
                // directly. The connection state checked right after the call decides whether it
                // is reported as Updated or Serialized.
                DbComplexRecord dr = new DbComplexRecord();
                dr.PreStatements.Add(sql);
                BL.DB.InsertComplexRecord(dr);

                // When database is offline, the command is serialized, and will be executed when online
                if (BL.DB.Online)
                {
                    Trace.Trc("Updated barcode: {0}", row["barcode"]);
                    return DisableVouchers.DisableResult.Updated;
                }
                else
                {
                    Trace.Trc("Serialized barcode: {0}; it will be transmitted async. to server when online", row["barcode"]);
                    return DisableVouchers.DisableResult.Serialized;
                }
            }catch(Exception ex)
            {
                Trace.LogException(ex, "Error while updating trans_voucherman_vouchers", false);
                return DisableVouchers.DisableResult.Error;
            }
        }

        /// <summary>
        /// Builds a ChoiceListParameters list from a DataTable and returns the IDs the operator
        /// selected, or null if none. The header line gets a null ID, and each data line gets its
        /// DataRow. This keeps IDs in step with CellLines, one entry per line. Passing a font keeps
        /// its ownership with the caller; otherwise a 14-point Arial font is created here and
        /// disposed after the dialog.
        /// </summary>
        private static object[] ShowChoice(string title, DataTable table, string[] rownames,
                                    string[] columnHeaders = null, int[] percentColumnWidths = null,
                                    string[] columnFormats = null, bool multiselect = true, Font listFont = null, bool isPrintable = false)
        {
            object[] selectedIDs = null;
            // Remembers whether the font is created here, so that only that font is disposed at
            // the end.
            bool ownsFont = listFont == null;
            if (listFont == null)
                listFont = new Font("Arial", 14, FontStyle.Regular);

            ChoiceListParameters parameters = new ChoiceListParameters(title);
            parameters.CellLines = new List<ChoiceListLine>();
            parameters.ListFont = listFont;
            parameters.Printable = isPrintable;
            parameters.MultiSelect = multiselect;

            // Without explicit widths, 100 is split evenly and the remainder goes to the last
            // column; e.g. 3 columns give 33, 33, 34. An empty rownames array makes the division
            // throw DivideByZeroException.
            if (percentColumnWidths == null)
            {
                int totalWidth = 100;
                int singleWidth = totalWidth / rownames.Length;

                percentColumnWidths = new int[rownames.Length];

                for (int i = 0; i < (rownames.Length - 1); i++)
                {
                    percentColumnWidths[i] = singleWidth;
                    totalWidth -= singleWidth;
                }
                percentColumnWidths[rownames.Length - 1] = totalWidth;
            }

            // The checks run after the defaults are filled in, so a mismatch only throws for
            // arrays the caller supplied.
            if (rownames.Length != percentColumnWidths.Length)
                throw new ArgumentException("'rownames' and 'percentColumnWidths' arrays must have the same length");

            if (columnHeaders != null)
            {
                if (rownames.Length != columnHeaders.Length)
                    throw new ArgumentException("'rownames' and 'columnHeaders' arrays must have the same length");

                ChoiceListLine headerLine = new ChoiceListLine(null);
                for (int i = 0; i < columnHeaders.Length; i++)
                    headerLine.AddCell(percentColumnWidths[i], columnHeaders[i]);
                parameters.CellLines.Add(headerLine);
                parameters.IDs.Add(null);
            }

            // Null formats become "{0}", and others are wrapped as composite format strings; e.g.
            // "dd.MM.yyyy" becomes "{0:dd.MM.yyyy}". The caller's array is rewritten in place.
            if (columnFormats == null)
                columnFormats = new string[rownames.Length];

            if (rownames.Length != columnFormats.Length)
                throw new ArgumentException("'rownames' and 'columnFormats' arrays must have the same length");

            for (int i = 0; i < columnFormats.Length; i++)
                if (columnFormats[i] == null)
                    columnFormats[i] = "{0}";
                else
                    columnFormats[i] = "{0:" + columnFormats[i] + "}";

            foreach (DataRow row in table.Rows)
            {
                ChoiceListLine line = new ChoiceListLine(row, true);
                line.Cells = new List<ChoiceListLineCell>();
                for (int i = 0; i < rownames.Length; i++)
                {
                    // Database nulls come back from a DataRow as DBNull.Value rather than null,
                    // and string.Format renders DBNull as an empty string.
                    string sCell = row[rownames[i]] == null ? "" : string.Format(columnFormats[i], row[rownames[i]]);
                    line.AddCell(percentColumnWidths[i], sCell);
                }
                parameters.CellLines.Add(line);
                parameters.IDs.Add(row);
            }

            // The form is disposed by the using block, and the selected IDs are read before that
            // happens; selectedIDs stays null if nothing was selected.
            using (ChoiceListForm choiceFrm = new ChoiceListForm())
            {
                choiceFrm.SetupForm(parameters);
                choiceFrm.ShowDialog();

                if (choiceFrm.SelectedCount > 0)
                {
                    selectedIDs = choiceFrm.GetSelectedIDs();
                }
            }
            if (ownsFont)
                listFont.Dispose();

            return selectedIDs;
        }

        /// <summary>
        /// The outcome of one voucher update, used by RunDisableVouchers to build its summary.
        /// </summary>
        public enum DisableResult
        {
            Updated,
            Serialized,
            Error
        }
    }
}
