/*
 * Draws keys into off-screen frame buffers and arranges them in a grid. RemoteButton.Paint fills
 * the background, draws bevel rings, lays out the image and caption with a font shrunk to fit,
 * raises AfterPaint, and then passes FrameBuffer to its owner. paintLock stops InvertedColors from
 * swapping colors during a paint. RemoteButtonGrid.CreateKeys builds a row-major key array and the
 * cell edges, and it must run before the grid methods that read that array. HideUnusedKeys then
 * shows assigned keys and sizes expanded ones, and a key click becomes a KeyData raised through
 * KeyClick.
 */
#region

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

#endregion

namespace QUAVORIX.FrontEnd.Terminal
{
    public class RemoteButton : RemoteControl
    {
        /// <summary>
        /// Pairs a language ID with a caption. Translate looks entries up by ID and uses ID 0 as
        /// the fallback.
        /// </summary>
        public class Translation
        {
            public readonly int LanguageID;
            public readonly string Text;

            public Translation(int languageID, string text)
            {
                LanguageID = languageID;
                Text = text;
            }
        }

        public int                     KeyID;
        public int                     Num;
        /// <summary>
        /// The grid shows a key only when its FunctionCode is above 0. Button_Click copies the code
        /// into KeyData, and codes 1 and 2 also carry Chars and ArticleCode.
        /// </summary>
        public int                     FunctionCode;
        public int                     FunctionParameter;
        public int                     SecondaryFunctionParameter;
        public object                  Tag;
        public Translation[]           Translations;
        public string                  ArticleCode;
        public int                     AccessLevel;
        /// <summary>
        /// When set, HideUnusedKeys stretches the key over the next row (ExpY) or column (ExpX) and
        /// hides the key it covers.
        /// </summary>
        public bool                    ExpY = false;
        public bool                    ExpX = false;
        public Image                   Image;
        /// <summary>
        /// This is the only source for IsPushed. When it is true, the border is drawn sunken and
        /// the content shifts 2 px.
        /// </summary>
        public bool                    DrawPushed;
        private ImgPosition            imagePosition = ImgPosition.Center;
        public Font                    Font = new Font("Arial", 6, FontStyle.Regular);
        /// <summary>
        /// Shared by Paint and the InvertedColors setter. Each gives up instead of blocking when
        /// the lock stays held: after 2 s for Paint and 1 s for the setter.
        /// </summary>
        private object                 paintLock = new object();
        private const bool             isPushed = false;
        private bool                   colorsInverted;

        /// <summary>
        /// Every output color channel becomes 0.3 R + 0.59 G + 0.11 B, so disabled images draw in
        /// gray. Alpha passes through unchanged.
        /// </summary>
        private readonly ColorMatrix cm = new ColorMatrix(new[] {new[] {0.3f, 0.3f, 0.3f, 0, 0},
                                                                 new[] {0.59f, 0.59f, .59f, 0, 0},
                                                                 new[] {.11f, 0.11f, 0.11f, 0, 0},
                                                                 new[] {0, 0, 0, 1f, 0, 0},
                                                                 new[] {0, 0, 0, 0, 1f, 0},
                                                                 new[] {0, 0, 0, 0, 0, 1f},});

        /// <summary>
        /// The first exact language match wins and ends the scan. Otherwise the last entry with ID
        /// 0 is used. Example: entries {0:"Pay", 7:"Zahlen"} give "Zahlen" for 7 and "Pay" for 3.
        /// With no match and no default, or with null Translations, Text stays as it is.
        /// </summary>
        public void Translate(int languageID)
        {
            if (Translations != null)
            {
                string newText = null;

                foreach (var t in Translations)
                {
                    if (t.LanguageID == languageID)  // language found!
                    {
                        newText = t.Text;
                        break;
                    }
                    if (t.LanguageID == 0)  // default
                        newText = t.Text;
                }

                if (newText != null)
                    Text = newText;
            }
        }

