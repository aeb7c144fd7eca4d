/*
 * Builds the background bitmap for the keyboard designer's button panel and handles the designer's
 * toolbar and combo box commands. GenerateBackgroundImage fills a bitmap with a system, solid or
 * gradient color, draws a chosen picture at a position or tiled, then paints the visible graphic
 * controls and optionally the grid on top. The picture, its position and the colors are kept in
 * form fields, so RepaintBackground and RegenerateOnlyBackgroundImage can rebuild the same
 * background after a resize or a grid change. The remaining methods pass toolbar actions to the
 * render panel or to the configurator, which holds the database records behind each control.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using DevExpress.Skins;

using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.SharedLogic;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData.DbData;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Admin = QUAVORIX.Admin;
using System.Reflection;
using static QUAVORIX.Admin.Admin;

namespace QUAVORIX.Admin
{
    public partial class EnhancedTouchKeyboardForm : DevExpress.XtraEditors.XtraForm
    {
        #region Private methods

        /// <summary>
        /// Paints onto img, at its own Location, every PosGraphicControl in pnlButtons whose
        /// ForcedVisible is true, using an image the control builds from the panel's back color,
        /// img and the panel's client rectangle. Other control types are skipped. img is changed in
        /// place, and controls later in the Controls collection paint over earlier ones where they
        /// overlap.
        /// </summary>
        private void MergeGraphicControlsToBackground(Image img)
        {
            // Cache of the image in a graphic variable
            using (Graphics graphic = Graphics.FromImage(img))

            // Cycle around all items found in the panel 
            foreach (var item in this.pnlButtons.Controls)
            {
                // Check if the item is a graphic control
                var gctrl = item as PosGraphicControl;

                // If is a graphic control, copy this image to the background image
                if (gctrl != null)
                    if (gctrl.ForcedVisible)
                    {
                        // Generate a background of the current color and copy the graphic control to it
                        using (Image tmpImg = gctrl.GenerateImage(this.pnlButtons.BackColor, img, this.pnlButtons.ClientRectangle))
                        graphic.DrawImage(tmpImg, gctrl.Location);
                    }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns a new bitmap of buttonsPanelSize that the caller owns, drawn as fill, then
        /// picture, then graphic controls, then grid. When sourceImage is null, the picture and
        /// position remembered from an earlier call are used. The two colors are always taken from
        /// the arguments and then remembered.
        /// </summary>
        public Bitmap GenerateBackgroundImage(Image sourceImage, int imagePos, Size buttonsPanelSize,
            Color backColor1, Color backColor2, bool resetPreviousData = false)
        {
            // Reset the previous background image data if requested
            if (resetPreviousData)
            {
                // After this reset, a null sourceImage finds no remembered picture either, so the
                // result has only the fill, the graphic controls and the grid.
                this.currentSourceImage = null;
                this.currentImagePosition = 0;
                this.currentBackgroundColor1 = Color.Transparent;
                this.currentBackgroundColor2 = Color.Transparent;
            }

            // Generate the background mode based on the settings
            Bitmap result = new Bitmap(buttonsPanelSize.Width, buttonsPanelSize.Height);
            // This Graphics is disposed before MergeGraphicControlsToBackground runs in both
            // branches, because that method opens its own Graphics on the same bitmap.
            Graphics graphic = Graphics.FromImage(result);
            // A transparent first color means no custom color and gives the system control color.
            // A transparent second color alone gives a solid fill. Two set colors give a gradient.
            if (backColor1 == Color.Transparent)
                graphic.Clear(SystemColors.Control);
            else if (backColor2 == Color.Transparent)
                graphic.Clear(backColor1);
            else
            {
                // The gradient runs along the diagonal, so backColor1 sits at the top-left corner
                // and backColor2 at the bottom-right one.
                using (var brush = new LinearGradientBrush(new Point(0, 0),
                    new Point(buttonsPanelSize.Width, buttonsPanelSize.Height), backColor1, backColor2))
                    graphic.FillRectangle(brush, 0, 0, buttonsPanelSize.Width, buttonsPanelSize.Height);
            }

            // Remember the original background colors
            this.currentBackgroundColor1 = backColor1;
            // The colors are stored even when they are transparent, so later redraws repeat
            // exactly this fill.
            this.currentBackgroundColor2 = backColor2;

            // Draw the bitmap on top of the background
            if (sourceImage == null && this.currentSourceImage == null)
            {
                // With no picture given and none remembered, only the fill, the graphic controls
                // and the optional grid make up the result.
                graphic.Dispose();
                // Merge the graphic controls to the image and return the background
                MergeGraphicControlsToBackground(result);

                // The grid is drawn last so that it stays visible above the graphic controls.
                if (this.biDrawGrid.Checked)
                    AddGrid(result);

                return result;
            }
            else
            {
                // If image is null, use the previously remembered data
                if (sourceImage == null)
                {
                    // Falling back to the remembered picture also restores its remembered
                    // position, and the imagePos argument is ignored.
                    sourceImage = this.currentSourceImage;
                    imagePos = this.currentImagePosition;
                }
                else
                {
                    // Remember the current data if a parameter is specified
                    this.currentSourceImage = sourceImage;
                    // Stored so that a later call with a null picture redraws this picture at this
                    // position.
                    this.currentImagePosition = imagePos;
                }

                // Calculate destination position and size
                ChooseBitmapForm.ChooseImagePosition pos = (ChooseBitmapForm.ChooseImagePosition)
                    Enum.Parse(typeof(ChooseBitmapForm.ChooseImagePosition), imagePos.ToString());
                // pos above comes from parsing the decimal text of imagePos. Enum.Parse also
                // accepts a number with no named member, and such a value reaches the default
                // top-left case below.
                Size finalSize;
                // FitToWindow starts from the full panel size, so the picture is stretched to the
                // panel without keeping its aspect ratio, because the shrink checks below never
                // trigger for it. Every other mode starts from the picture's own size.
                if (pos == ChooseBitmapForm.ChooseImagePosition.FitToWindow)
                    finalSize = result.Size;
                else
                    finalSize = sourceImage.Size;
                // Shrinks in two steps, keeping the aspect ratio, with integer division. For
                // example, in an 800x600 panel a 1600x400 picture becomes 800 wide and
                // 400*800/1600 = 200 high.
                if (finalSize.Width > result.Width)
                {
                    finalSize.Height = (finalSize.Height * result.Width) / finalSize.Width;
                    finalSize.Width = result.Width;
                }
                // Catches pictures that are still too tall. For example, in an 800x600 panel a
                // 400x1200 picture skips the width step and becomes 600 high and 400*600/1200 =
                // 200 wide.
                if (finalSize.Height > result.Height)
                {
                    finalSize.Width = (finalSize.Width * result.Height) / finalSize.Height;
                    finalSize.Height = result.Height;
                }

                // This forces the drawing in a specific position and size for the image
                Point destPos;
                // Anchors the scaled picture to a corner or the center. For Center, a 200x100
                // picture in an 800x600 panel lands at (300, 250).
                switch (pos)
                {
                    // Fit to window is merely a special case of the fixed position, where
                    // size is forced to the max
                    case ChooseBitmapForm.ChooseImagePosition.FitToWindow:
                    // FitToWindow shares the top-left origin because its size already covers the
                    // whole panel.
                    case ChooseBitmapForm.ChooseImagePosition.TopLeft:
                        destPos = new Point(0, 0);
                        break;
                    case ChooseBitmapForm.ChooseImagePosition.TopRight:
                        destPos = new Point(result.Width - finalSize.Width, 0);
                        break;
                    case ChooseBitmapForm.ChooseImagePosition.BottomRight:
                        destPos = new Point(result.Width - finalSize.Width, result.Height - finalSize.Height);
                        break;
                    case ChooseBitmapForm.ChooseImagePosition.BottomLeft:
                        destPos = new Point(0, result.Height - finalSize.Height);
                        break;
                    case ChooseBitmapForm.ChooseImagePosition.Center:
                        destPos = new Point((result.Width - finalSize.Width) / 2,
                            (result.Height - finalSize.Height) / 2);
                        break;
                    // Covers Tile and any undefined value. Tile does not use destPos.
                    default:
                        destPos = new Point(0, 0);
                        break;
                }

                // Special case: tile mode: the image is repeated to fill all the central work area
                if (pos == ChooseBitmapForm.ChooseImagePosition.Tile)
                {
                    // The source rectangle is panel-sized and starts at the picture's origin. With
                    // WrapMode.Tile, GDI+ repeats the picture wherever that rectangle goes past
                    // the picture's bounds, so the picture is tiled at its own size from the
                    // top-left and finalSize is not used.
                    ImageAttributes imageAttributes = new ImageAttributes();
                    imageAttributes.SetWrapMode(WrapMode.Tile);
                    graphic.DrawImage(sourceImage, new Rectangle(0, 0, result.Width, result.Height), 0, 0, result.Width, result.Height,
                        GraphicsUnit.Pixel, imageAttributes);
                    imageAttributes.Dispose();
                }
                else
                    graphic.DrawImage(sourceImage, new Rectangle(destPos, finalSize), new Rectangle(0, 0, sourceImage.Width, sourceImage.Height),
                        GraphicsUnit.Pixel);

                // Merge the graphic controls to the image and return the background
                graphic.Dispose();
                // Graphic controls are merged after the picture so that they appear above it.
                MergeGraphicControlsToBackground(result);

                if (this.biDrawGrid.Checked)
                    AddGrid(result);

                return result;
            }
        }

        /// <summary>
        /// Passes a resized control to the handler for its runtime type so that its stored location
        /// and size are updated. The checks run in order and the first match wins. A control of any
        /// other type is ignored.
        /// </summary>
        public void ControlResized(Control ctrl)
        {
            // Refresh control properties
            if (ctrl is PosButton2)
                configurator.SetEnhancedButtonLocationSize(ctrl as PosButton2);
            else if (ctrl is PosListBox)
                SetSellingListPosition(ctrl as PosListBox);
            else if (ctrl is Pos2LineDisplay)
                SetOperatorDisplayPosition(ctrl as Pos2LineDisplay);
            else if (ctrl is PrintButtonsContainer)
                SetPrintButtonsPosition(ctrl as PrintButtonsContainer);
            else if (ctrl is PosInfoPanel)
                configurator.SetInfoPanelLocationSize(ctrl as PosInfoPanel);
            else if (ctrl is PosGraphicControl)
                configurator.SetGraphicControlLocationSize(ctrl as PosGraphicControl);
            else if (ctrl is PosAbcArea)
                configurator.SetAbcAreaLocationSize(ctrl as PosAbcArea);
            else if (ctrl is PosDeviceArea)
                configurator.SetDeviceAreaLocationSize(ctrl as PosDeviceArea);
        }

        /// <summary>
        /// The copy must come before the record is read back. The destination button is then
        /// refreshed from its own record, found by its KeyID, so it shows the copied values.
        /// </summary>
        public void CopyButtonProperties(int sourceButtonID, PosButton2 destinationButton)
        {
            // Copy all properties (also extended) since button was just created 
            // and then assign the properties of the resulting record
            configurator.CopyEnhancedKeyProperties(sourceButtonID, destinationButton);
            DbDataRecord rec = configurator.GetKeyRecord(destinationButton.KeyID);
            configurator.AssignEnhancedKeyProperties(destinationButton, rec);
        }

        /// <summary>
        /// Works like CopyButtonProperties, with the record found by the panel's PanelID.
        /// </summary>
        public void CopyInfoProperties(int sourceInfoID, PosInfoPanel destinationInfoPanel)
        {
            // Copy all properties (also extended) since the panel was just created 
            // and then assign the properties of the resulting record
            configurator.CopyInfoPanelProperties(sourceInfoID, destinationInfoPanel);
            DbDataRecord rec = configurator.GetInfoPanelRecord(destinationInfoPanel.PanelID);
            configurator.AssignEnhancedPanelProperties(destinationInfoPanel, rec);
        }

        /// <summary>
        /// Works like CopyButtonProperties, with the record found by the control's GraphicID.
        /// </summary>
        public void CopyGraphicProperties(int sourceGraphicID, PosGraphicControl destinationGraphicControl)
        {
            // Copy all properties (also extended) since the control was just created 
            // and then assign the properties of the resulting record
            configurator.CopyGraphicControlProperties(sourceGraphicID, destinationGraphicControl);
            DbDataRecord rec = configurator.GetGraphicControlRecord(destinationGraphicControl.GraphicID);
            configurator.AssignEnhancedGraphicProperties(destinationGraphicControl, rec);
        }

        /// <summary>
        /// Works like CopyButtonProperties, with the record found by the area's PosAbcAreaID.
        /// </summary>
        public void CopyAbcAreaProperties(int sourceAbcAreaID, PosAbcArea destinationAbcArea)
        {
            // Copy all properties (also extended) since the control was just created 
            // and then assign the properties of the resulting record
            configurator.CopyAbcAreaProperties(sourceAbcAreaID, destinationAbcArea);
            DbDataRecord rec = configurator.GetAbcAreaRecord(destinationAbcArea.PosAbcAreaID);
            configurator.AssignEnhancedAbcAreaProperties(destinationAbcArea, rec);
        }

        /// <summary>
        /// Works like CopyButtonProperties, with the record found by the area's PosDeviceAreaID.
        /// </summary>
        public void CopyDeviceAreaProperties(int sourceDeviceAreaID, PosDeviceArea destinationDeviceArea)
        {
            // Copy all properties (also extended) since the control was just created 
            // and then assign the properties of the resulting record
            configurator.CopyDeviceAreaProperties(sourceDeviceAreaID, destinationDeviceArea);
            DbDataRecord rec = configurator.GetDeviceAreaRecord(destinationDeviceArea.PosDeviceAreaID);
            configurator.AssignEnhancedDeviceAreaProperties(destinationDeviceArea, rec);
        }

        /// <summary>
        /// Copies only the visual fields listed below, plus text_area, from the source button's
        /// record into the destination's record, then applies that record to the destination
        /// button. Fields not listed keep the destination's own values.
        /// </summary>
        public void CopyButtonLayoutProperties(PosButton2 sourceButton, PosButton2 destinationButton)
        {
            DbDataRecord srcRec = configurator.GetKeyRecord(sourceButton.KeyID);
            DbDataRecord destRec = configurator.GetKeyRecord(destinationButton.KeyID);

            // Copying visual properties for standard buttons
            destRec["fg_color"] = srcRec["fg_color"];
            // Each field is copied as it is, with no conversion, so both records must use the same
            // value format for each field.
            destRec["bg_color"] = srcRec["bg_color"];
            destRec["border_color"] = srcRec["border_color"];
            destRec["font_name"] = srcRec["font_name"];
            destRec["font_size"] = srcRec["font_size"];
            destRec["font_attributes"] = srcRec["font_attributes"];
            destRec["bitmap_id"] = srcRec["bitmap_id"];
            destRec["bitmap_position"] = srcRec["bitmap_position"];
            destRec["fill_mode"] = srcRec["fill_mode"];
            destRec["corner_topleft"] = srcRec["corner_topleft"];
            destRec["corner_topright"] = srcRec["corner_topright"];
            destRec["corner_bottomleft"] = srcRec["corner_bottomleft"];
            destRec["corner_bottomright"] = srcRec["corner_bottomright"];
            destRec["corner_radius"] = srcRec["corner_radius"];
            destRec["draw_shadow"] = srcRec["draw_shadow"];
            destRec["draw_borders"] = srcRec["draw_borders"];
            destRec["left_border"] = srcRec["left_border"];
            destRec["top_border"] = srcRec["top_border"];
            destRec["right_border"] = srcRec["right_border"];
            destRec["bottom_border"] = srcRec["bottom_border"];
            destRec["border_width"] = srcRec["border_width"];
            destRec["bitmap_transparency"] = srcRec["bitmap_transparency"];

            // Copy also information about the text area
            destRec["text_area"] = srcRec["text_area"];

            // Alternative: copy from the skin
            if (sourceButton.SkinApplied && !destinationButton.SkinApplied)
            {
                // The source's skin, not its record, decides what it looks like on screen. That
                // skin's colors, font, fill mode, shadow and border flag therefore replace the
                // record values just copied. Corners, border widths and bitmap stay as copied from
                // the record.
                PosButton2 skinButton = sourceButton;
                // The mask drops the alpha byte and keeps RGB only. For example, opaque red ARGB
                // 0xFFFF0000 is stored as 0x00FF0000.
                destRec["fg_color"] = skinButton.SkinnedForeColor.ToArgb() & 0x00FFFFFF;
                destRec["bg_color"] = skinButton.SkinnedBackColor.ToArgb() & 0x00FFFFFF;
                destRec["border_color"] = skinButton.SkinnedBorderColor.ToArgb() & 0x00FFFFFF;
                destRec["font_name"] = skinButton.SkinnedFont.Name;
                destRec["font_size"] = skinButton.SkinnedFont.Size;
                destRec["font_attributes"] = skinButton.SkinnedFont.Style;
                destRec["fill_mode"] = skinButton.SkinnedButtonFillMode;
                destRec["draw_shadow"] = skinButton.SkinnedDrawShadow;
                destRec["draw_borders"] = skinButton.SkinnedDrawBorders;
            }

            // Perform actual assignment
            configurator.AssignEnhancedKeyProperties(destinationButton, destRec);
        }

        /// <summary>
        /// Copies the border, title, body font and color, and bitmap fields from the source panel's
        /// record into the destination's record, then applies it. Unlike the button version, there
        /// is no skin branch.
        /// </summary>
        public void CopyInfoPanelLayoutProperties(PosInfoPanel sourceInfoPanel, PosInfoPanel destinationInfoPanel)
        {
            DbDataRecord srcRec = configurator.GetInfoPanelRecord(sourceInfoPanel.PanelID);
            DbDataRecord destRec = configurator.GetInfoPanelRecord(destinationInfoPanel.PanelID);

            // Copying visual properties for info panel
            destRec["border_style"] = srcRec["border_style"];

            // The title fields cover its position, colors and font.
            destRec["title_position"] = srcRec["title_position"];
            destRec["title_bg_color"] = srcRec["title_bg_color"];
            destRec["title_fg_color"] = srcRec["title_fg_color"];
            destRec["title_font_name"] = srcRec["title_font_name"];
            destRec["title_font_size"] = srcRec["title_font_size"];
            destRec["title_font_attributes"] = srcRec["title_font_attributes"];

            // The body fields cover its colors and font.
            destRec["fg_color"] = srcRec["fg_color"];
            destRec["bg_color"] = srcRec["bg_color"];
            destRec["border_color"] = srcRec["border_color"];
            destRec["font_name"] = srcRec["font_name"];
            destRec["font_size"] = srcRec["font_size"];
            destRec["font_attributes"] = srcRec["font_attributes"];

            // The bitmap is copied with its position.
            destRec["bitmap_id"] = srcRec["bitmap_id"];
            destRec["bitmap_position"] = srcRec["bitmap_position"];

            // Perform actual assignment
            configurator.AssignEnhancedPanelProperties(destinationInfoPanel, destRec);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Re-applies translated text to buttons and info panels only, then repaints the render
        /// panel. Nothing happens while no render panel exists.
        /// </summary>
        private void RefreshButtonLanguageText()
        {
            if (renderPanel != null)
            {
                // Other control types are skipped because no translation refresh exists for them
                // here.
                foreach (Control ctrl in this.pnlButtons.Controls)
                    if (ctrl is PosButton2)
                        configurator.RefreshEnhancedKeyTranslation(ctrl as PosButton2);
                    else if (ctrl is PosInfoPanel)
                        configurator.RefreshInfoPanelTranslation(ctrl as PosInfoPanel);

                renderPanel.RepaintBackground();
            }
        }

        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The language may be null after connecting to a new database (if the form is not hidden)
            if (cbLanguage.DbValue == DBNull.Value)
                return;

            // Change the translation of the macros for the current form
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The order matters. The language ID is set first, then the SQL macro is given the
                // same ID so that queries using it read the new language, then the search combos
                // are invalidated so they reload, and only then are the control texts refreshed.
                configurator.LanguageID = Convert.ToInt32(cbLanguage.DbValue);
                QUAVORIX.DbHelper.SqlParser.AddMacro("TillKeysCurrentLanguageID", configurator.LanguageID.ToString());
                configurator.InvalidateSearchCombos();
                RefreshButtonLanguageText();
            }
            finally
            {
                // The cursor is restored even if one of the steps throws.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only disables saving. The other editing commands stay enabled.
        /// </summary>
        public void SetReadOnly(bool readOnly)
        {
            this.biSave.Enabled = !readOnly;
        }

        private void EnhancedTouchKeyboardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a Cancel result is checked, and closing is stopped whenever KeyboardModified
            // returns true. Save sets OK first, so that path skips the check.
            if (DialogResult == DialogResult.Cancel)
                e.Cancel = configurator.KeyboardModified();

            // The grid size and grid toggle are stored on every closing attempt, including one
            // that is stopped above.
            ConfigParameters.config.MainFormMiscellaneousProperties[GridSizePropertyName] = EnhancedTouchRenderPanel.GridSize.ToString();
            ConfigParameters.config.MainFormMiscellaneousProperties[DrawGridPropertyName] = this.biDrawGrid.Checked ? "1" : "0";
        }

        /// <summary>
        /// Rebuilds only the panel's background from the remembered picture, position and colors.
        /// Unlike RepaintBackground, it does not invalidate the buttons or repaint the render
        /// panel.
        /// </summary>
        public void RegenerateOnlyBackgroundImage()
        {
            this.pnlButtons.BackgroundImage = GenerateBackgroundImage(currentSourceImage, currentImagePosition, this.pnlButtons.Size,
                this.currentBackgroundColor1, this.currentBackgroundColor2, false);
        }

        /// <summary>
        /// Builds a record for newTableName that keeps the values of fields present in both tables
        /// and sets every other target field to DBNull. For example, a source with id and label
        /// copied to a table with id and color gives id copied, color null and label dropped.
        /// </summary>
        private DbDataRecord CopyRecordToNewTable(DbDataRecord source, string newTableName)
        {
            // Create a new empty record for destination table
            DbDataRecord res = new DbDataRecord(newTableName);

            // Read the structure of the new table and remember the field to find
            TableStructure realTableStructure = QUAVORIX.Admin.Components.Globals.GetTableStructure(newTableName);

            // Target field names are held in upper case, so a field is removed below whatever its
            // case in the structure.
            List<string> newTableFieldsLeftToFind = new List<string>(); // If some fields is not found, initialize to NULL
            for (int i = 0; i < realTableStructure.FieldCount; i++)
                newTableFieldsLeftToFind.Add(realTableStructure[i].Name.ToUpper());

            // Assign the common properties
            for (int i = 0; i < source.FieldCount; i++)
            {
                // Source names are looked up in the target structure in lower case.
                string propertyName = source.GetField(i).DbFieldName.ToLower();
                if (realTableStructure.IndexOf(propertyName) > -1)
                {
                    // Found fields are copied under their lower-case name and crossed off the list
                    // of fields still to fill.
                    res[propertyName] = source[propertyName];
                    newTableFieldsLeftToFind.Remove(propertyName.ToUpper());
                }
            }

            // Assign nulls to the remaining fields
            foreach (string fieldName in newTableFieldsLeftToFind)
                res[fieldName] = System.DBNull.Value;

            // Any target field left on the list was set to DBNull in the loop above.
            return res;
        }

        /// <summary>
        /// Appends one record as a single identifier byte, then the 4-byte length from BitConverter
        /// in the machine's byte order, then the serialized bytes. Only the first byte of
        /// identifier is written, and a reader must follow the same layout. The work goes through
        /// class-level fields, so after a call they hold the values of the last record written.
        /// </summary>
        private static void AddDbRecordToStream(FileStream fs, byte[] identifier, DbDataRecord rec)
        {
            stream = new MemoryStream();
            formatter.Serialize(stream, rec);
            data = stream.ToArray();
            fs.Write(identifier, 0, 1);
            len = BitConverter.GetBytes(data.Length);
            fs.Write(len, 0, len.Length);
            fs.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Only acts when the skin combo is shown and the parent record has a skin_id field. The
        /// layer is redrawn only when the chosen skin ID really changes.
        /// </summary>
        private void cbSkin_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.cbSkin.Visible)
                return;
            if (this.parentRecord == null || !this.parentRecord.FieldPresent("skin_id"))
                return;

            // null stands for no skin, and two nulls compare equal in the check below.
            int? newValue = null;
            // Apply and remove are enabled only while a skin is selected.
            if (this.cbSkin.DbValue != DBNull.Value)
            {
                newValue = Convert.ToInt32(this.cbSkin.DbValue);
                this.blcApplySkin.Enabled = true;
                this.blcRemoveSkin.Enabled = true;
            }
            else
            {
                this.blcApplySkin.Enabled = false;
                this.blcRemoveSkin.Enabled = false;
            }

            if (newValue != this.configurator.CurrentSkinID)
            {
                this.configurator.CurrentSkinID = newValue;
                RefreshLayer(-1, false);
            }
        }

        /// <summary>
        /// Each new-control toolbar item is a toggle. Pressing it down starts drawing that kind of
        /// control on the render panel, and releasing it cancels the drawing in progress. Nothing
        /// happens without a render panel.
        /// </summary>
        private void biNewButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel == null)
                return;

            // Start or cancel the drawing of a new button
            if (this.biNewButton.Down)
                renderPanel.StartDrawButton();
            else
                renderPanel.CancelDrawNewControl();
        }

        /// <summary>
        /// Same toggle pattern, for info panels.
        /// </summary>
        private void biNewInfo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel == null)
                return;

            // Start or cancel the drawing of a new info panel
            if (this.biNewInfo.Down)
                renderPanel.StartDrawInfoPanel();
            else
                renderPanel.CancelDrawNewControl();
        }

        /// <summary>
        /// Same toggle pattern, for graphic controls.
        /// </summary>
        private void biNewGraphic_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel == null)
                return;

            // Start or cancel the drawing of a new graphic control
            if (this.biNewGraphic.Down)
                renderPanel.StartDrawGraphic();
            else
                renderPanel.CancelDrawNewControl();
        }

        /// <summary>
        /// Same toggle pattern, for the selling list.
        /// </summary>
        private void biAddSalesList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel == null)
                return;

            // Start or cancel the drawing of the selling list
            if (this.biAddSalesList.Down)
                renderPanel.StartDrawSellingList();
            else
                renderPanel.CancelDrawNewControl();
        }

        /// <summary>
        /// Same toggle pattern, for the print buttons container.
        /// </summary>
        private void biAddPrintButtons_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel == null)
                return;

            // Start or cancel the drawing of the print buttons
            if (this.biAddPrintButtons.Down)
                renderPanel.StartDrawPrintButtons();
            else
                renderPanel.CancelDrawNewControl();
        }

        /// <summary>
        /// Same toggle pattern, for the operator display.
        /// </summary>
        private void biAddDisplay_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel == null)
                return;

            // Start or cancel the drawing of the operator display
            if (this.biAddDisplay.Down)
                renderPanel.StartDrawOperatorDisplay();
            else
                renderPanel.CancelDrawNewControl();
        }

        /// <summary>
        /// Same toggle pattern, for ABC areas.
        /// </summary>
        private void biNewAbcArea_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel == null)
                return;

            // Start or cancel the drawing of a new ABC area
            if (this.biNewAbcArea.Down)
                renderPanel.StartDrawAbcArea();
            else
                renderPanel.CancelDrawNewControl();
        }

        /// <summary>
        /// Same toggle pattern, for device areas.
        /// </summary>
        private void biNewDeviceArea_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel == null)
                return;

            // Start or cancel the drawing of a new device area
            if (this.biNewDeviceArea.Down)
                renderPanel.StartDrawDeviceArea();
            else
                renderPanel.CancelDrawNewControl();
        }

        /// <summary>
        /// Rebuilds the background from the remembered state, then invalidates all buttons and
        /// repaints the render panel so that the controls redraw over the new image.
        /// </summary>
        private void RepaintBackground()
        {
            // Regenerate the background and refresh all the controls on top of it
            this.pnlButtons.BackgroundImage = GenerateBackgroundImage(currentSourceImage, currentImagePosition, this.pnlButtons.Size,
                this.currentBackgroundColor1, this.currentBackgroundColor2, false);
            if (renderPanel != null)
            {
                InvalidateAllButtons();
                renderPanel.RepaintBackground();
            }
        }

        /// <summary>
        /// Stores the graphics setting in the configurator, then redraws the layer so the change
        /// shows.
        /// </summary>
        private void biGraphics_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            configurator.ShowGraphics = this.biGraphics.Checked;
            RefreshLayer(-1, false);
        }

        private void biPrintKeyboard_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            configurator.PrintKeyboard(this);
        }

        /// <summary>
        /// Visibility follows the checked state of biOnlyGraphics. Graphic controls, the render
        /// panel and controls that are not IMoveableControl keep their current visibility. The
        /// background is repainted afterwards.
        /// </summary>
        private void biHideButtons_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Show or hide every moveable control that is not a graphic
            foreach (Control ctrl in this.pnlButtons.Controls)
            {
                if (ctrl is PosGraphicControl || ctrl is EnhancedTouchRenderPanel)
                    continue;

                var moveable = ctrl as IMoveableControl;
                if (moveable != null)
                    moveable.SetVisible(!this.biOnlyGraphics.Checked);
            }

            RepaintBackground();
        }

        private void biDrawGrid_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The background is rebuilt because GenerateBackgroundImage draws the grid only while
            // biDrawGrid is checked.
            RepaintBackground();
        }

        /// <summary>
        /// Forwards the spin editor's value to the bar item, whose own change handler applies the
        /// new grid size.
        /// </summary>
        private void riGridSize_EditValueChanged(object sender, EventArgs e)
        {
            var spinEdit = sender as DevExpress.XtraEditors.SpinEdit;
            if (spinEdit == null)
                return;

            this.beGridSize.EditValue = spinEdit.EditValue;
        }

        /// <summary>
        /// A size of 0, or one equal to the current size, changes nothing. The size is shared
        /// through the render panel type, and the background is redrawn only while the grid is
        /// shown.
        /// </summary>
        private void beGridSize_EditValueChanged(object sender, EventArgs e)
        {
            int gridSize = SafeConvert.ToInt32(this.beGridSize.EditValue);
            if (gridSize == 0 || gridSize == EnhancedTouchRenderPanel.GridSize)
                return;

            EnhancedTouchRenderPanel.GridSize = gridSize;
            if (this.biDrawGrid.Checked)
                RepaintBackground();
        }

        /// <summary>
        /// Writes the selected skin to the parent record, saves the keyboard and sets the OK
        /// result. If SaveKeyboard throws, the result stays unset and the finally block still
        /// closes the wait form.
        /// </summary>
        private void biSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                ShowWaitForm(this.Owner, Trl.T("Saving..."));

                // Store the selected skin in the parent record
                if (this.cbSkin.Visible && this.parentRecord != null && this.parentRecord.FieldPresent("skin_id"))
                    this.parentRecord["skin_id"] = this.cbSkin.DbValue;

                configurator.SaveKeyboard();
                this.DialogResult = DialogResult.OK;
            }
            finally
            {
                CloseWaitForm();
            }
        }

        private void biClose_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The Cancel result leads FormClosing to check for unsaved changes.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Button 0 only opens the list, and an index of 0 or below is ignored. The selected index
        /// is used directly as the layer number.
        /// </summary>
        private void cbLayer_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The first button is the drop down
            if (e.Button.Index == 0)
                return;
            if (this.cbLayer.SelectedIndex <= 0)
                return;

            int layerNum = this.cbLayer.SelectedIndex;
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Close)
            {
                // Remove the label of the selected layer
                DbDataRecord layerRecord = null;
                // The Close button clears the label of the first parameter record whose layer_num
                // matches. If no record matches, nothing changes.
                foreach (DbDataRecord rec in configurator.LayerParameters)
                {
                    if (Convert.ToInt32(rec["layer_num"]) == layerNum)
                    {
                        layerRecord = rec;
                        break;
                    }
                }

                if (layerRecord != null)
                    layerRecord["label"] = DBNull.Value;
            }
            else
            {
                // Ask for a new label, starting from the current one
                string currentLabel = this.cbLayer.Properties.Items[layerNum].Description;
                // A description without a dash has no label yet. Otherwise the translated "Layer N
                // - " prefix is removed, so "Layer 3 - Drinks" gives "Drinks".
                if (currentLabel.IndexOf("-", StringComparison.Ordinal) < 0)
                    currentLabel = "";
                else
                    currentLabel = currentLabel.Replace(Trl.T("Layer {0} - ", new object[] { layerNum }), "");

                string newLabel;
                // The entered label is cut to 20 characters, so a 25-character entry keeps its
                // first 20, and it is stored in the record returned by GetLayerRecord(-1).
                if (InputDialogForm.InputDialog(Trl.T("Layer {0} label", new object[] { layerNum }),
                    Trl.T("Insert label for layer {0}", new object[] { layerNum }), currentLabel, out newLabel) == DialogResult.OK)
                    GetLayerRecord(-1)["label"] = newLabel.Substring(0, Math.Min(newLabel.Length, 20));
            }

            // The labels are refreshed after both the clear and the rename.
            RefreshLayerLabels();
        }

        private void biProperties_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowControlProperties(sender, e);
        }

        /// <summary>
        /// The render panel returns false when a control is in an invalid position, and the
        /// operation is then aborted with a warning. The alignment and spacing commands below
        /// follow the same pattern.
        /// </summary>
        private void biSameHeight_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel != null && !renderPanel.MakeSameHeight())
                QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void biSameWidth_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel != null && !renderPanel.MakeSameWidth())
                QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void biRemoveVerticalSpace_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel != null && !renderPanel.RemoveVerticalSpacing())
                QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void biCenterVertical_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel != null && !renderPanel.CenterVertical())
                QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void biCenterHorizontal_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel != null && !renderPanel.CenterHorizontal())
                QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void biRemoveHorizontalSpace_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel != null && !renderPanel.RemoveHorizontalSpacing())
                QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Pressing again while copy mode is active cancels it. Otherwise copy mode starts only
        /// when exactly one control is selected, and with none or several selected nothing happens.
        /// </summary>
        private void biCopyFormat_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (renderPanel == null)
                return;

            // Toggle the copy of the graphical properties of the selected control
            if (renderPanel.CurrentMode == EnhancedTouchRenderPanel.CurrentModes.CopyGraphicalProperties)
                renderPanel.CancelCopyGraphicalProperties();
            else if (renderPanel.SelectedControls.Count == 1)
                renderPanel.StartCopyGraphicalProperties();
        }

        #endregion
    }
}
