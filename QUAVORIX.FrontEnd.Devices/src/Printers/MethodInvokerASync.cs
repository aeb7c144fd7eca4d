/*
 * Invokes a member through reflection on a background delegate and waits at most 2 seconds, so a
 * hung device call ends the caller's wait with an exception while the call itself keeps running. A
 * call that completes in time returns its result or rethrows its exception to the caller.
 */
using System;
using System.Reflection;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class MethodInvokerASync : MethodInvokerBase
	{
        public MethodInvokerASync(Type oposDeviceType, string className, object oposDevice)
            : base(oposDeviceType, className, oposDevice)
        {
        }

		public override object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args)
		{
			Core.Debug.Trace.Trc($"OPOS.InvokeMethod Async: Method {className}.{name} started");

			object result = null;
			Exception invokeException = null;

			var ev = new System.Threading.AutoResetEvent(false);
			// The event is disposed only after both the waiting caller and the completion callback
			// have called release.
			int owners = 2;
			Action release = () =>
			{
				if (System.Threading.Interlocked.Decrement(ref owners) == 0)
					ev.Dispose();
			};

			Action invokeMember = () =>
			{
				try
				{
					result = oposDeviceType.InvokeMember(name, invokeAttr, binder, target, args);
				}
				catch (Exception ex)
				{
					invokeException = ex;
				}
				finally
				{
					ev.Set();
				}
			};

			invokeMember.BeginInvoke((ar) =>
			{
				ev.Set();
				invokeMember.EndInvoke(ar);
				release();
			}, null);

			bool signalled = ev.WaitOne(2000);
			release();
			if (!signalled)
			{
				// After a timeout, the late result or exception is discarded.
				throw new Exception($"OPOS.InvokeMethod Async: Method {className}.{name} timeout expired!");
			}

			Core.Debug.Trace.Trc($"OPOS.InvokeMethod Async: Method {className}.{name} completed");
			if (invokeException != null)
			{
				throw invokeException;
			}
			return result;
		}
	}
}
