/*
 * Exchanges JSON with a provider's HTTP API. STMLogin posts credentials to the auth endpoint and
 * stores the returned token and shop id; each Sync method then stamps that shop id onto its
 * payload and hands it to SyncEntity, which checks for a token and posts to a rebuild endpoint
 * with a Bearer header. All traffic goes through SendMessage, which joins the provider Url with a
 * relative path, serializes and deserializes with Newtonsoft.Json, and turns every failure into a
 * null result. The token and shop id are instance state, so STMLogin has to succeed before any
 * Sync call.
 */
using QUAVORIX.Core.Debug;
using Newtonsoft.Json;
using Plugin.Renranix.SharedClasses.DataClasses;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Plugin.Renranix.SharedClasses
{
    public class WebOrderProviderConsumerBase : IWebOrderProviderConsumer
    {
        /// <summary>
        /// Supplies Code for trace lines and the base Url; SendMessage may append a trailing slash
        /// to that Url in place.
        /// </summary>
        protected RenranixSetupProvider _provider;
        protected string _providerShopId;
        /// <summary>
        /// Endpoint paths relative to the provider Url, overridable by subclasses; UrlAuth also
        /// decides which requests have their content masked in traces.
        /// </summary>
        protected virtual string UrlAuth => @"auth/local";
        protected virtual string UrlSyncTables => @"tillsync/rebuild/tables";
        protected virtual string UrlSyncCategories => @"tillsync/rebuild/categories";
        protected virtual string UrlSyncProducts => @"tillsync/rebuild/products";
        protected virtual string UrlSyncPricelevels => @"tillsync/rebuild/pricelevels";

        /// <summary>
        /// Bearer token from the last STMLogin; it is empty after a failed or unanswered login,
        /// which makes the protected STMLogin() report no session.
        /// </summary>
        public string _token { get; set; }
        public string ProviderShopId => _providerShopId;

        public string ProviderToken => _token;

        public WebOrderProviderConsumerBase(RenranixSetupProvider provider)
        {
            // A null provider throws NullReferenceException at construction, so later members read
            // _provider without checks.
            _provider = provider ?? throw new NullReferenceException("invalid provider");
        }

        /// <summary>
        /// Reports only whether a token is held; it makes no request and does not check whether the
        /// server still accepts the token.
        /// </summary>
        protected bool STMLogin()
        {
            return !string.IsNullOrEmpty(_token);
        }
        public bool STMLogin(string userName, string password)
        {
            // Clears the previous session first, so a failed login leaves no stale token or shop
            // id behind.
            _token = string.Empty;
            _providerShopId = string.Empty;
            STMAuth mess = new STMAuth()
            {
                username = userName,
                password = password
            };
            string jsonMessage = JsonConvert.SerializeObject(mess);
            try
            {
                // Passing an empty token keeps the Authorization header off the auth request.
                var response = SendMessage<STMAuthResp>(jsonMessage, UrlAuth, string.Empty);
                if (response != null)
                {
                    _token = response.token;
                    if (response.data != null)
                    {
                        _providerShopId = response.data.id;
                    }
                    if (!string.IsNullOrEmpty(response.error))
                    {
                        Trace.Trc(_provider.Code + " - Login error response:" + response.error);
                    }
                    // Returns true for any deserialized reply, even one with error text or no
                    // token; a null reply falls through to false.
                    return true;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, true);
                return false;
            }
            return false;
        }

        public STMRespContent SyncEntity(STSyncEntities entity, object entities, string uri)
        {
            // Without a token this returns an error result and sends nothing.
            if(!STMLogin())
            {
                return new STMRespContent($"{_provider.Code} - Sync {entity}: invalid token.");
            }
            string jsonMessage = JsonConvert.SerializeObject(entities);
            Trace.Trc($"{_provider.Code} - Sync {entity}");
            // A null result covers every transport, HTTP status and parse failure in SendMessage;
            // it is replaced below by an error result, so callers never get null.
            var response = SendMessage<STMRespContent>(jsonMessage, uri, _token);
            if (response == null)
            {
                response = new STMRespContent($"Renranix - Sync {entity}: HTTP ERROR.");
            }
            return response;
        }

        /// <summary>
        /// All four Sync methods follow one pattern: overwrite the payload's shop id with the one
        /// from login, sync, and on an empty Error set TotalSent to the number of instances, e.g.
        /// 12 categories give TotalSent 12 next to the server's created and updated lists.
        /// </summary>
        public STMRespContent SyncCategories(STMCategories categories)
        {
            // The caller's object is modified: any shop id it held is replaced by the id from the
            // last login.
            categories.shop_id = _providerShopId;
            var response = SyncEntity(STSyncEntities.Categories, categories, UrlSyncCategories);
            // On failure TotalSent stays 0, because it is only recorded here after success.
            if (string.IsNullOrEmpty(response.Error))
            {
                response.TotalSent = categories.instances.Count;
            }
            return response;
        }
        public STMRespContent SyncPricelevels(STMPricelevelList pricelevels)
        {
            pricelevels.ShopId = _providerShopId;
            var response = SyncEntity(STSyncEntities.Pricelevels, pricelevels, UrlSyncPricelevels);
            if (string.IsNullOrEmpty(response.Error))
            {
                response.TotalSent = pricelevels.Instances.Count;
            }
            return response;
        }

        public STMRespContent SyncProducts(STMProducts products)
        {
            products.shop_id = _providerShopId;
            var response = SyncEntity(STSyncEntities.Products, products, UrlSyncProducts);
            if(string.IsNullOrEmpty(response.Error))
            {
                response.TotalSent = products.instances.Count;
            }
            return response;
        }

        public STMRespContent SyncTables(STMTables tables)
        {
            tables.shop_id = _providerShopId;
            var response = SyncEntity(STSyncEntities.Tables, tables, UrlSyncTables);
            if (string.IsNullOrEmpty(response.Error))
            {
                response.TotalSent = tables.instances.Count;
            }
            return response;
        }

        /// <summary>
        /// Reading this property always throws NotSupportedException.
        /// </summary>
        public bool IsPluginAssortmentAvailable => throw new NotSupportedException();

        /// <summary>
        /// Generic over the reply type so one POST path serves both auth and sync; on every failure
        /// it returns default(TResponse), which is null under the class constraint, instead of
        /// throwing.
        /// </summary>
        protected virtual TResponse SendMessage<TResponse>(string jsonContent, string uri, string token) where TResponse : class
        {
            try
            {
                // Makes the join below yield base + "/" + path, e.g. Url "base" and path
                // "auth/local" give "base/auth/local"; the change persists on _provider.
                if (!_provider.Url.EndsWith("/"))
                {
                    _provider.Url += "/";
                }
                // Masks both the request and the reply of the login call in traces, since they
                // carry the credentials and the token.
                bool hideContent = uri == UrlAuth;
                var t = WebRequest.Create(_provider.Url + uri);
                t.Method = "POST";
                Trace.TrcFull($"{_provider.Code} - request: {(hideContent ? "***" : jsonContent)}");
                byte[] content = Encoding.UTF8.GetBytes(jsonContent);
                // ContentLength is the UTF-8 byte count rather than the string length, so
                // multibyte characters are counted correctly; it is set before the request stream
                // is opened.
                t.ContentLength = content.Length;
                // The login call passes string.Empty and so sends no Authorization header.
                if (token != string.Empty)
                {
                    t.Headers["Authorization"] = $"Bearer {token}";
                }
                t.ContentType = "application/json";
                using (Stream stream = t.GetRequestStream())
                {
                    stream.Write(content, 0, content.Length);
                }
                // For HTTP, a non-success status makes GetResponse throw WebException, which is
                // handled below, so this point is reached only with a success status.
                var response = t.GetResponse();
                if (response == null)
                {
                    Trace.Trc($"Renranix - null response recieved.");
                    return default(TResponse);
                }
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    var responseText = streamReader.ReadToEnd();
                    // JSON that fails to parse throws a Newtonsoft exception, which the general
                    // handler below turns into null.
                    var data = JsonConvert.DeserializeObject<TResponse>(responseText);
                    Trace.TrcFull($"{_provider.Code}- success response: {(hideContent ? "***" : responseText)}");
                    return data;
                }
            }
            catch(WebException httpex)
            {
                // When the server answered with an error status, its body is read and traced
                // before returning null; without a response, such as on a connection failure, only
                // the exception is logged.
                if(httpex.Response != null)
                {
                    using (var streamReader = new StreamReader(httpex.Response.GetResponseStream()))
                    {
                        var responseText = streamReader.ReadToEnd();
                        Trace.Trc($"{_provider.Code}- error response: {responseText}");
                        Trace.LogException(httpex, $"{_provider.Code}- SendMessage", true);
                        return default(TResponse);
                    }
                }
                Trace.LogException(httpex, $"{_provider.Code} SendMessage", true);
                return default(TResponse);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, $"Renranix SendMessage", true);
                return default(TResponse);
            }
        }
    }
}
