/*
 * Dialog outcomes stored in a short. None through No use the same numbers as
 * System.Windows.Forms.DialogResult, and Print and Delete extend the set at 8 and 9. Casting
 * between the two types keeps the meaning only for values 0 to 7.
 */
using System.ComponentModel;

namespace Plugin.CALRAFEN.App.SharedClasses.Enums
{
    /// <summary>
    /// https://msdn.microsoft.com/it-it/library/system.windows.forms.dialogresult(v=vs.110).aspx
    /// </summary>
    public enum DialogResultExtended : short
    {
        [Description("Nothing")]
        None = 0,

        [Description("OK")]
        OK = 1,

        [Description("Cancel")]
        Cancel = 2,

        [Description("Abort")]
        Abort = 3,

        [Description("Retry")]
        Retry = 4,

        [Description("Ignore")]
        Ignore = 5,

        [Description("Yes")]
        Yes = 6,

        [Description("No")]
        No = 7,

        /// <summary>
        /// Send to print and close order summary
        /// </summary>
        [Description("Print")]
        Print = 8,

        [Description("Delete")]
        Delete = 9
    }

}
