// Stand-in for the shared DevExpress.XtraEditors bases: BaseControl, BaseStyleControl, BaseEdit, RepositoryItem, the editor registry and base event args.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public ChangingEventArgs(object oldValue, object newValue, bool cancel) : this(oldValue, newValue) { Cancel = cancel; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);
}

namespace DevExpress.XtraEditors
{
    /// <summary>Something whose appearance editors may take (a layout control or style controller).</summary>
    public interface IStyleController
    {
        AppearanceObject Appearance { get; }
    }

    /// <summary>Base of every DX control: tool tips and look and feel.</summary>
    public class BaseControl : Control, ISupportInitialize
    {
        static readonly ErrorProvider errors = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        string toolTip = "", toolTipTitle = "";
        SuperToolTip superTip;
        ToolTipController toolTipController;

        public BaseControl() { LookAndFeel = new UserLookAndFeel(this); }

        public virtual string ToolTip { get => toolTip; set { toolTip = value ?? ""; UpdateToolTip(); } }
        public virtual string ToolTipTitle { get => toolTipTitle; set { toolTipTitle = value ?? ""; UpdateToolTip(); } }
        public ToolTipIconType ToolTipIconType { get; set; }
        public virtual SuperToolTip SuperTip { get => superTip; set { superTip = value; UpdateToolTip(); } }
        public bool AllowHtmlTextInToolTip { get; set; }
        public virtual ToolTipController ToolTipController
        {
            get => toolTipController;
            set { toolTipController = value; value?.AddClientControl(this); UpdateToolTip(); }
        }
        public UserLookAndFeel LookAndFeel { get; }
        public virtual IStyleController StyleController { get; set; }
        public IDXMenuManager MenuManager { get; set; }
        /// <summary>In a layout control the control keeps its preferred width instead of filling the item.</summary>
        public bool AutoSizeInLayoutControl { get; set; }

        /// <summary>Text of the error icon shown beside the control: a grid's in-place editor shows it on its left, in the grid (on its right it fell outside a grid's last column).</summary>
        public virtual string ErrorText { get => errors.GetError(this); set { if (Parent is DataGridView) errors.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft); errors.SetError(this, value ?? ""); } }

        protected virtual void UpdateToolTip()
        {
            var c = toolTipController ?? ToolTipController.DefaultController;
            string text = superTip != null && !superTip.IsEmpty ? superTip.GetBody() : toolTip;
            string title = superTip != null && !superTip.IsEmpty ? superTip.GetTitle() : toolTipTitle;
            c.SetToolTip(this, text, title);
            foreach (Control child in Controls) c.SetToolTip(child, text, title);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (toolTip.Length > 0 || superTip != null) UpdateToolTip();
        }

