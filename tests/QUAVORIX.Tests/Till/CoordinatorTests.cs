using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
#if ADMIN_TESTS
using System.Data;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin;
using DrawerCountForm = QUAVORIX.Admin.DrawerCountForm;
using AdminApp = QUAVORIX.Admin.Admin;
#endif
using QUAVORIX.DbHelper;
using Xunit;

namespace QUAVORIX.Tests.Till
{
	/// <summary>
	/// The till program as it runs (CoordinatorFixture): its forms worked as the operator works them,
	/// with the central seed's operator 1 (password 1234) and till 1's template (its keys for the
	/// till's jobs), the TEST printer writing the bill to the temp folder.
	/// </summary>
	public class CoordinatorTests : IClassFixture<CoordinatorFixture>
	{
		private readonly CoordinatorFixture _fixture;
		private CoordinatorFixture.Operator Till => _fixture.Till;

		public CoordinatorTests(CoordinatorFixture fixture)
		{
			_fixture = fixture;
		}

		[Fact]
		public void CashSalePrintedAndStoredCentrally()
		{
			DateTime start = DateTime.Now;
			long lastTransaction = Convert.ToInt64(Scalar("SELECT COALESCE(MAX(id), 0) FROM transactions"));
			LogIn();
			_fixture.WaitFor(() => Till.Press("Water", "TouchKeyboardForm") ? "" : null, "Water key");
			_fixture.WaitFor(() => Till.SaleStarted() ? "" : null, "Water sold");
			Assert.True(Till.Press("Total", "TouchKeyboardForm"));
			_fixture.WaitFor(() => Till.Press("Cash", "TouchKeyboardForm") ? "" : null, "Cash key");
			int transNum = (int)_fixture.WaitFor(() => Till.ClosedSaleNumber is int n && n != 0 ? (object)n : null, "sale closed");

			string bill = _fixture.WaitFor(() => Directory.GetFiles(Path.GetTempPath(), "posprinter*.txt").Where(f => File.GetLastWriteTime(f) >= start.AddSeconds(-1))
				.FirstOrDefault(f => File.ReadAllText(f).Contains("Bill " + transNum + " ")), "bill printed");
			Assert.Contains("Water", File.ReadAllText(bill));
			File.Delete(bill);
			string sale = " FROM transactions t WHERE t.id > " + lastTransaction + " AND t.till_id = 1 AND t.trans_num = " + transNum;
			_fixture.WaitFor(() => Scalar("SELECT t.id" + sale + " AND EXISTS (SELECT 1 FROM trans_articles a WHERE a.transaction_id = t.id AND a.article_id = 1)"), "transaction at the server");
			Assert.Equal(1.50m, Convert.ToDecimal(Scalar("SELECT t.total_amount" + sale)));
		}

		/// <summary>
		/// The till loads the treasury plug-in (043) from Plugins/ at its start; the plug-in takes the
		/// ini's CONCENTRATOR line, which the till itself does not know, and says so when that
		/// concentrator does not answer.
		/// </summary>
		[Fact]
		public void TreasuryPluginTakesTheConcentratorLine()
		{
			Assert.Contains("Plugin.TreasuryManagement.MS.FrontEnd.TreasuryPlugin", Till.Plugins);
			Assert.True(Till.IniLineTaken("CONCENTRATOR Url=http://127.0.0.1:1/QUAVORIXConcentrator/ Database=treasurydb"));
			_fixture.WaitFor(() => Till.Messages.FirstOrDefault(m => m.StartsWith("Unable to connect to Concentrator service http://127.0.0.1:1/")), "concentrator message");
		}

		/// <summary>
		/// Hall 1 with its table 1, served by till 1 (the snapshot holds only the halls a till serves).
		/// </summary>
		internal const string Hall = "INSERT INTO restaurant_halls (id, code, description, visibility_criteria_id, tab_num_font_size, floor_bitmap_zoom) VALUES (1, 1, 'Hall 1', 1, 12, 100); " +
			"INSERT INTO restaurant_tables (id, code, description, hall_id) VALUES (1, '1', 'Table 1', 1); INSERT INTO till_halls (id, hall_id, till_id, used) VALUES (1, 1, 1, 1)";

		internal const string NoHall = "DELETE FROM till_halls; DELETE FROM restaurant_tables; DELETE FROM restaurant_halls";

