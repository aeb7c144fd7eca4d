/*
 * Keeps a signed, chained audit trail of till activity, and writes nothing unless the country is
 * FR and a till id has been found. Init stores the signature manager and the country. For FR it
 * then finds the till id and, when the local signature is still empty, reloads the local LastLogId
 * and LastLogSignature counters from the central audit_log table. Log signs each entry over the
 * previous signature, moves both counters forward in memory and inserts the record under the
 * current transaction GUID. WriteTransInterface adds trans_interfaces elements to an XML writer,
 * also only for FR.
 */
using System;
using System.Data;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.SharedData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;


namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public class AuditLogManager : IAuditLogManager
	{
		/// <summary>
		/// Assigned in Init before SyncLogCounters can make tillId nonzero, which is the only state
		/// in which Log uses it.
		/// </summary>
		private DigitalSignatureManager dsm;
		/// <summary>
		/// Defaults to FR and is overwritten by Init; it gates both Log and WriteTransInterface.
		/// </summary>
		private DbSystemParameters.CountryCodes country;
		private readonly BLogic BL;
		/// <summary>
		/// Stays 0 until SyncLogCounters finds it, and while it is 0 Log does nothing.
		/// </summary>
		private int tillId;

		public AuditLogManager(BLogic bl)
		{
			this.BL = bl;
			this.country = DbSystemParameters.CountryCodes.FR;
		}

		public void Init(DigitalSignatureManager digitalSignatureManager)
		{
			// Falls back to FR when BL, its database or the system parameters are null.
			this.Init(digitalSignatureManager, BL?.DB?.SystemParameters?.Country ?? DbSystemParameters.CountryCodes.FR);
		}

		public void Init(DigitalSignatureManager digitalSignatureManager, DbSystemParameters.CountryCodes countryCode)
		{
			this.dsm = digitalSignatureManager;
			this.country = countryCode;

			// Runs after both assignments, because the resync can write an entry through Log,
			// which reads dsm and country.
			this.SyncLogCounters(countryCode);
		}

		/// <summary>
		/// Copies the signature and client_log_id from the first row of a central audit_log query
		/// into the local counters. When a mismatch replaced a value that was already set, it logs
		/// an Accounting entry that carries the collected mismatch lines. The signature is compared
		/// first and then the id, and the flag returned by the id step decides.
		/// </summary>
		private void UpdateLocalCounters(DataTable result)
		{
			var lastLogSignature = result.Rows[0]["signature"].ToString();
			var lastLogId = Convert.ToInt32(result.Rows[0]["client_log_id"]);
			var info = string.Empty;
			var isInfoNeeded = UpdateLastLogSignature(lastLogSignature, false, ref info);
			isInfoNeeded = UpdateLastLogId(lastLogId, isInfoNeeded, ref info);
			if (isInfoNeeded == true)
			{
				BL.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd,
									   LogActivity.Accounting, info, BL.CurrentOperator?.ID,
									   BL.GetVersion(4));
			}
		}

		/// <summary>
		/// On a mismatch the local id is replaced, a line is added to info, and the result becomes
		/// whether the old id was nonzero. When the ids match, the incoming flag is returned
		/// unchanged. Example: local 0 and central 57 give false; local 40 and central 57 give
		/// true.
		/// </summary>
		private bool UpdateLastLogId(int lastLogId, bool isInfoNeeded, ref string info)
		{
			if (lastLogId != BL.DB.Counters.LastLogId)
			{
				isInfoNeeded = BL.DB.Counters.LastLogId != 0;
				info += string.Format("Incoherent LastLogId: {0} -> {1} \n", BL.DB.Counters.LastLogId, lastLogId);
				BL.DB.Counters.LastLogId = lastLogId;
			}
			return isInfoNeeded;
		}

		/// <summary>
		/// Follows the same pattern: on a mismatch the result is whether the old local signature
		/// was non-empty, and otherwise the incoming flag passes through.
		/// </summary>
		private bool UpdateLastLogSignature(string lastLogSignature, bool isInfoNeeded, ref string info)
		{
			if (lastLogSignature != BL.DB.Counters.LastLogSignature)
			{
				isInfoNeeded = BL.DB.Counters.LastLogSignature != string.Empty;
				info += string.Format("Incoerent Signature: {0} -> {1} \n", BL.DB.Counters.LastLogSignature,
									  lastLogSignature);
				BL.DB.Counters.LastLogSignature = lastLogSignature;
			}
			return isInfoNeeded;
		}

		public virtual void Log(long? transactionid, int? transNum, DateTime? transDate, LogActivityType activityType, LogActivity activity, string activityNote, int? operatorId, string softwareVersion)
		{
			if (tillId != 0 && this.country == DbSystemParameters.CountryCodes.FR)
			{
				var timeStamp = DateTime.Now;
				var lastLogSignature = this.BL.DB.Counters.LastLogSignature;
				var logId = BL.DB.Counters.LastLogId + 1;
				string stringToSign;
				// The previous signature is one of the signed fields, so each entry is chained to
				// the one before it. The exact signed text comes back in stringToSign and is
				// stored with the record.
				var signature = dsm.CalculateLogSignature(
					((int)activity).ToString(),
					activityNote,
					timeStamp.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture),
					operatorId.ToString(),
					this.tillId.ToString(),
					logId.ToString(),
					lastLogSignature,
					out stringToSign);
				string signatureExtract = dsm.GetSignatureExtract(signature);

				// Counters move forward before the record is built, so CreateAuditLog reads the
				// new id from BL.DB.Counters and the next call chains onto this signature.
				this.BL.DB.Counters.LastLogSignature = signature;
				this.BL.DB.Counters.LastLogId = logId;

				var auditLog = CreateAuditLog(transactionid, transNum, transDate, activityType, activity, activityNote,
											  operatorId, tillId, softwareVersion, timeStamp, lastLogSignature,
											  signature, signatureExtract, stringToSign);
				this.SaveLog(BL.GetCurrentTransactionGUID(), auditLog);
			}
		}

		private DbAuditLog CreateAuditLog(long? transactionid, int? transNum, DateTime? transDate,
										  LogActivityType activityType, LogActivity activity,
										  string activityNote, int? operatorId, int? tillId, string softwareVersion,
										  DateTime timeStamp, string lastLogSignature, string signature,
										  string signatureExtract, string stringToSign)
		{
			DbAuditLog auditLog = new DbAuditLog();
			auditLog.ClientSystemCode = tillId.ToString();
			// This already equals logId, because Log updated the counter before calling this
			// method.
			auditLog.ClientLogId = Convert.ToInt32(BL.DB.Counters.LastLogId);
			auditLog.TransactionId = transactionid;
			auditLog.TransNum = transNum;
			auditLog.TransDate = transDate;
			auditLog.CreationTimestamp = timeStamp;
			auditLog.ActivityType = activityType.ToString();
			auditLog.ActivityCode = ((int)activity).ToString();
			auditLog.ActivityDescription = activity.ToString();
			auditLog.ActivityNote = activityNote;
			auditLog.OperatorId = operatorId;
			auditLog.TillId = tillId;
			auditLog.SoftwareVersion = softwareVersion;
			auditLog.IsFirstSignature =
				string.IsNullOrEmpty(lastLogSignature)
					? OuiNon.NON.ToCharString()
					: OuiNon.OUI.ToCharString();
			auditLog.PreviousSignature = lastLogSignature;
			auditLog.Signature = signature;
			auditLog.SignatureExtract = signatureExtract;
			auditLog.SignedToken = stringToSign;
			return auditLog;
		}

		private void SaveLog(string transactionGuid, DbAuditLog auditLog)
		{
			this.BL.DB.InsertAuditLog(transactionGuid, auditLog);
		}

		/// <summary>
		/// Uses the loaded local till if there is one, otherwise asks the central database; returns
		/// 0 when there is no database object.
		/// </summary>
		private int GetTillId()
		{
			int id = 0;
			if (this.BL.DB != null)
			{
				if (this.BL.DB.Till != null)
				{
					id = this.BL.DB.Till.ID;
				}
				else
					id = GetTillIdFromCentralDB(id);
			}
			return id;
		}

		/// <summary>
		/// Returns the id it was given (0 from its only caller) when offline, when the till or shop
		/// code equals either the vending machine or the multi-till constant, when no row matches,
		/// or when any exception is traced.
		/// </summary>
		private int GetTillIdFromCentralDB(int id)
		{
			try
			{
				if (BL.DBM.Online)
				{
					if (this.BL.DBM.TillCode == DbAccessConstants.VendingMachineMagicNumber
						|| this.BL.DBM.TillCode == DbAccessConstants.MultiTillAppMagicNumber
						|| this.BL.DBM.ShopCode == DbAccessConstants.VendingMachineMagicNumber
						|| this.BL.DBM.ShopCode == DbAccessConstants.MultiTillAppMagicNumber)
					{
						return id;
					}

					string query = string
						.Format(
							"SELECT t.id tillId FROM tills t INNER JOIN shops s ON t.shop_id = s.id WHERE t.code = {0} AND s.code = {1}",
							SqlHelper.Quote(this.BL.DBM.TillCode), SqlHelper.Quote(this.BL.DBM.ShopCode));
					var result = this.BL.DB.CentralDbSelectDataTable(query);

					if (result != null && result.Rows.Count > 0)
					{
						id = SafeConvert.ToInt32(result.Rows[0]["tillId"]);
					}
				}
			}
			catch (Exception e)
			{
				Trace.Log(e.Message);
				return id;
			}

			return id;
		}

		/// <summary>
		/// The central lookup runs only when online and the local signature is empty. It takes the
		/// highest audit_log id for this till and loads that row's client_log_id and signature. A
		/// max id of 0, or no row, leaves the counters unchanged. Exceptions are traced and not
		/// rethrown.
		/// </summary>
		private void SyncLogCounters(DbSystemParameters.CountryCodes countryCode)
		{
			if (countryCode == DbSystemParameters.CountryCodes.FR)
			{
				try
				{
					// Assigned first, so a resync entry logged from UpdateLocalCounters already
					// has a till id.
					tillId = this.GetTillId();
					if (BL.DBM.Online && BL.DB.Counters.LastLogSignature == "")
					{
						string maxIdQuery =
							string.Format(
								"SELECT MAX(id) maxId FROM audit_log WHERE client_system_code = '{0}'", tillId);
						var maxIdResult = this.BL.DB.CentralDbSelectDataTable(maxIdQuery);
						int maxId = 0;
						if (maxIdResult != null && maxIdResult.Rows.Count > 0)
						{
							maxId = SafeConvert.ToInt32(maxIdResult.Rows[0]["maxId"]);
						}

						if (maxId != 0)
						{
							string resultQuery =
								$"SELECT client_log_id, signature FROM audit_log WHERE id = {maxId}";
							var result = this.BL.DB.CentralDbSelectDataTable(resultQuery);
							if (result != null && result.Rows.Count > 0)
							{
								UpdateLocalCounters(result);
							}
						}
					}
				}
				catch (Exception e)
				{
					Trace.LogException(e);
				}
			}
		}


		public void WriteTransInterface(XmlStringWriter xmlWriter, int? ownerHashCode, string messageType, string pluginName, string pluginMessage, DateTime? creationTimestamp = null)
		{
			// Blank or whitespace-only messages are dropped for every country.
			if (string.IsNullOrWhiteSpace(pluginMessage))
				return;

			if(this.country == DbSystemParameters.CountryCodes.FR && xmlWriter != null)
			{
				xmlWriter.WriteStartElement("trans_interfaces");
				if (ownerHashCode.HasValue)
					xmlWriter.WriteField("owner_hash_code", ownerHashCode.Value);
				if (creationTimestamp.HasValue)
					xmlWriter.WriteField("creation_timestamp", creationTimestamp);
				xmlWriter.WriteField("message_type", messageType);
				xmlWriter.WriteField("plugin_name", pluginName);
				xmlWriter.WriteField("plugin_message", pluginMessage);
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes neither owner_hash_code nor creation_timestamp.
		/// </summary>
		public void WriteTransInterface(XmlStringWriter xmlWriter, string messageType, string pluginName, string pluginMessage)
		{
			WriteTransInterface(xmlWriter, null, messageType, pluginName, pluginMessage, null);
		}
	}
}
