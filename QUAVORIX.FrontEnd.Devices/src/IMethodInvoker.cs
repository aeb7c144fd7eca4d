/*
 * Declares a contract for invoking one named member with reflection binding options, or a list of
 * member names sharing one argument array.
 */
using System.Collections.Generic;
using System.Reflection;

namespace QUAVORIX.FrontEnd.Devices
{
    public interface IMethodInvoker
    {
        object InvokeMemberCollection(List<string> methods, object[] args = null);

        object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args);
    }
}
