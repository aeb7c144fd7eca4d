/*
 * Invokes a member through reflection directly on the calling thread, tracing before and after; an
 * exception propagates without the completed trace, and no timeout applies.
 */
using System;
using System.Reflection;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class MethodInvokerSync : MethodInvokerBase
	{
        public MethodInvokerSync(Type oposDeviceType, string className, object oposDevice) : base(oposDeviceType, className, oposDevice)
        {
        }

        public override object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args)
		{
			Core.Debug.Trace.Trc($"OPOS.InvokeMethod Sync: Method {className}.{name} started");
			var result = oposDeviceType.InvokeMember(name, invokeAttr, binder, target, args);
			Core.Debug.Trace.Trc($"OPOS.InvokeMethod Sync: Method {className}.{name} completed");

			return result;
		}
	}
}
