/*
 * Wraps a customer address as a transaction item so it can sit among an order's items, appear as
 * display text and be written into printer XML. The constructor sets a red 7-point Calibri font
 * for the item and then calls Init with the item, till and operator data. The parameterless
 * constructor leaves Address null, and both output methods dereference it.
 */
using System.Drawing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.OrderAndDelivery.SharedClasses.Address
{
    /// <summary>
    /// The map attribute ties stored data to this type by key, and the compatibility map also
    /// accepts data written under the listed type name. Changing either string affects which stored
    /// data resolves to this class.
    /// </summary>
    [SerializationMapAttribute("TransDeliveryAddress-1C92FDF8-0319-4420-B955-B1E2F38B5105")]
    [SerializationCompatibilityMapAttribute("Plugin.OrderAndDelivery.SharedClasses.TransDeliveryAddress")]
    public class TransDeliveryAddress : TransItem
    {
        public DbCustomerAddress Address;

        public TransDeliveryAddress() { }
        public TransDeliveryAddress(DbCustomerAddress address, int itemID, int tillID, DbOperator dbOperator, int creationTillID)
        {
            Address = address;
            // The colour is stored as the decimal text of its ARGB integer.
            FontColor = Color.Red.ToArgb().ToString();
            FontName = "Calibri";
            FontSize = "7";
            Init(itemID, tillID, dbOperator, creationTillID);
        }

        /// <summary>
        /// The template and the five address fields are passed to Trl.T, which fills placeholders
        /// {0} to {4} in order.
        /// </summary>
        public override string GetDescription(BLogic bl)
        {
            return Trl.T("Delivery address: {0}\n{1}\n{2} - {3}\nPhone: {4}",
                Address.Street,
                Address.AreaZone,
                Address.ZipCode,
                Address.City,
                Address.Phone);
        }
        /// <summary>
        /// This element is written before the base class output, so the address precedes the base
        /// item fields. TransOrderAddress uses the same element name.
        /// </summary>
        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("trans-order-delivery-address");
            writer.WriteField("street", Address.Street);
            writer.WriteField("area-zone", Address.AreaZone);
            writer.WriteField("zip-code", Address.ZipCode);
            writer.WriteField("city", Address.City);
            writer.WriteField("phone", Address.Phone);
            writer.WriteField("state", Address.State);
            writer.WriteField("country", Address.Country);
            writer.WriteField("landmark", Address.Landmark);
            writer.WriteField("other_infos1", Address.OtherInfo1);
            writer.WriteField("other_infos2", Address.OtherInfo2);
            writer.WriteField("other_infos3", Address.OtherInfo3);
            writer.WriteEndElement();
            base.SerializeToPrinter(bl, writer);
        }
    }
}
