/*
 * Subclasses the DevExpress ribbon control under a QUAVORIX type. Beyond the base behaviour it
 * only owns a component container, created in the constructor and disposed with the control.
 */
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace QUAVORIX.Admin.Components
{
    public class QUAVORIXRibbonControl : RibbonControl
    {
        private System.ComponentModel.IContainer components;

        public QUAVORIXRibbonControl()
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
