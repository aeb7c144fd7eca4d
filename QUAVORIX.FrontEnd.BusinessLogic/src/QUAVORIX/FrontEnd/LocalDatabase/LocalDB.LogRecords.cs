using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Autofac;

using QUAVORIX.Core.Configuration;

using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;

using QUAVORIX.Serialization.XMLs;

using QUAVORIX.SharedData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;
#if WIN32
using QUAVORIX.Utilities.Win;
#endif //WIN32

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB :
        IDisposable,
        IArticleRepository,
        IDiscountRepository,
        IPaymentRepository,
        IPricelevelRepository,
        IPriceRepository,
        IShopRepository,
        IVisibilityRepository,
        ICustomerRepository,
        ICurrencyRepository,
        IVoucherRepository,
        IDigitalPaymentRepository,
        ICreditCardRepository,
        IOperatorsRepository,
        ICausalRepository
    {
        public void InsertActivityLog(string transactionGuid, DbActivityLog activity)
        {
            try
            {
                if (BL.Training)
                {
                    if (!((activity.ActivityType == DbActivityLog.ActivityTypes.Print && activity.FunctionCode == 910)  ||
                          (activity.ActivityType == DbActivityLog.ActivityTypes.Print && activity.FunctionCode == 911)  ||
                           activity.ActivityType == DbActivityLog.ActivityTypes.CashdeskOperation ||
                           activity.ActivityType == DbActivityLog.ActivityTypes.MasterDTO))
                        return;
                }

                List<LocalDBClassBase> otherData;
                BL.PM.BeforeInsertActivityLog(activity, out otherData);

                string baseDir = _dbm.DataToSendBaseDir + _dbm.ActivityLogDir;
                if (!Directory.Exists(baseDir)) Directory.CreateDirectory(baseDir);

                #region Tick generation
                lock (_lockTickGeneration)
                {
                    while (DateTime.Now.Ticks == lastActivityTick)
                        Thread.Sleep(offlineFilesSearchInterval);

                    lastActivityTick = DateTime.Now.Ticks;
                }
                #endregion // Tick generation

                string tempFile = string.Format(baseDir + lastActivityTick.ToString() + ".tmp");
                string dataFile = string.Format(baseDir + lastActivityTick.ToString() + ".xml");

                XmlStringWriter writer = new XmlStringWriter();
                writer.WriteStartElement("activitylog");
                writer.WriteStartElement("activity_log");

                System.Reflection.FieldInfo[] infos = activity.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                for (int i = 0; i < infos.Length - 1; i++)
                {
                    DbFieldAttribute fieldAttribute = (DbFieldAttribute)System.Attribute.GetCustomAttribute(infos[i], typeof(DbFieldAttribute));
                    if (fieldAttribute != null && !fieldAttribute.IsTemporary &&
                        fieldAttribute.FieldName.ToUpper() != "ID" && fieldAttribute.FieldName.ToUpper() != "GUID")
                    {
                        object fieldValue = LocalDBClassBase.GetFieldValueOrNull(infos[i].GetValue(activity), fieldAttribute);
                        if (fieldValue != DBNull.Value)
                        {
                            if (fieldValue.GetType().BaseType == typeof(Enum))
                                fieldValue = Convert.ToInt32(fieldValue);
                            writer.WriteField(fieldAttribute.FieldName, fieldValue);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(transactionGuid))
                    writer.WriteField("transaction_guid", transactionGuid);

                foreach (NonStandardField act in activity.OtherFields)
                    writer.WriteField(act.Name, act.Value);

                writer.WriteEndElement(); // activity_log

                if (otherData != null)
                {
                    foreach (LocalDBClassBase other in otherData)
                    {
                        if (string.IsNullOrEmpty(other.ExecuteSql))
                        {
                            writer.WriteStartElement(other.GetTableName());
                            if (!string.IsNullOrEmpty(other.GetReferenceField()))
                            {
                                writer.WriteAttribute("reference_field", other.GetReferenceField());
                            }

                            infos = other.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                            for (int i = 0; i < infos.Length - 1; i++)
                            {
                                DbFieldAttribute fieldAttribute = (DbFieldAttribute)System.Attribute.GetCustomAttribute(infos[i], typeof(DbFieldAttribute));
                                if (fieldAttribute != null && !fieldAttribute.IsTemporary &&
                                    fieldAttribute.FieldName.ToUpper() != "ID" && fieldAttribute.FieldName.ToUpper() != "GUID" && fieldAttribute.FieldName.ToUpper() != other.GetReferenceField().ToUpper())
                                {
                                    object fieldValue = LocalDBClassBase.GetFieldValueOrNull(infos[i].GetValue(other), fieldAttribute);
                                    if (fieldValue != DBNull.Value)
                                    {
                                        if (fieldValue.GetType().BaseType == typeof(Enum))
                                            fieldValue = Convert.ToInt32(fieldValue);
                                        writer.WriteField(fieldAttribute.FieldName, fieldValue);
                                    }
                                }
                            }
                            writer.WriteEndElement(); // other.TableName
                        }
                    }
                    foreach (LocalDBClassBase other in otherData)
                    {
                        if (!string.IsNullOrEmpty(other.ExecuteSql))
                        {
                            writer.WriteElement("execute", other.ExecuteSql);
                        }
                    }
                }

                writer.WriteEndElement(); // activitylog

                _dbm.WriteFile(tempFile, writer.ToString());
                File.Move(tempFile, dataFile);
                if (activity.ActivityType == DbActivityLog.ActivityTypes.MasterDTO)
                {
                    if (_dbm.Online || _dbm.OnlineSend)
                    {
                        SendMasterDetails(transactionGuid, _dbm.ActivityLogDir, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        public void InsertAuditLog(string transactionGuid, DbAuditLog log)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(param => InsertAuditLogBackground(transactionGuid, param), log);
        }

        private void InsertAuditLogBackground(string transactionGuid, object param)
        {
            bool isSetWrongParameter()
            {
                if (!(param is DbAuditLog) && param != null)
                {
                    Trace.Trc("InsertAuditLogBackground - Data passed as parameter is not DbAuditLog");
                    return true;
                }
                return false;
            }

            try
            {
                if (param == null || isSetWrongParameter())
                {
                    throw new ApplicationException("Parameter DbAuditLog must be set.");
                }
                var log = (DbAuditLog) param;
                Trace.Trc("InsertAuditLogBackground: Insert Audit log START");

                string baseDir = _dbm.DataToSendBaseDir + _auditLogDir;
                if (!Directory.Exists(baseDir))
                    Directory.CreateDirectory(baseDir);

                string archiveDir = AuditLogBaseDir + log.CreationTimestamp.ToString("yyyy-MM-dd");
                if (!Directory.Exists(archiveDir))
                    Directory.CreateDirectory(archiveDir);

                #region Tick generation
                long auditTick;
                lock (_lockTickGeneration)
                {
                    while (DateTime.Now.Ticks == lastAuditTick)
                        Thread.Sleep(offlineFilesSearchInterval);

                    lastAuditTick = DateTime.Now.Ticks;
                    auditTick = lastAuditTick;
                }
                #endregion // Tick generation

                string archiveFile = auditTick.ToString() + ".xml";
                string tempFile = string.Format(baseDir + auditTick.ToString() + ".tmp");
                string dataFile = string.Format(baseDir + archiveFile);

                XmlStringWriter writer = new XmlStringWriter();
                writer.WriteStartElement("auditlog");
                writer.WriteStartElement("audit_log");

                System.Reflection.FieldInfo[] infos = log.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

                Trace.Trc("InsertAuditLogBackground: Write standard fields START");
                for (int i = 0; i < infos.Length - 1; i++)
                {
                    DbFieldAttribute fieldAttribute = (DbFieldAttribute)System.Attribute.GetCustomAttribute(infos[i], typeof(DbFieldAttribute));
                    if (fieldAttribute != null && !fieldAttribute.IsTemporary &&
                        fieldAttribute.FieldName.ToUpper() != "ID" && fieldAttribute.FieldName.ToUpper() != "GUID")
                    {
                        object fieldValue = LocalDBClassBase.GetFieldValueOrNull(infos[i].GetValue(log), fieldAttribute);
                        if (fieldValue != DBNull.Value)
                        {
                            if (fieldValue.GetType().BaseType == typeof(Enum))
                                fieldValue = Convert.ToInt32(fieldValue);
                            writer.WriteField(fieldAttribute.FieldName, fieldValue);
                        }
                    }
                }
                Trace.Trc("InsertAuditLogBackground: Write standard fields END");

                writer.WriteEndElement(); // audit_log

                writer.WriteEndElement(); // auditlog

                Trace.Trc("InsertAuditLogBackground: Write file 1");
                _dbm.WriteFile(tempFile, writer.ToString());
                Trace.Trc("InsertAuditLogBackground: Write file 2");
                _dbm.WriteFile(archiveDir + Path.DirectorySeparatorChar + archiveFile, writer.ToString());
                
                Trace.Trc("InsertAuditLogBackground: Move file");
                File.Move(tempFile, dataFile);
                Trace.Trc("InsertAuditLogBackground: Save master details");
                if (_dbm.Online || _dbm.OnlineSend)
                {
                    SendMasterDetails(transactionGuid, _auditLogDir, true);
                }

                Trace.Trc("InsertAuditLogBackground: Insert Audit log END");
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        public void InsertDrinkDispenserError(DbDrinkDispenserError error)
        {
            try
            {
                string baseDir = _dbm.DataToSendBaseDir + _drinkDispenserErrorsDir;
                if (!Directory.Exists(baseDir))
                    Directory.CreateDirectory(baseDir);

                string tempFile = string.Format(baseDir + DateTime.Now.Ticks.ToString() + ".tmp");
                string dataFile = Path.ChangeExtension(tempFile, ".xml");

                Serializator.SerializeFile(tempFile, error);
                FileHelper.MoveWithRetry(_mbm, tempFile, dataFile, "InsertDrinkDispenserError");
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        public void InsertPluginRecord(DbGenericRecord record)
        {
            try
            {
                string baseDir = _dbm.DataToSendBaseDir + _complexRecordsDir;
                if (!Directory.Exists(baseDir))
                    Directory.CreateDirectory(baseDir);

                string tempFile = string.Format(baseDir + DateTime.Now.Ticks.ToString() + ".tmp");
                string dataFile = Path.ChangeExtension(tempFile, ".xml");

                Serializator.SerializeFile(tempFile, record);
                FileHelper.MoveWithRetry(_mbm, tempFile, dataFile, "InsertPluginRecord");
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        public void SavePluginMasterDetail(string data, string fileName)
        {
            var localPath = _dbm.DataToSendBaseDir + _pluginMasterDetailDir + _pluginMasterDetailDBSubDir + fileName;
            var sendPath = _dbm.DataToSendBaseDir + _pluginMasterDetailDir + _pluginMasterDetailToSendSubDir + fileName;
            _dbm.WriteFile(sendPath, data);
            _dbm.LastTransactionTransmission = DateTime.MinValue;
            _dbm.WriteFile(localPath, data);
        }

        public void SavePluginMasterDetail(LocalDBClassBase dbclass)
        {
            if (dbclass != null)
            {
                var data = dbclass.SerializeToXml();
                var tableName = dbclass.GetType().Name;
                var transactionTime = DateTime.Now;
                var file = string.Format("{0}\\{1} {2} #{3}.xml", transactionTime.ToString("yyyy-MM-dd"), tableName, transactionTime.ToString("HH-mm-ss"), 0);
                BL.DB.SavePluginMasterDetail(data, file);
            }
        }

        public void InsertComplexRecord(DbComplexRecord record)
        {
            InsertComplexRecord(record, false);
        }

        public void UpdateComplexRecord(DbComplexRecord record)
        {
            UpdateComplexRecord(record, false);
        }

        public void InsertComplexRecord(DbComplexRecord record, bool sendOffline)
        {
            try
            {
                if (_dbm.Online && !sendOffline)
                {
                    try
                    {
                        _dbm.Server.InsertComplexRecord(_dbm.DbAlias, record, true);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                        sendOffline = true;
                    }
                }
                else
                {
                    sendOffline = true;
                }
                if (sendOffline)
                {
                    string baseDir = _dbm.DataToSendBaseDir + _complexRecordsDir;
                    if (!Directory.Exists(baseDir))
                        Directory.CreateDirectory(baseDir);

                    string tempFile = string.Format(baseDir + DateTime.Now.Ticks.ToString() + ".tmp");
                    string dataFile = Path.ChangeExtension(tempFile, ".xml");

                    Serializator.SerializeFile(tempFile, record);
                    FileHelper.MoveWithRetry(_mbm, tempFile, dataFile, "InsertComplexRecord");
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        public void UpdateComplexRecord(DbComplexRecord record, bool sendOffline)
        {
            try
            {
                if (_dbm.Online && !sendOffline)
                {
                    try
                    {
                        _dbm.Server.UpdateComplexRecord(_dbm.DbAlias, record, true);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                        sendOffline = true;
                    }
                }
                else
                {
                    sendOffline = true;
                }
                if (sendOffline)
                {
                    string baseDir = _dbm.DataToSendBaseDir + _updateComplexRecordsDir;
                    if (!Directory.Exists(baseDir))
                        Directory.CreateDirectory(baseDir);

                    string tempFile = string.Format(baseDir + DateTime.Now.Ticks.ToString() + ".tmp");
                    string dataFile = Path.ChangeExtension(tempFile, ".xml");

                    Serializator.SerializeFile(tempFile, record);
                    FileHelper.MoveWithRetry(_mbm, tempFile, dataFile, "UpdateComplexRecord");
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        public void CalculateCardBalance(DateTime startDate, string transType, string cardNum)
        {
            var customer = _dbm.Server.GetCustomerByCardNum(_dbm.DbAlias, cardNum);
            if (customer != null)
            {
                CalcBalanceTransactionTypes sqlType = (CalcBalanceTransactionTypes)Enum.Parse(typeof(CalcBalanceTransactionTypes), transType, true);

                RecalcCustomer recalcCust = new RecalcCustomer();
                recalcCust.CardNum = cardNum;
                recalcCust.Description = customer.Description;

                _dbm.Server.CalculateCardBalance(_dbm.DbAlias, startDate, sqlType, recalcCust, false);
            }
        }

        public void SaveConfigurationLog(byte[] logData, string programVersion, DbTill loggedTill = null)
        {
            if (loggedTill == null)
            {
                loggedTill = Till;
            }

            if (_dbm.TillCode == DbAccessConstants.AdminMagicNumber ||
                _dbm.TillCode == DbAccessConstants.MultiTillAppMagicNumber ||
                _dbm.TillCode == DbAccessConstants.VendingMachineMagicNumber)
            {
                if (loggedTill == null || loggedTill.ID == 0)
                    return;
            }

            try
            {
                _dbm.Server.SaveConfigurationLog(_dbm.DbAlias, loggedTill.ID, programVersion, logData, BL.SystemTime);
            }
            catch (Exception ex)
            {
                _dbm.GoOffline(BL, ex);
            }
        }

        public InsertResult SaveMasterDetail(byte[] data)
        {
            try
            {
                return _dbm.Server.SaveMasterDetail(_dbm.DbAlias, data);
            }
            catch (Exception ex)
            {
                _dbm.GoOffline(BL, ex);
                return InsertResult.NoAttempt;
            }
        }

        public bool PresenceControlEnabled(out int presenceControlTemplateID)
        {
            int tillTemplateID = GetConvertedTillTemplateID();

            string sql = string.Format(
              @"SELECT COALESCE(secondary_data_id,0),1 FROM tilltpl_enhanced_keys WHERE till_template_id={0}
                AND function_num={1} AND data_id={2} UNION 
                SELECT COALESCE(secondary_data_id,0),3 FROM enhanced_popup_keys WHERE function_num={1} AND data_id={2} ORDER BY 2,1 DESC ",
              tillTemplateID, KeyData.KeyFunction, KeyData.FuncPresenceControl);

            object ret = ExecuteScalar(sql);

            if (BL.KFM?.IsKeyDisabled(new KeyData(KeyData.KeyFunction, KeyData.FuncPresenceControl)) == true)
            {
                ret = null;
            }

            if (ret != null)
            {
                presenceControlTemplateID = Convert.ToInt32(ret);
                return true;
            }
            else
            {
                presenceControlTemplateID = 0;
                return false;
            }
        }

        public bool IsKeyDefined(int keyType, ref int primaryParameter, out int secondaryParameter)
        {
            secondaryParameter = 0;
            string sql;
            var tillTemplateId = GetConvertedTillTemplateID();

            var requestedTemplate = SelectObject<DbTillTemplate>(
                "SELECT * FROM till_templates WHERE id = " + tillTemplateId, false);
            var inheritableLayersCondition =
                requestedTemplate != null && requestedTemplate.OwnerTemplateID != 0
                    ? $@"OR (till_template_id = {requestedTemplate.OwnerTemplateID} AND layer_num IN (
					SELECT layer_num FROM tilltpl_inheritable_layers 
					WHERE till_template_id = {requestedTemplate.OwnerTemplateID} AND is_inheritable = {(int)IsInheritable.IsInheritable}
				)) "
                    : "";
            var orderExpression = requestedTemplate?.OwnerTemplateID != 0 && tillTemplateId > requestedTemplate?.OwnerTemplateID
                ? "DESC"
                : "";
            if (primaryParameter != 0)
            {
                var primaryDataParameter = "AND data_id = " + primaryParameter + " ";
                sql = $@"
				SELECT 
					  COALESCE(data_id, {(int)TillTemplateConstants.TillTemplateNoDataID}) primaryData 
					, COALESCE(secondary_data_id, {(int)TillTemplateConstants.TillTemplateNoSecondaryDataID}) secondaryData
					, {(int)TillTemplateConstants.SortIdKeyFunctionsFirst} 
					, till_template_id
				FROM tilltpl_enhanced_keys 
				WHERE (till_template_id = {tillTemplateId} {inheritableLayersCondition}) AND function_num = {keyType} {primaryDataParameter}
				UNION 
				SELECT 
					  COALESCE(data_id, {(int)TillTemplateConstants.TillTemplateNoDataID}), COALESCE(secondary_data_id, {(int)TillTemplateConstants.TillTemplateNoSecondaryDataID})
					, {(int)TillTemplateConstants.SortIdPopupContentFirst}
					, till_template_id
				FROM enhanced_popup_keys 
				INNER JOIN (SELECT DISTINCT data_id inner_popup_id, till_template_id 
					FROM tilltpl_enhanced_keys WHERE (till_template_id = {tillTemplateId} {inheritableLayersCondition}) AND function_num = {KeyData.KeyPopupLayer}
				) ON (popup_layer_id = inner_popup_id)
				WHERE function_num = {keyType} {primaryDataParameter}
				ORDER BY 3, 4 {orderExpression}, 2, 1 DESC 
			";
            }
            else
            {
                sql = $@"
				SELECT 
					  COALESCE(data_id, {(int)TillTemplateConstants.TillTemplateNoDataID}) primaryData 
					, COALESCE(secondary_data_id, {(int)TillTemplateConstants.TillTemplateNoSecondaryDataID}) secondaryData
					, {(int)TillTemplateConstants.SortIdKeyFunctionsFirst} 
					, till_template_id
				FROM tilltpl_enhanced_keys 
				WHERE (till_template_id = {tillTemplateId} {inheritableLayersCondition}) AND function_num = {keyType} 
				UNION 
				SELECT 
					  COALESCE(data_id, {(int)TillTemplateConstants.TillTemplateNoDataID}), COALESCE(secondary_data_id, {(int)TillTemplateConstants.TillTemplateNoSecondaryDataID})
					, {(int)TillTemplateConstants.SortIdPopupContentFirst}
					, till_template_id
				FROM enhanced_popup_keys 
				INNER JOIN (SELECT DISTINCT data_id inner_popup_id, till_template_id 
					FROM tilltpl_enhanced_keys WHERE (till_template_id = {tillTemplateId} {inheritableLayersCondition}) AND function_num = {KeyData.KeyPopupLayer}
				) ON (popup_layer_id = inner_popup_id)
				WHERE function_num = {keyType} 
				ORDER BY 3, 4 {orderExpression}, 2, 1 DESC 
			";
            }
            var dr = SelectObject<DbGenericRecord>(sql, false);
            if (dr == null)
                return false;
            else
            {
                primaryParameter = SafeConvert.ToInt32(dr["primaryData"]);
                secondaryParameter = SafeConvert.ToInt32(dr["secondaryData"]);
                return true;
            }
        }

        public bool FinalDrawerCountForAnotherShiftEnabled(bool primary, DbTill.Types tillType)
        {
            int tillTemplateID = GetConvertedTillTemplateID();

            string sql = string.Format(
              @"SELECT COALESCE(secondary_data_id,0),1 FROM tilltpl_enhanced_keys WHERE till_template_id={0}
                AND function_num={1} AND data_id={2} AND secondary_data_id={3} UNION 
                SELECT COALESCE(secondary_data_id,0),3 FROM enhanced_popup_keys WHERE function_num={1} AND data_id={2} AND secondary_data_id={3} ORDER BY 2,1 DESC ",
              tillTemplateID, KeyData.KeyFunction, KeyData.FuncFinalDrawerCountForAnotherShift, primary ? 1 : 2);

            if (ExecuteScalar(sql) != null)
                return true;
            else
                return false;
        }

        public DbPresenceOperation GetLastPresenceOperation(int operatorID)
        {
            if (!_dbm.Online)
                return null;

            try
            {
                return _dbm.Server.GetLastPresenceOperation(_dbm.DbAlias, operatorID);
            }
            catch (Exception ex)
            {
                _dbm.GoOffline(BL, ex);
                return null;
            }
        }

        public void SavePresenceControlOperation(DbPresenceOperation operation)
        {
            bool saveOffline = true;
            if (_dbm.Online)
            {
                try
                {
                    int idPresenceOperation;
                    saveOffline = _dbm.Server.InsertPresenceOperation(_dbm.DbAlias, operation, out idPresenceOperation);
                }
                catch (Exception ex)
                {
                    _dbm.GoOffline(BL, ex);
                    saveOffline = true;
                }
            }

            if (saveOffline && !_dbm.Online)
            {
                Serializator mySerializator = new Serializator();
                string xmlData = mySerializator.SerializeToString(operation);
                string file = string.Format("{0}{1}{2}-{3}.xml", _dbm.DataToSendBaseDir, _presenceOperationsDir, operation.OperatorID, operation.Timestamp.Ticks);
                _dbm.WriteFile(file, xmlData);
            }
        }

        public DbTillTemplate GetTillTemplateByID(int templateID)
        {
            if (tillTemplates == null)
                return null;

            for (int i = 0; i < tillTemplates.Length; i++)
                if (tillTemplates[i].ID == templateID)
                    return tillTemplates[i];

            return null;
        }

        public DbRegion[] GetRegionTree(int regionID)
        {

            List<DbRegion> regions = new List<DbRegion>();
            try
            {
                while (regionID != 0)
                {
                    DbRegion region = SelectObject<DbRegion>(string.Format("SELECT * FROM regions WHERE id = " + regionID), false);
                    if (region == null) break;
                    bool isSaved = false;
                    foreach (DbRegion savedRegion in regions)
                    {
                        if (savedRegion.ID == region.ID)
                        {
                            isSaved = true;
                            break;
                        }
                    }
                    if (isSaved) break;
                    regions.Insert(0, region);
                    regionID = region.OwnerRegionID;
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e, "Database alias: " + _dbm.DbAlias);
            }
            return regions.ToArray();
        }

        public int[] GetDailyTransactionNums(string cardNum)
        {
            List<int> transNums = new List<int>();

            DateTime now = DateTime.Now;
            string DirName = DbTransactionsBaseDir + now.ToString("yyyy-MM-dd");

            if (Directory.Exists(DirName))
            {
                string[] files = Directory.GetFiles(DirName);
                foreach (string file in files)
                {
                    int transNum = AnalyzeTransactionFile(file, cardNum);
                    if (transNum != -1)
                        transNums.Add(transNum);
                }
            }

            return transNums.ToArray();
        }

        public int AnalyzeTransactionFile(string fileName, string cardNum)
        {
            XmlTextReader reader = new XmlTextReader(new StreamReader(fileName, Encoding.UTF8, false));
            reader.WhitespaceHandling = WhitespaceHandling.None;
            reader.XmlResolver = null;
            try
            {
#pragma warning disable RCS1250 // Use implicit/explicit object creation.

                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (reader.Name == "transactions")
                            {
                                int transNum = ProcessTransactionNum(reader, cardNum);
                                return transNum;
                            }
                            break;
                    }
                }
                return -1;
#pragma warning restore RCS1250 // Use implicit/explicit object creation.
            }
            finally
            {
                reader.Close();
            }
        }

        private int ProcessTransactionNum(XmlReader reader, string cardNum)
        {
            string cardNum2 = "***";
            int transNum = -1;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            string elementName = "";
                            string elementValue = "";
                            ParseElement(reader, ref elementName, ref elementValue);
                            switch (elementName)
                            {
                                case "card_num":
                                    cardNum2 = elementValue;
                                    if (transNum == -1) continue;
                                    if (cardNum2 == cardNum)
                                    {
                                        return transNum;
                                    }
                                    return -1;
                                case "trans_num":
                                    transNum = XmlConvert.ToInt32(elementValue);
                                    if (cardNum2 != "***")
                                    {
                                        if (cardNum2 == cardNum)
                                        {
                                            return transNum;
                                        }
                                        return -1;
                                    }
                                    continue;
                            }
                            continue;
                        }
                }
            }
            return -1;
        }

        private void ParseElement(XmlReader reader, ref string elementName, ref string elementValue)
        {
            elementName = reader.Name;
            if (elementName.StartsWith("_"))
            {
                elementName = elementName.Substring(1);
                reader.Read();
                elementValue = reader.Value;
            }
            else
            {
                if (reader.HasAttributes)
                {
                    reader.MoveToNextAttribute();
                    reader.Read();
                }
                elementValue = reader.Value;
            }
        }

        public void ResetCounters()
        {
            BL.MC.CountersReset(BL, Till.BillRcptRestartNum);
        }

        #region Counters
        public int GetCounterLastNum(int counterID, LocalCounters.CounterType counterType)
        {
            if (counterID == 0 || BL.Training)
            {
                switch (counterType)
                {
                    case LocalCounters.CounterType.Invoice:
                        return Counters.LastInvoiceNum;
                    case LocalCounters.CounterType.Receipt:
                        return Counters.LastReceiptNum;
                    case LocalCounters.CounterType.TransNum:
                        return Counters.LastTransNum;
                }
            }

            int counterValue;
            Counters.GetSharedCounterValue(counterID, out counterValue);
            return counterValue;
        }

        public void SetCounterLastNum(int counterID, LocalCounters.CounterType counterType, int counterValue)
        {
            if (counterID == 0 || BL.Training)
            {
                switch (counterType)
                {
                    case LocalCounters.CounterType.Invoice:
                        Counters.LastInvoiceNum = counterValue;
                        break;
                    case LocalCounters.CounterType.Receipt:
                        Counters.LastReceiptNum = counterValue;
                        break;
                    case LocalCounters.CounterType.TransNum:
                        Counters.LastTransNum = counterValue;
                        break;
                }
            }
            else
            {
                if (_dbm.Online)
                {
                    _dbm.Server.UpdateSharedCounterValue(_dbm.DbAlias, counterID, counterValue);
                    Trace.Log("Update shared counter with ID = {0}, Last Value = {1}, Online = {2}", counterID, counterValue, _dbm.Online);
                }
                Counters.SaveSharedCounterValue(counterID, counterValue, _dbm.Online);
                UpdateSharedCounterValue(counterID, counterValue);
                BL.MSP.SendSharedCounterValue(counterID, counterValue, _dbm.Online);
            }
        }

        public int GetCounterNextNum(int counterID, LocalCounters.CounterType counterType)
        {
            if (counterID == 0 || BL.Training)
            {
                switch (counterType)
                {
                    case LocalCounters.CounterType.Receipt:
                        {
                            return Counters.GetNextReceiptNum();
                        }
                    case LocalCounters.CounterType.Invoice:
                        {
                            return Counters.GetNextInvoiceNum();
                        }
                    case LocalCounters.CounterType.TransNum:
                        {
                            return Counters.GetNextTransNum();
                        }
                }
            }

            int result = int.MinValue;
            switch (counterType)
            {
                case LocalCounters.CounterType.Receipt:
                    {
                        result = Counters.GetReusedReceiptNum();
                        break;
                    }
                case LocalCounters.CounterType.Invoice:
                    {
                        result = Counters.GetReusedInvoiceNum();
                        break;
                    }
                case LocalCounters.CounterType.TransNum:
                    {
                        result = Counters.GetReusedTransNum();
                        break;
                    }
            }
            if (result != int.MinValue)
            {
                return result;
            }

            DbSharedCounter sharedCounter;
            bool retryPolicy;
            do
            {
                sharedCounter = null;
                retryPolicy = _dbm.Online;
            } while (!SelectCounter(counterID, ref sharedCounter, retryPolicy));

            if (sharedCounter != null)
            {
                Counters.SaveSharedCounterValue(sharedCounter.ID, sharedCounter.CounterValue, retryPolicy);
                SetCounterLastNum(0, counterType, sharedCounter.CounterValue);
                UpdateSharedCounterValue(sharedCounter.ID, sharedCounter.CounterValue);
                BL.MSP?.SendSharedCounterValue(sharedCounter.ID, sharedCounter.CounterValue, retryPolicy);
                Trace.Log("Next shared counter value is {0}", sharedCounter.CounterValue);
                return sharedCounter.CounterValue;
            }
            return -1;
        }

        #endregion //Counters
    }
}
