using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;

namespace QUAVORIX.Tests.Till
{
	/// <summary>
	/// The till program (045) as its Main starts it, in this process: the built program folder copied
	/// under a data root of its own, whose ini names the front-end server fixture, shop 1, till 1 and
	/// the TEST printer and drawer; Main (Coordinator.InitializeApplication, then the message loop) on
	/// a thread of its own. The test works the forms as the operator does; message boxes are answered
	/// with their first button and their texts kept.
	/// </summary>
	public sealed class CoordinatorFixture : IDisposable
	{
		public readonly FrontEndServerFixture Server = new FrontEndServerFixture();
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "quavorix-tillexe-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
		public readonly List<string> Messages = new List<string>();
		public BLogic BL { get; private set; }
		private readonly Thread _ui, _operator;
		private volatile bool _stopped;

		public CoordinatorFixture()
		{
			string bin = Path.Combine(Folder, "bin", "Debug");
			CopyFolder(FindTill(), bin);
			File.WriteAllText(Folder + "QUAVORIX.FrontEnd.ini", "SERVER " + Server.JsonConnection +
				"\r\nSHOP 1\r\nTILL 1\r\nPRINTER Type=TEST\r\nDRAWER Type=TEST Drawers=1\r\n");
			ForgetServerAddress();
			// The program's Main, run in this test domain as the entry assembly (the till reads its
			// folder and its plug-ins from there), on a thread of its own.
			Exception failure = null;
			_ui = new Thread(() =>
			{
				try { AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(bin, "QUAVORIX.FrontEnd.exe")); }
				catch (Exception ex) { failure = ex; }
			}) { IsBackground = true };
			_ui.SetApartmentState(ApartmentState.STA);
			_operator = new Thread(AnswerMessageBoxes) { IsBackground = true };
			_ui.Start();
			_operator.Start();
			Form logo = WaitFor(() => _ui.IsAlive ? OpenForm("LogoForm") : throw new InvalidOperationException("The till ended"), "logo form", 180);
			object coordinator = ((Delegate)logo.GetType().GetField("Event", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logo)).Target;
			BL = (BLogic)coordinator.GetType().GetField("BL", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(coordinator);
			WaitFor(() => BL.InitializeApplicationInProgress || !_ui.IsAlive ? null : logo, "till started", 180);
			if (!_ui.IsAlive)
				throw new InvalidOperationException("The till did not start:\n" + failure + "\n" + string.Join("\n", Messages) + "\n" + Server.Output);
		}

		/// <summary>
		/// Runs f on the till's user interface thread and returns its result.
		/// </summary>
		public T OnUi<T>(Func<T> f)
		{
			Form form = null;
			for (; form == null; Thread.Sleep(100))
			{
				try { form = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.IsHandleCreated); } catch (InvalidOperationException) { }
			}
			return (T)form.Invoke(f);
		}

		/// <summary>
		/// The visible open form of this type, null when there is none.
		/// </summary>
		public Form OpenForm(string formType)
		{
			return OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == formType));
		}

		/// <summary>
		/// The visible button with this text on the topmost form that has one (or of this form type).
		/// </summary>
		public IButtonControl Button(string text, string formType = null)
		{
			return OnUi(() => Application.OpenForms.Cast<Form>().Reverse()
				.Where(f => f.Visible && (formType == null || f.GetType().Name == formType))
				.SelectMany(f => Controls(f)).OfType<ButtonBase>().FirstOrDefault(b => b.Visible && b.Text == text) as IButtonControl);
		}

		/// <summary>
		/// Presses the button as the operator does, without waiting for what it opens.
		/// </summary>
		public void Press(IButtonControl button)
		{
			var control = (Control)button;
			control.BeginInvoke((Action)button.PerformClick);
		}

		/// <summary>
		/// The first non-null answer of probe within the time; after it null or, when must, a timeout.
		/// </summary>
		public T WaitFor<T>(Func<T> probe, string what, int seconds = 60, bool must = true) where T : class
		{
			for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(250))
			{
				T found = probe();
				if (found != null)
					return found;
			}
			if (!must)
				return null;
			throw new TimeoutException("No " + what + "; messages:\n" + string.Join("\n", Messages));
		}

		private static IEnumerable<Control> Controls(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in Controls(child))
					yield return grandChild;
			}
		}

		private void AnswerMessageBoxes()
		{
			for (; !_stopped; Thread.Sleep(500))
			{
				try
				{
					IButtonControl ok = OnUi(() =>
					{
						Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
						if (box == null)
							return null;
						lock (Messages) Messages.Add(string.Join(" ", Controls(box).OfType<Label>().Select(l => l.Text)));
						return Controls(box).OfType<ButtonBase>().FirstOrDefault(b => b.Visible) as IButtonControl;
					});
					if (ok != null)
					{
						Press(ok);
						Thread.Sleep(1000);
					}
				}
				catch (Exception ex) when (ex is InvalidOperationException || ex is ObjectDisposedException)
				{
				}
			}
		}

		/// <summary>
		/// A till is one a process: its database manager keeps the first server address it is given in a
		/// static field. This till, and one started after it in this process, begin without one.
		/// </summary>
		private static void ForgetServerAddress()
		{
			typeof(DatabaseManager).GetField("connectionParameter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}

		private static string FindTill()
		{
			for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string candidate = Path.Combine(dir.FullName, "045_QUAVORIXFrontEnd", "bin", "Debug");
				if (File.Exists(Path.Combine(candidate, "QUAVORIX.FrontEnd.exe")))
					return candidate;
			}
			throw new FileNotFoundException("QUAVORIX.FrontEnd.exe is not built");
		}

		private static void CopyFolder(string source, string target)
		{
			Directory.CreateDirectory(target);
			foreach (string file in Directory.GetFiles(source))
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
			foreach (string dir in Directory.GetDirectories(source))
				CopyFolder(dir, Path.Combine(target, Path.GetFileName(dir)));
		}

		public void Dispose()
		{
			_stopped = true;
			try
			{
				OnUi(() => { Application.ExitThread(); return 0; });
				_ui.Join(10000);
			}
			finally
			{
				ForgetServerAddress();
				Server.Dispose();
				try { Directory.Delete(Folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
			}
		}
	}
}
