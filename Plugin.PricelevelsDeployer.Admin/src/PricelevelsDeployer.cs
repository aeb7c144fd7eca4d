/*
 * Hooks into the admin plugin manager to customize the shops and pricelevels admin forms and to
 * add one keyboard key type. When a shops or pricelevels form initializes, it injects a
 * customizations control, subscribes to that form's record loading and caches named controls in
 * fields. These fields are shared by every form handled, so each newly initialized form of a kind
 * overwrites them. On each record load, a shops record fills the schedule controls from a per-shop
 * query, and a pricelevels record switches which deploy controls are visible.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Plugin.PricelevelsDeployer.Admin.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace Plugin.PricelevelsDeployer.Admin
{
	internal sealed class PricelevelsDeployer : IPlugin
	{
		/// <summary>
		/// Subscribes both handlers and returns false; each call adds another subscription, so the
		/// handlers would then run once per call.
		/// </summary>
		public bool Register(PluginManager PM, MainForm mainForm)
		{
			PM.OnKeyboardDefined += PM_OnKeyboardDefined;
			PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;

			return false;
		}

		private void PM_OnFormBaseInitialized(FormBase form)
		{
			if(form as QUAVORIX.Admin.ShopsForm is not null)
			{
				FormBase.InjectControl<CustomizationsForm>("tabShops", form, "tabControl");

				// One handler serves both form kinds and branches on the loaded record's table
				// name.
				form.dbController.LoadExtraRecordData += DbController_LoadExtraRecordData;

				// The lookups use as-casts, so a missing or differently typed control leaves the
				// field null, which the record handler checks before use.
				chkDeployEnabled = form.GetControlByName("chkDeployEnabled") as CheckEdit;
				dtDeploySchedule = form.GetControlByName("dtDeploySchedule") as DateEdit;
			}
			else if(form as QUAVORIX.Admin.PricelevelsForm is not null) {
				
				FormBase.InjectControl<CustomizationsForm>("tabPricelevels", form, "tabControl");

				form.dbController.LoadExtraRecordData += DbController_LoadExtraRecordData;

				chkDeployCompleted = form.GetControlByName("chkDeployCompleted") as DbCheckEdit;
				pnlNextPricelevel = form.GetControlByName("pnlNextPricelevel") as PanelControl;

				_customizePriceLevelForm(form as QUAVORIX.Admin.PricelevelsForm);
			}
		}

		/// <summary>
		/// Adds a "Parent Pricelevel" label and a combo bound to parent_pricelevel_id, on the first
		/// tab page when tabControl exists, otherwise on pnlControls; does nothing when neither is
		/// found.
		/// </summary>
		private void _customizePriceLevelForm(PricelevelsForm? plForm)
		{
			if(plForm is null) return;

			Control? destinationControl = null;
			var tabControl = plForm.GetControlByName("tabControl") as XtraTabControl;
			if(tabControl is not null)
			{
				// Requires tabControl to have at least one page.
				destinationControl = tabControl.TabPages[0];
			}
			else
			{
				var pnlControl = plForm.GetControlByName("pnlControls") as PanelControl;
				if(pnlControl is not null)
				{
					destinationControl = pnlControl;
				}
			}

			if(destinationControl is null) return;

			var lbl = new System.Windows.Forms.Label { Name = "lblChannels", Text = "Parent Pricelevel" };
			lbl.Location = new Point(15, 280);

			var cmbViewPricelevel = new DbComboBox
			{
				DbController = plForm.dbController,
				DbFieldName = "parent_pricelevel_id",
				Name = "cmbParentPricelevel",
			};

			cmbViewPricelevel.Location = new Point(130, 280);

			// Lists all pricelevels as upper-cased code plus description, ordered by description;
			// for example, code "std" with description "Standard" shows as "STD - Standard".
			cmbViewPricelevel.ComboFillSql = new string[]
			{
				"SELECT id, UPPER(code) ||' - '||description",
				"FROM pricelevels",
				"ORDER BY description"
			};

			cmbViewPricelevel.Label = lbl;
			cmbViewPricelevel.SearchMode = DbSearchMode.Like;

			destinationControl.Controls.Add(lbl);
			destinationControl.Controls.Add(cmbViewPricelevel);
		}

		private void DbController_LoadExtraRecordData(DbDataRecord record)
		{
			if(record is not null)
			{
				// Table names are compared case-insensitively through ToLower.
				if(record.DbTableName.ToLower() == "shops")
				{
					int shop_id = record.ID;
					// shop_id is an int, so only a number is interpolated into the query text.
					var sql = $"SELECT * FROM shop_pricelevel_schedules WHERE shop_id = {shop_id}";

					DbDataTable dataTable = Globals.SelectTable("shop_pricelevel_schedule", sql);
					// Controls are filled only when exactly one schedule row exists; with none or
					// several, they are cleared.
					if(dataTable is not null && dataTable.RecordCount == 1)
					{
						if(chkDeployEnabled is not null)
						{
							chkDeployEnabled.Checked = SafeConvert.ToBoolean(dataTable["is_deploy_enabled"]);
						}

						if(dtDeploySchedule is not null)
						{
							dtDeploySchedule.DateTime = SafeConvert.ToDate(dataTable["deploy_timestamp"]);
						}
					}
					else
					{
						if(chkDeployEnabled is not null)
						{
							chkDeployEnabled.Checked = false;
						}

						if(dtDeploySchedule is not null)
						{
							dtDeploySchedule.EditValue = null;
						}
					}
				}

				if (record.DbTableName.ToLower() == "pricelevels")
				{
					bool is_next_pricelevel = false;

					// The flag decides visibility: true hides the next-pricelevel panel and shows
					// the deploy-completed check box, and false does the reverse.
					is_next_pricelevel = SafeConvert.ToBoolean(record["is_next_pricelevel"]);

					if (pnlNextPricelevel != null)
					{
						pnlNextPricelevel.Visible = !is_next_pricelevel;
					}

					if (chkDeployCompleted != null)
					{
						chkDeployCompleted.Visible = is_next_pricelevel;
					}
				}
			}
		}

		/// <summary>
		/// Set when a form initializes, and null until then or when the named control is absent.
		/// </summary>
		private CheckEdit? chkDeployEnabled;
		private DateEdit? dtDeploySchedule;
		private PanelControl pnlNextPricelevel;
		private DbCheckEdit chkDeployCompleted;

		private void PM_OnKeyboardDefined(ParametersList keyParameters)
		{
			// Adds one "Pricelevel Deploy" key type each time the keyboard definitions are built.
			keyParameters.Add(new KeyType("Pricelevel Deploy", 21235, "Rollback"));
		}


	}
}
