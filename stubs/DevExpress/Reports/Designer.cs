// Stand-in for DevExpress.XtraReports.UserDesigner: a plain designer window listing a report's bands and controls, where a label's text is changed and the layout saved through command handlers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner.Native;

namespace DevExpress.XtraReports.UserDesigner
{
    public enum ReportCommand { None, NewReport, NewReportWizard, OpenFile, SaveFile, SaveFileAs, SaveAll, Closing, Exit }
    [Flags] public enum CommandVisibility { None = 0, Verb = 1, Toolbar = 2, All = 3 }
    public enum ReportState { None, Opening, Opened, Changed, Saved, Closing }

    /// <summary>Takes over designer commands; the first handler that claims a command runs it.</summary>
    public interface ICommandHandler
    {
        void HandleCommand(ReportCommand command, object[] args);
        bool CanHandleCommand(ReportCommand command, ref bool useNextHandler);
    }

    /// <summary>Edits one report: a tree of its bands and controls and the text of the selected label.</summary>
    public class XRDesignPanel : Panel
    {
        readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 320, HideSelection = false };
        readonly TextBox text = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Enabled = false };
        readonly Button apply = new Button { Dock = DockStyle.Bottom, Height = 30, Enabled = false };
        readonly Label info = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(4) };
        XtraReport report;
        ReportState state;

        public XRDesignPanel()
        {
            ReportLocalizer loc = ReportLocalizer.Active;
            apply.Text = loc.GetLocalizedString(ReportStringId.UD_Capt_ApplyText);
            var right = new GroupBox { Dock = DockStyle.Fill, Text = loc.GetLocalizedString(ReportStringId.UD_Group_Properties) };
            right.Controls.Add(text);
            right.Controls.Add(apply);
            right.Controls.Add(info);
            Controls.Add(right);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(tree);
            tree.AfterSelect += (s, e) => ShowSelected();
            apply.Click += (s, e) => ApplyText();
        }

        public XtraReport Report { get { return report; } }
        public event EventHandler ReportStateChanged;

        public ReportState ReportState
        {
            get { return state; }
            set { state = value; ReportStateChanged?.Invoke(this, EventArgs.Empty); }
        }

        public void OpenReport(XtraReport report)
        {
            ReportState = ReportState.Opening;
            this.report = report;
            tree.BeginUpdate();
            tree.Nodes.Clear();
            if (report != null)
            {
                TreeNode root = tree.Nodes.Add(report.DisplayName ?? report.GetType().Name);
                root.Tag = report;
                foreach (Band band in report.Bands) AddNode(root.Nodes, band);
                root.Expand();
                foreach (TreeNode n in root.Nodes) n.Expand();
            }
            tree.EndUpdate();
            ReportState = ReportState.Opened;
        }

        static void AddNode(TreeNodeCollection nodes, XRControl c)
        {
            string title = string.IsNullOrEmpty(c.Name) ? c.GetType().Name : c.Name;
            if (c is XRLabel && !string.IsNullOrEmpty(c.Text)) title += " \u2013 \"" + c.Text + "\"";
            TreeNode n = nodes.Add(title + "  [" + c.GetType().Name + "]");
            n.Tag = c;
            foreach (XRControl child in c.Controls) AddNode(n.Nodes, child);
            if (c is DetailReportBand drb) foreach (Band b in drb.Bands) AddNode(n.Nodes, b);
            if (c is XRSubreport sr && sr.ReportSource != null) foreach (Band b in sr.ReportSource.Bands) AddNode(n.Nodes, b);
        }

        XRLabel Selected { get { return tree.SelectedNode?.Tag as XRLabel; } }

        void ShowSelected()
        {
            XRControl c = tree.SelectedNode?.Tag as XRControl;
            XRLabel label = Selected;
            bool editable = label != null && !(label is XRPageInfo) && label.DataBindings.Count == 0;
            text.Text = label?.Text ?? "";
            text.Enabled = apply.Enabled = editable;
            info.Text = c == null ? "" : string.Format("{0} ({1})  {2:0.##}, {3:0.##}  {4:0.##} x {5:0.##}", c.Name, c.GetType().Name, c.LeftF, c.TopF, c.WidthF, c.HeightF)
                + (label != null && label.DataBindings.Count > 0 ? "\n" + label.DataBindings[0].DataMember : "");
        }

        void ApplyText()
        {
            XRLabel label = Selected;
            if (label == null || label.Text == text.Text) return;
            label.Text = text.Text;
            tree.SelectedNode.Text = (string.IsNullOrEmpty(label.Name) ? label.GetType().Name : label.Name) + " \u2013 \"" + label.Text + "\"  [" + label.GetType().Name + "]";
            ReportState = ReportState.Changed;
        }
    }
}

