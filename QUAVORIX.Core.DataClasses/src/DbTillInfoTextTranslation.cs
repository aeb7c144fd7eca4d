/*
 * Holds one translated text of the kind DbTillInfoText keeps in its Translations array. Each row
 * pairs a parent id, a field name and a language id with the description text.
 */
using QUAVORIX.Serialization.XMLs;


namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbTillInfoTextTranslation-334c6d2b-972b-4c60-b4ab-3b293335f60f")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillInfoTextTranslation")]
    public class DbTillInfoTextTranslation : LocalDBClassBase
    {
        [DbField("parent_id")]                               public int      ParentID;
        [DbField("field_name")]                              public string   FldName;
        [DbField("language_id")]                             public int      LanguageID;
        [DbField("description")]                             public string   Description;
    }
}
