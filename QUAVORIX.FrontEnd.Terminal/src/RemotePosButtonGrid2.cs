/*
 * Builds a touch layer of keys and info panels from layer data and keeps it up to date while the
 * till runs. SetupLayer clears the previous layer and rebuilds it. It scales every control from a
 * fixed reference size and creates the optional list box, operator display and print buttons.
 * UpdateInformation and InformationEvent then write text and images into the info panels, picking
 * them by function code, and UpdateInformation also starts and stops key blinking. Blinking shares
 * one list and one lock between the caller's thread and a thread-pool timer. Key, panel, list and
 * print-button events are turned into data objects and passed to subscribers or to the owning
 * container.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.Terminal
{
    /// <summary>
    /// Summary description for RemotePosButtonGrid.
    /// </summary>
    public class RemotePosButtonGrid2 : RemotePanel, IPosButtonGrid
    {
        /// <summary>
        /// Maps each configured info-text detail by its InfoTextID, Operation and
        /// OperationParameter. SetupLayer replaces it with each new layer, and InformationEvent
        /// reads it through GetDetailsForEvent, so details from an earlier layer are never matched.
        /// </summary>
        private InfoTextList InfoTexts = new InfoTextList();
        private bool online = true;
        /// <summary>
        /// Keys that currently toggle their colours. UpdateInformation and the timer callback both
        /// touch this list, and the list itself is the lock object for both; being readonly keeps
        /// that lock identity fixed for the grid's lifetime.
        /// </summary>
        private readonly List<RemoteButton> blinkingButtons = new List<RemoteButton>();

        /// <summary>
        /// Created, repositioned or removed by SetupListBoxOpDisplay on each SetupLayer, depending
        /// on whether the layer gives it a positive width; callers must expect null when the layer
        /// has no selling list.
        /// </summary>
        public RemoteListBox GridListBox;
        /// <summary>
        /// Follows the same lifecycle as GridListBox, keyed on OperatorDisplayWidth, and is null
        /// when the layer defines no operator display.
        /// </summary>
        public RemoteOperatorDisplay GridOperatorDisplay;
        /// <summary>
        /// Exists only for till layers with a positive PrintButtonsWidth; EnablePrintButtons and
        /// SetPrintButtons check it for null and otherwise do nothing.
        /// </summary>
        public RemotePrintButtonsContainer GridPrintButtons;
        /// <summary>
        /// Created lazily on the first blink request, with BlinkTimer as its callback.
        /// UpdateInformation pauses it with Change(-1, -1) while it edits the blinking list and
        /// restarts it with the configured interval afterwards.
        /// </summary>
        private System.Threading.Timer timerBlink;

        public delegate void ClickEvent(KeyData key);

        public delegate void PanelClickEvent(PanelData panel);

        /// <summary>
        /// Raised by Button_Click with the pressed key's data.
        /// </summary>
        public event ClickEvent KeyClick;

        /// <summary>
        /// Raised by Panel_Click with the clicked panel's function, parameter, text and title;
        /// nothing is raised when no handler is attached.
        /// </summary>
        public event PanelClickEvent PanelClick;

        public event PaintEventHandler AfterKeyPaint;

        public event EventHandler InfoPanelInitialized;

        /// <summary>
        /// Relays the print-button container's ButtonPressed event unchanged, including its
        /// original sender.
        /// </summary>
        public event RemotePrintButtonsContainer.ButtonPressEvent PrintButtonPress;

        /// <summary>
        /// Receives list-box clicks and scrolls through List_Click and List_Scroll. It is set once
        /// here and is called without a null check, so a grid that can show a list box needs a
        /// non-null owner.
        /// </summary>
        private readonly IPosButtonGrid2Container OwnerContainer;

        /// <summary>
        /// Only stores the owner and makes the background transparent; no keys or panels exist
        /// until SetupLayer runs.
        /// </summary>
        public RemotePosButtonGrid2(IPosButtonGrid2Container owner)
        {
            BackColor = Color.Transparent;
            OwnerContainer = owner;
        }

        #region "Public Variables & Methods"

        public bool Online
        {
            set
            {
            }
        }

        /// <summary>
        /// Controls whether each print button is shown, which is separate from the pushed state set
        /// by SetPrintButtons.
        /// </summary>
        public void EnablePrintButtons(bool bill, bool receipt, bool invoice)
        {
            if (GridPrintButtons != null)
            {
                GridPrintButtons.BillButtonVisible = bill;
                GridPrintButtons.ReceiptButtonVisible = receipt;
                GridPrintButtons.InvoiceButtonVisible = invoice;
            }
        }

        /// <summary>
        /// Sets the pushed state of each print button independently, for example (true, false,
        /// false) shows only the bill button as pressed.
        /// </summary>
        public void SetPrintButtons(bool billButtonActive, bool receiptButtonActive, bool invoiceButtonActive)
        {
            if (GridPrintButtons != null)
            {
                GridPrintButtons.SetBillButtonPushed(billButtonActive);
                GridPrintButtons.SetReceiptButtonPushed(receiptButtonActive);
                GridPrintButtons.SetInvoiceButtonPushed(invoiceButtonActive);
            }
        }

        public void InvalidateKeys(object buttonType, object buttonParameter)
        {
        }

        /// <summary>
        /// Dispatches on info.Identifier. Each case gathers the panels whose function code matches,
        /// builds its lines from named values read from info, and replaces the panels' InfoText.
        /// Identifiers with no case are ignored, and panels with other function codes are never
        /// touched.
        /// </summary>
        public void UpdateInformation(InterfaceInformation info)
        {
            List<RemoteInfoPanel> panelsList;
            string s;
            StringCollection strings;
            byte[] imgData;

            // Nothing exists to update before SetupLayer has added controls, so the call returns
            // at once instead of searching an empty grid.
            if (RemoteControls.Count == 0)
                return;

            switch (info.Identifier)
            {
                case InformationIdentifiers.CurrentOperator:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.CurrentOperator);
                    foreach (var panel in panelsList)
                    {
                        // Code and description are joined by one space, for example code "12" and
                        // description "Manager" give the single line "12 Manager".
                        panel.InfoText = new string[] { string.Format("{0} {1}", info.GetInformation("code"), info.GetInformation("description")) };
                    }
                    break;

                case InformationIdentifiers.Subtotal:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.Subtotal);
                    foreach (var panel in panelsList)
                    {
                        panel.InfoText = new string[] { info.GetInformation("amount") };
                    }
                    break;

                case InformationIdentifiers.ArticlesCount:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.ArticlesCount);
                    foreach (var panel in panelsList)
                    {
                        // The count text is prefixed with "#: ", so a count-text of "5" shows as
                        // "#: 5".
                        panel.InfoText = new string[] { string.Format("#: {0}", info.GetInformation("count-text")) };
                    }
                    break;

                case InformationIdentifiers.CurrentCourse:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.CurrentCourse);
                    foreach (var panel in panelsList)
                    {
                        // Order and indicator are joined by a space into one line, for example "2
                        // B".
                        panel.InfoText = new string[] { string.Format("{0} {1}", info.GetInformation("course-order"), info.GetInformation("course-indicator")) };
                    }
                    break;

                case InformationIdentifiers.CurrentSeatNumber:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.CurrentSeatNumber);
                    foreach (var panel in panelsList)
                    {
                        panel.InfoText = new string[] { string.Format("{0}", info.GetInformation("seat-number")) };
                    }
                    break;

                case InformationIdentifiers.AmountToPay:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.AmountToPay);
                    foreach (var panel in panelsList)
                    {
                        panel.InfoText = new string[] { info.GetInformation("amount") };
                    }
                    break;

                case InformationIdentifiers.CurrentTable:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.CurrentTable);
                    foreach (var panel in panelsList)
                        panel.InfoText = new string[] { info.GetInformation("description") };
                    break;

                case InformationIdentifiers.CurrentPricelevel:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.CurrentPricelevel);
                    foreach (var panel in panelsList)
                    {
                        // The first line is always written. A second line in brackets appears only
                        // when a forced price level is given, for example code "1", description
                        // "Normal", forced-code "3", forced-description "Happy" give "1 Normal"
                        // and "(3 Happy)".
                        s = info.GetInformation("code") + " " + info.GetInformation("description");
                        if (info.GetInformation("forced-code") != "")
                        {
                            string sTmp;
                            sTmp = "(" + info.GetInformation("forced-code") + " " + info.GetInformation("forced-description") + ")";
                            panel.InfoText = new string[] { s, sTmp };
                        }
                        else
                        {
                            panel.InfoText = new string[] { s };
                        }
                    }
                    break;

                case InformationIdentifiers.Payments:
                    // Payment details go only to PaymentsResume panels, which
                    // AssignPanelParameters gives a left and a right column.
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.PaymentsResume);
                    // Returns before any strings are built when no panel shows payments.
                    if (panelsList.Count == 0)
                    {
                        break;
                    }

                    // With no details at all, payment panels are emptied rather than left showing
                    // the previous payment.
                    if (info.InformationDetails.Count == 0)
                    {
                        foreach (var panel in panelsList)
                        {
                            panel.InfoText = new string[0];
                            panel.ResetVariables();
                        }
                        break;
                    }

                    strings = new StringCollection();
                    // Walks every PaymentType name plus one extra slot named "currency". Each slot
                    // is looked up as "<name>-description" and "<name>-amount", and a slot with an
                    // empty description is skipped. With 5 payment types this runs 6 times, the
                    // last time for "currency".
                    for (int i = 0; i < Enum.GetValues(typeof(DbPayment.PaymentType)).Cast<DbPayment.PaymentType>().Distinct().ToArray().Length + 1; i++)
                    {
                        string paymentType;
                        // The enum's values are listed again on every pass, and Distinct keeps
                        // enum names that share a value from being read twice; the lookup key is
                        // the value's ToString name, such as "Cash-description" for a member named
                        // Cash.
                        if (i < Enum.GetValues(typeof(DbPayment.PaymentType)).Cast<DbPayment.PaymentType>().Distinct().ToArray().Length)
                        {
                            paymentType = Enum.GetValues(typeof(DbPayment.PaymentType)).Cast<DbPayment.PaymentType>().Distinct().ToArray().GetValue(i).ToString();
                        }
                        else
                        {
                            paymentType = "currency";
                        }
                        string paymentDescription = info.GetInformation(paymentType + "-description");
                        if (paymentDescription == "")
                            continue;
                        string paymentAmount = info.GetInformation(paymentType + "-amount");
                        // The tab splits each line into the two columns that PaymentsResume panels
                        // define, so the description is left-aligned and the amount right-aligned.
                        strings.Add($"{paymentDescription}\t{paymentAmount}");
                    }

                    // Shows either the amount still to pay or the change and cash-to-receive
                    // lines, never both.
                    if (info.GetInformation("amount-to-pay-display") == "yes")
                    {
                        // The to-pay label gets a colon and then a tab, placing the amount in the
                        // right-hand column like the payment lines above.
                        strings.Add($"{info.GetInformation("to-pay-text")}:\t{info.GetInformation("amount-to-pay")}");
                    }
                    else
                    {
                        // "currchange-count" tells how many per-currency change lines follow. An
                        // empty value counts as 0, and a non-numeric value makes Convert.ToInt32
                        // throw. With a count of 2, the loop below reads "currchange-code-0",
                        // "currchange-amount-0", "currchange-code-1" and "currchange-amount-1".
                        string countStr = info.GetInformation("currchange-count");
                        int currChangeCount = 0;
                        if (countStr != "")
                            currChangeCount = Convert.ToInt32(countStr);
                        if (currChangeCount > 0)
                        {
                            // The empty string becomes a blank line that separates the change
                            // block from the payment lines above it.
                            strings.Add("");
                            strings.Add(info.GetInformation("change-text"));

                            for (int i = 0; i < currChangeCount; i++)
                            {
                                strings.Add($"{info.GetInformation("currchange-code-" + i)}:\t{info.GetInformation("currchange-amount-" + i)}");
                            }
                        }
                        bool changeToDisplay = info.GetInformation("change-to-display") == "yes";
                        // With no per-currency change lines, the change heading is written here so
                        // the change in the system currency still has a heading. When currency
                        // lines exist, the system-currency line is added only if
                        // "change-to-display" is "yes".
                        if ((currChangeCount == 0) || changeToDisplay)
                        {
                            // if no currencychange info, still write widthin-change-value (with change-text)
                            if (currChangeCount == 0)
                            {
                                strings.Add("");
                                strings.Add(info.GetInformation("change-text"));
                            }
                            strings.Add($"{info.GetInformation("system-currency")}: \t{info.GetInformation("change")}");
                        }
                        // The cash-to-receive block is independent of the change block and is
                        // appended after it, again with a blank separator line and an amount in
                        // the system currency.
                        if (info.GetInformation("cash-to-receive-display") == "yes")
                        {
                            strings.Add("");
                            strings.Add(info.GetInformation("cash-to-receive-text"));
                            strings.Add($"{info.GetInformation("system-currency")}: \t{info.GetInformation("cash-to-receive")}");
                        }
                    }

                    foreach (var panel in panelsList)
                    {
                        // Each panel gets its own array, so changing one panel's InfoText does not
                        // touch another's.
                        panel.InfoText = new string[strings.Count];
                        for (int i = 0; i < strings.Count; i++)
                        {
                            panel.InfoText[i] = strings[i];
                        }
                        panel.ResetVariables();
                    }
                    break;

                case InformationIdentifiers.CustomerInfo:
                    // Both card panel kinds are filled in one pass. ShowCardInformation gets only
                    // the card lines, and ShowCardCustomerCompany gets the card lines followed by
                    // the company and address lines.
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.CustomerInfo, InfoPanelFunctions.CustomerInfoExtended);
                    if (panelsList.Count == 0)
                        break;
                    strings = new StringCollection();
                    // The card line is always the first line, even when card number and
                    // description are both empty; the balance line is added only when a balance is
                    // given.
                    strings.Add(string.Format("{0} {1}", info.GetInformation("card-num"), info.GetInformation("description")));

                    s = info.GetInformation("balance");
                    if (s != "")
                        strings.Add(string.Format("{0}: {1}", info.GetInformation("balance-header"), s));

                    //Customer/company info
                    StringCollection compStrings = new StringCollection();

                    s = info.GetInformation("company-code");
                    if (s != "")
                        compStrings.Add(string.Format("{0}: {1} {2}", info.GetInformation("company-header"), s, info.GetInformation("company-description")));

                    // The address block is added when any of street, town or country is set. Zip
                    // code is written along with them but cannot trigger the block by itself, and
                    // empty address fields still take a line.
                    if (info.GetInformation("address-street") != "" || info.GetInformation("address-town") != "" || info.GetInformation("address-country") != "")
                    {
                        compStrings.Add(info.GetInformation("address-header") + ":");
                        compStrings.Add(info.GetInformation("address-street"));
                        compStrings.Add(info.GetInformation("address-town"));
                        compStrings.Add(info.GetInformation("address-zipcode"));
                        compStrings.Add(info.GetInformation("address-country"));
                    }

                    s = info.GetInformation("fiscal-vat-code");
                    if (s != "")
                        compStrings.Add(string.Format("{0}: {1}", info.GetInformation("fiscal-vat-code-header"), s));

                    s = info.GetInformation("fiscal-vat-number");
                    if (s != "")
                        compStrings.Add(string.Format("{0}: {1}", info.GetInformation("fiscal-vat-number-header"), s));

                    foreach (var panel in panelsList)
                    {
                        // FunctionCode is turned into InfoPanelFunctions by parsing its string
                        // form. A number outside the enum still parses, so it simply matches no
                        // case.
                        InfoPanelFunctions panelFunction = (InfoPanelFunctions)Enum.Parse(typeof(InfoPanelFunctions), panel.FunctionCode.ToString());
                        if (panelFunction == InfoPanelFunctions.CustomerInfo)
                        {
                            //Write only card info
                            panel.InfoText = new string[strings.Count];
                            for (int i = 0; i < strings.Count; i++)
                            {
                                panel.InfoText[i] = strings[i];
                            }
                        }
                        else
                        {
                            // The extended panel holds card lines first, then company lines. With
                            // 2 card lines and 3 company lines, the array has 5 entries, and
                            // indices 2 to 4 take compStrings 0 to 2.
                            panel.InfoText = new string[strings.Count + compStrings.Count];
                            for (int i = 0; i < strings.Count; i++)
                            {
                                panel.InfoText[i] = strings[i];
                            }

                            for (int i = strings.Count; i < strings.Count + compStrings.Count; i++)
                            {
                                panel.InfoText[i] = compStrings[i - strings.Count];
                            }
                        }

                        panel.ResetVariables();
                    }
                    break;

                case InformationIdentifiers.SplitDivideInfo:
                    {
                        // Both headings below are fixed English text written by this method; only
                        // the values come from info.
                        panelsList = GetPanelsByFunction(InfoPanelFunctions.SplitDivideInfo);
                        if (panelsList.Count <= 0)
                            break;

                        List<string> infoTextLines = new List<string>();
                        // "divide-in-progress" is checked before "splitart-in-progress". When
                        // neither is "yes", the list stays empty and the panels are cleared.
                        if (info.GetInformation("divide-in-progress") == "yes")
                        {
                            infoTextLines.Add($"{"Divide into in progress"}");
                            infoTextLines.Add("");
                            infoTextLines.Add($"Split num.: {info.GetInformation("split-num")}");
                            infoTextLines.Add($"Split global total: {info.GetInformation("split-global-total")}");
                            infoTextLines.Add($"Split yet to pay: {info.GetInformation("split-to-pay")}");
                        }
                        else if (info.GetInformation("splitart-in-progress") == "yes")
                        {
                            infoTextLines.Add($"{"Articles split in progress"}");
                            infoTextLines.Add("");
                            // Shows the current amount against the total, for example "Split
                            // amount: 10.00 / 40.00".
                            infoTextLines.Add($"Split amount: {info.GetInformation("splitart-currtrans-amount")} / {info.GetInformation("splitart-total-amount")}");
                        }

                        foreach (var panel in panelsList)
                        {
                            panel.InfoText = infoTextLines.ToArray();
                            panel.ResetVariables();
                        }
                        break;
                    }

                case InformationIdentifiers.ConnectAndSend:
                case InformationIdentifiers.OnlineOffline:
                    {
                        // Connection progress and online state share the same panels and both show
                        // only the "status" value.
                        panelsList = GetPanelsByFunction(InfoPanelFunctions.OnlineOffline);
                        foreach (var panel in panelsList)
                        {
                            panel.InfoText = new string[] { info.GetInformation("status") };
                        }
                        break;
                    }

                case InformationIdentifiers.Button:
                    {
                        // "ButtonBlink" and "ButtonFunction" must be numeric. An empty or missing
                        // value makes Convert.ToInt32 return 0 for null but throw for "", so the
                        // caller must always send both.
                        bool blink = Convert.ToInt32(info.GetInformation("ButtonBlink")) == 1;
                        int keyFunction = Convert.ToInt32(info.GetInformation("ButtonFunction"));
                        // int.MinValue means no parameter was given, and then every key with the
                        // function code is affected.
                        int keyParamater = int.MinValue;
                        if (!String.IsNullOrEmpty(info.GetInformation("ButtonParameter")))
                            keyParamater = Convert.ToInt32(info.GetInformation("ButtonParameter"));

                        // Keys are matched by function code across the whole grid. When none
                        // match, the method leaves the switch before pausing the timer, so the
                        // blinking of other keys continues unchanged.
                        var keys = GetButtonsByKeyFunctionCode(keyFunction);
                        if (keys.Count <= 0)
                            break;

                        // Stops the blink timer before taking the lock so a running tick does not
                        // compete for blinkingButtons. It is restarted below while any button is
                        // still in the list.
                        if (timerBlink != null)
                            timerBlink.Change(-1, -1);
                        // If the lock cannot be taken within 3 s, the whole update is dropped. The
                        // timer then stays stopped.
                        if (!Monitor.TryEnter(blinkingButtons, 3000))
                            return;

                        try
                        {
                            foreach (var button in keys)
                            {
                                // Without a parameter every key with the function code is
                                // affected; with one, only keys whose FunctionParameter equals it.
                                if ((keyParamater == int.MinValue) || (button.FunctionParameter == keyParamater))
                                {
                                    if (blink)
                                    {
                                        // The Contains check keeps a key from being listed twice,
                                        // since a double entry would be flipped twice per tick and
                                        // never appear to blink.
                                        if (!blinkingButtons.Contains(button))
                                            blinkingButtons.Add(button);
                                    }
                                    else
                                    {
                                        if (blinkingButtons.Contains(button))
                                        {
                                            // Restores normal colours before removing the key, so
                                            // it never stays stuck in the inverted state.
                                            button.InvertedColors = false;
                                            blinkingButtons.Remove(button);
                                        }
                                    }
                                }
                            }

                            // The timer is kept running when a blink was requested or other keys
                            // still blink. When a stop request empties the list, this block is
                            // skipped and the timer stays paused from the Change(-1, -1) above.
                            if (blink || blinkingButtons.Count > 0)
                            {
                                // Default interval is 2000 ms. A "BlinkTimer" value overrides it
                                // and is used both as the first delay and as the period.
                                int interval = 2000;
                                // For example, a "BlinkTimer" of "500" flips the colours every 500
                                // ms, giving a full on-and-off cycle of one second.
                                if (!String.IsNullOrEmpty(info.GetInformation("BlinkTimer")))
                                    interval = Convert.ToInt32(info.GetInformation("BlinkTimer"));

                                if (timerBlink is null)
                                    timerBlink = new System.Threading.Timer(BlinkTimer, null, interval, interval);
                                else
                                    timerBlink.Change(interval, interval);
                                // This break leaves the switch from inside try, and finally still
                                // releases the lock.
                                break;
                            }
                        }
                        finally
                        {
                            Monitor.Exit(blinkingButtons);
                        }
                        // Reached only when nothing is left blinking, after finally has released
                        // the lock.
                        break;
                    }

                case InformationIdentifiers.SelectedArticleInfo:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.SelectedArticleInfo);
                    foreach (RemoteInfoPanel panel in panelsList)
                    {
                        string text;
                        // Each panel's FunctionParameter, parsed by its string form, chooses which
                        // article field it shows, so several panels can show different fields of
                        // the same article. Parameters outside the handled cases fall to default
                        // and clear the panel's text.
                        InfoPanelSelectedArticleParameters infoParam = (InfoPanelSelectedArticleParameters)Enum.Parse(typeof(InfoPanelSelectedArticleParameters), panel.FunctionParameter.ToString());
                        switch (infoParam)
                        {
                            case InfoPanelSelectedArticleParameters.Description:
                                text = info.GetInformation("description");
                                break;
                            case InfoPanelSelectedArticleParameters.PrintoutNotes:
                                text = info.GetInformation("printout-notes");
                                break;
                            case InfoPanelSelectedArticleParameters.CurrentVATPercent:
                                text = info.GetInformation("vat-percent");
                                if (!String.IsNullOrEmpty(text))
                                    text += " %";
                                break;
                            case InfoPanelSelectedArticleParameters.ShortDescription:
                                text = info.GetInformation("short-description");
                                break;
                            default:
                                text = null;
                                break;
                        }

                        // An empty or missing field sets InfoText to null rather than to an empty
                        // array.
                        if (String.IsNullOrEmpty(text))
                            panel.InfoText = null;
                        else
                        {
                            // Carriage returns are dropped and the text is split on line feeds, so
                            // "first\r\nsecond" and "first\nsecond" both give the lines "first"
                            // and "second".
                            string[] infoText = text.Replace("\r", "").Split('\n');
                            panel.InfoText = infoText;
                        }

                        // Every selected-article panel gets the same image from info. When none is
                        // sent, the panel returns to the image captured as OriginalImage when it
                        // was built, or to no image.
                        imgData = info.GetByteArrayInformation("image");
                        if (imgData != null && imgData.Length > 0)
                        {
                            panel.Image = ControlHelper.ByteArrayToBitmap(imgData, false);
                        }
                        else
                        {
                            if (panel.OriginalImage != null)
                                panel.Image = (Bitmap)panel.OriginalImage;
                            else
                                panel.Image = null;
                        }
                        panel.ResetVariables();
                    }
                    break;

                case InformationIdentifiers.CurrentShop:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.CurrentShop);
                    foreach (var panel in panelsList)
                    {
                        panel.InfoText = new string[] { string.Format("{0} {1}", info.GetInformation("code"), info.GetInformation("description")) };
                    }
                    break;

                case InformationIdentifiers.CurrentTill:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.CurrentTill);
                    foreach (var panel in panelsList)
                    {
                        panel.InfoText = new string[] { string.Format("{0} {1}", info.GetInformation("code"), info.GetInformation("description")) };
                    }
                    break;

                case InformationIdentifiers.CurrentGuestsNumber:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.CurrentGuestsNumber);
                    foreach (var panel in panelsList)
                    {
                        panel.InfoText = new string[] { info.GetInformation("guests-number") };
                    }
                    break;

                case InformationIdentifiers.HandheldLevels:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.HandheldLevels);
                    foreach (var panel in panelsList)
                    {
                        // The battery level becomes the first line and the radio level the second.
                        panel.InfoText = new string[] { info.GetInformation("handheld-levels-battery"), info.GetInformation("handheld-levels-radio") };
                    }
                    break;

                case InformationIdentifiers.SubtotalWithoutTax:
                    panelsList = GetPanelsByFunction(InfoPanelFunctions.SubtotalWithoutTax);
                    foreach (var panel in panelsList)
                    {
                        panel.InfoText = new string[] { info.GetInformation("amount-without-tax") };
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It skips a tick rather than wait when the lock is held
        /// more than 50 ms, so a busy update delays one toggle instead of piling up ticks.
        /// </summary>
        private void BlinkTimer(object state)
        {
            if (Monitor.TryEnter(blinkingButtons, 50))
            {
                try
                {
                    // Each tick flips every listed key, so a key shows inverted colours on every
                    // other tick; the flip itself is the only work done under the lock.
                    foreach (var button in blinkingButtons)
                    {
                        button.InvertedColors = !button.InvertedColors;
                    }
                }
                finally
                {
                    Monitor.Exit(blinkingButtons);
                }
            }
        }

        /// <summary>
        /// Fills PanelText info panels whose FunctionParameter equals the InfoTextID of a detail
        /// configured for this event. Only the first matching detail is applied to each panel.
        /// </summary>
        public void InformationEvent(InformationEvents eventIdentifier, Object param, byte[] imageOverride)
        {
            // The event and its parameter are looked up in the details loaded by the last
            // SetupLayer; the resulting list is then searched once per InfoText panel.
            List<DbInfoTextDetail> detailsForEvent = InfoTexts.GetDetailsForEvent(eventIdentifier, param);

            for (int i = 0; i < RemoteControls.Count; i++)
            {
                if (RemoteControls[i] is RemoteInfoPanel)
                {
                    RemoteInfoPanel ctrlPanel = (RemoteInfoPanel)RemoteControls[i];
                    // Only panels whose function is InfoText take part; every other panel keeps
                    // what UpdateInformation last wrote.
                    if ((InfoPanelFunctions)Enum.Parse(typeof(InfoPanelFunctions), ctrlPanel.FunctionCode.ToString()) == InfoPanelFunctions.InfoText)
                    {
                        foreach (DbInfoTextDetail detail in detailsForEvent)
                        {
                            if (ctrlPanel.FunctionParameter == detail.InfoTextID)
                            {
                                // set text or blank
                                if (detail.Text != null)
                                    ctrlPanel.InfoText = PosInfoPanel.SplitInfoText(detail.Text);
                                else
                                    ctrlPanel.InfoText = null;

                                // set image or blank image
                                byte[] detailImage;
                                // imageOverride replaces the configured image only for details
                                // marked UseDetailImage.
                                if (detail.UseDetailImage && imageOverride != null)
                                {
                                    // use the specified image substituition
                                    detailImage = imageOverride;
                                }
                                else
                                {
                                    detailImage = detail.BitmapFile;
                                }

                                // Without a detail image or an override, the panel falls back to
                                // the image captured when it was built, so an event never leaves a
                                // stale picture from an earlier event.
                                if (detailImage != null)
                                {
                                    ctrlPanel.Image = ControlHelper.ByteArrayToBitmap(detailImage, detail.IconTransparent);
                                }
                                else
                                {
                                    // if we had an original image, we use it
                                    if (ctrlPanel.OriginalImage != null)
                                        ctrlPanel.Image = (Bitmap)ctrlPanel.OriginalImage;
                                    else
                                        ctrlPanel.Image = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only buttons and info panels carry translations; the list box, operator display and
        /// print buttons are left as they are.
        /// </summary>
        public void TranslateKeys(int languageID)
        {
            foreach (RemoteControl ctrl in RemoteControls)
            {
                if (ctrl is RemoteButton)
                    ((RemoteButton)ctrl).Translate(languageID);
                if (ctrl is RemoteInfoPanel)
                    ((RemoteInfoPanel)ctrl).Translate(languageID);
            }
        }

        /// <summary>
        /// Hides the inherited member with new and reports the panel's Visible property.
        /// </summary>
        public new bool IsVisible()
        {
            return Visible;
        }

        /// <summary>
        /// With null functions every button gets the given visibility. Otherwise each button's
        /// function code is looked up in the sorted filters. For example, showing with one filter
        /// for code 5 makes code-5 keys that pass CheckKey visible and hides every other key.
        /// Non-button controls are never changed.
        /// </summary>
        private void SetButtonVisibility(PopupLayerKeyFilter[] functions, bool visibility)
        {
            // Sorts in place, changing the caller's array. Sorting is needed because BinarySearch
            // below needs sorted input.
            if (functions != null)
                Array.Sort(functions);

            for (int i = 0; i < RemoteControls.Count; i++)
            {
                RemoteButton _tmpButton = RemoteControls[i] as RemoteButton;
                if (_tmpButton is null)
                    continue;

                if (functions is null)
                {
                    _tmpButton.Visible = visibility;
                }
                else
                {
                    // Keys not listed get the opposite visibility. Show therefore hides all
                    // others, and Hide shows all others.
                    bool _newVis = !visibility;
                    // BinarySearch finds only one entry per function code. If the array holds
                    // several filters for the same code, only that one's CheckKey is consulted.
                    int found = Array.BinarySearch(functions, _tmpButton.FunctionCode);
                    if (found >= 0)
                        if (functions[found].CheckKey(_tmpButton.FunctionParameter))
                            _newVis = visibility;
                    _tmpButton.Visible = _newVis;
                }
            }
        }

        public void SetVisible(bool visible)
        {
            Visible = visible;
        }

        /// <summary>
        /// Hides every key that does not match the filters; a null array instead shows all keys.
        /// </summary>
        public void ShowButtonsWithFunction(PopupLayerKeyFilter[] functions)
        {
            SetButtonVisibility(functions, true);
        }

        /// <summary>
        /// Shows every key that does not match the filters; a null array instead hides all keys.
        /// </summary>
        public void HideButtonsWithFunction(PopupLayerKeyFilter[] functions)
        {
            SetButtonVisibility(functions, false);
        }

        /// <summary>
        /// True when filters are given but no key matches a primary filter, so the filtered grid
        /// would leave no usable way out.
        /// </summary>
        public bool EvaluatePossibleDeadlock(PopupLayerKeyFilter[] filters)
        {
            if (filters == null || filters.Length == 0)
                return false;
            foreach (PopupLayerKeyFilter filter in filters)
            {
                // Non-primary filters cannot prevent a deadlock, so a set made up only of
                // non-primary filters returns true.
                if (filter.Relevance != PopupLayerKeyFilter.KeyRelevance.Primary)
                    continue;
                for (int i = 0; i < RemoteControls.Count; i++)
                {
                    // Every button is checked whatever its current Visible state, so the result
                    // describes the layer as built, not as last filtered.
                    if (RemoteControls[i] is RemoteButton button && button.FunctionCode == filter.KeyFunction && filter.CheckKey(button.FunctionParameter))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Counts only visible buttons; info panels and other controls are never counted.
        /// </summary>
        public int VisibleButtonsCount()
        {
            int count = 0;
            foreach (var ctrl in RemoteControls)
            {
                if (ctrl is RemoteButton btn && btn.Visible)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Hides the inherited Clean with new and only forwards to it, so callers holding this type
        /// and callers holding the base type do the same work.
        /// </summary>
        public new void Clean()
        {
            base.Clean();
        }
        #endregion

        #region "Build Keys"

        /// <summary>
        /// Create buttons for each non-null element of the array and associate the values passed
        /// </summary>
        public void SetupLayer(DbGenericLayerParameter layerParams, DbEnhancedKey[] layerKeys, DbTillInfoText[] layerInfoPanels, DbInfoTextDetail[] infoTextDetails)
        {
            // Both factors stay at 1 when the grid already has the reference size, so controls
            // keep their stored layout exactly.
            float resizeX = 1, resizeY = 1;

            // The layout is designed for a fixed reference size: 480x640 portrait (480x853 wide),
            // 800x600 landscape (1066x600 wide). Everything is scaled by the actual size over
            // that. For example, at 1024x768 in landscape 4:3, resizeX = 1.28 and resizeY = 1.28.
            if (UserInterfaceHelper.IsPortraitTemplate)
            {
                float portraitWidth = 480;
                float portraitHeight = 640;
                if (UserInterfaceHelper.ApplicationAspectRatio == UserInterfaceHelper.ScreenAspectRatios.Ratio16to9)
                {
                    portraitWidth = 480;
                    portraitHeight = 853;
                }

                if (Width != portraitWidth || Height != portraitHeight)
                {
                    // Width and Height are integers divided by floats, so the factors keep their
                    // fractions, for example 600 / 480 = 1.25.
                    resizeX = Width / portraitWidth;
                    resizeY = Height / portraitHeight;
                }
            }
            else
            {
                float landscapeWidth = 800;
                float landscapeHeight = 600;
                if (UserInterfaceHelper.ApplicationAspectRatio == UserInterfaceHelper.ScreenAspectRatios.Ratio16to9)
                {
                    landscapeWidth = 1066;
                    landscapeHeight = 600;
                }

                if (Width != landscapeWidth || Height != landscapeHeight)
                {
                    resizeX = Width / landscapeWidth;
                    resizeY = Height / landscapeHeight;
                }
            }

            // delete all old controls;
            for (int i = RemoteControls.Count - 1; i >= 0; i--)
            {
                var ctrl = RemoteControls[i];
                if (ctrl is RemoteButton || ctrl is RemotePanel)
                    RemoteControls.Remove(ctrl);
            }

            // Runs after the removal loop. Any list box, operator display or print buttons removed
            // there are re-added here only when newly created, because the existing fields are
            // reused.
            SetupListBoxOpDisplay(layerParams, resizeX, resizeY);

            // Info Texts
            InfoTexts = new InfoTextList();

            // infoTextDetails must not be null, unlike layerKeys and layerInfoPanels, which may be
            // null.
            for (int i = 0; i < infoTextDetails.Length; i++)
            {
                PanelInfoKey key = new PanelInfoKey(infoTextDetails[i].InfoTextID, infoTextDetails[i].Operation, infoTextDetails[i].OperationParameter);
                InfoTexts.Add(key, infoTextDetails[i]);
            }

            // Keys
            if (layerKeys != null)
            {
                foreach (DbEnhancedKey keyData in layerKeys)
                {
                    // Keys with function 0 are not created at all.
                    if (keyData.FunctionNum == 0)
                        continue;

                    RemoteButton newKey = new RemoteButton();

                    // Each key gets its own handlers, and the old keys are dropped above, so
                    // handlers from a previous layer are not kept by the new keys.
                    newKey.Click += Button_Click;
                    newKey.AfterPaint += Button_AfterPaint;

                    // The key is added before its parameters are set, so it is already part of the
                    // grid when bounds and scaling are applied.
                    AddControl(newKey);
                    // The key's colours, text, translations, function, image and scaled bounds all
                    // come from its database record here.
                    AssignKeyParameters(newKey, keyData, resizeX, resizeY);
                }
            }

            // Info Panels
            if (layerInfoPanels != null)
            {
                foreach (DbTillInfoText panel in layerInfoPanels)
                {
                    // Unlike keys, every panel record is created, including those with function 0,
                    // which then show their static text.
                    RemoteInfoPanel item = new RemoteInfoPanel();
                    item.Click += Panel_Click;
                    AddControl(item);
                    AssignPanelParameters(item, panel, resizeX, resizeY);
                }
            }

            // Repaints once after the whole layer is built instead of after each control.
            Refresh();
        }


        /// <summary>
        ///  Search the info panel with the given ID
        /// </summary>
        /// <param name="panelID">The ID to be searched for</param>
        /// <returns>The panel, or null if not found</returns>
        private RemoteInfoPanel GetPanelByID(int panelID)
        {
            for (int i = 0; i < RemoteControls.Count; i++)
            {
                if (RemoteControls[i] is RemoteInfoPanel
                    && ((RemoteInfoPanel)RemoteControls[i]).PanelID == panelID)
                    return RemoteControls[i] as RemoteInfoPanel;
            }
            return null;
        }

        /// <summary>
        /// Returns matches in control order and an empty list when no key has the code;
        /// UpdateInformation uses it to find keys to blink.
        /// </summary>
        private List<RemoteButton> GetButtonsByKeyFunctionCode(int functionCode)
        {
            List<RemoteButton> buttonList = new List<RemoteButton>();

            for (int i = 0; i < RemoteControls.Count; i++)
            {
                if (RemoteControls[i] is RemoteButton button && button.FunctionCode == functionCode)
                    buttonList.Add(button);
            }

            return buttonList;
        }

        /// <summary>
        /// Each panel's FunctionCode is parsed into the enum and compared; a code with no named
        /// value never equals a named function, so such panels are never returned.
        /// </summary>
        private List<RemoteInfoPanel> GetPanelsByFunction(InfoPanelFunctions func)
        {
            var ret = new List<RemoteInfoPanel>();
            for (int i = 0; i < RemoteControls.Count; i++)
            {
                if (RemoteControls[i] is RemoteInfoPanel)
                {
                    if ((InfoPanelFunctions)Enum.Parse(typeof(InfoPanelFunctions), ((RemoteInfoPanel)RemoteControls[i]).FunctionCode.ToString()) == func)
                        ret.Add(RemoteControls[i] as RemoteInfoPanel);
                }
            }
            return ret;
        }

        /// <summary>
        /// Two-function form used by CustomerInfo, collecting both card panel kinds in a single
        /// pass over the controls.
        /// </summary>
        private List<RemoteInfoPanel> GetPanelsByFunction(InfoPanelFunctions func1, InfoPanelFunctions func2)
        {
            var ret = new List<RemoteInfoPanel>();
            for (int i = 0; i < RemoteControls.Count; i++)
            {
                if (RemoteControls[i] is RemoteInfoPanel)
                {
                    InfoPanelFunctions func = (InfoPanelFunctions)Enum.Parse(typeof(InfoPanelFunctions), ((RemoteInfoPanel)RemoteControls[i]).FunctionCode.ToString());
                    if (func == func1 || func == func2)
                        ret.Add(RemoteControls[i] as RemoteInfoPanel);
                }
            }
            return ret;
        }

        /// <summary>
        /// Each of the three optional controls is created on first need, then repositioned on later
        /// calls, or removed and set to null when the layer no longer defines it. Reusing an
        /// existing control means its event handlers are attached only once. A null layerParams
        /// removes all three.
        /// </summary>
        private void SetupListBoxOpDisplay(DbGenericLayerParameter layerParams, float resizeX, float resizeY)
        {
            if (layerParams is not null && layerParams.SellingListWidth > 0)
            {
                if (GridListBox is null)
                {
                    GridListBox = new RemoteListBox();
                    GridListBox.ShowStatusPanel = true;
                    GridListBox.ListClick += List_Click;
                    GridListBox.ListScroll += List_Scroll;
                    AddControl(GridListBox);
                }

                GridListBox.Bounds = new Rectangle(new Point(layerParams.SellingListX, layerParams.SellingListY),
                    new Size(layerParams.SellingListWidth, layerParams.SellingListHeight));

                // A percentage of 0 or less leaves the scroll buttons at their current width.
                if (layerParams.SellingListButtonsSizePercent > 0)
                    GridListBox.ScrollButtonsPercentWidth = layerParams.SellingListButtonsSizePercent;
                // -1 means no configured colour. The alternate back colour then turns transparent,
                // while the normal back colour keeps its current value.
                if (layerParams.SellingListBackColor != -1)
                    GridListBox.DefaultListBackColor = AttributeHelper.GetColor(layerParams.SellingListBackColor);
                if (layerParams.SellingListAlternateBackColor != -1)
                    GridListBox.DefaultListAlternateBackColor = AttributeHelper.GetColor(layerParams.SellingListAlternateBackColor);
                else
                    GridListBox.DefaultListAlternateBackColor = Color.Transparent;

                // Bounds come from the layout in reference-size units and are scaled afterwards,
                // the same way keys and panels are.
                GridListBox.Left = (int)(GridListBox.Left * resizeX);
                GridListBox.Top = (int)(GridListBox.Top * resizeY);
                GridListBox.Width = (int)(GridListBox.Width * resizeX);
                GridListBox.Height = (int)(GridListBox.Height * resizeY);
            }
            else if (GridListBox != null)
            {
                RemoveControl(GridListBox);
                GridListBox = null;
            }
            if (layerParams is not null && layerParams.OperatorDisplayWidth > 0)
            {
                if (GridOperatorDisplay is null)
                {
                    GridOperatorDisplay = new RemoteOperatorDisplay();
                    AddControl(GridOperatorDisplay);
                }
                GridOperatorDisplay.Bounds = new Rectangle(new Point(layerParams.OperatorDisplayX, layerParams.OperatorDisplayY),
                    new Size(layerParams.OperatorDisplayWidth, layerParams.OperatorDisplayHeight));
                GridOperatorDisplay.Left = (int)(GridOperatorDisplay.Left * resizeX);
                GridOperatorDisplay.Top = (int)(GridOperatorDisplay.Top * resizeY);
                GridOperatorDisplay.Width = (int)(GridOperatorDisplay.Width * resizeX);
                GridOperatorDisplay.Height = (int)(GridOperatorDisplay.Height * resizeY);

                // A negative colour value leaves the display's current colour unchanged.
                if (layerParams.OperatorDisplayForegroundColor > -1)
                    GridOperatorDisplay.ForeColor = AttributeHelper.GetColor(layerParams.OperatorDisplayForegroundColor);
                if (layerParams.OperatorDisplayBackgroundColor > -1)
                    GridOperatorDisplay.BackColor = AttributeHelper.GetColor(layerParams.OperatorDisplayBackgroundColor);
            }
            else if (GridOperatorDisplay is not null)
            {
                RemoveControl(GridOperatorDisplay);
                GridOperatorDisplay = null;
            }
            // Print buttons exist only for till layers, meaning a DbTillLayerParameter; other
            // layer parameter types remove them.
            if (layerParams is DbTillLayerParameter tillLayerParams && tillLayerParams.PrintButtonsWidth > 0)
            {
                if (GridPrintButtons == null)
                {
                    GridPrintButtons = new RemotePrintButtonsContainer();
                    GridPrintButtons.ButtonPressed += GridPrintButtons_ButtonPressed;
                    AddControl(GridPrintButtons);
                }

                GridPrintButtons.Bounds = new Rectangle(new Point(tillLayerParams.PrintButtonsX, tillLayerParams.PrintButtonsY),
                    new Size(tillLayerParams.PrintButtonsWidth, tillLayerParams.PrintButtonsHeight));
                GridPrintButtons.Left = (int)(GridPrintButtons.Left * resizeX);
                GridPrintButtons.Top = (int)(GridPrintButtons.Top * resizeY);
                GridPrintButtons.Width = (int)(GridPrintButtons.Width * resizeX);
                GridPrintButtons.Height = (int)(GridPrintButtons.Height * resizeY);

                // As with the operator display, negative colour values keep the container's
                // existing button colours.
                if (tillLayerParams.PrintButtonsBackColor > -1)
                    GridPrintButtons.ButtonsBackColor = AttributeHelper.GetColor(tillLayerParams.PrintButtonsBackColor);
                if (tillLayerParams.PrintButtonsForeColor > -1)
                    GridPrintButtons.ButtonsForeColor = AttributeHelper.GetColor(tillLayerParams.PrintButtonsForeColor);
            }
            else if (GridPrintButtons is not null)
            {
                RemoveControl(GridPrintButtons);
                GridPrintButtons = null;
            }
        }

        #endregion

        #region "Control Event Handlers & Events"

        private void List_Click(PosListBoxItem item)
        {
            // Events are forwarded only while the grid sits on a form.
            if (OwnerForm != null)
                OwnerContainer.ListClick(this, item);
        }

        private void List_Scroll(ListBoxScrollDirection direction)
        {
            if (OwnerForm != null)
                OwnerContainer.ListScroll(direction);
        }

        /// <summary>
        /// Forwards the press to PrintButtonPress subscribers, keeping the container's sender and
        /// the pressed type; nothing happens when no one subscribes.
        /// </summary>
        private void GridPrintButtons_ButtonPressed(object sender, EventArgs e, RemotePrintButtonsContainer.ButtonPressTypes pressedType)
        {
            if (PrintButtonPress != null)
                PrintButtonPress(sender, e, pressedType);
        }

        private void Button_Click(Object sender, EventArgs e)
        {
            // The sender is always one of the keys wired up in SetupLayer, so the cast matches.
            RemoteButton button = (RemoteButton)sender;
            KeyData data = new KeyData();
            data.FunctionCode = button.FunctionCode;
            data.FunctionParameter = button.FunctionParameter;
            data.SecondaryFunctionParameter = button.SecondaryFunctionParameter;
            // Function 2 carries an article code and function 1 carries typed characters, taken
            // from the key text without trailing spaces.
            if (data.FunctionCode == 2)
                data.ArticleCode = button.ArticleCode;
            if (data.FunctionCode == 1)
                data.Chars = button.Text.TrimEnd();

            data.KeyText = button.Text;
            // The access level travels with the key data, leaving any permission check to the
            // KeyClick handler.
            data.AccessLevel = button.AccessLevel;
            data.Sender = sender;

            // KeyClick is invoked without a null check, so a handler must be attached before any
            // key is pressed.
            KeyClick(data);
        }

        private void Panel_Click(Object sender, EventArgs e)
        {
            // The panel's current text and title are copied into the event data, so a handler sees
            // what the panel is showing at the moment of the click.
            RemoteInfoPanel panel = (RemoteInfoPanel)sender;
            PanelData data = new PanelData();
            data.FunctionCode = panel.FunctionCode;
            data.FunctionParameter = panel.FunctionParameter;
            data.PanelText = panel.InfoText;
            data.TitleText = panel.Title;
            data.Sender = sender;

            if (PanelClick != null)
                PanelClick(data);
        }

        private void Button_AfterPaint(object sender, PaintEventArgs e)
        {
            if (AfterKeyPaint != null)
                AfterKeyPaint(sender, e);
        }

        /// <summary>
        /// Called by AssignPanelParameters for each panel it builds, passing the panel as sender
        /// and null event arguments.
        /// </summary>
        private void InfoPanel_Initialized(object sender, EventArgs e)
        {
            if (InfoPanelInitialized != null)
                InfoPanelInitialized(sender, e);
        }

        private void AssignKeyParameters(RemoteButton button, DbEnhancedKey data, float resizeX, float resizeY)
        {
            button.KeyID = data.ID;

            int cl = data.FGColor;
            // The colour is stored as 0xRRGGBB. For example, 0x00FF8000 gives R=255, G=128, B=0,
            // and alpha is always opaque.
            button.ForeColor = System.Drawing.Color.FromArgb((cl >> 16) & 0xFF, (cl >> 8) & 0xFF, cl & 0xFF);
            cl = data.BGColor;
            button.BackColor = System.Drawing.Color.FromArgb((cl >> 16) & 0xFF, (cl >> 8) & 0xFF, cl & 0xFF);

            // The key text is set before translations, so the language-0 entry added below holds
            // this untranslated text.
            button.Text = data.KeyText;
            if (data.Translations != null && data.Translations.Length > 0)
            {
                // One extra entry with language 0 holds the untranslated text so TranslateKeys can
                // switch back to it.
                button.Translations = new RemoteButton.Translation[data.Translations.Length + 1];
                for (int i = 0; i < data.Translations.Length; i++)
                    button.Translations[i] = new RemoteButton.Translation(data.Translations[i].LanguageID, data.Translations[i].KeyText);
                button.Translations[data.Translations.Length] = new RemoteButton.Translation(0, data.KeyText);
            }

            // Bounds are first set in reference-size units; ScaleXY at the end converts them to
            // the grid's actual size.
            button.Bounds = new Rectangle(new Point(data.LocationX, data.LocationY),
                new Size(data.Width, data.Height));

            button.FunctionCode = data.FunctionNum;
            // DataID becomes the primary parameter that Button_Click and blink requests compare
            // against.
            button.FunctionParameter = data.DataID;
            button.SecondaryFunctionParameter = data.SecondaryDataID;
            button.AccessLevel = data.AccessLevel;
            button.ArticleCode = data.ArticleCode;

            // For article-range keys, a ToArticleID of 0 disables the key by clearing its function
            // code. Otherwise the converted text replaces the key text.
            if (data.FromArticleID > 0)
            {
                if (data.ToArticleID == 0)
                    button.FunctionCode = 0;
                else if (data.ConvertedKeyText != null)
                    button.Text = data.ConvertedKeyText;
            }
            button.Font = AttributeHelper.GetFont(data.FontName, data.FontSize, data.FontAttributes);

            // A key without a bitmap has no image and a centred image position.
            if (data.BitmapFile == null)
            {
                button.Image = null;
                button.ImagePosition = ImgPosition.Center;
            }
            else
            {
                button.Image = ControlHelper.ByteArrayToBitmap(data.BitmapFile, data.IconTransparent);
                // The stored position number is turned into ImgPosition through its string form.
                button.ImagePosition = (ImgPosition)Enum.Parse(typeof(ImgPosition), data.BitmapPosition.ToString());
            }

            // Scaling runs last, after bounds, font and image are set.
            button.ScaleXY(resizeX, resizeY, true);
        }

        private void AssignPanelParameters(RemoteInfoPanel panel, DbTillInfoText data, float resizeX, float resizeY)
        {
            int cl;
            // PanelID is what GetPanelByID searches for.
            panel.PanelID = data.ID;

            cl = data.FGColor;
            panel.ForeColor = System.Drawing.Color.FromArgb((cl >> 16) & 0xFF, (cl >> 8) & 0xFF, cl & 0xFF);
            cl = data.BGColor;
            panel.BackColor = System.Drawing.Color.FromArgb((cl >> 16) & 0xFF, (cl >> 8) & 0xFF, cl & 0xFF);

            // Static text is taken only for panels with no function. Function panels get their
            // text from UpdateInformation and InformationEvent.
            if (data.Text != null && data.FunctionNum == 0)
                panel.InfoText = PosInfoPanel.SplitInfoText(data.Text);

            // panel title
            if (data.TitleText != null && data.TitlePosition != DbTillInfoText.TitlePositions.None)
            {
                panel.Title = data.TitleText;

                // Title positions other than the four handled here leave TitlePosition at its
                // current value.
                switch (data.TitlePosition)
                {
                    case DbTillInfoText.TitlePositions.Left:
                        panel.TitlePosition = InfoPanelTitlePositions.Left;
                        break;
                    case DbTillInfoText.TitlePositions.Right:
                        panel.TitlePosition = InfoPanelTitlePositions.Right;
                        break;
                    case DbTillInfoText.TitlePositions.Top:
                        panel.TitlePosition = InfoPanelTitlePositions.Top;
                        break;
                    case DbTillInfoText.TitlePositions.Bottom:
                        panel.TitlePosition = InfoPanelTitlePositions.Bottom;
                        break;
                }
                cl = data.TitleFGColor;
                panel.TitleForeColor = System.Drawing.Color.FromArgb((cl >> 16) & 0xFF, (cl >> 8) & 0xFF, cl & 0xFF);
                cl = data.TitleBGColor;
                panel.TitleBackColor = System.Drawing.Color.FromArgb((cl >> 16) & 0xFF, (cl >> 8) & 0xFF, cl & 0xFF);
                panel.TitleFont = AttributeHelper.GetFont(data.TitleFontName, data.TitleFontSize, data.TitleFontAttributes);
            }



            panel.Font = AttributeHelper.GetFont(data.FontName, data.FontSize, data.FontAttributes);

            panel.Bounds = new Rectangle(new Point(data.LocationX, data.LocationY),
                new Size(data.Width, data.Height));

            panel.FunctionCode = data.FunctionNum;
            panel.FunctionParameter = data.DataID;

            // A panel without a bitmap hides its image area instead of keeping an empty one.
            if (data.BitmapFile == null)
            {
                panel.Image = null;
                panel.ImagePosition = InfoPanelImagePositions.ImgHidden;
            }
            else
            {
                panel.Image = ControlHelper.ByteArrayToBitmap(data.BitmapFile, data.IconTransparent);
                panel.ImagePosition = (InfoPanelImagePositions)Enum.Parse(typeof(InfoPanelImagePositions), data.BitmapPosition.ToString());
            }

            // Alignment follows the panel's function: amounts and counts are right-aligned,
            // multi-line panels start at the top, and fixed text and article info are centred
            // vertically. Shop, till and other functions keep the control's defaults.
            switch ((InfoPanelFunctions)data.FunctionNum)
            {
                case InfoPanelFunctions.Subtotal:
                case InfoPanelFunctions.ArticlesCount:
                case InfoPanelFunctions.AmountToPay:
                    panel.TextHorizontalAlign = TextHorizontalAlign.Right;
                    break;
                case InfoPanelFunctions.PaymentsResume:
                case InfoPanelFunctions.CustomerInfo:
                case InfoPanelFunctions.CustomerInfoExtended:
                case InfoPanelFunctions.SplitDivideInfo:
                    panel.TextVerticalAlign = TextVerticalAlign.Top;
                    if (data.FunctionNum == (int)InfoPanelFunctions.PaymentsResume)
                    {
                        // The two columns match the tab-separated description and amount lines
                        // that UpdateInformation writes for payments.
                        panel.ClearColumnDefinitions();
                        panel.AddColumnDefinition(TextHorizontalAlign.Left);
                        panel.AddColumnDefinition(TextHorizontalAlign.Right);
                    }
                    break;
                case InfoPanelFunctions.FixedText:
                case InfoPanelFunctions.SelectedArticleInfo:
                    panel.TextVerticalAlign = TextVerticalAlign.Center;
                    break;
                case InfoPanelFunctions.SoftwareVersion:
                    panel.TextHorizontalAlign = TextHorizontalAlign.Center;
                    break;
                case InfoPanelFunctions.CurrentShop:
                    break;
                case InfoPanelFunctions.CurrentTill:
                    break;
                default:
                    break;
            }

            if (data.Translations != null && data.Translations.Length > 0)
            {
                // Slots 0 and 1 hold the language-0 TEXT and TITLE_TEXT taken from the current
                // panel, so both must already be set above. Database translations follow from slot
                // 2.
                panel.Translations = new Translation[data.Translations.Length + 2];
                // String.Join throws when InfoText is null, which happens here for a panel with
                // translations but no static text.
                panel.Translations[0] = new Translation(0, "TEXT", String.Join("\n", panel.InfoText));
                panel.Translations[1] = new Translation(0, "TITLE_TEXT", panel.Title);
                for (int i = 0; i < data.Translations.Length; i++)
                    panel.Translations[i + 2] = new Translation(data.Translations[i].LanguageID, data.Translations[i].FldName, data.Translations[i].Description);
            }
            else
            {
                panel.Translations = null;
            }

            // Raised before scaling, so handlers see the panel at its unscaled layout bounds.
            InfoPanel_Initialized(panel, null);
            // Panels are scaled with the same factors as keys, after the initialized event.
            panel.ScaleXY(resizeX, resizeY, true);

            // OriginalImage keeps a separate bitmap built from the panel's image, which
            // UpdateInformation and InformationEvent restore when no other image is supplied.
            if (panel.Image != null)
                panel.OriginalImage = new Bitmap(panel.Image);
        }

        #endregion

        /// <summary>
        /// Shrinks or grows the grid to the right and bottom edges of its visible controls. With
        /// none visible it becomes 0x0.
        /// </summary>
        public void ResizePanel()
        {
            int maxR = 0;
            int maxB = 0;
            foreach (var ctrl in RemoteControls)
            {
                // Hidden controls are ignored, so hiding keys can shrink the grid.
                if (ctrl != null && ctrl.Visible)
                {
                    // Only the right and bottom edges are used, so any space left of or above the
                    // controls stays inside the grid. For example, a visible key ending at 300,200
                    // and a panel ending at 450,120 give a 450x200 grid.
                    maxR = Math.Max(ctrl.Right, maxR);
                    maxB = Math.Max(ctrl.Bottom, maxB);
                }
            }

            Width = maxR;
            Height = maxB;
        }
    }
}
