/*
 * Edits popup layer records through the form's shared dbController, with a grid of web popup items
 * for the selected layer bound to the same controller. The Refresh button rebuilds those items
 * from the layer's popup keys and ABC areas. It queries both sources, asks for confirmation,
 * deletes the layer's existing items, inserts new numbered rows, then reloads the grid. While the
 * user edits grid cells, a validation handler keeps each item to at most one of article, comment
 * or ABC area.
 */
namespace Plugin.WebOrderAndDelivery.Admin
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using QUAVORIX.Admin;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.SharedData.DbData;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;

    /// <summary>
    /// Edits POPUP_LAYERS records; the popup items grid is a child table linked by POPUP_LAYER_ID
    /// and ordered by line_num.
    /// </summary>
    public class InjectionPopupLayersForm : FormBase
    {
        private IContainer components;

        /// <summary>
        /// Child grid on the same dbController as the form, so its rows follow the selected layer;
        /// UpdatePopupItemsGrid writes to its table directly and then reloads it.
        /// </summary>
        private DbGrid grdPopupItems;

        private DevExpress.XtraTab.XtraTabPage tabWebOrderAndDelivery;

        private GroupControl gcArticleItems;

        private GridView vwPopupItems;

        /// <summary>
        /// Bound to the selected layer's ZENSARO_DEFAULT_PATTERN_CODE field through dbController.
        /// </summary>
        private DbTextEdit edDefaultWebPatterCode;

        private QUAVORIXLabelControl lblDefaultWebPatterCode;

        private SimpleButton btnRefresWebItemsGrid;

        private DevExpress.XtraTab.XtraTabControl tabControl;

        private DevExpress.XtraTab.XtraTabPage pgZensaroPopupLayers;

        public InjectionPopupLayersForm()
        {
            this.InitializeComponent();
        }

        private void btnRefresWebItemsGrid_Click(object sender, EventArgs e)
        {
            // The rebuild needs exactly one layer; with none or several selected the click does
            // nothing.
            if (this.dbController.SelectedRecords.RecordCount == 1)
            {
                // The layer id comes from the controller's current selection, so the rebuild
                // targets the layer the form shows.
                this.UpdatePopupItemsGrid(SafeConvert.ToInt32(this.dbController.SelectedRecords["ID"]));
            }
        }

        /// <summary>
        /// The layer id is an int placed straight into every SQL string here, and all inserts and
        /// the delete are separate calls.
        /// </summary>
        private void UpdatePopupItemsGrid(int popupLayerID)
        {
            // Function 2 rows carry an article id and function 29 rows a comment id in data_id;
            // other popup key functions are ignored.
            string sql = $"select enhanced_popup_keys.function_num, enhanced_popup_keys.data_id, articles.ond_is_for_take_away FROM enhanced_popup_keys LEFt JOIN articles ON (articles.id = enhanced_popup_keys.data_id) WHERE enhanced_popup_keys.popup_layer_id = {popupLayerID} AND enhanced_popup_keys.function_num in (2, 29)";
            DataTable dataTable = Globals.SelectDataTable(sql);
            sql = string.Format("SELECT abc_area_id\r\n               FROM popup_abc_areas\r\n               WHERE popup_layer_id = {0}", popupLayerID);
            DataTable abcAreaItems = Globals.SelectDataTable(sql);
            // Nothing is deleted when both sources are empty, so an empty layer keeps its current
            // web items.
            if (dataTable.Rows.Count == 0 && abcAreaItems.Rows.Count == 0)
            {
                QUAVORIXMessageBox.Show(Trl.T("No items found to be added"), Trl.T("Error"), MessageBoxButtons.OK);
            }
            else
            {
                if (QUAVORIXMessageBox.Show(Trl.T("Would you like to update the web items grid?"), Trl.T("Web configuration"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // Existing web items for the layer are wiped before rebuilding, so any manual
                // edits in the grid are lost once the user confirms.
                sql = $"DELETE FROM ZENSARO_POPUP_ITEMS WHERE POPUP_LAYER_ID = {popupLayerID}";
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                // Line numbers run 1..n across both loops: popup keys first, then ABC areas, so
                // area rows always follow article and comment rows.
                int lineNumber = 1;
                // Worked example: keys give a take-away article, a non-take-away article and a
                // comment, then two ABC areas; lines become 1, (skipped, counter back to 2), 2,
                // then 3 and 4.
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    DbDataRecord dbDataRecord = new DbDataRecord("ZENSARO_POPUP_ITEMS");
                    dbDataRecord["LINE_NUM"] = lineNumber++;
                    dbDataRecord["POPUP_LAYER_ID"] = popupLayerID;
                    // The query only returns functions 2 and 29, so each row reaching here either
                    // inserts or gives back its line number.
                    switch (SafeConvert.ToInt32(dataRow["function_num"]))
                    {
                        case 2:
                            // Only take-away articles are copied; a missing article row from the
                            // left join yields null, which converts to false and is skipped.
                            if (SafeConvert.ToBoolean(dataRow["ond_is_for_take_away"], defaultValue: false))
                            {
                                dbDataRecord["ARTICLE_ID"] = dataRow["DATA_ID"];
                                Globals.InsertRecord(ref dbDataRecord, true);
                            }
                            else
                            {
                                // A skipped article must not consume a line number, so the counter
                                // is rolled back to keep LINE_NUM contiguous.
                                lineNumber--;
                            }
                            break;
                        case 29:
                            dbDataRecord["COMMENT_ID"] = dataRow["DATA_ID"];
                            Globals.InsertRecord(ref dbDataRecord, true);
                            break;
                    }
                }
                foreach (DataRow abcAreaRow in abcAreaItems.Rows)
                {
                    DbDataRecord abcAreaRecord = new DbDataRecord("ZENSARO_POPUP_ITEMS");
                    abcAreaRecord["LINE_NUM"] = lineNumber++;
                    abcAreaRecord["POPUP_LAYER_ID"] = popupLayerID;
                    // Unlike article and comment ids, which are copied as read, the area id is
                    // converted to an int first.
                    abcAreaRecord["ABC_AREA_ID"] = SafeConvert.ToInt32(abcAreaRow["abc_area_id"]);
                    Globals.InsertRecord(ref abcAreaRecord, true);
                }
                // Reloads the grid so the inserted rows appear; they were written directly, not
                // through the grid.
                this.grdPopupItems.DbController.Update();
            }
        }

        /// <summary>
        /// Rejects an edit when the focused row ends up with more than one of article, comment or
        /// ABC area set. Values are read from the stored row, except for the column being edited,
        /// where the value being typed is counted.
        /// </summary>
        private void vwPopupItems_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // The row comes from the focused handle; if no data row exists there, the count stays
            // 0 and the edit passes.
            DataRow dataRow = (sender as GridView).GetDataRow((sender as GridView).FocusedRowHandle);
            // With no focused column this is null, no field matches, and only stored values are
            // counted.
            string editedField = (sender as GridView).FocusedColumn?.FieldName;
            int num = 0;
            if (dataRow != null)
            {
                if (HasPopupItemValue(dataRow, "ARTICLE_ID", editedField, e.Value))
                {
                    num++;
                }
                if (HasPopupItemValue(dataRow, "COMMENT_ID", editedField, e.Value))
                {
                    num++;
                }
                if (HasPopupItemValue(dataRow, "ABC_AREA_ID", editedField, e.Value))
                {
                    num++;
                }
            }
            // Example: the stored row has an article and the user types a comment id; the count
            // reaches 2 and the edit is rejected. Clearing a field to null counts it as empty, so
            // a row can be switched by first clearing the old type.
            if (num > 1)
            {
                e.ErrorText = Trl.T("Only one type is allowed Article or Comment or AbcArea");
                e.Valid = false;
            }
        }

        private static bool HasPopupItemValue(DataRow dataRow, string fieldName, string editedField, object editedValue)
        {
            // Case-insensitive matching lets the column's FieldName differ in case from the names
            // passed in; null and DBNull both mean empty, and any other value counts as set.
            object value = string.Equals(fieldName, editedField, StringComparison.OrdinalIgnoreCase) ? editedValue : dataRow[fieldName];
            return value != null && value != DBNull.Value;
        }

        /// <summary>
        /// Releases the designer container before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds the form to POPUP_LAYERS and the grid to the items table through ForeignKeyField
        /// and OrderBy. The article lookup only lists take-away articles, matching the filter the
        /// rebuild uses. The grid's navigator hides its append, edit, remove and move buttons,
        /// leaving a custom export button.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.pgZensaroPopupLayers = new DevExpress.XtraTab.XtraTabPage();
            this.edDefaultWebPatterCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDefaultWebPatterCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcArticleItems = new DevExpress.XtraEditors.GroupControl();
            this.grdPopupItems = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPopupItems = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnRefresWebItemsGrid = new DevExpress.XtraEditors.SimpleButton();
            this.tabWebOrderAndDelivery = new DevExpress.XtraTab.XtraTabPage();
            ((ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pgZensaroPopupLayers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDefaultWebPatterCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcArticleItems)).BeginInit();
            this.gcArticleItems.SuspendLayout();
            ((ISupportInitialize)(this.grdPopupItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPopupItems)).BeginInit();
            base.SuspendLayout();
            this.pnlControls.Controls.Add((System.Windows.Forms.Control)this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            this.dbController.DbTableName = "POPUP_LAYERS";
            this.tabControl.Location = new System.Drawing.Point(0, 5);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.pgZensaroPopupLayers;
            this.tabControl.Size = new System.Drawing.Size(682, 556);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[1]
            {
            this.pgZensaroPopupLayers
            });
            this.pgZensaroPopupLayers.Controls.Add(this.edDefaultWebPatterCode);
            this.pgZensaroPopupLayers.Controls.Add(this.lblDefaultWebPatterCode);
            this.pgZensaroPopupLayers.Controls.Add(this.gcArticleItems);
            this.pgZensaroPopupLayers.Controls.Add(this.btnRefresWebItemsGrid);
            this.pgZensaroPopupLayers.Name = "pgZensaroPopupLayers";
            this.pgZensaroPopupLayers.Size = new System.Drawing.Size(676, 528);
            this.pgZensaroPopupLayers.Text = "Web Order And Delivery";
            this.edDefaultWebPatterCode.DbController = this.dbController;
            this.edDefaultWebPatterCode.DbFieldName = "ZENSARO_DEFAULT_PATTERN_CODE";
            this.edDefaultWebPatterCode.EditValue = "";
            this.edDefaultWebPatterCode.LabelControl = this.lblDefaultWebPatterCode;
            this.edDefaultWebPatterCode.Location = new System.Drawing.Point(161, 22);
            this.edDefaultWebPatterCode.Name = "edDefaultWebPatterCode";
            this.edDefaultWebPatterCode.Size = new System.Drawing.Size(94, 20);
            this.edDefaultWebPatterCode.TabIndex = 16;
            this.lblDefaultWebPatterCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDefaultWebPatterCode.Appearance.Options.UseBackColor = true;
            this.lblDefaultWebPatterCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDefaultWebPatterCode.Location = new System.Drawing.Point(14, 17);
            this.lblDefaultWebPatterCode.Name = "lblDefaultWebPatterCode";
            this.lblDefaultWebPatterCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDefaultWebPatterCode.Size = new System.Drawing.Size(143, 26);
            this.lblDefaultWebPatterCode.TabIndex = 17;
            this.lblDefaultWebPatterCode.Text = "Default Pattern Code";
            this.lblDefaultWebPatterCode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.gcArticleItems.Controls.Add((System.Windows.Forms.Control)this.grdPopupItems);
            this.gcArticleItems.Location = new System.Drawing.Point(10, 59);
            this.gcArticleItems.Name = "gcArticleItems";
            this.gcArticleItems.Size = new System.Drawing.Size(656, 242);
            this.gcArticleItems.TabIndex = 8;
            this.gcArticleItems.Text = "Web article items";
            this.grdPopupItems.CanMerge = false;
            this.grdPopupItems.ChildGrids = new DbGrid[0];
            this.grdPopupItems.DbColumns.AddRange(new GridColumnData[4]
            {
            new GridColumnData("LINE_NUM", "Line num", null, DbSearchMode.Like, null, "", null, useTreeSearch: false, 2147483647, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, temporary: false, DbSortMode.Default),
            new GridColumnData("COMMENT_ID", "Comment", new string[2]
            {
                "SELECT c.id, c.code, c.description",
                "FROM comments c"
            }, DbSearchMode.Like, null, "", null, useTreeSearch: false, 2147483647, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, temporary: false, DbSortMode.Default),
            new GridColumnData("ARTICLE_ID", "Article", new string[4]
            {
                "SELECT a.id, a.code, a.description",
                "FROM articles a",
                "WHERE ond_is_for_take_away = 1",
                "!!VisibilityChildFilter"
            }, DbSearchMode.Like, null, "", null, useTreeSearch: false, 2147483647, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, temporary: false, DbSortMode.Default),
            new GridColumnData("ABC_AREA_ID", "ABC Area", new string[3]
            {
                "SELECT abc.id, abc.code, abc.description",
                "FROM abc_areas abc",
                "!!VisibilityChildFilter"
            }, DbSearchMode.Like, null, "", null, useTreeSearch: false, 2147483647, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, temporary: false, DbSortMode.Default)
            });
            this.grdPopupItems.DbController = this.dbController;
            this.grdPopupItems.DbTableName = "ZENSARO_POPUP_ITEMS";
            this.grdPopupItems.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grdPopupItems.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPopupItems.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPopupItems.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPopupItems.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPopupItems.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPopupItems.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPopupItems.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPopupItems.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[1]
            {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")
            });
            this.grdPopupItems.ForeignKeyField = "POPUP_LAYER_ID";
            this.grdPopupItems.Location = new System.Drawing.Point(2, 24);
            this.grdPopupItems.MainView = this.vwPopupItems;
            this.grdPopupItems.Name = "grdPopupItems";
            this.grdPopupItems.OrderBy = "line_num";
            this.grdPopupItems.Size = new System.Drawing.Size(652, 216);
            this.grdPopupItems.TabIndex = 6;
            this.grdPopupItems.UseEmbeddedNavigator = true;
            this.grdPopupItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[1]
            {
            this.vwPopupItems
            });
            this.vwPopupItems.GridControl = this.grdPopupItems;
            this.vwPopupItems.Name = "vwPopupItems";
            this.vwPopupItems.OptionsCustomization.AllowFilter = false;
            this.vwPopupItems.OptionsCustomization.AllowGroup = false;
            this.vwPopupItems.OptionsDetail.AllowExpandEmptyDetails = true;
            this.vwPopupItems.OptionsMenu.EnableColumnMenu = false;
            this.vwPopupItems.OptionsMenu.EnableFooterMenu = false;
            this.vwPopupItems.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPopupItems.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPopupItems.OptionsView.EnableAppearanceOddRow = true;
            this.vwPopupItems.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPopupItems.OptionsView.ShowGroupPanel = false;
            this.vwPopupItems.ValidatingEditor += vwPopupItems_ValidatingEditor;
            this.btnRefresWebItemsGrid.Location = new System.Drawing.Point(551, 14);
            this.btnRefresWebItemsGrid.Name = "btnRefresWebItemsGrid";
            this.btnRefresWebItemsGrid.Size = new System.Drawing.Size(115, 34);
            this.btnRefresWebItemsGrid.TabIndex = 18;
            this.btnRefresWebItemsGrid.Text = "Refresh";
            this.btnRefresWebItemsGrid.Click += btnRefresWebItemsGrid_Click;
            this.tabWebOrderAndDelivery.Name = "tabWebOrderAndDelivery";
            this.tabWebOrderAndDelivery.Size = new System.Drawing.Size(0, 0);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(884, 561);
            base.Name = "InjectionPopupLayersForm";
            this.Text = "InjectionForm";
            ((ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pgZensaroPopupLayers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDefaultWebPatterCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcArticleItems)).EndInit();
            this.gcArticleItems.ResumeLayout(false);
            ((ISupportInitialize)(this.grdPopupItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPopupItems)).EndInit();
            base.ResumeLayout(false);
        }
    }
}
