/*
 * Admin form for editing rows of the COMMENTS table and its language table. The constructor builds
 * the data-bound controls, then the Load handler sets up the group combo box.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Admin.Server;

using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms.Extensions;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Form CommentsForm.
    /// </summary>
    public partial class CommentsForm : FormBase
    {
        #region "Constructors"
        /// <summary>
        /// Creates a new instance of CommentsForm.
        /// </summary>
        public CommentsForm()
        {
            // Creates every control and subscribes CommentsForm_Load, so it must run before the
            // form is shown.
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Load, after InitializeComponent has created cbAbcGroup, so the extension acts on
        /// an existing combo.
        /// </summary>
        private void CommentsForm_Load(object sender, EventArgs e) => this.cbAbcGroup.SetAsComboForGroups();
        #endregion
    }
}
