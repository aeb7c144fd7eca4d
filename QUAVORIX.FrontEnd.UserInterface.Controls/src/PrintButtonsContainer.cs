using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Creates a panel containing one (printer button) or three (bill, receipt and invoice buttons) buttons: bill, receipt, invoice. 
    /// You can call add this object to a form or control using method Controls.Add().
    /// In order to get what is being pressed and act on it you must add an event handler to the ButtonPressed event. 
    /// Use the SetButtonsText method of this class to set button descriptions you see on the screen (if any).
    /// Use BillButtonVisible, ReceiptButtonVisible and InvoiceButtonVisible properties to control each button visibility.
    /// Use ButtonsBackColor and ButtonsForeColor to modify the color of each button (all of them will share the same color).
    /// This class will also control the button visuals when pressed. Use SetBillButtonPushed, SetReceiptButtonPushed and SetInvoiceButtonPushed methods to set and clear the pressed visual state.
    /// </summary>
    public class PrintButtonsContainer : Panel, IMoveableControl
    {
        /// <summary>
        /// Numeric values are fixed so handlers can compare or store them; button_Click reports
        /// BillButton for any sender that is not the receipt or invoice button.
        /// </summary>
        public enum ButtonPressTypes
        {
            BillButton = 0,
            ReceiptButton = 1,
            InvoiceButton = 2
        }
        /// <summary>
        /// Adds the pressed type to the usual sender/EventArgs pair so one handler can serve all
        /// three buttons.
        /// </summary>
        public delegate void ButtonPressEvent(object sender, EventArgs e, ButtonPressTypes pressedType);
        private PosButton2 btnBill;
        private PosButton2 btnReceipt;
        private PosButton2 btnInvoice;

        #region properties
        Color buttonsBackColor = Color.Green;

        /// <summary>
        /// posbutton2 backcolor. Default is greenish.
        /// </summary>
        [DefaultValue(typeof(Color), "Color.LimeGreen"), Category("Appearance")]
        public Color ButtonsBackColor
        {
            get { return buttonsBackColor; }
            // Fields are null-checked because the finalizer nulls them; the value is kept so it
            // survives even when no button exists.
            set
            {
                buttonsBackColor = value;
                if (btnBill != null)
                {
                    btnBill.BackColor = value;
                    btnBill.SetInvalidate();
                }
                if(btnReceipt!=null)
                {
                    btnReceipt.BackColor = value;
                    btnReceipt.SetInvalidate();
                }
                if (btnInvoice!=null)
                {
                    btnInvoice.BackColor = value;
                    btnInvoice.SetInvalidate();
                }
            }
        }
        Color buttonsForeColor = Color.Black;

        /// <summary>
        /// posbutton2 forecolor. Defaul is black.
        /// </summary>
        [DefaultValue(typeof(Color), "Color.Black"), Category("Appearance")]
        public Color ButtonsForeColor
        {
            get { return buttonsForeColor; }
            set
            {
                buttonsForeColor = value;
                if (btnBill != null)
                {
                    btnBill.ForeColor = value;
                    btnBill.SetInvalidate();
                }
                if (btnReceipt != null)
                {
                    btnReceipt.ForeColor = value;
                    btnReceipt.SetInvalidate();
                }
                if (btnInvoice != null)
                {
                    btnInvoice.ForeColor = value;
                    btnInvoice.SetInvalidate();
                }
            }
        }

        /// <summary>
        /// Sets the printing buttons parent.
        /// </summary>
        public new Control Parent
        {
            get
            {
                return base.Parent;
            }
            set
            {
                // Each button also gets ForcedParent, so moving the container re-parents what the
                // buttons use for drawing against the new parent.
                base.Parent = value;
                if (btnBill != null)
                    btnBill.ForcedParent = value;
                if (btnReceipt != null)
                    btnReceipt.ForcedParent = value;
                if (btnInvoice != null)
                    btnInvoice.ForcedParent = value;
            }
        }

        bool billButtonVisible = true;
        /// <summary>
        /// Should the bill button be visible or not?
        /// </summary>
        [Category("Appearance"), DefaultValue(true)]
        public bool BillButtonVisible
        {
            get { return billButtonVisible; }
            set 
            {
                // Hiding the last visible button does not empty the strip: SetAllInvisible shows a
                // disabled, fully rounded bill button instead.
                if (!value && !receiptButtonVisible && !invoiceButtonVisible)
                    SetAllInvisible();
                else
                {
                    // Re-enables the bill button in case SetAllInvisible disabled it earlier; the
                    // receipt and invoice setters do the same to btnBill, not to their own button.
                    btnBill.Enabled = true;
                    billButtonVisible = value;
                    btnBill.Visible = value;
                    // Corners must be recomputed before resizing so the outer buttons of the new
                    // layout get rounded ends.
                    SetCorners();
                    ResizeButtons();
                }
            }
        }

        bool receiptButtonVisible = true;
        /// <summary>
        /// Should the receipt button be visible or not?
        /// </summary>
        [Category("Appearance"), DefaultValue(true)]
        public bool ReceiptButtonVisible
        {
            get { return receiptButtonVisible; }
            set 
            {
                if (!value && !billButtonVisible && !invoiceButtonVisible)
                    SetAllInvisible();
                else
                {
                    btnBill.Enabled = true;
                    btnBill.Visible = billButtonVisible;
                    receiptButtonVisible = value;
                    btnReceipt.Visible = value; 
                    SetCorners();
                    ResizeButtons();
                }
            }
        }

        bool invoiceButtonVisible = true;
        /// <summary>
        /// Should the invoice button be visible or not?
        /// </summary>
        [Category("Appearance"), DefaultValue(true)]
        public bool InvoiceButtonVisible
        {
            get { return invoiceButtonVisible; }
            set 
            {
                if (!value && !receiptButtonVisible && !billButtonVisible)
                    SetAllInvisible();
                else
                {
                    btnBill.Enabled = true;
                    btnBill.Visible = billButtonVisible;
                    invoiceButtonVisible = value;
                    btnInvoice.Visible = value; 
                    SetCorners();
                    ResizeButtons();
                }
            }
        }

        bool fontAutoResize = true;
        /// <summary>
        /// If true, the text shown within buttons will be resized to adapt on buttons format.
        /// </summary>
        [Category("Appearance"), DefaultValue(true)]
        public bool FontAutoResize
        {
            get { return fontAutoResize; }
            set 
            { 
                fontAutoResize = value;
                ResizeButtons();
            }
        }

        #endregion

        /// <summary>
        /// Creates a panel with buttons.
        /// </summary>
        public PrintButtonsContainer()
            : base()
        {
            // Transparent background lets the parent show through the gaps left by rounded
            // corners.
            this.BorderStyle = BorderStyle.None;
            this.BackColor = Color.Transparent;

            #region bill
            btnBill = new PosButton2();
            btnBill.AccessibleName = "btnBill";
            btnBill.Name = btnBill.AccessibleName;
            // The bill button sits on the left, so only its right corners are square; the receipt
            // button is square on all sides and the invoice button only on its left.
            btnBill.Parent = this;
            btnBill.BackColor = Color.Green;
            btnBill.DrawShadow = false;
            btnBill.CornerRoundedTopRight = false;
            btnBill.CornerRoundedBottomRight = false;
            btnBill.Text = "Bill";
            btnBill.Click += new EventHandler(button_Click);
            this.Controls.Add(btnBill);
            #endregion

            #region receipt
            btnReceipt = new PosButton2();
            btnReceipt.AccessibleName = "btnReceipt";
            btnReceipt.Name = btnReceipt.AccessibleName;
            btnReceipt.Parent = this;
            btnReceipt.BackColor = Color.Green;
            btnReceipt.DrawShadow = false;
            btnReceipt.CornerRoundedTopRight = false;
            btnReceipt.CornerRoundedBottomRight = false;
            btnReceipt.CornerRoundedBottomLeft = false;
            btnReceipt.CornerRoundedTopLeft = false;
            btnReceipt.Text = "Receipt";
            btnReceipt.Click += new EventHandler(button_Click);
            this.Controls.Add(btnReceipt);
            #endregion

            #region invoice
            btnInvoice = new PosButton2();
            btnInvoice.AccessibleName = "btnInvoice";
            btnInvoice.Name = btnInvoice.AccessibleName;
            btnInvoice.Parent = this;
            btnInvoice.BackColor = Color.Green;
            btnInvoice.DrawShadow = false;
            btnInvoice.CornerRoundedBottomLeft = false;
            btnInvoice.CornerRoundedTopLeft = false;
            btnInvoice.Text = "Invoice";
            btnInvoice.Click += new EventHandler(button_Click);
            this.Controls.Add(btnInvoice);
            #endregion

            // Keeps room for at least one button and some measurable text during font fitting.
            this.MinimumSize = new Size(50, 40);
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~PrintButtonsContainer()
        {
            // A finalizer runs on the GC thread, where disposing window handles can throw, so all
            // exceptions are swallowed.
            try
            {
                if (btnBill != null)
                {
                    btnBill.Dispose();
                    btnBill = null;
                }
                if (btnReceipt != null)
                {
                    btnReceipt.Dispose();
                    btnReceipt = null;
                }
                if (btnInvoice != null)
                {
                    btnInvoice.Dispose();
                    btnInvoice = null;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Custom handle of the resize event so that we can make buttons local size.
        /// </summary>
        /// <param name="eventargs"></param>
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Repaints the background at once so a transparent panel does not leave old button
            // images behind while growing.
            using (Graphics g = Graphics.FromHwnd(this.Handle))
            {
                this.OnPaintBackground(new PaintEventArgs(g, this.Bounds));
            }
            ResizeButtons();
        }

        /// <summary>
        /// Resize buttons so that they are the same size. They just have to fit the container.
        /// </summary>
        private void ResizeButtons()
        {
            int c = billButtonVisible ? 1 : 0;
            if (receiptButtonVisible)
                c++;
            if (invoiceButtonVisible)
                c++;

            // Counter is zero only after SetAllInvisible; the lone disabled bill button then fills
            // the whole panel.
            if (c == 0) //all 3 buttons are invisible -> show a big buybtn
            {
                btnBill.Location = new Point(0, 0);
                btnBill.Size = new Size(Width, Height);
                return;
            }

            // Every button but the last visible one gets Width / c; the invoice button takes the
            // remainder so rounding leaves no gap. Example: Width 100, c 3 gives 33, 33 and 34.
            int w = (int)Math.Truncate((double)((double)Width / c));
            int drawed = 0;

            if (billButtonVisible)
            {
                btnBill.Location = new Point(drawed, 0);
                btnBill.Size = new Size(w, Height);
                drawed += w;
            }
            if (receiptButtonVisible)
            {
                btnReceipt.Location = new Point(drawed, 0);
                btnReceipt.Size = new Size(w, Height);
                drawed += w;
            }

            // If the invoice button is hidden, the remainder is dropped, so bill and receipt can
            // fall up to c-1 pixels short of the right edge.
            int remainingWidth = Width - drawed;
            if (invoiceButtonVisible)
            {
                btnInvoice.Location = new Point(drawed, 0);
                btnInvoice.Size = new Size(remainingWidth, Height);
            }

            if (fontAutoResize)
            {
                int extraSpace = 0;
                PosButton2 btnToCheckForExtraSpace;
                //calculate max pixel we have on button x axis (extraspace)
                if (billButtonVisible)
                    btnToCheckForExtraSpace = btnBill;
                else if (receiptButtonVisible)
                    btnToCheckForExtraSpace = btnReceipt;
                else
                    btnToCheckForExtraSpace = btnInvoice;

                // A quarter of the button width is kept free of text. Example: a 120 px button
                // leaves 90 px for the label.
                extraSpace = btnToCheckForExtraSpace.ClientRectangle.Width/4;

                // MaxValue stands for "no limit", so hidden buttons do not affect the Math.Min
                // below.
                int maxFontB = int.MaxValue;
                int maxFontR = int.MaxValue;
                int maxFontI = int.MaxValue;

                #region bill
                if (billButtonVisible)
                {
                    // Tries sizes from 6 points upward and keeps the last one that fits strictly
                    // inside both width and height; if even 6 does not fit, maxFontB stays at
                    // MaxValue.
                    int fs = 6;
                    PosButton2 btn = btnBill;
                    Size size = new Size(btn.ClientRectangle.Width - extraSpace, btn.ClientRectangle.Height); //max text size to be fitted
                    using (Graphics g = System.Drawing.Graphics.FromHwnd(btn.Handle))
                    {
                        while (true)
                        {
                            // Each trial allocates a new Font that is never disposed.
                            SizeF s = g.MeasureString(btn.Text, new Font(btn.Font.FontFamily, fs));
                            if (s.Width < size.Width && s.Height < size.Height)//bigger text fitted better 
                            {
                                maxFontB = fs;//current is max
                                fs++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                #endregion

                #region receipt
                if (receiptButtonVisible)
                {
                    int fs = 6;
                    PosButton2 btn = btnReceipt;
                    Size size = new Size(btn.ClientRectangle.Width - extraSpace, btn.ClientRectangle.Height); //max text size to be fitted
                    using (Graphics g = System.Drawing.Graphics.FromHwnd(btn.Handle))
                    {
                        while (true)
                        {
                            SizeF s = g.MeasureString(btn.Text, new Font(btn.Font.FontFamily, fs));
                            if (s.Width < size.Width && s.Height < size.Height)//bigger text fitted better 
                            {
                                maxFontR = fs;//current is max
                                fs++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                #endregion

                #region invoice
                if (invoiceButtonVisible)
                {
                    int fs = 6;
                    PosButton2 btn = btnInvoice;
                    Size size = new Size(btn.ClientRectangle.Width - extraSpace, btn.ClientRectangle.Height); //max text size to be fitted
                    using (Graphics g = System.Drawing.Graphics.FromHwnd(btn.Handle))
                    {
                        while (true)
                        {
                            SizeF s = g.MeasureString(btn.Text, new Font(btn.Font.FontFamily, fs));
                            if (s.Width < size.Width && s.Height < size.Height)//bigger text fitted better 
                            {
                                maxFontI = fs;//current is max
                                fs++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                #endregion

                // All buttons share the smallest fitting size, so the labels line up even when one
                // text is longer.
                int maxfont = Math.Min(maxFontB, maxFontR);
                maxfont = Math.Min(maxfont, maxFontI);

                //set font now
                btnBill.Font = new Font(btnBill.Font.FontFamily, maxfont);
                btnReceipt.Font = new Font(btnReceipt.Font.FontFamily, maxfont);
                btnInvoice.Font = new Font(btnInvoice.Font.FontFamily, maxfont);
            }
        }

        /// <summary>
        /// Set printing buttons text.
        /// </summary>
        /// <param name="billText">Text to appear on bill button.</param>
        /// <param name="receiptText">Text to appear on receipt button</param>
        /// <param name="invoiceText">Text to appear on invoice buttom</param>
        public void SetButtonsText(string billText, string receiptText, string invoiceText)
        {
            if (btnBill != null)
                btnBill.Text = billText;
            if (btnReceipt != null)
                btnReceipt.Text = receiptText;
            if (btnInvoice != null)
                btnInvoice.Text = invoiceText;
        }

        /// <summary>
        /// Sets all buttons invisible. One visible/inactive button will show up in order to avoid blank space.
        /// </summary>
        private void SetAllInvisible()
        {
            // The flags go false while btnBill stays visible, so ResizeButtons takes its c == 0
            // branch and stretches the disabled button over the panel.
            billButtonVisible = false;
            receiptButtonVisible = false;
            invoiceButtonVisible = false;
            btnBill.Visible = true;
            btnBill.Enabled = false;
            btnReceipt.Visible = false;
            btnInvoice.Visible = false;
            btnBill.CornerRoundedBottomLeft = true;
            btnBill.CornerRoundedBottomRight = true;
            btnBill.CornerRoundedTopLeft = true;
            btnBill.CornerRoundedTopRight = true;
            btnBill.SetInvalidate();
            ResizeButtons();
        }

        /// <summary>
        /// Sets rounded corners if some buttons is invisible.
        /// </summary>
        private void SetCorners()
        {
            // The bill button rounds its right side only when it is the sole visible button; each
            // button rounds the sides that have no visible neighbour.
            btnBill.CornerRoundedBottomRight = !invoiceButtonVisible && !receiptButtonVisible;
            btnBill.CornerRoundedTopRight = !invoiceButtonVisible && !receiptButtonVisible;

            btnReceipt.CornerRoundedTopLeft = !billButtonVisible;
            btnReceipt.CornerRoundedBottomLeft = !billButtonVisible;

            btnReceipt.CornerRoundedTopRight = !invoiceButtonVisible;
            btnReceipt.CornerRoundedBottomRight = !invoiceButtonVisible;

            btnInvoice.CornerRoundedTopLeft = !billButtonVisible && !receiptButtonVisible;
            btnInvoice.CornerRoundedBottomLeft = !billButtonVisible && !receiptButtonVisible;

            btnBill.SetInvalidate();
            btnReceipt.SetInvalidate();
            btnInvoice.SetInvalidate();

        }

        /// <summary>
        /// Adds or removes a shadow from the desired button.
        /// Use this method to control if a button is pressed or not.
        /// </summary>
        /// <param name="pushed"></param>
        public void SetBillButtonPushed(bool pushed)
        {
            if (btnBill != null)
                btnBill.DrawPushed = pushed;
        }

        /// <summary>
        /// Adds or removes a shadow from the desired button.
        /// Use this method to control if a button is pressed or not.
        /// </summary>
        /// <param name="pushed"></param>
        public void SetReceiptButtonPushed(bool pushed)
        {
            if (btnReceipt!= null)
                btnReceipt.DrawPushed = pushed;
        }

        /// <summary>
        /// Adds or removes a shadow from the desired button.
        /// Use this method to control if a button is pressed or not.
        /// </summary>
        /// <param name="pushed"></param>
        public void SetInvoiceButtonPushed(bool pushed)
        {
            if (btnInvoice != null)
                btnInvoice.DrawPushed = pushed;
        }

        /// <summary>
        /// Event thrown when a button with a visual representation is pressed (and the user)
        /// </summary>
        public event ButtonPressEvent ButtonPressed;

        private void button_Click(object sender, EventArgs e)
        {
            // Without a subscriber the click is ignored.
            if (ButtonPressed != null)
            {
                ButtonPressTypes type = ButtonPressTypes.BillButton;
                if (sender==btnReceipt)
                    type = ButtonPressTypes.ReceiptButton;
                else if (sender== btnInvoice)
                    type = ButtonPressTypes.InvoiceButton;

                ButtonPressed(sender, e, type);
            }
        }

        /// <summary>
        /// Hides or makes this object visible.
        /// </summary>
        /// <param name="visible">if true the object will be visible.</param>
        public void SetVisible(bool visible)
        {
            this.Visible = visible;
        }

        bool _drawInvalid;

        /// <summary>
        /// If true the whole object client rectangle area will be filled with a invalid draw area color.
        /// </summary>
        public bool DrawInvalid
        {
            get
            {
                return _drawInvalid;
            }
            set
            {
                // Skips propagation and repaint when the value is unchanged.
                if (_drawInvalid != value)
                {
                    _drawInvalid = value;
                    if(btnBill!=null)
                        btnBill.DrawInvalid = value;
                    if(btnReceipt!=null)
                        btnReceipt.DrawInvalid = value;
                    if(btnInvoice!=null)
                        btnInvoice.DrawInvalid = value;
                    this.Invalidate();
                }
            }
        }

    }
}
