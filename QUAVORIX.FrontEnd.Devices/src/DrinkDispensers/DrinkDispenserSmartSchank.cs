/*
 * Talks to a dispenser through an HTTP JSON interface rooted at Url/ApiName/ApiVersion. A
 * timer-driven Poller calls PollDispenserAction, which takes the first pending debit from the
 * dispenser, deletes it there and raises DebitEvent with its values mapped onto a
 * DrinkDispenserDebit. A 503 answer or an exception while reading stops the poller and raises one
 * debit flagged Offline. SendCredit posts a credit, and when the dispenser answers 201 Created it
 * sends the same body as a PUT to the returned Location. Polling runs from Enable until Disable or
 * until that offline stop.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Timers;
using Newtonsoft.Json;
using Trace = QUAVORIX.Core.Debug.Trace;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.Utilities;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.Devices.DrinkDispensers
{
    public class DrinkDispenserSmartSchank : IDrinkDispenser
    {
        public int[] Codes { get { return _inidata.Codes; } }

        private readonly IniData _inidata;
        private readonly Poller _poller;
        private readonly DispenserCommunication _client;

        public event DrinkDispenserDebitEvent DebitEvent;

        /// <summary>
        /// Reading the configuration throws when Code or Url is missing; the poller is created
        /// stopped and starts only with Enable.
        /// </summary>
        public DrinkDispenserSmartSchank(IniValue param)
        {
            _inidata = new IniData(param);
            _client = new DispenserCommunication(_inidata.ClientUrl,_inidata.ApiVersion,_inidata.ApiName);
            _poller = new Poller(PollDispenserAction, _inidata.PollerIntervalMillisec);
        }

        public void Enable()
        {
            _poller.Enable();
        }

        public bool Disable()
        {
            _poller.Disable();
            return true;
        }

        /// <summary>
        /// Close does nothing; polling stops only through Disable or the offline path.
        /// </summary>
        public void Close()
        {
        }

        private void PollDispenserAction()
        {
            // The codes are set before the request, so the offline debit raised in the catch below
            // carries them too.
            var debit = new DrinkDispenserDebit{DrinkDispenserCodes = Codes };
            try
            {
                SmartSchankDebit sDebit;
                try
                {
                    // Every exception from the read is wrapped, so parsing errors take the same
                    // offline path as a 503, which ReadDebit signals with its own
                    // DrinkDispenserException.
                    sDebit = _client.ReadDebit();
                }
                catch (Exception e)
                {
                    throw new DrinkDispenserException(e);
                }
                // Null means nothing was read on this tick: no debit was pending, the delete was
                // not answered with 200, or the status was neither 200 nor 503. A connection
                // failure with no response comes back as NotFound and also ends here, so polling
                // stays active.
                if (sDebit != null)
                {
                    debit.OperatorCode = sDebit.Waiter;
                    debit.DrinkDispenserArticleCode = sDebit.DispenserArticleCode;
                    debit.Quantity = sDebit.Count;
                    // With UseOperatorCodeForBillNumber the operator code doubles as the bill
                    // number; otherwise every debit goes to bill 1.
                    debit.BillNum = _inidata.UseOperatorCodeForBillNumber ? debit.OperatorCode : 1;
                    debit.TableCode = sDebit.Table;
                    // A table of 0 falls back to VirtualTable when that is configured, and to the
                    // operator code otherwise. Example: waiter 5 at table 0 gives table 5, or 90
                    // when VirtualTable is "90".
                    if (debit.TableCode == 0)
                    {
                        if (String.IsNullOrEmpty(_inidata.VirtualTable))
                        {
                            debit.TableCode = debit.OperatorCode;
                        }
                        else
                        {
                            debit.TableCode = SafeConvert.ToInt32(_inidata.VirtualTable);
                        }

                    }
                    // An exception from a handler lands in the general catch below and is only
                    // logged, so polling continues.
                    DebitEvent?.Invoke(debit);
                }
            }
            catch (DrinkDispenserException e)
            {
                // Polling stays off until Enable is called again, so the offline debit is raised
                // once until then.
                _poller.Disable();
                Trace.Log("SmartSchank connection error on read debit: disabling Drink dispenser poller");
                debit.Offline = true;
                DebitEvent?.Invoke(debit);
                Trace.LogException(e);
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
        }

        public void SendCredit(DrinkDispenserCredit credit)
        {
            try
            {
                // SendCredit in DispenserCommunication leaves zero and null members out of the
                // JSON. So Place, Price and Articlename are not sent, and neither is Waiter unless
                // OperatorCredit is YES.
                var creditForDispenser = new SmartSchankCredit
                {
                    PLU = credit.DrinkDispenserArticleCode,
                    Count = credit.Quantity,
                    ID = credit.DrinkDispenserCode,
                    Table = 1 //Hardcoded because a correct business logic is unknown
                };
                if (_inidata.SendOperatorOnCredit)
                {
                    creditForDispenser.Waiter = credit.OperatorCode;
                }
                // False covers a POST not answered with 201 and a PUT not answered with 200.
                if (! _client.SendCredit(creditForDispenser))
                {
                    credit.ErrorMessage = "";
                }
            }
            catch (Exception e)
            {
                // This also catches failures while writing the request body, which
                // SendReceiveMessage does not catch itself.
                credit.ErrorMessage = e.Message;
            }
        }

        private class IniData
        {
            public int[] Codes { get; }

            public string ClientUrl { get; }

            public int PollerIntervalMillisec { get; }

            public string ApiVersion { get;  }

            public string ApiName { get; }

            public bool UseOperatorCodeForBillNumber { get; }

            public string VirtualTable { get; }

            public bool SendOperatorOnCredit { get; }

            public IniData(IniValue param)
            {
                Codes = GetCodes(param);
                ClientUrl = GetHttpClientUrl(param);
                ApiName = param.ValueOf("ApiName", "cash");
                ApiVersion = param.ValueOf("ApiVersion", "1.0");
                VirtualTable = param.ValueOf("VirtualTable", "");
                // Both flags are on only for YES, compared case-insensitively; any other value
                // leaves them off.
                UseOperatorCodeForBillNumber =
                    param.ValueOf("UseOperatorCodeForBillNumber", "NO")
                        .Equals("YES", StringComparison.OrdinalIgnoreCase);
                SendOperatorOnCredit =
                    param.ValueOf("OperatorCredit", "NO")
                        .Equals("YES", StringComparison.OrdinalIgnoreCase);
                // Poller replaces an interval of zero or less with 1000 ms.
                PollerIntervalMillisec = SafeConvert.ToInt32(param.ValueOf("PollerIntervalMillisec", "1000"));
            }

            public static int[] GetCodes(IniValue param)
            {
                string codeString = param.ValueOf("Code", "");
                // Split always returns at least one element, so an empty Code is caught by its
                // own check below. A non-numeric Code fails in Convert.ToInt32.
                string[] strings = codeString.Split(',');
                int[] codes = new int[strings.Length];
                if (codes.Length == 0 || codeString.Trim().Length == 0)
                {
                    throw new ApplicationException(Trl.T("The Drink dispenser Code is not defined"));
                }
                for (int i = 0; i < strings.Length; i++)
                {
                    codes[i] = Convert.ToInt32(strings[i].Trim());
                }
                return codes;
            }            

            
            /// <summary>
            /// An empty or missing Url throws, so the device cannot be created without an address.
            /// </summary>
            static string GetHttpClientUrl(IniValue param)
            {
                string clientUrl = param.ValueOf("Url", "");
                if (String.IsNullOrEmpty(clientUrl))
                {
                    throw new Exception(Trl.T("The Drink dispenser Url is not defined"));
                }
                return clientUrl;
            }


        }

        
        /// <summary>
        /// Runs the poll action on each tick of a repeating System.Timers.Timer, whose Elapsed
        /// handler runs on a thread-pool thread.
        /// </summary>
        private class Poller
        {
            private readonly Timer _timer;
            private object _timerEventLocker = new object();

            public Poller(Action pollAction, double intervalMillisec = 1000)
            {
                intervalMillisec = (intervalMillisec > 0) ? intervalMillisec : 1000;
                _timer = new Timer(intervalMillisec); 
                _timer.Elapsed += (sender, e) =>
                {
                    // TryEnter returns at once, so a tick that arrives while the previous poll is
                    // still running is skipped, not queued, and polls never overlap. Example: a
                    // poll taking 2500 ms at a 1000 ms interval drops about two ticks.
                    bool lockWasTaken = System.Threading.Monitor.TryEnter(_timerEventLocker);
                    if (!lockWasTaken) return;
                    try
                    {
                        pollAction.Invoke();
                    }
                    finally
                    {
                        // Exit is reached only when the lock was taken, since the handler returns
                        // above otherwise.
                        System.Threading.Monitor.Exit(_timerEventLocker);
                    }
                };
            }

            public void Enable() { _timer.Start(); }

            public void Disable() { _timer.Stop(); }
        }

        private class DispenserCommunication
        {
            /// <summary>
            /// Issues one request per method against paths under the base URL given at
            /// construction, and traces each request and answer.
            /// </summary>
            public class DispenserCommand
            {
                public const string DispenserName = "SmartSchank";
                

                private readonly string _commUrlPath;

                public DispenserCommand(string ulrpath)
                {
                    _commUrlPath = ulrpath;
                }

                public ServerResponse CreditsGet(string req = null)
                {
                    return MakeRequest("credits",RequestMethods.GET, req);
                }
                public ServerResponse CreditsPost(string req = null)
                {
                    return MakeRequest("credits", RequestMethods.POST, req);
                }
                /// <summary>
                /// The id is appended to "credits" with no separator, so the path is "credits"
                /// followed directly by the id text; SendCredit passes the Location header exactly
                /// as received.
                /// </summary>
                public ServerResponse CreditDelete(string id)
                {
                    return MakeRequest("credits"+id, RequestMethods.DELETE);
                }
                public ServerResponse CreditGet(string id)
                {
                    return MakeRequest("credits"+id, RequestMethods.GET);
                }
                public ServerResponse CreditPut(string id, string req)
                {
                    return MakeRequest("credits"+id, RequestMethods.PUT, req);
                }
                public ServerResponse DebitsDelete()
                {
                    return MakeRequest("debits", RequestMethods.DELETE);
                }
                /// <summary>
                /// Only this request is traced through TrcFull; all others use Trc.
                /// </summary>
                public ServerResponse DebitsGet()
                {
                    return MakeRequest("debits", RequestMethods.GET,null, true);
                }
                public ServerResponse DebitDelete(int id)
                {
                    return MakeRequest($"debits/{id}", RequestMethods.DELETE);
                }
                public ServerResponse DebitGet(int id)
                {
                    return MakeRequest($"debits/{id}", RequestMethods.GET);
                }

                /// <summary>
                /// The local writeTrace picks the trace level for this request, and the answer is
                /// logged with its status as both number and name.
                /// </summary>
                ServerResponse MakeRequest(string command, RequestMethods method, string request = null, bool doTraceFull = false)
                {
                    void writeTrace(string s)
                    {
                        if (doTraceFull) Trace.TrcFull(s);
                        else Trace.Trc(s);
                    }

                    writeTrace($"SmartSchank <- {method.ToString()}: {_commUrlPath}/{command}; req: {request}");
                    var ans = SendReceiveMessage($"{_commUrlPath}/{command}", request, method.ToString());
                    writeTrace($"{DispenserName} -> {(int)ans.Status}:{ans.Status.ToString()} - {ans.Answer}");
                    return ans;
                }


            }

            readonly string _urlPath;

            /// <summary>
            /// Example: with the defaults, requests go to "{Url}/cash/1.0/debits" and
            /// "{Url}/cash/1.0/credits".
            /// </summary>
            public DispenserCommunication(string url, string apiversion = "1.0", string apiname = "cash")
            {
                _urlPath = $"{url}/{apiname}/{apiversion}";
            }

            /// <summary>
            /// A new DispenserCommand is built on each call; it holds only the base path.
            /// </summary>
            public bool SendCredit(SmartSchankCredit credit)
            {
                bool success = false;
                var conn = new DispenserCommand(_urlPath);
                // Ignoring null and default values drops unset members, including an Articlename
                // equal to its declared default "".
                string request = JsonConvert.SerializeObject(credit, Formatting.Indented,
                    new JsonSerializerSettings {NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore});
                var answ = conn.CreditsPost(request);
                if (answ.Status == HttpStatusCode.Created)
                {
                    // The credit counts as sent only after the same body is PUT to the location
                    // returned for the created entry and that PUT returns 200.
                    var location = answ.Headers["Location"];
                    success = conn.CreditPut(location,request).Status == HttpStatusCode.OK;
                }

                return success;
            }

            /// <summary>
            /// Reads at most one debit per call, the first in the list; with several pending, each
            /// poll tick takes one.
            /// </summary>
            public SmartSchankDebit ReadDebit()
            {
                SmartSchankDebit debit = null;
                var conn = new DispenserCommand(_urlPath);
                var answ = conn.DebitsGet();
                if (answ.Status == HttpStatusCode.OK)
                {
                    var debits = JsonConvert.DeserializeObject<SmartSchankAllDebits>(answ.Answer);
                    if (debits != null && debits.Debits.Length > 0)
                    {
                        Trace.Trc($"{DispenserCommand.DispenserName} - available debits: {debits.Debits.Length}");
                        var readDebit = debits.Debits[0];
                        var debitString = JsonConvert.SerializeObject(readDebit);
                        Trace.Trc($"{DispenserCommand.DispenserName} - reading debit: {debitString}");
                        // The debit is handed over only after the dispenser confirms its deletion
                        // with 200. Other answers leave it pending so a later poll reads it again,
                        // while 503 triggers the offline path.
                        var deleteAnsw = conn.DebitDelete(readDebit.ID);
                        if (deleteAnsw.Status == HttpStatusCode.OK)
                        {
                            debit = readDebit;
                        }
                        else if (deleteAnsw.Status == HttpStatusCode.ServiceUnavailable)
                        {
                            throw new DrinkDispenserException();
                        }
                    }
                }
                else if (answ.Status == HttpStatusCode.ServiceUnavailable)
                {
                    throw new DrinkDispenserException();
                }
                return debit;
            }


            

            public class ServerResponse
            {
                public string Answer { get; set; }

                public HttpStatusCode Status { get; set; }

                public string ExceptionMessage { get; set; }

                public WebHeaderCollection Headers { get; set; }

                public override string ToString()
                {
                    return $"{(int)Status}: {Status}\n{Answer ?? ExceptionMessage}";
                }
            }

            /// <summary>
            /// The body is encoded with enc (ASCII by default) and the answer is decoded as UTF-8;
            /// transport errors are folded into the returned ServerResponse.
            /// </summary>
            public static ServerResponse SendReceiveMessage(string url,
                string request = null,
                string method = "GET",
                int timeoutMillisec = 2000,
                string contentType = "application/x-json",
                Encoding enc = null)
            {
                var ans = new ServerResponse();
                enc = enc ?? Encoding.ASCII;

                //creating http request
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Method = method;
                httpWebRequest.ContentType = contentType;
                httpWebRequest.Timeout = timeoutMillisec;
                // Reads and writes on the streams use the same limit as the connect/response
                // Timeout.
                httpWebRequest.ReadWriteTimeout = timeoutMillisec;

                //writing (sending) the request
                if (request != null)
                {
                    //create the request with the headers
                    byte[] buffer = enc.GetBytes(request);
                    // The body is written before the try block, so exceptions from opening or
                    // writing the request stream reach the caller.
                    httpWebRequest.ContentLength = buffer.Length;


                    //get the stream
                    using (Stream stream = httpWebRequest.GetRequestStream())
                    {
                        // write the request
                        stream.Write(buffer, 0, buffer.Length);
                    }
                }
                //reading the response
                try
                {
                    using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                    {
                        Stream responseStream = httpWebResponse.GetResponseStream();
                        using (StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8))
                        {
                            ans.Answer = streamReader.ReadToEnd();
                        }
                        ans.Headers = httpWebResponse.Headers;
                        ans.Status = httpWebResponse.StatusCode;
                    }
                }
                catch (WebException e)
                {
                    // GetResponse throws WebException for error statuses such as 503, so the
                    // status is taken from the attached response. When there is no response, as on
                    // a timeout or a refused connection, NotFound is reported and Answer and
                    // Headers stay null.
                    ans.Status = ((e.Response as HttpWebResponse)?.StatusCode ?? HttpStatusCode.NotFound);
                    e.Response?.Close();
                }
                catch (Exception e)
                {
                    // Here Status keeps its default of 0, which no caller treats as success.
                    ans.ExceptionMessage = e.Message;
                }
                return ans;
            }

            /// <summary>
            /// The names are sent as the HTTP method through ToString.
            /// </summary>
            enum RequestMethods
            {
               GET,
               HEAD,
               POST,
               PUT,
               DELETE,
               TRACE,
               OPTIONS
            }

            enum DispenserStatusCodes
            {
                OK = 200,
                Created = 201,
                Accepted = 202,
                NotFound = 404,
                Gone = 410,
                ServiceUnavailable = 503
            }
        }


        public class SmartSchankCredit
        {
            public int ID { get; set; }
            public int Waiter { get; set; }
            public int PLU { get; set; }
            public int Table { get; set; }
            public int Count { get; set; }
            public int Place { get; set; }
            [System.ComponentModel.DefaultValue("")]
            public string Articlename { get; set; }
            public float Price { get; set; }
        }

        public class SmartSchankAllDebits
        {
            public SmartSchankDebit[] Debits { get; set; }
        }

        public class SmartSchankDebit
        {
            public int ID { get; set; }

            /// <summary>
            /// Returns PLU as an integer, or 0 when it is missing or not a valid integer.
            /// </summary>
            public int DispenserArticleCode { get { var code = 0; int.TryParse(PLU, out code); return code; } }

            public int Waiter { get; set; }

            public string PLU { get; set; }

            public int Table { get; set; }

            public object Place { get; set; }

            public int Count { get; set; }

            public string Articlename { get; set; }
        }

        /// <summary>
        /// Marks the failures that take PollDispenserAction's offline path.
        /// </summary>
        class DrinkDispenserException : Exception
        {
            public DrinkDispenserException(Exception e) : base("Drink Dispenser Exception", e)
            {
            }

            public DrinkDispenserException()
            {
            }
        }

    }
}
