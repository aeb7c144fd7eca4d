/*
 * Holds copies of layout controls so they can be pasted again inside the keyboard configurator.
 * Copying a record-backed control (key button, info panel, graphic, ABC area, device area) builds
 * a new control with the same location and size, plus a copy of its database record under a newly
 * requested ID. List boxes and two-line displays copy only some visual properties and have no
 * record. Pasting takes a clipboard control, finds its stored record by ID, copies that record
 * again under another new ID, adds it to the configurator's table and returns a new control built
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    class EnhancedClipboard
    {
        /// <summary>
        /// Supplies source records, new IDs, property assignment and the tables that pasted records
        /// are added to; shared by every copy and paste call.
        /// </summary>
        private readonly KeyboardConfig configurator;

        /// <summary>
        /// Clipboard controls in the order they were added; GetControl indexes into it and
        /// ItemsCount is its length.
        /// </summary>
        private readonly List<Control> clip = new List<Control>();
        /// <summary>
        /// One list per record kind holding copied records that are not yet in any table; paste
        /// searches only the list that matches the control's kind.
        /// </summary>
        private readonly List<DbDataRecord> keyRecords = new List<DbDataRecord>();
        private readonly List<DbDataRecord> infoRecords = new List<DbDataRecord>();
        private readonly List<DbDataRecord> graphicRecords = new List<DbDataRecord>();
        private readonly List<DbDataRecord> abcAreaRecords = new List<DbDataRecord>();
        private readonly List<DbDataRecord> deviceAreaRecords = new List<DbDataRecord>();        
        
        public EnhancedClipboard(KeyboardConfig configurator)
        {
            this.configurator = configurator;
        }
        
        /// <summary>
        /// Counts controls only, so list boxes and two-line displays count here although they add
        /// no record.
        /// </summary>
        public int ItemsCount
        {
            get
            {
                return clip.Count;
            }
        }

        /// <summary>
        /// All six lists are cleared together, so controls and records stay matched; pasting a
        /// control kept from before this call throws, because its record is gone.
        /// </summary>
        public void Clean()
        {
            clip.Clear();
            keyRecords.Clear();
            infoRecords.Clear();
            graphicRecords.Clear();
            abcAreaRecords.Clear();
            deviceAreaRecords.Clear();
        }

        public void AddItem(PosButton2 button)
        {
            // Only location and size are set directly; every other property comes from the record
            // assigned below.
            PosButton2 copiedButton = new PosButton2() {
                Location = button.Location,
                Size = button.Size
            };

            // The copied record gets an ID requested for the key table but is not added to that
            // table here; that happens only at paste time.
            DbDataRecord keyRecord = configurator.GetKeyRecord(button.KeyID).Copy();
            keyRecord["ID"] = configurator.GetNewRecordID(configurator.Keys.DbTableName);

            // GetPasteControl later finds this record by comparing its ID with the clipboard
            // button's KeyID, so the two must agree after this call for a paste to succeed.
            configurator.AssignEnhancedKeyProperties(copiedButton, keyRecord);
            
            keyRecords.Add(keyRecord);
            clip.Add(copiedButton);
        }

        public void AddItem(PosInfoPanel panel)
        {
            PosInfoPanel copiedPanel = new PosInfoPanel
            {
                Location = panel.Location,
                Size = panel.Size
            };

            // Same pattern as for buttons: copy the panel's record, give it a new info panel ID
            // and keep it off the table until paste.
            DbDataRecord infoPanelRecord = configurator.GetInfoPanelRecord(panel.PanelID).Copy();
            infoPanelRecord["ID"] = configurator.GetNewRecordID(configurator.InfoPanels.DbTableName);

            configurator.AssignEnhancedPanelProperties(copiedPanel, infoPanelRecord);


            infoRecords.Add(infoPanelRecord);
            clip.Add(copiedPanel);
        }

        public void AddItem(PosGraphicControl graphic)
        {
            PosGraphicControl copiedGraphic = new PosGraphicControl
            {
                Location = graphic.Location,
                Size = graphic.Size
            };

            // The graphic's record is copied and given a new ID from the graphic control table;
            // paste matches it against the clipboard control's GraphicID.
            DbDataRecord graphicControlRecord = configurator.GetGraphicControlRecord(graphic.GraphicID).Copy();
            graphicControlRecord["ID"] = configurator.GetNewRecordID(configurator.GraphicControls.DbTableName);

            configurator.AssignEnhancedGraphicProperties(copiedGraphic, graphicControlRecord);
            
            graphicRecords.Add(graphicControlRecord);
            clip.Add(copiedGraphic);
        }

        public void AddItem(PosAbcArea abcArea)
        {
            PosAbcArea copiedAbcArea = new PosAbcArea
            {
                Location = abcArea.Location,
                Size = abcArea.Size
            };

            // The ABC area record is copied and renumbered from the ABC area table; paste matches
            // it by PosAbcAreaID.
            DbDataRecord graphicControlRecord = configurator.GetAbcAreaRecord(abcArea.PosAbcAreaID).Copy();
            graphicControlRecord["ID"] = configurator.GetNewRecordID(configurator.AbcAreas.DbTableName);

            configurator.AssignEnhancedAbcAreaProperties(copiedAbcArea, graphicControlRecord);

            abcAreaRecords.Add(graphicControlRecord);
            clip.Add(copiedAbcArea);
        }

        public void AddItem(PosDeviceArea deviceArea)
        {
            PosDeviceArea copiedDeviceArea = new PosDeviceArea
            {
                Location = deviceArea.Location,
                Size = deviceArea.Size
            };

            // The device area record is copied and renumbered from the device area table; paste
            // matches it by PosDeviceAreaID.
            DbDataRecord deviceAreaRecord = configurator.GetDeviceAreaRecord(deviceArea.PosDeviceAreaID).Copy();
            deviceAreaRecord["ID"] = configurator.GetNewRecordID(configurator.DeviceAreas.DbTableName);

            configurator.AssignEnhancedDeviceAreaProperties(copiedDeviceArea, deviceAreaRecord);

            deviceAreaRecords.Add(deviceAreaRecord);
            clip.Add(copiedDeviceArea);
        }

        public void AddItem(PosListBox posListBox)
        {
            // No record is kept for a list box, so only these listed visual properties carry over
            // to the copy.
            PosListBox posListBoxClipBoard = new PosListBox() {
                Location = posListBox.Location,
                Size = posListBox.Size,
                ScrollButtonsPercentWidth = posListBox.ScrollButtonsPercentWidth,
                AutoScaleFonts = posListBox.AutoScaleFonts,
                DefaultListBackColor = posListBox.DefaultListBackColor,
                DefaultListAlternateBackColor = posListBox.DefaultListAlternateBackColor,
                DisplaySkinCheckbox = posListBox.DisplaySkinCheckbox
            };
            
            clip.Add(posListBoxClipBoard);
        }

        public void AddItem(Pos2LineDisplay pos2LineDisplay)
        {
            // As with the list box, only location, size, colours and the skin checkbox flag are
            // copied, and nothing is stored in a record list.
            Pos2LineDisplay pos2LineDisplayClipBoard = new Pos2LineDisplay()
            {
                Location = pos2LineDisplay.Location,
                Size = pos2LineDisplay.Size,
                BackColor = pos2LineDisplay.BackColor,
                ForeColor = pos2LineDisplay.ForeColor,
                DisplaySkinCheckbox = pos2LineDisplay.DisplaySkinCheckbox,
            };

            clip.Add(pos2LineDisplayClipBoard);
        }
       
        /// <summary>
        /// Valid indexes run from 0 to ItemsCount - 1; any other index makes List throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Control GetControl(int index)
        {
            return clip[index];
        }

        /// <summary>
        /// Dispatches on the runtime type, testing in the order below so the first match wins; a
        /// null or unlisted control returns null instead of throwing, so callers must check the
        /// result.
        /// </summary>
        public Control GetPasteControl(Control ctrl)
        {
            if (ctrl is PosButton2)
            {
                return GetPasteControl((PosButton2)ctrl);
            }

            if (ctrl is PosInfoPanel)
            {
                return GetPasteControl((PosInfoPanel)ctrl);
            }

            if (ctrl is PosGraphicControl)
            {
                return GetPasteControl((PosGraphicControl)ctrl);
            }

            if (ctrl is PosAbcArea)
            {
                return GetPasteControl((PosAbcArea)ctrl);
            }

            if (ctrl is PosDeviceArea)
            {
                return GetPasteControl((PosDeviceArea)ctrl);
            }

            if (ctrl is PosListBox)
            {
                return GetPasteControl((PosListBox)ctrl);
            }

            if (ctrl is Pos2LineDisplay)
            {
                return GetPasteControl((Pos2LineDisplay)ctrl);
            }

            // Unsupported type
            return null;
        }

        /// <summary>
        /// Example: copying a button with KeyID 7 stores a record with a new ID, say 42, and the
        /// clipboard button must carry KeyID 42. Pasting finds record 42, copies it under another
        /// new ID such as 43 and adds that copy to Keys. A second paste of the same item gets yet
        /// another ID.
        /// </summary>
        private Control GetPasteControl(PosButton2 button)
        {
            PosButton2 newButton = new PosButton2() {
                Location = button.Location,
                Size = button.Size
            };

            DbDataRecord oldRecord = null;
            foreach (DbDataRecord record in keyRecords)
            {
                if (record.ID == button.KeyID)
                {
                    oldRecord = record;
                    break;
                }
            }

            // Reached when the button was not produced by this clipboard or when Clean ran after
            // it was copied.
            if (oldRecord == null)
            {
                throw new ApplicationException(Trl.T("Unable to obtain control for paste operation"));
            }

            // The stored record is copied again for each paste, so it stays unchanged and each
            // paste requests its own ID instead of reusing 42.
            DbDataRecord newRecord = oldRecord.Copy();
            newRecord["ID"] = configurator.GetNewRecordID(configurator.Keys.DbTableName);
            
            // When bitType is 16, the pasted record is moved to the layer shown now; otherwise it
            // keeps the layer_num copied from the source.
            if (configurator.bitType == 16)
            {
                newRecord["layer_num"] = configurator.CurrentLayer;
            }

            // Properties are assigned from the new record first, then the record is added to the
            // key table, and then the button's location and size are set through the configurator.
            configurator.AssignEnhancedKeyProperties(newButton, newRecord);
            configurator.Keys.AddRecord(newRecord);
            configurator.SetEnhancedButtonLocationSize(newButton);
            return newButton;
        }

        private Control GetPasteControl(PosInfoPanel panel)
        {
            PosInfoPanel newPanel = new PosInfoPanel
            {
                Location = panel.Location,
                Size = panel.Size
            };

            // Same lookup as for buttons, keyed on the clipboard panel's PanelID.
            DbDataRecord oldRecord = null;
            foreach (DbDataRecord infoRecord in infoRecords)
            {
                if (infoRecord.ID == panel.PanelID)
                {
                    oldRecord = infoRecord;
                    break;
                }
            }

            if (oldRecord == null)
            {
                throw new ApplicationException(Trl.T("Unable to obtain control for paste operation"));
            }

            DbDataRecord newRecord = oldRecord.Copy();
            newRecord["ID"] = configurator.GetNewRecordID(configurator.InfoPanels.DbTableName);
            
            if (configurator.bitType == 16)
            {
                newRecord["layer_num"] = configurator.CurrentLayer;
            }

            configurator.AssignEnhancedPanelProperties(newPanel, newRecord);
            configurator.InfoPanels.AddRecord(newRecord);
            configurator.SetInfoPanelLocationSize(newPanel);
            return newPanel;
        }

        private Control GetPasteControl(PosGraphicControl graphic)
        {
            PosGraphicControl newGraphic = new PosGraphicControl
            {
                Location = graphic.Location,
                Size = graphic.Size
            };

            // Looks up the stored record by the clipboard control's GraphicID; a miss throws
            // below.
            DbDataRecord oldRecord = null;
            foreach (DbDataRecord graphicRecord in graphicRecords)
            {
                if (graphicRecord.ID == graphic.GraphicID)
                {
                    oldRecord = graphicRecord;
                    break;
                }
            }

            if (oldRecord == null)
            {
                throw new ApplicationException(Trl.T("Unable to obtain control for paste operation"));
            }

            DbDataRecord newRecord = oldRecord.Copy();
            newRecord["ID"] = configurator.GetNewRecordID(configurator.GraphicControls.DbTableName);
            
            if (configurator.bitType == 16)
            {
                newRecord["layer_num"] = configurator.CurrentLayer;
            }

            configurator.AssignEnhancedGraphicProperties(newGraphic, newRecord);
            configurator.GraphicControls.AddRecord(newRecord);
            configurator.SetGraphicControlLocationSize(newGraphic);
            // Only pasted graphics get this flag set, and it is set after location and size have
            // been applied.
            newGraphic.SkipBackgroundPaint = true;

            return newGraphic;
        }

        private Control GetPasteControl(PosAbcArea abcArea)
        {
            PosAbcArea newArea = new PosAbcArea
            {
                Location = abcArea.Location,
                Size = abcArea.Size
            };

            // Looks up the stored ABC area record by PosAbcAreaID.
            DbDataRecord oldRecord = null;
            foreach (DbDataRecord abcAreaRecord in abcAreaRecords)
            {
                if (abcAreaRecord.ID == abcArea.PosAbcAreaID)
                {
                    oldRecord = abcAreaRecord;
                    break;
                }
            }

            if (oldRecord == null)
            {
                throw new ApplicationException(Trl.T("Unable to obtain control for paste operation"));
            }

            DbDataRecord newRecord = oldRecord.Copy();
            newRecord["ID"] = configurator.GetNewRecordID(configurator.AbcAreas.DbTableName);

            if (configurator.bitType == 16)
            {
                newRecord["layer_num"] = configurator.CurrentLayer;
            }

            configurator.AssignEnhancedAbcAreaProperties(newArea, newRecord);
            configurator.AbcAreas.AddRecord(newRecord);
            configurator.SetAbcAreaLocationSize(newArea);

            return newArea;
        }

        private Control GetPasteControl(PosDeviceArea deviceArea)
        {
            PosDeviceArea newArea = new PosDeviceArea
            {
                Location = deviceArea.Location,
                Size = deviceArea.Size
            };

            // Looks up the stored device area record by PosDeviceAreaID.
            DbDataRecord oldRecord = null;
            foreach (DbDataRecord deviceAreaRecord in deviceAreaRecords)
            {
                if (deviceAreaRecord.ID == deviceArea.PosDeviceAreaID)
                {
                    oldRecord = deviceAreaRecord;
                    break;
                }
            }

            if (oldRecord == null)
            {
                throw new ApplicationException(Trl.T("Unable to obtain control for paste operation"));
            }

            DbDataRecord newRecord = oldRecord.Copy();
            newRecord["ID"] = configurator.GetNewRecordID(configurator.DeviceAreas.DbTableName);

            if (configurator.bitType == 16)
            {
                newRecord["layer_num"] = configurator.CurrentLayer;
            }

            configurator.AssignEnhancedDeviceAreaProperties(newArea, newRecord);
            configurator.DeviceAreas.AddRecord(newRecord);
            configurator.SetDeviceAreaLocationSize(newArea);

            return newArea;
        }

        /// <summary>
        /// Returns another control with the same visual properties; nothing is added to a table and
        /// no lookup can fail.
        /// </summary>
        private Control GetPasteControl(PosListBox posListBox)
        {
            PosListBox newPosListBox = new PosListBox()
            {
                Location = posListBox.Location,
                Size = posListBox.Size,
                ScrollButtonsPercentWidth = posListBox.ScrollButtonsPercentWidth,
                AutoScaleFonts = posListBox.AutoScaleFonts,
                DefaultListBackColor = posListBox.DefaultListBackColor,
                DefaultListAlternateBackColor = posListBox.DefaultListAlternateBackColor,
                DisplaySkinCheckbox = posListBox.DisplaySkinCheckbox
            };

            return newPosListBox;
        }

        private Control GetPasteControl(Pos2LineDisplay pos2LineDisplay)
        {
            // Builds a fresh display from the clipboard one, with no record, ID or layer handling.
            Pos2LineDisplay pos2LineDisplayClipBoard = new Pos2LineDisplay()
            {
                Location = pos2LineDisplay.Location,
                Size = pos2LineDisplay.Size,
                ForeColor = pos2LineDisplay.ForeColor,
                BackColor = pos2LineDisplay.BackColor,
                DisplaySkinCheckbox = pos2LineDisplay.DisplaySkinCheckbox
            };

            return pos2LineDisplayClipBoard;
        }
    }
}
