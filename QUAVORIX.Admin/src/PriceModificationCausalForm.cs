/*
 * Edits price modification causal records through a WinForms admin form. The designer setup binds
 * a code text box, a multilingual description editor and a priority combo to
 * PRICE_MODIFICATION_CAUSALS through the inherited dbController. On load, the priority combo is
 * filled from the enum. When the base form raises FillingSearchGrid, the search grid is sorted by
 * CODE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class PriceModificationCausalForm : FormBase
    {
        private IContainer components;
        private DbMultiLanguageEdit dbMultiLanguageEdit1;
        private QUAVORIXLabelControl lblDescription;
        private DbTextEdit dbTextEdit1;
        private QUAVORIXLabelControl lblCode;

        protected QUAVORIXLabelControl lblPriority;
        protected DbComboBox cbPriority;

        public PriceModificationCausalForm()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Array priorityArray = Enum.GetValues(typeof(DbPriceModificatioinCausal.Priority));
            // Sorting puts the enum values in ascending numeric order. Each combo item keeps the
            // int value, which is what PRIORITY stores.
            Array.Sort(priorityArray);
            foreach (DbPriceModificatioinCausal.Priority priority in priorityArray)
                cbPriority.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.TrlEnum(priority), (int)priority));
        }

        /// <summary>
        /// This handler is wired to FillingSearchGrid in InitializeComponent and ignores its grid
        /// arguments.
        /// </summary>
        private void PriceModificationCausalForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PriceModificationCausalForm));
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbTextEdit1 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbMultiLanguageEdit1 = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.cbPriority = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPriority = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbMultiLanguageEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPriority.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.dbMultiLanguageEdit1);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.dbTextEdit1);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.lblPriority);
            this.pnlControls.Controls.Add(this.cbPriority);
            this.pnlControls.Size = new System.Drawing.Size(695, 573);
            this.pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_PRICE_MOD_CAUSALS";
            this.dbController.DbTableName = "PRICE_MODIFICATION_CAUSALS";
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "pmc.id,",
        "pmc.code,",
        "COALESCE(lol.description, lsl.description, pmc.description) ",
        "FROM price_modification_causals pmc",
        "LEFT JOIN lan_price_mod_causals lol ON (lol.field_name = 'DESCRIPTION' AND lol.lan" +
        "guage_id = !!CurrentLanguageID AND lol.parent_id = pmc.id)",
        "LEFT JOIN lan_price_mod_causals lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.lang" +
        "uage_id = !!MainLanguageID AND lsl.parent_id = pmc.id)",
        "WHERE 1=1",
        "ORDER BY pmc.code"};
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCode.Location = new System.Drawing.Point(13, 35);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(92, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbTextEdit1
            // 
            this.dbTextEdit1.DbController = this.dbController;
            this.dbTextEdit1.DbFieldName = "CODE";
            this.dbTextEdit1.Location = new System.Drawing.Point(111, 38);
            this.dbTextEdit1.Name = "dbTextEdit1";
            this.dbTextEdit1.Size = new System.Drawing.Size(112, 20);
            this.dbTextEdit1.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDescription.Location = new System.Drawing.Point(13, 70);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(92, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbMultiLanguageEdit1
            // 
            this.dbMultiLanguageEdit1.DbController = this.dbController;
            this.dbMultiLanguageEdit1.DbFieldName = "DESCRIPTION";
            this.dbMultiLanguageEdit1.LabelControl = this.lblDescription;
            this.dbMultiLanguageEdit1.Location = new System.Drawing.Point(111, 73);
            this.dbMultiLanguageEdit1.Name = "dbMultiLanguageEdit1";
            this.dbMultiLanguageEdit1.Size = new System.Drawing.Size(378, 20);
            this.dbMultiLanguageEdit1.TabIndex = 3;
            // 
            // cbPriority
            // 
            this.cbPriority.ComboFillSql = null;
            this.cbPriority.DbController = this.dbController;
            this.cbPriority.DbFieldName = "PRIORITY";
            this.cbPriority.LabelControl = this.lblPriority;
            this.cbPriority.Location = new System.Drawing.Point(111, 108);
            this.cbPriority.Name = "cbPriority";
            this.cbPriority.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPriority.Properties.PopupSizeable = true;
            this.cbPriority.Size = new System.Drawing.Size(167, 20);
            this.cbPriority.TabIndex = 5;
            // 
            // lblPriority
            // 
            this.lblPriority.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPriority.Appearance.Options.UseBackColor = true;
            this.lblPriority.Appearance.Options.UseTextOptions = true;
            this.lblPriority.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPriority.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPriority.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPriority.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPriority.Location = new System.Drawing.Point(13, 105);
            this.lblPriority.Name = "lblPriority";
            this.lblPriority.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPriority.Size = new System.Drawing.Size(92, 26);
            this.lblPriority.TabIndex = 4;
            this.lblPriority.Text = "Priority";
            this.lblPriority.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PriceModificationCausalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(892, 573);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Price modification causal";
            this.Name = "PriceModificationCausalForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Conversions";
            this.RibbonPageName = "Tasks";
            this.Text = "Price modification causal";
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.PriceModificationCausalForm_FillingSearchGrid);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbMultiLanguageEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPriority.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
