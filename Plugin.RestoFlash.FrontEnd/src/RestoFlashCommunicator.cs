/*
 * Talks to a RestoFlash server over HTTPS for one till: it registers an account for the shop and
 * till, fetches pending checkouts, confirms batches of checkout codes and cancels batches of
 * transactions. InitializeCommunicator must succeed first. It stores the server address,
 * restaurant id and payment id, and through CreateAccountRequest it stores the user name the
 * server returns. Every later request sends that user name for Basic authentication. Each later
 * request also carries a timestamp and a signature that Utils.Sign makes from a pipe-joined
 * string. The public methods catch all exceptions and report failure as false, and the batch calls
 * turn HTTP errors whose message contains "500" into readable text through DecodeErrorException.
 */
using System;
using System.Text;
using System.Net;
using QUAVORIX.Core.DataClasses;
using System.IO;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Translation;
using System.Collections.Generic;

namespace Plugin.RestoFlash.FrontEnd
{
    class RestoFlashCommunicator
    {
        /// <summary>
        /// Fixed credentials used only in the Basic authentication header of the account-creation
        /// request; every later request authenticates with receivedUsername and password instead.
        /// </summary>
        private const string authenticationUsername = "<auth-username>";
        private const string authenticationPassword = "<auth-password>";

        /// <summary>
        /// Server address, restaurant id and payment id are compared with the shop settings on each
        /// InitializeCommunicator call to detect a change that requires a new account request.
        /// </summary>
        private string serverAddress;
        private string username;
        /// <summary>
        /// Body returned by the account-creation request; it is the Basic authentication user of
        /// every later request, and when cancelling it is also the restaurantPhoneId and the first
        /// part of the signature.
        /// </summary>
        private string receivedUsername;
        private string password;
        private string restaurantId;
        /// <summary>
        /// Becomes true only after an account request returned a non-empty answer, and false again
        /// whenever a later one fails.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Device identifier sent through Utils.Encode in every request and included unencoded in
        /// every signature string.
        /// </summary>
        private const string IMEI = "QUAVORIX";

        /// <summary>
        /// Templates filled with string Replace calls; {server} receives the configured address,
        /// which must therefore be given without a scheme because the template already holds it.
        /// </summary>
        private const string CREATEACCOUNT_URL = "https://{server}/createAccount.json";
        private const string GETCHECKOUTSTOVALIDATE_URL = "https://{server}/checkoutsToValidate/{timestampInMsUTC}/{encodedImei}/{encodedSignature}.json";
        private const string PROCESSCHECKOUTCODE_URL = "https://{server}/processCheckoutCode/{sponsorshipKey}/{validate}/{timestampInMsUTC}/{encodedReference}/{encodedImei}/{encodedSignature}.json";
        private const string CANCELTRANSACTION_URL = "https://{server}/cancelTransaction/{restaurantPhoneId}/{encodedImei}/{issuer}/{transactionId}/{amount}/{timestampInMsUTC}/{encodedSignature}.json";
        private const string MULTI_PROCESSCHECKOUTCODE_URL = "https://{server}/processCheckoutCodes.json";
        private const string MULTI_CANCELTRANSACTION_URL = "https://{server}/cancelTransactions.json";

        /// <summary>
        /// The configured RestoFlash payment
        /// </summary>
        private int paymentID = -1;

        /// <summary>
        /// The payment id where the RestoFlash is configured to operate.<br></br>
        /// It doesn't work with multiple RestoFlash payments.
        /// </summary>
        public int PaymentID { get { return paymentID; } }

        /// <summary>
        /// Get whether the communicator is initialized
        /// </summary>
        public bool Initialized { get { return initialized; } }

