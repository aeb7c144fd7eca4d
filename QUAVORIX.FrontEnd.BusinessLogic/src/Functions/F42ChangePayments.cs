/*
 * Changes the payments of a stored transaction the operator enters by number. It passes function
 * number 42 and a ChangePaymentsDeleteResume object to F4xBase. It also supplies the
 * ChangePayments permission, the prompt text and a check that rejects parameter 0.
 */
using Newtonsoft.Json;
using System;

using QUAVORIX.Core.DataClasses;

using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;



namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F42ChangePayments : F4xBase
    {
        /// <summary>
        /// Uses ChangePaymentsDeleteResume for the delete/resume workflow.
        /// </summary>
        internal F42ChangePayments(BLogic bl, int functionParameter) : base(bl, 42, functionParameter, new ChangePaymentsDeleteResume(bl))
        {
        }

        /// <summary>
        /// Parameter 0 (delete transaction) is rejected with a warning; any other value is
        /// accepted.
        /// </summary>
        protected override bool IsFunctionParameterValid()
        {
            // Any nonzero value passes this check, including a negative one.
            if (_functionParameter == 0)
            {
                _bl.MsgWarning(
                    Trl.T("Function \"F42-Change transaction payments\" with parameter\n \"Delete transaction\" is no longer available.\nPlease use this function with \"Void transaction\" parameter."), 
                    Int32.MaxValue);

                return false;
            }

            return true;
        }

        protected override string _functionTillPermission
        {
            get
            {
                return "ChangePayments";
            }
        }

        /// <summary>
        /// The prompt is translated on every read, and the \n splits it over two lines.
        /// </summary>
        protected override string _messageGetTransaction { get { return Trl.T("Enter number of\ntransaction to modify."); } }
    }
}
