/*
 * Maps one row of app_order_addressandinvoice onto public fields marked with DbField attributes: a
 * customer delivery address plus company invoice details, tied to an order by OrderID. Two static
 * helpers build UPDATE and INSERT statements as composite format strings. Their numbered
 * placeholders use the same index for each column in both, so one argument array with ID at index
 * 0 can fill either. Three read-only properties join customer fields into name, address and
 * contact text, translating the labels through Trl.T. SerializeToPrinter writes the address and
 * company fields as one XML element, leaving out ID and OrderID.
 */
using QUAVORIX.Core.DataClasses;
using System;
using Valnotia.Diagnostic;
using System.Data.SqlClient;
using QUAVORIX.FrontEnd;
using System.Text;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    /// <summary>
    /// Simply DbObject to mapping app_order_addressandinvoice table data
    /// </summary>
    [Serializable, DbTable(OrderAddressAndInvoiceFields.TableName)]
    public class OrderAddressAndInvoice : LocalDBClassBase
    {
        /// <summary>
        /// Auto Increment ID field 
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.ID, IsUniqueKeyMember = true)]
        public System.Int32 ID;

        /// <summary>
        /// OrderID field, FK to order (remote order)
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.OrderId, Nullable = false, IsReferenceField = true)]
        public int OrderID;
 
        /// <summary>
        /// Customer Firstname field
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerFirstname, Nullable = true)]
        public string CustomerFirstName;
 
        /// <summary>
        /// Customer Lastname field
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerLastname, Nullable = true)]
        public string CustomerLastName;

        /// <summary>
        /// Street part of the address. FullAddress always starts with this value and CustomerCivic
        /// joined by a space, so when both are empty it starts with a lone space.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerAddress, Nullable = true)]
        public string CustomerAddress;

        /// <summary>
        /// Street number. It follows CustomerAddress in FullAddress and takes placeholder {5} in
        /// both SQL helpers.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerCivic, Nullable = true)]
        public string CustomerCivic;

        /// <summary>
        /// Added to FullAddress only when non-empty, after a translated "Internal" label.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerInternal, Nullable = true)]
        public string CustomerInternal;

        /// <summary>
        /// Added to FullAddress only when non-empty, with a leading space and no label.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerCity, Nullable = true)]
        public string CustomerCity;

        /// <summary>
        /// Unlike the other columns, this one takes the last placeholder, {20}, in both SQL helpers
        /// rather than its declaration position. FullAddress upper-cases it with the current
        /// culture and wraps it in parentheses.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerProvince, Nullable = true)]
        public string CustomerProvince;

        /// <summary>
        /// Internal, floor and stair each appear in FullAddress behind their own translated label,
        /// in the order internal, floor, stair.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerStair, Nullable = true)]
        public string CustomerStair;

        /// <summary>
        /// Read only by FullContact, which puts it first, behind a translated "bell" label.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerBellname, Nullable = true)]
        public string CustomerBellname;

        [DbField(OrderAddressAndInvoiceFields.CustomerFloor, Nullable = true)]
        public string CustomerFloor;

        /// <summary>
        /// FullContact appends this with a leading space, so when the bell name is empty the
        /// contact text starts with a space.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerPhone, Nullable = true)]
        public string CustomerPhone;

        /// <summary>
        /// No display property reads this field; it reaches output only through SerializeToPrinter
        /// and the SQL helpers.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerNote, Nullable = true)]
        public string CustomerNote;

        /// <summary>
        /// The Company fields appear in the SQL helpers and in SerializeToPrinter but in none of
        /// the display properties.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CompanyName, Nullable = true)]
        public string CompanyName;

        [DbField(OrderAddressAndInvoiceFields.CompanyVatcode, Nullable = true)]
        public string CompanyVatcode;

        [DbField(OrderAddressAndInvoiceFields.CompanyAddress, Nullable = true)]
        public string CompanyAddress;

        [DbField(OrderAddressAndInvoiceFields.CompanyCivic, Nullable = true)]
        public string CompanyCivic;

        [DbField(OrderAddressAndInvoiceFields.CompanyCity, Nullable = true)]
        public string CompanyCity;

        [DbField(OrderAddressAndInvoiceFields.CompanyProvince, Nullable = true)]
        public string CompanyProvince;
        
        /// <summary>
        /// Declared last. In FullAddress it sits in parentheses between the city and the province,
        /// and it is placeholder {19} in both SQL helpers.
        /// </summary>
        [DbField(OrderAddressAndInvoiceFields.CustomerCAP, Nullable = true)]
        public string CustomerCAP;

        /// <summary>
        /// Update SQL command helper method
        /// </summary>
        /// <returns></returns>
        public static string GetUpdateSqlStatement()
        {
            // The result is a composite format string, not runnable SQL. Whatever fills the
            // placeholders is inserted as is, so values must already be SQL literals, such as
            // quoted text or NULL.
            var sb = new StringBuilder();
            sb.AppendFormat("UPDATE {0} ", OrderAddressAndInvoiceFields.TableName);
            sb.Append("SET ");
            // Doubled braces escape AppendFormat, so {{1}} leaves a literal {1} placeholder while
            // {0} takes the column name. For example, this line yields "ORDER_ID = {1}, ".
            sb.AppendFormat("{0} = {{1}}, ", OrderAddressAndInvoiceFields.OrderId);
            sb.AppendFormat("{0} = {{2}}, ", OrderAddressAndInvoiceFields.CustomerFirstname);
            sb.AppendFormat("{0} = {{3}}, ", OrderAddressAndInvoiceFields.CustomerLastname);
            sb.AppendFormat("{0} = {{4}}, ", OrderAddressAndInvoiceFields.CustomerAddress);
            sb.AppendFormat("{0} = {{5}}, ", OrderAddressAndInvoiceFields.CustomerCivic);
            sb.AppendFormat("{0} = {{6}}, ", OrderAddressAndInvoiceFields.CustomerInternal);
            sb.AppendFormat("{0} = {{7}}, ", OrderAddressAndInvoiceFields.CustomerCity);
            sb.AppendFormat("{0} = {{8}}, ", OrderAddressAndInvoiceFields.CustomerStair);
            sb.AppendFormat("{0} = {{9}}, ", OrderAddressAndInvoiceFields.CustomerBellname);
            sb.AppendFormat("{0} = {{10}}, ", OrderAddressAndInvoiceFields.CustomerFloor);
            sb.AppendFormat("{0} = {{11}}, ", OrderAddressAndInvoiceFields.CustomerPhone);
            sb.AppendFormat("{0} = {{12}}, ", OrderAddressAndInvoiceFields.CustomerNote);
            sb.AppendFormat("{0} = {{13}}, ", OrderAddressAndInvoiceFields.CompanyName);
            sb.AppendFormat("{0} = {{14}}, ", OrderAddressAndInvoiceFields.CompanyVatcode);
            sb.AppendFormat("{0} = {{15}}, ", OrderAddressAndInvoiceFields.CompanyAddress);
            sb.AppendFormat("{0} = {{16}}, ", OrderAddressAndInvoiceFields.CompanyCivic);
            sb.AppendFormat("{0} = {{17}}, ", OrderAddressAndInvoiceFields.CompanyCity);
            sb.AppendFormat("{0} = {{18}}, ", OrderAddressAndInvoiceFields.CompanyProvince);
            // CustomerCAP and CustomerProvince come last as {19} and {20}, out of declaration
            // order. The argument list must follow these indexes, not the field order.
            sb.AppendFormat("{0} = {{19}},", OrderAddressAndInvoiceFields.CustomerCAP);
            // The final assignment has no trailing comma, which keeps the SET list valid before
            // the WHERE clause.
            sb.AppendFormat("{0} = {{20}} ", OrderAddressAndInvoiceFields.CustomerProvince);
            // Index 0 is reserved for the ID key, so only the row whose ID matches is updated.
            sb.AppendFormat(" where {0} = {{0}}", OrderAddressAndInvoiceFields.ID);
            return sb.ToString();
        }

        /// <summary>
        /// Insert SQL command helper method
        /// </summary>
        /// <returns></returns>
        public static string GetInsertIntoSqlStatement()
        {
            // The column list and the VALUES list are written in the same order, so placeholder n
            // fills the nth column. The indexes match those of GetUpdateSqlStatement, so one
            // argument array serves both statements.
            var sb = new StringBuilder();
            sb.AppendFormat("INSERT INTO {0} (", OrderAddressAndInvoiceFields.TableName);
            // ID is included as an explicit column, so index 0 must carry a value for it.
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.ID);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.OrderId);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerFirstname);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerLastname);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerAddress);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerCivic);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerInternal);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerCity);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerStair);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerBellname);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerFloor);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerPhone);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CustomerNote);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CompanyName);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CompanyVatcode);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CompanyAddress);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CompanyCivic);
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CompanyCity );
            sb.AppendFormat("{0}, ", OrderAddressAndInvoiceFields.CompanyProvince);
            sb.AppendFormat("{0},", OrderAddressAndInvoiceFields.CustomerCAP);
            sb.AppendFormat("{0}", OrderAddressAndInvoiceFields.CustomerProvince);
            sb.Append(") ");
            sb.AppendFormat("values (");
            // Plain Append is used from here on, so the braces need no escaping and pass straight
            // into the result.
            sb.Append("{0},");
            sb.Append("{1},");
            sb.Append("{2},");
            sb.Append("{3},");
            sb.Append("{4},");
            sb.Append("{5},");
            sb.Append("{6},");
            sb.Append("{7},");
            sb.Append("{8},");
            sb.Append("{9},");
            sb.Append("{10},");
            sb.Append("{11},");
            sb.Append("{12},");
            sb.Append("{13},");
            sb.Append("{14},");
            sb.Append("{15},");
            sb.Append("{16},");
            sb.Append("{17},");
            sb.Append("{18},");
            sb.Append("{19},");
            sb.Append("{20}");
            sb.Append(") ");

            return sb.ToString();
        }
        
        /// <summary>
        /// Return Customer fullname (Firstname + Lastname)
        /// </summary>
        public string FullName
        {
            // string.Format writes a null part as empty text, and Trim removes the stray space.
            // For example, first name "Anna" with a null last name gives "Anna"; both null give an
            // empty string.
            get { return string.Format("{0} {1}", CustomerFirstName, CustomerLastName).Trim(); }
        }

        /// <summary>
        /// Return full address (address, civic, internal, floor, stair, city, CAP, province)
        /// </summary>
        public string FullAddress
        {
            get
            {
                // Optional parts are added only when non-empty, each with a leading space. For
                // example, address "Via Roma", civic "10", floor "2", city "Milano", CAP "20100"
                // and province "mi" give "Via Roma 10 floor 2 Milano (20100) (MI)" when the labels
                // translate to themselves.
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0} {1}", CustomerAddress, CustomerCivic);
                if (!string.IsNullOrEmpty(CustomerInternal))
                {
                    sb.AppendFormat(" {0} {1}", QUAVORIX.Translation.Trl.T("Internal"), CustomerInternal);
                }

                if (!string.IsNullOrEmpty(CustomerFloor))
                {
                    sb.AppendFormat(" {0} {1}", QUAVORIX.Translation.Trl.T("floor"), CustomerFloor);
                }
                if (!string.IsNullOrEmpty(CustomerStair))
                {
                    sb.AppendFormat(" {0} {1}", QUAVORIX.Translation.Trl.T("stair"), CustomerStair);
                }
                if (!string.IsNullOrEmpty(CustomerCity))
                {
                    sb.AppendFormat(" {0}", CustomerCity);
                }
                if (!string.IsNullOrEmpty(CustomerCAP))
                {
                    sb.AppendFormat(" ({0})", CustomerCAP);
                }
                if (!string.IsNullOrEmpty(CustomerProvince))
                {
                    // ToUpper uses the current culture, so the casing follows that culture's
                    // rules.
                    sb.AppendFormat(" ({0})", CustomerProvince.ToUpper());
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Return full contacts info (TEL & BELL)
        /// </summary>
        public string FullContact
        {
            get
            {
                // Bell comes first with no leading space, and phone follows with one. With
                // untranslated labels, bell "A3" and phone "555" give "bell A3 phone 555". Phone
                // alone gives " phone 555", and neither gives an empty string.
                string contact = string.Empty;
                if (!string.IsNullOrEmpty(CustomerBellname))
                {
                    contact += string.Format("{0} {1}", QUAVORIX.Translation.Trl.T("bell"), CustomerBellname);
                }
                if (!string.IsNullOrEmpty(CustomerPhone))
                {
                    contact += string.Format(" {0} {1}", QUAVORIX.Translation.Trl.T("phone"), CustomerPhone);
                }
                return contact;
            }
        }

        /// <summary>
        /// Child element names are the column constants lower-cased, e.g. CUSTOMER_FIRSTNAME
        /// becomes customer_firstname, so renaming a constant changes both the SQL column and the
        /// printed tag. Derived types may override it to change the layout.
        /// </summary>
        public virtual void SerializeToPrinter(XmlStringWriter writer)
        {
            // The wrapper tag is a fixed literal, independent of TableName.
            writer.WriteStartElement("order_address_and_delivery");
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerFirstname.ToLower(), CustomerFirstName);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerLastname.ToLower(), CustomerLastName);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerAddress.ToLower(), CustomerAddress);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerCivic.ToLower(), CustomerCivic);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerInternal.ToLower(), CustomerInternal);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerCity.ToLower(), CustomerCity);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerProvince.ToLower(), CustomerProvince);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerStair.ToLower(), CustomerStair);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerBellname.ToLower(), CustomerBellname);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerFloor.ToLower(), CustomerFloor);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerPhone.ToLower(), CustomerPhone);
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerNote.ToLower(), CustomerNote);
            writer.WriteElement(OrderAddressAndInvoiceFields.CompanyName.ToLower(), CompanyName);
            writer.WriteElement(OrderAddressAndInvoiceFields.CompanyVatcode.ToLower(), CompanyVatcode);
            writer.WriteElement(OrderAddressAndInvoiceFields.CompanyAddress.ToLower(), CompanyAddress);
            writer.WriteElement(OrderAddressAndInvoiceFields.CompanyCivic.ToLower(), CompanyCivic);
            writer.WriteElement(OrderAddressAndInvoiceFields.CompanyCity.ToLower(), CompanyCity);
            writer.WriteElement(OrderAddressAndInvoiceFields.CompanyProvince.ToLower(), CompanyProvince);
            // CAP is written last, after the company fields, while province follows city. ID and
            // OrderID are never written.
            writer.WriteElement(OrderAddressAndInvoiceFields.CustomerCAP.ToLower(), CustomerCAP);
            writer.WriteEndElement();
        }

    }
}
