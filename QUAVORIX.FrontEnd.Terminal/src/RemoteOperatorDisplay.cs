/*
 * Shows two lines of text as a light-green-on-black remote control. Display stores both lines and
 * calls Refresh. OnResize rescales the text font so that a 20-character sample spans the control's
 * width. Paint draws a border, clears and redraws each half of the control, and passes the
 * finished frame buffer to Owner.PaintControl at the control's location.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging; 

using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.SharedClasses;

using PointF = System.Drawing.PointF;

namespace QUAVORIX.FrontEnd.Terminal
{
    public class RemoteOperatorDisplay : RemoteControl, IDisplay
    {
        /// <summary>
        /// Initial font, used until OnResize replaces it with one sized to the current width.
        /// </summary>
        private Font textFont = new Font("Lucida Console", 8, FontStyle.Bold);
        private string line1;
        private string line2;

        public RemoteOperatorDisplay()
        {
            BackColor = Color.Black;
            ForeColor = Color.LightGreen;
        }

        public void Display(string line1, string line2)
        {
            this.line1 = line1;
            this.line2 = line2;
            Refresh();
        }

        public void Close() { }


        protected override void OnResize()
        {
            Graphics measureGraphics = G;
            Font font;
            SizeF size;
            float fontSizeF = 8f;
            // Grows the size in 0.1 steps from 8 and stops at the first size whose sample reaches
            // Width - 6. For example, if 8.0 is too narrow and 8.1 is wide enough, the loop exits
            // with fontSizeF at 8.2, and subtracting 0.1 gives 8.1.
            do
            {
                font = new Font("Lucida Console", fontSizeF, FontStyle.Bold);
                size = measureGraphics.MeasureString("0123456789ABCDEFGHIJ", font);
                font.Dispose();
                fontSizeF += 0.1f;
            } while (size.Width < Width - 6);
            measureGraphics.Dispose();
            // The new font is assigned before the old one is disposed, so textFont never points to
            // a disposed font.
            Font oldFont = textFont;
            textFont = new Font("Lucida Console", fontSizeF - 0.1f, FontStyle.Bold);
            oldFont.Dispose();
        }

        public override void Paint()
        {
            if (!VisibleInForm) return;
            SolidBrush brushText = new SolidBrush(ForeColor);
            SolidBrush brushBack = new SolidBrush(BackColor);
            Graphics g = G;
            // A 3-pixel pen on a rectangle inset by 1 covers the outer edge; the fills below start
            // at 3 so they leave the border intact.
            using (Pen borderPen = new Pen(ForeColor, 3f))
                g.DrawRectangle(borderPen, 1, 1, Width - 3, Height - 3);
            // Each half is cleared before its text is drawn, so a shorter new line leaves no
            // characters from the previous one.
            g.FillRectangle(brushBack, 3, 3, Width - 6, Height / 2 - 2);
            g.DrawString(line1, textFont, brushText, 2, 4);
            g.FillRectangle(brushBack, 3, Height / 2, Width - 6, Height - (Height / 2 + 3));
            g.DrawString(line2, textFont, brushText, 2, Height / 2 + 2);
            g.Dispose();
            brushText.Dispose();
            brushBack.Dispose();
            Owner.PaintControl(Bounds.Location, FrameBuffer);
        }
    }
}
