/*
 * Maps a row of info_texts, just an ID, a code and a description; DbInfoTextDetail rows refer back
 * to it through InfoTextID.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("info_texts")]
    [SerializationMap("DbInfoText-04945af6-3303-407b-af79-1ffc1077530a")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbInfoText")]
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
