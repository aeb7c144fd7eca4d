/*
 * Grafts group image and visibility editing onto an existing groups form. It moves a prepared tab
 * page into the host form's tab control, adds a visibility criteria combo bound to the host's
 * controller, and hooks handlers so the picture box follows record loads and form clears. The
 * image buttons act only when exactly one group is selected, and they write or delete the image
 * row in vwGroupImages, which the code reads only at row 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.App.Plugin.Admin
{
    /// <summary>
    /// To be used for QUAVORIX App customizations
    /// </summary>
    public partial class CustomizationsForm : FormBase
    {
        /// <summary>
        /// Customize a specific form.
        /// </summary>
        public void CustomizeGroupsForm(GroupsForm frm)
        {
            // If no control with this name exists, or it is not an XtraTabControl, the host form
            // is left untouched.
            DevExpress.XtraTab.XtraTabControl tabControl = frm.GetControlByName("tabControl") as DevExpress.XtraTab.XtraTabControl;
            if (tabControl != null)
            {
                // This form's own controller, not frm's, is pointed at GROUPS, and it is the one
                // whose AssignUnboundedControls event is hooked below.
                dbController.DbTableName = "GROUPS";

                // The page leaves this form's tab control and is shown inside the host form's tab
                // control.
                sourceTabControl.TabPages.Remove(GroupsFormPage);
                tabControl.TabPages.Add(GroupsFormPage);

                dbController.AssignUnboundedControls += groupsForm_dbController_AssignUnboundedControls;
                frm.BeforeActionClear += groupsForm_frm_BeforeActionClear;

                QUAVORIXLabelControl visibilityCriteriaLabel = new QUAVORIXLabelControl();
                visibilityCriteriaLabel.Name = "visibilityCriteriaLabel";
                visibilityCriteriaLabel.Location = new System.Drawing.Point(25, 210);

                List<string> visibilitySQL = new List<string>();
                visibilitySQL.Add("select id, description ");
                visibilitySQL.Add("from visibility_criteria ");

                DbComboBox visibilityComboBox = new DbComboBox();
                visibilityComboBox.Name = "visibilityCriteriaComboBox";
                visibilityComboBox.Location = new System.Drawing.Point(142, 210);
                // The combo is bound to the host form's controller, so its value is read and
                // written as the group's visibility_criteria_id.
                visibilityComboBox.DbController = frm.dbController;
                visibilityComboBox.DbFieldName = "visibility_criteria_id";
                visibilityComboBox.LabelControl = visibilityCriteriaLabel;
                visibilityComboBox.ComboFillSql = visibilitySQL.ToArray();
                visibilityComboBox.SearchMode = DbSearchMode.Like;

                // Both controls go on the host's first tab page at fixed positions: the label at x
                // 25 and the combo at x 142, on the same row at y 210.
                tabControl.TabPages[0].Controls.Add(visibilityCriteriaLabel);
                tabControl.TabPages[0].Controls.Add(visibilityComboBox);
            }
        }

        /// <summary>
        /// Clear Picture box when clear form event handler.
        /// </summary>
        bool groupsForm_frm_BeforeActionClear()
        {
            // The image is dropped, and the method always returns true.
            pbGroupImage.Image = null;
            return true;
        }

        /// <summary>
        /// Load picturebox from database when table fill event handler.
        /// </summary>
        void groupsForm_dbController_AssignUnboundedControls(DbDataTable table)
        {
            if (vwGroupImages.DataRowCount > 0)
            {
                // The stream is left open because a GDI+ Bitmap needs its source stream for as
                // long as the bitmap lives.
                var memoryStream = new System.IO.MemoryStream((byte[])(vwGroupImages.GetDataRow(0)["bitmap_file"]));
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(memoryStream);
                // The old image is disposed only after the picture box has switched to the new
                // one, so the box never points at a disposed image.
                System.Drawing.Image oldImage = pbGroupImage.Image;
                pbGroupImage.Image = bitmap;
                if (oldImage != null)
                    oldImage.Dispose();
            }
            else
            {
                pbGroupImage.Image = null;
            }
        }

        /// <summary>
        /// Set default image group to selected group.
        /// </summary>
        private void btnSetImage_Click(object sender, EventArgs e)
        {
            // Both buttons share the same guard: zero or several selected groups cause a warning
            // and nothing changes.
            if (dbController.SelectedRecords.RecordCount == 0)
            {
                QUAVORIXMessageBox.Show(Trl.T("No group selected"),
                    Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (dbController.SelectedRecords.RecordCount > 1)
            {
                QUAVORIXMessageBox.Show(Trl.T("This operation can be performed only on a single group"),
                    Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            OpenFileDialog fileDialog = new OpenFileDialog();

            if (fileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                System.IO.Stream fileStream = fileDialog.OpenFile();

                // The whole file is read into memory, because the same bytes are decoded, stored
                // and checksummed.
                byte[] file = new byte[fileStream.Length];
                fileStream.Read(file, 0, file.Length);
                fileStream.Close();

                var memoryStream = new System.IO.MemoryStream(file);
                System.Drawing.Bitmap bitmap;
                // Bitmap throws ArgumentException for data that is not an image, so the user is
                // warned and nothing is stored.
                try
                {
                    bitmap = new System.Drawing.Bitmap(memoryStream);
                }
                catch (ArgumentException)
                {
                    QUAVORIXMessageBox.Show(Trl.T("The selected file is not a valid image"),
                        Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                DataRow dbRow = null;
                // An existing image row is overwritten. Otherwise a new row is added and
                // committed, then taken as the last row.
                if (vwGroupImages.DataRowCount > 0)
                {
                    dbRow = vwGroupImages.GetDataRow(0);
                }
                else
                {
                    vwGroupImages.AddNewRow();
                    vwGroupImages.UpdateCurrentRow();
                    dbRow = vwGroupImages.GetDataRow(vwGroupImages.DataRowCount - 1);
                }

                dbRow["bitmap_file"] = file;

                QUAVORIX.Compression.Checksums.Crc32 crc = new QUAVORIX.Compression.Checksums.Crc32();
                crc.Update(file);
                // The modulo keeps the stored value below 999999999. For example, a CRC of
                // 4294967295 minus 4 × 999999999 gives 294967299.
                long moduloCrc32 = crc.Value % 999999999;
                dbRow["file_crc"] = moduloCrc32;
                dbRow["image_number"] = 1;

                pbGroupImage.Image = bitmap;
            }
        }

        /// <summary>
        /// Delete image group from selected group.
        /// </summary>
        private void btnClearImage_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords.RecordCount == 0)
            {
                QUAVORIXMessageBox.Show(Trl.T("No group selected"),
                    Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (dbController.SelectedRecords.RecordCount > 1)
            {
                QUAVORIXMessageBox.Show(Trl.T("This operation can be performed only on a single group"),
                    Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only row 0 is deleted, and only if it exists. The picture box is cleared in both
            // cases.
            if (vwGroupImages.DataRowCount > 0)
            {
                vwGroupImages.DeleteRow(0);
            }
            
            pbGroupImage.Image = null;
        }

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only when disposing is true, that is, when the
            // call comes from Dispose and not from the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
