/*
 * Shows shops and their tills in a checkable tree and sends the chosen tills to the model. On load
 * and on Refresh, FillTreeList asks the model for shops whose tills are at least version 7.1-RC1
 * and rebuilds the nodes, keeping which shops were expanded. Checking a shop checks all its tills
 * through the NodeChanged handler. Save collects the checked tills, passes them to the model's
 * SaveData and reloads, so each till's icon shows whether a command row now exists for it. The
 * _selectOption flag decides both what the toggle button does next and its caption.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using DevExpress.XtraTreeList.Columns;

namespace QUAVORIX.Admin
{
    public partial class ForceUnlockTillUpdateForm : GenericAdminForm
    {        
        IForceUnlockTillUpdateModel _model;
        /// <summary>
        /// True means the next click of the toggle button checks every shop, and the button reads
        /// Select all while it is true.
        /// </summary>
        bool _selectOption = true;
        
        public ForceUnlockTillUpdateForm()
        {
            _model = new ForceUnlockTillUpdateModel();
            InitializeComponent();
        }

        void ForceUnlockTillUpdateForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
            FillTreeList();
        }

        /// <summary>
        /// Rebuilds the tree from scratch. The IDs of expanded top-level (shop) nodes are gathered
        /// before Clear so the same shops can be reopened after the reload.
        /// </summary>
        void FillTreeList()
        {
            tlShopTills.BeginUnboundLoad();

            var expandedNodesList = new List<int>();
            foreach (TreeListNode shopNode in tlShopTills.Nodes.Where(x => x.Expanded))
            {
                expandedNodesList.Add((shopNode.Tag as FutDbItem).ID);
            }

            tlShopTills.Nodes.Clear();
            if (_model == null) return;

            QUAVORIXVersion minVersion = new QUAVORIXVersion("7.1-RC1");
            var shopTills = _model.LoadData(minVersion);
            foreach (var sObj in shopTills)
            {
                var sNode = tlShopTills.AppendNode(new[] { sObj }, null);

                sNode.Tag = sObj;
                foreach (FutTill till in sObj.Childs)
                {
                    var tNode = tlShopTills.AppendNode(new[] { till }, sNode);
                    // Image 1 marks a till whose command row already exists, and image 0 marks one
                    // without.
                    tNode.ImageIndex = till.CommandWritten ? 1 : 0;
                    tNode.Tag = till;
                }

                // The match is by shop ID, so a shop keeps its expanded state across Refresh and
                // Save, while a shop new to the list starts collapsed.
                sNode.Expanded = expandedNodesList.Contains(sObj.ID);

            }
            tlShopTills.EndUnboundLoad();
        }

        /// <summary>
        /// Only top-level shop nodes are set here. Their tills follow through
        /// tlShopTills_NodeChanged when the checked-state change raises it. Afterwards the flag
        /// flips so the next click does the opposite.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            if (_selectOption)
            {
                foreach (TreeListNode item in tlShopTills.Nodes)
                {
                    item.Checked = true;
                }
            }
            else
            {
                foreach (TreeListNode item in tlShopTills.Nodes)
                {
                    item.Checked = false;
                }
            }
            _selectOption = !_selectOption;
            RefreshSelectAllBtn();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            FillTreeList();
        }
        void RefreshSelectAllBtn() => btnSelectAll.Text = _selectOption ? Trl.T("Select all") : Trl.T("Deselect all");
        

        /// <summary>
        /// Only checked till nodes on the second level are collected, so a checked shop counts only
        /// through its tills. After saving, the toggle is reset to Select all and the tree is
        /// reloaded to show the new icons.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            List<FutDbItem> items = new List<FutDbItem>();
            foreach (TreeListNode item in tlShopTills.Nodes)
            {
                foreach (TreeListNode child in item.Nodes)
                {
                    if (child.Checked)
                        items.Add(child.Tag as FutDbItem);
                }
            }
            _model.SaveData(items);

            // auswahl der selekt alle btns wieder zurücksetzen
            _selectOption = true;        
            RefreshSelectAllBtn();
            FillTreeList();
        }

        private void tlShopTills_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            if (e.ChangeType != DevExpress.XtraTreeList.NodeChangeTypeEnum.CheckedState) return;
            // Only a shop's own check change is copied down to its tills. A till's change does not
            // update its shop.
            if (e.Node.ParentNode != null) return;

            foreach (TreeListNode item in e.Node.Nodes)
            {
                item.Checked = e.Node.Checked;
            }

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
