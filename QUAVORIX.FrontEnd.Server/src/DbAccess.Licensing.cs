/*
 * Gives the front-end server's remotable data-access object its licensing, file-distribution,
 * mail, shift-defragmentation and user-table-watch operations. Most methods either run SQL against
 * the database named by a dbAlias, through CreateCommand/CloseCommand or their own
 * GenericDbConnection, or pass their arguments on to DistributionServer, LicenseManager or the
 * injected license service manager. License data moves in two directions: counts of enabled tills
 * are gathered and handed to the licensing logic for a check, and license data received from the
 * license service is written back by UpdateLicenseDataOnDb into the license info, archive and
 * detail tables. Until the LicenseServiceManager property has been set, the license-service calls
 * can only report that there is no access.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Server.FileDistributionManager;
using QUAVORIX.FrontEnd.Server.Licensing;
using static QUAVORIX.Core.DataClasses.DbSubsidy;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Class that performs all Database access for FrontEnd
    /// Client processes see only IDbAccess interface, implemented by this class
    /// Client processes get access to an instance of this class through .NET remoting
    /// </summary>
    public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
    {
        /// <summary>
        /// Returns true if the given column of the given table is an identity column
        /// </summary>
        public bool IsColumnIdentity(string dbAlias, string columnName, string tableName)
        {
            // False is the result when the provider is not SQL Server and when any exception
            // occurs, because exceptions are logged and not rethrown.
            bool isIdentity = false;
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                // Only the SQL Server catalogue views are queried; every other provider skips the
                // query and gets false.
                if (cmd.Connection.Provider == ProviderType.SqlServer)
                {
                    // Counts the columns that match both names and have is_identity = 1, and the
                    // scalar count becomes the boolean result. The match uses the bare table name,
                    // with no schema, and both names pass through SqlHelper.Quote before being
                    // concatenated.
                    cmd.CommandText = "SELECT COUNT(*) FROM sys.objects o INNER JOIN sys.columns c on o.object_id = c.object_id WHERE c.is_identity = 1 AND o.name = "
                                    + SqlHelper.Quote(tableName) + " AND c.name =  " + SqlHelper.Quote(columnName) + " ";
                    isIdentity = SafeConvert.ToBoolean(cmd.ExecuteScalar());
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
            }
            finally
            {
                // The command is released on every path, including after a logged exception.
                CloseCommand(cmd);
            }
            return isIdentity;
        }

        #region Distribution
        /// <summary>
        /// Saves file from client
        /// </summary>
        public DistributionServer.PutFileResults PutFileChunk(string directoryName, string fileName, long fileSize, int chunkNumber, byte[] chunkData, int chunkSize)
        {
            // Passed unchanged to DistributionServer, which decides how the chunk number, total
            // file size and chunk size are used and what result is reported.
            return DistributionServer.PutFileChunk(directoryName, fileName, fileSize, chunkNumber, chunkData, chunkSize);
        }

        /// <summary>
        /// Deletes file from client
        /// </summary>
        public bool DeleteDistributionFile(string directoryName, string fileName)
        {
            // Passed unchanged to DistributionServer; the boolean is its result.
            return DistributionServer.DeleteFile(directoryName, fileName);
        }

        /// <summary>
        /// Returns true if the file exist in the given directory
        /// </summary>
        public bool ExistsRemoteFile(string directoryName, string fileName)
        {
            // Passed unchanged to DistributionServer.
            return DistributionServer.ExistsRemoteFile(directoryName, fileName);
        }

        /// <summary>
        /// Gets file by chunks from client
        /// </summary>
        public DistributionServer.GetFileResults GetFileChunk(string directoryName, string fileName, int chunkNumber, out byte[] chunkData, out int chunkSize)
        {
            // Both out values come directly from DistributionServer, and the caller reads them
            // together with the returned status.
            return DistributionServer.GetFileChunk(directoryName, fileName, chunkNumber, out chunkData, out chunkSize);
        }

        /// <summary>
        /// Returns path of a distribution directory
        /// </summary>
        public string GetNewDistributionDirectory()
        {
            // Passed unchanged to DistributionServer.
            return DistributionServer.GetNewDistributionDirectory();
        }

        /// <summary>
        /// Downloads the file from FTP or HTTP server
        /// </summary>
        public DistributionServer.GetFileResults DownloadFile(string sourceUrl, string destinationFileName)
        {
            // Passed unchanged to DistributionServer, which handles the source URL.
            return DistributionServer.DownloadFile(sourceUrl, destinationFileName);
        }

        /// <summary>
        /// Uploads the file to server
        /// </summary>
        public DistributionServer.PutFileResults UploadFile(string sourceFileName, string destinationUrl)
        {
            // Passed unchanged to DistributionServer, which handles the destination URL.
            return DistributionServer.UploadFile(sourceFileName, destinationUrl);
        }

        /// <summary>
        /// Gets file names from jeitem directory
        /// </summary>
        public string[] GetFileNames(string remoteDirectory)
        {
            // Passed unchanged to DistributionServer.
            return DistributionServer.GetFileNames(remoteDirectory);
        }
        #endregion

        #region Mail
        /// <summary>
        /// Sends an email
        /// </summary>
        /// <param name="request">Email parameters</param>
        public bool SendMail(MailRequest request)
        {
            // A missing mail configuration object is a hard error thrown to the caller, while a
            // missing SMTP host or sender address below is only traced and reported as false.
            if (this.mailServer == null)
            {
                throw new NotSupportedException("Mail server is not configured on server side.");
            }

            if (String.IsNullOrEmpty(mailServer.SMTPServer))
            {
                Trace.Trc("Cannot send emails because no mail server is configured.");
                return false;
            }
            if (String.IsNullOrEmpty(mailServer.SenderAddress))
            {
                Trace.Trc("Cannot send emails because sender address is not configured in system parameters.");
                return false;
            }

            // The client and message are disposed in the finally block after the send attempt.
            SmtpClient smtpClient = new SmtpClient(mailServer.SMTPServer);
            MailMessage message = new MailMessage();

            // A port of zero or less leaves SmtpClient on its default port.
            if (mailServer.SMTPPort > 0)
            {
                smtpClient.Port = mailServer.SMTPPort;
            }
            smtpClient.EnableSsl = mailServer.EnableSSL;

            // Credentials are assigned only when a user name is configured; otherwise the client
            // keeps its default credential setting.
            if (!String.IsNullOrEmpty(mailServer.SMTPUserName))
            {
                smtpClient.Credentials = new NetworkCredential(mailServer.SMTPUserName, mailServer.SMTPPassword);
            }

            // An empty sender name is passed as null, so the From address carries no display name.
            message.From = new MailAddress(mailServer.SenderAddress, String.IsNullOrEmpty(mailServer.SenderName) ? null : mailServer.SenderName);
            message.Subject = request.Subject;
            // A null request encoding makes both the subject and the body UTF-8; otherwise both
            // use the request's encoding.
            message.SubjectEncoding = (request.MessageEncoding == null) ? Encoding.UTF8 : request.MessageEncoding;
            message.Body = request.Body;
            message.BodyEncoding = (request.MessageEncoding == null) ? Encoding.UTF8 : request.MessageEncoding;
            message.IsBodyHtml = request.IsBodyHtml;

            // Recipients are routed by type: To and CC go to their own lists, and any other type
            // ends up in Bcc.
            foreach (MailRequest.RecipientData recipient in request.Recipients)
            {
                if (recipient.RecipientType == MailRequest.MessageRecipientType.To)
                {
                    message.To.Add(new MailAddress(recipient.Address, recipient.Name));
                }
                else if (recipient.RecipientType == MailRequest.MessageRecipientType.CC)
                {
                    message.CC.Add(new MailAddress(recipient.Address, recipient.Name));
                }
                else
                {
                    message.Bcc.Add(new MailAddress(recipient.Address, recipient.Name));
                }
            }

            foreach (MailRequest.AttachmentData attData in request.Attachments)
            {
                // Each attachment wraps its byte array in a MemoryStream. Disposing the
                // MailMessage in finally also disposes its attachments and their streams.
                message.Attachments.Add(new Attachment(new MemoryStream(attData.Data), attData.AttachmentName));
            }

            try
            {
                // The To collection is formatted into the trace text, so CC and Bcc recipients are
                // not listed.
                Trace.Trc("Sending email to {0} using SMTP server {1}.", message.To, mailServer.SMTPServer);
                smtpClient.Send(message);
            }
            catch (SmtpFailedRecipientException sfrE)
            {
                // A recipient failure is traced with the failing address and then rethrown, so the
                // caller gets the exception rather than false.
                Trace.Trc("Error sending email to recipient: {0}", sfrE.FailedRecipient);
                Trace.Trc("Error message is: {0}", sfrE.Message);
                throw;
            }
            catch (Exception exc)
            {
                // Any other send failure is traced and rethrown unchanged.
                Trace.Trc("Cannot send email. Error:\n{0}", exc.Message);
                throw;
            }
            finally
            {
                message.Dispose();
                smtpClient.Dispose();
            }

            // True means only that Send returned without throwing.
            return true;
        }
        #endregion

        #region Defragmentation

        /// <summary>
        /// Defragments operator shifts shop group by shop group, where a group is every shop
        /// sharing the same closing period and end-of-day offset. The query sorts by those two
        /// columns so equal settings are adjacent. The loop collects shop IDs and flushes the
        /// collected group whenever the settings change, with a final flush after the loop.
        /// Example: rows A(Day,0), B(Day,0), C(other period,6) lead to one call for {A,B} with Day
        /// and 0, then one for {C} with its own settings.
        /// </summary>
        public void DefragmentOperatorShifts(string dbAlias)
        {
            Trace.Log("Defragmentation of operators shifts from DbAlias '" + dbAlias + "': begin");
            // The command is created outside the try, so a failure here is not logged by this
            // method's catch block.
            GenericDbCommand cmd = CreateCommand(dbAlias);
            try
            {
                // Get relevant parameters from shops table
                cmd.CommandText = "SELECT id, operator_closings_period, end_of_day_offset "
                                + "FROM shops ORDER BY operator_closings_period, end_of_day_offset";
                DataTable dt = cmd.ExecuteDataTable();

                // These starting values matter only when there are no rows; the final call then
                // gets an empty list and does nothing.
                ScalingPeriod currentACP = ScalingPeriod.Day;
                decimal currentEOD = 0;

                StringCollection shopsToDefrag = new StringCollection();

                if (dt != null)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        ScalingPeriod acp = (ScalingPeriod)SafeConvert.ToInt32(row["operator_closings_period"]);
                        decimal eod = SafeConvert.ToDecimal(row["end_of_day_offset"]);
                        // The first row of a group takes its own settings as the current ones
                        // before the comparison below, so it never causes a flush by itself.
                        if (shopsToDefrag.Count == 0)
                        {
                            currentACP = acp;
                            currentEOD = eod;
                        }
                        // A change of either setting ends the current group: it is defragmented
                        // with the settings it was collected under, and then the new settings
                        // become current.
                        if (currentACP != acp || currentEOD != eod)
                        {
                            DoDefragmentation(cmd, shopsToDefrag, (double)currentEOD, currentACP);
                            shopsToDefrag.Clear();
                            currentACP = acp;
                            currentEOD = eod;
                        }
                        // DataRow name lookup ignores case, so "ID" finds the selected "id"
                        // column.
                        shopsToDefrag.Add(row["ID"].ToString());
                    }
                }
                // Flushes the last group; when dt is null or empty the list is empty and
                // DoDefragmentation returns without work.
                DoDefragmentation(cmd, shopsToDefrag, (double)currentEOD, currentACP);
            }
            catch (Exception exc)
            {
                // Logged together with the alias and then rethrown, so the caller sees the failure
                // after the finally block has closed the command.
                Trace.LogException(exc, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
                Trace.Log("Defragmentation of operators shifts: end");
            }
        }


        /// <summary>
        /// Loads the closings of the given shops opened since the start of the current counting
        /// period, lets DbShift.DefragmentShiftList merge them, saves the shifts it returns and
        /// deletes the shifts it dropped.
        /// </summary>
        private void DoDefragmentation(GenericDbCommand cmd, StringCollection defragShopIds, double EndOfDayOffset, ScalingPeriod countingPeriod)
        {
            // Returns without any database work for a null command or a null or empty shop list.
            if (cmd != null && defragShopIds != null && defragShopIds.Count > 0)
            {
                // Select all relevant shifts from database
                DbShift[] shifts = cmd.SelectRecordArray<DbShift>("SELECT * FROM closings " 
                                                                     + "WHERE opening_date >= "
                                                                     + SqlHelper.TO_DATE(DbSubsidy.ScalingPeriodStart(DateTime.Today, countingPeriod, null, null), false)
                                                                     + SqlHelper.GetFilterList(defragShopIds, "shop_id"));
                // The date filter starts at the current counting period's start computed from
                // today, and GetFilterList adds the shop ID condition after it. Drawer counts are
                // loaded into each shift before the shift list is defragmented.
                if (shifts != null)
                {
                    foreach (DbShift shift in shifts)
                    {
                        SelectShiftDrawerCounts(cmd, shift);
                    }
                }

                // Do Defragment
                List<DbShift> changedShifts;
                // The short-circuit skips defragmenting when nothing was selected. Changes are
                // saved only when DefragmentShiftList returns true, and changedShifts is then the
                // list of shifts to keep.
                if (shifts != null && shifts.Length > 0
                    && DbShift.DefragmentShiftList(shifts, null, null, countingPeriod, EndOfDayOffset, IsEmptyDrawerCountDiscardable(cmd), out changedShifts))
                {
                    //Save Changes
                    for (int i = 0; i < changedShifts.Count; i++)
                    {
                        // Each kept shift is saved through UpdateShift on the command's own alias,
                        // and the shiftWasClosed flag is ignored.
                        DbShift shift = changedShifts[i];
                        bool shiftWasClosed;
                        UpdateShift(cmd.Connection.DbAlias, ref shift, out shiftWasClosed);
                    }

                    // Delete deprecated shifts
                    StringCollection unwantedIDs = new StringCollection();
                    // Any original shift whose ID is missing from changedShifts is marked for
                    // deletion. Example: originals 1, 2, 3 and kept 1, 3 delete only shift 2.
                    foreach (DbShift oldShift in shifts)
                    {
                        bool foundInList = false;
                        foreach (DbShift newShift in changedShifts)
                        {
                            if (oldShift.ID == newShift.ID)
                            {
                                foundInList = true;
                                break;
                            }
                        }
                        if (!foundInList)
                        {
                            unwantedIDs.Add(oldShift.ID.ToString());
                        }
                    }
                    if (unwantedIDs.Count > 0)
                    {
                        // The always-true condition gives the ID filter list something to follow,
                        // just as it follows the date condition in the select above.
                        cmd.CommandText = "DELETE FROM closings WHERE 1=1" + SqlHelper.GetFilterList(unwantedIDs, @"id");
                        int count = cmd.ExecuteNonQuery();
                        Trace.Trc(@"Defragmentation process deleted " + count + @" operator shifts");
                    }
                }
            }
        }
        #endregion

        #region UserTables
        /// <summary>
        /// Watches ParametersDirectory for XML files whose names contain UserTables and rebuilds
        /// the local snapshot data on every change, creation, deletion or rename.
        /// </summary>
        private void CreateUserTablesWatcher()
        {
            _userTablesWatcher = new FileSystemWatcher(ParametersDirectory, "*UserTables*.xml");
            _userTablesWatcher.Changed += new FileSystemEventHandler(UserTablesWatcherHandler);
            _userTablesWatcher.Created += new FileSystemEventHandler(UserTablesWatcherHandler);
            _userTablesWatcher.Deleted += new FileSystemEventHandler(UserTablesWatcherHandler);
            _userTablesWatcher.Renamed += new RenamedEventHandler(UserTablesWatcherHandler);
            // No events reach the handler until raising is enabled here, after all four handlers
            // are attached.
            _userTablesWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// The file name and event kind are ignored; every event triggers a full rebuild. One save
        /// can raise several watcher events and so several rebuilds.
        /// </summary>
        private void UserTablesWatcherHandler(object sender, FileSystemEventArgs e)
        {
            CreateLocalDbSnapshotData();
        }
        
        #endregion

        #region Licensing

        public void InvalidateJWT()
        {
        }
        
        /// <summary>
        /// Write-only. The license-service methods below read the stored manager, and while it is
        /// null they return a no-access result without calling anything.
        /// </summary>
        public ILicenseServiceManager LicenseServiceManager
        {
            set
            {
                _licenseServiceManager = value;
            }
        }

        /// <summary>
        /// Returns the count of tills on database by type
        /// </summary>
        public int GetTillCount(string dbAlias, int tillType)
        {
            // Opens a dedicated connection instead of using CreateCommand; the finally block
            // disposes the command and closes that connection.
            GenericDbConnection conn = null;
            GenericDbCommand cmd = null;
            try
            {
                conn = new GenericDbConnection(dbAlias);
                conn.Open();
                cmd = conn.CreateCommand();
                // By default the filter is the exact till type. Types 1 and 4 are widened into
                // groups: 1 also counts 7 and 80 to 99, and 4 also counts 9, always among enabled
                // tills only.
                string tillTypeTMP = "till_type=" + tillType;
                if (tillType == 1)
                {
                    tillTypeTMP = "(till_type=1 OR till_type=7 OR till_type BETWEEN 80 AND 99)";
                }
                else if (tillType == 4)
                {
                    tillTypeTMP = "(till_type=4 OR till_type=9)";
                }

                cmd.CommandText = "SELECT COUNT(*) FROM tills WHERE enabled=1 AND " + tillTypeTMP;
                object count = cmd.ExecuteScalar();
                // A null scalar is treated as a failure; the thrown exception is logged by the
                // catch below and rethrown with the alias.
                if (count == null)
                {
                    throw new ArgumentException(String.Format("Cannot get number of enabled tills of type {0} from database {1}!", tillType, dbAlias));
                }
                else
                {
                    return Convert.ToInt32(count);
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// Counts every row in shops, with no enabled filter, using the shared
        /// CreateCommand/CloseCommand pair.
        /// </summary>
        public int GetShopCount(string dbAlias)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                cmd.CommandText = "SELECT COUNT(*) FROM shops";
                object count = cmd.ExecuteScalar();
                // A null scalar is turned into an ArgumentException, which is logged with the
                // alias and rethrown.
                if (count == null)
                {
                    throw new ArgumentException(String.Format("Cannot get number of enabled shops from database {0}!", dbAlias));
                }
                else
                {
                    return Convert.ToInt32(count);
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Returns the count of enabled tills with the given field set
        /// </summary>
        /// <param name="fieldName">TABLES field name to count enabled rows</param>
        public int GetTillFieldCount(string dbAlias, string fieldName)
        {
            GenericDbConnection conn = null;
            GenericDbCommand cmd = null;
            try
            {
                // The field name is formatted into the SQL text rather than bound, so it must look
                // like a plain identifier. For example, has_printer passes, while names containing
                // spaces, dashes or semicolons, and null, are rejected.
                if (fieldName == null || !Regex.IsMatch(fieldName, @"^[A-Za-z_][A-Za-z0-9_]*$"))
                {
                    // Thrown inside the try, so the rejection is also logged with the alias before
                    // it reaches the caller.
                    throw new ArgumentException(String.Format("Invalid field name {0}!", fieldName));
                }
                conn = new GenericDbConnection(dbAlias);
                conn.Open();
                cmd = conn.CreateCommand();
                cmd.CommandText = string.Format("SELECT COUNT(*) FROM tills WHERE {0} = 1 AND enabled = 1", fieldName);
                object count = cmd.ExecuteScalar();
                if (count == null)
                {
                    throw new ArgumentException(String.Format("Cannot get number of enabled {0} from database {1}!", fieldName, dbAlias));
                }
                else
                {
                    return Convert.ToInt32(count);
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn != null)
                    conn.Close();
            }

        }

        /// <summary>
        /// Gets LicenseData object from database for specified aliasName
        /// </summary>
        public LicenseData GetLicenseData(string dbAlias)
        {
            // Each call builds a new LicenseManager bound to the alias, so nothing is cached
            // between calls.
            return new QUAVORIX.Core.CommonLogic.Licensing.LicenseManager(new LicenseManagerHelper(dbAlias), new LicenseManagerLoggingHelper()).GetLicenseData();
        }

        /// <summary>
        /// Gets LicenseInfo object from database for specified aliasName
        /// </summary>
        public LicenseInfo GetLicenseInfo2(string dbAlias)
        {
            // License info is evaluated for today's date on every call.
            return new QUAVORIX.Core.CommonLogic.Licensing.LicenseManager(new LicenseManagerHelper(dbAlias), new LicenseManagerLoggingHelper()).GetLicenseInfo(DateTime.Today);
        }

        public string GetCurrentCodeB(string dbAlias)
        {
            HardwareInfo myInfo = new HardwareInfo();
            // Code B is the hash of a machine identifier derived from the alias and the aliases
            // file, and it is traced before being returned.
            string serverCurrentB = myInfo.GetHashValue(myInfo.GetMachineIdentifier(dbAlias, AliasManager.DbAliasesFilename));
            Trace.Trc("Current code B for dbAlias {0}: {1}", dbAlias, serverCurrentB);
            return serverCurrentB;
        }

        public string GetDemoLicenseNumeratorCheck(int n)
        {
            // Passed unchanged to LicenseManager.
            return LicenseManager.GetDemoLicenseNumeratorCheck(n);
        }

        public bool RenewLease3(string dbAlias, string franchiseeIdentifier, string computerID, string computerName, string userName, bool sessionEnded, out string leaseUsername, out string leaseComputer, out DateTime leaseExpiration)
        {
            // The license decides whether franchising applies. Without franchising details, the
            // licensed admin number and the plain alias are used.
            LicenseInfo licInfo = GetLicenseInfo2(dbAlias);

            int adminNum = licInfo.LicensedAdminNumber;
            if (licInfo.FranchisingDetails != null && licInfo.FranchisingDetails.Count > 0)
            {
                // Under franchising a franchisee identifier is required; without one the out
                // values are cleared and false is returned, with no lease call.
                if (String.IsNullOrEmpty(franchiseeIdentifier))
                {
                    leaseUsername = null;
                    leaseComputer = null;
                    leaseExpiration = DateTime.MinValue;
                    return false;
                }

                // Reset so that an identifier matching no franchise leaves zero admin slots and an
                // unchanged alias.
                adminNum = 0;
                foreach (LicenseInfoFranchising fr in licInfo.FranchisingDetails)
                {
                    // Matching ignores case through ToUpper. On a match, leases are kept under the
                    // alias plus a dash and the caller's identifier. Example: alias SHOP with
                    // franchisee f1 uses lease key SHOP-f1 and that franchise's AdminNum.
                    if (fr.FranchiseeIdentifier.ToUpper() == franchiseeIdentifier.ToUpper())
                    {
                        adminNum = fr.AdminNum;
                        dbAlias += @"-" + franchiseeIdentifier;
                        break;
                    }
                }
            }

            // The chosen admin number is passed as the last lease argument, together with the
            // alias that may carry the franchisee suffix.
            return LicenseManager.Lease.RenewLease(dbAlias, computerID, computerName, userName, sessionEnded, out leaseUsername, out leaseComputer, out leaseExpiration, adminNum);
        }

        public void RemoveLease(string dbAlias, string franchiseeIdentifier, string computerID)
        {
            // The suffix is added whenever an identifier is given, without checking the
            // franchising list. This forms the same key RenewLease3 uses for a matched franchisee,
            // because both append the caller's identifier as given.
            if (!String.IsNullOrEmpty(franchiseeIdentifier))
            {
                dbAlias += @"-" + franchiseeIdentifier;
            }
            LicenseManager.Lease.RemoveLease(dbAlias, computerID);
        }

        public DataTable GetLeaseData(string dbAlias)
        {
            // Lease rows are read for the alias exactly as given, with no franchisee suffix.
            return LicenseManager.Lease.GetLeaseInfo(dbAlias);
        }
        public bool VerifyBetaKey(string betaKeyText, string clientID)
        {
            // Passed unchanged to LicenseManager.
            return LicenseManager.VerifyBetaKey(betaKeyText, clientID);
        }

        public CheckLicenseResult CheckLicense2(string dbAlias, out CheckCurrentNumbers currentNumbers)
        {
            // Runs seven separate till counts, each on its own connection, for types 1, 2, 3, 4,
            // 6, 12 and 13; types 1 and 4 include their grouped types. Any count failure throws
            // out of this method before the license check.
            currentNumbers = new CheckCurrentNumbers(
                GetTillCount(dbAlias, 1), GetTillCount(dbAlias, 2), GetTillCount(dbAlias, 3), GetTillCount(dbAlias, 4), GetTillCount(dbAlias, 6), GetTillCount(dbAlias, 12), GetTillCount(dbAlias, 13)
                );
            // The license is checked for today's date against the counts just gathered.
            return new QUAVORIX.Core.CommonLogic.Licensing.LicenseManager(new LicenseManagerHelper(dbAlias), new LicenseManagerLoggingHelper()).CheckLicense(DateTime.Today, currentNumbers);
        }

        #region Call License Service
        /// <summary>
        /// Refreshes the internal license data of an installation
        /// </summary>
        public LicenseServerCallResult RefreshLicenseData(string dbAlias)
        {
            LicenseServerCallResult retVal;
            // A null manager returns NoAccessToLicenseServer directly, and any exception from the
            // service is logged and reported as ExceptionOnServerService.
            if (_licenseServiceManager != null)
            {
                try
                {
                    retVal = _licenseServiceManager.RefreshLicenseData(dbAlias);
                }
                catch (Exception exc)
                {
                    Trace.LogException(exc);
                    retVal = LicenseServerCallResult.ExceptionOnServerService;
                }
            }
            else
            {
                return LicenseServerCallResult.NoAccessToLicenseServer;
            }
            return retVal;
        }

        /// <summary>
        /// Connects to authorization server service
        /// </summary>
        public LicenseServerCallResult LoginOnAuthorizationServer(ref AuthenticationLoginData loginData)
        {
            if (_licenseServiceManager == null)
            {
                return LicenseServerCallResult.NoAccessToLicenseServer;
            }
            try
            {
                // The caller's loginData is replaced by the service result. A null result becomes
                // UserNotAuthorized and leaves the caller's reference null. A null loginData
                // passed in fails here and is reported as ExceptionOnServerService.
                loginData = _licenseServiceManager.LoginOnAuthenticationServer(loginData.User, loginData.Key);
                return loginData != null ? LicenseServerCallResult.Success : LicenseServerCallResult.UserNotAuthorized;
            }
            catch (Exception exc)
            {
                QUAVORIX.Core.Debug.Trace.LogException(exc);
                return LicenseServerCallResult.ExceptionOnServerService;
            }
        }

        /// <summary>
        /// Change authentification password on authentification server
        /// </summary>
        public ChangePassOnAuthenticationServerResult ChangePassOnAuthenticationServer(string user, string oldKey, string newKey)
        {
            if (_licenseServiceManager == null)
                return ChangePassOnAuthenticationServerResult.NoAccess;
            // The service may fill the message by ref. The Success, Fail and ServerException
            // results all carry whatever text it holds, which stays null if nothing was set.
            string message = null;
            try
            {
                return _licenseServiceManager.ChangePassOnAuthenticationServer(user, oldKey, newKey, ref message)
                           ? ChangePassOnAuthenticationServerResult.Success(message)
                           : ChangePassOnAuthenticationServerResult.Fail(message);
            }
            catch (Exception exc)
            {
                QUAVORIX.Core.Debug.Trace.LogException(exc);
                return ChangePassOnAuthenticationServerResult.ServerException(message);
            }
        }

        /// <summary>
        /// Requests license from internal license server service
        /// </summary>
        public LicenseServerCallResult RequestInternalLicense(string dbAlias, string user, string key, SortedList<string, int> requestedModules, out string errorMessage)
        {
            // Stays empty when the manager is missing or the call throws.
            errorMessage = "";
            if (_licenseServiceManager == null)
            {
                return LicenseServerCallResult.NoAccessToLicenseServer;
            }
            try
            {

                GetLicenseResult serverResult = _licenseServiceManager.GetInternalLicense(user, key, requestedModules, dbAlias);
                // The error text comes from the returned license before the database update result
                // is mapped.
                errorMessage = serverResult.License.ErrorMessage;
                // Only these four update results become failure codes; any other value, including
                // Saved, returns Success.
                switch (serverResult.UpdateDbResult)
                {
                    case UpdateLicenseDataOnDbResult.InvalidCodeC:
                        return LicenseServerCallResult.LicenseInvalidCodeC;
                    case UpdateLicenseDataOnDbResult.InvalidSignature:
                        return LicenseServerCallResult.LicenseInvalidSignature;
                    case UpdateLicenseDataOnDbResult.LicenseDataNotOk:
                        return LicenseServerCallResult.LicenseLicenseDataNotOk;
                    case UpdateLicenseDataOnDbResult.NoOperation:
                        return LicenseServerCallResult.LicenseNoOperation;
                }
                return LicenseServerCallResult.Success;
            }
            catch (Exception exc)
            {
                QUAVORIX.Core.Debug.Trace.LogException(exc);
                return LicenseServerCallResult.ExceptionOnServerService;
            }
        }
        #endregion

        /// <summary>
        /// Updates database with specified license data from xml license document
        /// </summary>
        public UpdateLicenseDataOnDbResult UpdateLicenseDataOnDb(LicenseData license)
        {
            // Only a reachable, non-empty answer with OK status is processed; anything else
            // returns LicenseDataNotOk without any database access.
            if (license.CanConnectToServer && !license.IsAnswerEmpty && license.IsLicenseStatusOk)
            {
                // The result is built up as flags starting from NoOperation.
                UpdateLicenseDataOnDbResult result = UpdateLicenseDataOnDbResult.NoOperation;
                // The target database comes from the license's company data, not from a caller
                // argument.
                string serverDbAlias = license.CompanyData.DbAlias;
                List<string> moduleIds = new List<string>();

                try
                {
                    // An invalid signature is logged and recorded as InvalidSignature.
                    if (!license.CheckValidSignature())
                    {
                        Trace.Log("Received invalid license " + license.ToString());
                        result |= UpdateLicenseDataOnDbResult.InvalidSignature;
                    }
                    bool isLicenseValid = true;
                    if (!license.CheckValidSignature())
                    {
                        isLicenseValid = false;
                    }
                    // An invalid code C adds InvalidCodeC. Either failure returns the collected
                    // flags before any write, so a good signature with a bad code C returns just
                    // InvalidCodeC.
                    if(!license.CheckValidCodeC())
                    {
                        Trace.Log("Code C is invalid for license: " + license.ToString());
                        result |= UpdateLicenseDataOnDbResult.InvalidCodeC;
                        isLicenseValid = false;
                    }
                    if (!isLicenseValid)
                    {
                        return result;
                    }

                    // Company data is checked only when present; the null-conditional reads below
                    // write NULL for the license ID and owner when it is absent.
                    if (license.CompanyData != null)
                    {
                        license.CheckCompanyDataFromXml();
                    }

                    // Updates the single license row with id 0. The two XML documents are bound as
                    // the ldatapar and lmodpar parameters, and the other values are built into the
                    // text through SqlHelper.
                    string sqlStr = string.Empty;
                    sqlStr += "UPDATE ad_license_info46 ";
                    sqlStr += " SET\r\n" +
                                          "                                          license_id = " + SqlHelper.ToCharNull(license.CompanyData?.LicenseId) + ",\r\n" +
                                          "                                          license_owner = " + SqlHelper.ToCharNull(license.CompanyData?.LicenseName) + ",\r\n" +
                                          "                                          license_data = ldatapar,\r\n" +
                                          "                                          license_modules = lmodpar,\r\n" +
                                          "                                          global_expiry_date = " + SqlHelper.TO_DATE(license.LicenseExpiryDate, false) + ",\r\n" +
                                          "                                          signature = " + SqlHelper.ToCharNull(license.Signature);
                    sqlStr += " WHERE id = 0";

                    Dictionary<string, object> par = new Dictionary<string, object>();
                    par["ldatapar"] = license.LicenseDataXml;
                    par["lmodpar"] = license.AvailableLicenseModulesXml;

                    this.ExecuteParametrizedNonQuery(serverDbAlias, sqlStr, par);

                    // ARCHIVE LICENSE
                    string sqlStrArch = "SELECT count(*) " +
                        "  FROM ad_license_archive46" +
                        "  WHERE code_a = " + SqlHelper.ToChar(license.CodeA) +
                        "    AND code_b= " + SqlHelper.ToChar(license.CodeB);

                    // An archive row is inserted only when no row already holds this code A and
                    // code B pair, so a repeated pair keeps the code C archived first.
                    if (SafeConvert.ToInt32(this.ExecuteScalar(serverDbAlias, sqlStrArch)) == 0)
                    {
                        sqlStrArch = string.Empty;
                        // Get new id from identity_table
                        int newId = this.GetNextVal(serverDbAlias, licenseArchive46);

                        // The ID comes from GetNextVal for the archive key, and the timestamp is
                        // stored in UTC.
                        sqlStrArch += "INSERT INTO ad_license_archive46 (id, archived_timestamp, code_a, code_b, code_c)";
                        sqlStrArch += string.Format(" VALUES ({0},", newId) + SqlHelper.TO_DATE(DateTime.UtcNow, false) + "," + SqlHelper.ToChar(license.CodeA) + "," + SqlHelper.ToChar(license.CodeB) + "," + SqlHelper.ToChar(license.CodeC) + ")";
                        this.ExecuteNonQuery(serverDbAlias, sqlStrArch);
                    }

                    // AD_LICENSE_DETAILS46 is updated from available licenses modules
                    LicenseInfo info = GetLicenseInfo2(serverDbAlias);
                    // Now update ad_license_details
                    DataTable adLicDet46 = this.SelectDataTable(serverDbAlias, "SELECT id, module_id FROM ad_license_details46");
                    // The existing detail rows and the moduleIds list are handed to
                    // UpdateLicenseDetails; below, moduleIds decides which modules from the XML
                    // get new detail rows.
                    UpdateLicenseDetails(serverDbAlias, moduleIds, adLicDet46);

                    // When no module XML is available, all module, till and shop inserts are
                    // skipped, but the result is still marked Saved.
                    XmlDocument xmlDoc = LoadAvailableModuleLicenseXML(license);
                    if (xmlDoc != null)
                    {
                        foreach (XmlNode node in xmlDoc.SelectNodes("//Module"))
                        {
                            // The id attribute is required; if it is missing the null access
                            // fails, and the catch turns the whole result into LicenseDataNotOk.
                            string moduleId = node.Attributes["id"].InnerText;
                            if (!moduleIds.Contains(moduleId))
                            {
                                int newId = this.GetNextVal(serverDbAlias, @"AD_LICENSE_DETAILS46");
                                string moduleDescription = SqlHelper.Quote(node.Attributes["description"].InnerText);
                                // A missing global or showExtraNumber attribute converts to false
                                // and is stored as 0; "true" in any letter case gives 1.
                                int isGlobal = Convert.ToInt32(Convert.ToBoolean(node.Attributes["global"]?.InnerText));
                                int showExtraNumber = Convert.ToInt32(Convert.ToBoolean(node.Attributes["showExtraNumber"]?.InnerText));
                                // Mode "shop", trimmed and in any case, gives license mode 1; any
                                // other or missing mode gives 0.
                                int licMode = node.Attributes["mode"]?.InnerText.ToLower().Trim() == "shop" ? 1 : 0;
                                string tillTypeFilter = this.ParseTillTypes(node.Attributes["tillTypes"]?.InnerText.Trim());
                                // An empty parsed till-type filter is stored as SQL NULL, and any
                                // other filter is stored as a quoted string.
                                tillTypeFilter = string.IsNullOrWhiteSpace(tillTypeFilter) ? "NULL" : SqlHelper.Quote(tillTypeFilter);
                                // set number of licensed tills per module
                                int licensedTillsModule = info.GetQuantityPerModule(moduleId);

                                // global_active is 1 only for a positive licensed quantity, and
                                // extra_number repeats num_tills. Example: quantity 5 stores 1, 5,
                                // 5; quantity 0 stores 0, 0, 0.
                                string sqlStrModDet = string.Empty;
                                sqlStrModDet += "INSERT INTO ad_license_details46  (id, module_id, module_description, is_global, license_mode,  till_type_filter, global_active, num_tills, show_extra_number, extra_number)";
                                sqlStrModDet += string.Format(" VALUES ({0}, {1}, {2},{3},{4},\r\n                                {5}, {6}, {7}, {8}, {9})", newId, SqlHelper.Quote(moduleId), moduleDescription, isGlobal, licMode, tillTypeFilter, (licensedTillsModule > 0) ? 1 : 0, licensedTillsModule, showExtraNumber, licensedTillsModule);
                                this.ExecuteNonQuery(serverDbAlias, sqlStrModDet);
                            }
                        }

                        // TILLS IN MODULES
                        foreach(XmlNode subNode in xmlDoc.SelectNodes("//SubItems"))
                        {
                            // Search ad_licence_det_tills based in the module available id and the id retrieved from the id of the license details
                            string moduleId = subNode.ParentNode.Attributes["id"].InnerText;
                            // The detail row is found by module ID; 0, meaning no row, skips that
                            // module's till and shop handling.
                            int adLicenseDetailId = SafeConvert.ToInt32(this.ExecuteScalar(serverDbAlias, @"SELECT id FROM ad_license_details46 WHERE module_id = " + SqlHelper.Quote(moduleId)));
                            if (adLicenseDetailId != 0)
                            {
                                string sqlStr2 = "SELECT COUNT(*)\r\n" +
                                                 "                                  FROM ad_license_det_tills46 aldt JOIN ad_license_details46 ald\r\n" +
                                                 "                                    ON aldt.license_detail_id = ald.id\r\n" +
                                                 "                                 WHERE ald.module_id=" + SqlHelper.Quote(moduleId);
                                // If there are not any record of ad_license_det_tills available.                              
                                if (SafeConvert.ToInt32(this.ExecuteScalar(serverDbAlias, sqlStr2)) == 0)
                                {
                                    // Till rows are inserted only when the module has none yet, so
                                    // existing assignments stay untouched; each child node's id is
                                    // used as a till type.
                                    foreach(object tillNodeObj in subNode.ChildNodes)
                                    {
                                        XmlNode tillNode = (XmlNode)tillNodeObj;
                                        string tillType = tillNode.Attributes["id"].InnerText;
                                        // insert for each received till type the required data in the table
                                        InsertAdLicenseDetTillForModuleId(serverDbAlias, tillType, adLicenseDetailId);
                                    }
                                }

                                // Same operation is done for shops
                                string sqlStr3 = "SELECT COUNT(*)\r\n" +
                                                 "                                                 FROM ad_license_det_shops46 alds JOIN ad_license_details46 ald\r\n" +
                                                 "                                                   ON alds.license_detail_id = ald.id\r\n" +
                                                 "                                                WHERE ald.module_id=" + SqlHelper.Quote(moduleId);
                                // The shop rows follow the same rule: they are inserted only when
                                // none exist, reading the same child nodes and using each id as a
                                // shop ID.
                                if (SafeConvert.ToInt32(this.ExecuteScalar(serverDbAlias, sqlStr3)) == 0)
                                {
                                    foreach (object shopNodeObj in subNode.ChildNodes)
                                    {
                                        XmlNode shopNode = (XmlNode)shopNodeObj;
                                        string shopId = shopNode.Attributes["id"].InnerText;
                                        this.InsertAdLicenseDetShopForModuleId(serverDbAlias, adLicenseDetailId, shopId);
                                    }
                                }
                            }
                        }
                    }

                    // Saved is added only after every write has succeeded.
                    result |= UpdateLicenseDataOnDbResult.Saved;
                }
                catch (Exception except)
                {
                    // Any exception replaces all collected flags with LicenseDataNotOk; statements
                    // already executed before the exception are not undone here.
                    result = UpdateLicenseDataOnDbResult.LicenseDataNotOk;
                    Trace.LogException(except);
                }

                return result;
            }
            else
            {
                return UpdateLicenseDataOnDbResult.LicenseDataNotOk;
            }
        }
        #endregion Licensing
    }
}
