/*
 * Edits tax override rules: the header fields are bound to TAX_OVERRIDES columns through
 * dbController, and the grid holds TAX_OVERRIDE_ITEMS rows tied to the header by TAX_OVERRIDE_ID.
 * Each item row targets either an article or a group. The ShowingEditor handler locks one side
 * once the other is set, InitNewRow zeroes the two flags, and the CheckUserInput handler rejects
 * rows with neither key and tidies the rest. All handlers are attached in InitializeComponent, so
 * the constructor must call it first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using System.ComponentModel;

namespace QUAVORIX.Admin
{
	public class TaxOverridesForm : FormBase
	{
		private IContainer components;
		protected DevExpress.XtraTab.XtraTabControl tabControl;
		protected DevExpress.XtraTab.XtraTabPage tabMainParameters;
		protected QUAVORIXLabelControl lblMinQuantity;
		protected DbTextEdit edMinQty;
		protected QUAVORIXLabelControl lblFromTax;
		protected QUAVORIXLabelControl lblCode;
		protected DbTextEdit edCode;
		protected DbGrid grdOverrideItems;
		protected GridView vwOverrideItems;
		protected QUAVORIXLabelControl lblDescription;
		protected DbTextEdit edDescription;
		protected DbSearchComboBox cbFromTax;
		protected DbTextEdit edMaxAmount;
		protected QUAVORIXLabelControl lblMaxAmount;
		protected QUAVORIXLabelControl lblToTax;
		protected DbSearchComboBox cbToTax;
		protected QUAVORIXLabelControl lblPricelevel;
		protected DbSearchComboBox cbPricelevel;
		protected DbTextEdit edOverridePriority;
		protected QUAVORIXLabelControl lblOverridePriority;
		protected QUAVORIXLabelControl lblCompany;
		protected DbSearchComboBox cbCompany;

        public TaxOverridesForm()
		{
			InitializeComponent();
		}

		protected virtual void vwOverrideItems_ShowingEditor( object sender, CancelEventArgs e )
		{
			string l_colName;
			// The cast assumes the sender is a GridView; here the handler is attached only to
			// vwOverrideItems.
			GridView l_itemView = (GridView) sender;

			DataRow l_RowData = l_itemView.GetDataRow( l_itemView.FocusedRowHandle );
			// With no focused data row there is nothing to restrict.
			if( l_RowData == null )
				return;

			// Upper-casing makes the column match work whatever case the field name uses.
			l_colName = l_itemView.FocusedColumn.FieldName.ToUpper();
			// Any non-DBNull value counts as set. On an empty row both flags are false and every
			// column stays editable.
			bool l_isArticle = !( l_RowData[ "ARTICLE_ID" ] is DBNull );
			bool l_isGroup = !( l_RowData[ "GROUP_ID" ] is DBNull );

			// A row targets either an article or a group, never both. Once one side holds a value,
			// editing the other side is blocked. GROUP_LETTER belongs to groups, so it is locked
			// on article rows.
			if( l_colName == "GROUP_ID" || l_colName == "GROUP_LETTER" )
				e.Cancel = l_isArticle;
			else if( l_colName == "ARTICLE_ID" )
				e.Cancel = l_isGroup;
		}

		void vwOverrideItems_InitNewRow( object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e )
		{
			// e.RowHandle points at the row the grid has just created, so the defaults are set
			// before the user types into it.
			DataRow l_RowData = ( ( GridView) sender ).GetDataRow( e.RowHandle );
			if( l_RowData == null )
				return;

			// New rows start as neither excluded nor optional, so these flags are never left
			// empty.
			l_RowData[ "EXCLUDED" ] = 0;
			l_RowData[ "OPTIONAL" ] = 0;
		}

		/// <summary>
		/// Hooked to dbController.CheckUserInput; the result reports whether every checked item row
		/// is valid.
		/// </summary>
		private bool dbController_CheckUserInput()
		{
			bool l_CheckOK = true;
			// Data rows have handles 0 to DataRowCount - 1, so every loaded item row is checked.
			// With three rows where only the second has neither key, one message box shows, that
			// row gets column errors, the other two are normalized and the method returns false.
			for( int i = 0; i < vwOverrideItems.DataRowCount; i++ )
			{
				DataRow l_RowData = vwOverrideItems.GetDataRow( i );

				bool l_isArticle = !( l_RowData[ "ARTICLE_ID" ] is DBNull );
				bool l_isGroup = !( l_RowData[ "GROUP_ID" ] is DBNull );

				// A row with neither key gets the error on both columns and fails the check. The
				// message box appears once for each such row.
				if( !l_isArticle && !l_isGroup )
				{
					string l_ErrorString = Trl.T( "You must define an article or a group" );
					l_RowData.SetColumnError( "ARTICLE_ID", l_ErrorString );
					l_RowData.SetColumnError( "GROUP_ID", l_ErrorString );
					l_CheckOK = false;

					QUAVORIXMessageBox.Show( this, l_ErrorString, Trl.T( "Simple actions" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
                    // Article rows drop any group data so the row stays one-sided. Group rows with
                    // no letter default to 1, which the GROUP_LETTER combo shows as "A".
                    if ( l_isArticle )
                    {
                        // Valid rows are normalized even when another row fails, so a failed check
                        // can still change row values.
                        l_RowData[ "GROUP_LETTER" ] = DBNull.Value;
                        l_RowData[ "GROUP_ID" ] = DBNull.Value;
                    }
                    else if ( l_RowData[ "GROUP_LETTER" ] is DBNull )
                         l_RowData[ "GROUP_LETTER" ] = 1;
                }
			}

			return l_CheckOK;
		}

		private void TaxOverridesForm_FillingSearchGrid( DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch )
		{
			// Rule codes are sorted alphanumerically in the search grid.
			ApplySpecialSortToSearchGrid( "CODE", DbSortMode.Alphanumeric );
		}
        
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) {
				// components may be null, so it is only disposed when set.
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each BeginInit and SuspendLayout made before the controls are configured is matched by
		/// an EndInit or ResumeLayout at the end, so property changes are applied together. The
		/// dbController settings bind the form to TAX_OVERRIDES and register the input check.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( TaxOverridesForm ) );
			tabControl = new DevExpress.XtraTab.XtraTabControl();
			tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
			lblCompany = new QUAVORIXLabelControl();
			cbCompany = new DbSearchComboBox();
			lblToTax = new QUAVORIXLabelControl();
			cbToTax = new DbSearchComboBox();
			lblPricelevel = new QUAVORIXLabelControl();
			cbPricelevel = new DbSearchComboBox();
			edMaxAmount = new DbTextEdit();
			lblMaxAmount = new QUAVORIXLabelControl();
			lblDescription = new QUAVORIXLabelControl();
			edDescription = new DbTextEdit();
			grdOverrideItems = new DbGrid();
			vwOverrideItems = new GridView();
			edOverridePriority = new DbTextEdit();
			lblOverridePriority = new QUAVORIXLabelControl();
			edMinQty = new DbTextEdit();
			lblMinQuantity = new QUAVORIXLabelControl();
			lblCode = new QUAVORIXLabelControl();
			lblFromTax = new QUAVORIXLabelControl();
			edCode = new DbTextEdit();
			cbFromTax = new DbSearchComboBox();
			( (System.ComponentModel.ISupportInitialize) ( this.pnlControls ) ).BeginInit();
			this.pnlControls.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize) ( this.tabControl ) ).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabMainParameters.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize) ( this.cbCompany.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize) ( this.cbToTax.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize) ( this.cbPricelevel.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize) ( this.edMaxAmount.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize) ( this.edDescription.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize) ( this.grdOverrideItems ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize) ( this.vwOverrideItems ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize) ( this.edOverridePriority.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize) ( this.edMinQty.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize) ( this.edCode.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize) ( this.cbFromTax.Properties ) ).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add( this.tabControl );
			this.pnlControls.Size = new System.Drawing.Size( 687, 561 );
			// 
			// dbController
			// 
			this.dbController.DbTableName = "TAX_OVERRIDES";
			this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description FROM tax_overrides ORDER BY code"};
			this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent( this.dbController_CheckUserInput );
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ( (AnchorStyles) ( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
						| AnchorStyles.Left )
						| AnchorStyles.Right ) ) );
			this.tabControl.Location = new System.Drawing.Point( 0, 0 );
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedTabPage = this.tabMainParameters;
			this.tabControl.Size = new System.Drawing.Size( 689, 564 );
			this.tabControl.TabIndex = 0;
			this.tabControl.TabPages.AddRange( new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters} );
			// 
			// tabMainParameters
			// 
			this.tabMainParameters.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
			this.tabMainParameters.Appearance.PageClient.Options.UseBackColor = true;
			this.tabMainParameters.Controls.Add( this.lblCompany );
			this.tabMainParameters.Controls.Add( this.cbCompany );
			this.tabMainParameters.Controls.Add( this.lblToTax );
			this.tabMainParameters.Controls.Add( this.cbToTax );
			this.tabMainParameters.Controls.Add( this.lblPricelevel );
			this.tabMainParameters.Controls.Add( this.cbPricelevel );
			this.tabMainParameters.Controls.Add( this.edMaxAmount );
			this.tabMainParameters.Controls.Add( this.lblMaxAmount );
			this.tabMainParameters.Controls.Add( this.lblDescription );
			this.tabMainParameters.Controls.Add( this.edDescription );
			this.tabMainParameters.Controls.Add( this.grdOverrideItems );
			this.tabMainParameters.Controls.Add( this.edOverridePriority );
			this.tabMainParameters.Controls.Add( this.lblOverridePriority );
			this.tabMainParameters.Controls.Add( this.edMinQty );
			this.tabMainParameters.Controls.Add( this.lblMinQuantity );
			this.tabMainParameters.Controls.Add( this.lblCode );
			this.tabMainParameters.Controls.Add( this.lblFromTax );
			this.tabMainParameters.Controls.Add( this.edCode );
			this.tabMainParameters.Controls.Add( this.cbFromTax );
			this.tabMainParameters.Name = "tabMainParameters";
			this.tabMainParameters.Size = new System.Drawing.Size( 683, 536 );
			this.tabMainParameters.Text = "Main definitions";
			// 
			// lblCompany
			// 
			this.lblCompany.Appearance.Options.UseTextOptions = true;
			this.lblCompany.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblCompany.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblCompany.Location = new System.Drawing.Point( 10, 147 );
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Padding = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
			this.lblCompany.Size = new System.Drawing.Size( 142, 20 );
			this.lblCompany.TabIndex = 10;
			this.lblCompany.Text = "Customer company";
			this.lblCompany.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// cbCompany
			// 
			this.cbCompany.AlphanumericSort = true;
			this.cbCompany.ComboFillSql = new string[] {
				"SELECT companies.id, companies.code, companies.description",
				"FROM companies",
				"ORDER BY code"};
			this.cbCompany.DbController = this.dbController;
			this.cbCompany.DbFieldName = "OVERRIDE_COMPANY_ID";
			this.cbCompany.EditValue = "";
			this.cbCompany.EditWidth = 80;
			this.cbCompany.ExactMatch = false;
			this.cbCompany.LabelControl = this.lblCompany;
			this.cbCompany.Location = new System.Drawing.Point( 158, 147 );
			this.cbCompany.Name = "cbCompany";
			this.cbCompany.Properties.Buttons.AddRange( new EditorButton[] {
				new EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
			this.cbCompany.SearchColumnNames = new string[] {
				"Code",
				"Description"};
			this.cbCompany.SearchMode = DbSearchMode.Equal;
			this.cbCompany.Size = new System.Drawing.Size( 389, 20 );
			this.cbCompany.TabIndex = 11;
			this.cbCompany.ToolTip = "Customer company that must be present inside the transction to activate rule of o" +
				"verride";
			this.cbCompany.ToOpenFormName = null;
			// 
			// lblToTax
			// 
			this.lblToTax.Appearance.Options.UseTextOptions = true;
			this.lblToTax.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblToTax.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblToTax.Location = new System.Drawing.Point( 10, 225 );
			this.lblToTax.Name = "lblToTax";
			this.lblToTax.Padding = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
			this.lblToTax.Size = new System.Drawing.Size( 142, 20 );
			this.lblToTax.TabIndex = 16;
			this.lblToTax.Text = "To tax";
			this.lblToTax.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// cbToTax
			// 
			this.cbToTax.AlphanumericSort = true;
			this.cbToTax.ComboFillSql = new string[] {
				"SELECT vats.id, vats.code, vats.description",
				"FROM vats",
				"ORDER BY code"};
			this.cbToTax.DbController = this.dbController;
			this.cbToTax.DbFieldName = "TO_TAX_ID";
			this.cbToTax.EditValue = "";
			this.cbToTax.EditWidth = 80;
			this.cbToTax.ExactMatch = false;
			this.cbToTax.LabelControl = this.lblToTax;
			this.cbToTax.Location = new System.Drawing.Point( 158, 225 );
			this.cbToTax.Name = "cbToTax";
			this.cbToTax.Properties.Buttons.AddRange( new EditorButton[] {
				new EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
			this.cbToTax.SearchColumnNames = new string[] {
				"Code",
				"Description"};
			this.cbToTax.SearchMode = DbSearchMode.Equal;
			this.cbToTax.Size = new System.Drawing.Size( 389, 20 );
			this.cbToTax.TabIndex = 17;
			this.cbToTax.ToolTip = "When rule must be applied this is the final tax applied to the article";
			this.cbToTax.ToOpenFormName = null;
			// 
			// lblPricelevel
			// 
			this.lblPricelevel.Appearance.Options.UseTextOptions = true;
			this.lblPricelevel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblPricelevel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblPricelevel.Location = new System.Drawing.Point( 10, 173 );
			this.lblPricelevel.Name = "lblPricelevel";
			this.lblPricelevel.Padding = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
			this.lblPricelevel.Size = new System.Drawing.Size( 142, 20 );
			this.lblPricelevel.TabIndex = 12;
			this.lblPricelevel.Text = "Transaction pricelevel";
			this.lblPricelevel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// cbPricelevel
			// 
			this.cbPricelevel.AlphanumericSort = true;
			this.cbPricelevel.ComboFillSql = new string[] {
				"SELECT pricelevels.id, pricelevels.code, pricelevels.description",
				"FROM pricelevels",
				"ORDER BY code"};
			this.cbPricelevel.DbController = this.dbController;
			this.cbPricelevel.DbFieldName = "OVERRIDE_PRICELEVEL_ID";
			this.cbPricelevel.EditValue = "";
			this.cbPricelevel.EditWidth = 80;
			this.cbPricelevel.ExactMatch = false;
			this.cbPricelevel.LabelControl = this.lblPricelevel;
			this.cbPricelevel.Location = new System.Drawing.Point( 158, 173 );
			this.cbPricelevel.Name = "cbPricelevel";
			this.cbPricelevel.Properties.Buttons.AddRange( new EditorButton[] {
				new EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
			this.cbPricelevel.SearchColumnNames = new string[] {
				"Code",
				"Description"};
			this.cbPricelevel.SearchMode = DbSearchMode.Equal;
			this.cbPricelevel.Size = new System.Drawing.Size( 389, 20 );
			this.cbPricelevel.TabIndex = 13;
			this.cbPricelevel.ToolTip = "Transaction pricelevel that enable the override rule";
			this.cbPricelevel.ToOpenFormName = null;
			// 
			// edMaxAmount
			// 
			this.edMaxAmount.DbController = this.dbController;
			this.edMaxAmount.DbFieldName = "MAX_AMOUNT";
			this.edMaxAmount.LabelControl = this.lblMaxAmount;
			this.edMaxAmount.Location = new System.Drawing.Point( 158, 121 );
			this.edMaxAmount.Name = "edMaxAmount";
			this.edMaxAmount.Size = new System.Drawing.Size( 177, 20 );
			this.edMaxAmount.TabIndex = 9;
			this.edMaxAmount.ToolTip = "Maximal articles amount, once reached the rules is no more applied\r\n" +
				"If articles are added to the grid only thos articles\r\n" +
				"are used for basket calculation.\r\n" +
				"Article flagged as optional will be used for basket calculation,\r\n" +
				"but only optional article cannot enabled the override rule";
			// 
			// lblMaxAmount
			// 
			this.lblMaxAmount.Appearance.Options.UseTextOptions = true;
			this.lblMaxAmount.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblMaxAmount.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblMaxAmount.Location = new System.Drawing.Point( 10, 121 );
			this.lblMaxAmount.Name = "lblMaxAmount";
			this.lblMaxAmount.Padding = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
			this.lblMaxAmount.Size = new System.Drawing.Size( 142, 20 );
			this.lblMaxAmount.TabIndex = 8;
			this.lblMaxAmount.Text = "Maximum amount";
			this.lblMaxAmount.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// lblDescription
			// 
			this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblDescription.Appearance.Options.UseBackColor = true;
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblDescription.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblDescription.Location = new System.Drawing.Point( 10, 43 );
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
			this.lblDescription.Size = new System.Drawing.Size( 142, 20 );
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// edDescription
			// 
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point( 158, 43 );
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = DbSearchMode.Equal;
			this.edDescription.Size = new System.Drawing.Size( 389, 20 );
			this.edDescription.TabIndex = 3;
			// 
			// grdOverrideItems
			// 
			this.grdOverrideItems.CanMerge = true;
			this.grdOverrideItems.ChildGrids = new DbGrid[0];
			this.grdOverrideItems.DbColumns.AddRange( new QUAVORIX.Admin.Components.GridColumnData[] {
				new QUAVORIX.Admin.Components.GridColumnData("EXCLUDED", "Excluded", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
				new QUAVORIX.Admin.Components.GridColumnData("ARTICLE_ID", "Article", new string[] {
					"SELECT ",
					"articles.id,",
					"articles.code, ",
					"COALESCE(losa1.description, lola1.description, lssa1.description, lsla1.description, articles.short_description, articles.description) AS description",
					"FROM articles ",
					"LEFT JOIN lan_articles lola1 ON (lola1.field_name = \'DESCRIPTION\'  AND lola1.language_id = !!CurrentLanguageID AND lola1.parent_id = articles.id)",
					"LEFT JOIN lan_articles losa1 ON (losa1.field_name = \'SHORT_DESCRIPTION\'  AND losa1.language_id = !!CurrentLanguageID AND losa1.parent_id = articles.id)",
					"LEFT JOIN lan_articles lsla1 ON (lsla1.field_name = \'DESCRIPTION\'  AND lsla1.language_id = !!MainLanguageID AND lsla1.parent_id = articles.id)",
					"LEFT JOIN lan_articles lssa1 ON (lssa1.field_name = \'SHORT_DESCRIPTION\'  AND lssa1.language_id = !!MainLanguageID AND lssa1.parent_id = articles.id)",
					"WHERE articles.is_valid=1",
					"!!VisibilityChildFilter",
					"ORDER BY articles.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 10023, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Alphanumeric),
				new QUAVORIX.Admin.Components.GridColumnData("GROUP_ID", "Group", new string[] {
					"SELECT ",
					"groups.id,",
					"groups.code,",
					"COALESCE(lolg1.description, lslg1.description, groups.description)",
					"FROM groups ",
					"LEFT JOIN lan_groups lolg1 ON (lolg1.field_name = \'DESCRIPTION\' AND lolg1.language_id = !!CurrentLanguageID AND lolg1.parent_id = groups.id)",
					"LEFT JOIN lan_groups lslg1 ON (lslg1.field_name = \'DESCRIPTION\' AND lslg1.language_id = !!MainLanguageID AND lslg1.parent_id = groups.id)",
					"WHERE 1=1"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Alphanumeric),
				new QUAVORIX.Admin.Components.GridColumnData("GROUP_LETTER", "abcd", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
					new QUAVORIX.Admin.Components.ComboItem(1, "A"),
					new QUAVORIX.Admin.Components.ComboItem(2, "B"),
					new QUAVORIX.Admin.Components.ComboItem(3, "C"),
					new QUAVORIX.Admin.Components.ComboItem(4, "D")}, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
				new QUAVORIX.Admin.Components.GridColumnData("OPTIONAL", "Optional", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)} );
			this.grdOverrideItems.DbController = this.dbController;
			this.grdOverrideItems.DbTableName = "TAX_OVERRIDE_ITEMS";
			this.grdOverrideItems.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdOverrideItems.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdOverrideItems.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdOverrideItems.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdOverrideItems.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdOverrideItems.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdOverrideItems.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdOverrideItems.EmbeddedNavigator.CustomButtons.AddRange( new DevExpress.XtraEditors.NavigatorCustomButton[] {
				new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")} );
			this.grdOverrideItems.ForeignKeyField = "TAX_OVERRIDE_ID";
			this.grdOverrideItems.Location = new System.Drawing.Point( 13, 253 );
			this.grdOverrideItems.MainView = this.vwOverrideItems;
			this.grdOverrideItems.Name = "grdOverrideItems";
			this.grdOverrideItems.Size = new System.Drawing.Size( 661, 273 );
			this.grdOverrideItems.TabIndex = 18;
			this.grdOverrideItems.TabStop = false;
			this.grdOverrideItems.UseEmbeddedNavigator = true;
			this.grdOverrideItems.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwOverrideItems} );
			// 
			// vwOverrideItems
			// 
			this.vwOverrideItems.GridControl = this.grdOverrideItems;
			this.vwOverrideItems.Name = "vwOverrideItems";
			this.vwOverrideItems.OptionsCustomization.AllowFilter = false;
			this.vwOverrideItems.OptionsCustomization.AllowGroup = false;
			this.vwOverrideItems.OptionsCustomization.AllowSort = false;
			this.vwOverrideItems.OptionsMenu.EnableColumnMenu = false;
			this.vwOverrideItems.OptionsMenu.EnableFooterMenu = false;
			this.vwOverrideItems.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwOverrideItems.OptionsView.EnableAppearanceEvenRow = true;
			this.vwOverrideItems.OptionsView.EnableAppearanceOddRow = true;
			this.vwOverrideItems.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwOverrideItems.OptionsView.ShowGroupPanel = false;
			this.vwOverrideItems.ShowingEditor += new System.ComponentModel.CancelEventHandler( this.vwOverrideItems_ShowingEditor );
			this.vwOverrideItems.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler( this.vwOverrideItems_InitNewRow );
			// 
			// edOverridePriority
			// 
			this.edOverridePriority.DbController = this.dbController;
			this.edOverridePriority.DbFieldName = "OVERRIDE_PRIORITY";
			this.edOverridePriority.LabelControl = this.lblOverridePriority;
			this.edOverridePriority.Location = new System.Drawing.Point( 158, 69 );
			this.edOverridePriority.Name = "edOverridePriority";
			this.edOverridePriority.Size = new System.Drawing.Size( 177, 20 );
			this.edOverridePriority.TabIndex = 5;
			this.edOverridePriority.ToolTip = "Override priority, lower number are applied before high value";
			// 
			// lblOverridePriority
			// 
			this.lblOverridePriority.Appearance.Options.UseTextOptions = true;
			this.lblOverridePriority.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblOverridePriority.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblOverridePriority.Location = new System.Drawing.Point( 10, 69 );
			this.lblOverridePriority.Name = "lblOverridePriority";
			this.lblOverridePriority.Padding = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
			this.lblOverridePriority.Size = new System.Drawing.Size( 134, 20 );
			this.lblOverridePriority.TabIndex = 4;
			this.lblOverridePriority.Text = "Override priority";
			this.lblOverridePriority.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// edMinQty
			// 
			this.edMinQty.DbController = this.dbController;
			this.edMinQty.DbFieldName = "MIN_QUANTITY";
			this.edMinQty.LabelControl = this.lblMinQuantity;
			this.edMinQty.Location = new System.Drawing.Point( 158, 95 );
			this.edMinQty.Name = "edMinQty";
			this.edMinQty.Size = new System.Drawing.Size( 177, 20 );
			this.edMinQty.TabIndex = 7;
			this.edMinQty.ToolTip = "Minimum quantity or article that must be reached in order to apply override rules" +
				"";
			// 
			// lblMinQuantity
			// 
			this.lblMinQuantity.Appearance.Options.UseTextOptions = true;
			this.lblMinQuantity.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblMinQuantity.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblMinQuantity.Location = new System.Drawing.Point( 10, 96 );
			this.lblMinQuantity.Name = "lblMinQuantity";
			this.lblMinQuantity.Padding = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
			this.lblMinQuantity.Size = new System.Drawing.Size( 142, 19 );
			this.lblMinQuantity.TabIndex = 6;
			this.lblMinQuantity.Text = "Minimum quantity";
			this.lblMinQuantity.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblCode.Appearance.Options.UseBackColor = true;
			this.lblCode.Appearance.Options.UseTextOptions = true;
			this.lblCode.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblCode.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblCode.Location = new System.Drawing.Point( 10, 18 );
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
			this.lblCode.Size = new System.Drawing.Size( 142, 19 );
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// lblFromTax
			// 
			this.lblFromTax.Appearance.Options.UseTextOptions = true;
			this.lblFromTax.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblFromTax.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblFromTax.Location = new System.Drawing.Point( 10, 201 );
			this.lblFromTax.Name = "lblFromTax";
			this.lblFromTax.Padding = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
			this.lblFromTax.Size = new System.Drawing.Size( 142, 20 );
			this.lblFromTax.TabIndex = 14;
			this.lblFromTax.Text = "From Tax";
			this.lblFromTax.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point( 158, 17 );
			this.edCode.Name = "edCode";
			this.edCode.SearchMode = DbSearchMode.Equal;
			this.edCode.Size = new System.Drawing.Size( 177, 20 );
			this.edCode.TabIndex = 1;
			// 
			// cbFromTax
			// 
			this.cbFromTax.AlphanumericSort = true;
			this.cbFromTax.ComboFillSql = new string[] {
				"SELECT vats.id, vats.code, vats.description",
				"FROM vats",
				"ORDER BY CODE"};
			this.cbFromTax.DbController = this.dbController;
			this.cbFromTax.DbFieldName = "FROM_TAX_ID";
			this.cbFromTax.EditValue = "";
			this.cbFromTax.EditWidth = 80;
			this.cbFromTax.ExactMatch = false;
			this.cbFromTax.LabelControl = this.lblFromTax;
			this.cbFromTax.Location = new System.Drawing.Point( 158, 199 );
			this.cbFromTax.Name = "cbFromTax";
			this.cbFromTax.Properties.Buttons.AddRange( new EditorButton[] {
				new EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
			this.cbFromTax.SearchColumnNames = new string[] {
				"Code",
				"Description"};
			this.cbFromTax.SearchMode = DbSearchMode.Equal;
			this.cbFromTax.Size = new System.Drawing.Size( 389, 20 );
			this.cbFromTax.TabIndex = 15;
			this.cbFromTax.ToolTip = "Rule is applied only to article with this tax";
			this.cbFromTax.ToOpenFormName = null;
			// 
			// TaxOverridesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 884, 561 );
			this.Icon = ( (System.Drawing.Icon) ( resources.GetObject( "$this.Icon" ) ) );
			this.MenuText = "Tax overrides";
			this.Name = "TaxOverridesForm";
			this.RelativeItemTypeName = "ManualTaxesForm";
			this.RibbonPageGroupName = "Sale items";
			this.RibbonPageName = "Sale items";
			this.Text = "Tax overrides definition";
			this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent( this.TaxOverridesForm_FillingSearchGrid );
			( (System.ComponentModel.ISupportInitialize) ( this.pnlControls ) ).EndInit();
			this.pnlControls.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize) ( this.tabControl ) ).EndInit();
			this.tabControl.ResumeLayout( false );
			this.tabMainParameters.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize) ( this.cbCompany.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize) ( this.cbToTax.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize) ( this.cbPricelevel.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize) ( this.edMaxAmount.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize) ( this.edDescription.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize) ( this.grdOverrideItems ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize) ( this.vwOverrideItems ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize) ( this.edOverridePriority.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize) ( this.edMinQty.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize) ( this.edCode.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize) ( this.cbFromTax.Properties ) ).EndInit();
			this.ResumeLayout( false );

		}
	}
}
