using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;
using QUAVORIX.Core.Debug;
using System.Text;
using QUAVORIX.Translation;
using System.Linq;
using QUAVORIX.Utilities;
using System.Globalization;

namespace QUAVORIX.FrontEnd.Templates
{

  public class XMLTransformer
  {

    private static readonly Dictionary<string, XslCompiledTransform> xslTransformations = new Dictionary<string, XslCompiledTransform>();

    private static XslCompiledTransform getCompiledXslTransform(string xsl)
    {
      XslCompiledTransform xslt = null;
      try
      {
        if (xslTransformations.ContainsKey(xsl))
        {
          xslt = xslTransformations[xsl];
        }
        else
        {
          XmlReader xreader = XmlReader.Create(new System.IO.StringReader(xsl));
          xslt = new XslCompiledTransform();
          xslt.Load(xreader);
          xslTransformations.Add(xsl, xslt);
        }
      }
      catch (Exception ex)
      {
        if (ex.GetType().Name == "XslLoadException" && ex.InnerException is XmlException) 
          ex = ex.InnerException;
        Trace.LogException(ex, "", true);
      }
      return xslt;
    }

    private int countLines(string text)
    {
      //conta il numero di righe (i caratteri il BR valgono una riga)
      int nLinee = 0;
      int i = text.IndexOf("<BR>");
      while (i > -1)
      {
        nLinee++;
        if (i > 0)
        {
          if (text.IndexOf("<BIG>", 0, i - 1) >= 0 || text.IndexOf("<HIGH>", 0, i - 1) >= 0)
            //se prima di questo BR c'è un BIG aggiungi una linea per la riga "big"
            nLinee++;
        }
        text = text.Substring(i + 4);
        i = text.IndexOf("<BR>");
      }
      i = text.IndexOf("<SETUP");
      if (i > -1)
      {
        string temp = "";
        if (i > 0)
          temp = text.Substring(0, i - 1);
        i = text.IndexOf("</SETUP>");
        if (i > 0 && i + 8 < text.Length)
          temp = text.Substring(i + 8);
        text = temp;
      }
      if (text.Trim() != "")
        nLinee++;
      return nLinee;
    }


    private string prepareSection(string xmlData, string xslTemplate, Sections section, out int sectionLength)
    {
      string res = removeOtherSections(xslTemplate, section);
      res = removeDelimiters(res, section);
      //trasfomra l'xm e conta il numero di righe della sezione interessata
      string transformed = TransformXml(xmlData, res, false, true);
      sectionLength = countLines(transformed);
      return res;
    }

    public string TransformXMLPageProcess(string xmlData, string xslTemplate, bool raiseException)
    {
      XPathPosFormatLib lib = new XPathPosFormatLib(this, xmlData);

      PreProcessXSLResult preprocResult = PreProcessXSL(xslTemplate, lib);
      xslTemplate = preprocResult.TransformedXSL;

      lib.header1 = prepareSection(xmlData, xslTemplate, Sections.Header1, out lib.header1len);
      lib.header2 = prepareSection(xmlData, xslTemplate, Sections.Header2, out lib.header2len);
      lib.footer1 = prepareSection(xmlData, xslTemplate, Sections.Footer1, out lib.footer1len);
      lib.footer2 = prepareSection(xmlData, xslTemplate, Sections.Footer2, out lib.footer2len);
      prepareSection(xmlData, xslTemplate, Sections.Body, out lib.bodyTotalLines);
      string res = removeOtherSections(xslTemplate, Sections.Body);
      res = removeDelimiters(res, Sections.Body);

      XsltArgumentList xslParams = new XsltArgumentList();
      xslParams.AddExtensionObject("quavorix", lib);
      Admin.Admin.PM.BeforeTransformXml(xslParams);
      XslCompiledTransform xslt = getCompiledXslTransform(res);
      XmlTextReader xreader = new XmlTextReader(new System.IO.StringReader(xmlData));
      xreader.XmlResolver = null;
      StringWriter writer = new StringWriter();
      xslt.Transform(xreader, xslParams, writer);
      StringBuilder sb = writer.GetStringBuilder();
      string result = sb.ToString();
      result = result.Replace(" xmlns:pos=\"quavorix\"", "");
      result = result.Replace(" xmlns:msxsl=\"urn:schemas-microsoft-com:xslt\"", "");
      result = result.Replace("@+", "<");
      result = result.Replace("-@", ">");
      result = result.Replace("amp;amp;", "amp;");
      if (preprocResult.CharactersPerLine > 0)
        result = string.Format("<CHARSPERLINE>{0}</CHARSPERLINE>", preprocResult.CharactersPerLine) + result;
      bool onlyWhiteChars = true;
      for (int i = 0; i < result.Length; i++)
        if (result[i] > ' ')
        {
          onlyWhiteChars = false;
          break;
        }
      if (onlyWhiteChars)
        result = "";
      return result;
    }

