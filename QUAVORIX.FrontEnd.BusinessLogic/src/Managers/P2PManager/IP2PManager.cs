using System;
using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.P2PManager;
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.P2PManager
{
    /// <summary>
    /// Interface for the P2P Connection Manager
    /// </summary>
    public interface IP2PManager
    {
        #region General
        /// <summary>
        /// Connect the Terminal to the P2P
        /// </summary>
        /// <param name="skipMessages"></param>
        void ConnectToP2P(bool skipMessages);

        /// <summary>
        /// Force disconnection from the P2P
        /// </summary>
        /// <param name="skipMessages"></param>
        void ForceDisconnectionFromP2P(bool skipMessages);
        #endregion

        #region LocalDB
        /// <summary>
        /// Requests the local DB from P2P
        /// </summary>
        /// <param name="bl"></param>
        bool RequestLocalDatabaseP2P(BLogic bl);

        /// <summary>
        /// Replace the local Database P2P
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="fileTimestamp"></param>
        /// <param name="data"></param>
        /// <param name="startPosition"></param>
        /// <param name="partNum"></param>
        /// <param name="numParts"></param>
        /// <param name="fileCrc"></param>
        /// <param name="sourceTillID"></param>
        /// <param name="lockKey"></param>
        /// <returns></returns>
        bool ReplaceLocalDbP2P(BLogic bl, Transaction transaction, DateTime fileTimestamp, byte[] data, long startPosition, int partNum, int numParts, uint fileCrc, int sourceTillID, string lockKey);
        #endregion

        #region Properties

        /// <summary>
        /// Property to Stop the Automatic P2P Discovery (ForceP2POffline == true) or when (ForceP2POffline == false) to start
        /// </summary>
        bool ForceP2POffline { get; set; }

        /// <summary>
        /// Flag to Stop the P2P Connection from anywhere, when Angular App is stacked after SalePoint initialization
        /// </summary>
        bool StopP2PForPause { get; set; }

        #endregion
    }

}
