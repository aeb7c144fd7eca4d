/*
 * Edits rows of the COURSES table through the designer-wired dbController, whose BeforeInsert and
 * BeforeUpdate events both call one handler that fills in a missing caller text when immediate
 * printing is ticked.
 */
using System;
using System.Windows.Forms;

using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Courses for tables management
    /// </summary>
    public partial class CoursesForm : FormBase
    {
        #region Constructor
        public CoursesForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Db Controller events

        private bool dbController_BeforeInsertUpdate()
        {
            if (chkImmediatePrint.Checked && this.medCallerText.DbValue == DBNull.Value)
            {
                // Example: ticked box with a DBNull caller value stores "." in CALLER_TEXT; an
                // unticked box or any existing caller text is left unchanged.
                this.medCallerText.DbValue = ".";
            }

            // Returns true on every path.
            return true;
        }

        #endregion
    }
}
