using System;

using DevExpress.XtraEditors;

using QUAVORIX.Common;
using QUAVORIX.Core;
using QUAVORIX.DataClasses;
using QUAVORIX.DbUpdate;
using QUAVORIX.Server;
using QUAVORIX.Server.Update;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Repository;

using static QUAVORIX.Admin.ButtonShapeHelper;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.ButtonPanel;
using System.Drawing.Imaging;
using System.Drawing.Text;
using static QUAVORIX.DataClasses.CommonDataClassesHelper;
using static QUAVORIX.Server.Converter;
using DevExpress.XtraTab;
using QUAVORIX.DbUpdate.ColumnExtensions;
using System.Net.NetworkInformation;
using QUAVORIX.Server.RezApi;
using QUAVORIX.Server.RestaurantSoft.WorkFlow;
using static QUAVORIX.Admin.ApplicatiosModifications;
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
