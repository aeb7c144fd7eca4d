/*
 * Maps one row of support mail recipients: an id and one address, each bound to a column by
 * DbField.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.Core.DataClasses;

    /// <summary>
    /// One address that receives support mail.
    /// </summary>
    public class DbSupportMailReceiver : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("mail_address")]
        public string MailAddress;
    }
}
