/*
 * Shows the text lines passed in ChoiceListParameters as items in a PosListBox, with a message
 * label above and search controls below, and ends with a DialogResult. The constructor builds the
 * layout and switches to portrait if needed. SetupForm must then run before the form is shown,
 * because it stores the BLogic and parameters the event handlers read. The three search handlers
 * share currentItemIndex through SearchText to step between matches. The close, click, print and
 * auto-close paths all end the dialog only by setting DialogResult, and the auto-close timer is
 * created in SetupForm and released in Dispose.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using System.Threading;
using System.Drawing;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Translation;

/*
 * Form to show journal infos.
 * */

namespace QUAVORIX.FrontEnd
{
  /// <summary>
  /// Dialog that lists journal lines and lets the user search them. The search ignores case, and
  /// only the current match is highlighted.
  /// </summary>
  public class ShowJournalForm : Form
	{
		/// <summary>
		/// Stays null until SetupForm runs, and lbList_ListClick reads CloseOnClick from it.
		/// </summary>
		private QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListParameters param;
		/// <summary>
		/// Used by the search handlers for the keypad and the not-found message, so it must be set
		/// by SetupForm before any search button is pressed.
		/// </summary>
		private BLogic BL;
		/// <summary>
		/// One-shot timer, created only when an auto-close timeout applies, otherwise null.
		/// </summary>
		private System.Threading.Timer timerClose;
		private System.ComponentModel.IContainer components = null;
		private Label lblMessage;
		private PosListBox lbList;
		private PosButton2 btnSearchText;
        private PosButton2 btnSearchNext;
        private PosButton2 btnSearchPrevious;
        private Label lblSearchText;
        /// <summary>
        /// Index of the highlighted match, or -1 when there is none. Next and previous searches
        /// continue from here.
        /// </summary>
        private int currentItemIndex = -1;
		/// <summary>
		/// Portrait conversion runs before SetupForm, so SetupForm can leave the portrait bounds
		/// alone.
		/// </summary>
		public ShowJournalForm()
		{
			InitializeComponent();
			if (UserInterfaceHelper.IsPortraitTemplate)
			{
				ConvertToPortrait();
			}
			UserInterfaceHelper.TranslateForm(this);
		}

        /// <summary>
        /// Counts the '\n' separators plus one: "A\nB\nC" gives 3, an empty string gives 1, and a
        /// trailing newline adds an extra line. A null text throws NullReferenceException, so
        /// p.Message must not be null.
        /// </summary>
        private int CountLines(string text)
        {
            return text.Split('\n').Length;
        }

