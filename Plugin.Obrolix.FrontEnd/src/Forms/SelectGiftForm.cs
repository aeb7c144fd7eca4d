/*
 * Shows a modal list of cart items so the user can pick one gift article, returning the pick
 * through Show's out parameter. Show calls LoadItems, then blocks in ShowDialog. A row click goes
 * to itemsList_Click, which stores that row's CartItem in _itemSelected, enables Confirm, and has
 * HighlightItem colour every row sharing its external key. The two buttons only set DialogResult,
 * which closes the dialog; Cancel also clears _itemSelected so the caller receives null.
 */
using Plugin.Obrolix.Consumer.DataClasses;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace Plugin.Obrolix.FrontEnd.Forms
{
    public partial class SelectGiftForm : Form
    {
        CartItem _itemSelected;
        List<CartItem> _items;
        public SelectGiftForm()
        {
            InitializeComponent();
            cancelButton.Text = Trl.T("Cancel");
            confirmButton.Text = Trl.T("Confirm");
            _itemSelected = null;
        }

        /// <summary>
        /// Reads _itemSelected after ShowDialog returns but before Dispose, so the caller gets the
        /// last clicked item or null.
        /// </summary>
        internal static DialogResult Show(List<CartItem> items, out CartItem item)
        {
            SelectGiftForm form = new SelectGiftForm();
            form._items = items;
            form.LoadItems(items);
            DialogResult res = form.ShowDialog();
            item = form._itemSelected;
            form.Dispose();
            return res;
        }

        private void LoadItems(List<CartItem> items)
        {
            itemsList.Clear();
            // The header row has no ItemObject, which is how itemsList_Click recognises and
            // ignores clicks on it.
            PosListBoxItem headerItem = new PosListBoxItem(1, -1, 0, false);
            headerItem.Selectable = false;
            headerItem.BackColor = Color.Black;
            headerItem.ForeColor = Color.WhiteSmoke;
            headerItem.Font = new Font("Arial", 30f);
            headerItem.AddItemCell(new PosListBoxItemCell(Trl.T("Select gift article"), ContentAlignment.MiddleCenter, 100));
            itemsList.AddItem(headerItem);
            itemsList.ShowItem(headerItem);

            PosListBoxItem firstItem = null;
            foreach (CartItem item in items)
            {
                // Rows without a ProductId get id 0, so several such rows share that id; the
                // CartItem itself travels in ItemObject.
                PosListBoxItem listItem = new PosListBoxItem(1, item.ProductId.HasValue ? item.ProductId.Value : 0, 0, false);
                listItem.Font = new Font("Arial", 30f);
                listItem.Selectable = true;
                listItem.ForeColor = Color.Black;
                listItem.AddItemCell(new PosListBoxItemCell(item.Name, ContentAlignment.MiddleLeft, 100));
                listItem.Visible = true;
                listItem.ItemObject = item;
                itemsList.AddItem(listItem);
                if (firstItem == null) firstItem = listItem;
            }
            //Show first
            if (firstItem != null)
                itemsList.ShowItem(firstItem);

            // Replaces the designer's 130 percent row height.
            itemsList.ItemHeightPercent = 100f;

            ManageConfirmBtn();
        }

        /// <summary>
        /// Enables Confirm only while at least one row reports Selected.
        /// </summary>
        private void ManageConfirmBtn()
        {
            bool itemSelected = false;
            foreach (PosListBoxItem li in itemsList.Items)
            {
                if (li.Selected)
                {
                    itemSelected = true;
                    break;
                }
            }
            confirmButton.Enabled = itemSelected;
        }

        private void confirmButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            _itemSelected = null;
            DialogResult = DialogResult.Cancel;
        }

        private void itemsList_Click(PosListBoxItem item)
        {
            // Disabled first so a click on the header row, which returns early, leaves Confirm
            // off.
            confirmButton.Enabled = false;
            PosListBoxItem listItem = item;
            if (listItem.ItemObject == null) return;
            HighlightItem((CartItem)listItem.ItemObject);
            // Takes the clicked row's own cart item, even if other items share its key.
            _itemSelected = (CartItem)listItem.ItemObject;
            confirmButton.Enabled = _itemSelected != null;
        }

        private void HighlightItem(CartItem item)
        {
            // Rows whose CartItem shares the clicked item's ProductExternalKey turn green; every
            // other row, including the header, gets Color.Empty.
            itemsList.Items.ForEach(i =>  {
                CartItem cartItem = i.ItemObject as CartItem;
                if (cartItem == null || cartItem.ProductExternalKey != item.ProductExternalKey)
                {
                    i.BackColor = Color.Empty;
                } else
                {
                    i.BackColor = Color.LightGreen;
                }
            });
            itemsList.Refresh();
        }
    }
}
