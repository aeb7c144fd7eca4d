/*
 * Tells whether a control would be shown once its ancestors are, by walking up the parent chain
 * recursively. An XtraTab page answers from PageVisible. Other controls use their private GetState
 * method with SM_STATE, or fall back to Visible when that method cannot be found.
 */
using DevExpress.XtraTab;
using System.Reflection;
using System.Windows.Forms;

namespace QUAVORIX.Admin.Components.Extensions
{
    public static class ControlExtensions
    {
        public static bool WouldBeVisible(this Control ctl)
        {
            const int SM_STATE = 2;

            if (ctl is XtraTabPage page)
                return page.PageVisible;

            bool parentVisible = (ctl.Parent == null ? true : WouldBeVisible(ctl.Parent));
            MethodInfo getState = ctl.GetType().GetMethod("GetState", BindingFlags.NonPublic | BindingFlags.Instance);
            if (getState == null)
                return ctl.Visible && parentVisible;
            return (bool)getState.Invoke(ctl, new object[] { SM_STATE }) && parentVisible;
        }
    }
}
