using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public class MediaDistrItemDistrUserControlView : MediaDistrItemBaseUserControlView, IListableItemView
    {
        #region Protected Fields
        private System.ComponentModel.IContainer components;
        protected QUAVORIXLabelControl lblUrl;
        protected DbTextEdit edUrl;
        protected QUAVORIXLabelControl lblOriginalFileName;
        protected DbTextEdit edOriginalFileName;

        #endregion


        #region ListableUserControl
        public MediaDistrItemDistrUserControlView(IListableItemModel model) : base(model)
        {
            this.InitializeComponent();
            Globals.TranslateForm(this);            
        }

        
        protected override IListableItemPresenter CreatePresenter(IListableItemView view, IListableItemModel model)
        {
            return new MediaDistrItemDistrUserControlPresenter(view, model);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUrl = new QUAVORIXLabelControl();
            this.edUrl = new DbTextEdit();
            this.lblOriginalFileName = new QUAVORIXLabelControl();
            this.edOriginalFileName = new DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMedia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOriginalFileName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            this.btnDelete.Appearance.Options.UseTextOptions = true;
            this.btnDelete.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            // 
            // btnLoad
            // 
            this.btnLoad.Appearance.Options.UseTextOptions = true;
            this.btnLoad.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            // 
            // lblUrl
            // 
            this.lblUrl.Appearance.Options.UseTextOptions = true;
            this.lblUrl.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblUrl.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblUrl.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUrl.Location = new System.Drawing.Point(8, 6);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblUrl.Size = new System.Drawing.Size(80, 26);
            this.lblUrl.TabIndex = 13;
            this.lblUrl.Text = "Url";
            this.lblUrl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edUrl
            // 
            this.edUrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.edUrl.DbController = null;
            this.edUrl.DbFieldName = "URL";
            this.edUrl.Location = new System.Drawing.Point(94, 11);
            this.edUrl.Name = "edUrl";
            this.edUrl.SearchMode = DbSearchMode.Like;
            this.edUrl.Size = new System.Drawing.Size(325, 20);
            this.edUrl.TabIndex = 14;
            // 
            // lblOriginalFileName
            // 
            this.lblOriginalFileName.Appearance.Options.UseTextOptions = true;
            this.lblOriginalFileName.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblOriginalFileName.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblOriginalFileName.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblOriginalFileName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOriginalFileName.Location = new System.Drawing.Point(8, 31);
            this.lblOriginalFileName.Name = "lblOriginalFileName";
            this.lblOriginalFileName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOriginalFileName.Size = new System.Drawing.Size(80, 26);
            this.lblOriginalFileName.TabIndex = 15;
            this.lblOriginalFileName.Text = "File name";
            this.lblOriginalFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOriginalFileName
            // 
            this.edOriginalFileName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.edOriginalFileName.DbController = null;
            this.edOriginalFileName.DbFieldName = "ORIGINAL_FILENAME";
            this.edOriginalFileName.Location = new System.Drawing.Point(94, 35);
            this.edOriginalFileName.Name = "edOriginalFileName";
            this.edOriginalFileName.SearchMode = DbSearchMode.Like;
            this.edOriginalFileName.Size = new System.Drawing.Size(325, 20);
            this.edOriginalFileName.TabIndex = 16;
            // 
            // MediaDistrItemDistrUserControlView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.edOriginalFileName);
            this.Controls.Add(this.lblOriginalFileName);
            this.Controls.Add(this.edUrl);
            this.Controls.Add(this.lblUrl);
            this.Name = "MediaDistrItemDistrUserControlView";
            this.Controls.SetChildIndex(this.btnLoad, 0);
            this.Controls.SetChildIndex(this.btnDelete, 0);
            this.Controls.SetChildIndex(this.pnlMedia, 0);
            this.Controls.SetChildIndex(this.lblUrl, 0);
            this.Controls.SetChildIndex(this.edUrl, 0);
            this.Controls.SetChildIndex(this.lblOriginalFileName, 0);
            this.Controls.SetChildIndex(this.edOriginalFileName, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMedia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOriginalFileName.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #region "Explicit interface implementation"
        event EventHandler IListableItemView.Click { add { base.Click += value; } remove { base.Click -= value; } }

        System.Drawing.Point IListableItemView.Location { get => base.Location; set => base.Location = value; }

        System.Drawing.Size IListableItemView.Size { get => base.Size; set => base.Size = value; }

        System.Windows.Forms.BorderStyle IListableItemView.BorderStyle { get => base.BorderStyle; set => base.BorderStyle = value; }
        #endregion
    }
}
