/*
 * Wraps a few System.Windows.Forms Application calls: Exit asks the message loop to stop and arms
 * a one-shot fallback that kills the process if it is still running 20 seconds later, DoEvents
 * exposes whether a message pump is in progress, and two read-only properties report the running
 * assembly's path and folder.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Application = System.Windows.Forms.Application;

using System.Reflection;

namespace QUAVORIX.FrontEnd
{
	public class ApplicationEx
	{
		static bool processingEvents;
		static System.Threading.Timer exitTimer;

		public static bool ProcessingEvents { get { return processingEvents; } }
		public static string ExecutablePath
		{
			get
			{
				Assembly asmblInstance = Assembly.GetExecutingAssembly();
                return Assembly.GetExecutingAssembly().Location;
			}
		}
		public static string StartupDirectory
		{
			get
			{
                // Derived from the executing assembly's location, so it is that assembly's folder
                // rather than the process's current directory.
                return Path.GetDirectoryName(ExecutablePath);
			}
		}

		public static void Exit()
		{
			Application.Exit();

			// Due time 20000 ms and period 0 make the timer fire once; keeping it in a static
			// field keeps it referenced until then, and Environment.Exit ends the process even if
			// foreground threads would keep it alive.
			exitTimer = new System.Threading.Timer((state) => { Environment.Exit(Environment.ExitCode); }, null, 20000, 0);
		}

		public static void DoEvents()
		{
			try
			{
				// The flag stays true only while pending messages are pumped, so code run from
				// those messages can detect re-entry; finally clears it even if a handler throws.
				processingEvents = true;
				Application.DoEvents();
			}
			finally
			{
				processingEvents = false;
			}
		}

		public static void AddMessageFilter(IMessageFilter filter)
		{
			Application.AddMessageFilter(filter);
		}
	}
}
