/*
 * Defines an admin form that binds two text editors, each linked to its label, to the inherited
 * database controller for one table. InitializeComponent fills the inherited controls panel and
 * controller, and registers the form under a ribbon page and group with a big button.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.Data;

using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.Admin
{
    /// <summary>
    /// Edit screen for rows of OND_AREA_ZONES. Its search list reads id, code and description,
    /// ordered by code.
    /// </summary>
    public class DeliveryZonesForm : QUAVORIX.Admin.Components.FormBase
    {
        #region Members

        /// <summary>
        /// InitializeComponent never assigns this, so it can stay null; Dispose checks for that
        /// before using it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Linked to edDescription through its LabelControl property.
        /// </summary>
        private QUAVORIXLabelControl lblDescription;
        private QUAVORIXLabelControl lblCode;
        /// <summary>
        /// Both editors write through dbController to the CODE and DESCRIPTION columns, and they
        /// search with like-matching.
        /// </summary>
        protected DbTextEdit edDescription;
        /// <summary>
        /// Tab index 1 puts it between lblCode (0) and lblDescription (2).
        /// </summary>
        protected DbTextEdit edCode;

        #endregion

        #region Constructor

        public DeliveryZonesForm()
        {
            // Uses dbController and pnlControls, so the base constructor, which runs first, must
            // already have created them.
            InitializeComponent();
        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, never on the finalizer path where
            // disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeliveryZonesForm));
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "OND_AREA_ZONES";
            this.dbController.SearchStatement = new string[] {
        "select id, code, description",
        "from ond_area_zones",
        "order by code"};
            // 
            // lblCode
            // 
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(20, 20);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(124, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(20, 50);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(124, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(150, 23);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(129, 20);
            this.edCode.TabIndex = 1;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(150, 53);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(544, 20);
            this.edDescription.TabIndex = 3;
            // 
            // DeliveryZonesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Order And Delivery Zones";
            this.Name = "DeliveryZonesForm";
            this.RelativeRibbonPageGroupName = "";
            this.RelativeRibbonPageName = "";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Main";
            this.RibbonPageName = "Order And Delivery";
            this.Text = "Order And Delivery Zones";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
