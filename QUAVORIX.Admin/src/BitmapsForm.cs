/*
 * Admin form for the bitmaps table, where code, description, flags and image bytes are edited
 * through controls bound by field name to the inherited dbController. Loading files puts raw image
 * bytes into the BITMAP_FILE field repository, whose change handler redraws the preview and writes
 * a checksum into FILE_CRC. When several files are chosen, each one becomes its own inserted
 * record with a code of MAX(code)+1. The Transparent checkbox only reruns that handler, so the
 * preview follows the flag without touching the stored bytes. Before a save, CheckUserInput
 * refuses to clear the button flag on an image that key tables still reference.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using QUAVORIX.Compression.Checksums;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;

using QUAVORIX.Utilities;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.DbHelper;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Update.Components;
using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.Admin
{
    public class BitmapsForm : FormBase
    {
        #region Components

        private System.ComponentModel.IContainer components = null;
        private DbTextEdit edCode;
        private QUAVORIXLabelControl lblCode;
        private DbTextEdit edDescription;
        private DbCheckEdit chkTransparent;
        /// <summary>
        /// Holds the BITMAP_FILE bytes. It has no editor of its own; its value is set from code,
        /// and its OnFieldChanged event drives the preview and the checksum.
        /// </summary>
        private DbFieldRepository frBitmap;
        private OpenFileDialog openFileDialog;
        /// <summary>
        /// Holds FILE_CRC. The only code that writes it is frBitmap_OnFieldChanged, so it stays
        /// tied to the current bytes.
        /// </summary>
        private DbFieldRepository frFileCrc;
        private DbCheckEdit chkLayerImage;
        private DbCheckEdit chkButtonsImage;
        private DbCheckEdit chkForceTransmission;
        protected DevExpress.XtraEditors.GroupControl grpArticleImage;
        /// <summary>
        /// Read-only preview. Its Image is always a Bitmap built by the field handler, which
        /// disposes the image it replaces.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit peBitmap;
        private DevExpress.XtraEditors.SimpleButton btnLoadBitmap;
        private QUAVORIXLabelControl lblDescription;
        #endregion

        #region Constructors

        public BitmapsForm()
        {


            InitializeComponent();            
        }

        #endregion

        #region Local methods

        /// <summary>
        /// Two paths: one file only fills bytes and description into the record being edited and
        /// leaves saving to the user, while several files are each assigned a code and inserted
        /// here without further input.
        /// </summary>
        private void btnLoadBitmap_Click(object sender, EventArgs e)
        {
            // Set on every click, so the dialog always allows picking more than one file.
            this.openFileDialog.Multiselect = true;
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                if ( this.openFileDialog.FileNames.Length > 1 )
                {
                    // Multi-file import inserts each file as its own record, so the current flags
                    // are saved first and restored for every file after ActionClear between
                    // inserts.
                    var Transparent = this.chkTransparent.Checked;
                    var ForceTransmission = this.chkForceTransmission.Checked;
                    var LayerImage = this.chkLayerImage.Checked;
                    var ButtonsImage = this.chkButtonsImage.Checked;

                    foreach (var fileName in this.openFileDialog.FileNames)
                    {
                        using (Stream inStream = File.OpenRead(fileName))
                        {
                            // The buffer is sized from the stream length, so the whole file is
                            // read into one array that becomes the field value.
                            byte[] data = new byte[inStream.Length];
                            inStream.Read(data, 0, data.Length);
                            inStream.Close();
                            // MAX(code) is read again for each file so that every insert takes the
                            // code after the one just inserted.
                            this.edCode.DbValue = SafeConvert.ToInt32(Globals.SelectRecord("SELECT MAX(code) code FROM bitmaps")["code"]) + 1;
                            // The raw file bytes are stored unchanged; the preview and checksum
                            // are derived from them later.
                            this.frBitmap.DbValue = data;
                        }


                        string strName = Path.GetFileNameWithoutExtension(fileName);
                        // The file name is cut to the editor's MaxLength so the description fits
                        // the field.
                        this.edDescription.DbValue = strName.Length > edDescription.Properties.MaxLength ? strName.Substring(0, edDescription.Properties.MaxLength) : strName;

                        this.chkTransparent.Checked = Transparent;
                        this.chkForceTransmission.Checked = ForceTransmission;
                        this.chkLayerImage.Checked = LayerImage;
                        this.chkButtonsImage.Checked = ButtonsImage;
                        // Insert before clearing, or the values just set for this file would be
                        // lost.
                        this.ActionInsert();
                        this.ActionClear();

                    }
                }
                else
                {
                    // Single-file path: no code is assigned and nothing is inserted, so an
                    // existing record keeps its code and the new image replaces the old one.
                    using (Stream inStream = this.openFileDialog.OpenFile())
                    {
                        byte[] data = new byte[inStream.Length];
                        inStream.Read(data, 0, data.Length);
                        inStream.Close();
                        this.frBitmap.DbValue = data;
                    }


                    string strName = Path.GetFileNameWithoutExtension(this.openFileDialog.FileName);
                    // Same cut as the multi-file path. For example, with MaxLength 10 the name
                    // "summer_menu_logo" (16 characters) becomes "summer_men".
                    this.edDescription.DbValue = strName.Length > edDescription.Properties.MaxLength ? strName.Substring(0, edDescription.Properties.MaxLength) : strName;


                }


            }
        }

        /// <summary>
        /// Refreshes the preview and the stored checksum whenever the image bytes change.
        /// </summary>
        private void frBitmap_OnFieldChanged(string fieldName, object fieldValue)
        {
            // The previous image is kept so it is disposed only after the control shows its
            // replacement, never while still displayed.
            System.Drawing.Image oldImage = this.peBitmap.Image;
            if (fieldValue == null || fieldValue is DBNull)
            {
                // An empty field shows a 1x1 placeholder and stores checksum 0.
                this.peBitmap.Image = new Bitmap(1, 1);
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
                this.frFileCrc.DbValue = 0;
                return;
            }
            // The field value is expected to be a byte array at this point; null and DBNull have
            // already returned above.
            byte[] data = (byte[])fieldValue;
            // The CRC is computed over the full byte array and read from Value after a single
            // Update.
            Crc32 crc = new Crc32();
            crc.Update(data);
            // The modulo keeps the checksum below 999999999, so it never needs more than nine
            // digits. For example, 4294967295 % 999999999 = 294967299.
            this.frFileCrc.DbValue = crc.Value % 999999999;
            // The bitmap is rebuilt from the stored bytes each time, so turning transparency off
            // also works. MakeTransparent changes the bitmap itself.
            Bitmap bmp = new Bitmap(new MemoryStream(data));
            // With no argument, MakeTransparent takes the colour of the bitmap's lower-left pixel
            // as the transparent colour.
            if (this.chkTransparent.Checked)
            {
                bmp.MakeTransparent();
            }
            this.peBitmap.Image = bmp;
            if (oldImage != null)
            {
                oldImage.Dispose();
            }
            return;
        }

        private void chkTransparent_CheckedChanged(object sender, EventArgs e)
        {
            // Re-running the field handler redraws the preview with or without transparency. The
            // stored bytes are not changed.
            this.frBitmap_OnFieldChanged("", this.frBitmap.DbValue);
        }

        /// <summary>
        /// Validation before saving. Returning false stops the save. It blocks clearing "Used for
        /// buttons" while any key still refers to the image.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            //check if any of the user's image are used in buttons
            for (int i = 0; i < this.dbController.SelectedRecords.RecordCount; i++)
            {
                // Each selected record is checked, and the first conflict found ends the check
                // with false.
                DbDataRecord record = this.dbController.SelectedRecords.GetRecord(i);
                // Only records whose button flag was changed in this edit are checked.
                if (record.GetField("button_image").Modified)
                {
                    // Only switching the flag off needs the check. Switching it on is always
                    // allowed.
                    if (!Convert.ToBoolean(record["button_image"]))
                    {
                        // The record's database ID, not its user-visible code, is what the key
                        // tables store in bitmap_id.
                        int bitmapID = record.ID;
                        // Both key tables have to be checked. A use in either one blocks the
                        // change.
                        DbDataRecord buttonsRecord = Globals.SelectRecord(String.Format("SELECT COUNT(*) c FROM tilltpl_enhanced_keys WHERE bitmap_id = {0}", bitmapID));
                        // A null result or a count of zero both count as "not in use" for this
                        // table.
                        if (buttonsRecord != null && Convert.ToInt32(buttonsRecord["c"]) > 0)
                        {
                            QUAVORIXMessageBox.Show(Trl.T("Image in use by a key, flag 'Used for buttons' cannot be disabled"),
                                        Trl.T("Error"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                            return false;
                        }
                        // Same test against the popup key table; the variable is reused for the
                        // second query.
                        buttonsRecord = Globals.SelectRecord(String.Format("SELECT COUNT(*) c FROM enhanced_popup_keys WHERE bitmap_id = {0}", bitmapID));
                        if (buttonsRecord != null && Convert.ToInt32(buttonsRecord["c"]) > 0)
                        {
                            QUAVORIXMessageBox.Show(Trl.T("Image in use by a key, flag 'Used for buttons' cannot be disabled"),
                                        Trl.T("Error"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }
            }
            // No changed record has a key that still uses the image, so the save may go ahead.
            return true;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Only the designer container is disposed here. The preview image that peBitmap holds is
        /// not disposed explicitly in this method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BitmapsForm));
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIXLabelControl();
            this.chkTransparent = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.frBitmap = new QUAVORIX.Admin.Components.DbFieldRepository();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.frFileCrc = new QUAVORIX.Admin.Components.DbFieldRepository();
            this.chkButtonsImage = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkLayerImage = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkForceTransmission = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grpArticleImage = new DevExpress.XtraEditors.GroupControl();
            this.peBitmap = new DevExpress.XtraEditors.PictureEdit();
            this.btnLoadBitmap = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTransparent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkButtonsImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLayerImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkForceTransmission.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpArticleImage)).BeginInit();
            this.grpArticleImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peBitmap.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.grpArticleImage);
            this.pnlControls.Controls.Add(this.chkForceTransmission);
            this.pnlControls.Controls.Add(this.chkLayerImage);
            this.pnlControls.Controls.Add(this.chkButtonsImage);
            this.pnlControls.Controls.Add(this.chkTransparent);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Location = new System.Drawing.Point(220, 0);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(2);
            this.pnlControls.Size = new System.Drawing.Size(664, 601);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "BITMAPS";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description FROM bitmaps ORDER BY code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(140, 14);
            this.edCode.Margin = new System.Windows.Forms.Padding(2);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edCode.Size = new System.Drawing.Size(117, 20);
            this.edCode.TabIndex = 0;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCode.Location = new System.Drawing.Point(11, 11);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(123, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(140, 44);
            this.edDescription.Margin = new System.Windows.Forms.Padding(2);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(286, 20);
            this.edDescription.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDescription.Location = new System.Drawing.Point(11, 41);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(123, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkTransparent
            // 
            this.chkTransparent.DbController = this.dbController;
            this.chkTransparent.DbFieldName = "TRANSPARENT";
            this.chkTransparent.DefaultValue = true;
            this.chkTransparent.Location = new System.Drawing.Point(11, 73);
            this.chkTransparent.Margin = new System.Windows.Forms.Padding(2);
            this.chkTransparent.Name = "chkTransparent";
            this.chkTransparent.Properties.Caption = "Transparent";
            this.chkTransparent.Size = new System.Drawing.Size(197, 19);
            this.chkTransparent.TabIndex = 2;
            this.chkTransparent.CheckedChanged += new System.EventHandler(this.chkTransparent_CheckedChanged);
            // 
            // frBitmap
            // 
            this.frBitmap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.frBitmap.BackColor = System.Drawing.Color.Red;
            this.frBitmap.DbController = this.dbController;
            this.frBitmap.DbFieldName = "BITMAP_FILE";
            this.frBitmap.Location = new System.Drawing.Point(515, 51);
            this.frBitmap.Margin = new System.Windows.Forms.Padding(2);
            this.frBitmap.Name = "frBitmap";
            this.frBitmap.Size = new System.Drawing.Size(129, 24);
            this.frBitmap.TabIndex = 9;
            this.frBitmap.OnFieldChanged += new QUAVORIX.Admin.Components.FieldChanged(this.frBitmap_OnFieldChanged);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Image files|*.bmp;*.tif;*.jpg;*.gif;*.png";
            this.openFileDialog.Title = "Choose a bitmap file";
            // 
            // frFileCrc
            // 
            this.frFileCrc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.frFileCrc.BackColor = System.Drawing.Color.Red;
            this.frFileCrc.DbController = this.dbController;
            this.frFileCrc.DbFieldName = "FILE_CRC";
            this.frFileCrc.Location = new System.Drawing.Point(515, 23);
            this.frFileCrc.Margin = new System.Windows.Forms.Padding(2);
            this.frFileCrc.Name = "frFileCrc";
            this.frFileCrc.Size = new System.Drawing.Size(129, 22);
            this.frFileCrc.TabIndex = 13;
            // 
            // chkButtonsImage
            // 
            this.chkButtonsImage.DbController = this.dbController;
            this.chkButtonsImage.DbFieldName = "BUTTON_IMAGE";
            this.chkButtonsImage.Location = new System.Drawing.Point(294, 73);
            this.chkButtonsImage.Margin = new System.Windows.Forms.Padding(2);
            this.chkButtonsImage.Name = "chkButtonsImage";
            this.chkButtonsImage.Properties.Caption = "Used for buttons";
            this.chkButtonsImage.Size = new System.Drawing.Size(245, 19);
            this.chkButtonsImage.TabIndex = 3;
            // 
            // chkLayerImage
            // 
            this.chkLayerImage.DbController = this.dbController;
            this.chkLayerImage.DbFieldName = "LAYER_IMAGE";
            this.chkLayerImage.Location = new System.Drawing.Point(294, 102);
            this.chkLayerImage.Margin = new System.Windows.Forms.Padding(2);
            this.chkLayerImage.Name = "chkLayerImage";
            this.chkLayerImage.Properties.Caption = "Used for layers";
            this.chkLayerImage.Size = new System.Drawing.Size(245, 19);
            this.chkLayerImage.TabIndex = 4;
            // 
            // chkForceTransmission
            // 
            this.chkForceTransmission.DbController = this.dbController;
            this.chkForceTransmission.DbFieldName = "FORCE_TRANSMISSION";
            this.chkForceTransmission.Location = new System.Drawing.Point(11, 102);
            this.chkForceTransmission.Margin = new System.Windows.Forms.Padding(2);
            this.chkForceTransmission.Name = "chkForceTransmission";
            this.chkForceTransmission.Properties.Caption = "Always sent to FrontEnd";
            this.chkForceTransmission.Size = new System.Drawing.Size(246, 19);
            this.chkForceTransmission.TabIndex = 5;
            // 
            // grpArticleImage
            // 
            this.grpArticleImage.Controls.Add(this.peBitmap);
            this.grpArticleImage.Controls.Add(this.btnLoadBitmap);
            this.grpArticleImage.Controls.Add(this.frFileCrc);
            this.grpArticleImage.Controls.Add(this.frBitmap);
            this.grpArticleImage.Location = new System.Drawing.Point(11, 131);
            this.grpArticleImage.Margin = new System.Windows.Forms.Padding(2);
            this.grpArticleImage.Name = "grpArticleImage";
            this.grpArticleImage.Size = new System.Drawing.Size(649, 466);
            this.grpArticleImage.TabIndex = 22;
            this.grpArticleImage.Text = "Image";
            // 
            // peBitmap
            // 
            this.peBitmap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.peBitmap.Location = new System.Drawing.Point(6, 23);
            this.peBitmap.Margin = new System.Windows.Forms.Padding(2);
            this.peBitmap.Name = "peBitmap";
            this.peBitmap.Properties.ReadOnly = true;
            this.peBitmap.Properties.ShowMenu = false;
            this.peBitmap.Size = new System.Drawing.Size(464, 438);
            this.peBitmap.TabIndex = 9;
            // 
            // btnLoadBitmap
            // 
            this.btnLoadBitmap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoadBitmap.Location = new System.Drawing.Point(515, 430);
            this.btnLoadBitmap.Margin = new System.Windows.Forms.Padding(2);
            this.btnLoadBitmap.Name = "btnLoadBitmap";
            this.btnLoadBitmap.Size = new System.Drawing.Size(123, 31);
            this.btnLoadBitmap.TabIndex = 8;
            this.btnLoadBitmap.Text = "Load image";
            this.btnLoadBitmap.Click += new System.EventHandler(this.btnLoadBitmap_Click);
            // 
            // BitmapsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ListSize = 215;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MenuText = "&Images";
            this.MinimumSize = new System.Drawing.Size(899, 598);
            this.Name = "BitmapsForm";
            this.RibbonPageGroupName = "Shops";
            this.RibbonPageName = "Shops";
            this.Text = "Images definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTransparent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkButtonsImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLayerImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkForceTransmission.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpArticleImage)).EndInit();
            this.grpArticleImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.peBitmap.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
