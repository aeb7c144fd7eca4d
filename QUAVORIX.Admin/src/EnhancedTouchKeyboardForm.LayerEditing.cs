/*
 * Edits one layer of the touch-keyboard designer. RefreshLayer rebuilds pnlButtons for a layer
 * through configurator, then enables or disables toolbar items from that layer's record, the
 * nullable show* overrides and the read-only flag. Edits to the single selected control go through
 * property dialogs or configurator and are written back into the record returned by
 * GetLayerRecord. DeleteControl removes the selected controls and clears their record fields. Key
 * handlers pass modifier state and shortcuts to renderPanel, and background changes regenerate
 * pnlButtons.BackgroundImage before the buttons are invalidated and repainted.
 */
#region " Using..."

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using QUAVORIX.FrontEnd.UserInterface.Controls;
using System.ComponentModel;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData.DbData;

using QUAVORIX.Admin;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using System.Linq;
using System.Drawing.Imaging;
using QUAVORIX.Translation;

using Localizer = QUAVORIX.Translation.Trl;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraGrid.Localization;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Admin.Components;

#endregion

namespace QUAVORIX.Admin
{
    public partial class EnhancedTouchKeyboardForm : XtraForm
    {
        #region "Private methods..."
        /// <summary>
        /// A currentLayer of -1 or less means the layer selected in cbLayer. With
        /// disableRefreshLayer true, refreshLayerInProgress is left alone and renderPanel keeps its
        /// selection and move/resize state; only the controls and toolbar are rebuilt.
        /// </summary>
        internal void RefreshLayer(int currentLayer = -1, bool disableRefreshLayer = false)
        {
            // The cursor is saved here so that the finally block can restore it even if
            // CreateButtons throws.
            var cursorBackup = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            if (!disableRefreshLayer)
            {
                // The flag is set only when this call owns the refresh. The finally block clears
                // it under the same condition, so a nested call with disableRefreshLayer true
                // cannot reset a flag that an outer call set.
                refreshLayerInProgress = true;
            }
            try
            {

                // Passing currentLayer only when it is 0 or more lets callers refresh a layer
                // other than the one shown in the combo. The returned record can be null, and
                // every check below allows for that.
                var currentLayerRecord = configurator.CreateButtons(this, pnlButtons, currentLayer > -1 ? currentLayer : cbLayer.SelectedIndex, true);

                //riattiva/disattiva barra di scelta controlli
                biAddSalesList.Enabled = (currentLayerRecord == null || currentLayerRecord["selling_list_x"] == DBNull.Value);
                // A non-null showOperatorDisplay overrides the record. Otherwise the display can
                // be added only while op_display_x is null, meaning no display is placed on this
                // layer. The sales list follows the same rule through selling_list_x.
                if (showOperatorDisplay.HasValue)
                {
                    biAddDisplay.Enabled = showOperatorDisplay.Value;
                }
                else
                {
                    biAddDisplay.Enabled = (currentLayerRecord == null || currentLayerRecord["op_display_x"] == DBNull.Value);
                }
                if (showPrintButtons.HasValue)
                {
                    biAddPrintButtons.Enabled = showPrintButtons.Value;
                }
                else
                {
                    // When a record exists but has no print_buttons_x field, the expression is
                    // false, so the print buttons cannot be added to such a layer. A null record
                    // enables the item.
                    biAddPrintButtons.Enabled = (currentLayerRecord == null || ((currentLayerRecord.FieldPresent("print_buttons_x") && currentLayerRecord["print_buttons_x"] == DBNull.Value)));
                }
                if (currentLayerRecord != null && currentLayerRecord.FieldPresent("apply_skin"))
                {
                    // The skin toggle is updated only when the record has apply_skin. Otherwise it
                    // keeps the state it had for the previous layer.
                    biApplySkinToBackground.Down = SafeConvert.ToBoolean(currentLayerRecord["apply_skin"]);
                }
                bool readonlyLayer = configurator.CurrentLayerReadonly;

                // Graphic controls and the render panel itself stay visible. Every other control
                // that implements IMoveableControl is hidden while biOnlyGraphics is checked.
                foreach (Control ctrl in pnlButtons.Controls)
                {
                    if (!(ctrl is PosGraphicControl) && !(ctrl is EnhancedTouchRenderPanel))
                    {
                        if (typeof(IMoveableControl).IsAssignableFrom(ctrl.GetType()))
                        {
                            ((IMoveableControl)ctrl).SetVisible(!biOnlyGraphics.Checked);
                        }
                    }
                }
                // A read-only layer overrides the enabling done above, whatever the show*
                // overrides or record fields say.
                if (readonlyLayer)
                {
                    biAddSalesList.Enabled = false;
                    biAddDisplay.Enabled = false;
                    biAddPrintButtons.Enabled = false;
                }
                // Only combo buttons 1 and 2 depend on the read-only flag; button 0 is left as it
                // is.
                cbLayer.Properties.Buttons[1].Enabled = !readonlyLayer;
                cbLayer.Properties.Buttons[2].Enabled = !readonlyLayer;

                // For each nullable show* flag, null means no restriction. When it has a value, it
                // can only narrow what the read-only flag allows. For example, showNewButton =
                // true on a read-only layer still gives false.
                if (showNewButton.HasValue)
                {
                    biNewButton.Enabled = showNewButton.Value && !readonlyLayer;
                }
                else
                {
                    biNewButton.Enabled = !readonlyLayer;
                }
                if (showNewAbcArea.HasValue)
                {
                    biNewAbcArea.Enabled = showNewAbcArea.Value && !readonlyLayer;
                }
                else
                {
                    biNewAbcArea.Enabled = !readonlyLayer;
                }
                if (showNewDeviceArea.HasValue)
                {
                    biNewDeviceArea.Enabled = showNewDeviceArea.Value && !readonlyLayer;
                }
                else
                {
                    biNewDeviceArea.Enabled = !readonlyLayer;
                }
                biNewInfo.Enabled = !readonlyLayer;
                biNewGraphic.Enabled = !readonlyLayer;
                bsiBackground.Enabled = !readonlyLayer;
                // A popup always disables copy-to-layer, whatever the read-only state.
                if (isPopup)
                {
                    biCopyToLayer.Enabled = false;
                }
                else
                {
                    biCopyToLayer.Enabled = !readonlyLayer;
                }
                biAlignLeft.Enabled = !readonlyLayer;
                biAlignHMiddle.Enabled = !readonlyLayer;
                biAlignRight.Enabled = !readonlyLayer;
                biAlignTop.Enabled = !readonlyLayer;
                biAlignVMiddle.Enabled = !readonlyLayer;
                biAlignBottom.Enabled = !readonlyLayer;
                biRemoveHorizontalSpace.Enabled = !readonlyLayer;
                biRemoveVerticalSpace.Enabled = !readonlyLayer;
                biSameHeight.Enabled = !readonlyLayer;
                biSameWidth.Enabled = !readonlyLayer;
                biCenterHorizontal.Enabled = !readonlyLayer;
                biCenterVertical.Enabled = !readonlyLayer;
                biSaveLayer.Enabled = !readonlyLayer;
                biLoadLayer.Enabled = !readonlyLayer;
                biCopyFormat.Enabled = !readonlyLayer;

                // MoveResizeEnabled set here is the guard that DeleteControl and mnuPopup_Popup
                // check, so a read-only layer blocks deletion as well as dragging. Selections are
                // cleared because the controls they pointed at were just rebuilt.
                if (renderPanel != null && !disableRefreshLayer)
                {
                    renderPanel.MoveResizeEnabled = !readonlyLayer;
                    renderPanel.CleanSelections();
                    renderPanel.RepaintBackground();
                }
            }
            finally
            {
                this.Cursor = cursorBackup;
                if (!disableRefreshLayer)
                {
                    // This is cleared even when CreateButtons throws, so the form never stays
                    // marked as refreshing.
                    refreshLayerInProgress = false;
                }
            }
        }

