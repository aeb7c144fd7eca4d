/*
 * Subclasses the DevExpress backstage view control under a QUAVORIX type. Beyond the base
 * behaviour it only owns a component container, which is created in the constructor and disposed
 * together with the control.
 */
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace QUAVORIX.Admin.Components
{
    public class QUAVORIXBackstageViewControl : BackstageViewControl
    {
        private System.ComponentModel.IContainer components;

        public QUAVORIXBackstageViewControl()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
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
