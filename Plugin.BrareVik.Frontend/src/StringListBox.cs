/*
 * Shows a list of strings in a ChoiceListForm, optionally framed by a header and a footer, and
 * prints the same lines on request. ShowDialog builds the choice items with numeric IDs, wires the
 * form's print handler to PrintList and returns the selected IDs once the form closes. PrintList
 * turns the header, lines and footer into XML, transforms that XML with a fixed XSLT stylesheet
 * into HTML and sends the result to BLogic.PrintBill. The display flags are read when ShowDialog
 * runs and the print flags are read at print time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Templates;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace Plugin.BrareVik.Frontend
{
    public class StringListBox
    {
        private readonly string _header;
        private readonly string _footer;
        /// <summary>
        /// Created together with the instance and disposed when ShowDialog returns.
        /// </summary>
        private readonly ChoiceListForm _cListForm = new ChoiceListForm();
        private readonly List<string> _lines;
        private readonly BLogic _bl;
        private readonly string _formTitle;

        public string FontName { get; set; } = "Arial";
        public int FontSize { get; set; } = 21;
        /// <summary>
        /// Left at its default value, FontStyle.Regular, unless it is set.
        /// </summary>
        public FontStyle FontStyle { get; set; } 
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool PrintHeader { get; set; } = true;
        public bool PrintFooter { get; set; } = true;
        public bool ExitOnPrint { get; set; } = true;

        public StringListBox(BLogic bl, List<string> lines, string formTitle = null, string header = null,
            string footer = null)
        {
            _bl = bl;
            _lines = lines;
            _formTitle = formTitle;
            _header = header;
            _footer = footer;
        }

        public object[] ShowDialog()
        {
            var param = new ChoiceListParameters(_formTitle, false)
                {ListFont = new Font(FontName, FontSize, FontStyle), Printable = true, MultiSelect = false};
            // IDs start at 1 and rise by one per item. With a header, the header and a blank
            // separator take IDs 1 and 2, so the first line gets 3, and two lines followed by a
            // footer end at 6.
            var id = 1;
            if (ShowHeader && !String.IsNullOrEmpty(_header))
            {
                param.AddItem(_header, id++);
                param.AddItem("", id++);
            }

            foreach (var line in _lines)
            {
                param.AddItem(line, id++);
            }

            if (ShowFooter && !String.IsNullOrEmpty(_footer))
            {
                param.AddItem("", id++);
                param.AddItem(_footer, id++);
            }

            // Printing uses only _lines, plus a header and footer chosen by PrintHeader and
            // PrintFooter regardless of ShowHeader and ShowFooter, so a hidden footer can still be
            // printed. Setting DialogResult on the modal form closes it.
            param.ListPrintHandler += delegate
            {
                PrintList(_bl, _lines, (PrintHeader ? _header : null), (PrintFooter ? _footer : null));
                if (ExitOnPrint)
                {
                    _cListForm.DialogResult = DialogResult.Ignore;
                }
            };
            _cListForm.SetupForm(param);
            _cListForm.ShowDialog();
            // The selected IDs are read before Dispose, because the form is not touched after
            // that.
            var selectedIDs = _cListForm.GetSelectedIDs();
            _cListForm.Dispose();
            return selectedIDs;
        }

        public static void PrintList(BLogic bl, IEnumerable<string> items, string header = null, string footer = null)
        {
            // Nothing is printed when either bl or items is null.
            if (bl != null && items != null)
            {
                // The stylesheet prints the title bold and centred, then a blank line, each line
                // followed by a break, another blank line and the footer bold and centred.
                var xsl = 
                    $"<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:pos=\"quavorix\">"
                    + Environment.NewLine
                    + "<xsl:output method=\"html\" version=\"4.0\" indent=\"no\"/>"
                    + Environment.NewLine
                    + "<xsl:template match=\"/stringlist\">"
                    + Environment.NewLine
                    + "<B><CENTER><xsl:value-of select=\"title\"/></CENTER></B><BR/>"
                    + Environment.NewLine
                    + "<BR/>" + Environment.NewLine
                    + "<xsl:for-each select=\"lines/line\">" + Environment.NewLine
                    + "<xsl:value-of select=\".\"/>" + "<BR/>" + Environment.NewLine + "</xsl:for-each>"
                    + Environment.NewLine
                    + "<BR/>" + Environment.NewLine
                    + "<B><CENTER><xsl:value-of select=\"footer\"/></CENTER></B>"
                    + Environment.NewLine
                    + "</xsl:template>"
                    + Environment.NewLine
                    + "</xsl:stylesheet>";
                // Header, footer and lines are escaped before being placed into the XML text, so
                // markup characters in them stay plain text.
                var xml =
                    $"<stringlist>{Environment.NewLine}<title>{System.Security.SecurityElement.Escape(header)}</title>{Environment.NewLine}<lines>{Environment.NewLine}{string.Concat(items.Select(it => $"<line>{System.Security.SecurityElement.Escape(it)}</line>{Environment.NewLine}"))}</lines>{Environment.NewLine}<footer>{System.Security.SecurityElement.Escape(footer)}</footer>{Environment.NewLine}</stringlist>";
                // The HTML produced from the XML and the stylesheet is the text that PrintBill
                // receives.
                var text = new XMLTransformer().TransformXmlDataPageProcess(xml, xsl);
                bl.PrintBill(text);
            }
        }

    }
}
