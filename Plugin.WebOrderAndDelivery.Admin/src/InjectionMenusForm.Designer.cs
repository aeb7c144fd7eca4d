using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;

namespace Plugin.WebOrderAndDelivery.Admin
{
    public partial class InjectionMenusForm : FormBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose ( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose ();
            }
            base.Dispose ( disposing );
        }

        private void InitializeComponent ()
        {
            this.tabControl = new XtraTabControl ();
            this.pgZensaroMenus = new XtraTabPage ();
            this.lblWebMenuOrder = new QUAVORIXLabelControl ();
            this.edWebMenuOrder = new DbTextEdit ();
            this.gcWebValidities = new QUAVORIXGroupControl ();
            this.grdWebValidities = new DbGrid ();
            this.vwWebValidities = new QUAVORIXGridView ();
            this.lblGroupE = new QUAVORIXLabelControl ();
            this.cbGroupE = new DbSearchComboBox ();
            this.lblGroupF = new QUAVORIXLabelControl ();
            this.cbGroupF = new DbSearchComboBox ();
            ( (ISupportInitialize)( this.pnlControls ) ).BeginInit ();
            this.pnlControls.SuspendLayout ();
            ( ( ISupportInitialize ) ( this.tabControl ) ).BeginInit ();
            this.tabControl.SuspendLayout ();
            this.pgZensaroMenus.SuspendLayout ();
            ( (ISupportInitialize)( this.edWebMenuOrder.Properties ) ).BeginInit ();
            ( (ISupportInitialize)( this.gcWebValidities ) ).BeginInit ();
            this.gcWebValidities.SuspendLayout ();
            ( (ISupportInitialize)( this.grdWebValidities ) ).BeginInit ();
            ( (ISupportInitialize)( this.vwWebValidities ) ).BeginInit ();
            ( ( ISupportInitialize ) ( this.cbGroupE.Properties ) ).BeginInit ();
            ( ( ISupportInitialize ) ( this.cbGroupF.Properties ) ).BeginInit ();
            SuspendLayout ();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add ( this.tabControl );
            this.pnlControls.Size = new Size ( 687 , 561 );
            // 
            // dbController
            // 
            this.dbController.DbTableName = "MENUS";
            // 
            // tabControl
            // 
            this.tabControl.Location = new Point ( 0 , 5 );
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.pgZensaroMenus;
            this.tabControl.Size = new Size ( 682 , 556 );
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange ( new XtraTabPage[] {
            this.pgZensaroMenus} );
            // 
            // pgZensaroMenus
            // 
            this.pgZensaroMenus.Controls.Add ( this.lblWebMenuOrder );
            this.pgZensaroMenus.Controls.Add ( this.gcWebValidities );
            this.pgZensaroMenus.Controls.Add ( this.lblGroupE );
            this.pgZensaroMenus.Controls.Add ( this.cbGroupE );
            this.pgZensaroMenus.Controls.Add ( this.lblGroupF );
            this.pgZensaroMenus.Controls.Add ( this.cbGroupF );
            this.pgZensaroMenus.Controls.Add ( this.edWebMenuOrder );
            this.pgZensaroMenus.Name = "pgZensaroMenus";
            this.pgZensaroMenus.Size = new Size ( 676 , 528 );
            this.pgZensaroMenus.Text = "Web Order And Delivery";
            // 
            // lblWebMenuOrder
            // 
            this.lblWebMenuOrder.Appearance.BackColor = Color.Transparent;
            this.lblWebMenuOrder.Appearance.Options.UseBackColor = true;
            this.lblWebMenuOrder.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblWebMenuOrder.Location = new Point ( 15 , 27 );
            this.lblWebMenuOrder.Name = "lblWebMenuOrder";
            this.lblWebMenuOrder.Padding = new Padding ( 3 , 0 , 3 , 0 );
            this.lblWebMenuOrder.Size = new Size ( 112 , 26 );
            this.lblWebMenuOrder.TabIndex = 0;
            this.lblWebMenuOrder.Text = "Web menu order";
            this.lblWebMenuOrder.TextAlign = ContentAlignment.TopLeft;
            // 
            // edWebMenuOrder
            // 
            this.edWebMenuOrder.DbController = this.dbController;
            this.edWebMenuOrder.DbFieldName = "ZENSARO_MENU_ORDER";
            this.edWebMenuOrder.EditType = TextEditEditTypes.Integer;
            this.edWebMenuOrder.EditValue = "";
            this.edWebMenuOrder.LabelControl = this.lblWebMenuOrder;
            this.edWebMenuOrder.Location = new Point ( 128 , 31 );
            this.edWebMenuOrder.Name = "edWebMenuOrder";
            this.edWebMenuOrder.Properties.Appearance.Options.UseTextOptions = true;
            this.edWebMenuOrder.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.edWebMenuOrder.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.edWebMenuOrder.Properties.EditFormat.FormatType = FormatType.Numeric;
            this.edWebMenuOrder.Size = new Size ( 50 , 20 );
            this.edWebMenuOrder.TabIndex = 1;
            // 
            // gcWebValidities
            // 
            this.gcWebValidities.Controls.Add ( this.grdWebValidities );
            this.gcWebValidities.Location = new Point ( 15 , 69 );
            this.gcWebValidities.Name = "gcWebValidities";
            this.gcWebValidities.Size = new Size ( 647 , 182 );
            this.gcWebValidities.TabIndex = 3;
            this.gcWebValidities.Text = "Web validities";
            // 
            // grdWebValidities
            // 
            this.grdWebValidities.CanMerge = false;
            this.grdWebValidities.ChildGrids = new DbGrid[0];
            this.grdWebValidities.DbColumns.AddRange ( new GridColumnData[] {
            new GridColumnData ( "DATE_FROM","Date from",null,DbSearchMode.None,null,"",null,false,int.MaxValue,ColumnModes.Normal,null,Color.Red, GridColumnFieldTypes.Date ),
            new GridColumnData ( "DATE_TO", "Date to", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal,null,Color.Red, GridColumnFieldTypes.Date ),
            new GridColumnData ( "TIME_FROM", "Time from", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal,null,Color.Red, GridColumnFieldTypes.DateTime ),
            new GridColumnData ( "TIME_TO", "Time to", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal,null, Color.Red, GridColumnFieldTypes.DateTime )} );
            this.grdWebValidities.DbController = this.dbController;
            this.grdWebValidities.DbTableName = "ZENSARO_MENU_VALIDITITES";
            this.grdWebValidities.Dock = DockStyle.Bottom;
            this.grdWebValidities.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdWebValidities.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdWebValidities.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdWebValidities.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdWebValidities.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdWebValidities.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdWebValidities.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdWebValidities.EmbeddedNavigator.CustomButtons.AddRange ( new NavigatorCustomButton[] {
            new NavigatorCustomButton ( -1, 12, true, true, "Export grid data", "export" )} );
            this.grdWebValidities.ForeignKeyField = "MENU_ID";
            this.grdWebValidities.Location = new Point ( 2 , 24 );
            this.grdWebValidities.MainView = this.vwWebValidities;
            this.grdWebValidities.Name = "grdWebValidities";
            this.grdWebValidities.OrderBy = "date_from, time_from";
            this.grdWebValidities.Size = new Size ( 643 , 156 );
            this.grdWebValidities.TabIndex = 2;
            this.grdWebValidities.UseEmbeddedNavigator = true;
            this.grdWebValidities.ViewCollection.AddRange ( new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwWebValidities} );
            // 
            // vwWebValidities
            // 
            this.vwWebValidities.BestFitEnabled = true;
            this.vwWebValidities.GridControl = this.grdWebValidities;
            this.vwWebValidities.Name = "vwWebValidities";
            this.vwWebValidities.OptionsCustomization.AllowFilter = false;
            this.vwWebValidities.OptionsCustomization.AllowGroup = false;
            this.vwWebValidities.OptionsMenu.EnableColumnMenu = false;
            this.vwWebValidities.OptionsMenu.EnableFooterMenu = false;
            this.vwWebValidities.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwWebValidities.OptionsView.EnableAppearanceEvenRow = true;
            this.vwWebValidities.OptionsView.EnableAppearanceOddRow = true;
            this.vwWebValidities.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.vwWebValidities.OptionsView.ShowGroupPanel = false;
            // 
            // lblGroupE
            // 
            this.lblGroupE.Appearance.BackColor = Color.Transparent;
            this.lblGroupE.Appearance.Options.UseBackColor = true;
            this.lblGroupE.Appearance.Options.UseTextOptions = true;
            this.lblGroupE.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblGroupE.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblGroupE.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblGroupE.Location = new Point ( 15 , 283 );
            this.lblGroupE.Name = "lblGroupE";
            this.lblGroupE.Padding = new Padding ( 3 , 0 , 3 , 0 );
            this.lblGroupE.Size = new Size ( 70 , 30 );
            this.lblGroupE.TabIndex = 34;
            this.lblGroupE.Text = "Group E";
            this.lblGroupE.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbGroupE
            // 
            this.cbGroupE.ComboFillSql = new string[] {
        "SELECT ",
        "g.id,",
        "g.code,",
        "COALESCE(lol.description, lsl.description, g.description)",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            this.cbGroupE.DbController = this.dbController;
            this.cbGroupE.DbFieldName = "GROUP_E_ID";
            this.cbGroupE.EditValue = "";
            this.cbGroupE.EditWidth = 80;
            this.cbGroupE.ExactMatch = false;
            this.cbGroupE.LabelControl = this.lblGroupE;
            this.cbGroupE.Location = new Point ( 85 , 288 );
            this.cbGroupE.Name = "cbGroupE";
            this.cbGroupE.Properties.Buttons.AddRange ( new EditorButton[] {
            new EditorButton ( ButtonPredefines.Combo )} );
            this.cbGroupE.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbGroupE.SearchMode = DbSearchMode.Like;
            this.cbGroupE.Size = new Size ( 270 , 20 );
            this.cbGroupE.TabIndex = 32;
            this.cbGroupE.ToOpenFormName = "GroupsForm";
            // 
            // lblGroupF
            // 
            this.lblGroupF.Appearance.BackColor = Color.Transparent;
            this.lblGroupF.Appearance.Options.UseBackColor = true;
            this.lblGroupF.Appearance.Options.UseTextOptions = true;
            this.lblGroupF.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblGroupF.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblGroupF.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblGroupF.Location = new Point ( 15 , 313 );
            this.lblGroupF.Name = "lblGroupF";
            this.lblGroupF.Padding = new Padding ( 3 , 0 , 3 , 0 );
            this.lblGroupF.Size = new Size ( 70 , 30 );
            this.lblGroupF.TabIndex = 35;
            this.lblGroupF.Text = "Group F";
            this.lblGroupF.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbGroupF
            // 
            this.cbGroupF.ComboFillSql = new string[] {
        "SELECT ",
        "g.id,",
        "g.code,",
        "COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            this.cbGroupF.DbController = this.dbController;
            this.cbGroupF.DbFieldName = "GROUP_F_ID";
            this.cbGroupF.EditValue = "";
            this.cbGroupF.EditWidth = 80;
            this.cbGroupF.ExactMatch = false;
            this.cbGroupF.LabelControl = this.lblGroupF;
            this.cbGroupF.Location = new Point ( 85 , 318 );
            this.cbGroupF.Name = "cbGroupF";
            this.cbGroupF.Properties.Buttons.AddRange ( new EditorButton[] {
            new EditorButton ( ButtonPredefines.Combo )} );
            this.cbGroupF.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbGroupF.SearchMode = DbSearchMode.Like;
            this.cbGroupF.Size = new Size ( 270 , 20 );
            this.cbGroupF.TabIndex = 33;
            this.cbGroupF.ToOpenFormName = "GroupsForm";
            // 
            // InjectionMenusForm
            // 
            this.AutoScaleDimensions = new SizeF ( 6F , 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size ( 884 , 561 );
            this.Name = "InjectionMenusForm";
            this.Text = "InjectionForm";
            ( (ISupportInitialize)( this.pnlControls ) ).EndInit ();
            this.pnlControls.ResumeLayout ( false );
            ( (ISupportInitialize)( this.tabControl ) ).EndInit ();
            this.tabControl.ResumeLayout ( false );
            this.pgZensaroMenus.ResumeLayout ( false );
            ( (ISupportInitialize)( this.edWebMenuOrder.Properties ) ).EndInit ();
            ( (ISupportInitialize)( this.gcWebValidities ) ).EndInit ();
            this.gcWebValidities.ResumeLayout ( false );
            ( (ISupportInitialize)( this.grdWebValidities ) ).EndInit ();
            ( (ISupportInitialize)( this.vwWebValidities ) ).EndInit ();
            ( (ISupportInitialize)( this.cbGroupE.Properties ) ).EndInit ();
            ( (ISupportInitialize)( this.cbGroupF.Properties ) ).EndInit ();
            ResumeLayout ( false );
        }

        private QUAVORIXGroupControl gcWebValidities;
        private DbGrid grdWebValidities;
        private QUAVORIXGridView vwWebValidities;
        private DbTextEdit edWebMenuOrder;
        private QUAVORIXLabelControl lblWebMenuOrder;
        private QUAVORIXLabelControl lblGroupE;
        private DbSearchComboBox cbGroupF;
        private QUAVORIXLabelControl lblGroupF;
        private DbSearchComboBox cbGroupE;
        private XtraTabControl tabControl;
        private XtraTabPage pgZensaroMenus;
    }
}
