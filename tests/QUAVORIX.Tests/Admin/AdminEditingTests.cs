// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// Admin forms used as an operator uses them: opened from the ribbon after login, records
	/// searched, keys typed into the focused editors, saved with the header's Update button and
	/// read back from the central database. Each test works on records of its own.
	/// </summary>
	public class AdminEditingTests
	{
		[DllImport("libX11")]
		private static extern IntPtr XOpenDisplay(IntPtr name);

		[DllImport("libX11")]
		private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

		[DllImport("libX11")]
		private static extern int XCloseDisplay(IntPtr display);

		[DllImport("libXtst.so.6")]
		private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool isPress, UIntPtr delay);

		[DllImport("libXtst.so.6")]
		private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, UIntPtr delay);

		[DllImport("libXtst.so.6")]
		private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool isPress, UIntPtr delay);

		/// <summary>
		/// Logs operator 1 in, shows the main window, opens the form with its ribbon button and
		/// hands both to the work; the main window is closed after it. Xvfb runs no window manager:
		/// the main window gets the X input focus as a window manager gives it, so that the keys
		/// SendKeys sends reach the focused editor.
		/// </summary>
		private static void WithForm<T>(Action<AdminTestHost, MainForm, T> work) where T : FormBase
		{
			AdminTestHost.Run(host =>
			{
				var mainForm = host.LoggedInMainForm(); // with the plug-ins and reports the program loads
				try
				{
					mainForm.Show();
					IntPtr display = XOpenDisplay(IntPtr.Zero);
					Assert.NotEqual(IntPtr.Zero, display);
					XSetInputFocus(display, mainForm.Handle, 2, IntPtr.Zero);
					XCloseDisplay(display);
					Application.DoEvents();
					mainForm.rcMain.Items.OfType<BarButtonItem>().Single(b => (Type)b.Tag == typeof(T)).PerformClick();
					Application.DoEvents();
					work(host, mainForm, mainForm.MdiChildren.OfType<T>().Single());
				}
				finally
				{
					mainForm.Dispose();
				}
				return 0;
			}, new[] { "1", "1234" });
		}

		/// <summary>
		/// Focuses the control and types the keys (SendKeys notation).
		/// </summary>
		private static void Type(Control control, string keys)
		{
			control.Focus();
			Application.DoEvents();
			SendKeys.SendWait(keys);
			Application.DoEvents();
		}

		/// <summary>
		/// Clicks a button of the header above the open forms (Search, Update, ...).
		/// </summary>
		private static void Click(MainForm mainForm, string button)
		{
			mainForm.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == button).PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// Presses Tab in the grid's open editor as the program's message loop takes it: first as a
		/// dialog key of the editor and its parents (the grid's own Tab), then, when none took it, as a
		/// key of the editor (SendKeys and DoEvents alone skip the dialog keys).
		/// </summary>
		private static void Tab(GridView view)
		{
			Control box = ((TextEdit)view.ActiveEditor).MaskBox;
			Message key = Message.Create(box.Handle, 0x100, (IntPtr)Keys.Tab, IntPtr.Zero); // WM_KEYDOWN
			if (!box.PreProcessMessage(ref key))
				Type(box, "{TAB}");
		}

		private static T Editor<T>(FormBase form, string name) where T : Control
		{
			return (T)form.GetControlByName(name);
		}

		[Fact]
		public void MeasureUnitIsShownEditedByKeysAndSaved()
		{
			string code = "E" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			AdminTestHost.Connect();
			AdminTestHost.Execute("INSERT INTO measure_units (id, code, description, input_factor, is_valid, max_value, measure_unit_type, num_decimals, use_decimal_separator) " +
				"VALUES (get_unique_key('MEASURE_UNITS'), '" + code + "', 'Bulk flour', 1, 1, 500, 2, 3, 1)");
			try
			{
				WithForm<MeasureUnitsForm>((host, mainForm, form) =>
				{
					Type(Editor<DbTextEdit>(form, "edCode"), code.ToLower());
					Click(mainForm, "Search");
					Assert.Equal(code, Editor<DbTextEdit>(form, "edCode").Text);
					var description = Editor<DbMultiLanguageEdit>(form, "medDescription");
					var type = Editor<DbComboBox>(form, "cbMeasureUnitType");
					var separator = Editor<DbCheckEdit>(form, "chkUseDecimalSeparator");
					var valid = Editor<DbCheckEdit>(form, "chkIsValid");
					var maxValue = Editor<DbTextEdit>(form, "edMaxValue");
					Assert.Equal("Bulk flour", description.Text);
					Assert.Equal("Weight", type.Text);
					Assert.Equal("500", maxValue.Text);
					Assert.Equal("3", Editor<DbTextEdit>(form, "edNumberOfDecimals").Text);
					Assert.True(separator.Checked && separator.Enabled && valid.Checked);

					Type(description, "{END}+{HOME}Flour sacks");
					Type(type, "{UP}");
					Type(valid, " ");
					Type(maxValue, "{END}+{HOME}0");
					Assert.Equal("Count", type.Text);
					Assert.False(separator.Checked || separator.Enabled);

					// A max value of zero is refused: the form says so and saves nothing.
					Click(mainForm, "Update");
					Assert.Equal(new[] { "The max value must be more than zero" }, host.Messages);
					Assert.Equal(500, Convert.ToInt32(Globals.SelectTable("SELECT max_value FROM measure_units WHERE code = '" + code + "'").GetRecord(0)["max_value"]));

					Type(maxValue, "{END}+{HOME}750");
					Click(mainForm, "Update");
					DbDataRecord saved = Globals.SelectTable("SELECT * FROM measure_units WHERE code = '" + code + "'").GetRecord(0);
					Assert.Equal("Flour sacks", saved["description"]);
					Assert.Equal(new[] { 1, 0, 0, 750 }, new[] { "measure_unit_type", "use_decimal_separator", "is_valid", "max_value" }.Select(f => Convert.ToInt32(saved[f])));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM lan_measure_units WHERE parent_id IN (SELECT id FROM measure_units WHERE code = '" + code + "')");
				AdminTestHost.Execute("DELETE FROM measure_units WHERE code = '" + code + "'");
			}
		}

		[Fact]
		public void VisibilityCodeTypedIntoTheOperatorsCodeBoxIsSaved()
		{
			int code = 20000000 + new Random(Guid.NewGuid().GetHashCode()).Next(9999999);
			try
			{
				WithForm<OperatorsForm>((host, mainForm, form) =>
				{
					Click(mainForm, "Insert");
					Type(Editor<DbTextEdit>(form, "edCode"), code.ToString());
					Type(Editor<DbTextEdit>(form, "edDescription"), "Typed visibility");
					var visibility = Editor<DbSearchComboBox>(form, "cbVisibilityCriteria");
					// The code box of the search combo: the code typed is looked up on leaving it.
					Type(visibility.Controls.OfType<DbTextEdit>().Single(), "1");
					Editor<DbTextEdit>(form, "edCode").Focus();
					Application.DoEvents();
					Assert.Equal(1, Convert.ToInt32(visibility.DbValue));
					Click(mainForm, "Update");
					Assert.Equal(1, Convert.ToInt32(AdminTestHost.Scalar("SELECT visibility_criteria_id FROM operators WHERE code = " + code)));

					// Operator 1 searched by its code as an enabled operator: the form adds AND enabled=True.
					host.Messages.Clear(); // the new operator's password dialog
					Click(mainForm, "Clear");
					Type(Editor<DbTextEdit>(form, "edCode"), "1");
					Editor<DbCheckEdit>(form, "chkEnabled").Checked = true;
					Click(mainForm, "Search");
					Assert.Empty(host.Messages);
					Assert.Equal("Administrator", Editor<DbTextEdit>(form, "edDescription").Text);
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM operators WHERE code = " + code);
			}
		}

		[Fact]
		public void ArticlesAreListedAndAPriceCellIsEditedInTheGridAndSaved()
		{
			string tag = "A" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			AdminTestHost.Connect();
			foreach (string name in new[] { "Tea", "Juice" })
			{
				AdminTestHost.Execute("INSERT INTO articles (id, code, description, group_a_id, vat1_id, vat2_id, vat3_id, vat4_id, measure_unit_id, article_type, is_valid, visibility_criteria_id, is_addition, is_container, is_supplement) " +
					"VALUES (get_unique_key('ARTICLES'), '" + tag + name + "', '" + tag + " " + name + "', 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0)");
				AdminTestHost.Execute("INSERT INTO prices (id, article_id, pricelevel_id, price) SELECT get_unique_key('PRICES'), id, 1, 2.5 FROM articles WHERE code = '" + tag + name + "'");
			}
			string prices = "SELECT a.code, p.price FROM prices p JOIN articles a ON a.id = p.article_id WHERE a.code LIKE '" + tag + "%' ORDER BY a.code";
			try
			{
				WithForm<ArticlesForm>((host, mainForm, form) =>
				{
					Type(Editor<DbMultiLanguageEdit>(form, "medDescription"), tag);
					Click(mainForm, "Search");
					// The list shows the articles found as the table holds them (group, code, description).
					DbDataTable table = Globals.SelectTable("SELECT a.id, g.code group_code, a.code, a.description FROM articles a JOIN groups g ON g.id = a.group_a_id WHERE a.description LIKE '" + tag + "%' ORDER BY g.code, a.code");
					GridView list = form.GetSearchGridView();
					Assert.Equal(DbController.Records(table).Select(r => string.Join("|", r["id"], r["group_code"], r["code"], r["description"])),
						Enumerable.Range(0, list.RowCount).Select(h => string.Join("|", list.GetDataRow(h).ItemArray.Take(4))));

					// The first article is shown: its price row in the prices grid, edited in place.
					var tabs = Editor<XtraTabControl>(form, "tabControl");
					tabs.SelectedTabPage = Editor<XtraTabPage>(form, "tabPrices");
					var grid = Editor<DbGrid>(form, "grdPrices_new");
					GridView view = grid.MainView;
					Assert.Equal(new[] { "1 Standard", "2.50" }, new[] { "PRICELEVEL_ID", "PRICE" }.Select(c => view.GetRowCellDisplayText(0, view.Columns[c])));
					view.FocusedRowHandle = 0;
					view.FocusedColumn = view.Columns["PRICE"];
					Type(grid, "{F2}");
					Assert.IsAssignableFrom<TextEdit>(view.ActiveEditor);
					Type(view.ActiveEditor, "3.75");
					// Mono's SendKeys queues the characters after the keys sent with them: Enter apart.
					Type(view.ActiveEditor, "{ENTER}");
					Assert.Null(view.ActiveEditor);
					Assert.Equal(3.75m, Convert.ToDecimal(view.GetRowCellValue(0, "PRICE")));
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.Equal(new[] { tag + "Juice|3.75", tag + "Tea|2.5" }, DbController.Records(Globals.SelectTable(prices)).Select(r => r["code"] + "|" + Convert.ToDecimal(r["price"]).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM prices WHERE article_id IN (SELECT id FROM articles WHERE code LIKE '" + tag + "%')");
				AdminTestHost.Execute("DELETE FROM articles WHERE code LIKE '" + tag + "%'");
			}
		}

		[Fact]
		public void NewArticlesKeepThePriceTypedBeforeTheirFirstSave()
		{
			string tag = "N" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			try
			{
				WithForm<ArticlesForm>((host, mainForm, form) =>
				{
					var tabs = Editor<XtraTabControl>(form, "tabControl");
					var grid = Editor<DbGrid>(form, "grdPrices_new");
					Action<string> typePrice = keys =>
					{
						grid.MainView.FocusedRowHandle = 0;
						grid.MainView.FocusedColumn = grid.MainView.Columns["PRICE"];
						Type(grid, "{F2}");
						Type(grid.MainView.ActiveEditor, keys);
						Type(grid.MainView.ActiveEditor, "{ENTER}");
					};
					foreach (string[] article in new[] { new[] { "Tea", "2.40" }, new[] { "Juice", "3.10" } })
					{
						tabs.SelectedTabPage = Editor<XtraTabPage>(form, "tabMainParameters");
						Click(mainForm, "Insert");
						Type(Editor<DbTextEdit>(form, "edCode"), tag + article[0]);
						Type(Editor<DbMultiLanguageEdit>(form, "medDescription"), tag + " " + article[0]);
						Editor<DbComboBox>(form, "cbArticleBehavior").EditValue = ArticlesForm.ArticleBehaviors.Normal;
						// The visibility (looked up on leaving its code box) gives the price levels their rows.
						Type(Editor<DbSearchComboBox>(form, "cbVisibilityCriteria").Controls.OfType<DbTextEdit>().Single(), "1");
						Editor<DbTextEdit>(form, "edCode").Focus();
						tabs.SelectedTabPage = Editor<XtraTabPage>(form, "tabPrices");
						typePrice(article[1]);
						Click(mainForm, "Update");
					}
					// An edit right after the save is saved too.
					typePrice("{END}+{HOME}3.20");
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.Equal(new[] { tag + "Juice|3.2", tag + "Tea|2.4" }, DbController.Records(Globals.SelectTable("SELECT a.code, p.price FROM prices p JOIN articles a ON a.id = p.article_id WHERE a.code LIKE '" + tag + "%' ORDER BY a.code"))
						.Select(r => r["code"] + "|" + Convert.ToDecimal(r["price"]).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM prices WHERE article_id IN (SELECT id FROM articles WHERE code LIKE '" + tag + "%')");
				AdminTestHost.Execute("DELETE FROM articles WHERE code LIKE '" + tag + "%'");
			}
		}

		[Fact]
		public void ARowClickedInTheSearchListIsLoadedAndTheFormClosesAfterTheSearch()
		{
			string tag = "S" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			AdminTestHost.Connect();
			foreach (string name in new[] { "Juice", "Tea" })
				AdminTestHost.Execute("INSERT INTO articles (id, code, description, group_a_id, article_type, is_valid, visibility_criteria_id) VALUES (get_unique_key('ARTICLES'), '" + tag + name + "', '" + tag + " " + name + "', 1, 1, 1, 1)");
			try
			{
				WithForm<ArticlesForm>((host, mainForm, form) =>
				{
					Type(Editor<DbMultiLanguageEdit>(form, "medDescription"), tag);
					Click(mainForm, "Search");
					Assert.Equal(tag + "Juice", Editor<DbTextEdit>(form, "edCode").Text);
					// A click on the second row, as Mono's grid takes it: its current cell moves before its selected row.
					var list = AdminTestHost.AllControls(form.GetSearchGridView().GridControl).OfType<DataGridView>().Single();
					Rectangle cell = list.GetCellDisplayRectangle(1, 1, false);
					foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
						typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 3, cell.Y + 3, 0) });
					Application.DoEvents();
					Assert.Equal(tag + "Tea", Editor<DbTextEdit>(form, "edCode").Text);
					Application.ThreadException += (sender, e) => host.Messages.Add(e.Exception.ToString());
					form.Close();
					Application.DoEvents();
					Assert.Empty(mainForm.MdiChildren);
					Assert.Empty(host.Messages);
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM articles WHERE code LIKE '" + tag + "%'");
			}
		}

		[Fact]
		public void ANewTillClearedWithoutSavingLeavesTheFormEmpty()
		{
			WithForm<TillsForm>((host, mainForm, form) =>
			{
				Click(mainForm, "Insert");
				Type(Editor<DbTextEdit>(form, "edDescription"), "Not saved");
				int asked = 0;
				// The question whether to save the new till is answered No.
				AdminTestHost.Claim = f =>
				{
					if (!(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) is string text) || !text.Contains("modified"))
						return false;
					asked++;
					f.DialogResult = DialogResult.No;
					return true;
				};
				try
				{
					Click(mainForm, "Clear");
					Click(mainForm, "Clear");
				}
				finally { AdminTestHost.Claim = null; }
				Assert.Equal(1, asked);
				Assert.Equal(0, form.dbController.SelectedRecords.RecordCount);
				Assert.Empty(host.Messages);
			});
		}

		[Fact]
		public void SeedTillOperatorAndShopLoadedUnchangedAreNotModified()
		{
			WithForm<TillsForm>((host, mainForm, form) =>
			{
				Click(mainForm, "Search"); // the tills found, till 1 first and shown
				var operators = AdminTestHost.Open<OperatorsForm>(mainForm);
				Type(Editor<DbTextEdit>(operators, "edCode"), "1");
				Editor<DbCheckEdit>(operators, "chkEnabled").Checked = true;
				Click(mainForm, "Search");
				var shops = AdminTestHost.Open<ShopsForm>(mainForm); // with the plug-ins' injected pages
				Click(mainForm, "Search");
				foreach (FormBase loaded in new FormBase[] { form, operators, shops })
				{
					Assert.Equal(1, loaded.dbController.SelectedRecords.GetRecord(0).ID);
					Assert.False(loaded.dbController.IsDataModified(null), loaded.Name + " took its record for changed");
				}
			});
		}

		[Fact]
		public void TheTillsSearchListShowsItsColumnNamesOverTheirValues()
		{
			// Till "10" of shop 1 is listed after till 2 (the alphanumeric sort of the till codes within the shop's).
			AdminTestHost.Connect();
			int id = Convert.ToInt32(AdminTestHost.Scalar("SELECT nextval('seq_tills')"));
			AdminTestHost.Execute("INSERT INTO tills (id, code, description, shop_id, till_type) VALUES (" + id + ", '10', 'Till 10', 1, 1)");
			try
			{
				WithForm<TillsForm>((host, mainForm, form) =>
				{
					Click(mainForm, "Search");
					var view = AdminTestHost.Control<GridView>(form, "vwSearch");
					var shown = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex);
					Assert.Equal(new[] { "Shop|1", "Code|1", "Description|Till 1", "Type|Touchscreen (OLD)" }, shown.Select(c => c.Caption + "|" + view.GetRowCellDisplayText(0, c)));
					Assert.Equal(new[] { "1", "2", "10" }, Enumerable.Range(0, 3).Select(r => view.GetRowCellDisplayText(r, shown.ElementAt(1))));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM tills WHERE id = " + id);
			}
		}

		[Fact]
		public void ACustomerSavedAndFoundAgainClosesWithoutTheModifiedQuestion()
		{
			int code = 30000000 + new Random(Guid.NewGuid().GetHashCode()).Next(9999999);
			try
			{
				WithForm<CustomersForm>((host, mainForm, form) =>
				{
					Click(mainForm, "Insert");
					Type(Editor<DbTextEdit>(form, "edCode"), code.ToString());
					Type(Editor<DbTextEdit>(form, "edCardNum"), code.ToString());
					Type(Editor<DbTextEdit>(form, "edLastName"), "Saved customer");
					Click(mainForm, "Update");
					Click(mainForm, "Clear");
					Type(Editor<DbTextEdit>(form, "edCode"), code.ToString());
					Click(mainForm, "Search");
					Assert.Equal("Saved customer", Editor<DbTextEdit>(form, "edLastName").Text);
					form.Close();
					Application.DoEvents();
					Assert.Empty(mainForm.MdiChildren);
					Assert.Empty(host.Messages);
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM customers WHERE code = '" + code + "'");
			}
		}

		[Fact]
		public void ATillWithAChangedDescriptionAsksBeforeItClosesAndCancelKeepsIt()
		{
			WithForm<TillsForm>((host, mainForm, form) =>
			{
				Click(mainForm, "Search"); // till 1 shown
				var description = Editor<DbTextEdit>(form, "edDescription");
				Type(description, "{END} changed");
				int asked = 0;
				// Asked while the form is still open: Cancel first, then No.
				AdminTestHost.Claim = f =>
				{
					if (!(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) is string text) || !text.Contains("modified"))
						return false;
					Assert.Contains(form, mainForm.MdiChildren);
					f.DialogResult = asked++ == 0 ? DialogResult.Cancel : DialogResult.No;
					return true;
				};
				try
				{
					Click(mainForm, "\u00d7"); // the tab's close button
					Assert.Equal(1, asked);
					Assert.Equal("Till 1 changed", description.Text);
					Click(mainForm, "\u00d7");
				}
				finally { AdminTestHost.Claim = null; }
				Assert.Equal(2, asked);
				Assert.Empty(mainForm.MdiChildren);
				Assert.Equal("Till 1", AdminTestHost.Scalar("SELECT description FROM tills WHERE id = 1"));
			});
		}

		[Fact]
		public void APaymentAndCurrencyEnteredInTheNewRowOfAWithdrawalsItemsAreSaved()
		{
			string code = (40000000 + new Random(Guid.NewGuid().GetHashCode()).Next(9999999)).ToString();
			try
			{
				WithForm<WithdrawalsForm>((host, mainForm, form) =>
				{
					Click(mainForm, "Insert");
					Type(Editor<DbTextEdit>(form, "edCode"), code);
					Type(Editor<DbMultiLanguageEdit>(form, "medDescription"), "Safe drop");
					var grid = Editor<DbGrid>(form, "grdWithdrawalItems");
					// F2 edits the new row's payment cell, focused as the grid shows it; Tab goes on to the currency.
					foreach (string field in new[] { "PAYMENT_ID", "CURRENCY_ID" })
					{
						Type(grid, "{F2}");
						Assert.Equal(field, grid.MainView.FocusedColumn.FieldName);
						grid.MainView.ActiveEditor.EditValue = 1; // Cash, Euro: as picked in the popup
						Type(grid.MainView.ActiveEditor, "{TAB}");
					}
					// Down past the row being added adds it: the new-item row follows it.
					Type(grid, "{DOWN}");
					Assert.Equal(new[] { 1, DevExpress.XtraGrid.GridControl.NewItemRowHandle }, new[] { grid.MainView.DataRowCount, grid.MainView.FocusedRowHandle });
					Type(grid, "{F2}"); // the new row's payment editor, left with nothing picked: no row
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.False(form.dbController.IsDataModified(null)); // saved without a type: not taken for changed
					var items = Globals.SelectTable("SELECT i.* FROM withdrawal_items i JOIN withdrawals w ON w.id = i.withdrawal_id WHERE w.code = '" + code + "'");
					Assert.Equal(1, items.RecordCount);
					DbDataRecord saved = items.GetRecord(0);
					Assert.Equal(new[] { 1, 1, 1 }, new[] { "payment_id", "currency_id", "payment_type" }.Select(f => Convert.ToInt32(saved[f])));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM withdrawal_items WHERE withdrawal_id IN (SELECT id FROM withdrawals WHERE code = '" + code + "')");
				AdminTestHost.Execute("DELETE FROM lan_withdrawals WHERE parent_id IN (SELECT id FROM withdrawals WHERE code = '" + code + "')");
				AdminTestHost.Execute("DELETE FROM withdrawals WHERE code = '" + code + "'");
			}
		}

		[Fact]
		public void ASupplementRefusedAtUpdateStaysWithItsErrorAndIsStoredOnceMended()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("UPDATE articles SET is_addition = 1 WHERE id = 2"); // coffee: behaviour Addition
			try
			{
				WithForm<SupplementsForm>((host, mainForm, form) =>
				{
					((SimpleButton)form.GetControlByName("btnLoadGrid")).PerformClick();
					var grid = Editor<DbGrid>(form, "grdSupplements");
					var view = grid.MainView;
					view.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
					view.FocusedColumn = view.Columns["MENU_ID"];
					// Menu 1, Water, Standard, as picked in the cells' popups, and coffee's code typed as its supplement.
					foreach (var cell in new[] { Tuple.Create("MENU_ID", 1), Tuple.Create("ARTICLE_ID", 1), Tuple.Create("PRICELEVEL_ID", 1) })
					{
						Type(grid, "{F2}");
						Assert.Equal(cell.Item1, view.FocusedColumn.FieldName);
						view.ActiveEditor.EditValue = cell.Item2;
						Tab(view);
					}
					Type(grid, "{F2}");
					Type(view.ActiveEditor, "2");
					Tab(view);
					var rows = AdminTestHost.AllControls(grid).OfType<DataGridView>().Single();
					Rectangle price = rows.GetCellDisplayRectangle(rows.CurrentCell.ColumnIndex + 1, rows.CurrentCell.RowIndex, false);
					XClick(rows, new Point(price.X + 5, price.Y + 5)); // the row's Price cell
					for (int i = 0; i < 10; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
					Assert.Equal("SUPPLEMENT_ID", view.FocusedColumn.FieldName); // refused: its editor stays, with its text
					Assert.Equal("2", view.ActiveEditor.Text);
					Click(mainForm, "Update");
					Assert.Equal(0L, Convert.ToInt64(AdminTestHost.Scalar("SELECT COUNT(*) FROM supplements WHERE article_id = 1")));
					Assert.NotEmpty(view.ActiveEditor.ErrorText);
					view.ActiveEditor.EditValue = 6; // extra cheese
					Tab(view);
					Type(grid, "{F2}");
					view.ActiveEditor.EditValue = 0.30m;
					Click(mainForm, "Update");
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
				});
				Assert.Equal("1 1 1 6 30", AdminTestHost.Scalar("SELECT string_agg(concat_ws(' ', menu_id, article_id, pricelevel_id, supplement_id, round(price * 100)), ',') FROM supplements WHERE article_id = 1"));
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM supplements WHERE article_id = 1");
				AdminTestHost.Execute("UPDATE articles SET is_addition = 0 WHERE id = 2");
			}
		}

		/// <summary>
		/// UOM sizes: each unit is typed in the new row and left by Tab from its last cell, as a user
		/// adds rows one after the other; the new-item row below takes the next unit, and Update stores both.
		/// </summary>
		[Fact]
		public void UnitsTypedRowAfterRowAndLeftByTabAreEachStored()
		{
			string tag = "U" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			AdminTestHost.Connect();
			try
			{
				WithForm<UOMsForm>((host, mainForm, form) =>
				{
					Click(mainForm, "Insert");
					Type(Editor<DbTextEdit>(form, "edCode"), tag);
					Type(Editor<DbTextEdit>(form, "edDescription"), tag);
					var grid = Editor<DbGrid>(form, "grdUOMUnits");
					var view = grid.MainView;
					AdminTestHost.AllControls(grid).OfType<DataGridView>().Single().Focus(); // the new row's first cell, as a click gives it
					foreach (string[] unit in new[] { new[] { "Small", "1" }, new[] { "Large", "6" } })
					{
						foreach (string value in new[] { unit[0], unit[0], unit[1] }) // description, printed description, factor
						{
							SendKeys.SendWait("{F2}"); // to the grid, which keeps the focus
							Application.DoEvents();
							Type(view.ActiveEditor, value);
							Tab(view);
						}
						for (int tab = 0; tab < 2; tab++) // formula to default, then past the row: the X keyboard's Tab, as the user presses it
						{
							IntPtr display = XOpenDisplay(IntPtr.Zero);
							XTestFakeKeyEvent(display, 23, true, UIntPtr.Zero);
							XTestFakeKeyEvent(display, 23, false, UIntPtr.Zero);
							XCloseDisplay(display);
							for (int i = 0; i < 10; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
						}
						Assert.Equal("DESCRIPTION", view.FocusedColumn.FieldName);
					}
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
				});
				Assert.Equal("Large 6,Small 1", AdminTestHost.Scalar("SELECT string_agg(u.description || ' ' || round(u.factor), ',' ORDER BY u.description) FROM uom_units u JOIN uom_groups g ON g.id = u.uom_group_id WHERE g.code = '" + tag + "'"));
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM uom_units WHERE uom_group_id IN (SELECT id FROM uom_groups WHERE code = '" + tag + "')");
				AdminTestHost.Execute("DELETE FROM uom_groups WHERE code = '" + tag + "'");
			}
		}

		/// <summary>
		/// A UOM size typed with its factor left empty: Update refuses it with the form's message and
		/// stores nothing.
		/// </summary>
		[Fact]
		public void AUnitWithAnEmptyFactorIsRefusedWithTheFormsMessage()
		{
			string tag = "U" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			AdminTestHost.Connect();
			try
			{
				WithForm<UOMsForm>((host, mainForm, form) =>
				{
					Click(mainForm, "Insert");
					Type(Editor<DbTextEdit>(form, "edCode"), tag);
					Type(Editor<DbTextEdit>(form, "edDescription"), tag);
					var grid = Editor<DbGrid>(form, "grdUOMUnits");
					var view = grid.MainView;
					AdminTestHost.AllControls(grid).OfType<DataGridView>().Single().Focus();
					foreach (string value in new[] { "Small", "Small" }) // description, printed description; the factor is left empty
					{
						SendKeys.SendWait("{F2}");
						Application.DoEvents();
						Type(view.ActiveEditor, value);
						Tab(view);
					}
					Assert.Equal("FACTOR", view.FocusedColumn.FieldName);
					Click(mainForm, "Update");
					Assert.Equal(new[] { "The UOM factor value must be more than zero" }, host.Messages);
				});
				Assert.Equal(0L, Convert.ToInt64(AdminTestHost.Scalar("SELECT COUNT(*) FROM uom_groups WHERE code = '" + tag + "'")));
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM uom_units WHERE uom_group_id IN (SELECT id FROM uom_groups WHERE code = '" + tag + "')");
				AdminTestHost.Execute("DELETE FROM uom_groups WHERE code = '" + tag + "'");
			}
		}

		[Fact]
		public void TheLastListedShopTypeDeletedLeavesTheOtherListedAndTheListClickable()
		{
			string tag = "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			AdminTestHost.Connect();
			foreach (string n in new[] { "1", "2" })
				AdminTestHost.Execute("INSERT INTO shop_types (id, code, description) VALUES (get_unique_key('SHOP_TYPES'), '" + tag + n + "', '" + tag + " type " + n + "')");
			try
			{
				WithForm<ShopTypesForm>((host, mainForm, form) =>
				{
					Application.ThreadException += (sender, e) => host.Messages.Add(e.Exception.ToString());
					Type(Editor<DbTextEdit>(form, "edDescription"), tag);
					Click(mainForm, "Search");
					GridView list = form.GetSearchGridView();
					list.FocusedRowHandle = 1; // the last row shown
					DeleteConfirmed(mainForm);
					Application.DoEvents(); // the list's refresh
					Assert.Equal(new[] { tag + "1" }, Enumerable.Range(0, list.DataRowCount).Select(h => list.GetRowCellDisplayText(h, "CODE")));
					// A click on the row left.
					ClickRow(list, 0);
					Assert.Empty(host.Messages);
					Assert.Equal(tag + "1", Editor<DbTextEdit>(form, "edCode").Text);
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM shop_types WHERE code LIKE '" + tag + "%'");
			}
		}

		/// <summary>
		/// The toolbar's Delete, its question answered Yes.
		/// </summary>
		private static void DeleteConfirmed(MainForm mainForm)
		{
			AdminTestHost.Claim = f =>
			{
				if (!(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) is string text) || !text.Contains("delete the selected"))
					return false;
				f.DialogResult = DialogResult.Yes;
				return true;
			};
			try
			{
				Click(mainForm, "Delete");
			}
			finally { AdminTestHost.Claim = null; }
		}

		/// <summary>
		/// A click on a row of a grid (on its indicator at its left edge, when asked), as Mono's grid takes it.
		/// </summary>
		private static void ClickRow(GridView list, int row, bool indicator = false)
		{
			var rows = AdminTestHost.AllControls(list.GridControl).OfType<DataGridView>().Single();
			Rectangle cell = indicator ? rows.GetRowDisplayRectangle(row, false) : rows.GetCellDisplayRectangle(0, row, false);
			foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
				typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rows, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 3, cell.Y + 3, 0) });
			Application.DoEvents();
		}

		[Fact]
		public void AMiddleShopTypeDeletedShowsTheNextListedWhichAClickLoads()
		{
			string tag = "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			AdminTestHost.Connect();
			foreach (string n in new[] { "1", "3", "4" })
				AdminTestHost.Execute("INSERT INTO shop_types (id, code, description) VALUES (get_unique_key('SHOP_TYPES'), '" + tag + n + "', '" + tag + " type " + n + "')");
			try
			{
				WithForm<ShopTypesForm>((host, mainForm, form) =>
				{
					Application.ThreadException += (sender, e) => host.Messages.Add(e.Exception.ToString());
					Type(Editor<DbTextEdit>(form, "edDescription"), tag);
					Click(mainForm, "Search");
					GridView list = form.GetSearchGridView();
					ClickRow(list, 1);
					Assert.Equal(tag + "3", Editor<DbTextEdit>(form, "edCode").Text);
					DeleteConfirmed(mainForm);
					Application.DoEvents(); // the list's refresh
					Assert.Equal(new[] { tag + "1", tag + "4" }, Enumerable.Range(0, list.DataRowCount).Select(h => list.GetRowCellDisplayText(h, "CODE")));
					Assert.Equal(tag + "4", list.GetRowCellDisplayText(list.FocusedRowHandle, "CODE"));
					Assert.Equal(tag + "4", Editor<DbTextEdit>(form, "edCode").Text);
					ClickRow(list, 1);
					Assert.Equal(tag + "4", Editor<DbTextEdit>(form, "edCode").Text);
					Assert.Empty(host.Messages);
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM shop_types WHERE code LIKE '" + tag + "%'");
			}
		}

		[Fact]
		public void AnotherCustomerChosenWithThePointsManagementTabShownListsItsPoints()
		{
			WithForm<CustomersForm>((host, mainForm, form) =>
			{
				Application.ThreadException += (sender, e) => host.Messages.Add(e.Exception.ToString());
				Click(mainForm, "Search"); // every customer listed
				GridView list = form.GetSearchGridView();
				Func<int, int> rowOf = id => Enumerable.Range(0, list.DataRowCount).Single(h => Convert.ToInt32(list.GetDataRow(h)[0]) == id);
				ClickRow(list, rowOf(1)); // customer 1: a points balance and a reserved prize
				var page = AdminTestHost.AllControls(form).OfType<XtraTabPage>().Single(p => p.Text == "Points management");
				((XtraTabControl)page.Parent).SelectedTabPage = page;
				Application.DoEvents();
				foreach (int id in new[] { 2, 1 }) // customer 2 has none
				{
					ClickRow(list, rowOf(id));
					form.Refresh(); // painted
					Assert.Equal(id.ToString(), Editor<DbTextEdit>(form, "edCode").Text);
					foreach (string name in new[] { "grdCampaignBalances", "grdPrizeReservations" })
					{
						var grid = (DevExpress.XtraGrid.GridControl)form.GetControlByName(name);
						var table = (System.Data.DataTable)grid.DataSource;
						var view = (GridView)grid.MainView;
						Assert.Equal(id == 1 ? 1 : 0, table.Rows.Count);
						Assert.Equal(table.Rows.Cast<System.Data.DataRow>().Select(r => r["point_campaign"]), Enumerable.Range(0, view.DataRowCount).Select(h => view.GetRowCellValue(h, "point_campaign")));
					}
				}
				Assert.Empty(host.Messages);
			});
		}

		[Fact]
		public void ACustomersAdditionalCardWhoseIndicatorIsClickedIsTheOneCtrlDeleteDeletes()
		{
			string code = (50000000 + new Random(Guid.NewGuid().GetHashCode()).Next(9999999)).ToString();
			AdminTestHost.Connect();
			AdminTestHost.Execute("INSERT INTO customers (id, code, description, card_num, is_valid) VALUES (get_unique_key('CUSTOMERS'), '" + code + "', 'Two cards', '" + code + "', 1)");
			foreach (string card in new[] { "8302", "8303" })
				AdminTestHost.Execute("INSERT INTO customer_additional_cards (id, card_num, customer_id) SELECT get_unique_key('CUSTOMER_ADDITIONAL_CARDS'), '" + card + "', id FROM customers WHERE code = '" + code + "'");
			try
			{
				WithForm<CustomersForm>((host, mainForm, form) =>
				{
					Type(Editor<DbTextEdit>(form, "edCode"), code);
					Click(mainForm, "Search"); // the cards loaded, 8302 focused
					var grid = Editor<DbGrid>(form, "grdAdditionalCards");
					form.FocusControl(grid); // its page shown
					ClickRow(grid.MainView, 1, true);
					Assert.Equal(1, grid.MainView.FocusedRowHandle);
					// Ctrl+Delete as the grid gets it: SendKeys' ^{DEL} deleted no row under Mono.
					typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AdminTestHost.AllControls(grid).OfType<DataGridView>().Single(), new object[] { new KeyEventArgs(Keys.Control | Keys.Delete) });
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.Equal("8302", AdminTestHost.Scalar("SELECT string_agg(a.card_num, ',') FROM customer_additional_cards a JOIN customers c ON c.id = a.customer_id WHERE c.code = '" + code + "'"));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM customer_additional_cards WHERE customer_id IN (SELECT id FROM customers WHERE code = '" + code + "')");
				AdminTestHost.Execute("DELETE FROM customers WHERE code = '" + code + "'");
			}
		}

		[Fact]
		public void ANewArticleConversionRowCancelledWithEscapeLeavesTheFormUnmodified()
		{
			AdminTestHost.Connect();
			int id = Convert.ToInt32(AdminTestHost.Scalar("SELECT get_unique_key('ARTICLE_CONVERSIONS')"));
			AdminTestHost.Execute("INSERT INTO article_conversions (id, conversion_date, from_article_id, to_article_id) VALUES (" + id + ", DATE '2024-01-01', 1, 2)");
			try
			{
				WithForm<ArticleConversionsForm>((host, mainForm, form) =>
				{
					var grid = Editor<DbGrid>(form, "grdArticleConversions");
					GridView view = grid.MainView;
					// The new row: the form copies the last row's date into it.
					view.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
					view.FocusedColumn = view.Columns["TOUCH_KEY_TEXT"];
					Type(grid, "{F2}");
					Assert.Equal(new DateTime(2024, 1, 1), view.GetFocusedDataRow()["CONVERSION_DATE"]);
					// Escape closes the editor, Escape again drops the row: the keys as the editor and the grid get them (SendKeys' Escape reaches no control under Mono).
					foreach (Control control in new Control[] { view.ActiveEditor, AdminTestHost.AllControls(grid).OfType<DataGridView>().Single() })
						typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(Keys.Escape) });
					Application.DoEvents();
					Assert.Null(view.GetFocusedDataRow());
					Assert.False(form.dbController.IsDataModified(null));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM article_conversions WHERE id = " + id);
			}
		}

		[Fact]
		public void AWithdrawalTransactionDeletedInItsFormIsMarkedAndItsListRowRefreshed()
		{
			AdminTestHost.Connect();
			int id = Convert.ToInt32(AdminTestHost.Scalar("SELECT nextval('seq_withdrawal_transactions')"));
			AdminTestHost.Execute("INSERT INTO withdrawal_transactions (id, shop_id, till_id, operator_id, amount, withdrawal_num, withdrawal_date, bookkeeping_date) VALUES (" + id + ", 1, 1, 1, 20, " + id + ", CURRENT_DATE + TIME '23:59', CURRENT_DATE)");
			try
			{
				WithForm<WithdrawalTransactionsForm>((host, mainForm, form) =>
				{
					Click(mainForm, "Search"); // the newest first, shown
					Assert.Equal(id, form.dbController.SelectedRecords.GetRecord(0).ID);
					DeleteConfirmed(mainForm);
					Assert.Empty(host.Messages); // no error of the list's refresh
					Assert.Equal(1, Convert.ToInt32(AdminTestHost.Scalar("SELECT delete_operator_id FROM withdrawal_transactions WHERE id = " + id)));
					var list = (System.Data.DataTable)AdminTestHost.Control<DevExpress.XtraGrid.GridControl>(form, "grdSearch").DataSource;
					System.Data.DataRow row = list.Rows.Cast<System.Data.DataRow>().Single(r => Convert.ToInt32(r[0]) == id);
					Assert.Equal("1", row[list.Columns.Count - 1].ToString()); // the list's Deleted column
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM ad_withdrawal_trans_deleted WHERE withdrawal_trans_id = " + id);
				AdminTestHost.Execute("DELETE FROM withdrawal_transactions WHERE id = " + id);
			}
		}

		[Fact]
		public void APrintoutPickedInATillsPaymentCellIsSavedByUpdateWithoutLeavingTheCell()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("INSERT INTO till_pay_printer_overrides (id, payment_id, printout_type, till_id) VALUES (get_unique_key('TILL_PAY_PRINTER_OVERRIDES'), 2, 2, 1)");
			try
			{
				WithForm<TillsForm>((host, mainForm, form) =>
				{
					Click(mainForm, "Search"); // till 1 shown
					AdminTestHost.AllControls(form).OfType<IDbControl>().First(c => c.DbFieldName == "BUSINESS_CHANNEL").DbValue = 1; // 050's, mandatory
					var grid = Editor<DbGrid>(form, "grdPrinterOverrides");
					form.FocusControl(grid); // the Payments page
					var view = grid.MainView;
					view.FocusedRowHandle = 0;
					view.FocusedColumn = view.Columns["PRINTOUT_TYPE"];
					view.ShowEditor(); // as a click on the focused cell does
					Type(view.ActiveEditor, "{DOWN}"); // Bill -> Receipt, the editor left open
					Assert.Equal("Receipt", view.ActiveEditor.Text);
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.Null(view.ActiveEditor);
					Assert.Equal(new[] { "2|3" }, DbController.Records(Globals.SelectTable("SELECT payment_id, printout_type FROM till_pay_printer_overrides WHERE till_id = 1")).Select(r => r["payment_id"] + "|" + r["printout_type"]));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM till_pay_printer_overrides WHERE till_id = 1");
				AdminTestHost.Execute("UPDATE tills SET business_channel = NULL WHERE id = 1");
			}
		}

		[Fact]
		public void AQuantityTypedIntoTheNotesAndCoinsGridGivesItsTotal()
		{
			WithForm<DrawerCountForm>((host, mainForm, form) =>
			{
				AdminTestHost.Control<SimpleButton>(form, "btnPrintOnly").PerformClick(); // a count with no shift
				Application.DoEvents();
				var grid = AdminTestHost.Control<DevExpress.XtraGrid.GridControl>(form, "grdNotesCoins");
				var view = (GridView)grid.MainView;
				view.FocusedRowHandle = 0;
				view.FocusedColumn = view.Columns["QUANTITY"];
				Type(grid, "{F2}");
				Type(view.ActiveEditor, "3");
				Type(view.ActiveEditor, "{DOWN}"); // the row left
				Assert.Empty(host.Messages);
				Assert.Equal(1, view.FocusedRowHandle);
				decimal total = 3 * (decimal)view.GetRowCellValue(0, "VALUE");
				Assert.Equal(new object[] { 3, total }, new[] { view.GetRowCellValue(0, "QUANTITY"), view.GetRowCellValue(0, "TOTAL") });
				Assert.Equal(total, decimal.Parse(AdminTestHost.Control<DbTextEdit>(form, "edTabTotal").Text));
			});
		}

		[Fact]
		public void ADrawerCountReplyThatBeginsWithTheSplitterKeepsEveryPart()
		{
			var splitter = (string)typeof(DrawerCountForm).GetField("xmlSplitter", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			var parts = (System.Collections.Specialized.StringCollection)typeof(DrawerCountForm).GetMethod("SplitMessage", BindingFlags.Static | BindingFlags.NonPublic)
				.Invoke(null, new object[] { splitter + "<a/>" + splitter + "<b/>" });
			Assert.Equal(new[] { "", "<a/>", "<b/>" }, parts.Cast<string>());
		}

		[Fact]
		public void APlannedPriceWithAUnitOfItsArticlesGroupIsStored()
		{
			string tag = "U" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			int group = 900000 + new Random(Guid.NewGuid().GetHashCode()).Next(99999);
			AdminTestHost.Connect();
			AdminTestHost.Execute("INSERT INTO articles (id, code, description, group_a_id, vat1_id, vat2_id, vat3_id, vat4_id, measure_unit_id, article_type, is_valid, visibility_criteria_id, is_addition, is_container, is_supplement, uom_group_id) " +
				"VALUES (get_unique_key('ARTICLES'), '" + tag + "', '" + tag + " Water', 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, " + group + ")");
			foreach (string unit in new[] { "'Bottle', 1, 1, " + group, "'Crate', 6, 0, " + group, "'Other', 1, 1, " + (group + 1) }) // the last of another group
				AdminTestHost.Execute("INSERT INTO uom_units (id, display_description, factor, is_default, uom_group_id) VALUES (get_unique_key('UOM_UNITS'), " + unit + ")");
			int article = Convert.ToInt32(AdminTestHost.Scalar("SELECT id FROM articles WHERE code = '" + tag + "'"));
			try
			{
				WithForm<PriceModificationsForm>((host, mainForm, form) =>
				{
					var grid = Editor<DbGrid>(form, "grdArticlePriceModifications");
					GridView view = grid.MainView;
					view.AddNewRow();
					foreach (var cell in new object[] { "MODIFICATION_DATE", DateTime.Today.AddDays(30), "ARTICLE_ID", article, "PRICELEVEL_ID", 1, "NEW_PRICE", 1.80m })
						if (cell is string field)
							view.FocusedColumn = view.Columns[field];
						else
							view.SetRowCellValue(view.FocusedRowHandle, view.FocusedColumn, cell);
					view.FocusedColumn = view.Columns["UOM_UNIT_ID"]; // the Unit of measure column entered
					Type(grid, "{F2}");
					var units = (ImageComboBoxEdit)view.ActiveEditor;
					Assert.Equal(new[] { "Bottle", "Crate" }, units.Properties.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Select(i => i.Description));
					units.SelectedIndex = 1;
					Type(units, "{ENTER}");
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.Equal("Crate 1.8", AdminTestHost.Scalar("SELECT u.display_description || ' ' || CAST(CAST(m.new_price AS numeric(5,1)) AS varchar) FROM price_modifications m JOIN uom_units u ON u.id = m.uom_unit_id WHERE m.article_id = " + article));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM price_modifications WHERE article_id = " + article);
				AdminTestHost.Execute("DELETE FROM uom_units WHERE uom_group_id IN (" + group + ", " + (group + 1) + ")");
				AdminTestHost.Execute("DELETE FROM articles WHERE id = " + article);
			}
		}

		[Fact]
		public void AnArticlesPricesTypedInEachUnitTabAreStoredWithTheirUnitsAndShownAgain()
		{
			string tag = "V" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			int group = 900000 + new Random(Guid.NewGuid().GetHashCode()).Next(99999);
			AdminTestHost.Connect();
			AdminTestHost.Execute("INSERT INTO uom_groups (id, code, description) VALUES (" + group + ", '" + tag + "', 'Bottles')");
			foreach (string unit in new[] { "'Small', 1, 1", "'Large', 2, 0" })
				AdminTestHost.Execute("INSERT INTO uom_units (id, description, display_description, factor, is_default, uom_group_id) VALUES (get_unique_key('UOM_UNITS'), " + unit.Split(',')[0] + ", " + unit + ", " + group + ")");
			AdminTestHost.Execute("INSERT INTO articles (id, code, description, group_a_id, vat1_id, vat2_id, vat3_id, vat4_id, measure_unit_id, article_type, is_valid, visibility_criteria_id, is_addition, is_container, is_supplement, uom_group_id) " +
				"VALUES (get_unique_key('ARTICLES'), '" + tag + "', '" + tag + " Salad', 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, " + group + ")");
			AdminTestHost.Execute("INSERT INTO prices (id, article_id, pricelevel_id, uom_unit_id, price) SELECT get_unique_key('PRICES'), a.id, 1, u.id, 1 FROM articles a, uom_units u WHERE a.code = '" + tag + "' AND u.uom_group_id = " + group + " AND u.is_default = 1");
			try
			{
				WithForm<ArticlesForm>((host, mainForm, form) =>
				{
					var units = Editor<XtraTabControl>(form, "tabPriceGrids");
					Func<DbGrid[]> grids = () => units.TabPages.Select(p => p.Controls.OfType<DbGrid>().Single()).ToArray();
					Type(Editor<DbMultiLanguageEdit>(form, "medDescription"), tag);
					Click(mainForm, "Search");
					Editor<XtraTabControl>(form, "tabControl").SelectedTabPage = Editor<XtraTabPage>(form, "tabPrices");
					Assert.Equal(new[] { "Small", "Large" }, units.TabPages.Select(p => p.Text));
					foreach (var price in new[] { Tuple.Create(0, "1.50"), Tuple.Create(1, "2.80") })
					{
						units.SelectedTabPageIndex = price.Item1;
						DbGrid grid = grids()[price.Item1];
						grid.MainView.FocusedRowHandle = 0;
						grid.MainView.FocusedColumn = grid.MainView.Columns["PRICE"];
						Type(grid, "{F2}");
						Type(grid.MainView.ActiveEditor, price.Item2);
						Type(grid.MainView.ActiveEditor, "{ENTER}");
					}
					Func<object> stored = () => AdminTestHost.Scalar("SELECT string_agg(u.description || ' ' || CAST(CAST(p.price AS numeric(5,2)) AS varchar), ' ' ORDER BY u.factor) FROM prices p JOIN uom_units u ON u.id = p.uom_unit_id JOIN articles a ON a.id = p.article_id WHERE a.code = '" + tag + "'");
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.Equal("Small 1.50 Large 2.80", stored());
					Click(mainForm, "Clear");
					Assert.Empty(host.Messages); // no "The data was modified"
					Editor<XtraTabControl>(form, "tabControl").SelectedTabPageIndex = 0;
					Type(Editor<DbMultiLanguageEdit>(form, "medDescription"), tag);
					Click(mainForm, "Search");
					Func<int, decimal[]> shown = i => Enumerable.Range(0, grids()[i].MainView.DataRowCount).Select(h => Convert.ToDecimal(grids()[i].MainView.GetRowCellValue(h, "PRICE"))).ToArray();
					Assert.Equal(new[] { 1.50m }, shown(0));
					Assert.Equal(new[] { 2.80m }, shown(1));
					Click(mainForm, "Update"); // stores again what the tabs show
					Assert.Equal("Small 1.50 Large 2.80", stored());
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM prices WHERE article_id IN (SELECT id FROM articles WHERE code = '" + tag + "')");
				AdminTestHost.Execute("DELETE FROM articles WHERE code = '" + tag + "'");
				AdminTestHost.Execute("DELETE FROM uom_units WHERE uom_group_id = " + group);
				AdminTestHost.Execute("DELETE FROM uom_groups WHERE id = " + group);
			}
		}

		[Fact]
		public void ANewComplexFilterWithAGroupIsStored()
		{
			string code = "F" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			try
			{
				WithForm<PromoItemsComplexFiltersForm>((host, mainForm, form) =>
				{
					Click(mainForm, "Insert");
					Type(Editor<DbTextEdit>(form, "edCode"), code);
					Type(Editor<DbMultiLanguageEdit>(form, "edDescription"), "Drinks filter");
					Editor<DbComboBox>(form, "cbPromoItemComplexFilterType").EditValue = 1; // Groups
					Type(Editor<DbSearchComboBox>(form, "cbGroupA").Controls.OfType<DbTextEdit>().Single(), "1"); // Drinks
					Editor<DbTextEdit>(form, "edCode").Focus();
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.Equal(1, Convert.ToInt32(AdminTestHost.Scalar("SELECT group_a_id FROM promo_items_complex_filter WHERE code = '" + code + "'")));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM promo_items_complex_filter WHERE code = '" + code + "'");
			}
		}

		[Fact]
		public void TheSeedCustomersCardBalancesAreRecalculated()
		{
			AdminTestHost.Run(host =>
			{
				var mainForm = host.LoggedInMainForm();
				var form = AdminTestHost.Show<RecalcBalanceForm>(mainForm); // Tasks > Recalculate Card Balances
				AdminTestHost.Control<DateEdit>(form, "edFromDate").DateTime = new DateTime(2000, 1, 1);
				AdminTestHost.Control<CheckEdit>(form, "chkPrepayment").Checked = true;
				AdminTestHost.Control<SimpleButton>(form, "btnExecute").PerformClick();
				Application.DoEvents();
				Assert.Equal(new[] { "Operation successfully completed" }, host.Messages);
				var results = AdminTestHost.Control<ListBoxControl>(form, "lbResults").Items.Cast<object>().Select(i => i.ToString()).ToList();
				Assert.Contains("Updating customer 200 - Customer 2", results);
				Assert.Contains("Old prepay cash balance:    25.000", results);
				mainForm.Dispose();
				return 0;
			}, new[] { "1", "1234" });
		}

		[Fact]
		public void ACommaTypedInACustomersNameStaysAComma()
		{
			int code = 30000000 + new Random(Guid.NewGuid().GetHashCode()).Next(9999999);
			try
			{
				WithForm<CustomersForm>((host, mainForm, form) =>
				{
					Click(mainForm, "Insert");
					Type(Editor<DbTextEdit>(form, "edCode"), code.ToString());
					Type(Editor<DbTextEdit>(form, "edCardNum"), code.ToString());
					Globals.HelpFile = "QUAVORIX.Admin.en.chm"; // as the Admin's login sets it
					// Keys of the X keyboard (X key codes, the scan codes plus 8): d o e , space j o h n
					Editor<DbTextEdit>(form, "edLastName").Focus();
					IntPtr display = XOpenDisplay(IntPtr.Zero);
					foreach (uint key in new uint[] { 40, 32, 26, 59, 65, 44, 32, 43, 57 })
					{
						XTestFakeKeyEvent(display, key, true, UIntPtr.Zero);
						XTestFakeKeyEvent(display, key, false, UIntPtr.Zero);
					}
					XCloseDisplay(display);
					for (int i = 0; i < 20; i++)
					{
						System.Threading.Thread.Sleep(50);
						Application.DoEvents();
					}
					Assert.Equal("doe, john", Editor<DbTextEdit>(form, "edLastName").Text);
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.Equal("doe, john", AdminTestHost.Scalar("SELECT description FROM customers WHERE code = '" + code + "'"));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM customers WHERE code = '" + code + "'");
			}
		}

		[Fact]
		public void AnRTTillUpdatesTimesAreShownInTheirColumnsFormat()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM rt_tills_upd");
			AdminTestHost.Execute("INSERT INTO closings (id, till_id, shop_id, closing_level, closing_date, fiscal_printer_serial_num) VALUES (98903, 1, 1, 1, now(), 'SN98903')");
			AdminTestHost.Execute("INSERT INTO rt_tills_upd (id, till_id, upd_date, upd_start, upd_end) VALUES (98903, 1, DATE '2030-01-01', '510', '600')"); // minutes
			string times = null;
			var problems = AdminPluginFormsTests.WithPlugins(mainForm =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "RTUpdateTIllForm").PerformClick(); // RT > RT Update Till
				Application.DoEvents();
				var form = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "RTUpdateTIllForm");
				var view = (GridView)AdminTestHost.Control<DevExpress.XtraGrid.GridControl>(form, "grdUpdateTill").MainView;
				times = view.GetRowCellDisplayText(0, "rtu_start") + " " + view.GetRowCellDisplayText(0, "rtu_end"); // the columns' HH:mm
			}, "Plugin.EpsonFP90IIIRT.Admin.dll");
			AdminTestHost.Execute("DELETE FROM rt_tills_upd WHERE id = 98903");
			AdminTestHost.Execute("DELETE FROM closings WHERE id = 98903");
			Assert.Empty(problems);
			Assert.Equal("08:30 10:00", times);
		}

		[Fact]
		public void ACodeTypedIntoAScheduledServicesLookupCellStoresItsGroup()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("INSERT INTO report_ss_recip_groups (id, code, description) VALUES (98904, 'R98904', 'Recipients')");
			try
			{
				WithForm<ReportSchedulingDefinitionsForm>((host, mainForm, form) =>
				{
					var grid = Editor<DbGrid>(form, "grdServices");
					GridView view = grid.MainView;
					view.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
					view.FocusedColumn = view.Columns["RECIP_GROUP_ID"];
					Type(grid, "{F2}");
					Type(view.ActiveEditor, "R98904");
					Assert.True(view.PostEditor()); // as leaving the cell does
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.Equal(1, Convert.ToInt32(AdminTestHost.Scalar("SELECT COUNT(*) FROM report_scheduling_services WHERE recip_group_id = 98904")));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM report_scheduling_services WHERE recip_group_id = 98904");
				AdminTestHost.Execute("DELETE FROM report_ss_recip_groups WHERE id = 98904");
			}
		}
		/// <summary>
		/// A left click at the control's point, as the X server gives it: the pointer moves there,
		/// the button goes down and up; the events wait for the message loop.
		/// </summary>
		private static void XClick(Control control, Point at)
		{
			Point p = control.PointToScreen(at);
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			XTestFakeMotionEvent(display, -1, p.X, p.Y, UIntPtr.Zero);
			XTestFakeButtonEvent(display, 1, true, UIntPtr.Zero);
			XTestFakeButtonEvent(display, 1, false, UIntPtr.Zero);
			XCloseDisplay(display);
		}

		[Fact]
		public void TheLastTickBeforeConfirmInAnAbcsSelectArticlesCounts()
		{
			WithForm<AbcForm>((host, mainForm, form) =>
			{
				Click(mainForm, "Insert");
				form.dbController.GetDbControls().First(c => c.DbFieldName == "VISIBILITY_CRITERIA_ID").DbValue = 1;
				int step = 0;
				object unticked = null;
				bool editorOpen = false;
				// Select articles: searched, all ticked, the third unticked by a click on its box, and Confirm clicked at once.
				AdminTestHost.Claim = f =>
				{
					if (!(f is ItemSelectionForm))
						return false;
					var rows = AdminTestHost.AllControls(AdminTestHost.Control<DbGrid>(f, "grdArticles")).OfType<DataGridView>().Single();
					var view = AdminTestHost.Control<DbGrid>(f, "grdArticles").MainView;
					if (step == 0)
					{
						AdminTestHost.Control<SimpleButton>(f, "btnSelectArticles").PerformClick();
						AdminTestHost.Control<CheckBox>(f, "chkSelectAll").Checked = true;
						Rectangle box = rows.GetCellDisplayRectangle(rows.Columns.Cast<DataGridViewColumn>().Single(c => ((DevExpress.XtraGrid.Columns.GridColumn)c.Tag).FieldName == "SELECTED").Index, 2, false);
						XClick(rows, new Point(box.X + box.Width / 2, box.Y + box.Height / 2));
					}
					else if (step == 1)
					{
						unticked = view.GetDataRow(2)["ARTICLE_ID"];
						editorOpen = view.ActiveEditor != null;
						var confirm = AdminTestHost.Control<SimpleButton>(f, "btnConfirm");
						XClick(confirm, new Point(confirm.Width / 2, confirm.Height / 2));
					}
					step++;
					return true;
				};
				try
				{
					AdminTestHost.Control<SimpleButton>(form, "btnSelectArticles").PerformClick();
				}
				finally { AdminTestHost.Claim = null; }
				Assert.True(editorOpen);
				Assert.Empty(host.Messages);
				var added = DbController.Records(Editor<DbGrid>(form, "grdAbcItems").DataSource).Select(r => Convert.ToInt32(r["data_id"])).OrderBy(i => i);
				var wanted = Enumerable.Range(1, 6).Where(i => i != Convert.ToInt32(unticked));
				Assert.Equal(wanted, added);
			});
		}

		[Fact]
		public void AShopVisibilityRowTypedAndCopiedToItsShopTypeIsStoredWithItsCopy()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("INSERT INTO shops (id, code, description) VALUES (9202, 9202, 'Shop 2')");
			AdminTestHost.Execute("INSERT INTO shop_types (id, code, description) VALUES (9202, '9202', 'Type')");
			AdminTestHost.Execute("INSERT INTO shops_shop_types (id, shop_id, shop_type_id) VALUES (9202, 1, 9202), (9203, 9202, 9202)");
			try
			{
				WithForm<ArticlesForm>((host, mainForm, form) =>
				{
					Type(Editor<DbMultiLanguageEdit>(form, "medDescription"), "Water");
					Click(mainForm, "Search");
					Editor<XtraTabControl>(form, "tabControl").SelectedTabPage = Editor<XtraTabPage>(form, "ArticlesFormPage");
					var grid = Editor<DbGrid>(form, "gdShopVisibility");
					// Shop 1, visible and visible for take-away, typed into the new row as picked in the cells' popups.
					foreach (var cell in new[] { Tuple.Create("SHOP_ID", 1), Tuple.Create("VISIBLE_TO_APP", 0), Tuple.Create("VISIBLE_TO_APP_TA", 0) })
					{
						Type(grid, "{F2}");
						Assert.Equal(cell.Item1, grid.MainView.FocusedColumn.FieldName);
						grid.MainView.ActiveEditor.EditValue = cell.Item2;
						if (cell.Item1 != "VISIBLE_TO_APP_TA")
							Type(grid.MainView.ActiveEditor, "{TAB}");
					}
					AdminTestHost.Claim = f => f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) is string text && text.StartsWith("Add or modify") && (f.DialogResult = DialogResult.Yes) == DialogResult.Yes;
					try
					{
						var link = Editor<LinkLabel>(form, "llCopyToAllShops");
						XClick(link, new Point(5, link.Height / 2)); // the focus leaves the grid for the link
						for (int i = 0; i < 30 && !host.Messages.Any(); i++) { System.Threading.Thread.Sleep(100); Application.DoEvents(); }
					}
					finally { AdminTestHost.Claim = null; }
					Assert.Equal(new[] { "Remember to Update to apply modifications" }, host.Messages);
					host.Messages.Clear();
					Click(mainForm, "Update");
					Assert.Empty(host.Messages);
					Assert.Equal(new[] { "1|0|0", "9202|0|0" }, DbController.Records(Globals.SelectTable("SELECT shop_id, visible_to_app, visible_to_app_ta FROM app_art_per_shop_visible WHERE article_id = 1 ORDER BY shop_id")).Select(r => r["shop_id"] + "|" + r["visible_to_app"] + "|" + r["visible_to_app_ta"]));
				});
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM app_art_per_shop_visible WHERE article_id = 1");
				AdminTestHost.Execute("DELETE FROM shops_shop_types WHERE shop_type_id = 9202");
				AdminTestHost.Execute("DELETE FROM shop_types WHERE id = 9202");
				AdminTestHost.Execute("DELETE FROM shops WHERE id = 9202");
			}
		}

		[Fact]
		public void ATableIsDraggedInHallDesignAsSoonAsTheFormOpens()
		{
			try
			{
				WithForm<HallDesignForm>((host, mainForm, form) =>
				{
					host.Messages.RemoveAll(m => m.Contains("suspended transactions")); // the designer's warning on opening
					var hall = Editor<Panel>(form, "pnlHallDesign");
					// The seed's table at 100,100 (64 x 64): pressed in its middle, dragged (the drag starts past the drag box) by 50,40 and released.
					foreach (var step in new[] { Tuple.Create("OnMouseDown", 132, 132), Tuple.Create("OnMouseMove", 140, 140), Tuple.Create("OnMouseMove", 190, 180), Tuple.Create("OnMouseUp", 190, 180) })
					{
						Cursor.Position = hall.PointToScreen(new Point(step.Item2, step.Item3)); // where the designer reads the pointer
						typeof(Control).GetMethod(step.Item1, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(hall, new object[] { new MouseEventArgs(MouseButtons.Left, step.Item1 == "OnMouseMove" ? 0 : 1, step.Item2, step.Item3, 0) });
						Application.DoEvents();
					}
					Assert.True(form.ActionUpdate(), string.Join(" | ", host.Messages));
					Assert.Equal("150 140", AdminTestHost.Scalar("SELECT position_x || ' ' || position_y FROM tables_elements WHERE table_id = 1"));
				});
			}
			finally
			{
				AdminTestHost.Execute("UPDATE tables_elements SET position_x = 100, position_y = 100 WHERE table_id = 1");
			}
		}
	}
}
#endif