		/// <summary>
		/// On a handheld (a Pocket PC till) the Tables key outside a table sale asks for the table
		/// number once, as the "Table no" key does: table 9 is not in the hall.
		/// </summary>
		[Fact]
		public void TablesKeyOfAHandheldAsksForTheTableNumberOnce()
		{
			LogIn();
			Assert.True(Till.Reconfigure(Hall));
			var ownType = Till.TillType;
			try
			{
				Till.TillType = QUAVORIX.Core.DataClasses.DbTill.Types.PocketPC;
				// The till drops the request for the tables while another window is on top (the
				// licence notice after a sale): the key is pressed until the keypad asks.
				_fixture.WaitFor(() =>
				{
					if (Till.Keypad != 0)
						return "";
					Till.PressKey(QUAVORIX.Core.DataClasses.KeyData.KeyTables);
					return null;
				}, "table number asked");
				Keypad("9");
				_fixture.WaitFor(() => Till.Messages.FirstOrDefault(m => m.Contains("Table 9 not present in hall Hall 1")), "table 9 refused");
				Assert.Null(_fixture.WaitFor(() => Till.Keypad != 0 ? "" : null, "keypad asked again", 5, false));
			}
			finally
			{
				Till.TillType = ownType;
				Till.Reconfigure(NoHall);
			}
		}

		/// <summary>
		/// A touch till given a hall completes its configuration under Mono, which cannot load the
		/// table map (WPF): the logo form shows the Tables overview button of its template's key.
		/// </summary>
		[Fact]
		public void TouchTillWithAHallCompletesItsConfiguration()
		{
			if (Till.LoggedIn)
			{
				Key("Logout");
				_fixture.WaitFor(() => Till.LoggedIn ? null : "", "operator logged out");
			}
			try
			{
				Assert.True(Till.Reconfigure(Hall + "; INSERT INTO tilltpl_enhanced_keys (id, till_template_id, layer_num, function_num) VALUES (901, 1, 1, 79)"));
				_fixture.WaitFor(() => Till.Press("Tables overview", "LogoForm") ? "" : null, "Tables overview button");
			}
			finally
			{
				Till.Reconfigure(NoHall + "; DELETE FROM tilltpl_enhanced_keys WHERE id = 901");
			}
		}

		/// <summary>
		/// A popup layer shown with only keys it does not hold (as an article's additions layer none
		/// of whose keys is an addition) is not left open.
		/// </summary>
		[Fact]
		public void PopupLayerWithNoKeyShownIsNotLeftOpen()
		{
			Assert.True(Till.Reconfigure("INSERT INTO popup_layers (id, code, description, auto_closing) VALUES (920, 920, 'Additions', 1); " +
				"INSERT INTO enhanced_popup_keys (id, popup_layer_id, function_num, data_id) VALUES (920, 920, 2, 1)"));
			try
			{
				Assert.False(Till.PopupLayerOpenAfterShowing(920, 30));
			}
			finally
			{
				Till.Reconfigure("DELETE FROM enhanced_popup_keys WHERE id = 920; DELETE FROM popup_layers WHERE id = 920");
			}
		}

		/// <summary>
		/// Operator 1 logs in at the till (Login, then code and password tapped on the keypad, each
		/// tap adding its digit) unless logged in.
		/// </summary>
		private void LogIn()
		{
			if (Till.LoggedIn)
				return;
			int keypad = 0;
			foreach (string code in new[] { "1", "1234" })
			{
				int previous = keypad;
				// Login is pressed again when a message box that came up meanwhile took the press.
				for (int i = 0; keypad == previous && i < 6; i++)
				{
					if (previous == 0)
						_fixture.WaitFor(() => Till.Press("Login", "LogoForm") ? "" : null, "login button");
					keypad = (int)(_fixture.WaitFor(() => Till.Keypad is int k && k != 0 && k != previous ? (object)k : null, "keypad for " + code, 10, false) ?? previous);
				}
				foreach (char digit in code)
					Assert.True(Till.Tap(digit.ToString(), "NumericKeypadForm"));
				Assert.Equal(code, Till.KeypadText);
				Assert.True(Till.PressKeypadEnter());
			}
			_fixture.WaitFor(() => Till.LoggedIn ? "" : null, "operator logged in");
			// The login shows the shift's initial drawer count; it is closed as it stands.
			_fixture.WaitFor(() => Till.Press("Close", "DrawerContentsForm") ? "" : null, "initial drawer count");
			_fixture.WaitFor(() => Till.Showing("DrawerContentsForm") ? null : "", "initial drawer count closed");
		}

		/// <summary>
		/// Presses the sales screen's key with this text.
		/// </summary>
		private void Key(string text)
		{
			_fixture.WaitFor(() => Till.Press(text, "TouchKeyboardForm") ? "" : null, text + " key");
		}

