// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.Debug.Delegates;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// An error a form lets through reaches the Admin's thread exception handler; under Mono the
	/// handler gets no sender (no thread): the error is still traced (and shown), and the handler
	/// does not fail itself.
	/// </summary>
	public class AdminThreadExceptionTests
	{
		[Fact]
		public void AnErrorWithoutSenderIsTraced()
		{
			Exception logged = null;
			EventHandler<ExceptionLoggedEventArgs> caught = (sender, e) => logged = e.Exception;
			Trace.ExceptionLogged += caught;
			try
			{
				var error = new InvalidOperationException("a form's error");
				new Admin.Admin(false).OnThreadException(null, new ThreadExceptionEventArgs(error));
				Assert.Same(error, logged);
			}
			finally
			{
				Trace.ExceptionLogged -= caught;
			}
		}

		/// <summary>
		/// A report's preview exported to a folder that does not exist, the export chosen by keys
		/// (Mono runs that outside the dispatch that hands errors to the handler): the error reaches
		/// the handler, it does not end the message loop.
		/// </summary>
		[Fact]
		public void AnExportErrorChosenByKeysReachesTheHandler()
		{
			Exception logged = null;
			EventHandler<ExceptionLoggedEventArgs> caught = (sender, e) => logged = e.Exception;
			ThreadExceptionEventHandler handler = new Admin.Admin(false).OnThreadException;
			string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Report.pdf");
			EventHandler save = (sender, e) =>
			{
				// The save dialog: the folder typed as the file's, then Save.
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
				Button button = dialog?.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<Button>().FirstOrDefault(b => b.Text == "Save");
				if (button == null)
					return;
				dialog.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<ComboBox>().First(c => c.Text.EndsWith(".pdf")).Text = missing;
				button.PerformClick();
			};
			// Mono's save dialog refuses any name while the folder it shows (the desktop, when the
			// folder of its last use is gone) does not exist: on a new machine there is none.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
			Trace.ExceptionLogged += caught;
			Application.ThreadException += handler;
			Application.Idle += save;
			try
			{
				new XtraReport().ShowPreview();
				Form preview = Application.OpenForms.Cast<Form>().Last();
				ToolStripDropDownButton export = preview.Controls.OfType<ToolStrip>().First().Items.OfType<ToolStripDropDownButton>().First();
				export.ShowDropDown();
				export.DropDown.Items[0].Select();
				typeof(ToolStripDropDown).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(export.DropDown, new object[] { Keys.Enter });
				preview.Close();
				Assert.IsType<DirectoryNotFoundException>(logged);
			}
			finally
			{
				Application.Idle -= save;
				Application.ThreadException -= handler;
				Trace.ExceptionLogged -= caught;
			}
		}
	}
}
#endif
