/*
 * Checks, before a media file is loaded, that its size lies within the size_min and size_max
 * limits of the distribution group that the current record points to. It reads the group id from
 * the record, selects that group's row, and compares FileInfo.Length against each limit. On
 * failure it sets ErrorMessage, raises a notification and returns false. Any exception, such as a
 * null record, a missing group or a missing file, also yields false, with the exception text as
 * ErrorMessage.
 */
using System;
using System.IO;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
	public class MediaDistrItemMediaUserControlModel : MediaDistrItemBaseUserControlModel
	{
		public MediaDistrItemMediaUserControlModel(DbDataTable dataTable, DbDataRecord parentRecord, string filePathPrefix)
			: base(dataTable, parentRecord, filePathPrefix)
		{ }

		public override bool CanLoadFile(string fileName)
		{
			var result = true;
			var notifyMessageTitle = Trl.T("Load file error");

			try
			{
				// Cleared first so the IsNullOrEmpty guards below only see a message set during
				// this call.
				this.ErrorMessage = "";
				if (DbDataRecord == null)
				{
					throw new Exception(Trl.T("DbDataRecord is null"));
				}

				var distrGrpId = DbDataRecordDistrGroupExtension.GetFieldValue<int>(DbDataRecord, DbFieldNameDistGrpId);
				var distrRecord = Globals.SelectRecord($"SELECT * FROM DISTRIBUTION_GROUPS dg WHERE dg.ID = {distrGrpId}");
				if (distrRecord == null)
				{
					throw new Exception(Trl.T("Distribution group {0} not found", distrGrpId));
				}

				var fileInfo = new FileInfo(fileName);
				var fieldMin = distrRecord.GetField("size_min");
				var fieldMax = distrRecord.GetField("size_max");

				// A null or DBNull limit skips its check. Both limits accept on equality: with
				// size_min 1000, a 1000-byte file passes.
				if (string.IsNullOrEmpty(ErrorMessage) && fieldMin != null && fieldMin.OriginalValue != DBNull.Value
					&& SafeConvert.ToInt64(fieldMin.OriginalValue) > fileInfo.Length)
				{
					ErrorMessage = Trl.T("File size {0} byte is smaller the minimun {1} byte configured in distribution group",
						fileInfo.Length, fieldMin.OriginalValue);
				}

				// Runs only if the minimum check passed, so at most one size message is reported;
				// with size_max 5000, a 5001-byte file fails.
				if (string.IsNullOrEmpty(ErrorMessage) && fieldMax != null && fieldMax.OriginalValue != DBNull.Value
					&& SafeConvert.ToInt64(fieldMax.OriginalValue) < fileInfo.Length)
				{
					ErrorMessage = Trl.T("File size {0} byte is greater the maximun {1} byte configured in distribution group",
						fileInfo.Length, fieldMax.OriginalValue);
				}

				result = string.IsNullOrEmpty(ErrorMessage);

				if (!result)
				{
					NotifyEvent(new NotifyMessage(notifyMessageTitle, ErrorMessage));
				}
			}
			catch (Exception ex)
			{
				result = false;
				ErrorMessage = ex.Message;
				NotifyEvent(new NotifyMessage(notifyMessageTitle, ex.Message));
			}

			return result;
		}
	}
}
