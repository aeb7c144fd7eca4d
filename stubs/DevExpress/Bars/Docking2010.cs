// Stand-in for DevExpress.XtraBars.Docking2010 (DocumentManager, Views, Views.Tabbed): MDI children shown as tabs in a strip above the MDI area.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraTab.Buttons;

namespace DevExpress.XtraBars.Docking2010
{
    /// <summary>Turns the MDI children of a form into documents of its view.</summary>
    public class DocumentManager : Component, ISupportInitialize
    {
        Form mdiParent;
        BaseView view;

        public DocumentManager() { ViewCollection = new BaseViewCollection(); }
        public DocumentManager(IContainer container) : this() { container?.Add(this); }

        public BaseViewCollection ViewCollection { get; private set; }
        public object MenuManager { get; set; }
        public event DocumentEventHandler DocumentActivate;

        public BaseView View
        {
            get { return view; }
            set
            {
                view = value;
                if (view != null) { view.Manager = this; if (!ViewCollection.Contains(view)) ViewCollection.Add(view); view.Attach(); }
            }
        }

        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                if (mdiParent != null) mdiParent.MdiChildActivate -= OnMdiChildActivate;
                mdiParent = value;
                if (mdiParent == null) return;
                mdiParent.IsMdiContainer = true;
                mdiParent.MdiChildActivate += OnMdiChildActivate;
                view?.Attach();
            }
        }

        public void BeginInit() { }
        public void EndInit() { view?.Attach(); }

        void OnMdiChildActivate(object sender, EventArgs e)
        {
            if (view == null) return;
            view.Synchronize();
            BaseDocument doc = view.Documents.FirstOrDefault(d => d.Form == mdiParent.ActiveMdiChild);
            if (doc != null) DocumentActivate?.Invoke(this, new DocumentEventArgs(doc));
            view.RefreshView();
        }
    }

    public class BaseViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (var v in views) if (!Contains(v)) Add(v); }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public enum DockingViewStyle { Default, Classic, Light }

    /// <summary>A window of a document manager.</summary>
    public class BaseDocument
    {
        internal BaseDocument(Form form) { Form = form; }
        public Form Form { get; private set; }
        public Control Control { get { return Form; } }
        public string Caption { get { return Form.Text; } }
        public Image Image { get { return Form.Icon?.ToBitmap(); } }
    }

    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(BaseDocument document) { Document = document; }
        public BaseDocument Document { get; private set; }
    }
    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

    public class CustomHeaderButtonEventArgs : EventArgs
    {
        public CustomHeaderButtonEventArgs(CustomHeaderButton button, BaseDocument document) { Button = button; Document = document; }
        public CustomHeaderButton Button { get; private set; }
        public BaseDocument Document { get; private set; }
    }
    public delegate void CustomHeaderButtonEventHandler(object sender, CustomHeaderButtonEventArgs e);

    public class BaseDocumentCollection : ReadOnlyCollection<BaseDocument>
    {
        internal BaseDocumentCollection() : base(new System.Collections.Generic.List<BaseDocument>()) { }
        internal System.Collections.Generic.IList<BaseDocument> List { get { return Items; } }
    }

    /// <summary>How a document manager shows its documents.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        public BaseDocumentCollection Documents { get; } = new BaseDocumentCollection();
        public DocumentManager Manager { get; internal set; }
        public BaseDocument ActiveDocument { get { Form a = Manager?.MdiParent?.ActiveMdiChild; return Documents.FirstOrDefault(d => d.Form == a); } }
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Brings the document list in line with the MDI children.</summary>
        internal void Synchronize()
        {
            Form parent = Manager?.MdiParent;
            if (parent == null) return;
            var children = parent.MdiChildren.Where(f => !f.IsDisposed).ToList();
            foreach (BaseDocument d in Documents.Where(d => !children.Contains(d.Form)).ToList()) Documents.List.Remove(d);
            foreach (Form f in children.Where(f => Documents.All(d => d.Form != f)))
            {
                Documents.List.Add(new BaseDocument(f));
                f.FormClosed += (s, e) => { if (!parent.IsDisposed) parent.BeginInvoke(Synchronize); };
                f.TextChanged += (s, e) => Update();
            }
            Update();
        }

        internal virtual void Attach() { }
        internal void RefreshView() { Update(); }
        protected virtual void Update() { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class DocumentGroupProperties
    {
        public DevExpress.XtraTab.ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public DevExpress.XtraTab.TabButtonShowMode HeaderButtonsShowMode { get; set; }
        public CustomHeaderButtonCollection CustomHeaderButtons { get; } = new CustomHeaderButtonCollection();
        public bool ShowTabHeader { get; set; } = true;
    }

    public class DocumentProperties
    {
        public bool AllowDock { get; set; } = true;
        public bool AllowFloat { get; set; } = true;
        public bool AllowClose { get; set; } = true;
    }

    /// <summary>Shows each MDI child maximized, with a tab per child in a strip above them and the custom header buttons at its right.</summary>
    public class TabbedView : BaseView
    {
        ToolStrip strip;
        public DocumentGroupProperties DocumentGroupProperties { get; set; } = new DocumentGroupProperties();
        public DocumentProperties DocumentProperties { get; set; } = new DocumentProperties();
        public DefaultBoolean EnableFreeLayoutMode { get; set; }
        public event CustomHeaderButtonEventHandler CustomHeaderButtonClick;

        internal override void Attach()
        {
            Form parent = Manager?.MdiParent;
            if (parent == null || strip != null) return;
            strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, Visible = false };
            // Docked last, the strip sits below the ribbon and other bars, right above the documents.
            parent.Controls.Add(strip);
            parent.Controls.SetChildIndex(strip, 0);
            DocumentGroupProperties.CustomHeaderButtons.CollectionChanged += (s, e) => ShowHeaderButtons();
            Synchronize();
        }

        /// <summary>The header's buttons show their custom header buttons as they are now (when the strip is built, and as they change, e.g. on activation).</summary>
        void ShowHeaderButtons()
        {
            if (strip == null || strip.IsDisposed) return;
            foreach (ToolStripItem t in strip.Items)
                if (t.Tag is CustomHeaderButton b) { t.Text = b.Caption; t.Visible = b.Visible; t.Enabled = b.Enabled; t.Image = b.ImageOptions.Image; }
        }

        protected override void Update()
        {
            if (strip == null || strip.IsDisposed) return;
            foreach (ToolStripItem i in strip.Items.Cast<ToolStripItem>().ToArray()) i.Dispose();
            strip.Items.Clear();
            Form active = Manager.MdiParent.ActiveMdiChild;
            foreach (BaseDocument doc in Documents)
            {
                Form f = doc.Form;
                var tab = new ToolStripButton(f.Text) { Checked = f == active, Image = doc.Image, ImageScaling = ToolStripItemImageScaling.SizeToFit };
                tab.Click += (s, e) => f.Activate();
                strip.Items.Add(tab);
                if (DocumentProperties.AllowClose)
                {
                    var close = new ToolStripButton("\u00d7") { ToolTipText = "Close", Margin = new Padding(0, 1, 8, 2) };
                    close.Click += (s, e) => f.Close();
                    strip.Items.Add(close);
                }
                if (f == active && f.WindowState != FormWindowState.Maximized) f.WindowState = FormWindowState.Maximized;
            }
            foreach (CustomHeaderButton b in DocumentGroupProperties.CustomHeaderButtons)
            {
                CustomHeaderButton button = b;
                var t = new ToolStripButton { Alignment = ToolStripItemAlignment.Right, Tag = b };
                t.Click += (s, e) => CustomHeaderButtonClick?.Invoke(this, new CustomHeaderButtonEventArgs(button, ActiveDocument));
                strip.Items.Add(t);
            }
            ShowHeaderButtons();
            strip.Visible = Documents.Count > 0 && DocumentGroupProperties.ShowTabHeader;
        }
    }
}