        /// <summary>
        /// This acts only when exactly one control is selected, which matches the condition
        /// mnuPopup_Popup uses for its first item. It dispatches on the control's concrete type,
        /// and the order of the checks matters only if one type derives from another.
        /// </summary>
        internal void ShowControlProperties(object sender, EventArgs e)
        {
            if (renderPanel != null)
            {
                if (renderPanel.SelectedControls.Count == 1)
                {
                    if (renderPanel.SelectedControls[0] is PosButton2)
                    {
                        PosButton2 btn = renderPanel.SelectedControls[0] as PosButton2;
                        // configurator edits and stores a button itself, given the combo's current
                        // layer index. Only a repaint is needed afterwards.
                        configurator.EnhancedButtonSetProperties(btn, cbLayer.SelectedIndex);
                        renderPanel.RepaintBackground();
                    }
                    else if (renderPanel.SelectedControls[0] is PosListBox)
                    {
                        // The list box, print buttons and display write into the layer record
                        // through the dialog methods below, not through configurator.
                        SetPosListBoxProperties(renderPanel.SelectedControls[0] as PosListBox);
                    }
                    else if (renderPanel.SelectedControls[0] is PrintButtonsContainer)
                    {
                        SetPrintButtonsContainerProperties(renderPanel.SelectedControls[0] as PrintButtonsContainer);
                    }
                    else if (renderPanel.SelectedControls[0] is Pos2LineDisplay)
                    {
                        SetDisplayProperties(renderPanel.SelectedControls[0] as Pos2LineDisplay);
                    }
                    else if (renderPanel.SelectedControls[0] is PosInfoPanel)
                    {
                        PosInfoPanel pnl = renderPanel.SelectedControls[0] as PosInfoPanel;
                        configurator.EnhancedInfoPanelSetProperties(pnl, cbLayer.SelectedIndex);
                        renderPanel.RepaintBackground();
                    }
                    else if (renderPanel.SelectedControls[0] is PosGraphicControl)
                    {
                        PosGraphicControl pgc = renderPanel.SelectedControls[0] as PosGraphicControl;
                        configurator.EnhancedGraphicControlSetProperties(pgc, cbLayer.SelectedIndex);
                        // Graphic controls, ABC areas and device areas repaint with true, the same
                        // argument DeleteControl passes after removing a graphic control.
                        renderPanel.RepaintBackground(true);
                    }
                    else if (renderPanel.SelectedControls[0] is PosAbcArea)
                    {
                        PosAbcArea abcArea = renderPanel.SelectedControls[0] as PosAbcArea;
                        // A false result removes the area at once without asking, through the
                        // non-interactive path of DeleteControl.
                        if (configurator.EnhancedAbcAreaSetProperties(abcArea, cbLayer.SelectedIndex))
                        {
                            renderPanel.RepaintBackground(true);
                        }
                        else
                        {
                            DeleteControl(false);
                        }
                    }
                    else if (renderPanel.SelectedControls[0] is PosDeviceArea deviceArea)
                    {
                        configurator.EnhancedDeviceAreaSetProperties(deviceArea, cbLayer.SelectedIndex);
                        renderPanel.RepaintBackground(true);
                    }
                }
            }
        }
        /// <summary>
        /// This returns without effect when the layer combo is shown but has no selection. When the
        /// combo is hidden, the record from GetLayerRecord is used anyway.
        /// </summary>
        private void SetPosListBoxProperties(PosListBox listBox)
        {
            if (cbLayer.Visible && cbLayer.SelectedIndex < 0)
            {
                return;
            }
            using (var frm = new PosListBoxPropertiesForm())
            {
                // These values are saved first because the dialog edits listBox directly. On
                // cancel, the else branch puts them back.
                var oldSkinCheckBox = listBox.ScrollButtonsPercentWidth;
                var oldAutoScaleFonts = listBox.AutoScaleFonts;
                var defListBackColor = listBox.DefaultListBackColor;
                var defListAlternateBackColor = listBox.DefaultListAlternateBackColor;
                var currentLayerRecord = GetLayerRecord();
                // The render panel is hidden while the modal dialog is open. The finally block
                // shows and repaints it again even if the dialog throws.
                renderPanel.Visible = false;
                try
                {
                    if (frm.GetPosListBoxProperties(listBox.Location, listBox, configurator.GetCurrentSkinRecord()) == DialogResult.OK)
                    {
                        currentLayerRecord["selling_list_scrollsize"] = listBox.ScrollButtonsPercentWidth;
                        currentLayerRecord["selling_list_scalefont"] = listBox.AutoScaleFonts;
                        // Colors are stored as 24-bit RGB by masking off alpha. For example,
                        // Color.Red.ToArgb() is 0xFFFF0000, which gives 0xFF0000 (16711680). A
                        // back color equal to Color.White is stored as null. Color's == also
                        // compares named-color state, so an unnamed 255,255,255 is stored as a
                        // number.
                        if (listBox.DefaultListBackColor == Color.White)
                        {
                            currentLayerRecord["selling_list_backcolor"] = DBNull.Value;
                        }
                        else
                        {
                            currentLayerRecord["selling_list_backcolor"] = listBox.DefaultListBackColor.ToArgb() & 0xFFFFFF;
                        }
                        // Transparent masks to 0xFFFFFF, the same value as white, so null is the
                        // only stored form that keeps it apart.
                        if (listBox.DefaultListAlternateBackColor == Color.Transparent)
                        {
                            currentLayerRecord["selling_list_altcolor"] = DBNull.Value;
                        }
                        else
                        {
                            currentLayerRecord["selling_list_altcolor"] = listBox.DefaultListAlternateBackColor.ToArgb() & 0xFFFFFF;
                        }
                        // Older records may lack listbox_apply_skin. In that case the skin choice
                        // is not saved and the checkbox flag is not synced.
                        if (currentLayerRecord.FieldPresent("listbox_apply_skin"))
                        {
                            currentLayerRecord["listbox_apply_skin"] = listBox.SkinApplied;
                            listBox.DisplaySkinCheckbox = listBox.SkinApplied;
                        }
                    }
                    else
                    {
                        //ripristino i valori salvati
                        listBox.ScrollButtonsPercentWidth = oldSkinCheckBox;
                        listBox.AutoScaleFonts = oldAutoScaleFonts;
                        listBox.DefaultListBackColor = defListBackColor;
                        // BackColor is also reset so that the list shown on screen matches the
                        // restored default right away.
                        listBox.BackColor = defListBackColor;
                        listBox.DefaultListAlternateBackColor = defListAlternateBackColor;
                    }
                }
                finally
                {
                    //riporto il pnlBottoni visibile
                    renderPanel.Visible = true;
                    renderPanel.RepaintBackground();
                }
            }
        }

