/*
 * Edits dietary custom-attribute categories and their attributes in a grid, where each attribute
 * can carry up to three images stored as rows of custom_attr_images. When the controller loads a
 * category, LoadImageRecordData sets up the image columns, fetches that category's images,
 * attaches them to the record and copies each bitmap into the matching grid column. The user loads
 * or clears images through a click menu on a picture cell, and a tooltip previews the hovered
 * image. On save, the image columns are turned back into inserts, updates or deletes on the
 * attached image table. IsImageModified and the undo handler read the same attached table and grid
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using QUAVORIX.Admin.Components;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary> 
    /// Dietary info form.
    /// </summary>
    public partial class DietaryInfoForm : FormBase
    {
        /// <summary>
        /// Per-category settings: the attribute type stamped on rows saved with a negative ID, and
        /// whether the three image columns are shown.
        /// </summary>
        private class DietaryProperties
        {
            internal DbCustomAttribute.CustomAttributeTypes CustomAttributeType;
            internal bool ShowImagesInGrid;

            internal DietaryProperties(DbCustomAttribute.CustomAttributeTypes customAttributeType, bool showImagesInGrid)
            {
                CustomAttributeType = customAttributeType;
                ShowImagesInGrid = showImagesInGrid;
            }
        }

        #region Variables

        /// <summary>
        /// Table and column names used both to build the image query and to form lookup keys into
        /// the image table.
        /// </summary>
        private readonly string customAttributesImageTable = "custom_attr_images";
        private readonly string customAttributesTable = "custom_attributes";
        private readonly string customAttributeIdField = "custom_attribute_id";
        private readonly string customAttributeCategoryId = "category_id";

        /// <summary>
        /// Keyed by the four dietary category ids from system parameters. The collection
        /// initializer calls Add, so two equal ids make constructing the form throw;
        /// ActivateGridView and the save handler also throw for a category id not in this map.
        /// </summary>
        private Dictionary<int, DietaryProperties> dietaryPropertiesByCategory = new Dictionary<int, DietaryProperties>
        {
            { Admin.SystemParameters.DietaryAllergensId, new DietaryProperties(DbCustomAttribute.CustomAttributeTypes.IMAGE, true) },
            { Admin.SystemParameters.DietaryPropertiesId, new DietaryProperties(DbCustomAttribute.CustomAttributeTypes.IMAGE, true) },
            { Admin.SystemParameters.DietaryNutrValuesId, new DietaryProperties(DbCustomAttribute.CustomAttributeTypes.TEXT, false)},
            { Admin.SystemParameters.DietaryOtherInformationId, new DietaryProperties(DbCustomAttribute.CustomAttributeTypes.URL, false)}
        };

        #endregion

        #region Public Functions

        /// <summary>
        /// Checks if the system parameters for dietary form are set and they are not equal.
        /// </summary>
        /// <returns></returns>
        public static bool DietaryParametersValid()
        {
            // Repeats the same four Adds as the form's dictionary: Dictionary.Add throws
            // ArgumentException on a duplicate key, so equal parameter ids land in the catch and
            // return false.
            try
            {
                Dictionary<int, int> dietaryParameters = new Dictionary<int, int>();
                dietaryParameters.Add(Admin.SystemParameters.DietaryAllergensId, 0);
                dietaryParameters.Add(Admin.SystemParameters.DietaryPropertiesId, 0);
                dietaryParameters.Add(Admin.SystemParameters.DietaryNutrValuesId, 0);
                dietaryParameters.Add(Admin.SystemParameters.DietaryOtherInformationId, 0);
            }
            catch
            {
                Trace.Trc("The dietary form is not visualized because more dietaries ID in system parameters are equal!!!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true if the id param is a dietary category id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool IsDietaryCategory(int id)
        {
            // True only when id matches one of the four dietary category parameters.
            return id == Admin.SystemParameters.DietaryAllergensId
                || id == Admin.SystemParameters.DietaryNutrValuesId
                || id == Admin.SystemParameters.DietaryOtherInformationId
                || id == Admin.SystemParameters.DietaryPropertiesId;
        }

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public DietaryInfoForm()
        {
            // Handlers are attached after InitializeComponent because dbController, repPicture and
            // ttcImagesController are created there.
            InitializeComponent();

            this.dbController.UndoExtraControls += new SimpleEvent(DbController_UndoExtraControls);
            this.dbController.LoadExtraRecordData += new RecordHandlingEvent(dbController_LoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new RecordHandlingEvent(dbController_SaveExtraRecordData);

            repPicture.Click += new EventHandler(repPicture_Click);
            ttcImagesController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(ttcImagesController_GetActiveObjectInfo);
        }

        #endregion
        #region DbController Event Handling Functions

        private void dbController_LoadExtraRecordData(DbData.DbDataRecord record)
        {
            LoadImageRecordData(record);
        }

        /// <summary>
        /// Runs once per loaded category record; the ID is the category id, and it picks both the
        /// column layout and which images are fetched.
        /// </summary>
        private void LoadImageRecordData(DbData.DbDataRecord record)
        {
            ActivateGridView(record.ID);

            // The image table is attached to the record even when it has no id field, so the save
            // handler and IsImageModified can later find it by name.
            DbData.DbDataTable imageTable = GetCustomAttributeImageTable(record.ID);
            record.AddOrReplaceTable(imageTable);

            if (record.FieldPresent("id"))
            {
                DbData.DbDataTable customAttributes = record.GetTable(customAttributesTable);
                // Copies stored bitmaps into the SMALLIMAGE/MEDIMAGE/BIGIMAGE columns of the
                // attribute rows, which is what the grid shows.
                UpdateImageRecordValues(imageTable, customAttributes);

                record.AddOrReplaceTable(customAttributes);
            }
        }

        private DbData.DbDataTable GetCustomAttributeImageTable(int recordId)
        {
            // Selects all image rows for attributes of one category; for recordId 5 the query ends
            // with "WHERE ca.category_id = 5".
            string customAttributeImageQuery = "SELECT ci.* FROM " + customAttributesImageTable + " ci " +
                "INNER JOIN " + customAttributesTable + " ca ON ca.id = ci." + customAttributeIdField + " " +
                string.Format("WHERE ca.{0} = {1} ", customAttributeCategoryId, recordId);

            return Globals.SelectTable(customAttributesImageTable, customAttributeImageQuery);
        }

        /// <summary>
        /// For each attribute row and each of the three image types, finds the image by
        /// (custom_attribute_id, IMAGE_NUMBER = (int)ImageType) and copies BITMAP_FILE into the
        /// column ColumnInfo maps to that type. If no image matches, the column keeps its current
        /// value.
        /// </summary>
        private void UpdateImageRecordValues(DbData.DbDataTable images, DbData.DbDataTable tableToUpdate)
        {
            for (int i = 0; i < tableToUpdate.RecordCount; i++)
            {
                DbData.DbDataRecord record = tableToUpdate.GetRecord(i);
                if (record != null)
                {
                    foreach (KeyValuePair<ImageType, string> pair in ColumnInfo)
                    {
                        int recordId = SafeConvert.ToInt32(record["ID"]);

                        KeyValuePair<string, object>[] keys = new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(this.customAttributeIdField, recordId), new KeyValuePair<string, object>("IMAGE_NUMBER", (int)pair.Key) };
                        DbData.DbDataRecord imageRecord = images.GetRecordByKeys(keys);
                        if (imageRecord != null)
                        {
                            record[pair.Value] = imageRecord["BITMAP_FILE"];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undo re-reads images from the database for each selected record and writes them into the
        /// grid's data source, replacing any image edits made in the cells.
        /// </summary>
        private void DbController_UndoExtraControls()
        {
            for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                DbData.DbDataRecord record = dbController.SelectedRecords.GetRecord(i);
                if (record != null)
                {
                    UpdateImageRecordValues(GetCustomAttributeImageTable(record.ID), grdDietary.DataSource);
                }
            }
        }

        /// <summary>
        ///  Handles save extra record data.
        /// </summary>
        /// <param name="record"></param>
        private void dbController_SaveExtraRecordData(DbData.DbDataRecord record)
        {
            // Creates an empty image table if load did not attach one, so the reconciliation below
            // always has a target.
            DbData.DbDataTable imageTable = record.GetTable(customAttributesImageTable);
            if (imageTable == null)
            {
                imageTable = new DbData.DbDataTable(customAttributesImageTable);
                record.AddOrReplaceTable(imageTable);
            }

            DbData.DbDataTable customAttributes = record.GetTable(customAttributesTable);
            if (record.FieldPresent("id"))
            {
                for (int rowIndex = 0; rowIndex < vwDietary.RowCount; rowIndex++)
                {
                    DataRowView drvCustomAttribute = (DataRowView)vwDietary.GetRow(rowIndex);
                    if (drvCustomAttribute != null)
                    {
                        int customAttributeId = SafeConvert.ToInt32(drvCustomAttribute["ID"]);
                        DbData.DbDataRecord customAttributeRecord = customAttributes.GetRecordByID(customAttributeId);
                        // A row with a negative ID gets attribute_type from its category's entry,
                        // which ties the attribute to TEXT, IMAGE or URL by category.
                        if (customAttributeId < 0)
                        {
                            customAttributeRecord["attribute_type"] = (int)this.dietaryPropertiesByCategory[SafeConvert.ToInt32(record["id"])].CustomAttributeType;
                        }

                        foreach (KeyValuePair<ImageType, string> pair in ColumnInfo)
                        {
                            // DBNull columns are skipped, so an image is left untouched unless the
                            // cell holds a byte array.
                            if (customAttributeRecord[pair.Value] != DBNull.Value)
                            {
                                byte[] bitmapBytes = (byte[])customAttributeRecord[pair.Value];
                                KeyValuePair<string, object>[] keys = new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(this.customAttributeIdField, customAttributeId), new KeyValuePair<string, object>("IMAGE_NUMBER", (int)pair.Key) };
                                DbData.DbDataRecord imageRecord = imageTable.GetRecordByKeys(keys);
                                if (imageRecord != null)
                                {
                                    // An empty array is the marker DeleteImageRow writes: with an
                                    // existing image it deletes that record; with no existing
                                    // image nothing is added.
                                    if (bitmapBytes.Length == 0)
                                    {
                                        imageTable.DeleteRecord(imageRecord.ID);
                                    }
                                    else
                                    {
                                        imageRecord["bitmap_file"] = bitmapBytes;
                                        imageRecord["file_crc"] = CalculateImageCrc(bitmapBytes);
                                    }
                                }
                                else if (bitmapBytes.Length != 0)
                                {
                                    // A missing image with non-empty bytes becomes a new record
                                    // with ID 0, its attribute id, bytes, checksum and
                                    // IMAGE_NUMBER (int)ImageType.
                                    imageRecord = new DbData.DbDataRecord(this.customAttributesImageTable);
                                    imageRecord.ID = 0;
                                    imageRecord[this.customAttributeIdField] = customAttributeId;
                                    imageRecord["bitmap_file"] = bitmapBytes;
                                    imageRecord["file_crc"] = CalculateImageCrc(bitmapBytes);
                                    imageRecord["image_number"] = (int)pair.Key;
                                    imageTable.AddRecord(imageRecord);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Grid functions

        /// <summary>
        /// Builds a new context menu on each click and shows it at the cursor, converted into grid
        /// coordinates; the chosen item acts on the focused row and column.
        /// </summary>
        private void repPicture_Click(object sender, EventArgs e)
        {
            if (sender is DevExpress.XtraEditors.PictureEdit pe)
            {
                ContextMenu contMenu = new ContextMenu();
                MenuItem loadImageRow = new MenuItem(Trl.T("Load Image"), new EventHandler(LoadImageRow));
                MenuItem deleteImageRow = new MenuItem(Trl.T("Delete Image"), new EventHandler(DeleteImageRow));

                contMenu.MenuItems.Add(loadImageRow);
                contMenu.MenuItems.Add(deleteImageRow);
                pe.ContextMenu = contMenu;

                contMenu.Show(this.vwDietary.GridControl, vwDietary.GridControl.PointToClient(Cursor.Position));
            }
        }

        private void DeleteImageRow(object sender, EventArgs e)
        {
            if (vwDietary != null)
            {
                DataRow dr;
                if (vwDietary.DataRowCount > 0)
                    dr = vwDietary.GetDataRow(vwDietary.FocusedRowHandle);
                else
                    return;

                if (dr == null)
                    return;

                // Stores an empty byte array rather than DBNull so the save handler sees a value
                // and deletes the stored image.
                dr[vwDietary.FocusedColumn.FieldName] = new byte[] { };
                vwDietary.UpdateCurrentRow();
            }
        }

        /// <summary>
        /// Always decodes the bytes and returns a Bitmap copy, which no longer needs the
        /// MemoryStream that Image.FromStream needs kept open. Images larger than 300 px on either
        /// side are scaled by one ratio: 600x400 gives 0.5 and 300x200; 1000x250 gives 0.3 and
        /// 300x75. Invalid bytes make Image.FromStream throw ArgumentException.
        /// </summary>
        private bool IsImageResizeNeeded(byte[] bitmap, out Image newImage)
        {
            float maxImageSizeForResized = 300f;

            using (MemoryStream ms = new MemoryStream(bitmap))
            {
                newImage = Image.FromStream(ms);

                if (newImage.Width <= maxImageSizeForResized && newImage.Height <= maxImageSizeForResized)
                {
                    newImage = new Bitmap(newImage);
                    return false;
                }

                float ratio = maxImageSizeForResized / Math.Max(newImage.Width, newImage.Height);
                newImage = new Bitmap(newImage, (int)(newImage.Width * ratio), (int)(newImage.Height * ratio));
                return true;
            }
        }

        private void LoadImageRow(object sender, EventArgs e)
        {
            DataRow dr;
            if (vwDietary.DataRowCount > 0)
                dr = vwDietary.GetDataRow(vwDietary.FocusedRowHandle);
            else
                return;

            if (dr == null)
                return;

            // A cancelled file dialog returns null and leaves the cell unchanged.
            byte[] bitmap = LoadImage();
            if (bitmap == null)
                return;

            // Only a scaled image is re-encoded as PNG; a small image keeps the file's original
            // bytes, and the decoded copy is not used.
            if (IsImageResizeNeeded(bitmap, out Image newImage))
            {
                using (var stream = new MemoryStream())
                {
                    newImage.Save(stream, ImageFormat.Png);
                    bitmap = stream.ToArray();
                }
            }

            // Writes into whichever image column has focus, then commits the row so the change
            // reaches the data source before save.
            dr[vwDietary.FocusedColumn.FieldName] = bitmap;
            vwDietary.UpdateCurrentRow();
        }

        /// <summary>
        /// Supplies a tooltip only for grid cells holding byte arrays, showing the image scaled
        /// down to at most 300 px.
        /// </summary>
        private void ttcImagesController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (!e.SelectedControl.Equals(this.vwDietary.GridControl))
                return;

            GridHitInfo hitInfo = vwDietary.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo.InRowCell && hitInfo.RowHandle != -1 && hitInfo.Column != null)
            {
                object cellValue = vwDietary.GetRowCellValue(hitInfo.RowHandle, hitInfo.Column);
                // An empty array from a deleted image, or bytes that are not an image, makes
                // Image.FromStream throw ArgumentException; the catch swallows it so no tooltip is
                // shown.
                try
                {
                    if (cellValue != null)
                    {
                        if (cellValue is byte[] bitmapArray)
                        {
                            IsImageResizeNeeded(bitmapArray, out Image newImage);
                            SuperToolTip superTip = new SuperToolTip();
                            ToolTipControlInfo info = new ToolTipControlInfo(vwDietary, "Test");
                            
                            ToolTipItem item = new ToolTipItem();
                            item.Image = newImage;

                            superTip.Items.Add(item);
                            info.SuperTip = superTip;
                            e.Info = info;
                        }
                    }
                }
                catch (ArgumentException) { }
            }
        }

        #endregion

        #region Grid Events

        /// <summary>
        /// Only checks images when nothing else is marked modified, and ORs the result over all
        /// selected records, so one changed image marks the row as modified.
        /// </summary>
        private void DietaryForm_BeforeLeaveRow(ref bool isDataModified)
        {
            if (!isDataModified && dbController.SelectedRecords.RecordCount > 0)
            {
                for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
                {
                    isDataModified = isDataModified || IsImageModified(dbController.SelectedRecords.GetRecord(i));
                }
            }
        }

        #endregion

        #region Active Grid and Columns Functions

        /// <summary>
        /// i starts at 1 and is pre-incremented, so visible image columns get VisibleIndex 2, 3 and
        /// 4 in ColumnInfo's enumeration order. Allergens and properties show them; nutritional
        /// values and other information hide them.
        /// </summary>
        private void ActivateGridView(int recordId)
        {
            int i = 1;
            foreach (KeyValuePair<ImageType, string> pair in ColumnInfo)
            {
                if (vwDietary.Columns[pair.Value] != null)
                {
                    vwDietary.Columns[pair.Value].ColumnEdit = repPicture;
                    vwDietary.Columns[pair.Value].Width = 150;
                    vwDietary.Columns[pair.Value].OptionsColumn.FixedWidth = true;
                    vwDietary.Columns[pair.Value].Visible = dietaryPropertiesByCategory[recordId].ShowImagesInGrid;

                    if (vwDietary.Columns[pair.Value].Visible)
                    {
                        vwDietary.Columns[pair.Value].VisibleIndex = ++i;
                    }
                }
            }
        }

        private byte[] LoadImage()
        {
            // Cleared before each showing; a cancelled dialog returns null.
            openFileDialog.FileName = null;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileStream stream = new FileStream(openFileDialog.FileName, FileMode.Open, FileAccess.Read);
                byte[] bitmap = new byte[stream.Length];
                stream.Read(bitmap, 0, bitmap.Length);

                stream.Close();
                return bitmap;
            }
            return null;
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// The Crc32 value is reduced modulo 999999999 before being stored in file_crc.
        /// </summary>
        private static long CalculateImageCrc(byte[] bitmapBytes)
        {
            Crc32 crc32 = new Crc32();
            crc32.Update(bitmapBytes);
            return crc32.Value % 999999999;
        }

        /// <summary>
        /// Walks the same rows and image columns as the save handler and returns true at the first
        /// image that differs from the attached image table. It returns false when no image table
        /// was attached or the record has no id field.
        /// </summary>
        private bool IsImageModified(DbData.DbDataRecord record)
        {
            DbData.DbDataTable imageTable = record.GetTable(customAttributesImageTable);
            if (imageTable == null)
            {
                return false;
            }

            DbData.DbDataTable customAttributes = record.GetTable(customAttributesTable);
            if (record.FieldPresent("id"))
            {
                for (int rowIndex = 0; rowIndex < vwDietary.RowCount; rowIndex++)
                {
                    DataRowView drvCustomAttribute = (DataRowView)vwDietary.GetRow(rowIndex);
                    if (drvCustomAttribute != null)
                    {
                        int customAttributeId = SafeConvert.ToInt32(drvCustomAttribute["ID"]);
                        DbData.DbDataRecord customAttributeRecord = customAttributes.GetRecordByID(customAttributeId);
                        if (customAttributeRecord != null)
                        {
                            foreach (KeyValuePair<ImageType, string> pair in ColumnInfo)
                            {
                                if (customAttributeRecord[pair.Value] != DBNull.Value)
                                {
                                    byte[] bitmapBytes = (byte[])customAttributeRecord[pair.Value];
                                    KeyValuePair<string, object>[] keys = new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(this.customAttributeIdField, customAttributeId), new KeyValuePair<string, object>("IMAGE_NUMBER", (int)pair.Key) };
                                    DbData.DbDataRecord imageRecord = imageTable.GetRecordByKeys(keys);

                                    if (imageRecord != null)
                                    {
                                        if (imageRecord["bitmap_file"] == bitmapBytes)
                                            continue;
                                        else
                                        {
                                            return true;
                                        }
                                    }
                                    else if (bitmapBytes.Length != 0)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
