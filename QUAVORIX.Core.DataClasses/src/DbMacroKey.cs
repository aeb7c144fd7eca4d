/*
 * Holds a macro key's number and access level on top of the key fields inherited from DbKeyBase,
 * and turns them into a KeyData value when the key is used.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbMacroKey-f2379d3c-153f-4bb6-b25e-c28565d4a591")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMacroKey")]
    public class DbMacroKey : DbKeyBase
    {
        [DbField("key_num")]
        public int KeyNum;
        [DbField("access_level")]
        public int AccessLevel;

        /// <summary>
        /// Builds a new KeyData on each call from the inherited function number, both parameters,
        /// article code and key text plus AccessLevel; KeyNum is not carried over.
        /// </summary>
        public KeyData GetKeyData()
        {
            return new KeyData
                   {
                       FunctionCode = FunctionNum,
                       FunctionParameter = DataID,
                       SecondaryFunctionParameter = SecondaryDataID,
                       ArticleCode = ArticleCode,
                       Chars = KeyText,
                       AccessLevel = AccessLevel
                   };
        }
    }
}
