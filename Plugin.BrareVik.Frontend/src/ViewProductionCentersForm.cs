/*
 * Lists production centers from the passed sorted list, one row each with its description and a
 * colour-coded Active/Not Active state, and lets the user tap a row to flip that center's Active
 * flag. Rows are built in RFProductionCenter key order when the form is first shown. Each row's
 * Tag holds its center, which the selection handler reads back. The four scroll buttons find the
 * first or last visible row and call EnsureVisible one or five rows away.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    internal partial class ViewProductionCentersForm : Form
    {
        public delegate void ProductionCenterActiveChangeDelegate(RFProductionCenter prodCenter);

        /// <summary>
        /// Raised only after the center's Active flag and row text have already changed, and rows
        /// toggle only while a handler is subscribed.
        /// </summary>
        public event ProductionCenterActiveChangeDelegate OnProductionCenterActiveChange;

        /// <summary>
        /// Holds the caller's list reference, so toggling Active changes the caller's center
        /// objects directly.
        /// </summary>
        private SortedList<int, RFProductionCenter> productionCenters;

        public ViewProductionCentersForm(SortedList<int, RFProductionCenter> prodCenters)
        {
            InitializeComponent();
            productionCenters = prodCenters;
            SkinHelper.ApplySkinToForm(this);
            UserInterfaceHelper.TranslateForm(this);
            UserInterfaceHelper.CenterWindow(this);
            UserInterfaceHelper.TranslateForm(this);
        }

        #region Event handlers

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it; the button's own
            // DialogResult is None, so this line does the closing.
            DialogResult = DialogResult.Cancel;
        }

        private void ViewProductionCentersForm_Shown(object sender, EventArgs e)
        {
            RefreshCenters();
        }

        private void ViewProductionCentersForm_Load(object sender, EventArgs e)
        {
            btnPageUp.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxPageUp, ControlHelper.GetIcon("PageUP.ico").ToBitmap());
            btnUp.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxUp, ControlHelper.GetIcon("LineUP.ico").ToBitmap());
            btnDown.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxDown, ControlHelper.GetIcon("LineDN.ico").ToBitmap());
            btnPageDown.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxPageDown, ControlHelper.GetIcon("PageDN.ico").ToBitmap());
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            int index = GetLastItemIndex();
            // Scrolls one row by revealing the row after the last visible one, e.g. 10 rows with
            // row 7 last visible reveals row 8; at the end nothing happens.
            if (index < lvCenters.Items.Count - 1)
            {
                index++;
                lvCenters.EnsureVisible(index);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            int index = GetFirstItemIndex();
            if (index > 0)
            {
                index--;
                lvCenters.EnsureVisible(index);
            }
        }

        private void btnPageUp_Click(object sender, EventArgs e)
        {
            int index = GetFirstItemIndex();
            // Moves only when five whole rows exist above; with the top row at index 3 it does not
            // scroll at all rather than stopping at 0.
            if (index - 5 >= 0)
            {
                index -= 5;
                lvCenters.EnsureVisible(index);
            }
        }

        private void btnPageDown_Click(object sender, EventArgs e)
        {
            int index = GetLastItemIndex();
            // Mirrors page up: with 10 rows and row 6 last visible, 11 is not below 10, so nothing
            // scrolls.
            if (index + 5 < lvCenters.Items.Count)
            {
                index += 5;
                lvCenters.EnsureVisible(index);
            }
        }

        private void lvPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvCenters.SelectedItems.Count > 0)
            {
                ListViewItem item = lvCenters.SelectedItems[0];
                RFProductionCenter prodCenter = item.Tag as RFProductionCenter;
                if (prodCenter != null)
                {
                    // A center without a backup cannot be toggled; it is just deselected.
                    if (prodCenter.BackupCenter == null)
                    {
                        item.Selected = false;
                        return;
                    }
                    if (!prodCenter.Active)
                    {
                        if (OnProductionCenterActiveChange != null)
                        {
                            prodCenter.Active = true;
                            item.SubItems[1].Text = Trl.T("Active");
                            // BackupCenter is known to be non-null here, so the colour resolves to
                            // ForestGreen.
                            item.SubItems[1].ForeColor = prodCenter.BackupCenter != null ? Color.ForestGreen : Color.Black;
                            OnProductionCenterActiveChange(prodCenter);
                        }
                    }
                    else if (prodCenter.BackupCenter != null && OnProductionCenterActiveChange != null)
                    {
                        item.SubItems[1].Text = Trl.T("Not Active");
                        item.SubItems[1].ForeColor = Color.Red;
                        prodCenter.Active = false;
                        OnProductionCenterActiveChange(prodCenter);
                    }
                }
                // Clearing the selection lets the same row be tapped again; the extra
                // SelectedIndexChanged this raises finds no selected items and does nothing.
                item.Selected = false;
            }
        }

        #endregion

        #region Private methods

        private void RefreshCenters()
        {
            lvCenters.Items.Clear();
            foreach (RFProductionCenter center in productionCenters.Values)
            {
                ListViewItem item = new ListViewItem(new string[] { center.SourceCenter.Description, center.Active ? Trl.T("Active") : Trl.T("Not Active") });
                // Without this, the row style would override the sub-item colour set next.
                item.UseItemStyleForSubItems = false;
                // Red for inactive, black for active without backup, ForestGreen for active with
                // backup.
                item.SubItems[1].ForeColor = !center.Active ? Color.Red : (center.BackupCenter == null ? Color.Black : Color.ForestGreen);
                item.Tag = center;
                lvCenters.Items.Add(item);
            }
        }

        private int IndexOfItem(ListViewItem item)
        {
            if (item != null)
            {
                return lvCenters.Items.IndexOf(item);
            }
            // A null item, such as the TopItem of an empty list, counts as index 0.
            return 0;
        }

        private int GetFirstItemIndex()
        {
            return IndexOfItem(lvCenters.TopItem);
        }

        private int GetLastItemIndex()
        {
            // Probes 2 pixels inside the bottom-left corner of the client area to find the last
            // visible row; if no row reaches that point, the result falls back to 0.
            return IndexOfItem(lvCenters.GetItemAt(lvCenters.ClientRectangle.X + 2, lvCenters.ClientRectangle.Y + lvCenters.ClientRectangle.Height - 2));
        }

        #endregion
    }
}
