/*
 * Three full-screen dialogs for a remote terminal: a splitter with two multi-select lists, a
 * scrolling choice list, and a grid of choice buttons. Each form builds its controls in its
 * constructor with ScaledRectangle and AddControl, is filled by a SetupForm call, and finishes by
 * setting DialogResult. The two choice forms also implement IObjectResult: AcceptObject asks the
 * close-event type handler stored by SetupForm, and assigning ObjectResult stores the object and
 * ends the dialog with OK. So SetupForm must run before AcceptObject is used, and setting
 * DialogResult is the single way each dialog ends.
 */
namespace QUAVORIX.FrontEnd.TerminalServer
{
    #region"Splitter SplitterForm"

    /// <summary>
    /// Holds only layout and result handling: the seven move buttons get no Click handlers here, so
    /// the caller wires them, while Cancel and OK set DialogResult.
    /// </summary>
    internal class RemoteSplitterForm : QUAVORIX.FrontEnd.Terminal.RemoteForm
    {
        #region" public members"
        /// <summary>
        /// These buttons are public and not readonly so the code that shows the form can attach
        /// handlers and read them; they are created in the constructor.
        /// </summary>
        public QUAVORIX.FrontEnd.Terminal.RemoteButton btnMoveRight;
        public QUAVORIX.FrontEnd.Terminal.RemoteButton btnMovePartiallyRight;
        public QUAVORIX.FrontEnd.Terminal.RemoteButton btnMoveRightAll;
        public QUAVORIX.FrontEnd.Terminal.RemoteButton btnMoveLeft;
        public QUAVORIX.FrontEnd.Terminal.RemoteButton btnMoveGuestsRight;
        public QUAVORIX.FrontEnd.Terminal.RemoteButton btnMoveGuestsLeft;
        public QUAVORIX.FrontEnd.Terminal.RemoteButton btnMoveAmountRight;
        /// <summary>
        /// lbTrans1 is the upper list (y 1 to 141) and lbTrans2 the lower one (y 161 to 301), both
        /// multi-select; SetLabels fills the summary row under each.
        /// </summary>
        public readonly QUAVORIX.FrontEnd.Terminal.RemoteListBox lbTrans1;
        public readonly QUAVORIX.FrontEnd.Terminal.RemoteListBox lbTrans2;

        #endregion

        #region" private members'
        private readonly QUAVORIX.FrontEnd.Terminal.RemoteLabel lblItemQty1;
        private readonly QUAVORIX.FrontEnd.Terminal.RemoteLabel lblTotal1;
        protected readonly QUAVORIX.FrontEnd.Terminal.RemoteLabel lblGuests1;
        private readonly QUAVORIX.FrontEnd.Terminal.RemoteLabel lblItemQty2;
        private readonly QUAVORIX.FrontEnd.Terminal.RemoteLabel lblTotal2;
        protected readonly QUAVORIX.FrontEnd.Terminal.RemoteLabel lblGuests2;
        #endregion

        #region" contructor "

