/*
 * Builds the editing surface of a keyboard layout from its dataset records, and resets or copies
 * the values of single records. CreateButtons can first empty the target panel. It then turns each
 * record of Keys, InfoPanels, GraphicControls, AbcAreas and DeviceAreas into a control placed by
 * its location_x, location_y, width and height; on an enhanced touch keyboard with a layer chosen,
 * records of other layers are skipped. It then picks one layer parameters record and uses it to
 * add the selling list, the two-line display and the print buttons, and to build the background
 * image, returning that record to the caller. CleanInvisibleButtons and the Clean*Parameters
 * methods write fixed default values back into records. CopyRecordData copies a key's function and
 * text into another record and brings its translation and scheduling child tables into line. All
 * of these read class state kept elsewhere, such as bitType, CurrentLayer, the skin fields and the
 * child table names.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Extensions;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using DataMgr = QUAVORIX.DbHelper.DataMgr;

namespace QUAVORIX.Admin
{
    public partial class KeyboardConfig : IDisposable
    {
        #region Operators

        /// <summary>
        /// Draws every key included in the dataset.
        /// </summary>
        /// <param name="ownerForm">Parent form. If this parameter is Null, some graphical
        /// additions might not be drawn.</param>
        /// <param name="buttonsPanel"></param>
        /// <param name="currentLayerNum"></param>
        public DbDataRecord CreateButtons(EnhancedTouchKeyboardForm ownerForm, Panel buttonsPanel,
                                          int currentLayerNum, bool onlyOneLayer = true)
        {
            // Holds the layer parameters record chosen further down; it stays null when no record
            // matches, and the caller then receives null.
            DbDataRecord layerParameters;

            // When onlyOneLayer is false nothing is removed, so the new controls are added next to
            // whatever the panel already holds.
            if (onlyOneLayer)
            {
                // Removes all existing buttons and panels from buttonsPanel.
                for (int i = buttonsPanel.Controls.Count - 1; i >= 0; i--)
                {
                    // The loop walks backwards so that RemoveAt never shifts a control that has
                    // not been visited yet; removing a control from a ControlCollection does not
                    // dispose it, hence the explicit Dispose.
                    Control removedControl = buttonsPanel.Controls[i];
                    buttonsPanel.Controls.RemoveAt(i);
                    removedControl.Dispose();
                }
            }

            // Iterates the keys, creating buttons and panels.
            if (Keys != null)
            {
                // Each key record yields exactly one PosButton2, sized and placed in panel pixels
                // straight from its record.
                foreach (DbDataRecord keyRecord in Keys)
                {
                    // Only enhanced touch keyboards carry several layers in one dataset. For any
                    // other type, and for a custom keyboard with no layer chosen (-1: one layer,
                    // its tables have no layer_num), every key is drawn whatever its layer_num holds.
                    if (bitType == bitEnhancedTouch && currentLayerNum >= 0 && Convert.ToInt32(keyRecord["layer_num"]) != currentLayerNum)
                    {
                        // Skips a key of another layer only when the keyboard is enhanced touch
                        // and a real layer (0 or higher) was requested.
                        continue;
                    }

                    // Setting Parent in the initializer already makes buttonsPanel the control's
                    // container before the record's other properties are applied.
                    PosButton2 btn = new PosButton2
                    {
                        Parent = buttonsPanel,
                        Location = new Point(
                            Convert.ToInt32(keyRecord["location_x"]),
                            Convert.ToInt32(keyRecord["location_y"])),
                        Size = new Size(
                            Convert.ToInt32(keyRecord["width"]),
                            Convert.ToInt32(keyRecord["height"]))
                    };

                    // The rest of the key's properties are taken from the same record once
                    // position and size are set.
                    AssignEnhancedKeyProperties(btn, keyRecord);

                    buttonsPanel.Controls.Add(btn);
                }
            }

            // Iterates info panels (they're almost the same as buttons).
            if (InfoPanels != null)
            {
                foreach (DbDataRecord panelRecord in InfoPanels)
                {
                    // Info panels follow the same layer filter as keys: only enhanced touch with
                    // currentLayerNum of 0 or more drops records of other layers.
                    if (bitType == bitEnhancedTouch && currentLayerNum >= 0 &&
                        Convert.ToInt32(panelRecord["layer_num"]) != currentLayerNum)
                    {
                        continue;
                    }

                    // ShowSampleText is switched on for every info panel drawn on this editing
                    // surface, before the record's own properties are assigned.
                    PosInfoPanel panel = new PosInfoPanel
                    {
                        ShowSampleText = true,

                        Parent = buttonsPanel,
                        Location = new Point(
                            Convert.ToInt32(panelRecord["location_x"]),
                            Convert.ToInt32(panelRecord["location_y"])),
                        Size = new Size(
                            Convert.ToInt32(panelRecord["width"]),
                            Convert.ToInt32(panelRecord["height"]))
                    };

                    // Properties from the panel record are applied after the position, size and
                    // sample text flag set above.
                    AssignEnhancedPanelProperties(panel, panelRecord);

                    buttonsPanel.Controls.Add(panel);
                }
            }

            // Graphic controls are built in the same way as keys and info panels, with the same
            // layer filter.
            if (GraphicControls != null)
            {
                foreach (DbDataRecord graphicRecord in GraphicControls)
                {
                    if (bitType == bitEnhancedTouch && currentLayerNum >= 0 &&
                        Convert.ToInt32(graphicRecord["layer_num"]) != currentLayerNum)
                    {
                        continue;
                    }

                    PosGraphicControl graphicControl = new PosGraphicControl
                    {
                        Parent = buttonsPanel,
                        Location = new Point(
                            Convert.ToInt32(graphicRecord["location_x"]),
                            Convert.ToInt32(graphicRecord["location_y"])),
                        Size = new Size(
                            Convert.ToInt32(graphicRecord["width"]),
                            Convert.ToInt32(graphicRecord["height"]))
                    };

                    // SkipBackgroundPaint is set after the record's properties are assigned, so it
                    // ends up true whatever that call did with it.
                    AssignEnhancedGraphicProperties(graphicControl, graphicRecord);
                    graphicControl.SkipBackgroundPaint = true;

                    buttonsPanel.Controls.Add(graphicControl);
                }
            }

            // Each ABC area record becomes a PosAbcArea, with the same layer filter as the other
            // control lists.
            if (AbcAreas != null)
            {
                foreach (DbDataRecord abcAreaRecord in AbcAreas)
                {
                    if (bitType == bitEnhancedTouch && currentLayerNum >= 0 &&
                        Convert.ToInt32(abcAreaRecord["layer_num"]) != currentLayerNum)
                    {
                        continue;
                    }

                    var abcArea = new PosAbcArea
                    {
                        Parent = buttonsPanel,
                        Location = new Point(
                            Convert.ToInt32(abcAreaRecord["location_x"]),
                            Convert.ToInt32(abcAreaRecord["location_y"])),
                        Size = new Size(
                            Convert.ToInt32(abcAreaRecord["width"]),
                            Convert.ToInt32(abcAreaRecord["height"]))
                    };

                    // The apply_skin column is first looked up in the record's database table
                    // through a new RemoteDataAccess for each record; because && short-circuits,
                    // the field is read only when the column exists.
                    if (DataMgr.FieldExists(
                            new RemoteDataAccess(Globals.DbAlias),
                            abcAreaRecord.DbTableName,
                            "apply_skin")
                        && SafeConvert.ToBoolean(abcAreaRecord["apply_skin"]))
                    {
                        // The skin data is given to the area before its record properties are
                        // applied, so those properties are assigned on top of the skin.
                        var skin = GetCurrentSkinRecord();
                        abcArea.AssignSkinData(skin);
                    }

                    AssignEnhancedAbcAreaProperties(abcArea, abcAreaRecord);

                    buttonsPanel.Controls.Add(abcArea);
                }
            }

            // Device area records are turned into PosDeviceArea controls with the same placement
            // and layer filter as the other lists.
            if (DeviceAreas != null)
            {
                foreach (DbDataRecord deviceAreaRecord in DeviceAreas)
                {
                    if (bitType == bitEnhancedTouch && currentLayerNum >= 0 &&
                        Convert.ToInt32(deviceAreaRecord["layer_num"]) != currentLayerNum)
                    {
                        continue;
                    }

                    PosDeviceArea deviceArea = new PosDeviceArea
                    {
                        Parent = buttonsPanel,
                        Location = new Point(
                            Convert.ToInt32(deviceAreaRecord["location_x"]),
                            Convert.ToInt32(deviceAreaRecord["location_y"])),
                        Size = new Size(
                            Convert.ToInt32(deviceAreaRecord["width"]),
                            Convert.ToInt32(deviceAreaRecord["height"]))
                    };

                    // Remaining device area properties come from the record once the control is
                    // placed.
                    AssignEnhancedDeviceAreaProperties(deviceArea, deviceAreaRecord);

                    buttonsPanel.Controls.Add(deviceArea);
                }
            }

            // Chooses the parameters record for the layer. With an enhanced touch keyboard and
            // currentLayerNum 2, it is the first record whose layer_num is 2, or null if none has
            // it; with LayerParameters null the result is always null.
            layerParameters = null;
            if (LayerParameters != null)
            {
                if (bitType == bitEnhancedPopup || currentLayerNum < 0)
                {
                    // A popup, and a custom keyboard with no layer chosen, keeps a single
                    // parameters record, so the first record is used and currentLayerNum is ignored.
                    layerParameters = (LayerParameters.RecordCount == 0) ?
                        null : LayerParameters.GetRecord(0);
                }
                else
                {
                    // The scan stops at the first match, so a duplicate layer_num later in the
                    // table is never used.
                    foreach (DbDataRecord layerParametersRecord in LayerParameters)
                    {
                        if (Convert.ToInt32(layerParametersRecord["layer_num"]) == currentLayerNum)
                        {
                            layerParameters = layerParametersRecord;
                            break;
                        }
                    }
                }
            }

            // Everything that follows needs a parameters record; without one, only a plain
            // transparent background is generated, and only when ownerForm is given.
            if (layerParameters != null)
            {
                // Creates the selling list.
                if (layerParameters["selling_list_x"] != DBNull.Value)
                {
                    // A non-null selling_list_x turns the selling list on for this layer; y, width
                    // and height are then read with SafeConvert.
                    var sellingList = new PosListBox
                    {
                        Parent = buttonsPanel,
                        Location = new Point(SafeConvert.ToInt32(layerParameters["selling_list_x"]),
                                             SafeConvert.ToInt32(layerParameters["selling_list_y"])),
                        Size = new Size(SafeConvert.ToInt32(layerParameters["selling_list_width"]),
                                        SafeConvert.ToInt32(layerParameters["selling_list_height"]))
                    };

                    // When selling_list_scrollsize is null the list keeps its own default scroll
                    // button width.
                    if (layerParameters["selling_list_scrollsize"] != DBNull.Value)
                    {
                        sellingList.ScrollButtonsPercentWidth
                            = SafeConvert.ToInt32(layerParameters["selling_list_scrollsize"]);
                    }

                    sellingList.AutoScaleFonts = Convert.ToBoolean(layerParameters["selling_list_scalefont"]);

                    // Both the default and the current back colour are set to the same value, so
                    // the list starts in its default colour; with no stored colour both become
                    // white.
                    if (layerParameters["selling_list_backcolor"] != DBNull.Value)
                    {
                        sellingList.DefaultListBackColor =
                            ColorsHelper.GetColor(layerParameters["selling_list_backcolor"]);
                        sellingList.BackColor = sellingList.DefaultListBackColor;
                    }
                    else
                    {
                        sellingList.DefaultListBackColor = Color.White;
                        sellingList.BackColor = Color.White;
                    }

                    // A null alternate colour becomes Transparent, which is the value used when
                    // the record gives no alternate row colour.
                    if (layerParameters["selling_list_altcolor"] != DBNull.Value)
                    {
                        sellingList.DefaultListAlternateBackColor
                            = ColorsHelper.GetColor(layerParameters["selling_list_altcolor"]);
                    }
                    else
                    {
                        sellingList.DefaultListAlternateBackColor = Color.Transparent;
                    }

                    // Skin colours apply to the list only when the record has listbox_apply_skin
                    // set to true, skins are loaded, a current skin id exists and its skin record
                    // is found.
                    var listSkinApplied = false;
                    if (layerParameters.FieldPresent("listbox_apply_skin")
                        && SafeConvert.ToBoolean(layerParameters["listbox_apply_skin"]) &&
                        _skins != null &&
                        CurrentSkinID.HasValue)
                    {
                        var skin = GetCurrentSkinRecord();
                        if (skin != null)
                        {
                            // The skin provides the list back colour, the alternate colour and its
                            // key background colour, in that argument order.
                            sellingList.AssignSkinData(
                                skin["selling_list_backcolor"],
                                skin["selling_list_altcolor"],
                                skin["key_bg_color"]);
                            sellingList.DisplaySkinCheckbox = true;
                            listSkinApplied = true;
                        }
                    }

                    // In every case where the skin was not applied, the list ends with its skin
                    // data cleared and the skin checkbox hidden.
                    if (listSkinApplied == false)
                    {
                        sellingList.ClearSkinData();
                        sellingList.DisplaySkinCheckbox = false;
                    }

                    // BringToFront puts the list at the top of the z-order, above the keys and
                    // panels added earlier.
                    buttonsPanel.Controls.Add(sellingList);

                    sellingList.BringToFront();
                }

                // Creates the 2 line display.
                var hasDisplay = bitType == bitEnhancedTouch || bitType == bitEnhancedPopup;
                // Enhanced touch and popup keyboards always allow the display; any other type gets
                // it only when ownerForm is given and its biAddDisplay item is enabled. With
                // ownerForm null on another type, no display is drawn even when op_display_x is
                // set.
                if (ownerForm != null && ownerForm.biAddDisplay.Enabled)
                {
                    hasDisplay = true;
                }

                // A null op_display_x means the layer has no display, even when the keyboard type
                // allows one.
                if (hasDisplay && layerParameters["op_display_x"] != DBNull.Value)
                {
                    Pos2LineDisplay pos2LineDisplay = new Pos2LineDisplay
                    {
                        Parent = buttonsPanel,
                        Location = new Point(SafeConvert.ToInt32(layerParameters["op_display_x"]),
                                             SafeConvert.ToInt32(layerParameters["op_display_y"])),
                        Size = new Size(SafeConvert.ToInt32(layerParameters["op_display_width"]),
                                        SafeConvert.ToInt32(layerParameters["op_display_height"]))
                    };

                    // Colours that are null in the record leave the display's default fore and
                    // back colours untouched.
                    if (layerParameters["op_display_fgcolor"] != DBNull.Value)
                    {
                        pos2LineDisplay.ForeColor =
                            ColorsHelper.GetColor(layerParameters["op_display_fgcolor"]);
                    }

                    if (layerParameters["op_display_bgcolor"] != DBNull.Value)
                    {
                        pos2LineDisplay.BackColor =
                            ColorsHelper.GetColor(layerParameters["op_display_bgcolor"]);
                    }

                    // Same rule as for the selling list: the skin applies only with
                    // display_apply_skin true, skins loaded, a current skin id and a found skin
                    // record.
                    var displaySkinApplied = false;
                    if (layerParameters.FieldPresent("display_apply_skin")
                        && SafeConvert.ToBoolean(layerParameters["display_apply_skin"]) &&
                        _skins != null &&
                        CurrentSkinID.HasValue)
                    {
                        var skin = GetCurrentSkinRecord();
                        if (skin != null)
                        {
                            // The skin's background colour is passed first and its foreground
                            // colour second.
                            pos2LineDisplay.AssignSkinData(
                                skin["op_display_bgcolor"],
                                skin["op_display_fgcolor"]);
                            pos2LineDisplay.DisplaySkinCheckbox = true;
                            displaySkinApplied = true;
                        }
                    }

                    // Without an applied skin the display's skin data is cleared and its skin
                    // checkbox hidden.
                    if (displaySkinApplied == false)
                    {
                        pos2LineDisplay.ClearSkinData();
                        pos2LineDisplay.DisplaySkinCheckbox = false;
                    }

                    buttonsPanel.Controls.Add(pos2LineDisplay);
                    // The display is raised above the controls added before it.
                    pos2LineDisplay.BringToFront();
                }

                // Print buttons
                var hasPrintButtons = bitType == bitEnhancedTouch;
                // Unlike the display, popups get no print buttons by default; only enhanced touch
                // has them unless ownerForm enables biAddPrintButtons.
                if (ownerForm != null && ownerForm.biAddPrintButtons.Enabled)
                {
                    hasPrintButtons = true;
                }

                // The print buttons are built only when the layer has a print_buttons_x value.
                if (hasPrintButtons &&
                    layerParameters["print_buttons_x"] != DBNull.Value)
                {
                    var printButtons = new PrintButtonsContainer
                    {
                        Parent = buttonsPanel,
                        Location = new Point(
                            SafeConvert.ToInt32(layerParameters["print_buttons_x"]),
                            SafeConvert.ToInt32(layerParameters["print_buttons_y"])),
                        Size = new Size(
                            SafeConvert.ToInt32(layerParameters["print_buttons_width"]),
                            SafeConvert.ToInt32(layerParameters["print_buttons_height"]))
                    };

                    // Null print button colours keep the container's default button colours.
                    if (layerParameters["printbtn_fg_color"] != DBNull.Value)
                    {
                        printButtons.ButtonsForeColor = ColorsHelper.GetColor(
                            layerParameters["printbtn_fg_color"]);
                    }

                    if (layerParameters["printbtn_bg_color"] != DBNull.Value)
                    {
                        printButtons.ButtonsBackColor = ColorsHelper.GetColor(
                            layerParameters["printbtn_bg_color"]);
                    }

                    buttonsPanel.Controls.Add(printButtons);

                    // Raised to the top of the z-order, like the list and the display.
                    printButtons.BringToFront();
                }

                // Generates the background.
                Bitmap backImage = null;
                // The background defaults to no image, position 0 and both colours Transparent;
                // each value is replaced only when the record or the skin provides it.
                int backImagePosition = 0;
                Color backColor1 = Color.Transparent;
                Color backColor2 = Color.Transparent;

                // An image is looked up only when both bitmap_id and bitmap_position are set; the
                // id goes into the query text after conversion to Int64.
                if (layerParameters["bitmap_id"] != DBNull.Value && layerParameters["bitmap_position"] != DBNull.Value)
                {
                    DbDataRecord bmpRecord = Globals.SelectRecord("SELECT * FROM bitmaps WHERE id=" +
                                                                  Convert.ToInt64(layerParameters["bitmap_id"]));
                    // A missing bitmaps row or a null BITMAP_FILE leaves the background without an
                    // image and with position 0, even though bitmap_position was set.
                    if (bmpRecord != null && bmpRecord["BITMAP_FILE"] != DBNull.Value)
                    {
                        // The stored bytes are decoded through a MemoryStream that is not disposed
                        // here; a GDI+ Bitmap built from a stream needs that stream kept open
                        // while the bitmap is in use.
                        backImage = new Bitmap(new MemoryStream((byte[])bmpRecord["BITMAP_FILE"]));
                        if (Convert.ToBoolean(bmpRecord["TRANSPARENT"]))
                        {
                            backImage.MakeTransparent();
                        }

                        // The position is recorded only when an image was actually loaded.
                        backImagePosition = Convert.ToInt32(layerParameters["bitmap_position"]);
                    }
                }

                // Record colours are read first, so a skin applied below can replace them one by
                // one.
                if (layerParameters["background_color_1"] != DBNull.Value)
                {
                    backColor1 = ColorsHelper.GetColor(layerParameters["background_color_1"]);
                }

                if (layerParameters["background_color_2"] != DBNull.Value)
                {
                    backColor2 = ColorsHelper.GetColor(layerParameters["background_color_2"]);
                }

                // The skin replaces only the colours it has. If the skin has background_color_1
                // but a null background_color_2, colour 1 comes from the skin and colour 2 stays
                // as the record gave it, or Transparent.
                if (layerParameters.FieldPresent("apply_skin")
                    && SafeConvert.ToBoolean(layerParameters["apply_skin"])
                    && _skins != null
                    && CurrentSkinID.HasValue)
                {
                    var skin = GetCurrentSkinRecord();
                    if (skin != null)
                    {
                        if (skin["background_color_1"] != DBNull.Value)
                        {
                            backColor1 = ColorsHelper.GetColor(skin["background_color_1"]);
                        }

                        if (skin["background_color_2"] != DBNull.Value)
                        {
                            backColor2 = ColorsHelper.GetColor(skin["background_color_2"]);
                        }
                    }
                }


                // Without ownerForm no background is generated, and the panel keeps whatever
                // BackgroundImage it already had.
                if (ownerForm != null)
                {
                    buttonsPanel.BackgroundImage = ownerForm.GenerateBackgroundImage(backImage, backImagePosition,
                        buttonsPanel.Size, backColor1, backColor2);
                }
            }
            else if (ownerForm != null)
            {
                // No parameters record but a form present: the background is regenerated with no
                // image and both colours transparent, replacing any previous one.
                buttonsPanel.BackgroundImage = ownerForm.GenerateBackgroundImage(null, 0, buttonsPanel.Size,
                    Color.Transparent, Color.Transparent);
            }

            // The chosen record, or null, is handed back so the caller can use the same layer
            // settings.
            return layerParameters;
        }

        /// <summary>
        /// For each hidden button, finds the key records with the same key_num and resets them.
        /// When bit 0 of bitType is clear, every matching record is reset whatever its layer; when
        /// it is set, only those on CurrentLayer. The foreach casts every control of the grid to
        /// PosButton2, and Keys is read without a null check.
        /// </summary>
        public void CleanInvisibleButtons(ButtonGrid grid)
        {
            foreach (PosButton2 button in grid.Controls)
            {
                if (!button.Visible)
                {
                    // The scan does not stop at the first match, so every record that has this
                    // key_num and passes the layer test is reset.
                    for (int i = 0; i < Keys.RecordCount; i++)
                    {
                        DbDataRecord keyRecord = Keys.GetRecord(i);
                        if (Convert.ToInt32(keyRecord["key_num"]) == button.GetKeyNum())
                        {
                            if ((bitType & 1) <= 0 ||
                                Convert.ToInt32(keyRecord["layer_num"]) == CurrentLayer)
                            {
                                CleanKeyParameters(keyRecord);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets a key record to an empty key: no function, no data ids, empty text and no access
        /// level. At most one graphical branch runs; SetGraphicalAttributes wins when both flags
        /// are true. Child translation and scheduling rows are deleted at the end.
        /// </summary>
        public void CleanKeyParameters(DbDataRecord keyRecord)
        {
            keyRecord["function_num"] = 0;
            keyRecord["data_id"] = DBNull.Value;
            keyRecord["secondary_data_id"] = DBNull.Value;
            keyRecord["key_text"] = "";
            keyRecord["text_lookup"] = "";
            // The Temporary flag of the text_lookup field is set again on every reset, right after
            // its value is emptied.
            keyRecord.GetField("text_lookup").Temporary = true;
            keyRecord["access_level"] = DBNull.Value;

            // This branch resets colours, font, expansion and bitmap but leaves the key's position
            // and size alone.
            if (SetGraphicalAttributes)
            {
                keyRecord["fg_color"] = 0;
                keyRecord["bg_color"] = 0xE0E0E0;
                keyRecord["font_name"] = "Arial";
                keyRecord["font_size"] = 10;
                keyRecord["font_attributes"] = 0;
                keyRecord["expanded_y"] = 0;
                keyRecord["expanded_x"] = 0;
                keyRecord["bitmap_id"] = DBNull.Value;
                keyRecord["bitmap_position"] = 0;
            }
            else if (SetEnhancedGraphicalAttributes)
            {
                keyRecord["fg_color"] = 0;
                keyRecord["bg_color"] = 0xE0E0E0;
                keyRecord["font_name"] = "Arial";
                keyRecord["font_size"] = 10;
                keyRecord["font_attributes"] = 0;
                keyRecord["location_x"] = 0;
                keyRecord["location_y"] = 0;
                keyRecord["width"] = 100;
                keyRecord["height"] = 50;
                keyRecord["fill_mode"] = 0;
                keyRecord["corner_topleft"] = true;
                keyRecord["corner_topright"] = true;
                keyRecord["corner_bottomleft"] = true;
                keyRecord["corner_bottomright"] = true;
                keyRecord["corner_radius"] = 20;
                keyRecord["draw_shadow"] = false;
                keyRecord["draw_borders"] = true;
                keyRecord["left_border"] = 0;
                keyRecord["top_border"] = 0;
                keyRecord["right_border"] = 0;
                keyRecord["bottom_border"] = 0;
                keyRecord["border_width"] = 0;
                keyRecord["bitmap_id"] = DBNull.Value;
                keyRecord["bitmap_position"] = 0;
                keyRecord["bitmap_transparency"] = DBNull.Value;
                keyRecord["border_color"] = 0;
                keyRecord["text_area"] = (float)25;
                keyRecord["bitmap_sizemode"] = 0;

                // When skins are in use, apply_skin is set to whether a current skin id exists, so
                // a reset key follows the active skin if there is one.
                if (SkinsInUse == true)
                {
                    keyRecord["apply_skin"] = this.CurrentSkinID.HasValue;
                }
            }

            // GetTable is called by name only when the record has child tables; rows are deleted
            // from the last index down so the indexes still to be visited stay valid.
            if (keyRecord.TablesCount > 0)
            {
                DbDataTable recordTranslations = keyRecord.GetTable(TranslationsTableName);
                if (recordTranslations != null)
                {
                    for (int i = recordTranslations.RecordCount - 1; i >= 0; i--)
                    {
                        recordTranslations.DeleteRecord(recordTranslations.GetRecord(i).ID);
                    }
                }

                // Scheduling rows are removed only when a scheduling table name is configured;
                // translations have no such name check here.
                if (!string.IsNullOrEmpty(SchedulingTableName))
                {
                    DbDataTable recordScheduling = keyRecord.GetTable(SchedulingTableName);
                    if (recordScheduling != null)
                    {
                        for (int i = recordScheduling.RecordCount - 1; i >= 0; i--)
                        {
                            recordScheduling.DeleteRecord(recordScheduling.GetRecord(i).ID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets every content, title, colour, font, text, bitmap and geometry field of an info
        /// panel record, giving the same 100 by 50 size at 0,0 as an enhanced key; its child tables
        /// are not touched.
        /// </summary>
        private void CleanPanelParameters(DbDataRecord panelRecord)
        {
            panelRecord["function_num"] = 0;
            panelRecord["data_id"] = DBNull.Value;
            panelRecord["border_style"] = 1;
            // The title position is stored as the integer value of the enum member.
            panelRecord["title_position"] = Convert.ToInt32(InfoPanelTitlePositions.tpTopLeft);
            panelRecord["title_text"] = DBNull.Value;
            panelRecord["title_bg_color"] = 0xE0E0E0;
            panelRecord["title_fg_color"] = 0;
            panelRecord["title_font_name"] = "Arial";
            panelRecord["title_font_size"] = 10;
            panelRecord["title_font_attributes"] = 0;
            panelRecord["fg_color"] = 0;
            panelRecord["bg_color"] = 0xE0E0E0;
            panelRecord["border_color"] = 0xE0E0E0;
            panelRecord["font_name"] = "Arial";
            panelRecord["font_size"] = 10;
            panelRecord["font_attributes"] = 0;
            panelRecord["text"] = "";
            panelRecord["location_x"] = 0;
            panelRecord["location_y"] = 0;
            panelRecord["width"] = 100;
            panelRecord["height"] = 50;
            panelRecord["bitmap_id"] = DBNull.Value;
            panelRecord["bitmap_position"] = 0;
            panelRecord["text_lookup"] = "";
            // text_lookup is emptied and flagged Temporary, as in the key reset.
            panelRecord.GetField("text_lookup").Temporary = true;

            if (SkinsInUse == true)
            {
                // As for keys, apply_skin follows whether a current skin id exists, and only when
                // skins are in use.
                panelRecord["apply_skin"] = this.CurrentSkinID.HasValue;
            }
        }

        /// <summary>
        /// Resets a graphic record's type, colours, sizes and geometry. Colours are stored as
        /// ToArgb masked with 0x00FFFFFF, so only the red, green and blue bytes are kept and alpha
        /// is dropped.
        /// </summary>
        private void CleanGraphicParameters(DbDataRecord graphicRecord)
        {
            graphicRecord["graphic_type"] = 0;
            graphicRecord["border_color"] = (Color.Red.ToArgb() & 0x00FFFFFF);
            graphicRecord["fill_color"] = (Color.Yellow.ToArgb() & 0x00FFFFFF);
            graphicRecord["radius"] = 10;
            graphicRecord["arrow_shape"] = bitEnhancedTouch;
            graphicRecord["line_direction"] = 0;
            graphicRecord["border_width"] = 1;
            graphicRecord["location_x"] = 0;
            graphicRecord["location_y"] = 0;
            graphicRecord["width"] = 100;
            graphicRecord["height"] = 50;
        }

        /// <summary>
        /// An ABC area reset sets abc_area_id to 0 and gives it the default position and size.
        /// </summary>
        private void CleanAbcAreaParameters(DbDataRecord abcAreaRecord)
        {
            abcAreaRecord["abc_area_id"] = 0;
            abcAreaRecord["location_x"] = 0;
            abcAreaRecord["location_y"] = 0;
            abcAreaRecord["width"] = 100;
            abcAreaRecord["height"] = 50;
        }

        /// <summary>
        /// Resets a device area to default geometry, font and state colours, each state colour with
        /// opacity 35 and stored without alpha. Unlike the key reset, every child table is emptied
        /// with Clear instead of deleting rows one by one.
        /// </summary>
        private void CleanDeviceAreaParameters(DbDataRecord deviceAreaRecord)
        {
            deviceAreaRecord["location_x"] = 0;
            deviceAreaRecord["location_y"] = 0;
            deviceAreaRecord["width"] = 100;
            deviceAreaRecord["height"] = 50;
            deviceAreaRecord["font_name"] = "Arial";
            deviceAreaRecord["font_size"] = 10;
            deviceAreaRecord["font_attributes"] = 0;
            deviceAreaRecord["bg_color"] = DBNull.Value;
            deviceAreaRecord["fg_color"] = (Color.Black.ToArgb() & 0x00FFFFFF);
            deviceAreaRecord["image_size"] = 24;
            deviceAreaRecord["ok_color"] = null;
            deviceAreaRecord["ok_color_opacity"] = 35;
            deviceAreaRecord["warning_color"] = (Color.Orange.ToArgb() & 0x00FFFFFF);
            deviceAreaRecord["warning_color_opacity"] = 35;
            deviceAreaRecord["error_color"] = (Color.OrangeRed.ToArgb() & 0x00FFFFFF);
            deviceAreaRecord["error_color_opacity"] = 35;
            deviceAreaRecord["disabled_color"] = (Color.LightGray.ToArgb() & 0x00FFFFFF);
            deviceAreaRecord["disabled_color_opacity"] = 35;

            // Tables are visited by index, so every child table of the record is emptied, whatever
            // its name.
            for (var i = 0; i < deviceAreaRecord.TablesCount; i++)
            {
                deviceAreaRecord.GetTable(i).Clear();
            }
        }

        /// <summary>
        /// Copies a key's function, data ids, text, lookup text and access level, plus the basic
        /// graphical fields when SetGraphicalAttributes is true; the enhanced graphical fields are
        /// never copied. The child table sync runs only when a translations table name is set, and
        /// scheduling is nested inside it.
        /// </summary>
        private void CopyRecordData(DbDataRecord recordFrom, DbDataRecord recordTo)
        {
            recordTo["function_num"] = recordFrom["function_num"];
            recordTo["data_id"] = recordFrom["data_id"];
            recordTo["secondary_data_id"] = recordFrom["secondary_data_id"];
            recordTo["key_text"] = recordFrom["key_text"];
            recordTo["text_lookup"] = recordFrom["text_lookup"];
            recordTo["access_level"] = recordFrom["access_level"];

            if (SetGraphicalAttributes)
            {
                recordTo["fg_color"] = recordFrom["fg_color"];
                recordTo["bg_color"] = recordFrom["bg_color"];
                recordTo["border_color"] = recordFrom["border_color"];
                recordTo["font_name"] = recordFrom["font_name"];
                recordTo["font_size"] = recordFrom["font_size"];
                recordTo["font_attributes"] = recordFrom["font_attributes"];
                recordTo["expanded_x"] = recordFrom["expanded_x"];
                recordTo["expanded_y"] = recordFrom["expanded_y"];
                recordTo["bitmap_id"] = recordFrom["bitmap_id"];
                recordTo["bitmap_position"] = recordFrom["bitmap_position"];
            }

            // Translations are synced by language_id. If the source holds languages 1 and 2 and
            // the target holds 2 and 3, target row 3 is deleted, row 2 gets the source key_text
            // and a new row for language 1 is added with id 0.
            if (!string.IsNullOrEmpty(TranslationsTableName))
            {
                DbDataTable tableTranslationsFrom = null;
                if (recordFrom.TablesCount > 0)
                {
                    tableTranslationsFrom = recordFrom.GetTable(TranslationsTableName);
                }

                // A missing source table is treated as an empty one, so the sync then deletes
                // every target translation.
                if (tableTranslationsFrom == null)
                {
                    tableTranslationsFrom = new DbDataTable(TranslationsTableName);
                }

                DbDataTable tableTranslationsTo = null;
                if (recordTo.TablesCount > 0)
                {
                    tableTranslationsTo = recordTo.GetTable(TranslationsTableName);
                }

                // A target without the table gets a new one tied to the parent through key_id and
                // attached to recordTo before rows are added to it.
                if (tableTranslationsTo == null)
                {
                    tableTranslationsTo = new DbDataTable(TranslationsTableName);
                    tableTranslationsTo.ForeignKeyField = "key_id";

                    recordTo.AddTable(tableTranslationsTo);
                }

                // Deletion runs from the last index down, so removing a row never shifts one not
                // yet checked.
                for (int i = tableTranslationsTo.RecordCount - 1; i >= 0; i--)
                {
                    DbDataRecord recordTranslationTo = tableTranslationsTo.GetRecord(i);

                    if (tableTranslationsFrom.GetRecordByFieldValue("language_id", recordTranslationTo["language_id"]) ==
                        null)
                    {
                        tableTranslationsTo.DeleteRecord(recordTranslationTo.ID);
                    }
                }

                for (int i = 0; i < tableTranslationsFrom.RecordCount; i++)
                {
                    DbDataRecord recordTranslationFrom = tableTranslationsFrom.GetRecord(i);
                    DbDataRecord recordTranslationTo =
                        tableTranslationsTo.GetRecordByFieldValue("language_id", recordTranslationFrom["language_id"]);

                    if (recordTranslationTo == null)
                    {
                        // New translation rows take the source language_id and id 0; only key_text
                        // is copied into them below.
                        recordTranslationTo = new DbDataRecord(TranslationsTableName);
                        recordTranslationTo["language_id"] = recordTranslationFrom["language_id"];
                        recordTranslationTo["id"] = 0;
                        tableTranslationsTo.AddRecord(recordTranslationTo);
                    }

                    recordTranslationTo["key_text"] = recordTranslationFrom["key_text"];
                }

                // The translation variables are reused for the scheduling tables, which are
                // matched by from_date instead of language_id.
                if (!string.IsNullOrEmpty(SchedulingTableName))
                {
                    tableTranslationsFrom = null;
                    if (recordFrom.TablesCount > 0)
                    {
                        tableTranslationsFrom = recordFrom.GetTable(SchedulingTableName);
                    }

                    if (tableTranslationsFrom == null)
                    {
                        tableTranslationsFrom = new DbDataTable(SchedulingTableName);
                    }

                    tableTranslationsTo = null;
                    if (recordTo.TablesCount > 0)
                    {
                        tableTranslationsTo = recordTo.GetTable(SchedulingTableName);
                    }

                    if (tableTranslationsTo == null)
                    {
                        tableTranslationsTo = new DbDataTable(SchedulingTableName);
                        tableTranslationsTo.ForeignKeyField = "key_id";

                        recordTo.AddTable(tableTranslationsTo);
                    }

                    for (int i = tableTranslationsTo.RecordCount - 1; i >= 0; i--)
                    {
                        DbDataRecord recordSchedulingTo = tableTranslationsTo.GetRecord(i);

                        // A target scheduling row survives only when the source has a row with the
                        // same from_date; from_date serves as the matching key of scheduling rows.
                        if (tableTranslationsFrom.GetRecordByFieldValue("from_date", recordSchedulingTo["from_date"]) ==
                            null)
                        {
                            tableTranslationsTo.DeleteRecord(recordSchedulingTo.ID);
                        }
                    }

                    for (int i = 0; i < tableTranslationsFrom.RecordCount; i++)
                    {
                        DbDataRecord recordSchedulingFrom = tableTranslationsFrom.GetRecord(i);
                        DbDataRecord recordSchedulingTo =
                            tableTranslationsTo.GetRecordByFieldValue("from_date", recordSchedulingFrom["from_date"]);

                        // A from_date missing from the target gets a new row with id 0, and then
                        // new and existing rows receive the same four copied fields.
                        if (recordSchedulingTo == null)
                        {
                            recordSchedulingTo = new DbDataRecord(SchedulingTableName);
                            recordSchedulingTo["from_date"] = recordSchedulingFrom["from_date"];
                            recordSchedulingTo["id"] = 0;
                            tableTranslationsTo.AddRecord(recordSchedulingTo);
                        }

                        recordSchedulingTo["function_num"] = recordSchedulingFrom["function_num"];
                        recordSchedulingTo["data_id"] = recordSchedulingFrom["data_id"];
                        recordSchedulingTo["secondary_data_id"] = recordSchedulingFrom["secondary_data_id"];
                        recordSchedulingTo["key_text"] = recordSchedulingFrom["key_text"];

                        // Each scheduling row can carry its own translations, synced by
                        // language_id in the same delete, then update or add order.
                        if (!string.IsNullOrEmpty(SchedulingTranslationsTableName))
                        {
                            // Installs or updates scheduling translation records.
                            DbDataTable tableSchedulingTranslationsFrom = null;
                            if (recordSchedulingFrom.TablesCount > 0)
                            {
                                tableSchedulingTranslationsFrom = recordSchedulingFrom.GetTable(SchedulingTranslationsTableName);
                            }

                            if (tableSchedulingTranslationsFrom == null)
                            {
                                tableSchedulingTranslationsFrom = new DbDataTable(SchedulingTranslationsTableName);
                            }

                            DbDataTable tableSchedulingTranslationsTo = null;
                            if (recordSchedulingTo.TablesCount > 0)
                            {
                                tableSchedulingTranslationsTo = recordSchedulingTo.GetTable(SchedulingTranslationsTableName);
                            }

                            // A new scheduling translation table is tied to its scheduling row
                            // through scheduling_id rather than key_id.
                            if (tableSchedulingTranslationsTo == null)
                            {
                                tableSchedulingTranslationsTo = new DbDataTable(SchedulingTranslationsTableName);
                                tableSchedulingTranslationsTo.ForeignKeyField = "scheduling_id";

                                recordSchedulingTo.AddTable(tableSchedulingTranslationsTo);
                            }

                            for (int j = tableSchedulingTranslationsTo.RecordCount - 1; j >= 0; j--)
                            {
                                DbDataRecord recordSchedulingTranslationTo = tableSchedulingTranslationsTo.GetRecord(j);

                                if (tableSchedulingTranslationsFrom.GetRecordByFieldValue("language_id", recordSchedulingTranslationTo["language_id"]) ==
                                    null)
                                {
                                    tableSchedulingTranslationsTo.DeleteRecord(recordSchedulingTranslationTo.ID);
                                }
                            }

                            for (int j = 0; j < tableSchedulingTranslationsFrom.RecordCount; j++)
                            {
                                DbDataRecord recordSchedulingTranslationFrom = tableSchedulingTranslationsFrom.GetRecord(j);
                                DbDataRecord recordSchedulingTranslationTo =
                                    tableSchedulingTranslationsTo.GetRecordByFieldValue("language_id", recordSchedulingTranslationFrom["language_id"]);

                                if (recordSchedulingTranslationTo == null)
                                {
                                    recordSchedulingTranslationTo = new DbDataRecord(SchedulingTranslationsTableName);
                                    recordSchedulingTranslationTo["language_id"] = recordSchedulingTranslationFrom["language_id"];
                                    recordSchedulingTranslationTo["id"] = 0;
                                    tableSchedulingTranslationsTo.AddRecord(recordSchedulingTranslationTo);
                                }

                                // Only key_text is copied into scheduling translations; their
                                // other fields keep the values they already had, or none for new
                                // rows.
                                recordSchedulingTranslationTo["key_text"] = recordSchedulingTranslationFrom["key_text"];
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
