/*
 * Shows a modal touch-screen dialog that edits an existing customer's contact, fiscal, billing and
 * anniversary data and its list of additional card numbers. The caller must run SetupForm with the
 * business-logic object and the customer before ShowDialog, because SetupForm fills the boxes and
 * the two card lists. Each field is edited through an on-screen keypad opened by its "..." button.
 * The anniversary lives in three boxes that are always validated together, and card numbers are
 * added or deleted by touching rows of the list box. Accept writes everything to the central and
 * then the local database and copies the values into the customer object, Cancel saves nothing,
 * and CustomerHasBeenModified tells the caller which of the two happened.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
    public class CustomerModificationForm :
    Form
    {
        /// <summary>
        /// Working list shown in the list box, in display order. It is edited by the add and delete
        /// handlers and saved on accept.
        /// </summary>
        private readonly List<string> _additionalCardsNumbers = new List<string>();

        /// <summary>
        /// Snapshot of the numbers loaded in SetupForm. It is used only to detect whether the card
        /// list was edited.
        /// </summary>
        private HashSet<string> _originalAdditionalCardsNumbers = new HashSet<string>();
        /// <summary>
        /// Null until SetupForm assigns it. ShowDialog refuses to open while it is still null.
        /// </summary>
        DbCustomer customer = null;
        /// <summary>
        /// Every database call, keypad, message box and print call in this form goes through this
        /// object, so it must be set by SetupForm before any handler runs.
        /// </summary>
        BLogic BL = null;
        /// <summary>
        /// True while a ListClick delete prompt is handled, so the MouseClick from the same touch
        /// skips the add prompt.
        /// </summary>
        bool _skipRequest = false;

        /// <summary>
        /// Font name and size used for the card rows and the guide line that are drawn in the list
        /// box.
        /// </summary>
        readonly string _fontName = "Arial";
        readonly int _fontSize = 12;
        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// True only after Accept completed a successful update. Cancel sets it to false, and it
        /// also stays false when the form is closed any other way.
        /// </summary>
        public bool CustomerHasBeenModified { get; private set; }

        public CustomerModificationForm()
        {
            // Runs first so that the anniversary boxes exist before the Validating handlers are
            // attached and before the form is translated and centred.
            InitializeComponent();

            // AddHandlers
            this.tbAnniversaryDay.Validating += this.txtAnniversary_Validating;
            // One shared handler serves all three boxes, because validity depends on the
            // combination of day, month and year.
            this.tbAnniversaryMonth.Validating += this.txtAnniversary_Validating;
            this.tbAnniversaryYear.Validating += this.txtAnniversary_Validating;

            UserInterfaceHelper.TranslateForm(this);
            UserInterfaceHelper.CenterWindow(this);
        }

        /// <summary>
        /// Hides Form.ShowDialog, so the Setup check runs only when the call goes through this
        /// type. A call through a Form reference goes straight to the base method.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // SetupForm assigns customer before it throws on null, so a failed setup still leaves
            // the field null and the dialog cannot be shown.
            if (this.customer == null)
            {
                throw new ApplicationException("Please call Setup() before invoking other class' methods");
            }

            UserInterfaceHelper.CenterWindow(this);

            return base.ShowDialog();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Accept and Cancel are designer buttons with DialogResult None, so the handlers set
            // the result themselves before closing.
            this.DialogResult = DialogResult.Cancel;
            this.CustomerHasBeenModified = false;
            this.Close();
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // On failure the form stays open with its edits intact, so the user can try again or
            // cancel. When the terminal went offline, that switch already happened inside
            // UpdateCustomer.
            if (!this.UpdateCustomer(customer))
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.CustomerHasBeenModified = true;
            this.Close();
        }

        /// <summary>
        /// Returns true only when both databases were updated.
        /// </summary>
        private bool UpdateCustomer(DbCustomer customer)
        {
            // ret carries the outcome of each step in turn: the central update, then the local
            // update, and it gates everything that follows.
            bool ret = false;
            string anniversaryParam;
            DateTime anniversary;
            // When the three boxes do not form a parsable date, the anniversary column is left out
            // of the UPDATE, so the stored value stays as it was. The fragment carries its own
            // trailing comma so the SET list stays well-formed either way.
            if (TryParseAnniversary($"{this.tbAnniversaryDay.Text}-{this.tbAnniversaryMonth.Text}-{this.tbAnniversaryYear.Text}", out anniversary))
            {
                anniversaryParam = $"anniversary = {SqlHelper.TO_DATE(anniversary)}, ";
            }
            else
            {
                anniversaryParam = "";
            }
            // The same statement text is run against both databases. Note the column mapping: the
            // Province box tbState goes to the country column, and the Country box tbCountry goes
            // to the nation column.
            string command = $@"
          UPDATE customers SET 
          description = {SqlHelper.Quote(this.tbName.Text)},
          street = {SqlHelper.Quote(this.tbStreet.Text)},
          city = {SqlHelper.Quote(this.tbCity.Text)}, 
          zip_code = {SqlHelper.Quote(this.tbZIP.Text)}, 
          country = {SqlHelper.Quote(this.tbState.Text)}, 
          nation = {SqlHelper.Quote(this.tbCountry.Text)}, 
          {anniversaryParam}
          email = {SqlHelper.Quote(this.tbEmail.Text)}, 
          c_o = {SqlHelper.Quote(this.tbC_O.Text)}, 
          title = {SqlHelper.Quote(this.tbTitle.Text)}, 
          phone = {SqlHelper.Quote(this.tbPhone.Text)}, 
          fax = {SqlHelper.Quote(this.tbFax.Text)},
          fiscal_code = {SqlHelper.Quote(this.tbFiscalCode.Text)},
          fiscal_vat_number = {SqlHelper.Quote(this.tbVatNum.Text)},
          billing_address = {SqlHelper.Quote(this.tbBillingAddress.Text)},
          billing_city = {SqlHelper.Quote(this.tbBillingCity.Text)},
          billing_zip_code = {SqlHelper.Quote(this.tbBillingZipCode.Text)}
          WHERE id = {customer.ID} ";

            // Nothing is written unless the terminal is online. The central database is written
            // first, and the local one only after the central update has touched at least one row,
            // so the local copy never holds changes the central database rejected.
            if (BL.DB.Online)
            {
                try
                {
                    // The result counts as success only when at least one row was affected.
                    ret = BL.DB.CentralDbExecuteNonQuery(command) > 0;
                    // The card list is rewritten only after the customer row was updated, and only
                    // when the edited list differs from the loaded one. The comparison goes
                    // element by element in enumeration order, so reordering alone also counts as
                    // a change.
                    if (ret && !_additionalCardsNumbers.SequenceEqual(_originalAdditionalCardsNumbers))
                    {
                        // One record is built per number, in list order, each tied to this
                        // customer's id. When every card was deleted the list is empty and is
                        // still passed on.
                        List<DbCustomerAdditionalCards> cardNumList = new List<DbCustomerAdditionalCards>();
                        foreach (string cardNum in _additionalCardsNumbers)
                        {
                            DbCustomerAdditionalCards cardNumber = new DbCustomerAdditionalCards() { cardNum = cardNum, customerID = customer.ID };
                            cardNumList.Add(cardNumber);
                        }
                        BL.DB.UpdateCustomerAdditionalCards(cardNumList, customer.ID);
                    }
                }
                catch (Exception exc)
                {
                    // Any failure in the central update or the card update switches the terminal
                    // offline and returns false before the local write, so neither the local
                    // database nor the in-memory customer is changed.
                    BL.DBM.GoOffline(BL, exc, true);
                    return false;
                }
            }
            else
            {
                // When the terminal is offline the method returns without writing anything and
                // without showing a message, so Accept simply keeps the form open.
                return false;
            }
            // Zero affected rows centrally, for example when no row has this id, leaves ret false
            // and skips the local write and the in-memory copy.
            if (ret)
            {
                // Reached only after the central write succeeded. If the local update affects no
                // rows, the method still returns false, even though the central row and the card
                // list have already been written.
                ret = BL.DB.ExecuteNonQuery(command) > 0;
            }

            // The in-memory customer is updated only after both databases accepted the change, so
            // callers never see values that were not saved.
            if (ret)
            {
                // tbState is copied to State and tbCountry to Country, matching the property names
                // rather than the column names used in the statement.
                customer.Description = tbName.Text;
                customer.Street = tbStreet.Text;
                customer.City = tbCity.Text;
                customer.ZipCode = tbZIP.Text;
                customer.State = tbState.Text;
                customer.Country = tbCountry.Text;
                customer.Email = tbEmail.Text;
                customer.C_o = tbC_O.Text;
                customer.Title = tbTitle.Text;
                customer.Phone = tbPhone.Text;
                customer.Fax = tbFax.Text;
                customer.FiscalCode = tbFiscalCode.Text;
                customer.VatNumber = tbVatNum.Text;
                // The date assigned here is parsed from the raw text, not the defaulted parts, so
                // a partly filled date passes the check but is not stored.
                if (AnniversaryIsValid())
                {
                    DateTime ann;
                    if (TryParseAnniversary($"{this.tbAnniversaryDay.Text}-{this.tbAnniversaryMonth.Text}-{this.tbAnniversaryYear.Text}", out ann))
                    {
                        customer.Anniversary = ann;
                    }
                }
                // The billing fields have no typed properties. They go through the indexer with
                // lower-case column names, the same names SetupForm reads them with.
                customer["billing_address"] = this.tbBillingAddress.Text;
                customer["billing_city"] = this.tbBillingCity.Text;
                customer["billing_zip_code"] = this.tbBillingZipCode.Text;
            }
            return ret;
        }

        /// <summary>
        /// Blank, zero or non-numeric parts are replaced by 1 before parsing, so a partly filled
        /// date is accepted. For example day empty, month 2, year empty is checked as "1-2-1" and
        /// passes, while day 31, month 2, year 2020 fails. The string is always read as day, month,
        /// year, whatever the current culture.
        /// </summary>
        private bool AnniversaryIsValid()
        {
            // Each part is converted on its own, so a non-numeric part does not fail the others.
            int day = SafeConvert.ToInt32(this.tbAnniversaryDay.Text);
            int month = SafeConvert.ToInt32(this.tbAnniversaryMonth.Text);
            int year = SafeConvert.ToInt32(this.tbAnniversaryYear.Text);

            // Any result of zero or less becomes 1. For example, day 0, month 13, year 2020
            // becomes "1-13-2020", and that still fails on the month.
            day = (day > 0 ? day : 1);
            month = (month > 0 ? month : 1);
            year = (year > 0 ? year : 1);
            DateTime ann;
            // The parts are written without zero padding, for example "5-2-1". A year of one or
            // two digits can only be matched by the second, short-year pattern.
            if (TryParseAnniversary($"{day}-{month}-{year}", out ann))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads an anniversary typed as day-month-year, whatever the current culture.
        /// </summary>
        internal static bool TryParseAnniversary(string text, out DateTime date)
        {
            // AllowWhiteSpaces lets blanks around the text pass. The day and month patterns take
            // one or two digits.
            return DateTime.TryParseExact(text, new[] { "d-M-yyyy", "d-M-y" }, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date);
        }

        /// <summary>
        /// Must run before ShowDialog. It throws on a null customer, but BL has already been
        /// assigned by then.
        /// </summary>
        internal void SetupForm(BLogic bl, DbCustomer currentCustomer)
        {
            // BL is assigned before the null check, so after a throw the form holds the
            // business-logic object but no customer.
            this.BL = bl;
            this.customer = currentCustomer;

            if (this.customer == null)
            {
                throw new ApplicationException("Setup() was invoked without a valid customer");
            }

            // Set all fields
            this.tbName.Text = customer.Description;
            this.tbCity.Text = customer.City;
            this.tbCountry.Text = customer.Country;
            this.tbEmail.Text = customer.Email;
            // The Province box is filled from State and the Country box from Country, which is the
            // reverse of the column names used when saving.
            this.tbState.Text = customer.State;
            this.tbStreet.Text = customer.Street;
            this.tbZIP.Text = customer.ZipCode;
            this.tbC_O.Text = customer.C_o;
            this.tbTitle.Text = customer.Title;
            this.tbPhone.Text = customer.Phone;
            this.tbFax.Text = customer.Fax;
            this.tbFiscalCode.Text = customer.FiscalCode;
            this.tbVatNum.Text = customer.VatNumber;
            // DateTime.MinValue means no anniversary, so the three boxes stay empty.
            if (customer.Anniversary > DateTime.MinValue)
            {
                // The boxes receive unpadded numbers, for example 5, 3 and 1990, which the
                // day-month-year patterns accept.
                this.tbAnniversaryYear.Text = customer.Anniversary.Year.ToString();
                this.tbAnniversaryMonth.Text = customer.Anniversary.Month.ToString();
                this.tbAnniversaryDay.Text = customer.Anniversary.Day.ToString();
            }
            // Billing values are read through the indexer and SafeConvert.ToString, using the same
            // lower-case names that UpdateCustomer writes back.
            this.tbBillingAddress.Text = SafeConvert.ToString(customer["billing_address"]);
            this.tbBillingCity.Text = SafeConvert.ToString(customer["billing_city"]);
            this.tbBillingZipCode.Text = SafeConvert.ToString(customer["billing_zip_code"]);

            // Both lists get the same numbers, so right after loading the two compare as equal and
            // no card update is sent.
            if (customer.AdditionalCardsNumbers != null)
            {
                foreach (DbCustomerAdditionalCards cardNum in customer.AdditionalCardsNumbers)
                {
                    // A duplicate number would be stored twice in the list but only once in the
                    // set, so the two would then no longer compare equal.
                    _additionalCardsNumbers.Add(cardNum.cardNum);
                    _originalAdditionalCardsNumbers.Add(cardNum.cardNum);
                }
                // The redraw runs before Load, so the guide line appended in Load ends up after
                // the loaded cards.
                this.redrawAdditionalCardNumListbox();
            }
        }

        void redrawAdditionalCardNumListbox()
        {
            // Clearing removes every row, including the guide line, so each caller has to append
            // it again.
            this.lbAdditionalCardNum.Clear();
            foreach (string cardNum in this._additionalCardsNumbers)
            {
                PosListBoxItem li = CreatePosListBoxItem(cardNum);
                this.lbAdditionalCardNum.AddItem(li);
            }
            // Scrolls back to the first row after every rebuild.
            this.lbAdditionalCardNum.TopIndex = 0;
        }

        private PosListBoxItem CreatePosListBoxItem(string cardNum)
        {
            // A new Font object is created for each row on every redraw.
            var item = new PosListBoxItem(0, 0, 0, false)
            {
                Font = new Font(_fontName, _fontSize, FontStyle.Regular),
                ForeColor = Color.DarkBlue,
                DrawTopLine = true,
                Amount = cardNum
            };

            // The card number is both the visible cell and Amount. Deletion removes it by Amount,
            // so the two must match.
            item.AddItemCell(new PosListBoxItemCell(cardNum, ContentAlignment.MiddleLeft, 68));
            return item;
        }

        /// <summary>
        /// Header and guide line are added here. Every later redraw of the list is followed by
        /// InsertGuideLine, so there is always one guide line.
        /// </summary>
        private void CustomerModificationForm_Load(object sender, EventArgs e)
        {
            // The header is set once and is not affected by Clear in the redraw. It tells the user
            // that a touch on a card row deletes it.
            var info = new PosListBoxItem(0, 0, 0, false);
            info.Font = new Font(_fontName, _fontSize, FontStyle.Bold);
            info.BackColor = Color.Khaki;
            info.AddItemCell(new PosListBoxItemCell($"{Trl.T("Touch the card number line to delete it.")}", ContentAlignment.TopCenter, 100));
            this.lbAdditionalCardNum.Header = info;

            this.InsertGuideLine();
        }

        /// <summary>
        /// The last row is the "add a new card" guide line, so it is never offered for deletion.
        /// </summary>
        private void lbAdditionalCardNum_ListClick(PosListBoxItem item)
        {
            // This is a reference comparison with the last row, which is always the guide line.
            // With no cards the guide line is the only row, so every touch on the list leads to
            // the add prompt.
            if (item != this.lbAdditionalCardNum[this.lbAdditionalCardNum.Count - 1])
            {
                MessageBoxParameters parameters = new MessageBoxParameters(Trl.T("Would you like delete the additional card num\n{0} ?", item.Amount), MessageBoxParameters.Icons.Question);
                parameters.ButtonsText.Clear();
                parameters.ButtonsText.Add(Trl.T("Yes"));
                parameters.ButtonsText.Add(Trl.T("No"));
                // Set before the message box because the same touch also raises MouseClick, which
                // would otherwise open the keypad to add a card right after a deletion.
                this._skipRequest = true;
                // Any answer other than 0 or 1 falls through with no change.
                switch (BL.MessageBox(parameters).ToString())
                {
                    // The answer is the index of the pressed button: 0 is Yes, 1 is No, following
                    // the order the texts were added.
                    case "0":
                        // Only the working list changes here. The MouseClick raised by the same
                        // touch then redraws the list box and resets _skipRequest.
                        this._additionalCardsNumbers.Remove(item.Amount);
                        break;
                    case "1":
                        break;
                }

            }
        }

        private void lbAdditionalCardNum_MouseClick(object sender, MouseEventArgs e)
        {
            // Starts empty, so the first keypad opens with no default value.
            string retCardNum = "";
            if (!this._skipRequest)
            {
                // Keeps reopening the keypad until InsertModifyAdditionalCardNum returns true. It
                // returns false only for a rejected number, and retCardNum then carries that
                // number back as the default value.
                while (!InsertModifyAdditionalCardNum(ref retCardNum))
                {
                    ;
                }
            }
            // Redrawing clears every row, including the guide line, so the guide line has to be
            // appended again afterwards and always stays last.
            this.redrawAdditionalCardNumListbox();
            // Reset so that the next touch on the list can add a card again.
            this._skipRequest = false;
            // Appended after the redraw, so the ListClick check on the last row keeps finding it.
            this.InsertGuideLine();
        }

        private void InsertGuideLine()
        {
            // Drawn in green with a top line to set it apart from the dark-blue card rows.
            var newLine = new PosListBoxItem(0, 0, 0, false);
            newLine.Font = new Font(_fontName, _fontSize, FontStyle.Regular);
            newLine.ForeColor = Color.Green;
            newLine.DrawTopLine = true;
            newLine.AddItemCell(new PosListBoxItemCell($"{Trl.T("Touch here to add a new card number")}", ContentAlignment.MiddleLeft, 100));
            this.lbAdditionalCardNum.AddItem(newLine);
            this.lbAdditionalCardNum.TopIndex = 0;
        }

        /// <summary>
        /// Returns true when the keypad is cancelled, the input is empty, or the number was added.
        /// It returns false only when the number is already in the list, equals the main card
        /// number, or is reported as unavailable by the database.
        /// </summary>
        private bool InsertModifyAdditionalCardNum(ref string currentCardNum)
        {
            // MaxLength 30 limits the keypad input. ShowAmounts is switched off for this
            // alphanumeric entry.
            KeypadParameters parameters = new KeypadParameters($"{Trl.T("Insert the additional card number")}");
            parameters.MaxLength = 30;
            parameters.ShowAmounts = false;
            // A default is set only when a rejected number is carried back, so the user can
            // correct it rather than retype it.
            if (currentCardNum != "")
                parameters.DefaultValue = currentCardNum;
            KeypadResult AlphaNumResult;
            if (BL.AlphaKeypad(parameters, out AlphaNumResult))
            {
                if (AlphaNumResult.StringValue != String.Empty)
                {
                    // Numbers are upper-cased before every comparison and before storing, so "ab1"
                    // and "AB1" count as the same card.
                    string cardnum = AlphaNumResult.StringValue.ToUpper();
                    // Checks run in order and stop at the first failure, so the database is asked
                    // only when the number is new to the list and differs from the main card. For
                    // example, with main card "AB1", typing "ab1" becomes "AB1" and is rejected by
                    // the second check.
                    if (!_additionalCardsNumbers.Contains(cardnum) && customer.CardNum != cardnum && this.BL.DB.CardNumberAvailable(cardnum))
                    {
                        this._additionalCardsNumbers.Add(cardnum);
                        return true;
                    }
                    else
                    {
                        currentCardNum = cardnum;
                        // The same message is shown for all three rejection reasons.
                        BL.MsgInfo(Trl.T("This additional card number already exist."), Int32.MaxValue);
                        return false;
                    }
                }
                // Empty input and a cancelled keypad both return true, which ends the retry loop
                // in the MouseClick handler.
                return true;
            }
            return true;
        }

        /// <summary>
        /// Address lines come from the text boxes as currently edited, while code, VAT, contacts
        /// and anniversary come from the customer object, which reflects only the last successful
        /// save.
        /// </summary>
        private void btnPrintData_Click(object sender, EventArgs e)
        {
            string auxRetVal;

            StringBuilder msg = new StringBuilder();

            // The name printed comes from the customer object, not from tbName, so unsaved name
            // edits do not appear.
            msg.Append(Trl.TS("<HIGH>{0}</HIGH><BR>", customer.Description));

            msg.Append(Trl.TS("Card: {0}<BR><BR>", customer.CardNum));

            msg.Append(Trl.TS("Address: {0}<BR>", this.tbStreet.Text));

            msg.Append(Trl.TS("ZIP: {0}<BR>", this.tbZIP.Text));

            msg.Append(Trl.TS("City: {0}<BR>", this.tbCity.Text));

            msg.Append(Trl.TS("Province: {0}<BR>", this.tbState.Text));

            msg.Append(Trl.TS("Country: {0}<BR>", this.tbCountry.Text));

            // Fiscal code and VAT number are skipped when empty, while the optional lines below
            // are skipped only when null, so an empty value still prints its label.
            if (!String.IsNullOrEmpty(customer.FiscalCode))
                msg.Append(Trl.TS("Fiscal code: {0}<BR>", customer.FiscalCode));

            if (!String.IsNullOrEmpty(customer.VatNumber))
                msg.Append(Trl.TS("Vat number: {0}<BR>", customer.VatNumber));

            // With no anniversary this prints DateTime.MinValue's date.
            msg.Append(Trl.TS("Anniversary: {0}<BR>", customer.Anniversary.Date)); // Remove time portion

            if (customer.Title != null)
                msg.Append(Trl.TS("Title: {0}<BR>", customer.Title));

            if (customer.C_o != null)
                msg.Append(Trl.TS("C/O: {0}<BR>", customer.C_o));

            // The street appears twice on the printout: once above from the text box under
            // "Address", and here from the saved customer.
            if (customer.Street != null)
                msg.Append(Trl.TS("Street: {0}<BR>", customer.Street));

            if (customer.Phone != null)
                msg.Append(Trl.TS("Phone: {0}<BR>", customer.Phone));

            if (customer.Fax != null)
                msg.Append(Trl.TS("Fax: {0}<BR>", customer.Fax));

            if (customer.Email != null)
                msg.Append(Trl.TS("E.mail: {0}<BR>", customer.Email));

            // There is no box for Url on this form, so this line always shows the stored value.
            if (customer.Url != null)
                msg.Append(Trl.TS("Url: {0}<BR>", customer.Url));

            // These lines read OtherFields with upper-case names, a separate path from the indexer
            // used for the billing boxes.
            auxRetVal = this.GetCustomerField("BILLING_DESCRIPTION");
            if (auxRetVal != null)
                msg.Append(Trl.TS("Billing description: {0}<BR>", auxRetVal));

            auxRetVal = this.GetCustomerField("BILLING_ADDRESS");
            if (auxRetVal != null)
                msg.Append(Trl.TS("Billing adddress: {0}<BR>", auxRetVal));

            auxRetVal = this.GetCustomerField("BILLING_ZIP_CODE");
            if (auxRetVal != null)
                msg.Append(Trl.TS("Billing zip code: {0}<BR>", auxRetVal));

            auxRetVal = this.GetCustomerField("BILLING_CITY");
            if (auxRetVal != null)
                msg.Append(Trl.TS("Billing city: {0}<BR>", auxRetVal));

            auxRetVal = this.GetCustomerField("CREATION_DATE");
            if (auxRetVal != null)
                msg.Append(Trl.TS("Customer creation date: {0}<BR>", auxRetVal));

            auxRetVal = this.GetCustomerField("LAST_TRANSACTION_DATE");
            if (auxRetVal != null)
                msg.Append(Trl.TS("Last transaction date: {0}<BR>", auxRetVal));

            // Send out for printing
            msg.AppendFormat("<BR><BR><BR>");
            // The markup string, ending in blank lines, is handed to PrintBill as one piece.
            BL.PrintBill(msg.ToString());
        }

        /// <summary>
        /// Matches the field name exactly, case included. Returns null when the field is absent,
        /// and the caller then leaves that line out of the printout.
        /// </summary>
        private string GetCustomerField(string name)
        {
            // Returns the value of the first field whose name matches.
            foreach (NonStandardField field in this.customer.OtherFields)
            {
                if (field.Name == name)
                {
                    return field.Value.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Cancelling the event keeps focus in the box until the three parts form an acceptable
        /// date.
        /// </summary>
        private void txtAnniversary_Validating(object sender, CancelEventArgs e)
        {
            // Because the handler is shared, an invalid combination keeps the focus in whichever
            // of the three boxes is being left.
            if (!AnniversaryIsValid())
            {
                e.Cancel = true;
                this.BL.MsgError(Trl.T("This date is not a valid one!"));
            }
        }

        private void btnAnniversaryYear_Click(object sender, EventArgs e)
        {
            // All three parts allow 4 keypad characters, so the combined check in
            // EnterAnniversaryTextNumericKeypad is what rejects an over-long day or month.
            this.EnterAnniversaryTextNumericKeypad(Trl.T("Annniversary Year"), 4, this.tbAnniversaryYear);
        }

        private void btnAnniversaryMonth_Click(object sender, EventArgs e)
        {
            this.EnterAnniversaryTextNumericKeypad(Trl.T("Annniversary Month"), 4, this.tbAnniversaryMonth);
        }

        private void btnAnniversaryDay_Click(object sender, EventArgs e)
        {
            this.EnterAnniversaryTextNumericKeypad(Trl.T("Annniversary Day"), 4, this.tbAnniversaryDay);
        }

        private void EnterAnniversaryTextNumericKeypad(string name, int len, TextBox tb)
        {
            KeypadParameters amountArgs = new KeypadParameters(name, len);
            KeypadResult KeypadResult;
            if (this.BL.NumericKeypad(amountArgs, out KeypadResult))
            {
                // Setting Text in code is not limited by the box's MaxLength, which applies only
                // to typing.
                tb.Text = KeypadResult.StringValue;
                // Validates the three boxes together, so a value that fits alone but not with the
                // others, such as day 31 with month 2, is cleared.
                if (!AnniversaryIsValid())
                {
                    // Only the box just entered is cleared. The other two keep their values.
                    tb.Text = "";
                    this.BL.MsgError(Trl.T("This date is not a valid one!"));
                }
            }

        }

        private void btnEnterName_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Name"), 40, this.tbName);
        }

        private void btnEnterStreet_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Street"), 40, this.tbStreet);
        }

        private void btnEnterCity_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("City"), 40, this.tbCity);
        }

        /// <summary>
        /// The value lands in tbCountry, which is saved to the nation column and to
        /// customer.Country.
        /// </summary>
        private void btnEnterCountry_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Country"), 40, this.tbCountry);
        }

        private void btnEnterEmail_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("E-mail"), 40, this.tbEmail);
        }

        private void btnEnterZIP_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("ZIP Code"), 10, this.tbZIP);
        }

        /// <summary>
        /// The keypad allows 3 characters, matching the box's MaxLength. The value is saved to the
        /// country column and to customer.State.
        /// </summary>
        private void btnEnterProvince_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Province"), 3, this.tbState);
        }

        private void btnEnterTitle_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Title"), 10, this.tbTitle);
        }

        private void btnEnterC_O_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("C/O"), 40, this.tbC_O);
        }

        private void btnEnterFax_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Fax"), 20, this.tbFax);
        }

        private void btnEnterPhone_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Phone"), 20, this.tbPhone);
        }
        private void btnEnterFiscalCode_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Fiscal Code"), 20, this.tbFiscalCode);
        }

        private void btnEnterVatNum_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Vat Num"), 20, this.tbVatNum);
        }
        private void btnEnterBillingAddress_Click(object sender, EventArgs e)
        {
            // The longest keypad limit on the form, the same as the box's MaxLength of 100.
            EnterTextAlphaKeypad(Trl.T("Billing Address"), 100, this.tbBillingAddress);
        }

        private void btnEnterBillingCity_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Billing City"), 40, this.tbBillingCity);
        }

        private void btnEnterBillingZipCode_Click(object sender, EventArgs e)
        {
            EnterTextAlphaKeypad(Trl.T("Billing Zip Code"), 10, this.tbBillingZipCode);
        }

        /// <summary>
        /// Opens the keypad pre-filled with the current text. The box changes only when the keypad
        /// is confirmed.
        /// </summary>
        private void EnterTextAlphaKeypad(string name, int len, TextBox tb)
        {
            KeypadParameters amountArgs = new KeypadParameters(name, len);
            // Pre-filling means that confirming the keypad unchanged keeps the current text.
            amountArgs.DefaultValue = tb.Text;

            KeypadResult KeypadResult;
            if (this.BL.AlphaKeypad(amountArgs, out KeypadResult))
            {
                // The len passed by each caller bounds what can be entered this way, whatever
                // MaxLength the designer gave the box.
                tb.Text = KeypadResult.StringValue;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
			// components is never created by InitializeComponent, so in practice only base.Dispose
			// releases anything here.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Lays out one label, one text box and one "..." button per field, and wires each button
        /// to its handler. It also wires ListClick and MouseClick on the card list box and the Load
        /// event. ControlBox is false, so the form has no title-bar close button, and the text
        /// boxes also accept direct typing. StartPosition is Manual because the constructor and
        /// ShowDialog position the window through CenterWindow.
        /// </summary>
        private void InitializeComponent() {
            this.btnEnterProvince = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblProvince = new System.Windows.Forms.Label();
            this.tbState = new System.Windows.Forms.TextBox();
            this.btnEnterZIP = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblZIP = new System.Windows.Forms.Label();
            this.tbZIP = new System.Windows.Forms.TextBox();
            this.btnEnterCity = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblCity = new System.Windows.Forms.Label();
            this.tbCity = new System.Windows.Forms.TextBox();
            this.btnEnterStreet = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblStreet = new System.Windows.Forms.Label();
            this.tbStreet = new System.Windows.Forms.TextBox();
            this.btnPrintData = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnAccept = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnterEmail = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblEmail = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.btnEnterCountry = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblCountry = new System.Windows.Forms.Label();
            this.tbCountry = new System.Windows.Forms.TextBox();
            this.btnAnniversaryDay = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnAnniversaryMonth = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnAnniversaryYear = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tbAnniversaryDay = new System.Windows.Forms.TextBox();
            this.lblAnniversaryDay = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.tbAnniversaryMonth = new System.Windows.Forms.TextBox();
            this.lblAnniversaryMonth = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.tbAnniversaryYear = new System.Windows.Forms.TextBox();
            this.lblAnniversaryYear = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.lblAnniversary = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel();
            this.btnEnterC_O = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblC_O = new System.Windows.Forms.Label();
            this.tbC_O = new System.Windows.Forms.TextBox();
            this.btnEnterTitle = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.btnEnterPhone = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblPhone = new System.Windows.Forms.Label();
            this.tbPhone = new System.Windows.Forms.TextBox();
            this.btnEnterFax = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblFax = new System.Windows.Forms.Label();
            this.tbFax = new System.Windows.Forms.TextBox();
            this.lblVatNum = new System.Windows.Forms.Label();
            this.tbVatNum = new System.Windows.Forms.TextBox();
            this.lblFiscalCode = new System.Windows.Forms.Label();
            this.tbFiscalCode = new System.Windows.Forms.TextBox();
            this.btnEnterVatNum = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnterFiscalCode = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnterBillingZipCode = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tbBillingZipCode = new System.Windows.Forms.TextBox();
            this.lblBillingZipCode = new System.Windows.Forms.Label();
            this.btnEnterBillingCity = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tbBillingCity = new System.Windows.Forms.TextBox();
            this.lblBillingCity = new System.Windows.Forms.Label();
            this.btnEnterBillingAddress = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.tbBillingAddress = new System.Windows.Forms.TextBox();
            this.lblBillingAddress = new System.Windows.Forms.Label();
            this.lbAdditionalCardNum = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.lbName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.btnEnterName = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.SuspendLayout();
            // 
            // btnEnterProvince
            // 
            this.btnEnterProvince.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterProvince.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterProvince.DisplaySkinCheckbox = false;
            this.btnEnterProvince.DoubleClickToClick = true;
            this.btnEnterProvince.DrawFocusRectangle = false;
            this.btnEnterProvince.DrawInvalid = false;
            this.btnEnterProvince.DrawPushed = false;
            this.btnEnterProvince.DrawShadow = false;
            this.btnEnterProvince.ForcedParent = null;
            this.btnEnterProvince.Image = null;
            this.btnEnterProvince.InvertedColors = false;
            this.btnEnterProvince.Location = new System.Drawing.Point(704, 106);
            this.btnEnterProvince.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterProvince.Name = "btnEnterProvince";
            this.btnEnterProvince.Size = new System.Drawing.Size(56, 43);
            this.btnEnterProvince.TabIndex = 17;
            this.btnEnterProvince.TabStop = false;
            this.btnEnterProvince.Text = "...";
            this.btnEnterProvince.Click += new System.EventHandler(this.btnEnterProvince_Click);
            // 
            // lblProvince
            // 
            this.lblProvince.Location = new System.Drawing.Point(405, 119);
            this.lblProvince.Name = "lblProvince";
            this.lblProvince.Size = new System.Drawing.Size(93, 23);
            this.lblProvince.TabIndex = 15;
            this.lblProvince.Text = "Province";
            // 
            // tbState
            // 
            this.tbState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbState.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbState.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbState.Location = new System.Drawing.Point(511, 106);
            this.tbState.MaxLength = 3;
            this.tbState.Name = "tbState";
            this.tbState.Size = new System.Drawing.Size(181, 43);
            this.tbState.TabIndex = 16;
            // 
            // btnEnterZIP
            // 
            this.btnEnterZIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterZIP.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterZIP.DisplaySkinCheckbox = false;
            this.btnEnterZIP.DoubleClickToClick = true;
            this.btnEnterZIP.DrawFocusRectangle = false;
            this.btnEnterZIP.DrawInvalid = false;
            this.btnEnterZIP.DrawPushed = false;
            this.btnEnterZIP.DrawShadow = false;
            this.btnEnterZIP.ForcedParent = null;
            this.btnEnterZIP.Image = null;
            this.btnEnterZIP.InvertedColors = false;
            this.btnEnterZIP.Location = new System.Drawing.Point(341, 106);
            this.btnEnterZIP.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterZIP.Name = "btnEnterZIP";
            this.btnEnterZIP.Size = new System.Drawing.Size(56, 43);
            this.btnEnterZIP.TabIndex = 14;
            this.btnEnterZIP.TabStop = false;
            this.btnEnterZIP.Text = "...";
            this.btnEnterZIP.Click += new System.EventHandler(this.btnEnterZIP_Click);
            // 
            // lblZIP
            // 
            this.lblZIP.Location = new System.Drawing.Point(12, 119);
            this.lblZIP.Name = "lblZIP";
            this.lblZIP.Size = new System.Drawing.Size(81, 23);
            this.lblZIP.TabIndex = 12;
            this.lblZIP.Text = "ZIP";
            // 
            // tbZIP
            // 
            this.tbZIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbZIP.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbZIP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbZIP.Location = new System.Drawing.Point(138, 106);
            this.tbZIP.MaxLength = 10;
            this.tbZIP.Name = "tbZIP";
            this.tbZIP.Size = new System.Drawing.Size(197, 43);
            this.tbZIP.TabIndex = 13;
            // 
            // btnEnterCity
            // 
            this.btnEnterCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterCity.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterCity.DisplaySkinCheckbox = false;
            this.btnEnterCity.DoubleClickToClick = true;
            this.btnEnterCity.DrawFocusRectangle = false;
            this.btnEnterCity.DrawInvalid = false;
            this.btnEnterCity.DrawPushed = false;
            this.btnEnterCity.DrawShadow = false;
            this.btnEnterCity.ForcedParent = null;
            this.btnEnterCity.Image = null;
            this.btnEnterCity.InvertedColors = false;
            this.btnEnterCity.Location = new System.Drawing.Point(704, 59);
            this.btnEnterCity.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterCity.Name = "btnEnterCity";
            this.btnEnterCity.Size = new System.Drawing.Size(56, 43);
            this.btnEnterCity.TabIndex = 11;
            this.btnEnterCity.TabStop = false;
            this.btnEnterCity.Text = "...";
            this.btnEnterCity.Click += new System.EventHandler(this.btnEnterCity_Click);
            // 
            // lblCity
            // 
            this.lblCity.Location = new System.Drawing.Point(405, 76);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(100, 23);
            this.lblCity.TabIndex = 9;
            this.lblCity.Text = "City";
            // 
            // tbCity
            // 
            this.tbCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbCity.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbCity.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbCity.Location = new System.Drawing.Point(511, 59);
            this.tbCity.MaxLength = 40;
            this.tbCity.Name = "tbCity";
            this.tbCity.Size = new System.Drawing.Size(181, 43);
            this.tbCity.TabIndex = 10;
            // 
            // btnEnterStreet
            // 
            this.btnEnterStreet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterStreet.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterStreet.DisplaySkinCheckbox = false;
            this.btnEnterStreet.DoubleClickToClick = true;
            this.btnEnterStreet.DrawFocusRectangle = false;
            this.btnEnterStreet.DrawInvalid = false;
            this.btnEnterStreet.DrawPushed = false;
            this.btnEnterStreet.DrawShadow = false;
            this.btnEnterStreet.ForcedParent = null;
            this.btnEnterStreet.Image = null;
            this.btnEnterStreet.InvertedColors = false;
            this.btnEnterStreet.Location = new System.Drawing.Point(341, 59);
            this.btnEnterStreet.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterStreet.Name = "btnEnterStreet";
            this.btnEnterStreet.Size = new System.Drawing.Size(56, 43);
            this.btnEnterStreet.TabIndex = 8;
            this.btnEnterStreet.TabStop = false;
            this.btnEnterStreet.Text = "...";
            this.btnEnterStreet.Click += new System.EventHandler(this.btnEnterStreet_Click);
            // 
            // lblStreet
            // 
            this.lblStreet.Location = new System.Drawing.Point(12, 76);
            this.lblStreet.Name = "lblStreet";
            this.lblStreet.Size = new System.Drawing.Size(112, 23);
            this.lblStreet.TabIndex = 6;
            this.lblStreet.Text = "Street";
            // 
            // tbStreet
            // 
            this.tbStreet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbStreet.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbStreet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbStreet.Location = new System.Drawing.Point(138, 59);
            this.tbStreet.MaxLength = 40;
            this.tbStreet.Name = "tbStreet";
            this.tbStreet.Size = new System.Drawing.Size(197, 43);
            this.tbStreet.TabIndex = 7;
            // 
            // btnPrintData
            // 
            this.btnPrintData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrintData.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPrintData.DisplaySkinCheckbox = false;
            this.btnPrintData.DoubleClickToClick = true;
            this.btnPrintData.DrawFocusRectangle = false;
            this.btnPrintData.DrawInvalid = false;
            this.btnPrintData.DrawPushed = false;
            this.btnPrintData.DrawShadow = false;
            this.btnPrintData.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintData.ForcedParent = null;
            this.btnPrintData.Image = null;
            this.btnPrintData.InvertedColors = false;
            this.btnPrintData.Location = new System.Drawing.Point(14, 571);
            this.btnPrintData.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnPrintData.Name = "btnPrintData";
            this.btnPrintData.Size = new System.Drawing.Size(207, 52);
            this.btnPrintData.TabIndex = 59;
            this.btnPrintData.TabStop = false;
            this.btnPrintData.Text = "Print data";
            this.btnPrintData.Click += new System.EventHandler(this.btnPrintData_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAccept.DisplaySkinCheckbox = false;
            this.btnAccept.DoubleClickToClick = true;
            this.btnAccept.DrawFocusRectangle = false;
            this.btnAccept.DrawInvalid = false;
            this.btnAccept.DrawPushed = false;
            this.btnAccept.DrawShadow = false;
            this.btnAccept.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccept.ForcedParent = null;
            this.btnAccept.Image = null;
            this.btnAccept.InvertedColors = false;
            this.btnAccept.Location = new System.Drawing.Point(364, 571);
            this.btnAccept.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(180, 52);
            this.btnAccept.TabIndex = 60;
            this.btnAccept.TabStop = false;
            this.btnAccept.Text = "Accept";
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DisplaySkinCheckbox = false;
            this.btnCancel.DoubleClickToClick = true;
            this.btnCancel.DrawFocusRectangle = false;
            this.btnCancel.DrawInvalid = false;
            this.btnCancel.DrawPushed = false;
            this.btnCancel.DrawShadow = false;
            this.btnCancel.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForcedParent = null;
            this.btnCancel.Image = null;
            this.btnCancel.InvertedColors = false;
            this.btnCancel.Location = new System.Drawing.Point(572, 571);
            this.btnCancel.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(180, 52);
            this.btnCancel.TabIndex = 61;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnEnterEmail
            // 
            this.btnEnterEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterEmail.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterEmail.DisplaySkinCheckbox = false;
            this.btnEnterEmail.DoubleClickToClick = true;
            this.btnEnterEmail.DrawFocusRectangle = false;
            this.btnEnterEmail.DrawInvalid = false;
            this.btnEnterEmail.DrawPushed = false;
            this.btnEnterEmail.DrawShadow = false;
            this.btnEnterEmail.ForcedParent = null;
            this.btnEnterEmail.Image = null;
            this.btnEnterEmail.InvertedColors = false;
            this.btnEnterEmail.Location = new System.Drawing.Point(704, 292);
            this.btnEnterEmail.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterEmail.Name = "btnEnterEmail";
            this.btnEnterEmail.Size = new System.Drawing.Size(56, 40);
            this.btnEnterEmail.TabIndex = 43;
            this.btnEnterEmail.TabStop = false;
            this.btnEnterEmail.Text = "...";
            this.btnEnterEmail.Click += new System.EventHandler(this.btnEnterEmail_Click);
            // 
            // lblEmail
            // 
            this.lblEmail.Location = new System.Drawing.Point(321, 303);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(108, 23);
            this.lblEmail.TabIndex = 41;
            this.lblEmail.Text = "E-mail";
            // 
            // tbEmail
            // 
            this.tbEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbEmail.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbEmail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbEmail.Location = new System.Drawing.Point(485, 290);
            this.tbEmail.MaxLength = 100;
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(207, 43);
            this.tbEmail.TabIndex = 42;
            // 
            // btnEnterCountry
            // 
            this.btnEnterCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterCountry.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterCountry.DisplaySkinCheckbox = false;
            this.btnEnterCountry.DoubleClickToClick = true;
            this.btnEnterCountry.DrawFocusRectangle = false;
            this.btnEnterCountry.DrawInvalid = false;
            this.btnEnterCountry.DrawPushed = false;
            this.btnEnterCountry.DrawShadow = false;
            this.btnEnterCountry.ForcedParent = null;
            this.btnEnterCountry.Image = null;
            this.btnEnterCountry.InvertedColors = false;
            this.btnEnterCountry.Location = new System.Drawing.Point(341, 152);
            this.btnEnterCountry.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterCountry.Name = "btnEnterCountry";
            this.btnEnterCountry.Size = new System.Drawing.Size(56, 43);
            this.btnEnterCountry.TabIndex = 20;
            this.btnEnterCountry.TabStop = false;
            this.btnEnterCountry.Text = "...";
            this.btnEnterCountry.Click += new System.EventHandler(this.btnEnterCountry_Click);
            // 
            // lblCountry
            // 
            this.lblCountry.Location = new System.Drawing.Point(12, 165);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(96, 23);
            this.lblCountry.TabIndex = 18;
            this.lblCountry.Text = "Country";
            // 
            // tbCountry
            // 
            this.tbCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbCountry.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbCountry.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbCountry.Location = new System.Drawing.Point(138, 152);
            this.tbCountry.MaxLength = 20;
            this.tbCountry.Name = "tbCountry";
            this.tbCountry.Size = new System.Drawing.Size(197, 43);
            this.tbCountry.TabIndex = 19;
            // 
            // btnAnniversaryDay
            // 
            this.btnAnniversaryDay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnniversaryDay.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAnniversaryDay.DisplaySkinCheckbox = false;
            this.btnAnniversaryDay.DoubleClickToClick = true;
            this.btnAnniversaryDay.DrawFocusRectangle = false;
            this.btnAnniversaryDay.DrawInvalid = false;
            this.btnAnniversaryDay.DrawPushed = false;
            this.btnAnniversaryDay.DrawShadow = false;
            this.btnAnniversaryDay.ForcedParent = null;
            this.btnAnniversaryDay.Image = null;
            this.btnAnniversaryDay.InvertedColors = false;
            this.btnAnniversaryDay.Location = new System.Drawing.Point(256, 244);
            this.btnAnniversaryDay.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAnniversaryDay.Name = "btnAnniversaryDay";
            this.btnAnniversaryDay.Size = new System.Drawing.Size(56, 40);
            this.btnAnniversaryDay.TabIndex = 33;
            this.btnAnniversaryDay.TabStop = false;
            this.btnAnniversaryDay.Text = "...";
            this.btnAnniversaryDay.Click += new System.EventHandler(this.btnAnniversaryDay_Click);
            // 
            // btnAnniversaryMonth
            // 
            this.btnAnniversaryMonth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnniversaryMonth.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAnniversaryMonth.DisplaySkinCheckbox = false;
            this.btnAnniversaryMonth.DoubleClickToClick = true;
            this.btnAnniversaryMonth.DrawFocusRectangle = false;
            this.btnAnniversaryMonth.DrawInvalid = false;
            this.btnAnniversaryMonth.DrawPushed = false;
            this.btnAnniversaryMonth.DrawShadow = false;
            this.btnAnniversaryMonth.ForcedParent = null;
            this.btnAnniversaryMonth.Image = null;
            this.btnAnniversaryMonth.InvertedColors = false;
            this.btnAnniversaryMonth.Location = new System.Drawing.Point(462, 247);
            this.btnAnniversaryMonth.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAnniversaryMonth.Name = "btnAnniversaryMonth";
            this.btnAnniversaryMonth.Size = new System.Drawing.Size(56, 40);
            this.btnAnniversaryMonth.TabIndex = 36;
            this.btnAnniversaryMonth.TabStop = false;
            this.btnAnniversaryMonth.Text = "...";
            this.btnAnniversaryMonth.Click += new System.EventHandler(this.btnAnniversaryMonth_Click);
            // 
            // btnAnniversaryYear
            // 
            this.btnAnniversaryYear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnniversaryYear.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAnniversaryYear.DisplaySkinCheckbox = false;
            this.btnAnniversaryYear.DoubleClickToClick = true;
            this.btnAnniversaryYear.DrawFocusRectangle = false;
            this.btnAnniversaryYear.DrawInvalid = false;
            this.btnAnniversaryYear.DrawPushed = false;
            this.btnAnniversaryYear.DrawShadow = false;
            this.btnAnniversaryYear.ForcedParent = null;
            this.btnAnniversaryYear.Image = null;
            this.btnAnniversaryYear.InvertedColors = false;
            this.btnAnniversaryYear.Location = new System.Drawing.Point(704, 247);
            this.btnAnniversaryYear.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAnniversaryYear.Name = "btnAnniversaryYear";
            this.btnAnniversaryYear.Size = new System.Drawing.Size(56, 40);
            this.btnAnniversaryYear.TabIndex = 39;
            this.btnAnniversaryYear.TabStop = false;
            this.btnAnniversaryYear.Text = "...";
            this.btnAnniversaryYear.Click += new System.EventHandler(this.btnAnniversaryYear_Click);
            // 
            // tbAnniversaryDay
            // 
            this.tbAnniversaryDay.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbAnniversaryDay.Location = new System.Drawing.Point(203, 252);
            this.tbAnniversaryDay.MaxLength = 2;
            this.tbAnniversaryDay.Name = "tbAnniversaryDay";
            this.tbAnniversaryDay.Size = new System.Drawing.Size(47, 29);
            this.tbAnniversaryDay.TabIndex = 32;
            // 
            // lblAnniversaryDay
            // 
            this.lblAnniversaryDay.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnniversaryDay.Location = new System.Drawing.Point(152, 255);
            this.lblAnniversaryDay.Name = "lblAnniversaryDay";
            this.lblAnniversaryDay.Size = new System.Drawing.Size(45, 24);
            this.lblAnniversaryDay.TabIndex = 31;
            this.lblAnniversaryDay.Text = "Day";
            // 
            // tbAnniversaryMonth
            // 
            this.tbAnniversaryMonth.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbAnniversaryMonth.Location = new System.Drawing.Point(409, 250);
            this.tbAnniversaryMonth.MaxLength = 2;
            this.tbAnniversaryMonth.Name = "tbAnniversaryMonth";
            this.tbAnniversaryMonth.Size = new System.Drawing.Size(47, 29);
            this.tbAnniversaryMonth.TabIndex = 35;
            // 
            // lblAnniversaryMonth
            // 
            this.lblAnniversaryMonth.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnniversaryMonth.Location = new System.Drawing.Point(321, 257);
            this.lblAnniversaryMonth.Name = "lblAnniversaryMonth";
            this.lblAnniversaryMonth.Size = new System.Drawing.Size(68, 24);
            this.lblAnniversaryMonth.TabIndex = 34;
            this.lblAnniversaryMonth.Text = "Month";
            // 
            // tbAnniversaryYear
            // 
            this.tbAnniversaryYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbAnniversaryYear.Location = new System.Drawing.Point(645, 252);
            this.tbAnniversaryYear.MaxLength = 4;
            this.tbAnniversaryYear.Name = "tbAnniversaryYear";
            this.tbAnniversaryYear.Size = new System.Drawing.Size(47, 29);
            this.tbAnniversaryYear.TabIndex = 38;
            // 
            // lblAnniversaryYear
            // 
            this.lblAnniversaryYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnniversaryYear.Location = new System.Drawing.Point(586, 255);
            this.lblAnniversaryYear.Name = "lblAnniversaryYear";
            this.lblAnniversaryYear.Size = new System.Drawing.Size(53, 24);
            this.lblAnniversaryYear.TabIndex = 37;
            this.lblAnniversaryYear.Text = "Year";
            // 
            // lblAnniversary
            // 
            this.lblAnniversary.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnniversary.Location = new System.Drawing.Point(12, 255);
            this.lblAnniversary.Name = "lblAnniversary";
            this.lblAnniversary.Size = new System.Drawing.Size(120, 24);
            this.lblAnniversary.TabIndex = 30;
            this.lblAnniversary.Text = "Anniversary";
            // 
            // btnEnterC_O
            // 
            this.btnEnterC_O.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterC_O.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterC_O.DisplaySkinCheckbox = false;
            this.btnEnterC_O.DoubleClickToClick = true;
            this.btnEnterC_O.DrawFocusRectangle = false;
            this.btnEnterC_O.DrawInvalid = false;
            this.btnEnterC_O.DrawPushed = false;
            this.btnEnterC_O.DrawShadow = false;
            this.btnEnterC_O.ForcedParent = null;
            this.btnEnterC_O.Image = null;
            this.btnEnterC_O.InvertedColors = false;
            this.btnEnterC_O.Location = new System.Drawing.Point(704, 152);
            this.btnEnterC_O.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterC_O.Name = "btnEnterC_O";
            this.btnEnterC_O.Size = new System.Drawing.Size(56, 43);
            this.btnEnterC_O.TabIndex = 23;
            this.btnEnterC_O.TabStop = false;
            this.btnEnterC_O.Text = "...";
            this.btnEnterC_O.Click += new System.EventHandler(this.btnEnterC_O_Click);
            // 
            // lblC_O
            // 
            this.lblC_O.Location = new System.Drawing.Point(403, 165);
            this.lblC_O.Name = "lblC_O";
            this.lblC_O.Size = new System.Drawing.Size(55, 23);
            this.lblC_O.TabIndex = 21;
            this.lblC_O.Text = "C/O";
            // 
            // tbC_O
            // 
            this.tbC_O.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbC_O.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbC_O.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbC_O.Location = new System.Drawing.Point(511, 152);
            this.tbC_O.MaxLength = 40;
            this.tbC_O.Name = "tbC_O";
            this.tbC_O.Size = new System.Drawing.Size(181, 43);
            this.tbC_O.TabIndex = 22;
            // 
            // btnEnterTitle
            // 
            this.btnEnterTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterTitle.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterTitle.DisplaySkinCheckbox = false;
            this.btnEnterTitle.DoubleClickToClick = true;
            this.btnEnterTitle.DrawFocusRectangle = false;
            this.btnEnterTitle.DrawInvalid = false;
            this.btnEnterTitle.DrawPushed = false;
            this.btnEnterTitle.DrawShadow = false;
            this.btnEnterTitle.ForcedParent = null;
            this.btnEnterTitle.Image = null;
            this.btnEnterTitle.InvertedColors = false;
            this.btnEnterTitle.Location = new System.Drawing.Point(704, 12);
            this.btnEnterTitle.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterTitle.Name = "btnEnterTitle";
            this.btnEnterTitle.Size = new System.Drawing.Size(56, 43);
            this.btnEnterTitle.TabIndex = 5;
            this.btnEnterTitle.TabStop = false;
            this.btnEnterTitle.Text = "...";
            this.btnEnterTitle.Click += new System.EventHandler(this.btnEnterTitle_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(399, 24);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(74, 23);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "Title";
            // 
            // tbTitle
            // 
            this.tbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbTitle.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbTitle.Location = new System.Drawing.Point(511, 12);
            this.tbTitle.MaxLength = 10;
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(181, 43);
            this.tbTitle.TabIndex = 4;
            // 
            // btnEnterPhone
            // 
            this.btnEnterPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterPhone.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterPhone.DisplaySkinCheckbox = false;
            this.btnEnterPhone.DoubleClickToClick = true;
            this.btnEnterPhone.DrawFocusRectangle = false;
            this.btnEnterPhone.DrawInvalid = false;
            this.btnEnterPhone.DrawPushed = false;
            this.btnEnterPhone.DrawShadow = false;
            this.btnEnterPhone.ForcedParent = null;
            this.btnEnterPhone.Image = null;
            this.btnEnterPhone.InvertedColors = false;
            this.btnEnterPhone.Location = new System.Drawing.Point(704, 337);
            this.btnEnterPhone.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterPhone.Name = "btnEnterPhone";
            this.btnEnterPhone.Size = new System.Drawing.Size(56, 40);
            this.btnEnterPhone.TabIndex = 46;
            this.btnEnterPhone.TabStop = false;
            this.btnEnterPhone.Text = "...";
            this.btnEnterPhone.Click += new System.EventHandler(this.btnEnterPhone_Click);
            // 
            // lblPhone
            // 
            this.lblPhone.Location = new System.Drawing.Point(321, 352);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(98, 23);
            this.lblPhone.TabIndex = 44;
            this.lblPhone.Text = "Phone";
            // 
            // tbPhone
            // 
            this.tbPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbPhone.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbPhone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbPhone.Location = new System.Drawing.Point(485, 335);
            this.tbPhone.MaxLength = 20;
            this.tbPhone.Name = "tbPhone";
            this.tbPhone.Size = new System.Drawing.Size(207, 43);
            this.tbPhone.TabIndex = 45;
            // 
            // btnEnterFax
            // 
            this.btnEnterFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterFax.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterFax.DisplaySkinCheckbox = false;
            this.btnEnterFax.DoubleClickToClick = true;
            this.btnEnterFax.DrawFocusRectangle = false;
            this.btnEnterFax.DrawInvalid = false;
            this.btnEnterFax.DrawPushed = false;
            this.btnEnterFax.DrawShadow = false;
            this.btnEnterFax.ForcedParent = null;
            this.btnEnterFax.Image = null;
            this.btnEnterFax.InvertedColors = false;
            this.btnEnterFax.Location = new System.Drawing.Point(704, 382);
            this.btnEnterFax.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterFax.Name = "btnEnterFax";
            this.btnEnterFax.Size = new System.Drawing.Size(56, 40);
            this.btnEnterFax.TabIndex = 49;
            this.btnEnterFax.TabStop = false;
            this.btnEnterFax.Text = "...";
            this.btnEnterFax.Click += new System.EventHandler(this.btnEnterFax_Click);
            // 
            // lblFax
            // 
            this.lblFax.Location = new System.Drawing.Point(321, 393);
            this.lblFax.Name = "lblFax";
            this.lblFax.Size = new System.Drawing.Size(49, 23);
            this.lblFax.TabIndex = 47;
            this.lblFax.Text = "Fax";
            // 
            // tbFax
            // 
            this.tbFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbFax.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbFax.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbFax.Location = new System.Drawing.Point(485, 380);
            this.tbFax.MaxLength = 20;
            this.tbFax.Name = "tbFax";
            this.tbFax.Size = new System.Drawing.Size(207, 43);
            this.tbFax.TabIndex = 48;
            // 
            // lblVatNum
            // 
            this.lblVatNum.Location = new System.Drawing.Point(403, 211);
            this.lblVatNum.Name = "lblVatNum";
            this.lblVatNum.Size = new System.Drawing.Size(102, 23);
            this.lblVatNum.TabIndex = 27;
            this.lblVatNum.Text = "VAT Num";
            // 
            // tbVatNum
            // 
            this.tbVatNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbVatNum.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbVatNum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbVatNum.Location = new System.Drawing.Point(511, 199);
            this.tbVatNum.MaxLength = 10;
            this.tbVatNum.Name = "tbVatNum";
            this.tbVatNum.Size = new System.Drawing.Size(181, 43);
            this.tbVatNum.TabIndex = 28;
            // 
            // lblFiscalCode
            // 
            this.lblFiscalCode.Location = new System.Drawing.Point(10, 209);
            this.lblFiscalCode.Name = "lblFiscalCode";
            this.lblFiscalCode.Size = new System.Drawing.Size(122, 23);
            this.lblFiscalCode.TabIndex = 24;
            this.lblFiscalCode.Text = "Fiscal Code";
            // 
            // tbFiscalCode
            // 
            this.tbFiscalCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbFiscalCode.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbFiscalCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbFiscalCode.Location = new System.Drawing.Point(138, 199);
            this.tbFiscalCode.MaxLength = 20;
            this.tbFiscalCode.Name = "tbFiscalCode";
            this.tbFiscalCode.Size = new System.Drawing.Size(197, 43);
            this.tbFiscalCode.TabIndex = 25;
            // 
            // btnEnterVatNum
            // 
            this.btnEnterVatNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterVatNum.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterVatNum.DisplaySkinCheckbox = false;
            this.btnEnterVatNum.DoubleClickToClick = true;
            this.btnEnterVatNum.DrawFocusRectangle = false;
            this.btnEnterVatNum.DrawInvalid = false;
            this.btnEnterVatNum.DrawPushed = false;
            this.btnEnterVatNum.DrawShadow = false;
            this.btnEnterVatNum.ForcedParent = null;
            this.btnEnterVatNum.Image = null;
            this.btnEnterVatNum.InvertedColors = false;
            this.btnEnterVatNum.Location = new System.Drawing.Point(704, 199);
            this.btnEnterVatNum.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterVatNum.Name = "btnEnterVatNum";
            this.btnEnterVatNum.Size = new System.Drawing.Size(56, 43);
            this.btnEnterVatNum.TabIndex = 29;
            this.btnEnterVatNum.TabStop = false;
            this.btnEnterVatNum.Text = "...";
            this.btnEnterVatNum.Click += new System.EventHandler(this.btnEnterVatNum_Click);
            // 
            // btnEnterFiscalCode
            // 
            this.btnEnterFiscalCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterFiscalCode.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterFiscalCode.DisplaySkinCheckbox = false;
            this.btnEnterFiscalCode.DoubleClickToClick = true;
            this.btnEnterFiscalCode.DrawFocusRectangle = false;
            this.btnEnterFiscalCode.DrawInvalid = false;
            this.btnEnterFiscalCode.DrawPushed = false;
            this.btnEnterFiscalCode.DrawShadow = false;
            this.btnEnterFiscalCode.ForcedParent = null;
            this.btnEnterFiscalCode.Image = null;
            this.btnEnterFiscalCode.InvertedColors = false;
            this.btnEnterFiscalCode.Location = new System.Drawing.Point(341, 199);
            this.btnEnterFiscalCode.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterFiscalCode.Name = "btnEnterFiscalCode";
            this.btnEnterFiscalCode.Size = new System.Drawing.Size(56, 43);
            this.btnEnterFiscalCode.TabIndex = 26;
            this.btnEnterFiscalCode.TabStop = false;
            this.btnEnterFiscalCode.Text = "...";
            this.btnEnterFiscalCode.Click += new System.EventHandler(this.btnEnterFiscalCode_Click);
            // 
            // btnEnterBillingZipCode
            // 
            this.btnEnterBillingZipCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterBillingZipCode.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterBillingZipCode.DisplaySkinCheckbox = false;
            this.btnEnterBillingZipCode.DoubleClickToClick = true;
            this.btnEnterBillingZipCode.DrawFocusRectangle = false;
            this.btnEnterBillingZipCode.DrawInvalid = false;
            this.btnEnterBillingZipCode.DrawPushed = false;
            this.btnEnterBillingZipCode.DrawShadow = false;
            this.btnEnterBillingZipCode.ForcedParent = null;
            this.btnEnterBillingZipCode.Image = null;
            this.btnEnterBillingZipCode.InvertedColors = false;
            this.btnEnterBillingZipCode.Location = new System.Drawing.Point(704, 517);
            this.btnEnterBillingZipCode.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterBillingZipCode.Name = "btnEnterBillingZipCode";
            this.btnEnterBillingZipCode.Size = new System.Drawing.Size(56, 40);
            this.btnEnterBillingZipCode.TabIndex = 58;
            this.btnEnterBillingZipCode.TabStop = false;
            this.btnEnterBillingZipCode.Text = "...";
            this.btnEnterBillingZipCode.Click += new System.EventHandler(this.btnEnterBillingZipCode_Click);
            // 
            // tbBillingZipCode
            // 
            this.tbBillingZipCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbBillingZipCode.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbBillingZipCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbBillingZipCode.Location = new System.Drawing.Point(485, 515);
            this.tbBillingZipCode.MaxLength = 10;
            this.tbBillingZipCode.Name = "tbBillingZipCode";
            this.tbBillingZipCode.Size = new System.Drawing.Size(207, 43);
            this.tbBillingZipCode.TabIndex = 57;
            // 
            // lblBillingZipCode
            // 
            this.lblBillingZipCode.Location = new System.Drawing.Point(321, 532);
            this.lblBillingZipCode.Name = "lblBillingZipCode";
            this.lblBillingZipCode.Size = new System.Drawing.Size(155, 23);
            this.lblBillingZipCode.TabIndex = 56;
            this.lblBillingZipCode.Text = "Billing Zip Code";
            // 
            // btnEnterBillingCity
            // 
            this.btnEnterBillingCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterBillingCity.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterBillingCity.DisplaySkinCheckbox = false;
            this.btnEnterBillingCity.DoubleClickToClick = true;
            this.btnEnterBillingCity.DrawFocusRectangle = false;
            this.btnEnterBillingCity.DrawInvalid = false;
            this.btnEnterBillingCity.DrawPushed = false;
            this.btnEnterBillingCity.DrawShadow = false;
            this.btnEnterBillingCity.ForcedParent = null;
            this.btnEnterBillingCity.Image = null;
            this.btnEnterBillingCity.InvertedColors = false;
            this.btnEnterBillingCity.Location = new System.Drawing.Point(704, 471);
            this.btnEnterBillingCity.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterBillingCity.Name = "btnEnterBillingCity";
            this.btnEnterBillingCity.Size = new System.Drawing.Size(56, 40);
            this.btnEnterBillingCity.TabIndex = 55;
            this.btnEnterBillingCity.TabStop = false;
            this.btnEnterBillingCity.Text = "...";
            this.btnEnterBillingCity.Click += new System.EventHandler(this.btnEnterBillingCity_Click);
            // 
            // tbBillingCity
            // 
            this.tbBillingCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbBillingCity.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbBillingCity.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbBillingCity.Location = new System.Drawing.Point(485, 470);
            this.tbBillingCity.MaxLength = 40;
            this.tbBillingCity.Name = "tbBillingCity";
            this.tbBillingCity.Size = new System.Drawing.Size(207, 43);
            this.tbBillingCity.TabIndex = 54;
            // 
            // lblBillingCity
            // 
            this.lblBillingCity.Location = new System.Drawing.Point(321, 486);
            this.lblBillingCity.Name = "lblBillingCity";
            this.lblBillingCity.Size = new System.Drawing.Size(155, 23);
            this.lblBillingCity.TabIndex = 53;
            this.lblBillingCity.Text = "Billing City";
            // 
            // btnEnterBillingAddress
            // 
            this.btnEnterBillingAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterBillingAddress.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterBillingAddress.DisplaySkinCheckbox = false;
            this.btnEnterBillingAddress.DoubleClickToClick = true;
            this.btnEnterBillingAddress.DrawFocusRectangle = false;
            this.btnEnterBillingAddress.DrawInvalid = false;
            this.btnEnterBillingAddress.DrawPushed = false;
            this.btnEnterBillingAddress.DrawShadow = false;
            this.btnEnterBillingAddress.ForcedParent = null;
            this.btnEnterBillingAddress.Image = null;
            this.btnEnterBillingAddress.InvertedColors = false;
            this.btnEnterBillingAddress.Location = new System.Drawing.Point(704, 427);
            this.btnEnterBillingAddress.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterBillingAddress.Name = "btnEnterBillingAddress";
            this.btnEnterBillingAddress.Size = new System.Drawing.Size(56, 40);
            this.btnEnterBillingAddress.TabIndex = 52;
            this.btnEnterBillingAddress.TabStop = false;
            this.btnEnterBillingAddress.Text = "...";
            this.btnEnterBillingAddress.Click += new System.EventHandler(this.btnEnterBillingAddress_Click);
            // 
            // tbBillingAddress
            // 
            this.tbBillingAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbBillingAddress.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbBillingAddress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbBillingAddress.Location = new System.Drawing.Point(485, 425);
            this.tbBillingAddress.MaxLength = 100;
            this.tbBillingAddress.Name = "tbBillingAddress";
            this.tbBillingAddress.Size = new System.Drawing.Size(207, 43);
            this.tbBillingAddress.TabIndex = 51;
            // 
            // lblBillingAddress
            // 
            this.lblBillingAddress.Location = new System.Drawing.Point(321, 442);
            this.lblBillingAddress.Name = "lblBillingAddress";
            this.lblBillingAddress.Size = new System.Drawing.Size(155, 23);
            this.lblBillingAddress.TabIndex = 50;
            this.lblBillingAddress.Text = "Billing Address";
            // 
            // lbAdditionalCardNum
            // 
            this.lbAdditionalCardNum.AutomaticScrollHandling = false;
            this.lbAdditionalCardNum.BackColor = System.Drawing.SystemColors.Window;
            this.lbAdditionalCardNum.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbAdditionalCardNum.ButtonsOnLeft = false;
            this.lbAdditionalCardNum.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbAdditionalCardNum.DefaultListBackColor = System.Drawing.Color.White;
            this.lbAdditionalCardNum.DisableAlternateColors = false;
            this.lbAdditionalCardNum.DisplaySkinCheckbox = false;
            this.lbAdditionalCardNum.DrawInvalid = false;
            this.lbAdditionalCardNum.Header = null;
            this.lbAdditionalCardNum.ItemHeightPercent = 130F;
            this.lbAdditionalCardNum.Location = new System.Drawing.Point(12, 290);
            this.lbAdditionalCardNum.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbAdditionalCardNum.MultiSelect = false;
            this.lbAdditionalCardNum.Name = "lbAdditionalCardNum";
            this.lbAdditionalCardNum.ScrollButtonsPercentWidth = 13;
            this.lbAdditionalCardNum.ShowCloseButton = false;
            this.lbAdditionalCardNum.ShowLoadingIcon = false;
            this.lbAdditionalCardNum.ShowOfflineIcon = false;
            this.lbAdditionalCardNum.ShowP2POfflineIcon = null;
            this.lbAdditionalCardNum.ShowPrintButton = false;
            this.lbAdditionalCardNum.ShowSelectAllButton = false;
            this.lbAdditionalCardNum.ShowStatusPanel = false;
            this.lbAdditionalCardNum.ShowTrainingBackground = false;
            this.lbAdditionalCardNum.Size = new System.Drawing.Size(300, 271);
            this.lbAdditionalCardNum.TabIndex = 40;
            this.lbAdditionalCardNum.Text = "posListBox1";
            this.lbAdditionalCardNum.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbAdditionalCardNum_ListClick);
            this.lbAdditionalCardNum.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbAdditionalCardNum_MouseClick);
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(12, 25);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(112, 23);
            this.lbName.TabIndex = 0;
            this.lbName.Text = "Name";
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbName.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbName.Location = new System.Drawing.Point(138, 12);
            this.tbName.MaxLength = 40;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(197, 43);
            this.tbName.TabIndex = 1;
            // 
            // btnEnterName
            // 
            this.btnEnterName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterName.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnterName.DisplaySkinCheckbox = false;
            this.btnEnterName.DoubleClickToClick = true;
            this.btnEnterName.DrawFocusRectangle = false;
            this.btnEnterName.DrawInvalid = false;
            this.btnEnterName.DrawPushed = false;
            this.btnEnterName.DrawShadow = false;
            this.btnEnterName.ForcedParent = null;
            this.btnEnterName.Image = null;
            this.btnEnterName.InvertedColors = false;
            this.btnEnterName.Location = new System.Drawing.Point(341, 12);
            this.btnEnterName.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnterName.Name = "btnEnterName";
            this.btnEnterName.Size = new System.Drawing.Size(56, 43);
            this.btnEnterName.TabIndex = 2;
            this.btnEnterName.TabStop = false;
            this.btnEnterName.Text = "...";
            this.btnEnterName.Click += new System.EventHandler(this.btnEnterName_Click);
            // 
            // CustomerModificationForm
            // 
            this.ClientSize = new System.Drawing.Size(772, 627);
            this.ControlBox = false;
            this.Controls.Add(this.btnEnterName);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.lbAdditionalCardNum);
            this.Controls.Add(this.btnEnterBillingZipCode);
            this.Controls.Add(this.tbBillingZipCode);
            this.Controls.Add(this.lblBillingZipCode);
            this.Controls.Add(this.btnEnterBillingCity);
            this.Controls.Add(this.tbBillingCity);
            this.Controls.Add(this.lblBillingCity);
            this.Controls.Add(this.btnEnterBillingAddress);
            this.Controls.Add(this.tbBillingAddress);
            this.Controls.Add(this.lblBillingAddress);
            this.Controls.Add(this.btnEnterVatNum);
            this.Controls.Add(this.btnEnterFiscalCode);
            this.Controls.Add(this.lblVatNum);
            this.Controls.Add(this.tbVatNum);
            this.Controls.Add(this.lblFiscalCode);
            this.Controls.Add(this.tbFiscalCode);
            this.Controls.Add(this.btnEnterFax);
            this.Controls.Add(this.lblFax);
            this.Controls.Add(this.tbFax);
            this.Controls.Add(this.btnEnterPhone);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.tbPhone);
            this.Controls.Add(this.btnEnterC_O);
            this.Controls.Add(this.lblC_O);
            this.Controls.Add(this.tbC_O);
            this.Controls.Add(this.btnEnterTitle);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.lblAnniversary);
            this.Controls.Add(this.btnAnniversaryDay);
            this.Controls.Add(this.btnAnniversaryMonth);
            this.Controls.Add(this.btnAnniversaryYear);
            this.Controls.Add(this.tbAnniversaryDay);
            this.Controls.Add(this.lblAnniversaryDay);
            this.Controls.Add(this.tbAnniversaryMonth);
            this.Controls.Add(this.lblAnniversaryMonth);
            this.Controls.Add(this.tbAnniversaryYear);
            this.Controls.Add(this.lblAnniversaryYear);
            this.Controls.Add(this.btnEnterCountry);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.tbCountry);
            this.Controls.Add(this.btnEnterEmail);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.btnPrintData);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnterProvince);
            this.Controls.Add(this.lblProvince);
            this.Controls.Add(this.tbState);
            this.Controls.Add(this.btnEnterZIP);
            this.Controls.Add(this.lblZIP);
            this.Controls.Add(this.tbZIP);
            this.Controls.Add(this.btnEnterCity);
            this.Controls.Add(this.lblCity);
            this.Controls.Add(this.tbCity);
            this.Controls.Add(this.btnEnterStreet);
            this.Controls.Add(this.lblStreet);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.tbStreet);
            this.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "CustomerModificationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.CustomerModificationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterProvince;
        protected System.Windows.Forms.Label lblProvince;
        /// <summary>
        /// Labelled Province. Filled from customer.State and saved to the country column.
        /// </summary>
        protected System.Windows.Forms.TextBox tbState;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterZIP;
        protected System.Windows.Forms.Label lblZIP;
        protected System.Windows.Forms.TextBox tbZIP;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterCity;
        protected System.Windows.Forms.Label lblCity;
        protected System.Windows.Forms.TextBox tbCity;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterStreet;
        private System.Windows.Forms.Label lblStreet;
        protected System.Windows.Forms.TextBox tbStreet;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnPrintData;
        /// <summary>
        /// Its handler closes the form only when UpdateCustomer succeeds.
        /// </summary>
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnAccept;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnCancel;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterEmail;
        private System.Windows.Forms.Label lblEmail;
        protected System.Windows.Forms.TextBox tbEmail;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterCountry;
        private System.Windows.Forms.Label lblCountry;
        /// <summary>
        /// Filled from customer.Country and saved to the nation column.
        /// </summary>
        protected System.Windows.Forms.TextBox tbCountry;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnAnniversaryDay;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnAnniversaryMonth;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnAnniversaryYear;
        /// <summary>
        /// The three anniversary boxes share one Validating handler. Their MaxLength values of 2, 2
        /// and 4 apply only to typed input.
        /// </summary>
        internal System.Windows.Forms.TextBox tbAnniversaryDay;
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblAnniversaryDay;
        internal System.Windows.Forms.TextBox tbAnniversaryMonth;
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblAnniversaryMonth;
        internal System.Windows.Forms.TextBox tbAnniversaryYear;
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblAnniversaryYear;
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.PosLabel lblAnniversary;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterC_O;
        private System.Windows.Forms.Label lblC_O;
        protected System.Windows.Forms.TextBox tbC_O;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterTitle;
        private System.Windows.Forms.Label lblTitle;
        protected System.Windows.Forms.TextBox tbTitle;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterPhone;
        private System.Windows.Forms.Label lblPhone;
        protected System.Windows.Forms.TextBox tbPhone;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterFax;
        private System.Windows.Forms.Label lblFax;
        protected System.Windows.Forms.TextBox tbFax;
        private System.Windows.Forms.Label lblVatNum;
        protected System.Windows.Forms.TextBox tbVatNum;
        private System.Windows.Forms.Label lblFiscalCode;
        protected System.Windows.Forms.TextBox tbFiscalCode;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterVatNum;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterFiscalCode;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterBillingZipCode;
        protected System.Windows.Forms.TextBox tbBillingZipCode;
        private System.Windows.Forms.Label lblBillingZipCode;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterBillingCity;
        protected System.Windows.Forms.TextBox tbBillingCity;
        private System.Windows.Forms.Label lblBillingCity;
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterBillingAddress;
        protected System.Windows.Forms.TextBox tbBillingAddress;
        private System.Windows.Forms.Label lblBillingAddress;
        /// <summary>
        /// Shows the header, one row per additional card number, and the guide line last. Its
        /// ListClick and MouseClick handlers cooperate through _skipRequest.
        /// </summary>
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox lbAdditionalCardNum;
        private System.Windows.Forms.Label lbName;
        protected System.Windows.Forms.TextBox tbName;
        /// <summary>
        /// Opens the keypad for the customer name, which is saved to the description column and to
        /// customer.Description.
        /// </summary>
        protected QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnEnterName;
        #endregion
    }
}