        /// <summary>
        /// Builds the form at full terminal size, with a 48-unit button column on the left and the
        /// two lists with their summary rows to its right.
        /// </summary>
        public RemoteSplitterForm()
        {
            //initialize form
            Bounds = new System.Drawing.Rectangle(0, 0, QUAVORIX.FrontEnd.Terminal.TerminalManager.Width,
                QUAVORIX.FrontEnd.Terminal.TerminalManager.Height);
            BackColor = System.Drawing.Color.LightYellow;
            Name = "SplitterForm";

            #region"'SplitterForm"

            //Standard font
            System.Drawing.Font standardFont = new System.Drawing.Font("Tahoma", 9F*FontFactor);

            // The move buttons stack at x 1 with height 34 and a 34-unit step: y 1, 35, 69, 103,
            // 137, 171 and 205, so each touches the one above.
            btnMoveRight = new QUAVORIX.FrontEnd.Terminal.RemoteButton();
            btnMoveRight.BackColor = System.Drawing.Color.LightGray;
            btnMoveRight.Bounds = ScaledRectangle(1, 1, 48, 34);
            btnMoveRight.Font = standardFont;
            btnMoveRight.Text = "Move down";
            AddControl(btnMoveRight);

            btnMovePartiallyRight = new QUAVORIX.FrontEnd.Terminal.RemoteButton();
            btnMovePartiallyRight.BackColor = System.Drawing.Color.LightGray;
            btnMovePartiallyRight.Bounds = ScaledRectangle(1, 35, 48, 34);
            btnMovePartiallyRight.Font = standardFont;
            btnMovePartiallyRight.Text = "Move partially";
            AddControl(btnMovePartiallyRight);

            btnMoveRightAll = new QUAVORIX.FrontEnd.Terminal.RemoteButton();
            btnMoveRightAll.BackColor = System.Drawing.Color.LightGray;
            btnMoveRightAll.Bounds = ScaledRectangle(1, 69, 48, 34);
            btnMoveRightAll.Font = standardFont;
            btnMoveRightAll.Text = "Move all";
            AddControl(btnMoveRightAll);

            btnMoveLeft = new QUAVORIX.FrontEnd.Terminal.RemoteButton();
            btnMoveLeft.BackColor = System.Drawing.Color.LightGray;
            btnMoveLeft.Bounds = ScaledRectangle(1, 103, 48, 34);
            btnMoveLeft.Font = standardFont;
            btnMoveLeft.Text = "Move up";
            AddControl(btnMoveLeft);

            btnMoveGuestsRight = new QUAVORIX.FrontEnd.Terminal.RemoteButton();
            btnMoveGuestsRight.BackColor = System.Drawing.Color.LightGray;
            btnMoveGuestsRight.Bounds = ScaledRectangle(1, 137, 48, 34);
            btnMoveGuestsRight.Font = standardFont;
            btnMoveGuestsRight.Text = "Move guests down";
            AddControl(btnMoveGuestsRight);

            btnMoveGuestsLeft = new QUAVORIX.FrontEnd.Terminal.RemoteButton();
            btnMoveGuestsLeft.BackColor = System.Drawing.Color.LightGray;
            btnMoveGuestsLeft.Bounds = ScaledRectangle(1, 171, 48, 34);
            btnMoveGuestsLeft.Font = standardFont;
            btnMoveGuestsLeft.Text = "Move guests up";
            AddControl(btnMoveGuestsLeft);

            btnMoveAmountRight = new QUAVORIX.FrontEnd.Terminal.RemoteButton();
            btnMoveAmountRight.BackColor = System.Drawing.Color.LightGray;
            btnMoveAmountRight.Bounds = ScaledRectangle(1, 205, 48, 34);
            btnMoveAmountRight.Font = standardFont;
            btnMoveAmountRight.Text = "Move amount";
            AddControl(btnMoveAmountRight);

            // Cancel and OK are locals, not fields; the form reaches them only through their Click
            // handlers, and they sit below the move column at y 242 and 281 with height 37.
            QUAVORIX.FrontEnd.Terminal.RemoteButton btnCancel = new QUAVORIX.FrontEnd.Terminal.RemoteButton();
            btnCancel.BackColor = System.Drawing.Color.Red;
            btnCancel.Bounds = ScaledRectangle(1, 242, 48, 37);
            btnCancel.Font = new System.Drawing.Font("Tahoma", 11F*FontFactor, System.Drawing.FontStyle.Bold);
            btnCancel.Text = "C";
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            AddControl(btnCancel);

            QUAVORIX.FrontEnd.Terminal.RemoteButton btnContinue = new QUAVORIX.FrontEnd.Terminal.RemoteButton();
            btnContinue.BackColor = System.Drawing.Color.Green;
            btnContinue.Bounds = ScaledRectangle(1, 281, 48, 37);
            btnContinue.Font = new System.Drawing.Font("Tahoma", 11F*FontFactor, System.Drawing.FontStyle.Bold);
            btnContinue.Text = "OK";
            btnContinue.Click += new System.EventHandler(btnContinue_Click);
            AddControl(btnContinue);

            //-----------------

            lblItemQty1 = new QUAVORIX.FrontEnd.Terminal.RemoteLabel();
            lblItemQty1.Font = standardFont;
            lblItemQty1.Bounds = ScaledRectangle(50, 141, 54, 18);
            lblItemQty1.BackColor = System.Drawing.Color.White;
            lblItemQty1.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
            AddControl(lblItemQty1);


            lblTotal1 = new QUAVORIX.FrontEnd.Terminal.RemoteLabel();
            lblTotal1.Font = new System.Drawing.Font("Tahoma", 9F*FontFactor, System.Drawing.FontStyle.Bold);
            lblTotal1.Format.Alignment = System.Drawing.StringAlignment.Far;
            lblTotal1.Bounds = ScaledRectangle(104, 141, 75, 18);
            lblTotal1.BackColor = System.Drawing.Color.White;
            lblTotal1.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
            AddControl(lblTotal1);

            lblGuests1 = new QUAVORIX.FrontEnd.Terminal.RemoteLabel();
            lblGuests1.Font = standardFont;
            lblGuests1.Format.Alignment = System.Drawing.StringAlignment.Far;
            lblGuests1.Bounds = ScaledRectangle(179, 141, 60, 18);
            lblGuests1.BackColor = System.Drawing.Color.White;
            lblGuests1.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
            AddControl(lblGuests1);

            //-----------------

            lblItemQty2 = new QUAVORIX.FrontEnd.Terminal.RemoteLabel();
            lblItemQty2.Font = standardFont;
            lblItemQty2.Bounds = ScaledRectangle(50, 301, 54, 18);
            lblItemQty2.BackColor = System.Drawing.Color.White;
            lblItemQty2.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
            AddControl(lblItemQty2);


            lblTotal2 = new QUAVORIX.FrontEnd.Terminal.RemoteLabel();
            lblTotal2.Font = new System.Drawing.Font("Tahoma", 9F*FontFactor, System.Drawing.FontStyle.Bold);
            lblTotal2.Format.Alignment = System.Drawing.StringAlignment.Far;
            lblTotal2.Bounds = ScaledRectangle(104, 301, 75, 18);
            lblTotal2.BackColor = System.Drawing.Color.White;
            lblTotal2.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
            AddControl(lblTotal2);

            lblGuests2 = new QUAVORIX.FrontEnd.Terminal.RemoteLabel();
            lblGuests2.Font = standardFont;
            lblGuests2.Format.Alignment = System.Drawing.StringAlignment.Far;
            lblGuests2.Bounds = ScaledRectangle(179, 301, 60, 18);
            lblGuests2.BackColor = System.Drawing.Color.White;
            lblGuests2.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThin;
            AddControl(lblGuests2);

            //-----------------

            lbTrans1 = new QUAVORIX.FrontEnd.Terminal.RemoteListBox();
            lbTrans1.Name = "lbTrans1";
            lbTrans1.Font = standardFont;
            lbTrans1.Bounds = ScaledRectangle(50, 1, 189, 140);
            // ScrollButtonsPercentWidth is the same 8 on both lists, so their scroll buttons match
            // in width.
            lbTrans1.ScrollButtonsPercentWidth = 8;
            lbTrans1.MultiSelect = true;
            AddControl(lbTrans1);

            lbTrans2 = new QUAVORIX.FrontEnd.Terminal.RemoteListBox();
            lbTrans2.Name = "lbTrans2";
            lbTrans2.Font = standardFont;
            lbTrans2.Bounds = ScaledRectangle(50, 161, 189, 140);
            lbTrans2.MultiSelect = true;
            lbTrans2.ScrollButtonsPercentWidth = 8;
            AddControl(lbTrans2);

            #endregion'SplitterForm

        }

