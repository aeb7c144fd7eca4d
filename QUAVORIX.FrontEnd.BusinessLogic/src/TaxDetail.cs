/*
 * Holds one tax line of a transaction, either a VAT rate in Data or a manual tax in TaxData. It is
 * written to the database as a trans_taxes element and to the printer as a tax element. Each
 * serializer writes the fields for whichever part is set and lets PM add content inside the
 * element. It then closes the element and calls the base method, where PM adds content outside it.
 * If both parts are set, both groups of fields go into the same element.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using static QUAVORIX.Core.DataClasses.DbSystemParameters;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TaxDetail : AdditionalTransItem
    {
        public DbVat Data;
        public decimal TaxableAmount;
        public bool ArticleTax;

        public DbManualTax TaxData;
        public decimal TaxAmount;
        public decimal TaxQuantity;

        /// <summary>
        /// Leaves both Data and TaxData null, so the serialized elements hold only PM content until
        /// one is set.
        /// </summary>
        public TaxDetail()
        {
        }

        /// <summary>
        /// New vat
        /// </summary>
        /// <param name="data">VAT data</param>
        public TaxDetail(DbVat data)
        {
            this.Data = data;
        }

        /// <summary>
        /// New manual tax
        /// </summary>
        /// <param name="data">Manual tax data</param>
        public TaxDetail(DbManualTax data)
        {
            this.TaxData = data;
        }

        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("trans_taxes");
            if (this.Data != null)
            {
                writer.WriteInfo("code", this.Data.Code);
                writer.WriteInfo("description", this.Data.Description);
                writer.WriteField("vat_id", this.Data.ID);
                writer.WriteField("tax_percent", this.Data.Percent);
                writer.WriteField("article_tax", this.ArticleTax);
                writer.WriteField("taxable_amount", this.TaxableAmount);
            }
            if (this.TaxData != null)
            {
                writer.WriteInfo("code", this.TaxData.Code);
                writer.WriteInfo("description", this.TaxData.Description);
                writer.WriteField("manual_tax_id", this.TaxData.ID);
                writer.WriteField("manual_tax_amount", this.TaxAmount);
                writer.WriteField("manual_tax_qty", this.TaxQuantity);
            }
            // The PM hook runs before the element is closed, so whatever it writes lands inside
            // trans_taxes.
            bl.PM.SerializeToDbAdditionalTransItemInElement(writer, this);
            writer.WriteEndElement();
            // call base...
            base.SerializeToDB(bl, writer);
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            //Check if the current transaction is training note. If so, all prices will be 0
            bool trainingClean = bl.MC.HideAmountInPrint && (bl != null && bl.Training);

            writer.WriteStartElement("tax");
            if (this.Data != null)
            {
                writer.WriteElement("code", this.Data.Code);
                writer.WriteElement("description", this.Data.Description);
                writer.WriteElement("tax-percent", this.Data.Percent);
                writer.WriteElement("article-tax", this.ArticleTax);
                writer.WriteElement("taxable-amount", trainingClean == true ? 0.0m : this.TaxableAmount);
                // The VAT is computed from the taxable amount and rounded by RoundFactor. For
                // example, taxable 45.50 at 10 percent gives 4.55 before rounding.
                writer.WriteElement("tax-amount",  trainingClean == true ? 0.0m : Util.Round(this.TaxableAmount * this.Data.Percent / 100, bl.DB.SystemParameters.RoundFactor));
                // VAT rows print zero manual fields, and manual rows print zero percent and
                // tax-amount, so both kinds give the printer the same set of elements.
                writer.WriteElement("manual-tax-amount", 0);
                writer.WriteElement("manual-tax-qty", 0);
            }
            if (this.TaxData != null)
            {
                writer.WriteElement("code", this.TaxData.Code);
                writer.WriteElement("description", this.TaxData.Description);
                writer.WriteElement("tax-percent", 0);
                writer.WriteElement("article-tax", this.ArticleTax);
                writer.WriteElement("taxable-amount", trainingClean == true ? 0.0m : this.TaxableAmount);
                writer.WriteElement("tax-amount", 0);
                // The manual tax amount is the stored TaxAmount and is not computed from a rate.
                writer.WriteElement("manual-tax-amount", trainingClean == true ? 0.0m : this.TaxAmount);
                writer.WriteElement("manual-tax-qty", trainingClean == true ? 0.0m : this.TaxQuantity);
            }
            bl.PM.SerializeToPrinterAdditionalTransItemInElement(writer, this);
            writer.WriteEndElement();

            base.SerializeToPrinter(bl, writer);
        }
    }
}
