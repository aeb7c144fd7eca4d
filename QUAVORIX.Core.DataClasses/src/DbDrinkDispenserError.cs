/*
 * Records one failed drink dispenser booking: the dispenser, the article code and quantity, the
 * operator code, the time, and an ErrorTypes reason stored in error_type.
 */
using System;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [DbTable("drink_dispenser_errors")]
    [SerializationMap("DbDrinkDispenserError-cfc84934-ca5c-46b4-abba-f27ff7cc4a6f")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrinkDispenserError")]
    public class DbDrinkDispenserError : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("drink_dispenser_id")]
        public int DrinkDispenserID;

        [DbField("dispenser_article_code")]
        public int DispenserArticleCode;

        [DbField("quantity")]
        public int Quantity;

        [DbField("dispenser_operator_code")]
        public int DispenserOperatorCode;

        [DbField("error_date")]
        public DateTime ErrorDate;

        /// <summary>
        /// ErrorTypes has no member with value 0, so a newly built instance holds a type that names
        /// no member until this field is set.
        /// </summary>
        [DbField("error_type")]
        public ErrorTypes ErrorType;

        /// <summary>
        /// ArticleInvalid is an alias of ArticleNotValid, and both store as 3.
        /// </summary>
        [SerializationMap("DbDrinkDispenserError+ErrorTypes-b6181356-0bce-49e2-a009-5570c9ff1880")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrinkDispenserError+ErrorTypes")]
        public enum ErrorTypes
        {
            ArticleNotFound = 1,
            OperatorNotFound = 2,
            ArticleNotValid = 3,
            ArticleInvalid = ArticleNotValid
        }
    }
}
