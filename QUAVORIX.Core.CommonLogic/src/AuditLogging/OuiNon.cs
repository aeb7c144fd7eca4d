/*
 * Yes/no flag whose values are the characters 'O' and 'N'.
 */
namespace QUAVORIX.Core.CommonLogic.AuditLogging
{
    public enum OuiNon
    {
        Oui = 'O',
        Non = 'N'
    }
}
