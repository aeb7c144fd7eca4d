/*
 * Date and time modes for orders; NoOrderService is zero, the default enum value.
 */
namespace Plugin.OrderAndDelivery.SharedClasses
{
    public enum DateTimeOrderType
    {
        NoOrderService = 0,
        DateAndTime = 1,
        DateAndTimeSlot = 2,
        TimeSlot = 3
    }
}
