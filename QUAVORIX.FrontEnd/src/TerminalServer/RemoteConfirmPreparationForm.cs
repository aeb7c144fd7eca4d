/*
 * Shows a full-screen confirmation page with a bold message, a scrollable list built from the
 * caller's rows of cells, and Confirm / Show again buttons. The caller constructs the form and
 * then calls SetupForm, which stores the parameters, fills the list and arms an auto-close timer
 * unless AutoCloseTimeout is int.MaxValue. Confirm and the list's close button end the dialog with
 * OK, while Show again and the timer end it with Cancel, and each of these paths stops the timer
 * first. The list's print button leaves the form open and raises OnPrintButtonPress with the
 * stored parameters.
 */
using System;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.Translation;
using System.Drawing;
using System.Threading;
using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.TerminalServer
{
    public class RemoteConfirmPreparationForm : RemoteForm
    {
        #region Fields


        private RemoteLabel lblMessage;
        protected RemoteListBox lbList;
        private RemoteButton btnConfirm;
        private RemoteButton btnShowAgain;

        /// <summary>
        /// Threading timer whose callback runs off the form's own event handlers; it stays stopped
        /// until SetupForm calls Change on it.
        /// </summary>
        private Timer timerClose;
        /// <summary>
        /// Kept from SetupForm so that lbList_ListPrint can hand the same parameters to print
        /// subscribers; it is null until SetupForm runs.
        /// </summary>
        private ConfirmPreparationParameters param;

        #endregion

        #region Constructor

        public RemoteConfirmPreparationForm()
        {
            // The form covers the whole terminal area, with its origin at the top-left corner.
            this.Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
            this.BackColor = Color.LightYellow;
            this.Name = "RemoteConfirmPreparationForm";

            this.lblMessage = new RemoteLabel();
            this.lblMessage.BorderStyle = BorderStyles.BorderThin;
            this.lblMessage.Font = new Font("Tahoma", 10 * FontFactor, FontStyle.Bold);
            this.lblMessage.Bounds = ScaledRectangle(3, 3, 234, 32);
            this.lblMessage.Format.Alignment = StringAlignment.Center;
            this.lblMessage.Format.LineAlignment = StringAlignment.Center;
            this.AddControl(this.lblMessage);

            this.lbList = new RemoteListBox();
            this.lbList.BorderStyle = BorderStyles.BorderThin;
            this.lbList.Font = new Font("Courier New", 8 * FontFactor);
            this.lbList.Bounds = ScaledRectangle(3, 42, 234, 100);
            this.lbList.ScrollButtonsPercentWidth = 9;
            this.lbList.ShowCloseButton = true;
            // The list box has its own close and print buttons, which are wired to handlers that
            // close the dialog or raise the print event.
            this.lbList.ListClose += new EventHandler(lbList_ListClose);
            this.lbList.ListPrint += new EventHandler(lbList_ListPrint);
            this.AddControl(lbList);

            this.btnConfirm = new RemoteButton();
            this.btnConfirm.BorderStyle = BorderStyles.BorderThin;
            this.btnConfirm.Font = new Font("Courier New", 8 * FontFactor);
            this.btnConfirm.BackColor = System.Drawing.Color.FromName("Control");
            this.btnConfirm.ForeColor = Color.Black;
            this.btnConfirm.Text = Trl.T("Confirm");
            this.btnConfirm.Bounds = ScaledRectangle(3, 292, 110, 25);
            this.btnConfirm.Click += new EventHandler(btnConfirm_Click);
            this.AddControl(btnConfirm);

            this.btnShowAgain = new RemoteButton();
            this.btnShowAgain.BorderStyle = BorderStyles.BorderThin;
            this.btnShowAgain.Font = new Font("Courier New", 8 * FontFactor);
            this.btnShowAgain.BackColor = System.Drawing.Color.FromName("Control");
            this.btnShowAgain.ForeColor = Color.Black;
            this.btnShowAgain.Text = Trl.T("Show again");
            this.btnShowAgain.Bounds = ScaledRectangle(127, 292, 110, 25);
            this.btnShowAgain.Click += new EventHandler(btnShowAgain_Click);
            this.AddControl(btnShowAgain);

            // Creating the timer with only a callback leaves it without a due time, so nothing
            // fires until SetupForm gives it an interval.
            this.timerClose = new Timer(new TimerCallback(timerClose_Tick));
        }
        private void btnShowAgain_Click(object sender, EventArgs e)
        {
            // Stopping the timer before setting the result keeps a pending auto-close tick from
            // later overwriting this choice with Cancel.
            timerClose.Change(-1, -1);
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            timerClose.Change(-1, -1);
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        #endregion

        #region Methods

        public void SetupForm(ConfirmPreparationParameters p)
        {
            param = p;

            // The caller's height percentage may be fractional, and Convert.ToInt32 rounds it to
            // the whole number the list box expects.
            lbList.ItemHeightPercent = Convert.ToInt32(p.HeightPercent);
            this.lblMessage.Text = p.Message;
            // Stretches the list down from its top edge. For example, with a terminal height of
            // 320, Top 42 and Left 3, the height is 320 - 42 - 6 - 25 = 247, which leaves a margin
            // plus a 25-unit strip at the bottom.
            this.lbList.Height = TerminalManager.Height - lbList.Top - lbList.Left * 2 - 25;

            // A caller-supplied font replaces the Courier New set in the constructor. When
            // ListFont is null, that default is kept.
            if (p.ListFont != null)
                lbList.Font = p.ListFont;

            //creo la lista delle linee
            for (int i = 0; i < p.CellLines.Count; i++)
            {
                //creo la linea
                PosListBoxItem item = new PosListBoxItem(1, i, 0, false);

                ChoiceListLine currentList = p.CellLines[i];

                //aggiungo le linee
                foreach (ChoiceListLineCell line in currentList.Cells)
                {
                    PosListBoxItemCell poscell = new PosListBoxItemCell(line.Text, line.Alignment, line.WidthPercent);

                    // FullGrid turns on all four edges and Empty turns on none. Any other value is
                    // decoded from its name by the checks below.
                    if (line.DrawGrid == ChoiceListLineCellGrid.FullGrid)
                    {
                        poscell.DrawGrid.DrawTop = true;
                        poscell.DrawGrid.DrawLeft = true;
                        poscell.DrawGrid.DrawRight = true;
                        poscell.DrawGrid.DrawBottom = true;
                    }
                    else if (line.DrawGrid != ChoiceListLineCellGrid.Empty)
                    {
                        // Each edge is drawn when the lowercased enum name contains that side's
                        // word, so a value whose name holds both "top" and "bottom" draws just
                        // those two edges.
                        poscell.DrawGrid.DrawTop = line.DrawGrid.ToString().ToLower().IndexOf("top") >= 0;
                        poscell.DrawGrid.DrawBottom = line.DrawGrid.ToString().ToLower().IndexOf("bottom") >= 0;
                        poscell.DrawGrid.DrawLeft = line.DrawGrid.ToString().ToLower().IndexOf("left") >= 0;
                        poscell.DrawGrid.DrawRight = line.DrawGrid.ToString().ToLower().IndexOf("right") >= 0;
                    }

                    item.AddItemCell(poscell);
                }

                // Copies the row's selectability and attaches its data object, so list handlers
                // can get the caller's object back from the item.
                item.Selectable = currentList.Selectable;
                item.ItemObject = currentList.DataObject;


                //aggiungo la linea
                this.lbList.AddItem(item);
            }

            // Scrolls back to the first row after filling the list.
            this.lbList.TopIndex = 0;

            if (p.AutoCloseTimeout != int.MaxValue)
            {
                // Converts the timeout in seconds to the timer's interval. It is also passed as
                // the period, but the first tick stops the timer.
                int interval = UserInterface.UserInterfaceHelper.SecondsToTimerInterval(p.AutoCloseTimeout);
                timerClose.Change(interval, interval);
            }
        }

        void lbList_ListClose(object sender, EventArgs e)
        {
            timerClose.Change(-1, -1);
            // Closing the list from its own close button counts as a confirmation, just like
            // btnConfirm.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        public delegate void PrintButtonPressDelegate(ConfirmPreparationParameters param);
        public event PrintButtonPressDelegate OnPrintButtonPress;

        void lbList_ListPrint(object sender, EventArgs e)
        {
            // Raised only when there is at least one subscriber. The form stays open, so printing
            // can be repeated.
            if (OnPrintButtonPress != null)
                 OnPrintButtonPress(param);
        }

        private void timerClose_Tick(object sender)
        {
            // Runs on a thread-pool thread. It stops further ticks and closes the dialog as
            // Cancel, the same result as Show again.
            timerClose.Change(-1, -1);
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        #endregion
    }
}
