/*
 * Serves JSON-RPC style calls over HTTP and hands each decoded call to a subclass through
 * ManageRequest. The constructor can raise the thread pool limits, starts an HttpListener and runs
 * a dedicated thread that accepts connections and queues each one to the pool. On a pool thread,
 * ProcessRequest reads a PUT body, decrypting it when the content type asks for it, and parses it
 * as JSON. It then calls ManageRequest and writes back either a binary or a JSON answer, encrypted
 * in the same way as the request. The protected helpers convert objects to and from XML strings
 * for use in subclasses.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;


namespace QUAVORIX.FrontEnd.Server
{
    public abstract class JsonRpcListener
    {
        private readonly HttpListener listener;
        /// <summary>
        /// Shared by every pool thread: it decrypts request bodies and encrypts answers for clients
        /// that send the application/x-json content type.
        /// </summary>
        private readonly QUAVORIX.RemotingHelper.CompressedEncryptionHelper encryptor;
        private const string encryptionKey = "password";

        /// <summary>
        /// Starts as the pool's current maximum worker count and is raised to maxPoolThreads when
        /// that is larger; it is used only for the low-thread warning.
        /// </summary>
        private int maxWorkerThreads;
        
        public JsonRpcListener(string serviceUrl, int minPoolThreads, int maxPoolThreads)
        {
            encryptor = new QUAVORIX.RemotingHelper.CompressedEncryptionHelper(encryptionKey);

            try
            {
                int currentMinWorkerThreads, currentMinPortThreads;
                
                ThreadPool.GetMinThreads(out currentMinWorkerThreads, out currentMinPortThreads);
                // The pool minimum is only ever raised, never lowered. For example, with a current
                // minimum of 8 and minPoolThreads 50, both the worker and completion-port minimums
                // become 50.
                if (minPoolThreads > currentMinWorkerThreads)
                {
                    Debug.Trace.Trc("Setting ThreadPool min threads to {0}", minPoolThreads);
                    ThreadPool.SetMinThreads(minPoolThreads, minPoolThreads);
                }

                int currentMaxPortThreads;

                ThreadPool.GetMaxThreads(out maxWorkerThreads, out currentMaxPortThreads);
                if (maxPoolThreads > maxWorkerThreads)
                {
                    maxWorkerThreads = maxPoolThreads;
                    Debug.Trace.Trc("Setting ThreadPool max threads to {0}", maxPoolThreads);
                    ThreadPool.SetMaxThreads(maxPoolThreads, maxPoolThreads);
                }


                listener = new HttpListener();

                listener.Prefixes.Add(serviceUrl);
                listener.Start();

                // Requests can arrive as soon as this thread starts, which is before any derived
                // constructor body has run.
                new Thread(ListenProcedure) { Name = "ListenerThread" }.Start();
            }
            catch (HttpListenerException ex)
            {
                Debug.Trace.LogException(ex);
                // Error code 5 is the case where the URL cannot be reserved for this user, so the
                // log shows the netsh command that grants that reservation.
                if (ex.ErrorCode == 5)
                    Debug.Trace.Trc("In order to remove the error, You need to run the following command as administrator:\n  netsh http add urlacl url={0} user={1}\\{2} listen=yes",
                        serviceUrl,
                        Environment.GetEnvironmentVariable("USERDOMAIN"),
                        Environment.GetEnvironmentVariable("USERNAME"));
            }
            catch (Exception ex)
            {
                Debug.Trace.LogException(ex);
            }
        }
        public void Terminate()
        {
            // Stop ends IsListening (Close alone leaves it set on Mono), so the listen loop ends.
            listener.Stop();
            listener.Close();
        }


        private void ListenProcedure()
        {
            // Terminate's Stop clears IsListening, which ends this loop after the blocked
            // GetContext call throws.
            while (listener.IsListening)
            {
                try
                {
                    HttpListenerContext context = listener.GetContext();

                    int availableThreads, availableCPorts;
                    ThreadPool.GetAvailableThreads(out availableThreads, out availableCPorts);

                    //if picks up all threads
                    if (availableThreads < maxWorkerThreads / 10)
                        Debug.Trace.Trc("Getting out of threads, max={0}, available={1}", maxWorkerThreads, availableThreads);

                    ThreadPool.QueueUserWorkItem(new WaitCallback(ProcessRequest), context);
                }
                catch (Exception ex)
                {
                    // GetContext throws once the listener stops, so exceptions are logged only
                    // while it is still listening.
                    if (listener.IsListening) Debug.Trace.LogException(ex);
                }
            }
        }

        private void ProcessRequest(Object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            try
            {
                // Stays empty when no remote endpoint is known; it appears only in the bad-request
                // message.
                string remoteIp = "";
                IPEndPoint endp = request.RemoteEndPoint;
                if (endp != null)
                    remoteIp = endp.Address.ToString();

                QUAVORIX.Serialization.JSONs.JsonObject jsonRequest = null;
                string clientId = null;
                bool useEncryption = false;
                // Only PUT requests with a body get parsed. Any other method, an empty body, or a
                // null parse result leaves jsonRequest null and leads to the 400 reply.
                if (request.HttpMethod == "PUT")
                {
                    if (request.HasEntityBody)
                    {
                        // The client-ID header is used only to label trace output.
                        clientId = request.Headers["client-ID"];

                        byte[] postedData;
                        Stream inputStream;
                        // Encryption is chosen only by this exact content type, and the flag makes
                        // the answer encrypted as well.
                        if (request.ContentType == "application/x-json")
                        {
                            useEncryption = true;

                            long encryptedLength;
                            inputStream = encryptor.Decrypt(request.InputStream, out encryptedLength);
                        }
                        else
                        {
                            inputStream = request.InputStream;
                        }
                        
                        // Read the entire request body
                        using (MemoryStream body = new MemoryStream())
                        {
                            // The whole body is buffered before UTF-8 decoding, so the parser
                            // always receives the complete text.
                            inputStream.CopyTo(body);
                            postedData = body.ToArray();
                        }

                        string strJason = Encoding.UTF8.GetString(postedData);

                        Debug.Trace.TrcFull("JsonRequest from {0}: {1}", clientId, strJason);

                        jsonRequest = QUAVORIX.Serialization.JSONs.JsonParser.Parse(strJason);
                    }
                }

                if (jsonRequest == null)
                {
                    string msg = string.Format("Bad request from {0}, UserAgent={1}", remoteIp, request.UserAgent);
                    Debug.Trace.Trc(msg);

                    // The message is encoded as ASCII, so any non-ASCII characters in the user
                    // agent become question marks.
                    byte[] responseBytes = Encoding.ASCII.GetBytes(msg);
                    response.StatusCode = 400;
                    response.ContentLength64 = responseBytes.Length;
                    response.OutputStream.Write(responseBytes, 0, responseBytes.Length);
                    // The return still runs the finally block, which closes the output stream and
                    // so completes the 400 response.
                    return;
                }

                string methodName = jsonRequest.GetString("method");
                // A request without a params field gets an empty object instead of null.
                QUAVORIX.Serialization.JSONs.JsonObject parameters = jsonRequest.ContainsField("params") ? jsonRequest.GetObject("params") : new QUAVORIX.Serialization.JSONs.JsonObject();

                QUAVORIX.Serialization.JSONs.JsonSerializer jsonAnswer;
                byte[] binaryAnswer;
                try
                {
                    ManageRequest(methodName, parameters, out jsonAnswer, out binaryAnswer);
                }
                catch (Exception ex)
                {
                    string stException = null;
                    // If the exception itself cannot be serialized, the error answer carries a
                    // null exception field next to the message.
                    try { stException = QUAVORIX.Serialization.ExceptionSerializer.SerializeException(ex); }
                    catch (Exception ex2) { Debug.Trace.LogException(ex2); }

                    jsonAnswer = new QUAVORIX.Serialization.JSONs.JsonSerializer();
                    jsonAnswer.WriteObjectPairs("error", new object[] { "message", ex.Message, "exception", stException });
                    binaryAnswer = null;
                }

                // A non-null binary answer takes priority, and any JSON answer the handler also
                // set is ignored.
                if (binaryAnswer != null)
                {
                    //serving binary answer
                    if (useEncryption)
                    {
                        // Encrypted binary answers use the x-prefixed content type, matching the
                        // x-json request convention.
                        response.ContentType = "application/x-octet-stream";

                        Stream instream = new MemoryStream(binaryAnswer);
                        Stream outstream = encryptor.Encrypt(instream);

                        // The encrypted stream's length sizes the array that is sent and sets
                        // ContentLength64.
                        byte[] encryptedBinaryAnswer = new byte[outstream.Length];
                        outstream.Read(encryptedBinaryAnswer, 0, encryptedBinaryAnswer.Length);
                        binaryAnswer = encryptedBinaryAnswer;
                    }
                    else
                        response.ContentType = "application/octet-stream";

                    Debug.Trace.TrcFull("JsonAnswer to {0}: {1} bytes of data", clientId, binaryAnswer.Length);

                    response.ContentLength64 = binaryAnswer.Length;
                    response.OutputStream.Write(binaryAnswer, 0, binaryAnswer.Length);
                }
                else
                {
                    // Close yields the serializer's finished JSON text.
                    string resultString = jsonAnswer.Close();

                    Debug.Trace.TrcFull("JsonAnswer to {0}: {1}", clientId, resultString);

                    byte[] responseBytes = Encoding.UTF8.GetBytes(resultString);
                    if (useEncryption)
                    {
                        response.ContentType = "application/x-json";

                        Stream instream = new MemoryStream(responseBytes);
                        Stream outstream = encryptor.Encrypt(instream);

                        byte[] encryptedData = new byte[outstream.Length];
                        outstream.Read(encryptedData, 0, encryptedData.Length);
                        responseBytes = encryptedData;
                    }
                    else
                        response.ContentType = "application/json";

                    response.ContentLength64 = responseBytes.Length;
                    response.OutputStream.Write(responseBytes, 0, responseBytes.Length);
                }
            }
            catch (Exception ex)
            {
                // Errors here include JSON parse failures and faults while writing the answer; the
                // status is set to 400 only if the headers have not been sent yet.
                Debug.Trace.LogException(ex);
                // Mono's listener refuses a status once the headers are sent (Windows ignores it).
                try { response.StatusCode = 400; } catch (InvalidOperationException) { }
            }
            finally
            {
                try
                {
                    // Closing the output stream finishes the response on every path; failures at
                    // this stage are ignored.
                    response.OutputStream.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Implementations set binaryAnswer to send raw bytes, or leave it null and fill
        /// jsonAnswer. Any exception they throw is sent back to the client as a JSON error object.
        /// </summary>
        protected abstract void ManageRequest(string methodName, QUAVORIX.Serialization.JSONs.JsonObject parameters,
            out QUAVORIX.Serialization.JSONs.JsonSerializer jsonAnswer, out byte[] binaryAnswer);

        protected string Serialize(object obj)
        {
            // A null object gives a null string instead of an XML document.
            if (obj == null) return null;
            return QUAVORIX.Serialization.XMLs.Serializator.SerializeString(obj);
        }
        protected T Deserialize<T>(string str)
        {
            // Both null and empty strings give default(T), so a null reference for reference
            // types.
            if (string.IsNullOrEmpty(str)) return default(T);
            return QUAVORIX.Serialization.XMLs.Serializator.DeserializeString<T>(str);
        }

        protected string[] SerializeArray(object[] objArray)
        {
            // Each element becomes its own XML string, at the same index as in the input array.
            if (objArray == null) return null;

            string[] xmlArray = new string[objArray.Length];
            for (int t = 0; t < objArray.Length; t++)
                xmlArray[t] = QUAVORIX.Serialization.XMLs.Serializator.SerializeString(objArray[t]);
            return xmlArray;
        }
        protected T[] DeserializeArray<T>(string[] xmlArray)
        {
            // A null input gives null. Otherwise each string is deserialized separately into the
            // matching slot of the result array.
            if (xmlArray == null) return null;

            T[] objArray = new T[xmlArray.Length];
            for (int t = 0; t < xmlArray.Length; t++)
                objArray[t] = QUAVORIX.Serialization.XMLs.Serializator.DeserializeString<T>(xmlArray[t]);
            return objArray;
        }
    }
}
