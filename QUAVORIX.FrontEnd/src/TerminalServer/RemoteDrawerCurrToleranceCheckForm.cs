/*
 * Shows a drawer count tolerance result per currency and lets the user close it with OK. The
 * constructor builds a title and a Close button, then adds one row for each entry with a nonzero
 * currency ID. Each row has the currency code on the left and a coloured status label on the
 * right. IsToleranceEnabled lets a caller check beforehand whether any currency has the check
 * switched on.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Terminal;

namespace QUAVORIX.FrontEnd.TerminalServer
{
	class RemoteDrawerCurrToleranceCheckForm : RemoteForm
	{
		/// <summary>
		/// Reassigned for each row, so after construction it refers to the last row's status label.
		/// </summary>
		private readonly RemoteLabel diffLabel;
		
		public RemoteDrawerCurrToleranceCheckForm(QUAVORIX.FrontEnd.UserInterface.Interfaces.DrawerCountTolerance[] checks)
		{
			base.Bounds = new Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
			this.BackColor = Color.LightYellow;
			this.Name = "DrawerCurrToleranceCheckForm";

			RemoteLabel label;

			label = new RemoteLabel();
			label.BackColor = this.BackColor;
			label.BorderStyle = BorderStyles.BorderThick;
			label.Font = new Font("Tahoma", 10 * this.FontFactor, System.Drawing.FontStyle.Bold);
			label.Format.LineAlignment = StringAlignment.Center;
			label.Format.Alignment = StringAlignment.Center;
			label.Text = Trl.T("Drawer count tolerance check");
			label.Bounds = base.ScaledRectangle(2, 2, 236, 32);
			this.AddControl(label);

			RemoteButton btnConfirm;
			btnConfirm = new RemoteButton();
			btnConfirm.Font = new Font("Tahoma", 9 * this.FontFactor);
			btnConfirm.BackColor = Color.Lime;
			btnConfirm.Bounds = base.ScaledRectangle(98, 275, 59, 35);
			btnConfirm.Text = Trl.T("Close");
			btnConfirm.Click += new EventHandler(btnConfirm_Click);
			this.AddControl(btnConfirm);

			// With no checks, only the title and Close button are shown.
			if (checks == null)
				return;
			int top = 40;
			foreach (var check in checks)
			{
				// Entries with currency ID 0 are skipped and take no vertical space.
				if (check.CurrencyID != 0)
				{
					label = new RemoteLabel();
					label.BackColor = this.BackColor;
					label.Font = new Font("Tahoma", 9 * this.FontFactor,  System.Drawing.FontStyle.Regular);
					label.Format.LineAlignment = StringAlignment.Center;
					label.Format.Alignment = StringAlignment.Near;
					label.Text = check.CurrencyCode;
					// Each currency row is placed below the previous one.
					label.Bounds = base.ScaledRectangle(2, top, 118, 32);
					this.AddControl(label);
					
					diffLabel = new RemoteLabel();
					diffLabel.BackColor = this.BackColor;
					diffLabel.BorderStyle = BorderStyles.BorderThick;
					diffLabel.Font = new Font("Tahoma", 9 * this.FontFactor, System.Drawing.FontStyle.Bold);
					diffLabel.Format.LineAlignment = StringAlignment.Center;
					diffLabel.Format.Alignment = StringAlignment.Center;
					diffLabel.Bounds = base.ScaledRectangle(121, top, 118, 32);
					// Each row is 32 units high with a 2-unit gap, so the first three rows start
					// at 40, 74 and 108.
					top += 34;
					// A level not listed here keeps the form's background colour and shows no
					// text.
					switch (check.ToleranceLevel)
					{
						case DbDrawerCountTolerance.ToleranceLevel.Disabled:
							diffLabel.BackColor = this.BackColor;
							diffLabel.Text = Trl.T("Disabled");
							break;
						
						case DbDrawerCountTolerance.ToleranceLevel.Ok:
							diffLabel.BackColor = Color.LightGreen;
							diffLabel.Text = Trl.T("Ok");
							break;

						case DbDrawerCountTolerance.ToleranceLevel.Warning:
							diffLabel.BackColor = Color.DarkOrange;
							diffLabel.Text = Trl.T("Warning");
							break;

						case DbDrawerCountTolerance.ToleranceLevel.Error:
							diffLabel.BackColor = Color.Red;
							diffLabel.Text = Trl.T("Error");
							break;
					}
					this.AddControl(diffLabel);
				}
			}
		}

		private void btnConfirm_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Returns true as soon as one entry with a nonzero currency ID has a level other than
		/// Disabled; an empty array gives false. Unlike the constructor, this needs a non-null
		/// array.
		/// </summary>
		public static Boolean IsToleranceEnabled(QUAVORIX.FrontEnd.UserInterface.Interfaces.DrawerCountTolerance[] checks)
		{
			foreach (var check in checks)
			{
				if (check.CurrencyID != 0 && check.ToleranceLevel != DbDrawerCountTolerance.ToleranceLevel.Disabled)
				{
					return true;
				}
			}
			return false;
		}
	}
}