		/* Setup the form contents. */
		public void SetupForm(BLogic bl, ChoiceListParameters p)
		{
            // SetupForm is meant to run once per form, since items are appended and the label and
            // list offsets are applied again on each call.
            BL = bl;
			Text = " ";
			param = p;
			lbList.MultiSelect = p.MultiSelect;
			// Int32.MaxValue in either dimension keeps the default size. In portrait mode the
			// bounds set by ConvertToPortrait stay untouched.
			if ((p.Height == Int32.MaxValue) || (p.Width == Int32.MaxValue))
			{
                if (!UserInterfaceHelper.IsPortraitTemplate)
                {
                    Bounds = UserInterfaceHelper.ApplicationAreaSmall(50,0);
                }
			}
			else
			{
				// lbList is anchored on all four sides, so changing the form size here also
				// resizes the list before the message adjustment below.
				Height = p.Height;
				Width = p.Width;
				UserInterfaceHelper.CenterWindow(this);
			}
			lblMessage.Text = p.Message;
			PosListBoxItem item;
            int oldLabelHeight = lblMessage.Height;
            // The label grows by one line height per message line, and the list moves down and
            // shrinks by the same amount. For example, a 35 px label with a three-line message
            // becomes 105 px, and the list moves down 70 px and loses 70 px of height.
            int nrLines = CountLines(p.Message);
            lblMessage.Height = oldLabelHeight * nrLines;
            // A one-line message multiplies the height by 1, so the label keeps its size and the
            // list does not move.
            if (nrLines > 1)
            {
                lbList.Top += (oldLabelHeight * (nrLines - 1));
                lbList.Height -= (oldLabelHeight * (nrLines - 1));
            }

			if (p.ListFont != null)
				lbList.Font = p.ListFont;
			lbList.ItemHeightPercent = p.HeightPercent;
			// Int32.MaxValue keeps the designer width of 8 percent.
			if (p.ScrollButtonsPercentWidth != Int32.MaxValue)
				lbList.ScrollButtonsPercentWidth = p.ScrollButtonsPercentWidth ;
            lbList.ShowPrintButton = p.Printable; 
			lbList.ShowSelectAllButton = p.SelectAllEnabled; 
			PosListBoxItem firstselected = null;
			// With no lines the list stays empty and only TopIndex is reset. When Lines has
			// entries, Selectables and Selected must be non-null, because their Count is read
			// without a check.
			if ((p.Lines != null) && (p.Lines.Count > 0))
			{
				for (int i = 0; i < p.Lines.Count; i++)
				{
					item = new PosListBoxItem(1, i, 0, false);
                    // These marker lines are drawn as a strikeout line with a blank description.
                    // The marker text is never shown.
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
					// Selectables and Selected may be shorter than Lines. Missing entries count as
					// false.
					if (i < p.Selectables.Count)
						item.Selectable = p.Selectables[i];
					else item.Selectable = false;
					if (i < p.Selected.Count)
						item.Selected = p.Selected[i];
					else item.Selected = false;
					// Only the earliest selected item is kept, so Selected = [false, true, true]
					// scrolls to item 1.
					if ((item.Selected) && (firstselected == null)) firstselected = item;
					lbList.AddItem(item);
				}
			}
            // ShowLast wins over scrolling to the first selected item.
            if (p.ShowLast)
            {
                lbList.ShowLastItem();
            }
			else if (firstselected != null)
				lbList.ShowItem(firstselected);
			else
				lbList.TopIndex = 0;

			// Applying the skin would replace the list font, so it is saved and restored.
			Font listBoxFont = lbList.Font;
			SkinHelper.ApplySkinToForm(this);
			lbList.Font = listBoxFont;

            // The timeout is in seconds and is capped at MaximumOpenTime. A value of 0 or
            // Int32.MaxValue means no auto close. A value of 30 fires once after 30000 ms.
            p.AutoCloseTimeout = Math.Min(p.AutoCloseTimeout, ChoiceListParameters.MaximumOpenTime);
            if ((p.AutoCloseTimeout != 0) && (p.AutoCloseTimeout < Int32.MaxValue))
				timerClose = new System.Threading.Timer(new TimerCallback(TimerClose), null, UserInterfaceHelper.SecondsToTimerInterval(p.AutoCloseTimeout), Timeout.Infinite);
		}

		/// <summary>
		/// Without CloseOnClick a click leaves the dialog open.
		/// </summary>
		private void lbList_ListClick(PosListBoxItem item)
		{
			if (param.CloseOnClick)
				DialogResult = DialogResult.OK;
		}

		private void lbList_ListClose(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void ShowJournalForm_VisibleChanged(object sender, System.EventArgs e)
		{
			UserInterfaceHelper.UpdateFormsStack(this);
		}

		/// <summary>
		/// Runs on a thread-pool thread. BeginInvoke needs a window handle, hence the early return,
		/// and the catch covers a handle destroyed between that check and the call. The delegate
		/// checks again on the UI thread because the form may have closed in the meantime.
		/// </summary>
		private void TimerClose(object state)
		{
			if (IsDisposed || !IsHandleCreated)
				return;
			try
			{
				BeginInvoke((MethodInvoker)delegate
				{
					if (!IsDisposed && Visible)
						DialogResult = DialogResult.OK;
				});
			}
			catch (InvalidOperationException)
			{
			}
		}

		private void lbList_ListPrint(object sender, EventArgs e)
		{
			// Ignore tells the caller that print was pressed rather than close.
			DialogResult = DialogResult.Ignore;
		}

        private void btnSearchText_Click(object sender, EventArgs e)
        {
            // The previous search text is the default value, so the user can edit it instead of
            // retyping.
            KeypadParameters p = new KeypadParameters(Trl.T("Enter search text"), 999);
            p.DefaultValue = lblSearchText.Text;
            KeypadResult result;
            // When AlphaKeypad returns false, the search text, highlight and index are left
            // unchanged.
            if (BL.AlphaKeypad(p, out result))
            {
                lblSearchText.Text = result.StringValue;
                // Clearing the old highlight and resetting the index makes a new search start at
                // the top.
                if (currentItemIndex >= 0)
                {
                    lbList[currentItemIndex].BackColor = Color.White;
                }
                currentItemIndex = -1;
                SearchText(lblSearchText.Text, true);
            }
        }

        private void btnSearchNext_Click(object sender, EventArgs e)
        {
            // An empty label means no search text has been entered yet, so the button does
            // nothing.
            if (!String.IsNullOrEmpty(lblSearchText.Text))
            {
                SearchText(lblSearchText.Text, true);
            }
        }

        private void btnSearchPrevious_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(lblSearchText.Text))
            {
                SearchText(lblSearchText.Text, false);
            }
        }

