/*
 * Helpers for calling an HTTP identity server: create a client on a base address, fetch JSON and
 * deserialize it, run one operation on a client from a factory and then dispose it, and check a
 * method name against the list of unprotected methods.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;

namespace QUAVORIX.Admin.Server.Authentication
{
    public static class AuthenticationExtensions
    {
        static HttpClient ClientFactory()
        {
            return new HttpClient();
        }
        public static HttpClient CreateClient(string baseUrlIdentityServer)
        {
            HttpClient client = ClientFactory();
            client.BaseAddress = new Uri(baseUrlIdentityServer);
            return client;
        }
        public static T Get<T>(this HttpClient httpClient, string requestUri)
        {
            // Blocks on the request and then on the body read, and deserializes the body text into
            // T.
            var jsonString = httpClient.GetAsync(requestUri).Result.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<T>(jsonString.Result);
        }

        public static T RunAndDispose<T>(this Func<HttpClient> clientFactory, Func<HttpClient, T> operation)
        {
            using (var client = clientFactory())
            {
                return operation(client);
            }
        }
		public static bool IsProtected(this string method)
        {
            // A method counts as protected unless it is listed in UnprotectedMethods.
            return !AuthenticationConstants.UnprotectedMethods.Contains(method);
        }
    }
}
