/*
 * Lays out an admin tab page that edits an article row's web order fields: an integer sort order,
 * a multilingual description, two group lookups and a grid of date and time validity rows. The
 * grid loads child rows by ARTICLE_ID, ordered by start date and then start time. Both lookups
 * list groups with the description in the current language, falling back to the main language and
 * then to the group's own text.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using DevExpress.XtraGrid.Views.Grid;

namespace Plugin.WebOrderAndDelivery.Admin
{
    /// <summary>
    /// Designer-built page for the ARTICLES record; every Db* control and the validities grid share
    /// dbController, so they load and save with the article row being edited.
    /// </summary>
    public class InjectionArticlesForm : FormBase
    {
        private System.ComponentModel.IContainer components;

        #region Designer

		/// <summary>
		/// Hosts the validities grid, which is docked to its bottom edge.
		/// </summary>
		private DevExpress.XtraEditors.GroupControl gcWebValidities;
		private QUAVORIX.Admin.Components.DbGrid grdWebValidities;
		private DevExpress.XtraGrid.Views.Grid.GridView vwWebValidities;
		private QUAVORIX.Admin.Components.DbGrid grdArticleLineItems;
		private DevExpress.XtraGrid.Views.Grid.GridView vwWebArticleLineItems;
		private QUAVORIX.Admin.Components.DbMultiLanguageEdit medWebDescription;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblWebDescription;
		private QUAVORIX.Admin.Components.DbTextEdit edWebArticleOrder;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblWebArticleOrder;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblGroupE;
		private QUAVORIX.Admin.Components.DbSearchComboBox cbGroupF;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblGroupF;
		private QUAVORIX.Admin.Components.DbSearchComboBox cbGroupE;
		private DevExpress.XtraTab.XtraTabControl tabControl;
		private DevExpress.XtraTab.XtraTabPage pgZensaroArticles;
		public InjectionArticlesForm()
        {
			InitializeComponent();
		}

		/// <summary>
		/// Layout is suspended and each ISupportInitialize part is put in BeginInit before its
		/// properties are set, then closed with EndInit, so settings apply together rather than one
		/// at a time.
		/// </summary>
		private void InitializeComponent()
        {
			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.gcWebValidities = new DevExpress.XtraEditors.GroupControl();
			this.grdWebValidities = new QUAVORIX.Admin.Components.DbGrid();
			this.vwWebValidities = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.medWebDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
			this.lblWebDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edWebArticleOrder = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblWebArticleOrder = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblGroupE = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbGroupE = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblGroupF = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbGroupF = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.pgZensaroArticles = new DevExpress.XtraTab.XtraTabPage();
			this.grdArticleLineItems = new QUAVORIX.Admin.Components.DbGrid();
			this.vwWebArticleLineItems = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcWebValidities)).BeginInit();
			this.gcWebValidities.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdWebValidities)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwWebValidities)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.medWebDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edWebArticleOrder.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbGroupE.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbGroupF.Properties)).BeginInit();
			this.pgZensaroArticles.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdArticleLineItems)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwWebArticleLineItems)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.tabControl);
			this.pnlControls.Size = new System.Drawing.Size(687, 561);
			// 
			// dbController
			// 
			this.dbController.DbTableName = "ARTICLES";
			// 
			// tabControl
			// 
			this.tabControl.Location = new System.Drawing.Point(0, 5);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedTabPage = this.pgZensaroArticles;
			this.tabControl.Size = new System.Drawing.Size(682, 556);
			this.tabControl.TabIndex = 0;
			this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pgZensaroArticles});
			// 
			// gcWebValidities
			// 
			this.gcWebValidities.Controls.Add(this.grdWebValidities);
			this.gcWebValidities.Location = new System.Drawing.Point(15, 96);
			this.gcWebValidities.Name = "gcWebValidities";
			this.gcWebValidities.Size = new System.Drawing.Size(646, 182);
			this.gcWebValidities.TabIndex = 5;
			this.gcWebValidities.Text = "Web validities";
			// 
			// grdWebValidities
			// 
			this.grdWebValidities.CanMerge = false;
			this.grdWebValidities.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdWebValidities.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("DATE_FROM", "Date from", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, default(QUAVORIX.Admin.Components.ColumnModes), null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.DateTime, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DATE_TO", "Date to", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, default(QUAVORIX.Admin.Components.ColumnModes), null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.DateTime, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TIME_FROM", "Time from", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, default(QUAVORIX.Admin.Components.ColumnModes), null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.DateTime, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TIME_TO", "Time to", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, default(QUAVORIX.Admin.Components.ColumnModes), null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.DateTime, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdWebValidities.DbController = this.dbController;
			this.grdWebValidities.DbTableName = "ZENSARO_ARTICLE_VALIDITITES";
			this.grdWebValidities.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grdWebValidities.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdWebValidities.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdWebValidities.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdWebValidities.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdWebValidities.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdWebValidities.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdWebValidities.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdWebValidities.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdWebValidities.ForeignKeyField = "ARTICLE_ID";
			this.grdWebValidities.Location = new System.Drawing.Point(2, 24);
			this.grdWebValidities.MainView = this.vwWebValidities;
			this.grdWebValidities.Name = "grdWebValidities";
			this.grdWebValidities.OrderBy = "date_from, time_from";
			this.grdWebValidities.Size = new System.Drawing.Size(642, 156);
			this.grdWebValidities.TabIndex = 5;
			this.grdWebValidities.UseEmbeddedNavigator = true;
			this.grdWebValidities.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwWebValidities});
			// 
			// vwWebValidities
			// 
			this.vwWebValidities.GridControl = this.grdWebValidities;
			this.vwWebValidities.Name = "vwWebValidities";
			this.vwWebValidities.OptionsCustomization.AllowFilter = false;
			this.vwWebValidities.OptionsCustomization.AllowGroup = false;
			this.vwWebValidities.OptionsMenu.EnableColumnMenu = false;
			this.vwWebValidities.OptionsMenu.EnableFooterMenu = false;
			this.vwWebValidities.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwWebValidities.OptionsView.EnableAppearanceEvenRow = true;
			this.vwWebValidities.OptionsView.EnableAppearanceOddRow = true;
			this.vwWebValidities.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwWebValidities.OptionsView.ShowGroupPanel = false;
			// 
			// medWebDescription
			// 
			this.medWebDescription.DbController = this.dbController;
			this.medWebDescription.DbFieldName = "ZENSARO_DESCRIPTION";
			this.medWebDescription.EditValue = "";
			this.medWebDescription.LabelControl = this.lblWebDescription;
			this.medWebDescription.Location = new System.Drawing.Point(130, 59);
			this.medWebDescription.Name = "medWebDescription";
			this.medWebDescription.Size = new System.Drawing.Size(300, 20);
			this.medWebDescription.TabIndex = 13;
			// 
			// lblWebDescription
			// 
			this.lblWebDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblWebDescription.Appearance.Options.UseBackColor = true;
			this.lblWebDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblWebDescription.Location = new System.Drawing.Point(15, 57);
			this.lblWebDescription.Name = "lblWebDescription";
			this.lblWebDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblWebDescription.Size = new System.Drawing.Size(109, 26);
			this.lblWebDescription.TabIndex = 19;
			this.lblWebDescription.Text = "Web description";
			this.lblWebDescription.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// edWebArticleOrder
			// 
			this.edWebArticleOrder.DbController = this.dbController;
			this.edWebArticleOrder.DbFieldName = "ZENSARO_ARTICLE_ORDER";
			this.edWebArticleOrder.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.edWebArticleOrder.EditValue = "";
			this.edWebArticleOrder.LabelControl = this.lblWebArticleOrder;
			this.edWebArticleOrder.Location = new System.Drawing.Point(130, 29);
			this.edWebArticleOrder.Name = "edWebArticleOrder";
			this.edWebArticleOrder.Properties.Appearance.Options.UseTextOptions = true;
			this.edWebArticleOrder.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edWebArticleOrder.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edWebArticleOrder.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edWebArticleOrder.Size = new System.Drawing.Size(62, 20);
			this.edWebArticleOrder.TabIndex = 13;
			// 
			// lblWebArticleOrder
			// 
			this.lblWebArticleOrder.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblWebArticleOrder.Appearance.Options.UseBackColor = true;
			this.lblWebArticleOrder.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblWebArticleOrder.Location = new System.Drawing.Point(15, 22);
			this.lblWebArticleOrder.Name = "lblWebArticleOrder";
			this.lblWebArticleOrder.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblWebArticleOrder.Size = new System.Drawing.Size(109, 26);
			this.lblWebArticleOrder.TabIndex = 19;
			this.lblWebArticleOrder.Text = "Web article order";
			this.lblWebArticleOrder.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// lblGroupE
			// 
			this.lblGroupE.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblGroupE.Appearance.Options.UseBackColor = true;
			this.lblGroupE.Appearance.Options.UseTextOptions = true;
			this.lblGroupE.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblGroupE.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblGroupE.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblGroupE.Location = new System.Drawing.Point(15, 300);
			this.lblGroupE.Name = "lblGroupE";
			this.lblGroupE.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblGroupE.Size = new System.Drawing.Size(70, 30);
			this.lblGroupE.TabIndex = 34;
			this.lblGroupE.Text = "Group E";
			this.lblGroupE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbGroupE
			// 
			this.cbGroupE.ComboFillSql = new string[] {
        "SELECT ",
        "g.id,",
        "g.code,",
        "COALESCE(lol.description, lsl.description, g.description)",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id =" +
            " !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id =" +
            " !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
			this.cbGroupE.DbController = this.dbController;
			this.cbGroupE.DbFieldName = "GROUP_E_ID";
			this.cbGroupE.EditValue = "";
			this.cbGroupE.EditWidth = 80;
			this.cbGroupE.ExactMatch = false;
			this.cbGroupE.LabelControl = this.lblGroupE;
			this.cbGroupE.Location = new System.Drawing.Point(130, 305);
			this.cbGroupE.Name = "cbGroupE";
			this.cbGroupE.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
			this.cbGroupE.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbGroupE.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbGroupE.Size = new System.Drawing.Size(270, 20);
			this.cbGroupE.TabIndex = 32;
			this.cbGroupE.ToOpenFormName = "GroupsForm";
			// 
			// lblGroupF
			// 
			this.lblGroupF.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblGroupF.Appearance.Options.UseBackColor = true;
			this.lblGroupF.Appearance.Options.UseTextOptions = true;
			this.lblGroupF.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblGroupF.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblGroupF.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblGroupF.Location = new System.Drawing.Point(15, 330);
			this.lblGroupF.Name = "lblGroupF";
			this.lblGroupF.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblGroupF.Size = new System.Drawing.Size(70, 30);
			this.lblGroupF.TabIndex = 35;
			this.lblGroupF.Text = "Group F";
			this.lblGroupF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbGroupF
			// 
			this.cbGroupF.ComboFillSql = new string[] {
        "SELECT ",
        "g.id,",
        "g.code,",
        "COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id =" +
            " !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id =" +
            " !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
			this.cbGroupF.DbController = this.dbController;
			this.cbGroupF.DbFieldName = "GROUP_F_ID";
			this.cbGroupF.EditValue = "";
			this.cbGroupF.EditWidth = 80;
			this.cbGroupF.ExactMatch = false;
			this.cbGroupF.LabelControl = this.lblGroupF;
			this.cbGroupF.Location = new System.Drawing.Point(130, 335);
			this.cbGroupF.Name = "cbGroupF";
			this.cbGroupF.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
			this.cbGroupF.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbGroupF.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbGroupF.Size = new System.Drawing.Size(270, 20);
			this.cbGroupF.TabIndex = 33;
			this.cbGroupF.ToOpenFormName = "GroupsForm";
			// 
			// pgZensaroArticles
			// 
			this.pgZensaroArticles.Controls.Add(this.edWebArticleOrder);
			this.pgZensaroArticles.Controls.Add(this.lblWebArticleOrder);
			this.pgZensaroArticles.Controls.Add(this.medWebDescription);
			this.pgZensaroArticles.Controls.Add(this.lblWebDescription);
			this.pgZensaroArticles.Controls.Add(this.gcWebValidities);
			this.pgZensaroArticles.Controls.Add(this.cbGroupE);
			this.pgZensaroArticles.Controls.Add(this.cbGroupF);
			this.pgZensaroArticles.Controls.Add(this.lblGroupF);
			this.pgZensaroArticles.Controls.Add(this.lblGroupE);
			this.pgZensaroArticles.Name = "pgZensaroArticles";
			this.pgZensaroArticles.Size = new System.Drawing.Size(676, 528);
			this.pgZensaroArticles.Text = "Web Order And Delivery";
			// 
			// grdArticleLineItems
			// 
			this.grdArticleLineItems.CanMerge = false;
			this.grdArticleLineItems.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdArticleLineItems.DbController = null;
			this.grdArticleLineItems.DbTableName = null;
			this.grdArticleLineItems.Location = new System.Drawing.Point(0, 0);
			this.grdArticleLineItems.MainView = null;
			this.grdArticleLineItems.Name = "grdArticleLineItems";
			this.grdArticleLineItems.Size = new System.Drawing.Size(400, 200);
			this.grdArticleLineItems.TabIndex = 0;
			// 
			// vwWebArticleLineItems
			// 
			this.vwWebArticleLineItems.Name = "vwWebArticleLineItems";
			// 
			// InjectionArticlesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(884, 561);
			this.Name = "InjectionArticlesForm";
			this.Text = "InjectionForm";
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcWebValidities)).EndInit();
			this.gcWebValidities.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdWebValidities)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwWebValidities)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.medWebDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edWebArticleOrder.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbGroupE.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbGroupF.Properties)).EndInit();
			this.pgZensaroArticles.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdArticleLineItems)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwWebArticleLineItems)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region Clean up

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the managed path disposes the component container; on finalizer calls other
			// objects may already be gone.
			if (disposing)
			{
				components?.Dispose();
			}

			// Always called last so the base form releases its own controls even when components
			// is null.
			base.Dispose(disposing);
		}
        #endregion
    }
}