        /// <summary>
        /// Returns the whole seconds elapsed since the Unix epoch in UTC, truncated by the int
        /// cast, so 1000.9 elapsed seconds yield 1000; this value fills every timestampInMsUTC
        /// field and signature.
        /// </summary>
        private long GetTimeInMilis()
        {
            return (int) DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// Initializes the communicator. It adds a new account or lets the server do nothing<br></br>
        /// if the username already exists.<br></br>
        /// </summary>
        /// <param name="shopData">The shop holding server address, restaurant id and payment id</param>
        /// <param name="tillData">The till</param>
        /// <returns></returns>
        public bool InitializeCommunicator(DbShop shopData, DbTill tillData)
        {
            // A missing shop, server address or restaurant id, or a payment id that SafeConvert
            // turns into 0, leaves the communicator uninitialized without touching the stored
            // settings.
            if (shopData == null || shopData["rf_server_address"] == null || SafeConvert.ToInt32(shopData["rf_payment_id"]) == 0 || shopData["rf_restaurantid"] == null)
            {
                Trace.Log("RestoFlash parameters missing");
                initialized = false;
                return false;
            }

            // User name and password derive only from the shop and till codes, e.g. shop code 12
            // and till code 3 give "S12T3"; they are rebuilt on every call, even when no account
            // request follows.
            username = string.Format("S{0}T{1}", shopData.Code, tillData.Code);
            password = string.Format("<password-prefix>{0}", username);

            bool newData = false;

            // On the first call the stored fields are null and paymentID is -1, so any valid
            // setting differs and forces an account request, as does any later change of address,
            // restaurant id or payment id.
            if (shopData["rf_server_address"].ToString() != serverAddress)
            {
                newData = true;
            }

            if (shopData["rf_restaurantid"].ToString() != restaurantId)
            {
                newData = true;
            }

            if (SafeConvert.ToInt32(shopData["rf_payment_id"]) != this.paymentID)
            {
                newData = true;
            }

            if (newData || !initialized)
            {
                // Stored before the request because CreateAccountRequest reads these fields; if
                // the request fails they stay stored, but initialized is false, so the next call
                // with the same settings retries.
                this.serverAddress = shopData["rf_server_address"].ToString();
                this.restaurantId = shopData["rf_restaurantid"].ToString();
                this.paymentID = SafeConvert.ToInt32(shopData["rf_payment_id"]);

                if (CreateAccountRequest())
                {
                    initialized = true;
                }
                else
                {
                    initialized = false;
                }

                return initialized;
            }

            // Settings unchanged and already initialized: returns true without any network call.
            return true;
        }

        /// <summary>
        /// Send a request to the RestoFlash server to create a new account. If the account<br></br>
        /// already exists, this method will accept the request. It will return false only for exceptions.<br></br>
        /// </summary>
        /// <returns>true if everything is ok</returns>
        private bool CreateAccountRequest()
        {
            // The public key comes from a resource file and is sent through Utils.Encode along
            // with the password and IMEI.
            string publicKey = Utils.ReadResourceFile("public.pem");
            // Form body in which the restaurant id is sent as apiKey and the user name goes
            // without Utils.Encode.
            string data = string.Format("apiKey={0}&userName={1}&encodedPassword={2}&encodedImei={3}&encodedPublicKey={4}", this.restaurantId, username, Utils.Encode(password), Utils.Encode(IMEI), Utils.Encode(publicKey));

            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(CREATEACCOUNT_URL.Replace("{server}", this.serverAddress));

                Trace.TrcFull("RestoFlash CreateAccount on URL: {0}", request.RequestUri.ToString());
                Trace.TrcFull("RestoFlash CreateAccount user: {0}", username);
                request.Method = "POST";
                // Content type and Accept are both set to form encoding by one chained assignment.
                request.ContentType = request.Accept = "application/x-www-form-urlencoded";
                request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}", authenticationUsername, authenticationPassword)));

                using (Stream dataStream = request.GetRequestStream())
                using (StreamWriter writer = new StreamWriter(dataStream))
                {
                    writer.Write(data);
                }

                string ret = "";

                using (WebResponse response = request.GetResponse())
                using (Stream dataStream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(dataStream))
                {
                    ret = reader.ReadToEnd();
                }

                Trace.TrcFull("RestoFlash CreateAccount answer: {0}", ret);

                // Any non-empty body counts as success and becomes receivedUsername; an empty body
                // also returns false and leaves receivedUsername empty.
                receivedUsername = ret;
                return !string.IsNullOrEmpty(ret);
            }
            catch (Exception ex)
            {
                // Connection failures and non-success HTTP statuses, which GetResponse raises as
                // WebException, end here with false.
                Trace.LogException(ex, "RestoFlash CreatAccountRequest", false);
                return false;
            }
        }

