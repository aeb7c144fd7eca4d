/*
 * Presents a prepared article import preview in a grid and asks the user to confirm or cancel the
 * import. The caller fills the public fields and calls SetupDetailsGrid before showing the form.
 * The cell style handler then colors new rows GreenYellow and modified rows Gold, matching the two
 * legend labels. Each button sets DialogResult only after a Yes in a confirmation box, so
 * answering No leaves the form open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;

using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class ImportArticlesGridForm : DevExpress.XtraEditors.XtraForm
    {
        #region Fields

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        protected DevExpress.XtraGrid.GridControl grdDetails;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwDetails;
        private System.ComponentModel.IContainer components = null;
        private QUAVORIXLabelControl lblModified;
        private QUAVORIXLabelControl lblNewRow;
        /// <summary>
        /// SetupDetailsGrid checks this only for null. Both this and MapTable must be set first, or
        /// the grid stays unbound.
        /// </summary>
        public System.Collections.ArrayList ArticlesImported = null;
        public DbDataTable MapTable = null;
        public bool HasHeader = false;

        #endregion Fields

        #region Methods

        public ImportArticlesGridForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// btnOK has no DialogResult of its own, so only this assignment closes the form.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (QUAVORIXMessageBox.Show(Trl.T("Do you want to proceed with this articles import?"), Trl.T("QUAVORIX Articles Import"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (QUAVORIXMessageBox.Show(Trl.T("Do you want to cancel this articles import?"), Trl.T("QUAVORIX Articles Import"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.Cancel;
            }

        }

        private void ImportArticlesGridForm_Load(object sender, EventArgs e)
        {
            this.Text = Trl.T("QUAVORIX Articles import details");
        }

        /// <summary>
        /// source must contain ID and MODIFIED columns, which are hidden here and read by
        /// vwDetails_RowCellStyle. Each call adds another RowCellStyle subscription, so call it
        /// once per form.
        /// </summary>
        public void SetupDetailsGrid(System.Data.DataTable source)
        {
            if (this.ArticlesImported == null || this.MapTable == null)
            {
                return;
            }

            this.grdDetails.DataSource = source;
            this.vwDetails.Columns["ID"].Visible = false;
            this.vwDetails.Columns["MODIFIED"].Visible = false;
            foreach (GridColumn c in this.vwDetails.Columns)
            {
                c.BestFit();
                c.OptionsColumn.AllowEdit = false;
                c.OptionsColumn.FixedWidth = false;
            }

            this.vwDetails.BestFitColumns();
            this.vwDetails.RowCellStyle += new RowCellStyleEventHandler(this.vwDetails_RowCellStyle);
        }

        /// <summary>
        /// Only cells with a value are recolored, and the row is read from vwDetails rather than
        /// from sender. ID 0 marks a new row and takes precedence over MODIFIED: a row with id 0
        /// and modified 1 is GreenYellow, a row with a non-zero id and modified 1 is Gold, and all
        /// others are white.
        /// </summary>
        private void vwDetails_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView))
            {
                return;
            }

            if (e.CellValue != null)
            {
                DataRow row = this.vwDetails.GetDataRow(e.RowHandle);
                if (SafeConvert.ToInt32(row["id"]) == 0)
                {
                    e.Appearance.BackColor = Color.GreenYellow;
                }
                else if (SafeConvert.ToInt32(row["modified"]) == 1)
                {
                    e.Appearance.BackColor = Color.Gold;
                }
                else
                {
                    e.Appearance.BackColor = Color.White;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The legend labels use the same GreenYellow and Gold as vwDetails_RowCellStyle, so a
        /// color change there must be repeated here.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.grdDetails = new DevExpress.XtraGrid.GridControl();
            this.vwDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblModified = new QUAVORIXLabelControl();
            this.lblNewRow = new QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(917, 502);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 38);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(818, 502);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 38);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grdDetails
            // 
            this.grdDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDetails.Location = new System.Drawing.Point(12, 12);
            this.grdDetails.MainView = this.vwDetails;
            this.grdDetails.Name = "grdDetails";
            this.grdDetails.Size = new System.Drawing.Size(1001, 484);
            this.grdDetails.TabIndex = 13;
            this.grdDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDetails});
            // 
            // vwDetails
            // 
            this.vwDetails.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.vwDetails.ColumnPanelRowHeight = 70;
            this.vwDetails.GridControl = this.grdDetails;
            this.vwDetails.Name = "vwDetails";
            this.vwDetails.OptionsCustomization.AllowColumnMoving = false;
            this.vwDetails.OptionsCustomization.AllowFilter = false;
            this.vwDetails.OptionsCustomization.AllowGroup = false;
            this.vwDetails.OptionsCustomization.AllowQuickHideColumns = false;
            this.vwDetails.OptionsMenu.EnableColumnMenu = false;
            this.vwDetails.OptionsMenu.EnableFooterMenu = false;
            this.vwDetails.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.vwDetails.OptionsView.BestFitMaxRowCount = 0;
            this.vwDetails.OptionsView.EnableAppearanceEvenRow = true;
            this.vwDetails.OptionsView.EnableAppearanceOddRow = true;
            this.vwDetails.OptionsView.ShowFooter = true;
            this.vwDetails.OptionsView.ShowGroupPanel = false;
            // 
            // lblModified
            // 
            this.lblModified.Appearance.BackColor = Color.Gold;
            this.lblModified.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblModified.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblModified.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblModified.Location = new System.Drawing.Point(64, 514);
            this.lblModified.Name = "lblModified";
            this.lblModified.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblModified.Size = new System.Drawing.Size(67, 13);
            this.lblModified.TabIndex = 14;
            this.lblModified.Text = "Modified row";
            // 
            // lblNewRow
            // 
            this.lblNewRow.Appearance.BackColor = Color.GreenYellow;
            this.lblNewRow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblNewRow.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNewRow.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNewRow.Location = new System.Drawing.Point(154, 514);
            this.lblNewRow.Name = "lblNewRow";
            this.lblNewRow.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNewRow.Size = new System.Drawing.Size(67, 13);
            this.lblNewRow.TabIndex = 15;
            this.lblNewRow.Text = "New row";
            // 
            // ImportArticlesGridForm
            // 
            this.ClientSize = new System.Drawing.Size(1025, 552);
            this.Controls.Add(this.lblNewRow);
            this.Controls.Add(this.lblModified);
            this.Controls.Add(this.grdDetails);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportArticlesGridForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.ImportArticlesGridForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Methods
    }
}
