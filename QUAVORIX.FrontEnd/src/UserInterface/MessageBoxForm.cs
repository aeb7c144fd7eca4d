/*
 * Builds a message dialog from a MessageBoxParameters object in SetupForm, which must run before
 * the form is shown or keys are sent, because the buttons array is created there. SetupForm sizes
 * the label and the form, creates the buttons and lays them out, picks the icon and sound, and
 * arms the optional auto-close timer. Clicks, matching key presses and ProcessKey all go through
 * buttons_Click, while the timer tick sets the auto-close index directly. Every path ends by
 * setting DialogResult to OK, and the caller reads ButtonPressed or ObjectResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Specialized;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Debug;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public class MessageBoxForm : Form, IObjectResult, IMessageBoxParameters
    {
        public MessageBoxParameters Parameters { get; private set; }

        /// <summary>
        /// Index reported when the timer fires; it also indexes buttons for the trace, so it must
        /// be below the button count.
        /// </summary>
        private int autoCloseButton;
        /// <summary>
        /// Zero-based index of the chosen button, replaced by the parsed ButtonsValue entry when
        /// values are supplied.
        /// </summary>
        private int buttonPressed;
        private Label lblMessage;
        private PosButton2[] buttons;
        private PictureBox pbIcon;
        private Timer timerClose;
        private ImageList iconImages;
        /// <summary>
        /// Kept for GetButtonFromKey, which treats two-button Question dialogs specially.
        /// </summary>
        private MessageBoxParameters.Icons Type;

        private StringCollection buttonsValue;
        /// <summary>
        /// Set in SetupForm; AcceptObject asks it whether an object may end the dialog.
        /// </summary>
        private InfoTypesHandler closeEventObjectTypes;
        private object objectResult;

        public int ButtonPressed
        {
            get { return buttonPressed; }
        }

        public MessageBoxForm()
        {
            InitializeComponent();
        }

        public void SetupForm(MessageBoxParameters p)
        {
            Parameters = p;

            float xScale;
            float yScale;
            // Scaling is applied only when both factors exceed 1, and the scaled button sizes are
            // written back into p.
            UserInterfaceHelper.GetScaleFactorFromBaseSize(out xScale, out yScale);
            if (xScale > 1 && yScale > 1)
            {
                p.ButtonsWidth = (int)Math.Truncate((p.ButtonsWidth * xScale));
                p.ButtonsHeight = (int)Math.Truncate((p.ButtonsHeight * yScale));
                lblMessage.Font = FontEx.Create(lblMessage.Font.FontFamily.Name, lblMessage.Font.Size * yScale, lblMessage.Font.Style);
            }

            buttonsValue = p.ButtonsValue;

            // Gaps are a third of a button's size, e.g. a width of 120 gives 40 px between
            // buttons.
            int btnDist = p.ButtonsWidth / 3; 
            int btnDistV = p.ButtonsHeight / 3;
            Size s = new Size();

            Text = " ";

            SkinHelper.ApplySkinToControl(lblMessage);
            System.Drawing.Font orgFont = null;
            // Without a skin and with DPI applied, the label is measured using a FontEx-created
            // font, and the original font is restored afterwards.
            if (!SkinHelper.IsSkinAvailable && DPIManager.ApplyDPI)
            {
                orgFont = lblMessage.Font;
                lblMessage.Font = FontEx.Create(lblMessage.Font.FontFamily.Name, lblMessage.Font.Size, lblMessage.Font.Style);
            }

            // Adjust Size of message
            lblMessage.Text = p.Message;
            // Turning AutoSize on and then off captures the natural text size and lets the code
            // set the width itself.
            lblMessage.AutoSize = true;
            Size lblSize = lblMessage.Size;
            lblMessage.AutoSize = false;

            if (orgFont != null)
            {
                lblMessage.Font = orgFont;
            }

            // Remove old Buttons
            if (buttons != null)
            {
                // Removes buttons from an earlier SetupForm call so that repeated setup does not
                // stack controls.
                for (int i = 0; i < buttons.Length; i++)
                {
                    Controls.Remove(buttons[i]);
                }
            }

            // Create new Buttons
            int numberOfButtons = p.ButtonsText.Count;
            buttons = new PosButton2[numberOfButtons];

            for (int i = 0; i < numberOfButtons; i++)
            {
                buttons[i] = new PosButton2();
                buttons[i].Font = lblMessage.Font;
                buttons[i].Text = p.ButtonsText[i];
                buttons[i].Width = p.ButtonsWidth;
                buttons[i].Height = p.ButtonsHeight;
                buttons[i].Visible = true;
                buttons[i].TabStop = false;
                buttons[i].Click += new EventHandler(buttons_Click);
                // buttons_Click reads this index back.
                buttons[i].Tag = i;

                Controls.Add(buttons[i]);
            }

            // The label needs its left offset plus the text width, with a right margin equal to
            // the icon's left. For buttons, 3 of width 120 with gap 40 need 3*120 + 40*4 = 520.
            int widthLbl = lblMessage.Left + lblSize.Width + pbIcon.Left;
            int widthButtons = (numberOfButtons * p.ButtonsWidth) + btnDist * (numberOfButtons + 1);
            if (widthButtons > widthLbl)
            {
                s.Width = widthButtons;
            }
            else
            {
                s.Width = widthLbl;
            }

            lblMessage.Width = s.Width - lblMessage.Left - pbIcon.Left;
            lblMessage.Height = lblSize.Height;


            s.Height = lblMessage.Top + lblSize.Height;

            // Whichever of the icon and the text is taller sets the height, and the shorter one is
            // centered against it.
            if (pbIcon.Bottom > s.Height)
            {
                s.Height = pbIcon.Bottom;
                lblMessage.Top += (pbIcon.Height - lblMessage.Height) / 2;
            }
            else
            {
                pbIcon.Top = lblMessage.Top + (s.Height - pbIcon.Height) / 2;
            }

            // Adds the button row with one gap above it and one below.
            s.Height += p.ButtonsHeight + (btnDistV * 2);

            ClientSize = s;

            // If the content is wider than the application area, s is reloaded from the form's
            // outer Size and the label is recentered.
            if (s.Width > UserInterfaceHelper.ApplicationArea.Width)
            {
                s = Size;
                lblMessage.Left = s.Width / 2 - lblMessage.Width / 2;
            }

            // Position buttons
            for (int i = 0; i < numberOfButtons; i++)
            {                
                buttons[i].Top = s.Height - p.ButtonsHeight - btnDistV;
                // Centers the row. With a width of 600, 3 buttons of 120 and a gap of 40, the
                // start is (600-360-80)/2 = 80, giving lefts of 80, 240 and 400.
                buttons[i].Left = ((s.Width - (numberOfButtons * p.ButtonsWidth) - btnDist * (numberOfButtons - 1)) / 2) + (i * (p.ButtonsWidth + btnDist));                
            }

            // Load the icon
            Bitmap btmap;
            // ImageList entries 0–3 are the fallbacks when the skin has no image, and any unlisted
            // icon is shown as a warning.
            switch (p.Icon)
            {
                case MessageBoxParameters.Icons.Error:
                    btmap = SkinHelper.GetSkinImage(SkinIconIdentifiers.MessageBoxError, new Bitmap(iconImages.Images[0]));
                    QUAVORIX.Utilities.Sound.Play(System.Media.SystemSounds.Asterisk);
                    break;
                case MessageBoxParameters.Icons.Information:
                    btmap = SkinHelper.GetSkinImage(SkinIconIdentifiers.MessageBoxInfo, new Bitmap(iconImages.Images[1]));
                    QUAVORIX.Utilities.Sound.Play(System.Media.SystemSounds.Hand);
                    break;
                case MessageBoxParameters.Icons.Question:
                    btmap = SkinHelper.GetSkinImage(SkinIconIdentifiers.MessageBoxQuestion, new Bitmap(iconImages.Images[2]));
                    QUAVORIX.Utilities.Sound.Play(System.Media.SystemSounds.Question);
                    break;
                default:
                    btmap = SkinHelper.GetSkinImage(SkinIconIdentifiers.MessageBoxWarning, new Bitmap(iconImages.Images[3]));
                    QUAVORIX.Utilities.Sound.Play(System.Media.SystemSounds.Exclamation);
                    break;
            }
            btmap.MakeTransparent();
            pbIcon.Image = btmap;
            Type = p.Icon;

            // The timeout is capped at MaximumOpenTime. A result of 0 or int.MaxValue leaves the
            // dialog open until a button is chosen.
            p.AutoCloseTimeout = Math.Min(p.AutoCloseTimeout, MessageBoxParameters.MaximumOpenTime);
            if ((p.AutoCloseTimeout != 0) && (p.AutoCloseTimeout < int.MaxValue))
            {
                timerClose.Interval = UserInterfaceHelper.SecondsToTimerInterval(p.AutoCloseTimeout);
                autoCloseButton = p.AutoCloseButton;
                timerClose.Enabled = true;
            }
            else
            {
                timerClose.Enabled = false;
            }
            closeEventObjectTypes = p.CloseEventObjectTypes;
            UserInterfaceHelper.CenterWindow(this);

            string tagsText = "";
            for (int i = 0; i < p.ButtonsText.Count; i++)
            {
                tagsText = tagsText + "'" + p.ButtonsText[i] + "' ";
            }

            SkinHelper.ApplySkinToForm(this);
            SkinHelper.TransformDialogForm(this);

            Trace.Trc("MessageBox: " + p.Message + "\nButtons:" + tagsText);
        }

        /// <summary>
        /// With ButtonsValue, the entry at the button's index is converted by Convert.ToInt32, so
        /// each button needs an integer string. For example, values {"5","9"} make the second
        /// button report 9.
        /// </summary>
        private void buttons_Click(object sender, EventArgs e)
        {
            PosButton2 clickButton = (PosButton2)sender;

            buttonPressed = (int)clickButton.Tag;
            if (buttonsValue != null && buttonsValue.Count > 0)
            {
                buttonPressed = Convert.ToInt32(buttonsValue[(int)clickButton.Tag]);
            }
            Trace.Trc("MessageBox: button pressed={0}-'{1}'", buttonPressed, clickButton.Text);
            // The timer is disabled so it cannot close the dialog a second time.
            if (timerClose != null && timerClose.Enabled)
            {
                timerClose.Enabled = false;
            }
            DialogResult = DialogResult.OK;
        }

        #region IObjectResult Members

        /// <summary>
        /// Setting a value also closes the dialog with OK, and ButtonPressed keeps whatever it held
        /// before.
        /// </summary>
        public object ObjectResult
        {
            get
            {
                return objectResult;
            }
            set
            {
                objectResult = value;
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        public bool AcceptObject(object o)
        {
            return closeEventObjectTypes.HandlesObject(o);
        }
        #endregion

        /// <summary>
        /// Enter picks the first button, Delete the third, Cancel the fourth and any other key the
        /// last. Indexes past the end clamp to the last button, so with two buttons Cancel's 3
        /// becomes 1.
        /// </summary>
        public void ProcessKey(KeyData key)
        {
            int i = buttons.Length - 1;

            switch (key.FunctionCode)
            {
                case KeyData.KeyEnter:
                    i = 0;
                    break;
                case KeyData.KeyDelete:
                    i = 2;
                    break;
                case KeyData.KeyCancel:
                    i = 3;
                    break;
            }

            if (i >= buttons.Length)
            {
                i = buttons.Length - 1;
            }

            buttons_Click(buttons[i], null);
        }
                
        /// <summary>
        /// Closes with autoCloseButton as the result, without applying ButtonsValue.
        /// </summary>
        private void timerClose_Tick(object sender, EventArgs e)
        {
            buttonPressed = autoCloseButton;
            Trace.Trc("MessageBox: timeout button pressed={0}-'{1}'", buttonPressed, buttons[buttonPressed].Text);
            if (timerClose != null && timerClose.Enabled)
            {
                timerClose.Enabled = false;
            }
            DialogResult = DialogResult.OK;          
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxForm));
            this.lblMessage = new System.Windows.Forms.Label();
            this.pbIcon = new System.Windows.Forms.PictureBox();
            this.timerClose = new System.Windows.Forms.Timer();
            this.iconImages = new System.Windows.Forms.ImageList();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(56, 8);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(584, 432);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbIcon
            // 
            this.pbIcon.Location = new System.Drawing.Point(8, 8);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new System.Drawing.Size(32, 32);
            this.pbIcon.TabIndex = 1;
            this.pbIcon.TabStop = false;
            // 
            // timerClose
            // 
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // iconImages
            // 
            this.iconImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iconImages.ImageStream")));
            this.iconImages.TransparentColor = System.Drawing.Color.Transparent;
            this.iconImages.Images.SetKeyName(0, "Error.png");
            this.iconImages.Images.SetKeyName(1, "Information.png");
            this.iconImages.Images.SetKeyName(2, "Question.png");
            this.iconImages.Images.SetKeyName(3, "Warning.png");
            // 
            // MessageBoxForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(694, 476);
            this.ControlBox = false;
            this.Controls.Add(this.pbIcon);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "MessageBoxForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = false;
            this.VisibleChanged += new System.EventHandler(this.MessageBoxForm_VisibleChanged);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MessageBoxForm_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// UpdateFormsStack runs on every show and every hide.
        /// </summary>
        private void MessageBoxForm_VisibleChanged(object sender, EventArgs e)
        {
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        private void MessageBoxForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            PosButton2 button = GetButtonFromKey(e);
            if (button != null)
            {
                buttons_Click(button, e);
            }

            // handled
            e.Handled = true;
        }

        /// <summary>
        /// Returns the first button whose caption starts with the typed character, ignoring case.
        /// Failing that, a single button takes any key, and a two-button Question dialog maps Enter
        /// to the first button and any other key to the second. Otherwise it returns null.
        /// </summary>
        private PosButton2 GetButtonFromKey(KeyPressEventArgs e)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i].Text.ToUpper().StartsWith(e.KeyChar.ToString().ToUpper()))
                {
                    return buttons[i];
                }
            }

            // if only one button then ok
            if (buttons.Length == 1)
            {
                return buttons[0];
            }
            else if (buttons.Length == 2 && Type == MessageBoxParameters.Icons.Question)
            {
                if (e.KeyChar == '\r')
                {
                    return buttons[0];
                }

                return buttons[1];
            }
            
            return null;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The skin paints the background when it reports success; otherwise default painting
            // runs.
            if (!SkinHelper.PaintDialogFormBackground(this, e))
            {
                base.OnPaintBackground(e);
            }
        }
    }
}
