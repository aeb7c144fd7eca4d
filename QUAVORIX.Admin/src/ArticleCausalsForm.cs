/*
 * Edits article causals: a code, a multi-language description, three flags and a causal type that
 * is either offer (1) or discard (2), picked with two radio buttons. The radio buttons feed the
 * type both ways. On load and on each change they set the ArticleCausalType macro that the search
 * statement expands after WHERE 1=1. Before each insert or update they copy the same number into
 * frCausalType, which is bound to the CAUSAL_TYPE column.
 */
using System;
using DevExpress.Utils;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using QUAVORIX.DbHelper;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData;
using QUAVORIX.SharedLogic;

namespace QUAVORIX.Admin
{
    public class ArticleCausalsForm : FormBase
    {
        protected GroupControl gbCausalType;
        protected RadioButton rbDiscard;
        protected RadioButton rbOffer;
        protected QUAVORIXLabelControl lblDescription;
        protected QUAVORIXLabelControl lblCode;
        protected DbTextEdit edCode;
        protected DbFieldRepository frCausalType;
        protected DbCheckEdit chkInVatReport;
        protected DbCheckEdit chkSendToProdCenter;
        protected DbMultiLanguageEdit medDescription;
        protected DbCheckEdit chkPrintCoupon;

        public ArticleCausalsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both radio buttons are wired here, so one switch can raise it once for the button losing
        /// the check and once for the one gaining it; each run reads only rbOffer.Checked, so the
        /// result is the same.
        /// </summary>
        private void checkedChanged(object sender, System.EventArgs e)
        {
            // The form is cleared before the macro changes, so no edited record of the old type
            // stays on screen under the new filter.
            ActionClear();
            if (rbOffer.Checked)
                SqlParser.AddMacro("ArticleCausalType", " AND causal_type = 1 ");
            else
                SqlParser.AddMacro("ArticleCausalType", " AND causal_type = 2 ");
            // Clearing the grid drops rows listed under the other causal type, so the next search
            // uses only the macro just set.
            ClearSearchGrid();
        }

        private void ArticleCausalsForm_Load(object sender, System.EventArgs e)
        {
            // Matches rbOffer being checked at design time; without it the first search would keep
            // whatever the ArticleCausalType macro last held.
            SqlParser.AddMacro("ArticleCausalType", " AND causal_type = 1 ");
        }

        private void UpdateFieldRepository()
        {
            // The type is never typed by the user: offer is stored as 1, discard as 2, the same
            // values the search macro filters on.
            if (rbOffer.Checked)
                frCausalType.DbValue = 1;
            else
                frCausalType.DbValue = 2;
        }

        /// <summary>
        /// Runs before every insert so a new causal always gets the type of the radio button
        /// currently checked.
        /// </summary>
        private bool dbController_BeforeInsert()
        {
            UpdateFieldRepository();
            return true;
        }

        /// <summary>
        /// Runs before every update as well, so saving an existing causal rewrites its type to the
        /// checked button, e.g. a causal loaded as 1 becomes 2 if Discard is checked.
        /// </summary>
        private bool dbController_BeforeUpdate()
        {
            UpdateFieldRepository();
            return true;
        }

