using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;

namespace Plugin.WebOrderAndDelivery.Admin
{
    public partial class InjectionGroupsForm : FormBase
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
            this.lblWebGroupOrder = new QUAVORIXLabelControl ();
            this.edWebGroupOrder = new DbTextEdit ();
            this.pgZensaroGroups = new XtraTabPage ();
            ( (ISupportInitialize)( this.pnlControls ) ).BeginInit ();
            this.pnlControls.SuspendLayout ();
            ( ( ISupportInitialize ) ( this.tabControl ) ).BeginInit ();
            this.tabControl.SuspendLayout ();
            ( (ISupportInitialize)( this.edWebGroupOrder.Properties ) ).BeginInit ();
            this.pgZensaroGroups.SuspendLayout ();
            SuspendLayout ();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add ( this.tabControl );
            this.pnlControls.Size = new Size ( 687 , 561 );
            // 
            // dbController
            // 
            this.dbController.DbTableName = "GROUPS";
            // 
            // tabControl
            // 
            this.tabControl.Location = new Point ( 0 , 5 );
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.pgZensaroGroups;
            this.tabControl.Size = new Size ( 682 , 556 );
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange ( new XtraTabPage[] {
            this.pgZensaroGroups} );
            // 
            // lblWebGroupOrder
            // 
            this.lblWebGroupOrder.Appearance.BackColor = Color.Transparent;
            this.lblWebGroupOrder.Appearance.Options.UseBackColor = true;
            this.lblWebGroupOrder.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblWebGroupOrder.Location = new Point ( 15 , 32 );
            this.lblWebGroupOrder.Name = "lblWebGroupOrder";
            this.lblWebGroupOrder.Padding = new Padding ( 3 , 0 , 3 , 0 );
            this.lblWebGroupOrder.Size = new Size ( 109 , 26 );
            this.lblWebGroupOrder.TabIndex = 0;
            this.lblWebGroupOrder.Text = "Web group order";
            this.lblWebGroupOrder.TextAlign = ContentAlignment.TopLeft;
            // 
            // edWebGroupOrder
            // 
            this.edWebGroupOrder.DbController = this.dbController;
            this.edWebGroupOrder.DbFieldName = "ZENSARO_GROUP_ORDER";
            this.edWebGroupOrder.EditType = TextEditEditTypes.Integer;
            this.edWebGroupOrder.EditValue = "";
            this.edWebGroupOrder.LabelControl = this.lblWebGroupOrder;
            this.edWebGroupOrder.Location = new Point ( 128 , 36 );
            this.edWebGroupOrder.Name = "edWebGroupOrder";
            this.edWebGroupOrder.Properties.Appearance.Options.UseTextOptions = true;
            this.edWebGroupOrder.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.edWebGroupOrder.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.edWebGroupOrder.Properties.EditFormat.FormatType = FormatType.Numeric;
            this.edWebGroupOrder.Size = new Size ( 66 , 20 );
            this.edWebGroupOrder.TabIndex = 1;
            // 
            // pgZensaroGroups
            // 
            this.pgZensaroGroups.Controls.Add ( this.edWebGroupOrder );
            this.pgZensaroGroups.Controls.Add ( this.lblWebGroupOrder );
            this.pgZensaroGroups.Name = "pgZensaroGroups";
            this.pgZensaroGroups.Size = new Size ( 676 , 528 );
            this.pgZensaroGroups.Text = "Web Order And Delivery";
            // 
            // InjectionGroupsForm
            // 
            this.AutoScaleDimensions = new SizeF ( 6F , 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size ( 884 , 561 );
            this.Name = "InjectionGroupsForm";
            this.Text = "InjectionForm";
            ( (ISupportInitialize)( this.pnlControls ) ).EndInit ();
            this.pnlControls.ResumeLayout ( false );
            ( (ISupportInitialize)( this.tabControl ) ).EndInit ();
            this.tabControl.ResumeLayout ( false );
            ( (ISupportInitialize)( this.edWebGroupOrder.Properties ) ).EndInit ();
            this.pgZensaroGroups.ResumeLayout ( false );
            ResumeLayout ( false );
        }

        private DbTextEdit edWebGroupOrder;
        private QUAVORIXLabelControl lblWebGroupOrder;
        private XtraTabControl tabControl;
        private XtraTabPage pgZensaroGroups;
    }
}
