/*
 * Runs a count sheet for the denominations of one currency within a drawer count. SetupForm copies
 * the incoming Details, loads the denomination rows and seeds each row's "quantity" and "total"
 * fields from that copy; from then on those rows hold the working state. Tapping a row opens a
 * numeric keypad, writes the signed quantity and total back into the row and redraws the list,
 * which also recomputes the total label. Save rebuilds Details from the rows and sets DialogResult
 * to OK, Close sets Cancel, and Reset Page reloads the rows. Details and CurrencyDesc must be set
 * before SetupForm, and SignMultiplier before any row is edited.
 */
using System;
using QUAVORIX.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using System.Data.SqlClient;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;


namespace QUAVORIX.FrontEnd.UserInterface
{
    public partial class DrawerCurrencyDetailsForm : Form, Interfaces.IObjectResult
    {

        int currencyId;
        /// <summary>
        /// One row per denomination; quantities and totals are stored in the rows' own fields, so
        /// the rows, not Details, hold the edits until Save.
        /// </summary>
        DbCurrencyDenominations[] denominationDetails;
        QUAVORIX.FrontEnd.BusinessLogic.BLogic BL;
        DrawerContentsLogic.DrawerCountItemHeader header;
        public List<DrawerContentsLogic.DrawerCountItemDetail> Details;
        /// <summary>
        /// Copy of Details taken in SetupForm, used only to seed quantities into freshly loaded
        /// rows.
        /// </summary>
        List<DrawerContentsLogic.DrawerCountItemDetail> innerDetails;
        public string CurrencyDesc;
        /// <summary>
        /// Multiplied into every entered quantity and total; while it is 0, an edit stores 0 for
        /// both and Save then drops that row.
        /// </summary>
        public int SignMultiplier;
        decimal total;

        /// <summary>
        /// Sum of the row totals as of the last redraw.
        /// </summary>
        public decimal Total
        {
            get { return total; }
        }


        public DrawerCurrencyDetailsForm()
        {
            InitializeComponent();
            this.Bounds = UserInterfaceHelper.ApplicationArea;
            SkinHelper.ApplySkinToForm(this);           
            UserInterfaceHelper.TranslateForm(this);
        }

        public void SetupForm(QUAVORIX.FrontEnd.BusinessLogic.BLogic BL, int currencyId, DrawerContentsLogic.DrawerCountItemHeader header)
        {
            Show();
            this.BL = BL;
            this.currencyId = currencyId;
            this.header = header;
            Visible = false;
            innerDetails = new List<DrawerContentsLogic.DrawerCountItemDetail>();
            // A null Details is treated as an empty count, so every row starts blank.
            if (Details == null) Details = new List<DrawerContentsLogic.DrawerCountItemDetail>();
            foreach (DrawerContentsLogic.DrawerCountItemDetail item in Details)
            {
                // Only Quantity and Value are copied, because CreateDetailsList matches rows to
                // entries by Value alone.
                DrawerContentsLogic.DrawerCountItemDetail detail = new DrawerContentsLogic.DrawerCountItemDetail(header);
                detail.Quantity = SafeConvert.ToDecimal(item.Quantity);
                detail.Value = SafeConvert.ToDecimal(item.Value);
                innerDetails.Add(detail);
            }

            // The rows come from the database and carry no counts, so the quantities are filled in
            // from innerDetails next.
            denominationDetails = BL.DB.GetCurrencyDenominations(currencyId);
            CreateDetailsList();
           
            tabDetails.Text = CurrencyDesc;
            lblMessage.Text += CurrencyDesc;
            if (BL.Training)
                lbDetails.BackColor = Color.LemonChiffon;
            UserInterfaceHelper.CenterWindow(this);
            // The form ends setup hidden, so the caller decides when to display it.
            Hide();
        }

