using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Presenter of a media row: the file is picked among the kinds of files its distribution
    /// group takes, then copied in by the model.
    /// </summary>
    public class MediaDistrItemMediaUserControlPresenter : MediaDistrItemBaseUserControlPresenter
    {
        public MediaDistrItemMediaUserControlPresenter(IListableItemView view, IListableItemModel model)
            : base(view, model)
        {
        }

        /// <summary>
        /// Returns true only when a file is chosen and the model takes it.
        /// </summary>
        public override bool Load()
        {
            bool result = false;
            using (OpenFileDialog ofd = new OpenFileDialog() { Multiselect = false })
            {
                int distrGrpId = SafeConvert.ToInt32(_model.GetField(MediaDistrItemBaseUserControlModel.DbFieldNameDistGrpId));
                if (distrGrpId > 0)
                {
                    string filter = _model.GetFileExtension(distrGrpId);
                    if (!string.IsNullOrEmpty(filter))
                        ofd.Filter = filter;
                }
                string originalFileName = SafeConvert.ToString(_model.GetField(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName));
                if (!string.IsNullOrEmpty(originalFileName))
                    ofd.FileName = originalFileName;
                if (ofd.ShowDialog() == DialogResult.OK)
                    result = LoadFile(ofd.FileName);
            }
            if (result)
            {
                DbTextEdit tbOriginalFileName = _view.DbControls.FirstOrDefault(x => x.DbFieldName.ToUpper() == MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName.ToUpper()) as DbTextEdit;
                if (tbOriginalFileName != null)
                    tbOriginalFileName.DbValue = _model.GetField(MediaDistrItemBaseUserControlModel.DbFieldNameOriginalFileName);
            }
            return result;
        }
    }
}