        private void SearchText(string text, bool forward)
        {
            // Both the search text and each description are lowered, so "cash" matches "CASH
            // 10.00".
            text = text.ToLower();
            int resultIndex = -1;
            if (forward)
            {
                int len = lbList.Count;
                // A forward search starts just after the current match, or at item 0 when there is
                // none.
                int startIndex = currentItemIndex >= 0 ? currentItemIndex + 1 : 0;
                // With currentItemIndex 4 and 10 items, items 5 to 9 are scanned.
                for (int i = startIndex; i < len; i++)
                {
                    if (lbList[i].Description.ToLower().Contains(text))
                    {
                        resultIndex = i;
                        break;
                    }
                }
            }
            else
            {
                int len = lbList.Count;
                // A backward search starts just before the current match, or at the last item when
                // there is none.
                int startIndex = currentItemIndex >= 0 ? currentItemIndex - 1 : len - 1;
                // With currentItemIndex 0 the start is -1, the loop does not run, and the
                // not-found message is shown.
                for (int i = startIndex; i >= 0; i--)
                {
                    if (lbList[i].Description.ToLower().Contains(text))
                    {
                        resultIndex = i;
                        break;
                    }
                }
            }

            // The old highlight is removed even when nothing is found. The index stays, so the
            // next press searches from the same point.
            if (currentItemIndex >= 0)
            {
                lbList[currentItemIndex].BackColor = Color.White;
            }

            // The match is highlighted, scrolled into view and stored as the starting point for
            // the next search.
            if (resultIndex >= 0)
            {
                PosListBoxItem item = lbList[resultIndex];
                item.BackColor = Color.Yellow;
                lbList.ShowItem(item);
                currentItemIndex = resultIndex;
            }
            else
            {
                // The search does not wrap around past either end of the list.
                BL.MsgInfo(Trl.T("Search text not found"), Int32.MaxValue);
            }
            // BackColor changes on items alone may not repaint the list, so it is invalidated.
            lbList.Invalidate();
        }

