namespace QUAVORIX.Admin.Components
{
    partial class DbBoundCheckedListBox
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
            this.groupBox = new DevExpress.XtraEditors.GroupControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearSelection = new DevExpress.XtraEditors.SimpleButton();
            this._clb = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.dbFieldRepository = new QUAVORIX.Admin.Components.DbFieldRepository();
            this.groupBox.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._clb)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.splitContainer1);
            this.groupBox.Controls.Add(this._clb);
            this.groupBox.Location = new System.Drawing.Point(0, 3);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(356, 230);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Grp Descr";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 196);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnSelectAll);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnClearSelection);
            this.splitContainer1.Size = new System.Drawing.Size(350, 30);
            this.splitContainer1.SplitterDistance = 175;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 2;
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectAll.Location = new System.Drawing.Point(1, 4);
            this.btnSelectAll.Name = "btnSelectAllVsts";
            this.btnSelectAll.Size = new System.Drawing.Size(173, 23);
            this.btnSelectAll.TabIndex = 2;
            this.btnSelectAll.Text = "Select all";
            this.btnSelectAll.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnClearSelection
            // 
            this.btnClearSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearSelection.Location = new System.Drawing.Point(1, 4);
            this.btnClearSelection.Name = "btnClearSelectionVsts";
            this.btnClearSelection.Size = new System.Drawing.Size(173, 23);
            this.btnClearSelection.TabIndex = 3;
            this.btnClearSelection.Text = "Clear selection";
            this.btnClearSelection.Click += new System.EventHandler(this.btn_Click);
            // 
            // _clb
            // 
            this._clb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._clb.CheckOnClick = true;
            this._clb.ListFillSql = new string[0];
            this._clb.Location = new System.Drawing.Point(6, 19);
            this._clb.Name = "_clb";
            this._clb.SelectedIndex = -1;
            this._clb.Size = new System.Drawing.Size(348, 176);
            this._clb.TabIndex = 1;
            this._clb.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.SyncDbValue);
            // 
            // dbFieldRepository
            // 
            this.dbFieldRepository.BackColor = System.Drawing.Color.Red;
            this.dbFieldRepository.DbController = null;
            this.dbFieldRepository.DbFieldName = null;
            this.dbFieldRepository.Location = new System.Drawing.Point(6, 162);
            this.dbFieldRepository.Name = "dbFieldRepository";
            this.dbFieldRepository.Size = new System.Drawing.Size(368, 59);
            this.dbFieldRepository.TabIndex = 1;
            this.dbFieldRepository.OnFieldChanged += new QUAVORIX.Admin.Components.FieldChanged(this.SyncChkItems);
            this.dbFieldRepository.Visible = false;
            // 
            // DbBoundCheckedListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.dbFieldRepository);
            this.Name = "SearchableChecklist";
            this.Size = new System.Drawing.Size(356, 233);
            this.groupBox.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._clb)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DbCheckedListBox _clb;
        private DevExpress.XtraEditors.GroupControl groupBox;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;
        private DevExpress.XtraEditors.SimpleButton btnClearSelection;
        private DbFieldRepository dbFieldRepository;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