        /// <summary>Passes keyboard and mouse events of an inner WinForms control on as this control's own.</summary>
        protected void ForwardEvents(Control inner)
        {
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            inner.MouseClick += (s, e) => OnMouseClick(e);
            inner.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
            inner.MouseWheel += (s, e) => OnMouseWheel(e);
            inner.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
        }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    /// <summary>A control with an Appearance that sets its colours and font.</summary>
    public class BaseStyleControl : BaseControl
    {
        BorderStyles borderStyle;
        public BaseStyleControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => OnAppearanceChanged();
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }
        public AppearanceObject Appearance { get; }
        public virtual BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; Invalidate(); } }
        protected virtual void OnAppearanceChanged() { Appearance.ApplyTo(this); Invalidate(); }

        protected void DrawBorder(Graphics g, Rectangle r)
        {
            if (BorderStyle == BorderStyles.NoBorder) return;
            if (BorderStyle == BorderStyles.Style3D) ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
            else ControlPaint.DrawBorder(g, r, Appearance.Options.UseBorderColor ? Appearance.BorderColor : SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>
    /// Base of every editor: holds EditValue and the Properties (repository item) whose events it raises with itself as sender.
    /// Derived editors show the value in inner WinForms controls and call ParseEditValue / SetEditValueCore on user input.
    /// </summary>
    public class BaseEdit : BaseControl
    {
        RepositoryItem properties;
        object editValue;
        int updateCount;

        public BaseEdit() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }

        public virtual string EditorTypeName => "BaseEdit";

        protected virtual RepositoryItem CreateRepositoryItem() => EditorRegistrationInfo.Default.CreateRepositoryItem(EditorTypeName) ?? new RepositoryItem();

        public RepositoryItem Properties
        {
            get { if (properties == null) SetProperties(CreateRepositoryItem()); return properties; }
        }

        /// <summary>Binds this editor to a repository item (in-place editors share the column's item).</summary>
        protected internal virtual void SetProperties(RepositoryItem item)
        {
            if (properties != null) properties.PropertiesChanged -= PropertiesChangedHandler;
            properties = item;
            item.OwnerEdit = this;
            item.PropertiesChanged += PropertiesChangedHandler;
            OnPropertiesChanged();
        }
        void PropertiesChangedHandler(object s, EventArgs e) { if (!IsDisposed) OnPropertiesChanged(); }

        public virtual object EditValue { get => editValue; set => SetEditValueCore(value); }
        public object OldEditValue { get; private set; }
        public bool IsModified { get; set; }
        public bool IsLoading { get; private set; }
        public virtual bool ReadOnly { get => Properties.ReadOnly; set => Properties.ReadOnly = value; }
        public BorderStyles BorderStyle { get => Properties.BorderStyle; set { Properties.BorderStyle = value; Invalidate(); } }
        public virtual bool IsEditorActive => ContainsFocus;
        /// <summary>Enter moves the focus to the next control.</summary>
        public bool EnterMoveNextControl { get; set; }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (EnterMoveNextControl && keyData == Keys.Enter && Parent != null)
                return Parent.SelectNextControl(this, true, true, true, true);
            return base.ProcessDialogKey(keyData);
        }

        public event EventHandler EditValueChanged { add => Properties.EditValueChanged += value; remove => Properties.EditValueChanged -= value; }
        public event ChangingEventHandler EditValueChanging { add => Properties.EditValueChanging += value; remove => Properties.EditValueChanging -= value; }
        public event CustomDisplayTextEventHandler CustomDisplayText { add => Properties.CustomDisplayText += value; remove => Properties.CustomDisplayText -= value; }
        public event ConvertEditValueEventHandler ParseEditValue { add => Properties.ParseEditValue += value; remove => Properties.ParseEditValue -= value; }
        public event ConvertEditValueEventHandler FormatEditValue { add => Properties.FormatEditValue += value; remove => Properties.FormatEditValue -= value; }

        /// <summary>Asks EditValueChanging, stores the value, refreshes the display and raises EditValueChanged. False when cancelled.</summary>
        protected virtual bool SetEditValueCore(object value)
        {
            if (Equals(value, editValue) && (value == null || value.GetType() == editValue?.GetType())) return true;
            var args = new ChangingEventArgs(editValue, value);
            if (updateCount == 0 && !IsLoading) Properties.RaiseEditValueChanging(this, args);
            if (args.Cancel) { UpdateDisplay(); return false; }
            OldEditValue = editValue;
            editValue = args.NewValue;
            IsModified = true;
            UpdateDisplay();
            if (updateCount == 0 && !IsLoading) OnEditValueChanged();
            return true;
        }

        protected virtual void OnEditValueChanged() => Properties.RaiseEditValueChanged(this, EventArgs.Empty);
        protected virtual void OnPropertiesChanged() { if (properties != null) UpdateDisplay(); }

        /// <summary>Shows EditValue in the inner controls.</summary>
        protected virtual void UpdateDisplay() { base.Text = DisplayText; Invalidate(); }

        public virtual string DisplayText => Properties.GetDisplayText(EditValue);

        /// <summary>Turns typed text into a value: ParseEditValue handlers first, then ExtractParsedValue.</summary>
        protected object ParseText(object text)
        {
            var e = new ConvertEditValueEventArgs(text);
            Properties.RaiseParseEditValue(this, e);
            return e.Handled ? e.Value : ExtractParsedValue(e);
        }

        protected virtual object ExtractParsedValue(ConvertEditValueEventArgs e)
            => e.Value is string s && s.Length == 0 && Properties.AllowNullInput == DefaultBoolean.True ? null : Properties.ParseValue(e.Value); // emptied text is "" unless null input is allowed

        public override string Text { get => DisplayText; set => EditValue = value; }

        public virtual bool DoValidate() { var e = new CancelEventArgs(); OnValidating(e); if (!e.Cancel) OnValidated(EventArgs.Empty); return !e.Cancel; }
        public virtual void Reset() => EditValue = null;
        public virtual void SelectAll() { }
        public virtual void SendKey(object message, KeyEventArgs e) { }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) UpdateDisplay(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public override void BeginInit() { IsLoading = true; Properties.BeginInit(); }
        public override void EndInit() { Properties.EndInit(); IsLoading = false; UpdateDisplay(); }

        public virtual ViewInfo.BaseEditViewInfo GetViewInfo() => new ViewInfo.BaseEditViewInfo(Properties) { Bounds = ClientRectangle, EditValue = EditValue, DisplayText = DisplayText };

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); UpdateDisplay(); }
        protected override void OnClick(EventArgs e) { base.OnClick(e); Properties.RaiseClick(this, e); }

        /// <summary>Applies the repository item's Appearance (or AppearanceDisabled / AppearanceReadOnly) to an inner control.</summary>
        protected void ApplyAppearance(Control target)
        {
            var a = !Enabled && Properties.AppearanceDisabled.Options.UseBackColor | Properties.AppearanceDisabled.Options.UseForeColor ? Properties.AppearanceDisabled
                : ReadOnly && Properties.AppearanceReadOnly.Options.UseBackColor ? Properties.AppearanceReadOnly : Properties.Appearance;
            if (target != this) { target.BackColor = Properties.Appearance.GetBackColor(SystemColors.Window); target.ForeColor = Properties.Appearance.GetForeColor(SystemColors.WindowText); }
            a.ApplyTo(target);
            if (Properties.Appearance.Options.UseFont) target.Font = Properties.Appearance.Font;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's settings and events; shared by the editors (also in-place grid editors) made from it.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        int updateCount;

        public RepositoryItem()
        {
            foreach (var a in new[] { Appearance, AppearanceDisabled, AppearanceFocused, AppearanceReadOnly }) a.Changed += (s, e) => OnPropertiesChanged();
            DisplayFormat.Changed += (s, e) => OnPropertiesChanged();
        }

        public virtual string EditorTypeName => "BaseEdit";
        public BaseEdit OwnerEdit { get; internal set; }
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public virtual bool ReadOnly { get => readOnly; set { readOnly = value; OnPropertiesChanged(); } }
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public virtual string NullText { get; set; } = "";
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public bool IsLoading { get; private set; }

        public event EventHandler PropertiesChanged;
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event ConvertEditValueEventHandler ParseEditValue;
        public event ConvertEditValueEventHandler FormatEditValue;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event CancelEventHandler Validating;

        protected internal virtual void RaiseEditValueChanged(object sender, EventArgs e) => EditValueChanged?.Invoke(sender, e);
        protected internal virtual void RaiseEditValueChanging(object sender, ChangingEventArgs e) => EditValueChanging?.Invoke(sender, e);
        protected internal void RaiseParseEditValue(object sender, ConvertEditValueEventArgs e) => ParseEditValue?.Invoke(sender, e);
        protected internal void RaiseFormatEditValue(object sender, ConvertEditValueEventArgs e) => FormatEditValue?.Invoke(sender, e);
        protected internal void RaiseClick(object sender, EventArgs e) => Click?.Invoke(sender, e);
        protected internal void RaiseDoubleClick(object sender, EventArgs e) => DoubleClick?.Invoke(sender, e);
        protected internal void RaiseEnter(object sender, EventArgs e) => Enter?.Invoke(sender, e);
        protected internal void RaiseLeave(object sender, EventArgs e) => Leave?.Invoke(sender, e);
        protected internal void RaiseKeyDown(object sender, KeyEventArgs e) => KeyDown?.Invoke(sender, e);
        protected internal void RaiseKeyUp(object sender, KeyEventArgs e) => KeyUp?.Invoke(sender, e);
        protected internal void RaiseKeyPress(object sender, KeyPressEventArgs e) => KeyPress?.Invoke(sender, e);
        protected internal void RaiseMouseDown(object sender, MouseEventArgs e) => MouseDown?.Invoke(sender, e);
        protected internal void RaiseMouseUp(object sender, MouseEventArgs e) => MouseUp?.Invoke(sender, e);
        protected internal void RaiseValidating(object sender, CancelEventArgs e) => Validating?.Invoke(sender, e);

        /// <summary>Text shown for a value: NullText when empty, else DisplayFormat, then CustomDisplayText handlers.</summary>
        public virtual string GetDisplayText(object editValue) => GetDisplayText(DisplayFormat, editValue);

        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            var f = new ConvertEditValueEventArgs(editValue);
            FormatEditValue?.Invoke(OwnerEdit ?? (object)this, f);
            if (f.Handled) editValue = f.Value;
            string text = editValue == null || editValue is DBNull ? NullText : (format ?? DisplayFormat).GetDisplayText(editValue);
            if (CustomDisplayText != null)
            {
                var e = new CustomDisplayTextEventArgs(editValue, text);
                CustomDisplayText(OwnerEdit ?? (object)this, e);
                text = e.DisplayText;
            }
            return text ?? "";
        }

        /// <summary>Value parsed from typed text (overridden by editors with typed values).</summary>
        protected internal virtual object ParseValue(object text) => text;

        /// <summary>A new editor bound to this item (used for in-place editing).</summary>
        public virtual BaseEdit CreateEditor()
        {
            var edit = EditorRegistrationInfo.Default.CreateEditor(EditorTypeName);
            edit.SetProperties(this);
            return edit;
        }

        public virtual void Assign(RepositoryItem item)
        {
            BeginUpdate();
            readOnly = item.readOnly; AutoHeight = item.AutoHeight; NullText = item.NullText; AllowNullInput = item.AllowNullInput; BorderStyle = item.BorderStyle;
            Appearance.Assign(item.Appearance); AppearanceDisabled.Assign(item.AppearanceDisabled); AppearanceReadOnly.Assign(item.AppearanceReadOnly);
            DisplayFormat.Assign(item.DisplayFormat); EditFormat.Assign(item.EditFormat);
            EditValueChanged = item.EditValueChanged; EditValueChanging = item.EditValueChanging; CustomDisplayText = item.CustomDisplayText;
            ParseEditValue = item.ParseEditValue; FormatEditValue = item.FormatEditValue;
            EndUpdate();
        }

        public void BeginInit() { IsLoading = true; }
        public void EndInit() { IsLoading = false; OnPropertiesChanged(); }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnPropertiesChanged(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        protected internal virtual void OnPropertiesChanged() { if (updateCount == 0 && !IsLoading) PropertiesChanged?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Repository items kept by a grid, tree list or bar manager.</summary>
    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) => base.AddRange(items);
        public RepositoryItem this[string name] => Find(i => i.Name == name);
    }

    public class PersistentRepository : Component
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) { container?.Add(this); }
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item) { Item = item; }
        public RepositoryItem Item { get; }
        public Rectangle Bounds { get; set; }
        public object EditValue { get; set; }
        public string DisplayText { get; set; }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter { }
}

