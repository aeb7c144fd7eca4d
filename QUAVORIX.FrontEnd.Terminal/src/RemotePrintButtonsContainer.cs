using System;
using QUAVORIX.Translation;
using System.Drawing;



namespace QUAVORIX.FrontEnd.Terminal
{
    /// <summary>
    /// Button Container containing Bill, Receipt and Invoice Button
    /// </summary>
    public class RemotePrintButtonsContainer : RemotePanel
    {
        //Events
        public delegate void ButtonPressEvent(object sender, EventArgs e,ButtonPressTypes pressedType);
        public event ButtonPressEvent ButtonPressed;

        //Member
        private RemoteButton btnBill;
        private RemoteButton btnReceipt;
        private RemoteButton btnInvoice;

        Color buttonsBackColor = Color.Green;
        /// <summary>
        /// apply new background color for all buttons contained
        /// </summary>
        public Color ButtonsBackColor
        {
            get
            {
                return buttonsBackColor;
            }
            set
            {
                buttonsBackColor = value;
                if (btnBill != null)
                {
                    btnBill.BackColor = value;
                    btnBill.Refresh();
                }
                if (btnReceipt != null)
                {
                    btnReceipt.BackColor = value;
                    btnReceipt.Refresh();
                }
                if (btnInvoice != null)
                {
                    btnInvoice.BackColor = value;
                    btnInvoice.Refresh();
                }
            }
        }

        Color buttonsForeColor = Color.Black;
        /// <summary>
        /// apply new text color for all buttons contained
        /// </summary>
        public Color ButtonsForeColor
        {
            get
            {
                return buttonsForeColor;
            }
            set
            {
                buttonsForeColor = value;
                if (btnBill != null)
                {
                    btnBill.ForeColor = value;
                    btnBill.Refresh();
                }
                if (btnReceipt != null)
                {
                    btnReceipt.ForeColor = value;
                    btnReceipt.Refresh();
                }
                if (btnInvoice != null)
                {
                    btnInvoice.ForeColor = value;
                    btnInvoice.Refresh();
                }
            }
        }

        /// <summary>
        /// construct new preview buttons container
        /// </summary>
        public RemotePrintButtonsContainer()
            : base()
        {

            BorderStyle = BorderStyles.None;
            BackColor = Color.Transparent;

            //initial font, the size is recalculated when resizing
            Font font = new Font("Arial", 6f, FontStyle.Regular);

            btnBill = new RemoteButton();
            btnBill.BackColor = Color.Green;
            btnBill.Font = font;
            btnBill.Text = "Bill";
            btnBill.Click += new EventHandler(button_Click);
            AddControl(btnBill);

            btnReceipt = new RemoteButton();
            btnReceipt.BackColor = Color.Green;
            btnReceipt.Font = font;
            btnReceipt.Text = "Receipt";
            btnReceipt.Click += new EventHandler(button_Click);
            AddControl(btnReceipt);

            btnInvoice = new RemoteButton();
            btnInvoice.BackColor = Color.Green;
            btnInvoice.Font = font;
            btnInvoice.Text = "Invoice";
            btnInvoice.Click += new EventHandler(button_Click);
            AddControl(btnInvoice);
        }
        ~RemotePrintButtonsContainer()
        {
            if (btnBill != null)
            {
                btnBill = null;
            }
            if (btnReceipt != null)
            {
                btnReceipt = null;
            }
            if (btnInvoice != null)
            {
                btnInvoice = null;
            }
        }

        /// <summary>
        /// resize button container and its buttons
        /// </summary>
        protected override void OnResize()
        {
            base.OnResize();
            ResizeButtons();
        }

        private void ResizeButtons()
        {
            //number of visible buttons
            int num = (billButtonVisible) ? 1 : 0;
            if (receiptButtonVisible) { ++num; }
            if (invoiceButtonVisible) { ++num; }
            if(num == 0)
            {
                //size of 'default' (disabled) bill-button
                btnBill.Bounds = new Rectangle(0, 0, Width, Height);
                return;
            }

            int but_width = (int)Math.Truncate((double)(this.Width / num));

            int posX = 0;
            if (billButtonVisible)
            {
                btnBill.Bounds = new Rectangle(new Point(posX, 0), new Size(but_width, this.Height));
                posX = posX + but_width;
            }

            if (receiptButtonVisible)
            {
                btnReceipt.Bounds = new Rectangle(new Point(posX, 0), new Size(but_width, Height));
                posX = posX + but_width;
            }

            int inv_width = Width - posX;
            if (invoiceButtonVisible)
            {
                btnInvoice.Bounds = new Rectangle(new Point(posX, 0), new Size(inv_width, Height));
            }

            int size_btnBill = int.MaxValue;
            int size_btnReceipt = int.MaxValue;
            int size_btnInvoice = int.MaxValue;

            //font size for button width
            if (billButtonVisible)
            {
                size_btnBill = btnBill.GetMaxFontSize(6);
            }
            if (receiptButtonVisible)
            {
                size_btnReceipt = btnReceipt.GetMaxFontSize(6);
            }
            if (invoiceButtonVisible)
            {
                size_btnInvoice = btnInvoice.GetMaxFontSize(6);
            }

            //use smallest size
            int fontsize = Math.Min(size_btnBill, size_btnReceipt);
            fontsize = Math.Min(fontsize, size_btnInvoice);

            btnBill.Font = new Font(btnBill.Font.FontFamily, fontsize);
            btnBill.Font = new Font(btnBill.Font.FontFamily, fontsize);
            btnReceipt.Font = new Font(btnReceipt.Font.FontFamily, fontsize);
            btnInvoice.Font = new Font(btnInvoice.Font.FontFamily, fontsize);
        }

