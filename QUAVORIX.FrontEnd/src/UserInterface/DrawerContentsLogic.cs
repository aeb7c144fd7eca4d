/*
 * Runs a drawer count screen. It builds six lists of count rows: notes and coins, foreign
 * currencies, cheques, credit cards, vouchers and custom values. Each list comes from the
 * configured denominations, currencies and payment types on the shared parameters object, and is
 * seeded from the previously saved count items on that object. The rows are drawn into the list
 * boxes and labels handed to the constructor. The Update* methods open numeric keypads or detail
 * forms, change the in-memory rows and return true when something changed, so the caller can
 * redraw that tab. SaveAndPrint checks the custom values, rewrites the saved count items from the
 * rows, recomputes per-payment totals and differences, and applies the tolerance and retry rules.
 * CreateListHeaders and the Create*List methods must run before any redraw, edit or save, because
 * they allocate the lists those methods read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.DeviceManager;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.TerminalServer;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.UserInterface
{
/// <summary>
/// Keeps the editable state of one drawer count. Every list box and label is supplied by the
/// caller, and the rows behind them live only in the six lists below until SaveAndPrint copies them
/// back onto the parameters.
/// </summary>
public class DrawerContentsLogic
{
    private readonly BLogic BL;
    /// <summary>
    /// Set by CreateNotesCoinsList when at least one configured amount is a coin.
    /// RedrawNotesCoinsListbox then adds the Notes and Coins group rows with their subtotals.
    /// </summary>
    bool UseCoins;

    /// <summary>
    /// Shared with the caller. DrawerCount and DrawerCountItems are both read to seed the lists and
    /// overwritten on save, and the Save flag set here tells the caller whether the count was
    /// accepted.
    /// </summary>
    private readonly DrawerContentsParameters parameters;
    private readonly IPosListBox lbNotesCoins;
    private readonly IPosListBox lbCurrencies;
    private readonly IPosListBox lbCheques;
    private readonly IPosListBox lbCreditCards;
    private readonly IPosListBox lbVouchers;
    private readonly IPosListBox lbCustomItems;
    private readonly ILabel lblTabTotal;
    private readonly ILabel lblTotal;
    private readonly ILabel lblTotalCashAmount;

    /// <summary>
    /// Each list stays null until its Create*List method runs. CalculateTabTotal and CalculateTotal
    /// treat a null list as zero, but the redraw, update and save methods iterate the lists
    /// directly.
    /// </summary>
    private List<DrawerCountItemHeader> notesCoins;
    private List<DrawerCountItemHeader> currencies;
    private List<DrawerCountItemHeader> cheques;
    private List<DrawerCountItemHeader> creditCards;
    private List<DrawerCountItemHeader> vouchers;
    private List<DrawerCountItemHeader> customItems;

    /// <summary>
    /// Every keypad entry is stored as its absolute value times this factor, and each editor
    /// prefills with the absolute value. With -1, typing 5 stores -5, and reopening the editor
    /// shows 5 again.
    /// </summary>
    public int SignMultiplier = 1;
    /// <summary>
    /// Keyed by count type and read by UpdateItemDetail. When the type has an entry here, the
    /// quantity prompt for a detail row is skipped and only its value is asked.
    /// </summary>
    public Dictionary<DbDrawerCountItem.CountType, bool> KeepDetailDefaultQuantity = new Dictionary<DbDrawerCountItem.CountType, bool>();

    #region Constructors and public properties

    /// <summary>
    /// Layout values are fixed in the constructor from the pocketPos flag. fontSize1 is used for
    /// header and summary rows, fontSize2 for the indented detail rows.
    /// </summary>
    private readonly ContentAlignment alignRight;
    private readonly ContentAlignment alignCenter;
    private readonly ContentAlignment alignLeft;
    private readonly string fontName;
    private readonly int fontSize1;
    private readonly int fontSize2;

    /// <summary>
    /// Read only by UpdateCurrencies. When it is set, currency detail entry stays available even
    /// while the total cash amount is entered directly. SaveAndPrint uses parameters.IsWithdrawal
    /// instead.
    /// </summary>
    public bool IsWithdrawal;

    /// <summary>
    /// Decides whether SaveAndPrint may offer to re-enter the amounts. It is true for an initial
    /// count without forced tolerance checks, true when retries are unlimited (MaxRetriesAllowed
    /// zero or below), and true while CurrentRetries is still below the maximum. With a maximum of
    /// 3, it turns false once CurrentRetries reaches 3.
    /// </summary>
    public bool IsModifiable
    {
        get
        {
            if (parameters.DrawerCount.IsInitDrawerCount && !parameters.AlwaysCheckTolerances)
                return true;

            if (parameters.MaxRetriesAllowed <= 0)
                return true;

            if (parameters.DrawerCount.CurrentRetries < parameters.MaxRetriesAllowed)
                return true;

            return false;
        }
    }

    /// <summary>
    /// Only stores the references and chooses the layout; no list is built here. The caller must
    /// then run CreateListHeaders and the Create*List methods before drawing or editing.
    /// </summary>
    public DrawerContentsLogic(BLogic BL,
        DrawerContentsParameters param,
        IPosListBox lbNotesCoins,
        IPosListBox lbCurrencies,
        IPosListBox lbCheques,
        IPosListBox lbCreditCards,
        IPosListBox lbVouchers,
        IPosListBox lbCustomItems,
        ILabel lblTotalCashAmount,
        ILabel lblTabTotal,
        ILabel lblTotal,
        bool pocketPos)
    {
        this.BL = BL;
        parameters = param;

        this.lbNotesCoins = lbNotesCoins;
        this.lbCurrencies = lbCurrencies;
        this.lbCheques = lbCheques;
        this.lbCreditCards = lbCreditCards;
        this.lbVouchers = lbVouchers;
        this.lbCustomItems = lbCustomItems;
        this.lblTotalCashAmount = lblTotalCashAmount;
        this.lblTabTotal = lblTabTotal;
        this.lblTotal = lblTotal;

        // The pocket layout uses top-aligned cells with Tahoma 9 and 8. Otherwise the cells are
        // middle-aligned with Arial 20 and 18.
        if (pocketPos)
        {
            alignRight = ContentAlignment.TopRight;
            alignCenter = ContentAlignment.TopCenter;
            alignLeft = ContentAlignment.TopLeft;
            fontName = "Tahoma";
            fontSize1 = 9;
            fontSize2 = 8;
            // Returns early so the desktop defaults below do not overwrite the pocket values.
            // Readonly fields can be set only in the constructor, so each branch sets all six.
            return;
        }

        alignRight = ContentAlignment.MiddleRight;
        alignCenter = ContentAlignment.MiddleCenter;
        alignLeft = ContentAlignment.MiddleLeft;
        fontName = "Arial";
        fontSize1 = 20;
        fontSize2 = 18;
    }

    /// <summary>
    /// Reads and writes the flag on DrawerCount. Setting it redraws the notes tab, because while it
    /// is on that tab's total is taken from CountedCashAmount instead of the denominations.
    /// </summary>
    public bool AddedCashAmountUsed
    {
        get { return parameters.DrawerCount.AddedCashInput; }
        set
        {
            parameters.DrawerCount.AddedCashInput = value;
            RedrawNotesCoinsListbox(true);
        }
    }


    /// <summary>
    /// Maps a tab to its filter flag on DrawerCount. The Currencies tab maps to FilterUnusedCoins,
    /// and the notes and custom tabs always report false.
    /// </summary>
    public bool GetFilterUnusedPayments(ActiveList paymentType)
    {
        switch (paymentType)
        {
            case ActiveList.Cheques:
                return parameters.DrawerCount.FilterUnusedCheques;

            case ActiveList.CreditCards:
                return parameters.DrawerCount.FilterUnusedCreditCards;

            case ActiveList.Vouchers:
                return parameters.DrawerCount.FilterUnusedVouchers;

            case ActiveList.Currencies:
                return parameters.DrawerCount.FilterUnusedCoins;

            default:
                return false;
        }
    }

    /// <summary>
    /// Stores the flag and redraws only the affected tab from its top row. The notes and custom
    /// tabs have no flag, so nothing happens for them.
    /// </summary>
    public void SetFilterUnusedPayments(ActiveList paymentType, bool value)
    {
        switch (paymentType)
        {
            case ActiveList.Cheques:
                parameters.DrawerCount.FilterUnusedCheques = value;
                RedrawChequesListbox(true);
                break;

            case ActiveList.CreditCards:
                parameters.DrawerCount.FilterUnusedCreditCards = value;
                RedrawCreditCardsListbox(true);
                break;

            case ActiveList.Vouchers:
                parameters.DrawerCount.FilterUnusedVouchers = value;
                RedrawVouchersListbox(true);
                break;

            case ActiveList.Currencies:
                parameters.DrawerCount.FilterUnusedCoins = value;
                RedrawCurrenciesListbox(true);
                break;
        }
    }

    #endregion

    #region List Create and refresh

    /// <summary>
    /// Builds the bold khaki header row of each tab. Cell widths in each row add up to 100, for
    /// example 20 + 35 + 45 for notes and coins. The row cells that AddItemRow later adds for each
    /// tab use the same column order.
    /// </summary>
    public void CreateListHeaders()
    {
        PosListBoxItem notesCoinsHeader = new PosListBoxItem(0, 0, 0, false);
        notesCoinsHeader.Font = new Font(fontName, fontSize1, FontStyle.Bold);
        notesCoinsHeader.BackColor = Color.Khaki;
        notesCoinsHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Qty"), alignRight, 20));
        notesCoinsHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Value"), alignRight, 35));
        notesCoinsHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Total"), alignRight, 45));
        lbNotesCoins.Header = notesCoinsHeader;

        PosListBoxItem currenciesHeader = new PosListBoxItem(0, 0, 0, false);
        currenciesHeader.Font = new Font(fontName, fontSize1, FontStyle.Bold);
        currenciesHeader.BackColor = Color.Khaki;

        currenciesHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Amount"), alignCenter, 22));
        currenciesHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Exchange"), alignCenter, 20));
        currenciesHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Total"), alignCenter, 23));
        currenciesHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Description"), alignLeft, 35));
        lbCurrencies.Header = currenciesHeader;

        PosListBoxItem chequesHeader = new PosListBoxItem(0, 0, 0, false);
        chequesHeader.Font = new Font(fontName, fontSize1, FontStyle.Bold);
        chequesHeader.BackColor = Color.Khaki;

        // The cheque header has four columns when cheque details are kept and two otherwise.
        // AddItemRow branches on the same DrawerChequesDetails setting, so each cheque row gets
        // the matching number of cells.
        if (parameters.DrawerChequesDetails)
        {
            chequesHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Qty"), alignCenter, 15));
            chequesHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Amount"), alignCenter, 20));
            chequesHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Total"), alignCenter, 20));
            chequesHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Description"), alignLeft, 45));
        }
        else
        {   
            chequesHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Total"), alignCenter, 50));
            chequesHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Description"), alignLeft, 50));
        }

        lbCheques.Header = chequesHeader;

        PosListBoxItem cardHeader = new PosListBoxItem(0, 0, 0, false);
        cardHeader.Font = new Font(fontName, fontSize1, FontStyle.Bold);
        cardHeader.BackColor = Color.Khaki;
        cardHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Qty"), alignCenter, 15));
        cardHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Amount"), alignCenter, 20));
        cardHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Total"), alignCenter, 20));
        cardHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Description"), alignLeft, 45));

        // A single header item instance is assigned to both the vouchers and the credit cards list
        // boxes.
        lbVouchers.Header = cardHeader;
        lbCreditCards.Header = cardHeader;

        PosListBoxItem customItemsHeader = new PosListBoxItem(0, 0, 0, false);
        customItemsHeader.Font = new Font(fontName, fontSize1, FontStyle.Bold);
        customItemsHeader.BackColor = Color.Khaki;

        customItemsHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Description"), alignLeft, 80));
        customItemsHeader.AddItemCell(new PosListBoxItemCell(Trl.T("Value"), alignRight, 20));

        lbCustomItems.Header = customItemsHeader;
    }

    /// <summary>
    /// Notes are added in their configured order first and coins are appended after them. This
    /// keeps all coin rows at the end, which RedrawNotesCoinsListbox relies on to insert a single
    /// Coins group row. Saved quantities are then restored by matching each saved note item's
    /// CountID to a row ID.
    /// </summary>
    public void CreateNotesCoinsList()
    {
        List<DbNoteAmount> coinsAmounts = new List<DbNoteAmount>();
        UseCoins = false;

        notesCoins = new List<DrawerCountItemHeader>();
        // Coins are held back in a separate list so that they can be appended after every note.
        foreach (DbNoteAmount item in parameters.NoteAmountsDC)
        {
            if (item.IsCoin)
            {
                coinsAmounts.Add(item);
                continue;
            }

            DrawerCountItemHeader newItem = new DrawerCountItemHeader(DbDrawerCountItem.CountType.DrawerCountNote);
            newItem.ID = item.ID;
            newItem.Description = item.Amount.ToString(Trl.AmountFormatString, Trl.LocalFormat);
            newItem.Value = item.Amount;
            notesCoins.Add(newItem);
        }

        if (coinsAmounts.Count > 0)
        {
            UseCoins = true;
            foreach (DbNoteAmount item in coinsAmounts)
            {
                DrawerCountItemHeader newItem = new DrawerCountItemHeader(DbDrawerCountItem.CountType.DrawerCountNote);
                newItem.ID = item.ID;
                newItem.Description = item.Amount.ToString(Trl.AmountFormatString, Trl.LocalFormat);
                newItem.Value = item.Amount;
                newItem.IsCoin = true;
                notesCoins.Add(newItem);
            }
        }

        // recupero i dati dei conteggi di chiusura precedenti
        foreach (DbDrawerCountItem item in parameters.DrawerCountItems)
        {
            // Notes
            if (item.Type == DbDrawerCountItem.CountType.DrawerCountNote) //type=1
            {
                // The first row with a matching ID takes the saved quantity, and the search then
                // stops.
                foreach (DrawerCountItemHeader header in notesCoins)
                {
                    if (item.CountID == header.ID)
                    {
                        header.Quantity = item.NewQuantity;
                        break;
                    }
                }
            }
        }
        // anche il valore intero va preso dal precedente
        parameters.DrawerCount.CountedCashAmount = parameters.DrawerCount.NewCashAmount;

        // Before this redraw, CountedCashAmount has been reset from NewCashAmount, so any directly
        // entered total cash also returns to the last saved figure.
        RedrawNotesCoinsListbox(true);
    }

    /// <summary>
    /// Each currency row stores its change ratio as Value and the DbCurrency itself as Data.
    /// TotalAmount later casts Data back to DbCurrency to convert the quantity. Saved items are
    /// matched by CurrencyID, and each restores the quantity plus one detail row per saved currency
    /// detail.
    /// </summary>
    public void CreateCurrenciesList()
    {
        currencies = new List<DrawerCountItemHeader>();
        foreach (DbCurrency item in parameters.CurrenciesDC)
        {
            DrawerCountItemHeader newItem = new DrawerCountItemHeader(DbDrawerCountItem.CountType.DrawerCountCurrency);
            newItem.ID = item.ID;
            newItem.Description = item.Description;
            newItem.Value = item.ChangeRatio;
            newItem.Data = item;
            currencies.Add(newItem);
        }
            
        foreach (DbDrawerCountItem item in parameters.DrawerCountItems)
        {
            if (item.Type != DbDrawerCountItem.CountType.DrawerCountCurrency)
                continue;
                
            foreach (DrawerCountItemHeader header in currencies)
            {
                if (item.CurrencyID != header.ID)
                    continue;

                // Currency rows never report HasDetails, so the Quantity setter accepts the value
                // here even though details are added right after.
                header.Quantity = item.NewQuantity;

                foreach (DbDrawerCountItemsCurrencies currencyItem in item.CurrenciesDetails)
                {
                    DrawerCountItemDetail detail = new DrawerCountItemDetail(header);
                    detail.Quantity = currencyItem.NewQuantity;
                    detail.Value = currencyItem.NewValue;
                    header.Details.Add(detail);
                }

                break;
            }
        }

        RedrawCurrenciesListbox(true);
    }

    /// <summary>
    /// Only payments of type Cheque become rows. Used cheques, or all of them when
    /// FilterPaymentItems is off, are inserted at the front in source order, and the rest are
    /// appended and marked Hide. For example, payments A (used), B (unused) and C (used) end up
    /// ordered A, C, B.
    /// </summary>
    public void CreateChequeList()
    {
        cheques = new List<DrawerCountItemHeader>();
        int chequeInsertIndex = 0;
        foreach (DbPayment item in parameters.PaymentsDC)
        {
            if (item.Type != DbPayment.PaymentType.Cheque)
                continue;

            DrawerCountItemHeader newItem = new DrawerCountItemHeader(DbDrawerCountItem.CountType.DrawerCountCheque); // creo un oggetto CONTEGGIO RIGA per il tipo di pagamento (assegno)
            newItem.ID = item.ID;
            newItem.Description = item.Description;

            if (!parameters.FilterPaymentItems || parameters.DrawerCount.UsedCheques.Contains(item.Code))
            {
                cheques.Insert(chequeInsertIndex, newItem);
                chequeInsertIndex++;
            }
            else
            {
                newItem.Hide = true;
                cheques.Add(newItem);
            }
        }
            
        foreach (DbDrawerCountItem item in parameters.DrawerCountItems) // item = conteggio inserito precedentemente
        {
            if (item.Type != DbDrawerCountItem.CountType.DrawerCountCheque)
                continue;

            foreach (DrawerCountItemHeader header in cheques)
            {
                if (item.CountID != header.ID)
                    continue;

                // With cheque details on, each saved item becomes a detail row; otherwise its
                // quantity and value go onto the row itself. The row's setters throw when
                // HasDetails is true, and for cheques that depends on the static ChequeHasDetails,
                // so that flag and DrawerChequesDetails have to agree.
                if(parameters.DrawerChequesDetails)
                {
                    DrawerCountItemDetail detail = new DrawerCountItemDetail(header);
                    detail.Quantity = item.NewQuantity;
                    detail.Value = item.NewValue;
                    header.Details.Add(detail);
                }
                else
                {
                    header.Quantity = item.NewQuantity;
                    header.Value = item.NewValue;
                }

                break;
            }
        }

        RedrawChequesListbox(true);
    }

    /// <summary>
    /// Follows the same used-first ordering as cheques. Credit card rows always report HasDetails,
    /// so every saved item for a card is restored as its own detail row, and three saved items for
    /// one card give three detail rows.
    /// </summary>
    public void CreateCreditCardsList()
    {
        creditCards = new List<DrawerCountItemHeader>();
        int creditCardInsertIndex = 0;
        foreach (DbCreditCard item in parameters.CreditCardsDC)
        {
            DrawerCountItemHeader newItem = new DrawerCountItemHeader(DbDrawerCountItem.CountType.DrawerCountCreditCard);
            newItem.ID = item.ID;
            newItem.Description = item.Description;

            if (!parameters.FilterPaymentItems || parameters.DrawerCount.UsedCreditCards.Contains(item.Code))
            {
                creditCards.Insert(creditCardInsertIndex, newItem);
                creditCardInsertIndex++;
            }
            else
            {
                newItem.Hide = true;
                creditCards.Add(newItem);
            }
        }

        foreach (DbDrawerCountItem item in parameters.DrawerCountItems)
        {
            if (item.Type != DbDrawerCountItem.CountType.DrawerCountCreditCard)
                continue;

            foreach (DrawerCountItemHeader header in creditCards)
            {
                if (item.CreditCardID != header.ID)
                    continue;

                DrawerCountItemDetail detail = new DrawerCountItemDetail(header);
                detail.Quantity = item.NewQuantity;
                detail.Value = item.NewValue;
                header.Details.Add(detail);
                break;
            }
        }

        RedrawCreditCardsListbox(true);
    }

    /// <summary>
    /// Follows the same used-first ordering. Vouchers with a fixed value copy it onto the row,
    /// while variable-value vouchers collect detail rows instead.
    /// </summary>
    public void CreateVouchersList()
    {
        vouchers = new List<DrawerCountItemHeader>();
        int voucherInsertIndex = 0;
        foreach (DbVoucher item in parameters.VouchersDC)
        {
            DrawerCountItemHeader newItem = new DrawerCountItemHeader(DbDrawerCountItem.CountType.DrawerCountVoucher);
            newItem.ID = item.ID;
            newItem.Description = item.Description;
            // Data must be set before HasDetails is read below, because HasDetails casts Data to
            // DbVoucher to test for the decimal.MinValue marker.
            newItem.Data = item;

            if (!newItem.HasDetails)
            {
                newItem.Value = item.Value;
            }
            if (!parameters.FilterPaymentItems || parameters.DrawerCount.UsedVouchers.Contains(item.Code))
            {
                vouchers.Insert(voucherInsertIndex, newItem);
                voucherInsertIndex++;
            }
            else
            {
                newItem.Hide = true;
                vouchers.Add(newItem);

            }
        }
        foreach (DbDrawerCountItem item in parameters.DrawerCountItems)
        {
            if (item.Type != DbDrawerCountItem.CountType.DrawerCountVoucher)
                continue;

            foreach (DrawerCountItemHeader header in vouchers)
            {
                if (item.VoucherID != header.ID)
                    continue;

                // A variable-value voucher keeps each saved entry as a detail row. A fixed one
                // only takes the saved quantity, since its value already came from the voucher.
                if (header.HasDetails)
                {
                    DrawerCountItemDetail detail = new DrawerCountItemDetail(header);
                    detail.Quantity = item.NewQuantity;
                    detail.Value = item.NewValue;
                    header.Details.Add(detail);

                }
                else
                    header.Quantity = item.NewQuantity;

                break;
            }
        }

        RedrawVouchersListbox(true);
    }

    /// <summary>
    /// Custom rows keep their amount in Quantity and their settings object in Data. Their ID is
    /// never set, so it stays 0. IncludeInTotal decides whether the amount adds to the totals.
    /// </summary>
    public void CreateCustomItemsList()
    {
        customItems = new List<DrawerCountItemHeader>();
        foreach (CustomDrawerCountValueParameters item in parameters.CustomValues)
        {
            DrawerCountItemHeader newItem = new DrawerCountItemHeader(DbDrawerCountItem.CountType.CustomDrawerCountValue);
            newItem.Description = item.Description;
            newItem.Quantity = item.Amount;
            newItem.Data = item;
            newItem.IncludeInTotal = item.IncludeInTotal;
            customItems.Add(newItem);
        }

        RedrawCustomItemsListbox(true);
    }

    /// <summary>
    /// The current scroll position is kept unless goTop is set, and it is reapplied after the rows
    /// are rebuilt.
    /// </summary>
    public void RedrawCustomItemsListbox(bool goTop)
    {
        int topIndex = lbCustomItems.TopIndex; //pagina
        if (goTop)
            topIndex = 0;


        lbCustomItems.Clear(); // pulisco la lista del tab

        foreach (DrawerCountItemHeader header in customItems)
        {
            PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
            item.Font = new Font(fontName, fontSize1, FontStyle.Regular);
            item.ForeColor = Color.DarkBlue;

            item.AddItemCell(new PosListBoxItemCell(header.Description, alignLeft, 80));


            item.ItemObject = header;
            item.ItemID = header.ID;
            // A null or zero amount shows an empty cell. Decimal amounts use the amount format.
            // Whole amounts go through Convert.ToInt32, which rounds to the nearest integer and
            // sends halves to the even one, so 2.5 shows as 2.
            string qtystring = "";
            if (header.Quantity.GetValueOrDefault() != 0)
            {
                if (((CustomDrawerCountValueParameters)header.Data).DecimalAmount)
                    qtystring = header.Quantity.GetValueOrDefault().ToString(Trl.AmountFormatString, Trl.LocalFormat);
                else
                    qtystring = Convert.ToInt32(header.Quantity.GetValueOrDefault()).ToString();
            }
            item.AddItemCell(new PosListBoxItemCell(qtystring, alignRight, 20));

            lbCustomItems.AddItem(item);
        }

        lbCustomItems.TopIndex = topIndex;

        // Writes this tab's total into the shared tab label and then refreshes the grand total.
        // Whichever tab is redrawn last owns lblTabTotal.
        CalculateTabTotal(customItems, true);
        CalculateTotal();
    }
    #endregion

    #region Data management

    /// <summary>
    /// Asks for confirmation first; if BL.MsgQuestion returns false, nothing changes. Each list is
    /// rebuilt from the configured items and from parameters.DrawerCountItems, so rows go back to
    /// the last saved counts rather than necessarily to zero.
    /// </summary>
    public void ResetAll(ActiveList list)
    {
        if (!BL.MsgQuestion(Trl.T("This will clear all tabs: continue?"), Int32.MaxValue))
            return;

        CreateNotesCoinsList();
        CreateCreditCardsList();
        CreateVouchersList();
        CreateCurrenciesList();
        CreateChequeList();
        CreateCustomItemsList();

        // Each rebuild above wrote its own total into the shared tab label, the custom items last.
        // This call puts back the total of the tab the user is viewing.
        CalculateTabTotal(list);
    }

    /// <summary>
    /// Rebuilds only the chosen tab after confirmation. That tab's redraw writes its own total to
    /// the tab label, so no extra refresh is needed.
    /// </summary>
    public void ResetPage(ActiveList list)
    {
        if (!BL.MsgQuestion(Trl.T("This will clear current tab: continue?"), Int32.MaxValue))
            return;

        switch (list)
        {
            case ActiveList.NotesCoins:
                CreateNotesCoinsList();
                break;

            case ActiveList.CreditCards:
                CreateCreditCardsList();
                break;

            case ActiveList.Vouchers:
                CreateVouchersList();
                break;

            case ActiveList.Currencies:
                CreateCurrenciesList();
                break;

            case ActiveList.Cheques:
                CreateChequeList();
                break;

            case ActiveList.CustomItems:
                CreateCustomItemsList();
                break;
        }
    }

    #endregion

    #region Value computing

    /// <summary>
    /// Refreshes the tab label for the given tab and then the grand total label. An unlisted value
    /// only refreshes the grand total.
    /// </summary>
    public void CalculateTabTotal(ActiveList list)
    {
        switch (list)
        {
            case ActiveList.NotesCoins:
                CalculateTabTotal(notesCoins, true);
                break;

            case ActiveList.CreditCards:
                CalculateTabTotal(creditCards, true);
                break;

            case ActiveList.Vouchers:
                CalculateTabTotal(vouchers, true);
                break;

            case ActiveList.Currencies:
                CalculateTabTotal(currencies, true);
                break;

            case ActiveList.Cheques:
                CalculateTabTotal(cheques, true);
                break;

            case ActiveList.CustomItems:
                CalculateTabTotal(customItems, true);
                break;
        }

        CalculateTotal();
    }

    /// <summary>
    /// Convenience overload that drops the notes and coins subtotals.
    /// </summary>
    private decimal CalculateTabTotal(List<DrawerCountItemHeader> headers, bool refreshLabel)
    {
        decimal notesAmount;
        decimal coinsAmount;

        return CalculateTabTotal(headers, refreshLabel, out notesAmount, out coinsAmount);
    }

    /// <summary>
    /// Custom rows add their Quantity only when IncludeInTotal is set. All other rows add
    /// TotalAmount and split it into coins and notes by IsCoin. Example: two 10 notes and three
    /// 0.50 coins give a total of 21.50, with notes 20 and coins 1.50. A null list yields zeros.
    /// </summary>
    private decimal CalculateTabTotal(List<DrawerCountItemHeader> headers, bool refreshLabel, out decimal notesAmount, out decimal coinsAmount)
    {
        decimal totalAmount = 0;
        notesAmount = 0;
        coinsAmount = 0;

        if (headers != null)
        {
            foreach (DrawerCountItemHeader header in headers)
            {
                // The custom list is recognised by object identity, not by its contents, so this
                // test depends on the caller passing the customItems field itself.
                if (!ReferenceEquals(headers, customItems))
                {
                    totalAmount += header.TotalAmount;
                    if (header.IsCoin)
                        coinsAmount += header.TotalAmount;
                    else
                        notesAmount += header.TotalAmount;
                }
                else
                {
                    if (header.IncludeInTotal)
                        totalAmount += header.Quantity.GetValueOrDefault();
                }
            }
        }

        // With a directly entered total cash amount, the notes tab total becomes
        // CountedCashAmount. The notes and coins subtotals still come from the denominations.
        if (ReferenceEquals(headers, notesCoins) && AddedCashAmountUsed)
        {
            totalAmount = parameters.DrawerCount.CountedCashAmount;
        }

        if (refreshLabel)
            lblTabTotal.Text = totalAmount.ToString(Trl.AmountFormatString, Trl.LocalFormat);

        return totalAmount;
    }

    /// <summary>
    /// Adds up all six tabs without touching the tab label. Included custom values count toward the
    /// grand total like any payment.
    /// </summary>
    private decimal CalculateTotal()
    {
        decimal totalAmount = 0;

        totalAmount += CalculateTabTotal(notesCoins, false);
        totalAmount += CalculateTabTotal(currencies, false);
        totalAmount += CalculateTabTotal(cheques, false);
        totalAmount += CalculateTabTotal(creditCards, false);
        totalAmount += CalculateTabTotal(vouchers, false);
        totalAmount += CalculateTabTotal(customItems, false);

        lblTotal.Text = totalAmount.ToString(Trl.AmountFormatString, Trl.LocalFormat);
        return totalAmount;
    }

    /// <summary>
    /// Rebuilds DrawerCountItems from scratch out of the in-memory rows and recomputes the coin and
    /// note split. Every list must already exist. Custom values are not stored as items; they are
    /// written back to their settings object and to a DrawerCount field named by FieldName.
    /// </summary>
    private void CreateDatabaseList()
    {
        parameters.DrawerCountItems.Clear();
        parameters.DrawerCount.CoinsAmount = 0.0M;
        parameters.DrawerCount.NotesAmount = 0.0M;

        // Il valore cassa dipende dalla scelta dell'utente se direttamente inserire il completato o se
        // entrare negli esplosi

        if (parameters.DrawerCount.AddedCashInput && parameters.DrawerCount.CountedCashAmount != 0)
        {
            // prendo il totale dell'input
            parameters.DrawerCount.NotesAmount += parameters.DrawerCount.CountedCashAmount;
        }
        else
        {
            // Used when no direct total is active, or when the direct total is zero. One item is
            // saved per denomination with a non-null, non-zero quantity and a non-zero value, and
            // its product goes to CoinsAmount or NotesAmount.
            foreach (DrawerCountItemHeader header in notesCoins)
            {
                if (!header.Quantity.HasValue || header.Quantity.GetValueOrDefault() == 0 || header.Value == 0)
                    continue;

                DbDrawerCountItem item = new DbDrawerCountItem();
                item.CountID = header.ID;
                item.NewQuantity = header.Quantity.GetValueOrDefault();
                item.NewValue = header.Value;
                item.Description = header.Description;
                item.Type = header.CountType; // attenzione: questo è valorizzato nel costruttore dell'Header
                item.DrawerCountID = parameters.DrawerCount.ID;
                parameters.DrawerCountItems.Add(item);

                if (header.IsCoin)
                    parameters.DrawerCount.CoinsAmount += item.NewQuantity * item.NewValue;
                else
                    parameters.DrawerCount.NotesAmount += item.NewQuantity * item.NewValue;
            }
        }
        foreach (DrawerCountItemHeader header in currencies)
        {
            if (!header.Quantity.HasValue || header.Quantity.GetValueOrDefault() == 0 || header.Value == 0)
                continue;

            DbDrawerCountItem item = new DbDrawerCountItem();
            item.CurrencyID = header.ID;
            item.NewQuantity = header.Quantity.GetValueOrDefault();
            item.NewValue = header.Value;
            // NewValue holds the change ratio and CurrencyValue the converted, rounded total from
            // TotalAmount. For example, 100 units at ratio 0.9 save 100, 0.9 and 90.
            item.CurrencyValue = header.TotalAmount;
            item.Description = header.Description;
            item.Type = header.CountType;
            item.DrawerCountID = parameters.DrawerCount.ID;

            // in caso di valuta inserisco anche i dati degli esplosi di conteggio
            if (header.Details.Count > 0)
            {
                foreach (DrawerCountItemDetail detail in header.Details)
                {
                    DbDrawerCountItemsCurrencies currDetail = new DbDrawerCountItemsCurrencies();
                    currDetail.NewQuantity = detail.Quantity;
                    currDetail.NewValue = detail.Value;
                    currDetail.CountID = detail.ID;
                    item.CurrenciesDetails.Add(currDetail);
                }
            }

            parameters.DrawerCountItems.Add(item);
        }
        foreach (DrawerCountItemHeader header in vouchers)
        {
            // Variable-value vouchers save one item per detail row, with no zero filter at this
            // point. UpdateMasterDetail already drops detail rows that reach zero.
            if (header.HasDetails)
            {
                foreach (DrawerCountItemDetail voucherDetail in header.Details)
                {
                    DbDrawerCountItem item = new DbDrawerCountItem();
                    item.VoucherID = header.ID;
                    item.NewQuantity = voucherDetail.Quantity;
                    item.NewValue = voucherDetail.Value;
                    item.Description = header.Description;
                    item.Type = header.CountType;
                    item.DrawerCountID = parameters.DrawerCount.ID;
                    parameters.DrawerCountItems.Add(item);
                }
                continue;
            }

            if (header.Quantity.GetValueOrDefault() != 0 && header.Value != 0)
            {
                DbDrawerCountItem item = new DbDrawerCountItem();
                item.VoucherID = header.ID;
                item.NewQuantity = header.Quantity.GetValueOrDefault();
                item.NewValue = header.Value;
                item.Description = header.Description;
                item.Type = header.CountType;
                item.DrawerCountID = parameters.DrawerCount.ID;
                parameters.DrawerCountItems.Add(item);
            }
        }
        // Credit card rows always carry details, so one item is saved per detail row. Rows with a
        // zero quantity or zero value are skipped.
        foreach (DrawerCountItemHeader header in creditCards)
        {
            foreach (DrawerCountItemDetail pDetail in header.Details)
            {
                if (pDetail.Quantity == 0 || pDetail.Value == 0)
                    continue;

                DbDrawerCountItem item = new DbDrawerCountItem();
                item.CreditCardID = header.ID;
                item.NewQuantity = pDetail.Quantity;
                item.NewValue = pDetail.Value;
                item.Description = header.Description;
                item.Type = header.CountType;
                item.DrawerCountID = parameters.DrawerCount.ID;
                parameters.DrawerCountItems.Add(item);
            }
        }
        // Cheques are saved like vouchers, but they are keyed by CountID rather than by a
        // dedicated payment ID.
        foreach (DrawerCountItemHeader header in cheques)
        {
            if (header.HasDetails)
            {
                foreach (DrawerCountItemDetail chequeDetail in header.Details)
                {
                    DbDrawerCountItem item = new DbDrawerCountItem();
                    item.CountID = header.ID;
                    item.NewQuantity = chequeDetail.Quantity;
                    item.NewValue = chequeDetail.Value;
                    item.Description = header.Description;
                    item.Type = header.CountType;
                    item.DrawerCountID = parameters.DrawerCount.ID;
                    parameters.DrawerCountItems.Add(item);
                }
                continue;
            }

            if (header.Quantity.GetValueOrDefault() != 0 && header.Value != 0)
            {
                DbDrawerCountItem item = new DbDrawerCountItem();
                item.CountID = header.ID;
                item.NewQuantity = header.Quantity.GetValueOrDefault();
                item.NewValue = header.Value;
                item.Description = header.Description;
                item.Type = header.CountType;
                item.DrawerCountID = parameters.DrawerCount.ID;
                parameters.DrawerCountItems.Add(item);
            }
        }
        foreach (DrawerCountItemHeader header in customItems)
        {
            CustomDrawerCountValueParameters p = (CustomDrawerCountValueParameters)header.Data;
            // A null amount is written back as 0, so the next CreateCustomItemsList starts from 0
            // rather than null.
            p.Amount = header.Quantity.GetValueOrDefault();
            parameters.DrawerCount[p.FieldName] = header.Quantity.GetValueOrDefault();
        }
    }

    #endregion


    #region Number edit handling

    /// <summary>
    /// Prefills the keypad only for a non-zero value. On cancel the ref value is left unchanged and
    /// false is returned.
    /// </summary>
    private bool EditValue(KeypadParameters param, ref int intValue)
    {
        if (intValue != 0)
            param.DefaultValue = intValue.ToString();
        KeypadResult res;
        if (BL.NumericKeypad(param, out res))
        {
            intValue = res.IntValue;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The prefill uses group separators and up to seven decimals, so 1234.5 becomes 1,234.5 under
    /// a culture with comma grouping and a point for decimals.
    /// </summary>
    private bool EditValue(KeypadParameters param, ref decimal decValue)
    {
        if (decValue != 0)
            param.DefaultValue = decValue.ToString("##,##0.#######", Trl.LocalFormat);
        KeypadResult res;
        if (BL.NumericKeypad(param, out res))
        {
            decValue = res.DecimalValue;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Cell index 2 is the Total column of a note row (quantity, face value, total). Clicking it
    /// edits the total amount; any other cell edits the quantity, up to four digits. Group rows
    /// carry no row object, so clicking them returns false at once.
    /// </summary>
    public bool UpdateNotesCoins(PosListBoxItem item)
    {
        bool retVal = false;
        DrawerCountItemHeader header = (DrawerCountItemHeader)item.ItemObject;
        if (header == null)
            return false;

        if (item.ClickedItemCellIndex != 2)
        {
            // A null quantity boxes to null, which Convert.ToInt32 turns into 0, so a row that was
            // never entered opens the keypad empty.
            int count = Math.Abs(Convert.ToInt32(header.Quantity));
            KeypadParameters numericParam = new KeypadParameters(Trl.T("Insert quantity\n") + header.Description);
            numericParam.MaxLength = 4;
            if (EditValue(numericParam, ref count))
            {
                header.Quantity = count * SignMultiplier;
                retVal = true;
            }
        }
        else
        {
            decimal totalAmount = Math.Abs(header.TotalAmount);
            KeypadParameters numericParam = new KeypadParameters(Trl.T("Insert total amount\n") + header.Description);
            numericParam.Decimals = BL.DB.SystemParameters.NumDecimals;
            numericParam.ShowAmounts = true;
            numericParam.MaxLength = 10;

            if (EditValue(numericParam, ref totalAmount))
            {
                // The total must be an exact multiple of the face value. For a 20 note, 100 gives
                // a quantity of 5, while 110 shows Invalid amount and changes nothing.
                if (totalAmount % header.Value == 0)
                {
                    header.Quantity = Convert.ToInt32(totalAmount / header.Value) * SignMultiplier;
                    retVal = true;
                }
                else
                {
                    BL.MsgError(Trl.T("Invalid amount"));
                }
            }
        }

        // BL.AbortMacro is cleared on every path, including cancel and an invalid amount.
        BL.AbortMacro = false;
        return retVal;
    }

    /// <summary>
    /// Only for custom rows, since Data is cast to the custom settings object. A read-only row
    /// returns false without prompting. Otherwise a decimal or a whole-number keypad is chosen by
    /// DecimalAmount, and the result times SignMultiplier replaces the amount.
    /// </summary>
    public bool UpdateCustomItems(PosListBoxItem item)
    {
        bool retVal = false;
        decimal count = 0;
        DrawerCountItemHeader header = (DrawerCountItemHeader)item.ItemObject;
        CustomDrawerCountValueParameters p = (CustomDrawerCountValueParameters)header.Data;

        if (!p.ReadOnly)
        {
            if (p.DecimalAmount)
            {
                count = Math.Abs(header.Quantity.GetValueOrDefault());
                KeypadParameters numericParam = new KeypadParameters(Trl.T("Insert value\n") + header.Description);
                numericParam.ShowAmounts = true;
                retVal = EditValue(numericParam, ref count);
            }
            else
            {
                int countI = Math.Abs(Convert.ToInt32(header.Quantity.GetValueOrDefault()));
                retVal = EditValue(new KeypadParameters(Trl.T("Insert value\n") + header.Description), ref countI);
                count = countI;
            }
        }
        if (retVal)
        {
            header.Quantity = count * SignMultiplier;
        }

        return retVal;
    }

    /// <summary>
    /// Keeps prompting until the user cancels or enters a value that Util.Round leaves unchanged at
    /// the system RoundFactor. When rounding changes the entry, an error is shown and the rounded
    /// figure becomes the next prefill, so pressing OK again accepts it. The accepted value is
    /// signed and the notes tab redrawn.
    /// </summary>
    public void UpdateTotalCashAmount()
    {
        KeypadParameters param = new KeypadParameters(Trl.T("Insert total cash amount"), 12);
        param.ShowAmounts = true;
        decimal val = Math.Abs(parameters.DrawerCount.CountedCashAmount);
        bool cycle = true;
        do
        {
            if (EditValue(param, ref val))
            {
                decimal newVal = Util.Round(val, BL.DB.SystemParameters.RoundFactor);
                if (newVal != val)
                {
                    BL.MsgError(Trl.T("Cannot accept values not rounded to {0}!", BL.DB.SystemParameters.RoundFactor));
                    val = newVal;
                }
                else
                {
                    cycle = false;
                    parameters.DrawerCount.CountedCashAmount = newVal * SignMultiplier;
                    RedrawNotesCoinsListbox(true);
                }
            }
            else
                cycle = false;
        } while (cycle);

        BL.AbortMacro = false;
    }

    public bool UpdateCurrencies(PosListBoxItem item)
    {
        return UpdateCurrencies(item, false);
    }

    /// <summary>
    /// Detail entry is used only when DrawerCurrenciesDetails has true for this currency and direct
    /// total cash entry is off, or when IsWithdrawal is set. TryGetValue leaves doDetails false for
    /// a currency with no entry. Otherwise one amount is typed, with the currency's own decimals.
    /// </summary>
    public bool UpdateCurrencies(PosListBoxItem item, bool terminalMode)
    {
        bool retVal = false;
        DrawerCountItemHeader header = (DrawerCountItemHeader)item.ItemObject;
        decimal count = Math.Abs(header.Quantity.GetValueOrDefault());
        int currencyId = header.ID;

        bool doDetails = false;
        if (!AddedCashAmountUsed || IsWithdrawal) // per il conteggio cassa con totale inserito non mi serve il dettaglio esplosi di valuta
            parameters.DrawerCurrenciesDetails.TryGetValue(currencyId, out doDetails);
        else
            header.Details.Clear();

        if (doDetails)
        {
            retVal = UpdateCurrencyDetails(header, currencyId, terminalMode);
        }
        else
        {
            KeypadParameters numericParam = new KeypadParameters(Trl.T("Insert amount\n") + header.Description);
            numericParam.Decimals = ((DbCurrency)header.Data).Decimals;
            numericParam.ShowAmounts = true;
            numericParam.MaxLength = 10;

            DbCurrency currency = BL.DB.GetCurrencyByID(currencyId);
            // Quick amount buttons are offered only when all four preset values of the currency
            // are positive. If any preset is zero or negative, none is shown.
            if (currency.AmountValue1 > 0 && currency.AmountValue2 > 0 && currency.AmountValue3 > 0 && currency.AmountValue4 > 0)
            {
                numericParam.Amounts = new decimal[] { currency.AmountValue1, currency.AmountValue2, currency.AmountValue3, currency.AmountValue4 };
            }
            if (EditValue(numericParam, ref count))
            {
                header.Quantity = count * SignMultiplier;
                retVal = true;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Opens the remote details form without an owner in terminal mode, or the local form owned by
    /// Coordinator.OwnerForm otherwise. The form is given the row's detail list. On OK, the form's
    /// total becomes the quantity and its detail list replaces the row's; on any other result
    /// nothing is copied back. The form is closed and disposed on both paths.
    /// </summary>
    private bool UpdateCurrencyDetails(DrawerCountItemHeader header, int currencyId, bool terminalMode)
    {
        if (terminalMode)
        {
            RemoteDrawerContentsDetailsForm detailsForm = new RemoteDrawerContentsDetailsForm();
            detailsForm.SignMultiplier = SignMultiplier;
            detailsForm.Details = header.Details;
            detailsForm.CurrencyDesc = header.Description;
            detailsForm.SetupForm(BL, currencyId, header);

            if (detailsForm.ShowDialog() == DialogResult.OK)
            {
                header.Quantity = detailsForm.Total;
                header.Details = detailsForm.Details;
                detailsForm.Close();
                detailsForm.Dispose();
                return true;
            }
            detailsForm.Close();
            detailsForm.Dispose();
        }
        else
        {
            DrawerCurrencyDetailsForm detailsForm = new DrawerCurrencyDetailsForm();
            detailsForm.SignMultiplier = SignMultiplier;
            detailsForm.Details = header.Details;
            detailsForm.CurrencyDesc = header.Description;
            detailsForm.SetupForm(BL, currencyId, header);

            if (detailsForm.ShowDialog(Coordinator.OwnerForm) == DialogResult.OK)
            {
                header.Quantity = detailsForm.Total;
                header.Details = detailsForm.Details;
                detailsForm.Close();
                detailsForm.Dispose();
                return true;
            }
            detailsForm.Close();
            detailsForm.Dispose();
        }
        return false;
    }

    /// <summary>
    /// The clicked row holds either a summary row or one of its detail rows. For a summary row with
    /// details, a new detail starting at quantity 1 is edited and kept only if both quantity and
    /// value end up non-zero. For a summary row without details, either the quantity or the amount
    /// is edited. An edited detail row that reaches zero is removed from its owner.
    /// </summary>
    public bool UpdateMasterDetail(PosListBoxItem item, bool quantityOnly)
    {
        bool retVal = false;
        string description = "";
        if (item.ItemObject is DrawerCountItemHeader)
        {
            DrawerCountItemHeader header = (DrawerCountItemHeader)item.ItemObject;
            description = header.Description;

            if (header.HasDetails)
            {
                DrawerCountItemDetail detail = new DrawerCountItemDetail(header);
                retVal = UpdateItemDetail(detail, description);
                if (retVal && detail.Quantity != 0 && detail.Value != 0)
                    header.Details.Add(detail);
            }
            else
            {
                // A null quantity becomes 0 here, the same way as in UpdateNotesCoins.
                int count = Math.Abs(Convert.ToInt32(header.Quantity));

                if (quantityOnly)
                {
                    KeypadParameters numericParam = new KeypadParameters(Trl.T("Insert quantity\n") + description);
                    if (EditValue(numericParam, ref count))
                    {
                        header.Quantity = count * SignMultiplier;
                        retVal = true;
                    }
                }
                else
                {
                    
                    // Amount mode treats the row as a single item. Quantity becomes SignMultiplier
                    // and Value the typed amount, so 50 with a multiplier of -1 gives a
                    // TotalAmount of -50.
                    decimal value = header.Value;
                    KeypadParameters numericParam = new KeypadParameters(Trl.T("Insert amount\n") + description);
                    numericParam.MaxLength = 10;
                    numericParam.ShowAmounts = true;

                    if (EditValue(numericParam, ref value))
                    {
                        header.Quantity = SignMultiplier;
                        header.Value = value;
                        retVal = true;
                    }
                }
            }
        }
        else
        {
            DrawerCountItemDetail detail = (DrawerCountItemDetail)item.ItemObject;
            retVal = UpdateItemDetail(detail, description);
            if (retVal)
            {
                if (detail.Quantity == 0 || detail.Value == 0)
                    detail.Owner.Details.Remove(detail);
            }
        }
        return retVal;
    }

    /// <summary>
    /// Asks for the quantity and then the value, and writes both only after the second prompt is
    /// confirmed. Cancelling either prompt leaves the detail row unchanged. When
    /// KeepDetailDefaultQuantity has an entry for the owner's count type, the quantity prompt is
    /// skipped and the current quantity is kept.
    /// </summary>
    public bool UpdateItemDetail(DrawerCountItemDetail detail, string description)
    {
        bool retVal = false;
        int count = Math.Abs(Convert.ToInt32(detail.Quantity));
        decimal value = detail.Value;
        bool forceDefaultQuantity;
        forceDefaultQuantity = KeepDetailDefaultQuantity.TryGetValue(detail.Owner.CountType, out forceDefaultQuantity);


        if (forceDefaultQuantity || EditValue(new KeypadParameters(Trl.T("Insert quantity\n") + description), ref count))
        {
            KeypadParameters numericParam = new KeypadParameters(Trl.T("Insert value\n") + description);
            numericParam.MaxLength = 10;
            numericParam.ShowAmounts = true;
            if (EditValue(numericParam, ref value))
            {
                detail.Quantity = count * SignMultiplier;
                detail.Value = value;
                retVal = true;
            }
        }
        return retVal;
    }
    #endregion

    #region Listboxes
    /// <summary>
    /// Rebuilds the notes tab. When coins exist, a Notes group row comes first and a Coins group
    /// row is inserted before the first coin. Both group rows get their subtotal cell only after
    /// CalculateTabTotal has run. The label under the list always shows CountedCashAmount, even
    /// when the tab total comes from the denominations.
    /// </summary>
    public void RedrawNotesCoinsListbox(bool goTop)
    {
        int topIndex = lbNotesCoins.TopIndex;
        if (goTop)
            topIndex = 0;

        lbNotesCoins.Clear();

        bool useCoins = false;

        PosListBoxItem coinsItem = null;
        PosListBoxItem notesItem = null;
        if (UseCoins)
        {
            notesItem = new PosListBoxItem(0, 0, 0, false);
            notesItem.Font = new Font(fontName, fontSize1, FontStyle.Regular);
            notesItem.ForeColor = Color.Black;
            notesItem.BackColor = Color.Goldenrod;
            notesItem.AddItemCell(new PosListBoxItemCell("", alignRight, 20));
            notesItem.AddItemCell(new PosListBoxItemCell(Trl.T("Notes"), alignRight, 15));
            lbNotesCoins.AddItem(notesItem);
            
            foreach (DrawerCountItemHeader header in notesCoins)
            {
                // useCoins starts false and flips at the first coin row. Because coins were
                // appended after all notes, this adds exactly one Coins group row.
                if (useCoins != header.IsCoin)
                {
                    useCoins = true;

                    coinsItem = new PosListBoxItem(0, 0, 0, false);
                    coinsItem.Font = new Font(fontName, fontSize1, FontStyle.Regular);
                    coinsItem.ForeColor = Color.Black;
                    coinsItem.BackColor = Color.Goldenrod;
                    coinsItem.AddItemCell(new PosListBoxItemCell("", alignRight, 20));
                    coinsItem.AddItemCell(new PosListBoxItemCell(Trl.T("Coins"), alignRight, 15));
                    lbNotesCoins.AddItem(coinsItem);
                }

                PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
                item.Font = new Font(fontName, fontSize1, FontStyle.Regular);
                item.ForeColor = Color.DarkBlue;

                // Note rows pass quantity × face value as their total, and the description shows
                // the formatted face value.
                AddItemRow(item, header.ID, header, header.Quantity.GetValueOrDefault(), header.Value, header.Quantity.GetValueOrDefault() * header.Value, header.Description, header.CountType);

                lbNotesCoins.AddItem(item);
            }
        }
        else
        {
            foreach (DrawerCountItemHeader header in notesCoins)
            {
                PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
                item.Font = new Font(fontName, fontSize1, FontStyle.Regular);
                item.ForeColor = Color.DarkBlue;

                AddItemRow(item, header.ID, header, header.Quantity.GetValueOrDefault(), header.Value, header.Quantity.GetValueOrDefault() * header.Value, header.Description, header.CountType);

                lbNotesCoins.AddItem(item);
            }
        }

        lbNotesCoins.TopIndex = topIndex;
        decimal notesAmount;
        decimal coinsAmount;
        CalculateTabTotal(notesCoins, true, out notesAmount, out coinsAmount);
        // The subtotals are added only when a Coins group row was created, so coinsItem is never
        // null here.
        if(useCoins)
        {
            coinsItem.AddItemCell(new PosListBoxItemCell(coinsAmount.ToString(Trl.AmountFormatString, Trl.LocalFormat), alignRight, 65));
            notesItem.AddItemCell(new PosListBoxItemCell(notesAmount.ToString(Trl.AmountFormatString, Trl.LocalFormat), alignRight, 65));
        }

        lblTotalCashAmount.Text = parameters.DrawerCount.CountedCashAmount.ToString(Trl.AmountFormatString, Trl.LocalFormat);

        CalculateTotal();
    }

    public void RedrawCurrenciesListbox(bool goTop)
    {
        int topIndex = lbCurrencies.TopIndex;
        if (goTop)
            topIndex = 0;
        lbCurrencies.Clear();
        foreach (DrawerCountItemHeader header in currencies)
        {
            // With the coin filter on, a currency is hidden only when it is not in UsedCoins and
            // its converted total is zero. A counted currency therefore stays visible.
            if (parameters.DrawerCount.FilterUnusedCoins && !parameters.DrawerCount.UsedCoins.Contains(header.ID) && header.TotalAmount == 0)
                continue;

            PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
            item.Font = new Font(fontName, fontSize1, FontStyle.Regular);
            item.ForeColor = Color.DarkBlue;

            AddItemRow(item, header.ID, header, header.Quantity.GetValueOrDefault(), header.Value, header.TotalAmount, header.Description, header.CountType);

            lbCurrencies.AddItem(item);
        }

        lbCurrencies.TopIndex = topIndex;

        CalculateTabTotal(currencies, true);
        CalculateTotal();
    }

    public void RedrawChequesListbox(bool goTop)
    {
        int topIndex = lbCheques.TopIndex;
        if (goTop)
            topIndex = 0;

        lbCheques.Clear(); // pulisco la finestra di visualizzazione del contenuto

        foreach (DrawerCountItemHeader header in cheques) //foreach riga del tipo pagamento (assegno)
        {
            // Only rows marked Hide at build time and still at zero quantity are filtered. After
            // each summary row, its detail rows follow in the smaller orange font with an indented
            // description. Those rows carry the detail as their row object, so UpdateMasterDetail
            // edits the detail itself.
            if (parameters.DrawerCount.FilterUnusedCheques && header.Hide && header.Quantity.GetValueOrDefault() == 0)
                continue;

            PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
            item.Font = new Font(fontName, fontSize1, FontStyle.Regular);
            item.ForeColor = Color.DarkBlue;
            AddItemRow(item, header.ID, header, header.Quantity.GetValueOrDefault(), header.Value, header.TotalAmount, header.Description, header.CountType);


            lbCheques.AddItem(item); //aggiungo alla lista dei pagamenti gli ultimi inserimenti

            foreach (DrawerCountItemDetail detail in header.Details)
            {
                item = new PosListBoxItem(0, 0, 0, false);
                item.Font = new Font(fontName, fontSize2, FontStyle.Regular);
                item.ForeColor = Color.OrangeRed;
                AddItemRow(item, header.ID, detail, detail.Quantity, detail.Value, detail.TotalAmount, "    " + header.Description, header.CountType);

                lbCheques.AddItem(item);
            }
        }

        lbCheques.TopIndex = topIndex;

        CalculateTabTotal(cheques, true);
        CalculateTotal();
    }

    public void RedrawCreditCardsListbox(bool goTop)
    {
        int topIndex = lbCreditCards.TopIndex;
        if (goTop)
            topIndex = 0;
        lbCreditCards.Clear();
        foreach (DrawerCountItemHeader header in creditCards)
        {
            // Uses the same filter and detail layout as cheques. A card with entered details has a
            // non-zero summed quantity and so stays visible.
            if (parameters.DrawerCount.FilterUnusedCreditCards && header.Hide && header.Quantity.GetValueOrDefault() == 0)
                continue;

            PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
            item.Font = new Font(fontName, fontSize1, FontStyle.Regular);
            item.ForeColor = Color.DarkBlue;

            AddItemRow(item, header.ID, header, header.Quantity.GetValueOrDefault(), header.Value, header.TotalAmount, header.Description, header.CountType);

            lbCreditCards.AddItem(item);

            foreach (DrawerCountItemDetail detail in header.Details)
            {
                item = new PosListBoxItem(0, 0, 0, false);
                item.Font = new Font(fontName, fontSize2, FontStyle.Regular);
                item.ForeColor = Color.OrangeRed;
                AddItemRow(item, header.ID, detail, detail.Quantity, detail.Value, detail.TotalAmount, "    " + header.Description, header.CountType);

                lbCreditCards.AddItem(item);
            }
        }

        lbCreditCards.TopIndex = topIndex;

        CalculateTabTotal(creditCards, true);
        CalculateTotal();
    }

    public void RedrawVouchersListbox(bool goTop)
    {
        int topIndex = lbVouchers.TopIndex;
        if (goTop)
            topIndex = 0;
        lbVouchers.Clear();
        foreach (DrawerCountItemHeader header in vouchers)
        {
            int code = ((DbVoucher)header.Data).Code;
            // A null quantity counts as zero for the filter, which also keeps any voucher whose
            // code appears in UsedVouchers.
            decimal value = header.Quantity ?? 0M;
            
            if (parameters.DrawerCount.FilterUnusedVouchers && header.Hide && !parameters.DrawerCount.UsedVouchers.Contains(code) && value == 0)
                continue;
            
            PosListBoxItem item = new PosListBoxItem(0, 0, 0, false);
            item.Font = new Font(fontName, fontSize1, FontStyle.Regular);
            item.ForeColor = Color.DarkBlue;

            // Variable-value vouchers pass 0 as the value so their summary row shows an empty
            // Amount cell. The amounts appear on the detail rows below it.
            AddItemRow(item, header.ID, header, header.Quantity.GetValueOrDefault(), header.HasDetails ? 0.0M : header.Value, header.TotalAmount, header.Description, header.CountType);

            lbVouchers.AddItem(item);

            foreach (DrawerCountItemDetail detail in header.Details)
            {
                item = new PosListBoxItem(0, 0, 0, false);
                item.Font = new Font(fontName, fontSize2, FontStyle.Regular);
                item.ForeColor = Color.OrangeRed;
                AddItemRow(item, header.ID, detail, detail.Quantity, detail.Value, detail.TotalAmount, "    " + header.Description, header.CountType);

                lbVouchers.AddItem(item);
            }

        }

        lbVouchers.TopIndex = topIndex;
        CalculateTabTotal(vouchers, true);
        CalculateTotal();
    }

    /// <summary>
    /// Formats one row and fills it with cells laid out by count type. Descriptions are cut to 20
    /// characters, and to 15 for currencies. Zero quantities, amounts and totals show as empty
    /// cells, and so does the decimal.MinValue amount of variable-value vouchers. Currency
    /// quantities use the amount format; others use the plain local format.
    /// </summary>
    public void AddItemRow(PosListBoxItem listItem, int primaryID, object itemValue, decimal qty, decimal amountValue, decimal totAmount, string description, DbDrawerCountItem.CountType countType)
    {
        string strAmount;
        string strTotalAmount;
        string strQuantity;
        string strDescription;
        if (description.Length > 20)
            strDescription = description.Substring(0, 20);
        else
            strDescription = description;

        if (amountValue == 0 || amountValue == decimal.MinValue)
            strAmount = "";
        else
            strAmount = amountValue.ToString(Trl.AmountFormatString, Trl.LocalFormat);
        if (totAmount == 0)
            strTotalAmount = "";
        else
            strTotalAmount = totAmount.ToString(Trl.AmountFormatString, Trl.LocalFormat);

        if (qty == 0)
            strQuantity = "";
        else if (countType == DbDrawerCountItem.CountType.DrawerCountCurrency)
            strQuantity = qty.ToString(Trl.AmountFormatString, Trl.LocalFormat);
        else
            strQuantity = qty.ToString(Trl.LocalFormat);

        listItem.ItemID = primaryID;
        listItem.ItemObject = itemValue;

        if (countType == DbDrawerCountItem.CountType.DrawerCountNote)
        {
            listItem.AddItemCell(new PosListBoxItemCell(strQuantity, alignRight, 20));
            listItem.AddItemCell(new PosListBoxItemCell(strDescription, alignRight, 35));
            listItem.AddItemCell(new PosListBoxItemCell(strTotalAmount, alignRight, 45));
        }
        else if (countType == DbDrawerCountItem.CountType.DrawerCountCreditCard || countType == DbDrawerCountItem.CountType.DrawerCountCheque)
        {
            // Credit cards always get four columns. Cheques get them only when cheque details are
            // kept, and otherwise use the two-column Total and Description layout from
            // CreateListHeaders.
            if ((parameters.DrawerChequesDetails && countType == DbDrawerCountItem.CountType.DrawerCountCheque) || countType == DbDrawerCountItem.CountType.DrawerCountCreditCard)
            {
                listItem.AddItemCell(new PosListBoxItemCell(strQuantity, alignCenter, 15));
                listItem.AddItemCell(new PosListBoxItemCell(strAmount, alignCenter, 20));
                listItem.AddItemCell(new PosListBoxItemCell(strTotalAmount, alignCenter, 20));
                listItem.AddItemCell(new PosListBoxItemCell(strDescription, alignLeft, 45));
            }
            else
            {
                listItem.AddItemCell(new PosListBoxItemCell(strTotalAmount, alignCenter, 50));
                listItem.AddItemCell(new PosListBoxItemCell(strDescription, alignLeft, 50));
            }
        }
        else if (countType == DbDrawerCountItem.CountType.DrawerCountCurrency)
        {
            listItem.AddItemCell(new PosListBoxItemCell(strQuantity, alignCenter, 25));
            listItem.AddItemCell(new PosListBoxItemCell(strAmount, alignCenter, 15));
            listItem.AddItemCell(new PosListBoxItemCell(strTotalAmount, alignCenter, 25));
            if (strDescription.Length > 15)
                strDescription = strDescription.Substring(0, 15);
            listItem.AddItemCell(new PosListBoxItemCell(strDescription, alignLeft, 35));
        }
        else
        {
            listItem.AddItemCell(new PosListBoxItemCell(strQuantity, alignCenter, 15));
            listItem.AddItemCell(new PosListBoxItemCell(strAmount, alignCenter, 20));
            listItem.AddItemCell(new PosListBoxItemCell(strTotalAmount, alignCenter, 20));
            listItem.AddItemCell(new PosListBoxItemCell(strDescription, alignLeft, 45));
        }
    }

    #endregion

    #region Drawer content saving

    public bool SaveAndPrint(out DrawerCountTolerance[] toleranceCheck)
    {
        return SaveAndPrint(true, out toleranceCheck);
    }

    /// <summary>
    /// Returns false, with nothing saved, when a required custom value is missing or the user
    /// chooses to re-enter amounts. Otherwise it rebuilds the saved items, runs the tolerance
    /// checks when asked, sets Save and returns true. The grand total is taken before
    /// CreateDatabaseList runs.
    /// </summary>
    public bool SaveAndPrint(bool doDrawerChecks, out DrawerCountTolerance[] toleranceCheck)
    {
        toleranceCheck = new DrawerCountTolerance[0];

        foreach (DrawerCountItemHeader header in customItems)
        {
            switch (((CustomDrawerCountValueParameters)header.Data).CheckType)
            {
                case CustomDrawerCountValueParameters.CheckTypes.AskForConfirmationIfEmpty:
                    // AskForConfirmationIfEmpty only asks when the value was never entered; an
                    // entered 0 is not null and passes. ForceInput blocks saving until a value is
                    // entered.
                    if (header.Quantity == null && !BL.MsgQuestion(Trl.T("No value inserted for item\n{0}\nProceed?", header.Description), Int32.MaxValue))
                        return false;
                    break;
                case CustomDrawerCountValueParameters.CheckTypes.ForceInput:
                    if (header.Quantity == null)
                    {
                        BL.MsgError(Trl.T("Please insert value for item\n{0}", header.Description));
                        return false;
                    }
                    break;
            }

        }

        decimal val = CalculateTotal();
        CreateDatabaseList();

        // se l'AddCashInput è attivo, non devo salvare il conteggio delle note e monete perchè è stato già calcolato una volta
        // in CreatedDatabaseList, quindi, per evitare di duplicare i dati che vanno sul dbDrawerCount e DBDrawerCountItems, le
        // ignoro volutamente.
      
        if (parameters.DrawerCount.AddedCashInput)
        {
            // Walks backwards so that RemoveAt does not shift the unvisited entries. Note items
            // exist here when the direct total was zero and CreateDatabaseList fell back to the
            // denominations.
            for (int ii = parameters.DrawerCountItems.Count - 1; ii >= 0; ii--)
            {
                if (((DbDrawerCountItem)parameters.DrawerCountItems[ii]).Type == DbDrawerCountItem.CountType.DrawerCountNote)
                    parameters.DrawerCountItems.RemoveAt(ii);
            }
        }
        // The previous total moves to OldCashAmount and the grand total becomes NewCashAmount.
        // When checks run, CalculatePaymentsDifferences recomputes NewCashAmount from the saved
        // items and replaces this value.
        parameters.DrawerCount.OldCashAmount = parameters.DrawerCount.NewCashAmount;
        parameters.DrawerCount.NewCashAmount = val;

        // Controllo tolleranze solo se specificato
        if (doDrawerChecks)
        {
            // The retry is counted before IsModifiable is consulted below, so with a maximum of 3
            // the third failed attempt already disallows another re-entry.
            parameters.DrawerCount.CurrentRetries++;
            DbDrawerCountTolerance[] tolerances = BL.DB.GetDrawerCountTolerances();
            decimal totalDifferences = CalculatePaymentsDifferences(tolerances, parameters);

            // USCITA SENZA CONTROLLI
            // Trattandosi di un conteggio iniziale o di fine prelievo, non prevedo un controllo del conteggio

            if (parameters.DrawerCount.IsInitDrawerCount || parameters.IsWithdrawal )
                if (!parameters.AlwaysCheckTolerances)
                {
                    // An initial or withdrawal count without forced tolerance checks is accepted
                    // here, without the tolerance screening or the BeforeShowDrawerDifferences
                    // call.
                    parameters.Save = true;
                    return true;
                }

            DrawerCountTolerance[] overMaxTolerances = DrawerCountTolerance.CheckTolerance(tolerances, parameters.DrawerCount, totalDifferences);

            //compute differences so they can be shown by the drawer
            bool nonMinimalError = false;
            foreach (DrawerCountTolerance dct in overMaxTolerances)
            {
                // In a forced check of an initial count, card, voucher and cheque breaches are
                // downgraded to Ok, so only cash and currency breaches remain.
                if ((dct.CountType == DbDrawerCountItem.CountType.DrawerCountCreditCard ||
                     dct.CountType == DbDrawerCountItem.CountType.DrawerCountVoucher ||
                     dct.CountType == DbDrawerCountItem.CountType.DrawerCountCheque) &&
                     parameters.AlwaysCheckTolerances &&
                     parameters.DrawerCount.IsInitDrawerCount )
                {
                    dct.ToleranceLevel = DbDrawerCountTolerance.ToleranceLevel.Ok;
                }


                if (dct.ToleranceLevel != DbDrawerCountTolerance.ToleranceLevel.Ok)
                {
                    // NB è possibile forzare l'errore di visualizzazione differenze con la proprietà statica AlwaysDisplayTolerances
                    if (DrawerContentsParameters.AlwaysDisplayTolerances || dct.ToleranceLevel != DbDrawerCountTolerance.ToleranceLevel.Ok)
                    {
                        nonMinimalError = true;
                    }
                }
            }
            // When any entry is still not Ok, the whole list returned by CheckTolerance is handed
            // back for display, not only the breaching entries.
            if (nonMinimalError)
            {
                toleranceCheck = overMaxTolerances;
            }

            // A MaxCashDifference of -1 turns this check off. With a limit of 5, a difference of
            // -7.50 exceeds it because the absolute value is compared.
            if ((parameters.MaxCashDifference > -1) && (Math.Abs(totalDifferences) > parameters.MaxCashDifference))
            {
                if (IsModifiable)
                {
                    // Entry 2018 give the option to edit the values again instead of accepting the
                    // difference.
                    string message = Trl.T("There is a difference between the entered and the reported drawer content.\nDo you want to enter the amounts again?");
                    bool again = BL.MsgQuestion(message, Int32.MaxValue);
                    if (again)
                        return false;

                    // The user wants to accept the difference: clear the tolerance check so that no 
                    // difference form is displayed.
                    toleranceCheck = new DrawerCountTolerance[0];
                }
                else
                {
                    // When no more retries are allowed, the warning appears only if no tolerance
                    // list is being returned. Otherwise that list is shown to the user.
                    if (toleranceCheck.Length == 0)
                    {
                        // Entry 2018 no tolerance breach but difference over max.
                        string message = Trl.T("There is a difference between the entered and the reported drawer content,\nbut the final drawercount retries allowed caught up.\nCurrent drawer count is not more modifiable !");
                        BL.MsgWarning(message, Int32.MaxValue);

                    }

                }
            }
        }
        // The final toleranceCheck array, possibly empty, is passed to
        // BL.PM.BeforeShowDrawerDifferences before the count is marked for saving.
        BL.PM.BeforeShowDrawerDifferences(toleranceCheck);
        parameters.Save = true;
        return true;
    }


    /// <summary>
    /// Nella procedura di conteggio di un drawer non sempre si contano tutti gli elementi, ma per mantenere efficace
    /// il controllo di performance del Drawer bisogna andare ad effettuare il conteggio totale in maniera puntuale.
    /// </summary>
    private decimal CalculatePaymentsDifferences(DbDrawerCountTolerance[] tolerances, DrawerContentsParameters param)
    {
        // Ri-calcolo i valori di conteggio per singolo pagamento

        if(!param.DrawerCount.AddedCashInput)
        {
            // Without a direct total, cash is summed again from the note items. With one, the note
            // items were removed by SaveAndPrint, so NewCashAmount starts from CountedCashAmount
            // and only the other payments are added to it.
            param.DrawerCount.CountedCashAmount = 0.0M;
            param.DrawerCount.NewCashAmount = 0.0M;
        }
        else
        {
            param.DrawerCount.NewCashAmount = param.DrawerCount.CountedCashAmount;
        }

        param.DrawerCount.CountedCreditCardsAmount = 0.0M;
        param.DrawerCount.CountedVouchersAmount = 0.0M;
        param.DrawerCount.CountedChequesAmount = 0.0M;
        param.DrawerCount.CountedCurrenciesAmount = 0.0M;

        // Currency quantities are summed per currency ID and converted once later. For example,
        // items of 30 and 20 at a ratio of 0.9 give 45. This conversion is not rounded, unlike
        // each row's TotalAmount.
        Dictionary<int, decimal> currencyGroups = new Dictionary<int, decimal>();

        // Every item adds its quantity × value to its own counted total and to NewCashAmount.
        // Currencies are deferred to the grouping loop. Custom values are not items, so they never
        // reach NewCashAmount.
        foreach (DbDrawerCountItem item in param.DrawerCountItems)
        {
            if (item.Type == DbDrawerCountItem.CountType.DrawerCountNote)
            {
                param.DrawerCount.CountedCashAmount += item.NewQuantity * item.NewValue;
                param.DrawerCount.NewCashAmount += item.NewQuantity * item.NewValue;
            }

            if (item.Type == DbDrawerCountItem.CountType.DrawerCountCreditCard)
            {
                param.DrawerCount.CountedCreditCardsAmount += item.NewQuantity * item.NewValue;
                param.DrawerCount.NewCashAmount += item.NewQuantity * item.NewValue;
            }

            if (item.Type == DbDrawerCountItem.CountType.DrawerCountVoucher)
            {
                param.DrawerCount.CountedVouchersAmount += item.NewQuantity * item.NewValue;
                param.DrawerCount.NewCashAmount += item.NewQuantity * item.NewValue;
            }

            if (item.Type == DbDrawerCountItem.CountType.DrawerCountCurrency)
            {
                if (currencyGroups.ContainsKey(item.CurrencyID))
                    currencyGroups[item.CurrencyID] += item.NewQuantity;
                else
                    currencyGroups.Add(item.CurrencyID, item.NewQuantity);
            }

            if (item.Type == DbDrawerCountItem.CountType.DrawerCountCheque)
            {
                // assegni pari al presunto sono da aggiungere ai valori effettivi di conto
                param.DrawerCount.CountedChequesAmount += item.NewQuantity * item.NewValue;
                param.DrawerCount.NewCashAmount += item.NewQuantity * item.NewValue;
            }
        }

        // Perchè controlla non solo le tolleranze di percentuale o assolute, ma anche se gli importi siano congruenti con i vecchi valori
        // a seconda del tipo di tolleranza assegnata sul sistema, devo andare a prendere gli incassi dell'assegno, della carta di credito e del
        // voucher.

        if (!param.DrawerCount.IsInitDrawerCount)
        {
            // Only non-initial counts fill in uncounted card and cheque amounts. A disabled
            // tolerance entry for the type triggers this, and only when the type has configured
            // entries.
            DbCreditCard[] cards = BL.DB.GetCreditCards(false);
            DbPayment[] cheques = BL.DB.GetPayments(DbPayment.PaymentType.Cheque);

            foreach (DbDrawerCountTolerance item in tolerances)
            {
                if (cards.Length > 0 && item.Type ==  DbDrawerCountItem.CountType.DrawerCountCreditCard && item.Enabled == false)
                { 
                    // The card amount is filled in only when no card was counted, sales or
                    // prepayments exist, and either no card is listed in the drawer or card
                    // details are off. For example, sold 120, prepaid 30 and withdrawn 20 give
                    // 130, saved as one item on the first card returned.
                    if (param.DrawerCount.CountedCreditCardsAmount == 0)
                    {
                        // Entry 2018 aggiunta condizione su difetto di conteggio carte nel drawer flow.
                        if (param.DrawerCount.SoldCreditCardsAmount != 0 || param.DrawerCount.PrepayCreditcardsAmount != 0)
                        {
                            if(param.CreditCardsDC.Length == 0 || param.DrawerCreditCardsDetails == false)
                            {
                                param.DrawerCount.CountedCreditCardsAmount = param.DrawerCount.SoldCreditCardsAmount + param.DrawerCount.PrepayCreditcardsAmount - param.DrawerCount.WithdrawalsCreditCards;
                                param.DrawerCount.NewCashAmount += param.DrawerCount.CountedCreditCardsAmount;

                                // Aggiungo il conteggio carta di credito.
                                DbDrawerCountItem creditCardItem = new DbDrawerCountItem();
                                creditCardItem.CreditCardID = cards[0].ID;
                                creditCardItem.NewQuantity = 1;
                                creditCardItem.NewValue = param.DrawerCount.CountedCreditCardsAmount;
                                creditCardItem.Description = @"Uncounted item";
                                creditCardItem.Type = DbDrawerCountItem.CountType.DrawerCountCreditCard;
                                creditCardItem.DrawerCountID = param.DrawerCount.ID;
                                param.DrawerCountItems.Add(creditCardItem);

                                // Debug
                                Trace.Trc(@"Credit card Drawer count value computed automatically: counted {0}, sold {1}, prepay {2}",
                                    param.DrawerCount.CountedCreditCardsAmount,
                                    param.DrawerCount.SoldCreditCardsAmount,
                                    param.DrawerCount.PrepayCreditcardsAmount);
                            }
                        }
                    }
                }
                if (cheques.Length > 0 && item.Type == DbDrawerCountItem.CountType.DrawerCountCheque && item.Enabled == false)
                {
                    // Cheques are filled in when cheque sales or prepayments exist and the cheque
                    // tab is not shown. The computed amount is assigned to CountedChequesAmount
                    // and saved as one item on the first cheque payment.
                    if (param.DrawerCount.SoldChequesAmount != 0 || param.DrawerCount.PrepayChequesAmount != 0)
                    {
                        if (!param.DrawerChequesShow)
                        {
                            param.DrawerCount.CountedChequesAmount = param.DrawerCount.SoldChequesAmount + param.DrawerCount.PrepayChequesAmount - param.DrawerCount.WithdrawalsCheques;
                            param.DrawerCount.NewCashAmount += param.DrawerCount.CountedChequesAmount;

                            //Aggiungo il conteggio assegni, sottraendo al conteggio effettivo le elargizioni fatte in precedenza.
                            DbDrawerCountItem chequeItem = new DbDrawerCountItem();
                            chequeItem.CountID = cheques[0].ID;
                            chequeItem.NewQuantity = 1;
                            chequeItem.NewValue = param.DrawerCount.CountedChequesAmount;
                            chequeItem.Description = @"Uncounted item";
                            chequeItem.Type = DbDrawerCountItem.CountType.DrawerCountCheque;
                            chequeItem.DrawerCountID = param.DrawerCount.ID;
                            param.DrawerCountItems.Add(chequeItem);

                            // Debug
                            Trace.Trc(@"Cheques Drawer count value computed automatically: counted {0}, sold {1}, prepay {2}",
                                param.DrawerCount.CountedChequesAmount,
                                param.DrawerCount.SoldChequesAmount,
                                param.DrawerCount.PrepayChequesAmount);
                        }
                    }
                }
            }
        }
        // Setup Currencies for TB

        param.DrawerCount.CountedCurrencies = new Dictionary<int, decimal>();

        // CountedCurrencies is recreated on every call. Each grouped quantity whose currency
        // appears in the drawer list adds its converted value to both totals.
        foreach (var pair in currencyGroups)
        {
            foreach (DbCurrency currency in param.CurrenciesDC)
            {
                if (pair.Key == currency.ID)
                {
                    param.DrawerCount.CountedCurrenciesAmount += pair.Value * currency.ChangeRatio;
                    param.DrawerCount.NewCashAmount += pair.Value * currency.ChangeRatio;
                    param.DrawerCount.CountedCurrencies[currency.ID] = pair.Value;
                }
            }
        }
        // Configured currencies that were not counted get an explicit 0, so every configured
        // currency has a key in CountedCurrencies.
        foreach (var currency in param.CurrenciesDC)
        {
            if(!param.DrawerCount.CountedCurrencies.ContainsKey(currency.ID))
                param.DrawerCount.CountedCurrencies[currency.ID] = 0;
        }
        
        decimal val = 0;

        // The && binds tighter than ||, so differences are computed for ordinary counts, and also
        // for initial or withdrawal counts when tolerance checks are forced.
        if (!param.DrawerCount.IsInitDrawerCount && !param.IsWithdrawal || param.AlwaysCheckTolerances)
        {
            // The returned value becomes this method's result. The per-currency differences are
            // then copied onto every saved item whose CurrencyID has a non-zero entry in
            // DifferenceCurrencies.
            val = param.ComputeDrawerCountDifferences();

            //compute currency difference values to be saved
            foreach (DbDrawerCountItem item in param.DrawerCountItems)
            {
                decimal currencyDifference;
                if (param.DrawerCount.DifferenceCurrencies.TryGetValue(item.CurrencyID, out currencyDifference))
                {
                    if (currencyDifference != 0)
                        item.CurrencyDifference = currencyDifference;
                }
            }
        }

        // Stays zero when differences were not computed, so the MaxCashDifference check in
        // SaveAndPrint cannot trigger then.
        return val;
    }

    public void AbortSave()
    {
        // Clears the flag that SaveAndPrint sets, telling the caller the count is not to be
        // stored.
        parameters.Save = false;
    }

    /// <summary>
    /// Identifies the tabs for the reset, total and filter methods. Each value maps to one list and
    /// one list box.
    /// </summary>
    public enum ActiveList
    {
        NotesCoins,
        Currencies,
        Cheques,
        CreditCards,
        Vouchers,
        CustomItems
    }

    #endregion

    #region Inner Classes

    /// <summary>
    /// Additional infos used for drawer form management. The ID property hass to be the countid (DbDrawerCount.ID or DbDrawerCountItemDetails.ID)
    /// </summary>
    public class DrawerCountItemHeader
    {
        /// <summary>
        /// Both statics are shared by every row. ChequeHasDetails decides HasDetails for cheque
        /// rows. SystemParameters supplies the RoundFactor that TotalAmount uses for currencies, so
        /// it must be set before any currency total is read.
        /// </summary>
        public static bool ChequeHasDetails;
        public static DbSystemParameters SystemParameters;

        public DbDrawerCountItem.CountType CountType;
        public int ID;
        /// <summary>
        /// A null quantity means never entered, which differs from 0. The custom value checks in
        /// SaveAndPrint and the save filters tell the two apart.
        /// </summary>
        private decimal? quantity;
        private decimal _value;
        public string Description;
        public List<DrawerCountItemDetail> Details;
        /// <summary>
        /// Holds the DbCurrency for currency rows, the DbVoucher for voucher rows and the custom
        /// settings object for custom rows. Casts elsewhere rely on this pairing.
        /// </summary>
        public object Data;
        /// <summary>
        /// Set at build time for payment types outside the used lists. The list filters hide such a
        /// row only while its quantity is zero.
        /// </summary>
        public bool Hide;
        public bool IsCoin;

        /// <summary>
        /// With details, the quantity is the sum of the detail quantities and is never null;
        /// details of 1, 1 and 3 give 5. Without details, it is the stored value. Setting it throws
        /// while the row has details.
        /// </summary>
        public decimal? Quantity
        {
            get
            {
                if (HasDetails)
                {
                    decimal qt = 0;
                    foreach (DrawerCountItemDetail detail in Details)
                    {
                        qt += detail.Quantity;
                    }
                    return qt;
                }
                return quantity;
            }
            set
            {
                if (HasDetails)
                    throw new ApplicationException("Cannot set the quantity");
                quantity = value;
            }
        }

        /// <summary>
        /// The getter never looks at the details, so a row with details reports its stored value,
        /// normally 0. The setter throws while the row has details.
        /// </summary>
        public decimal Value
        {
            get { return _value; }
            set
            {
                if (HasDetails)
                    throw new ApplicationException("Cannot set the quantity");
                _value = value;
            }
        }

        /// <summary>
        /// Recomputed on every read. Credit cards always have details. Cheques follow the static
        /// flag, so changing it changes existing cheque rows at once. Vouchers have details when
        /// their value is the decimal.MinValue marker, and every other type never has them.
        /// </summary>
        public bool HasDetails
        {
            get
            {
                switch (CountType)
                {
                    case DbDrawerCountItem.CountType.DrawerCountCreditCard:
                        return true;

                    case DbDrawerCountItem.CountType.DrawerCountCheque:
                        return ChequeHasDetails;

                    case DbDrawerCountItem.CountType.DrawerCountVoucher:
                        return ((DbVoucher)Data).Value == decimal.MinValue;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Currency rows convert Quantity × ChangeRatio and round it by RoundFactor. Rows with
        /// details sum quantity × value over the details, so 2 × 50 plus 1 × 20 gives 120. Other
        /// rows return quantity × value, with a null quantity counting as 0.
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                if (CountType == DbDrawerCountItem.CountType.DrawerCountCurrency)
                {
                    DbCurrency currency = (DbCurrency)Data;
                    return Util.Round(Quantity.GetValueOrDefault() * currency.ChangeRatio, SystemParameters.RoundFactor);
                }

                if (HasDetails)
                {
                    decimal totalAmount = 0;
                    foreach (DrawerCountItemDetail item in Details)
                    {
                        totalAmount += item.Quantity * item.Value;
                    }
                    return totalAmount;
                }
                return Quantity.GetValueOrDefault() * Value;
            }
        }

        /// <summary>
        /// Read only for custom rows, in CalculateTabTotal. Every other row counts toward the
        /// totals whatever this holds.
        /// </summary>
        public bool IncludeInTotal = true;
        /// <summary>
        /// Details always starts as an empty list, so the code reading Details never meets null
        /// unless a detail form hands back one.
        /// </summary>
        public DrawerCountItemHeader(DbDrawerCountItem.CountType countType)
        {
            CountType = countType;
            Details = new List<DrawerCountItemDetail>();
        }
    }

    /// <summary>
    /// One counted entry under a summary row. Its total is always quantity × value, and Owner lets
    /// UpdateMasterDetail remove it from its row's list.
    /// </summary>
    public class DrawerCountItemDetail
    {
        public int ID;
        public decimal Quantity;
        public decimal Value;
        public DrawerCountItemHeader Owner;
        public decimal TotalAmount
        {
            get { return Quantity * Value; }
        }
        public DrawerCountItemDetail(DrawerCountItemHeader owner)
        {
            Owner = owner;
            // A new detail starts at quantity 1, so the quantity prompt opens prefilled with 1,
            // and that 1 is kept when the quantity prompt is skipped.
            Quantity = 1;
        }
    }

    #endregion
}
}
