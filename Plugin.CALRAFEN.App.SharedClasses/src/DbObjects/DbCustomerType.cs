/*
 * Maps one row of the customer_types table: ID, code and description, plus the anonymous-card
 * settings for that type (enable flag, validity days, message, show length, card description and
 * company). Like the other row classes here, it has no logic and is filled through its DbField
 * columns.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    [DbTable("customer_types")]
    public class DbCustomerType : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;

        [DbField("code")]
        public string Code;

        [DbField("description")]
        public string Description;
        
        [DbField("is_ancard_enable")]
        public bool IsAncardEnable;

        [DbField("ancard_validity_days")]
        public int AncardValidityDays;

        [DbField("ancard_message")]
        public string AncardMessage;

        [DbField("ancard_show_length")]
        public int AncardShowLength;

        /// <summary>
        /// The NullValue here is the four-letter string "NULL", not an empty string, so code that
        /// tests for a missing description must compare against that text.
        /// </summary>
        [DbField("ancard_card_description", Nullable = true, NullValue = "NULL")]
        public string AnonynmouseCardDescription;

        [DbField("ancard_company_id", Nullable = true, NullValue = 0)]
        public int AnonynmouseCardCompanyID;
    }
}
