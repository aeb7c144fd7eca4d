/*
 * A client that sends each database or server operation as an HTTP POST to a concentrator server
 * and turns the reply into a bool result plus an error message. The public methods build a
 * RequestObject; it carries the DATABASENAME and REQUEST-TYPE header values, any extra headers and
 * an optional body. Most of them then call GetResponse, reject a status other than OK, treat a
 * non-empty ERROR response header as a server-side failure and read the body as text, bytes or
 * XML. GetResponse tries the active URL first and, when a secondary URL is configured, retries
 * once on the other one. The shared mainServerActive flag records which server answered last, so
 * it is tried first on the next call. Transport failures come back as false, but a body that fails
 * to parse as a number, enum or DataTable throws out of the calling method.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Serialization.XMLs;
using System.Text;

namespace QUAVORIX.Concentrator.Client
{
    public class ConcentratorClient
    {
        /// <summary>
        /// Used as the first target while mainServerActive is true.
        /// </summary>
        private readonly string mainServerURL;
        /// <summary>
        /// Null when the single-URL constructor is used; GetResponse only fails over when this is
        /// neither null nor empty.
        /// </summary>
        private readonly string secondaryServerURL;
        /// <summary>
        /// Chooses which URL is tried first. GetResponse flips it after a successful retry on the
        /// other URL, and it stays flipped until a later call fails there and succeeds back on the
        /// first.
        /// </summary>
        private bool mainServerActive = true;
        /// <summary>
        /// In milliseconds (30 s). Used by the GetResponse and GetServerStatus overloads that take
        /// no timeout.
        /// </summary>
        private const int defaultCommunicationTimeout = 30000;
        /// <summary>
        /// When true, CreateHttpRequest adds "SERVER-CONNECTION: TRUE" to every request sent by
        /// this instance.
        /// </summary>
        internal Boolean ServerConnection;

        /// <summary>
        /// The same choice GetResponse makes for its first attempt, so after a failover it reports
        /// the secondary URL. It stays on the main URL when no secondary is set, because the flag
        /// can only flip after a secondary attempt.
        /// </summary>
        public string CurrentlyConnectedURL => mainServerActive ? mainServerURL : secondaryServerURL;

        /// <summary>
        /// Holds everything CreateHttpRequest needs for one call. DatabaseName defaults to "-" for
        /// server-wide operations, and Data left null means an empty body.
        /// </summary>
        private class RequestObject
        {
            public byte[] Data;
            public String DatabaseName = "-";
            public String RequestType = "";
            /// <summary>
            /// Copied into the request headers as they stand, after DATABASENAME and REQUEST-TYPE.
            /// </summary>
            public Dictionary<String, String> AdditionalHeaders = new Dictionary<String, String>();

            /// <summary>
            /// Server-wide requests with no database name ("-") and no body.
            /// </summary>
            public RequestObject(String requestType)
            {
                Setup("-", requestType, null);
            }

            public RequestObject(String databaseName, String requestType)
            {
                Setup(databaseName, requestType, null);
            }

            /// <summary>
            /// A null or empty string leaves Data null, so the request goes out with ContentLength
            /// 0; any other text is sent as its UTF-8 bytes.
            /// </summary>
            public RequestObject(String databaseName, String requestType, String stringData)
            {
                byte[] data = null;
                if (!String.IsNullOrEmpty(stringData))
                {
                    data = Encoding.UTF8.GetBytes(stringData);
                }
                Setup(databaseName, requestType, data);
            }

            /// <summary>
            /// The array reference is stored as is, so changing it before the request is sent
            /// changes what is posted.
            /// </summary>
            public RequestObject(String databaseName, String requestType, byte[] requestData)
            {
                this.Setup(databaseName, requestType, requestData);
            }

            private void Setup(String databaseName, String requestType, byte[] requestData)
            {
                this.DatabaseName = databaseName;
                this.RequestType = requestType;
                this.Data = requestData;
            }
        }

        public ConcentratorClient(string serverURL)
        {
            mainServerURL = serverURL;
            secondaryServerURL = null;
        }

        public ConcentratorClient(string serverURL, string secondaryServerURL)
        {
            mainServerURL = serverURL;
            this.secondaryServerURL = secondaryServerURL;
        }

        /// <summary>
        /// Uses the 30 s default timeout for each attempt.
        /// </summary>
        private bool GetResponse(RequestObject reqObj, out HttpWebResponse resp, out string errorMessage)
        {
            return GetResponse(reqObj, defaultCommunicationTimeout, out resp, out errorMessage);
        }

        /// <summary>
        /// Any exception on the first attempt, including building the request and writing the body,
        /// leads to one retry on the other URL with the same RequestObject.
        /// HttpWebRequest.GetResponse throws WebException for error status codes, so those also
        /// fail over. Example: main active, main times out, secondary answers, so mainServerActive
        /// becomes false and resp is the secondary's reply. If both attempts fail, or no secondary
        /// exists, resp stays null and the method returns false.
        /// </summary>
        private bool GetResponse(RequestObject reqObj, int timeout, out HttpWebResponse resp, out string errorMessage)
        {
            errorMessage = "";
            resp = null;
            try
            {
                // The timeout applies to each attempt separately, so with failover a call can wait
                // about twice the timeout before failing.
                string currServerURL = mainServerActive ? mainServerURL : secondaryServerURL;
                var requestData = this.CreateHttpRequest(currServerURL, reqObj);
                requestData.Timeout = timeout;
                resp = (HttpWebResponse)requestData.GetResponse();
                return true;
            }
            catch (Exception ex)
            {
                if (!String.IsNullOrEmpty(secondaryServerURL))
                {
                    try
                    {
                        // The inverse of the first choice, so the retry always goes to the URL the
                        // first attempt did not use.
                        string currServerURL = mainServerActive ? secondaryServerURL : mainServerURL;
                        var requestData = this.CreateHttpRequest(currServerURL, reqObj);
                        requestData.Timeout = timeout;
                        resp = (HttpWebResponse)requestData.GetResponse();
                        requestData.Timeout = timeout;
                        // Makes the server that just answered the first choice for every later
                        // call on this instance.
                        mainServerActive = !mainServerActive;
                        return true;
                    }
                    catch
                    {
                        //double catch is deliberate
                    }
                }

                // there was an exception on both servers or second server is not provided
                errorMessage = String.Format("Communication error: {0}", ex.Message);
                // errorMessage comes from the first attempt's exception. The retry's exception is
                // discarded.
                return false;
            }
        }

        /// <summary>
        /// Reads the whole body as UTF-8 and disposes the stream and reader. The caller gets the
        /// text, including an empty string for an empty body.
        /// </summary>
        private static string GetResponseString(HttpWebResponse response)
        {
            using (Stream dataStream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(dataStream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Takes ownership of resp and disposes it together with its stream, so callers must not
        /// touch resp afterwards. The body is copied in 16 KB chunks into memory, so the whole
        /// reply is held at once; an empty body gives an empty array and true.
        /// </summary>
        private bool GetResponseBytes(HttpWebResponse resp, out byte[] data, out string errorMessage)
        {
            data = null;
            errorMessage = "";

            using (resp)
            using (Stream stream = resp.GetResponseStream())
            {
            if (stream != null)
            {
                byte[] buffer = new byte[16384];
                using (MemoryStream ms = new MemoryStream())
                {
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, read);
                    }
                    ms.Seek(0, SeekOrigin.Begin);
                    data = ms.ToArray();
                }
                if (data == null)
                {
                    errorMessage = "Unable to get serialized stream";
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                errorMessage = "Unable to get stream";
                return false;
            }
            }
        }

        /// <summary>
        /// Builds the request and, when there is a body, also opens the request stream and writes
        /// it. Connection errors can therefore be thrown here, inside GetResponse's try, and also
        /// count toward failover.
        /// </summary>
        private HttpWebRequest CreateHttpRequest(string uri, RequestObject reqObj)
        {
            // ServicePointManager settings are process-wide, so this turns off "Expect:
            // 100-continue" for every HttpWebRequest in the process, not only this client's.
            ServicePointManager.Expect100Continue = false;
            var request = (HttpWebRequest)HttpWebRequest.Create(uri);
            // HTTP/1.0 is used for every request, so no chunked transfer encoding is used and
            // ContentLength must be set before writing.
            request.ProtocolVersion = HttpVersion.Version10;
            request.Method = "POST";
            // WebHeaderCollection.Add rejects values with characters not allowed in headers, such
            // as line breaks. A database name, table name or version containing them throws here
            // and is reported as a communication error after the retry.
            request.Headers.Add("DATABASENAME", reqObj.DatabaseName);
            request.Headers.Add("REQUEST-TYPE", reqObj.RequestType);

            foreach (var key in reqObj.AdditionalHeaders.Keys)
            {
                request.Headers.Add(key, reqObj.AdditionalHeaders[key]);
            }

            if (ServerConnection)
            {
                request.Headers.Add("SERVER-CONNECTION", "TRUE");
            }

            request.ContentType = "application/octet-stream";

            // The body is only written when there are bytes; otherwise ContentLength is 0 and no
            // request stream is opened.
            if (reqObj.Data != null && reqObj.Data.Length > 0)
            {
                request.ContentLength = reqObj.Data.Length;
                var dataStream = request.GetRequestStream();
                dataStream.Write(reqObj.Data, 0, reqObj.Data.Length);
                dataStream.Close();
            }
            else
            {
                request.ContentLength = 0;
            }
            return request;
        }

        [Obsolete("Use the 5 parameters overload instead.")]
        public bool ExecuteNonQuery(string databaseName, string sql, out int recordsAffected, out string errorMessage)
        {
            return this.ExecuteNonQuery(databaseName, sql, false, out recordsAffected, out errorMessage);
        }

        /// <summary>
        /// The SQL text goes as the UTF-8 body, and useOperationTable only adds the
        /// USE-OPERATION-TABLE header. The reply body must be a decimal integer: "3" gives
        /// recordsAffected 3, while an empty or non-numeric body makes Convert.ToInt32 throw
        /// FormatException out of this method.
        /// </summary>
        public bool ExecuteNonQuery(string databaseName, string sql, bool useOperationTable, out int recordsAffected, out string errorMessage)
        {
            errorMessage = "";
            recordsAffected = 0;
            var request = new RequestObject(databaseName, "ExecuteNonQuery", sql);
            if (useOperationTable)
            {
                request.AdditionalHeaders.Add("USE-OPERATION-TABLE", "TRUE");
            }

            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            // Only OK counts as success. Other 2xx codes land here, since error codes already
            // failed inside GetResponse.
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            // The server reports its own errors in this header with percent-escaping, for example
            // "Table%20not%20found" becomes "Table not found". Any non-empty value makes the call
            // fail even with status OK.
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            var response = GetResponseString(resp);
            recordsAffected = Convert.ToInt32(response);
            return true;
        }

        /// <summary>
        /// The SQL goes as the body, and the reply is XML loaded into a new DataTable.
        /// DataTable.ReadXml does not infer a schema, so the reply must carry one; otherwise
        /// ReadXml throws out of this method.
        /// </summary>
        public bool SelectDataTable(string databaseName, string sql, out DataTable table, out string errorMessage)
        {
            errorMessage = "";
            table = null;
            var request = new RequestObject(databaseName, "SelectDataTable", sql);
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
				errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }

            using (resp)
            using (Stream stream = resp.GetResponseStream())
            {
            if (stream != null)
            {
                byte[] buffer = new byte[16384];
                using (MemoryStream ms = new MemoryStream())
                {
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, read);
                    }
                    // Rewinding is required: after the copy loop the position is at the end, and
                    // ReadXml would see no data.
                    ms.Seek(0, SeekOrigin.Begin);
                    table = new DataTable();
                    table.ReadXml(ms);
                }
                if (table == null)
                {
                    errorMessage = "Unable to get serialized stream";
                }
                return table != null;
            }
            else
            {
                errorMessage = "Unable to get stream";
                return false;
            }
            }
        }

        /// <summary>
        /// Only the status and the ERROR header decide the result. The body is not read, and the
        /// response is closed on every path after GetResponse succeeds.
        /// </summary>
        public bool CreateUpdateTable(string databaseName, TableDefinition tableDef, out string errorMessage)
        {
            errorMessage = "";

			// The definition is turned into the request body by Serializator.SerializeData, and
			// the type it returns selects the RequestObject constructor.
			var serializedTableDefinition = Serializator.SerializeData(tableDef);
			var request = new RequestObject(databaseName, "CreateUpdateTable", serializedTableDefinition);
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                resp.Close();
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            resp.Close();
            return true;
        }

        /// <summary>
        /// The XML text is posted as UTF-8; an empty or null string sends an empty body.
        /// </summary>
        public bool CreateDatabaseSchemaFromXML(string databaseName, string databaseXML, out string errorMessage)
        {
            errorMessage = "";
            var request = new RequestObject(databaseName, "CreateDatabaseSchemaFromXML", databaseXML);
            if(!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                resp.Close();
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            resp.Close();
            return true;
        }

        /// <summary>
        /// Sent with database name "-". The body bytes are decoded as UTF-8 and deserialized, and
        /// false is returned when deserialization yields null.
        /// </summary>
        public bool GetAllDBSchemas(out DatabaseSchema schema, out string errorMessage)
        {
            errorMessage = "";
            schema = null;
            var request = new RequestObject("GetAllDBSchemas");
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            if (!GetResponseBytes(resp, out var data, out errorMessage))
            {
                return false;
            }
            schema = Serializator.DeserializeString<DatabaseSchema>(Encoding.UTF8.GetString(data));
            return schema != null;
        }

        /// <summary>
        /// The table name travels in the TABLE-NAME header and the body is empty.
        /// </summary>
        public bool GetTableDefinition(string databaseName, String tableName, out TableDefinition definition, out string errorMessage)
        {
            errorMessage = "";
            definition = null;
            var request = new RequestObject(databaseName, "GetTableDefinition");
            request.AdditionalHeaders.Add("TABLE-NAME", tableName);
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            if (!GetResponseBytes(resp, out var data, out errorMessage))
            {
                return false;
            }
            definition = Serializator.DeserializeString<TableDefinition>(Encoding.UTF8.GetString(data));
            return definition != null;
        }

        /// <summary>
        /// The raw reply bytes go to the DBFilesContainer constructor without decoding. The result
        /// is true whenever the bytes were read and the constructor did not throw.
        /// </summary>
        public bool GetDatabaseFiles(string databaseName, out DBFilesContainer databaseFiles, out string errorMessage)
        {
            errorMessage = "";
            databaseFiles = null;
            var request = new RequestObject(databaseName, "GetDatabaseFiles");
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            if (!GetResponseBytes(resp, out var data, out errorMessage))
            {
                return false;
            }
            databaseFiles = new DBFilesContainer(data);
            return databaseFiles != null;
        }

        
        /// <summary>
        /// The starting ID is sent as text in the STARTID header, and the reply bytes go to the
        /// LogsContainer constructor as they are.
        /// </summary>
        public bool GetLogsFromID(string databaseName, int startID, out LogsContainer logs, out string errorMessage)
        {
            errorMessage = "";
            logs = null;
            var request = new RequestObject(databaseName, "GetLogsFromID");
            request.AdditionalHeaders.Add("STARTID", startID.ToString());
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            if (!GetResponseBytes(resp, out var data, out errorMessage))
            {
                return false;
            }
            logs = new LogsContainer(data);
            return logs != null;
        }
        

        /// <summary>
        /// serverVersion keeps the "---" placeholder on every failure path; on success it is the
        /// raw reply text.
        /// </summary>
        public bool GetServerVersion(out string serverVersion, out string errorMessage)
        {
            errorMessage = "";
            serverVersion = "---";
            var request = new RequestObject("GetServerVersion");
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            serverVersion = GetResponseString(resp);
            return true;
        }

        /// <summary>
        /// Same flow as GetServerVersion under a different REQUEST-TYPE, with "---" left on
        /// failure.
        /// </summary>
        public bool GetServerDetails(out string serverDetails, out string errorMessage)
        {
            errorMessage = "";
            serverDetails = "---";
            var request = new RequestObject("GetServerDetails");
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            serverDetails = GetResponseString(resp);
            return true;
        }

        public bool GetServerStatus(out ServerStatuses serverStatus, out string errorMessage)
        {
            return this.GetServerStatus(defaultCommunicationTimeout, out serverStatus, out errorMessage);
        }

        /// <summary>
        /// The caller's timeout applies per attempt, so 5000 ms can take up to about 10 s when
        /// failover happens. Enum.Parse ignores case and also accepts a numeric string. An unknown
        /// name throws ArgumentException instead of returning false.
        /// </summary>
        public bool GetServerStatus(int timeoutMilliseconds, out ServerStatuses serverStatus, out string errorMessage)
        {
            errorMessage = "";
            serverStatus = ServerStatuses.Undefined;
            var request = new RequestObject("GetServerStatus");

            if (!GetResponse(request, timeoutMilliseconds, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            var response = GetResponseString(resp);
            serverStatus = (ServerStatuses)Enum.Parse(typeof(ServerStatuses), response, true);
            return true;
        }

        /// <summary>
        /// The new status is sent as its integer value in the NEW-STATUS header, not as its name.
        /// </summary>
        public bool SetServerStatus(ServerStatuses serverStatus, out string errorMessage)
        {
            errorMessage = "";
            var request = new RequestObject("SetServerStatus");
            request.AdditionalHeaders.Add("NEW-STATUS", ((int)serverStatus).ToString());
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            // The body is read and thrown away before the ERROR check, so the response stream is
            // drained and disposed on both the success and error paths.
            GetResponseString(resp);
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The status goes as its integer value and the version as text, both in headers. The reply
        /// body is drained before the ERROR header decides the result.
        /// </summary>
        public bool CommunicateCurrentServerStatus(ServerStatuses serverStatus, string version, out string errorMessage)
        {
            errorMessage = "";
            var request = new RequestObject("CommunicateCurrentServerStatus");
            
            request.AdditionalHeaders.Add("NEW-STATUS", ((int)serverStatus).ToString());
            request.AdditionalHeaders.Add("VERSION", version);
            
			if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            GetResponseString(resp);
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The counter ID and the maximum value are sent as headers. The reply must be a decimal
        /// integer, or Convert.ToInt32 throws FormatException out of this method.
        /// </summary>
        public bool GetNextCounter(string databaseName, string counterIdentifier, int maxValue, out int nextValue, out string errorMessage)
        {
            errorMessage = "";
            nextValue = 0;
            var request = new RequestObject(databaseName, "GetNextCounter");
            request.AdditionalHeaders.Add("COUNTER-ID", counterIdentifier);
            request.AdditionalHeaders.Add("MAX-VALUE", maxValue.ToString());
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            var response = GetResponseString(resp);
            nextValue = Convert.ToInt32(response);
            return true;
        }

        /// <summary>
        /// sequenceNum stays -1 on failure. The table name goes in a TABLENAME header, spelled
        /// differently from the TABLE-NAME header used by GetTableDefinition.
        /// </summary>
        public bool GetNextSequenceNum(string databaseName, String tableName, out int sequenceNum, out string errorMessage)
        {
            errorMessage = "";
            sequenceNum = -1;
            var request = new RequestObject(databaseName, "GetNextSequenceNum");
            request.AdditionalHeaders.Add("TABLENAME", tableName);
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                resp.Close();
                return false;
            }
            var response = GetResponseString(resp);
            sequenceNum = Convert.ToInt32(response);
            return true;
        }

        /// <summary>
        /// Carries no database name and no body. Success needs status OK and no ERROR header, and
        /// the body is drained either way.
        /// </summary>
        public bool CommunicateReadyForSync(out string errorMessage)
        {
            errorMessage = "";
            var request = new RequestObject("CommunicateReadyForSync");
            if (!GetResponse(request, out var resp, out errorMessage))
            {
                return false;
            }
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                errorMessage = "Error while processing HTTP request";
                return false;
            }
            var concentratorExceptionMessage = resp.Headers["ERROR"];
            GetResponseString(resp);
            if (!String.IsNullOrEmpty(concentratorExceptionMessage))
            {
                errorMessage = Uri.UnescapeDataString(concentratorExceptionMessage);
                return false;
            }
            return true;
        }
    }
}
