using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Class corresponds to database table "price_change_approvals", which stores article prices that need to be approved before used.
    /// This function is used for menu engineering.
    /// </summary>
    [Serializable]
    [DbTable("price_change_approvals")]
    [SerializationMap("DbNewPriceApproval-cf49b1be-fad0-45cc-8139-2b54c8ab4114")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbNewPriceApproval")]
    public class DbNewPriceApproval : LocalDBClassBase
    {
        /// <summary>
        /// Record id
        /// </summary>
        [DbField("id")]
        public int ID;

        /// <summary>
        /// ID of the shop where price is about to change.
        /// </summary>
        [DbField("shop_id")]
        public int ShopID;

        /// <summary>
        /// Foreign data key that points to "article" database object. 
        /// </summary>
        [DbField("article_id")]
        public int ArticleID;

        /// <summary>
        /// Foreign data key that points to "pricelevel" database object. 
        /// </summary>
        [DbField("pricelevel_id")]
        public int PricelevelID;

        /// <summary>
        /// Day on which new prices are valid from.
        /// </summary>
        [DbField("valid_from")]
        public DateTime ValidFrom;

        /// <summary>
        /// Day on which new prices are valid to.
        /// </summary>
        [DbField("valid_to")]
        public DateTime ValidTo;

        /// <summary>
        /// Price on previous "pricelevel" for this "article" - this one will be replaced with new price if approved.
        /// </summary>
        [DbField("old_price")]
        public decimal OldPrice;

        /// <summary>
        /// Date and time when this new price entry is approved to be used on touch.
        /// </summary>
        [DbField("approval_timestamp")]
        public DateTime? ApprovalTimestamp;
    }
}
