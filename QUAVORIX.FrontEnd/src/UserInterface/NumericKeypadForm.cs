/*
 * Shows a modal touch keypad that collects one numeric string, either a plain digit run
 * (optionally masked, or one fraction with "/") or an amount with fixed decimals. SetupForm must
 * run after construction and before the form is shown: it builds the culture, sizes and lays out
 * the controls, chooses the role of the 00 key and starts the close timer. On-screen buttons,
 * physical key presses in the text box and ProcessKey all edit tbNumber through the same handlers.
 * The dialog ends by setting DialogResult, and the caller then reads StringResult or ObjectResult.
 * The keyTyped flag, shared by the key handlers, Deactivate and Paint, decides whether a repaint
 * reselects the text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Debug = QUAVORIX.Debug;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public class NumericKeypadForm : Form, IObjectResult
    {
        private System.Windows.Forms.TextBox tbNumber;
        private System.Windows.Forms.Label lblPrompt;
        private PosButton2 btnCancel;
        private PosButton2 btnEnter;
        private PosButton2 btnAmount4;
        private PosButton2 btnAmount2;
        private PosButton2 btnAmount1;
        private PosButton2 btn7;
        private PosButton2 btn8;
        private PosButton2 btn9;
        private PosButton2 btn4;
        private PosButton2 btn5;
        private PosButton2 btn6;
        private PosButton2 btn1;
        private PosButton2 btn2;
        private PosButton2 btn3;
        private PosButton2 btn0;
        private PosButton2 btn00;
        private PosButton2 btnAmount3;
        private System.Windows.Forms.Panel pnlAmounts;
        private System.Windows.Forms.Panel pnlKeys;
        private PosButton2 btnBackspace;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// True when SetupForm got ShowAmounts; digits then shift into a formatted decimal instead
        /// of being appended as characters.
        /// </summary>
        private bool amountInput;


        /// <summary>
        /// When set, the 00 key shows "/" and plain input may hold one fraction bar.
        /// </summary>
        private bool askFraction;
        /// <summary>
        /// Taken from a leading "-" on the default value; every later edit keeps the text negative.
        /// </summary>
        private bool negativeValue;
        /// <summary>
        /// Null until SetupForm runs, so AcceptObject depends on SetupForm having been called
        /// first.
        /// </summary>
        private InfoTypesHandler closeEventObjectTypes;
        private System.Windows.Forms.Timer timerClose;

        /// <summary>
        /// When set, the 00 key writes its own text and closes with OK instead of typing.
        /// </summary>
        private bool doubleZeroKeyAutomaticClose;
        /// <summary>
        /// Static, so it switches amount entry to typed decimal separators for every keypad
        /// instance at once.
        /// </summary>
        public static bool UseDecimalSeparatorButton = false;

        /// <summary>
        /// 10 raised to the configured decimals, e.g. 2 decimals gives 100; used to shift digits in
        /// and out of the fraction.
        /// </summary>
        private decimal amountDivisor;
        /// <summary>
        /// A per-form copy of the local format with both decimal digit counts forced to the
        /// requested value.
        /// </summary>
        private CultureInfo cultureInfo;
        /// <summary>
        /// Set only through the ObjectResult setter.
        /// </summary>
        private object objectResult;
        // Set by the keypad's keys, cleared when another window takes the keypad's place on top.
        private bool keyTyped;

        public NumericKeypadForm()
        {

            InitializeComponent();
            // Once another window is activated, returning to the keypad lets Paint select the
            // whole text again.
            this.Deactivate += (sender, e) => keyTyped = false;

            btnBackspace.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Backspace, ControlHelper.GetIcon("Backspace.ico").ToBitmap());
            btnEnter.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Enter, ControlHelper.GetIcon("Enter.ico").ToBitmap());
            btnCancel.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Esc, ControlHelper.GetIcon("Esc.ico").ToBitmap());

        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Needs non-null Message and DefaultValue, since both get instance calls, and at least
        /// four Amounts when ShowAmounts is set, since those four are indexed.
        /// </summary>
        public void SetupForm(KeypadParameters p)
        {
            Size formSize = new Size();

            Text = " ";
            if (p.IsPassword) {
                tbNumber.PasswordChar = '*';
            } else {
                tbNumber.PasswordChar = '\0'; //clear
            }
            this.amountInput = p.ShowAmounts;
            // Clone returns a writable copy, so the digit counts changed below do not alter
            // Trl.LocalFormat itself.
            cultureInfo = (CultureInfo)Trl.LocalFormat.Clone();
            cultureInfo.NumberFormat.CurrencyDecimalDigits = p.Decimals;
            cultureInfo.NumberFormat.NumberDecimalDigits = p.Decimals;
            amountDivisor = Convert.ToDecimal(Math.Pow(10, p.Decimals));

            // The amounts column appears only in amount mode and only when the first four preset
            // amounts sum above zero.
            bool showAmounts = this.amountInput
                && (p.Amounts[0] + p.Amounts[1] + p.Amounts[2] + p.Amounts[3]) > 0;

            //compute form width...
            if (showAmounts) {
                // The 10 is the gap between the two panels and the 50 is the outer margin; 25 of
                // it is used as the left offset below.
                formSize.Width = pnlAmounts.Width + 10 + pnlKeys.Width + 50;
            } else {
                formSize.Width = pnlKeys.Width + 50;
            }

            //compute form height
            SkinHelper.ApplySkinToControl(lblPrompt);
            // compute with line breaks "\n" if necessary - 
            int lblHeight;
            // The prompt is measured wrapped at the label's width; the height set next adds 50
            // plus 5 per "\n"-separated segment, so "A\nB" gets 60 on top of the measured height.
            using (Graphics measureGraphics = System.Drawing.Graphics.FromHwnd(lblPrompt.Handle)) {
                lblHeight = (int)measureGraphics
                    .MeasureString(p.Message, lblPrompt.Font, lblPrompt.Width).Height;
            }

            // also compute with arbitrary defined linebreaks "\n"... - what a waste...
            // do not just count "\n" since the formatting may lead to "\\n" which might add too much to the actual height when fraction is required,
            lblPrompt.Height = lblHeight +50 + p.Message.Split(new char[] { '\n' }).Length*5;

            int workingAreaHeight = UserInterfaceHelper.ApplicationArea.Height;

            // If prompt, keys and text box with margins would not fit the application area, the
            // prompt is capped at a third of that area and ellipsis is turned on.
            if ((lblPrompt.Height + pnlKeys.Height + 50 + tbNumber.Height) > workingAreaHeight - 50) {
                // Use a fourth of height for lblMessage, truncate the rest
                // TRUNCATION DOES NOT WORK. Neither AutoEllipsis nor to MeasureString(...trimmed message...)
                // therefore .. as the number pad is fixed, we may get more height...toi bad.. but since we can not truncate...:( 
                lblPrompt.Height = workingAreaHeight / 3;
                lblPrompt.AutoEllipsis = true;
                formSize.Height = workingAreaHeight - 50;
            }

            // Text box, then keys and amounts panels, are stacked under the prompt with 15 pixel
            // gaps, so the keys' bottom depends on the prompt height chosen above.
            tbNumber.Top = lblPrompt.Bottom + 15;
            pnlKeys.Top = tbNumber.Bottom + 15;
            pnlAmounts.Top = tbNumber.Bottom + 15;

            formSize.Height += lblPrompt.Height;
            // The client height that takes effect is the keys panel's bottom plus a 25 pixel
            // margin.
            formSize.Height = pnlKeys.Bottom + 25;

            this.ClientSize = formSize;

            // ashamed of this algorithm...
            if (showAmounts) {
                pnlAmounts.Visible = true;
                btnAmount1.Text = p.Amounts[0].ToString();
                btnAmount2.Text = p.Amounts[1].ToString();
                btnAmount3.Text = p.Amounts[2].ToString();
                btnAmount4.Text = p.Amounts[3].ToString();
                pnlAmounts.Left = 25;
                pnlKeys.Left = pnlAmounts.Right + 10;

                // Finds the widest of the four amount labels so a single font size can be chosen
                // for all four buttons.
                Graphics gr = Graphics.FromHwnd(this.btnAmount1.Handle);
                float maxWidth = 0; // width to use (most length text)
                String maxText = "";   // text to use for Meassure

                // check length of all strings
                float strLength = gr.MeasureString(btnAmount1.Text, btnAmount1.Font).Width;
                if (strLength > maxWidth) {
                    maxWidth = strLength;
                    maxText = btnAmount1.Text;
                }
                strLength = gr.MeasureString(btnAmount2.Text, btnAmount1.Font).Width;
                if (strLength > maxWidth) {
                    maxWidth = strLength;
                    maxText = btnAmount2.Text;
                }
                strLength = gr.MeasureString(btnAmount3.Text, btnAmount1.Font).Width;
                if (strLength > maxWidth) {
                    maxWidth = strLength;
                    maxText = btnAmount3.Text;
                }
                strLength = gr.MeasureString(btnAmount4.Text, btnAmount1.Font).Width;
                if (strLength > maxWidth) {
                    maxWidth = strLength;
                    maxText = btnAmount4.Text;
                }

                float fsize = btnAmount1.Font.Size;
                // Shrinks one point at a time until the widest label fits the button width less
                // 10; e.g. a 22 point label measuring 90 against 75 usable pixels steps down until
                // it fits.
                while (maxWidth > (this.btnAmount1.Width - 10) && fsize > 0) {
                    fsize--;
                    Font newFont = new Font(btnAmount1.Font.FontFamily, fsize);
                    maxWidth = gr.MeasureString(maxText, newFont).Width;
                    newFont.Dispose();
                }
                gr.Dispose();
                // If the size reached zero the designer fonts are kept; otherwise all four buttons
                // get the same reduced size.
                if (fsize > 0) {
                    // resize font of all 4 buttons
                    btnAmount1.Font = new Font(btnAmount1.Font.FontFamily, fsize);
                    btnAmount2.Font = new Font(btnAmount1.Font.FontFamily, fsize);
                    btnAmount3.Font = new Font(btnAmount1.Font.FontFamily, fsize);
                    btnAmount4.Font = new Font(btnAmount1.Font.FontFamily, fsize);
                }

            } else {
                pnlAmounts.Visible = false;
                pnlKeys.Left = 25;
            }

            if (this.amountInput) {
                tbNumber.TextAlign = HorizontalAlignment.Right;
                if (p.DefaultValue == "") {
                    tbNumber.Text = "";
                } else {
                    // The default is parsed and re-rendered with the keypad culture, so the first
                    // edit starts from a value the amount logic can parse.
                    tbNumber.Text = (decimal.Parse(p.DefaultValue, cultureInfo)).ToString(cultureInfo);
                }
            } else {
                tbNumber.TextAlign = HorizontalAlignment.Left;
                tbNumber.Text = p.DefaultValue;
            }
            //only one feature
            if (p.AskFraction) {
                // Only one role is given to the 00 key, in this priority: fraction bar,
                // caller-supplied text, then the currency decimal separator in amount mode.
                askFraction = true;
                btn00.Text = "/";
            } else if (p.DoubleZeroString != null) { //will overwrite the amounts function!!
                btn00.Text = p.DoubleZeroString;
            } else if (amountInput && UseDecimalSeparatorButton) {
                btn00.Text = cultureInfo.NumberFormat.CurrencyDecimalSeparator;
            }

            if (p.DoubleZeroAutomaticClose) {
                btn00.ForeColor = Color.White;
                btn00.BackColor = Color.DarkBlue;
                doubleZeroKeyAutomaticClose = p.DoubleZeroAutomaticClose;
            }


            lblPrompt.Text = p.Message;
            // NumericButtonClick checks this against the displayed text, which in amount mode
            // includes group separators and a minus sign, e.g. "1,234.56" counts as 8.
            tbNumber.MaxLength = p.MaxLength;

            // Must run after the text is set up; the sign comes from the raw default value, not
            // the reformatted text.
            negativeValue = p.DefaultValue.StartsWith("-");

            closeEventObjectTypes = p.CloseEventObjectTypes;

            // Scaling, centring and skinning run after all sizes are final so they work on the
            // finished layout.
            UserInterfaceHelper.ScaleFormFromBaseSize(this, true);
            UserInterfaceHelper.CenterWindow(this);
            SkinHelper.ApplySkinToForm(this);
            SkinHelper.TransformDialogForm( this);
            btnAmount1.SkipSkinElement(QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2.SkinElements.BackColor, true);
            btnAmount2.SkipSkinElement(QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2.SkinElements.BackColor, true);
            btnAmount3.SkipSkinElement(QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2.SkinElements.BackColor, true);
            btnAmount4.SkipSkinElement(QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2.SkinElements.BackColor, true);

            // Int32.MaxValue means no timeout. The value is in seconds; very large values below
            // that limit are held to the longest timer interval.
            if (p.AutoCloseTimeout < Int32.MaxValue) {
                timerClose.Interval = UserInterfaceHelper.SecondsToTimerInterval(p.AutoCloseTimeout);
                timerClose.Enabled = true;
            } else {
                timerClose.Enabled = false;
            }

            QUAVORIX.Debug.Trace.Trc("Numeric keypad:" + p.Message);

        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tbNumber = new System.Windows.Forms.TextBox();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.pnlAmounts = new System.Windows.Forms.Panel();
            this.btnAmount4 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnAmount3 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnAmount2 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnAmount1 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.pnlKeys = new System.Windows.Forms.Panel();
            this.btn7 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btn8 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btn4 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btn5 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btn1 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btn2 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btn0 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnCancel = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnBackspace = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btnEnter = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btn9 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btn3 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btn6 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.btn00 = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            this.pnlAmounts.SuspendLayout();
            this.pnlKeys.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbNumber
            // 
            this.tbNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNumber.Font = new System.Drawing.Font("Arial Black", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbNumber.Location = new System.Drawing.Point(15, 98);
            this.tbNumber.MaxLength = 8;
            this.tbNumber.Name = "tbNumber";
            this.tbNumber.Size = new System.Drawing.Size(390, 43);
            this.tbNumber.TabIndex = 0;
            this.tbNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbNumber_KeyPress);
            // 
            // lblPrompt
            // 
            this.lblPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPrompt.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.lblPrompt.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrompt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPrompt.Location = new System.Drawing.Point(3, 3);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(412, 89);
            this.lblPrompt.TabIndex = 1;
            this.lblPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPrompt.UseMnemonic = false;
            // 
            // pnlAmounts
            // 
            this.pnlAmounts.BackColor = System.Drawing.Color.Transparent;
            this.pnlAmounts.Controls.Add(this.btnAmount4);
            this.pnlAmounts.Controls.Add(this.btnAmount3);
            this.pnlAmounts.Controls.Add(this.btnAmount2);
            this.pnlAmounts.Controls.Add(this.btnAmount1);
            this.pnlAmounts.Location = new System.Drawing.Point(25, 155);
            this.pnlAmounts.Name = "pnlAmounts";
            this.pnlAmounts.Size = new System.Drawing.Size(85, 255);
            this.pnlAmounts.TabIndex = 2;
            // 
            // btnAmount4
            // 
            this.btnAmount4.BackColor = System.Drawing.Color.RoyalBlue;
            this.btnAmount4.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAmount4.DisplaySkinCheckbox = false;
            this.btnAmount4.DoubleClickToClick = true;
            this.btnAmount4.DrawFocusRectangle = false;
            this.btnAmount4.DrawInvalid = false;
            this.btnAmount4.DrawPushed = false;
            this.btnAmount4.DrawShadow = false;
            this.btnAmount4.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btnAmount4.ForcedParent = null;
            this.btnAmount4.ForeColor = System.Drawing.Color.White;
            this.btnAmount4.Image = null;
            this.btnAmount4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAmount4.InvertedColors = false;
            this.btnAmount4.Location = new System.Drawing.Point(0, 0);
            this.btnAmount4.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAmount4.Name = "btnAmount4";
            this.btnAmount4.Size = new System.Drawing.Size(85, 60);
            this.btnAmount4.TabIndex = 3;
            this.btnAmount4.TabStop = false;
            this.btnAmount4.UseVisualStyleBackColor = false;
            this.btnAmount4.Click += new System.EventHandler(this.btnAmount_Click);
            // 
            // btnAmount3
            // 
            this.btnAmount3.BackColor = System.Drawing.Color.LightGreen;
            this.btnAmount3.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAmount3.DisplaySkinCheckbox = false;
            this.btnAmount3.DoubleClickToClick = true;
            this.btnAmount3.DrawFocusRectangle = false;
            this.btnAmount3.DrawInvalid = false;
            this.btnAmount3.DrawPushed = false;
            this.btnAmount3.DrawShadow = false;
            this.btnAmount3.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btnAmount3.ForcedParent = null;
            this.btnAmount3.ForeColor = System.Drawing.Color.White;
            this.btnAmount3.Image = null;
            this.btnAmount3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAmount3.InvertedColors = false;
            this.btnAmount3.Location = new System.Drawing.Point(0, 65);
            this.btnAmount3.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAmount3.Name = "btnAmount3";
            this.btnAmount3.Size = new System.Drawing.Size(85, 60);
            this.btnAmount3.TabIndex = 2;
            this.btnAmount3.TabStop = false;
            this.btnAmount3.UseVisualStyleBackColor = false;
            this.btnAmount3.Click += new System.EventHandler(this.btnAmount_Click);
            // 
            // btnAmount2
            // 
            this.btnAmount2.BackColor = System.Drawing.Color.Red;
            this.btnAmount2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAmount2.DisplaySkinCheckbox = false;
            this.btnAmount2.DoubleClickToClick = true;
            this.btnAmount2.DrawFocusRectangle = false;
            this.btnAmount2.DrawInvalid = false;
            this.btnAmount2.DrawPushed = false;
            this.btnAmount2.DrawShadow = false;
            this.btnAmount2.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btnAmount2.ForcedParent = null;
            this.btnAmount2.ForeColor = System.Drawing.Color.White;
            this.btnAmount2.Image = null;
            this.btnAmount2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAmount2.InvertedColors = false;
            this.btnAmount2.Location = new System.Drawing.Point(0, 130);
            this.btnAmount2.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAmount2.Name = "btnAmount2";
            this.btnAmount2.Size = new System.Drawing.Size(85, 60);
            this.btnAmount2.TabIndex = 1;
            this.btnAmount2.TabStop = false;
            this.btnAmount2.UseVisualStyleBackColor = false;
            this.btnAmount2.Click += new System.EventHandler(this.btnAmount_Click);
            // 
            // btnAmount1
            // 
            this.btnAmount1.BackColor = System.Drawing.Color.Khaki;
            this.btnAmount1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAmount1.DisplaySkinCheckbox = false;
            this.btnAmount1.DoubleClickToClick = true;
            this.btnAmount1.DrawFocusRectangle = false;
            this.btnAmount1.DrawInvalid = false;
            this.btnAmount1.DrawPushed = false;
            this.btnAmount1.DrawShadow = false;
            this.btnAmount1.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btnAmount1.ForcedParent = null;
            this.btnAmount1.ForeColor = System.Drawing.Color.Black;
            this.btnAmount1.Image = null;
            this.btnAmount1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAmount1.InvertedColors = false;
            this.btnAmount1.Location = new System.Drawing.Point(0, 195);
            this.btnAmount1.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnAmount1.Name = "btnAmount1";
            this.btnAmount1.Size = new System.Drawing.Size(85, 60);
            this.btnAmount1.TabIndex = 0;
            this.btnAmount1.TabStop = false;
            this.btnAmount1.UseVisualStyleBackColor = false;
            this.btnAmount1.Click += new System.EventHandler(this.btnAmount_Click);
            // 
            // pnlKeys
            // 
            this.pnlKeys.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlKeys.BackColor = System.Drawing.Color.Transparent;
            this.pnlKeys.Controls.Add(this.btn7);
            this.pnlKeys.Controls.Add(this.btn8);
            this.pnlKeys.Controls.Add(this.btn4);
            this.pnlKeys.Controls.Add(this.btn5);
            this.pnlKeys.Controls.Add(this.btn1);
            this.pnlKeys.Controls.Add(this.btn2);
            this.pnlKeys.Controls.Add(this.btn0);
            this.pnlKeys.Controls.Add(this.btnCancel);
            this.pnlKeys.Controls.Add(this.btnBackspace);
            this.pnlKeys.Controls.Add(this.btnEnter);
            this.pnlKeys.Controls.Add(this.btn9);
            this.pnlKeys.Controls.Add(this.btn3);
            this.pnlKeys.Controls.Add(this.btn6);
            this.pnlKeys.Controls.Add(this.btn00);
            this.pnlKeys.Location = new System.Drawing.Point(120, 155);
            this.pnlKeys.Name = "pnlKeys";
            this.pnlKeys.Size = new System.Drawing.Size(270, 255);
            this.pnlKeys.TabIndex = 3;
            // 
            // btn7
            // 
            this.btn7.BackColor = System.Drawing.Color.White;
            this.btn7.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn7.DisplaySkinCheckbox = false;
            this.btn7.DoubleClickToClick = true;
            this.btn7.DrawFocusRectangle = false;
            this.btn7.DrawInvalid = false;
            this.btn7.DrawPushed = false;
            this.btn7.DrawShadow = false;
            this.btn7.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn7.ForcedParent = null;
            this.btn7.ForeColor = System.Drawing.Color.Black;
            this.btn7.Image = null;
            this.btn7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn7.InvertedColors = false;
            this.btn7.Location = new System.Drawing.Point(0, 0);
            this.btn7.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn7.Name = "btn7";
            this.btn7.Size = new System.Drawing.Size(60, 60);
            this.btn7.TabIndex = 8;
            this.btn7.TabStop = false;
            this.btn7.Text = "7";
            this.btn7.UseVisualStyleBackColor = false;
            this.btn7.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // btn8
            // 
            this.btn8.BackColor = System.Drawing.Color.White;
            this.btn8.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn8.DisplaySkinCheckbox = false;
            this.btn8.DoubleClickToClick = true;
            this.btn8.DrawFocusRectangle = false;
            this.btn8.DrawInvalid = false;
            this.btn8.DrawPushed = false;
            this.btn8.DrawShadow = false;
            this.btn8.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn8.ForcedParent = null;
            this.btn8.ForeColor = System.Drawing.Color.Black;
            this.btn8.Image = null;
            this.btn8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn8.InvertedColors = false;
            this.btn8.Location = new System.Drawing.Point(65, 0);
            this.btn8.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn8.Name = "btn8";
            this.btn8.Size = new System.Drawing.Size(60, 60);
            this.btn8.TabIndex = 9;
            this.btn8.TabStop = false;
            this.btn8.Text = "8";
            this.btn8.UseVisualStyleBackColor = false;
            this.btn8.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // btn4
            // 
            this.btn4.BackColor = System.Drawing.Color.White;
            this.btn4.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn4.DisplaySkinCheckbox = false;
            this.btn4.DoubleClickToClick = true;
            this.btn4.DrawFocusRectangle = false;
            this.btn4.DrawInvalid = false;
            this.btn4.DrawPushed = false;
            this.btn4.DrawShadow = false;
            this.btn4.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn4.ForcedParent = null;
            this.btn4.ForeColor = System.Drawing.Color.Black;
            this.btn4.Image = null;
            this.btn4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn4.InvertedColors = false;
            this.btn4.Location = new System.Drawing.Point(0, 65);
            this.btn4.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn4.Name = "btn4";
            this.btn4.Size = new System.Drawing.Size(60, 60);
            this.btn4.TabIndex = 5;
            this.btn4.TabStop = false;
            this.btn4.Text = "4";
            this.btn4.UseVisualStyleBackColor = false;
            this.btn4.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // btn5
            // 
            this.btn5.BackColor = System.Drawing.Color.White;
            this.btn5.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn5.DisplaySkinCheckbox = false;
            this.btn5.DoubleClickToClick = true;
            this.btn5.DrawFocusRectangle = false;
            this.btn5.DrawInvalid = false;
            this.btn5.DrawPushed = false;
            this.btn5.DrawShadow = false;
            this.btn5.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn5.ForcedParent = null;
            this.btn5.ForeColor = System.Drawing.Color.Black;
            this.btn5.Image = null;
            this.btn5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn5.InvertedColors = false;
            this.btn5.Location = new System.Drawing.Point(65, 65);
            this.btn5.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn5.Name = "btn5";
            this.btn5.Size = new System.Drawing.Size(60, 60);
            this.btn5.TabIndex = 6;
            this.btn5.TabStop = false;
            this.btn5.Text = "5";
            this.btn5.UseVisualStyleBackColor = false;
            this.btn5.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // btn1
            // 
            this.btn1.BackColor = System.Drawing.Color.White;
            this.btn1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn1.DisplaySkinCheckbox = false;
            this.btn1.DoubleClickToClick = true;
            this.btn1.DrawFocusRectangle = false;
            this.btn1.DrawInvalid = false;
            this.btn1.DrawPushed = false;
            this.btn1.DrawShadow = false;
            this.btn1.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn1.ForcedParent = null;
            this.btn1.ForeColor = System.Drawing.Color.Black;
            this.btn1.Image = null;
            this.btn1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn1.InvertedColors = false;
            this.btn1.Location = new System.Drawing.Point(0, 130);
            this.btn1.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(60, 60);
            this.btn1.TabIndex = 2;
            this.btn1.TabStop = false;
            this.btn1.Text = "1";
            this.btn1.UseVisualStyleBackColor = false;
            this.btn1.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // btn2
            // 
            this.btn2.BackColor = System.Drawing.Color.White;
            this.btn2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn2.DisplaySkinCheckbox = false;
            this.btn2.DoubleClickToClick = true;
            this.btn2.DrawFocusRectangle = false;
            this.btn2.DrawInvalid = false;
            this.btn2.DrawPushed = false;
            this.btn2.DrawShadow = false;
            this.btn2.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn2.ForcedParent = null;
            this.btn2.ForeColor = System.Drawing.Color.Black;
            this.btn2.Image = null;
            this.btn2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn2.InvertedColors = false;
            this.btn2.Location = new System.Drawing.Point(65, 130);
            this.btn2.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(60, 60);
            this.btn2.TabIndex = 3;
            this.btn2.TabStop = false;
            this.btn2.Text = "2";
            this.btn2.UseVisualStyleBackColor = false;
            this.btn2.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // btn0
            // 
            this.btn0.BackColor = System.Drawing.Color.White;
            this.btn0.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn0.DisplaySkinCheckbox = false;
            this.btn0.DoubleClickToClick = true;
            this.btn0.DrawFocusRectangle = false;
            this.btn0.DrawInvalid = false;
            this.btn0.DrawPushed = false;
            this.btn0.DrawShadow = false;
            this.btn0.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn0.ForcedParent = null;
            this.btn0.ForeColor = System.Drawing.Color.Black;
            this.btn0.Image = null;
            this.btn0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn0.InvertedColors = false;
            this.btn0.Location = new System.Drawing.Point(0, 195);
            this.btn0.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn0.Name = "btn0";
            this.btn0.Size = new System.Drawing.Size(125, 60);
            this.btn0.TabIndex = 1;
            this.btn0.TabStop = false;
            this.btn0.Text = "0";
            this.btn0.UseVisualStyleBackColor = false;
            this.btn0.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Red;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DisplaySkinCheckbox = false;
            this.btnCancel.DoubleClickToClick = true;
            this.btnCancel.DrawFocusRectangle = false;
            this.btnCancel.DrawInvalid = false;
            this.btnCancel.DrawPushed = false;
            this.btnCancel.DrawShadow = false;
            this.btnCancel.Font = new System.Drawing.Font("Arial Black", 24F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForcedParent = null;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Image = null;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.InvertedColors = false;
            this.btnCancel.Location = new System.Drawing.Point(195, 0);
            this.btnCancel.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 60);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.TabStop = false;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnBackspace
            // 
            this.btnBackspace.BackColor = System.Drawing.Color.Khaki;
            this.btnBackspace.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnBackspace.DisplaySkinCheckbox = false;
            this.btnBackspace.DoubleClickToClick = true;
            this.btnBackspace.DrawFocusRectangle = false;
            this.btnBackspace.DrawInvalid = false;
            this.btnBackspace.DrawPushed = false;
            this.btnBackspace.DrawShadow = false;
            this.btnBackspace.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBackspace.ForcedParent = null;
            this.btnBackspace.Image = null;
            this.btnBackspace.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBackspace.InvertedColors = false;
            this.btnBackspace.Location = new System.Drawing.Point(195, 65);
            this.btnBackspace.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnBackspace.Name = "btnBackspace";
            this.btnBackspace.Size = new System.Drawing.Size(75, 60);
            this.btnBackspace.TabIndex = 12;
            this.btnBackspace.TabStop = false;
            this.btnBackspace.UseVisualStyleBackColor = false;
            this.btnBackspace.Click += new System.EventHandler(this.btnBackspace_Click);
            // 
            // btnEnter
            // 
            this.btnEnter.BackColor = System.Drawing.Color.LightGreen;
            this.btnEnter.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnter.DisplaySkinCheckbox = false;
            this.btnEnter.DoubleClickToClick = true;
            this.btnEnter.DrawFocusRectangle = false;
            this.btnEnter.DrawInvalid = false;
            this.btnEnter.DrawPushed = false;
            this.btnEnter.DrawShadow = false;
            this.btnEnter.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEnter.ForcedParent = null;
            this.btnEnter.ForeColor = System.Drawing.Color.White;
            this.btnEnter.Image = null;
            this.btnEnter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEnter.InvertedColors = false;
            this.btnEnter.Location = new System.Drawing.Point(195, 130);
            this.btnEnter.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 125);
            this.btnEnter.TabIndex = 13;
            this.btnEnter.TabStop = false;
            this.btnEnter.UseVisualStyleBackColor = false;
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btn9
            // 
            this.btn9.BackColor = System.Drawing.Color.White;
            this.btn9.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn9.DisplaySkinCheckbox = false;
            this.btn9.DoubleClickToClick = true;
            this.btn9.DrawFocusRectangle = false;
            this.btn9.DrawInvalid = false;
            this.btn9.DrawPushed = false;
            this.btn9.DrawShadow = false;
            this.btn9.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn9.ForcedParent = null;
            this.btn9.ForeColor = System.Drawing.Color.Black;
            this.btn9.Image = null;
            this.btn9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn9.InvertedColors = false;
            this.btn9.Location = new System.Drawing.Point(130, 0);
            this.btn9.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn9.Name = "btn9";
            this.btn9.Size = new System.Drawing.Size(60, 60);
            this.btn9.TabIndex = 10;
            this.btn9.TabStop = false;
            this.btn9.Text = "9";
            this.btn9.UseVisualStyleBackColor = false;
            this.btn9.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // btn3
            // 
            this.btn3.BackColor = System.Drawing.Color.White;
            this.btn3.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn3.DisplaySkinCheckbox = false;
            this.btn3.DoubleClickToClick = true;
            this.btn3.DrawFocusRectangle = false;
            this.btn3.DrawInvalid = false;
            this.btn3.DrawPushed = false;
            this.btn3.DrawShadow = false;
            this.btn3.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn3.ForcedParent = null;
            this.btn3.ForeColor = System.Drawing.Color.Black;
            this.btn3.Image = null;
            this.btn3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn3.InvertedColors = false;
            this.btn3.Location = new System.Drawing.Point(130, 130);
            this.btn3.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(60, 60);
            this.btn3.TabIndex = 4;
            this.btn3.TabStop = false;
            this.btn3.Text = "3";
            this.btn3.UseVisualStyleBackColor = false;
            this.btn3.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // btn6
            // 
            this.btn6.BackColor = System.Drawing.Color.White;
            this.btn6.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn6.DisplaySkinCheckbox = false;
            this.btn6.DoubleClickToClick = true;
            this.btn6.DrawFocusRectangle = false;
            this.btn6.DrawInvalid = false;
            this.btn6.DrawPushed = false;
            this.btn6.DrawShadow = false;
            this.btn6.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn6.ForcedParent = null;
            this.btn6.ForeColor = System.Drawing.Color.Black;
            this.btn6.Image = null;
            this.btn6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn6.InvertedColors = false;
            this.btn6.Location = new System.Drawing.Point(130, 65);
            this.btn6.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn6.Name = "btn6";
            this.btn6.Size = new System.Drawing.Size(60, 60);
            this.btn6.TabIndex = 7;
            this.btn6.TabStop = false;
            this.btn6.Text = "6";
            this.btn6.UseVisualStyleBackColor = false;
            this.btn6.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // btn00
            // 
            this.btn00.BackColor = System.Drawing.Color.White;
            this.btn00.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn00.DisplaySkinCheckbox = false;
            this.btn00.DoubleClickToClick = true;
            this.btn00.DrawFocusRectangle = false;
            this.btn00.DrawInvalid = false;
            this.btn00.DrawPushed = false;
            this.btn00.DrawShadow = false;
            this.btn00.Font = new System.Drawing.Font("Arial Black", 22F);
            this.btn00.ForcedParent = null;
            this.btn00.ForeColor = System.Drawing.Color.Black;
            this.btn00.Image = null;
            this.btn00.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn00.InvertedColors = false;
            this.btn00.Location = new System.Drawing.Point(130, 195);
            this.btn00.MinimumSize = new System.Drawing.Size(30, 20);
            this.btn00.Name = "btn00";
            this.btn00.Size = new System.Drawing.Size(60, 60);
            this.btn00.TabIndex = 0;
            this.btn00.TabStop = false;
            this.btn00.Text = "00";
            this.btn00.UseVisualStyleBackColor = false;
            this.btn00.Click += new System.EventHandler(this.btnNumber_Click);
            // 
            // timerClose
            // 
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // NumericKeypadForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(418, 446);
            this.ControlBox = false;
            this.Controls.Add(this.pnlKeys);
            this.Controls.Add(this.pnlAmounts);
            this.Controls.Add(this.tbNumber);
            this.Controls.Add(this.lblPrompt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "NumericKeypadForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.VisibleChanged += new System.EventHandler(this.NumericKeypadForm_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NumericKeypadForm_Paint);
            this.pnlAmounts.ResumeLayout(false);
            this.pnlKeys.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void btnEnter_Click(object sender, EventArgs e)
        {

            // A masked entry is written to the trace as a fixed mask instead of its value.
            string result = this.tbNumber.PasswordChar != 0 ? "******" : this.tbNumber.Text;
            QUAVORIX.Debug.Trace.Trc("Numeric keypad: Exit with Enter, value='{0}'", new object[] { result });
            // Enter on an empty field ends like Cancel, so callers never get OK with empty text
            // from this key.
            if (this.tbNumber.Text == "") {
                this.DialogResult = DialogResult.Cancel;
            } else {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            tbNumber.Focus();
            // Cancel works in two steps: a non-empty field is only cleared, and a second press on
            // the empty field closes the dialog.
            if (tbNumber.Text.Length > 0) {
                tbNumber.Text = "";
            } else {
                QUAVORIX.Debug.Trace.Trc("Numeric keypad: Exit with Cancel");
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void btnBackspace_Click(object sender, EventArgs e)
        {
            // Marks the change as typed so the repaint that follows does not reselect the whole
            // text.
            keyTyped = true;
            tbNumber.Focus();
            if (tbNumber.Text.Length > 0) {
                // With typed separators the amount is plain text and loses its last character;
                // otherwise the value is shifted one digit right.
                if (amountInput) {
                    if (UseDecimalSeparatorButton) {
                        if (!String.IsNullOrEmpty(tbNumber.Text))
                            tbNumber.Text = tbNumber.Text.Substring(0, tbNumber.Text.Length - 1);
                    } else {
                        // E.g. 2 decimals, "12.34": 12.34 times 10 is 123.4, truncated to 123,
                        // divided by 100 gives 1.23. Truncate rounds toward zero, so negatives
                        // shift the same way.
                        decimal value = decimal.Parse(tbNumber.Text, cultureInfo);
                        value *= (amountDivisor / 10);
                        value = Decimal.Truncate(value);
                        value /= amountDivisor;
                        tbNumber.Text = value.ToString("N", cultureInfo);
                    }
                } else {
                    tbNumber.Text = tbNumber.Text.Substring(0, tbNumber.Text.Length - 1);
                }
            }
            tbNumber.Select(tbNumber.Text.Length, 0);
        }

        /// <summary>
        /// Preset amounts replace the text, take the sign of the default value and are fully
        /// selected, so the next digit key starts over.
        /// </summary>
        private void btnAmount_Click(object sender, EventArgs e)
        {
            decimal amount = decimal.Parse(((PosButton2)sender).Text);
            if (negativeValue) {
                amount = -amount;
            }
            tbNumber.Focus();
            tbNumber.Text = amount.ToString("N", cultureInfo);
            tbNumber.Select(0, tbNumber.Text.Length);
        }

        private void btnNumber_Click(object sender, EventArgs e)
        {
            PosButton2 sPosBtn = (PosButton2)sender;
            // Only the 00 key can close the dialog by itself, and only when automatic close was
            // requested.
            if (sPosBtn == btn00 && this.doubleZeroKeyAutomaticClose) {
                this.tbNumber.Text = btn00.Text;
                this.DialogResult = DialogResult.OK;
            } else {
                NumericButtonClick(sPosBtn.Text);
            }
        }

        private void NumericButtonClick(string buttonText)
        {

            // Shared by on-screen keys, physical keys and ProcessKey; buttonText may be one digit,
            // "00", "/", a separator or a whole digit run.
            keyTyped = true;
            tbNumber.Focus();
            // A selection, such as after a repaint or a preset amount, means the next key replaces
            // the whole text.
            if (tbNumber.SelectedText != "") {
                tbNumber.Text = "";
            }
            // The key is dropped as a whole if the text would exceed MaxLength; no partial run is
            // added.
            if ((tbNumber.Text.Length + buttonText.Length) <= tbNumber.MaxLength) {
                if (amountInput) {
                    if (UseDecimalSeparatorButton) {
                        // A key already present in the text passes only if it is not the decimal
                        // separator, so the separator is entered at most once.
                        if ((!tbNumber.Text.Contains(buttonText)) // text does not contain the button text yet
                            || (!IsDecimalSeparator(ref buttonText))) {  // or the decimal separator button was not clicked
                            // Characters are appended while no separator exists or fewer than the
                            // allowed decimals follow it; e.g. 2 decimals, "1.2" gives 3-1-1=1 so
                            // a digit is added, "1.23" gives 2 so it is refused.
                            if (String.IsNullOrEmpty(tbNumber.Text) // empty container
                                || (!tbNumber.Text.Contains(cultureInfo.NumberFormat.CurrencyDecimalSeparator)) // or no decimal separator used
                                || (tbNumber.Text.Length - 1 - tbNumber.Text.IndexOf(cultureInfo.NumberFormat.CurrencyDecimalSeparator)) < cultureInfo.NumberFormat.CurrencyDecimalDigits) { // decimal separator defined, but still decimal digits to add
                                tbNumber.Text += buttonText;
                            }
                        }

                        if (negativeValue) {
                            if (!(tbNumber.Text.StartsWith("-"))) {
                                tbNumber.Text = "-" + tbNumber.Text;
                            }
                        }
                    } else {
                        // A text that fails to parse is treated as zero; the absolute value is
                        // used so the sign is applied once below.
                        decimal value = 0;
                        try {
                            if (tbNumber.Text != "")
                                value = Math.Abs(decimal.Parse(tbNumber.Text, cultureInfo));
                        } catch {
                        }

                        // Existing value shifts left one place per typed character, then the new
                        // digits enter at the lowest decimals; e.g. 100 divisor, 1.23 with "4"
                        // gives 12.3 plus 0.04, 12.34, and with "00" gives 123.00.
                        for (int c = 0; c < buttonText.Length; c++) {
                            value *= 10;
                        }
                        value += decimal.Parse(buttonText, cultureInfo) / amountDivisor;
                        if (negativeValue) {
                            value = -value;
                        }
                        // "N" formatting adds group separators and the configured decimals, which
                        // the next Parse accepts back.
                        tbNumber.Text = value.ToString("N", cultureInfo);
                    }
                } else {
                    // A fraction bar is refused on an empty field or when the text already holds
                    // one.
                    if (askFraction && buttonText == "/") {
                        if (tbNumber.Text == "") {
                            return;
                        }
                        if (tbNumber.Text.IndexOf("/") >= 0) {
                            return;
                        }
                    }
                    tbNumber.Text += buttonText;
                    if (negativeValue) {
                        if (!(tbNumber.Text.StartsWith("-"))) {
                            tbNumber.Text = "-" + tbNumber.Text;
                        }
                    }
                }
            }
            tbNumber.Select(tbNumber.Text.Length, 0);
        }

        private void NumericKeypadForm_Paint(object sender, PaintEventArgs e) {
            // A repaint of the keypad shown or uncovered refocuses and reselects the whole text, so
            // the next key press replaces it; the repaints after its own keys (Mono repaints the form
            // after each keypad button) leave the typed text, so the next key adds to it.
            if (keyTyped) return;
            tbNumber.Focus();
            tbNumber.Select(0, tbNumber.Text.Length);
        }

        /// <summary>
        /// The text box never edits itself, because every key is marked handled at the end; only
        /// Esc, Backspace, "-", Enter, digits and, when enabled, decimal separators have an effect.
        /// </summary>
        private void tbNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Esc (27), Backspace (8) and Enter (13) reuse the button handlers; "-" is routed to
            // Backspace as well.
            if (e.KeyChar == (char)27) {
                btnCancel_Click(sender, null);
            } else if (e.KeyChar == (char)8 || e.KeyChar == '-') {
                btnBackspace_Click(sender, null);
            } else if (e.KeyChar == (char)13) {
                btnEnter_Click(sender, null);
            } else {
                string keyString = e.KeyChar.ToString();
                if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (UseDecimalSeparatorButton && IsDecimalSeparator(ref keyString)))
                    NumericButtonClick(keyString);
            }
            e.Handled = true;
        }


        /// <summary>
        /// Accepts the culture's currency separator or "."; on a match the argument is rewritten to
        /// the culture's separator so it is stored in that form.
        /// </summary>
        private bool IsDecimalSeparator(ref string myString) {
            bool retVal = ((myString == cultureInfo.NumberFormat.CurrencyDecimalSeparator) || (myString == "."));
            if (retVal) {
                myString = cultureInfo.NumberFormat.CurrencyDecimalSeparator;
            }
            return retVal;
        }

        /// <summary>
        /// Entry point for key data from outside the form; Cancel, Backspace and Enter map to the
        /// same handlers as the buttons.
        /// </summary>
        public void ProcessKey(KeyData key)
        {
            switch (key.FunctionCode) {
                case KeyData.KeyCancel:
                    btnCancel_Click(null, null);
                    break;
                case KeyData.KeyBackSpace:
                    btnBackspace_Click(null, null);
                    break;
                case KeyData.KeyEnter:
                    btnEnter_Click(null, null);
                    break;
                case KeyData.KeyChar:
                    string strNum = "";
                    string chars = key.Chars;
                    // E.g. "12a3" becomes "123", which enters as one run and in amount mode shifts
                    // the value three places.
                    for (int i = 0; i < chars.Length; i++) {
                        char c = chars[i];
                        if (c >= '0' && c <= '9')
                            strNum += c.ToString();
                    }
                    // Non-digits are stripped, so scanned or wedge input is fed in as a single
                    // digit run. An empty run is ignored.
                    if (strNum != "")
                        NumericButtonClick(strNum);
                    break;
            }
        }

        private void NumericKeypadForm_VisibleChanged(object sender, EventArgs e)
        {
            UserInterfaceHelper.UpdateFormsStack(this);
        }

        public string StringResult
        {
            get
            {
                // Read after the dialog closes; in amount mode this is the formatted text,
                // including group separators.
                return tbNumber.Text;
            }
        }

        #region IObjectResult Members
        public object ObjectResult
        {
            get { return this.objectResult; }
            // Setting a result object closes the dialog with OK immediately.
            set {
                this.objectResult = value;
                this.DialogResult = DialogResult.OK;
            }
        }

        public bool AcceptObject(object o)
        {
            // Delegates to the handler passed in SetupForm.
            return closeEventObjectTypes.HandlesObject(o);
        }



        #endregion

        /// <summary>
        /// Enabled only when SetupForm got a timeout below Int32.MaxValue; expiry ends like Cancel
        /// whatever was typed.
        /// </summary>
        private void timerClose_Tick(object sender, EventArgs e)
        {
            QUAVORIX.Debug.Trace.Trc("Numeric keypad: Exit with Timeout Cancel");
            this.DialogResult = DialogResult.Cancel;
        }

        // no background, no decorations, just a real skin
        protected override void OnPaintBackground(PaintEventArgs e) {
            // The default background is painted only when the skin helper reports that it did not
            // paint one.
            if (!SkinHelper.PaintDialogFormBackground(this, e)) {
                base.OnPaintBackground(e);
            }
        }
    }
}
