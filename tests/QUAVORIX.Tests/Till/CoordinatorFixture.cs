using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("QUAVORIX.Tests.Till.CoordinatorFixture+LastOrderer", "QUAVORIX.Tests")]

namespace QUAVORIX.Tests.Till
{
	/// <summary>
	/// The till program (045) as it runs: the built program folder copied under a data root of its
	/// own, whose ini names the front-end server fixture, shop 1, till 1, the TEST printer and
	/// drawer, the scale stand-in (0.456 kg on it) and its message service's address; its Main (Coordinator.InitializeApplication, then
	/// the message loop) run in an application domain of its own, where the program is the entry assembly. The Operator there
	/// works the forms as the operator does; it answers message boxes with their first button (or the one
	/// Answer names).
	/// </summary>
	public sealed class CoordinatorFixture : IDisposable
	{
		public readonly FrontEndServerFixture Server = new FrontEndServerFixture();
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "quavorix-tillexe-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
		public readonly Operator Till;

		/// <summary>
		/// The till's message service listens on 127.0.0.2 at this port; the Admin beside it on 127.0.0.1.
		/// </summary>
		public const int P2PPort = 47190;

		/// <summary>
		/// The card terminal the ini names (none listens: without the "eft" licence module the till disables it).
		/// </summary>
		public const int CardTerminalPort = 47191;

		public CoordinatorFixture()
		{
			string bin = Path.Combine(Folder, "bin", "Debug");
			CopyFolder(FindTill(), bin);
			File.WriteAllText(Folder + "QUAVORIX.FrontEnd.ini", "SERVER " + Server.JsonConnection +
				"\r\nSHOP 1\r\nTILL 1\r\nPRINTER Type=TEST\r\nDRAWER Type=TEST Drawers=1\r\n" +
				"PEER2PEER Address=127.0.0.2 BroadcastAddress=127.0.0.1 Port=" + P2PPort + "\r\n" +
				"CREDITCARD_AUTHORIZATION Type=INGENICO Host=127.0.0.1 Port=" + CardTerminalPort + "\r\n" +
				"SCALE Type=\"" + Path.Combine(bin, "DeviceStandIns.dll") + "\" Weight=0.456\r\n");
			AppDomain domain = AppDomain.CreateDomain("till", null, new AppDomainSetup { ApplicationBase = bin });
			Till = (Operator)domain.CreateInstanceFromAndUnwrap(typeof(Operator).Assembly.Location, typeof(Operator).FullName);
			Till.Start(Path.Combine(bin, "QUAVORIX.FrontEnd.exe"));
			WaitFor(() => Till.Started ? "" : null, "till started", 180);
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
			throw new TimeoutException("No " + what + "; messages:\n" + string.Join("\n", Till.Messages) + "\n" + Till.Failure);
		}

		internal static string FindTill()
		{
			for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string candidate = Path.Combine(dir.FullName, "QUAVORIX.FrontEnd", "bin", "Debug");
				if (File.Exists(Path.Combine(candidate, "QUAVORIX.FrontEnd.exe")))
					return candidate;
			}
			throw new FileNotFoundException("QUAVORIX.FrontEnd.exe is not built");
		}

