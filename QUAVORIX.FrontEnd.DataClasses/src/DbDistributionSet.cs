/*
 * Record for a distribution set in distribution_sets, with a numeric code, a description, a
 * subdirectory name and a flag that turns fading off.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("distribution_sets")]
    public class DbDistributionSet : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code")]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("subdirectory")]
        public string Subdirectory;
        [DbField("disable_fade")]
        public bool FadingDisabled;
    }
}
