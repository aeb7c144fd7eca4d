/*
 * Keeps admin UI settings in two places. A nested Config object is XML-serialized into one
 * user_admin_parameters row per operator, and a .par file next to the executable holds the export
 * path and the main window rectangle. ReadUserParameters loads the operator's row and applies its
 * skin, quick access toolbar and ribbon state to the ribbon. WriteUserParameters reads those back
 * from the ribbon and updates or inserts the row. The parameters field caches that row between
 * calls so later writes update it. Errors inside the read and write methods are logged, not
 * rethrown.
 */
using QUAVORIX.SharedData.DbData;
using System.Drawing;
using QUAVORIX.Utilities;
using System.IO;
using QUAVORIX.Serialization.XMLs;
using System;
using System.Xml.Serialization;
using QUAVORIX.FrontEnd.SharedClasses;
using System.Collections.Generic;
using QUAVORIX.Core.Debug;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using System.Windows.Forms;
using System.Linq;
using DevExpress.LookAndFeel;

namespace QUAVORIX.Admin.Components
{
    public class ConfigurationParameters : ICloneable
    {
        /// <summary>
        /// Every property below reads or writes this object, so it must not be null.
        /// ReadUserParameters replaces it with the stored configuration, and Clone copies only the
        /// reference.
        /// </summary>
        public Config config;

        /// <summary>
        /// Cached database row for the current operator. It is null until loaded, and is reset to
        /// null when loading fails. A newly built row has ID 0, which WriteUserParameters treats as
        /// not yet inserted.
        /// </summary>
        public DbDataRecord parameters;

        public Color ReadOnlyColor
        {
            // Colors are kept as packed ARGB ints. The default read-only gray (210, 210, 210)
            // round-trips with alpha 255.
            get { return Color.FromArgb(config.readOnlyARGBColor); }
            set { config.readOnlyARGBColor = value.ToArgb(); }
        }

        public Color DeletedColor
        {
            get { return Color.FromArgb(config.deletedARGBColor); }
            set { config.deletedARGBColor = value.ToArgb(); }
        }

        public string ExportPath
        {
            get
            {
                // When no path is set, this falls back to Globals.BaseDirectory without storing
                // that value, so WriteAppParameters writes the base directory.
                if (config.exportPath != null)
                    return config.exportPath;
                else
                    return Globals.BaseDirectory;
            }
            set { config.exportPath = value; }
        }

        public string SkinName
        {
            get { return config.skinName; }
            set { config.skinName = value; }
        }

        public bool RibbonMinimized
        {
            get { return config.ribbonMinimized; }
            set { config.ribbonMinimized = value; }
        }

        public bool DisableActionButtonsCaptions
        {
            get { return config.disableActionButtonsCaptions; }
            set { config.disableActionButtonsCaptions = value; }
        }

        public void SaveQuickAccessForms(RibbonQuickToolbarItemLinkCollection itemLinkCollection)
        {
            // Replaces the stored list with the names of each linked item, in toolbar order.
            config.quickAccessForms.Clear();

            foreach (BarItemLink item in itemLinkCollection)
                config.quickAccessForms.Add(item.Item.Name);
        }

        /// <summary>
        /// Rebuilds the toolbar from the stored names, keeping their order. A name that matches no
        /// item and starts with "btngrp" falls back to a suffix match among group items. It is
        /// added only when exactly one item matches; zero or several matches skip it.
        /// </summary>
        private void SetupQuickAccessForm(RibbonControl rcMain)
        {
            if (rcMain == null || rcMain.Items == null)
                return;

            rcMain.Toolbar.ItemLinks.Clear();
            foreach (var quickAccessFormName in this.QuickAccessForms)
            {
                bool found = false;

                List<BarItem> groups = new List<BarItem>();
                
                foreach (BarItem item in rcMain.Items)
                {
                    // When no exact match is found, the loop runs to the end, so groups holds
                    // every item whose name starts with "btngrp".
                    if (item.Name.StartsWith("btngrp"))
                        groups.Add(item);

                    if (quickAccessFormName == item.Name)
                    {
                        rcMain.Toolbar.ItemLinks.Add(item);
                        found = true;
                        break;
                    }
                }

                if(!found && quickAccessFormName.StartsWith("btngrp"))
                {
                    // Substring(6) strips the "btngrp" prefix. For example, a stored
                    // "btngrpReports" would match a group item named "btngrpXReports".
                    var barItems = groups.Where(x => x.Name.EndsWith(quickAccessFormName.Substring(6))).ToList();
                    if (barItems.Count == 1)
                        rcMain.Toolbar.ItemLinks.Add(barItems[0]);
                }

            }
        }

