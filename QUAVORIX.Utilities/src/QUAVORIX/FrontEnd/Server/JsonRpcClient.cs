using System;
using System.IO;
using System.Net;
using System.Text;
using QUAVORIX.Core.Debug;
using QUAVORIX.RemotingHelper;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Utilities.Identity;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Client side of a JsonRpcListener. Each call is one HTTP PUT of {"method": name, "params": {name: value, ...}}
    /// to the service URL. With a password the request and the answer are compressed and encrypted
    /// (content type application/x-json). The answer is a JSON object, or raw bytes for an octet-stream answer;
    /// an "error" member in the answer is thrown as the server's exception.
    /// </summary>
    public class JsonRpcClient
    {
        private readonly string serverUrl;
        private readonly int timeout;
        private readonly string password;
        private readonly IIdentity identity;

        /// <summary>
        /// Timeout in seconds for calls that move a whole snapshot.
        /// </summary>
        protected int longRequestTimeout = 1800;

        public JsonRpcClient(string serverUrl, int timeout, string password) : this(serverUrl, timeout, password, null)
        {
        }

        public JsonRpcClient(string serverUrl, int timeout, string password, IIdentity identity)
        {
            this.serverUrl = serverUrl;
            this.timeout = timeout > 0 ? timeout : 600;
            this.password = password;
            this.identity = identity;
        }

        /// <summary>
        /// The JSON web token of the client's last authentication; null until one is obtained.
        /// </summary>
        protected string ClientJwt;

        /// <summary>Sent as client-ID when there is no identity (the till sends "shop,till").</summary>
        public string ClientID { get; set; }

        public JsonObject InvokeMethod(string methodName)
        {
            return InvokeMethod(methodName, new object[0]);
        }

        /// <summary>
        /// An object as the XML text that JsonObject.GetObject reads back.
        /// </summary>
        protected string Serialize(object obj)
        {
            return obj == null ? null : QUAVORIX.Serialization.XMLs.Serializator.SerializeString(obj);
        }

        /// <param name="parameters">Alternating names and values: { "dbAlias", alias, "sql", sql, ... }.</param>
        public JsonObject InvokeMethod(string methodName, object[] parameters)
        {
            return InvokeMethod(timeout, methodName, parameters);
        }

        public JsonObject InvokeMethod(int timeout, string methodName, object[] parameters)
        {
            object answer = InvokeObjectMethod(timeout, methodName, parameters);
            if (answer is JsonObject jsonAnswer)
            {
                return jsonAnswer;
            }
            throw new InvalidDataException(string.Format("JSON-RPC method {0} answered with binary data", methodName));
        }

        /// <summary>
        /// Returns the answer as JsonObject, or as byte[] when the server sends binary data.
        /// </summary>
        public object InvokeObjectMethod(int timeout, string methodName, object[] parameters)
        {
            var json = new JsonSerializer();
            json.WritePair("method", methodName);
            json.WriteObjectPairs("params", parameters);
            string requestText = json.Close();
            Trace.TrcFull("JsonRequest to {0}: {1}", serverUrl, requestText);

            var encryptor = password != null ? new CompressedEncryptionHelper(password) : null;
            byte[] body = Encoding.UTF8.GetBytes(requestText);
            if (encryptor != null)
            {
                body = ReadAll(encryptor.Encrypt(new MemoryStream(body)));
            }

            var request = (HttpWebRequest)WebRequest.Create(serverUrl);
            request.Method = "PUT";
            request.Timeout = timeout * 1000;
            request.ReadWriteTimeout = timeout * 1000;
            request.ContentType = encryptor != null ? "application/x-json" : "application/json";
            request.Headers["client-ID"] = identity != null ? identity.ClientId : ClientID ?? Environment.MachineName;
            request.ContentLength = body.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(body, 0, body.Length);
            }

            using (var response = (HttpWebResponse)request.GetResponse())
            {
                string contentType = response.ContentType ?? "";
                byte[] data = ReadAll(response.GetResponseStream());
                if (contentType.StartsWith("application/x-") && encryptor != null)
                {
                    long length;
                    data = ReadAll(encryptor.Decrypt(new MemoryStream(data), out length));
                }
                if (contentType.EndsWith("octet-stream"))
                {
                    return data;
                }

                string answerText = Encoding.UTF8.GetString(data);
                Trace.TrcFull("JsonAnswer from {0}: {1}", serverUrl, answerText);
                JsonObject answer = JsonParser.Parse(answerText);
                if (answer.ContainsField("error"))
                {
                    JsonObject error = answer.GetObject("error");
                    Exception serverException = null;
                    string serialized = error.GetString("exception", "");
                    if (!string.IsNullOrEmpty(serialized))
                    {
                        try { serverException = ExceptionSerializer.DeserializeException(serialized); }
                        catch (Exception ex) { Trace.LogException(ex, false); }
                    }
                    throw serverException ?? new ApplicationException(error.GetString("message", ""));
                }
                // A JsonRpcListener answers {"result": {...}}; the members are those of the inner object.
                return answer.ContainsField("result") && answer["result"] is JsonObject result ? result : answer;
            }
        }

        /// <summary>
        /// Asks the identity service for a JWT with the client's id and secret (OAuth client credentials).
        /// Returns null when no service or identity is given or the service answers with an error.
        /// </summary>
        public static string GetJwtAccessToken(string identityServiceUrl, IIdentity identity)
        {
            if (string.IsNullOrEmpty(identityServiceUrl) || identity == null)
            {
                return null;
            }

            string form = "grant_type=client_credentials&client_id=" + Uri.EscapeDataString(identity.ClientId ?? "")
                          + "&client_secret=" + Uri.EscapeDataString(identity.ClientSecret ?? "");
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                JsonObject answer = JsonParser.Parse(web.UploadString(identityServiceUrl.TrimEnd('/') + "/connect/token", form));
                if (answer.ContainsField("error"))
                {
                    Trace.Trc("Identity service {0} refused the token: {1}", identityServiceUrl, answer.GetString("error", ""));
                    return null;
                }
                return answer.GetString("access_token", "");
            }
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (stream)
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
