using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Asks the checked tills to read the database again: one ad_till_execfunction row per till with
    /// function 1 (force database refresh), which the till reads from the server. A till that has the
    /// request queued shows the second image.
    /// </summary>
    public class ForceDBRescanForm : GenericAdminForm
    {
        /// <summary>
        /// The till function "force database refresh".
        /// </summary>
        private const int DBRescanFunction = 1;

        private readonly TreeList tlShopTills;

        public ForceDBRescanForm()
        {
            this.tlShopTills = new TreeList { Location = new System.Drawing.Point(8, 9), Size = new System.Drawing.Size(464, 418), Name = "tlShopTills" };
            this.tlShopTills.Columns.Add(new DevExpress.XtraTreeList.Columns.TreeListColumn { Caption = "Till", FieldName = "Till", Visible = true, VisibleIndex = 0 });
            this.tlShopTills.OptionsBehavior.Editable = false;
            this.tlShopTills.OptionsView.ShowCheckBoxes = true;
            this.tlShopTills.OptionsView.ShowColumns = false;
            this.tlShopTills.NodeChanged += this.tlShopTills_NodeChanged;
            this.Controls.Add(this.tlShopTills);
            this.AddButton("btnSelectAll", "Select all", 9, (s, e) => { foreach (TreeListNode node in this.tlShopTills.Nodes) node.Checked = true; });
            this.AddButton("btnRefresh", "Refresh", 60, (s, e) => this.FillTreeList());
            this.AddButton("btnSave", "Save", 233, this.btnSave_Click);
            this.AddButton("btnClose", "Cancel", 387, (s, e) => this.Close());
            this.ClientSize = new System.Drawing.Size(584, 436);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "ForceDBRescanForm";
            this.MenuText = "Force Till DB Rescan";
            this.Text = "Force Till DB Rescan";
            this.RibbonPageName = "Support";
            this.RibbonPageGroupName = "Tills";
            this.Load += this.ForceDBRescanForm_Load;
        }

        private void AddButton(string name, string text, int top, EventHandler click)
        {
            var button = new SimpleButton { Name = name, Text = text, Location = new System.Drawing.Point(480, top), Size = new System.Drawing.Size(96, 43) };
            button.Click += click;
            this.Controls.Add(button);
        }

        private void ForceDBRescanForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
            this.FillTreeList();
        }

        private void FillTreeList()
        {
            this.tlShopTills.BeginUnboundLoad();
            this.tlShopTills.Nodes.Clear();
            SqlParser sql = new SqlParser("SELECT shops.id shopid, CAST(shops.code as VARCHAR(30)) || ' ' || shops.description shop, tills.id tillid, tills.code tillcode, tills.description tilldesc, (SELECT COUNT(*) FROM ad_till_execfunction " +
                                          "  WHERE till_id = tills.id AND function_code = " + DBRescanFunction + ") functionqueued " +
                                          "FROM shops, tills " +
                                          "WHERE tills.shop_id = shops.id " +
                                          "!!ShopsFilter " +
                                          "ORDER BY shops.code, tills.code");
            Globals.ModifyFillComboSQL(this, sql);
            DataTable dt = DataHelper.AlphanumSortDataTable(Globals.SelectDataTable(sql.ToString()), "shop");
            int currentShopID = -1;
            TreeListNode shopNode = null;
            foreach (DataRow dr in dt.Rows)
            {
                if (Convert.ToInt32(dr["shopid"]) != currentShopID)
                {
                    shopNode = this.tlShopTills.AppendNode(new object[] { dr["shop"].ToString() }, null);
                    currentShopID = Convert.ToInt32(dr["shopid"]);
                }
                TreeListNode tillNode = this.tlShopTills.AppendNode(new object[] { string.Format("{0} {1}", dr["tillcode"].ToString().PadRight(5, ' '), dr["tilldesc"]) }, shopNode);
                tillNode.Tag = Convert.ToInt32(dr["tillid"]);
                tillNode.ImageIndex = Convert.ToInt32(dr["functionqueued"]) > 0 ? 1 : 0;
            }
            this.tlShopTills.EndUnboundLoad();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            foreach (TreeListNode shopNode in this.tlShopTills.Nodes)
            {
                foreach (TreeListNode tillNode in shopNode.Nodes)
                {
                    if (!tillNode.Checked)
                        continue;
                    DbDataRecord dr = new DbDataRecord("ad_till_execfunction");
                    dr["ID"] = -1;
                    dr["till_id"] = Convert.ToInt32(tillNode.Tag);
                    dr["function_date"] = DateTime.Today;
                    dr["function_code"] = DBRescanFunction;
                    try
                    {
                        Globals.InsertRecord(ref dr, true);
                    }
                    catch (DbException dbEx)
                    {
                        if (dbEx.ErrorType != DbException.ErrorTypes.DuplicatedKey) throw;
                    }
                }
            }
            this.FillTreeList();
        }

        private void tlShopTills_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            if (e.ChangeType != NodeChangeTypeEnum.CheckedState || e.Node.ParentNode != null) return;
            foreach (TreeListNode node in e.Node.Nodes)
                node.Checked = e.Node.Checked;
        }
    }
}