        /// <summary>
        /// Default values are assigned in the constructor, so a new instance starts with gray, red,
        /// the default skin name, empty collections and an expanded ribbon.
        /// </summary>
        public class Config
        {
            [NonSerialized]
            public Color DefaultReadOnlyColor = Color.FromArgb(210, 210, 210);
            [NonSerialized]
            public Color DefaultDeletedColor = Color.Red; 

            internal int readOnlyARGBColor;
            internal int deletedARGBColor;
            [NonSerialized]
            internal string DefaultSkinName = "DevExpress Style";
            internal string skinName;
            internal List<string> quickAccessForms;
            internal bool ribbonMinimized;

            [NonSerialized]
            internal string exportPath;
            public Dictionary<string, string> MainFormMiscellaneousProperties = new Dictionary<string, string>();
            internal bool disableActionButtonsCaptions;

            internal Dictionary<string, WindowProperties> windowsProperties;

            public Config()
            {
                readOnlyARGBColor = DefaultReadOnlyColor.ToArgb();
                deletedARGBColor = DefaultDeletedColor.ToArgb();
                skinName = DefaultSkinName;
                quickAccessForms = new List<string>();
                windowsProperties = new Dictionary<string, WindowProperties>();

                ribbonMinimized = false;
            }
        }

        /// <summary>
        /// Returns the live list, so changes made by callers alter config directly.
        /// </summary>
        public List<string> QuickAccessForms
        {
            get
            {
                return config.quickAccessForms;
            }
        }

        public void SaveWindowProperties(Type formType, WindowProperties properties)
        {
            // Entries are keyed by the form type's simple Name, so types with the same name in
            // different namespaces share one entry. Passing null removes the entry.
            if(properties == null)
            {
                if (config.windowsProperties.ContainsKey(formType.Name))
                    config.windowsProperties.Remove(formType.Name);
            }
            else
                config.windowsProperties[formType.Name] = properties;
        }

        /// <summary>
        /// Returns null when no entry exists for the form type's Name.
        /// </summary>
        public WindowProperties GetWindowProperties(Type formType)
        {
            if (config.windowsProperties.ContainsKey(formType.Name))
                return config.windowsProperties.TryGetValue(formType.Name, out WindowProperties properties) ? properties : null;

            return null;
        }

        public ConfigurationParameters()
        {
            config = new Config();
        }

        /// <summary>
        /// Reads from the executable's name plus ".par" in Globals.BaseDirectory. The rectangle
        /// starts as 0,0,1024,768, and each key found overrides one value. If a value is not
        /// numeric, Convert.ToInt32 throws and the error is logged. Keys applied before the failure
        /// keep their new values, because the out parameter is assigned in place.
        /// </summary>
        public void ReadAppParameters(out System.Drawing.Rectangle mainFormRect)
        {
            string filePath = Path.Combine(Globals.BaseDirectory, Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".par");
            mainFormRect = new System.Drawing.Rectangle(0, 0, 1024, 768);

            try
            {
                IniValue iniConfig = IniValue.GetParameter(filePath, "PATHS");
                if (iniConfig != null && iniConfig.Count > 0)
                {
                    int valueIndex = iniConfig.Parameters.IndexOf("BASEDATA");

                    if (valueIndex >= 0)
                    {
                        // The BASEDATA key fills exportPath directly, so ExportPath returns it
                        // from then on.
                        config.exportPath = iniConfig.Values[valueIndex];
                    }
                }

                iniConfig = IniValue.GetParameter(filePath, "WINDOW");
                if (iniConfig != null && iniConfig.Count > 0)
                {
                    int valueIndex = iniConfig.Parameters.IndexOf("TOP");

                    if (valueIndex >= 0)
                        mainFormRect.Y = Convert.ToInt32(iniConfig.Values[valueIndex]);

                    valueIndex = iniConfig.Parameters.IndexOf("LEFT");

                    if (valueIndex >= 0)
                        mainFormRect.X = Convert.ToInt32(iniConfig.Values[valueIndex]);

                    valueIndex = iniConfig.Parameters.IndexOf("WIDTH");

                    if (valueIndex >= 0)
                        mainFormRect.Width = Convert.ToInt32(iniConfig.Values[valueIndex]);

                    valueIndex = iniConfig.Parameters.IndexOf("HEIGHT");

                    if (valueIndex >= 0)
                        mainFormRect.Height = Convert.ToInt32(iniConfig.Values[valueIndex]);
                }

            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }

        }