        #endregion

        #region" method s"

        /// <summary>
        /// Passes the built form to TerminalManager.TranslateForm; call it after construction so
        /// the control texts set in the constructor already exist.
        /// </summary>
        public void SetupForm()
        {
            QUAVORIX.FrontEnd.Terminal.TerminalManager.TranslateForm(this);
        }

        void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        void btnContinue_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Fills the upper row when leftLabels is true, otherwise the lower row; the three values
        /// are written together, so each call replaces the whole row.
        /// </summary>
        internal void SetLabels(bool leftLabels, int numGuests, decimal totalAmount, string numArticles)
        {
            if (leftLabels)
            {
                // A negative guest count blanks the label: -1 shows "", while 0 shows "0".
                if (numGuests >= 0)
                    lblGuests1.Text = numGuests.ToString();
                else
                    lblGuests1.Text = "";

                // The total goes through Trl.T with the pattern "{0:N}", and the article count is
                // a caller-formatted string shown after "#: ", for example "#: 3".
                lblTotal1.Text = QUAVORIX.Translation.Trl.T("{0:N}", totalAmount);
                lblItemQty1.Text = QUAVORIX.Translation.Trl.T("#: {0}", numArticles);
            }
            else
            {
                if (numGuests >= 0)
                    lblGuests2.Text = numGuests.ToString();
                else
                    lblGuests2.Text = "";

                lblTotal2.Text = QUAVORIX.Translation.Trl.T("{0:N}", totalAmount);
                lblItemQty2.Text = QUAVORIX.Translation.Trl.T("#: {0}", numArticles);
            }
        }

        #endregion
    }
    #endregion

    #region" RemoteChoiceList"

