/*
 * Lists selectable security protocols; each value equals the matching
 * System.Net.SecurityProtocolType member, so integer casts keep the protocol.
 */
namespace Plugin.Obrolix.SharedClasses.Enums
{
    using QUAVORIX.Translation;

    public enum SecurityProtocolType
    {
        [Trl_T("SSL 3")]
        SSL3 = 48,
        [Trl_T("TLS 1.0")]
        TLS = 192,
        [Trl_T("TLS 1.1")]
        TLS11 = 768,
        [Trl_T("TLS 1.2")]
        TLS12 = 3072,
        [Trl_T("TLS 1.3")]
        TLS13 = 12288
    }
}
