// Stand-in for the DevExpress.XtraEditors navigator (NavigatorBase, its buttons and custom buttons): a strip of small buttons that moves through a list.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>What a navigator moves through (a grid view, a binding source).</summary>
    public interface INavigatableControl
    {
        int Position { get; set; }
        int RecordCount { get; }
        void DoAction(NavigatorButtonType type);
        bool IsActionEnabled(NavigatorButtonType type);
        event EventHandler NavigatableChanged;
    }

    public abstract class NavigatorButtonBase
    {
        bool visible = true, enabled = true;
        internal NavigatorBase Owner;
        public bool Visible { get => visible; set { visible = value; Owner?.RebuildButtons(); } }
        public bool Enabled { get => enabled; set { enabled = value; Owner?.UpdateButtons(); } }
        public string Hint { get; set; }
        public int ImageIndex { get; set; } = -1;
        public object Tag { get; set; }
        public abstract NavigatorButtonType ButtonType { get; }
        internal virtual string Glyph => Hint?.Length > 0 ? Hint.Substring(0, 1).ToUpper() : "?";
    }

    public class NavigatorButton : NavigatorButtonBase
    {
        readonly NavigatorButtonType type;
        public NavigatorButton(NavigatorButtonType type, string hint) { this.type = type; Hint = hint; }
        public override NavigatorButtonType ButtonType => type;
        internal override string Glyph
        {
            get
            {
                switch (type)
                {
                    case NavigatorButtonType.First: return "|\u25C4";
                    case NavigatorButtonType.PrevPage: return "\u25C4\u25C4";
                    case NavigatorButtonType.Prev: return "\u25C4";
                    case NavigatorButtonType.Next: return "\u25BA";
                    case NavigatorButtonType.NextPage: return "\u25BA\u25BA";
                    case NavigatorButtonType.Last: return "\u25BA|";
                    case NavigatorButtonType.Append: return "+";
                    case NavigatorButtonType.Remove: return "-";
                    case NavigatorButtonType.Edit: return "\u270E";
                    case NavigatorButtonType.EndEdit: return "\u2713";
                    case NavigatorButtonType.CancelEdit: return "\u2715";
                    default: return base.Glyph;
                }
            }
        }
    }

    public class NavigatorCustomButton : NavigatorButtonBase
    {
        public NavigatorCustomButton() { }
        public NavigatorCustomButton(int imageIndex) { ImageIndex = imageIndex; }
        public NavigatorCustomButton(int imageIndex, string hint) : this(imageIndex) { Hint = hint; }
        public NavigatorCustomButton(int index, int imageIndex, bool enabled, bool visible, string hint, object tag) { Index = index; ImageIndex = imageIndex; Enabled = enabled; Visible = visible; Hint = hint; Tag = tag; }
        public NavigatorCustomButton(NavigatorButtonType type, int imageIndex, bool enabled, bool visible, string hint, object tag) : this(-1, imageIndex, enabled, visible, hint, tag) { }
        public int Index { get; set; } = -1;
        public override NavigatorButtonType ButtonType => NavigatorButtonType.Custom;
    }

    public class NavigatorCustomButtons : List<NavigatorCustomButton>
    {
        internal NavigatorBase Owner;
        public void AddRange(NavigatorCustomButton[] buttons) { foreach (var b in buttons) b.Owner = Owner; base.AddRange(buttons); Owner?.RebuildButtons(); }
        public new void Add(NavigatorCustomButton b) { b.Owner = Owner; base.Add(b); Owner?.RebuildButtons(); }
    }

    /// <summary>The standard buttons of a navigator.</summary>
    public class NavigatorButtonCollection
    {
        public NavigatorButtonCollection(NavigatorBase owner)
        {
            All = new[] { First = new NavigatorButton(NavigatorButtonType.First, "First"), PrevPage = new NavigatorButton(NavigatorButtonType.PrevPage, "Previous page"),
                Prev = new NavigatorButton(NavigatorButtonType.Prev, "Previous"), Next = new NavigatorButton(NavigatorButtonType.Next, "Next"),
                NextPage = new NavigatorButton(NavigatorButtonType.NextPage, "Next page"), Last = new NavigatorButton(NavigatorButtonType.Last, "Last"),
                Append = new NavigatorButton(NavigatorButtonType.Append, "Append"), Remove = new NavigatorButton(NavigatorButtonType.Remove, "Delete"),
                Edit = new NavigatorButton(NavigatorButtonType.Edit, "Edit"), EndEdit = new NavigatorButton(NavigatorButtonType.EndEdit, "End edit"),
                CancelEdit = new NavigatorButton(NavigatorButtonType.CancelEdit, "Cancel edit") };
            foreach (var b in All) b.Owner = owner;
        }
        internal NavigatorButton[] All { get; }
        public NavigatorButton First { get; } public NavigatorButton PrevPage { get; } public NavigatorButton Prev { get; } public NavigatorButton Next { get; }
        public NavigatorButton NextPage { get; } public NavigatorButton Last { get; } public NavigatorButton Append { get; } public NavigatorButton Remove { get; }
        public NavigatorButton Edit { get; } public NavigatorButton EndEdit { get; } public NavigatorButton CancelEdit { get; }
        public object ImageList { get; set; }
        public event NavigatorButtonClickEventHandler ButtonClick;
        internal bool RaiseButtonClick(object sender, NavigatorButtonBase b) { var e = new NavigatorButtonClickEventArgs(b); ButtonClick?.Invoke(sender, e); return e.Handled; }
    }

    /// <summary>Navigator strip: standard buttons act on its INavigatableControl, custom buttons only raise ButtonClick.</summary>
    public class NavigatorBase : BaseControl
    {
        readonly FlowLayoutPanel strip = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Padding = Padding.Empty, Margin = Padding.Empty };
        readonly Label text = new Label { AutoSize = true, Margin = new Padding(4, 5, 4, 0) };
        INavigatableControl target;
        public NavigatorBase()
        {
            Buttons = new NavigatorButtonCollection(this);
            CustomButtons = new NavigatorCustomButtons { Owner = this };
            Controls.Add(strip);
            Height = 24;
            RebuildButtons();
        }
        public NavigatorButtonCollection Buttons { get; }
        public NavigatorCustomButtons CustomButtons { get; }
        public bool TextVisible { get; set; } = true;
        public string TextStringFormat { get; set; }
        public bool ShowToolTips { get; set; } = true;
        public event NavigatorButtonClickEventHandler ButtonClick { add => Buttons.ButtonClick += value; remove => Buttons.ButtonClick -= value; }

        public INavigatableControl NavigatableControl
        {
            get => target;
            set { if (target != null) target.NavigatableChanged -= OnTargetChanged; target = value; if (target != null) target.NavigatableChanged += OnTargetChanged; UpdateButtons(); }
        }
        void OnTargetChanged(object s, EventArgs e) => UpdateButtons();

        internal void RebuildButtons()
        {
            strip.SuspendLayout();
            foreach (Control c in strip.Controls.Cast<Control>().ToList()) { strip.Controls.Remove(c); if (c != text) c.Dispose(); }
            void add(NavigatorButtonBase b)
            {
                if (!b.Visible) return;
                var img = ImageCollection.GetImageListImage(Buttons.ImageList, b.ImageIndex);
                var btn = new Button { Tag = b, Text = img == null ? b.Glyph : "", Image = img, Width = 24, Height = 20, Margin = new Padding(1, 1, 0, 0), TabStop = false, FlatStyle = FlatStyle.Flat, Font = new Font(Font.FontFamily, 7f) };
                btn.FlatAppearance.BorderSize = 0;
                if (ShowToolTips && !string.IsNullOrEmpty(b.Hint)) ToolTipController.DefaultController.SetToolTip(btn, b.Hint);
                btn.Click += (s, e) => OnButtonClick(b);
                strip.Controls.Add(btn);
            }
            foreach (var b in Buttons.All.Take(6)) add(b);
            if (TextVisible) strip.Controls.Add(text);
            foreach (var b in Buttons.All.Skip(6)) add(b);
            foreach (var b in CustomButtons.OrderBy(b => b.Index)) add(b);
            strip.ResumeLayout();
            UpdateButtons();
        }

        internal void UpdateButtons()
        {
            int pos = target?.Position ?? -1, count = target?.RecordCount ?? 0;
            string fmt = TextStringFormat ?? DevExpress.XtraEditors.Controls.Localizer.Active.GetLocalizedString(DevExpress.XtraEditors.Controls.StringId.NavigatorTextStringFormat);
            try { text.Text = string.Format(fmt, pos + 1, count); } catch (FormatException) { text.Text = (pos + 1) + " / " + count; }
            foreach (Control c in strip.Controls)
                if (c.Tag is NavigatorButtonBase b) c.Enabled = b.Enabled && (b.ButtonType == NavigatorButtonType.Custom || target == null || target.IsActionEnabled(b.ButtonType));
        }

        protected virtual void OnButtonClick(NavigatorButtonBase b)
        {
            if (Buttons.RaiseButtonClick(this, b)) return;
            if (b.ButtonType != NavigatorButtonType.Custom) target?.DoAction(b.ButtonType);
            UpdateButtons();
        }
    }

    /// <summary>A navigator for any INavigatableControl.</summary>
    public class ControlNavigator : NavigatorBase { }
}
