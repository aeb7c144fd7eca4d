/*
 * Maps the single-table parameter set zensaro_parameters to public fields through DbTable and
 * DbField. It covers payment and card ids, the operator, internal and override TCP endpoints, SMTP
 * and mail settings, super-user credentials, customer verification, prepay and credit limits, and
 * flags that control split, discount and table-approval behaviour. Several fields use nullable
 * types or a NullValue sentinel, so an unset column does not always read as 0.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("zensaro_parameters")]
    public class DBWebOrderAndDeliveryParameters : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("customer_visibility_id")]
        public int CustomerVisibilityCriteriaID;

        [DbField("customer_payment_id")]
        public int CustomerPaymentID;

        [DbField("creditcard_payment_id")]
        public int CreditCardPaymentID;

        [DbField("creditcard_id")]
        public int CreditCardID;

        [DbField("weborders_payment_id")]
        public int WebPaymentID;

        [DbField("voucher_payment_id")]
        public int VoucherPaymentID;

        [DbField("voucher_id")]
        public int VoucherID;

        [DbField("cheque_payment_id")]
        public int ChequePaymentID;

        [DbField("debitor_payment_id")]
        public int DebitorPaymentID;

        /// <summary>
        /// The null sentinel here is -1, while ZensaroDiscountId below uses 0. Any check for an
        /// unset value must compare with the sentinel that belongs to that field.
        /// </summary>
        [DbField("operator_id", Nullable = true, NullValue = -1)]
        public int OperatorID;

        [DbField("keep_table_ownership")]
        public bool KeepTableOwnership;

        //internal_server_address_to_be_used_for_the_clients
        [DbField("tcp_internal_svr_adrs_xclint")]
        public string TcpInteralServerAddressForClients;

        //internal_server_address
        [DbField("tcp_internal_server_address")]
        public string TcpInteralServerAddress;

        //internal_server_port
        [DbField("tcp_internal_server_port")]
        public int TcpInteralServerPort;

        //SMTP Parameters
        [DbField("smtp_settings_id")]
        public int SMTPSettingsId;

        [DbField("mail_support_receivers")]
        public string MailSupportReceivers;

        [DbField("email_template_id")]
        public int EmailTemplateID;

        // Super-user username
        [DbField("superuser_username")]
        public string SuperuserUsername;

        // Super-user password
        [DbField("superuser_password")]
        public string SuperuserPassword;

        /// <summary>
        /// The column is override_version but the member is OverrideShopVersion, so searches by
        /// column name will not find this member.
        /// </summary>
        [DbField("override_version")]
        public string OverrideShopVersion;

        /// <summary>
        /// The override address, port and client address mirror the TcpInteral... fields above and
        /// are stored in separate columns.
        /// </summary>
        [DbField("over_tcp_int_address")]
        public string OverrideTcpInternalAddress;

        [DbField("over_tcp_int_port")]
        public int OverrideTcpInternalPort;

        [DbField("over_tcp_int_adrs_xclint")]
        public string OverrideTcpInternalAddressClient;

        // If the customer have to be confirmed after signup
        [DbField("verify_customers_via_email")]
        public bool VerifyCustomersViaEmail;

        //----CUTOMER CREDIT AND PREPAY

        [DbField("prepay_limit_low")]
        public decimal? PrepayLimitLow;

        /// <summary>
        /// Like PrepayLimitLow, this field and CreditLimitHigh are nullable decimals. An unset
        /// limit reads as null, not 0, so callers must check HasValue before comparing amounts.
        /// </summary>
        [DbField("prepay_limit_high")]
        public decimal? PrepayLimitHigh;

        [DbField("credit_limit_high")]
        public decimal? CreditLimitHigh;

        [DbField("split_keeporder")]
        public bool SplitKeepOrderTogether;

        /// <summary>
        /// A NULL column uses 0 as its value here, so 0 cannot also stand for a real discount id.
        /// </summary>
        [DbField("zensaro_discount_id", Nullable = true, NullValue = 0)]
        public int ZensaroDiscountId;

        [DbField("discounted_items_readonly")]
        public bool DiscountedItemsAreReadonly;

        [DbField("table_items_approval")]
        public bool TableItemsApproval;

        [DbField("freeze_order_items")]
        public bool FreezeOrderItems;

        /// <summary>
        /// A nullable int, unlike the other counts in this class, so the absence of a maximum is
        /// null rather than 0.
        /// </summary>
        [DbField("table_numitems_approval")]
        public int? TableMaxNumItemsApproval;

        [DbField("customer_topup_pay_id")]
        public int CustomerTopupPaymentId;

        [DbField("cust_attr_category_id")]
        public int CustomAttributesCategoryId;

        
    }
}
