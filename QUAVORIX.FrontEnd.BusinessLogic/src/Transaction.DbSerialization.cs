/*
 * Writes a transaction into the back-end XML message. SerializeToDB opens a "transactions" element
 * and fills it with header fields, some of which depend on system parameters such as the country
 * being France or multi-country mode. After closing that element it appends sibling output: queued
 * "execute" statements, a parent link, tax or VAT details, the print job, signatures, fiscal
 * headers, fiscal unit data and optionally the whole serialized object, then hands over to the
 * base TransItem serialization. Till and shop identity come from GetTillAndShopData, which tries
 * the local database first and then the central one when online. GetFiscalInfoString packs shop
 * fiscal data into a semicolon list, and SerializeFiscalHeaders later splits that list by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;



namespace QUAVORIX.FrontEnd.BusinessLogic
{
	using CompressionHelper = QUAVORIX.Compression.CompressionHelper;

	/// <summary>
	/// Contiene tutte le informazioni relative ad una transazione in corso.
	/// </summary>
	public partial class Transaction : TransItem, QUAVORIX.Promotion.Interop.ITransaction
	{
		/// <summary>
		/// Serializza le informazioni relative alla transazione al Back-end.
		/// </summary>
		/// <param name="bl">Contesto BusinessLogic</param>
		/// <param name="writer">Writer del messaggio relativo al Back-end</param>
		public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
		{
			// Everything written before the WriteEndElement call further down lands inside this
			// element. Only the parent link and the later child elements follow it as siblings.
			writer.WriteStartElement("transactions");

			writer.WriteField("trans_date", GetTransDate(bl));
			writer.WriteField("bookkeeping_date", BookkeepingDate);
			writer.WriteField("beginning_timestamp", BeginningTimestamp);
			writer.WriteField("trans_num", TransNum);

			if (bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
			{
				writer.WriteField("fr_document_number", NF525DocumentNumber);
				writer.WriteField("fr_document_type", NF525DocumentType.ToCharString());
			}

			writer.WriteField("orig_trans_guid", OriginalTransactionGUID);

			writer.WriteField("fiscal_bill", FiscalBillNum, 0);

			writer.WriteField("fiscal_closing_num", FiscalClosingNum, 0);


			writer.WriteField("fiscal_return_id", FiscalReturnID);

			writer.WriteField("fiscal_receipt", ReceiptNum, 0);
			writer.WriteField("receipt_date", ReceiptDate);


			writer.WriteField("fiscal_invoice", InvoiceNum, 0);
			// When no value is set, the invoice-is-direct field is left out of the message rather
			// than written as false.
			if (valueOfInvoiceIsDirect.HasValue)
			{
				writer.WriteField(FldNameInvoiceIsDirect, valueOfInvoiceIsDirect.Value);
			}


			writer.WriteField("invoice_date", InvoiceDate);

			//quantità stampa
			foreach (PrintDocType docType in GetPrintCounters(bl).Keys)
				writer.WriteField(bl.TemplateHelper.PrintDocTypeHelper.GetDbFieldName(docType), GetPrintCounters(bl)[docType]);

			writer.WriteField("total_amount", Total);
			writer.WriteField("tax_amount", TaxTotal);
			// An empty exempt code is sent as a single space, so the field always carries a
			// non-empty value. A null code is not equal to "" and passes through unchanged.
			writer.WriteField("tax_exempt_code", TaxExemptCode == "" ? " " : TaxExemptCode);

			if (bl.DB.SystemParameters.MultiCountry)
			{
				writer.WriteField("currency", bl.DB.SystemParameters.SystemCurrency);
				writer.WriteField("currency_ratio", bl.DB.SystemParameters.BaseCurrencyRatio);
			}

			// A TillID of zero or less falls back to the shop and till the application is
			// currently running on, taken from bl.DB.
			if (TillID > 0)//uso l'id dalla transazione base da cui ho emesso lo storno
				SerializeToDBTillData(bl, writer);
			else
			{
				writer.WriteField("shop_id", bl.DB.Shop.ID);
				writer.WriteInfo("shop_code", bl.DB.Shop.Code);
				writer.WriteField("till_id", bl.DB.Till.ID);
				writer.WriteInfo("till_code", bl.DB.Till.Code);
			}

			writer.WriteField("total_expenses", TotalExpenses);

			if (Pricelevel != null)
			{
				writer.WriteField("pricelevel_id", Pricelevel.ID);
				writer.WriteInfo("pricelevel_code", Pricelevel.Code);
				writer.WriteInfo("pricelevel_description", Pricelevel.Description);
			}

			// Operator fields appear only when CashierID is non-zero and the operator is also
			// found locally. Otherwise the message has no operator_id at all.
			if (CashierID != 0)
			{
				var dbOperator = bl.DB.GetOperatorByID(CashierID);
				if (dbOperator != null)
				{
					writer.WriteField("operator_id", dbOperator.ID);
					writer.WriteInfo("operator_code", dbOperator.Code);
					writer.WriteInfo("operator_description", dbOperator.Description);
				}
			}

			if (bl.OriginalOperator != null)
			{
				writer.WriteField("original_operator_id", bl.OriginalOperator.ID);
				writer.WriteInfo("original_operator_code", bl.OriginalOperator.Code);
				writer.WriteInfo("original_operator_description", bl.OriginalOperator.Description);
			}


			if (TableOperatorID != 0)
				writer.WriteField("table_operator_id", TableOperatorID);


			// The delete id, type and timestamp are written even when the operator lookup fails.
			// Only the operator code and description depend on finding it.
			if (Deleted)
			{

				var dbOperator = bl.DB.GetOperatorByID(DeleteCashierID);
				if (dbOperator != null)
				{
					writer.WriteInfo("delete_operator_code", dbOperator.Code);
					writer.WriteInfo("delete_operator_description", dbOperator.Description);
				}
				writer.WriteField("delete_operator_id", DeleteCashierID);
				writer.WriteField("delete_type", (int)DeleteType);
				writer.WriteField("delete_timestamp", TransDeleteTimestamp);
			}

			if (bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
			{//campi specifici framcia

				if (!string.IsNullOrEmpty(SoftwareVersion))
					writer.WriteField("software_version", SoftwareVersion);

                writer.WriteField("lines_number", GetLinesNumber(bl));
                writer.WriteField("progressive_amount", ProgressiveAmount);
			}


			// The loop keeps the last matching entry of each kind, and any single storno entry
			// sets isStorno. Example: two resume-as-original entries with numbers 12 then 15 give
			// resumed_trans_num 15. A number and a date can both be written when entries of both
			// kinds exist.
			bool isStorno = false;
			int lastResumedTrandNum = 0;
			var lastResumedTransDateTime = DateTime.MinValue;

			foreach (TransactionResumeData item in ResumeInformation)
			{
				if (item.ResumeType.IsStorno())
					isStorno = true;
				else if (item.ResumeType.IsResumeAsOriginal())
					lastResumedTrandNum = item.ResumedTransactionNum;
				else // no resume as original see last sql from TransactionResumeData class
				{
					lastResumedTransDateTime = item.ResumedTransactionDate;
				}
			}

			// Zero means no resume-as-original entry was seen, so the field is omitted.
			if (lastResumedTrandNum > 0)
				writer.WriteField("resumed_trans_num", lastResumedTrandNum);

			if (lastResumedTransDateTime != DateTime.MinValue)
				writer.WriteField("resumed-_trans-_date", lastResumedTransDateTime);

			// For a storno with a negative guest count, the overload without the -1 argument is
			// used, so the negative value is written as it is.
			if (isStorno && GuestsNum < 0)
				writer.WriteField("guests_num", GuestsNum);
			else
				writer.WriteField("guests_num", GuestsNum, -1);

			var updateList = new List<string>();
			// Along with the card and name, a statement is queued that moves
			// customers.last_transaction_date to this transaction's date. It only does so when the
			// stored date is older or null, so serializing an older transaction never moves the
			// date backwards.
			if (Customer != null)
			{
				writer.WriteField("card_num", Customer.Data.CardNum);
				writer.WriteInfo("customer_name", Customer.GetDescription(bl));

				decimal totalPrepay = 0;
				// The prepayment total is the sum of voucher and cash amounts over every
				// prepayment item. It is written as info only when the sum is non-zero.
				foreach (TransPrepayment prepay in GetItems(typeof(TransPrepayment), true))
					totalPrepay += prepay.VoucherAmount + prepay.CashAmount;

				if (totalPrepay != 0)
				{
					writer.WriteInfo("prepay_amount", totalPrepay);
				}

				string upd = string.Format("UPDATE customers SET last_transaction_date = " + SqlHelper.TO_DATE(this.GetTransDate(bl), false) + " WHERE card_num = " + SqlHelper.Quote(Customer.Data.CardNum) + " AND (last_transaction_date < " + SqlHelper.TO_DATE(this.GetTransDate(bl), false) + " OR last_transaction_date IS NULL)");
				updateList.Add(upd);
			}

			// Causali cliente
			if (TransactionCausal != null)
			{
				writer.WriteField("transaction_causal_id", TransactionCausal.Data.ID);
				writer.WriteInfo("transaction_causal_code", TransactionCausal.Data.Code);
				writer.WriteInfo("transaction_causal_description", TransactionCausal.Data.Description);
				writer.WriteInfo("transaction_causal_instatistics", TransactionCausal.Data.InStatistics);
			}

			if (Comment != "")
			{
				writer.WriteField("comment_text", Comment, 512); //lunghezza massima stringa su BE
			}

			// This step is skipped on Pocket PC. The total adds the price of articles marked
			// do-not-print, excluding deleted and discarded ones, and is written only when
			// non-zero.
			if (!bl.DB.IsPocketPC)
			{
				decimal notPrintedTotal = 0;
				foreach (TransArticle article in GetItems(typeof(TransArticle), true))
					if (article.GetDoNotPrint(bl) && !article.Deleted && !article.Discarded)
						notPrintedTotal += article.GetTotalPrice(bl);

				if (notPrintedTotal != 0)
				{
					writer.WriteField("notprinted_amount", notPrintedTotal);
				}
			}

			if (fiscalVATCode != "")
				writer.WriteField("fiscal_vat_code", fiscalVATCode);

			if (!string.IsNullOrEmpty(GUID))
				writer.WriteField("GUID", GUID);

			// This call runs before the element is closed, so whatever bl.PM writes becomes part
			// of the transactions element.
			bl.PM.SerializeToDbTransItemInElement(writer, this);

			// For a storno child, the parent's till code, number and date go into the transactions
			// element as info. After the element closes, the same parent is written again as a
			// transaction_links row with link_type 1.
			var transStornoDetails = this.StornoDetails;
			if (transStornoDetails != null && StornoDetails.StornoType == StornoDetail.TransactionStornoType.StornoChild)
			{
				writer.WriteInfo("parent_till_code", transStornoDetails.StornoTillCode);
				writer.WriteInfo("parent_trans_num", transStornoDetails.StornoTransNum);
				writer.WriteInfo("parent_trans_date", transStornoDetails.StornoTransactionDate);

				if (transStornoDetails.StornoSplitNum != 0)
					writer.WriteInfo("parent_split_num", transStornoDetails.StornoSplitNum);
			}
			writer.WriteEndElement();

			//scrivo le query di gestione buoni riscattati
			var currTransPromoList = GetTransactionItems<TransPromotion>(true);
			// For each promotion with an activation barcode, the first manual promotion with the
			// same barcode and a non-blank CleanCouponStatement is taken. Its statement is queued
			// once, because Contains prevents duplicates, and the inner loop then stops. Manual
			// promotions are skipped entirely for storno transactions and for the
			// ResumedAndDeleted delete type, so no coupon statements are queued in those cases.
			foreach (TransPromotion promo in currTransPromoList)
			{
				if (String.IsNullOrEmpty(promo.ActivationVariableBarcode))
					continue;

				var manuPromos = GetTransactionItems<TransManualPromotion>(true);
				foreach (TransManualPromotion manuPromo in manuPromos)
				{
					if (String.IsNullOrEmpty(manuPromo.ActivationVariableBarcode) ||
						IsStornoTransaction || DeleteType == TransactionResumeData.DeleteTypes.ResumedAndDeleted)
						continue;

					if (manuPromo.ActivationVariableBarcode == promo.ActivationVariableBarcode &&
						!String.IsNullOrWhiteSpace(manuPromo.CleanCouponStatement))
					{
						if (updateList.Contains(manuPromo.CleanCouponStatement))
							break;

						updateList.Add(manuPromo.CleanCouponStatement);
						break;
					}
				}
			}

			// The queued statements follow the transactions element in order: the customer update
			// first, then the coupon statements.
			foreach (string update in updateList)
				writer.WriteElement("execute", update);

			// links
			if (transStornoDetails != null && StornoDetails.StornoType == StornoDetail.TransactionStornoType.StornoChild)
			{
				writer.WriteStartElement("transaction_links");
				writer.WriteField("parent_trans_date", transStornoDetails.StornoTransactionDate);
				writer.WriteField("parent_till_id", transStornoDetails.StornoTillID);
				writer.WriteField("parent_trans_num", transStornoDetails.StornoTransNum);
				writer.WriteField("link_type", 1);
				writer.WriteEndElement();
			}

			// inseriti i tax_detail per la vendita
			decimal vatTotal = 0;
			// When TransactionTaxes is set, it replaces the VAT path. Otherwise VatDetails is
			// computed once and stored on the instance, and only entries whose VatType is Vat are
			// serialized.
			if (TransactionTaxes != null)
			{
				foreach (TaxDetail taxd in TransactionTaxes)
				{
					taxd.SerializeToDB(bl, writer);
				}
			}
			else
			{
				if (VatDetails == null)
					VatDetails = CalculateVatAmounts(bl);

				foreach (VatDetail vat in VatDetails.Where(v => v.VatType == VatDetail.VatTypes.Vat))
				{
					vatTotal += vat.GetVatAmount(bl);
					vat.SerializeToDB(bl, writer);
				}
			}

			// The print job is stored gzipped, and only when PrintoutDataDays is positive and a
			// print job exists. The assert treats a failed compression as an error instead of
			// silently saving without the data.
			if (bl.DB.SystemParameters.PrintoutDataDays > 0 && !string.IsNullOrEmpty(PrintJob))
			{
				writer.WriteStartElement("trans_printjobs");
				writer.WriteField("automatic_insert", true);
				writer.WriteField("bookkeeping_date", BookkeepingDate);

				var compressedJob = CompressionHelper.GZipStringToArray(PrintJob);
				Trace.Assert(compressedJob != null, "Cannot save transactions without mandatory compressed print job data!");
				writer.WriteField("compressed_job_data", compressedJob);
				writer.WriteEndElement();
			}

			// transSignature is kept so the reprint and expense-note signatures below are built
			// against it. When Signature is empty they receive null. The constructor's last
			// argument is true only when there are no reprint signatures.
			TransactionSignature transSignature = null;
			if (!string.IsNullOrEmpty(Signature))
			{
				transSignature = new TransactionSignature(bl, this, RePrintSignatures == null);
				transSignature.WriteDBXML(bl, writer, this);
			}

			if (this.PrePrintSignatures != null)
			{
				foreach (PrePrintData item in this.PrePrintSignatures)
				{
					var preSign = new PreprintSignature(item);
					preSign.WriteDBXML(bl, writer, this);
				}
			}

			// The total signature is written only for France, and only when TotalSignature is
			// non-empty.
			if (bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR && !string.IsNullOrEmpty(TotalSignature))
			{
				var totalSignature = new DigitalSignature.Signatures.TotalSignature(bl, this);
				totalSignature.WriteDBXML(bl, writer, this);
			}


			if (this.RePrintSignatures != null)
			{
				foreach (RePrintData item in this.RePrintSignatures)
				{
					var repSign = new TransactionSignature(item, transSignature);
					repSign.WriteDBXML(bl, writer, null);
				}
			}

			if (this.ExpNoteSignatures != null)
			{
				foreach (ExpNoteData item in this.ExpNoteSignatures)
				{
					var expSign = new TransactionSignature(item, transSignature);
					expSign.WriteDBXML(bl, writer, null);
				}
			}

			// SignInvoice can return null, in which case nothing is written for the invoice.
			TransactionSignature.SignInvoice(bl, this)?.WriteDBXML(bl, writer, null);


			SerializeFiscalHeaders(bl, writer);


			// The fiscal unit element is written only when a fiscal unit receipt number is
			// present.
			if (FiscalUnitReceiptNum != null)
			{
				writer.WriteStartElement("trans_se_fiscal_unit");
				writer.WriteField("receipt_num", FiscalUnitReceiptNum);
				writer.WriteField("unit_manufactoring_code", FiscalUnitManufactoringCode);
				writer.WriteField("merchant_code", FiscalUnitMerchantCode);
				writer.WriteField("signature_code", FiscalUnitSignatureCode);
				writer.WriteEndElement();
			}

			// When SaveSerializedTrans is on, the entire transaction object is serialized to a
			// string, gzipped and stored as its own element.
			if (bl.DB.SystemParameters.SaveSerializedTrans)
			{
				Serializator serializator = new Serializator();

				var transactionSerialization = serializator.SerializeToString(this);

				writer.WriteStartElement("trans_serialized_data");

				var comp = CompressionHelper.GZipStringToArray(transactionSerialization);
				Trace.Assert(comp != null, "Cannot save transactions without mandatory compressed print job data!");
				writer.WriteField("compressed_serialized_data", comp);
				writer.WriteEndElement();
			}

			// The base serialization runs last, so its output follows everything written above.
			base.SerializeToDB(bl, writer);
		}

		private void SerializeFiscalHeaders(BLogic bl, XmlStringWriter writer)
		{
			// The fields are read by position in the order GetFiscalInfoString builds them:
			// company, SIRET, NAF, TVA, address, zip code, city, country. They are written in a
			// different order. The packed string must split into at least eight parts, or indexing
			// throws IndexOutOfRangeException.
			if (!string.IsNullOrEmpty(this.FiscalInfoPacked) && bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
			{
				string[] fiscalInfo = this.FiscalInfoPacked.Split(';');

				writer.WriteStartElement("trans_fiscal_headers");
				writer.WriteField("company_name", fiscalInfo[0]);
				writer.WriteField("address", fiscalInfo[4]);
				writer.WriteField("zip_code", fiscalInfo[5]);
				writer.WriteField("city", fiscalInfo[6]);
				writer.WriteField("country", fiscalInfo[7]);
				writer.WriteField("siret_number", fiscalInfo[1]);
				writer.WriteField("naf_code", fiscalInfo[2]);
				writer.WriteField("tva_number", fiscalInfo[3]);
				writer.WriteField("transaction_type", GetOperationType(bl));
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// The method always builds eight entries joined by ";", giving seven separators. Example:
		/// "A","1","N","T","Rue","75000","Paris","FR" becomes "A;1;N;T;Rue;75000;Paris;FR".
		/// </summary>
		internal string GetFiscalInfoString(DbShop shop)
		{
			string[] array = new string[8];
			array[0] = SafeConvert.ToString(shop["company_name"]);
			array[1] = SafeConvert.ToString(shop["siret_number"]);
			array[2] = SafeConvert.ToString(shop["naf_code"]);
			array[3] = SafeConvert.ToString(shop["tva_number"]);
			array[4] = shop.Address;
			array[5] = shop.ZipCode;
			array[6] = shop.City;
			array[7] = shop.Country;
			return string.Join(";", array);
		}

		/// <summary>
		/// The defaults stay in place for anything the lookup does not find. TillID is written only
		/// together with a resolved non-zero shop. Otherwise a warning is traced and the local shop
		/// and local till are written in place of TillID.
		/// </summary>
		private void SerializeToDBTillData(BLogic bl, XmlStringWriter writer)
		{
			string tillCode = "0";
			string tillDescription = string.Empty;
			int shopID = 0;
			string shopCode = "0";
			string shopDescription = string.Empty;
			GetTillAndShopData(bl, ref tillCode, ref tillDescription, ref shopID, ref shopCode, ref shopDescription);
			if (TillID != 0 && shopID != 0)
			{
				writer.WriteField("shop_id", shopID);
				writer.WriteInfo("shop_code", shopCode);
				writer.WriteField("till_id", TillID);
				writer.WriteInfo("till_code", tillCode);
				return;
			}
			Trace.Trc("WARNING: using local till and shop data to save transaction");
			writer.WriteField("shop_id", bl.DB.Shop.ID);
			writer.WriteInfo("shop_code", bl.DB.Shop.Code);
			writer.WriteField("till_id", bl.DB.Till.ID);
			writer.WriteInfo("till_code", bl.DB.Till.Code);
		}

		/// <summary>
		/// The till is looked up in the local database first, then queried from the central
		/// database when online. A failed central query switches the connection offline through
		/// GoOffline, and the ref values are left as the caller passed them. The shop is resolved
		/// the same way, but only when a non-zero shop id was obtained.
		/// </summary>
		public void GetTillAndShopData(BLogic bl, ref string tillCode, ref string tillDescription, ref int shopID, ref string shopCode, ref string shopDescription)
		{
			DbTill todo = bl.DB.GetTillByID(TillID);
			if (todo != null)
			{
				tillCode = todo.Code;
				shopID = todo.ShopId;
				tillDescription = todo.Description;
			}
			else if (bl.DBM.Online)
			{
				try
				{
					DataTable dataTable = bl.DB.CentralDbSelectDataTable(string.Format("select code, shop_id, description from tills where ID={0}", TillID));
					if (dataTable.Rows.Count > 0)
					{
						tillCode = SafeConvert.ToString(dataTable.Rows[0]["code"]);
						shopID = SafeConvert.ToInt32(dataTable.Rows[0]["shop_id"]);
						tillDescription = SafeConvert.ToString(dataTable.Rows[0]["description"]);
					}
				}
				catch (Exception Exc)
				{
					Trace.Trc("Exception getting till data from central db");
					bl.DBM.GoOffline(bl, Exc, true);
				}
			}
			if (shopID != 0)
			{
				DbShop dbShop = bl.DB.SelectObject<DbShop>(String.Format("select * from shops where ID={0}", shopID), false);
				if ( dbShop != null)
				{
					shopCode = dbShop.Code;
					shopDescription = dbShop.Description;
				}
				else if (bl.DBM.Online)
				{
					try
					{
						DataTable shopTable = bl.DB.CentralDbSelectDataTable(string.Format("select code, description from shops where ID={0}", shopID));
						if (shopTable.Rows.Count > 0)
						{
							shopCode = SafeConvert.ToString(shopTable.Rows[0]["code"]);
							shopDescription = SafeConvert.ToString(shopTable.Rows[0]["description"]);
						}
					}
					catch (Exception Exc)
					{
						Trace.Trc("Exception getting shop data from central db");
						bl.DBM.GoOffline(bl, Exc, true);
					}
				}
			}
		}
	
		/// <summary>
		/// Uses a default SerializeToPrinterParameters.
		/// </summary>
		public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
		{
			SerializeToPrinter(bl, writer, new SerializeToPrinterParameters());
		}

        /// <summary>
        /// Maps to the parameter object with isPreprint false and the second flag false, passing
        /// docType through.
        /// </summary>
        [Obsolete("This method is obsolete, use the version with the object SerializeToPrinterParameters")]
		public void SerializeToPrinter(BLogic bl, XmlStringWriter writer, BLogic.ReprintTransDocType? docType)
		{
			SerializeToPrinter(bl, writer, new SerializeToPrinterParameters(false, false, docType));
		}

        /// <summary>
        /// Maps to the parameter object, keeping isPreprint and docType and setting the second flag
        /// to false.
        /// </summary>
        [Obsolete("This method is obsolete, use the version with the object SerializeToPrinterParameters")]
        public void SerializeToPrinter(BLogic bl, XmlStringWriter writer, bool isPreprint, BLogic.ReprintTransDocType? docType = null)
		{
			SerializeToPrinter(bl, writer, new SerializeToPrinterParameters(isPreprint, false, docType));
		}


	}

}
