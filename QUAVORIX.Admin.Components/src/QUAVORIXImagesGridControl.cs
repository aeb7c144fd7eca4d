/*
 * Grid that shows small, medium and default images for the records selected in a DbController,
 * read from a separate images table by foreign key and image number. OnCreateControl subscribes to
 * the controller's events, builds the file dialog, tooltip and picture editor, then calls Setup.
 * Setup queries the images per record, attaches that table to the record and binds a one-row
 * DataTable of byte[] columns. Loading or deleting an image edits the focused cell, after which
 * UpdateRecord copies the cells into each record's attached images table. Hovering a cell shows
 * the image scaled to at most 300 pixels.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using static QUAVORIX.Translation.Trl;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using static QUAVORIX.Translation.Trl;

namespace QUAVORIX.Admin.Components
{
    public class QUAVORIXImagesGridControl : QUAVORIXGridControl
    {
        private DevExpress.XtraEditors.XtraOpenFileDialog _openFileDialog;
        private string _dbImagesTableName = "";
        private RepositoryItemPictureEdit _repPicture;
        private string _foreignKeyImageField;
        private DbController _dbController;
        /// <summary>
        /// Copied into the picture editor's NullText only when the editor is built in
        /// OnCreateControl, so later changes do not reach an existing editor.
        /// </summary>
        private string _nullDescription = T("No image data");

        public QUAVORIXImagesGridControl()
            : base()
        {
            // With both names empty, Setup returns early until real names are assigned.
            ForeignKeyImageField = "";
            DbImagesTableName = "";
        }

        [Category("QUAVORIX Admin")]
        [Description("The table where the images are stored in the database.")]
        [DefaultValue("")]
        public string DbImagesTableName
        {
            // Stored upper-cased, e.g. "img_tab" becomes "IMG_TAB". Assigning null is ignored and
            // keeps the previous value.
            get { return _dbImagesTableName ?? ""; }
            set
            {
                if (value != null)
                {
                    _dbImagesTableName = value.ToUpper();
                }
            }
        }

        [Category("QUAVORIX Admin")]
        [Description("The name of the foreign key field that joins the image grid table to the master table.")]
        [DefaultValue("")]
        public string ForeignKeyImageField
        {
            get { return _foreignKeyImageField; }
            set
            {
                if (value != null)
                {
                    _foreignKeyImageField = value.ToUpper();
                }
            }
        }

        [Category("QUAVORIX Admin")]
        [Description("The DbController object that owns the grid control.")]
        public DbController DbController
        {
            get { return _dbController; }
            set { _dbController = value; }
        }

        /// <summary>
        /// Casts the base view to GridView; a view of another type makes the getter throw
        /// InvalidCastException.
        /// </summary>
        public new GridView MainView
        {
            get { return (GridView)base.MainView; }
            set { base.MainView = value; }
        }

        [Category("QUAVORIX Admin")]
        [Description("Default description for no image")]
        [DefaultValue("")]
        public string NullDescription
        {
            get { return _nullDescription; }
            set
            {
                // Null or empty assignments are ignored, keeping the translated default.
                if (!string.IsNullOrEmpty(value))
                {
                    _nullDescription = value;
                }
            }
        }

        /// <summary>
        /// Only Big is listed at first, and ActivateGridView hides every type missing here, so
        /// Small and Medium start hidden.
        /// </summary>
        private Dictionary<ImageType, bool> _showColumnImage = new Dictionary<ImageType, bool>
        {
            {ImageType.Big, true }
        };

        /// <summary>
        /// Maps each ImageType to its column name and translated caption. The key's integer value
        /// is what gets matched against, and written to, IMAGE_NUMBER in the images table.
        /// </summary>
        static Dictionary<ImageType, Tuple<string, string>> ColumnInfo = new Dictionary<ImageType, Tuple<string, string>>
        {
            {ImageType.Small, Tuple.Create("SMALLIMAGE", T("Small Image")) },
            {ImageType.Medium, Tuple.Create("MEDIMAGE", T("Medium Image"))},
            {ImageType.Big, Tuple.Create("BIGIMAGE", T("Default Image")) },
        };

        public void SetImageTypeColumnToGrid(ImageType imageType, bool isVisible)
        {
            // Adds or overwrites the entry. The change shows only the next time ActivateGridView
            // runs, through Setup.
            if (_showColumnImage.TryGetValue(imageType, out bool visibility))
                _showColumnImage[imageType] = isVisible;
            else
            {
                _showColumnImage.Add(imageType, isVisible);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The one row fills the control, leaving 20 pixels for the header once the control is
            // taller than 40. For example, a height of 120 gives rows of 100 and a height of 30
            // gives rows of 30.
            MainView.RowHeight = this.Height > 40 ? this.Height - 20 : this.Height;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Controller events are hooked only if DbController is assigned before the control is
            // created.
            if (DbController != null)
            {
                DbController.SaveExtraRecordData += DbController_SaveExtraRecordData;
                DbController.ClearExtraControls += DbController_ClearExtraControls;
                DbController.AssignUnboundedControls += DbController_AssignUnboundedControls;
            }

            _openFileDialog = new XtraOpenFileDialog
            {
                Filter = "Image files|*.bmp;*.tif;*.jpg;*.gif;*.png",
                Title = "Choose a bitmap file",
            };

            // A new tooltip controller replaces whatever the grid had, so hovering is routed to
            // ttcImagesController_GetActiveObjectInfo.
            MainView.GridControl.ToolTipController = new ToolTipController();
            MainView.GridControl.ToolTipController.GetActiveObjectInfo += ttcImagesController_GetActiveObjectInfo;
            MainView.RowHeight = this.Height > 40 ? this.Height - 20 : this.Height;

            _repPicture = new RepositoryItemPictureEdit
            {
                NullText = NullDescription
            };
            _repPicture.Click += repPicture_Click;
            _repPicture.SizeMode = PictureSizeMode.Squeeze;

            // First load; Setup also runs each time the controller raises AssignUnboundedControls.
            Setup();
        }

        private void DbController_ClearExtraControls()
        {
            // Binds a table with no columns, so the image columns vanish until Setup binds again.
            DataSource = new DataTable();
        }

        private void DbController_AssignUnboundedControls(DbDataTable table)
        {
            Setup();
        }

        private void Setup()
        {
            if (string.IsNullOrEmpty(DbImagesTableName) || string.IsNullOrEmpty(ForeignKeyImageField))
            {
                return;
            }

            // One query and one table are built per selected record. DataSource is reassigned on
            // each pass, so with several records selected the grid ends up showing the last one's
            // images.
            for (int i = 0; i < DbController.SelectedRecords.RecordCount; i++)
            {
                DataTable newTable = new DataTable();
                foreach (KeyValuePair<ImageType, Tuple<string, string>> columnInfo in ColumnInfo)
                {
                    // Every ImageType gets a byte[] column, whatever its visibility, so hidden
                    // types still carry data through UpdateRecord.
                    newTable.Columns.Add(columnInfo.Value.Item1, typeof(byte[]));
                }

                DbDataRecord record = DbController.SelectedRecords.GetRecord(i);
                string sql = string.Format("SELECT * FROM {0} WHERE {1} = {2} ORDER BY {3}",
                    DbImagesTableName,
                    ForeignKeyImageField,
                    record.ID,
                    ForeignKeyImageField);
                var imageTable = Globals.SelectTable(DbImagesTableName, sql);
                // The fetched table is attached to the record under DbImagesTableName.
                // UpdateRecord and DbController_SaveExtraRecordData look it up there later.
                record.AddOrReplaceTable(imageTable);

                // does not exist yet an image for this record
                if (imageTable.RecordCount == 0)
                {
                    // A blank row is still added, so there is a picture cell to click for loading
                    // the first image.
                    var row = newTable.NewRow();
                    newTable.Rows.Add(row);
                }
                else
                {
                    var row = newTable.NewRow();
                    for (int j = 0; j < imageTable.RecordCount; j++)
                    {
                        DbDataRecord imageRecord = imageTable.GetRecord(j);
                        // Image rows with no bitmap are removed from the attached table instead of
                        // being shown.
                        if (imageRecord["BITMAP_FILE"] == DBNull.Value)
                        {
                            imageTable.DeleteRecord(imageRecord);
                            continue;
                        }

                        foreach (KeyValuePair<ImageType, Tuple<string, string>> columnInfo in ColumnInfo)
                        {
                            // All image rows fill the same grid row: each goes to the column whose
                            // ImageType value equals its IMAGE_NUMBER. When two rows share a
                            // number the later one wins, and numbers matching no ImageType are
                            // dropped.
                            if (imageRecord["IMAGE_NUMBER"] != null && SafeConvert.ToInt32(imageRecord["IMAGE_NUMBER"]) == (int)columnInfo.Key)
                            {
                                row[columnInfo.Value.Item1] = imageRecord["BITMAP_FILE"];
                            }
                        }
                    }
                    newTable.Rows.Add(row);
                }
                DataSource = newTable;

                foreach (KeyValuePair<ImageType, Tuple<string, string>> columnInfo in ColumnInfo)
                {
                    // Column captions come from the translated texts in ColumnInfo rather than the
                    // raw field names.
                    MainView.Columns[ColumnInfo[columnInfo.Key].Item1].Caption = ColumnInfo[columnInfo.Key].Item2;
                }
                MainView.BestFitColumns();

                // Attaches the picture editor and applies widths, visibility and appearance to the
                // freshly bound columns.
                ActivateGridView(MainView);
            }
        }

        private void DbController_SaveExtraRecordData(DbDataRecord record)
        {
            // save images table
            DbDataTable imageTable = record.GetTable(DbImagesTableName);
            // Makes sure the record carries an images table, even an empty one, when the
            // controller saves it.
            if (imageTable == null)
            {
                imageTable = new DbDataTable(_dbImagesTableName);
                record.AddOrReplaceTable(imageTable);
            }
        }

        private void repPicture_Click(object sender, EventArgs e)
        {
            if (sender is PictureEdit)
            {
                // A fresh menu is built on each click. The previous one is disposed before the new
                // one is attached, so the editor holds only one menu at a time.
                ContextMenu menu = new ContextMenu();

                MenuItem insertImage = new MenuItem(T("Load Image"), LoadImageRow);
                MenuItem deleteImage = new MenuItem(T("Delete Image"), DeleteImageRow);

                menu.MenuItems.Add(insertImage);
                menu.MenuItems.Add(deleteImage);

                (sender as PictureEdit).ContextMenu?.Dispose();
                (sender as PictureEdit).ContextMenu = menu;
                // The cursor's screen position is converted to grid coordinates so the menu opens
                // where the user clicked.
                menu.Show(MainView.GridControl, MainView.GridControl.PointToClient(Cursor.Position));
            }
        }

        private void DeleteImageRow(object sender, EventArgs e)
        {
            if (MainView != null)
            {
                DataRow dataRowCurrent;
                if (MainView.DataRowCount > 0)
                    dataRowCurrent = MainView.GetDataRow(MainView.FocusedRowHandle);
                else return;

                if (dataRowCurrent == null) return;

                // An empty array, not DBNull, marks the image for removal. UpdateRecord deletes an
                // existing row for a zero-length cell but skips DBNull cells entirely.
                dataRowCurrent[MainView.FocusedColumn.FieldName] = new byte[0];

                // Commits the edit so that GetRow in UpdateRecord sees the new cell value.
                MainView.UpdateCurrentRow();

                // Every selected record is updated from the same grid rows.
                for (int i = 0; i < _dbController.SelectedRecords.RecordCount; i++)
                {
                    UpdateRecord(_dbController.SelectedRecords.GetRecord(i));
                }
            }
        }

        private void ImageResize(byte[] bitmap, out Image newImage)
        {
            float minSize = 300;
            using (MemoryStream ms = new MemoryStream(bitmap))
            {
                newImage = Image.FromStream(ms);
                if (newImage.Width <= minSize && newImage.Height <= minSize) return;
                // Scales the longer side to 300 and keeps the aspect ratio. For example, 1200×600
                // gives a ratio of 0.25 and a 300×150 bitmap, while images within 300×300 come
                // back unscaled.
                float ratio = minSize / Math.Max(newImage.Width, newImage.Height);
                Image original = newImage;
                newImage = new Bitmap(original, (int)(original.Width * ratio), (int)(original.Height * ratio));
                // The decoded original is disposed once copied. The caller owns the returned
                // image.
                original.Dispose();
            }
        }

        private void LoadImageRow(object sender, EventArgs e)
        {
            DataRow dataRowCurrent;
            if (MainView.DataRowCount > 0)
                dataRowCurrent = MainView.GetDataRow(MainView.FocusedRowHandle);
            else return;
            if (dataRowCurrent == null) return;

            // A cancelled dialog returns null and leaves the row unchanged.
            byte[] bitmapBytes = LoadImage();
            if (bitmapBytes == null)
            {
                return;
            }

            // The bytes go into the cell of whichever column has focus.
            dataRowCurrent[MainView.FocusedColumn.FieldName] = bitmapBytes;

            MainView.UpdateCurrentRow();

            for (int i = 0; i < _dbController.SelectedRecords.RecordCount; i++)
            {
                UpdateRecord(_dbController.SelectedRecords.GetRecord(i));
            }
        }

        private void UpdateRecord(DbDataRecord record)
        {
            // Creates and attaches an empty images table if the record has none yet, so edits have
            // somewhere to go.
            var table = record.GetTable(DbImagesTableName);
            if (table == null)
            {
                table = new DbDataTable(_dbImagesTableName);
                record.AddOrReplaceTable(table);
            }
            // save image record
            if (record.FieldPresent("id"))
            {
                for (int i = 0; i < MainView.RowCount; i++)
                {
                    DataRowView dataRowView = (DataRowView)MainView.GetRow(i);
                    if (dataRowView != null)
                    {
                        int id = SafeConvert.ToInt32(record.ID);
                        // send image
                        foreach (KeyValuePair<ImageType, Tuple<string, string>> columnInfo in ColumnInfo)
                        {
                            // Cells still DBNull, never loaded or cleared, are skipped and leave
                            // the database rows alone.
                            if (!(dataRowView[columnInfo.Value.Item1] is DBNull))
                            {
                                byte[] storedBitmapBytes = dataRowView[columnInfo.Value.Item1] as byte[];
                                var keyValues = new KeyValuePair<string, object>[] {
                                    new KeyValuePair<string, object>(ForeignKeyImageField, id),
                                    new KeyValuePair<string, object>("IMAGE_NUMBER", (int)columnInfo.Key)
                                };
                                // Existing rows are matched by foreign key plus IMAGE_NUMBER, so
                                // each record and image type map to a single row.
                                var imageRecord = table.GetRecordByKeys(keyValues);
                                if (imageRecord != null)
                                {
                                    // A zero-length array deletes the row; any other value
                                    // overwrites its bitmap.
                                    if ((storedBitmapBytes?.Length).Equals(0))
                                        table.DeleteRecord(imageRecord);
                                    else
                                        imageRecord["bitmap_file"] = storedBitmapBytes;
                                }
                                else //insert new image record
                                {
                                    if (storedBitmapBytes != null && storedBitmapBytes.Length != 0)
                                    {
                                        // New rows start with ID 0. They store the image number
                                        // and a CRC of the bytes beside the bitmap.
                                        imageRecord = new DbDataRecord(DbImagesTableName)
                                        {
                                            ID = 0,
                                            [ForeignKeyImageField] = id,
                                            ["bitmap_file"] = storedBitmapBytes,
                                            ["file_crc"] = CalculateImageCrc(storedBitmapBytes),
                                            ["image_number"] = (int)columnInfo.Key
                                        };
                                        table.AddRecord(imageRecord);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void ttcImagesController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Requests from controls other than this grid get no tooltip.
            if (!e.SelectedControl.Equals(MainView.GridControl))
                return;
            GridHitInfo hitInfo = MainView.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo.InRowCell)
            {
                // Hits with row handle -1 or no column get no tooltip.
                if (hitInfo.RowHandle != -1 && hitInfo.Column != null)
                {
                    object value = MainView.GetRowCellValue(hitInfo.RowHandle, hitInfo.Column);
                    // Image.FromStream throws ArgumentException on bytes it cannot decode, such as
                    // the empty array a delete leaves. That exception is swallowed, so no tooltip
                    // appears for such a cell.
                    try
                    {
                        if (value != null)
                        {
                            byte[] storedBitmapBytes = value as byte[];
                            if (storedBitmapBytes != null)
                            {
                                ImageResize(storedBitmapBytes, out Image row);
                                SuperToolTip superTip = new SuperToolTip();
                                ToolTipControlInfo info = new ToolTipControlInfo(MainView, "Test");
                                ToolTipItem item = new ToolTipItem() { Image = row };
                                superTip.Items.Add(item);
                                info.SuperTip = superTip;
                                e.Info = info;
                            }
                        }
                    }
                    catch (ArgumentException)
                    {
                        // ignore paint errors
                    }
                }
            }
        }

        private void ActivateGridView(GridView view)
        {
            foreach (KeyValuePair<ImageType, Tuple<string, string>> columnInfo in ColumnInfo)
            {
                // Only columns present in the bound table are configured, so a table without image
                // columns causes no errors here.
                if (view.Columns[columnInfo.Value.Item1] != null)
                {
                    view.Columns[columnInfo.Value.Item1].ColumnEdit = _repPicture;
                    view.Columns[columnInfo.Value.Item1].Width = 150;
                    view.Columns[columnInfo.Value.Item1].OptionsColumn.FixedWidth = true;
                    view.Columns[columnInfo.Value.Item1].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

                    // Types never registered through SetImageTypeColumnToGrid are hidden.
                    if(_showColumnImage.TryGetValue(columnInfo.Key, out bool visibility))
                    {
                        view.Columns[columnInfo.Value.Item1].Visible = visibility;
                    }
                    else
                    {
                        view.Columns[columnInfo.Value.Item1].Visible = false;
                    }
                }
            }
            // View properties
            view.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            // No new-row line, navigator or indicator is shown. Selection and focus colours are
            // made transparent, so nothing is drawn over the pictures.
            view.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
            view.GridControl.UseEmbeddedNavigator = false;
            view.OptionsView.ShowIndicator = false;

            view.Appearance.SelectedRow.Options.UseBackColor = false;
            view.Appearance.HideSelectionRow.Options.UseBackColor = true;
            view.OptionsSelection.EnableAppearanceFocusedCell = false;

            view.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Transparent;
            view.Appearance.SelectedRow.BackColor = System.Drawing.Color.Transparent;
            view.Appearance.FocusedRow.BackColor = Color.Transparent;
            view.Appearance.FocusedCell.BackColor = Color.Transparent;
        }

        private byte[] LoadImage()
        {
            // Clearing FileName stops the previous choice from being offered again.
            _openFileDialog.FileName = null;
            if (_openFileDialog.ShowDialog() == DialogResult.OK)
            {
                //carica l'immagine un array di bit in locale
                FileStream fs = new FileStream(_openFileDialog.FileName, FileMode.Open, FileAccess.Read);
                // Reads the whole file into memory. Cancelling returns null.
                byte[] bitmapBytes = new byte[fs.Length];
                fs.Read(bitmapBytes, 0, bitmapBytes.Length);
                fs.Close();
                return bitmapBytes;
            }
            return null;
        }

        private static long CalculateImageCrc(byte[] bitmapBytes)
        {
            Crc32 checksum = new Crc32();
            checksum.Update(bitmapBytes);
            // Keeps the CRC-32 below 999999999, nine decimal digits. For example, a checksum of
            // 1000000005 is stored as 6.
            return checksum.Value % 999999999;
        }
    }
}
