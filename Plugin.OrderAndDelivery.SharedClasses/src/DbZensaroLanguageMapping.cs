using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// One row per language mapping, linking an ISO code to a QuavorixLanId under a parameter set.
    /// </summary>
    [DbTable("zensaro_lan_mapping")]
    public class DbZensaroLanguageMapping : LocalDBClassBase
    {
        [DbField("id")]
        public int Id;

        [DbField("params_id")]
        public int ParamId;

        [DbField("iso_code")]
        public string IsoCode;

        [DbField("quavorix_lan_id")]
        public int QuavorixLanId;
    }
}