        public ImgPosition ImagePosition
        {
            get
            {
                return imagePosition;
            }
            set
            {
                imagePosition = value;
            }
        }

        public event PaintEventHandler AfterPaint;

        /// <summary>
        /// Skips the frame when the lock can't be taken within 2 s or when the key is not visible
        /// in its form. Drawing uses button-relative coordinates from (0,0). The Graphics is
        /// disposed before the owner copies FrameBuffer to Bounds.Location.
        /// </summary>
        public override void Paint()
        {
            if (!Monitor.TryEnter(paintLock, 2000)) return;
            try
            {
                if (!VisibleInForm) return;
                var g = G;
                PaintBorders(g, IsPushed);
                DrawTextImage(g, IsPushed);
                if (AfterPaint != null)
                {
                    var e = new PaintEventArgs(g, Bounds);
                    AfterPaint(this, e);
                }
                g.Dispose();
                Owner.PaintControl(Bounds.Location, FrameBuffer);
            }
            finally
            {
                Monitor.Exit(paintLock);
            }
        }

        public bool IsPushed
        {
            get
            {
                return DrawPushed;
            }
        }

        /// <summary>
        /// Linear blend: percent 100 gives color1 and 0 gives color2. Example: color1 255, color2
        /// 100 and percent 80 give 100 + 155*80/100 = 224.
        /// </summary>
        private int FindShade(int color1, int color2, int percent)
        {
            return color2 + ((color1 - color2)*percent/100);
        }


        /// <summary>
        /// Moves each channel from the background colorTo toward colorFrom by percent. Alpha comes
        /// from the background and is halved when it is below 255, so 200 becomes 100.
        /// </summary>
        private Color ConvertColor(Color colorFrom, Color colorTo, int percent)
        {
            int alpha = colorTo.A;
            if (alpha < 255)
                alpha /= 2;
            return Color.FromArgb(alpha,
                                  FindShade(colorFrom.R, colorTo.R, percent),
                                  FindShade(colorFrom.G, colorTo.G, percent),
                                  FindShade(colorFrom.B, colorTo.B, percent));
        }


        /// <summary>
        /// Fills the background, then draws nested bevel rings from the outside in, shrinking the
        /// rectangle 1 px after each ring. A raised key gets three rings at 80, 50 and 10 percent,
        /// light on the top-left and dark on the bottom-right. A pushed key gets two rings at 50
        /// and 0 percent with the colors reversed. At 0 percent the ring is plain BackColor.
        /// </summary>
        private void PaintBorders(Graphics g, bool pushed)
        {
            var r = new Rectangle(0, 0, Bounds.Width, Bounds.Height);
            using (var backBrush = new SolidBrush(BackColor))
                g.FillRectangle(backBrush, r);

            int[] tops;
            Color topColor, bottomColor;

            if (pushed)
            {
                tops = new[] {50, 0};
                topColor = Color.FromArgb(0, 0, 0);
                bottomColor = Color.FromArgb(255, 255, 255);
            }
            else
            {
                tops = new[] {80, 50, 10};
                topColor = Color.FromArgb(255, 255, 255);
                bottomColor = Color.FromArgb(48, 48, 48);
            }

            for (int i = 0; i < tops.Length; i++)
            {
                int percent = tops[i];
                // Every ring but the innermost is 2 px wide. The rectangle shrinks only 1 px per
                // ring, so each wide ring overlaps the next.
                int width = (i < tops.Length - 1) ? 2 : 1;
                var pTop = new Pen(ConvertColor(topColor, BackColor, percent), width);
                var pBottom = new Pen(ConvertColor(bottomColor, BackColor, percent), width);

                g.DrawLine(pTop, r.Left, r.Bottom, r.Left, r.Top);
                g.DrawLine(pTop, r.Left, r.Top, r.Right, r.Top);
                g.DrawLine(pBottom, r.Right, r.Top, r.Right, r.Bottom);
                g.DrawLine(pBottom, r.Right, r.Bottom, r.Left, r.Bottom);
                pTop.Dispose();
                pBottom.Dispose();
                r.Inflate(-1, -1);
            }
        }


