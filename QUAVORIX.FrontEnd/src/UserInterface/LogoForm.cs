using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// The screen shown while nobody is logged in: shop, till, version, clock and online state,
    /// the login button, the optional logo buttons (presence control, drawer counts, tables
    /// overview), plug-in function buttons and the exit button. Every press is raised as Event.
    /// </summary>
    public class LogoForm : Form, ILogoForm
    {
        public event LogoUserEvent Event;

        private readonly Label lblVersion = new Label();
        private readonly Label lblShop = new Label();
        private readonly Label lblTill = new Label();
        private readonly Label lblOffline = new Label();
        private readonly Label lblTraining = new Label();
        private readonly Label lblInitialization = new Label();
        private readonly Label lblDateTime = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
        private readonly Button btnLogin = new Button();
        private readonly Button btnExit = new Button();
        private readonly Dictionary<LogoUserEvents, Button> logoButtons = new Dictionary<LogoUserEvents, Button>();
        private readonly List<Button> functionButtons = new List<Button>();
        private readonly Timer timerClock = new Timer();
        private bool online;
        private bool? p2pOnline;

        /// <summary>
        /// Builds the form over the whole application area.
        /// </summary>
        public static LogoForm CreateForm()
        {
            return new LogoForm();
        }

        public LogoForm()
        {
            Name = "LogoForm";
            Text = "QUAVORIX FrontEnd";
            FormBorderStyle = UserInterfaceHelper.ShowFormBorders ? FormBorderStyle.FixedSingle : FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = UserInterfaceHelper.ApplicationArea;
            BackColor = Color.DarkBlue;
            ForeColor = Color.White;
            Font = new Font("Tahoma", 12f, FontStyle.Bold);

            AddLabel(lblVersion, 20, Trl.T("Version {0}", Application.ProductVersion));
            AddLabel(lblShop, 50, "");
            AddLabel(lblTill, 80, "");
            AddLabel(lblTraining, 110, Trl.T("Training"));
            lblTraining.ForeColor = Color.Yellow;
            lblTraining.Visible = false;
            AddLabel(lblOffline, 140, Trl.T("Offline"));
            lblOffline.ForeColor = Color.Red;
            lblOffline.Font = new Font("Tahoma", 18f, FontStyle.Bold);
            lblOffline.Height = 36;
            AddLabel(lblInitialization, ClientSize.Height / 2, Trl.T("Initialization in progress ..."));
            lblInitialization.ForeColor = Color.Red;
            lblInitialization.Font = new Font("Tahoma", 16f, FontStyle.Bold);
            lblInitialization.Height = 40;
            AddLabel(lblDateTime, ClientSize.Height - 40, "");
            lblDateTime.Visible = false;

            progressBar.Bounds = new Rectangle(20, ClientSize.Height - 40, ClientSize.Width - 40, 20);
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.Visible = false;
            Controls.Add(progressBar);

            btnLogin.Text = Trl.T("Login");
            btnLogin.BackColor = Color.White;
            btnLogin.ForeColor = Color.DarkBlue;
            btnLogin.Size = new Size(240, 80);
            btnLogin.Location = new Point((ClientSize.Width - btnLogin.Width) / 2, ClientSize.Height / 2 - 130);
            btnLogin.Click += (s, e) => RaiseEvent(LogoUserEvents.Login, null);
            Controls.Add(btnLogin);

            btnExit.Text = Trl.T("Exit");
            btnExit.BackColor = Color.White;
            btnExit.ForeColor = Color.DarkBlue;
            btnExit.Size = new Size(120, 50);
            btnExit.Location = new Point(ClientSize.Width - btnExit.Width - 20, 20);
            btnExit.Click += (s, e) => RaiseEvent(LogoUserEvents.Function, new KeyData(KeyData.KeyFunction, KeyData.FuncCloseApplication));
            Controls.Add(btnExit);

            pnlButtons.Bounds = new Rectangle(20, ClientSize.Height / 2 + 50, ClientSize.Width - 40, ClientSize.Height / 2 - 100);
            pnlButtons.BackColor = Color.Transparent;
            Controls.Add(pnlButtons);

            timerClock.Interval = 1000;
            timerClock.Tick += (s, e) => lblDateTime.Text = DateTime.Now.ToString("g");
            timerClock.Start();
            Initializing = true;
        }

        public Form OwnerForm
        {
            get { return this; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timerClock.Dispose();
            base.Dispose(disposing);
        }

        private void AddLabel(Label label, int top, string text)
        {
            label.AutoSize = false;
            label.TextAlign = ContentAlignment.MiddleRight;
            label.Bounds = new Rectangle(20, top, ClientSize.Width - 160, 28);
            label.Text = text;
            label.BackColor = Color.Transparent;
            Controls.Add(label);
        }

        /// <summary>
        /// Presses made while the form is still initializing are dropped.
        /// </summary>
        private void RaiseEvent(LogoUserEvents logoEvent, KeyData key)
        {
            if (!Initializing && Event != null)
                Event(logoEvent, key);
        }

        private Button NewPanelButton(string text)
        {
            Button b = new Button();
            b.Text = text;
            b.Size = new Size(180, 70);
            b.BackColor = Color.White;
            b.ForeColor = Color.DarkBlue;
            pnlButtons.Controls.Add(b);
            return b;
        }

        #region ILogoForm Members

        public bool Online
        {
            get { return !lblOffline.Visible; }
            set
            {
                if (value != online)
                {
                    online = value;
                    OfflineStatusChanged();
                    // Going offline ends any download, so the clock comes back.
                    if (!value)
                        DownloadBarVisible = false;
                }
            }
        }

        public bool P2POnline
        {
            set
            {
                if (value != p2pOnline)
                {
                    p2pOnline = value;
                    OfflineStatusChanged();
                }
            }
        }

        private void OfflineStatusChanged()
        {
            if (online && (!p2pOnline.HasValue || p2pOnline.Value))
            {
                lblOffline.Visible = false;
                return;
            }
            lblOffline.Visible = true;
            if (!online && (!p2pOnline.HasValue || !p2pOnline.Value))
                lblOffline.Text = Trl.T("Offline");
            else if (!online)
                lblOffline.Text = Trl.T("DB Offline");
            else
                lblOffline.Text = Trl.T("P2P Offline");
        }

        /// <summary>
        /// One button per logo event; a later call for the same event changes text and visibility.
        /// </summary>
        public void SetLogoButton(LogoUserEvents logoEvent, string buttonText, bool visible)
        {
            Button b;
            if (!logoButtons.TryGetValue(logoEvent, out b))
            {
                b = NewPanelButton(buttonText);
                b.Click += (s, e) => RaiseEvent(logoEvent, null);
                logoButtons[logoEvent] = b;
            }
            b.Text = buttonText;
            b.Visible = visible;
        }

        /// <summary>
        /// A button raising Function with the key; a key already shown (same function and
        /// parameter) only changes visibility.
        /// </summary>
        public void SetLogoFunctionButton(KeyData key, bool visible)
        {
            Button b = functionButtons.Find(x => ((KeyData)x.Tag).FunctionCode == key.FunctionCode && ((KeyData)x.Tag).FunctionParameter == key.FunctionParameter);
            if (b == null)
            {
                b = NewPanelButton(string.IsNullOrEmpty(key.KeyText) ? key.FunctionCode.ToString() : key.KeyText);
                b.Tag = key;
                b.Click += (s, e) => RaiseEvent(LogoUserEvents.Function, (KeyData)((Button)s).Tag);
                functionButtons.Add(b);
            }
            b.Visible = visible;
        }

        public bool Initializing
        {
            get { return lblInitialization.Visible; }
            set
            {
                lblInitialization.Visible = value;
                btnLogin.Enabled = !value;
                Refresh();
            }
        }

        public bool Training
        {
            set { lblTraining.Visible = value; }
        }

        public bool DownloadBarVisible
        {
            get { return progressBar.Visible; }
            set
            {
                lblDateTime.Visible = !value;
                progressBar.Visible = value;
                Refresh();
            }
        }

        /// <summary>
        /// Restricted mode leaves only the login button; onlyHideExitButton hides just the exit
        /// button.
        /// </summary>
        public void EnableRestrictedMode(bool onlyHideExitButton)
        {
            btnExit.Visible = false;
            if (!onlyHideExitButton)
                pnlButtons.Visible = false;
        }

        public void ShowShopTill(string shopCode, string tillCode)
        {
            lblShop.Text = Trl.T("Shop {0}", shopCode);
            lblTill.Text = Trl.T("Till {0}", tillCode);
            Refresh();
        }

        #endregion
    }
}
