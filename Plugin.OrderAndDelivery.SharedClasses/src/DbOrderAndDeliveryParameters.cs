/*
 * Maps the ond_parameters row that holds order-and-delivery settings: preparation defaults, order
 * windows and offsets, barcode prefix, templates, popup layers for each order type, and deposit
 * rules. It also exposes static custom-field key names, plus auto-printer properties that carry no
 * DbField attribute.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [DbTable("ond_parameters")]
    public class DbOrderAndDeliveryParameters : LocalDBClassBase
    {
        /// <summary>
        /// These keys are static fields, not const or readonly, so an assignment anywhere changes
        /// the key for every user of this class.
        /// </summary>
        public static string OrderDeliveryPrintedPaymentCustomField = "order_delivery_printed_payment";
        public static string OrderDeliveryPrintedPaymentEFTNotes = "order_delivery_eft_notes";
        public static string OrderDeliveryZensaroDiscount = "order_delivery_discount";
        public static string OrderDeliveryArticlePriceCustomField = "order_delivery_article_price";
        public static string OrderDeliveryArticlePriceLevelCustomField = "order_delivery_article_pricelevel";
        public static string OrderDeliveryTransactionCurrencyCustomField = "order_delivery_currency_trs";

        /// <summary>
        /// The column name is upper-case ID, unlike the lower-case id used by the other tables in
        /// this project.
        /// </summary>
        [DbField("ID")]
        public int Id;

        [DbField("default_preparation_time")]
        public int DefaultPreparationTime;

        [DbField("default_preparation_weight")]
        public decimal DefaultPreparationWeight;

        [DbField("max_order_days")]
        public int MaxOrderDays;

        [DbField("order_offset_time")]
        public int OrderOffsetTime;

        [DbField("order_offset_day")]
        public int OrderOffsetDay;

        [DbField("date_time_type")]
        public DateTimeOrderType DateTimeType;

        [DbField("barcode_prefix")]
        public int BarcodePrefix;

        [DbField("order_template_id")]
        public int OrderTemplateId;

        /// <summary>
        /// A NULL template id reads as 0 here.
        /// </summary>
        [DbField("payment_confirm_template_id", Nullable = true, NullValue = 0)]
        public int PaymentConfirmTemplateId;

        /// <summary>
        /// Unlike the fields around them, these auto-properties carry no DbField attribute.
        /// </summary>
        public bool IsPrinterAuto { get; set; }
        public int PrinterAutoPollingTime { get; set; }

        public int PrinterAutoId { get; set; }

        public int PrinterAutoOperatorId { get; set; }
        public bool PrintTheInvoice { get; set; }

        public bool IsPrintPaymentTickets { get; set; }

        [DbField("single_customer_id")]
        public int SingleCustomerId;

        [DbField("popup_layer_id")]
        public int PopupLayerId;

        [DbField("flg_button_showlistorders")]
        public bool EnableButtonShowListOrders;

        /// <summary>
        /// The deposit settings form one group: article and payment ids, a percentage amount, flags
        /// for mandatory, modifiable and enabled, and the DepositDeleteOrderEnum choice.
        /// </summary>
        [DbField("deposit_art_id")]
        public int DepositArticleId;

        [DbField("deposit_payment_id")]
        public int DepositPaymentId;

        [DbField("deposit_percent_amt")]
        public decimal DepositPercentAmount;

        [DbField("deposit_is_mandatory")]
        public bool DepositIsMandatory;

        [DbField("deposit_is_modifiable")]
        public bool DepositIsModifiable;

        [DbField("deposit_is_enabled")]
        public bool DepositIsEnabled;

        [DbField("deposit_delete_order")]
        public DepositDeleteOrderEnum DepositDeleteOrder;

        [DbField("delivery_block_timeout")]
        public int DeliveryBlockTimeout;

        [DbField("default_operator_id")]
        public int DefaultOperatorId;

        /// <summary>
        /// There is one popup layer per order type (dine-in, order and delivery, take-away), plus
        /// the general PopupLayerId above.
        /// </summary>
        [DbField("popup_layer_id_dinein")]
        public int PopupLayerIdDineIn;

        [DbField("popup_layer_id_orderdelivery")]
        public int PopupLayerIdOrderAndDelivery;

        [DbField("popup_layer_id_takeaway")]
        public int PopupLayerIdTakeAway;

        [DbField("tableqrcode_template_id")]
        public int TableQrCodeTemplateId;
    }
}