        /// <summary>
        /// Works inside the button inset by 2 px horizontally and 3 px vertically. The image keeps
        /// its aspect ratio and is only scaled down to fit. When the font had to shrink, the
        /// returned font is a new one, and the caller must dispose it if it differs from Font.
        /// </summary>
        private void GetItemsRectangles(Graphics g, bool pushed, out Rectangle imageRect, out Rectangle textRect,
                                        out Font font)
        {
            var buttonRect = new Rectangle(0, 0, Bounds.Width, Bounds.Height);
            buttonRect.Inflate(-2, -3);
            Size imageSize = new Size();

            if (Image != null)
                imageSize = Image.Size;
            if (imagePosition == ImgPosition.CenterResized)
            {
                // Blowing up the size makes the fitting below scale CenterResized images up to
                // fill the area. Example: a 32x16 image in a 60x34 area becomes 32000x16000, then
                // 60x30 after the width fit, and the height fit leaves it there.
                imageSize.Width *= 1000;
                imageSize.Height *= 1000;
            }
            if (imageSize.Width > buttonRect.Width)
            {
                imageSize.Height = (imageSize.Height * buttonRect.Width)/imageSize.Width;
                imageSize.Width = buttonRect.Width;
            }
            if (imageSize.Height > buttonRect.Height)
            {
                imageSize.Width = (imageSize.Width * buttonRect.Height)/imageSize.Height;
                imageSize.Height = buttonRect.Height;
            }

            font = Font;
            Size textSize;
            int maxTextWidth = buttonRect.Width;
            // Images on the left or right reduce the width the caption may wrap in.
            if (imagePosition == ImgPosition.Left || imagePosition == ImgPosition.Right)
                maxTextWidth -= imageSize.Width;

            while (true)
            {
                // calc needed size for text
                if (string.IsNullOrEmpty(Text) || font == null)
                {
                    textSize = new Size(0, 0);
                    break;
                }
                textSize = g.MeasureString(Text, font, maxTextWidth).ToSize();
                Size totalSize;
                switch (imagePosition)
                {
                    case ImgPosition.Top:
                    case ImgPosition.Bottom:
                        totalSize = new Size(textSize.Width, imageSize.Height + textSize.Height);
                        break;
                    case ImgPosition.Left:
                    case ImgPosition.Right:
                        totalSize = new Size(imageSize.Width + textSize.Width, textSize.Height);
                        break;
                    default:
                        totalSize = textSize;
                        break;
                }
                // An image that fills the key leaves the caption no room at any size, so the
                // shrinking also stops before the size falls below 0.1 pt.
                if ((totalSize.Width <= buttonRect.Width && totalSize.Height <= buttonRect.Height) || font.Size < 0.2f)
                    break;
                // Shrinks 0.1 pt per pass. Intermediate fonts are created here and disposed when
                // replaced; the button's own Font is never disposed.
                var smaller = new Font(font.Name, font.Size - 0.1f, font.Style);
                if (font != Font)
                    font.Dispose();
                font = smaller;
            }
            // imageRect & textRect are relative to the button
            textRect = buttonRect;
            // The image and caption are centred together as one block along the stacking axis.
            // Example for Top with a 40 px high button: the area is y 3 to 37 (34 high). With a 16
            // px image and 10 px text, the image top is 3 + (34-16-10)/2 = 7 and the text starts
            // at 23.
            switch (imagePosition)
            {
                case ImgPosition.Top:
                    imageRect = new Rectangle((buttonRect.Width - imageSize.Width)/2,
                                              buttonRect.Top + (buttonRect.Height - imageSize.Height - textSize.Height)/2,
                                              imageSize.Width, imageSize.Height);
                    textRect = new Rectangle(buttonRect.Left, imageRect.Bottom, buttonRect.Width, textSize.Height);
                    break;
                case ImgPosition.Left:
                    imageRect = new Rectangle(buttonRect.Left + (buttonRect.Width - imageSize.Width - textSize.Width)/2,
                                              buttonRect.Top + (buttonRect.Height - imageSize.Height)/2,
                                              imageSize.Width, imageSize.Height);
                    textRect = new Rectangle(imageRect.Right, buttonRect.Top, textSize.Width, buttonRect.Height);
                    break;
                case ImgPosition.Bottom:
                    imageRect = new Rectangle((buttonRect.Width - imageSize.Width)/2,
                                              buttonRect.Bottom - imageSize.Height -
                                              (buttonRect.Height - imageSize.Height - textSize.Height)/2,
                                              imageSize.Width, imageSize.Height);
                    textRect = new Rectangle(buttonRect.Left, imageRect.Top - textSize.Height, buttonRect.Width,
                                             textSize.Height);
                    break;
                case ImgPosition.Right:
                    imageRect = new Rectangle(buttonRect.Right - imageSize.Width -
                                              (buttonRect.Width - imageSize.Width - textSize.Width)/2,
                                              buttonRect.Top + (buttonRect.Height - imageSize.Height)/2,
                                              imageSize.Width, imageSize.Height);
                    textRect = new Rectangle(imageRect.Left - textSize.Width, buttonRect.Top, textSize.Width,
                                             buttonRect.Height);
                    break;
                // For Center and CenterResized the caption keeps the whole inset area and is drawn
                // centred over the image.
                default: // also ImgPosition.CenterResized
                    imageRect = new Rectangle(buttonRect.Left + (buttonRect.Width - imageSize.Width)/2,
                                              buttonRect.Top + (buttonRect.Height - imageSize.Height)/2, imageSize.Width,
                                              imageSize.Height);
                    break;
            }
            // Pushed keys move their content 2 px right and down to match the sunken border.
            if (pushed)
            {
                textRect.Offset(2, 2);
                imageRect.Offset(2, 2);
            }
        }

