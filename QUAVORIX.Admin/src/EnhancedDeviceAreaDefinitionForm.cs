/*
 * Edits the look of a device area and the device types it shows, keeping a live preview control in
 * step with every edit. Callers must run InitializeForm first, which fills the grid with one row
 * per device type and loads the custom image list. Then they call SetDeviceAreaParameters to load
 * a saved record into the ribbon editors, the status color editors and the grid. Each edit goes
 * through UpdatePreviewControl, which copies the editor values into devAreaPreview. The public
 * properties read their results back from that preview, so they reflect the last refresh, not the
 * raw editors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Admin.Components;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class EnhancedDeviceAreaDefinitionForm : DevExpress.XtraEditors.XtraForm
    {
        public EnhancedDeviceAreaDefinitionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fonts offered as recent items each time the font editor opens; a name is used only if
        /// the editor's list already contains it.
        /// </summary>
        private readonly string[] _defaultFonts = new string[] { "Arial", "Arial Black", "Calibri", "Courier New", "Tahoma", "Times New Roman", "Verdana" };
        /// <summary>
        /// Sizes added to the font size combo when it opens, so the combo offers them even when the
        /// saved size is another value.
        /// </summary>
        private readonly float[] _defaultFontSizes = new float[] { 8, 9, 10, 12, 14, 16, 18, 20, 24, 28, 36, 48, 56, 64, 72 };

        public void InitializeForm(KeyboardConfig configurator)
        {
            // One combo item per enum value, holding the translated name as text and the integer
            // value; grid rows are matched to saved device_type values through that integer.
            List<ImageComboBoxItem> imageComboBoxItems = new List<ImageComboBoxItem>();
#pragma warning disable 0612 // Obsolete methods are temporarily used (as the WPF library does not yet support it)
            foreach (DeviceAreaItemTypes itemType in Enum.GetValues(typeof(DeviceAreaItemTypes)))
            {
                imageComboBoxItems.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.TrlEnum(itemType), (int)itemType));
            }
#pragma warning restore 0612 // Obsolete methods are temporarily used (as the WPF library does not yet support it)

            Admin.PM.EnhancedDeviceAreaDefined(imageComboBoxItems);

            int orderNum = 0;
            // The captured counter gives rows OrderNum 0, 1, 2… in enum order; ToList runs the
            // Select once, so each row gets one number. Unselected rows keep these numbers, and
            // they are only ever sorted among themselves.
            grdDeviceTypes.DataSource = imageComboBoxItems.Select(i => new DeviceTypeItem { OrderNum = orderNum++, Selected = false, ShowText = false, Item = i }).ToList();

            // Only records flagged as button images whose image field holds a Bitmap are offered
            // as custom images.
            IEnumerable<DbDataRecord> bitmaps = KeyboardConfig.Bitmaps.GetRecords().Where(i => i["button_image"].ToBoolean() && i["image"] is Bitmap);
            DevExpress.Utils.ImageCollection imgs = new DevExpress.Utils.ImageCollection();
            // Slot 0 holds a 1×1 placeholder, so image index n lines up with the n-th real bitmap.
            // Real bitmaps start at index 1, which is why the counter below starts at 1.
            imgs.AddImage(new Bitmap(1, 1));
            // A leading null entry lets a row be set back to having no custom image;
            // AllowNullInput on the editor accepts that value.
            riCustomBitmap.Items.Add(null, null);
            int index = 1;
            foreach (var bitmap in bitmaps)
            {
                // The image is copied into a new Bitmap before it is added to the collection.
                imgs.AddImage(new Bitmap(bitmap["image"] as Bitmap));
                riCustomBitmap.Items.Add(SafeConvert.ToString(bitmap["description"]), bitmap["id"], index++);
            }
            riCustomBitmap.LargeImages = imgs;
        }

        public void SetDeviceAreaParameters(DbDataRecord record, bool readOnlyDeviceArea)
        {
            devAreaPreview.Width = record["width"].ToInt32();
            devAreaPreview.Height = record["height"].ToInt32();

            // A missing background becomes Color.Transparent, which DeviceAreaBackgroundColor
            // later reports as null. UpdatePreviewControl casts this value to Color, so it must be
            // set before any preview refresh.
            biBackColor.EditValue = record["bg_color"].GetSavedOrDefault(Color.Transparent);
            biFontColor.EditValue = ColorsHelper.GetColor(record["fg_color"]);
            biIconSize.EditValue = record["image_size"].ToInt32();
            biFont.EditValue = record["font_name"];
            biFontSize.EditValue = record["font_size"];
            // The stored integer is read as FontStyle flags. For example, 3 sets Bold (1) and
            // Italic (2), so both toggle buttons are pressed and Underline stays up.
            var fontAttr = (FontStyle)record["font_attributes"].ToInt32();
            biItalic.Down = (fontAttr & FontStyle.Italic) == FontStyle.Italic;
            biBold.Down = (fontAttr & FontStyle.Bold) == FontStyle.Bold;
            biUnderlined.Down = (fontAttr & FontStyle.Underline) == FontStyle.Underline;

            cpeOkColor.Color = record["ok_color"].GetSavedOrDefault(Color.Transparent);
            // An opacity that cannot be read falls back to 35.
            speOkOpacity.EditValue = record["ok_color_opacity"].ToInt32(35);

            cpeWarningColor.Color = record["warning_color"].GetSavedOrDefault(Color.Orange);
            speWarningOpacity.EditValue = record["warning_color_opacity"].ToInt32(35);

            cpeErrorColor.Color = record["error_color"].GetSavedOrDefault(Color.OrangeRed);
            speErrorOpacity.EditValue = record["error_color_opacity"].ToInt32(35);

            cpeDisabledColor.Color = record["disabled_color"].GetSavedOrDefault(Color.Gray);
            speDisabledOpacity.EditValue = record["disabled_color_opacity"].ToInt32(35);

            // Device type selections are applied only when the record carries exactly one child
            // table; otherwise the grid rows are left as they are.
            if (record.TablesCount == 1)
            {
                // get all possible device types
                var allItems = grdDeviceTypes.DataSource as IEnumerable<DeviceTypeItem>;
                
                // clear former selections
                foreach (var item in allItems)
                {
                    item.Selected = false;
                }

                foreach (var selectedItem in record.GetTable(0).GetRecords())
                {
                    int deviceType = selectedItem["device_type"].ToInt32();
                    // Rows whose device_type matches no known enum value are skipped without
                    // error.
                    DeviceTypeItem item = allItems.FirstOrDefault(i => i.Item.Value.ToInt32() == deviceType);
                    if (item != null)
                    {
                        item.OrderNum = selectedItem["order_num"].ToInt32();
                        item.Selected = true;
                        item.CustomBitmapID = selectedItem["custom_bitmap_id"].ToNullableInt32();
                        item.ShowText = selectedItem["show_text"].ToBoolean();
                        item.DeviceText = SafeConvert.ToString(selectedItem["device_text"]);
                    }
                }

                // now we want to move the selected item to the top of the list
                grdDeviceTypes.DataSource = allItems.OrderByDescending(i => i.Selected).ThenBy(i => i.OrderNum).ToList();
            }
            // Selected rows come first, ordered by their saved order_num; unselected rows follow
            // in their earlier order.
            grdDeviceTypes.RefreshDataSource();

            UpdatePreviewControl();
            // Read-only areas can still be edited and previewed, but they cannot be saved.
            biSave.Enabled = !readOnlyDeviceArea;
        }

        public string DeviceAreaFontName => devAreaPreview.PosDeviceAreaFontName;
        public float DeviceAreaFontSize => devAreaPreview.PosDeviceAreaFontSize;
        public FontStyle DeviceAreaFontStyle => devAreaPreview.PosDeviceAreaFontStyle;
        /// <summary>
        /// A transparent background reads as null; any other color is reduced to its RGB part.
        /// Masking with 0xffffff drops the alpha byte, so Color.Orange (0xFFFFA500) gives 0xFFA500.
        /// </summary>
        public int? DeviceAreaBackgroundColor => devAreaPreview.PosDeviceAreaBackground == Color.Transparent ? null : devAreaPreview.PosDeviceAreaBackground.ToArgb() & 0xffffff;
        public int? DeviceAreaForegroundColor => devAreaPreview.PosDeviceAreaForeground.ToArgb() & 0xffffff;
        public int DeviceAreaImageSize => devAreaPreview.PosDeviceImageSize;
        public int DeviceAreaOkColor => devAreaPreview.PosDeviceOkColor.ToArgb() & 0xffffff;
        /// <summary>
        /// Turns alpha back into a 0–100 percentage with integer division: alpha 255 gives 100, and
        /// alpha 128 gives 12800 / 255 = 50.
        /// </summary>
        public int DeviceAreaOkOpacity => devAreaPreview.PosDeviceOkColor.A * 100 / 255;
        public int DeviceAreaWarningColor => devAreaPreview.PosDeviceWarningColor.ToArgb() & 0xffffff;
        public int DeviceAreaWarningOpacity => devAreaPreview.PosDeviceWarningColor.A * 100 / 255;
        public int DeviceAreaErrorColor => devAreaPreview.PosDeviceErrorColor.ToArgb() & 0xffffff;
        public int DeviceAreaErrorOpacity => devAreaPreview.PosDeviceErrorColor.A * 100 / 255;

        public int DeviceAreaDiabledColor => devAreaPreview.PosDeviceDisabledColor.ToArgb() & 0xffffff;
        public int DeviceAreaDisabledOpacity => devAreaPreview.PosDeviceDisabledColor.A * 100 / 255;
        /// <summary>
        /// Returns the grid rows in their current display order, so selected rows come first.
        /// </summary>
        public IEnumerable<DeviceTypeItem> DeviceTypes => grdDeviceTypes.DataSource as IEnumerable<DeviceTypeItem>;

        private void EnhancedDeviceAreaDefinitionForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            // Moving is limited to the focused row's own group, selected or unselected; SwapRows
            // enforces this.
            SwapRows(true);
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            SwapRows(false);
        }

        private void cpeBackground_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the Delete button clears the background, turning it transparent; the Combo
            // button opens the picker as usual.
            if(e.Button.Kind == ButtonPredefines.Delete)
            {
                biBackColor.EditValue = Color.Transparent;
                UpdatePreviewControl();
            }
        }

        private void riItemEnabled_EditValueChanged(object sender, EventArgs e)
        {
            // Closing the editor and updating the row pushes the new check state into the
            // DeviceTypeItem. Without this, the sort below would still see the old Selected value.
            vwDeviceTypes.CloseEditor();
            vwDeviceTypes.UpdateCurrentRow();
            if (GetSelectedItem() != null)
            {
                // we want to move selected item to the top of the list
                grdDeviceTypes.DataSource = DeviceTypes?.OrderByDescending(i => i.Selected).ThenBy(i => i.OrderNum).ToList();
                UpdatePreviewControl();
            }
        }

        private void biFont_ShowingEditor(object sender, DevExpress.XtraBars.ItemCancelEventArgs e)
        {
            // Walks the array from its end, so "Arial" is stored last.
            int count = _defaultFonts.Length - 1;
            for (int i = count; i >= 0; i--)
            {
                if (riFont.Items.Contains(_defaultFonts[i]))
                {
                    riFont.StoreRecentItem(_defaultFonts[i]);
                }
            }
        }

        private void biFontSize_ShowingEditor(object sender, DevExpress.XtraBars.ItemCancelEventArgs e)
        {
            foreach (var number in _defaultFontSizes)
            {
                // Checks before adding, because this runs every time the editor opens and would
                // otherwise add duplicate sizes.
                if (!riFontSize.Items.Contains(number))
                {
                    riFontSize.Items.Add(number);
                }
            }
        }

        private void biSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Commits a grid cell still being edited, so DeviceTypes holds the latest value when
            // the caller reads it.
            vwDeviceTypes.CloseEditor();
            vwDeviceTypes.UpdateCurrentRow();
            // Setting DialogResult on a modal form closes it and returns this result to
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void biCancel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void control_EditValueChanged(object sender, EventArgs e)
        {
            UpdatePreviewControl();
        }

        private void control_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UpdatePreviewControl();
        }

        private void riText_EditValueChanged(object sender, EventArgs e)
        {
            // Shared by the ShowText and DeviceText editors, but it acts only when the ShowText
            // column is focused; typing in DeviceText passes through untouched.
            if (vwDeviceTypes.FocusedColumn.FieldName == colShowText.FieldName)
            {
                vwDeviceTypes.CloseEditor();
                vwDeviceTypes.UpdateCurrentRow();

                var item = GetSelectedItem();
                if (item == null)
                {
                    return;
                }

                // If the item's text should be visible, then the initial value is set based on the item's default description.
                // Otherwise, the text is reset to null so that the user does not have to select and delete the item's default description.
                if (item.ShowText)
                {
                    item.DeviceText = item.Item.Description;
                }
                else
                {
                    item.DeviceText = null;
                }
            }
        }

        private void vwDeviceTypes_ShowingEditor(object sender, CancelEventArgs e)
        {
            // the device text should only be editable, if the item shows the text
            if (vwDeviceTypes.FocusedColumn.FieldName == colDeviceText.FieldName)
            {
                var item = vwDeviceTypes.GetRow(vwDeviceTypes.FocusedRowHandle) as DeviceTypeItem;
                if (item != null)
                {
                    // Blocks editing of DeviceText while ShowText is off.
                    e.Cancel = !item.ShowText;
                }
            }
        }

        private void vwDeviceTypes_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Commits the edited cell to its row before the preview is rebuilt from the rows.
            vwDeviceTypes.CloseEditor();
            vwDeviceTypes.UpdateCurrentRow();
            UpdatePreviewControl();
        }

        private DeviceTypeItem GetSelectedItem()
        {
            // Returns null unless exactly one row is selected, so move and auto-sort actions do
            // nothing on multi-selection.
            if (vwDeviceTypes.GetSelectedRows().Count() != 1)
            {
                return null;
            }
            vwDeviceTypes.GridControl.Focus();
            int rowHandle = vwDeviceTypes.FocusedRowHandle;
            // Negative handles are not data rows, such as group rows or the new-item row.
            if (rowHandle < 0)
            {
                return null;
            }
            return vwDeviceTypes.GetRow(rowHandle) as DeviceTypeItem;
        }

        /// <summary>
        /// One grid row. Selected, Description, CustomBitmapID, ShowText and DeviceText are bound
        /// by field name to the grid columns. Item must be set before Description is read.
        /// </summary>
        public class DeviceTypeItem
        {
            public int OrderNum { get; set; }
            public bool Selected { get; set; }
            public string Description => Item.Description;
            public int? CustomBitmapID { get; set; }
            public ImageComboBoxItem Item { get; set; }
            public bool ShowText { get; set; }
            public string DeviceText { get; set; }
        }

        private void UpdatePreviewControl()
        {
            // update area color
            devAreaPreview.PosDeviceAreaFontName = SafeConvert.ToString(biFont.EditValue);
            // Convert.ToSingle turns a null value into 0.
            devAreaPreview.PosDeviceAreaFontSize = Convert.ToSingle(biFontSize.EditValue);


            FontStyle style = FontStyle.Regular;
            if (biItalic.Down)
            {
                style = style | FontStyle.Italic;
            }
            if (biBold.Down)
            {
                style = style | FontStyle.Bold;
            }
            if (biUnderlined.Down)
            {
                style = style | FontStyle.Underline;
            }

            devAreaPreview.DrawDashBorder = true;
            devAreaPreview.PosDeviceAreaFontStyle = style;

            devAreaPreview.PosDeviceAreaBackground = (Color)biBackColor.EditValue;
            // A missing font color falls back to black.
            devAreaPreview.PosDeviceAreaForeground = (Color?)biFontColor.EditValue ?? Color.Black;
            devAreaPreview.PosDeviceImageSize = SafeConvert.ToInt32(biIconSize.EditValue);

            // regular
            devAreaPreview.PosDeviceOkColor = devAreaPreview.GetColorWithOpacity(cpeOkColor.Color, SafeConvert.ToInt32(speOkOpacity.EditValue));
            devAreaPreview.PosDeviceWarningColor = devAreaPreview.GetColorWithOpacity(cpeWarningColor.Color, SafeConvert.ToInt32(speWarningOpacity.EditValue));
            devAreaPreview.PosDeviceErrorColor = devAreaPreview.GetColorWithOpacity(cpeErrorColor.Color, SafeConvert.ToInt32(speErrorOpacity.EditValue));
            devAreaPreview.PosDeviceDisabledColor = devAreaPreview.GetColorWithOpacity(cpeDisabledColor.Color, SafeConvert.ToInt32(speDisabledOpacity.EditValue));

            // Redraws the grid, for example after riText_EditValueChanged changed DeviceText
            // directly on a row.
            grdDeviceTypes.RefreshDataSource();
            // update device type order
            var items = new List<PosDeviceItemType>();
            // Only enabled rows reach the preview, each as one device type built from its row
            // values.
            foreach (var selectedItem in DeviceTypes.Where(i => i.Selected))
            {
                var itemType = new PosDeviceItemType
                {
                    Order = selectedItem.OrderNum,
                    DeviceType = SafeConvert.ToInt32(selectedItem.Item.Value),
                    ShowText = selectedItem.ShowText,
                    DeviceText = string.IsNullOrEmpty(selectedItem.DeviceText) ? selectedItem.Description : selectedItem.DeviceText,
                };
                // An icon is set only when the row names a bitmap, the record exists and its image
                // field holds an Image; the image is copied before use.
                if (selectedItem.CustomBitmapID != null)
                {
                    var image = KeyboardConfig.Bitmaps.GetRecordByID(selectedItem.CustomBitmapID.Value);
                    if (image != null)
                    {
                        var bitmap = image["image"] as Image;
                        if (bitmap != null)
                        {
                            itemType.Icon = new Bitmap(bitmap);
                        }
                    }
                }
                // Every previewed type gets one sample device in Ready status, named from the
                // row's raw DeviceText, which may be null.
                itemType.Devices = new List<PosDeviceItem>{ new PosDeviceItem(itemType) { DeviceName = selectedItem.DeviceText, Status = DeviceAreaItemStatus.Ready} };
                items.Add(itemType);
            }
            // Sorting by Order sets the preview's left-to-right or top-to-bottom sequence,
            // whatever the grid order is.
            devAreaPreview.DeviceTypes = items.OrderBy(i => i.Order).ToList();

            devAreaPreview.RefreshDeviceControls();
        }

        private void SwapRows(bool upDirection)
        {
            var selectedItem = GetSelectedItem();
            if (selectedItem == null)
            {
                return;
            }
            // The neighbour is found by display position, not by OrderNum. ElementAtOrDefault
            // returns null when the index is -1 or past the end, which stops a move beyond either
            // end.
            int index = DeviceTypes.ToList().IndexOf(selectedItem) + (upDirection ? -1 : 1);
            DeviceTypeItem otherItem = DeviceTypes.ElementAtOrDefault(index);
            // Refusing a neighbour from the other group keeps selected and unselected rows from
            // crossing. For example, the last selected row cannot move down into the first
            // unselected row.
            if (otherItem == null || selectedItem.Selected != otherItem.Selected)
            {
                return;
            }

            // swap
            int help = selectedItem.OrderNum;
            // Swaps OrderNum values, not list positions. With selected rows at OrderNum 0, 1 and
            // 2, moving row 1 up gives it 0 and gives the old row 0 the value 1; the re-sort then
            // swaps them.
            selectedItem.OrderNum = otherItem.OrderNum;
            otherItem.OrderNum = help;

            grdDeviceTypes.DataSource = DeviceTypes.OrderByDescending(i => i.Selected).ThenBy(i => i.OrderNum).ToList();
            grdDeviceTypes.RefreshDataSource();

            // After the re-sort the moved row sits at the neighbour's old position, so focus
            // follows it and repeated clicks keep moving the same row.
            vwDeviceTypes.FocusedRowHandle = index;

            UpdatePreviewControl();
        }
    }
}
