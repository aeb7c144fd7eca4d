/*
 * Holds a control's name and its database field name, taken from IDbControl when the control
 * implements it, and returns one of them by DetailType.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public class ControlDetails
    {
        public string Name;
        public string DbFieldName;

        public ControlDetails()
        {
        }

        /// <summary>
        /// For a control that is not an IDbControl, DbFieldName is null.
        /// </summary>
        public ControlDetails(Control control)
            : this(control.Name, control is IDbControl ? ((IDbControl)control).DbFieldName : null)
        {
        }

        public ControlDetails(string name, string dbFieldName)
        {
            this.Name = name;
            this.DbFieldName = dbFieldName;
        }

        /// <summary>
        /// Any DetailType other than FieldName, DbFieldName or Table throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetDetail(DetailType whichDetail)
        {
            string result = null;
            switch (whichDetail)
            {
                case DetailType.FieldName:
                    result = Name;
                    break;
                case DetailType.DbFieldName:
                // Table gives the same value as DbFieldName, since no table name is stored.
                case DetailType.Table:
                    result = DbFieldName;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("whichDetail");
            }
            return result;
        }
    }
}
