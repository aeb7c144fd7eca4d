/*
 * Wraps reflective calls on a device object behind an abstract InvokeMember that subclasses
 * implement, for example with a time limit. The constructor stores the type to reflect on, a class
 * name used only in trace text, and the target object. InvokeMemberCollection walks a list of
 * candidate method names against that target until one call returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace QUAVORIX.FrontEnd.Devices.Printers
{

    public abstract class MethodInvokerBase : IMethodInvoker
	{
        /// <summary>
        /// These are set once by the constructor and read by subclasses; every call made by
        /// InvokeMemberCollection targets oposDevice.
        /// </summary>
        protected string className;
        protected object oposDevice;
        protected Type oposDeviceType;

        /// <summary>
        /// A subclass that throws a plain Exception, such as the asynchronous invoker on timeout,
        /// ends InvokeMemberCollection rather than moving on to the next name.
        /// </summary>
        public abstract object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args);

        public MethodInvokerBase(Type oposDeviceType, string className, object oposDevice)
        {
            this.oposDeviceType = oposDeviceType;
            this.className = className;
            this.oposDevice = oposDevice;
        }

		/// <summary>
		/// Tries each method name in order and returns the first success converted to Int32. Lookup
		/// and COM failures move on to the next name, while other exceptions propagate.
		/// </summary>
		public object InvokeMemberCollection(List<string> methods, object[] args = null)
		{
			foreach (string str in methods)
			{
				Core.Debug.Trace.Trc($"OPOS.InvokeMemberCollection: Method {className}.{str} method start");
				try
				{
                    // IgnoreCase lets a candidate match regardless of letter case, and null args
                    // calls a method with no parameters.
                    object _result = this.InvokeMember(str, BindingFlags.IgnoreCase | BindingFlags.InvokeMethod, null, oposDevice, args);
					Core.Debug.Trace.Trc($"OPOS.InvokeMemberCollection: Method {className}.{str} method executed");
					// A null result converts to 0.
					return Convert.ToInt32(_result);
				}
				catch (TargetInvocationException ex)
				{
					// Type.InvokeMember wraps exceptions thrown inside the called method in
					// TargetInvocationException, so a method that exists but fails is also
					// skipped.
					Core.Debug.Trace.LogException(ex, $"OPOS.InvokeMethod: Method {className}.{str} not found ({ex.GetType().Name})", false);
					continue;
				}
				catch (MissingMethodException ex)
				{
					Core.Debug.Trace.LogException(ex, $"OPOS.InvokeMemberCollection: Method {className}.{str} not found ({ex.GetType().Name})", false);
					continue;
				}
				catch (COMException ex)
				{
					Core.Debug.Trace.LogException(ex, $"OPOS.InvokeMemberCollection: Method {className}.{str} not found ({ex.GetType().Name})", false);
					continue;
				}
				catch (Exception ex)
				{
					Core.Debug.Trace.LogException(ex, $"OPOS.InvokeMemberCollection: Method {className}.{str} exception {ex.GetType().Name}", false);
					throw;
				}
				finally
				{
					// This runs on every exit, including return and continue, so each name logs
					// its exit exactly once.
					Core.Debug.Trace.Trc($"OPOS.InvokeMemberCollection: Method {className}.{str} method exiting");
				}
			}
			// An empty list makes Aggregate throw InvalidOperationException instead of this
			// message.
			throw new Exception($"OPOS.InvokeMemberCollection: Methods {className}.{methods.Aggregate((i, j) => i + "," + j)} not found");
		}
	}
}
