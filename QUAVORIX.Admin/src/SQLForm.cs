/*
 * Lets an administrator type SQL into a memo box and run it with the Execute button or F9. Text
 * starting with "select" is loaded through Globals.SelectDataTable into a read-only grid, and its
 * DateTime columns get a shared date editor. Any other statement runs only after a Yes at a
 * warning prompt, goes through Globals.Server.ExecuteSql against Globals.DbAlias, and reports the
 * affected-row count. After each run the copy button is enabled only when the grid holds rows;
 * copying writes the visible columns as tab-separated text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
	public class SQLForm : GenericAdminForm
	{
		/// <summary>
		/// Null until a result with a DateTime column arrives; SetDateTimeColumn then creates it
		/// once and adds it to grdData's repository.
		/// </summary>
		private GridDateTimeEditor datetimeEditor;

		private System.ComponentModel.IContainer components;

		private MemoEdit meSQLInput;

		private SimpleButton btnExecute;

		private GridControl grdData;

		private GridView vwData;

		private RepositoryItemImageComboBox repONOFFCombo;

		private RepositoryItemImageComboBox repNetwork;

		private RepositoryItemImageComboBox repNetworkOracle;

		private SimpleButton btnClipboard;

		private DevExpress.XtraEditors.SplitContainerControl sccSQL;

		public SQLForm()
		{
			InitializeComponent();
		}

		private void SetDateTimeColumn(string columnName)
		{
			// One shared editor serves every date column and stays registered across executions;
			// its Name is the first date column it was created for.
			if (datetimeEditor == null)
			{
				datetimeEditor = new GridDateTimeEditor();
				datetimeEditor.Name = columnName;
				grdData.RepositoryItems.Add(datetimeEditor);
			}
			// DataTable column names keep the case the database returned, so the exact name is
			// tried first and the lower-case form after it.
			GridColumn gridColumn = vwData.Columns[columnName];
			if (gridColumn == null)
			{
				gridColumn = vwData.Columns[columnName.ToLower()];
			}
			if (gridColumn != null)
			{
				gridColumn.ColumnEdit = datetimeEditor;
			}
		}

		private void btnExecute_Click(object sender, EventArgs e)
		{
			ExecuteSQL(meSQLInput.Text);
		}

		/// <summary>
		/// Returns false only when a non-select statement is declined at the confirmation prompt.
		/// </summary>
		protected virtual bool ExecuteSQL(string sql)
		{
			bool result = false;
			// Only statements whose lowercased text begins with "select" go to the result grid;
			// leading whitespace or a comment before SELECT sends the text down the
			// confirm-and-execute path.
			bool flag = sql.ToLower().StartsWith("select");
			if (!flag && QUAVORIXMessageBox.Show(Trl.T("Warning, the statement can damage data.\nAre you sure you want to execute it?"), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
			{
				return result;
			}
			// The previous result and its columns are cleared before the new statement runs, so a
			// failed statement leaves an empty grid.
			grdData.DataSource = null;
			vwData.Columns.Clear();
			// Repaints the emptied grid before the statement runs.
			Refresh();
			// Defers grid redraws while the data source and column editors change; the EndUpdate
			// call further down releases them.
			grdData.BeginUpdate();
			try
			{
				if (flag)
				{
					DataTable dataTable = Globals.SelectDataTable(sql);
					grdData.DataSource = dataTable;
					// Editors are assigned after binding, because SetDateTimeColumn looks up the
					// columns the view holds for the table and skips any name it cannot find.
					foreach (DataColumn column in dataTable.Columns)
					{
						if (column.DataType == typeof(DateTime))
						{
							SetDateTimeColumn(column.ColumnName);
						}
					}
					vwData.BestFitColumns();
				}
				else
				{
					int num = Globals.Server.ExecuteSql(Globals.DbAlias, sql);
					QUAVORIXMessageBox.Show(Trl.T("{0} records affected", new object[1] { num }), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				QUAVORIXMessageBox.Show(Trl.T("SQL statement raised an error:\n{0}", new object[1] { ex.Message }), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				// Runs whether or not the statement failed, so once past the confirmation the
				// method returns true even after an error.
				result = true;
			}
			// Outside the finally block, so an exception thrown from the error message box would
			// leave the grid inside BeginUpdate.
			grdData.EndUpdate();
			btnClipboard.Enabled = vwData.DataRowCount > 0;
			return result;
		}

		private void SQLForm_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void SQLForm_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so F9 reaches the form even while the memo
			// has focus. Null arguments are passed because btnExecute_Click reads neither of them.
			if (e.KeyCode == Keys.F9)
			{
				btnExecute_Click(null, null);
			}
		}

		private void SQLForm_Load(object sender, EventArgs e)
		{
			Globals.TranslateForm(this);
		}

		private void btnClipboard_Click(object sender, EventArgs e)
		{
			// Example: visible columns ID and NAME with rows (1, A) and (2, B) give
			// "ID\tNAME\r\n1\tA\r\n2\tB".
			if (vwData.DataRowCount != 0)
			{
				string text = "";
				// The header uses each column's FieldName, the bound data column name.
				for (int i = 0; i < vwData.VisibleColumns.Count; i++)
				{
					text += vwData.VisibleColumns[i].FieldName;
					if (i != vwData.VisibleColumns.Count - 1)
					{
						text += "\t";
					}
				}
				text += "\r\n";
				for (int j = 0; j < vwData.DataRowCount; j++)
				{
					for (int k = 0; k < vwData.VisibleColumns.Count; k++)
					{
						// Display text is copied, so the output matches the grid's formatting
						// rather than the raw values; tabs or line breaks inside values are not
						// escaped.
						text += vwData.GetRowCellDisplayText(j, vwData.VisibleColumns[k]);
						if (k != vwData.VisibleColumns.Count - 1)
						{
							text += "\t";
						}
					}
					if (j != vwData.DataRowCount - 1)
					{
						// The last row gets no trailing line break.
						text += "\r\n";
					}
				}
				// With copy set to true, the text stays on the clipboard after the application
				// exits.
				Clipboard.SetDataObject(text, copy: true);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a vertical split: the top panel holds the memo and both buttons, the bottom panel
		/// the non-editable grid. The copy button starts disabled until a run yields rows.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLForm));
            this.meSQLInput = new DevExpress.XtraEditors.MemoEdit();
            this.btnExecute = new DevExpress.XtraEditors.SimpleButton();
            this.grdData = new DevExpress.XtraGrid.GridControl();
            this.vwData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repONOFFCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repNetwork = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repNetworkOracle = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.btnClipboard = new DevExpress.XtraEditors.SimpleButton();
            this.sccSQL = new DevExpress.XtraEditors.SplitContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.meSQLInput.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repONOFFCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repNetwork)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repNetworkOracle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sccSQL)).BeginInit();
            this.sccSQL.SuspendLayout();
            this.SuspendLayout();
            // 
            // meSQLInput
            // 
            this.meSQLInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.meSQLInput.Location = new System.Drawing.Point(0, 3);
            this.meSQLInput.Name = "meSQLInput";
            this.meSQLInput.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.meSQLInput.Properties.Appearance.ForeColor = System.Drawing.Color.Navy;
            this.meSQLInput.Properties.Appearance.Options.UseFont = true;
            this.meSQLInput.Properties.Appearance.Options.UseForeColor = true;
            this.meSQLInput.Size = new System.Drawing.Size(460, 96);
            this.meSQLInput.TabIndex = 0;
            // 
            // btnExecute
            // 
            this.btnExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExecute.Image = ((System.Drawing.Image)(resources.GetObject("btnExecute.Image")));
            this.btnExecute.Location = new System.Drawing.Point(466, 3);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(138, 42);
            this.btnExecute.TabIndex = 1;
            this.btnExecute.Text = "Execute (F9)";
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // grdData
            // 
            this.grdData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdData.Location = new System.Drawing.Point(0, 0);
            this.grdData.MainView = this.vwData;
            this.grdData.Name = "grdData";
            this.grdData.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repONOFFCombo,
            this.repNetwork,
            this.repNetworkOracle});
            this.grdData.Size = new System.Drawing.Size(606, 254);
            this.grdData.TabIndex = 0;
            this.grdData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwData});
            // 
            // vwData
            // 
            this.vwData.GridControl = this.grdData;
            this.vwData.Name = "vwData";
            this.vwData.OptionsBehavior.Editable = false;
            this.vwData.OptionsDetail.EnableDetailToolTip = true;
            this.vwData.OptionsView.ColumnAutoWidth = false;
            this.vwData.OptionsView.EnableAppearanceEvenRow = true;
            this.vwData.OptionsView.EnableAppearanceOddRow = true;
            // 
            // repONOFFCombo
            // 
            this.repONOFFCombo.AllowFocused = false;
            this.repONOFFCombo.AutoHeight = false;
            this.repONOFFCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repONOFFCombo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", ((object)(resources.GetObject("repONOFFCombo.Items"))), 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("ON", "ON", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OFF", "OFF", 1)});
            this.repONOFFCombo.Name = "repONOFFCombo";
            // 
            // repNetwork
            // 
            this.repNetwork.AllowFocused = false;
            this.repNetwork.AutoHeight = false;
            this.repNetwork.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repNetwork.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", 0, 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", 1, 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
                            0,
                            0,
                            0,
                            0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
                            1,
                            0,
                            0,
                            0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", new decimal(new int[] {
                            2,
                            0,
                            0,
                            0}), 7)});
            this.repNetwork.Name = "repNetwork";
            // 
            // repNetworkOracle
            // 
            this.repNetworkOracle.AllowFocused = false;
            this.repNetworkOracle.AutoHeight = false;
            this.repNetworkOracle.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repNetworkOracle.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
                            0,
                            0,
                            0,
                            0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
                            1,
                            0,
                            0,
                            0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7)});
            this.repNetworkOracle.Name = "repNetworkOracle";
            // 
            // btnClipboard
            // 
            this.btnClipboard.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnClipboard.Appearance.Options.UseTextOptions = true;
            this.btnClipboard.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnClipboard.Enabled = false;
            this.btnClipboard.Image = ((System.Drawing.Image)(resources.GetObject("btnClipboard.Image")));
            this.btnClipboard.Location = new System.Drawing.Point(466, 52);
            this.btnClipboard.Name = "btnClipboard";
            this.btnClipboard.Size = new System.Drawing.Size(138, 42);
            this.btnClipboard.TabIndex = 2;
            this.btnClipboard.Text = "Copy to clipboard";
            this.btnClipboard.Click += new System.EventHandler(this.btnClipboard_Click);
            // 
            // sccSQL
            // 
            this.sccSQL.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.sccSQL.Horizontal = false;
            this.sccSQL.Location = new System.Drawing.Point(5, 5);
            this.sccSQL.Name = "sccSQL";
            // 
            // sccSQL.Panel1
            // 
            this.sccSQL.Panel1.Controls.Add(this.meSQLInput);
            this.sccSQL.Panel1.Controls.Add(this.btnExecute);
            this.sccSQL.Panel1.Controls.Add(this.btnClipboard);
            this.sccSQL.Panel1.MinSize = 100;
            this.sccSQL.Panel1.Text = "SQL";
            // 
            // sccSQL.Panel2
            // 
            this.sccSQL.Panel2.Controls.Add(this.grdData);
            this.sccSQL.Panel2.MinSize = 150;
            this.sccSQL.Panel2.Text = "Panel2";
            this.sccSQL.Size = new System.Drawing.Size(606, 359);
            this.sccSQL.TabIndex = 4;
            this.sccSQL.Text = "Split";
            this.sccSQL.UseDisabledStatePainter = false;
            // 
            // SQLForm
            // 
            this.ClientSize = new System.Drawing.Size(614, 362);
            this.Controls.Add(this.sccSQL);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MenuText = "Simple SQL";
            this.MinimizeBox = false;
            this.Name = "SQLForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Support";
            this.RibbonPageName = "Support";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Database SQL Form (Administrator use only)";
            this.Load += new System.EventHandler(this.SQLForm_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SQLForm_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SQLForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.meSQLInput.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repONOFFCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repNetwork)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repNetworkOracle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sccSQL)).EndInit();
            this.sccSQL.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