    /// <summary>
    /// RemoteControl dialog for a choice from a list of text.
    /// </summary>
    public class RemoteChoiceListForm : QUAVORIX.FrontEnd.Terminal.RemoteForm, QUAVORIX.FrontEnd.UserInterface.Interfaces.IObjectResult
    {
        #region" private data "

        /// <summary>
        /// Fields for a remote control.
        /// </summary>
        private readonly QUAVORIX.FrontEnd.Terminal.RemoteLabel lblMessage;

        /// <summary>
        /// The list holds either plain text rows or cell rows, depending on which kind of line
        /// SetupForm received.
        /// </summary>
        protected readonly QUAVORIX.FrontEnd.Terminal.RemoteListBox lbList;

        /// <summary>
        /// Created by the one-argument Timer constructor, so it does not fire until SetupForm calls
        /// Change; its callback runs on a thread-pool thread.
        /// </summary>
        private readonly System.Threading.Timer timerClose;

        /// <summary>
        /// Set only in SetupForm and read by AcceptObject.
        /// </summary>
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.InfoTypesHandler closeEventObjectTypes;

        /// <summary>
        /// Stored by SetupForm; GetSelectedIDs and lbList_ListClick read its mode flags and IDs.
        /// </summary>
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListParameters param;

        /// <summary>
        /// Written by lbList_ListClick and only filled in single-select mode; after a multi-select
        /// click it is null, so use GetSelectedIDs instead.
        /// </summary>
        public object SelectedItemID;

        private object objectResult;

        #endregion

        #region" props "

        /// <summary>
        /// Walks every row, visible or not, and counts selected ones; the cost grows with the list
        /// length on each read.
        /// </summary>
        public int SelectedCount
        {
            get
            {
                int selectedCount = 0;
                for (int i = 0; i < this.lbList.Count; i++)
                {
                    if (this.lbList[i].Selected)
                    {
                        selectedCount++;
                    }
                }

                return selectedCount;
            }
        }

        /// <summary>
        /// Sizes the array from SelectedCount and fills it in row order. Example: five rows with
        /// rows 1 and 3 selected give two entries, IDs[1] then IDs[3] in text-line mode, or those
        /// rows' ItemObject values in cell mode.
        /// </summary>
        public object[] GetSelectedIDs()
        {
            object[] selectedIds = new object[this.SelectedCount];
            int cnt = 0;
            for (int i = 0; i < this.lbList.Count; i++)
            {
                if (this.lbList[i].Selected)
                {
                    // In text-line mode IDs is indexed by row position, so param.IDs must have one
                    // entry per list row, in the same order. Cell lines carry their own data object.
                    selectedIds[cnt++] = (param.Lines != null && param.Lines.Count > 0)
                        ? param.IDs[i]
                        : this.lbList[i].ItemObject;
                }
            }

            return selectedIds;
        }

        #endregion

        #region" RemoteChoice constructor "

        /// <summary>
        /// Initialize the class.
        /// </summary>
        public RemoteChoiceListForm() : base()
        {
            Bounds = new System.Drawing.Rectangle(0, 0, QUAVORIX.FrontEnd.Terminal.TerminalManager.Width,
                QUAVORIX.FrontEnd.Terminal.TerminalManager.Height);
            BackColor = System.Drawing.Color.LightYellow;
            Name = "ChoiceListForm";


            //-- lbl message
            lblMessage = new QUAVORIX.FrontEnd.Terminal.RemoteLabel();
            lblMessage.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThick;
            lblMessage.Font = new System.Drawing.Font("Tahoma", 10F*FontFactor, System.Drawing.FontStyle.Bold);
            lblMessage.Bounds = ScaledRectangle(3, 3, 234, 32);
            lblMessage.Format.Alignment = System.Drawing.StringAlignment.Center;
            lblMessage.Format.LineAlignment = System.Drawing.StringAlignment.Center;
            AddControl(lblMessage);

            //-- lb list
            lbList = new QUAVORIX.FrontEnd.Terminal.RemoteListBox();
            lbList.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThick;
            // Default list font is monospaced Courier New; SetupForm replaces it when the
            // parameters carry a ListFont.
            lbList.Font = new System.Drawing.Font("Courier New", 8F*FontFactor);
            lbList.Bounds = ScaledRectangle(3, 42, 234, 275);
            lbList.ScrollButtonsPercentWidth = 9;
            lbList.ShowCloseButton = true;
            // Close, print and row clicks each end in this form's handlers, which set DialogResult
            // or the selection state.
            lbList.ListClose += new System.EventHandler(lbList_ListClose);
            lbList.ListPrint += new System.EventHandler(lbList_ListPrint);
            lbList.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(lbList_ListClick);
            AddControl(lbList);

            this.timerClose = new System.Threading.Timer(this.timerClose_Tick);
        }

