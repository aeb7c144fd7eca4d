using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised before a key is processed; setting processed skips the standard handling.
    /// </summary>
    public delegate void KeyPressEvent(KeyData key, ref bool processed);
}
