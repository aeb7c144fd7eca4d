/*
 * The handler gets the XsltArgumentList, a shared object it can add parameters to.
 */
using System.Xml.Xsl;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeTransformXmlEvent(XsltArgumentList args);
}
