using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;

using QUAVORIX.Admin.Components;
using QUAVORIX.Compression;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Serialization;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

namespace QUAVORIX.Admin
{
    public partial class KeyDesigner2Form : XtraForm
    {
        #region Data containers

        /// <summary>
        /// Container for a KeyType item to add/remove from the keydesigner listboxes
        /// </summary>
        private class KeyListBoxItem
        {
            /// <summary>
            /// The key
            /// </summary>
            public readonly KeyType Function;

            /// <summary>
            /// Create a new instance of this class with the given KeyType
            /// </summary>
            /// <param name="key">The KeyType</param>
            public KeyListBoxItem(KeyType key)
            {
                // Holds the KeyType shown in the keydesigner lists; the item is identified by this
                // reference, not by its text.
                Function = key;
            }

            /// <summary>
            /// Return the description of the function item for display in the keydesigner select lists
            /// </summary>
            /// <returns>The description</returns>
            public override string ToString()
            {
                // The list shows FunctionDescription, so two keys with the same description look
                // the same.
                return Function.FunctionDescription;
            }
        }

        /// <summary>
        /// Container for a CodeDescription item to add/remove fromt he ParameterList in the keydesigner
        /// </summary>
        private class ParameterListBoxItem
        {
            /// <summary>
            /// The parameter
            /// </summary>
            public readonly CodeDescription Parameter;

            /// <summary>
            /// Create a new instance of this class with the given CodeDescription
            /// </summary>
            /// <param name="param">The parameter</param>
            public ParameterListBoxItem(CodeDescription param)
            {
                // Holds the CodeDescription shown in the parameter list; the display text comes
                // from Description only.
                Parameter = param;
            }

            /// <summary>
            /// Return the description of the parameter for display in the keydesigner listbox
            /// </summary>
            /// <returns>The description</returns>
            public override string ToString()
            {
                // Two parameters with the same Description show the same text even if their codes
                // differ.
                return Parameter.Description;
            }
        }
        #endregion
    }
}
