/*
 * Refreshes what the sales screen shows and reloads the till's configuration. The list box,
 * payment totals and split panels are pushed to the screen through ListboxItemsCreator or through
 * InterfaceInformation objects handed to UpdateInfoReceivers. RefreshConfiguration runs when new
 * data is available. It waits for local database access to finish, checks the scale driver,
 * rebuilds the touch layers, skin, print buttons and logo buttons, and then builds the table
 * selection form. The print-button properties and the scale check depend on the configured
 * country, so FR, DE and CH tills behave differently from the others. Several steps read state
 * shared with the rest of Coordinator: BL, DM, salesForm, touchForm and scaleDllTested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Data;

using QUAVORIX.Compression.Checksums;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.Printers;
using QUAVORIX.FrontEnd.Devices.Scales;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using UserInterfaceHelper = QUAVORIX.FrontEnd.UserInterface.UserInterfaceHelper;
using Controls = QUAVORIX.FrontEnd.UserInterface.Controls;
using Trace = QUAVORIX.Debug.Trace;

namespace QUAVORIX.FrontEnd
{
    public partial class Coordinator : IMessageFilter
    {
        #region Refresh stuff

        /// <summary>
        /// Utility function of refresh to redraw the list box on screen
        /// </summary>
        private void RefreshListBox(ListboxItemsCreator.ListScrollMode scrollItems)
        {
            // Times the whole redraw so that the trace below can report how long it took for the
            // current transaction's item count.
            var sw = Stopwatch.StartNew();
            var listBoxes = new List<IPosListBox>();
            listBoxes.AddRange(salesForm.GetListBoxes());
            // The sales form's own list boxes come first, followed by any extra list boxes
            // registered in additionalListBoxes; every one of them receives the same redraw of the
            // current transaction.
            listBoxes.AddRange(additionalListBoxes);
            // The third flag is always true when ShowCoursesList or ShowSeatsList is set, so
            // grouping is requested whenever either list is on.
            ListboxItemsCreator.RefreshListBox(scrollItems, BL.CurrentTransaction, false, BL.ShowCoursesList,
                BL.ShowSeatsList, BL.ShowCoursesList || BL.ShowSeatsList, listBoxes.ToArray());
            // The trace is skipped when there is no current transaction, because SubItemsCount
            // could not be read.
            if (BL.CurrentTransaction != null)
                Trace.TrcFull("Refresh listbox for {0} items in {1}ms", BL.CurrentTransaction.SubItemsCount, sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Utility function of refresh to redraw the list box on screen
        /// This function draws an available bill in a separate list box
        /// </summary>
        private void RefreshListBox(ListboxItemsCreator.ListScrollMode scrollMode, Transaction trans, IPosListBox listBox)
        {
            // Draws the given transaction rather than the current one into a single list box. The
            // flag the first overload passes as false is passed as true here, and the three flags
            // that the first overload fills from the courses and seats settings are all false.
            ListboxItemsCreator.RefreshListBox(scrollMode, trans, true, false, false, false, listBox);
        }

        /// <summary>
        /// Builds one TransactionTotalInformation packet and sends it to every info receiver. When
        /// there is no valid, non-empty transaction, the packet is sent empty so that the total
        /// panels hide themselves.
        /// </summary>
        private void RefreshPaymentDetails()
        {
            // Nothing is pushed before the sales form exists.
            if (salesForm == null)
                return;

            // All three conditions must hold: a transaction exists, its total is valid and it has
            // at least one sub item. Otherwise the else branch sends an empty packet.
            if (BL.CurrentTransaction != null && BL.CurrentTransaction.GetIsTotalValid(BL) && BL.CurrentTransaction.SubItemsCount > 0)
            {
                // Validate the total amounts
                InterfaceInformation ii = new InterfaceInformation(InformationIdentifiers.TransactionTotalInformation);
                Dictionary<string, decimal> dicTotals = new Dictionary<string, decimal>();
                Dictionary<string, string> dicCurrencyToDisplay = new Dictionary<string, string>();

                decimal decSysCurrencyChange, decSysCurrencyCurrencyToReceive;
                TransPayment[] currencyPayments;
                // GetChanges returns the change and the amount still to receive in the system
                // currency, plus one TransPayment per foreign currency that has change.
                BL.CurrentTransaction.GetChanges(BL, out decSysCurrencyChange, out decSysCurrencyCurrencyToReceive, out currencyPayments);

                // Currency change entries are numbered from 1 as currchange-code-N and
                // currchange-amount-N, with the count stored first. For example, two currencies
                // give count 2 and keys ending in -1 and -2.
                ii.AddInformation("currchange-count", currencyPayments.Length);
                int counter = 1;
                foreach (TransPayment payment in currencyPayments)
                {
                    // Dictionary.Add throws if two currency payments share the same code, so this
                    // loop expects each currency code at most once.
                    dicCurrencyToDisplay.Add(payment.CurrencyData.Code, payment.CurrencyChange.ToString(payment.CurrencyData.StringFormat));
                    ii.AddInformation("currchange-code-" + counter, payment.CurrencyData.Code);
                    ii.AddInformation("currchange-amount-" + counter, payment.CurrencyChange, payment.CurrencyData.StringFormat);
                    counter++;
                }

                foreach (TransPayment payment in BL.CurrentTransaction.GetPayments(BL))
                {
                    string description;
                    // By default the info key prefix is the payment type's enum name, and only
                    // foreign-currency cash replaces it with "currency". Cash in system currency
                    // and in foreign currency therefore land on different keys.
                    string tag = payment.Data.Type.ToString();
                    switch (payment.Data.Type)
                    {
                        case DbPayment.PaymentType.Cash:
                            if (payment.IsCurrency)
                            {
                                description = Trl.T("Currency");
                                tag = "currency";
                            }
                            else
                            {
                                description = Trl.T("Cash");
                            }
                            break;
                        case DbPayment.PaymentType.Cheque:
                            description = Trl.T("Cheque");
                            break;
                        case DbPayment.PaymentType.CreditCard:
                            description = Trl.T("Credit card");
                            break;
                        case DbPayment.PaymentType.CustomerCard:
                            description = Trl.T("Customer card");
                            break;
                        case DbPayment.PaymentType.Debitor:
                            description = Trl.T("Debitor");
                            break;
                        case DbPayment.PaymentType.Subsidy:
                            description = Trl.T("Subsidy");
                            break;
                        case DbPayment.PaymentType.Voucher:
                            description = Trl.T("Voucher");
                            break;
                        // Payment types that have no case here are shown by their enum name, which
                        // is not translated.
                        default:
                            description = payment.Data.Type.ToString();
                            break;
                    }

                    decimal amount;
                    // Totals are grouped by translated description, not by type. Each payment adds
                    // to the running sum for its description, and that running sum is what gets
                    // sent. For example, cheques of 10 and 5 send 10 first and then 15.
                    if (dicTotals.ContainsKey(description))
                    {
                        amount = dicTotals[description] + payment.Amount;
                        dicTotals[description] = amount;
                    }
                    else
                    {
                        amount = payment.Amount;
                        dicTotals.Add(description, amount);
                    }

                    // Description and amount keys repeat for every payment with the same tag. Each
                    // later payment of that tag sends the larger running total under the same key.
                    ii.AddInformation(tag + "-description", description);
                    // Aggregating cash in foreign currency causes problems because they can be equal for 
                    // different currencies. Hence, it is necessary to show the amounts also in foreign currency
                    // in this case. 
                    if (payment.IsCurrency)
                        ii.AddInformation(tag + "-amount", amount, Trl.LocalFormat);
                    else
                        ii.AddInformation(tag + "-amount", amount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
                }

                // Only show current amount to pay if not Zero 
                ii.AddInformation("amount-to-pay", BL.CurrentTransaction.AmountToPay().ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
                // AmountToPay is formatted unconditionally; the display flag below decides whether
                // receivers show it. Only a strictly positive amount sets the flag to "yes".
                ii.AddInformation("to-pay-text", Trl.T("To pay"));
                bool amountToPayToDisplay = BL.CurrentTransaction.AmountToPay() > 0;
                ii.AddInformation("amount-to-pay-display", amountToPayToDisplay ? "yes" : "no");

                // The system currency code is sent so that receivers can label the amounts that
                // are in system currency.
                ii.AddInformation("system-currency", BL.DB.SystemParameters.SystemCurrency);

                // Only show change if not Zero
                bool changeToDisplay = decSysCurrencyChange != 0;
                // Change of any non-zero value, including a negative one, sets the display flag to
                // "yes".
                ii.AddInformation("change-to-display", changeToDisplay ? "yes" : "no");
                ii.AddInformation("change", decSysCurrencyChange.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
                ii.AddInformation("change-text", Trl.T("Change"));

                // Only show what to receive if not Zero 
                bool cashReceiveToDisplay = decSysCurrencyCurrencyToReceive != 0;
                // The amount to receive works the same way as change: any non-zero value makes it
                // visible.
                ii.AddInformation("cash-to-receive-display", cashReceiveToDisplay ? "yes" : "no");
                ii.AddInformation("cash-to-receive", decSysCurrencyCurrencyToReceive.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
                ii.AddInformation("cash-to-receive-text", Trl.T("To receive"));

                // One call delivers the whole packet; receivers read the keys they know from it.
                UpdateInfoReceivers(ii);
            }
            else
            {
                // Hide panels by letting them report data missing
                InterfaceInformation ii = new InterfaceInformation(InformationIdentifiers.TransactionTotalInformation);
                // An information object with only its identifier carries no keys, which is what
                // the hiding receivers react to.
                UpdateInfoReceivers(ii);
            }
        }

        /// <summary>
        /// Sends a TransactionSplitInformation packet describing the current divide or article
        /// split, if one is running. Divide takes precedence when both are set.
        /// </summary>
        private void RefreshSplitInfo()
        {
            // Like the payment details, this does nothing until the sales form exists.
            if (salesForm == null)
                return;

            if (BL.CurrentTransaction != null)
            {
                // If neither split mode is active, the packet goes out with no keys, so the split
                // panels report their data as missing.
                InterfaceInformation ii = new InterfaceInformation(InformationIdentifiers.TransactionSplitInformation);
                if (BL.SM != null && BL.SM.DivideIntoOriginalTransaction != null)
                {
                    ii.AddInformation("divide-in-progress", "yes");
                    // Shown as "current / destination", using the current transaction's split
                    // number and the original transaction's destination split number.
                    ii.AddInformation("split-num", String.Format("{0} / {1}", BL.CurrentTransaction.SplitNum, BL.SM.DivideIntoOriginalTransaction.DestinationSplitNum));
                    ii.AddInformation("split-global-total", BL.SM.DivideIntoOriginalTransaction.Total.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
                    // The amount still to pay is the current transaction's total plus the total of
                    // every other divide transaction. A null entry counts as 0, so current 20 and
                    // others [15, null] give 35.
                    decimal toPay = BL.CurrentTransaction.Total;
                    if (BL.SM.DivideIntoTransactions != null)
                    {
                        foreach (Transaction trans in BL.SM.DivideIntoTransactions)
                            toPay += (trans == null ? 0 : trans.Total);
                    }
                    ii.AddInformation("split-to-pay", toPay.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
                }
                else if (BL.SM != null && BL.SM.ArticlesSplitTransaction != null)
                {
                    ii.AddInformation("splitart-in-progress", "yes");
                    ii.AddInformation("splitart-currtrans-amount", BL.CurrentTransaction.Total.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
                    ii.AddInformation("splitart-othertrans-amount", BL.SM.ArticlesSplitTransaction.Total.ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
                    // The total of an article split is the sum of the current transaction and the
                    // transaction the articles are being moved to.
                    ii.AddInformation("splitart-total-amount", (BL.CurrentTransaction.Total + BL.SM.ArticlesSplitTransaction.Total).ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
                }
                UpdateInfoReceivers(ii);
            }
            else
            {
                // Hide panels by letting them report data missing
                InterfaceInformation ii = new InterfaceInformation(InformationIdentifiers.TransactionSplitInformation);
                // With no current transaction, an empty packet hides the split panels.
                UpdateInfoReceivers(ii);
            }
        }
        #endregion Refresh stuff

        #region Printer Button Evaluation

        /// <summary>
        /// A bill can be printed when a printer is present and, outside FR, a bill template is
        /// configured. In FR the template ID is not checked.
        /// </summary>
        private bool BillButtonEnabled
        {
            get
            {
                if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
                    return BL.IsPrinterPresent();
                return BL.DB.Till.BillTemplateID != 0 && BL.IsPrinterPresent();
            }
        }

        /// <summary>
        /// The receipt button needs a slip printer. Outside FR it also needs a non-zero receipt
        /// template ID.
        /// </summary>
        private bool ReceiptButtonEnabled
        {
            get
            {
                if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
                    return DM.SlipPrinter != null;
                return BL.DB.Till.ReceiptTemplateID != 0 && DM.SlipPrinter != null;
            }
        }

        /// <summary>
        /// Invoices are never enabled for FR. Elsewhere they need an invoice template and either a
        /// slip printer or a fiscal printer that reports ManagesFiscalInvoices.
        /// </summary>
        private bool InvoiceButtonEnabled
        {
            get
            {
                // attivo se slipprinter presente oppure fiscalprinter con abilitazione su hardware specifico
                return (BL.DB.SystemParameters.Country != DbSystemParameters.CountryCodes.FR && BL.DB.Till.InvoiceTemplateID != 0 && (DM.SlipPrinter != null || (DM.FiscalPrinter != null && DM.FiscalPrinter.ManagesFiscalInvoices)));
            }
        }

        #endregion Printer Button Evaluation

        #region Scale.dll check

        /// <summary>
        /// Compared with the CRC-32 computed over the scale.dll file. It is printed as eight hex
        /// digits in the messages below.
        /// </summary>
        private const uint ScaleDllExpectedChecksum = 2268437236u;
        /// <summary>
        /// Shown in the messages only; it is not checked against the file.
        /// </summary>
        private const string ScaleDllVersion = "1.1";

        /// <summary>
        /// Returns true when no check is needed or when scale.dll matches the expected checksum. On
        /// failure it shows an error, removes the scale from the device manager and returns false.
        /// The caller decides whether the program ends.
        /// </summary>
        private bool CheckScaleDll(bool interactive)
        {
            // Without a configured scale there is nothing to verify.
            if (DM.Scale == null)
                return true;
            // Only FR, DE and CH tills are checked; every other country passes immediately.
            if (BL.DB.SystemParameters.Country != DbSystemParameters.CountryCodes.FR &&
                BL.DB.SystemParameters.Country != DbSystemParameters.CountryCodes.DE &&
                BL.DB.SystemParameters.Country != DbSystemParameters.CountryCodes.CH)
            {
                return true;
            }
            // A non-interactive call reuses an earlier successful result, while an interactive
            // call always recomputes the checksum and shows the outcome. scaleDllTested is only
            // ever set to true here.
            if (!interactive && scaleDllTested == true)
                return true;
            string MessageText;

            // The relative path is resolved against the process's current working directory, not
            // the executable's folder.
            if (File.Exists("scale.dll"))
            {
                Crc32 crc32 = new Crc32();
                // The checksum is computed over the file's contents; crc32.Value is then compared
                // with the constant as a number.
                crc32.Update("scale.dll");
                long checksum = crc32.Value;

                // On a match the result is cached and a confirmation is shown in French for FR and
                // in German otherwise, with the executable path, DLL version and CRC.
                if (checksum == ScaleDllExpectedChecksum)
                {
                    scaleDllTested = true;
                    if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
                    {
                        MessageText = "Logiciel: {0}\nVersion DLL : {1}\nCRC DLL: {2:X8} - OK";
                    }
                    else
                    {
                        MessageText = "Programme: {0}\nDLL-Version: {1}\nDLL-CRC: {2:X8} - OK";
                    }
                    // The second argument is passed to MsgInfo with the OK message; its meaning
                    // depends on MsgInfo.
                    BL.MsgInfo(String.Format(MessageText, ApplicationEx.ExecutablePath, ScaleDllVersion, checksum), 300);
                    return true;
                }
                if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
                {
                    MessageText = "SCALE.DLL : Checksum faux\nLogiciel : {0}\nVersion DLL : {1}\nCRC DLL actuel : {2:X8} \u0013 attendu : {3:X8}";
                }
                else
                {
                    MessageText = "Falsche Prüfsumme in SCALE.DLL.\nProgramme: {0}\nDLL-Version: {1}\nDLL-CRC: {2:X8} - erwartet CRC: {3:X8}";
                }
                // The mismatch message carries both the actual and the expected CRC so that they
                // can be compared on screen.
                MessageText = String.Format(MessageText, ApplicationEx.ExecutablePath, ScaleDllVersion, checksum, ScaleDllExpectedChecksum);
            }
            else
            {
                // A missing file produces a shorter message with no checksum values.
                if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
                {
                    MessageText = "Driver balance SCALE.DLL non trouvé.";
                }
                else
                {
                    MessageText = "Waagentreiber SCALE.DLL nicht gefunden.";
                }
            }
            // Only the automatic check during configuration refresh adds the consequence text. The
            // French text says the scale will be disabled, and the German text says the program
            // will end; ending the program itself is done by RefreshConfiguration for DE and CH.
            if (!interactive)
            {
                if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
                {
                    MessageText += "\n\nSCALE.DLL non trouvé ou modifié.\nLa balance sera désactivée\nAppeler le support.";
                }
                else
                {
                    MessageText += "\n\nScale.dll nicht vorhanden oder manipuliert.\nDas Kassenprogramm darf nicht weiter benutzt werden\nund wird nach betätigen der Taste OK beendet.\nBitte werden Sie sich an Ihren Support.";
                }
            }
            // The error is shown before the scale is removed, so the user sees the reason first.
            // Every failure path, interactive or not, removes the scale.
            BL.MsgError(MessageText);
            DM.RemoveScale();
            return false;
        }

        #endregion Scale.dll check

        #region required interface definitions

        /// <summary>
        /// Reloads all configuration-driven state after new data arrives.
        /// RefreshConfigurationInProgress is true for the whole run and is cleared in the finally
        /// block even if a step throws or returns early.
        /// </summary>
        private void RefreshConfiguration()
        {
            // Polls every 500 ms until no local database access is running, so the refresh never
            // starts during such an access. There is no timeout: if the flag stays set, this
            // blocks the calling thread.
            while (BL.DBM.AccessToLocalDBInProgress)
            {
                Thread.Sleep(500);
            }
            BL.DBM.RefreshConfigurationInProgress = true;
            try
            {
                Debug.Trace.Trc("BLogicEvent: new data available");
                // DEVICE MANAGER
                if (DM != null)
                {
                    // The device manager receives shop, till and VAT data before anything else,
                    // because the scale check below and later steps use DM.
                    DM.SetDataProperties(BL.DB.Shop, BL.DB.Till, BL.DB.Vats);
                }
                // check scale.dll
                if (!CheckScaleDll(false))
                {
                    // A failed scale check ends the program only in DE and CH. In FR the scale has
                    // already been removed and the refresh continues.
                    if ((BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.DE) ||
                        (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.CH))
                    {
                        BL.TerminateProgram(BLogic.BLogicEvents.PosTerminatedUnexpectedly);
                    }
                }

                // Run plugin specific refresh
                if (BL.PM.RefreshConfiguration())
                {
                    // When the plugin manager handles the refresh itself, the rest is skipped. The
                    // finally block still runs, but the final "data refreshed" trace is not
                    // written.
                    Trace.Trc("BLogicEvent: data refreshed. PLUGIN: processed");
                    return;
                }

                // PosDateTimePicker
                PosDateTimePicker.DateEndianness = PosDateTimePicker.DateEndiannessType.BigEndian;   // "YYYY-MM-DD";
                // Year-first order is the default; only the French and German settings switch it.
                if (BL.DB.SystemParameters.DateFormat == DbSystemParameters.DateFormats.French)      // "DD/MM/YYYY"
                    PosDateTimePicker.DateEndianness = PosDateTimePicker.DateEndiannessType.MiddleEndian;
                else if (BL.DB.SystemParameters.DateFormat == DbSystemParameters.DateFormats.German) // "DD.MM.YYYY";
                    PosDateTimePicker.DateEndianness = PosDateTimePicker.DateEndiannessType.LittleEndian;
                // 24-hour time is the default unless the system parameters ask for 12-hour format.
                PosDateTimePicker.TimeFormat = PosDateTimePicker.TimeFormats._24Hours;
                if (BL.DB.SystemParameters.TimeFormat == DbSystemParameters.TimeFormats.h12)
                {
                    PosDateTimePicker.TimeFormat = PosDateTimePicker.TimeFormats._AMPM;
                }
                // UI SHARED
                SkinHelper.ClearSkinData();
                // Terminal mode uses its own screens and skips the touch, skin and print-button
                // setup below.
                if (terminalMode)
                {
                    InitializeTerminalModeScreens();
                }
                else if (BL.DB.Till.TillType == DbTill.Types.Touch || BL.DB.Till.TillType == DbTill.Types.Comfort || BL.DB.Till.TillType == DbTill.Types.SmartScreen || BL.DB.Till.TillType == DbTill.Types.ESC_POS_Printer_Touch)
                {
                    //Windows10_11 han messo tolto il topmost e messo il focus su coordinator. Necessario per far comparire questo waitwindow 
                    if(touchForm.Visible)
                         touchForm.ShowWaitWindow();
                    // The try/finally makes sure the wait window is hidden even if loading the
                    // layers throws.
                    try
                    {
                        // 4:3 is the default; only a till template with a 16:9 aspect ratio
                        // changes it.
                        UserInterfaceHelper.ApplicationAspectRatio = UserInterfaceHelper.ScreenAspectRatios.Ratio4to3;
                        if (BL.DB.Till.TillTemplateID != 0)
                        {
                            // SmartScreen tills use a portrait template. That setting also makes
                            // InitializeTableSelectionForm return without building the table form.
                            UserInterfaceHelper.IsPortraitTemplate = (BL.DB.Till.TillType == DbTill.Types.SmartScreen);     // need to have this set before FDisplay creation
                            // Per design is setting 4:3 or 16:9
                            UserInterfaceHelper.ApplicationAspectRatio = UserInterfaceHelper.ScreenAspectRatios.Ratio4to3;
                            if (BL.DB.Till.TillTemplateID != 0)
                            {
                                DbTillTemplate dr = BL.DB.GetTillTemplateByID(BL.DB.Till.TillTemplateID);
                                if (dr != null)
                                {
                                    if (dr.AspectRatio == AspectRatios.Ratio16to9)
                                        UserInterfaceHelper.ApplicationAspectRatio = UserInterfaceHelper.ScreenAspectRatios.Ratio16to9;
                                    if (dr.SkinID != 0)
                                    {
                                        // The skin and its icons are read from the local database
                                        // by the template's skin ID; a skin ID of 0 keeps the
                                        // default look cleared above.
                                        DataTable skinInfo = DMQueriesLocalDB("SELECT * FROM skins WHERE id = " + dr.SkinID.ToString());
                                        DataTable icons = DMQueriesLocalDB("SELECT * FROM skin_icons WHERE skin_id = " + dr.SkinID.ToString());
                                        SkinHelper.SetCurrentSkin(skinInfo, icons);
                                    }
                                }
                            }
                        }
                        // Fetched once and shared by every layer, because each layer's info panels
                        // choose from the same set of texts.
                        DbInfoTextDetail[] availableInfoTexts = BL.DB.GetAvailableInfoTexts();             // static text

                        // Every keyboard layer is queried, but SetupLayer is called only when the
                        // layer has keys, panels, graphic controls, ABC areas or layer parameters.
                        for (int i = 0; i < touchForm.NumLayers; i++)
                        {
                            DbEnhancedKey[] enhancedKeys = BL.DB.GetKeyboardEnhancedKeys(i);
                            DbTillInfoText[] infoPanels = BL.DB.GetKeyboardInfoPanels(i);
                            DbTillGraphicControl[] grafCtrls = BL.DB.GetKeyboardGraphicControls(i);     
                            DbTillAbcArea[] abcAreas = BL.DB.GetKeyboardAbcAreas(i);
                            DbTillLayerParameter tll = BL.DB.GetLayerParameters(i);
                            if (enhancedKeys.Length > 0 || infoPanels.Length > 0 || grafCtrls.Length > 0 || abcAreas.Length > 0 || tll != null)
                                touchForm.SetupLayer(i, tll,
                                    enhancedKeys,
                                    infoPanels,
                                    availableInfoTexts,
                                    grafCtrls, abcAreas);
                        }
                        // The second argument is true when the customer language differs from the
                        // system language.
                        touchForm.TranslateKeys(Trl.CurrentLanguageID, (Trl.CustomerLanguageID != Trl.SystemLanguageID));
                    }
                    finally
                    {
                        touchForm.HideWaitWindow();
                    }
                    // The table form is built after the layers are ready, and the print buttons
                    // are then enabled from the three properties above and the till's
                    // printout-mandatory setting.
                    InitializeTableSelectionForm();
                    salesForm.EnablePrintButtons(BillButtonEnabled, ReceiptButtonEnabled, InvoiceButtonEnabled, BL.DB.Till.PrintoutMandatory);
                }
                else if (BL.DB.Till.IsCardLoader || BL.DB.Till.TillType == DbTill.Types.SplitBonprint || BL.DB.Till.TillType == DbTill.Types.Splitter)
                {
                    // do nothing
                }
                else if (BL.DB.Till.TillType == DbTill.Types.Virtual)
                {
                    // Virtual tills and unknown till types show an error and terminate; card
                    // loaders and splitter tills get no sales UI at all.
                    BL.MsgError(Trl.T("This till is a virtual till. Program usage is not possible"));
                    BL.TerminateProgram(BLogic.BLogicEvents.PosTerminatedUnexpectedly);
                }
                else
                {
                    BL.MsgError(Trl.T("Invalid till type {0}. Program usage is not possible", BL.DB.Till.TillType));
                    BL.TerminateProgram(BLogic.BLogicEvents.PosTerminatedUnexpectedly);
                }
                // The steps from here run for every till type, including terminal mode.
                ListboxItemsCreator.SetFontAndColors(BL);
                iPopupLayerForm.ClearAllLayers();
                // presenceControlTemplateID is filled as an out parameter so that it can be used
                // later, when the presence control button is pressed.
                logoForm.SetLogoButton(LogoUserEvents.PresenceControl, Trl.TS("Presence control"), BL.DB.PresenceControlEnabled(out presenceControlTemplateID));
                logoForm.SetLogoButton(LogoUserEvents.DrawerCountPrimary, Trl.TS("Primary drawer count"),
                    BL.DB.FinalDrawerCountForAnotherShiftEnabled(true, BL.DB.Till.TillType));
                logoForm.SetLogoButton(LogoUserEvents.DrawerCountSecondary, Trl.TS("Secondary drawer count"),
                    BL.DB.FinalDrawerCountForAnotherShiftEnabled(false, BL.DB.Till.TillType));
                // abVersion and pumpCount are needed only to satisfy the IsKeyDefined signature;
                // their values are not used here.
                int abVersion = 0;
                int pumpCount = 0;
                // Tables overview key
                logoForm.SetLogoButton(LogoUserEvents.TablesOverview, Trl.TS("Tables overview"),
                                       BL.DB.IsKeyDefined(79, ref abVersion, out pumpCount));
                KeyData[] logoFuncButtons;
                // Plugins may add their own logo buttons; a null array means none.
                BL.PM.AddLogoFormButton(out logoFuncButtons);
                if (logoFuncButtons != null)
                {
                    foreach (KeyData kd in logoFuncButtons)
                    {
                        logoForm.SetLogoFunctionButton(kd, true);
                    }
                }
                // The receiver cache is reset so that the next info update is delivered again, not
                // suppressed as unchanged.
                ResetInfoReceiversCache();                                          // cache because of repaint
                int keyTpn = 0;
                int keyDataPTT = 0;
                // Suspended bills by tables key
                BL.DB.KeySuspendedTransactionsByTablePresent = BL.DB.IsKeyDefined(76, ref keyTpn, out keyDataPTT);
                // The screen grabber is created at most once, because later refreshes find it
                // non-null. It never starts in terminal mode or when MspNetworkPort is 0.
                if (!terminalMode && BL.MspNetworkPort != 0 && screenGrabber == null)
                {
                    // initialize screen grabber
                    screenGrabber = new ScreenGrabber();
                    screenGrabber.ViewerWindowText = Trl.T("Till {0}-{1}", BL.DB.Till.Code, BL.DB.Till.Description);
                    screenGrabber.Start(0, UserInterfaceHelper.ApplicationArea, screenGrabberInterval);
                }
            }
            finally
            {
                // The in-progress flag is cleared only after the forced collection, so a waiting
                // database access starts after it.
                GC.Collect();
                BL.DBM.RefreshConfigurationInProgress = false;
            }

            Trace.Trc("BLogicEvent: data refreshed");
        }

        /// <summary>
        /// To be used after refresh configuration when table structure has been retrieved   
        /// creates instance of the TableSelectionForm displayed in the middle screen.
        /// </summary>
        private void InitializeTableSelectionForm()
        {
            // Nothing is built when no tables are defined or on a portrait template, so the table
            // screen then has no form.
            if (!BL.DB.TablesDefined || UserInterfaceHelper.IsPortraitTemplate)
                return;

            DbTable[] dbTables = BL.DB.GetTables();
            DbTableElement[] dbTableElements = BL.DB.GetTableElements();
            DbTableText[] dbTableTexts = BL.DB.GetTableTexts();
            DbTableIcon[] dbTableIcons = BL.DB.GetTableIcons();
            DbDecorativeElement[] decoElements = BL.DB.GetDecorativeElements();
            // Operators, table groups and joined tables are stored on TableSelectionLogic before
            // the form is created, so the form can read them during creation.
            TableSelectionLogic.Operators = BL.DB.GetOperators(true);
            TableSelectionLogic.TableGroups = BL.DB.GetTableGroups();
            TableSelectionLogic.JoinedTablesList = BL.DB.Suspensions.JoinedTablesList;

            List<DbHall> visibleHalls = new List<DbHall>();
            int mainHallID = 0;
            // Halls marked NotServed are left out. If several halls are marked Default, the last
            // one wins, and with none the main hall ID stays 0.
            foreach (DbTillHalls tillHall in BL.DB.GetTillHalls())
            {
                if (tillHall.Used == DbTillHalls.TillHallsUsedTypes.Default)
                    mainHallID = tillHall.HallID;
                if (tillHall.Used != DbTillHalls.TillHallsUsedTypes.NotServed)
                {
                    visibleHalls.Add(BL.DB.GetHallByID(tillHall.HallID));
                }
            }
            // Each handler is attached only while its slot is still null, so repeated
            // configuration refreshes do not subscribe the same handler twice.
            if (TableSelectionLogic.OnTablesFormCreated == null)
            {
                TableSelectionLogic.OnTablesFormCreated += TablesFormCreated;
            }
            if (TableSelectionLogic.AssignedVisibility == null)
            {
                TableSelectionLogic.AssignedVisibility += TableSelection_AssignedVisibility;
            }
            if (TableSelectionLogic.TransferredTableOwnership == null)
            {
                TableSelectionLogic.TransferredTableOwnership += TableSelection_TransferredTableOwnership;
            }
            if (TableSelectionLogic.ChoiceList == null)
            {
                TableSelectionLogic.ChoiceList += ChoiceListHandler;
            }
            if (TableSelectionLogic.ChooseOperatorFromList == null)
            {
                TableSelectionLogic.ChooseOperatorFromList += TableSelection_ChooseOperatorFromList;
            }
            if (TableSelectionLogic.ChooseOperatorsFromList == null)
            {
                TableSelectionLogic.ChooseOperatorsFromList += TableSelection_ChooseOperatorsFromList;
            }
            if (TableSelectionLogic.CanOperatorWorkOnTable == null)
            {
                TableSelectionLogic.CanOperatorWorkOnTable += CanOperatorWorkOnTableHandler;
            }
            if (TableSelectionLogic.CanOperatorWorkOnBill == null)
            {
                TableSelectionLogic.CanOperatorWorkOnBill += CanOperatorWorkOnBillHandler;
            }
            if (TableSelectionLogic.CanOperatorChangeTableOwnership == null)
            {
                TableSelectionLogic.CanOperatorChangeTableOwnership += CanOperatorChangeTableOwnershipHandler;
            }
            if (TableSelectionLogic.MessageBox == null)
            {
                TableSelectionLogic.MessageBox += MessageBoxHandler;
            }
            if (TableSelectionLogic.MoveTableBill == null)
            {
                TableSelectionLogic.MoveTableBill += MoveTableBillHandler;
            }
            if (TableSelectionLogic.JoinTables == null)
            {
                TableSelectionLogic.JoinTables += JoinTablesHandler;
            }

            if (TableSelectionLogic.SetTableReservation == null)
            {
                TableSelectionLogic.SetTableReservation += SetTableReservationHandler;
            }
            if (TableSelectionLogic.OnRefreshTableStructure == null)
            {
                TableSelectionLogic.OnRefreshTableStructure += TablesFormRefreshTableStructure;
            }
            if (TableSelectionLogic.OnCustomiseTablePanel == null)
            {
                TableSelectionLogic.OnCustomiseTablePanel += TablesCustomiseTablePanel;
            }
            if (TableSelectionLogic.OnOverrideTablePanelVisibility == null)
            {
                TableSelectionLogic.OnOverrideTablePanelVisibility += TablesOverrideTablePanelVisibility;
            }
            if (TableSelectionLogic.OnTablesFormTableClick == null)
            {
                TableSelectionLogic.OnTablesFormTableClick += TablesFormTableClick;
            }
            // If the form cannot be created, the suspended-table refresh below is skipped as well.
            try
            {
                TableSelectionLogic.InitializeTablesForm(BL.DB.Till, visibleHalls.ToArray(), dbTables, dbTableElements,
                                                            dbTableTexts, dbTableIcons, decoElements, mainHallID);
            }
            catch (TypeLoadException ex)
            {
                // The table map is WPF, which Mono has not: the configuration goes on without the
                // form, and the table screen, when asked, finds it missing.
                Trace.LogException(ex, "Tables form not available", false);
                return;
            }

            // Suspended tables are pushed into the new form only when GetSuspendedTables reports
            // success.
            DbSuspendedTable[] suspendedTables;
            if (BL.DB.Suspensions.GetSuspendedTables(true, out suspendedTables))
                TableSelectionLogic.RefreshSuspendedTables(suspendedTables, true);
        }
        #endregion required interface definitions
    }
}
