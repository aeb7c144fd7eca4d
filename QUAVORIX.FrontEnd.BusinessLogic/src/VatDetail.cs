/*
 * Holds one VAT line of a transaction: a gross amount with a DbVat rate. The VAT and net amounts
 * are computed on demand through VatCalculator, using the country from the system parameters and
 * CentFactor. The line is written to the database as trans_vats, and to the printer under an
 * element name chosen by VatType. In both cases PM hooks run inside the element and after it.
 * Lines compare by percent and can be copied with Clone.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.VatCalculators;
using static QUAVORIX.Core.DataClasses.DbSystemParameters;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class VatDetail : AdditionalTransItem, System.IComparable
    {
        /// <summary>
        /// A CentFactor of zero makes GetVatAmount return 0, so the net amount equals the gross
        /// amount.
        /// </summary>
        public decimal CentFactor;
        public DbVat Data;
        public decimal GrossAmount;
        public bool DoNotPrint;
        public VatTypes VatType;
        /// <summary>
        /// Created by the parameterless constructor, which the other constructor chains to, so
        /// every constructed instance has one.
        /// </summary>
        private VatCalculator vatCalculator;

        /// <summary>
        /// Gets the vat amount for this VAT Obj
        /// </summary>
        /// <returns>The calculated vat amount</returns>
        public decimal GetVatAmount(BLogic bl)
        {
            decimal vat = 0;

            // Gives 0 when Data is null or CentFactor is 0. For example, a default-built line with
            // GrossAmount 50 reports VAT 0 and net 50.
            if (Data != null && CentFactor != 0)
            {
                vat = vatCalculator.Calculate((int)bl.DB.SystemParameters.Country, GrossAmount, Data.Percent, CentFactor);
            }

            return vat;
        }

        /// <summary>
        /// Calculates the Net amount of this vat detail
        /// </summary>
        /// <returns>The net amount</returns>
        public decimal GetNetAmount(BLogic bl)
        {
            // The net amount is derived from a fresh VAT calculation on each call, so it always
            // matches GetVatAmount for the same state.
            return GrossAmount - GetVatAmount(bl);
        }

        public VatDetail()
        {
            vatCalculator = new VatCalculator();
        }

        public VatDetail(DbVat data, decimal centFactor) : this()
        {
            // A null DbVat becomes a default one with Percent 0, so Data is not null after this
            // constructor.
            Data = data ?? new DbVat() { Percent = 0 };
            this.CentFactor = centFactor;
        }

        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("trans_vats");
            // Data must be set here. The parameterless constructor leaves it null, while the other
            // constructor never does.
            writer.WriteInfo("code", Data.Code);
            writer.WriteInfo("description", Data.Description != null ? Data.Description : "No vat");
            // A line whose vat ID is 0 or below, such as the default DbVat made for a null
            // argument, stores only gross_amount and no VAT fields.
            if (Data.ID > 0)
            {
                writer.WriteField("vat_id", Data.ID);
                writer.WriteField("vat_percent", Data.Percent);
                writer.WriteField("vat_amount", GetVatAmount(bl));
                writer.WriteField("net_amount", GetNetAmount(bl));
            }
            writer.WriteField("gross_amount", GrossAmount);
            bl.PM.SerializeToDbAdditionalTransItemInElement(writer, this);
            writer.WriteEndElement();

            base.SerializeToDB(bl, writer);
        }
        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            // With DoNotPrint set, neither the element nor the base PM hook is written.
            if (!this.DoNotPrint)
            {
                //Check if the current transaction is training note. If so, all prices will be 0
                bool trainingClean = bl.MC.HideAmountInPrint && (bl != null && bl.Training);

                string key;
                switch (VatType)
                {
                    case VatTypes.Vat:
                        key = "vat";
                        break;
                    case VatTypes.VatItems:
                        key = "vat-payed-items";
                        break;
                    case VatTypes.VatOffered:
                        key = "vat-offered";
                        break;
                    default:
                        key = string.Empty;
                        break;
                }

                // An unknown VatType writes nothing at all, and the base hook is skipped as well.
                if (string.IsNullOrEmpty(key))
                {
                    return;
                }

                writer.WriteStartElement(key);
                // Printing tests ID != 0 while SerializeToDB tests ID > 0, so a negative ID prints
                // the VAT fields but is stored with gross only.
                if (Data.ID != 0)
                {
                    writer.WriteElement("code", this.Data.Code);
                    // Notes take precedence over Description when both are present.
                    writer.WriteElement("description", !string.IsNullOrEmpty(this.Data.Notes) ? this.Data.Notes : this.Data.Description);
                    writer.WriteElement("percent", this.Data.Percent);
                    writer.WriteElement("vat-amount", trainingClean == true ? 0.0m : this.GetVatAmount(bl));
                    writer.WriteElement("net-amount", trainingClean == true ? 0.0m : this.GetNetAmount(bl));
                }
                writer.WriteElement("gross-amount", trainingClean == true ? 0.0m : this.GrossAmount);
                bl.PM.SerializeToPrinterAdditionalTransItemInElement(writer, this);
                writer.WriteEndElement();

                base.SerializeToPrinter(bl, writer);
            }
        }

        public VatDetail Clone()
        {
            // The copy is shallow, so the clone shares the same DbVat and VatCalculator objects as
            // the original.
            return (VatDetail)MemberwiseClone();
        }

        /// <summary>
        /// Compares two vat details by their percent
        /// </summary>
        public int CompareTo(object o)
        {
            // The percent difference is scaled by 10000 and cut to an int. For example, 22 against
            // 10 gives 120000. Percents closer than 0.0001 compare equal. The argument must be a
            // VatDetail with Data set.
            return (int)((Data.Percent - ((VatDetail)o).Data.Percent) * 10000);
        }

        /// <summary>
        /// Each value selects the printer element name; any other value suppresses printing.
        /// </summary>
        public enum VatTypes
        {
            Vat = 0,
            VatItems = 1,
            VatOffered = 2
        }

    }
}
