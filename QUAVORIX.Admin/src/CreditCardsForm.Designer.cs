using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;
using System.Drawing;
using QUAVORIX.Admin.Server;

using QUAVORIX.SharedData;

namespace QUAVORIX.Admin
{
    partial class CreditCardsForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        protected QUAVORIX.Admin.Components.DbTextEdit edDescription;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected QUAVORIX.Admin.Components.DbMemoEdit edCardNameID;
        protected QUAVORIX.Admin.Components.DbMemoEdit edCardNumID;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkManualAuthorization;
        protected DevExpress.XtraTab.XtraTabPage tabMainParameters;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCommissionPercent;
        protected QUAVORIX.Admin.Components.DbTextEdit dbCommissionPercent;
        protected DevExpress.XtraEditors.GroupControl gbCardNumID;
        protected DevExpress.XtraEditors.GroupControl gbEdCardNameID;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkIsDebit;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreditCardsForm));
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkManualAuthorization = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edCardNameID = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.edCardNumID = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.lblCommissionPercent = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbCommissionPercent = new QUAVORIX.Admin.Components.DbTextEdit();
            this.gbEdCardNameID = new DevExpress.XtraEditors.GroupControl();
            this.gbCardNumID = new DevExpress.XtraEditors.GroupControl();
            this.chkIsDebit = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkManualAuthorization.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCardNameID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCardNumID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCommissionPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbEdCardNameID)).BeginInit();
            this.gbEdCardNameID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbCardNumID)).BeginInit();
            this.gbCardNumID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsDebit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.TabIndex = 1;
            // 
            // dbController
            // 
            this.dbController.DbTableName = "CREDIT_CARDS";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description,",
        "!!ReadOnlyVisibility",
        "FROM credit_cards ",
        "WHERE 1=1 ",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(125, 22);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(128, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(21, 19);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(96, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(125, 55);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(333, 20);
            this.edDescription.TabIndex = 4;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(21, 52);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(96, 26);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkManualAuthorization
            // 
            this.chkManualAuthorization.DbController = this.dbController;
            this.chkManualAuthorization.DbFieldName = "MANUAL_AUTHORIZATION";
            this.chkManualAuthorization.DefaultValue = true;
            this.chkManualAuthorization.Location = new System.Drawing.Point(22, 137);
            this.chkManualAuthorization.Name = "chkManualAuthorization";
            this.chkManualAuthorization.Properties.Caption = "Manual authorization allowed";
            this.chkManualAuthorization.Size = new System.Drawing.Size(232, 19);
            this.chkManualAuthorization.TabIndex = 7;
            // 
            // edCardNameID
            // 
            this.edCardNameID.DbController = this.dbController;
            this.edCardNameID.DbFieldName = "CARD_NAME_IDENT";
            this.edCardNameID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edCardNameID.EditValue = "";
            this.edCardNameID.Location = new System.Drawing.Point(2, 20);
            this.edCardNameID.MaxLineLength = null;
            this.edCardNameID.Name = "edCardNameID";
            this.edCardNameID.Size = new System.Drawing.Size(706, 125);
            this.edCardNameID.TabIndex = 0;
            // 
            // edCardNumID
            // 
            this.edCardNumID.DbController = this.dbController;
            this.edCardNumID.DbFieldName = "CARD_NUMBER_IDENT";
            this.edCardNumID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edCardNumID.EditValue = "";
            this.edCardNumID.Location = new System.Drawing.Point(2, 20);
            this.edCardNumID.MaxLineLength = null;
            this.edCardNumID.Name = "edCardNumID";
            this.edCardNumID.Size = new System.Drawing.Size(704, 135);
            this.edCardNumID.TabIndex = 10;
            // 
            // lblCommissionPercent
            // 
            this.lblCommissionPercent.Appearance.Options.UseTextOptions = true;
            this.lblCommissionPercent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCommissionPercent.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCommissionPercent.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCommissionPercent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCommissionPercent.Location = new System.Drawing.Point(260, 133);
            this.lblCommissionPercent.Name = "lblCommissionPercent";
            this.lblCommissionPercent.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCommissionPercent.Size = new System.Drawing.Size(70, 26);
            this.lblCommissionPercent.TabIndex = 8;
            this.lblCommissionPercent.Text = "Commission percent";
            this.lblCommissionPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbCommissionPercent
            // 
            this.dbCommissionPercent.DbController = this.dbController;
            this.dbCommissionPercent.DbFieldName = "COMMISSION_PERCENT";
            this.dbCommissionPercent.LabelControl = this.lblCommissionPercent;
            this.dbCommissionPercent.Location = new System.Drawing.Point(336, 136);
            this.dbCommissionPercent.Name = "dbCommissionPercent";
            this.dbCommissionPercent.Size = new System.Drawing.Size(54, 20);
            this.dbCommissionPercent.TabIndex = 9;
            // 
            // gbEdCardNameID
            // 
            this.gbEdCardNameID.Controls.Add(this.edCardNameID);
            this.gbEdCardNameID.Location = new System.Drawing.Point(18, 169);
            this.gbEdCardNameID.Name = "gbEdCardNameID";
            this.gbEdCardNameID.Size = new System.Drawing.Size(710, 147);
            this.gbEdCardNameID.TabIndex = 10;
            this.gbEdCardNameID.Text = "Card name identifiers";
            // 
            // gbCardNumID
            // 
            this.gbCardNumID.Controls.Add(this.edCardNumID);
            this.gbCardNumID.Location = new System.Drawing.Point(18, 329);
            this.gbCardNumID.Name = "gbCardNumID";
            this.gbCardNumID.Size = new System.Drawing.Size(708, 157);
            this.gbCardNumID.TabIndex = 11;
            this.gbCardNumID.Text = "Card number identifiers";
            // 
            // chkIsDebit
            // 
            this.chkIsDebit.DbController = this.dbController;
            this.chkIsDebit.DbFieldName = "IS_DEBIT_CARD";
            this.chkIsDebit.Location = new System.Drawing.Point(277, 22);
            this.chkIsDebit.Name = "chkIsDebit";
            this.chkIsDebit.Properties.Caption = "Debit card";
            this.chkIsDebit.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkIsDebit.Size = new System.Drawing.Size(139, 19);
            this.chkIsDebit.TabIndex = 2;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "  visibility_criteria.code,",
        "  visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_articles, 1) = 1",
        "!!VisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(125, 93);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(333, 20);
            this.cbVisibilityCriteria.TabIndex = 6;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(21, 89);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(85, 26);
            this.lblVisibilityCriteria.TabIndex = 5;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(772, 601);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters});
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.cbVisibilityCriteria);
            this.tabMainParameters.Controls.Add(this.lblVisibilityCriteria);
            this.tabMainParameters.Controls.Add(this.gbCardNumID);
            this.tabMainParameters.Controls.Add(this.gbEdCardNameID);
            this.tabMainParameters.Controls.Add(this.lblCommissionPercent);
            this.tabMainParameters.Controls.Add(this.dbCommissionPercent);
            this.tabMainParameters.Controls.Add(this.chkIsDebit);
            this.tabMainParameters.Controls.Add(this.chkManualAuthorization);
            this.tabMainParameters.Controls.Add(this.lblDescription);
            this.tabMainParameters.Controls.Add(this.lblCode);
            this.tabMainParameters.Controls.Add(this.edDescription);
            this.tabMainParameters.Controls.Add(this.edCode);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(770, 576);
            this.tabMainParameters.Text = "Main parameters";
            // 
            // CreditCardsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Credit ca&rds";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "CreditCardsForm";
            this.RibbonPageGroupName = "Settlements";
            this.RibbonPageName = "Sale items";
            this.Text = "Credit cards definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkManualAuthorization.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCardNameID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCardNumID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCommissionPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbEdCardNameID)).EndInit();
            this.gbEdCardNameID.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbCardNumID)).EndInit();
            this.gbCardNumID.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIsDebit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
