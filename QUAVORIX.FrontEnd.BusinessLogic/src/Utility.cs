/*
 * Builds printable jobs by running transaction XML through XSLT templates, and adds an extra
 * fiscal template and legal mentions when the country parameter turns on NF525 mode. The
 * constructor loads five built-in fiscal templates, and RefreshTemplateOverrides lets active
 * plugins replace them with embedded resources whose names end with the same file name.
 * ProcessPrint renders an optional custom template on the data stripped by ProcessXmlData and the
 * fiscal template on the full data, then joins the two outputs. The remaining helpers tag
 * templates, detect paragraph layouts, change lines per page and add shop headers or disclaimers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using TP = QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using System.Linq;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class Utility
    {
        /// <summary>
        /// Supplies the database, the plugin manager and the XSLT transform methods used throughout
        /// this class.
        /// </summary>
        private readonly BLogic BL;

        private readonly String FrenchBillTemplateName = "FrenchBillTemplate.xslt";
        private readonly String FrenchReceiptTemplateName = "FrenchReceiptTemplate.xslt";
        private readonly String FrenchExpensesNoteTemplateName = "FrenchExpNoteTemplate.xslt";
        private readonly String FrenchInvoiceTemplateName = "FrenchInvoiceTemplate.xslt";
        private readonly String FrenchCreditNoteTemplateName = "FrenchCrdNoteTemplate.xslt";

        public PrintDocTypeHelper PrintDocTypeHelper;
        /// <summary>
        /// Built-in templates keyed by file name; they are filled once in the constructor and only
        /// read afterwards, so access to them is not locked.
        /// </summary>
        private readonly Dictionary<String, String> templates;
        /// <summary>
        /// Plugin replacements keyed by the same file names, with each list kept in plugin
        /// enumeration order; every access locks on this dictionary.
        /// </summary>
        private readonly Dictionary<String, List<TemplateOverride>> overriddenTemplates;

        public Utility(BLogic bl)
        {
            BL = bl;
            PrintDocTypeHelper = new PrintDocTypeHelper();
            templates = new Dictionary<string, string>();
            overriddenTemplates = new Dictionary<string, List<TemplateOverride>>();
            // Each built-in template is read as code page 1252 text; a repeated name would make
            // Add throw, so the five names must stay distinct.
            templates.Add(FrenchBillTemplateName, BLResourceHelper.GetTemplate(FrenchBillTemplateName, false, Encoding.GetEncoding(1252)));
            templates.Add(FrenchReceiptTemplateName, BLResourceHelper.GetTemplate(FrenchReceiptTemplateName, false, Encoding.GetEncoding(1252)));
            templates.Add(FrenchExpensesNoteTemplateName, BLResourceHelper.GetTemplate(FrenchExpensesNoteTemplateName, false, Encoding.GetEncoding(1252)));
            templates.Add(FrenchInvoiceTemplateName, BLResourceHelper.GetTemplate(FrenchInvoiceTemplateName, false, Encoding.GetEncoding(1252)));
            templates.Add(FrenchCreditNoteTemplateName, BLResourceHelper.GetTemplate(FrenchCreditNoteTemplateName, false, Encoding.GetEncoding(1252)));
            // Runs last, so the built-in keys already exist for suffix matching.
            RefreshTemplateOverrides();

        }

        /// <summary>
        /// NF525 mode is on only when the system parameters exist and their Country value equals
        /// 250; with no parameters the nullable cast gives null and the mode is off.
        /// </summary>
        public bool UseNF525 => (int?)BL.DB.SystemParameters?.Country == 250;

        public void RefreshTemplateOverrides()
        {
            // The keys are the five built-in names, so only resources ending in one of them count
            // as overrides.
            Dictionary<string, string>.KeyCollection templateNames = templates.Keys;
            lock (overriddenTemplates)
            {
                // Old lists are dropped rather than emptied, and new lists are filled only while
                // this lock is held, so a list already handed to GetTemplate never changes.
                overriddenTemplates.Clear();
                foreach (var plugin in BL.PM.ActivePlugins)
                    foreach (string resourceName in plugin.Assembly.GetManifestResourceNames())
                    {
                        String matchedTemplateName = null;
                        // The first key that is a suffix wins; for example, a resource named
                        // Plugin.Res.FrenchInvoiceTemplate.xslt maps to
                        // FrenchInvoiceTemplate.xslt.
                        foreach (string key in templateNames)
                            if (resourceName.EndsWith(key))
                            {
                                matchedTemplateName = key;
                                break;
                            }

                        if (!string.IsNullOrEmpty(matchedTemplateName))
                        {
                            TemplateOverride toBeAdded = new TemplateOverride();
                            toBeAdded.PluginName = plugin.FriendlyName;
                            toBeAdded.TemplateName = matchedTemplateName;
                            System.IO.Stream stream = null;
                            System.IO.StreamReader sr = null;
                            try
                            {
                                stream = plugin.Assembly.GetManifestResourceStream(resourceName);
                                if (stream != null)
                                {
                                    sr = new System.IO.StreamReader(stream, Encoding.GetEncoding(1252));
                                    toBeAdded.Template = sr.ReadToEnd();
                                    List<TemplateOverride> atl;
                                    // Several plugins may override the same template; their
                                    // entries are appended in the order the plugins are
                                    // enumerated.
                                    if (!overriddenTemplates.TryGetValue(toBeAdded.TemplateName, out atl))
                                    {
                                        atl = new List<TemplateOverride>();
                                        overriddenTemplates.Add(toBeAdded.TemplateName, atl);
                                    }
                                    atl.Add(toBeAdded);
                                    Trace.Trc("Template {0} loaded from plugin {1}", resourceName, plugin.FriendlyName);
                                }
                                else
                                    Trace.Trc("ERROR reading template {0} from plugin {1} from resource stream", resourceName, plugin.FriendlyName);
                            }
                            catch (System.Exception)
                            {
                                // A failing resource is traced and skipped, so the remaining
                                // resources and plugins are still scanned, and the partly built
                                // override is not added.
                                Trace.Trc("EXCEPTION reading template {0} from plugin {1}", resourceName, plugin.FriendlyName);
                            }
                            finally
                            {
                                // Reader and stream are both closed here, whether reading
                                // succeeded or not.
                                if (sr != null)
                                    sr.Close();
                                if (stream != null)
                                    stream.Close();
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Returns the first override whose plugin can still be found by friendly name, and
        /// otherwise the built-in text; a name outside the five built-in ones throws
        /// KeyNotFoundException.
        /// </summary>
        private string GetTemplate(string templateName)
        {
            List<TemplateOverride> atl;
            lock (overriddenTemplates)
            {
                // Only the lookup is locked; the loop below uses the captured list, which a
                // refresh never alters once it has been published.
                overriddenTemplates.TryGetValue(templateName, out atl);
            }
            if (atl != null)
                foreach (var toverride in atl)
                {
                    // An override whose plugin is no longer found is skipped, so a later override
                    // or the built-in template applies instead.
                    if (BL.PM.FindPluginByFriendlyName(toverride.PluginName) != null)
                        return toverride.Template;
                }
            return templates[templateName];
        }

        /// <summary>
        /// Pairs a template's text with the name of the plugin that supplied it, so GetTemplate can
        /// check that the plugin still exists.
        /// </summary>
        private class TemplateOverride
        {
            public String PluginName;
            public String TemplateName;
            public String Template;
            public override string ToString()
            {
                return (TemplateName ?? "No Template") + " [" + (PluginName ?? "No Plugin") + "]";
            }
        }


        /// <summary>
        /// Builds a one-line note from the count type and the shift's shop, till, operator, level
        /// and bookkeeping date; a till that is not found prints as Till:---. Any failure, a null
        /// shift included, is rethrown as ApplicationException with the original as its inner
        /// exception.
        /// </summary>
        internal string GetDrawerActivityNote(BLogic.DrawerCountType countType,
            DbShift shift)
        {
            try
            {
                var shop = BL.DB.GetShopByID(shift.ShopID);
                var till = BL.DB.GetTillByID(shift.TillID);
                var user = BL.DB.GetOperatorByID(shift.OperatorID);

                var shopName = shop != null
                    ? String.Format("{0} {1}", shop.Code, shop.Description)
                    : "---";

                var tillName = till != null
                    ? String.Format("{0} {1}", till.Code, till.Description)
                    : "---";

                var userName = user != null
                    ? String.Format("{0} {1}", user.Code, user.Description)
                    : "---";

                // A bookkeeping date equal to DateTime.MinValue counts as unset and prints as ---.
                var posInfo = String.Format(
                    "Shop:{0} Till:{1} Operator:{2} Level: {3} Date:{4} ",
                    shopName,
                    tillName,
                    userName,
                    shift.Level,
                    shift.BookkeepingDate == DateTime.MinValue ? "---" : shift.BookkeepingDate.ToShortDateString());

                return String.Format("{0} {1}", countType, posInfo);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Could not get DrawerCount Info", ex);
            }
        }

        #region Nf525
        /// <summary>
        /// Marker comment placed inside a fiscal template; InjectNotFiscalDisclaimers treats any
        /// template containing it as fiscal and adds no disclaimer to it.
        /// </summary>
        public const string XslTransPrintFiscalTag = "<!-- QUAVORIX_FISCAL_XSLT -->";
        /// <summary>
        /// Compared against upper-cased print text, so it must stay in upper case.
        /// </summary>
        public const string NotFiscalDisclaimer = "NON VALABLE POUR ENCAISSEMENT";



        /// <summary>
        /// Maps a document type to the fiscal template rendered next to the custom one; outside
        /// NF525 mode, and for TransactionBill, it returns an empty string, which makes
        /// ProcessPrint skip the fiscal part.
        /// </summary>
        public String GetTemplate(TP.PrintDocType doctype, bool isStarling = false)
        {
            var template = "";

            if (UseNF525)
                switch (doctype)
                {
                    case TP.PrintDocType.TransactionBill:
                        break;

                    case TP.PrintDocType.Receipt:
                        template = GetTemplate(FrenchReceiptTemplateName);
                        break;

                    case TP.PrintDocType.ExpenseNote:
                        template = GetTemplate(FrenchExpensesNoteTemplateName);
                        break;

                    case TP.PrintDocType.Invoice:
                        // With isStarling set, an invoice uses the credit note template instead.
                        template = isStarling ? GetTemplate(FrenchCreditNoteTemplateName) : GetTemplate(FrenchInvoiceTemplateName);
                        break;

                    // Every other type, Undefined included, falls back to the bill template.
                    default:
                        template = GetTemplate(FrenchBillTemplateName);
                        break;
                }

            return template;
        }

        /// <summary>
        /// Treats a template as a paragraph layout when it parses as XML and has a para element
        /// under a document element inside an xsl:template of the root xsl:stylesheet; empty input,
        /// unparsable XML and other layouts all give false.
        /// </summary>
        internal static bool IsParagraphPrint(string xmlTemplate)
        {
            if (string.IsNullOrEmpty(xmlTemplate))
                return false;

            XmlNode node = null;

            try
            {
                XmlDocument template = new XmlDocument();
                // Clearing the resolver stops LoadXml from fetching external DTDs or entities.
                template.XmlResolver = null;
                template.LoadXml(xmlTemplate);

                XmlNamespaceManager ns = new XmlNamespaceManager(template.NameTable);
                ns.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");

                // document and para carry no prefix, so they match only elements outside any
                // namespace.
                node =
                    template.DocumentElement.SelectSingleNode(
                        "/xsl:stylesheet/xsl:template/document/para",
                        ns);
            }
            catch (Exception ex)
            {
                // A parse error is logged and reported as not paragraph instead of propagating.
                Trace.LogException(ex, "ERROR in IsParagraphPrint");
            }

            return node != null;
        }

        /// <summary>
        /// This overload takes the custom template first and passes it second. docType stays
        /// Undefined, so the main overload's TransactionBill check does not fire here, although
        /// GetTemplate already returns empty for that type.
        /// </summary>
        public string ProcessPrint(string xslCustomTemplate, string xmlTransaction, bool isReceipt, bool isExpNote, bool forceNotNF525Fiscal = false)
        {
            return ProcessPrint(xmlTransaction, xslCustomTemplate, GetTemplate(this.PrintDocTypeHelper.GetPrintDocType(isReceipt, isExpNote)), forceNotNF525Fiscal);
        }

        [Obsolete("Use overloaded versions of this method")]
        public String ProcessPrint(string xslCustomTemplate, string xmlTransaction, TP.PrintDocType doctype, bool isStarling = false)
        {
            // Only this overload forwards the document type, which lets the main overload skip the
            // fiscal part for TransactionBill.
            return ProcessPrint(xmlTransaction, xslCustomTemplate, GetTemplate(doctype, isStarling), docType: doctype);
        }

        /// <summary>
        /// Renders the custom template on the stripped data and the fiscal template on the full
        /// data, and puts the fiscal output first. A page break goes between them only when both
        /// are non-empty and at least one is a paragraph layout; for example, fiscal "A" plus
        /// custom "B" gives "A &lt;NEWPAGE/&gt; B" for a paragraph template and "AB" otherwise.
        /// </summary>
        public string ProcessPrint(String xmlTransaction, String xslCustomTemplate, String xslNF525FiscalTemplate, bool forceNotFiscal = false, TP.PrintDocType docType = TP.PrintDocType.Undefined)
        {
            var processJob = "";
            var isCustomParagraphPrint = false;

            var fiscalJob = "";
            var isFiscalParagraphPrint = false;

            // Passing true marks the custom output as not fiscal, so it never gets the fiscal
            // marker and may get disclaimers.
            if (!string.IsNullOrEmpty(xslCustomTemplate))
                processJob = TransformXMLDataTaggingNF525Fiscal(
                    ProcessXmlData(xmlTransaction),
                    xslCustomTemplate,
                    true,
                    out isCustomParagraphPrint);


            // forceNotFiscal lets a caller render the fiscal template as a non-fiscal copy:
            // tagging is skipped and disclaimers are applied.
            if (UseNF525 && !string.IsNullOrEmpty(xslNF525FiscalTemplate) && docType != TP.PrintDocType.TransactionBill)
                fiscalJob = TransformXMLDataTaggingNF525Fiscal(
                    xmlTransaction,
                    xslNF525FiscalTemplate,
                    forceNotFiscal,
                    out isFiscalParagraphPrint);


            return
                fiscalJob +
                (!string.IsNullOrEmpty(processJob) &&
                 !string.IsNullOrEmpty(fiscalJob) &&
                 (isCustomParagraphPrint || isFiscalParagraphPrint) ? " <NEWPAGE/> " : "") +
                processJob;
        }

        /// <summary>
        /// isNotNF525Fiscal picks one of two exclusive branches: false injects the fiscal marker
        /// before rendering, and true adds the disclaimers after rendering.
        /// </summary>
        private string TransformXMLDataTaggingNF525Fiscal(String xmlTransaction, String xslPrintTemplate, bool isNotNF525Fiscal, out bool isNF525FiscalParagraphPrint)
        {
            // The layout is detected before tagging because it decides both the marker's anchor
            // and the transform used: the page process transform for paragraph layouts, the plain
            // transform for the rest.
            string fiscalPrintJob = null;
            
            // Check if the template is a paragraph
            isNF525FiscalParagraphPrint = IsParagraphPrint(xslPrintTemplate);

            // Tag the fiscal template
            if (!isNotNF525Fiscal)
                InjectFiscalTag(ref xslPrintTemplate, isNF525FiscalParagraphPrint);


            // Process the template with actual values
            fiscalPrintJob = isNF525FiscalParagraphPrint
                                 ? BL.TransformXmlDataPageProcess(xmlTransaction, xslPrintTemplate)
                                 : BL.TransformXmlData(xmlTransaction, xslPrintTemplate);

            // Add legal mentions on the fiscal print
            if (isNotNF525Fiscal)
                fiscalPrintJob = InjectNotFiscalDisclaimers(xmlTransaction, xslPrintTemplate, fiscalPrintJob);

            return fiscalPrintJob;
        }

        /// <summary>
        /// Sets 36 lines per page on the custom template before the normal print path, and uses
        /// isInvoice as well to pick the document type.
        /// </summary>
        public string ProcessSlipPrint(string xslCustomTemplate, string xmlTransaction, bool isReceipt, bool isExpNote, bool isInvoice)
        {
            xslCustomTemplate = ChangeLinesPerPageInXslIfZero(xslCustomTemplate, 36);

            return ProcessPrint(xmlTransaction, xslCustomTemplate, GetTemplate(this.PrintDocTypeHelper.GetPrintDocType(isReceipt, isExpNote, isInvoice)));
        }

        /// <summary>
        /// Replaces the LinesPerPage attribute of the first document element with the given value
        /// whenever that attribute exists and is non-empty, and otherwise returns the template
        /// unchanged; for example, LinesPerPage="60" becomes "36". Malformed XML throws from
        /// LoadXml.
        /// </summary>
        private static string ChangeLinesPerPageInXslIfZero(string xslTemplate, int linesPerPageValue)
        {
            var printJob = xslTemplate;

            if (!string.IsNullOrEmpty(xslTemplate))
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xslTemplate);

                // //document finds the first document element anywhere in the tree, outside any
                // namespace.
                var docElement = doc.SelectSingleNode("//document") as XmlElement;
                if (docElement != null && !string.IsNullOrEmpty(docElement.GetAttribute("LinesPerPage")))
                {
                    docElement.SetAttribute("LinesPerPage", linesPerPageValue.ToString());
                    using (var stringWriter = new StringWriter())
                    using (var xmlPrinter = XmlWriter.Create(stringWriter))
                    {
                        // The template is written out again only when it was changed, so untouched
                        // templates keep their exact text.
                        doc.WriteTo(xmlPrinter);
                        xmlPrinter.Flush();
                        printJob = stringWriter.GetStringBuilder().ToString();
                    }
                }
            }
            return printJob;
        }

        /// <summary>
        /// Adds the not-for-payment mention to a non-fiscal print when the transaction data
        /// contains a system-country value starting with fr and the template lacks the fiscal
        /// marker.
        /// </summary>
        private string InjectNotFiscalDisclaimers(string XMLTransactionData, string xslPrintTemplate, string printJob)
        {
            // If french print the mention for every total
            if (!string.IsNullOrEmpty(XMLTransactionData) &&
                XMLTransactionData.Contains("<system-country>fr") && 
                !xslPrintTemplate.Contains(XslTransPrintFiscalTag))
            {
                var isParagraphPrint = IsParagraphPrint(xslPrintTemplate);

                // The loop runs once for each TOTAL occurrence, ignoring case, and the check below
                // lets the leading mention be inserted at most once.
                while (printJob.ToUpper().Contains("TOTAL"))
                {
                    var idxTotalValue = printJob.ToUpper().IndexOf("TOTAL");
                    printJob = printJob.Remove(idxTotalValue, 5);

                    if (!printJob.ToUpper().Contains(NotFiscalDisclaimer))
                    {
                        // Reports and storno transactions get no leading mention.
                        if (!XMLTransactionData.Contains("<report>"))
                        {
                            if (!XMLTransactionData.Contains("stornotransactionbackground"))
                            {
                                // Plain layouts get the mention at the very start; paragraph
                                // layouts get it as a line element before the first <line>, and
                                // only when that tag is found after position zero.
                                if (!isParagraphPrint)
                                    printJob = printJob.Insert(0, "<BR>NON VALABLE POUR ENCAISSEMENT<BR>");
                                else
                                {
                                    String tagLegalMention = "<line>NON VALABLE POUR ENCAISSEMENT</line>";
                                    String tagLine = "<line>";
                                    var idxLtag = printJob.IndexOf(tagLine);

                                    if (idxLtag > 0)
                                        printJob = printJob.Insert(idxLtag, tagLegalMention);
                                    else
                                        Trace.Log("ERROR: The Job is not well formatted. Unable to find the string <line>");
                                }
                            }
                        }
                    }
                }
                // If the mention has been added, repeat it as footer
                if (!string.IsNullOrEmpty(printJob) && printJob.ToUpper().Contains(NotFiscalDisclaimer))
                {
                    // Once the mention is present, whether inserted above or already in the
                    // rendered text, it is repeated as a footer: plain layouts also get a leading
                    // page break, and paragraph layouts get an empty line and the mention after
                    // the last </line>.
                    if (!isParagraphPrint)
                        printJob = "<NEWPAGE></NEWPAGE>" + printJob + "<BR>NON VALABLE POUR ENCAISSEMENT<BR>";
                    else
                    {
                        String tagLegalMention = "<line/><line>NON VALABLE POUR ENCAISSEMENT</line>";
                        String tagEndLine = "</line>";
                        var idxLastEndtag = printJob.LastIndexOf(tagEndLine);

                        if (idxLastEndtag > 0)
                            printJob = printJob.Insert(idxLastEndtag + tagEndLine.Length, tagLegalMention);
                        else
                            Trace.Log("ERROR: The Job is not well formatted. Unable to find the string </line>");
                    }
                }
            }
            return printJob;
        }

        /// <summary>
        /// In NF525 mode, puts the shop header and two line breaks before the job; otherwise
        /// returns the job unchanged.
        /// </summary>
        public String ProcessWithdrawalPrintForFrance(String job)
        {
            var processJob = job;

            if (UseNF525)
            {
                var header = BuildShopInformationsHeader();
                processJob = string.Format("{0}<BR><BR>{1}", header, job);
            }
            return processJob;
        }

        /// <summary>
        /// Builds centred header lines from the shop's company name, its SIRET, NAF and TVA fields,
        /// its address and its country; the labels go through translation and the three number
        /// fields through SafeConvert.ToString.
        /// </summary>
        private string BuildShopInformationsHeader()
        {
            StringBuilder printJob = new StringBuilder();
            printJob.AppendLine(String.Format("<BIG><CENTER>{0}</CENTER></BIG>", BL.DB.Shop["company_name"]));
            printJob.AppendLine(String.Format("<BR><B><CENTER>{0} {1}</B></CENTER>", Trl.T("SIRET number :"), SafeConvert.ToString(BL.DB.Shop["siret_number"])));
            printJob.AppendLine(String.Format("<BR><B><CENTER>{0} {1}</B></CENTER>", Trl.T("NAF code :"), SafeConvert.ToString(BL.DB.Shop["naf_code"])));
            printJob.AppendLine(String.Format("<BR><B><CENTER>{0} {1}</B></CENTER>", Trl.T("TVA number :"), SafeConvert.ToString(BL.DB.Shop["tva_number"])));
            printJob.AppendLine(String.Format("<BR><B><CENTER>{0} {1} {2}</B></CENTER>", BL.DB.Shop.Address, BL.DB.Shop.ZipCode, BL.DB.Shop.City));
            printJob.AppendLine(String.Format("<BR><B><CENTER>Country : {0}</B></CENTER>", BL.DB.Shop.Country));
            return printJob.ToString();
        }

        #region PreprocessPrint

        /// <summary>
        /// Only in NF525 mode, removes from the data given to the custom template every total, VAT,
        /// payment, service and tax node, plus the first signature, NF525 code and special footer
        /// nodes; the fiscal template still receives the untouched data. Data that fails to parse
        /// throws from LoadXml.
        /// </summary>
        private string ProcessXmlData(String xmlTransaction)
        {
            var newTransactionData = xmlTransaction;

            if (UseNF525)
            {
                XmlDocument xmlTransactionData = new XmlDocument();
                xmlTransactionData.XmlResolver = null;
                xmlTransactionData.LoadXml(xmlTransaction);
                RemoveXmlNodesList(xmlTransactionData, "//currency-total");
                RemoveXmlNodesList(xmlTransactionData, "//vat");
                RemoveXmlNodesList(xmlTransactionData, "//payment");
                RemoveXmlNodesList(xmlTransactionData, "//service");
                RemoveXmlNodesList(xmlTransactionData, "//vat-payed-items");
                RemoveXmlNodesList(xmlTransactionData, "//vat-percent");
                RemoveXmlNodesList(xmlTransactionData, "//tax");
                RemoveSingleXmlNode(xmlTransactionData, "//signature");
                RemoveSingleXmlNode(xmlTransactionData, "//signature-trans-num");
                RemoveSingleXmlNode(xmlTransactionData, "//signature-digits");
                RemoveSingleXmlNode(xmlTransactionData, "//nf525-code");
                RemoveSingleXmlNode(xmlTransactionData, "//reprint-signature");
                RemoveSingleXmlNode(xmlTransactionData, "//reprint-signature-digits");
                RemoveSingleXmlNode(xmlTransactionData, "//preprint-signature");
                RemoveSingleXmlNode(xmlTransactionData, "//preprint-signature-digits");
                RemoveSingleXmlNode(xmlTransactionData, "//special-footer-message");
                RemoveSingleXmlNode(xmlTransactionData, "//special-footer-message1");

                StringBuilder strBuild = new StringBuilder();

                xmlTransactionData.Save(new StringWriter(strBuild));

                newTransactionData = strBuild.ToString();
            }
            return newTransactionData;
        }

        /// <summary>
        /// Removes only the first match of the XPath; a missing node is ignored.
        /// </summary>
        private void RemoveSingleXmlNode(XmlDocument doc, String nodeName)
        {
            var nodeToPurge = doc.SelectSingleNode(nodeName);
            if (nodeToPurge != null)
            {
                nodeToPurge.ParentNode?.RemoveChild(nodeToPurge);
            }
        }

        /// <summary>
        /// Removes every match of the XPath, walking from the last index down so the indexes still
        /// to be visited stay valid while nodes are detached.
        /// </summary>
        private void RemoveXmlNodesList(XmlDocument doc, String nodeName)
        {
            var listNodesToPurge = doc.SelectNodes(nodeName);

            if (listNodesToPurge != null)
            {
                for (int i = listNodesToPurge.Count - 1; i >= 0; i--)
                {
                    listNodesToPurge[i].ParentNode?.RemoveChild(listNodesToPurge[i]);
                }
            }
        }
        #endregion


        /// <summary>
        /// Add a tag in the template
        /// </summary>
        /// <param name="xmlTemplate">string representation of the template</param>
        /// <param name="isParagraphPrint">Boolean if the template is a Dynamic print</param>
        internal static void InjectFiscalTag(ref String xmlTemplate, bool isParagraphPrint)
        {
            // Inserts the fiscal marker right after the first Transaction named template tag, or
            // after the header para tag for paragraph layouts; null input becomes an empty string.
            var tagToFind = "<xsl:template name=\"Transaction\">";
            if (xmlTemplate == null)
                xmlTemplate = "";
            if (isParagraphPrint)
                tagToFind = "<para type=\"header\" page=\"all\">";

            // A template that already has the marker is left as it is, so the marker is never
            // doubled.
            if (xmlTemplate.Contains(XslTransPrintFiscalTag))
            {
                Trace.Log("ERROR: The TAG <!-- QUAVORIX_FISCAL_XSLT --> has been found in the template.");
                return;
            }

            // If the anchor is not found, the template stays untagged and only a log entry is
            // written.
            var idxTag = xmlTemplate.IndexOf(tagToFind);
            if (idxTag > 0)
                xmlTemplate = xmlTemplate.Insert(idxTag + tagToFind.Length, XslTransPrintFiscalTag);
            else
                Trace.Log(
                    "ERROR: Not found in the template the tag <!-- QUAVORIX_FISCAL_XSLT -->");
        }
        #endregion
    }
}
