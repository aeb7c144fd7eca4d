using System;
using QUAVORIX.FrontEnd.BusinessLogic;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Drawing;
using System.Threading;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd
{
    /// <summary>
    /// Makes the implementation of common WinForms functionalities easier
    /// </summary>
    public class FormControlsHelper
    {
        /// <summary>
        /// The BLogic used by the form
        /// </summary>
        protected BLogic BL;
        /// <summary>
        /// The form referenced
        /// </summary>
        protected Form form;

        /// <summary>
        /// Initialize the helper
        /// </summary>
        /// <param name="BL"></param>
        /// <param name="form"></param>
        public FormControlsHelper(BLogic BL, Form form)
        {
            this.form = form;
            this.BL = BL;
        }

        /// <summary>
        /// Check a text box contains something
        /// </summary>
        /// <param name="tbox">Control to check is not empty</param>
        /// <param name="lbl">Name of the value expected, as shown on the form</param>
        /// <param name="showMessage">Should we display a message to the user if control is empty</param>
        /// <param name="errorMsg">The error message output, to display to the user</param>
        /// <returns>False if the control is empty, true otherwise</returns>
        public bool AskForValue(TextBox tbox, Label lbl, bool showMessage, out string errorMsg)
        {
            bool ret = true;
            errorMsg = null;
            // A null box or label counts as valid: ret stays true and only a trace is written.
            if (tbox != null && lbl != null)
            {
                // Only empty or null text fails; whitespace passes.
                if (string.IsNullOrEmpty(tbox.Text))
                {
                    ret = false;
                    errorMsg = Trl.T("{0} input is mandatory", lbl.Text);
                }
            }
            else
                Trace.Trc("No control to check!");

            if (!ret && showMessage)
                NotifyErrorOnControl(errorMsg, tbox);
            return ret;
        }

        /// <summary>
        /// Notifies the user of an error on a specific control
        /// </summary>
        /// <param name="errorMsg">The error message</param>
        /// <param name="ctrl">The control concerned</param>
        public void NotifyErrorOnControl(string errorMsg, Control ctrl)
        {
            // The message is shown before the tab switch and blink, so those happen after the
            // error is shown.
            BL.MsgError(errorMsg);
            // Select tab if control is on a tabpage
            TabPage tp = ctrl.Parent as TabPage;
            if (tp != null)
            {
                // A TabPage's parent is assumed to be a TabControl; the cast throws if it is not.
                TabControl tc = (TabControl)tp.Parent;
                // Only one level of nesting is climbed, so a field inside a keypad's own tabs
                // selects the outer page that holds the keypad.
                if (tc.Parent is TabPage) // Keypads do have a set of tabs too!!
                {
                    tp = tc.Parent as TabPage;
                    tc = (TabControl)tp.Parent;
                }
                tc.SelectedTab = tp;
            }
            ctrl.Focus();

            // A PosDateTimePicker flashes through LabelBackColor, because setting its BackColor
            // would not show; every other control flashes through BackColor.
            PosDateTimePicker date = ctrl as PosDateTimePicker; // Need to specify date control, since its label is not based on BackColor
            // The original colour is saved once before the loop so every flash restores it, not
            // the red set by the previous pass.
            Color oldBackColor = date != null ? date.LabelBackColor : ctrl.BackColor;
            // Make the control blink
            for (int i = 0; i < 3; i++)
            {
                if (date != null)
                    date.LabelBackColor = Color.Red;
                else
                    ctrl.BackColor = Color.Red;
                // DoEvents lets the red colour paint before the UI thread sleeps; without it the
                // blink would not be seen. Three cycles of 50 ms red plus 50 ms restored keep the
                // UI blocked for about 300 ms.
                Application.DoEvents();
                Thread.Sleep(50);
                if (date != null)
                    date.LabelBackColor = oldBackColor;
                else
                    ctrl.BackColor = oldBackColor;
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Look for the text box associated to a given edit button
        /// </summary>
        /// <returns>The text box or null on error</returns>
        public TextBox GetEditControl(PosButton2 btn)
        {
            TextBox attachedCtrl = null;
            if (btn != null && btn.Name.IndexOf("btn") == 0)
            {
                // Names map by replacing every "btn", so "btnName" finds "edName"; a second "btn"
                // inside the name is replaced too.
                Control[] ctrl = form.Controls.Find(btn.Name.Replace("btn", "ed"), true);
                // Zero matches or more than one (a duplicate name in nested containers) both yield
                // null and a trace.
                if (ctrl.Length == 1)
                {
                    // A match that is not a TextBox also yields null, without a trace.
                    attachedCtrl = ctrl[0] as TextBox;
                }
                else
                    Trace.Trc("Could not find text control bound to button {0}", btn.Name);
            }
            return attachedCtrl;
        }

        /// <summary>
        /// Look for the label associated to a given edit button
        /// </summary>
        /// <returns>The label or null on error</returns>
        public Label GetLabel(PosButton2 btn)
        {
            Label attachedCtrl = null;
            if (btn != null && btn.Name.IndexOf("btn") == 0)
            {
                Control[] ctrl = form.Controls.Find(btn.Name.Replace("btn", "lbl"), true);
                if (ctrl.Length == 1)
                {
                    attachedCtrl = ctrl[0] as Label;
                }
                else
                    Trace.Trc("Could not find text label bound to button {0}", btn.Name);
            }
            return attachedCtrl;
        }

        /// <summary>
        /// Helper to set a common event handler for a lot of text boxes
        /// Uses the button name to find the controls (replaces "btn" by "ed" for the text box and by "lbl" for the label)
        /// </summary>
        /// <param name="sender">The button handling the event</param>
        /// <param name="e">Event raised</param>
        public void EditTextBox(object sender, EventArgs e)
        {
            PosButton2 btn = sender as PosButton2;
            TextBox txtVal = GetEditControl(btn);
            Label lbl = GetLabel(btn);
            // Without both the text box and its label nothing opens; the label supplies the keypad
            // prompt.
            if (txtVal != null && lbl != null)
            {
                KeypadParameters kp = new KeypadParameters(Trl.T("Please enter {0}", lbl.Text),
                    txtVal.MaxLength);
                kp.DefaultValue = txtVal.Text;
                KeypadResult result;
                // The text is replaced only when the keypad reports success; otherwise the old
                // value stays.
                if (BL.AlphaKeypad(kp, out result))
                {
                    txtVal.Text = result.StringValue;
                }
            }
        }
    }
}
