using System;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Tool used to create digital signatures for log-likable actions in BLogic and 
    /// to write log-likable records into the DB.
    /// </summary>
    public interface IAuditLogManager
    {
        #region INIT METHODS

        /// <summary>
        /// Must be called before Log or WriteTransInterface so a signature manager is available.
        /// </summary>
        void Init(DigitalSignatureManager digitalSignatureManager);


        /// <summary>
        /// Same as the single-argument Init, but also selects the country code, which may change
        /// how records are signed.
        /// </summary>
        void Init(DigitalSignatureManager digitalSignatureManager, DbSystemParameters.CountryCodes countryCode);

        #endregion

        /// <summary>
        /// Saves the most recent entry in the sign_LogActivity table with the input parameters
        /// 
        /// If logging fails, the etentually it triggers a Critical Shutdown
        /// This method actually writes to log_activity so it should not be used inside a try/catch that supresses logging failures.
        /// Please note that since this method always open and close its own connection, it cannot be wrapped inside nested transactions
        /// </summary>
        void Log(long? transactionid, int? transNum, DateTime? transDate, LogActivityType activityType, LogActivity activity, string activityNote, int? operatorId, string softwareVersion);

        /// <summary>
        /// Writes a plugin interface message into the XML writer; ownerHashCode ties the message to
        /// its owner, and a null creationTimestamp is left to the implementation.
        /// </summary>
        void WriteTransInterface(XmlStringWriter xmlWriter, int? ownerHashCode, string messageType, string pluginName, string pluginMessage, DateTime? creationTimestamp = null);

        /// <summary>
        /// Shorter overload without an owner or a creation timestamp.
        /// </summary>
        void WriteTransInterface(XmlStringWriter xmlWriter, string messageType, string pluginName, string pluginMessage);
    }
}
