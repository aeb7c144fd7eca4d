/*
 * Builds HttpClient instances aimed at an identity server, fetches and deserializes JSON over them
 * synchronously, and decides whether a method name needs authentication. CreateClient depends on
 * ClientFactory, which relaxes certificate checks only while a debugger is attached, and
 * RunAndDispose pairs a client factory with an operation so that client is disposed once the
 * operation returns.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace QUAVORIX.FrontEnd.Server.Authentication
{
    public static class AuthenticationExtensions
    {
        /// <summary>
        /// Create a httpclient using a correct self-signed certifcate validation in debug mode
        /// </summary>
        /// <returns>HttpClient</returns>
        private static HttpClient ClientFactory()
        {
            if (!Debugger.IsAttached)
            {
                return new HttpClient();
            }
            var httpClientHandler = new HttpClientHandler();
            // With a debugger attached, a certificate error is accepted only for a request whose
            // URI is loopback, and any other host still needs a certificate with no policy errors.
            httpClientHandler.ServerCertificateCustomValidationCallback = (message, cert, chain, errors) =>
            {
                return errors == SslPolicyErrors.None || (message?.RequestUri != null && message.RequestUri.IsLoopback); // Self-signed certificates only for a local server
            };
            return new HttpClient(httpClientHandler);
        }

        /// <summary>
        /// Create a http client with the base of the IdentityServer
        /// </summary>
        public static HttpClient CreateClient(this string baseUrlIdentityServer)
        {
            var httpClient = ClientFactory();
            httpClient.BaseAddress = new Uri(baseUrlIdentityServer);
            return httpClient;
        }

        public static T Get<T>(this HttpClient httpClient, string requestUri)
        {
            // Blocks on Result and never checks the status code, so an error response body is
            // deserialized as T too.
            var response = httpClient.GetAsync(requestUri).Result;
            var jsonString = response.Content.ReadAsStringAsync().Result;
            return JsonConvert.DeserializeObject<T>(jsonString);
        }

        public static T RunAndDispose<T>(this Func<HttpClient> clientFactory, Func<HttpClient, T> operation)
        {
            using (var client = clientFactory())
            {
                return operation(client);
            }
        }

        /// <summary>
        /// The list match is exact and case-sensitive, so any name not listed, null included,
        /// counts as protected.
        /// </summary>
        public static bool IsProtected(this string method) => !AuthenticationConstants.UnprotectedMethods.Contains(method);
    }
}
