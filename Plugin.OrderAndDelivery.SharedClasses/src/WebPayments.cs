/*
 * One payment entry: its type, ids, amount and customer, plus a private dictionary of extra values
 * keyed by CustomFieldsPayments.
 */
using System;
using System.Collections.Generic;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    public class WebPayments
    {
        public WebPaymentType PaymentType;
        public int PaymentID;
        public int PaymentDetailID;
        public decimal PaymentAmount;
        public int CustomerId;
        /// <summary>
        /// True only for a positive PaymentID, so both 0 and negative ids read as not by id.
        /// </summary>
        public bool IsPaymentById
        {
            get
            {
                return PaymentID > 0;
            }
        }

        public enum CustomFieldsPayments
        {
            CustomFieldNotes,
            CustomFieldAuthorizationDate,
            CustomFieldTerminalCode,
            CustomFieldProviderName
        }

        /// <summary>
        /// Part of the serialized state of the class, since it is a non-static field of a
        /// Serializable class.
        /// </summary>
        private Dictionary<CustomFieldsPayments, object> _paymentCustomFields = new Dictionary<CustomFieldsPayments, object>();

        /// <summary>
        /// A static field, not const, so an assignment changes the key for every instance.
        /// </summary>
        public static string PrepayPaymentAmountfield = "ZENSARO-PREPAYAMOUNT";

        /// <summary>
        /// Adds the value or overwrites it, so the last call for a field wins.
        /// </summary>
        public void AddPaymentField(CustomFieldsPayments field, Object value)
        {
            if (_paymentCustomFields.ContainsKey(field))
            {
                _paymentCustomFields[field] = value;
            }
            else
            { 
                _paymentCustomFields.Add(field, value);
            }
        }

        /// <summary>
        /// Returns null both for a missing field and for a field stored as null, so callers cannot
        /// tell the two cases apart.
        /// </summary>
        public Object GetPaymentField(CustomFieldsPayments field)
        {
            if (_paymentCustomFields.ContainsKey(field))
            {
                return _paymentCustomFields[field];
            }
            return null;
        }

    }
}
