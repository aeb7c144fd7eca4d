/*
 * Edits WONDS_DEFINITIONS records in a data-bound admin form and lets the user trigger a refresh
 * on the configured HTTP(S) server. A refresh-button click normalizes the address and builds a
 * base URL. It then logs in with superuser credentials read from the zensaro_parameters record and
 * sends the refreshZensaroServer command with the token the login returned. Both requests go
 * through ExecuteCommand, which posts form data or issues a GET, parses the JSON answer and stores
 * the token in the shared _token field. Insert and update are refused unless the address is a
 * well-formed absolute URI or the wildcard "*".
 */
using System;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Translation;
using System.Net.Http;
using System.Net;
using System.Collections.Generic;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;

namespace Plugin.WebOrderAndDelivery.Admin
{
    /// <summary>
    /// Form bound through dbController to WONDS_DEFINITIONS, with a child grid of virtual tills on
    /// a second tab.
    /// </summary>
    public class WondsDefinitionForm : FormBase
    {
        #region Constants

        /// <summary>
        /// Prefixes are matched exactly by StartsWith, so an address is treated as already
        /// qualified only when it begins with one of these two strings.
        /// </summary>
        private const string DefaultProtocolPrefix = "http://";
        private const string SecureProtocolPrefix = "https://";

        #endregion
        // -------------------------
        #region Fields
        private string _token = string.Empty;
        #endregion
        // -------------------------
        #region constructor & initializing
        /// <summary>
        /// Constructs a new instance of the WondsDefinitionForm class.
        /// </summary>
        public WondsDefinitionForm()
        {
            InitializeComponent();
            // Hooked after InitializeComponent because the checkbox does not exist until then.
            chkEnableTokenSecurity.CheckStateChanged += chkEnableTokenSecurity_CheckStateChanged;
        }
        #endregion
        // -------------------------
        #region UI Events
        /// <summary>
        /// Invokes method to connect to the wonds server and execute the update database procedure
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // An empty address means there is no server to contact, so the click does nothing and
            // shows no message.
            if (string.IsNullOrWhiteSpace(dbtHttpServerAddress.Text))
                return;
            dbtHttpServerAddress.Text = ReadaptAddress(dbtHttpServerAddress.Text);
            _token = string.Empty;
            // Record 0 of zensaro_parameters supplies the superuser name and password used by
            // PerformLogin.
            DbDataRecord record = Globals.SelectRecord("zensaro_parameters", 0);
            string baseUrl = GetBaseUrl(dbtHttpServerAddress.Text, dbtHttpServerPort.Text);
            if (!CheckIfAddressValid(baseUrl))
            {
                ShowErrorMessage("The inserted address is not valid!");
                dbtHttpServerAddress.Focus();
                return;
            }
            try
            {
                ShowWaitForm(this, Trl.T("Updating..."));
                // Null means the user has not yet been asked about certificate validation; true
                // means they agreed to skip it. Passing it by reference carries the answer from
                // the login into the refresh call.
                bool? disableServerCertificateValidation = null;

                // The refresh needs the token set during login, so it runs only after a successful
                // login.
                if (!PerformLogin(baseUrl, record, ref disableServerCertificateValidation))
                    return;
                RefreshConfiguration(baseUrl, ref disableServerCertificateValidation);
            }
            finally
            {
                // Clearing in finally also covers the early return after a failed login and any
                // exception.
                _token = string.Empty;
                CloseWaitForm();
            }
        }

        private string GetBaseUrl(string address, string port)
        {
            var url = address.StartsWith(SecureProtocolPrefix) || address.StartsWith(DefaultProtocolPrefix) ? address : DefaultProtocolPrefix + address;
            if (string.IsNullOrWhiteSpace(port)) return url + "/"; // port is optional
            return url + ":" + port + "/";
        }

        private bool PerformLogin(string baseUrl, DbDataRecord record, ref bool? disableServerCertificateValidation)
        {
            string command = "login";
            // Pairs are joined with "\n" and led by "&" because GetHttpRequestData splits on
            // newlines and trims the leading "&" from each key.
            String requestData = String.Format("&user={0}\n&password={1}", record["superuser_username"], record["superuser_password"]);

            var result = ExecuteCommand(baseUrl, requestData, command, disableServerCertificateValidation, out string answer);

            if (!result.success)
            {
                if (result.exceptionCode == WebExceptionStatus.TrustFailure)
                {
                    // The result of the retry decides the login outcome; on success the flag is
                    // now true and RefreshConfiguration reuses it.
                    return HandleTrustFailure(baseUrl, requestData, command, ref disableServerCertificateValidation);
                }
                else
                {
                    ShowErrorMessage("An error occurred while sending the request.");
                    _token = string.Empty;
                    return false;
                }
            }
            return true;
        }