    public string TransformXml(string xmlData, string xslTemplate, bool raiseException, bool doProcessSection)
    {
      try
      {
        XPathPosFormatLib posLib = new XPathPosFormatLib();
        string xslTemplateToUse;
        if (doProcessSection)
        {
          posLib.resetSectionCurrLine();
          posLib.processingSection = true;
          xslTemplateToUse = xslTemplate;
          xslTemplateToUse = xslTemplateToUse.Replace("</BR>", "</BR><xsl:value-of select=\"pos:incSectionCurrLine()\"/>");
          xslTemplateToUse = xslTemplateToUse.Replace("<BR/>", "<BR/><xsl:value-of select=\"pos:incSectionCurrLine()\"/>");
        }
        else
          xslTemplateToUse = xslTemplate;
        XslCompiledTransform xslt = getCompiledXslTransform(xslTemplateToUse);
        XmlTextReader xreader = new XmlTextReader(new System.IO.StringReader(xmlData));
        xreader.XmlResolver = null;
        XsltArgumentList xslParams = new XsltArgumentList();
        xslParams.AddExtensionObject("quavorix", posLib);
        Admin.Admin.PM?.BeforeTransformXml(xslParams);
        StringWriter writer = new StringWriter();
        xslt.Transform(xreader, xslParams, writer);
        StringBuilder sb = writer.GetStringBuilder();
        string result = sb.ToString();
        result = result.Replace(" xmlns:pos=\"quavorix\"", "");
        result = result.Replace(" xmlns:msxsl=\"urn:schemas-microsoft-com:xslt\"", "");
        result = result.Replace("@+", "<");
        result = result.Replace("-@", ">");
        bool onlyWhiteChars = true;
        for (int i = 0; i < result.Length; i++)
          if (result[i] > ' ')
          {
            onlyWhiteChars = false;
            break;
          }
        if (onlyWhiteChars)
          result = "";
        return result;
      }
      catch (Exception ex)
      {
        if (raiseException)
          throw ex;
        else
          return "";
      }      
    }


    internal string TransformXml(string xmlData, string xslTemplate, XPathPosFormatLib lib)
    {
      try
      {
        XslCompiledTransform xslt = new XslCompiledTransform();
        xslt.Load(new XmlTextReader(new System.IO.StringReader(xslTemplate)));
        XmlTextReader xreader = new XmlTextReader(new System.IO.StringReader(xmlData));
        xreader.XmlResolver = null;
        XsltArgumentList xslParams = new XsltArgumentList();
        xslParams.AddExtensionObject("quavorix", lib);
        Admin.Admin.PM.BeforeTransformXml(xslParams);
        StringWriter writer = new StringWriter();
        xslt.Transform(xreader, xslParams, writer);
        StringBuilder sb = writer.GetStringBuilder();
        string result = sb.ToString();
        result = result.Replace(" xmlns:pos=\"quavorix\"", "");
        result = result.Replace("<", "@+");
        result = result.Replace(">", "-@");
        return result;
      }
      catch (Exception)
      {
        return "";
      }
    }

    private string changeCase(string xsl)
    {
      StringBuilder sb = new StringBuilder(xsl);
      sb.Replace("</br>", "</BR>");
      sb.Replace("<br/>", "<BR/>");
      sb.Replace("<big>", "<BIG>");
      sb.Replace("<high>", "<HIGH>");
      sb.Replace("vtab", "VTAB");
      return sb.ToString();
    }

    class PreProcessXSLResult
    {
      public string TransformedXSL;
      public int CharactersPerLine = -1;
    }

    private PreProcessXSLResult PreProcessXSL(string xsl, XPathPosFormatLib posLib)
    {
      var result = new PreProcessXSLResult();
      xsl = changeCase(xsl);
      string PARAM_pageSize = "<xsl:param name=\"PAGESIZE\" select=\"";
      int index = xsl.ToUpper().IndexOf(PARAM_pageSize.ToUpper());
      if (index > -1)
      {
        int end = xsl.Substring(index + PARAM_pageSize.Length).IndexOf("\"");
        if (end > -1)
        {
          int val;
          try
          {
            val = Convert.ToInt32(xsl.Substring(index + PARAM_pageSize.Length, end));
          }
          catch 
          {
            val = 0;
          }
          posLib.setPageSize(val);
        }
      }
      string PARAM_charsPerLine = "<xsl:param name=\"CHARSPERLINE\" select=\"";
      index = xsl.ToUpper().IndexOf(PARAM_charsPerLine.ToUpper());
      if (index > -1)
      {
        int end = xsl.Substring(index + PARAM_charsPerLine.Length).IndexOf("\"");
        if (end > -1)
        {
          try
          {
            result.CharactersPerLine = Convert.ToInt32(xsl.Substring(index + PARAM_charsPerLine.Length, end));
          }
          catch { }
        }
      }
      xsl = xsl.Replace("\n", "");
      xsl = xsl.Replace("\r", "");
      result.TransformedXSL = xsl;
      return result;
    }

