/*
 * Starts and installs the entry executable as a Windows service and reads its settings from a
 * configuration file next to it. Settings lookups first resolve the config file (a forced path,
 * then "<exe>.config", then the older "<exe>.cfg"), load it as XML and then query either an
 * appSettings entry or a named element. InitService picks console, install, uninstall or service
 * mode from the command line, and ProcessInstall keeps an optional service name in a ".name" file
 * that GetServiceName reads back. GetAppSettings can redirect every later lookup to a .config file
 * given on the command line, through the shared static forcedConfigFileName.
 */
#region Using directives

using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Xml;
using System.Collections.Specialized;
using QUAVORIX.Debug;

#endregion

namespace QUAVORIX.DbHelper {
    public class ServiceSupport : IServiceSupport {
        #region Fields and Properties

        /// <summary>
        /// Set only by GetAppSettings, after a .config file named on the command line loads. From
        /// then on GetServiceConfigFileName returns it without checking that it exists, and nothing
        /// in this class ever clears it.
        /// </summary>
        private static string forcedConfigFileName;

        /// <summary>
        /// Logical db alias where the service reads data
        /// </summary>
        public static bool GetServiceDbAlias(out string dbAlias) {
            // The error text is discarded; callers that need the reason use the two-out overload.
            string errorMessage;
            return GetServiceDbAlias(out dbAlias, out errorMessage);
        }

        /// <summary>
        /// Returns the service's config file name, if exists, or empty if not
        /// </summary>
        public static string ServiceConfigFileName {
            get {
                bool newFormat, exists;
                return GetServiceConfigFileName(out newFormat, out exists);
            }
        }

        /// <summary>
        /// Resolves the config path in a fixed order: the forced name, then "&lt;exe&gt;.config"
        /// (new format), then "&lt;exe&gt;.cfg" (old format). For C:\svc\app.exe it checks
        /// app.exe.config first and then app.cfg. When neither exists it still returns the .config
        /// path with exists false, so error messages can name the file that was expected.
        /// </summary>
        private static string GetServiceConfigFileName(out bool newFormat, out bool exists) {
            newFormat = true;
            exists = true;
            if (!String.IsNullOrEmpty(forcedConfigFileName)) return forcedConfigFileName;

            Assembly currentAssembly = Assembly.GetEntryAssembly();
            // There is no entry assembly, for example when the code is loaded by an unmanaged
            // host. It returns an empty name and exists false.
            if (currentAssembly == null) {
                exists = false;
                return "";
            }
            string name = currentAssembly.Location;
            string newName = name + ".config";
            string oldName = System.IO.Path.ChangeExtension(name, ".cfg");
            if (File.Exists(newName)) {
                // If both files are present, the .config file wins and the old .cfg is only
                // reported in a trace message.
                if (File.Exists(oldName)) {
                    Trace.Trc("QUAVORIX Service: the valid configuration file is {0}, \nbut in the same folder there is still an old configuration file named {1}.\nThis file will be ignored.", Path.GetFileName(newName), Path.GetFileName(oldName));
                }
                return newName;
            }
            if (File.Exists(oldName)) {
                newFormat = false;
                return oldName;
            }
            exists = false;
            return newName;
        }

        /// <summary>
        /// Obsolete from version 4.4.0.0.
        /// Left (with empty body) only for avoiding compilation errors.
        /// </summary>
        [Obsolete("Obsolete from version 4.4.0.0. Left (with empty body) only for avoiding compilation errors.")]
        public static void CheckConfigFileName() {
        }

        /// <summary>
        /// Logical db alias where the service reads data, or error message
        /// </summary>
        public static bool GetServiceDbAlias(out string dbAlias, out string errorMessage) {
            dbAlias = "";
            try {
                // A null result means the parameter is missing or the file could not be read, and
                // errorMessage is already filled in. An empty string means the element or
                // attribute exists but holds no text.
                dbAlias = GetConfigurationParameter("services-dbalias", out errorMessage);
                if (dbAlias == null) return false;
                if (dbAlias == "") {
                    // e' presente in configFile ma vuoto
                    bool isNewFormat;
                    bool configExists;
                    // Resolves the file again only to name it in the message; the format and
                    // existence flags are not used here.
                    string configFileName = GetServiceConfigFileName(out isNewFormat, out configExists);
                    errorMessage = String.Format("QUAVORIX service: service-dbalias is present, but empty, in config file {0}", configFileName);
                    return false;
                }
                return true;
            }
            catch (Exception e) {
                errorMessage = String.Format("QUAVORIX service: error while retrieving service-dbalias:\n{0}", e.Message);
                return false;
            }
        }