namespace DevExpress.XtraReports.UserDesigner.Native
{
    /// <summary>The document window that holds one design panel.</summary>
    public class XRDesignPanelForm : Form
    {
        XRDesignPanel panel;
        public XRDesignPanelForm() { DesignPanel = new XRDesignPanel(); }

        public XRDesignPanel DesignPanel
        {
            get { return panel; }
            set
            {
                if (panel != null) Controls.Remove(panel);
                panel = value;
                if (panel == null) return;
                panel.Dock = DockStyle.Fill;
                Controls.Add(panel);
            }
        }
    }
}

namespace DevExpress.XtraReports.UserDesigner
{
    /// <summary>Runs the designer's commands through the registered handlers and keeps the open documents.</summary>
    public class XRDesignMdiController : Component
    {
        readonly List<ICommandHandler> handlers = new List<ICommandHandler>();
        readonly Dictionary<ReportCommand, CommandVisibility> visibility = new Dictionary<ReportCommand, CommandVisibility>();
        internal event EventHandler CommandVisibilityChanged;

        public XRDesignMdiController() { XtraTabbedMdiManager = new DocumentManager { View = new TabbedView() }; }
        public DocumentManager XtraTabbedMdiManager { get; private set; }
        public Form Form { get; internal set; }

        public XRDesignPanel ActiveDesignPanel
        {
            get { return (Form?.ActiveMdiChild as XRDesignPanelForm)?.DesignPanel ?? (Form?.MdiChildren.OfType<XRDesignPanelForm>().FirstOrDefault())?.DesignPanel; }
        }

        public void AddCommandHandler(ICommandHandler handler) { if (handler != null) handlers.Add(handler); }
        public void RemoveCommandHandler(ICommandHandler handler) { handlers.Remove(handler); }

        public void SetCommandVisibility(ReportCommand command, CommandVisibility v)
        {
            visibility[command] = v;
            CommandVisibilityChanged?.Invoke(this, EventArgs.Empty);
        }

        public CommandVisibility GetCommandVisibility(ReportCommand command)
        {
            CommandVisibility v;
            return visibility.TryGetValue(command, out v) ? v : CommandVisibility.All;
        }

