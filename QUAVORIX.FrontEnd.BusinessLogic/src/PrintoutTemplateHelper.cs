/*
 * Selects XSLT templates for printed documents and runs the print transformation, adding a fiscal
 * variant when the configured country code is 250 (the UseNF525 mode). Five built-in templates are
 * loaded from resources at construction and can be overridden by resources with the same name
 * suffix in active plugins; GetTemplate prefers an override whose plugin is still loaded.
 * ProcessPrint can transform the transaction twice: the custom template gets stripped data and
 * non-fiscal disclaimers, while the fiscal template gets the full data plus an injected fiscal
 * tag. The two results are then joined and handed to plugins for a final rewrite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.SharedData;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class PrintoutTemplateHelper
    {
        /// <summary>
        /// One plugin's copy of a built-in template; ToString gives a readable "template [plugin]"
        /// label and tolerates null names.
        /// </summary>
        class TemplateOverride
        {
            public string PluginName;
            public string TemplateName;
            public string Template;

            public override string ToString()
            {
                return (TemplateName ?? "No Template") + " [" + (PluginName ?? "No Plugin") + "]";
            }
        }

        private readonly BLogic BL;
        public PrintDocTypeHelper PrintDocTypeHelper;
        /// <summary>
        /// Built-in template text keyed by file name; it is filled only in the constructor and
        /// never changed afterwards, so reads take no lock.
        /// </summary>
        private readonly Dictionary<string, string> templates;
        /// <summary>
        /// For each template name, every plugin override found by the last refresh, in plugin order
        /// and then resource order; this dictionary is also the lock object shared by the refresh
        /// and the lookups.
        /// </summary>
        private readonly Dictionary<string, List<TemplateOverride>> overriddenTemplates;

        /// <summary>
        /// Tag that represents the position where the the Check Signature xslt template need to be injected
        /// </summary>
        public const string XslTransPrintFiscalTag = "<!-- QUAVORIX_FISCAL_XSLT -->";

        /// <summary>
        /// Disclaimer searches compare against the upper-cased print job, so this text has to stay
        /// in upper case to be found.
        /// </summary>
        public const string NotFiscalDisclaimer = "NON VALABLE POUR ENCAISSEMENT";

        /// <summary>
        /// These names are both the keys of the built-in dictionary and the suffixes that plugin
        /// resource names are matched against, so renaming one changes which plugin resources
        /// override it.
        /// </summary>
        private readonly string FrenchBillTemplateName = "FrenchBillTemplate.xslt";
        private readonly string FrenchReceiptTemplateName = "FrenchReceiptTemplate.xslt";
        private readonly string FrenchExpensesNoteTemplateName = "FrenchExpNoteTemplate.xslt";
        private readonly string FrenchInvoiceTemplateName = "FrenchInvoiceTemplate.xslt";
        private readonly string FrenchCreditNoteTemplateName = "FrenchCrdNoteTemplate.xslt";

        public PrintoutTemplateHelper(BLogic bl)
        {
            BL = bl;

            PrintDocTypeHelper = new PrintDocTypeHelper();

            templates = new Dictionary<string, string>();
            overriddenTemplates = new Dictionary<string, List<TemplateOverride>>();

            templates.Add(FrenchBillTemplateName, BLResourceHelper.GetTemplate(FrenchBillTemplateName, false, Encoding.GetEncoding(1252)));
            templates.Add(FrenchReceiptTemplateName, BLResourceHelper.GetTemplate(FrenchReceiptTemplateName, false, Encoding.GetEncoding(1252)));
            templates.Add(FrenchExpensesNoteTemplateName, BLResourceHelper.GetTemplate(FrenchExpensesNoteTemplateName, false, Encoding.GetEncoding(1252)));
            templates.Add(FrenchInvoiceTemplateName, BLResourceHelper.GetTemplate(FrenchInvoiceTemplateName, false, Encoding.GetEncoding(1252)));
            templates.Add(FrenchCreditNoteTemplateName, BLResourceHelper.GetTemplate(FrenchCreditNoteTemplateName, false, Encoding.GetEncoding(1252)));
            // Must run after the built-in dictionary is filled, because overrides are only
            // recognised for names that are already among its keys.
            RefreshTemplateOverrides();
        }

        public bool UseNF525
        {
            get
            {
                var systemParameters = BL.DB.SystemParameters;
                // Evaluated on every access rather than cached; missing system parameters count as
                // non-fiscal.
                return systemParameters != null && (int) systemParameters.Country == 250;
            }
        }

        public void RefreshTemplateOverrides()
        {
            var tKeys = templates.Keys;
            lock (overriddenTemplates)
            {
                // The whole map is rebuilt, so plugins that are no longer active lose their
                // overrides here; new lists are created after Clear, so a list already handed to
                // GetTemplate is never modified.
                overriddenTemplates.Clear();
                foreach (PluginManager.PluginData pd in BL.PM.ActivePlugins)
                {
                    foreach (string rn in pd.Assembly.GetManifestResourceNames())
                    {
                        string tmplname = null;
                        foreach (string TemplateName in tKeys)
                        {
                            // Suffix match: a resource named, say,
                            // "Some.Templates.FrenchBillTemplate.xslt" overrides
                            // FrenchBillTemplate.xslt; the first matching key wins, and resources
                            // that match no key are ignored.
                            if (rn.EndsWith(TemplateName))
                            {
                                tmplname = TemplateName;
                                break;
                            }
                        }
                        if (!string.IsNullOrEmpty(tmplname))
                        {
                            TemplateOverride to = new TemplateOverride();
                            to.PluginName = pd.FriendlyName;
                            to.TemplateName = tmplname;
                            Stream stream = null;
                            TextReader sreader = null;
                            try
                            {
                                stream = pd.Assembly.GetManifestResourceStream(rn);
                                if (stream != null)
                                {
                                    sreader = new StreamReader(stream, Encoding.GetEncoding(1252));
                                    to.Template = sreader.ReadToEnd();
                                    List<TemplateOverride> tol;
                                    // Several plugins may override the same template; each one is
                                    // appended, and GetTemplate takes the first whose plugin is
                                    // still found.
                                    if (!overriddenTemplates.TryGetValue(to.TemplateName, out tol))
                                    {
                                        tol = new List<TemplateOverride>();
                                        overriddenTemplates.Add(to.TemplateName, tol);
                                    }
                                    tol.Add(to);
                                    Trace.Trc("Template {0} loaded from plugin {1}", rn, pd.FriendlyName);
                                }
                                else
                                {
                                    Trace.Trc("ERROR reading template {0} from plugin {1} from resource stream", rn, pd.FriendlyName);
                                }
                            }
                            catch (Exception)
                            {
                                // Streams are closed in the finally block; a failing resource is
                                // skipped and the rest still load.
                                Trace.Trc("EXCEPTION reading template {0} from plugin {1}", rn, pd.FriendlyName);
                            }
                            finally
                            {
                                if (sreader != null)
                                    sreader.Close();
                                if (stream != null)
                                    stream.Close();
                            }
                        }
                    }
                }
            }
        }

        private string GetTemplate(string templateName)
        {
            List<TemplateOverride> tol;
            // Only the lookup is locked. The list obtained is complete because the refresh holds
            // the same lock while filling it, and later refreshes build new lists instead of
            // changing this one.
            lock (overriddenTemplates)
            {
                overriddenTemplates.TryGetValue(templateName, out tol);
            }
            if (tol != null)
            {
                foreach (TemplateOverride to in tol)
                {
                    // An override is used only while its plugin can still be found by friendly
                    // name; otherwise the next override is tried, and finally the built-in text.
                    if (BL.PM.FindPluginByFriendlyName(to.PluginName) != null)
                    {
                        return to.Template;
                    }
                }
            }
            // A name that is not a built-in key throws KeyNotFoundException from the indexer; the
            // callers here only pass the five constant names.
            return templates[templateName];
        }

        internal string GetDrawerActivityNote(BLogic.DrawerCountType countType, DbShift shift)
        {
            try
            {
                // Missing shop, till or operator records are shown as "---" instead of failing.
                DbShop shop = BL.DB.GetShopByID(shift.ShopID);
                DbTill till = BL.DB.GetTillByID(shift.TillID);
                DbOperator oper = BL.DB.GetOperatorByID(shift.OperatorID);
                string shopinfo = shop != null ? shop.Code + " " + shop.Description : "---";
                string tillinfo = till != null ? till.Code + " " + till.Description : "---";
                string operInfo = oper != null ? oper.Code + " " + oper.Description : "---";
                // An unset bookkeeping date (DateTime.MinValue) also prints as "---".
                string dateInf = shift.BookkeepingDate == DateTime.MinValue ? "---" : shift.BookkeepingDate.ToShortDateString();
                string shiftInfo = string.Format("Shop:{0} Till:{1} Operator:{2} Level: {3} Date:{4} ", shopinfo, tillinfo, operInfo, shift.Level, dateInf);
                // Example: count type X, shop "01 Main", till "2 Front", operator "7 Op", level 1
                // and no date give "X Shop:01 Main Till:2 Front Operator:7 Op Level: 1 Date:--- ",
                // with the trailing space.
                return string.Format("{0} {1}", countType, shiftInfo);
            }
            catch (Exception ex)
            {
                // Any failure, including a null shift, is rethrown wrapped, with the original
                // exception kept as the inner exception.
                throw new ApplicationException("Could not get DrawerCount Info", ex);
            }
        }

        public string GetTemplate(PrintDocType doctype, bool isStarling = false)
        {
            var template = "";
            // Outside fiscal mode no fiscal template is chosen and the empty string is returned,
            // which ProcessPrint treats as "skip the fiscal print".
            if (UseNF525)
            {
                switch (doctype)
                {
                    // Undefined keeps the empty string, while any type not listed falls through to
                    // default and gets the bill template.
                    case PrintDocType.Undefined:
                        break;
                    case PrintDocType.TransactionBill:
                    default:
                        template = GetTemplate(FrenchBillTemplateName);
                        break;
                    case PrintDocType.Receipt:
                        template = GetTemplate(FrenchReceiptTemplateName);
                        break;
                    case PrintDocType.ExpenseNote:
                        template = GetTemplate(FrenchExpensesNoteTemplateName);
                        break;
                    case PrintDocType.Invoice:
                        // The isStarling flag switches an invoice to the credit-note template.
                        template = isStarling ? GetTemplate(FrenchCreditNoteTemplateName) : GetTemplate(FrenchInvoiceTemplateName);
                        break;
                }
            }
            return template;
        }


        /// <summary>
        /// Check if the template is a paragraph print template
        /// </summary>
        /// <param name="xmlTemplate">XSLT paragraph template</param>
        /// <returns>Return true if it's a paragraph print template</returns>
        internal static bool IsParagraphPrint(string xmlTemplate)
        {
            if (string.IsNullOrEmpty(xmlTemplate))
            {
                return false;
            }
            XmlNode headerParaNode = null;
            try
            {
                //Load the template as a xml document
                XmlDocument xmlTemplateFile = new XmlDocument();
                // Parse failures end in the catch below and give false, so a malformed template is
                // treated as a text print.
                xmlTemplateFile.LoadXml(xmlTemplate);

                //initialize namespace manager, required for navigated a xslt file
                XmlNamespaceManager xnm = new XmlNamespaceManager(xmlTemplateFile.NameTable);
                // The xsl prefix must map to the XSLT namespace for the path below to match; the
                // unprefixed document and para steps match only elements in no namespace.
                xnm.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");

                //navigate to the transaction template node
                headerParaNode = xmlTemplateFile.DocumentElement.SelectSingleNode("/xsl:stylesheet/xsl:template/document/para", xnm);
            }
            catch (Exception e)
            {
                Trace.LogException(e, "ERROR in IsParagraphPrint", false);
            }
            // True only when a para sits directly under a document element inside a top-level
            // xsl:template; para elements anywhere else still count as a text print.
            return headerParaNode != null;
        }
        /// <summary>
        /// Checks and injects the signature page into the xmltransaction for french operations
        /// </summary>
        /// <param name="xslCustomTemplate"></param>
        /// <param name="xmlTransaction"></param>
        /// <param name="isReceipt"></param>
        /// <param name="isExpNote"></param>
        /// <param name="forceNotNF525Fiscal"></param>
        /// <returns></returns>
        public string ProcessPrint(string xslCustomTemplate, string xmlTransaction, bool isReceipt = false, bool isExpNote = false, bool forceNotNF525Fiscal = false)
        {
            // This overload takes the template first and the transaction second, and swaps them
            // for the main overload. The fiscal template is chosen from the receipt and
            // expense-note flags. TransactionBill is passed only so that the docType check in the
            // main overload does not skip the fiscal print.
            return ProcessPrint(xmlTransaction, xslCustomTemplate, GetTemplate(PrintDocTypeHelper.GetPrintDocType(isReceipt, isExpNote, false), false), forceNotNF525Fiscal, PrintDocType.TransactionBill);
        }

        [Obsolete("Use overloaded versions of this method")]
        public string ProcessPrint(string xslCustomTemplate, string xmlTransaction, PrintDocType doctype, bool isStarling = false)
        {
            // Always requests a fiscal print (forceNotFiscal false) for the given document type.
            return ProcessPrint(xmlTransaction, xslCustomTemplate, GetTemplate(doctype, isStarling), false, doctype);
        }

        public string ProcessPrint(string xmlTransaction, string xslCustomTemplate, string xslNF525FiscalTemplate, bool forceNotFiscal = false, PrintDocType docType = PrintDocType.TransactionBill)
        {
            string xmlRegTrx = "";
            bool isRegularFiscalParagraphPrint = false;
            string xmlFiscalTrx = "";
            bool isNF525fiscalParagraphPrint = false;

            // regular non-fiscal NF525 print
            if (!string.IsNullOrEmpty(xslCustomTemplate))
            {
                // The regular print always runs as non-fiscal: in fiscal mode its data is first
                // stripped of totals, VAT, payments and signatures, and disclaimers are added
                // after the transform.
                xmlRegTrx = TransformXMLDataTaggingNF525Fiscal(ProcessXmlData(xmlTransaction), xslCustomTemplate, true, out isRegularFiscalParagraphPrint);
            }

            //fiscal NF525 print
            if (UseNF525 && !string.IsNullOrEmpty(xslNF525FiscalTemplate) && docType != PrintDocType.Undefined)
            {
                // The fiscal print uses the unstripped transaction; forceNotFiscal turns it into a
                // non-fiscal print with disclaimers instead of the fiscal tag.
                xmlFiscalTrx = TransformXMLDataTaggingNF525Fiscal(xmlTransaction, xslNF525FiscalTemplate, forceNotFiscal, out isNF525fiscalParagraphPrint);
            }

            // Fiscal output comes first. The " <NEWPAGE/> " separator is added only when both
            // parts are non-empty and at least one comes from a paragraph template, so two
            // text-mode parts are joined directly; e.g. fiscal "A" and paragraph-mode regular "B"
            // give "A <NEWPAGE/> B".
            string finalXmlTrx = xmlFiscalTrx + (!string.IsNullOrEmpty(xmlRegTrx) && !string.IsNullOrEmpty(xmlFiscalTrx) && (isRegularFiscalParagraphPrint || isNF525fiscalParagraphPrint) ? " <NEWPAGE/> " : "") + xmlRegTrx;

            // Plugins receive the original transaction and may replace the combined result through
            // ref.
            BL.PM.AfterProcessPrint(xmlTransaction, ref finalXmlTrx);

            return finalXmlTrx;
        }
        private string TransformXMLDataTaggingNF525Fiscal(string xmlTransaction, string xslPrintTemplate,
                                                          bool isNotNF525Fiscal, out bool isNF525FiscalParagraphPrint)
        {
            string printJob = null;
            //check if the print is a NF525 Fiscal print, (if so it requires the disclaimer label of fiscal transaction)
            isNF525FiscalParagraphPrint = IsParagraphPrint(xslPrintTemplate);
            // The out flag is set on every call, fiscal or not, and ProcessPrint uses it to decide
            // the page break between the two parts.
            if (!isNotNF525Fiscal)
            {
                // Injection changes only this method's copy of the template string; the caller's
                // template is not modified.
                InjectFiscalTag(ref xslPrintTemplate, isNF525FiscalParagraphPrint);
            }

            // Paragraph templates go through the page-processing transform and text templates
            // through the plain one.
            printJob = isNF525FiscalParagraphPrint
                       ? BL.TransformXmlDataPageProcess(xmlTransaction, xslPrintTemplate)
                       : BL.TransformXmlData(xmlTransaction, xslPrintTemplate);
            if (isNotNF525Fiscal)
            {
                // Disclaimers are applied to the transformed output, not to the template, and only
                // take effect when the data contains a system-country value beginning with "fr".
                printJob = InjectNotFiscalDisclaimers(xmlTransaction, xslPrintTemplate, printJob);
            }
            return printJob;
        }

        public string ProcessSlipPrint(string xslCustomTemplate, string xmlTransaction, bool isReceipt, bool isExpNote = false, bool isInvoice = false)
        {
            // Forces 36 lines per page, but only in templates whose document element already has a
            // non-empty LinesPerPage attribute; all other templates pass through unchanged.
            xslCustomTemplate = ChangeLinesPerPageInXsl(xslCustomTemplate, 36);
            // Unlike the first ProcessPrint overload, the invoice flag also takes part in choosing
            // the fiscal template, and the fiscal print is never forced to non-fiscal.
            return ProcessPrint(xmlTransaction, xslCustomTemplate, GetTemplate(PrintDocTypeHelper.GetPrintDocType(isReceipt, isExpNote, isInvoice), false), false, PrintDocType.TransactionBill);
        }

        private static string ChangeLinesPerPageInXsl(string xslTemplate, int linesPerPageValue)
        {
            var result = xslTemplate;
            if (!string.IsNullOrEmpty(xslTemplate))
            {
                //Load the template as a xml document
                XmlDocument xmlTemplateFile = new XmlDocument();
                // Malformed XML throws here, and this method does not catch it.
                xmlTemplateFile.LoadXml(xslTemplate);

                // Only the first document element anywhere in the template is changed.
                XmlElement xmlElementDocument = xmlTemplateFile.SelectSingleNode("//document") as XmlElement;
                if (xmlElementDocument != null && !String.IsNullOrEmpty(xmlElementDocument.GetAttribute("LinesPerPage")))
                {
                    xmlElementDocument.SetAttribute("LinesPerPage", linesPerPageValue.ToString());
                    using (var stringWriter = new StringWriter())
                    {
                        using (var xmlTextWriter = XmlWriter.Create(stringWriter))
                        {
                            xmlTemplateFile.WriteTo(xmlTextWriter);
                            xmlTextWriter.Flush();
                            // The template is re-serialised by XmlWriter, so the returned text can
                            // differ from the input in declaration and formatting even though only
                            // the attribute changed.
                            result = stringWriter.GetStringBuilder().ToString();
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// This function will inject a corresponding header or footer Text to mark the printout as an invalid print.
        /// This requires for the printout only.
        /// </summary>
        /// <param name="XMLTransactionData"></param>
        /// <param name="xslPrintTemplate"></param>
        /// <param name="printJob"></param>
        /// <returns></returns>
        private string InjectNotFiscalDisclaimers(string XMLTransactionData, string xslPrintTemplate, string printJob)
        {
            //Checks if the transaction belongs to a system active on french country configuration and
            //in case the xml template file doesn't have already the fiscal tag.
            if (!string.IsNullOrEmpty(XMLTransactionData) && XMLTransactionData.Contains("<system-country>fr")
                && !xslPrintTemplate.Contains(XslTransPrintFiscalTag))
            {
                // Decides which disclaimer markup fits the job: text separated by <BR>, or <line>
                // elements.
                bool ParagraphPrint = IsParagraphPrint(xslPrintTemplate);
                //loop
                while (printJob.ToUpper().Contains("TOTAL"))
                {
                    //finding if on printJob there is the text TOTAL
                    int index = printJob.ToUpper().IndexOf("TOTAL");

                    //removing the matched text
                    printJob = printJob.Remove(index, 5);

                    // Every case-insensitive "TOTAL" is cut from the job, also inside longer
                    // words. The disclaimer is inserted at most once, on the first pass where it
                    // is still absent, and never for reports or storno backgrounds. The loop ends
                    // because each pass removes one occurrence and the disclaimer text contains
                    // none.
                    if (!printJob.ToUpper().Contains(NotFiscalDisclaimer) && !XMLTransactionData.Contains("<report>") &&
                        !XMLTransactionData.Contains("stornotransactionbackground"))
                    {
                        if (!ParagraphPrint)
                        {
                            printJob = printJob.Insert(0, "<BR>NON VALABLE POUR ENCAISSEMENT<BR>");
                        }
                        else
                        {
                            String disclaimerLine = "<line>NON VALABLE POUR ENCAISSEMENT</line>";
                            String searchstr = "<line>";
                            int lineIndex = printJob.IndexOf(searchstr);
                            // A job whose first <line> is at position zero, or that has none, gets
                            // no disclaimer, only a log entry.
                            if (lineIndex > 0)
                            {
                                printJob = printJob.Insert(lineIndex, disclaimerLine);
                            }
                            else
                            {
                                Trace.Log("ERROR: The Job is not well formatted. Unable to find the string <line>");
                            }
                        }
                    }
                }

                //Appending the disclaimer once more after the content
                if (!string.IsNullOrEmpty(printJob) && printJob.ToUpper().Contains(NotFiscalDisclaimer))
                {
                    // Reached only when the disclaimer is present, so a job that never contained
                    // "TOTAL" (and had no disclaimer already) gets no disclaimer at all, while one
                    // that got it at the top now also gets it at the end.
                    if (!ParagraphPrint)
                    {
                        // Example: the text job "A<BR>TOTAL 5" first becomes "<BR>NON VALABLE POUR
                        // ENCAISSEMENT<BR>A<BR> 5" and then ends as "<NEWPAGE></NEWPAGE><BR>NON
                        // VALABLE POUR ENCAISSEMENT<BR>A<BR> 5<BR>NON VALABLE POUR
                        // ENCAISSEMENT<BR>".
                        printJob = "<NEWPAGE></NEWPAGE>" + printJob + "<BR>NON VALABLE POUR ENCAISSEMENT<BR>";
                    }
                    else
                    {
                        String disclaimerLine = "<line/><line>NON VALABLE POUR ENCAISSEMENT</line>";
                        String searchstr = "</line>";
                        int index = printJob.LastIndexOf(searchstr);
                        if (index > 0)
                        {
                            // Inserts an empty line and the disclaimer right after the last
                            // closing line tag.
                            printJob = printJob.Insert(index + searchstr.Length, disclaimerLine);
                        }
                        else
                        {
                            Trace.Log("ERROR: The Job is not well formatted. Unable to find the string </line>");
                        }
                    }
                }
            }
            return printJob;
        }


        /// <summary>
        /// Inject in the function ProcessSalePrint() and ProcessSlipPrint()
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        public string ProcessWithdrawalPrintForFrance(string job)
        {
            // Outside fiscal mode the job is returned unchanged.
            string isDrawerActivityNote = job;
            var isFrance = UseNF525;
            if (isFrance)
            {
                var infoHeader = BuildShopInformationsHeader();
                //add a new line to avoid cutting text between pages
                isDrawerActivityNote = $"{infoHeader}<BR><BR>{job}";
            }
            return isDrawerActivityNote;
        }

        private string BuildShopInformationsHeader()
        {
            var sbShopInfosHeader = new StringBuilder();
            //Formatting is different that standard SDR fomatting
            //because the goal is to provide uniformity across all type of receipts
            sbShopInfosHeader.AppendLine(string.Format("<HIGH><CENTER>{0}</CENTER></HIGH>", BL.DB.Shop["company_name"]));
            // The company name is formatted straight from the shop record, while the SIRET, NAF
            // and TVA values go through SafeConvert.ToString. These three labels are translated
            // but the Country label is not, and AppendLine puts a line break after each markup
            // line.
            sbShopInfosHeader.AppendLine(string.Format("<BR><B><CENTER>{0} {1}</B></CENTER>", Translation.Trl.T("SIRET number :"), SafeConvert.ToString(BL.DB.Shop["siret_number"])));
            sbShopInfosHeader.AppendLine(string.Format("<BR><B><CENTER>{0} {1}</B></CENTER>", Translation.Trl.T("NAF code :"), SafeConvert.ToString(BL.DB.Shop["naf_code"])));
            sbShopInfosHeader.AppendLine(string.Format("<BR><B><CENTER>{0} {1}</B></CENTER>", Translation.Trl.T("TVA number :"), SafeConvert.ToString(BL.DB.Shop["tva_number"])));
            sbShopInfosHeader.AppendLine($"<BR><B><CENTER>{BL.DB.Shop.Address}</B></CENTER>");
            sbShopInfosHeader.AppendLine($"<BR><B><CENTER>{BL.DB.Shop.ZipCode} {BL.DB.Shop.City}</B></CENTER>");
            sbShopInfosHeader.AppendLine($"<BR><B><CENTER>Country : {BL.DB.Shop.Country}</B></CENTER>");

            return sbShopInfosHeader.ToString();
        }

        private string ProcessXmlData(string xmlTransaction)
        {
            string result = xmlTransaction;
            // Only in fiscal mode; otherwise the transaction text is returned as given, without
            // being parsed.
            if (UseNF525)
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlTransaction);
                // Every match of these repeated elements is removed, wherever it sits in the
                // document.
                RemoveXmlNodesList(xmlDoc, "//currency-total");
                RemoveXmlNodesList(xmlDoc, "//vat");
                RemoveXmlNodesList(xmlDoc, "//payment");
                RemoveXmlNodesList(xmlDoc, "//service");
                RemoveXmlNodesList(xmlDoc, "//vat-payed-items");
                RemoveXmlNodesList(xmlDoc, "//vat-percent");
                RemoveXmlNodesList(xmlDoc, "//tax");
                // For these elements only the first match in document order is removed, and any
                // further occurrences stay.
                RemoveSingleXmlNode(xmlDoc, "//signature");
                RemoveSingleXmlNode(xmlDoc, "//signature-trans-num");
                RemoveSingleXmlNode(xmlDoc, "//signature-digits");
                RemoveSingleXmlNode(xmlDoc, "//nf525-code");
                RemoveSingleXmlNode(xmlDoc, "//reprint-signature");
                RemoveSingleXmlNode(xmlDoc, "//reprint-signature-digits");
                RemoveSingleXmlNode(xmlDoc, "//preprint-signature");
                RemoveSingleXmlNode(xmlDoc, "//preprint-signature-digits");
                RemoveSingleXmlNode(xmlDoc, "//special-footer-message");
                RemoveSingleXmlNode(xmlDoc, "//special-footer-message1");
                StringBuilder sb = new StringBuilder();
                // Saving re-serialises the parsed document, so the result can differ in whitespace
                // and layout from the input text.
                xmlDoc.Save(new StringWriter(sb));
                result = sb.ToString();
            }
            return result;
        }

        private void RemoveSingleXmlNode(XmlDocument doc, string nodeName)
        {
            XmlNode node = doc.SelectSingleNode(nodeName);
            if (node != null)
            {
                // A match without a parent, such as the document node itself, is skipped.
                node.ParentNode?.RemoveChild(node);
            }
        }
        private void RemoveXmlNodesList(XmlDocument doc, string nodeName)
        {
            XmlNodeList nl = doc.SelectNodes(nodeName);
            if (nl != null)
            {
                // Count is read first, which evaluates the whole selection before anything is
                // removed; going backwards removes nested matches before their ancestors.
                for (int i = nl.Count - 1; i >= 0; i--)
                {
                    nl[i].ParentNode?.RemoveChild(nl[i]);
                }
            }
        }

        /// <summary>
        /// Inserts the Fiscal tag after the beginning of a printout and before checking for other tags.
        /// </summary>
        /// <param name="xmlTemplate"></param>
        /// <param name="isParagraphPrint"></param>
        internal static void InjectFiscalTag(ref string xmlTemplate, bool isParagraphPrint)
        {
            string searchStr = "<xsl:template name=\"Transaction\">";
            // A null template is replaced by an empty string, which is also written back to the
            // caller's variable.
            if (xmlTemplate == null)
            {
                xmlTemplate = "";
            }
            if (isParagraphPrint)
            {
                // Paragraph templates get the tag right after the opening tag of the all-pages
                // header paragraph, and text templates right after the opening of the Transaction
                // template; for the latter, a match at index 120 puts the tag at 120 + 33 = 153.
                searchStr = "<para type=\"header\" page=\"all\">";
            }

            //check if the tag has alreasy being injected
            if (xmlTemplate.Contains(XslTransPrintFiscalTag))
            {
                Trace.Log("ERROR: The TAG <!-- QUAVORIX_FISCAL_XSLT --> has been found in the template.");
                // An already tagged template is left as it is, so the tag appears only once.
                return;
            }

            //finding the index of the string based on the print type (text / paragraph)
            int index = xmlTemplate.IndexOf(searchStr);

            //Validates if the Search string matches where the printing template starts
            if (index > 0)
            {
                //Injects the code required to print the string of NF525 Disclaimer of the fiscal check
                xmlTemplate = xmlTemplate.Insert(index + searchStr.Length, XslTransPrintFiscalTag);
            }
            else
            {
                // Reached when the search string is missing or starts the text at index 0; the
                // template is then left untagged.
                Trace.Log("ERROR: Not found in the template the tag <!-- QUAVORIX_FISCAL_XSLT -->");
            }
        }
    }
}