        #endregion

        #region" setup dialog"

        /// <summary>
        /// Fills the dialog with the message and the list lines.
        /// </summary>
        public void SetupForm(QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListParameters p)
        {
            //Save the parameters.
            param = p;

            //setup listbox
            lbList.MultiSelect = p.MultiSelect;

            // Row height comes in as a percentage and is converted to an int for the list box.
            lbList.ItemHeightPercent = System.Convert.ToInt32(p.HeightPercent);
            lblMessage.Text = p.Message;
            this.closeEventObjectTypes = p.CloseEventObjectTypes;
            // Stretches the list to the bottom of the terminal, leaving a bottom margin equal to
            // its left margin. Example: height 320, top 42 and left 3 give 275, matching the
            // constructor's layout.
            lbList.Height = QUAVORIX.FrontEnd.Terminal.TerminalManager.Height - lbList.Top - lbList.Left;

            //Setup font
            if (p.ListFont != null)
            {
                // A caller font keeps its name but has its size multiplied by FontFactor, like
                // every other font on these forms.
                System.Drawing.Font font =
                    new System.Drawing.Font(p.ListFont.Name, p.ListFont.Size*FontFactor);
                lbList.Font = font;
            }

            // The print button appears only for printable lists; pressing it sets PrintContents
            // and closes.
            lbList.ShowPrintButton = p.Printable;

            //Setup lines
            UserInterface.Interfaces.PosListBoxItem item;
            // Plain text Lines win when non-empty; otherwise the cell lines are used, so in that
            // case CellLines must be set because its Count is read directly.
            if (p.Lines != null && p.Lines.Count > 0)
            {
                for (int i = 0; i < p.Lines.Count; i++)
                {
                    item = new UserInterface.Interfaces.PosListBoxItem(1, i, 0, false); //new cell each
                    // Two marker strings turn a row into a strikeout or dotted-strikeout separator
                    // whose text is a single space, so the marker itself is never shown.
                    if (p.Lines[i] == "*StrikeoutLine*")
                    {
                        item.Strikeout = true;
                        item.Description = " ";
                    }
                    else if (p.Lines[i] == "*DotStrikeoutLine*")
                    {
                        item.DotStrikeout = true;
                        item.Description = " ";
                    }
                    else
                    {
                        item.Description = p.Lines[i];
                    }

                    // Selectables may be shorter than Lines; rows without an entry are not
                    // selectable. Example: five lines with three flags leave rows 3 and 4
                    // unselectable.
                    if (i < p.Selectables.Count)
                    {
                        item.Selectable = p.Selectables[i];
                    }
                    else
                    {
                        item.Selectable = false;
                    }

                    lbList.AddItem(item);
                }
            }
            else
            {
                //header setup
                if (p.Header != null)
                    lbList.Header = this.CreatePosListBoxItem(p.Header, -1);

                // The header is built with index -1, outside the row numbering, while each cell
                // line gets its row index i.
                for (int i = 0; i < p.CellLines.Count; i++)
                {
                    item = this.CreatePosListBoxItem(p.CellLines[i], i);

                    lbList.AddItem(item);
                }
            }

            // ShowLast scrolls to the final row; otherwise TopIndex is reset to 0 so the list
            // opens at its first row.
            if (p.ShowLast)
            {
                lbList.ShowLastItem();
            }
            else
            {
                lbList.TopIndex = 0; // Make sure we're at the top of the list
            }

            if (p.AutoCloseTimeout != int.MaxValue)
            {
                // The seconds are turned into milliseconds, and the same value is used as the
                // period. int.MaxValue means no auto close. Values from about 2147484 seconds
                // upward are held to the longest timer interval.
                int interval = UserInterface.UserInterfaceHelper.SecondsToTimerInterval(p.AutoCloseTimeout);
                // Due time and period are the same, but timerClose_Tick turns the timer off on its
                // first firing, so the dialog closes once after the timeout.
                this.timerClose.Change(interval, interval);
            }
        }

        #endregion

