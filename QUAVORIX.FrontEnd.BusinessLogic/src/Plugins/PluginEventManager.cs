/*
 * Routes each plugin event through one dispatcher, which calls a delegate's subscribers one at a
 * time through reflection. Handlers of disabled deactivable plugins are skipped, and an exception
 * in one handler is logged without stopping the rest. The typed methods below build an argument
 * object, dispatch it and hand back what handlers wrote into it. When traceOnlyOne is set, a
 * shared list of event-handler keys limits START/END tracing to the first successful call per key,
 * until ClearInvokeDelegateCalled empties it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public class PluginEventManager : IPluginEventManager
    {
        private readonly IDisabledPluginManager _disabledPluginManager;

        /// <summary>
        /// Keys in the form "eventname-handlername", both lowercased, for calls that completed
        /// without throwing; lookups are linear over the list.
        /// </summary>
        private List<string> _invokeDelegateCalled = new List<string>();

        public PluginEventManager(IDisabledPluginManager disabledPluginManager)
        {
            _disabledPluginManager = disabledPluginManager;
        }

        public bool PrintPluginsInvokeInFullTraces { get; set; }

        public void ClearInvokeDelegateCalled()
        {
            _invokeDelegateCalled.Clear();
        }

        public object InvokeDelegate(string eventName, MulticastDelegate multicastDelegate, params object[] args)
        {
            return InvokeDelegate(eventName, false, multicastDelegate, args);
        }

        /// <summary>
        /// Returns the return value of the last handler that completed, or null if none did. A
        /// later handler that throws leaves an earlier handler's value in place.
        /// </summary>
        public object InvokeDelegate(string eventName, bool traceOnlyOne, MulticastDelegate multicastDelegate, params object[] args)
        {
            object retVal = null;
            try
            {
                if (multicastDelegate == null)
                {
                    return null;
                }

                // Each subscriber is invoked separately rather than through the multicast
                // delegate, so the disabled check and the exception handling apply to each
                // handler.
                foreach (Delegate del in multicastDelegate.GetInvocationList())
                {
                    // Instance handlers are named by their target's ToString(); static handlers by
                    // the full name of the method's declaring type.
                    string delegateName = del.Target != null
                        ? del.Target.ToString()
                        : (del.Method != null && del.Method.DeclaringType != null ? del.Method.DeclaringType.FullName : "UNKNOWN");

                    // Both branches skip a disabled plugin's handler; isEventsBlocking only
                    // decides whether the skip is traced.
                    if (del.Method.DeclaringType != null && del.Method.DeclaringType.IsPublic && del.Method.DeclaringType.IsClass && typeof(IDeactivablePlugin).IsAssignableFrom(del.Method.DeclaringType) && del.Target is IDeactivablePlugin deactivablePlugin && !string.IsNullOrEmpty(deactivablePlugin.DeactivablePluginName)
                        && _disabledPluginManager.IsPluginDisabled(deactivablePlugin.DeactivablePluginName, out bool isEventsBlocking))
                    {
                        if (!isEventsBlocking)
                        {
                            continue;
                        }

                        Trace.Trc("PLUGIN {0} is disabled and the events won't be invoked", deactivablePlugin.DeactivablePluginName);
                        continue;
                    }

                    try
                    {
                        string invokeDelegateCalledEntry = eventName.ToLower() + "-" + delegateName.ToLower();

                        // The key is not yet added when both START and END checks run, so on a
                        // first call both lines are traced and on later calls with traceOnlyOne
                        // neither is.
                        if (!traceOnlyOne || !_invokeDelegateCalled.Contains(invokeDelegateCalledEntry))
                        {
                            if (PrintPluginsInvokeInFullTraces)
                            {
                                Trace.TrcFull("PLUGIN: {0} in {1} START", eventName, delegateName);
                            }
                            else
                            {
                                Trace.Trc("PLUGIN: {0} in {1} START", eventName, delegateName);
                            }
                        }

                        retVal = del.DynamicInvoke(args);

                        if (!traceOnlyOne || !_invokeDelegateCalled.Contains(invokeDelegateCalledEntry))
                        {
                            if (PrintPluginsInvokeInFullTraces)
                            {
                                Trace.TrcFull("PLUGIN: {0} in {1} END", eventName, delegateName);
                            }
                            else
                            {
                                Trace.Trc("PLUGIN: {0} in {1} END", eventName, delegateName);
                            }
                        }
                        
                        // Reached only when DynamicInvoke did not throw, so a failing handler is
                        // traced again on its next call.
                        if (!_invokeDelegateCalled.Contains(invokeDelegateCalledEntry))
                        {
                            _invokeDelegateCalled.Add(invokeDelegateCalledEntry);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.Trc("PLUGIN EXCEPTION: {0} in {1}", eventName, delegateName);
                        Trace.LogException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }

            return retVal;
        }


        public event ShowingMessageEvent OnShowingMessage;

        public bool ShowingMessage(MessageBoxParameters p, out bool returnValue)
        {
            // With no subscribers the caller gets returnValue true and a false result.
            returnValue = true;
            bool doNetShowMessage = false;
            if (OnShowingMessage != null)
            {
                // Every handler receives this same array. If the delegate's second parameter is by
                // reference, DynamicInvoke writes the handler's value back into args[1], so later
                // handlers see it and it is read afterwards.
                object[] args = new object[] { p, false };
                // The message text is part of the event name, so it shows up in the traces.
                object ret = InvokeDelegate("OnShowingMessage (" + p.Message + ")", OnShowingMessage, args);
                doNetShowMessage = SafeConvert.ToBoolean(args[1]);
                returnValue = SafeConvert.ToBoolean(ret);
                Trace.Trc("PLUGIN: OnShowingMessage return value: " + returnValue);
            }

            return doNetShowMessage;
        }

        public event EventHandler<DecodeBarcodeArgs> OnDecodeBarcode;

        public DecodeBarcodeArgs DecodeBarcode(BarcodeInfo barcode)
        {
            DecodeBarcodeArgs ret = new DecodeBarcodeArgs
            {
                BarcodeInfo = barcode,
                Processed = false
            };

            if (OnDecodeBarcode != null)
            {
                // Handlers are called with a null sender and share the one args object, so
                // whatever they set on it, such as Processed, is what the caller gets back.
                InvokeDelegate("OnDecodeBarcode", OnDecodeBarcode, null, ret);
            }

            return ret;
        }

        public event EventHandler<PluginEventArgs> OnDisabledKeysChange;

        public PluginEventArgs DisabledKeysChange()
        {
            PluginEventArgs retVal = new PluginEventArgs();
            if (OnDisabledKeysChange != null)
            {
                // Handlers change the shared retVal instance; their return values are ignored.
                InvokeDelegate("OnDisabledKeysChange", OnDisabledKeysChange, null, retVal);
            }

            return retVal;
        }
        
        public event EventHandler<BeforeLoadAbcArgs> OnBeforeLoadAbc;

        public BeforeLoadAbcArgs BeforeLoadAbc(DbAbc abc)
        {
            BeforeLoadAbcArgs retVal = new BeforeLoadAbcArgs
            {
                Abc = abc
            };
            
            // The null check only avoids dispatching when nothing is subscribed, since
            // InvokeDelegate also returns at once for a null delegate.
            if (OnBeforeLoadAbc != null) 
                InvokeDelegate("OnBeforeLoadAbc", OnBeforeLoadAbc, null, retVal);
            
            return retVal;
        }
    }
}
