/*
 * Handlers may add parameters or extension objects to the XSLT argument list.
 */
using System.Xml.Xsl;

namespace QUAVORIX.Admin.Plugins;

public delegate void BeforeTransformXmlEvent(XsltArgumentList args);
