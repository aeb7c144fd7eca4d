/*
 * A transaction item that carries an Obrolix coupon code and describes itself as "COUPON "
 * followed by that code.
 */
using Plugin.Obrolix.SharedClasses;
using System;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.Obrolix.FrontEnd
{
    [Serializable]
    public class TransObrolixCoupon : TransItem
    {
        public string Code { get; set; }

        public override string GetDescription(BLogic bl)
        {
            return "COUPON " + Code;
        }

        public TransObrolixCoupon()
        {
        }

        /// <summary>
        /// Sets the code and makes the given transaction this item's owner.
        /// </summary>
        public TransObrolixCoupon(Transaction ownerTrans, string couponCode)
        {
            Code = couponCode;
            Owner = ownerTrans;
        }


    }
}