        /// <summary>
        /// Sets visible property of bill button (if no button would remain visible, a disabled bill button is shown)
        /// </summary>
        public bool BillButtonVisible
        {
            get
            {
                return billButtonVisible;
            }
            set
            {
                if (!value && !this.receiptButtonVisible && !this.invoiceButtonVisible)
                {
                    this.SetAllInvisible();
                    return;
                }
                this.btnBill.Enabled = true;
                this.billButtonVisible = value;
                this.btnBill.Visible = value;
                ResizeButtons();
            }
        }
        private bool billButtonVisible = true;

        /// <summary>
        /// Sets visible property of receipt button (if no button would remain visible, a disabled bill button is shown)
        /// </summary>
        public bool ReceiptButtonVisible
        {
            get
            {
                return receiptButtonVisible;
            }
            set
            {
                if (!value && !this.billButtonVisible && !this.invoiceButtonVisible)
                {
                    this.SetAllInvisible();
                    return;
                }
                this.btnBill.Enabled = true;
                this.btnBill.Visible = this.billButtonVisible;
                this.receiptButtonVisible = value;
                this.btnReceipt.Visible = value;
                this.ResizeButtons();
            }
        }
        private bool receiptButtonVisible = true;

        /// <summary>
        /// Sets visible property of invoice button (if no button would remain visible, a disabled bill button is shown)
        /// </summary>
        public bool InvoiceButtonVisible
        {
            get
            {
                return invoiceButtonVisible;
            }
            set
            {
                if (!value && !this.receiptButtonVisible && !this.billButtonVisible)
                {
                    this.SetAllInvisible();
                    return;
                }
                this.btnBill.Enabled = true;
                this.btnBill.Visible = this.billButtonVisible;
                this.invoiceButtonVisible = value;
                this.btnInvoice.Visible = value;
                ResizeButtons();
            }
        }
        private bool invoiceButtonVisible = true;

        /// <summary>
        /// Set all buttons invisible, only a disabled bill button is shown
        /// </summary>
        private void SetAllInvisible()
        {
            this.billButtonVisible = false;
            this.receiptButtonVisible = false;
            this.invoiceButtonVisible = false;
            this.btnBill.Visible = true;
            this.btnBill.Enabled = false;
            this.btnReceipt.Visible = false;
            this.btnInvoice.Visible = false;
            ResizeButtons();
        }

        private void button_Click(object sender, EventArgs e)
        {
            if (this.ButtonPressed != null)
            {
                // find out which was pressed
                ButtonPressTypes pressedType = ButtonPressTypes.BillButton;
                if (sender == this.btnReceipt)
                {
                    pressedType = ButtonPressTypes.ReceiptButton;
                }
                else if (sender == this.btnInvoice)
                {
                    pressedType = ButtonPressTypes.InvoiceButton;
                }

                // fire outside
                this.ButtonPressed(sender, e, pressedType);
            }
        }

        /// <summary>
        /// draw bill button as pushed
        /// </summary>
        /// <param name="pushed">if true pushed(sunken) style is used</param>
        public void SetBillButtonPushed(bool pushed)
        {
            if (btnBill != null)
            {
                btnBill.DrawPushed = pushed;
            }
        }

        /// <summary>
        /// draw receipt button as pushed
        /// </summary>
        /// <param name="pushed">if true pushed(sunken) style is used</param>
        public void SetReceiptButtonPushed(bool pushed)
        {
            if (btnReceipt != null)
            {
                btnReceipt.DrawPushed = pushed;
            }
        }

        /// <summary>
        /// draw invoice button as pushed
        /// </summary>
        /// <param name="pushed">if true pushed(sunken) style is used</param>
        public void SetInvoiceButtonPushed(bool pushed)
        {
            if (btnInvoice != null)
            {
                btnInvoice.DrawPushed = pushed;
            }
        }

        /// <summary>
        /// Set new button texts
        /// </summary>
        /// <param name="billText">The text for the bill button</param>
        /// <param name="receiptText">The text for the receipt button</param>
        /// <param name="invoiceText">The text for the invoice button</param>
        public void SetButtonsText(string billText, string receiptText, string invoiceText)
        {
            if (btnBill != null)
            {
                btnBill.Text = billText;
            }
            if (btnReceipt != null)
            {
                btnReceipt.Text = receiptText;
            }
            if (btnInvoice != null)
            {
                btnInvoice.Text = invoiceText;
            }
        }

        public enum ButtonPressTypes
        {
            BillButton,
            ReceiptButton,
            InvoiceButton
        }
    }
}