		/// <summary>
		/// Types the value on the keypad that opened and confirms it.
		/// </summary>
		private void Keypad(string value)
		{
			int keypad = (int)_fixture.WaitFor(() => Till.Keypad is int k && k != 0 ? (object)k : null, "keypad for " + value);
			foreach (char digit in value)
				Assert.True(Till.Press(digit.ToString(), "NumericKeypadForm"));
			Assert.True(Till.PressKeypadEnter());
			_fixture.WaitFor(() => Till.Keypad != keypad ? "" : null, "keypad closed");
		}

		private string Lines(params string[] lines)
		{
			return _fixture.WaitFor(() => Till.Lines.SequenceEqual(lines) ? "" : null, string.Join(", ", lines) + " (now " + string.Join(", ", Till.Lines) + ")");
		}

		/// <summary>
		/// Till template 1's keys as the seed lays them out: the articles, quantity, void line,
		/// suspend on customer card 100 and resume by the card, the 10% discount, the card payment on
		/// the total view (authorised by hand on the seed's one card issuer: the card terminal is not
		/// licensed), logout, the final drawer count and the shift close.
		/// </summary>
		[Fact]
		public void SeedLayoutKeysDoTheirJobs()
		{
			DateTime start = DateTime.Now;
			long lastTransaction = Convert.ToInt64(Scalar("SELECT COALESCE(MAX(id), 0) FROM transactions"));
			LogIn();
			Key("Coffee");
			_fixture.WaitFor(() => Till.SaleStarted() ? "" : null, "Coffee sold");
			Key("Customer card");
			Keypad("100");
			Key("Suspend");
			Lines();
			Key("Customer card");
			Keypad("100");
			Lines("1 Coffee");
			_fixture.WaitFor(() => Till.SaleStarted() ? "" : null, "Coffee resumed");

			Key("Sandwich");
			Key("Salad");
			Key("Quantity");
			Keypad("2");
			Key("Water");
			Lines("1 Coffee", "1 Sandwich", "1 Salad", "2 Water");
			Assert.True(Till.TapLine("Sandwich"));
			Key("Void line");
			Lines("1 Coffee", "1 Salad", "2 Water");
			Key("Discount 10%");
			Key("Total");
			Key("Card");
			int transNum = (int)_fixture.WaitFor(() => Till.ClosedSaleNumber is int n && n != 0 ? (object)n : null, "sale closed");
			string sale = " FROM transactions t JOIN trans_payments p ON p.transaction_id = t.id WHERE t.id > " + lastTransaction + " AND t.till_id = 1 AND t.trans_num = " + transNum;
			_fixture.WaitFor(() => Scalar("SELECT t.id" + sale), "transaction at the server");
			// 1.20 + 6.00 + 2 x 1.50, less 10%, paid by card 1.
			Assert.Equal("9.18 2 1", string.Join(" ", ScalarRow("SELECT t.total_amount, p.payment_id, p.credit_card_id" + sale).Select(v => Convert.ToDecimal(v).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture))));
			// The bill leaves out the voided Sandwich.
			string bill = _fixture.WaitFor(() => Directory.GetFiles(Path.GetTempPath(), "posprinter*.txt").Where(f => File.GetLastWriteTime(f) >= start.AddSeconds(-1))
				.FirstOrDefault(f => File.ReadAllText(f).Contains("Bill " + transNum + " ")), "bill printed");
			Assert.DoesNotContain("Sandwich", File.ReadAllText(bill));
			File.Delete(bill);

			Key("Logout");
			_fixture.WaitFor(() => Till.LoggedIn ? null : "", "operator logged out");
			LogIn();
			Key("Drawer count");
			_fixture.WaitFor(() => Till.Press("Save / Print", "DrawerContentsForm") ? "" : null, "final drawer count");
			long closed = Convert.ToInt64(Scalar("SELECT COALESCE(MAX(id), 0) FROM closings WHERE till_id = 1 AND closing_date IS NOT NULL"));
			// Asked whether to close the till, the operator answers Yes.
			Key("Shift close");
			string shift = (string)_fixture.WaitFor(() => Scalar("SELECT CAST(id AS text) FROM closings WHERE till_id = 1 AND closing_date IS NOT NULL AND id > " + closed), "shift closed at the server");
			// The shift's final count is stored with it, stamped by the treasury plug-in (043) as validated at the till
			// (the server can show the closed shift a moment before its counts).
			string finalCount = "SELECT COUNT(*), MIN(validator_id) FROM drawer_counts WHERE is_init_drawer_count = 0 AND executor_module = 1 AND closing_id = " + shift;
			_fixture.WaitFor(() => string.Join(" ", ScalarRow(finalCount)) == "1 1" ? "" : null, "final count of the shift, stamped", must: false);
			Assert.Equal("1 1", string.Join(" ", ScalarRow(finalCount)));
		}