        /// <summary>
        /// Get the pending transaction from RestoFlash server
        /// </summary>
        /// <param name="data">JSON object with all pending transactions</param>
        /// <returns></returns>
        public bool GetCheckoutsToValidateRequest(out String data)
        {
            // Stays null after a signing failure or an exception; after an empty answer it holds
            // the empty string while the method returns false.
            data = null;

            try
            {
                long time = GetTimeInMilis();

                // {encodedSignature} is left for later because the signature must be built from
                // this same timestamp.
                string url = GETCHECKOUTSTOVALIDATE_URL.Replace("{server}", this.serverAddress).Replace("{timestampInMsUTC}", time.ToString()).Replace("{encodedImei}", Utils.Encode(IMEI));

                //Create the signature string
                string signature = time.ToString() + "|" + IMEI;

                // Utils.Sign rewrites the string in place; for timestamp T the input is
                // "T|QUAVORIX", and the signed result goes into the URL without further encoding.
                if (!Utils.Sign(ref signature))
                    return false;

                url = url.Replace("{encodedSignature}", signature);

                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);

                Trace.TrcFull("RestoFlash GetCheckoutsToValidateRequest on URL: {0}", request.RequestUri.ToString());

                request.Method = "GET";

                request.ContentType = request.Accept = "application/json";
                // Relies on a prior successful InitializeCommunicator; before one,
                // receivedUsername is null and the header carries no user part.
                request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(receivedUsername + ":" + password));

                using (WebResponse response = request.GetResponse())
                using (Stream dataStream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(dataStream))
                {
                    data = reader.ReadToEnd();
                }

                Trace.TrcFull("RestoFlash GetCheckoutsToValidateRequest result: {0}", data);

