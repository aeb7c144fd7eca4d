using System;
using Plugin.CALRAFEN.App.SharedClasses.Enums;
using QUAVORIX.Core.DataClasses;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    /// <summary>
    /// Shop extended with the till that processes app orders automatically.
    /// </summary>
    [Serializable]
    public class DbCustomShop : DbShop
    {
        /// <summary>
        /// Punto cassa intertno alla app, che viene usato per l'elaborazione automatica degli ordini per salvataggio sul server.
        /// </summary>
        [DbField("AUTO_PROCESS_ORDERS_TILL_ID", Nullable = true, NullValue = 0)]
        public int AutoProcessOrderTillId;

    }

    /// <summary>
    /// Column names of the shop extension, for use through the indexer. Only
    /// AUTO_PROCESS_ORDERS_TILL_ID is also a typed field.
    /// </summary>
    public class DbCustomShopFields
    {
        public const string TakeAwayEnabled = "TAKEWAY_ENABLED";
        public const string AutoProcessOrders = "AUTO_PROCESS_ORDERS";
        public const string AutoProcessOrdersTillID = "AUTO_PROCESS_ORDERS_TILL_ID";
        public const string PrintOrderTemplateID = "PRINT_ORDER_TEMPLATE_ID";
        public const string PrintOrderInvoiceTemplateID = "PRINT_ORDER_INV_TEMPLATE_ID";
        public const string IsAnCardEnable = "IS_ANCARD_ENABLE";

    }
}
