/*
 * Wraps one RestSharp client bound to a base URL and timeout: it builds requests with optional
 * headers and a JSON body, then executes them. The constructor also enables the given TLS protocol
 * process-wide and stores client-credentials OAuth form fields for a derived class to send. Both
 * GetResponse overloads trace any exception and return a default instead of throwing, so callers
 * must check for null.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using Valnotia.Diagnostic;

namespace Obrolix.Consumer
{
    public class BaseConsumer
    {
        #region Fields
        private RestClient _restClient = null;
        private int _wsTimeout = 15000;
        #endregion

        #region Public Properties
        internal Dictionary<string, string> _authParameters { get; private set; }
        #endregion

        #region Overridden Methods
        public BaseConsumer(string endPointBaseUrl, string clientId, string clientSecret, SecurityProtocolType securityProtocolType, int timeout)
        {
            // The |= adds this protocol to those already enabled for the whole process instead of
            // replacing them.
            ServicePointManager.SecurityProtocol |= securityProtocolType;

            // Values below 5000 ms are ignored and 15000 is kept; for example, 3000 gives 15000
            // and 8000 gives 8000.
            if (timeout >= 5000)
            {
                _wsTimeout = timeout;
            }

            var clientOptions = new RestClientOptions(endPointBaseUrl) { MaxTimeout = _wsTimeout };
            _restClient = new RestClient(clientOptions);
            _authParameters = new Dictionary<string, string>();
            _authParameters.Add("client_id", clientId);
            _authParameters.Add("client_secret", clientSecret);
            _authParameters.Add("grant_type", "client_credentials");
        }
        #endregion

        #region Public methods
        public void SetTimeout(int wsTimeout)
        {
            _wsTimeout = wsTimeout;
        }
        public RestRequest BuildRequest(string uri, Method method, Dictionary<string, string> header = null, object bobyRequest = null)
        {
            RestRequest request = new(uri, method);
            if (header != null)
            {
                // Each pair becomes one header as given; a null dictionary adds none.
                foreach (var authCfg in header)
                {
                    request.AddHeader(authCfg.Key, authCfg.Value);
                }

            }
            if (bobyRequest != null)
            {
                request.AddJsonBody(bobyRequest);
            }
            return request;
        }
        public TOutput GetResponse<TOutput>(RestRequest request) where TOutput : new()
        {
            try
            {
                // Only the deserialized Data is returned, so the status code and error details are
                // lost to the caller.
                return _restClient.Execute<TOutput>(request).Data;
            }
            catch (Exception e)
            {
                Trace.TrcException(e);
                return default(TOutput);
            }
        }
        public RestResponse GetResponse(RestRequest request)
        {
            try
            {
                return _restClient.Execute(request);
            }
            catch (Exception e)
            {
                Trace.TrcException(e);
                return null;
            }
        }
        #endregion
    }
}
