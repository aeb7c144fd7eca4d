/*!
\ingroup BLogic
*/
//@{

using QUAVORIX.Core.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities.Win;
using Newtonsoft.Json;
using QUAVORIX.Translation;
using Trl = QUAVORIX.Translation.Trl;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using System.Linq.Expressions;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using System.ServiceProcess;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
  public partial class Transaction : TransItem, QUAVORIX.Promotion.Interop.ITransaction
  {
    /// <summary>
    /// Writes the whole transaction as one "transaction" element for the print templates, pulling
    /// values from this object, from the database and flags reached through bl, and from
    /// parameters. Elements are emitted in a fixed order, and several sections appear only for some
    /// countries or states. The start element opened next is closed by the final WriteEndElement
    /// after the PromotionManager-style call and the base serialization, so everything written in
    /// between nests inside it.
    /// </summary>
    public void SerializeToPrinter(BLogic bl, XmlStringWriter writer, SerializeToPrinterParameters parameters)
    {
      writer.WriteStartElement("transaction");
      writer.WriteElement("customer-language", Trl.GetCustomerLanguage());
      writer.WriteElement("guid", GUID);
      writer.AddShopTillInfo(bl.DB, tillID);
      writer.AddOperatorInfo(bl.DB, CashierID, "cashier");
      writer.AddOperatorInfo(bl.DB, OperatorID, "opening-operator");
      // Dates and times below are mostly formatted with Trl.LocalFormat, so templates receive them
      // already localised. The exceptions are the few fields that use a fixed pattern such as
      // yyyyMMdd.
      writer.WriteElement("trans-date", GetTransDate(bl).ToString("d", Trl.LocalFormat));
      writer.WriteElement("beginning-timestamp", BeginningTimestamp.ToString("G", Trl.LocalFormat));
      // France gets the full date and time ("G") in trans-time, while every other country gets
      // only the time ("T"). Templates that read trans-time must expect either shape.
      if ((int)bl.DB.SystemParameters.Country == (int)QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.FR)
        writer.WriteElement("trans-time", GetTransDate(bl).ToString("G", Trl.LocalFormat)); // these double-checks are here to keep the current behaviour whereas making a distinction between france and everyone else
      else
        writer.WriteElement("trans-time", GetTransDate(bl).ToString("T", Trl.LocalFormat));
      writer.WriteElement("trans-num", TransNum);
      writer.WriteElement("version", bl.GetVersion(3, true));
      writer.WriteElement("orig-trans-guid", OriginalTransactionGUID);
      // France-only fields are written here, early in the element, and depend on whether this
      // print is a preprint and on the reprint document type.
      if ((int)bl.DB.SystemParameters.Country == (int)DbSystemParameters.CountryCodes.FR)
      {
        SerializedToPrinterFRFields(bl, writer, parameters.IsPreprint, parameters.ReprintDocType);
      }
      if (MovePartiallyTransaction != null)
      {
        // Only MoveTransactionParent is written as the parent; any other MoveResult value is
        // printed as MoveTransactionChild.
        if (MovePartiallyTransaction.MoveResult == MovePartiallyResult.MoveDetail.MoveTransactionParent)
          writer.WriteElement("move-partially", "MoveTransactionParent");
        else
          writer.WriteElement("move-partially", "MoveTransactionChild");

        writer.WriteElement("split-operation", MovePartiallyTransaction.SplitOperationType.ToString());
      }
      //
      if (!Training)
      {
        // The barcode and QR code are produced only for non-training transactions and only when
        // the shop enables transaction barcodes.
        if (bl.DB.Shop.PrintTransactionBarcode)
        {
          // The barcode day field counts whole days elapsed since the fixed reference date in this
          // line, truncated by Math.Floor. For example, 5678.9 days gives 5678.
          TimeSpan dayAge = GetTransDate(bl) - new DateTime(2009, 1, 1);
          int dayAgeInt = System.Convert.ToInt32(Math.Floor(dayAge.TotalDays));
          // The barcode is the prefix followed by TransNum padded to 5 digits, the till ID modulo
          // 10000 padded to 4, and the day count modulo 10000 padded to 4. Example: TransNum 42,
          // till 12345 and day 5678 give prefix+"00042"+"2345"+"5678". The "00000" pattern pads
          // but never truncates, so a TransNum above 99999 makes the barcode longer.
          string transIDBarcode = string.Format("{0}{1:00000}{2:0000}{3:0000}", bl.DB.SystemParameters.TransactionIDBarcodePrefix, TransNum, this.tillID % 10000, (dayAgeInt % 10000));
          writer.WriteElement("trans-id-barcode", transIDBarcode);

          // The QR text is the prefix, the shop code and till code each left-padded with zeros to
          // 20 characters, the 14-character ddMMyyyyHHmmss timestamp, and TransNum padded to 5
          // digits. PadLeft leaves codes longer than 20 characters unchanged.
          string transIDQRCode = string.Format("{0}{1}{2}{3}{4:00000}", bl.DB.SystemParameters.TransactionIDBarcodePrefix, bl.DB.Shop.Code.PadLeft(20, '0'), bl.DB.Till.Code.PadLeft(20, '0'), GetTransDate(bl).ToString("ddMMyyyyHHmmss"), TransNum);
          writer.WriteElement("trans-id-qrcode", transIDQRCode);
        }
      }
      writer.WriteElement("training", Training);
      writer.WriteElement("fiscal-bill-num", FiscalBillNum, 0);
      writer.WriteElement("fiscal-closing-num", FiscalClosingNum, 0);
      writer.WriteElement("fiscal-return-id", FiscalReturnID);
      // The four fiscal-return elements appear only when a positive fiscal return closing number
      // is set. Their date uses a fixed yyyyMMddHHmmss pattern rather than the local format.
      if (FiscalReturnClosingNumber > 0)
      {
        writer.WriteElement("fiscal-return-closing-number", FiscalReturnClosingNumber);
        writer.WriteElement("fiscal-return-transaction-number", FiscalReturnTransactionNumber);
        writer.WriteElement("fiscal-return-transaction-date", FiscalReturnTransactionDate.ToString("yyyyMMddHHmmss"));
        writer.WriteElement("fiscal-return-delete-type", (int)FiscalReturnDeleteType);
      }
      writer.WriteElement("receipt-num", ReceiptNum, 0);
      // A receipt number with no stored receipt date falls back to the transaction date. Otherwise
      // the stored date is passed along with the formatted DateTime.MinValue as the writer's
      // default.
      if (ReceiptNum > 0 && ReceiptDate == DateTime.MinValue)
        writer.WriteElement("receipt-date", GetTransDate(bl).ToString("d", Trl.LocalFormat));
      else
        writer.WriteElement("receipt-date", ReceiptDate.ToString("d", Trl.LocalFormat), DateTime.MinValue.ToString("d", Trl.LocalFormat));
      writer.WriteElement("invoice-num", InvoiceNum, 0);
      // The element name is derived from the field-name constant by turning underscores into
      // hyphens, so renaming that constant renames the printed element.
      writer.WriteElement(FldNameInvoiceIsDirect.Replace("_", "-"), GetInvoiceIsDirect(bl));
      // In this branch InvoiceDate is DateTime.MinValue, so the invoice date and time fall back
      // to the transaction date, as the receipt branch above does.
      if (InvoiceNum > 0 && InvoiceDate == DateTime.MinValue)
      {
        writer.WriteElement("invoice-date", GetTransDate(bl).ToString("d", Trl.LocalFormat));
        writer.WriteElement("invoice-time", GetTransDate(bl).ToString("G", Trl.LocalFormat));
      }
      else
      {
        writer.WriteElement("invoice-date", InvoiceDate.ToString("d", Trl.LocalFormat), DateTime.MinValue.ToString("d", Trl.LocalFormat));
        writer.WriteElement("invoice-time", InvoiceDate.ToString("G", Trl.LocalFormat), DateTime.MinValue.ToString("G", Trl.LocalFormat));
      }
      // This date uses a fixed yyyyMMdd pattern so that it does not depend on the local culture.
      writer.WriteElement("reprint-invoice-trans-date", GetTransDate(bl).ToString("yyyyMMdd"));
      writer.WriteElement("bookkeeping-date", BookkeepingDate.ToString("d", Trl.LocalFormat));
      // The offline flag is the inverse of the database manager's Online state at the moment of
      // printing.
      writer.WriteElement("offline", !bl.DBM.Online);
      writer.WriteElement("system-currency", bl.DB.SystemParameters.SystemCurrency);
      writer.WriteElement("system-country", bl.DB.SystemParameters.Country);
      // Only Thailand and Sweden print the till's fiscal register ID.
      if (bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.TH ||
          bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.SE)
      {
        writer.WriteElement("fiscal-register-id", bl.DB.Till.FiscalRegisterId);
      }
      // The transaction's own price level wins. Otherwise the till's forced price level is looked
      // up by ID, and when neither exists no price-level elements are written.
      if (this.Pricelevel != null)
      {
        writer.WriteElement("pricelevel-code", Pricelevel.Code);
        writer.WriteElement("pricelevel-description", Pricelevel.Description);
      }
      else if (bl.DB.Till.ForcePricelevelID != null)
      {
        DbPricelevel p = bl.DB.GetPricelevelByID((int)bl.DB.Till.ForcePricelevelID);
        writer.WriteElement("pricelevel-code", p.Code);
        writer.WriteElement("pricelevel-description", p.Description);
      }
      // prePaidAmount stays 0 unless the prepay country rules apply and the customer is
      // pre-collected. The currency-total loop further down reuses the same value.
      decimal prePaidAmount = 0;
      if (bl.PPM.UsePrepayCountrySpecialRules)
      {
        if (Customer != null && Customer.IsPreCollected)
        {
          prePaidAmount = Customer.GetPrepaymentCash(bl) + Customer.GetPrepaymentVoucher(bl);
        }
        // Under the prepay rules the printed total is Total minus notPrintedTotal plus the prepaid
        // amount. Example: 100 - 10 + 20 = 110. When amounts are hidden, 0 is printed instead.
        writer.WriteElement("total", (GetHideAmountInPrint(bl) ? 0.0m : (Total - this.notPrintedTotal + prePaidAmount)));
        // The fiscal printer serial number is added only under the prepay rules and only when it
        // is not an empty string.
        if (bl.FiscalPrinterSerialNumber != "")
        {
          writer.WriteElement("fiscal-printer-serial-number", bl.FiscalPrinterSerialNumber);
        }
      }
      else
      {
        writer.WriteElement("total", (GetHideAmountInPrint(bl) ? 0.0m : (Total - this.notPrintedTotal)));
      }
      // The tax block is written when either a tax total or an exemption code exists. A missing
      // TaxTotal counts as 0.00 in the subtotal.
      if (this.TaxTotal != null || this.TaxExemptCode != null)
      {
        var taxAmount= (this.TaxTotal != null ? this.TaxTotal : 0.00m);
        decimal changeMoneyGiven = 0;
        // For Canada, the total price of the first article whose ID matches the pay-difference
        // article is also removed from the subtotal. Example: Total 50, tax 5 and change article 2
        // give tax-subtotal 43.
        if (bl.DB.SystemParameters.Country == QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.CA)
        {
          foreach (TransArticle item in this.GetTransactionItems<TransArticle>(true))
          {
            if (item.Data.ID == bl.DB.SystemParameters.PayDifferenceArticleId)
            {
              changeMoneyGiven = item.GetTotalPrice(bl);
              break;
            }
          }
        }
        writer.WriteElement("tax-subtotal", (GetHideAmountInPrint(bl) ? 0.0m : (Total - taxAmount - changeMoneyGiven)));
        writer.WriteElement("tax-amount", (GetHideAmountInPrint(bl) ? 0.0m : taxAmount));
        if (this.TaxExemptCode != null)
        {
          // The exemption code is written through explicit start, string and end calls instead of
          // WriteElement.
          writer.WriteStartElement("tax-exempt-code");
          writer.WriteString(this.TaxExemptCode);
          writer.WriteEndElement();
        }
      }
      if (this.Comment != "")
        writer.WriteElement("transaction-comment", this.Comment);
      if (this.fiscalVATCode != "")
      {
        writer.WriteElement("fiscal-vat-code", FiscalVATCode);
      }
      // Currency totals are printed only when the database defines total currencies.
      if (bl.DB.TotalCurrencies.Length > 0)
      {
        Dictionary<int, decimal> changeRatios = new Dictionary<int, decimal>();
        // The ratio recorded on the first currency payment of each currency is kept. The
        // ContainsKey check skips any later payments in the same currency.
        foreach (TransPayment payment in GetTransactionItems<TransPayment>(true))
        {
          if (payment.IsCurrency && !changeRatios.ContainsKey(payment.CurrencyData.ID))
            changeRatios.Add(payment.CurrencyData.ID, payment.CurrencyData.ChangeRatio);
        }

        foreach (DbCurrency currency in bl.DB.TotalCurrencies)
        {
          // A ratio captured from this transaction's payments overrides the currency's current
          // ratio, so the print matches the rate that was actually used.
          decimal changeRatio = currency.ChangeRatio;
          if (changeRatios.ContainsKey(currency.ID))
            changeRatio = changeRatios[currency.ID];
          writer.WriteStartElement("currency-total");
          writer.WriteElement("currency-code", currency.Code);
          writer.WriteElement("currency-description", currency.Description);
          decimal amountCurs;
          if (bl.PPM.UsePrepayCountrySpecialRules)
          {
            if (Customer != null && Customer.IsPreCollected)
            {
              // The foreign amount is the `total` field (plus prepaid when pre-collected) divided
              // by the ratio and rounded with the currency's own factor and method. Example: 100 /
              // 1.25 = 80 before rounding.
              amountCurs = Util.Round((total + prePaidAmount) / changeRatio, currency.RoundFactor, currency.RoundingMethod);
            }
            else
            {
              amountCurs = Util.Round(total / changeRatio, currency.RoundFactor, currency.RoundingMethod);
            }
          }
          else
          {
            amountCurs = Util.Round(total / changeRatio, currency.RoundFactor, currency.RoundingMethod);
          }
          // The exchange ratio is formatted with invariant culture. The amount uses the currency's
          // own format string together with the local culture.
          writer.WriteElement("exchange-ratio", (GetHideAmountInPrint(bl) ? 0.0m : changeRatio).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
          writer.WriteElement("currency-amount", (GetHideAmountInPrint(bl) ? 0.0m : amountCurs).ToString(currency.StringFormat, Trl.LocalFormat));

          writer.WriteEndElement();
        }
      }

      //export print couters
      foreach (var counter in GetPrintCounters(bl).Keys)
      {
        // Each print counter becomes a field whose name is the print document type's database
        // field name with underscores turned into hyphens. GetPrintCounters is called again for
        // each key to read the value.
        writer.WriteField(bl.TemplateHelper.PrintDocTypeHelper.GetDbFieldName(counter).Replace('_', '-'), GetPrintCounters(bl)[counter]);
      }
      var overallCount = GetOverallPrintCount(bl);
      // The reprint count is the overall print count minus one, floored at zero. Example: 3 prints
      // give 2, and 0 prints give 0.
      writer.WriteElement("reprint-count", overallCount > 0 ? overallCount - 1 : overallCount);
      writer.WriteElement("is-preprint", parameters.IsPreprint);
      writer.WriteElement("preprint-count", PreprintCount);
      writer.WriteElement("is-printout-preview", parameters.IsPrintoutPreview);

      // The last preprint date and time appear only when a preprint date has been recorded, and
      // the operator only when its ID is non-zero.
      if (LastPreprintDate != DateTime.MinValue)
      {
        writer.WriteElement("last-preprint-date", LastPreprintDate.ToString("d", Trl.LocalFormat));
        writer.WriteElement("last-preprint-time", LastPreprintDate.ToString("t", Trl.LocalFormat));
      }
      if (LastPreprintOperatorID != 0)
      {
        writer.AddOperatorInfo(bl.DB, LastPreprintOperatorID, "last-preprint-operator");
      }
      writer.WriteElement("articles-number", GetArticlesNumberObj(bl));
      bool invoiceFilteredForPrepay = false; // added for prepay IT
      // The flag is set only under the prepay rules, for a transaction with an invoice number,
      // when any payment uses that graphics value or the customer card type is Prepayment.
      if (bl.PPM.UsePrepayCountrySpecialRules && InvoiceNum > 0 && (GetTransactionItems<TransPayment>(true).Any(tp => tp.Data.PaymentTypeGraphics == "logo_PSDKASSA") || Customer?.CardType == DbCustomer.Types.Prepayment))
      {
        invoiceFilteredForPrepay = true;
      }
      writer.WriteElement("invoice-filtered-for-prepay-IT", invoiceFilteredForPrepay);

      // For deleted transactions the operator code and description depend on the operator lookup
      // succeeding. The delete date, time and type are always written.
      if (Deleted)
      {
        DbOperator dbop = bl.DB.GetOperatorByID(DeleteCashierID);
        if (dbop != null)
        {
          writer.WriteElement("delete-operator-code", dbop.Code);
          writer.WriteElement("delete-operator-description", dbop.Description);
        }
        writer.WriteElement("trans-delete-date", this.TransDeleteTimestamp.ToString("d", Trl.LocalFormat));
        writer.WriteElement("trans-delete-time", this.TransDeleteTimestamp.ToString("t", Trl.LocalFormat));
        writer.WriteElement("delete-type", this.DeleteType);
      }
      if (TableOperatorID != 0)
      {
        // An operator ID that no longer resolves writes nothing for the table operator.
        DbOperator dbop = bl.DB.GetOperatorByID(TableOperatorID);
        if (dbop != null)
        {
          writer.WriteElement("table-operator-code", dbop.Code);
          writer.WriteElement("table-operator-description", dbop.Description);
        }
      }
      if (ArticleCausal != null)
      {
        // causalType stays empty when the transaction is neither offered nor discarded, and then
        // the operator element names begin with a bare "-operator". Offered takes precedence over
        // discarded.
        string causalType = "";
        string causalTypeTranslated = "";
        if (this.Offered)
        {
          causalType = "offered";
          causalTypeTranslated = Trl.TC("offered");
        }
        else if (this.Discarded)
        {
          causalType = "discarded";
          causalTypeTranslated = Trl.TC("discarded");
        }
        writer.WriteElement("article-causal-id", ArticleCausal.Causal.ID);
        writer.WriteElement("article-causal-type", ArticleCausal.Causal.CausalType.ToString());
        writer.WriteElement("article-causal-translated-type", causalTypeTranslated);
        writer.WriteElement("article-causal-code", ArticleCausal.Causal.Code);
        writer.WriteElement("article-causal-description", ArticleCausal.Causal.Description);
        writer.WriteElement(causalType + "-operator-id", ArticleCausal.OperatorID);
        var dbop = bl.DB.GetOperatorByID(ArticleCausal.OperatorID);
        if (dbop != null)
        {
          writer.WriteElement(causalType + "-operator-code", dbop.Code);
          writer.WriteElement(causalType + "-operator-description", dbop.Description);
        }
      }
      writer.WriteElement("offered-amount", (GetHideAmountInPrint(bl) ? 0.0m : GetOfferedAmount(bl)));
      // When per-transaction taxes exist, each tax serializes itself, and its VAT is recomputed as
      // taxable amount times percent / 100, rounded with the system round factor. A tax without
      // data counts as 0 percent.
      if (this.TransactionTaxes != null)
      {
        var sumVatAmount = 0.00m;
        foreach (QUAVORIX.FrontEnd.BusinessLogic.TaxDetail tax in this.TransactionTaxes)
        {
          tax.SerializeToPrinter(bl, writer);
          decimal percent = tax.Data != null ? tax.Data.Percent : decimal.Zero;
          decimal vatAmount = Util.Round(tax.TaxableAmount * percent / 100, bl.DB.SystemParameters.RoundFactor);
          sumVatAmount += vatAmount;
        }
        var taxTotal = this.TaxTotal != null ? this.TaxTotal : null;
        // Only a non-zero gap between TaxTotal (null counts as 0) and the recomputed sum is
        // printed. Example: recomputed 2.01 + 1.00 = 3.01 against a TaxTotal of 3.02 prints 0.01.
        decimal differenceSumVat = (taxTotal ?? 0) - sumVatAmount;
        if (differenceSumVat != 0) writer.WriteElement("tax-amount-difference", (GetHideAmountInPrint(bl) ? 0.0m : differenceSumVat));
      }
      else
      {
        // VAT details are computed once and stored on the transaction, so later calls reuse the
        // cached list instead of recalculating it.
        if (this.VatDetails == null)
          this.VatDetails = CalculateVatAmounts(bl);
        foreach (QUAVORIX.FrontEnd.BusinessLogic.VatDetail vat in this.VatDetails)
        {
          // Multi-language data for each VAT entry is checked before that entry serializes itself.
          bl.DB.CheckItemMultiLanguage(vat.Data, false);

          vat.SerializeToPrinter(bl, writer);

        }
        // VAT lines are grouped by percent and VAT type. Each group uses the ID of its first
        // entry.
        foreach (var segment in VatDetails.GroupBy(v => new { v.Data.Percent, v.VatType }).Select(g => new { g.Key.Percent, g.Key.VatType, ID = g.First().Data.ID, VatAmount = g.Sum(v => v.GetVatAmount(bl)), NetAmount = g.Sum(v => v.GetNetAmount(bl)), GrossAmount = g.Sum(v => v.GrossAmount) }).ToList())
        {
          writer.WriteStartElement("vat-percent");
          // A group whose first entry has ID 0 prints only its gross amount, without percent, VAT
          // or net amount.
          if (segment.ID != 0)
          {
            writer.WriteElement("percent", segment.Percent);
            writer.WriteElement("vat-amount", (GetHideAmountInPrint(bl) ? 0.0m : segment.VatAmount));
            writer.WriteElement("net-amount", (GetHideAmountInPrint(bl) ? 0.0m : segment.NetAmount));
          }
          writer.WriteElement("gross-amount", (GetHideAmountInPrint(bl) ? 0.0m : segment.GrossAmount));
          writer.WriteEndElement();
        }
      }

      // The total taxable amount is delegated to the VAT system for all of this transaction's
      // articles.
      writer.WriteElement("total-taxable-amount", (GetHideAmountInPrint(bl) ? 0.0m : bl.MC.VATSystem.ComputeArticlesTaxableAmount(bl, this)));

      // Service lines are printed only for the Normal and Alcoholic service types, one element per
      // service report detail.
      if (bl.DB.Shop.ServiceType == DbShop.ServiceTypes.Normal
         || bl.DB.Shop.ServiceType == DbShop.ServiceTypes.Alcoholic)
      {
        foreach (ServiceReportDetail rd in ServiceManager.CalculateServiceReportDetails(bl, this))
        {
          writer.WriteStartElement("service");
          writer.WriteElement("service-percent", rd.ServicePercent);
          writer.WriteElement("service-amount", (GetHideAmountInPrint(bl) ? 0.0m : rd.ServiceAmount));
          writer.WriteElement("total-with-service", (GetHideAmountInPrint(bl) ? 0.0m : rd.AmountIncludingService));
          writer.WriteEndElement();
        }
      }

      // Without a specific production center, every production-center order is listed. An order
      // whose center cannot be found still prints its order number.
      if (ProductionCenter == null)
      {

        foreach (QUAVORIX.FrontEnd.BusinessLogic.ProductionCenterOrder pco in this.ProductionCenterOrders)
        {
          DbProductionCenter pc = bl.DB.GetProductionCenterByID(pco.ProductionCenterID);
          writer.WriteStartElement("production-center-order");
          if (pc != null)
          {
            writer.WriteElement("code", pc.Code);
            writer.WriteElement("description", pc.Description);
          }
          writer.WriteElement("order-num", pco.OrderNum);
          writer.WriteEndElement();
        }
      }
      else
      {
        writer.WriteStartElement("production-center");
        writer.WriteElement("code", ProductionCenter.Code);
        writer.WriteElement("description", ProductionCenter.Description);
        writer.WriteElement("order-num", ProductionCenter.CurrentOrderNum);
        writer.WriteElement("backup", ProductionCenter.IsBackup);
        writer.WriteEndElement();

        // serialize to printer the menu and article descriptions for the production center associated transaction
        Dictionary<string, List<string>> menuSummary = new Dictionary<string, List<string>>();
        // For the production center being printed, each menu collects the descriptions of its
        // articles routed to that center. The break prevents an article from being added twice
        // when it matches more than once, and menus that share a description are merged under one
        // key.
        foreach (TransMenu menu in GetTransactionItems<TransMenu>(true))
        {
          foreach (TransArticle article in menu.GetTransactionItems<TransArticle>(true))
          {
            foreach (DbProductionCenter pc in article.ProductionCenters)
            {
              if (pc.Code == ProductionCenter.Code)
              {
                if (!menuSummary.ContainsKey(menu.GetDescription(bl)))
                  menuSummary.Add(menu.GetDescription(bl), new List<string>());
                menuSummary[menu.GetDescription(bl)].Add(article.GetDescription(bl));

                break;
              }
            }
          }
        }

        // The menu-summary element is written even when no article matched, in which case it is
        // empty.
        writer.WriteStartElement("menu-summary");
        foreach (string key in menuSummary.Keys)
        {
          writer.WriteStartElement("menu");
          writer.WriteElement("description", key);

          writer.WriteStartElement("articles");
          foreach (string t in menuSummary[key])
          {
            writer.WriteElement("article", t);
          }
          writer.WriteEndElement();

          writer.WriteEndElement();
        }
        writer.WriteEndElement();

        foreach (QUAVORIX.FrontEnd.BusinessLogic.ProductionCenterOrder pco in this.NotifiedProductionCenterOrders)
        {
          // Only orders that notify this production center and are not yet printed are listed as
          // notified orders.
          if (pco.ProductionCenterNotifyID > 0 && this.ProductionCenter.ID == pco.ProductionCenterNotifyID
            && !pco.Printed)
          {
            DbProductionCenter pc = bl.DB.GetProductionCenterByID(pco.ProductionCenterID);
            writer.WriteStartElement("notified-production-center-order");
            if (pc != null)
            {
              writer.WriteElement("code", pc.Code);
              writer.WriteElement("description", pc.Description);
            }
            writer.WriteElement("order-num", pco.OrderNum);
            writer.WriteEndElement();
          }
        }
      }
      bool negtrans = false;
      // Each resume entry serializes itself, and negtrans becomes true if any of them marks a
      // negative transaction.
      foreach (QUAVORIX.FrontEnd.BusinessLogic.TransactionResumeData resumeData in ResumeInformation)
      {
        resumeData.SerializeToPrinter(writer);
        negtrans |= resumeData.IsNegativeTransaction;
      }
      // A negative guest count is printed as-is only for negative transactions. Otherwise -1 is
      // passed as the writer's default value for guests.
      if (negtrans && GuestsNum < 0)
      {
        writer.WriteElement("guests", GuestsNum);
      }
      else
      {
        writer.WriteElement("guests", GuestsNum, -1);
      }
      if (this.Signature != null)
      {
        writer.WriteElement("signature", this.Signature);

        writer.WriteElement("signature-trans-num", SignatureTransNum);
        // The signature type is "NC" for a negative total and "FAC" otherwise. A zero total counts
        // as "FAC".
        writer.WriteElement("signature-type", this.Total < 0 ? "NC" : "FAC");
        writer.WriteElement("signed_token", this.TransSignedString);
        writer.WriteElement("signature-digits", bl.DSM.GetSignatureExtract(this.Signature));
        // The nf525 code is added only when a French certification number is configured and the
        // transaction is not training. Certified versions print "B" plus that number followed by
        // the signature digits in parentheses, for example "B123 (ABCD)". Other versions print
        // only "(ABCD)".
        if (!string.IsNullOrEmpty(RSADigitalSignatureFr.FrenchCertificationNumber) && !Training)
        {
          if (RSADigitalSignatureFr.CertificatedVersion)
          {
            writer.WriteElement("nf525-code", string.Format("B{1} ({0})", bl.DSM.GetSignatureExtract(this.Signature), RSADigitalSignatureFr.FrenchCertificationNumber));
          }
          else
          {
            writer.WriteElement("nf525-code", string.Format("({0})", bl.DSM.GetSignatureExtract(this.Signature)));
          }
        }
      }
      else
      if ((GetOperationType(bl) == "TREASURY") && !string.IsNullOrEmpty(RSADigitalSignatureFr.FrenchCertificationNumber) && !Training)
      {
        // Treasury operations without a signature still get an nf525 code: "B" plus the
        // certification number when certified, otherwise a single "-".
        if (RSADigitalSignatureFr.CertificatedVersion)
        {
          writer.WriteElement("nf525-code", string.Format("B{0}", RSADigitalSignatureFr.FrenchCertificationNumber));
        }
        else
        {
          writer.WriteElement("nf525-code", string.Format("-"));
        }
      }
      if (this.PrePrintSignatures != null && this.PrePrintSignatures.Count > 0)
      {
        // Only the most recent preprint signature, the last in the list, is printed. The reprint
        // and expense-note blocks below follow the same rule.
        var pds = this.PrePrintSignatures[this.PrePrintSignatures.Count - 1];
        writer.WriteStartElement("preprint");
        writer.WriteElement("preprint-num", pds.PrePrintNumber);
        writer.WriteElement("preprint-date", pds.PrePrintDate.ToString("G", Trl.LocalFormat));
        writer.WriteElement("preprint-amount", pds.TotalAmount);
        writer.WriteElement("preprint-signature", pds.Signature);
        writer.WriteElement("preprint-signature-digits", bl.DSM.GetSignatureExtract(pds.Signature));
        if (!string.IsNullOrEmpty(RSADigitalSignatureFr.FrenchCertificationNumber) && !Training)
        {
          if (RSADigitalSignatureFr.CertificatedVersion)
          {
            writer.WriteElement("preprint-nf525-code", string.Format("B{1} ({0})", bl.DSM.GetSignatureExtract(pds.Signature), RSADigitalSignatureFr.FrenchCertificationNumber));
          }
          else
          {
            writer.WriteElement("preprint-nf525-code", string.Format("({0})", bl.DSM.GetSignatureExtract(pds.Signature)));
          }
        }
        writer.WriteEndElement();
      }
      if (this.RePrintSignatures != null && this.RePrintSignatures.Count > 0)
      {
        // The most recent reprint signature is written with its number, date, signature and
        // extracted digits. The nf525 rules match those for the main signature.
        var rds = RePrintSignatures[this.RePrintSignatures.Count - 1];

        writer.WriteStartElement("reprint");
        writer.WriteElement("reprint-num", rds.RePrintNumber);
        writer.WriteElement("reprint-date", rds.PrintDate.ToString("G", Trl.LocalFormat));
        writer.WriteElement("reprint-signature", rds.Signature);
        writer.WriteElement("reprint-signature-digits", bl.DSM.GetSignatureExtract(rds.Signature));
        if (!string.IsNullOrEmpty(RSADigitalSignatureFr.FrenchCertificationNumber) && !Training)
        {
          if (RSADigitalSignatureFr.CertificatedVersion)
          {
            writer.WriteElement("reprint-nf525-code", string.Format("B{1} ({0})", bl.DSM.GetSignatureExtract(rds.Signature), RSADigitalSignatureFr.FrenchCertificationNumber));
          }
          else
          {
            writer.WriteElement("reprint-nf525-code", string.Format("({0})", bl.DSM.GetSignatureExtract(rds.Signature)));
          }
        }
        writer.WriteEndElement();
      }
      if (this.ExpNoteSignatures != null && this.ExpNoteSignatures.Count > 0)
      {
        // The most recent expense-note signature is written with its amount, and its nf525 code
        // follows the same certification rules.
        var expNoteDS = ExpNoteSignatures[ExpNoteSignatures.Count - 1];
        writer.WriteStartElement("expnote");
        writer.WriteElement("expnote-num", expNoteDS.ExpNoteNumber);
        writer.WriteElement("expnote-date", expNoteDS.ExpNoteDate.ToString("G", Trl.LocalFormat));
        writer.WriteElement("expnote-amount", expNoteDS.TotalAmount);
        writer.WriteElement("expnote-signature", expNoteDS.Signature);
        writer.WriteElement("expnote-signature-digits", bl.DSM.GetSignatureExtract(expNoteDS.Signature));
        if (!string.IsNullOrEmpty(RSADigitalSignatureFr.FrenchCertificationNumber) && !Training)
        {
          if (RSADigitalSignatureFr.CertificatedVersion)
          {
            writer.WriteElement("expnote-nf525-code", string.Format("B{1} ({0})", bl.DSM.GetSignatureExtract(expNoteDS.Signature), RSADigitalSignatureFr.FrenchCertificationNumber));
          }
          else
          {
            writer.WriteElement("expnote-nf525-code", string.Format("({0})", bl.DSM.GetSignatureExtract(expNoteDS.Signature)));
          }
        }
        writer.WriteEndElement();
      }
      // The invoice signature block is skipped when the invoice signature is null or empty.
      if (!String.IsNullOrEmpty(this.SignatureDataInvoice.Signature))
      {
        writer.WriteElement("invoice-signature", this.SignatureDataInvoice.Signature);
        writer.WriteElement("invoice-signed-token", this.SignatureDataInvoice.SignedString);
        writer.WriteElement("invoice-signature-digits", bl.DSM.GetSignatureExtract(this.SignatureDataInvoice.Signature));
        if (!string.IsNullOrEmpty(RSADigitalSignatureFr.FrenchCertificationNumber) && !Training)
        {
          if (RSADigitalSignatureFr.CertificatedVersion)
          {
            writer.WriteElement("invoice-nf525-code", string.Format("B{1} ({0})", bl.DSM.GetSignatureExtract(this.SignatureDataInvoice.Signature), RSADigitalSignatureFr.FrenchCertificationNumber));
          }
          else
          {
            writer.WriteElement("invoice-nf525-code", string.Format("({0})", bl.DSM.GetSignatureExtract(this.SignatureDataInvoice.Signature)));
          }
        }
      }
      // The four fiscal-unit elements are written together whenever a fiscal-unit receipt number
      // is present.
      if (FiscalUnitReceiptNum != null)
      {
        writer.WriteElement("fiscal_unit_receipt_num", FiscalUnitReceiptNum);
        writer.WriteElement("fiscal_unit_manufactoring_code", FiscalUnitManufactoringCode);
        writer.WriteElement("fiscal_unit_merchant_code", FiscalUnitMerchantCode);
        writer.WriteElement("fiscal_unit_signature_code", FiscalUnitSignatureCode);
      }
      if ((int)bl.DB.SystemParameters.Country == (int)DbSystemParameters.CountryCodes.FR)
      {

        decimal TotalDiscount = 0;
        // For France, total-discount adds the absolute value of every non-zero discount and
        // promotion amount. Example: a -5 discount and a 3 promotion give 8.
        foreach (TransDiscount discount in GetItems(ItemTypes.TransDiscount, true))
        {
          if (discount.TotalDiscount != 0)
          {

            TotalDiscount += Math.Abs(discount.TotalDiscount);
          }
        }
        foreach (TransPromotion promotion in GetItems(ItemTypes.TransPromotion, true))
        {
          if (promotion.Amount != 0)
          {
            TotalDiscount += Math.Abs(promotion.Amount);
          }
        }
        writer.WriteElement("total-discount", TotalDiscount);
        string[] sp = null;
        // With more than one reprint signature, the shop data comes from the first reprint's
        // packed fiscal info, so duplicates show the data captured at the first print. Otherwise
        // the transaction's own packed info is used. Both are semicolon-separated, with eight
        // fields in positional order.
        if (this.RePrintSignatures != null && this.RePrintSignatures.Count > 1)
        {
          sp = this.RePrintSignatures[0].FiscalInfoPacked.Split(';');
        }
        else if (!string.IsNullOrEmpty(this.FiscalInfoPacked))
        {
          sp = this.FiscalInfoPacked.Split(';');
        }
        if (sp != null && sp.Length > 0)
        {
          writer.WriteElement("shop-company-name", sp[0]);
          writer.WriteElement("shop-siret-number", sp[1]);
          writer.WriteElement("shop-naf-code", sp[2]);
          writer.WriteElement("shop-tva-number", sp[3]);
          writer.WriteElement("shop-address", sp[4]);
          writer.WriteElement("shop-zip-code", sp[5]);
          writer.WriteElement("shop-city", sp[6]);
          writer.WriteElement("shop-country", sp[7]);
        }
        else
        {
          // When no packed fiscal info is available, the shop details are read live from the shop
          // record.
          writer.WriteElement("shop-company-name", bl.DB.Shop["company_name"]);
          writer.WriteElement("shop-siret-number", bl.DB.Shop["siret_number"]);
          writer.WriteElement("shop-naf-code", bl.DB.Shop["naf_code"]);
          writer.WriteElement("shop-tva-number", bl.DB.Shop["tva_number"]);
          writer.WriteElement("shop-address", bl.DB.Shop.Address);
          writer.WriteElement("shop-zip-code", bl.DB.Shop.ZipCode);
          writer.WriteElement("shop-city", bl.DB.Shop.City);
          writer.WriteElement("shop-country", bl.DB.Shop.Country);
        }
        // The footer message is chosen in this order: "DUPLICATA" for more than one print outside
        // training, then the preprint message (with an edition number from the second preprint
        // onward), then the training message. Example: a preprint with PreprintCount 2 prints both
        // footer lines.
        if (GetOverallPrintCount(bl) > 1 && !Training)
        {
          writer.WriteElement("special-footer-message", "DUPLICATA");
        }
        else if (parameters.IsPreprint)
        {
          writer.WriteElement("special-footer-message", "DOCUMENT PROVISOIRE");
          if (PreprintCount > 1)
          {
            writer.WriteElement("special-footer-message1", "NOUVELLE EDITION NUMÉRO " + PreprintCount);
          }
        }
        else if (Training)
        {
          writer.WriteElement("special-footer-message", "NON VALABLE POUR ENCAISSEMENT");
        }
      }
      // The extra item content and the base class serialization are written before the closing
      // tag, so they appear as the last children of the transaction element.
      bl.PM.SerializeToPrinterTransItemInElement(writer, this);
      base.SerializeToPrinter(bl, writer);
      writer.WriteEndElement();
    }
  }
}
//@}
