using DevExpress.XtraEditors;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace Plugin.Renranix.Admin
{
    partial class RenranixCustomGroupsForm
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
            this.dbChkIsForRenranix = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwnerGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumAge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupCategory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbChkIsForRenranix.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblOwnerGroup
            // 
            this.lblOwnerGroup.Appearance.Options.UseTextOptions = true;
            this.lblOwnerGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblOwnerGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOwnerGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblMinimumAge
            // 
            this.lblMinimumAge.Appearance.Options.UseTextOptions = true;
            this.lblMinimumAge.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMinimumAge.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinimumAge.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // tabControl
            // 
            this.tabControl.Size = new System.Drawing.Size(580, 474);
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.dbChkIsForRenranix);
            this.tabMainParameters.Size = new System.Drawing.Size(574, 446);
            this.tabMainParameters.Controls.SetChildIndex(this.edNotes2, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.edNotes3, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.edNotes1, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.lblNotes, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.lblDescription, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.lblOwnerGroup, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.lblCode, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.cbOwnerGroup, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.edMinimumAge, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.edCode, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.lblMinimumAge, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.edDescription, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.lblGroupCategory, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.cbGroupCategory, 0);
            this.tabMainParameters.Controls.SetChildIndex(this.dbChkIsForRenranix, 0);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblGroupCategory
            // 
            this.lblGroupCategory.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblGroupCategory.Appearance.Options.UseBackColor = true;
            this.lblGroupCategory.Appearance.Options.UseTextOptions = true;
            this.lblGroupCategory.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblGroupCategory.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGroupCategory.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblNotes
            // 
            this.lblNotes.Appearance.Options.UseTextOptions = true;
            this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // pnlControls
            // 
            this.pnlControls.Size = new System.Drawing.Size(580, 471);
            // 
            // dbChkIsForRenranix
            // 
            this.dbChkIsForRenranix.DbController = this.dbController;
            this.dbChkIsForRenranix.DbFieldName = "IS_FOR_RENRANIX";
            this.dbChkIsForRenranix.Location = new System.Drawing.Point(183, 258);
            this.dbChkIsForRenranix.Name = "dbChkIsForRenranix";
            this.dbChkIsForRenranix.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbChkIsForRenranix.Properties.Appearance.Options.UseFont = true;
            this.dbChkIsForRenranix.Properties.Caption = "To send to Renranix";
            this.dbChkIsForRenranix.Size = new System.Drawing.Size(142, 19);
            this.dbChkIsForRenranix.TabIndex = 17;
            // 
            // RenranixCustomGroupsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 471);
            this.Name = "RenranixCustomGroupsForm";
            this.RelativeItemPosition = QUAVORIX.Admin.Components.RelativeItemPositionStyle.Before;
            this.RelativeItemTypeName = "GroupsForm";
            this.Text = "Groups";
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwnerGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinimumAge.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbChkIsForRenranix.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DbCheckEdit dbChkIsForRenranix;
    }
}