        /// <summary>
        /// In portrait mode the search controls are hidden and the list extends to the bottom of
        /// the form.
        /// </summary>
        private void ConvertToPortrait()
        {
                // Called only from the constructor, before SetupForm sizes anything.
                this.SuspendLayout();
                this.Bounds = UserInterfaceHelper.ApplicationArea;
                btnSearchText.Visible = false;
                btnSearchNext.Visible = false;
                btnSearchPrevious.Visible = false;
                lblSearchText.Visible = false;
                // The list takes the space freed by the hidden search controls.
                lbList.Height = this.Height - lbList.Top;
				this.ResumeLayout();
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing && (timerClose != null))
			{
				// After disposal the timer cannot fire again. A callback that is already running
				// is handled by the IsDisposed check in TimerClose.
				timerClose.Dispose();
				timerClose = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The search buttons and label are anchored to the bottom, so they stay
		/// below the list when the form is resized. The list events are wired here to the close,
		/// click and print handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.lbList = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
			this.btnSearchText = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.btnSearchNext = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.btnSearchPrevious = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.lblSearchText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblMessage.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblMessage.Location = new System.Drawing.Point(12, 8);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(707, 35);
			this.lblMessage.TabIndex = 3;
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbList
			// 
			this.lbList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbList.AutomaticScrollHandling = true;
			this.lbList.BackColor = System.Drawing.SystemColors.Window;
			this.lbList.ButtonsColor = System.Drawing.SystemColors.Control;
			this.lbList.ButtonsOnLeft = false;
			this.lbList.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
			this.lbList.DefaultListBackColor = System.Drawing.Color.White;
			this.lbList.DisableAlternateColors = false;
			this.lbList.Font = new System.Drawing.Font("Lucida Console", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lbList.Header = null;
			this.lbList.ItemHeightPercent = 130F;
			this.lbList.Location = new System.Drawing.Point(12, 54);
			this.lbList.MinimumSize = new System.Drawing.Size(50, 40);
			this.lbList.MultiSelect = false;
			this.lbList.Name = "lbList";
			this.lbList.ScrollButtonsPercentWidth = 8;
			this.lbList.ShowCloseButton = true;
			this.lbList.ShowPrintButton = false;
			this.lbList.ShowSelectAllButton = false;
			this.lbList.ShowTrainingBackground = false;
			this.lbList.Size = new System.Drawing.Size(707, 348);
			this.lbList.TabIndex = 2;
			this.lbList.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.lbList_ListClick);
			this.lbList.ListClose += new System.EventHandler(this.lbList_ListClose);
			this.lbList.ListPrint += new System.EventHandler(this.lbList_ListPrint);
			// 
			// btnSearchText
			// 
			this.btnSearchText.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnSearchText.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSearchText.DrawFocusRectangle = false;
			this.btnSearchText.DrawShadow = false;
			this.btnSearchText.Font = new System.Drawing.Font("Arial Black", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnSearchText.ForcedParent = null;
			this.btnSearchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSearchText.Image = null;
			this.btnSearchText.InvertedColors = false;
			this.btnSearchText.Location = new System.Drawing.Point(12, 408);
			this.btnSearchText.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnSearchText.Name = "btnSearchText";
			this.btnSearchText.Size = new System.Drawing.Size(223, 52);
			this.btnSearchText.TabIndex = 19;
			this.btnSearchText.TabStop = false;
			this.btnSearchText.Text = "Search text";
			this.btnSearchText.Click += new System.EventHandler(this.btnSearchText_Click);
			// 
			// btnSearchNext
			// 
			this.btnSearchNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnSearchNext.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSearchNext.DrawFocusRectangle = false;
			this.btnSearchNext.DrawShadow = false;
			this.btnSearchNext.Font = new System.Drawing.Font("Arial Black", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnSearchNext.ForcedParent = null;
			this.btnSearchNext.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSearchNext.Image = null;
			this.btnSearchNext.InvertedColors = false;
			this.btnSearchNext.Location = new System.Drawing.Point(241, 466);
			this.btnSearchNext.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnSearchNext.Name = "btnSearchNext";
			this.btnSearchNext.Size = new System.Drawing.Size(223, 52);
			this.btnSearchNext.TabIndex = 20;
			this.btnSearchNext.TabStop = false;
			this.btnSearchNext.Text = "Search next";
			this.btnSearchNext.Click += new System.EventHandler(this.btnSearchNext_Click);
			// 
			// btnSearchPrevious
			// 
			this.btnSearchPrevious.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnSearchPrevious.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSearchPrevious.DrawFocusRectangle = false;
			this.btnSearchPrevious.DrawShadow = false;
			this.btnSearchPrevious.Font = new System.Drawing.Font("Arial Black", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnSearchPrevious.ForcedParent = null;
			this.btnSearchPrevious.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSearchPrevious.Image = null;
			this.btnSearchPrevious.InvertedColors = false;
			this.btnSearchPrevious.Location = new System.Drawing.Point(12, 466);
			this.btnSearchPrevious.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnSearchPrevious.Name = "btnSearchPrevious";
			this.btnSearchPrevious.Size = new System.Drawing.Size(223, 52);
			this.btnSearchPrevious.TabIndex = 21;
			this.btnSearchPrevious.TabStop = false;
			this.btnSearchPrevious.Text = "Search prev.";
			this.btnSearchPrevious.Click += new System.EventHandler(this.btnSearchPrevious_Click);
			// 
			// lblSearchText
			// 
			this.lblSearchText.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblSearchText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSearchText.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
			this.lblSearchText.Location = new System.Drawing.Point(241, 408);
			this.lblSearchText.Name = "lblSearchText";
			this.lblSearchText.Size = new System.Drawing.Size(483, 52);
			this.lblSearchText.TabIndex = 22;
			this.lblSearchText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ShowJournalForm
			// 
			this.ClientSize = new System.Drawing.Size(731, 530);
			this.ControlBox = false;
			this.Controls.Add(this.lblSearchText);
			this.Controls.Add(this.btnSearchPrevious);
			this.Controls.Add(this.btnSearchNext);
			this.Controls.Add(this.btnSearchText);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.lbList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ShowJournalForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = false;
			this.VisibleChanged += new System.EventHandler(this.ShowJournalForm_VisibleChanged);
			this.ResumeLayout(false);
		}
	}
}
