/*
 * Two call states for an order item. CallPending is 0, the default for an unset ItemState.
 */
using System.ComponentModel;

namespace Plugin.CALRAFEN.App.SharedClasses.Enums
{
    public enum OrderItemStatus
    {
        [Description("To call")]
        CallPending = 0,

        [Description("Called")]
        Called = 1
    }
    
}
