/*
 * Turns a transaction's tree of items into the flat list of styled lines shown in point-of-sale
 * list boxes, and assigns that list to one or more boxes. SetFontAndColors must run first: it
 * stores BL and loads one font and colour per line kind into static fields. RefreshListBox then
 * builds the list in one of three layouts (course list, seat list or plain selling list) and hands
 * each item to the recursive AddListBoxItem, which picks text, amount, font, colour and background
 * by item type. When a column layout is configured, AddListBoxItem delegates the cell text to
 * SetItemColumns. Every item visited passes through the BL.PM calls before it is added. The shared
 * state is all static: BL, the cached styles, and the price level colour cache filled by
 * GetListPricelevelColor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd
{
    /// <summary>
    /// All members are static, so BL, the cached fonts and colours and the price level colour cache
    /// are shared by every caller and persist from one refresh to the next and from one transaction
    /// to the next.
    /// </summary>
    public static class ListboxItemsCreator
    {
        /// <summary>
        /// This colour marks lines of a course that has already been called.
        /// </summary>
        private static readonly Color courseCalledColor = Color.Yellow;
        /// <summary>
        /// RefreshListBox uses this for the whole list box background when BL.Training is set, in
        /// place of the box's own default colour.
        /// </summary>
        private static readonly Color trainingBackColor = Color.LightGoldenrodYellow;
        /// <summary>
        /// RefreshListBox uses this background when the transaction's table was created by an
        /// operator other than the current one. The same Khaki is also the fourth price level
        /// colour, so a line with a forced price level can match this background.
        /// </summary>
        private static readonly Color differentOperatorBackColor = Color.Khaki;
        /// <summary>
        /// RefreshListBox applies this background when the transaction has
        /// PersistentNegativeQuantity set, after both the training and other-operator checks, so it
        /// wins over both.
        /// </summary>
        private static readonly Color persistentNegativeBackColor = Color.Lavender;
        /// <summary>
        /// AddListBoxItem uses this foreground, together with an italic copy of the article font,
        /// for an article that has a price modification causal.
        /// </summary>
        private static readonly Color priceModificationColor = Color.DarkRed;
        /// <summary>
        /// These are the background colours for forced price levels, handed out in order of first
        /// use.
        /// </summary>
        private static readonly Color pricelevel1BackColor = Color.PaleTurquoise;
        private static readonly Color pricelevel2BackColor = Color.MistyRose;
        private static readonly Color pricelevel3BackColor = Color.Gainsboro;
        private static readonly Color pricelevel4BackColor = Color.Khaki;
        /// <summary>
        /// White is the colour for the fifth distinct price level and for every later one, so only
        /// the first four levels seen can be told apart by colour.
        /// </summary>
        private static readonly Color pricelevel5BackColor = Color.White;

        /// <summary>
        /// BL stays null until SetFontAndColors runs. Every path except the null-transaction clear
        /// in RefreshListBox reads BL, so calling them earlier ends in a NullReferenceException.
        /// </summary>
        private static BLogic BL = null;

        /// <summary>
        /// Each Font and Color pair below is filled once by SetFontAndColors from the DbItemFont of
        /// the matching type, and AddListBoxItem reads the pair whenever it styles a line of that
        /// kind.
        /// </summary>
        private static Font articleFont;
        private static Color articleColor;
        private static Font negativeArticleFont;
        private static Color negativeArticleColor;
        private static Font menuArticleFont;
        private static Color menuArticleColor;
        private static Font subsidizedFont;
        private static Color subsidizedColor;
        private static Font autoArticleFont;
        private static Color autoArticleColor;
        private static Font additionArticleFont;
        private static Color additionArticleColor;
        private static Font discountFont;
        private static Color discountColor;
        private static Font commentFont;
        private static Color commentColor;
        private static Font paymentFont;
        private static Color paymentColor;
        private static Font menuFont;
        private static Color menuColor;
        private static Font transCausalFont;
        private static Color transCausalColor;
        private static Font courseIndicatorFont;
        private static Color courseIndicatorColor;
        private static Font courseCallerFont;
        private static Color courseCallerColor;
        private static Font tableFont;
        private static Color tableColor;
        private static Font promotionFont;
        private static Color promotionColor;
        private static Font customerFont;
        private static Color customerColor;
        private static Font subsidyFont;
        private static Color subsidyColor;
        private static Font taxSubtotalFont;
        private static Color taxSubtotalColor;
        private static Font offeredArticleFont;
        private static Color offeredArticleColor;
        private static Font discardedArticleFont;
        private static Color discardedArticleColor;
        /// <summary>
        /// For the four voided kinds the raw DbItemFont is stored next to the converted font and
        /// colour, so AddListBoxItem can use both the setting and its converted form.
        /// </summary>
        private static DbItemFont voidedArticleDbFont;
        private static Font voidedArticleFont;
        private static Color voidedArticleColor;
        private static DbItemFont voidedMenuDbFont;
        private static Font voidedMenuFont;
        private static Color voidedMenuColor;
        private static DbItemFont voidedArticleCommentDbFont;
        private static Font voidedArticleCommentFont;
        private static Color voidedArticleCommentColor;
        private static DbItemFont voidedMenuArticleDbFont;
        private static Font voidedMenuArticleFont;
        private static Color voidedMenuArticleColor;
        private static Font seatIndicatorFont;
        private static Color seatIndicatorColor;
        private static Font paymentPaidFont;
        private static Color paymentPaidColor;

        /// <summary>
        /// Each entry pairs a forced price level ID with the background handed to it. The list only
        /// grows, one entry per new ID, and its length at the time of a lookup decides which colour
        /// the next new ID receives.
        /// </summary>
        private static List<PricelevelColor> pricelevelBackgrounds = new List<PricelevelColor>();

        /// <summary>
        /// This must run before any refresh, because it sets BL and every cached font and colour
        /// used when lines are built.
        /// </summary>
        internal static void SetFontAndColors(BLogic bl)
        {
            // BL is stored first because every GetItemFont call below goes through it, and later
            // methods read it as well.
            BL = bl;
            DbItemFont df;
            // The blocks below are independent of one another, so their order does not matter. A
            // new line kind needs its own pair of fields, a block here, and a use in
            // AddListBoxItem.
            df = BL.DB.GetItemFont(DbItemFont.Types.Article);
            GetFont(df, out articleFont, out articleColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.Discount);
            GetFont(df, out discountFont, out discountColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.AutomaticArticle);
            GetFont(df, out autoArticleFont, out autoArticleColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.AdditionArticle);
            GetFont(df, out additionArticleFont, out additionArticleColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.SubsidizedArticle);
            GetFont(df, out subsidizedFont, out subsidizedColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.Comment);
            GetFont(df, out commentFont, out commentColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.Payment);
            GetFont(df, out paymentFont, out paymentColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.Menu);
            GetFont(df, out menuFont, out menuColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.TransactionCausal);
            GetFont(df, out transCausalFont, out transCausalColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.CourseIndicator);
            GetFont(df, out courseIndicatorFont, out courseIndicatorColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.CourseCaller);
            GetFont(df, out courseCallerFont, out courseCallerColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.Table);
            GetFont(df, out tableFont, out tableColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.Promotion);
            GetFont(df, out promotionFont, out promotionColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.NegativeArticle);
            GetFont(df, out negativeArticleFont, out negativeArticleColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.MenuArticle);
            GetFont(df, out menuArticleFont, out menuArticleColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.Customer);
            GetFont(df, out customerFont, out customerColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.Subsidy);
            GetFont(df, out subsidyFont, out subsidyColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.TaxSubtotal);
            GetFont(df, out taxSubtotalFont, out taxSubtotalColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.OfferedArticle);
            GetFont(df, out offeredArticleFont, out offeredArticleColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.DiscardedArticle);
            GetFont(df, out discardedArticleFont, out discardedArticleColor);

            // The voided fonts' raw settings are kept so their strikeout flag and default status
            // can be checked later.
            voidedArticleDbFont = BL.DB.GetItemFont(DbItemFont.Types.VoidedArticle);
            GetFont(voidedArticleDbFont, out voidedArticleFont, out voidedArticleColor);

            voidedMenuDbFont = BL.DB.GetItemFont(DbItemFont.Types.VoidedMenu);
            GetFont(voidedMenuDbFont, out voidedMenuFont, out voidedMenuColor);

            voidedArticleCommentDbFont = BL.DB.GetItemFont(DbItemFont.Types.VoidedArticleComment);
            GetFont(voidedArticleCommentDbFont, out voidedArticleCommentFont, out voidedArticleCommentColor);

            voidedMenuArticleDbFont = BL.DB.GetItemFont(DbItemFont.Types.VoidedMenuArticle);
            GetFont(voidedMenuArticleDbFont, out voidedMenuArticleFont, out voidedMenuArticleColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.SeatIndicator);
            GetFont(df, out seatIndicatorFont, out seatIndicatorColor);

            df = BL.DB.GetItemFont(DbItemFont.Types.PaymentsPaid);
            GetFont(df, out paymentPaidFont, out paymentPaidColor);

        }

        /// <summary>
        /// Passes the stored font name, size, attribute bits and colour to AttributeHelper.GetFont,
        /// which fills both out parameters used as the cached style.
        /// </summary>
        private static void GetFont(DbItemFont itemFont, out Font font, out Color color)
        {
            QUAVORIX.FrontEnd.UserInterface.Controls.AttributeHelper.GetFont(itemFont.FontName, itemFont.FontSize, itemFont.FontAttributes, itemFont.FontColor, out font, out color);
        }


        /// <summary>
        /// A null transaction clears every list box and nothing else. Otherwise the same item list
        /// is built once and assigned to each box.
        /// </summary>
        public static void RefreshListBox(ListScrollMode scrollMode, Transaction trans, bool skipItemColumns, bool showCoursesList, bool showSeatsList, bool disableAlternateColors, params IPosListBox[] listBoxes)
        {
            // BL is not read on this path, so clearing works even before SetFontAndColors. No
            // BL.PM call runs, and each box keeps its background colour and scroll state.
            if (trans == null)
            {
                //No transaction running
                foreach (IPosListBox lb in listBoxes)
                {
                    lb.Clear();
                }
                return;
            }

            // toShow is set only in ShowSelected mode and then decides which line every box
            // scrolls to. It stays null in the other modes.
            TransItem toShow = null;
            // This single list is built once and given to every box, so any change made to it
            // while one box is handled is also seen by the boxes after it.
            List<PosListBoxItem> items = new List<PosListBoxItem>();

            // lineNum is passed by reference through the whole walk and counts only the lines
            // actually added. The plain selling list checks it to skip the trailing subtotal on an
            // empty sale.
            int lineNum = 0;

            //Get Transaction listview items
            if (showCoursesList)
            {
                //Courses list
                bool taxSubtotalAdded = true;
                // taxSubtotalAdded was set to true just above, so no tax subtotal line is ever
                // inserted in the course list. AddListBoxItem only adds one while the flag is
                // false.
                List<TransArticle> orderedTransArticles = new List<TransArticle>();
                foreach (TransArticle transArticle in trans.GetItems(TransItem.ItemTypes.TransArticle, true))
                {
                    orderedTransArticles.Add(transArticle);
                }
                for (int counter = 0; counter < orderedTransArticles.Count; counter++)
                {
                    // Each article's position before sorting is stored so the comparers have the
                    // entry order at hand. It must be set before Sort.
                    orderedTransArticles[counter].OriginalIndex = counter;
                }
                // The header logic below compares each article's course with the previous one
                // only, so articles of one course must be adjacent after this sort. If they are
                // not, the same course gets a second header.
                orderedTransArticles.Sort(new TransArticle.CourseComparer());
                // lastLine holds the most recent course header, so consecutive articles of the
                // same course ID share one header line.
                TransCourseIndicator lastLine = null;
                foreach (TransArticle transItem in orderedTransArticles)
                {
                    // Additions, containers, auto-retrieved articles, and articles whose causal is
                    // not sent to a production centre never appear in the course list.
                    if (transItem.Data.IsAddition || transItem.Data.IsContainer)
                        continue;
                    if (transItem.ArticleCausal != null && !transItem.ArticleCausal.Causal.SendToProductionCenter)
                        continue;
                    if (transItem.Entered == TransItem.EnterMode.Automatic)
                        continue;
                    // This skips an article owned by another article, unless it has its own course
                    // and that course is missing on the owner or differs from it. A sub-article in
                    // a different course is then listed under its own course header instead of
                    // being hidden.
                    if ((transItem.Owner != null) && (transItem.Owner.ItemType == TransItem.ItemTypes.TransArticle) && !(transItem.Course != null && (transItem.Course == null || ((TransArticle)transItem.Owner).Course == null || transItem.Course.ID != ((TransArticle)transItem.Owner).Course.ID)))
                    {
                        continue;
                    }

                    // An article without a course goes in at level 0 with no header, at whatever
                    // position the sort puts it among the course groups.
                    if (transItem.Course == null)
                    {
                        // Passing true for showCoursesList turns on the course-called highlight
                        // for printed articles and comments, and the filter that hides nested
                        // lines whose course differs from their owner's.
                        AddListBoxItem(items, transItem, 0, skipItemColumns, true, ref lineNum, ref taxSubtotalAdded);
                    }
                    else
                    {
                        // A course header is emitted whenever the course ID changes in sorted
                        // order, and the articles of that course follow at level 1.
                        if (lastLine == null || lastLine.Data.ID != transItem.Course.ID)
                        {
                            lastLine = new TransCourseIndicator(0, 0, null, 0, trans, transItem.Course);
                            AddListBoxItem(items, lastLine, 0, skipItemColumns, true, ref lineNum, ref taxSubtotalAdded);
                        }
                        // Level 1 puts the article under its header. Its sub-items then reach
                        // level 2 and deeper, which is where AddListBoxItem's nested course filter
                        // applies.
                        AddListBoxItem(items, transItem, 1, skipItemColumns, true, ref lineNum, ref taxSubtotalAdded);
                    }
                }
            }
            else if (showSeatsList)
            {
                //Seats list
                bool taxSubtotalAdded = true;
                // As in the course list, taxSubtotalAdded was set to true just above, so the seat
                // list never shows a tax subtotal line.
                List<TransItem> orderedTransItems = new List<TransItem>();
                // Every condition below requires the owner to be the Transaction, so only
                // top-level items are collected. Nested lines such as menu articles or comments
                // appear only through AddListBoxItem's recursion into each collected item.
                foreach (TransItem transItem in trans.GetItems<TransItem>())
                {
                    // Only top-level items are taken. Articles and menus are always included;
                    // customer, causal, promotion, discount and manual promotion lines only when
                    // MSM is present.
                    if ((transItem.Owner is Transaction) && (transItem is TransArticle || transItem is TransMenu) ||
                        (transItem.Owner is Transaction) && (BL.MSM != null) && (transItem is TransCustomer) ||
                        (transItem.Owner is Transaction) && (BL.MSM != null) && (transItem is TransTransCausal) ||
                        (transItem.Owner is Transaction) && (BL.MSM != null) && (transItem is TransPromotion) ||
                        (transItem.Owner is Transaction) && (BL.MSM != null) && (transItem is TransDiscount) ||
                        (transItem.Owner is Transaction) && (BL.MSM != null) && (transItem is TransManualPromotion))
                    {
                        orderedTransItems.Add(transItem);
                    }
                }
                for (int counter = 0; counter < orderedTransItems.Count; counter++)
                {
                    // The position before sorting is stored before Sort so the seat comparer has
                    // the entry order at hand.
                    orderedTransItems[counter].OriginalIndex = counter;
                }
                // As with courses, items of the same seat must be adjacent after this sort,
                // because a header is emitted each time the seat number differs from the previous
                // header's.
                orderedTransItems.Sort(new TransSeatIndicator.SeatComparer());
                TransSeatIndicator lastLine = null;
                foreach (TransItem transItem in orderedTransItems)
                {
                    // An empty string means no seat. Customer, causal, promotion, discount and
                    // manual promotion lines never set it, so they are always listed at level 0
                    // with no header.
                    String transSeatNumber = "";
                    // An article's seat is read only when it sits directly in the transaction, so
                    // articles inside menus fall under no seat header.
                    if (transItem is TransArticle && transItem.Owner is Transaction)
                    {
                        transSeatNumber = ((TransArticle)transItem).SeatNumber;
                    }
                    else if (transItem is TransMenu)
                    {
                        transSeatNumber = ((TransMenu)transItem).SeatNumber;
                    }

                    if (String.IsNullOrEmpty(transSeatNumber))
                    {
                        AddListBoxItem(items, transItem, 0, skipItemColumns, false, ref lineNum, ref taxSubtotalAdded);
                    }
                    else
                    {
                        // A new seat header is emitted each time the seat number changes in sorted
                        // order. Lines without a seat are listed at level 0 with no header.
                        if (lastLine == null || lastLine.SeatNumber != transSeatNumber)
                        {
                            // Seat numbers are compared as strings with !=, so for example "1" and
                            // "01" count as different seats and each gets its own header.
                            lastLine = new TransSeatIndicator(0, 0, null, 0, transSeatNumber);
                            AddListBoxItem(items, lastLine, 0, skipItemColumns, false, ref lineNum, ref taxSubtotalAdded);
                        }
                        // false is passed for showCoursesList, so the seat list gets neither the
                        // course-called highlight nor the nested course filter.
                        AddListBoxItem(items, transItem, 1, skipItemColumns, false, ref lineNum, ref taxSubtotalAdded);
                    }
                }
            }
            else
            {
                //Standard selling list
                bool taxSubtotalAdded = !DbSystemParameters.AddTaxes(BL.DB.SystemParameters.Country, trans.Pricelevel);
                // taxSubtotalAdded starts false only when DbSystemParameters.AddTaxes returns true
                // for the system country and the transaction's price level, and only then can a
                // subtotal appear. The walk starts at the transaction itself with level 0, so its
                // direct sub-items are built at level 1.
                AddListBoxItem(items, trans, 0, skipItemColumns, false, ref lineNum, ref taxSubtotalAdded);

                // A subtotal that was not placed before a payment goes at the end. It is skipped
                // for an empty list (lineNum 0), so an empty sale shows no subtotal line.
                if (!taxSubtotalAdded && lineNum > 0)
                {
                    // The zero till and item IDs tie this line to no transaction item, and making
                    // it non-selectable keeps the selection from landing on it.
                    PosListBoxItem listItem = new PosListBoxItem(0, 0, 0, false);
                    listItem.Selectable = false;
                    listItem.Description = Translation.Trl.T("Subtotal\nTax");
                    listItem.Font = taxSubtotalFont;
                    listItem.ForeColor = taxSubtotalColor;
                    // A null tax total counts as zero. For example, a total of 12.20 with tax 2.20
                    // shows 10.00 over 2.20.
                    decimal taxTotal = trans.TaxTotal ?? decimal.Zero;
                    // The translated format has two placeholders on separate lines, net total
                    // above tax, matching the two lines of the "Subtotal\nTax" description.
                    listItem.Amount = Translation.Trl.T(BL.DB.ShowCurrencyOnSellingList ? "{0:C}\n{1:C}" : "{0:N}\n{1:N}", trans.Total - taxTotal, taxTotal);
                    items.Add(listItem);
                }
            }

            if (scrollMode == ListScrollMode.ShowSelected)
            {
                // The visible item is preferred over the selected one. If both are null, every box
                // falls back to showing its last line.
                toShow = trans.GetVisibleItem() ?? trans.GetSelected();
            }
            // The last item of the shown or selected item's group is scrolled to, so its trailing
            // lines also become visible.
            if (toShow != null) toShow = toShow.GetLast();

            //Refresh items in ListBox
            foreach (IPosListBox lb in listBoxes)
            {
                // The background starts from each box's own default colour, so boxes with
                // different defaults keep them when no special state applies.
                Color goodColor = lb.DefaultListBackColor;
                // Training is checked first, and when it is on the other-operator check is
                // skipped. Only the persistent negative state below can still replace the training
                // colour.
                if (BL.Training)
                {
                    goodColor = trainingBackColor;
                }
                else if (BL.CurrentOperator != null)
                {
                    TransTable t = trans.Table;
                    // The background marks a table that was opened by a different operator than
                    // the one now logged in.
                    if (t != null && t.Data.CreationOperatorID != BL.CurrentOperator.ID)
                    {
                        goodColor = differentOperatorBackColor;
                    }
                }
                // The persistent negative quantity colour is applied last and overrides both the
                // training and the other-operator backgrounds.
                if (trans.PersistentNegativeQuantity)
                {
                    goodColor = persistentNegativeBackColor;
                }
                lb.BackColor = goodColor;

                // The top index is read before the items are replaced, so NoScroll mode can
                // restore the previous scroll position.
                int oldTopIndex = lb.TopIndex;
                // The alternate-colour setting is applied before the items are assigned, so the
                // new items are drawn with it.
                lb.DisableAlternateColors = disableAlternateColors;
                // The PM hook runs before every list box is assigned, so it sees and may change
                // the shared item list each time.
                BL.PM.BeforeAssignListBoxItems(items, trans);
                // Every box receives the same list object built above, after the BL.PM call has
                // had it.
                lb.AssignListBoxItems(items);
                if (scrollMode == ListScrollMode.ShowSelected)
                {
                    if (toShow == null)
                    {
                        // With no line to scroll to, ShowSelected behaves like ShowLast for this
                        // box.
                        lb.ShowLastItem();
                    }
                    else
                    {
                        // A probe item with the same till and item IDs locates the line. Only
                        // those IDs identify it.
                        lb.ShowItem(new PosListBoxItem(toShow.TillID, toShow.ItemID, 0, false));
                    }
                }
                else if (scrollMode == ListScrollMode.ShowLast)
                {
                    lb.ShowLastItem();
                }
                else
                {
                    // A negative top index means there was no previous position, so none is
                    // restored.
                    if (oldTopIndex >= 0)
                    {
                        // NoScroll puts back the top line the box had before the new items were
                        // assigned. The position is kept by index, not by item, so lines added or
                        // removed above it shift what is shown.
                        lb.TopIndex = oldTopIndex;
                    }
                }
                // This call runs once per box, after its items are assigned and its scroll
                // position is set.
                BL.PM.AfterRefreshPosListBox(lb);
            }
        }

        /// <summary>
        /// NoScroll keeps each box's previous top line, ShowSelected scrolls to the last line of
        /// the visible or selected item's group, and ShowLast scrolls to the end of the list.
        /// </summary>
        public enum ListScrollMode { NoScroll, ShowSelected, ShowLast }


        /// <summary>
        /// This builds one line for the item and then recurses into its sub-items. lineNum and
        /// taxSubtotalAdded are shared across the whole walk.
        /// </summary>
        private static void AddListBoxItem(List<PosListBoxItem> items, TransItem transItem, int level, bool skipItemColumns, bool showCoursesList, ref int lineNum, ref bool taxSubtotalAdded)
        {
            // The line carries the item's till and item IDs, which RefreshListBox's probe item
            // matches to scroll to it, plus its indent level and current selection state.
            PosListBoxItem listItem = new PosListBoxItem(transItem.TillID, transItem.ItemID, level, transItem.Selected);
            // addToItems can be cleared by the type switch or by either BL.PM call further down.
            // The sub-items are still walked when this line is not added.
            bool addToItems = true;
            // itemColumns stays null when skipItemColumns is true or no layout is configured. Each
            // case then builds a plain description, with an optional quantity line, instead of
            // column cells.
            DbItemColumns itemColumns = null;

            // The format is picked once per line from ShowCurrencyOnSellingList and used for the
            // amounts set in the switch, though some cases format amounts their own way.
            string currencyFormatString = BL.DB.ShowCurrencyOnSellingList ? Translation.Trl.CurrencyFormatString : Translation.Trl.AmountFormatString;

            switch (transItem.ItemType)
            {
                // The transaction root is not shown itself. Its sub-items are listed one level
                // deeper.
                case TransItem.ItemTypes.Undefined:
                    listItem.Selectable = false;
                    addToItems = false;
                    break;
                case TransItem.ItemTypes.TransArticle:
                    TransArticle ta = (TransArticle)transItem;
                    //Get Font/Color
                    if (!skipItemColumns)
                    {
                        // A subsidized article takes priority over a negative quantity when
                        // choosing columns. Either falls back to the plain article layout when no
                        // specific layout is configured.
                        if (ta.Subsidized)
                        {
                            itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.SubsidizedArticle);
                        }
                        else if (ta.GetSafeQuantity(BL) < 0)
                        {
                            itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.NegativeArticle);
                        }
                        // This fallback runs only when the subsidized or negative lookup returned
                        // nothing, or when neither applied, so a configured plain article layout
                        // serves every article.
                        if (itemColumns == null)
                        {
                            itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.Article);
                        }
                    }
                    //Set listbox item Description
                    if (itemColumns != null)
                    {
                        SetItemColumns(listItem, itemColumns, transItem);
                    }
                    else
                    {
                        // An empty quantity description means no prefix. Otherwise the quantity
                        // goes on the first text line and the description on the second.
                        String strQuantity = ta.GetQuantityDescription(BL);
                        if (strQuantity == "")
                        {
                            // Touchpad tills show the full description and other tills the short
                            // one.
                            if (BL.DB.Till.TillType == DbTill.Types.TouchPad) listItem.Description = ta.GetDescription(BL);
                            else listItem.Description = ta.ShortDescription;
                        }
                        else
                        {
                            if (BL.DB.Till.TillType == DbTill.Types.TouchPad) listItem.Description = strQuantity + "\n" + ta.GetDescription(BL);
                            else listItem.Description = strQuantity + "\n" + ta.ShortDescription;
                        }
                    }
                    //Set amount
                    if (ta.Excluded)
                    {
                        // An excluded article never shows a price: it shows the translated "off."
                        // or "disc." tag, or an empty amount when it is neither offered nor
                        // discarded. A non-excluded article with an invalid price leaves the
                        // amount unset.
                        string a = "";
                        if (ta.Offered)
                        {
                            a = Translation.Trl.T("off.");
                        }
                        else if (ta.Discarded)
                        {
                            a = Translation.Trl.T("disc.");
                        }
                        listItem.Amount = a;
                    }
                    else if (ta.GetIsPriceValid(BL))
                    {
                        listItem.Amount = ta.GetTotalPrice(BL).ToString(currencyFormatString, Translation.Trl.LocalFormat);
                    }

                    if (ta.PriceModificationCausal != null)
                    {
                        listItem.Font = FontEx.Create(articleFont.Name, articleFont.Size, System.Drawing.FontStyle.Italic);
                        listItem.ForeColor = priceModificationColor;
                        // The causal of the price change is appended on an indented extra line
                        // under the description.
                        listItem.Description += "\n    " + ta.PriceModificationCausal.Causal.Description;
                    }

                    //Draw a happy smile, if article is in happy hour.
                    listItem.DrawSmile = ta.HappyHour;
                    // DrawNotOwner flags an article entered by an operator other than the current
                    // one. With no operator logged in it is not touched and keeps the item's
                    // initial value.
                    if (BL.CurrentOperator != null)
                    {
                        listItem.DrawNotOwner = (ta.OperatorID == BL.CurrentOperator.ID) ? false : true;
                    }


                    //Change Font color - MenuArticle or Subsidized?
                    if (ta.Subsidized)
                    {
                        // The order of these tests sets the style priority: subsidized, negative
                        // quantity, menu membership, offered, discarded, automatic, addition, and
                        // finally the plain article style. Only the first match applies.
                        listItem.Font = subsidizedFont;
                        listItem.ForeColor = subsidizedColor;
                    }
                    else if (ta.GetSafeQuantity(BL) < 0)
                    {
                        listItem.Font = negativeArticleFont;
                        listItem.ForeColor = negativeArticleColor;
                    }
                    else if (ta.BelongsToMenu)
                    {
                        // A menu article takes the subsidized style when its owning menu is
                        // subsidized, even when the article itself is not. With no owning menu it
                        // takes the menu-article style.
                        TransMenu m = ta.OwnerMenu;
                        if (m != null && m.Subsidized)
                        {
                            listItem.Font = subsidizedFont;
                            listItem.ForeColor = subsidizedColor;
                        }
                        else
                        {
                            listItem.Font = menuArticleFont;
                            listItem.ForeColor = menuArticleColor;
                        }
                    }
                    // Auto added/quantity 0 articles
                    else if (ta.Offered)
                    {
                        listItem.Font = offeredArticleFont;
                        listItem.ForeColor = offeredArticleColor;
                    }
                    else if (ta.Discarded)
                    {
                        listItem.Font = discardedArticleFont;
                        listItem.ForeColor = discardedArticleColor;
                    }
                    else if (ta.Entered == TransItem.EnterMode.Automatic)
                    {
                        listItem.Font = autoArticleFont;
                        listItem.ForeColor = autoArticleColor;
                        // Cover articles entered this way cannot be selected while SM is present.
                        if (ta.IsCoverArticle && BL.SM != null)
                        {
                            listItem.Selectable = false;
                        }
                    }
                    else if (ta.Data.IsAddition)
                    {
                        listItem.Font = additionArticleFont;
                        listItem.ForeColor = additionArticleColor;
                    }
                    else
                    {
                        listItem.Font = articleFont;
                        listItem.ForeColor = articleColor;
                    }

                    // The voided style is applied after the priority chain, so a deleted article
                    // always takes it. BelongsToMenu decides whether the menu-article or
                    // plain-article voided settings are used.
                    if (ta.Deleted)
                    {
                        DbItemFont delFont = ta.BelongsToMenu ? voidedMenuArticleDbFont : voidedArticleDbFont;
                        Font delFontObj = ta.BelongsToMenu ? voidedMenuArticleFont : voidedArticleFont;
                        Color delFontColor = ta.BelongsToMenu ? voidedMenuArticleColor : voidedArticleColor;

                        // With the default voided font configured, the line keeps its normal style
                        // and is only struck out. Otherwise the configured font is used, and
                        // strikeout follows its attribute flag.
                        if (delFont.Equals(DbItemFont.DefaultItemFont))
                        {
                            listItem.Strikeout = true;
                        }
                        else
                        {
                            listItem.Font = delFontObj;
                            listItem.ForeColor = delFontColor;
                            listItem.Strikeout = (delFont.FontAttributes & (int)DbItemFont.FontAttributeFlags.DO_STRIKE_OUT) != 0;
                        }
                    }

                    // Course ID 0 is treated as no course, so no course order is shown for it.
                    if (ta.Course != null && ta.Course.ID != 0 && BL.ShowCourses)
                    {
                        listItem.CourseOrder = ta.Course.CourseOrder;
                    }
                    // Seat numbers are shown only for articles directly in the transaction, never
                    // for articles inside a menu.
                    if (BL.ShowSeatNumbers && !string.IsNullOrWhiteSpace(ta.SeatNumber) && ta.Owner is Transaction) //Don't show seat number for articles of menus
                    {
                        listItem.SeatNumber = ta.SeatNumber;
                    }

                    // In the course list, a printed article whose course caller was already
                    // analysed by the production centre is highlighted. That takes precedence over
                    // the price level colour.
                    if (showCoursesList && ta.PrintedStatus == TransArticle.PrintedStatuses.Printed && ta.GetCourseCaller() != null && ta.GetCourseCaller().ProductionCenterAnalized)
                    {
                        // Because this test comes first, an article in a called course shows the
                        // course-called background even if it also forces a different price level.
                        // In that case no price level code is shown.
                        listItem.BackColor = courseCalledColor;
                    }
                    else if (ta.ForcedPricelevelID > 0 && transItem.OwnerTransaction.Pricelevel != null && ta.ForcedPricelevelID != transItem.OwnerTransaction.Pricelevel.ID)
                    {
                        // A forced price level counts only when it is positive and differs from
                        // the transaction's own price level. When the transaction has no price
                        // level, nothing is marked.
                        listItem.BackColor = GetListPricelevelColor(ta.ForcedPricelevelID);
                        listItem.PricelevelCode = BL.DB.GetPricelevelByID(ta.ForcedPricelevelID, true).Code;
                    }

                    // The VAT percentage is shown only when a VAT index is forced on the article.
                    if (ta.ForcedVATIndex != 0)
                    {
                        // The "0.##" format shows up to two decimals and drops trailing zeros, so
                        // 10 shows as 10, 5.5 as 5.5 and 4.25 as 4.25.
                        listItem.VATPercent = ta.GetVatPercent(BL).ToString("0.##", Translation.Trl.LocalFormat);
                    }

                    // Only nested lines (level above 1) of an article owner are checked. A line
                    // whose course does not match its owner's is hidden here, because the course
                    // list shows it under its own course header instead.
                    if (showCoursesList && level > 1 && transItem.Owner != null && transItem.Owner.ItemType == TransItem.ItemTypes.TransArticle)
                    {
                        // Do not show course belonging to another article
                        TransArticle owner = (TransArticle)transItem.Owner;
                        // The three tests cover the line having a course while the owner has none,
                        // the reverse, and both having courses with different IDs. When both
                        // courses are null, the line stays in the list.
                        if (ta.Course == null && owner.Course != null || ta.Course != null && owner.Course == null || ta.Course != null && owner.Course != null && ta.Course.ID != owner.Course.ID)
                        {
                            addToItems = false;
                        }
                    }

                    break;
                case TransItem.ItemTypes.TransDiscount:
                    // Discounts have a single column layout type, so the plain description is used
                    // only when that layout is missing or skipped.
                    TransDiscount td = (TransDiscount)transItem;
                    if (!skipItemColumns)
                    {
                        itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.Discount);
                    }
                    //Set listbox item Description
                    if (itemColumns != null)
                    {
                        SetItemColumns(listItem, itemColumns, transItem);
                    }
                    else
                    {
                        String strQuantity = td.GetQuantityDescription(BL);
                        if (strQuantity == "")
                        {
                            listItem.Description = td.GetDescription(BL);
                        }
                        else
                        {
                            listItem.Description = strQuantity + "\n" + td.GetDescription(BL);
                        }
                    }
                    // A discount that is not valid keeps its description and style but leaves the
                    // amount column empty.
                    if (td.GetIsDiscountValid(BL))
                    {
                        listItem.Amount = td.TotalDiscount.ToString(currencyFormatString, Translation.Trl.LocalFormat);
                    }
                    listItem.Font = discountFont;
                    listItem.ForeColor = discountColor;

                    // Discounts are highlighted by price level only when the till saves per-item
                    // price levels.
                    if (BL.DB.Till.SaveItemPricelevel && td.ForcedPricelevelID > 0 && transItem.OwnerTransaction.Pricelevel != null && td.ForcedPricelevelID != transItem.OwnerTransaction.Pricelevel.ID)
                    {
                        listItem.BackColor = GetListPricelevelColor(td.ForcedPricelevelID);
                        listItem.PricelevelCode = BL.DB.GetPricelevelByID(td.ForcedPricelevelID, true).Code;
                    }

                    break;
                // Manual tax lines borrow the discount font and colour. No amount is set here, but
                // the Amount field still goes by reference into the BL.PM call below.
                case TransItem.ItemTypes.TransManualTax:
                    listItem.Description = transItem.GetDescription(BL);
                    listItem.Font = discountFont;
                    listItem.ForeColor = discountColor;
                    break;
                case TransItem.ItemTypes.TransPromotion:
                    TransPromotion tp = (TransPromotion)transItem;
                    //Get Font/Color
                    if (!skipItemColumns)
                    {
                        itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.Promotion);
                    }
                    //Set listbox item Description
                    if (itemColumns != null)
                    {
                        SetItemColumns(listItem, itemColumns, transItem);
                    }
                    else
                    {
                        String strQuantity = tp.GetQuantityDescription(BL);
                        if (strQuantity == "")
                        {
                            listItem.Description = tp.GetDescription(BL);
                        }
                        else
                        {
                            listItem.Description = strQuantity + "\n" + tp.GetDescription(BL);
                        }
                    }
                    // A zero promotion amount leaves the amount column blank.
                    if (tp.Amount != decimal.Zero)
                    {
                        listItem.Amount = tp.Amount.ToString(currencyFormatString, Translation.Trl.LocalFormat);
                    }
                    listItem.Font = promotionFont;
                    listItem.ForeColor = promotionColor;
                    break;
                case TransItem.ItemTypes.TransArticleComment:
                    // Comments have only a description and no amount, so their amount column stays
                    // empty unless a later override sets it.
                    TransArticleComment ac = (TransArticleComment)transItem;
                    //Get Font/Color
                    if (!skipItemColumns)
                    {
                        itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.Comment);
                    }
                    if (itemColumns != null)
                    {
                        SetItemColumns(listItem, itemColumns, transItem);
                    }
                    else
                    {
                        listItem.Description = ac.GetDescription(BL);
                    }

                    if (showCoursesList)
                    {
                        // The cast requires a comment's owner to be a TransArticle. Any other
                        // owner throws InvalidCastException here, but only in the course list.
                        TransArticle owner = (TransArticle)transItem.Owner;
                        if (owner.PrintedStatus == TransArticle.PrintedStatuses.Printed && owner.GetCourseCaller() != null && owner.GetCourseCaller().ProductionCenterAnalized)
                        {
                            listItem.BackColor = courseCalledColor;
                        }
                    }

                    // The comment style is set after the course-called background and before the
                    // voided check, so a deleted comment with a custom voided font replaces this
                    // style.
                    listItem.Font = commentFont;
                    listItem.ForeColor = commentColor;

                    if (ac.Deleted)
                    {
                        // A default voided-comment font means strikeout only. A custom one
                        // replaces the font and reads strikeout from its flags.
                        if (voidedArticleCommentDbFont.Equals(DbItemFont.DefaultItemFont))
                        {
                            listItem.Strikeout = true;
                        }
                        else
                        {
                            listItem.Font = voidedArticleCommentFont;
                            listItem.ForeColor = voidedArticleCommentColor;
                            listItem.Strikeout = (voidedArticleCommentDbFont.FontAttributes & (int)DbItemFont.FontAttributeFlags.DO_STRIKE_OUT) != 0;
                        }
                    }
                    break;
                case TransItem.ItemTypes.TransMenu:
                    TransMenu tm = (TransMenu)transItem;
                    //Get Font/Color
                    if (!skipItemColumns)
                    {
                        itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.Menu);
                    }
                    //Set listbox item Description
                    if (itemColumns != null)
                    {
                        SetItemColumns(listItem, itemColumns, transItem);
                    }
                    else
                    {
                        String strQuantity = tm.GetQuantityDescription(BL);
                        if (strQuantity == "")
                        {
                            listItem.Description = tm.GetDescription(BL);
                        }
                        else
                        {
                            listItem.Description = strQuantity + "\n" + tm.GetDescription(BL);
                        }
                    }
                    // Excluded menus follow the same rule as articles: a translated tag or an
                    // empty amount instead of a price. An invalid price leaves the amount unset.
                    if (tm.Excluded)
                    {
                        string a = "";
                        if (tm.Offered)
                        {
                            a = Translation.Trl.T("off.");
                        }
                        else if (tm.Discarded)
                        {
                            a = Translation.Trl.T("disc.");
                        }
                        listItem.Amount = a;
                    }
                    else if (tm.GetIsPriceValid(BL))
                    {
                        listItem.Amount = tm.GetTotalPrice(BL).ToString(currencyFormatString, Translation.Trl.LocalFormat);
                    }
                    // Only the menu's own subsidized flag picks its style here, and a deleted menu
                    // can still replace that style below.
                    if (tm.Subsidized)
                    {
                        listItem.Font = subsidizedFont;
                        listItem.ForeColor = subsidizedColor;
                    }
                    else
                    {
                        listItem.Font = menuFont;
                        listItem.ForeColor = menuColor;
                    }

                    if (tm.Deleted)
                    {
                        // A default voided-menu font means strikeout only. A custom one replaces
                        // the font and reads strikeout from its flags.
                        if (voidedMenuDbFont.Equals(DbItemFont.DefaultItemFont))
                        {
                            listItem.Strikeout = true;
                        }
                        else
                        {
                            listItem.Font = voidedMenuFont;
                            listItem.ForeColor = voidedMenuColor;
                            listItem.Strikeout = (voidedMenuDbFont.FontAttributes & (int)DbItemFont.FontAttributeFlags.DO_STRIKE_OUT) != 0;
                        }
                    }

                    // Unlike articles, menus show their seat number whatever their owner is, as
                    // long as seat numbers are on and the number is not blank.
                    if (BL.ShowSeatNumbers && !string.IsNullOrWhiteSpace(tm.SeatNumber))
                    {
                        listItem.SeatNumber = tm.SeatNumber;
                    }

                    // A menu is highlighted when it forces a price level that differs from the
                    // transaction's.
                    if (tm.ForcedPricelevelID > 0 && transItem.OwnerTransaction.Pricelevel != null && tm.ForcedPricelevelID != transItem.OwnerTransaction.Pricelevel.ID)
                    {
                        listItem.BackColor = GetListPricelevelColor(tm.ForcedPricelevelID);
                        listItem.PricelevelCode = BL.DB.GetPricelevelByID(tm.ForcedPricelevelID, true).Code;
                    }

                    break;
                case TransItem.ItemTypes.TransMenuItem:
                    TransMenuItem tmi = (TransMenuItem)transItem;
                    // Fully specified menu slots are hidden. An open slot is shown as a
                    // non-selectable placeholder, indented one extra level.
                    if (tmi.GetFullySpecified(BL))
                    {
                        addToItems = false;
                    }
                    else
                    {
                        //Make as empty
                        listItem.Description = tmi.GetDescription(BL);
                        listItem.Font = commentFont;
                        listItem.ForeColor = commentColor;
                        listItem.Selectable = false;
                        // The level is raised on the line only, so this placeholder sits one step
                        // deeper than its siblings. The recursion below still gives the slot's own
                        // sub-items level + 1 from the argument.
                        listItem.Level++;
                    }
                    break;
                // Customer, subsidy and note lines take only the description and their configured
                // style. They never get column cells or an amount here.
                case TransItem.ItemTypes.TransCustomer:
                    listItem.Description = transItem.GetDescription(BL);
                    listItem.Font = customerFont;
                    listItem.ForeColor = customerColor;
                    break;
                case TransItem.ItemTypes.TransSubsidy:
                    listItem.Description = transItem.GetDescription(BL);
                    listItem.Font = subsidyFont;
                    listItem.ForeColor = subsidyColor;
                    break;
                case TransItem.ItemTypes.Note:
                    listItem.Description = transItem.GetDescription(BL);
                    listItem.Font = commentFont;
                    listItem.ForeColor = commentColor;
                    break;
                // Transaction causals show no amount, only the column cells or the plain
                // description.
                case TransItem.ItemTypes.TransTransCausal:
                    //Get Font/Color
                    if (!skipItemColumns)
                    {
                        itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.TransactionCausal);
                    }
                    //Set listbox item Description
                    if (itemColumns != null)
                    {
                        SetItemColumns(listItem, itemColumns, transItem);
                    }
                    else
                    {
                        listItem.Description = transItem.GetDescription(BL);
                    }
                    listItem.Font = transCausalFont;
                    listItem.ForeColor = transCausalColor;
                    break;
                case TransItem.ItemTypes.TransPayment:
                    TransPayment tpa = (TransPayment)transItem;
                    // The tax subtotal is inserted once, just before the first payment line, and
                    // shares the payment's indent level. The flag is set afterwards so later
                    // payments do not repeat it.
                    if (!taxSubtotalAdded)
                    {
                        // The subtotal is inserted only when the payment sits directly in the
                        // transaction. A nested payment leaves the flag false, so a later payment
                        // or the end-of-list check in RefreshListBox can still place it.
                        Transaction trans = transItem.Owner as Transaction;
                        if (trans != null)
                        {
                            PosListBoxItem taxSubtotalItem = new PosListBoxItem(0, 0, level, false);
                            taxSubtotalItem.Selectable = false;
                            taxSubtotalItem.Description = Translation.Trl.T("Subtotal\nTax");
                            taxSubtotalItem.Font = taxSubtotalFont;
                            taxSubtotalItem.ForeColor = taxSubtotalColor;
                            decimal taxTotal = trans.TaxTotal ?? decimal.Zero;
                            taxSubtotalItem.Amount = Translation.Trl.T(BL.DB.ShowCurrencyOnSellingList ? "{0:C}\n{1:C}" : "{0:N}\n{1:N}", trans.Total - taxTotal, taxTotal);
                            items.Add(taxSubtotalItem);
                            // lineNum counts every line added, including this synthetic one, so
                            // the check after the tree walk sees that content exists.
                            lineNum++;
                            taxSubtotalAdded = true;
                        }
                    }
                    // The payment amount is set first for every kind. Cash payments overwrite it
                    // further down with the amount tendered.
                    listItem.Amount = tpa.Amount.ToString(currencyFormatString, Translation.Trl.LocalFormat);
                    //Get Font/Color
                    if (!skipItemColumns)
                    {
                        itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.Payment);
                    }
                    // Vouchers, currencies and other payments differ only in how the description
                    // is built. The single column lookup above serves all three.
                    if (tpa.IsVoucher)
                    {
                        //Set listbox item Description
                        if (itemColumns != null)
                        {
                            SetItemColumns(listItem, itemColumns, transItem);
                        }
                        else
                        {
                            String strQuantity = tpa.GetQuantityDescription(BL);
                            if (strQuantity == "")
                            {
                                listItem.Description = tpa.VoucherData.Description;
                            }
                            else
                            {
                                listItem.Description = strQuantity + "\n" + tpa.VoucherData.Description;
                            }
                        }
                    }
                    else if (tpa.IsCurrency)
                    {
                        //Set listbox item Description	
                        if (itemColumns != null)
                        {
                            SetItemColumns(listItem, itemColumns, transItem);
                        }
                        else
                        {
                            // The trailing newline puts the currency name, appended next, on its
                            // own line even when the quantity text is empty.
                            listItem.Description = tpa.GetQuantityDescription(BL) + "\n";
                        }
                        // The currency name is always appended, after the column text or after the
                        // quantity line.
                        listItem.Description += tpa.CurrencyData.Description;
                        // Currency change uses the currency's own StringFormat rather than the
                        // list's amount format, and a zero change adds nothing.
                        if (tpa.CurrencyChange != decimal.Zero)
                        {
                            listItem.Description += Translation.Trl.T("\nChange: {0}", tpa.CurrencyChange.ToString(tpa.CurrencyData.StringFormat));
                        }
                    }
                    else
                    {//Something else...
                        //Set listbox item Description
                        if (itemColumns != null)
                        {
                            SetItemColumns(listItem, itemColumns, transItem);
                        }
                        else
                        {
                            String strQuantity = tpa.GetQuantityDescription(BL);
                            if (strQuantity == "")
                            {
                                // With no quantity text, the card description from the
                                // authorization is used when present and not empty. Otherwise the
                                // payment's own description is used.
                                if (tpa.CreditCardAuthorization != null && !string.IsNullOrEmpty(tpa.CreditCardAuthorization.CreditCardDescription))
                                {
                                    listItem.Description = tpa.CreditCardAuthorization.CreditCardDescription;
                                    // Card descriptions are cut to 40 characters so they fit on
                                    // one line.
                                    if (listItem.Description.Length > 40)
                                    {
                                        listItem.Description = listItem.Description.Substring(0, 40);
                                    }
                                }
                                else
                                {
                                    listItem.Description = tpa.GetDescription(BL);
                                }
                            }
                            else
                            {
                                listItem.Description = strQuantity + "\n" + tpa.GetDescription(BL);
                            }
                        }
                        // Cash handling runs after the description is built, whether it came from
                        // columns or from plain text, so the change line is appended to either.
                        if (tpa.IsCash)
                        {
                            // Cash shows the tendered amount, which is the amount plus change. For
                            // example, 17.50 due with 2.50 change shows 20.00; a negative change
                            // is shown as an amount still to receive.
                            listItem.Amount = (tpa.Amount + tpa.CashChange).ToString(currencyFormatString, Translation.Trl.LocalFormat);
                            if (tpa.CashChange > 0)
                            {
                                listItem.Description += Translation.Trl.T(BL.DB.ShowCurrencyOnSellingList ? "\nChange: {0:C}" : "\nChange: {0:N}", tpa.CashChange);
                            }
                            else if (tpa.CashChange < 0)
                            {
                                // The sign is flipped for display, so a cash change of -3.00 shows
                                // as "To receive: 3.00" next to a tendered amount 3.00 below the
                                // amount due.
                                listItem.Description += Translation.Trl.T(BL.DB.ShowCurrencyOnSellingList ? "\nTo receive: {0:C}" : "\nTo receive: {0:N}", -tpa.CashChange);
                            }
                        }
                    }
                    // Payments with a card authorization use the paid style regardless of payment
                    // kind.
                    if (tpa.CreditCardAuthorization != null)
                    {
                        listItem.Font = paymentPaidFont;
                        listItem.ForeColor = paymentPaidColor;
                    }
                    else
                    {
                        listItem.Font = paymentFont;
                        listItem.ForeColor = paymentColor;
                    }
                    break;
                case TransItem.ItemTypes.TransCourseIndicator:
                    // Course headers are built here in every layout that contains them, not only
                    // in the course list.
                    TransCourseIndicator transCourseIndicator = (TransCourseIndicator)transItem;
                    //Get Font/Color
                    if (!skipItemColumns)
                    {
                        itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.CourseIndicator);
                    }
                    //Set listbox item Description
                    if (itemColumns != null)
                    {
                        SetItemColumns(listItem, itemColumns, transItem);
                    }
                    else
                    {
                        listItem.Description = transItem.GetDescription(BL);
                    }
                    // Headers are never selectable, and each draws a top line that separates
                    // course groups.
                    listItem.Selectable = false;
                    listItem.Font = courseIndicatorFont;
                    listItem.ForeColor = courseIndicatorColor;
                    // Whether a course counts as called is asked of the owning transaction with
                    // the course data, so a course header from the course list is highlighted by
                    // the same test.
                    if (transItem.OwnerTransaction.IsCourseCalled(transCourseIndicator.Data))
                    {
                        listItem.BackColor = courseCalledColor;
                    }
                    listItem.DrawTopLine = true;
                    break;
                case TransItem.ItemTypes.TransCourseCaller:
                    // A course caller without data still produces a line, but with default text
                    // and style.
                    if (((TransCourseCaller)transItem).Data != null)
                    {
                        //Get Font/Color
                        if (!skipItemColumns)
                        {
                            itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.CourseCaller);
                        }
                        //Set listbox item Description
                        if (itemColumns != null)
                        {
                            SetItemColumns(listItem, itemColumns, transItem);
                        }
                        else
                        {
                            listItem.Description = transItem.GetDescription(BL);
                        }
                        listItem.Font = courseCallerFont;
                        listItem.ForeColor = courseCallerColor;
                        // Only a caller with data is made selectable. Without data, the line keeps
                        // the selectable state it was created with.
                        listItem.Selectable = true;
                    }
                    break;
                case TransItem.ItemTypes.TransTable:
                    TransTable transTable = (TransTable)transItem;
                    //Get Font/Color
                    if (!skipItemColumns)
                    {
                        itemColumns = BL.DB.GetItemColumns(DbItemColumns.Types.Table);
                    }
                    //Set listbox item Description
                    if (itemColumns != null)
                    {
                        SetItemColumns(listItem, itemColumns, transItem);
                    }
                    else
                    {
                        listItem.Description = transItem.GetDescription(BL);
                    }
                    listItem.Font = tableFont;
                    listItem.ForeColor = tableColor;
                    break;
                // Pennies rounding is never listed.
                case TransItem.ItemTypes.PenniesRounding:
                    addToItems = false;
                    break;
                case TransItem.ItemTypes.TransServiceSupplement:
                    listItem.Description = transItem.GetDescription(BL);

                    TransServiceSupplement tss = (TransServiceSupplement)transItem;
                    // The service amount uses the list's amount format. No font or colour is set,
                    // so the line keeps the initial ones unless the item or an override sets them.
                    listItem.Amount = tss.ServiceAmount.ToString(currencyFormatString, Translation.Trl.LocalFormat);

                    break;
                // A tax addendum uses the article style and shows the amount description only when
                // it is not empty.
                case TransItem.ItemTypes.TaxAddendum:
                    listItem.Font = articleFont;
                    listItem.ForeColor = articleColor;
                    listItem.Description = transItem.GetDescription(BL);
                    if (transItem.GetAmountDescription(BL) != "")
                    {
                        listItem.Amount = transItem.GetAmountDescription(BL);
                    }
                    // The cast requires a tax addendum to be a TransManualTax instance. Its
                    // Deleted flag becomes strikeout without any change of font.
                    TransManualTax mpr = (TransManualTax)transItem;
                    listItem.Strikeout = mpr.Deleted;
                    break;
                // Seat headers, like course headers, cannot be selected and draw a top line that
                // separates the seat groups.
                case TransItem.ItemTypes.TransSeatIndicator:
                    listItem.Description = transItem.GetDescription(BL);
                    listItem.Selectable = false;
                    listItem.Font = seatIndicatorFont;
                    listItem.ForeColor = seatIndicatorColor;
                    listItem.DrawTopLine = true;
                    break;
                default:
                    // Any other item type gets its description and, when it is not empty, its
                    // amount description. No font or colour is chosen here.
                    listItem.Description = transItem.GetDescription(BL);
                    if (transItem.GetAmountDescription(BL) != "")
                    {
                        listItem.Amount = transItem.GetAmountDescription(BL);
                    }
                    break;

            }
            // A font or colour set on the transaction item itself overrides every type-based style
            // chosen above.
            if (transItem.FontName != null)
            {
                // The style is always Regular and the size is converted from FontSize, so a bold
                // or italic type style is dropped whenever the item names its own font.
                listItem.Font = FontEx.Create(transItem.FontName, Convert.ToSingle(transItem.FontSize), FontStyle.Regular);
            }
            if (transItem.FontColor != null)
            {
                // FontColor is converted to a 32-bit integer and read as an ARGB value, which
                // includes the alpha channel.
                listItem.ForeColor = Color.FromArgb(Convert.ToInt32(transItem.FontColor));
            }
            // When the description lives in a column cell, that cell's text is what the override
            // can change. Otherwise the plain description is passed.
            if (listItem.DescriptionColumnItemCell == null)
            {
                // Description, Amount, Font, ForeColor and Selectable go by reference, so they are
                // fields of PosListBoxItem, and whatever the call leaves in them stays on the
                // line.
                BL.PM.OverrideListBoxParameters(transItem, ref addToItems, ref listItem.Description, ref listItem.Amount, ref listItem.Font, ref listItem.ForeColor, ref listItem.Selectable);
            }
            else
            {
                BL.PM.OverrideListBoxParameters(transItem, ref addToItems, ref listItem.DescriptionColumnItemCell.Text, ref listItem.Amount, ref listItem.Font, ref listItem.ForeColor, ref listItem.Selectable);
            }

            // The extra font factor only enlarges fonts. A factor of 1 or less leaves them
            // unchanged; for example, 10pt with a factor of 1.2 becomes 12pt.
            float fontFactor = UserInterfaceHelper.GetAdditionalFontFactor();
            if (listItem != null && listItem.Font != null && fontFactor > 1f)
            {
                // The new font is built from the font left after the override call, so the factor
                // also enlarges a font set there. Family and style are kept and only the size is
                // scaled.
                listItem.Font = new Font(listItem.Font.FontFamily, listItem.Font.Size * fontFactor, listItem.Font.Style);
            }

            // This last hook can still veto or change the line after all styling, just before it
            // is added.
            BL.PM.OverrideListBoxItem(items, transItem, listItem, ref addToItems);

            // lineNum rises only for lines that are actually added, so hidden items do not count
            // toward the end-of-list subtotal check.
            if (addToItems)
            {
                items.Add(listItem);
                lineNum++;
            }


            //Leggo tutti i subitems
            for (int i = 0; i < transItem.SubItemsCount; i++)
            {
                // Every sub-item is visited at level + 1 even when this line was hidden, so the
                // children of the hidden transaction root or of a fully specified menu slot still
                // appear.
                AddListBoxItem(items, transItem[i], level + 1, skipItemColumns, showCoursesList, ref lineNum, ref taxSubtotalAdded);
            }
        }

        /// <summary>
        /// Pairs a price level ID with its assigned background color. The entries are kept in
        /// pricelevelBackgrounds.
        /// </summary>
        private struct PricelevelColor
        {
            public int PricelevelID;
            public Color BackgroundColor;
        }

        private static Color GetListPricelevelColor(int pricelevelID)
        {
            // The lookup is a linear scan of the cache, which holds one entry per distinct price
            // level seen since the process started.
            Color result;
            // The cache is static and never cleared, so a price level keeps its colour across
            // refreshes and across transactions for the life of the process.
            foreach (PricelevelColor pair in pricelevelBackgrounds)
            {
                if (pair.PricelevelID == pricelevelID)
                {
                    return pair.BackgroundColor;
                }
            }
            // The first four distinct price levels seen get distinct colours and every later one
            // shares the fifth. For example, levels 7, 3, 9, 2 and 5 map to PaleTurquoise,
            // MistyRose, Gainsboro, Khaki and White, and any sixth level is White too.
            int newColorNum = pricelevelBackgrounds.Count + 1;
            switch (newColorNum)
            {
                case 1:
                    result = pricelevel1BackColor;
                    break;
                case 2:
                    result = pricelevel2BackColor;
                    break;
                case 3:
                    result = pricelevel3BackColor;
                    break;
                case 4:
                    result = pricelevel4BackColor;
                    break;
                default:
                    result = pricelevel5BackColor;
                    break;
            }

            PricelevelColor pc = new PricelevelColor();
            pc.BackgroundColor = result;
            pc.PricelevelID = pricelevelID;
            // The assignment is recorded so the same price level always gets the same colour on
            // later lines and later refreshes.
            pricelevelBackgrounds.Add(pc);
            return result;
        }

        /// <summary>
        /// This fills the line's cells from the configured columns in their configured order.
        /// Unknown column codes for a type are skipped, and a null layout leaves the line
        /// untouched.
        /// </summary>
        public static void SetItemColumns(PosListBoxItem listItem, DbItemColumns itemColumns, TransItem item)
        {
            if (itemColumns == null)
            {
                return;
            }
            // The configured column order decides the cell order, because each branch below adds
            // cells while walking this list.
            List<DbItemColumns.ColumnData> dbColumns = itemColumns.GetColumns();
            // This flag is set for every item type that reaches here, including types with no
            // branch below, which then get the flag but no cells.
            listItem.DrawItemCellsForDescription = true;
            if (itemColumns.DrawSeparator)
            {
                listItem.DrawBottomLine = true;
            }
            // A line that has children never draws its own separator, so the line is not drawn in
            // the middle of a group.
            if (item.SubItemsCount > 0)
            {
                listItem.DrawBottomLine = false;
            }
            // Aggiungi una linea in fondo se l'elemento è l'ultimo in lista 
            // Aggiungi una linea in fondo se l'elemento proprietario ha DrawSeparator settato a true
            if (item.Owner.ItemType != TransItem.ItemTypes.Undefined)
            {
                // This block runs only for nested lines. Top-level lines, owned by the Undefined
                // root, keep the separator from their own layout as set above. The test
                // dereferences Owner, so the item must have one.
                bool isLast = true;
                // This walks up to the top-level item. The line counts as last only if, at every
                // level, it is the final sub-item of its owner, so only the very last line of a
                // group gets the closing separator.
                for (TransItem parItem = item; parItem.Owner != null && parItem.Owner.ItemType != TransItem.ItemTypes.Undefined; parItem = parItem.Owner)
                {
                    // The check compares each item with its owner's last sub-item by reference.
                    // For example, a comment that is the last child of an article that is itself
                    // the last item of its menu counts as last.
                    if (parItem.Owner[parItem.Owner.SubItemsCount - 1] != parItem)
                    {
                        isLast = false;
                        break;
                    }
                }
                if (!isLast)
                {
                    listItem.DrawBottomLine = false;
                }
                else
                {
                    // This finds the top-level item, whose column layout decides whether the group
                    // ends with a separator. A missing layout means no line.
                    TransItem headItem = item.Owner;
                    while (headItem.Owner != null && headItem.Owner.ItemType != TransItem.ItemTypes.Undefined)
                    {
                        headItem = headItem.Owner;
                    }
                    DbItemColumns headColumns = BL.DB.GetItemColumns(GetDbColumnTypeFromTransItem(headItem));
                    listItem.DrawBottomLine = headColumns != null && headColumns.DrawSeparator;
                }
            }
            // Each branch turns the layout's column codes into cells for one item type. A code
            // means different content in different types: 3 is the barcode for articles but the
            // quantity for discounts, menus, comments, promotions and payments. Codes a branch
            // does not handle add no cell.
            if (item.ItemType == TransItem.ItemTypes.TransArticle)
            {
                TransArticle article = (TransArticle)item;
                bool showQuantity = false;
                foreach (DbItemColumns.ColumnData column in dbColumns)
                {
                    switch (column.Code)
                    {
                        case 1:
                            //code
                            listItem.AddItemCell(new PosListBoxItemCell(article.Data.Code, ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 2:
                            //description
                            String descr = BL.DB.Till.TillType == DbTill.Types.TouchPad ? item.GetDescription(BL) : article.ShortDescription;
                            // The description cell is remembered, so AddListBoxItem's override
                            // call edits this cell's text instead of the plain description.
                            listItem.DescriptionColumnItemCell = listItem.AddItemCell(new PosListBoxItemCell(descr, ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 3:
                            //barcode
                            descr = "";
                            // An article without a barcode still gets an empty cell, so the column
                            // keeps its share of the width.
                            if (article.Barcode != null)
                            {
                                descr = article.Barcode.Barcode;
                            }
                            listItem.AddItemCell(new PosListBoxItemCell(descr, ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 4:
                            //qty
                            listItem.AddItemCell(new PosListBoxItemCell(article.GetQuantityDescriptionNoUnitPrice(BL),
                            ContentAlignment.MiddleRight, column.SizePercent));
                            showQuantity = true;
                            break;
                        // The unit price always uses two fixed decimals and no currency symbol,
                        // unlike the list's amount format.
                        case 5:
                            //unit-price
                            listItem.AddItemCell(new PosListBoxItemCell(article.GetUnitPrice(BL).ToString("0.00", Translation.Trl.LocalFormat),
                            ContentAlignment.MiddleRight, column.SizePercent));
                            break;
                        case 6:
                            //group-code
                            descr = "";
                            // A group ID of 0, or an ID with no matching group, gives an empty
                            // cell that keeps the column's width.
                            if (article.Data.GroupAID != 0)
                            {
                                DbGroup group = BL.DB.GetGroupByID(article.Data.GroupAID);
                                if (group != null)
                                {
                                    descr = group.Code.ToString();
                                }
                            }
                            listItem.AddItemCell(new PosListBoxItemCell(descr, ContentAlignment.MiddleLeft,
                            column.SizePercent));
                            break;
                        case 7:
                            //group-desc
                            descr = "";
                            if (article.Data.GroupAID != 0)
                            {
                                DbGroup group = BL.DB.GetGroupByID(article.Data.GroupAID);
                                if (group != null)
                                {
                                    descr = group.Description;
                                }
                            }
                            listItem.AddItemCell(new PosListBoxItemCell(descr, ContentAlignment.MiddleLeft,
                            column.SizePercent));
                            break;
                        // A VAT percent of -1 is shown as a dash. Any other value is formatted
                        // with the local format and no fixed decimals.
                        case 8:
                            //vat
                            listItem.AddItemCell(new PosListBoxItemCell((article.GetVatPercent(BL) == -1) ? "-" : article.GetVatPercent(BL).ToString(Translation.Trl.LocalFormat),
                            ContentAlignment.MiddleRight, column.SizePercent));
                            break;
                    }
                }
                // When no quantity column is configured, the quantity is prefixed as an extra line
                // to the first cell.
                if (!showQuantity && article.GetQuantityDescription(BL) != "")
                {
                    // The quantity is prefixed to whichever cell comes first, which may be the
                    // code column rather than the description. The prefix is added only when no
                    // quantity column exists and the quantity text is not empty.
                    PosListBoxItemCell cell = listItem.ItemCells[0];
                    cell.Text = article.GetQuantityDescription(BL) + "\n" + cell.Text;
                }
            }
            else if (item.ItemType == TransItem.ItemTypes.TransDiscount)
            {
                TransDiscount discount = (TransDiscount)item;
                bool showQuantity = false;
                foreach (DbItemColumns.ColumnData column in dbColumns)
                {
                    switch (column.Code)
                    {
                        case 1:
                            //code
                            listItem.AddItemCell(new PosListBoxItemCell(discount.Data.Code, ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 2:
                            //description
                            listItem.DescriptionColumnItemCell = listItem.AddItemCell(new PosListBoxItemCell(discount.GetDescription(BL), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        // The discount quantity is the raw Quantity in the local format, not the
                        // quantity description used elsewhere for articles and menus.
                        case 3:
                            //qty
                            listItem.AddItemCell(new PosListBoxItemCell(discount.Quantity.ToString(Translation.Trl.LocalFormat),
                            ContentAlignment.MiddleRight, column.SizePercent));
                            showQuantity = true;
                            break;
                        case 4:
                            //group-code
                            String descr = "";
                            if (discount.Data.GroupAID != 0)
                            {
                                DbGroup group = BL.DB.GetGroupByID(discount.Data.GroupAID);
                                if (group != null)
                                {
                                    descr = group.Code.ToString();
                                }
                            }
                            listItem.AddItemCell(new PosListBoxItemCell(descr, ContentAlignment.MiddleLeft,
                            column.SizePercent));
                            break;
                        case 5:
                            //group-desc
                            descr = "";
                            if (discount.Data.GroupAID != 0)
                            {
                                DbGroup group = BL.DB.GetGroupByID(discount.Data.GroupAID);
                                if (group != null)
                                {
                                    descr = group.Description;
                                }
                            }
                            listItem.AddItemCell(new PosListBoxItemCell(descr, ContentAlignment.MiddleLeft,
                            column.SizePercent));
                            break;
                        // A null currency symbol becomes an empty cell, so the column still takes
                        // its share of the width.
                        case 9:
                            //currency
                            listItem.AddItemCell(new PosListBoxItemCell(BL.DB.SystemParameters.CurrencySymbol ?? "",
                            ContentAlignment.MiddleCenter, column.SizePercent));
                            break;
                    }
                }
                if (!showQuantity && discount.GetQuantityDescription(BL) != "")
                {
                    PosListBoxItemCell cell = listItem.ItemCells[0];
                    cell.Text = discount.GetQuantityDescription(BL) + "\n" + cell.Text;
                }
            }
            else if (item.ItemType == TransItem.ItemTypes.TransMenu)
            {
                TransMenu menu = (TransMenu)item;
                bool showQuantity = false;
                foreach (DbItemColumns.ColumnData column in dbColumns)
                {
                    switch (column.Code)
                    {
                        case 1:
                            //code
                            listItem.AddItemCell(new PosListBoxItemCell(menu.Data.Code.ToString(), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 2:
                            //description
                            listItem.DescriptionColumnItemCell = listItem.AddItemCell(new PosListBoxItemCell(menu.GetDescription(BL), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 3:
                            //qty
                            listItem.AddItemCell(new PosListBoxItemCell(menu.GetQuantityDescriptionNoUnitPrice(BL),
                            ContentAlignment.MiddleRight, column.SizePercent));
                            showQuantity = true;
                            break;
                        case 9:
                            //currency
                            listItem.AddItemCell(new PosListBoxItemCell(BL.DB.SystemParameters.CurrencySymbol ?? "",
                            ContentAlignment.MiddleCenter, column.SizePercent));
                            break;
                    }
                }
                if (!showQuantity && menu.GetQuantityDescription(BL) != "")
                {
                    PosListBoxItemCell cell = listItem.ItemCells[0];
                    cell.Text = menu.GetQuantityDescription(BL) + "\n" + cell.Text;
                }
            }
            else if (item.ItemType == TransItem.ItemTypes.TransArticleComment)
            {
                TransArticleComment ac = (TransArticleComment)item;
                bool showQuantity = false;
                foreach (DbItemColumns.ColumnData column in dbColumns)
                {
                    switch (column.Code)
                    {
                        case 1:
                            //code
                            listItem.AddItemCell(new PosListBoxItemCell(ac.Data.Code.ToString(), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 2:
                            //description
                            listItem.DescriptionColumnItemCell = listItem.AddItemCell(new PosListBoxItemCell(ac.GetDescription(BL), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        // Unlike the discount branch, no LocalFormat is passed when the comment's
                        // quantity is converted to text.
                        case 3:
                            //qty
                            listItem.AddItemCell(new PosListBoxItemCell(ac.Quantity.ToString(),
                            ContentAlignment.MiddleRight, column.SizePercent));
                            showQuantity = true;
                            break;
                    }
                }
                if (!showQuantity && ac.GetQuantityDescription(BL) != "")
                {
                    PosListBoxItemCell cell = listItem.ItemCells[0];
                    cell.Text = ac.GetQuantityDescription(BL) + "\n" + cell.Text;
                }
            }
            else if (item.ItemType == TransItem.ItemTypes.TransPayment)
            {
                TransPayment tp = (TransPayment)item;
                bool showQuantity = false;
                // descriptionIndex stays 0 when no description column is configured. The quantity
                // fallback below then goes to the first cell.
                int descriptionIndex = 0;
                for (int i = 0; i < dbColumns.Count; i++)
                {
                    switch (dbColumns[i].Code)
                    {
                        case 1:
                            //code
                            listItem.AddItemCell(new PosListBoxItemCell(tp.Data.Code.ToString(), ContentAlignment.MiddleLeft, dbColumns[i].SizePercent));
                            break;
                        case 2:
                            //description
                            String descr = tp.GetDescription(BL);
                            // Currency change takes precedence. Otherwise cash shows either change
                            // given or the amount still to receive.
                            if (tp.IsCurrency && tp.CurrencyChange != decimal.Zero)
                            {
                                // Currency change is checked first. Cash change in this column is
                                // always formatted with {0:N}, whatever ShowCurrencyOnSellingList
                                // says.
                                descr += Translation.Trl.T("\nChange: {0}", tp.CurrencyChange.ToString(tp.CurrencyData.StringFormat));
                            }
                            else if (tp.IsCash && tp.CashChange > decimal.Zero)
                            {
                                descr += Translation.Trl.T("\nChange: {0:N}", tp.CashChange);
                            }
                            else if (tp.IsCash && tp.CashChange < decimal.Zero)
                            {
                                descr += Translation.Trl.T("\nTo receive: {0:N}", -tp.CashChange);
                            }
                            descriptionIndex = i;
                            listItem.DescriptionColumnItemCell = listItem.AddItemCell(new PosListBoxItemCell(descr, ContentAlignment.MiddleLeft, dbColumns[i].SizePercent));
                            break;
                        case 3:
                            //qty
                            listItem.AddItemCell(new PosListBoxItemCell(tp.GetQuantityDescription(BL),
                            ContentAlignment.MiddleRight, dbColumns[i].SizePercent));
                            showQuantity = true;
                            break;
                        case 9:
                            //currency
                            String currencyDesc = BL.DB.SystemParameters.CurrencySymbol ?? "";
                            // Only currency payments replace the system symbol. Every other
                            // payment shows the system currency symbol, or an empty cell when that
                            // symbol is null.
                            if (tp.IsCurrency && tp.CurrencyData != null)
                            {
                                // A currency payment shows its own currency name, falling back to
                                // the system symbol when that name is null.
                                currencyDesc = tp.CurrencyData.Description ?? currencyDesc;
                            }
                            listItem.AddItemCell(new PosListBoxItemCell(currencyDesc, ContentAlignment.MiddleCenter, dbColumns[i].SizePercent));
                            break;
                    }
                }
                // Payments put the missing quantity above the description cell rather than the
                // first cell, because the description may not be first.
                if (!showQuantity && tp.GetQuantityDescription(BL) != "")
                {
                    PosListBoxItemCell cell = listItem.DescriptionColumnItemCell ?? listItem.ItemCells[descriptionIndex];
                    cell.Text = tp.GetQuantityDescription(BL) + "\n" + cell.Text;
                }
            }
            else if (item.ItemType == TransItem.ItemTypes.TransTransCausal)
            {
                // Transaction causals support only code and description columns and have no
                // quantity fallback.
                TransTransCausal ttc = (TransTransCausal)item;
                foreach (DbItemColumns.ColumnData column in dbColumns)
                {
                    switch (column.Code)
                    {
                        case 1:
                            //code
                            listItem.AddItemCell(new PosListBoxItemCell(ttc.Data.Code.ToString(), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 2:
                            //description
                            listItem.DescriptionColumnItemCell = listItem.AddItemCell(new PosListBoxItemCell(ttc.GetDescription(BL), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                    }
                }
            }
            else if (item.ItemType == TransItem.ItemTypes.TransCourseIndicator)
            {
                TransCourseIndicator tci = (TransCourseIndicator)item;
                foreach (DbItemColumns.ColumnData column in dbColumns)
                {
                    switch (column.Code)
                    {
                        case 1:
                            //code
                            listItem.AddItemCell(new PosListBoxItemCell(tci.Data.CourseOrder.ToString(), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 2:
                            //description
                            listItem.DescriptionColumnItemCell = listItem.AddItemCell(new PosListBoxItemCell(tci.GetDescription(BL), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        // A null call time gives an empty cell. Otherwise the "t" pattern shows
                        // the short time in the current culture.
                        case 3:
                            //Call time
                            listItem.AddItemCell(new PosListBoxItemCell(tci.CallTime == null ? "" : tci.CallTime.Value.ToString("t"), ContentAlignment.MiddleRight, column.SizePercent));
                            break;
                    }
                }
            }
            else if (item.ItemType == TransItem.ItemTypes.TransCourseCaller)
            {
                TransCourseCaller tcc = (TransCourseCaller)item;
                foreach (DbItemColumns.ColumnData column in dbColumns)
                {
                    switch (column.Code)
                    {
                        case 1:
                            //code
                            listItem.AddItemCell(new PosListBoxItemCell(tcc.Data.CourseOrder.ToString(), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 2:
                            //description
                            listItem.DescriptionColumnItemCell = listItem.AddItemCell(new PosListBoxItemCell(tcc.GetDescription(BL), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                    }
                }
            }
            else if (item.ItemType == TransItem.ItemTypes.TransTable)
            {
                TransTable tt = (TransTable)item;
                foreach (DbItemColumns.ColumnData column in dbColumns)
                {
                    switch (column.Code)
                    {
                        // Each code gives one translated label with a number: hall code, table
                        // code, bill number and guest count. No description cell is set, so
                        // AddListBoxItem's override call receives the plain description instead.
                        case 1:
                            //code
                            listItem.AddItemCell(new PosListBoxItemCell(Translation.Trl.T("Hall {0}", tt.Hall.Code), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 2:
                            //description
                            listItem.AddItemCell(new PosListBoxItemCell(Translation.Trl.T("Table {0}", tt.Table.Code), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 3:
                            //description
                            listItem.AddItemCell(new PosListBoxItemCell(Translation.Trl.T("Bill {0}", tt.Data.BillNum), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 4:
                            //description
                            listItem.AddItemCell(new PosListBoxItemCell(Translation.Trl.T("Guests {0}", tt.OwnerTransaction.GuestsNum), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                    }
                }
            }
            else if (item.ItemType == TransItem.ItemTypes.TransPromotion)
            {
                TransPromotion tpr = (TransPromotion)item;
                bool showQuantity = false;
                foreach (DbItemColumns.ColumnData column in dbColumns)
                {
                    switch (column.Code)
                    {
                        case 1:
                            //code
                            listItem.AddItemCell(new PosListBoxItemCell(tpr.Data.Code, ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 2:
                            //description
                            listItem.DescriptionColumnItemCell = listItem.AddItemCell(new PosListBoxItemCell(tpr.GetDescription(BL), ContentAlignment.MiddleLeft, column.SizePercent));
                            break;
                        case 3:
                            //qty
                            listItem.AddItemCell(new PosListBoxItemCell(tpr.Quantity.ToString(),
                            ContentAlignment.MiddleRight, column.SizePercent));
                            showQuantity = true;
                            break;
                        // The promoted total follows ShowCurrencyOnSellingList like the other
                        // amounts on the list.
                        case 4:
                            //promoted-total
                            listItem.AddItemCell(new PosListBoxItemCell(tpr.PromotedItemsAmount.ToString(BL.DB.ShowCurrencyOnSellingList ? Translation.Trl.CurrencyFormatString : Translation.Trl.AmountFormatString, Translation.Trl.LocalFormat),
                            ContentAlignment.MiddleRight, column.SizePercent));
                            break;
                        case 9:
                            //currency
                            listItem.AddItemCell(new PosListBoxItemCell(BL.DB.SystemParameters.CurrencySymbol ?? "",
                            ContentAlignment.MiddleCenter, column.SizePercent));
                            break;
                    }
                }
                if (!showQuantity && tpr.GetQuantityDescription(BL) != "")
                {
                    PosListBoxItemCell cell = listItem.ItemCells[0];
                    cell.Text = tpr.GetQuantityDescription(BL) + "\n" + cell.Text;
                }
            }
        }

        /// <summary>
        /// This maps an item to the column layout type used for its separator rule. Articles follow
        /// the same subsidized-then-negative priority as when columns are chosen, and unmapped
        /// types fall back to the article layout.
        /// </summary>
        private static DbItemColumns.Types GetDbColumnTypeFromTransItem(TransItem item)
        {
            // Only the item's type is read, except for articles, whose subsidized state and
            // quantity choose between three layouts.
            TransItem.ItemTypes itemType = item.ItemType;
            switch (itemType)
            {
                case TransItem.ItemTypes.TransArticle:
                    TransArticle ta = (TransArticle)item;
                    if (ta.Subsidized)
                    {
                        return DbItemColumns.Types.SubsidizedArticle;
                    }
                    else if (ta.GetSafeQuantity(BL) < 0)
                    {
                        return DbItemColumns.Types.NegativeArticle;
                    }
                    else
                    {
                        return DbItemColumns.Types.Article;
                    }
                case TransItem.ItemTypes.TransDiscount:
                    return DbItemColumns.Types.Discount;
                case TransItem.ItemTypes.TransMenu:
                    return DbItemColumns.Types.Menu;
                case TransItem.ItemTypes.TransArticleComment:
                    return DbItemColumns.Types.Comment;
                case TransItem.ItemTypes.TransPayment:
                    return DbItemColumns.Types.Payment;
                case TransItem.ItemTypes.TransTransCausal:
                    return DbItemColumns.Types.TransactionCausal;
                case TransItem.ItemTypes.TransCourseIndicator:
                    return DbItemColumns.Types.CourseIndicator;
                case TransItem.ItemTypes.TransTable:
                    return DbItemColumns.Types.Table;
                case TransItem.ItemTypes.TransPromotion:
                    return DbItemColumns.Types.Promotion;
            }
            // Types without a case, such as course callers, customers and seat indicators, fall
            // back to the article layout, so the article layout's separator setting decides their
            // group's closing line.
            return DbItemColumns.Types.Article;
        }
    }
}
