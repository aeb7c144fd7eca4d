/*
 * Holds the layout settings for decoding a badge track: a track length, three start-and-length
 * pairs for segments, three identifier start positions with their strings, the track to use and a
 * barcode card flag, plus a visibility criteria ID. It has no DbTable attribute and no decoding
 * logic of its own.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbBadgeDecode-eceefde7-4545-4a2c-bce5-bd7d80c941ef")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbBadgeDecode")]
    public class DbBadgeDecode: LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;

        [DbField("code")]
        public int Code = 0;

        [DbField("description")]
        public string Description = null;

        [DbField("track_length")]
        public int TrackLength = 0;

        /// <summary>
        /// Each segment is given as a start position and a length, all defaulting to 0.
        /// </summary>
        [DbField("segment1_start")]
        public int Segment1Start = 0;

        [DbField("segment1_length")]
        public int Segment1Length = 0;

        [DbField("segment2_start")]
        public int Segment2Start = 0;

        [DbField("segment2_length")]
        public int Segment2Length = 0;

        [DbField("segment3_start")]
        public int Segment3Start = 0;

        [DbField("segment3_length")]
        public int Segment3Length = 0;

        /// <summary>
        /// Each identifier pairs a start position with a string, and the string defaults to null.
        /// </summary>
        [DbField("id1_start")]
        public int Id1Start = 0;

        [DbField("id1_string")]
        public string Id1String = null;

        [DbField("id2_start")]
        public int Id2Start = 0;

        [DbField("id2_string")]
        public string Id2String = null;

        [DbField("id3_start")]
        public int Id3Start = 0;

        [DbField("id3_string")]
        public string Id3String = null;

        [DbField("use_track")]
        public int UseTrack = 0;

        [DbField("barcode_card")]
        public bool BarcodeCard = false; 

        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaID = 0;
    }
}
