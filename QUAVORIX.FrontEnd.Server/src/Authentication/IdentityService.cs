/*
 * Registers a front-end client with an identity service. It posts the client's id, secret, display
 * name and one-time password as JSON to the accounts/register route under the base URL, then turns
 * the HTTP response into one of the IRegistrationResult types. Each async step is waited on with
 * Result, so the caller blocks until the exchange finishes.
 */
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Text;
using QUAVORIX.FrontEnd.Server.Authentication.Registration;
using QUAVORIX.Utilities.Identity;

namespace QUAVORIX.FrontEnd.Server.Authentication
{
    public class IdentityService
    {
        private readonly string _baseURL;

        public IdentityService(string baseURL) {
            _baseURL = baseURL;
        }

        public IRegistrationResult RegisterClient(IIdentity frontEndIdentity, string clientName, string otp)
        {

            // The anonymous type's property names become the JSON keys, so they must match the
            // field names the service expects.
            var body = new {
                client_id = frontEndIdentity.ClientId,
                client_secret = frontEndIdentity.ClientSecret,
                client_name = clientName,
                otp = otp
            };

            using (var httpClient = AuthenticationExtensions.CreateClient(_baseURL))
            {
                var json = JsonConvert.SerializeObject(body);
                var data = new StringContent(json, Encoding.UTF8, "application/json");
                var response = httpClient.PostAsync("accounts/register", data).Result;
                if (response.IsSuccessStatusCode)
                {
                    return new AccountCreated();
                }
                // This is checked before the body is read, so a 409 gives the already-exists
                // result without reading any content.
                if (response.StatusCode == HttpStatusCode.Conflict)
                {
                    return new AccountAlreadyExistsError(body.client_id);
                }

                var contentResult = response.Content.ReadAsStringAsync().Result;

                // A 422 gives the OTP error only when the validation body has OTP entries. A 422
                // about other fields falls through to AccountCreationFailed, which carries the raw
                // response text.
                if ((int)response.StatusCode == 422)
                {
                    var validation = JsonConvert.DeserializeObject<AccountCreationModelValidation>(contentResult);

                    if (validation.OTP != null)
                    {
                        return new OTPNotValidError(validation.OTP);
                    }
                }

                return new AccountCreationFailed(contentResult);
            }
        }
    }
}
