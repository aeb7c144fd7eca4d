/*
 * Collects the controls under a PanelControl that pass a position test, and picks the lowest of
 * them. GetControlsOnASpecificPanelQuadrant walks every nested control depth first. It hands each
 * control to a Condition delegate together with the panel's client width and height, and
 * SpecificArea supplies a lower-left-quarter test for that delegate. GetTheLowestControlByOrdinate
 * then scans the result for the greatest Y.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Windows.Forms;
using static QUAVORIX.Admin.Components.SpecificArea;

namespace QUAVORIX.Admin.Components
{
    public static class PanelControlExtensions
    {
        public static List<Control> GetControlsOnASpecificPanelQuadrant(this PanelControl panel, Condition condition)
        {
            List<Control> controlsOnQuadrant = new List<Control>();
            int panelWidth = panel.ClientSize.Width, panelHeight = panel.ClientSize.Height;

            foreach (Control control in panel.Controls)
            {
                controlsOnQuadrant.AddRange(GetSubControls(control, condition, panelWidth, panelHeight));
            }

            return controlsOnQuadrant;
        }

        private static List<Control> GetSubControls(Control cntrl, Condition condition, int panelWidth, int panelHeight)
        {
            List<Control> controlsOnQuadrant = new List<Control>();

            // Every control is tested, whether or not its parent matched. Location is relative to
            // the control's own parent, so nested controls are compared against the panel size in
            // parent-relative coordinates.
            bool result = condition(cntrl, panelWidth, panelHeight);

            if (result)
            {
                controlsOnQuadrant.Add(cntrl);
            }

            foreach (Control item in cntrl.Controls)
            {
                controlsOnQuadrant.AddRange(GetSubControls(item, condition, panelWidth, panelHeight));
            }

            return controlsOnQuadrant;
        }

        public static Control GetTheLowestControlByOrdinate(this List<Control> controls)
        {
            if (controls.Count == 0) return null;
            // Starts from the first control in the list and keeps the one with the greatest Y.
            Control cntrl = controls[0];
            foreach (Control control in controls)
            {
                // The strict comparison keeps the earlier control on ties.
                if (control.Location.Y > cntrl.Location.Y)
                    cntrl = control;
            }

            return cntrl;
        }
    }

    public static class SpecificArea
    {
        public delegate bool Condition(Control control, int panelWidth, int panelHeight);

        public static bool IsInTheLowerLeftPanelQuadrant(Control cntrl, int panelWidth, int panelHeight)
        {
            // Both bounds are inclusive after integer division. With a 401×300 client area the
            // limits are X ≤ 200 and Y ≥ 150, so a control at (200,150) qualifies.
            return cntrl.Location.X <= panelWidth / 2 && cntrl.Location.Y >= panelHeight / 2;
        }
    }
}
