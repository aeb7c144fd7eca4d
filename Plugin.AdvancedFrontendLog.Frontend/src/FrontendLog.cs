/*
 * Represents one logged frontend function call as a row of trans_frontend_logs, where the DbField
 * attributes map each public field to a column and most of the reference ids are nullable.
 * SerializeToDB writes those fields into a caller-supplied XmlStringWriter as a single element
 * named after the table. SerializeToPrinter builds a separate XML document. For each id that is
 * set, it looks the id up in LocalDB and writes the matching code and description, then returns
 * the document as a string. Both methods only read the public fields, so those fields must be
 * filled in before either method is called.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.AdvancedFrontendLog.Frontend
{
	/// <summary>
	/// Instances are marked serializable and tied to the trans_frontend_logs table, and the column
	/// names in the DbField attributes match the names written in SerializeToDB.
	/// </summary>
	[Serializable()]
    [DbTable("trans_frontend_logs")]
	public class FrontendLog : LocalDBClassBase
	{
        public int GUID;

        public DbFrontEndFunctionLog functionLog;

        [DbField("table_guid")]
        public string TableGuid;

        [DbField("shop_id")]
        public int ShopID;

        [DbField("till_id")]
		public int TillID;

        /// <summary>
        /// Defaults to the local time at construction. The printed date and time and the VAT lookup
        /// in SerializeToPrinter all use this value, not the time of serialization.
        /// </summary>
        [DbField("timestamp")]
        public DateTime Timestamp = DateTime.Now;

        [DbField("function_name")]
        public string FunctionName;

        /// <summary>
        /// A null value in these nullable ids means the field does not apply. SerializeToPrinter
        /// skips null ids, while SerializeToDB still passes them to WriteField.
        /// </summary>
        [DbField("operator_id")]
        public int? OperatorID; 

        [DbField("permission_operator_id")]
		public int? PermissionOperatorID;

        [DbField("hall_id")]
        public int? HallID;

        [DbField("table_id")]
        public int? TableID;

        /// <summary>
        /// This value is stored by SerializeToDB but is never printed.
        /// </summary>
        [DbField("item_hash_code")]
		public int? TransItemHashCode;

        [DbField("article_id")]
        public int? ArticleID;

        [DbField("menu_id")]
        public int? MenuID;

        [DbField("discount_id")]
        public int? DiscountID;

        [DbField("article_comment_id")]
        public int? ArticleCommentID;

        [DbField("card_num")]
        public string CardNum;

        [DbField("payment_id")]
        public int? PaymentID;

        [DbField("promotion_id")]
        public int? PromotionID;

        [DbField("subsidy_id")]
        public int? SubsidyID;

        [DbField("vat_id")]
        public int? VATID;

        [DbField("currency_id")]
        public int? CurrencyID;

        [DbField("quantity")]
        public decimal? Quantity;

        [DbField("total_amount")]
        public decimal? TotalAmount;

        [DbField("description")]
        public string Description;

        /// <summary>
        /// Defaults to true. Only when it is false does SerializeToDB add a transaction_id field,
        /// and that field is explicitly DBNull.
        /// </summary>
        public bool linkedToTransaction = true;

		#region IDBClass Members

		public void SerializeToDB(XmlStringWriter writer)
		{	
			// The element name is the table name, so it must stay equal to the DbTable attribute
			// above.
			writer.WriteStartElement("trans_frontend_logs");
			// When the value is true, SerializeToDB writes no transaction_id field at all, so that
			// column is left to whatever the writer's consumer supplies.
			if (!linkedToTransaction)
			{
				writer.WriteField("transaction_id", DBNull.Value);
			}
            // Every column is written on every call, in this fixed order, including columns whose
            // value is null.
            writer.WriteField("table_guid", TableGuid);
			writer.WriteField("till_id", TillID);
			writer.WriteField("shop_id", ShopID);
			writer.WriteField("timestamp", Timestamp);
			writer.WriteField("function_name", FunctionName);
			writer.WriteField("operator_id", OperatorID);
			writer.WriteField("permission_operator_id", PermissionOperatorID);
            writer.WriteField("hall_id", HallID);
            writer.WriteField("table_id", TableID);
			writer.WriteField("item_hash_code", TransItemHashCode);
            writer.WriteField("article_id", ArticleID);
            writer.WriteField("menu_id", MenuID);
            writer.WriteField("discount_id", DiscountID);
            writer.WriteField("article_comment_id", ArticleCommentID);
            writer.WriteField("card_num", CardNum);
            writer.WriteField("payment_id", PaymentID);
            writer.WriteField("promotion_id", PromotionID);
            writer.WriteField("subsidy_id", SubsidyID);
            writer.WriteField("vat_id", VATID);
            writer.WriteField("currency_id", CurrencyID);
            writer.WriteField("quantity", Quantity);
            writer.WriteField("total_amount", TotalAmount);
            writer.WriteField("description", Description);
			writer.WriteEndElement();
		}

        /// <summary>
        /// Uses its own writer, separate from any writer passed to SerializeToDB. The DB is used
        /// only for read lookups while the printer XML is built.
        /// </summary>
        public string SerializeToPrinter(LocalDB DB)
        {
            XmlStringWriter printerWriter = new XmlStringWriter();

            printerWriter.WriteStartElement("frontend-log");
            // The shop and till block is derived from TillID alone, and ShopID is not passed in
            // here.
            printerWriter.AddShopTillInfo(DB, TillID);
            // Operator blocks are written only when an id is present. The "operator" and
            // "permission-operator" tags keep the two people apart in the output.
            if (OperatorID.HasValue)
            {
                printerWriter.AddOperatorInfo(DB, OperatorID.Value, "operator");
            }
            if (PermissionOperatorID.HasValue)
            {
                printerWriter.AddOperatorInfo(DB, PermissionOperatorID.Value, "permission-operator");
            }
            // The date uses the short-date pattern "d" and the time uses the short-time pattern
            // "t", both from Trl.LocalFormat, and they go into separate elements.
            printerWriter.WriteElement("date", Timestamp.ToString("d", Trl.LocalFormat));
            printerWriter.WriteElement("time", Timestamp.ToString("t", Trl.LocalFormat));
            printerWriter.WriteField("table-guid", TableGuid);

            printerWriter.WriteField("function-name", FunctionName);

            // Each lookup block follows the same rule. If the id is null, or the DB returns null
            // for it, the element is left out without any error.
            if (HallID.HasValue)
            {
                DbHall hall = DB.GetHallByID(HallID.Value);
                if (hall != null)
                {
                    printerWriter.WriteStartElement("hall");
                    printerWriter.WriteElement("code", hall.Code);
                    printerWriter.WriteElement("description", hall.Description);
                    printerWriter.WriteEndElement();
                }
            }

            if (TableID.HasValue)
            {
                DbTable table = DB.GetTableByID(TableID.Value);
                if (table != null)
                {
                    printerWriter.WriteStartElement("table");
                    printerWriter.WriteElement("code", table.Code);
                    printerWriter.WriteElement("description", table.Description);
                    printerWriter.WriteEndElement();
                }
            }

            // The article is resolved in two steps, first from id to code and then from code to
            // article, so a missing code leads to whatever GetArticleByCode returns for it.
            if (ArticleID.HasValue)
            {
                DbArticle article = DB.GetArticleByCode(DB.GetArticleCodeByID(ArticleID.Value));
                if (article != null)
                {
                    printerWriter.WriteStartElement("item");
                    printerWriter.WriteElement("code", article.Code);
                    printerWriter.WriteElement("description", article.Description);
                    printerWriter.WriteEndElement();
                }
            }

            // Menu, discount, comment, payment, promotion, subsidy, VAT and currency all share the
            // "item" tag used by article. If ArticleID and DiscountID are both set, two item
            // elements come out, article first, and only their position tells them apart.
            if (MenuID.HasValue)
            {
                DbMenu menu = DB.GetMenuByID(MenuID.Value);
                if (menu != null)
                {
                    printerWriter.WriteStartElement("item");
                    printerWriter.WriteElement("code", menu.Code);
                    printerWriter.WriteElement("description", menu.Description);
                    printerWriter.WriteEndElement();
                }
            }

            if (DiscountID.HasValue)
            {
                DbDiscount discount = DB.GetDiscountByID(DiscountID.Value);
                if (discount != null)
                {
                    printerWriter.WriteStartElement("item");
                    printerWriter.WriteElement("code", discount.Code);
                    printerWriter.WriteElement("description", discount.Description);
                    printerWriter.WriteEndElement();
                }
            }

            if (ArticleCommentID.HasValue)
            {
                DbArticleComment comment = DB.GetArticleCommentByID(ArticleCommentID.Value);
                if (comment != null)
                {
                    printerWriter.WriteStartElement("item");
                    printerWriter.WriteElement("code", comment.Code);
                    printerWriter.WriteElement("description", comment.Description);
                    printerWriter.WriteEndElement();
                }
            }

            if (PaymentID.HasValue)
            {
                DbPayment payment = DB.GetPaymentByID(PaymentID.Value);
                if (payment != null)
                {
                    printerWriter.WriteStartElement("item");
                    printerWriter.WriteElement("code", payment.Code);
                    printerWriter.WriteElement("description", payment.Description);
                    printerWriter.WriteEndElement();
                }
            }

            if (PromotionID.HasValue)
            {
                DbPromotion promotion = DB.GetPromotionByID(PromotionID.Value);
                if (promotion != null)
                {
                    printerWriter.WriteStartElement("item");
                    printerWriter.WriteElement("code", promotion.Code);
                    printerWriter.WriteElement("description", promotion.Description);
                    printerWriter.WriteEndElement();
                }
            }

            if (SubsidyID.HasValue)
            {
                // The flag is passed by reference only to satisfy GetSubsidyByID's signature, and
                // its value after the call is ignored.
                bool dummy = true;
                DbSubsidy subsidy = DB.GetSubsidyByID(SubsidyID.Value, ref dummy);
                if (subsidy != null)
                {
                    printerWriter.WriteStartElement("item");
                    printerWriter.WriteElement("code", subsidy.Code);
                    printerWriter.WriteElement("description", subsidy.Description);
                    printerWriter.WriteEndElement();
                }
            }

            if (VATID.HasValue)
            {
                // The VAT entry is resolved as of the log's Timestamp, so a reprint shows the rate
                // that was valid when the function was logged.
                DbVat vat = DB.GetVatByID(VATID.Value, Timestamp);
                if (vat != null)
                {
                    printerWriter.WriteStartElement("item");
                    printerWriter.WriteElement("code", vat.Code);
                    printerWriter.WriteElement("description", vat.Description);
                    printerWriter.WriteEndElement();
                }
            }

            if (CurrencyID.HasValue)
            {
                DbCurrency currency = DB.GetCurrencyByID(CurrencyID.Value);
                if (currency != null)
                {
                    printerWriter.WriteStartElement("item");
                    printerWriter.WriteElement("code", currency.Code);
                    printerWriter.WriteElement("description", currency.Description);
                    printerWriter.WriteEndElement();
                }
            }

            // These plain values are written even when they are null, as in SerializeToDB, whereas
            // the lookup-based elements above are left out when their id is null.
            printerWriter.WriteField("card-num", CardNum);
            printerWriter.WriteField("quantity", Quantity);
            printerWriter.WriteField("total-amount", TotalAmount);
            printerWriter.WriteField("description", Description);

            printerWriter.WriteEndElement();

            // Returns the complete frontend-log XML text. Nothing is stored on the instance, so
            // repeated calls build the document again from the DB each time.
            return printerWriter.ToString();
        }
		#endregion
	}
}