        /// <summary>
        /// Turns one ChoiceListLine into a list item, used both for the header (index -1) and for
        /// each cell row.
        /// </summary>
        private QUAVORIX.FrontEnd.UserInterface.Interfaces.PosListBoxItem CreatePosListBoxItem(
            QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListLine cellLine, int index)
        {
            QUAVORIX.FrontEnd.UserInterface.Interfaces.PosListBoxItem item =
                new UserInterface.Interfaces.PosListBoxItem(1, index, 0, false);

            // Colors are copied only when they differ from Transparent background or Black text,
            // so lines left at those values keep the item's own colors.
            if (cellLine.BackgroundColor != System.Drawing.Color.Transparent)
            {
                item.BackColor = cellLine.BackgroundColor;
            }

            if (cellLine.ForegroundColor != System.Drawing.Color.Black)
            {
                item.ForeColor = cellLine.ForegroundColor;
            }

            foreach (QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListLineCell cell in cellLine.Cells)
            {
                QUAVORIX.FrontEnd.UserInterface.Interfaces.PosListBoxItemCell addCell =
                    new UserInterface.Interfaces.PosListBoxItemCell(cell.Text, cell.Alignment, cell.WidthPercent);
                // All sets the four sides; any other value except None is matched by its lowercase
                // name, so a value whose name contains Top and Left draws only those two sides.
                if (cell.DrawGrid == QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListLineCellGrid.All)
                {
                    addCell.DrawGrid.DrawTop = true;
                    addCell.DrawGrid.DrawLeft = true;
                    addCell.DrawGrid.DrawRight = true;
                    addCell.DrawGrid.DrawBottom = true;
                }
                else if (cell.DrawGrid != QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListLineCellGrid.None)
                {
                    string drawGrid = cell.DrawGrid.ToString().ToLower();
                    addCell.DrawGrid.DrawTop = drawGrid.Contains("top");
                    addCell.DrawGrid.DrawBottom = drawGrid.Contains("bottom");
                    addCell.DrawGrid.DrawLeft = drawGrid.Contains("left");
                    addCell.DrawGrid.DrawRight = drawGrid.Contains("right");
                }

                item.AddItemCell(addCell);
            }

            // DataObject becomes the row's ItemObject, which GetSelectedIDs and lbList_ListClick
            // return for cell rows.
            item.Selectable = cellLine.Selectable;
            item.ItemObject = cellLine.DataObject;

            return item;
        }