namespace DevExpress.XtraEditors.Registrator
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; }
        public string RegisterMethodName { get; }
    }

    /// <summary>Names an editor and its repository item so either can be made from the editor name.</summary>
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, Drawing.BaseEditPainter painter, bool designTimeVisible, Image image = null, Type accessibleType = null)
        { Name = name; EditorType = editorType; PropertiesType = propertiesType; ViewInfoType = viewInfoType; Painter = painter; DesignTimeVisible = designTimeVisible; Image = image; AccessibleType = accessibleType; }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, Drawing.BaseEditPainter painter, bool designTimeVisible, Image image)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, image, null) { }
        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public Drawing.BaseEditPainter Painter { get; }
        public bool DesignTimeVisible { get; }
        public Image Image { get; }
        public Type AccessibleType { get; }
    }

    public class EditorClassInfoCollection : System.Collections.ObjectModel.KeyedCollection<string, EditorClassInfo>
    {
        protected override string GetKeyForItem(EditorClassInfo item) => item.Name;
        public new void Add(EditorClassInfo info) { if (Contains(info.Name)) Remove(info.Name); base.Add(info); }
    }

    /// <summary>
    /// The editor registry. Built-in editors need no entry: editor name "X" maps to DevExpress.XtraEditors.X
    /// and DevExpress.XtraEditors.Repository.RepositoryItemX.
    /// </summary>
    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();
        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        static Type Builtin(string fullName) => typeof(EditorRegistrationInfo).Assembly.GetType(fullName);

        /// <summary>Built-in editors whose repository item is not named RepositoryItem + editor name.</summary>
        static readonly Dictionary<string, string> itemNames = new Dictionary<string, string>
        { ["ComboBoxEdit"] = "ComboBox", ["ImageComboBoxEdit"] = "ImageComboBox", ["ProgressBarControl"] = "ProgressBar", ["TrackBarControl"] = "TrackBar", ["ZoomTrackBarControl"] = "ZoomTrackBar", ["PopupBaseEdit"] = "PopupBase" };

        public RepositoryItem CreateRepositoryItem(string editorName)
        {
            Type t = Editors.Contains(editorName) ? Editors[editorName].PropertiesType : Builtin("DevExpress.XtraEditors.Repository.RepositoryItem" + (itemNames.TryGetValue(editorName, out var n) ? n : editorName));
            return t == null ? null : (RepositoryItem)Activator.CreateInstance(t);
        }

        public BaseEdit CreateEditor(string editorName)
        {
            Type t = Editors.Contains(editorName) ? Editors[editorName].EditorType : Builtin("DevExpress.XtraEditors." + editorName);
            return t == null ? new BaseEdit() : (BaseEdit)Activator.CreateInstance(t);
        }
    }
}
