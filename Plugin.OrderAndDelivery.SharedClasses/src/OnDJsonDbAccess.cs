/*
 * Implements IOnDDbAccess by sending each call as a named remote method through the inherited
 * InvokeMethod, and reading results from named fields of the returned JsonObject. Arguments go in
 * one object array that alternates parameter names and values. Record objects are turned into XML
 * text by Serializator before sending, and a null record is sent as null.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Serialization.XMLs;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// Thin JSON-RPC client implementation of IOnDDbAccess.
    /// Converts objects to/from XML strings when crossing the JSON-RPC boundary.
    /// </summary>
    public class OnDJsonDbAccess : JsonRpcClient, IOnDDbAccess
    {
        public OnDJsonDbAccess(string serverUrl)
            : base(serverUrl, 30, null) { }

        #region IOnDDbAccess Members

        public void GetNextCounter(string dbAlias, string identifier, int maxValue, out int NextValue)
        {
            JsonObject response = InvokeMethod("GetNextCounter", new object[]
            {
                "dbAlias",    dbAlias,
                "identifier", identifier,
                "maxValue",   maxValue
            });
            NextValue = response.GetInt("nextVal");
        }

        public int InsertRecordNoId(string dbAlias, LocalDBClassBase record, out string errorMessage)
        {
            JsonObject response = InvokeMethod("InsertRecordNoId", new object[]
            {
                "dbAlias", dbAlias,
                "record",  Serialize(record)
            });
            // string.Empty is passed as the fallback value for the errorMessage field.
            errorMessage = response.GetString("errorMessage", string.Empty);
            // The inserted count is returned as is; errorMessage is not checked here.
            return response.GetInt("inserted");
        }

        #endregion

        #region Serialization helpers

        private static string Serialize(object o)
        {
            if (o == null) return null;
            return new Serializator().SerializeToString(o);
        }

        private static T Deserialize<T>(string xml)
        {
            // A null or empty input gives default(T), such as null for a reference type or 0 for
            // int.
            if (string.IsNullOrEmpty(xml)) return default(T);
            return Serializator.DeserializeString<T>(xml);
        }

        private static T[] DeserializeArray<T>(string[] xmlArray)
        {
            // A null array gives null and an empty array gives an empty one. Otherwise the
            // elements are converted in order with one shared Serializator.
            if (xmlArray == null) return null;
            if (xmlArray.Length == 0) return new T[0];
            T[] result = new T[xmlArray.Length];
            Serializator s = new Serializator();
            for (int i = 0; i < xmlArray.Length; i++)
                result[i] = s.DeserializeFromString<T>(xmlArray[i]);
            return result;
        }

        #endregion
    }
}
