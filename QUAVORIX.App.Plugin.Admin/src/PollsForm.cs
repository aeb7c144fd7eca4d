/*
 * Edits poll records through the inherited dbController, which reads from the POLLS table: the
 * bound editors cover code, title, question, date range, points and campaign, and a child grid
 * holds the poll's choices linked by POLL_ID. The second tab summarises responses for the one
 * selected poll. RefreshStatistics counts responses per choice text, fills the list view with each
 * count and its percentage, and stores the percentage in each item's Tag. The owner-drawn list
 * view then reads that Tag to paint a gradient bar. A refresh runs when the user switches to that
 * tab, clicks Refresh, or moves to another record while the tab is shown.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.App.Plugin.Admin
{

    public class PollsForm : FormBase
    {
        private IContainer components;

        private Label label5;
        private DbDateEdit edDateTo;
        private Label label4;
        private DbDateEdit edDateFrom;
        private Label label3;
        private DbMemoEdit tbQuestion;
        private Label label2;
        private DbTextEdit tbTitle;
        private Label label1;
        private DbTextEdit tbCode;

        public PollsForm()
            : base()
        {
            // This must run before any handler fires, because it creates every control and
            // attaches the tab, button, draw and dbController events.
            InitializeComponent();
        }

        private DbTextEdit tbEarnedPoints;
        private Label label6;
        private TabControl tabControl1;
        private TabPage tabBase;
        private GroupBox grpChoices;
        /// <summary>
        /// The grid shows POLL_CHOICES rows whose POLL_ID matches the current poll, through the
        /// same dbController as the editors.
        /// </summary>
        protected DbGrid grdChoices;
        protected GridView vwChoices;
        private TabPage tabSummary;
        private TabPage tabDetails;
        private Button btnRefresh;
        private GroupBox gbResults;
        private Label lblResponseCount;
        /// <summary>
        /// OwnerDraw is set on this list, so its headers and cells are painted by the two draw
        /// handlers below. Its columns are choice, count, percentage and a bar.
        /// </summary>
        private ListView lvResults;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Label label7;
        private DbSearchComboBox cbPollCampaign;

        /// <summary>
        /// Leaving the results tab does nothing, so the old results stay until the tab is shown
        /// again.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 1)
            {
                RefreshStatistics();
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // The button sits on the results tab and re-queries every time it is clicked, so it
            // picks up responses added since the last load.
            RefreshStatistics();
        }

        /// <summary>
        /// Fills the results tab for the single selected poll, and hides it for no selection,
        /// several selections or an ID of zero or less.
        /// </summary>
        private void RefreshStatistics()
        {
            if (dbController.SelectedRecords.RecordCount != 1)
            {
                gbResults.Visible = false;
                return;
            }
            int pollID = dbController.SelectedRecords.GetRecord(0).ID;
            if (pollID <= 0)
            {
                gbResults.Visible = false;
                return;
            }
            gbResults.Visible = true;

            // Rows are grouped by choice text, so choices with the same text share one row.
            DbDataTable resultsTable = Globals.SelectTable(
                $"select pc.choice_text, count(*) cnt from poll_responses pr join poll_choices pc on pr.choice_id=pc.id where pr.poll_id={pollID} group by pc.choice_text order by count(*) desc");
            // The first pass sums all counts so the second pass can turn each count into a share.
            int totalPreferenceCount = 0;
            for (int rowIndex = 0; rowIndex < resultsTable.RecordCount; rowIndex++)
            {
                var row = resultsTable.GetRecord(rowIndex);
                // Each cnt is a count, so the sum is the total number of responses for this poll
                // across all choices.
                totalPreferenceCount += Convert.ToInt32(row["cnt"]);
            }
            // This replaces the label's design-time text with the translated format, filled with
            // the total.
            lblResponseCount.Text = Trl.T("Preference count: {0}", totalPreferenceCount);

            // Clearing first keeps repeated refreshes from adding the same rows twice.
            lvResults.Items.Clear();
            for (int rowIndex = 0; rowIndex < resultsTable.RecordCount; rowIndex++)
            {
                var row = resultsTable.GetRecord(rowIndex);
                int cnt = Convert.ToInt32(row["cnt"]);
                string choiceText = Convert.ToString(row["choice_text"]);
                decimal percentage = 0;
                // Keeps an empty result set from dividing by zero.
                if (totalPreferenceCount != 0)
                {
                    // For example, 3 of 8 responses gives 37.50.
                    percentage = 100m * cnt / Convert.ToDecimal(totalPreferenceCount);
                }
                // The format always shows two decimals, so 37.5 becomes "37.50" and an empty poll
                // shows "0.00". The empty fourth subitem only holds the cell where the bar is
                // drawn.
                ListViewItem newItem = new ListViewItem(new string[]
                {
                    choiceText,
                    cnt.ToString(),
                    percentage.ToString("##0.00"),
                    string.Empty
                });
                newItem.Tag = percentage;
                lvResults.Items.Add(newItem);
            }
        }

        /// <summary>
        /// Runs once per subitem. A percentage of 100 fills the whole cell and 0 draws a bar of no
        /// width.
        /// </summary>
        private void lvResults_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Only the fourth, text-less column is painted by hand; the others draw normally.
            if (e.ColumnIndex < 3)
            {
                e.DrawDefault = true;
                return;
            }
            // A column with no width has no room for a bar.
            if (e.Bounds.Width <= 0)
            {
                return;
            }
            // The gradient spans the whole cell, so a longer bar reaches further into red.
            var brush = new LinearGradientBrush(e.Bounds, Color.Green, Color.Red, LinearGradientMode.Horizontal);
            try
            {
                // Tag holds the percentage set in RefreshStatistics, so it must stay a boxed
                // decimal. For example, 37.50 in a 100 px column gives a 37 px bar.
                var width = (int)(((decimal)e.Item.Tag) * e.Bounds.Width / 100m);
                // Leaves a 2 px gap above and below the bar.
                e.Graphics.FillRectangle(brush, new Rectangle(e.Bounds.X, e.Bounds.Y + 2, width, e.Bounds.Height - 4));
            }
            finally
            {
                // The brush is built for each cell's bounds, so it is disposed after every draw,
                // even if the cast above throws.
                brush.Dispose();
            }
        }

        /// <summary>
        /// Attached to dbController in InitializeComponent and raised with the newly loaded table.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            // Index 1 is the results tab, so moving between records refreshes it only while it is
            // shown.
            if (tabControl1.SelectedIndex == 1)
            {
                RefreshStatistics();
            }
        }

        private void lvResults_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // With OwnerDraw on, the headers must be drawn here or they stay blank.
            e.DrawDefault = true;
        }

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // components is disposed only on an explicit dispose and only when it was created, before
      // the base class releases its own resources.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PollsForm));
            this.label1 = new System.Windows.Forms.Label();
            this.tbCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tbTitle = new QUAVORIX.Admin.Components.DbTextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.tbQuestion = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbEarnedPoints = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabBase = new System.Windows.Forms.TabPage();
            this.cbPollCampaign = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.grpChoices = new System.Windows.Forms.GroupBox();
            this.grdChoices = new QUAVORIX.Admin.Components.DbGrid();
            this.vwChoices = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabSummary = new System.Windows.Forms.TabPage();
            this.gbResults = new System.Windows.Forms.GroupBox();
            this.lblResponseCount = new System.Windows.Forms.Label();
            this.lvResults = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.tabDetails = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbQuestion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbEarnedPoints.Properties)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPollCampaign.Properties)).BeginInit();
            this.grpChoices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwChoices)).BeginInit();
            this.tabSummary.SuspendLayout();
            this.gbResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl1);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "POLLS";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Title"};
            this.dbController.SearchStatement = new string[] {
        "select id, code, title",
        "from polls",
        "order by code"};
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Code";
            // 
            // tbCode
            // 
            this.tbCode.DbController = this.dbController;
            this.tbCode.DbFieldName = "CODE";
            this.tbCode.Label = this.label1;
            this.tbCode.Location = new System.Drawing.Point(157, 6);
            this.tbCode.Name = "tbCode";
            this.tbCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.tbCode.Size = new System.Drawing.Size(271, 20);
            this.tbCode.TabIndex = 2;
            // 
            // tbTitle
            // 
            this.tbTitle.DbController = this.dbController;
            this.tbTitle.DbFieldName = "TITLE";
            this.tbTitle.Label = this.label2;
            this.tbTitle.Location = new System.Drawing.Point(157, 32);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.tbTitle.Size = new System.Drawing.Size(271, 20);
            this.tbTitle.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Title";
            // 
            // tbQuestion
            // 
            this.tbQuestion.DbController = this.dbController;
            this.tbQuestion.DbFieldName = "QUESTION";
            this.tbQuestion.Location = new System.Drawing.Point(157, 58);
            this.tbQuestion.MaxLineLength = null;
            this.tbQuestion.Name = "tbQuestion";
            this.tbQuestion.Size = new System.Drawing.Size(271, 96);
            this.tbQuestion.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Poll Question";
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = this.dbController;
            this.edDateFrom.DbFieldName = "FROM_DATE";
            this.edDateFrom.DbValue = ((object)(resources.GetObject("edDateFrom.DbValue")));
            this.edDateFrom.EditValue = null;
            this.edDateFrom.Label = this.label4;
            this.edDateFrom.Location = new System.Drawing.Point(157, 160);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(159, 20);
            this.edDateFrom.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 163);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Valid From";
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = this.dbController;
            this.edDateTo.DbFieldName = "TO_DATE";
            this.edDateTo.DbValue = ((object)(resources.GetObject("edDateTo.DbValue")));
            this.edDateTo.EditValue = null;
            this.edDateTo.Label = this.label5;
            this.edDateTo.Location = new System.Drawing.Point(157, 186);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(159, 20);
            this.edDateTo.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 189);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Valid To";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 215);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Earned Points";
            // 
            // tbEarnedPoints
            // 
            this.tbEarnedPoints.DbController = this.dbController;
            this.tbEarnedPoints.DbFieldName = "EARNED_POINTS";
            this.tbEarnedPoints.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.tbEarnedPoints.Label = this.label6;
            this.tbEarnedPoints.Location = new System.Drawing.Point(157, 212);
            this.tbEarnedPoints.Name = "tbEarnedPoints";
            this.tbEarnedPoints.Properties.Appearance.Options.UseTextOptions = true;
            this.tbEarnedPoints.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbEarnedPoints.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbEarnedPoints.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbEarnedPoints.Size = new System.Drawing.Size(52, 20);
            this.tbEarnedPoints.TabIndex = 12;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabBase);
            this.tabControl1.Controls.Add(this.tabSummary);
            this.tabControl1.Controls.Add(this.tabDetails);
            this.tabControl1.Location = new System.Drawing.Point(12, 27);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(568, 466);
            this.tabControl1.TabIndex = 13;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabBase
            // 
            this.tabBase.Controls.Add(this.cbPollCampaign);
            this.tabBase.Controls.Add(this.label7);
            this.tabBase.Controls.Add(this.grpChoices);
            this.tabBase.Controls.Add(this.tbCode);
            this.tabBase.Controls.Add(this.tbEarnedPoints);
            this.tabBase.Controls.Add(this.label6);
            this.tabBase.Controls.Add(this.label1);
            this.tabBase.Controls.Add(this.tbTitle);
            this.tabBase.Controls.Add(this.label5);
            this.tabBase.Controls.Add(this.label2);
            this.tabBase.Controls.Add(this.edDateTo);
            this.tabBase.Controls.Add(this.tbQuestion);
            this.tabBase.Controls.Add(this.label4);
            this.tabBase.Controls.Add(this.label3);
            this.tabBase.Controls.Add(this.edDateFrom);
            this.tabBase.Location = new System.Drawing.Point(4, 22);
            this.tabBase.Name = "tabBase";
            this.tabBase.Padding = new System.Windows.Forms.Padding(3);
            this.tabBase.Size = new System.Drawing.Size(560, 440);
            this.tabBase.TabIndex = 0;
            this.tabBase.Text = "Poll Configuragion";
            this.tabBase.UseVisualStyleBackColor = true;
            // 
            // cbPollCampaign
            // 
            this.cbPollCampaign.ComboFillSql = new string[] {
        "select id, code, description",
        "from point_campaigns",
        "order by code"};
            this.cbPollCampaign.DbController = this.dbController;
            this.cbPollCampaign.DbFieldName = "POINT_CAMPAIGN_ID";
            this.cbPollCampaign.EditWidth = 80;
            this.cbPollCampaign.Label = this.label7;
            this.cbPollCampaign.Location = new System.Drawing.Point(287, 212);
            this.cbPollCampaign.Name = "cbPollCampaign";
            this.cbPollCampaign.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPollCampaign.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPollCampaign.Size = new System.Drawing.Size(267, 20);
            this.cbPollCampaign.TabIndex = 15;
            this.cbPollCampaign.ToOpenFormName = null;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(227, 215);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(54, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Campaign";
            // 
            // grpChoices
            // 
            this.grpChoices.Controls.Add(this.grdChoices);
            this.grpChoices.Location = new System.Drawing.Point(11, 238);
            this.grpChoices.Name = "grpChoices";
            this.grpChoices.Size = new System.Drawing.Size(543, 196);
            this.grpChoices.TabIndex = 13;
            this.grpChoices.TabStop = false;
            this.grpChoices.Text = "Available Choices";
            // 
            // grdChoices
            // 
            this.grdChoices.CanMerge = false;
            this.grdChoices.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdChoices.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("CHOICE_TEXT", "Choice Text", null, default(QUAVORIX.Admin.Components.DbSearchMode), null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false)});
            this.grdChoices.DbController = this.dbController;
            this.grdChoices.DbTableName = "POLL_CHOICES";
            this.grdChoices.ForeignKeyField = "POLL_ID";
            this.grdChoices.Location = new System.Drawing.Point(6, 21);
            this.grdChoices.MainView = this.vwChoices;
            this.grdChoices.Name = "grdChoices";
            this.grdChoices.Size = new System.Drawing.Size(531, 169);
            this.grdChoices.TabIndex = 2;
            this.grdChoices.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwChoices});
            // 
            // vwChoices
            // 
            this.vwChoices.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.vwChoices.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
            this.vwChoices.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.vwChoices.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.vwChoices.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.vwChoices.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
            this.vwChoices.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.vwChoices.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
            this.vwChoices.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.vwChoices.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.vwChoices.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.vwChoices.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.DetailTip.Options.UseBackColor = true;
            this.vwChoices.Appearance.DetailTip.Options.UseForeColor = true;
            this.vwChoices.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.vwChoices.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.vwChoices.Appearance.Empty.Options.UseBackColor = true;
            this.vwChoices.Appearance.Empty.Options.UseForeColor = true;
            this.vwChoices.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.vwChoices.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
            this.vwChoices.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwChoices.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.vwChoices.Appearance.EvenRow.Options.UseBackColor = true;
            this.vwChoices.Appearance.EvenRow.Options.UseFont = true;
            this.vwChoices.Appearance.EvenRow.Options.UseForeColor = true;
            this.vwChoices.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwChoices.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
            this.vwChoices.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwChoices.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.vwChoices.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.vwChoices.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.vwChoices.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.vwChoices.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
            this.vwChoices.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwChoices.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
            this.vwChoices.Appearance.FilterPanel.Options.UseBackColor = true;
            this.vwChoices.Appearance.FilterPanel.Options.UseForeColor = true;
            this.vwChoices.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.vwChoices.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.FixedLine.Options.UseBackColor = true;
            this.vwChoices.Appearance.FixedLine.Options.UseForeColor = true;
            this.vwChoices.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.vwChoices.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwChoices.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.FocusedCell.Options.UseBackColor = true;
            this.vwChoices.Appearance.FocusedCell.Options.UseFont = true;
            this.vwChoices.Appearance.FocusedCell.Options.UseForeColor = true;
            this.vwChoices.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.vwChoices.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.vwChoices.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwChoices.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.vwChoices.Appearance.FocusedRow.Options.UseBackColor = true;
            this.vwChoices.Appearance.FocusedRow.Options.UseFont = true;
            this.vwChoices.Appearance.FocusedRow.Options.UseForeColor = true;
            this.vwChoices.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.FooterPanel.Options.UseBackColor = true;
            this.vwChoices.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.vwChoices.Appearance.FooterPanel.Options.UseForeColor = true;
            this.vwChoices.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.GroupButton.Options.UseBackColor = true;
            this.vwChoices.Appearance.GroupButton.Options.UseBorderColor = true;
            this.vwChoices.Appearance.GroupButton.Options.UseForeColor = true;
            this.vwChoices.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.vwChoices.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.vwChoices.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.GroupFooter.Options.UseBackColor = true;
            this.vwChoices.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.vwChoices.Appearance.GroupFooter.Options.UseForeColor = true;
            this.vwChoices.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.vwChoices.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.vwChoices.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.vwChoices.Appearance.GroupPanel.Options.UseBackColor = true;
            this.vwChoices.Appearance.GroupPanel.Options.UseForeColor = true;
            this.vwChoices.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
            this.vwChoices.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.GroupRow.Options.UseBackColor = true;
            this.vwChoices.Appearance.GroupRow.Options.UseForeColor = true;
            this.vwChoices.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.vwChoices.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.vwChoices.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.vwChoices.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.vwChoices.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwChoices.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.vwChoices.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.vwChoices.Appearance.HideSelectionRow.Options.UseFont = true;
            this.vwChoices.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.vwChoices.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.vwChoices.Appearance.HorzLine.Options.UseBackColor = true;
            this.vwChoices.Appearance.HorzLine.Options.UseForeColor = true;
            this.vwChoices.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.vwChoices.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
            this.vwChoices.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwChoices.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.vwChoices.Appearance.OddRow.Options.UseBackColor = true;
            this.vwChoices.Appearance.OddRow.Options.UseFont = true;
            this.vwChoices.Appearance.OddRow.Options.UseForeColor = true;
            this.vwChoices.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.vwChoices.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.vwChoices.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.vwChoices.Appearance.Preview.Options.UseBackColor = true;
            this.vwChoices.Appearance.Preview.Options.UseForeColor = true;
            this.vwChoices.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.vwChoices.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwChoices.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.vwChoices.Appearance.Row.Options.UseBackColor = true;
            this.vwChoices.Appearance.Row.Options.UseFont = true;
            this.vwChoices.Appearance.Row.Options.UseForeColor = true;
            this.vwChoices.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.vwChoices.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.vwChoices.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwChoices.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.vwChoices.Appearance.RowSeparator.Options.UseBackColor = true;
            this.vwChoices.Appearance.RowSeparator.Options.UseFont = true;
            this.vwChoices.Appearance.RowSeparator.Options.UseForeColor = true;
            this.vwChoices.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.vwChoices.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwChoices.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.vwChoices.Appearance.SelectedRow.Options.UseBackColor = true;
            this.vwChoices.Appearance.SelectedRow.Options.UseFont = true;
            this.vwChoices.Appearance.SelectedRow.Options.UseForeColor = true;
            this.vwChoices.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.vwChoices.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.vwChoices.Appearance.VertLine.Options.UseBackColor = true;
            this.vwChoices.Appearance.VertLine.Options.UseForeColor = true;
            this.vwChoices.GridControl = this.grdChoices;
            this.vwChoices.Name = "vwChoices";
            this.vwChoices.OptionsCustomization.AllowFilter = false;
            this.vwChoices.OptionsCustomization.AllowGroup = false;
            this.vwChoices.OptionsMenu.EnableColumnMenu = false;
            this.vwChoices.OptionsMenu.EnableFooterMenu = false;
            this.vwChoices.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwChoices.OptionsView.EnableAppearanceEvenRow = true;
            this.vwChoices.OptionsView.EnableAppearanceOddRow = true;
            this.vwChoices.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwChoices.OptionsView.ShowGroupPanel = false;
            // 
            // tabSummary
            // 
            this.tabSummary.Controls.Add(this.gbResults);
            this.tabSummary.Controls.Add(this.btnRefresh);
            this.tabSummary.Location = new System.Drawing.Point(4, 22);
            this.tabSummary.Name = "tabSummary";
            this.tabSummary.Padding = new System.Windows.Forms.Padding(3);
            this.tabSummary.Size = new System.Drawing.Size(560, 440);
            this.tabSummary.TabIndex = 1;
            this.tabSummary.Text = "Results Summary";
            this.tabSummary.UseVisualStyleBackColor = true;
            // 
            // gbResults
            // 
            this.gbResults.Controls.Add(this.lblResponseCount);
            this.gbResults.Controls.Add(this.lvResults);
            this.gbResults.Location = new System.Drawing.Point(6, 35);
            this.gbResults.Name = "gbResults";
            this.gbResults.Size = new System.Drawing.Size(548, 353);
            this.gbResults.TabIndex = 1;
            this.gbResults.TabStop = false;
            this.gbResults.Text = "Poll Results";
            this.gbResults.Visible = false;
            // 
            // lblResponseCount
            // 
            this.lblResponseCount.AutoSize = true;
            this.lblResponseCount.Location = new System.Drawing.Point(6, 22);
            this.lblResponseCount.Name = "lblResponseCount";
            this.lblResponseCount.Size = new System.Drawing.Size(93, 13);
            this.lblResponseCount.TabIndex = 1;
            this.lblResponseCount.Text = "Responses count:";
            // 
            // lvResults
            // 
            this.lvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvResults.FullRowSelect = true;
            this.lvResults.GridLines = true;
            this.lvResults.Location = new System.Drawing.Point(6, 51);
            this.lvResults.Name = "lvResults";
            this.lvResults.OwnerDraw = true;
            this.lvResults.Size = new System.Drawing.Size(536, 296);
            this.lvResults.TabIndex = 0;
            this.lvResults.UseCompatibleStateImageBehavior = false;
            this.lvResults.View = System.Windows.Forms.View.Details;
            this.lvResults.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lvResults_DrawColumnHeader);
            this.lvResults.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lvResults_DrawSubItem);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Choice";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Preferences";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "%";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "";
            this.columnHeader4.Width = 100;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(6, 6);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(104, 23);
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // tabDetails
            // 
            this.tabDetails.Location = new System.Drawing.Point(4, 22);
            this.tabDetails.Name = "tabDetails";
            this.tabDetails.Padding = new System.Windows.Forms.Padding(3);
            this.tabDetails.Size = new System.Drawing.Size(560, 440);
            this.tabDetails.TabIndex = 2;
            this.tabDetails.Text = "Detailed answers";
            this.tabDetails.UseVisualStyleBackColor = true;
            // 
            // PollsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.MenuText = "Polls";
            this.Name = "PollsForm";
            this.RibbonPageName = "Apps";
            this.Text = "Polls";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbQuestion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbEarnedPoints.Properties)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabBase.ResumeLayout(false);
            this.tabBase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPollCampaign.Properties)).EndInit();
            this.grpChoices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwChoices)).EndInit();
            this.tabSummary.ResumeLayout(false);
            this.gbResults.ResumeLayout(false);
            this.gbResults.PerformLayout();
            this.ResumeLayout(false);

    }

    #endregion
  }
}
