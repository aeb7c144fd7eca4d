/*
 * Record for an info text header in info_texts, pairing an ID with a numeric code and a
 * description.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("info_texts")]
    public class DbInfoText : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code")]
        public int Code;
        [DbField("description")]
        public string Description;
    }
}
