/*
 * Gives a production center order an ordering and an equality that look only at the order number,
 * the production center ID and the notify ID. CompareTo drives both Equals and GetHashCode. As a
 * result, sorted collections and hash-based collections treat two instances with the same three
 * keys as one order, even when their Unused, Printed or SharedBetwenAllCDP flags differ.
 */
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class ProductionCenterOrder : IComparable<ProductionCenterOrder>, IEquatable<ProductionCenterOrder>
    {
        public int ProductionCenterID;
        public int ProductionCenterNotifyID;
        public string OrderNum;
        public bool Unused = false;
        public bool Printed = false;
        public bool SharedBetwenAllCDP = false;

        public ProductionCenterOrder() { 
               
        }

        public int CompareTo(ProductionCenterOrder other)
        {
            // A null other sorts first; a null OrderNum sorts before any non-null value.
            if (ReferenceEquals(other, null))
            {
                return 1;
            }
            // string.Compare without a comparison type uses the current culture, which matches the
            // StringComparer.CurrentCulture hash in GetHashCode. For example, "A1" against "A2"
            // decides the result here, before either ID is looked at.
            int result = string.Compare(OrderNum, other.OrderNum);
            if (result != 0)
            {
                return result;
            }
            result = ProductionCenterID.CompareTo(other.ProductionCenterID);
            if (result != 0)
            {
                return result;
            }
            return ProductionCenterNotifyID.CompareTo(other.ProductionCenterNotifyID);
        }

        /// <summary>
        /// Equality follows CompareTo, so two orders differing only in their flags are equal.
        /// GetHashCode is overridden to match.
        /// </summary>
        public bool Equals(ProductionCenterOrder other)
        {
            return this.CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null OrderNum contributes 0, which agrees with CompareTo treating two null
                // order numbers as equal, so equal instances get equal hashes.
                int hash = OrderNum == null ? 0 : StringComparer.CurrentCulture.GetHashCode(OrderNum);
                // Multiplying by 31 before adding each ID mixes the IDs into the hash. The
                // unchecked block lets the product wrap on overflow instead of throwing.
                hash = hash * 31 + ProductionCenterID;
                hash = hash * 31 + ProductionCenterNotifyID;
                return hash;
            }
        }
        public ProductionCenterOrder(int prodCenterID, string orderNum, bool unused, bool printed, bool sharedBetwenAllCDP, int productionCenterNotifyID)
        {
            ProductionCenterID = prodCenterID;
            ProductionCenterNotifyID = productionCenterNotifyID; 
            OrderNum = orderNum;
            Unused = unused;
            Printed = printed;
            SharedBetwenAllCDP = sharedBetwenAllCDP;
        }
    }
}