		/// <summary>
		/// Copies the folder; a library the test's folder holds in the same build is linked to the
		/// test's file instead. Under Mono both domains then share it: a reference first resolved after
		/// the till's domain loaded its own copy would otherwise be bound to that copy, a second one
		/// beside the test's (the Admin's types then miss their methods in the test's domain).
		/// </summary>
		internal static void CopyFolder(string source, string target)
		{
			Directory.CreateDirectory(target);
			foreach (string file in Directory.GetFiles(source))
			{
				string mine = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(file));
				if (file.EndsWith(".dll") && File.Exists(mine) && File.ReadAllBytes(mine).SequenceEqual(File.ReadAllBytes(file)))
					System.Diagnostics.Process.Start("ln", "-s \"" + mine + "\" \"" + Path.Combine(target, Path.GetFileName(file)) + "\"").WaitForExit();
				else
					File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
			}
			foreach (string dir in Directory.GetDirectories(source))
				CopyFolder(dir, Path.Combine(target, Path.GetFileName(dir)));
		}

		public void Dispose()
		{
			// The till's domain stays till the end of the run, as its process would: under Mono,
			// unloading it breaks the assemblies the test domain shares with it (so these tests run last).
			Till.Stop();
			Server.Dispose();
			try { Directory.Delete(Folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}

		/// <summary>
		/// Runs the tests on the till program last: under Mono its domain's libraries, in versions of
		/// its own, unsettle the test domain's.
		/// </summary>
		public sealed class LastOrderer : ITestCollectionOrderer
		{
			public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
			{
				return testCollections.OrderBy(c => c.DisplayName.EndsWith(nameof(CoordinatorTests)));
			}
		}

		/// <summary>
		/// Lives in the till's domain: runs its Main on a thread of its own and works its open forms.
		/// </summary>
		public sealed class Operator : MarshalByRefObject
		{
			private readonly List<string> _messages = new List<string>();
			private static Thread _main;
			private Thread _answering;
			private Transaction _sale;
			public string Failure;

			public override object InitializeLifetimeService() => null;

			public void Start(string exe)
			{
				_main = new Thread(() =>
				{
					try { AppDomain.CurrentDomain.ExecuteAssembly(exe); }
					catch (Exception ex) { Failure = ex.ToString(); }
				}) { IsBackground = true };
				_main.SetApartmentState(ApartmentState.STA);
				_main.Start();
				_answering = new Thread(AnswerMessageBoxes) { IsBackground = true };
				_answering.Start();
			}

			/// <summary>
			/// Ends the till's message loop (under Mono Application.ExitThread disposes its forms) and
			/// waits for its Main: with its Main still in Application.Run, the test process stayed after
			/// its results. Then ends what the till's process would end with it, its message service's
			/// listeners and its timers, and the box answerer: left running in this domain, they were
			/// among the threads Mono aborts at the process's exit.
			/// </summary>
			public void Stop()
			{
				BLogic bl = BL;
				OnUi(() => { Application.ExitThread(); return true; });
				_main.Join(TimeSpan.FromSeconds(30));
				bl.MSP.Stop();
				bl.Dispose();
				_answering.Join();
			}

			public string[] Messages
			{
				get { lock (_messages) return _messages.ToArray(); }
			}

			/// <summary>
			/// The coordinator that handles the logo form's events.
			/// </summary>
			private object Coordinator
			{
				get
				{
					Form logo = OpenForm("LogoForm", false);
					return logo == null ? null : ((Delegate)logo.GetType().GetField("Event", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logo))?.Target;
				}
			}

			/// <summary>
			/// The business logic, from the coordinator.
			/// </summary>
			private BLogic BL
			{
				get
				{
					object coordinator = Coordinator;
					return (BLogic)coordinator?.GetType().GetField("BL", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(coordinator);
				}
			}

			public bool Started
			{
				get
				{
					if (!_main.IsAlive)
						throw new InvalidOperationException("The till ended:\n" + string.Join("\n", Messages) + "\n" + Failure);
					return BL?.InitializeApplicationInProgress == false;
				}
			}

			public bool LoggedIn => BL.CurrentOperator != null;

			public bool Showing(string formType) => OpenForm(formType, true) != null;

			/// <summary>
			/// Hands the barcode to the till's device manager from a thread of its own, as a barcode
			/// reader of the ini does.
			/// </summary>
			public void Scan(string barcode)
			{
				object coordinator = Coordinator;
				object devices = coordinator.GetType().GetField("DM", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(coordinator);
				MethodInfo read = devices.GetType().GetMethod("BarcodeEvent", BindingFlags.Instance | BindingFlags.NonPublic);
				ThreadPool.QueueUserWorkItem(_ => read.Invoke(devices, new object[] { new QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeInfo(barcode) }));
			}

			/// <summary>
			/// The button text the next message box is answered with (else its first button).
			/// </summary>
			public string Answer;

			/// <summary>
			/// The current transaction's articles not voided, as "quantity description".
			/// </summary>
			public string[] Lines => BL.CurrentTransaction.GetTransactionItems<TransArticle>(false).Where(a => !a.Deleted)
				.Select(a => a.GetSafeQuantity(BL).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " " + a.Data.Description).ToArray();

			/// <summary>
			/// Taps the selling list's line of this article, as the list reports a tap to the sales form.
			/// </summary>
			public bool TapLine(string description)
			{
				TransArticle line = BL.CurrentTransaction.GetTransactionItems<TransArticle>(false).FirstOrDefault(a => !a.Deleted && a.Data.Description == description);
				Form sales = OpenForm("TouchKeyboardForm", true);
				if (line == null || sales == null)
					return false;
				var item = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PosListBoxItem(line.TillID, line.ItemID, 0, false);
				sales.BeginInvoke((Action)(() => sales.GetType().GetMethod("ListClick").Invoke(sales, new object[] { null, item })));
				return true;
			}

			/// <summary>
			/// Taps the first row of the open drawer count's list of this name (as lbCheques) as the
			/// operator does, without waiting for what it opens; false when there is no such row.
			/// </summary>
			public bool TapDrawerRow(string list)
			{
				Form drawer = OpenForm("DrawerContentsForm", true);
				object listBox = drawer?.GetType().GetField(list, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(drawer);
				object row = listBox == null ? null : OnUi(() => (int)listBox.GetType().GetProperty("Count").GetValue(listBox) > 0 ? listBox.GetType().GetProperty("Item", new[] { typeof(int) }).GetValue(listBox, new object[] { 0 }) : null);
				if (row == null)
					return false;
				drawer.BeginInvoke((Action)(() => drawer.GetType().GetMethod(list + "_ListClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(drawer, new[] { row })));
				return true;
			}

			/// <summary>
			/// The classes of the plug-ins the till loaded at its start.
			/// </summary>
			public string[] Plugins => BL.PM.ActivePlugins.Select(p => p.Interface.GetType().FullName).ToArray();

			/// <summary>
			/// Hands an ini line the till does not know to its plug-ins, as the till does when it reads
			/// its ini; true when a plug-in took it.
			/// </summary>
			public bool IniLineTaken(string line) => OnUi(() => BL.PM.ProcessUnknownIniParameter(new QUAVORIX.Utilities.IniValue(line)));

			/// <summary>
			/// Runs the SQL on the till's local database and reloads its configuration, as the till
			/// does with a new snapshot.
			/// </summary>
			public bool Reconfigure(string sql) => OnUi(() =>
			{
				BLogic bl = BL;
				bl.DB.ExecuteNonQuery(sql);
				return bl.DB.LoadConfiguration(ref bl.CurrentTransaction);
			});

			/// <summary>
			/// The till as a start with a local database older than its validity range leaves it: no
			/// snapshot taken since the start.
			/// </summary>
			public void ForgetSnapshot() => BL.DBM.PendingSnapshotTimestamp = null;

			/// <summary>
			/// The first value the query gives on the till's local database.
			/// </summary>
			public string LocalScalar(string sql) => OnUi(() => Convert.ToString(BL.DB.ExecuteScalar(sql), System.Globalization.CultureInfo.InvariantCulture));

			/// <summary>
			/// The till's type (a Pocket PC's is the handheld's).
			/// </summary>
			public QUAVORIX.Core.DataClasses.DbTill.Types TillType
			{
				get => BL.DB.Till.TillType;
				set => BL.DB.Till.TillType = value;
			}

			/// <summary>
			/// Hands a key of this function to the business logic on the till's thread, as the till's
			/// keys and the handheld's do.
			/// </summary>
			public bool PressKey(int functionCode) => OnUi(() => { BL.ProcessKey(new QUAVORIX.Core.DataClasses.KeyData(functionCode)); return true; });

			/// <summary>
			/// Opens the popup layer on the till's thread as the business logic does, with only the keys
			/// of this function shown; whether the layer then counts as open.
			/// </summary>
			public bool PopupLayerOpenAfterShowing(int layerID, int shownFunction) => OnUi(() =>
			{
				BLogic bl = BL;
				bl.CoordinEvent(BLogic.BLogicEvents.OpenPopupLayer, new QUAVORIX.FrontEnd.UserInterface.Interfaces.PopupLayerParameters(layerID)
					{ ShownKeys = new[] { new QUAVORIX.FrontEnd.UserInterface.Interfaces.PopupLayerKeyFilter(shownFunction) } });
				return (bool)bl.CoordinEvent(BLogic.BLogicEvents.IsPopupLayerOpen, layerID);
			});

			/// <summary>
			/// The open keypad form's hash, 0 when none is open.
			/// </summary>
			public int Keypad => OpenForm("NumericKeypadForm", true)?.GetHashCode() ?? 0;

			/// <summary>
			/// The text in the open keypad's box.
			/// </summary>
			public string KeypadText
			{
				get
				{
					Form keypad = OpenForm("NumericKeypadForm", true);
					return keypad == null ? null : OnUi(() => ((Control)keypad.GetType().GetField("tbNumber", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keypad)).Text);
				}
			}

			/// <summary>
			/// Taps the visible button with this text on the visible form of this type as a finger does:
			/// on the form painted as the operator sees it (under Mono it repaints after each tap), the
			/// button pressed and released; false when there is no such button.
			/// </summary>
			public bool Tap(string text, string formType)
			{
				Form form = OpenForm(formType, true);
				Control button = form == null ? null : OnUi(() => VisibleButton(form, text));
				if (button == null)
					return false;
				// The left button's down (MK_LBUTTON) and up messages at the button's middle.
				IntPtr middle = (IntPtr)((button.Height / 2 << 16) | button.Width / 2);
				MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
				return OnUi(() =>
				{
					form.Refresh();
					foreach (Message m in new[] { Message.Create(button.Handle, 0x201, (IntPtr)1, middle), Message.Create(button.Handle, 0x202, IntPtr.Zero, middle) })
						wndProc.Invoke(button, new object[] { m });
					return true;
				});
			}

			public bool PressKeypadEnter()
			{
				Form keypad = OpenForm("NumericKeypadForm", true);
				return keypad != null && Press((IButtonControl)keypad.GetType().GetField("btnEnter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keypad));
			}

			/// <summary>
			/// Presses the visible button with this text on the visible form of this type, as the
			/// operator does, without waiting for what it opens; false when there is no such button.
			/// </summary>
			public bool Press(string text, string formType)
			{
				Form form = OpenForm(formType, true);
				return form != null && Press(OnUi(() => VisibleButton(form, text) as IButtonControl));
			}

			private static ButtonBase VisibleButton(Form form, string text) => Controls(form).OfType<ButtonBase>().FirstOrDefault(b => b.Visible && b.Text == text);

			/// <summary>
			/// Takes the current transaction as the sale once it holds an article.
			/// </summary>
			public bool SaleStarted()
			{
				_sale = BL.CurrentTransaction;
				return _sale.GetTransactionItems<TransArticle>(false).Any();
			}

			/// <summary>
			/// The sale's number once the till moved on to a new transaction, else 0.
			/// </summary>
			public int ClosedSaleNumber => BL.CurrentTransaction != _sale ? _sale.TransNum : 0;

			private static bool Press(IButtonControl button)
			{
				if (button == null)
					return false;
				((Control)button).BeginInvoke(button.PerformClick);
				return true;
			}

			private static T OnUi<T>(Func<T> f)
			{
				Form form = null;
				for (DateTime end = DateTime.Now.AddSeconds(60); form == null; Thread.Sleep(100))
				{
					if (DateTime.Now > end || !_main.IsAlive)
						throw new InvalidOperationException("The till has no form");
					try { form = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.IsHandleCreated); } catch (InvalidOperationException) { }
				}
				return (T)form.Invoke(f);
			}

			private static Form OpenForm(string formType, bool visible)
			{
				return OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => (f.Visible || !visible) && f.GetType().Name == formType));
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
				for (; _main.IsAlive; Thread.Sleep(500))
				{
					try
					{
						// The newest box is the one that takes the answer (one may open over another).
						Form box = OnUi(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm"));
						if (box == null)
							continue;
						lock (_messages) _messages.Add(OnUi(() => string.Join(" ", Controls(box).OfType<Label>().Select(l => l.Text))));
						string answer = Answer;
						Answer = null;
						Press(OnUi(() => Controls(box).OfType<ButtonBase>().FirstOrDefault(b => b.Visible && (answer == null || b.Text == answer)) as IButtonControl));
						Thread.Sleep(1000);
					}
					catch (Exception ex) when (ex is InvalidOperationException || ex is ObjectDisposedException)
					{
					}
				}
			}
		}
	}
}