                if (string.IsNullOrEmpty(data))
                {
                    Trace.Trc("RestoFlash GetCheckoutsToValidate returned empty string");
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "RestoFlash GetCheckoutsToValidate", false);
                return false;
            }
        }

        /// <summary>
        /// Send the confirmation to RestoFlash server and wait for reply
        /// Used only in MULTI payment
        /// </summary>
        /// <param name="transactions">The checkouts</param>
        /// <param name="transactionDate">The date used as reference of the transaction</param>
        /// <param name="data">The returned answer from RestoFlash</param>
        /// <param name="errorMessage">The error message, if any</param>
        /// <returns></returns>
        public bool ConfirmMultiPendingTransactions(List<CheckoutKey> transactions, DateTime transactionDate, out string data, out string errorMessage)
        {
            string dateRef = null;

            // DateTime.MinValue means no reference date; the null reference is turned into "NOREF"
            // by ProcessMultiPendingTransactions.
            if (transactionDate > DateTime.MinValue)
            {
                // Fourteen digits with no separators: four-digit year, month, day, then hour on a
                // 24-hour clock, minute and second.
                dateRef = transactionDate.ToString("yyyyMMddHHmmss");
            }

            return ProcessMultiPendingTransactions(transactions, true, dateRef, out data, out errorMessage);
        }

        /// <summary>
        /// Shared worker for batch checkout processing, where confirmTransaction selects validate
        /// "1" or "0"; ConfirmMultiPendingTransactions passes true. It returns true only when the
        /// server answers with a non-empty body.
        /// </summary>
        private bool ProcessMultiPendingTransactions(List<CheckoutKey> transactions, bool confirmTransaction, string reference, out string data, out string errorMessage)
        {
            data = "";
            errorMessage = "";

            try
            {
                Trace.Trc("RestoFlash ProcessMultiPendingTransactions:");
                foreach (CheckoutKey t in transactions)
                {
                    Trace.Trc("  Key: {0}, Amount: {1}", t.Key, t.Amount);
                }

                long time = GetTimeInMilis();

                string validate = confirmTransaction ? "1" : "0";

                // With no reference, validate "1" and timestamp T, the string to sign becomes
                // "1|T|NOREF|QUAVORIX".
                if (string.IsNullOrEmpty(reference))
                    reference = "NOREF";

                //Create the signature string
                String signature = validate + "|" + time.ToString() + "|" + reference + "|" + IMEI;

                // A signing failure returns false with an error message.
                if (!Utils.Sign(ref signature))
                {
                    errorMessage = Trl.T("Signature failed");
                    return false;
                }

                // The checkout list is serialized by Utils.ConvertCheckoutKeyListToJson, and
                // partial acceptance is always refused. The reference is signed unencoded but
                // posted through Utils.Encode, while the signature itself is posted as Sign
                // returned it.
                string dataToPost = string.Format("checkouts={0}&acceptPartial=0&validate={1}&timestampInMsUTC={2}&encodedReference={3}&encodedImei={4}&encodedSignature={5}",
                    Utils.ConvertCheckoutKeyListToJson(transactions), validate, time.ToString(), Utils.Encode(reference), Utils.Encode(IMEI), signature);

                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(MULTI_PROCESSCHECKOUTCODE_URL.Replace("{server}", this.serverAddress));

                Trace.TrcFull("RestoFlash ProcessMultiPendingTransactions on URL: {0}", request.RequestUri.ToString());
                Trace.TrcFull("RestoFlash ProcessMultiPendingTransactions Data: {0}", dataToPost);
                request.Method = "POST";
                request.ContentType = request.Accept = "application/x-www-form-urlencoded";
                request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(receivedUsername + ":" + password));

                using (Stream dataStream = request.GetRequestStream())
                using (StreamWriter writer = new StreamWriter(dataStream))
                {
                    writer.Write(dataToPost);
                }

                using (WebResponse response = request.GetResponse())
                using (Stream dataStream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(dataStream))
                {
                    data = reader.ReadToEnd();
                }
                Trace.TrcFull("RestoFlash ProcessMultiPendingTransactions result: {0}", data);

                // An empty answer is a failure here and yields the translated "Empty answer"
                // message.
                if (string.IsNullOrEmpty(data))
                {
                    Trace.Trc("RestoFlash ProcessCheckoutCode returned empty string");
                    errorMessage = Trl.T("Empty answer");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // An HTTP 500 is recognised only by the exception text; its error body is decoded
                // into per-payment lines and the exception is not logged, while any other failure
                // is logged and its raw message returned.
                if (ex is WebException && ex.Message.Contains("500"))
                {
                    errorMessage = DecodeErrorException(ex as WebException, Trl.T("Transaction not found"));
                }
                else
                {
                    Trace.LogException(ex, "RestoFlash ProcessMultiPendingTransactions", false);
                    errorMessage = ex.Message;
                }

                return false;
            }
        }

        /// <summary>
        /// Cancels a batch of transactions; the server's answer is discarded, and only success and
        /// the error message reach the caller.
        /// </summary>
        public bool DeleteMultiTransactions(List<TransactionLight> transactions, out string errorMessage)
        {
            String data = null;
            return ProcessCancelMultiTransactions(transactions, out data, out errorMessage);
        }

        private bool ProcessCancelMultiTransactions(List<TransactionLight> transactions, out string data, out string errorMessage)
        {
            data = "";
            errorMessage = "";

            try
            {
                Trace.Trc("RestoFlash ProcessCancelMultiTransactions:");
                foreach (TransactionLight t in transactions)
                {
                    Trace.Trc("  Id: {0}, Amount: {1}", t.id.ToString(), t.val);
                }

                long time = GetTimeInMilis();

                // The issuer of the first transaction is used for the whole batch. An empty list
                // throws here and a null list throws in the loop above, and both are caught below
                // and returned as the exception message.
                string issuer = transactions[0].isCode;

                //Create the signature string
                string signature = receivedUsername + "|" + IMEI + "|" + issuer + "|" + time.ToString();

                // Signed over receivedUsername, IMEI, issuer and timestamp in that order, e.g.
                // "U|QUAVORIX|I|T"; this order differs from the confirmation signature.
                if (!Utils.Sign(ref signature))
                {
                    errorMessage = Trl.T("Signature failed");
                    return false;
                }

                // The restaurantPhoneId field carries receivedUsername, and the transactions are
                // serialized by Utils.ConvertTransactionsForCancel; issuer and user name are
                // posted without Utils.Encode.
                string dataToPost = string.Format("issuer={0}&transactions={1}&restaurantPhoneId={2}&timestampInMsUTC={3}&encodedImei={4}&encodedSignature={5}",
                        issuer, Utils.ConvertTransactionsForCancel(transactions), receivedUsername, time.ToString(), Utils.Encode(IMEI), signature);

                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(MULTI_CANCELTRANSACTION_URL.Replace("{server}", this.serverAddress));

                Trace.TrcFull("RestoFlash ProcessCancelMultiTransactions on URL: {0}", request.RequestUri.ToString());
                Trace.TrcFull("RestoFlash ProcessCancelMultiTransactions Data: {0}", dataToPost);
                request.Method = "POST";
                request.ContentType = request.Accept = "application/x-www-form-urlencoded";
                request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(receivedUsername + ":" + password));

                using (Stream dataStream = request.GetRequestStream())
                using (StreamWriter writer = new StreamWriter(dataStream))
                {
                    writer.Write(dataToPost);
                }

                using (WebResponse response = request.GetResponse())
                using (Stream dataStream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(dataStream))
                {
                    data = reader.ReadToEnd();
                }
                Trace.TrcFull("RestoFlash ProcessCancelMultiTransactions result: {0}", data);

                // Unlike confirmation, an empty answer still counts as success.
                return true;
            }
            catch (Exception ex)
            {
                if (ex is WebException && ex.Message.Contains("500"))
                {
                    errorMessage = DecodeErrorException(ex as WebException, Trl.T("Transaction not found"));
                }
                else
                {
                    Trace.LogException(ex, "RestoFlash ProcessCancelMultiTransactions", false);
                    errorMessage = ex.Message;
                }
                return false;
            }
        }

        /// <summary>
        /// Reads the body of the failed response and expects a JSON array of objects with "key" and
        /// "message" fields. It builds one translated "Payment nr." line per element from its key
        /// and only traces the message. A null or empty array returns defaultMessage, and so does
        /// any exception from a missing response, an unreadable body or a parse error, through the
        /// catch.
        /// </summary>
        private string DecodeErrorException(WebException e, string defaultMessage)
        {
            try
            {
                string ret = "";

                using (Stream dataStream = e.Response.GetResponseStream())
                using (StreamReader reader = new StreamReader(dataStream))
                {
                    ret = reader.ReadToEnd();
                }

                Trace.Trc("RestoFlash error {0}. Data: {1}", e.Message, ret);

                JsonArray arrayObject = new JsonParser().DecodeArray(ret);

                if (arrayObject != null && arrayObject.Count > 0)
                {
                    string message = "";
                    foreach (JsonObject jsonObject in arrayObject)
                    {
                        Trace.Trc("  Key: {0}, Message: {1}", jsonObject.GetString("key"), jsonObject.GetString("message"));
                        // Each line ends with a newline, so elements with keys A and B give
                        // "Payment nr. A\nPayment nr. B\n" when Trl.T leaves the text as it is.
                        message += Trl.T("Payment nr. {0}\n", jsonObject.GetString("key"));
                    }
                    return message;
                }
                else
                    return defaultMessage;
            }
            catch
            {
                return defaultMessage;
            }
        }
    }
}
