/*
 * Keeps the list of active plug-ins for the front end, registers and removes them, and gives them
 * hooks into front-end processing through events. Registration calls each plug-in's Register with
 * the business logic and this manager, where a plug-in can subscribe to the events below. It then
 * loads an optional dictionary next to the plug-in's assembly and adds the plug-in to
 * ActivePlugins. Removal works by reflection: the plug-in's handlers are taken out of the delegate
 * fields of this manager and of BLogic, then its list entry goes and OnPluginRemoved tells the
 * remaining subscribers. Many raising methods pack their arguments into an object array, hand it
 * to the shared plug-in event manager and read results back from that array. ValidatePlugins and
 * RemoveFiscalPlugins later prune the list by license, signature and country rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.BusinessLogic.Signatures;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

#pragma warning disable 168, 219      // 168 is not raised on all target environments

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public partial class PluginManager
    {
        #region properties and fields

        /// <summary>
        /// Entries are kept in registration order. Removals walk the list from the end and match on
        /// PluginName. RemovePlugin, ValidatePlugins and RemoveAllPlugins take _pluginLocker; the
        /// lookups below and the add in RegisterPlugin do not.
        /// </summary>
        public List<PluginData> ActivePlugins { get; protected set; }
        /// <summary>
        /// There is no backing field here: get and set pass straight through to the plug-in event
        /// manager taken from BL.Services in the constructor.
        /// </summary>
        public bool PrintPluginsInvokeInFullTraces
        {
            get { return _pluginEventManager.PrintPluginsInvokeInFullTraces;
            }

            set { _pluginEventManager.PrintPluginsInvokeInFullTraces = value;
            }
        }

        /// <summary>
        /// Monitor object for changes to ActivePlugins. Monitor locks are reentrant, so
        /// RemovePlugin can take it again while ValidatePlugins or RemoveAllPlugins already hold it
        /// on the same thread.
        /// </summary>
        private object _pluginLocker;
        /// <summary>
        /// Handed to every plug-in's Register. RemovePlugin also strips plug-in handlers from this
        /// object's delegate fields by reflection.
        /// </summary>
        protected readonly BLogic BL;
        private readonly IPluginEventManager _pluginEventManager;
        private readonly IDisabledPluginManager _disabledPluginManager;

        /// <summary>
        /// This is a public delegate field rather than an event, so any code can assign or invoke
        /// it. RemovePlugin's reflection includes public fields, so it also removes a plug-in's
        /// handlers from here.
        /// </summary>
        public BeforeConvertSubsidyEvent OnBeforeConvertSubsidy;

        #endregion

        #region constructors

        /// <summary>
        /// BL must already have its Services set up, because both managers are read from it here.
        /// </summary>
        public PluginManager(BLogic bl)
        {
            _pluginLocker = new object();
            ActivePlugins = new List<PluginData>();
            BL = bl;

            _pluginEventManager = BL.Services.PluginEventManager;
            _disabledPluginManager = BL.Services.DisabledPluginManager;

            // Lets references by full name resolve to assemblies that are already loaded, such as
            // those loaded with Assembly.LoadFile, which ordinary name binding does not look at.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        #endregion

        // -------------------------------------------------------------------------------------------

        #region static methods

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // The FullName match is exact, so version, culture and public key token must all
            // agree. Returning null means this handler cannot supply the assembly.
            foreach (Assembly loadedAssembly in AppDomain.CurrentDomain.GetAssemblies())
                if (loadedAssembly.FullName == args.Name)
                    return loadedAssembly;
            return null;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Compares the exact runtime type, so a subclass of pluginType or an interface type never
        /// matches. The first hit in registration order wins, and null means no plug-in matched.
        /// </summary>
        public IPlugin FindPlugin(Type pluginType)
        {
            foreach(var pluginData in ActivePlugins)
            {
                if (pluginData.Interface.GetType() == pluginType)
                    return pluginData.Interface;
            }

            return null;
        }

        /// <summary>
        /// Does the same search by namespace-qualified type name, for callers that cannot reference
        /// the plug-in's type. The comparison is case-sensitive.
        /// </summary>
        public IPlugin FindPlugin(string typeFullName)
        {
            foreach (var pluginData in ActivePlugins)
            {
                if (pluginData.Interface.GetType().FullName == typeFullName)
                    return pluginData.Interface;
            }

            return null;
        }

        /// <summary>
        /// Returns the whole PluginData rather than just the interface. Equality is case-sensitive
        /// and the first match wins.
        /// </summary>
        public PluginData FindPluginByFriendlyName(string friendlyName)
        {
            foreach (var pluginData in ActivePlugins)
                if (pluginData.FriendlyName == friendlyName)
                    return pluginData;

            return null;
        }

        /// <summary>
        /// ToList enumerates the input once, before any plug-in is registered. Duplicates are
        /// rejected one by one inside RegisterPlugin without stopping the loop.
        /// </summary>
        internal void RegisterPlugins(XmlConfigurationLog xmlLog, IEnumerable<PluginData> pluginsData)
        {
            foreach (var pluginDataListing in pluginsData.ToList())
            {                
                RegisterPlugin(xmlLog, pluginDataListing);
            }
        }

        /// <summary>
        /// Checks whether the given path is the default "Plugins" directory next to the entry assembly.
        /// </summary>
        /// <param name="fullPath">FullPath or path to the directory with Plugins</param>
        public static bool IsDefaultPath(string fullPath)
        {
            // Example: with the entry assembly in "/app/bin", this yields "/app/bin/Plugins",
            // which GetFullPath then normalizes (on Windows it also turns '/' into '\').
            string defaultPluginsDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "/Plugins";
            string selectedPath = Path.GetFullPath(defaultPluginsDir);

            // This is ordinal, case-sensitive string equality, so the caller must pass a path
            // normalized the same way. A trailing separator or different casing gives false.
            return (fullPath == selectedPath);
        }

        /// <summary>
        /// Assembly.Load binds by display name, so the argument here is an assembly name rather
        /// than a file path.
        /// </summary>
        public static PluginAssemblyData LoadAssemblyFromAssemblyName(string assemblyFileName)
        {
            return TryLoadAssembly(assemblyFileName, Assembly.Load);
        }

        /// <summary>
        /// Assembly.LoadFile needs an absolute path and loads exactly that file.
        /// </summary>
        public static PluginAssemblyData LoadAssemblyFromFileName(string assemblyFileName)
        {
            return TryLoadAssembly(assemblyFileName, Assembly.LoadFile);
        }

        /// <summary>
        /// Any load failure is logged with the given name and turned into
        /// PluginAssemblyData.Invalid() instead of an exception, so callers get a value in every
        /// case.
        /// </summary>
        private static PluginAssemblyData TryLoadAssembly(string assemblyFileName, Func<string, Assembly> load)
        {
            try
            {
                return new PluginAssemblyData(load(assemblyFileName));
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Plugin=" + assemblyFileName);
                return PluginAssemblyData.Invalid();
            }
        }

        /// <summary>
        /// Each IDeactivablePlugin can have two effects. Its DisabledKeys are disabled in BL.KFM,
        /// skipping keys already disabled. If IsForciblyDisabled is set, the plug-in is also
        /// removed. Keys are disabled even when the plug-in stays active.
        /// </summary>
        private void DeactivateIDeactivablePlugin()
        {
            lock(_pluginLocker)
            {
                // Walks backwards because RemovePlugin deletes from ActivePlugins, and a RemoveAt
                // leaves the indexes below the current one valid.
                for (int lpIndex = ActivePlugins.Count - 1; lpIndex >= 0; lpIndex--)
                {
                    var pluginData = ActivePlugins[lpIndex];
                    if(pluginData.Interface is IDeactivablePlugin)
                    {
                        IDeactivablePlugin deactivablePlugin = (IDeactivablePlugin)pluginData.Interface;
                        // A null DisabledKeys simply means there are no keys to disable.
                        if(deactivablePlugin.DisabledKeys != null)
                        {
                            foreach(KeyData keyData in deactivablePlugin.DisabledKeys)
                            {
                                if(!BL.KFM.IsKeyDisabled(keyData))
                                    BL.KFM.DisableKey(keyData);
                            }
                        }
                        if(deactivablePlugin.IsForciblyDisabled)
                            RemovePlugin(pluginData.Interface);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the deactivation pass first. The signature check follows only when
        /// BL.DB.LicenseType is 0; for any other value, only the deactivation pass happens.
        /// </summary>
        public void ValidatePlugins()
        {
            DeactivateIDeactivablePlugin();

            if (BL.DB.LicenseType != 0) return;

            lock (_pluginLocker)
            {
                // Walks backwards for the same reason as the deactivation pass: failing entries
                // are removed during the loop.
                for (int j = ActivePlugins.Count - 1; j >= 0; j--)
                {
                    var pluginData = ActivePlugins[j];
                    string errorMessage;
                    // Checks the plug-in's assembly against the configured country and the
                    // CheckSignaturePlugin setting. On failure the plug-in is unhooked and
                    // removed, and a message is shown only if the verifier returned some text.
                    if (!BL.AV.VerifyAssemblySignature(pluginData.Assembly, out errorMessage, BL.DB.SystemParameters.Country, BL.DB.SystemParameters.CheckSignaturePlugin))
                    {
                        RemovePlugin(pluginData.Interface);
                        if (!string.IsNullOrWhiteSpace(errorMessage))
                            BL.MsgError(errorMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Each entry goes through RemovePlugin, so besides emptying the list this unhooks every
        /// handler found by that method and raises OnPluginRemoved once per plug-in.
        /// </summary>
        public void RemoveAllPlugins()
        {
            lock (_pluginLocker)
            {
                for (int j = ActivePlugins.Count - 1; j >= 0; j--)
                {
                    var pluginData = ActivePlugins[j];
                    RemovePlugin(pluginData.Interface);
                }
            }
        }

        /// <summary>
        /// Plug-ins that are not IFiscalPlugin appear as null entries in the sequence, so the
        /// validator sees one element per active plug-in.
        /// </summary>
        public virtual bool IsFiscalPluginVerified()
        {
            return FiscalPluginValidator.IsFiscalPluginVerified(
                BL.DB.SystemParameters.Country,
                ActivePlugins.Select(pluginData => pluginData.Interface as IFiscalPlugin),
                BL.DB.SystemParameters.CheckSignaturePlugin,
                BL.AV,
                BL.DB.LicenseType);
        }

        public void RemoveFiscalPlugins(bool silentMode)
        {
            // Collects the plug-ins first and removes them afterwards, because RemovePlugin
            // changes ActivePlugins and removing inside this foreach would make the enumerator
            // throw.
            List<IFiscalFrontEndPlugin> fiscalPlugins = new List<IFiscalFrontEndPlugin>();

            foreach (var pluginData in ActivePlugins)
            {
                var instance = pluginData.Interface as IFiscalFrontEndPlugin;

                if (instance != null)
                {
                    fiscalPlugins.Add(instance);
                }
            }

            // If no fiscal front-end plug-in is active, the country is not looked at and nothing
            // is logged.
            if (fiscalPlugins.Count == 0)
            {
                return;
            }

            // Reads the FiscalCertificationAttribute from the member of the country's type that is
            // named by its ToString text. If no member has that name, memberInfo is null and every
            // plug-in stays.
            MemberInfo memberInfo = BL.DB.SystemParameters.Country.GetType().GetMember(BL.DB.SystemParameters.Country.ToString()).FirstOrDefault();
            if (memberInfo != null)
            {
                FiscalCertificationAttribute attr = (FiscalCertificationAttribute)memberInfo.GetCustomAttributes(typeof(FiscalCertificationAttribute), false).FirstOrDefault();

                // This is equivalent to attr == null || !attr.FiscalCertification. A country
                // without the attribute, or with FiscalCertification false, loses all its fiscal
                // front-end plug-ins; a certified country keeps them.
                if (attr == null || attr != null && !attr.FiscalCertification)
                {
                    Trace.Trc("Country of the till is {0}. A fiscal plugin is not mandatory but is found. The plugin will be unload.",
                              BL.DB.SystemParameters.Country);

                    foreach (IFiscalFrontEndPlugin fiscalPlugin in fiscalPlugins)
                    {
                        RemovePlugin(fiscalPlugin);
                    }

                    // The trace is always written; silentMode only suppresses the translated
                    // warning box.
                    if (!silentMode)
                    {
                        BL.MsgWarning(Trl.T(
                            "Country of the till is {0}. A fiscal plugin is not mandatory but is found. The plugin will be unload.",
                            BL.DB.SystemParameters.Country));
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only the types that pass IsQuavorixPlugin and logs a registration line for each.
        /// An assembly whose types cannot be loaded yields an empty list.
        /// </summary>
        private static IEnumerable<Type> CollectPluginTypes(PluginAssemblyData pluginAssemblyData, XmlConfigurationLog xmlLog)
        {
            var pluginTypes = new List<Type>();

            foreach (Type type in ScanPluginTypes(pluginAssemblyData))
            {
                if (type.IsQuavorixPlugin())
                {
                    LogRegistration(pluginAssemblyData, xmlLog, type);
                    pluginTypes.Add(type);
                    continue;
                }

                Trace.TrcFull("Class {0} in plugin {1} does not implement interface IPlugin", type.Name, pluginAssemblyData.FullName);
            }

            return pluginTypes;
        }

        /// <summary>
        /// Only ReflectionTypeLoadException is caught. That exception and each of its loader
        /// exceptions are logged, and an empty array is returned so the caller skips the assembly.
        /// Any other exception propagates.
        /// </summary>
        private static IEnumerable<Type> ScanPluginTypes(PluginAssemblyData pluginAssembly)
        {
            try
            {
                return pluginAssembly.Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                Trace.LogException(ex);
                if (ex.LoaderExceptions != null)
                {
                    foreach (Exception exLoader in ex.LoaderExceptions)
                    {
                        Trace.LogException(exLoader, "LoaderException:");
                    }
                }
            }

            return new Type[0];
        }

        /// <summary>
        /// The order matters. First comes the duplicate check, then Register, where the plug-in
        /// gets BL and this manager and can subscribe to events. The dictionary is loaded next, and
        /// only then is the plug-in added to ActivePlugins. If Register throws, the plug-in is
        /// never listed.
        /// </summary>
        private void RegisterPlugin(XmlConfigurationLog xmlLog, PluginData pluginData)
        {
            // A duplicate is reported to the user and skipped rather than thrown, so the remaining
            // plug-ins in RegisterPlugins still load.
            if (ActivePlugins.AlreadyContains(pluginData.Interface))
            {
                Trace.Trc("This plugin: \n{0}\nis loaded more than once!", pluginData.PluginAssemblyData.Assembly.FullName);
                BL.MsgError(Trl.T("This plugin: \n{0}\nis loaded more than once!", pluginData.PluginAssemblyData.Assembly.FullName));
                return;
            }

            // Logging happens before Register, so the trace shows the plug-in even if Register
            // then throws.
            LogRegistration(pluginData.PluginAssemblyData, xmlLog, pluginData.Interface.GetType());

            pluginData.Interface.Register(BL, this);

            // The dictionary sits next to the assembly with the same base name; for example,
            // "Plugins/Shop.dll" gives "Plugins/Shop.dic".
            string dictionaryFile = Path.ChangeExtension(pluginData.PluginAssemblyData.FullName, ".dic");
            if (File.Exists(dictionaryFile))
            {
                try
                {
                    Trl.LoadDictionary(dictionaryFile);
                    // DictionaryFile is only set after a successful load, so it stays unset when
                    // loading throws.
                    pluginData.DictionaryFile = dictionaryFile;
                    Trace.Log("Custom dictionary {0} loaded", dictionaryFile);
                    if (xmlLog != null)
                        xmlLog.LogConfigurationLine("5.Custom dictionaries", Path.GetFileName(dictionaryFile), Path.GetFileName(pluginData.PluginAssemblyData.FullName), dictionaryFile);
                }
                catch (Exception ex)
                {
                    // A broken dictionary is logged but does not stop the plug-in from being
                    // added.
                    Trace.LogException(ex, true);
                }
            }

            ActivePlugins.Add(pluginData);
        }

        /// <summary>
        /// Writes the same details to the trace and, when an XML log is given, to its "4.Plugins"
        /// section. The XML line uses the file name only, and the build date is formatted in the
        /// current culture.
        /// </summary>
        public static void LogRegistration(PluginAssemblyData pluginAssembly, XmlConfigurationLog xmlLog, Type type)
        {
            DateTime buildDate = Util.GetAssemblyBuildDate(pluginAssembly.Assembly.Location);
            Trace.Log("Plugin {0} loaded (version {1}; build date {2}), Class {3} instantiated", pluginAssembly.FullName, pluginAssembly.Assembly.GetName().Version, buildDate, type.FullName);
            if (xmlLog != null)
                xmlLog.LogConfigurationLine("4.Plugins", Path.GetFileName(pluginAssembly.FullName), pluginAssembly.Assembly.GetName().Version.ToString(), buildDate.ToString(System.Globalization.CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Compares ModuleID without regard to case by lower-casing both sides. Every matching
        /// plug-in is removed, walking backwards because RemovePlugin shrinks the list.
        /// </summary>
        public void DisableLicensedPlugin(string identifier)
        {
            for (int j = ActivePlugins.Count - 1; j >= 0; j--)
            {
                var pluginData = ActivePlugins[j];

                ILicensedFrontEndPlugin lfep = pluginData.Interface as ILicensedFrontEndPlugin;
                if (lfep != null && lfep.ModuleID.ToLower() == identifier.ToLower())
                {
                    RemovePlugin(pluginData.Interface);
                }
            }
        }

        /// <summary>
        /// Raised with a null sender after an IPlugin has been taken out of ActivePlugins. The
        /// removed plug-in travels in PluginRemovedArgs.Plugin.
        /// </summary>
        public event EventHandler<PluginRemovedArgs> OnPluginRemoved;

        /// <summary>
        /// Tells the remaining plug-ins that a plug-in was removed; a null plug-in is not reported.
        /// </summary>
        private void PluginRemoved(IPlugin plugin)
        {
            if (plugin != null)
            {
                InvokeDelegate(nameof(OnPluginRemoved), OnPluginRemoved, null, new PluginRemovedArgs { Plugin = plugin });
            }
        }

        /// <summary>
        /// Accepts any object. Handlers whose Target is o are removed from this manager's delegate
        /// fields, and handlers from o's module are removed from BLogic's. Only when o is an
        /// IPlugin is its list entry removed and OnPluginRemoved raised.
        /// </summary>
        public void RemovePlugin(object o)
        {
            // A field-like event such as OnBeforeKeyPress keeps its handlers in a field of the
            // same name, so plug-ins subscribed through such events are found here. Events with
            // explicit add and remove, such as OnShowingMessage and OnDecodeBarcode, keep their
            // handlers in the plug-in event manager and are not touched.
            FieldInfo[] fieldsOfPluginManager = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo fieldInfo in fieldsOfPluginManager)
            {
                // Delegate types derive directly from MulticastDelegate, so this test picks out
                // the delegate-typed fields.
                if (fieldInfo.FieldType.BaseType == typeof(MulticastDelegate))
                {
                    Delegate dlgt = (Delegate)fieldInfo.GetValue(this);
                    if (dlgt != null)
                    {
                        Delegate[] dlgts = dlgt.GetInvocationList();
                        // Iterates the snapshot from GetInvocationList while dlgt is rebuilt,
                        // writing the field back after each removal. When the last handler goes,
                        // Delegate.Remove returns null and the field becomes null.
                        foreach (Delegate dlgtLocal in dlgts)
                        {
                            if (dlgtLocal.Target == o)
                            {
                                dlgt = Delegate.Remove(dlgt, dlgtLocal);
                                fieldInfo.SetValue(this, dlgt);
                                Trace.Trc("Unregistered plugin method {0} for plugin {1}", dlgtLocal.Method.Name, o.GetType().Name);
                            }
                        }
                    }
                }
            }

            // now also remove event handler methods of the plugin from all BLogic delegate fields
            FieldInfo[] fieldsOfBL = typeof(BLogic).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo fieldInfo in fieldsOfBL)
            {
                if (fieldInfo.FieldType.BaseType == typeof(MulticastDelegate))
                {
                    Delegate dlgt = (Delegate)fieldInfo.GetValue(BL);
                    if (dlgt != null)
                    {
                        Delegate[] dlgts = dlgt.GetInvocationList();
                        foreach (Delegate dlgtLocal in dlgts)
                        {
                            // Here the match is by module rather than by target. Any handler whose
                            // method is declared in the same module as o's type is removed,
                            // including handlers on other objects from that module.
                            if (dlgtLocal.Method.Module == o.GetType().Module)
                            {
                                dlgt = Delegate.Remove(dlgt, dlgtLocal);
                                fieldInfo.SetValue(BL, dlgt);
                                Trace.Trc("Unregistered BL event handler method {0} for plugin {1}", dlgtLocal.Method.Name, o.GetType().Name);
                            }
                        }
                    }
                }
            }

            IPlugin plugIn = o as IPlugin;
            if (plugIn != null)
            {
                lock (_pluginLocker)
                {
                    for (int j = ActivePlugins.Count - 1; j >= 0; j--)
                    {
                        // Matches by PluginName against the full type name, so every entry with
                        // that name is removed. Template overrides are refreshed after each
                        // removal.
                        if (ActivePlugins[j].PluginName == plugIn.GetType().FullName)
                        {
                            ActivePlugins.RemoveAt(j);
                            BL?.TemplateHelper?.RefreshTemplateOverrides();
                        }
                    }
                }
                // Raised outside the lock after the list has been updated, so handlers already see
                // ActivePlugins without the removed plug-in.
                PluginRemoved(o as IPlugin);
            }
        }

        /// <summary>
        /// Makes firstPlugin's handler run before secondPlugin's for the named event. It does
        /// nothing when either plug-in is null or the order is already right. It throws
        /// ArgumentException when the event field or either plug-in's handler is missing.
        /// </summary>
        public void ChangeEventInvocationOrder(string eventName, IPlugin firstPlugin, IPlugin secondPlugin)
        {
            if (firstPlugin == null || secondPlugin == null)
            {
                return;
            }

            // Only non-public instance fields are searched, so eventName must name a field-like
            // event declared here, such as "OnBeforeKeyPress"; the public OnBeforeConvertSubsidy
            // field is not found. The event needs at least one subscriber, because
            // GetInvocationList is called on its value.
            FieldInfo fieldInfo = GetType().GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);

            if (fieldInfo == null)
            {
                throw new ArgumentException("The event " + eventName + " is not present in PluginManager");
            }

            lock (fieldInfo)
            {
                var mdlgt = (MulticastDelegate)fieldInfo.GetValue(this);
                Delegate[] dlgts = mdlgt.GetInvocationList();
                Delegate dlgt = mdlgt;

                foreach (Delegate dlgtLocal in dlgts)
                {
                    dlgt = Delegate.RemoveAll(dlgt, dlgtLocal);
                }
                List<Delegate> dlgtList = new List<Delegate>(dlgts);
                int firstIndex = -1;
                int secondIndex = -1;
                // If a plug-in has several handlers on the event, the index of its last one is
                // kept.
                for (int i = 0; i < dlgtList.Count; i++)
                {
                    if (dlgtList[i].Target == firstPlugin)
                    {
                        firstIndex = i;
                    }
                    if (dlgtList[i].Target == secondPlugin)
                    {
                        secondIndex = i;
                    }
                }

                if (firstIndex < 0)
                {
                    throw new ArgumentException("The class " + firstPlugin.GetType().FullName + " is not managing the event " + eventName);
                }
                if (secondIndex < 0)
                {
                    throw new ArgumentException("The class " + secondPlugin.GetType().FullName + " is not managing the event " + eventName);
                }
                if (firstIndex < secondIndex)
                {
                    return;
                }

                // Because firstIndex is greater than secondIndex, removing first does not shift
                // second's index. Example: with [A, B, C], first = C and second = A, C is removed
                // from index 2 and inserted at index 0, giving [C, A, B].
                Delegate toMove = dlgtList[firstIndex];
                dlgtList.RemoveAt(firstIndex);
                dlgtList.Insert(secondIndex, toMove);

                dlgt = Delegate.Combine(dlgtList.ToArray());
                fieldInfo.SetValue(this, dlgt);
            }
        }

        /// <summary>
        /// Top maps to position 0 and bottom to int.MaxValue, which the callee clamps to the list
        /// length, so the handler is appended.
        /// </summary>
        public void MoveDelegateToTopOrBottomOfEventInvocationList(string eventName, MethodInfo methodToMove, bool toTop)
        {
            MoveDelegateInEventInvocationList(eventName, methodToMove, toTop ? 0 : int.MaxValue);
        }

        /// <summary>
        /// Moves the first handler whose method name and target type full name match methodToMove
        /// to position pos. If nothing matches, the chain is rebuilt unchanged. The event needs at
        /// least one subscriber.
        /// </summary>
        public void MoveDelegateInEventInvocationList(string eventName, MethodInfo methodToMove, int pos)
        {
            FieldInfo fieldInfo = GetType().GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo == null)
            {
                throw new ArgumentException("The event " + eventName + " is not present in PluginManager");
            }

            lock (fieldInfo)
            {
                Delegate[] delegates = ((MulticastDelegate) fieldInfo.GetValue(this)).GetInvocationList();
                // Clamps an oversized pos to the number of handlers, which means "after the last
                // one".
                if (pos > delegates.Length)
                {
                    pos = delegates.Length;
                }

                List<Delegate> delegateList = new List<Delegate>(delegates);
                for (int j = 0; j < delegateList.Count; j++)
                {
                    if (delegateList[j].Method.Name == methodToMove.Name && delegateList[j].Target.GetType().FullName == methodToMove.DeclaringType.FullName)
                    {
                        // If the handler is already in place, this entry is skipped and the search
                        // continues, so a later handler with the same method and type could still
                        // be moved.
                        if (pos == j)
                        {
                            continue;
                        }

                        Delegate delegToMove = delegateList[j];                            
                        delegateList.RemoveAt(j);
                        // Removing the entry shifts everything after it down by one. Example:
                        // moving A to the bottom of [A, B, C], pos 3 becomes 2 after removal
                        // leaves [B, C], which equals Count, so A is appended, giving [B, C, A].
                        if (pos > j)
                        {
                            pos--;
                        }

                        // Example: moving C to the top of [A, B, C], j is 2 and pos is 0, so after
                        // the removal C is inserted at 0, giving [C, A, B].
                        if (pos < delegateList.Count)
                        {
                            delegateList.Insert(pos, delegToMove);
                        }
                        else
                        {
                            delegateList.Add(delegToMove);
                        }

                        break;
                    }
                }

                Delegate dlgt = Delegate.Combine(delegateList.ToArray());
                fieldInfo.SetValue(this, dlgt);
            }
        }

        /// <summary>
        /// These three checks only forward to the disabled-plugin manager taken from BL.Services.
        /// </summary>
        public bool IsPluginDisabled(string pluginName)
        {
            return _disabledPluginManager.IsPluginDisabled(pluginName);
        }

        public bool IsPluginDisabled(object pluginClass)
        {
            return _disabledPluginManager.IsPluginDisabled(pluginClass);
        }

        public bool IsPluginFunctionDisabled(string pluginName, string functionName)
        {
            return _disabledPluginManager.IsPluginFunctionDisabled(pluginName, functionName);
        }

        /// <summary>
        /// Forwards to the plug-in event manager. The raising methods below read their results from
        /// the args array after this call, so handlers report back by writing into it.
        /// </summary>
        public object InvokeDelegate(string eventName, MulticastDelegate multicastDelegate, params object[] args)
        {
            return _pluginEventManager.InvokeDelegate(eventName, multicastDelegate, args);
        }

        public object InvokeDelegate(string eventName, bool traceOnlyOne, MulticastDelegate multicastDelegate, params object[] args)
        {
            return _pluginEventManager.InvokeDelegate(eventName, traceOnlyOne, multicastDelegate, args);
        }

        #endregion

        #region events

        // Here implemented all events (implementation of them) which the plugins can "hook-up" to.
        // Events are used to notify the Plugins about operations that already happened or are going to happen.
        // !! It is not designed to send commands to the plugin.          

        public event KeyPressEvent OnBeforeKeyPress;

        /// <summary>
        /// This method is called before processing any <see cref="KeyData"/> pressed in the frontend UI.
        /// </summary>
        /// <param name="key">The <see cref="KeyData"/> pressed in the frontend UI.</param>
        /// <returns><see langword="true"/> if the plugin substituted the original key press request; <see langword="false"/> otherwise.</returns>
        internal bool BeforeKeyPress(KeyData key)
        {
            // Handlers receive the key and a false flag in args[1]. The value found in args[1]
            // after the invocation decides whether the key press counts as replaced.
            var substitutedKey = false;

            if (this.OnBeforeKeyPress != null)
            {
                var args = new object[] { key, false };
                this.InvokeDelegate("BeforeKeyPress", true, this.OnBeforeKeyPress, args);
                substitutedKey = SafeConvert.ToBoolean(args[1]);
            }

            return substitutedKey;
        }

        public event BarcodeNotFoundEvent OnBarcodeNotFound;

        /// <summary>
        /// args[1] carries the article code and args[2] the found flag. A null code stays null
        /// instead of going through SafeConvert. With no subscribers, the result is false and the
        /// code is null.
        /// </summary>
        public bool BarcodeNotFound(BarcodeInfo info, out string articleCode)
        {
            bool tmpFound = false;
            articleCode = null;
            if (OnBarcodeNotFound != null)
            {
                object[] args = new object[] { info, null, false };
                InvokeDelegate("BarcodeNotFound", OnBarcodeNotFound, args);
                articleCode = args[1] == null ? null : SafeConvert.ToString(args[1]);
                tmpFound = SafeConvert.ToBoolean(args[2]);
            }
            return tmpFound;
        }

        /// <summary>
        /// Offers a message box to the plugins (see IPluginEventManager.ShowingMessage); true when one
        /// of them showed it instead.
        /// </summary>
        public bool ShowingMessage(QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters p, out bool returnValue)
        {
            return _pluginEventManager.ShowingMessage(p, out returnValue);
        }

        public event ShowingMessageEvent OnShowingMessage
        {
            add { _pluginEventManager.OnShowingMessage += value; }
            remove { _pluginEventManager.OnShowingMessage -= value; }
        }

        public event ExceptionEvent OnException;

        /// <summary>
        /// Offers an exception about to be shown to the plugins; true when a handler processed it.
        /// </summary>
        public bool Exception(Exception e, string message, bool showDialog)
        {
            // args[3] is the processed flag and starts false. With no subscribers the result is
            // false.
            bool processed = false;
            if (OnException != null)
            {
                object[] args = new object[] { e, message, showDialog, false };
                InvokeDelegate("OnException", OnException, args);
                processed = SafeConvert.ToBoolean(args[3]);
            }
            return processed;
        }

        public event EventHandler<DecodeBarcodeArgs> OnDecodeBarcode
        {
            add { _pluginEventManager.OnDecodeBarcode += value; }
            remove { _pluginEventManager.OnDecodeBarcode -= value; }
        }

        public event CreateSimpleVariableBarcodeEvent OnCreateSimpleVariableBarcode;

        /// <summary>
        /// The barcode in args[2] is taken only when args[3] is true. A code written without that
        /// flag is ignored and null is returned.
        /// </summary>
        public string CreateSimpleVariableBarcode(DbPromotion promo, decimal? barcodeValue)
        {
            string barcode = null;
            if (OnCreateSimpleVariableBarcode != null)
            {
                object[] args = new object[] { promo, barcodeValue, null, false };
                InvokeDelegate("CreateSimpleVariableBarcode", OnCreateSimpleVariableBarcode, args);
                if (SafeConvert.ToBoolean(args[3]))
                {
                    barcode = args[2] == null ? null : SafeConvert.ToString(args[2]);
                }
            }
            return barcode;
        }

        public event WriteCouponsWhiteListEvent OnWriteCouponsWhiteList;

        /// <summary>
        /// args[2] tells whether a plug-in wrote the white list. With no subscribers the result is
        /// false.
        /// </summary>
        public bool WriteCouponsWhiteList(XmlStringWriter writer, List<TransPromotion.VariableBarcodeCouponData> couponsVariablePromotions)
        {
            bool pluginWriteCouponsWhiteList = false;
            if (OnWriteCouponsWhiteList != null)
            {
                object[] args = new object[] { writer, couponsVariablePromotions, false };
                InvokeDelegate("WriteCouponsWhiteList", OnWriteCouponsWhiteList, args);
                pluginWriteCouponsWhiteList = SafeConvert.ToBoolean(args[2]);
            }
            return pluginWriteCouponsWhiteList;
        }

        /// <summary>
        /// This event is still raised first by AllowCloseTransaction.
        /// </summary>
        [Obsolete("This event is obsolete. Use the OnAllowCloseTransaction and OnBeforeCommitTransaction events instead.")]
        public event BeforeCloseTransactionEvent OnBeforeCloseTransaction;

        public event AllowCloseTransactionEvent OnAllowCloseTransaction;

        /// <summary>
        /// Works in two stages. When the obsolete event's flag is true, the starting answer becomes
        /// false; OnAllowCloseTransaction then receives that answer and may change it either way.
        /// Example: an old handler sets true, so allow starts false; a new handler then sets
        /// args[1] to true and the close is allowed. With no subscribers the result is true.
        /// </summary>
        public virtual bool AllowCloseTransaction(Transaction transaction)
        {
            var pluginActivated = false;

            if (OnBeforeCloseTransaction != null)
            {
                object[] args = { transaction, pluginActivated };
                InvokeDelegate("BeforeCloseTransaction", OnBeforeCloseTransaction, args);
                pluginActivated = SafeConvert.ToBoolean(args[1]);
            }

            bool? allow = !pluginActivated;

            if (OnAllowCloseTransaction != null)
            {
                var args = new object[] { transaction, allow };
                InvokeDelegate("OnAllowCloseTransaction", OnAllowCloseTransaction, args);
                allow = SafeConvert.ToBoolean(args[1]);
            }

            return allow.GetValueOrDefault();
        }

        public event AllowCloseTransactionEvent OnBeforeCommitTransaction;

        /// <summary>
        /// Invoked before the transaction is committed.
        /// </summary>
        /// <returns>False - if the transaction commit should be aborted</returns>
        public virtual bool BeforeCommitTransaction(Transaction transaction)
        {
            // The commit goes ahead by default; a handler sets args[1] to false to abort it.
            bool successfullyCommit = true;
            if (OnBeforeCommitTransaction != null)
            {
                var args = new object[] { transaction, successfullyCommit };
                InvokeDelegate("BeforeCommitTransaction", OnBeforeCommitTransaction, args);
                successfullyCommit = SafeConvert.ToBoolean(args[1]);
            }

            return successfullyCommit;
        }

        public event BeforeCloseTransactionEvent OnBeforeCheckFiscalData;

        /// <summary>
        /// Returns whether anyone is subscribed, not whether a handler acted. abort is overwritten
        /// only in that case, and handlers always start from false rather than from the caller's
        /// abort value.
        /// </summary>
        public bool BeforeCheckFiscalData(Transaction transaction, ref bool abort)
        {
            bool activated = false;
            if (OnBeforeCheckFiscalData != null)
            {
                object[] args = { transaction, false };
                InvokeDelegate("BeforeCheckFiscalData", OnBeforeCheckFiscalData, args);
                abort = SafeConvert.ToBoolean(args[1]);
                activated = true;
            }
            return activated;
        }

        /// <summary>
        /// Called by BLOGIC before ShowChangeDialog is handled
        /// </summary>
        public event BeforeShowChangeDialog OnBeforeShowChangeDialog;

        /// <summary>
        /// Fired before the ChangeDialog is shown.
        /// </summary>
        public void BeforeShowChangeDialog(decimal cashChange, TransPayment[] currencyChanges, ref bool showChangeDialog, ref string changeMsg)
        {
            // The ref values seed args[2] and args[3] and are read back from there, so handlers
            // can suppress the dialog or change its message.
            if (OnBeforeShowChangeDialog != null)
            {
                object[] args = { cashChange, currencyChanges, showChangeDialog, changeMsg };
                InvokeDelegate("BeforeShowChangeDialog", OnBeforeShowChangeDialog, args);
                showChangeDialog = SafeConvert.ToBoolean(args[2]);
                changeMsg = SafeConvert.ToString(args[3]);
            }
        }


        /// <summary>
        /// This event is fired after the transaction is closed. The transaction is passed to the handlers.
        /// </summary>
        public event SimpleTransactionNotificationEvent OnAfterCloseTransaction;

        public virtual void AfterCloseTransaction(Transaction transaction)
        {
            // This is a notification only; nothing is read back from the arguments.
            InvokeDelegate("AfterCloseTransaction", OnAfterCloseTransaction, transaction);
        }

        public event AbortCloseTransactionEvent OnAbortCloseTransaction;

        /// <summary>
        /// This event is fired when closing the transaction is aborted, with the status of the close operation.
        /// </summary>
        protected internal virtual void AbortCloseTransaction(Transaction transaction, BLogic.CloseTransactionStatus status)
        {
            InvokeDelegate("AbortCloseTransaction", OnAbortCloseTransaction, transaction, status);
        }

        public event AfterDeleteModifyTransactionEvent OnAfterDeleteModifyTransaction;

        internal void AfterDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive)
        {
            InvokeDelegate(string.Format("OnAfterDeleteModifyTransaction (deleteType {0})", deleteType), OnAfterDeleteModifyTransaction, transaction, deleteType, interactive);
        }

        public event AfterCreateReversalTransactionEvent OnAfterCreateReversalTransaction;

        /// <summary>
        /// The result is inverted: true when no handler set args[3], and false once a handler set
        /// it to true.
        /// </summary>
        internal bool AfterCreateReversalTransaction(Transaction reversedTransaction, Transaction originalTransaction, TransactionResumeData.DeleteTypes deleteType)
        {
            var plugActivated = false;
            if (OnAfterCreateReversalTransaction != null)
            {
                object[] args = { reversedTransaction, originalTransaction, deleteType, plugActivated };
                InvokeDelegate(string.Format("OnAfterCreateReversalTransaction (deleteType {0})", deleteType), OnAfterCreateReversalTransaction, args);
                plugActivated = SafeConvert.ToBoolean(args[3]);
            }
            return !plugActivated;
        }

        public event SerializeTransItemEvent OnSerializeToPrinterTransItemInElement;

        internal void SerializeToPrinterTransItemInElement(XmlStringWriter writer, TransItem item)
        {
            // The four transaction-item serialization hooks differ only in their event and name.
            // Each passes the writer and item with traceOnlyOne true and reads nothing back.
            InvokeDelegate("OnSerializeToPrinterTransItemInElement", true, OnSerializeToPrinterTransItemInElement, writer, item);
        }

        public event SerializeTransItemEvent OnSerializeToPrinterTransItemOutOfElement;

        internal void SerializeToPrinterTransItemOutOfElement(XmlStringWriter writer, TransItem item)
        {
            InvokeDelegate("OnSerializeToPrinterTransItemOutOfElement", true, OnSerializeToPrinterTransItemOutOfElement, writer, item);
        }

        public event SerializeTransItemEvent OnSerializeToDbTransItemInElement;

        internal void SerializeToDbTransItemInElement(XmlStringWriter writer, TransItem item)
        {
            InvokeDelegate("OnSerializeToDbTransItemInElement", true, OnSerializeToDbTransItemInElement, writer, item);
        }

        public event SerializeTransItemEvent OnSerializeToDbTransItemOutOfElement;

        internal void SerializeToDbTransItemOutOfElement(XmlStringWriter writer, TransItem item)
        {
            InvokeDelegate("OnSerializeToDbTransItemOutOfElement", true, OnSerializeToDbTransItemOutOfElement, writer, item);
        }

        public event EventHandler<SerializeToDbBaseSignatureArgs> OnSerializeBaseSignatureEvent;

        /// <summary>
        /// The args object is returned in every case, including when there are no subscribers.
        /// Handlers receive the signature as the first argument and this args object as the second.
        /// </summary>
        internal SerializeToDbBaseSignatureArgs SerializeToDbBaseSignatureInElement(
            XmlStringWriter writer,
            BaseSignature signature,
            Transaction transaction)
        {
            var args = new SerializeToDbBaseSignatureArgs
            {
                Transaction = transaction,
                Writer = writer
            };

            if (OnSerializeBaseSignatureEvent != null)
            {
                BaseSignature signatureCp = signature;
                InvokeDelegate("OnSerializeBaseSignatureEvent", OnSerializeBaseSignatureEvent, signatureCp, args);
            }

            return args;
        }

        /// <summary>
        /// Nested delegate type shared by the four withdrawal serialization events below.
        /// </summary>
        public delegate void SerializeWithdrawalTransItemEvent(XmlStringWriter writer, LocalDBClassBase item);

        public event SerializeWithdrawalTransItemEvent OnSerializeToPrinterWithdrawalTransItemInElement;

        internal void SerializeToPrinterWithdrawalTransItemInElement(XmlStringWriter writer, LocalDBClassBase item)
        {
            InvokeDelegate("OnSerializeToPrinterWithdrawalTransItemInElement", true, OnSerializeToPrinterWithdrawalTransItemInElement, writer, item);
        }

        public event SerializeWithdrawalTransItemEvent OnSerializeToPrinterWithdrawalTransItemOutOfElement;

        internal void SerializeToPrinterWithdrawalTransItemOutOfElement(XmlStringWriter writer, LocalDBClassBase item)
        {
            InvokeDelegate("OnSerializeToPrinterWithdrawalTransItemOutOfElement", true, OnSerializeToPrinterWithdrawalTransItemOutOfElement, writer, item);
        }

        public event SerializeWithdrawalTransItemEvent OnSerializeToDbWithdrawalTransItemInElement;

        public void SerializeToDbWithdrawalTransItemInElement(XmlStringWriter writer, LocalDBClassBase item)
        {
            InvokeDelegate("OnSerializeToDbWithdrawalTransItemInElement", true, OnSerializeToDbWithdrawalTransItemInElement, writer, item);
        }

        public event SerializeWithdrawalTransItemEvent OnSerializeToDbWithdrawalTransItemOutOfElement;

        public void SerializeToDbWithdrawalTransItemOutOfElement(XmlStringWriter writer, LocalDBClassBase item)
        {
            InvokeDelegate("OnSerializeToDbWithdrawalTransItemOutOfElement", true, OnSerializeToDbWithdrawalTransItemOutOfElement, writer, item);
        }

        /// <summary>
        /// Gets fired when a record is inserted into the local database, just before it's written.
        /// </summary>
        public event ModifyRecordDataEvent OnModifyRecordData;

        /// <summary>
        ///  Invoke modify record data to modify record, before it is inserted into the database.
        /// </summary>
        internal void ModifyRecordData(LocalDBClassBase record)
        {
            // A null record is not offered to the handlers.
            if (record != null)
            {
                InvokeDelegate("OnModifyRecordData", true, OnModifyRecordData, record);
            }
        }

        /// <summary>
        /// Gets fired when a select statement is sent to the local database. Allows modifying of the select statement before it is executed.
        /// </summary>
        public event ModifyLocalSQLStatementEvent OnModifyLocalSQLStatement;

        /// <summary>
        /// Invoke modify select statement to modify sql statement string, before it is executed by the local database.
        /// </summary>
        internal void ModifyLocalSelectStatement(ref string sqlStatement)
        {
            object[] args = { sqlStatement };   // Do not remove, otherwise the delegate doesn't put back the changed sqlStatement
            InvokeDelegate("OnModifyLocalSQLStatement", true, OnModifyLocalSQLStatement, args);
            // Whatever is left in args[0] replaces the caller's statement, including when nothing
            // is subscribed.
            sqlStatement = SafeConvert.ToString(args[0]);
        }

        public event AfterCustomerEvent OnAfterCustomerAdded;

        /// <summary>
        /// A handler that sets args[1] to true takes over. The business logic's CustomerAdded
        /// coordination event is then skipped and true is returned; otherwise CoordinEvent runs and
        /// the result is false.
        /// </summary>
        public virtual bool AfterCustomerAdded(TransCustomer customer)
        {
            var handled = false;
            if (OnAfterCustomerAdded != null)
            {
                object[] args = { customer, handled };
                InvokeDelegate("OnAfterCustomerAdded", OnAfterCustomerAdded, args);
                handled = SafeConvert.ToBoolean(args[1]);
            }

            if (!handled)
            {
                BL.CoordinEvent(BLogic.BLogicEvents.CustomerAdded, customer, null);
            }

            return handled;
        }

        public event BeforePriceLevelConversionEvent OnBeforePriceLevelConversion;

        #endregion
    }
}
