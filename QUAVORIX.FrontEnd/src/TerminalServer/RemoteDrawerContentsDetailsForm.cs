/*
 * Lets the operator count one currency by denomination. Each row holds a quantity, the face amount
 * and their product, and a label shows the running sum. The caller sets SignMultiplier,
 * CurrencyDesc and optionally Details, then calls SetupForm, which copies Details, loads the
 * denominations from BL.DB and pre-fills the rows whose amount matches a copied value. Tapping a
 * row opens the numeric keypad and rewrites that row, and Reset page reloads the rows. Save
 * rebuilds Details from rows with a positive total and closes with OK, while Close returns Cancel
 * and leaves Details untouched.
 */
using System;
using QUAVORIX.Utilities;
using System.Collections.Generic;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Drawing;
using QUAVORIX.Core.DataClasses;
using static QUAVORIX.FrontEnd.UserInterface.DrawerContentsLogic;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.TerminalServer
{
    class RemoteDrawerContentsDetailsForm : RemoteForm
    {
        private RemoteLabel lblMessage;
        private RemoteListBox lbDetails;
        private RemoteLabel tabCurrencies;
        private RemoteLabel lblTotal;
        private RemoteButton btnClose;
        /// <summary>
        /// Factor applied to every keyed quantity and total. If it is left at its default of 0,
        /// every edit stores 0. With -1, an entry of 3 on a 20 note stores a quantity of -3 and a
        /// total of -60.
        /// </summary>
        public int SignMultiplier;

        private int currencyId;
        /// <summary>
        /// Database rows for the currency. Besides Amount and ID, they carry "quantity" and "total"
        /// values that this form sets through the indexer and later reads back.
        /// </summary>
        private DbCurrencyDenominations[] denominations;
        private decimal total;
        private BLogic BL;
        private DrawerCountItemHeader header;
        /// <summary>
        /// Input and output of the form. SetupForm reads it, and Save clears and refills this same
        /// list object.
        /// </summary>
        public List<DrawerCountItemDetail> Details;
        /// <summary>
        /// Working copy of Details holding only Quantity and Value. It is used only to pre-fill the
        /// rows in CreateDetailsList.
        /// </summary>
        private List<DrawerCountItemDetail> innerDetails;

        /// <summary>
        /// Currency name shown on the tab label and appended to the message label by SetupForm.
        /// </summary>
        public string CurrencyDesc;

        public RemoteDrawerContentsDetailsForm()
        {
            this.Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
            this.BackColor = Color.LightYellow;
            this.Name = "RemoteDrawerContentsDetailsForm";

            lblMessage = new RemoteLabel();
            lblMessage.BackColor = this.BackColor;
            lblMessage.BorderStyle = BorderStyles.BorderThin;
            lblMessage.Font = new Font("Tahoma", 10 * FontFactor, FontStyle.Bold);
            lblMessage.Format.LineAlignment = StringAlignment.Center;
            lblMessage.Format.Alignment = StringAlignment.Center;
            
            lblMessage.Bounds = ScaledRectangle(2, 2, 236, 32);
            this.AddControl(lblMessage);

            lbDetails = new RemoteListBox();
            lbDetails.Font = new Font("Tahoma", 9 * FontFactor);
            lbDetails.Bounds = ScaledRectangle(2, 36, 236, 194);
            lbDetails.ScrollButtonsPercentWidth = 8;
            lbDetails.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(lbDetails_ListClick);
            lbDetails.Visible = true;
            this.AddControl(lbDetails);

            tabCurrencies = new RemoteLabel();
            tabCurrencies.Bounds = ScaledRectangle(0, 229, 50, 22);
            tabCurrencies.BackColor = Color.LightGray;
            tabCurrencies.BorderStyle = BorderStyles.BorderThick;
            tabCurrencies.Font = new Font("Tahoma", 9 * FontFactor);
            tabCurrencies.Format.Alignment = StringAlignment.Center;
            tabCurrencies.Format.LineAlignment = StringAlignment.Center;
            tabCurrencies.Text = "Currencies";
            this.AddControl(tabCurrencies);

            lblTotal = new RemoteLabel();
            lblTotal.BorderStyle = BorderStyles.BorderThin;
            lblTotal.Font = new Font("Tahoma", 11 * FontFactor, FontStyle.Bold);
            lblTotal.Format.LineAlignment = StringAlignment.Far;
            lblTotal.Format.Alignment = StringAlignment.Far;
            lblTotal.BackColor = Color.White;
            lblTotal.Bounds = ScaledRectangle(122, 256, 115, 24);
            this.AddControl(lblTotal);

            RemoteButton btnSave;
            btnSave = new RemoteButton();
            btnSave.Font = new Font("Tahoma", 9 * FontFactor);
            btnSave.BackColor = Color.Lime;
            btnSave.Bounds = ScaledRectangle(1, 284, 59, 35);
            btnSave.Text = "Save";
            btnSave.Click += new EventHandler(btnSavePrint_Click);
            this.AddControl(btnSave);

            btnClose = new RemoteButton();
            btnClose.Font = btnSave.Font;
            btnClose.BackColor = Color.Yellow;
            btnClose.Bounds = ScaledRectangle(61, 284, 59, 35);
            btnClose.Text = "Close";
            btnClose.Click += new EventHandler(btnClose_Click);
            this.AddControl(btnClose);

            RemoteButton btnResetPage = new RemoteButton();
            btnResetPage.Font = btnSave.Font;
            btnResetPage.BackColor = Color.Red;
            btnResetPage.Bounds = ScaledRectangle(121, 284, 59, 35);
            btnResetPage.Text = "Reset page";
            btnResetPage.Click += new EventHandler(btnResetPage_Click);
            this.AddControl(btnResetPage);
        }

        public decimal Total
        {
            get { return total; }
        }
        
        public void SetupForm(BLogic BL, int currencyId, DrawerCountItemHeader header)
        {
            // The form is shown and then set invisible before its data is loaded. Refresh at the
            // end redraws it.
            this.Show();
            this.BL = BL;
            this.currencyId = currencyId;
            this.header = header;
            this.Visible = false;
            this.innerDetails = new List<DrawerCountItemDetail>();
            if (Details == null)
                Details = new List<DrawerCountItemDetail>();

            foreach (DrawerCountItemDetail d in this.Details)
            {
                DrawerCountItemDetail detail = new DrawerCountItemDetail(header);
                // Each copy gets the form's header, and only its quantity and value are taken from
                // the caller's entry. The IDs are set again in Save from the denomination rows.
                detail.Quantity = SafeConvert.ToDecimal(d.Quantity, null);
                detail.Value = SafeConvert.ToDecimal(d.Value, null);
                this.innerDetails.Add(detail);
            }

            // Loads the rows for the chosen currency. CreateDetailsList needs them before it can
            // match details and draw the list.
            denominations = BL.DB.GetCurrencyDenominations(currencyId);
            CreateDetailsList();

            this.tabCurrencies.Text = CurrencyDesc;
            // Appends rather than replaces, so the description is added after whatever text the
            // label already holds.
            lblMessage.Text += CurrencyDesc;

            this.Refresh();
        }

        public bool AcceptObject(object o)
        {
            return false;
        }

        private void lbDetails_ListClick(PosListBoxItem item)
        {
            // Edits the tapped row and then redraws it without jumping to the top, so the operator
            // keeps the scroll position.
            UpdateDenominations(item);
            RedrawDenominationsListbox(false);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Returns Cancel without touching Details, so the caller's list keeps the entries it
            // had before the form opened.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnResetPage_Click(object sender, EventArgs e)
        {
            ResetPage();
        }

        private void btnSavePrint_Click(object sender, EventArgs e)
        {
            Save();
        }

        public void Save()
        {
            // Details is rebuilt from scratch out of the denomination rows. Rows whose total is
            // zero or negative are left out, including totals made negative by a negative
            // SignMultiplier.
            Details.Clear();

            foreach (DbCurrencyDenominations denom in denominations)
                if (SafeConvert.ToDecimal(denom["total"], null) > 0)
                {
                    // Each saved entry takes its quantity from the row, its value from the face
                    // amount and its ID from the denomination.
                    DrawerCountItemDetail detail = new DrawerCountItemDetail(header);
                    detail.Quantity = SafeConvert.ToDecimal(denom["quantity"], null);
                    detail.Value = SafeConvert.ToDecimal(denom.Amount, null);
                    detail.ID = SafeConvert.ToInt32(denom.ID);
                    Details.Add(detail);
                }

            // Setting the result to OK closes the dialog with the refreshed Details ready for the
            // caller.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void CreateDetailsList()
        {
            
            // For each denomination, the first copied detail whose value equals the face amount
            // supplies the quantity. For example, a detail with value 50 and quantity 4 sets that
            // row's total to 200.
            foreach (DbCurrencyDenominations denom in denominations)
            {
                decimal amount = SafeConvert.ToDecimal(denom.Amount, null);

                if (innerDetails != null)
                {
                    foreach (DrawerCountItemDetail detail in innerDetails)
                    {
                        if (detail.Value == SafeConvert.ToDecimal(denom.Amount, null))
                        {
                            denom["quantity"] = detail.Quantity;
                            denom["total"] = detail.Quantity * amount;
                            break;
                        }
                    }
                }

            }
            
            // Redraws from the top, because this runs on first load and after a reset, when the
            // old scroll position no longer applies.
            RedrawDenominationsListbox(true);
        }

        public void RedrawDenominationsListbox(bool goTop)
        {
            // Remembers the current scroll offset, because clearing the list below would lose it.
            int topIndex = lbDetails.TopIndex;
            if (goTop)
                topIndex = 0;

            lbDetails.Clear();

            PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
            item.Font = new Font("Arial", 9, FontStyle.Bold);
            item.BackColor = Color.Khaki;

            item.AddItemCell(new PosListBoxItemCell(Trl.T("Qty") /*The qty amount of the currency */, ContentAlignment.TopRight, 25));
            item.AddItemCell(new PosListBoxItemCell(Trl.T("Amount") /*The amount of the currency */, ContentAlignment.TopRight, 25));
            item.AddItemCell(new PosListBoxItemCell(Trl.T("Total") /*The total of the currency */, ContentAlignment.TopRight, 25));

            // The bold khaki header row labels the three columns, each 25 percent wide.
            lbDetails.Header = item;

            foreach (DbCurrencyDenominations cb in denominations)
            {
                PosListBoxItem pItem = new PosListBoxItem(0, 0, 0, false);
                pItem.Font = new Font("Arial", 9, FontStyle.Regular);
                pItem.ForeColor = Color.DarkBlue;

                // A zero quantity is shown as an empty cell, so only the counted denominations
                // stand out. The total column is blanked the same way.
                if (SafeConvert.ToInt32(cb["QUANTITY"]) == 0)
                    pItem.AddItemCell(new PosListBoxItemCell("", ContentAlignment.TopCenter, 25));
                else
                    pItem.AddItemCell(new PosListBoxItemCell(SafeConvert.ToString(cb["quantity"]), ContentAlignment.TopRight, 25));

                pItem.AddItemCell(new PosListBoxItemCell(string.Format("{0:n}", cb.Amount), ContentAlignment.TopRight, 25));

                if (SafeConvert.ToInt32(cb["TOTAL"]) == 0)
                    pItem.AddItemCell(new PosListBoxItemCell("", ContentAlignment.TopCenter, 20));
                else
                    pItem.AddItemCell(new PosListBoxItemCell(string.Format("{0:n}", cb["total"]), ContentAlignment.TopRight, 25));

                // Keeps the database row on the item, so that lbDetails_ListClick can cast it back
                // and edit it directly.
                pItem.ItemObject = cb;

                lbDetails.AddItem(pItem);
            }

            // Restores the saved scroll offset and then recomputes the total from the rows,
            // because every redraw can follow an edit.
            lbDetails.TopIndex = topIndex;

            CalculateTotal();
        }

        public bool UpdateDenominations(PosListBoxItem item)
        {
            bool toReturn = false;
            // The row is changed in place, so CalculateTotal and Save see the change without any
            // copying.
            DbCurrencyDenominations cb = (DbCurrencyDenominations)item.ItemObject;
            decimal decValue = SafeConvert.ToDecimal(cb["quantity"], null);

            KeypadParameters param = new KeypadParameters(Trl.T("Insert quantity"));
            param.Decimals = 0;
            param.ShowAmounts = true;
            // The keypad accepts whole numbers only, up to 6 characters.
            param.MaxLength = 6;

            if (EditValue(param, ref decValue))
            {
                // Both the quantity and the total are multiplied by SignMultiplier, so the count
                // and its amount always carry the same sign.
                cb["quantity"] = decValue * SignMultiplier;
                cb["total"] = decValue * SafeConvert.ToDecimal(cb.Amount, null) * SignMultiplier;
                toReturn = true;
            }

            return toReturn;
        }

        private bool EditValue(KeypadParameters param, ref decimal decValue)
        {
            // A non-zero quantity is offered as the keypad's default. A zero leaves the keypad
            // empty.
            if (decValue != 0)
                param.DefaultValue = decValue.ToString("##,##0.#######", Trl.LocalFormat);

            KeypadResult res;
            // decValue is replaced only when the keypad returns true. Otherwise it keeps the value
            // it came in with, and false tells the caller to leave the row alone.
            if (BL.NumericKeypad(param, out res))
            {
                decValue = res.DecimalValue;
                return true;
            }
            return false;
        }

        private decimal CalculateTotal()
        {
            // Sums the "total" value of every row. Rows that were never counted add whatever their
            // total converts to.
            total = 0;

            foreach (DbCurrencyDenominations cb in denominations)
                total += SafeConvert.ToDecimal(cb["total"], null);

            // Shows the sum in the application's amount format and keeps it in the field behind
            // the Total property.
            lblTotal.Text = total.ToString(Trl.AmountFormatString, Trl.LocalFormat);
            return total;
        }

        public void ResetPage()
        {
            // Nothing changes unless the operator confirms the question.
            if (BL.MsgQuestion(Trl.T("This will clear current tab: continue?"), int.MaxValue))
            {
                // Emptying the copy and reloading the rows from the database means
                // CreateDetailsList finds no matches, so every count the caller passed in or typed
                // is dropped until the next Save.
                this.innerDetails.Clear();
                denominations = BL.DB.GetCurrencyDenominations(currencyId);
                CreateDetailsList();
            }
        }

    }
}
