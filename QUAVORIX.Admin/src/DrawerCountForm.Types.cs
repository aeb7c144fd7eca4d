/*
 * Nested types for the drawer count form: two protected enums naming grid detail levels and coin
 * status, and a private delegate taking a shift.
 */
using System.Windows.Forms;

using QUAVORIX.Translation;
using QUAVORIX.SharedData;
using QUAVORIX.Admin.Server;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin
{
    public partial class DrawerCountForm : FormBase
    {
        protected enum GridDetailsType
        {
            None,
            Partial,
            Complete,
        }

        protected enum FormCoinsStatusTypes
        {
            NoCoins,
            Adapted,
            Original,
        }

        /// <summary>
        /// Fits any method that takes one DbShift and returns nothing.
        /// </summary>
        private delegate void IntitializeItemsDelegate(DbShift shift);
    }
}
