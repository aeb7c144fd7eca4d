/*
 * An administration form that adds Satispay settings to till and shop records, bound through the
 * inherited dbController. The till tab binds check and text editors to record fields and shows a
 * grid of the till's tokens. The shop tab lists the shop's tokens and can bulk-insert them from a
 * text file. Both grids read SP_TOKENS, and each narrows its query with a CustomizeSearch handler.
 * FinalizeInit must run after InitializeComponent, because it adds columns to grids created there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

namespace Plugin.Satispay.Admin
{
	public class CustomizationsForm : FormBase
	{
		private IContainer components;

		public XtraTabControl TabControl;

		public XtraTabPage tabPageTillsSatispay;

		protected DbCheckEdit chkEnabledSatispay;

		protected QUAVORIXLabelControl lblKeysSatispay;

		/// <summary>
		/// Read-only editor bound to the SP_KEYS field of the selected record.
		/// </summary>
		protected DbTextEdit edTillKeysSatispay;

		protected QUAVORIXLabelControl lblTokenSatispay;

		protected DbTextEdit edTillTokenSatispay;

		public XtraTabPage tabShopsSatispay;

		public QUAVORIXGroupControl grpTokensSatispay;

		private GridView gvTokensSatispay;

		protected SimpleButton btnLoadTokens;

		private OpenFileDialog openFileDialog1;

		public DbGrid dgTokensSatispay;

		/// <summary>
		/// Bound to SP_USE_TOKENS_TILL with default true, and its state decides whether
		/// gboxTillTokens is visible.
		/// </summary>
		protected DbCheckEdit checkUseTillToken;

		public QUAVORIXGroupControl gboxTillTokens;

		public DbGrid dbGridTokensTills;

		private GridView gridViewTokensTills;

		/// <summary>
		/// Unlike the other constructor, this one does not assign a dbController first and does not
		/// restore SearchColumnNames afterwards.
		/// </summary>
		public CustomizationsForm()
		{
			InitializeComponent();
			FinalizeInit();
		}

		public CustomizationsForm(DbController dbController)
		{
			base.dbController = dbController;
			string[] searchColumnNames = dbController.SearchColumnNames; // InitializeComponent names this form's search columns: the host form's search list keeps its own
			InitializeComponent();
			dbController.SearchColumnNames = searchColumnNames;
			FinalizeInit();
		}

		public void FinalizeInit()
		{
			if (dgTokensSatispay != null)
			{
				// ASSIGNED_TO_TILL_ID is a list column whose choices come from the id, code and
				// description columns of tills.
				dgTokensSatispay.DbColumns.AddRange(new GridColumnData[3]
				{
					new GridColumnData("TOKEN", "", null, DbSearchMode.Like, null, "", null, useTreeSearch: false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false),
					new GridColumnData("ASSIGNED_TO_TILL_ID", "ASSIGNED TO TILL", new string[4]
					{
						"SELECT",
						"id,code,description",
						"FROM tills",
						"WHERE 1=1"
					}, DbSearchMode.Like, null, "NULL", null, useTreeSearch: false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.List, false),
					new GridColumnData("ASSIGNED_DT", "ASSIGNED DATE", null, DbSearchMode.Like, null, "NULL", null, useTreeSearch: false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.DateTime, false)
				});
			}
			if (dbGridTokensTills != null)
			{
				dbGridTokensTills.DbColumns.AddRange(new GridColumnData[4]
				{
					new GridColumnData("TOKEN", "", null, DbSearchMode.Like, null, "", null, useTreeSearch: false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false),
					new GridColumnData("ASSIGNED_TO_TILL_ID", "", null, DbSearchMode.Like, null, "NULL", null, useTreeSearch: false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false),
					new GridColumnData("SHOP_ID", "", null, DbSearchMode.Like, null, "NULL", null, useTreeSearch: false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false),
					new GridColumnData("ASSIGNED_DT", "ASSIGNED DATE", null, DbSearchMode.Like, null, "NULL", null, useTreeSearch: false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.DateTime, false)
				});
				// Both conditions must hold, so an indeterminate check state hides the group box
				// just as unchecked does; checkUseTillToken_CheckedChanged applies the same rule.
				gboxTillTokens.Visible = (checkUseTillToken.Checked && checkUseTillToken.CheckState == CheckState.Checked);
			}
		}

		private void btnLoadTokens_Click(object sender, EventArgs e)
		{
			// Tokens are inserted with the selected shop's id, so exactly one record must be
			// selected.
			if (base.dbController.SelectedRecords.RecordCount != 1)
			{
				MessageBox.Show(Trl.T("Please select a Shop"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			int id = base.dbController.SelectedRecords.GetRecord(0).ID;
			// An id of zero or less means the shop has not been saved yet, so there is no key to
			// attach the tokens to.
			if (id <= 0)
			{
				MessageBox.Show(Trl.T("Save Shop before proceed"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (!File.Exists(openFileDialog1.FileName))
			{
				MessageBox.Show(Trl.T("Selected file doesn't exist"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			int num = 0;
			using (StreamReader streamReader = new StreamReader(openFileDialog1.FileName))
			{
				string text;
				// Each non-blank line becomes one token row; lines are not trimmed, so surrounding
				// spaces are kept. For example, lines "A", "" and "B" insert two rows and report
				// 2.
				while ((text = streamReader.ReadLine()) != null)
				{
					if (!string.IsNullOrWhiteSpace(text))
					{
						num++;
						// Tokens start unassigned; the text goes through SqlHelper.Quote, while
						// the integer id is formatted in directly.
						Globals.Server.ExecuteSql(Globals.DbAlias, string.Format("insert into sp_tokens(id, token, assigned_to_till_id, shop_id) values (seq_sp_tokens.nextval, {0}, null, {1})", SqlHelper.Quote(text), id));
					}
				}
			}
			MessageBox.Show(Trl.T("{0} tokens have been loaded from file", num), Trl.T("Confirm"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			// Reruns the search so that the newly inserted tokens appear in dgTokensSatispay.
			ActionSearch();
		}

		private void dgTokensSatispay_CustomizeSearch(SqlParser sql)
		{
			// Limits the grid to the tokens of the current shop, using the @#ID#@ marker.
			sql.AdditionalConditions += string.Format("and sp_tokens.shop_id=@#ID#@");
		}

		private void gvTokensSatispay_ShowingEditor(object sender, CancelEventArgs e)
		{
			GridView gridView = sender as GridView;
			// The assignment columns are blocked from editing, while TOKEN stays editable.
			if (gridView.FocusedColumn.FieldName == "ASSIGNED_TO_TILL_ID" || gridView.FocusedColumn.FieldName == "ASSIGNED_DT")
			{
				e.Cancel = true;
			}
			else
			{
				e.Cancel = false;
			}
		}

		private void dbGridTokensTills_CustomizeSearch(SqlParser sql)
		{
			// Shows only tokens that are assigned to this till, belong to the till's shop and have
			// no ASSIGNED_DT.
			sql.AdditionalConditions += string.Format("and sp_tokens.assigned_to_till_id=@#ID#@ and shop_id = (select shop_id from tills where id=@#ID#@) and ASSIGNED_DT is null ");
		}

		private void gridViewTokensTills_ShowingEditor(object sender, CancelEventArgs e)
		{
			GridView gridView = sender as GridView;
			if (gridView.FocusedColumn.FieldName == "ASSIGNED_TO_TILL_ID" || gridView.FocusedColumn.FieldName == "ASSIGNED_DT")
			{
				e.Cancel = true;
			}
			else
			{
				e.Cancel = false;
			}
		}

		private void checkUseTillToken_CheckedChanged(object sender, EventArgs e)
		{
			gboxTillTokens.Visible = (checkUseTillToken.Checked && checkUseTillToken.CheckState == CheckState.Checked);
		}

		private void gridViewTokensTills_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			GridView gridView = sender as GridView;
			if (e.Column.FieldName == "ASSIGNED_TO_TILL_ID" && gridView.GetListSourceRowCellValue(e.ListSourceRowIndex, "ASSIGNED_TO_TILL_ID") != DBNull.Value && Convert.ToInt32(gridView.GetListSourceRowCellValue(e.ListSourceRowIndex, "ASSIGNED_TO_TILL_ID")) < 0)
			{
				e.Value = "NOT VALID";
			}
		}

		/// <summary>
		/// Only the displayed text changes: a negative ASSIGNED_TO_TILL_ID reads "NOT VALID", but
		/// the stored value is untouched.
		/// </summary>
		private void gvTokensSatispay_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (e.Column.FieldName == "ASSIGNED_TO_TILL_ID")
			{
				DataRow dataRow = (sender as GridView).GetDataRow(e.RowHandle);
				if (dataRow != null && dataRow["ASSIGNED_TO_TILL_ID"] != DBNull.Value && Convert.ToInt32(dataRow["ASSIGNED_TO_TILL_ID"]) < 0)
				{
					e.DisplayText = "NOT VALID";
				}
			}
		}

		private void dbController_AfterSetupControls()
		{
			// The count check skips the case where the controller has not yet built the grid's
			// columns.
			if (gridViewTokensTills.Columns.Count > 0)
			{
				gridViewTokensTills.Columns["ASSIGNED_TO_TILL_ID"].Visible = false;
				gridViewTokensTills.Columns["SHOP_ID"].Visible = false;
			}
		}

		/// <summary>
		/// Fills the hidden key columns of a typed token so that the row matches
		/// dbGridTokensTills_CustomizeSearch.
		/// </summary>
		private void gridViewTokensTills_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			DataRow dataRow = gridViewTokensTills.GetDataRow(e.RowHandle);
			if (dataRow == null)
			{
				return;
			}
			if (e.Column.FieldName == "TOKEN")
			{
				string text = gridViewTokensTills.EditingValue.ToString();
				if (!string.IsNullOrEmpty(text))
				{
					// GetRecord(0) is the only selection, since InitializeComponent turns
					// MultipleSelection off.
					dataRow["ASSIGNED_TO_TILL_ID"] = base.dbController.SelectedRecords.GetRecord(0).ID;
					// Takes shop_id from the till record's original value, so the token is tied to
					// the till's stored shop.
					dataRow["SHOP_ID"] = base.dbController.SelectedRecords.GetRecord(0).GetField("shop_id").OriginalValue;
				}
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
		/// Besides the layout, this method configures the shared dbController: single selection,
		/// searching on code and description, and the AfterSetupControls hook.
		/// </summary>
		private void InitializeComponent()
		{
			TabControl = new DevExpress.XtraTab.XtraTabControl();
			tabPageTillsSatispay = new DevExpress.XtraTab.XtraTabPage();
			gboxTillTokens = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
			dbGridTokensTills = new QUAVORIX.Admin.Components.DbGrid();
			gridViewTokensTills = new DevExpress.XtraGrid.Views.Grid.GridView();
			checkUseTillToken = new QUAVORIX.Admin.Components.DbCheckEdit();
			lblKeysSatispay = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			edTillKeysSatispay = new QUAVORIX.Admin.Components.DbTextEdit();
			lblTokenSatispay = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			edTillTokenSatispay = new QUAVORIX.Admin.Components.DbTextEdit();
			chkEnabledSatispay = new QUAVORIX.Admin.Components.DbCheckEdit();
			tabShopsSatispay = new DevExpress.XtraTab.XtraTabPage();
			grpTokensSatispay = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
			btnLoadTokens = new DevExpress.XtraEditors.SimpleButton();
			dgTokensSatispay = new QUAVORIX.Admin.Components.DbGrid();
			gvTokensSatispay = new DevExpress.XtraGrid.Views.Grid.GridView();
			openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)pnlControls).BeginInit();
			pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)TabControl).BeginInit();
			TabControl.SuspendLayout();
			tabPageTillsSatispay.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gboxTillTokens).BeginInit();
			gboxTillTokens.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)dbGridTokensTills).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewTokensTills).BeginInit();
			((System.ComponentModel.ISupportInitialize)checkUseTillToken.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)edTillKeysSatispay.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)edTillTokenSatispay.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)chkEnabledSatispay.Properties).BeginInit();
			tabShopsSatispay.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)grpTokensSatispay).BeginInit();
			grpTokensSatispay.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)dgTokensSatispay).BeginInit();
			((System.ComponentModel.ISupportInitialize)gvTokensSatispay).BeginInit();
			SuspendLayout();
			pnlControls.Controls.Add(TabControl);
			base.dbController.MultipleSelection = false;
			base.dbController.SearchColumnNames = new string[2]
			{
				"code",
				"description"
			};
			dbController.AfterSetupControls += new SimpleEvent(dbController_AfterSetupControls);
			TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			TabControl.Location = new System.Drawing.Point(2, 2);
			TabControl.Name = "TabControl";
			TabControl.SelectedTabPage = tabPageTillsSatispay;
			TabControl.Size = new System.Drawing.Size(773, 597);
			TabControl.TabIndex = 0;
			TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[2]
			{
				tabPageTillsSatispay,
				tabShopsSatispay
			});
			tabPageTillsSatispay.Controls.Add(gboxTillTokens);
			tabPageTillsSatispay.Controls.Add(checkUseTillToken);
			tabPageTillsSatispay.Controls.Add(lblKeysSatispay);
			tabPageTillsSatispay.Controls.Add(edTillKeysSatispay);
			tabPageTillsSatispay.Controls.Add(lblTokenSatispay);
			tabPageTillsSatispay.Controls.Add(edTillTokenSatispay);
			tabPageTillsSatispay.Controls.Add(chkEnabledSatispay);
			tabPageTillsSatispay.Name = "tabPageTillsSatispay";
			tabPageTillsSatispay.Size = new System.Drawing.Size(767, 569);
			tabPageTillsSatispay.Text = "Satispay Integration";
			gboxTillTokens.Controls.Add(dbGridTokensTills);
			gboxTillTokens.Location = new System.Drawing.Point(13, 190);
			gboxTillTokens.Name = "gboxTillTokens";
			gboxTillTokens.Size = new System.Drawing.Size(748, 374);
			gboxTillTokens.TabIndex = 13;
			gboxTillTokens.Text = "Till Activation Tokens";
			dbGridTokensTills.AccessibleName = "dbGridTokensTills";
			dbGridTokensTills.CanMerge = true;
			dbGridTokensTills.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			dbGridTokensTills.DbController = dbController;
			dbGridTokensTills.DbTableName = "SP_TOKENS";
			dbGridTokensTills.EmbeddedNavigator.Buttons.Append.Visible = false;
			dbGridTokensTills.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			dbGridTokensTills.EmbeddedNavigator.Buttons.Edit.Visible = false;
			dbGridTokensTills.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			dbGridTokensTills.EmbeddedNavigator.Buttons.Next.Visible = false;
			dbGridTokensTills.EmbeddedNavigator.Buttons.Prev.Visible = false;
			dbGridTokensTills.EmbeddedNavigator.Buttons.Remove.Visible = false;
			dbGridTokensTills.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[1]
			{
				new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, enabled: true, visible: true, "Export grid data", "export")
			});
			dbGridTokensTills.Location = new System.Drawing.Point(2, 20);
			dbGridTokensTills.MainView = gridViewTokensTills;
			dbGridTokensTills.Name = "dbGridTokensTills";
			dbGridTokensTills.Size = new System.Drawing.Size(736, 348);
			dbGridTokensTills.TabIndex = 0;
			dbGridTokensTills.TabStop = false;
			dbGridTokensTills.UseEmbeddedNavigator = true;
			dbGridTokensTills.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[1]
			{
				gridViewTokensTills
			});
			dbGridTokensTills.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(dbGridTokensTills_CustomizeSearch);
			gridViewTokensTills.GridControl = dbGridTokensTills;
			gridViewTokensTills.Name = "gridViewTokensTills";
			gridViewTokensTills.OptionsCustomization.AllowFilter = false;
			gridViewTokensTills.OptionsCustomization.AllowGroup = false;
			gridViewTokensTills.OptionsMenu.EnableColumnMenu = false;
			gridViewTokensTills.OptionsMenu.EnableFooterMenu = false;
			gridViewTokensTills.OptionsMenu.EnableGroupPanelMenu = false;
			gridViewTokensTills.OptionsView.EnableAppearanceEvenRow = true;
			gridViewTokensTills.OptionsView.EnableAppearanceOddRow = true;
			gridViewTokensTills.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			gridViewTokensTills.OptionsView.ShowGroupPanel = false;
			gridViewTokensTills.ShowingEditor += new System.ComponentModel.CancelEventHandler(gridViewTokensTills_ShowingEditor);
			gridViewTokensTills.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridViewTokensTills_CellValueChanged);
			checkUseTillToken.DbController = dbController;
			checkUseTillToken.DbFieldName = "SP_USE_TOKENS_TILL";
			checkUseTillToken.DefaultValue = true;
			checkUseTillToken.Location = new System.Drawing.Point(13, 148);
			checkUseTillToken.Name = "checkUseTillToken";
			checkUseTillToken.Properties.Caption = "Use Tokens For Till ( this setting override the tokens for shops)";
			checkUseTillToken.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.None;
			checkUseTillToken.Size = new System.Drawing.Size(432, 19);
			checkUseTillToken.TabIndex = 12;
			checkUseTillToken.CheckedChanged += new System.EventHandler(checkUseTillToken_CheckedChanged);
			lblKeysSatispay.Appearance.BackColor = System.Drawing.Color.Transparent;
			lblKeysSatispay.Appearance.Options.UseBackColor = true;
			lblKeysSatispay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			lblKeysSatispay.Location = new System.Drawing.Point(12, 86);
			lblKeysSatispay.Name = "lblKeysSatispay";
			lblKeysSatispay.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			lblKeysSatispay.Size = new System.Drawing.Size(112, 20);
			lblKeysSatispay.TabIndex = 10;
			lblKeysSatispay.Text = "Keys";
			lblKeysSatispay.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			edTillKeysSatispay.DbController = dbController;
			edTillKeysSatispay.DbFieldName = "SP_KEYS";
			edTillKeysSatispay.LabelControl = lblKeysSatispay;
			edTillKeysSatispay.Location = new System.Drawing.Point(138, 86);
			edTillKeysSatispay.Name = "edTillKeysSatispay";
			edTillKeysSatispay.Properties.ReadOnly = true;
			edTillKeysSatispay.Size = new System.Drawing.Size(349, 20);
			edTillKeysSatispay.TabIndex = 11;
			lblTokenSatispay.Appearance.BackColor = System.Drawing.Color.Transparent;
			lblTokenSatispay.Appearance.Options.UseBackColor = true;
			lblTokenSatispay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			lblTokenSatispay.Location = new System.Drawing.Point(12, 52);
			lblTokenSatispay.Name = "lblTokenSatispay";
			lblTokenSatispay.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			lblTokenSatispay.Size = new System.Drawing.Size(112, 20);
			lblTokenSatispay.TabIndex = 8;
			lblTokenSatispay.Text = "Token";
			lblTokenSatispay.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			edTillTokenSatispay.DbController = dbController;
			edTillTokenSatispay.DbFieldName = "SP_TOKEN";
			edTillTokenSatispay.LabelControl = lblTokenSatispay;
			edTillTokenSatispay.Location = new System.Drawing.Point(138, 52);
			edTillTokenSatispay.Name = "edTillTokenSatispay";
			edTillTokenSatispay.Properties.ReadOnly = true;
			edTillTokenSatispay.Size = new System.Drawing.Size(136, 20);
			edTillTokenSatispay.TabIndex = 9;
			chkEnabledSatispay.DbController = dbController;
			chkEnabledSatispay.DbFieldName = "SP_ENABLE_SATISPAY";
			chkEnabledSatispay.DefaultValue = true;
			chkEnabledSatispay.Location = new System.Drawing.Point(13, 17);
			chkEnabledSatispay.Name = "chkEnabledSatispay";
			chkEnabledSatispay.Properties.Caption = "Enabled to use Satispay";
			chkEnabledSatispay.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.None;
			chkEnabledSatispay.Size = new System.Drawing.Size(217, 19);
			chkEnabledSatispay.TabIndex = 7;
			tabShopsSatispay.Controls.Add(grpTokensSatispay);
			tabShopsSatispay.Name = "tabShopsSatispay";
			tabShopsSatispay.Size = new System.Drawing.Size(767, 569);
			tabShopsSatispay.Text = "Satispay Integration";
			grpTokensSatispay.Controls.Add(btnLoadTokens);
			grpTokensSatispay.Controls.Add(dgTokensSatispay);
			grpTokensSatispay.Location = new System.Drawing.Point(14, 16);
			grpTokensSatispay.Name = "grpTokensSatispay";
			grpTokensSatispay.Size = new System.Drawing.Size(748, 385);
			grpTokensSatispay.TabIndex = 0;
			grpTokensSatispay.Text = "Till Activation Tokens";
			btnLoadTokens.Location = new System.Drawing.Point(6, 27);
			btnLoadTokens.Name = "btnLoadTokens";
			btnLoadTokens.Size = new System.Drawing.Size(136, 35);
			btnLoadTokens.TabIndex = 28;
			btnLoadTokens.Text = "Load tokens from file";
			btnLoadTokens.Click += new System.EventHandler(btnLoadTokens_Click);
			dgTokensSatispay.AccessibleName = "dgTokensSatispay";
			dgTokensSatispay.CanMerge = true;
			dgTokensSatispay.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			dgTokensSatispay.DbController = dbController;
			dgTokensSatispay.DbTableName = "SP_TOKENS";
			dgTokensSatispay.EmbeddedNavigator.Buttons.Append.Visible = false;
			dgTokensSatispay.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			dgTokensSatispay.EmbeddedNavigator.Buttons.Edit.Visible = false;
			dgTokensSatispay.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			dgTokensSatispay.EmbeddedNavigator.Buttons.Next.Visible = false;
			dgTokensSatispay.EmbeddedNavigator.Buttons.Prev.Visible = false;
			dgTokensSatispay.EmbeddedNavigator.Buttons.Remove.Visible = false;
			dgTokensSatispay.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[1]
			{
				new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, enabled: true, visible: true, "Export grid data", "export")
			});
			dgTokensSatispay.ForeignKeyField = "SHOP_ID";
			dgTokensSatispay.Location = new System.Drawing.Point(6, 68);
			dgTokensSatispay.MainView = gvTokensSatispay;
			dgTokensSatispay.Name = "dgTokensSatispay";
			dgTokensSatispay.Size = new System.Drawing.Size(736, 311);
			dgTokensSatispay.TabIndex = 0;
			dgTokensSatispay.TabStop = false;
			dgTokensSatispay.UseEmbeddedNavigator = true;
			dgTokensSatispay.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[1]
			{
				gvTokensSatispay
			});
			dgTokensSatispay.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(dgTokensSatispay_CustomizeSearch);
			gvTokensSatispay.GridControl = dgTokensSatispay;
			gvTokensSatispay.Name = "gvTokensSatispay";
			gvTokensSatispay.OptionsCustomization.AllowFilter = false;
			gvTokensSatispay.OptionsCustomization.AllowGroup = false;
			gvTokensSatispay.OptionsMenu.EnableColumnMenu = false;
			gvTokensSatispay.OptionsMenu.EnableFooterMenu = false;
			gvTokensSatispay.OptionsMenu.EnableGroupPanelMenu = false;
			gvTokensSatispay.OptionsView.EnableAppearanceEvenRow = true;
			gvTokensSatispay.OptionsView.EnableAppearanceOddRow = true;
			gvTokensSatispay.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			gvTokensSatispay.OptionsView.ShowGroupPanel = false;
			gvTokensSatispay.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gvTokensSatispay_CustomDrawCell);
			gvTokensSatispay.ShowingEditor += new System.ComponentModel.CancelEventHandler(gvTokensSatispay_ShowingEditor);
			openFileDialog1.DefaultExt = "txt";
			openFileDialog1.FileName = "openFileDialog1";
			openFileDialog1.Filter = "Text files|*.txt|All files|*.*";
			openFileDialog1.Title = "Choose tokens file";
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.ClientSize = new System.Drawing.Size(974, 601);
			base.Name = "CustomizationsForm";
			base.Controls.SetChildIndex(pnlControls, 0);
			((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
			pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)TabControl).EndInit();
			TabControl.ResumeLayout(false);
			tabPageTillsSatispay.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gboxTillTokens).EndInit();
			gboxTillTokens.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)dbGridTokensTills).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewTokensTills).EndInit();
			((System.ComponentModel.ISupportInitialize)checkUseTillToken.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)edTillKeysSatispay.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)edTillTokenSatispay.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)chkEnabledSatispay.Properties).EndInit();
			tabShopsSatispay.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)grpTokensSatispay).EndInit();
			grpTokensSatispay.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)dgTokensSatispay).EndInit();
			((System.ComponentModel.ISupportInitialize)gvTokensSatispay).EndInit();
			ResumeLayout(false);
		}
	}
}
