/*
 * Shows a read-only log of stored terminal configurations, searched by terminal name through the
 * base form's db controller. When a record is selected, the controller raises
 * AssignUnboundedControls, which parses the record's XML into a DataSet and binds its first table
 * to a grouped grid. ClearExtraControls empties the grid and disables copying. The copy button
 * turns the grid's columns and rows into delimited text on the clipboard. Toolbar insert, update,
 * delete and undo are switched off, and BeforeLeaveRow always reports no changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml;

using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.SharedData;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin
{
	public class AdminConfigurationsForm: FormBase
	{
		private QUAVORIXLabelControl lblTerminalName;
		private DevExpress.XtraGrid.Views.Grid.GridView vwConfiguration;
		private DevExpress.XtraGrid.GridControl grdConfiguration;
		private QUAVORIXLabelControl lblLastUpdate;
		private Components.DbTextEdit edTerminalName;
		private DevExpress.XtraEditors.SimpleButton btnClipboard;

		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminConfigurationsForm));
			this.lblTerminalName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.grdConfiguration = new DevExpress.XtraGrid.GridControl();
			this.vwConfiguration = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.lblLastUpdate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edTerminalName = new Components.DbTextEdit();
			this.btnClipboard = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdConfiguration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwConfiguration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edTerminalName.Properties)).BeginInit();
			this.SuspendLayout();
			this.pnlControls.Controls.Add(this.btnClipboard);
			this.pnlControls.Controls.Add(this.edTerminalName);
			this.pnlControls.Controls.Add(this.lblLastUpdate);
			this.pnlControls.Controls.Add(this.grdConfiguration);
			this.pnlControls.Controls.Add(this.lblTerminalName);
			this.pnlControls.Location = new System.Drawing.Point(317, 0);
			this.pnlControls.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.pnlControls.Size = new System.Drawing.Size(901, 751);
			this.dbController.DbTableName = "ADMIN_CONFIGURATION_LOG";
			this.dbController.SearchColumnNames = new string[] {
		        "Terminal Name",
		        "Last update"};
			this.dbController.SearchStatement = new string[] {
		        "select",
		        "id,",
		        "terminal_name,",
		        "last_update_timestamp ts_last_update",
		        "from admin_configuration_log",
		        "order by terminal_name"};
			this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
			this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
			this.lblTerminalName.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblTerminalName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblTerminalName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTerminalName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTerminalName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblTerminalName.Location = new System.Drawing.Point(10, 35);
			this.lblTerminalName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.lblTerminalName.Name = "lblTerminalName";
			this.lblTerminalName.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTerminalName.Size = new System.Drawing.Size(100, 32);
			this.lblTerminalName.TabIndex = 47;
			this.lblTerminalName.Text = "Terminal Name";
			this.lblTerminalName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.grdConfiguration.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.grdConfiguration.Location = new System.Drawing.Point(14, 91);
			this.grdConfiguration.MainView = this.vwConfiguration;
			this.grdConfiguration.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.grdConfiguration.Name = "grdConfiguration";
			this.grdConfiguration.Size = new System.Drawing.Size(870, 600);
			this.grdConfiguration.TabIndex = 51;
            this.grdConfiguration.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                    this.vwConfiguration});
			this.vwConfiguration.GridControl = this.grdConfiguration;
			this.vwConfiguration.Name = "vwConfiguration";
			this.vwConfiguration.OptionsBehavior.Editable = false;
			this.vwConfiguration.OptionsView.ColumnAutoWidth = false;
			this.vwConfiguration.OptionsView.RowAutoHeight = true;
			this.lblLastUpdate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblLastUpdate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblLastUpdate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblLastUpdate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblLastUpdate.Location = new System.Drawing.Point(360, 35);
			this.lblLastUpdate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.lblLastUpdate.Name = "lblLastUpdate";
			this.lblLastUpdate.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblLastUpdate.Size = new System.Drawing.Size(295, 32);
			this.lblLastUpdate.TabIndex = 52;
			this.lblLastUpdate.Text = "Last update:";
			this.lblLastUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.edTerminalName.DbController = this.dbController;
			this.edTerminalName.DbFieldName = "TERMINAL_NAME";
			this.edTerminalName.Location = new System.Drawing.Point(118, 39);
			this.edTerminalName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.edTerminalName.Name = "edTerminalName";
			this.edTerminalName.SearchMode = Components.DbSearchMode.Like;
			this.edTerminalName.Size = new System.Drawing.Size(235, 22);
			this.edTerminalName.TabIndex = 53;
			this.btnClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClipboard.Appearance.Options.UseTextOptions = true;
			this.btnClipboard.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.btnClipboard.Enabled = false;
			this.btnClipboard.Image = ((System.Drawing.Image)(resources.GetObject("btnClipboard.Image")));
			this.btnClipboard.Location = new System.Drawing.Point(718, 699);
			this.btnClipboard.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnClipboard.Name = "btnClipboard";
			this.btnClipboard.Size = new System.Drawing.Size(172, 42);
			this.btnClipboard.TabIndex = 55;
			this.btnClipboard.Text = "Copy to clipboard";
			this.btnClipboard.Click += new System.EventHandler(this.btnClipboard_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.ClientSize = new System.Drawing.Size(1218, 751);
			this.EnableToolbarDelete = false;
			this.EnableToolbarInsert = false;
			this.EnableToolbarUndo = false;
			this.EnableToolbarUpdate = false;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ListSize = 312;
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.MenuText = "Admin configuration log";
			this.MinimumSize = new System.Drawing.Size(796, 635);
			this.Name = "AdminConfigurationsForm";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Admin";
			this.RibbonPageName = "Support";
			this.Text = "Admin configuration log";
			this.BeforeLeaveRow += new QUAVORIX.Admin.Components.FormBase.BeforeLeaveRowEvent(this.AdminConfigurationsForm_BeforeLeaveRow);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdConfiguration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwConfiguration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edTerminalName.Properties)).EndInit();
			this.ResumeLayout(false);
		}

        public AdminConfigurationsForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent because the label only exists from then on; it
			// colours the label as a search field, to match edTerminalName's Like search mode.
			this.lblTerminalName.ForeColor = DbController.SearchLabelColor;
		}

		/// <summary>
		/// Runs for the selected log record and rebuilds the grid from the XML held in its
		/// CONFIGURATION_DATA field, so the grid never keeps columns from an earlier till.
		/// </summary>
		void dbController_AssignUnboundedControls(DbData.DbDataTable table)
		{
			DataSet dataSet = new DataSet();			
			StringReader reader = new StringReader(table["CONFIGURATION_DATA"].ToString());
			// DTDs are prohibited and no resolver is set, so the stored XML cannot pull in
			// external entities or documents.
			try { dataSet.ReadXml(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })); }
			finally { reader.Close(); }

			if (dataSet.Tables.Count > 0)
			{
				// Only the first table of the DataSet is shown, so any further tables in the XML
				// are ignored.
				grdConfiguration.DataSource = dataSet.Tables[0];
				// Rebuilds the columns from the new table's schema, which lets the named-column
				// lookups below find them.
				vwConfiguration.PopulateColumns();

                // Groups by whatever column comes first in the XML table. The named columns below
                // must exist, or the caption lines throw.
                vwConfiguration.Columns[0].GroupIndex = 0;

                vwConfiguration.Columns["Grouping"].Caption = Trl.T("Configuration group");
                vwConfiguration.Columns["Type"].Caption = Trl.T("Type");
                vwConfiguration.Columns["Information1"].Caption = Trl.T("Information 1");
                vwConfiguration.Columns["Information2"].Caption = Trl.T("Information 2");

				// Grouping collapses rows, so groups are expanded first and the best fit then
				// sizes columns to all the rows.
				vwConfiguration.ExpandAllGroups();
				vwConfiguration.BestFitColumns();
			}
			else
			{
				// XML with no tables leaves the grid empty, but the label and button below are
				// still updated.
				grdConfiguration.DataSource = null;
			}

			lblLastUpdate.Text = Trl.T("Last update: {0}", table["LAST_UPDATE_TIMESTAMP"]);
			// Depends on a record being loaded, not on the grid having rows; the click handler
			// covers the empty-grid case.
			btnClipboard.Enabled = (table.RecordCount > 0);
		}

		void dbController_ClearExtraControls()
		{
			// Unbinding here keeps a previous record's configuration from staying on screen or
			// being copied.
			grdConfiguration.DataSource = null;
			btnClipboard.Enabled = false;
		}		

		/// <summary>
		/// The screen is read-only, so leaving a row never asks to save.
		/// </summary>
		void AdminConfigurationsForm_BeforeLeaveRow(ref bool isDataModified)
		{
			isDataModified = false;
		}

		private void btnClipboard_Click(object sender, EventArgs e)
		{
            // The button can be enabled while the grid has no rows, for example when the XML held
            // no tables.
            if (vwConfiguration.DataRowCount == 0)
            {
                return;
            }

			string clipboardCellDelimiter = Globals.ClipboardCellDelimiter;
			string text = "";

            // Output is two header lines, then field names and cell texts joined by the delimiter.
            // With delimiter ";" and two columns, a row reads "A;B", and no line break follows the
            // last row.
            text += Trl.T("Terminal Name") + " " + edTerminalName.Text + "\r\n";
            // The label already carries the translated "Last update:" prefix, so no extra caption
            // is added.
            text += lblLastUpdate.Text + "\r\n";


			for (int columnIndex = 0; columnIndex < vwConfiguration.Columns.Count; columnIndex++)
			{
				// FieldName is the raw XML column name rather than the translated caption, so this
				// line stays untranslated.
				text += vwConfiguration.Columns[columnIndex].FieldName;
				if (columnIndex != vwConfiguration.Columns.Count - 1)
				{
					text += clipboardCellDelimiter;
				}
			}
			text += "\r\n";

			for (int rowIndex = 0; rowIndex < vwConfiguration.DataRowCount; rowIndex++)
			{
				for (int columnIndex = 0; columnIndex < vwConfiguration.Columns.Count; columnIndex++)
				{
					text += vwConfiguration.GetRowCellDisplayText(rowIndex, vwConfiguration.Columns[columnIndex]);
					if (columnIndex != vwConfiguration.Columns.Count - 1)
					{
						text += clipboardCellDelimiter;
					}
				}
				if (rowIndex != vwConfiguration.DataRowCount - 1)
				{
					text += "\r\n";
				}
			}

			// Passing true keeps the text on the clipboard after the application exits.
			Clipboard.SetDataObject(text, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			// Called whether or not disposing is true, so FormBase still releases its own
			// resources.
			base.Dispose(disposing);
		}
	}
}
