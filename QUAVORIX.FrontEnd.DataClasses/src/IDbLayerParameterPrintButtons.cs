/*
 * Position, size and back and fore colors of the print buttons, each returned as an int.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public interface IDbLayerParameterPrintButtons
    {
        int GetPrintButtonsX();
        int GetPrintButtonsY();
        int GetPrintButtonsWidth();
        int GetPrintButtonsHeight();
        int GetPrintButtonsBackColor();
        int GetPrintButtonsForeColor();
    }
}
