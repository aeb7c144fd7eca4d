using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization.XMLs;
using TableLockedInformation = QUAVORIX.Messaging.Tables.TableLockedInformation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Table requests between tills: each request is a synchronous message answered by the
    /// matching Process* handler of the remote till from its own table files.
    /// </summary>
    public partial class MessageServiceProcessor
    {
        private const int tableRequestTimeout = 5000;

        private IEnumerable<string> TableQueueAddresses(int? hallID = null)
            => MS.GetQueues(NodeType == MSPNodeType.Slave ? MSPNodeType.Server : MSPNodeType.Any, true, NodeType == MSPNodeType.Slave, hallID)
                .Select(q => q.DestinationIpAddress);

        private static string TableMessage(string rootName, params object[] namesAndValues)
        {
            var writer = new XmlStringWriter();
            writer.WriteStartElement(rootName);
            for (var i = 0; i + 1 < namesAndValues.Length; i += 2)
                writer.WriteElement((string)namesAndValues[i], namesAndValues[i + 1]);
            writer.WriteEndElement();
            return writer.ToString();
        }

        private XmlDocument AskTill(string message, string ipAddress, out string data)
        {
            data = null;
            if (!MS.SendSynchronousMessage(message, out string answer, ipAddress, tableRequestTimeout, false) || string.IsNullOrEmpty(answer))
                return null;
            var parts = SplitMessage(answer);
            if (parts.Count > 1)
                data = parts[1];
            var doc = new XmlDocument();
            doc.LoadXml(parts[0]);
            return doc;
        }

        /// <summary>The table files of the till: active (suspended) and deleted ones, by name.</summary>
        public XmlDocument RequestAllTables(string destinationIP)
        {
            try
            {
                return AskTill(TableMessage("request-all-tables"), destinationIP, out _);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return null;
            }
        }

        private void ProcessRequestAllTables(out string answer) => answer = TablesListAnswer(false);

        private string TablesListAnswer(bool withData)
        {
            var sm = BL.DBM.Suspensions;
            var writer = new XmlStringWriter();
            writer.WriteStartElement("tables");
            foreach (var file in sm.GetSuspensionFiles(sm.tablesRoot, SuspensionsManager.TablesFilePattern("*")))
                writer.WriteElement("active", Path.GetFileName(file));
            if (!withData)
                foreach (var file in sm.GetSuspensionFiles(sm.tablesDeletedRoot, SuspensionsManager.TablesFilePattern("*")))
                    writer.WriteElement("deleted", Path.GetFileName(file));
            writer.WriteEndElement();
            return writer.ToString();
        }

        /// <summary>The active tables of every till answering, one list without repeats.</summary>
        public string RequestAllTablesData(bool getFullInformation)
        {
            var names = new HashSet<string>();
            var message = TableMessage("request-all-tables-data", "full", getFullInformation);
            foreach (var address in TableQueueAddresses())
            {
                try
                {
                    var doc = AskTill(message, address, out _);
                    foreach (XmlNode node in doc?.DocumentElement?.SelectNodes("active") ?? (IEnumerable)new XmlNode[0])
                        names.Add(node.InnerText);
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
            }
            var writer = new XmlStringWriter();
            writer.WriteStartElement("tables");
            foreach (var name in names)
                writer.WriteElement("active", name);
            writer.WriteEndElement();
            return writer.ToString();
        }

        private void ProcessGetAllTablesData(XmlDocument doc, out string answer) => answer = TablesListAnswer(true);

        public string RequestTableData(DbSuspendedTable table, string destinationIP)
        {
            try
            {
                var message = TableMessage("request-table-data", "guid", table.GUID);
                return MS.SendSynchronousMessage(message, out string answer, destinationIP, tableRequestTimeout, false) ? answer : "";
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return "";
            }
        }

        private void ProcessGetTableData(XmlDocument doc, out string answer)
            => answer = BL.DBM.Suspensions.GetTableData(doc.DocumentElement?.SelectSingleNode("guid")?.InnerText);

        /// <summary>
        /// True when a till answered; the table is the first one found (name fields and data), or null.
        /// </summary>
        public bool RequestSuspendedTable(int tableID, int billNum, out DbSuspendedTable table, int? hallID = null)
        {
            table = null;
            var answered = false;
            var message = TableMessage("request-suspended-table", "table-id", tableID, "bill-num", billNum);
            foreach (var address in TableQueueAddresses(hallID))
            {
                try
                {
                    var doc = AskTill(message, address, out var data);
                    if (doc == null)
                        continue;
                    answered = true;
                    var file = doc.DocumentElement?.SelectSingleNode("file")?.InnerText;
                    if (string.IsNullOrEmpty(file))
                        continue;
                    table = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(file);
                    table.TransactionData = data;
                    return true;
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
            }
            return answered;
        }

        private void ProcessRequestSuspendedTable(XmlDocument doc, out string answer)
        {
            var root = doc.DocumentElement;
            var sm = BL.DBM.Suspensions;
            var files = sm.GetSuspensionFiles(sm.tablesRoot, SuspensionsManager.TablesFilePattern(
                Convert.ToInt32(root.SelectSingleNode("table-id").InnerText), Convert.ToInt32(root.SelectSingleNode("bill-num").InnerText)));
            var data = files.Length > 0 ? sm.ReadFile(files[0]) : null;
            answer = data == null ? "<table />"
                : TableMessage("table", "file", Path.GetFileName(files[0]))
                  + xmlSplitter + System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
        }

        /// <summary>The CRC of the table on the first till that has it, -1 when none has it, null when none answered.</summary>
        public long? IsTablePresent(string guid)
        {
            long? result = null;
            var message = TableMessage("is-table-present", "guid", guid);
            foreach (var address in TableQueueAddresses())
            {
                try
                {
                    var doc = AskTill(message, address, out _);
                    if (doc == null)
                        continue;
                    var crc = Convert.ToInt64(doc.DocumentElement?.SelectSingleNode("crc")?.InnerText ?? "-1");
                    if (crc != -1)
                        return crc;
                    result = -1;
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
            }
            return result;
        }

        private void ProcessIsTablePresent(XmlDocument doc, out string answer)
        {
            var sm = BL.DBM.Suspensions;
            var files = sm.GetSuspensionFiles(sm.tablesRoot, SuspensionsManager.TablesFilePattern(doc.DocumentElement?.SelectSingleNode("guid")?.InnerText));
            var crc = files.Length > 0 ? sm.ConvertFileNameToSuspendedTable(files[0]).DataCrc : -1;
            answer = TableMessage("table-present", "crc", crc);
        }

        /// <summary>True when a till reports the table locked for the given till; lockResult then holds the holder.</summary>
        public bool CheckTableLock(int? lockTillID, string tableGUID, int? hallID, ref TableLockedInformation lockResult)
        {
            var message = TableMessage("check-table-lock", "guid", tableGUID, "till-id", lockTillID ?? BL.DB.Till.ID);
            foreach (var address in TableQueueAddresses(hallID))
            {
                try
                {
                    var root = AskTill(message, address, out _)?.DocumentElement;
                    if (root == null || !Convert.ToBoolean(root.SelectSingleNode("locked")?.InnerText ?? "false"))
                        continue;
                    lockResult.IsLocked = true;
                    lockResult.WasDeleted = Convert.ToBoolean(root.SelectSingleNode("was-deleted")?.InnerText ?? "false");
                    lockResult.LockTillID = Convert.ToInt32(root.SelectSingleNode("lock-till-id")?.InnerText ?? "0");
                    lockResult.LockTillCode = root.SelectSingleNode("lock-till-code")?.InnerText;
                    lockResult.LockTillDescription = root.SelectSingleNode("lock-till-description")?.InnerText;
                    lockResult.LockOperatorCode = root.SelectSingleNode("lock-operator-code")?.InnerText;
                    lockResult.LockOperatorDescription = root.SelectSingleNode("lock-operator-description")?.InnerText;
                    lockResult.LockAdditionalKey = root.SelectSingleNode("lock-additional-key")?.InnerText;
                    return true;
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
            }
            return false;
        }

        private string ProcessCheckTableLock(Transaction transaction, XmlDocument doc)
        {
            var root = doc.DocumentElement;
            BL.DBM.Suspensions.IsTableLocked(root.SelectSingleNode("guid")?.InnerText, "", Convert.ToInt32(root.SelectSingleNode("till-id")?.InnerText ?? "0"), out var info);
            return TableMessage("table-lock-info", "locked", info.IsLocked, "was-deleted", info.WasDeleted,
                "lock-till-id", info.LockTillID, "lock-till-code", info.LockTillCode, "lock-till-description", info.LockTillDescription,
                "lock-operator-code", info.LockOperatorCode, "lock-operator-description", info.LockOperatorDescription,
                "lock-additional-key", info.LockAdditionalKey);
        }
    }
}
