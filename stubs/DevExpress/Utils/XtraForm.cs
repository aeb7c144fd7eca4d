// Stand-in for DevExpress.XtraEditors XtraForm, XtraUserControl, XtraMessageBox and the Xtra file dialogs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        readonly Form form;
        public FormIconOptions(Form form) { this.form = form; }
        public Icon Icon { get => form.Icon; set { if (value != null) form.Icon = value; } }
        public bool ShowIcon { get => form.ShowIcon; set => form.ShowIcon = value; }
        public Image Image { get; set; }
    }

    /// <summary>A WinForms Form with an Appearance and look and feel.</summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormIconOptions IconOptions { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public bool AllowFormSkin { get; set; } = true;
        public DefaultBoolean AllowMdiBar { get; set; }
        public FormShowMode ShowMode { get; set; }
    }

    public enum FormShowMode { Default, AfterInitialization }

    /// <summary>A WinForms UserControl with an Appearance and look and feel.</summary>
    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
    }

    /// <summary>Message box: shown by the WinForms MessageBox.</summary>
    public static class XtraMessageBox
    {
        public static bool AllowCustomLookAndFeel { get; set; }
        public static DefaultBoolean AllowHtmlText { get; set; }
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text, caption, buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text);
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text, caption);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text, caption, buttons);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
    }

    /// <summary>File dialog component over a WinForms FileDialog.</summary>
    public abstract class XtraFileDialogBase : Component
    {
        protected abstract FileDialog Dialog { get; }
        public string FileName { get => Dialog.FileName; set => Dialog.FileName = value ?? ""; }
        public string[] FileNames => Dialog.FileNames;
        public string Filter { get => Dialog.Filter; set => Dialog.Filter = value; }
        public int FilterIndex { get => Dialog.FilterIndex; set => Dialog.FilterIndex = value; }
        public string Title { get => Dialog.Title; set => Dialog.Title = value; }
        public string InitialDirectory { get => Dialog.InitialDirectory; set => Dialog.InitialDirectory = value; }
        public string DefaultExt { get => Dialog.DefaultExt; set => Dialog.DefaultExt = value; }
        public bool AddExtension { get => Dialog.AddExtension; set => Dialog.AddExtension = value; }
        public bool CheckFileExists { get => Dialog.CheckFileExists; set => Dialog.CheckFileExists = value; }
        public bool CheckPathExists { get => Dialog.CheckPathExists; set => Dialog.CheckPathExists = value; }
        public bool RestoreDirectory { get => Dialog.RestoreDirectory; set => Dialog.RestoreDirectory = value; }
        public DialogResult ShowDialog() => Dialog.ShowDialog();
        public DialogResult ShowDialog(IWin32Window owner) => Dialog.ShowDialog(owner);
        protected override void Dispose(bool disposing) { if (disposing) Dialog.Dispose(); base.Dispose(disposing); }
    }

    public class XtraOpenFileDialog : XtraFileDialogBase
    {
        readonly OpenFileDialog dialog = new OpenFileDialog();
        public XtraOpenFileDialog() { }
        public XtraOpenFileDialog(IContainer container) { container?.Add(this); }
        protected override FileDialog Dialog => dialog;
        public bool Multiselect { get => dialog.Multiselect; set => dialog.Multiselect = value; }
    }

    public class XtraSaveFileDialog : XtraFileDialogBase
    {
        readonly SaveFileDialog dialog = new SaveFileDialog();
        public XtraSaveFileDialog() { }
        public XtraSaveFileDialog(IContainer container) { container?.Add(this); }
        protected override FileDialog Dialog => dialog;
        public bool OverwritePrompt { get => dialog.OverwritePrompt; set => dialog.OverwritePrompt = value; }
    }
}
