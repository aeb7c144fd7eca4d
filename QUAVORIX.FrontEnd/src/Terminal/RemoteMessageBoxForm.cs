/*
 * Shows a message box on the remote terminal that fills the screen width and is centered
 * vertically, with an icon, a word-wrapped message and one button per caption. The constructor
 * creates the icon and label, and SetupForm must run next: it sizes the label to the measured
 * text, shrinks the form around it, lays out the buttons and starts an optional auto-close timer.
 * A button click, a key, the timer expiring or a value assigned to ObjectResult each stop the
 * timer and set DialogResult to OK. ButtonPressed then holds the chosen button index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
namespace QUAVORIX.FrontEnd.Terminal
{
    internal class RemoteMessageBoxForm : RemoteForm, IObjectResult,IMessageBoxParameters
    {
        public MessageBoxParameters Parameters { get; private set; }
        RemoteButton[] buttons;
        readonly RemoteImage pbIcon;
        readonly RemoteLabel lblMessage;
        readonly System.Threading.Timer timerClose;
        /// <summary>
        /// Index reported as pressed when the auto-close timer expires; it stays 0 unless SetupForm
        /// enables the timeout.
        /// </summary>
        int autoCloseButton = 0;
        int buttonPressed;
        int numButtons;
        /// <summary>
        /// Copied from the parameters in SetupForm; AcceptObject depends on it being set.
        /// </summary>
        InfoTypesHandler closeEventObjectTypes;
        object objectResult;

        public RemoteMessageBoxForm() : base()
        {
            // This constructor leaves the timer stopped until SetupForm calls Change with a real
            // interval.
            timerClose = new System.Threading.Timer(new System.Threading.TimerCallback(timerClose_Tick));
            this.Bounds = new System.Drawing.Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
            this.BackColor = System.Drawing.Color.White;
            this.ForeColor = System.Drawing.Color.Blue;
            this.BorderStyle = BorderStyles.Border3D;
            this.Name = "MessageBoxForm";
            pbIcon = new RemoteImage();
            pbIcon.Bounds = new Rectangle(5, 15, 32, 32);
            AddControl(pbIcon);
            lblMessage = new RemoteLabel();
            lblMessage.Font = new System.Drawing.Font("Tahoma", 10f * FontFactor);
            lblMessage.Bounds = new Rectangle(40, 13, 10, 10);
            lblMessage.Format.Alignment = System.Drawing.StringAlignment.Center;
            lblMessage.Format.LineAlignment = System.Drawing.StringAlignment.Center;
            AddControl(lblMessage);
        }
        public void SetupForm(MessageBoxParameters p)
        {
            this.Parameters = p;
            // Sizes scale from a 320-pixel-high reference, e.g. height 480 gives scale 1.5, so
            // buttons are 105 by 60 with 15-pixel gaps.
            float scale = this.Bounds.Height / 320f;
            int buttonWidth = Convert.ToInt32(70f * scale);
            var buttonHeight = Convert.ToInt32(40f * scale);
            var spaceSize = Convert.ToInt32(10f * scale);
            int y;
            int spaceHeight = buttonHeight / 3;


            // The label spans from its left edge at 40 to 10 pixels short of the right edge.
            int lblMessageMaxWidth = this.Width - lblMessage.Left - 10;
            var g = G;
            // The text is first measured on one line; only if it is too wide is it measured again
            // with the width limit, so it wraps and the height grows.
            var size = g.MeasureString(p.Message, lblMessage.Font);
            if (size.Width > lblMessageMaxWidth)
            {
                size = g.MeasureString(p.Message, lblMessage.Font, lblMessageMaxWidth);
            }
            int lblMessageMaxHeight = Convert.ToInt32(size.Height);
            // The label is never shorter than the icon, which is 32 pixels.
            if (lblMessageMaxHeight < pbIcon.Height)
            {
                lblMessageMaxHeight = pbIcon.Height;
            }

            lblMessage.Text = p.Message;

            lblMessage.Height = lblMessageMaxHeight;
            lblMessage.Width = lblMessageMaxWidth;

            // Needed height is the label bottom plus one gap, one button row and a second gap,
            // e.g. bottom 113, button 60 and gaps of 20 give 213.
            int formHeight = lblMessage.Bottom  + buttonHeight + spaceHeight*2;
            // If that exceeds the screen, the label loses the overflow and the form takes the full
            // height.
            if (formHeight > this.Height)
            {
                lblMessage.Height = lblMessageMaxHeight - (formHeight - this.Height);
                formHeight = this.Height;
            }
            // Top is computed while Height still holds the full screen height, which centers the
            // box; e.g. 480 and 213 give Top 133. Swapping this with the next line would break the
            // centering.
            Top = (Height - formHeight) / 2;
            Height=formHeight;



            numButtons = p.ButtonsText.Count;
            buttons = new RemoteButton[numButtons];

            // If the row does not fit, the width is shared out; e.g. width 320, five buttons and
            // 10-pixel gaps need 410, so each button becomes (320 - 60) / 5 = 52.
            if (numButtons > 0 && (  (spaceSize + buttonWidth) * numButtons   + spaceSize > this.Width))
            {
                buttonWidth = (this.Width - spaceSize * (numButtons + 1)) / numButtons;
            }

            for (int i = 0; i < numButtons; i++)
            {
                y = lblMessage.Bottom + spaceHeight;

                // The row is centered: half the leftover width, then one button and gap per index.
                int x = (this.Width - numButtons * buttonWidth - spaceSize * (numButtons - 1)) / 2 + i * (buttonWidth + spaceSize);

                this.buttons[i] = new RemoteButton();
                this.buttons[i].BackColor = System.Drawing.Color.LightGray;
                this.buttons[i].ForeColor = System.Drawing.Color.Black;
                this.buttons[i].Font = lblMessage.Font;
                this.buttons[i].Text = p.ButtonsText[i];
                this.buttons[i].Bounds = new Rectangle(x, y, buttonWidth, buttonHeight);
                this.buttons[i].Click+=new EventHandler(buttons_Click);
                // The index is kept on the button so buttons_Click can report it.
                this.buttons[i].FunctionParameter = i;
                AddControl(this.buttons[i]);
            }

            Bitmap b;
            switch (p.Icon)
            {
                case MessageBoxParameters.Icons.Error:
                    b=GetTerminalBitmap("TerminalBitmaps.error.png", System.Reflection.Assembly.GetCallingAssembly());
                    TerminalManager.SendBeep(TerminalManager.BeepTypes.IconHand);
                    break;
                case MessageBoxParameters.Icons.Info:
                    b = GetTerminalBitmap("TerminalBitmaps.info.png", System.Reflection.Assembly.GetCallingAssembly());
                    TerminalManager.SendBeep(TerminalManager.BeepTypes.IconAsterisk);
                    break;
                case MessageBoxParameters.Icons.Question:
                    b = GetTerminalBitmap("TerminalBitmaps.question.png", System.Reflection.Assembly.GetCallingAssembly());
                    TerminalManager.SendBeep(TerminalManager.BeepTypes.IconQuestion);
                    break;
                // Any other icon value, including a warning, gets the warning bitmap and beep.
                default:
                    b = GetTerminalBitmap("TerminalBitmaps.warning.png", System.Reflection.Assembly.GetCallingAssembly());
                    TerminalManager.SendBeep(TerminalManager.BeepTypes.IconExclamation);
                    break;
            }
            b.MakeTransparent();
            pbIcon.Image = b;
            // Start auto close timer
            if (p.AutoCloseTimeout < int.MaxValue)
            {
                // A timeout of int.MaxValue means no auto-close. The period does not matter,
                // because the callback stops the timer on its first tick.
                int interval = UserInterface.UserInterfaceHelper.SecondsToTimerInterval(p.AutoCloseTimeout);
                timerClose.Change(interval, interval);
                autoCloseButton = p.AutoCloseButton;
            }
            closeEventObjectTypes = p.CloseEventObjectTypes;

            var msg = "";
            foreach (string btn in p.ButtonsText)
            {
                msg += "'" + btn + "' ";
            }
            Debug.Trace.Trc("MessageBox: " + p.Message + "\nButtons:" + msg);
        }

        private void timerClose_Tick(object status)
        {
            // Stopping the timer first makes the timeout fire only once.
            timerClose.Change(-1,-1);
            buttonPressed = autoCloseButton;
            Debug.Trace.Trc("MessageBox: timeout button pressed={0}-'{1}'", buttonPressed,buttons[buttonPressed].Text);
            this.DialogResult = DialogResult.OK;
        }
        void buttons_Click(object sender, EventArgs e)
        {
            var btn = (RemoteButton)sender;
            timerClose.Change(-1, -1);
            buttonPressed = btn.FunctionParameter;
            Debug.Trace.Trc("MessageBox: button pressed={0}-'{1}'", buttonPressed, btn.Text);
            this.DialogResult = DialogResult.OK;
        }

        #region IObjectResult Members

        /// <summary>
        /// Assigning a value closes the dialog just as a button would, but leaves buttonPressed
        /// unchanged.
        /// </summary>
        public object ObjectResult
        {
            get
            {
                return objectResult;
            }
            set
            {
                timerClose.Change(-1, -1);
                objectResult = value;
                this.DialogResult = DialogResult.OK;
            }
        }

        public int ButtonPressed { get { return buttonPressed; } }

        #endregion

        /// <summary>
        /// With a single button, any key selects it. Otherwise function code 4 picks button 0, code
        /// 6 picks button 1, and any other key picks button 2 only when there are at least three
        /// buttons. With two buttons, other keys are ignored.
        /// </summary>
        public void ManageKeyboardKey(KeyData key)
        {
            if (numButtons == 1 || key.FunctionCode == 4)
            {
                timerClose.Change(-1, -1);
                buttonPressed = 0;
                Debug.Trace.Trc("MessageBox: Key pressed={0}-'{1}'", buttonPressed, buttons[0].Text);
                this.DialogResult = DialogResult.OK;
            }
            else if (key.FunctionCode == 6)
            {
                timerClose.Change(-1, -1);
                buttonPressed = 1;
                Debug.Trace.Trc("MessageBox: Key pressed={0}-'{1}'", buttonPressed, buttons[1].Text);
                this.DialogResult = DialogResult.OK;
            }
            else if (numButtons >= 3)
            {
                timerClose.Change(-1, -1);
                buttonPressed = 2;
                Debug.Trace.Trc("MessageBox: Key pressed={0}-'{1}'", buttonPressed, buttons[2].Text);
                this.DialogResult = DialogResult.OK;
            }
        }

        #region IObjectResult Members


        /// <summary>
        /// Delegates to the type handler taken from the parameters, so it depends on SetupForm
        /// having run.
        /// </summary>
        public bool AcceptObject(object o)
        {
            return closeEventObjectTypes.HandlesObject(o);
        }

        #endregion
    }

}
