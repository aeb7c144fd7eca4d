using System.Collections.Generic;
using System.Data;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    partial class ForceUnlockTillUpdateForm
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
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ForceUnlockTillUpdateForm));
            this.tlShopTills = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tlShopTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // tlShopTills
            // 
            this.tlShopTills.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.tlShopTills.Location = new System.Drawing.Point(12, 12);
            this.tlShopTills.Name = "tlShopTills";
            this.tlShopTills.OptionsBehavior.Editable = false;
            this.tlShopTills.OptionsFind.AlwaysVisible = true;
            this.tlShopTills.OptionsFind.ShowClearButton = false;
            this.tlShopTills.OptionsFind.ShowCloseButton = false;
            this.tlShopTills.OptionsFind.ShowFindButton = false;
            this.tlShopTills.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.tlShopTills.OptionsView.ShowColumns = false;
            this.tlShopTills.OptionsView.ShowHorzLines = false;
            this.tlShopTills.OptionsView.ShowIndicator = false;
            this.tlShopTills.OptionsView.ShowVertLines = false;
            this.tlShopTills.SelectImageList = this.imageCollection;
            this.tlShopTills.Size = new System.Drawing.Size(464, 381);
            this.tlShopTills.TabIndex = 0;
            this.tlShopTills.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.tlShopTills_NodeChanged);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "Till";
            this.treeListColumn1.FieldName = "Till";
            this.treeListColumn1.MinWidth = 49;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            this.imageCollection.Images.SetKeyName(0, "Empty.png");
            this.imageCollection.Images.SetKeyName(1, "arrow_circle2.png");
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(484, 175);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 43);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(484, 350);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(96, 43);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(484, 63);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(96, 43);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(484, 12);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(96, 43);
            this.btnSelectAll.TabIndex = 1;
            this.btnSelectAll.Text = "Select all";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // ForceUnlockTillUpdateForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(588, 405);
            this.ControlBox = false;
            this.Controls.Add(this.tlShopTills);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnSelectAll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MenuText = "Force Till Unlock Update";
            this.Name = "ForceUnlockTillUpdateForm";
            this.RibbonPageGroupName = "Tills";
            this.RibbonPageName = "Support";
            this.Text = "Force Till Unlock Update";
            this.Load += new System.EventHandler(this.ForceUnlockTillUpdateForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tlShopTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList tlShopTills;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.Utils.ImageCollection imageCollection;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;

    }

    public class FutDbItem
    {
        public int ID;
        public string Code;
        public string Description;
        public override string ToString()
        {
            return string.Format("{0} {1}", Code, Description);
        }
        public List<FutDbItem> Childs = new List<FutDbItem>();
    }
    public class FutShop : FutDbItem
    {
        public FutShop(DataRow row)
        {
            ID = SafeConvert.ToInt32(row["shopid"]);
            Code = SafeConvert.ToString(row["shopCode"]);
            Description = SafeConvert.ToString(row["shopDescription"]);
        }
    }
    public class FutTill : FutDbItem
    {
        public QUAVORIXVersion Version;
        public bool CommandWritten;

        public FutTill(DataRow row)
        {
            ID = SafeConvert.ToInt32(row["tillid"]);
            Code = SafeConvert.ToString(row["tillCode"]);
            Description = SafeConvert.ToString(row["tillDescription"]);
            QUAVORIXVersion.TryParse(SafeConvert.ToString(row["tillversion"]), out Version);
            CommandWritten = SafeConvert.ToInt32(row["functioncode"]) > 0;
        }
        public override string ToString()
        {
            string rv = base.ToString();
            if (Version != null)
            {
                rv = string.Format("{0},   ( {1} )", rv, Version.ToString());
            }
                

            return rv;
        }
    }
}
