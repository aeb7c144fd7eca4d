using Plugin.OrderAndDelivery.SharedClasses;

namespace Plugin.WebOrderAndDelivery.Admin
{
    /// <summary>
    /// Event types of the push notifications as the int the EVENT_TYPE column holds: the values of
    /// ZensaroPushEventType, then the three events the app raises on its own.
    /// </summary>
    public static class PushNotificationEventType
    {
        public const int OrderStatus = (int)ZensaroPushEventType.WPushEventOrderStatus;
        public const int ArticlePreparationStatus = (int)ZensaroPushEventType.WPushEventArticleStatusChanged;
        public const int TableChanged = (int)ZensaroPushEventType.WPushEventChangeTableNotification;
        public const int HouseholdingCreated = TableChanged + 1;
        public const int NewsletterSubscribed = TableChanged + 2;
        public const int NotificationSubscribed = TableChanged + 3;
    }
}
