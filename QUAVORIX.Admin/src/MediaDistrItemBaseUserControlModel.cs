/*
 * Wraps one media record of a distribution group and moves its file between the local machine and
 * a front-end distribution server. LoadFile fills the record from a file the user picked and marks
 * it local. SaveExtraRecordData later uploads that file under a generated name into a remote
 * folder built from the path prefix and the parent key, and deletes the remote file it replaces.
 * DownloadFile pulls the remote copy into a temp folder, which CleanUpTempPath empties. SetField
 * creates the record and adds it to the shared table on the first write, so most other members
 * expect DbDataRecord to be set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using QUAVORIX.Admin.Components;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Server.FileDistributionManager;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public class MediaDistrItemBaseUserControlModel : IMediaDistrItemBaseUserControlModel, IListableItemModel
    {
        #region static
        public static string DbFieldNameSysParamsFilePrefix = "DISTR_GROUP_FILE_PREFIX";
        public static string SysParamsFilePrefixDefaultName = "Default";

        public static string DbFieldNameDistGrpId = "DISTRIBUTION_GROUP_ID";        
        public static string DbFieldNameIsDefault = "IS_DEFAULT";
        public static string DbFieldNameOriginalFileName = "ORIGINAL_FILENAME";        
        public static string DbFieldNameAssignedFilename = "ASSIGNED_FILENAME";        
        public static string DbFieldNameOriginalFileCrc = "FILE_CRC";        
        public static string DbFieldNameOriginalFileSize = "FILE_SIZE";
        public static string DbFieldNameIsValid = "IS_VALID";

        /// <summary>
        /// Lookup fields written next to the stored columns: ISLOCAL_LOOKUP tells whether
        /// FILE_PATH_LOOKUP is the user's source folder or the temp download folder.
        /// </summary>
        public static string IsLocal = "ISLOCAL_LOOKUP";
        public static string FilePath = "FILE_PATH_LOOKUP";

        public static List<string> FileExtensionsText = new List<string>() { "txt"};
        public static List<string> FileExtensionsImage = new List<string>() { "bmp", "png", "jpg","jpeg" };
        public static List<string> FileExtensionsVideo = new List<string>() { "wmv","mpg","avi", "mp4"};


        /// <summary>
        /// GetFileExtension casts media_type_id read from AD_MEDIA_TYPE to this enum, so the values
        /// must match those IDs.
        /// </summary>
        public enum DistributionMediaTypeEnum : int
        {            
            None=0,
            Image=1,
            Video=2,
            File=3
        }
        #endregion                
                
        private DbDataTable _dataTable;
        private DbDataRecord _parentRecord;
        /// <summary>
        /// Root of the remote folder and part of the temp folder path; remote paths join it with
        /// the parent key padded to nine digits.
        /// </summary>
        private readonly string _filePathPrefix;

        public MediaDistrItemBaseUserControlModel() : base()
        {
        }

        public MediaDistrItemBaseUserControlModel(DbDataTable dataTable, DbDataRecord parentRecord, string filePathPrefix): base()
        {             
            _dataTable = dataTable;
            _parentRecord = parentRecord;
            _filePathPrefix = filePathPrefix;
        }

        public DbDataRecord DbDataRecord { get; private set; }

        #region Events
        public event NotifyMessage.NotifyMessageDelegate OnNotifyEvent;
        public event ListableEvent.CreateEventHandler OnCreateEvent;
        public event ListableEvent.ChangeEventHandler OnChangeEvent; 
        #endregion

        #region IListableItem

        public string ErrorMessage { get; set; }

        #endregion

        /// <summary>
        /// Checks the video list first, then image, then text. An unknown extension or an empty
        /// assigned name gives None, and a text extension gives File.
        /// </summary>
        public DistributionMediaTypeEnum MediaType
        {
            get
            {
                var mediaType = DistributionMediaTypeEnum.None;
                if ((DbDataRecord != null) && !string.IsNullOrEmpty(DbDataRecord.GetFieldValue<string>(DbFieldNameAssignedFilename)))
                {
                    FileInfo fileInfo = new FileInfo(DbDataRecord.GetFieldValue<string>(DbFieldNameAssignedFilename));
                    // The lists hold lower-case names without a dot, so the extension is lowered
                    // first, e.g. "PHOTO.JPG" gives "jpg".
                    var ext = fileInfo.Extension.Trim('.').ToLowerInvariant();
                    if (FileExtensionsVideo.Contains(ext))
                    {
                        mediaType = DistributionMediaTypeEnum.Video;
                    }
                    else if (FileExtensionsImage.Contains(ext))
                    {
                        mediaType = DistributionMediaTypeEnum.Image;
                    }
                    else if (FileExtensionsText.Contains(ext))
                    {
                        mediaType = DistributionMediaTypeEnum.File;
                    }
                }
                return mediaType;
            }
        }

        /// <summary>
        /// Needs a loaded record. After LoadFile this is the user's original file; after
        /// DownloadFile it is the assigned name inside the temp folder.
        /// </summary>
        public string LocalFullFileName
        {
            get
            {
                var isLocal = DbDataRecord.GetFieldValue<bool>(IsLocal);
                return Path.Combine(DbDataRecord.GetFieldValue<string>(FilePath), isLocal ? DbDataRecord.GetFieldValue<string>(DbFieldNameOriginalFileName) : DbDataRecord.GetFieldValue<string>(DbFieldNameAssignedFilename));
            }
        }

        public virtual bool CanLoadFile(string fileName)
        {
            return true;
        }

        public virtual void LoadFile(string fileName)
        {
            var fInfo = new FileInfo(fileName);
            Crc32 crc = new Crc32();
            crc.Update(fileName);

            SetField(IsLocal, true);
            SetField(FilePath, fInfo.DirectoryName);
            SetField(DbFieldNameOriginalFileName, fInfo.Name);
            SetField(DbFieldNameOriginalFileSize, fInfo.Length);
            // The modulo keeps the stored checksum below 999999999, so DownloadFile can read it
            // back as an int; for example, a value of 3000000000 is stored as 3.
            SetField(DbFieldNameOriginalFileCrc, crc.Value % 999999999);
            // A new GUID in front of the original name keeps server names apart when two items use
            // the same file, e.g. "{guid}$$logo.png".
            SetField(DbFieldNameAssignedFilename, string.Format("{0}$${1}", Guid.NewGuid(),fInfo.Name));
        }

        public virtual void LoadExtraRecordData(DbDataRecord dataRecord)
        {
            DbDataRecord = dataRecord;
        }

        /// <summary>
        /// Marks the record remote and points it at the temp folder before fetching, so
        /// LocalFullFileName gives the temp target; returns true only for an Ok result.
        /// </summary>
        public bool DownloadFile()
        {
            SetField(IsLocal, false);
            SetField(FilePath, GetTempPath());
            // A foreign key of 42 with prefix "Default" gives "Default\000000042".
            // SaveExtraRecordData, DeleteExtraRecordData and ExistsRemoteFile build the same path,
            // so all of them must use the same format.
            var path = $@"{_filePathPrefix}\{DbDataRecord[_dataTable.ForeignKeyField]:000000000}";
            var fileName = DbDataRecord.GetFieldValue<string>(DbFieldNameAssignedFilename);
            var crc = DbDataRecord.GetFieldValue<int>(DbFieldNameOriginalFileCrc);
            var size = SafeConvert.ToInt64(DbDataRecord.GetFieldValue<string>(DbFieldNameOriginalFileSize));
            var ret = DistributionClient.GetFile(Admin.FrontEndServer, LocalFullFileName, path, fileName, crc, size);
            return ret == DistributionClient.GetFileResults.Ok;
        }

        protected virtual bool NeedCleanupAssignedFile(DbDataRecord dataRecord)
        {
            // A changed assigned name means a newly loaded file replaced the old one, whose remote
            // copy then has to be removed.
            return dataRecord.FieldPresent(DbFieldNameAssignedFilename) && dataRecord.GetField(DbFieldNameAssignedFilename).Modified;
        }

        protected virtual void CleanupAssignedFile(DbDataRecord dataRecord, string remoteDirectory)
        {
            if (dataRecord.FieldPresent(DbFieldNameAssignedFilename))
            {
                // Takes OriginalValue, the name last saved, not the new one; an empty original
                // means there is no remote file to delete.
                var origFileName = SafeConvert.ToString(dataRecord.GetField(DbFieldNameAssignedFilename).OriginalValue);
                if (!string.IsNullOrEmpty(origFileName))
                {
                    DistributionClient.DeleteFile(Admin.FrontEndServer, remoteDirectory, origFileName);
                }
            }
        }

        public virtual void SaveExtraRecordData(DbDataRecord dataRecord)
        {
            var path = $@"{_filePathPrefix}\{dataRecord[_dataTable.ForeignKeyField]:000000000}";
            // Read before ReloadRecord, which only changes OriginalValue, so this is the new name
            // to upload.
            var fileName = dataRecord.GetFieldValue<string>(DbFieldNameAssignedFilename);

            // Brings the original assigned name in line with the database first, so the cleanup
            // below deletes the file the server actually holds.
            ReloadRecord(dataRecord);

            if (NeedCleanupAssignedFile(dataRecord))
            {
                CleanupAssignedFile(dataRecord, path);
            }

            var isLocal = dataRecord.GetFieldValue<bool>(IsLocal);
            var isDeleted = _dataTable.GetDeletedRecords().Contains(dataRecord);
            if (isLocal && (!isDeleted))
            {
                var fullFileName = Path.Combine(dataRecord.GetFieldValue<string>(FilePath), dataRecord.GetFieldValue<string>(DbFieldNameOriginalFileName));
                DistributionClient.SendFileResults retVal = DistributionClient.SendFileResults.OK;

                // With no assigned name nothing is sent and the result stays OK, so IS_VALID is
                // still set to 1.
                if (!string.IsNullOrEmpty(fileName))
                {
                    retVal = DistributionClient.SendFile(Admin.FrontEndServer, fullFileName, path, fileName);
                }

                if ((retVal == DistributionClient.SendFileResults.OK) && dataRecord.FieldPresent(DbFieldNameIsValid))
                {
                    dataRecord[DbFieldNameIsValid] = 1;

                }

                if (retVal != DistributionClient.SendFileResults.OK)
                {
                    NotifyEvent(new NotifyMessage(Trl.T("Warning"), Trl.T("Unble to save file {0}, error {1}", fileName, retVal)));
                }
            }


            // A deleted record that is not local has its remote file removed by its saved name.
            if (!isLocal && isDeleted)
            {
                CleanupAssignedFile(dataRecord, path);
            }
        }

        public void DeleteExtraRecordData(DbDataRecord dataRecord)
        {
            // Only records with a positive ID are handled; a new record created with ID -1 is
            // skipped.
            if ((dataRecord != null) && (_dataTable != null) && (dataRecord.ID > 0))
            {
                ReloadRecord(dataRecord);

                var origFilename = SafeConvert.ToString(dataRecord.GetField(DbFieldNameOriginalFileName).OriginalValue);
                var assignedFilename = SafeConvert.ToString(dataRecord.GetField(DbFieldNameAssignedFilename).OriginalValue);
                Trace.Trc("Deleting media record: orig:" + origFilename + ", assign:" + assignedFilename);

                // The record is removed from the table first; the remote file named by the
                // reloaded original value is deleted afterwards.
                _dataTable.DeleteRecord(dataRecord);
                var path = $@"{_filePathPrefix}\{dataRecord[_dataTable.ForeignKeyField]:000000000}";
                CleanupAssignedFile(dataRecord, path);
            }
        }

        public void Delete()
        {
            if (!IsEmpty)
            {
                _dataTable.DeleteRecord(DbDataRecord);
            }
        }

        public bool IsEmpty => DbDataRecord == null;

        /// <summary>
        /// Creates and registers a record on the first write, then raises OnChangeEvent after every
        /// write.
        /// </summary>
        public void SetField(string fieldName, object value)
        {
            if (DbDataRecord == null)
            {
                DbDataRecord = CreateNewDataRecord();
            }

            if (DbDataRecord != null)
            {
                DbDataRecord[fieldName] = value;
            }
            OnChangeEvent?.Invoke(this, fieldName);
        }

        /// <summary>
        /// Returns null instead of throwing when there is no record or the field is absent.
        /// </summary>
        public object GetField(string fieldName)
        {
            if ((DbDataRecord == null) || (!DbDataRecord.FieldPresent(fieldName)))
            {
                return null;
            }

            return DbDataRecord[fieldName];
        }

        public void CleanUpAction()
        {
            CleanUpTempPath();
        }

        /// <summary>
        /// Deletes only files directly in the temp folder. A failed delete is ignored so the
        /// remaining files are still tried.
        /// </summary>
        public void CleanUpTempPath()
        {
            DirectoryInfo di = new DirectoryInfo(GetTempPath());
            foreach (FileInfo file in di.GetFiles())
            {
                try
                {
                    file.Delete();
                }
                catch (Exception)
                {
                    //ignore
                }

            }
        }

        /// <summary>
        /// For an image group this gives "Image files |*.bmp;*.png;*.jpg;*.jpeg;" with the label
        /// translated. None, File and unknown types use the text list, and a group id with no row
        /// gives an empty string.
        /// </summary>
        public string GetFileExtension(int distrGrpId)
        {
            StringBuilder fileDialogFilter = new StringBuilder();
            var dataRecord = Globals.SelectRecord("SELECT mt.id media_type_id "
                + "FROM DISTRIBUTION_GROUPS dg "
                + "  JOIN AD_MEDIA_TYPE mt on mt.id = dg.ad_media_type_id"
                + $" WHERE dg.ID = {distrGrpId}");
            if (dataRecord != null)
            {
                var supportedExtensions = FileExtensionsText;
                var mediaType = (DistributionMediaTypeEnum)SafeConvert.ToInt32(dataRecord["media_type_id"]);
                switch (mediaType)
                {
                    case DistributionMediaTypeEnum.Image:
                        fileDialogFilter.Append(Trl.T("Image files"));
                        supportedExtensions = FileExtensionsImage;
                        break;
                    case DistributionMediaTypeEnum.Video:
                        fileDialogFilter.Append(Trl.T("Video files"));
                        supportedExtensions = FileExtensionsVideo;
                        break;
                    default:
                        fileDialogFilter.Append(Trl.T("Text files"));
                        break;
                }
                if (supportedExtensions.Count > 0)
                {
                    fileDialogFilter.Append(" |");
                }
                foreach (string ext in supportedExtensions)
                {
                    fileDialogFilter.Append($"*.{ext};");
                }
            }
            return fileDialogFilter.ToString();
        }

        /// <summary>
        /// Reads the system_parameters row and falls back to "Default" when the prefix is null or
        /// empty.
        /// </summary>
        public string GetPathPrefix()
        {
            var sysParams = Globals.SelectRecord("SELECT * FROM system_parameters");

            var filePrefix = sysParams.GetFieldValue<string>(DbFieldNameSysParamsFilePrefix);
            if (string.IsNullOrEmpty(filePrefix))
            {
                filePrefix = SysParamsFilePrefixDefaultName;
            }
            return filePrefix;
        }

        public bool ExistsRemoteFile()
        {
            var path = $@"{_filePathPrefix}\{DbDataRecord[_dataTable.ForeignKeyField]:000000000}";
            // A record with no assigned name is checked as an empty file name.
            var fileName = DbDataRecord.GetFieldValue<string>(DbFieldNameAssignedFilename) ?? "";
            return DistributionClient.ExistsRemoteFile(Admin.FrontEndServer, path, fileName);
        }

        #region Private/Protected
        /// <summary>
        /// Create a new record and add it to the data table
        /// </summary>
        protected DbDataRecord CreateNewDataRecord()
        {
            // ID -1 marks the record as unsaved, and IS_VALID stays 0 until an upload succeeds.
            // Without a parent record the foreign key is null. The new record is added to the
            // table and OnCreateEvent is raised.
            DbDataRecord= new DbDataRecord(_dataTable.DbTableName);
            DbDataRecord["ID"] = -1;
            DbDataRecord[_dataTable.ForeignKeyField] = _parentRecord?.ID;
            DbDataRecord[DbFieldNameIsValid] = 0;

            _dataTable.AddRecord(DbDataRecord);
            OnCreateEvent?.Invoke(this, this);
            return DbDataRecord;
        }

        protected string GetTempPath()
        {
            // For example, %TEMP%\Quavorix\Admin\Default\Images. The folder is created when needed
            // and is shared by every item with the same prefix.
            var tmpPath = Path.Combine(Path.GetTempPath(), "Quavorix", "Admin", _filePathPrefix, "Images");
            if (!Directory.Exists(tmpPath))
            {
                Directory.CreateDirectory(tmpPath);
            }
            return tmpPath;
        }

        protected virtual void ReloadRecord(DbDataRecord dataRecord)
        {
            // Only saved records are compared. Only the OriginalValue of the assigned name is
            // overwritten with the database value, and the current value the user set stays as it
            // is.
            if (dataRecord.FieldPresent("ID") && (dataRecord.ID>0))
            {
                var orig = Globals.SelectRecord($"SELECT * FROM distribution_groups_media WHERE ID = {dataRecord.ID}");

                if (orig != null)
                {
                    var field = dataRecord.GetField(DbFieldNameAssignedFilename);
                    var origField = orig.GetField(DbFieldNameAssignedFilename);
                    if ((field != null) && (origField!=null) && SafeConvert.ToString(origField.OriginalValue)!=SafeConvert.ToString(field.OriginalValue))
                    {
                        field.OriginalValue = origField.OriginalValue;
                    }
                }
            }
        }

        protected virtual void NotifyEvent(NotifyMessage msg)
        {
            OnNotifyEvent?.Invoke(this, msg);
        }
        #endregion
    }
}
