/*
 * Event data carrying one Transaction, set in the constructor and still publicly settable.
 */
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager
{
    public class LoadedArgs : EventArgs
    {
        public Transaction Transaction { get; set; }

        public LoadedArgs(Transaction transaction)
        {
            this.Transaction = transaction;
        }
    }
}
