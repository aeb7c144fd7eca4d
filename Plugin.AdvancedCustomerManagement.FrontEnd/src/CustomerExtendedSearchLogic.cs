/*
 * Runs an extended customer search dialog. It gathers field values from the form, builds SQL
 * filters, and queries customers. When card processing is online it queries the central database;
 * otherwise it queries the local one, optionally unioned with customers_no_card. Results are
 * narrowed in memory and the operator picks one. btnSearch_Click prompts for one field and may
 * resolve a customer from a badge. btnOk_Click checks mandatory fields, searches, post-filters,
 * and then shows a message, a confirmation or a choice grid. Column lists for local queries are
 * read from table schemas once and cached in static fields shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QUAVORIX.FrontEnd;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using System.Drawing;
using QUAVORIX.Translation;
using System.Data;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Debug;

namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
    public class CustomerExtendedSearchLogic
    {
        private BLogic BL;
        /// <summary>
        /// Dialog driven by this logic; it supplies the search fields, card info and search mode
        /// flag, and receives the chosen customer, the dialog result and Close.
        /// </summary>
        private ICustomerExtendedSearchForm form;

        /// <summary>
        /// Set from a decoded badge or a keypad search and reset by ClearSelection; btnOk_Click
        /// reports its choice through form.Customer instead.
        /// </summary>
        public DbCustomer SelectedCustomer;
        /// <summary>
        /// Holds the card object that closed the keypad, or null when the value was typed.
        /// </summary>
        public CardInfo SelectedInfo;

        /// <summary>
        /// List walked by ApplyFilterOnCustomer and ClearSelection; it starts empty and is distinct
        /// from form.CustExtSearchFieldList unless a caller assigns the same list.
        /// </summary>
        public List<CustExtSearchField> CustExtSearchFieldList;

        /// <summary>
        /// Lazily built, comma-separated column lists and select expression; being static, they
        /// persist across instances and are never rebuilt once set.
        /// </summary>
        private static string _customerTableFields;
        private static string _customersNoCardTableFields;
        private static string _customersNoCardFieldsSelectExpr;

        #region Constructors

        public CustomerExtendedSearchLogic(ICustomerExtendedSearchForm form, BLogic bl)
        {
            this.form = form;
            BL = bl;
            CustExtSearchFieldList = new List<CustExtSearchField>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Handles a card object arriving at the dialog: if the badge decodes, the customer is
        /// looked up by card number and the dialog closes with OK; otherwise nothing changes and
        /// the dialog stays open.
        /// </summary>
        public void SetFormObjectResult(CardInfo info)
        {
            if (BL.DecodeBadge(info))
            {
                SelectedCustomer = BL.DB.GetCustomerByCardNum(info.CardNum, info.BalanceOnCard);
                form.DialogResult = System.Windows.Forms.DialogResult.OK;
                form.Close();
            }
        }

        /// <summary>
        /// Finds the field row whose search button raised the event by reference comparison, so
        /// only that row is handled and the loop ends at the first match.
        /// </summary>
        public void btnSearch_Click(object sender, EventArgs e)
        {
            string value;
            string description = "";
            foreach (CustExtSearchField item in form.CustExtSearchFieldList)
            {
                if (item.BtnSearch == sender)
                {
                    description = item.Description;
                    value = item.Value;
                    // value is passed by ref so a typed keypad entry replaces it; a cancelled
                    // keypad leaves it unchanged.
                    SelectedCustomer = InputCustomerSearchField(description, ref value);
                    if (SelectedCustomer != null)
                    {
                        // A customer resolved from a badge triggers the same validation, search
                        // and close flow as pressing OK.
                        btnOk_Click(null, null);
                        return;
                    }
                    // Only reached when no customer was found, so the typed text is written back
                    // into the field for a later OK.
                    item.Value = value;
                    return;
                }
            }
        }

        public void btnCancel_Click(object sender, EventArgs e)
        {
            ClearSelection();
            form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            form.Close();
        }

        /// <summary>
        /// Every field is checked without stopping early, so one message appears per missing
        /// mandatory field before the search is refused.
        /// </summary>
        public void btnOk_Click(object sender, EventArgs e)
        {
            bool mandatoryOk = true;
            foreach (CustExtSearchField item in form.CustExtSearchFieldList)
            {
                if (!item.MandatorySearchFilled)
                {
                    mandatoryOk = false;
                    BL.MessageBox.Invoke(new MessageBoxParameters(Trl.T("{0} field is mandatory!", item.Description)));
                }
            }
            if (mandatoryOk)
            {
                // GetCustomersBySearchFields returns null when the online query fails, and
                // PostFilter passes null through; the fallback turns that into the "No customer
                // found" case.
                DbCustomer[] customers = PostFilter(GetCustomersBySearchFields(form.CustExtSearchFieldList)) ?? new DbCustomer[0];

                // Above 200 rows the form gets Retry and stays open, so the operator can narrow
                // the criteria without the dialog closing.
                if (customers.Length > 200)
                {
                    BL.MessageBox.Invoke(new MessageBoxParameters(Trl.T("Too many results, redefine the search")));
                    form.DialogResult = System.Windows.Forms.DialogResult.Retry;
                    return;
                }
                switch (customers.Length)
                {
                    case 0: BL.MessageBox.Invoke(new MessageBoxParameters(Trl.T("No customer found"))); break;
                    case 1:
                        // List rows are reloaded by id to get the full record before confirmation;
                        // if confirmation is declined, form.Customer stays unset but the dialog
                        // still closes with OK below.
                        customers[0] = GetCustomerByID(SafeConvert.ToInt32(customers[0].ID));
                        if (AdvCustomerManagementPlugin.ConfirmCustomerSelection(customers[0]))
                        {
                            form.Customer = customers[0];
                        }
                        break;
                    default:
                        // The choice list is shown again after each declined confirmation. The
                        // loop ends once the form reports a selection or the list returns
                        // something that is not a DbCustomer.
                        ChoiceListParameters plist = PrepareGrid(BL, customers);
                        DbCustomer lCustomer;
                        while (!form.CustomerSelected &&
                            null != (lCustomer = BL.ChoiceList.Invoke(plist) as DbCustomer))
                        {
                            lCustomer = GetCustomerByID(SafeConvert.ToInt32(lCustomer.ID));
                            if (AdvCustomerManagementPlugin.ConfirmCustomerSelection(lCustomer))
                            {
                                form.Customer = lCustomer;
                            }
                        }
                        break;
                }
                form.DialogResult = System.Windows.Forms.DialogResult.OK;
                form.Close();
            }
        }

        /// <summary>
        /// Returns false when any non-empty field has a data field that fails its check. Only
        /// ANNIVERSARY and COMPANY_ID data fields are checked here; other identifiers impose no
        /// condition. The loop does not stop at the first failure.
        /// </summary>
        public bool ApplyFilterOnCustomer(DbCustomer customer)
        {
            bool bRet = true;
            foreach (CustExtSearchField item in CustExtSearchFieldList)
            {
                if (item == null || item.Value == null || item.Value.Length <= 0)
                    continue;
                foreach (DbCustExtSearchFieldToShow dataField in item.dataFields)
                {
                    if (dataField.FieldIdentifier.ToUpper().Equals("ANNIVERSARY"))
                    {
                        // Case-sensitive substring match on the dd.MM.yyyy text; for example,
                        // "05.03" matches an anniversary of 5 March 1985 ("05.03.1985").
                        if (!FormattingDate(customer.Anniversary).Contains(item.Value))
                        {
                            bRet = false;
                        }
                    }
                    else if (dataField.FieldIdentifier.ToUpper().Equals("COMPANY_ID"))
                    {
                        // Runs one scalar query per customer for each COMPANY_ID field, joining
                        // the company code and description with a space.
                        object o = BL.DB.ExecuteScalar(
                                string.Format("SELECT code || ' ' || description FROM companies WHERE (id={0})", customer.CompanyID));
                        if (o == null)
                        {
                            bRet = false;
                        }
                        else if (!(((string)o).ToUpper().Contains(item.Value.ToUpper())))
                        {
                            bRet = false;
                        }
                    }
                }
            }
            return bRet;
        }
        /// <summary>
        /// Keeps the customers that pass ApplyFilterOnCustomer in their original order; null or
        /// empty input is returned unchanged.
        /// </summary>
        public DbCustomer[] PostFilter(DbCustomer[] customers)
        {
            if (customers == null || customers.Length == 0)
            {
                return customers;
            }

            List<DbCustomer> lDbCustomerArrayList = new List<DbCustomer>();
            foreach (DbCustomer customer in customers)
            {
                if (ApplyFilterOnCustomer(customer))
                {
                    lDbCustomerArrayList.Add(customer);
                }
            }

            return lDbCustomerArrayList.ToArray();
        }
        /// <summary>
        /// Resets the selection and blanks the values in this object's field list, not in
        /// form.CustExtSearchFieldList.
        /// </summary>
        public void ClearSelection()
        {
            SelectedCustomer = null;
            foreach (CustExtSearchField ctl in CustExtSearchFieldList)
            {
                ctl.Value = "";
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Prompts with an alphanumeric keypad pre-filled with the current value and returns a
        /// customer only when a badge decodes; otherwise it returns null.
        /// </summary>
        private DbCustomer InputCustomerSearchField(string message, ref string value)
        {
            DbCustomer customer = null;
            KeypadResult res;
            KeypadParameters p = new KeypadParameters(message, 40);
            // Registering CardInfo lets a card event close the keypad, with the card object
            // delivered in res.ObjectValue.
            p.CloseEventObjectTypes.AddType(typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo));
            p.DefaultValue = value;
            if (BL.AlphaKeypad(p, out res))
            {
                SelectedInfo = res.ObjectValue as CardInfo;
                // The badge is taken from form.CardInfo, not from res; when it decodes, value is
                // left as it was and the customer comes from the card number.
                if (form.CardInfo != null && BL.DecodeBadge(form.CardInfo))
                {
                    customer = BL.DB.GetCustomerByCardNum(form.CardInfo.CardNum, form.CardInfo.BalanceOnCard);
                }
                else
                {
                    value = res.StringValue;
                }
            }
            return customer;
        }

        /// <summary>
        /// Online, reads the whole row from the central database. A query failure switches the
        /// system offline and yields null. Offline, it queries the local tables using the cached
        /// column list.
        /// </summary>
        private DbCustomer GetCustomerByID(int customerId)
        {
            DbCustomer retVal = null;

            if (BL.DB.Suspensions.CardOnline)
            {
                try
                {
                    string sql = string.Format(
                       @"SELECT * FROM customers WHERE id = {0} ", customerId);
                    System.Data.DataTable dt = BL.DB.CentralDbSelectDataTable(sql);
                    if (dt.Rows.Count > 0)
                    {
                        retVal = DbCustomer.ConvertDataRow<DbCustomer>(dt.Rows[0]);
                    }
                }
                catch (Exception ex)
                {
                    BL.DBM.GoOffline(BL, ex, true);
                }
            }
            else
            {
                string sqlHeader = string.Format(
                   @"SELECT {1} FROM customers WHERE id = {0} ", customerId, CustomersTableFields);
                string sqlHeaderMiley = string.Format(
                   @"UNION SELECT {1} FROM customers_no_card WHERE id = {0}", customerId, CustomersNoCardFieldsSelectExpr);
                // The UNION over customers_no_card is added only in ArtReservationSearchMode;
                // otherwise an empty string is appended and only customers is queried.
                retVal = BL.DB.SelectObject<DbCustomer>(string.Format("{0} {1}", sqlHeader, form.ArtReservationSearchMode ? sqlHeaderMiley : ""));
            }
            return retVal;
        }

        /// <summary>
        /// Reads the customers column list from the schema on first use and caches it.
        /// </summary>
        public string CustomersTableFields
        {
            get
            {
                if (_customerTableFields == null)
                {
                    _customerTableFields = GetAllFieldNames("customers");
                }
                return _customerTableFields;
            }
        }
        /// <summary>
        /// Outside ArtReservationSearchMode it returns "" without caching, so a later call in that
        /// mode still loads the list. Once cached, the list is returned regardless of mode.
        /// </summary>
        public string CustomersNoCardTableFields
        {
            get
            {
                if (_customersNoCardTableFields == null)
                {
                    if (form.ArtReservationSearchMode)
                    {
                        _customersNoCardTableFields = GetAllFieldNames("customers_no_card");
                    }
                    else
                    {
                        return "";
                    }
                }
                return _customersNoCardTableFields;
            }
        }

        /// <summary>
        /// Builds the select list for the customers_no_card side of the UNION. For example,
        /// customers "id, description, card_num" with customers_no_card "id, description, phone"
        /// gives "id, description, null card_num".
        /// </summary>
        public string CustomersNoCardFieldsSelectExpr
        {
            get
            {
                if (_customersNoCardFieldsSelectExpr == null)
                {
                    if (form.ArtReservationSearchMode)
                    {
                        StringBuilder sb = new StringBuilder();
                        System.Collections.Specialized.StringCollection custFields = new System.Collections.Specialized.StringCollection();
                        foreach (string custField in CustomersTableFields.Split(new char[] { ',' }))
                        {
                            custFields.Add(custField.Trim());
                        }
                        // Shared columns are emitted in customers_no_card order. Columns that
                        // exist only in customers_no_card, such as phone above, are left out.
                        foreach (string noCardField in CustomersNoCardTableFields.Split(new char[] { ',' }))
                        {
                            if (custFields.Contains(noCardField.Trim()))
                            {
                                custFields.Remove(noCardField.Trim());
                                // No separator is written before the first column.
                                sb.AppendFormat("{0}{1}", string.IsNullOrEmpty(sb.ToString()) ? "" : ", ", noCardField.Trim());
                            }
                        }
                        // Customers columns with no counterpart are padded as null aliases so both
                        // UNION sides return the same column names.
                        foreach (string missingField in custFields)
                        {
                            sb.AppendFormat(", null {0}", missingField);
                        }
                        _customersNoCardFieldsSelectExpr = sb.ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
                return _customersNoCardFieldsSelectExpr;
            }
        }
        /// <summary>
        /// Queries the row with the highest id only to obtain the result's column names, which are
        /// joined with ", " in table order; columns id and code give "id, code".
        /// </summary>
        private string GetAllFieldNames(string tblName)
        {
            DataTable dt = BL.DB.ExecuteDataTable(string.Format(
                    @"SELECT * FROM {0} WHERE id = (SELECT MAX(id) FROM {0})", tblName));
            StringBuilder sb = new StringBuilder();
            for (int colIndex = 0; colIndex < dt.Columns.Count; colIndex++)
            {
                sb.AppendFormat("{0}{1}", colIndex == 0 ? "" : ", ", dt.Columns[colIndex].ColumnName);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Concatenates each field's SqlCustomersSearch fragment after "WHERE 1 = 1", so every
        /// non-empty fragment must start with its own connector such as AND. Empty fragments add
        /// nothing.
        /// </summary>
        private DbCustomer[] GetCustomersBySearchFields(List<CustExtSearchField> custExtSearchFieldList)
        {
            DbCustomer[] customers = null;
            string customerFilter = "";

            foreach (CustExtSearchField searchField in custExtSearchFieldList)
            {
                customerFilter += searchField.SqlCustomersSearch;
            }

            if (BL.DB.Suspensions.CardOnline)
            {
                try
                {
                    string alowedIDs = "";
                    // When the visibility table exists, its filter value is used as an IN list on
                    // visibility_criteria_id; a null or missing value means no restriction.
                    if (BL.DB.TableExists("ad_visibility_filter"))
                    {
                        alowedIDs = BL.DB.ExecuteScalar("SELECT filter FROM ad_visibility_filter") as string ?? "";
                    }
                    string sql = string.Format(
                        @"SELECT *" +
                        @" FROM  customers" +
                        @" WHERE 1 = 1 " +
                        @" {0} " +
                        @" AND no_manual_input = 0" +
                        @" AND balance_on_card = 0 " +
                        @" AND is_valid = 1 ", customerFilter);
                    if (alowedIDs != "")
                    {
                        sql = sql + " AND visibility_criteria_id IN (" + alowedIDs + ")";
                    }
                    sql += @"ORDER BY description";
                    customers = DbCustomer.ConvertDataTable<DbCustomer>(BL.DB.CentralDbSelectDataTable(sql));
                }
                catch (Exception ex)
                {
                    // The failure switches the system offline, and customers stays null for
                    // btnOk_Click to treat as empty.
                    BL.DBM.GoOffline(BL, ex, true);
                }
            }
            else
            {
                // The offline query lists its columns explicitly so that it can be unioned with
                // customers_no_card. The same filter is applied to both tables, so the fragments
                // must name columns that exist in both.
                string sqlHeader = string.Format(
                        @"SELECT " + CustomersTableFields +
                        @" FROM  customers" +
                        @" WHERE 1 = 1 " +
                        @" {0} " +
                        @" AND no_manual_input = 0" +
                        @" AND balance_on_card = 0 " +
                        @" AND is_valid = 1 ", customerFilter);
                string sqlHeaderMiley = string.Format(
                        @"UNION SELECT " + CustomersNoCardFieldsSelectExpr +
                        @" FROM  customers_no_card" +
                        @" WHERE 1 = 1 " +
                        @" {0} " +
                        @" AND no_manual_input = 0" +
                        @" AND balance_on_card = 0 " +
                        @" AND is_valid = 1 ", customerFilter);
                // int.MaxValue imposes no row cap here; the 200-row limit is enforced in
                // btnOk_Click after post-filtering.
                customers = BL.DB.SelectObjectArray<DbCustomer>(
                    string.Format("{0} {1} ORDER BY description", sqlHeader, form.ArtReservationSearchMode ? sqlHeaderMiley : "")
                        , int.MaxValue);
            }
            return customers;
        }
        /// <summary>
        /// Loads the search field configuration for rows with search_field above 0, ordered by
        /// order_num. The label falls back from the current language to the system language, then
        /// to the field name description, then to field_description. The array is empty when there
        /// is no database or the table is missing.
        /// </summary>
        public DbCustExtSearchFieldToShow[] GetSearchFieldsFromDB()
        {
            DbCustExtSearchFieldToShow[] dbCustExtSearchFieldToShowArr = new DbCustExtSearchFieldToShow[0];
            if (BL.DB != null && BL.DB.TableExists("CustExtSearch_FieldsToShow"))
            {
                SqlParser sp = new SqlParser(string.Format(
                        @"SELECT csfts.id
                            , csfts.field_identifier
                            , csfts.field_description
                            , csfts.show_field
                            , csfts.search_field
                            , csfts.mandatory_search
                            , COALESCE(lcsf.description, lcsfm.description, csf.description, field_description) AS search_field_name
                            , csf.id AS search_field_name_id 
                        FROM custextsearch_fieldstoshow csfts
                            LEFT JOIN CustExtSearch_FieldNames csf
                                ON (csfts.search_field_name_id = csf.id)
                            LEFT JOIN lan_custextsearch_fldnam lcsf 
                                ON (lcsf.field_name = 'DESCRIPTION' AND lcsf.parent_id = csf.id AND lcsf.language_id = {0})
                            LEFT JOIN lan_custextsearch_fldnam lcsfm 
                                ON (lcsfm.field_name = 'DESCRIPTION' AND lcsfm.parent_id = csf.id AND lcsfm.language_id = {1})
                        WHERE search_field > 0 
                        ORDER BY order_num"
                        , Trl.CurrentLanguageID
                        , Trl.SystemLanguageID
                        ));
                dbCustExtSearchFieldToShowArr = BL.DB.SelectObjectArray<DbCustExtSearchFieldToShow>(sp.ToString(), int.MaxValue);
            }
            return dbCustExtSearchFieldToShowArr;
        }

        /// <summary>
        /// Builds a selectable list at 95% of the application area. The header line carries no
        /// object and is not selectable; each data line carries its customer, which the choice list
        /// returns.
        /// </summary>
        public ChoiceListParameters PrepareGrid(BLogic BL, DbCustomer[] customers)
        {
            ChoiceListParameters plist = new ChoiceListParameters(Trl.T("Choose customer"), true);
            plist.HeightPercent = 200;
            plist.Width = Convert.ToInt16(Math.Round(QUAVORIX.FrontEnd.UserInterface.UserInterfaceHelper.ApplicationArea.Width * 0.95));
            plist.Height = Convert.ToInt16(Math.Round(QUAVORIX.FrontEnd.UserInterface.UserInterfaceHelper.ApplicationArea.Height * 0.95));
            plist.CellLines = new List<ChoiceListLine>();

            bool useStdFields = true;
            DbCustExtSearchFieldToShow[] dbCustExtSearchFieldToShow = new DbCustExtSearchFieldToShow[0];

            // Configured columns with show_field = 1 replace the default Code/Name/ZIP layout,
            // which is used when the table is missing or has no such rows.
            if (BL.DB.TableExists("CustExtSearch_FieldsToShow"))
            {
                dbCustExtSearchFieldToShow =
                    BL.DB.SelectObjectArray<DbCustExtSearchFieldToShow>("SELECT * FROM custextsearch_fieldstoshow WHERE show_field = 1 ORDER BY order_num ", int.MaxValue);
                if (dbCustExtSearchFieldToShow.Length > 0)
                    useStdFields = false;
            }

            if (useStdFields)
            {
                ChoiceListLine line = new ChoiceListLine(null, false);
                line.AddCell(40, Trl.T("Code"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Block);
                line.AddCell(40, Trl.T("Name"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Block);
                line.AddCell(20, Trl.T("ZIP"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.LeftBlock);
                plist.CellLines.Add(line);

                foreach (DbCustomer customer in customers)
                {
                    line = new ChoiceListLine(customer, true);
                    line.AddCell(40, customer.CardNum);
                    line.AddCell(40, customer.Description);
                    line.AddCell(20, customer.ZipCode);
                    plist.CellLines.Add(line);
                }
            }
            else
            {
                // Integer division splits 100 among the columns, so 3 columns get 33 each (99
                // total) and 7 get 14 each.
                int cellWidth = 100 / dbCustExtSearchFieldToShow.Length;
                ChoiceListLine line = new ChoiceListLine(null, false);
                foreach (DbCustExtSearchFieldToShow dataField in dbCustExtSearchFieldToShow)
                {
                    line.AddCell(cellWidth, Trl.T(dataField.FieldDescription), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Block);
                }
                plist.CellLines.Add(line);

                foreach (DbCustomer customer in customers)
                {
                    line = new ChoiceListLine(customer, true);
                    foreach (DbCustExtSearchFieldToShow dataField in dbCustExtSearchFieldToShow)
                    {
                        string value = "";
                        // A standard property is preferred; the customer's indexer is consulted
                        // only when that returns null.
                        object objStdField = customer.GetStandardFieldByName(dataField.FieldIdentifier);
                        object objCustField = objStdField == null ? customer[dataField.FieldIdentifier] : null;
                        object objFiled = objStdField == null ? objCustField : objStdField;
                        if (objFiled != null)
                        {
                            value = objFiled.ToString();
                            try
                            {
                                // For identifiers ending in _ID, the prefix selects a lookup
                                // table: COST_CENTER_ID reads COST_CENTERS and COMPANY_ID reads
                                // COMPANIES. Other _ID fields show the raw value.
                                if (dataField.FieldIdentifier.ToUpper().EndsWith("_ID"))
                                {
                                    string foreignTableName = "";
                                    switch (dataField.FieldIdentifier.ToUpper().Substring(0, dataField.FieldIdentifier.ToUpper().Length - 3))
                                    {
                                        case "COST_CENTER": foreignTableName = "COST_CENTERS"; break;
                                        case "COMPANY": foreignTableName = "COMPANIES"; break;
                                        default: break;
                                    }
                                    if (foreignTableName == "")
                                    {
                                        value = objFiled.ToString();
                                    }
                                    else if (SafeConvert.ToInt32(objFiled) > 0)
                                    {
                                        value = BL.DB.ExecuteScalar(
                                                string.Format("SELECT code || ' ' || description FROM {0} WHERE id = {1}", foreignTableName, objFiled)).ToString();
                                    }
                                    else
                                    {
                                        value = "";
                                    }
                                }
                                else if (dataField.FieldIdentifier.ToUpper().Equals("ANNIVERSARY"))
                                {
                                    value = FormattingDate(objFiled);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure during lookup or formatting is logged and leaves the
                                // cell empty, so one bad value does not stop the grid.
                                Trace.LogException(ex);
                                value = "";
                            }
                        }
                        line.AddCell(cellWidth, value, ChoiceListLineCellGrid.LeftBlock);
                    }
                    plist.CellLines.Add(line);
                }
            }

            return plist;
        }

        /// <summary>
        /// Returns "" for null, for non-DateTime values, for DateTime.MinValue and for dates on or
        /// before 1 January 1900. Other dates are formatted as dd.MM.yyyy with literal dots, so 5
        /// March 1985 gives "05.03.1985".
        /// </summary>
        public static string FormattingDate(object o)
        {
            if (o == null || !(o is DateTime))
            {
                return "";
            }

            DateTime d = (DateTime)o;

            if ((d == DateTime.MinValue) || (d.Date <= new DateTime(1900, 1, 1))) {

                return "";
            }
            return string.Format("{0:dd.MM.yyyy}", d);
        }
        #endregion

    }
}
