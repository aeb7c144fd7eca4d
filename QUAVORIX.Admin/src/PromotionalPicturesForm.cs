/*
 * Maintains promotional pictures (code and description) with a detail grid of per-language rows,
 * each holding image bytes, a header, a footer and a checksum. The dbController loads the master
 * record and the grid rows, and the FILE_CRC column gives each row a button editor to load an
 * image file or delete the row. Load fills the language combo, and AfterSetupControls adds editors
 * once the grid columns exist. AssignUnboundedControls and FocusedRowChanged both go through
 * SetImageFromRow to keep the preview in step with the data.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;
using System.Xml.Schema;
using System.Xml.Serialization;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Serialization;
#endregion

namespace QUAVORIX.Admin
{
	/// <summary>
	/// This form allows you to maintain promotional pictures with per-language images, headers and footers.
	/// </summary>
	public partial class PromotionalPicturesForm : FormBase
	{
		public PromotionalPicturesForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Shows the first detail row's image once the controller has filled the grid; when there
		/// are no detail rows, the preview is left unchanged.
		/// </summary>
		void dbController_AssignUnboundedControls(DbDataTable table)
		{
			if(vwPromotionImages.DataRowCount > 0)
			{
				DataRow dr = vwPromotionImages.GetDataRow(0);
				SetImageFromRow(dr);
			}
		}
		
		/// <summary>
		/// Only FILE_CRC cells get the button editor, and a new repository item is built on each
		/// call. The text editor is disabled, so the cell works only through its buttons, whose Tag
		/// values are dispatched in RepKeyPropertiesOnButtonClick.
		/// </summary>
		void vwPromotionImages_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			if(e.Column.FieldName == "FILE_CRC")
			{
				EditorButton btnEdit = new EditorButton(ButtonPredefines.Ellipsis);
				btnEdit.Tag = "MODIFY";
				btnEdit.ToolTip = Trl.T("Modify key properties");

				EditorButton btnClear = new EditorButton(ButtonPredefines.Delete);
				btnClear.Tag = "RESET";
				btnClear.ToolTip = Trl.T("Reset key properties");
				btnClear.Width = 30;

				RepositoryItemButtonEdit repKeyProperties = new RepositoryItemButtonEdit();
				repKeyProperties.AutoHeight = false;
				repKeyProperties.TextEditStyle = TextEditStyles.DisableTextEditor;
				repKeyProperties.Name = "repKeyProperties";
				repKeyProperties.ButtonClick += new ButtonPressedEventHandler(RepKeyPropertiesOnButtonClick);
				repKeyProperties.Buttons.Clear();
				repKeyProperties.Buttons.AddRange(new EditorButton[] {btnEdit, btnClear});
				
				e.RepositoryItem = repKeyProperties;
			}
		}
		
		void RepKeyPropertiesOnButtonClick(object sender, ButtonPressedEventArgs buttonPressedEventArgs)
		{
			// Dispatches on the Tag strings set in vwPromotionImages_CustomRowCellEdit.
			switch(buttonPressedEventArgs.Button.Tag.ToString())
			{
				case "MODIFY":
				{
					if(openFileDialog.ShowDialog(this) == DialogResult.OK)
					{
						// The size limit is checked on disk before anything is read, so the whole
						// file fits in one buffer of at most 500000 bytes.
						if(new FileInfo(openFileDialog.FileName).Length > 500000)
						{
							QUAVORIXMessageBox.Show(Trl.T("Operation aborted: only files smaller than 500kb are allowed"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
						
						Stream fs = openFileDialog.OpenFile();
						byte[] imageData = new byte[fs.Length];
						fs.Read(imageData, 0, imageData.Length);
						fs.Close();

						Bitmap b;
						try
						{
							// The bitmap is decoded from a copy of the bytes both to test them and
							// to show them; an ArgumentException means the data is not a decodable
							// image, and the row is left untouched.
							b = new Bitmap(new MemoryStream(imageData));
						}
						catch(ArgumentException)
						{
							QUAVORIXMessageBox.Show(Trl.T("Operation aborted: the selected file is not a valid image"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}

						DataRow drCurrent;
						
						// If rows exist, the focused one gets the image; otherwise a new row is
						// added and committed first, so that it becomes the last data row.
						if(vwPromotionImages.DataRowCount > 0)
							drCurrent = vwPromotionImages.GetDataRow(vwPromotionImages.FocusedRowHandle);
						else
						{
							vwPromotionImages.AddNewRow();
							vwPromotionImages.UpdateCurrentRow();
							drCurrent = vwPromotionImages.GetDataRow(vwPromotionImages.DataRowCount - 1);
						}
						
						// A null row means no data row is behind the handle, so nothing is stored.
						if(drCurrent == null)
							return;
						
						drCurrent["bitmap_file"] = imageData;
						
						Crc32 crc32 = new Crc32();
						crc32.Update(imageData);
						// Keeps the stored checksum below 999999999; for example, a CRC value of
						// 1000000005 is stored as 6.
						drCurrent["file_crc"] = crc32.Value % 999999999;
						
						pbImagePreview.Image = b;
					}
					break;
				}
				case "RESET":
				{
					// Requires exactly one selected master record before a detail row is removed.
					if(dbController.SelectedRecords.RecordCount == 0)
						QUAVORIXMessageBox.Show(Trl.T("No record selected"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					else if(dbController.SelectedRecords.RecordCount > 1)
						QUAVORIXMessageBox.Show(Trl.T("This operation can be performed only on a single record"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					else
					{
						// Removes the focused detail row and clears the preview.
						DataRow drFocused = vwPromotionImages.GetDataRow(vwPromotionImages.FocusedRowHandle);
						if(drFocused != null)
							drFocused.Delete();
						pbImagePreview.Image = null;
					}
					break;
				}
			}
		}
		
		void PromotionalPicturesForm_Load(object sender, EventArgs e)
		{
			// Replaces the designer's single "Temp" item with one item per available language,
			// keyed by the hash of its language code.
			grdPromotionImage.DbColumns["language"].ComboItems.Clear();
			List<ComboItem> comboItems = new List<ComboItem>();
			StringDictionary lang = Trl.GetAvailableLanguages();
			foreach (string key in lang.Keys) 
			{
				comboItems.Add(new ComboItem(Trl.LanguageCodeToHash(key), lang[key]));
			}
			grdPromotionImage.DbColumns["language"].ComboItems.AddRange(comboItems.ToArray());
		}
		
		void vwPromotionImages_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			DataRow dr = vwPromotionImages.GetDataRow(e.FocusedRowHandle);
			SetImageFromRow(dr);
		}

		/// <summary>
		/// Clears the preview when there is no row or the image field is DBNull. The old image is
		/// disposed only after the new one is assigned, so the control never shows a disposed
		/// bitmap.
		/// </summary>
		private void SetImageFromRow(DataRow row)
		{
			Image previous = pbImagePreview.Image;
			if (row == null || row["bitmap_file"] == DBNull.Value)
			{
				pbImagePreview.Image = null;
			}
			else
			{
				Bitmap b = new Bitmap(new MemoryStream((byte[])row["bitmap_file"]));
				pbImagePreview.Image = b;
			}
			if (previous != null)
				previous.Dispose();
		}
		
		void dbController_AfterSetupControls()
		{
			// Header and footer share one memo editor, which is registered with the grid; this
			// runs after setup because the named columns must already exist.
			RepositoryItemMemoExEdit repPet = new RepositoryItemMemoExEdit();
			repPet.ShowIcon = false;
			repPet.AutoHeight = true;
			repPet.AcceptsReturn = true;
			
			vwPromotionImages.Columns["PROMO_PICTURE_HEADER"].ColumnEdit = repPet;
			vwPromotionImages.Columns["PROMO_PICTURE_FOOTER"].ColumnEdit = repPet;
			grdPromotionImage.RepositoryItems.Add(repPet);
			vwPromotionImages.Columns["LANGUAGE"].MinWidth = 100;
			vwPromotionImages.Columns["BITMAP_FILE"].MinWidth = 50;
			vwPromotionImages.Columns["PROMO_PICTURE_HEADER"].MinWidth = 225;
			vwPromotionImages.Columns["PROMO_PICTURE_FOOTER"].MinWidth = 225;
			vwPromotionImages.Columns["FILE_CRC"].MinWidth = 100;
		}
	}
}
