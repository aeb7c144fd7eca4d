
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may write its own XML for an additional transaction item.
    /// </summary>
    public delegate void SerializeAddtionalTransItemEvent(XmlStringWriter writer, AdditionalTransItem item);
}
