// Stand-in for DevExpress.XtraTreeList (TreeList, Nodes, Columns, Data, Localization): a WinForms TreeView bound to a parent-id list or filled with nodes, with drawn check boxes and columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraTreeList.Localization
{
    public enum TreeListStringId { EmptyTextEditValue, MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnBestFit, FindControlFindButton, FindControlClearButton }
    public class TreeListLocalizer : DevExpress.Utils.Localization.XtraLocalizer<TreeListStringId> { }
}

namespace DevExpress.XtraTreeList.Columns
{
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith }

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class TreeListOptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
    }

    public class TreeListColumn
    {
        bool visible; int visibleIndex = -1;
        public string Name { get; set; } = "";
        public string Caption { get; set; }
        public string FieldName { get; set; } = "";
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public bool Visible { get => visible; set { visible = value; if (value && visibleIndex < 0) visibleIndex = TreeList?.Columns.Count(c => c.visible && c != this) ?? 0; if (!value) visibleIndex = -1; TreeList?.RefreshLayout(); } }
        public int VisibleIndex { get => visible ? visibleIndex : -1; set { visibleIndex = value; visible = value >= 0; TreeList?.RefreshLayout(); } }
        public Data.UnboundColumnType UnboundType { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public TreeList TreeList { get; internal set; }
        public int AbsoluteIndex => TreeList?.Columns.IndexOf(this) ?? -1;
        public string GetCaption() => Caption ?? FieldName;
        public override string ToString() => GetCaption();
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        readonly TreeList owner;
        public TreeListColumnCollection(TreeList owner) { this.owner = owner; }
        public new void Add(TreeListColumn c) { c.TreeList = owner; base.Add(c); owner.RefreshLayout(); }
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) c.TreeList = owner; base.AddRange(columns); owner.RefreshLayout(); }
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName, Caption = fieldName }; Add(c); return c; }
        public TreeListColumn this[string fieldName] => Find(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) ?? Find(c => c.Name == fieldName);
        public TreeListColumn ColumnByFieldName(string fieldName) => this[fieldName];
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        internal readonly List<TreeListNode> list = new List<TreeListNode>();
        readonly TreeList tree; readonly TreeListNode parent;
        internal TreeListNodes(TreeList tree, TreeListNode parent) { this.tree = tree; this.parent = parent; }
        public int Count => list.Count;
        public TreeListNode this[int index] => list[index];
        public TreeListNode FirstNode => list.FirstOrDefault();
        public TreeListNode LastNode => list.LastOrDefault();
        public TreeListNode ParentNode => parent;
        public void Clear() { foreach (var n in list.ToList()) tree.RemoveNode(n); }
        public TreeListNode Add(object nodeData) => tree.AppendNode(nodeData, parent);
        public void Remove(TreeListNode node) => tree.RemoveNode(node);
        public int IndexOf(TreeListNode node) => list.IndexOf(node);
        public IEnumerator<TreeListNode> GetEnumerator() => list.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A tree node: its column values (or data record), check state, images and children.</summary>
    public class TreeListNode
    {
        internal readonly TreeNode view = new TreeNode();
        internal object[] values = new object[0];
        internal object record;
        CheckState checkState;
        bool hasChildren;
        int imageIndex = -1, selectImageIndex = -1, stateImageIndex = -1;
        internal TreeListNode(TreeList tree, TreeListNode parent, int id) { TreeList = tree; ParentNode = parent; Id = id; Nodes = new TreeListNodes(tree, this); view.Tag = this; }
        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; }
        public int Id { get; }
        public object Tag { get; set; }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public TreeListNode RootNode => ParentNode?.RootNode ?? this;
        public bool HasChildren { get => hasChildren || Nodes.Count > 0; set { hasChildren = value; TreeList.UpdateExpander(this); } }
        public bool Expanded { get => view.IsExpanded; set { if (value) view.Expand(); else view.Collapse(); } }
        public bool Selected { get => TreeList.Selection.Contains(this); set { if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); } }
        public bool Focused => TreeList.FocusedNode == this;
        public bool Visible { get; set; } = true;
        public int ImageIndex { get => imageIndex; set { imageIndex = value; TreeList.UpdateImages(this); } }
        public int SelectImageIndex { get => selectImageIndex; set { selectImageIndex = value; TreeList.UpdateImages(this); } }
        public int StateImageIndex { get => stateImageIndex; set { stateImageIndex = value; TreeList.Invalidate(); } }
        public NodeCheckBoxStyle CheckBoxStyle { get; set; }
        public NodeCheckBoxStyle ChildrenCheckBoxStyle { get; set; }
        public bool Checked { get => CheckState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public CheckState CheckState { get => checkState; set { if (checkState == value) return; checkState = value; TreeList.OnNodeCheckChanged(this); } }
        internal void SetCheckQuiet(CheckState s) => checkState = s;
        public TreeListNode PrevNode => ParentNodes?.list.ElementAtOrDefault(ParentNodes.list.IndexOf(this) - 1);
        public TreeListNode NextNode => ParentNodes?.list.ElementAtOrDefault(ParentNodes.list.IndexOf(this) + 1);
        TreeListNodes ParentNodes => ParentNode?.Nodes ?? TreeList.Nodes;
        public object this[object column] { get => GetValue(column); set => SetValue(column, value); }
        public object GetValue(object column) => TreeList.GetNodeValue(this, column);
        public void SetValue(object column, object value) => TreeList.SetNodeValue(this, column, value);
        public string GetDisplayText(object column) => TreeList.GetNodeDisplayText(this, column);
        public void CheckAll() { Checked = true; foreach (var n in Nodes) n.CheckAll(); }
        public void UncheckAll() { Checked = false; foreach (var n in Nodes) n.UncheckAll(); }
        public void ExpandAll() { Expanded = true; foreach (var n in Nodes) n.ExpandAll(); }
        public bool IsVisible => view.IsVisible;
    }
}

