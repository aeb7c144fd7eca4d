using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;

namespace QUAVORIX.FrontEnd.UserInterface.Debug
{
    /// <summary>
    /// Debug window (/dbg switch): shows the trace and journal lines as they are written. Lines
    /// written from other threads are marshalled to the window; the oldest lines are dropped
    /// beyond MaxLines.
    /// </summary>
    public class TraceForm : Form, ITraceOutput, IJournalOutput
    {
        private const int MaxLines = 2000;
        private readonly ListBox lines = new ListBox();

        public TraceForm()
        {
            Name = "TraceForm";
            Text = "Trace";
            Size = new Size(700, 400);
            ShowInTaskbar = true;
            lines.Dock = DockStyle.Fill;
            lines.Font = new Font(FontFamily.GenericMonospace, 8.5f);
            lines.HorizontalScrollbar = true;
            Controls.Add(lines);
        }

        private void AddLine(string prefix, string message)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, string>(AddLine), prefix, message);
                return;
            }
            lines.Items.Add(DateTime.Now.ToString("HH:mm:ss.fff ") + prefix + message);
            while (lines.Items.Count > MaxLines)
                lines.Items.RemoveAt(0);
            lines.TopIndex = lines.Items.Count - 1;
        }

        public void Log(string message) { AddLine("LOG ", message); }

        public void Trc(string message) { AddLine("TRC ", message); }

        public void JournalLine(string message) { AddLine("JRN ", message); }
    }
}
