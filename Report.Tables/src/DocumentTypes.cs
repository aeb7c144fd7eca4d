/*
 * Two document kinds numbered from one, so the default value zero matches neither.
 */
namespace Report.Tables
{
    public enum DocumentTypes
    {
        Normal = 1,
        Special = 2,
    }
}
