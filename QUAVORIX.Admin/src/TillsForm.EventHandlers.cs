/*
 * Handles the events of the tills editing form. Searches are narrowed by the chosen visibility,
 * and the template combo is refilled for the chosen till type. New scheduling rows get defaults,
 * and a standard till can be saved, converted to enhanced and then opened in copy configuration.
 * The form also builds an XML setup string and encodes it as a QR image, and keeps at most one
 * local setup child form in `SetupLocalForm`. Plugin set licences are checked after inserts and on
 * saves. Most handlers first require exactly one record in `dbController.SelectedRecords`.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using global::QUAVORIX.FrontEnd.SharedClasses;
using global::QUAVORIX.GraphicsHelper;
using QUAVORIX.Admin.Components;
using QUAVORIX.Compression;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

using static QUAVORIX.Admin.Components.Globals;
using static QUAVORIX.Admin.KeyboardConfig;

#endregion

namespace QUAVORIX.Admin
{
	public partial class TillsForm : FormBase
	{
		#region Event Handlers

		//-----------------------------EventHandlers------------------------------------

		private void dbController_CustomizeSearch(SqlParser sql)
		{
			// Check if a filter is set
			if (cbVisibilityCriteriaSearch.DbValue != DBNull.Value)
			{
				// When the visibility combo holds a value, it is turned into a shop-based
				// condition for the search; when it is empty, `AdditionalConditions` is left as it
				// was.
				string additionalConditions = VisibilityAnalyser.GetShopIDMacroFromVisibility(cbVisibilityCriteriaSearch.DbValue.ToString());

				sql.AdditionalConditions = additionalConditions;
			}
		}

		/// <summary>
		/// Only an empty default layer is set to 1, while fast login is always reset to 0.
		/// </summary>
		private void SetSpecialTillsDefaults()
		{
			// Default layer
			if (cbDefaultLayer.DbValue == DBNull.Value)
				cbDefaultLayer.DbValue = 1;

			// Fast login
			cbFastLogin.EditValue = 0;
		}

		private void cbTillTemplate_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the template re-evaluates which licence-dependent controls apply.
			CheckLicenseControls();
		}

		// Define what happens if the TillType dropdown is changed
		private void cbTillType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbTillType.DbValue != DBNull.Value)
			{
				// A till not stored yet (UnInitialized) is offered the templates of the type chosen, as
				// it is once stored (SetChildVisibility) and as the save check asks; a stored till's
				// templates are only filtered again if the type changes to or from enhanced pocket PC
				if (_startTillType == KeyboardTypes.UnInitialized ||
					_startTillType != KeyboardTypes.EnhancedPocketPC && (KeyboardTypes)cbTillType.DbValue == KeyboardTypes.EnhancedPocketPC ||
					_startTillType == KeyboardTypes.EnhancedPocketPC && (KeyboardTypes)cbTillType.DbValue != KeyboardTypes.EnhancedPocketPC)
				{
					// The old macro is removed before the new one is added, so the refilled combo
					// is filtered by the newly chosen till type alone.
					SqlParser.RemoveMacro("TillTemplateFilter");
					SqlParser.AddMacro("TillTemplateFilter", "AND till_type = " + cbTillType.DbValue);
					cbTillTemplate.FillComboBox();
				}
			}
		}

		private void vwTillTemplateScheduling_InitNewRow(object sender, InitNewRowEventArgs e)
		{
			// SET DEFAULT VALUES

			DataRow row = vwTillTemplateScheduling.GetDataRow(e.RowHandle);
			row["DAY_OF_WEEK"] = 10; // all days
			// The default scheduling window runs from midnight to 23:59, so a new row covers the
			// whole day.
			row["START_TIME"] = new DateTime(2000, 1, 1, 00, 00, 00);
			row["END_TIME"] = new DateTime(2000, 1, 1, 23, 59, 00);
		}

		/// <summary>
		/// After the user confirms, the till type is switched to its enhanced counterpart and the
		/// record is saved. Every layer from 0 to `TouchKeyboardLayers` inclusive is then
		/// converted, and copy configuration opens last. Touch maps to EnhancedTouch, and any other
		/// type maps to EnhancedPocketPC.
		/// </summary>
		private void ConvertTill(KeyboardTypes tillType)
		{
			if (QUAVORIXMessageBox.Show(Trl.T("The current till must be converted to enhanced, do you want to do it now?"
				+ "\nNote: the current till configuration will be automatically updated, too"),
				Trl.T("Warning"),
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning) != DialogResult.Yes)
				return;

			Cursor = Cursors.WaitCursor;
			try
			{
				if (tillType == KeyboardTypes.Touch)
				{
					cbTillType.DbValue = KeyboardTypes.EnhancedTouch;
				}
				else // QRCode PocketPC
				{
					cbTillType.DbValue = KeyboardTypes.EnhancedPocketPC;
				}
				// `Update` returns the ids of the saved records, and the first one is used as this
				// till's id for the layer conversion.
				int[] createdOrModifiedRecords = dbController.Update();
				if (createdOrModifiedRecords.Length == 0)
				{
					// The save was refused (its reason was shown): the till keeps its old type.
					cbTillType.DbValue = tillType;
					return;
				}
				RefreshUpdatedRecords(createdOrModifiedRecords);

				// Convert TouchKeyboards to enhanced keyboards
				for (int layer = 0; layer <= KeyboardConfig.TouchKeyboardLayers; layer++)
				{

					if (tillType == KeyboardTypes.Touch)
					{
						// The same id is passed as source and target, so each layer is converted
						// in place on the saved till.
						CopyConfigConverter.ConvertTillLayerStandardToEnhanced(createdOrModifiedRecords[0], createdOrModifiedRecords[0], layer);
					}
					else // QRCode PocketPC
					{
						CopyConfigConverter.ConvertPocketLayerStandardToEnhanced(createdOrModifiedRecords[0], createdOrModifiedRecords[0], layer);
					}
				}
			}
			finally
			{
				// The cursor is restored even if the save or a layer conversion throws.
				Cursor = Cursors.Default;
			}

			// This runs only when the user confirmed and the save succeeded, because both failure
			// paths return before it.
			btnCopyConfig_Click(null, null);
		}

		private void TillsForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
		{
			// Both checks guard against a search grid without a `TILL_TYPE` column. Such a column
			// gets the `riTillType` editor, so the stored type is displayed through that
			// repository item.
			if (vwSearch != null && vwSearch.Columns["TILL_TYPE"] != null)
			{
				GridColumn col = vwSearch.Columns["TILL_TYPE"];
				col.AppearanceCell.TextOptions.Trimming = Trimming.Character;
				col.ColumnEdit = riTillType;
			}

			// Sort the rows on the shop code and till code columns
			ApplySpecialSortToSearchGrid("shopcode");
			ApplySpecialSortToSearchGrid("tillcode");
		}

		private void btnShowTillIPAddresses_Click(object sender, EventArgs e)
		{
			// The dialog opens only when exactly one till is selected, and zero or several
			// selections show a warning instead.
			if (dbController.SelectedRecords.RecordCount == 0)
			{
				QUAVORIXMessageBox.Show(Trl.T("No till selected"), Trl.T("Warning"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else if (dbController.SelectedRecords.RecordCount > 1)
			{
				QUAVORIXMessageBox.Show(Trl.T("More than one till selected, please select only one"), Trl.T("Warning"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				using (TillIPAdressesForm frm = new TillIPAdressesForm())
				{
					// The dialog is set up with the selected till's id, and the `using` block
					// disposes it once it closes.
					frm.SetupForm(dbController.SelectedRecords.GetRecord(0).ID);
					frm.ShowDialog(this);
				}
			}
		}

		private void btnKeyboardConfig_Click(object sender, EventArgs e)
		{

			if (dbController.SelectedRecords.RecordCount == 0)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("No till selected"),
						Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			else if (dbController.SelectedRecords.RecordCount != 1)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("Only one till at a time can be configured"),
						Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			DbDataRecord thisRecord = dbController.SelectedRecords.GetRecord(0);
			// The type is read from the form's `cbTillType` value, not from `thisRecord`. Only
			// vending machines lead to an action, and other types do nothing.
			if ((KeyboardTypes)Enum.ToObject(typeof(KeyboardTypes), cbTillType.DbValue) == KeyboardTypes.VendingMachine)
			{
				VendingMachineConfigurationForm.ConfigureVendingMachineArticles(thisRecord.ID);
			}
		}
		private void dbController_AfterInsert(DbDataRecord record)
		{
			// A new record has no previous plugin set, so 0 is passed as its original value.
			UpdatePluginSet(record, 0);
		}

		private void btnGenerateQRCode_Click(object sender, EventArgs e)
		{
			if (dbController.SelectedRecords.RecordCount == 1)
			{
				// The image height follows the picture box. A null result, from a non-super user
				// or failed validation, leaves the previous image shown.
				Image im = this.GenerateQRCodeImage(pbQRCodeImage.Height);
				if (im != null)
				{
					pbQRCodeImage.Image = im;
				}
			}
			else
				QUAVORIXMessageBox.Show(this, Trl.T("Please, select one till."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// A non-empty `QRCodeString` is encoded as it is. Otherwise a single
		/// `quavorix-qrcode-setup` element is built from the form fields. Non-super users get null
		/// with no message, and `edQRCodeString` stays unchanged.
		/// </summary>
		private Image GenerateQRCodeImage(int QRCodeHeight, string QRCodeString = "")
		{
			if (!operatorIsSuperUser)
			{
				return null;
			}
			string QRString = QRCodeString;
			if (string.IsNullOrWhiteSpace(QRCodeString))
			{
				StringBuilder sb = new StringBuilder();
				using (XmlTextWriter writer = new XmlTextWriter(new StringWriter(sb)))
				{
					try
					{
						writer.WriteStartElement("quavorix-qrcode-setup");
						// Attributes are written before validation, but on an abort the method
						// returns before `sb` is read, so the partial XML is discarded.
						writer.WriteAttributeString("connection-string", edQRCodeConnectionString.Text);
						writer.WriteAttributeString("till-code", edCode.DbValue.ToString());
						DbDataRecord rowShop = SelectRecord("SELECT * FROM shops WHERE id = " + cbShop.DbValue);
						string shopcode = Convert.ToString(rowShop["CODE"]);
						// The check uses `edCode.Text`, while the attribute above was written from
						// `edCode.DbValue`.
						if (string.IsNullOrWhiteSpace(shopcode) || string.IsNullOrWhiteSpace(edCode.Text) || string.IsNullOrWhiteSpace(edQRCodeConnectionString.Text))
						{
							QUAVORIXMessageBox.Show(this, Trl.T("Shop code, Till code and Connection string are mandatory for the setup QRCode generation.\nOperation aborted"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
							return null;
						};
						// `ToUpper` makes the prefix test case-insensitive, so "server x" passes
						// while "Data Source=x" fails.
						if (!edQRCodeConnectionString.Text.ToUpper().StartsWith("SERVER "))
						{
							QUAVORIXMessageBox.Show(this, Trl.T("The connection string is not correct.\nOperation aborted"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
							return null;
						}
						writer.WriteAttributeString("shop-code", shopcode);
						writer.WriteAttributeString("computer-name", edQRCodeComputerName.Text);
						// A bool's `ToString` gives "True" or "False". The network attributes
						// below are written even when the checkbox has disabled their fields.
						writer.WriteAttributeString("apply-net-param", chkQRCodeApplyNetParam.Checked.ToString());
						writer.WriteAttributeString("default-gateway", edQRCodeDefaultGateway.Text);

						writer.WriteAttributeString("dns-server", edPreferredQRCodeDNSServer.Text);
						writer.WriteAttributeString("alternate-dns-server", edAlternateQRCodeDNSServer.Text);
						writer.WriteAttributeString("ip-address", edQRCodeIPAddress.Text);
						writer.WriteAttributeString("subnet-mask", edQRCodeSubnetMask.Text);
						writer.WriteAttributeString("p2p-settings", edP2PSettings.Text);
						// The language is written as its code, converted from the description
						// shown in the combo.
						writer.WriteAttributeString("startup-language", Trl.DescriptionToCode(cbStartupLanguage.Text));
						writer.WriteAttributeString("quavorix-qrcode-setup", "END");
						writer.WriteEndElement();
					}
					finally
					{
						// Closing the writer flushes the element into `sb` before `sb.ToString()`
						// is read.
						writer.Close();
					}
				}
				QRString = sb.ToString();
			}
			// The text box shows the exact string that is encoded.
			edQRCodeString.Text = QRString;
			BarcodeGenerator barcode = new BarcodeGenerator(QRString, BarcodeTypes.QR);
			barcode.BarcodeHeight = QRCodeHeight; // pbQRCodeImage.Height
			return barcode.Encode();
		}

		private void btnClearImage_Click(object sender, EventArgs e)
		{
			// Clearing both the image and the text keeps them consistent with each other.
			pbQRCodeImage.Image = null;
			edQRCodeString.Text = "";
		}

		private void chkQRCodeApplyNetParam_CheckStateChanged(object sender, EventArgs e)
		{
			// Only the Checked state enables the seven network fields, so an indeterminate state
			// disables them.
			if (chkQRCodeApplyNetParam.CheckState == CheckState.Checked)
			{
				this.edQRCodeDefaultGateway.Enabled = true;
				this.edPreferredQRCodeDNSServer.Enabled = true;
				this.edAlternateQRCodeDNSServer.Enabled = true;
				this.edQRCodeIPAddress.Enabled = true;
				this.edQRCodeSubnetMask.Enabled = true;
				this.edP2PSettings.Enabled = true;
				this.cbStartupLanguage.Enabled = true;
			}
			else
			{
				this.edQRCodeDefaultGateway.Enabled = false;
				this.edPreferredQRCodeDNSServer.Enabled = false;
				this.edAlternateQRCodeDNSServer.Enabled = false;
				this.edQRCodeIPAddress.Enabled = false;
				this.edQRCodeSubnetMask.Enabled = false;
				this.edP2PSettings.Enabled = false;
				this.cbStartupLanguage.Enabled = false;
			}
		}

		private void btCopyToClipboard_Click(object sender, EventArgs e)
		{
			// Without an image nothing is copied, and the clipboard keeps its content.
			if (pbQRCodeImage.Image != null)
			{
				Clipboard.SetImage(pbQRCodeImage.Image);
			}
		}

		private void btLocalConfiguration_Click(object sender, EventArgs e)
		{
			// At most one local setup form is kept, and it stays linked to a single till.
			if (dbController.SelectedRecords.RecordCount == 1)
			{
				int tillID = Convert.ToInt32(dbController.SelectedRecords.GetPrimaryKey());
				if (SetupLocalForm != null && !SetupLocalForm.IsDisposed && !SetupLocalForm.Disposing)
				{
					// If the open form belongs to another till, answering No keeps it and returns.
					// Answering Yes closes it and nulls the field, so the check below opens a new
					// one.
					if (SetupLocalForm.FormTillID != tillID)
					{
						if (QUAVORIXMessageBox.Show(this, Trl.T("The selected till is not the till linked to the local setup form.\n"
													+ "If you continue, the current local setup form will be closed.\n"
													+ "Do you want to continue?"),
												Trl.T("Warning"),
												MessageBoxButtons.YesNo,
												MessageBoxIcon.Warning) == DialogResult.No)
						{
							return;
						}
						SetupLocalForm.Close();
						SetupLocalForm = null;
					}
					else
					{
						// The same till's form is only brought to the front and is not set up
						// again.
						SetupLocalForm.BringToFront();
					}
				}
				if (SetupLocalForm == null || SetupLocalForm.IsDisposed || SetupLocalForm.Disposing)
				{
					// The form is opened as an MDI child of the main form and bound to this form's
					// `dbController`.
					SetupLocalForm = ((MainForm)this.ParentMainForm).OpenNewMDIForm(typeof(TillLocalSetupForm)) as TillLocalSetupForm;
					SetupLocalForm.SetupForm(dbController);
				}
			}
			else
				QUAVORIXMessageBox.Show(this, Trl.T("Please, select only one till."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void dbController_AfterUpdate(DbDataRecord record)
		{
			// After a save, the local setup form is refreshed only when it is open and linked to
			// the single selected till.
			if (dbController.SelectedRecords.RecordCount == 1 && SetupLocalForm != null && !SetupLocalForm.IsDisposed && !SetupLocalForm.Disposing)
			{
				int tillID = Convert.ToInt32(dbController.SelectedRecords.GetPrimaryKey());
				if (SetupLocalForm.FormTillID == tillID)
				{
					SetupLocalForm.SetupForm(dbController);
				}
			}
		}

		#endregion

		#region Private Methods

		private void dbController_SaveExtraRecordData(DbDataRecord record)
		{
			// The field is read before `NullHiddenFields` runs, so its `Modified` flag and
			// original value are those of the user's edit.
			DbDataField dataField = record.GetField("PLUGIN_SET_ID");
			NullHiddenFields(record);

			// The licence check runs only when the plugin set changed, and it receives the
			// previous set's id.
			if (dataField.Modified)
			{
				UpdatePluginSet(record, SafeConvert.ToInt32(dataField.OriginalValue));
			}
		}

		private void UpdatePluginSet(DbDataRecord record, int pluginSetFieldIdOriginalValue)
		{
			string errorMsg;

			// A failed check only shows the error, and nothing here stops the save.
			if (!PluginSetLicenseChecker.CheckLicensedPluginsForTill(new List<int> { record.ID }, pluginSetFieldIdOriginalValue, SafeConvert.ToInt32(cbPluginSet.EditValue), false, out errorMsg))
			{
				QUAVORIXMessageBox.Show(errorMsg, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void cbShop_OnFieldChanged(string fieldName, object fieldValue)
		{
			EnableResetCounterBehaviour();
		}

		private void ViewTillTemplateScheduling_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// A row handle without a data row is ignored.
			DataRow dr = (sender as GridView).GetDataRow(e.RowHandle);

			if (dr == null)
				return;

			if (e.Column.FieldName == "TILL_TEMPLATE_ID")
			{
				// Layer choices depend on the template, because the layer editor comes from the
				// per-template cache. A template change therefore clears the layer.
				dr["TILL_LAYER_NUM"] = DBNull.Value;
			}
		}

		private void ViewTillTemplateScheduling_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			GridView view = sender as GridView;
			if (e.Column.FieldName == "TILL_LAYER_NUM")
			{
				object templateID = view.GetRowCellValue(e.RowHandle, "TILL_TEMPLATE_ID");
				// A non-int value such as DBNull, or a template missing from
				// `_cacheLayoutRepositories`, leaves the column's default editor in place.
				if (templateID is int)
				{
					int id = (int)templateID;
					RepositoryItemComboBox cb;
					if (_cacheLayoutRepositories.TryGetValue(id, out cb))
						e.RepositoryItem = cb;
				}
			}
		}


		private void TillsForm_Load(object sender, EventArgs e)
		{
			object secStatus;
			// The designer skips this block, so no server queries run at design time.
			if (!DesignMode)
			{
				// Operators without access to the licence data form lose the licensed modules tab,
				// and `lmgTill` is then never initialised.
				if (Admin.GetPermission("admin_permissions", "LicenseDataForm") == Permissions.NoAccess)
				{
					tabControl.TabPages.Remove(tabLicensedModules);
				}
				else
				{
					LicenseData licenseData = Admin.FrontEndServer.GetLicenseData(Globals.DbAlias);

					LicenseInfo licenseInfo = Admin.FrontEndServer.GetLicenseInfo2(Globals.DbAlias);
					lmgTill.Initialize(licenseData, licenseInfo);
				}

				secStatus = Globals.Server.ExecuteScalar(Globals.DbAlias, "SELECT transaction_signing_required FROM security_parameters");
				// The security group is shown only when a value comes back. The result is null
				// when there is no row and DBNull when the column is null.
				grpSecurityStatus.Visible = ((secStatus != DBNull.Value) && (secStatus != null)) ;
				lblSecurityStatus.Text = "";
				edGracePeriodLimit.Visible = false;
			}
		}


		#endregion
	}
}
