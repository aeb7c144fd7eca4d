/*
 * Answers version queries against an XML text held as a string, parsing it afresh on every query.
 * Under the root, each module is an element holding an availability-list of version entries and a
 * deployment-list that maps alias, shop and till to a version number. GetAllAvailableVersions
 * turns the availability entries into filtered ConfigAvailableVersion rows.
 * GetMostRecentAvailableVersion picks the highest-numbered row, and GetAvailableVersionForClient
 * resolves one client's deployment and then copies app-starter details from the matching row. When
 * nothing matches, the public methods return a row whose Version is an empty string rather than
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace QUAVORIX.Update.Components
{
    public class ConfigFileManager
    {
        /// <summary>
        /// Raw XML text. Each query reads it through a fresh StringReader into a new XmlDocument,
        /// so no parsed state is kept between calls.
        /// </summary>
        private readonly string xmlData;

        public ConfigFileManager(string xmlData)
        {
            this.xmlData = xmlData;
        }

        private StringReader GetDocData()
        {
            return new StringReader(xmlData);
        }

        /// <summary>
        /// Quotes a value as an XPath string literal. It uses single quotes if the value has none
        /// and double quotes if it has no double quote. Otherwise it builds a concat of pieces, so
        /// a'b"c becomes concat('a',"'",'b"c'). A null value becomes ''.
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (value == null) value = "";
            if (value.IndexOf('\'') < 0) return "'" + value + "'";
            if (value.IndexOf('"') < 0) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Shorthand that leaves out disabled entries.
        /// </summary>
        private VersionsList GetAllAvailableVersions(string moduleName)
        {
            return GetAllAvailableVersions(moduleName, false);
        }

        /// <summary>
        /// Reads the version elements under the module's availability-list. An entry is kept only
        /// when it is enabled (an enabled child whose text is true in any case) or includeDisabled
        /// is set, and only when its fromdate has passed. A missing fromdate counts as
        /// DateTime.MinValue and so always passes. An unknown module gives an empty list.
        /// </summary>
        private VersionsList GetAllAvailableVersions(string moduleName, bool includeDisabled)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(GetDocData());
            // moduleName is used as a relative XPath, so it selects a child element of the root
            // with that name.
            XmlNode moduleRoot = doc.DocumentElement.SelectSingleNode(moduleName);
            VersionsList list = new VersionsList();
            if (moduleRoot != null)
            {
                foreach (XmlNode node in moduleRoot.SelectNodes(@"availability-list/version"))
                {
                    ConfigAvailableVersion rowData = new ConfigAvailableVersion();
                    rowData.ModuleID = moduleName;
                    string version = node.Attributes["number"].Value;
                    rowData.Version = version;
                    bool enabled = false;
                    XmlNode xnEnabled = node.SelectSingleNode("enabled");
                    if (xnEnabled != null)
                    {
                        enabled = xnEnabled.InnerText.ToLower() == "true";
                    }
                    rowData.Enabled = enabled;
                    if (includeDisabled || enabled)
                    {

                        DateTime fromDate = DateTime.MinValue;
                        XmlNode xnFromDate = node.SelectSingleNode("fromdate");
                        if (xnFromDate != null)
                        {
                            // A 15-character value is taken as yyyyMMdd, a T and HHmmss, and
                            // upper-casing lets a lowercase t parse. Any other length must be
                            // plain yyyyMMdd, and a value that does not fit makes ParseExact throw
                            // out of the method.
                            if (xnFromDate.InnerText.Length == 15)
                            {
                                fromDate = DateTime.ParseExact(xnFromDate.InnerText.ToUpper(), "yyyyMMddTHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                fromDate = DateTime.ParseExact(xnFromDate.InnerText, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }
                        rowData.FromDate = fromDate;
                        if (fromDate <= DateTime.Now)
                        {
                            // read availability
                            XmlNode xnCopyNewFiles = node.SelectSingleNode("onlynew");
                            if (xnCopyNewFiles != null)
                            {
                                rowData.CopyOnlyNewFiles = xnCopyNewFiles.InnerText.ToLower() == "true";
                            }
                            XmlNode xnRequires = node.SelectSingleNode("app-starter");
                            if (xnRequires != null)
                            {
                                XmlNode xnExeName = xnRequires.SelectSingleNode("exe-name");
                                XmlNode xnVersion = xnRequires.SelectSingleNode("version");
                                // App-starter details are set only when both exe-name and version
                                // exist, and both are lowercased. Otherwise they stay the empty
                                // strings set by the constructor.
                                if (xnExeName != null && xnVersion != null)
                                {
                                    rowData.AppStarterExename = xnExeName.InnerText.ToLower();
                                    rowData.AppStarterVersion = xnVersion.InnerText.ToLower();
                                }
                            }
                            list.Add(rowData);
                        }
                    }
                }
            }
            return list;
        }

        private ConfigAvailableVersion GetVersionDeployDetails(string moduleName, string version)
        {
            return GetVersionDeployDetails(moduleName, version, false);
        }

        /// <summary>
        /// Returns the first availability row whose number matches version case-insensitively. With
        /// no match it returns a blank row whose Version is empty, which callers test for.
        /// </summary>
        private ConfigAvailableVersion GetVersionDeployDetails(string moduleName, string version, bool includeDisabled)
        {
            ConfigAvailableVersion list = new ConfigAvailableVersion();
            list.Version = "";
            list.AppStarterExename = "";
            list.AppStarterVersion = "";

            VersionsList fullList = GetAllAvailableVersions(moduleName, includeDisabled);

            foreach (ConfigAvailableVersion item in fullList)
            {
                if (item.Version.ToLower() == version.ToLower())
                {
                    return item;
                }
            }

            return list;
        }

        private class VersionsList : List<ConfigAvailableVersion>
        {
            
        }

        /// <summary>
        /// Candidates come from GetAllAvailableVersions without disabled entries, so only enabled
        /// entries whose fromdate has passed are compared. With no candidates, the blank row with
        /// an empty Version is returned.
        /// </summary>
        public ConfigAvailableVersion GetMostRecentAvailableVersion(string moduleName)
        {
            // This function returns the most recent version in the versions file; regardless of deployment settings.
            // This version functions as a default version, for when there is no deployment for a particular client.

            ConfigAvailableVersion availableList = new ConfigAvailableVersion();
            availableList.Version = "";
            availableList.AppStarterExename = "";
            availableList.AppStarterVersion = "";
            availableList.CopyOnlyNewFiles = false;

            VersionsList fullList = GetAllAvailableVersions(moduleName);

            // Running maximum of the five version parts, each starting at zero.
            int newestBranch = 0;
            int newestRevision = 0;
            int releaseNumber = 0;
            int newestHotfixNumber = 0;
            int newestHotfixRevision = 0;

            // A single candidate is returned as is, without its number being parsed.
            if (fullList.Count == 1)
            {
                // single entry returned
                availableList = fullList[0]; 
            }
            else if (fullList.Count > 1)
            {
                // we need to get the most recent version/branch/hotfix
                try
                {
                    int branch, revision, release, hotfixNumber, hotfixRevision;
                    string TmpVersion;
                    int tmpPos;

                    // Each entry's number is split into five integers and compared part by part,
                    // from branch down to hotfix revision. The comparison is numeric, so 2.10
                    // beats 2.9. Only a strictly greater number replaces the current pick, so on a
                    // tie the earlier entry stays.
                    foreach (ConfigAvailableVersion av in fullList)
                    {
                        try
                        {
                        // pick up version
                        TmpVersion = av.Version;
                        // A part without a dot gives IndexOf -1, so Substring throws. The catch
                        // then skips this entry and the rest of the list is still compared.
                        tmpPos = TmpVersion.IndexOf(".");
                        branch = Convert.ToInt32(TmpVersion.Substring(0, tmpPos));

                        TmpVersion = TmpVersion.Substring(tmpPos + 1);
                        tmpPos = TmpVersion.IndexOf(".");
                        revision = Convert.ToInt32(TmpVersion.Substring(0, tmpPos));

                        TmpVersion = TmpVersion.Substring(tmpPos + 1);
                        tmpPos = TmpVersion.IndexOf(".");
                        release = Convert.ToInt32(TmpVersion.Substring(0, tmpPos));

                        TmpVersion = TmpVersion.Substring(tmpPos + 1);
                        tmpPos = TmpVersion.IndexOf("-");
                        if (tmpPos > -1)
                        {
                            // we have a hotfix, so we need to pick up hotfix number and revision
                            hotfixNumber = Convert.ToInt32(TmpVersion.Substring(0, tmpPos));

                            TmpVersion = TmpVersion.Substring(tmpPos + 3);
                            hotfixRevision = Convert.ToInt32(TmpVersion);
                        }
                        else
                        {
                            // no hotfix found
                            hotfixNumber = Convert.ToInt32(TmpVersion);
                            hotfixRevision = 0;
                        }

                        // have we found a new version?
                        if ((branch > newestBranch ||
                            (branch == newestBranch &&
                            (revision > newestRevision ||
                            (branch == newestBranch && revision == newestRevision &&
                            (release > releaseNumber ||
                            (branch == newestBranch && revision == newestRevision && release == releaseNumber &&
                            (hotfixNumber > newestHotfixNumber ||
                            (branch == newestBranch && revision == newestRevision && release == releaseNumber && hotfixNumber == newestHotfixNumber &&
                            (hotfixRevision > newestHotfixRevision))))))))))
                        {
                            // new version found, so we need to save this one
                            newestBranch = branch;
                            newestRevision = revision;
                            releaseNumber = release;
                            newestHotfixNumber = hotfixNumber;
                            newestHotfixRevision = hotfixRevision;
                            availableList = av;
                        }
                        }
                        catch (Exception)
                        {
                            // skip this entry
                        }
                    }
                }
                catch (Exception)
                {
                    // ignore errors
                }
            }

            // finish with availableList
            return availableList;
        }

        /// <summary>
        /// Walks the module's deployment-list down through alias, shop and till. Shop and till fall
        /// back to code 0 when the exact code is missing, and an unknown alias is retried once as
        /// *.
        /// </summary>
        public ConfigAvailableVersion GetAvailableVersionForClient(string moduleName, string aliasName, int shopCode, int tillCode)
        {
            // this function looks up a client configuration and return the correct available version

            ConfigAvailableVersion availableList = new ConfigAvailableVersion();
            availableList.Version = "";
            availableList.AppStarterExename = "";
            availableList.AppStarterVersion = "";
            availableList.CopyOnlyNewFiles = false;

            XmlDocument doc = new XmlDocument();
            doc.Load(GetDocData());

            // is the searched module found?
            XmlNode moduleRoot = doc.DocumentElement.SelectSingleNode(moduleName);
            if (moduleRoot == null)
            {
                return availableList;
            }

            // is the module deployment list found?
            XmlNode listDeployment = moduleRoot.SelectSingleNode("deployment-list");
            if (listDeployment == null)
            {
                return availableList;
            }

            // is there a matching alias found?
            string XmlPath = string.Format("alias[attribute::name={0}]", XPathLiteral(aliasName));
            XmlNode nodeAlias = listDeployment.SelectSingleNode(XmlPath);
            if (nodeAlias == null)
            {
                // An alias containing * stops here, which also ends the retry made with "*" and so
                // prevents endless recursion.
                if (aliasName.IndexOf("*") > -1)
                {
                    // specific alias not found, generic neither. Give up...
                    return availableList;
                }

                // no specific alias found; try looking for generic	again
                return GetAvailableVersionForClient(moduleName, "*", shopCode, tillCode);
            }

            // is there a matching shop?
            XmlPath = string.Format("shop[attribute::code='{0}']", shopCode);
            XmlNode nodeShop = nodeAlias.SelectSingleNode(XmlPath);
            if (nodeShop == null)
            {
                // specific shop not found; try looking for generic	
                XmlPath = "shop[attribute::code='0']";
                nodeShop = nodeAlias.SelectSingleNode(XmlPath);
            }

            // With no shop or till match, not even the generic code 0, the blank row with an empty
            // Version is returned.
            if (nodeShop != null)
            {
                // is there a matching till?
                XmlPath = string.Format("till[attribute::code='{0}']", tillCode);
                XmlNode nodeTill = nodeShop.SelectSingleNode(XmlPath);
                if (nodeTill == null)
                {
                    // specific till not found; try looking for generic	
                    XmlPath = "till[attribute::code='0']";
                    nodeTill = nodeShop.SelectSingleNode(XmlPath);
                }

                if (nodeTill != null)
                {
                    // less results available in the actual XML
                    XmlNode nodeVersion = nodeTill.SelectSingleNode("version");

                    XmlNode nodeCopyNew = nodeTill.SelectSingleNode("onlynew");

                    // see if we have a fromdate, and if so we should check for it
                    XmlNode nodeFromDate = nodeTill.SelectSingleNode("fromdate");
                    // The till's fromdate uses the same two formats as the availability list, and
                    // a date still in the future returns the blank row.
                    if (nodeFromDate != null)
                    {
                        DateTime fromDate;
                        if (nodeFromDate.InnerText.Length == 15)
                        {
                            fromDate = DateTime.ParseExact(nodeFromDate.InnerText.ToUpper(), "yyyyMMddTHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            fromDate = DateTime.ParseExact(nodeFromDate.InnerText, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        if (fromDate > DateTime.Now)
                        {
                            // too early
                            return availableList;
                        }
                    }

                    // complete new available list from this info
                    availableList.ModuleID = moduleName;
                    availableList.Version = nodeVersion.InnerText;
                    if (nodeCopyNew != null)
                    {
                        availableList.CopyOnlyNewFiles = nodeCopyNew.InnerText.ToLower() == "true";
                    }
                    availableList.AppStarterExename = "";
                    availableList.AppStarterVersion = "";

                    // try to find rest of version details by looking it up
                    ConfigAvailableVersion avail = GetVersionDeployDetails(moduleName, availableList.Version, true);
                    if (avail.Version != "")
                    {
                        availableList.AppStarterExename = avail.AppStarterExename;
                        availableList.AppStarterVersion = avail.AppStarterVersion;
                    }
                }
            }

            // done; return
            return availableList;
        }


    }
}
