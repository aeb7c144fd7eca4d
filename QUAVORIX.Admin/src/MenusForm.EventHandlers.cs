using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms.SwapManager;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class MenusForm : FormBase
    {
        private IContainer components;

        /// <summary>Fills the price grid with the price levels the menu's visibility allows.</summary>
        private ArticlesAndMenusPriceHelper pricelevelHelper;

        /// <summary>Lets a plug-in fill its own price columns, as on the articles form.</summary>
        public ArticlesForm.LoadExtraPriceFieldsDelegate OnLoadExtraPriceFields;

        public MenusForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        protected internal virtual void AssignExtraPriceFields(DbDataRecord sourceRecord, DataRow targetRow)
        {
            OnLoadExtraPriceFields?.Invoke(sourceRecord, targetRow);
        }

        #region Form

        private void MenusForm_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;
            tabControl.SelectedTabPageIndex = 0;
            pricelevelHelper = new ArticlesAndMenusPriceHelper(this, grdPrices, edCode, medDescription, cbReferenceShop);
            // An admin shop fixes the reference shop; otherwise any shop (or none) may be chosen.
            cbReferenceShop.Nullable = true;
            cbReferenceShop.FillComboBox();
            if (Admin.AdminShop != null)
            {
                cbReferenceShop.DbValue = Admin.AdminShop.ID;
                cbReferenceShop.Enabled = false;
            }
            ShowPricelevels();
        }

        private void MenusForm_SelectionChanged()
        {
            EnableDisableControls();
            // A menu cannot be swapped with itself.
            if (dbController.SelectedRecords.RecordCount > 0 && grdMenuSwaps.RepositoryItems["SWAP_MENU_ID"] is GridSearchComboBox swapCombo)
                swapCombo.ComboFillSql.AdditionalConditions = string.Format(" AND {0}.id != {1} ", dbController.DbSearchTableAlias, SafeConvert.ToInt32(dbController.SelectedRecords["id"]));
        }

        private void MenusForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            ApplySpecialSortToSearchGrid("GROUP_CODE", DbSortMode.Default);
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
        }

        /// <summary>The dietary grid is saved with the menu, so its changes count as well.</summary>
        private void MenusForm_BeforeLeaveRow(ref bool isDataModified)
        {
            if (!isDataModified)
                isDataModified = grdDietary.IsDataModified();
        }

        /// <summary>
        /// Read-only menus (of another visibility) can be looked at only; barcodes are edited for
        /// one menu at a time; swaps only while the menu can be swapped.
        /// </summary>
        private void EnableDisableControls()
        {
            bool readOnly = IsSelectionReadOnly();
            foreach (Control tab in tabControl.TabPages)
                ToggleAllControls(tab, readOnly);
            grdBarcodes.Enabled = btnCreateNewBarcode.Enabled = !readOnly && dbController.SelectedRecords.RecordCount <= 1;
            SkipDisabledControlsCheck = readOnly;
            gbMenuSwaps.Enabled = edCanSwap.Checked;
            if (!Admin.LoyaltyBundleActive)
                chkPromoBehaviour.Enabled = false;
            AutoMenuGeneration_CheckedChanged(null, null);
        }

        private void ToggleAllControls(Control parentControl, bool readOnly)
        {
            foreach (Control control in parentControl.Controls)
            {
                if (control == cbReferenceShop && Admin.AdminShop != null)
                    continue;
                if (control is DbTextEdit textBox)
                    textBox.ReadOnly = readOnly;
                else if (control is IDbControl || control is DevExpress.XtraEditors.SimpleButton)
                    control.Enabled = !readOnly;
                ToggleAllControls(control, readOnly);
            }
        }

        #endregion

        #region DbController

        private void DbController_AfterInsert(DbDataRecord record)
        {
            SwapManager.MirrorItem(record, SwapType.Menu);
        }

        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            vwBarcodes.ClearColumnErrors();
            ShowPricelevels();
            cbMenuType_SelectedIndexChanged(null, null);
            EnableDisableControls();
        }

        private void dbController_AfterSetupControls()
        {
            vwMenuItems.Columns["ORDER_NUM"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            vwMenuSecItems.Columns["ORDER_NUM"].VisibleIndex = -1;
        }

        private void dbController_ClearExtraControls()
        {
            if (Admin.AdminShop == null)
                cbReferenceShop.DbValue = DBNull.Value;
            ShowPricelevels();
            if (!Admin.LoyaltyBundleActive)
                chkPromoBehaviour.Enabled = false;
            cbNoDiscSupp.DbValue = DBNull.Value;
        }

        /// <summary>The checks stop at the first problem, so one problem is reported at a time.</summary>
        private bool dbController_CheckUserInput()
        {
            return ValidateMenuItems() && ValidateBarcodes();
        }

        /// <summary>Empty combos take their first choice, so a new menu carries no unset values.</summary>
        private bool dbController_BeforeInsert()
        {
            foreach (DbComboBox combo in new[] { cbMenuType, cbNoDiscSupp, cbBlockMenuDeconstruction })
                if (combo.SelectedIndex < 0 && combo.Properties.Items.Count > 0)
                    combo.SelectedIndex = 0;
            return CheckAutoMenuGeneration();
        }

        private bool dbController_BeforeUpdate()
        {
            return CheckAutoMenuGeneration();
        }

        /// <summary>A menu generated from its articles needs a menu price.</summary>
        private bool CheckAutoMenuGeneration()
        {
            if (!chkAutoMenuGeneration.Checked)
                return true;
            for (int i = 0; i < vwPrices.DataRowCount; i++)
                if (vwPrices.GetDataRow(i)?["PRICE"] is object price && price != DBNull.Value && price.ToString() != "")
                    return true;
            QUAVORIXMessageBox.Show(this, Trl.T("A menu generated from articles needs a menu price"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Swaps are synchronised while the swap tab is open: orphans go, the swaps of a menu that
        /// can no longer be swapped go if the user agrees, and the menu is mirrored.
        /// </summary>
        private void dbController_AfterUpdate(DbDataRecord record)
        {
            if (tabControl.SelectedTabPage != tabMenuSwaps)
                return;
            SwapManager.DeleteOrphanRecords(SwapType.Menu, record);
            if (!edCanSwap.Checked && QUAVORIXMessageBox.Show(Trl.T("Do you want to delete the already associated swap items ?"), Trl.T("Deleting..."),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                SwapManager.DeleteDisabledRecords(SwapType.Menu, record);
            SwapManager.MirrorItem(record, SwapType.Menu);
        }

        private void dbController_CustomizeSearch(SqlParser sql)
        {
            if (chkExtendedSearch.Checked && cbVisibilityCriteria.DbValue != DBNull.Value)
                sql.AdditionalConditions += VisibilityAnalyser.GetCompatibleVisibilities(cbVisibilityCriteria.DbValue?.ToString() ?? string.Empty);
        }

        /// <summary>The menu items keep their order numbers without gaps: 1, 2, 3 ...</summary>
        private void dbController_SaveExtraRecordData(DbDataRecord record)
        {
            DbDataTable items = record.TablesCount > 0 ? record.GetTable(grdMenuItems.DbTableName) : null;
            if (items == null)
                return;
            var ordered = new System.Collections.Generic.List<DbDataRecord>(items.GetRecords());
            ordered.Sort((a, b) => SafeConvert.ToInt32(a["ORDER_NUM"]).CompareTo(SafeConvert.ToInt32(b["ORDER_NUM"])));
            for (int i = 0; i < ordered.Count; i++)
                if (SafeConvert.ToInt32(ordered[i]["ORDER_NUM"]) != i + 1)
                    ordered[i]["ORDER_NUM"] = i + 1;
        }

        #endregion

        #region Validations

        /// <summary>
        /// Every menu item is either an article or a popup layer, and a popup layer's minimum
        /// quantity is not above its maximum.
        /// </summary>
        private bool ValidateMenuItems()
        {
            for (int i = 0; i < vwMenuItems.DataRowCount; i++)
            {
                DataRow row = vwMenuItems.GetDataRow(i);
                if (row == null)
                    continue;
                bool article = row["ARTICLE_ID"] != DBNull.Value, popup = row["POPUP_LAYER_ID"] != DBNull.Value;
                string error = article == popup ? Trl.T("A menu item is either an article or a popup layer")
                    : popup && row["POPUP_MIN_QTY"] != DBNull.Value && row["POPUP_MAX_QTY"] != DBNull.Value
                        && SafeConvert.ToDecimal(row["POPUP_MIN_QTY"]) > SafeConvert.ToDecimal(row["POPUP_MAX_QTY"]) ? Trl.T("The minimum quantity is greater than the maximum quantity") : null;
                if (error != null)
                {
                    tabControl.SelectedTabPage = tabMenuItems;
                    vwMenuItems.FocusedRowHandle = i;
                    QUAVORIXMessageBox.Show(this, error, Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>8 and 13 digit barcodes must be valid EAN codes, unless the user goes on anyway.</summary>
        private bool ValidateBarcodes()
        {
            for (int i = 0; i < vwBarcodes.DataRowCount; i++)
            {
                string barCode = vwBarcodes.GetDataRow(i)?["BARCODE"].ToString() ?? "";
                if (barCode.IndexOf("?") < 0 && (barCode.Length == 8 || barCode.Length == 13) && !Util.CheckEANBarcode(barCode))
                {
                    grdBarcodes.SetCellError(i, "BARCODE", Trl.T("This barcode is not a valid EAN barcode"));
                    if (QUAVORIXMessageBox.Show(this, Trl.T("The barcode '{0}' is not a valid barcode\nDo you want to abort the operation?", barCode),
                            Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        return false;
                }
            }
            return true;
        }

        #endregion

        #region Controls

        /// <summary>
        /// Menus calculated from their article prices use the article price and price type of
        /// each item; the other menu types split the menu price.
        /// </summary>
        private void cbMenuType_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool fromArticles = SafeConvert.ToInt32(cbMenuType.DbValue) == 2;
            if (vwMenuItems.Columns["PRICE"] != null)
                vwMenuItems.Columns["PRICE"].Visible = vwMenuItems.Columns["LINE_TYPE"].Visible = fromArticles;
        }

        /// <summary>Price levels and the items offered follow the menu's visibility.</summary>
        private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            ShowPricelevels();
            SqlParser.AddMacro("MenuItemsFilter", cbVisibilityCriteria.DbValue == DBNull.Value ? ""
                : string.Format(VisibilityAnalyser.GetCompatibleVisibilities(cbVisibilityCriteria.DbValue?.ToString() ?? string.Empty), ""));
        }

        private void ShowPricelevels()
        {
            if (pricelevelHelper != null)
                pricelevelHelper.SetPricelevels(vwPrices, pricelevelHelper.GetAllowedPricelevelsFilter(cbVisibilityCriteria.DbValue), null);
        }

        private void cbReferenceShop_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (pricelevelHelper == null)
                return;
            pricelevelHelper.FallbackRowHandlesChains.Clear();
            ShowPricelevels();
        }

        private void chkExtendedSearch_CheckedChanged(object sender, EventArgs e)
        {
            cbVisibilityCriteria.SearchMode = chkExtendedSearch.Checked ? DbSearchMode.Like : DbSearchMode.None;
        }

        /// <summary>Order and validities of the generation apply only to menus generated from articles.</summary>
        private void AutoMenuGeneration_CheckedChanged(object sender, EventArgs e)
        {
            bool generate = chkAutoMenuGeneration.Checked && chkAutoMenuGeneration.Enabled;
            edMenuGenerationOrder.Enabled = cbBlockMenuDeconstruction.Enabled = grdMenuGenerationValidities.Enabled = generate;
        }

        private void edCanSwap_CheckedChanged(object sender, EventArgs e)
        {
            gbMenuSwaps.Enabled = edCanSwap.Checked;
        }

        /// <summary>Fills empty barcode rows with new codes, or adds a new barcode when none is empty.</summary>
        private void btnCreateNewBarcode_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords.RecordCount != 1)
                return;
            vwBarcodes.BeginUpdate();
            try
            {
                bool filled = false;
                for (int i = 0; i < vwBarcodes.DataRowCount; i++)
                {
                    DataRow row = vwBarcodes.GetDataRow(i);
                    string barcode = string.IsNullOrEmpty(SafeConvert.ToString(row["BARCODE"])) ? AdminUtils.GetNewBarcode() : null;
                    if (barcode != null)
                    {
                        row["BARCODE"] = barcode;
                        filled = true;
                    }
                }
                string newBarcode = filled ? null : AdminUtils.GetNewBarcode();
                if (newBarcode != null)
                {
                    vwBarcodes.AddNewRow();
                    vwBarcodes.GetDataRow(GridControl.NewItemRowHandle)["BARCODE"] = newBarcode;
                }
            }
            finally
            {
                vwBarcodes.EndUpdate();
            }
        }

        #endregion

        #region Menu items

        private static int NextOrderNum(GridView view)
        {
            int max = 0;
            for (int i = 0; i < view.DataRowCount; i++)
                max = Math.Max(max, SafeConvert.ToInt32(view.GetDataRow(i)?["ORDER_NUM"]));
            return max + 1;
        }

        private void vwMenuItems_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            DataRow row = vwMenuItems.GetDataRow(e.RowHandle);
            row["ORDER_NUM"] = NextOrderNum(vwMenuItems);
            row["LINE_TYPE"] = 1;
        }

        private void vwMenuSecItems_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            GridView view = (GridView)sender;
            view.GetDataRow(e.RowHandle)["ORDER_NUM"] = NextOrderNum(view);
        }

        /// <summary>
        /// Whether a cell of a menu item row applies: the article columns to article rows, the
        /// popup quantities to popup layer rows.
        /// </summary>
        private bool CellApplies(int rowHandle, string fieldName)
        {
            DataRow row = vwMenuItems.GetDataRow(rowHandle);
            if (row == null)
                return true;
            if (fieldName == "PRICE" || fieldName == "LINE_TYPE" || fieldName == "UOM_UNIT_ID")
                return row["POPUP_LAYER_ID"] == DBNull.Value;
            if (fieldName == "POPUP_MIN_QTY" || fieldName == "POPUP_MAX_QTY")
                return row["ARTICLE_ID"] == DBNull.Value;
            return true;
        }

        private void vwMenuItems_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (!CellApplies(e.RowHandle, e.Column.FieldName))
                e.Appearance.BackColor = SystemColors.Control;
        }

        /// <summary>Popup layer rows (a choice among several items) stand out from article rows.</summary>
        private void vwMenuItems_RowStyle(object sender, RowStyleEventArgs e)
        {
            DataRow row = vwMenuItems.GetDataRow(e.RowHandle);
            if (row != null && row["POPUP_LAYER_ID"] != DBNull.Value)
                e.Appearance.BackColor = Color.LightYellow;
        }

        private void vwMenuItems_ShowingEditor(object sender, CancelEventArgs e)
        {
            e.Cancel = IsSelectionReadOnly() || (vwMenuItems.FocusedColumn != null && !CellApplies(vwMenuItems.FocusedRowHandle, vwMenuItems.FocusedColumn.FieldName));
        }

        private void vwMenuItems_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) => FilterUnitsOfMeasure();

        private void vwMenuItems_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e) => FilterUnitsOfMeasure();

        /// <summary>The unit of measure combo offers the units of the focused row's article.</summary>
        private void FilterUnitsOfMeasure()
        {
            if (!(grdMenuItems.RepositoryItems["UOM_UNIT_ID"] is GridComboBox uomCombo) || uomCombo.ComboFillSql == null)
                return;
            DataRow row = vwMenuItems.GetDataRow(vwMenuItems.FocusedRowHandle);
            int articleID = row == null ? -1 : SafeConvert.ToInt32(row["ARTICLE_ID"], -1);
            uomCombo.ComboFillSql.AdditionalConditions = string.Format(" AND uom_units.uom_group_id = (SELECT uom_group_id FROM articles WHERE id = {0})", articleID);
            uomCombo.FillComboBox();
        }

        /// <summary>Choosing an article clears the popup layer of the row and the other way round.</summary>
        private void vwMenuItems_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            DataRow row = vwMenuItems.GetDataRow(e.RowHandle);
            if (row == null || e.Value == null || e.Value == DBNull.Value)
                return;
            if (e.Column.FieldName == "ARTICLE_ID")
            {
                row["POPUP_LAYER_ID"] = row["POPUP_MIN_QTY"] = row["POPUP_MAX_QTY"] = DBNull.Value;
                row["UOM_UNIT_ID"] = DBNull.Value;
                FilterUnitsOfMeasure();
            }
            else if (e.Column.FieldName == "POPUP_LAYER_ID")
                row["ARTICLE_ID"] = row["UOM_UNIT_ID"] = row["PRICE"] = DBNull.Value;
        }

        #endregion
    }
}
