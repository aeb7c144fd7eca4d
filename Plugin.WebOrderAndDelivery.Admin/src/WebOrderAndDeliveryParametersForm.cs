/*
 * Holds the settings form for web ordering and delivery. Its data-bound controls read and write
 * parameter fields, and two buttons ask a remote service over TCP to refresh its database
 * snapshot. The constructor applies the approval check box's state once. On load, the
 * custom-attributes control is filled and filtered by category. Two controller hooks run on their
 * own events: one puts the operator's visibility criterion into an emptied form, the other sets up
 * two combo boxes. Both refresh buttons go through RefreshZensaroServiceDb, each with its own
 * address and port fields, and it shows a wait form that it closes on each path before its message
 * box.
 */
namespace Plugin.WebOrderAndDelivery.Admin
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.Admin.StandardForms;
    using QUAVORIX.Admin;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.Core.Debug;
    using QUAVORIX.Translation;
    using QUAVORIX.Update.Components;
    using QUAVORIX.Utilities;
    using QUAVORIX.Serialization;
    using Plugin.OrderAndDelivery.SharedClasses;
    using QUAVORIX.SharedData;
    using System.Xml;

    public partial class WebOrderAndDeliveryParametersForm : QUAVORIX.Admin.Components.FormBase
    {
        #region Labels

        protected GroupControl pnlCustomer;
        protected QUAVORIXLabelControl lblCustomerVisibility;
        protected DbSearchComboBox cbCustomerVisibilityCriteria;

        protected GroupControl pnlWebTransactions;
        protected DbSearchComboBox cbWebCreditCard;
        protected QUAVORIXLabelControl lblCreditCard;

        protected QUAVORIXLabelControl lblWebCashPayment;
        protected DbSearchComboBox cbWebCashPayment;

        protected QUAVORIXLabelControl lblWebOperator;
        protected DbSearchComboBox cbWebOperator;

        protected QUAVORIXLabelControl lblCustomerPayment;
        protected DbSearchComboBox cbPrepaymentPayment;

        private GroupControl pnlTcpIntrnalConnection;
        private DbTextEdit edtcpInternalServerAddress;
        private QUAVORIXLabelControl lbltcpServerAddress;

        protected QUAVORIXLabelControl lblWebCreditCardPayment;
        protected DbSearchComboBox cbWebCreditCardPayment;
        private DbTextEdit edtcpInternalServerPort;
        private QUAVORIXLabelControl lbltcpServerPort;
        /// <summary>
        /// btnForceDBRefresh_Click sends its refresh to this address, paired with the port typed in
        /// edtcpInternalServerPort.
        /// </summary>
        private DbTextEdit edtcpServerAddressXClients;
        private QUAVORIXLabelControl lbltcpServerAddressXClients;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabMainParameters;
        private DevExpress.XtraTab.XtraTabPage tabMailParameters;
        private DevExpress.XtraEditors.GroupControl pnlSendMailParameters;
        protected QUAVORIXLabelControl lblMailBodyTEmplate;
        protected DbComboBox cbMailBodyTemplate;
        private DbTextEdit edSupportREceivers;
        private QUAVORIXLabelControl lblSupportReceivers;
        protected QUAVORIXLabelControl lblWebDebitorPayment;
        protected DbSearchComboBox cbWebDebitorPayment;

        protected QUAVORIXLabelControl lblWebChequePayment;
        protected DbSearchComboBox cbWebChequePayment;

        protected QUAVORIXLabelControl lblWebVoucherPayment;
        protected DbSearchComboBox cbWebVoucherPayment;

        protected DbSearchComboBox cbVoucher;
        protected QUAVORIXLabelControl lblVoucher;

        private SimpleButton btnDbRefresh;

        #endregion

        private GroupControl pnlAuth;
        protected DbTextEdit edSuperUserUsername;
        protected QUAVORIXLabelControl lblSingleUserName;
        private DevExpress.Data.Linq.EntityInstantFeedbackSource entityInstantFeedbackSource1;
        private SimpleButton btnChgSUPassword;
        private DbCheckEdit chkKeepTableOwnership;
        private GroupControl pnlOverrideTcpConnection;
        private DbTextEdit edOverrideServerAddress;
        private QUAVORIXLabelControl lblOverrideAddress;
        private SimpleButton btnOverrideZensaroRefresh;
        /// <summary>
        /// btnOverrideZensaroRefresh_Click sends its refresh to the address in this editor, paired
        /// with the port in edOverrideTcpPort.
        /// </summary>
        private DbTextEdit edOverrideAddressClient;
        private QUAVORIXLabelControl lblOverrideAddressClient;
        private DbTextEdit edOverrideTcpPort;
        private QUAVORIXLabelControl lblOverrideTcpPort;
        private DbTextEdit edOverrideVersion;
        private QUAVORIXLabelControl lblOverrideVersion;
        private GroupControl grpUserFields;
        private DbGrid grdLanguageMapping;
        private DbCheckEdit chkVerifyCustomersViaEmail;
        private DevExpress.XtraGrid.Views.Grid.GridView vwLanguageMapping;
        protected DbTextEdit edPrepayLimitHigh;
        protected QUAVORIXLabelControl lblPrepayLimitHigh;
        protected DbTextEdit edPrepayLimitLow;
        protected QUAVORIXLabelControl lblPrepayLimitLow;
        private DbCheckEdit chkSplitKeeporder;
        protected GroupControl pnlDiscount;
        private DbCheckEdit dbDiscountedItemsReadonly;
        protected QUAVORIXLabelControl lblZensaroDiscount;
        protected DbComboBox cbZensaroDiscount;
        protected DbSearchComboBox cbSmtpSettings;
        protected QUAVORIXLabelControl lblSmtpSettings;
        protected DbGrid gdZensaroEmailParameters;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwZensaroEmailParameters;
        protected QUAVORIXLabelControl lblZensaroMailParametersByTransType;
        private DbCheckEdit ckTableItemsApproval;
        protected DbTextEdit dbMaxItemsForceApprove;
        protected QUAVORIXLabelControl lblMaxItemsForceApprove;
        protected QUAVORIXLabelControl lblTopupPrepayment;
        protected DbSearchComboBox cbTopupPrepayment;
        private DevExpress.XtraTab.XtraTabPage tabAdditionalParameters;
        protected QUAVORIX.Admin.CustomAttributes ucCustomAttributes;
        private DevExpress.XtraEditors.GroupControl grpCustomAttributes;
        protected QUAVORIXLabelControl lblCustomAttributesCategory;
        protected DbSearchComboBox cbCustomAttributesCategories;
        protected QUAVORIXLabelControl lblCreditLimitHigh;
        protected DbTextEdit edCreditLimitHigh;
        private DbCheckEdit ckFreezeOrderItems;
        #region Generated Code

        private System.ComponentModel.IContainer components = null;

        #endregion Generated Code
        public WebOrderAndDeliveryParametersForm()
        {
            InitializeComponent();

            // Calls the check box's change handler directly, with null sender and arguments, so
            // its effect on the form matches the designer's starting check state before the user
            // changes anything.
            ckTableItemsApproval_CheckedChanged(null, null);

            // Moves the label to the back of the z-order, so any control that overlaps it is drawn
            // on top.
            lblZensaroMailParametersByTransType.SendToBack();
        }

        #region Event Handlers
        private void btnChangeSUPassword_Click(object sender, EventArgs e)
        {
            // Opens the password dialog with insert set to false, the same flag that
            // ChangeSuperUserPassword passes to Setup.
            ChangeSuperUserPassword(false);
        }
        #endregion
        #region Methods
        /// <summary>
        /// The dialog is modal and owned by this form, and the using block disposes it once
        /// ShowDialog returns. The insert flag is only forwarded to Setup.
        /// </summary>
        private void ChangeSuperUserPassword(bool insert)
        {
            using (ChangeSUPasswordForm change = new ChangeSUPasswordForm())
            {
                change.Setup(insert);
                change.ShowDialog(this);
            }
        }
        #endregion
        private void WebOrderAndDeliveryParametersForm_Load(object sender, EventArgs e)
        {
            
            // Fills the custom-attributes control first; the category filter on its grid is
            // assigned on the next line.
            ucCustomAttributes.LoadCustomAttributes();
            // The filter starts with " AND", so it is added to the grid's existing condition. It
            // limits the grid to attributes in the category stored in
            // zensaro_parameters.cust_attr_category_id.
            ucCustomAttributes.grdCustomAttributes.ExtraFilter = new string[] { " AND custom_attribute_id IN (SELECT ca.id FROM custom_attributes ca INNER JOIN zensaro_parameters p ON ca.category_id = p.cust_attr_category_id)" };
        }

        /// <summary>
        /// The emptied form, and so new parameters, get the operator's visibility criterion; loaded
        /// parameters show their own.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            // Convert.ToInt32 turns a null reference into 0 but throws on DBNull or text that is
            // not a number. A missing operator value therefore fails here, unlike the SafeConvert
            // calls used for the ports.
            cbCustomerVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }

        private void btnOverrideZensaroRefresh_Click(object sender, EventArgs e)
        {
            // Uses the override client address and override port rather than the regular address
            // fields.
            RefreshZensaroServiceDb(edOverrideAddressClient.Text, SafeConvert.ToInt32(edOverrideTcpPort.Text));
        }

        private void btnForceDBRefresh_Click(object sender, EventArgs e)
        {
            RefreshZensaroServiceDb(edtcpServerAddressXClients.Text, SafeConvert.ToInt32(edtcpInternalServerPort.Text));
        }

        /// <summary>
        /// Sends a single XML request to address:port and reports the outcome in a message box.
        /// There are four outcomes: the connection fails, the service reports failure, the service
        /// reports success, or no answer is returned in time.
        /// </summary>
        private void RefreshZensaroServiceDb(string address, int port)
        {
            ShowWaitForm(this, Trl.T("Updating..."));
            TcpConnection con = null;
            try
            {
                con = new TcpConnection(address,
                    port,
                    0,
                    string.Empty,
                    0,
                    false,
                    60);

                // Builds a document whose root is an empty refresh-db element; that root is the
                // whole request.
                XmlDocument doc = new XmlDocument();
                XmlElement ele = doc.CreateElement(string.Empty, "refresh-db", string.Empty);
                doc.AppendChild(ele);
                // A connection object without a TcpClient is treated as unreachable. The early
                // return still passes through finally, which terminates the connection.
                if (con.TcpClient == null)
                {
                    CloseWaitForm();
                    QUAVORIXMessageBox.Show(this,
                        Trl.T("Unable to contact the webservice."),
                        Trl.T("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                XmlDocument responses;
                // A false result is shown as information saying the snapshot is still downloading,
                // not as an error.
                bool rv = con.WaitForAnswer(doc, out responses, 200000);
                if (rv)
                {
                    string message = string.Empty;
                    // The result and message are read as children of the response's first node. A
                    // missing result node counts as failure, just like a false one.
                    XmlNode resultNode = responses.FirstChild.SelectSingleNode("result");
                    // Example: a reply whose first node holds result "false" and message "login
                    // failed" shows the DB error text followed by "login failed". If the reply has
                    // no message node, the text after the line break is empty.
                    if (resultNode == null || !SafeConvert.ToBoolean(resultNode.InnerText))
                    {
                        XmlNode messageNode = responses.FirstChild.SelectSingleNode("message");
                        if (messageNode != null)
                        {
                            message = messageNode.InnerText;
                        }

                        CloseWaitForm();
                        QUAVORIXMessageBox.Show(this,
                       Trl.T("The webservice is not able to connect to the DB.\n{0}", message),
                       Trl.T("Error"),
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Reached only when the result node exists and SafeConvert reads it as
                        // true.
                        CloseWaitForm();
                        QUAVORIXMessageBox.Show(this,
                            Trl.T("Zensaro Database snapshot refresh is completed."),
                            Trl.T("Information"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                }
                else
                {
                    CloseWaitForm();
                    QUAVORIXMessageBox.Show(this,
                        Trl.T("Zensaro Database snapshot is still downloading."),
                        Trl.T("Information"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try block lands here, including a null responses or
                // FirstChild. It is logged first, then the wait form is closed before the error
                // box appears.
                QUAVORIX.Core.Debug.Trace.LogException(ex);
                CloseWaitForm();
                QUAVORIXMessageBox.Show(this,
                    Trl.T("Unable to connect to the server.\n{0}", ex.Message),
                    Trl.T("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                // The check is needed because the constructor may throw before con is assigned.
                // Every other path, including the early return, terminates the connection here.
                if (con != null)
                {
                    con.Terminate();
                }
            }
        }

        /// <summary>
        /// Runs after the controller has set up its controls, and fills the two code combo boxes
        /// through helper methods.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            SetupIsoCodeComboBox();
            SetupQuavorixCodeComboBox();
        }
    }
}
