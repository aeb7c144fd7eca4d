using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace QUAVORIX.Admin.Components
{
    partial class DbGridWithPriority
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MyGrid = new DbGrid();
            this.myView = new GridView();
            this.btnDelete = new SimpleButton();
            this.btnUp = new SimpleButton();
            this.btnDown = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.MyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myView)).BeginInit();
            this.SuspendLayout();
            // 
            // MyGrid
            // 
            this.MyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MyGrid.CanMerge = false;
            this.MyGrid.ChildGrids = new DbGrid[0];
            this.MyGrid.DbController = null;
            this.MyGrid.DbTableName = null;
            // 
            // 
            // 
            this.MyGrid.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.MyGrid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.MyGrid.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.MyGrid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.MyGrid.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.MyGrid.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.MyGrid.EmbeddedNavigator.Buttons.Remove.Visible = false;
            // 
            // 
            // 
            this.MyGrid.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.MyGrid.Location = new System.Drawing.Point(41, 3);
            this.MyGrid.MainView = this.myView;
            this.MyGrid.Name = "myGrid";
            this.MyGrid.Size = new System.Drawing.Size(317, 252);
            this.MyGrid.TabIndex = 6;
            this.MyGrid.UseEmbeddedNavigator = true;
            this.MyGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.myView});
            // 
            // myView
            // 
            this.myView.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.myView.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.myView.Appearance.DetailTip.Options.UseBackColor = true;
            this.myView.Appearance.DetailTip.Options.UseForeColor = true;
            this.myView.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.myView.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.myView.Appearance.Empty.Options.UseBackColor = true;
            this.myView.Appearance.Empty.Options.UseForeColor = true;
            this.myView.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.myView.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.myView.Appearance.FixedLine.Options.UseBackColor = true;
            this.myView.Appearance.FixedLine.Options.UseForeColor = true;
            this.myView.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.myView.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.myView.Appearance.FocusedCell.Options.UseBackColor = true;
            this.myView.Appearance.FocusedCell.Options.UseFont = true;
            this.myView.Appearance.FocusedCell.Options.UseForeColor = true;
            this.myView.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.myView.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.myView.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.myView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.myView.Appearance.FocusedRow.Options.UseFont = true;
            this.myView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.myView.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.myView.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.myView.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.myView.Appearance.FooterPanel.Options.UseBackColor = true;
            this.myView.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.myView.Appearance.FooterPanel.Options.UseForeColor = true;
            this.myView.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.myView.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.myView.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.myView.Appearance.GroupButton.Options.UseBackColor = true;
            this.myView.Appearance.GroupButton.Options.UseBorderColor = true;
            this.myView.Appearance.GroupButton.Options.UseForeColor = true;
            this.myView.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.myView.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.myView.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.myView.Appearance.GroupFooter.Options.UseBackColor = true;
            this.myView.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.myView.Appearance.GroupFooter.Options.UseForeColor = true;
            this.myView.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.myView.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.myView.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.myView.Appearance.GroupPanel.Options.UseBackColor = true;
            this.myView.Appearance.GroupPanel.Options.UseForeColor = true;
            this.myView.Appearance.GroupRow.BackColor = System.Drawing.Color.SteelBlue;
            this.myView.Appearance.GroupRow.ForeColor = System.Drawing.Color.Gainsboro;
            this.myView.Appearance.GroupRow.Options.UseBackColor = true;
            this.myView.Appearance.GroupRow.Options.UseForeColor = true;
            this.myView.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.myView.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.myView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.myView.Appearance.HideSelectionRow.Options.UseFont = true;
            this.myView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.myView.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.myView.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.myView.Appearance.HorzLine.Options.UseBackColor = true;
            this.myView.Appearance.HorzLine.Options.UseForeColor = true;
            this.myView.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.myView.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.myView.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.myView.Appearance.Preview.Options.UseBackColor = true;
            this.myView.Appearance.Preview.Options.UseForeColor = true;
            this.myView.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.myView.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.myView.Appearance.Row.Options.UseBackColor = true;
            this.myView.Appearance.Row.Options.UseFont = true;
            this.myView.Appearance.Row.Options.UseForeColor = true;
            this.myView.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.myView.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.myView.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.myView.Appearance.RowSeparator.Options.UseBackColor = true;
            this.myView.Appearance.RowSeparator.Options.UseFont = true;
            this.myView.Appearance.RowSeparator.Options.UseForeColor = true;
            this.myView.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.myView.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.myView.Appearance.SelectedRow.Options.UseBackColor = true;
            this.myView.Appearance.SelectedRow.Options.UseFont = true;
            this.myView.Appearance.SelectedRow.Options.UseForeColor = true;
            this.myView.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.myView.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.myView.Appearance.VertLine.Options.UseBackColor = true;
            this.myView.Appearance.VertLine.Options.UseForeColor = true;
            this.myView.GridControl = this.MyGrid;
            this.myView.Name = "myView";
            this.myView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.myView.OptionsBehavior.AutoExpandAllGroups = true;
            this.myView.OptionsCustomization.AllowColumnMoving = false;
            this.myView.OptionsCustomization.AllowFilter = false;
            this.myView.OptionsCustomization.AllowGroup = false;
            this.myView.OptionsCustomization.AllowQuickHideColumns = false;
            this.myView.OptionsCustomization.AllowSort = false;
            this.myView.OptionsMenu.EnableColumnMenu = false;
            this.myView.OptionsMenu.EnableGroupPanelMenu = false;
            this.myView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.myView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.myView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.myView.OptionsView.ShowGroupPanel = false;
            this.myView.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.myView_InitNewRow);
            // 
            // btnDelete
            // 
            this.btnDelete.ImageOptions.Image = global::QUAVORIX.Admin.Components.Properties.Resources.Delete;
            this.btnDelete.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnDelete.Location = new System.Drawing.Point(3, 68);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(32, 28);
            this.btnDelete.TabIndex = 9;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnUp
            // 
            this.btnUp.ImageOptions.Image = global::QUAVORIX.Admin.Components.Properties.Resources.arrow_up;
            this.btnUp.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnUp.Location = new System.Drawing.Point(3, 3);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(32, 28);
            this.btnUp.TabIndex = 7;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.ImageOptions.Image = global::QUAVORIX.Admin.Components.Properties.Resources.arrow_down;
            this.btnDown.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnDown.Location = new System.Drawing.Point(3, 36);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(32, 28);
            this.btnDown.TabIndex = 8;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // DbGridWithPriority
            // 
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.MyGrid);
            this.Name = "DbGridWithPriority";
            this.Size = new System.Drawing.Size(362, 259);
            ((System.ComponentModel.ISupportInitialize)(this.MyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected GridView myView;
        protected SimpleButton btnDelete;
        protected SimpleButton btnUp;
        protected SimpleButton btnDown;
    }
}
