/*
 * Shows a print job in a preview control and reports the user's choice through DialogResult.
 * SetupForm must run before the form is shown: it sizes and skins the form and arms the optional
 * close timer. The close button, the print button and the timer each set DialogResult, which ends
 * a modal ShowDialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Resources;
using System.Threading;

namespace QUAVORIX.FrontEnd.UserInterface
{
  public class PrinterPreviewForm : Form
  {
    public PrinterPreviewForm()
    {
      InitializeComponent();
    }

    public void SetupForm(PrinterPreviewParameters p)
    {
      this.Text = " ";
      this.preview.ShowCloseButton = true;
      this.preview.ShowPrintButton = p.ShowPrinter;
      this.Bounds = UserInterfaceHelper.ApplicationAreaSmall(100, 0);
      this.preview.DisplayData = p.PrintJob;
			SkinHelper.ApplySkinToForm(this);
			SkinHelper.TransformDialogForm(this);
			// The timeout is in seconds and capped at the shared maximum open time. int.MaxValue
			// means no auto-close. A large value under that cap is limited to the longest timer interval.
			p.AutoCloseTimeout = Math.Min(p.AutoCloseTimeout, ChoiceListParameters.MaximumOpenTime);
			if (p.AutoCloseTimeout < int.MaxValue)
			{
				timerClose.Interval = UserInterfaceHelper.SecondsToTimerInterval(p.AutoCloseTimeout);
				timerClose.Enabled = true;
			}
			else
				timerClose.Enabled = false;
    }

		/// <summary>
		/// The close timer is created inside components, so disposing components also releases the
		/// timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.preview = new QUAVORIX.FrontEnd.UserInterface.Controls.PrinterPreviewControl();
			this.timerClose = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// preview
			// 
			this.preview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
									| System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.preview.BackColor = System.Drawing.SystemColors.Window;
			this.preview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.preview.ButtonsColor = System.Drawing.SystemColors.Control;
			this.preview.ButtonsOnLeft = false;
			this.preview.DisplayData = "";
			this.preview.Font = new System.Drawing.Font("Lucida Console", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.preview.LineScrollPercent = 10;
			this.preview.Location = new System.Drawing.Point(10, 8);
			this.preview.Name = "preview";
			this.preview.ScrollButtonsPercentWidth = 8;
			this.preview.ShowCloseButton = true;
			this.preview.ShowPrintButton = true;
			this.preview.Size = new System.Drawing.Size(446, 456);
			this.preview.TabIndex = 0;
			this.preview.ClosePressed += new System.EventHandler(this.preview_ClosePressed);
			this.preview.PrintPressed += new System.EventHandler(this.preview_PrintPressed);
			// 
			// timerClose
			// 
			this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
			// 
			// PrinterPreviewForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(462, 472);
			this.ControlBox = false;
			this.Controls.Add(this.preview);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "PrinterPreviewForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = false;
			this.VisibleChanged += new System.EventHandler(this.ChoiceListForm_VisibleChanged);
			this.ResumeLayout(false);

		}


    private void ChoiceListForm_VisibleChanged(object sender, EventArgs e)
    {
      // Runs on both show and hide, so the shared forms stack follows every visibility change.
      UserInterfaceHelper.UpdateFormsStack(this);
    }

		private void timerClose_Tick(object sender, EventArgs e)
		{
			// Gives the same result as the close button, so the caller cannot tell a timeout from
			// a manual close.
			this.DialogResult = DialogResult.OK;
		}

		private void preview_ClosePressed(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Ignore tells the caller to print, while OK means closed or timed out.
		/// </summary>
		private void preview_PrintPressed(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Ignore;
		}
		private QUAVORIX.FrontEnd.UserInterface.Controls.PrinterPreviewControl preview;
		private System.Windows.Forms.Timer timerClose;
		private System.ComponentModel.IContainer components;
  }
}