        #region Events
        public bool AcceptObject(object o)
        {
            return false;
        }
        object objectResult;
        /// <summary>
        /// Assigning a result also sets DialogResult to OK, which closes the form when it is shown
        /// modally.
        /// </summary>
        public object ObjectResult
        {
            get { return objectResult; }
            set { objectResult = value;
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        void DrawerCountsForm_VisibleChanged(object sender, EventArgs e)
        {
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        private void lbCurrencies_ListClick(Interfaces.PosListBoxItem item)
        {
            UpdateDenominations(item);
            RedrawDenominationsListbox(false);
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            // Cancel leaves Details as it was, so edits made on this form are not kept.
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

        /// <summary>
        /// Clears and refills the same Details list object, so anyone holding that reference sees
        /// the new contents. Rows whose total is 0 are skipped: 3 × 0.50 gives 1.50 and is kept,
        /// while an untouched row is dropped.
        /// </summary>
        public void Save()
        {
            Details.Clear();
            foreach (DbCurrencyDenominations item in denominationDetails)
            {
                if (SafeConvert.ToDecimal(item["total"]) != 0)
                {
                    DrawerContentsLogic.DrawerCountItemDetail detail = new DrawerContentsLogic.DrawerCountItemDetail(header);
                    detail.Quantity = SafeConvert.ToDecimal(item["quantity"]);
                    detail.Value = SafeConvert.ToDecimal(item.Amount);
                    detail.ID = SafeConvert.ToInt32(item.ID);
                    Details.Add(detail);
                }
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        #endregion


        #region Core Methods
        /// <summary>
        /// For each row, the first entry whose Value equals the row Amount wins and the loop stops
        /// there. For example, an entry with Value 20 and Quantity 5 sets quantity 5 and total 100.
        /// Rows with no match keep the values they were loaded with.
        /// </summary>
        private void CreateDetailsList()
        {
            foreach (DbCurrencyDenominations item in denominationDetails)
            {
                decimal denominationValue = SafeConvert.ToDecimal(item.Amount);
                if (innerDetails != null)
                    foreach (DrawerContentsLogic.DrawerCountItemDetail qty in innerDetails)
                        if (qty.Value == SafeConvert.ToDecimal(item.Amount))
                        {
                            item["quantity"] = qty.Quantity;
                            item["total"] = qty.Quantity * denominationValue;
                            break;
                        }
            }

            RedrawDenominationsListbox(true);
        }


        /// <summary>
        /// When goTop is false, the scroll position is restored after the list is cleared, so
        /// editing a row doesn't jump the list back to the top.
        /// </summary>
        public void RedrawDenominationsListbox(bool goTop)
        {
            int top = lbDetails.TopIndex;
            if (goTop) top = 0;
            lbDetails.Clear();

            //head
            Interfaces.PosListBoxItem head = new Interfaces.PosListBoxItem(0, 0, 0, false);
            head.Font = new Font("Arial", 24, FontStyle.Bold);
            head.BackColor = Color.Khaki;
            head.AddItemCell(new Interfaces.PosListBoxItemCell(Trl.T("Qty"), ContentAlignment.MiddleRight, 30));
            head.AddItemCell(new Interfaces.PosListBoxItemCell(Trl.T("Amount"), ContentAlignment.MiddleRight, 30));
            head.AddItemCell(new Interfaces.PosListBoxItemCell(Trl.T("Total"), ContentAlignment.MiddleRight, 30));
            lbDetails.Header = head;

            foreach (DbCurrencyDenominations item in denominationDetails)
            {
                Interfaces.PosListBoxItem element = new Interfaces.PosListBoxItem(0, 0, 0, false);
                element.Font = new Font("Arial", 24, FontStyle.Regular);
                element.ForeColor = Color.DarkBlue;
                // A quantity or total of 0 is shown as a blank cell rather than as "0".
                if (SafeConvert.ToInt32(item["QUANTITY"]) == 0)
                    element.AddItemCell(new Interfaces.PosListBoxItemCell("", ContentAlignment.MiddleCenter, 30));
                else
                    element.AddItemCell(new Interfaces.PosListBoxItemCell(SafeConvert.ToString(item["quantity"]), ContentAlignment.MiddleRight, 30));
                element.AddItemCell(new Interfaces.PosListBoxItemCell(string.Format("{0:n}", item.Amount), ContentAlignment.MiddleRight, 30));
                if (SafeConvert.ToDecimal(item["TOTAL"]) == 0)
                    element.AddItemCell(new Interfaces.PosListBoxItemCell("", ContentAlignment.MiddleCenter, 30));
                else
                    element.AddItemCell(new Interfaces.PosListBoxItemCell(string.Format("{0:n}", item["total"]), ContentAlignment.MiddleRight, 30));
                // The row itself is attached to the list item, so the click handler edits it
                // directly.
                element.ItemObject = item;
                lbDetails.AddItem(element);
            }
            lbDetails.TopIndex = top;
            CalculateTotal();

        }

        /// <summary>
        /// The keypad opens with the absolute quantity, no decimals and at most 4 digits, so up to
        /// 9999. The sign is applied afterwards: with SignMultiplier −1, entering 7 on Amount 5
        /// stores quantity −7 and total −35. If the keypad is cancelled, the row is left unchanged
        /// and false is returned.
        /// </summary>
        public bool UpdateDenominations(Interfaces.PosListBoxItem item)
        {
            bool res = false;
            DbCurrencyDenominations denomination = (DbCurrencyDenominations)item.ItemObject;


            decimal value = Math.Abs(SafeConvert.ToDecimal(denomination["quantity"]));
            Interfaces.KeypadParameters param = new Interfaces.KeypadParameters(Trl.T("Insert quantity"));
            param.Decimals = 0;
            param.ShowAmounts = false;
            param.MaxLength = 4;

            if (EditValue(param, ref value))
            {
                denomination["quantity"] = value * SignMultiplier;
                denomination["total"] = value * SafeConvert.ToDecimal(denomination.Amount) * SignMultiplier;
                res = true;
            }
            return res;
        }

        bool EditValue(Interfaces.KeypadParameters param, ref decimal decValue)
        {
            // A zero quantity gives the keypad no default value, so it opens empty.
            if (decValue != 0)
                param.DefaultValue = decValue.ToString("##,##0.#######", Trl.LocalFormat);

            Interfaces.KeypadResult result;
            if (BL.NumericKeypad(param, out result))
            {
                decValue = result.DecimalValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sums the "total" field of every row into the total field and shows the sum in the total
        /// label.
        /// </summary>
        private decimal CalculateTotal()
        {
            total = 0m;
            foreach (DbCurrencyDenominations item in denominationDetails)
                total += SafeConvert.ToDecimal(item["total"]);
            lblTotal.Text = total.ToString(Trl.AmountFormatString, Trl.LocalFormat);
            return total;
        }

        public void ResetPage()
        {
            if (BL.MsgQuestion(Trl.T("This will clear current tab: continue?"), int.MaxValue))
            {
                // Clearing the copy first means the reloaded rows get no seeded quantities, so
                // every row starts blank. Details itself stays unchanged until Save.
                innerDetails.Clear();
                denominationDetails = BL.DB.GetCurrencyDenominations(currencyId);
                CreateDetailsList();


            }
        }
        #endregion
    }
}
