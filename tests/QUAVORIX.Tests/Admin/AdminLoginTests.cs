// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Linq;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// The Admin's login (Admin.Login, through its login form) on the seeded central database:
	/// operator 1 with password 1234 and ADMINACCESS, and two operators made here: 901 locked
	/// (enabled 0) and 902 whose profile has ADMINACCESS 0.
	/// </summary>
	public class AdminLoginTests : IDisposable
	{
		public AdminLoginTests()
		{
			AdminTestHost.Connect();
			Cleanup();
			AdminTestHost.Execute("INSERT INTO permission_profiles (id, code, description, access_level, visibility_criteria_id) VALUES (901, 901, 'No Admin', 0, 1)");
			AdminTestHost.Execute("INSERT INTO admin_permissions (id, permission_profile_id, function_name, permission) VALUES (901, 901, 'ADMINACCESS', 0)");
			AdminTestHost.Execute("INSERT INTO operators (id, code, description, passwd, permission_profile_id, enabled, language, visibility_criteria_id) VALUES (901, 901, 'Locked', '" + Encryption.ComputeHash("1234", 901, Algorithm.SHA256) + "', 1, 0, 25966, 1)");
			AdminTestHost.Execute("INSERT INTO operators (id, code, description, passwd, permission_profile_id, enabled, language, visibility_criteria_id) VALUES (902, 902, 'No Admin', '" + Encryption.ComputeHash("1234", 902, Algorithm.SHA256) + "', 901, 1, 25966, 1)");
		}

		public void Dispose()
		{
			Cleanup();
		}

		private static void Cleanup()
		{
			AdminTestHost.Execute("DELETE FROM operators WHERE id IN (901, 902)");
			AdminTestHost.Execute("DELETE FROM admin_permissions WHERE id = 901");
			AdminTestHost.Execute("DELETE FROM permission_profiles WHERE id = 901");
		}

		[Fact]
		public void GoodPasswordLogsIn()
		{
			var result = AdminTestHost.Run(host => new { LoggedIn = host.Admin.Login(false), Operator = Globals.Operator?.ID, host.Messages }, new[] { "1", "1234" });

			Assert.True(result.LoggedIn);
			Assert.Equal(1, result.Operator);
		}

		[Fact]
		public void WrongPasswordIsRefused()
		{
			var result = AdminTestHost.Run(host => new { LoggedIn = host.Admin.Login(false), host.Messages }, new[] { "1", "4321" });

			Assert.False(result.LoggedIn);
			Assert.Contains(result.Messages, m => m.Contains("Invalid Username / Password"));
		}

		[Fact]
		public void LockedOperatorIsRefused()
		{
			var result = AdminTestHost.Run(host => new { LoggedIn = host.Admin.Login(false), host.Messages }, new[] { "901", "1234" });

			Assert.False(result.LoggedIn);
			Assert.Contains(result.Messages, m => m.Contains("This operator is locked"));
		}

		[Fact]
		public void OperatorWithoutAdminAccessIsRefused()
		{
			var result = AdminTestHost.Run(host => new { LoggedIn = host.Admin.Login(false), host.Messages }, new[] { "902", "1234" });

			Assert.False(result.LoggedIn);
			Assert.Contains(result.Messages, m => m.Contains("You aren't allowed to use QUAVORIX Admin"));
		}

		/// <summary>
		/// Operator 1's quick access entry and minimized ribbon, written as the main window's closing
		/// writes them, are read back after the login of the next start.
		/// </summary>
		[Fact]
		public void OperatorSettingsComeBackAtTheNextLogin()
		{
			try
			{
				foreach (bool again in new[] { false, true })
				{
					var settings = AdminTestHost.Run(host =>
					{
						var rcMain = host.MainForm.rcMain;
						host.Admin.AddForm(typeof(QUAVORIX.Admin.VatsForm), true);
						QUAVORIX.Admin.Admin.ConfigParameters = new ConfigurationParameters(); // as a new start has it
						Assert.True(host.Admin.Login(false));
						QUAVORIX.Admin.Admin.ConfigParameters.ReadUserParameters(rcMain);
						var read = new { rcMain.Minimized, Toolbar = rcMain.Toolbar.ItemLinks.Cast<DevExpress.XtraBars.BarItemLink>().Select(l => l.Item.Name).ToList() };
						rcMain.Toolbar.ItemLinks.Add(rcMain.Items["VatsForm"]);
						rcMain.Minimized = true;
						QUAVORIX.Admin.Admin.ConfigParameters.WriteUserParameters(rcMain);
						return read;
					}, new[] { "1", "1234" });

					Assert.Equal(again, settings.Minimized);
					Assert.Equal(again ? new[] { "VatsForm" } : new string[0], settings.Toolbar);
				}
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM user_admin_parameters WHERE operator_id = 1");
			}
		}
	}
}
#endif
