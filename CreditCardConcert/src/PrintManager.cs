namespace CreditCardConcert
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using System.Xml;
    using QUAVORIX.FrontEnd.Devices;
    using QUAVORIX.FrontEnd.Templates;
    using System.Xml.XPath;
    using QUAVORIX.Utilities;

    /// <summary>
    /// Print tickets using the device' print interface.
    /// </summary>
    public class PrintManager
    {
        #region Fields

        DevManager _device;

        /// <summary>
        /// Separator between the lines of a ticket.
        /// </summary>
        private const string _Separator = "\n";

        /// <summary>
        /// The XML document presently under construction 
        /// </summary>
        private XmlDocument _xmlDocument { get; set; }

        /// <summary>
        /// The document element, as yet unattached
        /// </summary>
        private XmlElement _xmlRoot { get; set; }

        #endregion

        #region Constructor       

        /// <summary>
        /// Initialize the print manager
        /// </summary>
        /// <param name="device">Device (DevManager) to use for printing tickets</param>
        public PrintManager( DevManager device )
        {
            _device = device;
            _xmlDocument = new XmlDocument();
            _xmlRoot = _xmlDocument.CreateElement( "root" );
        }

        #endregion

        #region Methods

        /// <summary>
        /// Print a ticket associated with a job.
        /// </summary>
        /// <param name="ticket">The completed ticket to print</param>
        public void PrintJobTicket( string ticket )
        {
            BuildStructXmlTicket( ticket, _Separator );
            // FirstChild is the ticket just built, since a new PrintManager is created for each
            // ticket.
            var xmlResult = TransFormXmlXsltTicket( this._xmlRoot.FirstChild );
            _device.ActionEvent?.Invoke( DevManager.ActionRequests.PrintBill, xmlResult );
        }

        /// <summary>
        /// Parse a ticket and put the XML in a DOM object.
        /// </summary>
        /// <param name="ticket">Ticket to parse</param>
        /// <param name="separator">The separator between the lines in the completed ticket</param>
        private void BuildStructXmlTicket( string ticket, string separator )
        {
            XmlElement xmlTicket = _xmlDocument.CreateElement( "ticket" );

            // Read ticket from end, since empty lines (typical at the end of the ticket) are not allowed to be the last element in the DOM
            List<string> reversedTicketList = new List<string>();
            foreach( string reversedLine in ticket.Split( new[] { separator }, StringSplitOptions.None ).Reverse().SkipWhile( o => string.IsNullOrWhiteSpace( o ) ) )
            {
                reversedTicketList.Add( reversedLine );
            }

            // Loop the lines read in reversed order and put them into the ticket element in the newly created DOM
            XmlElement xmlLine = null;
            for( int lineIndex = reversedTicketList.Count - 1; lineIndex >= 0; lineIndex-- )
            {
                xmlLine = _xmlDocument.CreateElement( "line" );
                // Each line is trimmed and cleaned of characters that XML cannot hold before it
                // becomes a text node.
                System.Xml.XmlText xmlText = _xmlDocument.CreateTextNode( reversedTicketList[lineIndex].Trim().RemoveInvalidXmlChars() );
                xmlLine.AppendChild( xmlText );
                xmlTicket.AppendChild( xmlLine );
            }

            _xmlRoot.AppendChild( xmlTicket );
        }

        /// <summary>
        /// Transforms a ticket into its XML representation using the XSL transformer.
        /// </summary>
        /// <param name="xmlTicket">The ticket exterior element</param>
        /// <returns>The source code as XML with tags</returns>
        private string TransFormXmlXsltTicket( XmlNode xmlTicket )
        {
            List<String> l_messageTextLines = new List<string>();
            foreach( XmlNode xmlNode in xmlTicket.ChildNodes )
            {
                l_messageTextLines.Add( xmlNode.OuterXml );
            }

            string l_messageText = String.Join( Environment.NewLine, l_messageTextLines );

            string xmlL_messageText = string.Format(
                "<ticket>\n<creation-date>{0}</creation-date>\n<message-text>{1}</message-text>\n</ticket>",
                DateTime.Now.ToString( "dd.MM.yyyy HH:mm" ), l_messageText );

            int size = l_messageTextLines.Count;

            // The PAGESIZE parameter carries the line count. Each line is output followed by a BR
            // element.
            string XML_XSL_FILE_NAME = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:pos=\"quavorix\">\n" +
                "<xsl:param name=\"PAGESIZE\" select=\"" + size + "\"/>" +
                "<xsl:strip-space elements=\"*\"/>\n" +
                "<xsl:output method=\"html\" version=\"4.0\" indent=\"no\"/>\n" +
                "<xsl:template match=\"/ticket\">\n" +
                "<HEADER2></HEADER2>\n" +
                "<BODY>\n" +
                "<xsl:for-each select=\"message-text/line\"\n" +
                "><xsl:value-of select=\".\"/>\n" +
                "<BR/>\n" +
                "</xsl:for-each>\n" +
                "</BODY>\n" +
                "<FOOTER1></FOOTER1>\n" +
                "</xsl:template>\n" +
                "</xsl:stylesheet>\n";

            XMLTransformer xmlTransformer = new XMLTransformer() { TraceDisabled = true };
            string xmlResult = "";

            // Which transform is used depends on what IsPageParagraphTemplate reports for this
            // stylesheet.
            if( XMLTransformer.IsPageParagraphTemplate( XML_XSL_FILE_NAME ) )
            {
                xmlResult = xmlTransformer.TransformXmlDataParagraphProcess( xmlL_messageText, XML_XSL_FILE_NAME, false );
            }
            else
            {
                xmlResult = xmlTransformer.TransformXmlDataPageProcess( xmlL_messageText, XML_XSL_FILE_NAME );
            }

            return xmlResult;
        }

        #endregion
    }
}
