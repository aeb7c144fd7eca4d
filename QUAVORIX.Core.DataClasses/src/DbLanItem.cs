/*
 * Pairs a field name and a language ID with a description text, and has no ID field of its own.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbLanItem-f26d74db-4cef-4017-9a4b-63ec2e08f928")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbLanItem")]
    public class DbLanItem : LocalDBClassBase
    {
        [DbField("field_name")]
        public string FieldName;

        [DbField("language_id")]
        public int LanguageID;

        [DbField("description")]
        public string Description;
    }
}
