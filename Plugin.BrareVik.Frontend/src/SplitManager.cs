/*
 * Drives a modal split dialog that spreads one transaction over several bills, with the source on
 * the left list and one selected destination bill on the right. All bills live in the transactions
 * dictionary keyed by bill number, and the code treats its first key as the source.
 * SetupSplitTransactions (bills of a table) or LoadTansactionForExpensesBill must run first,
 * because they fill the dictionary, pick a destination through SelectBill and show the form. The
 * move buttons gather items and pass them to MoveItems, which copies them, splits quantities and
 * sub-items, and shares linked percent or amount discounts between bills. After the dialog returns
 * OK, SaveTransactions or PrintExpensesBillsTransactions work on the bills that were built.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Holds the state of one split session. The constructor creates the form and attaches every
    /// handler, so each dialog needs its own instance.
    /// </summary>
    class SplitManager
    {
        /// <summary>
        /// The numeric values are the ids given to the printout choice-list entries in
        /// SaveTransactions.
        /// </summary>
        private enum PrintoutAnswer
        {
            PrintAll = 1,
            PrintOnlyCurrent = 2,
            DontPrint = 3
        }

        SplitterForm form;
        BLogic BL;
        RestaurationPlugin owner;
        /// <summary>
        /// Index, in the ascending list of destination bill numbers, of the highest bill whose
        /// button is shown. The arrow buttons change it and SetupBillButtons clamps it. A value of
        /// zero or less, or one past the end, is reset there to the last index.
        /// </summary>
        int maxVisisbleButtonIndex = 0;
        /// <summary>
        /// Chooses the rules used throughout: ExpensesBill enables the move-amount button, blocks
        /// discounts and promotions from being selected and applies the reprint limit, while
        /// ContextBill asks for guests on each new bill and records emptied suspended bills.
        /// </summary>
        SplitType currentSplitType;
        /// <summary>
        /// Both loaders set this to a copy of the original transaction, so moves change the copy.
        /// After OK, LoadTansactionForExpensesBill replaces it with the retrieved original.
        /// </summary>
        Transaction sourceTransaction;
        /// <summary>
        /// Only SelectBill assigns this, so it always refers to a bill that is in transactions.
        /// </summary>
        Transaction destinationTransaction;
        /// <summary>
        /// Keyed by bill number. For a table split the source is keyed by the table's bill number,
        /// and for an expenses split it is keyed by 1. The other entries are destination bills.
        /// </summary>
        Dictionary<int, Transaction> transactions = null;
        /// <summary>
        /// One button per destination bill number. SetupBillButtons fills it from GetButton, and
        /// RemoveDestinationBill disposes and drops the button.
        /// </summary>
        Dictionary<int, PosButton2> buttons = new Dictionary<int, PosButton2>();
        /// <summary>
        /// Table data of suspended bills that SelectBill removed during a context split.
        /// SaveTransactions clears them from the suspend area.
        /// </summary>
        List<DbSuspendedTable> emptiedSuspendedBills = new List<DbSuspendedTable>();

        /// <summary>
        /// Builds the form and attaches the handlers. Nothing is loaded yet, and one of the two
        /// loaders must be called before the dialog is shown.
        /// </summary>
        public SplitManager(BLogic BL, RestaurationPlugin RP, SplitType splitType)
        {
            this.BL = BL;
            this.owner = RP;
            this.currentSplitType = splitType;
            this.transactions = new Dictionary<int, Transaction>();
            
            form = new SplitterForm();
            form.btnMoveAmount.Visible = (splitType == SplitType.ExpensesBill);
            form.SetupForm();
                       
            form.btnAddBill.Click += new EventHandler(AddBillButtonClick);
            form.lbTrans1.ListClick += new ClickEvent(lbTrans1_ListClick);
            form.lbTrans2.ListClick += new ClickEvent(lbTrans2_ListClick);
            form.btnMoveLeft.Click += new EventHandler(btnMoveLeft_Click);
            form.btnMovePartiallyRight.Click += new EventHandler(btnMovePartiallyRight_Click);
            form.btnMoveRight.Click += new EventHandler(btnMoveRight_Click);
            form.btnMoveRightAll.Click += new EventHandler(btnMoveRightAll_Click);
            form.btnMoveBillsLeft.Click += new EventHandler(btnMoveBillsLeft_Click);
            form.btnMoveBillsRight.Click += new EventHandler(btnMoveBillsRight_Click);
            form.btnMoveGuestsLeft.Click += new EventHandler(btnMoveGuestsLeft_Click);
            form.btnMoveGuestsLeft.DoubleClick += new EventHandler(btnMoveGuestsLeft_DoubleClick);
            form.btnMoveGuestsRight.Click += new EventHandler(btnMoveGuestsRight_Click);
            form.btnMoveGuestsRight.DoubleClick += new EventHandler(btnMoveGuestsRight_DoubleClick);

            // The handler is attached under the same condition that makes the button visible on
            // the line above, so the button only reacts in expenses splits.
            if (splitType == SplitType.ExpensesBill)
            {
                form.btnMoveAmount.Click += new EventHandler(btnMoveAmount_Click);
            }
        }

        /// <summary>
        /// Asks for an amount and hands it to MoveAmount. Selections are cleared and the lists
        /// redrawn only when the input is confirmed and the move succeeds; a cancelled prompt
        /// changes nothing.
        /// </summary>
        void btnMoveAmount_Click(object sender, EventArgs e)
        {
            decimal amount = decimal.Zero;
            if (BL.AmountInput(Trl.T("Insert the amount to move"), out amount))
            {
                if (MoveAmount(sourceTransaction, destinationTransaction, amount))
                {
                    sourceTransaction.ClearSelection(BL);
                    destinationTransaction.ClearSelection(BL);
                    RefreshListBoxes();
                }
            }
        }

        /// <summary>
        /// Moves every item the call returns from the source as a whole, without consulting
        /// SplitItemCanBeMoved, so items that cannot be picked one by one, such as course callers,
        /// can go along. Tables, promotions, manual promotions and non-promotion per-sale-item
        /// discounts stay behind.
        /// </summary>
        void btnMoveRightAll_Click(object sender, EventArgs e)
        {
            ArrayList itemList = new ArrayList();

            foreach (TransItem item in sourceTransaction.GetItems(typeof(TransItem), false))
            {
                if ((item is TransTable) || (item is TransPromotion) || (item is TransManualPromotion))
                {
                    /* Transaction promotion, can't be moved */
                    continue;
                }

                // Same discount test as the first branch of the discount block in
                // SplitItemCanBeMoved.
                if (item is TransDiscount)
                {
                    TransDiscount discountItem = item as TransDiscount;
                    if (discountItem.Data.AppliedOn == DbDiscount.ApplicationType.SALEITEM &&
                        discountItem.Entered != TransItem.EnterMode.Promotion)
                    {
                        /* Can't move discount of single saleitem */
                        continue;
                    }
                }

                itemList.Add(item);
            }

            // This overload clears selections and redraws only on success. The refresh below also
            // redraws after a failed or empty move.
            MoveItems(sourceTransaction, destinationTransaction, itemList);
            RefreshListBoxes();
        }

        /// <summary>
        /// Moves several guests to the destination at once. The entered count is capped at the
        /// source's guests; for example, with 5 guests and an input of 8, all 5 move and the source
        /// ends at 0.
        /// </summary>
        void btnMoveGuestsRight_DoubleClick(object sender, EventArgs e)
        {
            KeypadParameters param = new KeypadParameters(Trl.T("Insert the number of guest to move"));
            KeypadResult result;
            if (BL.NumericKeypad(param, out result))
            {
                int moveValue = result.IntValue;
                moveValue = Math.Min(moveValue, sourceTransaction.GuestsNum);
                sourceTransaction.GuestsNum -= moveValue;
                // A negative guest count is shown as blank by RefreshListBoxes, so it is raised to
                // 0 before guests are added.
                if (destinationTransaction.GuestsNum < 0) destinationTransaction.GuestsNum = 0;
                destinationTransaction.GuestsNum += moveValue;
            }

            RefreshListBoxes();
        }

        /// <summary>
        /// Moves a single guest, and only when the source has one. A negative destination count is
        /// treated as zero first.
        /// </summary>
        void btnMoveGuestsRight_Click(object sender, EventArgs e)
        {
            if (sourceTransaction.GuestsNum > 0)
            {
                sourceTransaction.GuestsNum--;
                if (destinationTransaction.GuestsNum < 0) destinationTransaction.GuestsNum = 0;
                destinationTransaction.GuestsNum++;
            }

            RefreshListBoxes();
        }

        /// <summary>
        /// Mirror of the double-click right handler: the entered count is capped at the
        /// destination's guests and added to the source.
        /// </summary>
        void btnMoveGuestsLeft_DoubleClick(object sender, EventArgs e)
        {
            KeypadParameters param = new KeypadParameters(Trl.T("Insert the number of guest to move"));
            KeypadResult result;
            if (BL.NumericKeypad(param, out result))
            {
                int moveValue = result.IntValue;
                moveValue = Math.Min(moveValue, destinationTransaction.GuestsNum);
                destinationTransaction.GuestsNum -= moveValue;
                if (sourceTransaction.GuestsNum < 0) sourceTransaction.GuestsNum = 0;
                sourceTransaction.GuestsNum += moveValue;
            }

            RefreshListBoxes();
        }

        /// <summary>
        /// Mirror of the single right move: one guest goes back to the source when the destination
        /// has any.
        /// </summary>
        void btnMoveGuestsLeft_Click(object sender, EventArgs e)
        {
            if (destinationTransaction.GuestsNum > 0)
            {
                destinationTransaction.GuestsNum--;
                if (sourceTransaction.GuestsNum < 0) sourceTransaction.GuestsNum = 0;
                sourceTransaction.GuestsNum++;
            }
            RefreshListBoxes();
        }

        /// <summary>
        /// Moves whole the items flagged Selected. Only the list-click handlers set that flag,
        /// after SplitItemCanBeMoved allowed the item.
        /// </summary>
        void btnMoveRight_Click(object sender, EventArgs e)
        {
            ArrayList itemList = new ArrayList();
            foreach (TransItem item in sourceTransaction.GetItems(typeof(TransItem), false))
            {
                if (item.Selected)
                    itemList.Add(item);
            }

            MoveItems(sourceTransaction, destinationTransaction, itemList);

            RefreshListBoxes();
        }

        /// <summary>
        /// Moves part of the selected articles. If any selected item is not an article, the handler
        /// shows a message and returns before anything is changed.
        /// </summary>
        void btnMovePartiallyRight_Click(object sender, EventArgs e)
        {
            string defaultValue = "1";
            ArrayList itemList = new ArrayList();
            foreach (TransItem item in sourceTransaction.GetItems(typeof(TransItem), false))
            {
                if (item.Selected)
                {
                    if (!(item is TransArticle))
                    {
                        BL.MsgInfo(Trl.T("Unable to move partially items other than articles"),int.MaxValue);
                        return; /* Abort operation */
                    }
                    itemList.Add(item);
                }
            }

            if (itemList.Count == 0) return;

            // When a single article with an integer quantity is selected, the prompt starts at its
            // full quantity; for example, quantity 3 gives "3" instead of "1".
            if (itemList.Count == 1 && itemList[0] is TransArticle)
            {
                //Convert the value so that the fraction input will show the currently selected quantity
                TransArticle art = itemList[0] as TransArticle;
                if (art.GetIsIntegerQuantity(BL))
                    defaultValue = Convert.ToInt32(art.GetSafeQuantity(BL)).ToString();
            }

            string fraction;
            int numerator, denominator;
            // MoveItems reads the result this way: a nonzero denominator makes a fraction that
            // scales each article's quantity, and a zero denominator uses the numerator as the
            // quantity itself.
            if (BL.FractionInput(Trl.T("Insert the quantity or fraction to move"), defaultValue, out fraction,
                out numerator, out denominator))
            {
                if (MoveItems(sourceTransaction, destinationTransaction, itemList, numerator, denominator))
                {
                    sourceTransaction.ClearSelection(BL);
                    destinationTransaction.ClearSelection(BL);
                    RefreshListBoxes();
                }
            }
        }

        /// <summary>
        /// Moves the selected destination items back. The destination is passed as the source
        /// argument, so the discount share logic in MoveItems runs in the opposite direction.
        /// </summary>
        void btnMoveLeft_Click(object sender, EventArgs e)
        {
            ArrayList itemList = new ArrayList();
            foreach (TransItem item in destinationTransaction.GetItems(typeof(TransItem), false))
            {
                if (item.Selected)
                    itemList.Add(item);
            }

            MoveItems(destinationTransaction, sourceTransaction, itemList);

            RefreshListBoxes();
        }

        /// <summary>
        /// Maps the clicked row to an item through its till id and item id. Only items that pass
        /// SplitItemCanBeMoved reach the Select call, so other rows never carry a selection.
        /// </summary>
        void lbTrans2_ListClick(PosListBoxItem item)
        {
            TransItem selectedItem = destinationTransaction.GetItem(item.TillID, item.ItemID);
            if (selectedItem != null && SplitItemCanBeMoved(selectedItem))
            {
                destinationTransaction.Select(BL, selectedItem, false);
                RefreshListBoxes();
            }
        }

        /// <summary>
        /// Same as the destination list handler, but for the source transaction and the left list.
        /// </summary>
        void lbTrans1_ListClick(PosListBoxItem item)
        {
            TransItem selectedItem = sourceTransaction.GetItem(item.TillID, item.ItemID);
            if (selectedItem != null && SplitItemCanBeMoved(selectedItem))
            {
                sourceTransaction.Select(BL, selectedItem, false);
                RefreshListBoxes();
            }
        }

        /// <summary>
        /// Shows the next higher bills. SetupBillButtons(-1) asks it to keep no particular bill
        /// visible, and it clamps an index past the end back to the last bill.
        /// </summary>
        void btnMoveBillsRight_Click(object sender, EventArgs e)
        {
            maxVisisbleButtonIndex ++;
            SetupBillButtons(-1);
        }

        /// <summary>
        /// Shows lower bills. Because SetupBillButtons resets an index of zero or less to the last
        /// bill, moving left from index 1 jumps back to the highest bills.
        /// </summary>
        void btnMoveBillsLeft_Click(object sender, EventArgs e)
        {
            maxVisisbleButtonIndex--;
            SetupBillButtons(-1); 
        }

        /// <summary>
        /// A context split adds an empty bill, while an expenses split starts the new bill as a
        /// copy of the source. Either way, AddDestinationBill first reuses a bill that counts as
        /// empty.
        /// </summary>
        void AddBillButtonClick(object sender, EventArgs e)
        {
            if (currentSplitType == SplitType.ContextBill)
            {
                AddDestinationBill(null);
            }
            else
            {
                AddDestinationBill(sourceTransaction);
            }
        }

        /// <summary>
        /// FunctionParameter holds the bill number set in GetButton.
        /// </summary>
        void BillButtonClick(object sender, EventArgs e)
        {
            PosButton2 buttonClicked = sender as PosButton2;
            if (buttonClicked != null)
            {
                int newValue = buttonClicked.FunctionParameter;
                this.SelectBill(newValue);
            }
        }

        /// <summary>
        /// Redraws both lists through the ShowTransactionItem event, then sets the labels. Totals
        /// use the N format, so 1234.5 shows as 1,234.50 under an English culture. A negative guest
        /// count shows as an empty label.
        /// </summary>
        void RefreshListBoxes()
        {
            if (sourceTransaction != null)
            {
                BL.CoordinEvent(BLogic.BLogicEvents.ShowTransactionItem, form.lbTrans1, sourceTransaction);
                form.lbTrans1.ShowLastItem();
                form.lbTrans1.Refresh();
            }

            if (destinationTransaction != null)
            {
                BL.CoordinEvent(BLogic.BLogicEvents.ShowTransactionItem, form.lbTrans2, destinationTransaction);
                form.lbTrans2.ShowLastItem();
                form.lbTrans2.Refresh();
            }
            form.lblTotal1.Text = string.Format("{0:N}", sourceTransaction.Total);
            form.lblItemQty1.Text = string.Format("#: {0}", sourceTransaction.GetArticlesNumberText(BL));
            form.lblTotal2.Text = string.Format("{0:N}", destinationTransaction.Total);
            form.lblItemQty2.Text = string.Format("#: {0}",destinationTransaction.GetArticlesNumberText(BL));
            if (sourceTransaction.GuestsNum >= 0) form.lblGuests1.Text = sourceTransaction.GuestsNum.ToString();
            else form.lblGuests1.Text = "";
            if (destinationTransaction.GuestsNum >= 0) form.lblGuests2.Text = destinationTransaction.GuestsNum.ToString();
            else form.lblGuests2.Text = "";
        }

        /// <summary>
        /// Decides which rows the operator may select; the first matching rule rejects. Items whose
        /// Owner is not a Transaction, such as entries nested under an article, cannot be picked on
        /// their own, and MoveSubItems deals with them when their parent article moves.
        /// </summary>
        bool SplitItemCanBeMoved(TransItem item)
        {
            if (item is TransTable) return false;

            /* Unmovable transaction elements */
            if (item is TransCourseCaller || item is TransCourseIndicator) return false;

            if (!(item.Owner is Transaction)) return false;

            if (item is TransArticle && ((TransArticle)item).Entered == TransItem.EnterMode.GIFT)
                return false;

            // ExpensesBill rejects every discount and promotion here, so the discount block below
            // only runs for context splits.
            if ((item is TransDiscount) && currentSplitType == SplitType.ExpensesBill)
                return false;

            if ((item is TransPromotion) && currentSplitType == SplitType.ExpensesBill)
                return false;

            if (item is TransManualPromotion)
                return false;

            // Only per-sale-item discounts that did not come from a promotion are judged further.
            // Of these, ARTICLE, MENU, PERCENT and AMOUNT types are rejected; other types stay
            // movable.
            if (item is TransDiscount)
            {
                TransDiscount discountItem = item as TransDiscount;
                if (discountItem.Data.AppliedOn == DbDiscount.ApplicationType.SALEITEM &&
                    discountItem.Entered != TransItem.EnterMode.Promotion)
                {
                    /* SOURCE/DEST: This is the condition for splitting a bill between 
                    * two seated guest. Since it's always the same guest that pays
                    * the right splitting by article is enough.
                    * */
                    if (discountItem.Data.Type == DbDiscount.DiscountType.ARTICLE ||
                        discountItem.Data.Type == DbDiscount.DiscountType.MENU)
                    {
                        /* Can't move discount of article / menu only */
                        return false;
                    }

                    /* SOURCE/DEST: We implement fractional split only with discount whole bills */
                    if (discountItem.Data.Type == DbDiscount.DiscountType.PERCENT ||
                        discountItem.Data.Type == DbDiscount.DiscountType.AMOUNT)
                    {
                        /* Can't move discount of single saleitem */
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Looks up the configured article by id, then by code, and adds it to the destination with
        /// the GIFT mode and the entered amount as unit price. The source keeps its items, and only
        /// the totals of both bills are recalculated. Because SplitItemCanBeMoved refuses GIFT
        /// articles, the added amount cannot be selected and moved later. Any exception is logged
        /// and gives false.
        /// </summary>
        bool MoveAmount(Transaction sourceTransaction, Transaction destinationTransaction, decimal amount)
        {
            try
            {
                DbArticle artData = BL.DB.GetArticleByCode(BL.DB.GetArticleCodeByID(owner.Parameters.MoveAmountArticleID));
                TransArticle movedArticle = destinationTransaction.AddArticle(BL, artData.Code, null, TransItem.EnterMode.GIFT);

                if (movedArticle != null)
                {
                    movedArticle.SetUnitPrice(amount);
                    destinationTransaction.CalculateTransTotal();
                    sourceTransaction.CalculateTransTotal();
                    return true;
                }

                return false;
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
                return false;
            }
        }

        /// <summary>
        /// Pairs each sub-item of the destination copy with the source sub-item at the same index,
        /// so it relies on both articles listing the same sub-items in the same order. A first pass
        /// sets the quantities, then two passes drop zero-quantity sub-items from the source and
        /// the destination. When allItems is true, everything goes to the destination. Otherwise
        /// the operator is asked per sub-article and comment, and PERCENT or AMOUNT discounts are
        /// scaled by fractionMoved.
        /// </summary>
        void MoveSubItems(TransArticle sourceArticle, TransArticle destinationArticle, bool allItems, decimal fractionMoved)
        {
            try
            {
                TransItem.ItemTypes itemType;

                for (var i = 0; i < destinationArticle.SubItemsCount; i++)
                {
                    itemType = destinationArticle[i].ItemType;
                    switch (itemType)
                    {
                        case TransItem.ItemTypes.TransArticle:
                            var subArticle = destinationArticle[i] as TransArticle;
                            var subSourceArticle = sourceArticle[i] as TransArticle;
                            // Pairs whose types differ between the two sides are skipped and keep
                            // their current quantities.
                            if (subArticle == null || subSourceArticle == null) continue;

                            // The prompt starts at the destination copy's current quantity, and
                            // the entry is capped at it. With 2 units and an entry of 5, all 2
                            // move and the source sub-article drops to 0. Cancelling sets the
                            // destination side to 0, so the cleanup pass removes it and the source
                            // is left unchanged.
                            var subArticleQnty = subArticle.GetQuantity(BL);
                            if (!allItems)
                            {
                                // Ask for subitems to move if not doing a whole move
                                KeypadParameters subParams = new KeypadParameters(Trl.T("Insert the quantity of subitem {0} to move", subArticle.GetDescription(BL)));
                                subParams.DefaultValue = subArticleQnty.ToString();
                                KeypadResult subResult = new KeypadResult();

                                if (BL.NumericKeypad(subParams, out subResult))
                                {
                                    subArticleQnty = Math.Min(subArticleQnty, subResult.DecimalValue);
                                    subArticle.SetQuantity(BL, subArticleQnty);

                                    subSourceArticle.SetQuantity(BL, subSourceArticle.GetQuantity(BL) - subArticleQnty);
                                    // Nested sub-items of this sub-article are handled by
                                    // recursion; the call turns into a whole move once the source
                                    // sub-article has reached zero.
                                    MoveSubItems(subSourceArticle, subArticle, allItems || subSourceArticle.GetQuantity(BL) == 0, fractionMoved);
                                }
                                else
                                {
                                    subArticle.SetQuantity(BL, 0);
                                }
                            }
                            else
                            {
                                subArticle.SetQuantity(BL, subArticleQnty);

                                subSourceArticle.SetQuantity(BL, 0);
                            }

                            break;
                        case TransItem.ItemTypes.TransArticleComment:
                            var comment = destinationArticle[i] as TransArticleComment;
                            var sourceComment = sourceArticle[i] as TransArticleComment;
                            if (comment == null || sourceComment == null) continue;

                            // Comment quantities are integers, so the keypad's IntValue is used.
                            // Capping and cancelling work as for sub-articles.
                            var quantity = comment.Quantity;
                            if (!allItems)
                            {
                                // Ask for comments to move if not doing a whole move
                                KeypadParameters subParams = new KeypadParameters(Trl.T("Insert the quantity of subitem {0} to move", comment.GetDescription(BL)));
                                subParams.DefaultValue = quantity.ToString();
                                KeypadResult subResult = new KeypadResult();

                                if (BL.NumericKeypad(subParams, out subResult))
                                {
                                    quantity = Math.Min(quantity, subResult.IntValue);
                                    comment.SetQuantity(BL, quantity);
                                    sourceComment.SetQuantity(BL, sourceComment.Quantity - quantity);
                                }
                                else
                                {
                                    comment.SetQuantity(BL, 0);
                                }
                            }
                            else
                            {
                                comment.SetQuantity(BL, quantity);
                                sourceComment.SetQuantity(BL, 0);
                            }
                            break;
                        case TransItem.ItemTypes.TransDiscount:
                            var discount = destinationArticle[i] as TransDiscount;
                            var sourceDisc = sourceArticle[i] as TransDiscount;
                            if (discount == null || sourceDisc == null) continue;

                            // On a partial move, only PERCENT and AMOUNT discounts are changed;
                            // other discount types keep their copied quantities on both sides.
                            var quanti = discount.Quantity;
                            if (!allItems)
                            {
                                if (sourceDisc.Data.Type == DbDiscount.DiscountType.PERCENT ||
                                    sourceDisc.Data.Type == DbDiscount.DiscountType.AMOUNT)
                                {
                                    // Example: the copied unit discount is -10 and fractionMoved
                                    // is 0.5, which gives -5. The sign comes from the source and
                                    // the size is capped at 10, so the result is -5, and the
                                    // source drops from -10 to -5. A side that reaches 0 gets
                                    // quantity 0 and is removed in the cleanup below.
                                    var discountUnitValue = discount.UnitDiscount * fractionMoved;
                                    //the unit discount value showed on a fraction move of discount article should match the sign and
                                    //value of the original discount.
                                    discountUnitValue = Math.Sign(sourceDisc.UnitDiscount) * Math.Min(Math.Abs(discountUnitValue), Math.Abs(sourceDisc.UnitDiscount));
                                    discount.UnitDiscount = discountUnitValue;
                                    
                                    
                                    //manual discount indicates discount type in POS transaction, that's why we have to change it accordingly
                                    discount.ManualDiscount = discountUnitValue;

                                    //SOURCE/DEST: changes for showing correct discount
                                    discount.ForcedUnitDiscount = discount.UnitDiscount;
                                    //SOURCE/DEST: changes for showing correct discount
                                    sourceDisc.UnitDiscount -= discountUnitValue;
                                    sourceDisc.ManualDiscount -= discountUnitValue;
                                    sourceDisc.ForcedUnitDiscount = sourceDisc.UnitDiscount;

                                    if (sourceDisc.UnitDiscount == 0)
                                    {
                                        sourceDisc.SetQuantity(BL, 0);
                                    }

                                    if (discount.UnitDiscount == 0)
                                    {
                                        discount.SetQuantity(BL, 0);
                                    }
                                }

                            }
                            else
                            {
                                // On a whole move, the discount keeps its quantity on the
                                // destination and is zeroed on the source.
                                discount.SetQuantity(BL, quanti);
                                sourceDisc.SetQuantity(BL, 0);
                            }
                            break;
                    }
                    
                }

                // The index only advances when an item is kept, because RemoveItem moves the
                // following sub-items down one place.
                for (var i = 0; i < sourceArticle.SubItemsCount; )
                {
                    itemType = sourceArticle[i].ItemType;
                    switch (itemType)
                    {
                        case TransItem.ItemTypes.TransArticle:
                            if (((TransArticle) sourceArticle[i]).GetQuantity(BL) == 0)
                                sourceArticle.RemoveItem(sourceArticle[i]);
                            else
                                i++;
                            break;
                        case TransItem.ItemTypes.TransArticleComment:
                            if (((TransArticleComment) sourceArticle[i]).Quantity == 0)
                                sourceArticle.RemoveItem(sourceArticle[i]);
                            else
                                i++;
                            break;
                        case TransItem.ItemTypes.TransDiscount:
                            if (((TransDiscount) sourceArticle[i]).Quantity == 0)
                                sourceArticle.RemoveItem(sourceArticle[i]);
                            else
                                i++;
                            break;
                    }
                }

                // The same removal pass on the destination, so sub-items that were declined or
                // fully left behind are not carried over.
                for (var i = 0; i < destinationArticle.SubItemsCount; )
                {
                    itemType = destinationArticle[i].ItemType;
                    switch (itemType)
                    {
                        case TransItem.ItemTypes.TransArticle:
                            if (((TransArticle) destinationArticle[i]).GetQuantity(BL) == 0)
                                destinationArticle.RemoveItem(destinationArticle[i]);
                            else
                                i++;
                            break;
                        case TransItem.ItemTypes.TransArticleComment:
                            if (((TransArticleComment) destinationArticle[i]).Quantity == 0)
                                destinationArticle.RemoveItem(destinationArticle[i]);
                            else
                                i++;
                            break;
                        case TransItem.ItemTypes.TransDiscount:
                            if (((TransDiscount) destinationArticle[i]).Quantity == 0)
                                destinationArticle.RemoveItem(destinationArticle[i]);
                            else
                                i++;
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
            }
        }


        /// <summary>
        /// Whole-item move: numerator and denominator 0 mean no quantity is split. On success,
        /// selections are cleared and both lists redrawn.
        /// </summary>
        void MoveItems(Transaction sourceTransaction, Transaction destinationTransaction, ArrayList itemsList)
        {
            if (MoveItems(sourceTransaction, destinationTransaction, itemsList, 0, 0))
            {
                sourceTransaction.ClearSelection(BL);
                destinationTransaction.ClearSelection(BL);
                RefreshListBoxes();
            }
        }

        /// <summary>
        /// Validates a partial request first, then copies each item, shares linked discounts,
        /// reduces or deletes the source item and adds the copy. Dependent ids are remapped only
        /// after every copy exists. An empty list gives false without changes, and any exception is
        /// logged and gives false.
        /// </summary>
        bool MoveItems(Transaction sourceTransaction, Transaction destinationTransaction, ArrayList itemsList, int numerator, int denominator)
        {
            try
            {
                decimal quantity = decimal.Zero, fraction = decimal.Zero;
                
                // For example, numerator 3 and denominator 4 give 0.75.
                if (denominator != 0) fraction = numerator / (decimal) denominator;

                if (itemsList.Count > 0)
                {
                    SortedList<long, long> oldDestinationItemIds = new SortedList<long, long>();
                    List<SplitPair> splitPairs = new List<SplitPair>();

                    // Runs before any item is changed, so a rejected request leaves both bills as
                    // they were. With quantity 3 and a fraction of 3/4, the request is 2.25 and
                    // passes. A numerator of 5 with a zero denominator on quantity 3 shows the
                    // message and returns false.
                    if (numerator != 0)
                    {
                        for (int i = 0; i < itemsList.Count; i++)
                        {
                            TransItem item = (TransItem) itemsList[i];

                            if (item is TransArticle)
                            {
                                //solve the fraction needed to move into a whole number of moved article and its subitems (acros is 3 and fraction is 3/4, then 2.5 acros are moved)
                                if (fraction != decimal.Zero)
                                    quantity = ((TransArticle) item).GetQuantity(BL)*fraction;
                                else
                                    quantity = numerator;
                                if (quantity > ((TransArticle) item).GetQuantity(BL))
                                {
                                    BL.MsgInfo(
                                        Trl.T("The article {0} only have a quantity of {1}.\r\nUnable to move {2}",
                                            ((TransArticle) item).GetDescription(BL), ((TransArticle) item).GetQuantity(BL), quantity),
                                        Int32.MaxValue);
                                    return false;
                                }
                            }
                            else
                            {
                                BL.MsgInfo(Trl.T("Unable to move partially items other than articles"),int.MaxValue);
                                return false;
                            }
                        }
                    }

                    for (int i = 0; i < itemsList.Count; i++)
                    {
                        TransItem sourceItem = (TransItem) itemsList[i];
                        // The copy call adds old-to-new id pairs to oldDestinationItemIds. The
                        // loop after this one uses the pairs to point dependent ids at the new
                        // copies.
                        TransItem destinationItem = sourceItem.GetACopy(BL, true, true,true,articleIdMapping: oldDestinationItemIds);
                        destinationItem.OperatorID = sourceItem.OperatorID;

                        // When the destination already has a customer with another card number,
                        // the item is left out completely: it is neither copied nor deleted, so it
                        // stays on the source. With the same card, the destination's customer is
                        // removed so the copy takes its place.
                        if (sourceItem is TransCustomer && destinationTransaction.Customer != null)
                        {
                            TransCustomer sourceCust = sourceItem as TransCustomer;
                            if (sourceCust.Data.CardNum != destinationTransaction.Customer.Data.CardNum)
                            {
                                continue; //Skip this customer, different customer in destination transaction! This should never happen.
                            }
                            else if(sourceCust.Data.CardNum == destinationTransaction.Customer.Data.CardNum)
                            {
                                destinationTransaction.RemoveCustomer(BL);
                            }
                        }

                        // The pair is recorded before quantities change; the suspended-copy and
                        // id-substitution steps below use it.
                        splitPairs.Add(new SplitPair() { src = sourceItem, dest = destinationItem });

                        /* This changes fix the calculation of source/destination discount amount,
                         * 
                         * HOW IT WORKS:
                         * In the source bill a discount is stored and it is applied to only this table,
                         * we make a copy of the discount to inject into the other tables bill. Then we
                         * calculate the discount amount of the injected discount. After that we save the
                         * amount to a custom field.
                         * */

                        foreach (TransDiscount transDiscount in destinationTransaction.GetItems<TransDiscount>())
                        {
                            if ((transDiscount.Data.AppliedOn == DbDiscount.ApplicationType.SALEITEM &&
                                transDiscount.Entered != TransItem.EnterMode.Promotion &&
                                transDiscount.Data.Type == DbDiscount.DiscountType.PERCENT) ||
                                transDiscount.Data.Type == DbDiscount.DiscountType.AMOUNT)
                            {
                                // The link is set in AddDestinationBill. Destination discounts
                                // without a link are skipped.
                                TransDiscount sourceDiscount = (TransDiscount)transDiscount.GetCustomField("SOURCE-DISCOUNT");
                                // The source bill's discount links only to the last created bill's, so a
                                // move back to it takes the share from the discount of the bill the
                                // item leaves, which links to it.
                                foreach (TransDiscount linkedDiscount in sourceTransaction.GetItems<TransDiscount>())
                                    if (linkedDiscount.GetCustomField("SOURCE-DISCOUNT") == transDiscount)
                                        sourceDiscount = linkedDiscount;
                                if (sourceDiscount == null)
                                {
                                    continue;
                                }


                                /* SECTION: CALCULATION OF THE RIGHT DISCOUNT VALUE AFTER */
                                decimal discountAmountOfArticle = 0M;
                                decimal unitDiscAfter = 0M;

                                
                                /* Total discount amount */
                                decimal discountTotal = sourceDiscount.TotalDiscount;

                                //get a list with the articles or menus to which the discount applies
                                List<TransItem> discountedArticlesOrMenus = sourceDiscount.GetDiscountedArticlesOrMenus(BL);

                                /* total discount amount of list item*/
                                decimal totalAmount;

                                //We look to a source discount because we use it as a model: we want the discountable amount, not the discount value
                                if (!sourceDiscount.GetCustomFieldNames().Contains("ORIGINAL-DISCOUNTABLEAMOUNT"))
                                {
                                    totalAmount =
                                        sourceDiscount.GetDiscountableAmount(BL, true, discountedArticlesOrMenus, out _, out unitDiscAfter);
                                }
                                else
                                {
                                    totalAmount =
                                        Convert.ToDecimal(sourceDiscount.GetCustomField("ORIGINAL-DISCOUNTABLEAMOUNT"));
                                }

                                //change the value of the discount total if it was overridden/changed by the operator
                                if (sourceDiscount.GetCustomFieldNames().Contains("ORIGINAL-DISCOUNTVALUE"))
                                {
                                    discountTotal =
                                        Convert.ToDecimal(sourceDiscount.GetCustomField("ORIGINAL-DISCOUNTVALUE"));
                                }

                                //check if the discounted article or menus are present in the destination bill
                                if (discountedArticlesOrMenus.Contains(sourceItem))
                                {
                                    List<TransItem> listTmp = new List<TransItem>();
                                    listTmp.Add(sourceItem);
                                    decimal unDiscAft = 0M;
                                    discountAmountOfArticle +=
                                        sourceDiscount.GetDiscountableAmount(BL, true, listTmp, out _, out unDiscAft);
                                }

                                // Example: discountable total 100, discount 10 and moved article
                                // worth 30 give a rounded share of 3. The destination's forced
                                // unit discount rises by 3, and the linked discount's forced unit
                                // discount, which defaults to its unit discount, falls by 3.
                                if (totalAmount != 0 && discountAmountOfArticle != 0)
                                {
                                    decimal discountToAdd = BL.Round((discountAmountOfArticle / totalAmount) * discountTotal);

                                    /* SECTION: MODIFY THE TOTAL DISCOUNT BETWEEN THE DESTINATION AND SOURCE  */
                                    transDiscount.ForcedUnitDiscount = transDiscount.ForcedUnitDiscount ?? 0;
                                    transDiscount.ForcedUnitDiscount += discountToAdd;

                                    sourceDiscount.ForcedUnitDiscount = sourceDiscount.ForcedUnitDiscount ?? sourceDiscount.UnitDiscount;
                                    sourceDiscount.ForcedUnitDiscount -= discountToAdd;
                                }

                                // The fields are stored even when no share was moved, which fixes
                                // the base values for later moves.
                                sourceDiscount.SetCustomField("ORIGINAL-DISCOUNTABLEAMOUNT", totalAmount);
                                sourceDiscount.SetCustomField("ORIGINAL-DISCOUNTVALUE", discountTotal);
                                
                            }
                        }

                        // For a whole move, quantity stays at its initial zero, so the source item
                        // is deleted below and the copy goes across as it is.
                        if (numerator != 0)
                        {
                            if (fraction != decimal.Zero)
                                quantity = ((TransArticle)sourceItem).GetQuantity(BL) * fraction; //solve fractional move on articles with whole quantity bigger than 1 (acros = 2 -> fraction move of 1.5 which is x = 2 * 3/4)
                            else
                                quantity= numerator;

                            
                        }

                        // Rounds to hundredths, so 3 × 1/3 becomes 1.00 rather than a repeating
                        // decimal.
                        quantity = Util.Round(quantity, 0.01M, Util.RoundingMethod.ROUND_TO_NEAREST);

                        // A whole move, a non-article or an article that is not counted deletes
                        // the source item and moves the copy unchanged. Otherwise the source keeps
                        // the rest and the copy gets the moved quantity.
                        if (quantity == decimal.Zero || !(sourceItem is TransArticle) || !((TransArticle)sourceItem).GetIsCountedArticle(BL))
                        {
                            sourceTransaction.DeleteItem(BL, sourceItem);
                        }
                        else
                        {
                            ((TransArticle) sourceItem).SetQuantity(BL, ((TransArticle) sourceItem).GetQuantity(BL) - quantity);
                            // The fraction passed is either the entered fraction or quantity
                            // divided by the copy's quantity; for example, moving 1 of 4 gives
                            // 0.25. Sub-items move whole when the source article has reached zero.
                            MoveSubItems((TransArticle) sourceItem, (TransArticle) destinationItem,
                                ((TransArticle) sourceItem).GetQuantity(BL) == decimal.Zero,
                                fraction != decimal.Zero? fraction:quantity / ((TransArticle) destinationItem).GetQuantity(BL));
                            if (((TransArticle) sourceItem).GetQuantity(BL) == decimal.Zero)
                                sourceTransaction.DeleteItem(BL, sourceItem);
                            ((TransArticle) destinationItem).SetQuantity(BL, quantity);
                        }

                        // The copy is added only after its quantity and sub-items have been
                        // adjusted.
                        destinationTransaction.AddItem(BL, destinationItem);
                    }

                    //substitute the dependant id
                    foreach (SplitPair item in splitPairs)
                    {
                        item.dest.SubstituteDependantItemIds(oldDestinationItemIds);
                        if (item.src.Suspended)
                        {
                            item.dest.GenerateSuspendedCopy();
                        }
                    }
                    
                    //perform calculation of promotion
                    if (sourceTransaction.GetItems<TransPromotion>().Count > 0)
                    {
                        BL.PRM.CalculatePromotions(sourceTransaction);
                    }

                    sourceTransaction.CalculateTransTotal();
                    destinationTransaction.CalculateTransTotal();

                    return true;
                }

            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
            return false;
        }

        /// <summary>
        /// Links each moved source item to its copy for the steps that run after the move loop.
        /// </summary>
        private struct SplitPair
        {
            public TransItem src;
            public TransItem dest;
        }

        /* Load la transaction che carica le portate */
        public bool LoadTansactionForExpensesBill()
        {
            // Asks for a transaction number and stops with false if the request is not confirmed.
            int transNum = -1;
            if (!BL.RequestTransNum(out transNum))
                return false;

            try
            {
                Transaction transaction = null;
                string transUid = BL.DB.FindTransaction(transNum, BL.Training, true);
                // If no uid is found, transaction stays null and the copy call below throws, which
                // the catch logs before returning false.
                if (transUid != null)
                {
                    transaction = BL.DB.Suspensions.RetrieveTransaction(transUid);
                }

                transactions.Clear();
                sourceTransaction = (Transaction)transaction.GetACopy(BL, true, false, true);
                // Comments and payments are removed from the working copy at every depth, so they
                // are neither listed nor moved. The original still holds its payments for
                // printing.
                foreach (TransItem item in sourceTransaction.GetItems(TransItem.ItemTypes.TransArticleComment, true))
                {
                    item.Owner.RemoveItem(item);
                }
                foreach (TransItem item in sourceTransaction.GetItems(TransItem.ItemTypes.TransPayment, true))
                {
                    item.Owner.RemoveItem(item);
                }
                // The source is keyed by 1. AddDestinationBill can refuse, because of the reprint
                // limit, and return a negative number, which ends the load with false.
                transactions.Add(1,sourceTransaction);

                int newBillNum = AddDestinationBill(sourceTransaction);
                if (newBillNum < 0)
                    return false;

                this.SetupBillButtons(-1);
                SelectBill(newBillNum);

                RefreshListBoxes();

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // After OK, sourceTransaction points to the retrieved original with its
                    // payments, while transactions keeps the working copy under key 1.
                    // PrintExpensesBillsTransactions depends on both.
                    sourceTransaction = transaction;
                    return true;
                }
                else
                {
                    
                    return false;
                }




            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return false;
            }
        }

        
        /// <summary>
        /// Needs a transaction on a table. It works on a copy keyed by the table's bill number,
        /// loads the table's other open bills, selects one and shows the dialog. Cancelling sets
        /// the current transaction back to mainTransaction and discards the copies.
        /// </summary>
        public bool SetupSplitTransactions(Transaction mainTransaction)
        {
            if (mainTransaction.Table == null)
            {
                BL.MsgInfo(Trl.T("The transaction is not assigned to a table, unable to process this function."), int.MaxValue);
                return false;
            }

            transactions.Clear();
            sourceTransaction = (Transaction)mainTransaction.GetACopy(BL, true, false, true);
            sourceTransaction.SetCalculateAllPromotions(BL, true);
            transactions.Add(mainTransaction.Table.Data.BillNum, sourceTransaction);

            // Returns the bill to select first: the highest bill number loaded, or a newly added
            // bill when the table had no other bill.
            int first = LoadSuspendedTransactions(mainTransaction.Table);

            SetupBillButtons(-1);

            SelectBill(first);

            RefreshListBoxes();
            
            // The SOURCE-DISCOUNT fields hold references to discount objects on other bills, so
            // they are deleted from every bill before the caller saves.
            if (form.ShowDialog() == DialogResult.OK)
            {
                //SOURCE/DEST: before processing we clean out every discount source stored in memory
                foreach (var item in transactions.Values)
                {
                    foreach (TransDiscount o in item.GetItems<TransDiscount>())
                    {
                        o.DeleteCustomField("SOURCE-DISCOUNT");
                    }
                }
                return true;
            }
            
        
            BL.CurrentTransaction = mainTransaction;
            
            return false;
        }

        /// <summary>
        /// Adds each open bill of the same table, sorted by bill number, except the number already
        /// taken by the source, and resets its promotions. For example, with the source on bill 1
        /// and open bills 1, 2 and 3, bills 2 and 3 are added and 3 is returned.
        /// </summary>
        private int LoadSuspendedTransactions(TransTable table)
        {
            /* Retrieve suspended transactions */
            DbSuspendedTable[] opentables = BL.DB.Suspensions.GetOpenTables(0);

            /* Sort result by bill number */
            Array.Sort<DbSuspendedTable>(opentables, delegate(DbSuspendedTable table1, DbSuspendedTable table2)
            {
                return table1.BillNum.CompareTo(table2.BillNum);
            });

            /* Add only bill of the current table, skip occupied bills and 
             * remove table and rounded taxes */
            int first = 1;
            foreach (DbSuspendedTable openTable in opentables)
            {
                if (openTable.TableID == table.Data.TableID)
                {
                    Transaction suspendedTransaction = new Transaction();
                    if (BL.DB.Suspensions.RetrieveTable(ref suspendedTransaction, table.Data.TableID, openTable.BillNum, false, false, true, 0))
                    {
                        if (!transactions.ContainsKey(suspendedTransaction.Table.Data.BillNum))
                        {
                            first = Math.Max(first, openTable.BillNum);
                            suspendedTransaction.ResetPromotions(BL, DbMenu.DeconstructionContext.NotSpecified);

                            transactions[openTable.BillNum] = suspendedTransaction;
                        }
                    }
                    else
                    {
                        // A retrieval failure sets the result to 0, but the loop goes on, and
                        // later bills can raise it again through Math.Max.
                        BL.MsgError(Trl.T("Unable to resume all the bills on the table, aborting operation."));
                        first = 0;
                    }
                }
            }

            // Only the source is present, so an empty destination bill is created and its number
            // returned instead.
            if (transactions.Count < 2)
            {
                form.Refresh();

                first = AddDestinationBill(null);
            }

            return first;
        }

        /// <summary>
        /// Reuses the cached button for the bill and moves it to leftPos, or creates a new 60×32
        /// button whose text and FunctionParameter are the bill number. A new button is not cached
        /// here; SetupBillButtons stores it.
        /// </summary>
        PosButton2 GetButton(int billNumber,int leftPos)
        {
             PosButton2 pb=null;
            if (buttons.TryGetValue(billNumber,out pb))
            {
                pb.Left = leftPos;
            }
            else
            {
                pb = new PosButton2();
                pb.DrawPushed = false;
                pb.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Bold, GraphicsUnit.Point, 0);                 
                pb.Location = new Point(leftPos, 4);
                pb.Name = "btnBill" + billNumber.ToString();
                pb.Size = new Size(60, 32);
                pb.TabIndex = 11;
                pb.TabStop = false;
                pb.Text = billNumber.ToString();
                pb.Click += new EventHandler(BillButtonClick);
                pb.FunctionParameter = billNumber;
            }

            // 53 is the same left limit SetupBillButtons uses to decide how many buttons fit.
            if (leftPos < 53)
                pb.Visible = false;
            else
                pb.Visible = true;

           
            return pb;
        }

        /// <summary>
        /// Lays out the destination bill buttons in steps of 64 pixels leftward from the add
        /// button, with the highest shown number nearest to it. visibleBill, when present, is kept
        /// inside the shown window, and -1 asks for no particular bill.
        /// </summary>
        void SetupBillButtons(int visibleBill)
        {
            int deltaWidth = 64;

            List<int> billsList = new List<int>(transactions.Keys);
            // The first key is the source, which gets no button.
            billsList.RemoveAt(0);// Delete first bill (original transaction)
            form.btnMoveBillsLeft.Visible = false;
            form.btnMoveBillsRight.Visible = false;

            int leftPos = form.btnAddBill.Left;

            int index = 0;
            // Counts the slots that fit. For example, with the add button at 300, the positions
            // are 236, 172 and 108, then 44 is below 53, so index is 3. The loop condition caps
            // index at one more than the bill count.
            while (index <= billsList.Count)
            {
                leftPos -= deltaWidth;
                if (leftPos < 53)
                {
                    break;//Exit from loop, no more buttons can be shown
                }

                index++;
            }
            //Now index contains the number of bill buttons that can be shown.
            if (index < billsList.Count) //All bills are not visible
            {
                form.btnMoveBillsLeft.Visible = true;
                form.btnMoveBillsRight.Visible = true;
            }

            //Initialize all the buttons
            foreach (var item in billsList)
            {
                PosButton2 button = GetButton(item, 0);// Use left pos 0, this entry will be cleared anyway in next loop
                buttons[item] = button;
            }

            //Order list in a way that the first bill is the bill with the lowest number
            billsList.Sort((v1, v2) => { return v1.CompareTo(v2); });



            //Calculate the maximum visible index
            int visIndex = billsList.IndexOf (visibleBill);
            if (maxVisisbleButtonIndex <= 0 || //User has not managed this
                maxVisisbleButtonIndex >= billsList.Count) //This should never happen, index from 0 to Count -1
            {
                //this equal to index of the last element of the vector
                maxVisisbleButtonIndex = billsList.Count - 1;
            }

            // Keeps the window full. With 3 slots, the highest shown index is at least 2, so the
            // lowest bills fill the row.
            if (maxVisisbleButtonIndex < (index - 1))
            {
                maxVisisbleButtonIndex = index - 1;
            }
            else if (visIndex >= 0)
            {
                //visibile button wont be moved
                if (maxVisisbleButtonIndex < visIndex)
                {
                    maxVisisbleButtonIndex = visIndex;
                }

                // Moves the window down to include visibleBill. For bills 2 to 6, 3 slots,
                // visibleBill 2 at index 0 and a highest index of 4, the test 4 - 3 >= 0 sets it
                // to 2, and bills 2, 3 and 4 are shown.
                if (maxVisisbleButtonIndex - index >= visIndex)
                {
                    maxVisisbleButtonIndex = index + visIndex - 1;
                }

            }

            //Remove unwanted bills
            while (maxVisisbleButtonIndex < (billsList.Count - 1))
            {
                buttons[billsList[maxVisisbleButtonIndex + 1]].Visible = false;
                billsList.RemoveAt(maxVisisbleButtonIndex + 1);
            }

            while (index < billsList.Count)
            {
                buttons[billsList[0]].Visible = false;
                billsList.RemoveAt(0);
            }

            // Sorted in descending order, so the first placement, nearest the add button, gets the
            // highest number.
            billsList.Sort((v1, v2) =>{ return v2.CompareTo(v1); });

            //now bill button in the vector should be positioned, change left pos to last visible button         
            leftPos = form.btnAddBill.Left;
            foreach (var item in billsList)
            {
                leftPos -= deltaWidth;
                PosButton2 pb = GetButton(item, leftPos);
                bool found = false;
                // A button joins the form's controls only once, however often the layout runs.
                foreach (var control in form.Controls)
                {
                    if (control == pb)
                        found = true;
                }
                if (!found)
                    form.Controls.Add(pb);
            }
        }

        /// <summary>
        /// Reuses an existing non-source bill that has no sale items or that passes
        /// OnlyWholeTransactionDiscountsPresent, by selecting and returning it. Otherwise it
        /// creates a bill under the lowest free number from 1 to 9999. It returns -1 when all
        /// numbers are taken or the reprint limit refuses.
        /// </summary>
        int AddDestinationBill(Transaction copyFromTransaction)
        {
            //First check it there is any empty bill that we can use
            foreach (var item in transactions.Keys)
            {
                if (sourceTransaction.Table == null || item != sourceTransaction.Table.Data.BillNum)
                {
                    if (!transactions[item].HasSaleItemsDefined ||
                        OnlyWholeTransactionDiscountsPresent(transactions[item]))
                    {
                        SelectBill(item);
                        return item;
                    }
                }
            }

            //No empty bill found, create a new one
            if (currentSplitType == SplitType.ExpensesBill)
            {
                /* max print repetition reached in the operator's permission profile */
                int? maxPrintCount = BL.DB.GetPermissionOccurrencesByProfileFunction(BL.CurrentOperator.PermissionProfileID, "ReprintTransaction");
                // Applies only when the copy comes from a transaction and a limit is set. Example:
                // limit 3 and preprint count 2 give 1 reprint used; with 2 bills, 1 + 2 = 3 is
                // allowed, and with 3 bills, 4 exceeds the limit and the call returns -1.
                if (copyFromTransaction != null &&
                    maxPrintCount.HasValue)
                {
                    int reprintCount = (copyFromTransaction.PreprintCount > 0) ? copyFromTransaction.PreprintCount - 1 : 0;
                    if (reprintCount >= maxPrintCount)
                    {
                        /* no more available prints for this transaction */
                        BL.MsgWarning(Trl.T("You don't have the permission to re-print anymore this bill."), int.MaxValue);
                        return -1;
                    }
                    if ((reprintCount + transactions.Count) > maxPrintCount)
                    {
                        /* no more bills available */
                        BL.MsgWarning(Trl.T("You don't have the permission to add a new bill."), int.MaxValue);
                        return -1;
                    }
                }
                
            }

            for (int newBillNum = 1; newBillNum < 10000; newBillNum++)
            {
                if (!transactions.ContainsKey(newBillNum))
                {
                    // When copyFromTransaction is given, the constructed transaction is replaced
                    // by the copy on the next line.
                    Transaction newTransaction = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL);
                    if (copyFromTransaction != null) newTransaction = (Transaction)copyFromTransaction.GetACopy(BL);
                    newTransaction.ResetPromotions(BL, DbMenu.DeconstructionContext.NotSpecified);

                    // The default guest count is 1 when the source has more than one guest,
                    // otherwise 0. The entry is capped at the source's guests and taken from it;
                    // for example, with 4 guests, a one-digit entry of 9 becomes 4. Cancelling
                    // gives the new bill 0 guests.
                    if (currentSplitType == SplitType.ContextBill)
                    {
                        if (sourceTransaction.GuestsNum > 0)
                        {
                            int newValue = sourceTransaction.GuestsNum > 1 ? 1 : 0;

                            KeypadParameters param = new KeypadParameters(Trl.T("Insert the number of guests to move on the new bill"));
                            param.DefaultValue = newValue.ToString();
                            param.Decimals = 0;
                            param.MaxLength = sourceTransaction.GuestsNum.ToString().Length;

                            KeypadResult result;
                            if (BL.NumericKeypad(param, out result))
                            {
                                newValue = Math.Min(result.IntValue, sourceTransaction.GuestsNum);
                                newTransaction.GuestsNum = newValue;
                                sourceTransaction.GuestsNum -= newValue;
                            }
                            else
                            {
                                newTransaction.GuestsNum = 0;
                            }


                        }
                        else
                        {
                            newTransaction.GuestsNum = 0;
                        }
                    }

                    TransTable tableObj = null;
                    if (sourceTransaction.Table != null)
                        tableObj = (TransTable)sourceTransaction.Table.GetACopy(BL);

                    //SOURCE/DEST: we have to recreate all discount items for each table bill!
                    foreach (TransDiscount transDiscount in sourceTransaction.GetItems<TransDiscount>())
                    {
                        if (transDiscount.Data.AppliedOn == DbDiscount.ApplicationType.SALEITEM &&
                            transDiscount.Entered != TransItem.EnterMode.Promotion)
                        {
                            if ((transDiscount.Data.Type == DbDiscount.DiscountType.ARTICLE || transDiscount.Data.Type == DbDiscount.DiscountType.MENU))
                            {
                                newTransaction.AddItemNoCheck(BL, transDiscount.GetACopy(BL, false, true));
                            }
                            else if (transDiscount.Data.Type == DbDiscount.DiscountType.PERCENT ||
                                     transDiscount.Data.Type == DbDiscount.DiscountType.AMOUNT)
                            {
                                if (!transDiscount.Data.IsVariable)
                                {
                                    transDiscount.ForcedUnitDiscount = transDiscount.UnitDiscount;
                                }

                                TransDiscount newDiscount =
                                    (TransDiscount)transDiscount.GetACopy(BL, false, true);

                                //set discount value to 0 so that we can apply it!
                                newDiscount.ForcedUnitDiscount = 0;

                                //To achieve what we need we have to reference our discount ojbect
                                newDiscount.SetCustomField("SOURCE-DISCOUNT", transDiscount);

                                //vice-versa
                                transDiscount.SetCustomField("SOURCE-DISCOUNT", newDiscount);

                                newTransaction.AddItemNoCheck(BL, newDiscount);
                            }
                        }
                    }

                    // Manual promotions and course callers cannot be selected for moving, so each
                    // new bill gets its own copies.
                    foreach (TransManualPromotion manProItem in sourceTransaction.GetItems<TransManualPromotion>())
                    {
                        newTransaction.AddItemNoCheck(BL, manProItem.GetACopy(BL, false, true));
                    }

                    foreach (TransCourseCaller cItem in sourceTransaction.GetItems<TransCourseCaller>())
                    {
                        newTransaction.AddItemNoCheck(BL, cItem.GetACopy(BL, false, true));
                    }

                    /* Set the bookkeeping date of the new bill as the one of the old one */
                    newTransaction.BookkeepingDate = sourceTransaction.BookkeepingDate;

                    // The table copy carries the new bill number and a cleared GUID before it is
                    // added to the new bill.
                    if (tableObj != null)
                    {
                        tableObj.Data.BillNum = newBillNum;

                        tableObj.Data.GUID = null;
                        newTransaction.AddItem(BL, tableObj);
                    }

                    newTransaction.SetCalculateAllPromotions(BL, true);
                    newTransaction.CalculateTransTotal();

                    // The bill is registered before the layout and selection, because both read
                    // transactions. SelectBill also removes other bills that became empty.
                    transactions[newBillNum] = newTransaction;

                    SetupBillButtons(newBillNum);

                    SelectBill(newBillNum);

                    return newBillNum;
                }
            }

            return -1;
        }

        /// <summary>
        /// Gives the bill's guests back to the source, then drops the bill and disposes its button.
        /// Recording emptied suspended bills is left to SelectBill.
        /// </summary>
        void RemoveDestinationBill(int billNum)
        {
            Transaction oldTransaction;
            if (transactions.TryGetValue (billNum,out oldTransaction))
            {
                if (oldTransaction.GuestsNum > 0)
                {
                    sourceTransaction.GuestsNum += oldTransaction.GuestsNum;
                }
            }

            transactions.Remove(billNum);
            PosButton2 button;
            if (buttons.TryGetValue (billNum,out button))
            {
                form.Controls.Remove(button);
                button.Dispose();
            }

            buttons.Remove(billNum);
        }

        /// <summary>
        /// True only when every sub-item is a discount and each is a per-sale-item discount that is
        /// neither PERCENT nor AMOUNT, such as the ARTICLE or MENU copies added to new bills. A
        /// transaction with no sub-items also passes, since both counts are zero.
        /// </summary>
        bool OnlyWholeTransactionDiscountsPresent(Transaction transaction)
        {
            if (transaction.SubItemsCount == transaction.GetItems<TransDiscount>().Count)
            {
                // All transaction items are discounts 
                bool allOK = true;
                foreach (TransDiscount trDisc in transaction.GetItems<TransDiscount>())
                {
                    if ((trDisc.Data.AppliedOn != DbDiscount.ApplicationType.SALEITEM) ||
                        trDisc.Data.Type == DbDiscount.DiscountType.PERCENT ||
                        trDisc.Data.Type == DbDiscount.DiscountType.AMOUNT)
                    {
                        allOK = false;
                        break;
                    }
                }

                return allOK;
            }

            return false;
        }

        /// <summary>
        /// Selecting a bill also removes every other non-source bill that became empty, and for
        /// context bills has the suspended copy of that table cleared when the split is saved.
        /// Index 0 of the keys is the source and is never removed, which relies on the source
        /// being added first.
        /// </summary>
        void SelectBill(int billNum)
        {
            // Only the selected bill's button is drawn pushed afterwards.
            foreach (PosButton2 b in buttons.Values)
            {
                b.DrawPushed = false;
            }

            Transaction transaction = null;
            // An unknown bill number, for example 0 from a failed load, leaves the current
            // destination unchanged.
            if (transactions.TryGetValue (billNum,out transaction))
            {
                destinationTransaction = transaction;

                PosButton2 button;
                if (buttons.TryGetValue(billNum, out button))
                {
                    button.DrawPushed = true;
                }
            }

            transaction = null;
            
            // A snapshot of the keys, because RemoveDestinationBill changes the dictionary during
            // the loop. Starting at 1 skips the source.
            List<int> tmpList = new List<int>(transactions.Keys);

            for (int i = 1; i < tmpList.Count; i++)
            {
                if (tmpList [i] != billNum)
                {
                    transaction = null;
                    if (transactions.TryGetValue(tmpList[i], out transaction))
                    {
                        if (!transaction.HasSaleItemsDefined ||
                            OnlyWholeTransactionDiscountsPresent(transaction))
                        {
                            RemoveDestinationBill(tmpList[i]);

                            if (currentSplitType == SplitType.ContextBill)
                            {
                                if (transaction.Suspended &&
                                    transaction.Table != null)
                                {
                                    /* Delete the table from the suspend area when the split is saved */
                                    emptiedSuspendedBills.Add(transaction.Table.Data);
                                }
                            }
                        }
                    }
                }
            }
            

            // Relayout keeps the selected bill visible and drops buttons of removed bills from the
            // window.
            SetupBillButtons(billNum);

            RefreshListBoxes();
        }

        /// <summary>
        /// Splits each source payment over the destination bills in proportion to their totals and
        /// prints every bill that has sale items together with the source. The source is then saved
        /// whether or not anything printed. Any exception is logged and gives false.
        /// </summary>
        public bool PrintExpensesBillsTransactions(int templateID)
        {
            try
            {
                string templateHtml = BL.DB.GetTemplateByIDOrFile(templateID);
                if (templateHtml.Trim() != "")
                {
                    List<decimal> totalAmounts = new List<decimal>();
                    List<TransPayment> sourcePayments = new List<TransPayment>();
                    foreach (TransPayment payment in sourceTransaction.GetItems<TransPayment>())
                    {
                        sourcePayments.Add(payment);
                        totalAmounts.Add(decimal.Zero);
                    }

                    List<Transaction> transactionsList = new List<Transaction>(transactions.Values);
                    // Drops the first entry, the source copy, so only destination bills are paid
                    // and printed.
                    transactionsList.RemoveAt(0);
                    foreach (Transaction transac in transactionsList)
                    {
                        decimal part = decimal.Zero;
                        // A zero source total gives every bill a share of 0, so the last bill
                        // receives the whole payment.
                        if (sourceTransaction.Total != decimal.Zero)
                        {
                            part = transac.Total / sourceTransaction.Total;
                        }

                        TransPayment payd = null;
                        for (int i = 0; i < sourcePayments.Count; i++)
                        {
                            payd = (TransPayment)sourcePayments[i].GetACopy(BL, true,true,true);
                            transac.AddItem(BL, payd);
                            // Every bill except the last gets its rounded share, and the last gets
                            // the remainder so the parts add up to the source payment. For
                            // example, 100 over totals of 30 and 70 gives 30, then 100 - 30 = 70.
                            if (transac != transactionsList[transactionsList.Count - 1])
                            {
                                payd.Amount = BL.Round(payd.Amount * part);
                                totalAmounts[i] += payd.Amount;
                            }
                            else
                            {
                                payd.Amount = sourcePayments[i].Amount - totalAmounts[i];
                            }
                        }
                        // The bill's remaining amount to pay is added to its last payment copy,
                        // which absorbs rounding differences. A source without payments skips
                        // this.
                        if (payd != null)
                        {
                            payd.Amount += transac.AmountToPay();
                            totalAmounts[totalAmounts.Count - 1] += transac.AmountToPay();
                        }


                        transac.CalculateTransTotal();

                        if (transac != null && transac.HasSaleItemsDefined)
                        {
                            string xmlData = "<expense-bill>\r\n";
                            xmlData += BL.SerializeToPrinter(transac) + "\r\n";
                            xmlData += "<source-transaction>\r\n";
                            xmlData += BL.SerializeToPrinter(sourceTransaction) + "\r\n";
                            xmlData += "</source-transaction>\r\n";
                            xmlData += "</expense-bill>";

                            string xmlDataPage = BL.TransformXmlDataPageProcess(xmlData, templateHtml);

                            Trace.Trc(xmlData);

                            BL.PrintBill(xmlDataPage, false, true);
                            // The preprint count rises once per printed bill, which
                            // AddDestinationBill checks against the reprint limit.
                            sourceTransaction.SetPreprintCount(BL, sourceTransaction.PreprintCount + 1);
                        }

                    }
                }
                else
                {
                    BL.MsgInfo(Trl.T("The selected printout template is empty, unable to re-print thje transactions."),int.MaxValue);
                }

                BL.DB.SaveTransaction(sourceTransaction, false, BL.Training);
                return true;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Prints to production centers and suspends every bill with sale items, and clears empty
        /// bills from the suspend area. It returns the current destination if it has sale items,
        /// otherwise the first non-source, unsuspended bill with items, otherwise the source.
        /// </summary>
        public Transaction SaveTransactions(int functionParameter,int  secParameter)
        {
            Transaction firstTransaction = null;
            if (destinationTransaction.HasSaleItemsDefined)
                firstTransaction = destinationTransaction;

            // Mode 2 asks the operator about printing, and the entry for the current destination
            // is offered only when that bill has sale items.
            if (secParameter == 2)
            {
                /* The MODE parameter is set in the functin set. If it's set to 2, ask the
                 * operator is he want that the transactions are printed */

                ChoiceListParameters prms = new ChoiceListParameters(Trl.T("Printout mode"), false);
                prms.AddItem(Trl.T("Print all transactions"), (int)PrintoutAnswer.PrintAll);

                if (destinationTransaction.HasSaleItemsDefined)
                    prms.AddItem(Trl.T("Print current destination transaction"), (int)PrintoutAnswer.PrintOnlyCurrent);

                prms.AddItem(Trl.T("Don't print"), (int)PrintoutAnswer.DontPrint);

                prms.HeightPercent = 200;
                Rectangle r = UserInterfaceHelper.ApplicationAreaSmall(UserInterfaceHelper.ApplicationArea.Width / 10, UserInterfaceHelper.ApplicationArea.Height / 5);
                prms.Width = r.Width;
                prms.Height = r.Height;
                prms.CloseOnClick = true;

                BL.ChoiceList.Invoke(prms);
            }

            /* Bills emptied while splitting leave the suspend area now */
            foreach (DbSuspendedTable table in emptiedSuspendedBills)
                BL.DB.Suspensions.ClearSuspendTable(table, false);

            /* Save transactions */
            foreach (int key in transactions.Keys)
            {
                Transaction transaction = null;
                transactions.TryGetValue(key,out transaction);

                // Empty bills return their guests to the source before their suspended table is
                // cleared.
                if (!transaction.HasSaleItemsDefined)
                {
                    if (transaction.GuestsNum > 0)
                    {
                        sourceTransaction.GuestsNum += transaction.GuestsNum;
                    }

                    /* The transaction probably was suspended, remove it from
                     * the suspended area */
                    BL.DB.Suspensions.ClearSuspendTable(transaction.Table.Data, false);
                }
                else
                {
                    if (firstTransaction == null && transaction != sourceTransaction && transaction.Suspended == false)
                        firstTransaction = transaction;

                    ProductionCentersManager pcManager = new ProductionCentersManager(this.BL,transaction);
                    pcManager.Print();

                    /* Suspend table */
                    this.BL.DB.Suspensions.SuspendTable(transaction, true);
                }
            }

            /* If no suspended transaction have been found, default to the original transaction */
            if (firstTransaction == null)
            {
                firstTransaction = sourceTransaction;
            }

            return firstTransaction;
        }

    }
}
