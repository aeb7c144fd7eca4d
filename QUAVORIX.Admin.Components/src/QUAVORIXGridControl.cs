/*
 * Subclasses the DevExpress grid control so that the view from QUAVORIXGridViewInfoRegistrator can
 * be chosen alongside the built-in grid views. It also owns a component container, which is
 * created in the constructor and disposed with the control.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace QUAVORIX.Admin.Components
{
    public class QUAVORIXGridControl : GridControl
    {
        private System.ComponentModel.IContainer components;

        public QUAVORIXGridControl()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void RegisterAvailableViewsCore(DevExpress.XtraGrid.Registrator.InfoCollection collection)
        {
            // Base registration runs first, so the built-in views stay available and the custom
            // view is added after them.
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new QUAVORIXGridViewInfoRegistrator());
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
            components = new System.ComponentModel.Container();
        }
    }
}
