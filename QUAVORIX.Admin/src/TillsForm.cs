/*
 * Validates the till settings edited on the form and keeps its lookup lists in step with the till
 * being edited. The input check reads the editors, grids and selected records of dbController,
 * shows a message box for each problem found and returns false. Some problems end that check at
 * once, while the rest only clear a flag, so several messages can appear in one pass. The
 * visibility setter registers or removes SqlParser macros taken from the record's shop, id and
 * till type, then reloads the hall, template, scheduling and price level lookups. Four checkbox
 * handlers keep two pairs of flags mutually exclusive, and a separate check compares each
 * production center and shared printer referenced by a selected till with the visibility criteria
 * of that till's shop, stopping at the first mismatch.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Messaging;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class TillsForm : FormBase
    {
        /// <summary>
        /// Returns true only when no blocking problem is found. The template checks, the price
        /// level check and the guest count check return false at once, so later checks do not run.
        /// The hall, action, address, plugin set and scheduling checks clear ret and go on. The two
        /// fast login messages are warnings only and never change the result.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            // Cleared, not returned, by the later checks, so every remaining problem is reported
            // in the same pass.
            bool ret = true;

            // This is null when cbTillType is DBNull. That value is only used below when
            // the type is set, or in the hall check, where a DBNull type is not among the excluded
            // types.
            KeyboardConfig.KeyboardTypes? keyboardType = cbTillType.DbValue == DBNull.Value ? null : (KeyboardConfig.KeyboardTypes)Enum.ToObject(typeof(KeyboardConfig.KeyboardTypes), cbTillType.DbValue);
            // Template rules are checked only when a till type is chosen and no more than one
            // record is selected; with several records selected they are skipped.
            if (cbTillType.DbValue != DBNull.Value && dbController.SelectedRecords.RecordCount <= 1)
            {
                // These four keyboard types need a template; any other type may be saved without
                // one.
                if (cbTillTemplate.DbValue == DBNull.Value && (keyboardType == KeyboardConfig.KeyboardTypes.Touch || keyboardType == KeyboardConfig.KeyboardTypes.PocketPC || keyboardType == KeyboardConfig.KeyboardTypes.EnhancedTouch || keyboardType == KeyboardConfig.KeyboardTypes.EnhancedPocketPC))
                {
                    QUAVORIXMessageBox.Show(Trl.T("Till template selection is mandatory"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // A template value that is set but matches no item in the combo is reported as
                // incompatible with the type, except for Monitor tills.
                if (cbTillTemplate.DbValue != DBNull.Value && cbTillTemplate.SelectedItem == null && keyboardType != KeyboardConfig.KeyboardTypes.Monitor)
                {
                    QUAVORIXMessageBox.Show(Trl.T("The selected Till template is not compatible with the selected Till type"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            // Only a warning: it appears when the login mode was changed in this edit and is now
            // FastLogin, and the save is not blocked.
            if (cbFastLogin.IsModified && Convert.ToInt32(cbFastLogin.DbValue) == (int)DbTill.LoginModes.FastLogin)
            {
                QUAVORIXMessageBox.Show(Trl.T("WARNING!!!\nThe fast login parameter without password is not safe, its use is not recommended."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);//Avviso importante
            }

            // Force pricelevel needs a default price level; EditValue is tested for DBNull, so an
            // empty combo fails.
            if (chkForcePricelevel.Checked && cbDefaultPricelevel.EditValue is DBNull)
            {
                QUAVORIXMessageBox.Show(Trl.T("If the force pricelevel flag is checked, the default pricelevel must be defined."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // An empty guest count is allowed and only a negative number is rejected; the user is
            // then taken to the field on the table service tab.
            if (edDefaultGuestsNum.DbValue != DBNull.Value && Convert.ToInt32(edDefaultGuestsNum.DbValue) < 0)
            {
                QUAVORIXMessageBox.Show(Trl.T("The default number of guest cannot be less than zero"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Opening the table service tab
                tabControl.SelectedTabPage = tabTableService;
                // Setting the focus to the value number of guests
                edDefaultGuestsNum.Focus();
                return false;
            }

            // Hall rules apply to every till type except the six listed, and only when the hall
            // grid has rows.
            if (keyboardType != KeyboardConfig.KeyboardTypes.VendingMachine &&
                keyboardType != KeyboardConfig.KeyboardTypes.CardLoader &&
                keyboardType != KeyboardConfig.KeyboardTypes.CardInfoTerminal &&
                keyboardType != KeyboardConfig.KeyboardTypes.Macro &&
                keyboardType != KeyboardConfig.KeyboardTypes.Popup &&
                // Jira 11775: keyboardtype macro non devono avere più halls                
                keyboardType != KeyboardConfig.KeyboardTypes.KeyPlaceholderConversion &&
                vwTillHalls.DataRowCount != 0)
            {
                // A grid whose single row yields no DataRow is skipped, so that one row does not
                // demand a default hall.
                if (vwTillHalls.DataRowCount != 1 ||
                    vwTillHalls.GetDataRow(0) != null)
                {
                    var defaultHallsCount = 0;
                    for (int i = 0; i < vwTillHalls.DataRowCount; i++)
                    {
                        var dr = vwTillHalls.GetDataRow(i);
                        // A USED value of 2 is counted as a default hall, as the messages below
                        // show; rows without a DataRow are ignored.
                        if (dr != null && Convert.ToInt32(dr["USED"]) == 2)
                        {
                            defaultHallsCount++;
                        }
                    }

                    // Example: three halls with USED 1, 2, 2 give a count of 2 and reach the
                    // branch below; USED 1, 1, 1 gives 0 and reaches this message.
                    if (vwTillHalls.DataRowCount > 0 && defaultHallsCount == 0)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("It is necessary to define the default hall"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ret = false;
                    }
                    else if (defaultHallsCount > 1)
                    {
                        // A second pass marks the USED cell of each default hall, so the user can
                        // see which rows conflict.
                        for (int i = 0; i < vwTillHalls.DataRowCount; i++)
                        {
                            var dr = vwTillHalls.GetDataRow(i);
                            if (dr != null && Convert.ToInt32(dr["USED"]) == 2)
                            {
                                grdTillHalls.SetCellError(i, "USED", QUAVORIX.Translation.Trl.T("Only one hall can be set as default"));
                            }
                        }

                        QUAVORIXMessageBox.Show(Trl.T("Only one hall can be set as default"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ret = false;
                    }
                }
            }

            // Every till action row is scanned; one message is shown per offending row, so two bad
            // rows give two messages.
            if (vwTillActions.DataRowCount > 0)
            {
                for (int i = 0; i < vwTillActions.DataRowCount; i++)
                {
                    var dr = vwTillActions.GetDataRow(i);
                    if (dr != null)
                    {
                        // Both columns go through Convert.ToInt32 and are compared with the
                        // integer values of the enums.
                        int tillAction = Convert.ToInt32(dr["TILL_ACTION"]);
                        int actionFunction = Convert.ToInt32(dr["ACTION_FUNCTION"]);
                        if (tillAction == (int)DbEventDrivenTillTask.TillEvent.AfterLogin)
                        {
                            if (actionFunction == (int)DbEventDrivenTillTask.TaskType.Shutdown || actionFunction == (int)DbEventDrivenTillTask.TaskType.Reboot
                                || actionFunction == (int)DbEventDrivenTillTask.TaskType.CopyJournalsToDB || actionFunction == (int)DbEventDrivenTillTask.TaskType.CopyTracesToDB)
                            {
                                QUAVORIXMessageBox.Show(Trl.T("The action 'After login' must not be associated to the functions\nShutdown, Reboot, Copy journal files on database, Copy traces files on database\nbecause they have no sense or they cause a login  too slow."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                ret = false;
                            }
                        }
                    }
                }
            }

            // The address text may carry a port. After SplitAddressPortString the code parses
            // edP2PAddressText as the host and reads p2PPort as the port, which stays null when
            // none was given.
            if (!string.IsNullOrEmpty(edP2PAddress.Text))
            {
                IPAddress iPAddress = null;
                var edP2PAddressText = edP2PAddress.Text;
                string p2PPort = null;
                bool isIpv6 = false;
                MessageService.SplitAddressPortString(ref edP2PAddressText, ref p2PPort, ref isIpv6);
                // An empty port string, as opposed to null, counts as invalid, so an address whose
                // port part is empty is rejected while an address with no port at all is accepted.
                if (!IPAddress.TryParse(edP2PAddressText, out iPAddress) || (p2PPort != null && p2PPort == ""))
                {
                    QUAVORIXMessageBox.Show(Trl.T("The provided IP address '{0}' is not valid.", edP2PAddress.Text), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);//Attenzione
                    ret = false;
                }
                // The port check runs even when the address failed, so both messages can appear. A
                // port that Convert.ToInt32 cannot read, such as "80a", or one too large for an
                // int, throws and gets the same range message. Example: 1024 fails, 1025 and 65535
                // pass, 65536 fails.
                try
                {
                    if (!string.IsNullOrWhiteSpace(p2PPort))
                    {
                        int iP2PPort = Convert.ToInt32(p2PPort);
                        if (iP2PPort < 1025 || iP2PPort > 65535)
                        {
                            QUAVORIXMessageBox.Show(Trl.T("Warning!!!\nThe Peer2Peer PORT parameter {0} is not in the valid range.", p2PPort));
                            ret = false;
                        }
                    }
                }
                catch (Exception)
                {
                    QUAVORIXMessageBox.Show(Trl.T("Warning!!!\nThe Peer2Peer PORT parameter {0} is not in the valid range.", p2PPort));
                    ret = false;
                }
            }

            //
            // Check Till.QRCodeIPAddress/QRCodeDefaultGateway/QRCodeSubnetMask/QRCodePreferredDNSServer/QRCodeAlternateDNSServer
            //
            IPAddress ipAddress;
            // The five QR code network fields are optional, and each non-empty one must parse as
            // an IPAddress. Only the syntax is tested, so any well-formed address is accepted as a
            // mask or gateway.
            if (!string.IsNullOrEmpty(edQRCodeIPAddress.Text))
            {
                if (!IPAddress.TryParse(edQRCodeIPAddress.Text, out ipAddress))
                {
                    QUAVORIXMessageBox.Show(Trl.T("The provided QRCode IP address '{0}' is not valid.", edQRCodeIPAddress.Text), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ret = false;
                }
            }
            if (!string.IsNullOrEmpty(edQRCodeDefaultGateway.Text))
            {
                if (!IPAddress.TryParse(edQRCodeDefaultGateway.Text, out ipAddress))
                {
                    QUAVORIXMessageBox.Show(Trl.T("The provided QRCode Deafault Gateway address '{0}' is not valid.", edQRCodeDefaultGateway.Text), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ret = false;
                }
            }
            if (!string.IsNullOrEmpty(edQRCodeSubnetMask.Text))
            {
                if (!IPAddress.TryParse(edQRCodeSubnetMask.Text, out ipAddress))
                {
                    QUAVORIXMessageBox.Show(Trl.T("The provided QRCode Subnet Mask address '{0}' is not valid.", edQRCodeSubnetMask.Text), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ret = false;
                }
            }
            if (!string.IsNullOrEmpty(edPreferredQRCodeDNSServer.Text))
            {
                if (!IPAddress.TryParse(edPreferredQRCodeDNSServer.Text, out ipAddress))
                {
                    QUAVORIXMessageBox.Show(Trl.T("The provided preferred QRCode DNS Server address '{0}' is not valid.", edPreferredQRCodeDNSServer.Text), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ret = false;
                }
            }
            if (!string.IsNullOrEmpty(edAlternateQRCodeDNSServer.Text))
            {
                if (!IPAddress.TryParse(edAlternateQRCodeDNSServer.Text, out ipAddress))
                {
                    QUAVORIXMessageBox.Show(Trl.T("The provided alternate QRCode DNS Server address '{0}' is not valid.", edAlternateQRCodeDNSServer.Text), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ret = false;
                }
            }

            // The string returned for the OP. alias is appended after the last condition of the
            // query below as further SQL.
            var operatorsPattern = Admin.GetChildVisibilitiy("OP.");

            // Finds operators allowed to fast login whose permission profile has a password policy
            // id above zero.
            var dtOps = Globals.SelectDataTable(@"SELECT OP.id 
                 FROM operators OP
                 JOIN permission_profiles PP ON OP.permission_profile_id = PP.id
                 WHERE password_policy_id > 0
                 AND OP.can_fast_login = 1 " + operatorsPattern);

            // Warning only, shown when such operators exist and the login mode was changed to
            // FastLogin in this edit.
            if (dtOps.Rows.Count > 0 && cbFastLogin.IsModified && ((DbTill.LoginModes)cbFastLogin.EditValue) == DbTill.LoginModes.FastLogin)
            {
                QUAVORIXMessageBox.Show(Trl.T("Warning!!! One or more operators have a permissions profile associated with a policy.\n" +
                    "The policies and the 'Fast login' parameter are incompatible.\n" +
                    "If you want to use the 'Fast login' without password with these operators\n" +
                    "you need to remove the policy from the relative permissions profile.\n" +
                    "The problem does not exist if on the tills is setted the 'Fast login and password'."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            //Plugin Set
            var currentPluginSets = new List<int?>();
            // Collects the stored PLUGIN_SET_ID of each selected till, using OriginalValue rather
            // than the edited value.
            foreach (DbDataRecord r in dbController.SelectedRecords)
            {
                currentPluginSets.Add(SafeConvert.ToNullableInt32(r.GetField("PLUGIN_SET_ID").OriginalValue));
            }
            // The license check runs only when every selected till had the same plugin set.
            // Example: tills with 3, 3, 3 give one distinct value and are checked; 3, null, 3 give
            // two and the check is skipped, since null counts as its own value.
            if (cbPluginSet.EditValue != null && currentPluginSets.Distinct().Count() == 1)
            {
                var currentPluginSet = currentPluginSets.FirstOrDefault();
                // Nothing is checked when the chosen set equals the stored one.
                if (currentPluginSet != SafeConvert.ToNullableInt32(cbPluginSet.EditValue))
                {
                    string message;
                    var tillIds = new List<int>();
                    foreach (DbDataRecord r in dbController.SelectedRecords)
                    {
                        tillIds.Add(r.ID);
                    }
                    // Passes the ids of all selected tills with the old and the new set id; on
                    // failure the message returned through the out parameter is what the user
                    // sees.
                    if (!PluginSetLicenseChecker.CheckLicensedPluginsForTill(tillIds, SafeConvert.ToInt32(currentPluginSet), SafeConvert.ToInt32(cbPluginSet.EditValue), true, out message))
                    {
                        QUAVORIXMessageBox.Show(message, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ret = false;
                    }
                }
            }

            // Each schedule row is checked on its own for inverted ranges, then against every
            // later row for overlap. Problems are marked on the grid cells rather than shown in a
            // message box, and ret is cleared.
            if (vwTillTemplateScheduling.DataRowCount > 0)
            {
                for (int i = 0; i < vwTillTemplateScheduling.DataRowCount; i++)
                {
                    var dr = vwTillTemplateScheduling.GetDataRow(i);
                    if (dr != null)
                    {
                        var dayOfWeek = Convert.ToInt32(dr["DAY_OF_WEEK"]);
                        // VALID_FROM and VALID_TO may be empty, and an empty bound leaves that
                        // side of the range open.
                        DateTime? dateFrom = SafeConvert.ToNullableDate(dr["VALID_FROM"]);
                        DateTime? dateTo = SafeConvert.ToNullableDate(dr["VALID_TO"]);
                        // Unlike the validity dates, the times are converted without a null check,
                        // so each row is expected to have both.
                        var timeFrom = Convert.ToDateTime(dr["START_TIME"]);
                        var timeTo = Convert.ToDateTime(dr["END_TIME"]);

                        // Only a TO strictly before FROM is flagged; FROM and TO on the same day
                        // pass this check.
                        if (dateTo.HasValue && dateFrom.HasValue && dateTo.Value < dateFrom.Value)
                        {
                            grdTillTemplateScheduling.SetCellError(i, "VALID_FROM", QUAVORIX.Translation.Trl.T("FROM cannot bigger or equal than TO"));
                            grdTillTemplateScheduling.SetCellError(i, "VALID_TO", QUAVORIX.Translation.Trl.T("TO cannot be lower or equal than FROM"));
                            ret = false;
                        }

                        // END equal to START is flagged as well as END before START, so a span
                        // such as 22:00 to 02:00 cannot be entered in one row.
                        if (timeTo <= timeFrom)
                        {
                            grdTillTemplateScheduling.SetCellError(i, "START_TIME", QUAVORIX.Translation.Trl.T("START cannot bigger or equal than END"));
                            grdTillTemplateScheduling.SetCellError(i, "END_TIME", QUAVORIX.Translation.Trl.T("END cannot be lower or equal than START"));
                            ret = false;
                        }

                        // Each pair is compared once, since j starts after i, and conflicts are
                        // marked on the later row j only.
                        for (int j = i + 1; j < vwTillTemplateScheduling.DataRowCount; j++)
                        {
                            var dr2 = vwTillTemplateScheduling.GetDataRow(j);
                            if (dr2 != null)
                            {
                                var dayOfWeek2 = Convert.ToInt32(dr2["DAY_OF_WEEK"]);
                                DateTime? dateFrom2 = SafeConvert.ToNullableDate(dr2["VALID_FROM"]);
                                DateTime? dateTo2 = SafeConvert.ToNullableDate(dr2["VALID_TO"]);
                                var timeFrom2 = Convert.ToDateTime(dr2["START_TIME"]);
                                var timeTo2 = Convert.ToDateTime(dr2["END_TIME"]);

                                // Rows can conflict only on the same DAY_OF_WEEK, or when either
                                // row has the value 10, which is compared with every day.
                                if (dayOfWeek == dayOfWeek2 || dayOfWeek == 10 || dayOfWeek2 == 10)
                                {
                                    // date ranges that do not overlap are skipped
                                    if (dateFrom.HasValue && dateTo2.HasValue &&
                                        dateFrom.Value >= dateTo2.Value)
                                    {
                                        continue;
                                    }
                                    // A range that starts on the day the other ends does not
                                    // overlap it; when a bound needed for this test is empty, the
                                    // rows are treated as sharing dates and go on to the time
                                    // test.
                                    if (dateFrom2.HasValue && dateTo.HasValue &&
                                        dateFrom2.Value >= dateTo.Value)
                                    {
                                        continue;
                                    }

                                    // Half-open overlap test: 08:00 to 12:00 and 11:00 to 14:00
                                    // overlap, since 08:00 is before 14:00 and 11:00 is before
                                    // 12:00; 08:00 to 12:00 and 12:00 to 14:00 do not.
                                    if (timeFrom < timeTo2 && timeFrom2 < timeTo)
                                    {
                                        grdTillTemplateScheduling.SetCellError(j, "DAY_OF_WEEK", QUAVORIX.Translation.Trl.T("Day of week cannot overlap"));
                                        grdTillTemplateScheduling.SetCellError(j, "VALID_FROM", QUAVORIX.Translation.Trl.T("Date cannot overlap"));
                                        grdTillTemplateScheduling.SetCellError(j, "VALID_TO", QUAVORIX.Translation.Trl.T("Date cannot overlap"));
                                        grdTillTemplateScheduling.SetCellError(j, "START_TIME", QUAVORIX.Translation.Trl.T("Time cannot overlap"));
                                        grdTillTemplateScheduling.SetCellError(j, "END_TIME", QUAVORIX.Translation.Trl.T("Time cannot overlap"));

                                        ret = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// With a record, registers macros from its SHOP_ID, ID and TILL_TYPE and hides the hall
        /// warning. With null, it removes the keys and template filters, sets a hall filter that is
        /// always false and ids of 0, and shows the warning. Both paths then reload the lookups.
        /// </summary>
        private void SetChildVisibility(DbDataRecord record)
        {
            // set halls visibility
            if (record != null)
            {
                string operatorsPattern, tillsPattern, shopsPattern;
                // Builds the visibility patterns from the shop id; only tillsPattern is used
                // below.
                VisibilityAnalyser.PrepareVisibilityMacrosFromShopId((record["SHOP_ID"]).ToString(), out operatorsPattern, out tillsPattern, out shopsPattern);

                // The same till pattern is registered under two macro names, one for keys and one
                // for halls.
                SqlParser.AddMacro("TillKeysFilter", tillsPattern);
                SqlParser.AddMacro("TillHallsFilter", tillsPattern);
                SqlParser.AddMacro("TillKeysShopId", (record["SHOP_ID"]).ToString());
                SqlParser.AddMacro("TillKeysTillId", record.ID.ToString());
                lblHallWarning.Visible = false;

                var tillType = SafeConvert.ToInt32(record["TILL_TYPE"]);
                // TILL_TYPE goes through SafeConvert.ToInt32, so the macro holds plain SQL such as
                // "AND till_type = 3".
                SqlParser.AddMacro("TillTemplateFilter", "AND till_type = " + tillType);
            }
            else
            {
                // Without a record the keys filter is removed outright, while the halls filter is
                // kept but forced to false.
                SqlParser.RemoveMacro("TillKeysFilter");
                SqlParser.AddMacro("TillHallsFilter", " AND 1=2 ");
                SqlParser.AddMacro("TillKeysShopId", "0");
                SqlParser.AddMacro("TillKeysTillId", "0");
                lblHallWarning.Visible = true;
                SqlParser.RemoveMacro("TillTemplateFilter");
            }
            // The lookups are reloaded after the macros change; the price level combo is cleared
            // before it is filled again.
            grdTillHalls.RefreshComboValues("HALL_ID");
            cbDefaultPricelevel.Clear();
            cbDefaultPricelevel.FillComboBox();
            cbTillTemplate.FillComboBox();
            grdTillTemplateScheduling.RefreshComboValues("TILL_TEMPLATE_ID");
        }

        private void chkShowArticlesNumber_CheckedChanged(object sender, EventArgs e)
        {
            // Returns early while dbController is assigning values to controls, so loading a
            // record with both flags set neither unchecks one nor shows a message.
            if (dbController.AssignControlsInProgress) return;

            if (chkShowArticlesNumber.Checked && chkShowCourseOrder.Checked)
            {
                // If the other box's handler is attached, setting Checked raises it, and it does
                // nothing because its own box is now unchecked.
                chkShowCourseOrder.Checked = false;
                QUAVORIXMessageBox.Show(Trl.T("Show course order has been disabled. Only one flag allowed at the same time"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void chkShowCourseOrder_CheckedChanged(object sender, EventArgs e)
        {
            if (dbController.AssignControlsInProgress) return;

            // Mirror of the handler above: checking course order clears articles number.
            if (chkShowCourseOrder.Checked && chkShowArticlesNumber.Checked)
            {
                chkShowArticlesNumber.Checked = false;
                QUAVORIXMessageBox.Show(Trl.T("Show articles number has been disabled. Only one flag allowed at the same time"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void chkSaveItemsPricelevel_CheckedChanged(object sender, EventArgs e)
        {
            if (dbController.AssignControlsInProgress) return;

            // Reacts only when both price level flags are on, then clears Force pricelevel, the
            // opposite box from the one just changed.
            if (chkForcePricelevel.Checked && chkSaveItemsPricelevel.Checked)
            {
                chkForcePricelevel.Checked = false;
                QUAVORIXMessageBox.Show(Trl.T("Force pricelevel has been disabled. Only one flag allowed at the same time"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void chkForcePricelevel_CheckedChanged(object sender, EventArgs e)
        {
            if (dbController.AssignControlsInProgress) return;

            // Mirror of the handler above: checking Force pricelevel clears Save items pricelevel.
            if (chkForcePricelevel.Checked && chkSaveItemsPricelevel.Checked)
            {
                chkSaveItemsPricelevel.Checked = false;
                QUAVORIXMessageBox.Show(Trl.T("Save items pricelevel has been disabled. Only one flag allowed at the same time"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns false after one error message at the first referenced production center or
        /// shared printer whose visibility criteria do not fit the shop of its selected till. Tills
        /// with no overrides and no extra printers cause no queries.
        /// </summary>
        private bool CheckProductionCentersAndPrintersVisibility()
        {
            foreach (DbDataRecord record in dbController.SelectedRecords)
            {
                DbDataTable tillProdCenterRule = record.GetTable("TILL_PRODCENTER_OVERRIDES");
                DbDataTable sharedPrinterOverride = record.GetTable("SHARED_PRINTER_OVERRIDES");
                DbDataTable extraPrinters = record.GetTable("TILL_EXTRA_PRINTERS");
                if (tillProdCenterRule.RecordCount != 0 || sharedPrinterOverride.RecordCount != 0
                    || extraPrinters.RecordCount != 0)
                {
                    // The location, owners and types of the shop are loaded once per till and
                    // reused for every rule of that till.
                    var currentShopId = record["SHOP_ID"].ToString();
                    // get Location id
                    var locationRecord = Globals.SelectRecord("SELECT * FROM shops WHERE id = " + currentShopId);
                    var currentLocationId = Convert.ToInt32(locationRecord["LOCATION_ID"]);
                    // get Shop owner ids
                    var ownerIds = new StringCollection();
                    foreach (DbDataRecord currOwner in Globals.SelectTable("SELECT * FROM shops_shop_owners WHERE shop_id = " + currentShopId))
                    {
                        ownerIds.Add(currOwner["SHOP_OWNER_ID"].ToString());
                    }
                    // get Shop type ids
                    var typeIds = new StringCollection();
                    foreach (DbDataRecord currType in Globals.SelectTable("SELECT * FROM shops_shop_types WHERE shop_id = " + currentShopId))
                    {
                        typeIds.Add(currType["SHOP_TYPE_ID"].ToString());
                    }
                    //now check single printer and prod center rules

                    //#region CHECK PROD CENTER RULES

                    foreach (DbDataRecord pcRule in tillProdCenterRule)
                    {
                        // Each side of a rule is optional; only a set id is looked up and tested
                        // against the shop.
                        if (pcRule["FROM_PROD_CENTER_ID"] != DBNull.Value)
                        {
                            var fromProdCenterRecord = Globals.SelectRecord("SELECT * FROM production_centers WHERE id = " + pcRule["FROM_PROD_CENTER_ID"]);
                            int fromProdCenterVisCriteria = Convert.ToInt32(fromProdCenterRecord["VISIBILITY_CRITERIA_ID"]);
                            if (!VisibilityAnalyser.ShopVisibilityCompatibilityCheck(currentLocationId, ownerIds, typeIds, fromProdCenterVisCriteria))
                            {
                                QUAVORIXMessageBox.Show(Trl.T("Production center override error\nThe production center {0} {1}\nis not compatible with the till (shop) visibility criteria", fromProdCenterRecord["CODE"], fromProdCenterRecord["DESCRIPTION"]), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                        if (pcRule["TO_PROD_CENTER_ID"] != DBNull.Value)
                        {
                            var toProdCenterRecord = Globals.SelectRecord("SELECT * FROM production_centers WHERE id = " + pcRule["TO_PROD_CENTER_ID"]);
                            int toProdCenterVisCriteria = Convert.ToInt32(toProdCenterRecord["VISIBILITY_CRITERIA_ID"]);
                            if (!VisibilityAnalyser.ShopVisibilityCompatibilityCheck(currentLocationId, ownerIds, typeIds, toProdCenterVisCriteria))
                            {
                                QUAVORIXMessageBox.Show(Trl.T("Production center override error\nThe production center {0} {1}\nis not compatible with the till (shop) visibility criteria", toProdCenterRecord["CODE"], toProdCenterRecord["DESCRIPTION"]), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                    //#endregion CHECK PROD CENTER RULES

                    //#region CHECK PRINTER OVERRIDES

                    foreach (DbDataRecord override_ in sharedPrinterOverride)
                    {
                        // Same test for shared printer overrides, on both the FROM and the TO
                        // printer.
                        if (override_["FROM_SHARED_PRINTER_ID"] != DBNull.Value)
                        {
                            var printerRecord = Globals.SelectRecord("SELECT * FROM shared_printers WHERE id = " + override_["FROM_SHARED_PRINTER_ID"]);
                            int printerVisCriteria = Convert.ToInt32(printerRecord["VISIBILITY_CRITERIA_ID"]);
                            if (!VisibilityAnalyser.ShopVisibilityCompatibilityCheck(currentLocationId, ownerIds, typeIds, printerVisCriteria))
                            {
                                QUAVORIXMessageBox.Show(Trl.T("Shared printer override error\nThe shared printer {0} {1}\nis not compatible with the till (shop) visibility criteria", printerRecord["CODE"], printerRecord["DESCRIPTION"]), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                        if (override_["TO_SHARED_PRINTER_ID"] != DBNull.Value)
                        {
                            var printerRecord = Globals.SelectRecord("SELECT * FROM shared_printers WHERE id = " + override_["TO_SHARED_PRINTER_ID"]);
                            int printerVisCriteria = Convert.ToInt32(printerRecord["VISIBILITY_CRITERIA_ID"]);
                            if (!VisibilityAnalyser.ShopVisibilityCompatibilityCheck(currentLocationId, ownerIds, typeIds, printerVisCriteria))
                            {
                                QUAVORIXMessageBox.Show(Trl.T("Shared printer override error\nThe shared printer {0} {1}\nis not compatible with the till (shop) visibility criteria", printerRecord["CODE"], printerRecord["DESCRIPTION"]), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }

                    // Extra printers have a single printer id rather than a FROM and TO pair.
                    foreach (DbDataRecord extraPrinter in extraPrinters)
                    {
                        if (extraPrinter["SHARED_PRINTER_ID"] != DBNull.Value)
                        {
                            var printerRecord = Globals.SelectRecord("SELECT * FROM shared_printers WHERE id = " + extraPrinter["SHARED_PRINTER_ID"]);
                            int printerVisCriteria = Convert.ToInt32(printerRecord["VISIBILITY_CRITERIA_ID"]);
                            if (!VisibilityAnalyser.ShopVisibilityCompatibilityCheck(currentLocationId, ownerIds, typeIds, printerVisCriteria))
                            {
                                QUAVORIXMessageBox.Show(Trl.T("Extra printer error\nThe extra printer {0} {1}\nis not compatible with the till (shop) visibility criteria", printerRecord["CODE"], printerRecord["DESCRIPTION"]), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                    //#endregion CHECK PRINTER OVERRIDES
                }
            }
            // Also reached when no records are selected.
            return true;
        }
    }
}