        /// <summary>
        /// Unlike the list box and display handlers, this one returns whenever no layer is
        /// selected, even if the combo is hidden. On cancel, nothing is restored.
        /// </summary>
        private void SetPrintButtonsContainerProperties(PrintButtonsContainer printContainer)
        {
            if (cbLayer.SelectedIndex < 0)
            {
                return;
            }
            using (var frm = new PrintButtonsParametersForm())
            {
                var currentLayerRecord = GetLayerRecord();
                renderPanel.Visible = false;
                try
                {
                    // The container's location is passed unconverted, whereas SetDisplayProperties
                    // converts to screen coordinates with PointToScreen.
                    if (frm.GetPrintButtonsProperties(printContainer.Location, printContainer) == DialogResult.OK)
                    {
                        // Black text and a lime background are the values stored as null. Any
                        // other color is stored as masked RGB, as in SetPosListBoxProperties.
                        if (printContainer.ButtonsForeColor == Color.Black)
                        {
                            currentLayerRecord["printbtn_fg_color"] = DBNull.Value;
                        }
                        else
                        {
                            currentLayerRecord["printbtn_fg_color"] = printContainer.ButtonsForeColor.ToArgb() & 0xFFFFFF;
                        }
                        if (printContainer.ButtonsBackColor == Color.Lime)
                        {
                            currentLayerRecord["printbtn_bg_color"] = DBNull.Value;
                        }
                        else
                        {
                            currentLayerRecord["printbtn_bg_color"] = printContainer.ButtonsBackColor.ToArgb() & 0xFFFFFF;
                        }
                    }
                }
                finally
                {
                    //riporto il pnlBottoni visibile
                    renderPanel.Visible = true;
                    renderPanel.RepaintBackground();
                }
            }
        }

