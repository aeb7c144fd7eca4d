/*
 * Builds a shared list of the customer fields an operator can configure, once, the first time the
 * class is used. Each field is held as an AvailableField with an upper-cased identifier, an
 * English description and a second description taken from Trl.T. The static constructor fills
 * Fields through AddField, and consumers that walk the list see the fields in the order of these
 * calls. Trl.T is called only once per field, so the stored display strings are never recomputed.
 */
using System.Collections.Generic;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Plain data holder with public fields and no validation; AddField is the only shown code that
    /// fills one.
    /// </summary>
    public class AvailableField
    {
        /// <summary>
        /// Always upper-case when created by AddField (card_num becomes CARD_NUM), so code matching
        /// on it must compare against the upper-case form.
        /// </summary>
        public string FieldIdentifier;
        public string FieldDescription;         // Still used for DB
        public string FieldDescriptiralvoTor;  // Must be translated for display

        public override string ToString()
        {
            // With no identifier this falls back to object.ToString, which gives the full type
            // name QUAVORIX.Admin.AvailableField.
            return FieldIdentifier ?? base.ToString();
        }
    }

    public static class CustomerAvailableFields
    {
        /// <summary>
        /// Public and mutable: any caller can add to or replace it after the static constructor has
        /// filled it with its 23 entries.
        /// </summary>
        public static List<AvailableField> Fields;

        static CustomerAvailableFields()
        {
            // Must run before the first AddField call, since AddField adds straight to this list.
            Fields = new List<AvailableField>();

            // All customer field identifiers, english description, translated description 
            AddField("code", "Code", Trl.T("Code"));
            AddField("card_num", "Card number", Trl.T("Card number"));
            // The identifier description is paired with the text Last Name, not with a generic
            // description.
            AddField("description", "Last Name", Trl.T("Last Name"));
            AddField("first_name", "First Name", Trl.T("First Name"));
            AddField("notes1", "Notes 1", Trl.T("Notes 1"));
            AddField("notes2", "Notes 2", Trl.T("Notes 2"));
            AddField("notes3", "Notes 3", Trl.T("Notes 3"));
            AddField("notes4", "Notes 4", Trl.T("Notes 4"));
            AddField("cost_center_id", "Cost center", Trl.T("Cost center"));
            AddField("company_id", "Company", Trl.T("Company"));
            AddField("c_o", "C/O", Trl.T("C/O"));
            AddField("street", "Street", Trl.T("Street"));
            AddField("zip_code", "ZIP", Trl.T("ZIP"));
            AddField("city", "City", Trl.T("City"));
            AddField("country", "Country", Trl.T("Country"));
            AddField("nation", "Nation", Trl.T("Nation"));
            AddField("phone", "Phone", Trl.T("Phone"));
            AddField("fax", "Fax", Trl.T("Fax"));
            AddField("fiscal_code", "Fiscal code", Trl.T("Fiscal code"));
            AddField("fiscal_vat_number", "VAT number", Trl.T("VAT number"));
            AddField("category", "Category", Trl.T("Category"));
            AddField("email", "Email", Trl.T("Email"));
            AddField("anniversary", "Anniversary", Trl.T("Anniversary"));
        }

        /// <summary>
        /// Has no duplicate check, so two calls with the same identifier give two entries. A null
        /// identifier throws at ToUpperInvariant.
        /// </summary>
        private static void AddField(string identifier, string description, string descriptiralvoTor)
        {
            Fields.Add(new AvailableField() { FieldIdentifier = identifier.ToUpperInvariant(), FieldDescription = description, FieldDescriptiralvoTor = descriptiralvoTor });
        }
    }
}
