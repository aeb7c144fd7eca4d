using DevExpress.XtraLayout;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The layout control of the Admin forms.
    /// </summary>
    public class QUAVORIXLayoutControl : LayoutControl
    {
    }
}
