/*
 * Converts keyboard layouts stored in the database from one format to another. Standard keys
 * numbered on a grid become freely placed enhanced keys, pocket popup keys are copied as standard
 * popup keys, and a till's keys, info texts and layer settings are imported into a till template.
 * Each conversion sends DELETE statements for the destination rows, reads the source rows, builds
 * new in-memory records and writes them through Globals.UpdateTable or Globals.InsertRecord.
 * Private helpers turn a grid key number into a pixel rectangle by splitting it into a row and a
 * column. Other methods check whether a template or popup fits a smaller screen, scale its
 * geometry down, and merge templates whose stored content is identical.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using QUAVORIX.SharedData.DbData;
using System.Windows.Forms;
using QUAVORIX.Utilities;
using QUAVORIX.SharedData;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Holds no state of its own, so calls do not depend on each other. Within one call the DELETE
	/// statements run as separate statements before the new rows are written, and if a later step
	/// throws, this code does not undo the deletes already sent.
	/// </summary>
	public static class CopyConfigConverter
	{
        /// <summary>
        /// Rebuilds the enhanced layout of popup destPopupID from the standard keys of popup
        /// sourcePopupID. Every enhanced table of the destination is emptied first. Each key with a
        /// non-zero function becomes an enhanced key, its grid cell is turned into a rectangle, and
        /// its translations are attached. No layer parameters, info texts or graphics are recreated
        /// here, so those tables stay empty for the destination.
        /// </summary>
        public static void ConvertPopupStandardToEnhanced(int sourcePopupID, int destPopupID, bool isPocket)
        {
            // These five deletes clear every table that describes the destination's enhanced
            // layout, so the converted keys never mix with old enhanced content; the standard
            // popup_keys table is not touched.
            string sql = string.Format("DELETE FROM popup_layer_parameters WHERE popup_layer_id={0}", destPopupID);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            sql = string.Format("DELETE FROM enhanced_popup_keys WHERE popup_layer_id={0}", destPopupID);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            sql = string.Format("DELETE FROM popup_info_texts WHERE popup_layer_id={0}", destPopupID);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            sql = string.Format("DELETE FROM popup_graphic_items WHERE popup_layer_id={0}", destPopupID);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            sql = string.Format("DELETE FROM popup_abc_areas WHERE popup_layer_id={0}", destPopupID);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            // The keys are read from the source popup in key_num order; key_num is the grid
            // position that ConvertPopupCoordinates maps to pixels.
            sql = string.Format("SELECT * FROM popup_keys WHERE popup_layer_id={0} ORDER BY key_num", sourcePopupID);
            DbDataTable standardKeys = Globals.SelectTable(sql);
            DbDataTable enhancedKeys = new DbDataTable("enhanced_popup_keys");
            // One descending counter supplies the IDs of both the new keys and their translation
            // records, so every new record in the batch has a distinct negative ID. Example: the
            // first key gets -1, its two translations -2 and -3, and the next key -4.
            int keyID = -1;
            foreach (DbDataRecord keyRec in standardKeys)
            {
                // A key with function_num 0 produces no enhanced key, and its translations are
                // never read.
                if (SafeConvert.ToInt32(keyRec["function_num"]) == 0)
                {
                    continue;
                }
                DbDataRecord enhKeyRec = new DbDataRecord("enhanced_popup_keys");
                enhKeyRec["ID"] = keyID--;
                enhKeyRec["popup_layer_id"] = destPopupID;
                // The function, data references, text, colours, font, bitmap and access level are
                // copied unchanged from the standard key.
                CopyField(keyRec, enhKeyRec, "function_num");
                CopyField(keyRec, enhKeyRec, "data_id");
                CopyField(keyRec, enhKeyRec, "secondary_data_id");
                CopyField(keyRec, enhKeyRec, "key_text");
                CopyField(keyRec, enhKeyRec, "fg_color");
                CopyField(keyRec, enhKeyRec, "bg_color");
                CopyField(keyRec, enhKeyRec, "border_color");
                CopyField(keyRec, enhKeyRec, "font_name");
                CopyField(keyRec, enhKeyRec, "font_size");
                CopyField(keyRec, enhKeyRec, "font_attributes");
                CopyField(keyRec, enhKeyRec, "bitmap_id");
                CopyField(keyRec, enhKeyRec, "bitmap_position");
                CopyField(keyRec, enhKeyRec, "access_level");
                // The grid number alone fixes the position and base size; isPocket chooses between
                // the 4-column pocket grid and the 10-column standard grid.
                Rectangle rect = ConvertPopupCoordinates(Convert.ToInt32(keyRec["key_num"]), isPocket);
                enhKeyRec["location_x"] = rect.Location.X;
                enhKeyRec["location_y"] = rect.Location.Y;
                // An expanded key spans two cells. Example: a standard cell of 80x70 with
                // expanded_x set becomes 160 wide and covers its right neighbour's cell, and a key
                // in that neighbour cell is still converted if its function_num is non-zero.
                enhKeyRec["width"] = Convert.ToBoolean(keyRec["expanded_x"]) ? rect.Width * 2 : rect.Width;
                enhKeyRec["height"] = Convert.ToBoolean(keyRec["expanded_y"]) ? rect.Height * 2 : rect.Height;
                // Every converted key gets the same fixed style: all four corners rounded with
                // radius 20, a border of width 1, no shadow and fill mode 0. Only the copied
                // fields above carry over the look of the original key.
                enhKeyRec["corner_topleft"] = true;
                enhKeyRec["corner_topright"] = true;
                enhKeyRec["corner_bottomleft"] = true;
                enhKeyRec["corner_bottomright"] = true;
                enhKeyRec["corner_radius"] = 20;
                enhKeyRec["draw_shadow"] = false;
                enhKeyRec["draw_borders"] = true;
                enhKeyRec["border_width"] = 1;
                enhKeyRec["fill_mode"] = 0;
                enhancedKeys.AddRecord(enhKeyRec);

                // Translations are found through the standard key's own ID, which is the key_id of
                // lan_popup_keys.
                sql = string.Format("SELECT * FROM lan_popup_keys WHERE key_id={0}", keyRec.ID);
                DbDataTable translations = Globals.SelectTable(sql);
                if (translations != null && translations.RecordCount > 0)
                {
                    // The translation records are attached to the new key record with key_id named
                    // as the linking field. The source key_id is not copied, because it points at
                    // the standard key rather than the new one.
                    DbDataTable lanTable = new DbDataTable("lan_enhanced_popup_keys");
                    lanTable.ForeignKeyField = "key_id";
                    foreach (DbDataRecord trans in translations)
                    {
                        DbDataRecord lanRec = new DbDataRecord("lan_enhanced_popup_keys");
                        lanRec["ID"] = keyID--;
                        CopyField(trans, lanRec, "language_id");
                        CopyField(trans, lanRec, "key_text");
                        lanTable.AddRecord(lanRec);
                    }
                    enhKeyRec.AddOrReplaceTable(lanTable);
                }
            }
            // A single UpdateTable call writes all new keys together with their attached
            // translation tables; if every source key has function_num 0, the table written is
            // empty.
            Globals.UpdateTable(enhancedKeys);
        }

        /// <summary>
        /// Converts one pocket layer by running the shared conversion with till set to false, which
        /// selects the pocket coordinate grid, the pocket layer parameter layout and only the
        /// function info text. The table names passed are the same ones the till variant uses.
        /// </summary>
        public static void ConvertPocketLayerStandardToEnhanced(int sourcePocketID, int destPocketID, int layerNum)
        {
            ConvertTillLayerStandardToEnhanced(false, sourcePocketID, destPocketID, layerNum,
                "till_id",
                "till_layer_parameters",
                "till_keys",
                "till_enhanced_keys",
                "till_info_texts",
                "lan_till_keys",
                "lan_till_enhanced_keys",
                "till_graphic_items");
        }

        /// <summary>
        /// Converts one till layer by running the shared conversion with till set to true, which
        /// selects the till coordinate grids, the till layer parameter layout and all four info
        /// texts.
        /// </summary>
        public static void ConvertTillLayerStandardToEnhanced(int sourceTillID, int destTillID, int layerNum)
        {
            ConvertTillLayerStandardToEnhanced(true, sourceTillID, destTillID, layerNum,
                "till_id",
                "till_layer_parameters",
                "till_keys",
                "till_enhanced_keys",
                "till_info_texts",
                "lan_till_keys",
                "lan_till_enhanced_keys",
                "till_graphic_items");
        }

        /// <summary>
        /// Replaces one layer of the destination with an enhanced layout built from the same layer
        /// of the source. The steps run in this order: read the destination's current layer title,
        /// delete the destination layer's parameters, enhanced keys, info texts and graphics,
        /// insert new layer parameters, convert the source's standard keys, and insert fixed info
        /// texts. The standard keys table is only read, so the source layout stays in place.
        /// </summary>
        public static void ConvertTillLayerStandardToEnhanced(bool till, int sourceTillID, int destTillID, int layerNum,
            string foreignKey, string layerParametersTableName, string standardKeysTableName, string enhancedKeysTableName,
            string infoTextTableName, string standardKeysLanguageTableName, string enhancedKeysLanguageTableName,
            string graphicsTableName)
        {
            // Take title from current standard layer parameters (retrieve before deleting table row)
            string sql = string.Format("SELECT * FROM {0} WHERE {1}={2} AND layer_num={3}",
                layerParametersTableName, foreignKey, destTillID, layerNum);
            // If the destination has no parameter row for this layer, no record is returned and
            // the new layer keeps an empty title.
            DbDataRecord currentLayerParametersRec = Globals.SelectRecord(sql);
            string title = string.Empty;
            if (currentLayerParametersRec != null)
            {
                title = SafeConvert.ToString(currentLayerParametersRec["label"]);
            }

            // Delete existing configuration of layer to convert
            sql = string.Format("DELETE FROM {0} WHERE {1}={2} AND layer_num={3}",
                layerParametersTableName, foreignKey, destTillID, layerNum);
            // Each delete is limited to this one layer through layer_num, so the other layers of
            // the destination keep their configuration.
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            sql = string.Format("DELETE FROM {0} WHERE {1}={2} AND layer_num={3}",
                enhancedKeysTableName, foreignKey, destTillID, layerNum);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            sql = string.Format("DELETE FROM {0} WHERE {1}={2} AND layer_num={3}",
                infoTextTableName, foreignKey, destTillID, layerNum);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            sql = string.Format("DELETE FROM {0} WHERE {1}={2} AND layer_num={3}",
                graphicsTableName, foreignKey, destTillID, layerNum);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            // Create till layer parameters:
            // Selling list position and size positioned in top-right, with print buttons.
            DbDataRecord layerParametersRec = new DbDataRecord(layerParametersTableName);
            // The parameter record is built in memory with ID -1 and then stored through
            // InsertRecord.
            layerParametersRec["ID"] = -1;
            layerParametersRec[foreignKey] = destTillID;
            layerParametersRec["layer_num"] = layerNum;
            layerParametersRec["label"] = title;
            // Till layout on an 800-wide screen: the operator display occupies 560..800 by 0..50,
            // and the selling list sits directly below it from y 50 to 330, both in the right-hand
            // column. Pocket layout: a 320x288 selling list at x 160 and no operator display,
            // stored as DBNull.
            if (till)
            {
                // Till
                layerParametersRec["selling_list_x"] = 560;
                layerParametersRec["selling_list_y"] = 50;
                layerParametersRec["selling_list_width"] = 240;
                layerParametersRec["selling_list_height"] = 280;
                layerParametersRec["op_display_x"] = 560;
                layerParametersRec["op_display_y"] = 0;
                layerParametersRec["op_display_width"] = 240;
                layerParametersRec["op_display_height"] = 50;
            }
            else
            {
                // Pocket
                layerParametersRec["selling_list_x"] = 160;
                layerParametersRec["selling_list_y"] = 0;
                layerParametersRec["selling_list_width"] = 320;
                layerParametersRec["selling_list_height"] = 288;
                layerParametersRec["op_display_x"] = DBNull.Value;
                layerParametersRec["op_display_y"] = DBNull.Value;
                layerParametersRec["op_display_width"] = DBNull.Value;
                layerParametersRec["op_display_height"] = DBNull.Value;
            }
            // Print buttons exist only on layer 0; on every other layer these fields are left
            // unset. The till strip covers 0..560 by 540..600, below the 560-wide key area. The
            // pocket strip covers 0..335 by 580..640.
            if (layerNum == 0)
            {
                if (till)
                {
                    // Till
                    layerParametersRec["print_buttons_x"] = 0;
                    layerParametersRec["print_buttons_y"] = 540;
                    layerParametersRec["print_buttons_width"] = 560;
                    layerParametersRec["print_buttons_height"] = 60;
                }
                else
                {
                    // Pocket
                    layerParametersRec["print_buttons_x"] = 0;
                    layerParametersRec["print_buttons_y"] = 580;
                    layerParametersRec["print_buttons_width"] = 335;
                    layerParametersRec["print_buttons_height"] = 60;
                }
            }
            // The layer parameters are inserted on their own, before any key of the layer is
            // written.
            Globals.InsertRecord(ref layerParametersRec, true);

            // Create enhanced layer keys from standard keys
            sql = string.Format("SELECT * FROM {0} WHERE {1}={2} AND layer_num={3} ORDER BY key_num",
                standardKeysTableName, foreignKey, sourceTillID, layerNum);
            // The keys come from the source till but from the same layer number, so a layer is
            // always converted into the layer with the same number.
            DbDataTable standardKeys = Globals.SelectTable(sql);

            DbDataTable enhancedKeys = new DbDataTable(enhancedKeysTableName);
            // As in the popup conversion, one descending counter gives distinct negative IDs to
            // both the keys and their translations.
            int keyID = -1;
            foreach (DbDataRecord keyRec in standardKeys)
            {
                if (SafeConvert.ToInt32(keyRec["function_num"]) == 0)
                {
                    continue;
                }
                DbDataRecord enhKeyRec = new DbDataRecord(enhancedKeysTableName);
                enhKeyRec["ID"] = keyID--;
                enhKeyRec[foreignKey] = destTillID;
                enhKeyRec["layer_num"] = layerNum;
                CopyField(keyRec, enhKeyRec, "function_num");
                CopyField(keyRec, enhKeyRec, "data_id");
                CopyField(keyRec, enhKeyRec, "secondary_data_id");
                CopyField(keyRec, enhKeyRec, "key_text");
                CopyField(keyRec, enhKeyRec, "fg_color");
                CopyField(keyRec, enhKeyRec, "bg_color");
                CopyField(keyRec, enhKeyRec, "border_color");
                CopyField(keyRec, enhKeyRec, "font_name");
                CopyField(keyRec, enhKeyRec, "font_size");
                CopyField(keyRec, enhKeyRec, "font_attributes");
                CopyField(keyRec, enhKeyRec, "bitmap_id");
                CopyField(keyRec, enhKeyRec, "bitmap_position");
                CopyField(keyRec, enhKeyRec, "access_level");
                Rectangle rect;
                // The till grid depends on the key number and the layer, and the pocket grid
                // depends on the layer. The expanded flags then double the width or height, as in
                // the popup conversion.
                if (till)
                {
                    rect = ConvertTillCoordinates(Convert.ToInt32(keyRec["key_num"]), layerNum);
                }
                else
                {
                    rect = ConvertPocketCoordinates(Convert.ToInt32(keyRec["key_num"]), layerNum);
                }
                enhKeyRec["location_x"] = rect.Location.X;
                enhKeyRec["location_y"] = rect.Location.Y;
                enhKeyRec["width"] = Convert.ToBoolean(keyRec["expanded_x"]) ? rect.Width * 2 : rect.Width;
                enhKeyRec["height"] = Convert.ToBoolean(keyRec["expanded_y"]) ? rect.Height * 2 : rect.Height;
                enhKeyRec["corner_topleft"] = true;
                enhKeyRec["corner_topright"] = true;
                enhKeyRec["corner_bottomleft"] = true;
                enhKeyRec["corner_bottomright"] = true;
                enhKeyRec["corner_radius"] = 20;
                enhKeyRec["draw_shadow"] = false;
                enhKeyRec["draw_borders"] = true;
                enhKeyRec["border_width"] = 1;
                enhKeyRec["fill_mode"] = 0;
                enhancedKeys.AddRecord(enhKeyRec);

                // Translations of the standard key are read from the language table named by the
                // caller and attached to the new key with key_id as the linking field.
                sql = string.Format("SELECT * FROM {0} WHERE key_id={1}", standardKeysLanguageTableName, keyRec.ID);
                DbDataTable translations = Globals.SelectTable(sql);
                if (translations != null && translations.RecordCount > 0)
                {
                    DbDataTable lanTable = new DbDataTable(enhancedKeysLanguageTableName);
                    lanTable.ForeignKeyField = "key_id";
                    foreach (DbDataRecord trans in translations)
                    {
                        DbDataRecord lanRec = new DbDataRecord(enhancedKeysLanguageTableName);
                        lanRec["ID"] = keyID--;
                        CopyField(trans, lanRec, "language_id");
                        CopyField(trans, lanRec, "key_text");
                        lanTable.AddRecord(lanRec);
                    }
                    enhKeyRec.AddOrReplaceTable(lanTable);
                }
            }
            // All enhanced keys of the layer are written in one UpdateTable call, after the layer
            // parameters were inserted.
            Globals.UpdateTable(enhancedKeys);

            // Create info text for Function fonctions F1..F3
            DbDataRecord fInfoTextRec = new DbDataRecord(infoTextTableName);
            // The function info text fills the gap between the selling list and the key area. On a
            // till it spans y 330..360, between the list's bottom edge and the 0-15 key block
            // starting at y 360. On a pocket it spans y 288..320, between the list and the key
            // area starting at y 320.
            fInfoTextRec["ID"] = -1;
            fInfoTextRec["layer_num"] = layerNum;
            fInfoTextRec[foreignKey] = destTillID;
            fInfoTextRec["function_num"] = (int)InfoTextFunctions.FunctionFonctions;
            fInfoTextRec["border_style"] = 1; // raised border
            fInfoTextRec["title_position"] = 0; // topleft
            // The mask keeps the 24 RGB bits and drops the alpha byte. Example:
            // Color.White.ToArgb() is 0xFFFFFFFF, which is -1 as an int, and masking gives
            // 0xFFFFFF.
            fInfoTextRec["bg_color"] = Color.White.ToArgb() & 0xFFFFFF;
            fInfoTextRec["fg_color"] = Color.Black.ToArgb() & 0xFFFFFF;
            fInfoTextRec["border_color"] = Color.DimGray.ToArgb() & 0xFFFFFF;
            fInfoTextRec["font_name"] = "Arial";
            fInfoTextRec["font_size"] = 10;
            fInfoTextRec["font_attributes"] = 0;
            if (till)
            {
                // Till
                fInfoTextRec["location_x"] = 560;
                fInfoTextRec["location_y"] = 330;
                fInfoTextRec["width"] = 240;
                fInfoTextRec["height"] = 30;
            }
            else
            {
                // Pocket
                fInfoTextRec["location_x"] = 160;
                fInfoTextRec["location_y"] = 288;
                fInfoTextRec["width"] = 320;
                fInfoTextRec["height"] = 32;
            }
            Globals.InsertRecord(ref fInfoTextRec, true);

            // Only tills get these three texts, laid side by side along the bottom strip y
            // 560..600: day total over 0..190, customer over 190..375 and scanner state over
            // 375..560, together filling the 560-wide area left of the right-hand column.
            if (till)
            {
                // Create info text for Day total at position (0,560)
                DbDataRecord dayTotalInfoTextRec = new DbDataRecord(infoTextTableName);
                dayTotalInfoTextRec["ID"] = -1;
                dayTotalInfoTextRec["layer_num"] = layerNum;
                dayTotalInfoTextRec[foreignKey] = destTillID;
                dayTotalInfoTextRec["function_num"] = (int)InfoTextFunctions.DayTotal;
                dayTotalInfoTextRec["border_style"] = 1; // raised border
                dayTotalInfoTextRec["title_position"] = 0; // topleft
                dayTotalInfoTextRec["bg_color"] = Color.LightGray.ToArgb() & 0xFFFFFF;
                dayTotalInfoTextRec["fg_color"] = Color.Black.ToArgb() & 0xFFFFFF;
                dayTotalInfoTextRec["border_color"] = Color.DimGray.ToArgb() & 0xFFFFFF;
                dayTotalInfoTextRec["font_name"] = "Arial";
                dayTotalInfoTextRec["font_size"] = 10;
                dayTotalInfoTextRec["font_attributes"] = 0;
                dayTotalInfoTextRec["location_x"] = 0;
                dayTotalInfoTextRec["location_y"] = 560;
                dayTotalInfoTextRec["width"] = 190;
                dayTotalInfoTextRec["height"] = 40;
                Globals.InsertRecord(ref dayTotalInfoTextRec, true);

                // Create info text for Customer at position (190,560)
                DbDataRecord customerInfoTextRec = new DbDataRecord(infoTextTableName);
                customerInfoTextRec["ID"] = -1;
                customerInfoTextRec["layer_num"] = layerNum;
                customerInfoTextRec[foreignKey] = destTillID;
                customerInfoTextRec["function_num"] = (int)InfoTextFunctions.Customer;
                customerInfoTextRec["border_style"] = 1; // raised border
                customerInfoTextRec["title_position"] = 0; // topleft
                customerInfoTextRec["bg_color"] = Color.LightGray.ToArgb() & 0xFFFFFF;
                customerInfoTextRec["fg_color"] = Color.Black.ToArgb() & 0xFFFFFF;
                customerInfoTextRec["border_color"] = Color.DimGray.ToArgb() & 0xFFFFFF;
                customerInfoTextRec["font_name"] = "Arial";
                customerInfoTextRec["font_size"] = 10;
                customerInfoTextRec["font_attributes"] = 0;
                customerInfoTextRec["location_x"] = 190;
                customerInfoTextRec["location_y"] = 560;
                customerInfoTextRec["width"] = 185;
                customerInfoTextRec["height"] = 40;
                Globals.InsertRecord(ref customerInfoTextRec, true);

                // Create info text for Barcode scanner status at position (375,560)
                DbDataRecord scannerStateInfoTextRec = new DbDataRecord(infoTextTableName);
                scannerStateInfoTextRec["ID"] = -1;
                scannerStateInfoTextRec["layer_num"] = layerNum;
                scannerStateInfoTextRec[foreignKey] = destTillID;
                scannerStateInfoTextRec["function_num"] = (int)InfoTextFunctions.BarcodeScannerState;
                scannerStateInfoTextRec["border_style"] = 1; // raised border
                scannerStateInfoTextRec["title_position"] = 0; // topleft
                scannerStateInfoTextRec["bg_color"] = Color.LightGray.ToArgb() & 0xFFFFFF;
                scannerStateInfoTextRec["fg_color"] = Color.Black.ToArgb() & 0xFFFFFF;
                scannerStateInfoTextRec["border_color"] = Color.DimGray.ToArgb() & 0xFFFFFF;
                scannerStateInfoTextRec["font_name"] = "Arial";
                scannerStateInfoTextRec["font_size"] = 10;
                scannerStateInfoTextRec["font_attributes"] = 0;
                scannerStateInfoTextRec["location_x"] = 375;
                scannerStateInfoTextRec["location_y"] = 560;
                scannerStateInfoTextRec["width"] = 185;
                scannerStateInfoTextRec["height"] = 40;
                Globals.InsertRecord(ref scannerStateInfoTextRec, true);
            }
        }
				
        /// <summary>
        /// Copies every popup_keys row of sourcePopupID to destPopupID, taking over all fields
        /// except the ID, the popup reference and the expanded flags. sourcePopupID must differ
        /// from destPopupID: otherwise the first delete removes the very rows read next, and the
        /// result is empty.
        /// </summary>
        public static void ConvertPopupPocketToStandard(int sourcePopupID, int destPopupID)
        {
            // Only the destination's standard keys are deleted; its enhanced tables are left as
            // they are.
            string sql = "DELETE FROM popup_keys WHERE popup_layer_id = " + destPopupID;
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            sql = string.Format("SELECT * FROM popup_keys WHERE popup_layer_id = {0} ORDER BY key_num", sourcePopupID);
            DbDataTable pocketKeys = Globals.SelectTable(sql);
            DbDataTable keys = new DbDataTable("popup_keys");
            int keyID = -1;
            foreach (DbDataRecord keyRec in pocketKeys)
            {
                DbDataRecord newKeyRec = new DbDataRecord("popup_keys");
                newKeyRec["ID"] = keyID--;
                newKeyRec["popup_layer_id"] = destPopupID;
                // Both expanded flags start as false, and the loop below skips every field whose
                // name starts with "expanded", so copied keys always have single-cell size.
                newKeyRec["expanded_x"] = false;
                newKeyRec["expanded_y"] = false;
                // Field names are compared in lower case. Every other column of the source row is
                // copied under the same name, so the source and destination share one table
                // layout.
                for (int i = 0; i < keyRec.FieldCount; i++)
                {
                    string fieldName = keyRec.GetField(i).DbFieldName.ToLower();
                    if (fieldName == "id" ||
                        fieldName == "popup_layer_id" ||
                        fieldName.StartsWith("expanded"))
                    {
                        continue;
                    }
                    newKeyRec[fieldName] = keyRec[fieldName];
                }
                keys.AddRecord(newKeyRec);
            }
            // All copied keys are written in one UpdateTable call; an empty source popup leaves
            // the destination with no keys.
            Globals.UpdateTable(keys);
        }
    
        /// <summary>
        /// Assigns the source value under the same field name, without conversion, so both records
        /// must share that column name.
        /// </summary>
        private static void CopyField(DbDataRecord sourceRec, DbDataRecord destRec, string fieldName)
        {
            destRec[fieldName] = sourceRec[fieldName];
        }
			
        /// <summary>
        /// Maps a standard popup key number to a rectangle, row by row from the top-left. Pocket
        /// popups use a 4-column grid of 120x40 cells; others use a 10-column grid of 80x70 cells.
        /// Example, pocket key 9: row 2, column 1, giving (120,80) with size 120x40. Example,
        /// standard key 23: row 2, column 3, giving (240,140) with size 80x70.
        /// </summary>
        private static Rectangle ConvertPopupCoordinates(int buttonNum, bool isPocket)
        {
            Rectangle rect;
            Size buttonSize;
            int row, col;
            if (isPocket)
            {
                rect = new Rectangle(0, 0, 480, 600);
                buttonSize = new Size(120, 40);
                // For non-negative key numbers, truncating the decimal quotient is integer
                // division, and col is the remainder.
                row = (int)Math.Truncate((decimal)buttonNum / 4);
                col = buttonNum - row * 4;
            }
            else
            {
                rect = new Rectangle(0, 0, 800, 490);
                buttonSize = new Size(80, 70);
                row = (int)Math.Truncate((decimal)buttonNum / 10);
                col = buttonNum - row * 10;
            }
            Rectangle r = new Rectangle();
            r.Size = buttonSize;
            int x = rect.Left + buttonSize.Width * col;
            int y = rect.Top + buttonSize.Height * row;
            r.Location = new Point(x, y);
            return r;
        }
			
        /// <summary>
        /// Maps a pocket key number to a 4-column grid of 120-wide cells starting at y 320, below
        /// the selling list and the function info text. Layer 0 uses 32-high rows inside a 260-high
        /// area, which ends at y 580 where the layer-0 print buttons begin; other layers use
        /// 40-high rows. Example, layer 0 key 5: row 1, column 1, giving (120,352) with size
        /// 120x32.
        /// </summary>
        private static Rectangle ConvertPocketCoordinates(int buttonNum, int layerNum)
        {
            Rectangle rect;
            Size buttonSize;
            if (layerNum != 0)
            {
                rect = new Rectangle(0, 320, 480, 320);
                buttonSize = new Size(120, 40);
            }
            else
            {
                rect = new Rectangle(0, 320, 480, 260);
                buttonSize = new Size(120, 32);
            }
            int row = (int)Math.Truncate((decimal)buttonNum / 4);
            int col = buttonNum - row * 4;
            Rectangle r = new Rectangle();
            r.Size = buttonSize;
            int x = rect.Left + buttonSize.Width * col;
            int y = rect.Top + buttonSize.Height * row;
            r.Location = new Point(x, y);
            return r;
        }
			
        /// <summary>
        /// Maps a till key number to one of two grids. Keys 0-15 go into a 4x4 block of 60x60 cells
        /// at the bottom right. Keys from 16 go into a 7-column grid of 80x70 cells at the top
        /// left, 560 wide.
        /// </summary>
        private static Rectangle ConvertTillCoordinates(int buttonNum, int layerNum)
        {
            Rectangle rect;
            Size buttonSize;
            if (buttonNum >= 16)
            {
                // 16 and above: 560x560 area
                if (layerNum == 0)
                {
                    // Recreate convertion on Till:
                    // always buttons 37-60 onlyare used instead of 16-60 (due to info text in lower layer always defined).
                    buttonNum -= 21;
                }
                // Example, layer 1 key 60: 60-16=44, row 6, column 2, giving (160,420). Example,
                // layer 0 key 37: it becomes 16 after the shift, giving row 0, column 0 at (0,0).
                rect = new Rectangle(0, 0, 560, 560);
                buttonSize = new Size(80, 70);
                int row = (int)Math.Truncate((decimal)(buttonNum - 16) / 7);
                int col = buttonNum - 16 - row * 7;
                Rectangle r = new Rectangle();
                r.Size = buttonSize;
                int x = rect.Left + buttonSize.Width * col;
                int y = rect.Top + buttonSize.Height * row;
                r.Location = new Point(x, y);
                return r;
            }
            else
            {
                // 0-15: 240x240 area
                rect = new Rectangle(560, 360, 240, 240);
                buttonSize = new Size(60, 60);
                int row = (int)Math.Truncate((decimal)buttonNum / 4);
                int col = buttonNum - row * 4;
                Rectangle r = new Rectangle();
                r.Size = buttonSize;
                int x = rect.Left + buttonSize.Width * col;
                int y = rect.Top + buttonSize.Height * row;
                r.Location = new Point(x, y);
                return r;
            }
        }

        /// <summary>
        /// Returns true only when no key, info text, graphic item or layer area of the template
        /// reaches past the new screen size. The checks run in that order and stop at the first
        /// table with a count above zero. A query that returns no record counts as fitting.
        /// </summary>
        public static bool CanConvertTemplateFromWidescreen(int templateID, KeyboardConfig.KeyboardTypes tillType)
        {
            // An EnhancedTouch target is 800x600 and every other type is 480x640. Example: a key
            // at x 750 with width 80 ends at 830, which is beyond 800, so an EnhancedTouch
            // conversion is refused.
            int newTillWidth = tillType == KeyboardConfig.KeyboardTypes.EnhancedTouch ? 800 : 480;
            int newTillHeight = tillType == KeyboardConfig.KeyboardTypes.EnhancedTouch ? 600 : 640;
            DbDataRecord sumRec = Globals.SelectRecord(
                "SELECT COUNT(*) c FROM tilltpl_enhanced_keys WHERE " +
                "(location_x + width > " + newTillWidth + " OR location_y + height > " + newTillHeight + ") " +
                "AND till_template_id = " + templateID);
            if (sumRec != null && SafeConvert.ToInt32(sumRec["C"]) > 0)
            {
                return false;
            }
            sumRec = Globals.SelectRecord(
                "SELECT COUNT(*) c FROM tilltpl_info_texts WHERE " +
                "(location_x + width > " + newTillWidth + " OR location_y + height > " + newTillHeight + ") " +
                "AND till_template_id = " + templateID);
            if (sumRec != null && SafeConvert.ToInt32(sumRec["C"]) > 0)
            {
                return false;
            }
            sumRec = Globals.SelectRecord(
                "SELECT COUNT(*) c FROM tilltpl_graphic_items WHERE " +
                "(location_x + width > " + newTillWidth + " OR location_y + height > " + newTillHeight + ") " +
                "AND till_template_id = " + templateID);
            if (sumRec != null && SafeConvert.ToInt32(sumRec["C"]) > 0)
            {
                return false;
            }
            // In SQL, adding to a NULL column yields NULL and the comparison is not true, so an
            // area stored as NULL, such as a missing operator display, never counts as
            // overflowing.
            sumRec = Globals.SelectRecord(
                "SELECT COUNT(*) c FROM tilltpl_layer_parameters WHERE till_template_id = " + templateID + " AND " +
                "(selling_list_x + selling_list_width > " + newTillWidth +
                " OR selling_list_y + selling_list_height > " + newTillHeight +
                " OR op_display_x + op_display_width > " + newTillWidth +
                " OR op_display_y + op_display_height > " + newTillHeight +
                " OR print_buttons_x + print_buttons_width > " + newTillWidth +
                " OR print_buttons_y + print_buttons_height >  " + newTillHeight + ")");
            if (sumRec != null && SafeConvert.ToInt32(sumRec["C"]) > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check as the template version, run on a popup's enhanced keys, info texts, graphic
        /// items, ABC areas and layer parameters. Unlike the template check, its layer parameter
        /// check does not include the print button area.
        /// </summary>
        public static bool CanConvertPopupFromWidescreen(int popupID, KeyboardConfig.KeyboardTypes tillType)
        {
            int newPopupWidth = tillType == KeyboardConfig.KeyboardTypes.EnhancedTouch ? 800 : 480;
            int newPopupHeight = tillType == KeyboardConfig.KeyboardTypes.EnhancedTouch ? 600 : 640;
            DbDataRecord sumRec = Globals.SelectRecord(
                "SELECT COUNT(*) c FROM enhanced_popup_keys WHERE " +
                "(location_x + width > " + newPopupWidth + " OR location_y + height > " + newPopupHeight + ") " +
                "AND popup_layer_id = " + popupID);
            if (sumRec != null && SafeConvert.ToInt32(sumRec["C"]) > 0)
            {
                return false;
            }
            sumRec = Globals.SelectRecord(
                "SELECT COUNT(*) c FROM popup_info_texts WHERE " +
                "(location_x + width > " + newPopupWidth + " OR location_y + height > " + newPopupHeight + ") " +
                "AND popup_layer_id = " + popupID);
            if (sumRec != null && SafeConvert.ToInt32(sumRec["C"]) > 0)
            {
                return false;
            }
            sumRec = Globals.SelectRecord(
                "SELECT COUNT(*) c FROM popup_graphic_items WHERE " +
                "(location_x + width > " + newPopupWidth + " OR location_y + height > " + newPopupHeight + ") " +
                "AND popup_layer_id = " + popupID);
            if (sumRec != null && SafeConvert.ToInt32(sumRec["C"]) > 0)
            {
                return false;
            }
            sumRec = Globals.SelectRecord(
                "SELECT COUNT(*) c FROM popup_abc_areas WHERE " +
                "(location_x + width > " + newPopupWidth + " OR location_y + height > " + newPopupHeight + ") " +
                "AND popup_layer_id = " + popupID);
            if (sumRec != null && SafeConvert.ToInt32(sumRec["C"]) > 0)
            {
                return false;
            }
            sumRec = Globals.SelectRecord(
                "SELECT COUNT(*) c FROM popup_layer_parameters WHERE popup_layer_id = " + popupID + " AND " +
                "(selling_list_x + selling_list_width > " + newPopupWidth +
                " OR selling_list_y + selling_list_height > " + newPopupHeight +
                " OR op_display_x + op_display_width > " + newPopupWidth +
                " OR op_display_y + op_display_height > " + newPopupHeight + ")");
            if (sumRec != null && SafeConvert.ToInt32(sumRec["C"]) > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scales a template's (isTemplate true) or a popup's geometry by reading each of four
        /// tables, scaling the stored rectangles in the records and writing each table back:
        /// enhanced keys, info texts, graphic items and layer parameters. Only one axis is scaled
        /// and the other keeps a ratio of 1.
        /// </summary>
        public static void ShrinkTemplate(int itemID, KeyboardConfig.KeyboardTypes tillType, bool isTemplate)
        {
            float ratioX = 1f;
            float ratioY = 1f;
            // EnhancedTouch shrinks horizontally only, and every other type shrinks vertically
            // only.
            if (tillType == KeyboardConfig.KeyboardTypes.EnhancedTouch)
            {
                ratioX = 0.750469f;
            }
            else
            {
                ratioY = 0.7502931f;
            }
            string sql;
            DbDataTable table;
            if (isTemplate)
            {
                sql = "SELECT * FROM tilltpl_enhanced_keys WHERE till_template_id = " + itemID;
            }
            else
            {
                sql = "SELECT * FROM enhanced_popup_keys WHERE popup_layer_id = " + itemID;
            }
            table = Globals.SelectTable(sql);
            foreach (DbDataRecord keyRec in table)
            {
                int x = SafeConvert.ToInt32(keyRec["location_x"]);
                int y = SafeConvert.ToInt32(keyRec["location_y"]);
                int width = SafeConvert.ToInt32(keyRec["width"]);
                int height = SafeConvert.ToInt32(keyRec["height"]);

                // Each value is multiplied by its axis ratio and rounded down. Example with ratioX
                // 0.750469: x 400 becomes 300.1876, which is floored to 300, and a width of 80
                // becomes 60.
                x = (int)Math.Floor((double)(x * ratioX));
                y = (int)Math.Floor((double)(y * ratioY));
                width = (int)Math.Floor((double)(width * ratioX));
                height = (int)Math.Floor((double)(height * ratioY));

                keyRec["location_x"] = x;
                keyRec["location_y"] = y;
                keyRec["width"] = width;
                keyRec["height"] = height;
            }
            Globals.UpdateTable(table);

            if (isTemplate)
            {
                sql = "SELECT * FROM tilltpl_info_texts WHERE till_template_id = " + itemID;
            }
            else
            {
                sql = "SELECT * FROM popup_info_texts WHERE popup_layer_id = " + itemID;
            }
            table = Globals.SelectTable(sql);
            foreach (DbDataRecord keyRec in table)
            {
                int x = SafeConvert.ToInt32(keyRec["location_x"]);
                int y = SafeConvert.ToInt32(keyRec["location_y"]);
                int width = SafeConvert.ToInt32(keyRec["width"]);
                int height = SafeConvert.ToInt32(keyRec["height"]);

                x = (int)Math.Floor((double)(x * ratioX));
                y = (int)Math.Floor((double)(y * ratioY));
                width = (int)Math.Floor((double)(width * ratioX));
                height = (int)Math.Floor((double)(height * ratioY));

                keyRec["location_x"] = x;
                keyRec["location_y"] = y;
                keyRec["width"] = width;
                keyRec["height"] = height;
            }
            Globals.UpdateTable(table);

            if (isTemplate)
            {
                sql = "SELECT * FROM tilltpl_graphic_items WHERE till_template_id = " + itemID;
            }
            else
            {
                sql = "SELECT * FROM popup_graphic_items WHERE popup_layer_id = " + itemID;
            }
            table = Globals.SelectTable(sql);
            foreach (DbDataRecord keyRec in table)
            {
                int x = SafeConvert.ToInt32(keyRec["location_x"]);
                int y = SafeConvert.ToInt32(keyRec["location_y"]);
                int width = SafeConvert.ToInt32(keyRec["width"]);
                int height = SafeConvert.ToInt32(keyRec["height"]);

                x = (int)Math.Floor((double)(x * ratioX));
                y = (int)Math.Floor((double)(y * ratioY));
                width = (int)Math.Floor((double)(width * ratioX));
                height = (int)Math.Floor((double)(height * ratioY));

                keyRec["location_x"] = x;
                keyRec["location_y"] = y;
                keyRec["width"] = width;
                keyRec["height"] = height;
            }
            Globals.UpdateTable(table);

            if (isTemplate)
            {
                sql = "SELECT * FROM tilltpl_layer_parameters WHERE till_template_id = " + itemID;
            }
            else
            {
                sql = "SELECT * FROM popup_layer_parameters WHERE popup_layer_id = " + itemID;
            }
            table = Globals.SelectTable(sql);
            foreach (DbDataRecord keyRec in table)
            {
                int x, y, width, height;
                // A group is scaled only when its x column is not DBNull; only the x column is
                // tested, and the other three fields of the group are read along with it.
                if (keyRec["selling_list_x"] != DBNull.Value)
                {
                    x = SafeConvert.ToInt32(keyRec["selling_list_x"]);
                    y = SafeConvert.ToInt32(keyRec["selling_list_y"]);
                    width = SafeConvert.ToInt32(keyRec["selling_list_width"]);
                    height = SafeConvert.ToInt32(keyRec["selling_list_height"]);

                    x = (int)Math.Floor((double)(x * ratioX));
                    y = (int)Math.Floor((double)(y * ratioY));
                    width = (int)Math.Floor((double)(width * ratioX));
                    height = (int)Math.Floor((double)(height * ratioY));

                    keyRec["selling_list_x"] = x;
                    keyRec["selling_list_y"] = y;
                    keyRec["selling_list_width"] = width;
                    keyRec["selling_list_height"] = height;
                }

                if (keyRec["op_display_x"] != DBNull.Value)
                {
                    x = SafeConvert.ToInt32(keyRec["op_display_x"]);
                    y = SafeConvert.ToInt32(keyRec["op_display_y"]);
                    width = SafeConvert.ToInt32(keyRec["op_display_width"]);
                    height = SafeConvert.ToInt32(keyRec["op_display_height"]);

                    x = (int)Math.Floor((double)(x * ratioX));
                    y = (int)Math.Floor((double)(y * ratioY));
                    width = (int)Math.Floor((double)(width * ratioX));
                    height = (int)Math.Floor((double)(height * ratioY));

                    keyRec["op_display_x"] = x;
                    keyRec["op_display_y"] = y;
                    keyRec["op_display_width"] = width;
                    keyRec["op_display_height"] = height;
                }
                // Print button areas are scaled only for templates, so the print button fields of
                // popup layer rows are left as stored.
                if (isTemplate && keyRec["print_buttons_x"] != DBNull.Value)
                {
                    x = SafeConvert.ToInt32(keyRec["print_buttons_x"]);
                    y = SafeConvert.ToInt32(keyRec["print_buttons_y"]);
                    width = SafeConvert.ToInt32(keyRec["print_buttons_width"]);
                    height = SafeConvert.ToInt32(keyRec["print_buttons_height"]);

                    x = (int)Math.Floor((double)(x * ratioX));
                    y = (int)Math.Floor((double)(y * ratioY));
                    width = (int)Math.Floor((double)(width * ratioX));
                    height = (int)Math.Floor((double)(height * ratioY));

                    keyRec["print_buttons_x"] = x;
                    keyRec["print_buttons_y"] = y;
                    keyRec["print_buttons_width"] = width;
                    keyRec["print_buttons_height"] = height;
                }

            }
            Globals.UpdateTable(table);
        }

        /// <summary>
        /// Finds templates whose stored content is identical apart from identity fields and returns
        /// how many duplicates were found. With checkOnly false, each duplicate's tills and
        /// schedules are relinked to the template kept and the duplicate's template row is deleted.
        /// With checkOnly true, the same count is returned and nothing is changed. Every template
        /// is compared with every other one still in the dictionary.
        /// </summary>
        public static int MergeEqualTemplates(bool checkOnly)
        {
            int mergeCount = 0;

            Dictionary<int, DbDataRecord> templates = new Dictionary<int, DbDataRecord>();
            Dictionary<int, List<DbDataTable>> translations = new Dictionary<int, List<DbDataTable>>();
            List<int> templateIDs = new List<int>();

            string sql = "SELECT * FROM till_templates ORDER BY code";
            DbDataTable templateTable = Globals.SelectTable(sql);
            // With fewer than two templates nothing can match, so 0 is returned before any child
            // table is loaded.
            if (templateTable == null || templateTable.RecordCount < 2)
            {
                return mergeCount;
            }

            // Load all matching templates
            foreach (DbDataRecord templateRec in templateTable)
            {
                // Each child table is attached to the template record and loaded with a fixed
                // ORDER BY, so two templates with the same content load their rows in the same
                // order.
                sql = "SELECT * FROM tilltpl_inheritable_layers WHERE till_template_id = " + templateRec.ID + " ORDER BY layer_num";
                DbDataTable table = Globals.SelectTable(sql);
                templateRec.AddOrReplaceTable(table);

                sql = "SELECT * FROM template_item_fonts WHERE till_template_id = " + templateRec.ID + " ORDER BY item_code";
                table = Globals.SelectTable(sql);
                templateRec.AddOrReplaceTable(table);

                sql = "SELECT * FROM template_item_columns WHERE till_template_id = " + templateRec.ID + " ORDER BY item_code";
                table = Globals.SelectTable(sql);
                templateRec.AddOrReplaceTable(table);

                sql = "SELECT * FROM tilltpl_layer_parameters WHERE till_template_id = " + templateRec.ID + " ORDER BY layer_num";
                table = Globals.SelectTable(sql);
                templateRec.AddOrReplaceTable(table);

                sql = "SELECT * FROM tilltpl_enhanced_keys WHERE till_template_id = " + templateRec.ID + " ORDER BY layer_num, location_x, location_y";
                table = Globals.SelectTable(sql);
                templateRec.AddOrReplaceTable(table);

                sql = "SELECT * FROM tilltpl_info_texts WHERE till_template_id = " + templateRec.ID + " ORDER BY layer_num, location_x, location_y";
                table = Globals.SelectTable(sql);
                templateRec.AddOrReplaceTable(table);

                sql = "SELECT * FROM tilltpl_graphic_items WHERE till_template_id = " + templateRec.ID + " ORDER BY layer_num, location_x, location_y";
                table = Globals.SelectTable(sql);
                templateRec.AddOrReplaceTable(table);

                templates.Add(templateRec.ID, templateRec);
                templateIDs.Add(templateRec.ID);

                // Key and info text translations are found by joining through their parent rows of
                // this template. They are stored in a list with key translations at index 0 and
                // info text translations at index 1, which is the positional pairing
                // CanMergeTemplates relies on.
                sql = "SELECT lan.* FROM lan_tilltpl_enhanced_keys lan, tilltpl_enhanced_keys k WHERE lan.key_id = k.id AND k.till_template_id = " +
                    templateRec.ID + " ORDER BY lan.key_id, lan.language_id";
                DbDataTable keyLanTable = Globals.SelectTable(sql);
                sql = "SELECT lan.* FROM lan_tilltpl_info_texts lan, tilltpl_info_texts i WHERE lan.parent_id = i.id AND i.till_template_id = " +
                    templateRec.ID + " ORDER BY lan.parent_id, lan.language_id";
                DbDataTable infoLanTable = Globals.SelectTable(sql);
                List<DbDataTable> translationTables = new List<DbDataTable>();
                translationTables.Add(keyLanTable);
                translationTables.Add(infoLanTable);
                translations.Add(templateRec.ID, translationTables);
            }

            // The outer loop follows code order, so in each group of equal templates the one with
            // the lowest code is kept. The check skips templates already removed as someone else's
            // duplicate.
            foreach (int templateID in templateIDs)
            {
                if (!templates.ContainsKey(templateID))
                {
                    continue;
                }
                List<int> matchingTemplateIDs = new List<int>();
                foreach (int mergeTemplateID in templateIDs)
                {
                    if (!templates.ContainsKey(mergeTemplateID))
                    {
                        continue;
                    }
                    if (mergeTemplateID == templateID)
                    {
                        continue;
                    }
                    if (CanMergeTemplates(templateID, mergeTemplateID, templates, translations))
                    {
                        matchingTemplateIDs.Add(mergeTemplateID);
                        // Each duplicate is counted once, when it is matched to the earliest
                        // template it equals.
                        mergeCount++;
                    }
                }
                if (matchingTemplateIDs.Count > 0)
                {
                    foreach (int mergeTemplateID in matchingTemplateIDs)
                    {
                        // Relink tills and scheduling to the kept template, then remove the duplicate
                        if (!checkOnly)
                        {
                            // The tills and schedules are relinked before the template row is
                            // deleted, so no row is left pointing at the removed template.
                            sql = "UPDATE tills SET till_template_id = " + templateID + " WHERE till_template_id = " + mergeTemplateID;
                            Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                            sql = "UPDATE till_template_scheduling SET till_template_id = " + templateID + " WHERE till_template_id = " + mergeTemplateID;
                            Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                            sql = "DELETE FROM till_templates WHERE id = " + mergeTemplateID;
                            Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                        }
                        // The duplicate is dropped from the dictionary even in check-only mode, so
                        // it is neither counted again nor kept as a survivor. Example: with A, B
                        // and C all equal, B and C match A, the count is 2, and B is never
                        // compared with C.
                        templates.Remove(mergeTemplateID);
                    }
                }
            }
            return mergeCount;
        }
    
        /// <summary>
        /// Two loaded templates can merge when their records, filled with child tables by the
        /// loading loop, compare equal apart from the listed identity fields, and each pair of
        /// translation tables also compares equal.
        /// </summary>
        private static bool CanMergeTemplates(int templateID, int mergeTemplateID,
            Dictionary<int, DbDataRecord> templates,
            Dictionary<int, List<DbDataTable>> translations)
        {
            DbDataRecord template = templates[templateID];
            DbDataRecord mergeTemplate = templates[mergeTemplateID];

            // These fields always differ between two templates or name the owning template, so
            // they are left out of the comparison.
            List<string> excludes = new List<string>();
            excludes.Add("ID");
            excludes.Add("CODE");
            excludes.Add("DESCRIPTION");
            excludes.Add("TILL_TEMPLATE_ID");

            if (template.Equals(mergeTemplate, excludes))
            {
                List<DbDataTable> templateTranslations = translations[templateID];
                List<DbDataTable> mergeTranslations = translations[mergeTemplateID];

                // Translation rows are compared without their own IDs or their links to parent
                // keys and info texts, because those links always point at different rows in each
                // template.
                excludes = new List<string>();
                excludes.Add("ID");
                excludes.Add("KEY_ID");
                excludes.Add("PARENT_ID");
                // The loader always builds two translation tables per template; this count check
                // only guards the loop below.
                if (templateTranslations.Count != mergeTranslations.Count)
                {
                    return false;
                }
                for (int i = 0; i < templateTranslations.Count; i++)
                {
                    DbDataTable leftTranslationTable = templateTranslations[i];
                    DbDataTable rightTranslationTable = mergeTranslations[i];
                    // The tables are paired by position: keys with keys at index 0, and info texts
                    // with info texts at index 1.
                    if (!leftTranslationTable.Equals(rightTranslationTable, excludes))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the keys of a till template with copies of a till's keys, optionally limited to
        /// some layers. For enhanced till types it also replaces the template's info texts and
        /// layer parameters. Standard types use the standard key and translation tables, and
        /// enhanced types use the enhanced ones.
        /// </summary>
        public static void ImportTillToTemplate(int sourceTillID, int destinationTemplateID, int tillType, List<int> includedLayers)
        {
            string enhancedKeysTableName = "TILL_TEMPLATE_KEYS";
            string enhancedKeysSource = "TILL_KEYS";
            string languageTableName = "LAN_TILL_KEYS";
            string languageTemplateTableName = "LAN_TILL_TEMPLATE_KEYS";
            if (tillType == (int)KeyboardConfig.KeyboardTypes.EnhancedTouch ||
                tillType == (int)KeyboardConfig.KeyboardTypes.EnhancedKeyboard)
            {
                enhancedKeysTableName = "TILLTPL_ENHANCED_KEYS";
                enhancedKeysSource = "TILL_ENHANCED_KEYS";
                languageTableName = "LAN_TILL_ENHANCED_KEYS";
                languageTemplateTableName = "LAN_TILLTPL_ENHANCED_KEYS";
            }

            string layerSelection = "";
            // The layer filter is added only when the list does not hold the full touch layer
            // count. Example: includedLayers [0,2] gives " AND LAYER_NUM IN (0,2) ", and setting
            // Length one shorter removes the trailing comma.
            if (includedLayers.Count != KeyboardConfig.TouchKeyboardLayers) // Must not compare to StandardKeyboardLayers!
            {
                StringBuilder selectionBuilder = new StringBuilder(" AND LAYER_NUM IN (");
                for (int i = 0; i < includedLayers.Count; i++)
                {
                    selectionBuilder.Append(includedLayers[i] + ",");
                }
                selectionBuilder.Length = selectionBuilder.Length - 1;
                selectionBuilder.Append(") ");
                layerSelection = selectionBuilder.ToString();
            }

            // Delete all keys of destination template
            string sql;
            // This removes every key of the destination template, not only those of the included
            // layers.
            sql = string.Format("DELETE FROM {0} WHERE till_template_id = {1}", enhancedKeysTableName, destinationTemplateID);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            // Import Keys
            sql = string.Format("SELECT * FROM {0} WHERE till_id = {1} {2}", enhancedKeysSource, sourceTillID, layerSelection);
            DbDataTable enhancedkeysTable = Globals.SelectTable(sql);
            DbDataTable destTable = new DbDataTable(enhancedKeysTableName);

            // The destination table's structure decides which columns are copied, so a source
            // column with no counterpart in the template table is dropped. A till_id column of the
            // source, for example, is copied only if the template table has one.
            TableStructure keyStructure = Globals.GetTableStructure(enhancedKeysTableName);
            foreach (DbDataRecord keyRec in enhancedkeysTable)
            {
                DbDataRecord destRec = new DbDataRecord(enhancedKeysTableName);
                // New records get ID 0 and the destination template's ID in place of anything read
                // from the source.
                destRec["ID"] = 0;
                destRec["till_template_id"] = destinationTemplateID;

                for (int i = 0; i < keyRec.FieldCount; i++)
                {
                    string fieldName = keyRec.GetField(i).DbFieldName.ToLower();
                    if (fieldName != "id" &&
                        keyStructure.IndexOf(fieldName) > -1)
                    {
                        destRec[fieldName] = keyRec[fieldName];
                    }
                }

                // Import translations
                sql = string.Format("SELECT * FROM {0} WHERE key_id = {1}", languageTableName, keyRec.ID);
                DbDataTable source = Globals.SelectTable(sql);
                if (source != null && source.RecordCount > 0)
                {
                    DbDataTable target = new DbDataTable(languageTemplateTableName);
                    target.ForeignKeyField = "key_id";
                    foreach (DbDataRecord lanRec in source)
                    {
                        DbDataRecord newLanRec = new DbDataRecord(languageTemplateTableName);
                        newLanRec["ID"] = 0;
                        // Do not copy foreign key field
                        for (int i = 0; i < lanRec.FieldCount; i++)
                        {
                            string fieldName = lanRec.GetField(i).DbFieldName.ToLower();
                            if (fieldName != "id" &&
                                fieldName != "key_id")
                            {
                                newLanRec[fieldName] = lanRec[fieldName];
                            }
                        }
                        target.AddRecord(newLanRec);
                    }
                    destRec.AddOrReplaceTable(target);
                }
                destTable.AddRecord(destRec);
            }
            // All imported keys, with their attached translation tables, are written in one call.
            Globals.UpdateTable(destTable);

            // Import infotext and layer title for till-templates
            if (tillType == (int)KeyboardConfig.KeyboardTypes.EnhancedTouch ||
                tillType == (int)KeyboardConfig.KeyboardTypes.EnhancedKeyboard)
            {
                // Delete all info texts and layer config of destination template
                sql = "DELETE FROM tilltpl_info_texts WHERE till_template_id = " + destinationTemplateID;
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                sql = "DELETE FROM tilltpl_layer_parameters WHERE till_template_id = " + destinationTemplateID;
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);

                // Infotext
                sql = "SELECT * FROM till_info_texts WHERE till_id = " + sourceTillID;
                enhancedkeysTable = Globals.SelectTable(sql);
                if (enhancedkeysTable != null && enhancedkeysTable.RecordCount > 0)
                {
                    destTable = new DbDataTable("tilltpl_info_texts");
                    foreach (DbDataRecord infoTextRec in enhancedkeysTable)
                    {
                        DbDataRecord destRec = new DbDataRecord("tilltpl_info_texts");
                        destRec["id"] = 0;
                        destRec["till_template_id"] = destinationTemplateID;

                        for (int i = 0; i < infoTextRec.FieldCount; i++)
                        {
                            string fieldName = infoTextRec.GetField(i).DbFieldName.ToLower();
                            // Every column except id and till_id is copied without checking the
                            // destination structure, unlike the key copy above.
                            if (fieldName != "id" && fieldName != "till_id")
                            {
                                destRec[fieldName] = infoTextRec[fieldName];
                            }
                        }
                        destTable.AddRecord(destRec);
                    }
                    Globals.UpdateTable(destTable);
                }

                // Layercfg
                sql = "SELECT * FROM till_layer_parameters WHERE till_id = " + sourceTillID;
                enhancedkeysTable = Globals.SelectTable(sql);
                if (enhancedkeysTable != null && enhancedkeysTable.RecordCount > 0)
                {
                    destTable = new DbDataTable("tilltpl_layer_parameters");
                    foreach (DbDataRecord layerigParametersRec in enhancedkeysTable)
                    {
                        DbDataRecord destRec = new DbDataRecord("tilltpl_layer_parameters");
                        destRec["id"] = 0;
                        destRec["till_template_id"] = destinationTemplateID;

                        for (int i = 0; i < layerigParametersRec.FieldCount; i++)
                        {
                            string fieldName = layerigParametersRec.GetField(i).DbFieldName.ToLower();
                            // As with info texts, only the id and the till reference are skipped,
                            // and the title and all area fields carry over to the template.
                            if (fieldName != "id" && fieldName != "till_id")
                            {
                                destRec[fieldName] = layerigParametersRec[fieldName];
                            }
                        }
                        destTable.AddRecord(destRec);
                    }
                    Globals.UpdateTable(destTable);
                }
            }
        }
    }
}
