using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

using static QUAVORIX.Admin.KeyboardConfig;

namespace QUAVORIX.Admin
{
	public partial class TillsForm : FormBase
	{
		/// <summary>
		/// The till type of the record shown; UnInitialized while no till is shown.
		/// </summary>
		private KeyboardTypes _startTillType = KeyboardTypes.UnInitialized;
		private TillLocalSetupForm SetupLocalForm;
		/// <summary>
		/// The layer numbers of each till template (by template ID), the editor of the layer column
		/// of the template scheduling grid.
		/// </summary>
		private readonly Dictionary<int, RepositoryItemComboBox> _cacheLayoutRepositories = new Dictionary<int, RepositoryItemComboBox>();
		private readonly bool operatorIsSuperUser;
		/// <summary>
		/// The editors hidden for the till type shown; their fields are emptied on save.
		/// </summary>
		private readonly List<IDbControl> hiddenControls = new List<IDbControl>();

		public TillsForm()
			: base()
		{
			InitializeComponent();

			operatorIsSuperUser = Admin.OperatorProfile != null && Admin.OperatorProfile.AccessLevel == Admin.AdministratorPermissionProfileLevel;
			for (int layer = 1; layer <= KeyboardConfig.TouchKeyboardLayers; layer++)
				cbDefaultLayer.Properties.Items.Add(new ImageComboBoxItem(layer.ToString(), layer, -1));
			foreach (DictionaryEntry language in Trl.GetAvailableLanguages())
				cbStartupLanguage.Properties.Items.Add(language.Value);
			cbTillType.SelectedIndexChanged += (sender, e) => UpdateControls();
		}

		private bool dbController_BeforeUpdate()
		{
			return CheckProductionCentersAndPrintersVisibility();
		}

		private void dbController_AssignUnboundedControls(DbDataTable table)
		{
			DbDataRecord record = table.RecordCount == 1 ? table.GetRecord(0) : null;
			SetChildVisibility(record);
			_startTillType = record != null && record["TILL_TYPE"] != DBNull.Value ? (KeyboardTypes)SafeConvert.ToInt32(record["TILL_TYPE"]) : KeyboardTypes.UnInitialized;
			LoadLayoutRepositories();
			UpdateControls();
			EnableResetCounterBehaviour();
			CheckLicenseControls();
			chkQRCodeApplyNetParam_CheckStateChanged(null, null);

			// The stored setup QR code is shown again as an image.
			string lastQRCode = record != null ? SafeConvert.ToString(record["LAST_QRCODE"]) : "";
			pbQRCodeImage.Image = string.IsNullOrWhiteSpace(lastQRCode) ? null : GenerateQRCodeImage(pbQRCodeImage.Height, lastQRCode);
		}

		private void dbController_ClearExtraControls()
		{
			SetChildVisibility(null);
			_startTillType = KeyboardTypes.UnInitialized;
			pbQRCodeImage.Image = null;
			UpdateControls();
			EnableResetCounterBehaviour();
			CheckLicenseControls();
		}

		private void btnCopyConfig_Click(object sender, EventArgs e)
		{
			if (dbController.SelectedRecords.RecordCount == 0)
			{
				QUAVORIXMessageBox.Show(Trl.T("No till selected"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			else if (dbController.SelectedRecords.RecordCount > 1)
			{
				QUAVORIXMessageBox.Show(Trl.T("More than one till selected, please select only one"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Old touch and handheld tills are converted to enhanced before their configuration is copied.
			KeyboardTypes tillType = (KeyboardTypes)SafeConvert.ToInt32(cbTillType.DbValue);
			if (tillType == KeyboardTypes.Touch || tillType == KeyboardTypes.PocketPC)
			{
				ConvertTill(tillType);
				return;
			}

			CopyConfigForm.CopyTillConfiguration(dbController.SelectedRecords.GetRecord(0).ID);
		}

		/// <summary>
		/// The keyboard and copy buttons work on one till and only with a valid licence.
		/// </summary>
		private void CheckLicenseControls()
		{
			bool enabled = dbController.SelectedRecords.RecordCount == 1 && Admin.LicenseValid;
			btnKeyboardConfig.Enabled = enabled;
			btnCopyConfig.Enabled = enabled;
		}

		/// <summary>
		/// The bill/receipt counter restart follows the shop's bookkeeping date, so it is chosen
		/// once the till has a shop.
		/// </summary>
		private void EnableResetCounterBehaviour()
		{
			bool hasShop = cbShop.DbValue != null && cbShop.DbValue != DBNull.Value;
			lblResetCounterBehaviour.Enabled = hasShop;
			cbResetCounterBehaviour.Enabled = hasShop;
		}

		/// <summary>
		/// Vending machines, card loaders and card info terminals use no till template and no
		/// halls: their template editors and pages are hidden, and a type chosen by the user gets
		/// the defaults of these tills.
		/// </summary>
		private void UpdateControls()
		{
			KeyboardTypes tillType = cbTillType.DbValue == null || cbTillType.DbValue == DBNull.Value ? KeyboardTypes.UnInitialized : (KeyboardTypes)SafeConvert.ToInt32(cbTillType.DbValue);
			bool specialTill = tillType == KeyboardTypes.VendingMachine || tillType == KeyboardTypes.CardLoader || tillType == KeyboardTypes.CardInfoTerminal;

			hiddenControls.Clear();
			if (specialTill)
				hiddenControls.Add(cbTillTemplate);
			lblTillTemplate.Visible = !specialTill;
			cbTillTemplate.Visible = !specialTill;
			tabTableService.PageVisible = !specialTill;
			tabTemplateScheduling.PageVisible = !specialTill;

			if (specialTill && cbTillType.IsModified && !dbController.AssignControlsInProgress)
				SetSpecialTillsDefaults();
		}

		/// <summary>
		/// Empties the fields of the editors hidden for the till type.
		/// </summary>
		private void NullHiddenFields(DbDataRecord record)
		{
			foreach (IDbControl control in hiddenControls)
			{
				if (record.FieldPresent(control.DbFieldName) && record[control.DbFieldName] != DBNull.Value)
					record[control.DbFieldName] = DBNull.Value;
			}
		}

		/// <summary>
		/// Reads the layers of every till template for the layer column of the scheduling grid.
		/// </summary>
		private void LoadLayoutRepositories()
		{
			_cacheLayoutRepositories.Clear();
			DataTable layers = Globals.SelectDataTable("SELECT DISTINCT till_template_id, layer_num FROM tilltpl_enhanced_keys ORDER BY till_template_id, layer_num");
			foreach (DataRow row in layers.Rows)
			{
				int templateID = SafeConvert.ToInt32(row["till_template_id"]);
				RepositoryItemComboBox cb;
				if (!_cacheLayoutRepositories.TryGetValue(templateID, out cb))
				{
					cb = new RepositoryItemComboBox();
					cb.TextEditStyle = TextEditStyles.DisableTextEditor;
					_cacheLayoutRepositories.Add(templateID, cb);
				}
				cb.Items.Add(SafeConvert.ToInt32(row["layer_num"]));
			}
		}
	}
}
