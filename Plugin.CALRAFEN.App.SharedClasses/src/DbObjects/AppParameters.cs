/*
 * Maps one row of the app_parameters table onto public fields through DbField attributes, each
 * naming the column it is bound to. The fields hold the settings the ordering app reads: payment
 * and credit-card closing IDs, operator, shop and till IDs, card numbering, points, registration
 * limits, portal paths and the order endpoint. The class has no logic of its own; callers read the
 * fields directly once a row is loaded. When a row is loaded through GetGenericData, a column
 * holding DBNull is skipped, so the field keeps its C# default: 0, false or null.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    /// <summary>
    /// Oggetto per la mappatura della tabella app_parameter
    /// che contiene i parametri impostati per il funzionamento dell'app ordini
    /// </summary>
    [DbTable("app_parameters")]
    public class AppParameters : LocalDBClassBase
    {

        [DbField("ID")]
        public int ID;

        [DbField("close_payment_id")]
        public int ClosePaymentID;

        /// <summary>
        /// The field name AutoOperatorID does not follow its column name orders_operator_id, so a
        /// search by column name must use the attribute text.
        /// </summary>
        [DbField("orders_operator_id", Nullable = true, NullValue = 0)]
        public int AutoOperatorID;

        [DbField("polls_trn_shop_id")]
        public int PollsTrnShopID;

        [DbField("polls_trn_till_id")]
        public int PollsTrnTillID;

        [DbField("days_per_order")]
        public int DaysPerOrder;

        [DbField("check_till_alive")]
        public bool CheckTillAlive;

     
        /// <summary>
        /// Declared nullable with no NullValue, unlike most nullable int columns here; through
        /// GetGenericData a DBNull still leaves it at 0.
        /// </summary>
        [DbField("default_eula_shop_owner_id", Nullable = true)]
        public int DefaultEulaShopOwnerID;

        /// <summary>
        /// Il controllo lato mobile del box di accettazione è presente
        /// </summary>
        [DbField("eula_accept_all_default_set")]
        public bool EulaAcceptAllDefaultSet;
        
        [DbField("use_paypal_sandbox")]
        public bool UsePaypalSandbox;

        [DbField("default_cost_center_id", Nullable = true, NullValue = 0)]
        public int DefaultCostCenterID;
        
        [DbField("oww_portal_path", Nullable = true, NullValue = "")]
        public string OWWPortalPath;

       
        [DbField("portal_trn_shop_id", Nullable = true, NullValue = 0)]
        public int PortalTrnShopId;

      
        [DbField("portal_trn_till_id", Nullable = true, NullValue = 0)]
        public int PortalTrnTillID;
        
        [DbField("app_help_text", Nullable = true, NullValue = "")]
        public string AppHelpText;
        
        /// <summary>
        /// NewCardLen, NewCardStart and NewCardStop are plain non-nullable ints, so a DBNull in any
        /// of these columns leaves the field at 0.
        /// </summary>
        [DbField("new_card_len")]
        public int NewCardLen;
        
        [DbField("new_card_start")]
        public int NewCardStart;
       
        [DbField("pts_on_registration")]
        public int PtsOnRegistration;
        
        [DbField("pts_reg_point_campaign_id", Nullable = true)]
        public int PtsRegPointCampaignID;

        /// <summary>
        /// Unlike the other nullable string columns here, no empty-string NullValue is given, so
        /// through GetGenericData a DBNull leaves this field null rather than empty.
        /// </summary>
        [DbField("oww_portal_path_anagr", Nullable = true)]
        public string OwwPortalPathAnagr;

        [DbField("reg_link_validity_hours")]
        public int RegLinkValidityHours;

        [DbField("registration_limit_hour")]
        public int RegistrationLimitHour;
      
        [DbField("fidelity_customer_type_id", Nullable = true)]
        public int FidelityCustomerTypeID;
        
        [DbField("close_creditcard_id", Nullable = true, NullValue = 0)]
        public int CloseCreditCardID;
      
        [DbField("order_discount_promo_id", Nullable = true, NullValue = 0)]
        public int OrderDiscountPromoID;

        [DbField("article_comment_id", Nullable = true, NullValue = 0)]
        public int ArticleCommentID;

        [DbField("new_card_stop")]
        public int NewCardStop;

        [DbField("ancard_custype_id", Nullable = true, NullValue = 0)]
        public int AncardCustypeID;

        /// <summary>
        /// DbCustomerType maps a column with the same name but uses the literal "NULL" as
        /// NullValue, while this field uses an empty string.
        /// </summary>
        [DbField("ancard_card_description", Nullable = true, NullValue = "")]
        public string AncardCardDescription;

        [DbField("ancard_company_id", Nullable = true, NullValue = 0)]
        public int AncardCompanyID;

        [DbField("app_order_endpoint", Nullable = true, NullValue = "")]
        public string AppOrderEndpoint;
    }

    
}
