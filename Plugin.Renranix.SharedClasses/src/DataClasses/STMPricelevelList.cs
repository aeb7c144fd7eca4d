/*
 * Price level sync payload; Instances starts as an empty list, so counting the sent items never
 * meets null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class STMPricelevelList
    {
        [JsonProperty("shop_id")]
        public string ShopId { get; set; }

        [JsonProperty("instances")]
        public List<STMPricelevels> Instances { get; set; } = new List<STMPricelevels>();
    }
}
