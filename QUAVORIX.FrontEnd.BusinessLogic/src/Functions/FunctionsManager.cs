/*
 * Dispatches a function key code to its implementation. Execute first refuses codes listed as
 * obsolete with a message. It then creates the mapped function for known codes, runs it and
 * disposes it, and ignores other codes. Exceptions are logged and not rethrown, and the function's
 * result is not returned.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.LocalDatabase;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.Translation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    public static class FunctionsManager
    {
        /// <summary>
        /// Each entry creates a new function for the given BLogic and parameter; adding a code here
        /// makes CanHandle and Execute accept it.
        /// </summary>
        private static readonly Dictionary<int, Func<BLogic, int, IFunction>> _functionsDictionary = new Dictionary<int, Func<BLogic, int, IFunction>>
        {
            {30, (BLogic bl, int functionParameter) => new F30PrintBillByTransNum(bl, functionParameter) },
            {31, (BLogic bl, int functionParameter) => new F31PrintReceiptByTransNum(bl, functionParameter) },
             {32, (BLogic bl,int functionParameter) => new F32PrintInvoiceByTransNum(bl,functionParameter) },
             {33, (BLogic bl,int functionParameter) => new F33RePrintInvoiceByTransNum(bl,functionParameter) },
             {35, (BLogic bl,int functionParameter) => new F35PrintCustomerDailyBills(bl,functionParameter) },
             {37, (BLogic bl,int functionParameter) => new F37ReprintLastBill(bl,functionParameter) },
             {38, (BLogic bl,int functionParameter) => new F38PreprintBill(bl,functionParameter) },
             {39, (BLogic bl,int functionParameter) => new F39PreprintSlip(bl,functionParameter) },
             {42, (BLogic bl,int functionParameter) => new F42ChangePayments(bl, functionParameter) },
             {43, (BLogic bl,int functionParameter) => new F43ResumeTransaction(bl, functionParameter) },
             {44, (BLogic bl,int functionParameter) => new F44StornoTransaction(bl, functionParameter) },
             {45, (BLogic bl,int functionParameter) => new F45ChangePaymentsAddTip(bl, functionParameter)},
             {46, (BLogic bl,int functionParameter) => new F46StornoPartialTransaction(bl, functionParameter) },
             {73, (BLogic bl,int functionParameter) => new F73AddTipToCreditCard(bl, functionParameter)},
        };

        /// <summary>
        /// Codes 40 and 41 are refused with a pointer to F44; they are not in the factory map.
        /// </summary>
        private static List<int> _functionsObsolete = new List<int>() { 40, 41 };


        public static void Execute(BLogic bl, ref Transaction transaction, int function, int functionParameter)
        {
            try
            {
                // The obsolete check comes first, so a code in both lists would still be refused.
                if (IsFunctionObsolete(function))
                {
                    bl.MsgError(GetFunctionObsoleteMessage(function));
                    return;
                }
                if (IsFunctionManage(function))
                {
                    // The using block calls Dispose, which F3xBase needs to detach its event
                    // handler.
                    using (IFunction fn = _functionsDictionary[function].Invoke(bl, functionParameter))
                    {
                        fn.Execute(ref transaction);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
        }

        /// <summary>
        /// True for obsolete codes too, since Execute handles them by showing a message.
        /// </summary>
        public static bool CanHandle(int function)
        {
            return IsFunctionManage(function) || IsFunctionObsolete(function);
        }

        public static bool IsFunctionObsolete(int functionCode)
        {
            return _functionsObsolete.Contains(functionCode);
        }

        private static string GetFunctionObsoleteMessage(int functionCode)
        {
            switch (functionCode)
            {
                case 40: return Trl.T("Function \"F40-Delete transaction\" is not longer available.\nPlease use F44-Storno transaction.");
                case 41: return Trl.T("Function \"F41-Resume and delete transaction\" is no longer available.\nPlease use F44-Storno transaction.");
                // Reached only for codes without a message; both obsolete codes have one.
                default: return string.Empty;
            }
        }

        public static bool IsFunctionManage(int functionCode)
        {
            return _functionsDictionary.ContainsKey(functionCode);
        }
    }
}
