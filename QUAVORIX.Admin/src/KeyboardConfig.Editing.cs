/*
 * Opens designer dialogs for grid keys and for freely placed buttons, info panels, graphic
 * controls, ABC areas and device areas, copies each confirmed result back into its in-memory
 * record table, and repaints the on-screen control from that record. Grid keys are found by key
 * number plus layer. The enhanced controls carry a record ID that every method here resolves,
 * writes back onto the control, and relies on for later edits, moves and deletes. Drag-drop copies
 * or swaps record contents between two grid keys. Layer copying replaces a destination layer's
 * keys, panels, graphic controls and ABC areas with fresh copies from a source layer.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Extensions;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Extensions;

namespace QUAVORIX.Admin
{
   public partial class KeyboardConfig : IDisposable
   {
      /// <summary>
      /// Opens the key designer for a grid key on the current layer. On Yes or OK it writes the
      /// result into the key's record and repaints the button. Only OK goes on to copy the edited
      /// record to the same key number on every other layer that already has at least one assigned
      /// function.
      /// </summary>
      private void grid_KeyClick(ButtonGrid grid, PosButton2 button)
      {
         DbDataRecord keyRecord = GetKeyRecord(button.GetKeyNum(), CurrentLayer);
         int width;
         int height;
         // The grid reports this key number's button size, and the designer receives it along with
         // the record and the current layer's read-only state.
         grid.ButtonSizes(button.GetKeyNum(), out width, out height);
         // A null readOnlyLayers set counts as no read-only layers at all.
         bool currentLayerIsReadOnly = readOnlyLayers?.Contains(CurrentLayer) ?? false;
         designerForm.SetButtonParameters(keyRecord, LanguageID, width, height, currentLayerIsReadOnly);
         DialogResult dialogResult = designerForm.ShowDialog(ConfigForm);
         if (dialogResult == DialogResult.Yes || dialogResult == DialogResult.OK)
         {
            // A function of 0 from the designer clears the key's parameters instead of copying the
            // new definition into the record.
            if (designerForm.GetFunction() == 0)
            {
               CleanKeyParameters(keyRecord);
            }
            else
            {
               CopyDefinition(keyRecord);
            }
            // Only for non-macro keyboards whose key has a non-empty data_id and function number
            // 56, the referenced macro is checked. Every macro row with function_num 30 must point
            // at a popup layer of the current PopupType. An empty data_id skips the check
            // entirely.
            if (KeyboardType != KeyboardTypes.Macro && keyRecord["data_id"].ToString() != "")
            {
               int macroId = Convert.ToInt32(keyRecord["data_id"]);
               if (Convert.ToInt32(keyRecord["function_num"]) == 56)
               {
                  // Each data_id returned by this query is compared against the IDs of popup
                  // layers of the current type selected next.
                  DbDataTable dbDataTable = Globals.SelectTable("SELECT data_id FROM macro_keys WHERE macro_id = " + macroId + "AND function_num = 30");
                  DbDataTable popupLayers = Globals.SelectTable("SELECT id FROM popup_layers WHERE popup_type = " + (int)PopupType);
                  foreach (DbDataRecord item in dbDataTable)
                  {
                     int popupLayerId = Convert.ToInt32(item["data_id"]);
                     // At the first ID with no matching popup layer, a warning is shown and the
                     // key is cleared. The method then returns before the button is repainted and
                     // before any copying to other layers, even if the dialog returned OK.
                     if (popupLayers.GetRecordByFieldValue("ID", popupLayerId) == null)
                     {
                        QUAVORIXMessageBox.Show(Trl.T("The macro contains a Popuplayer not valid for this till/popup type."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        CleanKeyParameters(keyRecord);
                        return;
                     }
                  }
               }
            }
            // Reached for both Yes and OK, so the button always reflects the record after a
            // confirmed edit or clear.
            grid.AssignKeyProperties(button, keyRecord, Bitmaps, ShowGraphics, SetGraphicalAttributes, TranslationsTableName);
         }
         // Yes ends the edit here. Only OK continues to copy the edited record onto the other
         // layers.
         if (dialogResult != DialogResult.OK)
         {
            return;
         }
         // Layers are numbered 1 to numLayers inclusive. The current layer is skipped because it
         // already holds the edit.
         for (int i = 1; i <= numLayers; i++)
         {
            if (i == CurrentLayer)
            {
               continue;
            }
            // flag becomes true as soon as any key record on layer i has a nonzero function_num,
            // so layers made only of empty keys are left untouched. Example: with numLayers 3 and
            // CurrentLayer 1, if layer 2 has one assigned key and layer 3 has none, only layer 2
            // receives the copy for this key number.
            bool flag = false;
            for (int j = 0; j < Keys.RecordCount; j++)
            {
               DbDataRecord record = Keys.GetRecord(j);
               if (Convert.ToInt32(record["layer_num"]) == i && Convert.ToInt32(record["function_num"]) != 0)
               {
                  flag = true;
                  break;
               }
            }
            if (flag)
            {
               // The record for the same key number on layer i is overwritten with the data of the
               // just-edited record.
               DbDataRecord keyRecord2 = GetKeyRecord(button.GetKeyNum(), i);
               CopyRecordData(keyRecord, keyRecord2);
            }
         }
      }

      /// <summary>
      /// Moves a key definition between two grid buttons on the current layer; the buttons may sit
      /// in different grids, since each button's own parent is used. With copy set, the drop key
      /// takes the drag key's data and the drag key keeps its own. Otherwise the two records
      /// exchange their contents. Both buttons are repainted afterwards.
      /// </summary>
      private void grid_DragDrop(PosButton2 dragButton, PosButton2 dropButton, bool copy)
      {
         // Each Parent is cast to ButtonGrid, so both buttons must sit directly in a ButtonGrid or
         // the cast throws InvalidCastException.
         ButtonGrid buttonGrid = (ButtonGrid)dragButton.Parent;
         ButtonGrid buttonGrid2 = (ButtonGrid)dropButton.Parent;
         DbDataRecord keyRecord = GetKeyRecord(dragButton.GetKeyNum(), CurrentLayer);
         DbDataRecord keyRecord2 = GetKeyRecord(dropButton.GetKeyNum(), CurrentLayer);
         if (copy)
         {
            CopyRecordData(keyRecord, keyRecord2);
         }
         else
         {
            // The temporary record keeps the drag key's original data. Without it, copying the
            // drop data into the drag record would lose what the drop key must then receive.
            DbDataRecord record = new DbDataRecord("");
            CopyRecordData(keyRecord, record);
            CopyRecordData(keyRecord2, keyRecord);
            CopyRecordData(record, keyRecord2);
         }
         if (SetGraphicalAttributes)
         {
            int width;
            int height;
            buttonGrid.ButtonSizes(dragButton.GetKeyNum(), out width, out height);
            buttonGrid2.ButtonSizes(dropButton.GetKeyNum(), out width, out height);
         }
         buttonGrid.AssignKeyProperties(dragButton, keyRecord, Bitmaps, ShowGraphics, SetGraphicalAttributes, TranslationsTableName);
         buttonGrid2.AssignKeyProperties(dropButton, keyRecord2, Bitmaps, ShowGraphics, SetGraphicalAttributes, TranslationsTableName);
      }

      /// <summary>
      /// Opens the enhanced designer for a freely placed button, resolved by its KeyID rather than
      /// by key number and layer. The button's KeyID is then set to the resolved record's ID,
      /// keeping control and record matched for later moves, edits and deletes. Yes and OK both
      /// copy the definition back and repaint the button.
      /// </summary>
      public void EnhancedButtonSetProperties(PosButton2 btn, int layerNum)
      {
         DbDataRecord keyRecord = GetKeyRecord(btn.KeyID);
         btn.KeyID = keyRecord.ID;
         // Only when bitType is 16 is the record's layer_num overwritten with the layerNum
         // argument before the dialog opens. Otherwise the stored layer is kept.
         if (bitType == 16)
         {
            keyRecord["layer_num"] = layerNum;
         }
         // Read-only state is judged on CurrentLayer, not on the layerNum argument.
         bool currentLayerIsReadOnly = readOnlyLayers?.Contains(CurrentLayer) ?? false;
         DbDataRecord currentSkinRecord = GetCurrentSkinRecord();
         enhancedDesignerForm.SetButtonParameters(keyRecord, currentSkinRecord, LanguageID, btn.Size, currentLayerIsReadOnly);
         DialogResult dialogResult = enhancedDesignerForm.ShowDialog(ConfigForm);
         if (dialogResult == DialogResult.Yes || dialogResult == DialogResult.OK)
         {
            CopyEnhKeyDefinition(keyRecord);
            if (btn != null)
            {
               PosButton2 btn2 = btn;
               AssignEnhancedKeyProperties(btn2, keyRecord);
            }
         }
      }

      /// <summary>
      /// Follows the same steps as the button editor for an info panel resolved by PanelID, passing
      /// the current skin record and the panel's size. Unlike the button editor, only OK applies
      /// the changes; Yes or any other result leaves record and panel as they were.
      /// </summary>
      public void EnhancedInfoPanelSetProperties(PosInfoPanel pnl, int layerNum)
      {
         DbDataRecord infoPanelRecord = GetInfoPanelRecord(pnl.PanelID);
         pnl.PanelID = infoPanelRecord.ID;
         if (bitType == 16)
         {
            infoPanelRecord["layer_num"] = layerNum;
         }
         bool currentLayerIsReadOnly = readOnlyLayers?.Contains(CurrentLayer) ?? false;
         DbDataRecord currentSkinRecord = GetCurrentSkinRecord();
         enhancedInfoDefinitionForm.SetPanelParameters(infoPanelRecord, currentSkinRecord, LanguageID, pnl.Size, currentLayerIsReadOnly);
         if (enhancedInfoDefinitionForm.ShowDialog(ConfigForm) == DialogResult.OK)
         {
            CopyEnhPanelDefinition(infoPanelRecord);
            AssignEnhancedPanelProperties(pnl, infoPanelRecord);
         }
      }

      /// <summary>
      /// Follows the same steps for a graphic control resolved by GraphicID. The form receives only
      /// the record, size and read-only flag, with no skin record or language. Only OK copies the
      /// definition back and repaints.
      /// </summary>
      public void EnhancedGraphicControlSetProperties(PosGraphicControl grc, int layerNum)
      {
         DbDataRecord graphicControlRecord = GetGraphicControlRecord(grc.GraphicID);
         grc.GraphicID = graphicControlRecord.ID;
         if (bitType == 16)
         {
            graphicControlRecord["layer_num"] = layerNum;
         }
         bool readOnly = readOnlyLayers?.Contains(CurrentLayer) ?? false;
         enhancedGraphicDefinitionForm.SetGraphicParameters(graphicControlRecord, grc.Size, readOnly);
         if (enhancedGraphicDefinitionForm.ShowDialog(ConfigForm) == DialogResult.OK)
         {
            CopyEnhGraphicDefinition(graphicControlRecord);
            AssignEnhancedGraphicProperties(grc, graphicControlRecord);
         }
      }

      /// <summary>
      /// Edits an ABC area and returns true when the dialog ends with OK, after copying and
      /// repainting. Otherwise the result depends on the logical ABC area: false if it was 0 before
      /// the dialog opened, else true unless the form reports 0 after closing. Example: 3 before
      /// and 0 after gives false; 3 before and 5 after gives true.
      /// </summary>
      public bool EnhancedAbcAreaSetProperties(PosAbcArea abcArea, int layerNum)
      {
         DbDataRecord abcAreaRecord = GetAbcAreaRecord(abcArea.PosAbcAreaID);
         abcArea.PosAbcAreaID = abcAreaRecord.ID;
         if (bitType == 16)
         {
            abcAreaRecord["layer_num"] = layerNum;
         }
         bool currentLayerIsReadOnly = readOnlyLayers?.Contains(CurrentLayer) ?? false;
         enhancedAbcAreaDefinitionForm.SetAbcAreaParameters(abcAreaRecord, currentLayerIsReadOnly);
         // Read before ShowDialog, so the later check sees the value loaded by
         // SetAbcAreaParameters rather than any change made in the dialog.
         int? num = enhancedAbcAreaDefinitionForm.GetLogicalAbcArea();
         DialogResult dialogResult = enhancedAbcAreaDefinitionForm.ShowDialog(ConfigForm);
         // apply_skin is taken from the form whatever the dialog result, but only when the record
         // has that field.
         if (abcAreaRecord.FieldPresent("apply_skin"))
         {
            abcArea.ApplySkin = enhancedAbcAreaDefinitionForm.GetApplySkinAbcArea();
         }
         if (dialogResult == DialogResult.OK)
         {
            CopyEnhAbcAreaDefinition(abcAreaRecord);
            AssignEnhancedAbcAreaProperties(abcArea, abcAreaRecord);
            return true;
         }
         if (num != null && num == 0)
         {
            return false;
         }
         // A null result compares unequal to 0 under lifted nullable comparison, so a null here
         // returns true.
         return enhancedAbcAreaDefinitionForm.GetLogicalAbcArea() != 0;
      }

      /// <summary>
      /// Follows the same steps for a device area resolved by PosDeviceAreaID. Only OK copies the
      /// definition and repaints the area.
      /// </summary>
      public void EnhancedDeviceAreaSetProperties(PosDeviceArea deviceArea, int layerNum)
      {
         DbDataRecord deviceAreaRecord = GetDeviceAreaRecord(deviceArea.PosDeviceAreaID);
         deviceArea.PosDeviceAreaID = deviceAreaRecord.ID;
         if (bitType == 16)
         {
            deviceAreaRecord["layer_num"] = layerNum;
         }
         bool currentLayerIsReadOnly = readOnlyLayers?.Contains(CurrentLayer) ?? false;
         enhancedDevDefinitionForm.SetDeviceAreaParameters(deviceAreaRecord, currentLayerIsReadOnly);
         if (enhancedDevDefinitionForm.ShowDialog(ConfigForm) == DialogResult.OK)
         {
            CopyEnhDeviceArea(deviceAreaRecord);
            AssignEnhancedDeviceAreaProperties(deviceArea, deviceAreaRecord);
         }
      }

      /// <summary>
      /// Replaces the destination layer's keys, info panels, graphic controls and ABC areas with
      /// copies of the source layer's records. Each copy is given destLayer and a new ID from
      /// GetNewRecordID. Device areas are not touched. Finally the till layer parameters for
      /// destLayer are replaced by a copy of sourceLayer's parameters that keeps the destination's
      /// old label.
      /// </summary>
      public void EnhancedLayerCopyToLayer(int tillID, int sourceLayer, int destLayer)
      {
         // Destination IDs are collected during each enumeration and deleted in a separate loop
         // afterwards. The same list is cleared and reused for each table.
         List<int> list = new List<int>();
         foreach (DbDataRecord key in Keys)
         {
            if (Convert.ToInt32(key["layer_num"]) == destLayer)
            {
               list.Add(key.ID);
            }
         }
         for (int i = 0; i < list.Count; i++)
         {
            Keys.DeleteRecord(list[i]);
         }
         list.Clear();
         foreach (DbDataRecord infoPanel in InfoPanels)
         {
            if (Convert.ToInt32(infoPanel["layer_num"]) == destLayer)
            {
               list.Add(infoPanel.ID);
            }
         }
         for (int j = 0; j < list.Count; j++)
         {
            InfoPanels.DeleteRecord(list[j]);
         }
         list.Clear();
         foreach (DbDataRecord graphicControl in GraphicControls)
         {
            if (Convert.ToInt32(graphicControl["layer_num"]) == destLayer)
            {
               list.Add(graphicControl.ID);
            }
         }
         for (int k = 0; k < list.Count; k++)
         {
            GraphicControls.DeleteRecord(list[k]);
         }
         list.Clear();
         foreach (DbDataRecord abcArea in AbcAreas)
         {
            if (Convert.ToInt32(abcArea["layer_num"]) == destLayer)
            {
               list.Add(abcArea.ID);
            }
         }
         for (int l = 0; l < list.Count; l++)
         {
            AbcAreas.DeleteRecord(list[l]);
         }
         // Deletion runs before copying. If sourceLayer equals destLayer, the copy loops find
         // nothing, because those records are already gone.
         foreach (DbDataRecord keyRecord in Keys)
         {
            if (Convert.ToInt32(keyRecord["layer_num"]) == sourceLayer)
            {
               DbDataRecord dbDataRecord = keyRecord.Copy();
               dbDataRecord["layer_num"] = destLayer;
               // The copy gets a fresh ID for this table, while the source record itself stays on
               // sourceLayer.
               dbDataRecord["ID"] = GetNewRecordID(Keys.DbTableName);
               Keys.AddRecord(dbDataRecord);
            }
         }
         foreach (DbDataRecord infoPanelRecord in InfoPanels)
         {
            if (Convert.ToInt32(infoPanelRecord["layer_num"]) == sourceLayer)
            {
               DbDataRecord dbDataRecord = infoPanelRecord.Copy();
               dbDataRecord["layer_num"] = destLayer;
               dbDataRecord["ID"] = GetNewRecordID(InfoPanels.DbTableName);
               InfoPanels.AddRecord(dbDataRecord);
            }
         }
         foreach (DbDataRecord graphicControlRecord in GraphicControls)
         {
            if (Convert.ToInt32(graphicControlRecord["layer_num"]) == sourceLayer)
            {
               DbDataRecord dbDataRecord = graphicControlRecord.Copy();
               dbDataRecord["layer_num"] = destLayer;
               dbDataRecord["ID"] = GetNewRecordID(GraphicControls.DbTableName);
               GraphicControls.AddRecord(dbDataRecord);
            }
         }
         foreach (DbDataRecord abcAreaRecord in AbcAreas)
         {
            if (Convert.ToInt32(abcAreaRecord["layer_num"]) == sourceLayer)
            {
               DbDataRecord dbDataRecord = abcAreaRecord.Copy();
               dbDataRecord["layer_num"] = destLayer;
               dbDataRecord["ID"] = GetNewRecordID(AbcAreas.DbTableName);
               AbcAreas.AddRecord(dbDataRecord);
            }
         }
         // The destination's label is read before its parameters record is deleted. A missing
         // field or DBNull leaves value null, which is written as DBNull on the new record.
         DbDataRecord tillLayerParametersRecord = GetTillLayerParametersRecord(destLayer, tillID);
         string value = null;
         if (tillLayerParametersRecord.FieldPresent("label") && tillLayerParametersRecord["label"] != DBNull.Value)
         {
            value = tillLayerParametersRecord["label"].ToString();
         }
         LayerParameters.DeleteRecord(tillLayerParametersRecord.ID);
         DbDataRecord obj = GetTillLayerParametersRecord(sourceLayer, tillID).Copy();
         // Example: copying layer 1 onto a labelled layer 3 gives layer 3 all of layer 1's
         // parameters except the label, which stays layer 3's own.
         obj["label"] = value ?? ((object)DBNull.Value);
         obj["ID"] = GetNewRecordID(LayerParameters.DbTableName);
         obj["layer_num"] = destLayer;
         LayerParameters.AddRecord(obj);
      }

      /// <summary>
      /// Each delete method removes a single record by ID from its table. The caller supplies the
      /// ID held on the matching control.
      /// </summary>
      public void DeleteKey(int keyID)
      {
         Keys.DeleteRecord(keyID);
      }

      public void DeleteInfoPanel(int panelID)
      {
         InfoPanels.DeleteRecord(panelID);
      }

      public void DeleteGraphicControl(int graphicID)
      {
         GraphicControls.DeleteRecord(graphicID);
      }

      public void DeleteAbcArea(int abcAreaID)
      {
         AbcAreas.DeleteRecord(abcAreaID);
      }

      public void DeleteDeviceArea(int deviceAreaID)
      {
         DeviceAreas.DeleteRecord(deviceAreaID);
      }

      /// <summary>
      /// Writes the button's current location and size into its record and sets the resolved record
      /// ID back on the button. The next four methods do the same for their control types.
      /// </summary>
      public void SetEnhancedButtonLocationSize(PosButton2 btn)
      {
         DbDataRecord keyRecord = GetKeyRecord(btn.KeyID);
         keyRecord["location_x"] = btn.Location.X;
         keyRecord["location_y"] = btn.Location.Y;
         keyRecord["width"] = btn.Size.Width;
         keyRecord["height"] = btn.Size.Height;
         btn.KeyID = keyRecord.ID;
      }

      public void SetInfoPanelLocationSize(PosInfoPanel pnl)
      {
         DbDataRecord infoPanelRecord = GetInfoPanelRecord(pnl.PanelID);
         infoPanelRecord["location_x"] = pnl.Location.X;
         infoPanelRecord["location_y"] = pnl.Location.Y;
         infoPanelRecord["width"] = pnl.Size.Width;
         infoPanelRecord["height"] = pnl.Size.Height;
         pnl.PanelID = infoPanelRecord.ID;
      }

      public void SetGraphicControlLocationSize(PosGraphicControl grc)
      {
         DbDataRecord graphicControlRecord = GetGraphicControlRecord(grc.GraphicID);
         graphicControlRecord["location_x"] = grc.Location.X;
         graphicControlRecord["location_y"] = grc.Location.Y;
         graphicControlRecord["width"] = grc.Size.Width;
         graphicControlRecord["height"] = grc.Size.Height;
         grc.GraphicID = graphicControlRecord.ID;
      }

      public void SetAbcAreaLocationSize(PosAbcArea posAbcArea)
      {
         DbDataRecord abcAreaRecord = GetAbcAreaRecord(posAbcArea.PosAbcAreaID);
         abcAreaRecord["location_x"] = posAbcArea.Location.X;
         abcAreaRecord["location_y"] = posAbcArea.Location.Y;
         abcAreaRecord["width"] = posAbcArea.Size.Width;
         abcAreaRecord["height"] = posAbcArea.Size.Height;
         posAbcArea.PosAbcAreaID = abcAreaRecord.ID;
      }

      public void SetDeviceAreaLocationSize(PosDeviceArea posDeviceArea)
      {
         DbDataRecord deviceAreaRecord = GetDeviceAreaRecord(posDeviceArea.PosDeviceAreaID);
         deviceAreaRecord["location_x"] = posDeviceArea.Location.X;
         deviceAreaRecord["location_y"] = posDeviceArea.Location.Y;
         deviceAreaRecord["width"] = posDeviceArea.Size.Width;
         deviceAreaRecord["height"] = posDeviceArea.Size.Height;
         posDeviceArea.PosDeviceAreaID = deviceAreaRecord.ID;
         // Only the device area version also refreshes its child device controls after the record
         // is updated.
         posDeviceArea.RefreshDeviceControls();
      }

      /// <summary>
      /// Applies a key record to an enhanced button. Colours, corners, borders, shadow and fill
      /// mode are always applied. With ShowGraphics the button gets translated text, font, bitmap
      /// and text-area share; otherwise it shows the key's function text in a fixed font with no
      /// image. The skin is refreshed last according to apply_skin.
      /// </summary>
      public void AssignEnhancedKeyProperties(PosButton2 button, DbDataRecord record)
      {
         button.KeyID = record.ID;
         // When text_lookup is missing, it is added as a temporary DBNull field so the
         // non-graphics branch can read and fill it.
         if (!record.FieldPresent("text_lookup"))
         {
            record["text_lookup"] = DBNull.Value;
            record.GetField("text_lookup").Temporary = true;
         }
         button.ForeColor = ColorsHelper.GetColor(record["fg_color"]);
         button.BackColor = ColorsHelper.GetColor(record["bg_color"]);
         button.BorderColor = ColorsHelper.GetColor(record["border_color"]);
         if (ShowGraphics)
         {
            string text = record["key_text"].ToString();
            // key_text is replaced by the LanguageID row's text only when the record has a
            // translations child table with a matching row.
            if (record.TablesCount > 0)
            {
               DbDataTable table = record.GetTable(TranslationsTableName);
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
            button.Font = FontEx.Create(record["font_name"].ToString(), Convert.ToSingle(record["font_size"]), (FontStyle)Enum.Parse(typeof(FontStyle), record["font_attributes"].ToString()));
            // With no bitmap_id, the image is cleared and position, alignment and size mode reset
            // to defaults. With a bitmap_id whose bitmap record is missing or has no IMAGE, the
            // button keeps its previous image settings.
            if (record["bitmap_id"] is DBNull)
            {
               button.Image = null;
               button.ImagePosition = ImgPosition.Background;
               button.TextAlign = ContentAlignment.MiddleCenter;
               button.ImageSizeMode = SizeMode.Automatic;
            }
            else
            {
               DbDataRecord recordByID = Bitmaps.GetRecordByID(Convert.ToInt32(record["bitmap_id"]));
               if (recordByID != null && recordByID["IMAGE"] != DBNull.Value)
               {
                  // The button gets a new Bitmap built from the table's image rather than the
                  // stored image object itself.
                  button.Image = new Bitmap((Bitmap)recordByID["IMAGE"]);
                  button.ImagePosition = (ImgPosition)Enum.Parse(typeof(ImgPosition), record["bitmap_position"].ToString());
                  // A DBNull bitmap_sizemode falls back to SizeMode.Automatic.
                  button.ImageSizeMode = ((record["bitmap_sizemode"] != DBNull.Value) ? ((SizeMode)Enum.Parse(typeof(SizeMode), record["bitmap_sizemode"].ToString())) : SizeMode.Automatic);
               }
            }
            // DBNull defaults: transparency 1 and text area 35.
            button.ImageTransparency = ((record["bitmap_transparency"] == DBNull.Value) ? 1f : Convert.ToSingle(record["bitmap_transparency"]));
            button.TextAreaPercent = ((record["text_area"] == DBNull.Value) ? Convert.ToByte(35) : Convert.ToByte(record["text_area"]));
         }
         else
         {
            // The function text is worked out once by loading the record into the designer form
            // without showing it. The result is cached in text_lookup, so later calls reuse it.
            if (!record.FieldPresent("text_lookup") || record["text_lookup"] == DBNull.Value)
            {
               DbDataRecord currentSkinRecord = GetCurrentSkinRecord();
               enhancedDesignerForm.SetButtonParameters(record, currentSkinRecord, LanguageID, button.Size, readOnly: false);
               record["text_lookup"] = enhancedDesignerForm.GetFunctionText();
            }
            button.Text = record["text_lookup"].ToString();
            button.Font = new Font("Arial narrow", 9f);
            button.Image = null;
         }
         button.CornerRoundedTopLeft = Convert.ToBoolean(record["corner_topleft"]);
         button.CornerRoundedTopRight = Convert.ToBoolean(record["corner_topright"]);
         button.CornerRoundedBottomLeft = Convert.ToBoolean(record["corner_bottomleft"]);
         button.CornerRoundedBottomRight = Convert.ToBoolean(record["corner_bottomright"]);
         button.RadiusPercent = Convert.ToInt32(record["corner_radius"]);
         button.DrawBorders = Convert.ToBoolean(record["draw_borders"]);
         button.DrawLeftBorder = Convert.ToBoolean(record["left_border"]);
         button.DrawTopBorder = Convert.ToBoolean(record["top_border"]);
         button.DrawRightBorder = Convert.ToBoolean(record["right_border"]);
         button.DrawBottomBorder = Convert.ToBoolean(record["bottom_border"]);
         // A DBNull border_width falls back to 1.
         button.BorderWidth = ((record["border_width"] != DBNull.Value) ? Convert.ToInt32(record["border_width"]) : 1);
         button.DrawShadow = Convert.ToBoolean(record["draw_shadow"]);
         button.ButtonFillMode = (PosButton2.FillModes)Enum.Parse(typeof(PosButton2.FillModes), record["fill_mode"].ToString());
         // A missing apply_skin field counts as false.
         bool applySkin = record.FieldPresent("apply_skin") && SafeConvert.ToBoolean(record["apply_skin"]);
         RefreshButtonSkin(button, applySkin);
      }

      /// <summary>
      /// Applies a reduced set of record fields to a pocket button. With ShowGraphics it sets
      /// colours, translated text and font only. Without it, the button shows black function text
      /// on white with no image. Corners, borders, bitmaps and skin are not applied here.
      /// </summary>
      public void AssignEnhancedPocketKeyProperties(PosButton2 button, DbDataRecord record)
      {
         button.KeyID = record.ID;
         if (!record.FieldPresent("text_lookup"))
         {
            record["text_lookup"] = DBNull.Value;
            record.GetField("text_lookup").Temporary = true;
         }
         if (ShowGraphics)
         {
            button.ForeColor = ColorsHelper.GetColor(record["fg_color"]);
            button.BackColor = ColorsHelper.GetColor(record["bg_color"]);
            string text = record["key_text"].ToString();
            if (record.TablesCount > 0)
            {
               DbDataTable table = record.GetTable(TranslationsTableName);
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
            button.Font = FontEx.Create(record["font_name"].ToString(), Convert.ToSingle(record["font_size"]), (FontStyle)Enum.Parse(typeof(FontStyle), record["font_attributes"].ToString()));
         }
         else
         {
            if (!record.FieldPresent("text_lookup") || record["text_lookup"] == DBNull.Value)
            {
               DbDataRecord currentSkinRecord = GetCurrentSkinRecord();
               enhancedDesignerForm.SetButtonParameters(record, currentSkinRecord, LanguageID, button.Size, readOnly: false);
               record["text_lookup"] = enhancedDesignerForm.GetFunctionText();
            }
            button.BackColor = Color.White;
            button.ForeColor = Color.Black;
            button.Text = record["text_lookup"].ToString();
            button.Font = new Font("Arial narrow", 9f);
            button.Image = null;
         }
      }
   }
}
