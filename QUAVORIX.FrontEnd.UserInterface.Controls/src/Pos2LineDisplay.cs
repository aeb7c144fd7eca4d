/*
 * A WinForms control that paints two lines of text, each on its own filled half, inside a thick
 * border. Display stores the lines and repaints at once, while SampleLine1 and SampleLine2, when
 * non-empty, are drawn in their place. OnResize picks a bold Lucida Console size that fits a
 * twenty-character string in the width and in half the height, and OnPaint centres text using that
 * measured width. Skin colors from AssignSkinData replace BackColor and ForeColor only when
 * painting, and optional overlays add a red cross or a checkbox image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls.UITestability;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    public class Pos2LineDisplay : Control, IMoveableControl
    {
        string line1;
        public string Line1 { get { return line1; } }

        string line2;
        public string Line2 { get { return line2; } }

		/// <summary>
		/// Created only in test mode and null otherwise, which is why OnResize calls it with a null
		/// check.
		/// </summary>
		private Pos2LineDisplayAdapter _adapter;

        private string sampleLine1;
        private string sampleLine2;
        /// <summary>
        /// Size of the reference string in the fitted font, set in OnResize and read by OnPaint to
        /// centre the text; it stays zero until the first resize.
        /// </summary>
        SizeF textRectangle;
        /// <summary>
        /// Owned by this control: OnResize assigns the replacement to Font first and only then
        /// disposes the previous one.
        /// </summary>
        private Font _fittedFont;

        private bool _drawInvalid;
        private bool _displayCheckbox;
        /// <summary>
        /// Static, so it is loaded once and shared by every instance; OnPaint skips it when it is
        /// null.
        /// </summary>
        private static Bitmap skinCheckBoxImage = ControlHelper.GetBitmap("skins-ok.png");
        public Pos2LineDisplay()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            // With Opaque set, no background is erased, so OnPaint covers the border and both
            // halves itself.
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.Selectable, false);
            BackColor = Color.Black;
            ForeColor = Color.LightGreen;
            MinimumSize = new Size(30, 20);
            if (ControlHelper.IsTestMode)
            {
                CreateAdapter();
            }
        }

        private void CreateAdapter()
        {
            _adapter = new Pos2LineDisplayAdapter("Pos2LineDisplayAdapter", this);
 
            this.Controls.Add(_adapter);
            _adapter.Location = new Point(0, 0);
            // Sized only once here to the current bounds; later size changes reach it through its
            // Resize call in OnResize.
            _adapter.Size = new Size(Width,Height);
            _adapter.BringToFront();

        }

        public void Display(string line1, string line2)
        {
            this.line1 = line1;
            this.line2 = line2;
            // Refresh repaints synchronously, unlike the Invalidate calls in the property setters.
            this.Refresh();
        }

        public void Close()
        {
        }

        #region Design Time Properties
        /// <summary>
        /// The default values match those set in the constructor, so the designer does not
        /// serialize them when they are unchanged.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Black")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(Color), "LightGreen")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// While non-empty, this text is painted instead of Line1.
        /// </summary>
        [Category("Appearance")]
        public string SampleLine1
        {
            get { return sampleLine1; }
            set
            {
                sampleLine1 = value;
                this.Invalidate();
            }
        }

        [Category("Appearance")]
        public string SampleLine2
        {
            get { return sampleLine2; }
            set
            {
                sampleLine2 = value;
                this.Invalidate();
            }
        }
        #endregion

        protected override void OnResize(EventArgs e)
        {
            using (Graphics g = this.CreateGraphics())
            {
                SizeF stringSize;
                float fontSize = 8.0f;
                // Each pass measures first and then adds 0.1, so the size that ends the loop has
                // already been passed. For example, if 9.0 fits but 9.1 does not, the loop exits
                // with fontSize 9.2, and subtracting 0.2 below gives 9.0 again.
                do
                {
                    using (Font fnt = new Font("Lucida Console", fontSize, FontStyle.Bold))
                        stringSize = FontEx.MeasureString(g, "0123456789ABCDEFGHIJ", fnt);
                    fontSize += 0.1f;
                } while (stringSize.Width < this.Width - 6 && stringSize.Height < this.Height/2f-6);
                // Each loop pass disposes its Font. Only this final font is
                // kept as the control's Font.
                Font oldFont = _fittedFont;
                // Math.Max keeps the size at 8 or above even when 8 already fails to fit.
                _fittedFont = new Font("Lucida Console", Math.Max(8.0f, fontSize-0.2f), FontStyle.Bold);
                this.Font = _fittedFont;
                oldFont?.Dispose();
                // Re-measured with the final font, because the loop's last measurement used a size
                // that did not fit.
                textRectangle = FontEx.MeasureString(g, "0123456789ABCDEFGHIJ", Font);
            }
			_adapter?.Resize();
			base.OnResize(e);
		}


		protected override void OnPaint(PaintEventArgs e)
        {
            // Both brushes are created before the try block, so the finally block can always
            // dispose them.
            SolidBrush textBrush = new SolidBrush(skinnedForeColor);
            SolidBrush backBrush = new SolidBrush(skinnedBackColor);
            try
            {

                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                using (Pen pen = new Pen(skinnedForeColor, 3))
                {
                    // A 3-pixel pen centred on the line starting at 1,1 covers the outer three
                    // pixels of each edge.
                    e.Graphics.DrawRectangle(pen, 1, 1, this.Width - 3, this.Height - 3);
                }

                // Centres the text in the inner width, or clamps it to the left edge when it is
                // wider. For example, with Width 200 and text width 150, x is 22 and the text
                // starts at 24.
                float x = (this.Width - 6 - textRectangle.Width) / 2;
                if (x < 0)
                    x = 0;

                e.Graphics.FillRectangle(backBrush, 3, 3, this.Width - 6, this.Height / 2 - 2);
                if (!String.IsNullOrEmpty(sampleLine1))
                    e.Graphics.DrawString(sampleLine1, Font, textBrush, 2 + x, 4);
                else
                    e.Graphics.DrawString(line1, Font, textBrush, 2 + x, 4);

                // Integer division makes the halves meet for odd heights. For example, with Height
                // 41 this fill starts at 20 with height 18, ending at 38, which is Height - 3.
                e.Graphics.FillRectangle(backBrush, 3, this.Height / 2, this.Width - 6, this.Height - this.Height / 2 - 3);
                if (!String.IsNullOrEmpty(sampleLine2))
                    e.Graphics.DrawString(sampleLine2, Font, textBrush, 2 + x, this.Height / 2 + 2);
                else
                    e.Graphics.DrawString(line2, Font, textBrush, 2 + x, this.Height / 2 + 2);

                // Drawn after the text so that the cross lies on top of it.
                if (DrawInvalid)
                {
                    using (Pen recPen = new Pen(Color.Red, 2))
                    {
                        // The cross spans the whole control, so a partial repaint stays
                        // aligned with the rest of the cross.
                        e.Graphics.DrawLine(recPen, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right, ClientRectangle.Bottom);
                        e.Graphics.DrawLine(recPen, ClientRectangle.Right, ClientRectangle.Top, ClientRectangle.Left, ClientRectangle.Bottom);
                    }
                }

                if (DisplaySkinCheckbox && skinCheckBoxImage != null)
                {
                    // Anchors the image to the bottom-right corner of the control.
                    e.Graphics.DrawImage(skinCheckBoxImage, new Point(Width - skinCheckBoxImage.Width, Height - skinCheckBoxImage.Height));
                }
            }
            finally
            {
                textBrush.Dispose();
                backBrush.Dispose();
            }
        }

        public bool DrawInvalid
        {
            get { return _drawInvalid; }
            set
            {
                // Repaints only when the value actually changes, as DisplaySkinCheckbox also does.
                if (_drawInvalid != value)
                {
                    _drawInvalid = value;
                    this.Invalidate();
                }
            }
        }

        public void SetVisible(bool visible)
        {
            this.Visible = visible;
        }

        public bool DisplaySkinCheckbox
        {
            get { return _displayCheckbox; }
            set
            {
                if (_displayCheckbox != value)
                {
                    _displayCheckbox = value;
                    this.Invalidate();
                }
            }
        }

        #region Skin
        private SkinData skin;
        /// <summary>
        /// A new SkinData replaces any previous skin, so a color left as null or DBNull falls back
        /// to the control property. Each value is read as 0xRRGGBB and its top byte is ignored,
        /// giving an opaque color; for example 0xFF8000 gives R 255, G 128, B 0.
        /// </summary>
        public void AssignSkinData(object backColorField, object foreColorField)
        {
            this.skin = new SkinData();
            if (backColorField != null && backColorField != DBNull.Value)
            {
                Int32 skinBackColor = Convert.ToInt32(backColorField);
                this.skin.BackColor = Color.FromArgb((skinBackColor >> 16) & 0xff, (skinBackColor >> 8) & 0xff, skinBackColor & 0xff);
            }
            if (foreColorField != null && foreColorField != DBNull.Value)
            {
                Int32 skinForeColor = Convert.ToInt32(foreColorField);
                this.skin.ForeColor = Color.FromArgb((skinForeColor >> 16) & 0xff, (skinForeColor >> 8) & 0xff, skinForeColor & 0xff);
            }
            Invalidate();
        }

        public void ClearSkinData()
        {
            this.skin = null;
            this.Invalidate();
        }

        public bool SkinApplied
        {
            get { return this.skin!=null; }
        }


        /// <summary>
        /// Falls back to BackColor when there is no skin or the skin has no back color;
        /// skinnedForeColor does the same for ForeColor.
        /// </summary>
        private Color skinnedBackColor
        {
            get  { return (this.skin == null || !this.skin.BackColor.HasValue) ? this.BackColor : this.skin.BackColor.Value; }
        }
        private Color skinnedForeColor
        {
            get { return (this.skin == null || !this.skin.ForeColor.HasValue) ? this.ForeColor: this.skin.ForeColor.Value; }
        }

        private class SkinData
        {
            public Color? ForeColor;
            public Color? BackColor;
        }
        #endregion
   }
}
