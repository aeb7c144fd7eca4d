/*
 * Pairs a code with a description, serialized by Newtonsoft.Json as "code" and "description"; the
 * empty constructor lets the deserializer create instances before filling them.
 */
using Newtonsoft.Json;

namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class CodeDescription
    {
        [JsonProperty("code")]
        public string Code { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }

        public CodeDescription()
        {

        }
        public CodeDescription(string code, string description)
        {
            Code = code;
            Description = description;
        }
    }
}
