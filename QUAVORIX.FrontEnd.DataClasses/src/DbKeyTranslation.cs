/*
 * Maps the text of one key in one language, addressed by key id and language id.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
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