        /// <summary>
        /// A disabled key draws its image through the grayscale matrix. It is then covered with a
        /// 30 percent hatch over the whole button.
        /// </summary>
        private void DrawTextImage(Graphics g, bool pushed)
        {
            Rectangle imageRect, textRect;
            Font font;
            GetItemsRectangles(g, pushed, out imageRect, out textRect, out font);
            // paint image
            if (Image != null)
            {
                if (Enabled)
                    g.DrawImage(Image, imageRect);
                else
                {
                    var ia = new ImageAttributes();
                    ia.SetColorMatrix(cm);
                    g.DrawImage(Image, imageRect, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, ia);
                    ia.Dispose();
                }
            }
            // paint text
            Brush b = new SolidBrush(ForeColor);
            var format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            g.DrawString(Text, font, b, textRect, format);
            b.Dispose();
            format.Dispose();
            // Disposes only the shrunk font made during layout, never the key's own Font.
            if (font != Font)
                font.Dispose();
            if (!Enabled)
            {
                b = new HatchBrush(HatchStyle.Percent30, Color.FromArgb(196, 32, 0, 0), Color.Transparent);
                g.FillRectangle(b, 0, 0, Bounds.Width, Bounds.Height);
                b.Dispose();
            }
        }

        /// <summary>
        /// Scales size and position by the two factors, but scales the font only by yScaleFactor.
        /// Example: a 100x40 key at (10,20) with factors 1.5 and 0.5 becomes 150x20 at (15,10), and
        /// a 6 pt font becomes 3 pt.
        /// </summary>
        public void ScaleXY(float xScaleFactor, float yScaleFactor, bool scalePosition)
        {
            Width = (int) (Width*xScaleFactor);
            Height = (int) (Height*yScaleFactor);
            Left = (int) (Left*xScaleFactor);
            Top = (int) (Top*yScaleFactor);
            Font = new Font(Font.FontFamily, Font.Size*yScaleFactor, Font.Style);
        }

