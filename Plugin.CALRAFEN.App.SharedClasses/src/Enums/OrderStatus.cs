/*
 * Order states numbered 0 to 8, each with a translatable label from Trl_T. EveryOne, labeled
 * "Every Status", comes after the single states and names none of them.
 */
using QUAVORIX.Translation;
namespace Plugin.CALRAFEN.App.SharedClasses.Enums
{
    public enum OrderStatus
    {
        [Trl_T("Not Completed")]
        NotComplete = 0,

        [Trl_T("Confirmed")]
        Confirmed = 1,

        [Trl_T("On Processing")]
        InPreparation = 2,

        [Trl_T("Ready for Delivering")]
        ReadyToBeDelivered = 3,

        [Trl_T("Delivered")]
        Delivered = 4,

        [Trl_T("To confirm")]
        ToConfirm = 5,

        [Trl_T("Canceled")]
        Canceled = 6,

        [Trl_T("Delivery time to be confirmed")]
        DeliveryTimeToConfirm = 7,

        [Trl_T("Every Status")]
        EveryOne = 8
    }
}
