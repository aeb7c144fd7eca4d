/*
 * Finds a voucher in the central database and shows its details, together with the payments and
 * discounts that used it, with optional printing through a template. RunSearchVouchers keeps the
 * settings and reads a typed or scanned barcode. It turns that barcode into a WHERE fragment for
 * SelectVoucher, which lets the operator pick one matching row. ShowVoucher loads the full record
 * and its uses into the voucherDetail field. It then opens a ChoiceListForm2 whose 16 header
 * labels show the voucher's fields. PrintOut serializes that same voucherDetail to XML and prints
 * it through the stored template, so it depends on ShowVoucher having filled the field first.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Debug;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace Plugin.VoucherManager.FrontEnd
{
    class SearchVouchers
    {
        private BLogic BL;
        private VoucherManagerPlugin VMP;
        /// <summary>
        /// Printing is offered only when this is greater than 0; PrintOut also uses it as the
        /// printout_templates ID.
        /// </summary>
        private int printout_template_id;
        /// <summary>
        /// 0 opens the numeric keypad and 1 the alphanumeric one. Any other value leaves keypadOk
        /// false, so nothing is searched.
        /// </summary>
        private int pad_type;
        /// <summary>
        /// Filled by ShowVoucher and read by PrintOut; all its fields are already formatted
        /// strings.
        /// </summary>
        private VoucherDetail voucherDetail;


        /// <summary>
        /// One use of a voucher, taken from either trans_payments or trans_discounts. ShowVoucher
        /// passes the transaction's bookkeeping date as the first constructor argument, so
        /// voucher_issue_date holds that date.
        /// </summary>
        public class VoucherTransaction
        {
            public DateTime voucher_issue_date;
            public string shop_description;
            public int trans_num;
            public decimal amount;
            public VoucherTransaction(DateTime _voucher_issue_date, string _shop_description, int _trans_num, decimal _amount)
            {
                voucher_issue_date = _voucher_issue_date;
                shop_description = _shop_description;
                trans_num = _trans_num;
                amount = _amount;
            }

            /// <summary>
            /// Orders by trans_num only; e.g. 7 against 12 gives -1, and equal numbers give 0. The
            /// class does not implement IComparable, so the sort calls this method through a
            /// delegate.
            /// </summary>
            public int CompareTo(VoucherTransaction vd2)
            {
                int result = 0;
                if (this.trans_num > vd2.trans_num)
                    result = 1;
                if (this.trans_num < vd2.trans_num)
                    result = -1;
                return result;
            }
        }
        /// <summary>
        /// Stores the caller's settings in fields, which later steps and PrintOut read. It then
        /// turns the keypad result into a WHERE fragment and shows the chosen voucher.
        /// </summary>
        public void RunSearchVouchers(BLogic bl, VoucherManagerPlugin _VMP, int _printout_template_id, int _pad_type)
        {
            BL = bl;
            VMP = _VMP;
            printout_template_id = _printout_template_id;
            pad_type = _pad_type;

            if (BL.DB.Online)
            {
                try
                {
                    KeypadResult kr = null;
                    KeypadParameters kp = new KeypadParameters("Voucher barcode", 40);
                    // Registers BarcodeInfo so that the keypad can end with such an object in
                    // kr.ObjectValue, which is then checked below.
                    kp.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));

                    bool keypadOk = false;

                    if (pad_type == 0)
                        keypadOk =  BL.NumericKeypad(kp, out kr);
                    if (pad_type == 1)
                        keypadOk = BL.AlphaKeypad(kp, out kr);

                    if (keypadOk)
                    {
                        // Three outcomes. A scanned BarcodeInfo gives an exact match. Typed text
                        // gives a contains match; e.g. AB becomes like '%AB%' after quoting.
                        // Anything else keeps " is null", which matches only rows whose barcode is
                        // NULL.
                        string whereBarcode = " is null";
                        if (kr.ObjectValue is BarcodeInfo)
                        {
                            BarcodeInfo barcodeinfo = (BarcodeInfo)kr.ObjectValue;
                            whereBarcode = string.Format("={0}", SqlHelper.Quote(barcodeinfo.Barcode));
                        }
                        if (kr.ObjectValue == null && kr.StringValue != null)
                            whereBarcode = string.Format(" like {0}", SqlHelper.Quote("%" + kr.StringValue + "%"));

                        DataRow row = this.SelectVoucher(whereBarcode);
                        if (row != null)
                            this.ShowVoucher(row);
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Error during search vouchers execution", false);
                }
            }
            else
                BL.MsgWarning(Trl.T("Cannot search vouchers when the till is offline"), int.MaxValue);
        }

        /// <summary>
        /// Lists vouchers matching the given fragment, ordered by issue date and then barcode.
        /// Unlike the disable flow, it does not filter on validity, so expired or spent vouchers
        /// are found too. Returns the chosen row, or null after a warning when nothing matches.
        /// </summary>
        private DataRow SelectVoucher(string sqlBarcodeFilter)
        {
            string sql = string.Format("SELECT tvv.barcode barcode\n");
            sql += string.Format(", tvv.issue_date issue_date\n");
            sql += string.Format(", tvv.expiration_date expiration_date\n");
            sql += string.Format(", tvv.current_value current_value\n");
            sql += string.Format(" FROM trans_voucherman_vouchers tvv\n");
            sql += string.Format(" WHERE (tvv.barcode{0})\n", sqlBarcodeFilter);
            sql += string.Format(" ORDER BY tvv.issue_date, tvv.barcode\n");

            DataTable dt = this.BL.DB.CentralDbSelectDataTable(sql);

            if (dt != null && dt.Rows.Count == 0)
            {
                this.BL.MsgWarning(Trl.T("No vouchers found"), int.MaxValue);
                return null;
            }
            // ShowChoice returns a single row directly without opening a dialog. For several rows
            // it returns only the first selected ID, even though multiselect is true.
            object row = ShowChoice(Trl.T("Choose voucher"), dt,
                                    new string[] { "barcode", "expiration_date", "current_value" },
                                    new string[] { Trl.T("Barcode"), Trl.T("Date exp."), Trl.T("Value") },
                                    new int[] { 55, 25, 20 }, new string[] { null, "dd.MM.yyyy", null }, true);

            if (row != null)
            {
                return (DataRow)row;
            }

            return null;
        }

        /// <summary>
        /// Reloads the chosen voucher with its description and issuing shop, and collects its uses
        /// from payments and discounts sorted by transaction number. It fills voucherDetail, then
        /// shows everything in a ChoiceListForm2. Returns without showing anything while offline.
        /// </summary>
        private void ShowVoucher(DataRow row)
        {
            if (!this.BL.DB.Online)
            {
                return;
            }
            // barcode, issue_date and current_value together identify the row, matching the
            // columns SelectVoucher returned.
            string sqlBarcode = SqlHelper.ToCharNull(row["barcode"]);
            string sqlIssueDate = SqlHelper.ToCharNull(row["issue_date"]);
            string sqlCurrentValue = SqlHelper.ToCharNull(row["current_value"]);

            string sql = string.Format("SELECT tvv.barcode barcode\n");
            sql += string.Format(", COALESCE(vv.description, '') description\n");
            // Produces "code description"; e.g. shop code 12 named Main gives "12 Main". A missing
            // shop gives "0 " because of the COALESCE defaults.
            sql += string.Format(", CAST(COALESCE(s.code, 0) AS VARCHAR(30))||' '||COALESCE(s.description, '') shop_description\n");
            sql += string.Format(", tvv.issue_date issue_date\n");
            sql += string.Format(", tvv.expiration_date expiration_date\n");
            sql += string.Format(", tvv.usage_date usage_date\n");
            sql += string.Format(", tvv.issue_value issue_value\n");
            sql += string.Format(", tvv.current_value current_value\n");
            sql += string.Format(" FROM trans_voucherman_vouchers tvv\n");
            sql += string.Format(" LEFT JOIN voucherman_vouchers vv ON (tvv.voucherman_voucher_id = vv.id)\n");
            sql += string.Format(" LEFT JOIN transactions t ON (tvv.transaction_id = t.id)\n");
            sql += string.Format(" LEFT JOIN shops s ON (t.shop_id = s.id)\n");
            sql += string.Format(" WHERE (tvv.barcode = {0})\n", sqlBarcode);
            sql += string.Format(" AND (tvv.issue_date = {0})\n", sqlIssueDate);
            sql += string.Format(" AND (tvv.current_value = {0})\n", sqlCurrentValue);

            DataTable dt = this.BL.DB.CentralDbSelectDataTable(sql);

            // Every field starts as an empty string and Transactions as an empty array. If the
            // reload finds no row, the dialog and the XML printout still have a value for each
            // field.
            this.voucherDetail = new VoucherDetail();
            voucherDetail.barcode = "";
            voucherDetail.description = "";
            voucherDetail.issue_date = "";
            voucherDetail.expiration_date = "";
            voucherDetail.usage_date = "";
            voucherDetail.issue_value = "";
            voucherDetail.current_value = "";
            voucherDetail.shop_description = "";
            voucherDetail.Transactions = new VoucherDetail.Transaction[0];

            // Only the first returned row is used; any further rows are ignored.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                string barcode = SafeConvert.ToString(dr["barcode"]);
                string description = SafeConvert.ToString(dr["description"]);
                DateTime issue_date = SafeConvert.ToDate(dr["issue_date"]);
                DateTime expiration_date = SafeConvert.ToDate(dr["expiration_date"]);
                DateTime usage_date = SafeConvert.ToDate(dr["usage_date"]);
                decimal issue_value = SafeConvert.ToDecimal(dr["issue_value"]);
                decimal current_value = SafeConvert.ToDecimal(dr["current_value"]);
                string shop_description = SafeConvert.ToString(dr["shop_description"]);
                voucherDetail.barcode = barcode;
                voucherDetail.description = description;
                // A date equal to DateTime.MinValue is shown as "/" instead of a formatted date.
                voucherDetail.issue_date = issue_date == DateTime.MinValue ? "/" : string.Format("{0:dd.MM.yyyy}", issue_date);
                voucherDetail.expiration_date = expiration_date == DateTime.MinValue ? "/" : string.Format("{0:dd.MM.yyyy}", expiration_date);
                voucherDetail.usage_date = usage_date == DateTime.MinValue ? "/" : string.Format("{0:dd.MM.yyyy}", usage_date);
                // "N" formats with group separators and the current culture's decimal digits; e.g.
                // 1234.5 shows as 1,234.50 under en-US.
                voucherDetail.issue_value = string.Format("{0:N}", issue_value);
                voucherDetail.current_value = string.Format("{0:N}", current_value);
                voucherDetail.shop_description = shop_description;
            }

            // Sixteen strings alternating caption and value. Index i becomes the text of
            // lblMessages[i] in ChoiceListForm2, so the order here must match the label layout
            // there.
            string[] rows = new string[] {
                Trl.T("Barcode"), voucherDetail.barcode,
                Trl.T("Description"), voucherDetail.description,
                Trl.T("Issue date"), voucherDetail.issue_date,
                Trl.T("Exp. date"), voucherDetail.expiration_date,
                Trl.T("Usage date"), voucherDetail.usage_date,
                Trl.T("Issue value"), voucherDetail.issue_value,
                Trl.T("Current val."), voucherDetail.current_value,
                Trl.T("Shop"), voucherDetail.shop_description };

            Font listFont = new Font("Arial", 14, FontStyle.Regular);

            ChoiceListParameters parameters = new ChoiceListParameters(Trl.T("Voucher"));
            parameters.CellLines = new List<ChoiceListLine>();
            parameters.ListFont = listFont;
            // Printing is offered only when a template ID was configured.
            parameters.Printable = this.printout_template_id > 0;
            parameters.MultiSelect = false;

            // The shop column takes the rest of 100: 100 - (20 + 20 + 15) = 45.
            int[] percentColumnWidths = { 20, 0, 20, 15 };
            percentColumnWidths[1] = 100 - (percentColumnWidths[0] + percentColumnWidths[2] + percentColumnWidths[3]);

            ChoiceListLine headerLine = new ChoiceListLine(null);
            headerLine.AddCell(percentColumnWidths[0], Trl.T("Date"));
            headerLine.AddCell(percentColumnWidths[1], Trl.T("Shop"));
            headerLine.AddCell(percentColumnWidths[2], Trl.T("Transaction"));
            headerLine.AddCell(percentColumnWidths[3], Trl.T("Amount"));
            parameters.CellLines.Add(headerLine);
            parameters.IDs.Add(null);

            List<VoucherTransaction> vtl = new List<VoucherTransaction>();

            // Pass 0 reads trans_payments and pass 1 reads trans_discounts, with the same column
            // list. Uses are matched on the voucher barcode only, not on its issue date.
            for (int i = 0; i < 2; i++)
            {
                sql = string.Format("SELECT tr.voucher_issue_date voucher_issue_date\n");
                sql += string.Format(", CAST(COALESCE(s.code, 0) AS VARCHAR(30))||' '||COALESCE(s.description, '') shop_description\n");
                sql += string.Format(", t.trans_num trans_num\n");
                sql += string.Format(", tr.amount amount\n");
                sql += string.Format(", t.bookkeeping_date bookkeeping_date\n");
                if (i == 0)
                {
                    sql += string.Format(" FROM trans_payments tr\n");
                }
                if (i == 1)
                {
                    sql += string.Format(" FROM trans_discounts tr\n");
                }
                sql += string.Format(" LEFT JOIN transactions t ON (tr.transaction_id = t.id)\n");
                sql += string.Format(" LEFT JOIN shops s ON (t.shop_id = s.id)\n");
                sql += string.Format(" WHERE (tr.voucher_barcode = {0})\n", sqlBarcode);

                DataTable usesTable = this.BL.DB.CentralDbSelectDataTable(sql);
                foreach (DataRow d in usesTable.Rows)
                {
                    DateTime bookkeeping_date = SafeConvert.ToDate(d["bookkeeping_date"]);
                    string shop_description = SafeConvert.ToString(d["shop_description"]);
                    int trans_num = SafeConvert.ToInt32(d["trans_num"]);
                    decimal amount = SafeConvert.ToDecimal(d["amount"]);
                    // Discount amounts are negated; e.g. a discount of 5.00 is listed as -5.00.
                    if (i == 1)
                        amount = -amount;
                    VoucherTransaction vt = new VoucherTransaction(bookkeeping_date, shop_description, trans_num, amount);
                    vtl.Add(vt);
                }
            }

            if (vtl.Count > 0)
            {
                // List.Sort is not stable, so uses with the same trans_num can come out in any
                // order.
                vtl.Sort(delegate(VoucherTransaction vt1, VoucherTransaction vt2) { return vt1.CompareTo(vt2); });

                // A string copy of the sorted uses, kept for the XML printout.
                this.voucherDetail.Transactions = new VoucherDetail.Transaction[vtl.Count];
                for (int i = 0; i < this.voucherDetail.Transactions.Length; i++)
                {
                    this.voucherDetail.Transactions[i] = new VoucherDetail.Transaction();
                    this.voucherDetail.Transactions[i].voucher_issue_date = vtl[i].voucher_issue_date == DateTime.MinValue ? "/" : string.Format("{0:dd.MM.yyyy}", vtl[i].voucher_issue_date);
                    this.voucherDetail.Transactions[i].shop_description = vtl[i].shop_description;
                    this.voucherDetail.Transactions[i].trans_num = string.Format("{0}", vtl[i].trans_num);
                    this.voucherDetail.Transactions[i].amount = string.Format("{0:N}", vtl[i].amount);
                }

                foreach (VoucherTransaction vd in vtl)
                {
                    ChoiceListLine line = new ChoiceListLine(null, true);
                    // DateTime.MinValue, meaning no bookkeeping date was read, is shown as "/".
                    if (vd.voucher_issue_date > DateTime.MinValue)
                        line.AddCell(percentColumnWidths[0], string.Format("{0:dd.MM.yyyy}", vd.voucher_issue_date));
                    else
                        line.AddCell(percentColumnWidths[0], "/");
                    line.AddCell(percentColumnWidths[1], string.Format("{0}", vd.shop_description));
                    line.AddCell(percentColumnWidths[2], string.Format("{0}", vd.trans_num));
                    line.AddCell(percentColumnWidths[3], string.Format("{0:N}", vd.amount));
                    parameters.CellLines.Add(line);
                }
            }
            else
            {
                // A single full-width "None" line appears when the voucher has no payments or
                // discounts.
                ChoiceListLine line = new ChoiceListLine(null, true);
                line.AddCell(100, Trl.T("None"));
                parameters.CellLines.Add(line);
            }

            parameters.CloseOnClick = true;
            // PrintOut is wired up only when a template is set, matching the Printable flag set
            // earlier.
            if (this.printout_template_id > 0)
                parameters.ListPrintHandler = new EventHandler(PrintOut);

            // The form is built from the 16 caption/value strings; it and the font are both
            // disposed after the dialog closes.
            using (ChoiceListForm choiceFrm = new ChoiceListForm2(rows))
            {
                choiceFrm.SetupForm(parameters);
                choiceFrm.ShowDialog();
            }
            listFont.Dispose();
        }

        /// <summary>
        /// Serializes the current voucherDetail to an XML string, loads the configured printout
        /// template and prints the transformed result. It relies on the field that ShowVoucher
        /// filled. A template whose text is blank prints nothing.
        /// </summary>
        public void PrintOut(object sender, EventArgs e)
        {
            XmlSerializer xsdata = new XmlSerializer(typeof(VoucherDetail));
            StringWriter swdata = new StringWriter();
            XmlWriter xwdata = XmlWriter.Create(swdata);
            xsdata.Serialize(xwdata, this.voucherDetail);
            string xmlData = swdata.ToString();

            DbPrintoutTemplate template = BL.DB.SelectObject<DbPrintoutTemplate>(
                    string.Format("SELECT * FROM printout_templates WHERE ID = {0}", printout_template_id), false);
            {
                if (template.Template.Trim() != "")
                {
                    string bill = BL.TransformXmlData(xmlData, template.Template);
                    Trace.Log(string.Format("Print voucher detail xml: {0}", xmlData));
                    BL.PrintBill(bill, true);
                }
            }
        }

        /// <summary>
        /// Unlike the disable flow's version, this one does not fill in defaults or check array
        /// lengths. percentColumnWidths and columnFormats must therefore be non-null, and as long
        /// as rownames, or a NullReferenceException or IndexOutOfRangeException follows. It returns
        /// one object: null for no rows, the only row without opening a dialog, or else the first
        /// selected ID.
        /// </summary>
        private static object ShowChoice(string title, DataTable table, string[] rownames,
                                    string[] columnHeaders = null, int[] percentColumnWidths = null,
                                    string[] columnFormats = null, bool multiselect = true, Font listFont = null, bool isPrintable = false)
        {
            bool ownsFont = listFont == null;
            if (listFont == null)
                listFont = new Font("Arial", 14, FontStyle.Regular);

            ChoiceListParameters parameters = new ChoiceListParameters(title);
            parameters.CellLines = new List<ChoiceListLine>();
            parameters.ListFont = listFont;
            parameters.Printable = isPrintable;
            parameters.MultiSelect = multiselect;

            if (columnHeaders != null)
            {
                ChoiceListLine headerLine = new ChoiceListLine(null);
                for (int i = 0; i < columnHeaders.Length; i++)
                    headerLine.AddCell(percentColumnWidths[i], columnHeaders[i]);
                parameters.CellLines.Add(headerLine);
                parameters.IDs.Add(null);
            }

            // Formats are rewritten in place as composite strings, e.g. "dd.MM.yyyy" becomes
            // "{0:dd.MM.yyyy}", before the row count is checked.
            for (int i = 0; i < columnFormats.Length; i++)
                if (columnFormats[i] == null)
                    columnFormats[i] = "{0}";
                else
                    columnFormats[i] = "{0:" + columnFormats[i] + "}";

            // These early returns happen after the header line is built but before any data line
            // or dialog is created.
            if (table.Rows.Count == 0)
                return null;

            if (table.Rows.Count == 1)
                return table.Rows[0];

            foreach (DataRow row in table.Rows)
            {
                ChoiceListLine line = new ChoiceListLine(row, true);
                line.Cells = new List<ChoiceListLineCell>();
                for (int i = 0; i < rownames.Length; i++)
                {
                    string sCell = row[rownames[i]] == null ? "" : string.Format(columnFormats[i], row[rownames[i]]);
                    line.AddCell(percentColumnWidths[i], sCell);
                }
                parameters.CellLines.Add(line);
                parameters.IDs.Add(row);
            }

            // The dialog closes on the first click, so at most one pick is expected even with
            // multiselect set.
            parameters.CloseOnClick = true;
            object[] selectedIDs;
            using (ChoiceListForm choiceFrm = new ChoiceListForm())
            {
                choiceFrm.SetupForm(parameters);
                choiceFrm.ShowDialog();
                selectedIDs = choiceFrm.GetSelectedIDs();
            }
            if (ownsFont)
                listFont.Dispose();
            // Only the first selected ID is returned; an empty selection gives null.
            if (selectedIDs.Length > 0)
                return selectedIDs[0];

            return null;
        }
    }

    /// <summary>
    /// A ChoiceListForm with 16 bordered, bold labels placed above its list, used to show a
    /// voucher's captions and values. The list is moved down and shortened by the same amount, so
    /// its bottom edge does not move. The labels are laid out in the constructor and again on
    /// Shown, so their sizes follow the list width at that time.
    /// </summary>
    public class ChoiceListForm2 : ChoiceListForm
    {

        public Label[] lblMessages;

        public void SetLabelLocationSize(Label label, int x, int y, int w, int h)
        {
            label.Location = new Point(x, y);
            label.Size = new Size(w, h);
        }

        public void SetLblMessages()
        {
            // Widths are in twelfths of the list width; e.g. a 600-pixel list gives a unit of 50,
            // so w33 is 150 and w42 is 100. Row 0 has four 3-unit labels. Row 1 has six 2-unit
            // labels and row 2 has four. Row 3 has one 2-unit label and one 6-unit label. Rows
            // start 40 pixels apart (35 high plus a 5 gap), from y = 50.
            int col_width = this.lbList.Width / 12;
            int col_x = 10;
            int row_y = 50;

            int w33 = 3 * col_width;
            int w42 = 2 * col_width;

            int h = 35;
            int interval_y = 5;

            SetLabelLocationSize(lblMessages[0], col_x, row_y + 0 * (h + interval_y), w33, h);
            SetLabelLocationSize(lblMessages[1], col_x + w33, row_y + 0 * (h + interval_y), w33, h);
            SetLabelLocationSize(lblMessages[2], col_x + 2 * w33, row_y + 0 * (h + interval_y), w33, h);
            SetLabelLocationSize(lblMessages[3], col_x + 3 * w33, row_y + 0 * (h + interval_y), w33, h);

            SetLabelLocationSize(lblMessages[4], col_x, row_y + 1 * (h + interval_y), w42, h);
            SetLabelLocationSize(lblMessages[5], col_x + w42, row_y + 1 * (h + interval_y), w42, h);
            SetLabelLocationSize(lblMessages[6], col_x + 2 * w42, row_y + 1 * (h + interval_y), w42, h);
            SetLabelLocationSize(lblMessages[7], col_x + 3 * w42, row_y + 1 * (h + interval_y), w42, h);
            SetLabelLocationSize(lblMessages[8], col_x + 4 * w42, row_y + 1 * (h + interval_y), w42, h);
            SetLabelLocationSize(lblMessages[9], col_x + 5 * w42, row_y + 1 * (h + interval_y), w42, h);

            SetLabelLocationSize(lblMessages[10], col_x, row_y + 2 * (h + interval_y), w42, h);
            SetLabelLocationSize(lblMessages[11], col_x + w42, row_y + 2 * (h + interval_y), w42, h);
            SetLabelLocationSize(lblMessages[12], col_x + 2 * w42, row_y + 2 * (h + interval_y), w42, h);
            SetLabelLocationSize(lblMessages[13], col_x + 3 * w42, row_y + 2 * (h + interval_y), w42, h);

            SetLabelLocationSize(lblMessages[14], col_x, row_y + 3 * (h + interval_y), w42, h);
            SetLabelLocationSize(lblMessages[15], col_x + w42, row_y + 3 * (h + interval_y), 3 * w42, h);
        }

        /// <summary>
        /// txt must hold at least 16 strings, or indexing it throws IndexOutOfRangeException.
        /// </summary>
        public ChoiceListForm2(string[] txt)
        {
            lblMessages = new Label[16];

            for (int i = 0; i < lblMessages.Length; i++)
            {
                lblMessages[i] = new Label();
                lblMessages[i].BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                lblMessages[i].Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
                lblMessages[i].Name = "lblMessages" + i;
                lblMessages[i].TabIndex = 1;
                lblMessages[i].TextAlign = ContentAlignment.MiddleCenter;
                lblMessages[i].Text = txt[i];
            }

            // The list moves down and shrinks by the same 155 pixels, making room for the label
            // rows above it.
            int controlsHeight = 155;
            this.lbList.Top += controlsHeight;
            this.lbList.Height -= controlsHeight;

            this.SetLblMessages();

            for (int i = 0; i < lblMessages.Length; i++)
            {
                Controls.Add(lblMessages[i]);
            }
            // The layout is repeated once the form is shown, because lbList.Width can differ from
            // its value during construction.
            this.Shown += new EventHandler(ChoiceListForm2_Shown);
        }

        void ChoiceListForm2_Shown(object sender, EventArgs e)
        {
            this.SetLblMessages();
        }
    }

    /// <summary>
    /// Holds one voucher and its uses as preformatted strings. XmlSerializer writes its public
    /// fields as XML elements, and that XML is the input for the printout template.
    /// </summary>
    [Serializable]
    public class VoucherDetail
    {
        /// <summary>
        /// One use of the voucher. Its voucher_issue_date holds the formatted bookkeeping date
        /// taken from VoucherTransaction.
        /// </summary>
        [Serializable]
        public class Transaction
        {
            public string voucher_issue_date;
            public string shop_description;
            public string trans_num;
            public string amount;
        }

        public string barcode;
        public string description;
        public string issue_date;
        public string expiration_date;
        public string usage_date;
        public string issue_value;
        public string current_value;
        public string shop_description;
        public Transaction[] Transactions;
    }
}
