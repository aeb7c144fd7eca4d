/*
 * Carries an order address (DBOrderAddress) as a transaction item; OrderAddressManager finds items
 * by this address's type and swaps the Address field in place. The item renders the address as
 * display text and writes it to printer XML under the same element name as TransDeliveryAddress,
 * adding the type and customer name. It can also flatten the address into a snake_case dictionary.
 * The constructor sets up the same red Calibri styling as the delivery address before calling
 * Init.
 */
using System.Collections.Generic;
using System.Drawing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.OrderAndDelivery.SharedClasses.Address
{
    public class TransOrderAddress : TransItem
    {
        /// <summary>
        /// Public and reassigned by OrderAddressManager.Replace, so the item's type is whatever
        /// address it holds at the moment.
        /// </summary>
        public DBOrderAddress Address;
        public TransOrderAddress() { }
        public TransOrderAddress(DBOrderAddress address, int itemID, int tillID, DbOperator dbOperator, int creationTillID)
        {
            Address = address;
            // The colour is kept as the decimal text of its ARGB integer.
            FontColor = Color.Red.ToArgb().ToString();
            FontName = "Calibri";
            FontSize = "7";
            Init(itemID, tillID, dbOperator, creationTillID);
        }
        /// <summary>
        /// The second line names the address type through the enum's text form, followed by the
        /// word address.
        /// </summary>
        public override string GetDescription(BLogic bl)
        {
            return Trl.T("{0}\n{1} address: {2}\n{3} - {4}\nPhone: {5}",
                Address.CustomerName,
                Address.AddressType,
                Address.Street,
                Address.ZipCode,
                Address.City,
                Address.Phone);
        }
        /// <summary>
        /// The fields match the delivery address, with address-type and customer-name added at the
        /// front.
        /// </summary>
        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("trans-order-delivery-address");
            writer.WriteField("address-type", Address.AddressType);
            writer.WriteField("customer-name", Address.CustomerName);
            writer.WriteField("street", Address.Street);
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

        /// <summary>
        /// Keys are snake_case, and values are the raw fields; "type" holds the enum value itself,
        /// not its text. Any exception while reading the fields, such as a null Address, is logged,
        /// and null is returned, so callers must handle null.
        /// </summary>
        internal Dictionary<string, object> WriteInDic()
        {
            try
            {
                return new Dictionary<string, object>()
                {
                    {"id",Address.ID },
                    {"type",Address.AddressType },
                    {"customer_name", Address.CustomerName },
                    {"street",Address.Street },
                    {"zip_code", Address.ZipCode },
                    {"city", Address.City },
                    {"phone", Address.Phone },
                    {"state", Address.State },
                    {"country", Address.Country },
                    {"landmark", Address.Landmark },
                    {"other_infos1", Address.OtherInfo1 },
                    {"other_infos2", Address.OtherInfo2 },
                    {"other_infos3", Address.OtherInfo3 },
                };
            }
            catch (System.Exception ex)
            {
                Trace.LogException(ex);
                return null;
            }
        }
    }
}