        /// <summary>
        /// Tries whole point sizes upward from minSize and returns the last one whose measured
        /// caption is strictly smaller than ClientRectangle. Example: if sizes 8 to 10 fit and 11
        /// does not, the result is 10. If minSize itself does not fit, the result is int.MaxValue.
        /// </summary>
        public int GetMaxFontSize(int minSize)
        {
            int size = minSize;
            int lastbigger = int.MaxValue;
            var maximum = new Size(ClientRectangle.Width, ClientRectangle.Height);

            while (true)
            {
                SizeF bounds = G.MeasureString(Text, new Font(Font.FontFamily, size));
                if (bounds.Width < maximum.Width && bounds.Height < maximum.Height)
                {
                    lastbigger = size;
                    size++;
                    continue;
                }
                break;
            }

            return lastbigger;
        }

        public bool InvertedColors
        {
            get
            {
                return colorsInverted;
            }
            // Setting the current value again does nothing, so colors are swapped only on a real
            // change. If the lock is not free within 1 s, the setter returns with the value and
            // colors unchanged. Refresh runs only after the lock is released.
            set
            {
                if (colorsInverted != value)
                {
                    if (!Monitor.TryEnter(paintLock, 1000))
                        return;
                    colorsInverted = value;
                    try
                    {
                        Color c = BackColor;
                        BackColor = ForeColor;
                        ForeColor = c;
                    }
                    finally
                    {
                        Monitor.Exit(paintLock);
                    }
                    Refresh();
                }
            }
        }
    }

    #region RemoteButtonGrid

    public class RemoteButtonGrid : RemotePanel, IPosButtonGrid
    {
        private RemoteButton[] buttons;
        /// <summary>
        /// Cell edges for each row and column, with one extra entry at the far end. Cell c spans
        /// buttonsLeft[c] to buttonsLeft[c+1] minus the gap.
        /// </summary>
        private int[]          buttonsTop;
        private int[]          buttonsLeft;

        private int gridColumns;
        private int buttonDistance;
        private int startNumFrom;
        private int lastButtonNum;

        public RemoteButtonGrid()
        {
            BackColor = Color.Transparent;
        }

        public delegate void ClickEvent(KeyData key);

        public event ClickEvent KeyClick;
        public event PaintEventHandler AfterKeyPaint;

