/*
 * Immutable set of seven terminal counts that the full constructor writes once; the parameterless
 * constructor leaves every count at zero.
 */
using System;

namespace QUAVORIX.Core.CommonLogic.Licensing
{
    [Serializable]
    public class CheckCurrentNumbers
    {
        #region properties
        public readonly int FrontEndNumber;
        public readonly int VendingNumber;
        public readonly int SelfOrdering;
        public readonly int CashLoaderNumber;
        public readonly int WirelessNumber;
        public readonly int KitchenMonitorNumber;
        public readonly int InfoTerminalNumber;
        #endregion

        #region ctor
        /// <summary>
        /// The last parameter fills SelfOrdering even though that field is declared third, so
        /// positional callers must pass the self-ordering count at the end, after the info-terminal
        /// count.
        /// </summary>
        public CheckCurrentNumbers(int frontEndNumber, int vendingNumber, int cashLoaderNumber, int wirelessNumber, int kitchenMonitorNumber, int infoTerminalNumber
            ,int selfOrdering)
        {
            FrontEndNumber = frontEndNumber;
            VendingNumber = vendingNumber;
            CashLoaderNumber = cashLoaderNumber;
            WirelessNumber = wirelessNumber;
            KitchenMonitorNumber = kitchenMonitorNumber;
            InfoTerminalNumber = infoTerminalNumber;
            SelfOrdering = selfOrdering;

        }

        public CheckCurrentNumbers()
        {
        }

        #endregion
    }
}
