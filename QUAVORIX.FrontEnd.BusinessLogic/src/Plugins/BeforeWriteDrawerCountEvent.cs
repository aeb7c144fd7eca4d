using System.Xml;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Event launched w write klotz
    /// </summary>
    /// <param name="countType">count type</param>
    public delegate void BeforeWriteDrawerCountEvent(BLogic.DrawerCountType countType, DbShift shift, DbOperator userCredentials, XmlDocument doc , ref bool cancelWrite, ref bool showAgain);
}