		/// <summary>
		/// The till's activity logs (here the login and its drawer count form) reach the central
		/// database, and none stays waiting in DataToSend/ActivityLogs.
		/// </summary>
		[Fact]
		public void ActivityLogsReachTheServer()
		{
			if (Till.LoggedIn)
			{
				Key("Logout");
				_fixture.WaitFor(() => Till.LoggedIn ? null : "", "operator logged out");
			}
			long last = Convert.ToInt64(Scalar("SELECT COALESCE(MAX(id), 0) FROM activity_log"));
			LogIn();
			_fixture.WaitFor(() => Scalar("SELECT id FROM activity_log WHERE till_id = 1 AND operator_id = 1 AND notes1 = 'Drawer contents form closed' AND id > " + last), "activity log at the server");
			_fixture.WaitFor(() => Directory.GetFiles(Path.Combine(_fixture.Folder, "DataToSend", "ActivityLogs"), "*.xml").Length == 0 ? "" : null, "activity logs sent");
		}

		/// <summary>
		/// A barcode read by a scanner sells its article (the sandwich's); with the Assortments plug-in
		/// (028) in Plugins/, the till refuses the tea's, which shop 1's assortment leaves out.
		/// </summary>
		[Fact]
		public void ScannedBarcodeSoldAndTeaRefused()
		{
			LogIn();
			Till.Scan("8001234567897");
			_fixture.WaitFor(() => Till.SaleStarted() && Till.Lines.Contains("1 Sandwich") ? "" : null, "Sandwich scanned");
			Till.Scan("8001234567903");
			_fixture.WaitFor(() => Till.Messages.FirstOrDefault(m => m.Contains("This article is not on the shop assortment.")), "assortment refusal");
			Assert.DoesNotContain(Till.Lines, l => l.EndsWith(" Tea"));
			Key("Total");
			Key("Cash");
			_fixture.WaitFor(() => Till.ClosedSaleNumber is int n && n != 0 ? (object)n : null, "sale closed");
		}

		/// <summary>
		/// An article of a group with a minimum customer age of 18, scanned, asks the birth date: a
		/// first digit no date begins with is dropped, an adult's date sells it.
		/// </summary>
		[Fact]
		public void AgeRestrictedArticleAsksTheBirthDateAndSellsToAnAdult()
		{
			LogIn();
			Assert.True(Till.Reconfigure("INSERT INTO groups (id, code, description, minimum_customer_age) VALUES (901, '901', 'Spirits', 18); " +
				Article(901, "Whisky", 901, 1, "NULL", "20", "8001234567910")));
			Till.Scan("8001234567910");
			_fixture.WaitFor(() => Till.Showing("ConfirmAgeForm") ? "" : null, "birth date asked");
			foreach (char digit in "701011980")
				Assert.True(Till.Tap(digit.ToString(), "ConfirmAgeForm"));
			_fixture.WaitFor(() => Till.SaleStarted() && Till.Lines.Contains("1 Whisky") ? "" : null, "Whisky sold");
			PayCash();
		}

		/// <summary>
		/// Articles of a weight measure unit (kg), scanned, take the weight on the ini's scale stand-in
		/// (0.456 kg) less their tare: the apples (none) 0.456 kg, the cheese (0.050) 0.406 kg.
		/// </summary>
		[Fact]
		public void ArticlesSoldByWeightTakeTheScaleWeight()
		{
			long lastTransaction = Convert.ToInt64(Scalar("SELECT COALESCE(MAX(id), 0) FROM transactions"));
			LogIn();
			Assert.True(Till.Reconfigure("INSERT INTO measure_units (id, code, description, input_description, input_factor, is_valid, max_value, " +
				"measure_unit_type, num_decimals, short_description, use_decimal_separator) VALUES (902, 'kg', 'Kilogram', 'kg', 1, 1, 999, 2, 3, 'kg', 1); " +
				Article(902, "Apples", 2, 902, "NULL", "2.50", "8001234567927") + "; " + Article(903, "Cheese", 2, 902, "0.050", "12", "8001234567934")));
			Till.Scan("8001234567927");
			_fixture.WaitFor(() => Till.SaleStarted() && Till.Lines.Any(l => l.EndsWith(" Apples")) ? "" : null, "Apples weighed");
			Till.Scan("8001234567934");
			_fixture.WaitFor(() => Till.Lines.Any(l => l.EndsWith(" Cheese")) ? "" : null, "Cheese weighed");
			int transNum = PayCash();
			string sale = " FROM transactions t JOIN trans_articles a ON a.transaction_id = t.id WHERE t.id > " + lastTransaction + " AND t.till_id = 1 AND t.trans_num = " + transNum;
			_fixture.WaitFor(() => Scalar("SELECT t.id" + sale), "transaction at the server");
			Assert.Equal("902 0.456 903 0.406", Scalar("SELECT string_agg(a.article_id || ' ' || a.qty_weight, ' ' ORDER BY a.article_id)" + sale));
		}