        /// <summary>
        /// Splits Width + distance among the columns from the right, each time dividing what is
        /// left by the number of columns left, so remainder pixels go to the left columns. Example:
        /// Width 100, gap 4 and 3 columns give edges 0, 35, 70, 104 and key widths 31, 31, 30. The
        /// last key ends exactly at 100. Rows are split the same way.
        /// </summary>
        public void CreateKeys(int rows, int columns, int distance, int startFrom, int buttonAlpha)
        {
            buttonsTop = new int[rows + 1];
            buttonsLeft = new int[columns + 1];
            buttons = new RemoteButton[rows*columns];

            int width = Width + distance;
            for (int col = columns; col > 0; col--)
            {
                buttonsLeft[col] = width;
                width -= width/col;
            }
            buttonsLeft[0] = 0;

            int height = Height + distance;
            for (int row = rows; row > 0; row--)
            {
                buttonsTop[row] = height;
                height -= height/row;
            }
            buttonsTop[0] = 0;

            // Keys are stored row-major, so the key at row r and column c sits at index r *
            // columns + c. HideUnusedKeys depends on this layout.
            int i = 0;
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < columns; col++)
                {
                    var b = new RemoteButton();
                    b.Bounds = new Rectangle(buttonsLeft[col], buttonsTop[row], buttonsLeft[col + 1] - buttonsLeft[col] - distance,
                                             buttonsTop[row + 1] - buttonsTop[row] - distance);

                    // Each key's clicks and paints are routed through the grid: clicks become
                    // KeyClick and paints become AfterKeyPaint.
                    b.Click += Button_Click;
                    b.AfterPaint += Button_AfterPaint;
                    AddControl(b);
                    buttons[i] = b;
                    i++;
                }
            }
            gridColumns = columns;
            buttonDistance = distance;
            startNumFrom = startFrom;
            lastButtonNum = startFrom + rows*columns - 1;
        }


        /// <summary>
        /// Clears function data and image, so the next HideUnusedKeys hides every key. Text,
        /// Translations, ArticleCode, ExpX and ExpY keep their values.
        /// </summary>
        public void ClearKeyProperties()
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                RemoteButton b = buttons[i];
                if (b != null)
                {
                    b.FunctionCode = 0;
                    b.FunctionParameter = 0;
                    b.SecondaryFunctionParameter = 0;
                    b.AccessLevel = 0;
                    b.Image = null;
                }
            }
        }


        /// <summary>
        /// Shows keys with FunctionCode above 0, hides the rest, and resets each shown key to its
        /// own cell unless it expands. Example with edges 0, 35, 70, 104 and gap 4: an ExpX key in
        /// column 0 becomes 70 - 4 - 0 = 66 wide, covering two cells and the gap between. An
        /// expansion past the last column or row reads beyond the edge arrays, and the empty catch
        /// leaves that key's size unchanged.
        /// </summary>
        public void HideUnusedKeys(bool freeUnused)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                RemoteButton b = buttons[i];
                if (b == null)
                    continue;
                if (b.FunctionCode > 0)
                {
                    b.Visible = true;
                    int col = i%gridColumns;
                    int row = i/gridColumns;
                    if (b.ExpX)
                    {
                        try
                        {
                            b.Width = buttonsLeft[col + 2] - buttonDistance - b.Left;
                            buttons[i + 1].Visible = false;
                        } catch
                        {
                        }
                    } else
                    {
                        int w = buttonsLeft[col + 1] - buttonDistance - b.Left;
                        if (b.Width != w)
                            b.Width = w;
                    }
                    if (b.ExpY)
                    {
                        try
                        {
                            b.Height = buttonsTop[row + 2] - buttonDistance - b.Top;
                            buttons[i + gridColumns].Visible = false;
                        } catch
                        {
                        }
                    } else
                    {
                        int h = buttonsTop[row + 1] - buttonDistance - b.Top;
                        if (h != b.Height)
                            b.Height = h;
                    }
                    // A key that expands both ways also hides the diagonal neighbour, but only
                    // when that neighbour exists and is not freed.
                    if (b.ExpX && b.ExpY && col + 1 < gridColumns && i + gridColumns + 1 < buttons.Length &&
                        buttons[i + gridColumns + 1] != null)
                        buttons[i + gridColumns + 1].Visible = false;
                } else
                    b.Visible = false;
            }

            // Freed keys stay null in buttons, and each loop over buttons in this class checks for
            // null. Only a new CreateKeys call brings freed keys back.
            if (freeUnused)
            {
                // Keys freed by an earlier call are already null and are skipped. Each key is
                // removed by reference, as earlier removals shift the indexes of RemoteControls.
                for (int i = buttons.Length - 1; i >= 0; i--)
                {
                    if (buttons[i] != null && !buttons[i].Visible)
                    {
                        RemoveControl(buttons[i]);
                        buttons[i] = null;
                    }
                }
            }
        }


        /// <summary>
        /// Only visible keys are translated, so a key shown later keeps its old caption until this
        /// is called again.
        /// </summary>
        public void TranslateKeys(int languageID)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                var b = buttons[i];
                if (b != null && b.Visible)
                    b.Translate(languageID);
            }
        }

        /// <summary>
        /// ArticleCode is copied only for function code 2 and Chars only for code 1. An empty char
        /// array makes TrimEnd strip trailing white space. A KeyClick handler must be attached
        /// before any key is clicked.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            var key = new KeyData();

            var button = (RemoteButton) sender;
            key.FunctionCode = button.FunctionCode;
            key.FunctionParameter = button.FunctionParameter;
            key.SecondaryFunctionParameter = button.SecondaryFunctionParameter;
            if (key.FunctionCode == 2)
                key.ArticleCode = button.ArticleCode;
            if (key.FunctionCode == 1)
                key.Chars = button.Text.TrimEnd(new char[] {});
            key.KeyText = button.Text;
            key.AccessLevel = button.AccessLevel;
            key.Sender = sender;
            KeyClick(key);
        }

        private void Button_AfterPaint(object sender, PaintEventArgs e)
        {
            if (AfterKeyPaint != null)
                AfterKeyPaint(sender, e);
        }

        /// <summary>
        /// Sets the panel to the lowest right and bottom edges that enclose the visible keys. With
        /// no visible key the panel becomes 0x0.
        /// </summary>
        public void ResizePanel()
        {
            int totalWidth = 0;
            int totalHeight = 0;
            for (int i = 0; i < buttons.Length; i++)
            {
                RemoteButton b = buttons[i];
                if (b != null && b.Visible)
                {
                    totalWidth = Math.Max(b.Right, totalWidth);
                    totalHeight = Math.Max(b.Bottom, totalHeight);
                }
            }
            Width = totalWidth;
            Height = totalHeight;
        }

        /// <summary>
        /// Sorts the caller's array in place and binary-searches it with each key's FunctionCode,
        /// so the filters' IComparable must order them by function code and accept an int. Keys
        /// that pass a filter's CheckKey get visibility and all others get the opposite, so unused
        /// keys are affected too. Null filters set every key to visibility.
        /// </summary>
        private void SetButtonVisibility(PopupLayerKeyFilter[] functions, bool visibility)
        {
            if (functions != null)
                Array.Sort(functions);
            for (int i = 0; i < buttons.Length; i++)
            {
                var button = buttons[i];
                if (button != null)
                {
                    if (functions == null)
                        button.Visible = visibility;
                    else
                    {
                        bool visible = !visibility;
                        int searchIndex = Array.BinarySearch(functions, button.FunctionCode);
                        if (searchIndex >= 0)
                        {
                            if (functions[searchIndex].CheckKey(button.FunctionParameter))
                                visible = visibility;
                        }
                        button.Visible = visible;
                    }
                }
            }
        }

        public int VisibleButtonsCount()
        {
            int count = 0;
            for (int i = 0; i < buttons.Length; i++)
            {
                var button = buttons[i];
                if (button != null && button.Visible)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Re-enables only keys that are visible now; hidden keys keep their Enabled state.
        /// </summary>
        public void Clean()
        {
            base.Clean();
            for (int i = 0; i < buttons.Length; i++)
            {
                var button = buttons[i];
                if (button != null && button.Visible)
                {
                    button.Enabled = true;
                }
            }
        }

        public void ShowButtonsWithFunction(PopupLayerKeyFilter[] functions)
        {
            SetButtonVisibility(functions, true);
        }

        public void HideButtonsWithFunction(PopupLayerKeyFilter[] functions)
        {
            SetButtonVisibility(functions, false);
        }

        /// <summary>
        /// True when filters are given but no key matches a primary filter, so the filtered grid
        /// would leave no usable way out.
        /// </summary>
        public bool EvaluatePossibleDeadlock(PopupLayerKeyFilter[] filters)
        {
            if (filters == null || filters.Length == 0)
                return false;
            // Only Primary filters count. Keys are checked whether they are visible or not.
            foreach (PopupLayerKeyFilter filter in filters)
            {
                if (filter.Relevance != PopupLayerKeyFilter.KeyRelevance.Primary)
                    continue;
                foreach (var button in buttons)
                {
                    if (button != null && button.FunctionCode == filter.KeyFunction && filter.CheckKey(button.FunctionParameter))
                        return false;
                }
            }
            return true;
        }

        public bool IsVisible()
        {
            return Visible;
        }

        public void SetVisible(bool visible)
        {
            Visible = visible;
        }
    }

    #endregion
}
