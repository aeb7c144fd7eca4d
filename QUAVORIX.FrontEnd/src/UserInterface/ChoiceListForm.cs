/*
 * Shows a modal choice dialog with a message above a touch list and lets the user pick one entry
 * or several. SetupForm must be called before the form is shown. It stores the parameters and
 * sizes the form. It fills the list either from plain text lines with a parallel ID list or from
 * multi-cell lines that carry their own data objects, and it takes the initial SelectedItemID from
 * the first preselected entry. Clicks toggle selection, and in single-select mode they recompute
 * SelectedItemID. The close button, the optional auto-close timer, printing and a supplied
 * ObjectResult end the dialog by setting DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using QUAVORIX.FrontEnd.UserInterface.Controls;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.SharedClasses;

namespace QUAVORIX.FrontEnd.UserInterface
{
	public class ChoiceListForm : System.Windows.Forms.Form, IObjectResult
	{
		protected QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox lbList;
        private System.Windows.Forms.Label lblMessage;

        /// <summary>
        /// Set by SetupForm; the list event handlers read it without a null check, so SetupForm has
        /// to run before the list raises events.
        /// </summary>
        private ChoiceListParameters param = null;
        /// <summary>
        /// Copied from the parameters in SetupForm; AcceptObject delegates to it.
        /// </summary>
        private InfoTypesHandler closeEventObjectTypes;

        /// <summary>
        /// In single-select use this holds the ID or data object of the chosen entry; null means
        /// nothing is chosen, which makes the close button and the auto-close timer choose Cancel.
        /// </summary>
        public object SelectedItemID;
        /// <summary>
        /// Created only when an auto-close timeout is in effect, and disposed through a FormClosed
        /// handler.
        /// </summary>
        System.Threading.Timer timerClose = null;

        public ChoiceListForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Scans the whole list on every call; it sizes the GetSelectedIDs array and decides OK
        /// versus Cancel on close in multi-select mode.
        /// </summary>
        public int SelectedCount
        {
            get
            {
                int cnt = 0;
                for (int i = 0; i < lbList.Count; i++)
                {
                    if (lbList[i].Selected)
                    {
                        cnt++;
                    }
                }
                return cnt;
            }
        }
        /// <summary>
        /// Results follow list order: with rows 0 and 2 of three selected in Lines mode, the array
        /// has length 2 and holds param.IDs[0] then param.IDs[2].
        /// </summary>
        public object[] GetSelectedIDs()
        {
            object[] IDs = new object[SelectedCount];
            int id = 0;
            for (int i = 0; i < lbList.Count; i++)
            {
                if (lbList[i].Selected)
                {
                    // In Lines mode the list index is used directly as an index into param.IDs,
                    // where items were added in the order of p.Lines. Cell lines carry their own
                    // data object.
                    IDs[id++] = (param.Lines != null && param.Lines.Count > 0) ? param.IDs[i] : lbList[i].ItemObject;
                }
            }
            return IDs;
        }

        /// <summary>
        /// Counts newline-separated segments, so "a\nb" gives 2, text without a newline gives 1,
        /// and a trailing newline adds an empty segment.
        /// </summary>
        int CountLines(string text)
        {
            return text.Split('\n').Length;
        }

		/// <summary>
		/// Int32.MaxValue serves as the "not set" marker for Height, Width,
		/// ScrollButtonsPercentWidth and AutoCloseTimeout.
		/// </summary>
		public void SetupForm(ChoiceListParameters p)
        {
            this.Text = " ";            // Title is not shown, but the title bar is kept

            this.param = p;
            this.closeEventObjectTypes = p.CloseEventObjectTypes;
            lbList.MultiSelect = p.MultiSelect;
            if (p.PrintButtonIcon == ChoiceListParameters.ButtonIconTypes.PrintButton)
            {
                lbList.PrintButtonIcon = PosListBox.ButtonIconTypes.PrintButton;
            }
            else if (p.PrintButtonIcon == ChoiceListParameters.ButtonIconTypes.MagnifierPlus)
            {
                lbList.PrintButtonIcon = PosListBox.ButtonIconTypes.MagnifierPlus;
            }
            // If either dimension is unset, the form takes a helper-computed area and ignores the
            // other dimension, so no centering is done.
            if (p.Height == Int32.MaxValue || p.Width == Int32.MaxValue)
            {
                this.Bounds = UserInterfaceHelper.ApplicationAreaSmall(50, 0);
            }
            else
            {
                this.Height = p.Height;
                this.Width = p.Width;
                UserInterfaceHelper.CenterWindow(this);
            }
            if (p.ListFont != null)
            {
                lbList.Font = p.ListFont;
            }
            SkinHelper.ApplySkinToForm(this);               // Apply Skin colors

            lblMessage.Text = p.Message;

            PosListBoxItem it;
            // The label grows by its original height per extra message line, and the list moves
            // down and shrinks by the same amount; e.g. a 35-pixel label with a three-line message
            // becomes 105 high, and the list moves down by 70 and loses 70 in height.
            int lblH = lblMessage.Height;
            int lblC = CountLines(p.Message);
            lblMessage.Height = lblH * lblC;
            if (lblC > 1)
            {
              lbList.Top += lblH * (lblC - 1);
              lbList.Height -= lblH * (lblC - 1);
            }

            // Applied after the optional ListFont, so the extra factor also scales a
            // caller-supplied font.
            lbList.Font = UserInterfaceHelper.ApplyAdditionalFontFactor(lbList.Font);

            lbList.ItemHeightPercent = p.HeightPercent;
            if (p.ScrollButtonsPercentWidth != Int32.MaxValue)
            {
                lbList.ScrollButtonsPercentWidth = p.ScrollButtonsPercentWidth;
            }
            lbList.ShowPrintButton = p.Printable;
            lbList.ShowSelectAllButton = p.SelectAllEnabled;

            PosListBoxItem forSelectedItemID = null;
            // Lines mode uses each line's list index as its ItemID, which later indexes param.IDs;
            // Selectables and Selected may be shorter than Lines, and missing entries default to
            // not selectable and not selected.
            if (p.Lines != null && p.Lines.Count > 0)
            {
                for (int i = 0; i < p.Lines.Count; i++)
                {
                    it = new PosListBoxItem(1, i, 0, false);

                    // These marker strings render as a blank struck-through row instead of text.
                    if (p.Lines[i] == "*StrikeoutLine*")
                    {
                        it.Strikeout = true;
                        it.Description = " ";
                    }
                    else if (p.Lines[i] == "*DotStrikeoutLine*")
                    {
                        it.DotStrikeout = true;
                        it.Description = " ";
                    }
                    else
                    {
                        it.Description = p.Lines[i];
                    }
                    if (i < p.Selectables.Count)
                    {
                        it.Selectable = p.Selectables[i];
                    }
                    else
                    {
                        it.Selectable = false;
                    }
                    if (i < p.Selected.Count)
                    {
                        it.Selected = p.Selected[i];
                    }
                    else
                    {
                        it.Selected = false;
                    }

                    // Only the first preselected entry becomes the initial SelectedItemID and
                    // scroll target, even when several are preselected.
                    if (it.Selected && forSelectedItemID == null)
                    {
                        forSelectedItemID = it;
                    }

                    lbList.AddItem(it);
                }
                if (forSelectedItemID != null)
                {
                    // ItemID equals the line index here, so p.IDs needs an entry at that index.
                    SelectedItemID = p.IDs[forSelectedItemID.ItemID];
                }
            }
            else
            {
                // Cell mode: the optional header row gets index -1, and each row's DataObject
                // serves as its ID.
                if (p.Header != null)
                {
                    lbList.Header = CreatePosListBoxItem(p.Header, -1);
                }

                if (p.CellLines != null)
                {
                    for (int i = 0; i < p.CellLines.Count; i++)
                    {
                        it = CreatePosListBoxItem(p.CellLines[i], i);

                        lbList.AddItem(it);

                        if (it.Selected && forSelectedItemID == null)
                        {
                            forSelectedItemID = it;
                        }
                    }
                }
                if (forSelectedItemID != null)
                {
                    SelectedItemID = forSelectedItemID.ItemObject;
                }
            }

            // ShowLast takes precedence over scrolling to the preselected entry; without either,
            // the list starts at the top.
            if (p.ShowLast)
            {
                lbList.ShowLastItem();
            }
            else if (forSelectedItemID != null)
            {
                lbList.ShowItem(forSelectedItemID);
            }
            else
            {
                lbList.TopIndex = 0;
            }

            SkinHelper.TransformDialogForm(this);

            // make sure the maximum open time is not exceeded
            p.AutoCloseTimeout = Math.Min(p.AutoCloseTimeout, ChoiceListParameters.MaximumOpenTime);

            if (p.AutoCloseTimeout < Int32.MaxValue)
            {
                // A period of -1 makes this a one-shot timer.
                timerClose = new System.Threading.Timer(new System.Threading.TimerCallback(timerClose_Tick), null, UserInterfaceHelper.SecondsToTimerInterval(p.AutoCloseTimeout), -1);
                // Captured in a local so the FormClosed handler disposes the timer made by this
                // call, even if the field is overwritten later.
                System.Threading.Timer createdTimer = timerClose;
                this.FormClosed += delegate { createdTimer.Dispose(); };
            }

            // A caller-supplied print handler replaces the form's own, so lbList_ListPrint no
            // longer runs.
            if (p.ListPrintHandler != null)
            {
                lbList.ListPrint -= new System.EventHandler(this.lbList_ListPrint);
                lbList.ListPrint += p.ListPrintHandler;
            }
        }

        /// <summary>
        /// Colors are copied only when they differ from Transparent and Black; otherwise the item
        /// keeps the list's colors.
        /// </summary>
        private PosListBoxItem CreatePosListBoxItem(ChoiceListLine cellLine, int index)
        {
            PosListBoxItem item = new PosListBoxItem(1, index, 0, false);
            if (cellLine.BackgroundColor != Color.Transparent)
            {
                item.BackColor = cellLine.BackgroundColor;
            }
            if (cellLine.ForegroundColor != Color.Black)
            {
                item.ForeColor = cellLine.ForegroundColor;
            }
            foreach (ChoiceListLineCell cell in cellLine.Cells)
            {
                PosListBoxItemCell itemCell = new PosListBoxItemCell(cell.Text, cell.Alignment, cell.WidthPercent);

                if (cell.DrawGrid == ChoiceListLineCellGrid.all)
                {
                    itemCell.DrawGrid.DrawTop = true;
                    itemCell.DrawGrid.DrawLeft = true;
                    itemCell.DrawGrid.DrawRight = true;
                    itemCell.DrawGrid.DrawBottom = true;
                }
                else if (cell.DrawGrid != ChoiceListLineCellGrid.none)
                {
                    // Other grid values are decoded from the enum member's name: the lowercased
                    // name is searched for "top", "bottom", "left" and "right", and each edge
                    // found is drawn.
                    itemCell.DrawGrid.DrawTop = cell.DrawGrid.ToString().ToLower().IndexOf("top") >= 0;
                    itemCell.DrawGrid.DrawBottom = cell.DrawGrid.ToString().ToLower().IndexOf("bottom") >= 0;
                    itemCell.DrawGrid.DrawLeft = cell.DrawGrid.ToString().ToLower().IndexOf("left") >= 0;
                    itemCell.DrawGrid.DrawRight = cell.DrawGrid.ToString().ToLower().IndexOf("right") >= 0;
                }
                item.AddItemCell(itemCell);
            }
            item.Selectable = cellLine.Selectable;
            item.Selected = cellLine.Selected;
            item.ItemObject = cellLine.DataObject;
            return item;
        }
        private void InitializeComponent()
        {
            this.lbList = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbList
            // 
            this.lbList.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lbList.AutomaticScrollHandling = true;
            this.lbList.BackColor = System.Drawing.SystemColors.Window;
            this.lbList.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbList.ButtonsOnLeft = false;
            this.lbList.Font = new System.Drawing.Font("Lucida Console", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbList.ItemHeightPercent = 130;
            this.lbList.Location = new System.Drawing.Point(10, 56);
            this.lbList.Name = "lbList";
            this.lbList.ScrollButtonsPercentWidth = 8;
            this.lbList.ShowCloseButton = true;
            this.lbList.ShowPrintButton = false;
            this.lbList.Size = new System.Drawing.Size(610, 408);
            this.lbList.TabIndex = 0;
            this.lbList.ListClose += new System.EventHandler(this.lbList_ListClose);
            this.lbList.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbList_ListClick);
            this.lbList.ListPrint += new System.EventHandler(this.lbList_ListPrint);
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(10, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(610, 35);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ChoiceListForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(632, 472);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lbList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ChoiceListForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = false;
            this.VisibleChanged += new System.EventHandler(this.ChoiceListForm_VisibleChanged);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Non-selectable rows ignore clicks; a click toggles the row, so clicking the only
        /// selected row in single-select mode clears it and leaves SelectedItemID null.
        /// </summary>
        void lbList_ListClick(PosListBoxItem item)
        {
            if (item.Selectable == false)
            {
                return;
            }
            item.Selected = !item.Selected;
            SelectedItemID = null;
            if (param.MultiSelect == false)
            {
                for (int i = 0; i < lbList.Count; i++)
                {
                    if (!ReferenceEquals(lbList[i], item))
                    {
                        lbList[i].Selected = false;
                    }
                }
                // Only the rows from TopIndex to BottomIndex are scanned; in Lines mode the row
                // index also indexes param.IDs.
                for (int i = lbList.TopIndex; i <= lbList.BottomIndex; i++)
                {
                    if (lbList[i].Selected)
                    {
                        // A non-null CellLines marks cell mode, where the row's own data object is
                        // the ID.
                        if (param.CellLines != null)
                        {
                            SelectedItemID = lbList[i].ItemObject;
                            break;
                        }
                        else
                        {
                            SelectedItemID = param.IDs[i];
                            break;
                        }
                    }
                }
            }
            // Setting DialogResult ends the modal dialog at once; without CloseOnClick the list is
            // only repainted to show the toggled state.
            if (param.CloseOnClick == true)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                lbList.Invalidate();
            }
        }

        /// <summary>
        /// Multi-select needs at least one selected row for OK, while single-select relies on
        /// SelectedItemID, which may also come from preselection without any click.
        /// </summary>
        private void lbList_ListClose(object sender, System.EventArgs e)
        {
            if (param.MultiSelect)
            {
                if (SelectedCount > 0)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                if (SelectedItemID != null)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
        }

        private void ChoiceListForm_VisibleChanged(object sender, System.EventArgs e)
        {
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the DialogResult change is posted to the UI thread with
        /// BeginInvoke; the handle check avoids posting to a form without a window. The outcome
        /// matches a single-select close: OK only when SelectedItemID is set.
        /// </summary>
        private void timerClose_Tick(object state)
        {
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            try
            {
                this.BeginInvoke((MethodInvoker)delegate
                {
                    if (SelectedItemID != null)
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    else
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                });
            }
            catch (InvalidOperationException)
            {
                // The form was closed or disposed in the meantime.
            }
        }

        /// <summary>
        /// With an item print handler, each selected row holding a TransactionListElement is passed
        /// to it, and ItemWasPrinted keeps only the last call's result; without a handler, the
        /// dialog closes with Ignore.
        /// </summary>
        private void lbList_ListPrint(object sender, System.EventArgs e)
        { 
            if (param.ItemPrintHandler != null)
            {
                for (int i = 0; i < lbList.Count; i++) 
                {
                    if (lbList[i].Selected && lbList[i].ItemObject is TransactionListElement) 
                    {
                        bool handled = false;
  
                        param.ItemPrintHandler(lbList[i].ItemObject, ref handled); 
                        param.ItemWasPrinted = handled; 
                    } 
                }
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            }
        }
        #region IObjectResult Members

        /// <summary>
        /// Decides whether an offered object is one of the configured types; the ObjectResult
        /// setter then stores such an object.
        /// </summary>
        public bool AcceptObject(object o)
        {
            return closeEventObjectTypes.HandlesObject(o);
        }

        private object objectResult;
        public object ObjectResult
        {
            get
            {
                return objectResult;
            }
            set
            {
                // Storing a result closes the dialog with OK, whatever the list selection is.
                objectResult = value;
                this.DialogResult = DialogResult.OK;
            }
        }

        #endregion
    }
}
