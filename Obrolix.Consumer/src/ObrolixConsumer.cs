using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using Plugin.Obrolix.Consumer.DataClasses;
using Newtonsoft.Json;
using Valnotia.Diagnostic;

namespace Obrolix.Consumer
{
    /// <summary>
    /// Class that extends the BaseConsumer to create the requests to documented Obrolix Endpoints
    /// </summary>
    public sealed class ObrolixConsumer : BaseConsumer, IObrolixConsumer
    {
        #region Fields
        /// <summary>
        /// Filled in by SetAuthorizationFields and shared by every call on this instance, so it is
        /// not safe to use from several threads at once.
        /// </summary>
        private Dictionary<string, string> _globalHeader = null;
        private Auth _authToken;
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Initialize ObrolixConsumer instance with base parameters
        /// </summary>
        /// <param name="endPointBaseUrl">URL to access to Obrolix</param>
        /// <param name="clientId">Unique UUID generated in Obrolix</param>
        /// <param name="clientSecret">Unique ClientSecret in Obrolix</param>
        /// <param name="securityProtocolType">Connection method added to the enabled security protocols</param>
        /// <param name="timeout">Wait time out in milliseconds; values below 5000 keep the default of 15000</param>
        public ObrolixConsumer(string endPointBaseUrl, string clientId, string clientSecret, SecurityProtocolType securityProtocolType, int timeout) : base(endPointBaseUrl, clientId, clientSecret, securityProtocolType, timeout)
        {
            _globalHeader = new Dictionary<string, string>();
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Verrify if the connection is available
        /// </summary>
        /// <returns>True if the connection is available, False for else</returns>
        /// <example><b>Usage</b><br /><code lang="csharp">
        /// var obrolixConsumer = new ObrolixConsumer(obrolixEndPointBaseUrl, priorityConsumerObrolixClientId,
        ///                                         priorityConsumerObrolixSecretId, priortyConsumerObrolixSecurityProtocol,
        ///                                         wsTimeout);
        /// bool connectionIsAvailable = obrolixConsumer.Ping();
        /// </code></example>
        /// <seealso cref="ObrolixConsumer"/>
        public bool Ping()
        {
            // Returns false, never throws; a missing response and any status other than 200 are
            // both reported as KO.
            string methodName = "Ping";
            Trace.TrcStartMethod(methodName);
            bool isAvailable = false;
            try
            {
                string uri = "obrolix/api/cms/v1/shop/service/status";
                // If no token can be obtained, the request still goes out, either with no
                // Authorization header or with the last bearer value stored.
                SetAuthorizationFields();
                RestRequest request = BuildRequest(uri, Method.Get, _globalHeader);
                var response = GetResponse(request);
                isAvailable = (response != null && response.StatusCode == HttpStatusCode.OK);
                Trace.TrcFull(methodName, "Obrolix PING status {0}", isAvailable ? "OK" : "KO");
            }
            catch (Exception e)
            {
                Trace.TrcException(e);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
            return isAvailable;
        }
        /// <summary>
        /// Authentication on Obrolix
        /// </summary>
        /// <returns>True if the authentication is successful, False for else</returns>
        /// <example><b>Usage</b><br /><code lang="csharp">
        /// var obrolixConsumer = new ObrolixConsumer(obrolixEndPointBaseUrl, priorityConsumerObrolixClientId,
        ///                                         priorityConsumerObrolixSecretId, priortyConsumerObrolixSecurityProtocol,
        ///                                         wsTimeout);
        /// bool authIsSuccessful = obrolixConsumer.GetToken();
        /// </code></example>
        /// <seealso cref="ObrolixConsumer"/>
        public bool GetToken()
        {
            // Fetches a new token every time it is called, whether or not the current one is still
            // valid.
            string methodName = "GetToken";
            Trace.TrcStartMethod(methodName);
            bool authIsSuccessful = false;
            // The old token is dropped before the call, so after a failed request the stored token
            // is an empty Auth instead of the previous one.
            _authToken = new Auth();
            try
            {
                string uri = "oauth/token";
                // The credentials are posted as form parameters instead of a JSON body, which is
                // why the content type is set by hand.
                var head = new Dictionary<string, string>();
                head.Add("content-type", "application/x-www-form-urlencoded");
                RestRequest request = BuildRequest(uri, Method.Post, head);

                foreach (var parameterCfg in _authParameters)
                {
                    request.AddParameter(parameterCfg.Key, parameterCfg.Value);
                }
                var response = GetResponse(request);
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    Trace.Trc(methodName, "Response received, status {0}", response.StatusCode);
                    // If the body does not deserialize, the exception is caught and traced, and
                    // the method returns false.
                    _authToken = JsonConvert.DeserializeObject<Auth>(response.Content);
                    authIsSuccessful = true;
                }
            }
            catch (Exception e)
            {
                Trace.TrcException(e);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
            return authIsSuccessful;
        }
        /// <summary>
        /// Verify if items in cart are amables in Obrolix
        /// </summary>
        /// <param name="inputCart">Cart to check</param>
        /// <returns>WsCartResponse object</returns>
        /// <example><b>Usage</b><br /><code lang="csharp">
        /// var cartResponse = obrolixConsumer.CartCheck(cart);
        /// List&lt;CartItem> items = cartResponse.lines.Select(x => { return new CartItem() { itemId = x.productId, amount = x.quantity }; }).ToList();
        /// </code></example>
        /// <seealso cref="ObrolixConsumer"/>
        public WsCartResponse CartCheck(WsCart inputCart)
        {
            // The answer object is always returned; callers read its result fields instead of
            // catching exceptions.
            string methodName = "CartCheck";
            Trace.TrcStartMethod(methodName);
            var cartCheckAnswer = new WsCartResponse();
            try
            {
                string uri = "obrolix/api/cms/v1/shop/cart/check";
                SetAuthorizationFields();
                // The braces are doubled so the JSON is not taken as placeholders by the
                // format-style trace call.
                Trace.Trc(methodName, "Data to send\n{0}", JsonConvert.SerializeObject(inputCart).Replace("{", "{{").Replace("}", "}}"));

                RestRequest request = BuildRequest(uri, Method.Post, _globalHeader, inputCart);
                var response = GetResponse(request);
                if (response != null)
                {
                    if( response.StatusCode == HttpStatusCode.OK )
                    {
                        Trace.Trc(methodName, "Response\n{0}", response.Content);
                        // The body is only deserialized on a 200. Other statuses keep the empty
                        // answer, with the raw content attached by SetResult.
                        cartCheckAnswer = JsonConvert.DeserializeObject<WsCartResponse>(response.Content) ?? new WsCartResponse();
                    }
                
                    // If the service answers 200 with a body of "null", DeserializeObject returns
                    // null and an empty answer is used instead.
                    cartCheckAnswer.SetResult((int)response.StatusCode, response.Content, response.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                Trace.TrcException(e); 
                // -1 marks a client-side exception, as opposed to an HTTP status code.
                cartCheckAnswer.SetResult(-1, e.Message, null);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
            return cartCheckAnswer;
        }
        /// <summary>
        /// Confirms the cart and enters it in the corresponding system (TCG/Priority) and waits for the ROB, DoclN, etc. SalesID to be returned in the response.
        /// We call this endpoint after checking in the Cart/Check endpoint that the cart contents are correct.
        /// </summary>
        /// <param name="cartToFinalize">Carrito a finalizar. La salida del Cart/Check/ se combierte con <paramref name="cartToFinalize"/>.WsCart </param>
        /// <returns>WsCartResponse object</returns>
        /// <example><b>Usage</b><br /><code lang="csharp">
        /// var cartToFinalize = cartResponse.Cart;
        /// cartToFinalize.lines.ForEach(x => {x.couponNo = couponAppliedNo;x.allowToReplaceCouponNo = true;});
        /// var response = obrolixConsumer.CartFinalize(cartToFinalize);
        /// if (((WsResponseBase)response).ErrorRaised)
        ///     return false;;
        /// </code></example>
        /// <seealso cref="ObrolixConsumer"/>
        public WsCartResponse CartFinalize(WsCartResponse cartToFinalize)
        {
            // Works in the same order as CartCheck: authorize, trace, post, deserialize only on a
            // 200, then record the status.
            string methodName = "CartFinalize";
            Trace.TrcStartMethod(methodName);
            var cartCheckAnswer = new WsCartResponse();
            RestResponse response = null;
            try
            {
                string uri = "obrolix/api/cms/v1/shop/cart/finalize";
                SetAuthorizationFields();
                Trace.Trc(methodName, "Data to send\n{0}", JsonConvert.SerializeObject(cartToFinalize).Replace("{", "{{").Replace("}", "}}"));

                RestRequest request = BuildRequest(uri, Method.Post, _globalHeader, cartToFinalize);
                response = GetResponse(request);
                if (response != null)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        Trace.Trc(methodName, "Response\n{0}", response.Content);
                        cartCheckAnswer = JsonConvert.DeserializeObject<WsCartResponse>(response.Content) ?? new WsCartResponse();
                    }
                
                    cartCheckAnswer.SetResult((int)response.StatusCode, response.Content, response.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                Trace.TrcException(e);
                cartCheckAnswer.SetResult(-1, e.Message, null);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
            return cartCheckAnswer;
        }
        /// <summary>
        /// Cancels a sales document
        /// </summary>
        /// <param name="cartToCancel">Cart to cancel</param>
        /// <returns>CartCancelResponse object</returns>
        /// <example><b>Usage</b><br /><code lang="csharp">
        /// CartCancelInput cartToCancel = new CartCancelInput() { orderUUID = hyvreOrdUUID.Trim() }
        /// var response = obrolixConsumer.CartCancel(cartToCancel);
        /// bool ret = ((WsResponseBase)response).ErrorRaised;
        /// </code></example>
        /// <seealso cref="ObrolixConsumer"/>
        public CartCancelResponse CartCancel(CartCancelInput cartToCancel)
        {
            // Only the status, the content and the error message are kept; the response body is
            // never deserialized into the answer.
            string methodName = "CartCancel";
            Trace.TrcStartMethod(methodName);
            var cartCancelAnswer = new CartCancelResponse();
            try
            {
                string uri = "obrolix/api/cms/v1/shop/order/cancel";
                SetAuthorizationFields();
                Trace.Trc(methodName, "Data to send\n{0}", JsonConvert.SerializeObject(cartToCancel).Replace("{", "{{").Replace("}", "}}"));

                RestRequest request = BuildRequest(uri, Method.Post, _globalHeader, cartToCancel);
                var response = GetResponse(request);
                if (response != null)
                {
                    Trace.Trc(methodName, "Response code: {0}", response.StatusCode);
                    Trace.Trc(methodName, "Response\n{0}", response.Content);
                    cartCancelAnswer.SetResult((int)response.StatusCode, response.Content, response.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                Trace.TrcException(methodName, e);
                cartCancelAnswer.SetResult(-1, e.Message, null);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
            return cartCancelAnswer;
        }
        /// <summary>
        /// Get information from loyalty card
        /// </summary>
        /// <param name="customerInfo">Customer information</param>
        /// <returns>WsCheckCardResponse object</returns>
        /// <example><b>Usage</b><br /><code lang="csharp">
        /// var response = obrolixConsumer.CheckCustomer(customerInfo);
        /// if (((CustomerAccount)response!=null)&&(string.Compare(((CustomerAccount)response).cardNo, customerInfo.cardNo) != 0))==0)
        ///     return false;;
        /// </code></example>
        /// <seealso cref="ObrolixConsumer"/>
        public WsCheckCardResponse CheckCustomer(WsCustomerRequest customerInfo)
        {
            // The card details are not parsed from the body here; the raw content goes into the
            // answer through SetResult.
            string methodName = "CheckCustomer";
            Trace.TrcStartMethod(methodName);
            var cardCheckAnswer = new WsCheckCardResponse();
            try
            {
                string uri = "obrolix/api/cms/v1/loyalty/cards/check";
                SetAuthorizationFields();
                Trace.Trc(methodName, "Data to send\n{0}", JsonConvert.SerializeObject(customerInfo).Replace("{", "{{").Replace("}", "}}"));

                RestRequest request = BuildRequest(uri, Method.Post, _globalHeader, customerInfo);
                var response = GetResponse(request);
                if (response != null)
                {
                    Trace.Trc(methodName, "Response\n{0}", response.Content);
                    cardCheckAnswer.SetResult((int)response.StatusCode, response.Content, response.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                Trace.TrcException(e); 
                cardCheckAnswer.SetResult(-1, e.Message, null);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
            return cardCheckAnswer;
        }
        /// <summary>
        /// Retrieve loyalty program point balance for a given card
        /// </summary>
        /// <param name="customerInfo">Customer information</param>
        /// <returns>WsPointBalanceResponse object</returns>
        /// <example><b>Usage</b><br /><code lang="csharp">
        /// var response = obrolixConsumer.GetPointsBalance(customerInfo);
        /// pointsValue = response.points;
        /// </code></example>
        /// <seealso cref="ObrolixConsumer"/>
        public WsPointBalanceResponse GetPointsBalance(WsCustomerRequest customerInfo)
        {
            // The body is not deserialized here, so the balance only reaches the answer through
            // SetResult.
            string methodName = "GetPointsBalance";
            Trace.TrcStartMethod(methodName);
            var pointBalanceAnswer = new WsPointBalanceResponse();
            try
            {
                string uri = "obrolix/api/cms/v1/loyalty/cards/balance";
                SetAuthorizationFields();
                Trace.Trc(methodName, "Data to send\n{0}", JsonConvert.SerializeObject(customerInfo).Replace("{", "{{").Replace("}", "}}"));

                RestRequest request = BuildRequest(uri, Method.Post, _globalHeader, customerInfo);
                var response = GetResponse(request);
                if (response != null)
                {
                    Trace.Trc(methodName, "Response\n{0}", response.Content);
                    pointBalanceAnswer.SetResult((int)response.StatusCode, response.Content, response.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                Trace.TrcException(e);
                pointBalanceAnswer.SetResult(-1, e.Message, null);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
            return pointBalanceAnswer;
        }
        /// <summary>
        /// Checks the validity of a reference coupon
        /// </summary>
        /// <param name="coupon">Coupon to check</param>
        /// <returns>CouponResponse object</returns>
        /// <example><b>Usage</b><br /><code lang="csharp">
        /// var response = obrolixConsumer.CheckCoupon(couponInfo);
        /// if (((WsResponseBase)response).ErrorRaised)
        ///     WriteToTrace("ERROR verifying coupon " + couponInfo.couponNo);
        /// else
        ///     WriteToTrace("Coupon " + couponInfo.couponNo + " allows purchasing " + response.itemTypes[0] ); 
        /// </code></example>
        /// <seealso cref="ObrolixConsumer"/>
        public CouponResponse CheckCoupon(Coupon coupon)
        {
            // Unlike the card calls, the body is deserialized on a 200 into the typed coupon
            // answer.
            string methodName = "CheckCoupon";
            Trace.TrcStartMethod(methodName);
            var couponCheckAnswer = new CouponResponse();
            try
            {
                string uri = "obrolix/api/cms/v1/marketing/coupons/codes/check";
                SetAuthorizationFields();
                Trace.Trc(methodName, "Data to send\n{0}", JsonConvert.SerializeObject(coupon).Replace("{", "{{").Replace("}", "}}"));

                RestRequest request = BuildRequest(uri, Method.Post, _globalHeader, coupon);
                var response = GetResponse(request);
                if (response != null)
                {
                    Trace.Trc(methodName, "Response\n{0}", response.Content);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        couponCheckAnswer = JsonConvert.DeserializeObject<CouponResponse>(response.Content) ?? new CouponResponse();
                    }

                    couponCheckAnswer.SetResult((int)response.StatusCode, response.Content, response.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                Trace.TrcException(e);
                couponCheckAnswer.SetResult(-1, e.Message, null);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
            return couponCheckAnswer;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Adds the Authorization header if it is missing, then overwrites it with the current
        /// bearer token.
        /// </summary>
        private void SetAuthorizationFields()
        {
            string methodName = "SetAuthorizationFields";
            // When no token can be obtained the header is left as it is, which means a bearer
            // value from an earlier token may still be sent.
            if(!CheckConnectionIsReady())
            {
                Trace.Trc(methodName, "Unable to retrieve token");
                return;
            }
            if (!_globalHeader.ContainsKey(HttpRequestHeader.Authorization.ToString()))
            {
                _globalHeader.Add(HttpRequestHeader.Authorization.ToString(), string.Empty);
            }
            _globalHeader[HttpRequestHeader.Authorization.ToString()] = string.Format("Bearer {0}", _authToken.Access_token);
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Verify if the connection is available and autorization token is valid
        /// </summary>
        /// <returns>True if the Token is available, False for else</returns>
        /// <example><b>Usage</b><br /><code lang="csharp">
        /// var obrolixConsumer = new ObrolixConsumer(obrolixEndPointBaseUrl, priorityConsumerObrolixClientId,
        ///                                         priorityConsumerObrolixSecretId, priortyConsumerObrolixSecurityProtocol,
        ///                                         wsTimeout);
        /// bool connectionIsAvailable = obrolixConsumer.CheckConnectionIsReady();
        /// </code></example>
        /// <seealso cref="ObrolixConsumer"/>
        public bool CheckConnectionIsReady()
        {
            // The stored token is reused while IsValid holds; otherwise a new one is requested.
            // Because of the short-circuit, GetToken runs only when the token is missing or
            // invalid.
            return (_authToken != null && _authToken.IsValid()) || GetToken();
        }
        #endregion
    }
}
