/*
 * Edits the SCO_PARAMETERS record through the inherited dbController. Each Db editor is bound to a
 * column by DbFieldName, and three DbGrids hold child rows of SCO_HELP_PAGES, SCO_ADMIN_FUNCTIONS
 * and SCO_VISIBLE_FIELDS, linked to the parent by SCO_PARAMETERS_ID. CheckUserInput rejects
 * duplicate exposed fields, and BeforeInsert and BeforeUpdate fill in blank table names.
 * AssignUnboundedControls derives the squared-images checkbox from the stored height. The
 * exposed-fields grid gets its field-name combo in OnLoad, after the designer setup has run.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Linq;
using System.Data;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin;

namespace Plugin.SelfCheckout.Admin
{
  /// <summary>
  /// InitializeComponent turns off the toolbar's insert, delete, search and clean buttons for this
  /// form.
  /// </summary>
  public class SCOParametersForm : FormBase
  {
    /// <summary>
    /// Created in InitExposedFieldsGrid, so it stays null until OnLoad has run; it is the
    /// FIELD_NAME editor of the exposed-fields grid.
    /// </summary>
    GridComboBox _gcbFieldNames;
    private DevExpress.XtraEditors.SimpleButton btnImportPrevConfiguration;
    private System.ComponentModel.IContainer components = null;
    private DbTextEdit edGroupGridRows;
    private QUAVORIXLabelControl lblGroupGridRows;
    private DbTextEdit edItemGridCols;
    private QUAVORIXLabelControl lblItemGridCols;
    private DbTextEdit edItemGridRows;
    private QUAVORIXLabelControl lblItemGridRows;
    private DbTextEdit edGroupGridCols;
    private QUAVORIXLabelControl lblGroupGridCols;
    private QUAVORIXLabelControl lblSuspensionTemplate;
    private DbComboBox cbSuspensionTemplate;
    private QUAVORIXLabelControl lblHelpPages;
    private DbGrid grdSCOHelpPages;
    private GridView vwSCOHelpPages;
    private DbComboBox cbUsedGroup;
    private QUAVORIXLabelControl lblUsedGroup;
    private QUAVORIXLabelControl lblSCOAdministrativeFunctions;
    private DbGrid grdSCOAdminFunctions;
    private GridView vwSCOAdminFunctions;
    private DbTextEdit edPicturesSize;
    private QUAVORIXLabelControl lblPicturesSizeWidth;
    private DbCheckEdit chkUseShortDescription;
    private DbTextEdit edPicturesSizeHeight;
    private QUAVORIXLabelControl lblPicturesSizeHeight;
    private QUAVORIXGroupControl grpImagesSize;
    /// <summary>
    /// Has no DbController or DbFieldName, so its state is never saved; it is set from the height
    /// on load and drives the height editor through chkSquaredImages_CheckedChanged.
    /// </summary>
    private DbCheckEdit chkSquaredImages;
    private QUAVORIXGroupControl grpImagesSize_Articles;
    private DbTextEdit edArtPictureWidth;
    private QUAVORIXLabelControl lblArtPictureWidth;
    private DbTextEdit edArtPictureHeight;
    private QUAVORIXLabelControl lblArtPictureHeight;
    private QUAVORIXGroupControl grpImagesSize_Groups;
    private DbTextEdit edGroupPictureWidth;
    private QUAVORIXLabelControl lblGroupPictureWidth;
    private DbTextEdit edGroupPictureHeight;
    private QUAVORIXLabelControl lblGroupPictureHeight;
    private DbTextEdit edInactivityTimeout;
    private QUAVORIXLabelControl lblInactivityTimeout;
    private DbCheckEdit chkUseQuantityDescription;
    private QUAVORIXGroupControl grpImagesSize_Menus;
    private DbCheckEdit chkActivateSuspension;
    private DbCheckEdit chkActivateCardPay;
    private DbCheckEdit chkActivateEFTPay;
    private DbTextEdit edMenuPictureWidth;
    private QUAVORIXLabelControl lblMenuPictureWidth;
    private DbTextEdit edMenuPictureHeight;
    private QUAVORIXLabelControl lblMenuPictureHeight;
    private DevExpress.XtraTab.XtraTabControl TabControl;
    private DevExpress.XtraTab.XtraTabPage xtpMain;
    private DevExpress.XtraTab.XtraTabPage xtpPrivacy;
    private QUAVORIXLayoutControl quavorixLayoutControl1;
    private DbGrid grdExposedFields;
    private GridView gvwExposedFields;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DbCheckEdit chkEnableSingleSuspension;

    /// <summary>
    /// Inizializza una nuova istanza della classe <see cref="SCOParametersForm"/>.
    /// </summary>
    public SCOParametersForm()
    {
      // InitializeComponent must come first, since it creates chkEnableSingleSuspension, whose
      // tooltip is set next through Trl.T.
      InitializeComponent();
      chkEnableSingleSuspension.ToolTip = QUAVORIX.Translation.Trl.T("Enable single transaction suspend mode to keep compatibility of TransactionSuspend plugin with the old endpoints." + 
      "This feature may causes concurrency issues if used in an interactive tables environment(ie in case of multiple web applications interacting with the same Self Check Out instance)");
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Runs after base load, since it reads the grid's columns which must exist by then.
      InitExposedFieldsGrid();
    }

    /// <summary>
    /// Setting Checked in dbController_AssignUnboundedControls also raises this handler when the
    /// value changes, so a record loaded with a null height ends with the height editor disabled.
    /// </summary>
    private void chkSquaredImages_CheckedChanged(object sender, EventArgs e)
    {
      // Squared images store no height: the value is cleared to DBNull and the editor locked,
      // which is also what the load handler reads back as squared.
      if (chkSquaredImages.Checked)
      {
        edPicturesSizeHeight.DbValue = DBNull.Value;
        edPicturesSizeHeight.Enabled = false;
        lblPicturesSizeHeight.Enabled = false;
      }
      else
      {
        // Unchecking re-enables the editor but leaves the height empty until the user enters one.
        edPicturesSizeHeight.Enabled = true;
        lblPicturesSizeHeight.Enabled = true;
      }
    }
    

    #region Exposed Fields methods

    void InitExposedFieldsGrid()
    {
      // The field combo is filled from the customers table definition and replaces the plain
      // FIELD_NAME editor, limiting entries to known customer fields.
      _gcbFieldNames = new GridComboBox(this.grdExposedFields);
      FormControlsParser.Instance.InitCombo(_gcbFieldNames, "Environment - Customers", DetailType.Table);
      // The combo is registered in the grid's repository before the column uses it.
      grdExposedFields.RepositoryItems.Add(_gcbFieldNames);
      gvwExposedFields.Columns["FIELD_NAME"].ColumnEdit = _gcbFieldNames;
    }

    /// <summary>
    /// Valid only once the grid is bound to a DataView; before that the cast fails.
    /// </summary>
    private DataTable dtblExposedFields { get { return ((DataView)gvwExposedFields.DataSource).Table; } }

    /// <summary>
    /// Writes straight into the bound DataTable, so the change is in the data and not only the
    /// display. Example: a new row with TABLE_NAME DBNull gets CUSTOMERS.
    /// </summary>
    private void IniExposedFieldsHiddenColumn()
    {
      // Blank or null table names default to CUSTOMERS, since the column is read-only in the grid
      // and new rows arrive without it.
      foreach (var dr in dtblExposedFields.AsEnumerable().Where(dr1 => string.IsNullOrEmpty(SafeConvert.ToString(dr1["TABLE_NAME"]))))
        dr["TABLE_NAME"] = "CUSTOMERS";
    }

    bool CheckExposedFields()
    {
      // A (TABLE_NAME, FIELD_NAME) pair is a duplicate when it occurs more than once; each
      // duplicate group is reported by its lowest ID. Example: rows ID 4 and 9 both
      // CUSTOMERS/EMAIL give one entry, 4. Blank table names are defaulted first; null field
      // names and IDs are read as null.
      IniExposedFieldsHiddenColumn();
      // The Tuple key compares by value, so equal table and field strings fall into one group, and
      // Field<string> reads DBNull as null, so rows lacking a field name group together. When
      // every ID in a group is null, Min yields null, and the loop below marks the first grid row
      // whose ID is null, since two null int? values compare equal.
      var duplicates = dtblExposedFields.AsEnumerable().GroupBy(datarow => new Tuple<string, string>(datarow.Field<string>("TABLE_NAME"), datarow.Field<string>("FIELD_NAME")), (tableField, rows) => new Tuple<string, string, int, int?>(tableField.Item1, tableField.Item2, rows.Count(), rows.Min(row => row.Field<int?>("ID")))).Where(groupDetails => groupDetails.Item3 > 1).Select(duplicate => duplicate.Item4);
      // The query is deferred, so it is evaluated here and again by Count() below.
      foreach (var dupId in duplicates)
      {
        // The grid row whose ID matches is focused so the column error is shown on that row; only
        // the first row of each group is marked.
        for (int i = 0; i < gvwExposedFields.RowCount; i++)
          if(((DataRowView)gvwExposedFields.GetRow(i)).Row.Field<int?>("ID") == dupId)
          {
            gvwExposedFields.FocusedRowHandle = i;
            gvwExposedFields.SetColumnError(gvwExposedFields.Columns["FIELD_NAME"], QUAVORIX.Translation.Trl.T("Duplicated row"));
            break;
          }
      }
      // Returning false stops the save through CheckUserInput.
      return duplicates.Count() == 0;
    }
    #endregion

    /// <summary>
    /// Wired to dbController.CheckUserInput; only the exposed-fields grid is validated here, none
    /// of the single-value editors.
    /// </summary>
    bool dbController_CheckUserInput()
    {
      return CheckExposedFields();
    }

   bool dbController_BeforeUpdateOrInsert()
    {
      // Runs before both insert and update so every saved row carries a table name.
      IniExposedFieldsHiddenColumn();
      // Always true, so this step never vetoes the insert or update.
      return true;
    }

   private void dbController_AssignUnboundedControls(QUAVORIX.SharedData.DbData.DbDataTable table)
    {
      // The squared flag has no database column; it is derived from a null height so the checkbox
      // matches the loaded record.
      chkSquaredImages.Checked = edPicturesSizeHeight.DbValue == DBNull.Value;
    }

    private void btnImportPrevConfiguration_Click(object sender, EventArgs e)
    {
      // The import dialog is modal and its result is not read here.
      using (var importPrevCfg = new SCOImportPrevCfgForm())
        importPrevCfg.ShowDialog();
    }

    protected override void Dispose(bool disposing)
    {
      // components is disposed only when disposing is true and it is non-null; base.Dispose runs
      // in every case.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Points dbController at SCO_PARAMETERS and wires its four events. It binds each editor by
    /// DbFieldName and links the child grids by SCO_PARAMETERS_ID. cbUsedGroup stores 1 to 4 for
    /// groups A to D, FUNCTION_CODE stores 1 to 7, and edInactivityTimeout accepts integers only.
    /// The suspension template list is filled by SQL from printout_templates with template_type 1.
    /// Each BeginInit and SuspendLayout is matched by an EndInit and ResumeLayout at the end.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCOParametersForm));
      this.lblGroupGridRows = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edGroupGridRows = new QUAVORIX.Admin.Components.DbTextEdit();
      this.edGroupGridCols = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblGroupGridCols = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edItemGridRows = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblItemGridRows = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edItemGridCols = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblItemGridCols = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbSuspensionTemplate = new QUAVORIX.Admin.Components.DbComboBox();
      this.lblSuspensionTemplate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.lblHelpPages = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.grdSCOHelpPages = new QUAVORIX.Admin.Components.DbGrid();
      this.vwSCOHelpPages = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.cbUsedGroup = new QUAVORIX.Admin.Components.DbComboBox();
      this.lblUsedGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.lblSCOAdministrativeFunctions = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.grdSCOAdminFunctions = new QUAVORIX.Admin.Components.DbGrid();
      this.vwSCOAdminFunctions = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.edPicturesSize = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPicturesSizeWidth = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.chkUseShortDescription = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.edPicturesSizeHeight = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPicturesSizeHeight = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.grpImagesSize = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
      this.chkSquaredImages = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.grpImagesSize_Articles = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
      this.edArtPictureWidth = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblArtPictureWidth = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edArtPictureHeight = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblArtPictureHeight = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.grpImagesSize_Groups = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
      this.edGroupPictureWidth = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblGroupPictureWidth = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edGroupPictureHeight = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblGroupPictureHeight = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edInactivityTimeout = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblInactivityTimeout = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.chkUseQuantityDescription = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.grpImagesSize_Menus = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
      this.edMenuPictureWidth = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblMenuPictureWidth = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edMenuPictureHeight = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblMenuPictureHeight = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.TabControl = new DevExpress.XtraTab.XtraTabControl();
      this.xtpMain = new DevExpress.XtraTab.XtraTabPage();
      this.chkEnableSingleSuspension = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.chkActivateCardPay = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.chkActivateEFTPay = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.chkActivateSuspension = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.btnImportPrevConfiguration = new DevExpress.XtraEditors.SimpleButton();
      this.xtpPrivacy = new DevExpress.XtraTab.XtraTabPage();
      this.quavorixLayoutControl1 = new QUAVORIX.Admin.Components.QUAVORIXLayoutControl();
      this.grdExposedFields = new QUAVORIX.Admin.Components.DbGrid();
      this.gvwExposedFields = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edGroupGridRows.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edGroupGridCols.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edItemGridRows.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edItemGridCols.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSuspensionTemplate.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdSCOHelpPages)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwSCOHelpPages)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbUsedGroup.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdSCOAdminFunctions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwSCOAdminFunctions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPicturesSize.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkUseShortDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPicturesSizeHeight.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpImagesSize)).BeginInit();
      this.grpImagesSize.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.chkSquaredImages.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpImagesSize_Articles)).BeginInit();
      this.grpImagesSize_Articles.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edArtPictureWidth.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edArtPictureHeight.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpImagesSize_Groups)).BeginInit();
      this.grpImagesSize_Groups.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edGroupPictureWidth.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edGroupPictureHeight.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edInactivityTimeout.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkUseQuantityDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpImagesSize_Menus)).BeginInit();
      this.grpImagesSize_Menus.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edMenuPictureWidth.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edMenuPictureHeight.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
      this.TabControl.SuspendLayout();
      this.xtpMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.chkEnableSingleSuspension.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkActivateCardPay.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkActivateEFTPay.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkActivateSuspension.Properties)).BeginInit();
      this.xtpPrivacy.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.quavorixLayoutControl1)).BeginInit();
      this.quavorixLayoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grdExposedFields)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gvwExposedFields)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlControls
      // 
      this.pnlControls.Controls.Add(this.TabControl);
      this.pnlControls.Location = new System.Drawing.Point(0, 0);
      this.pnlControls.Size = new System.Drawing.Size(991, 613);
      // 
      // dbController
      // 
      this.dbController.DbTableName = "SCO_PARAMETERS";
      this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(dbController_AssignUnboundedControls);
      this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
      this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdateOrInsert);
      this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdateOrInsert);
      // 
      // lblGroupGridRows
      // 
      this.lblGroupGridRows.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblGroupGridRows.Appearance.Options.UseBackColor = true;
      this.lblGroupGridRows.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblGroupGridRows.Location = new System.Drawing.Point(14, 89);
      this.lblGroupGridRows.Name = "lblGroupGridRows";
      this.lblGroupGridRows.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblGroupGridRows.Size = new System.Drawing.Size(185, 20);
      this.lblGroupGridRows.TabIndex = 10;
      this.lblGroupGridRows.Text = "Group rows";
      this.lblGroupGridRows.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // edGroupGridRows
      // 
      this.edGroupGridRows.DbController = this.dbController;
      this.edGroupGridRows.DbFieldName = "GROUPS_GRID_ROWS";
      this.edGroupGridRows.LabelControl = this.lblGroupGridRows;
      this.edGroupGridRows.Location = new System.Drawing.Point(205, 89);
      this.edGroupGridRows.Name = "edGroupGridRows";
      this.edGroupGridRows.Size = new System.Drawing.Size(151, 20);
      this.edGroupGridRows.TabIndex = 11;
      // 
      // edGroupGridCols
      // 
      this.edGroupGridCols.DbController = this.dbController;
      this.edGroupGridCols.DbFieldName = "GROUPS_GRID_COLS";
      this.edGroupGridCols.LabelControl = this.lblGroupGridCols;
      this.edGroupGridCols.Location = new System.Drawing.Point(205, 115);
      this.edGroupGridCols.Name = "edGroupGridCols";
      this.edGroupGridCols.Size = new System.Drawing.Size(151, 20);
      this.edGroupGridCols.TabIndex = 13;
      // 
      // lblGroupGridCols
      // 
      this.lblGroupGridCols.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblGroupGridCols.Appearance.Options.UseBackColor = true;
      this.lblGroupGridCols.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblGroupGridCols.Location = new System.Drawing.Point(14, 114);
      this.lblGroupGridCols.Name = "lblGroupGridCols";
      this.lblGroupGridCols.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblGroupGridCols.Size = new System.Drawing.Size(185, 20);
      this.lblGroupGridCols.TabIndex = 12;
      this.lblGroupGridCols.Text = "Group columns";
      this.lblGroupGridCols.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // edItemGridRows
      // 
      this.edItemGridRows.DbController = this.dbController;
      this.edItemGridRows.DbFieldName = "ITEMS_GRID_ROWS";
      this.edItemGridRows.LabelControl = this.lblItemGridRows;
      this.edItemGridRows.Location = new System.Drawing.Point(205, 141);
      this.edItemGridRows.Name = "edItemGridRows";
      this.edItemGridRows.Size = new System.Drawing.Size(151, 20);
      this.edItemGridRows.TabIndex = 15;
      // 
      // lblItemGridRows
      // 
      this.lblItemGridRows.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblItemGridRows.Appearance.Options.UseBackColor = true;
      this.lblItemGridRows.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblItemGridRows.Location = new System.Drawing.Point(14, 140);
      this.lblItemGridRows.Name = "lblItemGridRows";
      this.lblItemGridRows.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblItemGridRows.Size = new System.Drawing.Size(185, 20);
      this.lblItemGridRows.TabIndex = 14;
      this.lblItemGridRows.Text = "Item rows";
      this.lblItemGridRows.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // edItemGridCols
      // 
      this.edItemGridCols.DbController = this.dbController;
      this.edItemGridCols.DbFieldName = "ITEMS_GRID_COLS";
      this.edItemGridCols.LabelControl = this.lblItemGridCols;
      this.edItemGridCols.Location = new System.Drawing.Point(205, 167);
      this.edItemGridCols.Name = "edItemGridCols";
      this.edItemGridCols.Size = new System.Drawing.Size(151, 20);
      this.edItemGridCols.TabIndex = 17;
      // 
      // lblItemGridCols
      // 
      this.lblItemGridCols.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblItemGridCols.Appearance.Options.UseBackColor = true;
      this.lblItemGridCols.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblItemGridCols.Location = new System.Drawing.Point(14, 166);
      this.lblItemGridCols.Name = "lblItemGridCols";
      this.lblItemGridCols.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblItemGridCols.Size = new System.Drawing.Size(185, 20);
      this.lblItemGridCols.TabIndex = 16;
      this.lblItemGridCols.Text = "Item columns";
      this.lblItemGridCols.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // cbSuspensionTemplate
      // 
      this.cbSuspensionTemplate.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM printout_templates",
        "WHERE template_type=1",
        "ORDER BY code"};
      this.cbSuspensionTemplate.DbController = this.dbController;
      this.cbSuspensionTemplate.DbFieldName = "SUSPENSION_TEMPLATE_ID";
      this.cbSuspensionTemplate.LabelControl = this.lblSuspensionTemplate;
      this.cbSuspensionTemplate.Location = new System.Drawing.Point(205, 193);
      this.cbSuspensionTemplate.Name = "cbSuspensionTemplate";
      this.cbSuspensionTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbSuspensionTemplate.Properties.PopupSizeable = true;
      this.cbSuspensionTemplate.Size = new System.Drawing.Size(272, 20);
      this.cbSuspensionTemplate.TabIndex = 19;
      // 
      // lblSuspensionTemplate
      // 
      this.lblSuspensionTemplate.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblSuspensionTemplate.Appearance.Options.UseBackColor = true;
      this.lblSuspensionTemplate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblSuspensionTemplate.Location = new System.Drawing.Point(14, 192);
      this.lblSuspensionTemplate.Name = "lblSuspensionTemplate";
      this.lblSuspensionTemplate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblSuspensionTemplate.Size = new System.Drawing.Size(185, 20);
      this.lblSuspensionTemplate.TabIndex = 20;
      this.lblSuspensionTemplate.Text = "Suspension template";
      this.lblSuspensionTemplate.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lblHelpPages
      // 
      this.lblHelpPages.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblHelpPages.Location = new System.Drawing.Point(392, 285);
      this.lblHelpPages.Name = "lblHelpPages";
      this.lblHelpPages.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblHelpPages.Size = new System.Drawing.Size(60, 13);
      this.lblHelpPages.TabIndex = 23;
      this.lblHelpPages.Text = "Help pages";
      this.lblHelpPages.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // grdSCOHelpPages
      // 
      this.grdSCOHelpPages.CanMerge = false;
      this.grdSCOHelpPages.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
      this.grdSCOHelpPages.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
        new QUAVORIX.Admin.Components.GridColumnData("PAGE_NAME", "Help page", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
        new QUAVORIX.Admin.Components.GridColumnData("INTERNAL_PAGE", "Internal page", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
      this.grdSCOHelpPages.DbController = this.dbController;
      this.grdSCOHelpPages.DbTableName = "SCO_HELP_PAGES";
      this.grdSCOHelpPages.EmbeddedNavigator.Buttons.Append.Visible = false;
      this.grdSCOHelpPages.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
      this.grdSCOHelpPages.EmbeddedNavigator.Buttons.Edit.Visible = false;
      this.grdSCOHelpPages.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
      this.grdSCOHelpPages.EmbeddedNavigator.Buttons.Next.Visible = false;
      this.grdSCOHelpPages.EmbeddedNavigator.Buttons.Prev.Visible = false;
      this.grdSCOHelpPages.EmbeddedNavigator.Buttons.Remove.Visible = false;
      this.grdSCOHelpPages.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
        new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
      this.grdSCOHelpPages.ForeignKeyField = "SCO_PARAMETERS_ID";
      this.grdSCOHelpPages.Location = new System.Drawing.Point(392, 304);
      this.grdSCOHelpPages.MainView = this.vwSCOHelpPages;
      this.grdSCOHelpPages.Name = "grdSCOHelpPages";
      this.grdSCOHelpPages.Size = new System.Drawing.Size(365, 228);
      this.grdSCOHelpPages.TabIndex = 22;
      this.grdSCOHelpPages.UseEmbeddedNavigator = true;
      this.grdSCOHelpPages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.vwSCOHelpPages});
      // 
      // vwSCOHelpPages
      // 
      this.vwSCOHelpPages.GridControl = this.grdSCOHelpPages;
      this.vwSCOHelpPages.Name = "vwSCOHelpPages";
      this.vwSCOHelpPages.OptionsCustomization.AllowFilter = false;
      this.vwSCOHelpPages.OptionsCustomization.AllowGroup = false;
      this.vwSCOHelpPages.OptionsCustomization.AllowSort = false;
      this.vwSCOHelpPages.OptionsMenu.EnableColumnMenu = false;
      this.vwSCOHelpPages.OptionsMenu.EnableFooterMenu = false;
      this.vwSCOHelpPages.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.vwSCOHelpPages.OptionsView.ShowGroupPanel = false;
      // 
      // cbUsedGroup
      // 
      this.cbUsedGroup.ComboFillSql = null;
      this.cbUsedGroup.DbController = this.dbController;
      this.cbUsedGroup.DbFieldName = "USED_GROUP";
      this.cbUsedGroup.LabelControl = this.lblUsedGroup;
      this.cbUsedGroup.Location = new System.Drawing.Point(205, 219);
      this.cbUsedGroup.Name = "cbUsedGroup";
      this.cbUsedGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbUsedGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Group A", 1, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Group B", 2, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Group C", 3, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Group D", 4, -1)});
      this.cbUsedGroup.Properties.PopupSizeable = true;
      this.cbUsedGroup.Size = new System.Drawing.Size(272, 20);
      this.cbUsedGroup.TabIndex = 24;
      // 
      // lblUsedGroup
      // 
      this.lblUsedGroup.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblUsedGroup.Appearance.Options.UseBackColor = true;
      this.lblUsedGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblUsedGroup.Location = new System.Drawing.Point(14, 218);
      this.lblUsedGroup.Name = "lblUsedGroup";
      this.lblUsedGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblUsedGroup.Size = new System.Drawing.Size(185, 20);
      this.lblUsedGroup.TabIndex = 25;
      this.lblUsedGroup.Text = "Group by";
      this.lblUsedGroup.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lblSCOAdministrativeFunctions
      // 
      this.lblSCOAdministrativeFunctions.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblSCOAdministrativeFunctions.Location = new System.Drawing.Point(11, 285);
      this.lblSCOAdministrativeFunctions.Name = "lblSCOAdministrativeFunctions";
      this.lblSCOAdministrativeFunctions.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblSCOAdministrativeFunctions.Size = new System.Drawing.Size(122, 13);
      this.lblSCOAdministrativeFunctions.TabIndex = 27;
      this.lblSCOAdministrativeFunctions.Text = "Administrative functions";
      this.lblSCOAdministrativeFunctions.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // grdSCOAdminFunctions
      // 
      this.grdSCOAdminFunctions.CanMerge = false;
      this.grdSCOAdminFunctions.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
      this.grdSCOAdminFunctions.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
        new QUAVORIX.Admin.Components.GridColumnData("FUNCTION_CODE", "Function", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
        new QUAVORIX.Admin.Components.ComboItem(1, "Shutdown SelfCheckout"),
        new QUAVORIX.Admin.Components.ComboItem(2, "Till closing"),
        new QUAVORIX.Admin.Components.ComboItem(3, "Fiscal closing"),
        new QUAVORIX.Admin.Components.ComboItem(4, "Refresh database"),
        new QUAVORIX.Admin.Components.ComboItem(5, "Close program"),
        new QUAVORIX.Admin.Components.ComboItem(6, "Reboot"),
        new QUAVORIX.Admin.Components.ComboItem(7, "Switch to FrontEnd")}, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
      this.grdSCOAdminFunctions.DbController = this.dbController;
      this.grdSCOAdminFunctions.DbTableName = "SCO_ADMIN_FUNCTIONS";
      this.grdSCOAdminFunctions.EmbeddedNavigator.Buttons.Append.Visible = false;
      this.grdSCOAdminFunctions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
      this.grdSCOAdminFunctions.EmbeddedNavigator.Buttons.Edit.Visible = false;
      this.grdSCOAdminFunctions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
      this.grdSCOAdminFunctions.EmbeddedNavigator.Buttons.Next.Visible = false;
      this.grdSCOAdminFunctions.EmbeddedNavigator.Buttons.Prev.Visible = false;
      this.grdSCOAdminFunctions.EmbeddedNavigator.Buttons.Remove.Visible = false;
      this.grdSCOAdminFunctions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
        new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
      this.grdSCOAdminFunctions.ForeignKeyField = "SCO_PARAMETERS_ID";
      this.grdSCOAdminFunctions.Location = new System.Drawing.Point(14, 304);
      this.grdSCOAdminFunctions.MainView = this.vwSCOAdminFunctions;
      this.grdSCOAdminFunctions.Name = "grdSCOAdminFunctions";
      this.grdSCOAdminFunctions.Size = new System.Drawing.Size(365, 228);
      this.grdSCOAdminFunctions.TabIndex = 26;
      this.grdSCOAdminFunctions.UseEmbeddedNavigator = true;
      this.grdSCOAdminFunctions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.vwSCOAdminFunctions});
      // 
      // vwSCOAdminFunctions
      // 
      this.vwSCOAdminFunctions.GridControl = this.grdSCOAdminFunctions;
      this.vwSCOAdminFunctions.Name = "vwSCOAdminFunctions";
      this.vwSCOAdminFunctions.OptionsCustomization.AllowFilter = false;
      this.vwSCOAdminFunctions.OptionsCustomization.AllowGroup = false;
      this.vwSCOAdminFunctions.OptionsCustomization.AllowSort = false;
      this.vwSCOAdminFunctions.OptionsMenu.EnableColumnMenu = false;
      this.vwSCOAdminFunctions.OptionsMenu.EnableFooterMenu = false;
      this.vwSCOAdminFunctions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.vwSCOAdminFunctions.OptionsView.ShowGroupPanel = false;
      // 
      // edPicturesSize
      // 
      this.edPicturesSize.DbController = this.dbController;
      this.edPicturesSize.DbFieldName = "PICTURES_SIZE";
      this.edPicturesSize.LabelControl = this.lblPicturesSizeWidth;
      this.edPicturesSize.Location = new System.Drawing.Point(113, 23);
      this.edPicturesSize.Name = "edPicturesSize";
      this.edPicturesSize.Size = new System.Drawing.Size(87, 20);
      this.edPicturesSize.TabIndex = 29;
      // 
      // lblPicturesSizeWidth
      // 
      this.lblPicturesSizeWidth.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblPicturesSizeWidth.Appearance.Options.UseBackColor = true;
      this.lblPicturesSizeWidth.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblPicturesSizeWidth.Location = new System.Drawing.Point(13, 19);
      this.lblPicturesSizeWidth.Name = "lblPicturesSizeWidth";
      this.lblPicturesSizeWidth.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblPicturesSizeWidth.Size = new System.Drawing.Size(94, 26);
      this.lblPicturesSizeWidth.TabIndex = 28;
      this.lblPicturesSizeWidth.Text = "Width";
      this.lblPicturesSizeWidth.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // chkUseShortDescription
      // 
      this.chkUseShortDescription.DbController = this.dbController;
      this.chkUseShortDescription.DbFieldName = "USE_SHORT_DESCRIPTION";
      this.chkUseShortDescription.Location = new System.Drawing.Point(14, 14);
      this.chkUseShortDescription.Name = "chkUseShortDescription";
      this.chkUseShortDescription.Properties.Caption = "Use articles short description";
      this.chkUseShortDescription.Size = new System.Drawing.Size(263, 20);
      this.chkUseShortDescription.TabIndex = 30;
      // 
      // edPicturesSizeHeight
      // 
      this.edPicturesSizeHeight.DbController = this.dbController;
      this.edPicturesSizeHeight.DbFieldName = "PICTURES_SIZE_HEIGHT";
      this.edPicturesSizeHeight.LabelControl = this.lblPicturesSizeHeight;
      this.edPicturesSizeHeight.Location = new System.Drawing.Point(113, 74);
      this.edPicturesSizeHeight.Name = "edPicturesSizeHeight";
      this.edPicturesSizeHeight.Size = new System.Drawing.Size(87, 20);
      this.edPicturesSizeHeight.TabIndex = 32;
      // 
      // lblPicturesSizeHeight
      // 
      this.lblPicturesSizeHeight.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblPicturesSizeHeight.Appearance.Options.UseBackColor = true;
      this.lblPicturesSizeHeight.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblPicturesSizeHeight.Location = new System.Drawing.Point(13, 70);
      this.lblPicturesSizeHeight.Name = "lblPicturesSizeHeight";
      this.lblPicturesSizeHeight.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblPicturesSizeHeight.Size = new System.Drawing.Size(94, 26);
      this.lblPicturesSizeHeight.TabIndex = 31;
      this.lblPicturesSizeHeight.Text = "Height";
      this.lblPicturesSizeHeight.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // grpImagesSize
      // 
      this.grpImagesSize.Controls.Add(this.chkSquaredImages);
      this.grpImagesSize.Controls.Add(this.edPicturesSize);
      this.grpImagesSize.Controls.Add(this.edPicturesSizeHeight);
      this.grpImagesSize.Controls.Add(this.lblPicturesSizeWidth);
      this.grpImagesSize.Controls.Add(this.lblPicturesSizeHeight);
      this.grpImagesSize.Location = new System.Drawing.Point(546, 7);
      this.grpImagesSize.Name = "grpImagesSize";
      this.grpImagesSize.Size = new System.Drawing.Size(211, 114);
      this.grpImagesSize.TabIndex = 33;
      this.grpImagesSize.Text = "Images size (default)";
      // 
      // chkSquaredImages
      // 
      this.chkSquaredImages.DbController = null;
      this.chkSquaredImages.DbFieldName = null;
      this.chkSquaredImages.Location = new System.Drawing.Point(16, 43);
      this.chkSquaredImages.Name = "chkSquaredImages";
      this.chkSquaredImages.Properties.Caption = "Squared images";
      this.chkSquaredImages.Size = new System.Drawing.Size(184, 20);
      this.chkSquaredImages.TabIndex = 33;
      this.chkSquaredImages.CheckedChanged += new System.EventHandler(this.chkSquaredImages_CheckedChanged);
      // 
      // grpImagesSize_Articles
      // 
      this.grpImagesSize_Articles.Controls.Add(this.edArtPictureWidth);
      this.grpImagesSize_Articles.Controls.Add(this.edArtPictureHeight);
      this.grpImagesSize_Articles.Controls.Add(this.lblArtPictureWidth);
      this.grpImagesSize_Articles.Controls.Add(this.lblArtPictureHeight);
      this.grpImagesSize_Articles.Location = new System.Drawing.Point(763, 7);
      this.grpImagesSize_Articles.Name = "grpImagesSize_Articles";
      this.grpImagesSize_Articles.Size = new System.Drawing.Size(211, 85);
      this.grpImagesSize_Articles.TabIndex = 34;
      this.grpImagesSize_Articles.Text = "Images size override - Articles";
      // 
      // edArtPictureWidth
      // 
      this.edArtPictureWidth.DbController = this.dbController;
      this.edArtPictureWidth.DbFieldName = "ART_PICTURES_SIZE_WIDTH";
      this.edArtPictureWidth.LabelControl = this.lblArtPictureWidth;
      this.edArtPictureWidth.Location = new System.Drawing.Point(113, 23);
      this.edArtPictureWidth.Name = "edArtPictureWidth";
      this.edArtPictureWidth.Size = new System.Drawing.Size(87, 20);
      this.edArtPictureWidth.TabIndex = 29;
      // 
      // lblArtPictureWidth
      // 
      this.lblArtPictureWidth.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblArtPictureWidth.Appearance.Options.UseBackColor = true;
      this.lblArtPictureWidth.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblArtPictureWidth.Location = new System.Drawing.Point(13, 19);
      this.lblArtPictureWidth.Name = "lblArtPictureWidth";
      this.lblArtPictureWidth.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblArtPictureWidth.Size = new System.Drawing.Size(94, 26);
      this.lblArtPictureWidth.TabIndex = 28;
      this.lblArtPictureWidth.Text = "Width";
      this.lblArtPictureWidth.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // edArtPictureHeight
      // 
      this.edArtPictureHeight.DbController = this.dbController;
      this.edArtPictureHeight.DbFieldName = "ART_PICTURES_SIZE_HEIGHT";
      this.edArtPictureHeight.LabelControl = this.lblArtPictureHeight;
      this.edArtPictureHeight.Location = new System.Drawing.Point(113, 49);
      this.edArtPictureHeight.Name = "edArtPictureHeight";
      this.edArtPictureHeight.Size = new System.Drawing.Size(87, 20);
      this.edArtPictureHeight.TabIndex = 32;
      // 
      // lblArtPictureHeight
      // 
      this.lblArtPictureHeight.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblArtPictureHeight.Appearance.Options.UseBackColor = true;
      this.lblArtPictureHeight.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblArtPictureHeight.Location = new System.Drawing.Point(13, 45);
      this.lblArtPictureHeight.Name = "lblArtPictureHeight";
      this.lblArtPictureHeight.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblArtPictureHeight.Size = new System.Drawing.Size(94, 26);
      this.lblArtPictureHeight.TabIndex = 31;
      this.lblArtPictureHeight.Text = "Height";
      this.lblArtPictureHeight.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // grpImagesSize_Groups
      // 
      this.grpImagesSize_Groups.Controls.Add(this.edGroupPictureWidth);
      this.grpImagesSize_Groups.Controls.Add(this.edGroupPictureHeight);
      this.grpImagesSize_Groups.Controls.Add(this.lblGroupPictureWidth);
      this.grpImagesSize_Groups.Controls.Add(this.lblGroupPictureHeight);
      this.grpImagesSize_Groups.Location = new System.Drawing.Point(763, 183);
      this.grpImagesSize_Groups.Name = "grpImagesSize_Groups";
      this.grpImagesSize_Groups.Size = new System.Drawing.Size(211, 85);
      this.grpImagesSize_Groups.TabIndex = 36;
      this.grpImagesSize_Groups.Text = "Images size override - Groups";
      // 
      // edGroupPictureWidth
      // 
      this.edGroupPictureWidth.DbController = this.dbController;
      this.edGroupPictureWidth.DbFieldName = "GRP_PICTURES_SIZE_WIDTH";
      this.edGroupPictureWidth.LabelControl = this.lblGroupPictureWidth;
      this.edGroupPictureWidth.Location = new System.Drawing.Point(113, 23);
      this.edGroupPictureWidth.Name = "edGroupPictureWidth";
      this.edGroupPictureWidth.Size = new System.Drawing.Size(87, 20);
      this.edGroupPictureWidth.TabIndex = 29;
      // 
      // lblGroupPictureWidth
      // 
      this.lblGroupPictureWidth.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblGroupPictureWidth.Appearance.Options.UseBackColor = true;
      this.lblGroupPictureWidth.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblGroupPictureWidth.Location = new System.Drawing.Point(13, 19);
      this.lblGroupPictureWidth.Name = "lblGroupPictureWidth";
      this.lblGroupPictureWidth.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblGroupPictureWidth.Size = new System.Drawing.Size(94, 26);
      this.lblGroupPictureWidth.TabIndex = 28;
      this.lblGroupPictureWidth.Text = "Width";
      this.lblGroupPictureWidth.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // edGroupPictureHeight
      // 
      this.edGroupPictureHeight.DbController = this.dbController;
      this.edGroupPictureHeight.DbFieldName = "GRP_PICTURES_SIZE_HEIGHT";
      this.edGroupPictureHeight.LabelControl = this.lblGroupPictureHeight;
      this.edGroupPictureHeight.Location = new System.Drawing.Point(113, 49);
      this.edGroupPictureHeight.Name = "edGroupPictureHeight";
      this.edGroupPictureHeight.Size = new System.Drawing.Size(87, 20);
      this.edGroupPictureHeight.TabIndex = 32;
      // 
      // lblGroupPictureHeight
      // 
      this.lblGroupPictureHeight.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblGroupPictureHeight.Appearance.Options.UseBackColor = true;
      this.lblGroupPictureHeight.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblGroupPictureHeight.Location = new System.Drawing.Point(13, 45);
      this.lblGroupPictureHeight.Name = "lblGroupPictureHeight";
      this.lblGroupPictureHeight.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblGroupPictureHeight.Size = new System.Drawing.Size(94, 26);
      this.lblGroupPictureHeight.TabIndex = 31;
      this.lblGroupPictureHeight.Text = "Height";
      this.lblGroupPictureHeight.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // edInactivityTimeout
      // 
      this.edInactivityTimeout.DbController = this.dbController;
      this.edInactivityTimeout.DbFieldName = "INACTIVITY_TIMEOUT_SECS";
      this.edInactivityTimeout.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
      this.edInactivityTimeout.LabelControl = this.lblInactivityTimeout;
      this.edInactivityTimeout.Location = new System.Drawing.Point(205, 245);
      this.edInactivityTimeout.Name = "edInactivityTimeout";
      this.edInactivityTimeout.Properties.Appearance.Options.UseTextOptions = true;
      this.edInactivityTimeout.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.edInactivityTimeout.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.edInactivityTimeout.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.edInactivityTimeout.Size = new System.Drawing.Size(151, 20);
      this.edInactivityTimeout.TabIndex = 38;
      // 
      // lblInactivityTimeout
      // 
      this.lblInactivityTimeout.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblInactivityTimeout.Appearance.Options.UseBackColor = true;
      this.lblInactivityTimeout.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblInactivityTimeout.Location = new System.Drawing.Point(14, 244);
      this.lblInactivityTimeout.Name = "lblInactivityTimeout";
      this.lblInactivityTimeout.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblInactivityTimeout.Size = new System.Drawing.Size(185, 20);
      this.lblInactivityTimeout.TabIndex = 37;
      this.lblInactivityTimeout.Text = "Inactivity timeout (secs)";
      this.lblInactivityTimeout.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // chkUseQuantityDescription
      // 
      this.chkUseQuantityDescription.DbController = this.dbController;
      this.chkUseQuantityDescription.DbFieldName = "USE_QTY_DESCRIPTION";
      this.chkUseQuantityDescription.Location = new System.Drawing.Point(283, 14);
      this.chkUseQuantityDescription.Name = "chkUseQuantityDescription";
      this.chkUseQuantityDescription.Properties.Caption = "Use articles quantity description";
      this.chkUseQuantityDescription.Size = new System.Drawing.Size(257, 20);
      this.chkUseQuantityDescription.TabIndex = 39;
      // 
      // grpImagesSize_Menus
      // 
      this.grpImagesSize_Menus.Controls.Add(this.edMenuPictureWidth);
      this.grpImagesSize_Menus.Controls.Add(this.edMenuPictureHeight);
      this.grpImagesSize_Menus.Controls.Add(this.lblMenuPictureWidth);
      this.grpImagesSize_Menus.Controls.Add(this.lblMenuPictureHeight);
      this.grpImagesSize_Menus.Location = new System.Drawing.Point(763, 95);
      this.grpImagesSize_Menus.Name = "grpImagesSize_Menus";
      this.grpImagesSize_Menus.Size = new System.Drawing.Size(211, 85);
      this.grpImagesSize_Menus.TabIndex = 40;
      this.grpImagesSize_Menus.Text = "Images size override - Menus";
      // 
      // edMenuPictureWidth
      // 
      this.edMenuPictureWidth.DbController = this.dbController;
      this.edMenuPictureWidth.DbFieldName = "MNU_PICTURES_SIZE_WIDTH";
      this.edMenuPictureWidth.LabelControl = this.lblMenuPictureWidth;
      this.edMenuPictureWidth.Location = new System.Drawing.Point(113, 23);
      this.edMenuPictureWidth.Name = "edMenuPictureWidth";
      this.edMenuPictureWidth.Size = new System.Drawing.Size(87, 20);
      this.edMenuPictureWidth.TabIndex = 29;
      // 
      // lblMenuPictureWidth
      // 
      this.lblMenuPictureWidth.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblMenuPictureWidth.Appearance.Options.UseBackColor = true;
      this.lblMenuPictureWidth.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblMenuPictureWidth.Location = new System.Drawing.Point(13, 19);
      this.lblMenuPictureWidth.Name = "lblMenuPictureWidth";
      this.lblMenuPictureWidth.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblMenuPictureWidth.Size = new System.Drawing.Size(94, 26);
      this.lblMenuPictureWidth.TabIndex = 28;
      this.lblMenuPictureWidth.Text = "Width";
      this.lblMenuPictureWidth.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // edMenuPictureHeight
      // 
      this.edMenuPictureHeight.DbController = this.dbController;
      this.edMenuPictureHeight.DbFieldName = "MNU_PICTURES_SIZE_HEIGHT";
      this.edMenuPictureHeight.LabelControl = this.lblMenuPictureHeight;
      this.edMenuPictureHeight.Location = new System.Drawing.Point(113, 49);
      this.edMenuPictureHeight.Name = "edMenuPictureHeight";
      this.edMenuPictureHeight.Size = new System.Drawing.Size(87, 20);
      this.edMenuPictureHeight.TabIndex = 32;
      // 
      // lblMenuPictureHeight
      // 
      this.lblMenuPictureHeight.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblMenuPictureHeight.Appearance.Options.UseBackColor = true;
      this.lblMenuPictureHeight.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblMenuPictureHeight.Location = new System.Drawing.Point(13, 45);
      this.lblMenuPictureHeight.Name = "lblMenuPictureHeight";
      this.lblMenuPictureHeight.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblMenuPictureHeight.Size = new System.Drawing.Size(93, 26);
      this.lblMenuPictureHeight.TabIndex = 31;
      this.lblMenuPictureHeight.Text = "Height";
      this.lblMenuPictureHeight.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // TabControl
      // 
      this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TabControl.Location = new System.Drawing.Point(2, 2);
      this.TabControl.Name = "TabControl";
      this.TabControl.SelectedTabPage = this.xtpMain;
      this.TabControl.Size = new System.Drawing.Size(987, 609);
      this.TabControl.TabIndex = 42;
      this.TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
        this.xtpMain,
        this.xtpPrivacy});
      // 
      // xtpMain
      // 
      this.xtpMain.Controls.Add(this.chkEnableSingleSuspension);
      this.xtpMain.Controls.Add(this.chkActivateCardPay);
      this.xtpMain.Controls.Add(this.chkActivateEFTPay);
      this.xtpMain.Controls.Add(this.chkActivateSuspension);
      this.xtpMain.Controls.Add(this.chkUseQuantityDescription);
      this.xtpMain.Controls.Add(this.btnImportPrevConfiguration);
      this.xtpMain.Controls.Add(this.lblGroupGridRows);
      this.xtpMain.Controls.Add(this.grdSCOHelpPages);
      this.xtpMain.Controls.Add(this.edGroupGridRows);
      this.xtpMain.Controls.Add(this.lblHelpPages);
      this.xtpMain.Controls.Add(this.lblGroupGridCols);
      this.xtpMain.Controls.Add(this.grpImagesSize_Menus);
      this.xtpMain.Controls.Add(this.edGroupGridCols);
      this.xtpMain.Controls.Add(this.grdSCOAdminFunctions);
      this.xtpMain.Controls.Add(this.lblItemGridRows);
      this.xtpMain.Controls.Add(this.edItemGridRows);
      this.xtpMain.Controls.Add(this.lblSCOAdministrativeFunctions);
      this.xtpMain.Controls.Add(this.lblItemGridCols);
      this.xtpMain.Controls.Add(this.edInactivityTimeout);
      this.xtpMain.Controls.Add(this.edItemGridCols);
      this.xtpMain.Controls.Add(this.lblInactivityTimeout);
      this.xtpMain.Controls.Add(this.lblSuspensionTemplate);
      this.xtpMain.Controls.Add(this.grpImagesSize_Groups);
      this.xtpMain.Controls.Add(this.cbSuspensionTemplate);
      this.xtpMain.Controls.Add(this.grpImagesSize_Articles);
      this.xtpMain.Controls.Add(this.lblUsedGroup);
      this.xtpMain.Controls.Add(this.grpImagesSize);
      this.xtpMain.Controls.Add(this.cbUsedGroup);
      this.xtpMain.Controls.Add(this.chkUseShortDescription);
      this.xtpMain.Name = "xtpMain";
      this.xtpMain.Size = new System.Drawing.Size(985, 584);
      this.xtpMain.Text = "Main page";
      // 
      // chkEnableSingleSuspension
      // 
      this.chkEnableSingleSuspension.DbController = this.dbController;
      this.chkEnableSingleSuspension.DbFieldName = "ENABLE_SINGLE_SUSPENSION";
      this.chkEnableSingleSuspension.Location = new System.Drawing.Point(283, 64);
      this.chkEnableSingleSuspension.Name = "chkEnableSingleSuspension";
      this.chkEnableSingleSuspension.Properties.Caption = "Activate single suspension mode";
      this.chkEnableSingleSuspension.Size = new System.Drawing.Size(263, 20);
      this.chkEnableSingleSuspension.TabIndex = 45;
      // 
      // chkActivateCardPay
      // 
      this.chkActivateCardPay.DbController = this.dbController;
      this.chkActivateCardPay.DbFieldName = "ACTIVATE_CARD_PAY";
      this.chkActivateCardPay.Location = new System.Drawing.Point(14, 39);
      this.chkActivateCardPay.Name = "chkActivateCardPay";
      this.chkActivateCardPay.Properties.Caption = "Activate payment with customer card";
      this.chkActivateCardPay.Size = new System.Drawing.Size(263, 20);
      this.chkActivateCardPay.TabIndex = 43;
      // 
      // chkActivateEFTPay
      // 
      this.chkActivateEFTPay.DbController = this.dbController;
      this.chkActivateEFTPay.DbFieldName = "ACTIVATE_EFT_PAY";
      this.chkActivateEFTPay.Location = new System.Drawing.Point(283, 39);
      this.chkActivateEFTPay.Name = "chkActivateEFTPay";
      this.chkActivateEFTPay.Properties.Caption = "Activate payment with credit card";
      this.chkActivateEFTPay.Size = new System.Drawing.Size(257, 20);
      this.chkActivateEFTPay.TabIndex = 44;
      // 
      // chkActivateSuspension
      // 
      this.chkActivateSuspension.DbController = this.dbController;
      this.chkActivateSuspension.DbFieldName = "ACTIVATE_SUSPENSION";
      this.chkActivateSuspension.Location = new System.Drawing.Point(14, 64);
      this.chkActivateSuspension.Name = "chkActivateSuspension";
      this.chkActivateSuspension.Properties.Caption = "Activate transaction suspension";
      this.chkActivateSuspension.Size = new System.Drawing.Size(263, 20);
      this.chkActivateSuspension.TabIndex = 42;
      // 
      // btnImportPrevConfiguration
      // 
      this.btnImportPrevConfiguration.Location = new System.Drawing.Point(9, 269);
      this.btnImportPrevConfiguration.Name = "btnImportPrevConfiguration";
      this.btnImportPrevConfiguration.Size = new System.Drawing.Size(151, 36);
      this.btnImportPrevConfiguration.TabIndex = 41;
      this.btnImportPrevConfiguration.Text = "Import Previous\nConfiguration";
      this.btnImportPrevConfiguration.Click += new System.EventHandler(this.btnImportPrevConfiguration_Click);
      // 
      // xtpPrivacy
      // 
      this.xtpPrivacy.Controls.Add(this.quavorixLayoutControl1);
      this.xtpPrivacy.Name = "xtpPrivacy";
      this.xtpPrivacy.Size = new System.Drawing.Size(766, 572);
      this.xtpPrivacy.Text = "Privacy";
      // 
      // quavorixLayoutControl1
      // 
      this.quavorixLayoutControl1.Controls.Add(this.grdExposedFields);
      this.quavorixLayoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.quavorixLayoutControl1.Location = new System.Drawing.Point(0, 0);
      this.quavorixLayoutControl1.Name = "quavorixLayoutControl1";
      this.quavorixLayoutControl1.Root = this.layoutControlGroup1;
      this.quavorixLayoutControl1.Size = new System.Drawing.Size(766, 572);
      this.quavorixLayoutControl1.TabIndex = 33;
      this.quavorixLayoutControl1.Text = "quavorixLayoutControl1";
      // 
      // grdExposedFields
      // 
      this.grdExposedFields.CanMerge = false;
      this.grdExposedFields.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
      this.grdExposedFields.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
        new QUAVORIX.Admin.Components.GridColumnData("TABLE_NAME", "Table name", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
        new QUAVORIX.Admin.Components.GridColumnData("FIELD_NAME", "Field name", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
      this.grdExposedFields.DbController = this.dbController;
      this.grdExposedFields.DbTableName = "SCO_VISIBLE_FIELDS";
      this.grdExposedFields.EmbeddedNavigator.Buttons.Append.Visible = false;
      this.grdExposedFields.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
      this.grdExposedFields.EmbeddedNavigator.Buttons.Edit.Visible = false;
      this.grdExposedFields.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
      this.grdExposedFields.EmbeddedNavigator.Buttons.Next.Visible = false;
      this.grdExposedFields.EmbeddedNavigator.Buttons.Prev.Visible = false;
      this.grdExposedFields.EmbeddedNavigator.Buttons.Remove.Visible = false;
      this.grdExposedFields.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
        new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
      this.grdExposedFields.ForeignKeyField = "SCO_PARAMETERS_ID";
      this.grdExposedFields.Location = new System.Drawing.Point(12, 28);
      this.grdExposedFields.MainView = this.gvwExposedFields;
      this.grdExposedFields.Name = "grdExposedFields";
      this.grdExposedFields.Size = new System.Drawing.Size(742, 532);
      this.grdExposedFields.TabIndex = 23;
      this.grdExposedFields.UseEmbeddedNavigator = true;
      this.grdExposedFields.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.gvwExposedFields});
      // 
      // gvwExposedFields
      // 
      this.gvwExposedFields.GridControl = this.grdExposedFields;
      this.gvwExposedFields.Name = "gvwExposedFields";
      this.gvwExposedFields.OptionsCustomization.AllowFilter = false;
      this.gvwExposedFields.OptionsCustomization.AllowGroup = false;
      this.gvwExposedFields.OptionsCustomization.AllowSort = false;
      this.gvwExposedFields.OptionsMenu.EnableColumnMenu = false;
      this.gvwExposedFields.OptionsMenu.EnableFooterMenu = false;
      this.gvwExposedFields.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.gvwExposedFields.OptionsView.ShowGroupPanel = false;
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        this.layoutControlItem1});
      this.layoutControlGroup1.Name = "Root";
      this.layoutControlGroup1.Size = new System.Drawing.Size(766, 572);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.grdExposedFields;
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(746, 552);
      this.layoutControlItem1.Text = "Customers informations exposed by API";
      this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
      this.layoutControlItem1.TextSize = new System.Drawing.Size(192, 13);
      // 
      // SCOParametersForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(991, 613);
      this.EnableToolbarClean = false;
      this.EnableToolbarDelete = false;
      this.EnableToolbarInsert = false;
      this.EnableToolbarSearch = false;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MenuText = "SelfCheckout Parameters";
      this.Name = "SCOParametersForm";
      this.RelativeRibbonPageGroupName = "Self Checkout";
      this.RelativeRibbonPageName = "Self Checkout";
      this.RibbonBigButton = true;
      this.RibbonPageGroupName = "Self Checkout";
      this.RibbonPageName = "System";
      this.Text = "SelfCheckout Parameters";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edGroupGridRows.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edGroupGridCols.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edItemGridRows.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edItemGridCols.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSuspensionTemplate.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdSCOHelpPages)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwSCOHelpPages)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbUsedGroup.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdSCOAdminFunctions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwSCOAdminFunctions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPicturesSize.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkUseShortDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPicturesSizeHeight.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpImagesSize)).EndInit();
      this.grpImagesSize.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.chkSquaredImages.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpImagesSize_Articles)).EndInit();
      this.grpImagesSize_Articles.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edArtPictureWidth.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edArtPictureHeight.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpImagesSize_Groups)).EndInit();
      this.grpImagesSize_Groups.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edGroupPictureWidth.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edGroupPictureHeight.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edInactivityTimeout.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkUseQuantityDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpImagesSize_Menus)).EndInit();
      this.grpImagesSize_Menus.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edMenuPictureWidth.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edMenuPictureHeight.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
      this.TabControl.ResumeLayout(false);
      this.xtpMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.chkEnableSingleSuspension.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkActivateCardPay.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkActivateEFTPay.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkActivateSuspension.Properties)).EndInit();
      this.xtpPrivacy.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.quavorixLayoutControl1)).EndInit();
      this.quavorixLayoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.grdExposedFields)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gvwExposedFields)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      this.ResumeLayout(false);

    }
  }
}
