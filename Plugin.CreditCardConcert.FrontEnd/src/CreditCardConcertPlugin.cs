/*
 * Just before a credit card operation, this stamps the authorization data with the operator code
 * and, when a transaction is open, its table, client and loyalty card codes. Register must run
 * first, because the handler reads the business logic object that it stores.
 */
namespace Plugin.CreditCardConcert.FrontEnd
{
    using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
    using QUAVORIX.FrontEnd.BusinessLogic;
    using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

    public class CreditCardConcertPlugin : IPlugin
    {
        private BLogic _bl;

        public void Register(QUAVORIX.FrontEnd.BusinessLogic.BLogic BL, QUAVORIX.FrontEnd.BusinessLogic.Plugins.PluginManager PM)
        {
            // Stored before subscribing, so the handler always has a business logic object when
            // the event fires.
            _bl = BL;
            PM.OnBeforeCreditCardOperation += new QUAVORIX.FrontEnd.BusinessLogic.Plugins.BeforeCreditCardOperationEvent(PM_OnBeforeCreditCardOperation);
        }

        void PM_OnBeforeCreditCardOperation(CreditCardAuthorization authorizationData, bool isVoid)
        {
            // Set whether or not a transaction is open.
            authorizationData["OperatorId"] = _bl.CurrentOperator.Code;
            // With no transaction, or no table or customer on it, those keys are not written at
            // all rather than set to empty values.
            if (_bl.CurrentTransaction != null)
            {
                if (_bl.CurrentTransaction.Table != null) 
                {
                    authorizationData["TableNumber"] = _bl.CurrentTransaction.Table.Table.Code;
                }
                if (_bl.CurrentTransaction.Customer != null)
                {
                    authorizationData["ClientNumber"] = _bl.CurrentTransaction.Customer.Data.Code;
                }
                if (_bl.CurrentTransaction.Customer != null)
                {
                    authorizationData["LoyaltyCardNumber"] = _bl.CurrentTransaction.Customer.Data.CardNum;
                }
            }
        }
    }
}
