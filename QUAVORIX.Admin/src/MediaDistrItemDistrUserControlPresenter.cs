/*
 * Presenter for a distribution media item editor that keeps its text boxes in step with the model.
 * Load lets the user pick one file in a dialog, prefilled with the stored original file name,
 * hands it to LoadFile, and on success copies the model's original file name into its box.
 * UpdateView copies only the URL into the URL box. When the URL field changes, the base handler
 * runs first, then the URL's last path segment fills the original file name box if that box is
 * empty.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public class MediaDistrItemDistrUserControlPresenter : MediaDistrItemBaseUserControlPresenter
    {
        public MediaDistrItemDistrUserControlPresenter(IListableItemView view, IListableItemModel model)
            : base(view, model)
        {
        }

        /// <summary>
        /// Returns true only when the dialog is confirmed and LoadFile succeeds; on cancel the view
        /// is left unchanged.
        /// </summary>
        public override bool Load()
        {
            bool result = false;

            // Disposing the dialog when the block ends releases its window resources whether or
            // not the user confirms.
            using (OpenFileDialog ofd = new OpenFileDialog() { Multiselect = false })
            {
                string originalFileName = SafeConvert.ToString(_model.GetField(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName));
                if (!string.IsNullOrEmpty(originalFileName))
                {
                    ofd.FileName = originalFileName;
                }
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    result = LoadFile(ofd.FileName);
                }
            }
            if (result)
            {
                // Field names are matched case-insensitively.
                DbTextEdit tbOriginalFileName = _view.DbControls.FirstOrDefault(x => x.DbFieldName.ToUpper() == MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName.ToUpper()) as DbTextEdit;
                if (tbOriginalFileName != null)
                {
                    tbOriginalFileName.DbValue = _model.GetField(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName);
                }
            }

            return result;
        }

        /// <summary>
        /// A missing URL box is skipped silently, so views without one still update.
        /// </summary>
        protected override void UpdateView()
        {
            DbTextEdit tbUrl = _view.DbControls.FirstOrDefault(x => x.DbFieldName.ToUpper() == MediaDistrItemDistrUserControlModel.DbFieldNameUrl.ToUpper()) as DbTextEdit;
            if (tbUrl != null)
            {
                tbUrl.DbValue = _model.GetField(MediaDistrItemDistrUserControlModel.DbFieldNameUrl);
            }
        }

        protected override void ChangeEvent(object sender, string fieldName)
        {
            // The base handling runs before the file name is derived.
            base.ChangeEvent(sender, fieldName);

            if (string.Compare(fieldName, MediaDistrItemDistrUserControlModel.DbFieldNameUrl, true) == 0)
            {
                // The URL is read from the model that raised the change, not from _model.
                IListableItemModel model = sender as IListableItemModel;
                if (model != null)
                {
                    string urlPath = SafeConvert.ToString(model.GetField(MediaDistrItemDistrUserControlModel.DbFieldNameUrl));
                    if (!string.IsNullOrEmpty(urlPath))
                    {
                        // Either separator counts, whichever comes last; for "media/clip.mp4" the
                        // backslash gives -1 and the slash 5, so the index is 5.
                        int iSeparator = Math.Max(urlPath.LastIndexOf("\\"), urlPath.LastIndexOf("/"));
                        // Excludes no separator (-1), a leading one ("/clip.mp4" gives 0) and a
                        // trailing one ("media/"), which would leave an empty name.
                        if (iSeparator > 0 && urlPath.Length > iSeparator + 1)
                        {
                            DbTextEdit tbOriginalFileName = _view.DbControls.FirstOrDefault(x => x.DbFieldName.ToUpper() == MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName.ToUpper()) as DbTextEdit;
                            if (tbOriginalFileName != null)
                            {
                                // Only fills an empty box, so a name already present from an
                                // upload or typed in is kept.
                                if (string.IsNullOrEmpty(SafeConvert.ToString(tbOriginalFileName.DbValue)))
                                {
                                    // Continuing the example, Substring(6) yields "clip.mp4".
                                    tbOriginalFileName.DbValue = urlPath.Substring(iSeparator + 1);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
