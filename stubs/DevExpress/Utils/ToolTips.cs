// Stand-in for DevExpress.Utils tool tips (SuperToolTip, ToolTipController and their items), shown through a WinForms ToolTip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipItemImageOptions { public Image Image { get; set; } public int ImageIndex { get; set; } = -1; public Svg.SvgImage SvgImage { get; set; } }

    public abstract class BaseToolTipItem
    {
        public int LeftIndent { get; set; }
        public virtual string GetText() => "";
    }

    public class ToolTipItem : BaseToolTipItem
    {
        public string Text { get; set; } = "";
        public Image Image { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions();
        public bool AllowHtmlText { get; set; }
        public override string GetText() => Text;
    }

    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : BaseToolTipItem { public override string GetText() => "----"; }

    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        public ToolTipItem Add(string text) { var i = new ToolTipItem { Text = text }; Add(i); return i; }
        public ToolTipTitleItem AddTitle(string text) { var i = new ToolTipTitleItem { Text = text }; Add(i); return i; }
        public ToolTipSeparatorItem AddSeparator() { var i = new ToolTipSeparatorItem(); Add(i); return i; }
    }

    public class ToolTipSetupItem { public string Text { get; set; } = ""; public Image Image { get; set; } public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions(); }

    public class SuperToolTipSetupArgs
    {
        public SuperToolTipSetupArgs() { }
        public ToolTipSetupItem Title { get; set; } = new ToolTipSetupItem();
        public ToolTipSetupItem Contents { get; set; } = new ToolTipSetupItem();
        public ToolTipSetupItem Footer { get; set; } = new ToolTipSetupItem();
        public bool ShowFooterSeparator { get; set; }
        public bool AllowHtmlText { get; set; }
    }

    /// <summary>Rich tool tip: a list of title, text and separator items.</summary>
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public DefaultBoolean AllowHtmlText { get; set; } = DefaultBoolean.Default;
        public int MaxWidth { get; set; }
        public object Tag { get; set; }
        public bool IsEmpty => Items.Count == 0;

        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (!string.IsNullOrEmpty(args.Title?.Text)) Items.Add(new ToolTipTitleItem { Text = args.Title.Text, Image = args.Title.Image });
            if (!string.IsNullOrEmpty(args.Contents?.Text)) Items.Add(new ToolTipItem { Text = args.Contents.Text, Image = args.Contents.Image ?? args.Contents.ImageOptions.Image });
            if (!string.IsNullOrEmpty(args.Footer?.Text)) { if (args.ShowFooterSeparator) Items.AddSeparator(); Items.Add(new ToolTipTitleItem { Text = args.Footer.Text }); }
        }

        /// <summary>Title of the first title item (shown as the tool tip caption).</summary>
        public string GetTitle() => Items.OfType<ToolTipTitleItem>().Select(i => i.Text).FirstOrDefault() ?? "";

        /// <summary>All non-title item texts, one per line.</summary>
        public string GetBody() => string.Join(Environment.NewLine, Items.Where(i => !(i is ToolTipTitleItem) || i != Items.OfType<ToolTipTitleItem>().FirstOrDefault()).Select(i => i.GetText()));

        public override string ToString() { string t = GetTitle(), b = GetBody(); return t.Length == 0 ? b : b.Length == 0 ? t : t + Environment.NewLine + b; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public ToolTipControlInfo(object obj, string text, bool immediateToolTip, ToolTipIconType iconType) : this(obj, text) { ImmediateToolTip = immediateToolTip; IconType = iconType; }
        public object Object { get; set; }
        public string Text { get; set; } = "";
        public string Title { get; set; } = "";
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipIconType IconType { get; set; }
        public bool HideHintOnMouseMove { get; set; }
        public bool ImmediateToolTip { get; set; }
        public bool AllowHtmlText { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object obj, ToolTipControlInfo info, Point position)
        { SelectedControl = control; SelectedObject = obj; Info = info; ControlMousePosition = position; }
        public Control SelectedControl { get; }
        public object SelectedObject { get; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Shows tool tips for its client controls and asks GetActiveObjectInfo what to show under the mouse.</summary>
    public class ToolTipController : Component
    {
        static ToolTipController defaultController;
        public static ToolTipController DefaultController => defaultController ?? (defaultController = new ToolTipController());

        readonly ToolTip tip = new ToolTip();
        readonly Dictionary<Control, string[]> staticTips = new Dictionary<Control, string[]>();
        readonly HashSet<Control> hooked = new HashSet<Control>();
        object currentObject;

        public ToolTipController() { tip.AutoPopDelay = 5000; tip.InitialDelay = 500; }
        public ToolTipController(IContainer container) : this() { container?.Add(this); }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public int AutoPopDelay { get => tip.AutoPopDelay; set => tip.AutoPopDelay = value; }
        public int InitialDelay { get => tip.InitialDelay; set => tip.InitialDelay = value; }
        public int ReshowDelay { get => tip.ReshowDelay; set => tip.ReshowDelay = value; }
        public bool Active { get => tip.Active; set => tip.Active = value; }
        public DefaultBoolean CloseOnClick { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public bool AllowHtmlText { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipAnchor ToolTipAnchor { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipIconType IconType { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Plain text tip for a control (the control's ToolTip / SuperTip).</summary>
        public void SetToolTip(Control control, string text, string title = null)
        {
            if (control == null) return;
            if (string.IsNullOrEmpty(text) && string.IsNullOrEmpty(title)) { staticTips.Remove(control); return; }
            staticTips[control] = new[] { text ?? "", title ?? "" };
            // Mono's ToolTip.SetToolTip keeps every control it is given for good (and looks each up in
            // that list): the tip is shown here on hover instead, and a disposed control is let go.
            if (!hooked.Add(control)) return;
            control.MouseHover += (s, e) => { if (Active && staticTips.TryGetValue(control, out string[] t)) { tip.ToolTipTitle = t[1]; tip.Show(t[0], control, 0, control.Height, AutoPopDelay); } };
            control.MouseLeave += (s, e) => tip.Hide(control);
            control.Disposed += (s, e) => { staticTips.Remove(control); hooked.Remove(control); };
        }

        public void SetSuperTip(Control control, SuperToolTip superTip) => SetToolTip(control, superTip?.GetBody(), superTip?.GetTitle());

        /// <summary>Routes mouse moves of <paramref name="mouseSource"/> (default: the control itself) to GetActiveObjectInfo.</summary>
        public void AddClientControl(Control control, Control mouseSource = null)
        {
            if (control == null) return;
            mouseSource = mouseSource ?? control;
            mouseSource.MouseMove += (s, e) => OnClientMouseMove(control, mouseSource, e.Location);
            mouseSource.MouseLeave += (s, e) => HideHint();
            mouseSource.MouseDown += (s, e) => { if (CloseOnClick == DefaultBoolean.True) HideHint(); };
        }

        public void RemoveClientControl(Control control) => staticTips.Remove(control);

        void OnClientMouseMove(Control control, Control mouseSource, Point p)
        {
            if (GetActiveObjectInfo == null) return;
            Point cp = control == mouseSource ? p : control.PointToClient(mouseSource.PointToScreen(p));
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, cp);
            GetActiveObjectInfo(this, args);
            var info = args.Info;
            if (info == null) { HideHint(mouseSource); return; }
            if (Equals(info.Object, currentObject) && !info.HideHintOnMouseMove) return;
            currentObject = info.Object;
            string title = info.SuperTip != null ? info.SuperTip.GetTitle() : info.Title;
            string text = info.SuperTip != null ? info.SuperTip.GetBody() : info.Text;
            if (string.IsNullOrEmpty(text) && string.IsNullOrEmpty(title)) { HideHint(mouseSource); return; }
            tip.ToolTipTitle = title ?? "";
            tip.ToolTipIcon = info.IconType == ToolTipIconType.Error ? ToolTipIcon.Error : info.IconType == ToolTipIconType.Warning || info.IconType == ToolTipIconType.Exclamation ? ToolTipIcon.Warning
                : info.IconType == ToolTipIconType.None ? ToolTipIcon.None : ToolTipIcon.Info;
            tip.Show(text ?? "", mouseSource, p.X + 12, p.Y + 18, AutoPopDelay);
        }

        public void ShowHint(ToolTipControlInfo info, Control control = null)
        {
            control = control ?? Form.ActiveForm;
            if (control == null || info == null) return;
            Point p = control.PointToClient(Cursor.Position);
            tip.ToolTipTitle = info.SuperTip?.GetTitle() ?? info.Title ?? "";
            tip.Show(info.SuperTip?.GetBody() ?? info.Text ?? "", control, p.X + 12, p.Y + 18, AutoPopDelay);
        }

        public void HideHint() { currentObject = null; foreach (var c in staticTips.Keys) tip.Hide(c); }
        void HideHint(Control c) { if (currentObject != null) { currentObject = null; tip.Hide(c); } }

        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }
}