namespace DevExpress.XtraTreeList
{
    public enum NodeCheckBoxStyle { Default, Check, Radio, None }
    public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }
    public enum NodeChangeTypeEnum { Add, Remove, Expanded, CheckedState, ImageIndex, SelectImageIndex, StateImageIndex, Tag, User1, User2, User3 }
    public enum HitInfoType { None, Empty, Cell, Button, Check, SelectImage, StateImage, Column, ColumnPanel, RowIndicator, Row }
    public enum ScrollVisibility { Never, Always, Auto }
    public enum LineStyle { None, Percent50, Dark, Light, Solid, Wide, Large }
    public enum TreeListMultiSelectMode { RowSelect, CellSelect }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class NodeEventArgs : EventArgs { public NodeEventArgs(TreeListNode node) { Node = node; } public TreeListNode Node { get; } }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class FocusedNodeChangedEventArgs : NodeEventArgs { public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; } public TreeListNode OldNode { get; } }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class CheckNodeEventArgs : NodeEventArgs { public CheckNodeEventArgs(TreeListNode node, CheckState prev, CheckState state) : base(node) { PrevState = prev; State = state; } public CheckState PrevState { get; } public CheckState State { get; set; } public bool CanCheck { get; set; } = true; }
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);
    public class NodeChangedEventArgs : NodeEventArgs { public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum type) : base(node) { ChangeType = type; } public NodeChangeTypeEnum ChangeType { get; } }
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
    public class BeforeExpandEventArgs : NodeEventArgs { public BeforeExpandEventArgs(TreeListNode node) : base(node) { } public bool CanExpand { get; set; } = true; }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public class CustomDrawNodeCheckBoxEventArgs : NodeEventArgs
    {
        public CustomDrawNodeCheckBoxEventArgs(TreeListNode node, Graphics g, Rectangle bounds) : base(node) { Cache = new GraphicsCache(g); Bounds = bounds; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public Rectangle Bounds { get; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);
    public class GetStateImageEventArgs : NodeEventArgs { public GetStateImageEventArgs(TreeListNode node, int index) : base(node) { NodeImageIndex = index; } public int NodeImageIndex { get; set; } }
    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance) : base(node) { Column = column; Appearance = appearance; }
        public TreeListColumn Column { get; }
        public AppearanceObject Appearance { get; set; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public Point MousePoint { get; internal set; }
    }

    public class TreeListMultiSelection : List<TreeListNode>
    {
        readonly TreeList tree;
        internal TreeListMultiSelection(TreeList tree) { this.tree = tree; }
        public new void Add(TreeListNode n) { if (!Contains(n)) base.Add(n); tree.Invalidate(); }
        public new void Clear() { base.Clear(); tree.Invalidate(); }
        public void Set(TreeListNode n) { base.Clear(); if (n != null) base.Add(n); tree.Invalidate(); }
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowIndeterminateCheckState { get; set; }
        public bool AllowRecursiveNodeChecking { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool EnableFiltering { get; set; }
        public bool PopulateServiceColumns { get; set; }
    }
    public class TreeListOptionsView
    {
        public bool ShowCheckBoxes { get; set; }
        public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; }
        public bool ShowColumns { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public LineStyle TreeLineStyle { get; set; } = LineStyle.Percent50;
        public bool ShowRoot { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
    }
    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public TreeListMultiSelectMode MultiSelectMode { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool UseIndicatorForSelection { get; set; }
    }
    public class TreeListOptionsFind { public bool AlwaysVisible { get; set; } public bool ShowClearButton { get; set; } = true; public bool ShowCloseButton { get; set; } = true; public bool ShowFindButton { get; set; } = true; }
    public class TreeListOptionsFilter { public DefaultBoolean AllowAutoFilterConditionChange { get; set; } public bool AllowFilterEditor { get; set; } = true; }
    public class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedNode { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    /// <summary>
    /// Tree of nodes shown by a TreeView: filled with AppendNode or bound to DataSource by KeyFieldName / ParentFieldName.
    /// Check boxes, node images and the visible columns' texts are drawn per node.
    /// </summary>
    public class TreeList : BaseControl
    {
        readonly TreeView view = new TreeView { Dock = DockStyle.Fill, HideSelection = false, DrawMode = TreeViewDrawMode.OwnerDrawText, FullRowSelect = false, ShowLines = true };
        readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 20, Visible = false };
        readonly ImageList checkImages = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
        readonly Dictionary<int, TreeListNode> byId = new Dictionary<int, TreeListNode>();
        int nextId, unboundLoad;
        object dataSource;
        bool building;
        TreeListNode focused;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            Selection = new TreeListMultiSelection(this);
            foreach (var st in new[] { CheckBoxState.UncheckedNormal, CheckBoxState.CheckedNormal, CheckBoxState.MixedNormal })
            {
                var bmp = new Bitmap(16, 16);
                using (var g = Graphics.FromImage(bmp)) CheckBoxRenderer.DrawCheckBox(g, new Point(2, 2), st);
                checkImages.Images.Add(bmp);
            }
            checkImages.Images.Add(new Bitmap(16, 16));
            Controls.Add(view); Controls.Add(header);
            view.DrawNode += OnDrawNode;
            view.NodeMouseClick += OnNodeMouseClick;
            view.AfterSelect += (s, e) => SetFocusedNode(e.Node?.Tag as TreeListNode);
            view.BeforeExpand += (s, e) => { var a = new BeforeExpandEventArgs((TreeListNode)e.Node.Tag); BeforeExpand?.Invoke(this, a); e.Cancel = !a.CanExpand; };
            view.AfterExpand += (s, e) => { var n = (TreeListNode)e.Node.Tag; RemovePlaceholder(n); AfterExpand?.Invoke(this, new NodeEventArgs(n)); NodeChanged?.Invoke(this, new NodeChangedEventArgs(n, NodeChangeTypeEnum.Expanded)); };
            view.AfterCollapse += (s, e) => { var n = (TreeListNode)e.Node.Tag; AfterCollapse?.Invoke(this, new NodeEventArgs(n)); NodeChanged?.Invoke(this, new NodeChangedEventArgs(n, NodeChangeTypeEnum.Expanded)); };
            view.KeyDown += (s, e) => { if (e.KeyCode == Keys.Space && focused != null && OptionsView.ShowCheckBoxes) { ToggleCheck(focused); e.Handled = true; } };
            header.Paint += (s, e) => PaintHeader(e.Graphics);
            ForwardEvents(view);
            Size = new Size(200, 150);
        }

        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public TreeListMultiSelection Selection { get; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public string CheckBoxFieldName { get; set; }
        public string ImageIndexFieldName { get; set; }
        public object RootValue { get; set; }
        public object SelectImageList { get => selectImages; set { selectImages = value; view.ImageList = ToImageList(value); } }
        public object StateImageList { get => stateImages; set { stateImages = value; view.ImageList = ToImageList(value) ?? ToImageList(selectImages); } }
        object selectImages, stateImages;
        public Rectangle CustomizationFormBounds { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public ScrollVisibility HorzScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public int AllNodesCount => byId.Count;

        public event NodeEventHandler AfterCheckNode;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterFocusNode;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeChangedEventHandler NodeChanged;
        public event BeforeExpandEventHandler BeforeExpand;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
        public event GetStateImageEventHandler GetStateImage;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;

        static ImageList ToImageList(object images)
        {
            if (images is ImageList il) return il;
            if (images is ImageCollection ic) { var l = new ImageList { ImageSize = ic.ImageSize, ColorDepth = ColorDepth.Depth32Bit }; foreach (var i in ic.Images) l.Images.Add(i); return l; }
            return null;
        }

        // ---- nodes ----
        public void BeginUnboundLoad() { unboundLoad++; view.BeginUpdate(); }
        public void EndUnboundLoad() { if (unboundLoad > 0) { unboundLoad--; view.EndUpdate(); } }
        public void BeginUpdate() => view.BeginUpdate();
        public void EndUpdate() => view.EndUpdate();

        /// <summary>Adds a node with the given column values (an object[] or one value) under a parent (null: root).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);
        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, byId.TryGetValue(parentNodeId, out var p) ? p : null, null);
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var n = new TreeListNode(this, parentNode, nextId++) { Tag = tag };
            n.values = nodeData as object[] ?? (nodeData is DataRow dr ? dr.ItemArray : new[] { nodeData });
            byId[n.Id] = n;
            (parentNode?.Nodes ?? Nodes).list.Add(n);
            if (parentNode != null) { RemovePlaceholder(parentNode); parentNode.view.Nodes.Add(n.view); } else view.Nodes.Add(n.view);
            UpdateNodeView(n);
            if (!building) NodeChanged?.Invoke(this, new NodeChangedEventArgs(n, NodeChangeTypeEnum.Add));
            return n;
        }

        internal void RemoveNode(TreeListNode n)
        {
            foreach (var c in n.Nodes.ToList()) RemoveNode(c);
            byId.Remove(n.Id);
            (n.ParentNode?.Nodes ?? Nodes).list.Remove(n);
            n.view.Remove();
            Selection.Remove(n);
            if (focused == n) focused = null;
        }

        public void ClearNodes() { view.BeginUpdate(); foreach (var n in Nodes.ToList()) RemoveNode(n); view.EndUpdate(); }
        public void DeleteNode(TreeListNode node) => RemoveNode(node);
        public TreeListNode FindNodeByID(int id) => byId.TryGetValue(id, out var n) ? n : null;
        public TreeListNode FindNodeByKeyID(object key) => byId.Values.FirstOrDefault(n => ImageComboBox(GetNodeValue(n, KeyFieldName), key));
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => byId.Values.FirstOrDefault(n => ImageComboBox(GetNodeValue(n, fieldName), value));
        public TreeListNode FindNode(Predicate<TreeListNode> match) => byId.Values.FirstOrDefault(n => match(n));
        static bool ImageComboBox(object a, object b) => XtraEditors.Controls.ImageComboBoxItemCollection.ValueEquals(a, b);
        public List<TreeListNode> GetNodeList() => byId.Values.OrderBy(n => n.Id).ToList();
        public List<TreeListNode> GetAllCheckedNodes() => byId.Values.Where(n => n.CheckState == CheckState.Checked).OrderBy(n => n.Id).ToList();
        public void CheckAll() { foreach (var n in byId.Values) n.Checked = true; }
        public void UncheckAll() { foreach (var n in byId.Values) n.Checked = false; }
        public void ExpandAll() => view.ExpandAll();
        public void CollapseAll() => view.CollapseAll();
        public object GetDataRecordByNode(TreeListNode node) => node?.record;
        public void ForceInitialize() { if (dataSource != null && Nodes.Count == 0) RefreshDataSource(); }

        public TreeListNode FocusedNode
        {
            get => focused;
            set { if (value == null) { view.SelectedNode = null; SetFocusedNode(null); } else view.SelectedNode = value.view; }
        }

        void SetFocusedNode(TreeListNode n)
        {
            if (focused == n) return;
            var old = focused; focused = n;
            if (!OptionsSelection.MultiSelect || (Control.ModifierKeys & Keys.Control) == 0) Selection.Set(n); else if (n != null) Selection.Add(n);
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, n));
            AfterFocusNode?.Invoke(this, new NodeEventArgs(n));
        }

        // ---- values ----
        int ColumnIndex(object column)
        {
            if (column is TreeListColumn c) return Columns.IndexOf(c);
            if (column is int i) return i;
            if (column is string s) { var col = Columns[s]; return col != null ? Columns.IndexOf(col) : -1; }
            return -1;
        }

        internal object GetNodeValue(TreeListNode n, object column)
        {
            string field = column is TreeListColumn c ? c.FieldName : column as string;
            if (n.record != null && !string.IsNullOrEmpty(field)) return ListSourceHelper.GetValue(n.record, field);
            int i = ColumnIndex(column);
            return i >= 0 && i < n.values.Length ? n.values[i] : null;
        }

        internal void SetNodeValue(TreeListNode n, object column, object value)
        {
            string field = column is TreeListColumn c ? c.FieldName : column as string;
            if (n.record is DataRowView drv && field != null && drv.Row.Table.Columns.Contains(field)) drv.Row[field] = value ?? DBNull.Value;
            else if (n.record != null && field != null) TypeDescriptor.GetProperties(n.record).Find(field, true)?.SetValue(n.record, value);
            else
            {
                int i = ColumnIndex(column);
                if (i < 0) return;
                if (i >= n.values.Length) Array.Resize(ref n.values, i + 1);
                n.values[i] = value;
            }
            UpdateNodeView(n);
        }

        internal string GetNodeDisplayText(TreeListNode n, object column)
        {
            var c = column as TreeListColumn ?? (ColumnIndex(column) >= 0 ? Columns[ColumnIndex(column)] : null);
            var v = GetNodeValue(n, column);
            if (c?.ColumnEdit != null) return c.ColumnEdit.GetDisplayText(v);
            return c != null && !c.Format.IsEmpty ? c.Format.GetDisplayText(v) : v == null || v is DBNull ? "" : Convert.ToString(v);
        }

        IEnumerable<TreeListColumn> VisibleColumns => Columns.Count == 0 ? new TreeListColumn[0] : Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        /// <summary>Node text: the visible columns' texts (or the first value when no column is defined).</summary>
        string NodeText(TreeListNode n)
        {
            var cols = VisibleColumns.ToList();
            if (cols.Count == 0) return n.values.Length > 0 ? Convert.ToString(n.values[0]) : "";
            return string.Join("   ", cols.Select(c => GetNodeDisplayText(n, c)));
        }

        internal void UpdateNodeView(TreeListNode n)
        {
            n.view.Text = NodeText(n);
            UpdateImages(n);
            UpdateExpander(n);
        }

        internal void UpdateImages(TreeListNode n)
        {
            int img = n.ImageIndex;
            if (GetStateImage != null) { var e = new GetStateImageEventArgs(n, n.StateImageIndex); GetStateImage(this, e); img = e.NodeImageIndex; }
            else if (stateImages != null && n.StateImageIndex >= 0) img = n.StateImageIndex;
            if (view.ImageList == null) return;
            n.view.ImageIndex = img >= 0 ? img : view.ImageList.Images.Count;
            n.view.SelectedImageIndex = n.SelectImageIndex >= 0 ? n.SelectImageIndex : n.view.ImageIndex;
        }

        const string Placeholder = "\u0001";
        internal void UpdateExpander(TreeListNode n)
        {
            bool wantsDummy = n.HasChildren && n.Nodes.Count == 0;
            bool hasDummy = n.view.Nodes.Count == 1 && n.view.Nodes[0].Tag as string == Placeholder;
            if (wantsDummy && !hasDummy) n.view.Nodes.Add(new TreeNode { Tag = Placeholder });
            else if (!wantsDummy && hasDummy) n.view.Nodes.Clear();
        }
        void RemovePlaceholder(TreeListNode n) { if (n.view.Nodes.Count > 0 && n.view.Nodes[0].Tag as string == Placeholder) n.view.Nodes.RemoveAt(0); }

        internal void RefreshLayout()
        {
            if (building) return;
            var cols = VisibleColumns.ToList();
            header.Visible = OptionsView.ShowColumns && cols.Count > 1;
            header.Invalidate();
            view.BeginUpdate();
            foreach (var n in byId.Values) n.view.Text = NodeText(n);
            view.EndUpdate();
        }

        // ---- data binding ----
        public object DataSource { get => dataSource; set { dataSource = value; RefreshDataSource(); } }

        /// <summary>Builds the nodes from the data rows: a row's parent is the row whose KeyFieldName equals its ParentFieldName.</summary>
        public void RefreshDataSource()
        {
            var rows = ListSourceHelper.GetRows(dataSource);
            building = true;
            try
            {
                view.BeginUpdate();
                var expanded = new HashSet<object>(byId.Values.Where(n => n.Expanded && n.record != null).Select(n => GetNodeValue(n, KeyFieldName) ?? n.record));
                ClearNodes();
                if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && dataSource != null) PopulateColumns();
                var byKey = new Dictionary<object, TreeListNode>();
                var pending = rows.Cast<object>().ToList();
                var keyOf = pending.ToDictionary(r => r, r => ListSourceHelper.GetValue(r, KeyFieldName));
                var keys = new HashSet<object>(keyOf.Values.Where(k => k != null && !(k is DBNull)));
                int guard = 0;
                while (pending.Count > 0 && guard++ < 1000)
                {
                    var next = new List<object>();
                    foreach (var r in pending)
                    {
                        object parentKey = ListSourceHelper.GetValue(r, ParentFieldName);
                        bool isRoot = parentKey == null || parentKey is DBNull || Equals(parentKey, RootValue) || !keys.Contains(parentKey) || Equals(parentKey, keyOf[r]);
                        if (!isRoot && !byKey.ContainsKey(parentKey)) { next.Add(r); continue; }
                        var n = AppendNode(null, isRoot ? null : byKey[parentKey]);
                        n.record = r; n.values = new object[0];
                        if (!string.IsNullOrEmpty(CheckBoxFieldName)) { var cv = ListSourceHelper.GetValue(r, CheckBoxFieldName); n.SetCheckQuiet(cv is bool b ? (b ? CheckState.Checked : CheckState.Unchecked) : CheckState.Unchecked); }
                        if (!string.IsNullOrEmpty(ImageIndexFieldName) && ListSourceHelper.GetValue(r, ImageIndexFieldName) is int ii) n.ImageIndex = ii;
                        UpdateNodeView(n);
                        var k = keyOf[r];
                        if (k != null && !(k is DBNull) && !byKey.ContainsKey(k)) byKey[k] = n;
                    }
                    if (next.Count == pending.Count) break;
                    pending = next;
                }
                foreach (var n in byId.Values.Where(n => expanded.Contains(GetNodeValue(n, KeyFieldName) ?? n.record))) n.Expanded = true;
            }
            finally { building = false; view.EndUpdate(); }
            RefreshLayout();
        }

        public void PopulateColumns()
        {
            int i = 0;
            foreach (PropertyDescriptor p in ListSourceHelper.GetFields(dataSource))
            {
                if (!OptionsBehavior.PopulateServiceColumns && (p.Name == KeyFieldName || p.Name == ParentFieldName)) continue;
                var c = new TreeListColumn { FieldName = p.Name, Caption = p.DisplayName, Name = "col" + p.Name };
                c.TreeList = this; base_Add(c); c.VisibleIndex = i++;
            }
        }
        void base_Add(TreeListColumn c) => ((List<TreeListColumn>)Columns).Add(c);

        // ---- checking ----
        internal void OnNodeCheckChanged(TreeListNode n)
        {
            if (n.record != null && !string.IsNullOrEmpty(CheckBoxFieldName)) SetNodeValue(n, CheckBoxFieldName, n.CheckState == CheckState.Checked);
            view.Invalidate();
            if (!building) NodeChanged?.Invoke(this, new NodeChangedEventArgs(n, NodeChangeTypeEnum.CheckedState));
        }

        /// <summary>A user click on a node's check box: BeforeCheckNode may stop it, AfterCheckNode follows.</summary>
        void ToggleCheck(TreeListNode n)
        {
            if (OptionsBehavior.ReadOnly) return;
            var next = n.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            var e = new CheckNodeEventArgs(n, n.CheckState, next);
            BeforeCheckNode?.Invoke(this, e);
            if (!e.CanCheck) return;
            n.CheckState = e.State;
            AfterCheckNode?.Invoke(this, new NodeEventArgs(n));
        }

        bool HasCheckBox(TreeListNode n)
        {
            if (!OptionsView.ShowCheckBoxes && (n.ParentNode == null || n.ParentNode.ChildrenCheckBoxStyle == NodeCheckBoxStyle.Default)) return n.CheckBoxStyle == NodeCheckBoxStyle.Check || (n.ParentNode?.ChildrenCheckBoxStyle ?? NodeCheckBoxStyle.Default) == NodeCheckBoxStyle.Check;
            return n.CheckBoxStyle != NodeCheckBoxStyle.None && (n.ParentNode?.ChildrenCheckBoxStyle ?? NodeCheckBoxStyle.Default) != NodeCheckBoxStyle.None;
        }

        Rectangle CheckBounds(TreeNode tn) => new Rectangle(tn.Bounds.Left - 18 - (view.ImageList != null ? view.ImageList.ImageSize.Width + 3 : 0), tn.Bounds.Top + (tn.Bounds.Height - 14) / 2, 14, 14);
        int CheckSpace(TreeListNode n) => HasCheckBox(n) ? 18 : 0;

        void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (!(e.Node.Tag is TreeListNode n)) return;
            var r = e.Node.Bounds;
            if (HasCheckBox(n) && e.Button == MouseButtons.Left && e.X >= r.Left && e.X < r.Left + CheckSpace(n)) ToggleCheck(n);
        }

        /// <summary>Draws the check box (unless CustomDrawNodeCheckBox handles it) and the node text in the cell style.</summary>
        void OnDrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (!(e.Node.Tag is TreeListNode n)) { e.DrawDefault = false; return; }
            var r = e.Bounds;
            if (r.IsEmpty) return;
            int cs = CheckSpace(n);
            if (cs > 0)
            {
                var cb = new Rectangle(r.Left, r.Top + (r.Height - 14) / 2, 14, 14);
                var ce = new CustomDrawNodeCheckBoxEventArgs(n, e.Graphics, cb);
                CustomDrawNodeCheckBox?.Invoke(this, ce);
                if (!ce.Handled) CheckBoxRenderer.DrawCheckBox(e.Graphics, cb.Location, n.CheckState == CheckState.Checked ? CheckBoxState.CheckedNormal : n.CheckState == CheckState.Indeterminate ? CheckBoxState.MixedNormal : CheckBoxState.UncheckedNormal);
            }
            var app = new AppearanceObject();
            var col = VisibleColumns.FirstOrDefault();
            if (NodeCellStyle != null) { var se = new GetCustomNodeCellStyleEventArgs(n, col, app); NodeCellStyle(this, se); app = se.Appearance; }
            bool sel = (e.State & TreeNodeStates.Selected) != 0;
            var font = app.Options.UseFont ? app.GetFont() : view.Font;
            var text = e.Node.Text;
            var size = TextRenderer.MeasureText(text, font);
            var tr = new Rectangle(r.Left + cs, r.Top, Math.Max(size.Width + 4, r.Width), r.Height);
            using (var b = new SolidBrush(sel ? (view.Focused ? SystemColors.Highlight : SystemColors.ControlLight) : app.GetBackColor(view.BackColor))) e.Graphics.FillRectangle(b, tr);
            var cols = VisibleColumns.ToList();
            if (cols.Count > 1 && header.Visible)
            {
                int x = 0;
                foreach (var c in cols)
                {
                    int left = Math.Max(x, tr.Left), right = x + c.Width;
                    if (right > left) TextRenderer.DrawText(e.Graphics, GetNodeDisplayText(n, c), font, new Rectangle(left, tr.Top, right - left, tr.Height), sel ? SystemColors.HighlightText : app.GetForeColor(view.ForeColor), TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                    x = right;
                }
            }
            else TextRenderer.DrawText(e.Graphics, text, font, tr, sel ? SystemColors.HighlightText : app.GetForeColor(view.ForeColor), TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }

        void PaintHeader(Graphics g)
        {
            int x = 0;
            foreach (var c in VisibleColumns)
            {
                var r = new Rectangle(x, 0, c.Width, header.Height - 1);
                g.FillRectangle(SystemBrushes.Control, r);
                g.DrawRectangle(SystemPens.ControlDark, r);
                TextRenderer.DrawText(g, c.GetCaption(), Font, r, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                x += c.Width;
            }
        }

        /// <summary>What is under a point (client coordinates): the node, its check box or cell.</summary>
        public TreeListHitInfo CalcHitInfo(Point p)
        {
            var vp = view.PointToClient(PointToScreen(p));
            var hit = view.HitTest(vp);
            var info = new TreeListHitInfo { MousePoint = p, Node = hit.Node?.Tag as TreeListNode };
            if (info.Node == null) { info.HitInfoType = header.Visible && p.Y < header.Height ? HitInfoType.ColumnPanel : HitInfoType.Empty; return info; }
            var r = hit.Node.Bounds;
            info.HitInfoType = hit.Location == TreeViewHitTestLocations.PlusMinus ? HitInfoType.Button
                : HasCheckBox(info.Node) && vp.X >= r.Left && vp.X < r.Left + 18 ? HitInfoType.Check
                : hit.Location == TreeViewHitTestLocations.Image ? HitInfoType.SelectImage
                : hit.Location == TreeViewHitTestLocations.Label || vp.X >= r.Left ? HitInfoType.Cell : HitInfoType.Row;
            info.Column = VisibleColumns.FirstOrDefault();
            return info;
        }

        public new void Invalidate() => view.Invalidate();
    }
}

