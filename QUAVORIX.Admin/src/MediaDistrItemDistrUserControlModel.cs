/*
 * Extends the base media item with a url field. LoadFile clears the url after the base load.
 * SaveExtraRecordData resets IS_VALID to 0 when any field changed before calling the base save,
 * which sets it back to 1 only after a successful upload.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.FrontEnd.Server.FileDistributionManager;

namespace QUAVORIX.Admin
{
    public class MediaDistrItemDistrUserControlModel : MediaDistrItemBaseUserControlModel
    {
        #region Statics
        public static string DbFieldNameUrl = "url";
        #endregion

        #region View-/ModelManager/-Presenter

        public MediaDistrItemDistrUserControlModel(SharedData.DbData.DbDataTable dataTable, SharedData.DbData.DbDataRecord parentRecord, string filePathPrefix) : base(dataTable, parentRecord, filePathPrefix)
        {
        }

        #endregion

        #region DB-Operations        

        public override void LoadFile(string fileName)
        {
            base.LoadFile(fileName);
            SetField(DbFieldNameUrl, "");
        }

        public override void SaveExtraRecordData(SharedData.DbData.DbDataRecord dataRecord)
        {
            if (dataRecord.IsDataModified(null))
            {
                dataRecord[DbFieldNameIsValid] = 0;
            }

            base.SaveExtraRecordData(dataRecord);
        }

        protected override bool NeedCleanupAssignedFile(SharedData.DbData.DbDataRecord dataRecord)
        {
            var needCleanupAssignedFile = false;
            if (dataRecord.FieldPresent(DbFieldNameUrl))
            {
                // A changed url counts as replacing the media, so the previously uploaded remote
                // file is removed just as for a new assigned name.
                needCleanupAssignedFile = dataRecord.GetField(DbFieldNameUrl).Modified;
            }
            return needCleanupAssignedFile || base.NeedCleanupAssignedFile(dataRecord);
        }

        #endregion
    }
}
