namespace QUAVORIX.Admin
{
    using System;
    using System.Collections.Generic;
    using QUAVORIX.Admin;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraTab;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using System.Data;
    using System.Windows.Forms;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.DbHelper;
    using QUAVORIX.SharedData.DbData;
    using QUAVORIX.Utilities;
    using QUAVORIX.Core.CommonLogic;
    using QUAVORIX.Translation;

    /// <summary>
    /// <!--US:doc xml--> Class to handle function SystemParametersForm.
    /// </summary>
    public partial class SystemParametersForm : FormBase
    {
		#region DeltaDB

		private void AddDeltaDbTabPage()
		{ 
		    this.xtpDeltaDb = new DevExpress.XtraTab.XtraTabPage();
		    this.grpDeltaDbTills = new DevExpress.XtraEditors.GroupControl();
		    this.dbclbTills = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
		    this.dbclbShops = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
		    this.grpDeltaDb = new DevExpress.XtraEditors.GroupControl();
		    this.tedEndTime = new QUAVORIX.Admin.Components.DbTimeEdit();
		    this.lblEndTime = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
		    this.tedStartTime = new QUAVORIX.Admin.Components.DbTimeEdit();
		    this.lblStartTime = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
		    this.edDeltaRetention = new QUAVORIX.Admin.Components.DbTextEdit();
		    this.lblDeltaRetention = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
		    this.xtpDeltaDb.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.grpDeltaDbTills)).BeginInit();
		    this.grpDeltaDbTills.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.grpDeltaDb)).BeginInit();
		    this.grpDeltaDb.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.tedEndTime.Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.tedStartTime.Properties)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.edDeltaRetention.Properties)).BeginInit();
		      // 
		      // tabControl
		      // 
		    this.tabControl.TabPages.Add(this.xtpDeltaDb);  
            // 
            // xtpDeltaDb
            // 
            this.xtpDeltaDb.Controls.Add(this.grpDeltaDbTills);
		    this.xtpDeltaDb.Controls.Add(this.grpDeltaDb);
		    this.xtpDeltaDb.Name = "xtpDeltaDb";
		    this.xtpDeltaDb.Size = new System.Drawing.Size(778, 492);
		    this.xtpDeltaDb.Text = Trl.T("Delta database");
            //
            // grpDeltaDbTills
            //
            this.grpDeltaDbTills.Controls.Add(this.dbclbTills);
            this.grpDeltaDbTills.Controls.Add(this.dbclbShops);
            this.grpDeltaDbTills.Location = new System.Drawing.Point(5, 61);
            this.grpDeltaDbTills.Name = "grpDeltaDbTills";
            this.grpDeltaDbTills.Size = new System.Drawing.Size(this.xtpDeltaDb.Width - 8, this.xtpDeltaDb.Height - 66);
            this.grpDeltaDbTills.TabIndex = 5;
            this.grpDeltaDbTills.Text = Trl.T("Tills allowed to query central db for database delta data");

			int lboxWidth = (this.grpDeltaDbTills.Width - 18)/2;
			int lboxHeight = this.grpDeltaDbTills.Height - 40;
            //
            // dbclbTills
            //
            this.dbclbTills.Caption = Trl.T("2) Enable tills");
            this.dbclbTills.DbController = null;
            this.dbclbTills.DbFieldName = null;
            this.dbclbTills.Label = null;
            this.dbclbTills.ListFillSql = new string[] {
            "SELECT t.id, CAST(t.code AS VARCHAR(10)) || ' ' || t.description ", 
            "FROM tills t ", 
            "INNER JOIN shops ON (t.shop_id = shops.id) ", 
            "WHERE 1=1 ", 
            "!!ShopsFilter ", 
            "!!FilterCheckedShops ", 
            "ORDER by t.code"};
            this.dbclbTills.Location = new System.Drawing.Point(12 + lboxWidth, 25);
            this.dbclbTills.Name = "dbclbTills";
            this.dbclbTills.Nullable = false;
            this.dbclbTills.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbclbTills.ShowSearchEdit = true;
            this.dbclbTills.Size = new System.Drawing.Size(lboxWidth, lboxHeight);
            this.dbclbTills.TabIndex = 17;
            //
            // dbclbShops
            //
            this.dbclbShops.Caption = Trl.T("1) Filter tills by shop");
            this.dbclbShops.DbController = null;
            this.dbclbShops.DbFieldName = null;
            this.dbclbShops.Label = null;
            this.dbclbShops.ListFillSql = new string[] {
            "SELECT id, CAST(code AS VARCHAR(10)) || ' ' || description ", 
            "FROM shops ", 
            "WHERE 1=1 !!ShopsFilter", "ORDER BY code"};
            this.dbclbShops.Location = new System.Drawing.Point(6, 25);
            this.dbclbShops.Name = "dbclbShops";
            this.dbclbShops.Nullable = false;
            this.dbclbShops.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbclbShops.ShowSearchEdit = true;
            this.dbclbShops.Size = new System.Drawing.Size(lboxWidth, lboxHeight);
            this.dbclbShops.TabIndex = 16;
            // 
            // grpDeltaDb
            // 
            this.grpDeltaDb.Controls.Add(this.lblStartTime);
            this.grpDeltaDb.Controls.Add(this.tedStartTime);
            this.grpDeltaDb.Controls.Add(this.lblEndTime);
            this.grpDeltaDb.Controls.Add(this.tedEndTime);
            this.grpDeltaDb.Controls.Add(this.lblDeltaRetention);
            this.grpDeltaDb.Controls.Add(this.edDeltaRetention);
            this.grpDeltaDb.Location = new System.Drawing.Point(4, 3);
            this.grpDeltaDb.Name = "grpDeltaDb";
            this.grpDeltaDb.Size = new System.Drawing.Size(this.xtpDeltaDb.Width - 8, 51);
            this.grpDeltaDb.TabIndex = 4;
            this.grpDeltaDb.Text = Trl.T("Activity period");
            //
            // tedStartTime
            //
            this.tedStartTime.DbController = null;
            this.tedStartTime.DbFieldName = "START_MINUTES";
            this.tedStartTime.DbValue = 0;
            this.tedStartTime.EditValue = new System.DateTime(2004, 5, 29, 0, 0, 0, 0);
            this.tedStartTime.Location = new System.Drawing.Point(97, 24);
            this.tedStartTime.Name = "tedStartTime";
            this.tedStartTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.tedStartTime.Properties.Mask.EditMask = "t";
            this.tedStartTime.Size = new System.Drawing.Size(68, 20);
            this.tedStartTime.TabIndex = 0;
            // 
            // lblStartTime
            // 
            this.lblStartTime.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblStartTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStartTime.Location = new System.Drawing.Point(3, 21);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(94, 26);
            this.lblStartTime.TabIndex = 14;
            this.lblStartTime.Text = Trl.T("Start time");
            this.lblStartTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tedEndTime
            //
            this.tedEndTime.DbController = null;
            this.tedEndTime.DbFieldName = "STOP_MINUTES";
            this.tedEndTime.DbValue = 0;
            this.tedEndTime.EditValue = new System.DateTime(2004, 5, 29, 0, 0, 0, 0);
            this.tedEndTime.Location = new System.Drawing.Point(445, 24);
            this.tedEndTime.Name = "tedEndTime";
            this.tedEndTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.tedEndTime.Properties.Mask.EditMask = "t";
            this.tedEndTime.Size = new System.Drawing.Size(68, 20);
            this.tedEndTime.TabIndex = 1;
            // 
            // lblEndTime
            // 
            this.lblEndTime.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblEndTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblEndTime.Location = new System.Drawing.Point(340, 21);
            this.lblEndTime.Name = "lblEndTime";
            this.lblEndTime.Size = new System.Drawing.Size(94, 26);
            this.lblEndTime.TabIndex = 14;
            this.lblEndTime.Text = Trl.T("Stop time");
            this.lblEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
		    // edDeltaRetention 
		    // 
		    this.edDeltaRetention.DbController = null;
		    this.edDeltaRetention.DbFieldName = "DDB_RETENTION_DAYS";
		    this.edDeltaRetention.DbValue = 0;
		    this.edDeltaRetention.EditValue = new System.DateTime(2004, 5, 29, 0, 0, 0, 0);
		    this.edDeltaRetention.Location = new System.Drawing.Point(680, 24);
		    this.edDeltaRetention.Name = "edDeltaRetention";
		    this.edDeltaRetention.Size = new System.Drawing.Size(68, 20);
		    this.edDeltaRetention.TabIndex = 6;
		    //
		    // lblDeltaRetention
		    //
		    this.lblDeltaRetention.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
		    this.lblDeltaRetention.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
		    this.lblDeltaRetention.Location = new System.Drawing.Point(580, 21);
		    this.lblDeltaRetention.Name = "lblDeltaRetention";
		    this.lblDeltaRetention.Size = new System.Drawing.Size(94, 26);
		    this.lblDeltaRetention.TabIndex = 5;
		    this.lblDeltaRetention.Text = Trl.T("Delta DB Retention Days ");
		    this.lblDeltaRetention.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.xtpDeltaDb.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.grpDeltaDbTills)).EndInit();
		    this.grpDeltaDbTills.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.grpDeltaDb)).EndInit();
		    this.grpDeltaDb.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.edDeltaRetention.Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.tedEndTime.Properties)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.tedStartTime.Properties)).EndInit();
		    this.InitTillsControls();
		}
		
		protected void InitTillsControls()
		{
			this.deltaDbTimeEdits = new DbTimeEdit[] { this.tedStartTime, this.tedEndTime };
			
			SqlParser.AddMacro("FilterCheckedShops", "");
			this.dbclbShops.FillListBox();
			this.dbclbTills.FillListBox();

			// Disable buttons selection all and clear selection
			string[] btnNamesToDisable = { "btnSelectAll", "btnClearSelection" };

			foreach (string btnName in btnNamesToDisable)
			{
				var fields = typeof(DbBoundCheckedListBox).GetField(btnName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
				var simpleButton = fields != null ? fields.GetValue(this.dbclbShops) as SimpleButton : null;

				if (simpleButton != null)
				{
					simpleButton.Enabled = false;
				}
			}

			this.dbclbShops.CLB.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(CLB_ShopItemCheck);
		}
		
		 protected void DbGetDeltaDbData()
		{
			var r = Globals.SelectRecord("SELECT * FROM ad_delta_parameters");
		    if (r == null) return;

			foreach (DbTimeEdit c in this.deltaDbTimeEdits)
			{
				c.DbValue = r[c.DbFieldName].ToInt32();
			}

			this.edDeltaRetention.DbValue = r[this.edDeltaRetention.DbFieldName].ToInt32();
			this.DbGetTillsChecks();
		}
		
		 protected void DbSetDeltaDbData()
		{
			if (this.deltaDbTimeEdits != null)
			{
				var query = new StringBuilder();

				query.Append("UPDATE ad_delta_parameters SET ");
				foreach (DbTimeEdit c in this.deltaDbTimeEdits)
				{
					query.AppendFormat("{0} = {1}, ", c.DbFieldName, c.DbValue);
				}

				query.AppendFormat("{0} = {1}, ", this.edDeltaRetention.DbFieldName, this.edDeltaRetention.DbValue.ToInt32());
				Globals.Server.ExecuteSql(Globals.DbAlias, query.ToString().Substring(0, query.Length - 2));
				
				this.DbSetTillsChecks();
			}
		}
		
		private void CLB_ShopItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{			
			// retrieve checked shops
			var shopsIdsList = this.dbclbShops.CLB.GetSelectedItemsIDs();
			SqlParser.AddMacro("FilterCheckedShops", shopsIdsList != null && shopsIdsList.Count > 0 ? SqlHelper.GetFilterList(shopsIdsList, "shop_id") : "");
			
			// keep current (possibly unsaved) till check states
			var pendingChecks = new Dictionary<int, CheckState>();
			foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem clbi in this.dbclbTills.CLB.Items)
			{
				pendingChecks[((DbCheckedListBox.ListboxItem)clbi.Value).ID] = clbi.CheckState;
			}

			// refill tills list
			this.dbclbTills.FillListBox();
			// update checked tills
			this.DbGetTillsChecks();

			// restore check states of tills that were already listed
			foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem clbi in this.dbclbTills.CLB.Items)
			{
				CheckState state;
				if (pendingChecks.TryGetValue(((DbCheckedListBox.ListboxItem)clbi.Value).ID, out state))
				{
					clbi.CheckState = state;
				}
			}
		}
		
		protected void DbGetTillsChecks()
		{
			var tillsData = Globals.SelectDataTable("SELECT id, ddb_query_enabled FROM tills");
			Dictionary<int, bool> tillsIdsEnabledList = new Dictionary<int, bool>();

            if(tillsData != null)
            {
                foreach (System.Data.DataRow r in tillsData.Rows)
                {
                    tillsIdsEnabledList[r["id"].ToInt32()] = r["ddb_query_enabled"].ToBoolean(); // true/false
                }

                foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem clbi in this.dbclbTills.CLB.Items)
                {
                    // set checked state based on existing check (true/false, not nullable for tills)
                    clbi.CheckState = tillsIdsEnabledList[((DbCheckedListBox.ListboxItem)clbi.Value).ID] ? CheckState.Checked : CheckState.Unchecked;
                }
            }
        }
		
		protected void DbSetTillsChecks()
		{
			System.Collections.Specialized.StringCollection tillsIdsChecked = new System.Collections.Specialized.StringCollection();
			System.Collections.Specialized.StringCollection tillsIdsUnchecked = new System.Collections.Specialized.StringCollection();
			
			foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem clbi in this.dbclbTills.CLB.Items)
			{
				if (clbi.CheckState == CheckState.Checked)
				{
					tillsIdsChecked.Add(((DbCheckedListBox.ListboxItem)clbi.Value).ID.ToString());
				}
				else
				{
					tillsIdsUnchecked.Add(((DbCheckedListBox.ListboxItem)clbi.Value).ID.ToString());
				}
			}
			if (tillsIdsChecked.Count > 0)
			{
				Globals.Server.ExecuteSql(Globals.DbAlias, string.Format("UPDATE tills SET ddb_query_enabled = 1 WHERE 1=1 {0}", SqlHelper.GetFilterList(tillsIdsChecked, "id")));
			}
			if (tillsIdsUnchecked.Count > 0)
			{
				Globals.Server.ExecuteSql(Globals.DbAlias, string.Format("UPDATE tills SET ddb_query_enabled = 0 WHERE 1=1 {0}", SqlHelper.GetFilterList(tillsIdsUnchecked, "id")));
			}
		}
		#endregion DeltaDB

        #region Events

        private void dbController_AfterUpdate(DbDataRecord record)
        {
            Admin.SystemParameters = null;
            Admin.SetCultureInfo();
            Admin.SystemParameters.LogActiveOperators = chkLogActiveOperators.Checked;

            if (this.ParentForm is MainForm)
            {
                RibbonControl rcMain = ((MainForm)this.ParentForm).rcMain;

                foreach (RibbonPage rpPage in rcMain.Pages)
                {
                    if (rpPage.Name.Equals("Tasks"))
                    {
                        foreach (RibbonPageGroup rpgPageGroup in rpPage.Groups)
                        {
                            if (rpgPageGroup.Name.Equals("Monitoring"))
                            {
                                foreach (BarButtonItemLink blBarItem in rpgPageGroup.ItemLinks)
                                {
                                    if (blBarItem.Item.Name.Equals("ActiveOperatorsForm"))
                                    {
                                        blBarItem.Visible = Admin.SystemParameters.LogActiveOperators;
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        #endregion

        private void btLocalConfiguration_Click(object sender, EventArgs e)
        {
            DbDataRecord record = Globals.SelectRecord("SELECT * FROM system_parameters WHERE id = 0");

            string template = record["local_setup_examples"].ToString();
            string errorLog = "";

            if (TemplateEditor.TemplateEditorForm.EditTemplate(ref template, ref errorLog, true))
            {
                record["local_setup_examples"] = template;
                Globals.UpdateRecord(ref record);
            }
        }

        private void ManageOptionalControlsVisibility()
        {
            if (IsEmptyDrawerCountFlagAvailable.Value)
            {
                chkUse0AmountingDrawerCountsAsDummy.DbController = this.dbController;
                chkUse0AmountingDrawerCountsAsDummy.DbFieldName = "empty_drawer_count_is_dummy";
            }
            else
            {
                chkUse0AmountingDrawerCountsAsDummy.DbController = null;
                chkUse0AmountingDrawerCountsAsDummy.DbFieldName = null;
            }
            chkUse0AmountingDrawerCountsAsDummy.Visible = chkUse0AmountingDrawerCountsAsDummy.Enabled = IsEmptyDrawerCountFlagAvailable.Value;
        }

        #region Override Destructor

        /// <summary>
        /// <!--US:doc xml--> Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #endregion
    }
}
