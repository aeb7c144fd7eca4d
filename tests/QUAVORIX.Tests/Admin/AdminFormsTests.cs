// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using Xunit;
using Xunit.Abstractions;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// Every form the main window registers (a ribbon button of Admin.CreateMainForm) opens after
	/// operator 1 logged in: its button shows it (a data form inside the main window, another form
	/// in its own window), it loads without an exception or message, and it closes.
	/// </summary>
	public class AdminFormsTests
	{
		private readonly ITestOutputHelper output;

		public AdminFormsTests(ITestOutputHelper output)
		{
			this.output = output;
		}

		[Fact]
		public void EveryRibbonFormOpens()
		{
			var failures = AdminTestHost.Run(host =>
			{
				var errors = new List<Exception>();
				Application.ThreadException += (sender, e) => errors.Add(e.Exception);
				var mainForm = host.LoggedInMainForm();
				var result = new List<string>();
				foreach (BarButtonItem button in mainForm.rcMain.Items.OfType<BarButtonItem>().Where(b => b.Tag is Type).ToList())
				{
					var formType = (Type)button.Tag;
					int before = result.Count;
					host.Messages.Clear();
					errors.Clear();
					Form form = null;
					try
					{
						if (typeof(FormBase).IsAssignableFrom(formType))
						{
							button.PerformClick();
							form = mainForm.MdiChildren.FirstOrDefault(f => f.GetType() == formType);
						}
						else
						{
							// Opened as its button does, but not modal: the driver would close a modal one.
							form = (Form)Activator.CreateInstance(formType);
							Globals.NonMDIFormInitialized(form);
							form.Show(mainForm);
						}
						Application.DoEvents();
						if (form == null || !form.Visible)
							result.Add(formType.Name + ": not shown");
						form?.Close();
						Application.DoEvents();
						if (form != null && !form.IsDisposed)
							form.Dispose();
					}
					catch (Exception ex)
					{
						errors.Add(ex);
					}
					foreach (Exception ex in errors)
						result.Add(formType.Name + ": " + (ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex).ToString().Split('\n').Take(12).Aggregate((a, b) => a + " | " + b.Trim()));
					// A form that rightly refuses (no halls; operator 1's profile lacks the
					// permission or access level) says so and does not show.
					if (host.Messages.Any(m => m.Contains("No halls defined") || m.Contains("No Permission") || m.Contains("do not have the permission")))
						result.RemoveAll(r => r == formType.Name + ": not shown");
					// The hall designer warns at every opening to change halls outside service hours.
					foreach (string message in host.Messages.Where(m => !m.Contains("No halls defined") && !m.Contains("No Permission") && !m.Contains("do not have the permission") && !m.StartsWith("WARNING!!!.\nPerform the change of Halls")))
						result.Add(formType.Name + ": message " + message);
					Console.WriteLine(result.Count == before ? formType.Name + ": ok" : string.Join(Environment.NewLine, result.Skip(before)));
				}
				mainForm.Dispose();
				return result;
			}, new[] { "1", "1234" });

			foreach (string failure in failures)
				output.WriteLine(failure);
			Assert.Empty(failures);
		}

		/// <summary>
		/// The Articles form's VAT 2 and VAT 4 boxes stand in the VATs group beside VAT 1 and VAT 3,
		/// as wide as they are, where a user can pick them; every VAT list names a rate by its code
		/// and description.
		/// </summary>
		[Fact]
		public void ArticlesVatBoxesStandInTheirGroupAndNameTheRates()
		{
			var seen = AdminTestHost.Run(host =>
			{
				var mainForm = host.LoggedInMainForm();
				var form = AdminTestHost.Open<ArticlesForm>(mainForm);
				var result = new[] { "edVat1", "edVat2", "edVat3", "edVat4" }.Select(name => AdminTestHost.Control<DbComboBox>(form, name))
					.Select(c => c.Name + " " + (c.Parent.ClientRectangle.Contains(c.Bounds) && c.Width > 100) + " " + string.Join(",", c.Properties.Items.OfType<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Select(i => i.Description))).ToList();
				mainForm.Dispose();
				return result;
			}, new[] { "1", "1234" });
			foreach (string name in new[] { "edVat1", "edVat2", "edVat3", "edVat4" })
				Assert.Contains(seen, s => s.StartsWith(name + " True ") && s.Contains("1 VAT 22%") && s.Contains("2 VAT 10%"));
		}
	}
}
#endif
