/*
 * Edits dated price changes for articles and menus. Each kind has a wizard grid that lists current
 * prices for the chosen filters and a modification grid that holds the dated rows. The select
 * button builds SQL from the price-level, visibility, VAT and group filters and loads both wizard
 * grids. It then copies in the changes already pending in the matching modification grid. Editing
 * a wizard cell writes that row back to the modification grid: it adds, updates or deletes the
 * entry for the same item, price level and modification date. The article modification grid also
 * limits its unit-of-measure lookup to the focused article's unit group, which is kept in a
 * per-article cache.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
  public partial class PriceModificationsForm : FormBase
  {
    private bool SetupCompleted;
    protected XtraTabControl tabControl;
    protected XtraTabPage tabMainParameters;
    protected DbGrid grdArticlePriceModifications;
    protected GridView vwArticlePriceModifications;
    protected DbGrid grdArticlePriceWizard;
    protected GridView vwArticlePriceWizard;
    protected XtraTabPage tabWizard;
    private SimpleButton btnApplyModifications;
    protected DbGrid grdMenuPriceModifications;
    protected GridView vwMenuPriceModifications;
    protected DbGrid grdMenuPriceWizard;
    protected GridView vwMenuPriceWizard;
    private Container components;
    private XtraTabControl xtcOperations;
    private XtraTabPage xtpSelection;
    private XtraTabPage xtpCalculation;
    private GroupControl gcArticlesSelection;
    private QUAVORIXLabelControl lblVAT;
    private QUAVORIXLabelControl lblItemGroup;
    private DbComboBox cbVATPos;
    private DbComboBox cbGroupLetter;
    private DbComboBox cbVAT;
    private DbSearchComboBox cbGroup;
    private GroupControl gcGeneralSelection;
    protected DbCheckEdit chkSelectOnlyWithPrice;
    private DbSearchComboBox cbVisibilityCriteria;
    private QUAVORIXLabelControl lblVisibilityCriteria;
    private QUAVORIXLabelControl lblModificationDateTo;
    private QUAVORIXLabelControl lblModificationDate;
    private DbDateEdit edModificationDateTo;
    private DbDateEdit edModificationDate;
    private DbBoundCheckedListBox clbPriceLevel;
    private PanelControl pnlReloadWarning;
    private QUAVORIXLabelControl lblRefreshIcon;
    private QUAVORIXLabelControl lblRefreshWarning;
    private SimpleButton btnSelectArticles;
    private PanelControl pcCalculatePrices;
    private DbTextEdit edRoundFactor;
    private QUAVORIXLabelControl lblRoundFactor;
    private TextEdit edPriceFormula;
    private QUAVORIXLabelControl lblPriceFormula;
    private SimpleButton btnCalculatePrice;
    private GroupControl gdArticlePriceModifications;
    private GroupControl gdMenuPriceModifications;
    /// <summary>
    /// Maps an article id to its unit group id, with 0 when the article has none, so each article's
    /// group is read from the database at most once per form instance.
    /// </summary>
    private readonly System.Collections.Hashtable UomCache = new System.Collections.Hashtable();
    /// <summary>
    /// Group whose units the unit lookup currently lists; -1 means no lookup has been built yet.
    /// </summary>
    private int LastUomGroupId = -1;

    public PriceModificationsForm()
    {
      this.InitializeComponent();
      this.tabControl.SelectedTabPageIndex = 0;
      this.SetupCompleted = false;
    }

    private void PriceModificationsForm_Load(object sender, EventArgs e)
    {
      // New modifications default to starting today with no end date.
      this.edModificationDate.DbValue = DateTime.Now.Date;
      this.edModificationDateTo.DbValue = null;
      this.clbPriceLevel.FillListBox();
      this.cbVisibilityCriteria.Nullable = true;
      this.cbVisibilityCriteria.FillComboBox();
      // FillArticleWizardGrid and FillMenuWizardGrid put this combo's text into the
      // group_{letter}_id column name, so a letter must be selected before any query runs.
      this.cbGroupLetter.SelectedIndex = 0;
      this.cbGroup.PopupControl.AlphanumSortedColumns = new string[1]
      {
        "CODE"
      };
      this.cbGroup.Nullable = true;
      this.cbGroup.FillComboBox();
      this.cbVAT.Nullable = true;
      this.cbVAT.FillComboBox();
      this.edRoundFactor.DbValue = Admin.RoundFactor;
      this.pnlReloadWarning.Visible = false;
      // Checking or unchecking a price level raises the same handler as the other filter controls.
      this.clbPriceLevel.CLB.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.cbsFilter_SelectedIndexChanged);
      // Without full access, all four grids become read-only, the apply button is hidden and the
      // calculation tab is removed, so prices can only be viewed.
      if (Admin.GetPermission("admin_permissions", nameof (PriceModificationsForm)) != Permissions.FullAccess)
      {
        this.btnApplyModifications.Visible = false;
        this.vwArticlePriceModifications.OptionsBehavior.Editable = false;
        this.vwMenuPriceModifications.OptionsBehavior.Editable = false;
        this.vwArticlePriceWizard.OptionsBehavior.Editable = false;
        this.vwMenuPriceWizard.OptionsBehavior.Editable = false;
        this.xtcOperations.TabPages.Remove(this.xtpCalculation);
      }
    }

    /// <summary>
    /// Copies both dates and the price level from the row just above, so consecutive entries share
    /// them.
    /// </summary>
    private void vwPriceModifications_InitNewRow(object sender, InitNewRowEventArgs e)
    {
      GridView gridView = (GridView) sender;
      // A handle at zero or below has no row at handle - 1 to copy from, so nothing is copied.
      if (e.RowHandle <= 0)
        return;
      DataRow dataRow1 = gridView.GetDataRow(e.RowHandle);
      DataRow dataRow2 = gridView.GetDataRow(e.RowHandle - 1);
      dataRow1["modification_date"] = dataRow2["modification_date"];
      dataRow1["modification_date_to"] = dataRow2["modification_date_to"];
      dataRow1["pricelevel_id"] = dataRow2["pricelevel_id"];
      dataRow1["pricelevel_id_lookup"] = dataRow2["pricelevel_id_lookup"];
    }

    /// <summary>
    /// Returns the unit group of the row's article, or 0 when the row has no article or the article
    /// has no group. On a cache miss it reads articles.uom_group_id and stores the result,
    /// including 0, so the same article is never queried twice.
    /// </summary>
    private int GetArticleUomGroup(DataRow row)
    {
      object articleIdValue = row["ARTICLE_ID"];
      if (articleIdValue is DBNull)
        return 0;
      int int32 = Convert.ToInt32(articleIdValue);
      object uomGroupId = this.UomCache[int32];
      if (uomGroupId == null)
      {
        DbDataRecord dbDataRecord = Globals.SelectRecord("SELECT uom_group_id FROM articles WHERE id=" + int32.ToString());
        uomGroupId = !(dbDataRecord["UOM_GROUP_ID"] is DBNull) ? Convert.ToInt32(dbDataRecord["UOM_GROUP_ID"]) : 0;
        this.UomCache[int32] = uomGroupId;
      }
      return Convert.ToInt32(uomGroupId);
    }

    /// <summary>
    /// Rebuilds the unit lookup of the article modification grid so it offers only the units in the
    /// focused article's group, with the default unit first and then by factor. Only the
    /// UOM_UNIT_ID column triggers it. It returns early when the group equals LastUomGroupId, so
    /// moving between rows of the same group does not query again. Example: a row in group 4 sets
    /// WHERE uom_group_id=4; the next row, also in group 4, changes nothing.
    /// </summary>
    private void RefreshUomCombo(GridView view, GridColumn column)
    {
      DbGrid dbGrid = this.grdArticlePriceModifications;
      if (column == null || !(column.FieldName.ToUpper() == "UOM_UNIT_ID"))
        return;
      DataRow dataRow = view.GetDataRow(view.FocusedRowHandle);
      if (dataRow == null)
        return;
      int articleUomGroup = this.GetArticleUomGroup(dataRow);
      if (articleUomGroup == this.LastUomGroupId)
        return;
      this.LastUomGroupId = articleUomGroup;
      // The column's visible position indexes both RepositoryItems and DbColumns. The combo
      // accepts an empty unit only for articles without a group (0).
      int visibleIndex = column.VisibleIndex;
      ((GridComboBox) dbGrid.RepositoryItems[visibleIndex]).Nullable = articleUomGroup == 0;
      dbGrid.DbColumns[visibleIndex].LookupSql = new string[4]
      {
        "SELECT uom_units.id, uom_units.display_description ",
        "FROM uom_units",
        "WHERE uom_group_id=" + articleUomGroup.ToString(),
        "ORDER BY uom_units.is_default DESC, uom_units.factor"
      };
      dbGrid.RefreshComboValues(column.FieldName);
    }

    private void vwPriceModifications_FocusedColumnChanged(
      object sender,
      FocusedColumnChangedEventArgs e)
    {
      GridView view = (GridView) sender;
      this.RefreshUomCombo(view, e.FocusedColumn);
    }

    /// <summary>
    /// Moving to another row can change the article and so its unit group; passing the focused
    /// column makes RefreshUomCombo ignore row changes while another column is focused.
    /// </summary>
    private void vwPriceModifications_FocusedRowChanged(
      object sender,
      FocusedRowChangedEventArgs e)
    {
      GridView view = (GridView) sender;
      this.RefreshUomCombo(view, view.FocusedColumn);
    }

    /// <summary>
    /// Reloads both wizard grids from the current filters, which is why the reload warning can be
    /// hidden afterwards.
    /// </summary>
    private void btnSelectArticles_Click(object sender, EventArgs e)
    {
      this.FillArticleWizardGrid();
      this.FillMenuWizardGrid();
      this.pnlReloadWarning.Visible = false;
    }

    /// <summary>
    /// Builds the READONLY column expression. It starts from the ReadOnlyVisibility macro, with the
    /// visibility column qualified by tableAlias. If any price levels pass the full-access filter,
    /// it becomes a CASE on pl.id instead; the levels checked are limited to those ticked, when any
    /// are. Example: levels 2 and 5 qualify, giving "CASE pl.id WHEN 2 THEN 0 WHEN 5 THEN 0 ELSE 1
    /// END READONLY", so only rows of those levels are editable. The CASE always uses alias pl, so
    /// callers must join price levels as pl.
    /// </summary>
    private string GetSQLExprColReadOnly(string tableAlias)
    {
      string lower = SqlParser.Macros["ReadOnlyVisibility"].ToLower();
      if (lower.Contains("visibility_criteria_id"))
        lower = lower.Replace("{0}visibility_criteria_id", tableAlias + ".visibility_criteria_id");
      DataTable dataTable = Globals.SelectDataTable(new SqlParser(string.Format("SELECT id FROM pricelevels WHERE {0} !!FullAccessVisibilityChildFilter", string.IsNullOrEmpty(SafeConvert.ToString(this.clbPriceLevel.DbValue)) ? "" : string.Format("id IN ({0})", this.clbPriceLevel.DbValue))).ToString());
      if (dataTable != null && dataTable.Rows.Count > 0)
      {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendLine("CASE pl.id ");
        foreach (DataRow row in dataTable.Rows)
          stringBuilder.AppendFormat("WHEN {0} THEN 0 ", row[0]);
        stringBuilder.AppendLine("ELSE 1 ");
        stringBuilder.AppendLine("END READONLY ");
        lower = stringBuilder.ToString();
      }
      return lower;
    }

    /// <summary>
    /// Name of the VAT column for the chosen VAT position, defaulting to position 1 when none is
    /// chosen; position 2 gives "Vat2_id".
    /// </summary>
    private string VATFld => string.Format("Vat{0}_id", this.cbVATPos.DbValue != DBNull.Value ? this.cbVATPos.DbValue : 1);

    /// <summary>
    /// Loads one wizard row per article, or per article and price level when levels are checked,
    /// then copies pending modifications into it. Only articles without a unit group are listed.
    /// </summary>
    private void FillArticleWizardGrid()
    {
      // The lookup text is the code plus the first non-null description in this order:
      // current-language short, current-language full, main-language short, main-language full,
      // the article's own short, then its own full.
      string sqlSelect = "SELECT a.id, a.id article_id, a.code||' '||COALESCE(los.description, lol.description, lss.description, lsl.description, a.short_description, a.description) article_id_lookup, null price_mod_causal_id, '' price_mod_causal_id_lookup, ";
      bool noPriceLevel = string.IsNullOrEmpty(SafeConvert.ToString(this.clbPriceLevel.DbValue));
      string lower = SqlParser.Macros["ReadOnlyVisibility"].ToLower();
      if (lower.Contains("visibility_criteria_id"))
        lower = lower.Replace("{0}visibility_criteria_id", "a.visibility_criteria_id");
      // With no level checked, the reference price serves as the current price and the row has no
      // level or unit. The macro then decides READONLY, because there is no pl alias for the CASE.
      if (noPriceLevel)
      {
        sqlSelect += "a.reference_price current_price, NULL uom_unit_id, ";
        sqlSelect += "NULL pricelevel_id,'' pricelevel_id_lookup, ";
      }
      else
      {
        sqlSelect += "p.price current_price, p.uom_unit_id uom_unit_id, ";
        sqlSelect += "pl.id pricelevel_id, CAST(pl.code AS VARCHAR(30)) || ' ' || pl.description pricelevel_id_lookup, ";
      }
      string sqlWithColumns = sqlSelect + "CAST(null AS NUMERIC(10,2)) new_price, '' new_formula, " + (noPriceLevel ? lower : this.GetSQLExprColReadOnly("a")) + " ";
      string sqlWithJoins = sqlWithColumns + "FROM articles a ";
      if (!noPriceLevel)
      {
        // Only-with-price uses inner joins, so articles without a price at a checked level drop
        // out. Otherwise ON 1=1 pairs every article with every level, and the left join leaves
        // current_price null where no price exists; the WHERE clause then keeps only the checked
        // levels.
        if (chkSelectOnlyWithPrice.Checked)
        {
          sqlWithJoins += "INNER JOIN prices p ON p.article_id = a.id ";
          sqlWithJoins += string.Format("INNER JOIN pricelevels pl ON {0} p.pricelevel_id = pl.id ", string.Format("pl.id IN ({0}) AND", clbPriceLevel.DbValue));
        }
        else
        {
          sqlWithJoins += "LEFT JOIN pricelevels pl ON 1=1 ";
          sqlWithJoins += "LEFT JOIN prices p ON p.article_id = a.id AND p.pricelevel_id = pl.id ";
        }
      }
      string sqlWithWhere = sqlWithJoins + "LEFT JOIN lan_articles lol ON (lol.field_name = 'DESCRIPTION'  AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = a.id) " + "LEFT JOIN lan_articles los ON (los.field_name = 'SHORT_DESCRIPTION'  AND los.language_id = !!CurrentLanguageID AND los.parent_id = a.id) " + "LEFT JOIN lan_articles lsl ON (lsl.field_name = 'DESCRIPTION'  AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = a.id) " + "LEFT JOIN lan_articles lss ON (lss.field_name = 'SHORT_DESCRIPTION'  AND lss.language_id = !!MainLanguageID AND lss.parent_id = a.id) " + " WHERE ";
      // Without levels, only-with-price instead requires a reference price.
      string sqlWithUomFilter = noPriceLevel ? (!chkSelectOnlyWithPrice.Checked ? sqlWithWhere + "a.uom_group_id IS NULL " : sqlWithWhere + "a.reference_price is not null AND a.uom_group_id IS NULL ") : sqlWithWhere + string.Format("pl.id IN ({0}) AND a.uom_group_id IS NULL ", clbPriceLevel.DbValue);
      string sqlWithFilters = sqlWithUomFilter + "!!VisibilityChildFilter(a.) ";
      // Filter values are inserted into the SQL as text.
      if (!(this.cbVisibilityCriteria.DbValue is DBNull))
        sqlWithFilters = sqlWithFilters + " AND a.visibility_criteria_id=" + this.cbVisibilityCriteria.DbValue;
      if (this.cbVAT.DbValue != DBNull.Value)
        sqlWithFilters += string.Format(" AND a.{0} = {1}", VATFld, this.cbVAT.DbValue);
      if (!(this.cbGroup.DbValue is DBNull))
        sqlWithFilters += string.Format(" AND a.group_{0}_id = {1} ", cbGroupLetter.Text, this.cbGroup.DbValue);
      // Sorting by code and then by level keeps each article's levels together.
      string sqlWithOrder = sqlWithFilters + "ORDER BY a.code" + (noPriceLevel ? "" : ", pl.code");
      DbDataTable dbDataTable = Globals.SelectTable(new SqlParser(sqlWithOrder).ToString());
      // new_price comes from a NULL cast, so its type is set to Decimal to hold edited prices.
      dbDataTable.OverwriteFieldType("new_price", typeof (Decimal));
      DateTime dateTime = this.edModificationDate.DateTime;
      // For each wizard row, scans the modification rows with the same article and level. Matches
      // dated before the chosen date replace current_price with their new price, so the last
      // earlier one wins. A match on the chosen date fills new_price and new_formula. The first
      // match with no date or a later date ends the scan. Example: chosen date the 10th, with rows
      // dated the 1st at 5.00, the 5th at 6.00 and the 10th at 7.00, gives current 6.00 and new
      // 7.00.
      for (int index1 = 0; index1 < dbDataTable.RecordCount; ++index1)
      {
        DbDataRecord wizardRecord = dbDataTable.GetRecord(index1);
        int int32 = Convert.ToInt32(wizardRecord["ARTICLE_ID"]);
        DbDataTable dataSource = this.grdArticlePriceModifications.DataSource;
        for (int index2 = 0; index2 < dataSource.RecordCount; ++index2)
        {
          DbDataRecord modificationRecord = dataSource.GetRecord(index2);
          // Levels are compared as strings, so a modification row matches a wizard row only when
          // their level texts are equal.
          if (modificationRecord["ARTICLE_ID"] != DBNull.Value && SafeConvert.ToInt32(modificationRecord["ARTICLE_ID"]) == int32 && SafeConvert.ToString(modificationRecord["pricelevel_id"]) == SafeConvert.ToString(wizardRecord["pricelevel_id"]))
          {
            if (modificationRecord["modification_date"] == DBNull.Value)
              break;
            DateTime date = Convert.ToDateTime(modificationRecord["modification_date"]);
            if (date < dateTime)
            {
              if (modificationRecord["new_price"] != DBNull.Value)
                wizardRecord["current_price"] = modificationRecord["new_price"];
            }
            else
            {
              if (!(date == dateTime))
                break;
              if (modificationRecord["new_price"] != DBNull.Value)
                wizardRecord["new_price"] = Convert.ToDecimal(modificationRecord["new_price"]);
              wizardRecord["new_formula"] = modificationRecord["new_formula"];
            }
          }
        }
      }
      this.grdArticlePriceWizard.DataSource = dbDataTable;
      this.grdArticlePriceWizard.MainView.Columns.ColumnByFieldName("ARTICLE_ID").Width = 180;
    }

    /// <summary>
    /// Menu counterpart of FillArticleWizardGrid for valid menus of type 1 or 3, with no formula
    /// column. Price levels are always joined, so even with none checked there is one row per menu
    /// and level, or per existing menu price when only-with-price is checked.
    /// </summary>
    private void FillMenuWizardGrid()
    {
      bool flag = string.IsNullOrEmpty(SafeConvert.ToString(this.clbPriceLevel.DbValue));
      string lower = SqlParser.Macros["ReadOnlyVisibility"].ToLower();
      if (lower.Contains("visibility_criteria_id"))
        lower = lower.Replace("{0}visibility_criteria_id", "m.visibility_criteria_id");
      string sql = "SELECT m.id, m.id menu_id, CAST(m.code as VARCHAR(20)) || ' ' || COALESCE(lol.description, lsl.description, m.description) menu_id_lookup, p.price current_price, CAST(NULL as NUMERIC(10,2)) new_price, " + (flag ? lower : this.GetSQLExprColReadOnly("m")) + ", pl.id pricelevel_id, CAST(pl.code AS VARCHAR(30)) || ' ' || pl.description pricelevel_id_lookup " + "FROM MENUS m " + (!chkSelectOnlyWithPrice.Checked ? "LEFT OUTER JOIN pricelevels pl ON 1=1 " + "LEFT OUTER JOIN menu_prices p ON p.menu_id = m.id AND p.pricelevel_id = pl.id " : "JOIN menu_prices p ON (p.menu_id = m.id) " + "JOIN pricelevels pl ON pl.id = p.pricelevel_id ") + "LEFT JOIN lan_menus lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = m.id) " + "LEFT JOIN lan_menus lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = m.id) " + "WHERE m.menu_type in (1,3) AND m.is_valid=1 !!VisibilityChildFilter(m.) " + (!string.IsNullOrEmpty(SafeConvert.ToString(this.clbPriceLevel.DbValue)) ? string.Format("AND pl.id IN ({0})", this.clbPriceLevel.DbValue) : (object) "") + (!(this.cbVisibilityCriteria.DbValue is DBNull) ? "AND m.visibility_criteria_id = " + this.cbVisibilityCriteria.DbValue : (object) "") + (!(this.cbGroup.DbValue is DBNull) ? string.Format(" AND m.group_{0}_id = {1} ", cbGroupLetter.Text, this.cbGroup.DbValue) : (object) "") + " ORDER BY m.code, pl.code";
      DbDataTable dbDataTable = Globals.SelectTable(new SqlParser(sql).ToString());
      dbDataTable.OverwriteFieldType("new_price", typeof (Decimal));
      DateTime dateTime = this.edModificationDate.DateTime;
      for (int index1 = 0; index1 < dbDataTable.RecordCount; ++index1)
      {
        DbDataRecord wizardRecord = dbDataTable.GetRecord(index1);
        int int32 = Convert.ToInt32(wizardRecord["MENU_ID"]);
        DbDataTable dataSource = this.grdMenuPriceModifications.DataSource;
        for (int index2 = 0; index2 < dataSource.RecordCount; ++index2)
        {
          DbDataRecord modificationRecord = dataSource.GetRecord(index2);
          // Here levels are compared as integers, and only new_price is carried over from a row on
          // the chosen date.
          if (SafeConvert.ToInt32(modificationRecord["menu_id"]) == int32 && SafeConvert.ToInt32(modificationRecord["pricelevel_id"]) == SafeConvert.ToInt32(wizardRecord["pricelevel_id"]))
          {
            if (modificationRecord["modification_date"] != DBNull.Value)
            {
              DateTime date = Convert.ToDateTime(modificationRecord["modification_date"]);
              if (date < dateTime)
              {
                if (modificationRecord["new_price"] != DBNull.Value)
                  wizardRecord["current_price"] = modificationRecord["new_price"];
              }
              else
              {
                if (!(date == dateTime))
                  break;
                if (modificationRecord["new_price"] != DBNull.Value)
                  wizardRecord["new_price"] = Convert.ToDecimal(modificationRecord["new_price"]);
              }
            }
            else
              break;
          }
        }
      }
      this.grdMenuPriceWizard.DataSource = dbDataTable;
      this.grdMenuPriceWizard.MainView.Columns.ColumnByFieldName("MENU_ID").Width = 180;
    }

    /// <summary>
    /// Every cell edit writes the focused wizard row back into the article modification grid.
    /// </summary>
    private void vwPriceWizard_CellValueChanged(object sender, CellValueChangedEventArgs e) => this.UpdateArticleGrid(vwArticlePriceWizard.GetDataRow(this.vwArticlePriceWizard.FocusedRowHandle));

    private void vwMenuPriceWizard_CellValueChanged(object sender, CellValueChangedEventArgs e) => this.UpdateMenuGrid(vwMenuPriceWizard.GetDataRow(this.vwMenuPriceWizard.FocusedRowHandle));

    /// <summary>
    /// Syncs one wizard row with the article modification grid for the date in edModificationDate.
    /// The row counts as cleared when both new price and formula are empty; then the matching
    /// modification row is deleted and nothing is added. Otherwise the matching row is overwritten,
    /// or a new row is appended, with article, level, causal, dates, price and formula.
    /// </summary>
    private void UpdateArticleGrid(DataRow wizardRow)
    {
      int int32 = Convert.ToInt32(wizardRow["ARTICLE_ID"]);
      string pricelevelId = SafeConvert.ToString(wizardRow["pricelevel_id"]);
      bool noMatchingRow = true;
      bool priceCleared = wizardRow["new_price"] is DBNull && wizardRow["new_formula"] is DBNull;
      DataRow row = null;
      // RowCount - 1 leaves out the new-item row at the bottom.
      for (int index = 0; index < this.vwArticlePriceModifications.RowCount - 1; ++index)
      {
        row = this.vwArticlePriceModifications.GetDataRow(index);
        // A match needs a dated row on exactly the chosen date, with the same article and the same
        // level text.
        if (row != null && !(row["modification_date"] == DBNull.Value) && !(Convert.ToDateTime(row["modification_date"]) != this.edModificationDate.DateTime) && SafeConvert.ToInt32(row["article_id"]) == int32 && SafeConvert.ToString(row["pricelevel_id"]) == pricelevelId)
        {
          if (priceCleared)
            this.vwArticlePriceModifications.DeleteRow(index);
          noMatchingRow = false;
          break;
        }
      }
      if (priceCleared)
        return;
      if (noMatchingRow)
      {
        // The new row's DataRow is fetched through NewItemRowHandle, and UpdateCurrentRow commits
        // it before its fields are filled.
        this.vwArticlePriceModifications.AddNewRow();
        row = ((DataRowView) this.vwArticlePriceModifications.GetRow(GridControl.NewItemRowHandle))?.Row;
        this.vwArticlePriceModifications.UpdateCurrentRow();
      }
      if (row == null)
        return;
      row["article_id"] = wizardRow["article_id"];
      row["article_id_lookup"] = wizardRow["article_id_lookup"];
      // An empty level text is stored as DBNull rather than as an empty string.
      row["pricelevel_id"] = string.IsNullOrEmpty(pricelevelId) ? DBNull.Value : pricelevelId;
      row["pricelevel_id_lookup"] = wizardRow["pricelevel_id_lookup"];
      int int32_1 = SafeConvert.ToInt32(wizardRow["price_mod_causal_id"]);
      // Causal ids of zero or less are stored as DBNull.
      row["price_mod_causal_id"] = int32_1 > 0 ? int32_1 : DBNull.Value;
      row["price_mod_causal_id_lookup"] = wizardRow["price_mod_causal_id_lookup"];
      row["modification_date"] = this.edModificationDate.DbValue;
      row["modification_date_to"] = this.edModificationDateTo.DbValue;
      row["new_price"] = wizardRow["new_price"];
      row["new_formula"] = wizardRow["new_formula"];
    }

    /// <summary>
    /// Menu counterpart of UpdateArticleGrid. An empty new_price deletes the matching row for the
    /// chosen date; otherwise only new_price and the end date are updated on that row. When no row
    /// matches, a new one is appended whatever new_price holds.
    /// </summary>
    private void UpdateMenuGrid(DataRow row)
    {
      int int32 = Convert.ToInt32(row["MENU_ID"]);
      string idFromLookup = SafeConvert.ToString(row["PRICELEVEL_ID"]);
      bool matchingRowFound = false;
      // RowCount - 1 leaves out the new-item row here too, as in UpdateArticleGrid.
      for (int index = 0; index < this.vwMenuPriceModifications.RowCount - 1; ++index)
      {
        DataRow dataRow = this.vwMenuPriceModifications.GetDataRow(index);
        if (dataRow != null && !(dataRow["modification_date"] == DBNull.Value) && !(Convert.ToDateTime(dataRow["modification_date"]) != this.edModificationDate.DateTime) && SafeConvert.ToInt32(dataRow["menu_id"]) == int32 && dataRow["pricelevel_id"].ToString() == idFromLookup)
        {
          if (row["new_price"] is DBNull)
          {
            this.vwMenuPriceModifications.DeleteRow(index);
          }
          else
          {
            dataRow["new_price"] = row["new_price"];
            dataRow["modification_date_to"] = this.edModificationDateTo.DbValue;
          }
          matchingRowFound = true;
          break;
        }
      }
      if (matchingRowFound)
        return;
      this.vwMenuPriceModifications.AddNewRow();
      DataRow newRow = ((DataRowView) this.vwMenuPriceModifications.GetRow(GridControl.NewItemRowHandle)).Row;
      this.vwMenuPriceModifications.UpdateCurrentRow();
      newRow["menu_id"] = int32;
      // pricelevel_id receives the level text read from the wizard row.
      newRow["pricelevel_id"] = idFromLookup;
      newRow["modification_date"] = this.edModificationDate.DbValue;
      newRow["modification_date_to"] = this.edModificationDateTo.DbValue;
      newRow["menu_id_lookup"] = row["menu_id_lookup"];
      newRow["pricelevel_id_lookup"] = row["pricelevel_id_lookup"];
      newRow["new_price"] = row["new_price"];
    }
  }
}
