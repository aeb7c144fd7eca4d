/*
 * Collects, for one service percentage, running totals of amounts that include service and of the
 * service part, and returns both rounded to 0.01 when read. Instances sort by their
 * ServicePercent.
 */
using System;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class ServiceReportDetail : IComparable
    {
        public BLogic BL;
        public decimal ServicePercent;
        private decimal amountIncludingService;

        private decimal serviceAmount;

        public ServiceReportDetail(BLogic BL)
        {
            this.BL = BL;
        }

        public decimal AmountIncludingService
        {
            get
            {
                return Util.Round(amountIncludingService, 0.01M);
            }
        }

        /// <summary>
        /// Adds to unrounded totals, and rounding happens only on read, so rounding error does not
        /// build up across many AddAmounts calls.
        /// </summary>
        public void AddAmounts(decimal amountIncludingService, decimal serviceAmount)
        {
            this.amountIncludingService += amountIncludingService;
            this.serviceAmount += serviceAmount;
        }

        public decimal ServiceAmount
        {
            get
            {
                return Util.Round(serviceAmount, 0.01M);
            }
        }

        public int CompareTo(object o)
        {
            // Scales the percentage difference by 10000 and truncates it, so 10 against 7.5 gives
            // 25000; differences below 0.0001 give 0 and compare equal. A non-ServiceReportDetail
            // argument throws InvalidCastException.
            return (int)((ServicePercent - ((ServiceReportDetail)o).ServicePercent) * 10000);
        }
    }
}
