/*
 * Lets a user open a new shift for a till, an operator or both, depending on the shop's closing
 * type, by sending a synchronous XML request to a till over the message queues. When the form is
 * shown, the combos are filled and change handlers are wired so that Confirm is enabled only once
 * the required inputs are present. Confirm reads the selections, checks the operator's password
 * and calls RequestNewShift. That method validates the request, picks a receiving till, sends the
 * request, splits the reply and deserializes the new shift. Open shifts, the last 24-hour closing
 * and the logged-operator map come in through write-only properties, and TillID, OperatorID and
 * NewShift carry the result back out.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class OpenShiftForm : GenericAdminForm
    {
        /// <summary>
        /// Marks the boundary between XML documents in a till's reply; SplitMessage matches it
        /// exactly, including both newlines.
        /// </summary>
        private const string xmlSplitter = "\n@<<< xml documents splitter >>>>@\n";

        /// <summary>
        /// Maps int keys to till IDs; RequestNewShift prefers the entry under key 0 and otherwise
        /// takes the first value enumerated.
        /// </summary>
        private Dictionary<int, int> loggedOperators = new Dictionary<int, int>();
        private DbShift newShift;
        private int tillID;
        private int operatorID;
        private DbShift last24HourClosing;
        private DbShift[] openShifts;

        public OpenShiftForm()
        {
            InitializeComponent();
        }

        public int TillID => tillID;

        public int OperatorID => operatorID;

        public DbShift NewShift => newShift;

        public Dictionary<int, int> LoggedOperators
        {
            set => loggedOperators = value;
        }

        public DbShift[] OpenShifts
        {
            set => openShifts = value;
        }

        public DbShift Last24HourClosing
        {
            set => last24HourClosing = value;
        }

        /// <summary>
        /// Zeroing the results means a caller reading TillID, OperatorID or NewShift after a cancel
        /// sees no selection and no shift.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            operatorID = 0;
            tillID = 0;
            newShift = null;
            Close();
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // A TillID of 0 stands for no till: either nothing was picked or the till combo was
            // disabled.
            ImageComboBoxItem selectedItem = cbTills.SelectedItem;

            if (selectedItem == null)
            {
                tillID = 0;
            }
            else
            {
                tillID = Convert.ToInt32(selectedItem.Value);
            }

            selectedItem = cbOperators.SelectedItem;

            if (selectedItem == null)
            {
                operatorID = 0;
            }
            else
            {
                operatorID = Convert.ToInt32(selectedItem.Value);

                //verify password
                var opr = Admin.LocalDB.SelectObject<DbOperator>(operatorID);

                // Checks the typed text against the stored SHA512 hash, passing the operator's ID
                // as a further argument; this relies on SelectObject returning an operator for the
                // selected ID.
                if (!Encryption.VerifyHash(edPassword.Text, opr.PasswordHash, opr.ID, Algorithm.SHA512))
                {
                    QUAVORIXMessageBox.Show(Trl.T("Password is not correct"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // btnConfirm has DialogResult OK, so resetting it to None stops the dialog
                    // from closing and lets the user try again.
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            string errorDescription;
            if (!RequestNewShift(out errorDescription))
            {
                // An empty description means RequestNewShift failed without giving a reason, such
                // as an empty reply, an unexecuted command or a missing shift document, so a
                // generic message is shown.
                if (errorDescription == "")
                {
                    errorDescription = Trl.T("Error requesting new shift to the FrontEnd");
                }
                QUAVORIXMessageBox.Show(errorDescription, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }

        }

        private void OpenShiftForm_Shown(object sender, EventArgs e)
        {
            DbOperator[] operators = Admin.LocalDB.SelectObjectArray<DbOperator>();
            DbTill[] tills = Admin.LocalDB.SelectObjectArray<DbTill>();

            // With no shop, the method returns before the combos are filled, before Confirm is
            // disabled and before the change handlers are wired.
            if (Admin.AdminShop == null)
            {
                return;
            }

            // The secondary closing type wins, and the primary is used only when the secondary is
            // None. For example, secondary None and primary Till disables the operator group and
            // fills only the till combo.
            DbShift.ClosingType operatorClosingType = (DbShift.ClosingType)Convert.ToInt32(Admin.AdminShop["secondary_closing_type"]);
            if (operatorClosingType == DbShift.ClosingType.None)
            {
                operatorClosingType = (DbShift.ClosingType)Convert.ToInt32(Admin.AdminShop["primary_closing_type"]);
            }

            if (operatorClosingType == DbShift.ClosingType.Operator || operatorClosingType == DbShift.ClosingType.Both)
            {
                // The current operator's access level sets who can be listed: the current
                // operator, plus any operator whose profile level is not higher. For example, at
                // level 5, operators at levels 5 or below appear.
                int permissionProfileID = Convert.ToInt32(Globals.Operator["PERMISSION_PROFILE_ID"]);
                DbPermissionProfile permissionProfile = Admin.LocalDB.SelectObject<DbPermissionProfile>(permissionProfileID);
                int accessLevel = permissionProfile.AccessLevel;

                foreach (DbOperator item in operators)
                {
                    permissionProfile = Admin.LocalDB.SelectObject<DbPermissionProfile>(item.PermissionProfileID);
                    if (Globals.Operator.ID == item.ID ||
                        accessLevel >= permissionProfile.AccessLevel)
                    {
                        ImageComboBoxItem operatorItem = new ImageComboBoxItem(item.Code + " " + item.Description, item.ID);
                        cbOperators.Properties.Items.Add(operatorItem);
                    }
                }
            }
            else
            {
                grpOperator.Enabled = false;
            }

            if (operatorClosingType == DbShift.ClosingType.Till || operatorClosingType == DbShift.ClosingType.Both)
            {
                foreach (DbTill item in tills)
                {
                    // Only tills belonging to the admin shop are offered.
                    if (item.ShopId == Admin.AdminShop.ID)
                    {
                        ImageComboBoxItem tillItem = new ImageComboBoxItem(item.Code + " " + item.Description, item.ID);
                        cbTills.Properties.Items.Add(tillItem);
                    }
                }
            }
            else
            {
                cbTills.Enabled = false;
            }

            // Confirm stays disabled until UI_ItemsChanged finds every required input, and that
            // handler runs only through the events wired below.
            btnConfirm.Enabled = false;

            cbTills.SelectedIndexChanged += UI_ItemsChanged;
            cbOperators.SelectedIndexChanged += UI_ItemsChanged;
            edPassword.EditValueChanged += UI_ItemsChanged;
        }

        private void UI_ItemsChanged(object sender, EventArgs e)
        {
            // A disabled section counts as satisfied; an enabled operator group needs both an
            // operator and a non-empty password.
            bool t = cbTills.Enabled == false || cbTills.SelectedIndex != -1;

            bool o = grpOperator.Enabled == false || (cbOperators.SelectedIndex != -1 && edPassword.Text != string.Empty);

            btnConfirm.Enabled = (t && o);
        }

        private void OpenShiftForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
        }

        /// <summary>
        /// Request a new shift to open.
        /// </summary>
        /// <returns>True if the request is sent to the FrontEnd, false otherwise.</returns>
        private bool RequestNewShift(out string errorDescription)
        {
            // The checks run in order: active queues, duplicate shift, then the BeforeShiftOpening
            // hook. The first failure returns with its own description.
            errorDescription = "";
            if (Admin.MS.ActiveQueues == null || Admin.MS.ActiveQueues.Length == 0)
            {
                //I want at least one
                Trace.Trc("There are no active tills, so it is not possible to open a new shift");
                errorDescription = Trl.T("It is not possible to open a new shift because no till is active");
                return false;
            }

            if (ShiftAlreadyExists(OperatorID, TillID))
            {
                errorDescription = Trl.T("There is already an open shift for the same operator/till.");
                return false;
            }

            // A true result from BeforeShiftOpening aborts the request.
            if (Admin.PM.BeforeShiftOpening(openShifts, last24HourClosing, operatorID, TillID))
            {
                errorDescription = Trl.T("Open shift request was aborted");
                return false;
            }

            // The first active queue is the fallback, used when no queue's TillID matches the
            // receiving till.
            MessageQueueManager receivingQueue = Admin.MS.ActiveQueues[0];

            int receivingTillID = 0;

            // Picks the receiving till. A selected till is used directly; otherwise, with an
            // operator selected, the key 0 entry is used, or else the first value. For example,
            // TillID 0, OperatorID 7 and a map of {0:3, 7:4} give till 3. With both IDs 0 the
            // result stays 0 and the request fails.
            if (TillID != 0)
            {
                receivingTillID = TillID;
            }
            else
            {
                if (OperatorID != 0)
                {
                    if (loggedOperators.ContainsKey(0))
                    {
                        receivingTillID = loggedOperators[0];
                    }
                    else
                    {
                        if (loggedOperators.Count > 0)
                        {
                            foreach (int item in loggedOperators.Values)
                            {
                                receivingTillID = item;
                                break;
                            }
                        }
                    }
                }
            }

            if (receivingTillID == 0)
            {
                Trace.Trc("It is not possible to open a shift for operator {0} because no till can process the request", OperatorID);
                errorDescription = Trl.T("There is no till that can process the request.");
                return false;
            }
            Trace.Trc("Requesting to open a new shift to till id {0} for operator id {1}", receivingTillID, OperatorID);

            foreach (MessageQueueManager manager in Admin.MS.ActiveQueues)
            {
                if (manager.TillID == receivingTillID)
                {
                    receivingQueue = manager;
                    break;
                }
            }

            string message = string.Format("<open-new-shift>\n <till-id>{0}</till-id>\n <operator-id>{1}</operator-id>\n</open-new-shift>", receivingTillID, OperatorID);
            string response;

            // The request goes to the chosen queue's destination address with 30000 as the timeout
            // argument; a false result is reported as a timeout.
            if (!Admin.MS.SendSynchronousMessage(message, out response, receivingQueue.DestinationIpAddress, 30000))
            {
                errorDescription = Trl.T("The open new shift request timed out");
                return false;
            }

            // An empty reply fails with an empty description, so the caller shows its generic
            // error.
            if (string.IsNullOrEmpty(response))
            {
                return false;
            }

            //I could receive two different messages, the message is true if permission is granted, the second message is the shift object

            StringCollection splittedMessage = SplitMessage(response);

            // The first document must be XML whose root has an executed child, which is read as a
            // boolean.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(splittedMessage[0]);
            XmlNode commandNode = doc.DocumentElement;

            bool executed = Convert.ToBoolean(commandNode.SelectSingleNode("executed").InnerText);

            // The granted node is consulted only when executed is false and the node is present;
            // an explicit false gives the permission error.
            if (!executed && commandNode.SelectSingleNode("granted") != null && !Convert.ToBoolean(commandNode.SelectSingleNode("granted").InnerText))
            {
                errorDescription = Trl.T("The specified operator is not allowed to open a new shift");
                return false;
            }

            // A reply that was not executed, or has no shift document, is treated as a failure.
            if (!executed || splittedMessage.Count < 2)
            {
                return false;
            }

            // The second document is deserialized as the new shift; any further documents are
            // ignored.
            newShift = Serializator.DeserializeString<DbShift>(splittedMessage[1]);

            Admin.PM.AfterShiftOpening(newShift);

            return true;
        }


        /// <summary>
        /// Return true if the two parameters match the operatorID or tillID of one of the open shifts.
        /// </summary>
        private bool ShiftAlreadyExists(int operatorToCheck, int tillToCheck)
        {
            // Both flags persist across iterations, so an operator match in one shift and a till
            // match in another also return true. For example, shifts (op 5, till 1) and (op 2,
            // till 9) checked with (5, 9) return true at the second shift. A zero argument matches
            // any shift, so (0, 0) is true whenever any shift is open.
            bool operatorExists = false;
            bool tillExists = false;

            if (openShifts == null)
            {
                return false;
            }

            for (int i = 0; i < openShifts.Length; i++)
            {
                if (operatorToCheck == 0 || openShifts[i].OperatorID == operatorToCheck)
                {
                    operatorExists = true;
                }

                if (tillToCheck == 0 || openShifts[i].TillID == tillToCheck)
                {
                    tillExists = true;
                }

                if (tillExists && operatorExists)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Always returns at least one element: a message without the splitter comes back whole,
        /// and a trailing splitter yields an empty last element. For example, "A" + splitter + "B"
        /// gives "A" and "B".
        /// </summary>
        public StringCollection SplitMessage(string message)
        {
            StringCollection toReturn = new StringCollection();
            int offset = 0;
            int index;
            do
            {
                index = message.IndexOf(xmlSplitter, offset);
                if (index < 0)
                {
                    toReturn.Add(message.Substring(offset));
                }
                else
                {
                    toReturn.Add(message.Substring(offset, index - offset));
                    // Advancing past the whole splitter keeps it out of the next piece and lets
                    // the next search start after it.
                    offset = index + xmlSplitter.Length;
                }
            }
            while (index >= 0);

            return toReturn;
        }
    }
}
