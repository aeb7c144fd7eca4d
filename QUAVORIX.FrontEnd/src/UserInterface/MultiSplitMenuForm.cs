/*
 * Splits one menu out of a source transaction into a destination transaction. Each article unit of
 * the original menu becomes a one-quantity row in the source list, and clicking a row moves it to
 * the other list. Every move updates both list boxes, sourceMenu (drawn from the original, with
 * quantities reduced as units leave) and destinationMenu (which receives the moved articles), and
 * records each moved article in destinationMenuMapping. After each move the lists are regrouped
 * and Continue is re-enabled only while both menus validate. Continue adds destinationMenu to the
 * destination transaction, takes the mapped articles out of the original menu and lowers or
 * removes it. SetupForm must be called after the constructor to fill the source list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

using TraceLog = QUAVORIX.Debug.Trace;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public partial class MultiSplitMenuForm : System.Windows.Forms.Form
    {
        private readonly BLogic BL;
        private readonly TransMenu originalMenu;
        private readonly TransMenu sourceMenu;
        private readonly TransMenu destinationMenu;
        private readonly Transaction sourceTransaction;
        private readonly Transaction destinationTransaction;
        /// <summary>
        /// Keyed by the menu item's Data.ID and holding the articles currently moved to the
        /// destination under that item; Continue uses it to know which articles to take out of the
        /// original menu.
        /// </summary>
        private readonly Dictionary<int, List<TransArticle>> destinationMenuMapping;

        /// <summary>
        /// The transactions and menu arrive as object and are cast with as, so an argument of
        /// another type leaves its field null.
        /// </summary>
        public MultiSplitMenuForm(BLogic bl, object sourceTransaction, object destinationTransaction, object originalMenu)
        {
            InitializeComponent();

            BL = bl;
            this.sourceTransaction = sourceTransaction as Transaction;
            this.destinationTransaction = destinationTransaction as Transaction;
            this.originalMenu  = originalMenu as TransMenu;
            destinationMenuMapping = new Dictionary<int, List<TransArticle>>();

            // sourceMenu and destinationMenu are only built when originalMenu casts to TransMenu.
            // Moves change sourceMenu and leave originalMenu alone until Continue.
            if (this.originalMenu != null)
            {
                sourceMenu = this.originalMenu.GetACopy(BL, true) as TransMenu;
                destinationMenu = new TransMenu(this.destinationTransaction, this.originalMenu.Data, 1);
                destinationMenu.GeneratedAutomatically = this.originalMenu.GeneratedAutomatically;

                // A manually priced original passes its price on to the destination menu;
                // otherwise the destination keeps whatever price its constructor gives it.
                if (this.originalMenu.ManualPrice)
                {
                    destinationMenu.SetMenuPrice(this.originalMenu.GetMenuPrice(BL));
                }
            }
        }

        /// <summary>
        /// Initialize main components of the UI
        /// </summary>
        public void SetupForm()
        {
            UserInterfaceHelper.CenterWindow(this);
            UserInterfaceHelper.TranslateForm(this);

            SkinHelper.ApplySkinToForm(this);

            InitializeSourcePosListBox();
        }

        /// <summary>
        /// Fills the source list with one row per unit: an article of quantity 3 yields three rows,
        /// each holding its own copy set to quantity 1, so each unit can be moved on its own. The
        /// article font is read once and reused for every row.
        /// </summary>
        private void InitializeSourcePosListBox()
        {
            plbSource.Clear();

            Font itemFont = null;
            Color itemColor = default(Color);

            var itemFontData = BL.DB.GetItemFont(DbItemFont.Types.Article);

            AttributeHelper.GetFont(itemFontData.FontName, itemFontData.FontSize, itemFontData.FontAttributes, itemFontData.FontColor, out itemFont, out itemColor);

            foreach (TransMenuItem subItem in originalMenu.GetItems(TransItem.ItemTypes.TransMenuItem))
            {
                foreach (TransArticle item in subItem.GetItems(TransItem.ItemTypes.TransArticle))
                {
                    for (int i = 0; i < item.GetQuantity(BL); i++)
                    {
                        var itemCopy = item.GetACopy(BL, true, false, true) as TransArticle;
                        itemCopy.SetQuantity(BL, 1);

                        var newSegment = new PosListBoxItem(item.TillID, item.ItemID, 0, false)
                        {
                             Description = item.GetDescription(BL),
                             Font = itemFont,
                             ForeColor = itemColor,
                             ItemObject = itemCopy
                        };

                        plbSource.AddItem(newSegment);
                    }
                }
            }

            plbSource.ShowLastItem();

            // Regroups the freshly added rows by menu item and inserts the separator rows.
            SeparateItems();
        }

        private void plbSource_ListClick(PosListBoxItem item)
        {
            MoveItem(plbSource, plbDestination, item);
        }

        private void plbDestination_ListClick(PosListBoxItem item)
        {
            MoveItem(plbDestination, plbSource, item);
        }

        /// <summary>
        /// Moves one row between the lists and mirrors the move in sourceMenu, destinationMenu and
        /// destinationMenuMapping. Separator rows carry no ItemObject and are ignored by the early
        /// return, so clicking one does nothing.
        /// </summary>
        private void MoveItem(PosListBox source, PosListBox destination, PosListBoxItem itemToMove)
        {
            if (itemToMove == null || itemToMove.ItemObject == null)
            {
                return;
            }

            source.RemoveItem(itemToMove);
            destination.AddItem(itemToMove);
            destination.ShowItem(itemToMove);
            source.ShowLastItem();
            destination.ShowLastItem();
            source.Refresh();
            destination.Refresh();

            var item = itemToMove.ItemObject as TransArticle;

            if (item == null)
            {
                return;
            }

            // Each row stands for a single unit, so the article is reset to quantity 1 before it
            // is added to either menu.
            item.SetQuantity(BL, 1);
            var owner = item.Owner as TransMenuItem;

            // Finds the destination menu item whose Data.ID matches the article's owner. The same
            // index i is then used on sourceMenu, so both menus are expected to hold matching menu
            // items at the same positions.
            for (int i = 0; i < destinationMenu.SubItemsCount; i++)
            {
                var subItem = destinationMenu[i] as TransMenuItem;

                if (subItem != null && owner != null && subItem.Data.ID == owner.Data.ID)
                {
                    //Source
                    if (source == plbSource)
                    {
                        // Moving right: the article joins the destination menu item, and the first
                        // article of the matching source menu item loses one unit. Example: a
                        // first article of quantity 2 drops to 1, and the next move removes it.
                        // The unit is taken from that first article, not necessarily the article
                        // that was moved.
                        destinationMenu[i].AddItem(BL, item);

                        if (sourceMenu[i].SubItemsCount > 0)
                        {
                            if ((sourceMenu[i][0] as TransArticle).GetQuantity(BL) > 1)
                            {
                                (sourceMenu[i][0] as TransArticle).SetQuantity(BL, (sourceMenu[i][0] as TransArticle).GetQuantity(BL) - 1);
                            }
                            else
                            {
                                sourceMenu[i].RemoveItem(sourceMenu[i][0]);
                            }
                        }

                        // Records the moved article under its menu item ID, creating the list on
                        // the first move for that item.
                        List<TransArticle> trans;
                        if (destinationMenuMapping.TryGetValue(subItem.Data.ID, out trans))
                        {
                            trans.Add(item);
                        }
                        else
                        {
                            destinationMenuMapping.Add(subItem.Data.ID, new List<TransArticle> { item });
                        }
                    }

                    //Destination
                    if (source == plbDestination)
                    {
                        // Moving left reverses the step above: the article leaves the destination
                        // menu item, and the source menu item either gets a copy back when it is
                        // empty or has its first article raised by one unit. The article is then
                        // dropped from the mapping.
                        destinationMenu[i].RemoveItem(item);

                        if (sourceMenu[i].SubItemsCount == 0)
                        {
                            sourceMenu[i].AddItem(BL, item.GetACopy(BL));
                        }
                        else
                        {
                            (sourceMenu[i][0] as TransArticle).SetQuantity(BL, (sourceMenu[i][0] as TransArticle).GetQuantity(BL) + 1);
                        }

                        List<TransArticle> trans;

                        if (destinationMenuMapping.TryGetValue(subItem.Data.ID, out trans))
                        {
                            trans.Remove(item);
                        }
                    }
                }
            }

            // Regrouping runs before validation.
            SeparateItems();
            ValidateDestination();
        }

        /// <summary>
        /// Rebuilds both lists grouped by the owner menu item's OrderNum. SortedDictionary keeps
        /// groups in ascending order, and rows keep their order inside a group. Rows without a
        /// TransArticle, including older separators, are dropped, so separators never pile up.
        /// Example: rows with OrderNum 2, 1, 2 become [1] sep [2, 2] sep.
        /// </summary>
        private void SeparateItems()
        {
            var allControls = new List<PosListBox> { plbSource, plbDestination };
            var orderedItems = new SortedDictionary<int, List<TransArticle>>();

            foreach (var control in allControls)
            {
                // One dictionary is reused for both lists, so it is cleared before each list is
                // read.
                orderedItems.Clear();

                for (int i = 0; i < control.Count; i++)
                {
                    var trans = control[i].ItemObject as TransArticle;

                    if (trans == null)
                    {
                        continue;
                    }

                    var item = trans.Owner as TransMenuItem;

                    if (item == null)
                    {
                        continue;
                    }

                    if (orderedItems.TryGetValue(item.Data.OrderNum, out List<TransArticle> transList))
                    {
                        transList.Add(trans);
                    }
                    else
                    {
                        orderedItems.Add(item.Data.OrderNum, new List<TransArticle> { trans });
                    }
                }

                // New rows are created, but each reuses the same TransArticle object as its
                // ItemObject, so the menu links set up by MoveItem survive the rebuild.
                control.Clear();

                foreach (var key in orderedItems.Keys)
                {
                    foreach (var item in orderedItems[key])
                    {
                        Font itemFont = null;
                        Color itemColor = default(Color);

                        var itemFontData = BL.DB.GetItemFont(DbItemFont.Types.Article);

                        AttributeHelper.GetFont(itemFontData.FontName, itemFontData.FontSize, itemFontData.FontAttributes, itemFontData.FontColor, out itemFont, out itemColor);

                        var newSegment = new PosListBoxItem(item.TillID, item.ItemID, 0, false)
                        {
                            Description = item.GetDescription(BL),
                            Font = itemFont,
                            ForeColor = itemColor,
                            ItemObject = item
                        };

                        control.AddItem(newSegment);
                    }

                    //Separator                    
                    control.AddItem(new PosListBoxItem(1, 1, 0, false)
                    {
                        Strikeout = true,
                        Description = string.Empty,                       
                        ItemObject = null
                   });
                }
            }

            foreach (var control in allControls)
            {
                control.ShowLastItem();
                control.Refresh();
            }
        }

        /// <summary>
        /// True when the menu is fully specified or holds no articles (searched with the second
        /// argument true). When the quantity is above 1 and above movedQty, it is also true if a
        /// copy with movedQty fewer units is fully specified. Example: quantity 3 and movedQty 1
        /// check a copy of quantity 2. At quantity 1, only the menu itself is checked.
        /// </summary>
        private bool MenuEmptyOrFullySpecified(TransMenu menu, decimal movedQty)
        {
            bool ret = false;

            if (menu.GetQuantity(BL) > 1 && menu.GetQuantity(BL) > movedQty)
            {
                var copy = menu.GetACopy(BL, true) as TransMenu;
                copy.SetQuantity(BL, copy.GetQuantity(BL) - movedQty);
                ret = copy.GetFullySpecified(BL);
            }

            return ret || menu.GetFullySpecified(BL) ||  menu.GetItems(TransItem.ItemTypes.TransArticle, true).Count == 0;            
        }

        private void ValidateDestination()
        {
            // Continue needs the remaining source menu to pass the check above, using the
            // destination menu's quantity, and the destination menu to be fully specified on its
            // own.
            btnContinue.Enabled = MenuEmptyOrFullySpecified(sourceMenu, destinationMenu.GetQuantity(BL)) && destinationMenu.GetFullySpecified(BL);
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            #region TRACE

            // The trace lists the items of both transactions and finds each transaction's key in
            // BL.MSM.Transactions by GUID. The search stops once both keys are found, and either
            // key stays empty if no entry matches.
            string transSourceString = "";
            string transDestinationString = "";
            string sourceHash = "";
            string destinationHash = "";

            foreach (TransItem trans in sourceTransaction.GetItems<TransItem>())
            {
                transSourceString += $"[ItemID={trans?.ItemID} Desc={trans?.GetDescription(BL)}{MultiSplitManager.QuantityInfo(BL, " ", trans)}]#";
            }

            foreach (TransItem trans in destinationTransaction.GetItems<TransItem>())
            {
                transDestinationString += $"[ItemID={trans?.ItemID} Desc={trans?.GetDescription(BL)}{MultiSplitManager.QuantityInfo(BL, " ", trans)}]#";
            }

            foreach (var transKeyPair in BL.MSM.Transactions)
            {
                if (transKeyPair.Value?.GUID == sourceTransaction.GUID)
                {
                    sourceHash = transKeyPair.Key;
                }

                if (transKeyPair.Value?.GUID == destinationTransaction.GUID)
                {
                    destinationHash = transKeyPair.Key;
                }

                if (!string.IsNullOrEmpty(sourceHash) && !string.IsNullOrEmpty(destinationHash))
                {
                    break;
                }
            }

            string traceMessage = "\n-------BEFORE THE MENU SPLIT-----------";
            traceMessage += $"\nSplitMenuSource [{sourceHash}] SourceItems={transSourceString}";
            traceMessage += $"\nSplitMenuDestination [{destinationHash}] SourceItems={transDestinationString}";

            TraceLog.Log(MultiSplitManager.TraceBaseMessage + traceMessage);
            MultiSplitManager.TraceSplittedTransactions(BL, BL.MSM.Transactions, sourceTransaction, "BEFORE THE MENU SPLIT", false);

            #endregion

            // The destination menu is added first; the loop below only trims the original.
            destinationTransaction.AddItem(BL, destinationMenu);

            // Every original article is compared with the mapped moved articles by Data.ID. For
            // menus priced as Optimized, the unit price must also be equal. Each match removes one
            // unit: quantity 3 with two matching moved copies ends at 1. An article at quantity 1
            // is removed through the mapped object rather than through the article itself.
            foreach (TransMenuItem subItem in originalMenu.GetItems(TransItem.ItemTypes.TransMenuItem))
            {
                for (int i = 0; i < subItem.SubItemsCount; i++)
                {
                    var item = subItem[i] as TransArticle;

                    if (item != null)
                    {
                        List<TransArticle> trans;
                        List<TransArticle> transToRemove = new List<TransArticle>();

                        if (destinationMenuMapping.TryGetValue(subItem.Data.ID, out trans))
                        {
                            foreach (var transValue in trans)
                            {
                                if (item.Data.ID == transValue.Data.ID)
                                {
                                    if (originalMenu.Data.PriceType != DbMenu.Prices.Optimized
                                        || item.GetUnitPrice(BL) == transValue.GetUnitPrice(BL))
                                    {
                                        if (item.GetQuantity(BL) > 1)
                                        {
                                            item.SetQuantity(BL, item.GetQuantity(BL) - 1);
                                        }
                                        else
                                        {
                                            subItem.RemoveItem(transValue);
                                        }

                                        transToRemove.Add(transValue);
                                    }
                                }
                            }

                            // Matches are collected first and removed after the foreach, because
                            // removing from a List while enumerating it throws
                            // InvalidOperationException.
                            foreach (var toRemove in transToRemove)
                            {
                                trans.Remove(toRemove);
                            }
                        }
                    }
                }
            }

            // A quantity of exactly 1 is left unchanged here, so the removal below applies only
            // when the quantity already reads 0.
            if (originalMenu.GetQuantity(BL) > 1)
            {
                originalMenu.SetQuantity(BL, originalMenu.GetQuantity(BL) - 1);
            }

            if (originalMenu.GetQuantity(BL) == 0)
            {
                sourceTransaction.RemoveItem(originalMenu);
            }

            // If the form was shown with ShowDialog, setting DialogResult closes it.
            DialogResult = DialogResult.OK;

            #region TRACE

            transSourceString = "";
            transDestinationString = "";

            foreach (TransItem trans in sourceTransaction.GetItems<TransItem>())
            {
                transSourceString += $"[ID={trans?.ID} ItemID={trans?.ItemID} Desc={trans?.GetDescription(BL)}{MultiSplitManager.QuantityInfo(BL, " ", trans)}]";
            }

            foreach (TransItem trans in destinationTransaction.GetItems<TransItem>())
            {
                transDestinationString += $"[ID={trans?.ID} ItemID={trans?.ItemID} Desc={trans?.GetDescription(BL)}{MultiSplitManager.QuantityInfo(BL, " ", trans)}]";
            }

            // traceMessage still holds the earlier section, so the second log contains both the
            // before and after listings.
            traceMessage += "\n-------AFTER THE MENU SPLIT-----------";
            traceMessage += $"\nSplitMenuSource [{sourceHash}] SourceItems={transSourceString}";
            traceMessage += $"\nSplitMenuDestination [{destinationHash}] SourceItems={transDestinationString}";

            TraceLog.Log(MultiSplitManager.TraceBaseMessage + traceMessage);
            MultiSplitManager.TraceSplittedTransactions(BL, BL.MSM.Transactions, sourceTransaction, "AFTER THE MENU SPLIT", false);

            #endregion
        }

        /// <summary>
        /// Cancel writes nothing to either transaction; only this form's own menus and lists were
        /// changed.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void MultiSplitMenuForm_Paint(object sender, PaintEventArgs e)
        {
            // The form is borderless, so a solid black border is drawn around the area being
            // painted.
            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, Color.Black, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Each pass moves whatever row is first in the destination list, until that list reports
        /// no rows.
        /// </summary>
        private void btnMoveAllToLeft_Click(object sender, EventArgs e)
        {
            while (plbDestination.Count > 0)
            {
                MoveItem(plbDestination, plbSource, plbDestination[0]);
            }
        }

        /// <summary>
        /// Each pass moves the first source row, in the same way as Move All Left.
        /// </summary>
        private void btnMoveAllToRight_Click(object sender, EventArgs e)
        {
            while (plbSource.Count > 0)
            {
                MoveItem(plbSource, plbDestination, plbSource[0]);
            }
        }
    }
}