		/// <summary>
		/// A GS1 barcode whose serial number (AI 21) fills its 20 characters and ends with a separator
		/// sells the article of its GTIN.
		/// </summary>
		[Fact]
		public void GS1BarcodeEndingInASeparatorSellsItsGTIN()
		{
			LogIn();
			Assert.True(Till.Reconfigure(Article(904, "Salad", 2, 1, "NULL", "4.50", "08001234567941")));
			Till.Scan("0108001234567941" + "21" + "SN000000000000000001" + "#");
			_fixture.WaitFor(() => Till.SaleStarted() && Till.Lines.Contains("1 Salad") ? "" : null, "Salad scanned");
			PayCash();
		}

		/// <summary>
		/// Pays the sale in cash; its number once the till is free again (after a sale it may say that
		/// the licence is not valid and block for a while).
		/// </summary>
		private int PayCash()
		{
			int notices = Till.Messages.Count(m => m.Contains("The License is not valid"));
			Key("Total");
			Key("Cash");
			int transNum = (int)_fixture.WaitFor(() => Till.ClosedSaleNumber is int n && n != 0 ? (object)n : null, "sale closed");
			_fixture.WaitFor(() => Till.Messages.Count(m => m.Contains("The License is not valid")) > notices ? "" : null, "licence notice", 15, false);
			_fixture.WaitFor(() => Till.Showing("MessageBoxForm") || Till.Showing("WarningForm") ? null : "", "till free");
			return transNum;
		}

		/// <summary>
		/// An article on shop 1's price level and assortment, with its barcode, for the till's local
		/// database; the article is put in the central database too (an online till asks the server for it).
		/// </summary>
		private static string Article(int id, string description, int group, int measureUnit, string tare, string price, string barcode)
		{
			string article = "INSERT INTO articles (id, code, description, group_a_id, vat1_id, vat2_id, vat3_id, vat4_id, measure_unit_id, article_type, is_valid, " +
				"visibility_criteria_id, is_addition, is_container, is_supplement, tare) VALUES (" + id + ", '" + id + "', '" + description + "', " + group +
				", 2, 2, 2, 2, " + measureUnit + ", 1, 1, 1, 0, 0, 0, " + tare + ")";
			Scalar("DELETE FROM articles WHERE id = " + id);
			Scalar(article);
			return article + "; INSERT INTO prices (id, article_id, pricelevel_id, price) VALUES (" + id + ", " + id + ", 1, " + price + "); " +
				"INSERT INTO assortments (id, article_id, shop_id, date_from, is_default, is_valid) VALUES (" + id + ", " + id + ", 1, '2000-01-01 00:00:00', 1, 1); " +
				"INSERT INTO barcodes (id, barcode, article_code) VALUES (" + id + ", '" + barcode + "', '" + id + "')";
		}

		/// <summary>
		/// Exit on the login screen runs the close function: the till asks first (answered No here).
		/// </summary>
		[Fact]
		public void ExitAsksToCloseTheTill()
		{
			if (Till.LoggedIn)
			{
				Key("Logout");
				_fixture.WaitFor(() => Till.LoggedIn ? null : "", "operator logged out");
			}
			Till.Answer = "No";
			_fixture.WaitFor(() => Till.Press("Exit", "LogoForm") ? "" : null, "Exit button");
			_fixture.WaitFor(() => Till.Messages.FirstOrDefault(m => m.Contains("Do you want to close QUAVORIX")), "close question");
			Assert.True(Till.Started);
		}

		/// <summary>
		/// The ini's card terminal line is read (not refused as an invalid command); with no "eft"
		/// licence module the till disables the terminal at start. The program's version matches the
		/// seed's, so no version notice shows.
		/// </summary>
		[Fact]
		public void StartedWithItsCardTerminalLineAndVersion()
		{
			Assert.Contains(Till.Messages, m => m.Contains("EFT terminal is now disabled"));
			Assert.DoesNotContain(Till.Messages, m => m.Contains("Invalid command") || m.Contains("does not match program version"));
			Assert.Equal(System.Diagnostics.FileVersionInfo.GetVersionInfo(Path.Combine(_fixture.Folder, "bin", "Debug", "QUAVORIX.FrontEnd.exe")).FileVersion,
				Scalar("SELECT version FROM ad_versions WHERE till_id IS NULL"));
		}