        #endregion

        #region Public methods

        public static XmlNode GetConfigurationNode() {
            // With a null name, the new format falls back to the "quavorix-server-service" child
            // of the root.
            return GetConfigurationNode(null);
        }

        /// <summary>
        /// Returns null when the file is missing, unreadable or has no root element. For the new
        /// format it returns the named child, defaulting to "quavorix-server-service". For the old
        /// format it returns the root whatever the name.
        /// </summary>
        public static XmlNode GetConfigurationNode(string nodeName) {
            try {
                bool isNewFormat;
                bool exists;
                string configFileName = GetServiceConfigFileName(out isNewFormat, out exists);
                if (!exists) return null;

                Trace.TrcFull("QUAVORIX service: Trying to read from configuration file {0}", configFileName);

                XmlDocument xmlDoc = new XmlDocument();
                // Turning off the resolver stops the loader from fetching external DTDs or
                // entities that the file refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configFileName);
                XmlNode configNode = xmlDoc.DocumentElement;
                if (configNode == null) return null;

                if (isNewFormat) {
                    if (String.IsNullOrEmpty(nodeName)) {
                        nodeName = "quavorix-server-service";
                    }
                    // SelectSingleNode takes nodeName as a relative XPath from the root element,
                    // so a nested path such as "a/b" also works.
                    return configNode.SelectSingleNode(nodeName);
                }
                return configNode;
            }
            catch (Exception) {
                // Any load or XPath error, including malformed XML, is swallowed and reported the
                // same way as a missing node.
                return null;
            }
        }

        public static string GetConfigurationParameter(string parameterName, out string errorMessage) {
            return GetConfigurationParameter("quavorix-server-service", parameterName, out errorMessage);
        }

        /// <summary>
        /// Returns null with errorMessage set on every failure, and never throws. For the new
        /// format the appSettings form wins: with &lt;appSettings&gt;&lt;add key="services-dbalias"
        /// value="X"/&gt;&lt;/appSettings&gt; the result is "X", whatever the section holds. The
        /// section form
        /// &lt;sectionName&gt;&lt;parameterName&gt;text&lt;/parameterName&gt;&lt;/sectionName&gt;
        /// is tried only when no add entry matches. For the old format sectionName is ignored and
        /// the parameter is a direct child element of the root.
        /// </summary>
        public static string GetConfigurationParameter(string sectionName, string parameterName, out string errorMessage) {
            errorMessage = "";
            bool isNewFormat;
            bool configExists;
            string configFileName;
            XmlNode configNode;
            try {
                configFileName = GetServiceConfigFileName(out isNewFormat, out configExists);
                if (!configExists) {
                    errorMessage = String.Format("QUAVORIX service: service configuration file not found:\n{0}", configFileName);
                    return null;
                }

                Trace.TrcFull("QUAVORIX service: Trying to read parameter {0} from configuration file {1}", parameterName, configFileName);

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configFileName);
                configNode = xmlDoc.DocumentElement;
                if (configNode == null) {
                    errorMessage = String.Format("QUAVORIX service: The body of the configuration file is empty.");
                    return null;
                }

                if (isNewFormat) {
                    // The parameter name is placed into the XPath expression as it is, so it must
                    // not contain a single quote.
                    XmlNode node = configNode.SelectSingleNode(string.Format("appSettings/add[@key='{0}']", parameterName));
                    if (node == null) {
                        if (String.IsNullOrEmpty(sectionName)) {
                            errorMessage = String.Format("QUAVORIX service: section name cannot be null");
                            return null;
                        }
                        // Only reached when no appSettings entry matched, which is why an empty
                        // section name is an error here and not earlier.
                        node = configNode.SelectSingleNode(string.Format(sectionName + "/{0}", parameterName));
                        if (node == null) {
                            errorMessage = String.Format("QUAVORIX service: parameter {0} not found in config file\n{1}", parameterName, configFileName);
                            return null;
                        }
                        return node.InnerText;
                    }
                    // A matching add element without a value attribute is an error, not a fallback
                    // to the section form.
                    XmlAttribute valueAttribute = node.Attributes["value"];
                    if (valueAttribute == null) {
                        errorMessage = String.Format("QUAVORIX service: attribute 'value' not found for node <add key=\"services-dbalias\" value=\"xxx\" /> in config file\n{0}", configFileName);
                        return null;
                    }
                    return valueAttribute.InnerText;
                }

                XmlNode parameterNode = configNode.SelectSingleNode(parameterName);
                if (parameterNode == null) {
                    errorMessage = String.Format("QUAVORIX service: node <server-config><services-dbalias> not found in config file\n{0}", configFileName);
                    return null;
                }
                return parameterNode.InnerText;
            }
            catch (Exception e) {
                errorMessage = String.Format("QUAVORIX service: error while retrieving paramerer {0}:\n{1}", parameterName, e.Message);
                return null;
            }
        }

