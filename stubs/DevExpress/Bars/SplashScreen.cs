// Stand-in for DevExpress.XtraSplashScreen and DevExpress.XtraWaitForm: a wait form shown over its owner while work runs, with an animated progress panel.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Animation;

namespace DevExpress.XtraWaitForm
{
    /// <summary>A spinning wheel with a caption and a description.</summary>
    public class ProgressPanel : Control
    {
        readonly Timer timer = new Timer { Interval = 80 };
        int angle;
        bool autoHeight;

        public ProgressPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            timer.Tick += (s, e) => { angle = (angle + 30) % 360; Invalidate(); };
            Size = new Size(246, 66);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        public string Caption { get { return caption; } set { caption = value ?? ""; AdjustHeight(); Invalidate(); } }
        public string Description { get { return description; } set { description = value ?? ""; AdjustHeight(); Invalidate(); } }
        string caption = "Please Wait", description = "Loading ...";
        public bool ShowCaption { get; set; } = true;
        public bool ShowDescription { get; set; } = true;
        public int ImageHorzOffset { get; set; } = 20;
        public int BarAnimationElementThickness { get; set; } = 5;
        public WaitingAnimatorType WaitAnimationType { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
        public bool AutoHeight { get { return autoHeight; } set { autoHeight = value; AdjustHeight(); } }

        Font CaptionFont { get { return AppearanceCaption.Font ?? new Font(Font.FontFamily, 12f); } }
        Font DescriptionFont { get { return AppearanceDescription.Font ?? Font; } }

        void AdjustHeight()
        {
            if (!autoHeight) return;
            int h = TextRenderer.MeasureText(caption, CaptionFont).Height + (ShowDescription ? TextRenderer.MeasureText(description, DescriptionFont).Height : 0) + 12;
            Height = Math.Max(40, h);
        }

        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); timer.Enabled = Visible; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (Appearance.BackColor != Color.Empty && Appearance.BackColor.A > 0) using (var b = new SolidBrush(Appearance.BackColor)) g.FillRectangle(b, ClientRectangle);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            int d = Math.Min(32, Height - 8), x = ImageHorzOffset, y = (Height - d) / 2;
            for (int i = 0; i < 12; i++)
            {
                int alpha = 40 + ((i * 30 + 360 - angle) % 360) * 215 / 360;
                using (var p = new Pen(Color.FromArgb(alpha, SystemColors.Highlight), Math.Max(2, BarAnimationElementThickness / 2f)))
                {
                    double a = i * Math.PI / 6;
                    float cx = x + d / 2f, cy = y + d / 2f;
                    g.DrawLine(p, cx + (float)Math.Cos(a) * d / 4, cy + (float)Math.Sin(a) * d / 4, cx + (float)Math.Cos(a) * d / 2, cy + (float)Math.Sin(a) * d / 2);
                }
            }
            int tx = x + d + 12;
            Color fore = AppearanceCaption.ForeColor != Color.Empty ? AppearanceCaption.ForeColor : ForeColor;
            int ch = TextRenderer.MeasureText(caption, CaptionFont).Height;
            int top = ShowDescription ? (Height - ch - TextRenderer.MeasureText(description, DescriptionFont).Height) / 2 : (Height - ch) / 2;
            if (ShowCaption) TextRenderer.DrawText(g, caption, CaptionFont, new Point(tx, top), fore);
            if (ShowDescription) TextRenderer.DrawText(g, description, DescriptionFont, new Point(tx, top + ch), fore);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>The base of wait forms shown by a splash screen manager.</summary>
    public class WaitForm : DevExpress.XtraEditors.XtraForm
    {
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
        }

        public string Caption { get; private set; }
        public string Description { get; private set; }
        public virtual void SetCaption(string caption) { Caption = caption; }
        public virtual void SetDescription(string description) { Description = description; }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }
}

namespace DevExpress.XtraSplashScreen
{
    using DevExpress.XtraWaitForm;

    public enum ParentFormState { Locked, Unlocked }

    /// <summary>Shows a wait form centred over its parent form while long work runs, and closes it again.</summary>
    public class SplashScreenManager : Component
    {
        readonly Form parent;
        readonly Type formType;
        WaitForm form;

        public SplashScreenManager() { }
        public SplashScreenManager(Form parentForm, Type waitFormType, bool useFadeIn, bool useFadeOut)
        {
            parent = parentForm;
            formType = waitFormType;
        }
        public SplashScreenManager(Form parentForm, Type waitFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened) : this(parentForm, waitFormType, useFadeIn, useFadeOut) { }

        public int ClosingDelay { get; set; }
        public bool IsSplashFormVisible { get { return form != null && !form.IsDisposed && form.Visible; } }

        public void ShowWaitForm()
        {
            if (IsSplashFormVisible || formType == null) return;
            form = (WaitForm)Activator.CreateInstance(formType);
            if (parent != null && !parent.IsDisposed)
            {
                Rectangle r = parent.Visible ? parent.Bounds : Screen.FromControl(parent).WorkingArea;
                form.Location = new Point(r.Left + (r.Width - form.Width) / 2, r.Top + (r.Height - form.Height) / 2);
                parent.UseWaitCursor = true;
            }
            form.Show();
            form.Refresh();
        }

        public void CloseWaitForm()
        {
            if (form == null) return;
            if (ClosingDelay > 0 && form.Visible) { form.Refresh(); System.Threading.Thread.Sleep(Math.Min(ClosingDelay, 2000)); }
            form.Close();
            form.Dispose();
            form = null;
            if (parent != null && !parent.IsDisposed) parent.UseWaitCursor = false;
        }

        public void SetWaitFormCaption(string caption) { if (form != null) { form.SetCaption(caption); form.Refresh(); } }
        public void SetWaitFormDescription(string description) { if (form != null) { form.SetDescription(description); form.Refresh(); } }

        protected override void Dispose(bool disposing)
        {
            if (disposing) CloseWaitForm();
            base.Dispose(disposing);
        }
    }
}
