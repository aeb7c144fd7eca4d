/*
 * Supplies the default settings and choice lists for configuring push notifications, keyed by an
 * integer event type from PushNotificationEventType and an integer code that holds an enum value.
 * GetItemStatusCombo uses the generic GetItemCombo to build the codes that can be picked for an
 * event type. GetEnabledDefaultValue, GetSendTypeDefaultValue, GetIsRowDisabled and
 * GetItemStatusString each read one event type and code pair. All members are static and share no
 * state. Each method switches on eventType separately, and an unmatched type falls to that
 * method's default branch.
 */
using System;
using QUAVORIX.Admin.Components;
using Plugin.OrderAndDelivery.SharedClasses;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;

namespace Plugin.WebOrderAndDelivery.Admin
{
    class PushNotificationsShared
    {
        //Returns true if an OrderStatus should be automatically enabled
        public static bool GetDefaultOrderStatus(OrderStatuses status)
        {
            // Seven order statuses are on by default. Any other value returns false, including an
            // int cast to OrderStatuses that matches no member.
            switch (status)
            {
                case OrderStatuses.Ordered:
                case OrderStatuses.ReadyToBePrepared:
                case OrderStatuses.ReadyToBeDelivered:
                case OrderStatuses.InDelivery:
                case OrderStatuses.Delivered:
                case OrderStatuses.Deleted:
                case OrderStatuses.Contested:
                    return true;
                default:
                    return false;
            }

        }

        //Returns true if an ArticlePreparation should be automatically enabled
        public static bool GetDefaultArticlePreparation(QUAVORIX.Core.DataClasses.ArticlePreparationStatuses preparationStatus)
        {
            switch (preparationStatus)
            {
                case QUAVORIX.Core.DataClasses.ArticlePreparationStatuses.Ready:
                    return true;
                default:
                    return false;
            }
        }

        public static bool GetDefaultTableChangedNotification(Plugin.OrderAndDelivery.SharedClasses.WPushTableChangedNotification tableChangedNotification)
        {
            // Every table-changed code is on by default, and the parameter is never read.
            return true;
        }
        //Returns available combo options for an enumeration
        public static ComboItem[] GetItemCombo<T>()
        {
            // T has no enum constraint, so a non-enum type is caught only here, at runtime.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            // Enum.GetValues sorts members by their underlying value, so the combo follows numeric
            // order rather than declaration order.
            Array arr = Enum.GetValues(typeof(T));
            ComboItem[] items = new ComboItem[arr.Length];
            int i = 0;
            foreach (Enum code in arr)
            {
                // The int value stored in each item is the code that the other methods later
                // receive.
                items[i++] = new ComboItem(SafeConvert.ToInt32(code), Trl.TrlEnum(code));
            }
            return items;
        }

        public static ComboItem[] GetItemStatusCombo(int eventType)
        {
            switch (eventType)
            {
                case PushNotificationEventType.OrderStatus:
                    return GetItemCombo<OrderStatuses>();
                case PushNotificationEventType.ArticlePreparationStatus:
                    return GetItemCombo<QUAVORIX.Core.DataClasses.ArticlePreparationStatuses>();
                case PushNotificationEventType.TableChanged:
                    return GetItemCombo<WPushTableChangedNotification>();
                default:
                    // Event types with no code list, such as HouseholdingCreated, get an empty
                    // array rather than null.
                    return new ComboItem[] { };
            }

        }

        public static bool GetIsRowDisabled(int eventType, int code)
        {
            // Table-changed rows are disabled for every code, and code is not read.
            if (eventType == PushNotificationEventType.TableChanged)
                return true;
            return false;
        }
        public static bool GetEnabledDefaultValue(int code, int eventType)
        {
            switch (eventType)
            {
                case PushNotificationEventType.OrderStatus:
                    // The cast does not check that the value is defined. A code of 999 that
                    // matches no member reaches the default branch of GetDefaultOrderStatus and
                    // gives false.
                    return GetDefaultOrderStatus((OrderStatuses)code);
                case PushNotificationEventType.ArticlePreparationStatus:
                    return GetDefaultArticlePreparation((QUAVORIX.Core.DataClasses.ArticlePreparationStatuses)code);
                // These three event types have no code list, so they are enabled whatever the
                // code.
                case PushNotificationEventType.HouseholdingCreated:
                    return true;
                case PushNotificationEventType.NewsletterSubscribed:
                    return true;
                case PushNotificationEventType.NotificationSubscribed:
                    return true;
                case PushNotificationEventType.TableChanged:
                    return GetDefaultTableChangedNotification((WPushTableChangedNotification)code);
                default:
                    return false;
            }
        }
        /// <summary>
        /// Picks the default receivers for each event type. Unknown types fall back to the order
        /// owner only.
        /// </summary>
        public static ZensaroPushSendReceivers GetSendTypeDefaultValue(int eventType)
        {
            switch (eventType)
            {
                case PushNotificationEventType.OrderStatus:
                    return ZensaroPushSendReceivers.WPushSendToAll;
                case PushNotificationEventType.ArticlePreparationStatus:
                    return ZensaroPushSendReceivers.WPushSendOnlyToCustomersOwner;
                case PushNotificationEventType.HouseholdingCreated:
                    return ZensaroPushSendReceivers.WPushSendOnlyToOrderOwner;
                case PushNotificationEventType.NewsletterSubscribed:
                    return ZensaroPushSendReceivers.WPushSendOnlyToOrderOwner;
                case PushNotificationEventType.NotificationSubscribed:
                    return ZensaroPushSendReceivers.WPushSendOnlyToCustomersOwner;
                case PushNotificationEventType.TableChanged:
                    return ZensaroPushSendReceivers.WPushSendToAll;
                default:
                    return ZensaroPushSendReceivers.WPushSendOnlyToOrderOwner;
            }
        }
        public static string GetItemStatusString(int eventType, int code)
        {
            switch (eventType)
            {
                case PushNotificationEventType.OrderStatus:
                    // Enum.GetName returns null when the code matches no member, so callers can
                    // get null here. Unknown event types give an empty string instead.
                    return Enum.GetName(typeof(OrderStatuses), code);
                case PushNotificationEventType.ArticlePreparationStatus:
                    return Enum.GetName(typeof(QUAVORIX.Core.DataClasses.ArticlePreparationStatuses), code);
                case PushNotificationEventType.TableChanged:
                    return Enum.GetName(typeof(WPushTableChangedNotification), code);
                default:
                    return String.Empty;
            }
        }
    }
}
