using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public class ForceSendJournalsForm : GenericAdminForm
    {
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;
        private DbDateEdit edDateTo;
        private DbDateEdit edDateFrom;
        private QUAVORIXLabelControl lblToDate;
        private QUAVORIXLabelControl lblFromDate;
        private DevExpress.Utils.ImageCollection imageCollection;
        private DevExpress.XtraTreeList.TreeList tlShopTills;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private System.ComponentModel.IContainer components;


        public ForceSendJournalsForm()
        {
            InitializeComponent();
        }

        private void ForceSendJournalsForm_Load(object sender, System.EventArgs e)
        {
            Globals.TranslateForm(this);
            edDateFrom.DbValue = DateTime.Today;
            edDateTo.DbValue = DateTime.Today;
            this.FillTreeList();
        }


        private void FillTreeList()
        {
            tlShopTills.BeginUnboundLoad();
            tlShopTills.Nodes.Clear();
            SqlParser sql = new SqlParser("SELECT shops.id shopid, CAST(shops.code as VARCHAR(30)) || ' ' || shops.description shop, tills.id tillid, tills.code tillcode, tills.description tilldesc, (SELECT COUNT(*) FROM ad_till_execfunction " +
                                          "  WHERE till_id = tills.id AND function_code = 4) functionqueued " +
                                          "FROM shops, tills " +
                                          "WHERE tills.shop_id = shops.id " +
                                          "!!ShopsFilter " +
                                          "ORDER BY shops.code, tills.code");
            Globals.ModifyFillComboSQL(this, sql);
            DataTable dt = DataHelper.AlphanumSortDataTable(Globals.SelectDataTable(sql.ToString()), "shop");
            int currentShopID = -1;
            DevExpress.XtraTreeList.Nodes.TreeListNode shopNode = null;
            foreach (DataRow dr in dt.Rows)
            {
                if (Convert.ToInt32(dr["shopid"]) != currentShopID)
                {
                    shopNode = tlShopTills.AppendNode(new object[]{dr["shop"].ToString()}, null);
                    currentShopID = Convert.ToInt32(dr["shopid"]);
                }
                string tillCaption = string.Format("{0} {1}",dr["tillcode"].ToString().PadRight(5,' '),dr["tilldesc"]);
                DevExpress.XtraTreeList.Nodes.TreeListNode tillNode = tlShopTills.AppendNode(new object[] {tillCaption}, shopNode);
                tillNode.Tag = Convert.ToInt32(dr["tillid"]);
                bool exists = Convert.ToInt32(dr["functionqueued"]) > 0;
                tillNode.ImageIndex = exists ? 1 : 0;
            }
            tlShopTills.EndUnboundLoad();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnSelectAll_Click(object sender, System.EventArgs e)
        {
            foreach (TreeListNode shopNode in tlShopTills.Nodes)
            {
                shopNode.Checked = true;
            }
        }

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            this.FillTreeList();
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            foreach (TreeListNode shopNode in tlShopTills.Nodes)
            {
                foreach (TreeListNode tillNode in shopNode.Nodes)
                {
                    if (tillNode.Checked)
                    {
                        int tilldId = Convert.ToInt32(tillNode.Tag);
                        DbDataRecord dr = new DbDataRecord("ad_till_execfunction");
                        dr["ID"] = -1;
                        dr["till_id"] = tilldId;
                        dr["function_date"] = edDateFrom.DbValue;
                        dr["function_date2"] = edDateTo.DbValue;
                        dr["function_code"] = 4; // send transaction
                        try
                        {
                            Globals.InsertRecord(ref dr, true);
                        }
                        catch (DbException dbEx)
                        {
                            if (dbEx.ErrorType != DbException.ErrorTypes.DuplicatedKey) throw;
                        }
                        catch (System.ServiceModel.FaultException<DbFaultException> dbEx)
                        {
                            DbException dbException = new DbException(dbEx.Detail);
                            if (dbException.ErrorType != DbException.ErrorTypes.DuplicatedKey) throw dbException;
                        }
                    }
                }
            }
            this.FillTreeList();
        }

        private void tlShopTills_NodeChanged(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
        {
            if (e.ChangeType != DevExpress.XtraTreeList.NodeChangeTypeEnum.CheckedState) return;
            if (e.Node.ParentNode != null) return;
            foreach (TreeListNode node in e.Node.Nodes)
            {
                node.Checked = e.Node.Checked;
            }
        }

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ForceSendJournalsForm));
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblToDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblFromDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.tlShopTills = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlShopTills)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(480, 233);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 43);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(480, 387);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(96, 43);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Cancel";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(480, 60);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(96, 43);
            this.btnRefresh.TabIndex = 3;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(480, 9);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(96, 43);
            this.btnSelectAll.TabIndex = 2;
            this.btnSelectAll.Text = "Select all";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2006, 7, 7, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2006, 7, 7, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(120, 405);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.edDateTo.Size = new System.Drawing.Size(88, 20);
            this.edDateTo.TabIndex = 1;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2006, 7, 7, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2006, 7, 7, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(120, 370);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.edDateFrom.Size = new System.Drawing.Size(88, 20);
            this.edDateFrom.TabIndex = 0;
            // 
            // lblToDate
            // 
            this.lblToDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblToDate.Location = new System.Drawing.Point(8, 405);
            this.lblToDate.Name = "lblToDate";
            this.lblToDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblToDate.Size = new System.Drawing.Size(100, 25);
            this.lblToDate.TabIndex = 15;
            this.lblToDate.Text = "To date";
            this.lblToDate.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblFromDate
            // 
            this.lblFromDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblFromDate.Location = new System.Drawing.Point(8, 370);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFromDate.Size = new System.Drawing.Size(100, 25);
            this.lblFromDate.TabIndex = 14;
            this.lblFromDate.Text = "From date";
            this.lblFromDate.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            this.imageCollection.Images.SetKeyName(0, "Empty.png");
            this.imageCollection.Images.SetKeyName(1, "arrow_circle2.png");
            // 
            // tlShopTills
            // 
            this.tlShopTills.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.tlShopTills.Location = new System.Drawing.Point(8, 9);
            this.tlShopTills.Name = "tlShopTills";
            this.tlShopTills.OptionsBehavior.Editable = false;
            this.tlShopTills.OptionsFind.AlwaysVisible = true;
            this.tlShopTills.OptionsFind.ShowClearButton = false;
            this.tlShopTills.OptionsFind.ShowCloseButton = false;
            this.tlShopTills.OptionsFind.ShowFindButton = false;
            this.tlShopTills.OptionsView.ShowCheckBoxes = true;
            this.tlShopTills.OptionsView.ShowColumns = false;
            this.tlShopTills.OptionsView.ShowHorzLines = false;
            this.tlShopTills.OptionsView.ShowIndicator = false;
            this.tlShopTills.OptionsView.ShowVertLines = false;
            this.tlShopTills.SelectImageList = this.imageCollection;
            this.tlShopTills.Size = new System.Drawing.Size(464, 353);
            this.tlShopTills.TabIndex = 16;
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
            // ForceSendJournalsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(584, 436);
            this.ControlBox = false;
            this.Controls.Add(this.tlShopTills);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.lblToDate);
            this.Controls.Add(this.lblFromDate);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnSelectAll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Force Till Send Journals";
            this.MinimizeBox = false;
            this.Name = "ForceSendJournalsForm";
            this.RibbonButtonGroupName = "";
            this.RibbonPageGroupName = "Tills";
            this.RibbonPageName = "Support";
            this.ShowInTaskbar = false;
            this.Text = "Force Till Send Journals";
            this.Load += new System.EventHandler(this.ForceSendJournalsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlShopTills)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion


    }
}