        /// <summary>
        /// Selects an item and closes the dialog in case of selection only.
        /// </summary>
        private void lbList_ListClick(QUAVORIX.FrontEnd.UserInterface.Interfaces.PosListBoxItem item)
        {
            // Clicks on unselectable rows change nothing, though CloseOnClick below still ends the
            // dialog for them.
            if (item.Selectable)
            {
                // Toggles the row, so clicking a selected row deselects it.
                item.Selected = !item.Selected;
                this.SelectedItemID = null;
                if (!param.MultiSelect)
                {
                    // In single-select mode every other row is cleared, so at most one row stays
                    // selected.
                    for (int i = 0; i < lbList.Count; i++)
                    {
                        if (!object.ReferenceEquals(lbList[i], item))
                        {
                            lbList[i].Selected = false;
                        }
                    }

                    // Looks for the selected row only among the visible rows TopIndex to
                    // BottomIndex; if the click just deselected the row, none is found and
                    // SelectedItemID stays null.
                    for (int i = this.lbList.TopIndex; i <= this.lbList.BottomIndex; i++)
                    {
                        if (this.lbList[i].Selected)
                        {
                            // Uses the row's ItemObject when CellLines is set, otherwise param.IDs
                            // indexed by row position.
                            if (param.CellLines != null)
                            {
                                this.SelectedItemID = this.lbList[i].ItemObject;
                                break;
                            }
                            else
                            {
                                this.SelectedItemID = param.IDs[i];
                                break;
                            }
                        }
                    }
                }

                // Redraws the list so the toggled and cleared selections appear.
                lbList.Refresh();
            }

            // With CloseOnClick any click ends the dialog with OK, whether or not the row was
            // selectable.
            if (param.CloseOnClick)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Close the dialog.
        /// </summary>
        private void lbList_ListClose(object sender, System.EventArgs e)
        {
            // The close button ends with OK, the same result as a selection, so SelectedItemID or
            // GetSelectedIDs show whether anything was chosen.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Print the list.
        /// </summary>
        private void lbList_ListPrint(object sender, System.EventArgs e)
        {
            // PrintContents is set before DialogResult so it is already true when the caller sees
            // the dialog end.
            this.PrintContents = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Set to true only by the print button and never reset within this class.
        /// </summary>
        public bool PrintContents { get; private set; }

        /// <summary>
        /// Change(-1, -1) stops the timer for good before closing, so the periodic timer cannot
        /// fire again and set the result a second time.
        /// </summary>
        private void timerClose_Tick(object sender)
        {
            this.timerClose.Change(-1, -1);
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #region" IObjectResult "

        /// <summary>
        /// Delegates to the close-event type handler stored by SetupForm.
        /// </summary>
        public bool AcceptObject(object o)
        {
            return this.closeEventObjectTypes.HandlesObject(o);
        }

        /// <summary>
        /// Setting the value stores it and ends the dialog with OK; SelectedItemID is left
        /// unchanged here.
        /// </summary>
        public object ObjectResult
        {
            get
            {
                return this.objectResult;
            }
            set
            {
                this.objectResult = value;
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }
        #endregion

    }
    #endregion

    #region" RemoteChoiceGrid"

    /// <summary>
    /// RemoteControl dialog for a choice from a grid of buttons.
    /// </summary>
    internal class RemoteChoiceGridForm : QUAVORIX.FrontEnd.Terminal.RemoteForm, QUAVORIX.FrontEnd.UserInterface.Interfaces.IObjectResult
    {
        #region" private data "

        /// <summary>
        /// Fields for a remote control.
        /// </summary>
        private readonly QUAVORIX.FrontEnd.Terminal.RemoteLabel lblMessage;

        /// <summary>
        /// Holds the pressed button's Tag: null for Close, -1 for the abort button, an IDs entry
        /// for a choice, or the object set through ObjectResult.
        /// </summary>
        public object SelectedItemID;

        private QUAVORIX.FrontEnd.UserInterface.Interfaces.InfoTypesHandler closeEventObjectTypes;

        private object objectResult;
        #endregion

        #region" RemoteChoiceGrid constructor "

        /// <summary>
        /// Initialize the class.
        /// </summary>
        public RemoteChoiceGridForm()
        {
            //initialize form
            this.Bounds = new System.Drawing.Rectangle(0, 0, QUAVORIX.FrontEnd.Terminal.TerminalManager.Width,
                QUAVORIX.FrontEnd.Terminal.TerminalManager.Height);
            this.BackColor = System.Drawing.Color.LightYellow;
            this.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThick;

            this.Name = "ChoiceGridForm";

            //-- lbl message
            lblMessage = new QUAVORIX.FrontEnd.Terminal.RemoteLabel();
            lblMessage.BorderStyle = QUAVORIX.FrontEnd.Terminal.BorderStyles.BorderThick;
            lblMessage.Font = new System.Drawing.Font("Tahoma", 9F*FontFactor, System.Drawing.FontStyle.Bold);
            // The message label starts one line (18 units) high; SetupForm multiplies its height
            // by the message's line count.
            lblMessage.Bounds = ScaledRectangle(2, 2, 236, 18);
            lblMessage.Format.Alignment = System.Drawing.StringAlignment.Center;
            lblMessage.Format.LineAlignment = System.Drawing.StringAlignment.Center;
            AddControl(lblMessage);
        }

        #endregion

        #region" setup dialog"

        /// <summary>
        /// Fills the dialog with the message and one button per choice.
        /// </summary>
        public void SetupForm(UserInterface.Interfaces.ChoiceGridParameters p)
        {
            lblMessage.Text = p.Message;
            // Height grows with the number of '\n'-separated lines: "A\nB" gives 2, doubling it.
            // Message must not be null, since Split is called on it.
            lblMessage.Height *= p.Message.Split('\n').Length;

            int numElements;
            // The fixed buttons are counted first: Close takes slot 0 and the abort button the
            // next slot.
            if (p.ShowCloseButton)
                numElements = 1;
            else
                numElements = 0;

            if (p.ShowInterruptMacroButton)
                numElements++;

            int rows, columns;
            // off is the number of fixed buttons and is subtracted from cnt to index Lines and
            // IDs. Example: with both fixed buttons off is 2, so cnt 2 shows Lines[0].
            int off = numElements;
            numElements += p.Lines.Count;

            // Capped at 32 buttons, a 4 by 8 grid; extra lines are not shown. Example: two fixed
            // buttons and 40 lines give 32 buttons showing Lines[0] to Lines[29].
            if (numElements > 32)
            {
                numElements = 32;
            }
            GetRowsColumns(numElements, out rows, out columns);

            // Button size comes from a 4 by 8 grid over the terminal area below the message, less
            // a 2-unit gap. Example: width 240 gives 236/4 = 59, then 57; height 320 with label
            // bottom 20 gives 296/8 = 37, then 35.
            int buttonWidth = (QUAVORIX.FrontEnd.Terminal.TerminalManager.Width - 4)/4;
            int buttonHeight = (QUAVORIX.FrontEnd.Terminal.TerminalManager.Height - lblMessage.Bottom - 4)/8;

            buttonHeight -= 2;
            buttonWidth -= 2;

            //Width is 4 buttons + distance left and right
            QUAVORIX.FrontEnd.Terminal.TerminalManager.CenterWindowByMouse(
                this, 4 + columns*(buttonWidth + 2),
                lblMessage.Bottom + 4 + rows*(buttonHeight + 2),
                true);
            // The window is first resized to the used grid, width 4 + columns*(buttonWidth + 2)
            // (with 3 columns and width 57: 4 + 3*59 = 181), then the label is fitted to it with
            // equal margins on both sides.
            lblMessage.Width = Width - (lblMessage.Left*2);

            int cnt = 0;
            // iaSet makes sure only one abort button is made: at slot 0 when there is no Close
            // button, at slot 1 after it.
            bool iaSet = false;
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < columns; col++)
                {
                    if (cnt < numElements)
                    {
                        QUAVORIX.FrontEnd.Terminal.RemoteButton button = new QUAVORIX.FrontEnd.Terminal.RemoteButton();
                        button.Font = new System.Drawing.Font("Tahoma", 9F*FontFactor);
                        // Button rectangles use these unscaled pixel values, not ScaledRectangle,
                        // because the sizes already come from the terminal dimensions.
                        button.Bounds = new System.Drawing.Rectangle(2 + col*(buttonWidth + 2),
                            lblMessage.Bottom + 2 + row*(buttonHeight + 2), buttonWidth, buttonHeight);
                        if (cnt == 0 && p.ShowCloseButton)
                        {
                            button.Tag = null;
                            button.Text = QUAVORIX.Translation.Trl.T("Close");
                            button.BackColor = System.Drawing.Color.Red;
                        }
                        else if ((cnt == 0 || cnt == 1) && p.ShowInterruptMacroButton && !iaSet)
                        {
                            iaSet = true;
                            button.Tag = -1;
                            button.Text = QUAVORIX.Translation.Trl.T("Abort operations");
                            button.BackColor = System.Drawing.Color.Coral;
                        }
                        else
                        {
                            // Choice buttons take text and Tag from Lines and IDs at cnt - off, so
                            // IDs needs at least as many entries as the shown lines.
                            button.Tag = p.IDs[cnt - off];
                            button.Text = p.Lines[cnt - off];
                            button.BackColor = System.Drawing.Color.LightGray;
                        }

                        button.Click += new System.EventHandler(Button_Click);
                        AddControl(button);
                        cnt++;
                    }
                }
            }

            // Stored last; AcceptObject depends on it, so it works only after SetupForm has run.
            closeEventObjectTypes = p.CloseEventObjectTypes;
        }

        /// <summary>
        /// Rows are numElements divided by 4 rounded up, and columns are 4 once there are at least
        /// four buttons, otherwise the count itself. Examples: 6 gives 2 rows of 4 columns, 3 gives
        /// 1 row of 3, and 0 gives 0 and 0 so no buttons are placed.
        /// </summary>
        void GetRowsColumns(int numElements, out int rows, out int columns)
        {
            rows = numElements/4;
            if (rows > 0)
            {
                columns = 4;
            }
            else
            {
                columns = numElements%4;
            }

            if (numElements%4 > 0)
            {
                rows += 1;
            }
        }

        #endregion

        private void Button_Click(object sender, System.EventArgs e)
        {
            // The Tag becomes the result: null for Close, -1 for abort, or the line's ID.
            SelectedItemID = ((QUAVORIX.FrontEnd.Terminal.RemoteButton)sender).Tag;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        public bool AcceptObject(object o)
        {
            return this.closeEventObjectTypes.HandlesObject(o);
        }

        /// <summary>
        /// Unlike the list form, setting ObjectResult also writes SelectedItemID, so callers
        /// reading SelectedItemID see the supplied object.
        /// </summary>
        public object ObjectResult
        {
            get
            {
                return this.objectResult;
            }
            set
            {
                this.SelectedItemID = value;
                this.objectResult = value;
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }
    }
    #endregion
} /* end namespace */
