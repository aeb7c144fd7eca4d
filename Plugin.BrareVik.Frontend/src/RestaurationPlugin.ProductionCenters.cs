/*
 * Manages production-center state and the validation of final drawer counts for the restauration
 * plugin. The ProductionCenters dictionary, keyed by source center ID, is the shared state. It is
 * filled from the production_centers table, overwritten by a status answer from the first active
 * message queue, and exposed again as XML for peers that ask. Activation changes made in the
 * production centers form are written to the database, sent to peers as a notification and saved.
 * Notifications from peers are applied through ProcessProductionCenterActivation. The drawer-count
 * part lets a manager pick a final count, and it changes the buttons of the drawer contents form
 * and the content of the report. Both depend on the RF_VALIDATION_DATE and RF_VALIDATOR_ID
 * nonstandard fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Globalization;

namespace Plugin.BrareVik.Frontend
{
	public partial class RestaurationPlugin : IPlugin
	{
		// Custom Shift Drawer selection window
		public DbShift SelectShift(DbShift[] shifts)
		{
			// Lists each shift that has a final drawer count, except shifts whose Level is Final
			// and counts that were validated before the bookkeeping date. Returns the chosen
			// DbShift, or null when nothing is chosen.
			ChoiceListParameters parameters = new ChoiceListParameters(Trl.T("Please select the drawer count."), false);

			parameters.CellLines = new List<ChoiceListLine>();

			// The five header widths add up to 100, and every data line below uses the same widths
			// in the same order, so each cell stays under its heading.
			ChoiceListLine header = new ChoiceListLine(0, true);
			
			header.AddCell(10, Trl.T("Num."), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Min);
			header.AddCell(25, Trl.T("Date"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Min);
			header.AddCell(25, Trl.T("Operator"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Min);
			header.AddCell(15, Trl.T("Amount"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Min);
			header.AddCell(25, Trl.T("Validation"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Min);

			header.BackgroundColor = Color.LightGray;

			parameters.Header = header;
			

            foreach(DbShift shift in shifts)
            {
                // Shifts without a final drawer count are skipped because every column below is
                // read from FinalDrawerCount.
                if (shift.FinalDrawerCount != null)
                {
                    if (shift.Level == DbShift.ShiftLevel.Final)
						continue;

					// The operator ID is formatted straight into the SQL text. When no row is
					// found, opeatorCode stays an empty string.
					object objCode = _bl.DB.ExecuteScalar(string.Format("SELECT code FROM operators WHERE id = {0}", shift.FinalDrawerCount.OperatorID));

					string opeatorCode = "";
					if (objCode != null) opeatorCode = objCode.ToString();

					// MinValue stands for "not validated". The field name is upper-cased so the
					// match ignores case, and if the field appears more than once, the last value
					// wins.
					DateTime validationDate = DateTime.MinValue;
					foreach (NonStandardField field in shift.FinalDrawerCount.OtherFields)
						if (field.Name.ToUpper() == "RF_VALIDATION_DATE") validationDate = SafeConvert.ToDate(field.Value);
						    

					// CT-15094 display only not validated and non historical drawer counts
			        bool isInhistory =(validationDate != DateTime.MinValue)  && (validationDate < _bl.BookkeepingDate) ;
			        // A count is hidden only when it has a validation date earlier than the
			        // bookkeeping date. For example, a count validated the day before the
			        // bookkeeping date is dropped, a count validated later stays in the list but
			        // is shown in red, and an unvalidated count is always listed.
			        if (isInhistory) 
			            continue;

                    // The line carries the shift itself, which ChoiceList hands back when the line
                    // is picked. The second argument is true only for unvalidated counts, and the
                    // colour shows the same state: green-yellow for unvalidated, red for
                    // validated.
                    ChoiceListLine line = new ChoiceListLine(shift,validationDate == DateTime.MinValue);
                    line.BackgroundColor = validationDate == DateTime.MinValue ? Color.GreenYellow : Color.Red;
                    line.AddCell(10, shift.ClosingNum.ToString(CultureInfo.InvariantCulture), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Min);
                    line.AddCell(25, shift.FinalDrawerCount.TimeStamp.ToString(CultureInfo.InvariantCulture), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Min);
                    line.AddCell(25, opeatorCode, ContentAlignment.TopLeft, ChoiceListLineCellGrid.Min);
                    // The amount goes through SafeConvert.ToDecimal and is formatted with "N" in
                    // the local format. Date columns use the invariant culture instead.
                    line.AddCell(15, SafeConvert.ToDecimal(shift.FinalDrawerCount.NewCashAmount).ToString("N", Trl.LocalFormat), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Min);
                    // The validation column is left blank for unvalidated counts.
                    line.AddCell(25, validationDate == DateTime.MinValue ? "" : validationDate.ToString(CultureInfo.InvariantCulture), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Min);

                    parameters.CellLines.Add(line);   
                }  
            }

			parameters.HeightPercent = 180;
			
			// A null result means the list was closed without a choice. Any other result is one of
			// the shifts attached to the lines above, so the cast holds.
			object result = _bl.ChoiceList(parameters);
			if (result == null) return null;
			
			return (DbShift)result;
		}

		/// <summary>
        /// Ask to the server the status of the production centers; this method should be called when the till is being opened.
        /// </summary>
        /// <returns>true if the status has been successfully retrieved indipendently from the fact
        ///          that the production centers might have been really configured or not; in the other
        ///          cases, it returns false.</returns>
        private bool AskForProdCenterConfiguration()
        {
            Trace.Trc("Restauration plugin: AskForProdCenterConfiguration ENTER");

            // Only the first active queue is asked. Without an MSP or without active queues, the
            // method returns false at once and the locally loaded configuration is kept.
            if (_bl.MSP != null && _bl.MSP.ActiveQueues.Length > 0)
            {
                QUAVORIX.Messaging.MessageQueueManager mqm = _bl.MSP.ActiveQueues[0];
                Trace.Trc("Restauration plugin: asking production centers configuration to till {0} at {1}", mqm.TillCode, mqm.DestinationIpAddress);

                XmlStringWriter xsw = new XmlStringWriter();
                xsw.WriteElement("get-production-centers-status", true);

                try
                {
                    string answer = string.Empty;
                    // Returns true only when the synchronous send succeeds and the answer is not
                    // empty; send exceptions are logged and false is returned.
                    // ProcessProductionCenterStatus catches its own exceptions, so true is still
                    // returned when the answer cannot be parsed.
                    if (_bl.MSP.SendCustomSynchronousMessage(xsw.ToString(), mqm.DestinationIpAddress, 5000, out answer) && !string.IsNullOrEmpty(answer))
                    {
                        ProcessProductionCenterStatus(answer);
                        Trace.Trc("Restauration plugin: AskForProdCenterConfiguration EXIT returning true");
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
            }
            Trace.Trc("Restauration plugin: AskForProdCenterConfiguration EXIT returning false");
            return false;
        }

        /// <summary>
        /// Process the answer sent by the server containing the state of all the production centers and their
        /// backup centers.
        /// </summary>
        /// <param name="answer">server's answer</param>
        private void ProcessProductionCenterStatus(string answer)
        {
            Trace.Trc("Restauration Plugin: processing production centers status response ENTER");
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The server answer is loaded without an XmlResolver, so external entities and
                // DTDs it references are not fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(answer);

                // Only direct children named production-center are read; anything else is ignored.
                // If a child element is missing, the indexer yields null. The resulting exception
                // jumps to the catch below, which skips the remaining centers and
                // SaveProdCenterStatus.
                foreach (XmlNode prodCenter in xmlDoc.DocumentElement.ChildNodes)
                {
                    if (prodCenter.Name == "production-center")
                    {
                        int source = SafeConvert.ToInt32(prodCenter["source-center"].InnerText);
                        int backup = 0;
                        // An empty value or "NULL" means no backup and is kept as 0. This matches
                        // the "NULL" written by GetProductionCentersStatus.
                        string ibackup = prodCenter["backup-center"].InnerText;
                        if (!string.IsNullOrEmpty(ibackup) && ibackup != "NULL")
                            backup = SafeConvert.ToInt32(ibackup);
                        bool active = SafeConvert.ToBoolean(prodCenter["active"].InnerText);

                        // The answer can only update centers already loaded from the database.
                        // Unknown IDs are traced and ignored, never added.
                        if (ProductionCenters.ContainsKey(source))
                        {
                            // this is production center has already been defined; but let's adjust it according
                            // to the information receveid from the server.
                            RFProductionCenter pc = ProductionCenters[source];
                            // The local backup is replaced only when one side has a backup and the
                            // other has none. For example, server 7 with local none loads center
                            // 7, but server 7 with local 5 keeps 5.
                            if ((backup == 0 && pc.BackupCenter != null) || (backup != 0 && pc.BackupCenter == null))
                            {
                                Trace.Trc("WARNING: backup center for production center {0} is different from local one; changing local value", source);
                                if (backup == 0)
                                    pc.BackupCenter = null;
                                else
                                    pc.BackupCenter = _bl.DB.GetProductionCenterByID(backup);
                            }

                            // The active flag is always taken from the server, even when the
                            // backup check above left the backup unchanged.
                            pc.Active = active;
                        }
                        else
                        {
                            Trace.Trc("Warning: production center with ID {0} not found in production centers", source);
                        }
                    }
                }

                // saving new setup in database
                SaveProdCenterStatus();
            }
            catch (Exception ex)
            {
                // When an exception is logged here, SaveProdCenterStatus has not run, so any
                // centers already changed in memory are not saved.
                Trace.LogException(ex);
            }
            Trace.Trc("Restauration Plugin: processing production centers status response EXIT");
        }

        /// <summary>
        /// It answers to an inquiry about the production centers status.
        /// </summary>
        /// <returns>a xml string (following the definition of get-production-centers-status documented on the official wiki page)</returns>
        private string GetProductionCentersStatus()
        {
            Trace.Trc("Restauration plugin: responding to a get-production-centers-status request");
            XmlStringWriter xsw = new XmlStringWriter();

            // Writes one production-center element per dictionary entry, in dictionary enumeration
            // order. ProcessProductionCenterStatus reads exactly these child names, and a missing
            // backup is written as the literal "NULL".
            xsw.WriteStartElement("production-centers-status");
            foreach (RFProductionCenter pc in ProductionCenters.Values)
            {
                xsw.WriteStartElement("production-center");
                xsw.WriteElement("source-center", pc.SourceCenter.ID);
                xsw.WriteElement("backup-center", pc.BackupCenter == null ? "NULL" : pc.BackupCenter.ID.ToString());
                xsw.WriteElement("active", pc.Active);
                xsw.WriteEndElement();
            }
            xsw.WriteEndElement();

            return xsw.ToString();
        }

        /// <summary>
        /// Rows come ordered by code. Existing dictionary entries are updated in place and new IDs
        /// are added. A center that fails the visibility check is not touched, and no entry is ever
        /// removed here, so centers loaded earlier stay in the dictionary.
        /// </summary>
        private void GetProdCentersConfigurationFromDB()
        {
            Trace.Trc("Restauration plugin: GetProdCentersConfigurationFromDB ENTER");
            DataTable table = _bl.DB.ExecuteDataTable("select id, rf_active_status, rf_backup_prodcent_id from production_centers order by code");

            foreach(DataRow row in table.Rows)
            {
                // The query returns "id" but the row is read as "ID". This works because DataRow
                // name lookup falls back to a case-insensitive match.
                int id = Convert.ToInt32(row["ID"]);
                DbProductionCenter source = _bl.DB.GetProductionCenterByID(id);
                DbProductionCenter backup = null;
                // A DBNull backup column leaves the backup null, meaning the center has no backup.
                if (row["rf_backup_prodcent_id"] != DBNull.Value)
                {
                    backup = _bl.DB.GetProductionCenterByID(Convert.ToInt32(row["rf_backup_prodcent_id"]));
                }

                if (_bl.DB.IsValidVisibility(source.VisibilityCriteriaID))
                {
                    RFProductionCenter pc = null;
                    if (ProductionCenters.ContainsKey(id))
                    {
                        pc = ProductionCenters[id];
                    }
                    else
                    {
                        pc = new RFProductionCenter();
                        ProductionCenters.Add(id, pc);
                    }

                    pc.SourceCenter = source;
                    pc.BackupCenter = backup;
                    pc.Active = SafeConvert.ToBoolean(row["rf_active_status"]);
                }

            }
            Trace.Trc("Restauration plugin: GetProdCentersConfigurationFromDB EXIT");
        }

        #region Overrides
		
		/// <summary>
		/// Shows the production centers form
		/// </summary>
		private void OpenCloseProductionCenters()
		{
            // Refuses to run while the current transaction holds data, and sets AbortMacro before
            // returning.
            if (_bl.CurrentTransaction != null && _bl.CurrentTransaction.HasDataDefined)
            {
                _bl.MsgWarning(Trl.T("It is not possible to execute a function key\nwith a outstanding transaction!"), int.MaxValue);
                _bl.AbortMacro = true;
                return;
            }

			// The form gets the live dictionary, so changes made in it affect the plugin state
			// directly. The handler is attached only while the modal dialog is open, then detached
			// before Dispose.
			ViewProductionCentersForm dlg = new ViewProductionCentersForm(ProductionCenters);
			
			dlg.OnProductionCenterActiveChange += new ViewProductionCentersForm.ProductionCenterActiveChangeDelegate(Form_OnProductionCenterActiveChange);
			
			dlg.ShowDialog();
			dlg.OnProductionCenterActiveChange -= new ViewProductionCentersForm.ProductionCenterActiveChangeDelegate(Form_OnProductionCenterActiveChange);
			dlg.Dispose();
		}

        /// <summary>
        /// Order: write the flag to the database, notify peers, then save the whole status. A
        /// failed database write is only logged, so the notification and the save still happen.
        /// </summary>
        private void Form_OnProductionCenterActiveChange(RFProductionCenter prodCenter)
        {
            Trace.Trc("Restauration plugin: active status of production center {0} {1} has been changed to {2}", prodCenter.SourceCenter.Code, 
                                                                                                                  prodCenter.SourceCenter.Description, 
                                                                                                                  prodCenter.Active);
            SetProductionCenterActive(prodCenter);
            SendP2PProductionCenterActivationStatus(prodCenter);
            SaveProdCenterStatus();
        }

        /// <summary>
        /// Does nothing without an MSP. The receiver reads production-center-id and active as
        /// direct children of the node passed to ProcessProductionCenterActivation.
        /// </summary>
        private void SendP2PProductionCenterActivationStatus(RFProductionCenter prodCenter)
        {
            if (_bl.MSP == null)
                return;

            XmlStringWriter xsw = new XmlStringWriter();
            xsw.WriteStartElement("restauration-plugin");
            xsw.WriteStartElement("production-center-activation");
            xsw.WriteElement("production-center-id", prodCenter.SourceCenter.ID);
            xsw.WriteElement("active", prodCenter.Active);
            xsw.WriteEndElement();
            xsw.WriteEndElement();

            _bl.MSP.SendNotification(xsw.ToString(), null, null);
        }

        private void ProcessProductionCenterActivation(XmlNode mainNode)
        {
            // A missing child node makes SelectSingleNode return null, and the resulting exception
            // is not caught in this method.
            int prodCenterID = SafeConvert.ToInt32(mainNode.SelectSingleNode("production-center-id").InnerText);
            bool active = SafeConvert.ToBoolean(mainNode.SelectSingleNode("active").InnerText);

            if (ProductionCenters.ContainsKey(prodCenterID))
            {
                RFProductionCenter pc = ProductionCenters[prodCenterID];
                Trace.Trc("Restauration plugin: received status change notification for production center {0} {1}; new active status: {2}", pc.SourceCenter.Code, pc.SourceCenter.Description, active);

                // An activation is always considered, but a deactivation is applied only when the
                // center has a backup. For example, active false on a center with no backup is
                // ignored. An unchanged value is also skipped. Nothing is sent back to peers from
                // here, so a received notification never produces another one.
                if (active || pc.BackupCenter != null)
                {
                    // we care only if it is really changing something
                    if (active != pc.Active)
                    {
                        pc.Active = active;
                        SetProductionCenterActive(pc);
                        SaveProdCenterStatus();
                    }
                }
                
            }
        }

        private void SetProductionCenterActive(RFProductionCenter prodCenter)
        {
            try
            {
                // Stored as 1 or 0. A database failure is only logged, so the in-memory Active
                // value stays changed even when the row is not.
                _bl.DB.ExecuteNonQuery(string.Format("update production_centers set rf_active_status={0} where ID={1}", prodCenter.Active ? 1 : 0, prodCenter.SourceCenter.ID));
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

		
		/// <summary>
		/// Lets a manager select a final drawer count and validate it
		/// </summary>
		public void ValidateFinalDrawerCounts()
		{
		    // Uses the same outstanding-transaction guard as OpenCloseProductionCenters.
		    if (_bl.CurrentTransaction != null && _bl.CurrentTransaction.HasDataDefined)
		    {
		        _bl.MsgWarning(Trl.T("It is not possible to execute a function key\nwith a outstanding transaction!"), int.MaxValue);
		        _bl.AbortMacro = true;
		        return;
		    }
		    // Only operators whose is_manager field converts to true may continue; others get a
		    // warning and AbortMacro is set.
		    if(!SafeConvert.ToBoolean(_bl.CurrentOperator["is_manager"]))
		    {
		        _bl.MsgWarning(Trl.T("You don't have the permission to execute this function"), int.MaxValue);
		        _bl.AbortMacro = true;
		        return;
		    }
		    DbShift[] shifts;
		    DbShift dummy;
		    // The second shift returned by GetShifts is not used.
		    _bl.DB.GetShifts(out shifts, out dummy);
		    if (shifts.Length == 0)
		    {
		        _bl.MsgError(Trl.T("Unable to find any shift on the till"));
		        return;
		    }
		    DbShift selectedShift = SelectShift(shifts);
		    if (selectedShift == null)
		        return;
		    // The drawer contents are opened for the operator who owns the selected shift, not for
		    // the current manager.
		    DbOperator op = _bl.DB.GetOperatorByID(selectedShift.OperatorID);
		    _bl.ProcessDrawerContents(BLogic.DrawerCountType.Final, BLogic.CallingDrawerCount.ByFunction, selectedShift, op, null);
        }
		
        /// <summary>
        /// Init drawer counts and forms without a current operator are left unchanged. The
        /// btnSavePrint search looks only at the form's direct children, and if that button is not
        /// found, nothing is changed.
        /// </summary>
        private void CustomizeDrawerCountForm(DrawerContentsForm dcf)
        {
            if (dcf.Parameters.DrawerCount.IsInitDrawerCount || _bl.CurrentOperator == null)
                return;

            bool isvalidated = IsDrawerCountValidated(dcf.Parameters.DrawerCount);
            PosButton2 sourceButton = null;

            // looking for "validate/save/print" button
            for (int i = 0; i < dcf.Controls.Count && sourceButton == null; i++)
                if (dcf.Controls[i].Name == "btnSavePrint")
                    sourceButton = dcf.Controls[i] as PosButton2;
         
            if (sourceButton == null)
                return;
			PosButton2 posButton2;
			
            posButton2 = new PosButton2();
            
            // enabling / disabling validation button
            if (CheckFDCVPermission(_bl.CurrentOperator.ID) && !isvalidated)
            {
                sourceButton.Text = Trl.T("Validate/Save/Print");
            }
            else
            {
                // new button to enable the counting of the drawer without validation
				
				
				
				
				posButton2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				posButton2.DialogResult = DialogResult.None;
				posButton2.DisplaySkinCheckbox = false;
				posButton2.DoubleClickToClick = true;
				posButton2.DrawFocusRectangle = false;
				posButton2.DrawInvalid = false;
				posButton2.DrawPushed = false;
				posButton2.DrawShadow = false;
				posButton2.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
				posButton2.ForcedParent = null;
				posButton2.Image = null;
				posButton2.InvertedColors = false;
				posButton2.Location = new Point(352, 536);
				posButton2.MinimumSize = new Size(30, 20);
				posButton2.Name = "btnSavePrintRf";
				posButton2.Size = new Size(104, 56);
				posButton2.TabIndex = 0;
				posButton2.TabStop = false;
				posButton2.Text = Trl.T("Count/Print");
				posButton2.Click += (object sender, EventArgs args) => { dcf.SavePrint(false); };
				
				sourceButton.Visible = false;
				posButton2.Visible = true;
				// This copy of the original button's location replaces the fixed location set
				// above.
				posButton2.Location = sourceButton.Location;
                dcf.Controls.Add(posButton2);
            }

            // For a validated count, both save buttons are disabled and only a new Print button is
            // usable.
            if (isvalidated)
            {
                // disabling validation button and adding only the print button
                posButton2.Enabled = false;
                sourceButton.Enabled = false;
                
                PosButton2 printButton = new PosButton2();
				
				
				
				
				
                printButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				printButton.DialogResult = DialogResult.None;
				printButton.DisplaySkinCheckbox = false;
				printButton.DoubleClickToClick = true;
				printButton.DrawFocusRectangle = false;
				printButton.DrawInvalid = false;
				printButton.DrawPushed = false;
				printButton.DrawShadow = false;
				printButton.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
				printButton.ForcedParent = null;
				printButton.Image = null;
				printButton.InvertedColors = false;
				printButton.Location = new Point(352, 536);
				printButton.MinimumSize = new Size(30, 20);
				printButton.Name = "btnPrintRf";
				printButton.Size = new Size(104, 56);
				printButton.TabIndex = 0;
				printButton.TabStop = false;
				printButton.Text = Trl.T("Print");
				// Clicking Print runs PrintOnly, which reprocesses the final count of
				// SecondaryShift rather than the form's count.
				printButton.Click += PrintOnly;
				printButton.Visible = true;
				// The print button is placed left of the original with a 10-pixel gap. For
				// example, an original at X 352 with width 104 puts the print button at 238.
				printButton.Location = new Point(sourceButton.Location.X - sourceButton.Width - 10, sourceButton.Location.Y);

				PosLabel label = null;
				for(int i = 0; label == null && i < dcf.Controls.Count; i++)
				{
					if(dcf.Controls[i].Name == "lblTotal")
						label = dcf.Controls[i] as PosLabel;
				}

				if(label != null)
				{
					// lblTotal is narrowed by the print button's width plus the gap (for example
					// 104 + 10 = 114) so the two do not overlap. If the label is not found among
					// the direct children, it is left as is.
					label.Width = label.Width - printButton.Width - 10;
				}
                
                dcf.Controls.Add(printButton);

            }
        }

        /// <summary>
        /// Controls.Find searches nested controls because its second argument is true. Only the
        /// first match is used, and a missing button or one of another type is logged and left
        /// enabled.
        /// </summary>
        private void CustomizeMultiSplitForm(MultiSplitForm msf)
        {
			if (_bl.CurrentOperator == null || msf == null)
                return;
       
            // CT-15327 multisplit button deactivation
            if (HasShopDeactivatedTheMultisplitFractionate())
            {
                Control[] controls = msf.Controls.Find("btnFractionate", true);
                if (controls != null && controls.Length > 0)
                {
                    PosButton2 btn = controls[0] as PosButton2;
                    if (btn != null)
                        btn.Enabled = false;
                    else
                        Trace.Log("Plugin Plugin.BrareVik.Frontend ERROR: unable to cast properly the Multisplit button btnFractionate");
                }
                else
                    Trace.Log("Plugin Plugin.BrareVik.Frontend ERROR: unable to found the Multisplit button btnFractionate");
            }

            // CT-15327 multisplit button deactivation
            if (HasShopDeactivatedTheMultisplitDivision())
            {
                Control[] controls = msf.Controls.Find("btnDivideIntoBills", true);
                if (controls != null && controls.Length > 0)
                {
                    PosButton2 btn = controls[0] as PosButton2;
                    if (btn != null)
                        btn.Enabled = false;
                    else
                        Trace.Log("Plugin Plugin.BrareVik.Frontend ERROR: unable to cast properly the Multisplit button btnDivideIntoBills");
                }
                else
                    Trace.Log("Plugin Plugin.BrareVik.Frontend ERROR: unable to found the Multisplit button btnDivideIntoBills");
            }
        }

        private bool HasShopDeactivatedTheMultisplitDivision()
        {
            // Reads the shop's flag for the current shop. A null scalar, meaning no row, is
            // treated as not deactivated.
            string sql = string.Format("SELECT rf_ms_deact_divideby FROM shops WHERE id={0}", _bl.DB.Shop.ID);
            object objret = _bl.DB.ExecuteScalar(sql);
            bool ret = false;
            if (objret != null)
                ret = SafeConvert.ToBoolean(objret);
            return ret;
        }

        private bool HasShopDeactivatedTheMultisplitFractionate()
        {
            // Same lookup as the division flag, but for the fractionate column.
            string sql = string.Format("SELECT rf_ms_deact_fractionate FROM shops WHERE id={0}", _bl.DB.Shop.ID);
            object objret = _bl.DB.ExecuteScalar(sql);
            bool ret = false;
            if (objret != null)
                ret = SafeConvert.ToBoolean(objret);
            return ret;
        }

        private void PrintOnly(object sender, EventArgs eventArgs)
        {
            // Calls ProcessDrawerContents with the final count type and ByFunction for
            // SecondaryShift.
            _bl.ProcessDrawerContents(BLogic.DrawerCountType.Final, BLogic.CallingDrawerCount.ByFunction, _bl.SecondaryShift);
        }

        public bool IsDrawerCountValidated(DbDrawerCount drawerCount)
        {
            int operatorID;
            DateTime validationDate;
            return IsDrawerCountValidated(drawerCount, out operatorID, out validationDate);
        }

        /// <summary>
        /// A count is treated as validated only when RF_VALIDATOR_ID converts to a positive number.
        /// A validation date alone does not count, which differs from SelectShift, where the row
        /// colour depends on the date. The date is only read when the field value is already a
        /// DateTime.
        /// </summary>
        public bool IsDrawerCountValidated(DbDrawerCount drawerCount, out int operatorID, out DateTime validationDate)
        {
            operatorID = 0;
            validationDate = DateTime.MinValue;
            foreach (NonStandardField field in drawerCount.OtherFields)
            {
                if(field.Name.ToUpper().Equals("RF_VALIDATION_DATE") && field.Value is DateTime)
                    validationDate = (DateTime)field.Value;
                if (field.Name.ToUpper().Equals("RF_VALIDATOR_ID"))
                    operatorID = SafeConvert.ToInt32(field.Value);
            }

            return operatorID > 0;
        }

        public bool CheckFDCVPermission(int operatorID)
        {
            // Checks the given operator against the RestaurationFRFinalDrawerCountValidation
            // permission through _bl.CheckPermission.
            return _bl.CheckPermission(operatorID, "RestaurationFRFinalDrawerCountValidation");
        }

        private void CustomizeDrawerCountReport(DrawerContentsParameters param, ref string drawerCountXml, ref string drawerCountTemplate)
        {
            // Runs only for non-init counts that have report XML. The template is never changed;
            // only drawerCountXml is replaced through its ref parameter.
            if (drawerCountXml != null && param.DrawerCount != null && !param.DrawerCount.IsInitDrawerCount)
            {
                int operatorID;
                DateTime validationDate;
                if (IsDrawerCountValidated(param.DrawerCount, out operatorID, out validationDate))
                {
                    // An operator that is not found yields empty validator code and description
                    // instead of an error.
                    DbOperator op = _bl.DB.GetOperatorByID(operatorID);

                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(drawerCountXml);
                    if (xmlDoc.DocumentElement == null)
                        return;

                    XmlElement mainNode = xmlDoc.DocumentElement;

                    XmlElement validation = xmlDoc.CreateElement("drawer_count_validation");

                    XmlElement field = xmlDoc.CreateElement("validator_code");
                    XmlText text = xmlDoc.CreateTextNode(op != null ? op.Code.ToString() : "");
                    field.AppendChild(text);
                    validation.AppendChild(field);

                    field = xmlDoc.CreateElement("validator_description");
                    text = xmlDoc.CreateTextNode(op != null ? op.Description : "");
                    field.AppendChild(text);
                    validation.AppendChild(field);

                    field = xmlDoc.CreateElement("validation_date");
                    // A MinValue date becomes an empty string. Otherwise the date uses the "G"
                    // pattern in the local format.
                    text = xmlDoc.CreateTextNode(validationDate != DateTime.MinValue ? validationDate.ToString("G",Trl.LocalFormat) : "");
                    field.AppendChild(text);
                    validation.AppendChild(field);

                    // The validation block is appended as the last child of the report's root
                    // element.
                    mainNode.AppendChild(validation);

                    drawerCountXml = xmlDoc.InnerXml;
                }
            }
        }

        #endregion
	}
}
