/*
 * Edits records of the DRINK_DISPENSERS table through a shared dbController, which binds the code,
 * description and credit-mode checkbox to their fields. Two child grids hold rows of
 * DRINK_DISPENSER_ARTICLES and DISPENSER_OP_CODES, keyed to the dispenser by DRINK_DISPENSER_ID
 * and DISPENSER_ID. Before a save, dbController raises CheckUserInput, which rejects any article
 * row whose factor is below 1; InitNewRow seeds new article rows with 1.
 */
using System.Data;

using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public class DrinkDispensersForm : FormBase
    {
        public DrinkDispensersForm()
        {
            InitializeComponent();
        }


        private void vwDrinkDispenserArticles_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            // New rows start at the minimum accepted factor, so an untouched row passes the check.
            vwDrinkDispenserArticles.GetDataRow(e.RowHandle)["QUANTITY_FACTOR"] = 1;
        }

        /// <summary>
        /// Runs before the dispenser is saved; returning false cancels the save.
        /// </summary>
        bool dbController_CheckUserInput()
        {
            bool result = true;
            // Every row is checked rather than stopping at the first error, so each bad factor
            // gets its own cell error and prompt.
            for (int i = 0; i < vwDrinkDispenserArticles.DataRowCount; i++)
            {
                DataRow row = vwDrinkDispenserArticles.GetDataRow(i);
                // Rows with no DataRow behind them are skipped and can never fail the check.
                if (row != null)
                {
                    // A missing or non-numeric factor is converted here and, if it lands below 1,
                    // is flagged like any other bad value.
                    int quantityFactor = SafeConvert.ToInt32(row["QUANTITY_FACTOR"]);
                    if (quantityFactor < 1)
                    {
                        grdDrinkDispenserArticles.SetCellError(i, "QUANTITY_FACTOR", Trl.T("Factor must be at least 1"));
                        // The error blocks the save; a factor below 1 is never stored.
                        QUAVORIXMessageBox.Show(this, Trl.T("Factor must be at least 1"), Trl.T("Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        result = false;
                    }
                }
            }
            // False if at least one row failed; an empty article grid returns true.
            return result;

        }

        private QUAVORIX.Admin.Components.DbTextEdit edCode;
        private QUAVORIX.Admin.Components.DbTextEdit edDescription;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        private QUAVORIX.Admin.Components.DbGrid grdDrinkDispenserArticles;
        private DevExpress.XtraGrid.Views.Grid.GridView vwDrinkDispenserArticles;
        private QUAVORIX.Admin.Components.DbCheckEdit chkCanDisable;
        private System.ComponentModel.IContainer components = null;
        private QUAVORIX.Admin.Components.DbGrid grdDrinkDispenserOperatorCodes;
        private DevExpress.XtraGrid.Views.Grid.GridView vwDrinkDispenserOpCodes;

        /// <summary>
        /// Only the designer's component container is released here, then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// The constructor must run this first, since it hooks the InitNewRow and CheckUserInput
        /// handlers; the BeginInit and EndInit pairs bracket the property setup so each control
        /// applies its settings once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrinkDispensersForm));
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdDrinkDispenserArticles = new QUAVORIX.Admin.Components.DbGrid();
            this.vwDrinkDispenserArticles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdDrinkDispenserOperatorCodes = new QUAVORIX.Admin.Components.DbGrid();
            this.vwDrinkDispenserOpCodes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.chkCanDisable = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDrinkDispenserArticles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDrinkDispenserArticles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDrinkDispenserOperatorCodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDrinkDispenserOpCodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanDisable.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.grdDrinkDispenserOperatorCodes);
            this.pnlControls.Controls.Add(this.chkCanDisable);
            this.pnlControls.Controls.Add(this.grdDrinkDispenserArticles);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Size = new System.Drawing.Size(577, 533);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "DRINK_DISPENSERS";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description FROM drink_dispensers ORDER BY code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(128, 27);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCode.Location = new System.Drawing.Point(16, 24);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(106, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(128, 60);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(248, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDescription.Location = new System.Drawing.Point(16, 57);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(106, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdDrinkDispenserArticles
            // 
            this.grdDrinkDispenserArticles.CanMerge = false;
            this.grdDrinkDispenserArticles.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdDrinkDispenserArticles.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("DISPENSER_ARTICLE_CODE", "Dispenser article code", null, default(QUAVORIX.Admin.Components.DbSearchMode), null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, default(QUAVORIX.Admin.Components.DbSortMode)),
            new QUAVORIX.Admin.Components.GridColumnData("ARTICLE_ID", "Converted article", new string[] {
                        "SELECT af.id, af.code, af.description",
                        "FROM articles af",
                        "!!VisibilityChildFilter",
                        "ORDER BY af.code"}, default(QUAVORIX.Admin.Components.DbSearchMode), null, "", null, false, 10023, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("QUANTITY_FACTOR", "Factor", null, default(QUAVORIX.Admin.Components.DbSearchMode), null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, default(QUAVORIX.Admin.Components.DbSortMode))});
            this.grdDrinkDispenserArticles.DbController = this.dbController;
            this.grdDrinkDispenserArticles.DbTableName = "DRINK_DISPENSER_ARTICLES";
            this.grdDrinkDispenserArticles.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdDrinkDispenserArticles.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdDrinkDispenserArticles.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdDrinkDispenserArticles.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdDrinkDispenserArticles.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdDrinkDispenserArticles.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdDrinkDispenserArticles.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdDrinkDispenserArticles.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdDrinkDispenserArticles.ForeignKeyField = "DRINK_DISPENSER_ID";
            this.grdDrinkDispenserArticles.Location = new System.Drawing.Point(16, 118);
            this.grdDrinkDispenserArticles.MainView = this.vwDrinkDispenserArticles;
            this.grdDrinkDispenserArticles.Name = "grdDrinkDispenserArticles";
            this.grdDrinkDispenserArticles.OrderBy = "dispenser_article_code";
            this.grdDrinkDispenserArticles.Size = new System.Drawing.Size(560, 215);
            this.grdDrinkDispenserArticles.TabIndex = 5;
            this.grdDrinkDispenserArticles.UseEmbeddedNavigator = true;
            this.grdDrinkDispenserArticles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDrinkDispenserArticles});
            // 
            // vwDrinkDispenserArticles
            // 
            this.vwDrinkDispenserArticles.GridControl = this.grdDrinkDispenserArticles;
            this.vwDrinkDispenserArticles.Name = "vwDrinkDispenserArticles";
            this.vwDrinkDispenserArticles.OptionsCustomization.AllowFilter = false;
            this.vwDrinkDispenserArticles.OptionsCustomization.AllowGroup = false;
            this.vwDrinkDispenserArticles.OptionsMenu.EnableColumnMenu = false;
            this.vwDrinkDispenserArticles.OptionsMenu.EnableFooterMenu = false;
            this.vwDrinkDispenserArticles.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwDrinkDispenserArticles.OptionsView.EnableAppearanceEvenRow = true;
            this.vwDrinkDispenserArticles.OptionsView.EnableAppearanceOddRow = true;
            this.vwDrinkDispenserArticles.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwDrinkDispenserArticles.OptionsView.ShowGroupPanel = false;
            this.vwDrinkDispenserArticles.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwDrinkDispenserArticles_InitNewRow);
            // 
            // grdDrinkDispenserOperatorCodes
            // 
            this.grdDrinkDispenserOperatorCodes.CanMerge = false;
            this.grdDrinkDispenserOperatorCodes.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdDrinkDispenserOperatorCodes.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("OPERATOR_ID", "Operator", new string[] {
                        "SELECT operators.id,CAST(operators.code AS VARCHAR(30))||' '||operators.description",
                        "FROM operators",
                        "ORDER BY operators.code"}, default(QUAVORIX.Admin.Components.DbSearchMode), null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DISPENSER_OP_CODE", "Dispenser Code", null, default(QUAVORIX.Admin.Components.DbSearchMode), null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, default(QUAVORIX.Admin.Components.DbSortMode))});
            this.grdDrinkDispenserOperatorCodes.DbController = this.dbController;
            this.grdDrinkDispenserOperatorCodes.DbTableName = "DISPENSER_OP_CODES";
            this.grdDrinkDispenserOperatorCodes.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdDrinkDispenserOperatorCodes.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdDrinkDispenserOperatorCodes.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdDrinkDispenserOperatorCodes.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdDrinkDispenserOperatorCodes.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdDrinkDispenserOperatorCodes.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdDrinkDispenserOperatorCodes.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdDrinkDispenserOperatorCodes.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdDrinkDispenserOperatorCodes.ForeignKeyField = "DISPENSER_ID";
            this.grdDrinkDispenserOperatorCodes.Location = new System.Drawing.Point(16, 340);
            this.grdDrinkDispenserOperatorCodes.MainView = this.vwDrinkDispenserOpCodes;
            this.grdDrinkDispenserOperatorCodes.Name = "grdDrinkDispenserOperatorCodes";
            this.grdDrinkDispenserOperatorCodes.Size = new System.Drawing.Size(328, 181);
            this.grdDrinkDispenserOperatorCodes.TabIndex = 121;
            this.grdDrinkDispenserOperatorCodes.UseEmbeddedNavigator = true;
            this.grdDrinkDispenserOperatorCodes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDrinkDispenserOpCodes});
            // 
            // vwDrinkDispenserOpCodes
            // 
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.vwDrinkDispenserOpCodes.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.DetailTip.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.DetailTip.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.vwDrinkDispenserOpCodes.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.Empty.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.Empty.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.vwDrinkDispenserOpCodes.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
            this.vwDrinkDispenserOpCodes.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwDrinkDispenserOpCodes.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.vwDrinkDispenserOpCodes.Appearance.EvenRow.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.EvenRow.Options.UseFont = true;
            this.vwDrinkDispenserOpCodes.Appearance.EvenRow.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwDrinkDispenserOpCodes.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
            this.vwDrinkDispenserOpCodes.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwDrinkDispenserOpCodes.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.vwDrinkDispenserOpCodes.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
            this.vwDrinkDispenserOpCodes.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwDrinkDispenserOpCodes.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.FilterPanel.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FilterPanel.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.vwDrinkDispenserOpCodes.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.FixedLine.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FixedLine.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.vwDrinkDispenserOpCodes.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwDrinkDispenserOpCodes.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.FocusedCell.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FocusedCell.Options.UseFont = true;
            this.vwDrinkDispenserOpCodes.Appearance.FocusedCell.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.vwDrinkDispenserOpCodes.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.vwDrinkDispenserOpCodes.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwDrinkDispenserOpCodes.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.FocusedRow.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FocusedRow.Options.UseFont = true;
            this.vwDrinkDispenserOpCodes.Appearance.FocusedRow.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.FooterPanel.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.FooterPanel.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.GroupButton.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.GroupButton.Options.UseBorderColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.GroupButton.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.vwDrinkDispenserOpCodes.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.vwDrinkDispenserOpCodes.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.GroupFooter.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.GroupFooter.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.vwDrinkDispenserOpCodes.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.GroupPanel.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.GroupPanel.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
            this.vwDrinkDispenserOpCodes.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.GroupRow.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.GroupRow.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.vwDrinkDispenserOpCodes.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwDrinkDispenserOpCodes.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwDrinkDispenserOpCodes.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.HideSelectionRow.Options.UseFont = true;
            this.vwDrinkDispenserOpCodes.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.vwDrinkDispenserOpCodes.Appearance.HorzLine.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.HorzLine.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwDrinkDispenserOpCodes.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.vwDrinkDispenserOpCodes.Appearance.OddRow.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.OddRow.Options.UseFont = true;
            this.vwDrinkDispenserOpCodes.Appearance.OddRow.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.vwDrinkDispenserOpCodes.Appearance.Preview.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.Preview.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwDrinkDispenserOpCodes.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.vwDrinkDispenserOpCodes.Appearance.Row.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.Row.Options.UseFont = true;
            this.vwDrinkDispenserOpCodes.Appearance.Row.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.vwDrinkDispenserOpCodes.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwDrinkDispenserOpCodes.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.vwDrinkDispenserOpCodes.Appearance.RowSeparator.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.RowSeparator.Options.UseFont = true;
            this.vwDrinkDispenserOpCodes.Appearance.RowSeparator.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.vwDrinkDispenserOpCodes.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwDrinkDispenserOpCodes.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.vwDrinkDispenserOpCodes.Appearance.SelectedRow.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.SelectedRow.Options.UseFont = true;
            this.vwDrinkDispenserOpCodes.Appearance.SelectedRow.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.vwDrinkDispenserOpCodes.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.vwDrinkDispenserOpCodes.Appearance.VertLine.Options.UseBackColor = true;
            this.vwDrinkDispenserOpCodes.Appearance.VertLine.Options.UseForeColor = true;
            this.vwDrinkDispenserOpCodes.GridControl = this.grdDrinkDispenserOperatorCodes;
            this.vwDrinkDispenserOpCodes.Name = "gridView1";
            this.vwDrinkDispenserOpCodes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwDrinkDispenserOpCodes.OptionsView.ShowGroupPanel = false;
            // 
            // chkCanDisable
            // 
            this.chkCanDisable.DbController = this.dbController;
            this.chkCanDisable.DbFieldName = "CAN_DISABLE";
            this.chkCanDisable.Location = new System.Drawing.Point(17, 96);
            this.chkCanDisable.Name = "chkCanDisable";
            this.chkCanDisable.Properties.Caption = "Can disable credit mode";
            this.chkCanDisable.Size = new System.Drawing.Size(215, 19);
            this.chkCanDisable.TabIndex = 4;
            // 
            // DrinkDispensersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(779, 533);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Drink dispensers";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "DrinkDispensersForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Devices";
            this.RibbonPageName = "System";
            this.Text = "Drink dispensers definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDrinkDispenserArticles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDrinkDispenserArticles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDrinkDispenserOperatorCodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDrinkDispenserOpCodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanDisable.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
