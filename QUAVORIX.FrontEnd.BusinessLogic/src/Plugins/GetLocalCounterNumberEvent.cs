/*
 * The handler gets an XmlNode and may set ref currentValue.
 */
using System.Xml;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void GetLocalCounterNumberEvent(XmlNode elementNode, ref int currentValue);
}
