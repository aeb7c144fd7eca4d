/*
 * Reads a customer card number and prints that customer's daily bills. The number comes from the
 * numeric keypad, or from a swiped card or scanned barcode that closes the keypad. When
 * DecodeBadge succeeds, the card's decoded number replaces any typed text. An empty result skips
 * printing, and EjectCard runs on every path.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F35PrintCustomerDailyBills : F3xBase
    {
        #region Constructor

        internal F35PrintCustomerDailyBills(BLogic bl, int templateId) : base(bl, 35, templateId) { }

        #endregion Constructor

        #region Override Members

        /// <summary>
        /// Returns an empty permission string rather than a named till permission.
        /// </summary>
        protected override string _functionTillPermission
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Always reports success, whatever happened at the keypad or while printing.
        /// </summary>
        protected override bool ExecuteFunction(ref Transaction transaction)
        {
            ProcessPrintCustomerDailyBillsFunc();
            return true;
        }

        protected override bool _logFunction { get { return false; } }

        #endregion Override Members

        private void ProcessPrintCustomerDailyBillsFunc()
        {
            KeypadParameters p = new KeypadParameters(Trl.T("Print bills:\nEnter card number"));
            // Card and barcode events can close the keypad, so the result may carry a CardInfo
            // object instead of typed digits.
            p.CloseEventObjectTypes.AddType(typeof(CardInfo));
            p.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
            p.MaxLength = 30;
            var printCardId = "";
            KeypadResult result;
            if (_bl.NumericKeypad(p, out result))
            {
                printCardId = result.StringValue;
                CardInfo cardInfo = result.ObjectValue as CardInfo;
                if (cardInfo != null)
                {
                    // Only a successfully decoded badge replaces the typed value with its CardNum.
                    // Otherwise the keypad string is kept.
                    if (_bl.DecodeBadge(cardInfo))
                    {
                        printCardId = cardInfo.CardNum;
                    }
                }
            }
            if (printCardId != "")
            {
                _bl.PrintCustomerDailyBills(printCardId, _functionParameter);
            }
            // Runs whether or not anything was entered or printed.
            _bl.EjectCard();
        }
    }
}