        private void SetDisplayProperties(Pos2LineDisplay display)
        {
            // A popup may edit its display with no layer selected. Otherwise the method returns
            // when cbLayer has no selection.
            if (!isPopup && cbLayer.SelectedIndex < 0)
            {
                return;
            }
            using (var frm = new OperatorDisplayParametersForm())
            {
                var currentLayerRecord = GetLayerRecord();
                renderPanel.Visible = false;
                try
                {
                    // The display's location is relative to pnlButtons, so it is converted to
                    // screen coordinates before the dialog uses it for placement.
                    if (frm.GetDisplayProperties(pnlButtons.PointToScreen(display.Location), display, configurator.GetCurrentSkinRecord()) == DialogResult.OK)
                    {
                        // A light-green foreground and a black background are the values stored as
                        // null. Other colors are stored as masked RGB.
                        if (display.ForeColor == Color.LightGreen)
                        {
                            currentLayerRecord["op_display_fgcolor"] = DBNull.Value;
                        }
                        else
                        {
                            currentLayerRecord["op_display_fgcolor"] = display.ForeColor.ToArgb() & 0xFFFFFF;
                        }
                        if (display.BackColor == Color.Black)
                        {
                            currentLayerRecord["op_display_bgcolor"] = DBNull.Value;
                        }
                        else
                        {
                            currentLayerRecord["op_display_bgcolor"] = display.BackColor.ToArgb() & 0xFFFFFF;
                        }
                        // Skin state is written only when the record has display_apply_skin, and
                        // the display's checkbox flag is synced to the saved choice.
                        if (currentLayerRecord.FieldPresent("display_apply_skin"))
                        {
                            currentLayerRecord["display_apply_skin"] = display.SkinApplied;
                            display.DisplaySkinCheckbox = display.SkinApplied;
                        }
                    }
                }
                finally
                {
                    //riporto il pnlBottoni visibile
                    renderPanel.Visible = true;
                    renderPanel.RepaintBackground();
                }
            }
        }

