/*
 * Drives a bill-splitting screen that works on two transactions, a left-hand source and a
 * right-hand destination. It moves whole items, fractions of items, a money amount or guests
 * between them, then recalculates totals and asks BL to refresh both lists. Partial moves follow
 * one pattern: each item is deep-copied at full size into the destination, the copy is tagged with
 * the source item's ID, and then both sides are rescaled through SetArticleQuantityWithChildren
 * and SetQtyPrice. DivideCurrentTransaction uses the same scaling to cut a bill into equal parts,
 * which GetNextDivideIntoTransaction then hands out one at a time. The whole manager can be
 * written to a per-operator XML file and read back, after which AfterDeserialization must run to
 * reattach BL.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using QUAVORIX.Debug;
	using QUAVORIX.Core.DataClasses;
	using QUAVORIX.FrontEnd.UserInterface.Interfaces;
	using QUAVORIX.Messaging;
	using QUAVORIX.Serialization;
	using QUAVORIX.Translation;
	using QUAVORIX.Utilities;

    /// <summary>
    /// The public fields are the shared state of a split session: the button handlers read
    /// SourceTransaction and DestinationTransaction, which SplitCurrentTransaction, SplitMeal,
    /// DivideCurrentTransaction or the caller of MoveTableBill set up before a form opens. BL must
    /// be set, through the owner constructor or AfterDeserialization, before any instance method
    /// runs; the static helpers receive BL as a parameter instead.
    /// </summary>
    public class SplitManager {
        /// <summary>
        /// Marked NonSerialized; after a dump is read back, AfterDeserialization assigns it from
        /// the caller's BLogic.
        /// </summary>
        [NonSerialized] private BLogic BL;

        /// <summary>
        /// Action in progress; each button handler stores its value in CurrentActionKey for the
        /// length of the click and puts WaitForOperator back in a finally block, even when the
        /// click ends early or throws.
        /// </summary>
        public enum SplitKeyType {
            WaitForOperator,
            MoveItemsRight,
            MoveAllRight,
            MovePartiallyRight,
            MoveItemsLeft,
            MoveAmountRight,
            MoveGuestsRight,
            MoveGuestsLeft,
            MULTI_SELECT_ITEMS_TO_MOVE
        }

        /// <summary>
        /// Links an item that stays in the source (src) to the deep copy of it added to the
        /// destination (dest) during a partial or amount move.
        /// </summary>
        private struct SplitPair {
            public TransItem src;
            public TransItem dest;
        }

        /// <summary>
        /// Like SplitPair, plus orig: the item whose unchanged quantities and prices are the base
        /// of a division, while src is the item in the source transaction that gets reduced and
        /// dest is the new copy.
        /// </summary>
        private struct SplitTrio {
            public TransItem src;
            public TransItem dest;
            public TransItem orig;
        }

        public SplitKeyType CurrentActionKey;
        /// <summary>
        /// Left-hand transaction; the right-hand buttons move items out of it and
        /// ButtonMoveLeftClick moves them back. MoveTableBill passes it by ref to a hook, which may
        /// replace it.
        /// </summary>
        public Transaction SourceTransaction;
        public Transaction DestinationTransaction;
        /// <summary>
        /// Set by SplitCurrentTransaction to the source copy, i.e. what stayed behind, once a split
        /// completes; BL.CurrentTransaction becomes the destination at the same moment.
        /// </summary>
        public Transaction ArticlesSplitTransaction;
        /// <summary>
        /// One slot per extra bill of a division, bill 1 being the source itself; a slot is null
        /// when that bill received no sale items or has already been taken by
        /// GetNextDivideIntoTransaction.
        /// </summary>
        public Transaction[] DivideIntoTransactions;
        /// <summary>
        /// Copy of the current transaction taken before DivideCurrentTransaction changes anything,
        /// with DestinationSplitNum set to the number of bills.
        /// </summary>
        public Transaction DivideIntoOriginalTransaction;
        /// <summary>
        /// True right after a successful DivideCurrentTransaction and false from the moment
        /// GetNextDivideIntoTransaction hands out its first bill.
        /// </summary>
        bool divideIntoCanRollback;
        public bool DivideIntoCanRollback {get { return divideIntoCanRollback; }}
        public bool CancelingArticleSplit;
        /// <summary>
        /// Custom field name under which every copy made by a partial move, an amount move or a
        /// division stores the ID of the item it was split from.
        /// </summary>
        public const string FldNamePartialSplitParentId = "PARTIAL_SPLIT_PARENT_ID";

        /// <summary>
        /// Normal constructor; the owner's BLogic serves every instance method for database access,
        /// messages, hooks and list refresh events.
        /// </summary>
        public SplitManager(BLogic owner) {
            BL = owner;
        }

        /// <summary>
        /// Leaves BL null; an instance built this way needs AfterDeserialization(bLogic) before its
        /// instance methods can use BL.
        /// </summary>
        public SplitManager() {
        }

        /// <summary>
        /// Counts the non-null slots, i.e. bills of a division still waiting to be handed out.
        /// DivideIntoTransactions must already have been created by DivideCurrentTransaction, as
        /// reading Length on a null array throws here.
        /// </summary>
        public int DivideIntoTransactionsCount {
            get {
                int count = 0;

                for(int Index = 0; Index < DivideIntoTransactions.Length; Index++) {
                    if(DivideIntoTransactions[Index] != null) {
                        count ++;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Hands out pending bills in slot order, so SplitNum 2 comes before 3. Each slot is
        /// cleared as it is returned, so a bill is returned once, and rollback is no longer
        /// possible after the first handout. Returns null once every slot is empty: with numBills 3
        /// there are two slots, so the third call returns null.
        /// </summary>
        public Transaction GetNextDivideIntoTransaction() {
            Transaction result = null;

            for(int Index = 0; Index < DivideIntoTransactions.Length; Index++) {
                if(DivideIntoTransactions[Index] != null) {
                    result = DivideIntoTransactions[Index];
                    DivideIntoTransactions[Index] = null;
                    divideIntoCanRollback = false;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Decides whether an item may move whole. Only items owned directly by a Transaction
        /// qualify, so sub-items never do; tables, course callers, course indicators and
        /// automatically entered articles are refused. A discount is checked with
        /// CheckUsageRestrictions against the discounts already on DestinationTransaction, so that
        /// field must be set; any other item returns true.
        /// </summary>
        public bool SplitItemCanBeMoved(TransItem item) {
            if(item is TransTable) {
                return false;
            }
            else if(item is TransCourseCaller || item is TransCourseIndicator) {
                return false;
            }
            else if (!(item.Owner is Transaction)) {
                return false;
            }

            else if(item is TransArticle) {
                if(((TransArticle)item).Entered == TransItem.EnterMode.Automatic) {
                    return false;
                }
            }

            else if(item is TransDiscount) {
                var manualDiscount = item as TransDiscount;
                ArrayList transactionItems = DestinationTransaction.GetItems(TransItem.ItemTypes.TransDiscount, false);
                // Walks backwards so RemoveAt does not shift entries still to be checked;
                // afterwards only discounts of the same supplement kind as the moved one reach the
                // restriction check.
                for(int i=transactionItems.Count-1; i>= 0;i--)
                {
                    if (((TransDiscount)transactionItems[i]).Data.IsSupplement != manualDiscount.Data.IsSupplement) {
                        transactionItems.RemoveAt(i);
                    }
                }

                if (!item.OwnerTransaction.CheckUsageRestrictions(BL, manualDiscount.Data, transactionItems)) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Moves each listed item whole: it is deleted from the source and the same instance is
        /// added to the destination, with no copy made. Afterwards both transactions are tagged as
        /// parent and child of a MoveItem split and both totals are recalculated; an empty list
        /// changes nothing, not even the tags.
        /// </summary>
        public void MoveItems(Transaction sourceTransaction, Transaction destinationTransaction, ArrayList itemsList) {
            if(itemsList.Count > 0) {
                var lstTransactions = new SortedList<long, long>();
                // Taken once before the loop, so the course checks below compare only against
                // articles that were on the destination before this call, not against ones moved
                // by it.
                var destArticles = destinationTransaction.GetItems<TransArticle>();

                for(int itemIdx = 0; itemIdx < itemsList.Count; itemIdx++) {
                    TransItem currentItem = (TransItem)itemsList[itemIdx];

                    // If the destination already has a customer with another card number, this
                    // customer is skipped and stays in the source. With the same card number the
                    // destination's customer is removed first so the moved one takes its place;
                    // with no customer on the destination it simply moves.
                    if(currentItem is TransCustomer) {
                        TransCustomer currentCustomer = currentItem as TransCustomer;

                        if(destinationTransaction.Customer != null) {
                            if(currentCustomer.Data.CardNum != destinationTransaction.Customer.Data.CardNum) {
                                continue;
                            }
                            if(currentCustomer.Data.CardNum == destinationTransaction.Customer.Data.CardNum) {
                                destinationTransaction.RemoveCustomer(BL, false, false);
                            }
                        }
                    }
                    
                    if(sourceTransaction.Table != null) {
                        sourceTransaction.DeleteItem(BL, currentItem);
                    }
                    else {
                        sourceTransaction.DeleteItem(BL, currentItem, false);
                    }

                    var articlesToBeMoved = new List<TransArticle>();
                    var coursesToBeMoved = new List<int>();

                    // Course handling. An article whose course is not yet called, arriving where
                    // an article of the same course is already called, is marked NeverAnalyzed. An
                    // article whose course is called collects the destination's uncalled articles
                    // of that course, so the course can be called there once the article has been
                    // added.
                    if(currentItem is TransArticle) {
                        var article = currentItem as TransArticle;
                        bool thereIsAlreadyAnIdenticalCourseOnTheDestination = false;
                        if(article.Course != null && !article.GetCourseCalled(BL)) {
                            foreach(TransArticle other in destArticles) {
                                if(other.GetCourseCalled(BL) && other.Course != null && other.Course.ID == article.Course.ID) {
                                    thereIsAlreadyAnIdenticalCourseOnTheDestination = true;
                                    break;
                                }
                            }
                        }
                        if(thereIsAlreadyAnIdenticalCourseOnTheDestination) {
                            article.SetPrintedStatus(BL, TransArticle.PrintedStatuses.NeverAnalyzed);
                        }
                        else if(article.GetCourseCalled(BL)) {
                            foreach(TransArticle other in destArticles) {
                                if(other.Course != null && other.Course.ID == article.Course.ID && !other.GetCourseCalled(BL)) {
                                    articlesToBeMoved.Add(other);
                                    if(!coursesToBeMoved.Contains(article.Course.ID)) {
                                        coursesToBeMoved.Add(article.Course.ID);
                                    }
                                }
                            }
                        }
                    }

                    destinationTransaction.AddItem(BL, currentItem);

                    // For each collected course a course caller is added unless one already
                    // exists. The collected destination articles then have their printedStatus
                    // field set to NeverAnalyzed directly, not through SetPrintedStatus.
                    if(articlesToBeMoved.Count > 0) {
                        foreach(int courseID in coursesToBeMoved) {
                            CallCourseOnTransaction(destinationTransaction, courseID);
                        }
                        foreach(TransArticle article in articlesToBeMoved) {
                            article.printedStatus = TransArticle.PrintedStatuses.NeverAnalyzed;
                        }
                    }
                }

                sourceTransaction.MovePartiallyTransaction = new Transaction.MovePartiallyResult(Transaction.MovePartiallyResult.SplitType.MoveItem, Transaction.MovePartiallyResult.MoveDetail.MoveTransactionParent);
                destinationTransaction.MovePartiallyTransaction = new Transaction.MovePartiallyResult(Transaction.MovePartiallyResult.SplitType.MoveItem, Transaction.MovePartiallyResult.MoveDetail.MoveTransactionChild);

                sourceTransaction.CalculateTransTotal();
                destinationTransaction.CalculateTransTotal();
            }
        }

        /// <summary>
        /// Adds a TransCourseCaller for the course, with a new item ID from the counters, unless a
        /// caller with the same course ID is already in the transaction, so repeated calls add at
        /// most one per course.
        /// </summary>
        void CallCourseOnTransaction(Transaction transaction, int courseID) {
            DbCourse course = BL.DB.GetCourseByID(courseID);
            bool courseIndicatorFound = false;
            foreach(TransCourseCaller courseCaller in transaction.GetItems(typeof(TransCourseCaller))) {
                if(courseCaller.Data.ID == courseID) {
                    courseIndicatorFound = true;
                    break;
                }
            }
            if(courseIndicatorFound) {
                return;
            }
            transaction.AddItem(BL, new TransCourseCaller(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, transaction, course));
        }

        /// <summary>
        /// Whole move followed by an optional refresh of both lists. The left list receives
        /// leftToRight and the right list its negation, so exactly one of the two gets true.
        /// </summary>
        void MoveItems(Transaction sourceTransaction, Transaction destinationTransaction, ArrayList itemsList, bool refreshListboxes, bool leftToRight) {
            MoveItems(sourceTransaction, destinationTransaction, itemsList);

            if(refreshListboxes) {
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshSplitTransactionItems, BLogic.RefreshSplitTransactionLists.Left, leftToRight);
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshSplitTransactionItems, BLogic.RefreshSplitTransactionLists.Right, !leftToRight);
            }
        }

        /// <summary>
        /// Moves part of each listed item to the destination. With denominator 0 the numerator is
        /// an absolute quantity; otherwise numerator/denominator is the share, e.g. 1/3 of 6 moves
        /// 2 and leaves 4. Only counted articles and menus take part, other list entries are
        /// ignored, and a zero numerator is refused with a warning. Items are first copied at full
        /// size, then the copies are tagged, and finally both sides are resized.
        /// </summary>
        public static void MoveItemsPartially(BLogic BL, Transaction sourceTransaction, Transaction destinationTransaction, ArrayList itemsList, int numerator, int denominator) {
            if(itemsList.Count > 0) {
                if(numerator == 0) {
                    BL.MsgWarning(Trl.T("Numerator for partial move cannot be zero"), Int32.MaxValue);
                    return;
                }

                // fraction holds the quantity itself when denominator is 0 and the share
                // otherwise, so the later tests compare it against the item quantity in the first
                // case and against 1 in the second.
                decimal fraction = numerator;
                if(denominator != 0) {
                    fraction /= denominator;
                }

                var created = new Dictionary<long, SplitPair>();
                var lstTransactions = new SortedList<long, long>();
                for(int i = 0; i < itemsList.Count; i++) {
                    if(itemsList[i] is TransArticle) {
                        var article = itemsList[i] as TransArticle;

                        // PartiallySplitted is set on the source article, and the copy enters the
                        // destination at full quantity; the last loop sets its real size.
                        if(article != null && article.GetIsCountedArticle(BL)) {
                            article.PartiallySplitted = true;
                            TransArticle transArticle = (TransArticle)article.GetACopy(BL, true, true, true, lstTransactions, false);
                            destinationTransaction.AddItem(BL, transArticle);
                            created.Add(article.ID, new SplitPair { src = article, dest = transArticle });
                        }
                    }
                    else if(itemsList[i] is TransMenu) {
                        bool moveAllowed = true;
                        var menu = (TransMenu)itemsList[i];
                        // Menus move only by an absolute quantity (denominator 0) that
                        // CanBePartiallySplitted accepts. A refused menu removes from the
                        // destination every copy made so far in this call and empties created, so
                        // none of them is tagged or resized; the loop then goes on with any later
                        // items in the list.
                        if(denominator != 0 || !menu.CanBePartiallySplitted(BL, fraction)) {
	                        moveAllowed = false;
                        }
                        if(!moveAllowed) {
                            BL.MsgWarning(Trl.T("Menus can be partially splitted only if the quantity to be moved is integer,\nall the articles have the same quantity as the menu (it is a complete menu),\nand there are no additions."), 30);

                            foreach(SplitPair p in created.Values) {
                                destinationTransaction.DeleteItem(BL, p.dest);
                            }

                            created.Clear();
                        }
                        else {
                            TransMenu transMenu = (TransMenu)menu.GetACopy(BL, true, true, true, lstTransactions, false);
                            destinationTransaction.AddItem(BL, transMenu);
                            created.Add(menu.ID, new SplitPair { src = menu, dest = transMenu });
                        }
                    }
                }

                // Second pass over the copies: the source's operator, the parent ID in the custom
                // field, and dependant item IDs rewritten through lstTransactions, the same list
                // the GetACopy calls were given. Suspended sources also get a suspended copy.
                foreach(SplitPair p in created.Values) {
                    p.dest.OperatorID = p.src.OperatorID;
                    p.dest.SetCustomField(FldNamePartialSplitParentId, p.src.ID);
                    p.dest.SubstituteDependantItemIds(lstTransactions);
                    if(p.src.Suspended) {
                        p.dest.GenerateSuspendedCopy();
                    }
                }

                foreach(SplitPair p in created.Values) {
                    if(p.dest is TransArticle) {
                        TransArticle sourceArticle = (TransArticle)p.src;
                        TransArticle destArticle = (TransArticle)p.dest;
                        // Whole move when the absolute quantity reaches the article's quantity or
                        // the share reaches 1: the source article is deleted and the full-size
                        // copy stays.
                        if(denominator == 0 && fraction >= sourceArticle.GetQuantity(BL) ||
                           denominator != 0 && fraction >= 1) {
                            sourceTransaction.DeleteItem(BL, sourceArticle);
                        }
                        else {
                            // newSourceQuantity holds the quantity given to the copy: the
                            // numerator itself, or the share of the current quantity, rounded to
                            // 0.01. Example: quantity 6 with 1/4 gives 1.5; the copy becomes 1.5
                            // with a rounded price and the source 4.5, priced at its old total
                            // minus the copy's total.
                            decimal newSourceQuantity;
                            if(denominator == 0) {
                                newSourceQuantity = numerator;
                            }
                            else {
                                newSourceQuantity = sourceArticle.GetQuantity(BL) * numerator / denominator;
                            }
                            newSourceQuantity = Util.Round(newSourceQuantity, 0.01m);
                            if(newSourceQuantity > 0) {
                                SetArticleQuantityWithChildren(BL, destArticle, newSourceQuantity, true);
                                decimal childrenTotalPrice;
                                SetArticleQuantityWithChildren(BL, sourceArticle, sourceArticle.GetQuantity(BL) - newSourceQuantity, false, destArticle, out childrenTotalPrice);
                            }
                        }
                    }
                    else if(p.dest is TransMenu) {
                        // Menus keep whole units: ForceIntegerQuantity sets the copy to the moved
                        // quantity and the source to the rest, so 3 menus with 1 moved leave 2.
                        TransMenu sourceMenu = (TransMenu)p.src;
                        TransMenu destMenu = (TransMenu)p.dest;
                        if(fraction >= sourceMenu.GetQuantity(BL)) {
                            sourceTransaction.DeleteItem(BL, sourceMenu);
                        }
                        else {
                            destMenu.ForceIntegerQuantity(BL, fraction);
                            sourceMenu.ForceIntegerQuantity(BL, sourceMenu.GetQuantity(BL) - fraction);
                        }
                    }
                }

                sourceTransaction.MovePartiallyTransaction = new Transaction.MovePartiallyResult(Transaction.MovePartiallyResult.SplitType.MoveItem, Transaction.MovePartiallyResult.MoveDetail.MoveTransactionParent);
                destinationTransaction.MovePartiallyTransaction = new Transaction.MovePartiallyResult(Transaction.MovePartiallyResult.SplitType.MoveItem, Transaction.MovePartiallyResult.MoveDetail.MoveTransactionChild);

                sourceTransaction.ClearSelection(BL);
                destinationTransaction.ClearSelection(BL);
                sourceTransaction.CalculateTransTotal();
                destinationTransaction.CalculateTransTotal();
            }
        }

        /// <summary>
        /// Destination-side overload: resizes to newQuantity, lets the price follow through
        /// SetQtyPrice when roundPrice is true, and discards the children total.
        /// </summary>
        private static void SetArticleQuantityWithChildren(BLogic BL, TransArticle art, decimal newQuantity, bool roundPrice) {
            decimal childrenTotalPrice;
            SetArticleQuantityWithChildren(BL, art, newQuantity, roundPrice, null, out childrenTotalPrice);
        }

        /// <summary>
        /// Resizes an article and its non-addition children by one factor, newQuantity over the
        /// current quantity (NotCountedQty for articles that are not counted): quantity 4 set to 1
        /// gives 0.25, so a child of 8 becomes 2. With referenceArticleForPrices, each price
        /// becomes what is left after the reference took its share, child by child at the same
        /// index. Without it, prices follow only when roundPrice is true. childrenTotalPrice
        /// returns the children's totals after the change.
        /// </summary>
        private static void SetArticleQuantityWithChildren(BLogic BL, TransArticle art, decimal newQuantity, bool roundPrice, TransArticle referenceArticleForPrices, out decimal childrenTotalPrice) {
            childrenTotalPrice = 0;

            // A zero current quantity would turn the factor into a division by zero, so such an
            // article is left untouched and childrenTotalPrice stays 0.
            if(!art.GetIsCountedArticle(BL) && art.GetNotCountedQty(BL) == 0 ||
               art.GetIsCountedArticle(BL) && art.GetQuantity(BL) == 0) {
                return;
            }

            decimal newQuantityFactor;
            if(!art.GetIsCountedArticle(BL)) {
                newQuantityFactor = newQuantity / art.GetNotCountedQty(BL);
            } else {
                newQuantityFactor = newQuantity / art.GetQuantity(BL);
            }

            // Source side: the price to keep is worked out before the quantity changes, so a
            // source of 4 at 20 whose copy holds 1 for 5 keeps 15. The quantity is rounded to
            // 0.001 for articles that are not counted and to 0.01 for counted ones.
            if(referenceArticleForPrices != null) {
                decimal discount = (art.GetTotalPrice(BL) - referenceArticleForPrices.GetTotalPrice(BL));
                decimal calculate = !art.GetIsCountedArticle(BL) ? Util.Round(newQuantity, 0.001m) : Util.Round(newQuantity, 0.01m);
                SetQtyPrice(art, calculate, discount, BL);
            }
            else if(roundPrice) {
                SetQtyPrice(art, newQuantity, null, BL);
            }

            // Non-article sub-items and additions are skipped and not added to childrenTotalPrice;
            // with a reference, children that have no reference article at the same index are
            // skipped as well.
            for(int i = 0; i < art.SubItemsCount; i++) {
                TransArticle child = art[i] as TransArticle;
                if(child == null || child.Data.IsAddition) {
                    continue;
                }

                if(referenceArticleForPrices != null) {
                    if(referenceArticleForPrices.SubItemsCount <= i) {
                        continue;
                    }

                    TransArticle referenceChildForPrices = referenceArticleForPrices[i] as TransArticle;
                    if(referenceChildForPrices == null) {
                        continue;
                    }

                    decimal discount = (child.GetTotalPrice(BL) - referenceChildForPrices.GetTotalPrice(BL));
                    decimal calculate = !child.GetIsCountedArticle(BL) ? child.GetNotCountedQty(BL)*newQuantityFactor : child.GetQuantity(BL)*newQuantityFactor;
                    SetQtyPrice(child, calculate, discount, BL);
                }
                else {
                    // Without a reference and with roundPrice false, the child is not resized, yet
                    // its total still counts in childrenTotalPrice.
                    decimal newChildQuantity = !child.GetIsCountedArticle(BL) ? child.GetNotCountedQty(BL) * newQuantityFactor : child.GetQuantity(BL) * newQuantityFactor;
                    if(roundPrice) {
                        SetQtyPrice(child, newChildQuantity, null, BL);
                    }
                }

                childrenTotalPrice += child.GetTotalPrice(BL);
            }
        }

        /// <summary>
        /// Sets the quantity (NotCountedQty for articles that are not counted) and then the total
        /// price. With no price given, the target is BL.Round of the total the article reports
        /// after the quantity change. The price is written only if the article really took the
        /// requested quantity; if its setter ended elsewhere, the price is left alone and the
        /// mismatch is traced.
        /// </summary>
        private static void SetQtyPrice(TransArticle art, decimal calculatedQtyWeight, decimal? calculatedPrice, BLogic BL) {
            if(!art.GetIsCountedArticle(BL)) {
                art.SetNotCountedQty(BL, calculatedQtyWeight);
            }
            else {
                art.SetQuantity(BL, calculatedQtyWeight);
            }

            if(calculatedPrice == null) {
                calculatedPrice = BL.Round(art.GetTotalPrice(BL));
            }

            if(art.GetTotalPrice(BL) != calculatedPrice) {
                if(!art.GetIsCountedArticle(BL) && art.GetNotCountedQty(BL) == calculatedQtyWeight ||
                   art.GetIsCountedArticle(BL) && art.GetQuantity(BL) == calculatedQtyWeight) {
                    art.SetTotalPrice((decimal)calculatedPrice);
                }
                else {
                    Trace.TrcFull("Article price not changed for unmatching qty/weight:\nArticle: {0}\nQty/weight: Expected {1}, Actual {2}\nPrice:      Expected {3}, Actual {4}", art.GetDescription(BL), calculatedQtyWeight, !art.GetIsCountedArticle(BL) ? art.GetNotCountedQty(BL) : art.GetQuantity(BL), calculatedPrice, art.GetTotalPrice(BL));
                }
            }
        }

        /// <summary>
        /// Keyboard input on the split form, using SourceTransaction's buffers. Function code 1
        /// appends typed characters while the buffer is shorter than 20; code 9 turns the buffer
        /// into QuantityBuffer, clearing the buffer in any case and keeping the old quantity when
        /// the text does not parse or is zero; code 4 treats the buffer as a barcode and moves that
        /// many single units of the matching article.
        /// </summary>
        public void SplitFormProcessKey(KeyData key) {
            if(key.FunctionCode == 1) {
                if(SourceTransaction.KeyBuffer.Length < 20) {
                    SourceTransaction.KeyBuffer += key.Chars;
                }
            }
            else if(key.FunctionCode == 9) {
                if(SourceTransaction.KeyBuffer != "") {
                    decimal quantity = 0;
                    try {
                        quantity = Convert.ToDecimal(SourceTransaction.KeyBuffer);
                    }
                    catch(Exception) { } finally {
                        SourceTransaction.KeyBuffer = "";
                    }
                    if(quantity != 0) {
                        SourceTransaction.QuantityBuffer = quantity;
                    }
                }
            }
            else if(key.FunctionCode == 4) {
                string barCode = SourceTransaction.GetKeyBuffer();
                if(barCode != "") {
                    // Runs once per unit of the integer part of QuantityBuffer. Each pass searches
                    // the source again for the first article with that code and stops as soon as
                    // none is left.
                    for(int i = (int)SourceTransaction.GetQuantityBuffer(); i > 0; i--) {
                        TransArticle transArticle = null;
                        foreach(TransArticle art in SourceTransaction.GetItems(TransItem.ItemTypes.TransArticle, false)) {
                            if(art.Data.Code == barCode) {
                                transArticle = art;
                                break;
                            }
                        }

                        if(transArticle == null) {
                            break;
                        }

                        ArrayList itemsList = new ArrayList();
                        // Numerator 1 over the article's integer quantity moves exactly one unit:
                        // quantity 4 gives the share 1/4, so the copy gets 1 and the source keeps
                        // 3, while quantity 1 gives share 1 and the whole article moves. An
                        // integer quantity of 0 makes the denominator 0, so 1 is taken as an
                        // absolute quantity.
                        int fraction = (int)transArticle.GetSafeQuantity(BL);
                        if(!BL.PM.SplitMoveItemOverride(transArticle, ref itemsList)) {
                            itemsList.Add(transArticle);
                        }

                        MoveItemsPartially(SourceTransaction, DestinationTransaction, itemsList, 1, fraction, true);
                    }
                }
            }
        }

        /// <summary>
        /// Partial move through the static version, then both lists are refreshed without a
        /// direction flag.
        /// </summary>
        void MoveItemsPartially(Transaction sourceTransaction, Transaction destinationTransaction, ArrayList itemsList, int numerator, int denominator, bool refreshListBoxes) {
            MoveItemsPartially(BL, sourceTransaction, destinationTransaction, itemsList, numerator, denominator);
            if(refreshListBoxes) {
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshSplitTransactionItems, BLogic.RefreshSplitTransactionLists.Left);
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshSplitTransactionItems, BLogic.RefreshSplitTransactionLists.Right);
            }
        }

        /// <summary>
        /// Moves every selected source item whole. For each one, BL.PM.SplitMoveItemOverride may
        /// put its own items into the list; only when it returns false is the selected item itself
        /// added. The list is traced and then moved with both lists refreshed.
        /// </summary>
        public void ButtonMoveRightClick(object sender, EventArgs e) {
            CurrentActionKey = SplitKeyType.MoveItemsRight;
            try {
                ArrayList itemsList = new ArrayList();
                foreach(TransItem transItem in SourceTransaction.GetItems(typeof(TransItem), false)) {
                    if(transItem.Selected) {
                        if(!BL.PM.SplitMoveItemOverride(transItem, ref itemsList)) {
                            itemsList.Add(transItem);
                        }
                    }
                }

                string coloredDescriptions = "";
                foreach(TransItem tr in itemsList) {
                    coloredDescriptions += tr.GetQuantityDescription(BL) + "\n" + tr.GetDescription(BL) + "\n";
                }
                coloredDescriptions += "************************************************************";
                Trace.Trc("***  Split button move right clicked for the following items:  ***\n{0}", coloredDescriptions);

                MoveItems(SourceTransaction, DestinationTransaction, itemsList, true, true);
            }
            finally {
                CurrentActionKey = SplitKeyType.WaitForOperator;
            }
        }

        /// <summary>
        /// Asks for a quantity or fraction and moves that part of the selected items. The prompt
        /// defaults to 1, or to the full quantity when the only selected item is an
        /// integer-quantity article, so confirming the default moves all of it. Nothing happens
        /// when nothing is selected or FractionInput returns false; otherwise its numerator and
        /// denominator go to MoveItemsPartially.
        /// </summary>
        public void ButtonMoveRightPartiallyClick(object sender, EventArgs e) {
            CurrentActionKey = SplitKeyType.MovePartiallyRight;
            try {
                string defaultValue = "1";
                ArrayList itemsList = new ArrayList();
                foreach(TransItem transItem in SourceTransaction.GetItems(typeof(TransItem), false)) {
                    if(transItem.Selected) {
                        if(!BL.PM.SplitMoveItemOverride(transItem, ref itemsList)) {
                            itemsList.Add(transItem);
                        }
                    }
                }
                if(itemsList.Count == 0) {
                    return;
                }
                else if(itemsList.Count == 1 && itemsList[0] is TransArticle) {
                    TransArticle art = itemsList[0] as TransArticle;
                    if(art.GetIsIntegerQuantity(BL)) {
                        defaultValue = Convert.ToInt32(art.GetSafeQuantity(BL)).ToString();
                    }
                }

                string fraction;
                int num, den;
                if(BL.FractionInput(Trl.T("Insert the quantity or fraction to move"), defaultValue, out fraction, out num, out den)) {
                    string coloredDescriptions = "";
                    foreach(TransItem tr in itemsList) {
                        coloredDescriptions += tr.GetDescription(BL) + "\n";
                    }
                    coloredDescriptions += "************************************************************";
                    Trace.Trc("***  Split button move right partially clicked for a fraction of {0} and the following items:  ***\n{1}", fraction, coloredDescriptions);

                    MoveItemsPartially(SourceTransaction, DestinationTransaction, itemsList, num, den, true);
                }
            }
            finally {
                CurrentActionKey = SplitKeyType.WaitForOperator;
            }
        }

        /// <summary>
        /// Moves every item SplitItemCanBeMoved accepts, selected or not, and then all guests. The
        /// guest trace is written only when there are guests; MoveGuests itself does nothing for a
        /// source without guests.
        /// </summary>
        public void ButtonMoveRightAllClick(object sender, EventArgs e) {
            CurrentActionKey = SplitKeyType.MoveAllRight;
            try {
                ArrayList itemsList = new ArrayList();
                foreach(TransItem transItem in SourceTransaction.GetItems(typeof(TransItem), false)) {
                    if(SplitItemCanBeMoved(transItem)) {
                        if(!BL.PM.SplitMoveItemOverride(transItem, ref itemsList)) {
                            itemsList.Add(transItem);
                        }
                    }
                }

                string coloredDescriptions = "";
                foreach(TransItem tr in itemsList) {
                    coloredDescriptions += tr.GetQuantityDescription(BL) + "\n" + tr.GetDescription(BL) + "\n";
                }
                coloredDescriptions += "************************************************************";
                Trace.Trc("***  Split button move all right clicked for the following items:  ***\n{0}", coloredDescriptions);

                MoveItems(SourceTransaction, DestinationTransaction, itemsList, true, true);

                if(SourceTransaction.GuestsNum > 0) {
                    Trace.Trc("***  Split move all guests. Guests moved {0} ******", SourceTransaction.GuestsNum);
                }
                MoveGuests(SourceTransaction, DestinationTransaction, true);
            }
            finally {
                CurrentActionKey = SplitKeyType.WaitForOperator;
            }
        }

        /// <summary>
        /// Mirror of ButtonMoveRightClick: selected destination items go back to the source, and
        /// the refresh flags are reversed.
        /// </summary>
        public void ButtonMoveLeftClick(object sender, EventArgs e) {
            CurrentActionKey = SplitKeyType.MoveItemsLeft;
            try {
                ArrayList itemsList = new ArrayList();
                foreach(TransItem transItem in DestinationTransaction.GetItems(typeof(TransItem), false)) {
                    if(transItem.Selected) {
                        if(!BL.PM.SplitMoveItemOverride(transItem, ref itemsList)) {
                            itemsList.Add(transItem);
                        }
                    }
                }

                string coloredDescriptions = "";
                foreach(TransItem tr in itemsList) {
                    coloredDescriptions += tr.GetQuantityDescription(BL) + "\n" + tr.GetDescription(BL) + "\n";
                }
                coloredDescriptions += "************************************************************";
                Trace.Trc("***  Split button move left clicked for the following items:  ***\n{0}", coloredDescriptions);

                MoveItems(DestinationTransaction, SourceTransaction, itemsList, true, false);
            }
            finally {
                CurrentActionKey = SplitKeyType.WaitForOperator;
            }
        }

        /// <summary>
        /// Moves a money amount rather than chosen items. It is refused when the source total is
        /// zero or negative, a menu is not fully specified, the amount entered is zero, or the
        /// amount reaches the source total. Eligible items are articles, discounts and menus
        /// accepted by SplitItemCanBeMoved, minus deleted ones, those with a negative quantity and
        /// automatic articles. MoveAmount then spreads the amount over them.
        /// </summary>
        public void ButtonMoveAmountRightClick(object sender, EventArgs e) {
            CurrentActionKey = SplitKeyType.MoveAmountRight;
            try {
                if(SourceTransaction.Total == 0) {
                    BL.MsgWarning(Trl.T("Source transaction total is zero. Operation aborted"), Int32.MaxValue);
                    return;
                }

                if(SourceTransaction.Total < 0) {
                    BL.MsgWarning(Trl.T("Source transaction total is less than zero.\nOperation can be performed only on positive amount transactions"), Int32.MaxValue);
                    return;
                }

                if (!SourceTransaction.GetMenuFullySpecified(BL)) {
                    BL.MsgWarning(Trl.T("Source transaction contains menu not fully specified. Operation aborted"), Int32.MaxValue);
                    return;
                }

                decimal amountToMove;
                if(BL.AmountInput(Trl.T("Insert the amout to be moved"), out amountToMove)) {
                    if(amountToMove == 0) {
                        BL.MsgWarning(Trl.T("No amount specified. Operation aborted"), Int32.MaxValue);
                        return;
                    }
                    if(amountToMove >= SourceTransaction.Total) {
                        BL.MsgWarning(Trl.T("Amount bigger or equal to source transaction total. Operation aborted"), Int32.MaxValue);
                        return;
					}
                    if((int)BL.DB.SystemParameters.Country == (int)DbSystemParameters.CountryCodes.IT) {
                        decimal cover = 0;
                        // For the IT country setting, cover articles are searched only when a
                        // cover article ID is configured; their totals, like the service amount
                        // below, are kept out of what may move.
                        if(BL.DB.Shop.CoverArticleID > 0) {
                            // Search for covers
                            for(int IndexB = SourceTransaction.SubItemsCount - 1; IndexB >= 0; IndexB--) {
                                if(SourceTransaction[IndexB] is TransArticle && (SourceTransaction[IndexB] as TransArticle).IsCoverArticle) {
                                    cover += (SourceTransaction[IndexB] as TransArticle).GetTotalPrice(BL);
                                }
                            }
                        }
                        decimal serviceAmount = 0;
                        if(BL.DB.Shop.ServiceType == DbShop.ServiceTypes.ServiceAmount || BL.DB.Shop.ServiceType == DbShop.ServiceTypes.ServiceAmountEditable) {
                            // Each service supplement is recalculated before its ServiceAmount is
                            // read, so the cap uses up-to-date amounts.
                            foreach(TransServiceSupplement serviceSupplement in SourceTransaction.GetItems(TransItem.ItemTypes.TransServiceSupplement, false)) {
                                serviceSupplement.RecalculateAmount(BL);
                                serviceAmount += serviceSupplement.ServiceAmount;
                            }
                        }
                        // Example: a total of 50 with covers of 4 and a service amount of 5 allows
                        // at most 41; asking for 45 is refused with a message that names both
                        // reasons.
                        decimal maximumMovableForAmount = SourceTransaction.Total - cover - serviceAmount;
                        if(amountToMove > maximumMovableForAmount) {
                            string messageText = Trl.T("The maximum amount that can be moved is {0} because\n", maximumMovableForAmount);
                            if(cover > 0) {
                                messageText += Trl.T("the cover article cannot be moved\n");
                            }
                            if(serviceAmount > 0) {
                                messageText += Trl.T("the service amount will be recalculated after\n");
                            }
                            messageText += Trl.T("Operation aborted.");
                            BL.MsgWarning(messageText, Int32.MaxValue);
                            return;
                        }
                    }
                }

                ArrayList itemsList = new ArrayList();
                foreach(TransItem transItem in SourceTransaction.GetItems(typeof(TransItem), false)) {
                    if(transItem.ItemType == TransItem.ItemTypes.TransArticle || transItem.ItemType == TransItem.ItemTypes.TransDiscount || transItem.ItemType == TransItem.ItemTypes.TransMenu) {
                        if(transItem.ItemType == TransItem.ItemTypes.TransArticle) {
                            TransArticle art = transItem as TransArticle;
                            if(art.Deleted || !art.GetIsCountedArticle(BL) && art.GetNotCountedQty(BL) < 0 || art.GetIsCountedArticle(BL) && art.GetQuantity(BL) < 0) {
                                continue;
                            }
                            if(art.Entered == TransItem.EnterMode.Automatic) {
                                continue;
                            }
                        }
                        else if(transItem.ItemType == TransItem.ItemTypes.TransMenu) {
                            TransMenu menu = transItem as TransMenu;
                            if(menu.Deleted || menu.GetQuantity(BL) < 0) {
                                continue;
                            }
                        }

                        if(SplitItemCanBeMoved(transItem)) {
                            if(!BL.PM.SplitMoveItemOverride(transItem, ref itemsList)) {
                                itemsList.Add(transItem);
                            }
                        }
                    }
                }

                string coloredDescriptions = "";
                foreach(TransItem tr in itemsList) {
                    coloredDescriptions += tr.GetDescription(BL) + "\n";
                }
                coloredDescriptions += "************************************************************";
                Trace.Trc("***  Button move amount right clicked for the following items for a total destination amount of {0}:  ***\n{1}", amountToMove, coloredDescriptions);

                MoveAmount(BL, SourceTransaction, DestinationTransaction, itemsList, amountToMove);
            }
            finally {
                CurrentActionKey = SplitKeyType.WaitForOperator;
            }
        }

        /// <summary>
        /// Spreads amountToMove over the items with a running proportion: each item gets its share
        /// of what is still to move over what is still unassigned, then both figures drop, so
        /// rounding left by earlier items is made up by later ones. Example without children or
        /// discounts: items of 20 (quantity 4) and 30, base 50, moving 20. The first gives 1.6
        /// units and 8; then 12 of 30 remain, so the second gives 12. A final pass settles any
        /// leftover difference.
        /// </summary>
        void MoveAmount(BLogic BL, Transaction sourceTransaction, Transaction destTransaction, ArrayList itemsList, decimal amountToMove) {
            if(amountToMove == 0) {
                return;
            }

            decimal initialAmount = amountToMove;
            decimal initialDestTransactionTotal = destTransaction.Total;
            // Base of the proportions: discounted totals with sub-items of articles neither
            // offered nor discarded, plus menu totals and discount totals.
            decimal absoluteTotal = 0;
            foreach(TransItem item in itemsList) {
                if(item.ItemType == TransItem.ItemTypes.TransArticle) {
                    TransArticle art = (TransArticle)item;
                    if(!art.Offered && !art.Discarded) {
                        absoluteTotal += art.GetTotalDiscountedPriceWithSubitems(BL);
                    }
                }
                else if(item.ItemType == TransItem.ItemTypes.TransMenu) {
                    absoluteTotal += ((TransMenu)item).GetTotalPrice(BL);
                }
                else if(item.ItemType == TransItem.ItemTypes.TransDiscount) {
                    absoluteTotal += ((TransDiscount)item).TotalDiscount;
                }
            }

            // Every eligible item is copied at full size into the destination before any resizing;
            // discounts are copied too, unlike in MoveItemsPartially.
            var created = new Dictionary<long, SplitPair>();
            var lstTransactions = new SortedList<long, long>();
            for(int i = 0; i < itemsList.Count; i++) {
                if(itemsList[i] is TransArticle) {
                    TransArticle article = (TransArticle)itemsList[i];
                    article.PartiallySplitted = true;
                    TransArticle transArticle = (TransArticle)article.GetACopy(BL, true, true, true, lstTransactions, false);
                    created.Add(article.ID, new SplitPair { src = article, dest = transArticle });
                    destTransaction.AddItem(BL, transArticle);
                }
                else if(itemsList[i] is TransMenu) {
                    TransMenu menu = (TransMenu)itemsList[i];
                    TransMenu transMenu = (TransMenu)menu.GetACopy(BL, true, true, true, lstTransactions, false);
                    created.Add(menu.ID, new SplitPair { src = menu, dest = transMenu });
                    destTransaction.AddItem(BL, transMenu);
                }
                else if(itemsList[i] is TransDiscount) {
                    TransDiscount discount = (TransDiscount)itemsList[i];
                    TransDiscount transDiscount = (TransDiscount)discount.GetACopy(BL, true, true, true, lstTransactions, false);
                    created.Add(discount.ID, new SplitPair { src = discount, dest = transDiscount });
                    destTransaction.AddItem(BL, transDiscount);
                }
            }

            foreach(SplitPair p in created.Values) {
                p.dest.OperatorID = p.src.OperatorID;
                p.dest.SetCustomField(FldNamePartialSplitParentId, p.src.ID);
                p.dest.SubstituteDependantItemIds(lstTransactions);

                // Only sources of exactly type TransArticle get a suspended copy here; menus,
                // discounts and subclasses of TransArticle fail the exact type test.
                if(typeof(TransArticle) == p.src.GetType() && p.src.Suspended) {
                    p.dest.GenerateSuspendedCopy();
                }
            }

            // fixedPartialQuantity remembers the last article quantity computed from the
            // proportion and is reused for articles met after absoluteTotal has dropped to 0.
            decimal fixedPartialQuantity = 0;
            foreach(SplitPair p in created.Values) {
                try {
                    if(p.src is TransArticle) {
                        TransArticle sourceArticle = (TransArticle)p.src;
                        TransArticle destArticle = (TransArticle)p.dest;

                        decimal artPartialQuantity = 0;
                        if(absoluteTotal != 0) {
                            if(!sourceArticle.GetIsCountedArticle(BL)) {
                                artPartialQuantity = sourceArticle.GetNotCountedQty(BL) * amountToMove / absoluteTotal;
                                artPartialQuantity = Util.Round(artPartialQuantity, 0.001m);
                            }
                            else if(sourceArticle.GetIsCountedArticle(BL)) {
                                artPartialQuantity = sourceArticle.GetQuantity(BL) * amountToMove / absoluteTotal;
                                artPartialQuantity = Util.Round(artPartialQuantity, 0.01m);
                            }
                            fixedPartialQuantity = artPartialQuantity;
                        }
                        else {
                            artPartialQuantity = fixedPartialQuantity;
                        }

                        // A share that rounds to 0 removes the copy and leaves the source article
                        // as it was.
                        if(artPartialQuantity == 0) {
                            destTransaction.DeleteItem(BL, destArticle);
                        }
                        else {
                            decimal artPartialAmount = absoluteTotal != 0 ? (sourceArticle.GetTotalPrice(BL) * amountToMove / absoluteTotal) : 0;
                            artPartialAmount = BL.Round(artPartialAmount);

                            decimal artSrcAbsoluteAmountWithChildren = 0;
                            // Offered or discarded articles move quantity but no money: their
                            // partial amount is forced to 0 and they do not reduce absoluteTotal.
                            if(!(sourceArticle.Offered || sourceArticle.Discarded)) {
                                artSrcAbsoluteAmountWithChildren = sourceArticle.GetTotalPriceWithSubitems(BL);
                            }
                            else {
                                artPartialAmount = 0;
                            }

                            decimal destChildrenTotalPrice = 0, srcChildrenTotalPriceAfterMove = 0;
                            // The copy is resized first and then its total is forced to
                            // artPartialAmount; the source is resized afterwards against the copy,
                            // so source and copy together keep the source's old total.
                            SetArticleQuantityWithChildren(BL, destArticle, artPartialQuantity, true, null, out destChildrenTotalPrice);
                            // Forcing the raw total price received because of rounding issues on SetArticleQuantityWithChildren
                            if(destArticle.GetTotalPrice(BL) != artPartialAmount) {
                                destArticle.SetTotalPrice(artPartialAmount);
                            }
                            if(!sourceArticle.GetIsCountedArticle(BL)) {
                                SetArticleQuantityWithChildren(BL, sourceArticle, sourceArticle.GetNotCountedQty(BL) - artPartialQuantity, false, destArticle, out srcChildrenTotalPriceAfterMove);
                            }
                            else {
                                SetArticleQuantityWithChildren(BL, sourceArticle, sourceArticle.GetQuantity(BL) - artPartialQuantity, false, destArticle, out srcChildrenTotalPriceAfterMove);
                            }

                            // The amount still to move drops by the copy's price plus its
                            // children's, while the base drops by the source's total with
                            // sub-items as measured before the resize.
                            amountToMove -= Math.Abs(artPartialAmount + destChildrenTotalPrice);
                            absoluteTotal -= Math.Abs(artSrcAbsoluteAmountWithChildren);
                        }
                    }
                    else if(p.src is TransMenu) {
                        // Menus follow the same proportion: 2 menus for 30, with 6 left to move
                        // over a base of 30, move 0.4 of a menu for 6. A menu with a price type
                        // other than ArticlesSum or NoExtrasSum is switched to ArticlesSum at a
                        // unit price of total over quantity, on both sides. The source keeps its
                        // old total minus the copy's and its quantity minus the moved part,
                        // rounded to 0.01.
                        TransMenu fullMenu = (TransMenu)p.src;
                        TransMenu partialMenu = (TransMenu)p.dest;
                        TransMenu modifyPartialMenu = (TransMenu)fullMenu.GetACopy(BL, true, false, true);
                        
                        decimal menuPartialQuantity = fullMenu.GetQuantity(BL) * amountToMove / absoluteTotal;
                        menuPartialQuantity = Util.Round(menuPartialQuantity, 0.01m);

                        if(menuPartialQuantity == 0) {
                            destTransaction.DeleteItem(BL, partialMenu);
                        }
                        else {
                            decimal menuPartialAmount = fullMenu.GetTotalPrice(BL) * amountToMove / absoluteTotal;
                            menuPartialAmount = BL.Round(menuPartialAmount);

                            decimal menuAbsoluteAmount = fullMenu.GetTotalPrice(BL);

                            if(partialMenu.Data.PriceType != DbMenu.Prices.ArticlesSum && partialMenu.Data.PriceType != DbMenu.Prices.NoExtrasSum) {
                                partialMenu.Data.PriceType = DbMenu.Prices.ArticlesSum;
                                partialMenu.SetMenuPrice(menuAbsoluteAmount / fullMenu.GetQuantity(BL));
                                partialMenu.SetArticlesPrice(BL);
                            }
                            partialMenu.ForceQuantity(BL, menuPartialQuantity);
                            partialMenu.SetTotalPrice(menuPartialAmount);
                            partialMenu.SetArticlesPrice(BL);
                            if(fullMenu.Data.PriceType != DbMenu.Prices.ArticlesSum && fullMenu.Data.PriceType != DbMenu.Prices.NoExtrasSum) {
                                fullMenu.Data.PriceType = DbMenu.Prices.ArticlesSum;
                                fullMenu.SetMenuPrice(menuAbsoluteAmount/ fullMenu.GetQuantity(BL));
                                fullMenu.SetArticlesPrice(BL);
                            }

                            decimal fullMenuNewQuantity = fullMenu.GetQuantity(BL) - menuPartialQuantity;

							if(modifyPartialMenu.Data.PriceType != DbMenu.Prices.UnitaryPrice) {
                                fullMenu.SetTotalPrice(fullMenu.GetTotalPrice(BL) - partialMenu.GetTotalPrice(BL));
                            }
                            else {
                                fullMenu.SetTotalPrice(fullMenu.GetTotalPrice(BL) - partialMenu.GetTotalPrice(BL));
                            }

                            fullMenu.ForceQuantity(BL, Util.Round(fullMenuNewQuantity, 0.01m));
                            fullMenu.SetArticlesPrice(BL);

                            amountToMove -= Math.Abs(menuPartialAmount);
                            absoluteTotal -= Math.Abs(menuAbsoluteAmount);
                        }
                    }
                    else if(p.src is TransDiscount) {
                        // Only amount and percent discounts are rescaled. A source that is not yet
                        // a variable amount discount becomes one, with ManualDiscount set to its
                        // current total as a positive figure. The copy then takes its proportional
                        // share as a variable amount discount, and the source gives up the same
                        // figure in UnitDiscount and ManualDiscount. With absoluteTotal already at
                        // 0 the copy is removed instead.
                        TransDiscount fullDiscount = (TransDiscount)p.src;
                        TransDiscount partialDiscount = (TransDiscount)p.dest;

                        if(fullDiscount.Data.Type == DbDiscount.DiscountType.AmountDiscount ||
                           fullDiscount.Data.Type == DbDiscount.DiscountType.PercentDiscount) {

                            decimal discountAbsoluteAmount = fullDiscount.TotalDiscount;

                            if(absoluteTotal == 0) {
                                destTransaction.DeleteItem(BL, partialDiscount);
                            }
                            else {
                                decimal discountPartialAmount = discountAbsoluteAmount * amountToMove / absoluteTotal;
                                discountPartialAmount = BL.Round(discountPartialAmount);

                                if(!fullDiscount.Data.IsVariable || fullDiscount.Data.Type == DbDiscount.DiscountType.PercentDiscount) {
                                    fullDiscount.Data.IsVariable = true;
                                    fullDiscount.Data.Type = DbDiscount.DiscountType.AmountDiscount;
                                    fullDiscount.ManualDiscount = Math.Abs(fullDiscount.TotalDiscount);
                                }

                                partialDiscount.Data.IsVariable = true;
                                partialDiscount.Data.Type = DbDiscount.DiscountType.AmountDiscount;
                                partialDiscount.UnitDiscount = discountPartialAmount;
                                fullDiscount.UnitDiscount -= partialDiscount.UnitDiscount;

                                partialDiscount.ManualDiscount = Math.Abs(discountPartialAmount);
                                fullDiscount.ManualDiscount -= partialDiscount.ManualDiscount;

                                absoluteTotal -= Math.Abs(discountAbsoluteAmount);
                                // As in the article and menu branches, the amount goes down by
                                // the moved share and the base by the whole discount.
                                amountToMove -= Math.Abs(discountPartialAmount);
                            }
                        }
                    }
                }
                catch (Exception e) {
                    // Any failure stops the whole move at once with an error message; items
                    // handled before keep their new sizes, and totals are not recalculated and
                    // lists not refreshed here.
                    BL.MsgError(Trl.T("Error while moving amount for item: {0}. Operation aborted", p.src.GetDescription(BL)));
                    Trace.LogException(e, string.Format("Error while moving amount for item {0}", p.src.GetDescription(BL)));
                    return;
                }
            }

            // When no item reduced amountToMove, nothing counts as moved and the method ends with
            // a message before the parent and child tags are set.
            if(amountToMove == initialAmount) {
                BL.MsgError(Trl.T("Unable to move amount as the resulting quantites were too small to be moved"));
                return;
            }

            sourceTransaction.MovePartiallyTransaction = new Transaction.MovePartiallyResult(Transaction.MovePartiallyResult.SplitType.MoveAmount, Transaction.MovePartiallyResult.MoveDetail.MoveTransactionParent);
            destTransaction.MovePartiallyTransaction = new Transaction.MovePartiallyResult(Transaction.MovePartiallyResult.SplitType.MoveAmount, Transaction.MovePartiallyResult.MoveDetail.MoveTransactionChild);

            sourceTransaction.CalculateTransTotal();
            destTransaction.CalculateTransTotal();

            // Rounding can leave the destination off its target, the initial destination total
            // plus the requested amount. The difference goes between the last matching pair in
            // iteration order: a non-offered, non-discarded article whose source and copy both
            // have a discounted total at least that large. Example: target 40 with the destination
            // at 39.99 gives remain 0.01, taken off the source article's price and added to its
            // copy's.
            if(destTransaction.Total != initialAmount + initialDestTransactionTotal) {
                decimal remain = initialAmount + initialDestTransactionTotal - destTransaction.Total;
                SplitPair anyValidPair = new SplitPair { src = null, dest = null };
                foreach(SplitPair sp in created.Values) {
                    if(sp.src.ItemType == TransItem.ItemTypes.TransArticle && !((TransArticle)sp.src).Offered && !((TransArticle)sp.src).Discarded) {
                        if(Math.Abs(((TransArticle)sp.src).GetTotalDiscountedPriceWithSubitems(BL)) >= Math.Abs(remain) && Math.Abs(((TransArticle)sp.dest).GetTotalDiscountedPriceWithSubitems(BL)) >= Math.Abs(remain)) {
                            anyValidPair = sp;
                        }
                    }
                }

                if(anyValidPair.src != null && anyValidPair.dest != null) {
                    ((TransArticle)anyValidPair.src).SetTotalPrice(((TransArticle)anyValidPair.src).GetTotalPrice(BL) - remain);
                    ((TransArticle)anyValidPair.dest).SetTotalPrice(((TransArticle)anyValidPair.dest).GetTotalPrice(BL) + remain);

                    sourceTransaction.CalculateTransTotal();
                    destTransaction.CalculateTransTotal();
                }
                else {
                    Trace.Trc("*** Split move amount: a remaining amount of {0} was not moved as no fitting pair was found", remain);
                }
            }

            BL.CoordinEvent(BLogic.BLogicEvents.RefreshSplitTransactionItems, BLogic.RefreshSplitTransactionLists.Left);
            BL.CoordinEvent(BLogic.BLogicEvents.RefreshSplitTransactionItems, BLogic.RefreshSplitTransactionLists.Right);
        }

        /// <summary>
        /// Moves guests between two transactions and does nothing when the source has none. With
        /// moveAll every guest moves; otherwise a keypad asks for the number, defaulting to all,
        /// and a number above the source's count is refused with an error. If the keypad returns
        /// false, guestsNum stays 0 and the lists are still refreshed with nothing moved. A
        /// negative count on the target is treated as 0 before adding.
        /// </summary>
        private void MoveGuests(Transaction fromTransaction, Transaction toTransaction, bool moveAll) {
            if(fromTransaction.GuestsNum > 0) {
                int guestsNum = 0;
                if(!moveAll) {
                    KeypadParameters paramsNum = new KeypadParameters(Trl.T("Enter number of\nguests to be moved"), 4);
                    paramsNum.DefaultValue = fromTransaction.GuestsNum.ToString();
                    KeypadResult numResult;
                    if(BL.NumericKeypad(paramsNum, out numResult)) {
                        guestsNum = numResult.IntValue;
                        if(guestsNum > fromTransaction.GuestsNum) {
                            BL.MsgError(Trl.T("Guest number too high\nMaximum allowed is {0}", fromTransaction.GuestsNum));
                            return;
                        }
                        Trace.Trc("Guests moved {0}", guestsNum);
                    }
                }
                else {
                    guestsNum = fromTransaction.GuestsNum;
                }

                fromTransaction.GuestsNum -= guestsNum;
                if(toTransaction.GuestsNum < 0) {
                    toTransaction.GuestsNum = 0;
                }
                toTransaction.GuestsNum += guestsNum;

                // Totals are recalculated here only when a cover article ID is configured.
                if(BL.DB.Shop.CoverArticleID != 0) {
                    fromTransaction.CalculateTransTotal();
                    toTransaction.CalculateTransTotal();
                }

                BL.CoordinEvent(BLogic.BLogicEvents.RefreshSplitTransactionItems, BLogic.RefreshSplitTransactionLists.Left);
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshSplitTransactionItems, BLogic.RefreshSplitTransactionLists.Right);
            }
        }

        /// <summary>
        /// Moves guests from source to destination, asking how many.
        /// </summary>
        public void ButtonMoveGuestsRightClick(object sender, EventArgs e) {
            if(SourceTransaction.GuestsNum > 0) {
                Trace.Trc("***  Split move guests right clicked  ******");
            }
            CurrentActionKey = SplitKeyType.MoveGuestsRight;
            try {
                MoveGuests(SourceTransaction, DestinationTransaction, false);
            }
            finally {
                CurrentActionKey = SplitKeyType.WaitForOperator;
            }
        }

        /// <summary>
        /// Same as ButtonMoveGuestsRightClick with the two transactions swapped; the trace still
        /// checks the source's guest count.
        /// </summary>
        public void ButtonMoveGuestsLeftClick(object sender, EventArgs e) {
            if(SourceTransaction.GuestsNum > 0) {
                Trace.Trc("***  Split move guests left clicked  ******");
            }
            CurrentActionKey = SplitKeyType.MoveGuestsRight;
            try {
                MoveGuests(DestinationTransaction, SourceTransaction, false);
            }
            finally {
                CurrentActionKey = SplitKeyType.WaitForOperator;
            }
        }

        /// <summary>
        /// Returns the items ButtonMoveRightAllClick would move from the given transaction, with
        /// the same SplitMoveItemOverride substitutions; discounts are still checked against
        /// DestinationTransaction.
        /// </summary>
        public ArrayList GetAllTransactionItems(Transaction trans) {
            ArrayList res = new ArrayList();
            foreach(TransItem transItem in trans.GetItems(typeof(TransItem), false)) {
                if(SplitItemCanBeMoved(transItem)) {
                    if(!BL.PM.SplitMoveItemOverride(transItem, ref res)) {
                        res.Add(transItem);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Moves items between two table bills through the split form. The BeforeMergeTransaction
        /// hook may take over completely (done) or replace SourceTransaction. Otherwise both sides
        /// are snapshotted and the form opens; on confirmation data from an emptied source passes
        /// to the destination, production centres print if enabled, and both tables are suspended
        /// again or cleared. Returns true only when the form was confirmed and the hook left the
        /// work here.
        /// </summary>
        public bool MoveTableBill() {
            bool done = false;
            BL.PM.BeforeMergeTransaction(ref SourceTransaction, DestinationTransaction, true, ref done);

            if(!done) {
                // Snapshot copies and item lists are taken before the form opens, so afterwards
                // the code can tell which items left each transaction.
                var sourceTransitemsCopy = (Transaction)SourceTransaction.GetACopy(BL, false);
                var toCopySourceTransList = new List<TransItem>();
                foreach (TransItem tr in SourceTransaction.GetItems(typeof(TransItem), false)) {
                    toCopySourceTransList.Add(tr);
                }

                var destTransitemsCopy = (Transaction)DestinationTransaction.GetACopy(BL, false);
                var toCopyDestTransList = new List<TransItem>();
                foreach(TransItem tr in DestinationTransaction.GetItems(typeof(TransItem), false)) {
                    toCopyDestTransList.Add(tr);
                }

                if(BL.OpenSplitForm.Invoke()) {
                    // Only when the source kept no sale items does it hand over its preprint
                    // count, preprint, reprint and expense note signatures, print image, total
                    // signature and age-check data to the destination.
                    if(!SourceTransaction.HasSaleItemsDefined) {
                        DestinationTransaction.SetPreprintCount(BL, DestinationTransaction.PreprintCount + SourceTransaction.PreprintCount);

                        if(SourceTransaction.PrePrintSignatures != null) {
                            if(DestinationTransaction.PrePrintSignatures == null) {
                                DestinationTransaction.PrePrintSignatures = new List<PrePrintData>();
                            }
                            DestinationTransaction.PrePrintSignatures.AddRange(SourceTransaction.PrePrintSignatures);
                        }

                        if(SourceTransaction.RePrintSignatures != null) {
                            if(DestinationTransaction.RePrintSignatures == null) {
                                DestinationTransaction.RePrintSignatures = new List<RePrintData>();
                            }
                            DestinationTransaction.RePrintSignatures.AddRange(SourceTransaction.RePrintSignatures);
                        }

                        if (SourceTransaction.ExpNoteSignatures != null) {
                            if (DestinationTransaction.ExpNoteSignatures == null) {
                                DestinationTransaction.ExpNoteSignatures = new List<ExpNoteData>();
                            }
                            DestinationTransaction.ExpNoteSignatures.AddRange(SourceTransaction.ExpNoteSignatures);
                        }


                        if(SourceTransaction.PrintImage != null) {
                            DestinationTransaction.PrintImage = SourceTransaction.PrintImage;
                        }

                        DestinationTransaction.TotalSignature = SourceTransaction.TotalSignature;
                        DestinationTransaction.TotalSignedString = SourceTransaction.TotalSignedString;

                        DestinationTransaction.CurrentCustomerAge = SourceTransaction.CurrentCustomerAge;
                        DestinationTransaction.MaxCheckAgeResult = SourceTransaction.MaxCheckAgeResult;
                    }

                    if(BL.DB.EnableTableMovementProductionCenterPrint) {
                        DestinationTransaction.OriginTable = SourceTransaction.Table;
                        SourceTransaction.DestinationTable = DestinationTransaction.Table;

                        // Each snapshot copy records the table it came from and the table its
                        // items went to, so its production centre print can show the move.
                        sourceTransitemsCopy.DestinationTable = DestinationTransaction.Table;
                        sourceTransitemsCopy.OriginTable = SourceTransaction.Table;

                        // Remove non modified items from transactions destined to be moved
                        foreach(TransItem tr in SourceTransaction.GetItems(typeof(TransItem), false)) {
                            // Items still in their transaction are dropped from the pre-form list,
                            // tables excepted, so each list keeps only the items that left; they
                            // are then added to the matching snapshot copy.
                            if(!(tr is TransTable) && toCopySourceTransList.Contains(tr)) {
                                toCopySourceTransList.Remove(tr);
                            }
                        }

                        destTransitemsCopy.DestinationTable = SourceTransaction.Table;
                        destTransitemsCopy.OriginTable = DestinationTransaction.Table;

                        foreach(TransItem tr in DestinationTransaction.GetItems(typeof(TransItem), false)) {
                                if(!(tr is TransTable) && toCopyDestTransList.Contains(tr)) {
                                toCopyDestTransList.Remove(tr);
                            }
                        }

                        foreach(TransItem item in toCopySourceTransList) {
                            sourceTransitemsCopy.AddItem(BL, item);
                        }
                        foreach(TransItem item in toCopyDestTransList) {
                            destTransitemsCopy.AddItem(BL, item);
                        }

                        // Every Analyzed article in the two live transactions and the two snapshot
                        // copies is reset to NeverAnalyzed before the four production centre runs.
                        foreach(TransItem art in SourceTransaction.GetItems(TransItem.ItemTypes.TransArticle, true)) {
                            if(((TransArticle)art).PrintedStatus == TransArticle.PrintedStatuses.Analyzed) {
                                ((TransArticle)art).SetPrintedStatus(BL, TransArticle.PrintedStatuses.NeverAnalyzed);
                            }
                        }

                        foreach(TransItem art in DestinationTransaction.GetItems(TransItem.ItemTypes.TransArticle, true)) {
                            if(((TransArticle)art).PrintedStatus == TransArticle.PrintedStatuses.Analyzed) {
                                ((TransArticle)art).SetPrintedStatus(BL, TransArticle.PrintedStatuses.NeverAnalyzed);
                            }
                        }

                        foreach(TransItem art in sourceTransitemsCopy.GetItems(TransItem.ItemTypes.TransArticle, true)) {
                            if(((TransArticle)art).PrintedStatus == TransArticle.PrintedStatuses.Analyzed) {
                                ((TransArticle)art).SetPrintedStatus(BL, TransArticle.PrintedStatuses.NeverAnalyzed);
                            }
                        }

                        foreach(TransItem art in destTransitemsCopy.GetItems(TransItem.ItemTypes.TransArticle, true)) {
                            if(((TransArticle)art).PrintedStatus == TransArticle.PrintedStatuses.Analyzed) {
                                ((TransArticle)art).SetPrintedStatus(BL, TransArticle.PrintedStatuses.NeverAnalyzed);
                            }
                        }

                        // Four prints in this order: the source as it is now, the items that left
                        // the source, the items that left the destination, and the destination as
                        // it is now.
                        ProductionCentersManager srcTransSourceCenters = new ProductionCentersManager(BL, SourceTransaction);
                        srcTransSourceCenters.Print();
                        ProductionCentersManager srcTransDestCenters = new ProductionCentersManager(BL, sourceTransitemsCopy);
                        srcTransDestCenters.Print();

                        ProductionCentersManager destTransSourceCenters = new ProductionCentersManager(BL, destTransitemsCopy);
                        destTransSourceCenters.Print();
                        ProductionCentersManager destTransDestCenters = new ProductionCentersManager(BL, DestinationTransaction);
                        destTransDestCenters.Print();
                    }

                    BL.PM.AfterMoveTableBill(SourceTransaction, DestinationTransaction);

                    // Each table is suspended again, with a retry count of 3, while it still has
                    // sale items, and cleared from suspensions once empty; destination first, then
                    // source.
                    if(DestinationTransaction.HasSaleItemsDefined) {
                        BL.DB.Suspensions.SuspendTableRetry(DestinationTransaction, true, 3);
                    }
                    else {
                        BL.DB.Suspensions.ClearSuspendTable(DestinationTransaction.Table.Data, false, "");
                    }

                    if(SourceTransaction.HasSaleItemsDefined) {
                        BL.DB.Suspensions.SuspendTableRetry(SourceTransaction, true, 3);
                    }
                    else {
                        BL.DB.Suspensions.ClearSuspendTable(SourceTransaction.Table.Data, false, "");
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves a table held twice: the form chooses which copy to keep, and when it returns
        /// false the two are swapped so DestinationTransaction is always the one kept. The kept
        /// bill takes the other's preprint count, preprint and reprint signatures, age-check data
        /// and copies of its course callers. Both tables are unlocked, and the discarded one is
        /// stamped with this till's ID and cleared from suspensions. Returns the kept transaction.
        /// </summary>
        public Transaction ChooseCorrectTable() {
            if(!BL.OpenChooseCorrectTableItemsForm.Invoke()) {
                Transaction transactionTemp = DestinationTransaction;
                DestinationTransaction = SourceTransaction;
                SourceTransaction = transactionTemp;
            }

            DestinationTransaction.SetPreprintCount(BL, DestinationTransaction.PreprintCount + SourceTransaction.PreprintCount);

            if(SourceTransaction.PrePrintSignatures != null) {
                if(DestinationTransaction.PrePrintSignatures == null) {
                    DestinationTransaction.PrePrintSignatures = new List<PrePrintData>();
                }
                DestinationTransaction.PrePrintSignatures.AddRange(SourceTransaction.PrePrintSignatures);
            }

            if(SourceTransaction.RePrintSignatures != null) {
                if(DestinationTransaction.RePrintSignatures == null) {
                    DestinationTransaction.RePrintSignatures = new List<RePrintData>();
                }
                DestinationTransaction.RePrintSignatures.AddRange(SourceTransaction.RePrintSignatures);
            }

			DestinationTransaction.CurrentCustomerAge = SourceTransaction.CurrentCustomerAge;
            DestinationTransaction.MaxCheckAgeResult = SourceTransaction.MaxCheckAgeResult;

			foreach(TransCourseCaller courseCaller in SourceTransaction.GetItems<TransCourseCaller>()) {
                DestinationTransaction.AddItemNoCheck(BL, courseCaller.GetACopy(BL, false, true));
            }

            Trace.Trc("The operator chose the table with GUID {0}.", DestinationTransaction.Table.Data.GUID);
            Trace.Trc("Crear the table with GUID {0} because is a duplicate", SourceTransaction.Table.Data.GUID);

            BL.DB.Suspensions.UnlockSuspendedTable(DestinationTransaction.Table, true);
            BL.DB.Suspensions.UnlockSuspendedTable(SourceTransaction.Table, true);

            BL.DB.Suspensions.LastTableUnlockedGUID = "";
            SourceTransaction.Table.Data.LastOperationTillID = BL.DB.Till.ID;
            BL.DB.Suspensions.ClearSuspendTable(SourceTransaction.Table.Data, false, "");

            return DestinationTransaction;
        }

        /// <summary>
        /// Starts a split of BL.CurrentTransaction: SourceTransaction is a copy of it and
        /// DestinationTransaction a new empty transaction with the source's price level, course
        /// settings and bookkeeping date. BeforeSplitTransaction and AfterSplitTransaction hooks
        /// frame the form, and the after hook runs even on the early return. On success the
        /// destination becomes the current transaction and the source copy is kept as
        /// ArticlesSplitTransaction.
        /// </summary>
        public bool SplitCurrentTransaction() {
            SourceTransaction = (Transaction)BL.CurrentTransaction.GetACopy(BL, true, false, true);
            SourceTransaction.BL = BL;

            DestinationTransaction = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL);
            DestinationTransaction.Pricelevel = SourceTransaction.Pricelevel;
            DestinationTransaction.DinamicCourseEnabled = SourceTransaction.DinamicCourseEnabled;
            DestinationTransaction.CurrentCourse = SourceTransaction.CurrentCourse;
            DestinationTransaction.BookkeepingDate = SourceTransaction.BookkeepingDate;

			// VAT recalculation settings are copied only when RecalcOriginalVATIndex is non-zero.
			if (SourceTransaction.RecalcOriginalVATIndex != 0) {
				DestinationTransaction.RecalcOriginalVATIndex = SourceTransaction.RecalcOriginalVATIndex;
                DestinationTransaction.ForcedVATID = SourceTransaction.ForcedVATID;
			}

            // The destination gets its own copy of the table, with GUID set to null and GuestsNum
            // 0; guests arrive later only through the guest buttons.
            if(SourceTransaction.Table != null) {
                DestinationTransaction.AddItem(BL, SourceTransaction.Table.GetACopy(BL, true, true, true));
                DestinationTransaction.Table.Data.GUID = null;
                DestinationTransaction.GuestsNum = 0;
            }

            // Course callers are copied so the destination knows the same called courses as the
            // source.
            foreach(TransCourseCaller courseCaller in SourceTransaction.GetItems<TransCourseCaller>()) {
                DestinationTransaction.AddItemNoCheck(BL, courseCaller.GetACopy(BL, false, true));
            }

            SourceTransaction.ResetPromotions();
            DestinationTransaction.ResetPromotions();

            var splitAborted = false;
            BL.PM.BeforeSplitTransaction(new List<Transaction> { SourceTransaction, DestinationTransaction }, ref splitAborted);
            try{
                // Either the hook or the form can abort. A confirmed form with nothing moved to
                // the destination returns false and leaves BL.CurrentTransaction unchanged.
                splitAborted = splitAborted | !BL.OpenSplitForm.Invoke();

                if(!splitAborted && !DestinationTransaction.HasSaleItemsDefined) {
                    return false;
                }
            }finally{
                BL.PM.AfterSplitTransaction(new List<Transaction> { SourceTransaction, DestinationTransaction }, ref splitAborted);
            }

            // An abort sets AbortMacro and leaves the current transaction alone; success swaps the
            // destination in.
            if(splitAborted) {
                BL.AbortMacro = true;
            }
            else {
                ArticlesSplitTransaction = SourceTransaction;
                BL.CurrentTransaction = DestinationTransaction;
            }

            return !splitAborted;
        }

        /// <summary>
        /// Prepares a meal split. The destination is a new transaction with the given one's date
        /// and settings; the source is a copy with its payments and course callers deleted and
        /// totals recalculated. Returns true, with mealsNumber set, only when the form is
        /// confirmed, the destination has sale items and a positive meal count is entered; a null
        /// transaction returns false and 0.
        /// </summary>
        public bool SplitMeal(Transaction transaction, out int mealsNumber) {
            bool result = false;
            mealsNumber = 0;
            if(transaction != null) {
                DestinationTransaction = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL);
                DestinationTransaction.Pricelevel = transaction.Pricelevel;
                DestinationTransaction.DinamicCourseEnabled = transaction.DinamicCourseEnabled;
                DestinationTransaction.CurrentCourse = transaction.CurrentCourse;
                DestinationTransaction.TransDate = transaction.TransDate;
                DestinationTransaction.BookkeepingDate = transaction.BookkeepingDate;
                SourceTransaction = (Transaction)transaction.GetACopy(BL, true, true, true);
                foreach(var type in new TransItem.ItemTypes[] { TransItem.ItemTypes.TransPayment, TransItem.ItemTypes.TransCourseCaller }) {
                    foreach(TransItem item in SourceTransaction.GetItems(type, true)) {
                        SourceTransaction.DeleteItem(BL, item);
                    }
                }
                SourceTransaction.CalculateTransTotal();

                if(BL.OpenSplitMealForm.Invoke() && DestinationTransaction.HasSaleItemsDefined) {
                    KeypadParameters paramsMealsNumber = new KeypadParameters(Trl.T("Number of meal referred in receipt:"));
                    KeypadResult mealsNumberResult;
                    if(BL.NumericKeypadCallback(paramsMealsNumber, out mealsNumberResult) && mealsNumberResult.IntValue > 0) {
                        mealsNumber = mealsNumberResult.IntValue;
                        result = true;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Divides BL.CurrentTransaction into numBills equal bills. The source copy is bill 1 and
        /// becomes the current transaction; bills 2 to numBills go into DivideIntoTransactions, all
        /// with the source's TransNum and told apart by SplitNum. Each bill takes 1/numBills of
        /// every article, menu, discount and forced service supplement out of the source. numBills
        /// must be at least 1; a failure on any item returns false and leaves BL.CurrentTransaction
        /// unchanged.
        /// </summary>
        public bool DivideCurrentTransaction(int numBills) {
            DivideIntoOriginalTransaction = (Transaction)BL.CurrentTransaction.GetACopy(BL, true, false, true);
            DivideIntoOriginalTransaction.DestinationSplitNum = numBills;

            SourceTransaction = (Transaction)BL.CurrentTransaction.GetACopy(BL, true, false, true);
            SourceTransaction.BL = BL;
            // A transaction without a number gets its document numbers now, so every bill can copy
            // the same TransNum.
            if(SourceTransaction.TransNum == 0) {
                SourceTransaction.SetDocumentNumbers(BL.DB.Counters);
            }
            SourceTransaction.SplitNum = 1;
            SourceTransaction.ResetPromotions();

            // Cover
            if(BL.DB.Shop.CoverArticleID != 0) {
                // Search for covers
                for(int IndexB = SourceTransaction.SubItemsCount - 1; IndexB >= 0; IndexB--) {
                    // Cover articles lose their cover flag and become manually entered, and from
                    // here on are divided like any other article.
                    if(SourceTransaction[IndexB] is TransArticle && (SourceTransaction[IndexB] as TransArticle).IsCoverArticle) {
                        (SourceTransaction[IndexB] as TransArticle).IsCoverArticle = false;
                        (SourceTransaction[IndexB] as TransArticle).Entered = TransItem.EnterMode.Manually;
                    }
                }
            }

            // Bill 1 is the source itself, so only numBills - 1 extra slots are needed.
            DivideIntoTransactions = new Transaction[numBills - 1];
            ArrayList originalItemList = new ArrayList();
            ArrayList sourceItemList = new ArrayList();

            var lstTransactions = new SortedList<long, long>();
            // Each divisible item gets a detached copy made with one shared lstTransactions,
            // stored at the same index as the item itself, so the two lists pair up by position.
            // Service supplements take part only when ForcedServiceAmount is set.
            ArrayList itemsToCopy = SourceTransaction.GetItems(typeof(TransItem), false);
            for(int itemIndex = 0; itemIndex < itemsToCopy.Count; itemIndex++) {
                TransItem item = (TransItem)itemsToCopy[itemIndex];

                if(item.ItemType == TransItem.ItemTypes.TransArticle || item.ItemType == TransItem.ItemTypes.TransDiscount || item.ItemType == TransItem.ItemTypes.TransMenu || item.ItemType == TransItem.ItemTypes.TransServiceSupplement) {

                    if(item.ItemType == TransItem.ItemTypes.TransServiceSupplement && !((TransServiceSupplement)item).ForcedServiceAmount) {
                        continue;
                    }

                    sourceItemList.Add(item.GetACopy(BL, true, true, true, lstTransactions, false));
                    originalItemList.Add(item);
                }
            }

            foreach(object obj in sourceItemList) {
                ((TransItem)obj).SubstituteDependantItemIds(lstTransactions);
            }
            // Splitto il numero dei coperti
            int guests = 0;
            // A negative guest count is treated as no guests.
            if(BL.CurrentTransaction.GuestsNum >= 0) {
                guests = BL.CurrentTransaction.GuestsNum;
            }

            // Creo le transazioni
            decimal originalTransactionTotal = GetAbsoluteTotal(BL, BL.CurrentTransaction);
            bool aborted = false;
            // Each extra bill starts as a copy of the current transaction taken with GetACopy(BL,
            // false, false), then receives its table, causal, guests and divided items. Every
            // MoveDivideItems call gets the same total and divisor, so each bill takes 1/numBills
            // of the original figures from the source, and the source keeps whatever remains,
            // rounding included.
            for(int billIndex = 0; billIndex < numBills - 1; billIndex++) {
                // New
                DivideIntoTransactions[billIndex] = (Transaction)BL.CurrentTransaction.GetACopy(BL, false, false);
                DivideIntoTransactions[billIndex].BL = BL;
                DivideIntoTransactions[billIndex].TransNum = SourceTransaction.TransNum;
                DivideIntoTransactions[billIndex].SplitNum = billIndex + 2;
                DivideIntoTransactions[billIndex].ResetPromotions();

                if(BL.CurrentTransaction.Table != null) {
                    TransTable srcTransTable = (TransTable)BL.CurrentTransaction.Table.GetACopy(BL, true, true);

                    // The table data is round-tripped through the serializer, so each bill holds
                    // its own DbSuspendedTable object rather than sharing the current
                    // transaction's.
                    QUAVORIX.Serialization.Serializator ser = new QUAVORIX.Serialization.Serializator();
                    byte[] serialized = ser.Serialize(BL.CurrentTransaction.Table.Data);
                    srcTransTable.Data = (DbSuspendedTable)ser.Deserialize(serialized);

                    DivideIntoTransactions[billIndex].AddItem(BL, srcTransTable);
                }

                // A single transaction causal is added to each bill as the same instance; with
                // none or several, none is added.
                if(BL.CurrentTransaction.GetItems(typeof(TransTransCausal)).Count == 1) {
                    ArrayList list = BL.CurrentTransaction.GetItems<TransTransCausal>();
                    DivideIntoTransactions[billIndex].AddItem(BL, (TransTransCausal)list[0]);
                }

                // Guests are shared by integer division over the bills still to serve, the source
                // included: 7 guests over 3 bills give 2, then 5 over 2 give 2, and the source
                // keeps 3.
                if(BL.CurrentTransaction.GuestsNum > 0 && guests > 0) {
                    DivideIntoTransactions[billIndex].GuestsNum = Convert.ToInt32(guests / (numBills - billIndex));
                    guests -= DivideIntoTransactions[billIndex].GuestsNum;
                }

                // Quantities are divided the same way for every bill: quantity 10 over 3 bills
                // gives 3.33 to bills 2 and 3 and leaves 3.34 on the source.
                aborted = !MoveDivideItems(BL, originalTransactionTotal, SourceTransaction, DivideIntoTransactions[billIndex], sourceItemList, originalItemList, numBills);

                // Manual promotions marked IsSplitDuplicable are copied onto the bill and course
                // callers are added as the same instances, both before the abort check.
                foreach(TransManualPromotion transPromo in SourceTransaction.GetItems<TransManualPromotion>()) {
                    if(transPromo.IsSplitDuplicable) {
                        DivideIntoTransactions[billIndex].AddItemNoCheck(BL, transPromo.GetACopy(BL, false, true));
                    }
                }

                foreach(TransCourseCaller courseCaller in BL.CurrentTransaction.GetItems(typeof(TransCourseCaller))) {
                    DivideIntoTransactions[billIndex].AddItemNoCheck(BL, courseCaller);
                }

                if(aborted) {
                    break;
                }

                // A bill that received no sale items stays a null slot, which
                // DivideIntoTransactionsCount and GetNextDivideIntoTransaction skip; every other
                // bill is marked Analyzed throughout.
                if(!DivideIntoTransactions[billIndex].HasSaleItemsDefined) {
                    DivideIntoTransactions[billIndex] = null;
                }
                else {
                    SetAllPrintedStatus(BL, DivideIntoTransactions[billIndex], TransArticle.PrintedStatuses.Analyzed);
                }
            }

            if(aborted) {
                return false;
            }

            SourceTransaction.GuestsNum = guests;

            SetAllPrintedStatus(BL, SourceTransaction, TransArticle.PrintedStatuses.Analyzed);
            // The source, holding the remaining guests, is marked Analyzed and passed through
            // JoinTransactionItems to become the current transaction; rollback stays possible
            // until the first extra bill is taken.
            BL.CurrentTransaction = BL.JoinTransactionItems(SourceTransaction, true, false);
            divideIntoCanRollback = true;
            return true;
        }

        /// <summary>
        /// Fills one bill. partialAmount, the bill's money target, is the total over divideNumber;
        /// each item gets its share of what is still to assign, and both partialAmount and the base
        /// then drop, so later items absorb rounding. Example: total 30 over 3 bills gives 10; an
        /// article of 12 takes 12*10/30 = 4, leaving 6 over 18, so an article of 18 takes 6.
        /// Quantities are simply divided by divideNumber.
        /// </summary>
        static bool MoveDivideItems(BLogic BL, decimal originalTransactionTotal, Transaction sourceTransaction, Transaction destinationTransaction, ArrayList originalItemList, ArrayList sourceItemList, int divideNumber) {

            decimal partialAmount = BL.Round(originalTransactionTotal / divideNumber);
            var lstTransactions = new SortedList<long, long>();
            var created = new List<SplitTrio>();
            for(int i = 0; i < originalItemList.Count; i++) {
                TransItem item = originalItemList[i] as TransItem;

                try {
                    if(item.ItemType == TransItem.ItemTypes.TransArticle) {
                        TransArticle transArticleOrig = originalItemList[i] as TransArticle;
                        TransArticle transArticleSrc = sourceItemList[i] as TransArticle;

                        if(transArticleSrc == null || transArticleOrig == null) {
                            continue;
                        }

                        TransArticle transArticleDest = (TransArticle)transArticleOrig.GetACopy(BL, true, true, true, lstTransactions, false);
                        destinationTransaction.AddItem(BL, transArticleDest);
                        created.Add(new SplitTrio { src = transArticleSrc, orig = transArticleOrig, dest = transArticleDest });
                    }
                    else if(item.ItemType == TransItem.ItemTypes.TransMenu) {
                        TransMenu transMenuOrig = originalItemList[i] as TransMenu;
                        TransMenu transMenuSrc = sourceItemList[i] as TransMenu;
                        if(transMenuSrc == null) {
                            continue;
                        }
                        TransMenu transMenuDest = (TransMenu)transMenuOrig.GetACopy(BL, true, true, true, lstTransactions, false);
                        destinationTransaction.AddItem(BL, transMenuDest);
                        created.Add(new SplitTrio { orig = transMenuOrig, src = transMenuSrc, dest = transMenuDest });
                    }
                    else if(item.ItemType == TransItem.ItemTypes.TransDiscount) {
                        TransDiscount transDiscountOrig = originalItemList[i] as TransDiscount;
                        TransDiscount transDiscountSrc = sourceItemList[i] as TransDiscount;
                        TransDiscount transDiscountDest = (TransDiscount)transDiscountOrig.GetACopy(BL, true, true, true, lstTransactions, false);
                        destinationTransaction.AddItem(BL, transDiscountDest);
                        created.Add(new SplitTrio { orig = transDiscountOrig, src = transDiscountSrc, dest = transDiscountDest });
                    }
                    else if(item.ItemType == TransItem.ItemTypes.TransServiceSupplement) {
                        TransServiceSupplement transServiceOrig = originalItemList[i] as TransServiceSupplement;
                        TransServiceSupplement transServiceSrc = sourceItemList[i] as TransServiceSupplement;
                        if(transServiceSrc == null || transServiceOrig == null) {
                            continue;
                        }
                        TransServiceSupplement transServiceDest = (TransServiceSupplement)transServiceOrig.GetACopy(BL, true, true, true, lstTransactions, false);
                        destinationTransaction.AddItem(BL, transServiceDest);
                        created.Add(new SplitTrio { orig = transServiceOrig, src = transServiceSrc, dest = transServiceDest });
                    }
                }
                catch (Exception e) {
                    BL.MsgError(Trl.T("Error while splitting item {0}. Operation aborted", item.GetDescription(BL)));
                    Trace.LogException(e, string.Format("Error while splitting item {0}", item.GetDescription(BL)));
                    return false;
                }
            }

            // Copies get the source's operator, the parent ID and rewritten dependant IDs; only
            // sources of exactly type TransArticle or TransServiceSupplement get a suspended copy.
            foreach(SplitTrio tr in created) {
                tr.dest.OperatorID = tr.src.OperatorID;
                tr.dest.SetCustomField(FldNamePartialSplitParentId, tr.src.ID);
                tr.dest.SubstituteDependantItemIds(lstTransactions);
                if(tr.src.Suspended) {
                    if(tr.src.GetType() == typeof(TransArticle) || tr.src.GetType() == typeof(TransServiceSupplement)) {
                        tr.dest.GenerateSuspendedCopy();
                    }
                }
            }

            foreach(SplitTrio tr in created) {
                try {
                    if(tr.orig.ItemType == TransItem.ItemTypes.TransArticle) {
                        TransArticle transArticleOrig = (TransArticle)tr.orig;
                        TransArticle transArticleSrc = (TransArticle)tr.src;
                        TransArticle transArticleDest = (TransArticle)tr.dest;

                        decimal artPartialQuantity = 0;
                        if(!transArticleOrig.GetIsCountedArticle(BL)) {
                            artPartialQuantity = transArticleOrig.GetNotCountedQty(BL) / divideNumber;
                            artPartialQuantity = Util.Round(artPartialQuantity, 0.001m);
                        }
                        else {
                            artPartialQuantity = transArticleOrig.GetQuantity(BL) / divideNumber;
                            artPartialQuantity = Util.Round(artPartialQuantity, 0.01m);
                        }

                        // A quantity share that rounds to 0, or a zero base, removes the copy and
                        // leaves the source item unchanged.
                        if(artPartialQuantity == 0) {
                            destinationTransaction.DeleteItem(BL, transArticleDest);
                            continue;
                        }

                        decimal artAbsoluteAmount = transArticleOrig.GetTotalPrice(BL);
                        if(originalTransactionTotal == 0) {
                            destinationTransaction.DeleteItem(BL, transArticleDest);
                            continue;
                        }
                        decimal artPartialAmount = artAbsoluteAmount * partialAmount / originalTransactionTotal;
                        artPartialAmount = BL.Round(artPartialAmount);

                        // The copy is resized and then forced to its money share; the source is
                        // resized against it, so source and copy together keep the source's old
                        // total.
                        SetArticleQuantityWithChildren(BL, transArticleDest, artPartialQuantity, true);
                        transArticleDest.SetTotalPrice(artPartialAmount);

                        partialAmount -= Math.Abs(artPartialAmount);
                        originalTransactionTotal -= Math.Abs(artAbsoluteAmount);

                        decimal newSourceArticleQty;
                        if(!transArticleSrc.GetIsCountedArticle(BL)) {
                            newSourceArticleQty = transArticleSrc.GetNotCountedQty(BL) - artPartialQuantity;
                        }
                        else {
                            newSourceArticleQty = transArticleSrc.GetQuantity(BL) - artPartialQuantity;
                        }
                        decimal srcChildrenTotalPriceAfterMove;
                        SetArticleQuantityWithChildren(BL, transArticleSrc, newSourceArticleQty, false, transArticleDest, out srcChildrenTotalPriceAfterMove);
                    }
                    else if(tr.orig.ItemType == TransItem.ItemTypes.TransMenu) {
                        // Menus are switched to ArticlesSum pricing as in MoveAmount, on both the
                        // copy and the source item; the source keeps its total minus the copy's
                        // and its quantity minus the share, rounded to 0.01.
                        TransMenu fullMenu = (TransMenu)tr.orig;
                        TransMenu fullMenuSrc = (TransMenu)tr.src;
                        TransMenu partialMenu = (TransMenu)tr.dest;

                        decimal menuPartialQuantity = 0;
                        menuPartialQuantity = fullMenu.GetQuantity(BL) / divideNumber;
                        menuPartialQuantity = Util.Round(menuPartialQuantity, 0.01m);

                        if(menuPartialQuantity == 0) {
                            destinationTransaction.DeleteItem(BL, partialMenu);
                            continue;
                        }

                        decimal menuAbsoluteAmount = fullMenu.GetTotalPrice(BL);
                        decimal menuPartialAmount = menuAbsoluteAmount * partialAmount / originalTransactionTotal;
                        menuPartialAmount = BL.Round(menuPartialAmount);
                        
                        if(partialMenu.Data.PriceType != DbMenu.Prices.ArticlesSum && partialMenu.Data.PriceType != DbMenu.Prices.NoExtrasSum) {
                            partialMenu.Data.PriceType = DbMenu.Prices.ArticlesSum;
                            partialMenu.SetMenuPrice(menuAbsoluteAmount / fullMenu.GetQuantity(BL));
                            partialMenu.SetArticlesPrice(BL);
                        }
                        partialMenu.ForceQuantity(BL, menuPartialQuantity);
                        partialMenu.SetTotalPrice(menuPartialAmount);

                        partialAmount -= Math.Abs(menuPartialAmount);
                        originalTransactionTotal -= Math.Abs(menuAbsoluteAmount);

                        if(fullMenuSrc.Data.PriceType != DbMenu.Prices.ArticlesSum && fullMenuSrc.Data.PriceType != DbMenu.Prices.NoExtrasSum) {
                            fullMenuSrc.Data.PriceType = DbMenu.Prices.ArticlesSum;
                            fullMenuSrc.SetMenuPrice(menuAbsoluteAmount / fullMenu.GetQuantity(BL));
                            fullMenuSrc.SetArticlesPrice(BL);
                        }

                        decimal newSourceMenuQty = fullMenuSrc.GetQuantity(BL) - menuPartialQuantity;
                        if(fullMenu.Data.PriceType != DbMenu.Prices.UnitaryPrice) {
                            fullMenuSrc.SetTotalPrice(fullMenuSrc.GetTotalPrice(BL) - partialMenu.GetTotalPrice(BL));
                        }
                        else {
                            fullMenuSrc.SetTotalPrice(fullMenuSrc.GetTotalPrice(BL) - partialMenu.GetTotalPrice(BL));
                        }

                        fullMenuSrc.ForceQuantity(BL, Util.Round(newSourceMenuQty, 0.01m));
                    }
                    else if(tr.orig.ItemType == TransItem.ItemTypes.TransDiscount) {
                        // Amount and percent discounts become variable amount discounts; the copy
                        // takes its share of the bill target, and the source gives up the same
                        // figure in UnitDiscount and ManualDiscount.
                        TransDiscount fullDiscount = (TransDiscount)tr.orig;
                        TransDiscount fullDiscountSrc = (TransDiscount)tr.src;
                        TransDiscount partialDiscount = (TransDiscount)tr.dest;

                        if(fullDiscount.Data.Type == DbDiscount.DiscountType.AmountDiscount || fullDiscount.Data.Type == DbDiscount.DiscountType.PercentDiscount) {
                            decimal discountAbsoluteAmount = fullDiscount.TotalDiscount;

                            if(originalTransactionTotal == 0) {
                                destinationTransaction.DeleteItem(BL, partialDiscount);
                                continue;
                            }
                            decimal discountPartialAmount = discountAbsoluteAmount * partialAmount / originalTransactionTotal;
                            discountPartialAmount = BL.Round(discountPartialAmount);

                            if(!fullDiscountSrc.Data.IsVariable || fullDiscountSrc.Data.Type == DbDiscount.DiscountType.PercentDiscount) {
                                fullDiscountSrc.Data.IsVariable = true;
                                fullDiscountSrc.Data.Type = DbDiscount.DiscountType.AmountDiscount;
                                fullDiscountSrc.ManualDiscount = Math.Abs(fullDiscountSrc.TotalDiscount);
                            }

                            partialDiscount.Data.IsVariable = true;
                            partialDiscount.Data.Type = DbDiscount.DiscountType.AmountDiscount;
                            partialDiscount.UnitDiscount = discountPartialAmount;
                            fullDiscountSrc.UnitDiscount -= partialDiscount.UnitDiscount;

                            partialDiscount.ManualDiscount = Math.Abs(discountPartialAmount);
                            fullDiscountSrc.ManualDiscount -= partialDiscount.ManualDiscount;

                            partialAmount -= Math.Abs(discountPartialAmount);
                            originalTransactionTotal -= Math.Abs(discountAbsoluteAmount);
                        }
                    }
                    else if(tr.orig.ItemType == TransItem.ItemTypes.TransServiceSupplement) {
                        // Forced service amounts are split the same way: the copy gets its share
                        // of the bill target and the source's ServiceAmount drops by it.
                        TransServiceSupplement fullService = (TransServiceSupplement)tr.orig;
                        TransServiceSupplement fullServiceSrc = (TransServiceSupplement)tr.src;
                        TransServiceSupplement partialService = (TransServiceSupplement)tr.dest;

                        if(fullServiceSrc == null || fullService == null) {
                            destinationTransaction.DeleteItem(BL, partialService);
                            continue;
                        }

                        decimal serviceAmount = fullService.ServiceAmount;
                        if(originalTransactionTotal == 0) {
                            destinationTransaction.DeleteItem(BL, partialService);
                            continue;
                        }
                        decimal serviceSplitAmount = serviceAmount * partialAmount / originalTransactionTotal;
                        serviceSplitAmount = BL.Round(serviceSplitAmount);

                        partialService.ServiceAmount = serviceSplitAmount;

                        partialAmount -= Math.Abs(serviceSplitAmount);
                        originalTransactionTotal -= Math.Abs(serviceAmount);

                        fullServiceSrc.ServiceAmount -= serviceSplitAmount;
                    }
                }
                catch (Exception e) {
                    // A failure aborts the whole division: the caller stops creating bills and
                    // returns false.
                    BL.MsgError(Trl.T("Error while splitting item {0}. Operation aborted", tr.orig.GetDescription(BL)));
                    Trace.LogException(e, string.Format("Error while splitting item {0}", tr.orig.GetDescription(BL)));
                    return false;
                }
            }

            sourceTransaction.MovePartiallyTransaction = new Transaction.MovePartiallyResult(Transaction.MovePartiallyResult.SplitType.DivideInto, Transaction.MovePartiallyResult.MoveDetail.MoveTransactionParent);
            destinationTransaction.MovePartiallyTransaction = new Transaction.MovePartiallyResult(Transaction.MovePartiallyResult.SplitType.DivideInto, Transaction.MovePartiallyResult.MoveDetail.MoveTransactionChild);

            sourceTransaction.CalculateTransTotal();
            destinationTransaction.CalculateTransTotal();

            return true;
        }

        /// <summary>
        /// Sums absolute values over the item and all its sub-items at any depth: article totals,
        /// amount and percent discounts, and forced service amounts, while other types count only
        /// through their sub-items. Example: an article of 20 and a discount whose TotalDiscount is
        /// -5 add up to 25.
        /// </summary>
        static decimal GetAbsoluteTotal(BLogic BL, TransItem item) {
            decimal total = 0;

            if(item.ItemType == TransItem.ItemTypes.TransArticle) {
                total += Math.Abs(((TransArticle)item).GetTotalPrice(BL));
            }
            else if(item.ItemType == TransItem.ItemTypes.TransDiscount) {
                TransDiscount discount = item as TransDiscount;
                if(discount.Data.Type == DbDiscount.DiscountType.PercentDiscount
                   || discount.Data.Type == DbDiscount.DiscountType.AmountDiscount) {
                    total += Math.Abs(discount.TotalDiscount);
                }
            }
            else if(item.ItemType == TransItem.ItemTypes.TransServiceSupplement && ((TransServiceSupplement)item).ForcedServiceAmount) {
                total += Math.Abs(((TransServiceSupplement)item).ServiceAmount);
            }

            for(int i = 0; i < item.SubItemsCount; i++) {
                total += GetAbsoluteTotal(BL, item[i]);
            }

            return total;
        }

        /// <summary>
        /// Sets the printed status on the item and every sub-item at any depth; course callers get
        /// ProductionCenterAnalized true exactly when the status is Analyzed.
        /// </summary>
        static void SetAllPrintedStatus(BLogic BL, TransItem item, TransArticle.PrintedStatuses newStatus) {
            if(item.ItemType == TransItem.ItemTypes.TransArticle) {
                ((TransArticle)item).SetPrintedStatus(BL, newStatus);
            }
            if(item.ItemType == TransItem.ItemTypes.TransCourseCaller) {
                ((TransCourseCaller)item).ProductionCenterAnalized = newStatus == TransArticle.PrintedStatuses.Analyzed;
            }

            for(int i = 0; i < item.SubItemsCount; i++) {
                SetAllPrintedStatus(BL, item[i], newStatus);
            }
        }

        /// <summary>
        /// Reattaches BL and runs each stored transaction's own AfterDeserialization. On a mobile
        /// device the source table must still be retrievable from the server; if the lookup fails
        /// or finds no table, the dump file is deleted and false tells the caller to drop the
        /// manager. Any exception is logged, and the manager is then still kept.
        /// </summary>
        bool AfterDeserialization(BLogic bLogic) {
            BL = bLogic;

            try {
                if(SourceTransaction != null) {
                    SourceTransaction.AfterDeserialization(false);
                    if(SourceTransaction.Table != null && BL.NodeType == MSPNodeType.MobileDevice) {
                        DbSuspendedTable result;
                        if(!BL.DB.Suspensions.GetSuspendedTable(SourceTransaction.Table.Data.TableID, SourceTransaction.Table.Data.BillNum, true, out result)) {
                            Trace.Trc("Error retrieving table transaction from server till while loading split dump");
                            CleanSuspendedSplit(BL);
                            return false;
                        }
                        if(result == null) {
                            Trace.Trc("The table is no more present on the server while loading split dump");
                            CleanSuspendedSplit(BL);
                            return false;
                        }
                    }
                }

                if(DestinationTransaction != null) {
                    DestinationTransaction.AfterDeserialization(false);
                }
                if(ArticlesSplitTransaction != null) {
                    ArticlesSplitTransaction.AfterDeserialization(false);
                }

                if(DivideIntoOriginalTransaction != null) {
                    DivideIntoOriginalTransaction.AfterDeserialization(false);
                }
                if(DivideIntoTransactions != null && DivideIntoTransactions.Length > 0) {
                    for(int i = 0; i < DivideIntoTransactions.Length; i++) {
                        if(DivideIntoTransactions[i] != null) {
                            DivideIntoTransactions[i].AfterDeserialization(false);
                        }
                    }
                }
            }
            catch (Exception e) {
                Trace.LogException(e);
            }
            return true;
        }

        /// <summary>
        /// One dump file per operator in the temporary objects folder; with no current operator the
        /// ID 0 is used, giving Op_0_SplitManager.xml.
        /// </summary>
        static string GetFileName(BLogic BL) {
            int opID = 0;
            if(BL.CurrentOperator != null) {
                opID = BL.CurrentOperator.ID;
            }
            return BL.DB.TemporaryObjectsDir + "Op_" + opID + "_SplitManager.xml";
        }
        /// <summary>
        /// Saves BL.SM to the operator's file, or deletes the file when there is no split manager,
        /// so an existing file always stands for a split to resume.
        /// </summary>
        public static void SerializeCurrentSplitManager(BLogic BL) {
            string fileName = GetFileName(BL);

            if(BL.SM == null) {
                System.IO.File.Delete(fileName);
                return;
            }

            var ser = new Serializator();
            ser.Serialize(fileName, BL.SM);
        }

        public static void CleanSuspendedSplit(BLogic BL) {
            System.IO.File.Delete(GetFileName(BL));
        }

        /// <summary>
        /// A dump file for the current operator means a split can be resumed.
        /// </summary>
        public static bool IsSplitManagerToBeDeserialized(BLogic BL) {
            return System.IO.File.Exists(GetFileName(BL));
        }

        /// <summary>
        /// Reads the operator's dump into BL.SM and validates it with AfterDeserialization; a
        /// failed validation leaves BL.SM null. A successful load leaves the file in place.
        /// </summary>
        public static void DeserializeCurrentSplitManager(BLogic BL) {
            string fileName = GetFileName(BL);
            if(!System.IO.File.Exists(fileName)) {
                return;
            }

            var ser = new Serializator();
            BL.SM = (SplitManager)ser.Deserialize(fileName);
            if(BL.SM == null) {
                return;
            }

            if(!BL.SM.AfterDeserialization(BL)) {
                BL.SM = null;
            }
        }
    }
}
