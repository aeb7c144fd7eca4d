using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies
{
    /// <summary>
    /// Interface that defines functionality concerning management of subsidies within the system.
    /// </summary>
    public interface ISubsidyManagement : IPersistableSubsidiesRepository, ICustomerSubsidiesRepository, IEnumerable<DbSubsidy>, ICloneable, IScalablePeriodManagement
    {
        #region Methods
        /// <summary>
        /// It returns a TransSubsidy object that contains information about the best subsidy discount for that customer.
        /// It will also involve, if it is necessary, other data structures:
        /// - a TransCustomer
        /// - a TransSubsidyPayment if there is a prepaid amount, plus the corresponding TransPayment.
        /// 
        /// Only one TransCustomer object at a time can be existing, so if a previous TransCustomer object exist for that customer,
        /// it will be used for the subsidy application. Also references will be used. This behaviour also occurs with the corresponding TransSubsidyPayment object.
        /// 
        /// Always the transaction will be asked for getting previously used subsidies.
        /// If there is a TransSubidy that corresponds with that customer number and subsidy, instead of applying a new subsidy with the method, an ApplySubsidy from the existing TransSubsidy is done.
        /// </summary>
        /// <param name="numPassages">The number of passages that are about to be done</param>
        /// <param name="allowPromptAmount">If military, can't be prompted</param>
        /// <param name="suspendedTransaction">If non null the previously suspended transaction that needs to be reprinted.</param>
        /// <returns>The TransSubsidy that correspond to the current discount on passages for that customer</returns>
        TransSubsidy ApplySubsidy(int numPassages = 1, bool allowPromptAmount = true, byte[] suspendedTransaction = null);

        /// <summary>
        /// Kept only for existing callers; use the overload returning TransSubsidy.
        /// </summary>
        [Obsolete("From version 7.2")]
        bool ApplySubsidy(TransSubsidy ts, int numPassages, decimal cardAmountUsed, bool allowPromptAmount);

        /// <summary>
        /// Restores an active subsidy from a retrieved transaction, bound to the retrieved
        /// customer.
        /// </summary>
        void ActivateFromRetrievedTransaction(TransSubsidy newSubsidy, TransCustomer retrievedCustomer);


        //---------------------------------
        //Properties
        //---------------------------------
        DbCustomer Customer { get; }

        /// <summary>
        /// ES: Devuelve la mejor subvencion para el cliente.
        /// IT: Ritorna la migliore sovvenzione per il cliente.
        /// </summary>
        DbSubsidy BestSubsidy { get; }

        /// <summary>
        /// It returns the current TransCustomer object.
        /// </summary>
        TransCustomer MyTransCustomer { get; set; }

        /// <summary>
        /// It returns the current TransSubsidy object.
        /// </summary>
        TransSubsidy MyTransSubsidy { get; }

        /// <summary>
        /// Transaction to which the current subsidy belongs.
        /// </summary>
        Transaction MyOwnerTransaction { get; }

        #endregion
    }
}
