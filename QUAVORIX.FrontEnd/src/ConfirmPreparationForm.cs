/*
 * Fills a fixed-size dialog with a message and a list of rows taken from
 * ConfirmPreparationParameters. SetupForm must run before the form is shown, because it sets the
 * text, lays out the list and starts the auto-close timer. Confirm sets DialogResult to OK, while
 * Show again and the timer both set Cancel. The list's print button raises OnPrintButtonPress,
 * passing the parameters stored by SetupForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd
{
    public partial class ConfirmPreparationForm : Form
    {
        public delegate void PrintButtonPressDelegate(ConfirmPreparationParameters param);
        public event PrintButtonPressDelegate OnPrintButtonPress;

        /// <summary>
        /// Stored by SetupForm; until then it is null, and print handlers would receive null.
        /// </summary>
        ConfirmPreparationParameters param;

        public ConfirmPreparationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Counts the parts split on '\n': "a\nb" gives 2, an empty string gives 1, and a trailing
        /// newline adds one more.
        /// </summary>
        private int countLines(string text)
        {
            return text.Split('\n').Length;
        }

        public void SetupForm(ConfirmPreparationParameters p)
        {
            this.Text = " ";
            this.param = p;
            this.Bounds = UserInterface.UserInterfaceHelper.ApplicationAreaSmall(50, 0);
            UserInterface.SkinHelper.ApplySkinToForm(this);
            lblMessage.Text = p.Message;
            PosListBoxItem item;
            // The label grows by its designer height for each message line. With a 35-pixel label
            // and 3 lines it becomes 105 pixels, and the list moves down 70 and shrinks by 70, so
            // the list's bottom edge stays where it was.
            int messageHeight = this.lblMessage.Height;
            int countMessageLines = countLines(p.Message);
            lblMessage.Height = messageHeight * countMessageLines;
            if (countMessageLines > 1)
            {
                this.lbList.Top += messageHeight * (countMessageLines - 1);
                this.lbList.Height -= messageHeight * (countMessageLines - 1);
            }
            // The font and item height are overridden only when the parameters supply them;
            // otherwise the designer values stay.
            if (p.ListFont != null)
                this.lbList.Font = p.ListFont;


            if (p.HeightPercent > 0)
                lbList.ItemHeightPercent = p.HeightPercent;


            for (int i = 0; i < p.CellLines.Count; i++)
            {

                item = new PosListBoxItem(1, i, 0, false);
                ChoiceListLine line = p.CellLines[i];
                foreach (ChoiceListLineCell cell in line.Cells)
                {
                    PosListBoxItemCell boxCell = new PosListBoxItemCell(cell.Text, cell.Alignment, cell.WidthPercent);
                    if (cell.DrawGrid == ChoiceListLineCellGrid.All)
                    {
                        boxCell.DrawGrid.DrawTop = true;
                        boxCell.DrawGrid.DrawLeft = true;
                        boxCell.DrawGrid.DrawRight = true;
                        boxCell.DrawGrid.DrawBottom = true;
                    }
                    else if (cell.DrawGrid != ChoiceListLineCellGrid.None)
                    {
                        // A partial grid value is turned into sides by searching the enum member's
                        // name. Each side whose word appears in that name is drawn, so a name that
                        // contains two sides draws both.
                        boxCell.DrawGrid.DrawTop = cell.DrawGrid.ToString().ToLower().IndexOf("top") >= 0;
                        boxCell.DrawGrid.DrawBottom = cell.DrawGrid.ToString().ToLower().IndexOf("bottom") >= 0;
                        boxCell.DrawGrid.DrawLeft = cell.DrawGrid.ToString().ToLower().IndexOf("left") >= 0;
                        boxCell.DrawGrid.DrawRight = cell.DrawGrid.ToString().ToLower().IndexOf("right") >= 0;
                    }

                    item.AddItemCell(boxCell);
                }
                item.Selectable = line.Selectable;
                item.ItemObject = line.DataObject;
                this.lbList.AddItem(item);

            }


            this.lbList.TopIndex = 0;
            // The timeout is capped at ChoiceListParameters.MaximumOpenTime and written back into
            // p, so the caller also sees the capped value. The timer runs only if the capped value
            // is below int.MaxValue.
            p.AutoCloseTimeout = Math.Min(p.AutoCloseTimeout, ChoiceListParameters.MaximumOpenTime);
            if (p.AutoCloseTimeout < int.MaxValue)
            {
                timerClose.Interval = UserInterface.UserInterfaceHelper.SecondsToTimerInterval(p.AutoCloseTimeout);
                timerClose.Enabled = true;
            }
            else
                timerClose.Enabled = false;
        }


        private void timerClose_Tick(object sender, EventArgs e)
        {
            // Each path that sets a result first stops the timer and drops it, so a pending tick
            // cannot set a second result.
            if (timerClose != null && timerClose.Enabled)
            {
                timerClose.Enabled = false;
                timerClose = null;
            }
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {

            if (timerClose != null && timerClose.Enabled)
            {
                timerClose.Enabled = false;
                timerClose = null;
            }

            this.DialogResult = DialogResult.OK;
        }

        private void btnShowAgain_Click(object sender, EventArgs e)
        {

            if (timerClose != null && timerClose.Enabled)
            {
                timerClose.Enabled = false;
                timerClose = null;
            }

            this.DialogResult = DialogResult.Cancel;
        }

        private void lbList_ListPrint(object sender, EventArgs e)
        {
            // With no subscribers, pressing print does nothing.
            if (this.OnPrintButtonPress != null)
                this.OnPrintButtonPress.Invoke(this.param);
        }


    }
}
