/*
 * Names integer codes for lottery, e-receipt and RT actions, each with a fixed explicit value.
 */
namespace Plugin.EpsonFP90IIIRT.Admin
{
    public enum KeyCodes
    {
        LotteryInsertCode = 2721,

        LotteryCheckSingleReceipt = 2722,

        EReceiptInsertCustomer = 2723,

        EReceiptChoiceEmissionPaper = 2724,

        EReceiptChoiceEmissionDigital = 2725,

        EReceiptChoiceEmissionPaperDigital = 2726,

        EReceiptDisplayQRCode = 2727,

        EReceiptCheckSingleReceipt = 2728,

        RTArchivedRejected = 2729,

        RTReprintFromDGFE = 2730,

        /// <summary>
        /// This value does not continue the 2721 to 2730 run, so the codes cannot be treated as one
        /// contiguous range.
        /// </summary>
        RTReprintFromDGFELastDoc = 3091
    }
}
