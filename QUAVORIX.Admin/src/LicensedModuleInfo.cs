/*
 * Describes licensable modules read from an XML document. Factory.GetModuleInfos takes either the
 * text or a parsed XmlDocument and walks the Module elements under the root's Modules element. It
 * builds one read-only LicensedModuleInfo per element through the private constructor, so the
 * Factory is the only way to create instances. The attributes header, order, id, description and
 * global are required, while mode, showExtraNumber, extraNumberDescription, tillTypes and a
 * SubItems list are optional and have defaults. A module that fails to parse is logged and
 * skipped, and a failure of the whole document yields null instead of a list.
 */
using System.Collections.Generic;
using System.Xml;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public class LicensedModuleInfo
    {
        /// <summary>
        /// Chosen by the mode attribute: shop gives ShopBased, and any other value or a missing
        /// attribute gives TillBased.
        /// </summary>
        public enum LicenseModes
        {
            TillBased,
            ShopBased
        }

        public string Header { get; private set; }
        public int OrderNum { get; private set; }
        public string ModuleID { get; private set; }
        public string ModuleDescription { get; private set; }
        /// <summary>
        /// True only when the global attribute equals true, ignoring case.
        /// </summary>
        public bool Global { get; private set; }
        public LicenseModes LicenseMode { get; private set; }
        public bool ShowExtraNumber { get; private set; }
        public string ExtraNumberDescription { get; private set; }
        /// <summary>
        /// The keyboard types the module applies to, empty when the tillTypes attribute is absent.
        /// For a keyword value, this is a list shared with other modules.
        /// </summary>
        public List<KeyboardConfig.KeyboardTypes> TillTypes { get; private set; }
        /// <summary>
        /// The id attributes of the SubItem children of SubItems, in document order, and empty when
        /// there are none.
        /// </summary>
        public List<string> SubItems { get; private set; }

        /// <summary>
        /// Private, so instances come only from Factory. The lists are stored exactly as passed in.
        /// </summary>
        private LicensedModuleInfo(string header, int orderNum, string moduleID, string moduleDescription, bool global, LicenseModes licenseMode, bool showExtraNumber, string extraNumberDescription, List<KeyboardConfig.KeyboardTypes> tillTypes, List<string> subItems)
        {
            Header = header;
            OrderNum = orderNum;
            ModuleID = moduleID;
            ModuleDescription = moduleDescription;
            Global = global;
            LicenseMode = licenseMode;
            ShowExtraNumber = showExtraNumber;
            ExtraNumberDescription = extraNumberDescription;
            TillTypes = tillTypes;
            SubItems = subItems;
        }

        public class Factory
        {
            /// <summary>
            /// Logs the exception and returns null when the text is not well-formed XML.
            /// </summary>
            public static List<LicensedModuleInfo> GetModuleInfos(string xmlData)
            {
                try
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.LoadXml(xmlData);
                    return GetModuleInfos(xdoc);
                }
                catch (System.Exception ex)
                {
                    Trace.LogException(ex);
                    return null;
                }
            }

            /// <summary>
            /// Returns an empty list when the root has no Modules element. Returns null when the
            /// document has no root element, because the resulting exception is caught below.
            /// </summary>
            public static List<LicensedModuleInfo> GetModuleInfos(XmlDocument xdoc)
            {
                try
                {
                    List<LicensedModuleInfo> resultList = new List<LicensedModuleInfo>();

                    if (xdoc.DocumentElement["Modules"] != null)
                    {
                        foreach (XmlNode moduleNode in xdoc.DocumentElement["Modules"].ChildNodes)
                        {
                            // Text nodes, comments and child elements with other names are
                            // ignored.
                            if (moduleNode is XmlElement && moduleNode.Name == "Module")
                            {
                                try
                                {
                                    // A missing required attribute makes the indexer return null.
                                    // The resulting exception is caught below, so only that module
                                    // is skipped and the rest are still read.
                                    string header = moduleNode.Attributes["header"].InnerText;
                                    int order = SafeConvert.ToInt32(moduleNode.Attributes["order"].InnerText);
                                    string id = moduleNode.Attributes["id"].InnerText;
                                    string desc = moduleNode.Attributes["description"].InnerText;
                                    bool glob = moduleNode.Attributes["global"].InnerText.ToLower() == "true";

                                    LicenseModes licenseMode = LicenseModes.TillBased;
                                    // The value is lowercased before the comparison, so Shop and
                                    // SHOP also select ShopBased.
                                    if (moduleNode.Attributes["mode"] != null && moduleNode.Attributes["mode"].InnerText.ToLower() == "shop")
                                        licenseMode = LicenseModes.ShopBased;

                                    bool showExtraNumber = false;
                                    if (moduleNode.Attributes["showExtraNumber"] != null)
                                        showExtraNumber = moduleNode.Attributes["showExtraNumber"].InnerText.ToLower() == "true";

                                    string extraNumberDescription = "";
                                    if (moduleNode.Attributes["extraNumberDescription"] != null)
                                        extraNumberDescription = moduleNode.Attributes["extraNumberDescription"].InnerText;

                                    List<KeyboardConfig.KeyboardTypes> tillTypes = new List<KeyboardConfig.KeyboardTypes>();
                                    if (moduleNode.Attributes["tillTypes"] != null)
                                        tillTypes = ParseTillTypes(moduleNode.Attributes["tillTypes"].InnerText);

                                    List<string> subItems = new List<string>();
                                    if (moduleNode["SubItems"] != null)
                                    {
                                        foreach (XmlNode subNode in moduleNode["SubItems"].ChildNodes)
                                        {
                                            // SubItem nodes without an id attribute are ignored.
                                            if (subNode.Name == "SubItem" && subNode.Attributes["id"] != null)
                                            {
                                                subItems.Add(subNode.Attributes["id"].InnerText);
                                            }
                                        }
                                    }

                                    // Only reached when every required attribute was read, so a
                                    // partly parsed module never enters the list.
                                    resultList.Add(new LicensedModuleInfo(header, order, id, desc, glob, licenseMode, showExtraNumber, extraNumberDescription, tillTypes, subItems));
                                }
                                catch (System.Exception ex)
                                {
                                    Trace.LogException(ex);
                                }
                            }
                        }
                        
                    }
                    return resultList;
                }
                catch (System.Exception ex)
                {
                    Trace.LogException(ex);
                    return null;
                }
            }

            /// <summary>
            /// Predefined sets for the tillTypes keywords. standardPocket adds the two pocket types
            /// and VendingMachine to standard. all adds the pocket types and CardLoader but not
            /// VendingMachine. allExtended holds everything in all plus VirtualTill and
            /// VendingMachine.
            /// </summary>
            static List<KeyboardConfig.KeyboardTypes> _standardTills = new List<KeyboardConfig.KeyboardTypes>()
            {
                KeyboardConfig.KeyboardTypes.EnhancedTouch,
                KeyboardConfig.KeyboardTypes.Touch,
                KeyboardConfig.KeyboardTypes.SelfOrdering
            };
            static List<KeyboardConfig.KeyboardTypes> _standardPocketTills = new List<KeyboardConfig.KeyboardTypes>()
            {
                KeyboardConfig.KeyboardTypes.EnhancedTouch,
                KeyboardConfig.KeyboardTypes.Touch,
                KeyboardConfig.KeyboardTypes.EnhancedPocketPC,
                KeyboardConfig.KeyboardTypes.PocketPC,
                KeyboardConfig.KeyboardTypes.SelfOrdering,
                KeyboardConfig.KeyboardTypes.VendingMachine
            };
            static List<KeyboardConfig.KeyboardTypes> _allTills = new List<KeyboardConfig.KeyboardTypes>()
            {
                KeyboardConfig.KeyboardTypes.EnhancedTouch,
                KeyboardConfig.KeyboardTypes.Touch,
                KeyboardConfig.KeyboardTypes.EnhancedPocketPC,
                KeyboardConfig.KeyboardTypes.PocketPC,
                KeyboardConfig.KeyboardTypes.CardLoader,
                KeyboardConfig.KeyboardTypes.SelfOrdering
            };
            static List<KeyboardConfig.KeyboardTypes> _allTillsExtended = new List<KeyboardConfig.KeyboardTypes>()
            {
                KeyboardConfig.KeyboardTypes.EnhancedTouch,
                KeyboardConfig.KeyboardTypes.Touch,
                KeyboardConfig.KeyboardTypes.EnhancedPocketPC,
                KeyboardConfig.KeyboardTypes.PocketPC,
                KeyboardConfig.KeyboardTypes.CardLoader,
                KeyboardConfig.KeyboardTypes.VirtualTill,
                KeyboardConfig.KeyboardTypes.VendingMachine,
                KeyboardConfig.KeyboardTypes.SelfOrdering
            };

            /// <summary>
            /// Keywords are matched exactly and case-sensitively, and each returns its static list
            /// itself. Changing one module's TillTypes therefore changes every module built from
            /// the same keyword. Any other value is read as numeric enum IDs separated by commas or
            /// semicolons. Empty parts are dropped and only IDs above zero are kept, so 2,0;;5
            /// gives the types with values 2 and 5, and value 0 can never be requested. The IDs are
            /// cast directly to the enum.
            /// </summary>
            private static List<KeyboardConfig.KeyboardTypes> ParseTillTypes(string value)
            {
                //standard | standardPocket | all | allExtended (komma-separierte Aufzählung von Till-Type IDs)
                switch (value)
                {
                    case "standard": return _standardTills;
                    case "standardPocket": return _standardPocketTills;
                    case "all": return _allTills;
                    case "allExtended": return _allTillsExtended;
                    default:
                        List<KeyboardConfig.KeyboardTypes> rv = new List<KeyboardConfig.KeyboardTypes>();
                        string[] ids = value.Split(new char[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < ids.Length; i++)
                        {
                            int enumID = SafeConvert.ToInt32(ids[i]);
                            if (enumID > 0)
                            {
                                rv.Add((KeyboardConfig.KeyboardTypes)enumID);
                            }
                        }
                        return rv;
                }
            }
        }
    }
}
