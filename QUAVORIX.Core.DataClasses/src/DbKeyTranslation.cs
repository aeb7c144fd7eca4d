/*
 * Holds a key's text in one language, by KeyID and LanguageID; DbKeyBase keeps such records in its
 * Translations array, which maps to no column.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbKeyTranslation-68407b59-8da6-4df8-8f4f-44a7cbf76ed8")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbKeyTranslation")]
    public class DbKeyTranslation : LocalDBClassBase
    {
        [DbField("key_id")]
        public int KeyID;

        [DbField("language_id")]
        public int LanguageID;

        [DbField("key_text")]
        public string KeyText;
    }
}