        /// <summary>
        /// The search shows the description in the current language, then in the main language,
        /// then the base description column.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArticleCausalsForm));
            this.gbCausalType = new DevExpress.XtraEditors.GroupControl();
            this.rbDiscard = new System.Windows.Forms.RadioButton();
            this.rbOffer = new System.Windows.Forms.RadioButton();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.frCausalType = new QUAVORIX.Admin.Components.DbFieldRepository();
            this.chkInVatReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkSendToProdCenter = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkPrintCoupon = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.medDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbCausalType)).BeginInit();
            this.gbCausalType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInVatReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendToProdCenter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintCoupon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.medDescription);
            this.pnlControls.Controls.Add(this.chkPrintCoupon);
            this.pnlControls.Controls.Add(this.chkSendToProdCenter);
            this.pnlControls.Controls.Add(this.chkInVatReport);
            this.pnlControls.Controls.Add(this.frCausalType);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.gbCausalType);
            this.pnlControls.Size = new System.Drawing.Size(587, 496);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_ARTICLE_CAUSALS";
            this.dbController.DbSearchTableAlias = "AC";
            this.dbController.DbTableName = "ARTICLE_CAUSALS";
            this.dbController.SearchStatement = new string[] {
                "SELECT ",
                "ac.id,",
                "ac.code,",
                "COALESCE(lol.description, lsl.description, ac.description) ",
                "FROM article_causals ac ",
                "LEFT JOIN lan_article_causals lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = ac.id)",
                "LEFT JOIN lan_article_causals lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = ac.id)",
                "WHERE 1=1",
                "!!ArticleCausalType ",
                "ORDER BY ac.code"};
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            // 
            // gbCausalType
            // 
            this.gbCausalType.Controls.Add(this.rbDiscard);
            this.gbCausalType.Controls.Add(this.rbOffer);
            this.gbCausalType.Location = new System.Drawing.Point(16, 34);
            this.gbCausalType.Name = "gbCausalType";
            this.gbCausalType.Size = new System.Drawing.Size(224, 95);
            this.gbCausalType.TabIndex = 1;
            this.gbCausalType.Text = "Causal type";
            // 
            // rbDiscard
            // 
            this.rbDiscard.Location = new System.Drawing.Point(8, 60);
            this.rbDiscard.Name = "rbDiscard";
            this.rbDiscard.Size = new System.Drawing.Size(104, 26);
            this.rbDiscard.TabIndex = 1;
            this.rbDiscard.Text = "Discard";
            this.rbDiscard.CheckedChanged += new System.EventHandler(this.checkedChanged);
            // 
            // rbOffer
            // 
            this.rbOffer.Checked = true;
            this.rbOffer.Location = new System.Drawing.Point(8, 26);
            this.rbOffer.Name = "rbOffer";
            this.rbOffer.Size = new System.Drawing.Size(104, 26);
            this.rbOffer.TabIndex = 0;
            this.rbOffer.TabStop = true;
            this.rbOffer.Text = "Offer";
            this.rbOffer.CheckedChanged += new System.EventHandler(this.checkedChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(16, 182);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(96, 26);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(16, 143);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(96, 26);
            this.lblCode.TabIndex = 4;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(120, 146);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edCode.Size = new System.Drawing.Size(120, 20);
            this.edCode.TabIndex = 2;
            // 
            // frCausalType
            // 
            this.frCausalType.BackColor = System.Drawing.Color.Red;
            this.frCausalType.DbController = this.dbController;
            this.frCausalType.DbFieldName = "CAUSAL_TYPE";
            this.frCausalType.Location = new System.Drawing.Point(248, 52);
            this.frCausalType.Name = "frCausalType";
            this.frCausalType.Size = new System.Drawing.Size(120, 24);
            this.frCausalType.TabIndex = 8;
            this.frCausalType.Text = "Causal type";
            // 
            // chkInVatReport
            // 
            this.chkInVatReport.DbController = this.dbController;
            this.chkInVatReport.DbFieldName = "IN_VAT_REPORT";
            this.chkInVatReport.Location = new System.Drawing.Point(16, 233);
            this.chkInVatReport.Name = "chkInVatReport";
            this.chkInVatReport.Properties.Caption = "Include linked articles in VAT reports";
            this.chkInVatReport.Size = new System.Drawing.Size(240, 19);
            this.chkInVatReport.TabIndex = 4;
            // 
            // chkSendToProdCenter
            // 
            this.chkSendToProdCenter.DbController = this.dbController;
            this.chkSendToProdCenter.DbFieldName = "SEND_TO_PRODCENTER";
            this.chkSendToProdCenter.Location = new System.Drawing.Point(16, 267);
            this.chkSendToProdCenter.Name = "chkSendToProdCenter";
            this.chkSendToProdCenter.Properties.Caption = "Send linked articles to production centers";
            this.chkSendToProdCenter.Size = new System.Drawing.Size(304, 19);
            this.chkSendToProdCenter.TabIndex = 5;
            // 
            // chkPrintCoupon
            // 
            this.chkPrintCoupon.DbController = this.dbController;
            this.chkPrintCoupon.DbFieldName = "PRINT_COUPON";
            this.chkPrintCoupon.Location = new System.Drawing.Point(16, 302);
            this.chkPrintCoupon.Name = "chkPrintCoupon";
            this.chkPrintCoupon.Properties.Caption = "Print coupon";
            this.chkPrintCoupon.Size = new System.Drawing.Size(240, 19);
            this.chkPrintCoupon.TabIndex = 6;
            // 
            // medDescription
            // 
            this.medDescription.DbController = this.dbController;
            this.medDescription.DbFieldName = "DESCRIPTION";
            this.medDescription.EditValue = "";
            this.medDescription.LabelControl = this.lblDescription;
            this.medDescription.Location = new System.Drawing.Point(120, 185);
            this.medDescription.Name = "medDescription";
            this.medDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.medDescription.Size = new System.Drawing.Size(248, 20);
            this.medDescription.TabIndex = 9;
            // 
            // ArticleCausalsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(784, 496);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Article causals";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "ArticleCausalsForm";
            this.RibbonPageGroupName = "Settlements";
            this.RibbonPageName = "Sale items";
            this.Text = "Article causals definition";
            this.Load += new System.EventHandler(this.ArticleCausalsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbCausalType)).EndInit();
            this.gbCausalType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInVatReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendToProdCenter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintCoupon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
