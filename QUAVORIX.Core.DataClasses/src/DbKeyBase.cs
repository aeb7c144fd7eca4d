using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    // This class defines the base constructor for database button
    // classes (such as DbEnhancedKey and DbClassicKey, as well as
    // DbKeyScheduling for key scheduling). Their main purpose is that
    // button data are read as one instance, so we have to ensure that
    // all necessary members are present and handled the same way, thus
    // defining a base class makes the code less redundant.
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbKeyBase")]
    [SerializationMap("DbKeyBase-ed4aca10-b628-40ec-aee0-9e5a073518c3")]
    public class DbKeyBase : LocalDBClassBase
    {
        /// <summary>
        /// Every key type reads these same columns, so a field added here must exist in each key
        /// table.
        /// </summary>
        [DbField("function_num")]
        public int FunctionNum;

        [DbField("data_id")]
        public int DataID;

        [DbField("secondary_data_id")]
        public int SecondaryDataID;

        [DbField("article_code")]
        public string ArticleCode;

        [DbField("key_text")]
        public string KeyText;

        /// <summary>
        /// Has no DbField attribute, so it is filled separately from the key row. It stays null
        /// until filled.
        /// </summary>
        public DbKeyTranslation[] Translations = null;

        [DbField("key_placeholder_id")]
        public int KeyPlaceholderID;

    }
}
