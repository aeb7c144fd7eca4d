using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Modal preview of a hall: the hall designer paints into pnlPreview (placed 20 px from the
	/// top); the strip above offers zoom out and group display. A double click closes the window.
	/// </summary>
	public class HallPreviewForm : Form
	{
		public Panel pnlPreview;
		private CheckBox chkZoomOut;
		private CheckBox chkShowGroups;

		public HallPreviewForm()
		{
			pnlPreview = new Panel();
			chkZoomOut = new CheckBox();
			chkShowGroups = new CheckBox();
			SuspendLayout();
			chkZoomOut.Text = Trl.T("Zoom out");
			chkZoomOut.Location = new Point(4, 1);
			chkZoomOut.Size = new Size(120, 18);
			chkZoomOut.Checked = true;
			chkZoomOut.CheckedChanged += Option_CheckedChanged;
			chkShowGroups.Text = Trl.T("Show groups");
			chkShowGroups.Location = new Point(130, 1);
			chkShowGroups.Size = new Size(140, 18);
			chkShowGroups.CheckedChanged += Option_CheckedChanged;
			pnlPreview.Location = new Point(0, 20);
			pnlPreview.BackgroundImageLayout = ImageLayout.None;
			pnlPreview.DoubleClick += (sender, e) => Close();
			Controls.Add(chkZoomOut);
			Controls.Add(chkShowGroups);
			Controls.Add(pnlPreview);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "HallPreviewForm";
			ResumeLayout(false);
		}

		public bool ZoomedOut
		{
			get { return chkZoomOut.Checked; }
		}

		public bool ShowGroups
		{
			get { return chkShowGroups.Checked; }
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			Close();
		}

		/// <summary>
		/// The designer draws the preview once into the panel's background; dropping it makes the
		/// next paint draw it again with the new options.
		/// </summary>
		private void Option_CheckedChanged(object sender, EventArgs e)
		{
			Image old = pnlPreview.BackgroundImage;
			pnlPreview.BackgroundImage = null;
			old?.Dispose();
			pnlPreview.Invalidate();
		}
	}
}
