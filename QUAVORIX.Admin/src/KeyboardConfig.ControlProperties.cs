/*
 * Maps stored records of keyboard elements (keys, information panels, graphic shapes, ABC areas
 * and device areas) onto their designer controls, copies one element's record onto another,
 * refreshes translated texts and writes the edited tables back. The Assign methods read a
 * DbDataRecord field by field and set the matching control properties. The Copy methods replace
 * the destination's record in its table with a copy of the source that carries the destination's
 * ID. SaveKeyboard stamps each table's foreign key with keyboardID, strips records of read-only
 * layers and passes the tables to Globals.UpdateTable. Printing first captures the form's client
 * area into memoryImage, which pd_PrintPage then scales onto the page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Serialization;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin
{
	public partial class KeyboardConfig : IDisposable
	{
		/// <summary>
		/// Sets up an information panel control from its record. When ShowGraphics is off, a plain
		/// white preview showing only the lookup text is used instead of the stored styling. In
		/// both branches the skin step runs last, after all record values have been set.
		/// </summary>
		public void AssignEnhancedPanelProperties(PosInfoPanel panel, DbDataRecord record)
		{
			panel.PanelID = record.ID;
            // text_lookup is derived only when the record lacks it. The info definition form is
            // fed the record, the current skin, the language and the panel size, and it returns
            // the function text. Once the field is stored and flagged Temporary, later calls on
            // the same record skip this step.
            if (!record.FieldPresent("text_lookup"))
            {
                var skinRecord = GetCurrentSkinRecord();
                enhancedInfoDefinitionForm.SetPanelParameters(record, skinRecord, LanguageID, panel.Size, false);
                record["text_lookup"] = enhancedInfoDefinitionForm.GetFunctionText();
                record.GetField("text_lookup").Temporary = true;
            }
            if (ShowGraphics)
			{
				panel.ForeColor = ColorsHelper.GetColor(record["fg_color"]);
				panel.BackColor = ColorsHelper.GetColor(record["bg_color"]);
				panel.BorderColor = ColorsHelper.GetColor(record["border_color"]);
				// A DBNull text gives a null InfoText. Otherwise the text for the current language
				// is split by PosInfoPanel.SplitInfoText into the string array InfoText holds.
				panel.InfoText = (record["text"] != DBNull.Value) ? PosInfoPanel.SplitInfoText(GetLanguageTxtValue(record, InfoPanelsTranslationsTableName, "text")) : null;
				// Enum.Parse accepts either a member name or a numeric string. A DBNull value
				// turns into an empty string, and Enum.Parse throws on that.
				panel.PanelBorderStyle = (PosInfoPanel.PanelBorderStyles)Enum.Parse(typeof(PosInfoPanel.PanelBorderStyles), record["border_style"].ToString());
				panel.TitlePosition = (InfoPanelTitlePositions)Enum.Parse(typeof(InfoPanelTitlePositions), record["title_position"].ToString());
				// The title and its colours are set only when a title text exists and the position
				// is not None. Otherwise the panel keeps whatever title properties it already had,
				// and the same holds for each title colour that is null.
				if (record["title_text"] != DBNull.Value && panel.TitlePosition != InfoPanelTitlePositions.None)
				{
					panel.Title = GetLanguageTxtValue(record, InfoPanelsTranslationsTableName, "title_text");
					if (record["title_fg_color"] != DBNull.Value)
					{
						panel.TitleForeColor = ColorsHelper.GetColor(record["title_fg_color"]);
					}
					if (record["title_bg_color"] != DBNull.Value)
					{
						panel.TitleBackColor = ColorsHelper.GetColor(record["title_bg_color"]);
					}
				}
				// The content font is required, because Convert.ToSingle throws on a DBNull
				// font_size. The title font, by contrast, is built only when all three of its
				// fields are present.
				panel.Font = FontEx.Create(record["font_name"].ToString(), Convert.ToSingle(record["font_size"]), (FontStyle)Enum.Parse(typeof(FontStyle), record["font_attributes"].ToString()));
				if (record["title_font_name"] != DBNull.Value && record["title_font_size"] != DBNull.Value && record["title_font_attributes"] != DBNull.Value)
				{
					panel.TitleFont = FontEx.Create(record["title_font_name"].ToString(), Convert.ToSingle(record["title_font_size"]), (FontStyle)Enum.Parse(typeof(FontStyle), record["title_font_attributes"].ToString()));
				}
				// With no bitmap the image is cleared. The position is parsed only when its text
				// is not empty, because Enum.Parse rejects an empty string.
				if (record["bitmap_id"] is DBNull)
				{
					panel.Image = null;
					if (!string.IsNullOrEmpty(record["bitmap_position"].ToString()))
					{
						panel.ImagePosition = (InfoPanelImagePositions)Enum.Parse(typeof(InfoPanelImagePositions), record["bitmap_position"].ToString());
					}
				}
				else
				{
					// A missing bitmap record, or an IMAGE value that is not a Bitmap, leaves the
					// panel without an image, but the position is still parsed. Otherwise the
					// panel gets its own new Bitmap built from the stored one.
					DbDataRecord bitmapRecord = Bitmaps.GetRecordByID(Convert.ToInt32(record["bitmap_id"]));
					Bitmap image = (bitmapRecord != null) ? bitmapRecord["IMAGE"] as Bitmap : null;
					panel.Image = (image != null) ? new Bitmap(image) : null;
					panel.ImagePosition = (InfoPanelImagePositions)Enum.Parse(typeof(InfoPanelImagePositions), record["bitmap_position"].ToString());
				}
				// function_num is required. When data_id is null, FunctionParameter keeps its
				// previous value.
				panel.FunctionCode = Convert.ToInt32(record["function_num"]);
				if (record["data_id"] != DBNull.Value)
				{
					panel.FunctionParameter = Convert.ToInt32(record["data_id"]);
				}
			}
			else
			{
				panel.BackColor = Color.White;
				panel.ForeColor = Color.Black;
				panel.BorderColor = Color.DimGray;
				panel.InfoText = new string[]
				{
					record["text_lookup"].ToString()
				};
				panel.Font = new Font("Arial narrow", 9f, FontStyle.Regular);
				panel.Image = null;
			}
            // A record without an apply_skin field counts as false, so any skin shown on the panel
            // is cleared.
            bool applySkin = record.FieldPresent("apply_skin") && SafeConvert.ToBoolean(record["apply_skin"]);
            RefreshPanelSkin(panel, applySkin);
		}

		/// <summary>
		/// Configures a graphic shape from its record. A null fill or border colour becomes
		/// Transparent.
		/// </summary>
		public void AssignEnhancedGraphicProperties(PosGraphicControl graphic, DbDataRecord record)
		{
			graphic.GraphicID = record.ID;
			if (record["fill_color"] == DBNull.Value)
			{
				graphic.FillColor = Color.Transparent;
			}
			else
			{
				graphic.FillColor = ColorsHelper.GetColor(record["fill_color"]);
			}
			if (record["border_color"] == DBNull.Value)
			{
				graphic.BorderColor = Color.Transparent;
			}
			else
			{
				graphic.BorderColor = ColorsHelper.GetColor(record["border_color"]);
			}
			// The enum fields are stored as integers, which are converted to a string and then
			// parsed. A stored number with no matching member still parses and yields that raw
			// value.
			graphic.GraphicType = (PosGraphicControl.GraphicTypes)Enum.Parse(typeof(PosGraphicControl.GraphicTypes), SafeConvert.ToInt32(record["graphic_type"]).ToString());
			graphic.Radius = SafeConvert.ToInt32(record["radius"], 10);
			graphic.ArrowShape = (ArrowDirection)Enum.Parse(typeof(ArrowDirection), SafeConvert.ToInt32(record["arrow_shape"]).ToString());
			graphic.LineDirection = (PosGraphicControl.LineDirections)Enum.Parse(typeof(PosGraphicControl.LineDirections), SafeConvert.ToInt32(record["line_direction"]).ToString());
			graphic.BorderWidth = SafeConvert.ToInt32(record["border_width"]);
		}

		/// <summary>
		/// The record only places the area on the keyboard; its abc_area_id points to the abc_areas
		/// row that holds the logical settings. When that row is missing, only PosAbcAreaID is set
		/// and every other property keeps its previous value.
		/// </summary>
		public void AssignEnhancedAbcAreaProperties(PosAbcArea posAbcArea, DbDataRecord record)
		{
			posAbcArea.PosAbcAreaID = record.ID;
			DbDataRecord dbDataRecord = Globals.SelectRecord("abc_areas", SafeConvert.ToInt32(record["abc_area_id"]));
			if (dbDataRecord == null)
			{
				return;
			}
			posAbcArea.LogicalAbcAreaID = dbDataRecord.ID;
			posAbcArea.ScrollMode = (PosAbcArea.ScrollModes)SafeConvert.ToInt32(dbDataRecord["scroll_mode"]);
			// The back colour is written only while DisplaySkinCheckbox is false. A null stored
			// colour gives Transparent.
			if (!posAbcArea.DisplaySkinCheckbox)
			{
				if (dbDataRecord["background_color"] != DBNull.Value)
				{
					posAbcArea.BackColor = ColorsHelper.GetColor(dbDataRecord["background_color"]);
				}
				else
				{
					posAbcArea.BackColor = Color.Transparent;
				}
			}
			// draw_borders true gives FixedSingle; false or missing gives None.
			posAbcArea.BorderStyle = ((!SafeConvert.ToBoolean(dbDataRecord["draw_borders"])) ? BorderStyle.None : BorderStyle.FixedSingle);
		}

		/// <summary>
		/// Configures a device area from its record. Unlike panels, font_attributes is cast from an
		/// integer rather than parsed from text, and a null bg_color falls back to Transparent
		/// through GetSavedOrDefault.
		/// </summary>
		public void AssignEnhancedDeviceAreaProperties(PosDeviceArea deviceArea, DbDataRecord record)
		{
			deviceArea.DrawDashBorder = true;
			deviceArea.PosDeviceAreaID = record.ID;
			deviceArea.PosDeviceAreaFontName = SafeConvert.ToString(record["font_name"]);
			deviceArea.PosDeviceAreaFontSize = Convert.ToSingle(record["font_size"]);
			deviceArea.PosDeviceAreaFontStyle = (FontStyle)SafeConvert.ToInt32(record["font_attributes"]);
			deviceArea.PosDeviceAreaBackground = ColorsHelper.GetSavedOrDefault(record["bg_color"], Color.Transparent);
			deviceArea.PosDeviceAreaForeground = ColorsHelper.GetColor(record["fg_color"]);
			deviceArea.PosDeviceImageSize = SafeConvert.ToInt32(record["image_size"]);
			
			// Each of the four status colours is combined with its own opacity field by the area's
			// GetColorWithOpacity.
			deviceArea.PosDeviceOkColor = deviceArea.GetColorWithOpacity(ColorsHelper.GetColor(record["ok_color"]), SafeConvert.ToInt32(record["ok_color_opacity"]));

			deviceArea.PosDeviceWarningColor = deviceArea.GetColorWithOpacity(ColorsHelper.GetColor(record["warning_color"]), SafeConvert.ToInt32(record["warning_color_opacity"]));
			
			deviceArea.PosDeviceErrorColor = deviceArea.GetColorWithOpacity(ColorsHelper.GetColor(record["error_color"]), SafeConvert.ToInt32(record["error_color_opacity"]));
			
			deviceArea.PosDeviceDisabledColor = deviceArea.GetColorWithOpacity(ColorsHelper.GetColor(record["disabled_color"]), SafeConvert.ToInt32(record["disabled_color_opacity"]));

			// Each child row becomes a PosDeviceItemType holding exactly one PosDeviceItem, which
			// is named by the type's text and marked Ok. When the child table is absent,
			// DeviceTypes is not assigned and keeps its previous list.
			DbDataTable dbDataTable = record.GetTable(DeviceAreaItems.DbTableName);
			if (dbDataTable != null)
			{
				List<PosDeviceItemType> list = new List<PosDeviceItemType>();
				foreach (DbDataRecord deviceTypeRecord in dbDataTable.GetRecords())
				{
					PosDeviceItemType posDeviceItemType = new PosDeviceItemType();
					posDeviceItemType.DeviceType = SafeConvert.ToInt32(deviceTypeRecord["device_type"]);
					posDeviceItemType.Order = SafeConvert.ToInt32(deviceTypeRecord["order_num"]);
					posDeviceItemType.ShowText = SafeConvert.ToBoolean(deviceTypeRecord["show_text"]);
					posDeviceItemType.DeviceText = SafeConvert.ToString(deviceTypeRecord["device_text"]);
					// The icon is set only when the id, its bitmap record and an Image value all
					// exist, and the type receives its own copy of that image.
					int? customIconId = SafeConvert.ToNullableInt32(deviceTypeRecord["custom_bitmap_id"]);
					if (customIconId != null)
					{
						DbDataRecord recordByID = Bitmaps.GetRecordByID(customIconId.Value);
						if (recordByID != null)
						{
							Image image = recordByID["image"] as Image;
							if (image != null)
							{
								posDeviceItemType.Icon = new Bitmap(image);
							}
						}
					}
					posDeviceItemType.Devices.Add(new PosDeviceItem(posDeviceItemType)
					{
						DeviceName = posDeviceItemType.DeviceText,
						Status = DeviceAreaItemStatus.Ok
					});
					list.Add(posDeviceItemType);
				}
				deviceArea.DeviceTypes = list;
			}
		}

		/// <summary>
		/// The order matters: the destination's record is deleted before the copy carrying its ID
		/// is added, so the table never holds two records with that ID. The source record is
		/// fetched before the delete, so copying an element onto itself still works. The four Copy
		/// methods below follow the same pattern for their own tables.
		/// </summary>
		public void CopyEnhancedKeyProperties(int sourceButtonID, PosButton2 destinationButton)
		{
			DbDataRecord keyRecord = GetKeyRecord(sourceButtonID);
			Keys.DeleteRecord(destinationButton.KeyID);
			DbDataRecord dbDataRecord = keyRecord.Copy();
			dbDataRecord["ID"] = destinationButton.KeyID;
			Keys.AddRecord(dbDataRecord);
		}

		public void CopyInfoPanelProperties(int sourcePanelID, PosInfoPanel destinationPanel)
		{
			DbDataRecord infoPanelRecord = GetInfoPanelRecord(sourcePanelID);
			InfoPanels.DeleteRecord(destinationPanel.PanelID);
			DbDataRecord dbDataRecord = infoPanelRecord.Copy();
			dbDataRecord["ID"] = destinationPanel.PanelID;
			InfoPanels.AddRecord(dbDataRecord);
		}

		public void CopyGraphicControlProperties(int sourceGraphicID, PosGraphicControl destinationGraphicControl)
		{
			DbDataRecord graphicControlRecord = GetGraphicControlRecord(sourceGraphicID);
			GraphicControls.DeleteRecord(destinationGraphicControl.GraphicID);
			DbDataRecord dbDataRecord = graphicControlRecord.Copy();
			dbDataRecord["ID"] = destinationGraphicControl.GraphicID;
			GraphicControls.AddRecord(dbDataRecord);
		}

		public void CopyAbcAreaProperties(int sourceAbcAreaID, PosAbcArea destinationAbcArea)
		{
			DbDataRecord abcAreaRecord = GetAbcAreaRecord(sourceAbcAreaID);
			AbcAreas.DeleteRecord(destinationAbcArea.PosAbcAreaID);
			DbDataRecord dbDataRecord = abcAreaRecord.Copy();
			dbDataRecord["ID"] = destinationAbcArea.PosAbcAreaID;
			AbcAreas.AddRecord(dbDataRecord);
		}

		public void CopyDeviceAreaProperties(int sourceDeviceAreaID, PosDeviceArea destinationDeviceArea)
		{
			DbDataRecord deviceAreaRecord = GetDeviceAreaRecord(sourceDeviceAreaID);
			DeviceAreas.DeleteRecord(destinationDeviceArea.PosDeviceAreaID);
			DbDataRecord dbDataRecord = deviceAreaRecord.Copy();
			dbDataRecord["ID"] = destinationDeviceArea.PosDeviceAreaID;
			DeviceAreas.AddRecord(dbDataRecord);
		}

		/// <summary>
		/// The button shows key_text from the key record. That text is replaced by the key_text of
		/// the translation row whose language_id equals LanguageID, when such a row exists.
		/// </summary>
		public void RefreshEnhancedKeyTranslation(PosButton2 button)
		{
			DbDataRecord keyRecord = GetKeyRecord(button.KeyID);
			string text = keyRecord["key_text"].ToString();
			if (keyRecord.TablesCount > 0)
			{
				DbDataTable table = keyRecord.GetTable(TranslationsTableName);
				if (table != null)
				{
					DbDataRecord recordByFieldValue = table.GetRecordByFieldValue("language_id", LanguageID);
					if (recordByFieldValue != null)
					{
						text = recordByFieldValue["key_text"].ToString();
					}
				}
			}
			button.Text = text;
		}
		
		/// <summary>
		/// For both text and title_text, the value from the panel record is replaced by the
		/// translation record's description when that description is present and not empty. Unlike
		/// AssignEnhancedPanelProperties, InfoText is set here as a single-element array without
		/// splitting.
		/// </summary>
		public void RefreshInfoPanelTranslation(PosInfoPanel infoPanel)
		{
			DbDataRecord infoPanelRecord = GetInfoPanelRecord(infoPanel.PanelID);
			string[] array = new string[]
			{
				"text",
				"title_text"
			};
			for (int i = 0; i < array.Length; i++)
			{
				string fieldname = array[i];


                string text = infoPanelRecord[fieldname].ToString();

                DbDataTable table = infoPanelRecord.GetTable(InfoPanelsTranslationsTableName);
                if (table != null)
                {


					var rec = this.GetTranslationRec(table, fieldname, false);
					if (rec?.FieldPresent("description") == true && !string.IsNullOrEmpty(SafeConvert.ToString(rec["description"])))
					{
						text = rec["description"].ToString();
					}
				}

                switch (fieldname)
                {
                    case "text":
                        infoPanel.InfoText = new string[] { text };
                        break;

                    case "title_text":
                        infoPanel.Title = text;
                        break;
                }
            }

		}

		/// <summary>
		/// Every keyboard type writes keyboardID into the keys' foreign key field. Macro keyboards
		/// also drop each key whose FUNCTION_NUM is 0 before saving.
		/// </summary>
		public void SaveKeyboard()
		{
			if (Keys != null)
			{
				switch (KeyboardType)
				{
					case KeyboardConfig.KeyboardTypes.EnhancedPopupLayer:
					case KeyboardConfig.KeyboardTypes.EnhancedPocketPCPopup:
						Keys[Keys.ForeignKeyField] = this.keyboardID;
						break;
					case KeyboardConfig.KeyboardTypes.Macro:
						{
							Keys[Keys.ForeignKeyField] = this.keyboardID;
							List<DbDataRecord> list = new List<DbDataRecord>();
							// Matching records are collected first and deleted in a second loop,
							// so the table is not changed while it is being enumerated.
							// Convert.ToInt32 throws if FUNCTION_NUM is DBNull.
							using (IEnumerator<DbDataRecord> enumerator = Keys.GetRecords().GetEnumerator())
							{
								while (enumerator.MoveNext())
								{
									DbDataRecord current = enumerator.Current;
									if (Convert.ToInt32(current["FUNCTION_NUM"]) == 0)
									{
										list.Add(current);
									}
								}
							}
							using (List<DbDataRecord>.Enumerator deleteEnumerator = list.GetEnumerator())
							{
								while (deleteEnumerator.MoveNext())
								{
									DbDataRecord recordToDelete = deleteEnumerator.Current;
									Keys.DeleteRecord(recordToDelete);
								}
								// This break leaves the switch after the using block has disposed
								// the enumerator.
								break;
							}
						}
					default:
						Keys[Keys.ForeignKeyField] = this.keyboardID;
						break;
				}
                // Records on read-only layers are removed before the update, so those layers are
                // not written back.
                RemoveReadOnlyLayerRecords(Keys);
                Globals.UpdateTable(Keys.CompressObject(CompressionLevel.Optimal));
			}

            // Layer parameters are saved for every keyboard type and are sent uncompressed, unlike
            // the other tables.
            if (LayerParameters != null)
            {
                RemoveReadOnlyLayerRecords(LayerParameters);
                Globals.UpdateTable(LayerParameters);
            }
            // Panels, graphics, ABC areas and device areas are saved only for the four enhanced
            // types listed here. Tables of other types are left unsaved.
            if (InfoPanels != null)
			{
                if (KeyboardType == KeyboardTypes.EnhancedTouch ||
                    KeyboardType == KeyboardTypes.EnhancedPopupLayer ||
                    KeyboardType == KeyboardTypes.EnhancedPocketPC ||
                    KeyboardType == KeyboardTypes.EnhancedPocketPCPopup)
                {
                    InfoPanels[InfoPanels.ForeignKeyField] = this.keyboardID;
                    RemoveReadOnlyLayerRecords(InfoPanels);
                    Globals.UpdateTable(InfoPanels.CompressObject(CompressionLevel.Optimal));
				}

			}
			if (GraphicControls != null)
			{
                if (KeyboardType == KeyboardTypes.EnhancedTouch ||
                    KeyboardType == KeyboardTypes.EnhancedPopupLayer ||
                    KeyboardType == KeyboardTypes.EnhancedPocketPC ||
                    KeyboardType == KeyboardTypes.EnhancedPocketPCPopup)
                {
                    GraphicControls[GraphicControls.ForeignKeyField] = this.keyboardID;
                    RemoveReadOnlyLayerRecords(GraphicControls);
                    Globals.UpdateTable(GraphicControls.CompressObject(CompressionLevel.Optimal));
				}

			}
			if (AbcAreas != null)
			{
                if (KeyboardType == KeyboardTypes.EnhancedTouch ||
                    KeyboardType == KeyboardTypes.EnhancedPopupLayer ||
                    KeyboardType == KeyboardTypes.EnhancedPocketPC ||
                    KeyboardType == KeyboardTypes.EnhancedPocketPCPopup)
                {
                    AbcAreas[AbcAreas.ForeignKeyField] = this.keyboardID;
                    RemoveReadOnlyLayerRecords(AbcAreas);
                    Globals.UpdateTable(AbcAreas.CompressObject(CompressionLevel.Optimal));
				}
			}
			if (DeviceAreas != null)
			{
                if (KeyboardType == KeyboardTypes.EnhancedTouch ||
                    KeyboardType == KeyboardTypes.EnhancedPopupLayer ||
                    KeyboardType == KeyboardTypes.EnhancedPocketPC ||
                    KeyboardType == KeyboardTypes.EnhancedPocketPCPopup)
                {
                    DeviceAreas[DeviceAreas.ForeignKeyField] = this.keyboardID;
                    RemoveReadOnlyLayerRecords(DeviceAreas);
                    Globals.UpdateTable(DeviceAreas.CompressObject(CompressionLevel.Optimal));
				}
			}
		}

        /// <summary>
        /// Nothing happens when readOnlyLayers is null or empty, because a null Count compares
        /// false, or when the table has no LAYER_NUM field. Example: with readOnlyLayers {2} and
        /// records on layers 1, 2 and 2, the two layer-2 records are removed. Removal runs after
        /// the scan so the table is not changed mid-enumeration.
        /// </summary>
        private void RemoveReadOnlyLayerRecords(DbDataTable table)
        {
            if (readOnlyLayers?.Count > 0 && table.FieldPresent("LAYER_NUM"))
            {
                var rrecs = new List<DbDataRecord>();
                foreach (DbDataRecord rec in table)
                {
                    if (readOnlyLayers.Contains(SafeConvert.ToInt32(rec["LAYER_NUM"])))
                    {
                        rrecs.Add(rec);
                    }
                }
                foreach (var rrec in rrecs)
                {
                    table.RemoveRecord(rrec);
                }
            }
        }

		/// <summary>
		/// Returns true only when at least one loaded table has modifications and the user answers
		/// No to discarding them. It returns false when nothing changed or when the user agrees to
		/// discard. Null tables are skipped, and the check stops at the first modified table.
		/// </summary>
		public bool KeyboardModified()
		{
			if ((Keys != null && Keys.IsDataModified(null, false)) || (LayerParameters != null && LayerParameters.IsDataModified(null, false)) || (InfoPanels != null && InfoPanels.IsDataModified(null, false)) || (GraphicControls != null && GraphicControls.IsDataModified(null, false)) || (AbcAreas != null && AbcAreas.IsDataModified(null, false)) || (DeviceAreas != null && DeviceAreas.IsDataModified(null, false)))
			{
				if (QUAVORIXMessageBox.Show(ConfigForm, Trl.T("Do you want to discard all modifications?"), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Refresh repaints the form before its client area is copied from the screen device
		/// context into memoryImage. Any earlier capture is disposed, and both device contexts are
		/// released before their Graphics objects are disposed.
		/// </summary>
		private void CaptureFormBmp(Form form)
		{
			form.Refresh();
			Graphics graphics = form.CreateGraphics();
			this.memoryImage?.Dispose();
			this.memoryImage = new Bitmap(form.ClientSize.Width, form.ClientSize.Height, graphics);
			Graphics imageGraphics = Graphics.FromImage(this.memoryImage);
			IntPtr hdc = graphics.GetHdc();
			IntPtr imageHdc = imageGraphics.GetHdc();
			KeyboardConfig.BitBlt(imageHdc, 0, 0, form.ClientRectangle.Width, form.ClientRectangle.Height, hdc, 0, 0, 13369376);
			graphics.ReleaseHdc(hdc);
			imageGraphics.ReleaseHdc(imageHdc);
			imageGraphics.Dispose();
			graphics.Dispose();
		}

		/// <summary>
		/// Example: a page 1100 wide gives a margin of 1100/30 = 36 by integer division. The
		/// description is drawn at (36, 18), and titleGap is half the text's measured height.
		/// </summary>
		private void pd_PrintPage(object sender, PrintPageEventArgs e)
		{
			Rectangle pageBounds = e.PageBounds;
			int pageMargin = pageBounds.Width / 30;
			Font font = new Font("Arial", 12f);
			e.Graphics.DrawString(this.keyboardDescription, font, Brushes.Black, pageMargin, pageMargin / 2f);
			int titleGap = Convert.ToInt32(e.Graphics.MeasureString(this.keyboardDescription, font).Height * 0.5f);
			font.Dispose();
			pageBounds.X += pageMargin;
			pageBounds.Width -= pageMargin * 2;
			pageBounds.Y += pageMargin + titleGap;
			// Height follows the captured image's aspect ratio scaled to the printable width, less
			// the title gap. Example: width 1000, image 800x400, titleGap 10 gives 1000*400/800-10 =
			// 490.
			pageBounds.Height = pageBounds.Width * this.memoryImage.Height / this.memoryImage.Width - titleGap;
			// Example: with a page bottom of 850, a margin of 36 and an image bottom of 900, the
			// height shrinks by 900 - 850 + 36 = 86, so the bottom lands at 814. Only the height
			// changes, so DrawImage then squeezes the image vertically instead of shrinking it
			// proportionally.
			if (pageBounds.Bottom > e.PageBounds.Bottom - pageMargin)
			{
				pageBounds.Height -= pageBounds.Bottom - e.PageBounds.Bottom + pageMargin;
			}
			e.Graphics.DrawImage(this.memoryImage, pageBounds);
		}

		/// <summary>
		/// The page is set to landscape before the dialog opens, and the chosen settings stay on
		/// the same printDocument. The form is captured only after the dialog returns OK and before
		/// the preview opens, and pd_PrintPage draws each page from that capture.
		/// </summary>
		public void PrintKeyboard(Form form)
		{
			PrintDialog printDialog = new PrintDialog();
			PrintDocument printDocument = new PrintDocument();
			printDocument.DocumentName = keyboardDescription;
			printDocument.DefaultPageSettings.Landscape = true;
			printDocument.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
			printDialog.Document = printDocument;
			printDialog.UseEXDialog = true;
			if (printDialog.ShowDialog(form) == DialogResult.OK)
			{
				CaptureFormBmp(form);
				PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
				printPreviewDialog.Document = printDocument;
				printPreviewDialog.ShowDialog();
				printPreviewDialog.Dispose();
			}
			printDocument.Dispose();
			printDialog.Dispose();
		}

		/// <summary>
		/// Forwards the call to whichever designer forms currently exist.
		/// </summary>
		public void InvalidateSearchCombos()
		{
			if (designerForm != null)
			{
				designerForm.InvalidateSearchCombos();
			}
			if (enhancedDesignerForm != null)
			{
				enhancedDesignerForm.InvalidateSearchCombos();
			}
		}

		/// <summary>
		/// When any record exists, the first one is returned whatever popupID is given; popupID is
		/// used only for a newly created record. The new record is added to LayerParameters before
		/// it is returned.
		/// </summary>
		public DbDataRecord GetPopupLayerParametersRecord(int popupID)
		{
			if (LayerParameters.RecordCount > 0)
			{
				return LayerParameters.GetRecord(0);
			}
			DbDataRecord record = new DbDataRecord("popup_layer_parameters");
			record.ID = GetNewRecordID("popup_layer_parameters");
			record["popup_layer_id"] = popupID;
			record["bitmap_id"] = DBNull.Value;
			record["SELLING_LIST_X"] = DBNull.Value;
			record["SELLING_LIST_Y"] = DBNull.Value;
			record["SELLING_LIST_WIDTH"] = DBNull.Value;
			record["SELLING_LIST_HEIGHT"] = DBNull.Value;
			record["SELLING_LIST_SCROLLSIZE"] = DBNull.Value;
			record["selling_list_scalefont"] = false;
			record["selling_list_backcolor"] = DBNull.Value;
			record["selling_list_altcolor"] = DBNull.Value;
			record["BACKGROUND_COLOR_1"] = DBNull.Value;
			record["BACKGROUND_COLOR_2"] = DBNull.Value;
			record["BITMAP_ID"] = DBNull.Value;
			record["BITMAP_POSITION"] = DBNull.Value;
			record["OP_DISPLAY_X"] = DBNull.Value;
			record["OP_DISPLAY_Y"] = DBNull.Value;
			record["OP_DISPLAY_WIDTH"] = DBNull.Value;
			record["OP_DISPLAY_HEIGHT"] = DBNull.Value;
			record["OP_DISPLAY_FGCOLOR"] = DBNull.Value;
			record["OP_DISPLAY_BGCOLOR"] = DBNull.Value;
			LayerParameters.AddRecord(record);
			return record;
		}

		/// <summary>
		/// The parameters record of one layer of a till (template); the first record with that
		/// layer number, whatever template it comes from (inherited layers come from the owner
		/// template). A new record with empty values is added when the layer has none.
		/// </summary>
		public DbDataRecord GetTillLayerParametersRecord(int layerNum, int tillID)
		{
			foreach (DbDataRecord rec in LayerParameters)
				if (Convert.ToInt32(rec["layer_num"]) == layerNum)
					return rec;
			// A new till layer record gets all three optional field groups, plus layer_num and a
			// null label.
			DbDataRecord record = NewLayerParametersRecord(tillID, true, true, true);
			record["layer_num"] = layerNum;
			record["label"] = DBNull.Value;
			LayerParameters.AddRecord(record);
			return record;
		}

		/// <summary>
		/// The parameters record of a custom keyboard: the one of the given layer, or the only one
		/// when no layer is chosen (layerNum -1). A new record gets only the fields of the
		/// elements the keyboard can hold.
		/// </summary>
		public DbDataRecord GetCustomLayerParametersRecord(int parentID, int layerNum, bool salesList, bool display, bool printButtons)
		{
			// With layerNum below 0, the first record is returned and its layer_num is never read,
			// thanks to short-circuit evaluation. With a chosen layer, Convert.ToInt32 throws on a
			// null layer_num.
			foreach (DbDataRecord rec in LayerParameters)
				if (layerNum < 0 || Convert.ToInt32(rec["layer_num"]) == layerNum)
					return rec;
			DbDataRecord record = NewLayerParametersRecord(parentID, salesList, display, printButtons);
			if (layerNum >= 0)
				record["layer_num"] = layerNum;
			LayerParameters.AddRecord(record);
			return record;
		}

		/// <summary>
		/// Builds the record but does not add it to the table; both callers add it themselves. The
		/// four background fields are always written; each flag adds its own group of null fields,
		/// and only selling_list_scalefont gets a real value, false.
		/// </summary>
		private DbDataRecord NewLayerParametersRecord(int parentID, bool salesList, bool display, bool printButtons)
		{
			DbDataRecord record = new DbDataRecord(LayerParameters.DbTableName);
			record.ID = GetNewRecordID(LayerParameters.DbTableName);
			record[LayerParameters.ForeignKeyField] = parentID;
			foreach (string field in new[] { "bitmap_id", "bitmap_position", "background_color_1", "background_color_2" })
				record[field] = DBNull.Value;
			if (salesList)
			{
				foreach (string field in new[] { "selling_list_x", "selling_list_y", "selling_list_width", "selling_list_height", "selling_list_scrollsize", "selling_list_backcolor", "selling_list_altcolor" })
					record[field] = DBNull.Value;
				record["selling_list_scalefont"] = false;
			}
			if (display)
				foreach (string field in new[] { "op_display_x", "op_display_y", "op_display_width", "op_display_height", "op_display_fgcolor", "op_display_bgcolor" })
					record[field] = DBNull.Value;
			if (printButtons)
				foreach (string field in new[] { "print_buttons_x", "print_buttons_y", "print_buttons_width", "print_buttons_height", "printbtn_bg_color", "printbtn_fg_color" })
					record[field] = DBNull.Value;
			return record;
		}

		/// <summary>
		/// Shows the current skin on a key whose record asks for it, and takes it off otherwise.
		/// </summary>
		private void RefreshButtonSkin(PosButton2 button, bool applySkin)
		{
			DbDataRecord skin = applySkin ? GetCurrentSkinRecord() : null;
			if (skin != null)
				button.AssignSkinData(skin);
			else
				button.ClearSkinData();
			// The checkbox shows only when a skin record was actually found. With applySkin true
			// but no current skin, the skin is cleared just as when applySkin is false.
			button.DisplaySkinCheckbox = skin != null;
		}

		/// <summary>
		/// Same for an information panel, with the skin's information panel fields.
		/// </summary>
		private void RefreshPanelSkin(PosInfoPanel panel, bool applySkin)
		{
			DbDataRecord skin = applySkin ? GetCurrentSkinRecord() : null;
			if (skin != null)
				panel.AssignSkinData(skin["info_title_font_name"], skin["info_title_bg_color"], skin["info_title_fg_color"], skin["info_cont_font_name"],
					skin["info_cont_bg_color"], skin["info_cont_fg_color"], skin["info_border_style"], skin["info_cont_border_color"]);
			else
				panel.ClearSkinData();
			panel.DisplaySkinCheckbox = skin != null;
		}

		/// <summary>Fills an empty layer with the classic layout.</summary>
		public void AutofillClassic(DbDataRecord layerRec)
		{
			// The autofiller is created on first use and reused by later calls of both autofill
			// methods.
			ReportAutofill((autofiller ??= new KeyboardConfigAutofiller(this)).AutofillClassic(layerRec));
		}

		/// <summary>Fills an empty layer with the top selling articles layout.</summary>
		public void AutofillTopSelling(DbDataRecord layerRec)
		{
			ReportAutofill((autofiller ??= new KeyboardConfigAutofiller(this)).AutofillTopSelling(layerRec));
		}

		/// <summary>
		/// Only the NotEmpty and GenericError results show a message; any other result passes
		/// silently.
		/// </summary>
		private void ReportAutofill(KeyboardConfigAutofiller.AutofillResult result)
		{
			if (result == KeyboardConfigAutofiller.AutofillResult.NotEmpty)
				QUAVORIXMessageBox.Show(ConfigForm, Trl.T("Only an empty layer can be filled automatically"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			else if (result == KeyboardConfigAutofiller.AutofillResult.GenericError)
				QUAVORIXMessageBox.Show(ConfigForm, Trl.T("The layer could not be filled automatically"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
    }
}
