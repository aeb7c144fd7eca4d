/*
 * Flags enum: PreCollectedVAT | PostCollectedVAT gives 3, which no named member has, and
 * NotAvailable is 0.
 */
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [System.Flags]
    public enum PrepayMode
    {
        [Trl_T("Prepayment not available")]
        NotAvailable = 0,
        [Trl_T("Pre collected VAT")]
        PreCollectedVAT = 1,
        [Trl_T("Post collected VAT")]
        PostCollectedVAT = 2
    }
}
