/*
 * Edits prize catalogue rows, each linked to a promotion, and an image stored as raw bytes in
 * bitmap_file with a checksum in file_crc. The picture box is not bound to a field, so the
 * controller's AssignUnboundedControls event fills it from the loaded record. The set and clear
 * buttons act only when exactly one record is selected, and they update both columns. Clearing the
 * form also blanks the picture.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.App.Plugin.Admin
{
  public partial class PromoCatalogueForm : FormBase
  {
    public PromoCatalogueForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The image is shown only when exactly one record is loaded; with zero or several records the
    /// picture box is emptied.
    /// </summary>
    private void dbController_AssignUnboundedControls(DbDataTable table) {
      if (table.RecordCount == 1) {
        DbDataRecord recordPromoCat = table.GetRecord(0);
        if (recordPromoCat["bitmap_file"] == DBNull.Value) {
          pbImage.Image = null;
        }
        else {
          // The new bitmap is assigned before the old image is disposed, so the picture box never
          // holds a disposed image.
          Bitmap bitmap = new Bitmap(new MemoryStream((byte[])recordPromoCat["bitmap_file"]));
          Image oldImage = pbImage.Image;
          pbImage.Image = bitmap;
          if (oldImage != null) oldImage.Dispose();
        }
      }
      else {
        pbImage.Image = null;
      }
    }

    private void btnClearImage_Click(object sender, EventArgs e) {
      if (dbController.SelectedRecords.RecordCount == 0) {
        QUAVORIXMessageBox.Show(Trl.T("No record selected"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      if (dbController.SelectedRecords.RecordCount > 1) {
        QUAVORIXMessageBox.Show(Trl.T("This operation can be performed only on a single item"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      DbDataRecord recordCatalogue = dbController.SelectedRecords.GetRecord(0);
      recordCatalogue["bitmap_file"] = DBNull.Value;
      recordCatalogue["file_crc"] = 1;
      pbImage.Image = null;
    }

    private void btnSetImage_Click(object sender, EventArgs e) {
      if (dbController.SelectedRecords.RecordCount == 0) {
        QUAVORIXMessageBox.Show(Trl.T("No item selected"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      if (dbController.SelectedRecords.RecordCount > 1) {
        QUAVORIXMessageBox.Show(Trl.T("This operation can be performed only on a single item"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      DbDataRecord recordCatalogue = dbController.SelectedRecords.GetRecord(0);

      // A new dialog replaces the designer's instance on each click.
      openFileDialog = new OpenFileDialog();
      if (openFileDialog.ShowDialog(this) == DialogResult.OK) {
        Stream stream = openFileDialog.OpenFile();
        byte[] bytes = new byte[stream.Length];
        stream.Read(bytes, 0, bytes.Length);
        stream.Close();
        // The Bitmap is built before the record is touched, so a file that is not a readable image
        // throws here and leaves bitmap_file and file_crc unchanged.
        Bitmap bitmap = new Bitmap(new MemoryStream(bytes));
        recordCatalogue["bitmap_file"] = bytes;
        Crc32 crc32 = new Crc32();
        crc32.Update(bytes);
        // The modulo keeps the stored checksum below 999999999; for example, a CRC of 1000000005
        // is stored as 6.
        recordCatalogue["file_crc"] = crc32.Value % 999999999;
        pbImage.Image = bitmap;
      }
    }

    /// <summary>
    /// Runs before the form's clear action and empties the unbound picture box; it always returns
    /// true.
    /// </summary>
    private bool PromoCatalogueForm_BeforeActionClear() {
      pbImage.Image = null;
      return true;
    }
  }
}