        public void WriteAppParameters(System.Drawing.Rectangle mainFormRect)
        {
            string filePath = Path.Combine(Globals.BaseDirectory, Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".par");

            try
            {
                // Deleting first means the file holds only the PATHS and WINDOW sections written
                // below.
                File.Delete(filePath);

                IniValue iniConfig = new IniValue("PATHS");

                // Uses the ExportPath property, so the base directory is written when no export
                // path is set.
                iniConfig.AddParamValue("BASEDATA", this.ExportPath);

                iniConfig.WriteToIniFile(filePath);

                iniConfig = new IniValue("WINDOW");

                iniConfig.AddParamValue("TOP", ((mainFormRect.Top).ToString()));
                iniConfig.AddParamValue("LEFT", ((mainFormRect.Left).ToString()));
                iniConfig.AddParamValue("WIDTH", ((mainFormRect.Width).ToString()));
                iniConfig.AddParamValue("HEIGHT", ((mainFormRect.Height).ToString()));

                iniConfig.WriteToIniFile(filePath);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// In offline mode nothing is loaded and the current config stays in place. If applying the
        /// settings throws, config has already been replaced by the loaded one.
        /// </summary>
        public void ReadUserParameters(RibbonControl rcMain)
        {
            try
            {
                if (!Globals.Offline)
                {
                    this.config = GetUserConfiguration();

                    SetupUserParameters(rcMain);
                }
            }
            catch (Exception ex)
            {
                // A record that fails to load or apply is deleted so the next save inserts a fresh
                // one; the error is always logged.
                if(parameters != null) // delete broken parameters
                {
                    Globals.DeleteRecord(parameters);
                    parameters = null;
                }

                Trace.LogException(ex);
            }
        }

        private static DbDataRecord SelectUserParametersRecord()
        {
            // Looks up the row by the current operator's ID.
            return Globals.SelectRecord(string.Format("SELECT * FROM user_admin_parameters WHERE operator_id = {0}", Globals.Operator.ID));
        }

        private Config GetUserConfiguration()
        {
            parameters = SelectUserParametersRecord();

            // A null deserialization result falls back to a default Config, and so does a missing
            // row.
            if (parameters != null)
                return Serializator.DeserializeString<Config>(parameters["parameters"].ToString()) ?? new Config();
            
            return new Config();
        }

        public void SetupUserParameters(RibbonControl rcMain)
        {
            // Applies the stored skin, then rebuilds the quick access toolbar, then sets the
            // ribbon's minimized state.
            UserLookAndFeel.Default.SetSkinStyle(this.config.skinName);
            SetupQuickAccessForm(rcMain);
            rcMain.Minimized = RibbonMinimized;
        }

        /// <summary>
        /// Copies the toolbar and ribbon state into config before serializing. It reuses the cached
        /// row, or selects it again if none is cached. With no existing row, a new one with ID 0 is
        /// inserted along with the operator's ID.
        /// </summary>
        public void WriteUserParameters(RibbonControl rcMain)
        {
            try
            {
                if (!Globals.Offline && Globals.Operator != null)
                {
                    SaveQuickAccessForms(rcMain.Toolbar.ItemLinks);
                    RibbonMinimized = rcMain.Minimized;
                    Serializator XmlSer = new Serializator();

                    if (parameters == null)
                        parameters = SelectUserParametersRecord();

                    if (parameters == null)
                    {
                        parameters = new DbDataRecord("user_admin_parameters");
                        parameters.ID = 0;
                    }

                    // The skin is taken from the global look and feel rather than from SkinName,
                    // so a skin changed at run time is what gets saved.
                    config.skinName = UserLookAndFeel.Default.SkinName;

                    parameters["parameters"] = XmlSer.SerializeToString(config);

                    // A positive ID means the row already exists in the database; otherwise a new
                    // row is inserted.
                    if (parameters.ID > 0)
                        Globals.UpdateRecord(ref parameters);
                    else
                    {
                        parameters["operator_id"] = Globals.Operator.ID;
                        Globals.InsertRecord(ref parameters, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        public object Clone()
        {
            // MemberwiseClone is shallow, so the clone shares the config and parameters objects
            // with the original.
            return MemberwiseClone();
        }

    }
}
