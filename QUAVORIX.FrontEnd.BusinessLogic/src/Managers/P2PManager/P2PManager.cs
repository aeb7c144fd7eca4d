/*
 * Pulls a fresh local database from peers and controls whether this till stays in the peer
 * network. RequestLocalDatabaseP2P waits for the MSP connection and asks it for the newest
 * database. ReplaceLocalDbP2P then receives that database in GZip parts, appends them to a
 * temporary sqlite file and, on the last part, checks its CRC before swapping the live database.
 * tillTransmittingP2P and lastTransmitP2P let only one source till send at a time.
 * lastForcedP2PConnDisc limits the connect and disconnect toggles to one every 15 seconds between
 * them.
 */
using System;
using System.IO;
using System.Threading;
using QUAVORIX.Compression;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.P2PManager
{
    public sealed class P2PManager: IP2PManager
    {
        #region fields

        private readonly IConfigurationRepository _cr;
        private readonly IMsgBoxManager _mbm;
        private bool stopP2PForPause = false;
        private bool forceP2POffline = false;
        
        /// <summary>
        /// ID of the till whose transfer is in progress, where 0 means none; it is released after
        /// the last part or on an exception.
        /// </summary>
        private volatile int tillTransmittingP2P = 0;
        private DateTime lastTransmitP2P;
        /// <summary>
        /// Starts at construction time, so connect and disconnect are both refused for the first 15
        /// seconds.
        /// </summary>
        private DateTime lastForcedP2PConnDisc = DateTime.Now;

        #endregion

        #region properties
        
        public bool StopP2PForPause
        {
            get => stopP2PForPause;
            set => stopP2PForPause = value;
        }
        public bool ForceP2POffline
        {
            // Reads true while paused even if the flag itself is false, so setting it false does
            // not end a pause.
            get => forceP2POffline || StopP2PForPause;
            set => forceP2POffline = value;
        }

        #endregion

        #region constructor
        
        public P2PManager(IConfigurationRepository cr, IMsgBoxManager mbm)

        {   
            _cr = cr; 
            _mbm = mbm;
        }
        
        #endregion
        
        #region public methods
        
        public bool RequestLocalDatabaseP2P(BLogic bl)
        {
            // There is nothing to request without till configuration, when MaxDatabaseAge is 0, or
            // on a mobile device.
            if ((_cr.Till == null) || (_cr.Till.MaxDatabaseAge == 0) || (bl.NodeType == MSPNodeType.MobileDevice))
                return false;

            // wait for the clock thread to create the MSP-Connection,
            // if it has not yet been done...
            if (bl.MSP == null)
            {
                int numTries = 0;
                // Since numTries is pre-incremented, this sleeps at most 99 times at 100 ms, about
                // 9.9 seconds, before giving up.
                while((bl.MSP == null) && (++numTries < 100))
                    Thread.Sleep(100);
                if (bl.MSP == null)
                    return false;
                // A connection that only just appeared gets a further 10 seconds before it is
                // used.
                Thread.Sleep(10000);
            }
                
            return bl.MSP.GetNewestLocalDB();
        }

        public bool ReplaceLocalDbP2P(BLogic bl, Transaction transaction, DateTime fileTimestamp, byte[] data, long startPosition, int partNum, int numParts, uint fileCrc, int sourceTillID, string lockKey)
        {
            // A different till's transfer blocks this one only if its last part arrived under 15
            // seconds ago; an older transfer counts as abandoned and is taken over.
            if (tillTransmittingP2P != 0 && tillTransmittingP2P != sourceTillID)
            {
                if ((DateTime.Now - lastTransmitP2P).TotalSeconds < 15)
                {
                    Trace.Trc("ReplaceLocalDbP2P : Replace already in course with till ID : {0} last transmit data : {1}", tillTransmittingP2P, lastTransmitP2P);
                    return false;
                }
            }
            tillTransmittingP2P = sourceTillID;
            lastTransmitP2P = DateTime.Now;
            bool result = true;
            try
            {
                // Remove partial file if it is from a previous transmission session
                FileInfo fi = new FileInfo(bl.DBM.TmpSqliteFileName);
                if (fi.Exists)
                {
                    // An existing partial file is kept only if this part continues it exactly. For
                    // example, a file of 4096 bytes with startPosition 4096 is appended to; a
                    // startPosition of 0 or any other offset deletes the file first.
                    if (startPosition == 0 || fi.Length != startPosition)
                        File.Delete(bl.DBM.TmpSqliteFileName);
                }

                // add the data to local partial file, then decompress it
                CompressionHelper.GZipArrayToFile(data, bl.DBM.TmpSqliteFileName, startPosition > 0);
                
                fi = new FileInfo(bl.DBM.TmpSqliteFileName);
                // Verification and the swap happen only when partNum equals numParts; the earlier
                // parts keep the transfer slot.
                if (partNum == numParts)
                {
                    // this is last part from the server, switch to new database...
                    // => create the tmp lock file to signal the replacement code that the db file is complete
                    FileHelper.WriteLockFile(bl.DBM.TmpLockFileName, lockKey);
                    Crc32 crc = new Crc32();
                    // The checksum covers the whole assembled file and is compared with the
                    // sender's fileCrc.
                    crc.Update(bl.DBM.TmpSqliteFileName);
                    if (crc.Value == fileCrc)
                    {   
                        // Gives the new file the source's timestamp, so its age follows the
                        // sender's copy.
                        fi.LastWriteTime = fileTimestamp;
                        // Up to five replacement attempts are made, stopping at the first that
                        // succeeds.
                        for (int k = 0; k < 5; k++)
                        {
                            if (bl.DBM.ReplaceLocalDb(bl, transaction))
                            {
                                // exit if DataDefinition is already assigned, otherwise load configuration
                                if (transaction != null && transaction.HasDataDefined) break;
                                bl.DB.LoadConfiguration(ref transaction);
                                break;
                            }
                        }
                    }
                    else
                    {
                        File.Delete(bl.DBM.TmpLockFileName);
                        result = false;
                    }

                    // Releases the slot after the last part, whether or not the CRC matched.
                    tillTransmittingP2P = 0;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Cannot write downloaded sqlite file");
                // On any error it pauses 1 second, frees the slot for other senders and reports
                // false.
                Thread.Sleep(1000);
                tillTransmittingP2P = 0;
                result = false;
            }
            
            // Runs after every call that gets past the busy check, including failed and non-final
            // parts.
            if (bl.NodeType == MSPNodeType.Server) 
                bl.MSP.SendRegistrationMessageImmediate(); //Notify once about possible fallback of clients to database.sqlite

            return result;
        }
        
        public void ConnectToP2P(bool skipMessages)
        {
            // Shares its 15-second throttle with ForceDisconnectionFromP2P, since both compare and
            // update the same timestamp.
            if (DateTime.Now > lastForcedP2PConnDisc.AddSeconds(15))
            {
                Trace.Trc("ConnectToP2P - ForceP2POffline: false. Till return into network P2P after function 915");
                ForceP2POffline = false;
                lastForcedP2PConnDisc = DateTime.Now;
                if (!skipMessages)
                {
                    _mbm.MsgInfo(Trl.T("Operation in progress, please wait one minute."), 15);
                }
            }
            else 
            {
                if (!skipMessages)
                {
                    _mbm.MsgInfo(Trl.T("Please wait one minute before use this function."), 15);
                }
            }
        }
        
        public void ForceDisconnectionFromP2P(bool skipMessages)
        {
            if (DateTime.Now > lastForcedP2PConnDisc.AddSeconds(15))
            {
                Trace.Trc("DisconnectFromP2P - ForceP2POffline: true. From now on, till won't return into network P2P only with function 916 or at the restart");
                // Stays true until ConnectToP2P clears it; a pause can still force offline
                // independently of it.
                ForceP2POffline = true;
                lastForcedP2PConnDisc = DateTime.Now;
                if (!skipMessages)
                {
                    _mbm.MsgInfo(Trl.T("Operation in progress, please wait one minute."), 15);
                }
            }
            else
            {
                if (!skipMessages)
                {
                    _mbm.MsgInfo(Trl.T("Please wait one minute before use this function."), 15);
                }
            }
        }

        #endregion
    }
}
