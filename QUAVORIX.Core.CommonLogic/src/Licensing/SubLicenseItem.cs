/*
 * A licensed sub-item with a quantity and a validity window. Unless set, the window runs from
 * DateTime.MinValue to DateTime.MaxValue and the quantity is zero.
 */
using System;

namespace QUAVORIX.Core.CommonLogic.Licensing
{
    [Serializable]
    public class SubLicenseItem
    {
        public string ItemCode { get; set; }
        DateTime _validityDateFrom = DateTime.MinValue;
        public DateTime ValidityDateFrom { get { return _validityDateFrom; } set { _validityDateFrom = value; } }
        DateTime _validityDateTo = DateTime.MaxValue;
        public DateTime ValidityDateTo { get { return _validityDateTo; } set { _validityDateTo = value; } }
        int _quantity = 0;
        public int Quantity { get { return _quantity; } set { _quantity = value; } }
    }
}
