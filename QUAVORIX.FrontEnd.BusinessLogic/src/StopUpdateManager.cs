/*
 * Records in ad_till_update_status whether this till's automatic updates are permanently disabled,
 * as a 1 or 0 in stop_update_active keyed by till ID. Save builds one DbComplexRecord that pairs
 * an INSERT, for a till with no row yet, with an UPDATE that writes the same flag to an existing
 * row. It reports success as a boolean instead of throwing.
 */
using System;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Update.Components;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class StopUpdateManager : IStopUpdateManager
    {
        protected BLogic BL;
        protected QUAVORIX.Update.Components.Updater AppUpdater;

        public StopUpdateManager(BLogic bl, QUAVORIX.Update.Components.Updater appUpdater)
        {
            this.BL = bl;
            this.AppUpdater = appUpdater;
        }

        public bool Save()
        {
            try
            {
                int stopUpdateFlag = AppUpdater.AutoUpdatePermanentlyDisabled() ? 1 : 0;
                DbComplexRecord cr = new DbComplexRecord();
                // IMPORTANT : ignore INSERT key duplication (ErrorType 1) because an update
                // manager could have already created the record in the DB concurrently
                cr.IgnoredExceptions.Add(DbException.ErrorTypes.DuplicateKey);
                string pres = $"INSERT INTO ad_till_update_status (till_ID , stop_update_active) VALUES ({BL.DB.Till.ID},{stopUpdateFlag})";
                cr.PreStatements.Add(pres);
                string post = $"UPDATE ad_till_update_status SET stop_update_active = {stopUpdateFlag} WHERE till_ID = {BL.DB.Till.ID}";
                cr.PostStatements.Add(post);
                this.BL.DB.InsertComplexRecord(cr);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a database error other than the ignored duplicate key, is
                // logged and turned into a false return.
                Trace.LogException(ex);
            }
            return false;
        }
    }
}
