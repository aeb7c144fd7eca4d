using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Shows the file of a media row: a picture for an image that is at hand locally, otherwise
    /// the file name with a button that fetches the file (when it is only on the server) and
    /// opens it.
    /// </summary>
    public class MediaDistrContainerUserControl : XtraUserControl
    {
        private readonly PictureBox pbImage;
        private readonly LabelControl lblFile;
        private readonly SimpleButton btnOpen;
        private IMediaDistrItemBaseUserControlModel model;

        public MediaDistrContainerUserControl()
        {
            pbImage = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Visible = false };
            lblFile = new LabelControl { Dock = DockStyle.Fill, AutoSizeMode = LabelAutoSizeMode.None };
            btnOpen = new SimpleButton { Dock = DockStyle.Right, Width = 80, Text = Trl.T("Open") };
            btnOpen.Click += btnOpen_Click;
            Controls.Add(pbImage);
            Controls.Add(lblFile);
            Controls.Add(btnOpen);
        }

        public void Initialize(IMediaDistrItemBaseUserControlModel model)
        {
            this.model = model;
            string file = model.DbDataRecord == null ? null : model.LocalFullFileName;
            bool local = !string.IsNullOrEmpty(file) && File.Exists(file);
            if (local && model.MediaType == MediaDistrItemBaseUserControlModel.DistributionMediaTypeEnum.Image)
            {
                using (var stream = new MemoryStream(File.ReadAllBytes(file)))
                    pbImage.Image = new Bitmap(stream);
                pbImage.Visible = true;
                lblFile.Visible = false;
            }
            else
            {
                lblFile.Text = string.IsNullOrEmpty(file) ? "" : Path.GetFileName(file);
            }
            btnOpen.Enabled = !string.IsNullOrEmpty(file);
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            string file = model.LocalFullFileName;
            if (!File.Exists(file) && (!model.ExistsRemoteFile() || !model.DownloadFile()))
            {
                XtraMessageBox.Show(this, Trl.T("The file is not available"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            System.Diagnostics.Process.Start(model.LocalFullFileName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                pbImage.Image?.Dispose();
            base.Dispose(disposing);
        }
    }
}