		/// <summary>
		/// After a sale the till polls its licence validity in the background and answers the next
		/// poll: with no licence rows it says the licence is not valid.
		/// </summary>
		[Fact]
		public void LicencePollAnsweredAfterSales()
		{
			LogIn();
			for (int i = 0; i < 3 && !Till.Messages.Any(m => m.Contains("The License is not valid")); i++)
			{
				Key("Water");
				_fixture.WaitFor(() => Till.SaleStarted() ? "" : null, "Water sold");
				Key("Total");
				Key("Cash");
				_fixture.WaitFor(() => Till.ClosedSaleNumber != 0 ? "" : null, "sale closed");
				_fixture.WaitFor(() => Till.Messages.FirstOrDefault(m => m.Contains("The License is not valid")), "licence answer", 15, false);
			}
			Assert.Contains(Till.Messages, m => m.Contains("The License is not valid"));
		}

#if ADMIN_TESTS
		/// <summary>
		/// The Admin of shop 1 started as ApplicationStart does (its ini's SHOP and PEER2PEER lines,
		/// then the shop's services, then the main window) beside the till: it takes the shop's local
		/// database and joins the shop's message service. Its drawer count form lists the shift the
		/// till opened at the login (till 1, operator 1) as missing its initial count; the count saved
		/// there is stored by the till: the shift leaves the list and its count is in the central
		/// database. The shop's other entries that need the till (shop closing, receipt printing,
		/// remote screen) list it.
		/// </summary>
		[Fact]
		public void AdminDrawerCountOfTheTillsShiftIsStored()
		{
			LogIn();
			string ini = Path.Combine(_fixture.Folder, "QUAVORIX.Admin.ini");
			File.WriteAllText(ini, "SHOP 1\r\nPEER2PEER Address=127.0.0.1 BroadcastAddress=127.0.0.2 Port=" + CoordinatorFixture.P2PPort + "\r\n");
			string initialCounts = "SELECT COUNT(*) FROM drawer_counts d JOIN closings c ON c.id = d.closing_id WHERE c.till_id = 1 AND d.is_init_drawer_count = 1";
			long countsBefore = Convert.ToInt64(Scalar(initialCounts));
			string[][] lists = null;
			var tillLists = new List<int>();
			var admin = AdminTestHost.Run(host =>
			{
				MainForm mainForm = null;
				try
				{
					host.Call("ParseIni", ini);
					Assert.True(QUAVORIX.SharedLogic.ConnectionHelper.CreateFrontEndServerObject(Globals.ConnectionParameter.ConnectionString, out var feServer, out _));
					AdminApp.FrontEndServer = feServer;
					AdminApp.SetAssociatedShop(Globals.SelectRecord("SELECT * FROM shops WHERE code = " + host.Admin.ShopCode), Globals.ConnectionParameter);
					host.Call("StartShopServices");
					Assert.Equal("1", AdminApp.LocalDB.SelectObject<QUAVORIX.Core.DataClasses.DbTill>(1).Code);
					_fixture.WaitFor(() => AdminApp.MS.ActiveQueues.Any(q => q.TillID == 1) ? "" : null, "till registered at the Admin");
					mainForm = host.LoggedInMainForm();
					var form = AdminTestHost.Open<DrawerCountForm>(mainForm);
					Application.DoEvents();
					var grid = AdminTestHost.Control<GridControl>(form, "grdDrawers");
					string[] before = Rows((DataTable)grid.DataSource);
					int row = Array.FindIndex(before, r => r.StartsWith("1 ") && r.Contains(" / 1 ") && r.EndsWith("Initial"));
					Assert.True(row >= 0, string.Join("\n", before));

					// The shift is opened with a double click; its initial count is saved as it stands.
					var view = AdminTestHost.Control<GridView>(form, "vwDrawerSelection");
					view.FocusedRowHandle = row;
					view.SelectRow(row);
					typeof(ColumnView).GetMethod("RaiseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { EventArgs.Empty });
					AdminTestHost.Control<SimpleButton>(form, "btnConfirm").PerformClick();
					Application.DoEvents();
					lists = new[] { before, Rows((DataTable)grid.DataSource) };

					tillLists.Add(((DataTable)AdminTestHost.Control<GridControl>(AdminTestHost.Show<CloseShopForm>(mainForm), "grdActiveTills").DataSource).Rows.Count);
					tillLists.Add(AdminTestHost.Control<ComboBoxEdit>(AdminTestHost.Show<PrintReceiptOfflineForm>(mainForm), "cbTill").Properties.Items.Count);
					tillLists.Add(AdminTestHost.Control<ComboBoxEdit>(AdminTestHost.Show<RemoteScreenViewerForm>(mainForm), "cbTill").Properties.Items.Count);
				}
				finally
				{
					AdminApp.MS?.Stop();
					AdminApp.MS = null;
					AdminApp.AdminShop = null;
					AdminApp.LocalDB?.Dispose();
					AdminApp.LocalDB = null;
					mainForm?.Dispose();
				}
				return host;
			}, new[] { "1", "1234" });
			Assert.Equal(new[] { "Drawer count has been stored correctly." }, admin.Messages);
			Assert.Equal(lists[0].Length - 1, lists[1].Length);
			Assert.Equal(countsBefore + 1, Convert.ToInt64(Scalar(initialCounts)));
			Assert.Equal(new[] { 1, 1, 1 }, tillLists);
		}

		private static string[] Rows(DataTable table)
		{
			return table.Rows.Cast<DataRow>().Select(r => r["TILL"] + " / " + r["OPERATOR"] + " / " + r["COUNT_TYPE"]).ToArray();
		}
#endif

		/// <summary>
		/// A till started with a local database older than its validity range takes a snapshot while
		/// online: what the Admin saved since its last one (here the tea's new price) reaches its
		/// local database within a minute. The swap waits for the till's connections: a query run on one
		/// thread while another had the shared open flag set kept its connection, and the swap never came.
		/// </summary>
		[Fact]
		public void TillStartedWithAnOldLocalDatabaseTakesTheAdminsChanges()
		{
			Scalar("UPDATE prices SET price = 1.90 WHERE article_id = 5");
			try
			{
				Till.ForgetSnapshot();
				_fixture.WaitFor(() => Till.LocalScalar("SELECT price FROM prices WHERE article_id = 5") == "1.9" ? "" : null, "new price in the till's local database");
			}
			finally
			{
				Scalar("UPDATE prices SET price = 1.80 WHERE article_id = 5");
			}
		}

		/// <summary>
		/// The delta price at a running till: with the seed's delta database on and till 1 allowed to
		/// ask for it (the System parameters' tills checks), a price saved centrally as the Admin saves
		/// it reaches the running till as a delta, with no snapshot taken, and sells there.
		/// </summary>
		[Fact]
		public void DeltaPriceSellsAtTheRunningTill()
		{
			string snapshotSequence = "SELECT local_database_sequence FROM ad_delta_till_sequences WHERE till_id = 1";
			object snapshot = Scalar(snapshotSequence);
			Scalar("UPDATE tills SET ddb_query_enabled = 1 WHERE id = 1");
			Assert.True(Till.Reconfigure("UPDATE tills SET ddb_query_enabled = 1 WHERE id = 1"));
			try
			{
				Scalar("UPDATE prices SET price = 1.70 WHERE id = 1");
				_fixture.WaitFor(() => Till.LocalScalar("SELECT price FROM prices WHERE id = 1") == "1.7" ? "" : null, "Water's new price in the till's local database");
				long lastTransaction = Convert.ToInt64(Scalar("SELECT COALESCE(MAX(id), 0) FROM transactions"));
				LogIn();
				Key("Water");
				_fixture.WaitFor(() => Till.SaleStarted() ? "" : null, "Water sold");
				int transNum = PayCash();
				string sale = " FROM transactions t WHERE t.id > " + lastTransaction + " AND t.till_id = 1 AND t.trans_num = " + transNum;
				_fixture.WaitFor(() => Scalar("SELECT t.id" + sale), "transaction at the server");
				Assert.Equal(1.70m, Convert.ToDecimal(Scalar("SELECT t.total_amount" + sale)));
				Assert.Equal(snapshot, Scalar(snapshotSequence));
			}
			finally
			{
				Scalar("UPDATE prices SET price = 1.50 WHERE id = 1");
				_fixture.WaitFor(() => Till.LocalScalar("SELECT price FROM prices WHERE id = 1") == "1.5" ? "" : null, "Water's price back", 60, false);
				Scalar("UPDATE tills SET ddb_query_enabled = 0 WHERE id = 1");
				Till.Reconfigure("UPDATE tills SET ddb_query_enabled = 0 WHERE id = 1");
			}
		}

		/// <summary>
		/// A cheque counted by amount in the drawer count (the shop keeps no cheque details): opened
		/// again, the keypad offers the amount with its cents (12.50, not 12), so confirming it keeps it.
		/// </summary>
		[Fact]
		public void DrawerCountChequeAmountKeepsItsCents()
		{
			Assert.True(Till.Reconfigure("INSERT INTO payments (id, code, description, payment_type, is_valid, open_drawer, amount_input) VALUES (905, 905, 'Cheque', 5, 1, 1, 1)"));
			try
			{
				LogIn();
				Key("Drawer count");
				_fixture.WaitFor(() => Till.TapDrawerRow("lbCheques") ? "" : null, "cheque row");
				Keypad("1250");
				_fixture.WaitFor(() => Till.TapDrawerRow("lbCheques") ? "" : null, "cheque row");
				_fixture.WaitFor(() => Till.Keypad is int k && k != 0 ? "" : null, "keypad with the counted amount");
				Assert.Equal("12.5", Till.KeypadText.Replace(',', '.'));
				Assert.True(Till.PressKeypadEnter());
				_fixture.WaitFor(() => Till.Keypad == 0 ? "" : null, "keypad closed");
				_fixture.WaitFor(() => Till.Press("Close", "DrawerContentsForm") ? "" : null, "drawer count");
				_fixture.WaitFor(() => Till.Showing("DrawerContentsForm") ? null : "", "drawer count closed");
			}
			finally
			{
				Till.Reconfigure("DELETE FROM payments WHERE id = 905");
			}
		}

		/// <summary>
		/// The till's date picker (of its date prompt) showing 04.01.2004 10:20:30: a tap on the top
		/// third of its label over the year's last digit steps the year, not the hour.
		/// </summary>
		[Fact]
		public void DatePickerTapOverTheYearStepsTheYear()
		{
			using (var picker = new QUAVORIX.FrontEnd.UserInterface.Controls.PosDateTimePicker { Width = 400, Height = 100 })
			{
				picker.Value = new DateTime(2004, 1, 4, 10, 20, 30);
				Func<string, object> field = name => picker.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(picker);
				float x = ((float[])field("buttonsLeft"))[3] + ((float[])field("buttonsWidth"))[3] / 2;
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(field("dateLabel"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)x, 1, 0) });
				Assert.Equal(new DateTime(2005, 1, 4, 10, 20, 30), picker.Value);
			}
		}

		/// <summary>
		/// The till's question box with a timeout, answered Yes before it ran out, then set up again
		/// for a question whose timeout answers No: the timeout answers it.
		/// </summary>
		[Fact]
		public void MessageBoxAnsweredBeforeItsTimeoutIsSetUpAgain()
		{
			Type boxType = Assembly.LoadFrom(Path.Combine(CoordinatorFixture.FindTill(), "QUAVORIX.FrontEnd.exe")).GetType("QUAVORIX.FrontEnd.UserInterface.MessageBoxForm", true);
			using (var box = (Form)Activator.CreateInstance(boxType))
			{
				var question = QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Question;
				boxType.GetMethod("SetupForm").Invoke(box, new object[] { new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters("First", question) { AutoCloseTimeout = 30 } });
				boxType.GetMethod("ProcessKey").Invoke(box, new object[] { new QUAVORIX.Core.DataClasses.KeyData(QUAVORIX.Core.DataClasses.KeyData.KeyEnter) });
				boxType.GetMethod("SetupForm").Invoke(box, new object[] { new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters("Second", question) { AutoCloseTimeout = 1, AutoCloseButton = 1 } });
				for (DateTime end = DateTime.Now.AddSeconds(10); (int)boxType.GetProperty("ButtonPressed").GetValue(box) != 1 && DateTime.Now < end; System.Threading.Thread.Sleep(50))
					Application.DoEvents();
				Assert.Equal(1, boxType.GetProperty("ButtonPressed").GetValue(box));
			}
		}

		private static object[] ScalarRow(string sql)
		{
			using (var connection = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
			{
				connection.Open();
				using (var cmd = connection.CreateCommand())
				{
					cmd.CommandText = sql;
					System.Data.DataRow row = cmd.ExecuteDataTable().Rows[0];
					return row.ItemArray;
				}
			}
		}

		private static object Scalar(string sql)
		{
			using (var connection = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
			{
				connection.Open();
				using (var cmd = connection.CreateCommand())
				{
					cmd.CommandText = sql;
					object value = cmd.ExecuteScalar();
					return value == DBNull.Value ? null : value;
				}
			}
		}
	}
}