        private bool RefreshConfiguration(string baseUrl, ref bool? disableServerCertificateValidation)
        {
            string command = "refreshZensaroServer";
            // With no token the request data is empty, which makes ExecuteCommand send a GET
            // instead of a POST.
            string requestData = !string.IsNullOrWhiteSpace(_token) ? "&token=" + _token + "\n" : string.Empty;
            var result = ExecuteCommand(baseUrl, requestData, command, disableServerCertificateValidation, out string answer);

            if (!result.success)
            {
                if (result.exceptionCode == WebExceptionStatus.TrustFailure)
                {
                    return HandleTrustFailure(baseUrl, requestData, command, ref disableServerCertificateValidation);
                }
                else
                {
                    ShowErrorMessage("An error occurred while sending the request.");
                    _token = string.Empty;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Prompts only while the flag is still null, so a second trust failure after the user
        /// already agreed is reported as an error without asking again. Answering No also ends in
        /// the error message.
        /// </summary>
        private bool HandleTrustFailure(string baseUrl, string requestData, string command, ref bool? disableServerCertificateValidation)
        {
            if (disableServerCertificateValidation == null && QUAVORIXMessageBox.Show(this, Trl.T("The server certificate could not be validated.\nDo you want to retry, disabling server certificate validation?"), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                disableServerCertificateValidation = true;
                // The retry's answer is discarded; any token from a retried login has already been
                // stored in _token by ExecuteCommand.
                if (!ExecuteCommand(baseUrl, requestData, command, disableServerCertificateValidation, out string _).success)
                {
                    ShowErrorMessage("An error occurred while sending the request.");
                    _token = string.Empty;
                    return false;
                }
            }
            else
            {
                ShowErrorMessage("An error occurred while sending the request.");
                _token = string.Empty;
                return false;
            }
            return true;
        }

        private void ShowErrorMessage(string message)
        {
            QUAVORIXMessageBox.Show(this, Trl.T(message), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Returns success plus, on failure, TrustFailure when the cause was an untrusted
        /// certificate, so callers can offer a retry. The raw response text comes back through
        /// answer.
        /// </summary>
        private (bool success, WebExceptionStatus? exceptionCode) ExecuteCommand(string baseUrl, string requestData, string command, bool? disableServerCertificateValidation, out string answer)
        {
            answer = string.Empty;
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                // Certificate handling and TLS settings apply only to https base URLs.
                if (baseUrl.StartsWith(SecureProtocolPrefix))
                {
                    // Adds TLS 1.0 to 1.2 to the process-wide ServicePointManager setting with a
                    // bitwise OR, keeping whatever protocols were already enabled.
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    if (disableServerCertificateValidation != null && (bool)disableServerCertificateValidation)
                        handler.ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => true;
                }

                using (HttpClient client = new HttpClient(handler) { BaseAddress = new Uri(baseUrl) })
                {
                    HttpResponseMessage response = null;
                    // Non-empty data is sent as a form-encoded POST; empty data means a plain GET
                    // of the command path.
                    if (requestData.Length > 0)
                    {
                        HttpContent httpRequestData = GetHttpRequestData(requestData);
                        // Blocks the UI thread on .Result until the server answers.
                        response = client.PostAsync(command, httpRequestData).Result;
                    }
                    else
                    {
                        response = client.GetAsync(command).Result;
                    }
                    if (response == null)
                    {
                        return (false, null);
                    }
                    answer = response.Content.ReadAsStringAsync().Result;
                }

                // A 404 page arrives as text, not JSON, so it is detected by its message and
                // reported as a warning before parsing.
                if (answer.Contains("HTTP Error 404. The requested resource is not found."))
                {
                    QUAVORIXMessageBox.Show(Trl.T("The dispatcher is not available.\nHTTP Error 404.\nThe requested resource is not found."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return (false, null);
                }

                var json = JsonParser.Parse(answer);
                if (json != null)
                {
                    // The top-level field names which command answered. Responses with neither
                    // field, or that do not parse, fall through to the trace and count as success.
                    if (json.ContainsField("login"))
                    {
                        var login = json.GetObject("login");
                        // A login answer without a customerProperties object counts as a failure.
                        var customerProperties = login?.ContainsField("customerProperties") == true ? login.GetObject("customerProperties") : null;
                        if (customerProperties == null)
                            return (false, null);

                        // A login without a token is still a success; the refresh then goes out as
                        // a GET without a token.
                        if (!customerProperties.ContainsField("token"))
                        {
                            _token = string.Empty;
                            return (true, null);
                        }
                        _token = customerProperties.GetString("token");
                    }
                    else if (json.ContainsField("refreshZensaroServer"))
                    {
                        var refreshDb = json.GetObject("refreshZensaroServer");
                        if (refreshDb == null)
                            return (false, null);
                        if (!refreshDb.ContainsField("result"))
                            return (false, null);
                        // Only the exact string "OK" counts as success; the optional message is
                        // shown to the user.
                        if (refreshDb.GetString("result") == "OK")
                        {
                            var message = refreshDb.ContainsField("message") ? refreshDb.GetString("message") : String.Empty;
                            QUAVORIXMessageBox.Show(Trl.T("Command executed. \n{0}", message), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                            return (false, null);
                    }
                }
                // Logs the raw answer with every occurrence of the current token replaced by
                // "***".
                Trace.Trc(string.IsNullOrEmpty(_token) ? answer : answer.Replace(_token, "***"));
            }
            catch (WebException ex)
            {
                Trace.LogException(ex); 
                // A trust failure can surface directly, wrapped in HttpRequestException, or two
                // levels down under another exception such as the AggregateException thrown by
                // .Result, so each handler checks its own depth.
                if (ex.Status == WebExceptionStatus.TrustFailure)
                    return (false, WebExceptionStatus.TrustFailure);
            }
            catch (HttpRequestException httpre)
            {
                Trace.LogException(httpre);
                if (httpre.InnerException != null)
                {
                    if (httpre.InnerException is WebException webEx && webEx.Status == WebExceptionStatus.TrustFailure)
                    {
                        return (false, WebExceptionStatus.TrustFailure);
                    }
                }
            }
            catch (Exception exx)
            {
                Trace.LogException(exx);
                if (exx.InnerException != null)
                {
                    if (exx.InnerException is HttpRequestException httpre && httpre.InnerException != null)
                    {
                        if (httpre.InnerException is WebException webEx && webEx.Status == WebExceptionStatus.TrustFailure)
                        {
                            return (false, WebExceptionStatus.TrustFailure);
                        }
                    }
                }
                // Any other exception ends as a failure without a trust code, so no retry is
                // offered.
                return (false, null);
            }
            return (true, null);
        }

        /// <summary>
        /// Each "\n"-separated item becomes one key/value pair, split at its first "=". Example:
        /// "&amp;user=u1\n&amp;password=a=b" yields (user, u1) and (password, a=b). Items with no
        /// "=", or with "=" as the first character, are skipped, and "\r" is removed from values.
        /// </summary>
        private HttpContent GetHttpRequestData(string requestData)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            foreach (var item in requestData.Split('\n'))
            {
                if (item.IndexOf('=') > 0)
                {
                    string key = item.Substring(0, item.IndexOf('=')).TrimStart('&');
                    string value = item.Substring(item.IndexOf('=') + 1).Replace("\r", string.Empty);

                    pairs.Add(new KeyValuePair<string, string>(key, value));
                }
            }
            return new FormUrlEncodedContent(pairs);
        }

        private void WondsDefinitionForm_SelectionChanged()
        {
            // The refresh acts on the single record being edited, so the button is disabled while
            // more than one record is selected.
            if (dbController.SelectedRecords.RecordCount > 1)
            {
                btnRefresh.Enabled = false;
                return;
            }

            btnRefresh.Enabled = true;
        }

        private void chkEnableTokenSecurity_CheckStateChanged(object sender, EventArgs e)
        {
            // The two timeout fields and their labels are editable only while token security is
            // checked.
            lblInvalidateSuperTokensTimeout.Enabled = chkEnableTokenSecurity.Checked;
            dbtInvalidateSuperTokensTimeout.Enabled = chkEnableTokenSecurity.Checked;
            lblInvalidateTokensTimeout.Enabled = chkEnableTokenSecurity.Checked;
            dbtInvalidateTokensTimeout.Enabled = chkEnableTokenSecurity.Checked;
        }
        #endregion
        // -------------------------
        #region Db Handling
        private bool CheckOnUserInput()
        {
            dbtHttpServerAddress.Text = ReadaptAddress(dbtHttpServerAddress.Text);
            if (dbtHttpServerAddress.Text != DefaultProtocolPrefix + "*" && dbtHttpServerAddress.Text != SecureProtocolPrefix + "*" && !CheckIfAddressValid(dbtHttpServerAddress.Text))
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The inserted address is not valid!"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                dbtHttpServerAddress.Focus();
                return false;
            }
            return true;
        }

        private string ReadaptAddress(string serverAddress)
        {
            if (!string.IsNullOrEmpty(serverAddress) && !serverAddress.StartsWith(DefaultProtocolPrefix) && !serverAddress.StartsWith(SecureProtocolPrefix))
                return DefaultProtocolPrefix + serverAddress;
            return serverAddress;
        }

        private bool CheckIfAddressValid(string uri)
        {
            return Uri.IsWellFormedUriString(uri, UriKind.Absolute);
        }

        private bool dbController_BeforeInsert()
        {
            return CheckOnUserInput();
        }

        private bool dbController_BeforeUpdate()
        {
            return CheckOnUserInput();
        }

        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            // Normalizes the stored address when a record loads; if the prefix had to be added,
            // the change is saved to the database at once through Globals.UpdateRecord.
            var currentValue = QUAVORIX.Utilities.SafeConvert.ToString(record["HTTP_SERVER_ADDRESS"]);
            var newValue = ReadaptAddress(currentValue);
            if (newValue != currentValue)
            {
                record["HTTP_SERVER_ADDRESS"] = newValue;
                Globals.UpdateRecord(ref record);
            }
        }
        #endregion
        // -------------------------
        #region Designer
        private IContainer components;
        private XtraTabControl xtbWonds;
        private XtraTabPage xtbZensaroDefinition;
        private XtraTabPage xtbVirtualTills;
        private GroupControl gcHttpConnection;
        private SimpleButton btnRefresh;
        private DbTextEdit dbtHttpServerPort;
        private QUAVORIXLabelControl lblPort;
        private DbTextEdit dbtHttpServerAddress;
        private QUAVORIXLabelControl lblHttpServerAddress;
        protected DbMultiLanguageEdit edDescription;
        protected QUAVORIXLabelControl lblDescription;
        protected DbTextEdit edCode;
        protected QUAVORIXLabelControl lblCode;
        private GroupControl pnlTcpIntrnalConnection;
        private DbTextEdit edtcpServerAddressXClients;
        private QUAVORIXLabelControl lbltcpServerAddressXClients;
        private DbTextEdit edtcpInternalServerPort;
        private QUAVORIXLabelControl lbltcpServerPort;
        private QUAVORIXLabelControl lbltcpServerAddress;
        private DbGrid dbgVirtualTills;
        private GridView gridView1;
        protected GridView vwVirtualTIlls;
        private QUAVORIXLabelControl lblInvalidateTokensTimeout;
        private QUAVORIXLabelControl lblCheckShopsMinutes;
        private QUAVORIXLabelControl lblRefreshDbMinutes;
        private QUAVORIXLabelControl lblInvalidateSuperTokensTimeout;
        private GroupControl gcTokenSecurity;
        private DbCheckEdit chkEnableTokenSecurity;
        private QUAVORIXLabelControl lblInvalidateMessagesBL;
        private DbTextEdit dbtInvalidateMessagesBL;
        private DbTextEdit dbtInvalidateSuperTokensTimeout;
        private DbTextEdit dbtInvalidateTokensTimeout;
        private DbTextEdit dbtCheckShopsMinutes;
        private DbTextEdit dbtRefreshDbMinutes;
        private DbTextEdit edtcpInternalServerAddress;

        /// <summary>
        /// Disposes the designer container along with the components registered in it before the
        /// base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this binds every editor to a WONDS_DEFINITIONS column via dbController,
        /// registers the load, before-insert and before-update handlers, and links the
        /// virtual-tills grid to WONDS_VIRTUAL_TILLS through the ZENSARO_ID foreign key.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WondsDefinitionForm));
            lblInvalidateMessagesBL = new QUAVORIXLabelControl();
            lblInvalidateTokensTimeout = new QUAVORIXLabelControl();
            lblCheckShopsMinutes = new QUAVORIXLabelControl();
            lblRefreshDbMinutes = new QUAVORIXLabelControl();
            lbltcpServerAddress = new QUAVORIXLabelControl();
            lblInvalidateSuperTokensTimeout = new QUAVORIXLabelControl();
            xtbWonds = new XtraTabControl();
            xtbZensaroDefinition = new XtraTabPage();
            gcTokenSecurity = new GroupControl();
            chkEnableTokenSecurity = new DbCheckEdit();
            gcHttpConnection = new GroupControl();
            btnRefresh = new SimpleButton();
            dbtHttpServerPort = new DbTextEdit();
            lblPort = new QUAVORIXLabelControl();
            dbtHttpServerAddress = new DbTextEdit();
            lblHttpServerAddress = new QUAVORIXLabelControl();
            edDescription = new DbMultiLanguageEdit();
            lblDescription = new QUAVORIXLabelControl();
            edCode = new DbTextEdit();
            lblCode = new QUAVORIXLabelControl();
            pnlTcpIntrnalConnection = new GroupControl();
            edtcpServerAddressXClients = new DbTextEdit();
            lbltcpServerAddressXClients = new QUAVORIXLabelControl();
            edtcpInternalServerPort = new DbTextEdit();
            lbltcpServerPort = new QUAVORIXLabelControl();
            xtbVirtualTills = new XtraTabPage();
            dbgVirtualTills = new DbGrid();
            vwVirtualTIlls = new GridView();
            gridView1 = new GridView();
            dbtInvalidateMessagesBL = new DbTextEdit();
            dbtInvalidateSuperTokensTimeout = new DbTextEdit();
            dbtInvalidateTokensTimeout = new DbTextEdit();
            dbtCheckShopsMinutes = new DbTextEdit();
            dbtRefreshDbMinutes = new DbTextEdit();
            edtcpInternalServerAddress = new DbTextEdit();
            ((ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((ISupportInitialize)dbtInvalidateMessagesBL.Properties).BeginInit();
            ((ISupportInitialize)dbtInvalidateSuperTokensTimeout.Properties).BeginInit();
            ((ISupportInitialize)dbtInvalidateTokensTimeout.Properties).BeginInit();
            ((ISupportInitialize)dbtCheckShopsMinutes.Properties).BeginInit();
            ((ISupportInitialize)dbtRefreshDbMinutes.Properties).BeginInit();
            ((ISupportInitialize)edtcpInternalServerAddress.Properties).BeginInit();
            ((ISupportInitialize)xtbWonds).BeginInit();
            xtbWonds.SuspendLayout();
            xtbZensaroDefinition.SuspendLayout();
            ((ISupportInitialize)gcTokenSecurity).BeginInit();
            gcTokenSecurity.SuspendLayout();
            ((ISupportInitialize)chkEnableTokenSecurity.Properties).BeginInit();
            ((ISupportInitialize)gcHttpConnection).BeginInit();
            gcHttpConnection.SuspendLayout();
            ((ISupportInitialize)dbtHttpServerPort.Properties).BeginInit();
            ((ISupportInitialize)dbtHttpServerAddress.Properties).BeginInit();
            ((ISupportInitialize)edDescription.Properties).BeginInit();
            ((ISupportInitialize)edCode.Properties).BeginInit();
            ((ISupportInitialize)pnlTcpIntrnalConnection).BeginInit();
            pnlTcpIntrnalConnection.SuspendLayout();
            ((ISupportInitialize)edtcpServerAddressXClients.Properties).BeginInit();
            ((ISupportInitialize)edtcpInternalServerPort.Properties).BeginInit();
            xtbVirtualTills.SuspendLayout();
            ((ISupportInitialize)dbgVirtualTills).BeginInit();
            ((ISupportInitialize)vwVirtualTIlls).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(xtbWonds);
            pnlControls.Size = new Size(934, 573);
            // 
            // dbController
            // 
            dbController.DbSearchTableAlias = "WD";
            dbController.DbTableName = "WONDS_DEFINITIONS";
            dbController.SearchColumnNames = new string[] { "Code", "Description", null };
            dbController.SearchStatement = new string[] { "SELECT wd.id, wd.code, wd.description FROM wonds_definitions wd", "ORDER BY wd.code asc" };
            dbController.LoadExtraRecordData += dbController_LoadExtraRecordData;
            dbController.BeforeInsert += dbController_BeforeInsert;
            dbController.BeforeUpdate += dbController_BeforeUpdate;
            // 
            // dbtInvalidateMessagesBL
            // 
            dbtInvalidateMessagesBL.DbController = dbController;
            dbtInvalidateMessagesBL.DbFieldName = "INVALIDATE_MESSAGES_TIMEOUT";
            dbtInvalidateMessagesBL.EditValue = "60";
            dbtInvalidateMessagesBL.LabelControl = lblInvalidateMessagesBL;
            dbtInvalidateMessagesBL.Location = new Point(214, 454);
            dbtInvalidateMessagesBL.Name = "dbtInvalidateMessagesBL";
            dbtInvalidateMessagesBL.Size = new Size(75, 20);
            dbtInvalidateMessagesBL.TabIndex = 65;
            // 
            // lblInvalidateMessagesBL
            // 
            lblInvalidateMessagesBL.Appearance.Options.UseTextOptions = true;
            lblInvalidateMessagesBL.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblInvalidateMessagesBL.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblInvalidateMessagesBL.AutoSizeMode = LabelAutoSizeMode.None;
            lblInvalidateMessagesBL.Location = new Point(15, 452);
            lblInvalidateMessagesBL.Margin = new Padding(3, 0, 3, 0);
            lblInvalidateMessagesBL.Name = "lblInvalidateMessagesBL";
            lblInvalidateMessagesBL.Padding = new Padding(2, 0, 2, 0);
            lblInvalidateMessagesBL.Size = new Size(193, 21);
            lblInvalidateMessagesBL.TabIndex = 64;
            lblInvalidateMessagesBL.Text = "Invalidate messages (seconds)";
            lblInvalidateMessagesBL.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dbtInvalidateSuperTokensTimeout
            // 
            dbtInvalidateSuperTokensTimeout.DbController = dbController;
            dbtInvalidateSuperTokensTimeout.DbFieldName = "INV_SUP_TOKENS_TIMEOUT";
            dbtInvalidateSuperTokensTimeout.EditValue = "100";
            dbtInvalidateSuperTokensTimeout.LabelControl = lblInvalidateSuperTokensTimeout;
            dbtInvalidateSuperTokensTimeout.Location = new Point(268, 82);
            dbtInvalidateSuperTokensTimeout.Name = "dbtInvalidateSuperTokensTimeout";
            dbtInvalidateSuperTokensTimeout.Size = new Size(75, 20);
            dbtInvalidateSuperTokensTimeout.TabIndex = 63;
            // 
            // lblInvalidateTokensTimeout
            // 
            lblInvalidateTokensTimeout.Appearance.Options.UseTextOptions = true;
            lblInvalidateTokensTimeout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblInvalidateTokensTimeout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblInvalidateTokensTimeout.AutoSizeMode = LabelAutoSizeMode.None;
            lblInvalidateTokensTimeout.Location = new Point(40, 54);
            lblInvalidateTokensTimeout.Margin = new Padding(3, 0, 3, 0);
            lblInvalidateTokensTimeout.Name = "lblInvalidateTokensTimeout";
            lblInvalidateTokensTimeout.Padding = new Padding(2, 0, 2, 0);
            lblInvalidateTokensTimeout.Size = new Size(222, 21);
            lblInvalidateTokensTimeout.TabIndex = 59;
            lblInvalidateTokensTimeout.Text = "Invalidate customer tokens timeout (minutes)";
            lblInvalidateTokensTimeout.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dbtInvalidateTokensTimeout
            // 
            dbtInvalidateTokensTimeout.DbController = dbController;
            dbtInvalidateTokensTimeout.DbFieldName = "INVALIDATE_TOKENS_TIMEOUT";
            dbtInvalidateTokensTimeout.EditValue = "100";
            dbtInvalidateTokensTimeout.LabelControl = lblInvalidateTokensTimeout;
            dbtInvalidateTokensTimeout.Location = new Point(268, 56);
            dbtInvalidateTokensTimeout.Name = "dbtInvalidateTokensTimeout";
            dbtInvalidateTokensTimeout.Size = new Size(75, 20);
            dbtInvalidateTokensTimeout.TabIndex = 11;
            // 
            // dbtCheckShopsMinutes
            // 
            dbtCheckShopsMinutes.DbController = dbController;
            dbtCheckShopsMinutes.DbFieldName = "CHECK_SHOPS_MINUTES";
            dbtCheckShopsMinutes.EditValue = "2";
            dbtCheckShopsMinutes.LabelControl = lblCheckShopsMinutes;
            dbtCheckShopsMinutes.Location = new Point(214, 427);
            dbtCheckShopsMinutes.Name = "dbtCheckShopsMinutes";
            dbtCheckShopsMinutes.Size = new Size(75, 20);
            dbtCheckShopsMinutes.TabIndex = 10;
            // 
            // lblCheckShopsMinutes
            // 
            lblCheckShopsMinutes.Appearance.Options.UseTextOptions = true;
            lblCheckShopsMinutes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCheckShopsMinutes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCheckShopsMinutes.AutoSizeMode = LabelAutoSizeMode.None;
            lblCheckShopsMinutes.Location = new Point(16, 425);
            lblCheckShopsMinutes.Margin = new Padding(3, 0, 3, 0);
            lblCheckShopsMinutes.Name = "lblCheckShopsMinutes";
            lblCheckShopsMinutes.Padding = new Padding(2, 0, 2, 0);
            lblCheckShopsMinutes.Size = new Size(181, 21);
            lblCheckShopsMinutes.TabIndex = 57;
            lblCheckShopsMinutes.Text = "Checks shops minutes";
            lblCheckShopsMinutes.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dbtRefreshDbMinutes
            // 
            dbtRefreshDbMinutes.DbController = dbController;
            dbtRefreshDbMinutes.DbFieldName = "REFRESH_DB_MINUTES";
            dbtRefreshDbMinutes.EditValue = "600";
            dbtRefreshDbMinutes.LabelControl = lblRefreshDbMinutes;
            dbtRefreshDbMinutes.Location = new Point(214, 397);
            dbtRefreshDbMinutes.Name = "dbtRefreshDbMinutes";
            dbtRefreshDbMinutes.Size = new Size(75, 20);
            dbtRefreshDbMinutes.TabIndex = 9;
            // 
            // lblRefreshDbMinutes
            // 
            lblRefreshDbMinutes.Appearance.Options.UseTextOptions = true;
            lblRefreshDbMinutes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblRefreshDbMinutes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblRefreshDbMinutes.AutoSizeMode = LabelAutoSizeMode.None;
            lblRefreshDbMinutes.Location = new Point(16, 395);
            lblRefreshDbMinutes.Margin = new Padding(3, 0, 3, 0);
            lblRefreshDbMinutes.Name = "lblRefreshDbMinutes";
            lblRefreshDbMinutes.Padding = new Padding(2, 0, 2, 0);
            lblRefreshDbMinutes.Size = new Size(181, 21);
            lblRefreshDbMinutes.TabIndex = 55;
            lblRefreshDbMinutes.Text = "Refresh db minutes";
            lblRefreshDbMinutes.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edtcpInternalServerAddress
            // 
            edtcpInternalServerAddress.DbController = dbController;
            edtcpInternalServerAddress.DbFieldName = "TCP_SERVER_ADDRESS";
            edtcpInternalServerAddress.EditValue = "*";
            edtcpInternalServerAddress.LabelControl = lbltcpServerAddress;
            edtcpInternalServerAddress.Location = new Point(162, 32);
            edtcpInternalServerAddress.Name = "edtcpInternalServerAddress";
            edtcpInternalServerAddress.Size = new Size(180, 20);
            edtcpInternalServerAddress.TabIndex = 6;
            // 
            // lbltcpServerAddress
            // 
            lbltcpServerAddress.Appearance.Options.UseTextOptions = true;
            lbltcpServerAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lbltcpServerAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lbltcpServerAddress.AutoSizeMode = LabelAutoSizeMode.None;
            lbltcpServerAddress.Location = new Point(7, 30);
            lbltcpServerAddress.Margin = new Padding(3, 0, 3, 0);
            lbltcpServerAddress.Name = "lbltcpServerAddress";
            lbltcpServerAddress.Padding = new Padding(2, 0, 2, 0);
            lbltcpServerAddress.Size = new Size(144, 21);
            lbltcpServerAddress.TabIndex = 31;
            lbltcpServerAddress.Text = "Tcp internal server address";
            lbltcpServerAddress.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblInvalidateSuperTokensTimeout
            // 
            lblInvalidateSuperTokensTimeout.Appearance.Options.UseTextOptions = true;
            lblInvalidateSuperTokensTimeout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblInvalidateSuperTokensTimeout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblInvalidateSuperTokensTimeout.AutoSizeMode = LabelAutoSizeMode.None;
            lblInvalidateSuperTokensTimeout.Location = new Point(40, 80);
            lblInvalidateSuperTokensTimeout.Margin = new Padding(3, 0, 3, 0);
            lblInvalidateSuperTokensTimeout.Name = "lblInvalidateSuperTokensTimeout";
            lblInvalidateSuperTokensTimeout.Padding = new Padding(2, 0, 2, 0);
            lblInvalidateSuperTokensTimeout.Size = new Size(222, 21);
            lblInvalidateSuperTokensTimeout.TabIndex = 61;
            lblInvalidateSuperTokensTimeout.Text = "Invalidate super tokens timeout (seconds)";
            lblInvalidateSuperTokensTimeout.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // xtbWonds
            // 
            xtbWonds.Dock = DockStyle.Fill;
            xtbWonds.Location = new Point(2, 2);
            xtbWonds.Name = "xtbWonds";
            xtbWonds.SelectedTabPage = xtbZensaroDefinition;
            xtbWonds.Size = new Size(930, 569);
            xtbWonds.TabIndex = 0;
            xtbWonds.TabPages.AddRange(new XtraTabPage[] { xtbZensaroDefinition, xtbVirtualTills });
            // 
            // xtbZensaroDefinition
            // 
            xtbZensaroDefinition.Controls.Add(dbtInvalidateMessagesBL);
            xtbZensaroDefinition.Controls.Add(lblInvalidateMessagesBL);
            xtbZensaroDefinition.Controls.Add(gcTokenSecurity);
            xtbZensaroDefinition.Controls.Add(dbtCheckShopsMinutes);
            xtbZensaroDefinition.Controls.Add(lblCheckShopsMinutes);
            xtbZensaroDefinition.Controls.Add(dbtRefreshDbMinutes);
            xtbZensaroDefinition.Controls.Add(lblRefreshDbMinutes);
            xtbZensaroDefinition.Controls.Add(gcHttpConnection);
            xtbZensaroDefinition.Controls.Add(edDescription);
            xtbZensaroDefinition.Controls.Add(edCode);
            xtbZensaroDefinition.Controls.Add(lblDescription);
            xtbZensaroDefinition.Controls.Add(lblCode);
            xtbZensaroDefinition.Controls.Add(pnlTcpIntrnalConnection);
            xtbZensaroDefinition.Name = "xtbZensaroDefinition";
            xtbZensaroDefinition.Size = new Size(928, 544);
            xtbZensaroDefinition.Text = "Zensaro Definition";
            // 
            // gcTokenSecurity
            // 
            gcTokenSecurity.Controls.Add(dbtInvalidateSuperTokensTimeout);
            gcTokenSecurity.Controls.Add(chkEnableTokenSecurity);
            gcTokenSecurity.Controls.Add(lblInvalidateTokensTimeout);
            gcTokenSecurity.Controls.Add(dbtInvalidateTokensTimeout);
            gcTokenSecurity.Controls.Add(lblInvalidateSuperTokensTimeout);
            gcTokenSecurity.Location = new Point(15, 256);
            gcTokenSecurity.Name = "gcTokenSecurity";
            gcTokenSecurity.Padding = new Padding(3);
            gcTokenSecurity.Size = new Size(797, 121);
            gcTokenSecurity.TabIndex = 62;
            gcTokenSecurity.Text = "Token Security Settings";
            // 
            // chkEnableTokenSecurity
            // 
            chkEnableTokenSecurity.DbController = dbController;
            chkEnableTokenSecurity.DbFieldName = "TOKEN_SECURITY_ENABLED";
            chkEnableTokenSecurity.DefaultValue = true;
            chkEnableTokenSecurity.Location = new Point(14, 28);
            chkEnableTokenSecurity.Name = "chkEnableTokenSecurity";
            chkEnableTokenSecurity.Properties.Caption = "Enable Token Security";
            chkEnableTokenSecurity.Size = new Size(227, 20);
            chkEnableTokenSecurity.TabIndex = 62;
            chkEnableTokenSecurity.ToolTip = "Indicates if the security for a token is enabled.";
            // 
            // gcHttpConnection
            // 
            gcHttpConnection.Controls.Add(btnRefresh);
            gcHttpConnection.Controls.Add(dbtHttpServerPort);
            gcHttpConnection.Controls.Add(lblPort);
            gcHttpConnection.Controls.Add(dbtHttpServerAddress);
            gcHttpConnection.Controls.Add(lblHttpServerAddress);
            gcHttpConnection.Location = new Point(15, 96);
            gcHttpConnection.Name = "gcHttpConnection";
            gcHttpConnection.Padding = new Padding(3);
            gcHttpConnection.Size = new Size(798, 78);
            gcHttpConnection.TabIndex = 53;
            gcHttpConnection.Text = "HTTP connection";
            // 
            // btnRefresh
            // 
            btnRefresh.Location = new Point(621, 30);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(138, 32);
            btnRefresh.TabIndex = 5;
            btnRefresh.Text = "WS DB Refresh";
            btnRefresh.Click += btnRefresh_Click;
            // 
            // dbtHttpServerPort
            // 
            dbtHttpServerPort.DbController = dbController;
            dbtHttpServerPort.DbFieldName = "HTTP_SERVER_PORT";
            dbtHttpServerPort.EditValue = "9193";
            dbtHttpServerPort.LabelControl = lblPort;
            dbtHttpServerPort.Location = new Point(464, 31);
            dbtHttpServerPort.Name = "dbtHttpServerPort";
            dbtHttpServerPort.Size = new Size(99, 20);
            dbtHttpServerPort.TabIndex = 4;
            // 
            // lblPort
            // 
            lblPort.Appearance.Options.UseTextOptions = true;
            lblPort.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPort.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPort.AutoSizeMode = LabelAutoSizeMode.None;
            lblPort.Location = new Point(349, 30);
            lblPort.Margin = new Padding(3, 0, 3, 0);
            lblPort.Name = "lblPort";
            lblPort.Padding = new Padding(2, 0, 2, 0);
            lblPort.Size = new Size(109, 21);
            lblPort.TabIndex = 34;
            lblPort.Text = "port";
            lblPort.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dbtHttpServerAddress
            // 
            dbtHttpServerAddress.DbController = dbController;
            dbtHttpServerAddress.DbFieldName = "HTTP_SERVER_ADDRESS";
            dbtHttpServerAddress.EditValue = "*";
            dbtHttpServerAddress.LabelControl = lblHttpServerAddress;
            dbtHttpServerAddress.Location = new Point(162, 32);
            dbtHttpServerAddress.Name = "dbtHttpServerAddress";
            dbtHttpServerAddress.Size = new Size(181, 20);
            dbtHttpServerAddress.TabIndex = 3;
            // 
            // lblHttpServerAddress
            // 
            lblHttpServerAddress.Appearance.Options.UseTextOptions = true;
            lblHttpServerAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblHttpServerAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblHttpServerAddress.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblHttpServerAddress.AutoSizeMode = LabelAutoSizeMode.None;
            lblHttpServerAddress.Location = new Point(8, 30);
            lblHttpServerAddress.Margin = new Padding(3, 0, 3, 0);
            lblHttpServerAddress.Name = "lblHttpServerAddress";
            lblHttpServerAddress.Padding = new Padding(2, 0, 2, 0);
            lblHttpServerAddress.Size = new Size(143, 32);
            lblHttpServerAddress.TabIndex = 31;
            lblHttpServerAddress.Text = "HTTP(S) server address";
            lblHttpServerAddress.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            edDescription.DbController = dbController;
            edDescription.DbFieldName = "DESCRIPTION";
            edDescription.EditValue = "";
            edDescription.LabelControl = lblDescription;
            edDescription.Location = new Point(131, 59);
            edDescription.Name = "edDescription";
            edDescription.Properties.MaxLength = 40;
            edDescription.SearchMode = DbSearchMode.Like;
            edDescription.Size = new Size(561, 20);
            edDescription.TabIndex = 49;
            // 
            // lblDescription
            // 
            lblDescription.Appearance.BackColor = Color.Transparent;
            lblDescription.Appearance.Options.UseBackColor = true;
            lblDescription.Appearance.Options.UseTextOptions = true;
            lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblDescription.AutoSizeMode = LabelAutoSizeMode.None;
            lblDescription.Location = new Point(16, 56);
            lblDescription.Name = "lblDescription";
            lblDescription.Padding = new Padding(3, 0, 3, 0);
            lblDescription.Size = new Size(106, 26);
            lblDescription.TabIndex = 52;
            lblDescription.Text = "Description";
            lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            edCode.DbController = dbController;
            edCode.DbFieldName = "CODE";
            edCode.LabelControl = lblCode;
            edCode.Location = new Point(131, 17);
            edCode.Name = "edCode";
            edCode.SearchMode = DbSearchMode.Like;
            edCode.Size = new Size(206, 20);
            edCode.TabIndex = 48;
            // 
            // lblCode
            // 
            lblCode.Appearance.BackColor = Color.Transparent;
            lblCode.Appearance.Options.UseBackColor = true;
            lblCode.Appearance.Options.UseTextOptions = true;
            lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblCode.AutoSizeMode = LabelAutoSizeMode.None;
            lblCode.Location = new Point(16, 14);
            lblCode.Name = "lblCode";
            lblCode.Padding = new Padding(3, 0, 3, 0);
            lblCode.Size = new Size(106, 26);
            lblCode.TabIndex = 51;
            lblCode.Text = "Code";
            lblCode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlTcpIntrnalConnection
            // 
            pnlTcpIntrnalConnection.Controls.Add(edtcpServerAddressXClients);
            pnlTcpIntrnalConnection.Controls.Add(lbltcpServerAddressXClients);
            pnlTcpIntrnalConnection.Controls.Add(edtcpInternalServerPort);
            pnlTcpIntrnalConnection.Controls.Add(lbltcpServerPort);
            pnlTcpIntrnalConnection.Controls.Add(edtcpInternalServerAddress);
            pnlTcpIntrnalConnection.Controls.Add(lbltcpServerAddress);
            pnlTcpIntrnalConnection.Location = new Point(15, 180);
            pnlTcpIntrnalConnection.Name = "pnlTcpIntrnalConnection";
            pnlTcpIntrnalConnection.Padding = new Padding(3);
            pnlTcpIntrnalConnection.Size = new Size(797, 67);
            pnlTcpIntrnalConnection.TabIndex = 50;
            pnlTcpIntrnalConnection.Text = "Internal tcp connection";
            // 
            // edtcpServerAddressXClients
            // 
            edtcpServerAddressXClients.DbController = dbController;
            edtcpServerAddressXClients.DbFieldName = "TCP_SVR_ADRS_XCLINT";
            edtcpServerAddressXClients.EditValue = "localhost";
            edtcpServerAddressXClients.LabelControl = lbltcpServerAddressXClients;
            edtcpServerAddressXClients.Location = new Point(463, 32);
            edtcpServerAddressXClients.Name = "edtcpServerAddressXClients";
            edtcpServerAddressXClients.Size = new Size(174, 20);
            edtcpServerAddressXClients.TabIndex = 7;
            // 
            // lbltcpServerAddressXClients
            // 
            lbltcpServerAddressXClients.Appearance.Options.UseTextOptions = true;
            lbltcpServerAddressXClients.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lbltcpServerAddressXClients.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lbltcpServerAddressXClients.AutoSizeMode = LabelAutoSizeMode.None;
            lbltcpServerAddressXClients.Location = new Point(348, 30);
            lbltcpServerAddressXClients.Margin = new Padding(3, 0, 3, 0);
            lbltcpServerAddressXClients.Name = "lbltcpServerAddressXClients";
            lbltcpServerAddressXClients.Padding = new Padding(2, 0, 2, 0);
            lbltcpServerAddressXClients.Size = new Size(109, 21);
            lbltcpServerAddressXClients.TabIndex = 36;
            lbltcpServerAddressXClients.Text = "for clients";
            lbltcpServerAddressXClients.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edtcpInternalServerPort
            // 
            edtcpInternalServerPort.DbController = dbController;
            edtcpInternalServerPort.DbFieldName = "TCP_SERVER_PORT";
            edtcpInternalServerPort.EditValue = "9193";
            edtcpInternalServerPort.LabelControl = lbltcpServerPort;
            edtcpInternalServerPort.Location = new Point(699, 32);
            edtcpInternalServerPort.Name = "edtcpInternalServerPort";
            edtcpInternalServerPort.Size = new Size(88, 20);
            edtcpInternalServerPort.TabIndex = 8;
            // 
            // lbltcpServerPort
            // 
            lbltcpServerPort.Appearance.Options.UseTextOptions = true;
            lbltcpServerPort.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lbltcpServerPort.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lbltcpServerPort.AutoSizeMode = LabelAutoSizeMode.None;
            lbltcpServerPort.Location = new Point(649, 31);
            lbltcpServerPort.Margin = new Padding(3, 0, 3, 0);
            lbltcpServerPort.Name = "lbltcpServerPort";
            lbltcpServerPort.Padding = new Padding(2, 0, 2, 0);
            lbltcpServerPort.Size = new Size(40, 21);
            lbltcpServerPort.TabIndex = 34;
            lbltcpServerPort.Text = "port";
            lbltcpServerPort.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // xtbVirtualTills
            // 
            xtbVirtualTills.Controls.Add(dbgVirtualTills);
            xtbVirtualTills.Name = "xtbVirtualTills";
            xtbVirtualTills.Size = new Size(766, 572);
            xtbVirtualTills.Text = "Virtual Tills";
            // 
            // dbgVirtualTills
            // 
            dbgVirtualTills.CanMerge = false;
            dbgVirtualTills.ChildGrids = new DbGrid[0];
            dbgVirtualTills.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("VIRTUAL_TILL_ID", "Virtual Tills", new string[] {
                    "SELECT t.id, t.code, t.description ",
                    "FROM tills t",
                    "WHERE 1= 1",
                    "AND t.till_type = 11",
                    "ORDER BY t.code"}, default(DbSearchMode), null, "", null, false, int.MaxValue, default(ColumnModes), null, Color.Red, default(GridColumnFieldTypes), false, default(DbSortMode))});
            dbgVirtualTills.DbController = dbController;
            dbgVirtualTills.DbTableName = "WONDS_VIRTUAL_TILLS";
            dbgVirtualTills.Dock = DockStyle.Fill;
            dbgVirtualTills.EmbeddedNavigator.Buttons.Append.Visible = false;
            dbgVirtualTills.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            dbgVirtualTills.EmbeddedNavigator.Buttons.Edit.Visible = false;
            dbgVirtualTills.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            dbgVirtualTills.EmbeddedNavigator.Buttons.Next.Visible = false;
            dbgVirtualTills.EmbeddedNavigator.Buttons.Prev.Visible = false;
            dbgVirtualTills.EmbeddedNavigator.Buttons.Remove.Visible = false;
            dbgVirtualTills.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[] {
                new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            dbgVirtualTills.ForeignKeyField = "ZENSARO_ID";
            dbgVirtualTills.Location = new Point(0, 0);
            dbgVirtualTills.MainView = vwVirtualTIlls;
            dbgVirtualTills.Name = "dbgVirtualTills";
            dbgVirtualTills.Size = new Size(766, 572);
            dbgVirtualTills.TabIndex = 0;
            dbgVirtualTills.UseEmbeddedNavigator = true;
            dbgVirtualTills.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { vwVirtualTIlls, gridView1 });
            // 
            // vwVirtualTIlls
            // 
            vwVirtualTIlls.GridControl = dbgVirtualTills;
            vwVirtualTIlls.Name = "vwVirtualTIlls";
            vwVirtualTIlls.OptionsCustomization.AllowColumnMoving = false;
            vwVirtualTIlls.OptionsCustomization.AllowFilter = false;
            vwVirtualTIlls.OptionsCustomization.AllowGroup = false;
            vwVirtualTIlls.OptionsCustomization.AllowSort = false;
            vwVirtualTIlls.OptionsDetail.AllowExpandEmptyDetails = true;
            vwVirtualTIlls.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            vwVirtualTIlls.OptionsDetail.AllowZoomDetail = false;
            vwVirtualTIlls.OptionsMenu.EnableColumnMenu = false;
            vwVirtualTIlls.OptionsMenu.EnableFooterMenu = false;
            vwVirtualTIlls.OptionsMenu.EnableGroupPanelMenu = false;
            vwVirtualTIlls.OptionsView.EnableAppearanceEvenRow = true;
            vwVirtualTIlls.OptionsView.EnableAppearanceOddRow = true;
            vwVirtualTIlls.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            vwVirtualTIlls.OptionsView.ShowGroupPanel = false;
            // 
            // gridView1
            // 
            gridView1.GridControl = dbgVirtualTills;
            gridView1.Name = "gridView1";
            // 
            // WondsDefinitionForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            ClientSize = new Size(1136, 573);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MenuText = "Wonds Definitions";
            MinimumSize = new Size(898, 597);
            Name = "WondsDefinitionForm";
            RibbonBigButton = true;
            RibbonPageGroupName = "Web Order And Delivery";
            RibbonPageName = "Order And Delivery";
            Text = "Wonds Definitions";
            SelectionChanged += WondsDefinitionForm_SelectionChanged;
            ((ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((ISupportInitialize)dbtInvalidateMessagesBL.Properties).EndInit();
            ((ISupportInitialize)dbtInvalidateSuperTokensTimeout.Properties).EndInit();
            ((ISupportInitialize)dbtInvalidateTokensTimeout.Properties).EndInit();
            ((ISupportInitialize)dbtCheckShopsMinutes.Properties).EndInit();
            ((ISupportInitialize)dbtRefreshDbMinutes.Properties).EndInit();
            ((ISupportInitialize)edtcpInternalServerAddress.Properties).EndInit();
            ((ISupportInitialize)xtbWonds).EndInit();
            xtbWonds.ResumeLayout(false);
            xtbZensaroDefinition.ResumeLayout(false);
            ((ISupportInitialize)gcTokenSecurity).EndInit();
            gcTokenSecurity.ResumeLayout(false);
            ((ISupportInitialize)chkEnableTokenSecurity.Properties).EndInit();
            ((ISupportInitialize)gcHttpConnection).EndInit();
            gcHttpConnection.ResumeLayout(false);
            ((ISupportInitialize)dbtHttpServerPort.Properties).EndInit();
            ((ISupportInitialize)dbtHttpServerAddress.Properties).EndInit();
            ((ISupportInitialize)edDescription.Properties).EndInit();
            ((ISupportInitialize)edCode.Properties).EndInit();
            ((ISupportInitialize)pnlTcpIntrnalConnection).EndInit();
            pnlTcpIntrnalConnection.ResumeLayout(false);
            ((ISupportInitialize)edtcpServerAddressXClients.Properties).EndInit();
            ((ISupportInitialize)edtcpInternalServerPort.Properties).EndInit();
            xtbVirtualTills.ResumeLayout(false);
            ((ISupportInitialize)dbgVirtualTills).EndInit();
            ((ISupportInitialize)vwVirtualTIlls).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            ResumeLayout(false);
        }
        #endregion
        // -------------------------
    }
}