        /// <summary>Opens a report in a new document window.</summary>
        public XRDesignPanel OpenReport(XtraReport report)
        {
            var doc = new XRDesignPanelForm { MdiParent = Form, Text = report?.DisplayName ?? report?.GetType().Name ?? "Report" };
            doc.DesignPanel.OpenReport(report);
            doc.FormClosing += (s, e) =>
            {
                if (doc.DesignPanel.ReportState != ReportState.Changed) return;
                DialogResult r = MessageBox.Show(doc, ReportLocalizer.Active.GetLocalizedString(ReportStringId.UD_Msg_ReportChanged), doc.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (r == DialogResult.Cancel) e.Cancel = true;
                else if (r == DialogResult.Yes) Exec(ReportCommand.SaveFile, doc.DesignPanel);
            };
            doc.Show();
            doc.WindowState = FormWindowState.Maximized;
            return doc.DesignPanel;
        }

        /// <summary>Runs a command: registered handlers first, the built-in action when none claims it.</summary>
        public void ExecCommand(ReportCommand command) { ExecCommand(command, new object[0]); }

        public void ExecCommand(ReportCommand command, object[] args) { Exec(command, ActiveDesignPanel, args); }

        void Exec(ReportCommand command, XRDesignPanel panel, params object[] args)
        {
            for (int i = handlers.Count - 1; i >= 0; i--)
            {
                bool useNext = true;
                if (handlers[i].CanHandleCommand(command, ref useNext))
                {
                    handlers[i].HandleCommand(command, args);
                    if (!useNext) return;
                }
            }
            DefaultCommand(command, panel);
        }

        void DefaultCommand(ReportCommand command, XRDesignPanel panel)
        {
            const string filter = "Report layout (*.repx)|*.repx|All files (*.*)|*.*";
            switch (command)
            {
                case ReportCommand.NewReport:
                case ReportCommand.NewReportWizard:
                    OpenReport(new XtraReport());
                    break;
                case ReportCommand.OpenFile:
                    using (var dlg = new OpenFileDialog { Filter = filter })
                        if (dlg.ShowDialog(Form) == DialogResult.OK)
                        {
                            XtraReport r = panel?.Report != null ? (XtraReport)Activator.CreateInstance(panel.Report.GetType()) : new XtraReport();
                            r.LoadLayout(dlg.FileName);
                            OpenReport(r);
                        }
                    break;
                case ReportCommand.SaveFile:
                case ReportCommand.SaveFileAs:
                    if (panel?.Report == null) break;
                    using (var dlg = new SaveFileDialog { Filter = filter, DefaultExt = "repx", FileName = panel.Report.GetType().Name + ".repx" })
                        if (dlg.ShowDialog(Form) == DialogResult.OK)
                        {
                            panel.Report.SaveLayout(dlg.FileName);
                            panel.ReportState = ReportState.Saved;
                        }
                    break;
                case ReportCommand.SaveAll:
                    foreach (XRDesignPanelForm f in Form.MdiChildren.OfType<XRDesignPanelForm>()) DefaultCommand(ReportCommand.SaveFile, f.DesignPanel);
                    break;
                case ReportCommand.Closing:
                case ReportCommand.Exit:
                    Form?.Close();
                    break;
            }
        }
    }

    /// <summary>The report designer window: a command bar over tabbed report documents.</summary>
    public class XRDesignForm : XtraForm
    {
        readonly ToolStrip commands = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };

        public XRDesignForm()
        {
            IsMdiContainer = true;
            Text = ReportLocalizer.Active.GetLocalizedString(ReportStringId.UD_Title);
            Size = new Size(1000, 700);
            DesignMdiController = new XRDesignMdiController { Form = this };
            DesignMdiController.XtraTabbedMdiManager.MdiParent = this;
            DesignMdiController.CommandVisibilityChanged += (s, e) => BuildCommands();
            Controls.Add(commands);
            BuildCommands();
        }

        public XRDesignMdiController DesignMdiController { get; private set; }

        public void OpenReport(XtraReport report) { DesignMdiController.OpenReport(report); }

        void BuildCommands()
        {
            commands.Items.Clear();
            ReportLocalizer loc = ReportLocalizer.Active;
            Add("New", ReportCommand.NewReport);
            Add("Wizard...", ReportCommand.NewReportWizard);
            Add(loc.GetLocalizedString(ReportStringId.UD_Capt_OpenReport), ReportCommand.OpenFile);
            Add(loc.GetLocalizedString(ReportStringId.UD_Capt_SaveReport), ReportCommand.SaveFile);
            Add(loc.GetLocalizedString(ReportStringId.UD_Capt_SaveReportAs), ReportCommand.SaveFileAs);
            Add("Save All", ReportCommand.SaveAll);
            Add("Close", ReportCommand.Exit);
        }

        void Add(string text, ReportCommand command)
        {
            if (DesignMdiController.GetCommandVisibility(command) == CommandVisibility.None) return;
            commands.Items.Add(new ToolStripButton(text, null, (s, e) => DesignMdiController.ExecCommand(command)));
        }
    }
}
