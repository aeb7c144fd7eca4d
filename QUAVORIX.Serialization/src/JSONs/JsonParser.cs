using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QUAVORIX.Serialization.JSONs
{
    /// <summary>
    /// Reads JSON text into JsonObject and JsonArray trees. Integers become long, other numbers
    /// decimal, and dates stay strings, as JsonObject.GetDateTime parses them. Text whose root is
    /// not of the asked kind throws FormatException.
    /// </summary>
    public class JsonParser
    {
        public static JsonObject Parse(string json)
        {
            return Read(json) as JsonObject ?? throw new FormatException("The JSON text is not an object");
        }

        public JsonArray DecodeArray(string json)
        {
            return Read(json) as JsonArray ?? throw new FormatException("The JSON text is not an array");
        }

        private static object Read(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
            {
                return ToValue(JToken.ReadFrom(reader));
            }
        }

        private static object ToValue(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var jsonObject = new JsonObject();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        jsonObject[property.Name] = ToValue(property.Value);
                    }
                    return jsonObject;
                case JTokenType.Array:
                    var jsonArray = new JsonArray();
                    foreach (JToken item in token)
                    {
                        jsonArray.Add(ToValue(item));
                    }
                    return jsonArray;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                case JTokenType.Integer:
                    object integer = ((JValue)token).Value;
                    return integer is long ? integer : (decimal)token;
                case JTokenType.Float:
                case JTokenType.Boolean:
                case JTokenType.String:
                    return ((JValue)token).Value;
                default:
                    return token.ToString(Formatting.None);
            }
        }
    }
}
