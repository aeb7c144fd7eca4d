/*
 * Shows shops and their tills as a checkable tree, and queues a post-data request for each checked
 * till by writing a row to ad_till_execfunction. On load the form is translated, both dates are
 * set to today and the tree is filled. Save turns the checked data boxes into one request value,
 * replaces every existing row for each checked till with a single new row, then rebuilds the tree.
 * Tills that already have a queued PostData row show image 1 of imageCollection. Checking a shop
 * node copies its state to all of its tills.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;

using DevExpress.XtraTreeList.Nodes;
using QUAVORIX.SharedLogic;
using DevExpress.Utils;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// -----------------------------------------------------------------------------
    /// Class	 : RequestSupportDataForm
    /// <summary>
    /// Request trasaction/traces/execution/journals/db transactions data from tills
    /// </summary>
    public class RequestSupportDataForm : GenericAdminForm
    {
        #region [Designer generated code]

        private SimpleButton btnSave;
        private SimpleButton btnClose;
        private SimpleButton btnRefresh;
        private SimpleButton btnSelectAll;
        private QUAVORIXLabelControl lblFromDate;
        private QUAVORIXLabelControl lblToDate;
        private DbDateEdit edDateFrom;
        private DbDateEdit edDateTo;
        private DevExpress.XtraEditors.GroupControl grpDataToSend;
        private CheckEdit chkTransactions;
        private CheckEdit chkDataToSend;
        private CheckEdit chkLocalDB;
        private CheckEdit chkSuspensions;
        private CheckEdit chkExecutables;
        private CheckEdit chkTraces;
        private CheckEdit chkDbTransactions;
        private CheckEdit chkJournals;
        private DevExpress.XtraTreeList.TreeList tlShopTills;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.Utils.ImageCollection imageCollection;

        #endregion
        /// <summary>
        /// Owns imageCollection, so it is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public RequestSupportDataForm()
        {
            this.InitializeComponent();
        }

        private void RequestSupportDataForm_Load(object sender, System.EventArgs e)
        {
            //Translate form
            Globals.TranslateForm(this, false);

            // These overwrite the fixed dates set in InitializeComponent, so the range always
            // starts as today to today.
            edDateFrom.DbValue = DateTime.Today;
            edDateTo.DbValue = DateTime.Today;
            FillTreeList();
        }

        private void FillTreeList()
        {
            tlShopTills.BeginUnboundLoad();
            tlShopTills.Nodes.Clear();

            // Returns one row per till joined to its shop, plus functionqueued, the count of
            // PostData rows already queued for that till; the text goes through SqlParser before
            // it runs.
            DataTable dtGroup = Globals.SelectDataTable(new SqlParser("SELECT shops.id shopid, CAST(shops.code as VARCHAR(30)) || ' ' || shops.description shop, tills.id tillid, tills.code tillcode, tills.description tilldesc, " +
                                                            "(SELECT COUNT(*) FROM ad_till_execfunction " +
                                                            "  WHERE till_id = tills.id AND function_code = " + ((int)ExecFunctionCodeEnum.PostData).ToString() + ") functionqueued " +
                                                            "FROM shops, tills WHERE tills.shop_id = shops.id !!ShopsFilter").ToString());

            //----Sort datatable
            SortHelper sortHelper = new SortHelper();
            // Sorting by shop, then till code, keeps each shop's tills together, which the
            // grouping loop below needs: it opens a new shop node only when shopid changes.
            string[] dtGroupsorting = { "shop", "tillcode" };
            DataTable dt = sortHelper.SortDataTable(dtGroup, dtGroupsorting);

            // Starts at -1 so the first row always creates a shop node.
            int shopCode = -1;
            TreeListNode nodeShop = null;

            foreach (DataRow dr in dt.Rows)
            {
                if (Convert.ToInt32(dr["shopid"]) != shopCode)
                {
                    nodeShop = tlShopTills.AppendNode(new object[] { dr["shop"].ToString() }, null);
                    shopCode = Convert.ToInt32(dr["shopid"]);
                }

                // Pads the code to five characters to line up descriptions, e.g. code "12" gives
                // "12   " followed by the description; longer codes are not cut.
                string sNode = string.Format("{0} {1}", dr["tillcode"].ToString().PadRight(5), dr["tilldesc"]);
                TreeListNode nodeTill = tlShopTills.AppendNode(new object[] { sNode }, nodeShop);
                // btnSave_Click reads the till id back from here; shop nodes carry no Tag.
                nodeTill.Tag = Convert.ToInt32(dr["tillid"]);

                bool alreadyblocked = Convert.ToInt32(dr["functionqueued"]) > 0;

                // Image 1 marks a till with at least one queued PostData row; image 0 is used
                // otherwise.
                nodeTill.ImageIndex = (alreadyblocked) ? 1 : 0;
            }

            tlShopTills.EndUnboundLoad();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Only top-level shop nodes are set here; the till nodes, which btnSave_Click reads,
            // are checked through tlShopTills_NodeChanged.
            foreach (TreeListNode node in tlShopTills.Nodes)
                node.Checked = true;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            FillTreeList();
        }

        /// <summary>
        /// Save and write commands in ad_till_execfunction
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Collects one flag per checked box; the Traces box maps to RequestReports.
            DataCollectorHelperRequest dataCollectionHelper = new DataCollectorHelperRequest(false);

            if (chkDbTransactions.Checked)
                dataCollectionHelper.Set(DataCollectorHelperRequestEnum.RequestDbTransactions);

            if (chkTransactions.Checked)
                dataCollectionHelper.Set(DataCollectorHelperRequestEnum.RequestTransactions);

            if (chkJournals.Checked)
                dataCollectionHelper.Set(DataCollectorHelperRequestEnum.RequestJournals);

            if (chkTraces.Checked)
                dataCollectionHelper.Set(DataCollectorHelperRequestEnum.RequestReports);

            if (chkExecutables.Checked)
                dataCollectionHelper.Set(DataCollectorHelperRequestEnum.RequestExecutables);

            if (chkLocalDB.Checked)
                dataCollectionHelper.Set(DataCollectorHelperRequestEnum.RequestLocalDb);

            if (chkDataToSend.Checked)
                dataCollectionHelper.Set(DataCollectorHelperRequestEnum.RequestDataToSend);

            if (chkSuspensions.Checked)
                dataCollectionHelper.Set(DataCollectorHelperRequestEnum.RequestSuspensions);

            // With no flag set, nothing is written to the database.
            if (dataCollectionHelper.IsEmpty)
            {
                QUAVORIXMessageBox.Show(Trl.T("No flag selected, operation aborted"),
                                Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            // Walks exactly two levels, shops and then their tills; only the checked state of till
            // nodes decides which rows are written.
            foreach (TreeListNode nodeShop in tlShopTills.Nodes)
            {
                foreach (TreeListNode nodeTill in nodeShop.Nodes)
                {
                    if (nodeTill.Checked)
                    {
                        int tillId = Convert.ToInt32(nodeTill.Tag);
                        // Removes every row for this till, whatever its function code, so after
                        // saving the till holds only the row inserted below.
                        Globals.Server.ExecuteSql(Globals.DbAlias, "DELETE FROM ad_till_execfunction WHERE till_id = " + tillId);

                        DbData.DbDataRecord record = new DbData.DbDataRecord("ad_till_execfunction");
                        record["ID"] = -1;
                        record["till_id"] = tillId;
                        record["function_code"] = (int)ExecFunctionCodeEnum.PostData;
                        // Every checked till gets the same date range and the same request value.
                        record["function_date"] = this.edDateFrom.DbValue;
                        record["function_date2"] = this.edDateTo.DbValue;
                        record["parameters"] = dataCollectionHelper.Request;
                        Globals.InsertRecord(ref record, true);
                    }
                }
            }

            // Rebuilding the tree updates the queued icons and also clears all check marks.
            FillTreeList();
        }

        private void tlShopTills_NodeChanged(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
        {
            // Only check-state changes matter here; other node changes are ignored.
            if (e.ChangeType != DevExpress.XtraTreeList.NodeChangeTypeEnum.CheckedState)
                return;

            // A till's own check change stops here, so it never alters its shop or sibling nodes.
            if (e.Node.ParentNode != null)
                return;

            // Copies the shop's new state to each of its tills, e.g. unchecking a shop unchecks
            // all of its tills.
            foreach (TreeListNode nodeTill in e.Node.Nodes)
                nodeTill.Checked = e.Node.Checked;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit dispose.
            if (disposing && (components != null))
                components.Dispose();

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RequestSupportDataForm));
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.lblFromDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblToDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.grpDataToSend = new DevExpress.XtraEditors.GroupControl();
            this.chkDataToSend = new DevExpress.XtraEditors.CheckEdit();
            this.chkLocalDB = new DevExpress.XtraEditors.CheckEdit();
            this.chkSuspensions = new DevExpress.XtraEditors.CheckEdit();
            this.chkExecutables = new DevExpress.XtraEditors.CheckEdit();
            this.chkTraces = new DevExpress.XtraEditors.CheckEdit();
            this.chkDbTransactions = new DevExpress.XtraEditors.CheckEdit();
            this.chkJournals = new DevExpress.XtraEditors.CheckEdit();
            this.chkTransactions = new DevExpress.XtraEditors.CheckEdit();
            this.tlShopTills = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDataToSend)).BeginInit();
            this.grpDataToSend.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDataToSend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocalDB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSuspensions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExecutables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTraces.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDbTransactions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkJournals.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTransactions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlShopTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(472, 377);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 44);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(472, 466);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(96, 43);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Cancel";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(472, 60);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(96, 43);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(472, 9);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(96, 43);
            this.btnSelectAll.TabIndex = 1;
            this.btnSelectAll.Text = "Select all";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // lblFromDate
            // 
            this.lblFromDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblFromDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblFromDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblFromDate.AutoSizeMode= LabelAutoSizeMode.None;
            this.lblFromDate.Location = new System.Drawing.Point(8, 347);
            this.lblFromDate.Name = "lblFromDate";
			this.lblFromDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblFromDate.Size = new System.Drawing.Size(106, 26);
            this.lblFromDate.TabIndex = 3;
			this.lblFromDate.Text = "From date";
			this.lblFromDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblToDate
            // 
            this.lblToDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblToDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblToDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblToDate.AutoSizeMode = LabelAutoSizeMode.None;
			this.lblToDate.Location = new System.Drawing.Point(8, 373);
            this.lblToDate.Name = "lblToDate";
			this.lblToDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblToDate.Size = new System.Drawing.Size(106, this.lblFromDate.Size.Height);//26
            this.lblToDate.TabIndex = 5;
			this.lblToDate.Text = "To date";
			this.lblToDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2006, 7, 7, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2006, 7, 7, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(120, 350);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(88, 20);
            this.edDateFrom.TabIndex = 4;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2006, 7, 7, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2006, 7, 7, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(120, 376);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(88, 20);
            this.edDateTo.TabIndex = 6;
            // 
            // grpDataToSend
            // 
            this.grpDataToSend.Controls.Add(this.chkDataToSend);
            this.grpDataToSend.Controls.Add(this.chkLocalDB);
            this.grpDataToSend.Controls.Add(this.chkSuspensions);
            this.grpDataToSend.Controls.Add(this.chkExecutables);
            this.grpDataToSend.Controls.Add(this.chkTraces);
            this.grpDataToSend.Controls.Add(this.chkDbTransactions);
            this.grpDataToSend.Controls.Add(this.chkJournals);
            this.grpDataToSend.Controls.Add(this.chkTransactions);
            this.grpDataToSend.Location = new System.Drawing.Point(8, 402);
            this.grpDataToSend.Name = "grpDataToSend";
            this.grpDataToSend.Size = new System.Drawing.Size(458, 107);
            this.grpDataToSend.TabIndex = 7;
            this.grpDataToSend.Text = "Data to be sent";
            // 
            // chkDataToSend
            // 
            this.chkDataToSend.Location = new System.Drawing.Point(323, 52);
            this.chkDataToSend.Name = "chkDataToSend";
            this.chkDataToSend.Properties.Caption = "DataToSend";
            this.chkDataToSend.Size = new System.Drawing.Size(125, 19);
            this.chkDataToSend.TabIndex = 5;
            // 
            // chkLocalDB
            // 
            this.chkLocalDB.Location = new System.Drawing.Point(323, 26);
            this.chkLocalDB.Name = "chkLocalDB";
            this.chkLocalDB.Properties.Caption = "LocalDB";
            this.chkLocalDB.Size = new System.Drawing.Size(125, 19);
            this.chkLocalDB.TabIndex = 2;
            // 
            // chkSuspensions
            // 
            this.chkSuspensions.Location = new System.Drawing.Point(177, 78);
            this.chkSuspensions.Name = "chkSuspensions";
            this.chkSuspensions.Properties.Caption = "Suspensions";
            this.chkSuspensions.Size = new System.Drawing.Size(142, 19);
            this.chkSuspensions.TabIndex = 7;
            // 
            // chkExecutables
            // 
            this.chkExecutables.Location = new System.Drawing.Point(177, 52);
            this.chkExecutables.Name = "chkExecutables";
            this.chkExecutables.Properties.Caption = "Executables";
            this.chkExecutables.Size = new System.Drawing.Size(142, 19);
            this.chkExecutables.TabIndex = 4;
            // 
            // chkTraces
            // 
            this.chkTraces.Location = new System.Drawing.Point(177, 26);
            this.chkTraces.Name = "chkTraces";
            this.chkTraces.Properties.Caption = "Traces";
            this.chkTraces.Size = new System.Drawing.Size(142, 19);
            this.chkTraces.TabIndex = 1;
            // 
            // chkDbTransactions
            // 
            this.chkDbTransactions.Location = new System.Drawing.Point(6, 26);
            this.chkDbTransactions.Name = "chkDbTransactions";
            this.chkDbTransactions.Properties.Caption = "DbTransactions";
            this.chkDbTransactions.Size = new System.Drawing.Size(167, 19);
            this.chkDbTransactions.TabIndex = 0;
            // 
            // chkJournals
            // 
            this.chkJournals.Location = new System.Drawing.Point(6, 78);
            this.chkJournals.Name = "chkJournals";
            this.chkJournals.Properties.Caption = "Journals";
            this.chkJournals.Size = new System.Drawing.Size(167, 19);
            this.chkJournals.TabIndex = 6;
            // 
            // chkTransactions
            // 
            this.chkTransactions.Location = new System.Drawing.Point(6, 52);
            this.chkTransactions.Name = "chkTransactions";
            this.chkTransactions.Properties.Caption = "Transactions";
            this.chkTransactions.Size = new System.Drawing.Size(167, 19);
            this.chkTransactions.TabIndex = 3;
            this.chkTransactions.ToolTip = "Transactions , OfflineTransactions and FailedToSend transactions";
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
            this.tlShopTills.Size = new System.Drawing.Size(458, 335);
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
            // RequestSupportDataForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(575, 521);
            this.ControlBox = false;
            this.Controls.Add(this.tlShopTills);
            this.Controls.Add(this.grpDataToSend);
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
            this.MenuText = "Request Support Data";
            this.MinimizeBox = false;
            this.Name = "RequestSupportDataForm";
            this.RibbonPageGroupName = "Admin";
            this.RibbonPageName = "Support";
            this.ShowInTaskbar = false;
            this.Text = "Request Support Data from Tills";
            this.Load += new System.EventHandler(this.RequestSupportDataForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDataToSend)).EndInit();
            this.grpDataToSend.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkDataToSend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocalDB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSuspensions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExecutables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTraces.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDbTransactions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkJournals.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTransactions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlShopTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