    private string removeOtherSections(string xsl, Sections sectionToKeep)
    {
      if (sectionToKeep != Sections.Header1)
        xsl = removeSection(xsl, Sections.Header1);
      if (sectionToKeep != Sections.Header2)
        xsl = removeSection(xsl, Sections.Header2);
      if (sectionToKeep != Sections.Body)
        xsl = removeSection(xsl, Sections.Body);
      if (sectionToKeep != Sections.Footer1)
        xsl = removeSection(xsl, Sections.Footer1);
      if (sectionToKeep != Sections.Footer2)
        xsl = removeSection(xsl, Sections.Footer2);
      return xsl;
    }

    private string removeSection(string xsl, Sections section)
    {
      string begin = "";
      string end = "";
      switch (section)
      {
        case Sections.Header1: begin = "<HEADER1>"; end = "</HEADER1>"; break;
        case Sections.Header2: begin = "<HEADER2>"; end = "</HEADER2>"; break;
        case Sections.Body: begin = "<BODY>"; end = "</BODY>"; break;
        case Sections.Footer1: begin = "<FOOTER1>"; end = "</FOOTER1>"; break;
        case Sections.Footer2: begin = "<FOOTER2>"; end = "</FOOTER2>"; break;
      }
      if (begin != "" && end != "")
      {
        int index = xsl.ToUpper().IndexOf(begin);
        int endIndex = xsl.ToUpper().IndexOf(end);
        if (index > -1 && endIndex > index)
        {
          xsl = xsl.Remove(index, endIndex - index + end.Length);
        }
      }
      return xsl;
    }

    private string removeDelimiters(string xsl, Sections section)
    {
      string begin = "";
      string end = "";
      switch (section)
      {
        case Sections.Header1: begin = "<HEADER1>"; end = "</HEADER1>"; break;
        case Sections.Header2: begin = "<HEADER2>"; end = "</HEADER2>"; break;
        case Sections.Body: begin = "<BODY>"; end = "</BODY>"; break;
        case Sections.Footer1: begin = "<FOOTER1>"; end = "</FOOTER1>"; break;
        case Sections.Footer2: begin = "<FOOTER2>"; end = "</FOOTER2>"; break;
      }
      if (begin != "")
      {
        int index = xsl.ToUpper().IndexOf(begin);
        if (index > -1)
        {
          xsl = xsl.Remove(index, begin.Length);
        }
      }
      if (end != "")
      {
        int endIndex = xsl.ToUpper().IndexOf(end);
        if (endIndex > -1)
        {
          xsl = xsl.Remove(endIndex, end.Length);
        }
      }
      return xsl;
    }
    
    private string GetAttribute(string[] command, string attributeName, string defaultValue)
    {
      string result = defaultValue;
      attributeName = attributeName + "=";
      foreach (string currAtt in command)
      {
        if (currAtt.StartsWith(attributeName))
        {
          result = currAtt.Substring(attributeName.Length + 1, currAtt.Length - attributeName.Length - 2);
          break;
        }
      }
      return result;
    }

    private int GetAttributeInt(string[] command, string attributeName, int defaultValue)
    {
      string defaultValueString = GetAttribute(command, attributeName, defaultValue.ToString());
      try
      {
        return Int32.Parse(defaultValueString);
      }
      catch
      {
        return defaultValue;
      }
    }

    public string AddScripts(string xslTemplate)
    {
      //replace some tags
      string xsl = changeCase(xslTemplate);

      if (xsl.ToUpper().IndexOf("XMLNS:POS") < 0)
      {
        int tagStart = xsl.ToUpper().IndexOf("<XSL:STYLESHEET");
        if (tagStart > -1)
        {
          int tagEnd = xsl.IndexOf(">", tagStart + 1);
          xsl = xsl.Insert(tagEnd, " xmlns:pos=\"quavorix\"");
        }
      }

      //find vtab tags
      int pos = xsl.IndexOf("<VTAB");
      while (pos > -1)
      {
        //read position attrib
        int endPos = xsl.IndexOf(">", pos + 1);
        if (endPos > pos)
        {
          int trail = 1;
          if (xsl[endPos - 1] == '/') trail++;
          string TAG = xsl.Substring(pos + 1, endPos - pos - trail);
          var TAGparam = TAG.Split(' ');
          Int32 targetLine = GetAttributeInt(TAGparam, "line", 1);
          xsl = xsl.Remove(pos, endPos - pos + 1);
          xsl = xsl.Insert(pos, "<xsl:value-of select=\"pos:vTab(" + targetLine + ")\"/>");
          //riprendi sotto
          pos = xsl.IndexOf("<VTAB", endPos + 1);
        }
        else
          pos = -1;        
      }
      
      StringBuilder xslSB = new StringBuilder(xsl);

      //delete </VTAB>
      xslSB.Replace("</VTAB>", "");

      int posBody = xslTemplate.ToUpper().IndexOf("<BODY>");
      int bodyLen = xslTemplate.ToUpper().IndexOf("</BODY>") - posBody;
      if (posBody < 0 || bodyLen < 0)
        return xslTemplate;

      //add initialize as 1st body command
      xslSB.Insert(posBody + 6, "<xsl:value-of select=\"pos:initialize()\"/>");
      bodyLen += "<xsl:value-of select=\"pos:initialize()\"/>".Length;

      //add pageLineCount before every BR
      xslSB.Replace("</BR>", "</BR><xsl:value-of select=\"pos:incCurrLine()\"/>", posBody, bodyLen);
      xslSB.Replace("<BR/>", "<BR/><xsl:value-of select=\"pos:incCurrLine()\"/>", posBody, bodyLen);

      //add tag for analyze high commands before BIG/HIGH
      xslSB.Replace("<BIG>", "<BIG><xsl:value-of select=\"pos:setHighFound()\"/>", posBody, bodyLen);
      xslSB.Replace("<HIGH>", "<BIG><xsl:value-of select=\"pos:setHighFound()\"/>", posBody, bodyLen);

      //add control of last page
      xslSB.Replace("</BODY>", "<xsl:value-of select=\"pos:lastPage()\"/></BODY>");

      return xslSB.ToString();
    }

