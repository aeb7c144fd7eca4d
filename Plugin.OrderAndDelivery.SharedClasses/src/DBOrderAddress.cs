/*
 * Stores an address copied onto an order in ond_order_addresses, tagged with the order's guid and
 * marked as either the delivery or the billing address. FromCustomerAddress builds a new object
 * from a customer's saved address by assigning each field. Later changes to the saved address
 * object therefore do not reach the copy.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("ond_order_addresses")]
    public class DBOrderAddress : DBAddressBase
    {
        [DbField("ond_guid")]
        public string OndGuid;

        [DbField("address_type")]
        public AddressTypes AddressType;

        /// <summary>
        /// Dereferences customerAddress every time, but reads customer only when the address has no
        /// name of its own; ID is left at its default.
        /// </summary>
        public static DBOrderAddress FromCustomerAddress(string guid, AddressTypes type, DbCustomerAddress customerAddress, DbCustomer customer)
        {
            // A null or empty address name falls back to the customer's Description, so an address
            // saved without a name still carries one on the order.
            string customerName = string.IsNullOrEmpty(customerAddress.CustomerName) ? customer.Description : customerAddress.CustomerName;
            return new DBOrderAddress()
            {
                OndGuid = guid,
                AddressType = type,
                CustomerName = customerName,
                Street = customerAddress.Street,
                AreaZoneId = customerAddress.AreaZoneId,
                ZipCode = customerAddress.ZipCode,
                City = customerAddress.City,
                State = customerAddress.State,
                Country = customerAddress.Country,
                Phone = customerAddress.Phone,
                Landmark = customerAddress.Landmark,
                OtherInfo1 = customerAddress.OtherInfo1,
                OtherInfo2 = customerAddress.OtherInfo2,
                OtherInfo3 = customerAddress.OtherInfo3
            };
        }

        public enum AddressTypes
        {
            [Trl_T("Delivery")]
            Delivery,
            [Trl_T("Billing")]
            Billing,
        }
    }
}