        /// <summary>
        /// InitService for the entry assembly's own service, its first ServiceBase class.
        /// </summary>
        public int InitializeService(string[] args) {
            // Picks the first concrete ServiceBase subclass in the order GetTypes returns them. It
            // is null if the entry assembly has none.
            Type serviceType = Array.Find(Assembly.GetEntryAssembly().GetTypes(), t => typeof(ServiceBase).IsAssignableFrom(t) && !t.IsAbstract);
            return InitService(args, serviceType);
        }

        /// <summary>
        /// Returns 0 except when installing or uninstalling fails, which returns 1. Mode matching
        /// ignores case because the first argument is lowered. With no arguments and no interactive
        /// session, the mode stays empty and the process runs under the service control manager.
        /// With three or more arguments the mode depends only on whether the session is
        /// interactive.
        /// </summary>
        public static int InitService(string[] args, Type serviceType) {
            string runMode = "";
            string nameArgument = null;

            if (args.Length == 1) {
                // /application, /console, /install, /uninstall
                runMode = args[0].ToLower();
            }
            else if (args.Length == 2) {
                // /install  /name:xxx
                runMode = args[0].ToLower();
                // The second argument is passed on as given, for example "/name:Alpha";
                // ProcessInstall checks its form.
                nameArgument = args[1];
            }
            else if (System.Environment.UserInteractive) {
                // Starting without arguments from a desktop session runs the service as a console
                // application instead of failing under ServiceBase.Run.
                runMode = "/application";
            }

            //Set working directory to the assemblies folder
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));

            // The working directory is set before any mode runs, so relative file paths resolve
            // against the executable's folder rather than wherever the process was started.
            switch (runMode) {
                case "/application":
                case "/console":
                    //sembra un programma da console, esegue come applicazione
                    {
                        ServiceBase program = (ServiceBase)Activator.CreateInstance(serviceType);
                        // OnStart and OnStop are protected members of ServiceBase, so they are
                        // reached through reflection with NonPublic binding. OnStart receives an
                        // empty argument array.
                        serviceType.InvokeMember("OnStart",
                            BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
                            null,
                            program,
                            new object[] { new string[0] });
                        Console.WriteLine("Press enter to terminate the service");
                        Console.ReadLine();
                        serviceType.InvokeMember("OnStop",
                            BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
                            null,
                            program,
                            new object[0]);
                    }
                    break;
                case "/install":
                    // nameArgument is passed only for install; uninstall always clears the saved name.
                    return ProcessInstall(true, nameArgument);
                case "/uninstall":
                    return ProcessInstall(false, null);
                case "":
                    // Blocks until the service control manager stops the service.
                    ServiceBase.Run((ServiceBase)Activator.CreateInstance(serviceType));
                    break;
                default:
                    // Any unrecognised first argument only prints usage and still returns 0.
                    Console.WriteLine("Command line parameters:");
                    Console.WriteLine("None         - Execute as service");
                    Console.WriteLine("/application - Execute as a console application");
                    Console.WriteLine("/install     - Install the program as a service");
                    Console.WriteLine("/uninstall   - Uninstall the service");
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Stores the name before installing and uninstalls through the same installer helper. The
        /// ".name" file sits next to the executable, for example app.exe gives app.name.
        /// </summary>
        private static int ProcessInstall(bool install, string serviceName) {
            string fullName = Assembly.GetEntryAssembly().Location;
            string serviceNameFileName = Path.ChangeExtension(fullName, ".name");
            // copia eventuale /name:XXX
            if (serviceName != null) {
                // "/name:" is six characters, so the argument must be longer than ten, which means
                // at least five characters after the prefix. The whole argument, prefix included,
                // is written, and GetServiceName strips everything up to the first colon.
                if (serviceName.StartsWith("/name:") && serviceName.Length > 10) {
                    using (StreamWriter sw = new StreamWriter(serviceNameFileName)) {
                        sw.WriteLine(serviceName);
                    }
                }
                else {
                    Console.WriteLine("Invalid command line parameter '{0}'", serviceName);
                    // A malformed name aborts without installing, yet still returns the success
                    // code 0.
                    return 0;
                }
            }
            string[] installParams;
            if (install) {
                installParams = new string[] { fullName };
            }
            else {
                installParams = new string[] { "/u", fullName };
            }
            try {
                // "/u" before the path makes the installer helper uninstall instead of install.
                // Any failure is printed and turned into exit code 1.
                ManagedInstallerClass.InstallHelper(installParams);
                if (!install) {
                    // cancella file dei servicenames
                    File.Delete(serviceNameFileName);
                }
                return 0;
            }
            catch (Exception serviceInstallException) {
                Console.WriteLine(serviceInstallException.Message);
                return 1;
            }
        }

        /// <summary>
        /// Reads back the name saved by ProcessInstall. "/name:Alpha" gives "Alpha", and a line
        /// without a colon is returned whole because IndexOf gives -1 and the cut starts at 0. If
        /// the file exists but is empty, ReadLine gives null and null is returned, not defaultName.
        /// </summary>
        public static string GetServiceName(string defaultName) {
            string serviceNameFileName = Path.ChangeExtension(Assembly.GetEntryAssembly().Location, ".name");
            string serviceName = defaultName;
            if (File.Exists(serviceNameFileName)) {
                using (StreamReader sr = new StreamReader(serviceNameFileName)) {
                    serviceName = sr.ReadLine();
                    if (serviceName != null) {
                        serviceName = serviceName.Substring(serviceName.IndexOf(":") + 1);
                    }
                }
            }
            return serviceName;
        }

        /// <summary>
        /// Returns the given collection unchanged unless an argument ends in ".config" (any case)
        /// and names an existing file. For each such argument a fresh collection is built from its
        /// appSettings/add entries, so the last matching argument wins.
        /// </summary>
        public static NameValueCollection GetAppSettings(NameValueCollection configurationManagerAppSettings, string[] args) {
            NameValueCollection collection = configurationManagerAppSettings;
            if (args.Length != 0) {
                foreach (string arg in args) {
                    if (arg.ToLower().EndsWith(".config") && File.Exists(arg)) {
                        // trattasi di configFile in argomento
                        try {
                            // The replacement collection is assigned before the file is parsed. If
                            // loading or an entry fails, the caller gets an empty or partly filled
                            // collection instead of the original one.
                            collection = new NameValueCollection();
                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            using (XmlTextReader reader = new XmlTextReader(arg) { XmlResolver = null }) {
                                doc.Load(reader);
                            }
                            // forza definitivamente  configFile name
                            forcedConfigFileName = arg;
                            XmlNode root = doc.DocumentElement;
                            if (root != null) {
                                XmlNodeList appSettings = root.SelectNodes("appSettings/add");
                                if (appSettings != null) {
                                    foreach (XmlNode node in appSettings) {
                                        // An add element missing key or value throws here. The
                                        // exception is logged, and the entries added before it are
                                        // kept.
                                        string key = node.Attributes["key"].Value;
                                        string value = node.Attributes["value"].Value;
                                        // NameValueCollection.Add keeps repeated keys by appending
                                        // their values instead of replacing them.
                                        collection.Add(key, value);
                                    }
                                }
                            }
                        }
                        catch (Exception ex) {
                            Trace.LogException(ex, String.Format("Unable to read configuration file {0}", arg), false);
                        }
                    }
                }
            }
            return collection;
        }
        #endregion

    }
}