    public string TransformXmlDataPageProcess(string xmlData, string xslTemplate)
    {
      xslTemplate = AddScripts(xslTemplate);

      string output = TransformXMLPageProcess(xmlData, xslTemplate, true);
      Trace.Trc(output.Replace("<BR>", "<BR\n"));
      return output;
    }

    public string TransformXmlData(string xmlData, string xslTemplate)
    {
      string output = TransformXml(xmlData, xslTemplate, true, false);
      Trace.TrcFull(output.Replace("<BR>", "<BR>\n"));
      return output;
    }

    public bool IsPageParagraphTemplate(string xslTemplate)
    {
      int i = xslTemplate.IndexOf("method=\"xml\"");
      if (i < 0 || i > 500) 
        return false;
      i = xslTemplate.IndexOf("<document");
      if (i < 0 || i > 900) 
        return false;
      return true;
    }

    public string TransformXmlDataParagraphProcess(string xmlData, string xslTemplate, bool throwExceptions)
    {
      try
      {
        //passo 1: trasformo l'XML in uno nuovo basato sui tag <para>
        string newXMLDocument = TransformXml(xmlData, xslTemplate, throwExceptions, false);
        //passo 2: splitto il nuovo XML per i vari templatePages
        int startPos = 0;
        int pos;
        string pages = "";
        do
        {
          pos = newXMLDocument.IndexOf("</document", startPos);
          if (pos > 0)
          {
            pos = newXMLDocument.IndexOf(">", pos) + 1;
            string pageXml = newXMLDocument.Substring(startPos, pos - startPos);
            pages += ProcessSingleDocument(pageXml, throwExceptions);
            //add NEWPAGE if it's not the last page
            if (newXMLDocument.IndexOf("</document", pos) > 0)
            {
              pages += "</NEWPAGE>";
            }
            startPos = pos;
          }
        } while (pos > 0);
        return pages;
      }
      catch (Exception ex)
      {
        Trace.LogException(ex);
        if (throwExceptions) throw;
        return "";
      }
    }

