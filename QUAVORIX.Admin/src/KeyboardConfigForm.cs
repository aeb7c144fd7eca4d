/*
 * Copies what the user set in the key, info panel, graphic, ABC area and device area designer
 * forms into DbDataRecord rows, and finds or creates those rows in the configuration's tables. The
 * Get...Record methods return an existing row by ID (or by key number and layer), or build a new
 * one. A new row gets a temporary negative ID from GetNewRecordID, gets the current layer on
 * layered board types, is reset through the matching Clean...Parameters call and is added to its
 * table; the Copy... methods then fill it from the open form. Texts are language-aware: the main
 * column is written only when it is empty or the main language is being edited, and the current
 * LanguageID gets its own row in a child translations table. Scheduling rows and device-type rows
 * are kept in step with the form as child tables: matched rows are updated, new ones are added and
 * rows the form no longer lists are deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class KeyboardConfig : IDisposable
    {
        #region Auxiliary
        /// <summary>
        /// Writes the standard key designer's values into keyRecord, including a translation row
        /// for the current language and the scheduling child rows. Graphical fields are written
        /// only when SetGraphicalAttributes is set. The record is expected to come from one of the
        /// GetKeyRecord overloads.
        /// </summary>
        internal void CopyDefinition(DbDataRecord keyRecord)
        {
            // The button text is read once and used both for the main key_text column and for the
            // translation row below.
            string text = this.designerForm.GetButtonText();
            //Set definition values
            keyRecord["function_num"] = this.designerForm.GetFunction();
            keyRecord["data_id"] = this.designerForm.GetParameter();
            keyRecord["secondary_data_id"] = this.designerForm.GetParameter2();
            //Set standard language value
            if (keyRecord["key_text"].ToString().Length == 0 ||
                this.LanguageID == this.mainLanguageID)
            {
                // The main column is overwritten only when it is empty or the main language is
                // being edited. Example: main language 1, LanguageID 2, key_text "Tea": the column
                // keeps "Tea" and the new text goes only into the language-2 translation row; with
                // key_text empty, the column would take the new text as well.
                keyRecord["key_text"] = text;
            }
            //Manage translations
            if (this.LanguageID != 0)
            {
                // A LanguageID of 0 skips translations entirely. Otherwise the translations child
                // table is created on first use and linked to the key through key_id, so later
                // calls on this record find it.
                DbDataTable tblTranslations = keyRecord.GetTable(this.TranslationsTableName);
                if (tblTranslations == null)
                {
                    tblTranslations = new DbDataTable(this.TranslationsTableName) { ForeignKeyField = "key_id" };
                    keyRecord.AddTable(tblTranslations);
                }
                // Key translation rows are identified by language_id alone, so there is one row
                // per language. A missing row is added with id 0, the value every new child row in
                // this file starts with.
                DbDataRecord traslationRec = tblTranslations.GetRecordByFieldValue("language_id", this.LanguageID);
                if (traslationRec == null)
                {
                    traslationRec = new DbDataRecord(this.TranslationsTableName);
                    traslationRec["language_id"] = this.LanguageID;
                    traslationRec["id"] = 0;
                    tblTranslations.AddRecord(traslationRec);
                }
                // The translation row is updated whenever LanguageID is not 0, also when the main
                // language is being edited. The main language therefore ends up with both the
                // column value and its own translation row.
                traslationRec["key_text"] = text;
            }
            //Force update on lookup
            keyRecord["text_lookup"] = this.designerForm.GetFunctionText();
            //Set rest information
            keyRecord["access_level"] = this.designerForm.GetAccessLevel();
            // Colours, font, expansion and bitmap are copied only when SetGraphicalAttributes is
            // true; otherwise the record keeps its existing values for these columns.
            if (this.SetGraphicalAttributes)
            {
                keyRecord["fg_color"] = this.designerForm.GetForeColor();
                keyRecord["bg_color"] = this.designerForm.GetBackColor();
                keyRecord["border_color"] = this.designerForm.GetBorderColor();
                keyRecord["font_name"] = this.designerForm.GetFontName();
                keyRecord["font_size"] = this.designerForm.GetFontSize();
                keyRecord["font_attributes"] = this.designerForm.GetFontStyle();
                keyRecord["expanded_x"] = this.designerForm.GetExpandedX();
                keyRecord["expanded_y"] = this.designerForm.GetExpandedY();
                keyRecord["bitmap_id"] = this.designerForm.GetBitmapID();
                keyRecord["bitmap_position"] = (int)this.designerForm.GetImagePosition();
            }
            //Set scheduling informations
            if (!String.IsNullOrEmpty(this.SchedulingTableName))
            {
                // This block is skipped when no scheduling table name is set. Like the
                // translations table, the scheduling child table is created on demand and linked
                // by key_id.
                DbDataTable tblScheduling = keyRecord.GetTable(this.SchedulingTableName);
                if (tblScheduling == null)
                {
                    tblScheduling = new DbDataTable(this.SchedulingTableName) { ForeignKeyField = "key_id" };
                    keyRecord.AddTable(tblScheduling);
                }
                // Scheduling rows are kept in step with the form by difference: every existing row
                // ID is collected here, each row the form still lists is crossed off, and whatever
                // is left is deleted after the loop. Example: rows 5 (date A) and 7 (date B) exist
                // and the form lists A and C; row 5 is updated, a row for C is added, and 7 stays
                // in the list and is deleted.
                List<int> schedulingIDs = new List<int>();
                foreach (DbDataRecord schedulingRec in tblScheduling)
                {
                    schedulingIDs.Add(schedulingRec.ID);
                }
                // The loop walks the form's scheduling entries by index, from 0 to
                // GetSchedulingNumber() - 1, and each getter below takes that same index.
                int nbScheduling = this.designerForm.SchedulingHelper.GetSchedulingNumber();
                for (int nbCurrSched = 0; nbCurrSched < nbScheduling; nbCurrSched++)
                {
                    // Entries without a date (null or DBNull.Value) are skipped. They neither
                    // create a row nor keep an existing row from being deleted.
                    object dateValue = this.designerForm.SchedulingHelper.GetSchedulingDate(nbCurrSched);
                    if (dateValue != null && dateValue != DBNull.Value)
                    {
                        // from_date is the key that matches the form's entries to existing rows.
                        // If two entries share a date, the second one updates the same row again.
                        DbDataRecord schedulingRec = tblScheduling.GetRecordByFieldValue("from_date", dateValue);
                        //Create record if not found
                        if (schedulingRec == null)
                        {
                            // A new scheduling row starts with id 0 and an empty key_text, so the
                            // empty-text rule below always fills its main text.
                            schedulingRec = new DbDataRecord(this.SchedulingTableName);
                            schedulingRec["from_date"] = dateValue;
                            schedulingRec["id"] = 0;
                            schedulingRec["key_text"] = "";
                            tblScheduling.AddRecord(schedulingRec);
                        }
                        else
                        {
                            // Crossing the ID off here is what keeps the matched row out of the
                            // deletion loop.
                            schedulingIDs.Remove(schedulingRec.ID);
                        }
                        schedulingRec["function_num"] = this.designerForm.SchedulingHelper.GetSchedulingFunctionNum(nbCurrSched);
                        schedulingRec["data_id"] = this.designerForm.SchedulingHelper.GetSchedulingParameter(nbCurrSched);
                        schedulingRec["secondary_data_id"] = this.designerForm.SchedulingHelper.GetSchedulingParameter2(nbCurrSched);
                        //Set standard language value
                        if (schedulingRec["key_text"].ToString().Length == 0 ||
                            String.IsNullOrEmpty(this.SchedulingTranslationsTableName) ||
                            this.LanguageID == this.mainLanguageID
                        )
                        {
                            // This follows the same rule as the key text, with one addition:
                            // without a scheduling translations table, the main column is the only
                            // place for the text, so it is always overwritten.
                            schedulingRec["key_text"] = this.designerForm.SchedulingHelper.GetSchedulingText(nbCurrSched);
                        }
                        //Manage translations
                        if (!String.IsNullOrEmpty(this.SchedulingTranslationsTableName) && this.LanguageID != 0)
                        {
                            // Scheduling translations need both a table name and a non-zero
                            // LanguageID. Their child table is linked through scheduling_id and
                            // holds one row per language_id.
                            DbDataTable tblTranslations = schedulingRec.GetTable(this.SchedulingTranslationsTableName);
                            if (tblTranslations == null)
                            {
                                tblTranslations = new DbDataTable(this.SchedulingTranslationsTableName) { ForeignKeyField = "scheduling_id" };
                                schedulingRec.AddTable(tblTranslations);
                            }
                            DbDataRecord traslationRec = tblTranslations.GetRecordByFieldValue("language_id", this.LanguageID);
                            if (traslationRec == null)
                            {
                                traslationRec = new DbDataRecord(this.SchedulingTranslationsTableName);
                                traslationRec["language_id"] = this.LanguageID;
                                traslationRec["id"] = 0;
                                tblTranslations.AddRecord(traslationRec);
                            }
                            traslationRec["key_text"] = this.designerForm.SchedulingHelper.GetSchedulingText(nbCurrSched);
                        }
                    }
                }
                // Deletes, by ID, the rows whose from_date no longer appears among the form's
                // dated entries.
                foreach (int schedulingID in schedulingIDs)
                {
                    tblScheduling.DeleteRecord(schedulingID);
                }
            }
        }

        /// <summary>
        /// Enhanced-designer counterpart of CopyDefinition. It uses the same text, translation and
        /// scheduling handling but reads from enhancedDesignerForm, and it always writes the
        /// graphical fields, including corners, borders, shadow, fill mode and image size mode.
        /// </summary>
        internal void CopyEnhKeyDefinition(DbDataRecord keyRecord)
        {

            #region CopyDefinition

            // Read once, so the main column and the translation row get the same text.
            string text = this.enhancedDesignerForm.GetButtonText();
            //Set definition values
            keyRecord["function_num"] = this.enhancedDesignerForm.GetFunction();
            keyRecord["data_id"] = this.enhancedDesignerForm.GetParameter();
            keyRecord["secondary_data_id"] = this.enhancedDesignerForm.GetParameter2();
            //Set standard language value
            if (keyRecord["key_text"].ToString().Length == 0 ||
                this.LanguageID == this.mainLanguageID)
            {
                // Same main-language rule as in CopyDefinition: the column changes only when it is
                // empty or the main language is being edited.
                keyRecord["key_text"] = text;
            }
            //Manage translations
            if (this.LanguageID != 0)
            {
                DbDataTable tblTranslations;
                // The translations table is created when the record has no child table at all, or
                // when it has other child tables but not the translations table.
                if (keyRecord.TablesCount == 0 || keyRecord.GetTable(this.TranslationsTableName) == null)
                {
                    tblTranslations = new DbDataTable(this.TranslationsTableName) { ForeignKeyField = "key_id" };
                    keyRecord.AddTable(tblTranslations);
                }
                else
                {
                    tblTranslations = keyRecord.GetTable(this.TranslationsTableName);
                }
                // There is one translation row per language_id; a missing one is added with id 0.
                DbDataRecord traslationRec = tblTranslations.GetRecordByFieldValue("language_id", this.LanguageID);
                if (traslationRec == null)
                {
                    traslationRec = new DbDataRecord(this.TranslationsTableName);
                    traslationRec["language_id"] = this.LanguageID;
                    traslationRec["id"] = 0;
                    tblTranslations.AddRecord(traslationRec);
                }
                traslationRec["key_text"] = text;
            }
            //Force update on lookup
            keyRecord["text_lookup"] = this.enhancedDesignerForm.GetFunctionText();
            //Set rest information
            keyRecord["access_level"] = this.enhancedDesignerForm.GetAccessLevel();
            keyRecord["fg_color"] = this.enhancedDesignerForm.GetForeColor();
            keyRecord["bg_color"] = this.enhancedDesignerForm.GetBackColor();
            keyRecord["border_color"] = this.enhancedDesignerForm.GetBorderColor();
            keyRecord["font_name"] = this.enhancedDesignerForm.FontName;
            keyRecord["font_size"] = this.enhancedDesignerForm.FontSize;
            keyRecord["font_attributes"] = this.enhancedDesignerForm.GetFontStyle();
            keyRecord["bitmap_id"] = this.enhancedDesignerForm.GetBitmapID();
            keyRecord["bitmap_position"] = (int)this.enhancedDesignerForm.GetImagePosition();
            keyRecord["bitmap_sizemode"] = (int)this.enhancedDesignerForm.GetImageSizeMode();
            keyRecord["corner_topleft"] = this.enhancedDesignerForm.GetCornerRoundedTopLeft();
            keyRecord["corner_topright"] = this.enhancedDesignerForm.GetCornerRoundedTopRight();
            keyRecord["corner_bottomleft"] = this.enhancedDesignerForm.GetCornerRoundedBottomLeft();
            keyRecord["corner_bottomright"] = this.enhancedDesignerForm.GetCornerRoundedBottomRight();
            keyRecord["corner_radius"] = this.enhancedDesignerForm.GetCornerRadius();
            keyRecord["draw_borders"] = this.enhancedDesignerForm.GetDrawAllBorders();
            keyRecord["left_border"] = this.enhancedDesignerForm.GetLeftBorder();
            keyRecord["top_border"] = this.enhancedDesignerForm.GetTopBorder();
            keyRecord["right_border"] = this.enhancedDesignerForm.GetRightBorder();
            keyRecord["bottom_border"] = this.enhancedDesignerForm.GetBottomBorder();
            keyRecord["border_width"] = this.enhancedDesignerForm.GetBorderWidth();
            keyRecord["draw_shadow"] = this.enhancedDesignerForm.GetDrawShadow();
            // Transparency is kept only together with an image. When GetBitmapID returns
            // DBNull.Value, the column is set to DBNull.Value too, whatever the form's
            // transparency value.
            keyRecord["bitmap_transparency"] = this.enhancedDesignerForm.GetBitmapID() != DBNull.Value ? this.enhancedDesignerForm.GetBitmapTransparency() : DBNull.Value;
            keyRecord["text_area"] = this.enhancedDesignerForm.GetTextArea();
            keyRecord["fill_mode"] = (int)this.enhancedDesignerForm.GetFillMode();
            // apply_skin is written only when skins are in use; otherwise the column keeps its
            // previous value.
            if (this.SkinsInUse)
            {
                keyRecord["apply_skin"] = this.enhancedDesignerForm.GetSkinApplied();
            }
            #endregion

            //Set scheduling informations
            if (!String.IsNullOrEmpty(this.SchedulingTableName))
            {
                // From here on, the scheduling handling matches CopyDefinition step for step:
                // collect the existing IDs, update or create a row for each dated entry by
                // from_date, then delete the IDs left over.
                DbDataTable tblScheduling = keyRecord.GetTable(this.SchedulingTableName);
                if (tblScheduling == null)
                {
                    tblScheduling = new DbDataTable(this.SchedulingTableName) { ForeignKeyField = "key_id" };
                    keyRecord.AddTable(tblScheduling);
                }
                List<int> schedulingIDs = new List<int>();
                foreach (DbDataRecord schedulingRec in tblScheduling)
                {
                    schedulingIDs.Add(schedulingRec.ID);
                }
                int nbScheduling = this.enhancedDesignerForm.SchedulingHelper.GetSchedulingNumber();
                for (int nbCurrSched = 0; nbCurrSched < nbScheduling; nbCurrSched++)
                {
                    object dateValue = this.enhancedDesignerForm.SchedulingHelper.GetSchedulingDate(nbCurrSched);
                    if (dateValue != null && dateValue != DBNull.Value)
                    {
                        DbDataRecord schedulingRec = tblScheduling.GetRecordByFieldValue("from_date", dateValue);
                        //Create record if not found
                        if (schedulingRec == null)
                        {
                            schedulingRec = new DbDataRecord(this.SchedulingTableName);
                            schedulingRec["from_date"] = dateValue;
                            schedulingRec["id"] = 0;
                            schedulingRec["key_text"] = "";
                            tblScheduling.AddRecord(schedulingRec);
                        }
                        else
                        {
                            schedulingIDs.Remove(schedulingRec.ID);
                        }
                        schedulingRec["function_num"] = this.enhancedDesignerForm.SchedulingHelper.GetSchedulingFunctionNum(nbCurrSched);
                        schedulingRec["data_id"] = this.enhancedDesignerForm.SchedulingHelper.GetSchedulingParameter(nbCurrSched);
                        schedulingRec["secondary_data_id"] = this.enhancedDesignerForm.SchedulingHelper.GetSchedulingParameter2(nbCurrSched);
                        //Set standard language value
                        if (schedulingRec["key_text"].ToString().Length == 0 ||
                            String.IsNullOrEmpty(this.SchedulingTranslationsTableName) ||
                            this.LanguageID == this.mainLanguageID
                        )
                        {
                            schedulingRec["key_text"] = this.enhancedDesignerForm.SchedulingHelper.GetSchedulingText(nbCurrSched);
                        }
                        //Manage translations
                        if (!String.IsNullOrEmpty(this.SchedulingTranslationsTableName) && this.LanguageID != 0)
                        {
                            DbDataTable tblTranslations = schedulingRec.GetTable(this.SchedulingTranslationsTableName);
                            if (tblTranslations == null)
                            {
                                tblTranslations = new DbDataTable(this.SchedulingTranslationsTableName) { ForeignKeyField = "scheduling_id" };
                                schedulingRec.AddTable(tblTranslations);
                            }
                            DbDataRecord traslationRec = tblTranslations.GetRecordByFieldValue("language_id", this.LanguageID);
                            if (traslationRec == null)
                            {
                                traslationRec = new DbDataRecord(this.SchedulingTranslationsTableName);
                                traslationRec["language_id"] = this.LanguageID;
                                traslationRec["id"] = 0;
                                tblTranslations.AddRecord(traslationRec);
                            }
                            traslationRec["key_text"] = this.enhancedDesignerForm.SchedulingHelper.GetSchedulingText(nbCurrSched);
                        }
                    }
                }
                foreach (int schedulingID in schedulingIDs)
                {
                    tblScheduling.DeleteRecord(schedulingID);
                }
            }
        }

        /// <summary>
        /// Copies the enhanced info panel form into a panel record. Body text and title text go
        /// through SetLanguageTxtValue, so they follow the same main-language rule as keys. Their
        /// translations, however, are rows keyed by language and field name in
        /// InfoPanelsTranslationsTableName.
        /// </summary>
        private void CopyEnhPanelDefinition(DbDataRecord keyRecord)
        {
            //Set definition values
            keyRecord["function_num"] = this.enhancedInfoDefinitionForm.GetFunction();
            keyRecord["data_id"] = this.enhancedInfoDefinitionForm.GetParameter();
            //Set standard language value and manage translations
            SetLanguageTxtValue(keyRecord, InfoPanelsTranslationsTableName, "text", SafeConvert.ToString(this.enhancedInfoDefinitionForm.GetText()));

            //Set rest information
            keyRecord["border_style"] = enhancedInfoDefinitionForm.GetBorderStyle();

            keyRecord["text_lookup"] = this.enhancedInfoDefinitionForm.GetFunctionText();
            // A title_position of 0 is treated as no title: the title columns are all set to
            // DBNull.Value. Any other value writes the title text (through the translation logic)
            // together with the title colours and font.
            keyRecord["title_position"] = this.enhancedInfoDefinitionForm.GetTitlePosition();
            if (enhancedInfoDefinitionForm.GetTitlePosition() != 0)
            {
                //Set standard language value and manage translations
                SetLanguageTxtValue(keyRecord, InfoPanelsTranslationsTableName, "title_text", this.enhancedInfoDefinitionForm.GetTitleText());

                keyRecord["title_bg_color"] = this.enhancedInfoDefinitionForm.GetTitleBackColor();
                keyRecord["title_fg_color"] = this.enhancedInfoDefinitionForm.GetTitleForeColor();
                keyRecord["title_font_name"] = this.enhancedInfoDefinitionForm.GetTitleFontName();
                keyRecord["title_font_size"] = this.enhancedInfoDefinitionForm.GetTitleFontSize();
                keyRecord["title_font_attributes"] = this.enhancedInfoDefinitionForm.GetTitleFontStyle();

            }
            else
            {
                // Clears only the main title_text column; title translation rows already in the
                // child table are not touched here.
                keyRecord["title_text"] = DBNull.Value;
                keyRecord["title_bg_color"] = DBNull.Value;
                keyRecord["title_fg_color"] = DBNull.Value;
                keyRecord["title_font_name"] = DBNull.Value;
                keyRecord["title_font_size"] = DBNull.Value;
                keyRecord["title_font_attributes"] = DBNull.Value;
            }
            // Body colours and font are written whether or not a title is shown.
            keyRecord["fg_color"] = this.enhancedInfoDefinitionForm.GetBodyForeColor();
            keyRecord["bg_color"] = this.enhancedInfoDefinitionForm.GetBodyBackColor();
            keyRecord["border_color"] = this.enhancedInfoDefinitionForm.GetBorderColor();
            keyRecord["font_name"] = this.enhancedInfoDefinitionForm.GetBodyFontName();
            keyRecord["font_size"] = this.enhancedInfoDefinitionForm.GetBodyFontSize();
            keyRecord["font_attributes"] = this.enhancedInfoDefinitionForm.GetBodyFontStyle();
            keyRecord["bitmap_id"] = this.enhancedInfoDefinitionForm.GetBitmapID();
            keyRecord["bitmap_position"] = this.enhancedInfoDefinitionForm.GetImagePosition();
            // As for keys, apply_skin is copied only when skins are in use.
            if (this.SkinsInUse)
            {
                keyRecord["apply_skin"] = this.enhancedInfoDefinitionForm.GetSkinApplied();
            }
        }

        /// <summary>
        /// Set a value for a field, according to current language, managing translations if needed (by adding or updating translation record).
        /// </summary>
        /// <param name="dbrInfoPanel">Parent record</param>
        /// <param name="tblNameTranslations">Name of translation table</param>
        /// <param name="fldName">Name of field in main table (description of field is used as translation key)</param>
        /// <param name="txtValue">Value of field</param>
        private void SetLanguageTxtValue(DbDataRecord dbrInfoPanel, string tblNameTranslations, string fldName, string txtValue)
        {
            //Set standard language value
            if (dbrInfoPanel[fldName].ToString().Length == 0 ||
                this.LanguageID == this.mainLanguageID)
            {
                // Same rule as key_text: the main column changes only when it is empty or the main
                // language is being edited.
                dbrInfoPanel[fldName] = txtValue;
            }
            //Manage translations
            if (this.LanguageID != 0 && !String.IsNullOrEmpty(tblNameTranslations))
            {
                // Translations need a non-zero LanguageID and a table name. The child table is
                // created on demand and linked through parent_id, whereas the key tables use
                // key_id.
                DbDataTable tblTranslations = dbrInfoPanel.GetTable(tblNameTranslations);
                if (tblTranslations == null)
                {
                    tblTranslations = new DbDataTable(tblNameTranslations) { ForeignKeyField = "parent_id" };
                    dbrInfoPanel.AddTable(tblTranslations);
                }
                // An empty or null value removes the translation row for this field and language
                // instead of storing an empty text, so GetLanguageTxtValue falls back to the main
                // column. Example: clearing the title in language 2 deletes the language-2
                // TITLE_TEXT row.
                if (!String.IsNullOrEmpty(txtValue))
                {
                    // Passing true makes GetTranslationRec add a row (field name upper-cased, id
                    // 0) when none exists, so with a non-empty fldName the result is not null
                    // here.
                    DbDataRecord traslationRec = GetTranslationRec(tblTranslations, fldName, true);
                    traslationRec["description"] = txtValue;
                }
                else
                {
                    DbDataRecord traslationRec = GetTranslationRec(tblTranslations, fldName, false);
                    if (traslationRec != null)
                    {
                        // The row is removed through its ID.
                        tblTranslations.DeleteRecord(traslationRec.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Get a value for a field, according to current language, managing translations
        /// </summary>
        /// <param name="dbrInfoPanel">Parent record</param>
        /// <param name="tblNameTranslations">Name of translation table</param>
        /// <param name="fldName">Name of field in main table (description of field is used as translation key)</param>
        /// <returns>Value for current language</returns>
        private string GetLanguageTxtValue(DbDataRecord dbrInfoPanel, string tblNameTranslations, string fldName)
        {
            // Uses the instance's current LanguageID and mainLanguageID.
            return GetLanguageTxtValue(dbrInfoPanel, tblNameTranslations, fldName, LanguageID, mainLanguageID);
        }

        /// <summary>
        /// Get a value for a field, according to language specified, managing translations
        /// </summary>
        /// <param name="dbrInfoPanel">Parent record</param>
        /// <param name="tblNameTranslations">Name of translation table</param>
        /// <param name="fldName">Name of field in main table (description of field is used as translation key)</param>
        /// <returns>Value for current language</returns>
        static public string GetLanguageTxtValue(DbDataRecord dbrInfoPanel, string tblNameTranslations, string fldName, int LanguageID, int mainLanguageID)
        {
            // The empty string is what is returned for a null record or for a record without
            // fldName.
            string txtValue = "";
            if (dbrInfoPanel?.FieldPresent(fldName) == true)
            {
                txtValue = dbrInfoPanel[fldName].ToString();
                // Only a non-main language looks for a translation. If the child table, the row or
                // its description is missing, the main column value is kept. Example: main
                // language 1, language 2, text "Menu" and a language-2 TEXT row "Carte" gives
                // "Carte"; without that row it gives "Menu".
                if (LanguageID != mainLanguageID)
                {
                    DbDataRecord translDescr = GetTranslationRec(dbrInfoPanel.GetTable(tblNameTranslations), fldName, false, LanguageID);
                    if (translDescr?.FieldPresent("description") == true)
                    {
                        txtValue = translDescr["description"].ToString();
                    }
                }
            }
            return txtValue;
        }

        /// <summary>
        /// Get the translation record for a specific field name (key)
        /// </summary>
        /// <param name="tblTranslations">Table of translations</param>
        /// <param name="fldName">Field name to search</param>
        /// <param name="createWhenNotFound">If true, create a new record</param>
        /// <returns>Translation record</returns>
        private DbDataRecord GetTranslationRec(DbDataTable tblTranslations, string fldName, bool createWhenNotFound)
        {
            // Uses the instance's current LanguageID.
            return GetTranslationRec(tblTranslations, fldName, createWhenNotFound, LanguageID);
        }

        /// <summary>
        /// Get the translation record for a specific field name (key)
        /// </summary>
        /// <param name="tblTranslations">Table of translations</param>
        /// <param name="fldName">Field name to search</param>
        /// <param name="createWhenNotFound">If true, create a new record</param>
        /// <param name="LanguageID">Language ID to search</param>
        /// <returns>Translation record</returns>
        static public DbDataRecord GetTranslationRec(DbDataTable tblTranslations, string fldName, bool createWhenNotFound, int LanguageID)
        {
            DbDataRecord translDescr = null;
            // A null table or an empty fldName returns null, even when createWhenNotFound is true.
            if (tblTranslations != null && !string.IsNullOrEmpty(fldName))
            {
                // A linear scan: the first row with the same language_id and a field_name equal to
                // fldName, compared after upper-casing both sides, wins.
                for (int i = 0; i < tblTranslations.RecordCount; i++)
                {
                    DbDataRecord tempTransl = tblTranslations.GetRecord(i);
                    if (SafeConvert.ToInt32(tempTransl["language_id"]) == LanguageID &&
                        (SafeConvert.ToString(tempTransl["field_name"])).ToUpper() == fldName.ToUpper())
                    {
                        translDescr = tempTransl;
                        break;
                    }
                }
                // A new row stores the field name upper-cased and id 0. It is added to the table
                // at once, so a later lookup on the same table finds it.
                if (translDescr == null & createWhenNotFound)
                {
                    translDescr = new DbDataRecord(tblTranslations.DbTableName);
                    translDescr["language_id"] = LanguageID;
                    translDescr["field_name"] = fldName.ToUpper();
                    translDescr["id"] = 0;
                    tblTranslations.AddRecord(translDescr);
                }
            }
            return translDescr;
        }

        #endregion Auxiliary
        #region Auxiliary for enhanced screen

        /// <summary>
        /// Copies the graphic control form's type, colours, radius, arrow, direction and border
        /// width straight into the record; no translation or child tables are involved.
        /// </summary>
        void CopyEnhGraphicDefinition(DbDataRecord graphicRecord)
        {
            graphicRecord["graphic_type"] = this.enhancedGraphicDefinitionForm.GetGraphicType();
            graphicRecord["border_color"] = this.enhancedGraphicDefinitionForm.GetBorderColor();
            graphicRecord["fill_color"] = this.enhancedGraphicDefinitionForm.GetFillColor();
            graphicRecord["radius"] = this.enhancedGraphicDefinitionForm.GetRadius();
            graphicRecord["arrow_shape"] = this.enhancedGraphicDefinitionForm.GetArrowShape();
            graphicRecord["line_direction"] = this.enhancedGraphicDefinitionForm.GetLineDirection();
            graphicRecord["border_width"] = this.enhancedGraphicDefinitionForm.GetBorderWidth();
        }

        /// <summary>
        /// Copies the chosen logical ABC area. apply_skin is written only when the record has that
        /// field, rather than depending on SkinsInUse as it does for keys and panels.
        /// </summary>
        void CopyEnhAbcAreaDefinition(DbDataRecord abcAreaRecord)
        {
            abcAreaRecord["abc_area_id"] = this.enhancedAbcAreaDefinitionForm.GetLogicalAbcArea();
            if (abcAreaRecord.FieldPresent("apply_skin"))
            {
                abcAreaRecord["apply_skin"] = this.enhancedAbcAreaDefinitionForm.GetApplySkinAbcArea();
            }
        }

        /// <summary>
        /// Copies the device area form's general settings into record and brings its device-type
        /// child rows in line with the form's DeviceTypes list.
        /// </summary>
        void CopyEnhDeviceArea(DbDataRecord record)
        {
            #region General settings
            // An unset background colour is stored as DBNull.Value.
            if (!enhancedDevDefinitionForm.DeviceAreaBackgroundColor.HasValue)
            {
                record["bg_color"] = DBNull.Value;
            }
            else
            {
                record["bg_color"] = enhancedDevDefinitionForm.DeviceAreaBackgroundColor;
            }
            record["font_name"] = enhancedDevDefinitionForm.DeviceAreaFontName;
            record["font_size"] = enhancedDevDefinitionForm.DeviceAreaFontSize;
            record["font_attributes"] = (int)enhancedDevDefinitionForm.DeviceAreaFontStyle;
            record["fg_color"] = enhancedDevDefinitionForm.DeviceAreaForegroundColor;
            record["image_size"] = enhancedDevDefinitionForm.DeviceAreaImageSize;
            record["ok_color"] = enhancedDevDefinitionForm.DeviceAreaOkColor;
            record["ok_color_opacity"] = enhancedDevDefinitionForm.DeviceAreaOkOpacity;
            record["warning_color"] = enhancedDevDefinitionForm.DeviceAreaWarningColor;
            record["warning_color_opacity"] = enhancedDevDefinitionForm.DeviceAreaWarningOpacity;
            record["error_color"] = enhancedDevDefinitionForm.DeviceAreaErrorColor;
            record["error_color_opacity"] = enhancedDevDefinitionForm.DeviceAreaErrorOpacity;
            #endregion
            #region Device types
            // The device-type section runs only when the record has its child table, which
            // GetDeviceAreaRecord attaches to every device area it creates.
            var devicesTable = record.GetTable(DeviceAreaItems.DbTableName);
            if (devicesTable != null)
            {
                foreach (var item in enhancedDevDefinitionForm.DeviceTypes)
                {
                    // Existing rows are matched by device_type, compared as Int32 against the
                    // item's value. Only device types present in DeviceTypes are examined; any
                    // other rows are left untouched.
                    DbDataRecord currRec = devicesTable.GetRecords().FirstOrDefault(i => SafeConvert.ToInt32(i["device_type"]) == SafeConvert.ToInt32(item.Item.Value));
                    // Selected items are created or updated; unselected ones have their row
                    // deleted if it exists. Example: rows exist for types 1 and 3, and the form
                    // selects 1 and 2 and lists 3 unselected; row 1 is updated, a row for 2 is
                    // added and row 3 is deleted.
                    if (item.Selected)
                    {
                        if (currRec == null)
                        {
                            currRec = new DbDataRecord(devicesTable.DbTableName);
                            currRec[devicesTable.PrimaryKeyFieldName] = 0;
                            // The new row is linked through the table's foreign key field to
                            // record.ID. For a device area created by GetDeviceAreaRecord, that is
                            // the negative temporary ID from GetNewRecordID.
                            currRec[devicesTable.ForeignKeyField] = record.ID;
                            devicesTable.AddRecord(currRec);
                        }
                        currRec["device_type"] = SafeConvert.ToInt32(item.Item.Value);
                        currRec["order_num"] = item.OrderNum;
                        currRec["show_text"] = item.ShowText;
                        // A null device text and a null custom bitmap are stored as DBNull.Value.
                        if (item.DeviceText == null)
                        {
                            currRec["device_text"] = DBNull.Value;
                        }
                        else
                        {
                            currRec["device_text"] = item.DeviceText;
                        }
                        if (item.CustomBitmapID == null)
                        {
                            currRec["custom_bitmap_id"] = DBNull.Value;
                        }
                        else
                        {
                            currRec["custom_bitmap_id"] = item.CustomBitmapID;
                        }
                    }
                    else
                    {
                        if (currRec != null)
                        {
                            devicesTable.DeleteRecord(currRec);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Finds the Keys row for a key number (for bitType 1, also for the layer); the first
        /// matching row wins. When none matches, a row with ID 0 is created, given key_num (and
        /// layer_num for bitType 1), reset through CleanKeyParameters and added, so the caller
        /// always gets a record. Unlike GetKeyRecord(int), this new row does not take a temporary
        /// negative ID.
        /// </summary>
        private DbDataRecord GetKeyRecord(int keyNum, int layerNum)
        {
            DbDataRecord keyRecord = null;
            for (int i = 0; i < this.Keys.RecordCount; i++)
            {
                DbDataRecord tempRec = this.Keys.GetRecord(i);
                if (Convert.ToInt32(tempRec["key_num"]) == keyNum)
                {
                    // For other bit types, key_num alone identifies a key and layer_num is not
                    // read.
                    if (this.bitType != 1 || Convert.ToInt32(tempRec["layer_num"]) == layerNum)
                    {
                        keyRecord = tempRec;
                        break;
                    }
                }
            }
            if (keyRecord == null)
            {
                keyRecord = new DbDataRecord(this.Keys.DbTableName) { ID = 0 };
                keyRecord["key_num"] = keyNum;
                if (this.bitType == 1)
                {
                    keyRecord["layer_num"] = layerNum;
                }
                CleanKeyParameters(keyRecord);
                this.Keys.AddRecord(keyRecord);
            }
            return keyRecord;
        }

        internal DbDataRecord GetBitmapRecord(int bitmapID)
        {
            // Queries the bitmaps table by ID through Globals.Server on the Globals.DbAlias
            // database; the integer ID is formatted straight into the SQL text.
            return Globals.Server.SelectRecord(Globals.DbAlias, String.Format("SELECT * FROM bitmaps WHERE ID={0}", bitmapID));
        }

        /// <summary>
        /// Returns the Keys row with keyID, or a new row when keyID is 0 or is not found. The
        /// requested ID is not reused: a missing ID 12 yields a new row with the next temporary
        /// negative ID, for example -1, which is then reset through CleanKeyParameters and added to
        /// Keys.
        /// </summary>
        internal DbDataRecord GetKeyRecord(int keyID)
        {
            DbDataRecord keyRecord = null;
            if (keyID != 0)
            {
                // An ID of 0 skips the lookup and always produces a new record.
                keyRecord = this.Keys.GetRecordByID(keyID);
            }
            if (keyRecord == null)
            {
                keyRecord = new DbDataRecord(this.Keys.DbTableName);
                keyID = this.GetNewRecordID(this.Keys.DbTableName);
                keyRecord.ID = keyID;
                // bitType 1 and enhanced touch boards are layered, so their new keys are placed on
                // CurrentLayer; other bit types leave layer_num unset.
                if (this.bitType == 1 || this.bitType == KeyboardConfig.bitEnhancedTouch)
                {
                    keyRecord["layer_num"] = this.CurrentLayer;
                }
                CleanKeyParameters(keyRecord);
                this.Keys.AddRecord(keyRecord);
            }
            return keyRecord;
        }

        /// <summary>
        /// Same find-or-create pattern as GetKeyRecord(int), applied to the InfoPanels table; the
        /// layer is set only for the enhanced touch bit type.
        /// </summary>
        internal DbDataRecord GetInfoPanelRecord(int panelID)
        {
            DbDataRecord panelRec = null;
            if (panelID != 0)
            {
                panelRec = this.InfoPanels.GetRecordByID(panelID);
            }
            if (panelRec == null)
            {
                panelRec = new DbDataRecord(this.InfoPanels.DbTableName);
                panelID = this.GetNewRecordID(this.InfoPanels.DbTableName);
                panelRec.ID = panelID;
                if (this.bitType == KeyboardConfig.bitEnhancedTouch)
                {
                    panelRec["layer_num"] = this.CurrentLayer;
                }
                CleanPanelParameters(panelRec);
                this.InfoPanels.AddRecord(panelRec);
            }
            return panelRec;
        }

        /// <summary>
        /// Same find-or-create pattern applied to GraphicControls, with the layer set only for
        /// enhanced touch.
        /// </summary>
        internal DbDataRecord GetGraphicControlRecord(int graphicID)
        {
            DbDataRecord graphicRec = null;
            if (graphicID != 0)
            {
                graphicRec = this.GraphicControls.GetRecordByID(graphicID);
            }
            if (graphicRec == null)
            {
                graphicRec = new DbDataRecord(this.GraphicControls.DbTableName);
                graphicID = this.GetNewRecordID(this.GraphicControls.DbTableName);
                graphicRec.ID = graphicID;
                if (this.bitType == KeyboardConfig.bitEnhancedTouch)
                {
                    graphicRec["layer_num"] = this.CurrentLayer;
                }
                CleanGraphicParameters(graphicRec);
                this.GraphicControls.AddRecord(graphicRec);
            }
            return graphicRec;
        }

        /// <summary>
        /// Same find-or-create pattern applied to AbcAreas, with the layer set only for enhanced
        /// touch.
        /// </summary>
        internal DbDataRecord GetAbcAreaRecord(int abcAreaID)
        {
            DbDataRecord abcAreaRec = null;
            if (abcAreaID != 0)
            {
                abcAreaRec = this.AbcAreas.GetRecordByID(abcAreaID);
            }
            if (abcAreaRec == null)
            {
                abcAreaRec = new DbDataRecord(this.AbcAreas.DbTableName);
                abcAreaID = this.GetNewRecordID(this.AbcAreas.DbTableName);
                abcAreaRec.ID = abcAreaID;
                if (this.bitType == KeyboardConfig.bitEnhancedTouch)
                {
                    abcAreaRec["layer_num"] = this.CurrentLayer;
                }
                CleanAbcAreaParameters(abcAreaRec);
                this.AbcAreas.AddRecord(abcAreaRec);
            }
            return abcAreaRec;
        }

        /// <summary>
        /// Same find-or-create pattern applied to DeviceAreas. A new device area also gets a copy
        /// of the DeviceAreaItems table as a child table, which CopyEnhDeviceArea needs before it
        /// can add device-type rows.
        /// </summary>
        internal DbDataRecord GetDeviceAreaRecord(int deviceAreaID)
        {
            DbDataRecord deviceArea = null;
            if (deviceAreaID != 0)
            {
                deviceArea = DeviceAreas.GetRecordByID(deviceAreaID);
            }
            if (deviceArea == null)
            {
                deviceArea = new DbDataRecord(this.DeviceAreas.DbTableName);
                deviceArea.AddTable(this.DeviceAreaItems.Copy(false, false));
                deviceAreaID = this.GetNewRecordID(this.DeviceAreas.DbTableName);
                deviceArea.ID = deviceAreaID;
                if (this.bitType == KeyboardConfig.bitEnhancedTouch)
                {
                    deviceArea["layer_num"] = this.CurrentLayer;
                }
                CleanDeviceAreaParameters(deviceArea);
                this.DeviceAreas.AddRecord(deviceArea);
            }
            return deviceArea;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Hands out temporary IDs for new records, counting down per table from -1: the first call
        /// for a table returns -1, the next -2, and so on. idTable holds the last ID given out for
        /// each table, keyed by the lower-cased name, so "Keys" and "keys" share one counter. These
        /// IDs are never 0, the value the Get...Record methods treat as a request for a new record.
        /// </summary>
        public int GetNewRecordID(string tableName)
        {
            tableName = tableName.ToLower();
            // A missing entry means no ID has been handed out yet for this table, so the counter
            // starts at -1.
            object objid = idTable[tableName];
            int newId = -1;
            if (objid != null)
            {
                newId = Convert.ToInt32(objid);
                // Example: idTable holds -3 for this table, so the new ID is -4, which is stored
                // back for the next call.
                newId--;
            }
            idTable[tableName] = newId;
            return newId;
        }
        #endregion
    }
}
