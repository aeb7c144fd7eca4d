/*
 * Imports and exports keyboard layouts as binary files of tagged records, and also copies a layer
 * and edits a layer's background colours. Each file record is a one-byte type tag, a four-byte
 * length and a BinaryFormatter payload holding one DbDataRecord. Loading reads the file twice. The
 * first pass only gathers facts: whether the file is multi-layer, which layers it touches and
 * which bitmaps it carries. Bitmaps are then matched to or inserted into the central bitmaps table
 * and the user confirms. Existing controls are cleared before the second pass rebuilds every
 * record with fresh IDs and remapped bitmap references. Saving writes the records of the controls
 * currently on pnlButtons, then the layer parameter records, optionally followed by their bitmaps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Compression;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Extensions;

namespace QUAVORIX.Admin
{
    public partial class EnhancedTouchKeyboardForm : XtraForm
    {
        /// <summary>
        /// Each record in a layer file is preceded by a one-byte tag; the single byte in each of
        /// these arrays is that tag, compared through index [0] when loading and passed whole to
        /// AddDbRecordToStream when saving. The values must stay distinct and unchanged, or files
        /// saved earlier would be read as a different record type.
        /// </summary>
        private static readonly byte[] FileButtonIdentifier = new byte[1] {
            byte.MaxValue
        };

        private static readonly byte[] FileLayerParamsIdentifier = new byte[1] {
            190
        };

        private static readonly byte[] FileInfoPanelIdentifier = new byte[1] {
            219
        };

        private static readonly byte[] FileGraphicControlIdentifier = new byte[1] {
            166
        };

        private static readonly byte[] FileAbcAreaIdentifier = new byte[1] {
            35
        };

        /// <summary>
        /// Bitmap records are collected during the first load pass wherever they appear in the
        /// file, so their IDs are remapped before any control that references them is inserted.
        /// </summary>
        private static readonly byte[] FileBitmapIdentifier = new byte[1] {
            192
        };

        /// <summary>
        /// Tag of a marker record written first when all layers are saved; the loader never
        /// deserializes its body, since its presence alone switches the import to whole-keyboard
        /// mode.
        /// </summary>
        private static readonly byte[] FileMultyLayerIdentifier = new byte[1] {
            244
        };
        
        private static readonly byte[] FileDeviceAreaIdentifier = new byte[1] {
            76
        };

        /// <summary>
        /// Function number given to keys whose function is dropped on import; such keys keep only
        /// their text and lose data_id and secondary_data_id.
        /// </summary>
        private const int KeyText = 1;

        /// <summary>
        /// Function number whose data_id names an entry returned by KeyboardConfig.DefineFunctions,
        /// so such keys are checked against funcKeys instead of the direct function list.
        /// </summary>
        private const int FunctionKey = 7;

        /// <summary>
        /// Function numbers that, with btFunctions checked, turn into plain text keys whose text
        /// gets an (E)- prefix; only Contains is used, so order and position in the array carry no
        /// meaning.
        /// </summary>
        private static readonly int[] FunctionsReplacedOnImport = {
            110, 55, 56, 122, 2, 29, 63, 15, 46, 50, 16, 26, 69, 21, 89, 68, 3, 20, 30, 51, 57, 58, 74, 33, 41, 17
        };

        /// <summary>
        /// Imports a layer file in two passes over the same file, with the database and user
        /// decisions in between, so nothing on the keyboard is removed until the file has been
        /// scanned, bitmaps resolved and the user has agreed.
        /// </summary>
        private void biLoadLayer_ItemClick(object sender, ItemClickEventArgs e)
        {
            
            if (dlgLoadTemplate.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            
            // State shared by both passes: the multi-layer flag, the layer numbers found in the
            // file, the map from a bitmap's ID in the file to its ID in the central database, and
            // the bitmap records waiting to be resolved.
            bool is_multi_layer_file = false;
            List<int> edited_layers = new List<int>();
            Dictionary<int, int> imported_bitmap = new Dictionary<int, int>();
            List<DbDataRecord> pending_bitmaps = new List<DbDataRecord>();
            bool new_imported_bitmap = false;
            // First pass: only classifies records and collects bitmaps; control records are
            // deserialized just to read their layer_num and are then discarded.
            using (FileStream input_file = new FileStream(dlgLoadTemplate.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] len = new byte[4] {
                    0,
                    0,
                    0,
                    0
                };
                byte[] type = new byte[1] {
                    0
                };
                // A record is read only if both the tag byte and the full length field arrive; for
                // example the length bytes 10 00 00 00 give 16 on a little-endian machine, and the
                // next 16 bytes form the payload.
                while (input_file.Read(type, 0, 1) == 1 && input_file.Read(len, 0, 4) == 4)
                {
                    int length = BitConverter.ToInt32(len, 0);
                    byte[] s = new byte[length];
                    // A short read of the payload ends the scan, so a truncated last record is
                    // ignored rather than deserialized.
                    if (input_file.Read(s, 0, length) != length)
                    {
                        break;
                    }

                    // Every payload gets its own MemoryStream, so a record that no branch
                    // deserializes is skipped simply by moving on to the next tag.
                    using (MemoryStream input = new MemoryStream(s))
                    {
                        // The binder decides which types the formatter may resolve while
                        // rebuilding the DbDataRecord graph.
                        BinaryFormatter bf = new BinaryFormatter { Binder = new DbDataRecordBinder() };
                        // For a popup layer the control and layer records are not examined at all,
                        // so edited_layers stays empty; only the multi-layer marker and the
                        // bitmaps are looked at.
                        if (!_isPopupLayer)
                        {
                            // Each branch needs its target table to exist; the copy is re-targeted
                            // to that table's name and its layer_num is added once to
                            // edited_layers, which later drives the per-layer refresh of a
                            // multi-layer import.
                            if (type[0] == FileButtonIdentifier[0] && configurator.Keys != null)
                            {
                                DbDataRecord new_key = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.Keys.DbTableName);
                                if (!edited_layers.Contains(SafeConvert.ToInt32(new_key["layer_num"])))
                                {
                                    edited_layers.Add(SafeConvert.ToInt32(new_key["layer_num"]));
                                }
                            }
                            else if (type[0] == FileInfoPanelIdentifier[0] && configurator.InfoPanels != null)
                            {
                                DbDataRecord new_info_panel = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.InfoPanels.DbTableName);
                                if (!edited_layers.Contains(SafeConvert.ToInt32(new_info_panel["layer_num"])))
                                {
                                    edited_layers.Add(SafeConvert.ToInt32(new_info_panel["layer_num"]));
                                }
                            }
                            else if (type[0] == FileGraphicControlIdentifier[0] && configurator.GraphicControls != null)
                            {
                                DbDataRecord new_graphic_control = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.GraphicControls.DbTableName);
                                if (!edited_layers.Contains(SafeConvert.ToInt32(new_graphic_control["layer_num"])))
                                {
                                    edited_layers.Add(SafeConvert.ToInt32(new_graphic_control["layer_num"]));
                                }

                                
                            }
                            else if (type[0] == FileAbcAreaIdentifier[0] && configurator.AbcAreas != null)
                            {
                                DbDataRecord new_abc_area = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.AbcAreas.DbTableName);
                                if (!edited_layers.Contains(SafeConvert.ToInt32(new_abc_area["layer_num"])))
                                {
                                    edited_layers.Add(SafeConvert.ToInt32(new_abc_area["layer_num"]));
                                }
                            }
                            else if (type[0] == FileDeviceAreaIdentifier[0] && configurator.DeviceAreas != null)
                            {
                                DbDataRecord new_device_area = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.DeviceAreas.DbTableName);
                                if (!edited_layers.Contains(SafeConvert.ToInt32(new_device_area["layer_num"])))
                                {
                                    edited_layers.Add(SafeConvert.ToInt32(new_device_area["layer_num"]));
                                }
                            }
                            else if (type[0] == FileLayerParamsIdentifier[0] && configurator.LayerParameters != null)
                            {
                                DbDataRecord new_layer_params = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.LayerParameters.DbTableName);
                                if (!edited_layers.Contains(SafeConvert.ToInt32(new_layer_params["layer_num"])))
                                {
                                    edited_layers.Add(SafeConvert.ToInt32(new_layer_params["layer_num"]));
                                }

                                
                            }
                        }

                        // The marker is recognised by its tag alone and its payload is never read.
                        if (type[0] == FileMultyLayerIdentifier[0])
                        {
                            is_multi_layer_file = true;
                        }
                        else if (type[0] == FileBitmapIdentifier[0])
                        {
                            // Bitmaps are gathered even for popup layers, retargeted to the
                            // bitmaps table and resolved only after the popup check below.
                            pending_bitmaps.Add(CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), "bitmaps"));
                        }
                    }
                }
            }
            // This check runs before any bitmap is written, so rejecting a multi-layer file for a
            // popup layer leaves the database untouched.
            if (_isPopupLayer &&  is_multi_layer_file)
            {
                QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("The file selected contains more tha one layer, it can not be used with the popup layers.\nOperation aborted!"), QUAVORIX.Translation.Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Resolves every bitmap of the file to a central database ID and records the pair in
            // imported_bitmap, which the second pass uses for all bitmap_id references.
            foreach (DbDataRecord pending_bitmap in pending_bitmaps)
            {
                DbDataRecord new_bitmap = pending_bitmap;
                // A bitmap referenced by several controls can be stored several times in the file;
                // only the first copy with a given ID is resolved.
                if (!imported_bitmap.ContainsKey(new_bitmap.ID))
                {
                    // Bitmaps are matched by file_crc, taking the highest ID among equal CRCs; for
                    // example file ID 5 with a CRC already stored under ID 12 maps 5 to 12 and
                    // inserts nothing.
                    DbDataRecord existing_bitmap = Globals.SelectRecord("SELECT MAX(ID) ID FROM bitmaps where file_crc = " + Convert.ToInt64(new_bitmap["file_crc"]));
                    if (existing_bitmap?["ID"] != DBNull.Value)
                    {
                        imported_bitmap.Add(new_bitmap.ID, existing_bitmap.ID);
                        Trace.Trc($"Import layers : Bitmap with ID {new_bitmap.ID} and CRC {new_bitmap["file_crc"]} already present into central DB", new object[0]);
                    }
                    else
                    {
                        try
                        {
                            // Set before the insert so the bitmap cache is cleared even if a later
                            // bitmap fails and the method returns.
                            new_imported_bitmap = true;
                            // The file ID is captured first because InsertRecord takes the record
                            // by ref, and the ID read after the call is the one mapped to.
                            var originalId = new_bitmap.ID;
                            // A new bitmap gets the next code after the current maximum, for
                            // example 41 when the highest code is 40, or 1 when the table has no
                            // code yet.
                            DbDataRecord max_code_record = Globals.SelectRecord("SELECT MAX(code) code FROM bitmaps");
                            if (max_code_record?["code"] != DBNull.Value)
                            {
                                new_bitmap["code"] = Convert.ToInt32(max_code_record["code"]) + 1;
                            }
                            else
                            {
                                new_bitmap["code"] = 1;
                            }

                            Globals.InsertRecord(ref new_bitmap, true);
                            imported_bitmap.Add(originalId, new_bitmap.ID);
                            Trace.Trc($"Import layers : Bitmap with ID {new_bitmap.ID} and CRC {new_bitmap["file_crc"]} not fount into central DB. It is created with ID {new_bitmap.ID}", new object[0]);
                        }
                        catch (Exception ex)
                        {
                            // Any failure stops the whole import; bitmaps inserted earlier in this
                            // loop stay in the database and the keyboard is not touched.
                            Trace.LogException(ex, false);
                            QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("An error occurred while importing the bitmaps.\nOperation aborted!"), QUAVORIX.Translation.Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                }
            }
            // Only needed when a row was actually inserted; matched bitmaps already exist in the
            // cached data.
            if (new_imported_bitmap)
            {
                configurator.CleansBitmapsCache();
            }

            // A single-layer file replaces only what is shown on the current layer; bitmaps
            // inserted above remain in the database even if the user answers No.
            if (!is_multi_layer_file)
            {
                var msg_res = QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("All the controls on the current layer will be removed and replaced. Are you sure?"), QUAVORIX.Translation.Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (msg_res != DialogResult.Yes)
                {
                    return;
                }
                
                // The wait form is shown before the try below, and its finally closes it on every
                // path once the clearing has started.
                ShowWaitForm(Owner, string.Empty);

                // Only the controls currently placed on pnlButtons are cleared, each from the
                // table matching its control type using that control's own ID field.
                foreach (Control control in pnlButtons.Controls)
                {
                    if (control is PosButton2)
                    {
                        configurator.ClearInternalStructure(configurator.Keys, ((PosButton2)control).KeyID);
                    }
                    else if (control is PosInfoPanel)
                    {
                        configurator.ClearInternalStructure(configurator.InfoPanels, ((PosInfoPanel)control).PanelID);
                    }
                    else if (control is PosGraphicControl)
                    {
                        configurator.ClearInternalStructure(configurator.GraphicControls, ((PosGraphicControl)control).GraphicID);
                    }
                    else if (control is PosAbcArea)
                    {
                        configurator.ClearInternalStructure(configurator.AbcAreas, ((PosAbcArea)control).PosAbcAreaID);
                    }
                    else if (control is PosDeviceArea)
                    {
                        configurator.ClearInternalStructure(configurator.DeviceAreas, ((PosDeviceArea)control).PosDeviceAreaID);
                    }
                }
            }
            else
            {
                var msg_res = QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("All the controls on all layers will be removed and replaced. Are you sure?"), QUAVORIX.Translation.Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (msg_res != DialogResult.Yes)
                {
                    return;
                }
                

                ShowWaitForm(Owner, string.Empty);

                // A multi-layer file replaces the whole keyboard, so every layer is cleared
                // instead of just the visible controls.
                configurator.ClearAllLayers();
            }

            try
            {
                
                // Lookup of direct function numbers used to flag keys whose function no longer
                // exists; a repeated FunctionNum would make Dictionary.Add throw.
                List<KeyType> allFunctions = configurator.KeyParameters.GetAllKeys();
                Dictionary<int, string> functions = new Dictionary<int, string>();
                foreach (KeyType kt in allFunctions)
                {
                    functions.Add(kt.FunctionNum, kt.FunctionDescription);
                }

                Dictionary<int, string> funcKeys;
                // Lookup of function key IDs, built from KeyboardConfig.DefineFunctions and
                // disposed with the config object once copied into funcKeys.
                using (KeyboardConfig config = new KeyboardConfig())
                {
                    List<CodeDescription> allFunctionKeys = config.DefineFunctions(true, true, true, true, true, true, true);
                    funcKeys = new Dictionary<int, string>();
                    foreach (CodeDescription fk in allFunctionKeys)
                    {
                        funcKeys.Add(fk.ID, fk.Description);
                    }
                }

                // Second pass over the same file: every record is copied into its target table
                // with a new ID, and layer, bitmap and function fields are adjusted before
                // AddRecord.
                using (FileStream input_file = new FileStream(dlgLoadTemplate.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    byte[] len = new byte[4] { 0, 0, 0, 0 };
                    byte[] type = new byte[1] { 0 };
                    while (input_file.Read(type, 0, 1) == 1 && input_file.Read(len, 0, 4) == 4)
                    {
                        int length = BitConverter.ToInt32(len, 0);
                        byte[] s = new byte[length];
                        if (input_file.Read(s, 0, length) != length)
                        {
                            break;
                        }

                        using (MemoryStream input = new MemoryStream(s))
                        {
                            BinaryFormatter bf = new BinaryFormatter { Binder = new DbDataRecordBinder() };
                            if (type[0] == FileButtonIdentifier[0] && configurator.Keys != null)
                            {
                                DbDataRecord new_key = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.Keys.DbTableName);
                                // A new ID is assigned so imported records never collide with
                                // records already held by the configurator.
                                new_key.ID = configurator.GetNewRecordID(new_key.DbTableName);

                                // currFuncNum keeps the number read from the file, so the
                                // not-found checks below test the original function even if the
                                // key has just been turned into a text key.
                                int currFuncNum = SafeConvert.ToInt32(new_key["function_num"], 0);
                                // Graphic-only import strips every key down to an unassigned text
                                // key, keeping position and look but not the function or its data.
                                if (btOnlyGraphic.Checked)
                                {
                                    new_key["function_num"] = KeyText; // 1
                                    new_key["data_id"] = DBNull.Value;
                                    new_key["secondary_data_id"] = DBNull.Value;
                                    new_key["key_text"] = QUAVORIX.Translation.Trl.T("Unassigned");
                                }
                                else if (btFunctions.Checked)
                                {
                                    // direct functions, change to unassigned
                                    if (FunctionsReplacedOnImport.Contains(currFuncNum))
                                    {
                                        new_key["function_num"] = KeyText; // 1
                                        new_key["data_id"] = DBNull.Value;
                                        new_key["secondary_data_id"] = DBNull.Value;
                                        new_key["key_text"] = QUAVORIX.Translation.Trl.T("(E)-") + new_key["key_text"];
                                    }
                                    else
                                    {
                                        // For these four function numbers only secondary_data_id
                                        // is cleared, while the function and data_id are kept.
                                        if ((currFuncNum == 61 && new_key["secondary_data_id"] != DBNull.Value) ||
                                            (currFuncNum == 60 && new_key["secondary_data_id"] != DBNull.Value) ||
                                            (currFuncNum == 112 && new_key["secondary_data_id"] != DBNull.Value) ||
                                            (currFuncNum == 113 && new_key["secondary_data_id"] != DBNull.Value))
                                        {
                                            new_key["secondary_data_id"] = DBNull.Value;
                                        }
                                    }
                                }


                                // Keys keep their text unless their function is missing; for
                                // example a key with function 999 that is absent from functions
                                // gets the text "(NF)- Direct function 999 not found", and a
                                // function key whose data_id is absent from funcKeys gets the
                                // matching function key message.
                                if (!btOnlyGraphic.Checked)
                                {
                                    if (functions != null)
                                    {
                                        if (currFuncNum != FunctionKey && !functions.ContainsKey(currFuncNum))
                                        {
                                            new_key["key_text"] = QUAVORIX.Translation.Trl.T("(NF)- Direct function {0} not found", new_key["function_num"]);
                                        }
                                        else if (funcKeys != null && currFuncNum == FunctionKey && !funcKeys.ContainsKey(SafeConvert.ToInt32(new_key["data_id"])))
                                        {
                                            new_key["key_text"] = QUAVORIX.Translation.Trl.T("(NF)- Function key {0} not found", new_key["data_id"]);
                                        }
                                    }
                                }

                                // When the file brought no bitmaps, or the key has none, bitmap_id
                                // is cleared; otherwise the file ID is replaced by its database ID
                                // through imported_bitmap.
                                if (imported_bitmap.Count > 0 && new_key["bitmap_id"] != DBNull.Value)
                                {
                                    new_key["bitmap_id"] = imported_bitmap[SafeConvert.ToInt32(new_key["bitmap_id"])];
                                }
                                else
                                {
                                    new_key["bitmap_id"] = DBNull.Value;
                                }

                                // In a single-layer import the record is moved to the layer being
                                // edited, provided a current layer above zero is set; multi-layer
                                // files keep their own layer numbers.
                                if (!is_multi_layer_file && new_key.FieldPresent("layer_num") && configurator.CurrentLayer > 0)
                                {
                                    new_key["layer_num"] = configurator.CurrentLayer;
                                }

                                configurator.Keys.AddRecord(new_key);
                            }
                            else if (type[0] == FileInfoPanelIdentifier[0] && configurator.InfoPanels != null)
                            {
                                DbDataRecord new_info_panel = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.InfoPanels.DbTableName);
                                new_info_panel.ID = configurator.GetNewRecordID(new_info_panel.DbTableName);
                                // Info panels get plain Unassigned text when the import is
                                // graphic-only or when the panel uses one of these four functions.
                                int curr_func = SafeConvert.ToInt32(new_info_panel["function_num"]);
                                if (btOnlyGraphic.Checked ||
                                    (curr_func == SafeConvert.ToInt32(InfoPanelFunctions.ArticleDisplay) ||
                                     curr_func == SafeConvert.ToInt32(InfoPanelFunctions.ArticleCustomerInfo) ||
                                     curr_func == SafeConvert.ToInt32(InfoPanelFunctions.OrderMenuName) ||
                                     curr_func == SafeConvert.ToInt32(InfoPanelFunctions.ArticleNotInAutoOrderNotices)))
                                {
                                    new_info_panel["function_num"] = InfoPanelFunctions.Text;
                                    new_info_panel["data_id"] = DBNull.Value;
                                    // title_text is overwritten only when the panel has one, so
                                    // panels without a title stay without one.
                                    if (new_info_panel["title_text"] != DBNull.Value)
                                    {
                                        new_info_panel["title_text"] = QUAVORIX.Translation.Trl.T("Unassigned");
                                    }
                                    new_info_panel["text"] = QUAVORIX.Translation.Trl.T("Unassigned");
                                }

                                // Same bitmap rule as for keys: an ID from the file is mapped to
                                // its database ID, anything else becomes null.
                                if (imported_bitmap.Count > 0 && new_info_panel["bitmap_id"] != DBNull.Value)
                                {
                                    new_info_panel["bitmap_id"] = imported_bitmap[Convert.ToInt32(new_info_panel["bitmap_id"])];
                                }
                                else
                                {
                                    new_info_panel["bitmap_id"] = DBNull.Value;
                                }

                                if (!is_multi_layer_file && new_info_panel.FieldPresent("layer_num") && configurator.CurrentLayer > 0)
                                {
                                    new_info_panel["layer_num"] = configurator.CurrentLayer;
                                }

                                configurator.InfoPanels.AddRecord(new_info_panel);
                            }
                            else if (type[0] == FileGraphicControlIdentifier[0] && configurator.GraphicControls != null)
                            {
                                DbDataRecord new_graphic_control = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.GraphicControls.DbTableName);
                                new_graphic_control.ID = configurator.GetNewRecordID(new_graphic_control.DbTableName);
                                
                                // Graphic controls only get a new ID and, for single-layer files,
                                // the current layer number.
                                if (!is_multi_layer_file && new_graphic_control.FieldPresent("layer_num") && configurator.CurrentLayer > 0)
                                {
                                    new_graphic_control["layer_num"] = configurator.CurrentLayer;
                                }

                                configurator.GraphicControls.AddRecord(new_graphic_control);
                            }
                            else if (type[0] == FileAbcAreaIdentifier[0] && configurator.AbcAreas != null)
                            {
                                DbDataRecord new_abc_area = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.AbcAreas.DbTableName);
                                // ABC areas are imported only with btAllComponentWithIDs checked
                                // and only when the referenced ABC_AREA_ID exists in abc_areas;
                                // otherwise the record is dropped without a message.
                                if (Globals.SelectRecord($"SELECT code FROM abc_areas WHERE id = {SafeConvert.ToInt32(new_abc_area["ABC_AREA_ID"])}") != null && btAllComponentWithIDs.Checked)
                                {
                                    new_abc_area.ID = configurator.GetNewRecordID(new_abc_area.DbTableName);

                                    if (!is_multi_layer_file && new_abc_area.FieldPresent("layer_num") && configurator.CurrentLayer > 0)
                                    {
                                        new_abc_area["layer_num"] = configurator.CurrentLayer;
                                    }

                                    configurator.AbcAreas.AddRecord(new_abc_area);
                                }
                            }
                            else if (type[0] == FileDeviceAreaIdentifier[0] && configurator.DeviceAreas != null)
                            {
                                DbDataRecord new_device_area = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.DeviceAreas.DbTableName);
                                // Device areas are handled like graphic controls: new ID, optional
                                // move to the current layer, then AddRecord.
                                new_device_area.ID = configurator.GetNewRecordID(new_device_area.DbTableName);

                                if (!is_multi_layer_file && new_device_area.FieldPresent("layer_num") && configurator.CurrentLayer > 0)
                                {
                                    new_device_area["layer_num"] = configurator.CurrentLayer;
                                }

                                configurator.DeviceAreas.AddRecord(new_device_area);
                            }
                            else if (type[0] == FileLayerParamsIdentifier[0] && configurator.LayerParameters != null)
                            {
                                DbDataRecord new_layer_params = CopyRecordToNewTable((DbDataRecord)bf.Deserialize(input), configurator.LayerParameters.DbTableName);
                                new_layer_params.ID = configurator.GetNewRecordID(new_layer_params.DbTableName);
                                // The bitmap mapping is applied only when the record carries a
                                // bitmap_id field.
                                if (new_layer_params.FieldPresent("bitmap_id"))
                                {
                                    if (imported_bitmap.Count > 0 && new_layer_params["bitmap_id"] != DBNull.Value)
                                    {
                                        new_layer_params["bitmap_id"] = imported_bitmap[Convert.ToInt32(new_layer_params["bitmap_id"])];
                                    }
                                    else
                                    {
                                        new_layer_params["bitmap_id"] = DBNull.Value;
                                    }
                                }


                                // The layer record is attached to the keyboard being edited,
                                // whatever keyboard it came from.
                                new_layer_params[configurator.LayerParameters.ForeignKeyField] = configurator.KeyboardID;

                                if (!is_multi_layer_file && new_layer_params.FieldPresent("layer_num") && configurator.CurrentLayer > 0)
                                {
                                    new_layer_params["layer_num"] = configurator.CurrentLayer;
                                }

                                //Find any existing record from any previous import that uses the same template_id and layer_num as we currently want to import and remove it
                                DbDataRecord recordToRemove = null;
                                // A layer can hold only one parameter record per till_template_id
                                // and layer_num, so the first existing record with the same pair
                                // is looked up before the new one is added.
                                for (int i = 0; i < configurator.LayerParameters.RecordCount; i++)
                                {
                                    if (Convert.ToInt32(configurator.LayerParameters.GetRecord(i)["till_template_id"]) == Convert.ToInt32(new_layer_params["till_template_id"])
                                        && Convert.ToInt32(configurator.LayerParameters.GetRecord(i)["layer_num"]) == Convert.ToInt32(new_layer_params["layer_num"]))
                                    {
                                        recordToRemove = configurator.LayerParameters.GetRecord(i);
                                        break;
                                    }
                                }

                                //Remove all records that match with the new imported one and insert the new one (or only insert it if no record to remove is available)
                                if (recordToRemove != null)
                                {
                                    // The old record is deleted before the new one is added, so
                                    // the layer ends up with the imported parameters.
                                    configurator.LayerParameters.DeleteRecord(recordToRemove);
                                }
                                configurator.LayerParameters.AddRecord(new_layer_params);
                            }
                        }
                    }
                }

                // A single-layer import just refreshes the current view. A multi-layer import
                // refreshes each layer recorded in the first pass, then switches back to the
                // current view.
                if (!is_multi_layer_file)
                {
                    RefreshLayer(-1, false);
                }
                else
                {
                    foreach (int layer_num in edited_layers)
                    {
                        try
                        {
                            // The flag is set around each per-layer refresh and cleared in
                            // finally, so a failing refresh does not leave it set, and the current
                            // layer is redrawn after every edited layer.
                            refreshLayerInProgress = true;
                            RefreshLayer(layer_num, true);
                        }
                        finally
                        {
                            refreshLayerInProgress = false;
                            RefreshLayer(-1, false);
                        }
                        
                    }
                }
            }
            finally
            {
                // Runs even when reading or inserting fails, so the wait form never stays open.
                CloseWaitForm();
            }
        }

        /// <summary>
        /// Exports the controls now on pnlButtons, and with btSaveAllLayers checked those of every
        /// layer, as tagged records the loader above can read back.
        /// </summary>
        private void biSaveLayer_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (dlgSaveTemplate.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    ShowWaitForm(Owner, QUAVORIX.Translation.Trl.T("Saving..."));
                    // The stream below is opened with FileMode.CreateNew, which throws if the file
                    // exists, so an existing file is deleted first.
                    if (System.IO.File.Exists(dlgSaveTemplate.FileName))
                    {
                        System.IO.File.Delete(dlgSaveTemplate.FileName);
                    }

                    // remove all buttons and save gui for every layer
                    if (btSaveAllLayers.Checked)
                    {
                        // For an all-layers save the panel is emptied and refilled with the
                        // controls of every layer in LayerParameters, so the loop below writes
                        // them all.
                        for (int j = pnlButtons.Controls.Count - 1; j >= 0; j--)
                        {
                            pnlButtons.Controls.RemoveAt(j);
                        }
                        foreach (var layerRecord in configurator.LayerParameters)
                        {
                            int currLayer = Convert.ToInt32(((DbDataRecord)layerRecord)["layer_num"]);
                            configurator.CreateButtons(this, pnlButtons, currLayer, false);
                        }
                    }

                    using (FileStream output_file = new FileStream(dlgSaveTemplate.FileName, FileMode.CreateNew, FileAccess.Write, FileShare.Write))
                    {
                        if (btSaveAllLayers.Checked)
                        {
                            // The marker goes first and has no content; the loader only checks its
                            // tag.
                            DbDataRecord record = new DbDataRecord("MultyLayerIdentifier");
                            AddDbRecordToStream(output_file, FileMultyLayerIdentifier, record);
                        }

                        // One record per control, chosen by control type; controls of other types
                        // are not written.
                        foreach (Control c in pnlButtons.Controls)
                        {
                            if (c is PosButton2)
                            {
                                DbDataRecord record = configurator.GetKeyRecord(((PosButton2)c).KeyID);
                                AddDbRecordToStream(output_file, FileButtonIdentifier, record);
                                // A bitmap is written after each record that uses it, so a shared
                                // bitmap can appear more than once; the loader resolves repeated
                                // IDs only once.
                                if (btSaveBitmaps.Checked && record["bitmap_id"] != DBNull.Value)
                                {
                                    DbDataRecord bitmap = configurator.GetBitmapRecord(SafeConvert.ToInt32(record["bitmap_id"]));
                                    AddDbRecordToStream(output_file, FileBitmapIdentifier, bitmap);
                                }
                            }
                            else if (c is PosInfoPanel)
                            {
                                DbDataRecord record = configurator.GetInfoPanelRecord(((PosInfoPanel)c).PanelID);
                                AddDbRecordToStream(output_file, FileInfoPanelIdentifier, record);
                                if (btSaveBitmaps.Checked && record["bitmap_id"] != DBNull.Value)
                                {
                                    DbDataRecord bitmap = configurator.GetBitmapRecord(SafeConvert.ToInt32(record["bitmap_id"]));
                                    AddDbRecordToStream(output_file, FileBitmapIdentifier, bitmap);
                                }
                            }
                            else if (c is PosGraphicControl)
                            {
                                DbDataRecord record = configurator.GetGraphicControlRecord(((PosGraphicControl)c).GraphicID);
                                AddDbRecordToStream(output_file, FileGraphicControlIdentifier, record);

                                
                            }
                            else if (c is PosAbcArea)
                            {
                                DbDataRecord record = configurator.GetAbcAreaRecord(((PosAbcArea)c).PosAbcAreaID);
                                AddDbRecordToStream(output_file, FileAbcAreaIdentifier, record);
                            }
                            else if (c is PosDeviceArea)
                            {
                                DbDataRecord record = configurator.GetDeviceAreaRecord(((PosDeviceArea)c).PosDeviceAreaID);
                                AddDbRecordToStream(output_file, FileDeviceAreaIdentifier, record);
                            }
                        }

                        // Layer parameter records come last: one per layer in an all-layers save,
                        // otherwise only the record returned by GetLayerRecord(-1).
                        if (btSaveAllLayers.Checked)
                        {
                            foreach (var layerRecord in configurator.LayerParameters)
                            {
                                int currLayer = Convert.ToInt32(((DbDataRecord)layerRecord)["layer_num"]);
                                DbDataRecord record = GetLayerRecord(currLayer);
                                AddDbRecordToStream(output_file, FileLayerParamsIdentifier, record);
                                if (btSaveBitmaps.Checked && record["bitmap_id"] != DBNull.Value)
                                {
                                    DbDataRecord bitmap = configurator.GetBitmapRecord(SafeConvert.ToInt32(record["bitmap_id"]));
                                    AddDbRecordToStream(output_file, FileBitmapIdentifier, bitmap);
                                }
                            }
                        }
                        else
                        {
                            DbDataRecord record = GetLayerRecord(-1);
                            AddDbRecordToStream(output_file, FileLayerParamsIdentifier, record);
                            if (btSaveBitmaps.Checked && record["bitmap_id"] != DBNull.Value)
                            {
                                DbDataRecord bitmap = configurator.GetBitmapRecord(SafeConvert.ToInt32(record["bitmap_id"]));
                                AddDbRecordToStream(output_file, FileBitmapIdentifier, bitmap);
                            }
                        }
                    }
                }
                finally
                {
                    CloseWaitForm();
                }
            }
        }

        /// <summary>
        /// Copies a layer to another layer through CopyLayerForm, using the combo box index as the
        /// source layer number.
        /// </summary>
        private void biCopyToLayer_ItemClick(object sender, ItemClickEventArgs e)
        {
            CopyLayerForm dlg = new CopyLayerForm();
            dlg.SetupForm(cbLayer.SelectedIndex, configurator.LayerParameters);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Nothing is copied when no destination is chosen or when it equals the source
                // layer.
                if (dlg.SelectedDestinationLayer > -1 && dlg.SelectedDestinationLayer != cbLayer.SelectedIndex)
                {
                    configurator.EnhancedLayerCopyToLayer(mainRecordID, cbLayer.SelectedIndex, dlg.SelectedDestinationLayer);
                }
            }
        }

        /// <summary>
        /// Lets the user pick up to two background colours for the layer, previews them through
        /// ChooseBackgroundColorChanged, and stores them in the layer record only on OK.
        /// </summary>
        private void biBackgroundColors_ItemClick(object sender, ItemClickEventArgs e)
        {
            // With the layer combo shown but no layer selected there is no layer record to edit.
            if (cbLayer.Visible && cbLayer.SelectedIndex < 0)
            {
                return;
            }
            using (ChooseBackgroundColorForm dlg = new ChooseBackgroundColorForm())
            {
                DbDataRecord record = GetLayerRecord(-1);
                Point position = new Point(Left + Width / 2, Top + Height / 2);
                dlg.OnBackgroundColorChanged += ChooseBackgroundColorChanged;
                // The current background is kept so a cancelled dialog can restore it after any
                // preview.
                Image oldImage = pnlButtons.BackgroundImage;
                // Colours stored for the layer, or Transparent when none is saved, are the
                // dialog's starting values.
                Color color = ColorsHelper.GetSavedOrDefault(record["background_color_1"], Color.Transparent);
                Color color2 = ColorsHelper.GetSavedOrDefault(record["background_color_2"], Color.Transparent);
                if (dlg.GetBackgroundColors(position, color, color2) == DialogResult.OK)
                {
                    // The values written come from currentBackgroundColor1 and
                    // currentBackgroundColor2, not from color and color2. The alpha byte is masked
                    // off, so opaque red 0xFFFF0000 is stored as 0xFF0000 (16711680), and
                    // Transparent is stored as null.
                    record["background_color_1"] = (currentBackgroundColor1 != Color.Transparent) ? currentBackgroundColor1.ToArgb() & 0xFFFFFF : DBNull.Value;
                    record["background_color_2"] = (currentBackgroundColor2 != Color.Transparent) ? currentBackgroundColor2.ToArgb() & 0xFFFFFF : DBNull.Value;
                    pnlButtons.BackgroundImage = GenerateBackgroundImage(currentSourceImage, currentImagePosition, pnlButtons.Size, currentBackgroundColor1, currentBackgroundColor2, false);
                }
                else
                {
                    // On cancel the form's colour fields are reset to Transparent and the saved
                    // background image is put back.
                    currentBackgroundColor1 = Color.Transparent;
                    currentBackgroundColor2 = Color.Transparent;
                    pnlButtons.BackgroundImage = oldImage;
                }
                // Buttons and the render panel are repainted on both paths, since either the new
                // or the restored background is now set.
                InvalidateAllButtons();
                renderPanel.RepaintBackground();
            }
        }
    }
}
