using System;

using DevExpress.XtraEditors;

using QUAVORIX.Core;
using QUAVORIX.DbUpdate;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using DevExpress.XtraEditors.DXErrorProvider;
using System.Drawing.Imaging;
using System.Drawing.Text;
using DevExpress.XtraTab;
using System.Net.NetworkInformation;
using DevExpress.XtraEditors.Repository;

namespace QUAVORIX.Admin
{
    public partial class KeyDesignerForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Wraps a KeyType for list controls, which show an item's ToString(); the key's
        /// FunctionDescription becomes the visible text while the selected item still carries the
        /// KeyType.
        /// </summary>
        private class KeyListBoxItem
        {
            public readonly KeyType Function;
            public KeyListBoxItem( KeyType key )
            {
                Function = key;
            }
            public override string ToString()
            {
                // A null FunctionDescription shows as an empty entry; a null Function throws here
                // when the list draws.
                return Function.FunctionDescription;
            }
        }
        /// <summary>
        /// Same pattern for parameters: the list shows the Description and the picked entry keeps
        /// its CodeDescription.
        /// </summary>
        private class ParameterListBoxItem
        {
            public readonly CodeDescription Parameter;
            public ParameterListBoxItem( CodeDescription param )
            {
                Parameter = param;
            }
            public override string ToString()
            {
                return Parameter.Description;
            }
        }
    }
}
