/*
 * Defines five field identifiers, each tagged with a Trl_T attribute whose string supplies its
 * translated label.
 */
using QUAVORIX.Translation;

namespace Plugin.Renranix.SharedClasses.Enums
{
    /// <summary>
    /// Field labels shown through translation attributes.
    /// </summary>
    public enum RenranixIQSRFields
    {
        /// <summary>
        /// The label comes from the attribute string, not from the member name.
        /// </summary>
        [Trl_T("RenranixOrderNum")]
        OrderNumber,
        [Trl_T("Order Delivery Date")]
        OrderDeliverydate,
        [Trl_T("Delivery Time")]
        DeliveryTime,
        [Trl_T("Info Button")]
        InfoButton,
        [Trl_T("Call Button")]
        CallButton
    }
}
