using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Server.Authentication.Registration
{
    /// <summary>
    /// Asp.Net Validation Response object. This is a open ended object i.e each
    /// response contains properties that match the key value of the error model.
    /// </summary>
    public class AccountCreationModelValidation
    {
        /// <summary>
        /// List{Eror Messages}
        /// </summary>
        public List<string> OTP { get; set; }
    }
}
