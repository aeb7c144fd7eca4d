/*
 * Provides a read-only search form over the admin modification log, with the field-level changes
 * of each entry shown in a grid linked by log id. Editors bound to dbController by column name
 * supply part of the search. The CustomizeSearch handler appends hand-built SQL for operation,
 * operator, date range and any criteria typed into the grid. ClearExtraControls and
 * AssignUnboundedControls switch the grid between an editable search state and a read-only browse
 * state. CustomDrawCell shades cells whose old and new values differ, but only while the operation
 * filter is Update.
 */
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Drawing;
using System.Data.Common;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// The designer turns off the insert, update, delete and undo toolbar actions, and
    /// BeforeLeaveRow reports no changes, so records can only be searched and viewed.
    /// </summary>
    public class AdminLogForm : FormBase
    {
        #region Member variables

        /// <summary>
        /// Filled in OnLoad from its ComboFillSql.
        /// </summary>
        DbComboBox cbOperator;
        QUAVORIXLabelControl lblOperator;
        QUAVORIXLabelControl lblTerminalName;
        DbTextEdit edTerminalName;
        QUAVORIXLabelControl lblTableName;
        QUAVORIXLabelControl lblFromDate;
        QUAVORIXLabelControl lblToDate;
        QUAVORIXLabelControl lblOperation;
        DbTextEdit edTableName;
        DbDateEdit edOperationTimestampFrom;
        DbDateEdit edOperationTimestampTo;
        DbTextEdit edAuthenticatedUser;
        QUAVORIXLabelControl lblAuthenticatedUser;
        /// <summary>
        /// Shows ADMIN_MODIFICATION_FIELDS rows joined to the log through
        /// ADMIN_MODIFICATION_LOG_ID, and its columns double as search criteria.
        /// </summary>
        protected DbGrid grdAdminModificationFields;
        protected GridView vwAdminLog;
        /// <summary>
        /// Holds the fixed designer items Insert=1, Update=2 and Delete=3 rather than rows from
        /// SQL.
        /// </summary>
        protected DbComboBox cbOperation;
        private IContainer components;

        #endregion

        #region Constructor

        public AdminLogForm()
        {
            InitializeComponent();

            // These four labels belong to the controls whose conditions CustomizeSearch builds by
            // hand.
            lblFromDate.ForeColor = DbController.SearchLabelColor;
            lblToDate.ForeColor = DbController.SearchLabelColor;
            lblOperator.ForeColor = DbController.SearchLabelColor;
            lblOperation.ForeColor = DbController.SearchLabelColor;
        }

        #endregion

        #region Overridden event handlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Fill User ComboBox
            cbOperator.FillComboBox();
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Appends to sql.AdditionalConditions in a fixed order: operation, operator, the two
        /// dates, then the grid criteria.
        /// </summary>
        private void dbController_CustomizeSearch(SqlParser sql)
        {
            // Any selected operation, including the first, filters the search; only no selection
            // (-1) leaves it out.
            if (cbOperation.SelectedIndex != -1)
                sql.AdditionalConditions += " AND operation = " + cbOperation.DbValue;

            // Index 0 is skipped, so the first operator entry means "any operator".
            if(cbOperator.SelectedIndex > 0)
                sql.AdditionalConditions += " AND operator_id = " + cbOperator.DbValue;

            DateTime dateTo = edOperationTimestampTo.DateTime;
            DateTime dateFrom = edOperationTimestampFrom.DateTime;

            // An unset date editor yields DateTime.MinValue (year 1), so year 1 means "no bound"
            // for both dates.
            if (dateTo.Year > 1)
                sql.AdditionalConditions += string.Format("AND operation_timestamp <= {0} "
                    , SqlHelper.TO_DATE(dateTo, false));

            if (dateFrom.Year > 1)
            {
                sql.AdditionalConditions += string.Format("AND operation_timestamp >= {0} "
                        , SqlHelper.TO_DATE(dateFrom, false));

                // A from-date at exactly midnight with no to-date limits the search to that single
                // day, e.g. from 5 Mar 00:00 gives 5 Mar 00:00 to 6 Mar 00:00; any time part
                // leaves the range open-ended.
                if (dateFrom == dateFrom.Date && dateTo.Year == 1)
                    sql.AdditionalConditions += string.Format("AND operation_timestamp <= {0} "
                        , SqlHelper.TO_DATE(dateFrom.AddDays(1), false));
            }

            // Values typed into the grid's new-item row become subqueries on
            // ADMIN_MODIFICATION_FIELDS, so a log entry matches only if one of its field rows
            // matches. Each non-null cell adds its own IN clause, so the conditions combine with
            // AND.
            for (int iRow = 0; iRow < vwAdminLog.DataRowCount; iRow++)
            {
                DataRow row = vwAdminLog.GetDataRow(iRow);

                // A null row stops the whole loop, so later rows add no conditions.
                if (row == null)
                    return;

                for (int i = 0; i < grdAdminModificationFields.DbColumns.Count; i++)
                {
                    GridColumnData column = grdAdminModificationFields.DbColumns[i];

                    // Both null and DBNull count as empty, so a blank cell adds no condition.
                    if (row[column.DbFieldName] != null && row[column.DbFieldName] != DBNull.Value)
                    {
                        object oValue = row[column.DbFieldName];
                        // For FIELD_NAME typed as X this builds "AND <alias>id IN (SELECT
                        // ADMIN_MODIFICATION_LOG_ID FROM ADMIN_MODIFICATION_FIELDS WHERE
                        // FIELD_NAME=<X as char>) ".
                        string query = string.Format("AND {0}id IN (SELECT {1} FROM {2} WHERE "
                            , dbController.DbSearchTableAlias
                            , grdAdminModificationFields.ForeignKeyField
                            , grdAdminModificationFields.DbTableName);

                        // FIELD_NAME is set to Equal, while OLD_VALUE and NEW_VALUE are set to
                        // Like and so take the else branch.
                        if (column.SearchMode == DbSearchMode.Equal)
                        {
                            query += string.Format("{0}={1}", column.DbFieldName, SqlHelper.ToChar(oValue));
                        }
                        else
                        {
                            // Contains mode compares upper-cased text so the match ignores case.
                            query += string.Format("UPPER({0}) LIKE {1} ", column.DbFieldName,
                                SqlHelper.Quote("%" + oValue.ToString().ToUpper() + "%"));
                        }

                        // Closes the subquery bracket opened in the format string above.
                        query += ") ";

                        sql.AdditionalConditions += query;
                    }
                }
            }
        }

        /// <summary>
        /// The form never saves, so leaving a row must not prompt about unsaved changes.
        /// </summary>
        private void AdminLogForm_BeforeLeaveRow(ref bool isDataModified)
        {
            // We are readonly here
            isDataModified = false;
        }

        private void dbController_ClearExtraControls()
        {
            // A cleared search starts from today's midnight, which with no to-date restricts
            // results to today.
            edOperationTimestampFrom.DbValue = DateTime.Now.Date;
            // A cleared to-date has year 1 in CustomizeSearch, so together with the midnight
            // from-date the one-day rule applies.
            edOperationTimestampTo.DbValue = null;
            edTableName.DbValue = null;
            edTerminalName.DbValue = null;
            cbOperation.DbValue = null;

            // Search mode makes the grid editable with no new-item row; the editable state lets
            // criteria be typed into the grid cells.
            vwAdminLog.OptionsBehavior.Editable = true;
            vwAdminLog.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
        }

        private void vwAdminLog_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            GridView view = (GridView)sender;
            DataRow row = view.GetDataRow(e.RowHandle);

            if (row == null)
                return;

            // 2 = Update
            if (SafeConvert.ToInt32(cbOperation.DbValue) != 2)
                return;

            Color highlightColor = Color.Gold;
            // Both values come from the row rather than from the drawn cell, so every cell of a
            // changed row gets the same fill.
            object oldValue = row["OLD_VALUE"];
            object newValue = row["NEW_VALUE"];

            string sOld = "";
            string sNew = "";
            if (!(oldValue is DBNull))
                sOld = Convert.ToString(oldValue);

            if (!(newValue is DBNull))
                sNew = Convert.ToString(newValue);

            // Both sides are compared as strings with DBNull as empty, so null versus empty text
            // counts as unchanged. The whole cell is painted before default drawing and so sits
            // behind the text.
            if (sOld != sNew)
                using (SolidBrush brush = new SolidBrush(highlightColor))
                    e.Graphics.FillRectangle(brush, e.Bounds);
        }
        #endregion

        /// <summary>
        /// Runs as the controller's AssignUnboundedControls handler and undoes the search state set
        /// in ClearExtraControls.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            // Once records are shown the grid is read-only, and the top new-item row serves as the
            // row for typing field criteria.
            vwAdminLog.OptionsBehavior.Editable = false;

            vwAdminLog.OptionsView.NewItemRowPosition = NewItemRowPosition.Top;
        }

        #region Dispose
        /// <summary>
        /// Releases the designer container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer Region

        /// <summary>
        /// Creates the editors, binds most of them to dbController by DbFieldName and wires the
        /// controller and grid events. It also sets the base search statement, which lists id,
        /// table name, operation and timestamp ordered by those three. The to-date editor has no
        /// controller or field name, so only CustomizeSearch reads it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(AdminLogForm));
            this.lblOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbOperator = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblTableName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTableName = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblTerminalName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTerminalName = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFromDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOperationTimestampFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.grdAdminModificationFields = new QUAVORIX.Admin.Components.DbGrid();
            this.vwAdminLog = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblToDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbOperation = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblOperation = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOperationTimestampTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblAuthenticatedUser = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edAuthenticatedUser = new QUAVORIX.Admin.Components.DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTableName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTerminalName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOperationTimestampFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOperationTimestampFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAdminModificationFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwAdminLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOperationTimestampTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOperationTimestampTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAuthenticatedUser.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.edAuthenticatedUser);
            this.pnlControls.Controls.Add(this.lblAuthenticatedUser);
            this.pnlControls.Controls.Add(this.edOperationTimestampTo);
            this.pnlControls.Controls.Add(this.lblOperation);
            this.pnlControls.Controls.Add(this.cbOperation);
            this.pnlControls.Controls.Add(this.lblToDate);
            this.pnlControls.Controls.Add(this.grdAdminModificationFields);
            this.pnlControls.Controls.Add(this.lblFromDate);
            this.pnlControls.Controls.Add(this.edOperationTimestampFrom);
            this.pnlControls.Controls.Add(this.lblTerminalName);
            this.pnlControls.Controls.Add(this.edTerminalName);
            this.pnlControls.Controls.Add(this.lblTableName);
            this.pnlControls.Controls.Add(this.edTableName);
            this.pnlControls.Controls.Add(this.lblOperator);
            this.pnlControls.Controls.Add(this.cbOperator);
            this.pnlControls.Size = new System.Drawing.Size(586, 541);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "ADMIN_MODIFICATION_LOG";
            this.dbController.SearchColumnNames = new string[] {
        "Tablename",
        "Operation",
        "Timestamp"};
            this.dbController.SearchStatement = new string[] {
        "select",
        "log.id id,",
        "log.table_name tablename,",
        "log .operation operation,",
        "log.operation_timestamp ts_timestamp ",
        "from admin_modification_log log",
        "order by log.table_name,log.operation,log.operation_timestamp"};
            this.dbController.AssignUnboundedControls += dbController_AssignUnboundedControls;
            this.dbController.ClearExtraControls += dbController_ClearExtraControls;
            this.dbController.CustomizeSearch += dbController_CustomizeSearch;
            // 
            // lblOperator
            // 
            this.lblOperator.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOperator.Appearance.Options.UseBackColor = true;
            this.lblOperator.Appearance.Options.UseTextOptions = true;
            this.lblOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblOperator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOperator.Location = new System.Drawing.Point(10, 42);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOperator.Size = new System.Drawing.Size(95, 26);
            this.lblOperator.TabIndex = 47;
            this.lblOperator.Text = "Operator";
            this.lblOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbOperator
            // 
            this.cbOperator.AlphanumericSort = true;
            this.cbOperator.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description,",
        "FROM operators",
        "ORDER BY code"};
            this.cbOperator.DbController = this.dbController;
            this.cbOperator.DbFieldName = "OPERATOR_ID";
            this.cbOperator.EditValue = "";
            this.cbOperator.LabelControl = this.lblOperator;
            this.cbOperator.Location = new System.Drawing.Point(110, 45);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOperator.Properties.PopupSizeable = true;
            this.cbOperator.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbOperator.Size = new System.Drawing.Size(198, 20);
            this.cbOperator.TabIndex = 1;
            // 
            // lblTableName
            // 
            this.lblTableName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTableName.Appearance.Options.UseBackColor = true;
            this.lblTableName.Appearance.Options.UseTextOptions = true;
            this.lblTableName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTableName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTableName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTableName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTableName.Location = new System.Drawing.Point(10, 12);
            this.lblTableName.Name = "lblTableName";
            this.lblTableName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTableName.Size = new System.Drawing.Size(95, 26);
            this.lblTableName.TabIndex = 53;
            this.lblTableName.Text = "Table Name";
            this.lblTableName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTableName
            // 
            this.edTableName.DbController = this.dbController;
            this.edTableName.DbFieldName = "TABLE_NAME";
            this.edTableName.EditValue = "";
            this.edTableName.LabelControl = this.lblTableName;
            this.edTableName.Location = new System.Drawing.Point(110, 15);
            this.edTableName.Name = "edTableName";
            this.edTableName.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edTableName.Size = new System.Drawing.Size(463, 20);
            this.edTableName.TabIndex = 0;
            // 
            // lblTerminalName
            // 
            this.lblTerminalName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTerminalName.Appearance.Options.UseBackColor = true;
            this.lblTerminalName.Appearance.Options.UseTextOptions = true;
            this.lblTerminalName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTerminalName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTerminalName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTerminalName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTerminalName.Location = new System.Drawing.Point(319, 72);
            this.lblTerminalName.Name = "lblTerminalName";
            this.lblTerminalName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTerminalName.Size = new System.Drawing.Size(95, 26);
            this.lblTerminalName.TabIndex = 55;
            this.lblTerminalName.Text = "Terminal Name";
            this.lblTerminalName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTerminalName
            // 
            this.edTerminalName.DbController = this.dbController;
            this.edTerminalName.DbFieldName = "TERMINAL_NAME";
            this.edTerminalName.EditValue = "";
            this.edTerminalName.LabelControl = this.lblTerminalName;
            this.edTerminalName.Location = new System.Drawing.Point(421, 75);
            this.edTerminalName.Name = "edTerminalName";
            this.edTerminalName.Properties.ReadOnly = true;
            this.edTerminalName.Size = new System.Drawing.Size(152, 20);
            this.edTerminalName.TabIndex = 4;
            // 
            // lblFromDate
            // 
            this.lblFromDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFromDate.Appearance.Options.UseBackColor = true;
            this.lblFromDate.Appearance.Options.UseTextOptions = true;
            this.lblFromDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblFromDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblFromDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFromDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblFromDate.Location = new System.Drawing.Point(10, 72);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFromDate.Size = new System.Drawing.Size(95, 26);
            this.lblFromDate.TabIndex = 61;
            this.lblFromDate.Text = "From date";
            this.lblFromDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOperationTimestampFrom
            // 
            this.edOperationTimestampFrom.DbController = this.dbController;
            this.edOperationTimestampFrom.DbFieldName = "OPERATION_TIMESTAMP";
            this.edOperationTimestampFrom.DbValue = resources.GetObject("edOperationTimestampFrom.DbValue");
            this.edOperationTimestampFrom.EditValue = null;
            this.edOperationTimestampFrom.LabelControl = this.lblFromDate;
            this.edOperationTimestampFrom.Location = new System.Drawing.Point(110, 75);
            this.edOperationTimestampFrom.Name = "edOperationTimestampFrom";
            this.edOperationTimestampFrom.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.edOperationTimestampFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edOperationTimestampFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edOperationTimestampFrom.Properties.DisplayFormat.FormatString = "G";
            this.edOperationTimestampFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edOperationTimestampFrom.Properties.EditFormat.FormatString = "G";
            this.edOperationTimestampFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edOperationTimestampFrom.Properties.Mask.BeepOnError = true;
            this.edOperationTimestampFrom.Properties.Mask.EditMask = "G";
            this.edOperationTimestampFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edOperationTimestampFrom.Size = new System.Drawing.Size(198, 20);
            this.edOperationTimestampFrom.TabIndex = 3;
            // 
            // grdAdminModificationFields
            // 
            this.grdAdminModificationFields.CanMerge = false;
            this.grdAdminModificationFields.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdAdminModificationFields.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("FIELD_NAME", "Field name", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("OLD_VALUE", "Old value", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("NEW_VALUE", "New value", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdAdminModificationFields.DbController = this.dbController;
            this.grdAdminModificationFields.DbTableName = "ADMIN_MODIFICATION_FIELDS";
            // 
            // grdAdminModificationFields.EmbeddedNavigator
            // 
            this.grdAdminModificationFields.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdAdminModificationFields.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdAdminModificationFields.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdAdminModificationFields.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdAdminModificationFields.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdAdminModificationFields.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdAdminModificationFields.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdAdminModificationFields.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdAdminModificationFields.ForeignKeyField = "ADMIN_MODIFICATION_LOG_ID";
            this.grdAdminModificationFields.Location = new System.Drawing.Point(10, 140);
            this.grdAdminModificationFields.MainView = this.vwAdminLog;
            this.grdAdminModificationFields.Name = "grdAdminModificationFields";
            this.grdAdminModificationFields.OrderBy = "admin_modification_log_id";
            this.grdAdminModificationFields.PrimaryKeyField = "";
            this.grdAdminModificationFields.Size = new System.Drawing.Size(565, 396);
            this.grdAdminModificationFields.TabIndex = 6;
            this.grdAdminModificationFields.UseEmbeddedNavigator = true;
            this.grdAdminModificationFields.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwAdminLog});
            // 
            // vwAdminLog
            // 
            this.vwAdminLog.GridControl = this.grdAdminModificationFields;
            this.vwAdminLog.Name = "vwAdminLog";
            this.vwAdminLog.OptionsCustomization.AllowFilter = false;
            this.vwAdminLog.OptionsCustomization.AllowGroup = false;
            this.vwAdminLog.OptionsMenu.EnableColumnMenu = false;
            this.vwAdminLog.OptionsMenu.EnableFooterMenu = false;
            this.vwAdminLog.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwAdminLog.OptionsView.EnableAppearanceEvenRow = true;
            this.vwAdminLog.OptionsView.EnableAppearanceOddRow = true;
            this.vwAdminLog.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            this.vwAdminLog.OptionsView.ShowGroupPanel = false;
            this.vwAdminLog.CustomDrawCell += vwAdminLog_CustomDrawCell;
            // 
            // lblToDate
            // 
            this.lblToDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblToDate.Appearance.Options.UseBackColor = true;
            this.lblToDate.Appearance.Options.UseTextOptions = true;
            this.lblToDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblToDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblToDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblToDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblToDate.Location = new System.Drawing.Point(10, 102);
            this.lblToDate.Name = "lblToDate";
            this.lblToDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblToDate.Size = new System.Drawing.Size(95, 26);
            this.lblToDate.TabIndex = 66;
            this.lblToDate.Text = "To date";
            this.lblToDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbOperation
            // 
            this.cbOperation.ComboFillSql = null;
            this.cbOperation.DbController = this.dbController;
            this.cbOperation.DbFieldName = "OPERATION";
            this.cbOperation.EditValue = "";
            this.cbOperation.LabelControl = this.lblOperation;
            this.cbOperation.Location = new System.Drawing.Point(421, 45);
            this.cbOperation.Name = "cbOperation";
            this.cbOperation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOperation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Insert", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Update", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Delete", 3, -1)});
            this.cbOperation.Properties.PopupSizeable = true;
            this.cbOperation.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbOperation.Size = new System.Drawing.Size(152, 20);
            this.cbOperation.TabIndex = 2;
            // 
            // lblOperation
            // 
            this.lblOperation.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOperation.Appearance.Options.UseBackColor = true;
            this.lblOperation.Appearance.Options.UseTextOptions = true;
            this.lblOperation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblOperation.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblOperation.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOperation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOperation.Location = new System.Drawing.Point(319, 42);
            this.lblOperation.Name = "lblOperation";
            this.lblOperation.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOperation.Size = new System.Drawing.Size(95, 26);
            this.lblOperation.TabIndex = 68;
            this.lblOperation.Text = "Operation";
            this.lblOperation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOperationTimestampTo
            // 
            this.edOperationTimestampTo.DbController = null;
            this.edOperationTimestampTo.DbFieldName = "";
            this.edOperationTimestampTo.DbValue = resources.GetObject("edOperationTimestampTo.DbValue");
            this.edOperationTimestampTo.EditValue = null;
            this.edOperationTimestampTo.LabelControl = this.lblToDate;
            this.edOperationTimestampTo.Location = new System.Drawing.Point(110, 105);
            this.edOperationTimestampTo.Name = "edOperationTimestampTo";
            this.edOperationTimestampTo.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.edOperationTimestampTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edOperationTimestampTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edOperationTimestampTo.Properties.DisplayFormat.FormatString = "G";
            this.edOperationTimestampTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edOperationTimestampTo.Properties.EditFormat.FormatString = "G";
            this.edOperationTimestampTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edOperationTimestampTo.Properties.Mask.BeepOnError = true;
            this.edOperationTimestampTo.Properties.Mask.EditMask = "G";
            this.edOperationTimestampTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edOperationTimestampTo.Size = new System.Drawing.Size(198, 20);
            this.edOperationTimestampTo.TabIndex = 5;
            // 
            // lblAuthenticatedUser
            // 
            this.lblAuthenticatedUser.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblAuthenticatedUser.Appearance.Options.UseBackColor = true;
            this.lblAuthenticatedUser.Appearance.Options.UseTextOptions = true;
            this.lblAuthenticatedUser.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblAuthenticatedUser.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblAuthenticatedUser.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAuthenticatedUser.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblAuthenticatedUser.Location = new System.Drawing.Point(319, 102);
            this.lblAuthenticatedUser.Name = "lblAuthenticatedUser";
            this.lblAuthenticatedUser.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAuthenticatedUser.Size = new System.Drawing.Size(95, 26);
            this.lblAuthenticatedUser.TabIndex = 69;
            this.lblAuthenticatedUser.Text = "Authenticated user";
            this.lblAuthenticatedUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edAuthenticatedUser
            // 
            this.edAuthenticatedUser.DbController = this.dbController;
            this.edAuthenticatedUser.DbFieldName = "AUTHENTICATED_USER";
            this.edAuthenticatedUser.EditValue = "";
            this.edAuthenticatedUser.LabelControl = this.lblAuthenticatedUser;
            this.edAuthenticatedUser.Location = new System.Drawing.Point(421, 105);
            this.edAuthenticatedUser.Name = "edAuthenticatedUser";
            this.edAuthenticatedUser.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edAuthenticatedUser.Size = new System.Drawing.Size(152, 20);
            this.edAuthenticatedUser.TabIndex = 70;
            // 
            // AdminLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(783, 541);
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarUndo = false;
            this.EnableToolbarUpdate = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Admin modification log";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "AdminLogForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Admin";
            this.RibbonPageName = "Support";
            this.Text = "Admin modification log";
            this.BeforeLeaveRow += AdminLogForm_BeforeLeaveRow;
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTableName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTerminalName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOperationTimestampFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOperationTimestampFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAdminModificationFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwAdminLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOperationTimestampTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOperationTimestampTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAuthenticatedUser.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
