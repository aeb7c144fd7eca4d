/*
 * Adds to the keyboard form a parameterless delegate type and a shared BinaryFormatter.
 */
using System.Runtime.Serialization.Formatters.Binary;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin
{
    public partial class EnhancedTouchKeyboardForm : XtraForm
    {
        private delegate void SimpleMethodDelegate();

        /// <summary>
        /// Static, so every instance of the form shares this one formatter.
        /// </summary>
        private static BinaryFormatter formatter = new BinaryFormatter();
    }
}
