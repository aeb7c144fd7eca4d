using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace QUAVORIX.Serialization.JSONs
{
    public static class JsonExtensions
    {
        /// <summary>
        /// Converts a dictionary with string keys to a Json string object.
        /// </summary>
        /// <param name="parameters">dictionary with string keys.</param>
        /// <returns>Json string object</returns>
        public static string ToStringJson<T>(this IDictionary<string, T> parameters)
        {
            var data = string.Empty;
            if (parameters != null)
            {
                JsonSerializer json = new JsonSerializer();

                foreach (string s in parameters.Keys)
                {
                    json.WritePair(s, parameters[s]);
                }

                data = json.Close();
            }
            return data;
        }

        /// <summary>
        /// Converts a string as a Json string object.
        /// </summary>
        /// <param name="parameterValue">string value.</param>
        /// <param name="parameterName">name of the parameter.</param>
        /// <returns>Json string object</returns>
        public static string ToStringJson(this string parameterValue, string parameterName)
        {
            var data = string.Empty;
            if (!string.IsNullOrEmpty(parameterValue))
            {
                JsonSerializer json = new JsonSerializer();
                json.WritePair(parameterName, parameterValue);
                data = json.Close();
            }
            return data;
        }

        /// <summary>
        /// Converts a IEnumerable of string as a Json string object.
        /// </summary>
        /// <param name="parameters">string array</param>
        /// <param name="listName">name of the list.</param>
        /// <returns>Json string object</returns>
        public static string ToStringJson(this IEnumerable<string> parameters, string listName)
        {
            var data = string.Empty;
            if (parameters != null)
            {
                JsonSerializer json = new JsonSerializer();
                json.WriteName(listName);
                json.WriteStartArray();
                foreach (string s in parameters)
                {
                    json.WriteValue(s);
                }
                json.WriteEndArray();
                data = json.Close();
            }
            return data;
        }

        /// <summary>
        /// Converts a DataTable as a Json string object.
        /// </summary>
        /// <param name="table">DataTable object.</param>
        /// <param name="fieldName">name data field.</param>
        /// <returns>Json string object</returns>
        public static string ToStringJson(this DataTable table, string fieldName = null)
        {
            var data = string.Empty;
            if (table != null)
            {
                JsonSerializer json = new JsonSerializer();
                if (!string.IsNullOrEmpty(fieldName))
                {
                    json.WriteName(fieldName);
                }
                JsonArray jsonArray = new JsonArray(table);
                jsonArray.ToString(json);
                data = json.Close();
            }
            return data;
        }

        /// <summary>
        /// Converts a Json string to a Dictionary
        /// </summary>
        /// <param name="jsonString">Json string object to convert.</param>
        /// <returns>Dictionary created from the json string</returns>
        public static Dictionary<string, string> FromSimpleStringJsonToDictionary(this string jsonString)
        {
            var dictionary = new Dictionary<string, string>();
            if (jsonString != null)
            {
                JsonObject jsonObject = JsonParser.Parse(jsonString);
                foreach (var key in jsonObject.Keys)
                {
                    dictionary.Add(key, jsonObject.GetString(key));
                }
            }
            return dictionary;
        }

        public static Dictionary<string, object> FromStringJsonToObjectDictionary(this string jsonString)
        {
            var dictionary = new Dictionary<string, object>();
            if (jsonString != null)
            {
                JsonObject jsonObject = JsonParser.Parse(jsonString);
                foreach (var key in jsonObject.Keys)
                {
                    dictionary.Add(key, jsonObject.GetObject(key));
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Converts a Json string to a JsonObject
        /// </summary>
        /// <param name="jsonString">Json string object to convert.</param>
        /// <returns>JsonObject created from the json string</returns>
        public static JsonObject FromStringToJsonObject(this string jsonString)
        {
            return JsonParser.Parse(jsonString);
        }

        /// <summary>
        /// Converts a Json string to a JsonArray
        /// </summary>
        /// <param name="jsonString">Json string object to convert.</param>
        /// <param name="fieldName">name data field.</param>
        /// <returns>JsonArray created from the json string</returns>
        public static JsonArray FromStringToJsonArray(this string jsonString, string fieldName = null)
        {
            var obj = jsonString.FromStringToJsonObject();
            if (fieldName == null)
            {
                fieldName = obj.Keys.ToList()[0];
            }
            return obj.GetArray(fieldName);
        }
    }
}