    private string ProcessSingleDocument(string pagesXml, bool throwException)
    {
      Document document = ParseXml(pagesXml);
      if (document == null)
        return "";

      if (document.LinesPerPage == 0)
        throw new ArgumentException(Trl.T("It is necessary to specify the attribute LinesPerPage=\"xx\" in the <document> element"));

      int pageCount = 1;
      //il subtotale dell'ultima groupLine inserita (controlli al body)
      decimal bodyTotal = default(decimal);
      //il subtotale generale 
      decimal subTotal = default(decimal);
      List<StringBuilder> outputPages = new List<StringBuilder>();
      bool lastPage = false;
      do
      {
        #region header/footer dimension determination

        int headerUpperLine = 0;//linea + bassa dell'header con VertBar
        int headerUpperLineTrueHeader = 0;
        int totalHeaderSize = 0;
        int totalHeaderSizeTrueHeader = 0;
        foreach (Paragraph para in document.Headers)
        {
          if (para.IsValidPage(pageCount, false))
          {
            if (para.VerticalTab > headerUpperLine)
              headerUpperLine = para.VerticalTab + para.UsedPageLines;
            totalHeaderSize += para.UsedPageLines;
          }
          if (para.IsValidPage(pageCount, true))
          {
            if (para.VerticalTab > headerUpperLineTrueHeader)
              headerUpperLineTrueHeader = para.VerticalTab + para.UsedPageLines;
            totalHeaderSizeTrueHeader += para.UsedPageLines;
          }
        }

        headerUpperLine = Math.Max(headerUpperLine, totalHeaderSize);
        headerUpperLineTrueHeader = Math.Max(headerUpperLineTrueHeader, totalHeaderSizeTrueHeader);

        int footerTopLine = document.LinesPerPage;//linea + bassa del footer col VertBar
        int trueLastFooterTopLine = document.LinesPerPage;
        int lastFooterTopLine = document.LinesPerPage;
        int trueLastFooterElementsSize = document.LinesPerPage;
        foreach (Paragraph para in document.Footers)
        {
          if (para.IsValidPage(pageCount, false))
          {
            if (para.VerticalTab > 0 && para.VerticalTab < footerTopLine)
              footerTopLine = para.VerticalTab;
            lastFooterTopLine -= para.UsedPageLines;
          }
          if (para.IsValidPage(pageCount, true))
          {
            if (para.VerticalTab > 0 && para.VerticalTab < trueLastFooterTopLine)
              trueLastFooterTopLine = para.VerticalTab;
            trueLastFooterElementsSize -= para.UsedPageLines;
          }
        }
        footerTopLine = Math.Min(footerTopLine, lastFooterTopLine);
        trueLastFooterTopLine = Math.Min(trueLastFooterTopLine, trueLastFooterElementsSize);

        int pageBodyLines = footerTopLine - headerUpperLine;
        int lastPageBodyLines = trueLastFooterTopLine - headerUpperLineTrueHeader;

        if (pageBodyLines < 3 || lastPageBodyLines < 3)
        {
          if (throwException)
            throw new ArgumentException(Trl.T("The header and the footer overlap!\nCheck the number of possible lines and the vtab attributes."));
          else
          {
            Trace.Trc("The header and the footer overlap!\nCheck the number of possible lines and the vtab attributes.\nThe receipt\\invoice will be truncated");
            foreach (Paragraph para in document.Footers)
            {
              if (para.IsValidPage(pageCount, false))
                for (int i = para.Lines.Count - 1; i >= Math.Max(0, lastFooterTopLine); i--)
                  para.Lines.RemoveAt(i);
              if (para.IsValidPage(pageCount, true))
                for (int i = para.Lines.Count - 1; i >= Math.Max(0, trueLastFooterElementsSize); i--)
                  para.Lines.RemoveAt(i);
            }
          }
        }
        #endregion

        #region body dimension determination

        int regularBodyTotalHorizontalLines = 0;
        int lastBodyTotalHorizontalLines = 0;
        foreach (Paragraph body in document.Bodies)
        {
          if (body.IsValidPage(pageCount, false))
            regularBodyTotalHorizontalLines += body.UsedPageLines;
          if (body.IsValidPage(pageCount, true))
            lastBodyTotalHorizontalLines += body.UsedPageLines;
        }

        if (regularBodyTotalHorizontalLines <= lastPageBodyLines)
          lastPage = true;

        for (int i = document.Bodies.Count - 2; i >= 0; i--)
          if (document.Bodies[i].pageBreak)
            lastPage = false;

#endregion

        #region page Generation
        StringBuilder pageResult = new StringBuilder();

        int currentPageLineCnt = 0;
        foreach (Paragraph para in document.Headers)
        {
          if (para.IsValidPage(pageCount, lastPage))
          {
            while (para.VerticalTab > 0 && currentPageLineCnt < para.VerticalTab - 1)
            {
              pageResult.Append("<BR>");
              currentPageLineCnt++;
            }
            foreach (Line line in para.Lines)
            {
              pageResult.Append(line.Text + "<BR>");
              currentPageLineCnt += line.NumPhysicalLines;
            }
          }
        }
        //linea residua senza footer
        int residualPageLine;
        int residualPageLineTrueHeader;


        residualPageLine = pageBodyLines;
        residualPageLineTrueHeader = pageBodyLines;
        if (lastPage)
        {
          residualPageLine = lastPageBodyLines;
          residualPageLineTrueHeader = lastPageBodyLines;
        }

        foreach (Paragraph body in document.Bodies)
        {
          if (body.IsValidPage(pageCount, lastPage))
          {
            bool pageOverFlow = false;
            int linesAdded;
            int linesRemoved;
            linesRemoved = body.UsedPageLines;
            if (body.UsedPageLines > residualPageLine)
            {
              if (body.Orphans > residualPageLine / 2)
                body.Orphans = residualPageLine / 2;
              if (body.Widows > residualPageLine / 2)
                body.Widows = residualPageLine / 2;
            }
            if (body.UsedPageLines <= residualPageLineTrueHeader)
              //il paragrafo copre meno delle linee rimanenti
              linesAdded = body.Lines.Count;
            else
            {
              //il paragrafo deve essere stampato (totalmente o parzialmente) nella prossima pagina

              //Orphans
              if (Math.Min(body.Orphans, linesRemoved) > residualPageLineTrueHeader)
                break;

              //Calcola le linee da stampare su questa pagina
              linesAdded = residualPageLineTrueHeader;

              //Widows
              int residual = linesRemoved - linesAdded;
              int trueWidows = Math.Min(body.Widows, linesRemoved);
              if (residual < trueWidows)
              {
                linesAdded -= (trueWidows - residual);
                pageOverFlow = true;
              }
              if (linesAdded <= 0)
                break;
            }
            for (int i = 0; i < linesAdded; i++)
            {
              Line line = body.Lines[0];
              pageResult.Append(line.Text + "<BR>");
              currentPageLineCnt += line.NumPhysicalLines;
              residualPageLineTrueHeader -= line.NumPhysicalLines;
              subTotal += line.Amount;
              bodyTotal += line.Amount;
              body.Lines.RemoveAt(0);
            }
            if (body.pageBreak)
            {
              if (document.Footers.FirstOrDefault(x => x.VerticalTab > 0) != null)
              {
                //Avoid page too long
                while (residualPageLineTrueHeader > 0)
                {
                  pageResult.Append("<BR>");
                  currentPageLineCnt++;
                  residualPageLineTrueHeader--;
                }
              }
              pageOverFlow = true;
            }
            if (pageOverFlow)
              break;
          }
        }
        for (int i = document.Bodies.Count - 1; i >= 0; i--)
          if (document.Bodies[i].Lines.Count == 0)
            document.Bodies.RemoveAt(i);

        foreach (Paragraph para in document.Footers)
        {
          if (para.IsValidPage(pageCount, lastPage))
          {
            while (para.VerticalTab > 0 && currentPageLineCnt < para.VerticalTab - 1)
            {
              pageResult.Append("<BR>");
              currentPageLineCnt++;
            }
            foreach (Line line in para.Lines)
            {
              pageResult.Append(line.Text + "<BR>");
              currentPageLineCnt += line.NumPhysicalLines;
            }
          }
        }
        pageResult.Replace("{subtotal}", subTotal.ToString("N", Trl.LocalFormat));
        pageResult.Replace("{page-subtotal}", bodyTotal.ToString("N", Trl.LocalFormat));
        pageResult.Replace("{page-num}", pageCount.ToString());
        outputPages.Add(pageResult);
        pageCount++;
        bodyTotal = default(decimal);
        #endregion

      } while (!lastPage);

      StringBuilder output = new StringBuilder();
      output.Append("<SETUP ");
      foreach (var setup in document.SetupAttributes)
      {
        output.AppendFormat(Trl.LocalFormat, "{0}=\"{1}\"", setup.Key, setup.Value);
      }
      output.Append("/>\n");
      for (int i = 0; i < outputPages.Count; i++)
      {
        output.Append(outputPages[i].ToString());
        if (i < outputPages.Count - 1)
          output.Append("<NEWPAGE/>\n");
      }

      output.Replace("{tot-pages}", outputPages.Count.ToString());
      return output.ToString();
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
          if (p.VerticalTab != 0)
            throw new Exception(Trl.T("A paragraph of type 'body' cannot have a 'vtab'"));
          if (p.Page != Paragraph.Pages.All && p.Page != Paragraph.Pages.Last)
            throw new Exception(Trl.T("A paragraph of type 'body' must be of type 'page=\"all\"' or 'page=\"last\"'"));
          Bodies.Add(p);
        }
        else
        {
          foreach (Line line in p.Lines)
          {
            if (line.Amount != decimal.Zero)
              throw new Exception(Trl.T("Paragraphs of type 'header' or 'footer'\ncannot contain lines with attribute 'value'"));
          }
          if (p.Orphans != int.MaxValue)
            throw new Exception(Trl.T("Paragraphs of type 'header' or 'footer'\ncannot define the attribute 'orphans'"));
          if (p.Widows != int.MaxValue)
            throw new Exception(Trl.T("Paragraphs of type 'header' or 'footer'\ncannot define the attribute 'widows'"));
          if (p.Type == Paragraph.Types.Header)
            Headers.Add(p);
          else
            Footers.Add(p);
        }
      }

    }

    private class Paragraph
    {
      internal enum Types { Header, Body, Footer }
      internal enum Pages { All, First, NotFirst, NotLast, Last }

      internal readonly List<Line> Lines;
      internal Types Type;
      internal Pages Page;
      internal int Orphans;
      internal int Widows;
      internal int VerticalTab;
      internal bool pageBreak;

      internal Paragraph()
      {
        Lines = new List<Line>();
        Page = Pages.All;
        Type = Types.Body;
        Orphans = int.MaxValue;
        Widows = int.MaxValue;
        pageBreak = false;
      }
      internal bool IsValidPage(int pageNumber, bool lastPage)
      {
        switch (Page)
        {
          case Pages.All: return true;
          case Pages.First: return pageNumber == 1;
          case Pages.NotFirst: return pageNumber > 1;
          case Pages.Last: return lastPage;
          case Pages.NotLast: return !lastPage;
        }
        return true;
      }
      internal int UsedPageLines
      {
        get
        {
          int result = 0;
          foreach (Line line in Lines)
            result += line.NumPhysicalLines;
          return result;
        }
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
          if (Text.IndexOf("<BIG>", StringComparison.OrdinalIgnoreCase) >= 0 || Text.IndexOf("<HIGH>", StringComparison.OrdinalIgnoreCase) >= 0)
            return 2;//tag
          else
            return 1;
        }
      }

    }

    private Document ParseXml(string pagesXml)
    {
      XmlDocument d = new XmlDocument();
      d.LoadXml(pagesXml);
      XmlNode documentNode = d.DocumentElement;
      if (documentNode == null)
        return null;
      var allNodes = documentNode.SelectNodes("*");
      if (allNodes == null)
        return null;

      Document document = new Document();
      foreach (XmlAttribute a in documentNode.Attributes)
      {
        if (a.Name.ToLower() == "linesperpage")
        {
          document.LinesPerPage = SafeConvert.ToInt32(a.InnerText);
        }
        document.SetupAttributes.Add(a.Name, a.InnerText);
      }

      for (int i = 0; i < allNodes.Count; i++)
      {
        XmlNode node = allNodes[i];
        if (node.Name == "para")
        {
          Paragraph paragraph = new Paragraph();
          //attributes
          foreach (XmlAttribute attr in node.Attributes)
          {
            try
            {
              switch (attr.Name)
              {
                case "type":
                  switch (attr.InnerText)
                  {
                    case "header": paragraph.Type = Paragraph.Types.Header; break;
                    case "body": paragraph.Type = Paragraph.Types.Body; break;
                    case "footer": paragraph.Type = Paragraph.Types.Footer; break;
                    default: throw new FormatException();
                  }
                  break;
                case "page":
                  switch (attr.InnerText)
                  {
                    case "all": paragraph.Page = Paragraph.Pages.All; break;
                    case "first": paragraph.Page = Paragraph.Pages.First; break;
                    case "last": paragraph.Page = Paragraph.Pages.Last; break;
                    case "not-first": paragraph.Page = Paragraph.Pages.NotFirst; break;
                    case "not-last": paragraph.Page = Paragraph.Pages.NotLast; break;
                    default: throw new FormatException();
                  }
                  break;
                case "widows":
                  paragraph.Widows = Convert.ToInt32(attr.InnerText); break;
                case "orphans":
                  paragraph.Orphans = Convert.ToInt32(attr.InnerText); break;
                case "vtab":
                  paragraph.VerticalTab = Convert.ToInt32(attr.InnerText); break;
                case "amount":
                  break;
                default: throw new Exception();
              }
            }
            catch (FormatException)
            {
              throw new ArgumentException(Trl.T("The value '{0}' of the attribute '{1}' of element '{2}' is not valid", attr.InnerText, attr.Name, node.Name));
            }
            catch
            {
              throw new ArgumentException(Trl.T("The attribute '{0}' of element '{1}' is not valid", attr.Name, node.Name));
            }
          }
          //children
          var innerNodes = node.SelectNodes("*");
          if (innerNodes != null)
          {
            foreach (XmlNode inner in innerNodes)
            {
              if (inner.Name == "line")
                paragraph.Lines.Add(ParseLineNode(inner));
              else if (inner.Name == "newpage")
                paragraph.pageBreak = true;
              else throw new ArgumentException(Trl.T("The element '{0}' is not valid", inner.Name));
            }
          }
          document.AddParagraph(paragraph);
        }
        else if (node.Name == "line")
        {
          //implicit para
          Paragraph paragraph = new Paragraph();
          paragraph.Lines.Add(ParseLineNode(node));
          document.AddParagraph(paragraph);
        }
        else if (node.Name == "newpage")
        {
          Paragraph paragraph = new Paragraph();
          paragraph.Lines.Add(new Line());
          paragraph.pageBreak = true;
          document.AddParagraph(paragraph);
        }
        else throw new ArgumentException(Trl.T("The element '{0}' is not valid", node.Name));
      }
      return document;
    }

    private Line ParseLineNode(XmlNode node)
    {
      Line line = new Line();
      foreach (XmlAttribute attr in node.Attributes)
      {
        try
        {
          if (attr.Name == "amount")
          {
            if (attr.Value != "")
            {
              line.Amount = Convert.ToDecimal(attr.Value, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
          }
          else 
            throw new Exception();
        }
        catch (FormatException)
        {
          throw new ArgumentException(Trl.T("The value '{0}' of the attribute '{1}' of element '{2}' is not valid", attr.InnerText, attr.Name, node.Name));
        }
        catch
        {
          throw new ArgumentException(Trl.T("The attribute '{0}' of element '{1}' is not valid", attr.Name, node.Name));
        }
      }
      line.Text = node.InnerXml;
      return line;
    }

    internal class XPathPosFormatLib
    {
      private int currline = 0;
      private int currpage = 1;
      private int sectionCurrLine = 0;
      private int pagesize = 0;
      public string header1 = "";
      public string header2 = "";
      public string footer1 = "";
      public string footer2 = "";
      public int header1len = 0;
      public int header2len = 0;
      public int footer1len = 0;
      public int footer2len = 0;
      public int bodyTotalLines = 0;
      decimal pagesubtotal = 0;
      private decimal subtotal = 0;
      private bool highfound = false;
      readonly XMLTransformer xTrans;
      readonly string xml;
      public bool processingSection;

      public XPathPosFormatLib(XMLTransformer tr, string xmlData)
      {
        xTrans = tr;
        xml = xmlData;
      }

      public XPathPosFormatLib() { }

      public string initialize()
      {
        int headerLen = header1len > header2len ? header1len : header2len;
        int footerLen = footer1len > footer2len ? footer1len : footer2len;
        if (pagesize > 0 && headerLen + footerLen > pagesize + 1)
          throw new Exception("Page size lower than header + footer, cannot proceed with template conversion");
        currline += header1len;
        if (xml != "" && header1 != "")
        {
          resetSectionCurrLine();
          return xTrans.TransformXml(xml, header1, this);
        }
        else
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
          return "";

        if (pagesize > 0 && (currline + footer1len) % pagesize == 0)
        {
          int processedLines = currline - header1len;
          for (int i = 2; i <= currpage; i++)
          {
            processedLines -= header2len > 0 ? header2len : header1len;
            processedLines -= footer1len;
          }

          if (processedLines == bodyTotalLines)
            return ""; //don't inject footer and header where body is finished. 
          StringBuilder sb = new StringBuilder();
          sb.Append(ProcessSection(xml, footer1, this));
          currline += footer1len;
          sb.Append("@+NEWPAGE-@" + "@+/NEWPAGE-@");
          currpage++;
          if (header2len > 0)
          {
            sb.Append(ProcessSection(xml, header2, this));
            currline += header2len;
          }
          else
          {
            sb.Append(ProcessSection(xml, header1, this));
            currline += header1len;
          }
          pagesubtotal = 0;
          return sb.ToString();
        }
        else
        {
          return "";
        }
      }

      public string setHighFound()
      {
        highfound = true;
        return "";
      }

      public string vTab(string intValue)
      {
        int dest;
        try
        {
          dest = Convert.ToInt32(intValue);
        }
        catch
        {
          return "";
        }
        dest--;
        StringBuilder sb = new StringBuilder();
        while (sectionCurrLine < dest)
        {
          sb.Append("@+BR-@");
          sb.Append(incSectionCurrLine());
        }
        return sb.ToString();
      }


      public string incSubTotal(string decimalValue)
      {
        decimal amount = 0;
        try
        {
          amount = Convert.ToDecimal(decimalValue, System.Globalization.NumberFormatInfo.InvariantInfo);
        }
        catch
        {
        }
        subtotal += amount;
        incPageSubTotal(amount);
        return "";
      }

      private void incPageSubTotal(decimal c)
      {
        pagesubtotal += c;
      }

      public string dateFormat(string dateParam, string Format)
      {
        return DateTime.Parse(dateParam).ToString(Format);
      }

      private string ProcessSection(string sectionXml, string xsl, XPathPosFormatLib lib)
      {
        lib.resetSectionCurrLine();
        lib.processingSection = true;
        try
        {
          string xslTemplateToUse = xsl;
          xslTemplateToUse = xslTemplateToUse.Replace("</BR>", "</BR><xsl:value-of select=\"pos:incSectionCurrLine()\"/>");
          xslTemplateToUse = xslTemplateToUse.Replace("<BR/>", "<BR/><xsl:value-of select=\"pos:incSectionCurrLine()\"/>");
          string sect = xTrans.TransformXml(sectionXml, xslTemplateToUse, this);

        return sect;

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
          string res = "";
          int posInPage = pagesize - footer2len;
          while (posInPage > (currline - (currpage - 1) * pagesize))
          {
            res += "@+BR-@";
            currline++;
          }
          res += ProcessSection(xml, footer2, this);

          return res;
        }
        else
        {
          return "";
        }
      }

      public string getSubTotal()
      {
        return subtotal.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
      }

      public string getPageSubTotal()
      {
        return pagesubtotal.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
      }

      public string getPageNumber()
      {
        return currpage.ToString();
      }

      public string roundCent(string numericParam)
      {
        //rounds to two decimal numbers
        if (numericParam.IndexOf("E-") >= 0)
          return "0";
        try
        {
          decimal d = decimal.Parse(numericParam, System.Globalization.NumberFormatInfo.InvariantInfo);
          d = Math.Round(d, 2);
          return d.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
        }
        catch
        {
          return string.Format("ConvertError({0})", numericParam);
        }
      }

      public string numFormat(string numericParam)
      {
        return numFormat(numericParam, "N");
      }

      public string numFormat(string numericParam, string format)
      {
        if (numericParam == "")
          return numericParam;
        try
        {
          decimal d = decimal.Parse(numericParam, System.Globalization.NumberFormatInfo.InvariantInfo);
          return d.ToString(format, Trl.LocalFormat);
        }
        catch
        {
          try
          {
            return Convert.ToDecimal(double.Parse(numericParam, System.Globalization.NumberFormatInfo.InvariantInfo)).ToString(format, Trl.LocalFormat);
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
        string res = "";
        while (str != null && str.Length > maxLen)
        {
          res += prefix.Replace("<", "@+").Replace(">", "-@") + str.Substring(0, maxLen) + postfix.Replace("<", "@+").Replace(">", "-@");
          str = str.Remove(0, maxLen);
        }
        res += prefix.Replace("<", "@+").Replace(">", "-@") + str + postfix.Replace("<", "@+").Replace(">", "-@");
        return res;
      }
    }
  }
}
