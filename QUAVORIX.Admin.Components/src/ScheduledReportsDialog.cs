/*
 * Declares shared delegate types: a bool input check, a foreign key provider, a parameterless
 * callback, table and field change handlers, and a remote support password change.
 */
using System.Windows.Forms;
using QUAVORIX.Admin.Components.Properties;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.SharedData.DbData;
using DevExpress.XtraPrinting;

namespace QUAVORIX.Admin.Components
{
    public delegate bool CheckUserInputEvent();

    public delegate int GetForeignKeyEvent();
    public delegate void SimpleEvent();
    public delegate void TableHandlingEvent(DbDataTable table);
    public delegate void FieldChanged(string fieldName, object fieldValue);
    /// <summary>
    /// Takes user, old and new password and returns a string whose meaning is up to the handler.
    /// </summary>
    public delegate string ChangeRemoteSupportPasswordDelegate(string user, string oldPassword, string newPassword);
}
