/*
 * Fills an empty keyboard layer with a default layout of keys, info panels, a selling list and an
 * operator display. The caller passes a layer record to AutofillClassic or AutofillTopSelling.
 * Each method checks that the configurator's key record set exists, then calls IsLayerEmpty, and
 * only then writes geometry into the layer record. Keys are added by calling the configurator's
 * GetKeyRecord(0) and info panels by calling GetInfoPanelRecord(0), and each returned record gets
 * its position and size. The coordinates follow from KeyboardType, AspectRatio and CurrentLayer:
 * the touch and popup-layer types share one set, and the two pocket PC types share another.
 */
using System;
using QUAVORIX.Admin.Server;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using System.Drawing;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Holds no state of its own beyond the configurator, so the layout depends on the configurator's
  /// keyboard type, aspect ratio, current layer, skin and record sets at the moment an autofill
  /// method is called.
  /// </summary>
  internal class KeyboardConfigAutofiller
  {

    /// <summary>
    /// The configurator passed to the constructor; every read of type, ratio, layer and skin and
    /// every new key or panel record goes through it.
    /// </summary>
    KeyboardConfig c;

    public KeyboardConfigAutofiller(KeyboardConfig configurator)
    {
      c = configurator;
    }


    /// <summary>
    /// Returns true only when neither the layer record nor the configurator's key and panel sets
    /// hold anything the autofill would overwrite. For keyboard types outside the four handled here
    /// it returns false, so both autofill methods report NotEmpty and change nothing.
    /// </summary>
    bool IsLayerEmpty(DbDataRecord layerRec)
    {
      // check keys and info panels of this and all lower layers
      if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer) ||
          (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPCPopup))
      {
        // in case of popup keyboards we can just check the reocord set
        if (c.Keys.RecordCount > 0)
          return false;
        // For popup types any key or info panel record counts as content, whatever its layer_num.
        if (c.InfoPanels.RecordCount > 0)
          return false;
      }
      else if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
                (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPC))
      {
        // For touch and pocket PC types only records whose layer_num equals CurrentLayer count, so
        // keys on other layers do not block the autofill.
        foreach (DbDataRecord rec in c.Keys)
          if (Convert.ToInt32(rec["layer_num"]) == c.CurrentLayer)
            return false;
        // Same layer filter as for keys, applied to the info panels.
        foreach (DbDataRecord rec in c.InfoPanels)
          if (Convert.ToInt32(rec["layer_num"]) == c.CurrentLayer)
            return false;
        // the "Enter" key also can be a print button
        if (layerRec["print_buttons_x"] != DBNull.Value)
          return false;
      }
      else
        return false;
      // check display
      if (layerRec["op_display_x"] != DBNull.Value)
        return false;
      // check selling_list
      if (layerRec["selling_list_x"] != DBNull.Value)
        return false;
      // the layer is empty
      return true;
    }


    /// <summary>
    /// GenericError is returned when the configurator has no key set, NotEmpty when IsLayerEmpty
    /// refuses the layer, and OK after a full fill.
    /// </summary>
    internal enum AutofillResult { GenericError, NotEmpty, OK };


    /// <summary>
    /// Lays out a numeric-pad style layer: a key grid on the left, with the selling list, the
    /// operator display and a 4 x 4 function block on the right (touch/popup), or a stacked pocket
    /// layout (480 wide, 640 tall). Order matters: the null check comes before IsLayerEmpty because
    /// that method enumerates c.Keys, and the layer record is only written after the emptiness
    /// check, so a refused layer stays unchanged.
    /// </summary>
    internal AutofillResult AutofillClassic(DbDataRecord layerRec)
    {

      // A null key set cannot be enumerated or extended, so the fill stops before touching the
      // layer record.
      if (c.Keys == null)
        return AutofillResult.GenericError;

      // Any selected skin, whatever its ID, turns skinning on for the layer, its display and its
      // list box below.
      bool applySkin = c.CurrentSkinID.HasValue;

      if (IsLayerEmpty(layerRec) == false)
        return AutofillResult.NotEmpty;

      // adjust layer record
      if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
          (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
      {
        // In 4:3 the right column starts at x 560, directly after the 7 key columns of 80 pixels;
        // in the wider format it starts at 800, after 10 columns.
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          // selling list
          layerRec["selling_list_x"] = 560;
          layerRec["selling_list_y"] = 50;
          layerRec["selling_list_width"] = 240;
          layerRec["selling_list_height"] = 280;
          // info panel
          layerRec["op_display_x"] = 560;
          layerRec["op_display_y"] = 0;
          layerRec["op_display_width"] = 240;
          layerRec["op_display_height"] = 50;
        }
        else {
          // selling list
          layerRec["selling_list_x"] = 800;
          layerRec["selling_list_y"] = 50;
          layerRec["selling_list_width"] = 260;
          layerRec["selling_list_height"] = 280;
          // info panel
          layerRec["op_display_x"] = 800;
          layerRec["op_display_y"] = 0;
          layerRec["op_display_width"] = 260;
          layerRec["op_display_height"] = 50;
        }
      }
      else if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPC) ||
                (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPCPopup))
      {
        // Pocket 4:3 puts the display (160 wide) left of the selling list (x 160 to 480); the
        // other ratio stacks a full-width list (0 to 260) above the display.
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          // selling list
          layerRec["selling_list_x"] = 160;
          layerRec["selling_list_y"] = 0;
          layerRec["selling_list_width"] = 320;
          layerRec["selling_list_height"] = 288;
          // info panel
          layerRec["op_display_x"] = 0;
          layerRec["op_display_y"] = 0;
          layerRec["op_display_width"] = 160;
          layerRec["op_display_height"] = 50;
        }
        else {
          // selling list
          layerRec["selling_list_x"] = 0;
          layerRec["selling_list_y"] = 0;
          layerRec["selling_list_width"] = 480;
          layerRec["selling_list_height"] = 260;
          // info panel
          layerRec["op_display_x"] = 0;
          layerRec["op_display_y"] = 260;
          layerRec["op_display_width"] = 160;
          layerRec["op_display_height"] = 60;
        }
      }
      // apply/use skin
      layerRec["apply_skin"] = applySkin;
      // The layer record is written before any key or panel is added, so the flags are set even
      // though later steps only touch key and panel records.
      layerRec["display_apply_skin"] = applySkin;
      layerRec["listbox_apply_skin"] = applySkin;
      // print button only in case of "touch" or "pocket PC"
      if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
          (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPC))
      {
        // print button only in base layer
        if (c.CurrentLayer == 0) {
          // The print button row sits below the content: touch y 540 to 600 spanning the 560-pixel
          // key area, pocket y 580 to 640.
          if (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) {
            layerRec["print_buttons_x"] = 0;
            layerRec["print_buttons_y"] = 540;
            layerRec["print_buttons_width"] = 560;
            layerRec["print_buttons_height"] = 60;
          }
          else {
            layerRec["print_buttons_x"] = 0;
            layerRec["print_buttons_y"] = 580;
            layerRec["print_buttons_width"] = 335;
            layerRec["print_buttons_height"] = 60;
          }
        }
      }
      // add keys
      DbDataRecord keyRec;
      // Touch and popup-layer types get a uniform 80 x 70 grid plus a 60 x 60 function block;
      // pocket types get hand-placed keys instead.
      if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
          (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
      {
        // general variables
        int numKeys = 0;
        // numeric keys
        int numCols = 7;
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          // The touch base layer gets only 35 keys (5 rows of 7, ending at y 350) to leave room
          // for the large info panel and the print buttons below; other layers fill 8 rows (56
          // keys at 7 columns, or 80 keys at 10 columns), ending at y 560.
          numKeys = ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) && (c.CurrentLayer == 0)) ? 35 : 56;
        }
        else {
          numKeys = ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) && (c.CurrentLayer == 0)) ? 35 : 80;
          numCols = 10;
        }
        for (int keyIdx = 0; keyIdx < numKeys; keyIdx++) {
          // Truncating the decimal quotient gives the zero-based row, and the remainder is the
          // column; e.g. keyIdx 17 with 7 columns gives row 2, column 3, so x 240 and y 140.
          int divRow = (int)Math.Truncate(keyIdx / (decimal)numCols);
          int divCol = keyIdx - divRow * numCols;
          int keyX = 80 * divCol;
          int keyY = 70 * divRow;
          // One key record is requested per loop pass and only its geometry is set here.
          keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = keyX;
          keyRec["location_y"] = keyY;
          keyRec["width"] = 80;
          keyRec["height"] = 70;
        }
        // 4 x 4 function
        int rightX = 560;
        // Only 16:9 moves the block to x 800; any other ratio keeps 560.
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_16_9)
          rightX = 800;
        // 16 keys at 4 per row fill x rightX to rightX+240 and y 360 to 600; e.g. keyIdx 6 gives
        // row 1, column 2, so x rightX+120 and y 420.
        for (int keyIdx = 0; keyIdx < 16; keyIdx++) {
          int divRow = (int)Math.Truncate((decimal)keyIdx / 4);
          int divCol = keyIdx - divRow * 4;
          int keyX = rightX + 60 * divCol;
          int keyY = 360 + 60 * divRow;
          keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = keyX;
          keyRec["location_y"] = keyY;
          keyRec["width"] = 60;
          keyRec["height"] = 60;
        }
      }
      else if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPC) ||
               (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPCPopup))

      {
        // Enter
        keyRec = c.GetKeyRecord(0);
        // Enter and Clear stack in the left half (x 0 to 240) from y 320 to 480, below the pocket
        // selling list and display.
        keyRec["location_x"] = 0;
        keyRec["location_y"] = 320;
        keyRec["width"] = 240;
        keyRec["height"] = 80;
        // Clear
        keyRec = c.GetKeyRecord(0);
        keyRec["location_x"] = 0;
        keyRec["location_y"] = 400;
        keyRec["width"] = 240;
        keyRec["height"] = 80;
        // function keys
        int rightX = 240;
        // Four 40-pixel function keys fill the right half from y 320 to 480, level with Enter and
        // Clear.
        for (int funcIdx = 0; funcIdx < 4; funcIdx++) {
          int keyY = 320 + funcIdx * 40;
          keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = rightX;
          keyRec["location_y"] = keyY;
          keyRec["width"] = 240;
          keyRec["height"] = 40;
        }
        // standard keys
        for (int keyIdx = 0; keyIdx < 12; keyIdx++) {
          // Y start at 480
          int divRow = (int)Math.Truncate((decimal)keyIdx / 3);
          // Three 120-pixel columns over four rows cover x 0 to 360 and y 480 to 640; e.g. keyIdx
          // 7 gives row 2, column 1, so x 120 and y 560.
          int divCol = keyIdx - divRow * 3;
          int keyX = 120 * divCol;
          int keyY = 480 + 40 * divRow;
          keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = keyX;
          keyRec["location_y"] = keyY;
          keyRec["width"] = 120;
          keyRec["height"] = 40;
        }
        // operation keys
        keyRec = c.GetKeyRecord(0);
        // Two tall keys (each 80 high) fill the remaining column x 360 to 480 beside the 4-row
        // grid.
        keyRec["location_x"] = 360;
        keyRec["location_y"] = 480;
        keyRec["width"] = 120;
        keyRec["height"] = 80;
        keyRec = c.GetKeyRecord(0);
        keyRec["location_x"] = 360;
        keyRec["location_y"] = 560;
        keyRec["width"] = 120;
        keyRec["height"] = 80;
      }
      // add info panels
      // ... try to reuse the existing info panel with function_num = 3
      keyRec = c.GetInfoPanelRecord(0);
      // The panel with function 3 gets a 30-pixel strip between the selling list (ending at y 330)
      // and the function block (starting at 360) on touch/popup, or a strip under the selling list
      // on pocket 4:3.
      keyRec["function_num"] = 3;
      keyRec["title_position"] = 0;
      // Masking with 0xffffff drops the alpha byte and keeps only RGB; white becomes 0xFFFFFF
      // (16777215) and black becomes 0.
      keyRec["bg_color"] = Color.White.ToArgb() & 0xffffff;
      keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
      // Branches on type only; the else branch covers both pocket types.
      if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
          (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
      {
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          keyRec["location_x"] = 560;
          keyRec["location_y"] = 330;
          keyRec["width"] = 240;
          keyRec["height"] = 30;
        }
        else {
          keyRec["location_x"] = 800;
          keyRec["location_y"] = 330;
          keyRec["width"] = 260;
          keyRec["height"] = 30;
        }
      }
      else
      {
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          keyRec["location_x"] = 160;
          keyRec["location_y"] = 288;
          keyRec["width"] = 320;
          keyRec["height"] = 32;
        }
        else {
          keyRec["location_x"] = 320;
          keyRec["location_y"] = 260;
          keyRec["width"] = 160;
          keyRec["height"] = 60;
        }
      }
      // ... try to reuse the existing info panel with function_num = 7
      if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) &&
          (c.CurrentLayer == 0))
      {
        // On the touch base layer one large panel (function 7) fills x 0 to 560, y 350 to 540, the
        // gap between the 5 key rows and the print buttons.
        keyRec = c.GetInfoPanelRecord(0);
        keyRec["function_num"] = 7;
        keyRec["title_position"] = 0;
        keyRec["bg_color"] = Color.LightBlue.ToArgb() & 0xffffff;
        keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
        keyRec["location_x"] = 0;
        keyRec["location_y"] = 350;
        keyRec["width"] = 560;
        keyRec["height"] = 190;
      }
      else {
        // Every other case adds three panels (functions 2, 9 and 12) side by side in the 40-pixel
        // strip under the key grid, or stacked left of the pocket selling list.
        keyRec = c.GetInfoPanelRecord(0);
        keyRec["function_num"] = 2;
        keyRec["title_position"] = 0;
        keyRec["bg_color"] = Color.LightGray.ToArgb() & 0xffffff;
        keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
        // 4:3 widths 190 + 185 + 185 add up to the 560-pixel key area; the 16:9 widths 270 + 270 +
        // 260 add up to 800.
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3)
        {
          if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
              (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
          {
            // Touch/popup 4:3 places the strip at y 560, directly below the 8th key row.
            keyRec["location_x"] = 0;
            keyRec["location_y"] = 560;
            keyRec["width"] = 190;
            keyRec["height"] = 40;
          }
          else
          {
            keyRec["location_x"] = 0;
            keyRec["location_y"] = 50;
            keyRec["width"] = 160;
            keyRec["height"] = 90;
          }
        }
        else if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
                 (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
        {
          keyRec["location_x"] = 0;
          keyRec["location_y"] = 560;
          keyRec["width"] = 270;
          keyRec["height"] = 40;
        }

        // Second panel of the strip, placed right after the first.
        keyRec = c.GetInfoPanelRecord(0);
        keyRec["function_num"] = 9;
        keyRec["title_position"] = 0;
        keyRec["bg_color"] = Color.LightGray.ToArgb() & 0xffffff;
        keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3)
        {
          if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
              (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
          {
            // Starts at x 190, where the function 2 panel ends.
            keyRec["location_x"] = 190;
            keyRec["location_y"] = 560;
            keyRec["width"] = 185;
            keyRec["height"] = 40;
          }
          else
          {
            keyRec["location_x"] = 0;
            keyRec["location_y"] = 140;
            keyRec["width"] = 160;
            keyRec["height"] = 90;
          }
        }
        else if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
                 (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
        {
          keyRec["location_x"] = 270;
          keyRec["location_y"] = 560;
          keyRec["width"] = 270;
          keyRec["height"] = 40;
        }

        // Third panel of the strip, closing it at the key area's right edge.
        keyRec = c.GetInfoPanelRecord(0);
        keyRec["function_num"] = 12;
        keyRec["title_position"] = 0;
        keyRec["bg_color"] = Color.LightGray.ToArgb() & 0xffffff;
        keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
              (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
          {
            // x 375 to 560 meets the start of the right column.
            keyRec["location_x"] = 375;
            keyRec["location_y"] = 560;
            keyRec["width"] = 185;
            keyRec["height"] = 40;
          }
          else
          {
            keyRec["location_x"] = 0;
            keyRec["location_y"] = 230;
            keyRec["width"] = 160;
            keyRec["height"] = 90;
          }
        }
        else if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
                 (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
        {
          // x 540 to 800 ends where the 10-column key grid ends.
          keyRec["location_x"] = 540;
          keyRec["location_y"] = 560;
          keyRec["width"] = 260;
          keyRec["height"] = 40;
        }

      }
      // done
      return AutofillResult.OK;
    }




    /// <summary>
    /// Lays out a layer around a wide selling list at the top, with 4 top list keys under it (plus
    /// a header key in 16:9), a 90 x 80 key grid and large operation keys. It shares the same
    /// guards and the same order as AutofillClassic, and it also sets the list's scroll size. There
    /// are no print buttons and no CurrentLayer-dependent key counts.
    /// </summary>
    internal AutofillResult AutofillTopSelling(DbDataRecord layerRec)
    {

      // Checked before IsLayerEmpty, which enumerates c.Keys.
      if (c.Keys == null)
        return AutofillResult.GenericError;

      bool applySkin = c.CurrentSkinID.HasValue;

      if (IsLayerEmpty(layerRec) == false)
        return AutofillResult.NotEmpty;

      // adjust layer record
      if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
          (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
      {
        // The list spans the left part of the screen from y 0 to 280, and the display column plus
        // three info panels below it fill the rest of that band.
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          // selling list
          layerRec["selling_list_x"] = 0;
          layerRec["selling_list_y"] = 0;
          layerRec["selling_list_width"] = 580;
          layerRec["selling_list_height"] = 280;
          // 7 for 4:3 and 5 for the wide format; the value is stored as given.
          layerRec["selling_list_scrollsize"] = 7;
          // info panel
          layerRec["op_display_x"] = 580;
          layerRec["op_display_y"] = 0;
          layerRec["op_display_width"] = 220;
          layerRec["op_display_height"] = 70;
        }
        else {
          // selling list
          layerRec["selling_list_x"] = 0;
          layerRec["selling_list_y"] = 0;
          layerRec["selling_list_width"] = 810;
          layerRec["selling_list_height"] = 280;
          layerRec["selling_list_scrollsize"] = 5;
          // info panel
          layerRec["op_display_x"] = 810;
          layerRec["op_display_y"] = 0;
          layerRec["op_display_width"] = 250;
          layerRec["op_display_height"] = 70;
        }
      }
      else if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPC) ||
                (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPCPopup))
      {
        // Only pocket 4:3 sets layer geometry here; with other ratios the layer record keeps its
        // previous list and display values.
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          // selling list
          layerRec["selling_list_x"] = 0;
          layerRec["selling_list_y"] = 0;
          layerRec["selling_list_width"] = 480;
          layerRec["selling_list_height"] = 260;
          layerRec["selling_list_scrollsize"] = 7;
          // info panel
          layerRec["op_display_x"] = 0;
          layerRec["op_display_y"] = 260;
          layerRec["op_display_width"] = 160;
          layerRec["op_display_height"] = 60;
        }
      }
      // apply/use skin
      layerRec["apply_skin"] = applySkin;
      layerRec["display_apply_skin"] = applySkin;
      layerRec["listbox_apply_skin"] = applySkin;
      // add keys
      if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
          (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
      {
        // General variables
        int numKeys, keysPerRow;

        // top list keys
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3)
        {
          // Four 200-pixel keys span the full 800-pixel width at y 280, right under the selling
          // list.
          for (int keyIdx = 0; keyIdx < 4; keyIdx++) {
            int keyX = 200 * keyIdx;
            int keyY = 280;
            DbDataRecord keyRec = c.GetKeyRecord(0);
            keyRec["location_x"] = keyX;
            keyRec["location_y"] = keyY;
            keyRec["width"] = 200;
            keyRec["height"] = 70;
          }
        }
        else
        {
          // Four 210-pixel keys cover x 0 to 840, and the header key below fills 840 to 1060, the
          // width of the list plus the display.
          for (int keyIdx = 0; keyIdx < 4; keyIdx++) {
            int keyX = 210 * keyIdx;
            int keyY = 280;
            DbDataRecord keyRec = c.GetKeyRecord(0);
            keyRec["location_x"] = keyX;
            keyRec["location_y"] = keyY;
            keyRec["width"] = 210;
            keyRec["height"] = 80;
          }
          // header key
          DbDataRecord headerKeyRec = c.GetKeyRecord(0);
          // Continues the top list row to the right edge at x 1060.
          headerKeyRec["location_x"] = 840;
          headerKeyRec["location_y"] = 280;
          headerKeyRec["width"] = 220;
          headerKeyRec["height"] = 80;
        }
        // normal keys
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          // 4:3 gives 3 rows of 7 (x 0 to 630) and 16:9 gives 3 rows of 8 (x 0 to 720), both from
          // y 360 to 600.
          numKeys = 21;
          keysPerRow = 7;
        }
        else { // 16 : 9
          numKeys = 24;
          keysPerRow = 8;
        }
        // Same row/column split as in the classic grid; e.g. keyIdx 9 with 8 per row gives row 1,
        // column 1, so x 90 and y 440.
        for (int keyIdx = 0; keyIdx < numKeys; keyIdx++) {
          int divRow = (int)Math.Truncate(keyIdx / (decimal)keysPerRow);
          int divCol = keyIdx - divRow * keysPerRow;
          int keyX = 90 * divCol;
          int keyY = 360 + 80 * divRow;
          DbDataRecord keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = keyX;
          keyRec["location_y"] = keyY;
          keyRec["width"] = 90;
          keyRec["height"] = 80;
        }
        // operation keys
        // variables
        int functionColX, OpColX, OpYStart, OpHeight;

        // The operation keys start at the x where the key grid ends (630 or 720), and each one
        // fills two key rows (120 high).
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3)
        {
          functionColX = 630;

          OpYStart = 360;
          OpHeight = 120;
          // Clear
          DbDataRecord keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = functionColX;
          keyRec["location_y"] = OpYStart;
          keyRec["width"] = 170;
          keyRec["height"] = 120;
          // Enter
          keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = functionColX;
          keyRec["location_y"] = OpYStart + OpHeight;
          keyRec["width"] = 170;
          keyRec["height"] = 120;

        }
        else
        {
          // The wide format has room for a second column at 890, which ends at 1060.
          functionColX = 720;
          OpColX = 890;
          OpYStart = 360;
          OpHeight = 120;
          // Clear
          DbDataRecord keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = functionColX;
          keyRec["location_y"] = OpYStart;
          keyRec["width"] = 170;
          keyRec["height"] = 120;
          // Tab
          keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = functionColX;
          keyRec["location_y"] = OpYStart + OpHeight;
          keyRec["width"] = 170;
          keyRec["height"] = 120;
          // Modus
          keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = OpColX;
          keyRec["location_y"] = OpYStart;
          keyRec["width"] = 170;
          keyRec["height"] = 120;
          // Enter
          keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = OpColX;
          keyRec["location_y"] = OpYStart + OpHeight;
          keyRec["width"] = 170;
          keyRec["height"] = 120;
        }

      }
      else if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPC) ||
               (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPCPopup))
      {
        // Enter
        DbDataRecord keyRec = c.GetKeyRecord(0);
        // The pocket key layout repeats the one in AutofillClassic, coordinate for coordinate.
        keyRec["location_x"] = 0;
        keyRec["location_y"] = 320;
        keyRec["width"] = 240;
        keyRec["height"] = 80;
        // Clear
        keyRec = c.GetKeyRecord(0);
        keyRec["location_x"] = 0;
        keyRec["location_y"] = 400;
        keyRec["width"] = 240;
        keyRec["height"] = 80;
        // function keys
        int rightX = 240;
        for (int funcIdx = 0; funcIdx < 4; funcIdx++) {
          int keyY = 320 + funcIdx * 40;
          keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = rightX;
          keyRec["location_y"] = keyY;
          keyRec["width"] = 240;
          keyRec["height"] = 40;
        }
        // standard keys
        for (int keyIdx = 0; keyIdx < 12; keyIdx++) {
          // Y start at 480
          int divRow = (int)Math.Truncate((decimal)keyIdx / 3);
          int divCol = keyIdx - divRow * 3;
          int keyX = 120 * divCol;
          int keyY = 480 + 40 * divRow;
          keyRec = c.GetKeyRecord(0);
          keyRec["location_x"] = keyX;
          keyRec["location_y"] = keyY;
          keyRec["width"] = 120;
          keyRec["height"] = 40;
        }
        // operation keys
        keyRec = c.GetKeyRecord(0);
        keyRec["location_x"] = 360;
        keyRec["location_y"] = 480;
        keyRec["width"] = 120;
        keyRec["height"] = 80;
        keyRec = c.GetKeyRecord(0);
        keyRec["location_x"] = 360;
        keyRec["location_y"] = 560;
        keyRec["width"] = 120;
        keyRec["height"] = 80;
      }
      // add info panels
      // ... try to reuse the existing panel with function_num 12
      if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch) ||
          (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPopupLayer))
      {
        // Three panels (functions 12, 2, 3) stack at y 70, 140 and 210 under the 70-high display,
        // filling its column down to the list's bottom at 280.
        DbDataRecord keyRec = c.GetInfoPanelRecord(0);
        keyRec["function_num"] = 12;
        keyRec["title_position"] = 0;
        keyRec["bg_color"] = Color.LightGray.ToArgb() & 0xffffff;
        keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
        // Touch/popup panels here also get a font size of 20, which the pocket panels below do not
        // set.
        keyRec["font_size"] = 20;
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          keyRec["location_x"] = 580;
          keyRec["location_y"] = 70;
          keyRec["width"] = 220;
          keyRec["height"] = 70;
        }
        else {
          keyRec["location_x"] = 810;
          keyRec["location_y"] = 70;
          keyRec["width"] = 250;
          keyRec["height"] = 70;
        }
        // reuse a panel with function num 2
        keyRec = c.GetInfoPanelRecord(0);
        keyRec["function_num"] = 2;
        keyRec["title_position"] = 0;
        keyRec["bg_color"] = Color.LightGray.ToArgb() & 0xffffff;
        keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
        keyRec["font_size"] = 20;
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          keyRec["location_x"] = 580;
          keyRec["location_y"] = 140;
          keyRec["width"] = 220;
          keyRec["height"] = 70;
        }
        else {
          keyRec["location_x"] = 810;
          keyRec["location_y"] = 140;
          keyRec["width"] = 250;
          keyRec["height"] = 70;
        }
        // reuse a panel with function num 3
        keyRec = c.GetInfoPanelRecord(0);
        keyRec["function_num"] = 3;
        keyRec["title_position"] = 0;
        keyRec["bg_color"] = Color.White.ToArgb() & 0xffffff;
        keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
        keyRec["font_size"] = 20;
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          keyRec["location_x"] = 580;
          keyRec["location_y"] = 210;
          keyRec["width"] = 220;
          keyRec["height"] = 70;
        }
        else {
          keyRec["location_x"] = 810;
          keyRec["location_y"] = 210;
          keyRec["width"] = 250;
          keyRec["height"] = 70;
        }
      }
      else if ((c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPC) ||
               (c.KeyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPCPopup))
      {
        // Pocket panels are placed only for 4:3; they fill the 160-pixel strip from y 260 to 320
        // between the list and the keys, next to the display at x 0.
        DbDataRecord keyRec = c.GetInfoPanelRecord(0);
        keyRec["function_num"] = 2;
        keyRec["title_position"] = 0;
        keyRec["bg_color"] = Color.LightGray.ToArgb() & 0xffffff;
        keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          // Functions 2 and 9 split x 160 to 320 into two 30-pixel rows, and function 3 takes x
          // 320 to 480 at full height.
          keyRec["location_x"] = 160;
          keyRec["location_y"] = 260;
          keyRec["width"] = 160;
          keyRec["height"] = 30;
        }
        // reuse a panel with function num 9
        keyRec = c.GetInfoPanelRecord(0);
        keyRec["function_num"] = 9;
        keyRec["title_position"] = 0;
        keyRec["bg_color"] = Color.LightGray.ToArgb() & 0xffffff;
        keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          keyRec["location_x"] = 160;
          keyRec["location_y"] = 290;
          keyRec["width"] = 160;
          keyRec["height"] = 30;
        }
        // reuse a panel with function num 3
        keyRec = c.GetInfoPanelRecord(0);
        keyRec["function_num"] = 3;
        keyRec["title_position"] = 0;
        keyRec["bg_color"] = Color.White.ToArgb() & 0xffffff;
        keyRec["fg_color"] = Color.Black.ToArgb() & 0xffffff;
        if (c.AspectRatio == KeyboardConfig.AspectRatios.Format_4_3) {
          keyRec["location_x"] = 320;
          keyRec["location_y"] = 260;
          keyRec["width"] = 160;
          keyRec["height"] = 60;
        }
      }
      // done
      return AutofillResult.OK;
    }


  }
}
