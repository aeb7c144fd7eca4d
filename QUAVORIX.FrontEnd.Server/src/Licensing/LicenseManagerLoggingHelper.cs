/*
 * Implements ILoggingHelper by forwarding each call, with its arguments unchanged, to the matching
 * static Trace method of the same name.
 */
using System;
using QUAVORIX.Core.CommonLogic.Logging;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Server.Licensing
{
	public class LicenseManagerLoggingHelper : ILoggingHelper
	{
		public void LogException(Exception ex)
		{
			Trace.LogException(ex);
		}

		public void LogException(Exception ex, string extraMessage, bool showDialog = false)
		{
			Trace.LogException(ex, extraMessage, showDialog);
		}

		public void Trc(string message)
		{
			Trace.Trc(message);
		}
	}
}
