using System.Collections.Generic;
using System.Linq;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Devices.Printers;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.Tests.Till
{
	/// <summary>
	/// The plainest till user interface for BLogic: keypads answer from a queue (empty queue: cancel),
	/// message boxes answer the first button and are kept, display lines are kept; the journal text
	/// goes through the devices' journal printer as the coordinator sends it.
	/// </summary>
	public sealed class TestTillUserInterface
	{
		public readonly Queue<string> KeypadAnswers = new Queue<string>();
		public readonly List<string> Messages = new List<string>();
		public string DisplayLine1, DisplayLine2;
		private readonly JournalPrinter _journalPrinter = new JournalPrinter(null);

		public void Attach(BLogic bl)
		{
			bl.MessageBox += p => { lock (Messages) Messages.Add(p.Message); return 0; };
			bl.WarningForm += (p, flush) => { if (p != null) lock (Messages) Messages.Add(p.Message); return null; };
			bl.NumericKeypadCallback += Keypad;
			bl.AlphaKeypadCallback += Keypad;
			bl.Display.DisplayCallback += (line1, line2) => { DisplayLine1 = line1; DisplayLine2 = line2; };
			bl.UserDisplay.DisplayCallback += (line1, line2) => { };
			bl.Event += Event;
		}

		/// <summary>
		/// The coordinator's event handler without forms or devices: one thread, no device present.
		/// </summary>
		private object Event(BLogic.BLogicEvents e, object param, object param2)
		{
			// An event value may have several names (the program's aliases); any of them tells a question.
			var names = System.Enum.GetNames(typeof(BLogic.BLogicEvents)).Where(n => (BLogic.BLogicEvents)System.Enum.Parse(typeof(BLogic.BLogicEvents), n) == e);
			if (e == BLogic.BLogicEvents.InvokeMethod || e == BLogic.BLogicEvents.Invoke)
				return ((System.Delegate)param).DynamicInvoke((object[])param2);
			if (names.Any(name => name == "InvokeRequired" || name == "InternalOperation" || name.EndsWith("Present") || name.StartsWith("Is") || name.StartsWith("Has") || name.StartsWith("Can")))
				return false;
			if (e == BLogic.BLogicEvents.PrintJournal)
				return _journalPrinter.Print((string)param);
			if (e == BLogic.BLogicEvents.GetAvailableDrawers)
				return 0;
			if (e == BLogic.BLogicEvents.FiscalPrinterManagesDeleteMode || e == BLogic.BLogicEvents.FiscalPrinterManagesFunction)
				return true;
			return e == BLogic.BLogicEvents.GetLayer ? -1 : null;
		}

		private bool Keypad(KeypadParameters p, out KeypadResult result)
		{
			result = new KeypadResult();
			if (KeypadAnswers.Count == 0)
				return false;
			result.StringValue = KeypadAnswers.Dequeue();
			decimal.TryParse(result.StringValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out result.DecimalValue);
			int.TryParse(result.StringValue, out result.IntValue);
			return true;
		}
	}
}
