/*
 * Declares the plugin event dispatcher. InvokeDelegate runs any multicast delegate under an event
 * name with boxed arguments and returns an object. Each of the four typed events is paired with a
 * method that takes the event's inputs and returns its outcome.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public interface IPluginEventManager
    {
        #region Properties

        /// <summary>
        /// PrintPluginsInvokeInFullTraces (default: false)
        /// </summary>
        bool PrintPluginsInvokeInFullTraces { get; set; }

        #endregion

        #region Methods

        void ClearInvokeDelegateCalled();
        object InvokeDelegate(string eventName, System.MulticastDelegate multicastDelegate, params object[] args);
        /// <summary>
        /// This overload adds the traceOnlyOne flag, and arguments travel as object[], so type
        /// mismatches surface only at run time.
        /// </summary>
        object InvokeDelegate(string eventName, bool traceOnlyOne, System.MulticastDelegate multicastDelegate, params object[] args);

        #endregion

        #region Events

        event ShowingMessageEvent OnShowingMessage;

        /// <summary>
        /// Returns a bool and also a separate returnValue through out.
        /// </summary>
        bool ShowingMessage(MessageBoxParameters p, out bool returnValue);

        event System.EventHandler<DecodeBarcodeArgs> OnDecodeBarcode;

        DecodeBarcodeArgs DecodeBarcode(BarcodeInfo barcode);

        event System.EventHandler<PluginEventArgs> OnDisabledKeysChange;

        PluginEventArgs DisabledKeysChange();
        
        event System.EventHandler<BeforeLoadAbcArgs> OnBeforeLoadAbc;

        BeforeLoadAbcArgs BeforeLoadAbc(DbAbc abc);

        #endregion
    }
}
