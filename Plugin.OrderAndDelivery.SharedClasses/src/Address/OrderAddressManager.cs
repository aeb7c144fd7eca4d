/*
 * Manages an order's addresses, which live as TransOrderAddress items inside the owning TransOrder
 * rather than in a list of their own, so every query reads the order's items again. Add and
 * Replace keep at most one address per address type: Add refuses a type already present, and
 * Replace refuses to move an address onto a type that is already used. Changes are flagged on
 * custom fields for later handling: added or replaced items get the update field, and the IDs of
 * removed or superseded addresses are appended to a comma-separated list on the order. OwnerOrder
 * must be set before any instance member is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace Plugin.OrderAndDelivery.SharedClasses.Address
{
    public class OrderAddressManager
    {
        [NonSerialized]
        public TransOrder OwnerOrder;
        /// <summary>
        /// These custom-field names are shared with whatever reads the flags, so changing their
        /// text changes which fields are written on orders and items.
        /// </summary>
        public static string AddressToUpdateCustomField = "isToUpdate";
        public static string ToDeleteCustomField = "ToReload";
        public static string ToDeleteAllAddressesCustomField = "ToDeleteAll";

        public OrderAddressManager() { }
        public OrderAddressManager(TransOrder owner)
        {
            OwnerOrder = owner;
        }
        /// <summary>
        /// All and Count query the order on each access, so they also reflect items added or
        /// removed directly on the order.
        /// </summary>
        public List<TransOrderAddress> All => OwnerOrder.GetTransactionItems<TransOrderAddress>();
        public int Count => OwnerOrder.GetTransactionItems<TransOrderAddress>().Count;

        public bool IsTypeAlreadyInTheOrder(DBOrderAddress.AddressTypes type)
        {
            return OwnerOrder.GetTransactionItems<TransOrderAddress>().Exists(t => t.Address.AddressType == type);
        }

        public TransOrderAddress GetByType(DBOrderAddress.AddressTypes type)
        {
            return OwnerOrder.GetTransactionItems<TransOrderAddress>().FirstOrDefault(t => t.Address.AddressType == type);
        }

        /// <summary>
        /// Returns false without touching the order when an address of the same type is present;
        /// otherwise the item is flagged for update before it joins the order.
        /// </summary>
        public bool Add(BLogic bl, TransOrderAddress address)
        {
            if (IsTypeAlreadyInTheOrder(address.Address.AddressType))
                return false;
            address.SetCustomField(AddressToUpdateCustomField, true);
            OwnerOrder.AddItem(bl, address);
            return true;
        }
        /// <summary>
        /// The address ID goes into the removal list first, then the item is dropped from the
        /// order's items.
        /// </summary>
        public void Remove(TransOrderAddress address)
        {
            AddIdToRemoveCustomField(address.Address.ID);
            OwnerOrder.RemoveItem(address);
        }
        /// <summary>
        /// Matches on the stored address ID and removes only the first match; false means no item
        /// had that ID.
        /// </summary>
        public bool RemoveById(int id)
        {
            var toDelete = All.FirstOrDefault(t => t.Address.ID == id);
            if (toDelete == null)
                return false;
            Remove(toDelete);
            return true;
        }
        /// <summary>
        /// Builds a comma-separated list: with no existing value, ID 12 gives "12", and adding 15
        /// afterwards gives "12, 15". Duplicate IDs are not filtered.
        /// </summary>
        public void AddIdToRemoveCustomField(int addressId)
        {
            var oldValue = OwnerOrder.GetCustomField(ToDeleteCustomField);
            var newValue = oldValue == null ? SafeConvert.ToString(addressId) : SafeConvert.ToString(oldValue + ", " + addressId);
            OwnerOrder.SetCustomField(ToDeleteCustomField, newValue);
        }
        /// <summary>
        /// Only sets the flag on the order; no items are removed here.
        /// </summary>
        public void AddToRemoveAllAddressesCustomField()
        {
            OwnerOrder.SetCustomField(ToDeleteAllAddressesCustomField, true);
        }
        /// <summary>
        /// Swaps the DBOrderAddress inside the existing item of the given type instead of creating
        /// a new item. Both checks run before any change, so a failed call leaves the order as it
        /// was.
        /// </summary>
        public bool Replace(DBOrderAddress.AddressTypes type, DBOrderAddress address, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!IsTypeAlreadyInTheOrder(type))
            {
                errorMessage = $"Address with type = {type} doesn't exist in the order. ";
                return false;
            }
            // Changing the type is allowed only to a type not yet in the order: replacing type A
            // with an address of type B fails when a type B address is already present.
            if (type != address.AddressType && IsTypeAlreadyInTheOrder(address.AddressType))
            {
                errorMessage = $"Address with type = {address.AddressType} already exist in the order.";
                return false;
            }
            // The superseded address is queued for deletion only if it has a stored ID above zero
            // and the new address carries a different ID; the same ID counts as an update of that
            // record.
            if (GetByType(type).Address.ID > 0 && GetByType(type).Address.ID != address.ID)
                AddIdToRemoveCustomField(GetByType(type).Address.ID);
            GetByType(type).Address = address;
            // Looked up by the new address's type, because the assignment above may have changed
            // the item's type.
            GetByType(address.AddressType).SetCustomField(AddressToUpdateCustomField, true);
            return true;
        }
        /// <summary>
        /// Resolves the ID to its item's type and hands off to Replace, so the same type rules and
        /// messages apply.
        /// </summary>
        public bool ReplaceById(int id, DBOrderAddress toReplace, out string errorMessage)
        {
            errorMessage = string.Empty;
            var toRemove = All.FirstOrDefault(t => t.Address.ID == id);
            if (toRemove == null)
            {
                errorMessage = $"Address with id = {id} doesn't found in the order. ";
                return false;
            }
            return Replace(toRemove.Address.AddressType, toReplace, out errorMessage);
        }
        /// <summary>
        /// When the type is present, Replace's error text is discarded and only its result is
        /// returned. Otherwise a new item is created with the next transaction item ID, the current
        /// operator, and the till ID as both till and creation till.
        /// </summary>
        public bool AddOrReplace(BLogic bl, DBOrderAddress address)
        {
            if (OwnerOrder.GetAddresses(bl).GetByType(address.AddressType) != null)
                return OwnerOrder.GetAddresses(bl).Replace(address.AddressType, address, out string errorMessage);
            return OwnerOrder.GetAddresses(bl).Add(bl, new TransOrderAddress(address, bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID));
        }
    }


}
