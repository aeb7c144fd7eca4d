/*
 * Holds a JSON array as a list of plain values, nested JsonArray instances and JsonObject
 * instances, and can be filled from a DataTable. Serialization walks the list in order: objects
 * are wrapped in start and end object calls, nested arrays recurse, and everything else goes to
 * WriteValue.
 */
using System.Collections.Generic;
using System.Data;

namespace QUAVORIX.Serialization.JSONs
{
    public class JsonArray : List<object>
    {
        public JsonArray()
        {
        }

        /// <summary>
        /// With asValueArray each row becomes an inner array of its cells in column order, e.g.
        /// rows (1,"a") and (2,"b") give [[1,"a"],[2,"b"]]; otherwise each row becomes a
        /// JsonObject.
        /// </summary>
        public JsonArray(DataTable dataTable, bool asValueArray = false)
        {
            if (asValueArray)
            {
                int cols = dataTable.Columns.Count;
                foreach (DataRow dr in dataTable.Rows)
                {
                    JsonArray a = new JsonArray();
                    for (int x = 0; x < cols; x++)
                    {
                        a.Add(dr[x]);
                    }
                    Add(a);
                }
            }
            else
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    Add(new JsonObject(dr));
                }
            }
        }

        /// <summary>
        /// The array writes its own start and end markers, unlike
        /// JsonObject.ToString(JsonSerializer), which is why the object branch below adds them
        /// itself.
        /// </summary>
        internal void ToString(JsonSerializer json)
        {
            json.WriteStartArray();
            foreach (var v in this)
            {
                var o = v as JsonObject;
                if (o != null)
                {
                    json.WriteStartObject();
                    o.ToString(json);
                    json.WriteEndObject();
                }
                else
                {
                    var a = v as JsonArray;
                    if (a != null)
                    {
                        a.ToString(json);
                    }
                    else
                    {
                        json.WriteValue(v);
                    }
                }
            }
            json.WriteEndArray();
        }
    }
}
