using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public static class UserInterfaceHelper
    {
        public enum ListOnLeftCustomisation { NotSet, ForceLeft, ForceRight }
        public static ListOnLeftCustomisation CustomisedListOnLeft = ListOnLeftCustomisation.NotSet;

        public enum ScreenAspectRatios { Ratio4to3 = 1, Ratio16to9, Ratio3to2, Portrait, Landscape }

        private static bool? forcedPortraitMode = null;

        /// <summary>
        /// An auto-close time in seconds as a timer interval in milliseconds, held to int.MaxValue
        /// so that a large value does not overflow.
        /// </summary>
        public static int SecondsToTimerInterval(int seconds)
        {
            return (int)Math.Min((long)seconds * 1000, int.MaxValue);
        }

        public static bool ShowFormBorders;
        public static bool Minimized;

        /// <summary>
        /// Gets/sets wether the portrait template (mode for screens with vertical aspect ratio) should be used
        /// Using IsPortraitTemplate = false will set the screen in landscape mode - even for handhelds with vertical display
        /// </summary>
        public static bool IsPortraitTemplate
        {
            get
            {
                // An explicit setting wins over the detected screen shape. Once set, there is no
                // way back to detection, because the setter cannot store null.
                if (forcedPortraitMode != null) return (bool)forcedPortraitMode;
                return IsPortraitDevice;
            }
            set
            {
                forcedPortraitMode = value;
            }
        }

        /// <summary>
        /// Indicates if the device has a portrait aspect ratio
        /// </summary>
        public static bool IsPortraitDevice
        {
            get { return ApplicationArea.Height > ApplicationArea.Width; }
        }

        public static UserInterfaceHelper.ScreenAspectRatios ScreenAspectRatio
        {
            get
            {
                double x = ApplicationArea.Width;
                double y = ApplicationArea.Height;
                // In portrait the sides are swapped so the ratio is always long side over short
                // side. Example: 600x800 becomes 800/600, which is about 1.333, giving 4:3.
                if (IsPortraitTemplate)
                {
                    double tmp = x;
                    x = y;
                    y = tmp;
                }
                // Ratios within 0.1 of 4:3 or 16:9 match. Anything else, including square or very
                // wide screens, falls back to 3:2.
                if (Math.Abs((x / y) - (4d / 3d)) < 0.1) return UserInterfaceHelper.ScreenAspectRatios.Ratio4to3;
                if (Math.Abs((x / y) - (16d / 9d)) < 0.1) return UserInterfaceHelper.ScreenAspectRatios.Ratio16to9;
                return UserInterfaceHelper.ScreenAspectRatios.Ratio3to2;
            }
        }

        public static Rectangle ApplicationArea = new Rectangle(0, 0, 800, 600);
        public static UserInterfaceHelper.ScreenAspectRatios ApplicationAspectRatio = UserInterfaceHelper.ScreenAspectRatios.Ratio4to3;
        private static int touchKeyboardLayers = 20;
        public static int TouchKeyboardLayers
        {
            get
            {
                return touchKeyboardLayers;
            }
            set
            {
                // Allowed range is 1 to 99 inclusive; anything outside throws and leaves the
                // current value.
                if (value > 99 || value < 1) throw new ArgumentException(string.Format("Invalid value {0} for TouchKeyboardLayers", value));

                touchKeyboardLayers = value;
            }
        }

        public static void CenterWindow(Form form)
        {
            // Integer division centres the form; a form larger than the area gets a negative
            // offset and starts above or left of the area.
            form.Top = ApplicationArea.Top + (ApplicationArea.Height - form.Height) / 2;
            form.Left = ApplicationArea.Left + (ApplicationArea.Width - form.Width) / 2;
        }

        public static void TranslateForm(Control form)
        {
            // Recurses into child controls so nested captions are translated too. A control whose
            // Text cannot be set is logged, and its children are then skipped.
            foreach (Control ctrl in form.Controls)
            {
                try
                {
                    ctrl.Text = Trl.T(ctrl.Text);

                    TranslateForm(ctrl);
                }
                catch (Exception ex)
                {
                    // There are controls where the Text-property cannot be set. When it does happen, we just
                    // ignore it and continue our translation-work.
                    QUAVORIX.Core.Debug.Trace.LogException(ex);
                }
            }
        }

        public static void TranslateCustomerForm(Control form)
        {
            foreach (Control ctrl in form.Controls)
            {
                try
                {
                    ctrl.Text = Trl.TC(ctrl.Text);

                    TranslateCustomerForm(ctrl);
                }
                catch (Exception ex)
                {
                    // There are controls where the Text-property cannot be set. When it does happen, we just
                    // ignore it and continue our translation-work.
                    QUAVORIX.Core.Debug.Trace.LogException(ex);
                }
            }
        }


        public static Point MousePosition;
        public static Rectangle SellingListArea;
        /// <summary>
        /// Attempts to place the Frm at the given mouse position, if possible.
        /// The Frm is placed horizontally and vertically aligned on the center point, unless this position would exceed the valid application area.
        /// </summary>
        public static void CenterWindowByMouse(Form form, bool tryShowSellingList = true)
        {
            //try to center the window on the given mouse position, by default
            int newTop = MousePosition.Y - form.Height / 2;
            int newLeft = MousePosition.X - form.Width / 2;
            Rectangle newFormArea = new Rectangle(newLeft, newTop, form.Width, form.Height);

            // The edge checks run left, right, top, bottom. A form wider than the area fails both
            // horizontal checks, and the right snap wins, so its left part lies off the area.
            if (newFormArea.Left < ApplicationArea.Left)
            {
                //reposition to have it snapped on the left side of the application area
                newFormArea.Location = new Point(ApplicationArea.Left, newFormArea.Top);
            }

            if (newFormArea.Right > ApplicationArea.Right)
            {
                //reposition to have it snapped on the right side of the application area
                newFormArea.Location = new Point(ApplicationArea.Right - newFormArea.Width, newFormArea.Top);
            }

            if (newFormArea.Top < ApplicationArea.Top)
            {
                //reposition to have it snapped on the top side of the application area
                newFormArea.Location = new Point(newFormArea.Left, ApplicationArea.Top);
            }

            if (newFormArea.Bottom > ApplicationArea.Bottom)
            {
                //reposition to have it snapped on the bottom side of the application area
                newFormArea.Location = new Point(newFormArea.Left, ApplicationArea.Bottom - newFormArea.Height);
            }

            if (tryShowSellingList)
            {
                // An empty or unset selling list rectangle turns off list avoidance.
                if (SellingListArea.Width > 0 && SellingListArea.Height > 0)
                {
                    //overlap with SellingListArea on x
                    if (newFormArea.IntersectsWith(SellingListArea))
                    {
                        // left or right contour is located on the SellingListArea
                        bool rightContourOnSellingListArea = (newFormArea.Right >= SellingListArea.Left) && !(newFormArea.Right > SellingListArea.Right);
                        bool leftContourOnSellingListArea = (newFormArea.Left >= SellingListArea.Left) && !(newFormArea.Left > SellingListArea.Right);
                        if (rightContourOnSellingListArea || leftContourOnSellingListArea)
                        {
                            // Distances from the application centre to each vertical edge of the
                            // selling list decide the side. The form goes to the side of the list
                            // farther from the centre, where more free room is expected.
                            int mleft = Math.Abs(ApplicationArea.Left + ApplicationArea.Width / 2 - SellingListArea.Left);
                            if (Math.Abs(ApplicationArea.Left + ApplicationArea.Width / 2 - SellingListArea.Right) > mleft)
                            {
                                // Places the form so its right edge meets the list's left edge,
                                // clamped so it never starts left of the application area.
                                newLeft = ApplicationArea.Left + SellingListArea.Left - form.Width;
                                if (newLeft < ApplicationArea.Left) newLeft = ApplicationArea.Left;
                            }
                            else
                            {
                                //try to appear right on the right border of the SellingListArea bound rectangle
                                newLeft = ApplicationArea.Left + SellingListArea.Right;
                                if (newLeft + newFormArea.Width > ApplicationArea.Right)
                                    newLeft = ApplicationArea.Right - newFormArea.Width;
                            }
                            newFormArea.Location = new Point(newLeft, newFormArea.Top);
                        }
                    }

                    //overlap with SellingListArea on y
                    if (newFormArea.IntersectsWith(SellingListArea))
                    {
                        //top or bottom contour is located on the SellingListArea
                        bool toContourOnSellingListArea = (newFormArea.Top >= SellingListArea.Top) && !(newFormArea.Top > SellingListArea.Bottom);
                        bool bottomContourOnSellingListArea = (newFormArea.Bottom >= SellingListArea.Top) && !(newFormArea.Bottom > SellingListArea.Bottom);
                        if (toContourOnSellingListArea || bottomContourOnSellingListArea)
                        {
                            // Same rule on the vertical axis: the form moves toward whichever side
                            // of the list lies farther from the centre.
                            int mtop = Math.Abs(ApplicationArea.Top + ApplicationArea.Height / 2 - SellingListArea.Top);
                            if (Math.Abs(ApplicationArea.Top + ApplicationArea.Height / 2 - SellingListArea.Bottom) > mtop)
                            {
                                //try to appear right above the SellingListArea bound rectangle
                                newTop = ApplicationArea.Top + SellingListArea.Top - form.Height;
                                if (newTop < ApplicationArea.Top) newTop = ApplicationArea.Top;
                            }
                            else
                            {
                                //try to appear under the SellingListArea bound rectangle
                                newTop = ApplicationArea.Top + SellingListArea.Bottom;
                                if (newTop + newFormArea.Height > ApplicationArea.Bottom)
                                {
                                    newTop = ApplicationArea.Bottom - newFormArea.Height;
                                }
                            }
                            newFormArea.Location = new Point(newFormArea.Left, newTop);
                        }
                    }
                }
            }

            form.Location = newFormArea.Location;
        }

        public static Rectangle ApplicationAreaSmall(int shrinkPixels)
        {
            return ApplicationAreaSmall(shrinkPixels, shrinkPixels);
        }

        public static Rectangle ApplicationAreaSmall(int shrinkPixelsWidth, int shrinkPixelsHeight)
        {
            // Shrinks from every side, so width and height shrink by twice the amount. Large
            // values give a negative size.
            return new Rectangle(ApplicationArea.Left + shrinkPixelsWidth, ApplicationArea.Top + shrinkPixelsHeight,
                ApplicationArea.Width - shrinkPixelsWidth * 2, ApplicationArea.Height - shrinkPixelsHeight * 2);
        }

        public static void GetRowsColumns(int numElements, out int rows, out int columns)
        {
            // Index is the element count and the value is the column count; the last index is 72,
            // so counts from 0 to 72 map directly. Example: 10 elements give 4 columns and 3 rows.
            int[] predefinedColumns ={ 0, 2, 2, 3,
                                       4, 3, 3, 4, 4,
                                       3, 4, 4, 4, 5, 5, 5,
                                       4, 5, 5, 5, 5, 6, 6, 6, 6,
                                       5, 6, 6, 6, 6, 6, 7, 7, 7, 7, 7,
                                       6, 7, 7, 7, 7, 7, 7, 8, 8, 8, 8, 8, 8,
                                       9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9,
                                       10, 10, 10, 10, 10, 10, 10
                                     };

            if (numElements < 0) numElements = 0;
            // Counts above the table are clamped to 72, so more than 72 elements still yield at
            // most 10 columns by 8 rows, which holds only 80 cells.
            if (numElements > predefinedColumns.Length - 1) numElements = predefinedColumns.Length - 1;

            columns = predefinedColumns[numElements];

            if (columns > 0)
            {
                // Rows are the ceiling of elements over columns. Example: 7 elements with 4
                // columns give 1 row plus 1 for the remainder, so 2 rows.
                rows = numElements / columns;
                if (numElements % columns > 0) rows++;
            }
            else
            {
                // Zero elements map to zero columns, and this branch avoids dividing by zero.
                rows = 0;
            }
        }

        public static List<Form> VisibleForms = new List<Form>();

        public static void UpdateFormsStack(Form form)
        {
            lock (VisibleForms)
            {
                // The callback runs inside the lock and before the list changes, so it sees the
                // old order.
                OnUpdateFormsStack?.Invoke(form);

                // Removing before inserting keeps each form in the list at most once. Index 0
                // always holds the most recently shown form.
                if (VisibleForms.Contains(form))
                    VisibleForms.Remove(form);
                
                // A hidden form is dropped from the stack and is not put back.
                if (form.Visible)
                    VisibleForms.Insert(0, form);
            }
        }

        public static Action<Form> OnUpdateFormsStack = null;

        public static Form GetTopmostForm(HashSet<System.Type> excludedForms)
        {
            Form oForm = null;

            if (VisibleForms != null)
            {
                lock (VisibleForms)
                {
                    foreach (Form frm in VisibleForms)
                    {
                        // The first pass prefers the most recent modal form. The second pass
                        // accepts any non-excluded, undisposed form, so a non-modal form is
                        // returned only when no modal one qualifies. The excluded set must not be
                        // null.
                        if (!excludedForms.Contains(frm.GetType()) && frm.Modal && !frm.IsDisposed)
                        {
                            oForm = frm;
                            break;
                        }
                    }

                    if (oForm == null && VisibleForms.Count > 0)
                    {
                        for (int i = 0; i < VisibleForms.Count; i++)
                        {
                            if (!excludedForms.Contains(VisibleForms[i].GetType()) && !VisibleForms[i].IsDisposed)
                            {
                                oForm = VisibleForms[i];
                                break;
                            }
                        }
                    }
                }
            }

            //return the Top-form (if found) on top of the forms stack, 
            //or the top-most possible one if only non-modals are present, 
            //otherwise the top.
            return oForm;
        }

        private delegate void RefreshDelegate();
        public static void RefreshVisibleForms()
        {
            lock (VisibleForms)
            {
                foreach (Form visibleForm in VisibleForms)
                {
                    if (visibleForm.InvokeRequired)
                        visibleForm.BeginInvoke(new RefreshDelegate(visibleForm.Refresh));
                    else
                        visibleForm.Refresh();
                }
            }
        }

        private static IVisualProperties _visualProperties;

        public static float DensityDpi { get; set; }
        public static Size ScreenSize { get; set; }
        public static float ScreenDiagonal
        {
            // Pixel diagonal divided by DPI gives inches. Example: 1280x800 at 160 dpi gives about
            // 1509 / 160, which is about 9.4, so the device counts as portable, under 11. A
            // DensityDpi of 0 gives infinity, which counts as desktop.
            get { return ComputeDiagonal(ScreenSize.Width, ScreenSize.Height) / DensityDpi; }
        }

        public static float ComputeDiagonal(float x, float y)
        {
            return (float)Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
        }

        public static bool IsPortableDevice
        {
            get { return ScreenDiagonal < 11; }
        }

        public static IVisualProperties VisualProperties
        {
            get
            {
                // Chosen once on first use; later changes to ScreenSize or DensityDpi do not
                // switch the instance.
                if (_visualProperties == null)
                {
                    if (IsPortableDevice)
                    {
                        _visualProperties = new VisualPropertiesPortable();
                    }
                    else
                    {
                        _visualProperties = new VisualPropertiesDesktop();
                    }
                }
                return _visualProperties;
            }
        }

        public static Rectangle ScaledRectangle(int x, int y, int width, int height)
        {
            float factorx = 1;
            float factory = 1;

            if (IsPortraitTemplate)
            {
                // The base layouts are 240x320 for portrait and 800x600 for landscape. Example: a
                // 1024x768 landscape area scales by 1.28 on both axes.
                factorx = (float)ApplicationArea.Width / 240;
                factory = (float)ApplicationArea.Height / 320;
            }
            else
            {
                factorx = (float)ApplicationArea.Width / 800;
                factory = (float)ApplicationArea.Height / 600;
            }

            return new Rectangle(Convert.ToInt32(x * factorx), Convert.ToInt32(y * factory), Convert.ToInt32(width * factorx), Convert.ToInt32(height * factory));
        }

        public static void GetScaleFactorFromBaseSize(out float resizeX, out float resizeY)
        {
            Size applicationAreaSize = UserInterfaceHelper.ApplicationArea.Size;
            resizeX = 1;
            resizeY = 1;
            ScreenAspectRatios currentAspectRatio = UserInterfaceHelper.ApplicationAspectRatio;

            if (UserInterfaceHelper.IsPortraitTemplate)
            {
                float currentWidth = 480;
                float currentHeight = 640;
                // Base sizes follow ApplicationAspectRatio, which is set elsewhere and not derived
                // from ScreenAspectRatio here. Example: a 1920x1080 landscape area with 16:9 gives
                // about 1.80 by 1.80.
                if (currentAspectRatio == ScreenAspectRatios.Ratio16to9)
                {
                    currentWidth = 480;
                    currentHeight = 853;
                }
                else if (currentAspectRatio == ScreenAspectRatios.Ratio3to2)
                {
                    currentWidth = 480;
                    currentHeight = 720;
                }
                if (applicationAreaSize.Width != currentWidth || applicationAreaSize.Height != currentHeight)
                {
                    resizeX = applicationAreaSize.Width / (float)currentWidth;
                    resizeY = applicationAreaSize.Height / (float)currentHeight;
                }
            }
            else
            {
                float currentWidth = 800;
                float currentHeight = 600;
                if (currentAspectRatio == ScreenAspectRatios.Ratio16to9)
                {
                    currentWidth = 1066; //800 * 4/3
                    currentHeight = 600;
                }
                else if (currentAspectRatio == ScreenAspectRatios.Ratio3to2)
                {
                    currentWidth = 900;
                    currentHeight = 600;
                }
                if (applicationAreaSize.Width != currentWidth || applicationAreaSize.Height != currentHeight)
                {
                    resizeX = applicationAreaSize.Width / (float)currentWidth;
                    resizeY = applicationAreaSize.Height / (float)currentHeight;
                }
            }
        }

        /// <summary>
        /// Reduces the form height on modern screens with a resolution higher than the initial standard, or if the taskbar height is bigger than the initial standard.
        /// Relies on GetScaleFactorFromBaseSize to get the resize delta from the current application area.
        /// </summary>
        /// <param name="frm">Form which should be resized from the base size</param>
        /// <param name="scaleFonts">Should the fonts of the form's controls be rescaled as well</param>
        /// <param name="preserveRatio">Should the same factor be used for width and height</param>
        public static void ScaleFormFromBaseSize(Form frm, bool scaleFonts = true, bool preserveRatio = false)
        {

            GetScaleFactorFromBaseSize(out float resizeX, out float resizeY);

            // Only enlargement is applied; smaller screens keep the form as designed.
            if (resizeX > 1 || resizeY > 1)
            {
                if (preserveRatio)
                {
                    //use 0.8 * base if the screen is 1024 width - may introduce some unwanted blank spaces on the right side of the form
                    resizeY = resizeX = Math.Min(resizeX, resizeY);
                }

                SizeF formResized = GetTheFormDimensionsBeforeRescaling(frm, resizeX, resizeY);
                // The location scales with the same factors, but the size is capped to the
                // application area by the helper, so a capped form may extend past the right or
                // bottom edge.
                Rectangle newBoundings = new Rectangle((int)Math.Truncate(frm.Location.X * resizeX),
                                                        (int)Math.Truncate(frm.Location.Y * resizeY),
                                                        (int)Math.Truncate(formResized.Width),
                                                        (int)Math.Truncate(formResized.Height));
                ScaleForm(frm, newBoundings, scaleFonts);
            }
        }

        private static SizeF GetTheFormDimensionsBeforeRescaling(Form frm, float resizeX, float resizeY)
        {
            int formMaxHeight = ApplicationArea.Height;
            int formMaxWidth = ApplicationArea.Width;
            return new SizeF()
            {
                Width = ((frm.Width * Math.Max(resizeX, 1)) > formMaxWidth) ? formMaxWidth : frm.Width * Math.Max(resizeX, 1),
                Height = ((frm.Height * Math.Max(resizeY, 1)) > formMaxHeight) ? formMaxHeight : frm.Height * Math.Max(resizeY, 1)
            };
        }


        public static void ScaleForm(Form frm, Rectangle newBounds, bool scaleFonts = false)
        {
            frm.SuspendLayout();
            Rectangle frmOriginalBounds = frm.Bounds;
            // Factors are clamped to 1 or more, so ScaleForm never shrinks a form. A request for a
            // smaller size changes nothing, not even the location.
            float fx = Math.Max(newBounds.Width / (float)frmOriginalBounds.Width, 1);
            float fy = Math.Max(newBounds.Height / (float)frmOriginalBounds.Height, 1);
            if (fx > 1 || fy > 1)
            {
                frm.Bounds = newBounds;

                foreach (Control c in frm.Controls)
                {
                    ScaleControlWithChildren(c, fx, fy, scaleFonts);
                }
            }
            frm.ResumeLayout();
        }

        public static void ScaleForm(Form frm, Size newSize, bool scaleFonts = false)
        {
            // This overload always moves the form to 0,0 when it grows.
            Point initialLocation = new Point(0, 0);
            ScaleForm(frm, new Rectangle(initialLocation, newSize), scaleFonts);
        }

        private static void ScaleControlWithChildren(Control ctrl, float fx, float fy, bool scaleFonts)
        {
            Rectangle newBounds;
            if (ctrl.HasChildren)
            {
                //added the Math.Ceiling to correct the position&size of the control - tests made on the Customer display indicated that the Math.Truncate isn't enough
                newBounds = new Rectangle((int)Math.Ceiling(ctrl.Location.X * fx), (int)Math.Ceiling(ctrl.Location.Y * fy), (int)Math.Ceiling(ctrl.Width * fx), (int)Math.Ceiling(ctrl.Height * fy));
            }
            else
            {
                newBounds = new Rectangle((int)Math.Round(ctrl.Location.X * fx), (int)Math.Round(ctrl.Location.Y * fy), (int)Math.Round(ctrl.Width * fx), (int)Math.Round(ctrl.Height * fy));
            }

            ctrl.Bounds = newBounds;

            if (scaleFonts)
            {
                //recalculate fonts size
                try
                {
                    // Reflection picks the most derived Font property, so controls that hide or
                    // replace it are scaled through their own property.
                    System.Reflection.PropertyInfo fontPropInfo = ctrl.GetType().GetProperty("Font");
                    if (fontPropInfo != null && fontPropInfo.CanWrite && fontPropInfo.GetValue(ctrl, null) is Font currentFont)
                    {
                        // Fonts scale with the vertical factor only, matching how text height
                        // grows.
                        float newEmSize = currentFont.Size * fy;
                        Font newFont = new Font(currentFont.FontFamily, newEmSize, currentFont.Style);
                        fontPropInfo.SetValue(ctrl, newFont, null);
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Exception while rescaling font for control " + ctrl.Name, false);
                }
            }


            // Children are scaled after their parent with the same factors. Their locations are
            // relative to the parent, so this compounds correctly.
            foreach (Control c in ctrl.Controls)
            {
                ScaleControlWithChildren(c, fx, fy, scaleFonts);
            }
        }

        /// <summary>
        /// Creates a copy of the font given as parameter, with a modified font size according to the additional zooming factor
        /// </summary>
        /// <param name="fontToResize"></param>
        /// <returns></returns>
        public static Font ApplyAdditionalFontFactor(Font fontToResize)
        {
            if (fontToResize == null) return null;
            float additionalFontFactor = GetAdditionalFontFactor();
            // A factor of 1 returns the same Font instance, not a copy, so callers must not
            // dispose it assuming it is theirs.
            if (additionalFontFactor > 1)
            {
                return new Font(fontToResize.FontFamily, fontToResize.Size * additionalFontFactor, fontToResize.Style);
            }
            else return fontToResize;
        }

        public static float GetAdditionalFontFactor()
        {
            int x;
            if (UserInterfaceHelper.IsPortraitTemplate)
            {
                x = UserInterfaceHelper.ApplicationArea.Width;
                // In portrait the factor is width over 480, never below 1. Example: 720 gives 1.5.
                return Math.Max(x / 480f, 1);
            }
            else
            {
                x = UserInterfaceHelper.ApplicationArea.Width;
                float baseWidth = 800;
                if (UserInterfaceHelper.ApplicationAspectRatio == ScreenAspectRatios.Ratio16to9)
                {
                    baseWidth = 1066; //800 * 4/3
                }
                else if (UserInterfaceHelper.ApplicationAspectRatio == ScreenAspectRatios.Ratio3to2)
                {
                    baseWidth = 900;
                }
                float calcGetAdditionalFontFactor = x / baseWidth;
                return Math.Max(calcGetAdditionalFontFactor, 1);
            }
        }

        /// <summary>
        /// Computes the maximum font size (starting from the current font size, in steps of 1) which could fit horizontally and vertically in the reference control bounds
        /// </summary>
        /// <param name="referenceControl">The control acting as a bounds' for computations</param>
        /// <param name="text">The text to be displayed</param>
        /// <param name="currentFont">Current font used by the control - its size will be increased proportionally until chosen</param>
        /// <returns></returns>
        public static float GetMaximumFontSize(Control referenceControl, string text, Font currentFont)
        {
            float fontSize = currentFont.Size;
            float prevFontSize = currentFont.Size;

            // Fonts are tried upward in steps of one point until the text no longer fits strictly
            // inside the client area minus the margins. If even the starting size does not fit,
            // the starting size is returned anyway.
            Graphics g = Graphics.FromHwnd(referenceControl.Handle);
            float maximumWidth = referenceControl.ClientSize.Width - referenceControl.Margin.Left - referenceControl.Margin.Right;
            float maximumHeight = referenceControl.ClientSize.Height - referenceControl.Margin.Top - referenceControl.Margin.Bottom;

            while (!string.IsNullOrEmpty(text))
            {
                // A new font is created for each step while the loop runs.
                SizeF size;
                using (Font stepFont = FontEx.Create(currentFont.FontFamily.Name, fontSize, currentFont.Style))
                    size = g.MeasureString(text, stepFont);
                if (size.Width < maximumWidth && size.Height < maximumHeight)
                {
                    //the font size is valid
                    prevFontSize = fontSize;
                    fontSize = fontSize + 1;
                    continue;
                }
                break;
            }
            g.Dispose();
            return prevFontSize;
        }

        public static void InvokeIfRequired(Control ctrl, Action act)
        {
            if (ctrl.InvokeRequired)
                ctrl.Invoke(act);
            else
                act.Invoke();
        }
    }
}
