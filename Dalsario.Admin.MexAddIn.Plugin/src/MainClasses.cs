/*
 * Registers with the host plugin manager, then finds and starts add-ins from the Plugins folder
 * beside the executable. Register stores the manager and main form on this instance and in the
 * static GenParam fields, and shows a message box if a non-empty parameter file is present. It
 * then scans matching "*.IExplorer*.dll" assemblies. Each public class implementing IMexAddIn is
 * created, given the manager and form through DalsarioReg, and kept in Addins. A .dic file with
 * the same base name is loaded as a translation dictionary, and failures are logged per file or
 * per type so the scan carries on.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;


namespace Dalsario.Admin.MexAddIn  
{
    internal class EXTKeyConfigExplorer : IPlugin
    {
        /// <summary>
        /// Holds each add-in whose DalsarioReg returned without throwing, in load order; entries
        /// are only ever appended.
        /// </summary>
        protected readonly System.Collections.ArrayList Addins = new System.Collections.ArrayList();
        QUAVORIX.Admin.Plugins.PluginManager PM_;
        MainForm mainForm_;
        /// <summary>
        /// True only when the dalsario_dev_checkplugin parameter file has any content, even
        /// whitespace; it adds a message box during Register.
        /// </summary>
        bool bDalsarioCheck;
        /// <summary>
        /// Reads the whole text of Plugins\&lt;name&gt;.txt beside the entry assembly, or beside
        /// the executing assembly when there is no entry assembly. For "dalsario_dev_checkplugin"
        /// it reads Plugins\dalsario_dev_checkplugin.txt. A missing file or any exception yields
        /// "", so an empty file and a missing one look the same to callers.
        /// </summary>
        public string GetParametro(string sParametro)
        {
            string sParametroValore = "";
            try
            {
                Assembly fileAssembly;
                fileAssembly = Assembly.GetEntryAssembly();
                if (fileAssembly == null)
                    fileAssembly = Assembly.GetExecutingAssembly();
                string param_file = Path.GetDirectoryName(fileAssembly.Location) + "\\Plugins\\" + sParametro + ".txt";
                if (File.Exists(param_file))
                {
                    sParametroValore = File.ReadAllText(param_file);
                    QUAVORIX.Core.Debug.Trace.Log("DALSARIO DEV CHECK Parametro " + sParametro + "=" + sParametroValore);
                }
            }
            catch (Exception e)
            {
                QUAVORIX.Core.Debug.Trace.LogException(e, "DALSARIO DEV CHECK EXC.", false);
            }
            return sParametroValore;
        }
        public bool Register(QUAVORIX.Admin.Plugins.PluginManager PM, MainForm mainForm)
        {
            PM_ = PM;
            mainForm_ = mainForm;
            // A second Register call overwrites these shared static values for every reader of
            // GenParam.
            GenParam.PM = PM;
            GenParam.mainForm = mainForm;
            if (GetParametro("dalsario_dev_checkplugin") != "")
                bDalsarioCheck = true;
            QUAVORIX.Core.Debug.Trace.Log("DALSARIO Admin DEV CHECK REGISTER ");
            if (System.Diagnostics.Debugger.IsAttached)
                QUAVORIX.Core.Debug.Trace.Log("DALSARIO Admin Debugger IsAttached");
            else
                QUAVORIX.Core.Debug.Trace.Log("DALSARIO Admin Debugger Not IsAttached");
            if (bDalsarioCheck)
                System.Windows.Forms.MessageBox.Show("PLUGIN Admin DEV CHECK EXPLORER : Register");
            // Add-ins load only after PM_ and mainForm_ are set, because each one receives them in
            // DalsarioReg.
            this.InitializeAddins();
            QUAVORIX.Core.Debug.Trace.Log("DALSARIO Admin DEV CHECK Register");
            return true;
        }
        private void InitializeAddins(System.Collections.Specialized.StringCollection AddinsPaths)
        {
            this.LoadAddins(AddinsPaths);
        }
        private void InitializeAddins()
        {
            System.Collections.Specialized.StringCollection AddinsPaths =
                new System.Collections.Specialized.StringCollection();
            // Only one search entry is built here; LoadAddins also accepts entries holding several
            // folders separated by ';'.
            AddinsPaths.Add(Path.GetDirectoryName(Application.ExecutablePath) + "/Plugins/");
            this.InitializeAddins(AddinsPaths);
        }
        internal void LoadAddins(System.Collections.Specialized.StringCollection AddinsPaths)
        {
            System.Collections.Specialized.StringEnumerator addinsPathsEnum = AddinsPaths.GetEnumerator();

            while (addinsPathsEnum.MoveNext())
            {
                // An entry such as "A;B" is scanned as two folders, A and then B, in that order.
                string[] directorypaths = addinsPathsEnum.Current.Split(';');
                foreach (string directoryPath in directorypaths)
                {
                    string toScripts = Path.GetFullPath(directoryPath);
                    // The default Plugins folder is worked out the same way so that a missing
                    // default folder stays silent, while any other missing folder logs a warning.
                    string toPlugins = Path.GetFullPath(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "/Plugins/");
                    bool AddinsPathIsPlugins = toScripts == toPlugins;
                    if (!Directory.Exists(toScripts))
                    {
                        if (!AddinsPathIsPlugins)
                            Trace.Log("Warning: The IExplorer directory {0} does not exist.", toScripts);
                    }
                    else
                    {
                        // The pattern matches names such as Foo.IExplorer.dll or
                        // Foo.IExplorer.Tools.dll, but not Foo.dll.
                        string[] assemblyFiles = Directory.GetFiles(toScripts, "*.IExplorer*.dll");

                        // Sorting the full paths with the default string comparer makes load
                        // order, and so the order of Addins, follow file names rather than file
                        // system order.
                        Array.Sort<string>(assemblyFiles);

                        if (assemblyFiles.Length == 0)
                        {
                            Trace.Log("Warning: The addin directory {0} does not contain any .IExplorer file.", toScripts);
                        }
                        foreach (string path in assemblyFiles)
                        {
                            // An exception from LoadFile or GetTypes is logged and the scan moves
                            // on to the next file.
                            Assembly myAssembly;
                            System.Type[] assemblyTypes;
                            try
                            {
                                myAssembly = Assembly.LoadFile(path);
                                assemblyTypes = myAssembly.GetTypes();
                            }
                            catch (System.Exception loadEx)
                            {
                                Trace.LogException(loadEx, true);
                                continue;
                            }
                            foreach (System.Type assemblyType in assemblyTypes)
                            {
                                try
                                {
                                    // IsClass also admits abstract classes. CreateInstance then
                                    // throws for them, or for a class without a public
                                    // parameterless constructor, and the catch below logs it.
                                    if (assemblyType.IsPublic && assemblyType.IsClass && typeof(IMexAddIn).IsAssignableFrom(assemblyType))
                                    {
                                        Trace.Log(".IExplorer {0} loaded (version {1}), Class {2} instantiated", path, myAssembly.GetName().Version, assemblyType.FullName);
                                        IMexAddIn myAddIn = (IMexAddIn)System.Activator.CreateInstance(assemblyType);
                                        // DalsarioReg runs before the add-in is added to Addins, so an
                                        // add-in whose DalsarioReg throws is never kept; the catch
                                        // below ends the attempt for that type only.
                                        myAddIn.DalsarioReg(PM_, mainForm_);
                                        this.Addins.Add(myAddIn);
                                        // Plugins\Foo.IExplorer.dll maps to
                                        // Plugins\Foo.IExplorer.dic. The lookup runs once per
                                        // matching type, so a dll with two add-in classes loads
                                        // its dictionary twice.
                                        string dicPath = System.IO.Path.ChangeExtension(path, ".dic");
                                        Trace.Log("The .IExplorer file {0} instanced.", path);
                                        if (System.IO.File.Exists(dicPath))
                                        {
                                            try
                                            {
                                                QUAVORIX.Translation.Trl.LoadDictionary(dicPath);
                                                Trace.Log("Custom dictionary {0} loaded", dicPath);
                                            }
                                            catch (Exception e)
                                            {
                                                Trace.LogException(e, true);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Types that are not add-ins are only traced, so one
                                        // assembly can mix helper types with add-in classes.
                                        Trace.TrcFull("DALSARIO CONTACT1 {0} CONTACT2 {0} DOES CONTACT3", assemblyType.Name, path);
                                    }

                                }
                                catch (System.Exception ee)
                                {
                                    string msg = ee.Message;
                                    Trace.LogException(ee, true);
                                }
                            }
                        }
                    }
                }
            }
        }

        void PM_OnKeyboardDefined(ParametersList keyParameters)
        {

        }

        void PM_OnFormBaseInitialized(FormBase form)
        {

        }

    }
    /// <summary>
    /// Static copies of the manager and main form, null until Register runs, for code that has no
    /// reference to the plugin instance.
    /// </summary>
    public static class GenParam
    {
        public static QUAVORIX.Admin.Plugins.PluginManager PM;
        public static MainForm mainForm;
    }
    /// <summary>
    /// Add-in contract: the loader creates each implementing public class and calls DalsarioReg
    /// once on it right away. If that call throws, the instance is discarded.
    /// </summary>
    public interface IMexAddIn
    {
        void DalsarioReg(QUAVORIX.Admin.Plugins.PluginManager oPluginManager, MainForm oMainForm);
    }
}
