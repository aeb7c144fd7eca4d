/*
 * Settings for alphanumeric sorting and the text shown for null entries.
 */
namespace QUAVORIX.Admin.Components
{
    public interface IAlphanumericSort
    {
        bool AlphanumericSort { get; set; }
        string NullDescription { get; set; }
    }
}
