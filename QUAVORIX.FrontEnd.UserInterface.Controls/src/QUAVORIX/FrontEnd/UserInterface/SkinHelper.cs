/*
 * Keeps one active skin, loaded from database rows, and applies it to WinForms controls.
 * SetCurrentSkin builds a SkinData from the first row of a skins table plus its icon rows and
 * stores it in a static field. ApplySkinToForm and ApplySkinToControl read that field and push
 * fonts, colors and background images into the controls they find. The private per-type routines
 * assume the field is non-null, so the public entry points check it first. TransformDialogForm
 * enlarges a dialog to the application area and stores a BackgroundProperties in the form's Tag,
 * which PaintDialogFormBackground later reads to draw a darkened backdrop around the original
 * dialog rectangle.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// All state lives in one static field, so the skin is shared by the whole process; replacing
    /// or clearing it changes nothing on controls that were already skinned until an Apply method
    /// runs on them again.
    /// </summary>
    public static class SkinHelper
    {
        /// <summary>
        /// Snapshot of one skin row; each nullable member stays null when its column holds DBNull,
        /// and the apply routines then leave the control's own setting untouched. Color members are
        /// integers that are turned into Color values through AttributeHelper.GetColor.
        /// </summary>
        public class SkinData
        {
            /// <summary>
            /// ID and Code are converted without a DBNull check, so a null in either column makes
            /// Convert.ToInt32 throw and the constructor fails.
            /// </summary>
            public int ID;
            public int Code;

            public string Description;

            /// <summary>
            /// Passed with KeyBGColor to PosListBox.AssignSkinData.
            /// </summary>
            public int? SellingListBackColor;
            public int? SellingListAlternateBackColor;

            /// <summary>
            /// Passed to Pos2LineDisplay.AssignSkinData, background color first.
            /// </summary>
            public int? OperatorDisplayForegroundColor;
            public int? OperatorDisplayBackgroundColor;

            /// <summary>
            /// When color 1 is set, ApplySkinToForm paints the form background and non-input labels
            /// become transparent; adding color 2 turns the solid fill into a diagonal gradient.
            /// </summary>
            public int? LayerBackgroundColor1;
            public int? LayerBackgroundColor2;

            /// <summary>
            /// Font name and text color used for ordinary labels and group boxes.
            /// </summary>
            public string FontName;
            public int? TextFGColor;

            /// <summary>
            /// Used only for PosButton2 fonts, with the size recomputed to match the old font's
            /// height and width.
            /// </summary>
            public string KeyFontName;

            /// <summary>
            /// The Key* group from here to KeyBorderWidth reaches buttons only as a whole through
            /// PosButton2.AssignSkinData; besides KeyFontName, this class itself reads only
            /// KeyBGColor, which it also hands to the list box.
            /// </summary>
            public int? KeyFGColor;
            public int? KeyBGColor;
            public int? KeyBorderColor;
            public int? KeyFillMode;

            public bool? KeyCornerTopLeft;
            public bool? KeyCornerBottomLeft;
            public bool? KeyCornerTopRight;
            public bool? KeyCornerBottomRight;

            public int? KeyCornerRadius;

            public bool? KeyDrawShadow;
            public bool? KeyDrawBorders;

            public int? KeyBorderWidth;

            /// <summary>
            /// Font for PosListBox controls.
            /// </summary>
            public string SellingListFontName;

            /// <summary>
            /// Input settings go to text boxes and to labels whose BackColor is exactly white.
            /// </summary>
            public string InputFontName;
            public int? InputFGColor;
            public int? InputBGColor;

            /// <summary>
            /// The title font name also serves as the font of PosAbcArea.
            /// </summary>
            public string InfoPanelTitleFontName;
            public int? InfoPanelTitleFGColor;
            public int? InfoPanelTitleBGColor;

            /// <summary>
            /// The content colors, border style and border color are also given to PosAbcArea.
            /// </summary>
            public string InfoPanelContentFontName;
            public int? InfoPanelContentFGColor;
            public int? InfoPanelContentBGColor;

            public int? InfoPanelBorderStyle;

            /// <summary>
            /// Not nullable, so a DBNull column leaves it false and TransformDialogForm does
            /// nothing.
            /// </summary>
            public bool BorderlessDialogs;
            /// <summary>
            /// Read from the column info_cont_border_color.
            /// </summary>
            public int? InfoPanelBorderColor;

            /// <summary>
            /// Owns the decoded icon bitmaps; GetSkinImage returns copies of them.
            /// </summary>
            public Dictionary<Interfaces.SkinIconIdentifiers, Bitmap> IconOverrides = new Dictionary<Interfaces.SkinIconIdentifiers, Bitmap>();

            /// <summary>
            /// Every column named here must exist in skinRow, otherwise the DataRow indexer throws
            /// ArgumentException; optional columns are copied only when they are not DBNull.
            /// </summary>
            public SkinData(DataRow skinRow, DataTable skinIconsTable)
            {
                this.ID = Convert.ToInt32(skinRow["ID"]);
                this.Code = Convert.ToInt32(skinRow["code"]);
                this.Description = skinRow["description"].ToString();

                if (skinRow["selling_list_backcolor"] != DBNull.Value)
                {
                    this.SellingListBackColor = Convert.ToInt32(skinRow["selling_list_backcolor"]);
                }
                if (skinRow["selling_list_altcolor"] != DBNull.Value)
                {
                    this.SellingListAlternateBackColor = Convert.ToInt32(skinRow["selling_list_altcolor"]);
                }

                if (skinRow["op_display_fgcolor"] != DBNull.Value)
                {
                    this.OperatorDisplayForegroundColor = Convert.ToInt32(skinRow["op_display_fgcolor"]);
                }
                if (skinRow["op_display_bgcolor"] != DBNull.Value)
                {
                    this.OperatorDisplayBackgroundColor = Convert.ToInt32(skinRow["op_display_bgcolor"]);
                }

                if (skinRow["background_color_1"] != DBNull.Value)
                {
                    this.LayerBackgroundColor1 = Convert.ToInt32(skinRow["background_color_1"]);
                }
                if (skinRow["background_color_2"] != DBNull.Value)
                {
                    this.LayerBackgroundColor2 = Convert.ToInt32(skinRow["background_color_2"]);
                }
                if (skinRow["font_name"] != DBNull.Value)
                {
                    this.FontName = skinRow["font_name"].ToString();
                }
                if (skinRow["text_fg_color"] != DBNull.Value)
                {
                    this.TextFGColor = Convert.ToInt32(skinRow["text_fg_color"]);
                }

                if (skinRow["key_font_name"] != DBNull.Value)
                {
                    this.KeyFontName = skinRow["key_font_name"].ToString();
                }

                if (skinRow["key_fg_color"] != DBNull.Value)
                {
                    this.KeyFGColor = Convert.ToInt32(skinRow["key_fg_color"]);
                }
                if (skinRow["key_bg_color"] != DBNull.Value)
                {
                    this.KeyBGColor = Convert.ToInt32(skinRow["key_bg_color"]);
                }
                if (skinRow["key_border_color"] != DBNull.Value)
                {
                    this.KeyBorderColor = Convert.ToInt32(skinRow["key_border_color"]);
                }
                if (skinRow["key_fill_mode"] != DBNull.Value)
                {
                    this.KeyFillMode = Convert.ToInt32(skinRow["key_fill_mode"]);
                }

                if (skinRow["key_corner_topleft"] != DBNull.Value)
                {
                    this.KeyCornerTopLeft = Convert.ToBoolean(skinRow["key_corner_topleft"]);
                }
                if (skinRow["key_corner_bottomleft"] != DBNull.Value)
                {
                    this.KeyCornerBottomLeft = Convert.ToBoolean(skinRow["key_corner_bottomleft"]);
                }
                if (skinRow["key_corner_topright"] != DBNull.Value)
                {
                    this.KeyCornerTopRight = Convert.ToBoolean(skinRow["key_corner_topright"]);
                }
                if (skinRow["key_corner_bottomright"] != DBNull.Value)
                {
                    this.KeyCornerBottomRight = Convert.ToBoolean(skinRow["key_corner_bottomright"]);
                }

                if (skinRow["key_corner_radius"] != DBNull.Value)
                {
                    this.KeyCornerRadius = Convert.ToInt32(skinRow["key_corner_radius"]);
                }

                if (skinRow["key_draw_shadow"] != DBNull.Value)
                {
                    this.KeyDrawShadow = Convert.ToBoolean(skinRow["key_draw_shadow"]);
                }
                if (skinRow["key_draw_borders"] != DBNull.Value)
                {
                    this.KeyDrawBorders = Convert.ToBoolean(skinRow["key_draw_borders"]);
                }
                if (skinRow["key_border_width"] != DBNull.Value)
                {
                    this.KeyBorderWidth = Convert.ToInt32(skinRow["key_border_width"]);
                }

                if (skinRow["sellinglist_font_name"] != DBNull.Value)
                {
                    this.SellingListFontName = skinRow["sellinglist_font_name"].ToString();
                }

                if (skinRow["input_font_name"] != DBNull.Value)
                {
                    this.InputFontName = skinRow["input_font_name"].ToString();
                }
                if (skinRow["input_fg_color"] != DBNull.Value)
                {
                    this.InputFGColor = Convert.ToInt32(skinRow["input_fg_color"]);
                }
                if (skinRow["input_bg_color"] != DBNull.Value)
                {
                    this.InputBGColor = Convert.ToInt32(skinRow["input_bg_color"]);
                }

                if (skinRow["info_title_font_name"] != DBNull.Value)
                {
                    this.InfoPanelTitleFontName = skinRow["info_title_font_name"].ToString();
                }
                if (skinRow["info_title_fg_color"] != DBNull.Value)
                {
                    this.InfoPanelTitleFGColor = Convert.ToInt32(skinRow["info_title_fg_color"]);
                }
                if (skinRow["info_title_bg_color"] != DBNull.Value)
                {
                    this.InfoPanelTitleBGColor = Convert.ToInt32(skinRow["info_title_bg_color"]);
                }

                if (skinRow["info_cont_font_name"] != DBNull.Value)
                {
                    this.InfoPanelContentFontName = skinRow["info_cont_font_name"].ToString();
                }
                if (skinRow["info_cont_fg_color"] != DBNull.Value)
                {
                    this.InfoPanelContentFGColor = Convert.ToInt32(skinRow["info_cont_fg_color"]);
                }
                if (skinRow["info_cont_bg_color"] != DBNull.Value)
                {
                    this.InfoPanelContentBGColor = Convert.ToInt32(skinRow["info_cont_bg_color"]);
                }
                if (skinRow["info_border_style"] != DBNull.Value)
                {
                    this.InfoPanelBorderStyle = Convert.ToInt32(skinRow["info_border_style"]);
                }

                if (skinRow["borderless_dialogs"] != DBNull.Value)
                {
                    this.BorderlessDialogs = Convert.ToBoolean(skinRow["borderless_dialogs"]);
                }
                if (skinRow["info_cont_border_color"] != DBNull.Value)
                {
                    this.InfoPanelBorderColor = Convert.ToInt32(skinRow["info_cont_border_color"]);
                }

                // Every row of skinIconsTable is read; no row is matched against ID or Code, so
                // the table passed in is taken as belonging to this skin in full.
                if (skinIconsTable != null && skinIconsTable.Rows.Count > 0)
                {
                    foreach (DataRow DR in skinIconsTable.Rows)
                    {
                        // Rows without bitmap data are skipped and leave no entry for their
                        // identifier.
                        if (DR["bitmap_file"] != null && DR["bitmap_file"] != DBNull.Value)
                        {
                            // Enum.Parse accepts the member name (case-sensitive) or a numeric
                            // string; any other text throws and aborts the whole constructor.
                            Interfaces.SkinIconIdentifiers newIdentifier = (Interfaces.SkinIconIdentifiers)Enum.Parse(typeof(Interfaces.SkinIconIdentifiers), DR["icon_identifier"].ToString());
                            // Upper-case column name still reaches bitmap_file because DataRow
                            // column lookup falls back to a case-insensitive match; the value must
                            // be a byte array or the cast throws.
                            using (var stream = new MemoryStream((byte[])DR["BITMAP_FILE"]))
                            {
                                Bitmap newBitmap = new Bitmap(stream);
                                // The bitmap's default transparent color, taken from its
                                // lower-left pixel, is made transparent.
                                newBitmap.MakeTransparent();
                                // When the same identifier appears twice, the later row wins and
                                // the earlier bitmap is disposed before being replaced.
                                if (this.IconOverrides.ContainsKey(newIdentifier))
                                {
                                    this.IconOverrides[newIdentifier]?.Dispose();
                                    this.IconOverrides[newIdentifier] = newBitmap;
                                }
                                else
                                {
                                    this.IconOverrides.Add(newIdentifier, newBitmap);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stored in a transformed dialog's Tag: the skin in force at transform time, the dialog's
        /// original screen bounds and a private copy of its original background image.
        /// </summary>
        public class BackgroundProperties
        {
            public SkinData SkinData;
            public Rectangle BackgroundRectangle;
            public Image BackgroundImage;
        }

        /// <summary>
        /// Null means no skin: the public entry points then return early or, for ApplySkinToForm,
        /// only rebuild fonts.
        /// </summary>
        private static SkinData currentSkinData;

        /// <summary>
        /// Raw integers of the layer colors, or null when no skin is loaded.
        /// </summary>
        public static int? BackgroundColor1
        {
            get
            {
                return currentSkinData?.LayerBackgroundColor1;
            }
        }

        public static int? BackgroundColor2
        {
            get
            {
                return currentSkinData?.LayerBackgroundColor2;
            }
        }

        /// <summary>
        /// Alpha of the black overlay on transformed dialogs: 100 of 255, about 39 percent opaque.
        /// </summary>
        const int dialogFormTransparency = 100;


        /// <summary>
        /// Depth-first search below ctrl, which itself is never included; a match must have exactly
        /// type T, so subclasses are not returned, and children of a match are still searched. A
        /// parent appears in the list before its descendants.
        /// </summary>
        private static List<T> GetControls<T>(Control ctrl) where T : Control
        {
            // A leaf control yields an empty list, the same result the loop would give.
            if (ctrl.Controls.Count == 0) { return new List<T>(); }
            List<T> l = new List<T>();

            foreach (Control c in ctrl.Controls)
            {
                if (c.GetType() == typeof(T))
                {
                    l.Add((T)c);
                }
                List<T> LST = GetControls<T>(c);
                l.AddRange(LST);
            }
            return l;
        }

        public static SkinData CurrentSkinData
        {
            get
            {
                return currentSkinData;
            }
        }
        public static bool IsSkinAvailable
        {
            get
            {
                return currentSkinData != null;
            }
        }

        /// <summary>
        /// Only drops the stored skin; fonts and colors already set on controls remain.
        /// </summary>
        public static void ClearSkinData()
        {
            currentSkinData = null;
        }
        /// <summary>
        /// Only the first row of skinsTable is used, and a null or empty table clears the skin. The
        /// field is assigned after the constructor finishes, so a constructor exception leaves the
        /// previous skin active.
        /// </summary>
        public static void SetCurrentSkin(DataTable skinsTable, DataTable skinIconsTable)
        {
            if (skinsTable == null || skinsTable.Rows.Count == 0)
            {
                ClearSkinData();
                return;
            }
            currentSkinData = new SkinData(skinsTable.Rows[0], skinIconsTable);
        }

        /// <summary>
        /// Returns false when no skin is loaded, after rebuilding fonts for DPI only; otherwise
        /// skins the whole control tree and returns true. skipBackground keeps the form's current
        /// background image.
        /// </summary>
        public static bool ApplySkinToForm(Form frm, bool skipBackground = false)
        {
            if (currentSkinData == null)
            {
                ResizeAllFontsToDPI(frm);
                return false;
            }
            // Layout is suspended for the batch of changes and resumed in the finally block even
            // when a step throws.
            frm.SuspendLayout();
            try
            {
                // The bitmap uses frm.Width and frm.Height, the outer size of the form, not its
                // client size.
                if (!skipBackground && SkinHelper.currentSkinData.LayerBackgroundColor1.HasValue)
                {
                    Bitmap newBackgroundImage = new Bitmap(frm.Width, frm.Height);
                    using (Graphics g = Graphics.FromImage(newBackgroundImage))
                    {
                        if (!SkinHelper.currentSkinData.LayerBackgroundColor1.HasValue)
                        {
                            g.Clear(SystemColors.Control);
                        }
                        else if (!SkinHelper.currentSkinData.LayerBackgroundColor2.HasValue)
                        {
                            // Only color 1 set: a plain fill.
                            g.Clear(Controls.AttributeHelper.GetColor(SkinHelper.currentSkinData.LayerBackgroundColor1.Value));
                        }
                        else
                        {
                            // Both colors set: the gradient runs from c1 at the top-left corner to
                            // c2 at the bottom-right corner.
                            Color c1 = Controls.AttributeHelper.GetColor(SkinHelper.currentSkinData.LayerBackgroundColor1.Value);
                            Color c2 = Controls.AttributeHelper.GetColor(SkinHelper.currentSkinData.LayerBackgroundColor2.Value);
                            using (LinearGradientBrush lgb = new LinearGradientBrush(new Point(0, 0), new Point(newBackgroundImage.Width, newBackgroundImage.Height), c1, c2))
                            {
                                g.FillRectangle(lgb, 0, 0, newBackgroundImage.Width, newBackgroundImage.Height);
                            }
                        }
                    }
                    // The previous image is disposed before being replaced, so repeated calls do
                    // not pile up bitmaps.
                    frm.BackgroundImage?.Dispose();
                    frm.BackgroundImage = newBackgroundImage;
                }

                // Tab controls must come after the background step, because ApplySkinToTabControl
                // crops each page's image out of the background that was just painted.
                List<TabControl> tcs = GetControls<TabControl>(frm);
                tcs.ForEach(SkinHelper.ApplySkinToTabControl);

                List<Label> lbls = GetControls<Label>(frm);
                lbls.ForEach(SkinHelper.ApplySkinToLabel);

                List<Interfaces.PosLabel> pslbls = GetControls<Interfaces.PosLabel>(frm);
                pslbls.ForEach(SkinHelper.ApplySkinToPosLabel);

                List<GroupBox> grps = GetControls<GroupBox>(frm);
                grps.ForEach(SkinHelper.ApplySkinToGroupBox);

                // Buttons inside a list box are left out further down; the list box's own settings
                // are passed through AssignSkinData here.
                List<Controls.PosListBox> lbs = GetControls<Controls.PosListBox>(frm);
                lbs.ForEach(SkinHelper.ApplySkinToListbox);
                List<TextBox> tbs = GetControls<TextBox>(frm);
                tbs.ForEach(SkinHelper.ApplySkinToTextBox);

                List<Controls.PosInfoPanel> pnls = GetControls<Controls.PosInfoPanel>(frm);
                pnls.ForEach(SkinHelper.ApplySkinToInfoPanel);

                // Only the direct parent is tested, so a button nested deeper inside a list box is
                // still skinned.
                List<Controls.PosButton2> btns = GetControls<Controls.PosButton2>(frm);
                foreach (Controls.PosButton2 btn in btns)
                {
                    if (btn.Parent is Controls.PosListBox)
                    {
                        continue;
                    }
                    SkinHelper.ApplySkinToButton(btn);
                }

                // MakeTransparent changes the Bitmap object in place, so every other holder of the
                // same image sees the change.
                List<PictureBox> pbs = GetControls<PictureBox>(frm);
                foreach (PictureBox pb in pbs)
                {
                    if (pb.Image is Bitmap bmp)
                    {
                        pb.BackColor = Color.Transparent;
                        bmp.MakeTransparent();
                    }
                }
            }
            finally
            {
                frm.ResumeLayout();
            }
            return true;
        }

        /// <summary>
        /// Skins one control without visiting its children; the first matching type test wins, so
        /// PosLabel is tested before Label. Unlike GetControls, the is tests also match subclasses.
        /// Pos2LineDisplay, PrintButtonsContainer and PosAbcArea are reached only here, not from
        /// ApplySkinToForm; other control types are left unchanged.
        /// </summary>
        public static void ApplySkinToControl(Control ctrl)
        {
            if (currentSkinData == null)
            {
                return;
            }

            if (ctrl is Interfaces.PosLabel psLbl)
            {
                SkinHelper.ApplySkinToPosLabel(psLbl);
                return;
            }
            if (ctrl is Label lbl)
            {
                SkinHelper.ApplySkinToLabel(lbl);
                return;
            }
            if (ctrl is GroupBox gb)
            {
                SkinHelper.ApplySkinToGroupBox(gb);
                return;
            }
            if (ctrl is Controls.PosButton2 pbtn)
            {
                SkinHelper.ApplySkinToButton(pbtn);
                return;
            }
            if (ctrl is Controls.PosInfoPanel pip)
            {
                SkinHelper.ApplySkinToInfoPanel(pip);
                return;
            }
            if (ctrl is Controls.PosListBox plb)
            {
                SkinHelper.ApplySkinToListbox(plb);
                return;
            }
            if (ctrl is TabControl tc)
            {
                SkinHelper.ApplySkinToTabControl(tc);
                return;
            }
            if (ctrl is Controls.Pos2LineDisplay opDis)
            {
                SkinHelper.ApplySkinToOpDisplay(opDis);
                return;
            }
            if (ctrl is Controls.PrintButtonsContainer prb)
            {
                SkinHelper.ApplySkinToPrintButtons(prb);
                return;
            }
            if (ctrl is TextBox tb)
            {
                SkinHelper.ApplySkinToTextBox(tb);
                return;
            }
            if (ctrl is Controls.PosAbcArea pabc)
            {
                SkinHelper.ApplySkinToAbcArea(pabc);
                return;
            }
        }

        /// <summary>
        /// A label whose BackColor is exactly white is treated as an input field and gets the input
        /// colors and font; any other label gets the text color and becomes transparent when the
        /// skin has a layer background. New fonts keep the old size and style.
        /// </summary>
        private static void ApplySkinToLabel(Label lbl)
        {
            if (lbl.BackColor == Color.White)
            {
                if (currentSkinData.InputBGColor.HasValue)
                {
                    lbl.BackColor = Controls.AttributeHelper.GetColor(currentSkinData.InputBGColor.Value);
                }
                if (currentSkinData.InputFGColor.HasValue)
                {
                    lbl.ForeColor = Controls.AttributeHelper.GetColor(currentSkinData.InputFGColor.Value);
                }
                if (!string.IsNullOrEmpty(currentSkinData.InputFontName))
                {
                    lbl.Font = GraphicsHelper.FontEx.Create(currentSkinData.InputFontName, lbl.Font.Size, lbl.Font.Style);
                }
            }
            else
            {
                if (currentSkinData.LayerBackgroundColor1.HasValue)
                {
                    lbl.BackColor = Color.Transparent;
                }
                if (currentSkinData.TextFGColor.HasValue)
                {
                    lbl.ForeColor = Controls.AttributeHelper.GetColor(currentSkinData.TextFGColor.Value);
                }
                // Labels inside a PosDateTimePicker keep their font but still receive the color
                // changes.
                if (!string.IsNullOrEmpty(currentSkinData.FontName) && !(lbl.Parent is Controls.PosDateTimePicker))
                {
                    lbl.Font = GraphicsHelper.FontEx.Create(currentSkinData.FontName, lbl.Font.Size, lbl.Font.Style);
                }
            }
            lbl.Invalidate();
        }
        /// <summary>
        /// Same rules as ApplySkinToLabel, without the PosDateTimePicker exception.
        /// </summary>
        private static void ApplySkinToPosLabel(Interfaces.PosLabel lbl)
        {
            if (lbl.BackColor == Color.White)
            {
                if (currentSkinData.InputBGColor.HasValue)
                {
                    lbl.BackColor = Controls.AttributeHelper.GetColor(currentSkinData.InputBGColor.Value);
                }
                if (currentSkinData.InputFGColor.HasValue)
                {
                    lbl.ForeColor = Controls.AttributeHelper.GetColor(currentSkinData.InputFGColor.Value);
                }
                if (!string.IsNullOrEmpty(currentSkinData.InputFontName))
                {
                    lbl.Font = GraphicsHelper.FontEx.Create(currentSkinData.InputFontName, lbl.Font.Size, lbl.Font.Style);
                }
            }
            else
            {
                if (currentSkinData.LayerBackgroundColor1.HasValue)
                {
                    lbl.BackColor = Color.Transparent;
                }
                if (currentSkinData.TextFGColor.HasValue)
                {
                    lbl.ForeColor = Controls.AttributeHelper.GetColor(currentSkinData.TextFGColor.Value);
                }
                if (!string.IsNullOrEmpty(currentSkinData.FontName))
                {
                    lbl.Font = GraphicsHelper.FontEx.Create(currentSkinData.FontName, lbl.Font.Size, lbl.Font.Style);
                }
            }
            lbl.Invalidate();
        }

        /// <summary>
        /// Only the text color and font change; the group box keeps its BackColor.
        /// </summary>
        private static void ApplySkinToGroupBox(GroupBox grp)
        {
            if (currentSkinData.TextFGColor.HasValue)
            {
                grp.ForeColor = Controls.AttributeHelper.GetColor(currentSkinData.TextFGColor.Value);
            }
            if (!string.IsNullOrEmpty(currentSkinData.FontName))
            {
                grp.Font = GraphicsHelper.FontEx.Create(currentSkinData.FontName, grp.Font.Size, grp.Font.Style);
            }
        }

        /// <summary>
        /// The font is replaced only when the skin's key font differs by name, ignoring case, and
        /// its size is chosen so the button text measures about as large as before. AssignSkinData
        /// is called in every case.
        /// </summary>
        private static void ApplySkinToButton(Controls.PosButton2 btn)
        {
            if (!string.IsNullOrEmpty(currentSkinData.KeyFontName) && currentSkinData.KeyFontName.ToLowerInvariant() != btn.Font.Name.ToLowerInvariant())
            {
                int newFontSize = GetNewFontSize(btn, btn.Text, currentSkinData.KeyFontName);
                btn.Font = GraphicsHelper.FontEx.Create(currentSkinData.KeyFontName, newFontSize, btn.Font.Style);
            }
            btn.AssignSkinData(currentSkinData);
        }

        private static void ApplySkinToInfoPanel(Controls.PosInfoPanel pnl)
        {
            // The title font changes only for a panel with a visible, non-empty title whose font
            // name differs from the skin's.
            if (!string.IsNullOrEmpty(pnl.Title) && pnl.TitlePosition != Interfaces.InfoPanelTitlePositions.None && !string.IsNullOrEmpty(currentSkinData.InfoPanelTitleFontName) && !currentSkinData.InfoPanelTitleFontName.Equals(pnl.TitleFont.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                int newFontSize = GetNewFontSize(pnl, pnl.Title, currentSkinData.InfoPanelTitleFontName);
                pnl.TitleFont = GraphicsHelper.FontEx.Create(currentSkinData.InfoPanelTitleFontName, newFontSize, pnl.TitleFont.Style);
            }

            if (!string.IsNullOrEmpty(currentSkinData.InfoPanelContentFontName) && currentSkinData.InfoPanelContentFontName.ToLowerInvariant() != pnl.Font.Name.ToLowerInvariant())
            {
                // The sample "IOql" covers capitals and descenders, so the chosen size matches
                // both the width and the full height of the old font.
                int newFontSize = GetNewFontSize(pnl, "IOql", currentSkinData.InfoPanelContentFontName);
                pnl.Font = GraphicsHelper.FontEx.Create(currentSkinData.InfoPanelContentFontName, newFontSize, pnl.Font.Style);
            }
            // All info-panel values are passed, null ones included.
            pnl.AssignSkinData(currentSkinData.InfoPanelTitleFontName, currentSkinData.InfoPanelTitleBGColor, currentSkinData.InfoPanelTitleFGColor, currentSkinData.InfoPanelContentFontName, currentSkinData.InfoPanelContentBGColor, currentSkinData.InfoPanelContentFGColor, currentSkinData.InfoPanelBorderStyle, currentSkinData.InfoPanelBorderColor);
        }
        private static void ApplySkinToListbox(Controls.PosListBox lb)
        {
            if (!string.IsNullOrEmpty(currentSkinData.SellingListFontName) && currentSkinData.SellingListFontName.ToLowerInvariant() != lb.Font.Name.ToLowerInvariant())
            {
                int newFontSize = GetNewFontSize(lb, "IOql", currentSkinData.SellingListFontName);
                lb.Font = GraphicsHelper.FontEx.Create(currentSkinData.SellingListFontName, newFontSize, lb.Font.Style);
            }
            lb.AssignSkinData(currentSkinData.SellingListBackColor, currentSkinData.SellingListAlternateBackColor, currentSkinData.KeyBGColor);
        }
        /// <summary>
        /// Takes its font from the info-panel title font name but its colors and border from the
        /// info-panel content settings.
        /// </summary>
        private static void ApplySkinToAbcArea(Controls.PosAbcArea abcArea)
        {
            if (!string.IsNullOrEmpty(currentSkinData.InfoPanelTitleFontName) && currentSkinData.InfoPanelTitleFontName.ToLowerInvariant() != abcArea.Font.Name.ToLowerInvariant())
            {
                int newFontSize = GetNewFontSize(abcArea, "IOql", currentSkinData.InfoPanelTitleFontName);
                abcArea.Font = GraphicsHelper.FontEx.Create(currentSkinData.InfoPanelTitleFontName, newFontSize, abcArea.Font.Style);
            }
            abcArea.AssignSkinData(currentSkinData.InfoPanelContentBGColor, currentSkinData.InfoPanelContentFGColor, currentSkinData.InfoPanelBorderColor, currentSkinData.InfoPanelBorderStyle);
        }
        /// <summary>
        /// Each page becomes transparent and gets a crop of the nearest ancestor's background
        /// image, so the form background looks continuous behind it; when no ancestor image is
        /// found, the page's background image is cleared.
        /// </summary>
        private static void ApplySkinToTabControl(TabControl tabCtrl)
        {
            foreach (TabPage tp in tabCtrl.TabPages)
            {
                tp.BackColor = Color.Transparent;
                int deltaX;
                int deltaY;
                Image parentImage = GetParentImage(tp, out deltaX, out deltaY);
                if (parentImage == null)
                {
                    tp.BackgroundImage = null;
                    continue;
                }

                Bitmap newTabPageBackgroundImage = new Bitmap(tp.Width, tp.Height);
                using (Graphics g = Graphics.FromImage(newTabPageBackgroundImage))
                {
                    // Source rectangle in the ancestor image's pixels: page position inside the
                    // tab control plus the offsets collected by GetParentImage. Example: a tab
                    // control at (10, 40) on the form and a page at (4, 26) give a crop starting
                    // at (14, 66).
                    Rectangle r = new Rectangle(tp.Left + deltaX, tp.Top + deltaY, tp.Width, tp.Height);
                    g.DrawImage(parentImage, new Rectangle(0, 0, tp.Width, tp.Height), r, GraphicsUnit.Pixel);
                }

                tp.BackgroundImage?.Dispose();
                tp.BackgroundImage = newTabPageBackgroundImage;
            }
        }
        private static void ApplySkinToOpDisplay(Controls.Pos2LineDisplay opDisplay)
        {
            opDisplay.AssignSkinData(currentSkinData.OperatorDisplayBackgroundColor, currentSkinData.OperatorDisplayForegroundColor);
        }
        /// <summary>
        /// Each button gets the normal button skin first; the BackColor and ForeColor elements are
        /// then marked through SkipSkinElement, and SetInvalidate is called last.
        /// </summary>
        private static void ApplySkinToPrintButtons(Controls.PrintButtonsContainer prBtn)
        {
            List<Controls.PosButton2> btns = GetControls<Controls.PosButton2>(prBtn);
            foreach (Controls.PosButton2 btn in btns)
            {
                SkinHelper.ApplySkinToButton(btn);
                btn.SkipSkinElement(Controls.PosButton2.SkinElements.BackColor, true);
                btn.SkipSkinElement(Controls.PosButton2.SkinElements.ForeColor, true);
                btn.SetInvalidate();
            }
        }
        /// <summary>
        /// Unlike the other routines, the font is rebuilt whenever an input font is set, even if
        /// the name already matches; GetNewFontSize uses the sample "Iq".
        /// </summary>
        private static void ApplySkinToTextBox(TextBox tb)
        {
            if (!string.IsNullOrEmpty(currentSkinData.InputFontName))
            {
                int newFontSize = GetNewFontSize(tb, currentSkinData.InputFontName);
                tb.Font = GraphicsHelper.FontEx.Create(currentSkinData.InputFontName, newFontSize, tb.Font.Style);
            }
            if (currentSkinData.InputFGColor.HasValue)
            {
                tb.ForeColor = Controls.AttributeHelper.GetColor(currentSkinData.InputFGColor.Value);
            }
            if (currentSkinData.InputBGColor.HasValue)
            {
                tb.BackColor = Controls.AttributeHelper.GetColor(currentSkinData.InputBGColor.Value);
            }
        }

        /// <summary>
        /// Walks up from the parent until an ancestor has a background image or a non-transparent
        /// BackColor; a TabControl always counts as transparent. deltaX and deltaY sum the Left and
        /// Top of every ancestor passed below the one returning the image. Null comes back when the
        /// top is reached or an opaque ancestor without an image comes first. Example: for a
        /// TabPage, the TabControl is skipped, its Left and Top are added, and the form's image is
        /// returned.
        /// </summary>
        private static Image GetParentImage(Control childControl, out int deltaX, out int deltaY)
        {
            deltaX = 0;
            deltaY = 0;
            if (childControl.Parent == null)
            {
                return null;
            }
            Control parentControl = childControl.Parent;
            Image parentImage = parentControl.BackgroundImage;
            Color parentColor = parentControl is TabControl ? Color.Transparent : parentControl.BackColor;

            while (parentControl != null && parentImage == null && parentColor == Color.Transparent)
            {
                Control current = parentControl;
                parentControl = parentControl.Parent;
                if (parentControl != null)
                {
                    deltaX += current.Left;
                    deltaY += current.Top;

                    parentImage = parentControl.BackgroundImage;
                    parentColor = parentControl is TabControl ? Color.Transparent : parentControl.BackColor;
                }
            }
            return parentImage;
        }

        private static int GetNewFontSize(Control ctrl, string newFontName)
        {
            return GetNewFontSize(ctrl, "Iq", newFontName);
        }
        /// <summary>
        /// Starts at 8 points and grows by one while the sample in the new font is narrower and
        /// shorter than in the current font, then steps back one. Example: if 12 points is the
        /// first size that reaches the old width or height, 11 is returned; if 8 already reaches
        /// it, the result is 7. CreateGraphics needs the control's window handle and creates it if
        /// missing.
        /// </summary>
        private static int GetNewFontSize(Control ctrl, string sampleText, string newFontName)
        {
            int size = 8;
            using (Graphics g = ctrl.CreateGraphics())
            {
                SizeF actualTitleSize = g.MeasureString(sampleText, ctrl.Font);
                Font newFont = GraphicsHelper.FontEx.Create(newFontName, size, ctrl.Font.Style);
                SizeF startTitleSize = g.MeasureString(sampleText, newFont);

                while (startTitleSize.Width < actualTitleSize.Width && startTitleSize.Height < actualTitleSize.Height)
                {
                    Font oldFont = newFont;
                    newFont = GraphicsHelper.FontEx.Create(oldFont.Name, ++size, oldFont.Style);
                    oldFont.Dispose();
                    startTitleSize = g.MeasureString(sampleText, newFont);
                }
                // Only the last font is still undisposed here; each earlier one was disposed
                // inside the loop.
                newFont.Dispose();
            }
            size--;
            return size;
        }
        /// <summary>
        /// When DPIManager.ApplyDPI is set, rebuilds the font of the control and of every
        /// descendant through FontEx.Create with the same family, size and style.
        /// </summary>
        private static void ResizeAllFontsToDPI(Control ctrl)
        {
            if (!GraphicsHelper.DPIManager.ApplyDPI)
            {
                return;
            }
            ctrl.Font = GraphicsHelper.FontEx.Create(ctrl.Font.FontFamily.Name, ctrl.Font.Size, ctrl.Font.Style);
            foreach (Control c in ctrl.Controls)
            {
                ResizeAllFontsToDPI(c);
            }
        }

        /// <summary>
        /// Only for skins with BorderlessDialogs, and only when the form's Tag is null, so a second
        /// call, or a form that uses Tag for anything else, is left alone. The dialog loses its
        /// border and is stretched over ApplicationArea, with its direct children shifted so they
        /// keep their screen position. Example: a dialog at (300, 200) over an area at (0, 0) moves
        /// its children by (300, 200).
        /// </summary>
        public static void TransformDialogForm(Form formToTransform)
        {
            if (currentSkinData == null || !currentSkinData.BorderlessDialogs)
            {
                return;
            }
            if (formToTransform.Tag != null) { return; }

            BackgroundProperties bp = new BackgroundProperties();
            bool transformed = false;
            try
            {
                // Tag is set first, so the form counts as transformed even if a later step throws;
                // the finally block then disposes only the copied image.
                formToTransform.Tag = bp;
                bp.SkinData = currentSkinData;
                bp.BackgroundImage = null;
                formToTransform.SuspendLayout();

                bp.BackgroundRectangle = formToTransform.Bounds;
                // A copy, because the form's own image is disposed further down.
                if (formToTransform.BackgroundImage != null) { bp.BackgroundImage = new Bitmap(formToTransform.BackgroundImage); }

                // Child locations are recorded before the border and size change, so anchor-driven
                // moves during the resize do not alter the base positions.
                Dictionary<Control, Point> di = new Dictionary<Control, Point>();
                foreach (Control c in formToTransform.Controls)
                {
                    di.Add(c, c.Location);
                }

                formToTransform.FormBorderStyle = FormBorderStyle.None;
                int translateX = formToTransform.Location.X - UserInterfaceHelper.ApplicationArea.Location.X;
                int translateY = formToTransform.Location.Y - UserInterfaceHelper.ApplicationArea.Location.Y;
                formToTransform.Location = UserInterfaceHelper.ApplicationArea.Location;
                formToTransform.Size = UserInterfaceHelper.ApplicationArea.Size;

                foreach (Control c in formToTransform.Controls)
                {
                    if (di.ContainsKey(c))
                    {
                        c.Location = new Point(di[c].X + translateX, di[c].Y + translateY);
                    }
                }

                formToTransform.BackgroundImage?.Dispose();
                formToTransform.BackgroundImage = SkinHelper.GetNewBackgroundImage(formToTransform, bp);
                transformed = true;
            }
            finally
            {
                if (bp != null && !transformed)
                {
                    bp.BackgroundImage?.Dispose();
                }
            }
            formToTransform.ResumeLayout();
        }

        /// <summary>
        /// Builds the backdrop for a transformed dialog: a darkened fill over the whole form, the
        /// original dialog image or BackColor at its old screen spot relative to the new form
        /// origin, and a gray frame. Example: bounds at (300, 200) on a form now at (0, 0) draw at
        /// (300, 200).
        /// </summary>
        private static Image GetNewBackgroundImage(Form formToTransform, BackgroundProperties bp)
        {
            Bitmap newBackgroundImage = new Bitmap(formToTransform.Bounds.Width, formToTransform.Bounds.Height);
            using (Graphics g = Graphics.FromImage(newBackgroundImage))
            {
                //fill all form background
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(dialogFormTransparency, Color.Black)))
                {
                    g.FillRectangle(sb, new Rectangle(Point.Empty, formToTransform.Size));
                }
                //draw non-transparent rectangle
                Rectangle dialogRectangle = bp.BackgroundRectangle;
                dialogRectangle.Offset(-formToTransform.Left, -formToTransform.Top);

                if (bp.BackgroundImage != null)
                {
                    g.DrawImage(bp.BackgroundImage, dialogRectangle.Location);
                }
                else
                {
                    using (SolidBrush sb = new SolidBrush(formToTransform.BackColor))
                    {
                        g.FillRectangle(sb, dialogRectangle);
                    }
                }

                //draw gray border around rectangle to simulate non-transparency
                Rectangle r = Rectangle.Inflate(dialogRectangle, 2, 2);
                using (Pen p = new Pen(Color.Gray, 4))
                {
                    g.DrawRectangle(p, r);
                }

            }
            return newBackgroundImage;
        }

        /// <summary>
        /// Returns false for a form without a BackgroundProperties in its Tag, so the caller paints
        /// normally. The stored screen bounds are converted to client coordinates on each paint,
        /// and only the clip rectangle gets the overlay. Without an image, the fill uses the skin
        /// saved at transform time, not the current one.
        /// </summary>
        public static bool PaintDialogFormBackground(Form formToPaint, PaintEventArgs e)
        {
            if (formToPaint.Tag == null) { return false; }
            BackgroundProperties bp = formToPaint.Tag as BackgroundProperties;
            if (bp == null) { return false; }

            Rectangle physBackgroundRectangle = formToPaint.RectangleToClient(bp.BackgroundRectangle);

            using (SolidBrush sb = new SolidBrush(Color.FromArgb(dialogFormTransparency, Color.Black)))
            {
                e.Graphics.FillRectangle(sb, e.ClipRectangle);
            }

            if (bp.BackgroundImage != null)
            {
                e.Graphics.DrawImage(bp.BackgroundImage, physBackgroundRectangle.Location);
            }
            else
            {
                using (Brush brush = SkinHelper.GetBrush(formToPaint, bp.SkinData))
                {
                    e.Graphics.FillRectangle(brush, physBackgroundRectangle);
                }
            }

            //draw gray border around rectangle to simulate non-transparency
            Rectangle r = Rectangle.Inflate(physBackgroundRectangle, 2, 2);
            using (Pen p = new Pen(Color.Gray, 4))
            {
                e.Graphics.DrawRectangle(p, r);
            }

            return true;
        }

        /// <summary>
        /// A defined icon comes back as a new Bitmap that the caller owns; otherwise defaultImage
        /// is returned as the same object, not a copy.
        /// </summary>
        public static Bitmap GetSkinImage(Interfaces.SkinIconIdentifiers identifier, Bitmap defaultImage)
        {
            if (IsSkinImageDefined(identifier))
            {
                return new Bitmap(currentSkinData.IconOverrides[identifier]);
            }
            else
            {
                return defaultImage;
            }
        }
        /// <summary>
        /// False when no skin is loaded, the identifier is absent or its entry is null.
        /// </summary>
        public static bool IsSkinImageDefined(Interfaces.SkinIconIdentifiers identifier)
        {
            if (currentSkinData != null && currentSkinData.IconOverrides != null && currentSkinData.IconOverrides.ContainsKey(identifier) && currentSkinData.IconOverrides[identifier] != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gradient across frm.Size from top-left to bottom-right when both layer colors exist, a
        /// solid color 1 fill when only that one exists, otherwise the form's BackColor; the caller
        /// disposes the brush.
        /// </summary>
        private static Brush GetBrush(Form frm, SkinData skinData)
        {
            Brush brush = null;
            if (skinData != null && skinData.LayerBackgroundColor1.HasValue && skinData != null && skinData.LayerBackgroundColor2.HasValue)
            {
                Rectangle r = new Rectangle(new Point(0, 0), frm.Size);
                Color c1 = Controls.AttributeHelper.GetColor(skinData.LayerBackgroundColor1.Value);
                Color c2 = Controls.AttributeHelper.GetColor(skinData.LayerBackgroundColor2.Value);
                brush = new LinearGradientBrush(new Point(0, 0), new Point(r.Width, r.Height), c1, c2);
            }
            else if (skinData != null && skinData.LayerBackgroundColor1.HasValue)
            {
                brush = new SolidBrush(Controls.AttributeHelper.GetColor(skinData.LayerBackgroundColor1.Value));
            }
            else
            {
                brush = new SolidBrush(frm.BackColor);
            }
            return brush;
        }
    }
}
