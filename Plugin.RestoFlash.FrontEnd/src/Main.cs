/*
 * Provides the helpers and data types for RestoFlash payments: Base64 encoding, RSA signing with a
 * key embedded in the assembly, reading embedded resources, and turning server JSON into checkout
 * and transaction objects. The plugin parses the pending-checkout JSON into CheckoutListItem
 * objects with GetCheckoutList, which drops checkouts already attached to the current transaction.
 * It builds JSON arrays from CheckoutKey or TransactionLight lists for requests and decodes the
 * confirmation answer into per-key transaction lists. TransRestoFlashDetails is the child item on
 * a payment that carries the chosen checkout and, once confirmed, its server transactions, which
 * it writes to the database and printer output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using QUAVORIX.Serialization.JSONs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.OpenSsl;
using QUAVORIX.Debug;
using Org.BouncyCastle.Security;
using System.Globalization;
using QUAVORIX.FrontEnd.BusinessLogic;
using System.Drawing;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;

namespace Plugin.RestoFlash.FrontEnd
{
    public static class Utils
    {
        /// <summary>
        /// Returns the Base64 form of the UTF-8 bytes, so "hi" becomes "aGk=".
        /// </summary>
        public static string Encode(string stringToEncode)
        {
            stringToEncode = Convert.ToBase64String(Encoding.UTF8.GetBytes(stringToEncode));            
            return stringToEncode;
        }

        /// <summary>
        /// On success the ref argument is replaced by the URL-safe Base64 RSA signature (PKCS#1
        /// v1.5 over SHA-256) of its UTF-8 bytes and true is returned. If the PEM resource is
        /// absent, the error is logged, false is returned and the string is left unchanged. The key
        /// is read from the resource again on every call.
        /// </summary>
        public static bool Sign(ref string stringToSign)
        {
            Assembly thisExe = Assembly.GetExecutingAssembly();
            string resName = "Plugin.RestoFlash.FrontEnd.Resources.private.pem";
            if (thisExe.GetManifestResourceNames().Contains(resName))
            {
                using (Stream privPemStream = thisExe.GetManifestResourceStream(resName))
                {
                    using (StreamReader privPemReader = new StreamReader(privPemStream))
                    {
                        PemReader pemReader = new PemReader(privPemReader);
                        // The cast requires the PEM to hold a full key pair; only its private half
                        // is used for signing.
                        AsymmetricCipherKeyPair pemKeyPair = (AsymmetricCipherKeyPair) pemReader.ReadObject();

                        byte[] bytesToSign = Encoding.UTF8.GetBytes(stringToSign);
                        ISigner signer = SignerUtilities.GetSigner("SHA256WithRSA");
                        signer.Init(true, pemKeyPair.Private);
                        signer.BlockUpdate(bytesToSign, 0, bytesToSign.Length);
                        stringToSign = Protect(Convert.ToBase64String(signer.GenerateSignature()));
                    }
                }
                return true;
            }
            else
            {
                Trace.Log(String.Format("ERROR ON Plugin.RestoFlash.FrontEnd.Utils.Sign: Unable to read embedded resource: {0}", resName));
                return false;
            }
        }

        /// <summary>
        /// Switches standard Base64 to the URL-safe alphabet: "ab+c/d==" becomes "ab-c_d==". The
        /// '=' padding is kept.
        /// </summary>
        private static string Protect(string stringToProtect)
        {
            return stringToProtect.Replace('+', '-').Replace('/', '_').Replace(Environment.NewLine, "");
        }

        /// <summary>
        /// Looks up fileName under the assembly's Resources namespace and returns its whole text. A
        /// missing resource is logged and yields "", so a caller cannot tell it apart from an empty
        /// file.
        /// </summary>
        public static string ReadResourceFile(string fileName)
        {
            Assembly thisExe = Assembly.GetExecutingAssembly();
            string resName = "Plugin.RestoFlash.FrontEnd.Resources.";
            resName += fileName;
            string config = "";
            if (thisExe.GetManifestResourceNames().Contains(resName))
            {
                using (Stream configStream = thisExe.GetManifestResourceStream(resName))
                {
                    using (StreamReader configStreamReader = new StreamReader(configStream))
                    {
                        config = configStreamReader.ReadToEnd();
                    }
                }
            }
            else
            {
                Trace.Log(String.Format("ERROR ON Plugin.RestoFlash.FrontEnd.Utils.ReadResourceFile: Unable to read embedded resource: {0}", resName));
            }
            
            return config;            
        }

        /// <summary>
        /// Null or empty input, or JSON without a "checkoutList" field, gives an empty list. When
        /// checkTransaction is given, a checkout is skipped if its id equals the CheckoutItem.id of
        /// a RestoFlash detail on any payment of that transaction, so one checkout cannot be
        /// offered twice. Each item is compared against every payment.
        /// </summary>
        public static List<CheckoutListItem> GetCheckoutList(string source, Transaction checkTransaction = null)
        {
            List<CheckoutListItem> ris = new List<CheckoutListItem>();

            if (String.IsNullOrEmpty(source))
            {
                return ris;
            }

            JsonObject jo = JsonParser.Parse(source);
            if (jo.ContainsField("checkoutList"))
            {
                JsonArray ja = jo.GetArray("checkoutList");
                if (ja.Count > 0)
                {
                    foreach (var val in ja)
	                {
                        CheckoutListItem ii = new CheckoutListItem((JsonObject)val);
                        bool isAlreadyAdded = false;
                        if (checkTransaction != null)
                        {
                            foreach (TransPayment payment in checkTransaction.GetItems<TransPayment>())
                            {
                                TransRestoFlashDetails transactionData = payment.GetFirstItemOf<TransRestoFlashDetails>();
                                if (transactionData != null && transactionData.CheckoutItem.id == ii.id)
                                {
                                    isAlreadyAdded = true;
                                    break;
                                }
                            }
                        }

                        if (!isAlreadyAdded)
                        {
                            ris.Add(ii);
                        }                        
	                }
                }
            }

            return ris;
        }

        /// <summary>
        /// Treats the value as milliseconds since the Unix epoch and adds the machine's current
        /// offset between local time and UTC. For example, 0 on a machine at UTC+1 gives 1970-01-01
        /// 01:00.
        /// </summary>
        public static DateTime ConvertDate(Int64 dateMilliseconds)
        {            
            DateTime startTime = DateTime.SpecifyKind(new DateTime(1970, 1, 1), DateTimeKind.Utc);
            return startTime.AddMilliseconds(dateMilliseconds + (DateTime.Now - DateTime.UtcNow).TotalMilliseconds);
        }

        /// <summary>
        /// Joins each key's JSON text with commas, so two keys give
        /// [{"key":"A","amount":1.50},{"key":"B","amount":2.00}]. Null or empty input gives "[]".
        /// </summary>
        public static string ConvertCheckoutKeyListToJson(List<CheckoutKey> list)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    sb.Append(item.ToString() + ",");
                }
                // Removes the comma left after the last element. It only runs when at least one
                // element was appended.
                sb.Length--;
            }
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Same layout as ConvertCheckoutKeyListToJson, using each transaction's id/amount form,
        /// for example [{"id":"42","amount":3.50}].
        /// </summary>
        public static string ConvertTransactionsForCancel(List<TransactionLight> list)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    sb.Append(item.ToString() + ",");
                }
                sb.Length--;
            }
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Each array element carries a "key" and either one "transaction" object or a
        /// "transactions" array, and the result maps that key to the parsed list. A null or empty
        /// array throws ArgumentException, and a repeated key makes Dictionary.Add throw.
        /// </summary>
        public static Dictionary<string, List<TransactionLight>> DecodeProcessTransactionAnswer(string data)
        {            
            Dictionary<string, List<TransactionLight>> ris = new Dictionary<string, List<TransactionLight>>();
            
	        JsonArray ja = new JsonParser().DecodeArray(data);
            if (ja == null || ja.Count == 0)
            {
                throw new ArgumentException("Unable to decode json data");
            }

            // The foreach cast makes any element that is not a JsonObject throw
            // InvalidCastException.
            foreach (JsonObject encodedItem in ja)
            {
                string key = encodedItem.GetString("key");
                List<TransactionLight> tmpList = new List<TransactionLight>();
                if (encodedItem.ContainsField("transaction"))
                {
                    JsonObject ito = encodedItem.GetObject("transaction");
                    TransactionLight itm = new TransactionLight();
                    itm.SetupFromJsonObject(ito);
                    tmpList.Add(itm);
                }
                else
                {
                    // This branch is used whenever "transaction" is absent, so the element is
                    // expected to hold "transactions" instead.
                    JsonArray itaa = encodedItem.GetArray("transactions");
                    foreach (JsonObject tmpItem in itaa)
                    {
                        TransactionLight itm = new TransactionLight();
                        itm.SetupFromJsonObject(tmpItem);
                        tmpList.Add(itm);
                    }
                }

                ris.Add(key, tmpList);
            }
            

            return ris;
        }
    }

    public class CheckoutListItem
    {
        public Int64 id;        
        public string userName;
        public DateTime ItemDate;
        public Int64 date;
        public decimal amount;
        public string reference;
        public string sponsorshipKey;
        public Int64 issuer;
        public decimal topUpAmount;
        public bool Confirmed;

        public CheckoutListItem() { }

        /// <summary>
        /// Fills only id, userName, date, ItemDate, amount and sponsorshipKey. reference, issuer,
        /// topUpAmount and Confirmed keep their default values; the plugin sets Confirmed after the
        /// server accepts the checkout.
        /// </summary>
        public CheckoutListItem(JsonObject obj)
        {
            id = obj.GetLong("id");
            userName = obj.GetString("userName");
            date = obj.GetLong("date");
            ItemDate = Utils.ConvertDate(date);
            amount = obj.GetDecimal("amount");
            sponsorshipKey = obj.GetString("sponsorshipKey");
        }
    }

    public class TransactionLight
    {
        public Int64 id;
        public decimal val;
        public Int64 scan;
        public DateTime TransactionDate;
        public string type;
        public string reference;
        public string ben;
        public string pid;
        public string gid;
        public string bid;
        public decimal vt;
        public string isCode;


        public TransactionLight() { }

        /// <summary>
        /// Maps the server's short field names, such as "ref" and "is", onto the fields.
        /// TransactionDate is derived from the "scan" milliseconds through ConvertDate.
        /// </summary>
        public void SetupFromJsonObject(JsonObject obj)
        {
            id = obj.GetLong("id");
            val = obj.GetDecimal("val");
            scan = obj.GetLong("scan");
            TransactionDate = Utils.ConvertDate(scan);
            type = obj.GetString("type");
            reference = obj.GetString("ref");
            ben = obj.GetString("ben");
            pid = obj.GetString("pid");
            gid = obj.GetString("gid");
            bid = obj.GetString("bid");
            vt = obj.GetDecimal("vt");
            isCode = obj.GetString("is");
        }

        public override string ToString()
        {
            // Writes id as a JSON string and val with two decimals in invariant culture, so id 42
            // and val 3.5 give {"id":"42","amount":3.50}.
            return String.Format("{{\"id\":\"{0}\",\"amount\":{1}}}", id.ToString(), val.ToString("0.00", CultureInfo.InvariantCulture));
        }

    }


    public class CheckoutKey
    {
        public string Key;
        public decimal Amount;

        public CheckoutKey() { }
        public CheckoutKey(string sponsorshipKey, decimal amount)
        {
            Key = sponsorshipKey;
            Amount = amount;
        }

        public override string ToString()
        {
            // The amount always uses a '.' separator and two decimals, whatever the till's
            // culture.
            return String.Format("{{\"key\":\"{0}\",\"amount\":{1}}}", Key, Amount.ToString("0.00", CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Attached as a child of a TransPayment. CheckoutItem must be set before GetDescription or
    /// either serializer runs, because they dereference it; Transactions stays null until
    /// confirmation fills it.
    /// </summary>
    public class TransRestoFlashDetails : TransItem
    {
        public CheckoutListItem CheckoutItem;
        public List<TransactionLight> Transactions;

        public TransRestoFlashDetails()
        {
            FontName = "Verdana";
            FontSize = "9";
            FontColor = Color.DeepPink.ToArgb().ToString();
        }

        /// <summary>
        /// Chains to the default constructor so the font settings apply here as well.
        /// </summary>
        public TransRestoFlashDetails(TransPayment owner, CheckoutListItem listItem)
            :this()
        {
            Owner = owner;
            CheckoutItem = listItem;
        }

        public override string GetDescription(BLogic bl)
        {
            return String.Format("RestoFlash {0}", CheckoutItem.sponsorshipKey);
        }

        /// <summary>
        /// Writes one trans_restoflash_details record per server transaction. Every record repeats
        /// this item's and the owner payment's hash codes, which ties them to the payment. With no
        /// transactions nothing is written here, but the base serialization still runs.
        /// </summary>
        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            if (Transactions != null && Transactions.Count > 0)
            {
                foreach (TransactionLight tr in Transactions)
                {
                            writer.WriteStartElement("trans_restoflash_details");

                            writer.WriteField("hash_code", this.GetHashCode());
                            writer.WriteField("payment_hash_code", Owner.GetHashCode());
                            writer.WriteField("sponsorship_key", CheckoutItem.sponsorshipKey);
                            writer.WriteField("amount", tr.val);
                            writer.WriteField("rf_id", tr.id);
                            // The raw millisecond value is stored as text next to the converted
                            // date.
                            writer.WriteField("transtimems", tr.scan.ToString());
                            writer.WriteField("rf_transdate", tr.TransactionDate);
                            writer.WriteField("rf_type", tr.type);
                            writer.WriteField("rf_reference", tr.reference);
                            writer.WriteField("customer_name", tr.ben);
                            writer.WriteField("rf_pid", tr.pid);
                            writer.WriteField("complement_amount", tr.vt);
                            writer.WriteField("rf_is", tr.isCode);

                            writer.WriteEndElement();
                        }     
                }
            base.SerializeToDB(bl, writer);
        }

        /// <summary>
        /// The printer block is emitted only after confirmation. It shows the checkout's key and
        /// amount once, followed by one transaction-detail entry per server transaction id.
        /// </summary>
        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            if (Transactions != null && Transactions.Count > 0)
            {
                writer.WriteStartElement("trans-restoflash-details");
                writer.WriteElement("payment-key", CheckoutItem.sponsorshipKey);
                writer.WriteElement("amount", CheckoutItem.amount);
                foreach (TransactionLight tr in Transactions)
                {
                    writer.WriteStartElement("transaction-detail");
                    writer.WriteElement("transaction-id", tr.id);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            base.SerializeToPrinter(bl, writer);
        }
    }
}
