/*
 * Provides a wait form whose text is shown by a progress panel filling a one-cell table layout,
 * with translated "Please Wait" and "Loading..." defaults.
 */
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWaitForm;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUAVORIX.Admin.Components
{
	public class WaitingForm : WaitForm
	{
		private IContainer components;

		private ProgressPanel waitingProgressPanel;

		private TableLayoutPanel waitingLayoutPanel;

		public WaitingForm()
		{
			InitializeComponent();
			// Lets the panel grow with its text instead of keeping its designed 39-pixel height.
			waitingProgressPanel.AutoHeight = true;
			SetCaption(QUAVORIX.Translation.Trl.T("Please Wait"));
			SetDescription(QUAVORIX.Translation.Trl.T("Loading..."));
		}

		/// <summary>
		/// Each setter updates the base form and the progress panel, because the panel is what
		/// displays the text.
		/// </summary>
		public override void SetCaption(string caption)
		{
			base.SetCaption(caption);
			waitingProgressPanel.Caption = caption;
		}

		public override void SetDescription(string description)
		{
			base.SetDescription(description);
			waitingProgressPanel.Description = description;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			waitingProgressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
			waitingLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			waitingLayoutPanel.SuspendLayout();
			base.SuspendLayout();
			waitingProgressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
			waitingProgressPanel.Appearance.Options.UseBackColor = true;
			waitingProgressPanel.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f);
			waitingProgressPanel.AppearanceCaption.Options.UseFont = true;
			waitingProgressPanel.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
			waitingProgressPanel.AppearanceDescription.Options.UseFont = true;
			waitingProgressPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			waitingProgressPanel.ImageHorzOffset = 20;
			waitingProgressPanel.Location = new System.Drawing.Point(0, 17);
			waitingProgressPanel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			waitingProgressPanel.Name = "progressPanel1";
			waitingProgressPanel.Size = new System.Drawing.Size(246, 39);
			waitingProgressPanel.TabIndex = 0;
			waitingProgressPanel.Text = "";
			waitingLayoutPanel.AutoSize = true;
			waitingLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			waitingLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			waitingLayoutPanel.ColumnCount = 1;
			waitingLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			waitingLayoutPanel.Controls.Add(waitingProgressPanel, 0, 0);
			waitingLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			waitingLayoutPanel.Location = new System.Drawing.Point(0, 0);
			waitingLayoutPanel.Name = "tableLayoutPanel1";
			waitingLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 14, 0, 14);
			waitingLayoutPanel.RowCount = 1;
			waitingLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			waitingLayoutPanel.Size = new System.Drawing.Size(246, 73);
			waitingLayoutPanel.TabIndex = 1;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSize = true;
			base.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			base.ClientSize = new System.Drawing.Size(246, 73);
			base.Controls.Add(waitingLayoutPanel);
			DoubleBuffered = true;
			base.Name = "Form1";
			base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Text = "Form1";
			waitingLayoutPanel.ResumeLayout(false);
			base.ResumeLayout(false);
			PerformLayout();
		}
	}
}
