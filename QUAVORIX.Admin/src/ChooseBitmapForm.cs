/*
 * Lets a user pick a stored image and, optionally, a positioning mode, then reports the choice to
 * the caller. A public entry point first loads image records from the database into the shared
 * bitmaps table, decoding each record's raw bytes into an image. The private GetBitmap then puts
 * those records into a one-column grid, focuses the row for the current ID and opens the form as a
 * modal dialog. Grid clicks, radio changes and OK all go through RaiseEvent, which updates the
 * public Selected* fields and calls the OnImageSelectionChanged delegate. The load step must run
 * before GetBitmap, which only reads what was loaded.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
    public class ChooseBitmapForm : GenericAdminForm
    {
        /// <summary>
        /// Records from the last load; after decoding, each record holds its image under IMAGE and
        /// no longer holds the raw bytes under BITMAP_FILE.
        /// </summary>
        private DbDataTable bitmaps;
        /// <summary>
        /// Stays false until just before ShowDialog, so RaiseEvent ignores control events fired
        /// while GetBitmap sets up the radio group and the grid.
        /// </summary>
        private bool showing;

        private System.ComponentModel.IContainer components = null;
        private QUAVORIXGridControl grdImages;
        private DevExpress.XtraGrid.Views.Grid.GridView vwImages;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.RadioGroup rgImagePositioning;

        #region Properties
        /// <summary>
        /// Set to -1 when no row is focused or the "No bitmap" row is chosen.
        /// </summary>
        public int SelectedImageID = -1;
        #endregion

        #region Constructor
        public ChooseBitmapForm()
        {
            InitializeComponent();
        }
        #endregion


        /// <summary>
        /// The numeric values match the item values of rgImagePositioning, so its EditValue can be
        /// cast straight to this enum.
        /// </summary>
        public enum ChooseImagePosition
        {
            Center = 1,
            TopLeft = 2,
            TopRight = 3,
            BottomLeft = 4,
            BottomRight = 5,
            FitToWindow = 6,
            Tile = 7
        }

        public delegate void ImageSelectionChangedEvent(int imageID, Image image, ChooseImagePosition position);
        /// <summary>
        /// A public delegate field, not an event: assigning it replaces any earlier handler.
        /// </summary>
        public ImageSelectionChangedEvent OnImageSelectionChanged;

        public Image SelectedImage;
        public ChooseImagePosition SelectedImagePosition = ChooseImagePosition.FitToWindow;

        #region LoadLayerElements
        /// <summary>
        /// Builds the WHERE clause from the two flags: both true loads every row, one true filters
        /// on that flag, and both false loads only rows where both flags are 0.
        /// </summary>
        private void LoadBitmaps(bool includeLayerImages, bool includeButtonImages)
        {
            string str = "SELECT * FROM bitmaps WHERE ";
            if (includeLayerImages && includeButtonImages)
            {
                str += "1=1";
            }
            else if (includeLayerImages)
            {
                str += "layer_image = 1";
            }
            else if (includeButtonImages)
            {
                str += "button_image = 1";
            }
            else if (!includeLayerImages && !includeButtonImages)
            {
                str += "layer_image = 0 AND button_image = 0";
            }
            str += " ORDER BY description";

            this.bitmaps = Globals.SelectTable(str);

            for (int i = 0; i < this.bitmaps.RecordCount; i++)
            {
                DbDataRecord rec = this.bitmaps.GetRecord(i);

                // Decodes the stored bytes; a record flagged TRANSPARENT has its image made
                // transparent before it is kept.
                Bitmap bitmap = new Bitmap(new MemoryStream((byte[])rec["BITMAP_FILE"]));
                if (Convert.ToBoolean(rec["TRANSPARENT"]))
                {
                    bitmap.MakeTransparent();
                }
                // Drops the raw bytes once decoded; the grid's draw and height handlers read only
                // the IMAGE field.
                rec["BITMAP_FILE"] = null;
                rec["IMAGE"] = bitmap;
            }
        }

        /// <summary>
        /// Loads the images for the choose table icon dialog
        /// </summary>
        /// <param name="currentBitmapID">If passed, the currently active layer image type is searched and only images of this type are loaded</param>
        private void LoadTableBitmaps(object currentBitmapID)
        {
            // icon_type: - 1 - round ; 2 - square ; 3 - rectangle
            string sql = "SELECT * FROM table_icons ";

            // Select only images of current icon type
            if (currentBitmapID != null)
            {
                // Looks up the icon type of the current icon. The list is filtered only when that
                // type is above 0, so a missing record or a type of 0 loads every icon.
                DbDataRecord rec = Globals.SelectRecord("SELECT icon_type FROM table_icons WHERE id = " + System.Convert.ToInt32(currentBitmapID).ToString());

                if (rec != null && System.Convert.ToInt32(rec["icon_type"]) > 0)
                {
                    sql += " WHERE icon_type = " + rec["icon_type"].ToString();
                }
            }

            sql += " ORDER BY description";

            this.bitmaps = Globals.SelectTable(sql);

            for (int i = 0; i < this.bitmaps.RecordCount; i++)
            {
                DbDataRecord rec = this.bitmaps.GetRecord(i);

                Bitmap bitmap = new Bitmap(new MemoryStream((byte[])rec["BITMAP_FILE"]));
                if (Convert.ToBoolean(rec["TRANSPARENT"]))
                {
                    bitmap.MakeTransparent();
                }
                rec["BITMAP_FILE"] = null;
                rec["IMAGE"] = bitmap;
            }
        }

        /// <summary>
        /// Passes includeNoSelection as true, so the list starts with a "No bitmap" row.
        /// </summary>
        public DialogResult GetBitmap(System.Drawing.Point startupPosition, object bitmapID, bool includeLayerImages, bool includeButtonImages, bool showImagePosition, int imagePosition)
        {
            this.LoadBitmaps(includeLayerImages, includeButtonImages);

            return GetBitmap(startupPosition, bitmapID, showImagePosition, imagePosition, true);
        }

        /// <summary>
        /// Shows the Choose table icon dialog
        /// </summary>
        public DialogResult GetTableIcon(object bitmapID)
        {
            LoadTableBitmaps(bitmapID);

            // The point (-1, -1) centers the dialog on its parent. No positioning choice and no
            // "No bitmap" row are offered.
            return GetBitmap(new System.Drawing.Point(-1, -1), bitmapID, false, 0, false);
        }

        /// <summary>
        /// Needs this.bitmaps to have been filled by LoadBitmaps or LoadTableBitmaps.
        /// </summary>
        private DialogResult GetBitmap(System.Drawing.Point startupPosition, object bitmapID, bool showImagePosition, int imagePosition, bool includeNoSelection)
        {
            // With nothing to choose from, the user gets a message, the dialog is never shown and
            // Cancel is returned.
            if (this.bitmaps.RecordCount == 0)
            {
                QUAVORIXMessageBox.Show(Trl.T("No valid bitmap is present"), "",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);

                return DialogResult.Cancel;
            }

            if (startupPosition.X < 0)
            {
                this.StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = startupPosition;
            }

            // SelectedIndex counts items from zero while item values start at 1, so index 5
            // selects value 6, Fit to window.
            this.rgImagePositioning.SelectedIndex = imagePosition;
            this.rgImagePositioning.Visible = showImagePosition;

            #region Fill Data Table

            // Each grid row holds one whole record in column 0, which is where the draw, height
            // and selection code reads it.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("DATA", typeof(DbDataRecord)));
            this.grdImages.DataSource = dt;
            this.vwImages.Columns.AddField("DATA");

            if (includeNoSelection)
            {
                // A placeholder at row 0 with a DBNull ID and no image, which stands for choosing
                // no bitmap.
                DbDataRecord rec = new DbDataRecord("");
                rec["ID"] = System.DBNull.Value;
                rec["DESCRIPTION"] = Trl.T("No bitmap");
                rec["IMAGE"] = null;

                dt.Rows.Add(new object[] { rec });
            }

            for (int i = 0; i < this.bitmaps.RecordCount; i++)
            {
                DbDataRecord rec = this.bitmaps.GetRecord(i);
                dt.Rows.Add(new object[] { rec });
            }

            #endregion

            // A DBNull ID focuses row 0: the "No bitmap" row when it exists, otherwise the first
            // image.
            if (bitmapID is System.DBNull)
            {
                this.vwImages.FocusedRowHandle = 0;
            }
            else
            {
                // Starts past the placeholder row, because converting its DBNull ID to an integer
                // would throw.
                for (int i = includeNoSelection ? 1 : 0; i < this.vwImages.DataRowCount; i++)
                {
                    if (Convert.ToInt32(((DbDataRecord)this.vwImages.GetDataRow(i)[0])["ID"]) == Convert.ToInt32(bitmapID))
                    {
                        this.vwImages.FocusedRowHandle = i;
                        this.vwImages.MakeRowVisible(i);
                        break;
                    }
                }
            }

            Globals.TranslateForm(this);

            this.showing = true;
            return ShowDialog();
        }
        #endregion


        #region Events


        /// <summary>
        /// Draws the image scaled to the row height with its aspect ratio kept, then the
        /// description to its right. A 100x50 image in a 40-pixel row is drawn 80 wide and the text
        /// starts 80 in. With no image the text starts 60 in, since max(40, 60) is 60.
        /// </summary>
        private void vwImages_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            DbDataRecord rec = (DbDataRecord)this.vwImages.GetDataRow(e.RowHandle)[0];

            Image img = (Image)rec["IMAGE"];

            int width;
            if (img != null)
            {
                Rectangle rect = e.Bounds;
                width = rect.Height * img.Width / img.Height;
                rect.Width = width;

                e.Graphics.DrawImage(img, rect);
            }
            else
            {
                width = 40;
            }

            Rectangle textRect = e.Bounds;
            textRect.X += Math.Max(width, 60);
            textRect.Width -= Math.Max(width, 60);

            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;

            // The focused row is drawn with white text.
            if (e.RowHandle == this.vwImages.FocusedRowHandle)
            {
                e.Graphics.DrawString(rec["DESCRIPTION"].ToString(),
                    this.Font, Brushes.White, textRect,
                    stringFormat);
            }
            else
            {
                e.Graphics.DrawString(rec["DESCRIPTION"].ToString(),
                    this.Font, Brushes.Black, textRect,
                    stringFormat);
            }

            // Stops the grid from drawing its own content over this cell.
            e.Handled = true;
        }

        /// <summary>
        /// Uses the image height capped at 50; a row without an image keeps the default height.
        /// </summary>
        private void vwImages_CalcRowHeight(object sender, DevExpress.XtraGrid.Views.Grid.RowHeightEventArgs e)
        {
            Image img = (Image)((DbDataRecord)this.vwImages.GetDataRow(e.RowHandle)[0])["IMAGE"];
            if (img != null)
                e.RowHeight = Math.Min(img.Height, 50);
        }

        private ChooseImagePosition GetCurrentImagePosition()
        {
            // EditValue is the item value from 1 to 7, not the item's index.
            return (ChooseImagePosition)this.rgImagePositioning.EditValue;
        }

        /// <summary>
        /// Does nothing until the dialog is shown. After that it copies the focused row's image, ID
        /// and the radio choice into the public fields and passes the same three values to the
        /// delegate.
        /// </summary>
        private void RaiseEvent()
        {
            if (!showing)
            {
                return;
            }

            SelectedImage = null;
            DbDataRecord rec;
            // A negative handle means no data row is focused, which leaves the ID at -1 and the
            // image null.
            if (this.vwImages.FocusedRowHandle < 0)
            {
                rec = null;
            }
            else
            {
                rec = (DbDataRecord)this.vwImages.GetDataRow(this.vwImages.FocusedRowHandle)[0];
                SelectedImage = (Image)rec["IMAGE"];
            }

            // The placeholder row's DBNull ID also maps to -1.
            SelectedImageID = (rec == null || rec["ID"] == System.DBNull.Value) ? -1 : rec.ID;
            SelectedImagePosition = GetCurrentImagePosition();

            if (OnImageSelectionChanged != null)
            {
                OnImageSelectionChanged(SelectedImageID, SelectedImage, SelectedImagePosition);
            }
        }

        private void vwImages_Click(object sender, EventArgs e)
        {
            RaiseEvent();
        }

        private void rgImagePositioning_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseEvent();
        }

        // OK & Cancel button
        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK records the current choice before closing. Cancel does not, so the public fields
            // keep whatever the last click or radio change set.
            RaiseEvent();
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The radio item values 1 to 7 must stay in step with ChooseImagePosition, which
        /// GetCurrentImagePosition casts them to.
        /// </summary>
        private void InitializeComponent()
        {
            this.grdImages = new QUAVORIXGridControl();
            this.vwImages = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.rgImagePositioning = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.grdImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgImagePositioning.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grdImages
            // 
            this.grdImages.Location = new System.Drawing.Point(12, 12);
            this.grdImages.MainView = this.vwImages;
            this.grdImages.Name = "grdImages";
            this.grdImages.Size = new System.Drawing.Size(195, 425);
            this.grdImages.TabIndex = 8;
            this.grdImages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwImages});
            // 
            // vwImages
            // 
            this.vwImages.GridControl = this.grdImages;
            this.vwImages.Name = "vwImages";
            this.vwImages.OptionsBehavior.Editable = false;
            this.vwImages.OptionsCustomization.AllowFilter = false;
            this.vwImages.OptionsCustomization.AllowGroup = false;
            this.vwImages.OptionsCustomization.AllowSort = false;
            this.vwImages.OptionsMenu.EnableColumnMenu = false;
            this.vwImages.OptionsMenu.EnableFooterMenu = false;
            this.vwImages.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwImages.OptionsView.EnableAppearanceEvenRow = true;
            this.vwImages.OptionsView.EnableAppearanceOddRow = true;
            this.vwImages.OptionsView.ShowColumnHeaders = false;
            this.vwImages.OptionsView.ShowGroupPanel = false;
            this.vwImages.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwImages_CustomDrawCell);
            this.vwImages.CalcRowHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.vwImages_CalcRowHeight);
            this.vwImages.Click += new System.EventHandler(this.vwImages_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(213, 405);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 32);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(329, 405);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 32);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // rgImagePositioning
            // 
            this.rgImagePositioning.Location = new System.Drawing.Point(222, 12);
            this.rgImagePositioning.Name = "rgImagePositioning";
            this.rgImagePositioning.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgImagePositioning.Properties.Appearance.Options.UseBackColor = true;
            this.rgImagePositioning.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Center"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Top left"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "Top right"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(4, "Bottom left"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(5, "Bottom right"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(6, "Fit to window"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(7, "Tile")});
            this.rgImagePositioning.Size = new System.Drawing.Size(214, 179);
            this.rgImagePositioning.TabIndex = 11;
            this.rgImagePositioning.SelectedIndexChanged += new System.EventHandler(this.rgImagePositioning_SelectedIndexChanged);
            // 
            // ChooseBitmapForm
            // 
            this.ClientSize = new System.Drawing.Size(448, 449);
            this.Controls.Add(this.rgImagePositioning);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grdImages);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseBitmapForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ((System.ComponentModel.ISupportInitialize)(this.grdImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgImagePositioning.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
