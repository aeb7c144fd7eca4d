
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may write its own XML for a transaction item.
    /// </summary>
    public delegate void SerializeTransItemEvent(XmlStringWriter writer, TransItem item);
}
