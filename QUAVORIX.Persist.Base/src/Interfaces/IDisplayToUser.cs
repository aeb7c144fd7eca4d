namespace QUAVORIX.FrontEnd.SharedClasses.Persistence
{
    /// <summary>
    /// Marks a document that can be listed to the user; the columns come from its properties
    /// carrying DisplayToUserAttribute.
    /// </summary>
    public interface IDisplayToUser
    {
    }
}
