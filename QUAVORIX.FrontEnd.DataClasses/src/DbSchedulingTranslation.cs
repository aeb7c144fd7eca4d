/*
 * Maps the text of one scheduling entry in one language.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public class DbSchedulingTranslation : LocalDBClassBase
    {
        [DbField("scheduling_id")]
        public int SchedulingID;
        [DbField("language_id")]
        public int LanguageID;
        [DbField("key_text")]
        public string KeyText;
    }
}
