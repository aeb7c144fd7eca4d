/*
 * A dialog that lets the user filter articles by code, description, visibility criteria, group and
 * measure unit, run the search into a grid, tick rows and return them with a default quantity. On
 * Load the combo SQL is narrowed by the forced visibility or the generic visibility token and by
 * the article type filter, and then the form is reset through ClearForm. Each filter change calls
 * DisplayWarning, which swaps the search button icon to mark the results as stale. The search
 * button runs SelectArticles, which executes the query from GetSqlFillStatement. After the dialog
 * closes with OK, the caller reads SelectedArticles. ForcedVisibility and ArticleTypeFilter take
 * effect only if set before Load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
 /// <summary>
 /// Article picker dialog; subclasses may override ClearForm, GetSqlFillStatement, SelectArticles
 /// and EnableParameters to change filtering or layout.
 /// </summary>
 public class ItemSelectionForm : GenericAdminForm
 {
  protected QUAVORIXLabelControl lblArticleGroup;
  protected DbComboBox cbGroupLetter;
  protected DbComboBox cbGroup;
  protected DevExpress.XtraEditors.SimpleButton btnSelectArticles;
  protected DevExpress.XtraEditors.GroupControl grpFilters;
  protected DevExpress.XtraEditors.SimpleButton btnClear;
  protected DevExpress.XtraEditors.SimpleButton btnConfirm;
  protected DevExpress.XtraEditors.SimpleButton btnClose;
  protected DbSearchComboBox cbVisibility;
  protected QUAVORIXLabelControl lblVisibilitySellArticle;
  protected DbGrid grdArticles;
  protected DevExpress.XtraGrid.Views.Grid.GridView vwArticles;
  protected QUAVORIXLabelControl lblSellArticle;
  protected DbController dbController;
  protected DbSearchComboBox scbArticles;
  protected CheckBox chkSelectAll;
  /// <summary>
  /// Null means every article type is offered; otherwise both the article combo and the grid query
  /// are limited to this type.
  /// </summary>
  private DbArticle.ArticleTypes? articleTypeFilter = null;
  protected QUAVORIXLabelControl lblArticleDescription;
  protected DbTextEdit edArticleDescription;
  protected DevExpress.XtraEditors.GroupControl grpSelectedArticles;
  protected DevExpress.XtraEditors.GroupControl grpParameters;
  protected DbTextEdit edDefaultQuantity;
  protected QUAVORIXLabelControl lblDefaultQuantity;
  protected DbComboBox cbMeasureUnit;
  protected QUAVORIXLabelControl lblMeasureUnit;
  protected QUAVORIXLabelControl lblArticlesFound;
  /// <summary>
  /// Zero means no forced visibility; any positive value set through ForcedVisibility locks the
  /// visibility combo to that ID.
  /// </summary>
  private int forcedVisibilityID = 0;
  private IContainer components;

  /// <summary>
  /// Setup the dialog box.
  /// </summary>
  public ItemSelectionForm()
  {
   // This call is required by the Windows Form Designer.
   InitializeComponent();

   // Fix weird multilanguage statements in all DbComboBox and DbSearchComboBox
   FixMultilanguageStatement(scbArticles, "a");
  }

  // Overrides the default Dispose method to add any user cleanup actions
  protected override void Dispose(bool disposing)
  {
   // Clean up any resources being used.
   if (disposing && (components != null))
   {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  /// <summary>
  /// Replaces all multilanguage tokens with their associated expression.
  /// </summary>
  public static void FixMultilanguageStatement(DbSearchComboBox combo, string tableAlias)
  {
   // Rewrites each SQL line of the combo in place, so the tokens are replaced by the current and
   // main language IDs before the combo is ever filled; e.g. "language_id = !!MainLanguageID"
   // becomes "language_id = " followed by the main ID.
   for (int i = 0; i < combo.ComboFillSql.Length; i++)
   {
    combo.ComboFillSql[i] = combo.ComboFillSql[i].Replace("!!CurrentLanguageID", Globals.CurrentMultilanguageLanguageID.ToString()).Replace("!!MainLanguageID", Globals.MainMultilanguageLanguageID.ToString());
   }
   // The alias given here must match the alias used in the combo SQL, "a" for the articles query.
   combo.SearchTableAlias = tableAlias;
  }

  /// <summary>
  /// Returns the group column name from a numeric value representing it.
  /// </summary>
  public static string GetSafeGroupName(int value)
  {
   // Maps the letter combo's item values to a column suffix: 2 gives "B", 3 gives "C", 4 gives
   // "D", and 1 or any other value falls back to "A"; e.g. 3 yields the join column group_C_id.
   string msg = "A";
   switch (value)
   {
    case 2         :
     msg = "B";
     break;
    case 3         :
     msg = "C";
     break;
    case 4         :
     msg = "D";
     break;
   }
   return msg;
  }

  /// <summary>
  /// Write-only; hides or shows the default quantity box, whose value SelectedArticles copies into
  /// every returned row.
  /// </summary>
  public virtual bool EnableParameters
  {
   set
   {
    // Ausblenden der Feld für Standardwerte
    grpParameters.Visible = value;
   }
  }
  public bool EnableMeasureUnit
  {
   set
   {
    // Deaktivieren des Textfeldes für die Mengeneinheit
    cbMeasureUnit.Enabled = value;
   }
  }

  /// <summary>
  /// Values of zero or below are ignored, so the field keeps its previous value; it is read only in
  /// Load and in the filter handlers, so set it before the form loads.
  /// </summary>
  public int ForcedVisibility
  {
   set
   {
    if (value > 0)
    {
     forcedVisibilityID = value;
    }
   }
  }

  private void ArticleSelectionForm_Load(object sender, EventArgs e)
  {
   // Skipping in design mode keeps the designer from building and running database queries.
   if (DesignMode)
   {
    return;
   }

   string visString = "";
   // The compatible visibility condition is computed once here and reused below for both the
   // article combo and the visibility combo.
   if (forcedVisibilityID != 0) visString = VisibilityAnalyser.GetCompatibleVisibilities(Convert.ToString(forcedVisibilityID));

   SqlParser sqlPar = new SqlParser(scbArticles.ComboFillSql);
   if (forcedVisibilityID != 0)
   {
    // The base article SQL already has a WHERE clause, so these conditions are appended to it.
    sqlPar.Conditions += visString;
   }
   else
   {
    // Without a forced visibility, the generic child filter token is used with the "a." prefix of
    // the articles alias.
    sqlPar.Conditions += "!!VisibilityChildFilter(a.) ";
   }
   if (ArticleTypeFilter.HasValue)
   {
    sqlPar.Conditions += string.Format("AND article_type = {0} ", (int)ArticleTypeFilter);
   }
   // SqlParser renders one string, which is split back into the line array that the combo expects.
   scbArticles.ComboFillSql = sqlPar.ToString().Split('\n');
   scbArticles.Clear();

   sqlPar = new SqlParser(cbVisibility.ComboFillSql);
   if (forcedVisibilityID != 0)
   {
    // The visibility combo reads the visibility_criteria table directly, so only the first
    // occurrence of the column name, matched case-insensitively, is rewritten to table.column
    // form.
    int idx = visString.IndexOf("VISIBILITY_CRITERIA_ID", StringComparison.CurrentCultureIgnoreCase);
    if (idx != -1)
    {
     visString = visString.Remove(idx, "VISIBILITY_CRITERIA_ID".Length);
     visString = visString.Insert(idx, "VISIBILITY_CRITERIA.ID");
    }
    sqlPar.Conditions += visString;
   }
   else
   {
    sqlPar.Conditions += "!!VisibilityTableFilter";
   }
   cbVisibility.ComboFillSql = sqlPar.ToString().Split('\n');
   // ClearForm refills the visibility combo, so the forced value is assigned only after it and
   // then made read-only so the user cannot change it.
   ClearForm();
   if (forcedVisibilityID != 0)
   {
    cbVisibility.EditValue = forcedVisibilityID;
    cbVisibility.ReadOnly = true;
   }
  }

  private void btnClear_Click(object sender, EventArgs e)
  {
   ClearForm();
  }

  /// <summary>
  /// Returns the selected articles.
  /// </summary>
  public DbDataTable SelectedArticles
  {
   get
   {
    // Create the results datatable
    DbDataTable table = grdArticles.DataSource;
    // The result table is built fresh on each read; price is declared with the other columns.
    DbDataTable dt = new DbDataTable("selected_articles");
    dt.AddFieldType("article", typeof(string));
    dt.AddFieldType("article_code", typeof(string));
    dt.AddFieldType("article_desc", typeof(string));
    dt.AddFieldType("article_id", typeof(int));
    dt.AddFieldType("visibility_criteria_id", typeof(int));
    dt.AddFieldType("measure_unit_id", typeof(int));
    dt.AddFieldType("measure_unit", typeof(string));
    dt.AddFieldType("quantity", typeof(decimal));
    dt.AddFieldType("price", typeof(decimal));
    dt.AddFieldType("article_type", typeof(int));
    // Select all selected articles
    for (int i = 0; i < table.RecordCount; i++)
    {
     DbDataRecord row = table.GetRecord(i);
     // Only ticked rows are copied; the tick is converted with SafeConvert because the query
     // returns it as a NUMERIC(1) value.
     if (Utilities.SafeConvert.ToBoolean(row["selected"]))
     {
      // Get the records
      DbDataRecord rec = new DbDataRecord("selected_articles");
      rec["article_id"] = row["article_id"];
      rec["article"] = row["article"];
      rec["article_code"] = row["article_code"];
      rec["article_desc"] = row["article_desc"];
      rec["measure_unit_id"] = row["measure_unit_id"];
      rec["measure_unit"] = row["measure_unit"];
      rec["visibility_criteria_id"] = row["visibility_criteria_id"];
      rec["article_type"] = row["article_type"];
      // Every selected row receives the same quantity from the parameter box; an empty box yields
      // DBNull.
      if (edDefaultQuantity.DbValue is DBNull)
      {
       rec["quantity"] = DBNull.Value;
      }
      else
      {
       rec["quantity"] = edDefaultQuantity.DbValue;
      }
      dt.AddRecord(rec);
     }
    }
    return dt;
   }
  }

  public DbArticle.ArticleTypes? ArticleTypeFilter
  {
   get
   {
    return articleTypeFilter;
   }
   set
   {
    articleTypeFilter = value;
    // Alternating row colours are enabled only while a type filter is active and disabled when it
    // is cleared.
    vwArticles.OptionsView.EnableAppearanceEvenRow = value.HasValue;
    vwArticles.OptionsView.EnableAppearanceOddRow = value.HasValue;
   }
  }

  /// <summary>
  /// Clears the selections.
  /// </summary>
  protected virtual void ClearForm()
  {
   // Clear the fields
   chkSelectAll.Checked = false;
   // The grid is set up again from its column definitions before being emptied, so each clear
   // starts from the same column layout.
   grdArticles.Setup();
   grdArticles.Clear();
   // Select the visibility item
   cbVisibility.Nullable = true;
   cbVisibility.FillComboBox();
   // Select the article item
   scbArticles.Nullable = true;
   scbArticles.DbValue = DBNull.Value;
   // Select the group letter item
   cbGroupLetter.Nullable = true;
   // Index 0 is the blank letter item, which leads the group combo to be disabled through its
   // change handler.
   cbGroupLetter.SelectedIndex = 0;
   // Select the group item
   cbGroup.Nullable = true;
   cbGroup.FillComboBox();
   cbGroup.SelectedIndex = 0;
   // Select the measure unit
   cbMeasureUnit.Nullable = true;
   cbMeasureUnit.FillComboBox();
   cbMeasureUnit.SelectedIndex = 0;
   // Makes the code and the description readonly, allowing the user to edit only the group and the availability
   vwArticles.Columns.ColumnByFieldName("ARTICLE_CODE").OptionsColumn.AllowEdit = false;
   // Only the SELECTED column stays editable, so the user can tick rows but not change article
   // data.
   vwArticles.Columns.ColumnByFieldName("ARTICLE_DESC").OptionsColumn.AllowEdit = false;
   vwArticles.Columns.ColumnByFieldName("MEASURE_UNIT").OptionsColumn.AllowEdit = false;
   vwArticles.Columns.ColumnByFieldName("ARTICLE_GROUP").OptionsColumn.AllowEdit = false;
   // Hide the label showing the number of found articles
   lblArticlesFound.Visible = false;
   // Reset the tooltip for the search button
   btnSelectArticles.Image = QUAVORIX.Admin.Properties.Resources.Find;
   // Setting the combo indexes above can raise handlers wired to DisplayWarning, so the button is
   // reset last to show that no refresh is pending.
   btnSelectArticles.ToolTip = "";
  }

  private void btnSelectArticles_Click(object sender, EventArgs e)
  {
   SelectArticles();
  }

  private void cbGroupLetter_SelectedIndexChanged(object sender, EventArgs e)
  {
   // Fill the cbGroup control with the goups available for the selected group letter
   if (cbGroupLetter.DbValue is DBNull)
   {
    // (Any) selected, then disable and reset the cbGroup combo
    cbGroup.SelectedIndex = -1;
    // With no letter there is no group column to join on, so the group choice is cleared and
    // locked.
    cbGroup.Enabled = false;
   }
   else
   {
    // Reset and enable the cbGroup combo
    cbGroup.SelectedIndex = -1;
    cbGroup.Enabled = true;
    // Find which group the user selected
    string groupName = "a"; // Group A by default
    // The blank item at index 0 takes the DBNull branch, so indexes 1 to 4 map to letters a to d;
    // e.g. index 3 gives "c" and the column group_c_id.
    if (cbGroupLetter.SelectedIndex == 1) groupName = "a";
    if (cbGroupLetter.SelectedIndex == 2) groupName = "b";
    if (cbGroupLetter.SelectedIndex == 3) groupName = "c";
    if (cbGroupLetter.SelectedIndex == 4) groupName = "d";
    string visString = "!!VisibilityChildFilter(g.)";
    // A forced visibility replaces the generic group filter token with the analyser's condition
    // for that ID.
    if (forcedVisibilityID != 0) visString = VisibilityAnalyser.GetCompatibleVisibilities(Convert.ToString(forcedVisibilityID));
    // The group list is rebuilt so that it offers only groups that at least one article references
    // through the chosen letter's column.
    cbGroup.ComboFillSql = new string[] {
     "SELECT g.id, CAST(code AS VARCHAR(30))||' '||",
     "COALESCE(",
     " (SELECT description FROM lan_groups",
     "   WHERE parent_id = g.id",
     "   AND field_name = 'DESCRIPTION'",
     "   AND language_id = !!CurrentLanguageID ),",
     " (SELECT description FROM lan_groups",
     "    WHERE parent_id = g.id",
     "    AND field_name = 'DESCRIPTION'",
     "    AND language_id = !!MainLanguageID ),",
     " g.description) description",
     "FROM groups g",
     "WHERE id in (SELECT group_" + groupName + "_id FROM articles WHERE (group_" + groupName + "_id is not null) GROUP BY group_" + groupName + "_id)",
     visString,
     "ORDER BY code "};
    cbGroup.FillComboBox();
   }
   // Display a warning to refresh the list
   DisplayWarning(sender, e);
  }

  private void DisplayWarning(object sender, EventArgs e)
  {
   // Display the warning icon on the search button
   btnSelectArticles.Image = QUAVORIX.Admin.Properties.Resources.Refresh;
   // Called from every filter control's change event so the user knows the grid no longer matches
   // the filters.
   btnSelectArticles.ToolTip = Trl.T("Filter has changed. Click the button to refresh.");
  }

  private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
  {
   // Set all articles as selected/unselected
   DbDataTable table = grdArticles.DataSource;
   for (int i = 0; i < table.RecordCount; i++)
   {
    DbDataRecord row = table.GetRecord(i);
    // Every loaded record is ticked or unticked to match the box, and the table is then assigned
    // back to the grid so it shows the new values.
    row["SELECTED"] = chkSelectAll.Checked;
   }
   grdArticles.DataSource = table;
  }

  private void ArticleSelectionForm_Shown(object sender, EventArgs e)
  {
   // Translation runs when the form is first shown, after Load has filled the controls.
   Globals.TranslateForm(this, false, null);
  }

  /// <summary>
  /// Returns the SqlFillStatement
  /// </summary>
  protected virtual string GetSqlFillStatement()
  {
   string visString;
   // Get visibilities
   if (forcedVisibilityID != 0 || !(cbVisibility.DbValue is DBNull))
   {
    // Reads the visibility from cbVisibility, which holds the user's choice or, when forced, the
    // forced ID that Load set and made read-only.
    visString = VisibilityAnalyser.GetCompatibleVisibilities(Convert.ToString(cbVisibility.DbValue));
    // Both branches end with the column addressed through the articles alias, because the query
    // joins several tables.
    if (visString.IndexOf("VISIBILITY_CRITERIA_ID", StringComparison.CurrentCultureIgnoreCase) != -1)
    {
     // When the analyser gives the bare column, the whole condition is lowercased and "{0}" is
     // placed before the column; e.g. "AND VISIBILITY_CRITERIA_ID IN (5)" becomes "and
     // {0}visibility_criteria_id in (5)" and then "and a.visibility_criteria_id in (5)".
     if (visString.IndexOf("{0}VISIBILITY_CRITERIA_ID", StringComparison.CurrentCultureIgnoreCase) < 0)
     {
      //Replace with the prefix necessary to address VISIBILITY_CRITERIA_ID column
      visString = visString.ToLowerInvariant().Replace("VISIBILITY_CRITERIA_ID".ToLowerInvariant(), "{0}" + "VISIBILITY_CRITERIA_ID".ToLowerInvariant());
     }
     visString = String.Format(visString, "a.");
    }
   }
   else
   {
    visString = "!!VisibilityChildFilter(a.) ";
   }

   // Placeholders: {0} is the group label or NULL, {1} to {4} are the language IDs for articles
   // and measure units, {5} is the group join, and {6} to {11} are the visibility, group, article,
   // measure unit, description and type conditions, with each empty filter giving an empty line.
   return string.Format(
    "SELECT DISTINCT a.id, \r\n" +
    "      a.id article_id, \r\n" +
    "      a.code || ' ' || COALESCE(la1.description, la2.description, a.description) article, \r\n" +
    "      a.code article_code, \r\n" +
    "      COALESCE(la1.description, la2.description, a.description) article_desc, \r\n" +
    "      a.visibility_criteria_id, \r\n" +
    "      a.article_type, \r\n" +
    "      {0} article_group, \r\n" +
    "      a.measure_unit_id measure_unit_id, \r\n" +
    "      COALESCE(lmu1.description, lmu2.description, mu.description) measure_unit, \r\n" +
    "      CAST(0 AS NUMERIC(1)) selected, \r\n" +
    "      !!ReadOnlyVisibility(a.) \r\n" +
    "      FROM articles a \r\n" +
    "        INNER JOIN measure_units mu ON (a.measure_unit_id = mu.id) \r\n" +
    "        LEFT JOIN lan_articles la1 ON (la1.parent_id = a.id AND la1.field_name = 'DESCRIPTION' AND la1.language_id = {1}) \r\n" +
    "        LEFT JOIN lan_articles la2 ON (la2.parent_id = a.id AND la2.field_name = 'DESCRIPTION' AND la2.language_id = {2}) \r\n" +
    "        LEFT JOIN lan_measure_units lmu1 ON (lmu1.parent_id = mu.id AND lmu1.field_name = 'DESCRIPTION' AND lmu1.language_id = {3}) \r\n" +
    "        LEFT JOIN lan_measure_units lmu2 ON (lmu2.parent_id = mu.id AND lmu2.field_name = 'DESCRIPTION' AND lmu2.language_id = {4})\r\n" +
    "        {5}\r\n" +
    "      WHERE 1=1\r\n" +
    "      {6}\r\n" +
    "      {7}\r\n" +
    "      {8}\r\n" +
    "      {9}\r\n" +
    "      {10}\r\n" +
    "      {11}\r\n" +
    "      ORDER BY a.code",
    cbGroupLetter.DbValue is DBNull ? "NULL" : "CAST(g.code AS VARCHAR(8)) || ' ' || g.description ",
    Globals.CurrentMultilanguageLanguageID,
    Globals.MainMultilanguageLanguageID,
    Globals.CurrentMultilanguageLanguageID,
    Globals.MainMultilanguageLanguageID,
    !(cbGroupLetter.DbValue is DBNull) ?
    string.Format("INNER JOIN groups g ON (a.group_" + GetSafeGroupName((int)cbGroupLetter.DbValue) + "_id = g.id)")
    : "",
    visString,
    !(cbGroupLetter.DbValue is DBNull) && !(cbGroup.DbValue is DBNull) ?
    string.Format("AND g.id = {0} ", cbGroup.DbValue)
    : "",
    !(scbArticles.DbValue is DBNull) ?
    string.Format("AND a.id = {0}", scbArticles.DbValue)
    : "",
    !(cbMeasureUnit.DbValue is DBNull) ?
    string.Format("AND a.measure_unit_id = {0}", cbMeasureUnit.DbValue)
    : "",
    !string.IsNullOrEmpty(edArticleDescription.Text) ?
    "AND UPPER(a.description) LIKE UPPER(" + SqlHelper.Quote("%" + edArticleDescription.Text + "%") + ")"
    : "",
    articleTypeFilter.HasValue ? string.Format("AND a.article_type = {0}", (int)articleTypeFilter) : "");
  }

  /// <summary>
  /// Executes the article filtering.
  /// </summary>
  protected virtual void SelectArticles()
  {
   // Query the article list
   SqlParser sqlPar = new SqlParser(GetSqlFillStatement());
   // The statement goes through SqlParser before it runs, so the "!!" tokens it contains are
   // passed on inside that text.
   DbDataTable dt = Globals.SelectTable(sqlPar.ToString());
   // Replacing the data source drops all ticks, because every row arrives with selected set to 0.
   grdArticles.DataSource = dt;
   lblArticlesFound.Text = Trl.T("{0} articles found", dt.RecordCount);
   lblArticlesFound.Visible = true;
   // Update the tooltip for the search button
   btnSelectArticles.Image = QUAVORIX.Admin.Properties.Resources.Find;
   // A completed search clears the stale-filter icon that DisplayWarning set.
   btnSelectArticles.ToolTip = "";
  }

  /// <summary>
  /// Builds the layout, and wires the article, description, visibility, group and measure unit
  /// controls to DisplayWarning, the letter combo to its own handler, and Load and Shown to the
  /// form; Confirm and Cancel close the dialog through their DialogResult.
  /// </summary>
  private void InitializeComponent()
  {
   components = new System.ComponentModel.Container();
   ComponentResourceManager resources = new ComponentResourceManager(typeof(ItemSelectionForm));
   grpFilters = new DevExpress.XtraEditors.GroupControl();
   cbMeasureUnit = new DbComboBox();
   lblMeasureUnit = new QUAVORIXLabelControl();
   edArticleDescription = new DbTextEdit();
   lblArticleDescription = new QUAVORIXLabelControl();
   scbArticles = new DbSearchComboBox();
   dbController = new DbController(components);
   lblSellArticle = new QUAVORIXLabelControl();
   cbVisibility = new DbSearchComboBox();
   lblVisibilitySellArticle = new QUAVORIXLabelControl();
   lblArticleGroup = new QUAVORIXLabelControl();
   cbGroupLetter = new DbComboBox();
   cbGroup = new DbComboBox();
   btnSelectArticles = new DevExpress.XtraEditors.SimpleButton();
   btnClear = new DevExpress.XtraEditors.SimpleButton();
   btnConfirm = new DevExpress.XtraEditors.SimpleButton();
   btnClose = new DevExpress.XtraEditors.SimpleButton();
   grdArticles = new DbGrid();
   vwArticles = new DevExpress.XtraGrid.Views.Grid.GridView();
   chkSelectAll = new CheckBox();
   grpSelectedArticles = new DevExpress.XtraEditors.GroupControl();
   lblArticlesFound = new QUAVORIXLabelControl();
   grpParameters = new DevExpress.XtraEditors.GroupControl();
   edDefaultQuantity = new DbTextEdit();
   lblDefaultQuantity = new QUAVORIXLabelControl();
   ((ISupportInitialize)grpFilters).BeginInit();
   grpFilters.SuspendLayout();
   ((ISupportInitialize)cbMeasureUnit.Properties).BeginInit();
   ((ISupportInitialize)edArticleDescription.Properties).BeginInit();
   ((ISupportInitialize)scbArticles.Properties).BeginInit();
   ((ISupportInitialize)cbVisibility.Properties).BeginInit();
   ((ISupportInitialize)cbGroupLetter.Properties).BeginInit();
   ((ISupportInitialize)cbGroup.Properties).BeginInit();
   ((ISupportInitialize)grdArticles).BeginInit();
   ((ISupportInitialize)vwArticles).BeginInit();
   ((ISupportInitialize)grpSelectedArticles).BeginInit();
   grpSelectedArticles.SuspendLayout();
   ((ISupportInitialize)grpParameters).BeginInit();
   grpParameters.SuspendLayout();
   ((ISupportInitialize)edDefaultQuantity.Properties).BeginInit();
   SuspendLayout();
   // 
   // grpFilters
   // 
   grpFilters.Appearance.BackColor = Color.Transparent;
   grpFilters.Appearance.Options.UseBackColor = true;
   grpFilters.Controls.Add(cbMeasureUnit);
   grpFilters.Controls.Add(lblMeasureUnit);
   grpFilters.Controls.Add(edArticleDescription);
   grpFilters.Controls.Add(lblArticleDescription);
   grpFilters.Controls.Add(scbArticles);
   grpFilters.Controls.Add(lblSellArticle);
   grpFilters.Controls.Add(cbVisibility);
   grpFilters.Controls.Add(lblVisibilitySellArticle);
   grpFilters.Controls.Add(lblArticleGroup);
   grpFilters.Controls.Add(cbGroupLetter);
   grpFilters.Controls.Add(cbGroup);
   grpFilters.Controls.Add(btnSelectArticles);
   grpFilters.Location = new Point(8, 12);
   grpFilters.Name = "grpFilters";
   grpFilters.Size = new Size(323, 239);
   grpFilters.TabIndex = 0;
   grpFilters.Text = "Articles filter";
   // 
   // cbMeasureUnit
   // 
   cbMeasureUnit.ComboFillSql = new string[] {
    "SELECT mu.id, ",
    "COALESCE(",
    " (SELECT description FROM lan_measure_units",
    "   WHERE parent_id = mu.id",
    "   AND field_name = 'DESCRIPTION'",
    "   AND language_id = !!CurrentLanguageID ),",
    " (SELECT description FROM lan_measure_units",
    "    WHERE parent_id = mu.id",
    "    AND field_name = 'DESCRIPTION'",
    "    AND language_id = !!MainLanguageID ),",
    " mu.description) description",
    "FROM measure_units mu",
    "ORDER BY description "};
   cbMeasureUnit.DbController = null;
   cbMeasureUnit.DbFieldName = null;
   cbMeasureUnit.EditValue = "";
   cbMeasureUnit.LabelControl = lblMeasureUnit;
   cbMeasureUnit.Location = new Point(112, 158);
   cbMeasureUnit.Name = "cbMeasureUnit";
   cbMeasureUnit.NullDescription = "(Any)";
   cbMeasureUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
    new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
   cbMeasureUnit.Properties.PopupSizeable = true;
   cbMeasureUnit.Size = new Size(203, 20);
   cbMeasureUnit.TabIndex = 10;
   cbMeasureUnit.SelectedIndexChanged += new EventHandler(DisplayWarning);
   // 
   // lblMeasureUnit
   // 
   lblMeasureUnit.BackColor = Color.Transparent;
   lblMeasureUnit.Location = new Point(8, 155);
   lblMeasureUnit.Name = "lblMeasureUnit";
   lblMeasureUnit.Size = new Size(96, 26);
   lblMeasureUnit.TabIndex = 9;
   lblMeasureUnit.Text = "Measure unit";
   lblMeasureUnit.TextAlign = ContentAlignment.MiddleLeft;
   // 
   // edArticleDescription
   // 
   edArticleDescription.DbController = null;
   edArticleDescription.DbFieldName = null;
   edArticleDescription.Location = new Point(112, 64);
   edArticleDescription.Name = "edArticleDescription";
   edArticleDescription.Size = new Size(203, 20);
   edArticleDescription.TabIndex = 3;
   edArticleDescription.EditValueChanged += new EventHandler(DisplayWarning);
   // 
   // lblArticleDescription
   // 
   lblArticleDescription.BackColor = Color.Transparent;
   lblArticleDescription.Location = new Point(8, 62);
   lblArticleDescription.Name = "lblArticleDescription";
   lblArticleDescription.Size = new Size(96, 26);
   lblArticleDescription.TabIndex = 2;
   lblArticleDescription.Text = "Article description like";
   lblArticleDescription.TextAlign = ContentAlignment.MiddleLeft;
   // 
   // scbArticles
   // 
   scbArticles.AlphanumericSort = true;
   scbArticles.ComboFillSql = new string[] {
    "SELECT a.id, a.code, COALESCE(la1.description, la2.description, a.description) AS description",
    "FROM articles a",
    "LEFT JOIN lan_articles la1 ON (la1.parent_id = a.id AND la1.field_name = 'DESCRIPTION' and la1.language_id = !!CurrentLanguageID)",
    "LEFT JOIN lan_articles la2 ON (la2.parent_id = a.id AND la2.field_name = 'DESCRIPTION' and la2.language_id = !!MainLanguageID)",
    "WHERE a.is_valid = 1",
    "ORDER BY a.code"};
   scbArticles.DbController = dbController;
   scbArticles.DbFieldName = "BUTTON_ARTICLE_ID";
   scbArticles.EditValue = "";
   scbArticles.EditWidth = 70;
   scbArticles.LabelControl = lblSellArticle;
   scbArticles.Location = new Point(112, 33);
   scbArticles.Name = "scbArticles";
   scbArticles.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
    new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
   scbArticles.SearchColumnNames = new string[] {
    "Code",
    "Description"};
   scbArticles.SearchMode = DbSearchMode.Like;
   scbArticles.Size = new Size(203, 20);
   scbArticles.TabIndex = 1;
   scbArticles.ToOpenFormName = null;
   scbArticles.EditValueChanged += new EventHandler(DisplayWarning);
   // 
   // dbController
   // 
   dbController.DbLanguageTableName = "";
   dbController.DbTableName = "";
   dbController.SearchColumnNames = new string[] {
    "Code",
    "Description"};
   dbController.SearchStatement = null;
   // 
   // lblSellArticle
   // 
   lblSellArticle.BackColor = Color.Transparent;
   lblSellArticle.Location = new Point(8, 30);
   lblSellArticle.Name = "lblSellArticle";
   lblSellArticle.Size = new Size(96, 26);
   lblSellArticle.TabIndex = 0;
   lblSellArticle.Text = "Article";
   lblSellArticle.TextAlign = ContentAlignment.MiddleLeft;
   // 
   // cbVisibility
   // 
   cbVisibility.AlphanumericSort = true;
   cbVisibility.ComboFillSql = new string[] {
    "SELECT visibility_criteria.id,",
    "visibility_criteria.code,",
    "visibility_criteria.description,",
    "FROM visibility_criteria",
    "LEFT OUTER JOIN visibility_categories vc ON (visibility_criteria.visibility_category_id = vc.id)",
    "WHERE COALESCE (vc.apply_articles, 1) = 1"};
   cbVisibility.DbController = null;
   cbVisibility.DbFieldName = null;
   cbVisibility.EditValue = "";
   cbVisibility.EditWidth = 80;
   cbVisibility.LabelControl = lblVisibilitySellArticle;
   cbVisibility.Location = new Point(112, 96);
   cbVisibility.Name = "cbVisibility";
   cbVisibility.NullDescription = "(Any)";
   cbVisibility.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
    new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
   cbVisibility.SearchColumnNames = new string[] {
    "Code",
    "Description"};
   cbVisibility.Size = new Size(203, 20);
   cbVisibility.TabIndex = 5;
   cbVisibility.ToOpenFormName = null;
   cbVisibility.EditValueChanged += new EventHandler(DisplayWarning);
   // 
   // lblVisibilitySellArticle
   // 
   lblVisibilitySellArticle.BackColor = Color.Transparent;
   lblVisibilitySellArticle.Location = new Point(8, 93);
   lblVisibilitySellArticle.Name = "lblVisibilitySellArticle";
   lblVisibilitySellArticle.Size = new Size(96, 26);
   lblVisibilitySellArticle.TabIndex = 4;
   lblVisibilitySellArticle.Text = "Visibility criteria";
   lblVisibilitySellArticle.TextAlign = ContentAlignment.MiddleLeft;
   // 
   // lblArticleGroup
   // 
   lblArticleGroup.BackColor = Color.Transparent;
   lblArticleGroup.Location = new Point(8, 124);
   lblArticleGroup.Name = "lblArticleGroup";
   lblArticleGroup.Size = new Size(96, 26);
   lblArticleGroup.TabIndex = 6;
   lblArticleGroup.Text = "Article group";
   lblArticleGroup.TextAlign = ContentAlignment.MiddleLeft;
   // 
   // cbGroupLetter
   // 
   cbGroupLetter.ComboFillSql = null;
   cbGroupLetter.DbController = null;
   cbGroupLetter.DbFieldName = null;
   cbGroupLetter.DefaultValue = 1;
   cbGroupLetter.EditValue = "";
   cbGroupLetter.LabelControl = lblArticleGroup;
   cbGroupLetter.Location = new Point(112, 127);
   cbGroupLetter.Name = "cbGroupLetter";
   cbGroupLetter.NullDescription = "";
   cbGroupLetter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
    new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
   cbGroupLetter.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(" ", null, -1),
    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("A", 1, -1),
    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("B", 2, -1),
    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("C", 3, -1),
    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("D", 4, -1)});
   cbGroupLetter.Properties.PopupSizeable = true;
   cbGroupLetter.Size = new Size(32, 20);
   cbGroupLetter.TabIndex = 7;
   cbGroupLetter.SelectedIndexChanged += new EventHandler(cbGroupLetter_SelectedIndexChanged);
   // 
   // cbGroup
   // 
   cbGroup.ComboFillSql = new string[] {
    "SELECT g.id, CAST(code AS VARCHAR(30))||' '||",
    "COALESCE(",
    " (SELECT description FROM lan_groups",
    "   WHERE parent_id = g.id",
    "   AND field_name = 'DESCRIPTION'",
    "   AND language_id = !!CurrentLanguageID ),",
    " (SELECT description FROM lan_groups",
    "    WHERE parent_id = g.id",
    "    AND field_name = 'DESCRIPTION'",
    "    AND language_id = !!MainLanguageID ),",
    " g.description) description",
    "FROM groups g",
    "WHERE 1=1",
    "!!VisibilityChildFilter(g.)",
    "ORDER BY code "};
   cbGroup.DbController = null;
   cbGroup.DbFieldName = null;
   cbGroup.EditValue = "";
   cbGroup.LabelControl = lblArticleGroup;
   cbGroup.Location = new Point(152, 127);
   cbGroup.Name = "cbGroup";
   cbGroup.NullDescription = "All";
   cbGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
    new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
   cbGroup.Properties.PopupSizeable = true;
   cbGroup.Size = new Size(163, 20);
   cbGroup.TabIndex = 8;
   cbGroup.SelectedIndexChanged += new EventHandler(DisplayWarning);
   // 
   // btnSelectArticles
   // 
   btnSelectArticles.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
   btnSelectArticles.Image = QUAVORIX.Admin.Properties.Resources.Find;
   btnSelectArticles.Location = new Point(183, 189);
   btnSelectArticles.Name = "btnSelectArticles";
   btnSelectArticles.Size = new Size(132, 34);
   btnSelectArticles.TabIndex = 14;
   btnSelectArticles.Text = "Search articles";
   btnSelectArticles.Click += new EventHandler(btnSelectArticles_Click);
   // 
   // btnClear
   // 
   btnClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
   btnClear.Location = new Point(574, 475);
   btnClear.Name = "btnClear";
   btnClear.Size = new Size(112, 34);
   btnClear.TabIndex = 2;
   btnClear.Text = "Clear list";
   btnClear.Click += new EventHandler(btnClear_Click);
   // 
   // btnConfirm
   // 
   btnConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
   btnConfirm.DialogResult = DialogResult.OK;
   btnConfirm.Location = new Point(692, 475);
   btnConfirm.Name = "btnConfirm";
   btnConfirm.Size = new Size(112, 34);
   btnConfirm.TabIndex = 3;
   btnConfirm.Text = "Confirm";
   // 
   // btnClose
   // 
   btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
   btnClose.DialogResult = DialogResult.Cancel;
   btnClose.Location = new Point(810, 475);
   btnClose.Name = "btnClose";
   btnClose.Size = new Size(112, 34);
   btnClose.TabIndex = 4;
   btnClose.Text = "Cancel";
   // 
   // grdArticles
   // 
   grdArticles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
   grdArticles.CanMerge = false;
   grdArticles.ChildGrids = new DbGrid[0];
   grdArticles.DbColumns.AddRange(new GridColumnData[] {
    new GridColumnData("ARTICLE_CODE", "Article code", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, new string[] {
     "articles.code article_code"}, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
    new GridColumnData("ARTICLE_DESC", "Article description", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, new string[] {
     "articles.description article_desc"}, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
    new GridColumnData("MEASURE_UNIT", "Measure unit", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, new string[] {
     "null measure_unit"}, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
    new GridColumnData("ARTICLE_GROUP", "Group", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, new string[] {
     "null article_group"}, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
    new GridColumnData("ARTICLE_TYPE", "Type", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.FromArgb(243, 199, 137), GridColumnFieldTypes.List, true, DbSortMode.Default),
    new GridColumnData("SELECTED", "Selected", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, new string[] {
     "CAST(0 as NUMERIC(1)) selected"}, Color.Red, GridColumnFieldTypes.Bool, false, DbSortMode.Default),
    new GridColumnData("READONLY", "", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Hidden, new string[] {
     "0 READONLY"}, Color.LightGray, GridColumnFieldTypes.String, false, DbSortMode.Default)});
   grdArticles.DbController = dbController;
   grdArticles.DbTableName = "ARTICLES";
   grdArticles.EmbeddedNavigator.Buttons.Append.Visible = false;
   grdArticles.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
   grdArticles.EmbeddedNavigator.Buttons.Edit.Visible = false;
   grdArticles.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
   grdArticles.EmbeddedNavigator.Buttons.Next.Visible = false;
   grdArticles.EmbeddedNavigator.Buttons.Prev.Visible = false;
   grdArticles.EmbeddedNavigator.Buttons.Remove.Visible = false;
   grdArticles.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
    new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
   grdArticles.Location = new Point(6, 24);
   grdArticles.MainView = vwArticles;
   grdArticles.Name = "grdArticles";
   grdArticles.OrderBy = "articles.code";
   grdArticles.Size = new Size(573, 396);
   grdArticles.TabIndex = 0;
   grdArticles.UseEmbeddedNavigator = true;
   grdArticles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
    vwArticles});
   // 
   // vwArticles
   // 
   vwArticles.GridControl = grdArticles;
   vwArticles.Name = "vwArticles";
   vwArticles.OptionsCustomization.AllowFilter = false;
   vwArticles.OptionsCustomization.AllowGroup = false;
   vwArticles.OptionsDetail.AllowExpandEmptyDetails = true;
   vwArticles.OptionsDetail.AllowZoomDetail = false;
   vwArticles.OptionsMenu.EnableColumnMenu = false;
   vwArticles.OptionsMenu.EnableFooterMenu = false;
   vwArticles.OptionsMenu.EnableGroupPanelMenu = false;
   vwArticles.OptionsView.EnableAppearanceEvenRow = true;
   vwArticles.OptionsView.EnableAppearanceOddRow = true;
   vwArticles.OptionsView.ShowGroupPanel = false;
   // 
   // chkSelectAll
   // 
   chkSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
   chkSelectAll.Location = new Point(425, 426);
   chkSelectAll.Name = "chkSelectAll";
   chkSelectAll.RightToLeft = RightToLeft.Yes;
   chkSelectAll.Size = new Size(154, 15);
   chkSelectAll.TabIndex = 1;
   chkSelectAll.Text = "Select all";
   chkSelectAll.CheckedChanged += new EventHandler(chkSelectAll_CheckedChanged);
   // 
   // grpSelectedArticles
   // 
   grpSelectedArticles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
   grpSelectedArticles.Controls.Add(grdArticles);
   grpSelectedArticles.Controls.Add(chkSelectAll);
   grpSelectedArticles.Controls.Add(lblArticlesFound);
   grpSelectedArticles.Location = new Point(337, 12);
   grpSelectedArticles.Name = "grpSelectedArticles";
   grpSelectedArticles.Size = new Size(585, 447);
   grpSelectedArticles.TabIndex = 1;
   grpSelectedArticles.Text = "Selected articles";
   // 
   // lblArticlesFound
   // 
   lblArticlesFound.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
   lblArticlesFound.BackColor = Color.Transparent;
   lblArticlesFound.Location = new Point(6, 426);
   lblArticlesFound.Name = "lblArticlesFound";
   lblArticlesFound.Size = new Size(231, 15);
   lblArticlesFound.TabIndex = 2;
   lblArticlesFound.Text = "{0} articles found";
   lblArticlesFound.TextAlign = ContentAlignment.MiddleLeft;
   // 
   // grpParameters
   // 
   grpParameters.Controls.Add(edDefaultQuantity);
   grpParameters.Controls.Add(lblDefaultQuantity);
   grpParameters.Location = new Point(8, 268);
   grpParameters.Name = "grpParameters";
   grpParameters.Size = new Size(323, 82);
   grpParameters.TabIndex = 2;
   grpParameters.Text = "Default value on selected articles";
   // 
   // edDefaultQuantity
   // 
   edDefaultQuantity.DbController = null;
   edDefaultQuantity.DbFieldName = null;
   edDefaultQuantity.EditType = TextEditEditTypes.Float;
   edDefaultQuantity.LabelControl = lblDefaultQuantity;
   edDefaultQuantity.Location = new Point(112, 32);
   edDefaultQuantity.Name = "edDefaultQuantity";
   edDefaultQuantity.Properties.Appearance.Options.UseTextOptions = true;
   edDefaultQuantity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
   edDefaultQuantity.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
   edDefaultQuantity.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
   edDefaultQuantity.Size = new Size(76, 20);
   edDefaultQuantity.TabIndex = 1;
   // 
   // lblDefaultQuantity
   // 
   lblDefaultQuantity.BackColor = Color.Transparent;
   lblDefaultQuantity.Location = new Point(6, 28);
   lblDefaultQuantity.Name = "lblDefaultQuantity";
   lblDefaultQuantity.Size = new Size(82, 26);
   lblDefaultQuantity.TabIndex = 0;
   lblDefaultQuantity.Text = "Quantity";
   lblDefaultQuantity.TextAlign = ContentAlignment.MiddleLeft;
   // 
   // ItemSelectionForm
   // 
   AutoScaleBaseSize = new Size(5, 14);
   CancelButton = btnClose;
   ClientSize = new Size(934, 521);
   Controls.Add(grpParameters);
   Controls.Add(grpSelectedArticles);
   Controls.Add(btnClose);
   Controls.Add(btnConfirm);
   Controls.Add(btnClear);
   Controls.Add(grpFilters);
   Icon = (Icon)resources.GetObject("$this.Icon");
   MaximizeBox = false;
   MenuText = "Select articles";
   MinimizeBox = false;
   MinimumSize = new Size(950, 560);
   Name = "ItemSelectionForm";
   ShowInTaskbar = false;
   Text = "Select articles";
   Load += new EventHandler(ArticleSelectionForm_Load);
   Shown += new EventHandler(ArticleSelectionForm_Shown);
   ((ISupportInitialize)grpFilters).EndInit();
   grpFilters.ResumeLayout(false);
   ((ISupportInitialize)cbMeasureUnit.Properties).EndInit();
   ((ISupportInitialize)edArticleDescription.Properties).EndInit();
   ((ISupportInitialize)scbArticles.Properties).EndInit();
   ((ISupportInitialize)cbVisibility.Properties).EndInit();
   ((ISupportInitialize)cbGroupLetter.Properties).EndInit();
   ((ISupportInitialize)cbGroup.Properties).EndInit();
   ((ISupportInitialize)grdArticles).EndInit();
   ((ISupportInitialize)vwArticles).EndInit();
   ((ISupportInitialize)grpSelectedArticles).EndInit();
   grpSelectedArticles.ResumeLayout(false);
   ((ISupportInitialize)grpParameters).EndInit();
   grpParameters.ResumeLayout(false);
   ((ISupportInitialize)edDefaultQuantity.Properties).EndInit();
   ResumeLayout(false);
  }
 }
}
