/*
 * Shows decoded print content on the panel and lets the user scroll it with a vertical strip of
 * six buttons. Text set through DisplayData is decoded again on every paint by a new
 * DisplayPrinter, drawn starting yOffset pixels down, and OnPaint records how far the output
 * reached so the down buttons know when to stop. OnResize lays out the strip on the right or left
 * edge and is rerun by each layout property setter. The Close and Print buttons do no work of
 * their own; they only raise ClosePressed and PrintPressed for the host.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// This object is used to render on screen what will be printed on paper.
    /// </summary>
    [Description("This object is used to render on screen what will be printed on paper")]
    public class PrinterPreviewControl : Panel
    {
        #region private controls
        private readonly PosButton2 btnUp;
        private readonly PosButton2 btnPageUp;
        private readonly PosButton2 btnPageDown;
        private readonly PosButton2 btnDown;
        private readonly PosButton2 btnClose;
        private readonly PosButton2 btnPrint;
        /// <summary>
        /// Scroll position in pixels handed to DisplayPrinter; 0 shows the top. The up buttons
        /// clamp it at 0, the down buttons only grow it, and assigning DisplayData resets it.
        /// </summary>
        private int yOffset;
        /// <summary>
        /// Written only by OnPaint, so it stays 0 until the first paint and the down buttons do
        /// nothing before then.
        /// </summary>
        private int printedAreaHeight;
        private int lineScrollPercent=10;
        #endregion
        #region properties
        /// <summary>
        /// Line up and line down move by this percent of Height, and page up moves by 100 minus it.
        /// With Height 250 and the default 10, that is 25 px per line and 225 px per page up.
        /// </summary>
        [Description("The percentage of the control height used to scroll up and down")]
        public int LineScrollPercent
        {
            get { return lineScrollPercent; }
            set { lineScrollPercent = value; }
        }
        private string displayData = "";
        /// <summary>
        /// Pixel width of every strip button, recomputed by OnResize and read by OnPaint to keep
        /// the drawn text off the strip.
        /// </summary>
        private int buttonsWidth;
        private int scrollButtonsPercentWidth;
        /// <summary>
        /// The width of the buttons that can be used to scroll up/down and 
        /// used OnResize to check the real width of these buttons
        /// </summary>
        [Description("The scroll buttons width as percent of total width")]
        public int ScrollButtonsPercentWidth
        {
            get { return scrollButtonsPercentWidth; }
            // The setter re-lays out the strip at once; the null argument is never read because
            // OnResize does not call base.OnResize.
            set { scrollButtonsPercentWidth = value;OnResize(null); }
        }
        private System.Drawing.Color buttonsColor;
        [Description("The scroll buttons width as percent of total width")]
        public System.Drawing.Color ButtonsColor
        {
            get { return buttonsColor; }
            set
            {
                // The stored color is only returned by the getter; the setter pushes it to all six
                // buttons.
                buttonsColor = value;
                btnPageUp.BackColor = value;
                btnUp.BackColor = value;
                btnDown.BackColor = value;
                btnPageDown.BackColor = value;
                btnClose.BackColor = value;
                btnPrint.BackColor = value;
            }
        }
        private bool buttonsOnLeft;
        /// <summary>
        /// Indicates if the scrolling arrows should appear on the left or on the right
        /// </summary>
        public bool ButtonsOnLeft
        {
            get { return buttonsOnLeft; }
            set { buttonsOnLeft = value;OnResize(null); }
        }
        private bool showCloseButton;
        /// <summary>
        /// Indicates if the scrolling close button should appear under the scrolling button
        /// </summary>
        [Description("Show a 'close' button under the scroll buttons.")]
        public bool ShowCloseButton
        {
            get { return showCloseButton; }
            set { showCloseButton = value;OnResize(null); }
        }

        private bool showPrintButton;
        [Description("Show a 'print' button under the close button.")]
        public bool ShowPrintButton
        {
            get { return showPrintButton; }
            set { showPrintButton = value; OnResize(null); }
        }
        #endregion
        #region events
        /// <summary>
        /// The event is called when the Print button is pressed.
        /// </summary>
        [Description("This event is called when the Print button is pressed.")]
        public event EventHandler PrintPressed;
        /// <summary>
        /// The event is called when the Close button is pressed.
        /// </summary>
        [Description("This event is called when the Close button is pressed.")]
        public event EventHandler ClosePressed;
        #endregion

        public PrinterPreviewControl()
            : base()
        {
            // All painting happens in WM_PAINT into a double buffer, so the repaint after each
            // scroll click does not flicker; Selectable false keeps the panel from taking focus.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.BackColor = System.Drawing.SystemColors.Window;

            btnUp = new PosButton2();
            btnPageUp = new PosButton2();
            btnPageDown = new PosButton2();
            btnDown = new PosButton2();
            btnClose = new PosButton2();
            btnPrint = new PosButton2();

            btnUp.AccessibleName = "btnUp";
            btnPageUp.AccessibleName = "btnPageUp";
            btnPageDown.AccessibleName = "btnPageDown";
            btnDown.AccessibleName = "btnDown";
            btnClose.AccessibleName = "btnClose";
            btnPrint.AccessibleName = "btnPrint";

            btnUp.Name = btnUp.AccessibleName;
            btnPageUp.Name = btnPageUp.AccessibleName;
            btnPageDown.Name = btnPageDown.AccessibleName;
            btnDown.Name = btnDown.AccessibleName;
            btnClose.Name = btnClose.AccessibleName;
            btnPrint.Name = btnPrint.AccessibleName;

            btnPageUp.ButtonFillMode = PosButton2.FillModes.Flat;
            btnUp.ButtonFillMode = PosButton2.FillModes.Flat;
            btnDown.ButtonFillMode = PosButton2.FillModes.Flat;
            btnPageDown.ButtonFillMode = PosButton2.FillModes.Flat;
            btnClose.ButtonFillMode = PosButton2.FillModes.Flat;
            btnPrint.ButtonFillMode = PosButton2.FillModes.Flat;

            btnPageUp.MinimumSize = new Size(10, 5);
            btnUp.MinimumSize = new Size(10, 5);
            btnDown.MinimumSize = new Size(10, 5);
            btnPageDown.MinimumSize = new Size(10, 5);
            btnClose.MinimumSize = new Size(10, 5);
            btnPrint.MinimumSize = new Size(10, 5);

            btnPageUp.BackColor = System.Drawing.SystemColors.Control;
            btnUp.BackColor = System.Drawing.SystemColors.Control;
            btnDown.BackColor = System.Drawing.SystemColors.Control;
            btnPageDown.BackColor = System.Drawing.SystemColors.Control;
            btnClose.BackColor = System.Drawing.SystemColors.Control;
            btnPrint.BackColor = System.Drawing.SystemColors.Control;

            btnUp.Click += new EventHandler(btnUp_Click);
            btnPageUp.Click += new EventHandler(btnPageUp_Click);
            btnPageDown.Click += new EventHandler(btnPageDown_Click);
            btnDown.Click += new EventHandler(btnDown_Click);
            btnClose.Click += new EventHandler(btnClose_Click);
            btnPrint.Click += new EventHandler(btnPrint_Click);

            btnPageUp.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxPageUp, (ControlHelper.GetIcon("PageUP.ico").ToBitmap()));
            btnUp.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxUp, (ControlHelper.GetIcon("LineUP.ico").ToBitmap()));
            btnDown.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxDown, (ControlHelper.GetIcon("LineDN.ico").ToBitmap()));
            btnPageDown.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxPageDown, (ControlHelper.GetIcon("PageDN.ico").ToBitmap()));
            btnClose.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Close, (ControlHelper.GetIcon("Close.ico").ToBitmap()));
            btnPrint.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Printer, (ControlHelper.GetIcon("Printer.ico").ToBitmap()));

            this.Controls.Add(btnUp);
            this.Controls.Add(btnPageUp);
            this.Controls.Add(btnPageDown);
            this.Controls.Add(btnDown);
            this.Controls.Add(btnClose);
            this.Controls.Add(btnPrint);

            // The field is assigned directly rather than through the property, so the constructor
            // does not trigger a layout pass.
            scrollButtonsPercentWidth = 10;
        }

        /// <summary>
        /// This event is called when the control is resized. It allows us to reposition the scrolling buttons
        /// </summary>
        /// <param name="e">The event args (ignored here)</param>
        protected override void OnResize(EventArgs e)
        {
            buttonsWidth = this.Width * ScrollButtonsPercentWidth / 100;
            btnPageUp.Width = buttonsWidth;
            btnUp.Width = buttonsWidth;
            btnDown.Width = buttonsWidth;
            btnPageDown.Width = buttonsWidth;
            btnClose.Width = buttonsWidth;
            btnPrint.Width = buttonsWidth;
            // frac is the height left for the four scroll buttons: 4 px less than the control,
            // less one square button height for each of Print and Close that is shown.
            int frac = this.Height-4;

            if (ShowPrintButton)
            {
                frac -= buttonsWidth;
            }
            if (ShowCloseButton)
            {
                frac -= buttonsWidth;
            }
            btnPageUp.Top = 0;
            // Each scroll button takes an equal share of what is left below it, with 1 px gaps.
            // With Height 250, 30 px buttons and both extra buttons shown, frac = 186, and the
            // buttons come out at 0-46, 47-93, 94-140 and 141-186.
            btnPageUp.Height = frac / 4;
            btnUp.Top = btnPageUp.Bottom + 1;
            btnUp.Height = (frac - btnUp.Top) / 3;
            btnDown.Top = btnUp.Bottom + 1;
            btnDown.Height = (frac - btnDown.Top) / 2;
            btnPageDown.Top = btnDown.Bottom + 1;
            btnPageDown.Height = frac - btnPageDown.Top;
            if (ShowPrintButton)
            {
                btnPrint.Visible = true;
                btnPrint.Top = btnPageDown.Bottom + 1;
                // Print and Close are squares as tall as the strip is wide, stacked under page
                // down with Print first. Continuing the example, Print spans 187-217 and Close
                // spans 218-248, which is inside the 250 px control.
                btnPrint.Height = btnPrint.Width;
            }
            else
            {
                btnPrint.Visible = false;
            }
            if (ShowCloseButton)
            {
                btnClose.Visible = true;
                if(ShowPrintButton)
                    btnClose.Top = btnPrint.Bottom + 1;
                else
                    btnClose.Top = btnPageDown.Bottom + 1;
                btnClose.Height = btnClose.Width;
            }
            else
            {
                btnClose.Visible = false;
            }

            // The strip is right-aligned with a 4 px margin, or flush with the left edge when
            // ButtonsOnLeft is set.
            int x = this.Width - buttonsWidth -4;
            if (ButtonsOnLeft)
            {
                x = 0;
            }
            btnPageUp.Left = x;
            btnUp.Left = x;
            btnDown.Left = x;
            btnPageDown.Left = x;
            btnClose.Left = x;
            btnPrint.Left = x;
            // A repaint is needed because OnPaint's margins depend on buttonsWidth.
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The two values swap when the strip moves. With the strip on the right, leftOffset is
            // 5 and drawWidth is buttonsWidth + 5; with the strip on the left, leftOffset is
            // buttonsWidth + 5 and drawWidth is 5.
            int leftOffset = 5;
            int drawWidth=buttonsWidth + 5;
            if (ButtonsOnLeft)
            {
                leftOffset = buttonsWidth + 5;
                drawWidth = 5;
            }
            // The printer is built fresh on every paint with the current yOffset, so each scroll
            // step only needs to change yOffset and invalidate.
            DisplayPrinter dp = new DisplayPrinter(e.Graphics, leftOffset, drawWidth, yOffset, "Lucida Console", "Courier New",42);
            dp.Enabled = true;
            dp.Decode(DisplayData);
            // The down buttons compare this sum with yOffset plus 90 percent of Height to decide
            // whether more content is left below the view.
            printedAreaHeight = dp.PrintedHeight + yOffset;
        }

        [Browsable(false)]
        public string DisplayData
        {
            get { return displayData; }
            set 
            { 
                displayData = value; 
                // New content always starts at the top, whatever the previous scroll position was.
                yOffset = 0; 
                this.Invalidate(); 
            }
        }

        #region UI events

        private void btnUp_Click(object sender, EventArgs e)
        {
            // Example: Height 250 at 10 percent moves the view up 25 px, and a yOffset of 10
            // becomes -15, which is clamped to 0.
            yOffset -= (this.Height * lineScrollPercent / (100));
            if (yOffset < 0)
                yOffset = 0;
            this.Invalidate();
        }

        private void btnPageUp_Click(object sender, EventArgs e)
        {
            // Page up moves by (100 - lineScrollPercent) percent of Height, so 225 px for a 250 px
            // control at the default setting, and then clamps at 0.
            yOffset -= (this.Height * (100 - lineScrollPercent) / (100));
            if (yOffset < 0)
                yOffset = 0;
            this.Invalidate();
        }

        private void btnPageDown_Click(object sender, EventArgs e)
        {
            // Scrolls only while content lies beyond 90 percent of the view. Height is
            // multiplied first, so a 250 px control uses 225 and 200 here.
            if (printedAreaHeight > yOffset + (this.Height * 90 / 100))
                yOffset += (this.Height * 80 / 100);
            this.Invalidate();
        }


        private void btnDown_Click(object sender, EventArgs e)
        {
            // This uses the same guard as page down. With printedAreaHeight 300 and Height 250, a
            // click scrolls only while yOffset is below 75, and each click moves 25 px.
            if (printedAreaHeight > yOffset + (this.Height * 90 / 100))
                yOffset += (this.Height * lineScrollPercent / (100));
            this.Invalidate();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing is left to the host; the control raises the event with itself as the sender.
            if (ClosePressed != null)
                ClosePressed(this, e);
        }

        /// <summary>
        /// Print pressed
        /// </summary>
        /// <param name="sender">The PosButton2 control</param>
        /// <param name="e">The event arguments</param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing is left to the host; the sender is this control, not the button.
            if (PrintPressed != null)
                PrintPressed(this, e);
        }
        #endregion
    }
}