        /// <summary>
        /// This is the handler for menus and events; it always asks for confirmation first.
        /// </summary>
        private void DeleteControl(object sender, EventArgs e)
        {
            DeleteControl(true);
        }

        /// <summary>
        /// With interactive false, as after a failed ABC-area edit, deletion runs without a prompt.
        /// Nothing happens with an empty selection or while MoveResizeEnabled is false, which
        /// RefreshLayer sets for read-only layers.
        /// </summary>
        private void DeleteControl(bool interactive)
        {
            if (renderPanel != null)
            {
                if (renderPanel.SelectedControls.Count > 0)
                {
                    if (!renderPanel.MoveResizeEnabled)
                    {
                        return;
                    }
                    bool confirmed;
                    if (interactive)
                    {
                        confirmed = QUAVORIXMessageBox.Show(Localizer.T("Do you want to delete all selected controls?"), Localizer.T("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    }
                    else
                    {
                        confirmed = true;
                    }
                    if (confirmed)
                    {
                        bool backgroundRefresh = false;
                        // Each selected control is handled by type and then removed from
                        // pnlButtons. Buttons, info panels, graphics, ABC areas and device areas
                        // are deleted through configurator by their ids. The sales list, display
                        // and print buttons exist only as fields of the layer record, so those
                        // fields are cleared instead.
                        for (int i = 0; i < renderPanel.SelectedControls.Count; i++)
                        {
                            if (renderPanel.SelectedControls[i] is PosButton2 btn)
                            {
                                configurator.DeleteKey(btn.KeyID);
                            }
                            else
                            {
                                if (renderPanel.SelectedControls[i] is PosListBox)
                                {
                                    var currentLayerRecord = GetLayerRecord();
                                    currentLayerRecord["selling_list_x"] = DBNull.Value;
                                    currentLayerRecord["selling_list_y"] = DBNull.Value;
                                    currentLayerRecord["selling_list_width"] = DBNull.Value;
                                    currentLayerRecord["selling_list_height"] = DBNull.Value;
                                    currentLayerRecord["selling_list_scrollsize"] = DBNull.Value;
                                    currentLayerRecord["selling_list_backcolor"] = DBNull.Value;
                                    currentLayerRecord["selling_list_altcolor"] = DBNull.Value;
                                    // The scale-font flag is reset to false instead of null,
                                    // unlike the other sales-list fields.
                                    currentLayerRecord["selling_list_scalefont"] = false;
                                    // Clearing selling_list_x is what RefreshLayer checks, so
                                    // adding a sales list is allowed again. The same pairing
                                    // applies to the display and print buttons below.
                                    biAddSalesList.Enabled = true;
                                }
                                else
                                {
                                    if (renderPanel.SelectedControls[i] is Pos2LineDisplay)
                                    {
                                        var currentLayerRecord = GetLayerRecord();
                                        currentLayerRecord["op_display_x"] = DBNull.Value;
                                        currentLayerRecord["op_display_y"] = DBNull.Value;
                                        currentLayerRecord["op_display_width"] = DBNull.Value;
                                        currentLayerRecord["op_display_height"] = DBNull.Value;
                                        currentLayerRecord["op_display_fgcolor"] = DBNull.Value;
                                        currentLayerRecord["op_display_bgcolor"] = DBNull.Value;
                                        biAddDisplay.Enabled = true;
                                    }
                                    else
                                    {
                                        if (renderPanel.SelectedControls[i] is PrintButtonsContainer)
                                        {
                                            var currentLayerRecord = GetLayerRecord();
                                            currentLayerRecord["print_buttons_x"] = DBNull.Value;
                                            currentLayerRecord["print_buttons_y"] = DBNull.Value;
                                            currentLayerRecord["print_buttons_width"] = DBNull.Value;
                                            currentLayerRecord["print_buttons_height"] = DBNull.Value;
                                            currentLayerRecord["printbtn_fg_color"] = DBNull.Value;
                                            currentLayerRecord["printbtn_bg_color"] = DBNull.Value;
                                            biAddPrintButtons.Enabled = true;
                                        }
                                        else
                                        {
                                            if (renderPanel.SelectedControls[i] is PosInfoPanel)
                                            {
                                                PosInfoPanel pnl = renderPanel.SelectedControls[i] as PosInfoPanel;
                                                configurator.DeleteInfoPanel(pnl.PanelID);
                                            }
                                            else
                                            {
                                                if (renderPanel.SelectedControls[i] is PosGraphicControl)
                                                {
                                                    PosGraphicControl pgc = renderPanel.SelectedControls[i] as PosGraphicControl;
                                                    configurator.DeleteGraphicControl(pgc.GraphicID);
                                                    // Only a deleted graphic control makes the final
                                                    // repaint pass true. Other deletions repaint with
                                                    // false.
                                                    backgroundRefresh = true;
                                                }
                                                else
                                                {
                                                    if (renderPanel.SelectedControls[i] is PosAbcArea abcArea)
                                                    {
                                                        configurator.DeleteAbcArea(abcArea.PosAbcAreaID);
                                                    }
                                                    else
                                                    {
                                                        if (renderPanel.SelectedControls[i] is PosDeviceArea devArea)
                                                        {
                                                            configurator.DeleteDeviceArea(devArea.PosDeviceAreaID);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Removal happens after the type-specific cleanup, so the control is
                            // still available while its id or record fields are read.
                            pnlButtons.Controls.Remove(renderPanel.SelectedControls[i]);
                        }
                        // The selection is cleared only after the loop, because the loop indexes
                        // into SelectedControls.
                        renderPanel.CleanSelections();
                        renderPanel.RepaintBackground(backgroundRefresh);
                    }
                }
            }
        }
        private void mnuPopup_Popup(object sender, EventArgs e)
        {
            if (renderPanel != null)
            {
                // Both items need MoveResizeEnabled. Item 0 needs exactly one selected control,
                // the same condition ShowControlProperties acts on. Item 1 needs at least one, as
                // DeleteControl does.
                mnuPopup.MenuItems[0].Enabled = renderPanel.MoveResizeEnabled && renderPanel.SelectedControls.Count == 1;
                mnuPopup.MenuItems[1].Enabled = renderPanel.MoveResizeEnabled && renderPanel.SelectedControls.Count > 0;
            }
        }
        /// <summary>
        /// Every item with a value above 0 first gets the plain "Layer n" text, which removes any
        /// label left from earlier data. Items with value 0 or below keep their description.
        /// </summary>
        private void RefreshLayerLabels()
        {
            foreach (ImageComboBoxItem layerItem in cbLayer.Properties.Items)
            {
                if (Convert.ToInt32(layerItem.Value) > 0)
                {
                    layerItem.Description = Localizer.T("Layer {0}", layerItem.Value);
                }
            }
            // Custom labels are applied only for a saved main record. Each layer_num is used
            // directly as an item index, so the items must be ordered by layer number. For
            // example, layer 2 with label "Drinks" becomes "Layer 2 - Drinks", and numbers at or
            // beyond Count are skipped.
            if (mainRecordID > 0)
            {
                foreach (DbDataRecord record in configurator.LayerParameters)
                {
                    int layerNum = Convert.ToInt32(record["layer_num"]);
                    if (!(record["label"] is DBNull) && layerNum < cbLayer.Properties.Items.Count)
                    {
                        cbLayer.Properties.Items[layerNum].Description = Localizer.T("Layer {0} - {1}", layerNum, record["label"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Modifier state is copied on both KeyDown and KeyUp, so renderPanel sees keys being
        /// released as well as pressed.
        /// </summary>
        private void EnhancedTouchKeyboardForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (renderPanel != null)
            {
                renderPanel.ShiftDown = e.Shift;
                renderPanel.ControlDown = e.Control;
                renderPanel.AltDown = e.Alt;
                // Ctrl+C copies and Ctrl+V pastes the selected controls. Escape only cancels a
                // pending paste.
                if (e.Control && e.KeyCode == Keys.C)
                {
                    renderPanel.CopySelectedControls();
                }
                else
                {
                    if (e.Control && e.KeyCode == Keys.V)
                    {
                        renderPanel.PasteControls();
                    }
                    else
                    {
                        if (e.KeyCode == Keys.Escape)
                        {
                            renderPanel.CancelPaste();
                        }
                    }
                }
            }
        }

        private void EnhancedTouchKeyboardForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (renderPanel != null)
            {
                renderPanel.ShiftDown = e.Shift;
                renderPanel.ControlDown = e.Control;
                renderPanel.AltDown = e.Alt;
                // Delete goes through the interactive path and asks before removing anything.
                // Arrow keys pass the Ctrl state to MoveResizeSelectedControlsOnGrid, which
                // decides how to use it.
                if (e.KeyCode == Keys.Delete)
                {
                    DeleteControl(null, null);
                }
                else
                {
                    if (e.KeyCode == Keys.Up)
                    {
                        renderPanel.MoveResizeSelectedControlsOnGrid(EnhancedTouchRenderPanel.MovementDirections.Up, e.Control);
                    }
                    else
                    {
                        if (e.KeyCode == Keys.Left)
                        {
                            renderPanel.MoveResizeSelectedControlsOnGrid(EnhancedTouchRenderPanel.MovementDirections.Left, e.Control);
                        }
                        else
                        {
                            if (e.KeyCode == Keys.Right)
                            {
                                renderPanel.MoveResizeSelectedControlsOnGrid(EnhancedTouchRenderPanel.MovementDirections.Right, e.Control);
                            }
                            else
                            {
                                if (e.KeyCode == Keys.Down)
                                {
                                    renderPanel.MoveResizeSelectedControlsOnGrid(EnhancedTouchRenderPanel.MovementDirections.Down, e.Control);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This writes the full sales-list state into the layer record, masking colors to RGB with
        /// no null defaults, and then disables adding another list. It does the same guard check as
        /// SetPosListBoxProperties.
        /// </summary>
        internal void SetSellingListProperties(PosListBox listBox)
        {
            if (cbLayer.Visible && cbLayer.SelectedIndex < 0)
            {
                return;
            }
            var currentLayerRecord = GetLayerRecord();
            currentLayerRecord["selling_list_x"] = listBox.Location.X;
            currentLayerRecord["selling_list_y"] = listBox.Location.Y;
            currentLayerRecord["selling_list_width"] = listBox.Size.Width;
            currentLayerRecord["selling_list_height"] = listBox.Size.Height;
            currentLayerRecord["selling_list_scalefont"] = listBox.AutoScaleFonts;
            currentLayerRecord["selling_list_scrollsize"] = listBox.ScrollButtonsPercentWidth;
            currentLayerRecord["selling_list_backcolor"] = listBox.DefaultListBackColor.ToArgb() & 0xFFFFFF;
            currentLayerRecord["selling_list_altcolor"] = listBox.DefaultListAlternateBackColor.ToArgb() & 0xFFFFFF;
            currentLayerRecord["listbox_apply_skin"] = listBox.DisplaySkinCheckbox;
            biAddSalesList.Enabled = false;
        }
        /// <summary>
        /// Only the geometry is written here, which is enough after a move or resize; colors and
        /// flags keep their stored values.
        /// </summary>
        private void SetSellingListPosition(PosListBox listBox)
        {
            if (cbLayer.Visible && cbLayer.SelectedIndex < 0)
            {
                return;
            }
            var currentLayerRecord = GetLayerRecord();
            currentLayerRecord["selling_list_x"] = listBox.Location.X;
            currentLayerRecord["selling_list_y"] = listBox.Location.Y;
            currentLayerRecord["selling_list_width"] = listBox.Size.Width;
            currentLayerRecord["selling_list_height"] = listBox.Size.Height;
            biAddSalesList.Enabled = false;
        }
        /// <summary>
        /// The display counterpart of SetSellingListProperties stores position, size, masked colors
        /// and the skin flag, then disables adding another display.
        /// </summary>
        internal void SetOperatorDisplayProperties(Pos2LineDisplay display)
        {
            if (cbLayer.Visible && cbLayer.SelectedIndex < 0)
            {
                return;
            }
            var currentLayerRecord = GetLayerRecord();
            currentLayerRecord["op_display_x"] = display.Location.X;
            currentLayerRecord["op_display_y"] = display.Location.Y;
            currentLayerRecord["op_display_width"] = display.Size.Width;
            currentLayerRecord["op_display_height"] = display.Size.Height;
            currentLayerRecord["op_display_fgcolor"] = display.ForeColor.ToArgb() & 0xFFFFFF;
            currentLayerRecord["op_display_bgcolor"] = display.BackColor.ToArgb() & 0xFFFFFF;
            currentLayerRecord["display_apply_skin"] = display.DisplaySkinCheckbox;
            biAddDisplay.Enabled = false;
        }
        /// <summary>
        /// After a move or resize, only the display geometry is written.
        /// </summary>
        private void SetOperatorDisplayPosition(Pos2LineDisplay display)
        {
            if (cbLayer.Visible && cbLayer.SelectedIndex < 0)
            {
                return;
            }
            var currentLayerRecord = GetLayerRecord();
            currentLayerRecord["op_display_x"] = display.Location.X;
            currentLayerRecord["op_display_y"] = display.Location.Y;
            currentLayerRecord["op_display_width"] = display.Size.Width;
            currentLayerRecord["op_display_height"] = display.Size.Height;
            biAddDisplay.Enabled = false;
        }
        /// <summary>
        /// Like SetPrintButtonsContainerProperties, this returns whenever no layer is selected,
        /// whether or not the combo is visible.
        /// </summary>
        private void SetPrintButtonsPosition(PrintButtonsContainer printContainer)
        {
            if (cbLayer.SelectedIndex < 0)
            {
                return;
            }
            var currentLayerRecord = GetLayerRecord();
            currentLayerRecord["print_buttons_x"] = printContainer.Location.X;
            currentLayerRecord["print_buttons_y"] = printContainer.Location.Y;
            currentLayerRecord["print_buttons_width"] = printContainer.Size.Width;
            currentLayerRecord["print_buttons_height"] = printContainer.Size.Height;
            biAddPrintButtons.Enabled = false;
        }
        /// <summary>
        /// Buttons are invalidated through SetInvalidate and info panels through Invalidate. All
        /// other controls are left unchanged.
        /// </summary>
        public void InvalidateAllButtons()
        {
            foreach (Control ctrl in pnlButtons.Controls)
            {
                if (ctrl is PosButton2 btn)
                {
                    btn.SetInvalidate();
                }
                else if (ctrl is PosInfoPanel)
                {
                    ctrl.Invalidate();
                }

            }
        }
        /// <summary>
        /// The background is built from the chosen img and its position enum converted to int, with
        /// the current gradient colors.
        /// </summary>
        private void ChooseImageChanged(int imageID, Image img, ChooseBitmapForm.ChooseImagePosition imgPosition)
        {
            //non serve ricaricare l'immagine perchè è quella giusta e serve che non venga ricambiata
            currentSourceImage = null;
            // currentSourceImage is cleared, so a later call to the three-argument
            // GenerateBackgroundImage, such as a color change, uses whatever that field then holds
            // and not this img.
            pnlButtons.BackgroundImage = GenerateBackgroundImage(img, Convert.ToInt32(imgPosition), pnlButtons.Size, currentBackgroundColor1, currentBackgroundColor2, false);
            if (renderPanel != null)
            {
                //devo rimuovere o aggiorna l'immagine dei controlli per far si che possa proseguire il controllo del colore di sfondo corrispondente
                InvalidateAllButtons();
                renderPanel.RepaintBackground();
            }
        }

        /// <summary>
        /// The colors are stored in the fields before regenerating, so later refreshes reuse them.
        /// Source image and position come from currentSourceImage and currentImagePosition.
        /// </summary>
        private void ChooseBackgroundColorChanged(Color color1, Color color2)
        {
            currentBackgroundColor1 = color1;
            currentBackgroundColor2 = color2;
            pnlButtons.BackgroundImage = GenerateBackgroundImage(pnlButtons.Size, currentBackgroundColor1, currentBackgroundColor2);
            if (renderPanel != null)
            {
                //devo rimuovere o aggiorna l'immagine dei controlli per far si che possa proseguire il controllo del colore di sfondo corrispondente
                InvalidateAllButtons();
                renderPanel.RepaintBackground();
            }
        }

        /// <summary>
        /// This is a shortcut to the full overload using the stored source image and position, with
        /// the final flag false.
        /// </summary>
        public Bitmap GenerateBackgroundImage(Size buttonsPanelSize, Color backColor1, Color backColor2)
        {
            return GenerateBackgroundImage(currentSourceImage, currentImagePosition, buttonsPanelSize, backColor1, backColor2, false);
        }
        /// <summary>
        /// Draws the designer grid over the whole image at GridSize pixels in both directions,
        /// directly on img. The color argument is the background the dots must contrast with, not
        /// the dot color, and the Graphics object is disposed after drawing.
        /// </summary>
        private void AddGrid(Image img)
        {
            using (var g = Graphics.FromImage(img))
            {
                ControlPaint.DrawGrid(g, new Rectangle(0, 0, img.Width, img.Height), new Size(EnhancedTouchRenderPanel.GridSize, EnhancedTouchRenderPanel.GridSize), Color.White);
            }
        }
        #endregion
    }
}
