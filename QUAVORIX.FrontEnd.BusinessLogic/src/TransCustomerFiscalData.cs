/*
 * Holds one customer's fiscal identity and addresses as a transaction item and writes it out in
 * two independent XML forms. It is filled either field by field or copied from a
 * CustomerFiscalInfoParameters object. SerializeToDB writes every field under trans_fiscal_data
 * with underscore names and lets the plug-in manager add its own fields before the element closes.
 * SerializeToPrinter writes a trans-item element typed customer-fiscal-data with hyphenated names,
 * skips empty text and placeholder birth dates, and then appends the base class output after that
 * element.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Transaction item holding customer fiscal identity, residence, tax residence and registered
    /// office data for fiscal documents.
    /// </summary>
    public class TransCustomerFiscalData : TransItem
    {
        /// <summary>
        /// Public fields with no checks. The constructor and both serializers each list them by
        /// hand, so a new field must be added in all three places or it is silently dropped from
        /// one output.
        /// </summary>
        public string FiscalCode;
        public string FiscalVATNumber;
        public string Name;
        public string Surname;
        /// <summary>
        /// Left at DateTime.MinValue by the parameterless constructor. The printer form treats that
        /// value as no birth date, while the database form still writes it.
        /// </summary>
        public DateTime BirthDate;
        /// <summary>
        /// Defaults to the enum value whose number is zero when not set. Both outputs write it as
        /// that number rather than as a name.
        /// </summary>
        public CustomerFiscalInfoParameters.CustomerGender Gender;
        public string BirthZIP;
        public string BirthCity;
        public string BirthDistrict;
        public string BirthCountry;
        public string ResidZIP;
        public string ResidCity;
        public string ResidStreet;
        public string ResidDistrict;
        public string ResidCountry;
        public string TaxResZIP;
        public string TaxResCity;
        public string TaxResStreet;
        public string TaxResDistrict;
        public string TaxResCountry;
        public string Asset;
        public string Company;
        public string LegalDenomination;
        public string LegalName;
        public string RegOffZIP;
        public string RegOffCity;
        public string RegOffStreet;
        public string RegOffDistrict;
        public string RegOffCountry;

        /// <summary>
        /// Leaves every string null and BirthDate at DateTime.MinValue. With all fields unset, the
        /// printer form writes only the gender and nothing else inside trans-item.
        /// </summary>
        public TransCustomerFiscalData()
        {
        }

        /// <summary>
        /// Copies every field one to one; parameters must not be null.
        /// </summary>
        public TransCustomerFiscalData(CustomerFiscalInfoParameters parameters)
        {
            FiscalCode = parameters.FiscalCode;
            // The source names differ in spelling and abbreviation, as in FiscalVatNumber to
            // FiscalVATNumber. Each pair is matched by hand, so a renamed or new parameter
            // property is not picked up here.
            FiscalVATNumber = parameters.FiscalVatNumber;
            Name = parameters.Name;
            Surname = parameters.Surname;
            BirthDate = parameters.BirthDate;
            Gender = parameters.Gender;
            BirthZIP = parameters.BirthZIP;
            BirthCity = parameters.BirthCity;
            BirthDistrict = parameters.BirthDistrict;
            BirthCountry = parameters.BirthCountry;
            // Residence* properties map to the shorter Resid* fields. The same pattern gives
            // TaxResidence* to TaxRes* and RegisteredOffice* to RegOff* below.
            ResidZIP = parameters.ResidenceZIP;
            ResidCity = parameters.ResidenceCity;
            ResidStreet = parameters.ResidenceStreet;
            ResidDistrict = parameters.ResidenceDistrict;
            ResidCountry = parameters.ResidenceCountry;
            TaxResZIP = parameters.TaxResidenceZIP;
            TaxResCity = parameters.TaxResidenceCity;
            TaxResStreet = parameters.TaxResidenceStreet;
            TaxResDistrict = parameters.TaxResidenceDistrict;
            TaxResCountry = parameters.TaxResidenceCountry;
            Asset = parameters.Asset;
            Company = parameters.Company;
            LegalDenomination = parameters.LegalDenomination;
            LegalName = parameters.LegalName;
            RegOffZIP = parameters.RegisteredOfficeZIP;
            RegOffCity = parameters.RegisteredOfficeCity;
            RegOffStreet = parameters.RegisteredOfficeStreet;
            RegOffDistrict = parameters.RegisteredOfficeDistrict;
            RegOffCountry = parameters.RegisteredOfficeCountry;
        }

        /// <summary>
        /// Database form always writes every field, empty or not, unlike the printer form below.
        /// </summary>
        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            // Database names use underscores and printer names use hyphens. Renaming a field in
            // one form does not change the other, so readers of each must be updated separately.
            writer.WriteStartElement("trans_fiscal_data");
            writer.WriteField("fiscal_code", FiscalCode);
            writer.WriteField("fiscal_vat_number", FiscalVATNumber);
            writer.WriteField("name", Name);
            writer.WriteField("surname", Surname);
            // Written with no MinValue or MaxValue check, so a missing date is stored as that
            // placeholder and not left out.
            writer.WriteField("birth_date", BirthDate);
            // Gender is stored as its numeric value, so reordering the enum changes what existing
            // records mean.
            writer.WriteField("gender", Convert.ToInt16(Gender));
            writer.WriteField("birth_zip", BirthZIP);
            writer.WriteField("birth_city", BirthCity);
            writer.WriteField("birth_district", BirthDistrict);
            writer.WriteField("birth_country", BirthCountry);
            writer.WriteField("resid_zip", ResidZIP);
            writer.WriteField("resid_city", ResidCity);
            writer.WriteField("resid_street", ResidStreet);
            writer.WriteField("resid_district", ResidDistrict);
            writer.WriteField("resid_country", ResidCountry);
            writer.WriteField("taxres_zip", TaxResZIP);
            writer.WriteField("taxres_city", TaxResCity);
            writer.WriteField("taxres_street", TaxResStreet);
            writer.WriteField("taxres_district", TaxResDistrict);
            writer.WriteField("taxres_country", TaxResCountry);
            writer.WriteField("asset", Asset);
            writer.WriteField("company", Company);
            writer.WriteField("legal_denomination", LegalDenomination);
            writer.WriteField("legal_name", LegalName);
            writer.WriteField("regoff_zip", RegOffZIP);
            writer.WriteField("regoff_city", RegOffCity);
            writer.WriteField("regoff_street", RegOffStreet);
            writer.WriteField("regoff_district", RegOffDistrict);
            writer.WriteField("regoff_country", RegOffCountry);
            // Plug-in fields are written inside trans_fiscal_data, before the element closes.
            bl.PM.SerializeToDbTransItemInElement(writer, this);
            // Closes trans_fiscal_data. Every field above and any plug-in output must be written
            // before this call to end up inside the element.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Uses string.IsNullOrEmpty, so a field holding only spaces is still printed. For example,
        /// Name set to a single space gives a name element containing that space.
        /// </summary>
        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("trans-item");
            // This attribute tells printer layouts which kind of trans-item this is. Changing the
            // value would stop layouts that match on customer-fiscal-data from finding the item.
            writer.WriteAttribute("type", "customer-fiscal-data");
            // Each text field is printed only when it holds text, so the printer layout sees no
            // empty elements.
            if (!string.IsNullOrEmpty(FiscalCode))
                writer.WriteElement("fiscal-code", FiscalCode);
            // From here the order of the checks sets the order of the printed elements: identity,
            // then birth, residence, tax residence, company and registered office groups.
            if (!string.IsNullOrEmpty(FiscalVATNumber))
                writer.WriteElement("fiscal-vat-number", FiscalVATNumber);
            if (!string.IsNullOrEmpty(Name))
                writer.WriteElement("name", Name);
            if (!string.IsNullOrEmpty(Surname))
                writer.WriteElement("surname", Surname);
            // MinValue and MaxValue both mean no birth date was given and are left out.
            if (BirthDate != DateTime.MinValue && BirthDate != DateTime.MaxValue)
                writer.WriteElement("birth-date", BirthDate.ToString("d", Trl.LocalFormat));
            // Gender has no empty state and is always printed as a number.
            writer.WriteElement("gender", Convert.ToInt16(Gender));
            // The birth place fields are tested one by one, so a partial place is possible. For
            // example, only BirthCity set gives a birth-city element alone.
            if (!string.IsNullOrEmpty(BirthZIP))
                writer.WriteElement("birth-zip", BirthZIP);
            if (!string.IsNullOrEmpty(BirthCity))
                writer.WriteElement("birth-city", BirthCity);
            if (!string.IsNullOrEmpty(BirthDistrict))
                writer.WriteElement("birth-district", BirthDistrict);
            if (!string.IsNullOrEmpty(BirthCountry))
                writer.WriteElement("birth-country", BirthCountry);
            // Residence fields use the same check as the other text fields. An empty ResidStreet
            // with a filled ResidCity prints the city without any street element.
            if (!string.IsNullOrEmpty(ResidZIP))
                writer.WriteElement("resid-zip", ResidZIP);
            if (!string.IsNullOrEmpty(ResidCity))
                writer.WriteElement("resid-city", ResidCity);
            if (!string.IsNullOrEmpty(ResidStreet))
                writer.WriteElement("resid-street", ResidStreet);
            if (!string.IsNullOrEmpty(ResidDistrict))
                writer.WriteElement("resid-district", ResidDistrict);
            if (!string.IsNullOrEmpty(ResidCountry))
                writer.WriteElement("resid-country", ResidCountry);
            // Tax residence is printed apart from residence even when the values are the same. No
            // merging is done, so identical addresses appear twice.
            if (!string.IsNullOrEmpty(TaxResZIP))
                writer.WriteElement("taxres-zip", TaxResZIP);
            if (!string.IsNullOrEmpty(TaxResCity))
                writer.WriteElement("taxres-city", TaxResCity);
            if (!string.IsNullOrEmpty(TaxResStreet))
                writer.WriteElement("taxres-street", TaxResStreet);
            if (!string.IsNullOrEmpty(TaxResDistrict))
                writer.WriteElement("taxres-district", TaxResDistrict);
            if (!string.IsNullOrEmpty(TaxResCountry))
                writer.WriteElement("taxres-country", TaxResCountry);
            // Asset and the company fields are plain text and are printed only when filled, like
            // the personal fields above.
            if (!string.IsNullOrEmpty(Asset))
                writer.WriteElement("asset", Asset);
            if (!string.IsNullOrEmpty(Company))
                writer.WriteElement("company", Company);
            if (!string.IsNullOrEmpty(LegalDenomination))
                writer.WriteElement("legal-denomination", LegalDenomination);
            if (!string.IsNullOrEmpty(LegalName))
                writer.WriteElement("legal-name", LegalName);
            // Registered office fields follow the same rule. Elements are left out, not printed
            // empty, when a value is null or an empty string.
            if (!string.IsNullOrEmpty(RegOffZIP))
                writer.WriteElement("regoff-zip", RegOffZIP);
            if (!string.IsNullOrEmpty(RegOffCity))
                writer.WriteElement("regoff-city", RegOffCity);
            if (!string.IsNullOrEmpty(RegOffStreet))
                writer.WriteElement("regoff-street", RegOffStreet);
            if (!string.IsNullOrEmpty(RegOffDistrict))
                writer.WriteElement("regoff-district", RegOffDistrict);
            if (!string.IsNullOrEmpty(RegOffCountry))
                writer.WriteElement("regoff-country", RegOffCountry);
            // Closes trans-item, balancing the WriteStartElement at the top of this method.
            writer.WriteEndElement();
            // Base output follows the closed trans-item element, not inside it.
            base.SerializeToPrinter(bl, writer);
        }
    }
}
