/*
 * A full-screen remote start screen showing a background image, version, shop and till labels, a
 * connection status label and an initialization banner. Its bottom strip shows either the date and
 * time or a cycling progress bar. A System.Threading.Timer fires every second on a thread-pool
 * thread to update whichever of the two is visible, and Close stops it. The Online and P2POnline
 * setters both feed one routine that decides whether the status label is shown and with which
 * text. Clicks on the image and on every label except the initialization banner raise Event with
 * Login, but only once Initializing is false.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Utilities;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.TerminalServer
{
	internal class RemoteLogoForm : RemoteForm, ILogoForm
	{
		RemoteImage image;
		RemoteProgressBar progressBar;
		RemoteLabel lblDateTime;
		RemoteLabel lblInitialization;
		RemoteLabel lblTill;
		RemoteLabel lblShop;
		RemoteLabel lblOffline;
		RemoteLabel lblVersion;

		readonly System.Threading.Timer timerClock;
		/// <summary>
		/// Only changed by the Online setter, which compares against it; it starts false.
		/// </summary>
		bool online;
		/// <summary>
		/// Null means no P2P state has been reported yet, which the status logic treats the same as
		/// online.
		/// </summary>
		bool? p2pOnline;

		#region ILogoForm Members

		public event LogoUserEvent Event;

		public RemoteLogoForm()
		{
			InitializeControls();

			string fileName = Path.GetDirectoryName(Application.ExecutablePath) + @"\QUAVORIX.PocketPos.jpg";
			// Up to three paths are tried: the original is checked, then rewritten by
			// Util.GetFileParentDir and checked again, and the check after the loop covers the
			// third path. If none exists, no image is set and the dark blue background shows.
			for (int i = 0; i < 2; i++)
			{
				if (File.Exists(fileName))
					break;
				fileName = Util.GetFileParentDir(fileName, 1);
			}

			if (File.Exists(fileName))
			{
				image.Image = new Bitmap(fileName);
			}

			// Created without a schedule and then started, so the first tick comes after 1000 ms
			// and repeats every 1000 ms.
			timerClock = new System.Threading.Timer(timerClock_Tick);
			timerClock.Change(1000, 1000);
			lblVersion.Text = Trl.T("Version {0}", System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString());
			lblVersion.Paint();
			// The form starts in initialization mode, which shows the banner and makes clicks
			// ignored.
			Initializing = true;
		}

		public override void Close()
		{
			// Change(-1, -1) disables the timer, so no tick updates the controls after the form
			// closes.
			timerClock.Change(-1, -1);
			base.Close();
		}

		private void timerClock_Tick(object state)
		{
			if (Visible)
			{
				// The "g" format has minute resolution, so the text changes about once a minute
				// and Refresh runs only then.
				string s = DateTime.Now.ToString("g");
				if (lblDateTime.Visible && s != lblDateTime.Text)
				{
					lblDateTime.Text = s;
					Refresh();
				}
				if (progressBar.Visible)
				{
					// The bar climbs one step per second from 1 to 20 and then jumps back to 1, a
					// loop of about 20 seconds.
					if (progressBar.Value < progressBar.Maximum)
						progressBar.Value += 1;
					else
						progressBar.Value = progressBar.Minimum;
				}
			}
		}

		private void InitializeControls()
		{
			Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
			BackColor = Color.DarkBlue;
			Name = "LogoForm";

			image = new RemoteImage();
			image.Bounds = new Rectangle(0, 0, Bounds.Width, Bounds.Height);
			image.Click += new EventHandler(image_Click);
			AddControl(image);

			lblDateTime = new RemoteLabel();
			lblDateTime.ForeColor = Color.White;
			lblDateTime.Font = new Font("Tahoma", 10.0f * FontFactor, FontStyle.Bold);
			lblDateTime.Bounds = ScaledRectangle(15, 289, 210, 21);
			lblDateTime.Format.Alignment = StringAlignment.Center;
			lblDateTime.Format.LineAlignment = StringAlignment.Center;
			// Hidden at start; DownloadBarVisible always shows exactly one of the clock and the
			// progress bar in this shared strip.
			lblDateTime.Visible = false;
			lblDateTime.Click += new EventHandler(image_Click);
			AddControl(lblDateTime);

			progressBar = new RemoteProgressBar();
			progressBar.Minimum = 1;
			progressBar.Maximum = 20;
			progressBar.BackColor = Color.White;
			progressBar.ForeColor = Color.LightBlue;
			progressBar.Bounds = ScaledRectangle(10, 290, 220, 20);

			AddControl(progressBar);

			lblInitialization = new RemoteLabel();
			lblInitialization.Font = new Font("Tahoma", 14.0f * FontFactor, FontStyle.Bold);
			lblInitialization.ForeColor = Color.Red;
			lblInitialization.Bounds = ScaledRectangle(10, 234, 220, 53);
			lblInitialization.Name = "lblInitialization";
			lblInitialization.Text = "Initialization in progress ...";
			lblInitialization.Format.LineAlignment = StringAlignment.Center;
			lblInitialization.Format.Alignment = StringAlignment.Center;
			AddControl(lblInitialization);

			lblTill = new RemoteLabel();
			lblTill.Font = new Font("Tahoma", 10.0f * FontFactor, FontStyle.Bold);
			lblTill.ForeColor = Color.White;
			lblTill.Bounds = ScaledRectangle(21, 71, 209, 21);
			lblTill.Name = "lblTill";
			lblTill.Format.Alignment = StringAlignment.Far;
			lblTill.Click += new EventHandler(image_Click);
			AddControl(lblTill);

			lblShop = new RemoteLabel();
			lblShop.Font = new Font("Tahoma", 10.0f * FontFactor, FontStyle.Bold);
			lblShop.ForeColor = Color.White;
			lblShop.Bounds = ScaledRectangle(21, 93, 209, 21);
			lblShop.Name = "lblShop";
			lblShop.Format.Alignment = StringAlignment.Far;
			lblShop.Click += new EventHandler(image_Click);
			AddControl(lblShop);

			lblOffline = new RemoteLabel();
			lblOffline.Font = new Font("Tahoma", 18.0f * FontFactor, FontStyle.Bold);
			lblOffline.ForeColor = Color.Red;
			lblOffline.Bounds = ScaledRectangle(21, 154, 209, 33);
			lblOffline.Name = "lblOffline";
			lblOffline.Text = "Offline";
			lblOffline.Format.Alignment = StringAlignment.Far;
			lblOffline.Click += new EventHandler(image_Click);
			AddControl(lblOffline);

			lblVersion = new RemoteLabel();
			lblVersion.Font = new Font("Tahoma", 10.0f * FontFactor, FontStyle.Bold);
			lblVersion.ForeColor = Color.White;
			lblVersion.Bounds = ScaledRectangle(21, 49, 209, 21);
			lblVersion.Name = "lblVersion";
			lblVersion.Format.Alignment = StringAlignment.Far;
			lblVersion.Click += new EventHandler(image_Click);
			AddControl(lblVersion);

			RemoteLabel lblTC = new RemoteLabel();
			lblTC.Font = new Font("Tahoma", 24.0f * FontFactor);
			lblTC.ForeColor = Color.Red;
			lblTC.Bounds = ScaledRectangle(73, 0, 54, 41);
			lblTC.Text = "TC";
			lblTC.Click += new EventHandler(image_Click);
			AddControl(lblTC);

			RemoteLabel lblPOS = new RemoteLabel();
			lblPOS.Font = new Font("Tahoma", 24.0f * FontFactor);
			lblPOS.ForeColor = Color.Blue;
			lblPOS.Bounds = ScaledRectangle(113, 0, 130, 41);
			lblPOS.Text = "POS.net";
			lblPOS.Click += new EventHandler(image_Click);
			AddControl(lblPOS);
		}

		public void ShowShopTill(string shopCode, string tillCode)
		{
			lblShop.Text = Trl.T("Shop {0}", shopCode);
			lblTill.Text = Trl.T("Till {0}", tillCode);
			Paint();
		}

		public bool Initializing
		{
			get
			{
				// The banner's visibility is the only stored state for Initializing.
				return lblInitialization.Visible;
			}
			set
			{
				lblInitialization.Visible = value;
				Refresh();
			}
		}

		/// <summary>
		/// Assignments are accepted and ignored.
		/// </summary>
		public bool Training
		{
			set
			{
			}
		}

		public bool Online
		{
			get
			{
				// Reads the label, not the online field, so this returns false while DB is online
				// but P2P is reported offline.
				return !lblOffline.Visible;
			}
			set
			{
				// Only changes are processed; since online starts false, assigning false first
				// does nothing.
				if (value != online)
				{
					online = value;
					OfflineStatusChanged();
					// Going offline also replaces the progress bar with the clock.
					if (!value)
						DownloadBarVisible = false;
				}
			}
		}

		public bool P2POnline
		{
			set
			{
				// Comparing with a nullable field means the first assignment, true or false,
				// always differs from null and is processed.
				if (value != p2pOnline)
				{
					p2pOnline = value;
					OfflineStatusChanged();
				}
			}
		}

		void OfflineStatusChanged()
		{
			// Examples: online with P2P null or true hides the label; offline with P2P null or
			// false shows "Offline"; offline with P2P true shows "DB Offline"; online with P2P
			// false shows "P2P Offline".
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

		public bool PresenceControlVisible
		{
			get
			{
				// Always false; assigning the property has no effect.
				return false;
			}
			set
			{
			}
		}

		public bool DownloadBarVisible
		{
			get
			{
				return progressBar.Visible;
			}
			set
			{
				lblDateTime.Visible = !value;
				progressBar.Visible = value;
				Refresh();
			}
		}
		#endregion

		private void image_Click(object sender, EventArgs e)
		{
			// Clicks while the initialization banner is visible are dropped.
			if (!Initializing)
				Event(LogoUserEvents.Login, null);
		}

		#region ILogoForm Members
		/// <summary>
		/// These members have empty bodies and change nothing on this form.
		/// </summary>
		public void EnableRestrictedMode(bool onlyHideExitButton)
		{
		}

		public void SetLogoButton(LogoUserEvents logoEvent, string buttonText, bool visible)
		{
		}

		public void SetLogoFunctionButton(KeyData key, bool visible)
		{
		}
		#endregion
	}
}
