using DevExpress.Utils;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    partial class KeyDesigner2Form
    {
        private DevExpress.XtraBars.BarButtonItem biAllBorders;
        private DevExpress.XtraBars.BarButtonItem biBorderBottom;
        private DevExpress.XtraBars.BarButtonItem biBorderLeft;
        private DevExpress.XtraBars.BarButtonItem biBorderRight;
        private DevExpress.XtraBars.BarButtonItem biBorderTop;
        private DevExpress.XtraBars.BarEditItem biBorderWidth;
        private DevExpress.XtraBars.BarButtonItem biNoBorders;
        private DevExpress.XtraBars.BarEditItem biTextSpace;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnSampleEnhanced;
        private System.ComponentModel.Container components;
        private DevExpress.XtraEditors.ColorPickEdit cpeBackground;
        private DevExpress.XtraEditors.ColorPickEdit cpeBorder;
        private DevExpress.XtraEditors.ColorPickEdit cpeForeground;
    }
}
