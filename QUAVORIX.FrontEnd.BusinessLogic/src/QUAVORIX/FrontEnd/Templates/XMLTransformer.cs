using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.Debug;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Globalization;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd.Templates
{
    public class XMLTransformer
    {
        private static Dictionary<string, XslCompiledTransform> xslTransformations = new Dictionary<string, XslCompiledTransform>();

        readonly PluginManager PM;

        public bool TraceDisabled = false;

        public XMLTransformer(PluginManager pm)
        {
            this.PM = pm;
        }

        public XMLTransformer()
        {
            this.PM = null;
        }
        private static XslCompiledTransform getCompiledXslTransform(String xsl)
        {
            XslCompiledTransform trans = null;
            try
            {
                lock (xslTransformations)
                {
                    if (xslTransformations.ContainsKey(xsl))
                    {
                        trans = xslTransformations[xsl];
                    }
                    else
                    {
                        XmlReader reader = XmlReader.Create(new StringReader(xsl));
                        trans = new XslCompiledTransform(false);
                        trans.Load(reader);
                        xslTransformations.Add(xsl, trans);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType().Name == "XslLoadException")
                {
                    if (ex.InnerException is XmlException)
                    {
                        ex = ex.InnerException;
                    }
                }
                Trace.LogException(ex, "", true);
            }
            return trans;
        }

        #region [CLASS XPathPosFormatLib]
        internal class XPathPosFormatLib
        {
            public XPathPosFormatLib(XMLTransformer tr, string xmlData)
            {
                xTrans = tr;
                xml = xmlData;
            }
            public XPathPosFormatLib()
            {
            }

            private int currpage = 1;
            private int currline;
            private int sectionCurrLine;
            private int pagesize;

            public string header1 = "";
            public int header1len;
            public string header2 = "";
            public int header2len;
            public string footer1 = "";
            public int footer1len;
            public string footer2 = "";
            public int footer2len;
            public int bodyTotalLines;
            decimal pagesubtotal;
            decimal subtotal;
            bool highfound;

            readonly XMLTransformer xTrans;
            readonly string xml;
            public bool processingSection = false;

            public string initialize()
            {
                int hlen = (header1len > header2len) ? header1len : header2len;
                int flen = (footer1len > footer2len) ? footer1len : footer2len;

                if (pagesize > 0 && ((hlen + flen) > (pagesize + 1)))
                {
                    throw new Exception("Page size lower than header + footer, cannot proceed with template conversion");
                }

                currline = currline + header1len;

                if (xml != "" && header1 != "")
                {
                    resetSectionCurrLine();
                    return xTrans.TransformXml(xml, header1, this, true);
                }
                return "";
            }

            public void resetSectionCurrLine()
            {
                sectionCurrLine = 0;
            }

            public void setPageSize(int i)
            {
                pagesize = i;
            }

            public string incSectionCurrLine()
            {
                if (highfound) sectionCurrLine++;
                highfound = false;

                sectionCurrLine++;
                return "";
            }

            public string incCurrLine()
            {
                if (highfound) currline++;
                highfound = false;


                currline++;

                if (processingSection)
                {
                    return "";
                }

                if (pagesize > 0)
                {
                    if ((currline + footer1len) % pagesize == 0)
                    {
                        int k = currline - header1len;
                        for (int i = 2; i <= currpage; i++)
                        {
                            k = k - ((header2len > 0) ? header2len : header1len);
                            k = k - footer1len;
                        }

                        if (k == bodyTotalLines)
                        {
                            return "";
                        }

                        StringBuilder sb = new StringBuilder();

                        sb.Append(ProcessSection(xml, footer1, this));
                        currline = currline + footer1len;

                        sb.Append("@+NEWPAGE-@");
                        sb.Append("@+/NEWPAGE-@");

                        currpage++;

                        if (header2len > 0)
                        {
                            sb.Append(ProcessSection(xml, header2, this));
                            currline = currline + header2len;
                        }
                        else
                        {
                            sb.Append(ProcessSection(xml, header1, this));
                            currline = currline + header1len;
                        }

                        pagesubtotal = 0;

                        return sb.ToString();
                    }
                }
                return "";
            }

            public string setHighFound()
            {
                highfound = true;
                return "";
            }

            public string vTab(string intValue)
            {
                int i;
                try
                {
                    i = Convert.ToInt32(intValue);
                }
                catch
                {
                    return "";
                }

                i--;

                StringBuilder rv = new StringBuilder();
                while (sectionCurrLine < i)
                {
                    rv.Append("@+BR-@");
                    rv.Append(incSectionCurrLine());
                }

                return rv.ToString();
            }

            public string incSubTotal(string decimalValue)
            {
                decimal d = new decimal(0);
                try
                {
                    d = Convert.ToDecimal(decimalValue, NumberFormatInfo.InvariantInfo);
                }
                catch { }

                subtotal = subtotal + d;
                incPageSubTotal(d);
                return "";
            }

            private void incPageSubTotal(decimal c)
            {
                pagesubtotal = pagesubtotal + c;
            }

            public string dateFormat(string dateParam, string Format)
            {
                DateTime d = DateTime.Parse(dateParam);
                return d.ToString(Format);
            }

            private string ProcessSection(string sectionXml, string xsl, XMLTransformer.XPathPosFormatLib lib)
            {
                //set context back before processing
                lib.resetSectionCurrLine();
                lib.processingSection = true;
                try
                {
                    string template = xsl;
                    template = template.Replace("</BR>", "</BR><xsl:value-of select=\"pos:incSectionCurrLine()\"/>");
                    template = template.Replace("<BR/>", "<BR/><xsl:value-of select=\"pos:incSectionCurrLine()\"/>");
                    return xTrans.TransformXml(sectionXml, template, this, true);
                }
                finally
                {
                    lib.processingSection = false;
                }
            }

            public string lastPage()
            {
                if (xml != "" && footer2 != "")
                {
                    string vtab = "";
                    int k = pagesize - footer2len;
                    while (k > (currline - ((currpage - 1) * pagesize)))
                    {
                        vtab = vtab + "@+BR-@";
                        currline++;
                    }
                    vtab = vtab + ProcessSection(xml, footer2, this);
                    return vtab;
                }
                return "";
            }

            public string getSubTotal()
            {
                return subtotal.ToString(NumberFormatInfo.InvariantInfo);
            }

            public string getPageSubTotal()
            {
                return pagesubtotal.ToString(NumberFormatInfo.InvariantInfo);
            }

            public string getPageNumber()
            {
                return currpage.ToString();
            }

            public string roundCent(string numericParam)
            {
                if (numericParam.IndexOf("E-") >= 0)
                {
                    return "0";
                }
                try
                {
                    decimal d = Decimal.Parse(numericParam, NumberFormatInfo.InvariantInfo);
                    d = Math.Round(d, 2);
                    return d.ToString(NumberFormatInfo.InvariantInfo);
                }
                catch
                {
                    return string.Format("ConvertError({0})", numericParam);
                }
            }

            public string numFormat(string numericParam)
            {
                return numFormat(numericParam, Trl.AmountFormatString);
            }

            public string numFormat(string numericParam, string format)
            {
                if (numericParam == "") return numericParam;

                try
                {
                    decimal d = decimal.Parse(numericParam, NumberFormatInfo.InvariantInfo);

                    string rv = d.ToString(format, Trl.LocalFormat);
                    if (Trl.GetCustomerLanguage() == "ar")
                    {
                        rv = Trl.TC(rv);
                    }
                    return rv;
                }
                catch
                {
                    try
                    {
                        double d = double.Parse(numericParam, NumberFormatInfo.InvariantInfo);
                        decimal dd = Convert.ToDecimal(d);
                        return dd.ToString(format, Trl.LocalFormat);
                    }
                    catch
                    {
                        return "NaN(" + numericParam + ")";
                    }
                }
            }

            public string translate(string str)
            {
                return Trl.TC(str);
            }

            public string splitString(string str, int maxLen, string prefix, string postfix)
            {
                string rv = "";
                while ((str != null) && (str.Length > maxLen))
                {
                    rv = rv + prefix.Replace("<", "@+").Replace(">", "-@") + str.Substring(0, maxLen) + postfix.Replace("<", "@+").Replace(">", "-@");
                    str = str.Remove(0, maxLen);
                }
                rv = rv + prefix.Replace("<", "@+").Replace(">", "-@") + str + postfix.Replace("<", "@+").Replace(">", "-@");

                return rv;
            }

            public void setCustomerLanguage(string language)
            {
                Trl.SetCustomerLanguage(language);
            }

            public string generateQrCode(string qrCode, int qrCodeHeight)
            {
                return BarcodeGenerator.DoQrCodeEncodeBase64(qrCode, qrCodeHeight);
            }

            public string generateBarcode(string barcode, int barcodeHeight)
            {
                return BarcodeGenerator.DoBarcodeEncodeBase64(barcode, barcodeHeight);
            }

            public string getQuavorixLogo()
            {
                string logoFilePath = string.Empty;
                logoFilePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\QUAVORIX.Logo.png";

                if (!File.Exists(logoFilePath)) { return ""; }

                return Convert.ToBase64String(File.ReadAllBytes(logoFilePath));
            }
        }
        #endregion
        #region [CLASS PreProcessXSLResult]
        private class PreProcessXSLResult
        {
            public string TransformedXSL;
            public int CharactersPerLine = -1;
            public PreProcessXSLResult() { }
        }
        #endregion

        private int countLines(string text)
        {
            int lines = 0;
            int k = text.IndexOf("<BR>");
            while (k > -1)
            {
                lines++;
                if (k > 0)
                {
                    if ((text.IndexOf("<BIG>", 0, k - 1) >= 0) || (text.IndexOf("<HIGH>", 0, k - 1) >= 0))
                    {
                        lines++;
                    }
                }
                text = text.Substring(k + 4);
                k = text.IndexOf("<BR>");
            }

            k = text.IndexOf("<SETUP");
            if (k > -1)
            {
                string s = "";
                if (k > 0) s = text.Substring(0, k - 1);
                k = text.IndexOf("</SETUP>");
                if ((k > 0) && ((k + 8) < text.Length)) s = text.Substring(k + 8);
                text = s;
            }

            if (text.Trim() != "")
            {
                lines++;
            }
            return lines;
        }

        private string prepareSection(string xmlData, string xslTemplate, Sections section, out int sectionLength)
        {
            string tpl = removeOtherSections(xslTemplate, section);
            tpl = removeDelimiters(tpl, section);

            //get section length
            string bodyTestTransform = TransformXml(xmlData, tpl, false, true);
            sectionLength = countLines(bodyTestTransform);

            return tpl;
        }

        public string TransformXMLPageProcess(string xmlData, string xslTemplate, bool raiseException, int? pageSizeOverride = null)
        {
            XPathPosFormatLib lib = new XPathPosFormatLib(this, xmlData);
            PreProcessXSLResult preProcessedTemplate = PreProcessXSL(xslTemplate, lib, pageSizeOverride);
            xslTemplate = preProcessedTemplate.TransformedXSL;

            lib.header1 = prepareSection(xmlData, xslTemplate, Sections.Header1, out lib.header1len);
            lib.header2 = prepareSection(xmlData, xslTemplate, Sections.Header2, out lib.header2len);


            lib.footer1 = prepareSection(xmlData, xslTemplate, Sections.Footer1, out lib.footer1len);
            lib.footer2 = prepareSection(xmlData, xslTemplate, Sections.Footer2, out lib.footer2len);

            {
                this.prepareSection(xmlData, xslTemplate, Sections.Body, out lib.bodyTotalLines);
                string bodyTpl = this.removeOtherSections(xslTemplate, Sections.Body);
                bodyTpl = this.removeDelimiters(bodyTpl, Sections.Body);


                XsltArgumentList xslarg = new XsltArgumentList();
                xslarg.AddExtensionObject("quavorix", lib);

                XslCompiledTransform xslt = getCompiledXslTransform(bodyTpl);

                XmlTextReader _xmlReader = new XmlTextReader(new StringReader(xmlData));
                StringWriter strWriter = new StringWriter();
                xslt.Transform(_xmlReader, xslarg, strWriter);
                string result = strWriter.GetStringBuilder().ToString();
                result = result.Replace(" xmlns:pos=\"quavorix\"", "");
                result = result.Replace("@+", "<");
                result = result.Replace("-@", ">");
                result = result.Replace("amp;amp;", "amp;");

                if (preProcessedTemplate.CharactersPerLine > 0) result = string.Format("<CHARSPERLINE>{0}</CHARSPERLINE>", preProcessedTemplate.CharactersPerLine) + result;

                //If it's all space then a crash occoured
                bool onlySpace = true;
                for (int i = 0; i < result.Length; i++)
                {
                    if (result[i] > ' ')
                    {
                        onlySpace = false;
                        break;
                    }
                }
                if (onlySpace) result = "";
                else if (!BLogic.IsLicenseProductive) result = ConvertNotRealJob(result, xmlData, xslTemplate);

                if (!string.IsNullOrWhiteSpace(result) && xmlData.Contains("<system-country>fr")) //Remove demolabel if contained in the FR fiscal errors
                    result = result.Replace("DEMOLABEL", "");

                return result;
            }
        }
        internal string ConvertNotRealJob(string job, string XMLData, string xslTemplate)
        {
            string currentJob = "";
            string TEST_VERSION = "******   TEST  VERSION   ******";
            currentJob = job;
            bool isParagraph = PrintoutTemplateHelper.IsParagraphPrint(xslTemplate);
            try
            {
                if (XMLData.Contains("<beginning-timestamp>") || XMLData.Contains("<report>") || XMLData.Contains("<drawer_print>"))
                {
                    if (!isParagraph && job.Contains("fiscal-bill"))
                    {
                        string testVersionString = "<text>*******************************</text>\n" +
                                          "<text>" + TEST_VERSION + "</text>\n" +
                                          "<text>*******************************</text>";
                        job = job.Replace("<fiscal-bill>", "<fiscal-bill>\n" + testVersionString);
                        int i = job.IndexOf("<fiscal-bill logoIndex=\"");
                        if (i > -1)
                        {
                            i += 24;
                            int j = job.IndexOf("\"", i);
                            string logoIndex = job.Substring(i, j - i);
                            job = job.Replace("<fiscal-bill logoIndex=\"" + logoIndex + "\">", "<fiscal-bill logoIndex=\"" + logoIndex + "\">\n" + testVersionString);
                        }

                        job = job.Replace("</fiscal-bill>", testVersionString + "\n</fiscal-bill>");

                        job = job.Replace("<non-fiscal-bill>", "<non-fiscal-bill>\n" + testVersionString);
                        job = job.Replace("</non-fiscal-bill>", testVersionString + "\n</non-fiscal-bill>");
                    }
                    else if (isParagraph && xslTemplate.Contains("<para type="))
                    {
                        string testVersionInvoice = "<line></line>"
                                             + "<line><HIGH><CENTER>*******************************</CENTER></HIGH></line>\n"
                                             + "<line><HIGH><CENTER>" + TEST_VERSION + "</CENTER></HIGH></line>\n"
                                             + "<line><HIGH><CENTER>*******************************</CENTER></HIGH></line>"
                                             + "<line></line>";

                        /*
                        test version must be replaced everywhere (header, body, footer) 
                        for retail country(using <para> xml tag simple log) versions
                        demolabel must be used in xsl template instead of above line
                        */
                        if (!XMLData.Contains("<system-country>fr"))
                        {
                            int firstLinePos = job.IndexOf("<line>");
                            job = job.Insert(firstLinePos, testVersionInvoice + "\n");
                            int lastLinePos = job.LastIndexOf("</line>") + "</line>".Length;
                            job = job.Insert(lastLinePos, "\n" + testVersionInvoice);
                        }
                        else
                        {
                            job = job.Replace("DEMOLABEL", testVersionInvoice);
                        }
                    }
                    else if (!job.Contains("<transaction>") && !job.Contains("<transaction />"))
                    {
                        string testVersion = "<HIGH><CENTER>*******************************</CENTER></HIGH>\n" +
                                         "<BR><HIGH><CENTER>" + TEST_VERSION + "</CENTER></HIGH>\n" +
                                         "<BR><HIGH><CENTER>*******************************</CENTER></HIGH>\n<BR>";
                        if (!XMLData.Contains("<system-country>fr") || XMLData.Contains("<report>") || XMLData.Contains("<drawer_print>"))
                        {
                            job = job.Insert(0, testVersion);
                            job = job.Replace("<NEWPAGE></NEWPAGE>", testVersion + "<NEWPAGE></NEWPAGE>" + testVersion);
                            job = job.Insert(job.Length, testVersion);
                        }
                        else
                        {
                            job = job.Replace("DEMOLABEL", testVersion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Core.Debug.Trace.LogException(ex, false);
                job = currentJob;
            }
            return job;
        }
        internal string TransformXml(string xmlData, string xslTemplate, XPathPosFormatLib lib, bool isLicenseValid = true)
        {
            try
            {
                XslCompiledTransform xslt = new XslCompiledTransform(false);
                xslt.Load(new XmlTextReader(new StringReader(xslTemplate)));

                XmlTextReader _xmlReader = new XmlTextReader(new StringReader(xmlData));

                XsltArgumentList xslarg = new XsltArgumentList();
                xslarg.AddExtensionObject("quavorix", lib);

                StringWriter strWriter = new StringWriter();
                xslt.Transform(_xmlReader, xslarg, strWriter);
                string result = strWriter.GetStringBuilder().ToString();
                result = result.Replace(" xmlns:pos=\"quavorix\"", "");
                result = result.Replace("<", "@+");
                result = result.Replace(">", "-@");

                if (!isLicenseValid)
                {
                    result = ConvertNotRealJob(result, xmlData, xslTemplate);
                }
                else if (!String.IsNullOrWhiteSpace(result) && xmlData.Contains("<system-country>fr"))
                {
                    result = result.Replace("DEMOLABEL", "");
                }

                return result;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public string TransformXml(string xmlData, string xslTemplate, bool raiseException, bool doProcessSection, bool isLicenseValid = true, int? pageSizeOverride = null)
        {
            try
            {
                XMLTransformer.XPathPosFormatLib lib = new XPathPosFormatLib();
                if (pageSizeOverride.HasValue)
                {
                    lib.setPageSize(pageSizeOverride.Value);
                }

                string template;
                if (doProcessSection)
                {
                    lib.resetSectionCurrLine();
                    lib.processingSection = true;

                    template = xslTemplate;
                    template = template.Replace("</BR>", "</BR><xsl:value-of select=\"pos:incSectionCurrLine()\"/>");
                    template = template.Replace("<BR/>", "<BR/><xsl:value-of select=\"pos:incSectionCurrLine()\"/>");
                }
                else
                {
                    template = xslTemplate;
                }

                XslCompiledTransform xslt = getCompiledXslTransform(template);

                XmlTextReader _xmlReader = new XmlTextReader(new StringReader(xmlData));

                XsltArgumentList xslarg = new XsltArgumentList();
                xslarg.AddExtensionObject("quavorix", lib);

                if (PM != null) PM.BeforeTransformXml(xslarg);

                StringWriter strWriter = new StringWriter();
                xslt.Transform(_xmlReader, xslarg, strWriter);
                string result = strWriter.GetStringBuilder().ToString();
                result = result.Replace(" xmlns:pos=\"quavorix\"", "");
                result = result.Replace(" xmlns:msxsl=\"urn:schemas-microsoft-com:xslt\"", "");
                result = result.Replace("@+", "<");
                result = result.Replace("-@", ">");


                //If it's all space then a crash occoured
                bool onlySpace = true;
                for (int i = 0; i < result.Length; i++)
                {
                    if (result[i] > ' ')
                    {
                        onlySpace = false;
                        break;
                    }
                }
                if (onlySpace) result = "";
                else if (!isLicenseValid)
                {
                    result = ConvertNotRealJob(result, xmlData, xslTemplate);
                }

                if (!String.IsNullOrWhiteSpace(result) && xmlData.Contains("<system-country>fr"))
                {
                    result = result.Replace("DEMOLABEL", "");
                }

                return result;
            }
            catch (Exception ex)
            {
                if (raiseException) throw ex;
                else return "";
            }
        }

        private string changeCase(string xsl)
        {
            StringBuilder tpl = new StringBuilder(xsl);
            tpl.Replace("</br>", "</BR>");
            tpl.Replace("<br/>", "<BR/>");
            tpl.Replace("<big>", "<BIG>");
            tpl.Replace("<high>", "<HIGH>");
            tpl.Replace("vtab", "VTAB");
            return tpl.ToString();
        }

        private PreProcessXSLResult PreProcessXSL(string xsl, XPathPosFormatLib posLib, int? pageSizeOverride = null)
        {
            PreProcessXSLResult result = new PreProcessXSLResult();

            // Format the xsl text into a custom case (BIG|HIGH|BR|VTAB)
            xsl = changeCase(xsl);

            int k = xsl.ToUpper().IndexOf("<xsl:param name=\"PAGESIZE\" select=\"".ToUpper());
            if (k > -1)
            {
                int j = xsl.Substring(k + "<xsl:param name=\"PAGESIZE\" select=\"".Length).IndexOf("\"");
                if (j > -1)
                {
                    int p;
                    try
                    {
                        p = Convert.ToInt32(xsl.Substring(k + "<xsl:param name=\"PAGESIZE\" select=\"".Length, j));
                    }
                    catch
                    {
                        p = 0;
                    }
                    posLib.setPageSize(p);
                }
            }

            if (pageSizeOverride.HasValue)
            {
                posLib.setPageSize(pageSizeOverride.Value);
            }


            k = xsl.ToUpper().IndexOf("<xsl:param name=\"CHARSPERLINE\" select=\"".ToUpper());
            if (k > -1)
            {
                int j = xsl.Substring(k + "<xsl:param name=\"CHARSPERLINE\" select=\"".Length).IndexOf("\"");
                if (j > -1)
                {
                    try
                    {
                        result.CharactersPerLine = Convert.ToInt32(xsl.Substring(k + "<xsl:param name=\"CHARSPERLINE\" select=\"".Length, j));
                    }
                    catch
                    {
                    }
                }
            }

            xsl = xsl.Replace("\n", "");
            xsl = xsl.Replace("\r", "");

            result.TransformedXSL = xsl;

            return result;
        }

        private string removeOtherSections(string xsl, Sections sectionToKeep)
        {
            if (sectionToKeep != Sections.Header1) { xsl = removeSection(xsl, Sections.Header1); }
            if (sectionToKeep != Sections.Header2) { xsl = removeSection(xsl, Sections.Header2); }
            if (sectionToKeep != Sections.Body) { xsl = removeSection(xsl, Sections.Body); }
            if (sectionToKeep != Sections.Footer1) { xsl = removeSection(xsl, Sections.Footer1); }
            if (sectionToKeep != Sections.Footer2) { xsl = removeSection(xsl, Sections.Footer2); }
            return xsl;
        }

        private string removeSection(string xsl, Sections section)
        {
            string start = "";
            string end = "";

            switch (section)
            {
                case Sections.Header1:
                    start = "<HEADER1>";
                    end = "</HEADER1>";
                    break;
                case Sections.Header2:
                    start = "<HEADER2>";
                    end = "</HEADER2>";
                    break;
                case Sections.Body:
                    start = "<BODY>";
                    end = "</BODY>";
                    break;
                case Sections.Footer1:
                    start = "<FOOTER1>";
                    end = "</FOOTER1>";
                    break;
                case Sections.Footer2:
                    start = "<FOOTER2>";
                    end = "</FOOTER2>";
                    break;
            }

            if (start != "" && end != "")
            {
                // Search for the index of the start delimiter
                int pos1 = xsl.ToUpper().IndexOf(start);
                // Search for the index of the end delimiter
                int pos2 = xsl.ToUpper().IndexOf(end);

                // If both starts are found remove the section inside
                if (pos1 > -1 && pos2 > pos1)
                {
                    xsl = xsl.Remove(pos1, pos2 - pos1 + end.Length);
                }
            }

            return xsl;
        }

        private string removeDelimiters(string xsl, Sections section)
        {
            string start = "";
            string end = "";

            switch (section)
            {
                case Sections.Header1:
                    start = "<HEADER1>";
                    end = "</HEADER1>";
                    break;
                case Sections.Header2:
                    start = "<HEADER2>";
                    end = "</HEADER2>";
                    break;
                case Sections.Body:
                    start = "<BODY>";
                    end = "</BODY>";
                    break;
                case Sections.Footer1:
                    start = "<FOOTER1>";
                    end = "</FOOTER1>";
                    break;
                case Sections.Footer2:
                    start = "<FOOTER2>";
                    end = "</FOOTER2>";
                    break;
            }

            if (start != "")
            {
                // Remove starting delimiter
                int pos1 = xsl.ToUpper().IndexOf(start);
                if (pos1 > -1)
                {
                    xsl = xsl.Remove(pos1, start.Length);
                }
            }

            if (end != "")
            {
                // Remove ending delimiter
                int pos2 = xsl.ToUpper().IndexOf(end);
                if (pos2 > -1)
                {
                    xsl = xsl.Remove(pos2, end.Length);
                }
            }

            return xsl;
        }

        private string GetAttribute(string[] command, string attributeName, string defaultValue)
        {
            string rv = defaultValue;
            attributeName = attributeName + "=";
            foreach (string s in command)
            {
                if (s.StartsWith(attributeName))
                {
                    rv = s.Substring(attributeName.Length + 1, s.Length - attributeName.Length - 2);
                    break;
                }
            }
            return rv;
        }

        private int GetAttributeInt(string[] command, string attributeName, int defaultValue)
        {
            string sVal = GetAttribute(command, attributeName, defaultValue.ToString());
            try
            {
                return int.Parse(sVal);
            }
            catch
            {
                return defaultValue;
            }
        }

        public string AddScripts(string xslTemplate)
        {
            string s = changeCase(xslTemplate);

            int i;

            //Add the namespace to be able to call the helper functions
            if (s.ToUpper().IndexOf("XMLNS:POS") < 0)
            {
                int j = s.ToUpper().IndexOf("<XSL:STYLESHEET");
                if (j > -1)
                {
                    int k = s.IndexOf(">", j + 1);
                    s = s.Insert(k, " xmlns:pos=\"quavorix\"");
                }
            }


            i = s.IndexOf("<VTAB");

            //Transform the special <vtab line="999">  tags to the right select
            while (i > -1)
            {
                int j = s.IndexOf(">", i + 1);
                if (j > i)
                {
                    int k = 1;
                    if (s[j - 1] == '/') k++;

                    string[] arr = s.Substring(i + 1, j - i - k).Split(new Char[] { ' ' });
                    int lin = GetAttributeInt(arr, "line", 1);


                    s = s.Remove(i, (j - i + 1));
                    s = s.Insert(i, "<xsl:value-of select=\"pos:vTab(" + lin.ToString() + ")\"/>");

                    i = s.IndexOf("<VTAB", j + 1);
                }
                else
                {
                    i = -1;
                }
            }

            //Force vtab to be selfclosing (always)
            StringBuilder tpl = new StringBuilder(s);
            tpl.Replace("</VTAB>", "");

            //Find the body section
            string upperTpl = tpl.ToString().ToUpper();
            i = upperTpl.IndexOf("<BODY>");
            int j2 = upperTpl.IndexOf("</BODY>") - i;
            if ((i < 0) || (j2 < 0))
            {
                return xslTemplate;
            }

            //Add the initialize call at the start of the body
            tpl.Insert(i + 6, "<xsl:value-of select=\"pos:initialize()\"/>");
            j2 = j2 + "<xsl:value-of select=\"pos:initialize()\"/>".Length;

            //increment the pagecounter after a ROW
            tpl.Replace("</BR>", "</BR><xsl:value-of select=\"pos:incCurrLine()\"/>", i, j2);
            tpl.Replace("<BR/>", "<BR/><xsl:value-of select=\"pos:incCurrLine()\"/>", i, j2);

            //Set that there is a high character
            tpl.Replace("<BIG>", "<BIG><xsl:value-of select=\"pos:setHighFound()\"/>", i, j2);
            tpl.Replace("<HIGH>", "<BIG><xsl:value-of select=\"pos:setHighFound()\"/>", i, j2);

            //add the lastpage method to terminate the last page
            tpl.Replace("</BODY>", "<xsl:value-of select=\"pos:lastPage()\"/></BODY>");

            return tpl.ToString();
        }

        public string TransformXmlDataPageProcess(string xmlData, string xslTemplate, int? pageSizeOverride = null)
        {
            xslTemplate = AddScripts(xslTemplate);

            string result = this.TransformXMLPageProcess(xmlData, xslTemplate, true, pageSizeOverride);

            if (!TraceDisabled)
                Core.Debug.Trace.Trc(result.Replace("<BR>", "<BR>\n"));

            return result;
        }

        public string TransformXmlData(string xmlData, string xslTemplate)
        {
            string result = this.TransformXml(xmlData, xslTemplate, true, false, BLogic.IsLicenseProductive, null);

            if (!TraceDisabled)
                Core.Debug.Trace.TrcFull(result.Replace("<BR>", "<BR>\n"));

            return result;

        }

        #region Paragraph and Page versions
        public static bool IsPageParagraphTemplate(string xslTemplate)
        {
            int startIdx = xslTemplate.IndexOf("method=\"xml\"");
            if (startIdx < 0 || startIdx > 500) return false;
            startIdx = xslTemplate.IndexOf("<document");
            if (startIdx < 0 || startIdx > 900) return false;
            return true;
        }

        public static bool IsPageHtmlTemplate(string xslTemplate)
        {
            int startIdx = xslTemplate.IndexOf("method=\"html\"");
            if (startIdx < 0 || startIdx > 500) return false;
            startIdx = xslTemplate.IndexOf("<html");
            if (startIdx < 0 || startIdx > 900) return false;
            return true;
        }

        public string TransformXmlDataParagraphProcess(string xmlData, string xslTemplate, bool throwExceptions, int? pageSizeOverride = null)
        {
            try
            {
                string sXmlTransformed = TransformXml(xmlData, xslTemplate, throwExceptions, false, BLogic.IsLicenseProductive, pageSizeOverride);
                string output = "";
                int src = 0, dst;
                do
                {
                    dst = sXmlTransformed.IndexOf("</document", src);
                    if (dst > 0)
                    {
                        dst = sXmlTransformed.IndexOf(">", dst) + 1;
                        string singleDocumentXml = sXmlTransformed.Substring(src, dst - src);
                        output += ProcessSingleDocument(singleDocumentXml, throwExceptions);

                        if (sXmlTransformed.IndexOf("</document", dst) > 0)
                        {
                            output += "</NEWPAGE>";
                        }
                        src = dst;
                    }
                } while (dst > 0);
                return output;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                if (throwExceptions) { throw; }
                return "";
            }
        }

        private string ProcessSingleDocument(string pagesXml, bool throwException)
        {
            Document document = ParseXml(pagesXml);
            if (document == null) { return ""; }
            if (document.LinesPerPage == 0) { throw new ArgumentException(Trl.T("It is necessary to specify the attribute LinesPerPage=\"xx\" in the <document> element")); }

            int currPageNum = 1;
            decimal pageSubtotal = 0, subTotal = 0;
            List<StringBuilder> pages = new List<StringBuilder>();
            bool lastPage = false;
            do
            {
                int maxUsedLines = 0, maxLastPageUsedLines = 0, usedLines = 0, usedLastPageLines = 0;
                foreach (Paragraph header in document.Headers)
                {
                    if (header.IsValidPage(currPageNum, false))
                    {
                        if (header.VerticalTab > maxUsedLines) { maxUsedLines = header.VerticalTab + header.UsedPageLines; }
                        usedLines += header.UsedPageLines;
                    }
                    if (header.IsValidPage(currPageNum, true))
                    {
                        if (header.VerticalTab > maxLastPageUsedLines) { maxLastPageUsedLines = header.VerticalTab + header.UsedPageLines; }
                        usedLastPageLines += header.UsedPageLines;
                    }
                }
                maxUsedLines = Math.Max(maxUsedLines, usedLines);
                maxLastPageUsedLines = Math.Max(maxLastPageUsedLines, usedLastPageLines);

                int firstFooterLineNumber = document.LinesPerPage, lastPageFirstFooterLineNumber = document.LinesPerPage;
                int maxFooterLineNumber = document.LinesPerPage, lastPageMaxFooterLineNumber = document.LinesPerPage;
                foreach (Paragraph footer in document.Footers)
                {
                    if (footer.IsValidPage(currPageNum, false))
                    {
                        if ((footer.VerticalTab > 0) && (footer.VerticalTab < firstFooterLineNumber)) { firstFooterLineNumber = footer.VerticalTab; }
                        maxFooterLineNumber -= footer.UsedPageLines;
                    }
                    if (footer.IsValidPage(currPageNum, true))
                    {
                        if ((footer.VerticalTab > 0) && (footer.VerticalTab < lastPageFirstFooterLineNumber)) { lastPageFirstFooterLineNumber = footer.VerticalTab; }
                        lastPageMaxFooterLineNumber -= footer.UsedPageLines;
                    }
                }
                firstFooterLineNumber = Math.Min(firstFooterLineNumber, maxFooterLineNumber);
                lastPageFirstFooterLineNumber = Math.Min(lastPageFirstFooterLineNumber, lastPageMaxFooterLineNumber);

                int firstBodyStartLineNumber = firstFooterLineNumber - maxUsedLines, lastBodyStartLineNumber = lastPageFirstFooterLineNumber - maxLastPageUsedLines;
                if (firstBodyStartLineNumber < 3 || lastBodyStartLineNumber < 3)
                {
                    if (throwException) { throw new ArgumentException(Trl.T("The header and the footer overlap!\nCheck the number of possible lines and the vtab attributes.")); }
                    Trace.Trc("The header and the footer overlap!\nCheck the number of possible lines and the vtab attributes.\nThe receipt\\invoice will be truncated");
                    foreach (Paragraph footer in document.Footers)
                    {
                        if (footer.IsValidPage(currPageNum, false))
                        {
                            for (int i = footer.Lines.Count - 1, j = Math.Max(0, maxFooterLineNumber); i >= j; i--)
                            {
                                footer.Lines.RemoveAt(i);
                            }
                        }
                        if (footer.IsValidPage(currPageNum, true))
                        {
                            for (int i = footer.Lines.Count - 1, j = Math.Max(0, lastPageMaxFooterLineNumber); i >= j; i--)
                            {
                                footer.Lines.RemoveAt(i);
                            }
                        }
                    }
                }

                int bodyLines = 0, lastPageBodyLines = 0;
                foreach (Paragraph body in document.Bodies)
                {
                    if (body.IsValidPage(currPageNum, false)) { bodyLines += body.UsedPageLines; }
                    if (body.IsValidPage(currPageNum, true)) { lastPageBodyLines += body.UsedPageLines; }
                }
                if (bodyLines <= lastBodyStartLineNumber) { lastPage = true; }
                for (int i = document.Bodies.Count - 2; i >= 0; i--)
                {
                    if (document.Bodies[i].pageBreak) { lastPage = false; }
                }

                StringBuilder output = new StringBuilder();

                int usedPageLines = 0;
                foreach (Paragraph header in document.Headers)
                {
                    if (header.IsValidPage(currPageNum, lastPage))
                    {
                        for (; (header.VerticalTab > 0) && (usedPageLines < (header.VerticalTab - 1)); usedPageLines++) { output.Append("<BR>"); }
                        foreach (Line line in header.Lines)
                        {
                            output.Append(line.Text + "<BR>"); usedPageLines += line.NumPhysicalLines;
                        }
                    }
                }

                int maxBodyLines = firstBodyStartLineNumber, maxPageBodyLines = firstBodyStartLineNumber;
                if (lastPage)
                {
                    maxBodyLines = lastBodyStartLineNumber;
                    maxPageBodyLines = lastBodyStartLineNumber;
                }
                foreach (Paragraph body in document.Bodies)
                {
                    if (body.IsValidPage(currPageNum, lastPage))
                    {
                        bool breakCurrentPageLoop = false;
                        int numLinesToProcess;
                        int paragraphUsedLines = body.UsedPageLines;
                        if (body.UsedPageLines > maxBodyLines)
                        {
                            if (body.Orphans > maxBodyLines / 2) { body.Orphans = maxBodyLines / 2; }
                            if (body.Widows > maxBodyLines / 2) { body.Widows = maxBodyLines / 2; }
                        }

                        if (body.UsedPageLines <= maxPageBodyLines) { numLinesToProcess = body.Lines.Count; }
                        else
                        {
                            if (Math.Min(body.Orphans, paragraphUsedLines) > maxPageBodyLines) { break; }

                            numLinesToProcess = maxPageBodyLines;
                            int orphans = paragraphUsedLines - numLinesToProcess, widows = Math.Min(body.Widows, paragraphUsedLines);
                            if (orphans < widows)
                            {
                                numLinesToProcess -= widows - orphans;
                                breakCurrentPageLoop = true;
                            }

                            if (numLinesToProcess <= 0) { break; }
                        }
                        for (int i = 0; i < numLinesToProcess; i++)
                        {
                            if (body.Lines.Count == 0) { break; }
                            Line line = body.Lines[0];
                            output.Append(line.Text + "<BR>");
                            usedPageLines += line.NumPhysicalLines;
                            maxPageBodyLines -= line.NumPhysicalLines;
                            pageSubtotal += line.Amount;
                            subTotal += line.Amount;
                            body.Lines.RemoveAt(0);
                        }
                        if (body.pageBreak)
                        {
                            bool foundValidFooter = false;
                            foreach (Paragraph footer in document.Footers)
                            {
                                foundValidFooter = footer.VerticalTab > 0;
                                if (foundValidFooter) { break; }
                            }
                            if (foundValidFooter)
                            {
                                for (; maxPageBodyLines > 0; maxPageBodyLines--)
                                {
                                    output.Append("<BR>");
                                    usedPageLines++;
                                }
                            }
                            breakCurrentPageLoop = true;
                        }
                        if (breakCurrentPageLoop) { break; }
                    }
                }
                for (int i = document.Bodies.Count - 1; i >= 0; i--)
                {
                    if (document.Bodies[i].Lines.Count == 0) { document.Bodies.RemoveAt(i); }
                }

                foreach (Paragraph footer in document.Footers)
                {
                    if (footer.IsValidPage(currPageNum, lastPage))
                    {
                        for (; (footer.VerticalTab > 0) && (usedPageLines < (footer.VerticalTab - 1)); usedPageLines++) { output.Append("<BR>"); }
                        foreach (Line line in footer.Lines)
                        {
                            output.Append(line.Text + "<BR>"); usedPageLines += line.NumPhysicalLines;
                        }
                    }
                }
                output.Replace("{subtotal}", subTotal.ToString(Trl.AmountFormatString, Trl.LocalFormat));
                output.Replace("{page-subtotal}", pageSubtotal.ToString(Trl.AmountFormatString, Trl.LocalFormat));
                output.Replace("{page-num}", currPageNum.ToString());

                pages.Add(output);
                currPageNum++;
                pageSubtotal = 0;
            } while (!lastPage);

            StringBuilder outputString = new StringBuilder();

            outputString.Append("<SETUP ");
            foreach (string key in document.SetupAttributes.Keys)
            {
                outputString.AppendFormat(Trl.LocalFormat, "{0}=\"{1}\"", key, document.SetupAttributes[key]);
            }
            outputString.Append("/>\n");

            for (int i = 0; i < pages.Count; i++)
            {
                outputString.Append(pages[i].ToString());
                if (i < pages.Count - 1) { outputString.Append("<NEWPAGE/>\n"); }
            }
            outputString.Replace("{tot-pages}", pages.Count.ToString());

            return outputString.ToString();
        }

        private Document ParseXml(string pagesXml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(pagesXml);

            XmlNode xmlFirstNode = xmlDoc.DocumentElement;
            if (xmlFirstNode == null) { return null; }

            XmlNodeList firstLevelNodes = xmlFirstNode.SelectNodes("*");
            if (firstLevelNodes == null) { return null; }

            Document document = new Document();
            foreach (XmlAttribute attribute in xmlFirstNode.Attributes)
            {
                if (attribute.Name.ToLower() == "linesperpage") { document.LinesPerPage = SafeConvert.ToInt32(attribute.InnerText); }

                document.SetupAttributes.Add(attribute.Name, attribute.InnerText);
            }

            for (int i = 0; i < firstLevelNodes.Count; i++)
            {
                XmlNode xmlParagraphOrLineNode = firstLevelNodes[i];
                if (xmlParagraphOrLineNode.Name == "para")
                {
                    Paragraph paragraph = new Paragraph();
                    foreach (XmlAttribute attribute in xmlParagraphOrLineNode.Attributes)
                    {
                        try
                        {
                            switch (attribute.Name)
                            {
                                case "type":
                                    switch (attribute.InnerText)
                                    {
                                        case "header":
                                            paragraph.Type = Paragraph.Types.Header;
                                            break;
                                        case "body":
                                            paragraph.Type = Paragraph.Types.Body;
                                            break;
                                        case "footer":
                                            paragraph.Type = Paragraph.Types.Footer;
                                            break;
                                        default:
                                            throw new FormatException();
                                    }
                                    break;
                                case "page":
                                    switch (attribute.InnerText)
                                    {
                                        case "all":
                                            paragraph.Page = Paragraph.Pages.All;
                                            break;
                                        case "first":
                                            paragraph.Page = Paragraph.Pages.First;
                                            break;
                                        case "last":
                                            paragraph.Page = Paragraph.Pages.Last;
                                            break;
                                        case "not-first":
                                            paragraph.Page = Paragraph.Pages.NotFirst;
                                            break;
                                        case "not-last":
                                            paragraph.Page = Paragraph.Pages.NotLast;
                                            break;
                                        default:
                                            throw new FormatException();
                                    }
                                    break;
                                case "widows":
                                    paragraph.Widows = Convert.ToInt32(attribute.InnerText);
                                    break;
                                case "orphans":
                                    paragraph.Orphans = Convert.ToInt32(attribute.InnerText);
                                    break;
                                case "vtab":
                                    paragraph.VerticalTab = Convert.ToInt32(attribute.InnerText);
                                    break;
                                case "amount":
                                    // Unsupported for now
                                    break;
                                default:
                                    throw new Exception();
                            }
                        }
                        catch (FormatException)
                        {
                            throw new ArgumentException(Trl.T("The value '{0}' of the attribute '{1}' of element '{2}' is not valid", attribute.InnerText, attribute.Name, xmlParagraphOrLineNode.Name));
                        }
                        catch
                        {
                            throw new ArgumentException(Trl.T("The attribute '{0}' of element '{1}' is not valid", attribute.Name, xmlParagraphOrLineNode.Name));
                        }

                    }

                    XmlNodeList xmlInnerLineNodes = xmlParagraphOrLineNode.SelectNodes("*");
                    if (xmlInnerLineNodes != null)
                    {
                        foreach (XmlNode xmlLineNode in xmlInnerLineNodes)
                        {
                            if (xmlLineNode.Name == "line")
                            {
                                paragraph.Lines.Add(ParseLineNode(xmlLineNode));
                            }
                            else if (xmlLineNode.Name == "newpage")
                            {
                                paragraph.pageBreak = true;
                            }
                            else
                            {
                                throw new ArgumentException(Trl.T("The element '{0}' is not valid", xmlLineNode.Name));
                            }
                        }
                    }
                    document.AddParagraph(paragraph);
                }
                else if (xmlParagraphOrLineNode.Name == "line")
                {
                    Paragraph paragraph = new Paragraph();
                    paragraph.Lines.Add(ParseLineNode(xmlParagraphOrLineNode));
                    document.AddParagraph(paragraph);
                }
                else if (xmlParagraphOrLineNode.Name == "newpage")
                {
                    Paragraph paragraph = new Paragraph();
                    paragraph.Lines.Add(new Line()); //add an empty line
                    paragraph.pageBreak = true;
                    document.AddParagraph(paragraph);
                }
                else
                {
                    throw new ArgumentException(Trl.T("The element '{0}' is not valid", xmlParagraphOrLineNode.Name));
                }
            }
            return document;
        }

        private Line ParseLineNode(XmlNode node)
        {
            Line line = new Line();

            foreach (XmlAttribute attribute in node.Attributes)
            {
                try
                {
                    if (attribute.Name == "amount")
                    {
                        if (attribute.Value != "")
                        {
                            line.Amount = Convert.ToDecimal(attribute.Value, NumberFormatInfo.InvariantInfo);
                        }
                    }
                    else { throw new Exception(); }
                }
                catch (FormatException)
                {
                    throw new ArgumentException(Trl.T("The value '{0}' of the attribute '{1}' of element '{2}' is not valid", attribute.InnerText, attribute.Name, node.Name));
                }
                catch
                {
                    throw new ArgumentException(Trl.T("The attribute '{0}' of element '{1}' is not valid", attribute.Name, node.Name));
                }
            }

            line.Text = node.InnerXml;
            return line;
        }

        private class Paragraph
        {
            internal readonly List<Line> Lines;
            internal Types Type;
            internal Pages Page;
            internal int Orphans;
            internal int Widows;
            internal int VerticalTab;
            internal bool pageBreak = false;

            internal Paragraph()
            {
                this.Lines = new List<Line>();
                this.Page = Pages.All;
                this.Type = Types.Body;
                this.Orphans = int.MaxValue;
                this.Widows = int.MaxValue;
            }
            internal bool IsValidPage(int pageNumber, bool lastPage)
            {
                switch (Page)
                {
                    case Pages.All:
                        return true;
                    case Pages.First:
                        return (pageNumber == 1);
                    case Pages.NotFirst:
                        return (pageNumber > 1);
                    case Pages.Last:
                        return lastPage;
                    case Pages.NotLast:
                        return !lastPage;
                    default:
                        return true;
                }
            }
            internal int UsedPageLines
            {
                get
                {
                    int result = 0;
                    foreach (Line line in this.Lines)
                    {
                        result += line.NumPhysicalLines;
                    }
                    return result;
                }
            }

            internal enum Types
            {
                Header,
                Body,
                Footer
            }
            internal enum Pages
            {
                All,
                First,
                NotFirst,
                NotLast,
                Last
            }
        }
        private class Line
        {
            internal string Text = "";
            internal decimal Amount;

            internal int NumPhysicalLines
            {
                get
                {
                    if ((Text.IndexOf("<BIG>", StringComparison.OrdinalIgnoreCase) >= 0) || (Text.IndexOf("<HIGH>", StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        return 2;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
        }
        private class Document
        {
            internal readonly List<Paragraph> Headers;
            internal readonly List<Paragraph> Bodies;
            internal readonly List<Paragraph> Footers;
            internal int LinesPerPage;
            internal readonly Dictionary<string, string> SetupAttributes;

            internal Document()
            {
                Headers = new List<Paragraph>();
                Bodies = new List<Paragraph>();
                Footers = new List<Paragraph>();
                SetupAttributes = new Dictionary<string, string>();
            }

            internal void AddParagraph(Paragraph p)
            {
                if (p.Type == Paragraph.Types.Body)
                {
                    if (p.VerticalTab != 0) { throw new Exception(Trl.T("A paragraph of type 'body' cannot have a 'vtab'")); }
                    if (p.Page != Paragraph.Pages.All && p.Page != Paragraph.Pages.Last) { throw new Exception(Trl.T("A paragraph of type 'body' must be of type 'page=\"all\"' or 'page=\"last\"'")); }

                    Bodies.Add(p);
                }
                else
                {
                    foreach (Line line in p.Lines)
                    {
                        if (line.Amount != 0) { throw new Exception(Trl.T("Paragraphs of type 'header' or 'footer'\ncannot contain lines with attribute 'value'")); }
                    }
                    if (p.Orphans < Int32.MaxValue) { throw new Exception(Trl.T("Paragraphs of type 'header' or 'footer'\ncannot define the attribute 'orphans'")); }
                    if (p.Widows < Int32.MaxValue) { throw new Exception(Trl.T("Paragraphs of type 'header' or 'footer'\ncannot define the attribute 'widows'")); }

                    if (p.Type == Paragraph.Types.Header)
                    {
                        Headers.Add(p);
                    }
                    else
                    {
                        Footers.Add(p);
                    }
                }
            }
        }
        #endregion
    }
}
