/*
 * Record for the translated text of one field of a parent record, keyed by parent ID, field name
 * and language ID.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    public class DbTillInfoTextTranslation : LocalDBClassBase
    {
        [DbField("parent_id")]
        public int ParentID;
        [DbField("field_name")]
        public string FldName;
        [DbField("language_id")]
        public int LanguageID;
        [DbField("description")]
        public string Description;
    }
}
