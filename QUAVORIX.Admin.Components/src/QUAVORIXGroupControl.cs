using DevExpress.XtraEditors;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The group box of the Admin forms; the injected controls of plug-ins land in it like in any
    /// GroupControl.
    /// </summary>
    public class QUAVORIXGroupControl : GroupControl
    {
    }
}
