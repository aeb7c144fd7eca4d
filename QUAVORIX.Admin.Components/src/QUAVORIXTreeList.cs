using DevExpress.XtraTreeList;
using System.ComponentModel;
using System.Windows.Forms;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Summary description for QUAVORIXTreeList.
    /// </summary>
    public class QUAVORIXTreeList : TreeList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Tree list that owns a designer component container, so components placed on it are
        /// disposed with the control.
        /// </summary>
        public QUAVORIXTreeList()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Adds no drawing of its own, so painting is the same as the base tree list.
            base.OnPaint(pe);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the container is disposed here; the base class releases the tree list's own
            // resources afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
