/*
 * Registers a client account by posting JSON to the identity server's "accounts/register" endpoint
 * and turns the HTTP reply into one IRegistrationResult. RegisterClient builds the request from
 * the front-end identity's credentials, the client name and the OTP. It sends the request through
 * a client created from the stored base URL and blocks until the response arrives. A success, a
 * conflict, an OTP validation failure and any other failure each produce a different result type.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using QUAVORIX.Admin.Server.Authentication.Registration;
using QUAVORIX.Utilities.Identity;

namespace QUAVORIX.Admin.Server.Authentication
{
    public class IdentityService
    {
        private const HttpStatusCode UnprocessableEntity = (HttpStatusCode)422;

        private readonly string _baseURL;

        public IdentityService(string baseURL)
        {
            _baseURL = baseURL;
        }

        public IRegistrationResult RegisterClient(IIdentity frontEndIdentity, string clientName, string otp)
        {
            var request = new
            {
                frontEndIdentity.ClientId,
                frontEndIdentity.ClientSecret,
                clientName = clientName,
                otp = otp
            };

            using (var client = AuthenticationExtensions.CreateClient(_baseURL))
            {
                var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                // Reading .Result blocks the calling thread until the POST completes, and any
                // failure surfaces wrapped in an AggregateException.
                var response = client.PostAsync("accounts/register", content).Result;

                if (response.IsSuccessStatusCode)
                {
                    return new AccountCreated();
                }
                else if (response.StatusCode == HttpStatusCode.Conflict)
                {
                    return new AccountAlreadyExistsError(request.ClientId);
                }
                else
                {
                    var json = response.Content.ReadAsStringAsync().Result;

                    // Only a 422 body is parsed for field errors. If it has no OTP entry, or the
                    // status is anything else, the raw body becomes the failure reason.
                    if (response.StatusCode == UnprocessableEntity)
                    {
                        var validationErrors = JsonConvert.DeserializeObject<AccountCreationModelValidation>(json);
                        if (validationErrors?.OTP != null)
                        {
                            return new OTPNotValidError(validationErrors.OTP);
                        }
                    }

                    return new AccountCreationFailed(json); //Return default error      
                }
            }
        }
    }
}
