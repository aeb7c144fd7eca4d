using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Server.Authentication
{
    /// <summary>
    /// An object containing the keys to validate the JWTs
    /// </summary>
    /// <example>
    /// {
    ///   "keys": [
    ///     {
    ///       "alg": "SHA256withRSA",
    ///       "kty": "RSA",
    ///       "use": "sig",
    ///       "kid": "ybs38Ouzc1Jg4QisUKIZugvd1aWTlYvVs2YkPtR_1u0",
    ///       "e": "AQAB",
    ///       "n": "8OutYN5sczPrZsesQvT4PteUdtTPJAb1_9R81DAqOgsVG1a0WJUM94hnY7CdCcEYDGLkmnc3cOVskxCsWM1D5Co2Hdc9h4pmS4tlJYq1iKtJZ8Gzn4Cpem4W-arMUV35QHWXUs0pFQDuT5jgO3UaN9_3Idk5F3igSuspC07zXDdFwzg_uvViHIbLi8wStN1Lg_lfBAlJTJ9oJW1b7MGvZFHd2Vu4H7v9Q7fV3xOFqi5rHdGoluNIOqeLfioOEg40WADanu2IWE86RXsfPevh5hcPsOwmeJ1MYwqnjU77NlguZSdCUPfCJNpxXWHVUXKXXutpmFGOMr2bHnBq_q_9ww"
    ///     }
    ///   ]
    /// }
    /// </example>
    internal class JsonKeys
    {
        public List<object> Keys { get; set; }
    }
}
