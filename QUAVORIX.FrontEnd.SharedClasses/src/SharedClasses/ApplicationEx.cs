using System;
using System.Windows.Forms;
using System.Threading;

namespace QUAVORIX.FrontEnd.SharedClasses
{
    public class ApplicationEx
    {

        public static bool ProcessingEvents { get; private set; }

        private static System.Threading.Timer _exitTimer;

        public static void Exit()
        {
            Application.Exit();
            // Forces the process to end 20 seconds later if the normal exit has not finished by
            // then.
            _exitTimer = new System.Threading.Timer(_ => Environment.Exit(Environment.ExitCode), null, 20000, 0);
        }

        public static void DoEvents()
        {
            bool wasProcessing = ProcessingEvents;
            try
            {
                // Lets callers see that a nested message pump is running. The finally block restores
                // the previous value even if a handler throws.
                ProcessingEvents = true;
                Application.DoEvents();
            }
            finally
            {
                ProcessingEvents = wasProcessing;
            }
        }

        public static void AddMessageFilter(IMessageFilter filter)
        {
            Application.AddMessageFilter(filter);
        }
    }
}
