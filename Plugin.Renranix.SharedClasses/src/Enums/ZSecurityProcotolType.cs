/*
 * Selectable security protocols with translatable labels; SystemDefault is zero and the others
 * carry explicit nonzero values, so reordering members leaves each value unchanged.
 */
using QUAVORIX.Translation;

namespace Plugin.Renranix.SharedClasses.Enums
{
    public enum ZSecurityProcotolType
    {
        [Trl_T("SystemDefault")]
        SystemDefault = 0,
        [Trl_T("SSL 3")]
        SSL3 = 0x30,
        [Trl_T("TLS 1.0")]
        TLS = 0xC0,
        [Trl_T("TLS 1.1")]
        TLS11 = 0x300,
        [Trl_T("TLS 1.2")]
        TLS12 = 0xC00,
        [Trl_T("TLS 1.3")]
        TLS13 = 0x3000,
    }
}
