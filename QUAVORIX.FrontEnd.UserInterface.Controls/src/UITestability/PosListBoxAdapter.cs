/*
 * Mirrors the rows of a list box as a tree of hidden accessibility controls so UI automation can
 * find each item and its cells by name. AddItem creates one AccessibilityAdapter per item and,
 * under it, one adapter per cell, then an amount text child and, when asked for, a seat-number
 * child. SetItemRect and SetItemCellRect receive drawn geometry and reveal the controls they
 * place. Mouse and click events from a cell pass through its item adapter to this control's
 * handlers and then to the callbacks given at construction, with coordinates offset at each level
 * into this control's space.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface.Controls.UITestability
{
    public class PosListBoxAdapter : UserControl 
    {
        private Action<MouseEventArgs> _onMouseDownEventHandler;
        private Action<EventArgs> _onClickEventHandler;
        private Action<EventArgs> _onDoubleClickEventHandler;

        public PosListBoxAdapter(string name, Action<MouseEventArgs> onMouseDownEventHandler, Action<EventArgs> onClickEventHandler, Action<EventArgs> onDoubleClickEventHandler)
        {
            Name = name;
            AccessibleName = name;
            _onMouseDownEventHandler = onMouseDownEventHandler;
            _onClickEventHandler = onClickEventHandler;
            _onDoubleClickEventHandler = onDoubleClickEventHandler;
            BackColor = Color.Transparent;
        }

        public void AddItem(PosListBoxItem item)
        {
            // This control holds only item adapters, so the child count at add time is the new
            // item's index, for example PosListBoxItemAdapter_3 for the fourth item.
            var itemIndex = Controls.Count;

            // Passing this control's own handlers makes the item forward its events here.
            var itemControl = new AccessibilityAdapter(item, string.Format("PosListBoxItemAdapter_{0}", itemIndex), OnMouseDown, OnClick, OnDoubleClick, Color.Transparent);
            // An item without cells gets no children, so SetItemCellRect has nothing to place for
            // it.
            if(item.ItemCells != null && item.ItemCells.Count > 0 )
            {
                int cellIndex = 0;
                foreach (var itemCell in item.ItemCells)
                {
                    var itemCellControl = new AccessibilityAdapter(itemCell, string.Format("PosListBoxItemAdapter_{0}_{1}", itemIndex, cellIndex++), itemControl.OnMouseDownAction, itemControl.OnClickAction, itemControl.OnDoubleClickAction, Color.Transparent);
                    itemCellControl.Visible = false;
                    itemControl.Controls.Add(itemCellControl);
                }
                // Child order matters: cells take indices 0 to n-1, the amount follows at n, and
                // the seat number, if present, comes last; SetItemCellRect depends on this to find
                // the amount.
                itemControl.Controls.Add(new TextGetterAdapter(string.Format("PosListBoxItemAdapter_{0}_{1}", itemIndex, cellIndex++), () => { return item.Amount ?? "";}, itemControl.OnMouseDownAction, itemControl.OnClickAction, itemControl.OnDoubleClickAction, Color.Transparent));
                if (item.DrawSeatNumber)
                {
                    var seatNumberControl = new TextGetterAdapter(string.Format("PosListBoxItemAdapter_{0}_{1}", itemIndex, cellIndex++), () => { return item.SeatNumber ?? ""; }, itemControl.OnMouseDownAction, itemControl.OnClickAction, itemControl.OnDoubleClickAction, Color.Transparent);
                    // This Tag lets SetItemCellRect find the seat column and leave it out when
                    // locating the amount.
                    seatNumberControl.Tag = "SeatNumberCol";
                    itemControl.Controls.Add(seatNumberControl);
                }
            }
            itemControl.Visible = false;
            Controls.Add(itemControl);
        }

        public void RemoveItem(PosListBoxItem item)
        {
            // Removes and disposes every adapter for this item, then renames the remaining items
            // 0, 1, 2 in order; only item names are renumbered, and their children keep the index
            // from when they were added.
            this.Controls.OfType<AccessibilityAdapter>().Where(i => i.AdaptedObject == item).ToList().ForEach(i => { this.Controls.Remove(i); i.Dispose(); });

            int idx = 0;
            this.Controls.OfType<AccessibilityAdapter>().ToList().ForEach(i => i.SetName(string.Format("PosListBoxItemAdapter_{0}", idx++)));
        }
        public void Clear()
        {
            // The children are copied first so each can still be disposed after the collection is
            // cleared.
            var removedControls = this.Controls.Cast<Control>().ToList();
            this.Controls.Clear();
            removedControls.ForEach(c => c.Dispose());
        }

        /// <summary>
        /// Receives events forwarded from item adapters as well as its own and passes them on
        /// unchanged.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            _onMouseDownEventHandler?.Invoke(e);
        }

        protected override void OnClick(EventArgs e)
        {
            _onClickEventHandler?.Invoke(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            _onDoubleClickEventHandler?.Invoke(e);
        }
        /// <summary>
        /// An unknown item is ignored, and the item is revealed only when the bounds actually
        /// change.
        /// </summary>
        internal void SetItemRect(PosListBoxItem item, Rectangle bounds)
        {
            var itemControl = this.Controls.OfType<AccessibilityAdapter>().Where(i => i.AdaptedObject == item).FirstOrDefault();
            if (itemControl != null)
            {
                if (bounds != itemControl.Bounds )
                { 
                    itemControl.Bounds = bounds;
                    itemControl.Visible = true;
                }
            }
        }

        /// <summary>
        /// rect is in this control's coordinates and is shifted by the item's location, so a rect
        /// at X 130 on an item at X 10 puts the cell at X 120; an index outside the item's children
        /// places nothing.
        /// </summary>
        internal void SetItemCellRect(PosListBoxItem item, int cellIndex, RectangleF rect)
        {
            var itemControl = this.Controls.OfType<AccessibilityAdapter>().Where(i => i.AdaptedObject == item).FirstOrDefault();
            if (itemControl != null)
            {
                Control cell=null;
                if (cellIndex >= 0 && cellIndex < itemControl.Controls.Count)
                {
                    cell = itemControl.Controls[cellIndex];
                    var newCellBounds = new Rectangle((int)rect.X - itemControl.Location.X, (int)rect.Y - itemControl.Location.Y, (int)rect.Width, (int)rect.Height);
                    if (cell.Bounds != newCellBounds)
                    {
                        cell.Bounds = newCellBounds;
                        cell.Visible = true;
                    }
                }
                // Placing the first cell also fills the space to its left with the seat-number
                // column, so a first cell whose left edge is 24 gives that column a width of 24.
                if(cellIndex==0 && cell!=null)
                {
                    var seatNumberControl = itemControl.Controls.Cast<Control>().Where(c=> (c.Tag as string) == "SeatNumberCol").FirstOrDefault();
                    if (seatNumberControl != null)
                    {
                        seatNumberControl.Bounds = new Rectangle(0, cell.Top, cell.Left, cell.Height);
                    }
                }
                // Amount CELL
                int amountIndex = itemControl.Controls.Count - 1 - itemControl.Controls.Cast<Control>().Count(c => (c.Tag as string) == "SeatNumberCol");
                // With 4 cells and a seat column there are 6 children, so amountIndex is 6 - 1 - 1
                // = 4, and placing the last cell (index 3) also places the amount.
                if (cellIndex == amountIndex - 1 && cell != null )
                {
                    // The amount child stretches from this cell's right edge to the item's right
                    // edge at full item height. For example, a cell ending at 180 in a 250-wide
                    // item gives a width of 70.
                    itemControl.Controls[amountIndex].Bounds = new Rectangle(cell.Location.X + cell.Width, cell.Location.Y, itemControl.Width - (cell.Location.X + cell.Width), itemControl.Height);
                }
            }
        }
    }
}
