/*
 * Lists the sending states of a transaction with translatable labels; the numbers are what
 * trans_obrolix_status.status stores and is queried by.
 */
namespace Plugin.Obrolix.SharedClasses.Enums
{
    using QUAVORIX.Translation;

    public enum ObrolixSendStatus
    {
        [Trl_T("Do not send")]
        DoNotSend = 0,
        [Trl_T("Sent")]
        Sent = 1,
        [Trl_T("To send")]
        ToSend = 2,
        [Trl_T("Aborted")]
        Abort = 3,
        [Trl_T("Failed")]
        Failed = 4,
        [Trl_T("To close")]
        ToClose = 5,
        [Trl_T("Do not close")]
        DoNotClose = 6
    }
}
