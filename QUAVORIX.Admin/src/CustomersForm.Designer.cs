using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;

namespace QUAVORIX.Admin
{
    public partial class CustomersForm
    {
        /// <summary>
        /// Metodo richiamato dal designer per il caricamento della parte 3
        /// della inizializzazione.
        /// </summary>
        private void InitializeComponentPart3()
        {
            // 
            // edValidTo
            // 
            edValidTo.Size = new System.Drawing.Size(150, 20);
            edValidTo.TabIndex = 24;
            // 
            // lblValidFrom
            // 
            lblValidFrom.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblValidFrom.Appearance.Options.UseBackColor = true;
            lblValidFrom.Appearance.Options.UseTextOptions = true;
            lblValidFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblValidFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblValidFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblValidFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblValidFrom.Location = new System.Drawing.Point(10, 138);
            lblValidFrom.Name = "lblValidFrom";
            lblValidFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblValidFrom.Size = new System.Drawing.Size(112, 26);
            lblValidFrom.TabIndex = 19;
            lblValidFrom.Text = "Valid from";
            lblValidFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edValidFrom
            // 
            edValidFrom.DbController = dbController;
            edValidFrom.DbFieldName = "VALID_FROM";
            edValidFrom.DbValue = new System.DateTime(((long)(0)));
            edValidFrom.EditValue = new System.DateTime(((long)(0)));
            edValidFrom.LabelControl = lblValidFrom;
            edValidFrom.Location = new System.Drawing.Point(130, 141);
            edValidFrom.Name = "edValidFrom";
            edValidFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            edValidFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            edValidFrom.Properties.Mask.BeepOnError = true;
            edValidFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            edValidFrom.Properties.NullDate = "";
            edValidFrom.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            edValidFrom.Size = new System.Drawing.Size(150, 20);
            edValidFrom.TabIndex = 20;
            // 
            // lblCardNum
            // 
            lblCardNum.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCardNum.Appearance.Options.UseBackColor = true;
            lblCardNum.Appearance.Options.UseTextOptions = true;
            lblCardNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCardNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCardNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblCardNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCardNum.Location = new System.Drawing.Point(10, 29);
            lblCardNum.Name = "lblCardNum";
            lblCardNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCardNum.Size = new System.Drawing.Size(112, 26);
            lblCardNum.TabIndex = 3;
            lblCardNum.Text = "Card number";
            lblCardNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCardNum
            // 
            edCardNum.DbController = dbController;
            edCardNum.DbFieldName = "CARD_NUM";
            edCardNum.EditValue = "";
            edCardNum.LabelControl = lblCardNum;
            edCardNum.Location = new System.Drawing.Point(130, 32);
            edCardNum.Name = "edCardNum";
            edCardNum.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            edCardNum.Size = new System.Drawing.Size(152, 20);
            edCardNum.TabIndex = 4;
            edCardNum.EditValueChanged += new System.EventHandler(this.edCardNum_EditValueChanged);
            // 
            // tabAdditionalDefinition
            // 
            tabAdditionalDefinition.Controls.Add(lcAdditionalInformation);
            tabAdditionalDefinition.Name = "tabAdditionalDefinition";
            tabAdditionalDefinition.Size = new System.Drawing.Size(724, 533);
            tabAdditionalDefinition.Text = "Additional definitions";
            // 
            // lcAdditionalInformation
            // 
            lcAdditionalInformation.Controls.Add(grdSubsidies);
            lcAdditionalInformation.Controls.Add(scbAbcGroup);
            lcAdditionalInformation.Controls.Add(lblAbc);
            lcAdditionalInformation.Controls.Add(gbAdditionalCards);
            lcAdditionalInformation.Controls.Add(scbMacro);
            lcAdditionalInformation.Controls.Add(lblMacro);
            lcAdditionalInformation.Controls.Add(scbCompany);
            lcAdditionalInformation.Controls.Add(scbCostCenter);
            lcAdditionalInformation.Controls.Add(lblCostCenter);
            lcAdditionalInformation.Controls.Add(lblCompany);
            lcAdditionalInformation.Dock = DockStyle.Fill;
            lcAdditionalInformation.Location = new Point(0, 0);
            lcAdditionalInformation.Name = "lcAdditionalInformation";
            lcAdditionalInformation.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(973, 324, 761, 653);
            lcAdditionalInformation.Root = lcgAdditionalInformation;
            lcAdditionalInformation.Size = new Size(724, 533);
            lcAdditionalInformation.TabIndex = 9;
            // 
            // grdSubsidies
            // 
            grdSubsidies.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("SUBSIDY_ID","Subsidy", new[] { "SELECT id, code, description","FROM subsidies","WHERE 1=1 !!VisibilityChildFilter","ORDER BY code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new GridColumnData("PRIORITY","", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            grdSubsidies.DbController = dbController;
            grdSubsidies.DbTableName = "CUSTOMER_SUBSIDIES";
            grdSubsidies.FldNamePriority = "PRIORITY";
            grdSubsidies.ForeignKeyField = "CUSTOMER_ID";
            grdSubsidies.Location = new System.Drawing.Point(16, 84);
            grdSubsidies.Name = "grdSubsidies";
            grdSubsidies.Size = new System.Drawing.Size(696, 160);
            grdSubsidies.TabIndex = 11;
            // 
            // scbAbcGroup
            // 
            scbAbcGroup.AlphanumericSort = true;
            scbAbcGroup.ComboFillSql = new[] { "SELECT ", "g.id,", "g.code,", "COALESCE(lol.description, lsl.description, g.description) ", "FROM groups g ", "LEFT JOIN lan_groups lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)", "LEFT JOIN lan_groups lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)", "WHERE !!VisibilityChildFilter" };
            scbAbcGroup.DbController = dbController;
            scbAbcGroup.DbFieldName = "ABC_GROUP_ID";
            scbAbcGroup.EditValue = "";
            scbAbcGroup.EditWidth = 100;
            scbAbcGroup.LabelControl = lblAbc;
            scbAbcGroup.Location = new System.Drawing.Point(128, 276);
            scbAbcGroup.Name = "scbAbcGroup";
            scbAbcGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            scbAbcGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            scbAbcGroup.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            scbAbcGroup.Size = new System.Drawing.Size(388, 20);
            scbAbcGroup.StyleController = lcAdditionalInformation;
            scbAbcGroup.TabIndex = 10;
            scbAbcGroup.ToOpenFormName = "GroupsForm";
            // 
            // lblAbc
            // 
            lblAbc.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblAbc.Appearance.Options.UseBackColor = true;
            lblAbc.Appearance.Options.UseTextOptions = true;
            lblAbc.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblAbc.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAbc.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblAbc.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblAbc.Location = new System.Drawing.Point(12, 276);
            lblAbc.MinimumSize = new System.Drawing.Size(112, 24);
            lblAbc.Name = "lblAbc";
            lblAbc.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblAbc.Size = new System.Drawing.Size(112, 24);
            lblAbc.StyleController = lcAdditionalInformation;
            lblAbc.TabIndex = 9;
            lblAbc.Text = "Abc group";
            lblAbc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbAdditionalCards
            // 
            gbAdditionalCards.Appearance.BackColor = System.Drawing.Color.Transparent;
            gbAdditionalCards.Appearance.Options.UseBackColor = true;
            gbAdditionalCards.Controls.Add(grdAdditionalCards);
            gbAdditionalCards.Location = new System.Drawing.Point(12, 314);
            gbAdditionalCards.Name = "gbAdditionalCards";
            gbAdditionalCards.Size = new System.Drawing.Size(700, 207);
            gbAdditionalCards.TabIndex = 8;
            gbAdditionalCards.Text = "Additional card numbers";
            // 
            // grdAdditionalCards
            // 
            grdAdditionalCards.CanMerge = false;
            grdAdditionalCards.ChildGrids = new DbGrid[0];
            grdAdditionalCards.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("CARD_NUM","Card number", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new GridColumnData("VALID_TO","Valid to", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.Date, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            grdAdditionalCards.DbController = dbController;
            grdAdditionalCards.DbTableName = "CUSTOMER_ADDITIONAL_CARDS";
            grdAdditionalCards.Dock = DockStyle.Fill;
            grdAdditionalCards.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdAdditionalCards.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdAdditionalCards.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdAdditionalCards.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdAdditionalCards.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdAdditionalCards.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdAdditionalCards.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdAdditionalCards.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdAdditionalCards.ForeignKeyField = "CUSTOMER_ID";
            grdAdditionalCards.Location = new System.Drawing.Point(2, 23);
            grdAdditionalCards.MainView = vwAdditionalCards;
            grdAdditionalCards.Name = "grdAdditionalCards";
            grdAdditionalCards.OrderBy = "card_num";
            grdAdditionalCards.Size = new System.Drawing.Size(696, 182);
            grdAdditionalCards.TabIndex = 0;
            grdAdditionalCards.UseEmbeddedNavigator = true;
            grdAdditionalCards.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            vwAdditionalCards});
            // 
            // vwAdditionalCards
            // 
            vwAdditionalCards.GridControl = grdAdditionalCards;
            vwAdditionalCards.Name = "vwAdditionalCards";
            vwAdditionalCards.OptionsCustomization.AllowFilter = false;
            vwAdditionalCards.OptionsCustomization.AllowGroup = false;
            vwAdditionalCards.OptionsMenu.EnableColumnMenu = false;
            vwAdditionalCards.OptionsMenu.EnableFooterMenu = false;
            vwAdditionalCards.OptionsMenu.EnableGroupPanelMenu = false;
            vwAdditionalCards.OptionsView.EnableAppearanceEvenRow = true;
            vwAdditionalCards.OptionsView.EnableAppearanceOddRow = true;
            vwAdditionalCards.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            vwAdditionalCards.OptionsView.ShowGroupPanel = false;
            // 
            // scbMacro
            // 
            scbMacro.ComboFillSql = new[] { "SELECT id, code, description", "FROM macros", "ORDER BY code" };
            scbMacro.DbController = dbController;
            scbMacro.DbFieldName = "MACRO_ID";
            scbMacro.EditValue = "";
            scbMacro.EditWidth = 100;
            scbMacro.LabelControl = lblMacro;
            scbMacro.Location = new System.Drawing.Point(128, 248);
            scbMacro.Name = "scbMacro";
            scbMacro.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            scbMacro.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            scbMacro.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            scbMacro.Size = new System.Drawing.Size(388, 20);
            scbMacro.StyleController = lcAdditionalInformation;
            scbMacro.TabIndex = 7;
            scbMacro.ToOpenFormName = null;
            // 
            // lblMacro
            // 
            lblMacro.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblMacro.Appearance.Options.UseBackColor = true;
            lblMacro.Appearance.Options.UseTextOptions = true;
            lblMacro.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblMacro.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblMacro.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblMacro.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblMacro.Location = new System.Drawing.Point(12, 248);
            lblMacro.MinimumSize = new System.Drawing.Size(112, 24);
            lblMacro.Name = "lblMacro";
            lblMacro.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblMacro.Size = new System.Drawing.Size(112, 24);
            lblMacro.StyleController = lcAdditionalInformation;
            lblMacro.TabIndex = 6;
            lblMacro.Text = "Keyboard macro";
            lblMacro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scbCompany
            // 
            scbCompany.ComboFillSql = new[] { "SELECT id, code, description", "FROM companies", "ORDER BY code" };
            scbCompany.DbController = dbController;
            scbCompany.DbFieldName = "COMPANY_ID";
            scbCompany.EditWidth = 100;
            scbCompany.LabelControl = lblCompany;
            scbCompany.Location = new System.Drawing.Point(128, 40);
            scbCompany.Name = "scbCompany";
            scbCompany.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            scbCompany.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            scbCompany.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            scbCompany.Size = new System.Drawing.Size(388, 20);
            scbCompany.StyleController = lcAdditionalInformation;
            scbCompany.TabIndex = 3;
            scbCompany.ToOpenFormName = "CompaniesForm";
            // 
            // lblCompany
            // 
            lblCompany.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCompany.Appearance.Options.UseBackColor = true;
            lblCompany.Appearance.Options.UseTextOptions = true;
            lblCompany.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCompany.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCompany.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblCompany.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCompany.Location = new System.Drawing.Point(12, 40);
            lblCompany.MinimumSize = new System.Drawing.Size(112, 24);
            lblCompany.Name = "lblCompany";
            lblCompany.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCompany.Size = new System.Drawing.Size(112, 24);
            lblCompany.StyleController = lcAdditionalInformation;
            lblCompany.TabIndex = 2;
            lblCompany.Text = "Company";
            lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scbCostCenter
            // 
            scbCostCenter.AlphanumericSort = true;
            scbCostCenter.ComboFillSql = new[] { "SELECT id, code, description", "FROM cost_centers", "WHERE 1=1", "!!CustomerCostCenterFilter", "ORDER BY code" };
            scbCostCenter.DbController = dbController;
            scbCostCenter.DbFieldName = "COST_CENTER_ID";
            scbCostCenter.EditWidth = 100;
            scbCostCenter.LabelControl = lblCostCenter;
            scbCostCenter.Location = new System.Drawing.Point(128, 12);
            scbCostCenter.Name = "scbCostCenter";
            scbCostCenter.Properties.Appearance.Options.UseTextOptions = true;
            scbCostCenter.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            scbCostCenter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            scbCostCenter.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            scbCostCenter.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            scbCostCenter.Size = new System.Drawing.Size(388, 20);
            scbCostCenter.StyleController = lcAdditionalInformation;
            scbCostCenter.TabIndex = 1;
            scbCostCenter.ToOpenFormName = "CostCentersForm";
            // 
            // lblCostCenter
            // 
            lblCostCenter.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCostCenter.Appearance.Options.UseBackColor = true;
            lblCostCenter.Appearance.Options.UseTextOptions = true;
            lblCostCenter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCostCenter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCostCenter.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblCostCenter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCostCenter.Location = new System.Drawing.Point(12, 12);
            lblCostCenter.MinimumSize = new System.Drawing.Size(112, 24);
            lblCostCenter.Name = "lblCostCenter";
            lblCostCenter.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCostCenter.Size = new System.Drawing.Size(112, 24);
            lblCostCenter.StyleController = lcAdditionalInformation;
            lblCostCenter.TabIndex = 0;
            lblCostCenter.Text = "Cost center";
            lblCostCenter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lcgAdditionalInformation
            // 
            lcgAdditionalInformation.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            lcgAdditionalInformation.GroupBordersVisible = false;
            lcgAdditionalInformation.Items.AddRange(new BaseLayoutItem[] {
            lcilblCostCenter,
            lciscbCostCenter,
            lciCostCompany,
            lciscbCompany,
            lciKeyboardMacro,
            lciscbMacro,
            lcigbAdditionalCards,
            emptySpaceItem2,
            emptySpaceItem3,
            emptySpaceItem5,
            emptySpaceItem6,
            lcilblAbc,
            emptySpaceItem12,
            lciscbAbcGroup,
            layoutControlItem3});
            lcgAdditionalInformation.Name = "lcgAdditionalInformation";
            lcgAdditionalInformation.Size = new System.Drawing.Size(724, 533);
            lcgAdditionalInformation.TextVisible = false;
            // 
            // lcilblCostCenter
            // 
            lcilblCostCenter.Control = lblCostCenter;
            lcilblCostCenter.Location = new System.Drawing.Point(0, 0);
            lcilblCostCenter.Name = "lcilblCostCenter";
            lcilblCostCenter.Size = new System.Drawing.Size(116, 28);
            lcilblCostCenter.TextSize = new System.Drawing.Size(0, 0);
            lcilblCostCenter.TextVisible = false;
            // 
            // lciscbCostCenter
            // 
            lciscbCostCenter.Control = scbCostCenter;
            lciscbCostCenter.ControlAlignment = ContentAlignment.MiddleLeft;
            lciscbCostCenter.Location = new System.Drawing.Point(116, 0);
            lciscbCostCenter.Name = "lciscbCostCenter";
            lciscbCostCenter.Size = new System.Drawing.Size(392, 28);
            lciscbCostCenter.TextSize = new System.Drawing.Size(0, 0);
            lciscbCostCenter.TextVisible = false;
            // 
            // lciCostCompany
            // 
            lciCostCompany.BestFitWeight = 0;
            lciCostCompany.Control = lblCompany;
            lciCostCompany.Location = new System.Drawing.Point(0, 28);
            lciCostCompany.Name = "lciCostCompany";
            lciCostCompany.Size = new System.Drawing.Size(116, 28);
            lciCostCompany.TextSize = new System.Drawing.Size(0, 0);
            lciCostCompany.TextVisible = false;
            // 
            // lciscbCompany
            // 
            lciscbCompany.Control = scbCompany;
            lciscbCompany.ControlAlignment = ContentAlignment.MiddleLeft;
            lciscbCompany.Location = new System.Drawing.Point(116, 28);
            lciscbCompany.Name = "lciscbCompany";
            lciscbCompany.Size = new System.Drawing.Size(392, 28);
            lciscbCompany.TextSize = new System.Drawing.Size(0, 0);
            lciscbCompany.TextVisible = false;
            // 
            // lciKeyboardMacro
            // 
            lciKeyboardMacro.Control = lblMacro;
            lciKeyboardMacro.Location = new System.Drawing.Point(0, 236);
            lciKeyboardMacro.Name = "lciKeyboardMacro";
            lciKeyboardMacro.Size = new System.Drawing.Size(116, 28);
            lciKeyboardMacro.TextSize = new System.Drawing.Size(0, 0);
            lciKeyboardMacro.TextVisible = false;
            // 
            // lciscbMacro
            // 
            lciscbMacro.Control = scbMacro;
            lciscbMacro.ControlAlignment = ContentAlignment.MiddleLeft;
            lciscbMacro.Location = new System.Drawing.Point(116, 236);
            lciscbMacro.Name = "lciscbMacro";
            lciscbMacro.Size = new System.Drawing.Size(392, 28);
            lciscbMacro.TextSize = new System.Drawing.Size(0, 0);
            lciscbMacro.TextVisible = false;
            // 
            // lcigbAdditionalCards
            // 
            lcigbAdditionalCards.Control = gbAdditionalCards;
            lcigbAdditionalCards.Location = new System.Drawing.Point(0, 302);
            lcigbAdditionalCards.Name = "lcigbAdditionalCards";
            lcigbAdditionalCards.Size = new System.Drawing.Size(704, 211);
            lcigbAdditionalCards.TextSize = new System.Drawing.Size(0, 0);
            lcigbAdditionalCards.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 292);
            emptySpaceItem2.MaxSize = new System.Drawing.Size(0, 10);
            emptySpaceItem2.MinSize = new System.Drawing.Size(104, 10);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(704, 10);
            emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(508, 0);
            emptySpaceItem3.MinSize = new System.Drawing.Size(104, 24);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(196, 28);
            emptySpaceItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new System.Drawing.Point(508, 28);
            emptySpaceItem5.MinSize = new System.Drawing.Size(104, 24);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(196, 28);
            emptySpaceItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new System.Drawing.Point(508, 236);
            emptySpaceItem6.MinSize = new System.Drawing.Size(104, 24);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new System.Drawing.Size(196, 28);
            emptySpaceItem6.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcilblAbc
            // 
            lcilblAbc.Control = lblAbc;
            lcilblAbc.Location = new System.Drawing.Point(0, 264);
            lcilblAbc.Name = "lcilblAbc";
            lcilblAbc.Size = new System.Drawing.Size(116, 28);
            lcilblAbc.TextSize = new System.Drawing.Size(0, 0);
            lcilblAbc.TextVisible = false;
            // 
            // emptySpaceItem12
            // 
            emptySpaceItem12.AllowHotTrack = false;
            emptySpaceItem12.Location = new System.Drawing.Point(508, 264);
            emptySpaceItem12.Name = "emptySpaceItem12";
            emptySpaceItem12.Size = new System.Drawing.Size(196, 28);
            emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciscbAbcGroup
            // 
            lciscbAbcGroup.Control = scbAbcGroup;
            lciscbAbcGroup.Location = new System.Drawing.Point(116, 264);
            lciscbAbcGroup.Name = "lciscbAbcGroup";
            lciscbAbcGroup.Size = new System.Drawing.Size(392, 28);
            lciscbAbcGroup.TextSize = new System.Drawing.Size(0, 0);
            lciscbAbcGroup.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = grdSubsidies;
            layoutControlItem3.Location = new System.Drawing.Point(0, 56);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            layoutControlItem3.Size = new System.Drawing.Size(704, 180);
            layoutControlItem3.Text = "Subsidies";
            layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem3.TextSize = new System.Drawing.Size(44, 13);
            // 
            // tabAddress
            // 
            tabAddress.Controls.Add(lblCustNotes4);
            tabAddress.Controls.Add(lblCustNotes3);
            tabAddress.Controls.Add(lblCustNotes2);
            tabAddress.Controls.Add(lblAnniversary);
            tabAddress.Controls.Add(deDateAnniversary);
            tabAddress.Controls.Add(lblVatNumber);
            tabAddress.Controls.Add(edVatNumber);
            tabAddress.Controls.Add(cbLanguage);
            tabAddress.Controls.Add(lblLanguage);
            tabAddress.Controls.Add(edOtherInfo);
            tabAddress.Controls.Add(lblName);
            tabAddress.Controls.Add(lblCity);
            tabAddress.Controls.Add(lblNation);
            tabAddress.Controls.Add(lblFax);
            tabAddress.Controls.Add(lblUrl);
            tabAddress.Controls.Add(lblCategory);
            tabAddress.Controls.Add(lblOtherInfo);
            tabAddress.Controls.Add(edCategory);
            tabAddress.Controls.Add(lblFiscalCode);
            tabAddress.Controls.Add(edFiscalCode);
            tabAddress.Controls.Add(edUrl);
            tabAddress.Controls.Add(lblEmail);
            tabAddress.Controls.Add(edEmail);
            tabAddress.Controls.Add(edCustomerName);
            tabAddress.Controls.Add(edFax);
            tabAddress.Controls.Add(lblPhone);
            tabAddress.Controls.Add(edPhone);
            tabAddress.Controls.Add(edNation);
            tabAddress.Controls.Add(lblCounty);
            tabAddress.Controls.Add(edCounty);
            tabAddress.Controls.Add(edCity);
            tabAddress.Controls.Add(edZipCode);
            tabAddress.Controls.Add(lblZip);
            tabAddress.Controls.Add(edStreet);
            tabAddress.Controls.Add(lblStreet);
            tabAddress.Controls.Add(edCO);
            tabAddress.Controls.Add(lblCO);
            tabAddress.Controls.Add(edTitle);
            tabAddress.Controls.Add(edNotes4);
            tabAddress.Controls.Add(edNotes3);
            tabAddress.Controls.Add(edNotes2);
            tabAddress.Controls.Add(lblNotes);
            tabAddress.Controls.Add(edNotes1);
            tabAddress.Controls.Add(lblTitle_);
            tabAddress.Name = "tabAddress";
            tabAddress.Size = new System.Drawing.Size(724, 533);
            tabAddress.Text = "Address";
            // 
            // lblCustNotes4
            // 
            lblCustNotes4.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCustNotes4.Appearance.Options.UseBackColor = true;
            lblCustNotes4.Appearance.Options.UseTextOptions = true;
            lblCustNotes4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCustNotes4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCustNotes4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblCustNotes4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCustNotes4.Location = new System.Drawing.Point(10, 83);
            lblCustNotes4.Name = "lblCustNotes4";
            lblCustNotes4.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCustNotes4.Size = new System.Drawing.Size(95, 26);
            lblCustNotes4.TabIndex = 6;
            lblCustNotes4.Text = "Cust. notes 4";
            lblCustNotes4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCustNotes3
            // 
            lblCustNotes3.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCustNotes3.Appearance.Options.UseBackColor = true;
            lblCustNotes3.Appearance.Options.UseTextOptions = true;
            lblCustNotes3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCustNotes3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCustNotes3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblCustNotes3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCustNotes3.Location = new System.Drawing.Point(10, 58);
            lblCustNotes3.Name = "lblCustNotes3";
            lblCustNotes3.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCustNotes3.Size = new System.Drawing.Size(95, 26);
            lblCustNotes3.TabIndex = 4;
            lblCustNotes3.Text = "Cust. notes 3";
            lblCustNotes3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCustNotes2
            // 
            lblCustNotes2.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCustNotes2.Appearance.Options.UseBackColor = true;
            lblCustNotes2.Appearance.Options.UseTextOptions = true;
            lblCustNotes2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCustNotes2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCustNotes2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblCustNotes2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCustNotes2.Location = new System.Drawing.Point(10, 33);
            lblCustNotes2.Name = "lblCustNotes2";
            lblCustNotes2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCustNotes2.Size = new System.Drawing.Size(95, 26);
            lblCustNotes2.TabIndex = 2;
            lblCustNotes2.Text = "Cust. notes 2";
            lblCustNotes2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAnniversary
            // 
            lblAnniversary.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblAnniversary.Appearance.Options.UseBackColor = true;
            lblAnniversary.Appearance.Options.UseTextOptions = true;
            lblAnniversary.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblAnniversary.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAnniversary.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblAnniversary.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblAnniversary.Location = new System.Drawing.Point(309, 332);
            lblAnniversary.Name = "lblAnniversary";
            lblAnniversary.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblAnniversary.Size = new System.Drawing.Size(84, 26);
            lblAnniversary.TabIndex = 38;
            lblAnniversary.Text = "Anniversary";
            lblAnniversary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deDateAnniversary
            // 
            deDateAnniversary.DbController = dbController;
            deDateAnniversary.DbFieldName = "ANNIVERSARY";
            deDateAnniversary.DbValue = new System.DateTime(((long)(0)));
            deDateAnniversary.EditValue = new System.DateTime(((long)(0)));
            deDateAnniversary.LabelControl = lblAnniversary;
            deDateAnniversary.Location = new System.Drawing.Point(399, 335);
            deDateAnniversary.Name = "deDateAnniversary";
            deDateAnniversary.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            deDateAnniversary.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            deDateAnniversary.Properties.Mask.BeepOnError = true;
            deDateAnniversary.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            deDateAnniversary.Properties.NullDate = "";
            deDateAnniversary.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            deDateAnniversary.Size = new System.Drawing.Size(175, 20);
            deDateAnniversary.TabIndex = 39;
            // 
            // lblVatNumber
            // 
            lblVatNumber.Appearance.Options.UseTextOptions = true;
            lblVatNumber.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblVatNumber.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblVatNumber.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblVatNumber.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblVatNumber.Location = new System.Drawing.Point(309, 305);
            lblVatNumber.Name = "lblVatNumber";
            lblVatNumber.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblVatNumber.Size = new System.Drawing.Size(84, 26);
            lblVatNumber.TabIndex = 34;
            lblVatNumber.Text = "Vat number";
            lblVatNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edVatNumber
            // 
            edVatNumber.DbController = dbController;
            edVatNumber.DbFieldName = "FISCAL_VAT_NUMBER";
            edVatNumber.LabelControl = lblVatNumber;
            edVatNumber.Location = new System.Drawing.Point(399, 308);
            edVatNumber.Name = "edVatNumber";
            edVatNumber.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            edVatNumber.Size = new System.Drawing.Size(175, 20);
            edVatNumber.TabIndex = 35;
            // 
            // cbLanguage
            // 
            cbLanguage.ComboFillSql = null;
            cbLanguage.DbController = dbController;
            cbLanguage.DbFieldName = "LANGUAGE";
            cbLanguage.LabelControl = lblLanguage;
            cbLanguage.Location = new System.Drawing.Point(110, 473);
            cbLanguage.Name = "cbLanguage";
            cbLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbLanguage.Properties.PopupSizeable = true;
            cbLanguage.Size = new System.Drawing.Size(264, 20);
            cbLanguage.TabIndex = 43;
            // 
            // lblLanguage
            // 
            lblLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblLanguage.Appearance.Options.UseBackColor = true;
            lblLanguage.Appearance.Options.UseTextOptions = true;
            lblLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblLanguage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblLanguage.Location = new System.Drawing.Point(10, 470);
            lblLanguage.Name = "lblLanguage";
            lblLanguage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblLanguage.Size = new System.Drawing.Size(95, 26);
            lblLanguage.TabIndex = 42;
            lblLanguage.Text = "Language";
        }
    }
}
