// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DevExpress.XtraBars;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using Xunit;
using static QUAVORIX.Tests.AdminTestHost;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// The jobs of the Admin's till-data, support, connection, licence and report-designer forms
	/// (as AdminPurposeTestsB): each form opened from its ribbon entry after operator 1 logged in,
	/// its work done through its own buttons, and the result found in the central database or on disk.
	/// </summary>
	public class AdminPurposeTestsC
	{
		/// <summary>
		/// Runs the work in a logged-in Admin with its main window and ribbon, as AdminPurposeTestsB does.
		/// </summary>
		private static AdminTestHost Session(Action<MainForm, AdminTestHost> work)
		{
			return AdminTestHost.Run(host =>
			{
				var mainForm = host.LoggedInMainForm();
				try
				{
					work(mainForm, host);
				}
				finally
				{
					mainForm.Dispose();
				}
				return host;
			}, new[] { "1", "1234" });
		}

		private static void Click(Form form, string button)
		{
			if (Control<object>(form, button) is BarButtonItem item)
				item.PerformClick();
			else
				Control<DevExpress.XtraEditors.SimpleButton>(form, button).PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// The Admin showed these messages (the driver closed them).
		/// </summary>
		private static void Said(AdminTestHost host, params string[] messages)
		{
			Assert.Equal(messages, host.Messages);
			host.Messages.Clear();
		}

		/// <summary>
		/// Clicks the button that asks for a file and opens the file (or the files, each in quotes) with the file dialog's own Open
		/// button, pressed as soon as the dialog's window shows, before the driver's tick can close it
		/// (a message filter or timer of the test lost that race after other tests). When the driver
		/// closed it all the same (Mono's dialog then gives Cancel): once more.
		/// </summary>
		private static void Choose(AdminTestHost host, Form form, string dialog, string file, string button)
		{
			Control<FileDialog>(form, dialog).FileName = file;
			Control<FileDialog>(form, dialog).InitialDirectory = Path.GetDirectoryName(file.Split('"').First(f => f.Trim().Length > 0)); // the (first) file's folder, small: Mono's dialog lists it on a thread of its own
			for (int attempt = 0; attempt < 5; attempt++)
			{
				for (DateTime until = DateTime.Now.AddMilliseconds(300); DateTime.Now < until; System.Threading.Thread.Sleep(10))
					Application.DoEvents();
				// Mono's dialog shows its own window (CommonDialog.form), once a call.
				var window = (Form)typeof(CommonDialog).GetField("form", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Control<FileDialog>(form, dialog));
				bool pressed = false;
				EventHandler open = null;
				open = (sender, e) =>
				{
					if (!window.Visible)
						return;
					window.VisibleChanged -= open; // once: the dialog shows again at the next attempt
					pressed = true;
					Controls(window).OfType<Button>().FirstOrDefault(b => b.Text == "Open")?.PerformClick();
				};
				window.VisibleChanged += open;
				try
				{
					Click(form, button);
				}
				finally
				{
					window.VisibleChanged -= open;
				}
				if (host.Messages.RemoveAll(m => m.Contains("Files of type")) == 0 || pressed) // the driver may still have seen it closing
					return;
			}
		}

		private static IEnumerable<Control> Controls(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
		}

		private static string NewFolder()
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "purposeC-" + Guid.NewGuid().ToString("N"))).FullName;
		}

		/// <summary>
		/// An automatic addition typed into the article's grid (the id, as its cell posts it) shows
		/// its article's code and description, before and after the save.
		/// </summary>
		[Fact]
		public void ATypedAutomaticAdditionShowsItsArticle()
		{
			try
			{
				Session((mainForm, h) =>
				{
					var articles = Open<ArticlesForm>(mainForm);
					articles.ActionClear();
					articles.dbController.GetDbControls().First(c => c.DbFieldName == "CODE").DbValue = "1";
					articles.ActionSearch(); // the water, with no additions
					var view = Control<DbGrid>(articles, "grdAutomaticAdditions").MainView;
					view.AddNewRow();
					view.SetRowCellValue(view.FocusedRowHandle, "ADDITION_ARTICLE_ID", "6");
					view.SetRowCellValue(view.FocusedRowHandle, "QTY_WEIGHT", "1");
					Assert.True(view.UpdateCurrentRow());
					Assert.Equal("6 Extra cheese", view.GetRowCellDisplayText(0, "ADDITION_ARTICLE_ID"));
					Assert.True(articles.ActionUpdate(), string.Join(" | ", h.Messages));
					Assert.Equal("6 Extra cheese", view.GetRowCellDisplayText(0, "ADDITION_ARTICLE_ID"));
					Assert.Equal(6, Convert.ToInt32(Scalar("SELECT addition_article_id FROM article_auto_additions WHERE article_id = 1")));
				});
			}
			finally
			{
				Execute("DELETE FROM article_auto_additions WHERE article_id = 1");
			}
		}

		[Fact]
		public void BaseDataOfAShopAndTheSupportDataAreExportedAndATillsSupportDataRequested()
		{
			string folder = NewFolder();
			try
			{
				var host = Session((mainForm, h) =>
				{
					// The snapshot of the seeded shop's till, as the till loads it.
					var export = Show<ExportBaseDataForm>(mainForm);
					Control<Control>(export, "edDirectory").Text = folder;
					Control<DbCheckedListBox>(export, "clbShops").SelectItem(1, true);
					Click(export, "btnExport");
					export.Close();
					Said(h, "Operation successfully completed");
					Assert.NotEmpty(File.ReadAllBytes(Path.Combine(folder, "s" + Scalar("SELECT code FROM shops WHERE id = 1") + "_type1.exp")));

					// The central database zipped for the support.
					var support = Show<ExportSupportBaseDataForm>(mainForm);
					Control<Control>(support, "edExportToFile").Text = Path.Combine(folder, "support.zip");
					Click(support, "btnExport");
					support.Close();
					Said(h, "Export terminated successfully");
					Assert.NotEmpty(File.ReadAllBytes(Path.Combine(folder, "support.zip")));

					// The till's support data (its traces) requested: the till finds the request at its next poll.
					var request = Show<RequestSupportDataForm>(mainForm);
					Control<DevExpress.XtraTreeList.TreeList>(request, "tlShopTills").Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().SelectMany(n => n.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>()).First(n => Equals(n.Tag, 1)).Checked = true;
					Control<DevExpress.XtraEditors.CheckEdit>(request, "chkTraces").Checked = true;
					Click(request, "btnSave");
					request.Close();
					Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM ad_till_execfunction WHERE till_id = 1 AND function_code = " + (int)ExecFunctionCodeEnum.PostData)));
					// The flags the till's DataCollectorHelper reads: its traces.
					Assert.Equal(((int)QUAVORIX.SharedLogic.DataCollectorHelperRequestEnum.Traces).ToString(), Convert.ToString(Scalar("SELECT parameters FROM ad_till_execfunction WHERE till_id = 1 AND function_code = " + (int)ExecFunctionCodeEnum.PostData)));
					AdminTestHost.Execute("DELETE FROM ad_till_execfunction WHERE till_id = 1 AND function_code = " + (int)ExecFunctionCodeEnum.PostData);
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
			}
		}

		/// <summary>
		/// The support export of transactions with every shop unchecked asks for a shop.
		/// </summary>
		[Fact]
		public void SupportExportOfTransactionsForNoShopAsksForOne()
		{
			string folder = NewFolder();
			try
			{
				var host = Session((mainForm, h) =>
				{
					var support = Show<ExportSupportBaseDataForm>(mainForm);
					Control<Control>(support, "edExportToFile").Text = Path.Combine(folder, "support.zip");
					Control<DevExpress.XtraEditors.CheckEdit>(support, "chkExportTransactions").Checked = true;
					Control<DevExpress.XtraEditors.DateEdit>(support, "edFromDate").DateTime = DateTime.Today;
					Control<DevExpress.XtraEditors.DateEdit>(support, "edToDate").DateTime = DateTime.Today;
					Control<DbCheckedListBox>(support, "chlShops").SelectAll(false);
					Click(support, "btnExport");
					support.Close();
					Said(h, "It is necessary to select at least one shop");
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		/// <summary>
		/// Export Base Data of a shop whose till shows a distribution set on its second display writes
		/// the second display files' archive beside the snapshot (071 finds the display in it).
		/// </summary>
		[Fact]
		public void BaseDataOfAShopWritesItsSecondDisplayArchive()
		{
			string folder = NewFolder();
			string picture = Path.Combine(NewFolder(), "welcome.txt"); // not an image: Mono's file dialog makes no thumbnail of it after it closed
			File.WriteAllBytes(picture, new byte[] { 1, 2, 3 });
			try
			{
				var host = Session((mainForm, h) =>
				{
					var sets = Open<DistributionSetsForm>(mainForm);
					sets.ActionInsert();
					sets.dbController.GetDbControls().First(c => c.DbFieldName == "CODE").DbValue = 98772;
					sets.dbController.GetDbControls().First(c => c.DbFieldName == "DESCRIPTION").DbValue = "Second display pictures";
					Assert.True(sets.ActionUpdate(), string.Join(" | ", h.Messages));
					Choose(h, sets, "ofdGetFile", picture, "btnAddDetail");
					int set = sets.dbController.SelectedRecords.GetRecord(0).ID;
					AdminTestHost.Execute("INSERT INTO second_displays (id, code, description, aspect_ratio) VALUES (98772, 98772, 'Export display', 1)");
					// The display's layout editor: a New Info drawn by mouse, its function the distribution files of the set.
					var button = mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.FullName == "Plugin.SecondDisplayEnhanced.Admin.SecondDisplayForm");
					button.PerformClick();
					Application.DoEvents();
					var displays = (FormBase)mainForm.MdiChildren.Single(f => f.GetType() == (Type)button.Tag);
					displays.dbController.GetDbControls().First(c => c.DbFieldName == "CODE").DbValue = 98772;
					displays.ActionSearch();
					Form editor = null;
					Claim = f =>
					{
						if (f is EnhancedInfoDefinition2Form)
						{
							Control<DevExpress.XtraEditors.ImageComboBoxEdit>(f, "cbFunction").EditValue = 13; // distribution files
							Control<DevExpress.XtraEditors.ImageComboBoxEdit>(f, "cbParameter").EditValue = set;
							f.DialogResult = DialogResult.OK;
						}
						else if (f is EnhancedTouchKeyboardForm && editor == null && Control<Control>(f, "renderPanel") != null)
						{
							editor = f;
							Control<BarButtonItem>(f, "biNewInfo").PerformClick();
							AdminSecondDisplayPluginTests.Mouse(Control<Control>(f, "renderPanel"), "OnMouseDown", 60, 60);
							AdminSecondDisplayPluginTests.Mouse(Control<Control>(f, "renderPanel"), "OnMouseMove", 210, 160);
							f.BeginInvoke(() => { AdminSecondDisplayPluginTests.Mouse(Control<Control>(f, "renderPanel"), "OnMouseUp", 210, 160); Control<BarButtonItem>(f, "biSave").PerformClick(); });
						}
						return f is EnhancedTouchKeyboardForm || f is EnhancedInfoDefinition2Form;
					};
					try { Control<DevExpress.XtraEditors.SimpleButton>(displays, "btnConfigureDisplay").PerformClick(); }
					finally { Claim = null; }
					AdminTestHost.Execute("UPDATE tills SET second_display_id = 98772 WHERE id = 1");
					var export = Show<ExportBaseDataForm>(mainForm);
					Control<Control>(export, "edDirectory").Text = folder;
					Control<DbCheckedListBox>(export, "clbShops").SelectItem(1, true);
					Click(export, "btnExport");
					export.Close();
					Said(h, "Operation successfully completed");
				});
				Assert.True(File.Exists(Path.Combine(folder, "s" + Scalar("SELECT code FROM shops WHERE id = 1") + "_SecondDisplayFiles.exp")), string.Join(" | ", Directory.GetFiles(folder)));
			}
			finally
			{
				AdminTestHost.Execute("UPDATE tills SET second_display_id = NULL WHERE id = 1");
				AdminTestHost.Execute("DELETE FROM secdisp_info_texts WHERE second_display_id = 98772");
				AdminTestHost.Execute("DELETE FROM second_displays WHERE id = 98772");
				AdminTestHost.Execute("DELETE FROM distribution_items WHERE distribution_set_id IN (SELECT id FROM distribution_sets WHERE code = 98772)");
				AdminTestHost.Execute("DELETE FROM distribution_sets WHERE code = 98772");
				Directory.Delete(folder, true);
				Directory.Delete(Path.GetDirectoryName(picture), true);
			}
		}

		[Fact]
		public void LicenceOwnerIsSavedAndAnUnsignedLicenceIsNotImported()
		{
			bool hadLicence = Convert.ToInt64(AdminTestHost.Run(h => Scalar("SELECT COUNT(*) FROM ad_license_info46"))) > 0;
			string file = Path.Combine(NewFolder(), "licence.lic");
			try
			{
				var host = Session((mainForm, h) =>
				{
					// The licence page of the backstage (the ribbon's application button).
					var backstage = Control<DevExpress.XtraBars.Ribbon.BackstageViewControl>(mainForm, "backstageViewControl");
					backstage.ShowBackstage();
					backstage.SelectedTab = Control<DevExpress.XtraBars.Ribbon.BackstageViewTabItem>(mainForm, "bsvccLicensesData");
					Application.DoEvents();
					var licence = (LicenseDataForm)typeof(MainForm).GetField("licForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm);
					Assert.Equal("NO LICENSE", Control<Control>(licence, "lblLicenseType").Text);
					Control<IDbControl>(licence, "edLicenseID").DbValue = "PURPOSE-C";
					Control<IDbControl>(licence, "edLicenseOwner").DbValue = "Test owner";
					Control<DevExpress.XtraEditors.SimpleButton>(mainForm, "btnLicUpdate").PerformClick();
					Assert.Equal("Test owner", Scalar("SELECT license_owner FROM ad_license_info46 WHERE license_id = 'PURPOSE-C'"));

					// A licence file without the licence server's signature stops at the licence check.
					File.WriteAllText(file, Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("<License><LicenseId>PURPOSE-C</LicenseId><Demo>false</Demo></License>")));
					// Mono's file dialog may hand back no file when the driver got to it first: chosen again then.
					for (int attempt = 0; attempt < 3 && !h.Messages.Contains("Could not import license data."); attempt++)
					{
						Choose(h, licence, "dlgOpen", file, "btnImportLicense");
						for (DateTime until = DateTime.Now.AddSeconds(2); DateTime.Now < until; System.Threading.Thread.Sleep(10))
							Application.DoEvents(); // the licence check the import starts a second later (before the page closes)
					}
					h.Messages.RemoveAll(m => m.Contains("connect to License Server")); // asked once a run; OK is neither Yes nor No
					Said(h, "Could not import license data.");
					Assert.Equal(DBNull.Value, Scalar("SELECT license_data FROM ad_license_info46 WHERE license_id = 'PURPOSE-C'"));
					Assert.Equal("NO LICENSE", Control<Control>(licence, "lblLicenseType").Text);
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				Directory.Delete(Path.GetDirectoryName(file), true);
				if (!hadLicence)
					AdminTestHost.Run(h => AdminTestHost.Execute("DELETE FROM ad_license_info46"));
			}
		}

		[Fact]
		public void ConnectionOfAnAdminClientIsChanged()
		{
			string terminal = "PURPOSEC-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string connection = "SERVER QUAVORIX@http://central:8080/QUAVORIX";
			string client = Globals.GetClientIdentifier(terminal, connection);
			try
			{
				var host = Session((mainForm, h) =>
				{
					// The configuration an Admin logs at its start.
					AdminTestHost.Execute("INSERT INTO admin_configuration_log (id, terminal_name, last_update_timestamp, configuration_data) VALUES (nextval('seq_admin_configuration_log'), '" + terminal + "', CURRENT_TIMESTAMP, '<Configuration><Connection><Type>SERVER</Type><Information1>" + connection + "</Information1></Connection></Configuration>')");
					var connections = Open<ChangeConnectionsForm>(mainForm);
					var view = Control<DevExpress.XtraGrid.Views.Grid.GridView>(connections, "vwClientsProtocols");
					int row = Enumerable.Range(0, view.RowCount).Single(r => Equals(view.GetRowCellValue(r, "terminal_name"), terminal));
					Assert.Equal("http", view.GetRowCellValue(row, "protocol"));
					view.SetRowCellValue(row, "protocol", "https");
					view.SetRowCellValue(row, "host", "backup");
					view.SetRowCellValue(row, "port", "8443");
					connections.ActionUpdate();
					Assert.Contains("change the clients communication protocols", h.Messages.Single()); // confirmed (the driver answers OK)
					h.Messages.Clear();
					Assert.Equal("https backup 8443", Scalar("SELECT protocol || ' ' || host || ' ' || port FROM ad_connections_changes WHERE client_identifier = '" + client + "'"));
					row = Enumerable.Range(0, view.RowCount).Single(r => Equals(view.GetRowCellValue(r, "terminal_name"), terminal));
					Assert.Equal("backup", view.GetRowCellValue(row, "host")); // shown again from the saved change
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => AdminTestHost.Execute("DELETE FROM ad_connections_changes WHERE client_identifier = '" + client + "'") + AdminTestHost.Execute("DELETE FROM admin_configuration_log WHERE terminal_name = '" + terminal + "'"));
			}
		}

		[Fact]
		public void TransactionsOfATillBackupAreImportedOnce()
		{
			int transNum = 800000 + new Random(Guid.NewGuid().GetHashCode()).Next(100000);
			string folder = NewFolder();
			try
			{
				// A till's backup: its stored transactions in their date folders, as the database copy the till sends.
				DateTime date = DateTime.Now;
				string zip = Path.Combine(folder, "backup.zip");
				using (var archive = System.IO.Compression.ZipFile.Open(zip, System.IO.Compression.ZipArchiveMode.Create))
				using (var writer = new StreamWriter(archive.CreateEntry(date.ToString("yyyy-MM-dd") + "/DbTrn " + date.ToString("yyyyMMddHHmmss") + " #" + transNum + ".xml").Open()))
					writer.Write("<transaction><transactions><till_id type=\"int\">1</till_id><shop_id type=\"int\">1</shop_id><operator_id type=\"int\">1</operator_id>" +
						"<trans_num type=\"int\">" + transNum + "</trans_num><trans_date type=\"date\">" + date.ToString("yyyyMMdd'T'HHmmss") + "</trans_date>" +
						"<bookkeeping_date type=\"date\">" + date.ToString("yyyyMMdd") + "</bookkeeping_date><total_amount type=\"decimal\">7.5</total_amount></transactions></transaction>");
				var host = Session((mainForm, h) =>
				{
					var import = Show<ImportTransactionsForm>(mainForm);
					Choose(h, import, "openFileDialog", zip, "btnBrowse");
					Click(import, "btnImportAll");
					Assert.Equal("Success: 1", Control<Control>(import, "lblSuccess").Text);
					Assert.Equal(7.5m, Convert.ToDecimal(Scalar("SELECT total_amount FROM transactions WHERE till_id = 1 AND trans_num = " + transNum)));
					Click(import, "btnImportAll"); // the same backup again
					Assert.Equal("Duplicated: 1", Control<Control>(import, "lblDuplicated").Text);
					Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM transactions WHERE till_id = 1 AND trans_num = " + transNum)));
					import.Close();
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				Directory.Delete(folder, true);
				AdminTestHost.Run(h => AdminTestHost.Execute("DELETE FROM transactions WHERE till_id = 1 AND trans_num = " + transNum));
			}
		}

		/// <summary>
		/// Three backups chosen at once, the first of them empty: Import all imports both others' transactions and counts them all.
		/// </summary>
		[Fact]
		public void TransactionsOfSeveralBackupsAreImportedAndCounted()
		{
			int transNum = 900000 + new Random(Guid.NewGuid().GetHashCode()).Next(99000);
			string folder = NewFolder();
			try
			{
				DateTime date = DateTime.Now;
				var zips = new List<string>();
				for (int n = 0; n < 3; n++)
				{
					zips.Add(Path.Combine(folder, "backup" + n + ".zip"));
					using (var archive = System.IO.Compression.ZipFile.Open(zips[n], System.IO.Compression.ZipArchiveMode.Create))
						if (n > 0)
							using (var writer = new StreamWriter(archive.CreateEntry(date.ToString("yyyy-MM-dd") + "/DbTrn " + date.ToString("yyyyMMddHHmmss") + " #" + (transNum + n) + ".xml").Open()))
								writer.Write("<transaction><transactions><till_id type=\"int\">1</till_id><shop_id type=\"int\">1</shop_id><operator_id type=\"int\">1</operator_id>" +
									"<trans_num type=\"int\">" + (transNum + n) + "</trans_num><trans_date type=\"date\">" + date.ToString("yyyyMMdd'T'HHmmss") + "</trans_date>" +
									"<bookkeeping_date type=\"date\">" + date.ToString("yyyyMMdd") + "</bookkeeping_date><total_amount type=\"decimal\">7.5</total_amount></transactions></transaction>");
				}
				var host = Session((mainForm, h) =>
				{
					var import = Show<ImportTransactionsForm>(mainForm);
					Choose(h, import, "openFileDialog", string.Join(" ", zips.Select(z => "\"" + z + "\"")), "btnBrowse");
					Click(import, "btnImportAll");
					Assert.Equal("Success: 2", Control<Control>(import, "lblSuccess").Text);
					Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM transactions WHERE till_id = 1 AND trans_num IN (" + (transNum + 1) + ", " + (transNum + 2) + ")")));
					import.Close();
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				Directory.Delete(folder, true);
				AdminTestHost.Run(h => AdminTestHost.Execute("DELETE FROM transactions WHERE till_id = 1 AND trans_num IN (" + (transNum + 1) + ", " + (transNum + 2) + ")"));
			}
		}

		[Fact]
		public void CustomReportLayoutIsSavedFromTheDesigner()
		{
			var host = Session((mainForm, h) =>
			{
				// A report form as its ribbon button shows it, with a layout of its own saved before.
				var report = new Report.SubsidyInvoicing.SubsidyInvoicingForm { MdiParent = mainForm };
				report.Show();
				Application.DoEvents();
				int layoutID = Convert.ToInt32(Scalar("SELECT nextval('seq_customized_reports')"));
				AdminTestHost.Execute("INSERT INTO customized_reports (id, report_name, description, report) VALUES (" + layoutID + ", '" + report.ReportName + "', 'Purpose C layout', '')");
				try
				{
					var layouts = Control<QUAVORIX.Admin.Components.CustomizedReports.Views.DbCustomReportsManager>(report, "cbCustomReports");
					layouts.ViewModel.SynchronizeCustomizedReports();
					layouts.SaverParameterID = layoutID;
					// The designer of the layout chosen, as its button opens it (not modal here: the driver would close it), saves with its Save command.
					var model = layouts.ViewModel;
					model.MasterReport = (DevExpress.XtraReports.UI.XtraReport)Activator.CreateInstance(model.MasterReportType);
					model.ApplyReportLayoutTo(model.MasterReport);
					using (var designer = new QUAVORIX.Admin.Components.CustomizedReports.Views.CustomReportDesignForm(model))
					{
						designer.OpenReport(model.MasterReport);
						designer.Show();
						designer.DesignMdiController.ExecCommand(DevExpress.XtraReports.UserDesigner.ReportCommand.SaveFile);
						Assert.StartsWith("Report Designer - Purpose C layout", designer.Text); // the title the handler sets after saving
					}
					string layout = (string)Scalar("SELECT report FROM customized_reports WHERE id = " + layoutID);
					Assert.Contains("SubsidyInvoicingReport", layout);
				}
				finally
				{
					AdminTestHost.Execute("DELETE FROM customized_reports WHERE id = " + layoutID);
					report.Close();
				}
			});
			Assert.Empty(host.Messages);
		}

		/// <summary>
		/// A plug-in's form its ribbon button opens (the plug-in's type by name).
		/// </summary>
		private static FormBase OpenPluginForm(MainForm mainForm, string typeName)
		{
			mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == typeName).PerformClick();
			Application.DoEvents();
			return (FormBase)mainForm.MdiChildren.Single(f => f.GetType().Name == typeName);
		}

		[Fact]
		public void TwoNewSchedulerParameterSetsStoreTheirTextValuesOnceEach()
		{
			int schedulerID = 0, dllID = 0;
			try
			{
				var host = Session((mainForm, h) =>
				{
					// A scheduler service with a custom job (type 1) of one text parameter, as the service registers them.
					schedulerID = Convert.ToInt32(Scalar("SELECT nextval('seq_schedulers')"));
					dllID = Convert.ToInt32(Scalar("SELECT nextval('seq_scheduler_dlls')"));
					AdminTestHost.Execute("INSERT INTO schedulers (id, name, ip, port) VALUES (" + schedulerID + ", 'Purpose C scheduler', '127.0.0.1', 8090)");
					AdminTestHost.Execute("INSERT INTO scheduler_dlls (id, title, scheduler_id, status, type) VALUES (" + dllID + ", 'Purpose C job', " + schedulerID + ", 1, 1)");
					AdminTestHost.Execute("INSERT INTO scheduler_dll_params (id, dll_id, name, description, optional, type) VALUES (nextval('seq_scheduler_dll_params'), " + dllID + ", 'Subject', 'Mail subject', '0', 0)");
					var sets = Open<QUAVORIX.Admin.StandardForms.Scheduler.SchedulerParametersSet>(mainForm);
					var job = Control<DevExpress.XtraEditors.LookUpEdit>(sets, "lookUpEditJobDll");
					var parameters = Control<DevExpress.XtraGrid.Views.Grid.GridView>(sets, "vwParams");
					// Two new sets one after the other: each one's value is stored once, under its own id.
					for (int i = 1; i <= 2; i++)
					{
						string subject = "Daily sales " + dllID + "/" + i;
						sets.ActionInsert();
						AdminPurposeTestsB.Set(sets, "CODE", "PC" + dllID + i, "DESCRIPTION", "Purpose C set", "SCHEDULER_ID", schedulerID);
						job.EditValue = dllID.ToString();
						parameters.FocusedColumn = parameters.Columns["VALUE"]; // the cell the operator types in
						parameters.SetRowCellValue(0, "VALUE", subject);
						Assert.True(sets.ActionUpdate(), string.Join(" | ", h.Messages));
						int setID = sets.dbController.SelectedRecords.GetRecord(0).ID;
						Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM scheduler_ps_values WHERE value = '" + subject + "'")));
						Assert.Equal(setID, Convert.ToInt32(Scalar("SELECT paramset_id FROM scheduler_ps_values WHERE value = '" + subject + "'")));
						Assert.Equal(subject, parameters.GetRowCellValue(0, "VALUE")); // read back
						Assert.Equal("Purpose C job", job.Text); // the saved set shown again, its job once
					}
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => AdminTestHost.Execute("DELETE FROM scheduler_ps_values WHERE paramset_id = 0 OR paramset_id IN (SELECT id FROM scheduler_paramset WHERE dll_id = " + dllID + ")")
					+ AdminTestHost.Execute("DELETE FROM scheduler_paramset WHERE dll_id = " + dllID) + AdminTestHost.Execute("DELETE FROM scheduler_dll_params WHERE dll_id = " + dllID)
					+ AdminTestHost.Execute("DELETE FROM scheduler_dlls WHERE id = " + dllID) + AdminTestHost.Execute("DELETE FROM schedulers WHERE id = " + schedulerID));
			}
		}

		[Fact]
		public void PreviousKioskConfigurationIsImportedOnTheCentralDatabase()
		{
			int shopID = 0, tillID = 0;
			try
			{
				var host = Session((mainForm, h) =>
				{
					// A shop with a kiosk till (type 13, sco_version -2) and the kiosk's global parameters.
					shopID = Convert.ToInt32(Scalar("SELECT nextval('seq_shops')"));
					tillID = Convert.ToInt32(Scalar("SELECT nextval('seq_tills')"));
					AdminTestHost.Execute("INSERT INTO shops (id, code, description, kiosk_art_picsize_height) VALUES (" + shopID + ", " + shopID + ", 'Purpose C shop', 110)");
					AdminTestHost.Execute("INSERT INTO tills (id, code, description, shop_id, till_type, enabled, sco_version) VALUES (" + tillID + ", " + tillID + ", 'Purpose C kiosk', " + shopID + ", 13, 1, -2)");
					AdminTestHost.Execute("INSERT INTO kiosk_parameters (id, art_pictures_size_height, art_pictures_size_width, grp_pictures_size_height, grp_pictures_size_width, mnu_pictures_size_height, mnu_pictures_size_width, used_group) VALUES (0, 100, 120, 80, 90, 60, 70, '2')");
					// The import dialog (modal from its ribbon button), its shop checked and imported (the question answered Yes).
					var type = mainForm.rcMain.Items.OfType<BarButtonItem>().Select(b => b.Tag as Type).First(t => t?.Name == "SCOImportPrevCfgForm");
					var import = (Form)Activator.CreateInstance(type);
					Globals.NonMDIFormInitialized(import);
					import.Show(mainForm);
					Application.DoEvents();
					Control<DevExpress.XtraTreeList.TreeList>(import, "tlShops").Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => Equals(n.GetValue(0), shopID)).Checked = true;
					AdminTestHost.Claim = f =>
					{
						if (!(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as string ?? "").Contains("Do you want to continue?"))
							return false;
						f.DialogResult = DialogResult.Yes;
						return true;
					};
					try
					{
						Click(import, "btnImport");
					}
					finally { AdminTestHost.Claim = null; }
					Said(h, "Previous configrations successfully imported.");
					Assert.Equal("0 2", Scalar("SELECT sco_version || ' ' || sco_used_group FROM tills WHERE id = " + tillID));
					Assert.Equal(110, Convert.ToInt32(Scalar("SELECT sco_art_picsize_height FROM shops WHERE id = " + shopID)));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => AdminTestHost.Execute("DELETE FROM kiosk_parameters WHERE id = 0") + AdminTestHost.Execute("DELETE FROM tills WHERE id = " + tillID) + AdminTestHost.Execute("DELETE FROM shops WHERE id = " + shopID));
			}
		}

		[Fact]
		public void PushNotificationsPollingTimeIsStored()
		{
			bool hadParameters = Convert.ToInt64(AdminTestHost.Run(h => Scalar("SELECT COUNT(*) FROM zensaro_push_notif_param"))) > 0;
			try
			{
				var host = Session((mainForm, h) =>
				{
					var push = OpenPluginForm(mainForm, "TcAppPushNotificationForm");
					AdminPurposeTestsB.Set(push, "POLLING_SECONDS", 45);
					Assert.True(push.ActionUpdate(), string.Join(" | ", h.Messages));
					push.Close();
					Assert.Equal(45, Convert.ToInt32(Scalar("SELECT polling_seconds FROM zensaro_push_notif_param")));
					push = OpenPluginForm(mainForm, "TcAppPushNotificationForm"); // shown again from the stored row
					Assert.Equal(45, Convert.ToInt32(push.dbController.GetDbControls().First(c => c.DbFieldName == "POLLING_SECONDS").DbValue));
					push.Close();
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				if (!hadParameters)
					AdminTestHost.Run(h => AdminTestHost.Execute("DELETE FROM zensaro_push_config") + AdminTestHost.Execute("DELETE FROM zensaro_push_notif_param"));
			}
		}

		[Fact]
		public void PaymentIsUpdatedWithSatispayLoaded()
		{
			try
			{
				var host = Session((mainForm, h) =>
				{
					var payments = Open<PaymentsForm>(mainForm);
					payments.dbController.LoadRecords(new[] { 2 });
					AdminPurposeTestsB.Set(payments, "MAX_AMOUNT", 250m);
					Assert.True(payments.ActionUpdate(), string.Join(" | ", h.Messages));
					Assert.Equal(250m, Convert.ToDecimal(Scalar("SELECT max_amount FROM payments WHERE id = 2")));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => AdminTestHost.Execute("UPDATE payments SET max_amount = NULL WHERE id = 2"));
			}
		}

		[Fact]
		public void PaymentWithImmediateAuthorizationIsSavedWhileSatispayIsUnset()
		{
			try
			{
				var host = Session((mainForm, h) =>
				{
					var payments = Open<PaymentsForm>(mainForm);
					payments.dbController.LoadRecords(new[] { 2 });
					AdminPurposeTestsB.Set(payments, "AUTHORIZATION_IMMEDIATE", 1);
					Assert.True(payments.ActionUpdate(), string.Join(" | ", h.Messages));
				});
				Assert.Empty(host.Messages);
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT authorization_immediate FROM payments WHERE id = 2")));
			}
			finally
			{
				AdminTestHost.Run(h => AdminTestHost.Execute("UPDATE payments SET authorization_immediate = NULL WHERE id = 2"));
			}
		}

		[Fact]
		public void SelfCheckoutParametersAreStored()
		{
			try
			{
				var host = Session((mainForm, h) =>
				{
					var parameters = OpenPluginForm(mainForm, "SCOParametersForm");
					AdminPurposeTestsB.Set(parameters, "GROUPS_GRID_ROWS", 4);
					Assert.True(parameters.ActionUpdate(), string.Join(" | ", h.Messages));
					parameters.Close();
					Assert.Equal(4, Convert.ToInt32(Scalar("SELECT groups_grid_rows FROM sco_parameters")));
					parameters = OpenPluginForm(mainForm, "SCOParametersForm"); // shown again from the stored row
					Assert.Equal(4, Convert.ToInt32(parameters.dbController.GetDbControls().First(c => c.DbFieldName == "GROUPS_GRID_ROWS").DbValue));
					parameters.Close();
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => AdminTestHost.Execute("DELETE FROM sco_parameters"));
			}
		}

		[Fact]
		public void TextClientIdIsStored()
		{
			try
			{
				var host = Session((mainForm, h) =>
				{
					var profiles = OpenPluginForm(mainForm, "ObrolixWebServiceProfilesForm");
					profiles.ActionInsert();
					AdminPurposeTestsB.Set(profiles, "CODE", "PCWS", "DESCRIPTION", "Purpose C profile", "CLIENT_ID", "client1");
					Assert.True(profiles.ActionUpdate(), string.Join(" | ", h.Messages));
					Assert.Equal("client1", Scalar("SELECT client_id FROM obrolix_ws_profiles WHERE code = 'PCWS'"));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => AdminTestHost.Execute("DELETE FROM obrolix_ws_profiles WHERE code = 'PCWS'"));
			}
		}

		[Fact]
		public void OrderAndDeliveryParametersAreSavedOnAFreshDatabase()
		{
			try
			{
				var host = Session((mainForm, h) =>
				{
					var parameters = OpenPluginForm(mainForm, "OrderAndDeliveryParametersForm");
					Assert.True(parameters.ActionUpdate(), string.Join(" | ", h.Messages));
					parameters.Close();
					Assert.Equal("0 19 19", Scalar("SELECT MIN(id) || ' ' || (SELECT COUNT(*) FROM ond_change_status_effects) || ' ' || (SELECT COUNT(*) FROM ond_excl_status_tslotmgr) FROM ond_parameters"));
					parameters = OpenPluginForm(mainForm, "OrderAndDeliveryParametersForm"); // shown again with its status rows
					Assert.Equal(19, parameters.dbController.SelectedRecords.GetRecord(0).GetTable("ond_change_status_effects").RecordCount);
					parameters.Close();
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => AdminTestHost.Execute("DELETE FROM ond_change_status_effects") + AdminTestHost.Execute("DELETE FROM ond_excl_status_tslotmgr") + AdminTestHost.Execute("DELETE FROM ond_parameters"));
			}
		}

		/// <summary>
		/// A transaction of the seeded till, as the front-end server writes it (time, total, deleting operator); its id.
		/// </summary>
		private static int AddTransaction(DateTime at, decimal total, string deleteOperator)
		{
			int id = Convert.ToInt32(Scalar("SELECT nextval('seq_transactions')"));
			AdminTestHost.Execute("INSERT INTO transactions (id, shop_id, till_id, operator_id, trans_num, total_amount, trans_date, bookkeeping_date, delete_operator_id) VALUES (" + id + ", 1, 1, 1, " + id
				+ ", " + total.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", TIMESTAMP '" + at.ToString("yyyy-MM-dd HH:mm") + "', DATE '" + at.ToString("yyyy-MM-dd") + "', " + deleteOperator + ")");
			return id;
		}

		[Fact]
		public void TransactionsSearchByAnotherDayListsThatDaysTransactionsAndTheirTotals()
		{
			// Transactions of two earlier days of the seeded till (time, total, deleting operator).
			DateTime first = DateTime.Today.AddDays(-40), second = first.AddDays(1);
			var rows = new[] { Tuple.Create(first.AddHours(9), 12.5m, "NULL"), Tuple.Create(first.AddHours(15), 7.25m, "NULL"), Tuple.Create(first.AddHours(16), 3m, "1"), Tuple.Create(second.AddHours(10), 40m, "NULL") };
			var ids = new List<int>();
			try
			{
				var host = Session((mainForm, h) =>
				{
					foreach (var row in rows)
						ids.Add(AddTransaction(row.Item1, row.Item2, row.Item3));
					var transactions = Open<TransactionsForm>(mainForm);
					var dateFrom = Control<DbDateEdit>(transactions, "edDateFrom");
					foreach (DateTime day in new[] { first, second })
					{
						transactions.ActionClear(); // the search fields emptied, the day picked, Search
						dateFrom.DbValue = day;
						transactions.ActionSearch();
						var listed = ((System.Data.DataTable)Control<DevExpress.XtraGrid.GridControl>(transactions, "grdSearch").DataSource).Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0]));
						var ofTheDay = Enumerable.Range(0, rows.Length).Where(i => rows[i].Item1.Date == day).ToList();
						Assert.Equal(ofTheDay.Select(i => ids[i]), listed.OrderBy(id => id));
						Assert.Equal(day, dateFrom.DateTime.Date);
						Assert.Equal(QUAVORIX.Translation.Trl.T("Transactions total: {0:N} - Deleted transactions total: {1:N}", ofTheDay.Where(i => rows[i].Item3 == "NULL").Sum(i => rows[i].Item2), ofTheDay.Where(i => rows[i].Item3 != "NULL").Sum(i => rows[i].Item2)),
							Control<StatusBar>(transactions, "statusBar").Text);
					}
					transactions.Close();
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => ids.Count == 0 ? 0 : AdminTestHost.Execute("DELETE FROM transactions WHERE id IN (" + string.Join(",", ids) + ")"));
			}
		}

		[Fact]
		public void TransactionsSearchAgainShowsTheTransactionFoundWithItsDate()
		{
			DateTime day = DateTime.Today.AddDays(-30);
			int id = 0;
			try
			{
				var host = Session((mainForm, h) =>
				{
					id = AddTransaction(day.AddHours(11), 5m, "NULL");
					var transactions = Open<TransactionsForm>(mainForm);
					var dateFrom = Control<DbDateEdit>(transactions, "edDateFrom");
					transactions.ActionClear();
					dateFrom.DbValue = day;
					transactions.ActionSearch();
					transactions.ActionSearch(); // again, without Clear: the same transaction found and shown
					Assert.Equal(day.AddHours(11), dateFrom.DateTime);
					transactions.ActionSearch();
					Assert.Equal(new[] { id }, ((System.Data.DataTable)Control<DevExpress.XtraGrid.GridControl>(transactions, "grdSearch").DataSource).Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0])));
					transactions.Close();
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => id == 0 ? 0 : AdminTestHost.Execute("DELETE FROM transactions WHERE id = " + id));
			}
		}

		/// <summary>
		/// A subsidy with its payment's code typed (a subsidy payment, by SQL: the only kind the Api
		/// plug-in offers) is stored with that payment.
		/// </summary>
		[Fact]
		public void SubsidysTypedPaymentIsStored()
		{
			try
			{
				AdminTestHost.Run(h => Execute("INSERT INTO payments (id, code, description, payment_type, is_valid, open_drawer, amount_input) VALUES (801, 801, 'Canteen', 7, 1, 0, 1)"));
				Session((mainForm, h) =>
				{
					var subsidies = Open<SubsidiesForm>(mainForm);
					subsidies.ActionInsert();
					Control<DbTextEdit>(subsidies, "edCode").DbValue = 801;
					Control<DbTextEdit>(subsidies, "edDescription").DbValue = "Canteen";
					var payment = Control<DbComboBox>(subsidies, "cbPayment").Controls.OfType<TextBox>().Single();
					payment.Focus();
					Application.DoEvents();
					payment.Text = "801"; // as typed: its code, completed to the listed "801 Canteen"
					Control<DbTextEdit>(subsidies, "edCode").Focus();
					Application.DoEvents();
					Assert.True(subsidies.ActionUpdate(), string.Join(" | ", h.Messages));
				});
				Assert.Equal(801, Convert.ToInt32(Scalar("SELECT payment_id FROM subsidies WHERE code = 801")));
			}
			finally
			{
				AdminTestHost.Run(h => Execute("DELETE FROM subsidies WHERE code = 801") + Execute("DELETE FROM payments WHERE id = 801"));
			}
		}

		/// <summary>
		/// 053's RT E-Receipt Status, with two status rows by SQL, exports its grid to a .xls file that
		/// holds both rows (the grid's own export, as the form's Export calls it after its save dialog).
		/// </summary>
		[Fact]
		public void RTEReceiptStatusExportWritesItsRows()
		{
			string file = Path.Combine(NewFolder(), "status.xls");
			try
			{
				Session((mainForm, h) =>
				{
					Execute("INSERT INTO rt_status (id, rt_ereceipt_zrep_num) VALUES (98001, 4101), (98002, 4102)");
					var button = mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.FullName == "Plugin.EpsonFP90IIIRT.Admin.RTEReceiptStatusForm");
					button.PerformClick();
					Application.DoEvents();
					var form = mainForm.MdiChildren.Single(f => f.GetType() == (Type)button.Tag);
					Control<DevExpress.XtraGrid.GridControl>(form, "quavorixGridControl1").ExportToXls(file);
				});
				using (var stream = File.OpenRead(file))
				{
					var sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(stream).GetSheetAt(0);
					var cells = Enumerable.Range(0, sheet.LastRowNum + 1).Select(sheet.GetRow).Where(r => r != null).SelectMany(r => r.Cells).Select(c => c.ToString()).ToList();
					Assert.Contains("4101", cells);
					Assert.Contains("4102", cells);
				}
			}
			finally
			{
				AdminTestHost.Run(h => Execute("DELETE FROM rt_status WHERE id IN (98001, 98002)"));
			}
		}

		/// <summary>
		/// 063's order transactions form has its ribbon entry (Order And Delivery page) and its
		/// Search, which adds the shops filter, lists the seeded order of the day.
		/// </summary>
		[Fact]
		public void OrderTransactionsSearchListsTheSeededOrder()
		{
			var host = Session((mainForm, h) =>
			{
				var orders = OpenPluginForm(mainForm, "OrderTransactionsForm");
				orders.ActionSearch();
				Assert.Equal(new[] { 1 }, ((System.Data.DataTable)Control<DevExpress.XtraGrid.GridControl>(orders, "grdSearch").DataSource).Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0])));
				orders.Close();
			});
			Assert.Empty(host.Messages);
		}

		/// <summary>
		/// 066's expired campaigns form: the seeded campaign, expired ten days ago, gets a new expiry
		/// date in its grid; Update stores it and gives it to the points collected in the campaign.
		/// </summary>
		[Fact]
		public void ExpiredCampaignsNewDateReachesTheCollectedPoints()
		{
			DateTime date = DateTime.Today.AddDays(30);
			try
			{
				var host = Session((mainForm, h) =>
				{
					Execute("UPDATE point_campaigns SET point_usage_to = CURRENT_DATE - 10 WHERE id = 1");
					var expired = OpenPluginForm(mainForm, "ExpiredCampaignsForm");
					var view = (DevExpress.XtraGrid.Views.Grid.GridView)Control<DbGrid>(expired, "grdExpiredCampaigns").MainView;
					Assert.Equal(1, view.RowCount);
					view.SetRowCellValue(0, "POINT_USAGE_TO", date);
					expired.ActionUpdate();
					Said(h, "Do you want to save the modified validity?");
					expired.Close();
				});
				Assert.Empty(host.Messages); // closed without the "data was modified" question
				Assert.Equal(date, Convert.ToDateTime(Scalar("SELECT point_usage_to FROM point_campaigns WHERE id = 1")));
				Assert.Equal(date, Convert.ToDateTime(Scalar("SELECT points_expiration_date FROM trans_point_campaigns WHERE point_campaign_id = 1")));
			}
			finally
			{
				AdminTestHost.Run(h => Execute("UPDATE point_campaigns SET point_usage_to = NULL WHERE id = 1") + Execute("UPDATE trans_point_campaigns SET points_expiration_date = CURRENT_DATE + 365 WHERE point_campaign_id = 1"));
			}
		}

		/// <summary>
		/// A promotion's simple action chosen in its grid as "Percent discount" is stored as 3 and
		/// shown with that text when the promotion is loaded again.
		/// </summary>
		[Fact]
		public void SimpleActionsChosenActionIsStoredAndShownAgain()
		{
			try
			{
				var host = Session((mainForm, h) =>
				{
					var promotions = AdminTestHost.Open<PromotionsForm>(mainForm);
					promotions.ActionInsert();
					AdminPurposeTestsB.Set(promotions, "CODE", "PCSA", "DESCRIPTION", "Purpose C simple action", "USE_SIMPLE_ACTIONS", 1);
					var view = Control<DbGrid>(promotions, "grdPromotionSimpleActions").MainView;
					view.AddNewRow();
					view.SetRowCellValue(view.FocusedRowHandle, "ARTICLE_ID", 1);
					view.SetRowCellValue(view.FocusedRowHandle, "ACTIVATION_ACTION", 3); // "Percent discount" of the column's list
					view.SetRowCellValue(view.FocusedRowHandle, "ACTION_AMOUNT", 10m);
					Assert.True(view.UpdateCurrentRow());
					Assert.True(promotions.ActionUpdate(), string.Join(" | ", h.Messages));
					int id = promotions.dbController.SelectedRecords.GetRecord(0).ID;
					Assert.Equal(3, Convert.ToInt32(Scalar("SELECT activation_action FROM promotion_simple_actions WHERE promotion_id = " + id)));
					promotions.dbController.LoadRecords(new[] { id }); // shown again from the stored rows
					Assert.Equal("Percent discount", view.GetRowCellDisplayText(0, "ACTIVATION_ACTION"));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => Execute("DELETE FROM promotion_simple_actions WHERE promotion_id IN (SELECT id FROM promotions WHERE code = 'PCSA')") + Execute("DELETE FROM promotions WHERE code = 'PCSA'"));
			}
		}

		/// <summary>
		/// "Everyday" chosen as a promotion's validity day is stored as the day the till reads as every
		/// day (10, which a new validity row also starts with).
		/// </summary>
		[Fact]
		public void PromotionValidityDayEverydayIsTheTillsEveryday()
		{
			var host = Session((mainForm, h) =>
			{
				var promotions = AdminTestHost.Open<PromotionsForm>(mainForm);
				foreach (string grid in new[] { "grdPromotionDayValidities", "grdPromotionShopTimeVals" })
					Assert.Equal(QUAVORIX.Core.DataClasses.Days.Everyday, (QUAVORIX.Core.DataClasses.Days)Control<DbGrid>(promotions, grid).DbColumns["DAY_OF_WEEK"].ComboItems.GetValues().Single(i => i.Description == "Everyday").ID);
			});
			Assert.Empty(host.Messages);
		}

		/// <summary>
		/// The first promotion saved from a search that found nothing stays shown with its simple
		/// actions once the list took its row, and a next change of its description is stored.
		/// </summary>
		[Fact]
		public void FirstPromotionSavedFromAnEmptyListStaysShownAndIsSavedAgain()
		{
			try
			{
				var host = Session((mainForm, h) =>
				{
					var promotions = AdminTestHost.Open<PromotionsForm>(mainForm);
					AdminPurposeTestsB.Set(promotions, "CODE", "PCFS");
					promotions.ActionSearch(); // nothing found
					promotions.ActionInsert();
					AdminPurposeTestsB.Set(promotions, "CODE", "PCFS", "DESCRIPTION", "Purpose C first save", "USE_SIMPLE_ACTIONS", 1);
					var view = Control<DbGrid>(promotions, "grdPromotionSimpleActions").MainView;
					for (int article = 1; article <= 2; article++)
					{
						view.AddNewRow();
						view.SetRowCellValue(view.FocusedRowHandle, "ARTICLE_ID", article);
						view.SetRowCellValue(view.FocusedRowHandle, "ACTIVATION_ACTION", 3);
						view.SetRowCellValue(view.FocusedRowHandle, "ACTION_AMOUNT", 10m);
						Assert.True(view.UpdateCurrentRow());
					}
					Assert.True(promotions.ActionUpdate(), string.Join(" | ", h.Messages));
					Application.DoEvents(); // the list shows its new row
					Assert.Equal(2, view.DataRowCount);
					AdminPurposeTestsB.Set(promotions, "DESCRIPTION", "Purpose C second save");
					Assert.True(promotions.ActionUpdate(), string.Join(" | ", h.Messages));
				});
				Assert.Empty(host.Messages);
				Assert.Equal("Purpose C second save", Scalar("SELECT description FROM promotions WHERE code = 'PCFS'"));
			}
			finally
			{
				AdminTestHost.Run(h => Execute("DELETE FROM promotion_simple_actions WHERE promotion_id IN (SELECT id FROM promotions WHERE code = 'PCFS')") + Execute("DELETE FROM promotions WHERE code = 'PCFS'"));
			}
		}

		/// <summary>
		/// A second promotion saved while the first is listed gets its list row focused, so that
		/// focusing the first one's row again loads it.
		/// </summary>
		[Fact]
		public void SecondPromotionSavedIsFocusedInTheListAndTheFirstLoadsAgain()
		{
			try
			{
				var host = Session((mainForm, h) =>
				{
					var promotions = AdminTestHost.Open<PromotionsForm>(mainForm);
					var list = promotions.GetSearchGridView();
					AdminPurposeTestsB.Set(promotions, "CODE", "PCS1");
					promotions.ActionSearch(); // nothing found
					var ids = new List<int>();
					foreach (string code in new[] { "PCS1", "PCS2" })
					{
						promotions.ActionInsert();
						AdminPurposeTestsB.Set(promotions, "CODE", code, "DESCRIPTION", "Purpose C " + code);
						Assert.True(promotions.ActionUpdate(), string.Join(" | ", h.Messages));
						Application.DoEvents(); // the list shows its new row
						ids.Add(promotions.dbController.SelectedRecords.GetRecord(0).ID);
						Assert.Equal(ids.Last(), Convert.ToInt32(list.GetFocusedDataRow()[0]));
					}
					list.FocusedRowHandle = Enumerable.Range(0, list.DataRowCount).First(i => Convert.ToInt32(list.GetDataRow(i)[0]) == ids[0]);
					Assert.Equal(ids[0], promotions.dbController.SelectedRecords.GetRecord(0).ID);
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => Execute("DELETE FROM promotions WHERE code IN ('PCS1', 'PCS2')"));
			}
		}

		/// <summary>
		/// 050's Dashboard Tills: till 1 given business channel 2 in the grid opens the Retroactive
		/// transactions form, which counts till 1's two sales of today stored with channel 1.
		/// </summary>
		[Fact]
		public void RetroactiveTransactionsCountTheTillsSalesOfAnotherBusinessChannel()
		{
			var sales = new List<int>();
			try
			{
				string counted = null;
				var host = Session((mainForm, h) =>
				{
					Execute("INSERT INTO concept_stores (id, code, description) VALUES (98001, 'PCRT', 'Purpose C store')");
					Execute("INSERT INTO profit_centers (id, code, description) VALUES (98001, 98001, 'Purpose C centre')");
					Execute("UPDATE tills SET concept_store_id = 98001, default_profit_center_id = 98001, business_channel = 1 WHERE id = 1");
					for (int i = 0; i < 2; i++)
					{
						sales.Add(AddTransaction(DateTime.Now, 1m, "NULL"));
						Execute("INSERT INTO trans_calrafen_transactions (transaction_id, concept_store_id, profit_center_id, business_channel) VALUES (" + sales[i] + ", 98001, 98001, 1)");
					}
					var dashboard = OpenPluginForm(mainForm, "DashboardTillForm");
					dashboard.ActionSearch();
					var view = (DevExpress.XtraGrid.Views.Base.ColumnView)Control<DevExpress.XtraGrid.GridControl>(dashboard, "grdDashboard").MainView;
					AdminTestHost.Claim = f =>
					{
						if (f.GetType().Name == "RetroactiveTransactionsForm")
						{
							counted = Control<Label>(f, "lblTransactionsAffectedCount").Text;
							f.DialogResult = DialogResult.Cancel;
						}
						else
							f.DialogResult = DialogResult.Yes; // the dashboard's questions: save the till, apply it retroactively
						return true;
					};
					try
					{
						view.FocusedRowHandle = view.LocateByValue("ID", 1);
						view.SetRowCellValue(view.FocusedRowHandle, "BUSINESS_CHANNEL", 2);
						view.UpdateCurrentRow();
					}
					finally { AdminTestHost.Claim = null; }
					dashboard.Close();
				});
				Assert.Equal("2", counted);
			}
			finally
			{
				AdminTestHost.Run(h => Execute("UPDATE tills SET concept_store_id = NULL, default_profit_center_id = NULL, business_channel = NULL WHERE id = 1")
					+ (sales.Count == 0 ? 0 : Execute("DELETE FROM trans_calrafen_transactions WHERE transaction_id IN (" + string.Join(",", sales) + ")") + Execute("DELETE FROM transactions WHERE id IN (" + string.Join(",", sales) + ")"))
					+ Execute("DELETE FROM concept_stores WHERE id = 98001") + Execute("DELETE FROM profit_centers WHERE id = 98001"));
			}
		}

		/// <summary>
		/// 075's Wonds definitions: two virtual tills picked in the Virtual Tills grid of a new
		/// definition are stored with it and shown when it is loaded again.
		/// </summary>
		[Fact]
		public void WondsDefinitionsVirtualTillsAreStoredAndShownAgain()
		{
			try
			{
				var host = Session((mainForm, h) =>
				{
					Execute("INSERT INTO tills (id, code, description, till_type, shop_id) VALUES (98011, 98011, 'Purpose C virtual 1', 11, 1), (98012, 98012, 'Purpose C virtual 2', 11, 1)");
					var wonds = OpenPluginForm(mainForm, "WondsDefinitionForm");
					wonds.ActionInsert();
					AdminPurposeTestsB.Set(wonds, "CODE", "PCW1", "DESCRIPTION", "Purpose C wonds", "HTTP_SERVER_ADDRESS", "http://localhost");
					var view = (DevExpress.XtraGrid.Views.Base.ColumnView)Control<DbGrid>(wonds, "dbgVirtualTills").MainView;
					foreach (int till in new[] { 98011, 98012 })
					{
						view.AddNewRow();
						view.SetRowCellValue(view.FocusedRowHandle, "VIRTUAL_TILL_ID", till);
						Assert.True(view.UpdateCurrentRow());
					}
					Assert.True(wonds.ActionUpdate(), string.Join(" | ", h.Messages));
					int id = wonds.dbController.SelectedRecords.GetRecord(0).ID;
					Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM wonds_virtual_tills WHERE zensaro_id = " + id)));
					wonds.dbController.LoadRecords(new[] { id }); // shown again from the stored rows
					Assert.Equal(new[] { 98011, 98012 }, Enumerable.Range(0, view.DataRowCount).Select(r => Convert.ToInt32(view.GetRowCellValue(r, "VIRTUAL_TILL_ID"))).OrderBy(t => t));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Run(h => Execute("DELETE FROM wonds_virtual_tills WHERE virtual_till_id IN (98011, 98012)") + Execute("DELETE FROM wonds_definitions WHERE code = 'PCW1'") + Execute("DELETE FROM tills WHERE id IN (98011, 98012)"));
			}
		}

		/// <summary>
		/// A skin file is imported into the skin in the editor; a file holding anything else is refused
		/// before what it names is built.
		/// </summary>
		[Fact]
		public void ASkinFileIsImportedAndOtherContentIsNotBuilt()
		{
			string folder = NewFolder();
			var host = Session((mainForm, h) =>
			{
				var skins = Open<SkinsForm>(mainForm);
				skins.ActionInsert();
				string skin = Path.Combine(folder, "skin.bin"), other = Path.Combine(folder, "other.bin");
				using (var file = File.Create(skin))
					new BinaryFormatter().Serialize(file, skins.dbController.SelectedRecords.GetRecord(0).Copy());
				using (var file = File.Create(other))
					new BinaryFormatter().Serialize(file, new DeserializationProbe());
				Choose(h, skins, "dlgImport", skin, "btnImport");
				Said(h);
				Choose(h, skins, "dlgImport", other, "btnImport");
				Assert.StartsWith("Exception while retrieving skin from file", Assert.Single(h.Messages));
				h.Messages.Clear();
				Assert.Equal(0, DeserializationProbe.Built);
			});
			Assert.Empty(host.Messages);
		}

		/// <summary>
		/// A layer file of the touch keyboard's editor holding anything but records is refused before
		/// what it names is built.
		/// </summary>
		[Fact]
		public void ALayerFileOfOtherContentIsNotBuilt()
		{
			string file = Path.Combine(NewFolder(), "layer.bin");
			using (var payload = new MemoryStream())
			using (var output = File.Create(file))
			{
				new BinaryFormatter().Serialize(payload, new DeserializationProbe());
				output.WriteByte(192); // a bitmap's entry, as biSaveLayer writes it: identifier, length, data
				output.Write(BitConverter.GetBytes((int)payload.Length), 0, 4);
				payload.WriteTo(output);
			}
			int built = DeserializationProbe.Built;
			var host = Session((mainForm, h) =>
			{
				using (var editor = new EnhancedTouchKeyboardForm())
					Assert.Throws<SerializationException>(() => Choose(h, editor, "dlgLoadTemplate", file, "biLoadLayer"));
			});
			Assert.Equal(built, DeserializationProbe.Built);
			host.Messages.RemoveAll(m => m.Contains("Files of type")); // the driver may have seen the file dialog, as in Choose, whose check the throw skips
			Assert.Empty(host.Messages);
		}
	}

	/// <summary>
	/// A serializable object that counts how often a deserializer built it.
	/// </summary>
	[Serializable]
	public class DeserializationProbe
	{
		public static int Built;

		[OnDeserialized]
		private void Count(StreamingContext context)
		{
			Built++;
		}
	}
}
#endif
