/*
 * Plain data record for the ad_tmp_license46 table, holding an integer ID, two code strings, a
 * timestamp and a validity flag. It is marked Serializable and has serialization map names, but
 * holds no behaviour of its own.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    using System;
    using System.Xml.Serialization;
    using QUAVORIX.Serialization.XMLs;


    [Serializable]
    [DbTableAttribute("ad_tmp_license46")]
    [SerializationMap("DbTmpLicense-f97fb22c-770f-42fe-8977-2d19c1525dba")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTmpLicense")]
    public class DbTmpLicense : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("code_b")]
        public string CodeB;
        [DbField("timestamp")]
        public DateTime Timestamp;
        [DbField("is_valid")]
        public bool IsValid;
        [DbField("checkcode")]
        public string CheckCode;
    }
}
